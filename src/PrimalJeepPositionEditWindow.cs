/*
 * Lets the user set 24 channel values with sliders and keeps each value mirrored into
 * Adaptor_Positions after the two header bytes 253 and 8. While Is_Need_Change_Model is set, it
 * also turns slider movements into rotations of parts of the 3D model shown in ModelView. Three
 * constructors choose the mode: built-in defaults with no port, a serial-port mode that seeds the
 * sliders, poses the model and starts ChangePositionThread, and an offline mode that takes caller
 * positions. Agreeing packs all slider values behind the header bytes 253 and 12. Offline it just
 * closes; connected, backgroundworker1 sends the 26 bytes and backgroundworker2 waits for byte 251
 * before closing.
 */
using System;
using System.IO.Ports;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Windows.Controls.Primitives;
using WPFRobotX;

namespace WPFRobotX
{
    /// <summary>
    /// PrimalJeepPositionEditWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PrimalJeepPositionEditWindow : Window
    {

        /// <summary>
        /// Stays false until each constructor has finished its slider setup, so the slider handlers
        /// skip Select_Organ for the values assigned during construction and call it only for later
        /// changes.
        /// </summary>
        bool Is_Initializing = false;
		Collection<System.Windows.Media.Brush> Model_Brush = new Collection<System.Windows.Media.Brush>();
        /// <summary>
        /// Only the serial-port constructor attaches handlers to these workers: backgroundworker1
        /// writes OutputData, and its completion starts backgroundworker2, whose completion closes
        /// the window.
        /// </summary>
        BackgroundWorker backgroundworker1 = new BackgroundWorker();
        BackgroundWorker backgroundworker2 = new BackgroundWorker();

        #region 全局变量
        Point3D RightShoulder_CenterPoint = new Point3D(0, 83.956, 20.031);
        /// <summary>
        /// Each _Now value starts equal to its base point.
        /// </summary>
        Point3D RightShoulder_CenterPoint_Now = new Point3D(0, 83.956, 20.031);
        Point3D RightBackArm_CenterPoint = new Point3D(-72.646, 83.956, 15.865);
        Point3D RightBackArm_CenterPoint_Now = new Point3D(-72.646, 83.956, 15.865);
        Point3D LeftBackArm_CenterPoint = new Point3D(71.862, 83.833, -19.997);


        /// <summary>
        /// A rotation of angle 0 about any axis is the identity quaternion, so both start as no
        /// rotation.
        /// </summary>
        Quaternion RightBackArm_Quaternion = new Quaternion(new Vector3D(0, 0, 1), 0);
        Quaternion RightBackArm_Quaternion_Now = new Quaternion(new Vector3D(0, 0, 1), 0);
        Vector3D RightBackArm_Vector = new Vector3D(0, 0, 1);

        double[] LastSlider = new double[24];
        double[] Sliders = new double[17];
        /// <summary>
        /// Reference value per channel; the slider handlers subtract it from, or subtract from it,
        /// the slider value to get the angle passed to the model rotation.
        /// </summary>
        double[] Proof_Positions = new double[24];
        /// <summary>
        /// Window-relative pointer position recorded when a right-button drag starts; the
        /// mouse-move handler reads the pointer in the same window coordinates before calling
        /// MoveCamera.
        /// </summary>
        Point LastCursorPosition = new Point(0, 0);
        TextBlock Last_Block = new TextBlock();
        /// <summary>
        /// True from a right-button press on the viewport until a right-button release reaches any
        /// of the three right-up handlers.
        /// </summary>
        bool Is_Move_Camera = false;
        /// <summary>
        /// Gates mouse-wheel handling; this file only ever sets it to true, from every slider
        /// handler and from a left-button release on the window.
        /// </summary>
        bool Is_Move_Model = false;
        /// <summary>
        /// When true, each slider handler converts its slider value into a call to one of the
        /// Rotated_ methods.
        /// </summary>
        bool Is_Need_Change_Model = false;
        /// <summary>
        /// Tag written by the most recent slider handler, for example "LegRight" after
        /// RightArmSlider changes.
        /// </summary>
        string MovingModel = "";
        public bool Is_Window_Canceled = false;
        public int SpeedLevel = 0;
        public int TimeDelayed = 0;
        /// <summary>
        /// Filled by Agreed_Clicked with the 24 channel bytes that were packed into OutputData.
        /// </summary>
        public int[] Downloaded_Primal_Positions = new int[24];

		/// <summary>
		/// The left-click handler assigns LastBrush back to LastMat.Brush before it hit-tests the
		/// viewport.
		/// </summary>
		DiffuseMaterial LastMat = new DiffuseMaterial();
        /// <summary>
        /// A field initializer cannot reference instance members, so ChangePosition is static. Only
        /// the serial-port constructor starts this thread; Agreed_Clicked and Cancel_Clicked
        /// replace the field with a new, unstarted thread.
        /// </summary>
        Thread ChangePositionThread = new Thread(ChangePosition);


        System.Windows.Media.Brush LastBrush = System.Windows.Media.Brushes.White;
                
        #endregion

        /// <summary>
        /// Default mode: sets Is_Connected false and uses built-in reference values. It attaches no
        /// background-worker handlers and no Closing handler.
        /// </summary>
        public PrimalJeepPositionEditWindow()
        {
            InitializeComponent();
            
            // Hooking the whole window lets a camera drag end even when the right button is
            // released outside the viewport.
            this.MouseRightButtonUp += MainWindow_MouseRightButtonUp;
            this.MouseLeftButtonUp += MainWindow_MouseLeftButtonUp;

            Is_Connected = false;

            // Built-in reference values for channels 0 to 20; channels 21 to 23 keep the array
            // default of 0.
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


            // Frame layout: byte 0 is 253, byte 1 is 8, channel i goes to index i + 2 (channel 23
            // lands at 25), and index 26 is zeroed. The byte cast drops any fraction, so 115.0
            // becomes 115.
            Adaptor_Positions[0] = 253;
            Adaptor_Positions[1] = 8;
            for (int i = 0; i < 24; i++)
            {
                Adaptor_Positions[i + 2] = (byte)Proof_Positions[i];
            }
            Adaptor_Positions[26] = 0;






            // This order fixes the channel numbering used throughout: the slider for channel i
            // feeds Adaptor_Positions[i + 2] and OutputData[i + 2]. Is_Need_Change_Model is false
            // here, so the handlers do not rotate the model.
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

            // Copies the brush object so the head label is drawn with the same foreground as the
            // left ankle label.
            Head_TextBlock.Foreground = LeftAnkel_TextBlock.Foreground;


            // Runs before Is_Initializing is set, so no Select_Organ call has happened yet.
            Save_All_Brushes();
            Is_Initializing = true;

            // Fixed starting angles pose the model regardless of the slider values set above.
            Rotated_LeftUpperArm(-90);      //左上臂

            Rotated_RightUpperArm(-90);     //右上臂

            Rotated_LeftLeg(-145);          //左腿

            Rotated_LeftAnkle(-35);         //左膝

            Rotated_RightLeg(-145);         //右腿

            Rotated_RightAnkle(-35);        //右膝
        }
        /// <summary>
        /// Serial-port mode. Positions must hold at least 24 entries, and _proofpositions at most
        /// 24, or CopyTo throws because Proof_Positions has length 24.
        /// </summary>
        public PrimalJeepPositionEditWindow(SerialPort Com_Port, double[] Positions, bool Need_Change_Position,double[] _proofpositions,int Speed_Value, int Delay_Value)
        {
            InitializeComponent();

            // True only during the first slider block below, so each handler that runs then
            // rotates its model part relative to the reference values.
            Is_Need_Change_Model = true;

            // Wires the send-then-acknowledge chain that Agreed_Clicked starts.
            backgroundworker1.DoWork += new DoWorkEventHandler(backgroundworker1_DoWork);
            backgroundworker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundworker1_RunWorkerCompleted);
            backgroundworker2.DoWork += new DoWorkEventHandler(backgroundworker2_DoWork);
            backgroundworker2.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundworker2_RunWorkerCompleted);
            this.MouseRightButtonUp += MainWindow_MouseRightButtonUp;
            this.MouseLeftButtonUp += MainWindow_MouseLeftButtonUp;
            // Marks the window as canceled if it is closed while Is_Conntinue is still true.
            Closing += PositionEditWindow_Closing;

            Is_To_Write = false;
            Is_Connected = true;
            // Is_Conntinue stays true until Agreed_Clicked, Cancel_Clicked or the Closing handler
            // clears it.
            Is_Conntinue = true;

            // Copied before the frame is built because the loop below reads all 24 reference
            // values.
            _proofpositions.CopyTo(Proof_Positions, 0);

            Adaptor_Positions[0] = 253;
            Adaptor_Positions[1] = 8;
            for (int i = 0; i < 24; i++)
            {
                Adaptor_Positions[i + 2] = (byte)Proof_Positions[i];
            }
            Adaptor_Positions[26] = 0;



            Adaptor_Positions[0] = 253;
            Adaptor_Positions[1] = 8;


            // Setting each slider to its own reference value leaves only each handler's constant
            // offset in the rotation. For example, RightArmRotated computes 180 - 180 - 15 = -15
            // when the reference is 180.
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

            // The stored port is what backgroundworker1 writes to and backgroundworker2 reads
            // from.
            _serialPort = Com_Port;
            // _defauts gets the same 253, 8 header as Adaptor_Positions, but with bytes taken from
            // the caller's Positions instead of the reference values.
            _defauts[0] = 253;
            _defauts[1] = 8;
            for (int i = 0; i < 24; i++)
            {
                _defauts[i + 2] = (byte)Positions[i];
            }

            Last_Block = new TextBlock();


            // Model updates are switched off before the sliders move to the caller's Positions, so
            // the model keeps the reference-based pose plus the fixed angles applied below.
            Is_Need_Change_Model = false;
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


            // Is_Initializing becomes true only now, so Select_Organ runs only for slider changes
            // after construction.
            Save_All_Brushes();
            Is_Initializing = true;

            // Fixed angles are applied after all slider assignments, so they are the last
            // rotations each part receives during construction.
            Rotated_Breast(0);      //胸部
            Rotated_LeftUpperArm(-90);      //左上臂

            Rotated_RightUpperArm(-90);     //右上臂

            Rotated_LeftShoulder(0);        //左大臂

            Rotated_RightShoulder(0);       //右大臂

            Rotated_LeftBottom(0);        //左底板

            Rotated_LeftLeg(-145);          //左腿

            Rotated_LeftAnkle(-37);         //左膝

            Rotated_RightBottom(0);        //右底板

            Rotated_RightLeg(-145);         //右腿

            Rotated_RightAnkle(-35);        //右膝

            Rotated_RightFoot(0);         //右脚

            // Started only after the sliders and model pose are set up.
            ChangePositionThread.Start();

        }
        /// <summary>
        /// Offline mode: Is_Connected is false, so Agreed_Clicked closes the window without sending
        /// anything. The background workers get no handlers here.
        /// </summary>
        public PrimalJeepPositionEditWindow(double[] Positions,double[] _proofpositions, int Speed_Value, int Delay_Value)
        {
            InitializeComponent();
            this.MouseRightButtonUp += MainWindow_MouseRightButtonUp;
            this.MouseLeftButtonUp += MainWindow_MouseLeftButtonUp;
            Closing += PositionEditWindow_Closing;
            _proofpositions.CopyTo(Proof_Positions, 0);
            Is_To_Write = false;
            Is_Connected = false;

            Adaptor_Positions[0] = 253;
            Adaptor_Positions[1] = 8;
            for (int i = 0; i < 24; i++)
            {
                Adaptor_Positions[i + 2] = (byte)Proof_Positions[i];
            }
            Adaptor_Positions[26] = 0;

            // Only the first 17 sliders are set, so Positions needs at least 17 entries. The
            // Extra_Adaptor sliders keep the values they have after InitializeComponent.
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
        /// Channel 7 handler. Each slider handler follows the same steps: optional model rotation,
        /// Select_Organ once initialized, mirror the truncated value into Adaptor_Positions[channel
        /// + 2], set Is_To_Write, refresh the label if it exists, and enable wheel moves.
        /// </summary>
        private void RightArmRotated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            #region
            if (Is_Need_Change_Model)
            {
                // For example, with reference 180, a slider at 195 gives 195 - 180 - 15 = 0.
                Rotated_RightLeg(RightArmSlider.Value - Proof_Positions[7] - 15);
            }

            int num;
            if (Is_Initializing)
            {
                Select_Organ("Leg_Right");
            }
            // The int cast truncates, so 180.9 shows as 180.
            num = (int)RightArmSlider.Value;
            Adaptor_Positions[9] = (byte)RightArmSlider.Value;
            Is_To_Write = true;
            // The labels are null-checked because the handler can run before the label element
            // exists.
            if(Num_Label_RightShoulder != null)
                Num_Label_RightShoulder.Text = num.ToString();
            Is_Move_Model = true;
            MovingModel = "LegRight";
            #endregion
        }
        /// <summary>
        /// Channel 14, mirrored at index 16.
        /// </summary>
        private void RightBackArmRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            #region
            if (Is_Need_Change_Model)
            {
                // For example, with reference 85, a slider at 85 gives 85 - 85 + 10 + 90 = 100,
                // and a slider at 95 gives 90. Raising the slider lowers the angle one for one.
                Rotated_RightShoulder(Proof_Positions[14] - BackArmRightSlider.Value + 10 + 90);
            }

            int num;
            if (Is_Initializing)
            {
                Select_Organ("Shoulder_Right");
            }
            num = (int)BackArmRightSlider.Value;
            Adaptor_Positions[16] = (byte)BackArmRightSlider.Value;
            Is_To_Write = true;
            if (Num_Label_RightUpperArm != null)
                Num_Label_RightUpperArm.Text = num.ToString();
            Is_Move_Model = true;
            MovingModel = "ShoulderRight";
            #endregion
        }
        /// <summary>
        /// Channel 15, mirrored at index 17.
        /// </summary>
        private void RightHandRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            #region
            if (Is_Need_Change_Model)
            {
                // The angle grows with the slider: with reference 125, a slider at 135 gives 10.
                Rotated_RightArm(RightHandSlider.Value - Proof_Positions[15]);
            }
            int num;
            if (Is_Initializing)
            {
                Select_Organ("Arm_Right");
            }
            num = (int)RightHandSlider.Value;
            Adaptor_Positions[17] = (byte)RightHandSlider.Value;
            Is_To_Write = true;
            if (Num_Label_RightHand != null)
                Num_Label_RightHand.Text = num.ToString();
            Is_Move_Model = true;
            MovingModel = "ArmRight";
            #endregion
        }
        /// <summary>
        /// Channel 6, mirrored at index 8, and it drives Rotated_RightThigh.
        /// </summary>
        private void LeftArmRotated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            #region
            if (Is_Need_Change_Model)
            {
                // With reference 125, a slider at 115 gives 10.
                Rotated_RightThigh(Proof_Positions[6] - LeftArmSlider.Value);
            }
            int num;
            if (Is_Initializing)
            {
                Select_Organ("Thigh_Right");
            }
            num = (int)LeftArmSlider.Value;
            Adaptor_Positions[8] = (byte)num;
            Is_To_Write=true;
            if(Num_Label_LeftShoulder != null)
                Num_Label_LeftShoulder.Text = num.ToString();
            Is_Move_Model = true;
            MovingModel = "ThighRight";
            #endregion
        }
        /// <summary>
        /// Channel 12, mirrored at index 14.
        /// </summary>
        private void LeftBackArmRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            #region
            if (Is_Need_Change_Model)
            {
                // With reference 200, a slider at 200 gives 200 - 200 + 10 - 80 = -70.
                Rotated_LeftUpperArm(Proof_Positions[12] - BackArmLeftSlider.Value + 10 - 80);
            }
            int num;
            if (Is_Initializing)
            {
                Select_Organ("Upperarm_Left");
            }
            num = (int)BackArmLeftSlider.Value;
            Adaptor_Positions[14] = (byte)BackArmLeftSlider.Value;
            Is_To_Write = true;
            if (Num_Label_LeftUpperArm != null)
                Num_Label_LeftUpperArm.Text = num.ToString();
            Is_Move_Model = true;
            MovingModel = "UpperarmLeft";
            #endregion
        }
        /// <summary>
        /// Channel 13, mirrored at index 15.
        /// </summary>
        private void LeftHandRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            #region
            if (Is_Need_Change_Model)
            {
                Rotated_LeftHand(Proof_Positions[13] - LeftHandSlider.Value);
            }
            int num;
            if (Is_Initializing)
            {
                Select_Organ("Hand_Left");
            }
            num = (int)LeftHandSlider.Value;
            Adaptor_Positions[15] = (byte)num;
            Is_To_Write = true;
            if(Num_Label_LeftHand!=null)
                Num_Label_LeftHand.Text = num.ToString();
            Is_Move_Model = true;
            MovingModel = "HandLeft";
            #endregion
        }
        /// <summary>
        /// Channel 10, mirrored at index 12, and it drives Rotated_LeftShoulder.
        /// </summary>
        private void RightBottomRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            #region
            if (Is_Need_Change_Model)
            {
                // With reference 165, a slider at 165 gives -90, and a slider at 155 gives -80.
                Rotated_LeftShoulder(Proof_Positions[10] - RightBottomSlider.Value - 90);
            }
            int num;
            if (Is_Initializing)
            {
                Select_Organ("Shoulder_Left");
            }
            num = (int)RightBottomSlider.Value;
            Adaptor_Positions[12] = (byte)num;
            Is_To_Write = true;
            if (Num_Label_RightButtom != null)
                Num_Label_RightButtom.Text = num.ToString();
            Is_Move_Model = true;
            MovingModel = "ShoulderLeft";
            #endregion
        }
        /// <summary>
        /// Channel 3, mirrored at index 5, and it drives Rotated_LeftAnkle.
        /// </summary>
        private void RightThighRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            #region
            if (Is_Need_Change_Model)
            {
                // With reference 140, a slider at 140 gives 30, and a slider at 150 gives 40.
                Rotated_LeftAnkle(RightThighSlider.Value - Proof_Positions[3] + 30);
            }
            int num;
            if (Is_Initializing)
            {
                Select_Organ("Ankel_Left");
            }
            num = (int)RightThighSlider.Value;
            Adaptor_Positions[5] = (byte)num;
            Is_To_Write = true;
            if(Num_Label_RightThigh!=null)
                Num_Label_RightThigh.Text = num.ToString();
            Is_Move_Model = true;
            MovingModel = "AnkelLeft";
            #endregion
        }
        /// <summary>
        /// Channel 4, mirrored at index 6; the angle is the slider value minus its reference.
        /// </summary>
        private void RightLegRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            #region
            if (Is_Need_Change_Model)
            {
                Rotated_leftFoot(RightLegSlider.Value - Proof_Positions[4]);
            }
            int num;
            if (Is_Initializing)
            {
                Select_Organ("Foot_Left");
            }
            num = (int)RightLegSlider.Value;
            Adaptor_Positions[6] = (byte)num;
            Is_To_Write = true;
            if(Num_Label_RightLeg!=null)
                Num_Label_RightLeg.Text = num.ToString();
            Is_Move_Model = true;
            MovingModel = "FootLeft";
            #endregion
        }
        /// <summary>
        /// Channel 5, mirrored at index 7.
        /// </summary>
        private void RightAnkleRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            #region
            if (Is_Need_Change_Model)
            {
                // With reference 135, a slider at 135 gives 2.
                Rotated_RightBottom(Proof_Positions[5] - RightAnkleSlider.Value + 2);
            }
            int num;
            if (Is_Initializing)
            {
                Select_Organ("Bottom_Right");
            }
            num = (int)RightAnkleSlider.Value;
            Adaptor_Positions[7] = (byte)num;
            Is_To_Write = true;
            if(Num_Label_RightAnkel!=null)
                Num_Label_RightAnkel.Text = num.ToString();
            Is_Move_Model = true;
            MovingModel = "BottomRight";
            #endregion
        }
        /// <summary>
        /// Channel 11, mirrored at index 13, and it drives Rotated_LeftArm.
        /// </summary>
        private void RightFootRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            #region
            if (Is_Need_Change_Model)
            {
                Rotated_LeftArm(Proof_Positions[11] - RightFootSlider.Value);
            }
            int num;
            if (Is_Initializing)
            {
                Select_Organ("Arm_Left");
            }
            num = (int)RightFootSlider.Value;
            Adaptor_Positions[13] = (byte)num;
            Is_To_Write = true;
            if(Num_Label_RightFoot!=null)
                Num_Label_RightFoot.Text = num.ToString();
            Is_Move_Model = true;
            MovingModel = "ArmLeft";
            #endregion
        }
        /// <summary>
        /// Channel 8, mirrored at index 10, and it drives Rotated_RightAnkle.
        /// </summary>
        private void LeftBottomRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            #region
            if (Is_Need_Change_Model)
            {
                // With reference 110, a slider at 110 gives 30, and a slider at 120 gives 20.
                Rotated_RightAnkle(Proof_Positions[8] - LeftBottomSlider.Value + 30);
            }
            int num;
            if (Is_Initializing)
            {
                Select_Organ("Ankel_Right");
            }
            num = (int)LeftBottomSlider.Value;
            Adaptor_Positions[10] = (byte)num;
            Is_To_Write = true;
            if(Num_Label_LeftButtom!=null)
                Num_Label_LeftButtom.Text = num.ToString();
            Is_Move_Model = true;
            MovingModel = "AnkelRight";
            #endregion
        }
        /// <summary>
        /// Channel 0, mirrored at index 2.
        /// </summary>
        private void LeftThighRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            #region
            if (Is_Need_Change_Model)
            {
                // With reference 115, a slider at 115 gives -3.
                Rotated_LeftBottom(Proof_Positions[0] - LeftThighSlider.Value - 3);
            }
            int num;
            if (Is_Initializing)
            {
                Select_Organ("Bottom_Left");
            }
            num = (int)LeftThighSlider.Value;
            Adaptor_Positions[2] = (byte)num;
            Is_To_Write = true;
            if(Num_Label_LeftThigh!=null)
                Num_Label_LeftThigh.Text = num.ToString();
            Is_Move_Model = true;
            MovingModel = "BottomLeft";
            #endregion
        }
        /// <summary>
        /// Channel 1, mirrored at index 3, and it drives Rotated_LeftThigh.
        /// </summary>
        private void LeftLegRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            #region
            if (Is_Need_Change_Model)
            {
                Rotated_LeftThigh(Proof_Positions[1] - LeftLegSlider.Value);
            }
            int num;
            if (Is_Initializing)
            {
                Select_Organ("Thigh_Left");
            }
            num = (int)LeftLegSlider.Value;
            Adaptor_Positions[3] = (byte)num;
            Is_To_Write = true;
            if(Num_Label_LeftLeg!=null)
                Num_Label_LeftLeg.Text = num.ToString();
            Is_Move_Model = true;
            MovingModel = "ThighLeft";
            #endregion
        }
        /// <summary>
        /// Channel 2, mirrored at index 4.
        /// </summary>
        private void LeftAnkleRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            #region
            if (Is_Need_Change_Model)
            {
                // With reference 70, a slider at 70 gives -15, and a slider at 60 gives -5.
                Rotated_LeftLeg(Proof_Positions[2] - LeftAnkleSlider.Value - 15);
            }
            int num;
            if (Is_Initializing)
            {
                Select_Organ("Leg_Left");
            }
            num = (int)LeftAnkleSlider.Value;
            Adaptor_Positions[4] = (byte)num;
            Is_To_Write = true;
            if(Num_Label_LeftAnkel!=null)
                Num_Label_LeftAnkel.Text = num.ToString();
            Is_Move_Model = true;
            MovingModel = "LegLeft";
            #endregion
        }
        /// <summary>
        /// Channel 9, mirrored at index 11.
        /// </summary>
        private void LeftFootRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            #region
            if (Is_Need_Change_Model)
            {
                Rotated_RightFoot(Proof_Positions[9] - LeftFootSlider.Value - 3);
            }
            int num;
            if (Is_Initializing)
            {
                Select_Organ("Foot_Right");
            }
            num = (int)LeftFootSlider.Value;
            Adaptor_Positions[11] = (byte)num;
            Is_To_Write = true;
            if(Num_Label_LeftFoot!=null)
                Num_Label_LeftFoot.Text = num.ToString();
            Is_Move_Model = true;
            MovingModel = "FootRight";
            #endregion
        }
        /// <summary>
        /// Channel 16, mirrored at index 18, and it drives Rotated_RightUpperArm.
        /// </summary>
        private void HeadRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            #region
            if (Is_Need_Change_Model)
            {
                // With reference 50, a slider at 50 gives -70, and a slider at 40 gives -60.
                Rotated_RightUpperArm(Proof_Positions[16] - HeadSlider.Value - 70);
            }
            int num;
            if (Is_Initializing)
            {
                Select_Organ("Upperarm_Right");
            }
            num = (int)HeadSlider.Value;
            Adaptor_Positions[18] = (byte)num;
            if(Num_Label_Head!=null)
                Num_Label_Head.Text = num.ToString();
            Is_To_Write = true;
            Is_Move_Model = true;
            MovingModel = "UpperarmRight";
            #endregion
        }

        /// <summary>
        /// Starts a camera drag. Marking the event handled keeps it from reaching later handlers on
        /// its route.
        /// </summary>
        private void Viewport_MouseRightButtonDown_handler(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            Is_Move_Camera = true;
            Cursor = Cursors.SizeAll;
            this.LastCursorPosition = Mouse.GetPosition(this);
        }

		/// <summary>
		/// The restore step puts LastBrush back on LastMat first. The hit test with a null filter
		/// sends every visual hit at the click point to HitTestDown.
		/// </summary>
		private void Viewport_MouseLeftButtonDown_handler(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            Point Position = Mouse.GetPosition(ModelView);
            LastMat.Brush = LastBrush;

            VisualTreeHelper.HitTest(ModelView, null, new HitTestResultCallback(HitTestDown), new PointHitTestParameters(Position));
        }

        private void Viewport_MouseLeftButtonUp_handler(object sender, MouseButtonEventArgs e)
        {
        }

        private void Gird_MouseMoveEventHandler(object sender, MouseEventArgs e)
        {
            e.Handled = true;
            Point CurrentPosition = Mouse.GetPosition(this);


            // Camera moves only while a right-button drag is active; otherwise pointer motion is
            // ignored.
            if (Is_Move_Camera)
            {
                MoveCamera(CurrentPosition);
            }
        }
        
        /// <summary>
        /// The three right-up handlers share one rule: only an active drag is ended and marked
        /// handled, so other right-button releases pass through unchanged.
        /// </summary>
        private void Grid_MouseRightButtonUpHandler(object sender, MouseButtonEventArgs e)
        {
            if (Is_Move_Camera)
            {
                Is_Move_Camera = false;
                Cursor = Cursors.Arrow;
                e.Handled = true;
            }
        }

        private void Viewport_MouseRightButtonUp_handler(object sender, MouseButtonEventArgs e)
        {
            if (Is_Move_Camera)
            {
                e.Handled = true;
                Is_Move_Camera = false;
                Cursor = Cursors.Arrow;
            }
        }

        private void MainWindow_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Is_Move_Camera)
            {
                e.Handled = true;
                Is_Move_Camera = false;
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Any left-button release on the window enables mouse-wheel moves of the model.
        /// </summary>
        private void MainWindow_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            Is_Move_Model = true;
        }

        /// <summary>
        /// Packs the current slider values and either closes at once when offline or starts the
        /// serial download.
        /// </summary>
        private void Agreed_Clicked(object sender, RoutedEventArgs e)
        {
            // Cleared first so the Close calls that follow, here or after the acknowledgement,
            // skip the cancel path in PositionEditWindow_Closing.
            Is_Conntinue = false;
            ChangePositionThread = new Thread(ChangePosition);
            // Frame layout: 253, 12, then the 24 channel bytes at indices 2 to 25, for 26 bytes in
            // total; this matches the loop count in backgroundworker1_DoWork.
            OutputData[0] = 253;
            OutputData[1] = 12;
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

            // The copy comes from OutputData, so callers get the truncated byte values; a slider
            // at 115.7 yields 115.
            for (int i = 0; i < 24; i++)
            {
                Downloaded_Primal_Positions[i] = OutputData[i + 2];
            }

            if (!Is_Connected)
            {
                Close();
                return;
            }
            // The window stays disabled until backgroundworker2's completion closes it.
            backgroundworker1.RunWorkerAsync();
            TitleText.Text = "下载中，请稍候";
            IsEnabled = false;
        }

        /// <summary>
        /// Sends one byte at a time with a 50 ms pause after each, so the 26 bytes take about 1.3
        /// s. If the port is closed, nothing is sent and the worker completes at once.
        /// </summary>
        private void backgroundworker1_DoWork(object sender, DoWorkEventArgs e)
        {
            if (_serialPort.IsOpen)
            {
                for (int i = 0; i < 26; i++)
                {
                    _serialPort.Write(OutputData, i, 1);
                    System.Threading.Thread.Sleep(50);
                }
            }
        }

        /// <summary>
        /// An exception thrown while waiting for the acknowledgement marks the window as canceled;
        /// the window closes in both cases.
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
        /// Reads bytes until 251 arrives and discards every other byte. It pauses 50 ms after each
        /// read, including the one that returns 251.
        /// </summary>
        private void backgroundworker2_DoWork(object sender, DoWorkEventArgs e)
        {
            bool flag = false;
            while (!flag)
            {
                int n = _serialPort.ReadByte();
                if (n == 251)
                {
                    flag = true;
                }
                System.Threading.Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Is_Conntinue is cleared before Close, so PositionEditWindow_Closing does not run its
        /// branch, and Is_Window_Canceled stays true from the line above.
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
        /// Covers closing by means other than the agree or cancel buttons: if Is_Conntinue is still
        /// true, the result is marked canceled.
        /// </summary>
        private void PositionEditWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (Is_Conntinue)
            {
                Is_Conntinue = false;
                Is_Window_Canceled = true;
            }
        }

        private void ModelView_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (Is_Move_Model)
            {
                int dlta = e.Delta;
                // Integer division by 120 turns the wheel delta into notches: 240 gives 2, -120
                // gives -1, and 60 gives 0, so no move.
                dlta = dlta / 120;
                MoveModel(dlta);
            }
        }

        private void ResetCamera_Click(object sender, RoutedEventArgs e)
        {
            PerspectiveCamera c = this.ModelView.Camera as PerspectiveCamera;
            // Places the camera at z = 535 on the axis, looking along -Z toward the origin.
            c.Position = new Point3D(0, 0, 535);
            c.LookDirection = new Vector3D(0, 0, -1);
        }

        /// <summary>
        /// Chains the acknowledgement wait after the send. This also happens when the send did
        /// nothing because the port was closed.
        /// </summary>
        private void backgroundworker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            backgroundworker2.RunWorkerAsync();
        }

    }
}
