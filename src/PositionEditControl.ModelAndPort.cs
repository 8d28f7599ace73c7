/*
 * Maps mouse hits on the 3D robot model to named body parts, turns cursor movement into clamped
 * slider values, and sends a joint position frame over a serial port from a background loop.
 * HitTestDown resets every part's highlight and label colour, then hands the chosen part name to
 * Select_Organ. MoveModel changes the slider chosen by the MovingModel string. ChangePosition runs
 * on its own thread and polls static flags (Is_Conntinue, Is_To_Write, Is_Connected, stopping)
 * that other code sets. Model_Brush is filled once by Save_All_Brushes and read by index in
 * Reset_All_Brushes, so both depend on RootGeometryContainer keeping the same children in the same
 * order.
 */
using System.IO.Ports;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Security.Principal;
using System.Windows.Media.Animation;


namespace WPFRobotX
{
    /// <summary>
    /// PositionEditControl.xaml 的交互逻辑
    /// </summary>
    public partial class PositionEditControl : UserControl
    {
        /// <summary>
        /// Hit-test callback in the shape VisualTreeHelper.HitTest expects. It is called once per
        /// hit along the ray, nearest first. Returning Stop ends the test at the first visual that
        /// belongs to a known part. Continue moves on to the next surface behind it, so a click
        /// that passes through an unlisted visual can still select a part further back.
        /// </summary>
        private HitTestResultBehavior HitTestDown(HitTestResult result)
        {
            // Only mesh hits are expected here; VisualHit is cast to ModelVisual3D so it can be
            // compared by reference with the named visuals from the XAML.
            RayMeshGeometry3DHitTestResult ResultRayMesh3D = result as RayMeshGeometry3DHitTestResult;
            ModelVisual3D ResultVisual3D = ResultRayMesh3D.VisualHit as ModelVisual3D;
            // Runs for every hit, before any match is checked, so the colours are restored even
            // when this result matches nothing and testing continues.
            Reset_All_Brushes();
            // Each branch groups several visuals (joint, casing, ring pieces) into one part name.
            // A visual listed in no branch falls through to Continue. The strings passed to
            // Select_Organ use an underscore form such as "Shoulder_Left".
            if (ResultVisual3D == stero_shoulder_l || ResultVisual3D == steel_shoulder_l1)
            {
                Select_Organ("Shoulder_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (ResultVisual3D == steel_shoulder_l2 || ResultVisual3D == circle_t_l || ResultVisual3D == circle_shoulder1_l || ResultVisual3D == tire1)
            {
                Select_Organ("Arm_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (ResultVisual3D == steel_uarm_l || ResultVisual3D == stero_arm_l)
            {
                Select_Organ("Upperarm_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (ResultVisual3D == circle_arm_l || ResultVisual3D == stero_hand_l || ResultVisual3D == steel_hand_l ||
                ResultVisual3D == jacket_hand_l || ResultVisual3D == jacket_hand_l0 || ResultVisual3D == jacket_finger_l)
            {
                Select_Organ("Hand_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (ResultVisual3D == stero_shoulder_r || ResultVisual3D == steel_shoulder_r1)
            {
                Select_Organ("Shoulder_Right");
                return HitTestResultBehavior.Stop;

            }
            else if (ResultVisual3D == steel_shoulder_r2 || ResultVisual3D == circle_t_r || ResultVisual3D == circle_shoulder1_r || ResultVisual3D == tire0)
            {
                Select_Organ("Arm_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (ResultVisual3D == steel_uarm_r || ResultVisual3D == stero_arm_r)
            {
                Select_Organ("Upperarm_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (ResultVisual3D == circle_arm_r || ResultVisual3D == stero_hand_r || ResultVisual3D == steel_hand_r ||
                ResultVisual3D == jacket_hand_r || ResultVisual3D == jacket_hand_r0 || ResultVisual3D == jacket_finger_r)
            {
                Select_Organ("Hand_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (ResultVisual3D == steel_hip_l || ResultVisual3D == circle_thigh_l)
            {
                Select_Organ("Bottom_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (ResultVisual3D == stero_thigh_l || ResultVisual3D == stero_wheel_l || ResultVisual3D == steel_thigh_l || ResultVisual3D == tire_joint_l || ResultVisual3D == circle_leg1_l)
            {
                Select_Organ("Thigh_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (ResultVisual3D == stero_leg_l || ResultVisual3D == stero_ankel_l || ResultVisual3D == steel_leg_l ||
                ResultVisual3D == jacket_leg_l0 || ResultVisual3D == jacket_leg_l1 || ResultVisual3D == circle_leg2_l)
            {
                Select_Organ("Leg_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (ResultVisual3D == steel_ankel_l || ResultVisual3D == circle_foot_l)
            {
                Select_Organ("Ankel_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (ResultVisual3D == stero_foot_l || ResultVisual3D == jacket_foot_l0 || ResultVisual3D == jacket_foot_l1)
            {
                Select_Organ("Foot_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (ResultVisual3D == steel_hip_r || ResultVisual3D == circle_thigh_r)
            {
                Select_Organ("Bottom_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (ResultVisual3D == stero_thigh_r || ResultVisual3D == stero_wheel_r || ResultVisual3D == steel_thigh_r || ResultVisual3D == tire_joint_r || ResultVisual3D == circle_leg1_r)
            {
                Select_Organ("Thigh_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (ResultVisual3D == stero_leg_r || ResultVisual3D == stero_ankel_r || ResultVisual3D == steel_leg_r ||
                ResultVisual3D == jacket_leg_r0 || ResultVisual3D == jacket_leg_r1 || ResultVisual3D == circle_leg2_r)
            {
                Select_Organ("Leg_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (ResultVisual3D == steel_ankel_r || ResultVisual3D == circle_foot_r)
            {
                Select_Organ("Ankel_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (ResultVisual3D == stero_foot_r || ResultVisual3D == jacket_foot_r0 || ResultVisual3D == jacket_foot_r1)
            {
                Select_Organ("Foot_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (ResultVisual3D == jacket_breast_0 || ResultVisual3D == jacket_breast_1 || ResultVisual3D == jacket_breast_2 || ResultVisual3D == steel_bodyjoint)
            {
                Select_Organ("Breast");
                return HitTestResultBehavior.Stop;
            }
            else if (ResultVisual3D == tire2)
            {
                // tire2 and tire3 each form a part of their own, while tire0 and tire1 are grouped
                // with the right and left arm parts above.
                Select_Organ("Tire2");
                return HitTestResultBehavior.Stop;
            }
            else if (ResultVisual3D == tire3)
            {
                Select_Organ("Tire3");
                return HitTestResultBehavior.Stop;
            }
            else return HitTestResultBehavior.Continue;
        }

        /// <summary>
        /// CursorPos is a signed cursor delta. The slider picked by MovingModel moves by that
        /// amount and is clamped to its range. Most branches subtract the delta, but "HandLeft" and
        /// "UpperarmLeft" add it, so the same mouse motion moves those sliders the other way. The
        /// pairing of MovingModel names to sliders is fixed by this chain; for example "LegRight"
        /// drives RightArmSlider. A MovingModel value that matches no branch leaves every slider
        /// unchanged.
        /// </summary>
        private void MoveModel(int CursorPos)
        {
            if (MovingModel == "LegRight")
            {
                // Clamp to 0..250. With the slider at 10 and CursorPos 25, 10 - 25 = -15 falls
                // below 0, so the slider is set to 0. With CursorPos -5 the result 15 is stored as
                // is.
                double Diffpos = (double)CursorPos;
                double SliederValue = RightArmSlider.Value;
                if ((SliederValue - Diffpos) <= 250 && (SliederValue - Diffpos) >= 0)
                    RightArmSlider.Value = (SliederValue - Diffpos);
                else if ((SliederValue - Diffpos) > 250)
                    RightArmSlider.Value = 250;
                else if ((SliederValue - Diffpos) < 0)
                    RightArmSlider.Value = 0;
            }
            else if (MovingModel == "ThighRight")
            {
                double Diffpos = (double)CursorPos;
                double SliederValue = LeftArmSlider.Value;
                if ((SliederValue - Diffpos) <= 250 && (SliederValue - Diffpos) >= 0)
                    LeftArmSlider.Value = (SliederValue - Diffpos);
                else if ((SliederValue - Diffpos) > 250)
                    LeftArmSlider.Value = 250;
                else if ((SliederValue - Diffpos) < 0)
                    LeftArmSlider.Value = 0;
            }
            else if (MovingModel == "UpperarmRight")
            {
                double Diffpos = (double)CursorPos;
                double SliederValue = HeadSlider.Value;
                if ((SliederValue - Diffpos) <= 250 && (SliederValue - Diffpos) >= 0)
                    HeadSlider.Value = (SliederValue - Diffpos);
                else if ((SliederValue - Diffpos) > 250)
                    HeadSlider.Value = 250;
                else if ((SliederValue - Diffpos) < 0)
                    HeadSlider.Value = 0;
            }
            else if (MovingModel == "FootRight")
            {
                double Diffpos = (double)CursorPos;
                double SliederValue = LeftFootSlider.Value;
                if ((SliederValue - Diffpos) <= 250 && (SliederValue - Diffpos) >= 0)
                    LeftFootSlider.Value = (SliederValue - Diffpos);
                else if ((SliederValue - Diffpos) > 250)
                    LeftFootSlider.Value = 250;
                else if ((SliederValue - Diffpos) < 0)
                    LeftFootSlider.Value = 0;
            }
            else if (MovingModel == "HandLeft")
            {
                // Adding branch: with the slider at 240 and CursorPos 15, 240 + 15 = 255 is over
                // 250, so the slider is pinned at 250.
                double Diffpos = (double)CursorPos;
                double SliederValue = LeftHandSlider.Value;
                if ((SliederValue + Diffpos) <= 250 && (SliederValue + Diffpos) >= 0)
                    LeftHandSlider.Value = (SliederValue + Diffpos);
                else if ((SliederValue + Diffpos) > 250)
                    LeftHandSlider.Value = 250;
                else if ((SliederValue + Diffpos) < 0)
                    LeftHandSlider.Value = 0;
            }
            else if (MovingModel == "ThighLeft")
            {
                double Diffpos = (double)CursorPos;
                double SliederValue = LeftLegSlider.Value;
                if ((SliederValue - Diffpos) <= 250 && (SliederValue - Diffpos) >= 0)
                    LeftLegSlider.Value = (SliederValue - Diffpos);
                else if ((SliederValue - Diffpos) > 250)
                    LeftLegSlider.Value = 250;
                else if ((SliederValue - Diffpos) < 0)
                    LeftLegSlider.Value = 0;
            }
            else if (MovingModel == "ArmLeft")
            {
                double Diffpos = (double)CursorPos;
                double SliederValue = RightFootSlider.Value;
                if ((SliederValue - Diffpos) <= 250 && (SliederValue - Diffpos) >= 0)
                    RightFootSlider.Value = (SliederValue - Diffpos);
                else if ((SliederValue - Diffpos) > 250)
                    RightFootSlider.Value = 250;
                else if ((SliederValue - Diffpos) < 0)
                    RightFootSlider.Value = 0;
            }
            else if (MovingModel == "FootLeft")
            {
                double Diffpos = (double)CursorPos;
                double SliederValue = RightLegSlider.Value;
                if ((SliederValue - Diffpos) <= 250 && (SliederValue - Diffpos) >= 0)
                    RightLegSlider.Value = (SliederValue - Diffpos);
                else if ((SliederValue - Diffpos) > 250)
                    RightLegSlider.Value = 250;
                else if ((SliederValue - Diffpos) < 0)
                    RightLegSlider.Value = 0;
            }
            else if (MovingModel == "ArmRight")
            {
                double Diffpos = (double)CursorPos;
                double SliederValue = RightHandSlider.Value;
                if ((SliederValue - Diffpos) <= 250 && (SliederValue - Diffpos) >= 0)
                    RightHandSlider.Value = (SliederValue - Diffpos);
                else if ((SliederValue - Diffpos) > 250)
                    RightHandSlider.Value = 250;
                else if ((SliederValue - Diffpos) < 0)
                    RightHandSlider.Value = 0;
            }
            else if (MovingModel == "ShoulderLeft")
            {
                double Diffpos = (double)CursorPos;
                double SliederValue = RightBottomSlider.Value;
                if ((SliederValue - Diffpos) <= 250 && (SliederValue - Diffpos) >= 0)
                    RightBottomSlider.Value = (SliederValue - Diffpos);
                else if ((SliederValue - Diffpos) > 250)
                    RightBottomSlider.Value = 250;
                else if ((SliederValue - Diffpos) < 0)
                    RightBottomSlider.Value = 0;
            }
            else if (MovingModel == "AnkelRight")
            {
                double Diffpos = (double)CursorPos;
                double SliederValue = LeftBottomSlider.Value;
                if ((SliederValue - Diffpos) <= 250 && (SliederValue - Diffpos) >= 0)
                    LeftBottomSlider.Value = (SliederValue - Diffpos);
                else if ((SliederValue - Diffpos) > 250)
                    LeftBottomSlider.Value = 250;
                else if ((SliederValue - Diffpos) < 0)
                    LeftBottomSlider.Value = 0;
            }
            else if (MovingModel == "AnkelLeft")
            {
                double Diffpos = (double)CursorPos;
                double SliederValue = RightThighSlider.Value;
                if ((SliederValue - Diffpos) <= 250 && (SliederValue - Diffpos) >= 0)
                    RightThighSlider.Value = (SliederValue - Diffpos);
                else if ((SliederValue - Diffpos) > 250)
                    RightThighSlider.Value = 250;
                else if ((SliederValue - Diffpos) < 0)
                    RightThighSlider.Value = 0;
            }
            else if (MovingModel == "BottomLeft")
            {
                double Diffpos = (double)CursorPos;
                double SliederValue = LeftThighSlider.Value;
                if ((SliederValue - Diffpos) <= 250 && (SliederValue - Diffpos) >= 0)
                    LeftThighSlider.Value = (SliederValue - Diffpos);
                else if ((SliederValue - Diffpos) > 250)
                    LeftThighSlider.Value = 250;
                else if ((SliederValue - Diffpos) < 0)
                    LeftThighSlider.Value = 0;
            }
            else if (MovingModel == "ShoulderRight")
            {
                double Diffpos = (double)CursorPos;
                double SliederValue = BackArmRightSlider.Value;
                if ((SliederValue - Diffpos) <= 250 && (SliederValue - Diffpos) >= 0)
                    BackArmRightSlider.Value = (SliederValue - Diffpos);
                else if ((SliederValue - Diffpos) > 250)
                    BackArmRightSlider.Value = 250;
                else if ((SliederValue - Diffpos) < 0)
                    BackArmRightSlider.Value = 0;
            }
            else if (MovingModel == "UpperarmLeft")
            {
                // Same adding form as "HandLeft": a positive delta raises BackArmLeftSlider
                // instead of lowering it.
                double Diffpos = (double)CursorPos;
                double SliederValue = BackArmLeftSlider.Value;
                if ((SliederValue + Diffpos) <= 250 && (SliederValue + Diffpos) >= 0)
                    BackArmLeftSlider.Value = (SliederValue + Diffpos);
                else if ((SliederValue + Diffpos) > 250)
                    BackArmLeftSlider.Value = 250;
                else if ((SliederValue + Diffpos) < 0)
                    BackArmLeftSlider.Value = 0;
            }
            else if (MovingModel == "BottomRight")
            {
                double Diffpos = (double)CursorPos;
                double SliederValue = RightAnkleSlider.Value;
                if ((SliederValue - Diffpos) <= 250 && (SliederValue - Diffpos) >= 0)
                    RightAnkleSlider.Value = (SliederValue - Diffpos);
                else if ((SliederValue - Diffpos) > 250)
                    RightAnkleSlider.Value = 250;
                else if ((SliederValue - Diffpos) < 0)
                    RightAnkleSlider.Value = 0;
            }
            else if (MovingModel == "LegLeft")
            {
                double Diffpos = (double)CursorPos;
                double SliederValue = LeftAnkleSlider.Value;
                if ((SliederValue - Diffpos) <= 250 && (SliederValue - Diffpos) >= 0)
                    LeftAnkleSlider.Value = (SliederValue - Diffpos);
                else if ((SliederValue - Diffpos) > 250)
                    LeftAnkleSlider.Value = 250;
                else if ((SliederValue - Diffpos) < 0)
                    LeftAnkleSlider.Value = 0;
            }
            else if (MovingModel == "HandRight")
            {
                // The three Extra_Adaptor sliders used here follow the same 0..250 clamp as the
                // body sliders.
                double Diffpos = (double)CursorPos;
                double SliederValue = Extra_Adaptor_Slider17.Value;
                if ((SliederValue - Diffpos) <= 250 && (SliederValue - Diffpos) >= 0)
                    Extra_Adaptor_Slider17.Value = (SliederValue - Diffpos);
                else if ((SliederValue - Diffpos) > 250)
                    Extra_Adaptor_Slider17.Value = 250;
                else if ((SliederValue - Diffpos) < 0)
                    Extra_Adaptor_Slider17.Value = 0;
            }
            else if (MovingModel == "Breast")
            {
                double Diffpos = (double)CursorPos;
                double SliederValue = Extra_Adaptor_Slider18.Value;
                if ((SliederValue - Diffpos) <= 250 && (SliederValue - Diffpos) >= 0)
                    Extra_Adaptor_Slider18.Value = (SliederValue - Diffpos);
                else if ((SliederValue - Diffpos) > 250)
                    Extra_Adaptor_Slider18.Value = 250;
                else if ((SliederValue - Diffpos) < 0)
                    Extra_Adaptor_Slider18.Value = 0;
            }
            else if (MovingModel == "TireRight")
            {
                // The tire sliders are signed and clamp to -100..100. For example 90 - (-20) = 110
                // becomes 100, and -95 - 10 = -105 becomes -100.
                double Diffpos = (double)CursorPos;
                double SliederValue = Extra_Adaptor_Slider19.Value;
                if ((SliederValue - Diffpos) <= 100 && (SliederValue - Diffpos) >= -100)
                    Extra_Adaptor_Slider19.Value = (SliederValue - Diffpos);
                else if ((SliederValue - Diffpos) > 100)
                    Extra_Adaptor_Slider19.Value = 100;
                else if ((SliederValue - Diffpos) < -100)
                    Extra_Adaptor_Slider19.Value = -100;
            }
            else if (MovingModel == "TireLeft")
            {
                double Diffpos = (double)CursorPos;
                double SliederValue = Extra_Adaptor_Slider20.Value;
                if ((SliederValue - Diffpos) <= 100 && (SliederValue - Diffpos) >= -100)
                    Extra_Adaptor_Slider20.Value = (SliederValue - Diffpos);
                else if ((SliederValue - Diffpos) > 100)
                    Extra_Adaptor_Slider20.Value = 100;
                else if ((SliederValue - Diffpos) < -100)
                    Extra_Adaptor_Slider20.Value = -100;

            }
        }
        /// <summary>
        /// Background sender loop, meant to run on its own thread until Is_Conntinue is cleared. It
        /// wakes every 100 ms and sends only when a write has been requested, a port exists, the
        /// connection flag is set and stopping is false. Each send writes 27 single bytes with a 10
        /// ms pause after each one, so one frame takes at least about 270 ms on top of the poll
        /// delay.
        /// </summary>
        private static void ChangePosition()
        {
            // One-byte buffer that holds zero. It is sent in place of the real values at frame
            // indexes 21 and 22.
            byte[] bytesSent = new byte[] { 0 };
            while (Is_Conntinue)
            {
                // Polling delay; it caps how often the flags are checked and so adds up to 100 ms
                // before a requested write starts.
                Thread.Sleep(100);
                // Reads the field once into a local. Every write in this pass then uses the same
                // port object, even if another thread replaces or clears _serialPort while the
                // frame is being sent.
                SerialPort port = _serialPort;
                // All four conditions are checked together. A request made while disconnected or
                // stopping stays pending in Is_To_Write until the conditions hold.
                if (Is_To_Write && port != null && Is_Connected && !stopping)
                {
                    // The flag is cleared before sending rather than after. A new request set
                    // while this frame is in progress therefore survives and causes one more full
                    // frame on a later pass.
                    Is_To_Write = false;
                    try
                    {
                    // Adaptor_Positions must hold at least 27 bytes, since indexes 0 to 26 are
                    // read one byte at a time.
                    for (int i = 0; i < 27; i++)
                    {
                        // Indexes 21 and 22 always go out as zero, whatever Adaptor_Positions
                        // holds there.
                        if (i == 21 || i == 22)
                        {
                            port.Write(bytesSent, 0, 1);
                        }
                        else
                        {
                            // Sends the byte at index i straight from the shared array. Values
                            // changed by another thread while the frame is being sent can give a
                            // frame that mixes old and new values.
                            port.Write(Adaptor_Positions, i, 1);
                        }
                        // Spaces the bytes 10 ms apart instead of writing the frame in one call.
                        Thread.Sleep(10);
                    }
                    }
                    catch (System.Exception ex) when (ex is System.IO.IOException || ex is System.InvalidOperationException ||
                        ex is System.TimeoutException || ex is System.UnauthorizedAccessException)
                    {
                    }
                    // After each send attempt, even one cut short by a caught exception, a value
                    // of 50 in the last byte is set back to 0. This stops the same value being
                    // sent again in the next frame.
                    if (Adaptor_Positions[26] == 50)
                    {
                        Adaptor_Positions[26] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Records each child model's starting diffuse brush in Model_Brush, in child order. It
        /// must run before Reset_All_Brushes, which indexes Model_Brush by the same child position.
        /// Every child is assumed to be a ModelVisual3D holding a GeometryModel3D with a
        /// DiffuseMaterial. Calling it again appends a second set, but Reset still reads only the
        /// first Count entries.
        /// </summary>
        private void Save_All_Brushes()
        {
            int i;
            // The loop index is the link between a child and its brush entry, so inserting,
            // removing or reordering children after saving would pair brushes with the wrong
            // models.
            for (i = 0; i < RootGeometryContainer.Children.Count; i++)
            {
                ModelVisual3D Model3D = RootGeometryContainer.Children[i] as ModelVisual3D;
                GeometryModel3D GeometryModel = Model3D.Content as GeometryModel3D;
                DiffuseMaterial DefaultColor = GeometryModel.Material as DiffuseMaterial;
                // Stores the Brush reference itself. Reset later puts this same object back rather
                // than building a new brush.
                Model_Brush.Add(DefaultColor.Brush);
            }
        }

        /// <summary>
        /// Undoes any highlight by putting each model's saved brush back on its material. It then
        /// sets every part label, the adaptor labels and the speed and delay labels to one shared
        /// default foreground. HitTestDown calls it before every match, so only one part ends up
        /// highlighted at a time.
        /// </summary>
        private void Reset_All_Brushes()
        {
            int i;
            for (i = 0; i < RootGeometryContainer.Children.Count; i++)
            {
                ModelVisual3D Model3D = RootGeometryContainer.Children[i] as ModelVisual3D;
                GeometryModel3D GeometryModel = Model3D.Content as GeometryModel3D;
                DiffuseMaterial DefaultColor = GeometryModel.Material as DiffuseMaterial;
                // Replaces whatever brush the material currently has with the saved brush at the
                // same index. Model_Brush must have at least as many entries as there are
                // children.
                DefaultColor.Brush = Model_Brush[i];
            }
            // The colour string is parsed on every call, and one Brush instance is shared by all
            // the labels below.
            BrushConverter BrushSelect = new BrushConverter();
            Brush MovingColor = (Brush)BrushSelect.ConvertFromString("#FFD2CFCF");
            // The label list must stay in step with Reset_All_Textblock, which sets the same
            // labels to the same colour.
            Head_TextBlock.Foreground = MovingColor;
            RightShoulder_TextBlock.Foreground = MovingColor;
            RightUpperArm_TextBlock.Foreground = MovingColor;
            RightHand_TextBlock.Foreground = MovingColor;
            LeftShoulder_TextBlock.Foreground = MovingColor;
            LeftUpperArm_TextBlock.Foreground = MovingColor;
            LeftHand_TextBlock.Foreground = MovingColor;
            RightBottom_TextBlock.Foreground = MovingColor;
            RightThigh_TextBlock.Foreground = MovingColor;
            RightLeg_TextBlock.Foreground = MovingColor;
            RightAnkel_TextBlock.Foreground = MovingColor;
            RightFoot_TextBlock.Foreground = MovingColor;
            LeftBottom_TextBlock.Foreground = MovingColor;
            LeftThigh_TextBlock.Foreground = MovingColor;
            LeftLeg_TextBlock.Foreground = MovingColor;
            LeftAnkel_TextBlock.Foreground = MovingColor;
            LeftFoot_TextBlock.Foreground = MovingColor;
            Extra_Adaptor17.Foreground = MovingColor;
            Extra_Adaptor18.Foreground = MovingColor;
            Extra_Adaptor19.Foreground = MovingColor;
            Extra_Adaptor20.Foreground = MovingColor;
            Extra_Adaptor21.Foreground = MovingColor;
            Extra_Adaptor22.Foreground = MovingColor;
            Extra_Adaptor23.Foreground = MovingColor;
            Speed_TextBlock.Foreground = MovingColor;
            Delay_TextBlock.Foreground = MovingColor;
        }

        /// <summary>
        /// Resets only the label colours, to the same default used in Reset_All_Brushes, and leaves
        /// the 3D model brushes alone. It suits callers that change label highlighting without
        /// touching the model selection.
        /// </summary>
        private void Reset_All_Textblock()
        {
            BrushConverter BrushSelect = new BrushConverter();
            Brush MovingColor = (Brush)BrushSelect.ConvertFromString("#FFD2CFCF");
            Head_TextBlock.Foreground = MovingColor;
            RightShoulder_TextBlock.Foreground = MovingColor;
            RightUpperArm_TextBlock.Foreground = MovingColor;
            RightHand_TextBlock.Foreground = MovingColor;
            LeftShoulder_TextBlock.Foreground = MovingColor;
            LeftUpperArm_TextBlock.Foreground = MovingColor;
            LeftHand_TextBlock.Foreground = MovingColor;
            RightBottom_TextBlock.Foreground = MovingColor;
            RightThigh_TextBlock.Foreground = MovingColor;
            RightLeg_TextBlock.Foreground = MovingColor;
            RightAnkel_TextBlock.Foreground = MovingColor;
            RightFoot_TextBlock.Foreground = MovingColor;
            LeftBottom_TextBlock.Foreground = MovingColor;
            LeftThigh_TextBlock.Foreground = MovingColor;
            LeftLeg_TextBlock.Foreground = MovingColor;
            LeftAnkel_TextBlock.Foreground = MovingColor;
            LeftFoot_TextBlock.Foreground = MovingColor;
            Extra_Adaptor17.Foreground = MovingColor;
            Extra_Adaptor18.Foreground = MovingColor;
            Extra_Adaptor19.Foreground = MovingColor;
            Extra_Adaptor20.Foreground = MovingColor;
            Extra_Adaptor21.Foreground = MovingColor;
            Extra_Adaptor22.Foreground = MovingColor;
            Extra_Adaptor23.Foreground = MovingColor;
            Speed_TextBlock.Foreground = MovingColor;
            Delay_TextBlock.Foreground = MovingColor;

        }
    }
}
