/*
 * Part of the window class that links the 3D robot model, the on-screen sliders and a serial port.
 * A mouse hit on a mesh goes through HitTestDown, which restores every mesh's saved colour and
 * then calls Select_Organ with the part name for that mesh. Mouse drags go through MoveModel,
 * which turns the drag distance into a clamped change of the one slider paired with the current
 * MovingModel label. Save_All_Brushes must run once before Reset_All_Brushes, because the reset
 * reads Model_Brush by the child's position in RootGeometryContainer. ChangePosition is a static
 * polling loop, meant for its own thread, that sends Adaptor_Positions over _serialPort one byte
 * at a time whenever Is_To_Write is raised.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Media.Animation;
using System.Threading;
using System.IO.Ports;

namespace WPFRobotX
{
    public partial class PrimalJeepPositionEditWindow : Window
    {
        /// <summary>
        /// This method handles the event when the mouse click on 3D model
        /// </summary>
        /// <param name="result">hit test result, indicating what the user wants to click</param>
        private HitTestResultBehavior HitTestDown(HitTestResult result)
        {
            // VisualHit on a mesh hit is the visual that owns the hit mesh, and it is compared
            // below by reference against the named visuals of the window.
            RayMeshGeometry3DHitTestResult MeshResult = result as RayMeshGeometry3DHitTestResult;
            ModelVisual3D VisualModel = MeshResult.VisualHit as ModelVisual3D;
            // Colours are restored before any match is tried, so the previous highlight is cleared
            // even when this hit matches no part and the method returns Continue.
            Reset_All_Brushes();
            // Several separate mesh pieces map to one part name, and each branch returns Stop so
            // no further hit results are delivered once a part has been chosen.
            if (VisualModel == stero_shoulder_l || VisualModel == steel_shoulder_l1)
            {
                Select_Organ("Shoulder_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (VisualModel == steel_shoulder_l2 || VisualModel == circle_t_l || VisualModel == circle_shoulder1_l || VisualModel == tire1)
            {
                Select_Organ("Arm_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (VisualModel == steel_uarm_l || VisualModel == stero_arm_l)
            {
                Select_Organ("Upperarm_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (VisualModel == circle_arm_l || VisualModel == stero_hand_l || VisualModel == steel_hand_l || VisualModel == jacket_hand_l || VisualModel == jacket_hand_l0 || VisualModel == jacket_finger_l )
            {
                Select_Organ("Hand_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (VisualModel == stero_shoulder_r || VisualModel == steel_shoulder_r1)
            {
                Select_Organ("Shoulder_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (VisualModel == steel_shoulder_r2 || VisualModel == circle_t_r || VisualModel == circle_shoulder1_r || VisualModel == tire0)
            {
                Select_Organ("Arm_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (VisualModel == steel_uarm_r || VisualModel == stero_arm_r)
            {
                Select_Organ("Upperarm_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (VisualModel == circle_arm_r || VisualModel == stero_hand_r || VisualModel == steel_hand_r || VisualModel == jacket_hand_r || VisualModel == jacket_hand_r0 || VisualModel == jacket_finger_r)
            {
                Select_Organ("Hand_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (VisualModel == steel_hip_l || VisualModel == circle_thigh_l)
            {
                Select_Organ("Bottom_Left");
                return HitTestResultBehavior.Stop;

            }
            else if (VisualModel == stero_thigh_l || VisualModel == stero_wheel_l || VisualModel == steel_thigh_l || VisualModel == tire_joint_l || VisualModel == circle_leg1_l)
            {
                Select_Organ("Thigh_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (VisualModel == stero_leg_l || VisualModel == stero_ankel_l || VisualModel == steel_leg_l || VisualModel == jacket_leg_l0 || VisualModel == jacket_leg_l1 || VisualModel == circle_leg2_l)
            {
                Select_Organ("Leg_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (VisualModel == steel_ankel_l || VisualModel == circle_foot_l)
            {
                Select_Organ("Ankel_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (VisualModel == stero_foot_l || VisualModel == jacket_foot_l0 || VisualModel == jacket_foot_l1)
            {
                Select_Organ("Foot_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (VisualModel == steel_hip_r || VisualModel == circle_thigh_r)
            {
                Select_Organ("Bottom_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (VisualModel == stero_thigh_r || VisualModel == stero_wheel_r || VisualModel == steel_thigh_r || VisualModel == tire_joint_r || VisualModel == circle_leg1_r)
            {
                Select_Organ("Thigh_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (VisualModel == stero_leg_r || VisualModel == stero_ankel_r || VisualModel == steel_leg_r || VisualModel == jacket_leg_r0 || VisualModel == jacket_leg_r1 || VisualModel == circle_leg2_r)
            {
                Select_Organ("Leg_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (VisualModel == steel_ankel_r || VisualModel == circle_foot_r)
            {
                Select_Organ("Ankel_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (VisualModel == stero_foot_r || VisualModel == jacket_foot_r0 || VisualModel == jacket_foot_r1)
            {
                Select_Organ("Foot_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (VisualModel == jacket_breast_0 || VisualModel == jacket_breast_1 || VisualModel == jacket_breast_2 || VisualModel == steel_bodyjoint)
            {
                Select_Organ("Breast");
                return HitTestResultBehavior.Stop;
            }
            else if (VisualModel == tire2)
            {
                Select_Organ("Tire2");
                return HitTestResultBehavior.Stop;
            }
            else if (VisualModel == tire3)
            {
                Select_Organ("Tire3");
                return HitTestResultBehavior.Stop;
            }
            // Continue lets the hit test go on to the next visual the ray passes through, so a
            // click on an unlisted piece can still select a listed piece behind it.
            return HitTestResultBehavior.Continue;
        }

        /// <summary>
        /// This method handles the event when the mouse slides on 3D model.
        /// That's to say, this method moves the 3D model
        /// </summary>
        /// <param name="CursorPos">the mouse movement, subtracted from (or for some joints added to) the selected slider's value</param>
        private void MoveModel(int CursorPos)
        {
            // MovingModel labels here have no underscore ("LegRight"), unlike the names passed to
            // Select_Organ ("Leg_Right"). The pairing of each label to a slider is set only by
            // these branches and does not follow the names, e.g. "LegRight" drives RightArmSlider.
            // A label that matches no branch leaves every slider unchanged.
            if (MovingModel == "LegRight")
            {
                // The int drag distance is widened to double so it can be combined with
                // Slider.Value without a cast on each use.
                double val_change = CursorPos;
                double Origin_val = RightArmSlider.Value;
                // The first test covers a result already inside 0..250. The two else-ifs clamp
                // overshoots. For example, a value of 240 with CursorPos -20 gives 260 and is set
                // to 250. A value of 5 with CursorPos 10 gives -5 and is set to 0.
                if (Origin_val - val_change <= 250 && Origin_val - val_change >= 0)
                {
                    RightArmSlider.Value = Origin_val - val_change;
                }
                else if (Origin_val - val_change > 250)
                {
                    RightArmSlider.Value = 250;
                }
                else if (Origin_val - val_change < 0)
                {
                    RightArmSlider.Value = 0;
                }
            }
            else if (MovingModel == "ThighRight")
            {
                double val_change = CursorPos;
                double Origin_val = LeftArmSlider.Value;
                if (Origin_val - val_change <= 250 && Origin_val - val_change >= 0)
                {
                    LeftArmSlider.Value = Origin_val - val_change;
                }
                else if (Origin_val - val_change > 250)
                {
                    LeftArmSlider.Value = 250;
                }
                else if (Origin_val - val_change < 0)
                {
                    LeftArmSlider.Value = 0;
                }
            }
            else if (MovingModel == "UpperarmRight")
            {
                double val_change = CursorPos;
                double Origin_val = HeadSlider.Value;
                if (Origin_val - val_change <= 250 && Origin_val - val_change >= 0)
                {
                    HeadSlider.Value = Origin_val - val_change;
                }
                else if (Origin_val - val_change > 250)
                {
                    HeadSlider.Value = 250;
                }
                else if (Origin_val - val_change < 0)
                {
                    HeadSlider.Value = 0;
                }
            }
            else if (MovingModel == "FootRight")
            {
                double val_change = CursorPos;
                double Origin_val = LeftFootSlider.Value;
                if (Origin_val - val_change <= 250 && Origin_val - val_change >= 0)
                {
                    LeftFootSlider.Value = Origin_val - val_change;
                }
                else if (Origin_val - val_change > 250)
                {
                    LeftFootSlider.Value = 250;
                }
                else if (Origin_val - val_change < 0)
                {
                    LeftFootSlider.Value = 0;
                }
            }
            else if (MovingModel == "HandLeft")
            {
                // HandLeft adds the drag instead of subtracting it, so the same mouse motion turns
                // this joint the other way: 100 with CursorPos 20 gives 120, where a subtracting
                // branch would give 80.
                double val_change = CursorPos;
                double Origin_val = LeftHandSlider.Value;
                if (Origin_val + val_change <= 250 && Origin_val + val_change >= 0)
                {
                    LeftHandSlider.Value = Origin_val + val_change;
                }
                else if (Origin_val + val_change > 250)
                {
                    LeftHandSlider.Value = 250;
                }
                else if (Origin_val + val_change < 0)
                {
                    LeftHandSlider.Value = 0;
                }
            }
            else if (MovingModel == "ThighLeft")
            {
                // Same subtract-and-clamp pattern, with ThighLeft driving LeftLegSlider.
                double val_change = CursorPos;
                double Origin_val = LeftLegSlider.Value;
                if (Origin_val - val_change <= 250 && Origin_val - val_change >= 0)
                {
                    LeftLegSlider.Value = Origin_val - val_change;
                }
                else if (Origin_val - val_change > 250)
                {
                    LeftLegSlider.Value = 250;
                }
                else if (Origin_val - val_change < 0)
                {
                    LeftLegSlider.Value = 0;
                }
            }
            else if (MovingModel == "ArmLeft")
            {
                // ArmLeft drives RightFootSlider, another pairing that is not by name.
                double val_change = CursorPos;
                double Origin_val = RightFootSlider.Value;
                if (Origin_val - val_change <= 250 && Origin_val - val_change >= 0)
                {
                    RightFootSlider.Value = Origin_val - val_change;
                }
                else if (Origin_val - val_change > 250)
                {
                    RightFootSlider.Value = 250;
                }
                else if (Origin_val - val_change < 0)
                {
                    RightFootSlider.Value = 0;
                }
            }
            else if (MovingModel == "FootLeft")
            {
                double val_change = CursorPos;
                double Origin_val = RightLegSlider.Value;
                if (Origin_val - val_change <= 250 && Origin_val - val_change >= 0)
                {
                    RightLegSlider.Value = Origin_val - val_change;
                }
                else if (Origin_val - val_change > 250)
                {
                    RightLegSlider.Value = 250;
                }
                else if (Origin_val - val_change < 0)
                {
                    RightLegSlider.Value = 0;
                }
            }
            else if (MovingModel == "ArmRight")
            {
                double val_change = CursorPos;
                double Origin_val = RightHandSlider.Value;
                if (Origin_val - val_change <= 250 && Origin_val - val_change >= 0)
                {
                    RightHandSlider.Value = Origin_val - val_change;
                }
                else if (Origin_val - val_change > 250)
                {
                    RightHandSlider.Value = 250;
                }
                else if (Origin_val - val_change < 0)
                {
                    RightHandSlider.Value = 0;
                }
            }
            else if (MovingModel == "ShoulderLeft")
            {
                // ShoulderLeft drives RightBottomSlider, with the same 0..250 clamp.
                double val_change = CursorPos;
                double Origin_val = RightBottomSlider.Value;
                if (Origin_val - val_change <= 250 && Origin_val - val_change >= 0)
                {
                    RightBottomSlider.Value = Origin_val - val_change;
                }
                else if (Origin_val - val_change > 250)
                {
                    RightBottomSlider.Value = 250;
                }
                else if (Origin_val - val_change < 0)
                {
                    RightBottomSlider.Value = 0;
                }
            }
            else if (MovingModel == "AnkelRight")
            {
                double val_change = CursorPos;
                double Origin_val = LeftBottomSlider.Value;
                if (Origin_val - val_change <= 250 && Origin_val - val_change >= 0)
                {
                    LeftBottomSlider.Value = Origin_val - val_change;
                }
                else if (Origin_val - val_change > 250)
                {
                    LeftBottomSlider.Value = 250;
                }
                else if (Origin_val - val_change < 0)
                {
                    LeftBottomSlider.Value = 0;
                }
            }
            else if (MovingModel == "AnkelLeft")
            {
                double val_change = CursorPos;
                double Origin_val = RightThighSlider.Value;
                if (Origin_val - val_change <= 250 && Origin_val - val_change >= 0)
                {
                    RightThighSlider.Value = Origin_val - val_change;
                }
                else if (Origin_val - val_change > 250)
                {
                    RightThighSlider.Value = 250;
                }
                else if (Origin_val - val_change < 0)
                {
                    RightThighSlider.Value = 0;
                }
            }
            else if (MovingModel == "BottomLeft")
            {
                double val_change = CursorPos;
                double Origin_val = LeftThighSlider.Value;
                if (Origin_val - val_change <= 250 && Origin_val - val_change >= 0)
                {
                    LeftThighSlider.Value = Origin_val - val_change;
                }
                else if (Origin_val - val_change > 250)
                {
                    LeftThighSlider.Value = 250;
                }
                else if (Origin_val - val_change < 0)
                {
                    LeftThighSlider.Value = 0;
                }
            }
            else if (MovingModel == "ShoulderRight")
            {
                // ShoulderRight drives BackArmRightSlider with the standard subtraction.
                double val_change = CursorPos;
                double Origin_val = BackArmRightSlider.Value;
                if (Origin_val - val_change <= 250 && Origin_val - val_change >= 0)
                {
                    BackArmRightSlider.Value = Origin_val - val_change;
                }
                else if (Origin_val - val_change > 250)
                {
                    BackArmRightSlider.Value = 250;
                }
                else if (Origin_val - val_change < 0)
                {
                    BackArmRightSlider.Value = 0;
                }
            }
            else if (MovingModel == "UpperarmLeft")
            {
                // UpperarmLeft is the second branch that adds the drag, mirroring
                // BackArmRightSlider's direction.
                double val_change = CursorPos;
                double Origin_val = BackArmLeftSlider.Value;
                if (Origin_val + val_change <= 250 && Origin_val + val_change >= 0)
                {
                    BackArmLeftSlider.Value = Origin_val + val_change;
                }
                else if (Origin_val + val_change > 250)
                {
                    BackArmLeftSlider.Value = 250;
                }
                else if (Origin_val + val_change < 0)
                {
                    BackArmLeftSlider.Value = 0;
                }
            }
            else if (MovingModel == "BottomRight")
            {
                double val_change = CursorPos;
                double Origin_val = RightAnkleSlider.Value;
                if (Origin_val - val_change <= 250 && Origin_val - val_change >= 0)
                {
                    RightAnkleSlider.Value = Origin_val - val_change;
                }
                else if (Origin_val - val_change > 250)
                {
                    RightAnkleSlider.Value = 250;
                }
                else if (Origin_val - val_change < 0)
                {
                    RightAnkleSlider.Value = 0;
                }
            }
            else if (MovingModel == "LegLeft")
            {
                double val_change = CursorPos;
                double Origin_val = LeftAnkleSlider.Value;
                if (Origin_val - val_change <= 250 && Origin_val - val_change >= 0)
                {
                    LeftAnkleSlider.Value = Origin_val - val_change;
                }
                else if (Origin_val - val_change > 250)
                {
                    LeftAnkleSlider.Value = 250;
                }
                else if (Origin_val - val_change < 0)
                {
                    LeftAnkleSlider.Value = 0;
                }
            }
            else if (MovingModel == "HandRight")
            {
                // HandRight and the branches below use the Extra_Adaptor sliders numbered 17 to 20
                // rather than named joint sliders.
                double val_change = CursorPos;
                double Origin_val = Extra_Adaptor_Slider17.Value;
                if (Origin_val - val_change <= 250 && Origin_val - val_change >= 0)
                {
                    Extra_Adaptor_Slider17.Value = Origin_val - val_change;
                }
                else if (Origin_val - val_change > 250)
                {
                    Extra_Adaptor_Slider17.Value = 250;
                }
                else if (Origin_val - val_change < 0)
                {
                    Extra_Adaptor_Slider17.Value = 0;
                }
            }
            else if (MovingModel == "Breast")
            {
                double val_change = CursorPos;
                double Origin_val = Extra_Adaptor_Slider18.Value;
                if (Origin_val - val_change <= 250 && Origin_val - val_change >= 0)
                {
                    Extra_Adaptor_Slider18.Value = Origin_val - val_change;
                }
                else if (Origin_val - val_change > 250)
                {
                    Extra_Adaptor_Slider18.Value = 250;
                }
                else if (Origin_val - val_change < 0)
                {
                    Extra_Adaptor_Slider18.Value = 0;
                }
            }
            else if (MovingModel == "TireRight")
            {
                // Both tire sliders use a range of -100..100 instead of 0..250. For example, 90
                // with CursorPos -15 gives 105 and is clamped to 100, and -95 with CursorPos 10
                // gives -105 and is clamped to -100.
                double val_change = CursorPos;
                double Origin_val = Extra_Adaptor_Slider19.Value;
                if (Origin_val - val_change <= 100 && Origin_val - val_change >= -100)
                {
                    Extra_Adaptor_Slider19.Value = Origin_val - val_change;
                }
                else if (Origin_val - val_change > 100)
                {
                    Extra_Adaptor_Slider19.Value = 100;
                }
                else if (Origin_val - val_change < -100)
                {
                    Extra_Adaptor_Slider19.Value = -100;
                }
            }
            else if (MovingModel == "TireLeft")
            {
                // TireLeft is the last branch, and it uses the same symmetric range on
                // Extra_Adaptor_Slider20.
                double val_change = CursorPos;
                double Origin_val = Extra_Adaptor_Slider20.Value;
                if (Origin_val - val_change <= 100 && Origin_val - val_change >= -100)
                {
                    Extra_Adaptor_Slider20.Value = Origin_val - val_change;
                }
                else if (Origin_val - val_change > 100)
                {
                    Extra_Adaptor_Slider20.Value = 100;
                }
                else if (Origin_val - val_change < -100)
                {
                    Extra_Adaptor_Slider20.Value = -100;
                }
            }
        }

        /// <summary>
        /// This method reset all the characters in the right to paloti gray, to get ready for the next selection.
        /// The user clicks to select one specific organ, then clicks again to select another one.
        /// Therefore, the previous select should be reset
        /// </summary>
        private void Reset_All_Textblock()
        {
            // One converted brush instance is assigned to every label below, so all of them share
            // the same Brush object.
            BrushConverter BC = new BrushConverter();
            Brush paloti_gray = (Brush)BC.ConvertFromString("#FFD2CFCF");
            Head_TextBlock.Foreground = paloti_gray;
            RightShoulder_TextBlock.Foreground = paloti_gray;
            RightUpperArm_TextBlock.Foreground = paloti_gray;
            RightHand_TextBlock.Foreground = paloti_gray;
            LeftShoulder_TextBlock.Foreground = paloti_gray;
            LeftUpperArm_TextBlock.Foreground = paloti_gray;
            LeftHand_TextBlock.Foreground = paloti_gray;
            RightBottom_TextBlock.Foreground = paloti_gray;
            RightThigh_TextBlock.Foreground = paloti_gray;
            RightLeg_TextBlock.Foreground = paloti_gray;
            RightAnkel_TextBlock.Foreground = paloti_gray;
            RightFoot_TextBlock.Foreground = paloti_gray;
            LeftBottom_TextBlock.Foreground = paloti_gray;
            LeftThigh_TextBlock.Foreground = paloti_gray;
            LeftLeg_TextBlock.Foreground = paloti_gray;
            LeftAnkel_TextBlock.Foreground = paloti_gray;
            LeftFoot_TextBlock.Foreground = paloti_gray;
            // The Extra_Adaptor labels 17 through 23 are reset as well, seven in all, although
            // MoveModel drives sliders 17 to 20 only.
            Extra_Adaptor17.Foreground = paloti_gray;
            Extra_Adaptor18.Foreground = paloti_gray;
            Extra_Adaptor19.Foreground = paloti_gray;
            Extra_Adaptor20.Foreground = paloti_gray;
            Extra_Adaptor21.Foreground = paloti_gray;
            Extra_Adaptor22.Foreground = paloti_gray;
            Extra_Adaptor23.Foreground = paloti_gray;
        }


        /// <summary>
        /// This method record the original colors of 3D models, getting ready for the reset method
        /// </summary>
        private void Save_All_Brushes()
        {
            ModelVisual3D MV;
            GeometryModel3D GM;
            DiffuseMaterial DM;
            // Brushes are stored in child order, so entry i of Model_Brush belongs to child i.
            // Reset_All_Brushes depends on this, and the container's children must not be added,
            // removed or reordered between the two calls.
            for (int i = 0; i < RootGeometryContainer.Children.Count; i++)
            {
                MV = RootGeometryContainer.Children[i] as ModelVisual3D;
                // Every child is expected to be a ModelVisual3D whose Content is a GeometryModel3D
                // with a DiffuseMaterial. The as-casts give null for any other shape, and the next
                // member access would then throw.
                GM = MV.Content as GeometryModel3D;
                DM = GM.Material as DiffuseMaterial;

                // A Brush is a reference type, so the list holds the material's own brush object,
                // and restoring it later means reassigning that same object.
                Model_Brush.Add(DM.Brush);
            }
        }

        /// <summary>
        /// This method reset 3D model to original colors
        /// </summary>
        private void Reset_All_Brushes()
        {
            ModelVisual3D MV;
            GeometryModel3D GM;
            DiffuseMaterial DM;
            // Model_Brush must already hold at least as many entries as there are children,
            // otherwise indexing by i throws. Save_All_Brushes therefore has to run after the
            // children exist and before the first hit test.
            for (int i = 0; i < RootGeometryContainer.Children.Count; i++)
            {
                MV = RootGeometryContainer.Children[i] as ModelVisual3D;
                GM = MV.Content as GeometryModel3D;
                DM = GM.Material as DiffuseMaterial;
                // Reassigning the stored brush replaces whatever highlight brush was put on the
                // material since the save.
                DM.Brush = Model_Brush[i];
            }
        }

        /// <summary>
        /// This method handles the serial to write the positions of the mechanism.
        /// Is_Connected indicates whether the serial port is turned on
        /// Is_To_Write indicates whether the position should be changed
        /// </summary>
        private static void ChangePosition()
        {
            // Is_Conntinue, Is_To_Write, Is_Connected, _serialPort and Adaptor_Positions are
            // static, so this loop reads the same state the window's instance code sets. The loop
            // only ends once Is_Conntinue becomes false.
            while (Is_Conntinue)
            {
                // The flag is checked at most about every 100 ms, so several position changes made
                // between two checks collapse into a single send of the current array.
                Thread.Sleep(100);
                // All three conditions must hold. A raised Is_To_Write stays raised while the port
                // is closed or not connected, and the send happens on the first pass after both
                // become true.
                if (Is_To_Write && _serialPort.IsOpen && Is_Connected)
                {
                    // The flag is cleared before sending, so a change made while bytes are going
                    // out raises it again and triggers one more full send on a later pass.
                    Is_To_Write = false;
                    // A failing Write is swallowed and the loop keeps running, but the flag has
                    // already been cleared. A frame that fails partway leaves only its earlier
                    // bytes sent, and it is not retried until Is_To_Write is raised again.
                    try
                    {
                    // A full frame is 27 single-byte writes from offsets 0 to 26 with a 10 ms
                    // pause after each, so one send takes at least about 270 ms. Adaptor_Positions
                    // must therefore hold at least 27 elements.
                    for (int i = 0; i < 27; i++)
                    {
                        // Write(buffer, offset, count) with a count of 1 sends exactly element i
                        // of the array on each call.
                        _serialPort.Write(PrimalJeepPositionEditWindow.Adaptor_Positions, i, 1);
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
    }
}
