/*
 * Holds the state of one block in a flow chart as public fields that other code reads and sets:
 * its number, connection flags, 25 servo positions, speed as a percentage, delay, loop membership
 * and music settings. Both constructors build the XAML and clear the two connection flags.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using static WPFRobotX.FlowChartContent;
using System.Collections.ObjectModel;

namespace WPFRobotX
{
    /// <summary>
    /// ActionRectangle UserControl: 基本操作单元
    /// </summary>
    public partial class ActionRectangle : UserControl
    {
        #region Member Properties
        //在流程图中的编号
        public int Item_Number = 0;   
        //是否连接到其他矩形
        public bool Item_be_Connected;
        //是否已经与其他矩形连接
        public bool Item_Connected;
        //是否为循环子程序起始或结束的特殊位置Block
        public bool Is_Special_Item = false;
        //是否是语句块起始Block
        public bool Is_Start_Item = false;
        //循环子程序的起始及结束位置
        public System.Collections.ObjectModel.Collection<Connector> _Loop_Connector = new System.Collections.ObjectModel.Collection<Connector>();       
        //舵机位置数组
        public double[] Position = new double[25];       //用来存储robot舵机的位置信息
        //移动速度，0是不移动，百分比
        public int Item_Speed = 0;        
        //延迟时间
        public int Item_Delay = 0;        
        //从属标记
        public int Item_Belonged = -1;
        public bool Is_In_Loop = false;
        //Item的连接点
        public Connector _connect_from;
        public Connector _connect_to;
        //设置完毕标记
        public bool _Is_Seted = false;
        //是否为循环子程序的结束Item
        public bool _Is_Loop_End;
        //音乐状态
        public int Item_Music_State = 3;
        //音乐编号
        public int Item_Music_Number = 1028;
        #endregion

        #region Methods…
        /// <summary>
        /// Leaves Item_Number at 0, so the caller must set it when the block needs a number.
        /// </summary>
        public ActionRectangle()
        {
            InitializeComponent();
            Item_be_Connected = false;
            Item_Connected = false;
        }
        /// <summary>
        /// Only this overload clears _Is_Loop_End explicitly; in the parameterless one the bool
        /// keeps its default of false, so both start the same.
        /// </summary>
        public ActionRectangle( int Number )
        {
            InitializeComponent();
            Item_Number = Number;
            Item_be_Connected = false;
            Item_Connected = false;
            _Is_Loop_End = false;
        }
        #endregion
    }
}
