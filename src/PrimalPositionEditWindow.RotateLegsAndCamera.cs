/*
 * Poses a 3D robot model by rotating groups of part transforms, and orbits the camera with the
 * mouse. Each Rotated_ method takes an absolute joint angle in degrees and compares it with the
 * angle it last applied, stored in the shared LastSlider array. It then rotates every part below
 * that joint by the difference, about a fixed pivot point. A child joint first calls its parent
 * joint methods with 0, applies its own rotation, then calls them again with their saved angles,
 * innermost first. Slots 0–4 serve the left leg chain, 5–9 the right leg chain and 18 the chest;
 * MoveCamera keeps its own LastCursorPosition.
 */
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Media.Animation;
using Microsoft.Win32;


namespace WPFRobotX
{
    /// <summary>
    /// PrimalPositionEditWindow.xaml 的逻辑
    /// </summary>
    public partial class PrimalPositionEditWindow : Window
    {
        /// <summary>
        /// Rotates the five right ankle and foot parts about the X axis through (0, 60.908, -42.59)
        /// to the angle p, kept in slot 8. The angles in slots 5, 6 and 7 are handed to
        /// Rotated_RightBottom, Rotated_RightThigh and Rotated_RightLeg: first 0, then the saved
        /// values after the ankle has turned.
        /// </summary>
        private void Rotated_RightAnkle(double p)
        {
            // подошва нога правая
            double u = LastSlider[8] - p;
            // u is old minus new, so raising the slider turns the parts by a negative angle: last
            // 10 and p = 25 give u = -15 degrees. A zero difference returns at once, so calling
            // this with the angle it already holds changes nothing.
            if (u == 0) return;

            // These locals carry the parent angles across the calls with 0 below, so they can be
            // passed back afterwards.
            double bedr, bedl, bedt;
            bedt = LastSlider[6];
            bedl = LastSlider[7];
            bedr = LastSlider[5];
            // The parent joints are driven to 0 before the ankle turns, because the pivot below is
            // a fixed point in model coordinates.
            Rotated_RightBottom(0);
            Rotated_RightThigh(0); // бедро
            Rotated_RightLeg(0);

            // Matrix3D is a struct, so each local is a separate value; RotateAt changes only the
            // local, and the result has to be assigned back to the transform further down.
            Matrix3D ConvMtx = steel_ankel_r_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx1 = stero_foot_r_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx2 = circle_foot_r_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx3 = jacket_foot_r0_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx4 = jacket_foot_r1_Matrix.Matrix;       // Копируем матрицу
            //-------подошва-------
            ConvMtx.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 60.908, -42.59));
            ConvMtx1.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 60.908, -42.59));
            ConvMtx2.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 60.908, -42.59));
            ConvMtx3.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 60.908, -42.59));
            ConvMtx4.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 60.908, -42.59));

            // All five parts get the same u and pivot, so the foot group keeps its shape while it
            // tilts.
            steel_ankel_r_Matrix.Matrix = ConvMtx;         // Изменяем матрицу Блока
            stero_foot_r_Matrix.Matrix = ConvMtx1;
            circle_foot_r_Matrix.Matrix = ConvMtx2;
            jacket_foot_r0_Matrix.Matrix = ConvMtx3;
            jacket_foot_r1_Matrix.Matrix = ConvMtx4;

            // Restored innermost first, leg then thigh then the joint in slot 5, each to the angle
            // saved above.
            Rotated_RightLeg(bedl);
            Rotated_RightThigh(bedt);// бедро
            Rotated_RightBottom(bedr);

            // Recorded only after the parents are restored, so the next call measures its
            // difference from p.
            LastSlider[8] = p;

        }
        /// <summary>
        /// Turns three right foot parts (stero_foot_r, jacket_foot_r0, jacket_foot_r1) about the Z
        /// axis through (-28.3, 20.908, 0), the mirror of the left foot pivot at x = 28.3, to the
        /// angle p kept in slot 9. steel_ankel_r and circle_foot_r are left out, so they move only
        /// with the ankle and the joints above it.
        /// </summary>
        private void Rotated_RightFoot(double p)
        {
            // нога
            double u = LastSlider[9] - p;
            if (u == 0) return;
            // The ankle angle from slot 8 is saved alongside the three parent angles, because
            // Rotated_RightAnkle also moves these foot parts.
            double bedr, bedl, bedt, bedk;
            bedt = LastSlider[6];
            bedl = LastSlider[7];
            bedr = LastSlider[5];
            bedk = LastSlider[8];
            // Unwinding runs hip, thigh, leg, ankle; the restore below runs in the reverse order.
            Rotated_RightBottom(0);
            Rotated_RightThigh(0); // бедро
            Rotated_RightLeg(0);
            Rotated_RightAnkle(0);

            Matrix3D ConvMtx1 = stero_foot_r_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx3 = jacket_foot_r0_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx4 = jacket_foot_r1_Matrix.Matrix;       // Копируем матрицу
            //-------подошва-------
            ConvMtx1.RotateAt(new Quaternion(new Vector3D(0, 0, 1), u), new Point3D(-28.3, 20.908, 0));
            ConvMtx3.RotateAt(new Quaternion(new Vector3D(0, 0, 1), u), new Point3D(-28.3, 20.908, 0));
            ConvMtx4.RotateAt(new Quaternion(new Vector3D(0, 0, 1), u), new Point3D(-28.3, 20.908, 0));

            stero_foot_r_Matrix.Matrix = ConvMtx1;
            jacket_foot_r0_Matrix.Matrix = ConvMtx3;
            jacket_foot_r1_Matrix.Matrix = ConvMtx4;

            Rotated_RightAnkle(bedk);
            Rotated_RightLeg(bedl);
            Rotated_RightThigh(bedt);// бедро
            Rotated_RightBottom(bedr);

            LastSlider[9] = p;

        }
        /// <summary>
        /// Root of the left leg chain: rotates all nineteen left leg parts, from steel_hip_l down
        /// to the foot, about the Z axis through (37, 230.406, 0) to the angle in slot 0. It
        /// unwinds nothing itself, so the other left joint methods call it with 0 first and with
        /// the saved angle last.
        /// </summary>
        private void Rotated_LeftBottom(double p)
        {
            double u = LastSlider[0] - p;
            // Example: slot 0 holds 20 and p is 0, so u = 20 and every part turns by +20 degrees,
            // cancelling the -20 applied when the slider went from 0 to 20. This is how the other
            // left methods bring the hip back to rest.
            if (u == 0) return;


            // RotateAt appends the rotation after each part's current matrix, so the pivot is a
            // point in model space, not in the part's own frame; the quaternion takes its angle in
            // degrees.
            Matrix3D ConvMtx5 = steel_hip_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx6 = circle_thigh_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx7 = stero_thigh_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx8 = stero_wheel_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx9 = steel_thigh_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx10 = tire_joint_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx11 = tire3_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx12 = circle_leg1_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx13 = stero_leg_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx14 = stero_ankel_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx15 = steel_leg_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx16 = jacket_leg_l0_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx17 = jacket_leg_l1_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx18 = circle_leg2_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx19 = steel_ankel_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx20 = stero_foot_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx21 = circle_foot_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx22 = jacket_foot_l0_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx23 = jacket_foot_l1_Matrix.Matrix;       // Копируем матрицу
            //-----бедро----
            ConvMtx5.RotateAt(new Quaternion(new Vector3D(0, 0, 1), u), new Point3D(37, 230.406, 0));
            ConvMtx6.RotateAt(new Quaternion(new Vector3D(0, 0, 1), u), new Point3D(37, 230.406, 0));
            ConvMtx7.RotateAt(new Quaternion(new Vector3D(0, 0, 1), u), new Point3D(37, 230.406, 0));
            ConvMtx8.RotateAt(new Quaternion(new Vector3D(0, 0, 1), u), new Point3D(37, 230.406, 0));
            ConvMtx9.RotateAt(new Quaternion(new Vector3D(0, 0, 1), u), new Point3D(37, 230.406, 0));
            ConvMtx10.RotateAt(new Quaternion(new Vector3D(0, 0, 1), u), new Point3D(37, 230.406, 0));
            ConvMtx11.RotateAt(new Quaternion(new Vector3D(0, 0, 1), u), new Point3D(37, 230.406, 0));
            //-----голень-----
            ConvMtx12.RotateAt(new Quaternion(new Vector3D(0, 0, 1), u), new Point3D(37, 230.406, 0));
            ConvMtx13.RotateAt(new Quaternion(new Vector3D(0, 0, 1), u), new Point3D(37, 230.406, 0));
            ConvMtx14.RotateAt(new Quaternion(new Vector3D(0, 0, 1), u), new Point3D(37, 230.406, 0));
            ConvMtx15.RotateAt(new Quaternion(new Vector3D(0, 0, 1), u), new Point3D(37, 230.406, 0));
            ConvMtx16.RotateAt(new Quaternion(new Vector3D(0, 0, 1), u), new Point3D(37, 230.406, 0));
            ConvMtx17.RotateAt(new Quaternion(new Vector3D(0, 0, 1), u), new Point3D(37, 230.406, 0));
            ConvMtx18.RotateAt(new Quaternion(new Vector3D(0, 0, 1), u), new Point3D(37, 230.406, 0));
            //------подошва--------
            ConvMtx19.RotateAt(new Quaternion(new Vector3D(0, 0, 1), u), new Point3D(37, 230.406, 0));
            ConvMtx20.RotateAt(new Quaternion(new Vector3D(0, 0, 1), u), new Point3D(37, 230.406, 0));
            ConvMtx21.RotateAt(new Quaternion(new Vector3D(0, 0, 1), u), new Point3D(37, 230.406, 0));
            ConvMtx22.RotateAt(new Quaternion(new Vector3D(0, 0, 1), u), new Point3D(37, 230.406, 0));
            ConvMtx23.RotateAt(new Quaternion(new Vector3D(0, 0, 1), u), new Point3D(37, 230.406, 0));

            // Every one of the nineteen write-backs is needed; a part left out would keep its old
            // matrix and separate from the rest of the leg.
            steel_hip_l_Matrix.Matrix = ConvMtx5;
            circle_thigh_l_Matrix.Matrix = ConvMtx6;
            stero_thigh_l_Matrix.Matrix = ConvMtx7;
            stero_wheel_l_Matrix.Matrix = ConvMtx8;
            steel_thigh_l_Matrix.Matrix = ConvMtx9;
            tire_joint_l_Matrix.Matrix = ConvMtx10;
            tire3_Matrix.Matrix = ConvMtx11;

            circle_leg1_l_Matrix.Matrix = ConvMtx12;
            stero_leg_l_Matrix.Matrix = ConvMtx13;
            stero_ankel_l_Matrix.Matrix = ConvMtx14;
            steel_leg_l_Matrix.Matrix = ConvMtx15;
            jacket_leg_l0_Matrix.Matrix = ConvMtx16;
            jacket_leg_l1_Matrix.Matrix = ConvMtx17;
            circle_leg2_l_Matrix.Matrix = ConvMtx18;

            steel_ankel_l_Matrix.Matrix = ConvMtx19;
            stero_foot_l_Matrix.Matrix = ConvMtx20;
            circle_foot_l_Matrix.Matrix = ConvMtx21;
            jacket_foot_l0_Matrix.Matrix = ConvMtx22;
            jacket_foot_l1_Matrix.Matrix = ConvMtx23;

            LastSlider[0] = p;


        }
        /// <summary>
        /// Rotates the left leg below the hip joint about the X axis through (0, 190.407, -65.59),
        /// slot 1, moving seventeen parts. steel_hip_l and circle_thigh_l are not included, so they
        /// turn only with Rotated_LeftBottom.
        /// </summary>
        private void Rotated_LeftThigh(double p)
        {
            double u = LastSlider[1] - p;
            if (u == 0) return;
            double bedr;
            // The hip angle is saved and the hip set to 0 first, so the thigh turns while the hip
            // is at rest. Putting the hip back to bedr afterwards then carries the rotated thigh
            // along with it.
            bedr = LastSlider[0];
            Rotated_LeftBottom(0);


            Matrix3D ConvMtx7 = stero_thigh_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx8 = stero_wheel_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx9 = steel_thigh_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx10 = tire_joint_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx11 = tire3_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx12 = circle_leg1_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx13 = stero_leg_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx14 = stero_ankel_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx15 = steel_leg_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx16 = jacket_leg_l0_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx17 = jacket_leg_l1_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx18 = circle_leg2_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx19 = steel_ankel_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx20 = stero_foot_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx21 = circle_foot_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx22 = jacket_foot_l0_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx23 = jacket_foot_l1_Matrix.Matrix;       // Копируем матрицу
            //------бедро--------
            ConvMtx7.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 190.407, -65.59));
            ConvMtx8.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 190.407, -65.59));
            ConvMtx9.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 190.407, -65.59));
            ConvMtx10.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 190.407, -65.59));
            ConvMtx11.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 190.407, -65.59));
            ConvMtx12.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 190.407, -65.59));
            ConvMtx13.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 190.407, -65.59));
            ConvMtx14.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 190.407, -65.59));
            ConvMtx15.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 190.407, -65.59));
            ConvMtx16.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 190.407, -65.59));
            ConvMtx17.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 190.407, -65.59));
            ConvMtx18.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 190.407, -65.59));
            ConvMtx19.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 190.407, -65.59));
            ConvMtx20.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 190.407, -65.59));
            ConvMtx21.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 190.407, -65.59));
            ConvMtx22.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 190.407, -65.59));
            ConvMtx23.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 190.407, -65.59));


            stero_thigh_l_Matrix.Matrix = ConvMtx7;
            stero_wheel_l_Matrix.Matrix = ConvMtx8;
            steel_thigh_l_Matrix.Matrix = ConvMtx9;
            tire_joint_l_Matrix.Matrix = ConvMtx10;
            tire3_Matrix.Matrix = ConvMtx11;

            circle_leg1_l_Matrix.Matrix = ConvMtx12;
            stero_leg_l_Matrix.Matrix = ConvMtx13;
            stero_ankel_l_Matrix.Matrix = ConvMtx14;
            steel_leg_l_Matrix.Matrix = ConvMtx15;
            jacket_leg_l0_Matrix.Matrix = ConvMtx16;
            jacket_leg_l1_Matrix.Matrix = ConvMtx17;
            circle_leg2_l_Matrix.Matrix = ConvMtx18;

            steel_ankel_l_Matrix.Matrix = ConvMtx19;
            stero_foot_l_Matrix.Matrix = ConvMtx20;
            circle_foot_l_Matrix.Matrix = ConvMtx21;
            jacket_foot_l0_Matrix.Matrix = ConvMtx22;
            jacket_foot_l1_Matrix.Matrix = ConvMtx23;

            // Slot 1 still holds the old value during this call, which does not matter because
            // Rotated_LeftBottom reads only slot 0.
            Rotated_LeftBottom(bedr);



            LastSlider[1] = p;


        }
        /// <summary>
        /// Bends the lower left leg about the X axis through (0, 116.907, -65.59), slot 2, moving
        /// eleven parts from stero_leg_l down; circle_leg1_l stays with the thigh. Here bedt holds
        /// the slot 0 angle and bedr the slot 1 angle, and each is passed back to the matching
        /// method.
        /// </summary>
        private void Rotated_LeftLeg(double p)
        {
            double u = LastSlider[2] - p;
            if (u == 0) return;
            double bedr, bedt;
            bedt = LastSlider[0];
            bedr = LastSlider[1];
            Rotated_LeftBottom(0);
            // Rotated_LeftThigh(0) runs after the hip is already at 0, so its own save of slot 0
            // reads 0 and its nested hip calls return at once.
            Rotated_LeftThigh(0);

            Matrix3D ConvMtx13 = stero_leg_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx14 = stero_ankel_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx15 = steel_leg_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx16 = jacket_leg_l0_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx17 = jacket_leg_l1_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx18 = circle_leg2_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx19 = steel_ankel_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx20 = stero_foot_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx21 = circle_foot_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx22 = jacket_foot_l0_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx23 = jacket_foot_l1_Matrix.Matrix;       // Копируем матрицу
            ConvMtx13.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 116.907, -65.59));
            ConvMtx14.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 116.907, -65.59));
            ConvMtx15.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 116.907, -65.59));
            ConvMtx16.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 116.907, -65.59));
            ConvMtx17.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 116.907, -65.59));
            ConvMtx18.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 116.907, -65.59));
            ConvMtx19.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 116.907, -65.59));
            ConvMtx20.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 116.907, -65.59));
            ConvMtx21.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 116.907, -65.59));
            ConvMtx22.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 116.907, -65.59));
            ConvMtx23.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 116.907, -65.59));

            stero_leg_l_Matrix.Matrix = ConvMtx13;
            stero_ankel_l_Matrix.Matrix = ConvMtx14;
            steel_leg_l_Matrix.Matrix = ConvMtx15;
            jacket_leg_l0_Matrix.Matrix = ConvMtx16;
            jacket_leg_l1_Matrix.Matrix = ConvMtx17;
            circle_leg2_l_Matrix.Matrix = ConvMtx18;

            steel_ankel_l_Matrix.Matrix = ConvMtx19;
            stero_foot_l_Matrix.Matrix = ConvMtx20;
            circle_foot_l_Matrix.Matrix = ConvMtx21;
            jacket_foot_l0_Matrix.Matrix = ConvMtx22;
            jacket_foot_l1_Matrix.Matrix = ConvMtx23;

            // Thigh restored before hip: Rotated_LeftThigh turns its parts while slot 0 is still
            // 0. Rotated_LeftBottom then carries the whole leg, bent knee included, to the hip
            // angle.
            Rotated_LeftThigh(bedr);
            Rotated_LeftBottom(bedt);




            LastSlider[2] = p;


        }
        /// <summary>
        /// Tilts the left ankle and foot, five parts, about the X axis through (0, 60.908, -42.59),
        /// slot 3. For an X-axis rotation only the Y and Z of that point matter, which is why the
        /// right ankle can use the same point.
        /// </summary>
        private void Rotated_LeftAnkle(double p)
        {
            // подошва левая нога
            double u = LastSlider[3] - p;
            if (u == 0) return;
            double bedr, bedl, bedt;
            bedt = LastSlider[0];
            bedl = LastSlider[1];
            bedr = LastSlider[2];
            // After these three calls slots 0–2 read 0, and each later call in the chain finds its
            // parents already at rest.
            Rotated_LeftBottom(0);
            Rotated_LeftThigh(0); // бедро
            Rotated_LeftLeg(0);

            Matrix3D ConvMtx19 = steel_ankel_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx20 = stero_foot_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx21 = circle_foot_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx22 = jacket_foot_l0_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx23 = jacket_foot_l1_Matrix.Matrix;       // Копируем матрицу
            ConvMtx19.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 60.908, -42.59));
            ConvMtx20.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 60.908, -42.59));
            ConvMtx21.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 60.908, -42.59));
            ConvMtx22.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 60.908, -42.59));
            ConvMtx23.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 60.908, -42.59));

            steel_ankel_l_Matrix.Matrix = ConvMtx19;
            stero_foot_l_Matrix.Matrix = ConvMtx20;
            circle_foot_l_Matrix.Matrix = ConvMtx21;
            jacket_foot_l0_Matrix.Matrix = ConvMtx22;
            jacket_foot_l1_Matrix.Matrix = ConvMtx23;

            // Reverse of the unwinding order: when the leg is restored, the thigh and hip are
            // still at 0, so its nested unwinding does nothing.
            Rotated_LeftLeg(bedr);
            Rotated_LeftThigh(bedl);// бедро
            Rotated_LeftBottom(bedt);


            LastSlider[3] = p;


        }
        /// <summary>
        /// Turns three left foot parts about the Z axis through (28.3, 20.908, 0), slot 4, after
        /// unwinding hip, thigh, leg and ankle. steel_ankel_l and circle_foot_l are left out and
        /// keep only the ankle rotation.
        /// </summary>
        private void Rotated_leftFoot(double p)
        {
            // нога левая
            double u = LastSlider[4] - p;
            if (u == 0) return;
            double bedr, bedl, bedt, bedk;
            bedt = LastSlider[0];
            bedl = LastSlider[1];
            bedr = LastSlider[2];
            bedk = LastSlider[3];
            Rotated_LeftBottom(0);
            Rotated_LeftThigh(0); // бедро
            Rotated_LeftLeg(0);
            // The ankle is unwound too because its X-axis tilt also moved these three parts.
            Rotated_LeftAnkle(0);

            Matrix3D ConvMtx20 = stero_foot_l_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx22 = jacket_foot_l0_Matrix.Matrix;       // Копируем матрицу
            Matrix3D ConvMtx23 = jacket_foot_l1_Matrix.Matrix;       // Копируем матрицу
            ConvMtx20.RotateAt(new Quaternion(new Vector3D(0, 0, 1), u), new Point3D(28.3, 20.908, 0));
            ConvMtx22.RotateAt(new Quaternion(new Vector3D(0, 0, 1), u), new Point3D(28.3, 20.908, 0));
            ConvMtx23.RotateAt(new Quaternion(new Vector3D(0, 0, 1), u), new Point3D(28.3, 20.908, 0));

            stero_foot_l_Matrix.Matrix = ConvMtx20;
            jacket_foot_l0_Matrix.Matrix = ConvMtx22;
            jacket_foot_l1_Matrix.Matrix = ConvMtx23;

            // Restored ankle, leg, thigh, hip, so each joint's rotation is applied while
            // everything above it is still at 0.
            Rotated_LeftAnkle(bedk);
            Rotated_LeftLeg(bedr);
            Rotated_LeftThigh(bedl);// бедро
            Rotated_LeftBottom(bedt);


            LastSlider[4] = p;


        }
        /// <summary>
        /// Tilts the chest group, three jacket_breast parts and steel_bodyjoint, about the X axis
        /// through (0, 290.407, -52.79) to the angle in slot 18. No other joint is unwound before
        /// it turns.
        /// </summary>
        private void Rotated_Breast(double p)
        {
            // груди
            double u = LastSlider[18] - p;
            if (u == 0) return;

            Matrix3D ConvMtx34 = jacket_breast_0_Matrix.Matrix;
            Matrix3D ConvMtx35 = jacket_breast_1_Matrix.Matrix;
            Matrix3D ConvMtx36 = jacket_breast_2_Matrix.Matrix;
            Matrix3D ConvMtx24 = steel_bodyjoint_Matrix.Matrix;       // Копируем матрицу
            ConvMtx34.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 290.407, -52.79));
            ConvMtx35.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 290.407, -52.79));
            ConvMtx36.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 290.407, -52.79));
            ConvMtx24.RotateAt(new Quaternion(new Vector3D(1, 0, 0), u), new Point3D(0, 290.407, -52.79));



            jacket_breast_0_Matrix.Matrix = ConvMtx34;
            jacket_breast_1_Matrix.Matrix = ConvMtx35;
            jacket_breast_2_Matrix.Matrix = ConvMtx36;
            steel_bodyjoint_Matrix.Matrix = ConvMtx24;

            LastSlider[18] = p;
        }
        /// <summary>
        /// Orbits the camera around the point (0, 0, -15) by the cursor movement since the last
        /// call, one degree per unit of movement. Horizontal movement turns it about the Y axis,
        /// then vertical movement about the X axis, each through that point. ModelView.Camera must
        /// be a PerspectiveCamera; otherwise the as-cast gives null and the first Position read
        /// throws.
        /// </summary>
        private void MoveCamera(Point Cursor_Pos)
        {
            PerspectiveCamera pPerspectiveCamera = ModelView.Camera as PerspectiveCamera;
            // Example: the cursor went from X = 100 to X = 110, so the angle is 100 - 110 = -10
            // and the camera swings 10 degrees the negative way about the vertical axis.
            AxisAngleRotation3D axisAngleRotation3d1 = new AxisAngleRotation3D(
                new Vector3D(0, 1, 0),
                LastCursorPosition.X - Cursor_Pos.X);
            RotateTransform3D rotateTransformation1 = new RotateTransform3D(
                   axisAngleRotation3d1, new Point3D(0, 0, -15));

            // Only the camera position goes through the matrix. LookDirection is then recomputed
            // from the new position so the camera keeps aiming at (0, 0, -15); UpDirection is not
            // touched.
            Matrix3D m1 = rotateTransformation1.Value;
            Point3D newPosition1 =
                     m1.Transform(pPerspectiveCamera.Position);
            pPerspectiveCamera.Position = newPosition1;
            pPerspectiveCamera.LookDirection = new Point3D(0, 0, -15) - newPosition1;

            AxisAngleRotation3D axisAngleRotation3d2 = new AxisAngleRotation3D(
                new Vector3D(1, 0, 0),
                LastCursorPosition.Y - Cursor_Pos.Y);
            RotateTransform3D rotateTransformation2 = new RotateTransform3D(
                axisAngleRotation3d2, new Point3D(0, 0, -15));

            // The pitch starts from the position already moved by the yaw, so the two turns
            // compose. The axis is the model's X axis, not the camera's own side axis.
            Matrix3D m2 = rotateTransformation2.Value;
            Point3D newPosition2 =
                     m2.Transform(pPerspectiveCamera.Position);
            pPerspectiveCamera.Position = newPosition2;
            pPerspectiveCamera.LookDirection = new Point3D(0, 0, -15) - newPosition2;
            // Storing the cursor makes the next call measure from this position; otherwise each
            // move would add the whole distance from the older point again.
            LastCursorPosition = Cursor_Pos;
        }

    }
}
