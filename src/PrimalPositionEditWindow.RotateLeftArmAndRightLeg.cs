/*
 * Poses the robot model's left arm chain and right leg chain by rotating the 3D transform matrices
 * of groups of model parts as joint slider values change. Each method finds the change between the
 * last stored value in LastSlider and the new value, and rotates every part at or below one joint
 * by that many degrees about a fixed axis and a fixed world-space pivot. The pivots hold only
 * while the joints above are at zero. So a lower joint first drives its parent joints back to
 * zero, applies its own rotation, then restores the parents from innermost to outermost.
 * LastSlider is the shared state: indices 10 to 13 serve the left arm chain and 5 to 7 the right
 * leg chain. Nested calls set parent entries to zero for a while and then write them back.
 */
using System.IO.Ports;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace WPFRobotX
{
    public partial class PrimalPositionEditWindow : Window
    {
        /// <summary>
        /// Turns the arm joint and every part hanging below it about the z axis, under the shoulder
        /// rotation held in LastSlider[10].
        /// </summary>
        private void Rotated_LeftArm(double p)
        {
            // The angle used below is old minus new, so an unchanged slider needs no work.
            // Equality is exact, so any tiny float difference still triggers a full rotation.
            if (LastSlider[11] - p == 0)
            {
                return;
            }
            // The shoulder angle is saved because Rotated_LeftShoulder(0) below overwrites the
            // shoulder state. It must be restored once the arm has been turned.
            double Lshoulder = LastSlider[10];
            // Undoing the shoulder first puts the arm back where the fixed pivot (40.001, 317.805,
            // 0) is valid. Turning about that point while the shoulder is rotated would swing the
            // parts about the wrong place.
            Rotated_LeftShoulder(0);
            // Matrix3D is a value type, so each read takes a copy. The copy is changed and then
            // written back further down; changing it alone would leave the model as it was.
            Matrix3D T_steel_shoulder_l2 = steel_shoulder_l2_Matrix.Matrix;
            Matrix3D T_circle_t_1 = circle_t_1_Matrix.Matrix;
            Matrix3D T_circle_shoulder1_l = circle_shoulder1_l_Matrix.Matrix;
            Matrix3D T_tire1 = tire1_Matrix.Matrix;
            Matrix3D T_steel_uarm_l = steel_uarm_l_Matrix.Matrix;
            Matrix3D T_stero_arm_l = stero_arm_l_Matrix.Matrix;
            Matrix3D T_circle_arm_l = circle_arm_l_Matrix.Matrix;
            Matrix3D T_stero_hand_l = stero_hand_l_Matrix.Matrix;
            Matrix3D T_steel_hand_l = steel_hand_l_Matrix.Matrix;
            Matrix3D T_jacket_hand_l = jacket_hand_l_Matrix.Matrix;
            Matrix3D T_jacket_hand_l0 = jacket_hand_l0_Matrix.Matrix;
            Matrix3D T_jacket_finger_l = jacket_finger_l_Matrix.Matrix;
            // Every part gets the same delta, LastSlider[11] - p, in degrees. For example, a
            // stored 10 and a new 25 turn each part by -15 degrees about the z axis through the
            // pivot. RotateAt appends the turn after the existing transform, so it acts in world
            // space on the part's current position.
            T_steel_shoulder_l2.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), LastSlider[11] - p), new Point3D(40.001, 317.805, 0));
            T_circle_t_1.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), LastSlider[11] - p), new Point3D(40.001, 317.805, 0));
            T_circle_shoulder1_l.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), LastSlider[11] - p), new Point3D(40.001, 317.805, 0));
            T_tire1.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), LastSlider[11] - p), new Point3D(40.001, 317.805, 0));
            T_steel_uarm_l.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), LastSlider[11] - p), new Point3D(40.001, 317.805, 0));
            T_stero_arm_l.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), LastSlider[11] - p), new Point3D(40.001, 317.805, 0));
            T_circle_arm_l.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), LastSlider[11] - p), new Point3D(40.001, 317.805, 0));
            T_stero_hand_l.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), LastSlider[11] - p), new Point3D(40.001, 317.805, 0));
            T_steel_hand_l.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), LastSlider[11] - p), new Point3D(40.001, 317.805, 0));
            T_jacket_hand_l.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), LastSlider[11] - p), new Point3D(40.001, 317.805, 0));
            T_jacket_hand_l0.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), LastSlider[11] - p), new Point3D(40.001, 317.805, 0));
            T_jacket_finger_l.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), LastSlider[11] - p), new Point3D(40.001, 317.805, 0));

            // The changed copies only take effect on the model once they are assigned back here.
            steel_shoulder_l2_Matrix.Matrix = T_steel_shoulder_l2;
            circle_t_1_Matrix.Matrix = T_circle_t_1;
            circle_shoulder1_l_Matrix.Matrix = T_circle_shoulder1_l;
            tire1_Matrix.Matrix = T_tire1;
            steel_uarm_l_Matrix.Matrix = T_steel_uarm_l;
            stero_arm_l_Matrix.Matrix = T_stero_arm_l;
            circle_arm_l_Matrix.Matrix = T_circle_arm_l;
            stero_hand_l_Matrix.Matrix = T_stero_hand_l;
            steel_hand_l_Matrix.Matrix = T_steel_hand_l;
            jacket_hand_l_Matrix.Matrix = T_jacket_hand_l;
            jacket_hand_l0_Matrix.Matrix = T_jacket_hand_l0;
            jacket_finger_l_Matrix.Matrix = T_jacket_finger_l;
            // Reapplies the saved shoulder angle on top of the new arm pose, so the whole arm
            // follows the shoulder again. If the shoulder was at 0, this call finds no change and
            // does nothing.
            Rotated_LeftShoulder(Lshoulder);
            // Recording p last means the nested shoulder calls above see the arm state as it was.
            // It also makes the next call's delta relative to this pose.
            LastSlider[11] = p;
        }
        /// <summary>
        /// Turns the upper-arm joint about the x axis at (0, 317.802, -37.891). It moves the arm
        /// parts from steel_uarm_l downward, all of which Rotated_LeftArm also moves. Both parent
        /// angles, LastSlider[10] and LastSlider[11], are taken off before the turn and put back
        /// after it.
        /// </summary>
        private void Rotated_LeftUpperArm(double p)
        {
            if (LastSlider[12] - p == 0)
            {
                return;
            }
            // Both parent angles are saved before the unwinding calls below set their LastSlider
            // entries to zero.
            double Lshoulder = LastSlider[10];
            double Larm = LastSlider[11];
            // The shoulder must be unwound before the arm. Inside Rotated_LeftArm(0), the saved
            // shoulder value is then already 0, so that call does not put the shoulder back while
            // the upper arm is still being changed.
            Rotated_LeftShoulder(0);
            Rotated_LeftArm(0);
            Matrix3D T_steel_uarm_l = steel_uarm_l_Matrix.Matrix;
            Matrix3D T_stero_arm_l = stero_arm_l_Matrix.Matrix;
            Matrix3D T_circle_arm_l = circle_arm_l_Matrix.Matrix;
            Matrix3D T_stero_hand_l = stero_hand_l_Matrix.Matrix;
            Matrix3D T_steel_hand_l = steel_hand_l_Matrix.Matrix;
            Matrix3D T_jacket_hand_l = jacket_hand_l_Matrix.Matrix;
            Matrix3D T_jacket_hand_l0 = jacket_hand_l0_Matrix.Matrix;
            Matrix3D T_jacket_finger_l = jacket_finger_l_Matrix.Matrix;
            // Example: with LastSlider[10] = 5, [11] = 10, [12] = 0 and p = 20, the shoulder has
            // just turned by +5 and the arm by +10 back to rest. Each part here now turns by 0 -
            // 20 = -20 degrees about the x axis.
            T_steel_uarm_l.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), LastSlider[12] - p), new Point3D(0, 317.802, -37.891));
            T_stero_arm_l.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), LastSlider[12] - p), new Point3D(0, 317.802, -37.891));
            T_circle_arm_l.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), LastSlider[12] - p), new Point3D(0, 317.802, -37.891));
            T_stero_hand_l.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), LastSlider[12] - p), new Point3D(0, 317.802, -37.891));
            T_steel_hand_l.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), LastSlider[12] - p), new Point3D(0, 317.802, -37.891));
            T_jacket_hand_l.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), LastSlider[12] - p), new Point3D(0, 317.802, -37.891));
            T_jacket_hand_l0.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), LastSlider[12] - p), new Point3D(0, 317.802, -37.891));
            T_jacket_finger_l.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), LastSlider[12] - p), new Point3D(0, 317.802, -37.891));
            // Writes back the rotated copies while both parents are still at zero, before the
            // parent rotations are laid on top.
            steel_uarm_l_Matrix.Matrix = T_steel_uarm_l;
            stero_arm_l_Matrix.Matrix = T_stero_arm_l;
            circle_arm_l_Matrix.Matrix = T_circle_arm_l;
            stero_hand_l_Matrix.Matrix = T_stero_hand_l;
            steel_hand_l_Matrix.Matrix = T_steel_hand_l;
            jacket_hand_l_Matrix.Matrix = T_jacket_hand_l;
            jacket_hand_l0_Matrix.Matrix = T_jacket_hand_l0;
            jacket_finger_l_Matrix.Matrix = T_jacket_finger_l;
            // The restore order is innermost first. The arm (-10 degrees in the example) carries
            // the turned upper arm, and then the shoulder (-5) carries both. Inside this call the
            // shoulder value is already 0, so its own restore step is skipped.
            Rotated_LeftArm(Larm);
            Rotated_LeftShoulder(Lshoulder);
            // The upper-arm value is stored only after the parents are restored, so LastSlider[10]
            // and [11] again hold the saved angles.
            LastSlider[12] = p;
        }
        /// <summary>
        /// Turns the hand joint about the x axis at (0, 317.809, 18.113). It moves the parts from
        /// circle_arm_l downward, a subset of those turned by the upper-arm and arm methods. All
        /// three parent angles are unwound first and restored afterward.
        /// </summary>
        private void Rotated_LeftHand(double p)
        {
            if (LastSlider[13] - p == 0)
            {
                return;
            }
            // Saves the shoulder, arm and upper-arm angles; the zeroing calls below replace all
            // three in LastSlider.
            double Lshoulder = LastSlider[10];
            double Larm = LastSlider[11];
            double Lupperarm = LastSlider[12];
            // Unwinding goes from outermost to innermost. By the time Rotated_LeftArm(0) and
            // Rotated_LeftUpperArm(0) run, the parents they would save and restore are already 0,
            // so their inner restore calls do nothing.
            Rotated_LeftShoulder(0);
            Rotated_LeftArm(0);
            Rotated_LeftUpperArm(0);
            Matrix3D T_circle_arm_l = circle_arm_l_Matrix.Matrix;
            Matrix3D T_stero_hand_l = stero_hand_l_Matrix.Matrix;
            Matrix3D T_steel_hand_l = steel_hand_l_Matrix.Matrix;
            Matrix3D T_jacket_hand_l = jacket_hand_l_Matrix.Matrix;
            Matrix3D T_jacket_hand_l0 = jacket_hand_l0_Matrix.Matrix;
            Matrix3D T_jacket_finger_l = jacket_finger_l_Matrix.Matrix;
            // The pivot is only valid with all three parent joints at rest. The turn is old minus
            // new in degrees: a hand moving from 0 to 30 gives -30.
            T_circle_arm_l.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), LastSlider[13] - p), new Point3D(0, 317.809, 18.113));
            T_stero_hand_l.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), LastSlider[13] - p), new Point3D(0, 317.809, 18.113));
            T_steel_hand_l.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), LastSlider[13] - p), new Point3D(0, 317.809, 18.113));
            T_jacket_hand_l.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), LastSlider[13] - p), new Point3D(0, 317.809, 18.113));
            T_jacket_hand_l0.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), LastSlider[13] - p), new Point3D(0, 317.809, 18.113));
            T_jacket_finger_l.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), LastSlider[13] - p), new Point3D(0, 317.809, 18.113));
            circle_arm_l_Matrix.Matrix = T_circle_arm_l;
            stero_hand_l_Matrix.Matrix = T_stero_hand_l;
            steel_hand_l_Matrix.Matrix = T_steel_hand_l;
            jacket_hand_l_Matrix.Matrix = T_jacket_hand_l;
            jacket_hand_l0_Matrix.Matrix = T_jacket_hand_l0;
            jacket_finger_l_Matrix.Matrix = T_jacket_finger_l;
            // Restores the parents innermost first: the upper arm, then the arm, then the
            // shoulder. Each later rotation then carries the parts already turned by the earlier
            // ones. Reversing this order would turn child parts about pivots that have not yet
            // moved into place.
            Rotated_LeftUpperArm(Lupperarm);
            Rotated_LeftArm(Larm);
            Rotated_LeftShoulder(Lshoulder);
            // Storing the hand value after the restores leaves every chain entry in LastSlider at
            // its pose angle.
            LastSlider[13] = p;
        }
        /// <summary>
        /// Turns the right-side root joint about the z axis at (-37, 230.406, 0), together with
        /// every right leg part listed. No other joint is unwound first, so this pivot is treated
        /// as fixed in world space.
        /// </summary>
        private void Rotated_RightBottom(double p)
        {
            // q is old minus new in degrees. A stored 0 and a new -12 give q = 12, turning each
            // part 12 degrees about the z axis.
            double q = LastSlider[5] - p;
            // An exact zero delta means nothing moved. The same check turns the unwind and restore
            // calls from the thigh and leg methods into no-ops when this joint is already at the
            // target angle.
            if (q == 0)
            {
                return;
            }
            // These copies cover the hip, the thigh, the leg, the ankle and the foot parts, so the
            // whole limb swings as one piece. Matrix3D is a value type, so these are copies that
            // must be assigned back.
            Matrix3D T_steel_hip_r = steel_hip_r_Matrix.Matrix;
            Matrix3D T_circle_thigh_r = circle_thigh_r_Matrix.Matrix;
            Matrix3D T_stero_thigh_r = stero_thigh_r_Matrix.Matrix;
            Matrix3D T_stero_wheel_r = stero_wheel_r_Matrix.Matrix;
            Matrix3D T_steel_thigh_r = steel_thigh_r_Matrix.Matrix;
            Matrix3D T_tire_joint_r = tire_joint_r_Matrix.Matrix;
            Matrix3D T_tire2 = tire2_Matrix.Matrix;
            Matrix3D T_circle_leg1_r = circle_leg1_r_Matrix.Matrix;
            Matrix3D T_stero_leg_r = stero_leg_r_Matrix.Matrix;
            Matrix3D T_stero_ankel_r = stero_ankel_r_Matrix.Matrix;
            Matrix3D T_steel_leg_r = steel_leg_r_Matrix.Matrix;
            Matrix3D T_jacket_leg_r0 = jacket_leg_r0_Matrix.Matrix;
            Matrix3D T_jacket_leg_r1 = jacket_leg_r1_Matrix.Matrix;
            Matrix3D T_circle_leg2_r = circle_leg2_r_Matrix.Matrix;
            Matrix3D T_steel_ankel_r = steel_ankel_r_Matrix.Matrix;
            Matrix3D T_stero_foot_r = stero_foot_r_Matrix.Matrix;
            Matrix3D T_circle_foot_r = circle_foot_r_Matrix.Matrix;
            Matrix3D T_jacket_foot_r0 = jacket_foot_r0_Matrix.Matrix;
            Matrix3D T_jacket_foot_r1 = jacket_foot_r1_Matrix.Matrix;
            // All parts share one axis and one pivot, so their relative placement is kept and only
            // the limb's overall orientation changes.
            T_steel_hip_r.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), q), new Point3D(-37, 230.406, 0));
            T_circle_thigh_r.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), q), new Point3D(-37, 230.406, 0));
            T_stero_thigh_r.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), q), new Point3D(-37, 230.406, 0));
            T_stero_wheel_r.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), q), new Point3D(-37, 230.406, 0));
            T_steel_thigh_r.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), q), new Point3D(-37, 230.406, 0));
            T_tire_joint_r.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), q), new Point3D(-37, 230.406, 0));
            T_tire2.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), q), new Point3D(-37, 230.406, 0));
            T_circle_leg1_r.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), q), new Point3D(-37, 230.406, 0));
            T_stero_leg_r.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), q), new Point3D(-37, 230.406, 0));
            T_stero_ankel_r.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), q), new Point3D(-37, 230.406, 0));
            T_steel_leg_r.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), q), new Point3D(-37, 230.406, 0));
            T_jacket_leg_r0.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), q), new Point3D(-37, 230.406, 0));
            T_jacket_leg_r1.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), q), new Point3D(-37, 230.406, 0));
            T_circle_leg2_r.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), q), new Point3D(-37, 230.406, 0));
            T_steel_ankel_r.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), q), new Point3D(-37, 230.406, 0));
            T_stero_foot_r.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), q), new Point3D(-37, 230.406, 0));
            T_circle_foot_r.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), q), new Point3D(-37, 230.406, 0));
            T_jacket_foot_r0.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), q), new Point3D(-37, 230.406, 0));
            T_jacket_foot_r1.RotateAt(new

                 Quaternion(new Vector3D(0, 0, 1), q), new Point3D(-37, 230.406, 0));
            // The rotated copies have no effect on the model until they are stored back into the
            // transforms.
            steel_hip_r_Matrix.Matrix = T_steel_hip_r;
            circle_thigh_r_Matrix.Matrix = T_circle_thigh_r;
            stero_thigh_r_Matrix.Matrix = T_stero_thigh_r;
            stero_wheel_r_Matrix.Matrix = T_stero_wheel_r;
            steel_thigh_r_Matrix.Matrix = T_steel_thigh_r;
            tire_joint_r_Matrix.Matrix = T_tire_joint_r;
            tire2_Matrix.Matrix = T_tire2;
            circle_leg1_r_Matrix.Matrix = T_circle_leg1_r;
            stero_leg_r_Matrix.Matrix = T_stero_leg_r;
            stero_ankel_r_Matrix.Matrix = T_stero_ankel_r;
            steel_leg_r_Matrix.Matrix = T_steel_leg_r;
            jacket_leg_r0_Matrix.Matrix = T_jacket_leg_r0;
            jacket_leg_r1_Matrix.Matrix = T_jacket_leg_r1;
            circle_leg2_r_Matrix.Matrix = T_circle_leg2_r;
            steel_ankel_r_Matrix.Matrix = T_steel_ankel_r;
            stero_foot_r_Matrix.Matrix = T_stero_foot_r;
            circle_foot_r_Matrix.Matrix = T_circle_foot_r;
            jacket_foot_r0_Matrix.Matrix = T_jacket_foot_r0;
            jacket_foot_r1_Matrix.Matrix = T_jacket_foot_r1;
            // Stores the new angle, so the next call's delta and the save-and-restore steps of the
            // thigh and leg methods start from this pose.
            LastSlider[5] = p;
        }
        /// <summary>
        /// Turns the thigh joint and all parts below it about the x axis at (0, 190.407, -65.59).
        /// The steel_hip_r and circle_thigh_r parts stay fixed here; they move only with the root
        /// joint.
        /// </summary>
        private void Rotated_RightThigh(double p)
        {
            double q = LastSlider[6] - p;
            if (q == 0)
            {
                return;
            }
            // Saves the root angle from LastSlider[5] because the next line sets it to zero.
            double Rbottom = LastSlider[5];
            // Returns the root joint to rest so the fixed thigh pivot lines up with the parts. The
            // root may have turned them about a different axis.
            Rotated_RightBottom(0);
            Matrix3D T_stero_thigh_r = stero_thigh_r_Matrix.Matrix;
            Matrix3D T_stero_wheel_r = stero_wheel_r_Matrix.Matrix;
            Matrix3D T_steel_thigh_r = steel_thigh_r_Matrix.Matrix;
            Matrix3D T_tire_joint_r = tire_joint_r_Matrix.Matrix;
            Matrix3D T_tire2 = tire2_Matrix.Matrix;
            Matrix3D T_circle_leg1_r = circle_leg1_r_Matrix.Matrix;
            Matrix3D T_stero_leg_r = stero_leg_r_Matrix.Matrix;
            Matrix3D T_stero_ankel_r = stero_ankel_r_Matrix.Matrix;
            Matrix3D T_steel_leg_r = steel_leg_r_Matrix.Matrix;
            Matrix3D T_jacket_leg_r0 = jacket_leg_r0_Matrix.Matrix;
            Matrix3D T_jacket_leg_r1 = jacket_leg_r1_Matrix.Matrix;
            Matrix3D T_circle_leg2_r = circle_leg2_r_Matrix.Matrix;
            Matrix3D T_steel_ankel_r = steel_ankel_r_Matrix.Matrix;
            Matrix3D T_stero_foot_r = stero_foot_r_Matrix.Matrix;
            Matrix3D T_circle_foot_r = circle_foot_r_Matrix.Matrix;
            Matrix3D T_jacket_foot_r0 = jacket_foot_r0_Matrix.Matrix;
            Matrix3D T_jacket_foot_r1 = jacket_foot_r1_Matrix.Matrix;
            // Example: moving the thigh slider from 5 to 45 gives q = -40. Each listed part turns
            // -40 degrees about the x axis through the thigh pivot, while the root joint is at
            // rest.
            T_stero_thigh_r.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 190.407, -65.59));
            T_stero_wheel_r.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 190.407, -65.59));
            T_steel_thigh_r.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 190.407, -65.59));
            T_tire_joint_r.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 190.407, -65.59));
            T_tire2.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 190.407, -65.59));
            T_circle_leg1_r.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 190.407, -65.59));
            T_stero_leg_r.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 190.407, -65.59));
            T_stero_ankel_r.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 190.407, -65.59));
            T_steel_leg_r.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 190.407, -65.59));
            T_jacket_leg_r0.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 190.407, -65.59));
            T_jacket_leg_r1.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 190.407, -65.59));
            T_circle_leg2_r.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 190.407, -65.59));
            T_steel_ankel_r.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 190.407, -65.59));
            T_stero_foot_r.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 190.407, -65.59));
            T_circle_foot_r.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 190.407, -65.59));
            T_jacket_foot_r0.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 190.407, -65.59));
            T_jacket_foot_r1.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 190.407, -65.59));
            stero_thigh_r_Matrix.Matrix = T_stero_thigh_r;
            stero_wheel_r_Matrix.Matrix = T_stero_wheel_r;
            steel_thigh_r_Matrix.Matrix = T_steel_thigh_r;
            tire_joint_r_Matrix.Matrix = T_tire_joint_r;
            tire2_Matrix.Matrix = T_tire2;
            circle_leg1_r_Matrix.Matrix = T_circle_leg1_r;
            stero_leg_r_Matrix.Matrix = T_stero_leg_r;
            stero_ankel_r_Matrix.Matrix = T_stero_ankel_r;
            steel_leg_r_Matrix.Matrix = T_steel_leg_r;
            jacket_leg_r0_Matrix.Matrix = T_jacket_leg_r0;
            jacket_leg_r1_Matrix.Matrix = T_jacket_leg_r1;
            circle_leg2_r_Matrix.Matrix = T_circle_leg2_r;
            steel_ankel_r_Matrix.Matrix = T_steel_ankel_r;
            stero_foot_r_Matrix.Matrix = T_stero_foot_r;
            circle_foot_r_Matrix.Matrix = T_circle_foot_r;
            jacket_foot_r0_Matrix.Matrix = T_jacket_foot_r0;
            jacket_foot_r1_Matrix.Matrix = T_jacket_foot_r1;
            // Reapplies the saved root angle on top of the new thigh pose, so the whole limb
            // follows the root joint again.
            Rotated_RightBottom(Rbottom);
            // The thigh angle is written only after the root angle is restored, so LastSlider[5]
            // again holds its saved value.
            LastSlider[6] = p;
        }
        /// <summary>
        /// Turns the lower leg joint about the x axis at (0, 116.907, -65.59). It moves the leg,
        /// ankle and foot parts, all of which the thigh and root methods also move. The root and
        /// thigh angles are unwound first and restored afterward.
        /// </summary>
        private void Rotated_RightLeg(double p)
        {
            double q = LastSlider[7] - p;
            if (q == 0)
            {
                return;
            }
            // Saves the root and thigh angles before the unwinding calls set LastSlider[5] and [6]
            // to zero.
            double Rbottom = LastSlider[5];
            double Rthigh = LastSlider[6];
            // The root is unwound before the thigh. Inside Rotated_RightThigh(0) the saved root
            // value is then 0, so that call's own root restore does nothing.
            Rotated_RightBottom(0);
            Rotated_RightThigh(0);
            Matrix3D T_stero_leg_r = stero_leg_r_Matrix.Matrix;
            Matrix3D T_stero_ankel_r = stero_ankel_r_Matrix.Matrix;
            Matrix3D T_steel_leg_r = steel_leg_r_Matrix.Matrix;
            Matrix3D T_jacket_leg_r0 = jacket_leg_r0_Matrix.Matrix;
            Matrix3D T_jacket_leg_r1 = jacket_leg_r1_Matrix.Matrix;
            Matrix3D T_circle_leg2_r = circle_leg2_r_Matrix.Matrix;
            Matrix3D T_steel_ankel_r = steel_ankel_r_Matrix.Matrix;
            Matrix3D T_stero_foot_r = stero_foot_r_Matrix.Matrix;
            Matrix3D T_circle_foot_r = circle_foot_r_Matrix.Matrix;
            Matrix3D T_jacket_foot_r0 = jacket_foot_r0_Matrix.Matrix;
            Matrix3D T_jacket_foot_r1 = jacket_foot_r1_Matrix.Matrix;
            // This pivot shares y and z with... no — it shares only the z value with the thigh
            // pivot and sits lower on y. It is correct only once both parent joints are at zero,
            // which the calls above ensure.
            T_stero_leg_r.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 116.907, -65.59));
            T_stero_ankel_r.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 116.907, -65.59));
            T_steel_leg_r.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 116.907, -65.59));
            T_jacket_leg_r0.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 116.907, -65.59));
            T_jacket_leg_r1.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 116.907, -65.59));
            T_circle_leg2_r.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 116.907, -65.59));
            T_steel_ankel_r.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 116.907, -65.59));
            T_stero_foot_r.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 116.907, -65.59));
            T_circle_foot_r.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 116.907, -65.59));
            T_jacket_foot_r0.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 116.907, -65.59));
            T_jacket_foot_r1.RotateAt(new

                 Quaternion(new Vector3D(1, 0, 0), q), new Point3D(0, 116.907, -65.59));
            stero_leg_r_Matrix.Matrix = T_stero_leg_r;
            stero_ankel_r_Matrix.Matrix = T_stero_ankel_r;
            steel_leg_r_Matrix.Matrix = T_steel_leg_r;
            jacket_leg_r0_Matrix.Matrix = T_jacket_leg_r0;
            jacket_leg_r1_Matrix.Matrix = T_jacket_leg_r1;
            circle_leg2_r_Matrix.Matrix = T_circle_leg2_r;
            steel_ankel_r_Matrix.Matrix = T_steel_ankel_r;
            stero_foot_r_Matrix.Matrix = T_stero_foot_r;
            circle_foot_r_Matrix.Matrix = T_circle_foot_r;
            jacket_foot_r0_Matrix.Matrix = T_jacket_foot_r0;
            jacket_foot_r1_Matrix.Matrix = T_jacket_foot_r1;
            // Restores innermost first: the thigh carries the turned leg, then the root carries
            // both. Restoring the root first would turn the thigh about a pivot the parts are no
            // longer at.
            Rotated_RightThigh(Rthigh);
            Rotated_RightBottom(Rbottom);
            // Recording p last leaves LastSlider[5], [6] and [7] all matching the model's current
            // pose.
            LastSlider[7] = p;
        }
    }
}
