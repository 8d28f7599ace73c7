/*
 * Poses a 3D robot model in WPF by rotating the transform matrices of its parts, and orbits the
 * view camera as the cursor moves. Each joint method turns the slider change since its last call
 * into a rotation delta. It appends that rotation to every part from that joint down the left leg,
 * or to the chest parts, and records the new value in LastSlider. LastSlider therefore holds the
 * angles already folded into the matrices. Every pivot is a fixed model-space point, so each leg
 * joint below the hip first returns all its parent joints to zero, applies its own rotation in
 * that rest pose, and then restores the parents. MoveCamera works on its own, orbiting the camera
 * about a fixed centre by the cursor movement since LastCursorPosition.
 */
namespace WPFRobotX
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Media3D;

    public partial class PositionEditControl : UserControl, IComponentConnector
    {
        /// <summary>
        /// Rotates the whole left leg, from the hip parts down to the foot parts, about the Z axis
        /// through (37, 230.406, 0). It is the root of the leg chain, so it does not unwind any
        /// other joint.
        /// </summary>
        private void Rotated_LeftBottom(double p)
        {
            // The delta is the previous value minus the new one, so raising the slider gives a
            // negative angle, and Quaternion takes degrees. Example: LastSlider[0] = 10 and p = 25
            // give num = -15, a rotation of -15 degrees about +Z.
            double num = this.LastSlider[0] - p;
            // An unchanged value does nothing and leaves LastSlider untouched. The other joint
            // methods rely on this, because their calls with 0 on a parent that is already at zero
            // become no-ops.
            if (num == 0)
            {
                return;
            }
            // Matrix3D is a value type, so each part's matrix is read into a local copy, rotated,
            // and written back below. RotateAt on the copy alone would not move the part.
            Matrix3D value = this.steel_hip_l_Matrix.Matrix;
            Matrix3D matrix3D = this.circle_thigh_l_Matrix.Matrix;
            Matrix3D value1 = this.stero_thigh_l_Matrix.Matrix;
            Matrix3D matrix3D1 = this.stero_wheel_l_Matrix.Matrix;
            Matrix3D matrix3D2 = this.steel_thigh_l_Matrix.Matrix;
            Matrix3D matrix3D3 = this.tire_joint_l_Matrix.Matrix;
            Matrix3D matrix3D4 = this.tire3_Matrix.Matrix;
            Matrix3D matrix3D5 = this.circle_leg1_l_Matrix.Matrix;
            Matrix3D matrix3D6 = this.stero_leg_l_Matrix.Matrix;
            Matrix3D matrix3D7 = this.stero_ankel_l_Matrix.Matrix;
            Matrix3D matrix3D8 = this.steel_leg_l_Matrix.Matrix;
            Matrix3D matrix3D9 = this.jacket_leg_l0_Matrix.Matrix;
            Matrix3D matrix3D10 = this.jacket_leg_l1_Matrix.Matrix;
            Matrix3D matrix3D11 = this.circle_leg2_l_Matrix.Matrix;
            Matrix3D matrix3D12 = this.steel_ankel_l_Matrix.Matrix;
            Matrix3D matrix3D13 = this.stero_foot_l_Matrix.Matrix;
            Matrix3D matrix3D14 = this.circle_foot_l_Matrix.Matrix;
            Matrix3D matrix3D15 = this.jacket_foot_l0_Matrix.Matrix;
            Matrix3D matrix3D16 = this.jacket_foot_l1_Matrix.Matrix;
            // Every part turns about the same pivot, so the leg moves as one rigid piece.
            Point3D point3D = new Point3D(37, 230.406, 0);
            Point3D point3D1 = new Point3D(37, 230.406, 0);
            Point3D point3D2 = new Point3D(37, 230.406, 0);
            Point3D point3D3 = new Point3D(37, 230.406, 0);
            Point3D point3D4 = new Point3D(37, 230.406, 0);
            Point3D point3D5 = new Point3D(37, 230.406, 0);
            Point3D point3D6 = new Point3D(37, 230.406, 0);
            Point3D point3D7 = new Point3D(37, 230.406, 0);
            Point3D point3D8 = new Point3D(37, 230.406, 0);
            Point3D point3D9 = new Point3D(37, 230.406, 0);
            Point3D point3D10 = new Point3D(37, 230.406, 0);
            Point3D point3D11 = new Point3D(37, 230.406, 0);
            Point3D point3D12 = new Point3D(37, 230.406, 0);
            Point3D point3D13 = new Point3D(37, 230.406, 0);
            Point3D point3D14 = new Point3D(37, 230.406, 0);
            Point3D point3D15 = new Point3D(37, 230.406, 0);
            Point3D point3D16 = new Point3D(37, 230.406, 0);
            Point3D point3D17 = new Point3D(37, 230.406, 0);
            Point3D point3D18 = new Point3D(37, 230.406, 0);
            // RotateAt appends the rotation after the existing transform. It therefore acts in
            // model space around the fixed pivot and adds onto the current pose instead of
            // rebuilding it from rest.
            value.RotateAt(new Quaternion(new Vector3D(0, 0, 1), num), point3D);
            matrix3D.RotateAt(new Quaternion(new Vector3D(0, 0, 1), num), point3D1);
            value1.RotateAt(new Quaternion(new Vector3D(0, 0, 1), num), point3D2);
            matrix3D1.RotateAt(new Quaternion(new Vector3D(0, 0, 1), num), point3D3);
            matrix3D2.RotateAt(new Quaternion(new Vector3D(0, 0, 1), num), point3D4);
            matrix3D3.RotateAt(new Quaternion(new Vector3D(0, 0, 1), num), point3D5);
            matrix3D4.RotateAt(new Quaternion(new Vector3D(0, 0, 1), num), point3D6);
            matrix3D5.RotateAt(new Quaternion(new Vector3D(0, 0, 1), num), point3D7);
            matrix3D6.RotateAt(new Quaternion(new Vector3D(0, 0, 1), num), point3D8);
            matrix3D7.RotateAt(new Quaternion(new Vector3D(0, 0, 1), num), point3D9);
            matrix3D8.RotateAt(new Quaternion(new Vector3D(0, 0, 1), num), point3D10);
            matrix3D9.RotateAt(new Quaternion(new Vector3D(0, 0, 1), num), point3D11);
            matrix3D10.RotateAt(new Quaternion(new Vector3D(0, 0, 1), num), point3D12);
            matrix3D11.RotateAt(new Quaternion(new Vector3D(0, 0, 1), num), point3D13);
            matrix3D12.RotateAt(new Quaternion(new Vector3D(0, 0, 1), num), point3D14);
            matrix3D13.RotateAt(new Quaternion(new Vector3D(0, 0, 1), num), point3D15);
            matrix3D14.RotateAt(new Quaternion(new Vector3D(0, 0, 1), num), point3D16);
            matrix3D15.RotateAt(new Quaternion(new Vector3D(0, 0, 1), num), point3D17);
            matrix3D16.RotateAt(new Quaternion(new Vector3D(0, 0, 1), num), point3D18);
            this.steel_hip_l_Matrix.Matrix = value;
            this.circle_thigh_l_Matrix.Matrix = matrix3D;
            this.stero_thigh_l_Matrix.Matrix = value1;
            this.stero_wheel_l_Matrix.Matrix = matrix3D1;
            this.steel_thigh_l_Matrix.Matrix = matrix3D2;
            this.tire_joint_l_Matrix.Matrix = matrix3D3;
            this.tire3_Matrix.Matrix = matrix3D4;
            this.circle_leg1_l_Matrix.Matrix = matrix3D5;
            this.stero_leg_l_Matrix.Matrix = matrix3D6;
            this.stero_ankel_l_Matrix.Matrix = matrix3D7;
            this.steel_leg_l_Matrix.Matrix = matrix3D8;
            this.jacket_leg_l0_Matrix.Matrix = matrix3D9;
            this.jacket_leg_l1_Matrix.Matrix = matrix3D10;
            this.circle_leg2_l_Matrix.Matrix = matrix3D11;
            this.steel_ankel_l_Matrix.Matrix = matrix3D12;
            this.stero_foot_l_Matrix.Matrix = matrix3D13;
            this.circle_foot_l_Matrix.Matrix = matrix3D14;
            this.jacket_foot_l0_Matrix.Matrix = matrix3D15;
            this.jacket_foot_l1_Matrix.Matrix = matrix3D16;
            // Recording p only after the matrices are written keeps LastSlider[0] equal to the
            // angle now applied, and the next delta is measured from it.
            this.LastSlider[0] = p;
        }

        /// <summary>
        /// Rotates the thigh and everything below it about the X axis through (0, 190.407, -65.59).
        /// The steel_hip_l and circle_thigh_l parts keep only the bottom joint's rotation.
        /// </summary>
        private void Rotated_LeftThigh(double p)
        {
            // Saves the bottom angle before it is zeroed so that it can be restored afterwards.
            double item = this.LastSlider[0];
            double num = this.LastSlider[1] - p;
            if (num == 0)
            {
                return;
            }
            // The pivot is a fixed point that matches only the rest pose of the bottom joint. So
            // the bottom rotation is undone first (delta LastSlider[0] - 0), the thigh turns in
            // that pose, and the bottom rotation is appended again. Example: with the bottom at 30
            // and the thigh moving from 10 to 25, the steps are +30 about Z, -15 about X, then -30
            // about Z.
            this.Rotated_LeftBottom(0);
            Matrix3D value = this.stero_thigh_l_Matrix.Matrix;
            Matrix3D matrix3D = this.stero_wheel_l_Matrix.Matrix;
            Matrix3D value1 = this.steel_thigh_l_Matrix.Matrix;
            Matrix3D matrix3D1 = this.tire_joint_l_Matrix.Matrix;
            Matrix3D matrix3D2 = this.tire3_Matrix.Matrix;
            Matrix3D matrix3D3 = this.circle_leg1_l_Matrix.Matrix;
            Matrix3D value2 = this.stero_leg_l_Matrix.Matrix;
            Matrix3D matrix3D4 = this.stero_ankel_l_Matrix.Matrix;
            Matrix3D matrix3D5 = this.steel_leg_l_Matrix.Matrix;
            Matrix3D matrix3D6 = this.jacket_leg_l0_Matrix.Matrix;
            Matrix3D matrix3D7 = this.jacket_leg_l1_Matrix.Matrix;
            Matrix3D matrix3D8 = this.circle_leg2_l_Matrix.Matrix;
            Matrix3D matrix3D9 = this.steel_ankel_l_Matrix.Matrix;
            Matrix3D matrix3D10 = this.stero_foot_l_Matrix.Matrix;
            Matrix3D matrix3D11 = this.circle_foot_l_Matrix.Matrix;
            Matrix3D matrix3D12 = this.jacket_foot_l0_Matrix.Matrix;
            Matrix3D matrix3D13 = this.jacket_foot_l1_Matrix.Matrix;
            Point3D point3D = new Point3D(0, 190.407, -65.59);
            Point3D point3D1 = new Point3D(0, 190.407, -65.59);
            Point3D point3D2 = new Point3D(0, 190.407, -65.59);
            Point3D point3D3 = new Point3D(0, 190.407, -65.59);
            Point3D point3D4 = new Point3D(0, 190.407, -65.59);
            Point3D point3D5 = new Point3D(0, 190.407, -65.59);
            Point3D point3D6 = new Point3D(0, 190.407, -65.59);
            Point3D point3D7 = new Point3D(0, 190.407, -65.59);
            Point3D point3D8 = new Point3D(0, 190.407, -65.59);
            Point3D point3D9 = new Point3D(0, 190.407, -65.59);
            Point3D point3D10 = new Point3D(0, 190.407, -65.59);
            Point3D point3D11 = new Point3D(0, 190.407, -65.59);
            Point3D point3D12 = new Point3D(0, 190.407, -65.59);
            Point3D point3D13 = new Point3D(0, 190.407, -65.59);
            Point3D point3D14 = new Point3D(0, 190.407, -65.59);
            Point3D point3D15 = new Point3D(0, 190.407, -65.59);
            Point3D point3D16 = new Point3D(0, 190.407, -65.59);
            value.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D);
            matrix3D.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D1);
            value1.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D2);
            matrix3D1.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D3);
            matrix3D2.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D4);
            matrix3D3.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D5);
            value2.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D6);
            matrix3D4.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D7);
            matrix3D5.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D8);
            matrix3D6.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D9);
            matrix3D7.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D10);
            matrix3D8.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D11);
            matrix3D9.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D12);
            matrix3D10.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D13);
            matrix3D11.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D14);
            matrix3D12.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D15);
            matrix3D13.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D16);
            this.stero_thigh_l_Matrix.Matrix = value;
            this.stero_wheel_l_Matrix.Matrix = matrix3D;
            this.steel_thigh_l_Matrix.Matrix = value1;
            this.tire_joint_l_Matrix.Matrix = matrix3D1;
            this.tire3_Matrix.Matrix = matrix3D2;
            this.circle_leg1_l_Matrix.Matrix = matrix3D3;
            this.stero_leg_l_Matrix.Matrix = value2;
            this.stero_ankel_l_Matrix.Matrix = matrix3D4;
            this.steel_leg_l_Matrix.Matrix = matrix3D5;
            this.jacket_leg_l0_Matrix.Matrix = matrix3D6;
            this.jacket_leg_l1_Matrix.Matrix = matrix3D7;
            this.circle_leg2_l_Matrix.Matrix = matrix3D8;
            this.steel_ankel_l_Matrix.Matrix = matrix3D9;
            this.stero_foot_l_Matrix.Matrix = matrix3D10;
            this.circle_foot_l_Matrix.Matrix = matrix3D11;
            this.jacket_foot_l0_Matrix.Matrix = matrix3D12;
            this.jacket_foot_l1_Matrix.Matrix = matrix3D13;
            // Re-applies the saved bottom angle. LastSlider[0] is now 0, so the delta is 0 - item,
            // the exact inverse of the unwind step.
            this.Rotated_LeftBottom(item);
            this.LastSlider[1] = p;
        }

        /// <summary>
        /// Rotates the lower-leg, ankle and foot parts about X through (0, 116.907, -65.59), after
        /// both parent joints have been returned to zero.
        /// </summary>
        private void Rotated_LeftLeg(double p)
        {
            double item = this.LastSlider[0];
            double item1 = this.LastSlider[1];
            double num = this.LastSlider[2] - p;
            if (num == 0)
            {
                return;
            }
            // Unwinding starts with the bottom rotation, which was appended last. With the bottom
            // already at 0, the thigh call's own unwind and restore of the bottom have zero deltas
            // and do nothing.
            this.Rotated_LeftBottom(0);
            this.Rotated_LeftThigh(0);
            Matrix3D value = this.stero_leg_l_Matrix.Matrix;
            Matrix3D matrix3D = this.stero_ankel_l_Matrix.Matrix;
            Matrix3D value1 = this.steel_leg_l_Matrix.Matrix;
            Matrix3D matrix3D1 = this.jacket_leg_l0_Matrix.Matrix;
            Matrix3D matrix3D2 = this.jacket_leg_l1_Matrix.Matrix;
            Matrix3D matrix3D3 = this.circle_leg2_l_Matrix.Matrix;
            Matrix3D matrix3D4 = this.steel_ankel_l_Matrix.Matrix;
            Matrix3D matrix3D5 = this.stero_foot_l_Matrix.Matrix;
            Matrix3D matrix3D6 = this.circle_foot_l_Matrix.Matrix;
            Matrix3D matrix3D7 = this.jacket_foot_l0_Matrix.Matrix;
            Matrix3D matrix3D8 = this.jacket_foot_l1_Matrix.Matrix;
            Point3D point3D = new Point3D(0, 116.907, -65.59);
            Point3D point3D1 = new Point3D(0, 116.907, -65.59);
            Point3D point3D2 = new Point3D(0, 116.907, -65.59);
            Point3D point3D3 = new Point3D(0, 116.907, -65.59);
            Point3D point3D4 = new Point3D(0, 116.907, -65.59);
            Point3D point3D5 = new Point3D(0, 116.907, -65.59);
            Point3D point3D6 = new Point3D(0, 116.907, -65.59);
            Point3D point3D7 = new Point3D(0, 116.907, -65.59);
            Point3D point3D8 = new Point3D(0, 116.907, -65.59);
            Point3D point3D9 = new Point3D(0, 116.907, -65.59);
            Point3D point3D10 = new Point3D(0, 116.907, -65.59);
            value.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D);
            matrix3D.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D1);
            value1.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D2);
            matrix3D1.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D3);
            matrix3D2.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D4);
            matrix3D3.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D5);
            matrix3D4.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D6);
            matrix3D5.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D7);
            matrix3D6.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D8);
            matrix3D7.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D9);
            matrix3D8.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D10);
            this.stero_leg_l_Matrix.Matrix = value;
            this.stero_ankel_l_Matrix.Matrix = matrix3D;
            this.steel_leg_l_Matrix.Matrix = value1;
            this.jacket_leg_l0_Matrix.Matrix = matrix3D1;
            this.jacket_leg_l1_Matrix.Matrix = matrix3D2;
            this.circle_leg2_l_Matrix.Matrix = matrix3D3;
            this.steel_ankel_l_Matrix.Matrix = matrix3D4;
            this.stero_foot_l_Matrix.Matrix = matrix3D5;
            this.circle_foot_l_Matrix.Matrix = matrix3D6;
            this.jacket_foot_l0_Matrix.Matrix = matrix3D7;
            this.jacket_foot_l1_Matrix.Matrix = matrix3D8;
            // This call sees LastSlider[0] at 0, so inside it the bottom stays untouched and only
            // the thigh angle is re-applied. The next line then restores the bottom.
            this.Rotated_LeftThigh(item1);
            this.Rotated_LeftBottom(item);
            this.LastSlider[2] = p;
        }

        /// <summary>
        /// Rotates the ankle part and the foot parts about X through (0, 60.908, -42.59), once the
        /// bottom, thigh and leg joints are all at zero.
        /// </summary>
        private void Rotated_LeftAnkle(double p)
        {
            double item = this.LastSlider[0];
            double item1 = this.LastSlider[1];
            double item2 = this.LastSlider[2];
            double num = this.LastSlider[3] - p;
            if (num == 0)
            {
                return;
            }
            // Each call returns one parent to its rest angle, outermost first. Calls into deeper
            // joints find their own parents already at 0 and skip those steps.
            this.Rotated_LeftBottom(0);
            this.Rotated_LeftThigh(0);
            this.Rotated_LeftLeg(0);
            Matrix3D value = this.steel_ankel_l_Matrix.Matrix;
            Matrix3D matrix3D = this.stero_foot_l_Matrix.Matrix;
            Matrix3D matrix3D1 = this.circle_foot_l_Matrix.Matrix;
            Matrix3D matrix3D2 = this.jacket_foot_l0_Matrix.Matrix;
            Matrix3D matrix3D3 = this.jacket_foot_l1_Matrix.Matrix;
            Point3D point3D = new Point3D(0, 60.908, -42.59);
            Point3D point3D1 = new Point3D(0, 60.908, -42.59);
            Point3D point3D2 = new Point3D(0, 60.908, -42.59);
            Point3D point3D3 = new Point3D(0, 60.908, -42.59);
            Point3D point3D4 = new Point3D(0, 60.908, -42.59);
            value.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D);
            matrix3D.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D1);
            matrix3D1.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D2);
            matrix3D2.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D3);
            matrix3D3.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D4);
            this.steel_ankel_l_Matrix.Matrix = value;
            this.stero_foot_l_Matrix.Matrix = matrix3D;
            this.circle_foot_l_Matrix.Matrix = matrix3D1;
            this.jacket_foot_l0_Matrix.Matrix = matrix3D2;
            this.jacket_foot_l1_Matrix.Matrix = matrix3D3;
            // Restores the three saved parent angles from the joint nearest the ankle outward.
            // Each call appends its rotation after the ones re-applied before it.
            this.Rotated_LeftLeg(item2);
            this.Rotated_LeftThigh(item1);
            this.Rotated_LeftBottom(item);
            this.LastSlider[3] = p;
        }

        /// <summary>
        /// Turns only stero_foot_l and both jacket_foot_l parts about the Z axis through (28.3,
        /// 20.908, 0). circle_foot_l and steel_ankel_l are not part of this set.
        /// </summary>
        private void Rotated_leftFoot(double p)
        {
            double item = this.LastSlider[0];
            double item1 = this.LastSlider[1];
            double item2 = this.LastSlider[2];
            double item3 = this.LastSlider[3];
            // All four parent angles are saved above because each one is zeroed below before the
            // foot rotates.
            double num = this.LastSlider[4] - p;
            if (num == 0)
            {
                return;
            }
            this.Rotated_LeftBottom(0);
            this.Rotated_LeftThigh(0);
            this.Rotated_LeftLeg(0);
            this.Rotated_LeftAnkle(0);
            Matrix3D value = this.stero_foot_l_Matrix.Matrix;
            Matrix3D matrix3D = this.jacket_foot_l0_Matrix.Matrix;
            Matrix3D matrix3D1 = this.jacket_foot_l1_Matrix.Matrix;
            Point3D point3D = new Point3D(28.3, 20.908, 0);
            Point3D point3D1 = new Point3D(28.3, 20.908, 0);
            Point3D point3D2 = new Point3D(28.3, 20.908, 0);
            value.RotateAt(new Quaternion(new Vector3D(0, 0, 1), num), point3D);
            matrix3D.RotateAt(new Quaternion(new Vector3D(0, 0, 1), num), point3D1);
            matrix3D1.RotateAt(new Quaternion(new Vector3D(0, 0, 1), num), point3D2);
            this.stero_foot_l_Matrix.Matrix = value;
            this.jacket_foot_l0_Matrix.Matrix = matrix3D;
            this.jacket_foot_l1_Matrix.Matrix = matrix3D1;
            // Re-applies the parents in the same order as the ankle method, ending with the
            // hip-level bottom joint.
            this.Rotated_LeftAnkle(item3);
            this.Rotated_LeftLeg(item2);
            this.Rotated_LeftThigh(item1);
            this.Rotated_LeftBottom(item);
            this.LastSlider[4] = p;
        }

        /// <summary>
        /// Rotates the three breast jacket parts and the body joint about X through (0, 290.407,
        /// -52.79), tracking the angle in LastSlider[18]. It does not unwind any other joint first,
        /// so its pivot is used as a fixed model-space point whatever the other sliders hold.
        /// </summary>
        private void Rotated_Breast(double p)
        {
            double num = this.LastSlider[18] - p;
            if (num == 0)
            {
                return;
            }
            Matrix3D value = this.jacket_breast_0_Matrix.Matrix;
            Matrix3D matrix3D = this.jacket_breast_1_Matrix.Matrix;
            Matrix3D matrix3D1 = this.jacket_breast_2_Matrix.Matrix;
            Matrix3D value1 = this.steel_bodyjoint_Matrix.Matrix;
            Point3D point3D = new Point3D(0, 290.407, -52.79);
            Point3D point3D1 = new Point3D(0, 290.407, -52.79);
            Point3D point3D2 = new Point3D(0, 290.407, -52.79);
            Point3D point3D3 = new Point3D(0, 290.407, -52.79);
            value.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D);
            matrix3D.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D1);
            matrix3D1.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D2);
            value1.RotateAt(new Quaternion(new Vector3D(1, 0, 0), num), point3D3);
            this.jacket_breast_0_Matrix.Matrix = value;
            this.jacket_breast_1_Matrix.Matrix = matrix3D;
            this.jacket_breast_2_Matrix.Matrix = matrix3D1;
            this.steel_bodyjoint_Matrix.Matrix = value1;
            this.LastSlider[18] = p;
        }

        /// <summary>
        /// Orbits the perspective camera about the point (0, 0, -15) by the cursor movement since
        /// the last call. Horizontal movement turns it about a Y axis through that point, vertical
        /// movement about an X axis through it, at one degree per unit of movement.
        /// </summary>
        private void MoveCamera(Point Cursor_Pos)
        {
            // If the viewport's camera is not a PerspectiveCamera, the cast yields null and the
            // first use of camera throws NullReferenceException.
            PerspectiveCamera camera = this.ModelView.Camera as PerspectiveCamera;
            // AxisAngleRotation3D takes degrees. Example: LastCursorPosition.X = 100 and
            // Cursor_Pos.X = 90 give +10 degrees about +Y.
            AxisAngleRotation3D point0Y = new AxisAngleRotation3D(new Vector3D(0, 1, 0), this.LastCursorPosition.X - Cursor_Pos.X);
            RotateTransform3D rotateTransform3D = new RotateTransform3D(point0Y, new Point3D(0, 0, -15));
            Matrix3D value = rotateTransform3D.Value;
            Point3D position = camera.Position;
            Point3D point3D = value.Transform(position);
            camera.Position = point3D;
            // Re-aims the camera at the orbit centre, because rotating Position alone would leave
            // the old look direction.
            camera.LookDirection = new Point3D(0, 0, -15) - point3D;
            // The vertical step starts from the position the horizontal step produced and uses the
            // world X axis, not an axis tied to the camera's current orientation.
            AxisAngleRotation3D axisAngleRotation3D = new AxisAngleRotation3D(new Vector3D(1, 0, 0), this.LastCursorPosition.Y - Cursor_Pos.Y);
            RotateTransform3D rotateTransform3D1 = new RotateTransform3D(axisAngleRotation3D, new Point3D(0, 0, -15));
            Matrix3D matrix3D = rotateTransform3D1.Value;
            Point3D position1 = camera.Position;
            Point3D point3D1 = matrix3D.Transform(position1);
            camera.Position = point3D1;
            camera.LookDirection = new Point3D(0, 0, -15) - point3D1;
            // Storing the cursor makes the next call use only the movement since this one, so the
            // orbit builds up in steps. Its value when a drag begins decides the size of the first
            // step.
            this.LastCursorPosition = Cursor_Pos;
        }
    }
}
