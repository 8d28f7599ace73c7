/*
 * Applies incremental rotations to groups of 3D model parts for two joint chains: a left-arm chain
 * tracked in LastSlider[10] to [13] and a right-leg chain tracked in LastSlider[5] to [7]. Each
 * Rotated_ method computes a delta, the stored angle minus the new one, and copies every affected
 * part's Matrix. It appends a rotation by that delta in degrees about a fixed axis and pivot,
 * writes the matrices back and stores the new angle. A child joint first saves its parent joints'
 * angles and drives them to 0, then restores them innermost first after rotating, so each fixed
 * pivot and axis is applied with the parents at zero. LastSlider is the only state these methods
 * share, and each entry must equal the angle actually applied for the next delta to be right.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
namespace WPFRobotX
{
    public partial class PrimalJeepPositionEditWindow : Window
    {             private void Rotated_LeftArm(Double p)
            {
                // Rotated_LeftArm turns twelve parts, from steel_shoulder_l2 down to
                // jacket_finger_l, about the Z axis through (40.001, 317.805, 0). The comparison
                // is exact, with no tolerance, so a call with the stored angle does nothing, and
                // that includes nested calls with 0 once this joint is already at 0.
                if ((LastSlider[11] - p) == 0)
                { return; }
                // LastSlider[10] is read before Rotated_LeftShoulder(0) runs, because that call
                // may change it; the saved value is handed back once the arm rotation is done. The
                // right-leg methods below use the same bracketing, where the calls undo and then
                // redo the parent joint's rotation.
                double LastSliderLeftShoulder = LastSlider[10];   Rotated_LeftShoulder(0);
                // Matrix3D is a struct, so these locals are copies; the RotateAt calls below
                // change only the copies until they are assigned back to the fields.
                Matrix3D steel_shoulder_l2_Matrixs = steel_shoulder_l2_Matrix.Matrix;
                Matrix3D circle_t_1_Matrixs = circle_t_1_Matrix.Matrix;
                Matrix3D circle_shoulder1_l_Matrixs = circle_shoulder1_l_Matrix.Matrix;
                Matrix3D tire1_Matrixs = tire1_Matrix.Matrix;
                Matrix3D steel_uarm_l_Matrixs = steel_uarm_l_Matrix.Matrix;
                Matrix3D stero_arm_l_Matrixs = stero_arm_l_Matrix.Matrix;
                Matrix3D circle_arm_l_Matrixs = circle_arm_l_Matrix.Matrix;
                Matrix3D stero_hand_l_Matrixs = stero_hand_l_Matrix.Matrix;
                Matrix3D steel_hand_l_Matrixs = steel_hand_l_Matrix.Matrix;
                Matrix3D jacket_hand_l_Matrixs = jacket_hand_l_Matrix.Matrix;
                Matrix3D jacket_hand_l0_Matrixs = jacket_hand_l0_Matrix.Matrix;
                Matrix3D jacket_finger_l_Matrixs = jacket_finger_l_Matrix.Matrix;

                // RotateAt appends the rotation after the existing transform, so it acts in model
                // coordinates about the fixed pivot. The angle is old minus new, in degrees:
                // moving LastSlider[11] from 30 to 45 turns every part by -15 degrees, and moving
                // back to 30 turns them by +15, undoing it.
                steel_shoulder_l2_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (LastSlider[11] - p)), new Point3D(40.001, 317.805, 0));
                circle_t_1_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (LastSlider[11] - p)), new Point3D(40.001, 317.805, 0));
                circle_shoulder1_l_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (LastSlider[11] - p)), new Point3D(40.001, 317.805, 0));
                tire1_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (LastSlider[11] - p)), new Point3D(40.001, 317.805, 0));
                steel_uarm_l_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (LastSlider[11] - p)), new Point3D(40.001, 317.805, 0));
                stero_arm_l_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (LastSlider[11] - p)), new Point3D(40.001, 317.805, 0));
                circle_arm_l_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (LastSlider[11] - p)), new Point3D(40.001, 317.805, 0));
                stero_hand_l_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (LastSlider[11] - p)), new Point3D(40.001, 317.805, 0));
                steel_hand_l_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (LastSlider[11] - p)), new Point3D(40.001, 317.805, 0));
                jacket_hand_l_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (LastSlider[11] - p)), new Point3D(40.001, 317.805, 0));
                jacket_hand_l0_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (LastSlider[11] - p)), new Point3D(40.001, 317.805, 0));
                jacket_finger_l_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (LastSlider[11] - p)), new Point3D(40.001, 317.805, 0));

                // The write-back must happen before the shoulder restore below, since that call
                // works from these same fields; assigning later would discard its change.
                steel_shoulder_l2_Matrix.Matrix = steel_shoulder_l2_Matrixs;
                circle_t_1_Matrix.Matrix = circle_t_1_Matrixs;
                circle_shoulder1_l_Matrix.Matrix = circle_shoulder1_l_Matrixs;
                tire1_Matrix.Matrix = tire1_Matrixs;
                steel_uarm_l_Matrix.Matrix = steel_uarm_l_Matrixs;
                stero_arm_l_Matrix.Matrix = stero_arm_l_Matrixs;
                circle_arm_l_Matrix.Matrix = circle_arm_l_Matrixs;
                stero_hand_l_Matrix.Matrix = stero_hand_l_Matrixs;
                steel_hand_l_Matrix.Matrix = steel_hand_l_Matrixs;
                jacket_hand_l_Matrix.Matrix = jacket_hand_l_Matrixs;
                jacket_hand_l0_Matrix.Matrix = jacket_hand_l0_Matrixs;
                jacket_finger_l_Matrix.Matrix = jacket_finger_l_Matrixs;
                //==<<LastSlider[11]>>=================================  
                Rotated_LeftShoulder((double)(LastSliderLeftShoulder));    
                // Stored only after the shoulder has been restored, so the next call's delta is
                // measured from p.
                LastSlider[11] = p;
            }
            /// <summary>
            /// Rotated_LeftUpperArm turns eight parts, from steel_uarm_l down to jacket_finger_l,
            /// about the X axis through (0, 317.802, -37.891), with the shoulder and the LeftArm
            /// joint unwound to zero around it.
            /// </summary>
            private void Rotated_LeftUpperArm(Double p)
            {
                if ((LastSlider[12] - p) == 0)
                { return; }
                // Both parent angles are saved before any unwinding, because each unwind call may
                // reset its own entry. Rotated_LeftArm(0) brackets its own work with
                // Rotated_LeftShoulder calls using whatever LastSlider[10] holds at that moment,
                // so the outer saved shoulder angle is the one reapplied last.
                double LastSliderLeftShoulder = LastSlider[10]; double LastSliderLeftArm = LastSlider[11];   Rotated_LeftShoulder(0);   Rotated_LeftArm(0);
                Matrix3D steel_uarm_l_Matrixs = steel_uarm_l_Matrix.Matrix;
                Matrix3D stero_arm_l_Matrixs = stero_arm_l_Matrix.Matrix;
                Matrix3D circle_arm_l_Matrixs = circle_arm_l_Matrix.Matrix;
                Matrix3D stero_hand_l_Matrixs = stero_hand_l_Matrix.Matrix;
                Matrix3D steel_hand_l_Matrixs = steel_hand_l_Matrix.Matrix;
                Matrix3D jacket_hand_l_Matrixs = jacket_hand_l_Matrix.Matrix;
                Matrix3D jacket_hand_l0_Matrixs = jacket_hand_l0_Matrix.Matrix;
                Matrix3D jacket_finger_l_Matrixs = jacket_finger_l_Matrix.Matrix;

                // Same delta rule as in Rotated_LeftArm: LastSlider[12] going from 0 to 20 turns
                // each part by -20 degrees about X through this pivot.
                steel_uarm_l_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (LastSlider[12] - p)), new Point3D(0, 317.802, -37.891));
                stero_arm_l_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (LastSlider[12] - p)), new Point3D(0, 317.802, -37.891));
                circle_arm_l_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (LastSlider[12] - p)), new Point3D(0, 317.802, -37.891));
                stero_hand_l_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (LastSlider[12] - p)), new Point3D(0, 317.802, -37.891));
                steel_hand_l_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (LastSlider[12] - p)), new Point3D(0, 317.802, -37.891));
                jacket_hand_l_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (LastSlider[12] - p)), new Point3D(0, 317.802, -37.891));
                jacket_hand_l0_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (LastSlider[12] - p)), new Point3D(0, 317.802, -37.891));
                jacket_finger_l_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (LastSlider[12] - p)), new Point3D(0, 317.802, -37.891));

                // Written back before the restore calls, which read these same fields.
                steel_uarm_l_Matrix.Matrix = steel_uarm_l_Matrixs;
                stero_arm_l_Matrix.Matrix = stero_arm_l_Matrixs;
                circle_arm_l_Matrix.Matrix = circle_arm_l_Matrixs;
                stero_hand_l_Matrix.Matrix = stero_hand_l_Matrixs;
                steel_hand_l_Matrix.Matrix = steel_hand_l_Matrixs;
                jacket_hand_l_Matrix.Matrix = jacket_hand_l_Matrixs;
                jacket_hand_l0_Matrix.Matrix = jacket_hand_l0_Matrixs;
                jacket_finger_l_Matrix.Matrix = jacket_finger_l_Matrixs;
                //==<<LastSlider[12]>>=================================  
                Rotated_LeftArm((double)(LastSliderLeftArm));  Rotated_LeftShoulder((double)(LastSliderLeftShoulder));    
                // The restores above ran arm first, then shoulder, the reverse of the unwinding
                // order, so each reapplied rotation uses its pivot in the pose it was defined for;
                // LastSlider[12] is set last so later deltas start from p.
                LastSlider[12] = p;
            }
            /// <summary>
            /// Rotated_LeftHand turns six parts, from circle_arm_l down to jacket_finger_l, about
            /// the X axis through (0, 317.809, 18.113), after unwinding the shoulder, LeftArm and
            /// LeftUpperArm joints.
            /// </summary>
            private void Rotated_LeftHand(Double p)
            {
                // Exact equality again: an unchanged slider value returns before any parent is
                // touched.
                if ((LastSlider[13] - p) == 0)
                { return; }
                // All three parent angles are saved before unwinding. Rotated_LeftArm(0) sets
                // LastSlider[11] to 0, so the Rotated_LeftArm(0) made inside
                // Rotated_LeftUpperArm(0) returns at once.
                double LastSliderLeftShoulder = LastSlider[10]; double LastSliderLeftArm = LastSlider[11]; double LastSliderLeftUpperArm = LastSlider[12];   Rotated_LeftShoulder(0);   Rotated_LeftArm(0);   Rotated_LeftUpperArm(0);
                Matrix3D circle_arm_l_Matrixs = circle_arm_l_Matrix.Matrix;
                Matrix3D stero_hand_l_Matrixs = stero_hand_l_Matrix.Matrix;
                Matrix3D steel_hand_l_Matrixs = steel_hand_l_Matrix.Matrix;
                Matrix3D jacket_hand_l_Matrixs = jacket_hand_l_Matrix.Matrix;
                Matrix3D jacket_hand_l0_Matrixs = jacket_hand_l0_Matrix.Matrix;
                Matrix3D jacket_finger_l_Matrixs = jacket_finger_l_Matrix.Matrix;
  
                // For example, LastSlider[13] at 10 and p at 4 give a rotation of 6 degrees about
                // X through the hand pivot for all six parts.
                circle_arm_l_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (LastSlider[13] - p)), new Point3D(0, 317.809, 18.113));
                stero_hand_l_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (LastSlider[13] - p)), new Point3D(0, 317.809, 18.113));
                steel_hand_l_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (LastSlider[13] - p)), new Point3D(0, 317.809, 18.113));
                jacket_hand_l_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (LastSlider[13] - p)), new Point3D(0, 317.809, 18.113));
                jacket_hand_l0_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (LastSlider[13] - p)), new Point3D(0, 317.809, 18.113));
                jacket_finger_l_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (LastSlider[13] - p)), new Point3D(0, 317.809, 18.113));

                // Written back before the parent restores, which read these fields.
                circle_arm_l_Matrix.Matrix = circle_arm_l_Matrixs;
                stero_hand_l_Matrix.Matrix = stero_hand_l_Matrixs;
                steel_hand_l_Matrix.Matrix = steel_hand_l_Matrixs;
                jacket_hand_l_Matrix.Matrix = jacket_hand_l_Matrixs;
                jacket_hand_l0_Matrix.Matrix = jacket_hand_l0_Matrixs;
                jacket_finger_l_Matrix.Matrix = jacket_finger_l_Matrixs;
                //==<<LastSlider[13]>>=================================  
                Rotated_LeftUpperArm((double)(LastSliderLeftUpperArm));  Rotated_LeftArm((double)(LastSliderLeftArm));  Rotated_LeftShoulder((double)(LastSliderLeftShoulder));    
                // Parents were restored innermost first, upper arm, then arm, then shoulder,
                // before LastSlider[13] records p.
                LastSlider[13] = p;
            }
            /// <summary>
            /// Rotated_RightBottom is the root of the right-leg chain: it turns nineteen parts,
            /// from steel_hip_r to jacket_foot_r1, about the Z axis through (-37.000, 230.406, 0),
            /// and has no parent joint to unwind.
            /// </summary>
            private void Rotated_RightBottom(Double p)
            {
                // s is the rotation in degrees. Going from LastSlider[5] = 20 to p = 0 gives s =
                // 20, which undoes the -20 applied when the slider went from 0 to 20; the child
                // joints below rely on this to zero the hip.
                double s = LastSlider[5] - p;
                if (s == 0)
                { return; }                Matrix3D steel_hip_r_Matrixs = steel_hip_r_Matrix.Matrix;
                // Nothing is unwound here, so the hip delta is applied on top of whatever thigh
                // and leg rotations the matrices already hold, and those posed parts swing about
                // the hip pivot with the rest.
                Matrix3D circle_thigh_r_Matrixs = circle_thigh_r_Matrix.Matrix;
                Matrix3D stero_thigh_r_Matrixs = stero_thigh_r_Matrix.Matrix;
                Matrix3D stero_wheel_r_Matrixs = stero_wheel_r_Matrix.Matrix;
                Matrix3D steel_thigh_r_Matrixs = steel_thigh_r_Matrix.Matrix;
                Matrix3D tire_joint_r_Matrixs = tire_joint_r_Matrix.Matrix;
                Matrix3D tire2_Matrixs = tire2_Matrix.Matrix;
                Matrix3D circle_leg1_r_Matrixs = circle_leg1_r_Matrix.Matrix;
                Matrix3D stero_leg_r_Matrixs = stero_leg_r_Matrix.Matrix;
                Matrix3D stero_ankel_r_Matrixs = stero_ankel_r_Matrix.Matrix;
                Matrix3D steel_leg_r_Matrixs = steel_leg_r_Matrix.Matrix;
                Matrix3D jacket_leg_r0_Matrixs = jacket_leg_r0_Matrix.Matrix;
                Matrix3D jacket_leg_r1_Matrixs = jacket_leg_r1_Matrix.Matrix;
                Matrix3D circle_leg2_r_Matrixs = circle_leg2_r_Matrix.Matrix;
                Matrix3D steel_ankel_r_Matrixs = steel_ankel_r_Matrix.Matrix;
                Matrix3D stero_foot_r_Matrixs = stero_foot_r_Matrix.Matrix;
                Matrix3D circle_foot_r_Matrixs = circle_foot_r_Matrix.Matrix;
                Matrix3D jacket_foot_r0_Matrixs = jacket_foot_r0_Matrix.Matrix;
                Matrix3D jacket_foot_r1_Matrixs = jacket_foot_r1_Matrix.Matrix;

                // Every copy gets the same quaternion and pivot, so the nineteen parts move as one
                // rigid group.
                steel_hip_r_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (s)), new Point3D(-37.000, 230.406, 0));
                circle_thigh_r_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (s)), new Point3D(-37.000, 230.406, 0));
                stero_thigh_r_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (s)), new Point3D(-37.000, 230.406, 0));
                stero_wheel_r_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (s)), new Point3D(-37.000, 230.406, 0));
                steel_thigh_r_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (s)), new Point3D(-37.000, 230.406, 0));
                tire_joint_r_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (s)), new Point3D(-37.000, 230.406, 0));
                tire2_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (s)), new Point3D(-37.000, 230.406, 0));
                circle_leg1_r_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (s)), new Point3D(-37.000, 230.406, 0));
                stero_leg_r_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (s)), new Point3D(-37.000, 230.406, 0));
                stero_ankel_r_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (s)), new Point3D(-37.000, 230.406, 0));
                steel_leg_r_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (s)), new Point3D(-37.000, 230.406, 0));
                jacket_leg_r0_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (s)), new Point3D(-37.000, 230.406, 0));
                jacket_leg_r1_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (s)), new Point3D(-37.000, 230.406, 0));
                circle_leg2_r_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (s)), new Point3D(-37.000, 230.406, 0));
                steel_ankel_r_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (s)), new Point3D(-37.000, 230.406, 0));
                stero_foot_r_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (s)), new Point3D(-37.000, 230.406, 0));
                circle_foot_r_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (s)), new Point3D(-37.000, 230.406, 0));
                jacket_foot_r0_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (s)), new Point3D(-37.000, 230.406, 0));
                jacket_foot_r1_Matrixs.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (s)), new Point3D(-37.000, 230.406, 0));

                // Written back before LastSlider[5] changes; callers that restore this joint
                // depend on the fields reflecting the stored angle.
                steel_hip_r_Matrix.Matrix = steel_hip_r_Matrixs;
                circle_thigh_r_Matrix.Matrix = circle_thigh_r_Matrixs;
                stero_thigh_r_Matrix.Matrix = stero_thigh_r_Matrixs;
                stero_wheel_r_Matrix.Matrix = stero_wheel_r_Matrixs;
                steel_thigh_r_Matrix.Matrix = steel_thigh_r_Matrixs;
                tire_joint_r_Matrix.Matrix = tire_joint_r_Matrixs;
                tire2_Matrix.Matrix = tire2_Matrixs;
                circle_leg1_r_Matrix.Matrix = circle_leg1_r_Matrixs;
                stero_leg_r_Matrix.Matrix = stero_leg_r_Matrixs;
                stero_ankel_r_Matrix.Matrix = stero_ankel_r_Matrixs;
                steel_leg_r_Matrix.Matrix = steel_leg_r_Matrixs;
                jacket_leg_r0_Matrix.Matrix = jacket_leg_r0_Matrixs;
                jacket_leg_r1_Matrix.Matrix = jacket_leg_r1_Matrixs;
                circle_leg2_r_Matrix.Matrix = circle_leg2_r_Matrixs;
                steel_ankel_r_Matrix.Matrix = steel_ankel_r_Matrixs;
                stero_foot_r_Matrix.Matrix = stero_foot_r_Matrixs;
                circle_foot_r_Matrix.Matrix = circle_foot_r_Matrixs;
                jacket_foot_r0_Matrix.Matrix = jacket_foot_r0_Matrixs;
                jacket_foot_r1_Matrix.Matrix = jacket_foot_r1_Matrixs;
                //==<<LastSlider[5]>>=================================  
                LastSlider[5] = p;
            }
            /// <summary>
            /// Rotated_RightThigh turns seventeen parts, every hip-chain part except steel_hip_r
            /// and circle_thigh_r, about the X axis through (0, 190.407, -65.590), with the
            /// RightBottom joint unwound around it.
            /// </summary>
            private void Rotated_RightThigh(Double p)
            {
                // Same old-minus-new delta in degrees as the other joints.
                double s = LastSlider[6] - p;
                if (s == 0)
                { return; }
                // Trace: LastSlider[5] = 20, LastSlider[6] = 10, p = 25 gives s = -15.
                // Rotated_RightBottom(0) turns the leg by +20 and sets LastSlider[5] to 0. The
                // thigh parts then turn by -15 about X, and Rotated_RightBottom(20) turns the
                // whole leg by -20 about the hip pivot. LastSlider[6] becomes 25.
                double LastSliderRightBottom = LastSlider[5];   Rotated_RightBottom(0);                Matrix3D stero_thigh_r_Matrixs = stero_thigh_r_Matrix.Matrix;
                Matrix3D stero_wheel_r_Matrixs = stero_wheel_r_Matrix.Matrix;
                Matrix3D steel_thigh_r_Matrixs = steel_thigh_r_Matrix.Matrix;
                Matrix3D tire_joint_r_Matrixs = tire_joint_r_Matrix.Matrix;
                Matrix3D tire2_Matrixs = tire2_Matrix.Matrix;
                Matrix3D circle_leg1_r_Matrixs = circle_leg1_r_Matrix.Matrix;
                Matrix3D stero_leg_r_Matrixs = stero_leg_r_Matrix.Matrix;
                Matrix3D stero_ankel_r_Matrixs = stero_ankel_r_Matrix.Matrix;
                Matrix3D steel_leg_r_Matrixs = steel_leg_r_Matrix.Matrix;
                Matrix3D jacket_leg_r0_Matrixs = jacket_leg_r0_Matrix.Matrix;
                Matrix3D jacket_leg_r1_Matrixs = jacket_leg_r1_Matrix.Matrix;
                Matrix3D circle_leg2_r_Matrixs = circle_leg2_r_Matrix.Matrix;
                Matrix3D steel_ankel_r_Matrixs = steel_ankel_r_Matrix.Matrix;
                Matrix3D stero_foot_r_Matrixs = stero_foot_r_Matrix.Matrix;
                Matrix3D circle_foot_r_Matrixs = circle_foot_r_Matrix.Matrix;
                Matrix3D jacket_foot_r0_Matrixs = jacket_foot_r0_Matrix.Matrix;
                Matrix3D jacket_foot_r1_Matrixs = jacket_foot_r1_Matrix.Matrix;

                // Because the hip Z rotation has been removed for this step, the X axis and pivot
                // here apply to the leg as if the hip joint were at zero.
                stero_thigh_r_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 190.407, -65.590));
                stero_wheel_r_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 190.407, -65.590));
                steel_thigh_r_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 190.407, -65.590));
                tire_joint_r_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 190.407, -65.590));
                tire2_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 190.407, -65.590));
                circle_leg1_r_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 190.407, -65.590));
                stero_leg_r_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 190.407, -65.590));
                stero_ankel_r_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 190.407, -65.590));
                steel_leg_r_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 190.407, -65.590));
                jacket_leg_r0_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 190.407, -65.590));
                jacket_leg_r1_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 190.407, -65.590));
                circle_leg2_r_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 190.407, -65.590));
                steel_ankel_r_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 190.407, -65.590));
                stero_foot_r_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 190.407, -65.590));
                circle_foot_r_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 190.407, -65.590));
                jacket_foot_r0_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 190.407, -65.590));
                jacket_foot_r1_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 190.407, -65.590));

                // Written back before Rotated_RightBottom is called again, since it reads these
                // same fields; otherwise the hip restore would act on the old matrices.
                stero_thigh_r_Matrix.Matrix = stero_thigh_r_Matrixs;
                stero_wheel_r_Matrix.Matrix = stero_wheel_r_Matrixs;
                steel_thigh_r_Matrix.Matrix = steel_thigh_r_Matrixs;
                tire_joint_r_Matrix.Matrix = tire_joint_r_Matrixs;
                tire2_Matrix.Matrix = tire2_Matrixs;
                circle_leg1_r_Matrix.Matrix = circle_leg1_r_Matrixs;
                stero_leg_r_Matrix.Matrix = stero_leg_r_Matrixs;
                stero_ankel_r_Matrix.Matrix = stero_ankel_r_Matrixs;
                steel_leg_r_Matrix.Matrix = steel_leg_r_Matrixs;
                jacket_leg_r0_Matrix.Matrix = jacket_leg_r0_Matrixs;
                jacket_leg_r1_Matrix.Matrix = jacket_leg_r1_Matrixs;
                circle_leg2_r_Matrix.Matrix = circle_leg2_r_Matrixs;
                steel_ankel_r_Matrix.Matrix = steel_ankel_r_Matrixs;
                stero_foot_r_Matrix.Matrix = stero_foot_r_Matrixs;
                circle_foot_r_Matrix.Matrix = circle_foot_r_Matrixs;
                jacket_foot_r0_Matrix.Matrix = jacket_foot_r0_Matrixs;
                jacket_foot_r1_Matrix.Matrix = jacket_foot_r1_Matrixs;
                //==<<LastSlider[6]>>=================================  
                Rotated_RightBottom((double)(LastSliderRightBottom));    
                // Set after the hip restore so the next delta starts from p.
                LastSlider[6] = p;
            }
            /// <summary>
            /// Rotated_RightLeg turns eleven parts, from stero_leg_r down to jacket_foot_r1, about
            /// the X axis through (0, 116.907, -65.590), with the RightBottom and RightThigh joints
            /// unwound around it.
            /// </summary>
            private void Rotated_RightLeg(Double p)
            {
                // An unchanged value returns at once, before either parent is unwound.
                double s = LastSlider[7] - p;
                if (s == 0)
                { return; }
                // Unwinding runs outermost first. When Rotated_RightThigh(0) runs, LastSlider[5]
                // is already 0, so both of its own Rotated_RightBottom calls see a zero delta and
                // return early, and only the thigh rotation is undone.
                double LastSliderRightBottom = LastSlider[5]; double LastSliderRightThigh = LastSlider[6];   Rotated_RightBottom(0);   Rotated_RightThigh(0);
                Matrix3D stero_leg_r_Matrixs = stero_leg_r_Matrix.Matrix;
                Matrix3D stero_ankel_r_Matrixs = stero_ankel_r_Matrix.Matrix;
                Matrix3D steel_leg_r_Matrixs = steel_leg_r_Matrix.Matrix;
                Matrix3D jacket_leg_r0_Matrixs = jacket_leg_r0_Matrix.Matrix;
                Matrix3D jacket_leg_r1_Matrixs = jacket_leg_r1_Matrix.Matrix;
                Matrix3D circle_leg2_r_Matrixs = circle_leg2_r_Matrix.Matrix;
                Matrix3D steel_ankel_r_Matrixs = steel_ankel_r_Matrix.Matrix;
                Matrix3D stero_foot_r_Matrixs = stero_foot_r_Matrix.Matrix;
                Matrix3D circle_foot_r_Matrixs = circle_foot_r_Matrix.Matrix;
                Matrix3D jacket_foot_r0_Matrixs = jacket_foot_r0_Matrix.Matrix;
                Matrix3D jacket_foot_r1_Matrixs = jacket_foot_r1_Matrix.Matrix;

                // This pivot shares X = 0 and Z = -65.590 with the thigh pivot but sits 73.5 lower
                // on Y (190.407 - 116.907), so the thigh and leg joints turn about parallel X
                // axes.
                stero_leg_r_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 116.907, -65.590));
                stero_ankel_r_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 116.907, -65.590));
                steel_leg_r_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 116.907, -65.590));
                jacket_leg_r0_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 116.907, -65.590));
                jacket_leg_r1_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 116.907, -65.590));
                circle_leg2_r_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 116.907, -65.590));
                steel_ankel_r_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 116.907, -65.590));
                stero_foot_r_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 116.907, -65.590));
                circle_foot_r_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 116.907, -65.590));
                jacket_foot_r0_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 116.907, -65.590));
                jacket_foot_r1_Matrixs.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (s)), new Point3D(0.000, 116.907, -65.590));

                // Written back before the restores, which read these fields.
                stero_leg_r_Matrix.Matrix = stero_leg_r_Matrixs;
                stero_ankel_r_Matrix.Matrix = stero_ankel_r_Matrixs;
                steel_leg_r_Matrix.Matrix = steel_leg_r_Matrixs;
                jacket_leg_r0_Matrix.Matrix = jacket_leg_r0_Matrixs;
                jacket_leg_r1_Matrix.Matrix = jacket_leg_r1_Matrixs;
                circle_leg2_r_Matrix.Matrix = circle_leg2_r_Matrixs;
                steel_ankel_r_Matrix.Matrix = steel_ankel_r_Matrixs;
                stero_foot_r_Matrix.Matrix = stero_foot_r_Matrixs;
                circle_foot_r_Matrix.Matrix = circle_foot_r_Matrixs;
                jacket_foot_r0_Matrix.Matrix = jacket_foot_r0_Matrixs;
                jacket_foot_r1_Matrix.Matrix = jacket_foot_r1_Matrixs;
                //==<<LastSlider[7]>>=================================  
                Rotated_RightThigh((double)(LastSliderRightThigh));  Rotated_RightBottom((double)(LastSliderRightBottom));    
                // Thigh and then hip were restored in reverse of the unwinding order, and
                // LastSlider[7] records p only after both are back.
                LastSlider[7] = p;
            }
    }
}
