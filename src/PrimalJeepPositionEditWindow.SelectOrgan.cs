/*
 * Highlights one named group of robot parts in the 3D view and marks one slider caption, based on
 * a part-name string. Select_Organ first calls the two reset helpers. It then picks at most one
 * branch by exact string match. Each branch colours the DiffuseMaterial of every GeometryModel3D
 * in its group LightSkyBlue, sets Is_Move_Model to true, stores a key in MovingModel, turns one
 * caption TextBlock dark red and keeps that caption in Last_Block. The parts and captions are
 * fields that InitializeComponent builds, and the casts depend on AddPart having given every part
 * a GeometryModel3D with a DiffuseMaterial.
 */
#pragma warning disable 1591

using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace WPFRobotX {
    
    
    /// <summary>
    /// PrimalJeepPositionEditWindow
    /// </summary>
    public partial class PrimalJeepPositionEditWindow : System.Windows.Window {
        
		/// <summary>
		/// Organ_Name is compared with string ==, so matching is exact and case-sensitive:
		/// "shoulder_right" or "Shoulder_Right " selects nothing. A null or unknown name falls
		/// through all 21 branches. The resets still run, but Is_Move_Model, MovingModel and
		/// Last_Block keep their earlier values. Every branch follows the same pattern: cast its
		/// parts, set their brushes, then make the same four writes.
		/// </summary>
		private void Select_Organ(string Organ_Name )
		{
			// Both resets run before the branch, so the colours and caption a branch sets come
			// after them and are still in place when the method returns.
			Reset_All_Brushes();

			Reset_All_Textblock();


			// Each name is the only key for its group. The parts are listed field by field, so
			// adding a part to a group means adding another Content/Material pair and another
			// Brush write in that branch.
			if(Organ_Name=="Shoulder_Right")
			{
				// Content and Material are cast with as. AddPart gives every part a
				// GeometryModel3D whose Material is a DiffuseMaterial, so both casts return
				// objects. If a part's Content or Material were replaced by another type, the cast
				// would give null and the next member access would throw NullReferenceException.
				var _Model3d = ((stero_shoulder_r.Content )as GeometryModel3D );
				var _Material = ((_Model3d.Material )as DiffuseMaterial );

				var _Model3d1 = ((steel_shoulder_r1.Content )as GeometryModel3D );
				var _Material1 = ((_Model3d1.Material )as DiffuseMaterial );


                // Brushes.LightSkyBlue is a single shared, frozen brush, so every highlighted
                // material points to the same brush instance.
                _Material.Brush = ( Brushes.LightSkyBlue );
                _Material1.Brush = ( Brushes.LightSkyBlue );


				// Every branch sets this to true, and nothing in this method sets it back to
				// false.
				Is_Move_Model = true;

				// MovingModel uses its own spelling, not Organ_Name: the underscore is dropped, so
				// input "Shoulder_Right" stores "ShoulderRight".
				MovingModel = "ShoulderRight";

                // In InitializeComponent this caption heads the BackArmRightSlider row, so that
                // row is marked for this group.
                RightUpperArm_TextBlock.Foreground = (Brushes.DarkRed);

				// Last_Block holds the one caption this call turned dark red.
				Last_Block = RightUpperArm_TextBlock;
			}
			else
			if(Organ_Name=="Arm_Right")
			{
				// The right arm group has four parts, including the wheel model tire0.
				var _Model3d = ((steel_shoulder_r2.Content )as GeometryModel3D );
				var _Material = ((_Model3d.Material )as DiffuseMaterial );

				var _Model3d1 = ((circle_t_r.Content )as GeometryModel3D );
				var _Material1 = ((_Model3d1.Material )as DiffuseMaterial );
				
				var _Model3d2 = ((circle_shoulder1_r.Content )as GeometryModel3D );
				var _Material2 = ((_Model3d2.Material )as DiffuseMaterial );
				
				var _Model3d3 = ((tire0.Content )as GeometryModel3D );
				var _Material3 = ((_Model3d3.Material )as DiffuseMaterial );


                // The four brush writes come after all four casts, so a failed cast throws before
                // any part of this group changes colour.
                _Material.Brush = (Brushes.LightSkyBlue);
                _Material1.Brush = (Brushes.LightSkyBlue);
                _Material2.Brush = (Brushes.LightSkyBlue);
                _Material3.Brush = (Brushes.LightSkyBlue);


				Is_Move_Model = true;

				// Input "Arm_Right" is stored as "ArmRight".
				MovingModel = "ArmRight";

                // RightHand_TextBlock is the caption of the RightHandSlider row.
                RightHand_TextBlock.Foreground = (Brushes.DarkRed);

				Last_Block = RightHand_TextBlock;
			}
			else
			if(Organ_Name=="Upperarm_Right")
			{
				// Two parts, the steel and stero upper-arm pieces on the right side.
				var _Model3d = ((steel_uarm_r.Content )as GeometryModel3D );
				var _Material = ((_Model3d.Material )as DiffuseMaterial );
				
				var _Model3d1 = ((stero_arm_r.Content )as GeometryModel3D );
				var _Material1 = ((_Model3d1.Material )as DiffuseMaterial );


                _Material.Brush = (Brushes.LightSkyBlue);
                _Material1.Brush = (Brushes.LightSkyBlue);


				Is_Move_Model = true;

				// Stored as "UpperarmRight".
				MovingModel = "UpperarmRight";

                // The caption marked here is Head_TextBlock, which heads the HeadSlider row.
                Head_TextBlock.Foreground = (Brushes.DarkRed);

				Last_Block = Head_TextBlock;
			}
			else
			if(Organ_Name=="Hand_Right")
			{
				// The right hand group has six parts. Hand_Left, Leg_Right and Leg_Left are the
				// other six-part groups.
				var _Model3d = ((circle_arm_r.Content )as GeometryModel3D );
				var _Material = ((_Model3d.Material )as DiffuseMaterial );
				
				var _Model3d1 = ((stero_hand_r.Content )as GeometryModel3D );
				var _Material1 = ((_Model3d1.Material )as DiffuseMaterial );
				
				var _Model3d2 = ((steel_hand_r.Content )as GeometryModel3D );
				var _Material2 = ((_Model3d2.Material )as DiffuseMaterial );
				
				var _Model3d3 = ((jacket_hand_r.Content )as GeometryModel3D );
				var _Material3 = ((_Model3d3.Material )as DiffuseMaterial );
				
				var _Model3d4 = ((jacket_hand_r0.Content )as GeometryModel3D );
				var _Material4 = ((_Model3d4.Material )as DiffuseMaterial );
				
				var _Model3d5 = ((jacket_finger_r.Content )as GeometryModel3D );
				var _Material5 = ((_Model3d5.Material )as DiffuseMaterial );


                // The brushes are set in the same order as the casts above, from _Material to
                // _Material5.
                _Material.Brush = (Brushes.LightSkyBlue);
                _Material1.Brush = (Brushes.LightSkyBlue);
                _Material2.Brush = (Brushes.LightSkyBlue);
                _Material3.Brush = (Brushes.LightSkyBlue);
                _Material4.Brush = (Brushes.LightSkyBlue);
                _Material5.Brush = (Brushes.LightSkyBlue);


				Is_Move_Model = true;

				MovingModel = "HandRight";

                // Extra_Adaptor17 is the caption of Extra_Adaptor_Slider17, an extra row that
                // keeps the 0 to 250 range.
                Extra_Adaptor17.Foreground = (Brushes.DarkRed);

				Last_Block = Extra_Adaptor17;
			}
			else
			if(Organ_Name=="Shoulder_Left")
			{
				// The left side mirrors the right side, using _l fields in place of _r.
				var _Model3d = ((stero_shoulder_l.Content )as GeometryModel3D );
				var _Material = ((_Model3d.Material )as DiffuseMaterial );

				var _Model3d1 = ((steel_shoulder_l1.Content )as GeometryModel3D );
				var _Material1 = ((_Model3d1.Material )as DiffuseMaterial );


                _Material.Brush = (Brushes.LightSkyBlue);
                _Material1.Brush = (Brushes.LightSkyBlue);


				Is_Move_Model = true;

				MovingModel = "ShoulderLeft";

                // This group marks RightBottom_TextBlock, the caption of the RightBottomSlider
                // row.
                RightBottom_TextBlock.Foreground = (Brushes.DarkRed);

				Last_Block = RightBottom_TextBlock;
			}
			else
			if(Organ_Name=="Arm_Left")
			{
				var _Model3d = ((steel_shoulder_l2.Content )as GeometryModel3D );
				var _Material = ((_Model3d.Material )as DiffuseMaterial );

				var _Model3d1 = ((circle_t_l.Content )as GeometryModel3D );
				var _Material1 = ((_Model3d1.Material )as DiffuseMaterial );
				
				var _Model3d2 = ((circle_shoulder1_l.Content )as GeometryModel3D );
				var _Material2 = ((_Model3d2.Material )as DiffuseMaterial );
				
				// The wheel model here is tire1, mirroring tire0 in the Arm_Right branch.
				var _Model3d3 = ((tire1.Content )as GeometryModel3D );
				var _Material3 = ((_Model3d3.Material )as DiffuseMaterial );
	

                _Material.Brush = (Brushes.LightSkyBlue);
                _Material1.Brush = (Brushes.LightSkyBlue);
                _Material2.Brush = (Brushes.LightSkyBlue);
                _Material3.Brush = (Brushes.LightSkyBlue);


				Is_Move_Model = true;

				MovingModel = "ArmLeft";

                // RightFoot_TextBlock heads the RightFootSlider row.
                RightFoot_TextBlock.Foreground = (Brushes.DarkRed);

				Last_Block = RightFoot_TextBlock;
			}
			else
			if(Organ_Name=="Upperarm_Left")
			{
				var _Model3d = ((steel_uarm_l.Content )as GeometryModel3D );
				var _Material = ((_Model3d.Material )as DiffuseMaterial );
				
				var _Model3d1 = ((stero_arm_l.Content )as GeometryModel3D );
				var _Material1 = ((_Model3d1.Material )as DiffuseMaterial );


                _Material.Brush = (Brushes.LightSkyBlue);
                _Material1.Brush = (Brushes.LightSkyBlue);


				Is_Move_Model = true;

				MovingModel = "UpperarmLeft";

                // LeftUpperArm_TextBlock heads BackArmLeftSlider, the left counterpart of the row
                // marked for Shoulder_Right.
                LeftUpperArm_TextBlock.Foreground = (Brushes.DarkRed);

				Last_Block = LeftUpperArm_TextBlock;
			}
			else
			if(Organ_Name=="Hand_Left")
			{
				var _Model3d = ((circle_arm_l.Content )as GeometryModel3D );
				var _Material = ((_Model3d.Material )as DiffuseMaterial );
				
				var _Model3d1 = ((stero_hand_l.Content )as GeometryModel3D );
				var _Material1 = ((_Model3d1.Material )as DiffuseMaterial );
				
				var _Model3d2 = ((steel_hand_l.Content )as GeometryModel3D );
				var _Material2 = ((_Model3d2.Material )as DiffuseMaterial );
				
				var _Model3d3 = ((jacket_hand_l.Content )as GeometryModel3D );
				var _Material3 = ((_Model3d3.Material )as DiffuseMaterial );
				
				var _Model3d4 = ((jacket_hand_l0.Content )as GeometryModel3D );
				var _Material4 = ((_Model3d4.Material )as DiffuseMaterial );
				
				var _Model3d5 = ((jacket_finger_l.Content )as GeometryModel3D );
				var _Material5 = ((_Model3d5.Material )as DiffuseMaterial );


                _Material.Brush = (Brushes.LightSkyBlue);
                _Material1.Brush = (Brushes.LightSkyBlue);
                _Material2.Brush = (Brushes.LightSkyBlue);
                _Material3.Brush = (Brushes.LightSkyBlue);
                _Material4.Brush = (Brushes.LightSkyBlue);
                _Material5.Brush = (Brushes.LightSkyBlue);


				Is_Move_Model = true;

				MovingModel = "HandLeft";

                // LeftHand_TextBlock heads the LeftHandSlider row.
                LeftHand_TextBlock.Foreground = (Brushes.DarkRed);

				Last_Block = LeftHand_TextBlock;
			}
			else
			if(Organ_Name=="Bottom_Right")
			{
				// Two parts: the steel hip piece and the thigh circle on the right side.
				var _Model3d = ((steel_hip_r.Content )as GeometryModel3D );
				var _Material = ((_Model3d.Material )as DiffuseMaterial );
				
				var _Model3d1 = ((circle_thigh_r.Content )as GeometryModel3D );
				var _Material1 = ((_Model3d1.Material )as DiffuseMaterial );


                _Material.Brush = (Brushes.LightSkyBlue);
                _Material1.Brush = (Brushes.LightSkyBlue);


				Is_Move_Model = true;

				MovingModel = "BottomRight";

                // RightAnkel_TextBlock heads the RightAnkleSlider row.
                RightAnkel_TextBlock.Foreground = (Brushes.DarkRed);

				Last_Block = RightAnkel_TextBlock;
			}
			else
			if(Organ_Name=="Thigh_Right")
			{
				// Five parts, including the wheel piece stero_wheel_r and tire_joint_r. Thigh_Left
				// is the only other five-part group.
				var _Model3d = ((stero_thigh_r.Content )as GeometryModel3D );
				var _Material = ((_Model3d.Material )as DiffuseMaterial );
				
				var _Model3d1 = ((stero_wheel_r.Content )as GeometryModel3D );
				var _Material1 = ((_Model3d1.Material )as DiffuseMaterial );
				
				var _Model3d2 = ((steel_thigh_r.Content )as GeometryModel3D );
				var _Material2 = ((_Model3d2.Material )as DiffuseMaterial );
				
				var _Model3d3 = ((tire_joint_r.Content )as GeometryModel3D );
				var _Material3 = ((_Model3d3.Material )as DiffuseMaterial );
				
				var _Model3d4 = ((circle_leg1_r.Content )as GeometryModel3D );
				var _Material4 = ((_Model3d4.Material )as DiffuseMaterial );


                _Material.Brush = (Brushes.LightSkyBlue);
                _Material1.Brush = (Brushes.LightSkyBlue);
                _Material2.Brush = (Brushes.LightSkyBlue);
                _Material3.Brush = (Brushes.LightSkyBlue);
                _Material4.Brush = (Brushes.LightSkyBlue);


				Is_Move_Model = true;

				MovingModel = "ThighRight";

                // LeftShoulder_TextBlock is the caption of the LeftArmSlider row.
                LeftShoulder_TextBlock.Foreground = (Brushes.DarkRed);

				Last_Block = LeftShoulder_TextBlock;
			}
			else
			if(Organ_Name=="Leg_Right")
			{
				// Six parts, including two jacket pieces and the second leg circle.
				var _Model3d = ((stero_leg_r.Content )as GeometryModel3D );
				var _Material = ((_Model3d.Material )as DiffuseMaterial );
				
				var _Model3d1 = ((stero_ankel_r.Content )as GeometryModel3D );
				var _Material1 = ((_Model3d1.Material )as DiffuseMaterial );
				
				var _Model3d2 = ((steel_leg_r.Content )as GeometryModel3D );
				var _Material2 = ((_Model3d2.Material )as DiffuseMaterial );
				
				var _Model3d3 = ((jacket_leg_r0.Content )as GeometryModel3D );
				var _Material3 = ((_Model3d3.Material )as DiffuseMaterial );
				
				var _Model3d4 = ((jacket_leg_r1.Content )as GeometryModel3D );
				var _Material4 = ((_Model3d4.Material )as DiffuseMaterial );
				
				var _Model3d5 = ((circle_leg2_r.Content )as GeometryModel3D );
				var _Material5 = ((_Model3d5.Material )as DiffuseMaterial );


                _Material.Brush = (Brushes.LightSkyBlue);
                _Material1.Brush = (Brushes.LightSkyBlue);
                _Material2.Brush = (Brushes.LightSkyBlue);
                _Material3.Brush = (Brushes.LightSkyBlue);
                _Material4.Brush = (Brushes.LightSkyBlue);
                _Material5.Brush = (Brushes.LightSkyBlue);


				Is_Move_Model = true;

				MovingModel = "LegRight";

                // RightShoulder_TextBlock heads the RightArmSlider row.
                RightShoulder_TextBlock.Foreground = (Brushes.DarkRed);

				Last_Block = RightShoulder_TextBlock;
			}
			else
			if(Organ_Name=="Ankel_Right")
			{
				// Two parts: the steel ankle piece and the foot circle.
				var _Model3d = ((steel_ankel_r.Content )as GeometryModel3D );
				var _Material = ((_Model3d.Material )as DiffuseMaterial );
				
				var _Model3d1 = ((circle_foot_r.Content )as GeometryModel3D );
				var _Material1 = ((_Model3d1.Material )as DiffuseMaterial );

                _Material.Brush = (Brushes.LightSkyBlue);
                _Material1.Brush = (Brushes.LightSkyBlue);


				Is_Move_Model = true;

				MovingModel = "AnkelRight";

                // LeftBottom_TextBlock heads the LeftBottomSlider row.
                LeftBottom_TextBlock.Foreground = (Brushes.DarkRed);

				Last_Block = LeftBottom_TextBlock;
			}
			else
			if(Organ_Name=="Foot_Right")
			{
				// Three parts: the stero foot piece and two jacket foot pieces.
				var _Model3d = ((stero_foot_r.Content )as GeometryModel3D );
				var _Material = ((_Model3d.Material )as DiffuseMaterial );
				
				var _Model3d1 = ((jacket_foot_r0.Content )as GeometryModel3D );
				var _Material1 = ((_Model3d1.Material )as DiffuseMaterial );
				
				var _Model3d2 = ((jacket_foot_r1.Content )as GeometryModel3D );
				var _Material2 = ((_Model3d2.Material )as DiffuseMaterial );


                _Material.Brush = (Brushes.LightSkyBlue);
                _Material1.Brush = (Brushes.LightSkyBlue);
                _Material2.Brush = (Brushes.LightSkyBlue);


				Is_Move_Model = true;

				MovingModel = "FootRight";

                // LeftFoot_TextBlock heads the LeftFootSlider row.
                LeftFoot_TextBlock.Foreground = (Brushes.DarkRed);

				Last_Block = LeftFoot_TextBlock;
			}
			else
			if(Organ_Name=="Bottom_Left")
			{
				var _Model3d = ((steel_hip_l.Content )as GeometryModel3D );
				var _Material = ((_Model3d.Material )as DiffuseMaterial );
				
				var _Model3d1 = ((circle_thigh_l.Content )as GeometryModel3D );
				var _Material1 = ((_Model3d1.Material )as DiffuseMaterial );


                _Material.Brush = (Brushes.LightSkyBlue);
                _Material1.Brush = (Brushes.LightSkyBlue);


				Is_Move_Model = true;

				MovingModel = "BottomLeft";

                // LeftThigh_TextBlock heads the LeftThighSlider row.
                LeftThigh_TextBlock.Foreground = (Brushes.DarkRed);

				Last_Block = LeftThigh_TextBlock;
			}
			else
			if(Organ_Name=="Thigh_Left")
			{
				var _Model3d = ((stero_thigh_l.Content )as GeometryModel3D );
				var _Material = ((_Model3d.Material )as DiffuseMaterial );
				
				var _Model3d1 = ((stero_wheel_l.Content )as GeometryModel3D );
				var _Material1 = ((_Model3d1.Material )as DiffuseMaterial );
				
				var _Model3d2 = ((steel_thigh_l.Content )as GeometryModel3D );
				var _Material2 = ((_Model3d2.Material )as DiffuseMaterial );
				
				var _Model3d3 = ((tire_joint_l.Content )as GeometryModel3D );
				var _Material3 = ((_Model3d3.Material )as DiffuseMaterial );
				
				var _Model3d4 = ((circle_leg1_l.Content )as GeometryModel3D );
				var _Material4 = ((_Model3d4.Material )as DiffuseMaterial );


                _Material.Brush = (Brushes.LightSkyBlue);
                _Material1.Brush = (Brushes.LightSkyBlue);
                _Material2.Brush = (Brushes.LightSkyBlue);
                _Material3.Brush = (Brushes.LightSkyBlue);
                _Material4.Brush = (Brushes.LightSkyBlue);


				Is_Move_Model = true;

				MovingModel = "ThighLeft";

                // LeftLeg_TextBlock heads the LeftLegSlider row.
                LeftLeg_TextBlock.Foreground = (Brushes.DarkRed);

				Last_Block = LeftLeg_TextBlock;
			}
			else
			if(Organ_Name=="Leg_Left")
			{
				var _Model3d = ((stero_leg_l.Content )as GeometryModel3D );
				var _Material = ((_Model3d.Material )as DiffuseMaterial );
				
				var _Model3d1 = ((stero_ankel_l.Content )as GeometryModel3D );
				var _Material1 = ((_Model3d1.Material )as DiffuseMaterial );
				
				var _Model3d2 = ((steel_leg_l.Content )as GeometryModel3D );
				var _Material2 = ((_Model3d2.Material )as DiffuseMaterial );
				
				var _Model3d3 = ((jacket_leg_l0.Content )as GeometryModel3D );
				var _Material3 = ((_Model3d3.Material )as DiffuseMaterial );
				
				var _Model3d4 = ((jacket_leg_l1.Content )as GeometryModel3D );
				var _Material4 = ((_Model3d4.Material )as DiffuseMaterial );
				
				var _Model3d5 = ((circle_leg2_l.Content )as GeometryModel3D );
				var _Material5 = ((_Model3d5.Material )as DiffuseMaterial );


                _Material.Brush = (Brushes.LightSkyBlue);
                _Material1.Brush = (Brushes.LightSkyBlue);
                _Material2.Brush = (Brushes.LightSkyBlue);
                _Material3.Brush = (Brushes.LightSkyBlue);
                _Material4.Brush = (Brushes.LightSkyBlue);
                _Material5.Brush = (Brushes.LightSkyBlue);


				Is_Move_Model = true;

				MovingModel = "LegLeft";

                // LeftAnkel_TextBlock heads the LeftAnkleSlider row.
                LeftAnkel_TextBlock.Foreground = (Brushes.DarkRed);

				Last_Block = LeftAnkel_TextBlock;
			}
			else
			if(Organ_Name=="Ankel_Left")
			{
				var _Model3d = ((steel_ankel_l.Content )as GeometryModel3D );
				var _Material = ((_Model3d.Material )as DiffuseMaterial );
				
				var _Model3d1 = ((circle_foot_l.Content )as GeometryModel3D );
				var _Material1 = ((_Model3d1.Material )as DiffuseMaterial );


                _Material.Brush = (Brushes.LightSkyBlue);
                _Material1.Brush = (Brushes.LightSkyBlue);


				Is_Move_Model = true;

				MovingModel = "AnkelLeft";

                // RightThigh_TextBlock heads the RightThighSlider row.
                RightThigh_TextBlock.Foreground = (Brushes.DarkRed);

				Last_Block = RightThigh_TextBlock;
			}
			else
			if(Organ_Name=="Foot_Left")
			{
				var _Model3d = ((stero_foot_l.Content )as GeometryModel3D );
				var _Material = ((_Model3d.Material )as DiffuseMaterial );
				
				var _Model3d1 = ((jacket_foot_l0.Content )as GeometryModel3D );
				var _Material1 = ((_Model3d1.Material )as DiffuseMaterial );
				
				var _Model3d2 = ((jacket_foot_l1.Content )as GeometryModel3D );
				var _Material2 = ((_Model3d2.Material )as DiffuseMaterial );


                _Material.Brush = (Brushes.LightSkyBlue);
                _Material1.Brush = (Brushes.LightSkyBlue);
                _Material2.Brush = (Brushes.LightSkyBlue);


				Is_Move_Model = true;

				MovingModel = "FootLeft";

                // RightLeg_TextBlock heads the RightLegSlider row.
                RightLeg_TextBlock.Foreground = (Brushes.DarkRed);

				Last_Block = RightLeg_TextBlock;
			}
			else
			if(Organ_Name=="Breast")
			{
				// This group has three jacket breast parts plus steel_bodyjoint. Some parts belong
				// to no group at all: those built without a transform (neck, circle_body, body2,
				// head0 to head2, the jacket_back pieces and window_back), plus circle_hip_l/r and
				// circle_shoulder2_l/r.
				var _Model3d = ((jacket_breast_0.Content )as GeometryModel3D );
				var _Material = ((_Model3d.Material )as DiffuseMaterial );
				
				var _Model3d1 = ((jacket_breast_1.Content )as GeometryModel3D );
				var _Material1 = ((_Model3d1.Material )as DiffuseMaterial );
				
				var _Model3d2 = ((jacket_breast_2.Content )as GeometryModel3D );
				var _Material2 = ((_Model3d2.Material )as DiffuseMaterial );
				
				var _Model3d3 = ((steel_bodyjoint.Content )as GeometryModel3D );
				var _Material3 = ((_Model3d3.Material )as DiffuseMaterial );


                _Material.Brush = (Brushes.LightSkyBlue);
                _Material1.Brush = (Brushes.LightSkyBlue);
                _Material2.Brush = (Brushes.LightSkyBlue);
                _Material3.Brush = (Brushes.LightSkyBlue);


				Is_Move_Model = true;

				// This is the only branch where MovingModel equals Organ_Name unchanged.
				MovingModel = "Breast";

                // Extra_Adaptor18 is the caption of Extra_Adaptor_Slider18, which keeps the 0 to
                // 250 range.
                Extra_Adaptor18.Foreground = (Brushes.DarkRed);

				Last_Block = Extra_Adaptor18;
			}
			else
			if(Organ_Name=="Tire2")
			{
				// Single-part group: only tire2 is highlighted.
				var _Model3d = ((tire2.Content )as GeometryModel3D );
				var _Material = ((_Model3d.Material )as DiffuseMaterial );

                _Material.Brush = (Brushes.LightSkyBlue);


				Is_Move_Model = true;

				// Input "Tire2" is stored as "TireLeft", so the number in the name does not carry
				// over.
				MovingModel = "TireLeft";

                // Extra_Adaptor_Slider20, headed by this caption, is one of the two sliders
                // InitializeComponent widens to -100..100, so its value can go below zero.
                Extra_Adaptor20.Foreground = (Brushes.DarkRed);

				Last_Block = Extra_Adaptor20;
			}
			else
			if(Organ_Name=="Tire3")
			{
				// Single-part group: only tire3 is highlighted.
				var _Model3d = ((tire3.Content )as GeometryModel3D );
				var _Material = ((_Model3d.Material )as DiffuseMaterial );

                _Material.Brush = (Brushes.LightSkyBlue);


				Is_Move_Model = true;

				// Input "Tire3" is stored as "TireRight".
				MovingModel = "TireRight";

                // Extra_Adaptor19 heads the other slider with the -100..100 range.
                Extra_Adaptor19.Foreground = (Brushes.DarkRed);

				Last_Block = Extra_Adaptor19;
			}
		}
    }
}
