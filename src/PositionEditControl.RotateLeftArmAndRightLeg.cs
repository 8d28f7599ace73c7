/*
 * Poses a 3D robot model's left arm and right leg from slider angles by rotating the transforms of
 * their parts about fixed pivot points. LastSlider keeps the angle last applied to each joint, and
 * every method rotates by the difference between that stored angle and the new one, then stores
 * the new angle. The joints form a chain. Before a method rotates its joint, it sets each joint
 * above it back to 0. It then rotates its own parts and every part further down the chain, and
 * restores the upper joints in reverse order with their saved angles. This keeps each pivot, given
 * in model coordinates of the unrotated pose, at the right place.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace WPFRobotX
{
    /// <summary>
    /// PositionEditControl.xaml 的交互逻辑
    /// </summary>
    public partial class PositionEditControl : UserControl
    {
        /// <summary>
        /// Rotates the eight parts from the upper arm down to the fingers about the X axis through
        /// (0, 317.802, -37.891), so that the joint stored in LastSlider[12] ends at angle p. The
        /// joints at LastSlider[10] and [11] are set to 0 first and given their saved angles
        /// afterwards, because the pivot is a fixed model-space point.
        /// </summary>
        private void Rotated_LeftUpperArm(double p)//左上臂
        {
            // Exact equality skips all work when the angle has not changed. This early return also
            // ends any nested call made with 0 for a joint that is already at 0.
            if (LastSlider[12] - p == 0)
            {
                return;
            }
            else
            {

                // Saved before the calls below, which set these joints to 0.
                double nLastSlider3 = LastSlider[10];
                double nLastSlider4 = LastSlider[11];

                // Set to 0 in this order and restored in the reverse order further down.
                Rotated_LeftShoulder(0);
                Rotated_LeftArm(0);

                // Matrix3D is a value type, so these are copies. RotateAt changes only the local,
                // and each result must be written back to its transform below, or nothing moves.
                Matrix3D stero_uarm_l = steel_uarm_l_Matrix.Matrix;
                Matrix3D stero_arm_l = stero_arm_l_Matrix.Matrix;
                Matrix3D circle_arm_l = circle_arm_l_Matrix.Matrix;
                Matrix3D stero_hand_l = stero_hand_l_Matrix.Matrix;
                Matrix3D steel_hand_l = steel_hand_l_Matrix.Matrix;
                Matrix3D jacket_hand_l = jacket_hand_l_Matrix.Matrix;
                Matrix3D jacket_hand_l0 = jacket_hand_l0_Matrix.Matrix;
                Matrix3D jacket_finger_l = jacket_finger_l_Matrix.Matrix;

                // WPF's Quaternion takes the angle in degrees. The rotation is by old minus new:
                // moving from 0 to 15 gives -15 degrees, and moving back from 15 to 0 gives +15,
                // which undoes it. RotateAt appends the rotation, so it acts after the part's
                // existing transform.
                stero_uarm_l.RotateAt(new Quaternion(new Vector3D(1, 0, 0), LastSlider[12] - p), new Point3D(000.000, 317.802, -037.891));
                stero_arm_l.RotateAt(new Quaternion(new Vector3D(1, 0, 0), LastSlider[12] - p), new Point3D(000.000, 317.802, -037.891));
                circle_arm_l.RotateAt(new Quaternion(new Vector3D(1, 0, 0), LastSlider[12] - p), new Point3D(000.000, 317.802, -037.891));
                stero_hand_l.RotateAt(new Quaternion(new Vector3D(1, 0, 0), LastSlider[12] - p), new Point3D(000.000, 317.802, -037.891));
                steel_hand_l.RotateAt(new Quaternion(new Vector3D(1, 0, 0), LastSlider[12] - p), new Point3D(000.000, 317.802, -037.891));
                jacket_hand_l.RotateAt(new Quaternion(new Vector3D(1, 0, 0), LastSlider[12] - p), new Point3D(000.000, 317.802, -037.891));
                jacket_hand_l0.RotateAt(new Quaternion(new Vector3D(1, 0, 0), LastSlider[12] - p), new Point3D(000.000, 317.802, -037.891));
                jacket_finger_l.RotateAt(new Quaternion(new Vector3D(1, 0, 0), LastSlider[12] - p), new Point3D(000.000, 317.802, -037.891));

                steel_uarm_l_Matrix.Matrix = stero_uarm_l;
                stero_arm_l_Matrix.Matrix = stero_arm_l;
                circle_arm_l_Matrix.Matrix = circle_arm_l;
                stero_hand_l_Matrix.Matrix = stero_hand_l;
                steel_hand_l_Matrix.Matrix = steel_hand_l;
                jacket_hand_l_Matrix.Matrix = jacket_hand_l;
                jacket_hand_l0_Matrix.Matrix = jacket_hand_l0;
                jacket_finger_l_Matrix.Matrix = jacket_finger_l;

                // Restored in the reverse of the zeroing order, putting back the angles saved
                // above.
                Rotated_LeftArm(nLastSlider4);
                Rotated_LeftShoulder(nLastSlider3);
            }

            // Stored only after the rotation, so the next call measures its difference from the
            // pose actually shown.
            LastSlider[12] = p;
        }

        /// <summary>
        /// Rotates the six parts from the forearm joint down to the fingers about the X axis
        /// through (0, 317.809, 18.113) to reach angle p, stored in LastSlider[13]. Unlike the
        /// upper arm, it zeroes and restores three joints above it: indexes 10, 11 and 12.
        /// </summary>
        private void Rotated_LeftHand(double p)//左小臂
        {
            if (LastSlider[13] - p == 0)
            {
                return;
            }

            // All three are saved first, because the zeroing calls set them to 0.
            double nLastSlider3 = LastSlider[10];
            double nLastSlider4 = LastSlider[11];
            double nLastSlider5 = LastSlider[12];

            Rotated_LeftShoulder(0);
            Rotated_LeftArm(0);
            // Inside this call the joints at 10 and 11 are already at 0, so its own zeroing and
            // restoring calls change nothing and it only turns the upper arm back to 0. For
            // example, from 30 it rotates its eight parts by +30 degrees.
            Rotated_LeftUpperArm(0);

            Matrix3D circle_arm_l = circle_arm_l_Matrix.Matrix;
            Matrix3D stero_hand_l = stero_hand_l_Matrix.Matrix;
            Matrix3D steel_hand_l = steel_hand_l_Matrix.Matrix;
            Matrix3D jacket_hand_l = jacket_hand_l_Matrix.Matrix;
            Matrix3D jacket_hand_l0 = jacket_hand_l0_Matrix.Matrix;
            Matrix3D jacket_finger_l = jacket_finger_l_Matrix.Matrix;

            // These six parts are a subset of the eight the upper arm turns, so a later upper-arm
            // rotation carries the hand along with it.
            circle_arm_l.RotateAt(new Quaternion(new Vector3D(1, 0, 0), LastSlider[13] - p), new Point3D(000.000, 317.809, 018.113));
            stero_hand_l.RotateAt(new Quaternion(new Vector3D(1, 0, 0), LastSlider[13] - p), new Point3D(000.000, 317.809, 018.113));
            steel_hand_l.RotateAt(new Quaternion(new Vector3D(1, 0, 0), LastSlider[13] - p), new Point3D(000.000, 317.809, 018.113));
            jacket_hand_l.RotateAt(new Quaternion(new Vector3D(1, 0, 0), LastSlider[13] - p), new Point3D(000.000, 317.809, 018.113));
            jacket_hand_l0.RotateAt(new Quaternion(new Vector3D(1, 0, 0), LastSlider[13] - p), new Point3D(000.000, 317.809, 018.113));
            jacket_finger_l.RotateAt(new Quaternion(new Vector3D(1, 0, 0), LastSlider[13] - p), new Point3D(000.000, 317.809, 018.113));

            circle_arm_l_Matrix.Matrix = circle_arm_l;
            stero_hand_l_Matrix.Matrix = stero_hand_l;
            steel_hand_l_Matrix.Matrix = steel_hand_l;
            jacket_hand_l_Matrix.Matrix = jacket_hand_l;
            jacket_hand_l0_Matrix.Matrix = jacket_hand_l0;
            jacket_finger_l_Matrix.Matrix = jacket_finger_l;
            // Restoring the upper arm first moves the hand, already at its new angle, into place.
            // The outer joints then turn the whole chain.
            Rotated_LeftUpperArm(nLastSlider5);
            Rotated_LeftArm(nLastSlider4);
            Rotated_LeftShoulder(nLastSlider3);

            LastSlider[13] = p;
        }


        /// <summary>
        /// Root of the right-leg chain: turns all nineteen leg parts, from the hip down to the
        /// foot, about the Z axis through (-37, 230.406, 0) by the difference from LastSlider[5].
        /// It zeroes no other joint, so every lower leg joint calls it to clear and restore the hip
        /// pose.
        /// </summary>
        private void Rotated_RightBottom(double p)//右腰
        {
            // For example, LastSlider[5] = 10 and p = 25 gives _num = -15, a rotation of -15
            // degrees. A later call with p = 10 gives +15 and returns the parts to where they
            // were.
            double _num = LastSlider[5] - p;
            if (_num == 0)
            {
                return;
            }

            Matrix3D steel_hip_r = steel_hip_r_Matrix.Matrix;
            Matrix3D circle_thigh_r = circle_thigh_r_Matrix.Matrix;
            Matrix3D stero_thigh_r = stero_thigh_r_Matrix.Matrix;
            Matrix3D stero_wheel_r = stero_wheel_r_Matrix.Matrix;
            Matrix3D steel_thigh_r = steel_thigh_r_Matrix.Matrix;
            Matrix3D tire_joint_r = tire_joint_r_Matrix.Matrix;
            Matrix3D tire2 = tire2_Matrix.Matrix;
            Matrix3D circle_leg1_r = circle_leg1_r_Matrix.Matrix;
            Matrix3D stero_leg_r = stero_leg_r_Matrix.Matrix;
            Matrix3D stero_ankel_r = stero_ankel_r_Matrix.Matrix;
            Matrix3D steel_leg_r = steel_leg_r_Matrix.Matrix;
            Matrix3D jacket_leg_r0 = jacket_leg_r0_Matrix.Matrix;
            Matrix3D jacket_leg_r1 = jacket_leg_r1_Matrix.Matrix;
            Matrix3D circle_leg2_r = circle_leg2_r_Matrix.Matrix;
            Matrix3D steel_ankel_r = steel_ankel_r_Matrix.Matrix;
            Matrix3D stero_foot_r = stero_foot_r_Matrix.Matrix;
            Matrix3D circle_foot_r = circle_foot_r_Matrix.Matrix;
            Matrix3D jacket_foot_r0 = jacket_foot_r0_Matrix.Matrix;
            Matrix3D jacket_foot_r1 = jacket_foot_r1_Matrix.Matrix;

            // This joint uses the Z axis, while the thigh, knee and ankle use X, so it swings the
            // leg in a different plane. All nineteen parts share one pivot, so they stay joined.
            steel_hip_r.RotateAt(new Quaternion(new Vector3D(0, 0, 1), _num), new Point3D(-037.000, 230.406, 000.000));
            circle_thigh_r.RotateAt(new Quaternion(new Vector3D(0, 0, 1), _num), new Point3D(-037.000, 230.406, 000.000));
            stero_thigh_r.RotateAt(new Quaternion(new Vector3D(0, 0, 1), _num), new Point3D(-037.000, 230.406, 000.000));
            stero_wheel_r.RotateAt(new Quaternion(new Vector3D(0, 0, 1), _num), new Point3D(-037.000, 230.406, 000.000));
            steel_thigh_r.RotateAt(new Quaternion(new Vector3D(0, 0, 1), _num), new Point3D(-037.000, 230.406, 000.000));
            tire_joint_r.RotateAt(new Quaternion(new Vector3D(0, 0, 1), _num), new Point3D(-037.000, 230.406, 000.000));
            tire2.RotateAt(new Quaternion(new Vector3D(0, 0, 1), _num), new Point3D(-037.000, 230.406, 000.000));
            circle_leg1_r.RotateAt(new Quaternion(new Vector3D(0, 0, 1), _num), new Point3D(-037.000, 230.406, 000.000));
            stero_leg_r.RotateAt(new Quaternion(new Vector3D(0, 0, 1), _num), new Point3D(-037.000, 230.406, 000.000));
            stero_ankel_r.RotateAt(new Quaternion(new Vector3D(0, 0, 1), _num), new Point3D(-037.000, 230.406, 000.000));
            steel_leg_r.RotateAt(new Quaternion(new Vector3D(0, 0, 1), _num), new Point3D(-037.000, 230.406, 000.000));
            jacket_leg_r0.RotateAt(new Quaternion(new Vector3D(0, 0, 1), _num), new Point3D(-037.000, 230.406, 000.000));
            jacket_leg_r1.RotateAt(new Quaternion(new Vector3D(0, 0, 1), _num), new Point3D(-037.000, 230.406, 000.000));
            circle_leg2_r.RotateAt(new Quaternion(new Vector3D(0, 0, 1), _num), new Point3D(-037.000, 230.406, 000.000));
            steel_ankel_r.RotateAt(new Quaternion(new Vector3D(0, 0, 1), _num), new Point3D(-037.000, 230.406, 000.000));
            stero_foot_r.RotateAt(new Quaternion(new Vector3D(0, 0, 1), _num), new Point3D(-037.000, 230.406, 000.000));
            circle_foot_r.RotateAt(new Quaternion(new Vector3D(0, 0, 1), _num), new Point3D(-037.000, 230.406, 000.000));
            jacket_foot_r0.RotateAt(new Quaternion(new Vector3D(0, 0, 1), _num), new Point3D(-037.000, 230.406, 000.000));
            jacket_foot_r1.RotateAt(new Quaternion(new Vector3D(0, 0, 1), _num), new Point3D(-037.000, 230.406, 000.000));

            // Written back through each transform. Skipping one would leave that part behind while
            // the rest turn.
            steel_hip_r_Matrix.Matrix = steel_hip_r;
            circle_thigh_r_Matrix.Matrix = circle_thigh_r;
            stero_thigh_r_Matrix.Matrix = stero_thigh_r;
            stero_wheel_r_Matrix.Matrix = stero_wheel_r;
            steel_thigh_r_Matrix.Matrix = steel_thigh_r;
            tire_joint_r_Matrix.Matrix = tire_joint_r;
            tire2_Matrix.Matrix = tire2;
            circle_leg1_r_Matrix.Matrix = circle_leg1_r;
            stero_leg_r_Matrix.Matrix = stero_leg_r;
            stero_ankel_r_Matrix.Matrix = stero_ankel_r;
            steel_leg_r_Matrix.Matrix = steel_leg_r;
            jacket_leg_r0_Matrix.Matrix = jacket_leg_r0;
            jacket_leg_r1_Matrix.Matrix = jacket_leg_r1;
            circle_leg2_r_Matrix.Matrix = circle_leg2_r;
            steel_ankel_r_Matrix.Matrix = steel_ankel_r;
            stero_foot_r_Matrix.Matrix = stero_foot_r;
            circle_foot_r_Matrix.Matrix = circle_foot_r;
            jacket_foot_r0_Matrix.Matrix = jacket_foot_r0;
            jacket_foot_r1_Matrix.Matrix = jacket_foot_r1;

            LastSlider[5] = p;
        }

        /// <summary>
        /// Turns seventeen parts about the X axis through (0, 190.407, -65.59). These are every hip
        /// part except steel_hip_r and circle_thigh_r. The hip is zeroed first because this pivot
        /// is given for the unrotated pose.
        /// </summary>
        private void Rotated_RightThigh(double p)//右大腿
        {
            double _num = LastSlider[6] - p;
            if (_num == 0)
            {
                return;
            }

            // When this method runs nested inside a lower joint's call, the hip is already at 0.
            // The saved value is then 0 and the restore call below does nothing.
            double nLastSlider2 = LastSlider[5];
            Rotated_RightBottom(0);

            Matrix3D stero_thigh_r = stero_thigh_r_Matrix.Matrix;
            Matrix3D stero_wheel_r = stero_wheel_r_Matrix.Matrix;
            Matrix3D steel_thigh_r = steel_thigh_r_Matrix.Matrix;
            Matrix3D tire_joint_r = tire_joint_r_Matrix.Matrix;
            Matrix3D tire2 = tire2_Matrix.Matrix;
            Matrix3D circle_leg1_r = circle_leg1_r_Matrix.Matrix;
            Matrix3D stero_leg_r = stero_leg_r_Matrix.Matrix;
            Matrix3D stero_ankel_r = stero_ankel_r_Matrix.Matrix;
            Matrix3D steel_leg_r = steel_leg_r_Matrix.Matrix;
            Matrix3D jacket_leg_r0 = jacket_leg_r0_Matrix.Matrix;
            Matrix3D jacket_leg_r1 = jacket_leg_r1_Matrix.Matrix;
            Matrix3D circle_leg2_r = circle_leg2_r_Matrix.Matrix;
            Matrix3D steel_ankel_r = steel_ankel_r_Matrix.Matrix;
            Matrix3D stero_foot_r = stero_foot_r_Matrix.Matrix;
            Matrix3D circle_foot_r = circle_foot_r_Matrix.Matrix;
            Matrix3D jacket_foot_r0 = jacket_foot_r0_Matrix.Matrix;
            Matrix3D jacket_foot_r1 = jacket_foot_r1_Matrix.Matrix;

            stero_thigh_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 190.407, -065.590));
            stero_wheel_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 190.407, -065.590));
            steel_thigh_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 190.407, -065.590));
            tire_joint_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 190.407, -065.590));
            tire2.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 190.407, -065.590));
            circle_leg1_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 190.407, -065.590));
            stero_leg_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 190.407, -065.590));
            stero_ankel_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 190.407, -065.590));
            steel_leg_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 190.407, -065.590));
            jacket_leg_r0.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 190.407, -065.590));
            jacket_leg_r1.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 190.407, -065.590));
            circle_leg2_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 190.407, -065.590));
            steel_ankel_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 190.407, -065.590));
            stero_foot_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 190.407, -065.590));
            circle_foot_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 190.407, -065.590));
            jacket_foot_r0.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 190.407, -065.590));
            jacket_foot_r1.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 190.407, -065.590));

            stero_thigh_r_Matrix.Matrix = stero_thigh_r;
            stero_wheel_r_Matrix.Matrix = stero_wheel_r;
            steel_thigh_r_Matrix.Matrix = steel_thigh_r;
            tire_joint_r_Matrix.Matrix = tire_joint_r;
            tire2_Matrix.Matrix = tire2;
            circle_leg1_r_Matrix.Matrix = circle_leg1_r;
            stero_leg_r_Matrix.Matrix = stero_leg_r;
            stero_ankel_r_Matrix.Matrix = stero_ankel_r;
            steel_leg_r_Matrix.Matrix = steel_leg_r;
            jacket_leg_r0_Matrix.Matrix = jacket_leg_r0;
            jacket_leg_r1_Matrix.Matrix = jacket_leg_r1;
            circle_leg2_r_Matrix.Matrix = circle_leg2_r;
            steel_ankel_r_Matrix.Matrix = steel_ankel_r;
            stero_foot_r_Matrix.Matrix = stero_foot_r;
            circle_foot_r_Matrix.Matrix = circle_foot_r;
            jacket_foot_r0_Matrix.Matrix = jacket_foot_r0;
            jacket_foot_r1_Matrix.Matrix = jacket_foot_r1;

            // Reapplies the hip angle after the thigh rotation, so the hip's Z rotation is the
            // last transform appended and acts on the already bent leg. LastSlider[6] is set
            // afterwards, because Rotated_RightBottom reads and writes only index 5.
            Rotated_RightBottom(nLastSlider2);
            LastSlider[6] = p;
        }

        /// <summary>
        /// Bends the eleven parts from the knee down about the X axis through (0, 116.907, -65.59).
        /// Hip and thigh are zeroed root first and restored in the opposite order, so the knee
        /// pivot lines up with the unposed model.
        /// </summary>
        private void Rotated_RightLeg(double p)//右小腿
        {
            double _num = LastSlider[7] - p;
            if (_num == 0)
            {
                return;
            }

            double nLastSlider2 = LastSlider[5];
            double nLastSlider3 = LastSlider[6];
            // The hip must go to 0 before the thigh. If it did not, Rotated_RightThigh(0) would
            // zero the hip inside itself and then restore it from its own saved copy, leaving the
            // hip turned before the knee rotates.
            Rotated_RightBottom(0);
            // Trace with the hip at 10 and the thigh at 20. Bottom(0) turns all parts by +10.
            // Thigh(0) then finds the hip at 0, turns its parts by +20 and leaves the hip at 0, so
            // the leg is fully unposed before the knee turns.
            Rotated_RightThigh(0);

            Matrix3D stero_leg_r = stero_leg_r_Matrix.Matrix;
            Matrix3D stero_ankel_r = stero_ankel_r_Matrix.Matrix;
            Matrix3D steel_leg_r = steel_leg_r_Matrix.Matrix;
            Matrix3D jacket_leg_r0 = jacket_leg_r0_Matrix.Matrix;
            Matrix3D jacket_leg_r1 = jacket_leg_r1_Matrix.Matrix;
            Matrix3D circle_leg2_r = circle_leg2_r_Matrix.Matrix;
            Matrix3D steel_ankel_r = steel_ankel_r_Matrix.Matrix;
            Matrix3D stero_foot_r = stero_foot_r_Matrix.Matrix;
            Matrix3D circle_foot_r = circle_foot_r_Matrix.Matrix;
            Matrix3D jacket_foot_r0 = jacket_foot_r0_Matrix.Matrix;
            Matrix3D jacket_foot_r1 = jacket_foot_r1_Matrix.Matrix;

            stero_leg_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 116.907, -065.590));
            stero_ankel_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 116.907, -065.590));
            steel_leg_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 116.907, -065.590));
            jacket_leg_r0.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 116.907, -065.590));
            jacket_leg_r1.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 116.907, -065.590));
            circle_leg2_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 116.907, -065.590));
            steel_ankel_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 116.907, -065.590));
            stero_foot_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 116.907, -065.590));
            circle_foot_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 116.907, -065.590));
            jacket_foot_r0.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 116.907, -065.590));
            jacket_foot_r1.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 116.907, -065.590));

            stero_leg_r_Matrix.Matrix = stero_leg_r;
            stero_ankel_r_Matrix.Matrix = stero_ankel_r;
            steel_leg_r_Matrix.Matrix = steel_leg_r;
            jacket_leg_r0_Matrix.Matrix = jacket_leg_r0;
            jacket_leg_r1_Matrix.Matrix = jacket_leg_r1;
            circle_leg2_r_Matrix.Matrix = circle_leg2_r;
            steel_ankel_r_Matrix.Matrix = steel_ankel_r;
            stero_foot_r_Matrix.Matrix = stero_foot_r;
            circle_foot_r_Matrix.Matrix = circle_foot_r;
            jacket_foot_r0_Matrix.Matrix = jacket_foot_r0;
            jacket_foot_r1_Matrix.Matrix = jacket_foot_r1;
            // Thigh before hip, mirroring the zeroing order. Each call rotates from 0 back to the
            // saved angle and rewrites its LastSlider entry.
            Rotated_RightThigh(nLastSlider3);
            Rotated_RightBottom(nLastSlider2);

            LastSlider[7] = p;
        }

        /// <summary>
        /// Turns the five ankle and foot parts about the X axis through (0, 60.908, -42.59). It
        /// zeroes hip, thigh and knee first and restores them in reverse afterwards.
        /// </summary>
        private void Rotated_RightAnkle(double p)//右脚踝
        {
            double _num = LastSlider[8] - p;
            if (_num == 0)
            {
                return;
            }

            double nLastSlider2 = LastSlider[5];
            double nLastSlider3 = LastSlider[6];
            double nLastSlider4 = LastSlider[7];
            // Each nested call finds the joints above it already at 0, so it undoes only its own
            // joint. For example, Rotated_RightLeg(0) with the knee at 40 turns its eleven parts
            // by +40.
            Rotated_RightBottom(0);
            Rotated_RightThigh(0);
            Rotated_RightLeg(0);


            Matrix3D steel_ankel_r = steel_ankel_r_Matrix.Matrix;
            Matrix3D stero_foot_r = stero_foot_r_Matrix.Matrix;
            Matrix3D circle_foot_r = circle_foot_r_Matrix.Matrix;
            Matrix3D jacket_foot_r0 = jacket_foot_r0_Matrix.Matrix;
            Matrix3D jacket_foot_r1 = jacket_foot_r1_Matrix.Matrix;

            steel_ankel_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 060.908, -042.590));
            stero_foot_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 060.908, -042.590));
            circle_foot_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 060.908, -042.590));
            jacket_foot_r0.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 060.908, -042.590));
            jacket_foot_r1.RotateAt(new Quaternion(new Vector3D(1, 0, 0), _num), new Point3D(000.000, 060.908, -042.590));

            steel_ankel_r_Matrix.Matrix = steel_ankel_r;
            stero_foot_r_Matrix.Matrix = stero_foot_r;
            circle_foot_r_Matrix.Matrix = circle_foot_r;
            jacket_foot_r0_Matrix.Matrix = jacket_foot_r0;
            jacket_foot_r1_Matrix.Matrix = jacket_foot_r1;

            Rotated_RightLeg(nLastSlider4);
            Rotated_RightThigh(nLastSlider3);
            Rotated_RightBottom(nLastSlider2);

            LastSlider[8] = p;
        }

        /// <summary>
        /// Last joint of the chain: turns three foot parts about the Z axis through (-28.3, 20.908,
        /// 0), leaving steel_ankel_r and circle_foot_r where the ankle put them. All four joints
        /// above, LastSlider[5] to [8], are zeroed root first and restored in reverse.
        /// </summary>
        private void Rotated_RightFoot(double p)//右脚
        {
            double _num = LastSlider[9] - p;
            if (_num == 0)
            {
                return;
            }

            // Saved before the zeroing calls, which leave each of LastSlider[5] to [8] at 0.
            double nLastSlider2 = LastSlider[5];
            double nLastSlider3 = LastSlider[6];
            double nLastSlider4 = LastSlider[7];
            double nLastSlider5 = LastSlider[8];
            Rotated_RightBottom(0);
            Rotated_RightThigh(0);
            Rotated_RightLeg(0);
            Rotated_RightAnkle(0);

            Matrix3D stero_foot_r = stero_foot_r_Matrix.Matrix;
            Matrix3D jacket_foot_r0 = jacket_foot_r0_Matrix.Matrix;
            Matrix3D jacket_foot_r1 = jacket_foot_r1_Matrix.Matrix;

            stero_foot_r.RotateAt(new Quaternion(new Vector3D(0, 0, 1), _num), new Point3D(-028.300, 020.908, 000.000));
            jacket_foot_r0.RotateAt(new Quaternion(new Vector3D(0, 0, 1), _num), new Point3D(-028.300, 020.908, 000.000));
            jacket_foot_r1.RotateAt(new Quaternion(new Vector3D(0, 0, 1), _num), new Point3D(-028.300, 020.908, 000.000));

            stero_foot_r_Matrix.Matrix = stero_foot_r;
            jacket_foot_r0_Matrix.Matrix = jacket_foot_r0;
            jacket_foot_r1_Matrix.Matrix = jacket_foot_r1;

            // The ankle is restored first, so each restore runs while every joint above it is
            // still at 0, the pose its pivot assumes.
            Rotated_RightAnkle(nLastSlider5);
            Rotated_RightLeg(nLastSlider4);
            Rotated_RightThigh(nLastSlider3);
            Rotated_RightBottom(nLastSlider2);

            // Updated last. A repeat call with the same p then returns at the first check without
            // touching any joint.
            LastSlider[9] = p;
        }


    }
}
