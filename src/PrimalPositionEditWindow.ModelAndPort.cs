/*
 * Lets the user pick and drag parts of a 3D robot model, and sends joint positions over a serial
 * port. A mouse hit test lands in HitTestDown, which first restores every part's saved brush and
 * then maps the struck visual to a part name for Select_Organ. MoveModel turns a cursor delta into
 * a clamped change of the slider that goes with the part named in MovingModel. Save_All_Brushes
 * must run before Reset_All_Brushes, because the reset reads the saved brushes by child index.
 * ChangePosition is a static polling loop that sends the 27 bytes of Adaptor_Positions whenever
 * Is_To_Write is set and the port is open and connected.
 */
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Threading;
using System.Windows.Resources;

namespace WPFRobotX
{
    public partial class PrimalPositionEditWindow : System.Windows.Window
    {
        /// <summary>
        /// Result callback for a 3D hit test. Each reported hit first restores all model brushes.
        /// The struck visual is then compared by reference with the part visuals, and several
        /// meshes can map to one part.
        /// </summary>
        HitTestResultBehavior HitTestDown(HitTestResult result)
        {
            // Only mesh hits carry a VisualHit that can equal one of the part visuals tested in
            // the chain below.
            RayMeshGeometry3DHitTestResult meshResult = result as RayMeshGeometry3DHitTestResult;
            ModelVisual3D visual_hit = meshResult.VisualHit as ModelVisual3D;
            // Runs before any matching, so an earlier highlight is cleared even when this hit
            // matches no part and the test goes on to the next hit.
            Reset_All_Brushes();
            // Each branch groups every mesh that selects one part; here both the stero and steel
            // shoulder meshes give Shoulder_Left.
            if (visual_hit == this.stero_shoulder_l || visual_hit == this.steel_shoulder_l1)//选中肩膀2
            {
                Select_Organ("Shoulder_Left");
                // Stop ends the hit test at the first matched part, so meshes behind it along the
                // ray are not reported.
                return HitTestResultBehavior.Stop;
            }
            else if (visual_hit == this.steel_shoulder_l2 || visual_hit == this.circle_t_l || visual_hit == this.circle_shoulder1_l || visual_hit == this.tire1)
            {
                Select_Organ("Arm_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_hit == this.steel_uarm_l || visual_hit == this.stero_arm_l)
            {
                Select_Organ("Upperarm_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_hit == this.circle_arm_l || visual_hit == this.stero_hand_l || visual_hit == this.steel_hand_l || visual_hit == this.jacket_hand_l || visual_hit == this.jacket_hand_l0 || visual_hit == this.jacket_finger_l)
            {
                Select_Organ("Hand_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_hit == this.stero_shoulder_r || visual_hit == this.steel_shoulder_r1)//选中肩膀6
            {
                Select_Organ("Shoulder_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_hit == this.steel_shoulder_r2 || visual_hit == this.circle_t_r || visual_hit == this.circle_shoulder1_r || visual_hit == this.tire0)
            {
                Select_Organ("Arm_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_hit == this.steel_uarm_r || visual_hit == this.stero_arm_r)
            {
                Select_Organ("Upperarm_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_hit == this.circle_arm_r || visual_hit == this.stero_hand_r || visual_hit == this.steel_hand_r || visual_hit == this.jacket_hand_r || visual_hit == this.jacket_hand_r0 || visual_hit == this.jacket_finger_r)
            {
                Select_Organ("Hand_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_hit == this.steel_hip_l || visual_hit == this.circle_thigh_l)//选中腰4
            {
                Select_Organ("Bottom_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_hit == this.stero_thigh_l || visual_hit == this.stero_wheel_l || visual_hit == this.steel_thigh_l || visual_hit == this.tire_joint_l || visual_hit == this.circle_leg1_l)
            {
                Select_Organ("Thigh_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_hit == this.stero_leg_l || visual_hit == this.stero_ankel_l || visual_hit == this.steel_leg_l || visual_hit == this.jacket_leg_l0 || visual_hit == this.jacket_leg_l1 || visual_hit == this.circle_leg2_l)
            {
                Select_Organ("Leg_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_hit == this.steel_ankel_l || visual_hit == this.circle_foot_l)
            {
                Select_Organ("Ankel_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_hit == this.stero_foot_l || visual_hit == this.jacket_foot_l0 || visual_hit == this.jacket_foot_l1)
            {
                Select_Organ("Foot_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_hit == this.steel_hip_r || visual_hit == this.circle_thigh_r)//选中腰8
            {
                Select_Organ("Bottom_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_hit == this.stero_thigh_r || visual_hit == this.stero_wheel_r || visual_hit == this.steel_thigh_r || visual_hit == this.tire_joint_r || visual_hit == this.circle_leg1_r)
            {
                Select_Organ("Thigh_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_hit == this.stero_leg_r || visual_hit == this.stero_ankel_r || visual_hit == this.steel_leg_r || visual_hit == this.jacket_leg_r0 || visual_hit == this.jacket_leg_r1 || visual_hit == this.circle_leg2_r)
            {
                Select_Organ("Leg_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_hit == this.steel_ankel_r || visual_hit == this.circle_foot_r)
            {
                Select_Organ("Ankel_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_hit == this.stero_foot_r || visual_hit == this.jacket_foot_r0 || visual_hit == this.jacket_foot_r1)
            {
                Select_Organ("Foot_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_hit == this.jacket_breast_0 || visual_hit == this.jacket_breast_1 || visual_hit == this.jacket_breast_2 || visual_hit == this.steel_bodyjoint)
            {
                Select_Organ("Breast");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_hit == this.tire2)
            {
                Select_Organ("Tire2");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_hit == this.tire3)
            {
                Select_Organ("Tire3");
                return HitTestResultBehavior.Stop;
            }

            // Continue asks for the next hit along the ray, so a click on an unlisted mesh can
            // still select a listed part behind it. Brushes were already reset above for this hit.
            return HitTestResultBehavior.Continue;
        }

        /// <summary>
        /// Applies a cursor movement to the slider chosen by MovingModel. Most branches subtract
        /// CursorPos from the slider value and clamp the result into 0..250, so CursorPos is a
        /// delta, not a position. For example, a value of 100 with CursorPos 30 gives 70, and with
        /// CursorPos 120 it gives -20, which is clamped to 0. The slider each name drives is set
        /// only in this chain (LegRight drives RightArmSlider, for instance), so look it up here.
        /// An unmatched MovingModel leaves every slider unchanged.
        /// </summary>
        void MoveModel(int CursorPos)
        {
            double detPos;
            double currentPos;
            double max_value;
            // Ordinal string equality, so the value stored in MovingModel must match these names
            // exactly in spelling and case.
            if (MovingModel == "LegRight")
            {
                detPos = CursorPos;
                currentPos = RightArmSlider.Value;
                max_value = 250;
                // Inside the range the difference is used as is. Above max_value it is pinned to
                // 250, and below 0 it is pinned to 0.
                if ((((currentPos - detPos) <= max_value) && (currentPos - detPos) >= 0))
                    RightArmSlider.Value = currentPos - detPos;
                else if ((currentPos - detPos) > max_value)
                    RightArmSlider.Value = max_value;
                else if ((currentPos - detPos) < 0)
                    RightArmSlider.Value = 0;
            }
            else if (MovingModel == "ThighRight")
            {
                detPos = CursorPos;
                currentPos = LeftArmSlider.Value;
                max_value = 250;
                if ((((currentPos - detPos) <= max_value) && (currentPos - detPos) >= 0))
                    LeftArmSlider.Value = currentPos - detPos;
                else if ((currentPos - detPos) > max_value)
                    LeftArmSlider.Value = max_value;
                else if ((currentPos - detPos) < 0)
                    LeftArmSlider.Value = 0;
            }
            else if (MovingModel == "UpperarmRight")
            {
                detPos = CursorPos;
                currentPos = HeadSlider.Value;
                max_value = 250;
                if ((((currentPos - detPos) <= max_value) && (currentPos - detPos) >= 0))
                    HeadSlider.Value = currentPos - detPos;
                else if ((currentPos - detPos) > max_value)
                    HeadSlider.Value = max_value;
                else if ((currentPos - detPos) < 0)
                    HeadSlider.Value = 0;
            }
            else if (MovingModel == "FootRight")
            {
                detPos = CursorPos;
                currentPos = LeftFootSlider.Value;
                max_value = 250;
                if ((((currentPos - detPos) <= max_value) && (currentPos - detPos) >= 0))
                    LeftFootSlider.Value = currentPos - detPos;
                else if ((currentPos - detPos) > max_value)
                    LeftFootSlider.Value = max_value;
                else if ((currentPos - detPos) < 0)
                    LeftFootSlider.Value = 0;
            }
            else if (MovingModel == "HandLeft")
            {
                detPos = CursorPos;
                currentPos = LeftHandSlider.Value;
                max_value = 250;
                // This branch adds instead of subtracting, so the same cursor movement drives
                // LeftHandSlider the opposite way. For example, 240 plus 30 is 270, which is
                // clamped to 250.
                if ((((currentPos + detPos) <= max_value) && (currentPos + detPos) >= 0))
                    LeftHandSlider.Value = currentPos + detPos;
                else if ((currentPos + detPos) > max_value)
                    LeftHandSlider.Value = max_value;
                else if ((currentPos + detPos) < 0)
                    LeftHandSlider.Value = 0;
            }
            else if (MovingModel == "ThighLeft")
            {
                detPos = CursorPos;
                currentPos = LeftLegSlider.Value;
                max_value = 250;
                if ((((currentPos - detPos) <= max_value) && (currentPos - detPos) >= 0))
                    LeftLegSlider.Value = currentPos - detPos;
                else if ((currentPos - detPos) > max_value)
                    LeftLegSlider.Value = max_value;
                else if ((currentPos - detPos) < 0)
                    LeftLegSlider.Value = 0;
            }
            else if (MovingModel == "ArmLeft")
            {
                detPos = CursorPos;
                currentPos = RightFootSlider.Value;
                max_value = 250;
                if ((((currentPos - detPos) <= max_value) && (currentPos - detPos) >= 0))
                    RightFootSlider.Value = currentPos - detPos;
                else if ((currentPos - detPos) > max_value)
                    RightFootSlider.Value = max_value;
                else if ((currentPos - detPos) < 0)
                    RightFootSlider.Value = 0;
            }
            else if (MovingModel == "FootLeft")
            {
                detPos = CursorPos;
                currentPos = RightLegSlider.Value;
                max_value = 250;
                if ((((currentPos - detPos) <= max_value) && (currentPos - detPos) >= 0))
                    RightLegSlider.Value = currentPos - detPos;
                else if ((currentPos - detPos) > max_value)
                    RightLegSlider.Value = max_value;
                else if ((currentPos - detPos) < 0)
                    RightLegSlider.Value = 0;
            }
            else if (MovingModel == "ArmRight")
            {
                detPos = CursorPos;
                currentPos = RightHandSlider.Value;
                max_value = 250;
                if ((((currentPos - detPos) <= max_value) && (currentPos - detPos) >= 0))
                    RightHandSlider.Value = currentPos - detPos;
                else if ((currentPos - detPos) > max_value)
                    RightHandSlider.Value = max_value;
                else if ((currentPos - detPos) < 0)
                    RightHandSlider.Value = 0;
            }
            else if (MovingModel == "ShoulderLeft")
            {
                detPos = CursorPos;
                currentPos = RightBottomSlider.Value;
                max_value = 250;
                if ((((currentPos - detPos) <= max_value) && (currentPos - detPos) >= 0))
                    RightBottomSlider.Value = currentPos - detPos;
                else if ((currentPos - detPos) > max_value)
                    RightBottomSlider.Value = max_value;
                else if ((currentPos - detPos) < 0)
                    RightBottomSlider.Value = 0;
            }
            else if (MovingModel == "AnkelRight")
            {
                detPos = CursorPos;
                currentPos = LeftBottomSlider.Value;
                max_value = 250;
                if ((((currentPos - detPos) <= max_value) && (currentPos - detPos) >= 0))
                    LeftBottomSlider.Value = currentPos - detPos;
                else if ((currentPos - detPos) > max_value)
                    LeftBottomSlider.Value = max_value;
                else if ((currentPos - detPos) < 0)
                    LeftBottomSlider.Value = 0;
            }
            else if (MovingModel == "AnkelLeft")
            {
                detPos = CursorPos;
                currentPos = RightThighSlider.Value;
                max_value = 250;
                if ((((currentPos - detPos) <= max_value) && (currentPos - detPos) >= 0))
                    RightThighSlider.Value = currentPos - detPos;
                else if ((currentPos - detPos) > max_value)
                    RightThighSlider.Value = max_value;
                else if ((currentPos - detPos) < 0)
                    RightThighSlider.Value = 0;
            }
            else if (MovingModel == "BottomLeft")
            {
                detPos = CursorPos;
                currentPos = LeftThighSlider.Value;
                max_value = 250;
                if ((((currentPos - detPos) <= max_value) && (currentPos - detPos) >= 0))
                    LeftThighSlider.Value = currentPos - detPos;
                else if ((currentPos - detPos) > max_value)
                    LeftThighSlider.Value = max_value;
                else if ((currentPos - detPos) < 0)
                    LeftThighSlider.Value = 0;
            }
            else if (MovingModel == "ShoulderRight")
            {
                detPos = CursorPos;
                currentPos = BackArmRightSlider.Value;
                max_value = 250;
                if ((((currentPos - detPos) <= max_value) && (currentPos - detPos) >= 0))
                    BackArmRightSlider.Value = currentPos - detPos;
                else if ((currentPos - detPos) > max_value)
                    BackArmRightSlider.Value = max_value;
                else if ((currentPos - detPos) < 0)
                    BackArmRightSlider.Value = 0;
            }
            else if (MovingModel == "UpperarmLeft")
            {
                detPos = CursorPos;
                currentPos = BackArmLeftSlider.Value;
                max_value = 250;
                // Also additive, like HandLeft. A value of 10 with CursorPos -25 gives -15, which
                // is clamped to 0.
                if ((((currentPos + detPos) <= max_value) && (currentPos + detPos) >= 0))
                    BackArmLeftSlider.Value = currentPos + detPos;
                else if ((currentPos + detPos) > max_value)
                    BackArmLeftSlider.Value = max_value;
                else if ((currentPos + detPos) < 0)
                    BackArmLeftSlider.Value = 0;
            }
            else if (MovingModel == "BottomRight")
            {
                detPos = CursorPos;
                currentPos = RightAnkleSlider.Value;
                max_value = 250;
                if ((((currentPos - detPos) <= max_value) && (currentPos - detPos) >= 0))
                    RightAnkleSlider.Value = currentPos - detPos;
                else if ((currentPos - detPos) > max_value)
                    RightAnkleSlider.Value = max_value;
                else if ((currentPos - detPos) < 0)
                    RightAnkleSlider.Value = 0;
            }
            else if (MovingModel == "LegLeft")
            {
                detPos = CursorPos;
                currentPos = LeftAnkleSlider.Value;
                max_value = 250;
                if ((((currentPos - detPos) <= max_value) && (currentPos - detPos) >= 0))
                    LeftAnkleSlider.Value = currentPos - detPos;
                else if ((currentPos - detPos) > max_value)
                    LeftAnkleSlider.Value = max_value;
                else if ((currentPos - detPos) < 0)
                    LeftAnkleSlider.Value = 0;
            }
            else if (MovingModel == "HandRight")
            {
                detPos = CursorPos;
                currentPos = Extra_Adaptor_Slider17.Value;
                max_value = 250;
                if ((((currentPos - detPos) <= max_value) && (currentPos - detPos) >= 0))
                    Extra_Adaptor_Slider17.Value = currentPos - detPos;
                else if ((currentPos - detPos) > max_value)
                    Extra_Adaptor_Slider17.Value = max_value;
                else if ((currentPos - detPos) < 0)
                    Extra_Adaptor_Slider17.Value = 0;
            }
            else if (MovingModel == "Breast")
            {
                detPos = CursorPos;
                currentPos = Extra_Adaptor_Slider18.Value;
                max_value = 250;
                if ((((currentPos - detPos) <= max_value) && (currentPos - detPos) >= 0))
                    Extra_Adaptor_Slider18.Value = currentPos - detPos;
                else if ((currentPos - detPos) > max_value)
                    Extra_Adaptor_Slider18.Value = max_value;
                else if ((currentPos - detPos) < 0)
                    Extra_Adaptor_Slider18.Value = 0;
            }
            else if (MovingModel == "TireRight")
            {
                detPos = CursorPos;
                currentPos = Extra_Adaptor_Slider19.Value;
                // Both tire sliders use a symmetric range of -100..100 instead of 0..250.
                max_value = 100;
                // The lower bound here is -max_value. For example, a value of -90 with CursorPos
                // 20 gives -110, which is clamped to -100.
                if ((((currentPos - detPos) <= max_value) && (currentPos - detPos) >= -max_value))
                    Extra_Adaptor_Slider19.Value = currentPos - detPos;
                else if ((currentPos - detPos) > max_value)
                    Extra_Adaptor_Slider19.Value = max_value;
                else if ((currentPos - detPos) < -max_value)
                    Extra_Adaptor_Slider19.Value = -max_value;
            }
            else if (MovingModel == "TireLeft")
            {
                detPos = CursorPos;
                currentPos = Extra_Adaptor_Slider20.Value;
                max_value = 100;
                if ((((currentPos - detPos) <= max_value) && (currentPos - detPos) >= -max_value))
                    Extra_Adaptor_Slider20.Value = currentPos - detPos;
                else if ((currentPos - detPos) > max_value)
                    Extra_Adaptor_Slider20.Value = max_value;
                else if ((currentPos - detPos) < -max_value)
                    Extra_Adaptor_Slider20.Value = -max_value;
            }
        }

        /// <summary>
        /// Gives every part label and extra adaptor label the same foreground brush, undoing any
        /// per-label colour set elsewhere.
        /// </summary>
        void Reset_All_Textblock()
        {
            // The hex string is parsed into a brush once per call, and that one brush object is
            // shared by all the labels below.
            BrushConverter brushConverter = new BrushConverter();
            Brush brush = (Brush)brushConverter.ConvertFromString("#FFD2CFCF");
            //部位标签
            Head_TextBlock.Foreground = brush;
            RightShoulder_TextBlock.Foreground = brush;
            RightUpperArm_TextBlock.Foreground = brush;
            RightHand_TextBlock.Foreground = brush;
            LeftShoulder_TextBlock.Foreground = brush;
            LeftUpperArm_TextBlock.Foreground = brush;
            LeftHand_TextBlock.Foreground = brush;
            RightBottom_TextBlock.Foreground = brush;
            RightThigh_TextBlock.Foreground = brush;
            RightLeg_TextBlock.Foreground = brush;
            RightAnkel_TextBlock.Foreground = brush;
            RightFoot_TextBlock.Foreground = brush;
            LeftBottom_TextBlock.Foreground = brush;
            LeftThigh_TextBlock.Foreground = brush;
            LeftLeg_TextBlock.Foreground = brush;
            LeftAnkel_TextBlock.Foreground = brush;
            LeftFoot_TextBlock.Foreground = brush;
            Extra_Adaptor17.Foreground = brush;
            Extra_Adaptor18.Foreground = brush;
            Extra_Adaptor19.Foreground = brush;
            Extra_Adaptor20.Foreground = brush;
            Extra_Adaptor21.Foreground = brush;
            Extra_Adaptor22.Foreground = brush;
            Extra_Adaptor23.Foreground = brush;

        }

        /// <summary>
        /// Polls every 100 ms while Is_Conntinue is true. When a write is requested and the port is
        /// open and connected, it sends Adaptor_Positions one byte at a time. It does not return
        /// while Is_Conntinue stays true, so it blocks whichever thread calls it.
        /// </summary>
        static void ChangePosition()
        {
            while (Is_Conntinue)
            {
                // The sleep at the top sets the poll rate, so a request waits up to about 100 ms
                // before sending starts.
                Thread.Sleep(100);
                // If the port closes between this check and a write, the catch below absorbs the
                // resulting exception from Write.
                if ((Is_To_Write) && (_serialPort.IsOpen) && (Is_Connected))
                {
                    // The flag is cleared before sending. A request made while bytes are going out
                    // sets it again and is sent on the next pass. A send cut short by an exception
                    // is not repeated unless it is requested again.
                    Is_To_Write = false;

                    try
                    {
                    // Sends indices 0 to 26 of Adaptor_Positions, so that buffer needs at least 27
                    // bytes. With the 10 ms gaps, a full frame takes about 270 ms plus write time.
                    for (int count = 0; count < 27; count++)
                    {
                        // Write(buffer, offset, count) sends the single byte at offset count, one
                        // call per byte.
                        _serialPort.Write(Adaptor_Positions, count, 1);
                        Thread.Sleep(10);
                    }
                    }
                    catch (System.Exception ex) when (ex is System.IO.IOException || ex is System.InvalidOperationException ||
                        ex is System.TimeoutException || ex is System.UnauthorizedAccessException)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Records the current diffuse brush of each child of RootGeometryContainer in child order,
        /// and Reset_All_Brushes later reads them back by the same index. Each child must be a
        /// ModelVisual3D whose content is a GeometryModel3D with a DiffuseMaterial, or the casts
        /// throw.
        /// </summary>
        void Save_All_Brushes()
        {
            for (int i = 0; i < RootGeometryContainer.Children.Count; i++)
            {
                ModelVisual3D visual_hit = (ModelVisual3D)this.RootGeometryContainer.Children[i];
                GeometryModel3D geo_hit = (GeometryModel3D)visual_hit.Content;
                DiffuseMaterial diffuse_hit = (DiffuseMaterial)geo_hit.Material;
                // Appends without clearing, so a second call adds another set after the first.
                // Reset_All_Brushes reads indices from 0, so the earliest saved set is the one
                // restored.
                Model_Brush.Add(diffuse_hit.Brush);
            }
        }

        /// <summary>
        /// Puts the saved brushes back on every child of RootGeometryContainer, undoing any
        /// highlight that replaced a material's Brush. It needs Save_All_Brushes to have run over
        /// the same children in the same order, and fewer saved entries than children makes the
        /// index lookup fail.
        /// </summary>
        void Reset_All_Brushes()
        {
            for (int i = 0; i < RootGeometryContainer.Children.Count; i++)
            {
                ModelVisual3D visual_hit = (ModelVisual3D)this.RootGeometryContainer.Children[i];
                GeometryModel3D geo_hit = (GeometryModel3D)visual_hit.Content;
                DiffuseMaterial diffuse_hit = (DiffuseMaterial)geo_hit.Material;
                // Assigns the saved brush object itself. This restores the look only when
                // highlighting replaced the Brush, not when it changed the saved brush object in
                // place.
                diffuse_hit.Brush = Model_Brush[i];

            }
        }
    }
}
