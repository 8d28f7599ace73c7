/*
 * Poses a 3D model by rotating groups of MatrixTransform3D parts when joint sliders change, and
 * orbits the viewport camera with the mouse. Slider values are kept in the shared LastSlider
 * array: slots 0 to 4 for the left chain, 5 to 9 for the right chain, and 18 for the breast group.
 * Each joint method rotates by the difference between the stored and the new value, about a fixed
 * axis and a pivot given in the coordinates of the pose where the joints above it read 0. A child
 * joint therefore drives its parent joints to 0 starting at the root, applies its own rotation,
 * restores the parents innermost first, and then stores its new value. MoveCamera works on its own
 * and keeps LastCursorPosition as its state between calls.
 */
namespace WPFRobotX {
	using System.Resources;
	using System.Windows;
	using System.Windows.Automation;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Ink;
	using System.Windows.Markup;
	using System.Windows.Media;
	using System.Windows.Media.Animation;
	using System.Windows.Media.Media3D;
	
	
	/// <summary>
	/// PrimalJeepPositionEditWindow
	/// </summary>
	public partial class PrimalJeepPositionEditWindow : System.Windows.Window {
		/// <summary>
		/// Rotates the five right ankle and foot parts about the X axis through (0, 60.908,
		/// -42.590), the same pivot the left ankle uses. Because the axis is X, the x coordinate of
		/// the pivot has no effect. p is the new value for slot 8.
		/// </summary>
		private void Rotated_RightAnkle(double p) {
             // The angle in degrees is old minus new, so raising the slider turns the parts
             // negatively. Going from 10 to 25 gives -15 degrees, and moving back to 10 later
             // gives +15, which undoes it exactly.
             double distancia = this.LastSlider[8] - p;
             // Exact comparison. A repeated value, or a call with 0 on a joint already at 0,
             // changes nothing, and the nested calls with 0 rely on this to do nothing.
             if (distancia == 0)
                 return;
             // Slots 5, 6 and 7 are read before the calls with 0 below. The values used to restore
             // the parents afterwards are therefore the ones from before this call.
             double pAthigh = this.LastSlider[5];
             double pAleg= this.LastSlider[6];
             double pAfoot = this.LastSlider[7];
             // Parents are zeroed from the root down. This puts the fixed pivot below where it
             // lies in the value-0 pose. Rotating about it while a parent is still turned would
             // swing the parts about a point the ankle no longer occupies.
             Rotated_RightBottom(0d);
             Rotated_RightThigh(0d);
             Rotated_RightLeg(0d);
             // Matrix3D is a struct, so each .Matrix read is a copy. RotateAt changes only the
             // local copy, and the result reaches the scene only when it is assigned back below.
             MatrixTransform3D m6_0Transform = this.steel_ankel_r_Matrix;
             Matrix3D m6_0 = m6_0Transform.Matrix;
             MatrixTransform3D m7Transform = this.stero_foot_r_Matrix;
             Matrix3D m7 = m7Transform.Matrix;
             MatrixTransform3D m8Transform = this.circle_foot_r_Matrix;
             Matrix3D m8 = m8Transform.Matrix;
             MatrixTransform3D m9Transform = this.jacket_foot_r0_Matrix;
             Matrix3D m9 = m9Transform.Matrix;
             MatrixTransform3D m10Transform = this.jacket_foot_r1_Matrix;
             Matrix3D m10 = m10Transform.Matrix;
             // The Quaternion angle is in degrees. RotateAt appends the rotation after each part's
             // existing transform, so it acts in the coordinates the part already has in the
             // scene, not in the part's own local frame.
             m6_0.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 60.908, -42.590));
             m7.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 60.908, -42.590));
             m8.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 60.908, -42.590));
             m9.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 60.908, -42.590));
             m10.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 60.908, -42.590));
             // Assigning the Matrix property of each MatrixTransform3D is what moves the rendered
             // parts.
             this.steel_ankel_r_Matrix.Matrix = m6_0;
             this.stero_foot_r_Matrix.Matrix = m7;
             this.circle_foot_r_Matrix.Matrix = m8;
             this.jacket_foot_r0_Matrix.Matrix = m9;
             this.jacket_foot_r1_Matrix.Matrix = m10;
             // Restores the parents in the reverse of the zeroing order. pAfoot (slot 7) goes back
             // through Rotated_RightLeg, pAleg (slot 6) through Rotated_RightThigh, and pAthigh
             // (slot 5) through Rotated_RightBottom. Each restore rotates about its own value-0
             // pivot while the joints above it are still at 0.
             Rotated_RightLeg(pAfoot);
             Rotated_RightThigh(pAleg);
             Rotated_RightBottom(pAthigh);
             // Stored last so the next call's difference starts from the value just applied.
             this.LastSlider[8] = p; //save last sliders
        }
		/// <summary>
		/// Rotates three right foot parts, the stero foot and both foot jackets, about the Z axis
		/// through (-28.3, 20.908, 0). circle_foot_r is not among them. All four joints above it
		/// are zeroed first and restored afterwards.
		/// </summary>
		private void Rotated_RightFoot(double p) {
             // Same old-minus-new rule on slot 9. Going from 0 to 30 turns the group -30 degrees
             // about Z.
             double distancia = this.LastSlider[9] - p;
             if (distancia == 0)
                 return;
             // All four parent values, slots 5 to 8, are captured before any of those joints is
             // passed 0.
             double pAthigh = this.LastSlider[5];
             double pAleg = this.LastSlider[6];
             double pAfoot = this.LastSlider[7];
             double pAankle = this.LastSlider[8];
             // The ankle is zeroed last, after the joints above it, so its own pivot is already in
             // the value-0 pose when it turns back.
             Rotated_RightBottom(0d);
             Rotated_RightThigh(0d);
             Rotated_RightLeg(0d);
             Rotated_RightAnkle(0d);
             // Only these three transforms are read and written here. The rest of the leg stays
             // where the zeroed parents left it until they are restored.
             MatrixTransform3D m7Transform = this.stero_foot_r_Matrix;
             Matrix3D m7 = m7Transform.Matrix;
             MatrixTransform3D m9Transform = this.jacket_foot_r0_Matrix;
             Matrix3D m9 = m9Transform.Matrix;
             MatrixTransform3D m10Transform = this.jacket_foot_r1_Matrix;
             Matrix3D m10 = m10Transform.Matrix;
             // The pivot x is -28.3 here and 28.3 for the left foot. With a Z axis both the x and
             // y of the pivot matter, unlike the X-axis joints.
             m7.RotateAt(new Quaternion(new Vector3D(0.0, 0.0, 1.0), distancia), new Point3D(-28.3, 20.908, 0.0));
             m9.RotateAt(new Quaternion(new Vector3D(0.0, 0.0, 1.0), distancia), new Point3D(-28.3, 20.908, 0.0));
             m10.RotateAt(new Quaternion(new Vector3D(0.0, 0.0, 1.0), distancia), new Point3D(-28.3, 20.908, 0.0));
             this.stero_foot_r_Matrix.Matrix = m7;
             this.jacket_foot_r0_Matrix.Matrix = m9;
             this.jacket_foot_r1_Matrix.Matrix = m10;
             // Restored from the ankle outward to the root, the reverse of the zeroing order.
             Rotated_RightAnkle(pAankle);
             Rotated_RightLeg(pAfoot);
             Rotated_RightThigh(pAleg);
             Rotated_RightBottom(pAthigh);
             this.LastSlider[9] = p; //save last sliders
        }
		/// <summary>
		/// Root of the left chain: rotates all 19 left leg parts, hip through feet, about the Z
		/// axis through (37.000, 230.406, 0.000). It zeroes no other joint. Every other left joint
		/// calls it with 0 first and with its saved value last.
		/// </summary>
		private void Rotated_LeftBottom(double p) {
             // When a child joint calls this with 0, it rotates by the whole stored slot 0 value
             // and returns the leg to its value-0 swing. For example, a stored 12 gives a +12
             // degree turn.
             double distancia = this.LastSlider[0] - p;
             if (distancia == 0)
                 return;
             // The transforms are numbered m0_0 to m0_18, and the other left methods keep the same
             // m0_ number for the same part in the subsets they move.
             MatrixTransform3D m0_0Transform = this.steel_hip_l_Matrix;
             Matrix3D m0_0 = m0_0Transform.Matrix;
             MatrixTransform3D m0_1Transform = this.circle_thigh_l_Matrix;
             Matrix3D m0_1 = m0_1Transform.Matrix;
             MatrixTransform3D m0_2Transform = this.stero_thigh_l_Matrix;
             Matrix3D m0_2 = m0_2Transform.Matrix;
             MatrixTransform3D m0_3Transform = this.stero_wheel_l_Matrix;
             Matrix3D m0_3 = m0_3Transform.Matrix;
             MatrixTransform3D m0_4Transform = this.steel_thigh_l_Matrix;
             Matrix3D m0_4 = m0_4Transform.Matrix;
             MatrixTransform3D m0_5Transform = this.tire_joint_l_Matrix;
             Matrix3D m0_5 = m0_5Transform.Matrix;
             MatrixTransform3D m0_6Transform = this.tire3_Matrix;
             Matrix3D m0_6 = m0_6Transform.Matrix;
             MatrixTransform3D m0_7Transform = this.circle_leg1_l_Matrix;
             Matrix3D m0_7 = m0_7Transform.Matrix;
             MatrixTransform3D m0_8Transform = this.stero_leg_l_Matrix;
             Matrix3D m0_8 = m0_8Transform.Matrix;
             MatrixTransform3D m0_9Transform = this.stero_ankel_l_Matrix;
             Matrix3D m0_9 = m0_9Transform.Matrix;
             MatrixTransform3D m0_10Transform = this.steel_leg_l_Matrix;
             Matrix3D m0_10 = m0_10Transform.Matrix;
             MatrixTransform3D m0_11Transform = this.jacket_leg_l0_Matrix;
             Matrix3D m0_11 = m0_11Transform.Matrix;
             MatrixTransform3D m0_12Transform = this.jacket_leg_l1_Matrix;
             Matrix3D m0_12 = m0_12Transform.Matrix;
             MatrixTransform3D m0_13Transform = this.circle_leg2_l_Matrix;
             Matrix3D m0_13 = m0_13Transform.Matrix;
             MatrixTransform3D m0_14Transform = this.steel_ankel_l_Matrix;
             Matrix3D m0_14 = m0_14Transform.Matrix;
             MatrixTransform3D m0_15Transform = this.stero_foot_l_Matrix;
             Matrix3D m0_15 = m0_15Transform.Matrix;
             MatrixTransform3D m0_16Transform = this.circle_foot_l_Matrix;
             Matrix3D m0_16 = m0_16Transform.Matrix;
             MatrixTransform3D m0_17Transform = this.jacket_foot_l0_Matrix;
             Matrix3D m0_17 = m0_17Transform.Matrix;
             MatrixTransform3D m0_18Transform = this.jacket_foot_l1_Matrix;
             Matrix3D m0_18 = m0_18Transform.Matrix;
             // All parts share one axis and one pivot, so the whole leg turns as a rigid unit.
             m0_0.RotateAt(new Quaternion(new Vector3D(0.0, 0.0, 1.0), distancia), new Point3D(37.000, 230.406, 0.000));
             m0_1.RotateAt(new Quaternion(new Vector3D(0.0, 0.0, 1.0), distancia), new Point3D(37.000, 230.406, 0.000));
             m0_2.RotateAt(new Quaternion(new Vector3D(0.0, 0.0, 1.0), distancia), new Point3D(37.000, 230.406, 0.000));
             m0_3.RotateAt(new Quaternion(new Vector3D(0.0, 0.0, 1.0), distancia), new Point3D(37.000, 230.406, 0.000));
             m0_4.RotateAt(new Quaternion(new Vector3D(0.0, 0.0, 1.0), distancia), new Point3D(37.000, 230.406, 0.000));
             m0_5.RotateAt(new Quaternion(new Vector3D(0.0, 0.0, 1.0), distancia), new Point3D(37.000, 230.406, 0.000));
             m0_6.RotateAt(new Quaternion(new Vector3D(0.0, 0.0, 1.0), distancia), new Point3D(37.000, 230.406, 0.000));
             m0_7.RotateAt(new Quaternion(new Vector3D(0.0, 0.0, 1.0), distancia), new Point3D(37.000, 230.406, 0.000));
             m0_8.RotateAt(new Quaternion(new Vector3D(0.0, 0.0, 1.0), distancia), new Point3D(37.000, 230.406, 0.000));
             m0_9.RotateAt(new Quaternion(new Vector3D(0.0, 0.0, 1.0), distancia), new Point3D(37.000, 230.406, 0.000));
             m0_10.RotateAt(new Quaternion(new Vector3D(0.0, 0.0, 1.0), distancia), new Point3D(37.000, 230.406, 0.000));
             m0_11.RotateAt(new Quaternion(new Vector3D(0.0, 0.0, 1.0), distancia), new Point3D(37.000, 230.406, 0.000));
             m0_12.RotateAt(new Quaternion(new Vector3D(0.0, 0.0, 1.0), distancia), new Point3D(37.000, 230.406, 0.000));
             m0_13.RotateAt(new Quaternion(new Vector3D(0.0, 0.0, 1.0), distancia), new Point3D(37.000, 230.406, 0.000));
             m0_14.RotateAt(new Quaternion(new Vector3D(0.0, 0.0, 1.0), distancia), new Point3D(37.000, 230.406, 0.000));
             m0_15.RotateAt(new Quaternion(new Vector3D(0.0, 0.0, 1.0), distancia), new Point3D(37.000, 230.406, 0.000));
             m0_16.RotateAt(new Quaternion(new Vector3D(0.0, 0.0, 1.0), distancia), new Point3D(37.000, 230.406, 0.000));
             m0_17.RotateAt(new Quaternion(new Vector3D(0.0, 0.0, 1.0), distancia), new Point3D(37.000, 230.406, 0.000));
             m0_18.RotateAt(new Quaternion(new Vector3D(0.0, 0.0, 1.0), distancia), new Point3D(37.000, 230.406, 0.000));
             // Every one of the 19 parts must be written back. A part left out would keep its old
             // matrix and separate from the rest of the leg.
             this.steel_hip_l_Matrix.Matrix = m0_0;
             this.circle_thigh_l_Matrix.Matrix = m0_1;
             this.stero_thigh_l_Matrix.Matrix = m0_2;
             this.stero_wheel_l_Matrix.Matrix = m0_3;
             this.steel_thigh_l_Matrix.Matrix = m0_4;
             this.tire_joint_l_Matrix.Matrix = m0_5;
             this.tire3_Matrix.Matrix = m0_6;
             this.circle_leg1_l_Matrix.Matrix = m0_7;
             this.stero_leg_l_Matrix.Matrix = m0_8;
             this.stero_ankel_l_Matrix.Matrix = m0_9;
             this.steel_leg_l_Matrix.Matrix = m0_10;
             this.jacket_leg_l0_Matrix.Matrix = m0_11;
             this.jacket_leg_l1_Matrix.Matrix = m0_12;
             this.circle_leg2_l_Matrix.Matrix = m0_13;
             this.steel_ankel_l_Matrix.Matrix = m0_14;
             this.stero_foot_l_Matrix.Matrix = m0_15;
             this.circle_foot_l_Matrix.Matrix = m0_16;
             this.jacket_foot_l0_Matrix.Matrix = m0_17;
             this.jacket_foot_l1_Matrix.Matrix = m0_18;
             // Stored only after all write-backs, so the next difference matches what the scene
             // now shows.
             this.LastSlider[0] = p; //save last sliders
        }
		/// <summary>
		/// Rotates 17 left parts, m0_2 to m0_18, which is every part of the chain except
		/// steel_hip_l and circle_thigh_l. The rotation is about the X axis through (0.0, 190.407,
		/// -65.59). Only the root joint is zeroed and restored around it.
		/// </summary>
		private void Rotated_LeftThigh(double p) {
             // Slot 1 holds the thigh value. For example, moving from 5 to -5 gives a +10 degree
             // turn.
             double distancia = this.LastSlider[1] - p;
             if (distancia == 0)
                 return;
             // Read before Rotated_LeftBottom(0) sets slot 0 to 0, so the restore at the end uses
             // the earlier value.
             double pAbase = this.LastSlider[0];
             // With the root at 0, the thigh pivot sits where its fixed coordinates place it.
             Rotated_LeftBottom(0d);
             MatrixTransform3D m0_2Transform = this.stero_thigh_l_Matrix;
             Matrix3D m0_2 = m0_2Transform.Matrix;
             MatrixTransform3D m0_3Transform = this.stero_wheel_l_Matrix;
             Matrix3D m0_3 = m0_3Transform.Matrix;
             MatrixTransform3D m0_4Transform = this.steel_thigh_l_Matrix;
             Matrix3D m0_4 = m0_4Transform.Matrix;
             MatrixTransform3D m0_5Transform = this.tire_joint_l_Matrix;
             Matrix3D m0_5 = m0_5Transform.Matrix;
             MatrixTransform3D m0_6Transform = this.tire3_Matrix;
             Matrix3D m0_6 = m0_6Transform.Matrix;
             MatrixTransform3D m0_7Transform = this.circle_leg1_l_Matrix;
             Matrix3D m0_7 = m0_7Transform.Matrix;
             MatrixTransform3D m0_8Transform = this.stero_leg_l_Matrix;
             Matrix3D m0_8 = m0_8Transform.Matrix;
             MatrixTransform3D m0_9Transform = this.stero_ankel_l_Matrix;
             Matrix3D m0_9 = m0_9Transform.Matrix;
             MatrixTransform3D m0_10Transform = this.steel_leg_l_Matrix;
             Matrix3D m0_10 = m0_10Transform.Matrix;
             MatrixTransform3D m0_11Transform = this.jacket_leg_l0_Matrix;
             Matrix3D m0_11 = m0_11Transform.Matrix;
             MatrixTransform3D m0_12Transform = this.jacket_leg_l1_Matrix;
             Matrix3D m0_12 = m0_12Transform.Matrix;
             MatrixTransform3D m0_13Transform = this.circle_leg2_l_Matrix;
             Matrix3D m0_13 = m0_13Transform.Matrix;
             MatrixTransform3D m0_14Transform = this.steel_ankel_l_Matrix;
             Matrix3D m0_14 = m0_14Transform.Matrix;
             MatrixTransform3D m0_15Transform = this.stero_foot_l_Matrix;
             Matrix3D m0_15 = m0_15Transform.Matrix;
             MatrixTransform3D m0_16Transform = this.circle_foot_l_Matrix;
             Matrix3D m0_16 = m0_16Transform.Matrix;
             MatrixTransform3D m0_17Transform = this.jacket_foot_l0_Matrix;
             Matrix3D m0_17 = m0_17Transform.Matrix;
             MatrixTransform3D m0_18Transform = this.jacket_foot_l1_Matrix;
             Matrix3D m0_18 = m0_18Transform.Matrix;
             m0_2.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 190.407, -65.59));
             m0_3.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 190.407, -65.59));
             m0_4.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 190.407, -65.59));
             m0_5.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 190.407, -65.59));
             m0_6.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 190.407, -65.59));
             m0_7.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 190.407, -65.59));
             m0_8.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 190.407, -65.59));
             m0_9.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 190.407, -65.59));
             m0_10.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 190.407, -65.59));
             m0_11.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 190.407, -65.59));
             m0_12.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 190.407, -65.59));
             m0_13.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 190.407, -65.59));
             m0_14.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 190.407, -65.59));
             m0_15.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 190.407, -65.59));
             m0_16.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 190.407, -65.59));
             m0_17.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 190.407, -65.59));
             m0_18.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 190.407, -65.59));
             // The 17 write-backs match the 17 reads above one for one.
             this.stero_thigh_l_Matrix.Matrix = m0_2;
             this.stero_wheel_l_Matrix.Matrix = m0_3;
             this.steel_thigh_l_Matrix.Matrix = m0_4;
             this.tire_joint_l_Matrix.Matrix = m0_5;
             this.tire3_Matrix.Matrix = m0_6;
             this.circle_leg1_l_Matrix.Matrix = m0_7;
             this.stero_leg_l_Matrix.Matrix = m0_8;
             this.stero_ankel_l_Matrix.Matrix = m0_9;
             this.steel_leg_l_Matrix.Matrix = m0_10;
             this.jacket_leg_l0_Matrix.Matrix = m0_11;
             this.jacket_leg_l1_Matrix.Matrix = m0_12;
             this.circle_leg2_l_Matrix.Matrix = m0_13;
             this.steel_ankel_l_Matrix.Matrix = m0_14;
             this.stero_foot_l_Matrix.Matrix = m0_15;
             this.circle_foot_l_Matrix.Matrix = m0_16;
             this.jacket_foot_l0_Matrix.Matrix = m0_17;
             this.jacket_foot_l1_Matrix.Matrix = m0_18;
             // The root is restored after the thigh rotation, so the root's Z rotation carries the
             // thigh's new angle along with it.
             Rotated_LeftBottom(pAbase);
             this.LastSlider[1] = p; //save last sliders
        }
		/// <summary>
		/// Rotates 11 left parts, m0_8 to m0_18, about the X axis through (0.0, 116.907, -65.59), a
		/// pivot below the thigh's. The root and thigh are zeroed before and restored after.
		/// </summary>
		private void Rotated_LeftLeg(double p) {
             double distancia = this.LastSlider[2] - p;
             if (distancia == 0)
                 return;
             // Slots 0 and 1 are read before either joint is passed 0.
             double pAbase = this.LastSlider[0];
             double pAthigh = this.LastSlider[1];
             // The root is zeroed before the thigh because the thigh's pivot is only in place once
             // the root is at 0. The thigh call's own inner call with 0 to the root then finds
             // slot 0 already 0 and returns at once.
             Rotated_LeftBottom(0d);
             Rotated_LeftThigh(0d);
             MatrixTransform3D m0_8Transform = this.stero_leg_l_Matrix;
             Matrix3D m0_8 = m0_8Transform.Matrix;
             MatrixTransform3D m0_9Transform = this.stero_ankel_l_Matrix;
             Matrix3D m0_9 = m0_9Transform.Matrix;
             MatrixTransform3D m0_10Transform = this.steel_leg_l_Matrix;
             Matrix3D m0_10 = m0_10Transform.Matrix;
             MatrixTransform3D m0_11Transform = this.jacket_leg_l0_Matrix;
             Matrix3D m0_11 = m0_11Transform.Matrix;
             MatrixTransform3D m0_12Transform = this.jacket_leg_l1_Matrix;
             Matrix3D m0_12 = m0_12Transform.Matrix;
             MatrixTransform3D m0_13Transform = this.circle_leg2_l_Matrix;
             Matrix3D m0_13 = m0_13Transform.Matrix;
             MatrixTransform3D m0_14Transform = this.steel_ankel_l_Matrix;
             Matrix3D m0_14 = m0_14Transform.Matrix;
             MatrixTransform3D m0_15Transform = this.stero_foot_l_Matrix;
             Matrix3D m0_15 = m0_15Transform.Matrix;
             MatrixTransform3D m0_16Transform = this.circle_foot_l_Matrix;
             Matrix3D m0_16 = m0_16Transform.Matrix;
             MatrixTransform3D m0_17Transform = this.jacket_foot_l0_Matrix;
             Matrix3D m0_17 = m0_17Transform.Matrix;
             MatrixTransform3D m0_18Transform = this.jacket_foot_l1_Matrix;
             Matrix3D m0_18 = m0_18Transform.Matrix;
             m0_8.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 116.907, -65.59));
             m0_9.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 116.907, -65.59));
             m0_10.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 116.907, -65.59));
             m0_11.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 116.907, -65.59));
             m0_12.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 116.907, -65.59));
             m0_13.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 116.907, -65.59));
             m0_14.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 116.907, -65.59));
             m0_15.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 116.907, -65.59));
             m0_16.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 116.907, -65.59));
             m0_17.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 116.907, -65.59));
             m0_18.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 116.907, -65.59));
             this.stero_leg_l_Matrix.Matrix = m0_8;
             this.stero_ankel_l_Matrix.Matrix = m0_9;
             this.steel_leg_l_Matrix.Matrix = m0_10;
             this.jacket_leg_l0_Matrix.Matrix = m0_11;
             this.jacket_leg_l1_Matrix.Matrix = m0_12;
             this.circle_leg2_l_Matrix.Matrix = m0_13;
             this.steel_ankel_l_Matrix.Matrix = m0_14;
             this.stero_foot_l_Matrix.Matrix = m0_15;
             this.circle_foot_l_Matrix.Matrix = m0_16;
             this.jacket_foot_l0_Matrix.Matrix = m0_17;
             this.jacket_foot_l1_Matrix.Matrix = m0_18;
             // Thigh first, then root, reversing the zeroing order.
             Rotated_LeftThigh(pAthigh);
             Rotated_LeftBottom(pAbase);
             this.LastSlider[2] = p; //save last sliders
        }
		/// <summary>
		/// Rotates five left parts, m0_14 to m0_18, about the X axis through (0.0, 60.908, -42.59).
		/// Three parent joints are zeroed and restored around it.
		/// </summary>
		private void Rotated_LeftAnkle(double p) {
             double distancia = this.LastSlider[3] - p;
             if (distancia == 0)
                 return;
             double pAbase = this.LastSlider[0];
             double pAthigh = this.LastSlider[1];
             double pAleg = this.LastSlider[2];
             // Zeroing follows the chain from root to leg. The parent calls nested inside the
             // thigh and leg calls find their slots already 0 and return immediately.
             Rotated_LeftBottom(0d);
             Rotated_LeftThigh(0d);
             Rotated_LeftLeg(0d);
             MatrixTransform3D m0_14Transform = this.steel_ankel_l_Matrix;
             Matrix3D m0_14 = m0_14Transform.Matrix;
             MatrixTransform3D m0_15Transform = this.stero_foot_l_Matrix;
             Matrix3D m0_15 = m0_15Transform.Matrix;
             MatrixTransform3D m0_16Transform = this.circle_foot_l_Matrix;
             Matrix3D m0_16 = m0_16Transform.Matrix;
             MatrixTransform3D m0_17Transform = this.jacket_foot_l0_Matrix;
             Matrix3D m0_17 = m0_17Transform.Matrix;
             MatrixTransform3D m0_18Transform = this.jacket_foot_l1_Matrix;
             Matrix3D m0_18 = m0_18Transform.Matrix;
             m0_14.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 60.908, -42.59));
             m0_15.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 60.908, -42.59));
             m0_16.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 60.908, -42.59));
             m0_17.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 60.908, -42.59));
             m0_18.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 60.908, -42.59));
             this.steel_ankel_l_Matrix.Matrix = m0_14;
             this.stero_foot_l_Matrix.Matrix = m0_15;
             this.circle_foot_l_Matrix.Matrix = m0_16;
             this.jacket_foot_l0_Matrix.Matrix = m0_17;
             this.jacket_foot_l1_Matrix.Matrix = m0_18;
             // Leg, then thigh, then root: innermost first.
             Rotated_LeftLeg(pAleg);
             Rotated_LeftThigh(pAthigh);
             Rotated_LeftBottom(pAbase);
             this.LastSlider[3] = p; //save last sliders
        }
		/// <summary>
		/// Rotates three left foot parts, m0_15, m0_17 and m0_18, about the Z axis through (28.3,
		/// 20.908, 0.0). All four left parent joints are zeroed first and then restored.
		/// </summary>
		private void Rotated_leftFoot(double p) {
             // Slot 4. For example, a stored 8 with p equal to 0 turns the group +8 degrees.
             double distancia = this.LastSlider[4] - p;
             if (distancia == 0)
                 return;
             // Slots 0 to 3 are saved here because the zeroing calls below overwrite each of them
             // with 0.
             double pAbase = this.LastSlider[0];
             double pAthigh = this.LastSlider[1];
             double pAleg = this.LastSlider[2];
             double pAankle = this.LastSlider[3];
             Rotated_LeftBottom(0d);
             Rotated_LeftThigh(0d);
             Rotated_LeftLeg(0d);
             Rotated_LeftAnkle(0d);
             MatrixTransform3D m0_15Transform = this.stero_foot_l_Matrix;
             Matrix3D m0_15 = m0_15Transform.Matrix;
             MatrixTransform3D m0_17Transform = this.jacket_foot_l0_Matrix;
             Matrix3D m0_17 = m0_17Transform.Matrix;
             MatrixTransform3D m0_18Transform = this.jacket_foot_l1_Matrix;
             Matrix3D m0_18 = m0_18Transform.Matrix;
             m0_15.RotateAt(new Quaternion(new Vector3D(0.0, 0.0, 1.0), distancia), new Point3D(28.3, 20.908, 0.0));
             m0_17.RotateAt(new Quaternion(new Vector3D(0.0, 0.0, 1.0), distancia), new Point3D(28.3, 20.908, 0.0));
             m0_18.RotateAt(new Quaternion(new Vector3D(0.0, 0.0, 1.0), distancia), new Point3D(28.3, 20.908, 0.0));
             this.stero_foot_l_Matrix.Matrix = m0_15;
             this.jacket_foot_l0_Matrix.Matrix = m0_17;
             this.jacket_foot_l1_Matrix.Matrix = m0_18;
             // Restored from the ankle back to the root.
             Rotated_LeftAnkle(pAankle);
             Rotated_LeftLeg(pAleg);
             Rotated_LeftThigh(pAthigh);
             Rotated_LeftBottom(pAbase);
             this.LastSlider[4] = p; //save last sliders
        }
		/// <summary>
		/// Rotates four parts, the three breast jackets and steel_bodyjoint, about the X axis
		/// through (0.0, 290.407, -52.79), using slot 18. Unlike the leg joints, it zeroes and
		/// restores no other joint.
		/// </summary>
		private void Rotated_Breast(double p) {
             double distancia = this.LastSlider[18] - p;
             if (distancia == 0)
                 return;

             MatrixTransform3D m0_0Transform = this.jacket_breast_0_Matrix;
             Matrix3D m0_0 = m0_0Transform.Matrix;
             MatrixTransform3D m0_1Transform = this.jacket_breast_1_Matrix;
             Matrix3D m0_1 = m0_1Transform.Matrix;
             MatrixTransform3D m0_2Transform = this.jacket_breast_2_Matrix;
             Matrix3D m0_2 = m0_2Transform.Matrix;
             MatrixTransform3D m0_3Transform = this.steel_bodyjoint_Matrix;
             Matrix3D m0_3 = m0_3Transform.Matrix;
             // Uses the same old-minus-new degrees as the legs. Going from 0 to 20 gives -20.
             m0_0.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 290.407, -52.79));
             m0_1.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 290.407, -52.79));
             m0_2.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 290.407, -52.79));
             m0_3.RotateAt(new Quaternion(new Vector3D(1.0, 0.0, 0.0), distancia), new Point3D(0.0, 290.407, -52.79));
             this.jacket_breast_0_Matrix.Matrix = m0_0;
             this.jacket_breast_1_Matrix.Matrix = m0_1;
             this.jacket_breast_2_Matrix.Matrix = m0_2;
             this.steel_bodyjoint_Matrix.Matrix = m0_3;
             // Stored after the write-backs so the next call measures from this value.
             this.LastSlider[18] = p; //save last sliders
        }
		/// <summary>
		/// Orbits the perspective camera about the point (0, 0, -15) by the cursor movement since
		/// the previous call. One unit of cursor movement turns the camera one degree.
		/// </summary>
		private void MoveCamera(Point Cursor_Pos) {

             // Position and LookDirection are then changed directly on the camera the viewport
             // holds.
             PerspectiveCamera camActual = this.ModelView.Camera as PerspectiveCamera;
             // Horizontal movement turns the camera about a vertical Y axis through the target.
             // Moving the cursor from x 100 to x 90 gives +10 degrees.
             AxisAngleRotation3D myAxisAngleRotationY = new AxisAngleRotation3D(new Vector3D(0, 1, 0), LastCursorPosition.X - Cursor_Pos.X);
             // Value gives the rotation, centre included, as a Matrix3D. Transforming the position
             // as a point applies the centre offset.
             RotateTransform3D myRotateTransform3D = new RotateTransform3D(myAxisAngleRotationY, new Point3D(0, 0, -15));
             Matrix3D m = myRotateTransform3D.Value;
             Point3D point = camActual.Position;
             Point3D point1 = m.Transform(point);
             camActual.Position = point1;
             // Subtracting two points gives the vector from the camera to the target, so the
             // camera keeps facing (0, 0, -15) after orbiting.
             camActual.LookDirection = new System.Windows.Media.Media3D.Point3D(0, 0, -15) - point1;

             // Vertical movement then turns the already Y-rotated position about the world X axis
             // through the same target. This axis does not follow the camera's own orientation.
             AxisAngleRotation3D myAxisAngleRotationX = new AxisAngleRotation3D(new Vector3D(1, 0, 0), LastCursorPosition.Y - Cursor_Pos.Y);
             RotateTransform3D myRotateTransform3D_ = new RotateTransform3D(myAxisAngleRotationX, new Point3D(0, 0, -15));
             Matrix3D m_ = myRotateTransform3D_.Value;
             Point3D point_ = camActual.Position;
             Point3D point1_ = m_.Transform(point_);
             camActual.Position = point1_;
             // Re-aimed again because the second rotation moved the position.
             camActual.LookDirection = new System.Windows.Media.Media3D.Point3D(0, 0, -15) - point1_;

             // Saved so the next call's angles measure only the movement since this one. Without
             // it, each call would re-add the full offset from the first stored position.
             LastCursorPosition = Cursor_Pos;

         }
	}
}
