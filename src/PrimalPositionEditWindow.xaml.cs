#pragma warning disable 1591

namespace WPFRobotX {
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Media3D;
    using System.Windows.Media.TextFormatting;
    
    
    /// <summary>
    /// Interaction logic for PrimalPositionEditWindow.xaml
    /// </summary>
    public partial class PrimalPositionEditWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// Private Matrix3D kept apart from the Camera element. Matrix3D is a struct, so this field
        /// holds a value from construction on and can never be null. Copying it into another
        /// variable copies all sixteen entries, so editing the copy leaves this field unchanged
        /// until the result is assigned back.
        /// </summary>
        private Matrix3D  Default_Camera_Matrix;
        
        /// <summary>
        /// Typed as this window class, not as the base Window, so members declared on this class
        /// can be reached through it without a cast.
        /// </summary>
        internal PrimalPositionEditWindow Window;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        /// <summary>
        /// Viewport3D draws its Visual3D children through its Camera. The parts below are visible
        /// only while they stay within that visual tree.
        /// </summary>
        internal System.Windows.Controls.Viewport3D ModelView;
        
        /// <summary>
        /// PerspectiveCamera shrinks distant objects, so the same part looks smaller the farther it
        /// lies along LookDirection from Position. Moving or turning the camera changes the whole
        /// view without touching any part's transform.
        /// </summary>
        internal System.Windows.Media.Media3D.PerspectiveCamera Camera;
        
        /// <summary>
        /// Container for the lights and the geometry. Transforms on nested Visual3D objects
        /// multiply, so a transform set on a container moves everything beneath it.
        /// </summary>
        internal System.Windows.Media.Media3D.ModelVisual3D World;
        
        internal System.Windows.Media.Media3D.ModelVisual3D AmbientLightContainer;
        
        /// <summary>
        /// AmbientLight lights every surface equally whatever its orientation, so faces turned away
        /// from the directional light still show in its colour rather than going black.
        /// </summary>
        internal System.Windows.Media.Media3D.AmbientLight AmbientLight;
        
        internal System.Windows.Media.Media3D.ModelVisual3D DirectionalLightContainer;
        
        /// <summary>
        /// DirectionalLight shades each face by the angle between its normal and Direction. A face
        /// pointing straight against Direction gets full light, and a face parallel to it gets none
        /// of this light.
        /// </summary>
        internal System.Windows.Media.Media3D.DirectionalLight DirectionalLight;
        
        /// <summary>
        /// Holds the figure parts. A transform placed on this container moves the whole figure at
        /// once, while the per-part transforms below move single pieces.
        /// </summary>
        internal System.Windows.Media.Media3D.ModelVisual3D RootGeometryContainer;
        
        /// <summary>
        /// This part has no MatrixTransform3D field, so code in this class cannot pose it by name.
        /// It follows only transforms of the visuals that contain it.
        /// </summary>
        internal System.Windows.Media.Media3D.ModelVisual3D neck;
        
        /// <summary>
        /// Despite its name this field and each numbered DefaultMaterial field after it is a
        /// GeometryModel3D: a mesh together with its Material, BackMaterial and Transform, not a
        /// Material object.
        /// </summary>
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial;
        
        internal System.Windows.Media.Media3D.ModelVisual3D steel_ankel_l;
        
        /// <summary>
        /// Assigning this transform's Matrix replaces the old matrix outright. To add a turn of 10
        /// degrees, read Matrix into a local, call Rotate with a Quaternion for that axis and
        /// angle, then assign the local back. Because Matrix3D is a struct, rotating the copy alone
        /// has no effect on the part.
        /// </summary>
        internal System.Windows.Media.Media3D.MatrixTransform3D steel_ankel_l_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial1;
        
        internal System.Windows.Media.Media3D.ModelVisual3D steel_ankel_r;
        
        /// <summary>
        /// The right-side partner of the previous transform. Left and right parts have separate
        /// transform fields, so turning one side does not move the other unless one visual contains
        /// the other.
        /// </summary>
        internal System.Windows.Media.Media3D.MatrixTransform3D steel_ankel_r_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial2;
        
        internal System.Windows.Media.Media3D.ModelVisual3D steel_bodyjoint;
        
        /// <summary>
        /// The body joint has its own transform. Any part nested under its visual also turns when
        /// this matrix changes, since nested transforms multiply.
        /// </summary>
        internal System.Windows.Media.Media3D.MatrixTransform3D steel_bodyjoint_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial3;
        
        internal System.Windows.Media.Media3D.ModelVisual3D steel_hand_l;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D steel_hand_l_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial4;
        
        internal System.Windows.Media.Media3D.ModelVisual3D steel_hand_r;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D steel_hand_r_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial5;
        
        internal System.Windows.Media.Media3D.ModelVisual3D steel_hip_l;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D steel_hip_l_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial6;
        
        internal System.Windows.Media.Media3D.ModelVisual3D steel_hip_r;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D steel_hip_r_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial7;
        
        internal System.Windows.Media.Media3D.ModelVisual3D steel_leg_l;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D steel_leg_l_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial8;
        
        internal System.Windows.Media.Media3D.ModelVisual3D steel_leg_r;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D steel_leg_r_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial9;
        
        internal System.Windows.Media.Media3D.ModelVisual3D steel_shoulder_l1;
        
        /// <summary>
        /// Each shoulder side has two visuals numbered 1 and 2, each with its own transform, so the
        /// two pieces can be set to different angles.
        /// </summary>
        internal System.Windows.Media.Media3D.MatrixTransform3D steel_shoulder_l1_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial10;
        
        internal System.Windows.Media.Media3D.ModelVisual3D steel_shoulder_l2;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D steel_shoulder_l2_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial11;
        
        internal System.Windows.Media.Media3D.ModelVisual3D steel_shoulder_r1;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D steel_shoulder_r1_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial12;
        
        internal System.Windows.Media.Media3D.ModelVisual3D steel_shoulder_r2;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D steel_shoulder_r2_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial13;
        
        internal System.Windows.Media.Media3D.ModelVisual3D steel_thigh_l;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D steel_thigh_l_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial14;
        
        internal System.Windows.Media.Media3D.ModelVisual3D steel_thigh_r;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D steel_thigh_r_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial15;
        
        internal System.Windows.Media.Media3D.ModelVisual3D steel_uarm_l;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D steel_uarm_l_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial16;
        
        internal System.Windows.Media.Media3D.ModelVisual3D steel_uarm_r;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D steel_uarm_r_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial17;
        
        /// <summary>
        /// The joints for the tyres carry their own transforms, separate from the tire0 to tire3
        /// parts declared further down.
        /// </summary>
        internal System.Windows.Media.Media3D.ModelVisual3D tire_joint_l;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D tire_joint_l_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial18;
        
        internal System.Windows.Media.Media3D.ModelVisual3D tire_joint_r;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D tire_joint_r_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial19;
        
        /// <summary>
        /// Like neck, circle_body has no transform field and stays where the containers place it.
        /// </summary>
        internal System.Windows.Media.Media3D.ModelVisual3D circle_body;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial20;
        
        internal System.Windows.Media.Media3D.ModelVisual3D circle_arm_l;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D circle_arm_l_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial21;
        
        internal System.Windows.Media.Media3D.ModelVisual3D circle_arm_r;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D circle_arm_r_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial22;
        
        internal System.Windows.Media.Media3D.ModelVisual3D circle_foot_l;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D circle_foot_l_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial23;
        
        internal System.Windows.Media.Media3D.ModelVisual3D circle_foot_r;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D circle_foot_r_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial24;
        
        internal System.Windows.Media.Media3D.ModelVisual3D circle_leg1_l;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D circle_leg1_l_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial25;
        
        internal System.Windows.Media.Media3D.ModelVisual3D circle_leg1_r;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D circle_leg1_r_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial26;
        
        internal System.Windows.Media.Media3D.ModelVisual3D circle_leg2_l;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D circle_leg2_l_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial27;
        
        internal System.Windows.Media.Media3D.ModelVisual3D circle_leg2_r;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D circle_leg2_r_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial28;
        
        internal System.Windows.Media.Media3D.ModelVisual3D circle_shoulder1_l;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D circle_shoulder1_l_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial29;
        
        internal System.Windows.Media.Media3D.ModelVisual3D circle_shoulder1_r;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D circle_shoulder1_r_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial30;
        
        internal System.Windows.Media.Media3D.ModelVisual3D circle_shoulder2_l;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D circle_shoulder2_l_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial31;
        
        internal System.Windows.Media.Media3D.ModelVisual3D circle_shoulder2_r;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D circle_shoulder2_r_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial32;
        
        internal System.Windows.Media.Media3D.ModelVisual3D circle_t_l;
        
        /// <summary>
        /// This transform's name uses the digit 1 where its visual circle_t_l uses the letter l.
        /// References to it must use the spelling as declared.
        /// </summary>
        internal System.Windows.Media.Media3D.MatrixTransform3D circle_t_1_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial33;
        
        internal System.Windows.Media.Media3D.ModelVisual3D circle_t_r;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D circle_t_r_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial34;
        
        internal System.Windows.Media.Media3D.ModelVisual3D circle_thigh_l;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D circle_thigh_l_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial35;
        
        internal System.Windows.Media.Media3D.ModelVisual3D circle_thigh_r;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D circle_thigh_r_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial36;
        
        internal System.Windows.Media.Media3D.ModelVisual3D circle_hip_l;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D circle_hip_l_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial37;
        
        internal System.Windows.Media.Media3D.ModelVisual3D circle_hip_r;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D circle_hip_r_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial38;
        
        /// <summary>
        /// body2 also has no transform field and cannot be posed on its own from here.
        /// </summary>
        internal System.Windows.Media.Media3D.ModelVisual3D body2;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial39;
        
        internal System.Windows.Media.Media3D.ModelVisual3D jacket_hand_l;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D jacket_hand_l_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial40;
        
        /// <summary>
        /// jacket_hand_l and jacket_hand_l0 are separate visuals, each with its own transform, so
        /// both must be set when the whole left jacket hand should move as one.
        /// </summary>
        internal System.Windows.Media.Media3D.ModelVisual3D jacket_hand_l0;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D jacket_hand_l0_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial41;
        
        internal System.Windows.Media.Media3D.ModelVisual3D jacket_hand_r;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D jacket_hand_r_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial42;
        
        internal System.Windows.Media.Media3D.ModelVisual3D jacket_hand_r0;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D jacket_hand_r0_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial43;
        
        internal System.Windows.Media.Media3D.ModelVisual3D jacket_finger_l;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D jacket_finger_l_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial44;
        
        internal System.Windows.Media.Media3D.ModelVisual3D jacket_finger_r;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D jacket_finger_r_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial45;
        
        /// <summary>
        /// The stero_ parts form another full set of left and right joints, each with its own
        /// transform. Posing a limb may mean setting the matching steel_, circle_, jacket_ and
        /// stero_ transforms to the same matrix.
        /// </summary>
        internal System.Windows.Media.Media3D.ModelVisual3D stero_ankel_l;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D stero_ankel_l_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial46;
        
        internal System.Windows.Media.Media3D.ModelVisual3D stero_ankel_r;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D stero_ankel_r_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial47;
        
        internal System.Windows.Media.Media3D.ModelVisual3D stero_arm_l;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D stero_arm_l_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial48;
        
        internal System.Windows.Media.Media3D.ModelVisual3D stero_arm_r;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D stero_arm_r_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial49;
        
        internal System.Windows.Media.Media3D.ModelVisual3D stero_foot_l;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D stero_foot_l_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial50;
        
        internal System.Windows.Media.Media3D.ModelVisual3D stero_foot_r;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D stero_foot_r_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial51;
        
        internal System.Windows.Media.Media3D.ModelVisual3D stero_hand_l;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D stero_hand_l_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial52;
        
        internal System.Windows.Media.Media3D.ModelVisual3D stero_hand_r;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D stero_hand_r_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial53;
        
        internal System.Windows.Media.Media3D.ModelVisual3D stero_leg_l;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D stero_leg_l_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial54;
        
        internal System.Windows.Media.Media3D.ModelVisual3D stero_leg_r;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D stero_leg_r_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial55;
        
        internal System.Windows.Media.Media3D.ModelVisual3D stero_shoulder_l;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D stero_shoulder_l_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial56;
        
        internal System.Windows.Media.Media3D.ModelVisual3D stero_shoulder_r;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D stero_shoulder_r_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial57;
        
        internal System.Windows.Media.Media3D.ModelVisual3D stero_thigh_l;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D stero_thigh_l_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial58;
        
        internal System.Windows.Media.Media3D.ModelVisual3D stero_thigh_r;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D stero_thigh_r_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial59;
        
        internal System.Windows.Media.Media3D.ModelVisual3D stero_wheel_l;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D stero_wheel_l_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial60;
        
        internal System.Windows.Media.Media3D.ModelVisual3D stero_wheel_r;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D stero_wheel_r_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial61;
        
        /// <summary>
        /// The three head visuals have no transform fields and move only with their containers.
        /// </summary>
        internal System.Windows.Media.Media3D.ModelVisual3D head0;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial62;
        
        internal System.Windows.Media.Media3D.ModelVisual3D head1;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial63;
        
        internal System.Windows.Media.Media3D.ModelVisual3D head2;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial64;
        
        /// <summary>
        /// The jacket_back visuals likewise have no transform fields, unlike the jacket_breast
        /// parts that follow.
        /// </summary>
        internal System.Windows.Media.Media3D.ModelVisual3D jacket_back;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial65;
        
        internal System.Windows.Media.Media3D.ModelVisual3D jacket_back_1;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial66;
        
        internal System.Windows.Media.Media3D.ModelVisual3D jacket_back_2;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial67;
        
        internal System.Windows.Media.Media3D.ModelVisual3D jacket_back_3;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial68;
        
        internal System.Windows.Media.Media3D.ModelVisual3D jacket_breast_0;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D jacket_breast_0_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial69;
        
        internal System.Windows.Media.Media3D.ModelVisual3D jacket_breast_1;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D jacket_breast_1_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial70;
        
        internal System.Windows.Media.Media3D.ModelVisual3D jacket_breast_2;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D jacket_breast_2_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial71;
        
        internal System.Windows.Media.Media3D.ModelVisual3D jacket_foot_l0;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D jacket_foot_l0_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial72;
        
        internal System.Windows.Media.Media3D.ModelVisual3D jacket_foot_l1;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D jacket_foot_l1_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial73;
        
        internal System.Windows.Media.Media3D.ModelVisual3D jacket_foot_r0;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D jacket_foot_r0_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial74;
        
        internal System.Windows.Media.Media3D.ModelVisual3D jacket_foot_r1;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D jacket_foot_r1_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial75;
        
        internal System.Windows.Media.Media3D.ModelVisual3D jacket_leg_l0;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D jacket_leg_l0_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial76;
        
        internal System.Windows.Media.Media3D.ModelVisual3D jacket_leg_l1;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D jacket_leg_l1_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial77;
        
        internal System.Windows.Media.Media3D.ModelVisual3D jacket_leg_r0;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D jacket_leg_r0_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial78;
        
        internal System.Windows.Media.Media3D.ModelVisual3D jacket_leg_r1;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D jacket_leg_r1_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial79;
        
        /// <summary>
        /// window_back has no transform field. The tire0 to tire3 parts that follow each have one.
        /// </summary>
        internal System.Windows.Media.Media3D.ModelVisual3D window_back;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial80;
        
        internal System.Windows.Media.Media3D.ModelVisual3D tire0;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D tire0_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial81;
        
        internal System.Windows.Media.Media3D.ModelVisual3D tire1;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D tire1_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial82;
        
        internal System.Windows.Media.Media3D.ModelVisual3D tire2;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D tire2_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial83;
        
        internal System.Windows.Media.Media3D.ModelVisual3D tire3;
        
        internal System.Windows.Media.Media3D.MatrixTransform3D tire3_Matrix;
        
        internal System.Windows.Media.Media3D.GeometryModel3D DefaultMaterial84;
        
        /// <summary>
        /// Title text shown above the control rows.
        /// </summary>
        internal System.Windows.Controls.TextBlock TitleText;
        
        /// <summary>
        /// Rows follow one pattern: a caption TextBlock, a ScrollBar and a Num_Label TextBlock. The
        /// ScrollBar keeps Value within Minimum and Maximum. A TextBlock shows only text, so its
        /// number has to be formatted: a Value of 45.3 formatted with F0 displays 45.
        /// </summary>
        internal System.Windows.Controls.TextBlock LeftThigh_TextBlock;
        
        /// <summary>
        /// ScrollBar is a RangeBase. Its ValueChanged event reports the old and new values, so a
        /// handler can apply the difference, such as 30 minus 20 giving a 10-degree turn, or the
        /// new value as an absolute angle.
        /// </summary>
        internal System.Windows.Controls.Primitives.ScrollBar LeftThighSlider;
        
        internal System.Windows.Controls.TextBlock Num_Label_LeftThigh;
        
        internal System.Windows.Controls.TextBlock LeftLeg_TextBlock;
        
        internal System.Windows.Controls.Primitives.ScrollBar LeftLegSlider;
        
        internal System.Windows.Controls.TextBlock Num_Label_LeftLeg;
        
        internal System.Windows.Controls.TextBlock LeftAnkel_TextBlock;
        
        /// <summary>
        /// The slider is spelled Ankle while its caption and number labels use Ankel, so each name
        /// must be used as declared.
        /// </summary>
        internal System.Windows.Controls.Primitives.ScrollBar LeftAnkleSlider;
        
        internal System.Windows.Controls.TextBlock Num_Label_LeftAnkel;
        
        internal System.Windows.Controls.TextBlock RightThigh_TextBlock;
        
        internal System.Windows.Controls.Primitives.ScrollBar RightThighSlider;
        
        internal System.Windows.Controls.TextBlock Num_Label_RightThigh;
        
        internal System.Windows.Controls.TextBlock RightLeg_TextBlock;
        
        internal System.Windows.Controls.Primitives.ScrollBar RightLegSlider;
        
        internal System.Windows.Controls.TextBlock Num_Label_RightLeg;
        
        internal System.Windows.Controls.TextBlock RightAnkel_TextBlock;
        
        internal System.Windows.Controls.Primitives.ScrollBar RightAnkleSlider;
        
        internal System.Windows.Controls.TextBlock Num_Label_RightAnkel;
        
        internal System.Windows.Controls.TextBlock LeftShoulder_TextBlock;
        
        /// <summary>
        /// LeftArmSlider is declared between the LeftShoulder caption and number fields, so its row
        /// is headed by the shoulder labels.
        /// </summary>
        internal System.Windows.Controls.Primitives.ScrollBar LeftArmSlider;
        
        internal System.Windows.Controls.TextBlock Num_Label_LeftShoulder;
        
        internal System.Windows.Controls.TextBlock RightShoulder_TextBlock;
        
        internal System.Windows.Controls.Primitives.ScrollBar RightArmSlider;
        
        internal System.Windows.Controls.TextBlock Num_Label_RightShoulder;
        
        internal System.Windows.Controls.TextBlock LeftBottom_TextBlock;
        
        internal System.Windows.Controls.Primitives.ScrollBar LeftBottomSlider;
        
        /// <summary>
        /// Num_Label_LeftButtom is spelled Buttom while its caption and slider use Bottom. The
        /// right side row uses the same spellings.
        /// </summary>
        internal System.Windows.Controls.TextBlock Num_Label_LeftButtom;
        
        internal System.Windows.Controls.TextBlock LeftFoot_TextBlock;
        
        internal System.Windows.Controls.Primitives.ScrollBar LeftFootSlider;
        
        internal System.Windows.Controls.TextBlock Num_Label_LeftFoot;
        
        internal System.Windows.Controls.TextBlock RightBottom_TextBlock;
        
        internal System.Windows.Controls.Primitives.ScrollBar RightBottomSlider;
        
        internal System.Windows.Controls.TextBlock Num_Label_RightButtom;
        
        internal System.Windows.Controls.TextBlock RightFoot_TextBlock;
        
        internal System.Windows.Controls.Primitives.ScrollBar RightFootSlider;
        
        internal System.Windows.Controls.TextBlock Num_Label_RightFoot;
        
        internal System.Windows.Controls.TextBlock LeftUpperArm_TextBlock;
        
        /// <summary>
        /// BackArmLeftSlider sits between the LeftUpperArm caption and number fields. Its right
        /// side partner, BackArmRightSlider, follows the same order.
        /// </summary>
        internal System.Windows.Controls.Primitives.ScrollBar BackArmLeftSlider;
        
        internal System.Windows.Controls.TextBlock Num_Label_LeftUpperArm;
        
        internal System.Windows.Controls.TextBlock LeftHand_TextBlock;
        
        internal System.Windows.Controls.Primitives.ScrollBar LeftHandSlider;
        
        internal System.Windows.Controls.TextBlock Num_Label_LeftHand;
        
        internal System.Windows.Controls.TextBlock RightUpperArm_TextBlock;
        
        internal System.Windows.Controls.Primitives.ScrollBar BackArmRightSlider;
        
        internal System.Windows.Controls.TextBlock Num_Label_RightUpperArm;
        
        internal System.Windows.Controls.TextBlock RightHand_TextBlock;
        
        internal System.Windows.Controls.Primitives.ScrollBar RightHandSlider;
        
        internal System.Windows.Controls.TextBlock Num_Label_RightHand;
        
        internal System.Windows.Controls.TextBlock Head_TextBlock;
        
        /// <summary>
        /// The head row has one slider and one number label, the same as the paired joint rows.
        /// </summary>
        internal System.Windows.Controls.Primitives.ScrollBar HeadSlider;
        
        internal System.Windows.Controls.TextBlock Num_Label_Head;
        
        /// <summary>
        /// Rows named Extra_Adaptor with numbers 17 to 23 follow the same trio pattern. Their
        /// caption fields lack the _TextBlock suffix that the joint rows use.
        /// </summary>
        internal System.Windows.Controls.TextBlock Extra_Adaptor17;
        
        internal System.Windows.Controls.Primitives.ScrollBar Extra_Adaptor_Slider17;
        
        internal System.Windows.Controls.TextBlock Num_Label_Extra_Adaptor17;
        
        internal System.Windows.Controls.TextBlock Extra_Adaptor18;
        
        internal System.Windows.Controls.Primitives.ScrollBar Extra_Adaptor_Slider18;
        
        internal System.Windows.Controls.TextBlock Num_Label_Extra_Adaptor18;
        
        internal System.Windows.Controls.TextBlock Extra_Adaptor19;
        
        internal System.Windows.Controls.Primitives.ScrollBar Extra_Adaptor_Slider19;
        
        internal System.Windows.Controls.TextBlock Num_Label_Extra_Adaptor19;
        
        internal System.Windows.Controls.TextBlock Extra_Adaptor20;
        
        internal System.Windows.Controls.Primitives.ScrollBar Extra_Adaptor_Slider20;
        
        internal System.Windows.Controls.TextBlock Num_Label_Extra_Adaptor20;
        
        internal System.Windows.Controls.TextBlock Extra_Adaptor21;
        
        internal System.Windows.Controls.Primitives.ScrollBar Extra_Adaptor_Slider21;
        
        internal System.Windows.Controls.TextBlock Num_Label_Extra_Adaptor21;
        
        internal System.Windows.Controls.TextBlock Extra_Adaptor22;
        
        internal System.Windows.Controls.Primitives.ScrollBar Extra_Adaptor_Slider22;
        
        internal System.Windows.Controls.TextBlock Num_Label_Extra_Adaptor22;
        
        internal System.Windows.Controls.TextBlock Extra_Adaptor23;
        
        internal System.Windows.Controls.Primitives.ScrollBar Extra_Adaptor_Slider23;
        
        internal System.Windows.Controls.TextBlock Num_Label_Extra_Adaptor23;
        
        /// <summary>
        /// Private bool that starts false as a field default and is not tied to any element.
        /// </summary>
        private bool _contentLoaded;
    }
}

#pragma warning restore 1591
