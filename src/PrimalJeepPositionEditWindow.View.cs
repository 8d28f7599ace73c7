/*
 * Builds the window's visual tree in code and wires up its events. InitializeComponent fills a
 * two-column grid. The left cell holds a Viewport3D with a perspective camera, an ambient light, a
 * directional light and a root container into which AddPart puts 85 placeholder parts, plus a
 * reset-camera button. The right column stacks a title, 24 caption/slider/value rows made by
 * AddSliderRow, and cancel and agree buttons. Parts and controls are kept in internal fields,
 * which Select_Organ and the handlers use by name.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;

namespace WPFRobotX
{
    /// <summary>
    /// PrimalJeepPositionEditWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PrimalJeepPositionEditWindow : Window
    {
        /// <summary>
        /// Set to this in InitializeComponent, so it is another reference to the window itself.
        /// </summary>
        internal PrimalJeepPositionEditWindow Window;
        internal Grid LayoutRoot;
        internal Viewport3D ModelView;
        /// <summary>
        /// Assigned as ModelView.Camera. Its position and look direction are left at their defaults
        /// here.
        /// </summary>
        internal PerspectiveCamera Camera;
        internal ModelVisual3D World;
        internal ModelVisual3D AmbientLightContainer;
        internal AmbientLight AmbientLight;
        internal ModelVisual3D DirectionalLightContainer;
        internal DirectionalLight DirectionalLight;
        /// <summary>
        /// Parent of every part that AddPart creates. AddPart adds to it directly, so it must exist
        /// before the first AddPart call.
        /// </summary>
        internal ModelVisual3D RootGeometryContainer;

        /// <summary>
        /// One visual per model part, each created by AddPart with a placeholder triangle. The _l
        /// or _r suffix marks the side.
        /// </summary>
        internal ModelVisual3D neck;
        internal ModelVisual3D steel_ankel_l, steel_ankel_r, steel_bodyjoint, steel_hand_l, steel_hand_r;
        internal ModelVisual3D steel_hip_l, steel_hip_r, steel_leg_l, steel_leg_r;
        internal ModelVisual3D steel_shoulder_l1, steel_shoulder_l2, steel_shoulder_r1, steel_shoulder_r2;
        internal ModelVisual3D steel_thigh_l, steel_thigh_r, steel_uarm_l, steel_uarm_r;
        internal ModelVisual3D tire_joint_l, tire_joint_r;
        internal ModelVisual3D circle_body, circle_arm_l, circle_arm_r, circle_foot_l, circle_foot_r;
        internal ModelVisual3D circle_leg1_l, circle_leg1_r, circle_leg2_l, circle_leg2_r;
        internal ModelVisual3D circle_shoulder1_l, circle_shoulder1_r, circle_shoulder2_l, circle_shoulder2_r;
        internal ModelVisual3D circle_t_l, circle_t_r, circle_thigh_l, circle_thigh_r, circle_hip_l, circle_hip_r;
        internal ModelVisual3D body2;
        internal ModelVisual3D jacket_hand_l, jacket_hand_l0, jacket_hand_r, jacket_hand_r0, jacket_finger_l, jacket_finger_r;
        internal ModelVisual3D stero_ankel_l, stero_ankel_r, stero_arm_l, stero_arm_r, stero_foot_l, stero_foot_r;
        internal ModelVisual3D stero_hand_l, stero_hand_r, stero_leg_l, stero_leg_r, stero_shoulder_l, stero_shoulder_r;
        internal ModelVisual3D stero_thigh_l, stero_thigh_r, stero_wheel_l, stero_wheel_r;
        internal ModelVisual3D head0, head1, head2;
        internal ModelVisual3D jacket_back, jacket_back_1, jacket_back_2, jacket_back_3;
        internal ModelVisual3D jacket_breast_0, jacket_breast_1, jacket_breast_2;
        internal ModelVisual3D jacket_foot_l0, jacket_foot_l1, jacket_foot_r0, jacket_foot_r1;
        internal ModelVisual3D jacket_leg_l0, jacket_leg_l1, jacket_leg_r0, jacket_leg_r1;
        internal ModelVisual3D window_back, tire0, tire1, tire2, tire3;

        /// <summary>
        /// The transform each part receives. The part holds the same object, so changing a matrix
        /// here moves its part. neck, circle_body, body2, head0 to head2, the jacket_back pieces
        /// and window_back get no transform and have no field. The transform for circle_t_l is
        /// stored in circle_t_1_Matrix.
        /// </summary>
        internal MatrixTransform3D steel_ankel_l_Matrix, steel_ankel_r_Matrix, steel_bodyjoint_Matrix, steel_hand_l_Matrix, steel_hand_r_Matrix;
        internal MatrixTransform3D steel_hip_l_Matrix, steel_hip_r_Matrix, steel_leg_l_Matrix, steel_leg_r_Matrix;
        internal MatrixTransform3D steel_shoulder_l1_Matrix, steel_shoulder_l2_Matrix, steel_shoulder_r1_Matrix, steel_shoulder_r2_Matrix;
        internal MatrixTransform3D steel_thigh_l_Matrix, steel_thigh_r_Matrix, steel_uarm_l_Matrix, steel_uarm_r_Matrix;
        internal MatrixTransform3D tire_joint_l_Matrix, tire_joint_r_Matrix;
        internal MatrixTransform3D circle_arm_l_Matrix, circle_arm_r_Matrix, circle_foot_l_Matrix, circle_foot_r_Matrix;
        internal MatrixTransform3D circle_leg1_l_Matrix, circle_leg1_r_Matrix, circle_leg2_l_Matrix, circle_leg2_r_Matrix;
        internal MatrixTransform3D circle_shoulder1_l_Matrix, circle_shoulder1_r_Matrix, circle_shoulder2_l_Matrix, circle_shoulder2_r_Matrix;
        internal MatrixTransform3D circle_t_1_Matrix, circle_t_r_Matrix, circle_thigh_l_Matrix, circle_thigh_r_Matrix, circle_hip_l_Matrix, circle_hip_r_Matrix;
        internal MatrixTransform3D jacket_hand_l_Matrix, jacket_hand_l0_Matrix, jacket_hand_r_Matrix, jacket_hand_r0_Matrix, jacket_finger_l_Matrix, jacket_finger_r_Matrix;
        internal MatrixTransform3D stero_ankel_l_Matrix, stero_ankel_r_Matrix, stero_arm_l_Matrix, stero_arm_r_Matrix, stero_foot_l_Matrix, stero_foot_r_Matrix;
        internal MatrixTransform3D stero_hand_l_Matrix, stero_hand_r_Matrix, stero_leg_l_Matrix, stero_leg_r_Matrix, stero_shoulder_l_Matrix, stero_shoulder_r_Matrix;
        internal MatrixTransform3D stero_thigh_l_Matrix, stero_thigh_r_Matrix, stero_wheel_l_Matrix, stero_wheel_r_Matrix;
        internal MatrixTransform3D jacket_breast_0_Matrix, jacket_breast_1_Matrix, jacket_breast_2_Matrix;
        internal MatrixTransform3D jacket_foot_l0_Matrix, jacket_foot_l1_Matrix, jacket_foot_r0_Matrix, jacket_foot_r1_Matrix;
        internal MatrixTransform3D jacket_leg_l0_Matrix, jacket_leg_l1_Matrix, jacket_leg_r0_Matrix, jacket_leg_r1_Matrix;
        internal MatrixTransform3D tire0_Matrix, tire1_Matrix, tire2_Matrix, tire3_Matrix;

        /// <summary>
        /// Despite the name, these are GeometryModel3D objects, one per part, numbered in creation
        /// order: DefaultMaterial belongs to neck and DefaultMaterial84 to tire3.
        /// </summary>
        internal GeometryModel3D DefaultMaterial;
        internal GeometryModel3D DefaultMaterial1, DefaultMaterial2, DefaultMaterial3, DefaultMaterial4, DefaultMaterial5, DefaultMaterial6, DefaultMaterial7, DefaultMaterial8, DefaultMaterial9, DefaultMaterial10;
        internal GeometryModel3D DefaultMaterial11, DefaultMaterial12, DefaultMaterial13, DefaultMaterial14, DefaultMaterial15, DefaultMaterial16, DefaultMaterial17, DefaultMaterial18, DefaultMaterial19, DefaultMaterial20;
        internal GeometryModel3D DefaultMaterial21, DefaultMaterial22, DefaultMaterial23, DefaultMaterial24, DefaultMaterial25, DefaultMaterial26, DefaultMaterial27, DefaultMaterial28, DefaultMaterial29, DefaultMaterial30;
        internal GeometryModel3D DefaultMaterial31, DefaultMaterial32, DefaultMaterial33, DefaultMaterial34, DefaultMaterial35, DefaultMaterial36, DefaultMaterial37, DefaultMaterial38, DefaultMaterial39, DefaultMaterial40;
        internal GeometryModel3D DefaultMaterial41, DefaultMaterial42, DefaultMaterial43, DefaultMaterial44, DefaultMaterial45, DefaultMaterial46, DefaultMaterial47, DefaultMaterial48, DefaultMaterial49, DefaultMaterial50;
        internal GeometryModel3D DefaultMaterial51, DefaultMaterial52, DefaultMaterial53, DefaultMaterial54, DefaultMaterial55, DefaultMaterial56, DefaultMaterial57, DefaultMaterial58, DefaultMaterial59, DefaultMaterial60;
        internal GeometryModel3D DefaultMaterial61, DefaultMaterial62, DefaultMaterial63, DefaultMaterial64, DefaultMaterial65, DefaultMaterial66, DefaultMaterial67, DefaultMaterial68, DefaultMaterial69, DefaultMaterial70;
        internal GeometryModel3D DefaultMaterial71, DefaultMaterial72, DefaultMaterial73, DefaultMaterial74, DefaultMaterial75, DefaultMaterial76, DefaultMaterial77, DefaultMaterial78, DefaultMaterial79, DefaultMaterial80;
        internal GeometryModel3D DefaultMaterial81, DefaultMaterial82, DefaultMaterial83, DefaultMaterial84;

        /// <summary>
        /// Each slider row pairs a caption (the _TextBlock or Extra_Adaptor field) with a
        /// Num_Label_ value label, placed left and right of the slider by AddSliderRow.
        /// </summary>
        internal TextBlock TitleText;
        internal TextBlock LeftThigh_TextBlock, Num_Label_LeftThigh;
        internal TextBlock LeftLeg_TextBlock, Num_Label_LeftLeg;
        internal TextBlock LeftAnkel_TextBlock, Num_Label_LeftAnkel;
        internal TextBlock RightThigh_TextBlock, Num_Label_RightThigh;
        internal TextBlock RightLeg_TextBlock, Num_Label_RightLeg;
        internal TextBlock RightAnkel_TextBlock, Num_Label_RightAnkel;
        internal TextBlock LeftShoulder_TextBlock, Num_Label_LeftShoulder;
        internal TextBlock RightShoulder_TextBlock, Num_Label_RightShoulder;
        internal TextBlock LeftBottom_TextBlock, Num_Label_LeftButtom;
        internal TextBlock LeftFoot_TextBlock, Num_Label_LeftFoot;
        internal TextBlock RightBottom_TextBlock, Num_Label_RightButtom;
        internal TextBlock RightFoot_TextBlock, Num_Label_RightFoot;
        internal TextBlock LeftUpperArm_TextBlock, Num_Label_LeftUpperArm;
        internal TextBlock LeftHand_TextBlock, Num_Label_LeftHand;
        internal TextBlock RightUpperArm_TextBlock, Num_Label_RightUpperArm;
        internal TextBlock RightHand_TextBlock, Num_Label_RightHand;
        internal TextBlock Head_TextBlock, Num_Label_Head;
        internal TextBlock Extra_Adaptor17, Num_Label_Extra_Adaptor17;
        internal TextBlock Extra_Adaptor18, Num_Label_Extra_Adaptor18;
        internal TextBlock Extra_Adaptor19, Num_Label_Extra_Adaptor19;
        internal TextBlock Extra_Adaptor20, Num_Label_Extra_Adaptor20;
        internal TextBlock Extra_Adaptor21, Num_Label_Extra_Adaptor21;
        internal TextBlock Extra_Adaptor22, Num_Label_Extra_Adaptor22;
        internal TextBlock Extra_Adaptor23, Num_Label_Extra_Adaptor23;

        /// <summary>
        /// Every slider starts with the 0 to 250 range from AddSliderRow. Only
        /// Extra_Adaptor_Slider19 and 20 are later changed, to -100..100.
        /// </summary>
        internal ScrollBar LeftThighSlider, LeftLegSlider, LeftAnkleSlider;
        internal ScrollBar RightThighSlider, RightLegSlider, RightAnkleSlider;
        internal ScrollBar LeftArmSlider, RightArmSlider;
        internal ScrollBar LeftBottomSlider, LeftFootSlider, RightBottomSlider, RightFootSlider;
        internal ScrollBar BackArmLeftSlider, LeftHandSlider, BackArmRightSlider, RightHandSlider;
        internal ScrollBar HeadSlider;
        internal ScrollBar Extra_Adaptor_Slider17, Extra_Adaptor_Slider18, Extra_Adaptor_Slider19, Extra_Adaptor_Slider20;
        internal ScrollBar Extra_Adaptor_Slider21, Extra_Adaptor_Slider22, Extra_Adaptor_Slider23;

        /// <summary>
        /// The order of steps matters. RootGeometryContainer is attached before any AddPart call.
        /// Each caption and label field is assigned in the same expression that passes it to
        /// AddSliderRow, so the fields and the rows refer to the same controls. Sliders 19 and 20
        /// get their wider range only after they are created. ValueChanged handlers are attached as
        /// each slider is made.
        /// </summary>
        private void InitializeComponent()
        {
            Window = this;

            LayoutRoot = new Grid();
            LayoutRoot.ColumnDefinitions.Add(new ColumnDefinition());
            LayoutRoot.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            LayoutRoot.MouseWheel += ModelView_MouseWheel;

            var viewGrid = new Grid();
            viewGrid.MouseRightButtonUp += Grid_MouseRightButtonUpHandler;
            viewGrid.MouseMove += Gird_MouseMoveEventHandler;
            LayoutRoot.Children.Add(viewGrid);

            ModelView = new Viewport3D();
            ModelView.MouseRightButtonDown += Viewport_MouseRightButtonDown_handler;
            ModelView.MouseLeftButtonDown += Viewport_MouseLeftButtonDown_handler;
            ModelView.MouseRightButtonUp += Viewport_MouseRightButtonUp_handler;
            viewGrid.Children.Add(ModelView);

            Camera = new PerspectiveCamera();
            ModelView.Camera = Camera;

            World = new ModelVisual3D();
            ModelView.Children.Add(World);

            AmbientLight = new AmbientLight();
            AmbientLightContainer = new ModelVisual3D { Content = AmbientLight };
            World.Children.Add(AmbientLightContainer);

            DirectionalLight = new DirectionalLight();
            DirectionalLightContainer = new ModelVisual3D { Content = DirectionalLight };
            World.Children.Add(DirectionalLightContainer);

            RootGeometryContainer = new ModelVisual3D();
            World.Children.Add(RootGeometryContainer);

            neck = AddPart(DefaultMaterial = new GeometryModel3D(), null);
            steel_ankel_l = AddPart(DefaultMaterial1 = new GeometryModel3D(), steel_ankel_l_Matrix = new MatrixTransform3D());
            steel_ankel_r = AddPart(DefaultMaterial2 = new GeometryModel3D(), steel_ankel_r_Matrix = new MatrixTransform3D());
            steel_bodyjoint = AddPart(DefaultMaterial3 = new GeometryModel3D(), steel_bodyjoint_Matrix = new MatrixTransform3D());
            steel_hand_l = AddPart(DefaultMaterial4 = new GeometryModel3D(), steel_hand_l_Matrix = new MatrixTransform3D());
            steel_hand_r = AddPart(DefaultMaterial5 = new GeometryModel3D(), steel_hand_r_Matrix = new MatrixTransform3D());
            steel_hip_l = AddPart(DefaultMaterial6 = new GeometryModel3D(), steel_hip_l_Matrix = new MatrixTransform3D());
            steel_hip_r = AddPart(DefaultMaterial7 = new GeometryModel3D(), steel_hip_r_Matrix = new MatrixTransform3D());
            steel_leg_l = AddPart(DefaultMaterial8 = new GeometryModel3D(), steel_leg_l_Matrix = new MatrixTransform3D());
            steel_leg_r = AddPart(DefaultMaterial9 = new GeometryModel3D(), steel_leg_r_Matrix = new MatrixTransform3D());
            steel_shoulder_l1 = AddPart(DefaultMaterial10 = new GeometryModel3D(), steel_shoulder_l1_Matrix = new MatrixTransform3D());
            steel_shoulder_l2 = AddPart(DefaultMaterial11 = new GeometryModel3D(), steel_shoulder_l2_Matrix = new MatrixTransform3D());
            steel_shoulder_r1 = AddPart(DefaultMaterial12 = new GeometryModel3D(), steel_shoulder_r1_Matrix = new MatrixTransform3D());
            steel_shoulder_r2 = AddPart(DefaultMaterial13 = new GeometryModel3D(), steel_shoulder_r2_Matrix = new MatrixTransform3D());
            steel_thigh_l = AddPart(DefaultMaterial14 = new GeometryModel3D(), steel_thigh_l_Matrix = new MatrixTransform3D());
            steel_thigh_r = AddPart(DefaultMaterial15 = new GeometryModel3D(), steel_thigh_r_Matrix = new MatrixTransform3D());
            steel_uarm_l = AddPart(DefaultMaterial16 = new GeometryModel3D(), steel_uarm_l_Matrix = new MatrixTransform3D());
            steel_uarm_r = AddPart(DefaultMaterial17 = new GeometryModel3D(), steel_uarm_r_Matrix = new MatrixTransform3D());
            tire_joint_l = AddPart(DefaultMaterial18 = new GeometryModel3D(), tire_joint_l_Matrix = new MatrixTransform3D());
            tire_joint_r = AddPart(DefaultMaterial19 = new GeometryModel3D(), tire_joint_r_Matrix = new MatrixTransform3D());
            circle_body = AddPart(DefaultMaterial20 = new GeometryModel3D(), null);
            circle_arm_l = AddPart(DefaultMaterial21 = new GeometryModel3D(), circle_arm_l_Matrix = new MatrixTransform3D());
            circle_arm_r = AddPart(DefaultMaterial22 = new GeometryModel3D(), circle_arm_r_Matrix = new MatrixTransform3D());
            circle_foot_l = AddPart(DefaultMaterial23 = new GeometryModel3D(), circle_foot_l_Matrix = new MatrixTransform3D());
            circle_foot_r = AddPart(DefaultMaterial24 = new GeometryModel3D(), circle_foot_r_Matrix = new MatrixTransform3D());
            circle_leg1_l = AddPart(DefaultMaterial25 = new GeometryModel3D(), circle_leg1_l_Matrix = new MatrixTransform3D());
            circle_leg1_r = AddPart(DefaultMaterial26 = new GeometryModel3D(), circle_leg1_r_Matrix = new MatrixTransform3D());
            circle_leg2_l = AddPart(DefaultMaterial27 = new GeometryModel3D(), circle_leg2_l_Matrix = new MatrixTransform3D());
            circle_leg2_r = AddPart(DefaultMaterial28 = new GeometryModel3D(), circle_leg2_r_Matrix = new MatrixTransform3D());
            circle_shoulder1_l = AddPart(DefaultMaterial29 = new GeometryModel3D(), circle_shoulder1_l_Matrix = new MatrixTransform3D());
            circle_shoulder1_r = AddPart(DefaultMaterial30 = new GeometryModel3D(), circle_shoulder1_r_Matrix = new MatrixTransform3D());
            circle_shoulder2_l = AddPart(DefaultMaterial31 = new GeometryModel3D(), circle_shoulder2_l_Matrix = new MatrixTransform3D());
            circle_shoulder2_r = AddPart(DefaultMaterial32 = new GeometryModel3D(), circle_shoulder2_r_Matrix = new MatrixTransform3D());
            circle_t_l = AddPart(DefaultMaterial33 = new GeometryModel3D(), circle_t_1_Matrix = new MatrixTransform3D());
            circle_t_r = AddPart(DefaultMaterial34 = new GeometryModel3D(), circle_t_r_Matrix = new MatrixTransform3D());
            circle_thigh_l = AddPart(DefaultMaterial35 = new GeometryModel3D(), circle_thigh_l_Matrix = new MatrixTransform3D());
            circle_thigh_r = AddPart(DefaultMaterial36 = new GeometryModel3D(), circle_thigh_r_Matrix = new MatrixTransform3D());
            circle_hip_l = AddPart(DefaultMaterial37 = new GeometryModel3D(), circle_hip_l_Matrix = new MatrixTransform3D());
            circle_hip_r = AddPart(DefaultMaterial38 = new GeometryModel3D(), circle_hip_r_Matrix = new MatrixTransform3D());
            body2 = AddPart(DefaultMaterial39 = new GeometryModel3D(), null);
            jacket_hand_l = AddPart(DefaultMaterial40 = new GeometryModel3D(), jacket_hand_l_Matrix = new MatrixTransform3D());
            jacket_hand_l0 = AddPart(DefaultMaterial41 = new GeometryModel3D(), jacket_hand_l0_Matrix = new MatrixTransform3D());
            jacket_hand_r = AddPart(DefaultMaterial42 = new GeometryModel3D(), jacket_hand_r_Matrix = new MatrixTransform3D());
            jacket_hand_r0 = AddPart(DefaultMaterial43 = new GeometryModel3D(), jacket_hand_r0_Matrix = new MatrixTransform3D());
            jacket_finger_l = AddPart(DefaultMaterial44 = new GeometryModel3D(), jacket_finger_l_Matrix = new MatrixTransform3D());
            jacket_finger_r = AddPart(DefaultMaterial45 = new GeometryModel3D(), jacket_finger_r_Matrix = new MatrixTransform3D());
            stero_ankel_l = AddPart(DefaultMaterial46 = new GeometryModel3D(), stero_ankel_l_Matrix = new MatrixTransform3D());
            stero_ankel_r = AddPart(DefaultMaterial47 = new GeometryModel3D(), stero_ankel_r_Matrix = new MatrixTransform3D());
            stero_arm_l = AddPart(DefaultMaterial48 = new GeometryModel3D(), stero_arm_l_Matrix = new MatrixTransform3D());
            stero_arm_r = AddPart(DefaultMaterial49 = new GeometryModel3D(), stero_arm_r_Matrix = new MatrixTransform3D());
            stero_foot_l = AddPart(DefaultMaterial50 = new GeometryModel3D(), stero_foot_l_Matrix = new MatrixTransform3D());
            stero_foot_r = AddPart(DefaultMaterial51 = new GeometryModel3D(), stero_foot_r_Matrix = new MatrixTransform3D());
            stero_hand_l = AddPart(DefaultMaterial52 = new GeometryModel3D(), stero_hand_l_Matrix = new MatrixTransform3D());
            stero_hand_r = AddPart(DefaultMaterial53 = new GeometryModel3D(), stero_hand_r_Matrix = new MatrixTransform3D());
            stero_leg_l = AddPart(DefaultMaterial54 = new GeometryModel3D(), stero_leg_l_Matrix = new MatrixTransform3D());
            stero_leg_r = AddPart(DefaultMaterial55 = new GeometryModel3D(), stero_leg_r_Matrix = new MatrixTransform3D());
            stero_shoulder_l = AddPart(DefaultMaterial56 = new GeometryModel3D(), stero_shoulder_l_Matrix = new MatrixTransform3D());
            stero_shoulder_r = AddPart(DefaultMaterial57 = new GeometryModel3D(), stero_shoulder_r_Matrix = new MatrixTransform3D());
            stero_thigh_l = AddPart(DefaultMaterial58 = new GeometryModel3D(), stero_thigh_l_Matrix = new MatrixTransform3D());
            stero_thigh_r = AddPart(DefaultMaterial59 = new GeometryModel3D(), stero_thigh_r_Matrix = new MatrixTransform3D());
            stero_wheel_l = AddPart(DefaultMaterial60 = new GeometryModel3D(), stero_wheel_l_Matrix = new MatrixTransform3D());
            stero_wheel_r = AddPart(DefaultMaterial61 = new GeometryModel3D(), stero_wheel_r_Matrix = new MatrixTransform3D());
            head0 = AddPart(DefaultMaterial62 = new GeometryModel3D(), null);
            head1 = AddPart(DefaultMaterial63 = new GeometryModel3D(), null);
            head2 = AddPart(DefaultMaterial64 = new GeometryModel3D(), null);
            jacket_back = AddPart(DefaultMaterial65 = new GeometryModel3D(), null);
            jacket_back_1 = AddPart(DefaultMaterial66 = new GeometryModel3D(), null);
            jacket_back_2 = AddPart(DefaultMaterial67 = new GeometryModel3D(), null);
            jacket_back_3 = AddPart(DefaultMaterial68 = new GeometryModel3D(), null);
            jacket_breast_0 = AddPart(DefaultMaterial69 = new GeometryModel3D(), jacket_breast_0_Matrix = new MatrixTransform3D());
            jacket_breast_1 = AddPart(DefaultMaterial70 = new GeometryModel3D(), jacket_breast_1_Matrix = new MatrixTransform3D());
            jacket_breast_2 = AddPart(DefaultMaterial71 = new GeometryModel3D(), jacket_breast_2_Matrix = new MatrixTransform3D());
            jacket_foot_l0 = AddPart(DefaultMaterial72 = new GeometryModel3D(), jacket_foot_l0_Matrix = new MatrixTransform3D());
            jacket_foot_l1 = AddPart(DefaultMaterial73 = new GeometryModel3D(), jacket_foot_l1_Matrix = new MatrixTransform3D());
            jacket_foot_r0 = AddPart(DefaultMaterial74 = new GeometryModel3D(), jacket_foot_r0_Matrix = new MatrixTransform3D());
            jacket_foot_r1 = AddPart(DefaultMaterial75 = new GeometryModel3D(), jacket_foot_r1_Matrix = new MatrixTransform3D());
            jacket_leg_l0 = AddPart(DefaultMaterial76 = new GeometryModel3D(), jacket_leg_l0_Matrix = new MatrixTransform3D());
            jacket_leg_l1 = AddPart(DefaultMaterial77 = new GeometryModel3D(), jacket_leg_l1_Matrix = new MatrixTransform3D());
            jacket_leg_r0 = AddPart(DefaultMaterial78 = new GeometryModel3D(), jacket_leg_r0_Matrix = new MatrixTransform3D());
            jacket_leg_r1 = AddPart(DefaultMaterial79 = new GeometryModel3D(), jacket_leg_r1_Matrix = new MatrixTransform3D());
            window_back = AddPart(DefaultMaterial80 = new GeometryModel3D(), null);
            tire0 = AddPart(DefaultMaterial81 = new GeometryModel3D(), tire0_Matrix = new MatrixTransform3D());
            tire1 = AddPart(DefaultMaterial82 = new GeometryModel3D(), tire1_Matrix = new MatrixTransform3D());
            tire2 = AddPart(DefaultMaterial83 = new GeometryModel3D(), tire2_Matrix = new MatrixTransform3D());
            tire3 = AddPart(DefaultMaterial84 = new GeometryModel3D(), tire3_Matrix = new MatrixTransform3D());

            var resetCameraButton = new Button { HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top };
            resetCameraButton.Click += ResetCamera_Click;
            viewGrid.Children.Add(resetCameraButton);

            var panel = new StackPanel();
            Grid.SetColumn(panel, 1);
            LayoutRoot.Children.Add(panel);

            TitleText = new TextBlock();
            panel.Children.Add(TitleText);

            LeftThighSlider = AddSliderRow(panel, LeftThigh_TextBlock = new TextBlock(), Num_Label_LeftThigh = new TextBlock(), LeftThighRoatated);
            LeftLegSlider = AddSliderRow(panel, LeftLeg_TextBlock = new TextBlock(), Num_Label_LeftLeg = new TextBlock(), LeftLegRoatated);
            LeftAnkleSlider = AddSliderRow(panel, LeftAnkel_TextBlock = new TextBlock(), Num_Label_LeftAnkel = new TextBlock(), LeftAnkleRoatated);
            RightThighSlider = AddSliderRow(panel, RightThigh_TextBlock = new TextBlock(), Num_Label_RightThigh = new TextBlock(), RightThighRoatated);
            RightLegSlider = AddSliderRow(panel, RightLeg_TextBlock = new TextBlock(), Num_Label_RightLeg = new TextBlock(), RightLegRoatated);
            RightAnkleSlider = AddSliderRow(panel, RightAnkel_TextBlock = new TextBlock(), Num_Label_RightAnkel = new TextBlock(), RightAnkleRoatated);
            LeftArmSlider = AddSliderRow(panel, LeftShoulder_TextBlock = new TextBlock(), Num_Label_LeftShoulder = new TextBlock(), LeftArmRotated);
            RightArmSlider = AddSliderRow(panel, RightShoulder_TextBlock = new TextBlock(), Num_Label_RightShoulder = new TextBlock(), RightArmRotated);
            LeftBottomSlider = AddSliderRow(panel, LeftBottom_TextBlock = new TextBlock(), Num_Label_LeftButtom = new TextBlock(), LeftBottomRoatated);
            LeftFootSlider = AddSliderRow(panel, LeftFoot_TextBlock = new TextBlock(), Num_Label_LeftFoot = new TextBlock(), LeftFootRoatated);
            RightBottomSlider = AddSliderRow(panel, RightBottom_TextBlock = new TextBlock(), Num_Label_RightButtom = new TextBlock(), RightBottomRoatated);
            RightFootSlider = AddSliderRow(panel, RightFoot_TextBlock = new TextBlock(), Num_Label_RightFoot = new TextBlock(), RightFootRoatated);
            BackArmLeftSlider = AddSliderRow(panel, LeftUpperArm_TextBlock = new TextBlock(), Num_Label_LeftUpperArm = new TextBlock(), LeftBackArmRoatated);
            LeftHandSlider = AddSliderRow(panel, LeftHand_TextBlock = new TextBlock(), Num_Label_LeftHand = new TextBlock(), LeftHandRoatated);
            BackArmRightSlider = AddSliderRow(panel, RightUpperArm_TextBlock = new TextBlock(), Num_Label_RightUpperArm = new TextBlock(), RightBackArmRoatated);
            RightHandSlider = AddSliderRow(panel, RightHand_TextBlock = new TextBlock(), Num_Label_RightHand = new TextBlock(), RightHandRoatated);
            HeadSlider = AddSliderRow(panel, Head_TextBlock = new TextBlock(), Num_Label_Head = new TextBlock(), HeadRoatated);
            Extra_Adaptor_Slider17 = AddSliderRow(panel, Extra_Adaptor17 = new TextBlock(), Num_Label_Extra_Adaptor17 = new TextBlock(), Extra_Adaptor_Slider17_ValueChanged);
            Extra_Adaptor_Slider18 = AddSliderRow(panel, Extra_Adaptor18 = new TextBlock(), Num_Label_Extra_Adaptor18 = new TextBlock(), Extra_Adaptor_Slider18_ValueChanged);
            Extra_Adaptor_Slider19 = AddSliderRow(panel, Extra_Adaptor19 = new TextBlock(), Num_Label_Extra_Adaptor19 = new TextBlock(), Extra_Adaptor_Slider19_ValueChanged);
            Extra_Adaptor_Slider20 = AddSliderRow(panel, Extra_Adaptor20 = new TextBlock(), Num_Label_Extra_Adaptor20 = new TextBlock(), Extra_Adaptor_Slider20_ValueChanged);
            Extra_Adaptor_Slider19.Minimum = Extra_Adaptor_Slider20.Minimum = -100;
            Extra_Adaptor_Slider19.Maximum = Extra_Adaptor_Slider20.Maximum = 100;
            Extra_Adaptor_Slider21 = AddSliderRow(panel, Extra_Adaptor21 = new TextBlock(), Num_Label_Extra_Adaptor21 = new TextBlock(), Extra_Adaptor_Slider21_ValueChanged);
            Extra_Adaptor_Slider22 = AddSliderRow(panel, Extra_Adaptor22 = new TextBlock(), Num_Label_Extra_Adaptor22 = new TextBlock(), Extra_Adaptor_Slider22_ValueChanged);
            Extra_Adaptor_Slider23 = AddSliderRow(panel, Extra_Adaptor23 = new TextBlock(), Num_Label_Extra_Adaptor23 = new TextBlock(), Extra_Adaptor_Slider23_ValueChanged);

            var buttonPanel = new StackPanel { Orientation = Orientation.Horizontal };
            var cancelButton = new Button();
            cancelButton.Click += Cancel_Clicked;
            buttonPanel.Children.Add(cancelButton);
            var agreedButton = new Button();
            agreedButton.Click += Agreed_Clicked;
            buttonPanel.Children.Add(agreedButton);
            panel.Children.Add(buttonPanel);

            Content = LayoutRoot;
        }

        /// <summary>
        /// Builds one part: gives the model a mesh and its own white DiffuseMaterial, wraps it in a
        /// ModelVisual3D, attaches the transform if one is given, adds it under
        /// RootGeometryContainer and returns it.
        /// </summary>
        private ModelVisual3D AddPart(GeometryModel3D content, MatrixTransform3D transform)
        {
            // The mesh is a single triangle with corners (0,0,0), (1,0,0) and (0,1,0) and indices
            // 0, 1, 2, so each model has non-empty geometry.
            content.Geometry = new MeshGeometry3D { Positions = new Point3DCollection { new Point3D(0, 0, 0), new Point3D(1, 0, 0), new Point3D(0, 1, 0) }, TriangleIndices = new Int32Collection { 0, 1, 2 } };
            // Each part gets a new material, so when Select_Organ changes one part's Brush, no
            // other part changes colour. White is the starting colour.
            content.Material = new DiffuseMaterial(Brushes.White);
            var part = new ModelVisual3D { Content = content };
            // With a null transform, the part keeps the identity transform.
            if (transform != null)
            {
                part.Transform = transform;
            }
            // Parts are added in call order, so a part's child index follows the DefaultMaterial
            // numbering: neck is at 0 and tire3 at 84.
            RootGeometryContainer.Children.Add(part);
            return part;
        }

        /// <summary>
        /// Builds one row with the caption docked left, the value label docked right and the slider
        /// filling the space between. It returns the slider so the caller can store it and change
        /// its range.
        /// </summary>
        private ScrollBar AddSliderRow(Panel panel, TextBlock caption, TextBlock valueLabel, RoutedPropertyChangedEventHandler<double> handler)
        {
            var row = new DockPanel();
            // Dock is an attached property, so setting it before the controls join the DockPanel
            // still takes effect once they are added.
            DockPanel.SetDock(caption, Dock.Left);
            DockPanel.SetDock(valueLabel, Dock.Right);
            // Value starts at 0, inside 0..250. When sliders 19 and 20 later move to -100..100, 0
            // is still inside the range, so Value is not coerced.
            var slider = new ScrollBar { Orientation = Orientation.Horizontal, Minimum = 0, Maximum = 250 };
            // The handler is attached after the range is set, and Value stays at 0, so the handler
            // does not run while the window is being built.
            slider.ValueChanged += handler;
            row.Children.Add(caption);
            row.Children.Add(valueLabel);
            // The slider is added last because a DockPanel gives its last child the space left
            // over (LastChildFill defaults to true).
            row.Children.Add(slider);
            // Rows stack top to bottom in the order InitializeComponent creates them.
            panel.Children.Add(row);
            return slider;
        }
    }
}
