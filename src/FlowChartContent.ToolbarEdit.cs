/*
 * Three toolbar click handlers that share this partial class's fields. One builds a loop block,
 * wires it to the same mouse handlers the flow chart already uses, gives it its own context menu
 * and places it at the centre of the visible area. One turns on connector mode and cancels any
 * pending loop connection, so only one connection mode stays armed. One clears the canvas and puts
 * every piece of editing state back to its starting value.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;

namespace WPFRobotX
{
    public partial class FlowChartContent
    {
        private void AddLoopImg_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            LoopItemVerLabView lil = new LoopItemVerLabView();
            // Enter and leave reuse the handlers written for action rectangles, so hover behaviour
            // matches across block types.
            lil.MouseLeftButtonDown += new MouseButtonEventHandler(LIVLV_MouseLeftButtonDown);
            lil.MouseEnter += new MouseEventHandler(ActionRectangleContainer_MouseEnter);
            lil.MouseLeave += new MouseEventHandler(ActionRectangleContainer_MouseLeave);
            lil.PreviewMouseDown += new MouseButtonEventHandler(LIVLV_PreviewMouseDown);
            lil.MouseLeftButtonUp += new MouseButtonEventHandler(LIVLV_MouseLeftButtonUp);

            // Each block gets a fresh menu. The order of the Items.Add calls below sets the
            // on-screen order, with separators grouping loop count, connect, delete and clear, and
            // copy.
            ContextMenu cm = new ContextMenu();
            cm.Opacity = 0.8;
            MenuItem menuItem_Loop = new MenuItem();
            menuItem_Loop.Header = "设置循环次数";
            menuItem_Loop.Click += new RoutedEventHandler(Edit_Menu_Loop_Click);
            Separator se = new Separator();
            MenuItem menuItem_Loop_Connect = new MenuItem();
            menuItem_Loop_Connect.Header = "连接模块";
            menuItem_Loop_Connect.Click += new RoutedEventHandler(Menu_ConnetPos_Click);
            Separator se2 = new Separator();
            MenuItem menuItem_Loop_Delete = new MenuItem();
            menuItem_Loop_Delete.Header = "删除模块";
            menuItem_Loop_Delete.Click += new RoutedEventHandler(Menu_LoopDelete_Click);
            MenuItem menuItem_Loop_Connector_Clear = new MenuItem();
            menuItem_Loop_Connector_Clear.Header = "清除连接";
            menuItem_Loop_Connector_Clear.Click += new RoutedEventHandler(Menu_LoopConnectorClear_Click);
            MenuItem menuItem_Loop_Copy = new MenuItem();
            menuItem_Loop_Copy.Header = "复制";
            menuItem_Loop_Copy.Click += new RoutedEventHandler(Loop_Copy_Click);
            Separator se1 = new Separator();
            cm.Items.Add(menuItem_Loop);
            cm.Items.Add(se);
            cm.Items.Add(menuItem_Loop_Connect);
            cm.Items.Add(se2);
            cm.Items.Add(menuItem_Loop_Delete);
            cm.Items.Add(menuItem_Loop_Connector_Clear);
            cm.Items.Add(se1);
            cm.Items.Add(menuItem_Loop_Copy);
            lil.ContextMenu = cm;

            // The block joins the workspace before it is positioned. Its InkCanvas attached Left
            // and Top values are set afterwards, in workspace coordinates.
            WorkSpace.Children.Add(lil);
            // 让子元素出现在视窗中央
            // 首先将小地图的缩放比例计入
            double top = Canvas.GetTop(this.Dragger) * this.WorkSpace.ActualHeight / this.MiniMap.ActualHeight + this.WorkspaceViewer.ActualHeight / 2 - 120;
            // The Dragger offset inside the minimap is scaled up by the workspace-to-minimap size
            // ratio to get the viewport origin, then half the viewer size is added. For example,
            // with a left of 50, a workspace 4000 wide, a minimap 200 wide and a viewer 800 wide,
            // left = 50*20 + 400 - 100 = 1300. The 100 and 120 offsets pull the block up and left
            // of the exact centre.
            double left = Canvas.GetLeft(this.Dragger) * this.WorkSpace.ActualWidth / this.MiniMap.ActualWidth + this.WorkspaceViewer.ActualWidth / 2 - 100;
            InkCanvas.SetLeft(lil, left);
            InkCanvas.SetTop(lil, top);
        }
        /// <summary>
        /// Setting _toConnetct arms ordinary connecting. If loop connecting was armed, it is
        /// switched off, and any half-made loop link loses its Last_Loop_Stroke reference.
        /// </summary>
        private void AddConnectorImg_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _toConnetct = true;
            if (this._toLoopConnect == true)
            {
                this._toLoopConnect = false;
                if (this._isLoopConnecting == true)
                {
                    this._isLoopConnecting = false;
                    Last_Loop_Stroke = null;
                }
            }
        }
        private void NewFileImg_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Visual children and ink strokes are cleared first. After that, the bookkeeping
            // dictionaries are replaced with new empty ones, so no key from the old program
            // survives.
            WorkSpace.Children.Clear();
            WorkSpace.Strokes.Clear();
            Works = new SortedDictionary<int, UIElement[]>();
            Works_Strokes = new SortedDictionary<int, Stroke[]>();
            Start_AR = new SortedDictionary<int, ActionRectangle>();
            // Block numbering restarts at 1, which matches the "1" written back into NumberNow and
            // JumpToNumber at the end.
            Last_Button_Num = 1;
            _isDown = false;
            _isDoubleClick = false;
            _isOverItem = false;
            _isDragging = false;
            _isLoopConnecting = false;
            _toLoopConnect = false;
            _isdropping = false;
            _isdragout = false;
            // Data and Current_Positions are reallocated at fixed sizes of 100 and 24, so every
            // slot reads 0 again.
            Data = new double[100];
            Current_Positions = new double[24];
            _startPoint = new Point();
            ItemNumber = 00;
            ItemMoveType = 00;
            LoopNumber = 00;
            // These fields get fresh empty objects rather than null, unlike the stroke and target
            // fields further down, which are set to null.
            _Item_Connected_From = new Connector();
            _Item_Connected_To = new Connector();
            _LoopItem_Connector = new Connector();
            MoveTarget = new object();
            Current_LoopItem = new LoopItemVerLabView();
            Current_PosItem = new ActionRectangle();
            ItemConnectionNumber = 00;
            ConnectorCollection = new Collection<Connector>();
            Rectangle_LoopConnector_Collection = new Collection<Connector>();
            Last_Rectangle_LoopStroks = new StrokeCollection();
            StartPoint = new Point(0, 0);
            EndPoint = new Point(0, 0);
            Is_Connecting = false;
            _toConnetct = false;
            ConnectType = 0;
            Line_Start = new StylusPoint(0, 0);
            Line_End = new StylusPoint(0, 0);
            Cursor1_Start = new StylusPoint(0, 0);
            Cursor1_End = new StylusPoint(0, 0);
            Cursor2_Start = new StylusPoint(0, 0);
            Cursor2_End = new StylusPoint(0, 0);
            Lines = new StylusPointCollection();
            _Strokes = new StrokeCollection();
            LastStroke = null;
            Last_Up_Stroke = null;
            Last_Down_Stroke = null;
            Last_Loop_Stroke = null;
            ConnectTarget = null;
            CurrentLoopItem = new LoopItemVerLabView();
            Multi_Choose_Point1 = new Point(0, 0);
            Multi_Choose_Point2 = new Point(0, 0);
            Multi_Choose_Start_Point = new Point(0, 0);
            // Multi_Chose_Collection is emptied in place rather than replaced, so any other holder
            // of that collection sees it empty too.
            this.Multi_Chose_Collection.Clear();
            this.Is_Multi_Chosed = false;
            this.Is_Multi_Chosen = false;
            this.Is_Multi_Chosen_Start = false;
            NumberContainer.Children.Clear();
            NumberNow.Text = "1";
            JumpToNumber.Text = "1";
        }
    }
}
