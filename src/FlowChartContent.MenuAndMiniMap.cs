/*
 * Handles the flow-chart window's menu commands, its mini-map navigation, the sliding side panels
 * and the creation of new action blocks. Saving and downloading both walk every connected start
 * block in Start_AR slots 0 to 24 along its _connect_to links. Each walk flattens plain action
 * blocks and loop blocks into an ordered list of PosData records. Saving adds Proof_Positions to
 * each joint value and hands the list to shrFileIO, while downloading sends the raw values through
 * DownloadWindow on _serialPort. Every dialog that uses _serialPort runs with ReadTimeout raised
 * to 24000 and set back to 2000 once the modal window closes, and the mini-map keeps the Dragger
 * rectangle and WorkspaceViewer's scroll offsets in step.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Ink;
using System.IO.Ports;

namespace WPFRobotX
{
    /// <summary>
    /// FlowChartWindow.xaml 的交互逻辑
    /// </summary>
    public partial class FlowChartContent : Window
    {



        //  清空按钮
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Removes every element placed on the canvas; the ink strokes are a separate
            // collection, which is why the next step clears them on their own.
            WorkSpace.Children.Clear();

            WorkSpace.Strokes.Clear();

            //  清空动作字典
            Works = new SortedDictionary<int, UIElement[]>();
            // The bookkeeping dictionaries are replaced with new empty instances rather than
            // cleared in place, so these fields no longer refer to the old contents.
            Works_Strokes = new SortedDictionary<int, Stroke[]>();

            // With Start_AR empty, the save and download walks find no start block in any slot
            // until a new one is registered.
            Start_AR = new SortedDictionary<int, ActionRectangle>();


            //clear some stuff
            Last_Button_Num = 1;
            // All gesture flags go back to false, so no press, double-click, hover, drag, drop or
            // connection is still marked as in progress after the reset.
            _isDown = false;
            _isDoubleClick = false;
            _isOverItem = false;
            _isDragging = false;
            _isLoopConnecting = false;
            _toLoopConnect = false;
            _isdropping = false;
            _isdragout = false;


            // Fresh zero-filled arrays; the 24 entries of Current_Positions match the 24 joint
            // values that save and download read from each block.
            Data = new double[100];
            Current_Positions = new double[24];
            _startPoint = new Point();
            // ItemNumber restarts at 0, so the next block made by AddPosImg_MouseLeftButtonUp is
            // numbered 0 again; LoopNumber likewise restarts just below.
            ItemNumber = 0;
            ItemMoveType = 0;

            LoopNumber = 0;

            // The connector, target and current-item fields get new empty objects instead of null,
            // so they still point at an object after the reset.
            _Item_Connected_From = new Connector();
            _Item_Connected_To = new Connector();
            _LoopItem_Connector = new Connector();
            MoveTarget = new object();
            Current_LoopItem = new LoopItemVerLabView();
            Current_PosItem = new ActionRectangle();

            ItemConnectionNumber = 0;


            // The connector collections and the stroke collection kept for loop connections start
            // empty again.
            ConnectorCollection = new Collection<Connector>();
            Rectangle_LoopConnector_Collection = new Collection<Connector>();
            Last_Rectangle_LoopStroks = new StrokeCollection();

            //  要求吸附点初始化
            StartPoint = new Point(0, 0);
            // Both snap points go back to the origin, the same (0,0) used for the stylus points
            // below.
            EndPoint = new Point(0, 0);


            // Connection mode is switched off and ConnectType set to 0 before the line and cursor
            // stylus points are zeroed.
            Is_Connecting = false;
            _toConnetct = false;
            ConnectType = 0;
            Line_Start = new StylusPoint(0, 0);
            Line_End = new StylusPoint(0, 0);
            Cursor1_Start = new StylusPoint(0, 0);
            Cursor1_End = new StylusPoint(0, 0);
            Cursor2_Start = new StylusPoint(0, 0);
            Cursor2_End = new StylusPoint(0, 0);

            // Empty point and stroke collections replace the ones built up while drawing
            // connections.
            Lines = new StylusPointCollection();
            _Strokes = new StrokeCollection();

            // The remembered strokes and the connection target are set to null, unlike the
            // connector fields above, which get new objects.
            LastStroke = null;
            Last_Up_Stroke = null;
            Last_Down_Stroke = null;
            Last_Loop_Stroke = null;
            ConnectTarget = null;

            CurrentLoopItem = new LoopItemVerLabView();
            // Runs the new-file handler last, after every field above has been reset, passing null
            // in place of its mouse event arguments.
            NewFileImg_MouseLeftButtonUp(sender, null);

        }


        //  左移
        private void Button_10_Click(object sender, RoutedEventArgs e)
        {
            // Each toolbar handler here only turns a menu toggle on. Button_10 turns on
            // Menu_Button11 and Button_11 turns on Menu_Button12, one number higher than the
            // button.
            Menu_Button11.IsChecked = true;
        }

        //  右移
        private void Button_11_Click(object sender, RoutedEventArgs e)
        {
            Menu_Button12.IsChecked = true;
        }
        private void Button_Left_Click(object sender, RoutedEventArgs e)
        {

            // This handler and the direction, menu and port handlers that follow each check
            // exactly one toggle and do nothing else.
            Menu_Button_LEFT.IsChecked = true;

        }

        //  向右
        private void Button_Right_Click(object sender, RoutedEventArgs e)
        {
            Menu_Button_RIGHT.IsChecked = true;
        }
        //  向上
        private void Button_Up_Click(object sender, RoutedEventArgs e)
        {
            Menu_Button_UP.IsChecked = true;
        }
        //  向下
        private void Button_Down_Click(object sender, RoutedEventArgs e)
        {
            Menu_Button_DOWN.IsChecked = true;
        }
        //  菜单按钮
        private void Button_Menu_Click(object sender, RoutedEventArgs e)
        {
            Menu_Button_MENU.IsChecked = true;
        }


        //  外设按键1被点击
        private void Button_OuterPort_1_Click(object sender, RoutedEventArgs e)
        {
            // Outer-port buttons 1 to 8 map one-to-one onto Menu_Button_OuterPort1 to
            // Menu_Button_OuterPort8.
            Menu_Button_OuterPort1.IsChecked = true;
        }
        //  外设按键2被点击
        private void Button_OuterPort_2_Click(object sender, RoutedEventArgs e)
        {
            Menu_Button_OuterPort2.IsChecked = true;
        }
        //  外设按键3被点击
        private void Button_OuterPort_3_Click(object sender, RoutedEventArgs e)
        {
            Menu_Button_OuterPort3.IsChecked = true;
        }
        //  外设按键4被点击
        private void Button_OuterPort_4_Click(object sender, RoutedEventArgs e)
        {
            Menu_Button_OuterPort4.IsChecked = true;
        }
        //  外设按键5被点击
        private void Button_OuterPort_5_Click(object sender, RoutedEventArgs e)
        {
            Menu_Button_OuterPort5.IsChecked = true;
        }
        //  外设按键6被点击
        private void Button_OuterPort_6_Click(object sender, RoutedEventArgs e)
        {
            Menu_Button_OuterPort6.IsChecked = true;
        }
        //  外设按键7被点击
        private void Button_OuterPort_7_Click(object sender, RoutedEventArgs e)
        {
            Menu_Button_OuterPort7.IsChecked = true;
        }
        //  外设按键8被点击
        private void Button_OuterPort_8_Click(object sender, RoutedEventArgs e)
        {
            Menu_Button_OuterPort8.IsChecked = true;
        }



        //  退出
        private void Menu_Quit_Clicked(object sender, RoutedEventArgs e)
        {
            // Closes this window directly; this handler shows no save prompt.
            this.Close();

        }
        //  打开文件
        private void Menu_Open_File_Clicked(object sender, RoutedEventArgs e)
        {
            // Reuses the toolbar's open-file handler, passing null for its mouse event arguments.
            OpenFileImg_MouseLeftButtonUp(sender, null);
        }
        //  保存文件
        private void Menu_Save_Clicked(object sender, RoutedEventArgs e)
        {
            // The dialog's filter offers only .shr files.
            Microsoft.Win32.SaveFileDialog savedlg = new Microsoft.Win32.SaveFileDialog();
            savedlg.Filter = "shr动作文件(*.shr)|*.shr";
            savedlg.Title = "保存动作文件";

            // The dialog's return value is not checked. A cancelled dialog leaves FileName empty,
            // and the test below catches that case, so nothing is written.
            savedlg.ShowDialog();
            if (savedlg.FileName != "")
            {
                // Before any record uses number, it is overwritten with the current start block's
                // group number, so -1 is never stored.
                int number = -1;                                        //  定义动作组号
                object o = new object();

                // If no slot holds a connected start block, this one-element array is what reaches
                // SHRFileSaver; otherwise it is replaced by a copy of SavedPosDatas.
                PosData[] File_Datas = new PosData[1];                  //  定义一个文件写入动作数组
                Collection<PosData> SavedPosDatas = new Collection<PosData>();

                //  遍历动作队列
                for (int i = 0; i < 25; i++)
                {
                    // Only slots 0 to 24 are examined, in ascending order, so groups are written
                    // in slot order; a start block stored under any other key is ignored.
                    if (!Start_AR.ContainsKey(i))                       //  如果动作是空的，向下继续
                        continue;

                    // A start block with nothing connected after it contributes no record at all,
                    // not even its own position.
                    if (!Start_AR[i].Item_Connected)                    //  如果动作不是连接起来的，向下继续
                        continue;

                    if (Start_AR[i].Item_Connected)                     //  如果动作是连接起来的
                    {
                        //************************************************************************************************
                        //****************    遍历起始的动作方块    ********************************    
                        //************************************************************************************************
                        number = Start_AR[i].Item_Belonged;             //  动作组号为起始动作方块的组号

                        // Each connected start block becomes the first record of its group, tagged
                        // with the block's Item_Belonged group number. Every later record in the
                        // same chain shares that number.
                        ActionRectangle StartAR = Start_AR[i];

                        PosData NewPos = new PosData();                        //  生成一个新的PosData

                        NewPos.number = number;
                        NewPos.Speed = Start_AR[i].Item_Speed;
                        NewPos.Delay = Start_AR[i].Item_Delay;
                        NewPos.Music_State = Start_AR[i].Item_Music_State;
                        NewPos.Music_Number = Start_AR[i].Item_Music_Number;

                        NewPos.Pos = new int[24];

                        for (int j = 0; j < 24; j++)
                        {
                            // Each joint value is the block's offset plus the matching
                            // Proof_Positions entry, truncated toward zero by the int cast. A
                            // Position of 12.7 with a proof value of 90 is saved as 102, and -3.6
                            // with 90 is saved as 86.
                            NewPos.Pos[j] = (int)(Start_AR[i].Position[j] + Proof_Positions[j]);
                        }

                        //  将其存入写入数组
                        SavedPosDatas.Add(NewPos);

                        //************************************************************************************************
                        //****************    遍历连接的动作方块    ********************************    
                        //************************************************************************************************

                        Connector TempConnector = StartAR._connect_to;

                        // The chain is followed link by link from the start block's outgoing
                        // connector. Each pass of the loop below reads one connector and records
                        // what it leads to. It then either moves TempConnector on or clears
                        // Is_Next_Item.
                        bool Is_Next_Item = true;


                        while (Is_Next_Item)
                        {
                            // Both direct links to a block and links out of a loop's end lead to
                            // an ActionRectangle, so both are handled in this branch.
                            if (TempConnector.ConnectionType == Connector.linkType.to_child_item_direct || TempConnector.ConnectionType == Connector.linkType.from_LoopEndItem_direct)
                            {
                                //  如果当前连接的是动作方块
                                ActionRectangle TempRect = TempConnector.Child as ActionRectangle;

                                //************************************************************************************************
                                //****************    遍历连接的动作方块，将数据装入存储队列中 ********************************    
                                //************************************************************************************************
                                PosData TempPos = new PosData();                        //  生成一个新的PosData

                                // The record copies speed, delay and music settings from the
                                // linked block; _Is_Seted below decides whether this record or a
                                // default one is kept.
                                TempPos.number = number;
                                TempPos.Speed = TempRect.Item_Speed;
                                TempPos.Delay = TempRect.Item_Delay;
                                TempPos.Music_State = TempRect.Item_Music_State;
                                TempPos.Music_Number = TempRect.Item_Music_Number;

                                TempPos.Pos = new int[24];

                                for (int j = 0; j < 24; j++)
                                {
                                    TempPos.Pos[j] = (int)(TempRect.Position[j] + Proof_Positions[j]);
                                }

                                //  将其存入写入数组

                                if (TempRect._Is_Seted)
                                {
                                    // A block whose position was set is stored as read.
                                    SavedPosDatas.Add(TempPos);
                                }
                                else
                                {
                                    // A block that was never set still yields a record in its
                                    // place. That record has speed 30 and delay 0, leaves the
                                    // music fields unassigned, and puts every joint at its
                                    // Proof_Positions value alone, which is the same as an offset
                                    // of zero.
                                    PosData TempPos2 = new PosData();                        //  生成一个新的PosData

                                    TempPos2.number = number;
                                    TempPos2.Speed = 30;
                                    TempPos2.Delay = 0;

                                    TempPos2.Pos = new int[24];

                                    for (int j = 0; j < 24; j++)
                                    {
                                        TempPos2.Pos[j] = (int)(Proof_Positions[j]);
                                    }
                                    //  将其存入写入数组
                                    SavedPosDatas.Add(TempPos2);
                                }
                                //************************************************************************************************
                                //****************    遍历连接的动作方块，将数据装入存储队列中 ********************************    
                                //************************************************************************************************
                                if ((TempRect._connect_to.Child) == null)
                                {
                                    // When the block's outgoing connector has no child, the chain
                                    // ends; otherwise the walk continues from that connector.
                                    Is_Next_Item = false;
                                    continue;
                                }
                                else
                                {
                                    TempConnector = TempRect._connect_to;
                                    continue;
                                }
                            }
                            else if (TempConnector.ConnectionType == Connector.linkType.to_LoopEnd_key || TempConnector.ConnectionType == Connector.linkType.direct_to_Loop)
                            {
                                //  如果当前连接的是循环组件

                                LoopItemVerLabView TempLoop = TempConnector.Child as LoopItemVerLabView;

                                // A loop is expanded only once Loop_Seted is true; the else branch
                                // further down decides whether the walk goes past an unfinished
                                // loop.
                                if (TempLoop.Loop_Seted)
                                {
                                    //  如果循环方块的子方块数大于2个，则遍历如下
                                    int Pos_Number = 0;
                                    // Item_Content is used as the number of blocks inside the
                                    // loop. Unlike in the download path, this count includes
                                    // blocks that were never set.
                                    Pos_Number = TempLoop.Item_Content;

                                    // A loop with fewer than two inner blocks writes nothing. The
                                    // walk moves on to whatever follows the loop, or stops if
                                    // nothing does.
                                    if (Pos_Number < 2)
                                    {
                                        //  如果子方块数小于2个，不写入，向下寻找
                                        if (TempLoop._connect_to.Child == null)
                                        {
                                            Is_Next_Item = false;
                                            continue;
                                        }
                                        else
                                        {
                                            TempConnector = TempLoop._connect_to;
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        //  如果子方块数不小于2个，写入文件，向下寻找
                                        //************************************************************************************************
                                        //****************   写入文件**********************
                                        //************************************************************************************************
                                        int loopnumber = TempLoop.Loop_Number;

                                        //*******************    开始方块写入        *****************

                                        if (TempLoop.PosesinLoop.Length > 1)
                                        {

                                            // The first inner block opens the loop, and its record
                                            // carries Is_Loop_Start. It is written only when
                                            // PosesinLoop has more than one slot.
                                            ActionRectangle TempRect = TempLoop.PosesinLoop[0];

                                            PosData TempPos = new PosData();                        //  生成一个新的PosData

                                            TempPos.number = number;
                                            TempPos.Speed = TempRect.Item_Speed;
                                            TempPos.Delay = TempRect.Item_Delay;
                                            TempPos.Music_State = TempRect.Item_Music_State;
                                            TempPos.Music_Number = TempRect.Item_Music_Number;

                                            TempPos.Pos = new int[24];
                                            // Loop_Time comes from the loop's Loop_Number and is
                                            // stamped on every record written for this loop.
                                            TempPos.Loop_Time = loopnumber;
                                            TempPos.Is_Loop_Start = true;

                                            for (int j = 0; j < 24; j++)
                                            {
                                                TempPos.Pos[j] = (int)(TempRect.Position[j] + Proof_Positions[j]);
                                            }

                                            //  将其存入写入数组
                                            if (TempRect._Is_Seted)
                                            {
                                                SavedPosDatas.Add(TempPos);
                                            }
                                            else
                                            {
                                                PosData TempPos2 = new PosData();                        //  生成一个新的PosData

                                                TempPos2.number = number;
                                                // An unset first block still opens the loop, with
                                                // speed 30, delay 0, proof positions, and the same
                                                // start flag and repeat count.
                                                TempPos2.Speed = 30;
                                                TempPos2.Delay = 0;

                                                TempPos2.Pos = new int[24];
                                                TempPos2.Loop_Time = loopnumber;
                                                TempPos2.Is_Loop_Start = true;

                                                for (int j = 0; j < 24; j++)
                                                {
                                                    TempPos2.Pos[j] = (int)(Proof_Positions[j]);
                                                }
                                                //  将其存入写入数组
                                                SavedPosDatas.Add(TempPos2);
                                            }
                                        }

                                        //************************************************************************************************
                                        //****************    循环中的动作方块，将数据装入存储队列中 ********************************    
                                        //************************************************************************************************


                                        for (int j = 1; j < Pos_Number - 1; j++)
                                        {
                                            // Blocks between the first and last are written in
                                            // order, with Loop_Time set but neither the start flag
                                            // nor the end flag. With Item_Content of 4, indices 1
                                            // and 2 land here, index 0 opened the loop and index 3
                                            // closes it. With Item_Content of 2, this loop body
                                            // does not run.
                                            ActionRectangle TempRect = TempLoop.PosesinLoop[j];

                                            PosData TempPos = new PosData();                        //  生成一个新的PosData

                                            TempPos.number = number;
                                            TempPos.Speed = TempRect.Item_Speed;
                                            TempPos.Delay = TempRect.Item_Delay;
                                            TempPos.Music_State = TempRect.Item_Music_State;
                                            TempPos.Music_Number = TempRect.Item_Music_Number;

                                            TempPos.Pos = new int[24];
                                            TempPos.Loop_Time = loopnumber;

                                            for (int k = 0; k < 24; k++)
                                            {
                                                TempPos.Pos[k] = (int)(TempRect.Position[k] + Proof_Positions[k]);
                                            }

                                            //  将其存入写入数组
                                            if (TempRect._Is_Seted)
                                            {
                                                SavedPosDatas.Add(TempPos);
                                            }
                                            else
                                            {
                                                PosData TempPos2 = new PosData();                        //  生成一个新的PosData

                                                TempPos2.number = number;
                                                // Unset middle blocks get the same speed-30,
                                                // delay-0, proof-position record as elsewhere, so
                                                // the loop still has one record per inner block.
                                                TempPos2.Speed = 30;
                                                TempPos2.Delay = 0;

                                                TempPos2.Pos = new int[24];
                                                TempPos2.Loop_Time = loopnumber;

                                                for (int k = 0; k < 24; k++)
                                                {
                                                    TempPos2.Pos[k] = (int)(Proof_Positions[k]);
                                                }
                                                //  将其存入写入数组
                                                SavedPosDatas.Add(TempPos2);
                                            }

                                        }

                                        //************************************************************************************************
                                        //****************    循环尾部的动作方块，将数据装入存储队列中 ********************************    
                                        //************************************************************************************************

                                        var Temp = TempLoop.PosesinLoop[Pos_Number - 1];

                                        // The block at index Item_Content - 1 closes the loop; its
                                        // record carries Is_Loop_End and the same Loop_Time as the
                                        // opening record.
                                        PosData TempPos1 = new PosData();                        //  生成一个新的PosData
                                        TempPos1.Is_Loop_End = true;
                                        TempPos1.number = number;
                                        TempPos1.Speed = Temp.Item_Speed;
                                        TempPos1.Delay = Temp.Item_Delay;
                                        TempPos1.Music_State = Temp.Item_Music_State;
                                        TempPos1.Music_Number = Temp.Item_Music_Number;

                                        TempPos1.Pos = new int[24];
                                        TempPos1.Loop_Time = loopnumber;

                                        for (int j = 0; j < 24; j++)
                                        {
                                            TempPos1.Pos[j] = (int)(Temp.Position[j] + Proof_Positions[j]);
                                        }

                                        //  将其存入写入数组
                                        if (Temp._Is_Seted)
                                        {
                                            SavedPosDatas.Add(TempPos1);
                                        }
                                        else
                                        {
                                            PosData TempPos2 = new PosData();                        //  生成一个新的PosData

                                            // An unset closing block keeps the end flag and repeat
                                            // count but takes speed 30, delay 0 and proof
                                            // positions.
                                            TempPos2.number = number; TempPos2.Speed = 30; TempPos2.Delay = 0;

                                            TempPos2.Pos = new int[24];
                                            TempPos2.Loop_Time = loopnumber;
                                            TempPos2.Is_Loop_End = true;
                                            for (int j = 0; j < 24; j++)
                                            {
                                                TempPos2.Pos[j] = (int)(Proof_Positions[j]);
                                            }
                                            //  将其存入写入数组
                                            SavedPosDatas.Add(TempPos2);
                                        }
                                        //************************************************************************************************
                                        //****************    遍历连接的动作方块，将数据装入存储队列中 ********************************    
                                        //************************************************************************************************
                                        if ((TempLoop._connect_to.Child) == null)
                                        {
                                            // After the loop, the walk continues from the loop's
                                            // own outgoing connector, or ends if that connector
                                            // has no child.
                                            Is_Next_Item = false;
                                            continue;
                                        }
                                        else
                                        {
                                            TempConnector = TempLoop._connect_to;
                                            continue;
                                        }
                                    }
                                }
                                else
                                {
                                    //  如果没循环没有设置好，则不保存，继续向下
                                    if (TempLoop.Item_Connected)
                                    {
                                        // An unfinished loop writes nothing. If it is connected
                                        // onward, the walk simply steps past it to its outgoing
                                        // connector.
                                        TempConnector = TempLoop._connect_to;
                                    }
                                    else
                                    {
                                        //**************************
                                        // 在结束的时候，如果不是循环动作，则将他的前两个动作删除
                                        int markedtime = 0;
                                        // An unfinished, unconnected loop ends the walk. Before
                                        // stopping, the code counts the records whose number
                                        // equals the slot index i.
                                        for (int j = 0; j < SavedPosDatas.Count; j++)
                                        {
                                            if (SavedPosDatas[j].number == i)
                                            {
                                                markedtime++;
                                            }
                                        }
                                        // When exactly one such record is counted, the most
                                        // recently added record is removed. With zero, or with two
                                        // or more, nothing is taken out.
                                        if (markedtime == 1)
                                        {
                                            SavedPosDatas.RemoveAt(SavedPosDatas.Count - 1);
                                        }
                                        //**************************

                                        Is_Next_Item = false;
                                        continue;
                                    }


                                }
                            }
                        }

                    }

                    // The array is rebuilt from the whole accumulated list after each connected
                    // slot. After the final connected slot, it holds every group's records in the
                    // order they were collected.
                    File_Datas = new PosData[SavedPosDatas.Count];             //  创建一个动作数组，将shr解码之后的数据存入这个数组

                    for (int j = 0; j < SavedPosDatas.Count; j++)
                    {
                        File_Datas[j] = SavedPosDatas[j];
                    }
                }
                // SHRFileSaver receives the records, the chosen path and the current
                // Proof_Positions. It is called whenever a file name was chosen, even if no chain
                // produced a record.
                shrFileIO.SHRFileSaver(File_Datas, savedlg.FileName, this.Proof_Positions);
            }
        }

        //  下载动作
        private void PositionDownLoad_Clicked(object sender, RoutedEventArgs e)
        {
            //************************************
            //  读取动作队列
            int number = -1;                                        //  定义动作组号
            // The download walk mirrors the save walk over Start_AR slots 0 to 24, with three
            // differences. Joint values are sent without Proof_Positions added. Blocks that were
            // never set are left out instead of written with default values. Loop bounds are
            // worked out from which inner blocks were set.
            object o = new object();

            PosData[] File_Datas = new PosData[1];                  //  定义一个文件写入动作数组
            Collection<PosData> PosDatas = new Collection<PosData>();

            //  遍历动作队列
            for (int i = 0; i < 25; i++)
            {
                if (!Start_AR.ContainsKey(i))                       //  如果动作是空的，向下继续
                    continue;

                if (!Start_AR[i].Item_Connected)                    //  如果动作不是连接起来的，向下继续
                    continue;

                if (Start_AR[i].Item_Connected)                     //  如果动作是连接起来的
                {
                    //************************************************************************************************
                    //****************    遍历起始的动作方块    ********************************    
                    //************************************************************************************************
                    number = Start_AR[i].Item_Belonged;             //  动作组号为起始动作方块的组号

                    ActionRectangle StartAR = Start_AR[i];

                    PosData NewPos = new PosData();                        //  生成一个新的PosData

                    NewPos.number = number;
                    NewPos.Speed = Start_AR[i].Item_Speed;
                    NewPos.Delay = Start_AR[i].Item_Delay;
                    NewPos.Music_State = Start_AR[i].Item_Music_State;
                    NewPos.Music_Number = Start_AR[i].Item_Music_Number;

                    NewPos.Pos = new int[24];

                    for (int j = 0; j < 24; j++)
                    {
                        // Raw offsets are used here, truncated toward zero, so 12.7 becomes 12 and
                        // -3.6 becomes -3; DownloadWindow receives Proof_Positions as a separate
                        // argument.
                        NewPos.Pos[j] = (int)(Start_AR[i].Position[j]);
                    }

                    //  将其存入写入数组
                    PosDatas.Add(NewPos);

                    //************************************************************************************************
                    //****************    遍历连接的动作方块    ********************************    
                    //************************************************************************************************

                    Connector TempConnector = StartAR._connect_to;

                    bool Is_Next_Item = true;


                    while (Is_Next_Item)
                    {
                        if (TempConnector.ConnectionType == Connector.linkType.to_child_item_direct || TempConnector.ConnectionType == Connector.linkType.from_LoopEndItem_direct)
                        {
                            //  如果当前连接的是动作方块

                            //************************************************************************************************
                            //****************    遍历连接的动作方块，将数据装入存储队列中 ********************************    
                            //************************************************************************************************
                            ActionRectangle TempRect = TempConnector.Child as ActionRectangle;

                            // A linked block contributes a record only if its position was set. An
                            // unset block is skipped, but the walk still continues through its
                            // outgoing connector.
                            PosData TempPos = new PosData();                        //  生成一个新的PosData

                            TempPos.number = number;
                            TempPos.Speed = TempRect.Item_Speed;
                            TempPos.Delay = TempRect.Item_Delay;
                            TempPos.Music_State = TempRect.Item_Music_State;
                            TempPos.Music_Number = TempRect.Item_Music_Number;

                            TempPos.Pos = new int[24];

                            for (int j = 0; j < 24; j++)
                            {
                                TempPos.Pos[j] = (int)(TempRect.Position[j]);
                            }

                            //  将其存入写入数组
                            if (TempRect._Is_Seted)
                                PosDatas.Add(TempPos);

                            //************************************************************************************************
                            //****************    遍历连接的动作方块，将数据装入存储队列中 ********************************    
                            //************************************************************************************************
                            if ((TempRect._connect_to.Child) == null)
                            {
                                Is_Next_Item = false;
                                continue;
                            }
                            else
                            {
                                TempConnector = TempRect._connect_to;
                                continue;
                            }
                        }
                        else if (TempConnector.ConnectionType == Connector.linkType.to_LoopEnd_key || TempConnector.ConnectionType == Connector.linkType.direct_to_Loop)
                        {
                            //  如果当前连接的是循环组件

                            LoopItemVerLabView TempLoop = TempConnector.Child as LoopItemVerLabView;

                            if (TempLoop.Loop_Seted)
                            {
                                //  如果循环方块的子方块数大于2个，则遍历如下
                                int Pos_Number = 0;
                                // Here the inner-block count is the number of non-null, set
                                // entries in PosesinLoop rather than Item_Content, so only a loop
                                // with two or more set blocks is expanded.
                                foreach (var item in TempLoop.PosesinLoop)
                                {
                                    if (item != null)
                                    {
                                        if (item._Is_Seted)
                                        {
                                            Pos_Number++;
                                        }

                                    }
                                }

                                // With fewer than two set inner blocks, nothing from the loop is
                                // sent and the walk moves past it.
                                if (Pos_Number < 2)
                                {
                                    //  如果子方块数小于2个，不写入，向下寻找
                                    if (TempLoop._connect_to.Child == null)
                                    {
                                        Is_Next_Item = false;
                                        continue;
                                    }
                                    else
                                    {
                                        TempConnector = TempLoop._connect_to;
                                        continue;
                                    }
                                }
                                else
                                {
                                    //  如果子方块数不小于2个，写入文件，向下寻找
                                    //************************************************************************************************
                                    //****************   写入文件**********************
                                    //************************************************************************************************
                                    int loopnumber = TempLoop.Loop_Number;

                                    //*******************    开始方块写入        *****************

                                    //  判断开始方块是否存在，若存在则写入起始点位
                                    if (TempLoop.PosesinLoop.Length > 1)
                                    {

                                        // The opening record, flagged Is_Loop_Start and carrying
                                        // the loop's repeat count, is sent only if the first inner
                                        // block was set.
                                        ActionRectangle TempRect = TempLoop.PosesinLoop[0];

                                        PosData TempPos = new PosData();                        //  生成一个新的PosData

                                        TempPos.number = number;
                                        TempPos.Speed = TempRect.Item_Speed;
                                        TempPos.Delay = TempRect.Item_Delay;
                                        TempPos.Music_State = TempRect.Item_Music_State;
                                        TempPos.Music_Number = TempRect.Item_Music_Number;

                                        TempPos.Pos = new int[24];
                                        TempPos.Loop_Time = loopnumber;
                                        TempPos.Is_Loop_Start = true;

                                        for (int j = 0; j < 24; j++)
                                        {
                                            TempPos.Pos[j] = (int)(TempRect.Position[j]);
                                        }

                                        //  将其存入写入数组
                                        if (TempRect._Is_Seted)
                                        {
                                            PosDatas.Add(TempPos);
                                        }
                                    }

                                    //************************************************************************************************
                                    //****************    循环中的动作方块，将数据装入存储队列中 ********************************    
                                    //************************************************************************************************

                                    int Last_Set = TempLoop.Item_Content - 1;
                                    // Last_Set starts at the last index that Item_Content marks as
                                    // used and steps back over unset blocks, stopping at index 0.
                                    // Example: with Item_Content 5 and only indices 0, 1 and 2
                                    // set, Last_Set is 2, so index 1 is the only middle block and
                                    // index 2 closes the loop.
                                    while (Last_Set > 0 && !TempLoop.PosesinLoop[Last_Set]._Is_Seted)
                                        Last_Set--;

                                    // Middle blocks run from index 1 up to but not including
                                    // Last_Set; unset ones in that range are skipped without a
                                    // record.
                                    for (int j = 1; j < Last_Set; j++)
                                    {
                                        ActionRectangle TempRect = TempLoop.PosesinLoop[j];

                                        PosData TempPos = new PosData();                        //  生成一个新的PosData

                                        TempPos.number = number;
                                        TempPos.Speed = TempRect.Item_Speed;
                                        TempPos.Delay = TempRect.Item_Delay;
                                        TempPos.Music_State = TempRect.Item_Music_State;
                                        TempPos.Music_Number = TempRect.Item_Music_Number;

                                        TempPos.Pos = new int[24];
                                        TempPos.Loop_Time = loopnumber;

                                        for (int k = 0; k < 24; k++)
                                        {
                                            TempPos.Pos[k] = (int)(TempRect.Position[k]);
                                        }

                                        //  将其存入写入数组
                                        if (TempRect._Is_Seted)
                                        {
                                            PosDatas.Add(TempPos);
                                        }

                                    }

                                    //************************************************************************************************
                                    //****************    循环尾部的动作方块，将数据装入存储队列中 ********************************    
                                    //************************************************************************************************

                                    ActionRectangle Temp = TempLoop.PosesinLoop[Last_Set];

                                    // The block at Last_Set closes the loop with Is_Loop_End and
                                    // the repeat count, and its record is sent only if that block
                                    // was set.
                                    PosData TempPos1 = new PosData();                        //  生成一个新的PosData
                                    TempPos1.Is_Loop_End = true;
                                    TempPos1.number = number;
                                    TempPos1.Speed = Temp.Item_Speed;
                                    TempPos1.Delay = Temp.Item_Delay;
                                    TempPos1.Music_State = Temp.Item_Music_State;
                                    TempPos1.Music_Number = Temp.Item_Music_Number;

                                    TempPos1.Pos = new int[24];
                                    TempPos1.Loop_Time = loopnumber;

                                    for (int j = 0; j < 24; j++)
                                    {
                                        TempPos1.Pos[j] = (int)(Temp.Position[j]);
                                    }

                                    //  将其存入写入数组
                                    if (Temp._Is_Seted)
                                    {
                                        PosDatas.Add(TempPos1);
                                    }

                                    //************************************************************************************************
                                    //****************    遍历连接的动作方块，将数据装入存储队列中 ********************************    
                                    //************************************************************************************************
                                    if ((TempLoop._connect_to.Child) == null)
                                    {
                                        Is_Next_Item = false;
                                        continue;
                                    }
                                    else
                                    {
                                        TempConnector = TempLoop._connect_to;
                                        continue;
                                    }
                                }
                            }
                            else
                            {
                                //  循环没有设置好，不写入，向下寻找
                                if (TempLoop._connect_to.Child == null)
                                {
                                    // An unfinished loop sends nothing. The walk ends if the
                                    // loop's outgoing connector has no child and otherwise
                                    // continues past it, without the record removal the save path
                                    // performs.
                                    Is_Next_Item = false;
                                    continue;
                                }
                                else
                                {
                                    TempConnector = TempLoop._connect_to;
                                    continue;
                                }
                            }
                        }
                    }

                }
                // As in the save path, this copy is redone after every connected slot, so the
                // final array holds all records in collection order. With no connected slot, the
                // initial one-element array is passed on.
                File_Datas = new PosData[PosDatas.Count];             //  创建一个动作数组，将shr解码之后的数据存入这个数组

                for (int j = 0; j < PosDatas.Count; j++)
                {
                    File_Datas[j] = PosDatas[j];
                }
            }

            //**********************************

            _serialPort.ReadTimeout = 24000;

            // ReadTimeout is raised to 24000 just before the download dialog opens. ShowDialog
            // blocks until that window closes, so the port keeps the longer timeout for the whole
            // dialog and is set back to 2000 right after.
            DownloadWindow form = new DownloadWindow(_serialPort, Proof_Positions, File_Datas);
            form.ShowDialog();

            _serialPort.ReadTimeout = 2000;
        }


        //  菜单下载原始位置
        private void Menu_DownLoadPrimalPosition_Click(object sender, RoutedEventArgs e)
        {
            // The longer ReadTimeout covers the primal-position dialog and is restored to 2000 at
            // the end, whether or not the dialog was shown.
            _serialPort.ReadTimeout = 24000;

            // The dialog is offered only when Mode_Code is 1; in any other mode, the handler only
            // sets and then restores the timeout.
            if (Mode_Code == 1)
            {
                // Proof_Positions is passed in two argument positions, alongside the fixed values
                // true, 0 and 0.
                PrimalPositionEditWindow TempWindow = new PrimalPositionEditWindow(_serialPort, Proof_Positions, true,
                    Proof_Positions, 0, 0);
                TempWindow.ShowDialog();

                // The new values are kept only when the dialog was not cancelled.
                if (TempWindow.Is_Window_Canceled == false)
                {
                    for (int i = 0; i < 24; i++)
                    {
                        // The 24 values are copied element by element into the existing
                        // Proof_Positions array. Every holder of that array reference therefore
                        // sees the new values, and the save path's offsets change with them.
                        Proof_Positions[i] = TempWindow.Downloaded_Primal_Positions[i];
                    }
                }
            }

            _serialPort.ReadTimeout = 2000;
        }


        //  清除按钮
        private void SlimButton_Click(object sender, RoutedEventArgs e)
        {
            // The slim clear button runs the same full reset as the menu item, with the same
            // sender and event arguments.
            MenuItem_Click(sender, e);
        }

        private void WorkspaceViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The Dragger is sized to one twentieth of the viewer in each direction: a 1200 by 800
            // viewer gives a 60 by 40 Dragger.
            Dragger.Width = WorkspaceViewer.ActualWidth / 20;
            Dragger.Height = WorkspaceViewer.ActualHeight / 20;
        }




        private void Dragger_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            // Pressing the Dragger starts a map drag. MiniMap captures the mouse so that moves
            // keep arriving at MiniMap_MouseMove, and the press is marked handled so it does not
            // bubble further.
            Is_Dragging_Map = true;
            MiniMap.CaptureMouse();          //  捕捉鼠标
            e.Handled = true;
        }

        private void Dragger_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing the button over the Dragger ends the drag and frees the capture.
            Is_Dragging_Map = false;
            MiniMap.ReleaseMouseCapture();

        }

        private void MiniMap_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves reposition the view only while a drag started on the Dragger is active.
            if (Is_Dragging_Map)
            {
                Point TempPoint = e.GetPosition(MiniMap);

                double Top = 0;
                double Left = 0;

                // The pointer becomes the Dragger's centre, clamped to the MiniMap. Example with a
                // 200-high MiniMap and a 10-high Dragger: Y of 3 gives Top 0, Y of 195 gives Top
                // 190, and Y of 100 gives Top 95. The lower clamp applies once Y passes 190, which
                // is the map height minus the full Dragger height.
                if ((TempPoint.Y) < (Dragger.ActualHeight / 2) || (TempPoint.Y) > ((MiniMap.ActualHeight) - Dragger.ActualHeight))
                {
                    if ((TempPoint.Y) < (Dragger.ActualHeight / 2))
                    {
                        Top = 0;
                    }
                    else
                    {
                        Top = MiniMap.ActualHeight - Dragger.ActualHeight;
                    }

                }
                else
                {
                    Top = TempPoint.Y - (Dragger.ActualHeight / 2);
                }

                // The horizontal clamp tests against half the Dragger width at the right edge.
                // With a 300-wide MiniMap and a 15-wide Dragger, X of 5 gives Left 0, X of 295
                // gives Left 285, and X of 150 gives Left 142.5.
                if (TempPoint.X < (Dragger.ActualWidth / 2) || (TempPoint.X) > (MiniMap.ActualWidth - (Dragger.ActualWidth / 2)))
                {
                    if (TempPoint.X < (Dragger.ActualWidth / 2))
                    {
                        Left = 0;
                    }
                    else
                    {
                        Left = MiniMap.ActualWidth - Dragger.ActualWidth;
                    }
                }
                else
                {
                    Left = (TempPoint.X) - (Dragger.ActualWidth / 2);
                }

                // The Dragger is positioned first, so the scroll step below can read the new
                // values back through Canvas.GetLeft and Canvas.GetTop.
                Canvas.SetTop(Dragger, Top);
                Canvas.SetLeft(Dragger, Left);

                // Dragger offsets become scroll offsets by scaling with 6000 over the MiniMap
                // width and 4000 over its height. Left 285 on a 300-wide map scrolls to 5700, and
                // Top 190 on a 200-high map scrolls to 3800.
                WorkspaceViewer.ScrollToHorizontalOffset(Canvas.GetLeft(Dragger) * 6000 / MiniMap.ActualWidth);
                WorkspaceViewer.ScrollToVerticalOffset(Canvas.GetTop(Dragger) * 4000 / MiniMap.ActualHeight);
            }
        }

        private void MiniMap_MouseLeave(object sender, MouseEventArgs e)
        {
            if (Is_Dragging_Map)
            {
                // Leaving the MiniMap mid-drag ends the drag and releases the capture taken by the
                // Dragger press.
                Is_Dragging_Map = false;
                MiniMap.ReleaseMouseCapture();
            }

        }

        private void MiniMap_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Is_Dragging_Map)
            {
                // A release anywhere over the MiniMap also ends a drag, but only when one is in
                // progress.
                Is_Dragging_Map = false;
                MiniMap.ReleaseMouseCapture();
            }
        }

        private void WorkSpace_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            double Top = 0;


            // Wheel scrolling moves only the Dragger's Top, and a positive Delta moves it up. The
            // edge test uses e.Delta / 10 in integer division, while the in-range move uses
            // e.Delta / 22.5. With Top 50 and Delta 120, the test gives 50 - 12 = 38, which is in
            // range, so Top becomes 50 - 5.33 = 44.67; with Top 8 and Delta 120, the test gives
            // -4, so Top snaps to 0.
            if (Canvas.GetTop(Dragger) - (double)(e.Delta / 10) < 0 ||
                Canvas.GetTop(Dragger) - (double)(e.Delta / 10) > MiniMap.ActualHeight - Dragger.ActualHeight)
            {
                if (Canvas.GetTop(Dragger) - (double)(e.Delta / 10) < 0)
                {
                    Top = 0;
                }
                else
                {
                    Top = MiniMap.ActualHeight - Dragger.ActualHeight;
                }
            }
            else
            {
                Top = Canvas.GetTop(Dragger) - (double)(e.Delta / 22.5);
            }

            Canvas.SetTop(Dragger, Top);
            // Only the vertical offset is updated, with the same 4000 scale used when dragging.
            // Marking the event handled keeps ancestor elements from also acting on this wheel
            // turn.
            WorkspaceViewer.ScrollToVerticalOffset(Canvas.GetTop(Dragger) * 4000 / MiniMap.ActualHeight);
            e.Handled = true;
        }

        private void MiniMap_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A click on the MiniMap jumps the view straight to the clicked spot. It uses the same
            // centring and clamping as MiniMap_MouseMove but does not start a drag.
            Point TempPoint = e.GetPosition(MiniMap);

            double Top = 0;
            double Left = 0;

            if ((TempPoint.Y) < (Dragger.ActualHeight / 2) || (TempPoint.Y) > ((MiniMap.ActualHeight) - Dragger.ActualHeight))
            {
                if ((TempPoint.Y) < (Dragger.ActualHeight / 2))
                {
                    Top = 0;
                }
                else
                {
                    Top = MiniMap.ActualHeight - Dragger.ActualHeight;
                }

            }
            else
            {
                Top = TempPoint.Y - (Dragger.ActualHeight / 2);
            }

            if (TempPoint.X < (Dragger.ActualWidth / 2) || (TempPoint.X) > (MiniMap.ActualWidth - (Dragger.ActualWidth / 2)))
            {
                if (TempPoint.X < (Dragger.ActualWidth / 2))
                {
                    Left = 0;
                }
                else
                {
                    Left = MiniMap.ActualWidth - Dragger.ActualWidth;
                }
            }
            else
            {
                Left = (TempPoint.X) - (Dragger.ActualWidth / 2);
            }


            Canvas.SetTop(Dragger, Top);
            Canvas.SetLeft(Dragger, Left);

            WorkspaceViewer.ScrollToHorizontalOffset(Canvas.GetLeft(Dragger) * 6000 / MiniMap.ActualWidth);
            WorkspaceViewer.ScrollToVerticalOffset(Canvas.GetTop(Dragger) * 4000 / MiniMap.ActualHeight);

            e.Handled = true;
        }


        //  菜单按钮 清除存储的动作位置
        private void Menu_Clear_Pos_Click(object sender, RoutedEventArgs e)
        {
            // ClearPosWindow uses the port under the 24000 timeout. ShowDialog blocks, so the
            // timeout returns to 2000 only after that window closes.
            _serialPort.ReadTimeout = 24000;

            ClearPosWindow TempWindow = new ClearPosWindow(_serialPort);
            TempWindow.ShowDialog();

            _serialPort.ReadTimeout = 2000;
        }


        //  菜单按钮 上传动作数据
        private void Menu_UploadPostions_Click(object sender, RoutedEventArgs e)
        {
            // Reuses the toolbar upload handler, passing null for its mouse event arguments.
            UpLoadImg_MouseLeftButtonUp(sender, null);
        }




        //***************************************************************************************
        //*************    点击按钮*********************
        //**********************************************************

        //  左边栏的点击
        private void LeftMenu_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
           

            Storyboard SB;
            // Is_LeftMenu_Open records which storyboard ran last, so each press plays the opposite
            // one; FindResource throws if the named storyboard is missing.
            if (!Is_LeftMenu_Open)
            {
                Is_LeftMenu_Open = true;
                SB = this.FindResource("LetouttheLeftMenu") as Storyboard;

                //  考虑是否需要关闭上边栏
                if (Is_TopMenu_Open)
                {
                    // Opening the left panel also hides the top panel if it is open, so at most
                    // one of the two is shown. The top-panel handler does the same in reverse.
                    Is_TopMenu_Open = false;
                    Storyboard SBTOP = this.FindResource("HidetheTopMenu") as Storyboard;
                    SBTOP.Begin();
                }


                SB.Begin();
            }
            else
            {
                Is_LeftMenu_Open = false;
                SB = this.FindResource("HidetheLeftMenu") as Storyboard;

                SB.Begin();
            }

            // The press is marked handled so it does not bubble to containing elements.
            e.Handled = true;
        }

        //  上边栏的点击
        private void TopMenu_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Storyboard SB;
            // The top panel toggles the same way, starting its own storyboard before hiding the
            // left panel.
            if (!Is_TopMenu_Open)
            {
                Is_TopMenu_Open = true;
                SB = this.FindResource("LetouttheTopMenu") as Storyboard;
                SB.Begin();

                //  考虑是否要收起左边栏
                if (Is_LeftMenu_Open)
                {
                    Is_LeftMenu_Open = false;
                    Storyboard SBLEFT = this.FindResource("HidetheLeftMenu") as Storyboard;
                    SBLEFT.Begin();
                }

            }
            else
            {
                Is_TopMenu_Open = false;
                SB = this.FindResource("HidetheTopMenu") as Storyboard;
                SB.Begin();
            }

            e.Handled = true;
        }


        //  右边栏对新动作模块的操作

        //  方块生成新模块
        private void AddPosImg_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            //添加动作模块

            ActionRectangle NewRect = new ActionRectangle(ItemNumber);

            // ItemNumber is advanced after the block takes its value, so blocks made in one
            // session get 0, 1, 2 and so on, until the reset handler sets it back to 0.
            ItemNumber++;

            //设置右击菜单
            ContextMenu ItemMenu = new ContextMenu();
            // Each block gets its own context menu, built here with a drop shadow and 0.8 opacity.
            DropShadowEffect shadowEffect = new DropShadowEffect();


            ItemMenu.Effect = shadowEffect;
            ItemMenu.Opacity = 0.8;

            MenuItem _isStartItem = new MenuItem();                     //开始方块
            _isStartItem.Header = "设为开始";
            _isStartItem.Click += Menu_SetAsStart_Click;

            Separator _sep_1 = new Separator();                         //分隔符1

            MenuItem _EditMenu_Item = new MenuItem();                   //编辑菜单
            _EditMenu_Item.Header = "编辑动作";
            _EditMenu_Item.Click += EditMenu_Pos_Click;

            Separator _sep_2 = new Separator();                         //分隔符2

            MenuItem _ConnectItem = new MenuItem();                     //连接菜单
            _ConnectItem.Header = "连接模块";
            _ConnectItem.Click += Menu_ConnetPos_Click;

            Separator _sep_3 = new Separator();                         //分隔符3

            MenuItem _DeleteItem = new MenuItem();                      //删除菜单
            _DeleteItem.Header = "删除模块";
            _DeleteItem.Click += Menu_DeletePos_Click;

            MenuItem _ClearConnectItem = new MenuItem();                //清除连接菜单
            _ClearConnectItem.Header = "清除连接";
            _ClearConnectItem.Click += Clear_Connector_Click;

            MenuItem _CopyItem = new MenuItem();                        //复制菜单
            _CopyItem.Header = "复制";
            _CopyItem.Click += Menu_Copy_Click;

            Separator _sep_4 = new Separator();                         //分隔符4

            // The menu order is set as start, edit, connect, delete, clear connections and copy,
            // with separators between groups. The same handlers are wired for every block.
            ItemMenu.Items.Add(_isStartItem);
            ItemMenu.Items.Add(_sep_1);
            ItemMenu.Items.Add(_EditMenu_Item);
            ItemMenu.Items.Add(_sep_2);
            ItemMenu.Items.Add(_ConnectItem);
            ItemMenu.Items.Add(_sep_3);
            ItemMenu.Items.Add(_DeleteItem);
            ItemMenu.Items.Add(_ClearConnectItem);
            ItemMenu.Items.Add(_sep_4);
            ItemMenu.Items.Add(_CopyItem);




            NewRect.ContextMenu = ItemMenu;
            // The same set of mouse handlers is attached to every block created here.
            NewRect.PreviewMouseLeftButtonDown += NewRect_PreviewMouseLeftButtonDown;
            NewRect.PreviewMouseDown += NewRect_PreviewMouseDown;
            NewRect.MouseDoubleClick += NewRect_MouseDoubleClick;
            NewRect.MouseLeftButtonDown += NewRect_MouseLeftButtonDown;
            NewRect.MouseLeftButtonUp += NewRect_MouseLeftButtonUp;
            NewRect.MouseEnter += NewRect_MouseEnter;
            NewRect.MouseLeave += NewRect_MouseLeave;

            // New blocks start at speed 30, the same speed the save path writes for blocks that
            // were never set. The block is then inserted at index 0 of the canvas children, ahead
            // of everything already there.
            NewRect.Item_Speed = 30;

            //把自己填入画布
            WorkSpace.Children.Insert(0, NewRect);



            //************************
            //找到当前视区中间的位置

            double NowTop = Canvas.GetTop(Dragger) * WorkSpace.ActualHeight / MiniMap.ActualHeight + (WorkspaceViewer.ActualHeight / 2) - 48;
            // The block is placed near the centre of the visible area. The Dragger offset is
            // scaled up by the ratio of WorkSpace size to MiniMap size, half the viewer size is
            // added, and fixed offsets of 48 and 27 are subtracted. Example: Dragger Top 20,
            // WorkSpace 4000 high, MiniMap 200 high and an 800-high viewer give 400 + 400 - 48 =
            // 752.
            double NowLeft = Canvas.GetLeft(Dragger) * WorkSpace.ActualWidth / MiniMap.ActualWidth + (WorkspaceViewer.ActualWidth / 2) - 27;

            // The block is positioned with InkCanvas attached properties, whereas the Dragger uses
            // Canvas ones.
            InkCanvas.SetLeft(NewRect, NowLeft);
            InkCanvas.SetTop(NewRect, NowTop);

        }




    }
}
