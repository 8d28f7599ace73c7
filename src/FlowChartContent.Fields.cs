/*
 * Declares the flow-chart editor window's shared state: per-page stores of blocks, connector
 * strokes and start blocks keyed by page number, flags that track dragging, connecting,
 * multi-selection and menus, servo position arrays, the serial port, and the geometry constants
 * used to place blocks and arrows. The handlers in the other partial files read and write these
 * fields. A drag or a connect spans several handler calls that pass state to each other only
 * through them. The constructor builds the XAML content and then starts collect on a new thread.
 */
#region 引用区

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Shapes;
using System.IO.Ports;

#endregion

namespace WPFRobotX
{
    /// <summary>
    /// FlowChartContent.xaml 的交互逻辑: 构造函数与字段
    /// </summary>
    public partial class FlowChartContent : Window
    {
        #region 参数

        //每一页的动作模块与连接线
        private SortedDictionary<int, UIElement[]> Works = new SortedDictionary<int, UIElement[]>();
        /// <summary>
        /// Keyed like Works by page number, holding the connector strokes of that page.
        /// </summary>
        private SortedDictionary<int, Stroke[]> Works_Strokes = new SortedDictionary<int, Stroke[]>();
        //每一页的开始模块
        private SortedDictionary<int, ActionRectangle> Start_AR = new SortedDictionary<int, ActionRectangle>();

        //当前页的编号
        private int Last_Button_Num = 1;
        //1--graph编辑模式
        private int Mode_Code = 1;

        //拖动与连接的状态
        private bool _isDown = false;
        /// <summary>
        /// Set by a double-click on a block inside a loop; InLoopRect_MouseLeftButtonDown sees it,
        /// skips starting a drag-out and clears it.
        /// </summary>
        private bool _isDoubleClick = false;
        private bool _isOverItem = false;
        private bool _isDragging = false;
        private bool _isLoopConnecting = false;
        private bool _toLoopConnect = false;
        /// <summary>
        /// Set once a block has been dropped into a loop container, so leaving the container with
        /// the button still held pulls the last stacked block back out.
        /// </summary>
        private bool _isdropping = false;
        /// <summary>
        /// Set from pressing a block inside a loop until release; leaving the loop container in
        /// this state turns that block back into a free block.
        /// </summary>
        private bool _isdragout = false;
        private bool Is_Connecting = false;
        private bool _toConnetct = false;
        private bool Is_Dragging_Map = false;
        private bool Is_LeftMenu_Open = false;
        private bool Is_TopMenu_Open = false;

        //多选
        private bool Is_Multi_Chosed = false;
        private bool Is_Multi_Chosen = false;
        private bool Is_Multi_Chosen_Start = false;
        private Collection<UIElement> Multi_Chose_Collection = new Collection<UIElement>();
        private Point Multi_Choose_Point1 = new Point(0, 0);
        private Point Multi_Choose_Point2 = new Point(0, 0);
        private Point Multi_Choose_Start_Point = new Point(0, 0);
        private Rectangle Choose_Rec = new Rectangle();

        //舵机位置
        private double[] Current_Positions = new double[24];
        private double[] Proof_Positions = new double[24];
        private double[] Proof_JeepPositions = new double[24];

        //串口
        private SerialPort _serialPort = new SerialPort();

        //计数
        private int ItemNumber = 0;
        /// <summary>
        /// 0 when nothing is dragged and 1 when MoveTarget is an ActionRectangle, the only kind the
        /// loop containers accept.
        /// </summary>
        private int ItemMoveType = 0;
        private int LoopNumber = 0;
        private int ItemConnectionNumber = 0;
        private int ConnectType = 0;
        private int CopyType = 0;

        //当前操作的对象
        private Point _startPoint = new Point();
        private object MoveTarget;
        private object ConnectTarget;
        private object Copy_Target;
        private ActionRectangle Current_PosItem;
        private LoopItemVerLabView Current_LoopItem;
        private LoopItemVerLabView CurrentLoopItem;

        //连接
        private Connector _Item_Connected_From = new Connector();
        private Connector _Item_Connected_To = new Connector();
        private Connector _LoopItem_Connector = new Connector();
        private Collection<Connector> ConnectorCollection = new Collection<Connector>();
        private Collection<Connector> Rectangle_LoopConnector_Collection = new Collection<Connector>();

        //连接线的吸附点与箭头
        private Point StartPoint = new Point(0, 0);
        private Point EndPoint = new Point(0, 0);
        private StylusPoint Line_Start = new StylusPoint(0, 0);
        private StylusPoint Line_End = new StylusPoint(0, 0);
        private StylusPoint Cursor1_Start = new StylusPoint(0, 0);
        private StylusPoint Cursor1_End = new StylusPoint(0, 0);
        private StylusPoint Cursor2_Start = new StylusPoint(0, 0);
        private StylusPoint Cursor2_End = new StylusPoint(0, 0);
        private StylusPointCollection Lines = new StylusPointCollection();
        private StrokeCollection _Strokes = new StrokeCollection();
        private StrokeCollection Last_Rectangle_LoopStroks = new StrokeCollection();
        private Stroke LastStroke;
        private Stroke Last_Up_Stroke;
        private Stroke Last_Down_Stroke;
        private Stroke Last_Loop_Stroke;

        //模块的尺寸: 动作模块 96x54, 循环模块高 200, 连接线宽 4, 上下模块相距 81 (54 + 27 的箭头)
        private const double _Item_Width = 96;
        private const double _Beat_Height = 54;
        private const double _Note_Stick_Height = 54;
        private const double _Note_Stick_With = 4;
        private const double _Loop_Stick_Height = 200;
        private const double DistanceY = 81;
        //箭头: 长 6, 半宽 3
        private const double _Bottom_Length = 6;
        private const double _Cursor_Up = 3;
        private const double _Cursor_Down = 3;
        private const double _Cursor_Up_Down_H_Bias = 3;
        private const double _Cursor_Up_Down_W_Bias = 6;

        #endregion

        #region 构造函数

        public FlowChartContent()
        {
            // This runs before the thread starts, so the named XAML elements exist; the new thread
            // is a foreground thread, so it keeps the process alive until collect returns.
            InitializeComponent();

            //定时回收内存, 关闭窗口时清除 isWorking 结束
            new Thread(collect).Start();
        }

        #endregion
    }
}
