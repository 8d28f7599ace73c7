/*
 * Rebuilds the whole motion program from a saved .shr file when the open icon is clicked. The
 * loader returns a flat array of PosData nodes. Each run of nodes sharing a group number becomes
 * one group: its first node is a start block, and its later nodes become plain motion blocks or
 * loop blocks that hold several motion entries. Three window fields are replaced and are read by
 * the rest of the window. Works holds each group's blocks by slot, Works_Strokes holds the arrows
 * (stroke k joins slot k to slot k+1), and Start_AR holds each group's start block. Blocks are
 * laid out down a column that wraps to the right, then only group 1 is drawn on WorkSpace and one
 * numbered button is created per group.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows;
using System.Media;
using System.Windows.Media.Animation;

using WPFRobotX;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Controls;

namespace WPFRobotX
{
    public partial class FlowChartContent : Window
    {
        /// <summary>
        /// Asks for one .shr file, rebuilds every group in a single forward pass over the nodes,
        /// then shows group 1. The pass carries three pieces of state about what it has just built:
        /// the current group, whether a loop block is still open, and whether the previous slot
        /// holds a loop block. Because of this, the order of nodes in the file alone decides which
        /// blocks are created, which node joins which loop, and which connection type each arrow
        /// gets.
        /// </summary>
        private void OpenFileImg_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.Filter = "shr动作文件(*.shr)|*.shr";
            openFileDialog.Multiselect = false;
            openFileDialog.Title = "打开动作文件";
            // ShowDialog blocks until the dialog closes, and its return value is not used.
            // Cancelling is detected through FileName instead.
            openFileDialog.ShowDialog();
            // A fresh dialog's FileName stays empty when the user cancels, so the current program
            // on screen is left untouched and nothing below runs.
            if (openFileDialog.FileName != "")
            {
                PosData[] posNodes;
                // Each PosData node carries a group number, the pose values, speed, delay, music
                // state and number, loop start and end flags, and a loop count. Every block and
                // arrow built below comes from this array and its order.
                posNodes = shrFileIO.SHRFileLoader(openFileDialog.FileName);

                Menu_Button1.IsChecked = true;
                // The previous program is discarded before building. Canvas children and ink are
                // cleared, and all three maps are replaced with empty ones, so blocks from an
                // earlier file never mix with the new ones.
                WorkSpace.Children.Clear();
                WorkSpace.Strokes.Clear();
                // SortedDictionary keeps group numbers in ascending order no matter how the file
                // orders them. That order is later used for the number buttons.
                Works = new SortedDictionary<int, System.Windows.UIElement[]>();
                Works_Strokes = new SortedDictionary<int, Stroke[]>();
                Start_AR = new SortedDictionary<int, ActionRectangle>();


                #region 初始化运动模块显示
                // X and Y give the canvas spot for the next block of the current group. Every
                // group restarts at (450, 100), so all groups share the same coordinates and are
                // drawn one at a time.
                double X = 450;
                double Y = 100;

                int count = posNodes.Length;
                // current is the group being built. It starts at -1, so the first node opens a new
                // group unless its own number is -1.
                int current = -1;
                // current_number first holds the count of the group's nodes for sizing the arrays.
                // Once the start block is placed, it becomes the index of the next free slot in
                // Works[current].
                int current_number = 0;
                int i, j;
                // MultiWork becomes true once any node has group number 1. Its only use is to
                // choose between the two display branches after the pass.
                bool MultiWork = false;
                // LoopStart is true while a loop block is open. While it is true, later nodes are
                // added as entries inside that block instead of becoming new blocks.
                bool LoopStart = false;
                // isfirstLaterAction is true when the previous slot holds a loop block. It decides
                // whether the next arrow's parent is read as a LoopItemVerLabView or an
                // ActionRectangle, and which connection type the arrow gets.
                bool isfirstLaterAction = false;
                for (i = 0; i < count; i++)
                {
                    // This only records that group 1 exists. The node itself is still handled by
                    // the branches below like any other.
                    if (posNodes[i].number == 1 && MultiWork == false)
                    {
                        MultiWork = true;
                    }
                    // A change of number opens a new group. Works.Add requires each group number
                    // to appear as one consecutive run in the array, because Add throws on a key
                    // that is already present.
                    if (current != posNodes[i].number)
                    {
                        current = posNodes[i].number;
                        current_number = 0;

                        X = 450;
                        Y = 100;
                        // Counts every remaining node with this number, starting at the current
                        // one. Example: nodes numbered 1, 1, 1, 2, 2 give 3 for group 1 and then 2
                        // for group 2.
                        for (j = i; j < count; j++)
                        {
                            if (posNodes[j].number == current)
                            {
                                current_number += 1;
                            }
                        }

                        // One slot per node is an upper bound. Several loop nodes share one loop
                        // block and skipped nodes take no slot, so unused tail slots stay null and
                        // are filtered out when the group is drawn. Arrows link neighbouring
                        // slots, so the stroke array is one shorter. Example: a 3-node group gets
                        // 3 slots and 2 stroke entries, and a 1-node group gets an empty stroke
                        // array.
                        Works.Add(current, new System.Windows.UIElement[current_number]);
                        Works_Strokes.Add(current, new Stroke[current_number - 1]);

                        // The group's first node always becomes the start block, whatever its loop
                        // flags say.
                        ActionRectangle newBlock = new ActionRectangle();

                        // Looks up the maketostart storyboard from the block's own resources and
                        // starts it. FindResource throws if that key is not present.
                        Storyboard sb = newBlock.FindResource("maketostart") as Storyboard;
                        sb.Begin();

                        // Position gets a fresh 24-element array, and CopyTo then copies the
                        // node's whole Pos array into it. Pos therefore must hold at most 24
                        // values, or the copy throws.
                        newBlock.Position = new double[24];
                        posNodes[i].Pos.CopyTo(newBlock.Position, 0);
                        // The start block keeps the group's first node in full: pose, speed, delay
                        // and both music settings.
                        newBlock.Item_Speed = posNodes[i].Speed;
                        newBlock.Item_Delay = posNodes[i].Delay;
                        newBlock.Item_Music_State = posNodes[i].Music_State;
                        newBlock.Item_Music_Number = posNodes[i].Music_Number;

                        #region Menu 0
                        // The start block's menu offers removing the start flag, editing,
                        // connecting, deleting and clearing connections, each routed to the
                        // window's shared handlers.
                        ContextMenu contextMenu0 = new ContextMenu();
                        System.Windows.Media.Effects.DropShadowEffect myDropShadowEffect0 = new System.Windows.Media.Effects.DropShadowEffect();
                        contextMenu0.Effect = myDropShadowEffect0;
                        contextMenu0.Opacity = 0.8;
                        MenuItem menu_EditPos0 = new MenuItem();
                        menu_EditPos0.Header = "取消开始设定";
                        menu_EditPos0.Click += new RoutedEventHandler(Remove_Start_Flag_Click);
                        Separator separatorLine0 = new Separator();
                        MenuItem menu_EditConnet0 = new MenuItem();
                        menu_EditConnet0.Header = "编辑动作";
                        menu_EditConnet0.Click += new RoutedEventHandler(EditMenu_Pos_Click);
                        Separator separatorLine00 = new Separator();
                        MenuItem menu_EditConnet00 = new MenuItem();
                        menu_EditConnet00.Header = "连接模块";
                        menu_EditConnet00.Click += new RoutedEventHandler(Menu_ConnetPos_Click);
                        Separator separatorLine1 = new Separator();
                        MenuItem menu_DeletePos0 = new MenuItem();
                        menu_DeletePos0.Header = "删除模块";
                        menu_DeletePos0.Click += new RoutedEventHandler(Menu_DeletePos_Click);
                        MenuItem menu_ClearConnet0 = new MenuItem();
                        menu_ClearConnet0.Header = "清除连接";
                        menu_ClearConnet0.Click += new RoutedEventHandler(Clear_Connector_Click);
                        contextMenu0.Items.Add(menu_EditPos0);
                        contextMenu0.Items.Add(separatorLine0);
                        contextMenu0.Items.Add(menu_EditConnet0);
                        contextMenu0.Items.Add(separatorLine00);
                        contextMenu0.Items.Add(menu_EditConnet00);
                        contextMenu0.Items.Add(separatorLine1);
                        contextMenu0.Items.Add(menu_DeletePos0);
                        contextMenu0.Items.Add(menu_ClearConnet0);
                        newBlock.ContextMenu = contextMenu0;
                        #endregion

                        // The start block gets exactly the same mouse handlers as plain motion
                        // blocks, so pressing, dragging, hovering and double-click editing behave
                        // alike for both.
                        newBlock.MouseDoubleClick += new MouseButtonEventHandler(NewRect_MouseDoubleClick);
                        newBlock.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(NewRect_PreviewMouseLeftButtonDown);
                        newBlock.PreviewMouseDown += new MouseButtonEventHandler(NewRect_PreviewMouseDown);
                        newBlock.MouseLeftButtonDown += new MouseButtonEventHandler(NewRect_MouseLeftButtonDown);
                        newBlock.MouseLeftButtonUp += new MouseButtonEventHandler(NewRect_MouseLeftButtonUp);
                        newBlock.MouseEnter += new System.Windows.Input.MouseEventHandler(NewRect_MouseEnter);
                        newBlock.MouseLeave += new System.Windows.Input.MouseEventHandler(NewRect_MouseLeave);

                        // Is_Start_Item marks this block as the group's start. _Is_Seted is set on
                        // every block and entry built from file data.
                        newBlock.Is_Start_Item = true;
                        newBlock._Is_Seted = true;
                        InkCanvas.SetLeft(newBlock, X);
                        InkCanvas.SetTop(newBlock, Y);

                        newBlock._Is_Loop_End = true;

                        // Item_Belonged and Start_AR both tie the start block to its group number.
                        // Start_AR uses the indexer, which adds the entry or replaces an existing
                        // one.
                        newBlock.Item_Belonged = current;
                        Start_AR[current] = newBlock;

                        // Moves down one step. Once Y reaches 3800 the column is full, so layout
                        // restarts at Y = 100 in a column 300 units to the right. Example: with X
                        // = 450, a wrap moves later blocks to X = 750.
                        Y += DistanceY;
                        if (Y >= 3800)
                        {
                            Y = 100;
                            X += 300;
                        }

                        // Slot 0 of every group is its start block, so the first later block
                        // always finds a parent in the slot before it.
                        Works[current][0] = newBlock;

                        // From here on, current_number is the next free slot, starting at 1. Both
                        // flags are reset so the first later node links to the start block as an
                        // ordinary predecessor.
                        current_number = 1;
                        isfirstLaterAction = false;
                        LoopStart = false;

                    }
                    else
                    {
                        #region


                        // Outside an open loop, a node either begins a new loop block or becomes a
                        // plain motion block.
                        if (LoopStart == false)
                        {
                            if (posNodes[i].Is_Loop_Start == true)
                            {
                                // A loop-start node becomes a loop block with Loop_Time as its
                                // repeat count, shown in its text block. Its container starts one
                                // row tall, at 64 units, and grows by 64 for each further entry.
                                LoopItemVerLabView newBlock = new LoopItemVerLabView(posNodes[i].Loop_Time);
                                newBlock.ActionRectangleContainer.Height = 64;
                                newBlock.Loop_Number = posNodes[i].Loop_Time;
                                newBlock.LoopNumberTextBlock.Text = posNodes[i].Loop_Time.ToString();

                                // Loop blocks get their own press, release and hover handlers,
                                // separate from those of motion blocks.
                                newBlock.MouseLeftButtonDown += new MouseButtonEventHandler(LIVLV_MouseLeftButtonDown);
                                newBlock.MouseEnter += new System.Windows.Input.MouseEventHandler(ActionRectangleContainer_MouseEnter);
                                newBlock.MouseLeave += new System.Windows.Input.MouseEventHandler(ActionRectangleContainer_MouseLeave);
                                newBlock.PreviewMouseDown += new MouseButtonEventHandler(LIVLV_PreviewMouseDown);
                                newBlock.MouseLeftButtonUp += new MouseButtonEventHandler(LIVLV_MouseLeftButtonUp);

                                #region Menu 循环块
                                // The loop block's menu offers setting the repeat count,
                                // connecting, deleting, clearing the connection and copying, using
                                // loop-specific handlers for delete, clear and copy.
                                ContextMenu contextMenu0 = new ContextMenu();
                                contextMenu0.Opacity = 0.8;
                                MenuItem LoopMenu = new MenuItem();
                                LoopMenu.Header = "设置循环次数";
                                LoopMenu.Click += new RoutedEventHandler(Edit_Menu_Loop_Click);
                                Separator separatorLine = new Separator();
                                MenuItem LoopMenuConnect = new MenuItem();
                                LoopMenuConnect.Header = "连接模块";
                                LoopMenuConnect.Click += new RoutedEventHandler(Menu_ConnetPos_Click);
                                Separator separatorLine1 = new Separator();
                                MenuItem LoopMenuDelete = new MenuItem();
                                LoopMenuDelete.Header = "删除模块";
                                LoopMenuDelete.Click += new RoutedEventHandler(Menu_LoopDelete_Click);
                                MenuItem LoopMenuClearConnect = new MenuItem();
                                LoopMenuClearConnect.Header = "清除连接";
                                LoopMenuClearConnect.Click += new RoutedEventHandler(Menu_LoopConnectorClear_Click);
                                MenuItem Loop_Copy = new MenuItem();
                                Loop_Copy.Header = "复制";
                                Loop_Copy.Click += new RoutedEventHandler(Loop_Copy_Click);
                                Separator separatorLine3 = new Separator();

                                contextMenu0.Items.Add(LoopMenu);
                                contextMenu0.Items.Add(separatorLine);
                                contextMenu0.Items.Add(LoopMenuConnect);
                                contextMenu0.Items.Add(separatorLine1);
                                contextMenu0.Items.Add(LoopMenuDelete);
                                contextMenu0.Items.Add(LoopMenuClearConnect);
                                contextMenu0.Items.Add(separatorLine3);
                                contextMenu0.Items.Add(Loop_Copy);

                                newBlock.ContextMenu = contextMenu0;
                                #endregion

                                // The loop-start node's own motion becomes the first entry inside
                                // the loop block. Inner entries get double-click, press, release
                                // and preview handlers, but no hover handlers.
                                ActionRectangle _ar = new ActionRectangle();
                                _ar.MouseDoubleClick += new MouseButtonEventHandler(InLoopRect_MouseDoubleClick);
                                _ar.PreviewMouseDown += new MouseButtonEventHandler(NewRect_PreviewMouseDown);
                                _ar.MouseLeftButtonUp += new MouseButtonEventHandler(InLoopRect_MouseLeftButtonUp);
                                _ar.MouseLeftButtonDown += new MouseButtonEventHandler(InLoopRect_MouseLeftButtonDown);
                                #region Menu
                                // Inner entries offer only editing and a delete handler meant for
                                // entries inside a loop.
                                ContextMenu contextMenu = new ContextMenu();
                                System.Windows.Media.Effects.DropShadowEffect myDropShadowEffect = new System.Windows.Media.Effects.DropShadowEffect();
                                contextMenu.Effect = myDropShadowEffect;
                                contextMenu.Opacity = 0.8;
                                MenuItem menu_EditPos = new MenuItem();
                                menu_EditPos.Header = "编辑动作";
                                menu_EditPos.Click += new RoutedEventHandler(EditMenu_Pos_Click);
                                Separator separatorLine2 = new Separator();
                                MenuItem menu_DeletePos_ins = new MenuItem();
                                menu_DeletePos_ins.Header = "删除模块";
                                menu_DeletePos_ins.Click += new RoutedEventHandler(EditMenu_inLoopPos_Delete_Cliced);
                                contextMenu.Items.Add(menu_EditPos);
                                contextMenu.Items.Add(separatorLine2);
                                contextMenu.Items.Add(menu_DeletePos_ins);
                                _ar.ContextMenu = contextMenu;
                                #endregion

                                // Item_Content counts the entries already in the loop block. It
                                // serves both as this entry's index and, plus one, as its visible
                                // label, and it is read here before the increment below.
                                _ar.Item_Number = newBlock.Item_Content;
                                _ar.Text_Content.Text = (newBlock.Item_Content + 1).ToString();
                                _ar.Item_Delay = posNodes[i].Delay;
                                _ar.Item_Speed = posNodes[i].Speed;
                                _ar.Item_Music_State = posNodes[i].Music_State;
                                _ar.Item_Music_Number = posNodes[i].Music_Number;

                                // Any speed above 199 marks the entry as special. Inner entries
                                // keep their numeric label, unlike plain motion blocks.
                                if (_ar.Item_Speed > 199)
                                {
                                    _ar.Is_Special_Item = true;
                                }

                                // The 24 pose values are copied one by one into the entry's
                                // existing Position array, so Pos must hold at least 24 values.
                                for (j = 0; j < 24; j++)
                                {
                                    _ar.Position[j] = posNodes[i].Pos[j];
                                }

                                _ar._Is_Seted = true;
                                _ar.Is_In_Loop = true;

                                // The entry becomes a child of the loop block's container, and
                                // PosesinLoop stores it under the same index it is shown at.
                                newBlock.ActionRectangleContainer.Children.Add(_ar);
                                newBlock.PosesinLoop[newBlock.Item_Content] = _ar;

                                // Entries stack inside the loop block, with row n at top 10 +
                                // 64·n. The first three rows therefore sit at 10, 74 and 138,
                                // matching the container's 64-unit growth per entry.
                                InkCanvas.SetLeft(_ar, 20);
                                InkCanvas.SetTop(_ar, 10 + newBlock.Item_Content * 64);
                                newBlock.Item_Content += 1;

                                // The loop block takes slot current_number, but the index is not
                                // advanced yet. While the loop stays open, later entries find the
                                // block again at this same slot.
                                Works[current][current_number] = newBlock;

                                // If this node does not also end the loop, the block stays open
                                // for the nodes that follow. A node flagged as both start and end
                                // is finished right away as a one-entry loop.
                                if (posNodes[i].Is_Loop_End == false)
                                {
                                    LoopStart = true;
                                }

                                else
                                {
                                    // A finished loop block is placed 72 units (16·3 + 24) left of
                                    // the column's X, at the Y reached when it closes.
                                    InkCanvas.SetLeft(newBlock, X - 16 * 3 - 24);
                                    InkCanvas.SetTop(newBlock, Y);

                                    // Y is advanced before the arrow is built, so Y − DistanceY in
                                    // the arrow points is this block's top edge.
                                    Y += DistanceY;
                                    if (Y >= 3800)
                                    {
                                        Y = 100;
                                        X += 300;
                                    }
                                    // The arrow's parent is the block in the previous slot. Which
                                    // kind of block it is was recorded in isfirstLaterAction when
                                    // that block was built.
                                    if (isfirstLaterAction == true)
                                    {
                                        newBlock.Item_Be_Connected = true;

                                        // The arrow is a vertical line at X + 48, from 27 units
                                        // (16 + 11) above the block's top down to the top. The
                                        // head is drawn in the same stroke: it runs to the tip,
                                        // out to a barb 3 left and 6 up, back to the tip, then out
                                        // to a barb 3 right and 6 up. Example: X = 450 places the
                                        // arrow at x = 498.
                                        StylusPoint p = new StylusPoint(X + 16 * 3, Y - 16 * 1 - 11 - DistanceY);
                                        StylusPoint p1 = new StylusPoint(X + 16 * 3, Y - DistanceY);

                                        StylusPoint p2 = new StylusPoint(p1.X, p1.Y);
                                        StylusPoint p3 = new StylusPoint(p2.X - 3, p2.Y + 2 - 8);

                                        StylusPoint p4 = new StylusPoint(p1.X, p1.Y);
                                        StylusPoint p5 = new StylusPoint(p4.X + 3, p4.Y + 2 - 8);


                                        StylusPointCollection mySPC = new StylusPointCollection();
                                        mySPC.Add(p);
                                        mySPC.Add(p1);
                                        mySPC.Add(p2);
                                        mySPC.Add(p3);
                                        mySPC.Add(p4);
                                        mySPC.Add(p5);

                                        // Each arrow is an ink stroke, 4 units wide and aqua,
                                        // rather than a control. That is why arrows are kept in
                                        // WorkSpace.Strokes and Works_Strokes, apart from the
                                        // blocks.
                                        Stroke sk = new Stroke(mySPC);
                                        sk.DrawingAttributes.Width = 4;
                                        sk.DrawingAttributes.Height = 4;
                                        sk.DrawingAttributes.Color = Colors.Aqua;
                                        sk.DrawingAttributes.IsHighlighter = false;


                                        // The Connector records both ends. The child's
                                        // _connect_from and the parent's _connect_to refer to the
                                        // same object, and the parent's Item_Connected is set, so
                                        // either block can find the arrow later. Here both ends
                                        // are loop blocks, hence LoopEndToStart.
                                        Connector conn = new Connector();
                                        conn.ConnectorStroke = sk;
                                        conn.ConnectionType = Connector.ConnectType.LoopEndToStart;
                                        conn.Child = newBlock;
                                        // The as-cast gives null if the previous slot is not a
                                        // loop block, so isfirstLaterAction must match that slot's
                                        // actual type.
                                        LoopItemVerLabView temp = Works[current][current_number - 1] as LoopItemVerLabView;
                                        conn.Parent = temp;
                                        newBlock._connect_from = conn;
                                        temp._connect_to = conn;
                                        temp.Item_Connected = true;

                                        // The stroke is stored under the parent's slot index,
                                        // keeping the rule that stroke k joins slot k to slot k+1.
                                        Works[current][current_number - 1] = temp;
                                        Works_Strokes[current][current_number - 1] = sk;
                                    }
                                    else
                                    {
                                        // Here the previous block is a start or motion block, so
                                        // the parent is read as an ActionRectangle and the arrow
                                        // is typed LoopStartToNormal.
                                        newBlock.Item_Be_Connected = true;

                                        StylusPoint p = new StylusPoint(X + 16 * 3, Y - 16 * 1 - 11 - DistanceY);
                                        StylusPoint p1 = new StylusPoint(X + 16 * 3, Y - DistanceY);

                                        StylusPoint p2 = new StylusPoint(p1.X, p1.Y);
                                        StylusPoint p3 = new StylusPoint(p2.X - 3, p2.Y + 2 - 8);

                                        StylusPoint p4 = new StylusPoint(p1.X, p1.Y);
                                        StylusPoint p5 = new StylusPoint(p4.X + 3, p4.Y + 2 - 8);


                                        StylusPointCollection mySPC = new StylusPointCollection();
                                        mySPC.Add(p);
                                        mySPC.Add(p1);
                                        mySPC.Add(p2);
                                        mySPC.Add(p3);
                                        mySPC.Add(p4);
                                        mySPC.Add(p5);

                                        Stroke sk = new Stroke(mySPC);
                                        sk.DrawingAttributes.Width = 4;
                                        sk.DrawingAttributes.Height = 4;
                                        sk.DrawingAttributes.Color = Colors.Aqua;
                                        sk.DrawingAttributes.IsHighlighter = false;


                                        Connector conn = new Connector();
                                        conn.ConnectorStroke = sk;
                                        conn.ConnectionType = Connector.ConnectType.LoopStartToNormal;
                                        conn.Child = newBlock;
                                        ActionRectangle temp = Works[current][current_number - 1] as ActionRectangle;
                                        conn.Parent = temp;
                                        newBlock._connect_from = conn;
                                        temp._connect_to = conn;
                                        temp.Item_Connected = true;

                                        Works[current][current_number - 1] = temp;
                                        Works_Strokes[current][current_number - 1] = sk;
                                    }

                                    // Only now does the slot index move past the finished loop
                                    // block.
                                    Works[current][current_number] = newBlock;
                                    current_number++;

                                    // Adds 146 units below the loop block, on top of DistanceY,
                                    // before the next block is placed.
                                    Y += 146;
                                    // Tells the next block that its predecessor is a loop block.
                                    isfirstLaterAction = true;
                                }

                                LoopStart = !posNodes[i].Is_Loop_End;
                            }
                            else
                            {
                                // A node with no pose data is skipped entirely. It uses no slot,
                                // arrow or ItemNumber, and the next block links to whichever block
                                // came before it.
                                if (posNodes[i].Pos == null)
                                {
                                    continue;
                                }
                                // Plain motion blocks take the running ItemNumber field as their
                                // number and advance it. ItemNumber is not reset in this method,
                                // so numbering runs on across groups.
                                ActionRectangle newBlock = new ActionRectangle(ItemNumber);
                                ItemNumber++;
                                // The motion block's menu offers setting it as start, editing,
                                // connecting, deleting, clearing the connection and copying.
                                ContextMenu contextMenu0 = new ContextMenu();
                                System.Windows.Media.Effects.DropShadowEffect myDropShadowEffect0 = new System.Windows.Media.Effects.DropShadowEffect();
                                contextMenu0.Effect = myDropShadowEffect0;
                                contextMenu0.Opacity = 0.8;
                                MenuItem MenuStart = new MenuItem();
                                MenuStart.Header = "设为开始";
                                MenuStart.Click += new RoutedEventHandler(Menu_SetAsStart_Click);
                                Separator separatorLine0 = new Separator();
                                MenuItem LoopMenu = new MenuItem();
                                LoopMenu.Header = "编辑动作";
                                LoopMenu.Click += new RoutedEventHandler(EditMenu_Pos_Click);
                                Separator separatorLine = new Separator();
                                MenuItem LoopMenuConnect = new MenuItem();
                                LoopMenuConnect.Header = "连接模块";
                                LoopMenuConnect.Click += new RoutedEventHandler(Menu_ConnetPos_Click);
                                Separator separatorLine1 = new Separator();
                                MenuItem LoopMenuDelete = new MenuItem();
                                LoopMenuDelete.Header = "删除模块";
                                LoopMenuDelete.Click += new RoutedEventHandler(Menu_DeletePos_Click);
                                MenuItem LoopMenuClearConnect = new MenuItem();
                                LoopMenuClearConnect.Header = "清除连接";
                                LoopMenuClearConnect.Click += new RoutedEventHandler(Clear_Connector_Click);
                                MenuItem Copy = new MenuItem();
                                Copy.Header = "复制";
                                Copy.Click += new RoutedEventHandler(Menu_Copy_Click);
                                Separator separatorLine3 = new Separator();

                                contextMenu0.Items.Add(MenuStart);
                                contextMenu0.Items.Add(separatorLine0);
                                contextMenu0.Items.Add(LoopMenu);
                                contextMenu0.Items.Add(separatorLine);
                                contextMenu0.Items.Add(LoopMenuConnect);
                                contextMenu0.Items.Add(separatorLine1);
                                contextMenu0.Items.Add(LoopMenuDelete);
                                contextMenu0.Items.Add(LoopMenuClearConnect);
                                contextMenu0.Items.Add(separatorLine3);
                                contextMenu0.Items.Add(Copy);

                                newBlock.ContextMenu = contextMenu0;


                                newBlock.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(NewRect_PreviewMouseLeftButtonDown);
                                newBlock.PreviewMouseDown += new MouseButtonEventHandler(NewRect_PreviewMouseDown);
                                newBlock.MouseDoubleClick += new MouseButtonEventHandler(NewRect_MouseDoubleClick);
                                newBlock.MouseLeftButtonDown += new MouseButtonEventHandler(NewRect_MouseLeftButtonDown);
                                newBlock.MouseLeftButtonUp += new MouseButtonEventHandler(NewRect_MouseLeftButtonUp);
                                newBlock.MouseEnter += new System.Windows.Input.MouseEventHandler(NewRect_MouseEnter);
                                newBlock.MouseLeave += new System.Windows.Input.MouseEventHandler(NewRect_MouseLeave);

                                // Motion blocks sit in the column at X itself, while finished loop
                                // blocks sit 72 units to its left.
                                InkCanvas.SetLeft(newBlock, X);
                                InkCanvas.SetTop(newBlock, Y);

                                Y += DistanceY;
                                if (Y >= 3800)
                                {
                                    Y = 100;
                                    X += 300;
                                }

                                for (j = 0; j < 24; j++)
                                {
                                    newBlock.Position[j] = posNodes[i].Pos[j];
                                }

                                newBlock.Item_Speed = posNodes[i].Speed;
                                newBlock.Item_Delay = posNodes[i].Delay;
                                newBlock.Item_Music_Number = posNodes[i].Music_Number;
                                newBlock.Item_Music_State = posNodes[i].Music_State;

                                // Speeds above 199 mark a special motion, and its label text is
                                // replaced as well.
                                if (newBlock.Item_Speed > 199)
                                {
                                    newBlock.Is_Special_Item = true;
                                    newBlock.Text_Content.Text = "特殊动作";
                                }
                                // Item_be_Connected records that an arrow leads into this block.
                                // The arrow is built just below.
                                newBlock.Item_be_Connected = true;
                                newBlock._Is_Seted = true;

                                // Uses the same arrow shape as for loop blocks, ending at this
                                // block's top, which Y − DistanceY gives after the step above.
                                StylusPoint p = new StylusPoint(X + 16 * 3, Y - 16 * 1 - 11 - DistanceY);
                                StylusPoint p1 = new StylusPoint(X + 16 * 3, Y - DistanceY);

                                StylusPoint p2 = new StylusPoint(p1.X, p1.Y);
                                StylusPoint p3 = new StylusPoint(p2.X - 3, p2.Y + 2 - 8);

                                StylusPoint p4 = new StylusPoint(p1.X, p1.Y);
                                StylusPoint p5 = new StylusPoint(p4.X + 3, p4.Y + 2 - 8);

                                StylusPointCollection mySPC = new StylusPointCollection();
                                mySPC.Add(p);
                                mySPC.Add(p1);
                                mySPC.Add(p2);
                                mySPC.Add(p3);
                                mySPC.Add(p4);
                                mySPC.Add(p5);

                                Stroke sk = new Stroke(mySPC);
                                sk.DrawingAttributes.Width = 4;
                                sk.DrawingAttributes.Height = 4;
                                sk.DrawingAttributes.Color = Colors.Aqua;
                                sk.DrawingAttributes.IsHighlighter = false;

                                // The predecessor is the start block or a motion block, so the
                                // connection type is Start and the parent is an ActionRectangle.
                                if (isfirstLaterAction == false)
                                {
                                    Connector conn = new Connector();
                                    conn.ConnectorStroke = sk;
                                    conn.ConnectionType = Connector.ConnectType.Start;
                                    conn.Child = newBlock;
                                    ActionRectangle temp = Works[current][current_number - 1] as ActionRectangle;
                                    conn.Parent = temp;
                                    newBlock._connect_from = conn;
                                    temp._connect_to = conn;
                                    temp.Item_Connected = true;

                                    Works[current][current_number - 1] = temp;
                                    Works[current][current_number] = newBlock;
                                    Works_Strokes[current][current_number - 1] = sk;
                                }
                                else
                                {
                                    // The predecessor is a finished loop block, so the type is
                                    // LoopEndToNormal and the parent is a LoopItemVerLabView.
                                    Connector conn = new Connector();
                                    conn.ConnectorStroke = sk;
                                    conn.ConnectionType = Connector.ConnectType.LoopEndToNormal;
                                    conn.Child = newBlock;
                                    LoopItemVerLabView temp = Works[current][current_number - 1] as LoopItemVerLabView;
                                    conn.Parent = temp;
                                    newBlock._connect_from = conn;
                                    temp._connect_to = conn;
                                    temp.Item_Connected = true;

                                    Works[current][current_number - 1] = temp;
                                    Works[current][current_number] = newBlock;
                                    Works_Strokes[current][current_number - 1] = sk;
                                }
                                

                                // A motion block takes exactly one slot and clears the flag, so
                                // the following block links to it as an ActionRectangle.
                                isfirstLaterAction = false;
                                current_number++;
                            }
                        }
                        else
                        {
                            // Inside an open loop, a node either closes the loop or is added as a
                            // middle entry.
                            if (posNodes[i].Is_Loop_End == true)
                            {
                                LoopStart = false;

                                // For the closing node, the loop block is read back from the slot
                                // reserved when the loop began. The block grows by one row and is
                                // marked with Loop_Seted.
                                if (posNodes[i].Is_Loop_Start == false)
                                {
                                    LoopItemVerLabView newBlock = Works[current][current_number] as LoopItemVerLabView;
                                    newBlock.ActionRectangleContainer.Height += 64;
                                    newBlock.Loop_Seted = true;

                                    ActionRectangle _ar = new ActionRectangle(ItemNumber);
                                    _ar.MouseDoubleClick += new MouseButtonEventHandler(InLoopRect_MouseDoubleClick);
                                    _ar.PreviewMouseDown += new MouseButtonEventHandler(NewRect_PreviewMouseDown);
                                    _ar.MouseLeftButtonUp += new MouseButtonEventHandler(InLoopRect_MouseLeftButtonUp);
                                    _ar.MouseLeftButtonDown += new MouseButtonEventHandler(InLoopRect_MouseLeftButtonDown);
                                    #region Menu
                                    ContextMenu contextMenu = new ContextMenu();
                                    System.Windows.Media.Effects.DropShadowEffect myDropShadowEffect = new System.Windows.Media.Effects.DropShadowEffect();
                                    contextMenu.Effect = myDropShadowEffect;
                                    contextMenu.Opacity = 0.8;
                                    MenuItem menu_EditPos = new MenuItem();
                                    menu_EditPos.Header = "编辑动作";
                                    menu_EditPos.Click += new RoutedEventHandler(EditMenu_Pos_Click);
                                    Separator separatorLine2 = new Separator();
                                    MenuItem menu_DeletePos_ins = new MenuItem();
                                    menu_DeletePos_ins.Header = "删除模块";
                                    menu_DeletePos_ins.Click += new RoutedEventHandler(EditMenu_inLoopPos_Delete_Cliced);
                                    contextMenu.Items.Add(menu_EditPos);
                                    contextMenu.Items.Add(separatorLine2);
                                    contextMenu.Items.Add(menu_DeletePos_ins);
                                    _ar.ContextMenu = contextMenu;
                                    #endregion

                                    // As for the first entry, Item_Content gives the index and,
                                    // plus one, the label. Example: a closing third entry gets
                                    // index 2, label 3 and top 138.
                                    _ar.Item_Number = newBlock.Item_Content;
                                    _ar.Text_Content.Text = (newBlock.Item_Content + 1).ToString();
                                    _ar.Item_Delay = posNodes[i].Delay;
                                    _ar.Item_Speed = posNodes[i].Speed;
                                    _ar.Item_Music_State = posNodes[i].Music_State;
                                    _ar.Item_Music_Number = posNodes[i].Music_Number;

                                    if (_ar.Item_Speed > 199)
                                    {
                                        _ar.Is_Special_Item = true;
                                    }

                                    for (j = 0; j < 24; j++)
                                    {
                                        _ar.Position[j] = posNodes[i].Pos[j];
                                    }

                                    _ar._Is_Seted = true;
                                    _ar.Is_In_Loop = true;

                                    newBlock.ActionRectangleContainer.Children.Add(_ar);
                                    newBlock.PosesinLoop[newBlock.Item_Content] = _ar;

                                    InkCanvas.SetLeft(_ar, 20);
                                    InkCanvas.SetTop(_ar, 10 + newBlock.Item_Content * 64);
                                    newBlock.Item_Content += 1;


                                    // The block is positioned only once the loop closes. Middle
                                    // entries never advance the column, so a loop of any length
                                    // takes one layout step plus the extra 146 units.
                                    InkCanvas.SetLeft(newBlock, X - 16 * 3 - 24);
                                    InkCanvas.SetTop(newBlock, Y);

                                    Y += DistanceY;
                                    if (Y >= 3800)
                                    {
                                        Y = 100;
                                        X += 300;
                                    }
                                    // The arrow and connector are built in the same two ways as
                                    // for a one-entry loop, picked by what the previous slot
                                    // holds.
                                    if (isfirstLaterAction == true)
                                    {
                                        newBlock.Item_Be_Connected = true;

                                        StylusPoint p = new StylusPoint(X + 16 * 3, Y - 16 * 1 - 11 - DistanceY);
                                        StylusPoint p1 = new StylusPoint(X + 16 * 3, Y - DistanceY);

                                        StylusPoint p2 = new StylusPoint(p1.X, p1.Y);
                                        StylusPoint p3 = new StylusPoint(p2.X - 3, p2.Y + 2 - 8);

                                        StylusPoint p4 = new StylusPoint(p1.X, p1.Y);
                                        StylusPoint p5 = new StylusPoint(p4.X + 3, p4.Y + 2 - 8);


                                        StylusPointCollection mySPC = new StylusPointCollection();
                                        mySPC.Add(p);
                                        mySPC.Add(p1);
                                        mySPC.Add(p2);
                                        mySPC.Add(p3);
                                        mySPC.Add(p4);
                                        mySPC.Add(p5);

                                        Stroke sk = new Stroke(mySPC);
                                        sk.DrawingAttributes.Width = 4;
                                        sk.DrawingAttributes.Height = 4;
                                        sk.DrawingAttributes.Color = Colors.Aqua;
                                        sk.DrawingAttributes.IsHighlighter = false;


                                        Connector conn = new Connector();
                                        conn.ConnectorStroke = sk;
                                        conn.ConnectionType = Connector.ConnectType.LoopEndToStart;
                                        conn.Child = newBlock;
                                        LoopItemVerLabView temp = Works[current][current_number - 1] as LoopItemVerLabView;
                                        conn.Parent = temp;
                                        newBlock._connect_from = conn;
                                        temp._connect_to = conn;
                                        temp.Item_Connected = true;

                                        Works[current][current_number - 1] = temp;
                                        Works_Strokes[current][current_number - 1] = sk;
                                    }
                                    else
                                    {
                                        newBlock.Item_Be_Connected = true;

                                        StylusPoint p = new StylusPoint(X + 16 * 3, Y - 16 * 1 - 11 - DistanceY);
                                        StylusPoint p1 = new StylusPoint(X + 16 * 3, Y - DistanceY);

                                        StylusPoint p2 = new StylusPoint(p1.X, p1.Y);
                                        StylusPoint p3 = new StylusPoint(p2.X - 3, p2.Y + 2 - 8);

                                        StylusPoint p4 = new StylusPoint(p1.X, p1.Y);
                                        StylusPoint p5 = new StylusPoint(p4.X + 3, p4.Y + 2 - 8);


                                        StylusPointCollection mySPC = new StylusPointCollection();
                                        mySPC.Add(p);
                                        mySPC.Add(p1);
                                        mySPC.Add(p2);
                                        mySPC.Add(p3);
                                        mySPC.Add(p4);
                                        mySPC.Add(p5);

                                        Stroke sk = new Stroke(mySPC);
                                        sk.DrawingAttributes.Width = 4;
                                        sk.DrawingAttributes.Height = 4;
                                        sk.DrawingAttributes.Color = Colors.Aqua;
                                        sk.DrawingAttributes.IsHighlighter = false;


                                        Connector conn = new Connector();
                                        conn.ConnectorStroke = sk;
                                        conn.ConnectionType = Connector.ConnectType.LoopStartToNormal;
                                        conn.Child = newBlock;
                                        ActionRectangle temp = Works[current][current_number - 1] as ActionRectangle;
                                        conn.Parent = temp;
                                        newBlock._connect_from = conn;
                                        temp._connect_to = conn;
                                        temp.Item_Connected = true;

                                        Works[current][current_number - 1] = temp;
                                        Works_Strokes[current][current_number - 1] = sk;
                                    }

                                    // Writes the closed loop block back to its slot and moves the
                                    // index past it.
                                    Works[current][current_number] = newBlock;
                                    current_number++;

                                    Y += 146;
                                    isfirstLaterAction = true;
                                }
                            }
                            else
                            {
                                // A middle entry only extends the loop block held at the reserved
                                // slot. It adds one more row but no arrow and no layout step, and
                                // the slot index stays where it is.
                                LoopItemVerLabView newBlock = Works[current][current_number] as LoopItemVerLabView;
                                newBlock.ActionRectangleContainer.Height += 64;

                                // Middle entries use the parameterless constructor and are filled
                                // from the node the same way as the first and last entries.
                                ActionRectangle _ar = new ActionRectangle();
                                _ar.Is_In_Loop = true;
                                _ar._Is_Seted = true;
                                _ar.Item_Speed = posNodes[i].Speed;
                                _ar.Item_Delay = posNodes[i].Delay;
                                _ar.Item_Music_State = posNodes[i].Music_State;
                                _ar.Item_Music_Number = posNodes[i].Music_Number;

                                if (_ar.Item_Speed > 199)
                                {
                                    _ar.Is_Special_Item = true;
                                }

                                for (j = 0; j < 24; j++)
                                {
                                    _ar.Position[j] = posNodes[i].Pos[j];
                                }

                                _ar.MouseDoubleClick += new MouseButtonEventHandler(InLoopRect_MouseDoubleClick);
                                _ar.PreviewMouseDown += new MouseButtonEventHandler(NewRect_PreviewMouseDown);
                                _ar.MouseLeftButtonUp += new MouseButtonEventHandler(InLoopRect_MouseLeftButtonUp);
                                _ar.MouseLeftButtonDown += new MouseButtonEventHandler(InLoopRect_MouseLeftButtonDown);
                                #region Menu
                                ContextMenu contextMenu = new ContextMenu();
                                System.Windows.Media.Effects.DropShadowEffect myDropShadowEffect = new System.Windows.Media.Effects.DropShadowEffect();
                                contextMenu.Effect = myDropShadowEffect;
                                contextMenu.Opacity = 0.8;
                                MenuItem menu_EditPos = new MenuItem();
                                menu_EditPos.Header = "编辑动作";
                                menu_EditPos.Click += new RoutedEventHandler(EditMenu_Pos_Click);
                                Separator separatorLine2 = new Separator();
                                MenuItem menu_DeletePos_ins = new MenuItem();
                                menu_DeletePos_ins.Header = "删除模块";
                                menu_DeletePos_ins.Click += new RoutedEventHandler(EditMenu_inLoopPos_Delete_Cliced);
                                contextMenu.Items.Add(menu_EditPos);
                                contextMenu.Items.Add(separatorLine2);
                                contextMenu.Items.Add(menu_DeletePos_ins);
                                _ar.ContextMenu = contextMenu;
                                #endregion

                                // Index and label come from the entry count before it is raised
                                // below. Example: the second entry gets index 1, label 2 and top
                                // 74.
                                _ar.Item_Number = newBlock.Item_Content;
                                _ar.Text_Content.Text = (newBlock.Item_Content + 1).ToString();
                                newBlock.ActionRectangleContainer.Children.Add(_ar);
                                newBlock.PosesinLoop[newBlock.Item_Content] = _ar;

                                InkCanvas.SetLeft(_ar, 20);
                                InkCanvas.SetTop(_ar, 10 + newBlock.Item_Content * 64);
                                // Stores the same loop block reference back into its slot. The
                                // block itself is not replaced.
                                Works[current][current_number] = newBlock;
                                newBlock.Item_Content += 1;
                            }
                        }
                        #endregion
                    }
                    
                }
                #endregion

                // After the pass, only group 1 is put on the canvas. The other groups stay in
                // Works and Works_Strokes only.
                if (MultiWork == false)
                {
                    WorkSpace.Children.Clear();
                    // If the file holds no group 1, the canvas stays empty, but the number buttons
                    // below are still built.
                    if (Works.ContainsKey(1))
                    {
                        // Null slots are skipped. They are left by skipped nodes and by loops that
                        // used several nodes but only one slot.
                        foreach (UIElement element in Works[1])
                        {
                            if (element != null)
                            {
                                WorkSpace.Children.Add(element);
                            }
                        }
                    }

                    WorkSpace.Strokes.Clear();
                    if (Works_Strokes.ContainsKey(1))
                    {
                        // Null stroke entries, left wherever slots stayed empty, are skipped the
                        // same way.
                        foreach (Stroke sk in Works_Strokes[1])
                        {
                            if (sk != null)
                            {
                                WorkSpace.Strokes.Add(sk);
                            }
                        }
                    }

                    // Last_Button_Num, the current-number label and the jump box are all set to 1
                    // to match the group being shown.
                    Last_Button_Num = 1;
                    NumberNow.Text = "1";
                    JumpToNumber.Text = "1";
                    // The buttons are rebuilt from scratch, one NumberControl per group, each
                    // wired to currentNumber_MouseLeftButtonUp.
                    NumberContainer.Children.Clear();
                    foreach (int num in Works.Keys)
                    {
                        NumberControl temp_num = new NumberControl(num);
                        temp_num.MouseLeftButtonUp += new MouseButtonEventHandler(currentNumber_MouseLeftButtonUp);
                        NumberContainer.Children.Add(temp_num);
                    }
                }
                else
                {
                    // This branch runs when some node had group number 1. It resets the canvas,
                    // ink, labels and buttons to group 1 with the same steps.
                    WorkSpace.Children.Clear();
                    if (Works.ContainsKey(1))
                    {
                        foreach (UIElement element in Works[1])
                        {
                            if (element != null)
                            {
                                WorkSpace.Children.Add(element);
                            }
                        }
                    }

                    WorkSpace.Strokes.Clear();
                    if (Works_Strokes.ContainsKey(1))
                    {
                        foreach (Stroke sk in Works_Strokes[1])
                        {
                            if (sk != null)
                            {
                                WorkSpace.Strokes.Add(sk);
                            }
                        }
                    }

                    Last_Button_Num = 1;
                    NumberNow.Text = "1";
                    JumpToNumber.Text = "1";
                    NumberContainer.Children.Clear();
                    // SortedDictionary gives the buttons ascending group order. Example: a file
                    // listing groups 5, 1, 2 yields buttons 1, 2, 5.
                    foreach (int num in Works.Keys)
                    {
                        NumberControl temp_num = new NumberControl(num);
                        temp_num.MouseLeftButtonUp += new MouseButtonEventHandler(currentNumber_MouseLeftButtonUp);
                        NumberContainer.Children.Add(temp_num);
                    }
                }
            }
        }

    }
}
