/*
 * Links the seven extra adaptor sliders and the right and left arm joints of this window to a 3D
 * model and to the Adaptor_Positions frame. Each slider handler writes its truncated value into
 * Adaptor_Positions, updates its number label and raises Is_To_Write. Depending on the slider, it
 * may also highlight its label, select a model part or rotate part of the model. The Rotated_*
 * methods keep each joint's current angle in LastSlider and turn the transforms of the parts that
 * joint carries by the difference between old and new angle. Child joints first turn their parent
 * joints back to zero, apply their own turn in that neutral frame, then restore the parents in
 * reverse order.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace WPFRobotX
{
    /// <summary>
    /// PrimalJeepPositionEditWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PrimalJeepPositionEditWindow : Window
    {
        /// <summary>
        /// Maps each extra slider to its byte index in Adaptor_Positions. The values run from 19 to
        /// 25, so slider N uses index N + 2; for example, Extra_Adaptor23 is 25.
        /// </summary>
        enum LowerStateIndex
        {
            Extra_Adaptor17 = 19,
            Extra_Adaptor18,
            Extra_Adaptor19,
            Extra_Adaptor20,
            Extra_Adaptor21,
            Extra_Adaptor22,
            Extra_Adaptor23
        }

        /// <summary>
        /// Drives the right hand joint from slider 17. The model angle is Proof_Positions[17] minus
        /// the slider value, so a slider at its proof value gives angle 0 and one 10 below it gives
        /// 10.
        /// </summary>
        private void Extra_Adaptor_Slider17_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // With Is_Need_Change_Model false only the frame, label and flags change; the 3D model
            // is not turned.
            if (Is_Need_Change_Model)
            {
                Rotated_RightHand(Proof_Positions[17] - Extra_Adaptor_Slider17.Value);
            }
            // The value is truncated to an int once and reused for the frame byte and the label,
            // so 127.9 becomes 127 in both.
            int tmp = (int)Extra_Adaptor_Slider17.Value;

            // Only while Is_Initializing is true does moving this slider select the right hand
            // part.
            if (Is_Initializing)
            {
                Select_Organ("Hand_Right");
            }
            // Index 19 through the enum.
            Adaptor_Positions[(int)LowerStateIndex.Extra_Adaptor17] = (byte)tmp;
            // The label is written only when its field is non-null, so the handler can run before
            // that element has been assigned.
            if (Num_Label_Extra_Adaptor17 != null)
                Num_Label_Extra_Adaptor17.Text = tmp.ToString();

            // Every change marks the frame for writing and flags the model as moving, naming
            // HandRight as the moving part.
            Is_To_Write = true;
            Is_Move_Model = true;
            MovingModel = "HandRight";
        }

        /// <summary>
        /// Slider 18 drives the Breast part. Unlike slider 17, while Is_Initializing is true it
        /// also resets all label highlights and marks Extra_Adaptor18 in dark red.
        /// </summary>
        private void Extra_Adaptor_Slider18_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
            {
                // The angle passed on is the slider's offset from Proof_Positions[18] shifted by
                // 175: at the proof value it is 175, and 5 above it gives 180.
                Rotated_Breast(Extra_Adaptor_Slider18.Value - Proof_Positions[18] + 175);
            }
            int tmp = (int)Extra_Adaptor_Slider18.Value;

            // During initialization the whole label set is reset before this label is marked, and
            // this label becomes Last_Block for the next highlight change.
            if (Is_Initializing)
            {
                Select_Organ("Breast");
                Reset_All_Textblock();
                Extra_Adaptor18.Foreground = Brushes.DarkRed;
                Last_Block = Extra_Adaptor18;
            }
            // Index 20 through the enum.
            Adaptor_Positions[(int)LowerStateIndex.Extra_Adaptor18] = (byte)tmp;
            if (Num_Label_Extra_Adaptor18 != null)
                Num_Label_Extra_Adaptor18.Text = tmp.ToString();

            // Is_Move_Model and MovingModel are set on every change, not only during
            // initialization.
            Is_To_Write = true;
            Is_Move_Model = true;
            MovingModel = "Breast";
        }

        /// <summary>
        /// Slider 19 rotates no model part here. While Is_Initializing is true, it selects Tire3,
        /// highlights its label and sets the moving part to TireRight. Outside initialization
        /// Is_Move_Model and MovingModel are left unchanged.
        /// </summary>
        private void Extra_Adaptor_Slider19_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Initializing)
            {
                Select_Organ("Tire3");
                Reset_All_Textblock();
                Extra_Adaptor19.Foreground = Brushes.DarkRed;
                Last_Block = Extra_Adaptor19;
                Is_Move_Model = true;
                MovingModel = "TireRight";
            }
            // Label and frame byte (index 21) both take the truncated value.
            Num_Label_Extra_Adaptor19.Text = ((int)Extra_Adaptor_Slider19.Value).ToString();
            Adaptor_Positions[(int)LowerStateIndex.Extra_Adaptor19] = (byte)Extra_Adaptor_Slider19.Value;

            Is_To_Write = true;
        }

        /// <summary>
        /// Same pattern as slider 19, for Tire2 with TireLeft as the moving part; its byte goes to
        /// index 22.
        /// </summary>
        private void Extra_Adaptor_Slider20_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Initializing)
            {
                Select_Organ("Tire2");
                Reset_All_Textblock();
                Extra_Adaptor20.Foreground = Brushes.DarkRed;
                Last_Block = Extra_Adaptor20;
                Is_Move_Model = true;
                MovingModel = "TireLeft";
            }
            Num_Label_Extra_Adaptor20.Text = ((int)Extra_Adaptor_Slider20.Value).ToString();
            Adaptor_Positions[(int)LowerStateIndex.Extra_Adaptor20] = (byte)Extra_Adaptor_Slider20.Value;

            Is_To_Write = true;
        }

        /// <summary>
        /// Slider 21 always moves the highlight to its own label, whatever Is_Initializing holds,
        /// and touches neither the model nor Is_Move_Model.
        /// </summary>
        private void Extra_Adaptor_Slider21_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Skipped when Last_Block is null or already this label. Otherwise the previously
            // highlighted label takes the foreground this label had before turning red. Example:
            // label 21 black and label 18 red as Last_Block; after a change 18 is black and 21
            // red.
            if (Last_Block != null && Last_Block != Extra_Adaptor21)
            {
                Last_Block.Foreground = Extra_Adaptor21.Foreground;
            }
            Extra_Adaptor21.Foreground = Brushes.DarkRed;
            Last_Block = Extra_Adaptor21;
            Num_Label_Extra_Adaptor21.Text = ((int)Extra_Adaptor_Slider21.Value).ToString();
            // Index 23 of the frame.
            Adaptor_Positions[(int)LowerStateIndex.Extra_Adaptor21] = (byte)Extra_Adaptor_Slider21.Value;
            Is_To_Write = true;
        }

        /// <summary>
        /// Same highlight-and-store pattern as slider 21, for label 22 and frame index 24.
        /// </summary>
        private void Extra_Adaptor_Slider22_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Last_Block != null && Last_Block != Extra_Adaptor22)
            {
                Last_Block.Foreground = Extra_Adaptor22.Foreground;
            }
            Extra_Adaptor22.Foreground = Brushes.DarkRed;
            Last_Block = Extra_Adaptor22;
            Num_Label_Extra_Adaptor22.Text = ((int)Extra_Adaptor_Slider22.Value).ToString();
            Adaptor_Positions[(int)LowerStateIndex.Extra_Adaptor22] = (byte)Extra_Adaptor_Slider22.Value;

            Is_To_Write = true;
        }

        /// <summary>
        /// Same pattern for label 23 and frame index 25.
        /// </summary>
        private void Extra_Adaptor_Slider23_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Last_Block != null && Last_Block != Extra_Adaptor23)
            {
                Last_Block.Foreground = Extra_Adaptor23.Foreground;
            }
            Extra_Adaptor23.Foreground = Brushes.DarkRed;
            Last_Block = Extra_Adaptor23;
            Num_Label_Extra_Adaptor23.Text = ((int)Extra_Adaptor_Slider23.Value).ToString();
            Adaptor_Positions[(int)LowerStateIndex.Extra_Adaptor23] = (byte)Extra_Adaptor_Slider23.Value;

            Is_To_Write = true;
        }

        /// <summary>
        /// Turns every right-side part carried by the shoulder about the Y axis through (-40, 0,
        /// -76.785). LastSlider[14] holds the angle currently applied, so the turn is
        /// LastSlider[14] - p degrees and calls compose. Going from 0 to 30 turns by -30, then 30
        /// to 10 turns by +20, the same end pose as one step to 10.
        /// </summary>
        private void Rotated_RightShoulder(double p)
        {
            // No-op when the requested angle equals the stored one, which also makes the zeroing
            // calls from child joints free when the shoulder is already at 0.
            if (LastSlider[14] - p == 0)
                return;

            // Matrix3D is a value type, so each matrix is copied out, rotated in place with
            // RotateAt and written back below; rotating the copy alone would not move the model.
            Matrix3D stero_shoulder_r_Matrix_tmp = stero_shoulder_r_Matrix.Matrix;
            Matrix3D steel_shoulder_r1_Matrix_tmp = steel_shoulder_r1_Matrix.Matrix;
            Matrix3D steel_shoulder_r2_Matrix_tmp = steel_shoulder_r2_Matrix.Matrix;
            Matrix3D circle_t_r_Matrix_tmp = circle_t_r_Matrix.Matrix;
            Matrix3D circle_shoulder1_r_Matrix_tmp = circle_shoulder1_r_Matrix.Matrix;
            Matrix3D tire0_Matrix_tmp = tire0_Matrix.Matrix;
            Matrix3D steel_uarm_r_Matrix_tmp = steel_uarm_r_Matrix.Matrix;
            Matrix3D stero_arm_r_Matrix_tmp = stero_arm_r_Matrix.Matrix;
            Matrix3D circle_arm_r_Matrix_tmp = circle_arm_r_Matrix.Matrix;
            Matrix3D stero_hand_r_Matrix_tmp = stero_hand_r_Matrix.Matrix;
            Matrix3D steel_hand_r_Matrix_tmp = steel_hand_r_Matrix.Matrix;
            Matrix3D jacket_hand_r_Matrix_tmp = jacket_hand_r_Matrix.Matrix;
            Matrix3D jacket_hand_r0_Matrix_tmp = jacket_hand_r0_Matrix.Matrix;
            Matrix3D jacket_finger_r_Matrix_tmp = jacket_finger_r_Matrix.Matrix;
            //飞行器躯干右侧的外罩绕Y轴旋转
            stero_shoulder_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[14] - p), new Point3D(-40, 0, -76.785));
            //飞行器躯干右侧的绕Y轴旋转
            steel_shoulder_r1_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[14] - p), new Point3D(-40, 0, -76.785));
            //飞行器躯干右侧的内侧绕Y轴旋转
            steel_shoulder_r2_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[14] - p), new Point3D(-40, 0, -76.785));


            //飞行器躯干原来农用土蒜叶子的右侧轮子绕Y轴旋转
            circle_t_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[14] - p), new Point3D(-40, 0, -76.785));
            //飞行器躯干底部右侧的轮子绕Y轴旋转
            circle_shoulder1_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[14] - p), new Point3D(-40, 0, -76.785));
            //飞行器躯干右侧的轮子绕Y轴旋转
            tire0_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[14] - p), new Point3D(-40, 0, -76.785));


            //飞行器右大臂绕Y轴旋转
            steel_uarm_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[14] - p), new Point3D(-40, 0, -76.785));
            //飞行器右大臂的轮子绕Y轴旋转
            stero_arm_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[14] - p), new Point3D(-40, 0, -76.785));
            //飞行器右大臂的轮子绕Y轴旋转
            circle_arm_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[14] - p), new Point3D(-40, 0, -76.785));


            //飞行器肩膀手掌的外罩绕Y轴旋转
            stero_hand_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[14] - p), new Point3D(-40, 0, -76.785));
            //飞行器肩膀手掌的骨架绕Y轴旋转
            steel_hand_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[14] - p), new Point3D(-40, 0, -76.785));
            //飞行器肩膀手掌胶套绕Y轴旋转
            jacket_hand_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[14] - p), new Point3D(-40, 0, -76.785));
            //飞行器肩膀手掌上的胶套绕Y轴旋转
            jacket_hand_r0_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[14] - p), new Point3D(-40, 0, -76.785));
            //飞行器机械爪胶套绕Y轴选装
            jacket_finger_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[14] - p), new Point3D(-40, 0, -76.785));

            // Write-back of all 14 rotated copies; a part copied and rotated but not written back
            // here would stay where it was.
            stero_shoulder_r_Matrix.Matrix = stero_shoulder_r_Matrix_tmp;
            steel_shoulder_r1_Matrix.Matrix = steel_shoulder_r1_Matrix_tmp;
            steel_shoulder_r2_Matrix.Matrix = steel_shoulder_r2_Matrix_tmp;

            circle_t_r_Matrix.Matrix = circle_t_r_Matrix_tmp;
            circle_shoulder1_r_Matrix.Matrix = circle_shoulder1_r_Matrix_tmp;
            tire0_Matrix.Matrix = tire0_Matrix_tmp;

            steel_uarm_r_Matrix.Matrix = steel_uarm_r_Matrix_tmp;
            stero_arm_r_Matrix.Matrix = stero_arm_r_Matrix_tmp;
            circle_arm_r_Matrix.Matrix = circle_arm_r_Matrix_tmp;

            stero_hand_r_Matrix.Matrix = stero_hand_r_Matrix_tmp;
            steel_hand_r_Matrix.Matrix = steel_hand_r_Matrix_tmp;
            jacket_hand_r_Matrix.Matrix = jacket_hand_r_Matrix_tmp;
            jacket_hand_r0_Matrix.Matrix = jacket_hand_r0_Matrix_tmp;
            jacket_finger_r_Matrix.Matrix = jacket_finger_r_Matrix_tmp;
            // Recorded only after the rotation, so the next call's difference is measured from
            // this angle.
            LastSlider[14] = p;
        }

        /// <summary>
        /// Turns the right arm about the Z axis through (-40, 317.805, 0) by LastSlider[15] - p
        /// degrees. The shoulder's Y turn is undone first so the pivot acts on unturned parts, then
        /// restored. Example: shoulder 10, arm 0, p 20: the shoulder turns +10 to reach 0, the arm
        /// parts turn -20, and the shoulder turns -10 back to 10.
        /// </summary>
        private void Rotated_RightArm(double p)
        {
            if (LastSlider[15] - p == 0)
                return;
            // The shoulder angle must be saved before Rotated_RightShoulder(0) overwrites
            // LastSlider[14].
            double lastSlider14 = LastSlider[14];
            Rotated_RightShoulder(0);
            // stero_shoulder_r and steel_shoulder_r1 follow only the shoulder, so they are not
            // copied or turned here.
            Matrix3D steel_shoulder_r2_Matrix_tmp = steel_shoulder_r2_Matrix.Matrix;
            Matrix3D circle_t_r_Matrix_tmp = circle_t_r_Matrix.Matrix;
            Matrix3D circle_shoulder1_r_Matrix_tmp = circle_shoulder1_r_Matrix.Matrix;
            Matrix3D tire0_Matrix_tmp = tire0_Matrix.Matrix;

            Matrix3D steel_uarm_r_Matrix_tmp = steel_uarm_r_Matrix.Matrix;
            Matrix3D stero_arm_r_Matrix_tmp = stero_arm_r_Matrix.Matrix;
            Matrix3D circle_arm_r_Matrix_tmp = circle_arm_r_Matrix.Matrix;
            Matrix3D stero_hand_r_Matrix_tmp = stero_hand_r_Matrix.Matrix;
            Matrix3D steel_hand_r_Matrix_tmp = steel_hand_r_Matrix.Matrix;
            Matrix3D jacket_hand_r_Matrix_tmp = jacket_hand_r_Matrix.Matrix;
            Matrix3D jacket_hand_r0_Matrix_tmp = jacket_hand_r0_Matrix.Matrix;
            Matrix3D jacket_finger_r_Matrix_tmp = jacket_finger_r_Matrix.Matrix;

            // Angles in these quaternions are in degrees, as the WPF Quaternion(axis, angle)
            // constructor takes them.
            steel_shoulder_r2_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 0, 1)
                        , LastSlider[15] - p), new Point3D(-40, 317.805, 0));
            circle_t_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 0, 1)
                        , LastSlider[15] - p), new Point3D(-40, 317.805, 0));
            circle_shoulder1_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 0, 1)
                        , LastSlider[15] - p), new Point3D(-40, 317.805, 0));
            tire0_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 0, 1)
                        , LastSlider[15] - p), new Point3D(-40, 317.805, 0));

            //飞行器右大臂绕Z轴旋转
            steel_uarm_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 0, 1)
                        , LastSlider[15] - p), new Point3D(-40, 317.805, 0));
            //飞行器右大臂的轮子绕Z轴旋转
            stero_arm_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 0, 1)
                        , LastSlider[15] - p), new Point3D(-40, 317.805, 0));
            //飞行器右大臂的轮子绕Z轴旋转
            circle_arm_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 0, 1)
                        , LastSlider[15] - p), new Point3D(-40, 317.805, 0));

            //飞行器肩膀手掌的外罩绕Z轴旋转
            stero_hand_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 0, 1)
                        , LastSlider[15] - p), new Point3D(-40, 317.805, 0));
            //飞行器肩膀手掌的骨架绕Z轴旋转
            steel_hand_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 0, 1)
                        , LastSlider[15] - p), new Point3D(-40, 317.805, 0));
            //飞行器肩膀手掌胶套绕Z轴旋转
            jacket_hand_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 0, 1)
                        , LastSlider[15] - p), new Point3D(-40, 317.805, 0));
            //飞行器肩膀手掌上的胶套绕Z轴旋转
            jacket_hand_r0_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 0, 1)
                        , LastSlider[15] - p), new Point3D(-40, 317.805, 0));
            //飞行器机械爪胶套绕Z轴选装
            jacket_finger_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 0, 1)
                        , LastSlider[15] - p), new Point3D(-40, 317.805, 0));

            // Written back while the shoulder is still at 0, so the restore call below carries
            // these results along.
            steel_shoulder_r2_Matrix.Matrix = steel_shoulder_r2_Matrix_tmp;
            circle_t_r_Matrix.Matrix = circle_t_r_Matrix_tmp;
            circle_shoulder1_r_Matrix.Matrix = circle_shoulder1_r_Matrix_tmp;
            tire0_Matrix.Matrix = tire0_Matrix_tmp;

            steel_uarm_r_Matrix.Matrix = steel_uarm_r_Matrix_tmp;
            stero_arm_r_Matrix.Matrix = stero_arm_r_Matrix_tmp;
            circle_arm_r_Matrix.Matrix = circle_arm_r_Matrix_tmp;
            stero_hand_r_Matrix.Matrix = stero_hand_r_Matrix_tmp;
            steel_hand_r_Matrix.Matrix = steel_hand_r_Matrix_tmp;
            jacket_hand_r_Matrix.Matrix = jacket_hand_r_Matrix_tmp;
            jacket_hand_r0_Matrix.Matrix = jacket_hand_r0_Matrix_tmp;
            jacket_finger_r_Matrix.Matrix = jacket_finger_r_Matrix_tmp;

            // Restoring the shoulder last turns the newly rotated arm parts along with the rest of
            // the shoulder set.
            Rotated_RightShoulder(lastSlider14);
            LastSlider[15] = p;
        }

        /// <summary>
        /// Turns the upper arm and hand parts about the X axis through (0, 317.802, -37.891) using
        /// LastSlider[16]. Both outer joints are unwound first, shoulder then arm, and rewound in
        /// reverse, arm then shoulder, so the pivot is applied with all parent joints at zero.
        /// </summary>
        private void Rotated_RightUpperArm(double p)
        {
            // Early return when the upper arm angle is unchanged, leaving shoulder and arm
            // untouched.
            if (LastSlider[16] - p == 0)
                return;
            // Both parent angles are saved first because the zeroing calls below overwrite
            // LastSlider[14] and LastSlider[15].
            double lastSlider14 = LastSlider[14];
            double lastSlider15 = LastSlider[15];
            // The shoulder reaches 0 before the arm is zeroed. Rotated_RightArm then saves and
            // restores a shoulder angle of 0, so the arm is undone in the neutral frame.
            Rotated_RightShoulder(0);
            Rotated_RightArm(0);

            // Only the upper arm and the parts beyond it are copied; the shoulder and torso parts
            // do not follow this joint.
            Matrix3D steel_uarm_r_Matrix_tmp = steel_uarm_r_Matrix.Matrix;
            Matrix3D stero_arm_r_Matrix_tmp = stero_arm_r_Matrix.Matrix;
            Matrix3D circle_arm_r_Matrix_tmp = circle_arm_r_Matrix.Matrix;
            Matrix3D stero_hand_r_Matrix_tmp = stero_hand_r_Matrix.Matrix;
            Matrix3D steel_hand_r_Matrix_tmp = steel_hand_r_Matrix.Matrix;
            Matrix3D jacket_hand_r_Matrix_tmp = jacket_hand_r_Matrix.Matrix;
            Matrix3D jacket_hand_r0_Matrix_tmp = jacket_hand_r0_Matrix.Matrix;
            Matrix3D jacket_finger_r_Matrix_tmp = jacket_finger_r_Matrix.Matrix;

            steel_uarm_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(1, 0, 0)
                        , LastSlider[16] - p), new Point3D(0, 317.802, -37.891));
            //飞行器右大臂的轮子绕X轴旋转
            stero_arm_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(1, 0, 0)
                        , LastSlider[16] - p), new Point3D(0, 317.802, -37.891));
            //飞行器右大臂的轮子绕X轴旋转
            circle_arm_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(1, 0, 0)
                        , LastSlider[16] - p), new Point3D(0, 317.802, -37.891));

            //飞行器肩膀手掌的外罩绕X轴旋转
            stero_hand_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(1, 0, 0)
                        , LastSlider[16] - p), new Point3D(0, 317.802, -37.891));
            //飞行器肩膀手掌的骨架绕X轴旋转
            steel_hand_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(1, 0, 0)
                        , LastSlider[16] - p), new Point3D(0, 317.802, -37.891));
            //飞行器肩膀手掌胶套绕X轴旋转
            jacket_hand_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(1, 0, 0)
                        , LastSlider[16] - p), new Point3D(0, 317.802, -37.891));
            //飞行器肩膀手掌上的胶套绕X轴旋转
            jacket_hand_r0_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(1, 0, 0)
                        , LastSlider[16] - p), new Point3D(0, 317.802, -37.891));
            //飞行器机械爪胶套绕X轴选装
            jacket_finger_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(1, 0, 0)
                        , LastSlider[16] - p), new Point3D(0, 317.802, -37.891));

            steel_uarm_r_Matrix.Matrix = steel_uarm_r_Matrix_tmp;
            stero_arm_r_Matrix.Matrix = stero_arm_r_Matrix_tmp;
            circle_arm_r_Matrix.Matrix = circle_arm_r_Matrix_tmp;
            stero_hand_r_Matrix.Matrix = stero_hand_r_Matrix_tmp;
            steel_hand_r_Matrix.Matrix = steel_hand_r_Matrix_tmp;
            jacket_hand_r_Matrix.Matrix = jacket_hand_r_Matrix_tmp;
            jacket_hand_r0_Matrix.Matrix = jacket_hand_r0_Matrix_tmp;
            jacket_finger_r_Matrix.Matrix = jacket_finger_r_Matrix_tmp;

            // The arm is restored while the shoulder is still at 0, then the shoulder turn is
            // reapplied on top of everything.
            Rotated_RightArm(lastSlider15);
            Rotated_RightShoulder(lastSlider14);
            LastSlider[16] = p;
        }

        /// <summary>
        /// Turns only the parts beyond the wrist pivot about the X axis through (0, 317.809,
        /// 18.113). Shoulder, arm and upper arm are unwound outermost first and rewound innermost
        /// first. With LastSlider 14/15/16 at 5/0/12: shoulder to 0, arm already 0, upper arm to 0,
        /// hand turn, upper arm back to 12, shoulder back to 5.
        /// </summary>
        private void Rotated_RightHand(double p)
        {
            // The difference is computed once and reused for every part below; a zero difference
            // returns before any parent joint is unwound.
            double value = LastSlider[17] - p;
            if (value == 0)
                return;
            // All three parent angles are saved before the zeroing calls overwrite them.
            double lastSlider14 = LastSlider[14];
            double lastSlider15 = LastSlider[15];
            double lastSlider16 = LastSlider[16];
            Rotated_RightShoulder(0);
            Rotated_RightArm(0);
            Rotated_RightUpperArm(0);

            // circle_arm_r is the first part of this joint; steel_uarm_r and stero_arm_r stay with
            // the upper arm and are not turned here.
            Matrix3D circle_arm_r_Matrix_tmp = circle_arm_r_Matrix.Matrix;
            Matrix3D stero_hand_r_Matrix_tmp = stero_hand_r_Matrix.Matrix;
            Matrix3D steel_hand_r_Matrix_tmp = steel_hand_r_Matrix.Matrix;
            Matrix3D jacket_hand_r_Matrix_tmp = jacket_hand_r_Matrix.Matrix;
            Matrix3D jacket_hand_r0_Matrix_tmp = jacket_hand_r0_Matrix.Matrix;
            Matrix3D jacket_finger_r_Matrix_tmp = jacket_finger_r_Matrix.Matrix;

            // Same X axis as the upper arm joint, but the pivot sits at Z 18.113 instead of
            // -37.891.
            circle_arm_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(1, 0, 0)
                        , value), new Point3D(0, 317.809, 18.113));
            //飞行器肩膀手掌的外罩绕X轴旋转
            stero_hand_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(1, 0, 0)
                        , value), new Point3D(0, 317.809, 18.113));
            //飞行器肩膀手掌的骨架绕X轴旋转
            steel_hand_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(1, 0, 0)
                        , value), new Point3D(0, 317.809, 18.113));
            //飞行器肩膀手掌胶套绕X轴旋转
            jacket_hand_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(1, 0, 0)
                        , value), new Point3D(0, 317.809, 18.113));
            //飞行器肩膀手掌上的胶套绕X轴旋转
            jacket_hand_r0_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(1, 0, 0)
                        , value), new Point3D(0, 317.809, 18.113));
            //飞行器机械爪胶套绕X轴选装
            jacket_finger_r_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(1, 0, 0)
                        , value), new Point3D(0, 317.809, 18.113));

            // Written back while every parent joint is still at zero, so the rewinding calls below
            // turn these results too.
            circle_arm_r_Matrix.Matrix = circle_arm_r_Matrix_tmp;
            stero_hand_r_Matrix.Matrix = stero_hand_r_Matrix_tmp;
            steel_hand_r_Matrix.Matrix = steel_hand_r_Matrix_tmp;
            jacket_hand_r_Matrix.Matrix = jacket_hand_r_Matrix_tmp;
            jacket_hand_r0_Matrix.Matrix = jacket_hand_r0_Matrix_tmp;
            jacket_finger_r_Matrix.Matrix = jacket_finger_r_Matrix_tmp;

            Rotated_RightUpperArm(lastSlider16);
            Rotated_RightArm(lastSlider15);
            Rotated_RightShoulder(lastSlider14);
            // Stored last, after all parent joints are restored, so the next hand change is
            // measured from p.
            LastSlider[17] = p;
        }

        /// <summary>
        /// Left-side mirror of Rotated_RightShoulder: same 14-part set and Y-axis turn of
        /// LastSlider[10] - p degrees. The pivot (40, 0, -76.787) is mirrored in X, with a Z
        /// slightly different from the right side's -76.785.
        /// </summary>
        private void Rotated_LeftShoulder(double p)
        {
            // Same early return as the right shoulder, keyed on LastSlider[10].
            if (LastSlider[10] - p == 0)
                return;

            // Locals named with _t_ still read steel_shoulder_l1 and steel_shoulder_l2 and are
            // written back to those same transforms below.
            Matrix3D stero_shoulder_l_Matrix_tmp = stero_shoulder_l_Matrix.Matrix;
            Matrix3D steel_shoulder_t_l1_Matrix_tmp = steel_shoulder_l1_Matrix.Matrix;
            Matrix3D steel_shoulder_t_l2_Matrix_tmp = steel_shoulder_l2_Matrix.Matrix;
            Matrix3D circle_t_1_Matrix_tmp = circle_t_1_Matrix.Matrix;
            Matrix3D circle_shoulder1_l_Matrix_tmp = circle_shoulder1_l_Matrix.Matrix;
            Matrix3D tire1_Matrix_tmp = tire1_Matrix.Matrix;
            Matrix3D steel_uarm_l_Matrix_tmp = steel_uarm_l_Matrix.Matrix;
            Matrix3D stero_arm_l_Matrix_tmp = stero_arm_l_Matrix.Matrix;
            Matrix3D circle_arm_l_Matrix_tmp = circle_arm_l_Matrix.Matrix;
            Matrix3D stero_hand_l_Matrix_tmp = stero_hand_l_Matrix.Matrix;
            Matrix3D steel_hand_l_Matrix_tmp = steel_hand_l_Matrix.Matrix;
            Matrix3D jacket_hand_l_Matrix_tmp = jacket_hand_l_Matrix.Matrix;
            Matrix3D jacket_hand_l0_Matrix_tmp = jacket_hand_l0_Matrix.Matrix;
            Matrix3D jacket_finger_l_Matrix_tmp = jacket_finger_l_Matrix.Matrix;
            //飞行器躯干左侧的外罩绕Y轴旋转
            stero_shoulder_l_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[10] - p), new Point3D(40, 0, -76.787));
            //飞行器躯干左侧的绕Y轴旋转
            steel_shoulder_t_l1_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[10] - p), new Point3D(40, 0, -76.787));
            //飞行器躯干左侧的内侧绕Y轴旋转
            steel_shoulder_t_l2_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[10] - p), new Point3D(40, 0, -76.787));
            //飞行器躯干原来农用土蒜叶子的左侧轮子绕Y轴旋转
            circle_t_1_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[10] - p), new Point3D(40, 0, -76.787));
            //飞行器躯干底部左侧的轮子绕Y轴旋转
            circle_shoulder1_l_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[10] - p), new Point3D(40, 0, -76.787));
            //飞行器躯干左侧的轮子绕Y轴旋转
            tire1_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[10] - p), new Point3D(40, 0, -76.787));

            //飞行器左大臂绕Y轴旋转
            steel_uarm_l_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[10] - p), new Point3D(40, 0, -76.787));
            //飞行器左大臂的轮子绕Y轴旋转
            stero_arm_l_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[10] - p), new Point3D(40, 0, -76.787));
            //飞行器左大臂的轮子绕Y轴旋转
            circle_arm_l_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[10] - p), new Point3D(40, 0, -76.787));

            //飞行器肩膀手掌的外罩绕Y轴旋转
            stero_hand_l_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[10] - p), new Point3D(40, 0, -76.787));
            //飞行器肩膀手掌的骨架绕Y轴旋转
            steel_hand_l_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[10] - p), new Point3D(40, 0, -76.787));
            //飞行器肩膀手掌胶套绕Y轴旋转
            jacket_hand_l_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[10] - p), new Point3D(40, 0, -76.787));
            //飞行器肩膀手掌上的胶套绕Y轴旋转
            jacket_hand_l0_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[10] - p), new Point3D(40, 0, -76.787));
            //飞行器机械爪胶套绕Y轴选装
            jacket_finger_l_Matrix_tmp.RotateAt(
                    new Quaternion(new Vector3D(0, 1, 0)
                        , LastSlider[10] - p), new Point3D(40, 0, -76.787));

            // Write-back of all 14 copies, as for the right side.
            stero_shoulder_l_Matrix.Matrix = stero_shoulder_l_Matrix_tmp;
            steel_shoulder_l1_Matrix.Matrix = steel_shoulder_t_l1_Matrix_tmp;
            steel_shoulder_l2_Matrix.Matrix = steel_shoulder_t_l2_Matrix_tmp;

            circle_t_1_Matrix.Matrix = circle_t_1_Matrix_tmp;
            circle_shoulder1_l_Matrix.Matrix = circle_shoulder1_l_Matrix_tmp;
            tire1_Matrix.Matrix = tire1_Matrix_tmp;

            steel_uarm_l_Matrix.Matrix = steel_uarm_l_Matrix_tmp;
            stero_arm_l_Matrix.Matrix = stero_arm_l_Matrix_tmp;
            circle_arm_l_Matrix.Matrix = circle_arm_l_Matrix_tmp;

            stero_hand_l_Matrix.Matrix = stero_hand_l_Matrix_tmp;
            steel_hand_l_Matrix.Matrix = steel_hand_l_Matrix_tmp;
            jacket_hand_l_Matrix.Matrix = jacket_hand_l_Matrix_tmp;
            jacket_hand_l0_Matrix.Matrix = jacket_hand_l0_Matrix_tmp;
            jacket_finger_l_Matrix.Matrix = jacket_finger_l_Matrix_tmp;
            // LastSlider[10] is the left shoulder's stored angle, kept separate from the right
            // shoulder's LastSlider[14].
            LastSlider[10] = p;
        }
    }
}
