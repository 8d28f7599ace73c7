/*
 * Builds a flat list of robot pose entries from the flowchart of action blocks, and handles
 * connecting and disconnecting the serial link. Saving to a file and downloading to the robot
 * share the same steps. First the open workspace's elements and ink strokes are stored in Works
 * and Works_Strokes under Last_Button_Num. Then every connected start block in Start_AR is
 * followed along its connectors, and direct action blocks and loop blocks are turned into PosData
 * entries. The save path adds Proof_Positions offsets and fills unset blocks with placeholders,
 * while the download path sends raw positions and skips unset blocks. Connect and disconnect set
 * up or tear down _serialPort and the offset arrays that both paths read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Ink;
// 串口
using System.IO.Ports;
using System.Threading;
using Microsoft.Win32;


namespace WPFRobotX
{
    public partial class FlowChartContent : Window
    {
        // 保存至文件
        private void SaveFileImg_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // 保存工作空间
            if (WorkSpace.Children.Count != 0)
            {
                // Before anything is exported, the open workspace is stored under Last_Button_Num,
                // so the page being edited is part of the walk over Start_AR below.
                if (!Works.ContainsKey(Last_Button_Num))
                {
                    Works.Add(Last_Button_Num, new UIElement[100]);
                }
                // The key is ensured first, then its value is replaced by an array sized exactly
                // to the current child count, because CopyTo needs a destination at least that
                // long.
                Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];
                WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);  // 复制到数组，放入字典
                if (!Works_Strokes.ContainsKey(Last_Button_Num))
                {
                    Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
                }
                // Strokes are snapshotted the same way, with an array sized to the current stroke
                // count.
                Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];
                WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);    // 笔划存入字典
            }
            else // 工作空间没有成分则删除
            {
                // An empty workspace drops this page from all three dictionaries, so its start
                // block is no longer found when the chains are walked.
                if (Works.ContainsKey(Last_Button_Num))
                {
                    Works.Remove(Last_Button_Num);
                    // 删除起始位置动作块表
                    Start_AR.Remove(Last_Button_Num);
                    // 删除笔划表
                    Works_Strokes.Remove(Last_Button_Num);
                }
            }
            // 保存文件
            SaveFileDialog saveFile = new SaveFileDialog();
            // Only the .shr extension is offered in the dialog.
            saveFile.Filter = "shr动作文件(*.shr)|*.shr";
            saveFile.Title = "保存动作文件";
            // The dialog's return value is ignored; a cancelled dialog leaves FileName empty, so
            // the check below skips the whole save.
            saveFile.ShowDialog();

            if (saveFile.FileName != "")
            {
                // who takes each start block's Item_Belonged and is stamped as number on every
                // entry of that chain.
                int who = -1;
                // This one-element array is replaced inside the scan below, which always runs at
                // least 25 passes.
                PosData[] poses_c = new PosData[1];
                // poses作为存储的体 存储具体的数据
                Collection<PosData> poses = new Collection<PosData>();
                // max becomes one past the largest Works key, but at least 25; for example keys
                // {3, 30} give 31 and keys {3} give 25, so start keys 0 to 24 are always scanned.
                int max = 0;
                foreach (int item in Works.Keys)
                {
                    if (max < item)
                    {
                        max = item;
                    }
                }
                max++;
                if (max < 25)
                {
                    max = 25;
                }
                // 搜索起始
                for (int i = 0; i < max; i++)
                {
                    // Keys without a start block, and start blocks not connected to anything, add
                    // no entries.
                    if (!Start_AR.ContainsKey(i))
                    {
                        continue;
                    }
                    else if (Start_AR[i].Item_Connected == false)
                    {
                        continue;
                    }
                    else if (Start_AR[i].Item_Connected == true)
                    {
                        // The start block itself becomes the chain's first entry.
                        who = Start_AR[i].Item_Belonged;
                        ActionRectangle temp = Start_AR[i];
                        //  第一个动作
                        PosData temp_save = new PosData();
                        temp_save.number = who;
                        temp_save.Speed = Start_AR[i].Item_Speed;
                        temp_save.Delay = Start_AR[i].Item_Delay;
                        temp_save.Music_State = Start_AR[i].Item_Music_State;
                        temp_save.Music_Number = Start_AR[i].Item_Music_Number;
                        temp_save.Pos = new int[24];
                        for (int i2 = 0; i2 < 24; i2++)
                        {
                            // Each stored angle is the block position plus the calibration offset,
                            // truncated by the int cast; for example 12.7 plus 115 gives 127.
                            temp_save.Pos[i2] = (int)(Start_AR[i].Position[i2] + Proof_Positions[i2]);
                        }
                        poses.Add(temp_save);
                        // temp_connect is the connector being followed; each step below moves it
                        // to the next block's _connect_to.
                        Connector temp_connect = temp._connect_to;
                        bool is_connecting = true;
                        // The walk ends only when a block's _connect_to has no Child, or when an
                        // unset loop that is not connected is reached.
                        while (is_connecting)
                        {
                            // A plain action block, reached directly from a parent or from the end
                            // of a loop.
                            if (temp_connect.ConnectionType == Connector.linkType.to_child_item_direct || temp_connect.ConnectionType == Connector.linkType.from_LoopEndItem_direct)
                            {
                                ActionRectangle temp2 = temp_connect.Child as ActionRectangle;
                                PosData temp_save3 = new PosData();
                                temp_save3.number = who;
                                temp_save3.Speed = temp2.Item_Speed;
                                temp_save3.Delay = temp2.Item_Delay;
                                temp_save3.Music_State = temp2.Item_Music_State;
                                temp_save3.Music_Number = temp2.Item_Music_Number;
                                temp_save3.Pos = new int[24];
                                for (int i2 = 0; i2 < 24; i2++)
                                {
                                    temp_save3.Pos[i2] = (int)(temp2.Position[i2] + Proof_Positions[i2]);
                                }
                                // A set block is saved with its own values; an unset block is
                                // replaced by a placeholder, so the file keeps one entry per block
                                // in the chain.
                                if (temp2._Is_Seted == true)
                                {
                                    poses.Add(temp_save3);
                                }
                                else
                                {
                                    // The placeholder has speed 30, delay 0 and the calibration
                                    // offsets alone as angles; its music fields keep their
                                    // defaults.
                                    PosData temp_save4 = new PosData();
                                    temp_save4.number = who;
                                    temp_save4.Speed = 30;
                                    temp_save4.Delay = 0;
                                    temp_save4.Pos = new int[24];
                                    for (int i2 = 0; i2 < 24; i2++)
                                    {
                                        temp_save4.Pos[i2] = (int)Proof_Positions[i2];
                                    }
                                    poses.Add(temp_save4);
                                }
                                // The chain stops after this block if nothing is attached to it;
                                // otherwise the walk moves on to its outgoing connector.
                                if (temp2._connect_to.Child == null)
                                {
                                    is_connecting = false;
                                }
                                else
                                {
                                    temp_connect = temp2._connect_to;
                                }
                            }
                            else if (temp_connect.ConnectionType == Connector.linkType.to_LoopEnd_key || temp_connect.ConnectionType == Connector.linkType.direct_to_Loop)
                            {
                                // A loop block, reached through a loop key or a direct link.
                                LoopItemVerLabView templ = temp_connect.Child as LoopItemVerLabView;
                                if (templ.Loop_Seted == true)
                                {
                                    // 保存循环
                                    // 首先判断循环块中是否有两个或者两个以上是已经设置了的
                                    int num_setpos = 0;
                                    // num_setpos is taken from Item_Content; below 2 the loop adds
                                    // no entries and the walk goes straight on to the block after
                                    // the loop.
                                    num_setpos = templ.Item_Content;
                                    if (num_setpos < 2)
                                    {
                                        if (templ._connect_to.Child == null)
                                        {
                                            is_connecting = false;
                                        }
                                        else
                                        {
                                            temp_connect = templ._connect_to;
                                        }
                                    }
                                    else
                                    {
                                        // Every entry of this loop carries the loop count in
                                        // Loop_Time.
                                        int loop_n = templ.Loop_Number;
                                        // 判断数组是否非，这里把数组长度赋值一个大值了，所以要判断
                                        if (templ.PosesinLoop.Length > 1)
                                        {
                                            ActionRectangle temp2 = templ.PosesinLoop[0];
                                            PosData temp_save3 = new PosData();
                                            temp_save3.number = who;
                                            temp_save3.Speed = temp2.Item_Speed;
                                            temp_save3.Delay = temp2.Item_Delay;
                                            temp_save3.Music_State = temp2.Item_Music_State;
                                            temp_save3.Music_Number = temp2.Item_Music_Number;
                                            temp_save3.Pos = new int[24];
                                            temp_save3.Loop_Time = loop_n;
                                            // The first slot is marked Is_Loop_Start; the
                                            // placeholder for an unset first slot keeps the mark
                                            // and the loop count.
                                            temp_save3.Is_Loop_Start = true;
                                            for (int i2 = 0; i2 < 24; i2++)
                                            {
                                                temp_save3.Pos[i2] = (int)(temp2.Position[i2] + Proof_Positions[i2]);
                                            }
                                            if (temp2._Is_Seted == true)
                                            {
                                                poses.Add(temp_save3);
                                            }
                                            else
                                            {
                                                PosData temp_save4 = new PosData();
                                                temp_save4.number = who;
                                                temp_save4.Speed = 30;
                                                temp_save4.Delay = 0;
                                                temp_save4.Pos = new int[24];
                                                temp_save4.Loop_Time = loop_n;
                                                temp_save4.Is_Loop_Start = true;
                                                for (int i2 = 0; i2 < 24; i2++)
                                                {
                                                    temp_save4.Pos[i2] = (int)Proof_Positions[i2];
                                                }
                                                poses.Add(temp_save4);
                                            }
                                        }
                                        // 处理循环中间值
                                        for (int i2 = 1; i2 < num_setpos - 1; i2++)
                                        {
                                            // Middle slots expect a non-null block at each index
                                            // below num_setpos.
                                            ActionRectangle temp2 = templ.PosesinLoop[i2];
                                            PosData temp_save3 = new PosData();
                                            temp_save3.number = who;
                                            temp_save3.Speed = temp2.Item_Speed;
                                            temp_save3.Delay = temp2.Item_Delay;
                                            temp_save3.Music_State = temp2.Item_Music_State;
                                            temp_save3.Music_Number = temp2.Item_Music_Number;
                                            temp_save3.Pos = new int[24];
                                            temp_save3.Loop_Time = loop_n;
                                            for (int i3 = 0; i3 < 24; i3++)
                                            {
                                                temp_save3.Pos[i3] = (int)(temp2.Position[i3] + Proof_Positions[i3]);
                                            }
                                            if (temp2._Is_Seted == true)
                                            {
                                                poses.Add(temp_save3);
                                            }
                                            else
                                            {
                                                PosData temp_save4 = new PosData();
                                                temp_save4.number = who;
                                                temp_save4.Speed = 30;
                                                temp_save4.Delay = 0;
                                                temp_save4.Pos = new int[24];
                                                temp_save4.Loop_Time = loop_n;
                                                for (int i3 = 0; i3 < 24; i3++)
                                                {
                                                    temp_save4.Pos[i3] = (int)Proof_Positions[i3];
                                                }
                                                poses.Add(temp_save4);
                                            }
                                        }
                                        // 末尾
                                        ActionRectangle temp3 = templ.PosesinLoop[num_setpos - 1];
                                        PosData temp_save5 = new PosData();
                                        temp_save5.Is_Loop_End = true;
                                        temp_save5.number = who;
                                        temp_save5.Speed = temp3.Item_Speed;
                                        temp_save5.Delay = temp3.Item_Delay;
                                        temp_save5.Music_State = temp3.Item_Music_State;
                                        temp_save5.Music_Number = temp3.Item_Music_Number;
                                        temp_save5.Pos = new int[24];
                                        temp_save5.Loop_Time = loop_n;
                                        for (int i2 = 0; i2 < 24; i2++)
                                        {
                                            temp_save5.Pos[i2] = (int)(temp3.Position[i2] + Proof_Positions[i2]);
                                        }
                                        if (temp3._Is_Seted == true)
                                        {
                                            poses.Add(temp_save5);
                                        }
                                        else
                                        {
                                            PosData temp_save4 = new PosData();
                                            temp_save4.number = who;
                                            temp_save4.Speed = 30;
                                            temp_save4.Delay = 0;
                                            temp_save4.Pos = new int[24];
                                            temp_save4.Loop_Time = loop_n;
                                            temp_save4.Is_Loop_End = true;
                                            for (int i2 = 0; i2 < 24; i2++)
                                            {
                                                temp_save4.Pos[i2] = (int)Proof_Positions[i2];
                                            }
                                            poses.Add(temp_save4);
                                        }
                                        // After the loop the walk goes on to whatever follows the
                                        // loop block, or stops if nothing does.
                                        if (templ._connect_to.Child == null)
                                        {
                                            is_connecting = false;
                                        }
                                        else
                                        {
                                            temp_connect = templ._connect_to;
                                        }
                                    }
                                }
                                else
                                {
                                    // 处理断掉的Loop循环块
                                    if (templ.Item_Connected == true)
                                    {
                                        temp_connect = templ._connect_to;
                                    }
                                    else
                                    {
                                        // Otherwise the chain ends here: entries whose number
                                        // equals the start key i are counted, and if there is
                                        // exactly one, the last entry is removed, so a start block
                                        // followed only by this broken loop adds nothing.
                                        int mod = 0;
                                        for (int i3 = 0; i3 < poses.Count; i3++)
                                        {
                                            if (poses[i3].number == i)
                                            {
                                                mod++;
                                            }
                                        }
                                        if (mod == 1)
                                        {
                                            poses.RemoveAt(poses.Count - 1);
                                        }
                                        is_connecting = false;
                                    }
                                }
                            }
                        }
                    }
                    // 转存至数组
                    poses_c = new PosData[poses.Count];
                    for (int n1 = 0; n1 < poses.Count; n1++)
                    {
                        poses_c[n1] = poses[n1];
                    }
                }
                // The entries, the chosen path and the current calibration offsets go to
                // shrFileIO.SHRFileSaver.
                shrFileIO.SHRFileSaver(poses_c, saveFile.FileName, this.Proof_Positions);
            }
        }
       
        /// <summary>
        /// Opens the connection dialog and, unless it was cancelled, takes over its port and its
        /// calibration readings.
        /// </summary>
        private void ConnectImg_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Com_Connect conn_window = new Com_Connect();
            // The dialog is modal, so its results are read only after it closes.
            conn_window.ShowDialog();
            if (conn_window.Is_Cannceled == false)
            {
                // A fresh SerialPort is stored first, so _serialPort is never left null even when
                // the dialog returns no port.
                _serialPort = new SerialPort();
                if (conn_window.Com_Port != null)
                {
                    _serialPort = conn_window.Com_Port;
                    // The dialog's ProofPositions list is split: the first 24 values become the
                    // body offsets and everything after them the jeep offsets.
                    Default_Positions = conn_window.ProofPositions.Take(24).ToArray();
                    Default_JeepPositions = conn_window.ProofPositions.Skip(24).ToArray();
                    // The values are copied into the existing Proof arrays instead of replacing
                    // them, so other code holding those array references sees the new offsets;
                    // each destination must be large enough for its part.
                    Default_Positions.CopyTo(Proof_Positions, 0);
                    Default_JeepPositions.CopyTo(Proof_JeepPositions, 0);
                    for (int i = 0; i < 24; i++)
                    {
                        // Current positions are kept relative to the offsets; for example a
                        // reading of 130 with an offset of 115 is stored as 15, and the save path
                        // adds the offset back.
                        Current_Positions[i] = conn_window.CurrentPositions[i] - Proof_Positions[i];
                    }
                }
                // The connected state is set whether or not the dialog supplied a port.
                Is_Connected = true;
                // 按钮启用
                this.DownloadImg.IsEnabled = true;
                this.ConnectImg.IsEnabled = false;
                this.DisconnectImg.IsEnabled = true;
                this.UpLoadImg.IsEnabled = true;
                this.ClearPosImg.IsEnabled = true;
                this.SetDefaultPosImg.IsEnabled = true;
                this.SetDefaultJeepPosImg.IsEnabled = true;
                this.NumberSetImg.IsEnabled = true;
                this.FreeModeBtn.IsEnabled = true;
            }
        }
        /// <summary>
        /// Sends a closing command, releases the port, restores the built-in calibration tables and
        /// returns the toolbar to its disconnected state.
        /// </summary>
        private void DisconnectImg_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

            //向串口发送指令
            byte[] temp1 = new byte[2];
            // The two-byte command starts with 253 and is written one byte at a time with 10 ms
            // gaps; this is skipped on a closed port, because SerialPort.Write throws on a port
            // that is not open.
            temp1[0] = 253; // 起始标志
            temp1[1] = 0x0A;
            if (_serialPort.IsOpen)   // 未打开的串口写入会出错
            {
                for (int i = 0; i < 2; i++)
                {
                    _serialPort.Write(temp1, i, 1);
                    Thread.Sleep(10);
                }
            }
            // The 100 ms pause comes before the input buffer is discarded.
            Thread.Sleep(100);
            if (_serialPort.IsOpen)   // 如果串口是打开的
            {
                // Pending input is dropped and the port disposed while it is still open; Close
                // follows in both cases.
                _serialPort.DiscardInBuffer();
                _serialPort.Dispose();
            }
            _serialPort.Close();    // 关闭串口，释放资源
            // 角度数据抹零
            Default_Positions = new double[24];
            for (int i = 0; i < 24; i++)
            {
                Default_Positions[i] = 0.0;
            }
            // Proof_Positions is reset to a fixed table for indexes 0 to 18, and indexes 19 to 23
            // are zeroed by the loop below.
            Proof_Positions[0] = 115.0;
            Proof_Positions[1] = 125.0;
            Proof_Positions[2] = 70.0;
            Proof_Positions[3] = 140.0;
            Proof_Positions[4] = 125.0;
            Proof_Positions[5] = 135.0;
            Proof_Positions[6] = 125.0;
            Proof_Positions[7] = 180.0;
            Proof_Positions[8] = 110.0;
            Proof_Positions[9] = 125.0;
            Proof_Positions[10] = 165.0;
            Proof_Positions[11] = 125.0;
            Proof_Positions[12] = 200.0;
            Proof_Positions[13] = 125.0;
            Proof_Positions[14] = 85.0;
            Proof_Positions[15] = 125.0;
            Proof_Positions[16] = 50.0;
            Proof_Positions[17] = 125.0;
            Proof_Positions[18] = 40.0;
            for (int i = 0; i < 5; i++)
            {
                Proof_Positions[19 + i] = 0.0;
            }
            // Proof_JeepPositions is reset the same way: fixed values for indexes 0 to 18 and
            // zeros for 19 to 23.
            Proof_JeepPositions[0] = 100.0;
            Proof_JeepPositions[1] = 125.0;
            Proof_JeepPositions[2] = 185.0;
            Proof_JeepPositions[3] = 75.0;
            Proof_JeepPositions[4] = 110.0;
            Proof_JeepPositions[5] = 150.0;
            Proof_JeepPositions[6] = 125.0;
            Proof_JeepPositions[7] = 65.0;
            Proof_JeepPositions[8] = 175.0;
            Proof_JeepPositions[9] = 110.0;
            Proof_JeepPositions[10] = 75.0;
            Proof_JeepPositions[11] = 125.0;
            Proof_JeepPositions[12] = 240.0;
            Proof_JeepPositions[13] = 125.0;
            Proof_JeepPositions[14] = 185.0;
            Proof_JeepPositions[15] = 125.0;
            Proof_JeepPositions[16] = 80.0;
            Proof_JeepPositions[17] = 125.0;
            Proof_JeepPositions[18] = 220.0;
            for (int i = 0; i < 5; i++)
            {
                Proof_JeepPositions[19 + i] = 0.0;
            }
            // 创建新的串行通讯对象;
            _serialPort = new SerialPort();
            // 更改连接状态
            Is_Connected = false;
            // 按钮禁用
            this.DownloadImg.IsEnabled = false;
            // After a fresh, unopened SerialPort has replaced the closed one, only Connect stays
            // enabled, and the buttons that need a link are disabled.
            this.ConnectImg.IsEnabled = true;
            this.DisconnectImg.IsEnabled = false;
            this.UpLoadImg.IsEnabled = false;
            this.ClearPosImg.IsEnabled = false;
            this.SetDefaultPosImg.IsEnabled = false;
            this.SetDefaultJeepPosImg.IsEnabled = false;
            this.FreeModeBtn.IsEnabled = false;
        }
       // 下载动作
        private void DownloadImg_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // 保存工作空间
            if (WorkSpace.Children.Count != 0)
            {
                // The workspace snapshot is the same as in the save handler, so the page being
                // edited is part of the download.
                if (!Works.ContainsKey(Last_Button_Num))
                {
                    Works.Add(Last_Button_Num, new UIElement[100]);
                }
                Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];
                WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);  // 复制到数组，放入字典
                if (!Works_Strokes.ContainsKey(Last_Button_Num))
                {
                    Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
                }
                Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];
                WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);    // 笔划存入字典
            }
            else // 工作空间没有成分则删除
            {
                    if (Works.ContainsKey(Last_Button_Num))
                    {
                        Works.Remove(Last_Button_Num);
                        // 删除起始位置动作块表
                        Start_AR.Remove(Last_Button_Num);
                        // 删除笔划表
                        Works_Strokes.Remove(Last_Button_Num);
                    }
            }
            
            // The walk is the same as in the save handler with two differences: angles are sent
            // without the offsets added, and unset blocks are skipped instead of being replaced by
            // placeholders.
            int who = -1;
            PosData[] poses_c = new PosData[1];
            // poses作为存储的体 存储具体的数据
            Collection<PosData> poses = new Collection<PosData>();
            int max = 0;
            foreach (int item in Works.Keys)
            {
                if (max < item)
                {
                    max = item;
                }
            }
            max++;
            if (max < 25)
            {
                max = 25;
            }
            // 搜索起始
            for (int i = 0; i < max; i++)
            {
                if (!Start_AR.ContainsKey(i))
                {
                    continue;
                }
                else if (Start_AR[i].Item_Connected == false)
                {
                    continue;
                }
                else if (Start_AR[i].Item_Connected == true)
                {
                    who = Start_AR[i].Item_Belonged;
                    ActionRectangle temp = Start_AR[i];
                    //  第一个动作
                    PosData temp_save = new PosData();
                    temp_save.number = who;
                    temp_save.Speed = Start_AR[i].Item_Speed;
                    temp_save.Delay = Start_AR[i].Item_Delay;
                    temp_save.Music_State = Start_AR[i].Item_Music_State;
                    temp_save.Music_Number = Start_AR[i].Item_Music_Number;
                    temp_save.Pos = new int[24];
                    for (int i2 = 0; i2 < 24; i2++)
                    {
                        // Raw positions are truncated to int; the offsets travel separately,
                        // because Proof_Positions is passed to DownloadWindow below.
                        temp_save.Pos[i2] = (int)Start_AR[i].Position[i2] ;
                    }
                   
                    poses.Add(temp_save);
                    Connector temp_connect = temp._connect_to;
                    bool is_connecting = true;
                    while (is_connecting)
                    {
                        if (temp_connect.ConnectionType == Connector.linkType.to_child_item_direct || temp_connect.ConnectionType == Connector.linkType.from_LoopEndItem_direct)
                        {
                            ActionRectangle temp2 = temp_connect.Child as ActionRectangle;
                            PosData temp_save3 = new PosData();
                            temp_save3.number = who;
                            temp_save3.Speed = temp2.Item_Speed;
                            temp_save3.Delay = temp2.Item_Delay;
                            temp_save3.Music_State = temp2.Item_Music_State;
                            temp_save3.Music_Number = temp2.Item_Music_Number;
                            temp_save3.Pos = new int[24];
                            for (int i2 = 0; i2 < 24; i2++)
                            {
                                temp_save3.Pos[i2] = (int)temp2.Position[i2];
                            }
                            // An unset direct block adds no entry, but the walk still goes on
                            // through its connector.
                            if (temp2._Is_Seted == true)
                            {
                                poses.Add(temp_save3);
                            }
                            if (temp2._connect_to.Child == null)
                            {
                                is_connecting = false;
                            }
                            else
                            {
                                temp_connect = temp2._connect_to;
                            }
                        }
                         else if (temp_connect.ConnectionType == Connector.linkType.to_LoopEnd_key || temp_connect.ConnectionType == Connector.linkType.direct_to_Loop)
                        {
                            LoopItemVerLabView templ = temp_connect.Child as LoopItemVerLabView;
                            if (templ.Loop_Seted == true)
                            {
                                // 保存循环
                                // 首先判断循环块中是否有两个或者两个以上是已经设置了的
                                int num_setpos = 0;
                                // Here num_setpos counts only non-null, set blocks, because
                                // PosesinLoop is longer than the number of blocks it holds.
                                foreach (ActionRectangle ar in templ.PosesinLoop)
                                {
                                    if (ar != null)
                                    {
                                        if (ar._Is_Seted == true)
                                        {
                                            num_setpos++;
                                        }
                                    }
                                }
                                // With fewer than two set blocks the loop is passed over, and the
                                // walk goes on after it.
                                if (num_setpos < 2)
                                {
                                    if (templ._connect_to.Child == null)
                                    {
                                        is_connecting = false;
                                    }
                                    else
                                    {
                                        temp_connect = templ._connect_to;
                                    }
                                }
                                else
                                {
                                    int loop_n = templ.Loop_Number;
                                    // 判断数组是否非，这里把数组长度赋值一个大值了，所以要判断
                                    if ( templ.PosesinLoop.Length > 1)
                                    {
                                        ActionRectangle temp2 = templ.PosesinLoop[0];
                                        PosData temp_save3 = new PosData();
                                        temp_save3.number = who;
                                        temp_save3.Speed = temp2.Item_Speed;
                                        temp_save3.Delay = temp2.Item_Delay;
                                        temp_save3.Music_State = temp2.Item_Music_State;
                                        temp_save3.Music_Number = temp2.Item_Music_Number;
                                        temp_save3.Pos = new int[24];
                                        temp_save3.Loop_Time = loop_n;
                                        temp_save3.Is_Loop_Start = true;
                                        for (int i2 = 0; i2 < 24; i2++)
                                        {
                                            temp_save3.Pos[i2] = (int)temp2.Position[i2];
                                        }
                                        // If slot 0 is unset, no entry marked Is_Loop_Start is
                                        // sent for this loop.
                                        if (temp2._Is_Seted == true)
                                        {
                                            poses.Add(temp_save3);
                                        }
                                    }
                                    // Last_Set is the highest set slot below Item_Content; for
                                    // example with Item_Content = 5, slots 4 and 3 unset and slot
                                    // 2 set, Last_Set is 2, so slot 1 is the only middle slot and
                                    // slot 2 the end.
                                    int Last_Set = templ.Item_Content - 1;
                                    // Last_Set > 0 is tested first, so slot 0 is never checked and
                                    // the scan stops there at the lowest; slots up to Item_Content
                                    // - 1 are expected to be non-null.
                                    while (Last_Set > 0 && !templ.PosesinLoop[Last_Set]._Is_Seted)
                                        Last_Set--;
                                    // 处理循环中间值
                                    for (int i2 = 1; i2 < Last_Set; i2++)
                                    {
                                        ActionRectangle temp2 = templ.PosesinLoop[i2];
                                        PosData temp_save3 = new PosData();
                                        temp_save3.number = who;
                                        temp_save3.Speed = temp2.Item_Speed;
                                        temp_save3.Delay = temp2.Item_Delay;
                                        temp_save3.Music_State = temp2.Item_Music_State;
                                        temp_save3.Music_Number = temp2.Item_Music_Number;
                                        temp_save3.Pos = new int[24];
                                        temp_save3.Loop_Time = loop_n;
                                        for (int i3 = 0; i3 < 24; i3++)
                                        {
                                            temp_save3.Pos[i3] = (int)temp2.Position[i3];
                                        }
                                        if (temp2._Is_Seted == true)
                                        {
                                            poses.Add(temp_save3);
                                        }
                                    }
                                    // 末尾
                                    ActionRectangle temp3 = templ.PosesinLoop[Last_Set];
                                    PosData temp_save5 = new PosData();
                                    temp_save5.Is_Loop_End = true;
                                    temp_save5.number = who;
                                    temp_save5.Speed = temp3.Item_Speed;
                                    temp_save5.Delay = temp3.Item_Delay;
                                    temp_save5.Music_State = temp3.Item_Music_State;
                                    temp_save5.Music_Number = temp3.Item_Music_Number;
                                    temp_save5.Pos = new int[24];
                                    temp_save5.Loop_Time = loop_n ;
                                    for (int i2 = 0; i2 < 24; i2++)
                                    {
                                        temp_save5.Pos[i2] = (int)temp3.Position[i2];
                                    }
                                    if (temp3._Is_Seted == true)
                                    {
                                        poses.Add(temp_save5);
                                    }
                                    // The walk goes on to the block after the loop, or stops if
                                    // nothing follows it.
                                    if (templ._connect_to.Child == null)
                                    {
                                        is_connecting = false;
                                    }
                                    else
                                    {
                                        temp_connect = templ._connect_to;
                                    }
                                }
                            }
                            else
                            {
                                // 处理断掉的Loop循环块
                                if (templ.Item_Connected == true)
                                {
                                    // An unset but connected loop is passed over, as in the save
                                    // handler.
                                    temp_connect = templ._connect_to;
                                }
                                else
                                {
                                    // Same rule as in the save handler: a single entry numbered
                                    // with start key i is removed, and the chain ends.
                                    int mod = 0;
                                    for (int i3 = 0; i3 < poses.Count; i3++)
                                    {
                                        if (poses[i3].number == i)
                                        {
                                            mod++;
                                        }
                                    }
                                    if (mod == 1)
                                    {
                                        poses.RemoveAt(poses.Count - 1);
                                    }
                                    is_connecting = false;
                                }
                            }
                        }
                    }   
                }
                // 转存至数组
                poses_c = new PosData[poses.Count];
                for (int n1 = 0; n1 < poses.Count; n1++)
                {
                    poses_c[n1] = poses[n1];
                }
            }
            // The read timeout is raised to 24000 ms while the modal download window uses the
            // port, and set to 2000 ms after it closes.
            _serialPort.ReadTimeout = 24000;   // 读取超时（毫秒）
            // 显示下载窗口
            DownloadWindow download_w = new DownloadWindow(_serialPort, this.Proof_Positions, poses_c);
            download_w.ShowDialog();
            _serialPort.ReadTimeout = 2000;
        }
    }
}
