/*
 * Highlights one named part of the 3D robot model and marks it as the part to move. Select_Organ
 * first calls Reset_All_Brushes and Reset_All_Textblock. It then compares the incoming name
 * against a fixed chain of string literals. The matching branch paints one or more 3D elements
 * LightSkyBlue and sets Is_Move_Model to true. It stores a key for the part in MovingModel,
 * colours one label DarkRed and records that label in Last_Block. The shared state is those three
 * fields plus the materials of the scene elements, so any other code that reads MovingModel must
 * use the exact keys written here.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WPFRobotX
{
    /// <summary>
    /// PrimalPositionEditWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PrimalPositionEditWindow : Window
    {
        /// <summary>
        /// Maps a part name to the elements that make up that part on screen and makes it the
        /// current selection. Matching uses string ==, which is ordinal and case-sensitive, so
        /// "shoulder_right" matches nothing. A null or unknown name also matches no branch and
        /// throws nothing. In that case the two resets still run, but Is_Move_Model, MovingModel
        /// and Last_Block keep their previous values. There are 21 recognised names, and each
        /// branch is independent, with no shared fall-through.
        /// </summary>
        private void Select_Organ(string Organ_Name)
        {
            // The resets run before any branch, so whatever they change comes first and the
            // colours set below are what remain for the chosen part. If this order were swapped,
            // the reset calls would run after the highlight and could overwrite it.
            Reset_All_Brushes();
            Reset_All_Textblock();

            // These four pairs of locals are declared once at method level and reused by every
            // branch, because no branch needs more than four of them. A given branch assigns only
            // the pairs it uses, and C# definite assignment accepts this because each local is
            // read only after it is assigned inside the same branch.
            System.Windows.Media.Media3D.GeometryModel3D Model_Element_GeometryModel3D;
            System.Windows.Media.Media3D.DiffuseMaterial Model_Element_DiffuseMaterial;

            System.Windows.Media.Media3D.GeometryModel3D Model_Element_GeometryModel3D_1;
            System.Windows.Media.Media3D.DiffuseMaterial Model_Element_DiffuseMaterial_1;

            System.Windows.Media.Media3D.GeometryModel3D Model_Element_GeometryModel3D_2;
            System.Windows.Media.Media3D.DiffuseMaterial Model_Element_DiffuseMaterial_2;

            System.Windows.Media.Media3D.GeometryModel3D Model_Element_GeometryModel3D_3;
            System.Windows.Media.Media3D.DiffuseMaterial Model_Element_DiffuseMaterial_3;


            // Example trace: for "Shoulder_Right", the highlight goes to stero_shoulder_r and
            // steel_shoulder_r1. Is_Move_Model becomes true, MovingModel becomes "ShoulderRight",
            // and RightUpperArm_TextBlock turns DarkRed and becomes Last_Block. Every other branch
            // follows this same sequence of fetch, paint, flag and label.
            if (Organ_Name == "Shoulder_Right")
            {
                // Each element's Content must be a GeometryModel3D whose Material is a
                // DiffuseMaterial. If Content is anything else, the as-cast yields null and
                // reading Material throws NullReferenceException. If Material is not a
                // DiffuseMaterial, the Brush assignment below throws instead.
                Model_Element_GeometryModel3D = stero_shoulder_r.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial = Model_Element_GeometryModel3D.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_1 = steel_shoulder_r1.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_1 = Model_Element_GeometryModel3D_1.Material as System.Windows.Media.Media3D.DiffuseMaterial;


                // The Brush is changed in place on the existing material rather than by replacing
                // the material. This requires the DiffuseMaterial not to be frozen, since setting
                // a property on a frozen WPF Freezable throws InvalidOperationException.
                Model_Element_DiffuseMaterial.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_1.Brush = System.Windows.Media.Brushes.LightSkyBlue;

                // MovingModel is the part name with its underscore removed, so "Shoulder_Right"
                // becomes "ShoulderRight". Is_Move_Model is set to true in every branch, so a
                // successful match always enables moving.
                Is_Move_Model = true;
                MovingModel = "ShoulderRight";

                // The label paired with each part is fixed per branch here and is not derived from
                // the part name, so the pairing has to be edited branch by branch.
                RightUpperArm_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = RightUpperArm_TextBlock;

            }
            else if (Organ_Name == "Arm_Right")
            {
                // "Arm_Right" paints four elements, including tire0. This keeps tire0 tied to this
                // branch rather than giving it a selection name of its own, which is the approach
                // used for tire2 and tire3.
                Model_Element_GeometryModel3D = steel_shoulder_r2.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial = Model_Element_GeometryModel3D.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_1 = circle_t_r.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_1 = Model_Element_GeometryModel3D_1.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_2 = circle_shoulder1_r.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_2 = Model_Element_GeometryModel3D_2.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_3 = tire0.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_3 = Model_Element_GeometryModel3D_3.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                // All four materials are painted only after all four lookups succeed. If any cast
                // fails, the exception is thrown before any of this branch's elements change
                // colour.
                Model_Element_DiffuseMaterial.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_2.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_3.Brush = System.Windows.Media.Brushes.LightSkyBlue;

                Is_Move_Model = true;
                // Key "ArmRight", which is "Arm_Right" with the underscore removed.
                MovingModel = "ArmRight";

                // RightHand_TextBlock is the label for this branch and is stored in Last_Block.
                RightHand_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = RightHand_TextBlock;

            }
            else if (Organ_Name == "Upperarm_Right")
            {
                // "Upperarm_Right" covers two elements: steel_uarm_r and stero_arm_r.
                Model_Element_GeometryModel3D = steel_uarm_r.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial = Model_Element_GeometryModel3D.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_1 = stero_arm_r.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_1 = Model_Element_GeometryModel3D_1.Material as System.Windows.Media.Media3D.DiffuseMaterial;


                Model_Element_DiffuseMaterial.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_1.Brush = System.Windows.Media.Brushes.LightSkyBlue;


                Is_Move_Model = true;
                // Key "UpperarmRight". The lower-case "arm" from the incoming name is kept as it
                // is.
                MovingModel = "UpperarmRight";

                // Head_TextBlock is the label paired with "Upperarm_Right".
                Head_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = Head_TextBlock;

            }
            else if (Organ_Name == "Hand_Right")
            {

                // "Hand_Right" is one of the largest selections, with six elements. The first four
                // reuse the method-level locals and the last two are declared inside this block.
                Model_Element_GeometryModel3D = circle_arm_r.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial = Model_Element_GeometryModel3D.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_1 = stero_hand_r.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_1 = Model_Element_GeometryModel3D_1.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_2 = steel_hand_r.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_2 = Model_Element_GeometryModel3D_2.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_3 = jacket_hand_r.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_3 = Model_Element_GeometryModel3D_3.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                // The _4 and _5 locals are declared inside each branch that needs them, which lets
                // sibling branches reuse the same names. If these declarations were moved to
                // method level while the branch-level ones stayed, C# would reject the code
                // because a nested local cannot share a name with one in an enclosing scope.
                System.Windows.Media.Media3D.GeometryModel3D Model_Element_GeometryModel3D_4;
                Model_Element_GeometryModel3D_4 = jacket_hand_r0.Content as System.Windows.Media.Media3D.GeometryModel3D;
                System.Windows.Media.Media3D.DiffuseMaterial Model_Element_DiffuseMaterial_4 = Model_Element_GeometryModel3D_4.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                System.Windows.Media.Media3D.GeometryModel3D Model_Element_GeometryModel3D_5;
                Model_Element_GeometryModel3D_5 = jacket_finger_r.Content as System.Windows.Media.Media3D.GeometryModel3D;
                System.Windows.Media.Media3D.DiffuseMaterial Model_Element_DiffuseMaterial_5 = Model_Element_GeometryModel3D_5.Material as System.Windows.Media.Media3D.DiffuseMaterial;


                // All six brushes are set together only after every lookup has succeeded.
                Model_Element_DiffuseMaterial.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_2.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_3.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_4.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_5.Brush = System.Windows.Media.Brushes.LightSkyBlue;

                Is_Move_Model = true;
                // Key "HandRight".
                MovingModel = "HandRight";

                // Extra_Adaptor17 stands in for a TextBlock field here. It is stored in the same
                // Last_Block field as the TextBlock fields, so Last_Block's declared type must
                // accept both.
                Extra_Adaptor17.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = Extra_Adaptor17;
            }
            else if (Organ_Name == "Shoulder_Left")
            {
                // "Shoulder_Left" mirrors "Shoulder_Right", using the _l elements stero_shoulder_l
                // and steel_shoulder_l1.
                Model_Element_GeometryModel3D = stero_shoulder_l.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial = Model_Element_GeometryModel3D.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_1 = steel_shoulder_l1.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_1 = Model_Element_GeometryModel3D_1.Material as System.Windows.Media.Media3D.DiffuseMaterial;


                Model_Element_DiffuseMaterial.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_1.Brush = System.Windows.Media.Brushes.LightSkyBlue;

                Is_Move_Model = true;
                MovingModel = "ShoulderLeft";

                // RightBottom_TextBlock is the label for "Shoulder_Left" and is recorded as
                // Last_Block.
                RightBottom_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = RightBottom_TextBlock;

            }
            else if (Organ_Name == "Arm_Left")
            {
                // "Arm_Left" mirrors "Arm_Right" with four elements, with tire1 taking the place
                // of tire0.
                Model_Element_GeometryModel3D = steel_shoulder_l2.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial = Model_Element_GeometryModel3D.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_1 = circle_t_l.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_1 = Model_Element_GeometryModel3D_1.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_2 = circle_shoulder1_l.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_2 = Model_Element_GeometryModel3D_2.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_3 = tire1.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_3 = Model_Element_GeometryModel3D_3.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_DiffuseMaterial.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_2.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_3.Brush = System.Windows.Media.Brushes.LightSkyBlue;


                Is_Move_Model = true;
                // Key "ArmLeft".
                MovingModel = "ArmLeft";

                // RightFoot_TextBlock is the label for "Arm_Left".
                RightFoot_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = RightFoot_TextBlock;

            }
            else if (Organ_Name == "Upperarm_Left")
            {
                // "Upperarm_Left" paints steel_uarm_l and stero_arm_l, mirroring the right-side
                // branch.
                Model_Element_GeometryModel3D = steel_uarm_l.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial = Model_Element_GeometryModel3D.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_1 = stero_arm_l.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_1 = Model_Element_GeometryModel3D_1.Material as System.Windows.Media.Media3D.DiffuseMaterial;


                Model_Element_DiffuseMaterial.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_1.Brush = System.Windows.Media.Brushes.LightSkyBlue;


                Is_Move_Model = true;
                // Key "UpperarmLeft".
                MovingModel = "UpperarmLeft";

                LeftUpperArm_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = LeftUpperArm_TextBlock;

            }
            else if (Organ_Name == "Hand_Left")
            {

                // "Hand_Left" mirrors "Hand_Right" with six elements, including the two
                // block-scoped jacket lookups below.
                Model_Element_GeometryModel3D = circle_arm_l.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial = Model_Element_GeometryModel3D.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_1 = stero_hand_l.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_1 = Model_Element_GeometryModel3D_1.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_2 = steel_hand_l.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_2 = Model_Element_GeometryModel3D_2.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_3 = jacket_hand_l.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_3 = Model_Element_GeometryModel3D_3.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                // These are block-scoped for the same reason as in "Hand_Right": the names are
                // reused in other sibling branches.
                System.Windows.Media.Media3D.GeometryModel3D Model_Element_GeometryModel3D_4;
                Model_Element_GeometryModel3D_4 = jacket_hand_l0.Content as System.Windows.Media.Media3D.GeometryModel3D;
                System.Windows.Media.Media3D.DiffuseMaterial Model_Element_DiffuseMaterial_4 = Model_Element_GeometryModel3D_4.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                System.Windows.Media.Media3D.GeometryModel3D Model_Element_GeometryModel3D_5;
                Model_Element_GeometryModel3D_5 = jacket_finger_l.Content as System.Windows.Media.Media3D.GeometryModel3D;
                System.Windows.Media.Media3D.DiffuseMaterial Model_Element_DiffuseMaterial_5 = Model_Element_GeometryModel3D_5.Material as System.Windows.Media.Media3D.DiffuseMaterial;


                Model_Element_DiffuseMaterial.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_2.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_3.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_4.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_5.Brush = System.Windows.Media.Brushes.LightSkyBlue;

                Is_Move_Model = true;
                // Key "HandLeft".
                MovingModel = "HandLeft";

                // LeftHand_TextBlock is the label for "Hand_Left".
                LeftHand_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = LeftHand_TextBlock;
            }

            else if (Organ_Name == "Bottom_Right")
            {
                // "Bottom_Right" paints two elements: steel_hip_r and circle_thigh_r.
                Model_Element_GeometryModel3D = steel_hip_r.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial = Model_Element_GeometryModel3D.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_1 = circle_thigh_r.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_1 = Model_Element_GeometryModel3D_1.Material as System.Windows.Media.Media3D.DiffuseMaterial;



                Model_Element_DiffuseMaterial.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_1.Brush = System.Windows.Media.Brushes.LightSkyBlue;

                Is_Move_Model = true;
                // Key "BottomRight".
                MovingModel = "BottomRight";

                // RightAnkel_TextBlock is the label for "Bottom_Right".
                RightAnkel_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = RightAnkel_TextBlock;

            }
            else if (Organ_Name == "Thigh_Right")
            {
                // "Thigh_Right" paints five elements. The fifth, circle_leg1_r, needs the
                // block-scoped _4 pair because the method-level locals stop at _3.
                Model_Element_GeometryModel3D = stero_thigh_r.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial = Model_Element_GeometryModel3D.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_1 = stero_wheel_r.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_1 = Model_Element_GeometryModel3D_1.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_2 = steel_thigh_r.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_2 = Model_Element_GeometryModel3D_2.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_3 = tire_joint_r.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_3 = Model_Element_GeometryModel3D_3.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                // These are block-scoped, so the same names can be declared again in "Leg_Right"
                // and the left-side branches.
                System.Windows.Media.Media3D.GeometryModel3D Model_Element_GeometryModel3D_4;
                Model_Element_GeometryModel3D_4 = circle_leg1_r.Content as System.Windows.Media.Media3D.GeometryModel3D;
                System.Windows.Media.Media3D.DiffuseMaterial Model_Element_DiffuseMaterial_4 = Model_Element_GeometryModel3D_4.Material as System.Windows.Media.Media3D.DiffuseMaterial;


                Model_Element_DiffuseMaterial.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_2.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_3.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_4.Brush = System.Windows.Media.Brushes.LightSkyBlue;

                Is_Move_Model = true;
                // Key "ThighRight".
                MovingModel = "ThighRight";

                // LeftShoulder_TextBlock is the label for "Thigh_Right".
                LeftShoulder_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = LeftShoulder_TextBlock;

            }
            else if (Organ_Name == "Leg_Right")
            {
                // "Leg_Right" paints six elements: two stero parts, one steel part, two jackets
                // and circle_leg2_r.
                Model_Element_GeometryModel3D = stero_leg_r.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial = Model_Element_GeometryModel3D.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_1 = stero_ankel_r.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_1 = Model_Element_GeometryModel3D_1.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_2 = steel_leg_r.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_2 = Model_Element_GeometryModel3D_2.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_3 = jacket_leg_r0.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_3 = Model_Element_GeometryModel3D_3.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                // These are block-scoped locals, as in the other branches that need more than four
                // elements.
                System.Windows.Media.Media3D.GeometryModel3D Model_Element_GeometryModel3D_4;
                Model_Element_GeometryModel3D_4 = jacket_leg_r1.Content as System.Windows.Media.Media3D.GeometryModel3D;
                System.Windows.Media.Media3D.DiffuseMaterial Model_Element_DiffuseMaterial_4 = Model_Element_GeometryModel3D_4.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                System.Windows.Media.Media3D.GeometryModel3D Model_Element_GeometryModel3D_5;
                Model_Element_GeometryModel3D_5 = circle_leg2_r.Content as System.Windows.Media.Media3D.GeometryModel3D;
                System.Windows.Media.Media3D.DiffuseMaterial Model_Element_DiffuseMaterial_5 = Model_Element_GeometryModel3D_5.Material as System.Windows.Media.Media3D.DiffuseMaterial;


                Model_Element_DiffuseMaterial.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_2.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_3.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_4.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_5.Brush = System.Windows.Media.Brushes.LightSkyBlue;


                Is_Move_Model = true;
                // Key "LegRight".
                MovingModel = "LegRight";

                // RightShoulder_TextBlock is the label for "Leg_Right".
                RightShoulder_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = RightShoulder_TextBlock;

            }

            else if (Organ_Name == "Ankel_Right")
            {
                // "Ankel_Right" paints steel_ankel_r and circle_foot_r. The spelling "Ankel" must
                // be passed in exactly as written here for this branch to match.
                Model_Element_GeometryModel3D = steel_ankel_r.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial = Model_Element_GeometryModel3D.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_1 = circle_foot_r.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_1 = Model_Element_GeometryModel3D_1.Material as System.Windows.Media.Media3D.DiffuseMaterial;



                Model_Element_DiffuseMaterial.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_1.Brush = System.Windows.Media.Brushes.LightSkyBlue;


                Is_Move_Model = true;
                // Key "AnkelRight", which keeps the same spelling as the incoming name.
                MovingModel = "AnkelRight";

                // LeftBottom_TextBlock is the label for "Ankel_Right".
                LeftBottom_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = LeftBottom_TextBlock;


            }
            else if (Organ_Name == "Foot_Right")
            {
                // "Foot_Right" paints three elements: stero_foot_r and two jacket pieces. It uses
                // only the first three method-level pairs.
                Model_Element_GeometryModel3D = stero_foot_r.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial = Model_Element_GeometryModel3D.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_1 = jacket_foot_r0.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_1 = Model_Element_GeometryModel3D_1.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_2 = jacket_foot_r1.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_2 = Model_Element_GeometryModel3D_2.Material as System.Windows.Media.Media3D.DiffuseMaterial;



                Model_Element_DiffuseMaterial.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_2.Brush = System.Windows.Media.Brushes.LightSkyBlue;


                Is_Move_Model = true;
                // Key "FootRight".
                MovingModel = "FootRight";

                // LeftFoot_TextBlock is the label for "Foot_Right".
                LeftFoot_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = LeftFoot_TextBlock;


            }


            else if (Organ_Name == "Bottom_Left")
            {
                // "Bottom_Left" mirrors "Bottom_Right" with steel_hip_l and circle_thigh_l.
                Model_Element_GeometryModel3D = steel_hip_l.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial = Model_Element_GeometryModel3D.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_1 = circle_thigh_l.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_1 = Model_Element_GeometryModel3D_1.Material as System.Windows.Media.Media3D.DiffuseMaterial;



                Model_Element_DiffuseMaterial.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_1.Brush = System.Windows.Media.Brushes.LightSkyBlue;

                Is_Move_Model = true;
                // Key "BottomLeft".
                MovingModel = "BottomLeft";

                // LeftThigh_TextBlock is the label for "Bottom_Left".
                LeftThigh_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = LeftThigh_TextBlock;

            }
            else if (Organ_Name == "Thigh_Left")
            {
                // "Thigh_Left" mirrors "Thigh_Right" with five elements, the fifth held in a
                // block-scoped _4 pair.
                Model_Element_GeometryModel3D = stero_thigh_l.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial = Model_Element_GeometryModel3D.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_1 = stero_wheel_l.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_1 = Model_Element_GeometryModel3D_1.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_2 = steel_thigh_l.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_2 = Model_Element_GeometryModel3D_2.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_3 = tire_joint_l.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_3 = Model_Element_GeometryModel3D_3.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                System.Windows.Media.Media3D.GeometryModel3D Model_Element_GeometryModel3D_4;
                Model_Element_GeometryModel3D_4 = circle_leg1_l.Content as System.Windows.Media.Media3D.GeometryModel3D;
                System.Windows.Media.Media3D.DiffuseMaterial Model_Element_DiffuseMaterial_4 = Model_Element_GeometryModel3D_4.Material as System.Windows.Media.Media3D.DiffuseMaterial;


                Model_Element_DiffuseMaterial.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_2.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_3.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_4.Brush = System.Windows.Media.Brushes.LightSkyBlue;

                Is_Move_Model = true;
                // Key "ThighLeft".
                MovingModel = "ThighLeft";

                // LeftLeg_TextBlock is the label for "Thigh_Left".
                LeftLeg_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = LeftLeg_TextBlock;

            }
            else if (Organ_Name == "Leg_Left")
            {
                // "Leg_Left" mirrors "Leg_Right" with six elements.
                Model_Element_GeometryModel3D = stero_leg_l.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial = Model_Element_GeometryModel3D.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_1 = stero_ankel_l.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_1 = Model_Element_GeometryModel3D_1.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_2 = steel_leg_l.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_2 = Model_Element_GeometryModel3D_2.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_3 = jacket_leg_l0.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_3 = Model_Element_GeometryModel3D_3.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                System.Windows.Media.Media3D.GeometryModel3D Model_Element_GeometryModel3D_4;
                Model_Element_GeometryModel3D_4 = jacket_leg_l1.Content as System.Windows.Media.Media3D.GeometryModel3D;
                System.Windows.Media.Media3D.DiffuseMaterial Model_Element_DiffuseMaterial_4 = Model_Element_GeometryModel3D_4.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                System.Windows.Media.Media3D.GeometryModel3D Model_Element_GeometryModel3D_5;
                Model_Element_GeometryModel3D_5 = circle_leg2_l.Content as System.Windows.Media.Media3D.GeometryModel3D;
                System.Windows.Media.Media3D.DiffuseMaterial Model_Element_DiffuseMaterial_5 = Model_Element_GeometryModel3D_5.Material as System.Windows.Media.Media3D.DiffuseMaterial;


                Model_Element_DiffuseMaterial.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_2.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_3.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_4.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_5.Brush = System.Windows.Media.Brushes.LightSkyBlue;


                Is_Move_Model = true;
                // Key "LegLeft".
                MovingModel = "LegLeft";

                // LeftAnkel_TextBlock is the label for "Leg_Left".
                LeftAnkel_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = LeftAnkel_TextBlock;

            }

            else if (Organ_Name == "Ankel_Left")
            {
                // "Ankel_Left" paints steel_ankel_l and circle_foot_l.
                Model_Element_GeometryModel3D = steel_ankel_l.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial = Model_Element_GeometryModel3D.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_1 = circle_foot_l.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_1 = Model_Element_GeometryModel3D_1.Material as System.Windows.Media.Media3D.DiffuseMaterial;



                Model_Element_DiffuseMaterial.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_1.Brush = System.Windows.Media.Brushes.LightSkyBlue;


                Is_Move_Model = true;
                // Key "AnkelLeft".
                MovingModel = "AnkelLeft";

                // RightThigh_TextBlock is the label for "Ankel_Left".
                RightThigh_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = RightThigh_TextBlock;


            }

            else if (Organ_Name == "Foot_Left")
            {
                // "Foot_Left" mirrors "Foot_Right" with three elements.
                Model_Element_GeometryModel3D = stero_foot_l.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial = Model_Element_GeometryModel3D.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_1 = jacket_foot_l0.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_1 = Model_Element_GeometryModel3D_1.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_2 = jacket_foot_l1.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_2 = Model_Element_GeometryModel3D_2.Material as System.Windows.Media.Media3D.DiffuseMaterial;



                Model_Element_DiffuseMaterial.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_2.Brush = System.Windows.Media.Brushes.LightSkyBlue;


                Is_Move_Model = true;
                // Key "FootLeft".
                MovingModel = "FootLeft";

                // RightLeg_TextBlock is the label for "Foot_Left".
                RightLeg_TextBlock.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = RightLeg_TextBlock;


            }
            else if (Organ_Name == "Breast")
            {
                // "Breast" paints the three jacket_breast pieces and steel_bodyjoint, filling all
                // four method-level pairs.
                Model_Element_GeometryModel3D = jacket_breast_0.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial = Model_Element_GeometryModel3D.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_1 = jacket_breast_1.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_1 = Model_Element_GeometryModel3D_1.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_2 = jacket_breast_2.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_2 = Model_Element_GeometryModel3D_2.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_GeometryModel3D_3 = steel_bodyjoint.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial_3 = Model_Element_GeometryModel3D_3.Material as System.Windows.Media.Media3D.DiffuseMaterial;


                Model_Element_DiffuseMaterial.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_1.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_2.Brush = System.Windows.Media.Brushes.LightSkyBlue;
                Model_Element_DiffuseMaterial_3.Brush = System.Windows.Media.Brushes.LightSkyBlue;

                Is_Move_Model = true;
                // The name has no underscore, so the key "Breast" is identical to the incoming
                // name.
                MovingModel = "Breast";

                // Extra_Adaptor18 is the label for "Breast".
                Extra_Adaptor18.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = Extra_Adaptor18;
            }
            else if (Organ_Name == "Tire2")
            {
                // "Tire2" paints only tire2, so it uses just the first pair of locals.
                Model_Element_GeometryModel3D = tire2.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial = Model_Element_GeometryModel3D.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_DiffuseMaterial.Brush = System.Windows.Media.Brushes.LightSkyBlue;

                Is_Move_Model = true;
                // This key is not the name with its underscore removed. "Tire2" maps to
                // "TireLeft", so code reading MovingModel must use "TireLeft" rather than "Tire2".
                MovingModel = "TireLeft";

                // Extra_Adaptor20 is the label for "Tire2".
                Extra_Adaptor20.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = Extra_Adaptor20;
            }
            else if (Organ_Name == "Tire3")
            {
                // "Tire3" paints only tire3.
                Model_Element_GeometryModel3D = tire3.Content as System.Windows.Media.Media3D.GeometryModel3D;
                Model_Element_DiffuseMaterial = Model_Element_GeometryModel3D.Material as System.Windows.Media.Media3D.DiffuseMaterial;

                Model_Element_DiffuseMaterial.Brush = System.Windows.Media.Brushes.LightSkyBlue;

                Is_Move_Model = true;
                // "Tire3" maps to the key "TireRight", a fixed mapping that does not follow the
                // incoming name.
                MovingModel = "TireRight";

                // Extra_Adaptor19 is the label for "Tire3" and becomes Last_Block.
                Extra_Adaptor19.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = Extra_Adaptor19;
            }
        }

    }
}
