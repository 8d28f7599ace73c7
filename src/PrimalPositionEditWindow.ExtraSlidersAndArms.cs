/*
 * Turns slider moves into stored joint bytes and label text, and turns parts of the 3D robot model
 * through hand-built joint chains. Each extra adaptor slider handler writes its whole-number value
 * into Adaptor_Positions, shows it in a label and sets Is_To_Write. Some handlers also highlight
 * their caption, select a model part and start a model rotation. The rotation methods keep the
 * last applied angle of each joint in LastSlider and turn each part by the change in angle about a
 * fixed pivot. A child joint first sets its parent joints back to zero, turns, and then puts the
 * parents back.
 */
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;

namespace WPFRobotX
{
public partial class PrimalPositionEditWindow : Window
    {
        #region 附加整体部分

        /// <summary>
        /// Handles slider 17, which drives the right hand. The model turns only when
        /// Is_Need_Change_Model is true, but the stored byte and the label update on every change.
        /// </summary>
        private void Extra_Adaptor_Slider17_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
            {
                // The hand target is Proof_Positions[17] minus the slider value. With a proof
                // value of 90 and a slider at 100, the target is -10. If LastSlider[17] was 0, the
                // hand parts turn by 0 - (-10) = 10 degrees.
                Rotated_RightHand(Proof_Positions[17] - Extra_Adaptor_Slider17.Value);
            }

            // The cast truncates toward zero, so 12.7 becomes 12. The same number goes to the
            // array and to the label, so the two always agree.
            int Temps = (int)Extra_Adaptor_Slider17.Value;
            if (Is_Initializing)
            {
                Select_Organ("Hand_Right");
            }

            // Slider N writes index N + 2, so slider 17 fills Adaptor_Positions[19]. Sliders 18 to
            // 23 fill indices 20 to 25 the same way.
            Adaptor_Positions[19] = (byte)Temps;
            // ValueChanged can fire while the window is still loading, before this label is
            // assigned, so the text is set only once the label exists.
            if (Num_Label_Extra_Adaptor17 != null)
            {
                Num_Label_Extra_Adaptor17.Text = Temps.ToString();
            }

            // Unlike sliders 19 and 20, this handler sets the move flag and the moving part name
            // on every change, not just while Is_Initializing is true.
            Is_To_Write = true;
            Is_Move_Model = true;
            MovingModel = "HandRight";

        }

        /// <summary>
        /// Handles slider 18, which drives the breast part and fills Adaptor_Positions[20].
        /// </summary>
        private void Extra_Adaptor_Slider18_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
            {
                // The sign is the reverse of the hand handler: the slider value minus the proof
                // value, plus 175. A slider at 100 with a proof of 90 passes 185 to
                // Rotated_Breast.
                Rotated_Breast(Extra_Adaptor_Slider18.Value - Proof_Positions[18] + 175);
            }

            int Temps = (int)Extra_Adaptor_Slider18.Value;
            if (Is_Initializing)
            {
                Select_Organ("Breast");
                // All captions are reset before this caption turns DarkRed. Last_Block is recorded
                // so that sliders 21 to 23 can later give the old highlight back its colour.
                Reset_All_Textblock();
                Extra_Adaptor18.Foreground = Brushes.DarkRed;
                Last_Block = Extra_Adaptor18;
            }


            Adaptor_Positions[20] = (byte)Temps;
            if (Num_Label_Extra_Adaptor18 != null)
            {
                Num_Label_Extra_Adaptor18.Text = Temps.ToString();
            }

            Is_To_Write = true;
            Is_Move_Model = true;
            MovingModel = "Breast";
        }

        /// <summary>
        /// Handles slider 19, which fills Adaptor_Positions[21]. The part selection, the highlight,
        /// Is_Move_Model and MovingModel are all set only while Is_Initializing is true. The label
        /// and the stored byte are updated on every change.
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
            Num_Label_Extra_Adaptor19.Text = ((int)Extra_Adaptor_Slider19.Value).ToString();

            // The cast truncates the double directly, giving the same whole number that the label
            // line above shows.
            Adaptor_Positions[21] = (byte)Extra_Adaptor_Slider19.Value;
            Is_To_Write = true;
        }

        /// <summary>
        /// Handles slider 20 the same way as slider 19, but selects Tire2, names TireLeft and fills
        /// Adaptor_Positions[22].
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
            Adaptor_Positions[22] = (byte)Extra_Adaptor_Slider20.Value;
            Is_To_Write = true;
        }

        /// <summary>
        /// Handles slider 21, which fills Adaptor_Positions[23]. It does not touch the model. It
        /// moves the DarkRed highlight to its own caption without calling Reset_All_Textblock.
        /// </summary>
        private void Extra_Adaptor_Slider21_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The caption that was highlighted before takes this caption's current brush. That
            // brush must be read before the next lines turn it DarkRed, or the old caption would
            // stay red.
            if ((Last_Block != null) && (Last_Block != Extra_Adaptor21))
            {
                Last_Block.Foreground = Extra_Adaptor21.Foreground;
            }
            Extra_Adaptor21.Foreground = Brushes.DarkRed;
            Last_Block = Extra_Adaptor21;

            Num_Label_Extra_Adaptor21.Text = ((int)Extra_Adaptor_Slider21.Value).ToString();
            Adaptor_Positions[23] = (byte)Extra_Adaptor_Slider21.Value;
            Is_To_Write = true;
        }

        /// <summary>
        /// Handles slider 22 with the same highlight swap as slider 21, and fills
        /// Adaptor_Positions[24].
        /// </summary>
        private void Extra_Adaptor_Slider22_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if ((Last_Block != null) && (Last_Block != Extra_Adaptor22))
            {
                Last_Block.Foreground = Extra_Adaptor22.Foreground;
            }
            Extra_Adaptor22.Foreground = Brushes.DarkRed;
            Last_Block = Extra_Adaptor22;


            Num_Label_Extra_Adaptor22.Text = ((int)Extra_Adaptor_Slider22.Value).ToString();
            Adaptor_Positions[24] = (byte)Extra_Adaptor_Slider22.Value;
            Is_To_Write = true;
        }

        /// <summary>
        /// Handles slider 23 with the same highlight swap, and fills Adaptor_Positions[25].
        /// </summary>
        private void Extra_Adaptor_Slider23_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if ((Last_Block != null) && (Last_Block != Extra_Adaptor23))
            {
                Last_Block.Foreground = Extra_Adaptor23.Foreground;
            }
            Extra_Adaptor23.Foreground = Brushes.DarkRed;
            Last_Block = Extra_Adaptor23;


            Num_Label_Extra_Adaptor23.Text = ((int)Extra_Adaptor_Slider23.Value).ToString();
            Adaptor_Positions[25] = (byte)Extra_Adaptor_Slider23.Value;
            Is_To_Write = true;
        }
        #endregion
        #region 旋转方法

        /// <summary>
        /// 旋转右边肩膀
        /// </summary>
        private void Rotated_RightShoulder(double p)
        {
            // LastSlider[14] holds the shoulder angle now applied to the model. Each call turns
            // the model only by the difference from it, so an exactly equal value does nothing.
            if ((LastSlider[14] - p) == 0)
                return;

            // Matrix3D is a struct, so these are copies. Each one must be assigned back to its
            // transform below, or the rotation is lost.
            Matrix3D stero_shoulder_r = stero_shoulder_r_Matrix.Matrix;
            Matrix3D steel_shoulder_r1 = steel_shoulder_r1_Matrix.Matrix;
            Matrix3D steel_shoulder_r2 = steel_shoulder_r2_Matrix.Matrix;
            Matrix3D circle_t_r = circle_t_r_Matrix.Matrix;
            Matrix3D circle_shoulder1_r = circle_shoulder1_r_Matrix.Matrix;

            Matrix3D tire0 = tire0_Matrix.Matrix;

            Matrix3D steel_uarm_r = steel_uarm_r_Matrix.Matrix;
            Matrix3D stero_arm_r = stero_arm_r_Matrix.Matrix;
            Matrix3D circle_arm_r = circle_arm_r_Matrix.Matrix;

            Matrix3D stero_hand_r = stero_hand_r_Matrix.Matrix;
            Matrix3D steel_hand_r = steel_hand_r_Matrix.Matrix;
            Matrix3D jacket_hand_r = jacket_hand_r_Matrix.Matrix;
            Matrix3D jacket_hand_r0 = jacket_hand_r0_Matrix.Matrix;
            Matrix3D jacket_finger_r = jacket_finger_r_Matrix.Matrix;

            // The angle is in degrees about the Y axis, with the pivot at (-40, 0, -76.785).
            // Moving from 0 to 30 turns by -30, and moving back to 0 turns by +30, which undoes
            // it. RotateAt appends the rotation after the existing transform, so the pivot is in
            // world coordinates. The whole right chain turns: shoulder parts, tire0, upper arm,
            // arm and hand.
            stero_shoulder_r.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[14] - p)), new Point3D(-40, 0, -76.785));
            steel_shoulder_r1.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[14] - p)), new Point3D(-40, 0, -76.785));
            steel_shoulder_r2.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[14] - p)), new Point3D(-40, 0, -76.785));
            circle_t_r.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[14] - p)), new Point3D(-40, 0, -76.785));
            circle_shoulder1_r.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[14] - p)), new Point3D(-40, 0, -76.785));

            tire0.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[14] - p)), new Point3D(-40, 0, -76.785));

            steel_uarm_r.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[14] - p)), new Point3D(-40, 0, -76.785));
            stero_arm_r.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[14] - p)), new Point3D(-40, 0, -76.785));
            circle_arm_r.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[14] - p)), new Point3D(-40, 0, -76.785));

            stero_hand_r.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[14] - p)), new Point3D(-40, 0, -76.785));
            steel_hand_r.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[14] - p)), new Point3D(-40, 0, -76.785));
            jacket_hand_r.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[14] - p)), new Point3D(-40, 0, -76.785));
            jacket_hand_r0.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[14] - p)), new Point3D(-40, 0, -76.785));
            jacket_finger_r.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[14] - p)), new Point3D(-40, 0, -76.785));

            stero_shoulder_r_Matrix.Matrix = stero_shoulder_r;
            steel_shoulder_r1_Matrix.Matrix = steel_shoulder_r1;
            steel_shoulder_r2_Matrix.Matrix = steel_shoulder_r2;
            circle_t_r_Matrix.Matrix = circle_t_r;
            circle_shoulder1_r_Matrix.Matrix = circle_shoulder1_r;
            tire0_Matrix.Matrix = tire0;

            steel_uarm_r_Matrix.Matrix = steel_uarm_r;
            stero_arm_r_Matrix.Matrix = stero_arm_r;
            circle_arm_r_Matrix.Matrix = circle_arm_r;
            stero_hand_r_Matrix.Matrix = stero_hand_r;
            steel_hand_r_Matrix.Matrix = steel_hand_r;
            jacket_hand_r_Matrix.Matrix = jacket_hand_r;
            jacket_hand_r0_Matrix.Matrix = jacket_hand_r0;
            jacket_finger_r_Matrix.Matrix = jacket_finger_r;
            // The new angle is saved only after every part has turned, so the next call measures
            // its difference from this pose.
            LastSlider[14] = p;
        }

        /// <summary>
        /// 旋转右臂
        /// </summary>
        private void Rotated_RightArm(double p)
        {
            // LastSlider[15] holds the applied right arm angle. This joint turns about the Z axis.
            if ((LastSlider[15] - p) == 0)
                return;

            // The shoulder angle is saved and the shoulder is set back to 0 first. The appended
            // rotation uses a world-space pivot at (-40, 317.805, 0), and that pivot is only
            // correct in the unturned shoulder pose. For example, with the shoulder at 30, the
            // shoulder turns +30, the arm turns, then the shoulder turns -30 again.
            double p1 = LastSlider[14];
            Rotated_RightShoulder(0);
            Matrix3D steel_shoulder_r2 = steel_shoulder_r2_Matrix.Matrix;
            Matrix3D circle_t_r = circle_t_r_Matrix.Matrix;
            Matrix3D circle_shoulder1_r = circle_shoulder1_r_Matrix.Matrix;
            Matrix3D tire0 = tire0_Matrix.Matrix;

            Matrix3D steel_uarm_r = steel_uarm_r_Matrix.Matrix;
            Matrix3D stero_arm_r = stero_arm_r_Matrix.Matrix;
            Matrix3D circle_arm_r = circle_arm_r_Matrix.Matrix;

            Matrix3D stero_hand_r = stero_hand_r_Matrix.Matrix;
            Matrix3D steel_hand_r = steel_hand_r_Matrix.Matrix;
            Matrix3D jacket_hand_r = jacket_hand_r_Matrix.Matrix;
            Matrix3D jacket_hand_r0 = jacket_hand_r0_Matrix.Matrix;
            Matrix3D jacket_finger_r = jacket_finger_r_Matrix.Matrix;

            // Only the chain below the shoulder moves here. stero_shoulder_r and steel_shoulder_r1
            // turn with the shoulder but not with this joint.
            steel_shoulder_r2.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (LastSlider[15] - p)), new Point3D(-40, 317.805, 0.0));
            circle_t_r.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (LastSlider[15] - p)), new Point3D(-40, 317.805, 0.0));
            circle_shoulder1_r.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (LastSlider[15] - p)), new Point3D(-40, 317.805, 0.0));
            tire0.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (LastSlider[15] - p)), new Point3D(-40, 317.805, 0.0));

            steel_uarm_r.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (LastSlider[15] - p)), new Point3D(-40, 317.805, 0.0));
            stero_arm_r.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (LastSlider[15] - p)), new Point3D(-40, 317.805, 0.0));
            circle_arm_r.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (LastSlider[15] - p)), new Point3D(-40, 317.805, 0.0));

            stero_hand_r.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (LastSlider[15] - p)), new Point3D(-40, 317.805, 0.0));
            steel_hand_r.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (LastSlider[15] - p)), new Point3D(-40, 317.805, 0.0));
            jacket_hand_r.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (LastSlider[15] - p)), new Point3D(-40, 317.805, 0.0));
            jacket_hand_r0.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (LastSlider[15] - p)), new Point3D(-40, 317.805, 0.0));
            jacket_finger_r.RotateAt(new Quaternion(new Vector3D(0, 0, 1), (LastSlider[15] - p)), new Point3D(-40, 317.805, 0.0));

            steel_shoulder_r2_Matrix.Matrix = steel_shoulder_r2;
            circle_t_r_Matrix.Matrix = circle_t_r;
            circle_shoulder1_r_Matrix.Matrix = circle_shoulder1_r;
            tire0_Matrix.Matrix = tire0;

            steel_uarm_r_Matrix.Matrix = steel_uarm_r;
            stero_arm_r_Matrix.Matrix = stero_arm_r;
            circle_arm_r_Matrix.Matrix = circle_arm_r;
            stero_hand_r_Matrix.Matrix = stero_hand_r;
            steel_hand_r_Matrix.Matrix = steel_hand_r;
            jacket_hand_r_Matrix.Matrix = jacket_hand_r;
            jacket_hand_r0_Matrix.Matrix = jacket_hand_r0;
            jacket_finger_r_Matrix.Matrix = jacket_finger_r;
            // Putting the shoulder back also restores LastSlider[14] to its saved value.
            Rotated_RightShoulder(p1);
            LastSlider[15] = p;
        }

        /// <summary>
        /// 旋转右大臂
        /// </summary>
        private void Rotated_RightUpperArm(double p)
        {
            // LastSlider[16] holds the right upper-arm angle. Its rotation is about the X axis
            // with the pivot at (0, 317.8025, -37.891).
            if ((LastSlider[16] - p) == 0)
                return;

            double p1 = LastSlider[14];
            double p2 = LastSlider[15];

            // The outer joints are undone from the outermost first: shoulder, then arm. Inside the
            // arm call the shoulder is already 0, so its inner unwind and restore both return
            // early.
            Rotated_RightShoulder(0);
            Rotated_RightArm(0);

            Matrix3D steel_uarm_r = steel_uarm_r_Matrix.Matrix;
            Matrix3D stero_arm_r = stero_arm_r_Matrix.Matrix;
            Matrix3D circle_arm_r = circle_arm_r_Matrix.Matrix;

            Matrix3D stero_hand_r = stero_hand_r_Matrix.Matrix;
            Matrix3D steel_hand_r = steel_hand_r_Matrix.Matrix;
            Matrix3D jacket_hand_r = jacket_hand_r_Matrix.Matrix;
            Matrix3D jacket_hand_r0 = jacket_hand_r0_Matrix.Matrix;
            Matrix3D jacket_finger_r = jacket_finger_r_Matrix.Matrix;


            // Only the upper arm, the arm and the hand parts turn. The shoulder parts and tire0
            // keep their place.
            steel_uarm_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (LastSlider[16] - p)), new Point3D(0, 317.8025, -37.891));
            stero_arm_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (LastSlider[16] - p)), new Point3D(0, 317.8025, -37.891));
            circle_arm_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (LastSlider[16] - p)), new Point3D(0, 317.8025, -37.891));

            stero_hand_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (LastSlider[16] - p)), new Point3D(0, 317.8025, -37.891));
            steel_hand_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (LastSlider[16] - p)), new Point3D(0, 317.8025, -37.891));
            jacket_hand_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (LastSlider[16] - p)), new Point3D(0, 317.8025, -37.891));
            jacket_hand_r0.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (LastSlider[16] - p)), new Point3D(0, 317.8025, -37.891));
            jacket_finger_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), (LastSlider[16] - p)), new Point3D(0, 317.8025, -37.891));
            steel_uarm_r_Matrix.Matrix = steel_uarm_r;
            stero_arm_r_Matrix.Matrix = stero_arm_r;
            circle_arm_r_Matrix.Matrix = circle_arm_r;

            stero_hand_r_Matrix.Matrix = stero_hand_r;
            steel_hand_r_Matrix.Matrix = steel_hand_r;
            jacket_hand_r_Matrix.Matrix = jacket_hand_r;
            jacket_hand_r0_Matrix.Matrix = jacket_hand_r0;
            jacket_finger_r_Matrix.Matrix = jacket_finger_r;

            // Parents come back in the reverse of the unwind order, arm then shoulder, so each one
            // is applied about its own reference pivot.
            Rotated_RightArm(p2);
            Rotated_RightShoulder(p1);
            LastSlider[16] = p;
        }

        /// <summary>
        /// Turns the right hand, tracked in LastSlider[17]. The difference is computed once as p3
        /// and used for every part. It is the only rotation method here with no doc summary.
        /// </summary>
        private void Rotated_RightHand(double p)
        {
            double p3 = LastSlider[17] - p;
            if (p3 == 0)
                return;
            double p1 = LastSlider[14];
            double p2 = LastSlider[15];
            double p4 = LastSlider[16];

            // All three parent joints are set to 0 from the outside in, so the X-axis pivot at (0,
            // 317.8086, 18.11325) is in the reference pose.
            Rotated_RightShoulder(0);
            Rotated_RightArm(0);
            Rotated_RightUpperArm(0);

            Matrix3D circle_arm_r = circle_arm_r_Matrix.Matrix;

            Matrix3D stero_hand_r = stero_hand_r_Matrix.Matrix;
            Matrix3D steel_hand_r = steel_hand_r_Matrix.Matrix;
            Matrix3D jacket_hand_r = jacket_hand_r_Matrix.Matrix;
            Matrix3D jacket_hand_r0 = jacket_hand_r0_Matrix.Matrix;
            Matrix3D jacket_finger_r = jacket_finger_r_Matrix.Matrix;


            // circle_arm_r and the hand parts turn. steel_uarm_r and stero_arm_r stay where they
            // are.
            circle_arm_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), p3), new Point3D(0, 317.8086, 18.11325));
            stero_hand_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), p3), new Point3D(0, 317.8086, 18.11325));
            steel_hand_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), p3), new Point3D(0, 317.8086, 18.11325));
            jacket_hand_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), p3), new Point3D(0, 317.8086, 18.11325));
            jacket_hand_r0.RotateAt(new Quaternion(new Vector3D(1, 0, 0), p3), new Point3D(0, 317.8086, 18.11325));
            jacket_finger_r.RotateAt(new Quaternion(new Vector3D(1, 0, 0), p3), new Point3D(0, 317.8086, 18.11325));
            circle_arm_r_Matrix.Matrix = circle_arm_r;

            stero_hand_r_Matrix.Matrix = stero_hand_r;
            steel_hand_r_Matrix.Matrix = steel_hand_r;
            jacket_hand_r_Matrix.Matrix = jacket_hand_r;
            jacket_hand_r0_Matrix.Matrix = jacket_hand_r0;
            jacket_finger_r_Matrix.Matrix = jacket_finger_r;


            // The parents are restored from the inside out: upper arm, then arm, then shoulder.
            // Each call reads its own saved angle.
            Rotated_RightUpperArm(p4);
            Rotated_RightArm(p2);
            Rotated_RightShoulder(p1);
            // LastSlider[17] stores the target as given, which is the proof-minus-slider value
            // from the slider 17 handler.
            LastSlider[17] = p;
        }

        /// <summary>
        /// 旋转左边肩膀
        /// </summary>
        private void Rotated_LeftShoulder(double p)
        {
            // Mirror of Rotated_RightShoulder for the left side. It uses LastSlider[10], a pivot
            // at (40, 0, -76.787), the left part set and tire1.
            if ((LastSlider[10] - p) == 0)
                return;

            Matrix3D stero_shoulder_l = stero_shoulder_l_Matrix.Matrix;
            Matrix3D steel_shoulder_l1 = steel_shoulder_l1_Matrix.Matrix;
            Matrix3D steel_shoulder_l2 = steel_shoulder_l2_Matrix.Matrix;
            Matrix3D circle_t_1 = circle_t_1_Matrix.Matrix;
            Matrix3D circle_shoulder1_l = circle_shoulder1_l_Matrix.Matrix;

            Matrix3D tire1 = tire1_Matrix.Matrix;

            Matrix3D steel_uarm_l = steel_uarm_l_Matrix.Matrix;
            Matrix3D stero_arm_l = stero_arm_l_Matrix.Matrix;
            Matrix3D circle_arm_l = circle_arm_l_Matrix.Matrix;

            Matrix3D stero_hand_l = stero_hand_l_Matrix.Matrix;
            Matrix3D steel_hand_l = steel_hand_l_Matrix.Matrix;
            Matrix3D jacket_hand_l = jacket_hand_l_Matrix.Matrix;
            Matrix3D jacket_hand_l0 = jacket_hand_l0_Matrix.Matrix;
            Matrix3D jacket_finger_l = jacket_finger_l_Matrix.Matrix;

            // As on the right, the difference in degrees about Y is appended about a world-space
            // pivot and turns every part of the left chain.
            stero_shoulder_l.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[10] - p)), new Point3D(40, 0, -76.787));
            steel_shoulder_l1.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[10] - p)), new Point3D(40, 0, -76.787));
            steel_shoulder_l2.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[10] - p)), new Point3D(40, 0, -76.787));
            circle_t_1.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[10] - p)), new Point3D(40, 0, -76.787));
            circle_shoulder1_l.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[10] - p)), new Point3D(40, 0, -76.787));

            tire1.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[10] - p)), new Point3D(40, 0, -76.787));

            steel_uarm_l.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[10] - p)), new Point3D(40, 0, -76.787));
            stero_arm_l.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[10] - p)), new Point3D(40, 0, -76.787));
            circle_arm_l.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[10] - p)), new Point3D(40, 0, -76.787));

            stero_hand_l.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[10] - p)), new Point3D(40, 0, -76.787));
            steel_hand_l.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[10] - p)), new Point3D(40, 0, -76.787));
            jacket_hand_l.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[10] - p)), new Point3D(40, 0, -76.787));
            jacket_hand_l0.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[10] - p)), new Point3D(40, 0, -76.787));
            jacket_finger_l.RotateAt(new Quaternion(new Vector3D(0, 1, 0), (LastSlider[10] - p)), new Point3D(40, 0, -76.787));

            stero_shoulder_l_Matrix.Matrix = stero_shoulder_l;
            steel_shoulder_l1_Matrix.Matrix = steel_shoulder_l1;
            steel_shoulder_l2_Matrix.Matrix = steel_shoulder_l2;
            circle_t_1_Matrix.Matrix = circle_t_1;
            circle_shoulder1_l_Matrix.Matrix = circle_shoulder1_l;
            tire1_Matrix.Matrix = tire1;

            steel_uarm_l_Matrix.Matrix = steel_uarm_l;
            stero_arm_l_Matrix.Matrix = stero_arm_l;
            circle_arm_l_Matrix.Matrix = circle_arm_l;

            stero_hand_l_Matrix.Matrix = stero_hand_l;
            steel_hand_l_Matrix.Matrix = steel_hand_l;
            jacket_hand_l_Matrix.Matrix = jacket_hand_l;
            jacket_hand_l0_Matrix.Matrix = jacket_hand_l0;
            jacket_finger_l_Matrix.Matrix = jacket_finger_l;
            // Saved last, so the next left shoulder change is measured from this pose.
            LastSlider[10] = p;
        }
        #endregion 旋转方法
    }
}
