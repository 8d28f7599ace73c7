/*
 * Code-behind for a panel that edits a robot pose. Each joint slider's handler parses the slider
 * value as an integer and shows it in a label. It stores the value in a static Motionfile field,
 * rotates the matching parts of a 3D model with ModelClass.Rotate, and finishes with dynamicMove
 * once the new value is stored. Lock check boxes enable or disable a slider and set a matching
 * Motionfile lock flag. The read button runs a BackgroundWorker that zeroes some joint fields and,
 * when KlanRobot.KlanRobotlist is not empty, runs a group listener off the UI thread. Its progress
 * and completion callbacks choose a Robot_syn variant by Motionfile.Robotype and then call
 * dynamic_slider.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using HEBI.Robot;
using System.Windows.Media.Media3D;
using System.ComponentModel;
using System.Windows.Threading;

namespace WPFRobotX
{
    public partial class PositionEditControl : UserControl
    {
        public delegate void ExitEventHandler(object sender, EventArgs e);
        Matrix3D Default_Camera_Matrix;
        /// <summary>
        /// One worker instance is reused for every read. It is created in a field initializer, so
        /// the handlers are attached to it lazily on each click rather than in the constructor.
        /// </summary>
        BackgroundWorker FreeModeWorker=new BackgroundWorker();
        ExitEventHandler exitHandler;
        public PositionEditControl()
        {
            this.InitializeComponent();
        }
        private void LayoutRoot_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Marking the mouse-down as handled stops the routed event from bubbling further
                // to the control's ancestors.
                e.Handled = true;
            }
            catch
            {
                e.Handled = false;
            }
        }

        private void ReadPositionButton_Click(object sender, RoutedEventArgs e)
        {
                // A click while an earlier read is still running is ignored, so at most one read
                // runs at a time.
                if (!FreeModeWorker.IsBusy)
                {
                    // ReportProgress on a BackgroundWorker throws InvalidOperationException unless
                    // this flag is true, so it is set before the worker starts.
                    FreeModeWorker.WorkerReportsProgress = true;

                    // Removing each handler before adding it keeps exactly one copy attached.
                    // Removing a delegate that is not attached does nothing, and without these
                    // lines every click would add another copy, so each callback would run once
                    // per click made so far.
                    FreeModeWorker.DoWork -= new DoWorkEventHandler(FreeModeWorker_DoWork);
                    FreeModeWorker.ProgressChanged -= new ProgressChangedEventHandler(FreeModeWorker_ProgressChanged);
                    FreeModeWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(FreeModeWorker_RunWorkerCompleted);
                    FreeModeWorker.DoWork += new DoWorkEventHandler(FreeModeWorker_DoWork);
                    FreeModeWorker.ProgressChanged += new ProgressChangedEventHandler(FreeModeWorker_ProgressChanged);
                    FreeModeWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(FreeModeWorker_RunWorkerCompleted);
                    // RunWorkerAsync is called here on the UI thread, so the worker raises
                    // ProgressChanged and RunWorkerCompleted back on the UI thread, where the
                    // callbacks may touch controls.
                    FreeModeWorker.RunWorkerAsync(); 
                }
            
        }

        private void EditButtonsGrid_Loaded(object sender, RoutedEventArgs e)
        {
            Motionfile motionFile;
            // Init is called every time the button grid raises Loaded, not once per control.
            Motionfile.Init(out motionFile);
            this.LayoutRoot.Background = null;
            //初始化键盘重置位置
            Keyboard.ClearFocus();
            // Read-only boxes cannot be typed into. The Time and Speed boxes get their text from
            // TimeSlider_Scroll and SpeedSlider_Scroll.
            this.Music_Select_Text_Box_L.IsReadOnly = true;
            this.Music_Select_Text_Box_H.IsReadOnly = true;
            this.SpeedTextBox.IsReadOnly = true;
            this.TimeTextBox.IsReadOnly = true;
        }
        /// <summary>
        /// Runs on a thread-pool thread, so it touches no WPF controls and only writes static
        /// Motionfile members.
        /// </summary>
        void FreeModeWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Motionfile.t_wheel = 0;
            Motionfile.t_neck = 0;
            Motionfile.t_l_l13 = 0;
            Motionfile.t_r_l16 = 0;
            // Every branch leaves the four fields at zero: they were just cleared, and the default
            // branch sets t_r_l16 to the negation of a t_l_l13 that is zero.
            switch (Motionfile.Robotype)
            { 
                case "1.0":Motionfile.t_l_l13 = 0;Motionfile.t_r_l16 = 0;break;
                case "0.1": Motionfile.t_wheel = 0; Motionfile.t_neck = 0; break;
                default: Motionfile.t_l_l13 = 0; Motionfile.t_r_l16 = -Motionfile.t_l_l13; break;
            }
            // With an empty robot list the worker ends at once, and RunWorkerCompleted still runs
            // its sync and slider refresh.
            if (KlanRobot.KlanRobotlist.Count != 0)
            {
                // Robotype "0.1" uses the wheel listener. Any other value, including "1.0" and
                // unknown strings, uses Group_listener. Both receive Send_group, FeedbackCache and
                // 500.
                if (Motionfile.Robotype != "0.1")
                    Motionfile.Group_listener(Motionfile.Send_group, Motionfile.FeedbackCache,500);
                else
                    Motionfile.Group_listener_wheel(Motionfile.Send_group, Motionfile.FeedbackCache,500);
            }
        }
        /// <summary>
        /// Runs on the UI thread for each progress report. "1.0" calls Robot_syn1, "0.1" calls
        /// Robot_syn0 and any other value calls Robot_syn, and this sync happens before
        /// dynamic_slider runs.
        /// </summary>
        void FreeModeWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            switch (Motionfile.Robotype)
            {
                case "1.0":Motionfile.Robot_syn1(); break;
                case "0.1": Motionfile.Robot_syn0(); break;
                default: Motionfile.Robot_syn(); break;
            }
            dynamic_slider();
        }
        /// <summary>
        /// Raised whether DoWork returned normally or threw. e.Error is not read, so the same sync
        /// and slider refresh follow in both cases.
        /// </summary>
        void FreeModeWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            switch (Motionfile.Robotype)
            {
                case "1.0":Motionfile.Robot_syn1(); break;
                case "0.1": Motionfile.Robot_syn0(); break;
                default: Motionfile.Robot_syn(); break;
            }
            dynamic_slider();
        }
       
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove moves the host window while the left button is held. It throws
            // InvalidOperationException if the button is no longer down, and a null window from
            // GetWindow would throw too; both are swallowed so a failed drag has no effect.
            try {  Window.GetWindow(this).DragMove(); }
            catch { }
        }

        private void TimeSlider_Scroll(object sender, ScrollEventArgs e)
        {
                // Value is a double, and int.Parse accepts only its whole-number text. For
                // example, 30 becomes "30" and then 30, but 30.5 would throw FormatException, so
                // this relies on the slider holding whole values. Every slider handler below
                // parses the same way.
                int t = int.Parse(TimeSlider.Value.ToString());
                TimeTextBox.Text = t.ToString();
                // delay_time is stored as text, while speed_percent below is stored as an int.
                Motionfile.delay_time = t.ToString();
                dynamicMove();
        }

        private void SpeedSlider_Scroll(object sender, ScrollEventArgs e)
        {
            int t = int.Parse(SpeedSlider.Value.ToString());
            SpeedTextBox.Text = t.ToString();
            Motionfile.speed_percent = t;
            dynamicMove();
        }


        #region 左腿移動
        /// <summary>
        /// The two thigh values are kept as opposites: moving this slider to t sets the left value
        /// to t and the right value to -t. For example, t = 40 gives t_l_l13 = 40 and t_r_l16 =
        /// -40, and both legs are then re-rotated from those values.
        /// </summary>
        private void LeftThighSlider_Scroll2(object sender, ScrollEventArgs e)//13
        {
            int t = int.Parse(LeftThighSlider.Value.ToString());
            Num_Label_LeftThigh.Text = t.ToString();
            Motionfile.t_l_l13 = t;
            Motionfile.t_r_l16 = 0-t;
            // Angle = value × 0.01063221154 about the X axis through z = 255.5; for t = 40 this is
            // about 0.4253. The ankle and foot parts below use the negated angle about pivots at z
            // = 39.8.
            ModelClass.Rotate(steel_hip_l_Matrix, new Point3D(0, 0, 255.5), new Vector3D(1, 0, 0), Motionfile.t_l_l13 * 0.01063221154);
            ModelClass.Rotate(steel_ankel_l_Matrix, new Point3D(0, 0, 39.8), new Vector3D(1, 0, 0), (0 - Motionfile.t_l_l13)*0.01063221154);
            ModelClass.Rotate(circle_arm_l_Matrix, new Point3D(0, 0, 210), new Vector3D(1, 0, 0), Motionfile.t_l_l13 * 0.01063221154);
            // circle_t_1 uses a smaller factor, 0.007217259615, at z = 210; for t = 40 that gives
            // about 0.2887. circle_arm_l_Matrix and circle_t_1_Matrix are also rotated by
            // LeftUpperArm_Scroll about another pivot.
            ModelClass.Rotate(circle_t_1_Matrix, new Point3D(0, 0, 210), new Vector3D(1, 0, 0), Motionfile.t_l_l13 * 0.007217259615);
            ModelClass.Rotate(circle_foot_l_Matrix, new Point3D(0, 0, 39.8), new Vector3D(1, 0, 0), (0 - Motionfile.t_l_l13)*0.01063221154);
            ModelClass.Rotate(jacket_leg_l1_Matrix, new Point3D(0, 0, 255.5), new Vector3D(1, 0, 0), Motionfile.t_l_l13 * 0.01063221154);
            ModelClass.Rotate(jacket_foot_l1_Matrix, new Point3D(0, 0, 39.8), new Vector3D(1, 0, 0), (0 - Motionfile.t_l_l13) * 0.01063221154);

            // The right-leg block repeats the left one with t_r_l16, so with t = 40 its hip angle
            // is about -0.4253 and its ankle angle about +0.4253.
            ModelClass.Rotate(steel_hip_r_Matrix, new Point3D(0, 0, 255.5), new Vector3D(1, 0, 0), Motionfile.t_r_l16 * 0.01063221154);
            ModelClass.Rotate(steel_ankel_r_Matrix, new Point3D(0, 0, 39.8), new Vector3D(1, 0, 0), (0 - Motionfile.t_r_l16) * 0.01063221154);
            ModelClass.Rotate(circle_arm_r_Matrix, new Point3D(0, 0, 210), new Vector3D(1, 0, 0), Motionfile.t_r_l16 * 0.01063221154);
            ModelClass.Rotate(circle_t_r_Matrix, new Point3D(0, 0, 210), new Vector3D(1, 0, 0), Motionfile.t_r_l16 * 0.007217259615);
            ModelClass.Rotate(circle_foot_r_Matrix, new Point3D(0, 0, 39.8), new Vector3D(1, 0, 0), (0 - Motionfile.t_r_l16) * 0.01063221154);
            ModelClass.Rotate(jacket_leg_r1_Matrix, new Point3D(0, 0, 255.5), new Vector3D(1, 0, 0), Motionfile.t_r_l16 * 0.01063221154);
            ModelClass.Rotate(jacket_foot_r1_Matrix, new Point3D(0, 0, 39.8), new Vector3D(1, 0, 0), (0 - Motionfile.t_r_l16) * 0.01063221154);
            dynamicMove();
        }
        /// <summary>
        /// Both knee pivots (z = 375 and z = 195.3) turn about X by value × 0.01838235294; t = 20
        /// gives about 0.3676. jacket_leg_l0 shares the lower pivot.
        /// </summary>
        private void LeftLegSlider_Scroll(object sender, ScrollEventArgs e)//14
        {
            int t = int.Parse(LeftLegSlider.Value.ToString());
            Num_Label_LeftLeg.Text = t.ToString();
            Motionfile.t_l_l14 = t;
            ModelClass.Rotate(steel_thigh_l_Matrix, new Point3D(0, 0, 375), new Vector3D(1, 0, 0), Motionfile.t_l_l14 * 0.01838235294);
            ModelClass.Rotate(steel_leg_l_Matrix, new Point3D(0, 0, 195.3), new Vector3D(1, 0, 0), Motionfile.t_l_l14 * 0.01838235294);
            ModelClass.Rotate(circle_leg1_l_Matrix, new Point3D(0, 0, 375), new Vector3D(1, 0, 0), Motionfile.t_l_l14 * 0.01838235294);
            ModelClass.Rotate(circle_leg2_l_Matrix, new Point3D(0, 0, 195.3), new Vector3D(1, 0, 0), Motionfile.t_l_l14 * 0.01838235294);
            ModelClass.Rotate(jacket_leg_l0_Matrix, new Point3D(0, 0, 195.3), new Vector3D(1, 0, 0), Motionfile.t_l_l14 * 0.01838235294);
            dynamicMove();
        }
        /// <summary>
        /// Turns about the Y axis, unlike the thigh's X axis, by value × 0.01844262295; t = 10
        /// gives about 0.1844. circle_foot_l_Matrix is also rotated by both thigh handlers, and
        /// jacket_foot_l0_Matrix by LeftFootSlider_Scroll.
        /// </summary>
        private void LeftAnkleSlider_Scroll(object sender, ScrollEventArgs e)//15
        {
            int t = int.Parse(LeftAnkleSlider.Value.ToString());
            Num_Label_LeftAnkel.Text = t.ToString();
            Motionfile.t_l_l15 = t;
            ModelClass.Rotate(tire_joint_l_Matrix, new Point3D(0, 0, 40), new Vector3D(0, 1, 0), Motionfile.t_l_l15 * 0.01844262295);
            ModelClass.Rotate(circle_foot_l_Matrix, new Point3D(0, 0, 39.8), new Vector3D(0, 1, 0), Motionfile.t_l_l15 * 0.01844262295);
            ModelClass.Rotate(jacket_foot_l0_Matrix, new Point3D(0, 0, 39.8), new Vector3D(0, 1, 0), Motionfile.t_l_l15 * 0.01844262295);
            dynamicMove();
        }
        #endregion

        #region 右腿移動
        /// <summary>
        /// Mirror of LeftThighSlider_Scroll2: t sets t_r_l16 = t and t_l_l13 = -t. Both legs are
        /// re-rotated with the same calls, so whichever thigh slider moved last decides both thigh
        /// values. Only this slider's label is updated.
        /// </summary>
        private void RightThighSlider_Scroll2(object sender, ScrollEventArgs e)//16
        {
            int t = int.Parse(RightThighSlider.Value.ToString());
            Num_Label_RightThigh.Text = t.ToString();
            Motionfile.t_r_l16 = t;
            Motionfile.t_l_l13 =0-t;
            ModelClass.Rotate(steel_hip_l_Matrix, new Point3D(0, 0, 255.5), new Vector3D(1, 0, 0), Motionfile.t_l_l13 * 0.01063221154);
            ModelClass.Rotate(steel_ankel_l_Matrix, new Point3D(0, 0, 39.8), new Vector3D(1, 0, 0), (0 - Motionfile.t_l_l13)*0.01063221154);
            ModelClass.Rotate(circle_arm_l_Matrix, new Point3D(0, 0, 210), new Vector3D(1, 0, 0), Motionfile.t_l_l13 * 0.01063221154);
            ModelClass.Rotate(circle_t_1_Matrix, new Point3D(0, 0, 210), new Vector3D(1, 0, 0), Motionfile.t_l_l13 * 0.007217259615);
            ModelClass.Rotate(circle_foot_l_Matrix, new Point3D(0, 0, 39.8), new Vector3D(1, 0, 0), (0 - Motionfile.t_l_l13)*0.01063221154);
            ModelClass.Rotate(jacket_leg_l1_Matrix, new Point3D(0, 0, 255.5), new Vector3D(1, 0, 0), Motionfile.t_l_l13 * 0.01063221154);
            ModelClass.Rotate(jacket_foot_l1_Matrix, new Point3D(0, 0, 39.8), new Vector3D(1, 0, 0), (0 - Motionfile.t_l_l13) * 0.01063221154);

            ModelClass.Rotate(steel_hip_r_Matrix, new Point3D(0, 0, 255.5), new Vector3D(1, 0, 0), Motionfile.t_r_l16 * 0.01063221154);
            ModelClass.Rotate(steel_ankel_r_Matrix, new Point3D(0, 0, 39.8), new Vector3D(1, 0, 0), (0 - Motionfile.t_r_l16) * 0.01063221154);
            ModelClass.Rotate(circle_arm_r_Matrix, new Point3D(0, 0, 210), new Vector3D(1, 0, 0),Motionfile.t_r_l16 * 0.01063221154);
            ModelClass.Rotate(circle_t_r_Matrix, new Point3D(0, 0, 210), new Vector3D(1, 0, 0), Motionfile.t_r_l16 * 0.007217259615);
            ModelClass.Rotate(circle_foot_r_Matrix, new Point3D(0, 0, 39.8), new Vector3D(1, 0, 0), (0 - Motionfile.t_r_l16) * 0.01063221154);
            ModelClass.Rotate(jacket_leg_r1_Matrix, new Point3D(0, 0, 255.5), new Vector3D(1, 0, 0),Motionfile.t_r_l16 * 0.01063221154);
            ModelClass.Rotate(jacket_foot_r1_Matrix, new Point3D(0, 0, 39.8), new Vector3D(1, 0, 0), (0 - Motionfile.t_r_l16) * 0.01063221154);
            dynamicMove();
        }
        /// <summary>
        /// Same pivots and factor as the left knee, driven by t_r_l17.
        /// </summary>
        private void RightLegSlider_Scroll(object sender, ScrollEventArgs e)//17
        {
            int t = int.Parse(RightLegSlider.Value.ToString());
            Num_Label_RightLeg.Text = t.ToString();
            Motionfile.t_r_l17 = t;
            ModelClass.Rotate(steel_thigh_r_Matrix, new Point3D(0, 0, 375), new Vector3D(1, 0, 0), Motionfile.t_r_l17 * 0.01838235294);
            ModelClass.Rotate(steel_leg_r_Matrix, new Point3D(0, 0, 195.3), new Vector3D(1, 0, 0), Motionfile.t_r_l17 * 0.01838235294);
            ModelClass.Rotate(circle_leg1_r_Matrix, new Point3D(0, 0, 375), new Vector3D(1, 0, 0), Motionfile.t_r_l17 * 0.01838235294);
            ModelClass.Rotate(circle_leg2_r_Matrix, new Point3D(0, 0, 195.3), new Vector3D(1, 0, 0), Motionfile.t_r_l17 * 0.01838235294);
            ModelClass.Rotate(jacket_leg_r0_Matrix, new Point3D(0, 0, 195.3), new Vector3D(1, 0, 0), Motionfile.t_r_l17 * 0.01838235294);
            dynamicMove();
        }
        /// <summary>
        /// Same Y-axis rotation and factor as the left ankle, driven by t_r_l18.
        /// circle_foot_r_Matrix is also rotated by the thigh handlers.
        /// </summary>
        private void RightAnkleSlider_Scroll(object sender, ScrollEventArgs e)//18
        {
            int t = int.Parse(RightAnkleSlider.Value.ToString());
            Num_Label_RightAnkel.Text = t.ToString();
            Motionfile.t_r_l18 = t;
            ModelClass.Rotate(tire_joint_r_Matrix, new Point3D(0, 0, 40), new Vector3D(0, 1, 0), Motionfile.t_r_l18 * 0.01844262295);
            ModelClass.Rotate(circle_foot_r_Matrix, new Point3D(0, 0, 39.8), new Vector3D(0, 1, 0), Motionfile.t_r_l18 * 0.01844262295);
            ModelClass.Rotate(jacket_foot_r0_Matrix, new Point3D(0, 0, 39.8), new Vector3D(0, 1, 0), Motionfile.t_r_l18 * 0.01844262295);
            dynamicMove();            
        }
        #endregion

        #region 左右手及上半身
        /// <summary>
        /// The same angle, value × 0.01039942099, is applied about X at y = 101.2 and about Y at y
        /// = 67.8; for t = 30 that is about 0.3120 for both.
        /// </summary>
        private void LeftArmSlider_Scroll(object sender, ScrollEventArgs e)//9
        {
            int t = int.Parse(LeftArmSlider.Value.ToString());
            Num_Label_LeftShoulder.Text = t.ToString();
            Motionfile.t_l_l9 = t;
            ModelClass.Rotate(steel_shoulder_l1_Matrix, new Point3D(0, 101.2, 0), new Vector3D(1, 0, 0), Motionfile.t_l_l9 * 0.01039942099);
            ModelClass.Rotate(steel_shoulder_l2_Matrix, new Point3D(0, 67.8, 0), new Vector3D(0, 1, 0), Motionfile.t_l_l9 * 0.01039942099);
            ModelClass.Rotate(circle_shoulder1_l_Matrix, new Point3D(0, 101.2, 0), new Vector3D(1, 0, 0), Motionfile.t_l_l9 * 0.01039942099);
            ModelClass.Rotate(circle_shoulder2_l_Matrix, new Point3D(0, 67.8, 0), new Vector3D(0, 1, 0), Motionfile.t_l_l9 * 0.01039942099);
            dynamicMove();
        }
        /// <summary>
        /// The right shoulder uses mirrored pivots (y = -102.6 and -67.8) and a factor of
        /// 0.01051448195, so t = 30 gives about 0.3154. jacket_breast_0 is turned by the negated
        /// angle.
        /// </summary>
        private void RightArmSlider_Scroll(object sender, ScrollEventArgs e)//10
        {
            int t = int.Parse(RightArmSlider.Value.ToString());
            Num_Label_RightShoulder.Text = t.ToString();
            Motionfile.t_r_l10 = t;
            ModelClass.Rotate(steel_shoulder_r1_Matrix, new Point3D(0, -102.6, 0), new Vector3D(1, 0, 0), Motionfile.t_r_l10 * 0.01051448195);
            ModelClass.Rotate(steel_shoulder_r2_Matrix, new Point3D(0, -67.8, 0), new Vector3D(0, 1, 0), Motionfile.t_r_l10 * 0.01051448195);
            ModelClass.Rotate(circle_shoulder1_r_Matrix, new Point3D(0, -102.6, 0), new Vector3D(1, 0, 0), Motionfile.t_r_l10 * 0.01051448195);
            ModelClass.Rotate(circle_shoulder2_r_Matrix, new Point3D(0, -67.8, 0), new Vector3D(0, 1, 0), Motionfile.t_r_l10 * 0.01051448195);
            ModelClass.Rotate(jacket_breast_0_Matrix, new Point3D(0, -67.8, 0), new Vector3D(0, 1, 0), 0 - Motionfile.t_r_l10 * 0.01051448195);
            dynamicMove();
        }
        /// <summary>
        /// Pivot at (60, 101.2, 245.2) about X, with the left shoulder's factor.
        /// circle_arm_l_Matrix and circle_t_1_Matrix are also rotated by the thigh handlers at z =
        /// 210, so edits to either set of calls change these same matrices.
        /// </summary>
        private void LeftUpperArm_Scroll(object sender, ScrollEventArgs e)//12
        {
            int t = int.Parse(BackArmLeftSlider.Value.ToString());
            Num_Label_LeftUpperArm.Text = t.ToString();
            Motionfile.t_l_l12 = t;
            ModelClass.Rotate(steel_uarm_l_Matrix, new Point3D(60, 101.2, 245.2), new Vector3D(1, 0, 0), Motionfile.t_l_l12 * 0.01039942099);
            ModelClass.Rotate(circle_arm_l_Matrix, new Point3D(60, 101.2, 245.2), new Vector3D(1, 0, 0), Motionfile.t_l_l12 * 0.01039942099);
            ModelClass.Rotate(circle_t_1_Matrix, new Point3D(60, 101.2, 245.2), new Vector3D(1, 0, 0), Motionfile.t_l_l12 * 0.01039942099);
            ModelClass.Rotate(jacket_hand_l_Matrix, new Point3D(60, 101.2, 245.2), new Vector3D(1, 0, 0), Motionfile.t_l_l12 * 0.01039942099);
            dynamicMove();
        }
        /// <summary>
        /// Writes t_r_l13, a different field from the left thigh's t_l_l13. jacket_hand_r is turned
        /// by the negated angle, unlike the other three parts.
        /// </summary>
        private void RightUpperArm_Scroll(object sender, ScrollEventArgs e)//13
        {
            int t = int.Parse(BackArmRightSlider.Value.ToString());
            Num_Label_RightUpperArm.Text = t.ToString();
            Motionfile.t_r_l13 = t;
            ModelClass.Rotate(steel_uarm_r_Matrix, new Point3D(60, -102.6, 245.2), new Vector3D(1, 0, 0), Motionfile.t_r_l13 * 0.01051448195);
            ModelClass.Rotate(circle_arm_r_Matrix, new Point3D(60, -102.6, 245.2), new Vector3D(1, 0, 0), Motionfile.t_r_l13 * 0.01051448195);
            ModelClass.Rotate(circle_t_r_Matrix, new Point3D(60, -102.6, 245.2), new Vector3D(1, 0, 0), Motionfile.t_r_l13 * 0.01051448195);
            ModelClass.Rotate(jacket_hand_r_Matrix, new Point3D(60, -102.6, 245.2), new Vector3D(1, 0, 0), 0 - Motionfile.t_r_l13 * 0.01051448195);
            dynamicMove();
        }
        #endregion

        #region 左右脚
        /// <summary>
        /// Rotates about X at z = 189 by value × 0.01638363844; t = 10 gives about 0.1638.
        /// jacket_foot_l0_Matrix is also rotated about Y by LeftAnkleSlider_Scroll.
        /// </summary>
        private void LeftFootSlider_Scroll(object sender, ScrollEventArgs e)//10
        {
            int t = int.Parse(LeftFootSlider.Value.ToString());
            Num_Label_LeftFoot.Text = t.ToString();
            Motionfile.t_l_l10 = t;
            ModelClass.Rotate(stero_foot_l_Matrix, new Point3D(0, 0, 189), new Vector3D(1, 0, 0), Motionfile.t_l_l10 * 0.01638363844);
            ModelClass.Rotate(jacket_foot_l0_Matrix, new Point3D(0, 0, 189), new Vector3D(1, 0, 0), Motionfile.t_l_l10 * 0.01638363844);
            dynamicMove();
        }
        /// <summary>
        /// Like the left foot, but with a factor of 0.01659892146, so t = 10 gives about 0.1660.
        /// </summary>
        private void RightFootSlider_Scroll(object sender, ScrollEventArgs e)//11
        {
            int t = int.Parse(RightFootSlider.Value.ToString());
            Num_Label_RightFoot.Text = t.ToString();
            Motionfile.t_r_l11 = t;
            ModelClass.Rotate(stero_foot_r_Matrix, new Point3D(0, 0, 189), new Vector3D(1, 0, 0), Motionfile.t_r_l11 * 0.01659892146);
            ModelClass.Rotate(jacket_foot_r0_Matrix, new Point3D(0, 0, 189), new Vector3D(1, 0, 0), Motionfile.t_r_l11 * 0.01659892146);
            dynamicMove();
        }
        #endregion
        /// <summary>
        /// IsChecked is a nullable bool, and comparing it with true treats an indeterminate (null)
        /// state as unchecked. Every lock handler below follows this pattern: disable the slider
        /// and set the flag when checked, enable it and clear the flag otherwise, then call
        /// dynamicMove.
        /// </summary>
        private void Lock00_Click(object sender, RoutedEventArgs e)//左大腿锁
        {
            if (Lock0.IsChecked == true)
            {
                LeftThighSlider.IsEnabled = false;
                Motionfile.t_l_l13_Lock = true;
            }
            else
            {
                LeftThighSlider.IsEnabled = true;
                Motionfile.t_l_l13_Lock = false;
            }
            dynamicMove();
        }

        private void Lock11_Click(object sender, RoutedEventArgs e)//左小腿锁
        {
            if (Lock1.IsChecked == true)
            {
                LeftLegSlider.IsEnabled = false;
                Motionfile.t_l_l14_Lock = true;
            }
            else
            {
                LeftLegSlider.IsEnabled = true;
                Motionfile.t_l_l14_Lock = false;
            }
            dynamicMove();
        }

        private void Lock22_Click(object sender, RoutedEventArgs e)//左脚底锁
        {
            if (Lock2.IsChecked == true)
            {
                LeftAnkleSlider.IsEnabled = false;
                Motionfile.t_l_l15_Lock = true;
            }
            else
            {
                LeftAnkleSlider.IsEnabled = true;
                Motionfile.t_l_l15_Lock = false;
            }
            dynamicMove();
        }

        /// <summary>
        /// t_r_l16_Lock is also written by Lock1515_Click, so the last of the two boxes clicked
        /// decides the flag.
        /// </summary>
        private void Lock33_Click(object sender, RoutedEventArgs e)//右大腿锁
        {
            if (Lock3.IsChecked == true)
            {
                RightThighSlider.IsEnabled = false;
                Motionfile.t_r_l16_Lock = true;
            }
            else
            {
                RightThighSlider.IsEnabled = true;
                Motionfile.t_r_l16_Lock = false;
            }
            dynamicMove();
        }

        private void Lock44_Click(object sender, RoutedEventArgs e)//右小腿锁
        {
            if (Lock4.IsChecked == true)
            {
                RightLegSlider.IsEnabled = false;
                Motionfile.t_r_l17_Lock = true;
            }
            else
            {
                RightLegSlider.IsEnabled = true;
                Motionfile.t_r_l17_Lock = false;
            }
            dynamicMove();
        }

        private void Lock55_Click(object sender, RoutedEventArgs e)//右脚底锁
        {
            if (Lock5.IsChecked == true)
            {
                RightAnkleSlider.IsEnabled = false;
                Motionfile.t_r_l18_Lock = true;
            }
            else
            {
                RightAnkleSlider.IsEnabled = true;
                Motionfile.t_r_l18_Lock = false;
            }
            dynamicMove();
        }

        private void Lock66_Click(object sender, RoutedEventArgs e)
        {
            if (Lock6.IsChecked == true)
            {
                LeftArmSlider.IsEnabled = false;
                Motionfile.t_l_l9_Lock = true;
            }
            else
            {
                LeftArmSlider.IsEnabled = true;
                Motionfile.t_l_l9_Lock = false;
            }
            dynamicMove();
        }

        private void Lock77_Click(object sender, RoutedEventArgs e)
        {
            if (Lock7.IsChecked == true)
            {
                RightArmSlider.IsEnabled = false;
                Motionfile.t_r_l10_Lock = true;
            }
            else
            {
                RightArmSlider.IsEnabled = true;
                Motionfile.t_r_l10_Lock = false;
            }
            dynamicMove();
        }

        /// <summary>
        /// Sets t_l_l11_Lock, which matches no field written by the slider handlers in this class.
        /// </summary>
        private void Lock88_Click(object sender, RoutedEventArgs e)
        {
            if (Lock8.IsChecked == true)
            {
                LeftBottomSlider.IsEnabled = false;
                Motionfile.t_l_l11_Lock = true;
            }
            else
            {
                LeftBottomSlider.IsEnabled = true;
                Motionfile.t_l_l11_Lock = false;
            }
            dynamicMove();
        }

        private void Lock99_Click(object sender, RoutedEventArgs e)
        {
            if (Lock9.IsChecked == true)
            {
                LeftFootSlider.IsEnabled = false;
                Motionfile.t_l_l10_Lock = true;
            }
            else
            {
                LeftFootSlider.IsEnabled = true;
                Motionfile.t_l_l10_Lock = false;
            }
            dynamicMove();
        }

        /// <summary>
        /// t_r_l11_Lock is shared with Lock1111_Click, which locks RightFootSlider, the slider that
        /// writes t_r_l11.
        /// </summary>
        private void Lock1010_Click(object sender, RoutedEventArgs e)
        {
            if (Lock10.IsChecked == true)
            {
                RightBottomSlider.IsEnabled = false;
                Motionfile.t_r_l11_Lock = true;
            }
            else
            {
                RightBottomSlider.IsEnabled = true;
                Motionfile.t_r_l11_Lock = false;
            }
            dynamicMove();
        }

        /// <summary>
        /// Clearing this box clears t_r_l11_Lock even when Lock10 is still checked, and the reverse
        /// is also true.
        /// </summary>
        private void Lock1111_Click(object sender, RoutedEventArgs e)
        {
            if (Lock11.IsChecked == true)
            {
                RightFootSlider.IsEnabled = false;
                Motionfile.t_r_l11_Lock = true;
            }
            else
            {
                RightFootSlider.IsEnabled = true;
                Motionfile.t_r_l11_Lock = false;
            }
            dynamicMove();
        }

        private void Lock1212_Click(object sender, RoutedEventArgs e)
        {
            if (Lock12.IsChecked == true)
            {
                BackArmLeftSlider.IsEnabled = false;
                Motionfile.t_l_l12_Lock = true;
            }
            else
            {
                BackArmLeftSlider.IsEnabled = true;
                Motionfile.t_l_l12_Lock = false;
            }
            dynamicMove();
        }

        /// <summary>
        /// Shares t_l_l13_Lock with Lock00_Click while disabling LeftHandSlider instead of
        /// LeftThighSlider.
        /// </summary>
        private void Lock1313_Click(object sender, RoutedEventArgs e)
        {
            if (Lock13.IsChecked == true)
            {
                LeftHandSlider.IsEnabled = false;
                Motionfile.t_l_l13_Lock = true;
            }
            else
            {
                LeftHandSlider.IsEnabled = true;
                Motionfile.t_l_l13_Lock = false;
            }
            dynamicMove();
        }

        private void Lock1414_Click(object sender, RoutedEventArgs e)
        {
            if (Lock14.IsChecked == true)
            {
                BackArmRightSlider.IsEnabled = false;
                Motionfile.t_r_l13_Lock = true;
            }
            else
            {
                BackArmRightSlider.IsEnabled = true;
                Motionfile.t_r_l13_Lock = false;
            }
            dynamicMove();
        }

        /// <summary>
        /// Shares t_r_l16_Lock with Lock33_Click while disabling RightHandSlider.
        /// </summary>
        private void Lock1515_Click(object sender, RoutedEventArgs e)
        {
            if (Lock15.IsChecked == true)
            {
                RightHandSlider.IsEnabled = false;
                Motionfile.t_r_l16_Lock = true;
            }
            else
            {
                RightHandSlider.IsEnabled = true;
                Motionfile.t_r_l16_Lock = false;
            }
            dynamicMove();
        }

        /// <summary>
        /// Sets t_l_l16_Lock and disables HeadSlider.
        /// </summary>
        private void Lock1616_Click(object sender, RoutedEventArgs e)
        {
            if (Lock16.IsChecked == true)
            {
                HeadSlider.IsEnabled = false;
                Motionfile.t_l_l16_Lock = true;
            }
            else
            {
                HeadSlider.IsEnabled = true;
                Motionfile.t_l_l16_Lock = false;
            }
            dynamicMove();
        }

    }
}
