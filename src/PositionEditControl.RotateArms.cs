/*
 * Poses the arm parts of a 3D model by turning groups of part matrices about fixed pivot points
 * whenever a joint angle changes. Each method takes a target angle in degrees, turns its parts by
 * the old angle stored in LastSlider minus the new one, writes the matrices back and records the
 * new angle, so LastSlider must always match the pose that has actually been applied. Every
 * RotateAt appends a turn about a fixed point, so a child joint first sets its parent joints to
 * zero by calling their methods with 0, applies its own turn, and then reapplies the parents from
 * the innermost outward. The right shoulder, arm, upper arm and hand use LastSlider[14] to [17],
 * and the left shoulder and arm use [10] and [11].
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WPFRobotX
{
    /// <summary>
    /// Interaction logic for PositionEditControl.xaml
    /// </summary>
    public partial class PositionEditControl : UserControl
    {
        // rotation for right shoulder
        #region 右上臂转动
        private void Rotated_RightShoulder(double p)
        {
            // 优化功能，如果角度不变化，直接返回
            if (LastSlider[14] - p == 0) return;
            // Right shoulder joint: turns all fourteen right-side parts, from the shoulder pieces
            // down to the finger, about the Y axis through (-40, 0, -76.785). Matrix3D is a
            // struct, so each part's matrix is read into a local copy and rotated there, and the
            // change only takes effect when the copy is assigned back below. Example: with
            // LastSlider[14] at 0 and p = 30, the turn is 0 - 30 = -30 degrees, and a later call
            // with p = 0 turns +30. That exactly cancels the first turn as long as no other turn
            // was appended in between.
            System.Windows.Media.Media3D.Matrix3D stero_shoulder_r = this.stero_shoulder_r_Matrix.Matrix;
            // Both steel shoulder pieces turn with the shoulder, but only steel_shoulder_r2 is
            // also turned by Rotated_RightArm, so the two pieces are kept in separate matrices.
            System.Windows.Media.Media3D.Matrix3D steel_shoulder_r1 = this.steel_shoulder_r1_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D steel_shoulder_r2 = this.steel_shoulder_r2_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D circle_t_r = this.circle_t_r_Matrix.Matrix;
            // The list read here must match the list rotated and written back below. A part left
            // out of any one of the three places would drift out of step with the rest of the arm.
            System.Windows.Media.Media3D.Matrix3D circle_shoulder1_r = this.circle_shoulder1_r_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D tire0 = this.tire0_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D steel_uarm_r = this.steel_uarm_r_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D stero_arm_r = this.stero_arm_r_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D circle_arm_r = this.circle_arm_r_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D stero_hand_r = this.stero_hand_r_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D steel_hand_r = this.steel_hand_r_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D jacket_hand_r = this.jacket_hand_r_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D jacket_hand_r0 = this.jacket_hand_r0_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D jacket_finger_r_ = this.jacket_finger_r_Matrix.Matrix;
            // stero_shoulder_repace
            stero_shoulder_r.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[14] - p), new System.Windows.Media.Media3D.Point3D(-40, 0.000, -76.785));
            // steel_shoulder_repace
            steel_shoulder_r1.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[14] - p), new System.Windows.Media.Media3D.Point3D(-40, 0.000, -76.785));
            // The angle is always LastSlider[14] - p, computed again for each part. All fourteen
            // parts get the identical quaternion and pivot, so they move as one rigid group.
            steel_shoulder_r2.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[14] - p), new System.Windows.Media.Media3D.Point3D(-40, 0.000, -76.785));
            // circle_t_repace
            circle_t_r.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[14] - p), new System.Windows.Media.Media3D.Point3D(-40, 0.000, -76.785));
            // circle_shoulder1_repace
            circle_shoulder1_r.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[14] - p), new System.Windows.Media.Media3D.Point3D(-40, 0.000, -76.785));
            // tire0 has no label of its own. It moves with the shoulder and the arm joints but not
            // with the upper arm or hand joints.
            tire0.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[14] - p), new System.Windows.Media.Media3D.Point3D(-40, 0.000, -76.785));
            // steel_uarm_r
            steel_uarm_r.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[14] - p), new System.Windows.Media.Media3D.Point3D(-40, 0, -76.785));
            // stero_arm_repace
            stero_arm_r.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[14] - p), new System.Windows.Media.Media3D.Point3D(-40, 0.000, -76.785));
            // circle_arm_repace
            circle_arm_r.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[14] - p), new System.Windows.Media.Media3D.Point3D(-40, 0.000, -76.785));
            // stero_hand_repace
            stero_hand_r.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[14] - p), new System.Windows.Media.Media3D.Point3D(-40, 0.000, -76.785));
            // steel_hand_repace
            steel_hand_r.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[14] - p), new System.Windows.Media.Media3D.Point3D(-40, 0.000, -76.785));
            // jacket_hand_repace
            jacket_hand_r.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[14] - p), new System.Windows.Media.Media3D.Point3D(-40, 0.000, -76.785));
            // jacket_hand_r0 and jacket_finger_r_ take the same turn as the other hand pieces, so
            // they keep their placement relative to the rest of the arm.
            jacket_hand_r0.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[14] - p), new System.Windows.Media.Media3D.Point3D(-40, 0.000, -76.785));
            jacket_finger_r_.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[14] - p), new System.Windows.Media.Media3D.Point3D(-40, 0.000, -76.785));
            // Write-back step. Until each rotated local copy is assigned back, the stored matrices
            // still hold the old pose.
            this.stero_shoulder_r_Matrix.Matrix = stero_shoulder_r;
            this.steel_shoulder_r1_Matrix.Matrix = steel_shoulder_r1;
            this.steel_shoulder_r2_Matrix.Matrix = steel_shoulder_r2;
            this.circle_t_r_Matrix.Matrix = circle_t_r;
            this.circle_shoulder1_r_Matrix.Matrix = circle_shoulder1_r;
            this.tire0_Matrix.Matrix = tire0;
            this.steel_uarm_r_Matrix.Matrix = steel_uarm_r;
            this.stero_arm_r_Matrix.Matrix = stero_arm_r;
            this.circle_arm_r_Matrix.Matrix = circle_arm_r;
            this.stero_hand_r_Matrix.Matrix = stero_hand_r;
            this.steel_hand_r_Matrix.Matrix = steel_hand_r;
            this.jacket_hand_r_Matrix.Matrix = jacket_hand_r;
            this.jacket_hand_r0_Matrix.Matrix = jacket_hand_r0;
            // This is the last of the fourteen write-backs, and LastSlider[14] is updated only
            // after it, so the next call measures its delta from the pose actually stored.
            this.jacket_finger_r_Matrix.Matrix = jacket_finger_r_;
            // Record Last Position
            LastSlider[14] = p;
        }

        // rotation for right arm
        private void Rotated_RightArm(double p)
        {
            // 优化功能，如果角度不变化，直接返回
            if (LastSlider[15] - p == 0) return;
            // Right arm joint, turning about the Z axis through (-40, 317.805, 0). That pivot is a
            // fixed point, so it only lines up with the parts while the shoulder sits at 0. The
            // current shoulder angle is saved here so it can be put back afterwards.
            Double store = this.LastSlider[14];
            // Unwinds the shoulder. Appending the inverse shoulder turn cancels the shoulder
            // factor, which was the last one appended, and sets LastSlider[14] to 0. If the
            // shoulder is already at 0, the early return makes this call a no-op.
            Rotated_RightShoulder(0);
            // The arm joint moves twelve parts: every part the shoulder moves except
            // stero_shoulder_r and steel_shoulder_r1, which stay fixed to the shoulder.
            System.Windows.Media.Media3D.Matrix3D steel_shoulder_r2 = this.steel_shoulder_r2_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D circle_t_r = this.circle_t_r_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D circle_shoulder1_r = this.circle_shoulder1_r_Matrix.Matrix;
            // tire0 belongs to the arm group here, which places it above the upper-arm joint in
            // this chain.
            System.Windows.Media.Media3D.Matrix3D tire0 = this.tire0_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D steel_uarm_r = this.steel_uarm_r_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D stero_arm_r = this.stero_arm_r_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D circle_arm_r = this.circle_arm_r_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D stero_hand_r = this.stero_hand_r_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D steel_hand_r = this.steel_hand_r_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D jacket_hand_r = this.jacket_hand_r_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D jacket_hand_r0 = this.jacket_hand_r0_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D jacket_finger_r_ = this.jacket_finger_r_Matrix.Matrix;
            // The delta rule is the same as for the shoulder. Example: if the stored arm angle is
            // 10 and p = 25, every part below turns by 10 - 25 = -15 degrees about Z.
            steel_shoulder_r2.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), this.LastSlider[15] - p), new System.Windows.Media.Media3D.Point3D(-40, 317.805, 0.000));
            circle_t_r.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), this.LastSlider[15] - p), new System.Windows.Media.Media3D.Point3D(-40, 317.805, 0.000));
            circle_shoulder1_r.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), this.LastSlider[15] - p), new System.Windows.Media.Media3D.Point3D(-40, 317.805, 0.000));
            tire0.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), this.LastSlider[15] - p), new System.Windows.Media.Media3D.Point3D(-40, 317.805, 0.000));
            steel_uarm_r.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), this.LastSlider[15] - p), new System.Windows.Media.Media3D.Point3D(-40, 317.805, 0.000));
            stero_arm_r.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), this.LastSlider[15] - p), new System.Windows.Media.Media3D.Point3D(-40, 317.805, 0.000));
            // Turns like these for the arm, upper arm and hand are each later undone by appending
            // the reverse turn. This works only because every child turn is applied while all of
            // its parents are at zero.
            circle_arm_r.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), this.LastSlider[15] - p), new System.Windows.Media.Media3D.Point3D(-40, 317.805, 0.000));
            stero_hand_r.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), this.LastSlider[15] - p), new System.Windows.Media.Media3D.Point3D(-40, 317.805, 0.000));
            steel_hand_r.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), this.LastSlider[15] - p), new System.Windows.Media.Media3D.Point3D(-40, 317.805, 0.000));
            jacket_hand_r.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), this.LastSlider[15] - p), new System.Windows.Media.Media3D.Point3D(-40, 317.805, 0.000));
            jacket_hand_r0.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), this.LastSlider[15] - p), new System.Windows.Media.Media3D.Point3D(-40, 317.805, 0.000));
            jacket_finger_r_.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), this.LastSlider[15] - p), new System.Windows.Media.Media3D.Point3D(-40, 317.805, 0.000));
            // The twelve rotated copies are written back before the shoulder is restored.
            // Rotated_RightShoulder reads the stored matrices, not these locals.
            this.steel_shoulder_r2_Matrix.Matrix = steel_shoulder_r2;
            this.circle_t_r_Matrix.Matrix = circle_t_r;
            this.circle_shoulder1_r_Matrix.Matrix = circle_shoulder1_r;
            this.tire0_Matrix.Matrix = tire0;
            this.steel_uarm_r_Matrix.Matrix = steel_uarm_r;
            // stero_arm_r and the parts after it also belong to the upper arm group, so they carry
            // both the arm turn and the upper arm turn.
            this.stero_arm_r_Matrix.Matrix = stero_arm_r;
            this.circle_arm_r_Matrix.Matrix = circle_arm_r;
            this.stero_hand_r_Matrix.Matrix = stero_hand_r;
            this.steel_hand_r_Matrix.Matrix = steel_hand_r;
            this.jacket_hand_r_Matrix.Matrix = jacket_hand_r;
            this.jacket_hand_r0_Matrix.Matrix = jacket_hand_r0;
            this.jacket_finger_r_Matrix.Matrix = jacket_finger_r_;
            // Reapplies the saved shoulder angle. The call turns by 0 - store and appends it after
            // the arm turn, so the shoulder stays the outermost factor and can be unwound again
            // the next time. It also sets LastSlider[14] back to the saved value.
            Rotated_RightShoulder(store);
            // Recorded only after the pose is fully rebuilt. The shoulder restore does not touch
            // index 15.
            LastSlider[15] = p;
        }

        // rotation for right UpperArm
        private void Rotated_RightUpperArm(double p)
        {
            // 优化功能，如果角度不变化，直接返回
            if (LastSlider[16] - p == 0) return;
            // Right upper arm joint. Both parent angles are saved first, because each of the
            // unwinding calls below zeroes its own LastSlider entry.
            Double store1 = this.LastSlider[14];
            Double store2 = this.LastSlider[15];
            // Order matters: the shoulder must be unwound before the arm. If Rotated_RightArm(0)
            // ran with the shoulder still turned, it would remove and then reappend the shoulder
            // itself. The shoulder turn would then still be in place while the upper-arm pivot
            // below assumes it is gone.
            Rotated_RightShoulder(0);
            // The shoulder is now at 0, so this only removes the arm turn. Its inner
            // Rotated_RightShoulder calls both hit the early return.
            Rotated_RightArm(0);
            // Eight parts, from steel_uarm_r down to the finger, turn about the X axis through (0,
            // 317.802, -37.891). The shoulder pieces, circles and tire0 are left alone.
            System.Windows.Media.Media3D.Matrix3D steel_uarm_r = this.steel_uarm_r_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D stero_arm_r = this.stero_arm_r_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D circle_arm_r = this.circle_arm_r_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D stero_hand_r = this.stero_hand_r_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D steel_hand_r = this.steel_hand_r_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D jacket_hand_r = this.jacket_hand_r_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D jacket_hand_r0 = this.jacket_hand_r0_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D jacket_finger_r_ = this.jacket_finger_r_Matrix.Matrix;
            // Example: a stored upper-arm angle of 0 and p = 45 gives 0 - 45 = -45 degrees about X
            // for each of the eight parts.
            steel_uarm_r.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1, 0, 0), this.LastSlider[16] - p), new System.Windows.Media.Media3D.Point3D(0.000, 317.802, -37.891));
            stero_arm_r.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1, 0, 0), this.LastSlider[16] - p), new System.Windows.Media.Media3D.Point3D(0.000, 317.802, -37.891));
            circle_arm_r.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1, 0, 0), this.LastSlider[16] - p), new System.Windows.Media.Media3D.Point3D(0.000, 317.802, -37.891));
            stero_hand_r.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1, 0, 0), this.LastSlider[16] - p), new System.Windows.Media.Media3D.Point3D(0.000, 317.802, -37.891));
            steel_hand_r.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1, 0, 0), this.LastSlider[16] - p), new System.Windows.Media.Media3D.Point3D(0.000, 317.802, -37.891));
            // The three jacket pieces are included on every right-side joint, so whatever turns
            // the hand group also turns them.
            jacket_hand_r.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1, 0, 0), this.LastSlider[16] - p), new System.Windows.Media.Media3D.Point3D(0.000, 317.802, -37.891));
            jacket_hand_r0.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1, 0, 0), this.LastSlider[16] - p), new System.Windows.Media.Media3D.Point3D(0.000, 317.802, -37.891));
            jacket_finger_r_.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1, 0, 0), this.LastSlider[16] - p), new System.Windows.Media.Media3D.Point3D(0.000, 317.802, -37.891));
            // These write-backs must finish before the parents are reapplied, because the restore
            // calls start from the stored matrices.
            this.steel_uarm_r_Matrix.Matrix = steel_uarm_r;
            this.stero_arm_r_Matrix.Matrix = stero_arm_r;
            this.circle_arm_r_Matrix.Matrix = circle_arm_r;
            this.stero_hand_r_Matrix.Matrix = stero_hand_r;
            this.steel_hand_r_Matrix.Matrix = steel_hand_r;
            this.jacket_hand_r_Matrix.Matrix = jacket_hand_r;
            this.jacket_hand_r0_Matrix.Matrix = jacket_hand_r0;
            this.jacket_finger_r_Matrix.Matrix = jacket_finger_r_;
            // The parents are reapplied innermost first, arm and then shoulder. Each one therefore
            // lands after the upper-arm turn, in the reverse of the order the unwind removed them.
            // Rotated_RightArm's own Rotated_RightShoulder(0) calls are no-ops here because the
            // shoulder is still at 0.
            Rotated_RightArm(store2);
            // The shoulder goes back last, so it again becomes the outermost turn on all fourteen
            // parts.
            Rotated_RightShoulder(store1);
            // Index 16 is set only after both parents are back, keeping LastSlider consistent with
            // the stored matrices.
            LastSlider[16] = p;
        }

        // rotation for right Hand
        private void Rotated_RightHand(double p)
        {
            // 优化功能，如果角度不变化，直接返回
            if (LastSlider[17] - p == 0) return;
            // Right hand joint. The delta is computed once into angle using the same rule, old
            // stored value minus the new one.
            double angle = LastSlider[17] - p;
            // All three parent angles are saved, since the three unwinding calls set
            // LastSlider[14], [15] and [16] to 0.
            double store1 = this.LastSlider[14];
            double store2 = this.LastSlider[15];
            double store3 = this.LastSlider[16];
            // The unwind runs outermost first, because each parent's turn must be the last factor
            // on the matrices when it is removed.
            Rotated_RightShoulder(0);
            Rotated_RightArm(0);
            // With the shoulder and arm already at 0, this only removes the upper-arm turn. Its
            // nested unwind and restore calls all return early.
            Rotated_RightUpperArm(0);
            // Six parts turn about the X axis through (0, 317.809, 18.113), starting at
            // circle_arm_r. steel_uarm_r and stero_arm_r stay with the upper arm.
            System.Windows.Media.Media3D.Matrix3D circle_arm_r = this.circle_arm_r_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D stero_hand_r = this.stero_hand_r_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D steel_hand_r = this.steel_hand_r_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D jacket_hand_r = this.jacket_hand_r_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D jacket_hand_r0 = this.jacket_hand_r0_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D jacket_finger_r_ = this.jacket_finger_r_Matrix.Matrix;

            // Example: a stored hand angle of 0 and p = -20 gives angle = 20 degrees about X. All
            // six parts share this one quaternion and pivot.
            circle_arm_r.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1, 0, 0), angle), new System.Windows.Media.Media3D.Point3D(0.000, 317.809, 18.113));
            stero_hand_r.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1, 0, 0), angle), new System.Windows.Media.Media3D.Point3D(0.000, 317.809, 18.113));
            steel_hand_r.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1, 0, 0), angle), new System.Windows.Media.Media3D.Point3D(0.000, 317.809, 18.113));
            jacket_hand_r.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1, 0, 0), angle), new System.Windows.Media.Media3D.Point3D(0.000, 317.809, 18.113));
            jacket_hand_r0.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1, 0, 0), angle), new System.Windows.Media.Media3D.Point3D(0.000, 317.809, 18.113));
            jacket_finger_r_.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1, 0, 0), angle), new System.Windows.Media.Media3D.Point3D(0.000, 317.809, 18.113));
            // Write-back of the six hand parts, done before any parent is restored.
            this.circle_arm_r_Matrix.Matrix = circle_arm_r;
            this.stero_hand_r_Matrix.Matrix = stero_hand_r;
            this.steel_hand_r_Matrix.Matrix = steel_hand_r;
            this.jacket_hand_r_Matrix.Matrix = jacket_hand_r;
            this.jacket_hand_r0_Matrix.Matrix = jacket_hand_r0;
            this.jacket_finger_r_Matrix.Matrix = jacket_finger_r_;
            // Restores run innermost to outermost: upper arm, then arm, then shoulder. Each one
            // reappends its turn after the hand turn in the original nesting order. Every nested
            // zero call inside these restores is a no-op, because the parents outside the one
            // being restored are still at 0.
            Rotated_RightUpperArm(store3);
            Rotated_RightArm(store2);
            // After this the shoulder is the last factor again, so any later call for any
            // right-side joint can unwind it cleanly.
            Rotated_RightShoulder(store1);
            // Index 17 is recorded last, once the whole chain matches the saved angles again.
            LastSlider[17] = p;
        }

        // rotation for left Shoulder
        private void Rotated_LeftShoulder(double p)
        {
            // 优化功能，如果角度不变化，直接返回
            if (LastSlider[10] - p == 0) return;
            // Left shoulder joint, the counterpart of Rotated_RightShoulder. It uses
            // LastSlider[10] and turns about the Y axis through (40, 0, -76.787), whose x has the
            // opposite sign of the right pivot and whose z differs slightly. The same
            // fourteen-part, struct-copy and write-back pattern applies.
            System.Windows.Media.Media3D.Matrix3D stero_shoulder_l = this.stero_shoulder_l_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D steel_shoulder_l1 = this.steel_shoulder_l1_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D steel_shoulder_l2 = this.steel_shoulder_l2_Matrix.Matrix;
            // circle_t_1 is used here under that name as the left-side circle piece, and it moves
            // with both left joints.
            System.Windows.Media.Media3D.Matrix3D circle_t_1 = this.circle_t_1_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D circle_shoulder1_l = this.circle_shoulder1_l_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D tire1 = this.tire1_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D steel_uarm_l = this.steel_uarm_l_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D stero_arm_l = this.stero_arm_l_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D circle_arm_l = this.circle_arm_l_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D stero_hand_l = this.stero_hand_l_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D steel_hand_l = this.steel_hand_l_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D jacket_hand_l = this.jacket_hand_l_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D jacket_hand_l0 = this.jacket_hand_l0_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D jacket_finger_l_ = this.jacket_finger_l_Matrix.Matrix;
            // stero_shoulder_repace
            stero_shoulder_l.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[10] - p), new System.Windows.Media.Media3D.Point3D(40, 0.000, -76.787));
            // steel_shoulder_repace
            steel_shoulder_l1.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[10] - p), new System.Windows.Media.Media3D.Point3D(40, 0.000, -76.787));
            // Both left steel shoulder pieces take the shoulder turn, but only steel_shoulder_l2
            // is turned again by Rotated_LeftArm.
            steel_shoulder_l2.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[10] - p), new System.Windows.Media.Media3D.Point3D(40, 0.000, -76.787));
            // circle_t_1_repace
            circle_t_1.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[10] - p), new System.Windows.Media.Media3D.Point3D(40, 0.000, -76.787));
            // circle_shoulder1_repace
            circle_shoulder1_l.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[10] - p), new System.Windows.Media.Media3D.Point3D(40, 0.000, -76.787));
            // tire1 moves with the left shoulder and left arm joints here.
            tire1.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[10] - p), new System.Windows.Media.Media3D.Point3D(40, 0.000, -76.787));
            // steel_uarm_l
            steel_uarm_l.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[10] - p), new System.Windows.Media.Media3D.Point3D(40, 0, -76.787));
            // stero_arm_repace
            stero_arm_l.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[10] - p), new System.Windows.Media.Media3D.Point3D(40, 0.000, -76.787));
            // circle_arm_l
            circle_arm_l.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[10] - p), new System.Windows.Media.Media3D.Point3D(40, 0.000, -76.787));
            // stero_hand_repace
            stero_hand_l.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[10] - p), new System.Windows.Media.Media3D.Point3D(40, 0.000, -76.787));
            // steel_hand_repace
            steel_hand_l.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[10] - p), new System.Windows.Media.Media3D.Point3D(40, 0.000, -76.787));
            // jacket_hand_repace
            jacket_hand_l.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[10] - p), new System.Windows.Media.Media3D.Point3D(40, 0.000, -76.787));
            // The extra jacket and finger pieces take the identical turn so the left hand group
            // moves rigidly with the arm.
            jacket_hand_l0.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[10] - p), new System.Windows.Media.Media3D.Point3D(40, 0.000, -76.787));
            jacket_finger_l_.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 1, 0), this.LastSlider[10] - p), new System.Windows.Media.Media3D.Point3D(40, 0.000, -76.787));
            // Write-back of all fourteen left parts. Skipping any one would leave that part in its
            // old pose while the rest turned.
            this.stero_shoulder_l_Matrix.Matrix = stero_shoulder_l;
            this.steel_shoulder_l1_Matrix.Matrix = steel_shoulder_l1;
            this.steel_shoulder_l2_Matrix.Matrix = steel_shoulder_l2;
            this.circle_t_1_Matrix.Matrix = circle_t_1;
            this.circle_shoulder1_l_Matrix.Matrix = circle_shoulder1_l;
            this.tire1_Matrix.Matrix = tire1;
            this.steel_uarm_l_Matrix.Matrix = steel_uarm_l;
            this.stero_arm_l_Matrix.Matrix = stero_arm_l;
            this.circle_arm_l_Matrix.Matrix = circle_arm_l;
            this.stero_hand_l_Matrix.Matrix = stero_hand_l;
            this.steel_hand_l_Matrix.Matrix = steel_hand_l;
            this.jacket_hand_l_Matrix.Matrix = jacket_hand_l;
            this.jacket_hand_l0_Matrix.Matrix = jacket_hand_l0;
            // The last assignment precedes the update of LastSlider[10], so the stored angle
            // always describes matrices that have already been written.
            this.jacket_finger_l_Matrix.Matrix = jacket_finger_l_;
            // Record Last Position
            LastSlider[10] = p;
        }

        // rotation for left arm
        private void Rotated_LeftArm(double p)
        {
            // 优化功能，如果角度不变化，直接返回
            if (LastSlider[11] - p == 0) return;
            // Left arm joint, turning about the Z axis through (40.001, 317.805, 0). The left
            // shoulder angle is saved because that pivot is only valid with the shoulder at 0.
            Double store = this.LastSlider[10];
            // Removes the left shoulder turn and zeroes LastSlider[10]. If the left shoulder is
            // already at 0, this returns at once.
            Rotated_LeftShoulder(0);
            // Twelve parts move: all the left shoulder's parts except stero_shoulder_l and
            // steel_shoulder_l1, matching the right arm's grouping.
            System.Windows.Media.Media3D.Matrix3D steel_shoulder_l2 = this.steel_shoulder_l2_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D circle_t_1 = this.circle_t_1_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D circle_shoulder1_l = this.circle_shoulder1_l_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D tire1 = this.tire1_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D steel_uarm_l = this.steel_uarm_l_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D stero_arm_l = this.stero_arm_l_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D circle_arm_l = this.circle_arm_l_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D stero_hand_l = this.stero_hand_l_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D steel_hand_l = this.steel_hand_l_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D jacket_hand_l = this.jacket_hand_l_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D jacket_hand_l0 = this.jacket_hand_l0_Matrix.Matrix;
            System.Windows.Media.Media3D.Matrix3D jacket_finger_l_ = this.jacket_finger_l_Matrix.Matrix;
            // steel_shoulder_l2_repace
            steel_shoulder_l2.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), this.LastSlider[11] - p), new System.Windows.Media.Media3D.Point3D(40.001, 317.805, 0.000));
            // circle_t_1_repace
            circle_t_1.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), this.LastSlider[11] - p), new System.Windows.Media.Media3D.Point3D(40.001, 317.805, 0.000));
            // circle_shoulder1_repace
            circle_shoulder1_l.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), this.LastSlider[11] - p), new System.Windows.Media.Media3D.Point3D(40.001, 317.805, 0.000));
            // Example: a stored left arm angle of -5 and p = 20 gives -5 - 20 = -25 degrees about
            // Z for each of these parts.
            tire1.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), this.LastSlider[11] - p), new System.Windows.Media.Media3D.Point3D(40.001, 317.805, 0.000));
            // steel_uarm_l
            steel_uarm_l.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), this.LastSlider[11] - p), new System.Windows.Media.Media3D.Point3D(40.001, 317.805, 0.000));
            // stero_arm_repace
            stero_arm_l.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), this.LastSlider[11] - p), new System.Windows.Media.Media3D.Point3D(40.001, 317.805, 0.000));
            // circle_arm_repace
            circle_arm_l.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), this.LastSlider[11] - p), new System.Windows.Media.Media3D.Point3D(40.001, 317.805, 0.000));
            // stero_hand_repace
            stero_hand_l.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), this.LastSlider[11] - p), new System.Windows.Media.Media3D.Point3D(40.001, 317.805, 0.000));
            // steel_hand_repace
            steel_hand_l.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), this.LastSlider[11] - p), new System.Windows.Media.Media3D.Point3D(40.001, 317.805, 0.000));
            // jacket_hand_repace
            jacket_hand_l.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), this.LastSlider[11] - p), new System.Windows.Media.Media3D.Point3D(40.001, 317.805, 0.000));
            jacket_hand_l0.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), this.LastSlider[11] - p), new System.Windows.Media.Media3D.Point3D(40.001, 317.805, 0.000));
            jacket_finger_l_.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0, 0, 1), this.LastSlider[11] - p), new System.Windows.Media.Media3D.Point3D(40.001, 317.805, 0.000));
            // The rotated copies are written back before the shoulder restore, which reads the
            // stored matrices.
            this.steel_shoulder_l2_Matrix.Matrix = steel_shoulder_l2;
            this.circle_t_1_Matrix.Matrix = circle_t_1;
            this.circle_shoulder1_l_Matrix.Matrix = circle_shoulder1_l;
            this.tire1_Matrix.Matrix = tire1;
            this.steel_uarm_l_Matrix.Matrix = steel_uarm_l;
            this.stero_arm_l_Matrix.Matrix = stero_arm_l;
            this.circle_arm_l_Matrix.Matrix = circle_arm_l;
            this.stero_hand_l_Matrix.Matrix = stero_hand_l;
            this.steel_hand_l_Matrix.Matrix = steel_hand_l;
            this.jacket_hand_l_Matrix.Matrix = jacket_hand_l;
            this.jacket_hand_l0_Matrix.Matrix = jacket_hand_l0;
            this.jacket_finger_l_Matrix.Matrix = jacket_finger_l_;
            // Reappends the saved left shoulder turn after the arm turn, restoring LastSlider[10]
            // and keeping the shoulder as the outermost factor.
            Rotated_LeftShoulder(store);
            // The left arm angle is recorded only after the chain is rebuilt, so the next delta is
            // measured from the applied pose.
            LastSlider[11] = p;
        }
        #endregion
    }
}
