/*
 * Highlights one chosen robot part in the 3D view and resets the pose editor to a fixed starting
 * pose. Select_Organ first calls Reset_All_Brushes. For a recognised part name it then repaints
 * that part's mesh materials light sky blue, sets Is_Move_Model, stores a part key in MovingModel,
 * colours one label dark red and keeps that label in Last_Block. open fills Proof_Positions with
 * fixed angles, copies them into the Adaptor_Positions byte frame, pushes them onto the 24 joint
 * sliders and resets brushes and flags. close only clears Is_Conntinue.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D; 

namespace WPFRobotX
{
    public partial class PositionEditControl : UserControl
    {
        /// <summary>
        /// Matches Organ_Name with string ==, which is ordinal and case-sensitive, so
        /// "shoulder_right" or "Shoulder Right" match no branch. When nothing matches, including a
        /// null name, only Reset_All_Brushes runs, and Is_Move_Model, MovingModel and Last_Block
        /// keep their earlier values. Each branch reads a visual's Content with an as-cast to
        /// GeometryModel3D and its Material with an as-cast to DiffuseMaterial, then uses both
        /// results at once. Every named visual must therefore hold a GeometryModel3D whose Material
        /// is a DiffuseMaterial itself; a MaterialGroup, for example, gives null and a
        /// NullReferenceException.
        /// </summary>
        private void Select_Organ(String Organ_Name)
        {
            // Runs before any branch, so the sky-blue brushes set below are the last writes to
            // those materials in this call and are not undone by the reset.
            Reset_All_Brushes();
            // The branches form one if/else-if chain, so at most one part is highlighted per call,
            // even if the same name were tested twice.
            if (Organ_Name == "Shoulder_Right")
            {
                // Each part is handled in two steps: look up the mesh model and its diffuse
                // material, then replace the material's Brush. Changing the Brush on the existing
                // material recolours the mesh in place, with no change to the scene graph.
                GeometryModel3D Model_stero_shoulder_r = stero_shoulder_r.Content as GeometryModel3D;
                DiffuseMaterial DM_stero_shoulder_r = Model_stero_shoulder_r.Material as DiffuseMaterial;
                GeometryModel3D Model_steel_shoulder_r1 = steel_shoulder_r1.Content as GeometryModel3D;
                DiffuseMaterial DM_steel_shoulder_r1 = Model_steel_shoulder_r1.Material as DiffuseMaterial;
                // Brushes.LightSkyBlue is a frozen shared instance, so it cannot be modified, and
                // assigning the same object to many materials gives them all the same unchanging
                // colour.
                DM_stero_shoulder_r.Brush = Brushes.LightSkyBlue;
                DM_steel_shoulder_r1.Brush = Brushes.LightSkyBlue;
                // Every matched branch sets this flag to true and none clears it. It stays true
                // after later calls until other code resets it.
                Is_Move_Model = true;
                // The key is the part name without its underscore: "Shoulder_Right" becomes
                // "ShoulderRight". The Breast, Tire2 and Tire3 branches below use other key forms.
                MovingModel = "ShoulderRight";


                // Each branch pairs its part with one fixed label, given by the code and not by
                // the label's name. Here Shoulder_Right colours RightUpperArm_TextBlock.
                RightUpperArm_TextBlock.Foreground = Brushes.DarkRed;
                // Keeps a reference to the label just coloured. The next call replaces it, and
                // open replaces it with a detached TextBlock.
                Last_Block = RightUpperArm_TextBlock;
            }
            else if (Organ_Name == "Arm_Right")
            {
                // Arm_Right repaints four meshes: the second shoulder plate, two ring meshes and
                // tire0. All four must meet the GeometryModel3D/DiffuseMaterial shape described
                // above.
                GeometryModel3D Model_steel_shoulder_r2 = steel_shoulder_r2.Content as GeometryModel3D;
                DiffuseMaterial DM_steel_shoulder_r2 = Model_steel_shoulder_r2.Material as DiffuseMaterial;
                GeometryModel3D Model_circle_t_r = circle_t_r.Content as GeometryModel3D;
                DiffuseMaterial DM_circle_t_r = Model_circle_t_r.Material as DiffuseMaterial;
                GeometryModel3D Model_circle_shoulder1_r = circle_shoulder1_r.Content as GeometryModel3D;
                DiffuseMaterial DM_circle_shoulder1_r = Model_circle_shoulder1_r.Material as DiffuseMaterial;
                GeometryModel3D Model_tire0 = tire0.Content as GeometryModel3D;
                DiffuseMaterial DM_tire0 = Model_tire0.Material as DiffuseMaterial;
                DM_steel_shoulder_r2.Brush = Brushes.LightSkyBlue;
                DM_circle_t_r.Brush = Brushes.LightSkyBlue;
                DM_circle_shoulder1_r.Brush = Brushes.LightSkyBlue;
                DM_tire0.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "ArmRight";


                // Arm_Right is paired with RightHand_TextBlock.
                RightHand_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = RightHand_TextBlock;
            }
            else if (Organ_Name == "Upperarm_Right")
            {
                // Upperarm_Right repaints two meshes, steel_uarm_r and stero_arm_r. It stores the
                // key "UpperarmRight" and is paired with Head_TextBlock.
                GeometryModel3D Model_steel_uarm_r = steel_uarm_r.Content as GeometryModel3D;
                DiffuseMaterial DM_steel_uarm_r = Model_steel_uarm_r.Material as DiffuseMaterial;
                GeometryModel3D Model_stero_arm_r = stero_arm_r.Content as GeometryModel3D;
                DiffuseMaterial DM_stero_arm_r = Model_stero_arm_r.Material as DiffuseMaterial;
                DM_steel_uarm_r.Brush = Brushes.LightSkyBlue;
                DM_stero_arm_r.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "UpperarmRight";
                Head_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = Head_TextBlock;
            }
            else if (Organ_Name == "Hand_Right")
            {
                // Hand_Right repaints six meshes: the arm ring, the hand shell and steel, two hand
                // jackets and the finger jacket. Its key is "HandRight".
                GeometryModel3D Model_circle_arm_r = circle_arm_r.Content as GeometryModel3D;
                DiffuseMaterial DM_circle_arm_r = Model_circle_arm_r.Material as DiffuseMaterial;
                GeometryModel3D Model_stero_hand_r = stero_hand_r.Content as GeometryModel3D;
                DiffuseMaterial DM_stero_hand_r = Model_stero_hand_r.Material as DiffuseMaterial;
                GeometryModel3D Model_steel_hand_r = steel_hand_r.Content as GeometryModel3D;
                DiffuseMaterial DM_steel_hand_r = Model_steel_hand_r.Material as DiffuseMaterial;
                GeometryModel3D Model_jacket_hand_r = jacket_hand_r.Content as GeometryModel3D;
                DiffuseMaterial DM_jacket_hand_r = Model_jacket_hand_r.Material as DiffuseMaterial;
                GeometryModel3D Model_jacket_hand_r0 = jacket_hand_r0.Content as GeometryModel3D;
                DiffuseMaterial DM_jacket_hand_r0 = Model_jacket_hand_r0.Material as DiffuseMaterial;
                GeometryModel3D Model_jacket_finger_r = jacket_finger_r.Content as GeometryModel3D;
                DiffuseMaterial DM_jacket_finger_r = Model_jacket_finger_r.Material as DiffuseMaterial;
                DM_circle_arm_r.Brush = Brushes.LightSkyBlue;
                DM_stero_hand_r.Brush = Brushes.LightSkyBlue;
                DM_steel_hand_r.Brush = Brushes.LightSkyBlue;
                DM_jacket_hand_r.Brush = Brushes.LightSkyBlue;
                DM_jacket_hand_r0.Brush = Brushes.LightSkyBlue;
                DM_jacket_finger_r.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "HandRight";
                // The Extra_Adaptor labels are shared out as 17 for Hand_Right, 18 for Breast, 19
                // for Tire3 and 20 for Tire2.
                Extra_Adaptor17.Foreground = Brushes.DarkRed;
                Last_Block = Extra_Adaptor17;
            }

            else if (Organ_Name == "Shoulder_Left")
            {
                // The left-side branches repeat the right-side ones with _l meshes in place of _r
                // meshes. The label chosen for each branch still follows its own fixed pairing.
                GeometryModel3D Model_stero_shoulder_l = stero_shoulder_l.Content as GeometryModel3D;
                DiffuseMaterial DM_stero_shoulder_l = Model_stero_shoulder_l.Material as DiffuseMaterial;
                GeometryModel3D Model_steel_shoulder_l1 = steel_shoulder_l1.Content as GeometryModel3D;
                DiffuseMaterial DM_steel_shoulder_l1 = Model_steel_shoulder_l1.Material as DiffuseMaterial;

                DM_stero_shoulder_l.Brush = Brushes.LightSkyBlue;
                DM_steel_shoulder_l1.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "ShoulderLeft";


                // Shoulder_Left is paired with RightBottom_TextBlock.
                RightBottom_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = RightBottom_TextBlock;
            }
            else if (Organ_Name == "Arm_Left")
            {
                // Arm_Left repaints four meshes. It uses tire1 where Arm_Right uses tire0.
                GeometryModel3D Model_steel_shoulder_l2 = steel_shoulder_l2.Content as GeometryModel3D;
                DiffuseMaterial DM_steel_shoulder_l2 = Model_steel_shoulder_l2.Material as DiffuseMaterial;
                GeometryModel3D Model_circle_t_l = circle_t_l.Content as GeometryModel3D;
                DiffuseMaterial DM_circle_t_l = Model_circle_t_l.Material as DiffuseMaterial;
                GeometryModel3D Model_circle_shoulder1_l = circle_shoulder1_l.Content as GeometryModel3D;
                DiffuseMaterial DM_circle_shoulder1_l = Model_circle_shoulder1_l.Material as DiffuseMaterial;
                GeometryModel3D Model_tire1 = tire1.Content as GeometryModel3D;
                DiffuseMaterial DM_tire1 = Model_tire1.Material as DiffuseMaterial;
                DM_steel_shoulder_l2.Brush = Brushes.LightSkyBlue;
                DM_circle_t_l.Brush = Brushes.LightSkyBlue;
                DM_circle_shoulder1_l.Brush = Brushes.LightSkyBlue;
                DM_tire1.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "ArmLeft";


                // Arm_Left is paired with RightFoot_TextBlock.
                RightFoot_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = RightFoot_TextBlock;
            }
            else if (Organ_Name == "Upperarm_Left")
            {
                // Upperarm_Left repaints steel_uarm_l and stero_arm_l and stores "UpperarmLeft".
                GeometryModel3D Model_steel_uarm_l = steel_uarm_l.Content as GeometryModel3D;
                DiffuseMaterial DM_steel_uarm_l = Model_steel_uarm_l.Material as DiffuseMaterial;
                GeometryModel3D Model_stero_arm_l = stero_arm_l.Content as GeometryModel3D;
                DiffuseMaterial DM_stero_arm_l = Model_stero_arm_l.Material as DiffuseMaterial;
                DM_steel_uarm_l.Brush = Brushes.LightSkyBlue;
                DM_stero_arm_l.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "UpperarmLeft";


                LeftUpperArm_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = LeftUpperArm_TextBlock;
            }
            else if (Organ_Name == "Hand_Left")
            {
                // Hand_Left repaints the same six-mesh group as Hand_Right, using the _l meshes.
                GeometryModel3D Model_circle_arm_l = circle_arm_l.Content as GeometryModel3D;
                DiffuseMaterial DM_circle_arm_l = Model_circle_arm_l.Material as DiffuseMaterial;
                GeometryModel3D Model_stero_hand_l = stero_hand_l.Content as GeometryModel3D;
                DiffuseMaterial DM_stero_hand_l = Model_stero_hand_l.Material as DiffuseMaterial;
                GeometryModel3D Model_steel_hand_l = steel_hand_l.Content as GeometryModel3D;
                DiffuseMaterial DM_steel_hand_l = Model_steel_hand_l.Material as DiffuseMaterial;
                GeometryModel3D Model_jacket_hand_l = jacket_hand_l.Content as GeometryModel3D;
                DiffuseMaterial DM_jacket_hand_l = Model_jacket_hand_l.Material as DiffuseMaterial;
                GeometryModel3D Model_jacket_hand_l0 = jacket_hand_l0.Content as GeometryModel3D;
                DiffuseMaterial DM_jacket_hand_l0 = Model_jacket_hand_l0.Material as DiffuseMaterial;
                GeometryModel3D Model_jacket_finger_l = jacket_finger_l.Content as GeometryModel3D;
                DiffuseMaterial DM_jacket_finger_l = Model_jacket_finger_l.Material as DiffuseMaterial;
                DM_circle_arm_l.Brush = Brushes.LightSkyBlue;
                DM_stero_hand_l.Brush = Brushes.LightSkyBlue;
                DM_steel_hand_l.Brush = Brushes.LightSkyBlue;
                DM_jacket_hand_l.Brush = Brushes.LightSkyBlue;
                DM_jacket_hand_l0.Brush = Brushes.LightSkyBlue;
                DM_jacket_finger_l.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "HandLeft";

                // Hand_Left is paired with LeftHand_TextBlock.
                LeftHand_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = LeftHand_TextBlock;
            }
            else if (Organ_Name == "Bottom_Right")
            {
                // Bottom_Right repaints the hip steel and the thigh ring and is paired with
                // RightAnkel_TextBlock.
                GeometryModel3D Model_steel_hip_r = steel_hip_r.Content as GeometryModel3D;
                DiffuseMaterial DM_steel_hip_r = Model_steel_hip_r.Material as DiffuseMaterial;
                GeometryModel3D Model_circle_thigh_r = circle_thigh_r.Content as GeometryModel3D;
                DiffuseMaterial DM_circle_thigh_r = Model_circle_thigh_r.Material as DiffuseMaterial;
                DM_steel_hip_r.Brush = Brushes.LightSkyBlue;
                DM_circle_thigh_r.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "BottomRight";
                RightAnkel_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = RightAnkel_TextBlock;
            }
            else if (Organ_Name == "Thigh_Right")
            {
                // Thigh_Right repaints five meshes, including the wheel and tire joint. Its key is
                // "ThighRight" and it is paired with LeftShoulder_TextBlock.
                GeometryModel3D Model_stero_thigh_r = stero_thigh_r.Content as GeometryModel3D;
                DiffuseMaterial DM_stero_thigh_r = Model_stero_thigh_r.Material as DiffuseMaterial;
                GeometryModel3D Model_stero_wheel_r = stero_wheel_r.Content as GeometryModel3D;
                DiffuseMaterial DM_stero_wheel_r = Model_stero_wheel_r.Material as DiffuseMaterial;
                GeometryModel3D Model_steel_thigh_r = steel_thigh_r.Content as GeometryModel3D;
                DiffuseMaterial DM_steel_thigh_r = Model_steel_thigh_r.Material as DiffuseMaterial;
                GeometryModel3D Model_tire_joint_r = tire_joint_r.Content as GeometryModel3D;
                DiffuseMaterial DM_tire_joint_r = Model_tire_joint_r.Material as DiffuseMaterial;
                GeometryModel3D Model_circle_leg1_r = circle_leg1_r.Content as GeometryModel3D;
                DiffuseMaterial DM_circle_leg1_r = Model_circle_leg1_r.Material as DiffuseMaterial;
                DM_stero_thigh_r.Brush = Brushes.LightSkyBlue;
                DM_stero_wheel_r.Brush = Brushes.LightSkyBlue;
                DM_steel_thigh_r.Brush = Brushes.LightSkyBlue;
                DM_tire_joint_r.Brush = Brushes.LightSkyBlue;
                DM_circle_leg1_r.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "ThighRight";
                LeftShoulder_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = LeftShoulder_TextBlock;
            }
            else if (Organ_Name == "Leg_Right")
            {
                // Leg_Right repaints six meshes: the leg and ankle shells, the leg steel, two leg
                // jackets and the second leg ring.
                GeometryModel3D Model_stero_leg_r = stero_leg_r.Content as GeometryModel3D;
                DiffuseMaterial DM_stero_leg_r = Model_stero_leg_r.Material as DiffuseMaterial;
                GeometryModel3D Model_stero_ankel_r = stero_ankel_r.Content as GeometryModel3D;
                DiffuseMaterial DM_stero_ankel_r = Model_stero_ankel_r.Material as DiffuseMaterial;
                GeometryModel3D Model_steel_leg_r = steel_leg_r.Content as GeometryModel3D;
                DiffuseMaterial DM_steel_leg_r = Model_steel_leg_r.Material as DiffuseMaterial;
                GeometryModel3D Model_jacket_leg_r0 = jacket_leg_r0.Content as GeometryModel3D;
                DiffuseMaterial DM_jacket_leg_r0 = Model_jacket_leg_r0.Material as DiffuseMaterial;
                GeometryModel3D Model_jacket_leg_r1 = jacket_leg_r1.Content as GeometryModel3D;
                DiffuseMaterial DM_jacket_leg_r1 = Model_jacket_leg_r1.Material as DiffuseMaterial;
                GeometryModel3D Model_circle_leg2_r = circle_leg2_r.Content as GeometryModel3D;
                DiffuseMaterial DM_circle_leg2_r = Model_circle_leg2_r.Material as DiffuseMaterial;
                DM_stero_leg_r.Brush = Brushes.LightSkyBlue;
                DM_stero_ankel_r.Brush = Brushes.LightSkyBlue;
                DM_steel_leg_r.Brush = Brushes.LightSkyBlue;
                DM_jacket_leg_r0.Brush = Brushes.LightSkyBlue;
                DM_jacket_leg_r1.Brush = Brushes.LightSkyBlue;
                DM_circle_leg2_r.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "LegRight";
                RightShoulder_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = RightShoulder_TextBlock;
            }
            else if (Organ_Name == "Ankel_Right")
            {
                // Ankel_Right repaints the ankle steel and the foot ring. The key keeps the
                // spelling "AnkelRight".
                GeometryModel3D Model_steel_ankel_r = steel_ankel_r.Content as GeometryModel3D;
                DiffuseMaterial DM_steel_ankel_r = Model_steel_ankel_r.Material as DiffuseMaterial;
                GeometryModel3D Model_circle_foot_r = circle_foot_r.Content as GeometryModel3D;
                DiffuseMaterial DM_circle_foot_r = Model_circle_foot_r.Material as DiffuseMaterial;
                DM_steel_ankel_r.Brush = Brushes.LightSkyBlue;
                DM_circle_foot_r.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "AnkelRight";
                LeftBottom_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = LeftBottom_TextBlock;
            }
            else if (Organ_Name == "Foot_Right")
            {
                // Foot_Right repaints the foot shell and its two jackets and is paired with
                // LeftFoot_TextBlock.
                GeometryModel3D Model_stero_foot_r = stero_foot_r.Content as GeometryModel3D;
                DiffuseMaterial DM_stero_foot_r = Model_stero_foot_r.Material as DiffuseMaterial;
                GeometryModel3D Model_jacket_foot_r0 = jacket_foot_r0.Content as GeometryModel3D;
                DiffuseMaterial DM_jacket_foot_r0 = Model_jacket_foot_r0.Material as DiffuseMaterial;
                GeometryModel3D Model_jacket_foot_r1 = jacket_foot_r1.Content as GeometryModel3D;
                DiffuseMaterial DM_jacket_foot_r1 = Model_jacket_foot_r1.Material as DiffuseMaterial;
                DM_stero_foot_r.Brush = Brushes.LightSkyBlue;
                DM_jacket_foot_r0.Brush = Brushes.LightSkyBlue;
                DM_jacket_foot_r1.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "FootRight";
                LeftFoot_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = LeftFoot_TextBlock;
            }
            //Left

            else if (Organ_Name == "Bottom_Left")
            {
                // Bottom_Left mirrors Bottom_Right and is paired with LeftThigh_TextBlock.
                GeometryModel3D Model_steel_hip_l = steel_hip_l.Content as GeometryModel3D;
                DiffuseMaterial DM_steel_hip_l = Model_steel_hip_l.Material as DiffuseMaterial;
                GeometryModel3D Model_circle_thigh_l = circle_thigh_l.Content as GeometryModel3D;
                DiffuseMaterial DM_circle_thigh_l = Model_circle_thigh_l.Material as DiffuseMaterial;
                DM_steel_hip_l.Brush = Brushes.LightSkyBlue;
                DM_circle_thigh_l.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "BottomLeft";
                LeftThigh_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = LeftThigh_TextBlock;
            }
            else if (Organ_Name == "Thigh_Left")
            {
                // Thigh_Left mirrors Thigh_Right with five _l meshes and is paired with
                // LeftLeg_TextBlock.
                GeometryModel3D Model_stero_thigh_l = stero_thigh_l.Content as GeometryModel3D;
                DiffuseMaterial DM_stero_thigh_l = Model_stero_thigh_l.Material as DiffuseMaterial;
                GeometryModel3D Model_stero_wheel_l = stero_wheel_l.Content as GeometryModel3D;
                DiffuseMaterial DM_stero_wheel_l = Model_stero_wheel_l.Material as DiffuseMaterial;
                GeometryModel3D Model_steel_thigh_l = steel_thigh_l.Content as GeometryModel3D;
                DiffuseMaterial DM_steel_thigh_l = Model_steel_thigh_l.Material as DiffuseMaterial;
                GeometryModel3D Model_tire_joint_l = tire_joint_l.Content as GeometryModel3D;
                DiffuseMaterial DM_tire_joint_l = Model_tire_joint_l.Material as DiffuseMaterial;
                GeometryModel3D Model_circle_leg1_l = circle_leg1_l.Content as GeometryModel3D;
                DiffuseMaterial DM_circle_leg1_l = Model_circle_leg1_l.Material as DiffuseMaterial;
                DM_stero_thigh_l.Brush = Brushes.LightSkyBlue;
                DM_stero_wheel_l.Brush = Brushes.LightSkyBlue;
                DM_steel_thigh_l.Brush = Brushes.LightSkyBlue;
                DM_tire_joint_l.Brush = Brushes.LightSkyBlue;
                DM_circle_leg1_l.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "ThighLeft";
                LeftLeg_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = LeftLeg_TextBlock;
            }
            else if (Organ_Name == "Leg_Left")
            {
                // Leg_Left mirrors Leg_Right with six _l meshes and stores "LegLeft".
                GeometryModel3D Model_stero_leg_l = stero_leg_l.Content as GeometryModel3D;
                DiffuseMaterial DM_stero_leg_l = Model_stero_leg_l.Material as DiffuseMaterial;
                GeometryModel3D Model_stero_ankel_l = stero_ankel_l.Content as GeometryModel3D;
                DiffuseMaterial DM_stero_ankel_l = Model_stero_ankel_l.Material as DiffuseMaterial;
                GeometryModel3D Model_steel_leg_l = steel_leg_l.Content as GeometryModel3D;
                DiffuseMaterial DM_steel_leg_l = Model_steel_leg_l.Material as DiffuseMaterial;
                GeometryModel3D Model_jacket_leg_l0 = jacket_leg_l0.Content as GeometryModel3D;
                DiffuseMaterial DM_jacket_leg_l0 = Model_jacket_leg_l0.Material as DiffuseMaterial;
                GeometryModel3D Model_jacket_leg_l1 = jacket_leg_l1.Content as GeometryModel3D;
                DiffuseMaterial DM_jacket_leg_l1 = Model_jacket_leg_l1.Material as DiffuseMaterial;
                GeometryModel3D Model_circle_leg2_l = circle_leg2_l.Content as GeometryModel3D;
                DiffuseMaterial DM_circle_leg2_l = Model_circle_leg2_l.Material as DiffuseMaterial;
                DM_stero_leg_l.Brush = Brushes.LightSkyBlue;
                DM_stero_ankel_l.Brush = Brushes.LightSkyBlue;
                DM_steel_leg_l.Brush = Brushes.LightSkyBlue;
                DM_jacket_leg_l0.Brush = Brushes.LightSkyBlue;
                DM_jacket_leg_l1.Brush = Brushes.LightSkyBlue;
                DM_circle_leg2_l.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "LegLeft";
                LeftAnkel_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = LeftAnkel_TextBlock;
            }
            else if (Organ_Name == "Ankel_Left")
            {
                // Ankel_Left repaints two meshes and is paired with RightThigh_TextBlock.
                GeometryModel3D Model_steel_ankel_l = steel_ankel_l.Content as GeometryModel3D;
                DiffuseMaterial DM_steel_ankel_l = Model_steel_ankel_l.Material as DiffuseMaterial;
                GeometryModel3D Model_circle_foot_l = circle_foot_l.Content as GeometryModel3D;
                DiffuseMaterial DM_circle_foot_l = Model_circle_foot_l.Material as DiffuseMaterial;
                DM_steel_ankel_l.Brush = Brushes.LightSkyBlue;
                DM_circle_foot_l.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "AnkelLeft";
                RightThigh_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = RightThigh_TextBlock;
            }
            else if (Organ_Name == "Foot_Left")
            {
                // Foot_Left repaints three meshes and is paired with RightLeg_TextBlock.
                GeometryModel3D Model_stero_foot_l = stero_foot_l.Content as GeometryModel3D;
                DiffuseMaterial DM_stero_foot_l = Model_stero_foot_l.Material as DiffuseMaterial;
                GeometryModel3D Model_jacket_foot_l0 = jacket_foot_l0.Content as GeometryModel3D;
                DiffuseMaterial DM_jacket_foot_l0 = Model_jacket_foot_l0.Material as DiffuseMaterial;
                GeometryModel3D Model_jacket_foot_l1 = jacket_foot_l1.Content as GeometryModel3D;
                DiffuseMaterial DM_jacket_foot_l1 = Model_jacket_foot_l1.Material as DiffuseMaterial;
                DM_stero_foot_l.Brush = Brushes.LightSkyBlue;
                DM_jacket_foot_l0.Brush = Brushes.LightSkyBlue;
                DM_jacket_foot_l1.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "FootLeft";
                RightLeg_TextBlock.Foreground = Brushes.DarkRed;
                Last_Block = RightLeg_TextBlock;
            }
            else if (Organ_Name == "Breast")
            {
                // Breast repaints three breast jacket meshes and the body joint. Its key "Breast"
                // is the same as the name passed in, because the name has no underscore to drop.
                GeometryModel3D Model_jacket_breast_0 = jacket_breast_0.Content as GeometryModel3D;
                DiffuseMaterial DM_jacket_breast_0 = Model_jacket_breast_0.Material as DiffuseMaterial;
                GeometryModel3D Model_jacket_breast_1 = jacket_breast_1.Content as GeometryModel3D;
                DiffuseMaterial DM_jacket_breast_1 = Model_jacket_breast_1.Material as DiffuseMaterial;
                GeometryModel3D Model_jacket_breast_2 = jacket_breast_2.Content as GeometryModel3D;
                DiffuseMaterial DM_jacket_breast_2 = Model_jacket_breast_2.Material as DiffuseMaterial;
                GeometryModel3D Model_steel_bodyjoint = steel_bodyjoint.Content as GeometryModel3D;
                DiffuseMaterial DM_steel_bodyjoint = Model_steel_bodyjoint.Material as DiffuseMaterial;

                DM_jacket_breast_0.Brush = Brushes.LightSkyBlue;
                DM_jacket_breast_1.Brush = Brushes.LightSkyBlue;
                DM_jacket_breast_2.Brush = Brushes.LightSkyBlue;
                DM_steel_bodyjoint.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "Breast";

                Extra_Adaptor18.Foreground = Brushes.DarkRed;
                Last_Block = Extra_Adaptor18;
            }
            else if (Organ_Name == "Tire2")
            {
                // Tire2 repaints only tire2. Its key is "TireLeft", not a form derived from
                // "Tire2", so code that reads MovingModel sees "TireLeft" for this part.
                GeometryModel3D Model_tire2 = tire2.Content as GeometryModel3D;
                DiffuseMaterial DM_tire2 = Model_tire2.Material as DiffuseMaterial;
                DM_tire2.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "TireLeft";

                Extra_Adaptor20.Foreground = Brushes.DarkRed;
                Last_Block = Extra_Adaptor20;
            }
            else if (Organ_Name == "Tire3")
            {
                // Tire3 repaints only tire3 and stores "TireRight". It is paired with
                // Extra_Adaptor19.
                GeometryModel3D Model_tire3 = tire3.Content as GeometryModel3D;
                DiffuseMaterial DM_tire3 = Model_tire3.Material as DiffuseMaterial;
                DM_tire3.Brush = Brushes.LightSkyBlue;
                Is_Move_Model = true;
                MovingModel = "TireRight";

                Extra_Adaptor19.Foreground = Brushes.DarkRed;
                Last_Block = Extra_Adaptor19;
            }

        }


        /// <summary>
        /// Only clears Is_Conntinue. Sliders, brushes, Is_Move_Model and the position arrays keep
        /// their current values.
        /// </summary>
        public void close()
        {
            Is_Conntinue = false;
        }     

        /// <summary>
        /// Resets the editor to a fixed pose. The order is: set the flag, fill Proof_Positions,
        /// build Adaptor_Positions from it, write the sliders, then reset the label, radio button
        /// and brushes, and set stopping last. Proof_Positions needs at least 24 entries and
        /// Adaptor_Positions at least 27, or the writes below throw IndexOutOfRangeException.
        /// </summary>
        public void open()
        {
            // Set before any slider Value is written, so it is already true when those writes
            // raise ValueChanged.
            Is_Initializing = true;
            // Index i of Proof_Positions feeds the i-th slider assignment below. For example,
            // index 0 (115) goes to LeftThighSlider and index 7 (180) goes to RightArmSlider.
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
            // Indices 19 to 23 all get 125, which makes 24 positions (0 to 23) in total.
            for (int i = 0; i < 5; i++)
            {
                Proof_Positions[19 + i] = 125;
            }
            // Adaptor_Positions holds two fixed leading bytes, the 24 positions at indices 2 to
            // 25, and one fixed trailing byte at index 26.
            Adaptor_Positions[0] = 253;
            Adaptor_Positions[1] = 8;
            // Copies position i into slot i + 2. For example, Proof_Positions[0] = 115 goes to
            // Adaptor_Positions[2] = 115, and Proof_Positions[23] = 125 goes to
            // Adaptor_Positions[25]. Every value set above lies between 40 and 200, so each fits
            // the byte cast unchanged. A value outside 0 to 255 would not survive the cast intact.
            for (int i = 0; i < 24; i++)
            {
                Adaptor_Positions[i + 2] = (byte)Proof_Positions[i];
            }
            // Closes the frame after the last copied position at index 25.
            Adaptor_Positions[26] = 40;
            // A WPF Slider coerces Value into its Minimum to Maximum range. If a slider's range is
            // narrower than the value given, for example 200 for BackArmLeftSlider, that slider
            // shows the clamped value while Proof_Positions and Adaptor_Positions keep 200. Each
            // write that changes Value raises ValueChanged.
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
            // Extra_Adaptor_Slider17 to Extra_Adaptor_Slider23 take indices 17 to 23. Index 18 is
            // 40 and the rest are 125.
            Extra_Adaptor_Slider17.Value = Proof_Positions[17];
            Extra_Adaptor_Slider18.Value = Proof_Positions[18];
            Extra_Adaptor_Slider19.Value = Proof_Positions[19];
            Extra_Adaptor_Slider20.Value = Proof_Positions[20];
            Extra_Adaptor_Slider21.Value = Proof_Positions[21];
            Extra_Adaptor_Slider22.Value = Proof_Positions[22];
            Extra_Adaptor_Slider23.Value = Proof_Positions[23];
            // Speed and time are not taken from Proof_Positions and have no byte in
            // Adaptor_Positions. They reset to 30 and 0.
            SpeedSlider.Value = 30;
            TimeSlider.Value = 0;
            // A new TextBlock that is not in the visual tree. Last_Block is then non-null but
            // points at no visible label, so a dark-red label from an earlier Select_Organ call is
            // no longer referenced here.
            Last_Block = new TextBlock();
            // Setting IsChecked to true raises the Checked event only if the button was not
            // already checked.
            Continue_RadioButton.IsChecked = true;
            // Runs after Last_Block has been replaced, so the reset sees the detached TextBlock
            // and not the previously coloured label.
            Reset_All_Brushes();
            // Set last, after the sliders, radio button and brushes are in their reset state.
            stopping = true;
        }
    
    }
}
