/*
 * Drives a robot pose editor. When Is_Need_Move_Model is set, each joint slider shown here rotates
 * a part of a 3D model; every change also stores a byte in Adaptor_Positions and raises
 * Is_To_Write, while mouse handlers pan the camera and hit-test the model. The constructor loads
 * the calibration bytes in Proof_Positions into Adaptor_Positions and the sliders, starts
 * ChangePositionThread, applies a rest pose and starts FreeModeWorker last. That worker polls
 * FreeCmd every 100 ms while _serialPort is set and Is_Free_Mode is true, sends two-byte serial
 * commands and, after the 0x0F command, reads back a position frame. Results reach the UI only
 * through ReportProgress, whose handler re-enables controls and copies read positions into sliders
 * that Lockers leaves unlocked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Threading;

using System.IO.Ports;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace WPFRobotX
{
    public partial class PositionEditControl : UserControl
    {
            #region 用于改变事件
            //定义退出事件
            public event ExitEventHandler ExitEvent;

            //事件触发时自动调用它来做一些“善后”工作
            public virtual void OnExitEvent(ExitEventArgs e)
            {
                //如果ExitEvent为空，即没有订阅者，则不执行任何语句；否则执行后面的代码
                if (ExitEvent != null)
                {
                    // Raises ExitEvent with this control as sender; because OnExitEvent is public
                    // and virtual, the owner or a subclass can trigger or extend the exit
                    // notification.
                    ExitEvent(this, e);
                }
            }
            #endregion

            //model模型使否需要
            private bool Is_Need_Move_Model = true;

            //是否正在初始化
            private bool Is_Initializing = false;

            //存储brush模型
            private Collection<Brush> Model_Brush = new Collection<Brush>();

            //右肩膀中心点
            private Point3D RightShoulder_CenterPoint = new Point3D(0, 83.956, 20.031);

            //当前右肩膀中心点
            private Point3D RightShoulder_CenterPoint_Now = new Point3D(0, 83.956, 20.031);

            //右后臂中心点
            private Point3D RightBackArm_CenterPoint = new Point3D(-72.646, 83.956, 15.865);

            //当前右后臂中心点
            private Point3D RightBackArm_CenterPoint_Now = new Point3D(-72.646, 83.956, 15.865);

            //左后臂中心点
            private Point3D LeftBackArm_CenterPoint = new Point3D(71.862, 83.833, -19.997);

            //右后臂四元数
            private Quaternion RightBackArm_Quaternion = new Quaternion(new Vector3D(0, 0, 1), 0);

            //当前右后臂四元数
            private Quaternion RightBackArm_Quaternion_Now = new Quaternion(new Vector3D(0, 0, 1), 0);

            //右后臂向量
            private Vector3D RightBackArm_Vector = new Vector3D(0, 0, 1);

            //滑块值
            private double[] LastSlider = new double[25];

            //当前滑块值
            private double[] Sliders = new double[17];

            //比例
            private double[] Proof_Positions = new double[24];

            /// <summary>
            /// Per-joint lock flags indexed like Proof_Positions. A 1 enables that joint's slider
            /// for the user and keeps position reads from overwriting it. A 0 disables the slider
            /// and lets read values replace it. Indices 0 to 18 are used in
            /// FreeModeWorker_ProgressChanged.
            /// </summary>
            private byte[] Lockers = new byte[24];

            //上一次鼠标坐标
            private Point LastCursorPosition = new Point(0, 0);

            //上一次文本块
            private TextBlock Last_Block = new TextBlock();

            /// <summary>
            /// True between a right-button press on the viewport and the next right-button release;
            /// while it is set, mouse moves pan the camera through MoveCamera.
            /// </summary>
            private bool Is_Move_Camera = false;

            /// <summary>
            /// Set to true by every joint slider handler and by any left-button release that
            /// reaches this control.
            /// </summary>
            private bool Is_Move_Model = false;

            private bool[] LockedOnes = new bool[24];

            /// <summary>
            /// Name of the 3D part the last slider change rotated, for example "LegRight" for
            /// RightArmSlider; it is written together with Is_Move_Model.
            /// </summary>
            private string MovingModel = "";

            /// <summary>
            /// Created in a field initializer and started once from the constructor before the rest
            /// pose is applied; a Thread object can only be started once, so it must not be started
            /// again.
            /// </summary>
            private Thread ChangePositionThread = new Thread(ChangePosition);

            //姿态编辑器子线程
            private BackgroundWorker FreeModeWorker;

            //退出事件表识
            public bool Is_Window_Canceled = false;

            //速度水平
            public int SpeedLevel = 0;

            //延迟时间
            public int TimeDelayed = 0;

            //所见即所得音乐位
            public int Music_Bit = 0;

            //所见即所得音乐状态
            public int Music_State = 0;

        /// <summary>
        ///  初始化
        /// </summary>
        public PositionEditControl()
        {
            // Must run first, because it creates the named sliders, labels and buttons that every
            // later line of the constructor touches.
            InitializeComponent();

            // Registered on the control itself, so releasing the right button anywhere over it
            // ends a camera drag; a handler added with += does not run for events an inner handler
            // has already marked handled.
            this.MouseRightButtonUp += new MouseButtonEventHandler(MainWindow_MouseRightButtonUp);
            this.MouseLeftButtonUp += new MouseButtonEventHandler(MainWindow_MouseLeftButtonUp);

            Trans.ClickEvent += new TransButton.ClickEventHandler(Trans_ClickEvent);

            ///姿态编辑器子线程
            FreeModeWorker = new BackgroundWorker();
            // Must be true before any ReportProgress call, otherwise BackgroundWorker throws
            // InvalidOperationException; DoWork delivers its read results only through
            // ReportProgress.
            FreeModeWorker.WorkerReportsProgress = true;
            // ProgressChanged is raised on the thread that called RunWorkerAsync, which is the UI
            // thread here, so FreeModeWorker_ProgressChanged may touch controls directly.
            FreeModeWorker.ProgressChanged += new ProgressChangedEventHandler(FreeModeWorker_ProgressChanged);
            // DoWork runs on a thread-pool thread, so FreeModeWorker_DoWork must not touch
            // controls and hands data over through outputData and ReportProgress.
            FreeModeWorker.DoWork += new DoWorkEventHandler(FreeModeWorker_DoWork);

            //初始化处于未连接状态
            Is_Connected = false;

            //初始化自由模式所需数据比例状态
            Proof_Positions[0] = 102; Proof_Positions[1] = 123; Proof_Positions[2] = 74; Proof_Positions[3] = 156;
            // Proof_Positions holds one reference byte per joint. The slider handlers subtract it
            // from the slider value, so a slider sitting at its reference value rotates its part
            // only by that handler's fixed offset.
            Proof_Positions[4] = 141; Proof_Positions[5] = 138; Proof_Positions[6] = 122; Proof_Positions[7] = 177;
            Proof_Positions[8] = 105; Proof_Positions[9] = 121; Proof_Positions[10] = 168; Proof_Positions[11] = 117;
            Proof_Positions[12] = 199; Proof_Positions[13] = 125; Proof_Positions[14] = 85; Proof_Positions[15] = 132;
            Proof_Positions[16] = 56; Proof_Positions[17] = 125; Proof_Positions[18] = 40; Proof_Positions[19] = 0;
            Proof_Positions[20] = 0; Proof_Positions[21] = 125; Proof_Positions[22] = 125; Proof_Positions[23] = 125;
            // Adaptor_Positions is filled as a frame. Index 0 is 253, index 1 is 8, indices 2 to
            // 25 carry Proof_Positions[0..23] and index 26 is 40. Each slider handler later writes
            // its joint into index joint+2; for example, LeftThighSlider (joint 0) writes index 2.
            Adaptor_Positions[0] = 253;
            Adaptor_Positions[1] = 8;
            for (int i = 0; i < 24; i++ )
            {
                // Every listed reference value lies between 0 and 199, so the byte cast keeps each
                // one unchanged.
                Adaptor_Positions[i+2] = (byte)Proof_Positions[i];
            }
            Adaptor_Positions[26] = 40;

            //更新文本框状态
            LeftThighSlider.Value = Proof_Positions[0];      LeftLegSlider.Value = Proof_Positions[1];         LeftAnkleSlider.Value = Proof_Positions[2];         RightThighSlider.Value = Proof_Positions[3];
            // Slider i receives Proof_Positions[i], the same indexing that Lockers and outputData
            // use in the progress handler. If a ValueChanged handler is attached and the value
            // differs, setting Value runs that handler, which rewrites the same byte in
            // Adaptor_Positions.
            RightLegSlider.Value = Proof_Positions[4];       RightAnkleSlider.Value = Proof_Positions[5];      LeftArmSlider.Value = Proof_Positions[6];           RightArmSlider.Value = Proof_Positions[7];
            LeftBottomSlider.Value = Proof_Positions[8];     LeftFootSlider.Value = Proof_Positions[9];        RightBottomSlider.Value = Proof_Positions[10];      RightFootSlider.Value = Proof_Positions[11];
            BackArmLeftSlider.Value = Proof_Positions[12];   LeftHandSlider.Value = Proof_Positions[13];       BackArmRightSlider.Value = Proof_Positions[14];     RightHandSlider.Value = Proof_Positions[15];
            HeadSlider.Value = Proof_Positions[16];          Extra_Adaptor_Slider17.Value = Proof_Positions[17];   Extra_Adaptor_Slider18.Value = Proof_Positions[18];
            Extra_Adaptor_Slider19.Value = Proof_Positions[19];   Extra_Adaptor_Slider20.Value = Proof_Positions[20];   Extra_Adaptor_Slider21.Value = Proof_Positions[21];
            Extra_Adaptor_Slider22.Value = Proof_Positions[22];   Extra_Adaptor_Slider23.Value = Proof_Positions[23];

            // Gives these four labels the same brush as LeftAnkel_TextBlock before
            // Save_All_Brushes runs.
            Head_TextBlock.Foreground = LeftAnkel_TextBlock.Foreground;
            Extra_Adaptor23.Foreground = LeftAnkel_TextBlock.Foreground;
            Speed_TextBlock.Foreground = LeftAnkel_TextBlock.Foreground;
            Delay_TextBlock.Foreground = LeftAnkel_TextBlock.Foreground;

            // Last_Block holds the label last highlighted by SpeedLevelChanged or TimeChanged; a
            // fresh TextBlock means none has been highlighted yet.
            Last_Block = new TextBlock();
            Save_All_Brushes();
            // Set only after the sliders hold their initial values. The joint handlers call
            // Select_Organ only while this is true, so the initial assignments above select no
            // part.
            Is_Initializing = true;
            Continue_RadioButton.IsChecked = true;

            //读取位置
            ChangePositionThread.Start();
            //摆正躯干
            Rotated_Breast(175);
            //摆正上臂
            Rotated_LeftUpperArm(Convert.ToDouble(-80));
            // These angles equal the fixed offsets most joint handlers produce at their reference
            // value; for example, HeadRoatated at 56 calls Rotated_RightUpperArm(56 - 56 - 70) =
            // -70, the same angle as here.
            Rotated_RightUpperArm(Convert.ToDouble(-70));
            //摆正大腿
            Rotated_LeftShoulder(Convert.ToDouble(-90));
            // RightBottomRoatated at its reference 168 gives Rotated_LeftShoulder(168 - 168 - 90)
            // = -90, matching the angle above. BackArmRightSlider at its reference 85 gives
            // Rotated_RightShoulder(85 - 85 + 10 + 90) = 100.
            Rotated_RightShoulder(Convert.ToDouble(90));
            //摆正下腿
            Rotated_LeftBottom(Convert.ToDouble(-3));
            // LeftThighRoatated at its reference 102 gives Rotated_LeftBottom(102 - 102 - 3) = -3,
            // and LeftAnkleRoatated at 74 gives Rotated_LeftLeg(-15); both match the calls here.
            Rotated_LeftLeg(Convert.ToDouble(-15));
            Rotated_LeftAnkle(Convert.ToDouble(30));
            Rotated_RightBottom(Convert.ToDouble(2));
            Rotated_RightLeg(Convert.ToDouble(-15));
            Rotated_RightAnkle(Convert.ToDouble(30));
            // LeftFootRoatated at its reference 121 gives Rotated_RightFoot(121 - 121 - 3) = -3,
            // the value used here.
            Rotated_RightFoot(Convert.ToDouble(-3));

            //开始运行子线程
            FreeModeWorker.RunWorkerAsync();
        }

        #region 互动

        /// <summary>
        /// 姿态编辑器子线程改变进度事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FreeModeWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread for both outcomes DoWork reports (1 for a complete frame, 2
            // otherwise), so these buttons and the lock controls are re-enabled after every read
            // attempt.
            ConfirmButton.IsEnabled = true;
            CancelButton.IsEnabled = true;
            ReadPositionButton.IsEnabled = true;

                //设置文本框状态
                Lock0.IsEnabled = true;
                // Lock0 to Lock18 cover joints 0 to 18, the same range handled for the sliders
                // below.
                Lock1.IsEnabled = true;
                Lock2.IsEnabled = true;
                Lock3.IsEnabled = true;
                Lock4.IsEnabled = true;
                Lock5.IsEnabled = true;
                Lock6.IsEnabled = true;
                Lock7.IsEnabled = true;
                Lock8.IsEnabled = true;
                Lock9.IsEnabled = true;
                Lock10.IsEnabled = true;
                Lock11.IsEnabled = true;
                Lock12.IsEnabled = true;
                Lock13.IsEnabled = true;
                Lock14.IsEnabled = true;
                Lock15.IsEnabled = true;
                Lock16.IsEnabled = true;
                Lock17.IsEnabled = true;
                Lock18.IsEnabled = true;
                // A slider is enabled only when its Lockers entry is 1. With 0 it is disabled and,
                // after a successful read, follows the robot's reported value.
                LeftThighSlider.IsEnabled = Lockers[0] == 1 ? true : false;
                LeftLegSlider.IsEnabled = Lockers[1] == 1 ? true : false;
                LeftAnkleSlider.IsEnabled = Lockers[2] == 1 ? true : false;
                RightThighSlider.IsEnabled = Lockers[3] == 1 ? true : false;
                RightLegSlider.IsEnabled = Lockers[4] == 1 ? true : false;
                RightAnkleSlider.IsEnabled = Lockers[5] == 1 ? true : false;
                LeftArmSlider.IsEnabled = Lockers[6] == 1 ? true : false;
                RightArmSlider.IsEnabled = Lockers[7] == 1 ? true : false;
                LeftBottomSlider.IsEnabled = Lockers[8] == 1 ? true : false;
                LeftFootSlider.IsEnabled = Lockers[9] == 1 ? true : false;
                RightBottomSlider.IsEnabled = Lockers[10] == 1 ? true : false;
                RightFootSlider.IsEnabled = Lockers[11] == 1 ? true : false;
                BackArmLeftSlider.IsEnabled = Lockers[12] == 1 ? true : false;
                LeftHandSlider.IsEnabled = Lockers[13] == 1 ? true : false;
                BackArmRightSlider.IsEnabled = Lockers[14] == 1 ? true : false;
                RightHandSlider.IsEnabled = Lockers[15] == 1 ? true : false;
                HeadSlider.IsEnabled = Lockers[16] == 1 ? true : false;
                // Extra adaptor sliders 17 and 18 take part like the joint sliders; Lockers
                // entries above 18 are not consulted here.
                Extra_Adaptor_Slider17.IsEnabled = Lockers[17] == 1 ? true : false;
                Extra_Adaptor_Slider18.IsEnabled = Lockers[18] == 1 ? true : false;

                //读取位置
                if ( e.ProgressPercentage == 1 )
                {
                    // Reached only for progress 1, when DoWork collected exactly 24 data bytes, so
                    // outputData[0..18] exist. A failed read may leave outputData shorter. For
                    // example, Lockers[0] = 1 leaves LeftThighSlider as it was, while Lockers[0] =
                    // 0 sets it to outputData[0].
                    LeftThighSlider.Value = Lockers[0] == 0 ? outputData[0] : LeftThighSlider.Value;
                    LeftLegSlider.Value = Lockers[1] == 0 ? outputData[1] : LeftLegSlider.Value;
                    LeftAnkleSlider.Value = Lockers[2] == 0 ? outputData[2] : LeftAnkleSlider.Value;
                    RightThighSlider.Value = Lockers[3] == 0 ? outputData[3] : RightThighSlider.Value;
                    RightLegSlider.Value = Lockers[4] == 0 ? outputData[4] : RightLegSlider.Value;
                    RightAnkleSlider.Value = Lockers[5] == 0 ? outputData[5] : RightAnkleSlider.Value;
                    LeftArmSlider.Value = Lockers[6] == 0 ? outputData[6] : LeftArmSlider.Value;
                    RightArmSlider.Value = Lockers[7] == 0 ? outputData[7] : RightArmSlider.Value;
                    LeftBottomSlider.Value = Lockers[8] == 0 ? outputData[8] : LeftBottomSlider.Value;
                    LeftFootSlider.Value = Lockers[9] == 0 ? outputData[9] : LeftFootSlider.Value;
                    RightBottomSlider.Value = Lockers[10] == 0 ? outputData[10] : RightBottomSlider.Value;
                    RightFootSlider.Value = Lockers[11] == 0 ? outputData[11] : RightFootSlider.Value;
                    BackArmLeftSlider.Value = Lockers[12] == 0 ? outputData[12] : BackArmLeftSlider.Value;
                    LeftHandSlider.Value = Lockers[13] == 0 ? outputData[13] : LeftHandSlider.Value;
                    BackArmRightSlider.Value = Lockers[14] == 0 ? outputData[14] : BackArmRightSlider.Value;
                    RightHandSlider.Value = Lockers[15] == 0 ? outputData[15] : RightHandSlider.Value;
                    HeadSlider.Value = Lockers[16] == 0 ? outputData[16] : HeadSlider.Value;
                    Extra_Adaptor_Slider17.Value = Lockers[17] == 0 ? outputData[17] : Extra_Adaptor_Slider17.Value;
                    // If ValueChanged handlers are attached, these assignments go through the same
                    // handlers as dragging, so read values also rotate the model and rewrite
                    // Adaptor_Positions.
                    Extra_Adaptor_Slider18.Value = Lockers[18] == 0 ? outputData[18] : Extra_Adaptor_Slider18.Value;
                }
        }

        /// <summary>
        /// 读串口
        /// 以自由模式运行,将数据线程引入新线程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FreeModeWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            //存储位置滑块值状态
            byte[] Send = new byte[2];

            //读取进度标志
            Collection<byte> ReceiveData = new Collection<byte>();
            // Loop state for the frame reader in case 4. inputByte is the last byte read, mode is
            // the parser stage, breakTimes counts read timeouts, is_break ends the read loop and
            // isRead records a complete frame.
            int inputByte = 0;
            int mode = -1;
            int breakTimes = 0;
            bool is_break = false;
            bool isRead = false;

            // Polls until Is_Conntinue is cleared; with no port or with free mode off, each pass
            // only sleeps.
            while (Is_Conntinue)
            {
                // The 100 ms sleep sets the polling rate, so a FreeCmd value set by the UI is
                // acted on within about one period.
                Thread.Sleep(100);

                {
                    if (_serialPort != null && Is_Free_Mode)
                    {
                        // FreeCmd is consumed here. Each case sends at most one command and then
                        // sets FreeCmd to -1 (or to 4 for case 2), so each assignment of FreeCmd
                        // runs its command once.
                        switch (FreeCmd)
                        {
                            //以自由模式运行同时也是询问状态
                            case 1:
                                // Every command is two bytes: 253 followed by a command code.
                                Send[0] = 253;
                                Send[1] = 0x0D;
                                _serialPort.Write(Send, 0, 2);
                                FreeCmd = -1;
                                break;

                            //锁住状态
                            case 2:
                                Send[0] = 253;
                                Send[1] = 0x0F;
                                _serialPort.Write(Send, 0, 2);
                                // Chains into case 4 on the next pass, so a position frame is read
                                // after each 0x0F command; 0x0D and 0x0E are not followed by a
                                // read.
                                FreeCmd = 4;
                                break;

                            //解锁状态
                            case 3:
                                Send[0] = 253;
                                Send[1] = 0x0E;
                                _serialPort.Write(Send, 0, 2);
                                FreeCmd = -1;
                                // Clearing Is_Free_Mode and dropping the _serialPort reference
                                // stops all further sends and reads in this loop until both are
                                // set again.
                                Is_Free_Mode = false;
                                _serialPort = null;
                                break;

                            //读取位置
                            case 4:
                                {
                                    // Modes 0 and 1 expect the two 252 header bytes, mode 2
                                    // collects data until a 253 arrives, and mode 3 expects a
                                    // second 253. breakTimes restarts at 0 for each read.
                                    mode = 0;
                                    breakTimes = 0;
                                    // Ends when a header byte is wrong or a full frame arrives;
                                    // the break in the catch below also leaves the loop after too
                                    // many timeouts.
                                    while (!is_break)
                                    {
                                        // Waits 50 ms before each byte, so a full 28-byte frame
                                        // (two 252s, 24 data bytes, two 253s) takes at least 1.4 s
                                        // to read.
                                        Thread.Sleep(50);
                                        try
                                        {
                                            // ReadByte blocks until a byte arrives or the port's
                                            // ReadTimeout elapses, which raises TimeoutException;
                                            // with the default infinite timeout it waits
                                            // indefinitely.
                                            inputByte = _serialPort.ReadByte();
                                        }
                                        catch (TimeoutException)
                                        {
                                            // Gives up on the 12th timeout: breakTimes climbs from
                                            // 0 to 11 over the first 11 timeouts, and the next one
                                            // finds it above 10. Leaving with break skips the
                                            // parsing below but still reaches the reporting code
                                            // after the loop.
                                            if (breakTimes > 10)
                                            {
                                                isRead = false;
                                                break;
                                            }
                                            else
                                            {
                                                breakTimes++;
                                                continue;
                                            }
                                        }
                                        switch (mode)
                                        {
                                            case 0:
                                                {
                                                    // A wrong first byte aborts the frame at once
                                                    // instead of searching further for a 252.
                                                    if (inputByte == 252)
                                                    {
                                                        mode++;
                                                    }
                                                    else
                                                    {
                                                        isRead = false;
                                                        is_break = true;
                                                    }
                                                }
                                                break;

                                            case 1:
                                                {
                                                    if (inputByte == 252)
                                                    {
                                                        mode++;
                                                    }
                                                    else
                                                    {
                                                        isRead = false;
                                                        is_break = true;
                                                    }
                                                }
                                                break;

                                            case 2:
                                                {
                                                    // A 253 ends the data, so a data byte equal to 253
                                                    // cannot be carried; every other value, including
                                                    // 252, is stored.
                                                    if (inputByte == 253)
                                                    {
                                                        mode++;
                                                    }
                                                    else
                                                    {
                                                        ReceiveData.Add((byte)inputByte);
                                                    }
                                                }
                                                break;

                                            case 3:
                                                {
                                                    if (inputByte == 253)
                                                    {
                                                        // Success needs exactly 24 data bytes. With any
                                                        // other count the loop stays in mode 3, ignoring
                                                        // further bytes, until the timeout limit ends it and
                                                        // failure is reported.
                                                        if (ReceiveData.Count == 24)
                                                        {
                                                            isRead = true;
                                                            is_break = true;
                                                        }
                                                    }
                                                }
                                                break;

                                            default:
                                                {
                                                    isRead = false;
                                                    is_break = true;
                                                }
                                                break;
                                        }
                                    }

                                    // outputData receives whatever was collected, which may be
                                    // fewer than 24 bytes on failure. It is assigned before
                                    // ReportProgress, so the UI handler sees this read's data.
                                    outputData = new byte[ReceiveData.Count];
                                    ReceiveData.CopyTo(outputData, 0);
                                    // 1 reports a complete frame and 2 anything else; only 1 makes
                                    // the UI copy outputData into the sliders.
                                    FreeModeWorker.ReportProgress(isRead ? 1 : 2);
                                    // Resetting the buffer and flags prepares the next case 4, and
                                    // FreeCmd -1 leaves the loop idle until the UI issues another
                                    // command.
                                    ReceiveData.Clear();
                                    is_break = false;
                                    FreeCmd = -1;
                                    mode = -1;
                                    isRead = false;
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 传输按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Trans_ClickEvent(object sender, TransButton.ClickEventArgs e)
        {
            if (e.Type == 1)
            {

            }
            else
            {

            }
        }

        #region 右侧

        /// <summary>
        /// 右腿脚
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RightArmRotated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The angle is the slider's distance above its reference Proof_Positions[7] (177)
            // minus 15; for example, 187 gives Rotated_RightLeg(-5). This slider drives the
            // RightLeg part and selects "Leg_Right".
            if (Is_Need_Move_Model)
            {
                Rotated_RightLeg(RightArmSlider.Value - Proof_Positions[7] - 15);
            }
            // The (int) cast truncates toward zero, so 177.9 is shown as 177; the byte cast below
            // truncates the same way for values from 0 to 255.
            int NowNum = (int)(RightArmSlider.Value);
            // Select_Organ runs only after the constructor has set Is_Initializing, so the initial
            // slider values do not select a part.
            if (Is_Initializing)
            {
                Select_Organ("Leg_Right");
            }
            // Joint 7 is stored at frame index 9 (joint + 2).
            Adaptor_Positions[9] = (byte)RightArmSlider.Value;

            // Raised on every change, whether it comes from the user or from a position read
            // copied in by the progress handler.
            Is_To_Write = true;

            // The label may not exist yet when the handler runs early, for instance while
            // InitializeComponent is still applying values, hence the null check.
            if (Num_Label_RightShoulder != null)
            {
                Num_Label_RightShoulder.Text = NowNum.ToString();
            }
            // Is_Move_Model and MovingModel record that a part moved and which one.
            Is_Move_Model = true;
            MovingModel = "LegRight";
        }

        /// <summary>
        /// 右后臂
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RightBackArmRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The direction is reversed here: raising the slider lowers the angle. At the
            // reference 85 the angle is 85 - 85 + 10 + 90 = 100; at 95 it is 90.
            if (Is_Need_Move_Model)
            {
                Rotated_RightShoulder(Proof_Positions[14] - BackArmRightSlider.Value + 10 + 90);
            }
            int NowNum = (int)(BackArmRightSlider.Value);
            if (Is_Initializing)
            {
                Select_Organ("Shoulder_Right");
            }
            // Joint 14 is stored at frame index 16.
            Adaptor_Positions[16] = (byte)BackArmRightSlider.Value;

            Is_To_Write = true;

            if (Num_Label_RightUpperArm != null)
            {
                Num_Label_RightUpperArm.Text = NowNum.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "ShoulderRight";
        }

        /// <summary>
        /// 右手
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RightHandRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                // Reversed with no offset: the reference 132 gives 0, and 142 gives
                // Rotated_RightArm(-10).
                Rotated_RightArm(Proof_Positions[15] - RightHandSlider.Value);
            }
            int NowNum = (int)(RightHandSlider.Value);
            if (Is_Initializing)
            {
                Select_Organ("Arm_Right");
            }
            // Joint 15 is stored at frame index 17.
            Adaptor_Positions[17] = (byte)RightHandSlider.Value;

            Is_To_Write = true;

            if (Num_Label_RightHand != null)
            {
                Num_Label_RightHand.Text = NowNum.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "ArmRight";
        }

        #endregion

        #region 左侧

        /// <summary>
        /// 左脚
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeftArmRotated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                // A slider above its reference 122 turns the part positively; for example, 130
                // gives Rotated_RightThigh(8). This slider moves the right thigh part.
                Rotated_RightThigh(LeftArmSlider.Value - Proof_Positions[6]);
            }
            int NowNum = (int)LeftArmSlider.Value;
            if (Is_Initializing)
            {
                Select_Organ("Thigh_Right");
            }
            // The byte comes from the truncated NowNum; for values from 0 to 255 this equals
            // casting Value directly.
            Adaptor_Positions[8] = (byte)NowNum;

            Is_To_Write = true;

            if (Num_Label_LeftShoulder != null)
            {
                Num_Label_LeftShoulder.Text = NowNum.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "ThighRight";
        }

        /// <summary>
        /// 左后臂
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeftBackArmRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                // The reference 199 gives 199 - 199 + 10 - 80 = -70, and 189 gives -60.
                Rotated_LeftUpperArm(Proof_Positions[12] - BackArmLeftSlider.Value + 10 - 80);
            }
            int NowNum = (int)(BackArmLeftSlider.Value);
            if (Is_Initializing)
            {
                Select_Organ("Upperarm_Left");
            }
            // Joint 12 is stored at frame index 14.
            Adaptor_Positions[14] = (byte)NowNum;

            Is_To_Write = true;

            if (Num_Label_LeftUpperArm != null)
            {
                Num_Label_LeftUpperArm.Text = NowNum.ToString();
            }
            Is_Move_Model = true;

            MovingModel = "UpperarmLeft";
        }

        /// <summary>
        /// 左手
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeftHandRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                // The reference 125 gives 0, and 120 gives Rotated_LeftHand(5).
                Rotated_LeftHand(Proof_Positions[13] - LeftHandSlider.Value);
            }
            int NowNum = (int)(LeftHandSlider.Value);
            if (Is_Initializing)
            {
                Select_Organ("Hand_Left");
            }
            // Joint 13 is stored at frame index 15.
            Adaptor_Positions[15] = (byte)NowNum;

            Is_To_Write = true;

            if (Num_Label_LeftHand != null)
            {
                Num_Label_LeftHand.Text = NowNum.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "HandLeft";
        }

        /// <summary>
        /// 右膝盖
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RightBottomRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                // The reference 168 gives -90, the constructor's angle for this part; 178 gives
                // -100.
                Rotated_LeftShoulder(Proof_Positions[10] - RightBottomSlider.Value - 90);
            }
            int NowNum = (int)(RightBottomSlider.Value);
            if (Is_Initializing)
            {
                Select_Organ("Shoulder_Left");
            }
            // Joint 10 is stored at frame index 12.
            Adaptor_Positions[12] = (byte)NowNum;

            Is_To_Write = true;

            if (Num_Label_RightButtom != null)
            {
                Num_Label_RightButtom.Text = NowNum.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "ShoulderLeft";
        }

        /// <summary>
        /// 右大腿
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RightThighRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                // The reference 156 gives 30, and 166 gives 40. This slider drives the left ankle
                // part.
                Rotated_LeftAnkle(RightThighSlider.Value - Proof_Positions[3] + 30);
            }
            int NowNum = (int)(RightThighSlider.Value);
            if (Is_Initializing)
            {
                Select_Organ("Ankel_Left");
            }
            // Joint 3 is stored at frame index 5.
            Adaptor_Positions[5] = (byte)NowNum;

            Is_To_Write = true;

            if (Num_Label_RightThigh != null)
            {
                Num_Label_RightThigh.Text = NowNum.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "AnkelLeft";
        }

        /// <summary>
        /// 右小腿
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RightLegRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                // Reversed with no offset: the reference 141 gives 0, and 131 gives 10.
                Rotated_leftFoot(Proof_Positions[4] - RightLegSlider.Value);
            }
            int NowNum = (int)(RightLegSlider.Value);
            if (Is_Initializing)
            {
                Select_Organ("Foot_Left");
            }
            // Joint 4 is stored at frame index 6.
            Adaptor_Positions[6] = (byte)NowNum;

            Is_To_Write = true;

            if (Num_Label_RightLeg != null)
            {
                Num_Label_RightLeg.Text = NowNum.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "FootLeft";
        }

        /// <summary>
        /// 右脚踝
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RightAnkleRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                // The reference 138 gives 2, and 148 gives -8.
                Rotated_RightBottom(Proof_Positions[5] - RightAnkleSlider.Value + 2);
            }
            int NowNum = (int)(RightAnkleSlider.Value);
            if (Is_Initializing)
            {
                Select_Organ("Bottom_Right");
            }
            // Joint 5 is stored at frame index 7.
            Adaptor_Positions[7] = (byte)NowNum;

            Is_To_Write = true;

            if (Num_Label_RightAnkel != null)
            {
                Num_Label_RightAnkel.Text = NowNum.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "BottomRight";
        }

        /// <summary>
        /// 右脚
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RightFootRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                // The reference 117 gives 0, and 107 gives 10. This slider drives the left arm
                // part.
                Rotated_LeftArm(Proof_Positions[11] - RightFootSlider.Value);
            }
            int NowNum = (int)(RightFootSlider.Value);
            if (Is_Initializing)
            {
                Select_Organ("Arm_Left");
            }
            // Joint 11 is stored at frame index 13.
            Adaptor_Positions[13] = (byte)NowNum;

            Is_To_Write = true;

            if (Num_Label_RightFoot != null)
            {
                Num_Label_RightFoot.Text = NowNum.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "ArmLeft";
        }

        /// <summary>
        /// 左膝盖
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeftBottomRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                // The reference 105 gives 30, matching the constructor's Rotated_RightAnkle(30);
                // 100 gives 35.
                Rotated_RightAnkle(Proof_Positions[8] - LeftBottomSlider.Value + 30);
            }
            int NowNum = (int)(LeftBottomSlider.Value);
            if (Is_Initializing)
            {
                Select_Organ("Ankel_Right");
            }
            // Joint 8 is stored at frame index 10.
            Adaptor_Positions[10] = (byte)NowNum;

            Is_To_Write = true;

            if (Num_Label_LeftButtom != null)
            {
                Num_Label_LeftButtom.Text = NowNum.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "AnkelRight";
        }

        /// <summary>
        /// 左大腿
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeftThighRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                // The reference 102 gives -3, and 112 gives -13.
                Rotated_LeftBottom(Proof_Positions[0] - LeftThighSlider.Value - 3);
            }
            int NowNum = (int)(LeftThighSlider.Value);
            if (Is_Initializing)
            {
                Select_Organ("Bottom_Left");
            }
            // Joint 0 is stored at frame index 2, the first position byte after the two header
            // bytes.
            Adaptor_Positions[2] = (byte)NowNum;

            Is_To_Write = true;

            if (Num_Label_LeftThigh != null)
            {
                Num_Label_LeftThigh.Text = NowNum.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "BottomLeft";
        }

        /// <summary>
        /// 左小腿
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeftLegRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                // The reference 123 gives 0, and 113 gives Rotated_LeftThigh(10).
                Rotated_LeftThigh(Proof_Positions[1] - LeftLegSlider.Value);
            }
            int NowNum = (int)(LeftLegSlider.Value);
            if (Is_Initializing)
            {
                Select_Organ("Thigh_Left");
            }
            // Joint 1 is stored at frame index 3.
            Adaptor_Positions[3] = (byte)NowNum;

            Is_To_Write = true;

            if (Num_Label_LeftLeg != null)
            {
                Num_Label_LeftLeg.Text = NowNum.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "ThighLeft";
        }

        /// <summary>
        /// 左脚踝
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeftAnkleRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                // The reference 74 gives -15, and 64 gives -5.
                Rotated_LeftLeg(Proof_Positions[2] - LeftAnkleSlider.Value - 15);
            }
            int NowNum = (int)(LeftAnkleSlider.Value);
            if (Is_Initializing)
            {
                Select_Organ("Leg_Left");
            }
            // Joint 2 is stored at frame index 4.
            Adaptor_Positions[4] = (byte)NowNum;

            Is_To_Write = true;

            if (Num_Label_LeftAnkel != null)
            {
                Num_Label_LeftAnkel.Text = NowNum.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "LegLeft";
        }

        /// <summary>
        /// 左脚
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeftFootRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                // The reference 121 gives -3, and 131 gives -13.
                Rotated_RightFoot(Proof_Positions[9] - LeftFootSlider.Value - 3);
            }
            int NowNum = (int)(LeftFootSlider.Value);
            if (Is_Initializing)
            {
                Select_Organ("Foot_Right");
            }
            // Joint 9 is stored at frame index 11.
            Adaptor_Positions[11] = (byte)NowNum;

            Is_To_Write = true;

            if (Num_Label_LeftFoot != null)
            {
                Num_Label_LeftFoot.Text = NowNum.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "FootRight";
        }

        /// <summary>
        /// 头部
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HeadRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                // The head slider drives the right upper arm: the reference 56 gives -70, and 66
                // gives -60.
                Rotated_RightUpperArm(HeadSlider.Value - Proof_Positions[16] - 70);
            }
            int NowNum = (int)(HeadSlider.Value);
            if (Is_Initializing)
            {
                Select_Organ("Upperarm_Right");
            }
            // Joint 16 is stored at frame index 18.
            Adaptor_Positions[18] = (byte)NowNum;
            if (Num_Label_Head != null)
            {
                Num_Label_Head.Text = NowNum.ToString();
            }

            Is_To_Write = true;
            Is_Move_Model = true;
            MovingModel = "UpperarmRight";
        }

        #endregion

        #region 图片显示区域

        /// <summary>
        /// 右击显示区域
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Viewport_MouseRightButtonDown_handler(object sender, MouseButtonEventArgs e)
        {
            //阻止冒泡
            e.Handled = true;

            // A camera drag starts only when model movement is enabled; the press is marked
            // handled either way, so it does not bubble.
            if (Is_Need_Move_Model)
            {
                Is_Move_Camera = true;
                this.Cursor = Cursors.SizeAll;

                // Measured relative to this control, the same element Gird_MouseMoveEventHandler
                // measures against before calling MoveCamera.
                LastCursorPosition = Mouse.GetPosition(this);
            }
        }

        /// <summary>
        /// 左击显示区域
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Viewport_MouseLeftButtonDown_handler(object sender, MouseButtonEventArgs e)
        {
            ///阻止冒泡
            e.Handled = true;

            // The point is taken relative to ModelView because VisualTreeHelper.HitTest expects
            // coordinates in the space of the visual being tested.
            Point p = Mouse.GetPosition((UIElement)ModelView);

            // Each hit is passed to HitTestDown, whose returned HitTestResultBehavior decides
            // whether testing continues; the null filter tests every visual under the point.
            VisualTreeHelper.HitTest(ModelView, null, new HitTestResultCallback(HitTestDown),
                                     new PointHitTestParameters(p));
        }

        /// <summary>
        /// 左键弹起
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Viewport_MouseLeftButtonUp_handler(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// 右键弹起
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Viewport_MouseRightButtonUp_handler(object sender, MouseButtonEventArgs e)
        {
            // Handled is set only when a drag was active, so other right-button releases keep
            // bubbling.
            if (Is_Move_Camera)
            {
                //阻止冒泡
                e.Handled = true;

                Is_Move_Camera = false;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// 屏幕区域移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Gird_MouseMoveEventHandler(object sender, MouseEventArgs e)
        {
            //阻止冒泡
            e.Handled = true;

            // Every move is marked handled, but the camera moves only while a right-button drag is
            // active.
            Point p = Mouse.GetPosition(this);
            ///移动摄像机
            if (Is_Move_Camera)
            {
                MoveCamera(p);
            }
        }

        /// <summary>
        /// 鼠标右键弹起
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_MouseRightButtonUpHandler(object sender, MouseButtonEventArgs e)
        {
            // Ends the drag the same way the viewport handler does, for releases over the
            // surrounding grid.
            if (Is_Move_Camera)
            {
                Is_Move_Camera = false;
                this.Cursor = Cursors.Arrow;
                //阻止冒泡
                e.Handled = true;
            }
        }

        /// <summary>
        /// 事件处理函数表识主窗口右键移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Fallback for releases elsewhere on the control. It is skipped when an inner handler
            // has already handled the event, which is harmless because that handler already
            // cleared the flag.
            if (Is_Move_Camera)
            {
                //阻止冒泡
                e.Handled = true;

                Is_Move_Camera = false;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// 主窗口左移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Every left-button release that reaches the control is marked handled and sets
            // Is_Move_Model, whether or not a slider moved.
            e.Handled = true;

            Is_Move_Model = true;
        }

        #endregion

        /// <summary>
        /// 左连接速度滑块值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpeedLevelChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The null check skips the update when the handler runs before SpeedTextBox has been
            // created.
            if (SpeedTextBox != null)
            {
                // Reset_All_Textblock runs first, so only the speed label stays highlighted in
                // dark red; Last_Block remembers it.
                Reset_All_Textblock();
                Speed_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = Speed_TextBlock;
                // Truncates the slider value, so 3.8 becomes speed level 3, and shows that
                // integer.
                SpeedLevel = (int)SpeedSlider.Value;
                SpeedTextBox.Text = SpeedLevel.ToString();
            }
        }

        /// <summary>
        /// 左连接延迟滑块值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TimeChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Unlike SpeedLevelChanged there is no null check, so TimeTextBox and Delay_TextBlock
            // must exist whenever this runs.
            Reset_All_Textblock();
            Delay_TextBlock.Foreground = Brushes.DarkRed;
            Last_Block = Delay_TextBlock;
            // Truncated like the speed, so 250.6 becomes 250.
            TimeDelayed = (int)TimeSlider.Value;
            TimeTextBox.Text = TimeDelayed.ToString();
        }

        #endregion



    }
}
