/*
 * Moves blocks into and out of loop blocks, previews or edits blocks held in a loop, and clears
 * connections. Dragging a free ActionRectangle onto a loop's container replaces it with a copy
 * stacked at 64-pixel steps and recorded in the loop's PosesinLoop array. Leaving the container
 * while still pressed removes a stacked block and re-creates it as a free WorkSpace block with the
 * full menu and drag handlers. The drag is carried across handlers by shared fields: MoveTarget,
 * ItemMoveType, _isDragging, _isdropping and _isdragout. Clearing connections removes the
 * connector stroke and resets the Connector and flags at both ends, either for one item or for
 * every multi-selected element.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Xml.Linq;
using System.Windows.Resources;
using System.IO.Ports;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using Microsoft.Win32;
namespace WPFRobotX
{
    public partial class FlowChartContent : Window
    {
        /// <summary>
        /// Removes the connections of Current_LoopItem, or of every multi-selected element. For
        /// each direction the stroke is removed from WorkSpace.Strokes first, and then
        /// ConnectionType picks the cast for the other end. In the single-item branch, both ends
        /// are reset only within the matched case.
        /// </summary>
        private void Menu_LoopConnectorClear_Click(object sender, RoutedEventArgs e)
        {
            if (!Is_Multi_Chosed)
            {
                // Only the connector's ConnectionType says which class the child is; each case
                // casts to that class and gives both ends a fresh Connector.
                if (Current_LoopItem.Item_Connected) //该项连接到下一项的情况
                {
                    var _connector = Current_LoopItem._connect_to;
                    WorkSpace.Strokes.Remove(_connector.ConnectorStroke);
                    switch (_connector.ConnectionType)
                    {
                        case 4:   //连接到动作模块
                            var ChildItem = _connector.Child as ActionRectangle;
                            ChildItem._connect_from = new Connector();
                            ChildItem.Item_be_Connected = false;
                            Current_LoopItem._connect_to = new Connector();
                            Current_LoopItem.Item_Connected = false;
                            break;
                        case 3:   //连接到连加模块
                            var ChildItem1 = _connector.Child as LoopItemVerLabView;
                            ChildItem1._connect_from = new Connector();
                            ChildItem1.Item_Be_Connected = false;
                            Current_LoopItem._connect_to = new Connector();
                            Current_LoopItem.Item_Connected = false;
                            break;
                        default:
                            break;
                    }
                }
                // Incoming side of a loop block: type 2 has an ActionRectangle parent and type 3 a
                // loop-block parent.
                if (Current_LoopItem.Item_Be_Connected)  //该项被其他项项连接的情况，
                {
                    var _connector = Current_LoopItem._connect_from;
                    WorkSpace.Strokes.Remove(_connector.ConnectorStroke);
                    switch (_connector.ConnectionType)
                    {
                        case 2: //连接到点动模块
                            var ParentItem = _connector.Parent as ActionRectangle; ;
                            ParentItem._connect_to = new Connector();
                            ParentItem.Item_Connected = false;
                            Current_LoopItem._connect_from = new Connector();
                            Current_LoopItem.Item_Be_Connected = false;
                            break;
                        case 3: //连接到连加模块
                            var ParentItem1 = _connector.Parent as LoopItemVerLabView;
                            ParentItem1._connect_to = new Connector();
                            ParentItem1.Item_Connected = false;
                            Current_LoopItem._connect_from = new Connector();
                            Current_LoopItem.Item_Be_Connected = false;
                            break;
                    }
                }
            }
            else
            {
                // Each pass handles the first element and then removes it, so the loop ends once
                // the collection is empty; the selection highlight of every element is cleared on
                // the way.
                while (Multi_Chose_Collection.Count != 0)
                {
                    UIElement item = Multi_Chose_Collection[0];
                    ActionRectangle item1 = item as ActionRectangle;
                    LoopItemVerLabView item2;
                    if (item1 != null)
                    {
                       // An ActionRectangle uses different codes from a loop block: outgoing 1 is
                       // an action child and 2 a loop child; incoming 1 is an action parent and 4
                       // a loop parent.
                       item1.BorderRectangle.Fill = Brushes.Transparent;
                       if (item1.Item_Connected) //该项连接到下一项的情况
                       {
                           var _connector = item1._connect_to;
                           WorkSpace.Strokes.Remove(_connector.ConnectorStroke);
                           switch (_connector.ConnectionType)
                           {
                               case 1:   //连接到动作模块
                                   ActionRectangle ChildItem = _connector.Child as ActionRectangle;
                                   ChildItem._connect_from = new Connector();
                                   ChildItem.Item_be_Connected = false;
                                   item1._connect_to = new Connector();
                                   item1.Item_Connected = false;
                                   break;
                               case 2:   //连接到连加模块
                                   LoopItemVerLabView ChildItem1 = _connector.Child as LoopItemVerLabView;
                                   ChildItem1._connect_from = new Connector();
                                   ChildItem1.Item_Be_Connected = false;
                                   item1._connect_to = new Connector();
                                   item1.Item_Connected = false;
                                   break;
                               default:
                                   break;
                           }
                       }
                       if (item1.Item_be_Connected)  //该项被其他项项连接的情况，
                       {
                           var _connector = item1._connect_from;
                           WorkSpace.Strokes.Remove(_connector.ConnectorStroke);
                           switch (_connector.ConnectionType)
                           {
                               case 1: //连接到动作模块
                                   ActionRectangle ParentItem = _connector.Parent as ActionRectangle;
                                   ParentItem._connect_to = new Connector();
                                   ParentItem.Item_Connected = false;
                                   item1._connect_from = new Connector();
                                   item1.Item_be_Connected = false;
                                   break;
                               case 4: //连接到连加模块
                                   LoopItemVerLabView ParentItem1 = _connector.Parent as LoopItemVerLabView;
                                   ParentItem1._connect_to = new Connector();
                                   ParentItem1.Item_Connected = false;
                                   item1._connect_from = new Connector();
                                   item1.Item_be_Connected = false;
                                   break;
                           }
                       }
                    }
                    else
                    {
                        // Any element that is not an ActionRectangle is handled as a loop block,
                        // with the same type codes as the single-item branch above.
                        item2 = item as LoopItemVerLabView;
                        item2.LayoutRoot.BorderBrush = Brushes.Transparent;
                        if (item2.Item_Connected) //该项连接到下一项的情况
                        {
                            var _connector = item2._connect_to;
                            WorkSpace.Strokes.Remove(_connector.ConnectorStroke);
                            switch (_connector.ConnectionType)
                            {
                                case 4:   //连接到动作模块
                                    ActionRectangle ChildItem = _connector.Child as ActionRectangle;
                                    ChildItem._connect_from = new Connector();
                                    ChildItem.Item_be_Connected = false;
                                    item2._connect_to = new Connector();
                                    item2.Item_Connected = false;
                                    break;
                                case 3:   //连接到连加模块
                                    LoopItemVerLabView ChildItem1 = _connector.Child as LoopItemVerLabView;
                                    ChildItem1._connect_from = new Connector();
                                    ChildItem1.Item_Be_Connected = false;
                                    item2._connect_to = new Connector();
                                    item2.Item_Connected = false;
                                    break;
                            }
                        }
                        if (item2.Item_Be_Connected)  //该项被其他项项连接的情况，
                        {
                            var _connector = item2._connect_from;
                            WorkSpace.Strokes.Remove(_connector.ConnectorStroke);
                            switch (_connector.ConnectionType)
                            {
                                case 2: //连接到动作模块
                                    ActionRectangle ParentItem = _connector.Parent as ActionRectangle;
                                    ParentItem._connect_to = new Connector();
                                    ParentItem.Item_Connected = false;
                                    item2._connect_from = new Connector();
                                    item2.Item_Be_Connected = false;
                                    break;
                                case 3: //连接到连加模块
                                    LoopItemVerLabView ParentItem1 = _connector.Parent as LoopItemVerLabView;
                                    ParentItem1._connect_to = new Connector();
                                    ParentItem1.Item_Connected = false;
                                    item2._connect_from = new Connector();
                                    item2.Item_Be_Connected = false;
                                    break;
                            }
                        }
                    }
                    Multi_Chose_Collection.RemoveAt(0);
                    // Selection is ended and item 4 of the WorkSpace context menu is disabled;
                    // these run on every pass, but only the state after the last pass matters.
                    Is_Multi_Chosed = false;
                    Is_Multi_Chosen = false;
                    MenuItem currentItem2 = this.WorkSpace.ContextMenu.Items[4] as MenuItem;
                    currentItem2.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Clears the connections of Current_PosItem. For its outgoing connector, type 1 means an
        /// ActionRectangle child and 2 a loop block; for its incoming one, 1 means an
        /// ActionRectangle parent and 4 a loop block. The item's own connector and flag are reset
        /// after the switch, so they are cleared whatever the type. With a multi-selection, the
        /// loop handler clears every selected element instead.
        /// </summary>
        private void Clear_Connector_Click(object sender, RoutedEventArgs e)
        {
            if (!Is_Multi_Chosed)
            {
                if (Current_PosItem.Item_Connected) //该项连接到下一项的情况
                {
                    var _connector = Current_PosItem._connect_to;
                    WorkSpace.Strokes.Remove(_connector.ConnectorStroke);
                    switch (_connector.ConnectionType)
                    {
                        case 1:   //连接到动作模块
                            var ChildItem = _connector.Child as ActionRectangle;
                            ChildItem._connect_from = new Connector();
                            ChildItem.Item_be_Connected = false;
                            break;
                        case 2:   //连接到连加模块
                            var ChildItem1 = _connector.Child as LoopItemVerLabView;
                            ChildItem1._connect_from = new Connector();
                            ChildItem1.Item_Be_Connected = false;
                            break;
                    }
                    Current_PosItem._connect_to = new Connector();
                    Current_PosItem.Item_Connected = false;
                }
                if (Current_PosItem.Item_be_Connected)  //该项被其他项项连接的情况，
                {
                    var _connector = Current_PosItem._connect_from;
                    WorkSpace.Strokes.Remove(_connector.ConnectorStroke);
                    switch (_connector.ConnectionType)
                    {
                        case 1: //连接到动作模块
                            var ParentItem = _connector.Parent as ActionRectangle;
                            ParentItem._connect_to = new Connector();
                            ParentItem.Item_Connected = false;
                            break;
                        case 4: //连接到连加模块
                            var ParentItem1 = _connector.Parent as LoopItemVerLabView;
                            ParentItem1._connect_to = new Connector();
                            ParentItem1.Item_Connected = false;
                            break;
                    }
                    Current_PosItem._connect_from = new Connector();
                    Current_PosItem.Item_be_Connected = false;
                }
            }
            else
            {
                //多选时与循环模块的清除连接相同
                Menu_LoopConnectorClear_Click(sender, e);
            }
        }

        /// <summary>
        /// Turns a block inside a loop back into a free WorkSpace block when the mouse leaves the
        /// loop container. Right after a drop (_isdropping with the button held), the last stacked
        /// block is taken out. During a drag-out (_isdragout), the pressed block is taken out and
        /// the ones below it move up. The new free block becomes MoveTarget with ItemMoveType 1 and
        /// _isDragging set, so the WorkSpace drag handlers keep moving it.
        /// </summary>
        private void ActionRectangleContainer_MouseLeave(object sender, MouseEventArgs e) 
        {
            if(!_isdragout)
            {
                if (_isdropping && e.LeftButton == MouseButtonState.Pressed)
                {
                    var item1 = sender as LoopItemVerLabView;
                    // The just-dropped block is the container's last child, because
                    // ActionRectangleContainer_MouseEnter appends it.
                    var item2 = item1.ActionRectangleContainer.Children[item1.ActionRectangleContainer.Children.Count - 1] as ActionRectangle;
                    item1.ActionRectangleContainer.Children.Remove(item2);

                    // A fresh block numbered by ItemNumber replaces the stacked copy, which
                    // carried only in-loop handlers and the edit and delete menu items.
                    var NewRect = new ActionRectangle(ItemNumber);

                    if (item2.Is_Special_Item == true)
                    {
                        NewRect.Is_Special_Item = true;
                        NewRect.Text_Content.Text = "特殊动作";
                    }
                    // Settings and the 24-entry Position array are copied only when the block was
                    // set, so an unset block stays unset.
                    if (item2._Is_Seted == true)
                    {
                        NewRect.Item_Delay = item2.Item_Delay;
                        NewRect.Item_Speed = item2.Item_Speed;
                        NewRect.Item_Music_State = item2.Item_Music_State; 
                        NewRect.Item_Music_Number = item2.Item_Music_Number;
                        item2.Position.CopyTo(NewRect.Position, 0); NewRect._Is_Seted = true;
                    }                 
                    ContextMenu NewRectContextMenu = new ContextMenu();
                    DropShadowEffect dropShadowEffect2 = new DropShadowEffect();
                    NewRectContextMenu.Effect = dropShadowEffect2;
                    NewRectContextMenu.Opacity = 0.8;

                    MenuItem StartMenu = new MenuItem();
                    StartMenu.Header = "设为开始";
                    StartMenu.Click += new RoutedEventHandler(Menu_SetAsStart_Click);

                    Separator StartMenuSeparator = new Separator();

                    MenuItem chooseMenu = new MenuItem();
                    chooseMenu.Header = "编辑动作";
                    chooseMenu.Click += new RoutedEventHandler(EditMenu_Pos_Click);

                    Separator EditMenuSeparator = new Separator();

                    MenuItem connectMenu = new MenuItem();
                    connectMenu.Header = "连接模块";
                    connectMenu.Click += new RoutedEventHandler(Menu_ConnetPos_Click);

                    Separator ConnectMenuSeparator = new Separator();

                    MenuItem deleteMenu = new MenuItem();
                    deleteMenu.Header = "删除模块";
                    deleteMenu.Click += new RoutedEventHandler(Menu_DeletePos_Click);

                    MenuItem deleteConnectMenu = new MenuItem();
                    deleteConnectMenu.Header = "清除连接";
                    deleteConnectMenu.Click += new RoutedEventHandler(Clear_Connector_Click);


                    MenuItem CopyMenu = new MenuItem();
                    CopyMenu.Header = "复制";
                    CopyMenu.Click += new RoutedEventHandler(Menu_Copy_Click);
                    Separator CopyMenuSeparator = new Separator();

                    // Gives the same menu as other free blocks: set as start, edit, connect,
                    // delete, clear connection and copy, with separators between groups.
                    NewRectContextMenu.Items.Add(StartMenu);
                    NewRectContextMenu.Items.Add(StartMenuSeparator);
                    NewRectContextMenu.Items.Add(chooseMenu);
                    NewRectContextMenu.Items.Add(EditMenuSeparator);
                    NewRectContextMenu.Items.Add(connectMenu);
                    NewRectContextMenu.Items.Add(ConnectMenuSeparator);
                    NewRectContextMenu.Items.Add(deleteMenu);
                    NewRectContextMenu.Items.Add(deleteConnectMenu);
                    NewRectContextMenu.Items.Add(CopyMenuSeparator);
                    NewRectContextMenu.Items.Add(CopyMenu);

                    NewRect.ContextMenu = NewRectContextMenu;

                    NewRect.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(this.NewRect_PreviewMouseLeftButtonDown);
                    NewRect.PreviewMouseDown += new MouseButtonEventHandler(this.NewRect_PreviewMouseDown);
                    NewRect.MouseDoubleClick += new MouseButtonEventHandler(this.NewRect_MouseDoubleClick);
                    NewRect.MouseLeftButtonDown += new MouseButtonEventHandler(this.NewRect_MouseLeftButtonDown);
                    NewRect.MouseLeftButtonUp += new MouseButtonEventHandler(this.NewRect_MouseLeftButtonUp);
                    NewRect.MouseEnter += new MouseEventHandler(this.NewRect_MouseEnter);
                    NewRect.MouseLeave += new MouseEventHandler(this.NewRect_MouseLeave);
                    // Inserting at index 0 puts the block first among the WorkSpace children.
                    this.WorkSpace.Children.Insert(0, NewRect);
                    _isdropping = false;
                    _isDragging = true;
                    MoveTarget = NewRect;
                    ItemMoveType = 1;

                    // Item_Content counts stacked blocks, so Item_Content - 1 is the last slot;
                    // that slot is emptied and the container shrinks by one 64-pixel step.
                    item1.PosesinLoop[item1.Item_Content - 1] = null;
                    item1.Item_Content--;
                    item1.ActionRectangleContainer.Height -= 64;
                }
                else if (e.LeftButton == MouseButtonState.Released)
                {
                    _isdropping = false;
                    _isDragging = false;
                    MoveTarget = null;
                    ItemMoveType = 0;
                }
            }
            else
            {
                // In the drag-out case, MoveTarget is the stacked block pressed in
                // InLoopRect_MouseLeftButtonDown.
                var item1 = sender as LoopItemVerLabView;
                var item2 = MoveTarget as ActionRectangle;
                // Blocks after the removed one move up 64 pixels and drop one slot in PosesinLoop.
                // Item_Number is zero-based and the label shows Item_Number + 1, so writing the
                // old Item_Number before decrementing gives the new label. Example: removing
                // number 0 of three, block 2 goes to PosesinLoop[1], shows "2" and becomes number
                // 1.
                foreach (var item in item1.ActionRectangleContainer.Children)
                {
                    var item3 = item as ActionRectangle;
                    if (item3.Item_Number > item2.Item_Number)
                    {
                        InkCanvas.SetTop(item3, InkCanvas.GetTop(item3) - 64);
                        item1.PosesinLoop[item3.Item_Number - 1] = item3;
                        item3.Text_Content.Text = item3.Item_Number.ToString();
                        item3.Item_Number--;
                    }
                }
                item1.ActionRectangleContainer.Children.Remove(item2);
                var NewRect = new ActionRectangle(ItemNumber);
                if (item2.Is_Special_Item == true)
                {
                    NewRect.Is_Special_Item = true;
                    NewRect.Text_Content.Text = "特殊动作";
                }
                if (item2._Is_Seted == true)
                {
                    NewRect.Item_Delay = item2.Item_Delay;
                    NewRect.Item_Speed = item2.Item_Speed;
                    NewRect.Item_Music_State = item2.Item_Music_State;
                    NewRect.Item_Music_Number = item2.Item_Music_Number;
                    item2.Position.CopyTo(NewRect.Position, 0);
                    NewRect._Is_Seted = true;
                }
                ContextMenu NewRectContextMenu = new ContextMenu();
                DropShadowEffect dropShadowEffect2 = new DropShadowEffect();
                NewRectContextMenu.Effect = dropShadowEffect2;
                NewRectContextMenu.Opacity = 0.8;

                MenuItem StartMenu = new MenuItem();
                StartMenu.Header = "设为开始";
                StartMenu.Click += new RoutedEventHandler(Menu_SetAsStart_Click);

                Separator StartMenuSeparator = new Separator();

                MenuItem chooseMenu = new MenuItem();
                chooseMenu.Header = "编辑动作";
                chooseMenu.Click += new RoutedEventHandler(EditMenu_Pos_Click);

                Separator EditMenuSeparator = new Separator();

                MenuItem connectMenu = new MenuItem();
                connectMenu.Header = "连接模块";
                connectMenu.Click += new RoutedEventHandler(Menu_ConnetPos_Click);

                Separator ConnectMenuSeparator = new Separator();

                MenuItem deleteMenu = new MenuItem();
                deleteMenu.Header = "删除模块";
                deleteMenu.Click += new RoutedEventHandler(Menu_DeletePos_Click);

                MenuItem deleteConnectMenu = new MenuItem();
                deleteConnectMenu.Header = "清除连接";
                deleteConnectMenu.Click += new RoutedEventHandler(Clear_Connector_Click);

                MenuItem CopyMenu = new MenuItem();
                CopyMenu.Header = "复制";
                CopyMenu.Click += new RoutedEventHandler(Menu_Copy_Click);

                Separator CopyMenuSeparator = new Separator();

                NewRectContextMenu.Items.Add(StartMenu);
                NewRectContextMenu.Items.Add(StartMenuSeparator);
                NewRectContextMenu.Items.Add(chooseMenu);
                NewRectContextMenu.Items.Add(EditMenuSeparator);
                NewRectContextMenu.Items.Add(connectMenu);
                NewRectContextMenu.Items.Add(ConnectMenuSeparator);
                NewRectContextMenu.Items.Add(deleteMenu);
                NewRectContextMenu.Items.Add(deleteConnectMenu);
                NewRectContextMenu.Items.Add(CopyMenuSeparator);
                NewRectContextMenu.Items.Add(CopyMenu);
                NewRect.ContextMenu = NewRectContextMenu;

                NewRect.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(this.NewRect_PreviewMouseLeftButtonDown);
                NewRect.PreviewMouseDown += new MouseButtonEventHandler(this.NewRect_PreviewMouseDown);
                NewRect.MouseDoubleClick += new MouseButtonEventHandler(this.NewRect_MouseDoubleClick);
                NewRect.MouseLeftButtonDown += new MouseButtonEventHandler(this.NewRect_MouseLeftButtonDown);
                NewRect.MouseLeftButtonUp += new MouseButtonEventHandler(this.NewRect_MouseLeftButtonUp);
                NewRect.MouseEnter += new MouseEventHandler(this.NewRect_MouseEnter);
                NewRect.MouseLeave += new MouseEventHandler(this.NewRect_MouseLeave);

                this.WorkSpace.Children.Insert(0, NewRect);
                _isdropping = false;
                _isDragging = true;
                _isdragout = false;
                MoveTarget = NewRect;
                // The free block starts at (10, 10), with _isDown and _startPoint taken from the
                // cursor, so drag handlers can measure movement from this point.
                InkCanvas.SetLeft(NewRect, 10); InkCanvas.SetTop(NewRect, 10);
                _isDown = true;
                _startPoint = e.GetPosition(this.WorkSpace);

                ItemMoveType = 1;
                // After the shift the last slot holds a duplicate, so it is emptied; a loop left
                // with no blocks is marked as not set.
                item1.PosesinLoop[item1.Item_Content - 1] = null;
                item1.Item_Content--;
                if (item1.Item_Content == 0) { item1.Loop_Seted = false; }
                item1.ActionRectangleContainer.Height -= 64;
            }
      
        }

        /// <summary>
        /// Accepts a dragged free ActionRectangle into the loop container the mouse enters; start
        /// blocks and blocks with any connection are refused. An accepted block is removed from the
        /// WorkSpace and replaced by a stacked copy at slot Item_Content, left 20, top 10 +
        /// Item_Content * 64. _isdropping is then set, so leaving again with the button held pulls
        /// it back out.
        /// </summary>
        private void ActionRectangleContainer_MouseEnter(object sender, MouseEventArgs e) 
        {
            if (_isDragging && ItemMoveType == 1)
            {
                ActionRectangle Moveitem = MoveTarget as ActionRectangle;

                if (Moveitem.Is_Start_Item == false && Moveitem.Item_be_Connected == false && Moveitem.Item_Connected == false)
                {
                    LoopItemVerLabView item1 = sender as LoopItemVerLabView;
                    Moveitem.Margin = new Thickness(0, 0, 0, 0); 
                    // The stacked copy is built without an ItemNumber and gets in-loop handlers
                    // and a menu with only edit and delete.
                    ActionRectangle NewRectangle = new ActionRectangle();
                    if (Moveitem.Is_Special_Item == true) NewRectangle.Is_Special_Item = true;
                    if (Moveitem._Is_Seted == true)
                    {
                        NewRectangle.Item_Delay = Moveitem.Item_Delay;
                        NewRectangle.Item_Speed = Moveitem.Item_Speed;
                        NewRectangle.Item_Music_State = Moveitem.Item_Music_State;
                        NewRectangle.Item_Music_Number = Moveitem.Item_Music_Number;
                        Moveitem.Position.CopyTo(NewRectangle.Position, 0); 
                        NewRectangle._Is_Seted = true;
                    }
                    NewRectangle.MouseDoubleClick += new MouseButtonEventHandler(this.InLoopRect_MouseDoubleClick);
                    NewRectangle.PreviewMouseDown += new MouseButtonEventHandler(this.NewRect_PreviewMouseDown);

                    NewRectangle.MouseLeftButtonUp += new MouseButtonEventHandler(this.InLoopRect_MouseLeftButtonUp);
                    NewRectangle.MouseLeftButtonDown += new MouseButtonEventHandler(this.InLoopRect_MouseLeftButtonDown);

                    ContextMenu NewRectContextMenu = new ContextMenu();
                    DropShadowEffect dropShadowEffect2 = new DropShadowEffect();
                    NewRectContextMenu.Effect = dropShadowEffect2;
                    NewRectContextMenu.Opacity = 0.8;

                    MenuItem chooseMenu = new MenuItem();
                    chooseMenu.Header = "编辑动作";
                    chooseMenu.Click += new RoutedEventHandler(EditMenu_Pos_Click);

                    Separator EditMenuSeparator = new Separator();

                    MenuItem deleteMenu = new MenuItem();
                    deleteMenu.Header = "删除模块";
                    deleteMenu.Click += new RoutedEventHandler(EditMenu_inLoopPos_Delete_Cliced);

                    NewRectContextMenu.Items.Add(chooseMenu);
                    NewRectContextMenu.Items.Add(EditMenuSeparator);
                    NewRectContextMenu.Items.Add(deleteMenu);
                    NewRectangle.ContextMenu = NewRectContextMenu;

                    // Item_Number is the zero-based slot, while the label below shows the
                    // one-based position.
                    NewRectangle.Item_Number = item1.Item_Content;
                    // The container grows by 64 when the new top comes within 100 pixels of its
                    // bottom. Example: at height 300 with three blocks, 10 + 192 = 202 > 200, so
                    // the height becomes 364.
                    if (10 + item1.Item_Content * 64 > item1.ActionRectangleContainer.Height - 100)
                        item1.ActionRectangleContainer.Height += 64;


                    NewRectangle.Text_Content.Text = (item1.Item_Content+1).ToString(); 

                    this.WorkSpace.Children.Remove(Moveitem);
                    item1.ActionRectangleContainer.Children.Add(NewRectangle);
                    // PosesinLoop is written only for the first 100 slots; later blocks still
                    // appear in the container.
                    if (item1.Item_Content < 100)
                        item1.PosesinLoop[item1.Item_Content] = NewRectangle;
                    InkCanvas.SetLeft(NewRectangle, 20);
                    InkCanvas.SetTop(NewRectangle, 10 + item1.Item_Content * 64);
                    item1.Item_Content++;  _isdropping = true;
                    if (item1.Loop_Seted == false) item1.Loop_Seted = true;
                }
                // Current_LoopItem is updated whenever a block drag enters, whether the block was
                // accepted or refused.
                Current_LoopItem = sender as LoopItemVerLabView;
            }
        }

        /// <summary>
        /// Previews a stacked block, or sets a special block's instruction. Drag state is cleared,
        /// and _isDoubleClick is set so InLoopRect_MouseLeftButtonDown does not start a drag-out.
        /// While connected, the serial read timeout is raised to 24000 ms for the preview and set
        /// back to 2000 ms at the end.
        /// </summary>
        private void InLoopRect_MouseDoubleClick(object sender, MouseButtonEventArgs e) 
        {
            _isdragout = false;
            _isDragging = false;
            _isDoubleClick = true;
            MoveTarget = null;
            ItemMoveType = 0;
            if (Is_Connected) 
            {
                _serialPort.ReadTimeout = 24000;
            }
            var CurrentItem = sender as ActionRectangle;
            Current_PosItem = CurrentItem;
            // For an ordinary block, the target is Proof_Positions plus the block's Position when
            // it is set, or plus Current_Positions otherwise. It goes to PEC with the serial port
            // when connected and without it otherwise. This happens only in Mode_Code 1, which
            // also shows Coverboard.
            if (CurrentItem.Is_Special_Item == false)
            {
                if (CurrentItem._Is_Seted == true)
                {
                    if(Is_Connected)
                    { 
                    double[] array=new double[24];
                    for (int i = 0; i < 24; i++)
                    {
                        array[i] = CurrentItem.Position[i] + Proof_Positions[i];
                    }
                            
                    if (Mode_Code == 1)  {  PEC.open(_serialPort, array, CurrentItem._Is_Seted, Proof_Positions, CurrentItem.Item_Speed, CurrentItem.Item_Delay,CurrentItem.Item_Music_State, CurrentItem.Item_Music_Number); Coverboard.Visibility = Visibility.Visible; } 
                    }
                    else 
                    {
                        double[] array=new double[24];
                        for (int i = 0; i < 24; i++)
                        {
                            array[i] = CurrentItem.Position[i] + Proof_Positions[i];
                        }
                        if (Mode_Code == 1) { PEC.open(array, Proof_Positions, CurrentItem.Item_Speed, CurrentItem.Item_Delay, CurrentItem.Item_Music_State, CurrentItem.Item_Music_Number); Coverboard.Visibility = Visibility.Visible; }
                    }
                }
                else
                {
                    if (Is_Connected) 
                    {
                        double[] array=new double[24];
                        for (int i = 0; i < 24; i++)
                        {
                            array[i] = Proof_Positions[i] + Current_Positions[i];
                        }
                            
                        // An unset block has no speed, delay or music of its own, so fixed
                        // arguments are passed here and in the unconnected call below.
                        if (Mode_Code == 1) { PEC.open(_serialPort, array, CurrentItem._Is_Seted, Proof_Positions, 30,0,3,63504); Coverboard.Visibility = Visibility.Visible; }
                    }
                    else 
                    {
                        double[] array=new double[24];
                        for (int i = 0; i < 24; i++)
                        {
                            array[i] = Proof_Positions[i] + Current_Positions[i];
                        }
                        if (Mode_Code == 1) { PEC.open(array, Proof_Positions, 30,0,3,63504); Coverboard.Visibility = Visibility.Visible; } 
                    }
                }
            }
            else
            {
                // A special block stores the dialog's instruction number plus 200 in Item_Speed
                // and passes it back minus 200; for example, number 5 is stored as 205. A canceled
                // dialog changes nothing.
                if (CurrentItem._Is_Seted == true)
                {
                    InstructPosWindow InstructPositionset = new InstructPosWindow(CurrentItem.Item_Speed - 200, Mode_Code, CurrentItem.Item_Music_Number, CurrentItem.Item_Music_State);
                    InstructPositionset.ShowDialog();
                    if (InstructPositionset.Is_Canceled == false)
                    {
                        CurrentItem.Item_Speed = InstructPositionset.Instruct_Pos_Number + 200;
                        CurrentItem.Item_Music_Number = InstructPositionset.Music_Bit;
                        CurrentItem.Item_Music_State = InstructPositionset.Music_State;
                    }
                }
                else
                {
                    InstructPosWindow InstructPositionset = new InstructPosWindow(Mode_Code);
                    InstructPositionset.ShowDialog();
                    if (InstructPositionset.Is_Canceled == false)
                    {
                        CurrentItem.Item_Speed = InstructPositionset.Instruct_Pos_Number + 200;
                        CurrentItem.Item_Music_Number = InstructPositionset.Music_Bit;
                        CurrentItem.Item_Music_State = InstructPositionset.Music_State;
                        // Only a confirmed dialog marks an unset special block as set.
                        CurrentItem._Is_Seted = true; 
                    }
                } 
            }
            _isDown = false;

            if (Is_Connected)
            {
                _serialPort.ReadTimeout = 2000;
            }
        
        }

        /// <summary>
        /// Starts a drag-out of a stacked block unless this press belongs to a double-click.
        /// Marking the event handled stops it bubbling, so the containing elements' ordinary
        /// MouseLeftButtonDown handlers do not also react.
        /// </summary>
        private void InLoopRect_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) 
        {
            if (!_isDoubleClick)
            {
                MoveTarget = sender;
                _isdragout = true;
                ItemMoveType = 1;
            }
            else
            {
                _isDoubleClick = false;
            }

            e.Handled = true;
        }

        private void InLoopRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)  // 被取入循环设置的模块的鼠标左键抬起事件处理
        {
            // Releasing ends either a drop or a drag-out, so a later leave of the container moves
            // no block.
            if (_isdropping)
            {
                _isdropping = false;
                _isDragging = false;
                MoveTarget = null;
                ItemMoveType = 0;
            }
            if (_isdragout)
            {
                _isdragout = false;
                _isDragging = false;
                MoveTarget = null;
                ItemMoveType = 0;
            }
        }

        /// <summary>
        /// Deletes Current_PosItem from Current_LoopItem, both set by earlier handlers. Blocks
        /// after it move up to top 10 + (number - 1) * 64 and are renumbered as in a drag-out. The
        /// duplicated last slot is then emptied, and the height is set to 10 + count * 64. Example:
        /// deleting number 0 of three moves the others to tops 10 and 74 and leaves a height of
        /// 138.
        /// </summary>
        private void EditMenu_inLoopPos_Delete_Cliced(object sender, RoutedEventArgs e) 
        {
            foreach (var item in Current_LoopItem.ActionRectangleContainer.Children)
            {
                if ((item as ActionRectangle).Item_Number > Current_PosItem.Item_Number)
                {
                    InkCanvas.SetTop(item as ActionRectangle, 10+((item as ActionRectangle).Item_Number-1)*64);
                    Current_LoopItem.PosesinLoop[(item as ActionRectangle).Item_Number - 1] = item as ActionRectangle;
                    (item as ActionRectangle).Text_Content.Text = (item as ActionRectangle).Item_Number.ToString();                        

                    (item as ActionRectangle).Item_Number--;

                }
            }
            Current_LoopItem.PosesinLoop[Current_LoopItem.Item_Content - 1] = null;
            Current_LoopItem.ActionRectangleContainer.Children.Remove(Current_PosItem);
            Current_LoopItem.Item_Content--;
            if (Current_LoopItem.Item_Content == 0) { Current_LoopItem.Loop_Seted = false; }
            Current_LoopItem.ActionRectangleContainer.Height = 10+Current_LoopItem.Item_Content * 64;


        }
    }
}
