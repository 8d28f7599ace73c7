/*
 * Flow chart block for a loop: it holds connection flags, three connectors, a loop count shown in
 * LoopNumberTextBlock, and slots for action blocks inside the loop. The count starts at 2 and
 * changes only through the edit button, which opens LoopEditWindow modally and copies its count
 * back unless that dialog was canceled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using System.IO.Ports;

namespace WPFRobotX
{
    public partial class LoopItemVerLabView : UserControl
    {
        public bool Item_Be_Connected = false;
        public bool Item_Connected = false;
        public bool Loop_Seted = false;
        public int Loop_Number = 0;//设置循环的次数
        public int Item_Number = 0;//当前的指令块
        public FlowChartContent.Connector _connect_from = new FlowChartContent.Connector();
        public FlowChartContent.Connector _connect_to = new FlowChartContent.Connector();
        /// <summary>
        /// Fixed capacity of 100 action blocks, with every slot null until filled.
        /// </summary>
        public ActionRectangle[] PosesinLoop = new ActionRectangle[100];//存储循环中的动作指令块
        public FlowChartContent.Connector _Loop_Connector = new FlowChartContent.Connector();
        public int Item_Content = 0;
        public LoopItemVerLabView()
        {
            this.InitializeComponent();
            Loop_Number = 2;
            LoopNumberTextBlock.Text = "2";

        }
        public LoopItemVerLabView(int Number)//构造函数
        {
            this.InitializeComponent();
            Item_Number = Number;//设置序号，方便后续的编程指令转换直接读索引即可
            Item_Connected = false;
            Item_Be_Connected = false;
            Loop_Seted = false;
            Loop_Number = 2;
            LoopNumberTextBlock.Text = "2";
            
        }
        private void LoopEdit_Click_Event(object sender, RoutedEventArgs e)
        {
            LoopEditWindow NewPosWindow = new LoopEditWindow(Loop_Number);
            // ShowDialog blocks until the dialog closes, so its fields are final when read below.
            NewPosWindow.ShowDialog();
            if (!NewPosWindow.Is_Canceled)
            {
                this.Loop_Number = NewPosWindow.Loop_Number;
                LoopNumberTextBlock.Text = Loop_Number.ToString();
            }
        }
    }
}
