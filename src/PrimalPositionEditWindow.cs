/*
 * Lets the user set up to 24 position values on sliders over a 3D robot model and, on
 * confirmation, sends them over the serial port as a 26-byte frame. Each of the 17 slider handlers
 * stores its slider into the shared Adaptor_Positions buffer at the slider's index plus two, shows
 * the value in a label and raises Is_To_Write. While Is_Need_Change_Model is set, the handler also
 * turns one model part by the slider's distance from Proof_Positions. Agreed_Clicked builds the
 * frame in OutputData; backgroundworker1 writes it, and its completion starts backgroundworker2,
 * which reads until it sees 251 and then closes the window. Cancel, the Closing handler and a
 * failed read set Is_Window_Canceled, while right-drag moves the camera, left-click hit-tests the
 * model and the wheel calls MoveModel.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.Windows.Media.Media3D;
using System.IO.Ports;
using System.Windows.Media.Effects;
using System.Threading;
using System.ComponentModel;
using System.Windows.Controls.Primitives;

namespace WPFRobotX
{
    /// <summary>
    /// PrimalPositionEditWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PrimalPositionEditWindow : Window
    {
        /// <summary>
        /// Frame buffer for the serial port, static and so shared by every window of this type.
        /// Agreed_Clicked fills bytes 0–25 (header 253, command 3, then the 24 slider values) and
        /// backgroundworker1 sends those 26 bytes. CheckBox_Changed sends only bytes 0 and 1 of the
        /// same array, so Agreed_Clicked writing 3 into byte 1 replaces whatever switch bits were
        /// set there.
        /// </summary>
        static byte[] OutputData = new byte[32];
        /// <summary>
        /// Chooses what Agreed_Clicked does: false closes the window at once without sending, true
        /// starts the serial transfer. Only the port-taking constructor sets it true.
        /// </summary>
        static bool Is_Connected = false;//是否连接完成
        /// <summary>
        /// While true, closing the window through PositionEditWindow_Closing counts as a cancel.
        /// Agreed_Clicked and Cancel_Clicked clear it before closing, so the Closing handler leaves
        /// Is_Window_Canceled as they set it.
        /// </summary>
        static bool Is_Conntinue = true;//是否继续扫描
        /// <summary>
        /// Raised by every slider handler and cleared by the two parameterised constructors; being
        /// static, a value left by one window is seen by the next until a constructor resets it.
        /// </summary>
        public static bool Is_To_Write = false;
        /// <summary>
        /// Layout after the constructors: byte 0 = 253, byte 1 = 8, bytes 2–25 =
        /// Proof_Positions[0..23] truncated to bytes, byte 26 = 0. Slider handlers then overwrite
        /// bytes 2–18 with live slider values. Byte 24, shown as the version in the other
        /// constructor, therefore comes from Proof_Positions[22].
        /// </summary>
        public static byte[] Adaptor_Positions = new byte[27];
        /// <summary>
        /// Filled only by the port-taking constructor: bytes 0 and 1 get the same 253 and 8 header
        /// as Adaptor_Positions, and bytes 2–25 get the 24 Positions values.
        /// </summary>
        public static byte[] _defauts = new byte[26];
        /// <summary>
        /// Replaced by the Com_Port argument in the port-taking constructor; the other constructors
        /// keep whatever port the static field already holds.
        /// </summary>
        static SerialPort _serialPort = new SerialPort();
        /// <summary>
        /// False while the constructors push values into the sliders and set true at their end, so
        /// any slider handler that runs during construction skips Select_Organ.
        /// </summary>
        bool Is_Initializing = false;
        Collection<System.Windows.Media.Brush> Model_Brush = new Collection<System.Windows.Media.Brush>();
        BackgroundWorker backgroundworker1 = new BackgroundWorker();
        BackgroundWorker backgroundworker2 = new BackgroundWorker();
        /// <summary>
        /// Set when the window closes by Cancel, by the Closing handler while Is_Conntinue is still
        /// true, or when backgroundworker2 ends with an error.
        /// </summary>
        public bool Is_Window_Canceled = false;
        public int SpeedLevel = 0;

        public int TimeDelayed = 0;

        Point3D RightShoulder_CenterPoint = new Point3D(0.000, 83.956, 20.031);
        Point3D RightShoulder_CenterPoint_Now = new Point3D(0.000, 83.956, 20.031);

        /// <summary>
        /// -53 - 19.646 gives an X of -72.646.
        /// </summary>
        Point3D RightBackArm_CenterPoint = new Point3D(-53-19.646, 83.956, 15.865);
        Point3D RightBackArm_CenterPoint_Now = new Point3D(-53 - 19.646, 83.956, 15.865);
        Point3D LeftBackArm_CenterPoint = new Point3D(71.862, 83.833, -19.997);

        /// <summary>
        /// A zero-degree turn about the Z axis, which is the identity rotation.
        /// </summary>
        System.Windows.Media.Media3D.Quaternion RightBackArm_Quaternion = new System.Windows.Media.Media3D.Quaternion(new Vector3D(0, 0, 1), 0);
        System.Windows.Media.Media3D.Quaternion RightBackArm_Quaternion_Now = new System.Windows.Media.Media3D.Quaternion(new Vector3D(0, 0, 1), 0);
        Vector3D RightBackArm_Vector = new Vector3D(0, 0, 1);

        double[] LastSlider = new double[24];
        double[] Sliders = new double[17];
        double[] Proof_Positions = new double[24];
        /// <summary>
        /// Filled by Agreed_Clicked with the 24 slider values it puts in the frame, as ints 0–255.
        /// </summary>
        public int[] Downloaded_Primal_Positions = new int[24];
        System.Windows.Point LastCursorPosition = new System.Windows.Point(0, 0);
        TextBlock Last_Block = new TextBlock();
        bool Is_Move_Camera = false;
        bool Is_Move_Model = false;
        /// <summary>
        /// Name of the model part last touched by a slider handler, e.g. "LegRight" after
        /// RightArmRotated.
        /// </summary>
        string MovingModel = "";
        /// <summary>
        /// Viewport_MouseLeftButtonDown_handler writes LastBrush back into LastMat before each new
        /// hit test.
        /// </summary>
        DiffuseMaterial LastMat = new DiffuseMaterial();
        /// <summary>
        /// A field initializer cannot call an instance method, so ChangePosition is static. Only
        /// the port-taking constructor starts this thread; Agreed_Clicked and Cancel_Clicked
        /// replace it with a fresh, unstarted one.
        /// </summary>
        Thread ChangePositionThread = new Thread(ChangePosition);
        System.Windows.Media.Brush LastBrush = Brushes.White;
        /// <summary>
        /// While true, slider handlers also rotate the 3D model; the port-taking constructor keeps
        /// it true only while it loads Proof_Positions into the sliders.
        /// </summary>
        bool Is_Need_Change_Model = false;

        /// <summary>
        /// Setup with no port. Proof_Positions gets fixed values for indices 0–20 while 21–23 stay
        /// 0, so Adaptor_Positions[23..25] and the last three extra sliders start at 0.
        /// Is_Need_Change_Model stays false, so the model is posed only by the fixed Rotated_*
        /// calls at the end. No Closing handler is attached here.
        /// </summary>
        public PrimalPositionEditWindow()
        {
            InitializeComponent();
            this.MouseRightButtonUp += new MouseButtonEventHandler(MainWindow_MouseRightButtonUp);
            this.MouseLeftButtonUp += new MouseButtonEventHandler(MainWindow_MouseLeftButtonUp);
            Is_Connected = false;
            Proof_Positions[0] = 115;
            Proof_Positions[1] = 125;
            Proof_Positions[2] = 70;
            Proof_Positions[3] = 140;
            Proof_Positions[4] = 125;
            Proof_Positions[5] = 135;
            Proof_Positions[6] = 125;
            Proof_Positions[7] = 180;
            Proof_Positions[8] = 110;
            Proof_Positions[9] = 125;
            Proof_Positions[10] = 165;
            Proof_Positions[11] = 125;
            Proof_Positions[12] = 200;
            Proof_Positions[13] = 125;
            Proof_Positions[14] = 85;
            Proof_Positions[15] = 125;
            Proof_Positions[16] = 50;
            Proof_Positions[17] = 125;
            Proof_Positions[18] = 40;
            Proof_Positions[19] = 0;
            Proof_Positions[20] = 0;
            // 8 is the same value the other constructors write as 0b00001000.
            Adaptor_Positions[0] = 253;
            Adaptor_Positions[1] = 8;
            // The (byte) cast drops the fraction, so 125.9 would be stored as 125.
            for (int i = 0; i < 24; i++)
            {
                Adaptor_Positions[i + 2] = (byte)(Proof_Positions[i]);
            }
            Adaptor_Positions[26] = 0;

            LeftThighSlider.Value = Proof_Positions[0];
            LeftLegSlider.Value = Proof_Positions[1];
            LeftAnkleSlider.Value = Proof_Positions[2];
            RightThighSlider.Value = Proof_Positions[3];
            RightLegSlider.Value = Proof_Positions[4];
            RightAnkleSlider.Value = Proof_Positions[5];
            LeftArmSlider.Value = Proof_Positions[6];
            RightArmSlider.Value = Proof_Positions[7];
            LeftBottomSlider.Value = Proof_Positions[8];
            LeftFootSlider.Value = Proof_Positions[9];
            RightBottomSlider.Value = Proof_Positions[10];
            RightFootSlider.Value = Proof_Positions[11];
            BackArmLeftSlider.Value = Proof_Positions[12];
            LeftHandSlider.Value = Proof_Positions[13];
            BackArmRightSlider.Value = Proof_Positions[14];
            RightHandSlider.Value = Proof_Positions[15];
            HeadSlider.Value = Proof_Positions[16];
            Extra_Adaptor_Slider17.Value = Proof_Positions[17];
            Extra_Adaptor_Slider18.Value = Proof_Positions[18];
            Extra_Adaptor_Slider19.Value = Proof_Positions[19];
            Extra_Adaptor_Slider20.Value = Proof_Positions[20];
            Extra_Adaptor_Slider21.Value = Proof_Positions[21];
            Extra_Adaptor_Slider22.Value = Proof_Positions[22];
            Extra_Adaptor_Slider23.Value = Proof_Positions[23];

            Head_TextBlock.Foreground = LeftAnkel_TextBlock.Foreground;
            Save_All_Brushes();
            // Set only after every slider value is assigned; see the Is_Initializing field.
            Is_Initializing = true;

            // These angles give the model its starting pose; they are fixed numbers, not taken
            // from the slider values.
            Rotated_Breast(185);
            Rotated_LeftUpperArm(-60);
            Rotated_RightUpperArm(-60);

            Rotated_LeftShoulder(-90);
            Rotated_RightShoulder(90);

            Rotated_LeftBottom(-15);
            Rotated_LeftLeg(-30);
            Rotated_LeftAnkle(30);
            
            Rotated_leftFoot(15);

            Rotated_RightBottom(15);
            Rotated_RightLeg(-30);
            Rotated_RightAnkle(30);
            Rotated_RightFoot(-15);
        }

        /// <summary>
        /// Port-connected setup. _proofpositions may hold at most 24 elements, because CopyTo into
        /// the 24-slot array throws otherwise, and Positions needs at least 24. The sliders are
        /// first set to the proof values with Is_Need_Change_Model on, so handlers turn the model
        /// relative to Proof_Positions. They are then set to Positions with the flag off, so the
        /// second pass only updates Adaptor_Positions and the labels.
        /// </summary>
        public PrimalPositionEditWindow(System.IO.Ports.SerialPort Com_Port, double[] Positions, bool Need_Change_Position, double[] _proofpositions, int Speed_Value, int Delay_Value)
        {
            InitializeComponent();
            Is_Need_Change_Model = true;
            // backgroundworker1 sends the frame and its completion starts backgroundworker2, which
            // waits for the reply; both are wired only in this constructor.
            this.backgroundworker1.DoWork += new DoWorkEventHandler(backgroundworker1_DoWork);
            this.backgroundworker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundworker1_RunWorkerCompleted);
            this.backgroundworker2.DoWork += new DoWorkEventHandler(backgroundworker2_DoWork);
            this.backgroundworker2.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundworker2_RunWorkerCompleted);
            this.MouseRightButtonUp += new MouseButtonEventHandler(MainWindow_MouseRightButtonUp);

            this.MouseLeftButtonUp += new MouseButtonEventHandler(MainWindow_MouseLeftButtonUp);
            this.Closing += new System.ComponentModel.CancelEventHandler(PositionEditWindow_Closing);
            // Resets the static flags left by any earlier window: no pending write, connected, and
            // closing counts as a cancel until Agreed_Clicked or Cancel_Clicked clears
            // Is_Conntinue.
            Is_To_Write = false;
            Is_Connected = true;
            Is_Conntinue = true;
            // Proof_Positions must be filled before the sliders are set, since each handler
            // measures its model angle from it.
            _proofpositions.CopyTo(Proof_Positions, 0);
            Adaptor_Positions[0] = 253;
            Adaptor_Positions[1] = 0b00001000;
            for (int i = 0; i < 24; i++)
            {
                Adaptor_Positions[i + 2] = (byte)(Proof_Positions[i]);
            }
            Adaptor_Positions[26] = 0;
            Adaptor_Positions[0] = 253;
            Adaptor_Positions[1] = 0b00001000;

            // With Is_Need_Change_Model true, each assignment that fires its handler turns a model
            // part; a slider at its proof value yields the handler's bare offset, e.g.
            // RightThighSlider at Proof_Positions[3] gives Rotated_LeftAnkle(30).
            LeftThighSlider.Value = Proof_Positions[0];
            LeftLegSlider.Value = Proof_Positions[1];
            LeftAnkleSlider.Value = Proof_Positions[2];
            RightThighSlider.Value = Proof_Positions[3];
            RightLegSlider.Value = Proof_Positions[4];
            RightAnkleSlider.Value = Proof_Positions[5];
            LeftArmSlider.Value = Proof_Positions[6];
            RightArmSlider.Value = Proof_Positions[7];
            LeftBottomSlider.Value = Proof_Positions[8];
            LeftFootSlider.Value = Proof_Positions[9];
            RightBottomSlider.Value = Proof_Positions[10];
            RightFootSlider.Value = Proof_Positions[11];
            BackArmLeftSlider.Value = Proof_Positions[12];
            LeftHandSlider.Value = Proof_Positions[13];
            BackArmRightSlider.Value = Proof_Positions[14];
            RightHandSlider.Value = Proof_Positions[15];
            HeadSlider.Value = Proof_Positions[16];
            Extra_Adaptor_Slider17.Value = Proof_Positions[17];
            Extra_Adaptor_Slider18.Value = Proof_Positions[18];
            Extra_Adaptor_Slider19.Value = Proof_Positions[19];
            Extra_Adaptor_Slider20.Value = Proof_Positions[20];
            Extra_Adaptor_Slider21.Value = Proof_Positions[21];
            Extra_Adaptor_Slider22.Value = Proof_Positions[22];
            Extra_Adaptor_Slider23.Value = Proof_Positions[23];

            _proofpositions.CopyTo(Proof_Positions, 0);
            // From here the shared static port is the caller's Com_Port, which Agreed_Clicked's
            // workers and CheckBox_Changed use.
            _serialPort = Com_Port;
            _defauts[0] = 253;
            _defauts[1] = 0b00001000;
            for (int i = 0; i < 24; i++)
            {
                _defauts[i + 2] = (byte)(Positions[i]);
            }
            Last_Block = new TextBlock();
            // Turned off before the Positions pass, so those slider changes do not move the model.
            Is_Need_Change_Model = false;
            // Slider handlers that run now copy Positions into Adaptor_Positions bytes 2–18,
            // replacing the proof values written by the loop above.
            LeftThighSlider.Value = Positions[0];
            LeftLegSlider.Value = Positions[1];
            LeftAnkleSlider.Value = Positions[2];
            RightThighSlider.Value = Positions[3];
            RightLegSlider.Value = Positions[4];
            RightAnkleSlider.Value = Positions[5];
            LeftArmSlider.Value = Positions[6];
            RightArmSlider.Value = Positions[7];
            LeftBottomSlider.Value = Positions[8];
            LeftFootSlider.Value = Positions[9];
            RightBottomSlider.Value = Positions[10];
            RightFootSlider.Value = Positions[11];
            BackArmLeftSlider.Value = Positions[12];
            LeftHandSlider.Value = Positions[13];
            BackArmRightSlider.Value = Positions[14];
            RightHandSlider.Value = Positions[15];
            HeadSlider.Value = Positions[16];
            Extra_Adaptor_Slider17.Value = Positions[17];
            Extra_Adaptor_Slider18.Value = Positions[18];
            Extra_Adaptor_Slider19.Value = Positions[19];
            Extra_Adaptor_Slider20.Value = Positions[20];
            Extra_Adaptor_Slider21.Value = Positions[21];
            Extra_Adaptor_Slider22.Value = Positions[22];
            Extra_Adaptor_Slider23.Value = Positions[23];
            Save_All_Brushes();
            Is_Initializing = true;

            // Fixed pose calls made after both slider passes.
            Rotated_Breast(175);
            Rotated_LeftUpperArm(-80);
            Rotated_RightUpperArm(-70);

            Rotated_LeftShoulder(-90);
            Rotated_RightShoulder(90);

            Rotated_LeftBottom(-3);
            Rotated_LeftLeg(-15);
            Rotated_LeftAnkle(30);
            
            Rotated_RightBottom(2);
            Rotated_RightLeg(-15);
            Rotated_RightAnkle(30);
            Rotated_RightFoot(-3);
            
            // Started only here, and a Thread object can be started once; Cancel_Clicked aborts
            // it.
            ChangePositionThread.Start();
        }

        /// <summary>
        /// Offline setup: Is_Connected is false, so Agreed_Clicked closes without sending.
        /// Positions needs at least 17 elements, since only the 17 named sliders are set, and
        /// _proofpositions at most 24. Is_Need_Change_Model stays false, so the model does not
        /// follow these slider values, and Is_Conntinue keeps whatever value the static already
        /// holds.
        /// </summary>
        public PrimalPositionEditWindow(double[] Positions, double[] _proofpositions, int Speed_Value , int Delay_Value)
        {
            InitializeComponent();
            this.MouseRightButtonUp += new MouseButtonEventHandler(MainWindow_MouseRightButtonUp);
            this.MouseLeftButtonUp += new MouseButtonEventHandler(MainWindow_MouseLeftButtonUp);
            this.Closing += new System.ComponentModel.CancelEventHandler(PositionEditWindow_Closing);
            _proofpositions.CopyTo(Proof_Positions, 0);
            Is_To_Write = false;
            Is_Connected = false;
            Adaptor_Positions[0] = 253;
            Adaptor_Positions[1] = 0b00001000;
            for (int i = 0; i < 24; i++)
            {
                Adaptor_Positions[i + 2] = (byte)(Proof_Positions[i]);
            }
            Adaptor_Positions[26] = 0;

            LeftThighSlider.Value = Positions[0];
            LeftLegSlider.Value = Positions[1];
            LeftAnkleSlider.Value = Positions[2];
            RightThighSlider.Value = Positions[3];
            RightLegSlider.Value = Positions[4];
            RightAnkleSlider.Value = Positions[5];
            LeftArmSlider.Value = Positions[6];
            RightArmSlider.Value = Positions[7];
            LeftBottomSlider.Value = Positions[8];
            LeftFootSlider.Value = Positions[9];
            RightBottomSlider.Value = Positions[10];
            RightFootSlider.Value = Positions[11];
            BackArmLeftSlider.Value = Positions[12];
            LeftHandSlider.Value = Positions[13];
            BackArmRightSlider.Value = Positions[14];
            RightHandSlider.Value = Positions[15];
            HeadSlider.Value = Positions[16];
            Head_TextBlock.Foreground = LeftAnkel_TextBlock.Foreground;
            Last_Block = new TextBlock();
            Save_All_Brushes();
            Is_Initializing = true;
        }

        /// <summary>
        /// Shared shape of all 17 slider handlers: optionally turn one model part by the slider's
        /// distance from its Proof_Positions entry plus a fixed offset, select that part once
        /// initialised, store the slider in Adaptor_Positions at its index plus two, raise
        /// Is_To_Write, update its label and record the part in MovingModel. Here proof 180 and a
        /// slider at 190 give 190 - 180 - 15 = -5 for the right leg.
        /// </summary>
        private void RightArmRotated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
            {
                Rotated_RightLeg(RightArmSlider.Value - Proof_Positions[7] - 15);
            }
            if (Is_Initializing)
            {
                Select_Organ("Leg_Right");
            }
            // (int) truncates toward zero, so 125.7 shows as 125; the byte stored below is
            // truncated the same way.
            int Input_Value = (int)RightArmSlider.Value;
            
            Adaptor_Positions[9] = (byte)(RightArmSlider.Value);
            Is_To_Write = true;
            // The null check lets the handler run before its label exists.
            if (Num_Label_RightShoulder != null)
            {
                Num_Label_RightShoulder.Text = Input_Value.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "LegRight";
        }

        /// <summary>
        /// Sign is reversed compared with RightArmRotated, so raising the slider lowers the angle:
        /// proof 85 and slider 95 give 85 - 95 + 10 + 90 = 90.
        /// </summary>
        private void RightBackArmRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
            {
                Rotated_RightShoulder(Proof_Positions[14] - BackArmRightSlider.Value + 10 + 90);
            }
            int Input_Value = (int)BackArmRightSlider.Value;
            if (Is_Initializing)
            {
                
                Select_Organ("Shoulder_Right");
            }

            Adaptor_Positions[16] = (byte)(BackArmRightSlider.Value);
            Is_To_Write = true;
            if (Num_Label_RightUpperArm != null)
            {
                Num_Label_RightUpperArm.Text = Input_Value.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "ShoulderRight";
        }

        /// <summary>
        /// With the slider at Proof_Positions[15] the right arm gets angle 0, and each unit above
        /// adds one.
        /// </summary>
        private void RightHandRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
            {
                Rotated_RightArm(RightHandSlider.Value - Proof_Positions[15]);
            }
            int Input_Value = (int)RightHandSlider.Value;
            if (Is_Initializing)
            {
                Select_Organ("Arm_Right");
            }
            Adaptor_Positions[17] = (byte)(RightHandSlider.Value);
            Is_To_Write = true;
            if (Num_Label_RightHand != null)
            {
                Num_Label_RightHand.Text = Input_Value.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "ArmRight";
        }

        /// <summary>
        /// Writes Adaptor_Positions[8], the same index Agreed_Clicked fills from LeftArmSlider.
        /// </summary>
        private void LeftArmRotated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
            {
                Rotated_RightThigh(Proof_Positions[6] - LeftArmSlider.Value);
            }
            int Input_Value = (int)LeftArmSlider.Value;
            if (Is_Initializing)
            {
                Select_Organ("Thigh_Right");
            }
            Adaptor_Positions[8] = (byte)Input_Value;
            Is_To_Write = true;
            if (Num_Label_LeftShoulder != null)
            {
                Num_Label_LeftShoulder.Text = Input_Value.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "ThighRight";
        }

        /// <summary>
        /// Offset is +10 - 80 = -70: with proof 200, a slider at 200 gives the left upper arm -70
        /// and a slider at 210 gives -80.
        /// </summary>
        private void LeftBackArmRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
            {
                Rotated_LeftUpperArm(Proof_Positions[12] - BackArmLeftSlider.Value + 10 - 80);
            }
            int Input_Value = (int)BackArmLeftSlider.Value;
            if (Is_Initializing)
            {
                Select_Organ("Upperarm_Left");
            }
            Adaptor_Positions[14] = (byte)Input_Value;
            Is_To_Write = true;
            if (Num_Label_LeftUpperArm != null)
            {
                Num_Label_LeftUpperArm.Text = Input_Value.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "UpperarmLeft";
        }

        /// <summary>
        /// No offset: slider 135 against proof 125 gives -10 for the left hand.
        /// </summary>
        private void LeftHandRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
            {
                Rotated_LeftHand(Proof_Positions[13] - LeftHandSlider.Value);
            }
            int Input_Value = (int)LeftHandSlider.Value;
            if (Is_Initializing)
            {
                Select_Organ("Hand_Left");
            }
            Adaptor_Positions[15] = (byte)Input_Value;
            Is_To_Write = true;
            if (Num_Label_LeftHand != null)
            {
                Num_Label_LeftHand.Text = Input_Value.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "HandLeft";
        }

        /// <summary>
        /// Proof 165 and slider 165 give the left shoulder -90, the same angle the constructors
        /// apply.
        /// </summary>
        private void RightBottomRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
            {
                Rotated_LeftShoulder(Proof_Positions[10] - RightBottomSlider.Value - 90);
            }
            int Input_Value = (int)RightBottomSlider.Value;
            if (Is_Initializing)
            {
                Select_Organ("Shoulder_Left");
            }
            Adaptor_Positions[12] = (byte)Input_Value;
            Is_To_Write = true;
            if (Num_Label_RightButtom != null)
            {
                Num_Label_RightButtom.Text = Input_Value.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "ShoulderLeft";
        }

        /// <summary>
        /// Offset +30, same direction as the slider: slider 150 against proof 140 gives 40 for the
        /// left ankle.
        /// </summary>
        private void RightThighRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
            {
                Rotated_LeftAnkle(RightThighSlider.Value - Proof_Positions[3] + 30);
            }
            int Input_Value = (int)RightThighSlider.Value;
            if (Is_Initializing)
            {
                Select_Organ("Ankel_Left");
            }
            Adaptor_Positions[5] = (byte)Input_Value;
            Is_To_Write = true;
            if (Num_Label_RightThigh != null)
            {
                Num_Label_RightThigh.Text = Input_Value.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "AnkelLeft";
        }

        /// <summary>
        /// Slider minus proof with no offset, so a slider at its proof value gives 0 for the left
        /// foot.
        /// </summary>
        private void RightLegRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
            {
                Rotated_leftFoot(RightLegSlider.Value - Proof_Positions[4]);
            }
            int Input_Value = (int)RightLegSlider.Value;
            if (Is_Initializing)
            {
                Select_Organ("Foot_Left");
            }
            Adaptor_Positions[6] = (byte)Input_Value;
            Is_To_Write = true;
            if (Num_Label_RightLeg != null)
            {
                Num_Label_RightLeg.Text = Input_Value.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "FootLeft";
        }

        /// <summary>
        /// Proof 135 and slider 130 give 135 - 130 + 2 = 7 for the right bottom part.
        /// </summary>
        private void RightAnkleRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
            {
                Rotated_RightBottom(Proof_Positions[5] - RightAnkleSlider.Value + 2);
            }
            int Input_Value = (int)RightAnkleSlider.Value;
            if (Is_Initializing)
            {
                Select_Organ("Bottom_Right");
            }
            Adaptor_Positions[7] = (byte)Input_Value;
            Is_To_Write = true;
            if (Num_Label_RightAnkel != null)
            {
                Num_Label_RightAnkel.Text = Input_Value.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "BottomRight";
        }

        /// <summary>
        /// Reversed sign, no offset: proof 125 and slider 120 give 5 for the left arm.
        /// </summary>
        private void RightFootRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
            {
                Rotated_LeftArm(Proof_Positions[11] - RightFootSlider.Value);
            }
            int Input_Value = (int)RightFootSlider.Value;
            if (Is_Initializing)
            {
                Select_Organ("Arm_Left");
            }
            Adaptor_Positions[13] = (byte)Input_Value;
            Is_To_Write = true;
            if (Num_Label_RightFoot != null)
            {
                Num_Label_RightFoot.Text = Input_Value.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "ArmLeft";
        }

        /// <summary>
        /// Proof 110 and slider 110 give angle 30 for the right ankle.
        /// </summary>
        private void LeftBottomRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
            {
                Rotated_RightAnkle(Proof_Positions[8] - LeftBottomSlider.Value + 30);
            }
            int Input_Value = (int)LeftBottomSlider.Value;
            if (Is_Initializing)
            {
                Select_Organ("Ankel_Right");
            }
            Adaptor_Positions[10] = (byte)Input_Value;
            Is_To_Write = true;
            if (Num_Label_LeftButtom != null)
            {
                Num_Label_LeftButtom.Text = Input_Value.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "AnkelRight";
        }

        /// <summary>
        /// Proof 115 and slider 120 give 115 - 120 - 3 = -8 for the left bottom part.
        /// </summary>
        private void LeftThighRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
            {
                Rotated_LeftBottom(Proof_Positions[0] - LeftThighSlider.Value - 3);
            }
            int Input_Value = (int)LeftThighSlider.Value;
            if (Is_Initializing)
            {
                Select_Organ("Bottom_Left");
            }
            Adaptor_Positions[2] = (byte)Input_Value;
            Is_To_Write = true;
            if (Num_Label_LeftThigh != null)
            {
                Num_Label_LeftThigh.Text = Input_Value.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "BottomLeft";
        }

        /// <summary>
        /// Proof 125 and slider 125 give angle 0 for the left thigh.
        /// </summary>
        private void LeftLegRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
            {
                Rotated_LeftThigh(Proof_Positions[1] - LeftLegSlider.Value);
            }
            int Input_Value = (int)LeftLegSlider.Value;
            if (Is_Initializing)
            {
                Select_Organ("Thigh_Left");
            }
            Adaptor_Positions[3] = (byte)Input_Value;
            Is_To_Write = true;
            if (Num_Label_LeftLeg != null)
            {
                Num_Label_LeftLeg.Text = Input_Value.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "ThighLeft";
        }

        /// <summary>
        /// Proof 70 and slider 60 give 70 - 60 - 15 = -5 for the left leg.
        /// </summary>
        private void LeftAnkleRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
            {
                Rotated_LeftLeg(Proof_Positions[2] - LeftAnkleSlider.Value - 15);
            }
            int Input_Value = (int)LeftAnkleSlider.Value;
            if (Is_Initializing)
            {
                Select_Organ("Leg_Left");
            }
            Adaptor_Positions[4] = (byte)Input_Value;
            Is_To_Write = true;
            if (Num_Label_LeftAnkel != null)
            {
                Num_Label_LeftAnkel.Text = Input_Value.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "LegLeft";
        }

        /// <summary>
        /// Proof 125 and slider 125 give -3 for the right foot.
        /// </summary>
        private void LeftFootRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
            {
                Rotated_RightFoot(Proof_Positions[9] - LeftFootSlider.Value - 3);
            }
            int Input_Value = (int)LeftFootSlider.Value;
            if (Is_Initializing)
            {
                Select_Organ("Foot_Right");
            }
            Adaptor_Positions[11] = (byte)Input_Value;
            Is_To_Write = true;
            if (Num_Label_LeftFoot != null)
            {
                Num_Label_LeftFoot.Text = Input_Value.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "FootRight";
        }

        /// <summary>
        /// Is_To_Write is raised after the label update here rather than before; the outcome is the
        /// same. Proof 50 and slider 50 give -70 for the right upper arm.
        /// </summary>
        private void HeadRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
            {
                Rotated_RightUpperArm(Proof_Positions[16] - HeadSlider.Value - 70);
            }
            int Input_Value = (int)HeadSlider.Value;
            if (Is_Initializing)
            {
                Select_Organ("Upperarm_Right");
            }
            Adaptor_Positions[18] = (byte)Input_Value;
            if (Num_Label_Head != null)
            {
                Num_Label_Head.Text = Input_Value.ToString();
            }
            Is_To_Write = true;

            Is_Move_Model = true;
            MovingModel = "UpperarmRight";
        }

        /// <summary>
        /// Starts a camera drag; the start point is taken relative to the window, the same frame
        /// Gird_MouseMoveEventHandler passes to MoveCamera.
        /// </summary>
        private void Viewport_MouseRightButtonDown_handler(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            Is_Move_Camera = true;
            this.Cursor = System.Windows.Input.Cursors.SizeAll;
            LastCursorPosition = Mouse.GetPosition(this);
        }

        /// <summary>
        /// The point is taken relative to ModelView because the hit test runs on that visual, and
        /// LastBrush is written back into LastMat before HitTestDown sees the new hit.
        /// </summary>
        private void Viewport_MouseLeftButtonDown_handler(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            System.Windows.Point point = Mouse.GetPosition(ModelView);
            LastMat.Brush = LastBrush;
            VisualTreeHelper.HitTest(
                ModelView, null,
                new HitTestResultCallback(HitTestDown),
                new PointHitTestParameters(point));
        }

        private void Viewport_MouseLeftButtonUp_handler(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// Right-button release is handled here, on the grid and on the window, so a drag ends
        /// wherever the button is let go; each marks the event handled only while a drag is active.
        /// </summary>
        private void Viewport_MouseRightButtonUp_handler(object sender, MouseButtonEventArgs e)
        {
            if (Is_Move_Camera)
            {
                e.Handled = true;
                Is_Move_Camera = false;
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Every move is marked handled, but the camera moves only during a right-button drag.
        /// </summary>
        private void Gird_MouseMoveEventHandler(object sender, MouseEventArgs e)
        {
            e.Handled = true;
            System.Windows.Point point = Mouse.GetPosition(this);
            if (Is_Move_Camera)
            {
                MoveCamera(point);
            }
        }

        private void Grid_MouseRightButtonUpHandler(object sender, MouseButtonEventArgs e)
        {
            if (Is_Move_Camera)
            {
                Is_Move_Camera = false;
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                e.Handled = true;
            }
        }

        private void MainWindow_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Is_Move_Camera)
            {
                e.Handled = true;
                Is_Move_Camera = false;
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Any left-button release on the window sets Is_Move_Model, which the wheel handler checks
        /// before calling MoveModel.
        /// </summary>
        private void MainWindow_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            Is_Move_Model = true;
        }

        /// <summary>
        /// Clearing Is_Conntinue first stops the Closing handler from marking this close as a
        /// cancel. The frame is 253, 3 and then the 24 slider bytes in Adaptor_Positions order, 26
        /// bytes in all.
        /// </summary>
        private void Agreed_Clicked(object sender, RoutedEventArgs e)
        {
            Is_Conntinue = false;
            ChangePositionThread = new Thread(ChangePosition);
            OutputData[0] = 253;
            OutputData[1] = 3;
            OutputData[2] = (byte)LeftThighSlider.Value;
            OutputData[3] = (byte)LeftLegSlider.Value;
            OutputData[4] = (byte)LeftAnkleSlider.Value;
            OutputData[5] = (byte)RightThighSlider.Value;
            OutputData[6] = (byte)RightLegSlider.Value;
            OutputData[7] = (byte)RightAnkleSlider.Value;
            OutputData[8] = (byte)LeftArmSlider.Value;
            OutputData[9] = (byte)RightArmSlider.Value;
            OutputData[10] = (byte)LeftBottomSlider.Value;
            OutputData[11] = (byte)LeftFootSlider.Value;
            OutputData[12] = (byte)RightBottomSlider.Value;
            OutputData[13] = (byte)RightFootSlider.Value;
            OutputData[14] = (byte)BackArmLeftSlider.Value;
            OutputData[15] = (byte)LeftHandSlider.Value;
            OutputData[16] = (byte)BackArmRightSlider.Value;
            OutputData[17] = (byte)RightHandSlider.Value;
            OutputData[18] = (byte)HeadSlider.Value;
            OutputData[19] = (byte)Extra_Adaptor_Slider17.Value;
            OutputData[20] = (byte)Extra_Adaptor_Slider18.Value;
            OutputData[21] = (byte)Extra_Adaptor_Slider19.Value;
            OutputData[22] = (byte)Extra_Adaptor_Slider20.Value;
            OutputData[23] = (byte)Extra_Adaptor_Slider21.Value;
            OutputData[24] = (byte)Extra_Adaptor_Slider22.Value;
            OutputData[25] = (byte)Extra_Adaptor_Slider23.Value;
            // Copied before the Is_Connected check, so the values are kept on both the offline and
            // serial paths.
            for (int i = 0; i < 24; i++)
            {
                Downloaded_Primal_Positions[i] = OutputData[i + 2];
            }
            // Offline windows close here and never start the workers.
            if (!Is_Connected)
            {
                Close();
                return;
            }
            backgroundworker1.RunWorkerAsync();
            TitleText.Text = "下载中，请稍候";
            // The window stays disabled until backgroundworker2's completion closes it.
            this.IsEnabled = false;
        }

        /// <summary>
        /// Sends one byte every 50 ms, so the 26-byte frame takes about 1.3 s. If the port is
        /// closed nothing is sent, yet the completion still starts backgroundworker2.
        /// </summary>
        private void backgroundworker1_DoWork(object sender, DoWorkEventArgs e)
        {
            if (_serialPort.IsOpen)
            {
                for (int i = 0; i < 26; i++)
                {
                    _serialPort.Write(OutputData, i, 1);
                    Thread.Sleep(50);
                }
            }
        }
        
        /// <summary>
        /// An exception from backgroundworker2_DoWork arrives here as e.Error and marks the window
        /// canceled; the window closes either way.
        /// </summary>
        private void backgroundworker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Is_Window_Canceled = true;
            }
            Close();
        }

        /// <summary>
        /// Waits for a 251 byte from the port and discards any other byte. ReadByte blocks until a
        /// byte arrives or the port's read timeout expires; a timeout or closed-port exception ends
        /// the loop and reaches the completed handler as e.Error.
        /// </summary>
        private void backgroundworker2_DoWork(object sender, DoWorkEventArgs e)
        {
            bool Is_Finish = false;
            while (!Is_Finish)
            {
                
                int i = _serialPort.ReadByte();
                if (i == 251)
                {
                    Is_Finish = true;
                }
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// The flags are set before Close, so the Closing handler finds Is_Conntinue false and
        /// changes nothing.
        /// </summary>
        private void Cancel_Clicked(object sender, RoutedEventArgs e)
        {
            Is_Conntinue = false;
            Is_Window_Canceled = true;
            ChangePositionThread.Abort();
            ChangePositionThread = new Thread(ChangePosition);
            Close();
        }

        /// <summary>
        /// Attached only by the two parameterised constructors. Any close not started by
        /// Agreed_Clicked or Cancel_Clicked still has Is_Conntinue true and is marked canceled
        /// here.
        /// </summary>
        private void PositionEditWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (Is_Conntinue)
            {
                Is_Conntinue = false;
                Is_Window_Canceled = true;
            }
        }

        /// <summary>
        /// e.Delta is normally 120 per notch, so one notch passes 1 and -240 passes -2; integer
        /// division turns any delta smaller than 120 in size into 0.
        /// </summary>
        private void ModelView_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (Is_Move_Model)
            {
                int Wheel_Num = e.Delta;
                MoveModel(Wheel_Num / 120);
            }
        }

        /// <summary>
        /// Puts the camera 535 units out along +Z looking toward -Z at the origin. The as cast
        /// yields null for a camera that is not a PerspectiveCamera, so this assumes that camera
        /// type.
        /// </summary>
        private void ResetCamera_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Media.Media3D.PerspectiveCamera myPCamera =
                ModelView.Camera as System.Windows.Media.Media3D.PerspectiveCamera;
            myPCamera.Position = new Point3D(0,0,535);
            myPCamera.LookDirection = new Vector3D(0,0,-1);
        }

        /// <summary>
        /// Chains the reply wait after the send; it starts whether or not backgroundworker1 ended
        /// with an error.
        /// </summary>
        private void backgroundworker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.backgroundworker2.RunWorkerAsync();
        }
    }
}
