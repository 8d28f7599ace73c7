/*
 * Rebuilds the flowchart editor from pose records uploaded through the serial port. Once the
 * upload dialog reports success, every workspace's blocks, arrows and selector buttons are
 * recreated from scratch. Records are read in order and grouped by their workspace number: the
 * first record of each group becomes the start block, and the rest become action blocks or loop
 * blocks holding inner actions. Each block is wired to the one before it by a Connector and an ink
 * arrow. Blocks are kept per workspace in Works, arrows in Works_Strokes and start blocks in
 * Start_AR, all three replaced before parsing. Workspace 1 is then put on the canvas and the
 * number buttons are rebuilt from the workspace keys.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.IO.Ports;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using System.Runtime.Serialization.Formatters.Binary;
using System.Media;
using System.IO.IsolatedStorage;
using System.Windows.Resources;
using System.Windows.Ink;


namespace WPFRobotX
{
    /// <summary>
    /// FlowChartContent.xaml 的交互逻辑
    /// </summary>
    public partial class FlowChartContent : Window
    {
        /// <summary>
        /// Runs when the left button is released over the upload image. Nothing in the editor
        /// changes unless the dialog reports success. On success, everything on the canvas and in
        /// the three per-workspace dictionaries is discarded and replaced by the uploaded program.
        /// </summary>
        private void UpLoadImg_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The 24000 ms read timeout is in force only while the upload window is being
            // constructed with the port. It is set back to 2000 ms before the dialog is shown, so
            // the dialog itself runs with the shorter timeout.
            _serialPort.ReadTimeout = 24000;
            UploadPositionWindow upw = new UploadPositionWindow(_serialPort);
            _serialPort.ReadTimeout = 2000;
            upw.ShowDialog();
            if (upw.Is_Successed)
            {
                // CopyTo fills a new array of the same length from index 0, so indexes in posDatas
                // follow the dialog's record order.
                PosData[] posDatas = new PosData[upw.Up_Load_Datas.Length];
                upw.Up_Load_Datas.CopyTo(posDatas, 0);
                Menu_Button1.IsChecked = true;

                // The canvas and the three dictionaries are emptied first, so blocks and arrows
                // from before the upload cannot mix with the rebuilt ones; every key written below
                // comes from the uploaded records.
                WorkSpace.Children.Clear();
                WorkSpace.Strokes.Clear();
                Works = new SortedDictionary<int, UIElement[]>();
                Works_Strokes = new SortedDictionary<int, Stroke[]>();
                Start_AR = new SortedDictionary<int, ActionRectangle>();

                // tempx and tempy form a layout cursor: each block is placed at the cursor, and
                // the cursor then moves down one row. Both are reset for every new workspace.
                double tempx = 450;//实时创建功作台位置的计算变量
                double tempy = 100;

                int length = posDatas.Length;
                // currentNumber tracks the workspace being built. Starting it at -1 makes the
                // first record always count as a new workspace, provided no record carries -1 as
                // its number.
                int currentNumber = -1;
                // Counts every later record with this number, not only the adjacent ones, and
                // sizes both arrays of the workspace.
                int currentCount = 0;//当前功作台动作数
                // _count is the next free slot in Works[currentNumber]. Slot 0 always holds the
                // start block, so _count restarts at 1 for each workspace. While a loop is open,
                // slot _count already holds that loop block, and _count is advanced only once the
                // loop is closed.
                int _count = 0;

                // firstloopAR becomes true once any record belongs to workspace 1. It chooses
                // between the two display paths at the end.
                bool firstloopAR = false;
                // True from a loop-start record until its loop-end record. While it is set,
                // records are added into the open loop instead of becoming new blocks.
                bool Is_loop_Flag = false;//标记是否已经出现了循环标识
                // True when slot _count - 1 holds a LoopItemVerLabView rather than an
                // ActionRectangle. It decides both the cast used to fetch the previous block and
                // the ConnectionType written on the new Connector.
                bool Is_ItemConnectLoop = false;//判断动作连接标志是否是循环模块
                

                // Each record falls into one case. It either opens a new workspace, or it is read
                // outside a loop (loop start, skipped null pose, or ordinary action), or it is
                // read while a loop is open (middle inner action or loop end).
                for (int i = 0; i < length; i++)
                {
                    // Only the first sighting matters; the flag is never cleared in this method.
                    if (posDatas[i].number == 1 && !firstloopAR)
                    {
                        firstloopAR = true;
                    }

                    // A change of number opens a new workspace, so the records of one workspace
                    // are expected to arrive together. The record that opens a workspace always
                    // becomes its start block, whatever its loop flags say.
                    if (currentNumber != posDatas[i].number)
                    {
                        currentNumber = posDatas[i].number;
                        currentCount = 0;
                        tempx = 450;
                        tempy = 100;
                        // Counts forward from i to the end of the array. For example, numbers
                        // 1,1,1,2,2 give currentCount 3 at i = 0 and 2 at i = 3.
                        for (int j = i; j < length; j++)
                        {
                            if (posDatas[j].number == currentNumber)
                            {
                                currentCount++;
                            }
                        }

                        // There is one slot per record, but a loop uses several records and only
                        // one slot, and a record without a pose uses none, so trailing slots can
                        // stay null; the display code at the end skips nulls. The arrow array is
                        // one shorter because the arrow into slot k is stored at k - 1: 3 records
                        // give 3 block slots and 2 arrow slots. currentCount includes record i
                        // itself, so it is at least 1.
                        Works[currentNumber] = new UIElement[currentCount];
                        Works_Strokes[currentNumber] = new Stroke[currentCount - 1];

                        // This local shadows the Start_AR dictionary field for the rest of this
                        // branch, which is why the dictionary is reached through this.Start_AR
                        // further down.
                        ActionRectangle Start_AR = new ActionRectangle();
                        // Starts the block's own "maketostart" storyboard. The as-cast yields null
                        // if that resource is not a Storyboard.
                        Storyboard s1 = Start_AR.FindResource("maketostart") as Storyboard;
                        s1.Begin();
                        // The start block gets a fresh 24-value array and the whole pose is copied
                        // into it. The other block kinds below copy element by element into the
                        // Position array they already own.
                        Start_AR.Position = new double[24];
                        posDatas[i].Pos.CopyTo(Start_AR.Position, 0);
                        Start_AR.Item_Speed = posDatas[i].Speed;
                        Start_AR.Item_Delay = posDatas[i].Delay;
                        Start_AR.Item_Music_Number = posDatas[i].Music_Number;
                        Start_AR.Item_Music_State = posDatas[i].Music_State;
                        // Unlike an ordinary action, the start block's menu offers removing the
                        // start flag instead of setting it, and it has no copy entry.
                        ContextMenu cm = new ContextMenu();
                        DropShadowEffect mydse = new DropShadowEffect();
                        cm.Effect = mydse;
                        cm.Opacity = 0.8;
                        MenuItem disable = new MenuItem();
                        disable.Header = "取消开始设定";
                        disable.Click += new RoutedEventHandler(Remove_Start_Flag_Click);
                        Separator pop1 = new Separator();
                        MenuItem editAction = new MenuItem();
                        editAction.Header = "编辑动作";
                        editAction.Click += new RoutedEventHandler(EditMenu_Pos_Click);
                        Separator pop2 = new Separator();
                        MenuItem connectAction = new MenuItem();
                        connectAction.Header = "连接模块";
                        connectAction.Click += new RoutedEventHandler(Menu_ConnetPos_Click);
                        Separator pop3 = new Separator();
                        MenuItem deleteAction = new MenuItem();
                        deleteAction.Header = "删除模块";
                        deleteAction.Click += new RoutedEventHandler(Menu_DeletePos_Click);
                        MenuItem clearConnect = new MenuItem();
                        clearConnect.Header = "清除连接";
                        clearConnect.Click += new RoutedEventHandler(Clear_Connector_Click);
                        cm.Items.Add(disable);
                        cm.Items.Add(pop1);
                        cm.Items.Add(editAction);
                        cm.Items.Add(pop2);
                        cm.Items.Add(connectAction);
                        cm.Items.Add(pop3);
                        cm.Items.Add(deleteAction);
                        cm.Items.Add(clearConnect);
                        Start_AR.ContextMenu = cm;
                        Start_AR.MouseDoubleClick += new MouseButtonEventHandler(NewRect_MouseDoubleClick);
                        Start_AR.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(NewRect_PreviewMouseLeftButtonDown);
                        Start_AR.PreviewMouseDown += new MouseButtonEventHandler(NewRect_PreviewMouseDown);
                        Start_AR.MouseLeftButtonDown += new MouseButtonEventHandler(NewRect_MouseLeftButtonDown);
                        Start_AR.MouseLeftButtonUp += new MouseButtonEventHandler(NewRect_MouseLeftButtonUp);
                        Start_AR.MouseEnter += new MouseEventHandler(NewRect_MouseEnter);
                        Start_AR.MouseLeave += new MouseEventHandler(NewRect_MouseLeave);
                        // Marks this block as the workspace's start block, with its pose already
                        // filled in from the upload.
                        Start_AR.Is_Start_Item = true;
                        Start_AR._Is_Seted = true;
                        // The start block always sits at 450 by 100, the top of the first column,
                        // since the cursor was just reset.
                        InkCanvas.SetLeft(Start_AR, tempx);
                        InkCanvas.SetTop(Start_AR, tempy);
                        
                        // Item_Belonged stores the workspace number this start block belongs to.
                        Start_AR._Is_Loop_End = true;
                        Start_AR.Item_Belonged = currentNumber;


                        // Stored through this. so it reaches the dictionary field rather than the
                        // local block. There is one start block per workspace number.
                        this.Start_AR[currentNumber] = Start_AR;
                        // Moves the cursor one row down. When a step lands on or past 3800, the
                        // cursor restarts at 100 in a new column 300 to the right, for example
                        // tempx 450 becomes 750.
                        tempy += DistanceY;
                        if (tempy >= 3800)
                        {
                            tempy = 100;
                             tempx += 300;
                        }

                        // Slot 0 of every workspace is the start block. Setting _count to 1 makes
                        // the next block link back to it.
                        Works[currentNumber][0] = Start_AR;
                        _count = 1;
                        // The previous block is now the start block, an ActionRectangle, and no
                        // loop is open, so both flags are cleared. continue skips the
                        // block-building code below for this record.
                        Is_ItemConnectLoop = false;
                        Is_loop_Flag = false;
                        continue;
                    }


                    // Outside an open loop, a record either starts a loop, is skipped for having
                    // no pose, or becomes an ordinary action block.
                    if (!Is_loop_Flag)
                    {
                        if (posDatas[i].Is_Loop_Start)
                        {
                            // The repeat count comes from Loop_Time, which is also written to
                            // Loop_Number and shown as text.
                            LoopItemVerLabView lv = new LoopItemVerLabView(posDatas[i].Loop_Time);
                            // The inner container starts one 64-high row tall, for the action
                            // carried by this loop-start record; each further inner action adds
                            // 64.
                            lv.ActionRectangleContainer.Height = 64;
                            lv.Loop_Number = posDatas[i].Loop_Time;
                            lv.LoopNumberTextBlock.Text = posDatas[i].Loop_Time.ToString();
                            lv.MouseLeftButtonDown += new MouseButtonEventHandler(LIVLV_MouseLeftButtonDown);
                            lv.MouseEnter += new MouseEventHandler(ActionRectangleContainer_MouseEnter);
                            lv.MouseLeave += new MouseEventHandler(ActionRectangleContainer_MouseLeave);
                            lv.PreviewMouseDown += new MouseButtonEventHandler(LIVLV_PreviewMouseDown);
                            lv.MouseLeftButtonUp += new MouseButtonEventHandler(LIVLV_MouseLeftButtonUp);

                            // The loop block's own menu edits the repeat count, connects, deletes,
                            // clears connections or copies the loop.
                            ContextMenu cmn = new ContextMenu();
                            cmn.Opacity = 0.8;
                            MenuItem editLoopN = new MenuItem();
                            editLoopN.Header = "设置循环次数";
                            editLoopN.Click += new RoutedEventHandler(Edit_Menu_Loop_Click);
                            Separator popn1 = new Separator();
                            MenuItem loopConnect = new MenuItem();
                            loopConnect.Header = "连接模块";
                            loopConnect.Click += new RoutedEventHandler(Menu_ConnetPos_Click);
                            Separator popn2 = new Separator();
                            MenuItem deleteModle = new MenuItem();
                            deleteModle.Header = "删除模块";
                            deleteModle.Click += new RoutedEventHandler(Menu_LoopDelete_Click);
                            MenuItem loopClear = new MenuItem();
                            loopClear.Header = "清除连接";
                            loopClear.Click += new RoutedEventHandler(Menu_LoopConnectorClear_Click);
                            MenuItem loopCopy = new MenuItem();
                            loopCopy.Header = "复制";
                            loopCopy.Click += new RoutedEventHandler(Loop_Copy_Click);
                            Separator popn3 = new Separator();
                            cmn.Items.Add(editLoopN);
                            cmn.Items.Add(popn1);
                            cmn.Items.Add(loopConnect);
                            cmn.Items.Add(popn2);
                            cmn.Items.Add(deleteModle);
                            cmn.Items.Add(loopClear);
                            cmn.Items.Add(popn3);
                            cmn.Items.Add(loopCopy);
                            lv.ContextMenu = cmn;
                        
                            // The loop-start record's own pose becomes the first inner action of
                            // the loop.
                            ActionRectangle newBlock = new ActionRectangle();
                            newBlock.MouseDoubleClick += new MouseButtonEventHandler(InLoopRect_MouseDoubleClick);
                            newBlock.PreviewMouseDown += new MouseButtonEventHandler(NewRect_PreviewMouseDown);
                            newBlock.MouseLeftButtonUp += new MouseButtonEventHandler(InLoopRect_MouseLeftButtonUp);
                            newBlock.MouseLeftButtonDown += new MouseButtonEventHandler(InLoopRect_MouseLeftButtonDown);
                            ContextMenu cm1 = new ContextMenu();
                            DropShadowEffect mydse1 = new DropShadowEffect();
                            cm1.Effect = mydse1;
                            cm1.Opacity = 0.8;
                            MenuItem editAction1 = new MenuItem();
                            editAction1.Header = "编辑动作";
                            editAction1.Click += new RoutedEventHandler(EditMenu_Pos_Click);
                            Separator pop1 = new Separator();
                            MenuItem inLoopDlete = new MenuItem();
                            inLoopDlete.Header = "删除模块";
                            inLoopDlete.Click += new RoutedEventHandler(EditMenu_inLoopPos_Delete_Cliced);
                            cm1.Items.Add(editAction1);
                            cm1.Items.Add(pop1);
                            cm1.Items.Add(inLoopDlete);
                            newBlock.ContextMenu = cm1;
                            

                            // Item_Number is the zero-based index inside the loop, and the visible
                            // label is one more, so the first inner action shows "1".
                            newBlock.Item_Number = lv.Item_Content;
                            newBlock.Text_Content.Text = (lv.Item_Content + 1).ToString();
                            newBlock.Item_Delay = posDatas[i].Delay;
                            newBlock.Item_Speed = posDatas[i].Speed;
                            newBlock.Item_Music_State = posDatas[i].Music_State;
                            newBlock.Item_Music_Number = posDatas[i].Music_Number;
                            // A speed above 199 flags the block as special. Unlike ordinary
                            // actions, inner actions keep their number label.
                            if (newBlock.Item_Speed > 199)
                            {
                                newBlock.Is_Special_Item = true;
                            }
     
                            // Copies exactly 24 pose values into the block's existing Position
                            // array.
                            for (int j = 0; j < 24; j++)
                            {
                                newBlock.Position[j] = posDatas[i].Pos[j];
                            }

                            newBlock._Is_Seted = true;
                            newBlock.Is_In_Loop = true;
                            // The inner action is both shown in the loop's container and recorded
                            // in PosesinLoop under the same index.
                            lv.ActionRectangleContainer.Children.Add(newBlock);
                            lv.PosesinLoop[lv.Item_Content] = newBlock;
                            // Inner actions stack 64 apart starting at 10, so with k as
                            // Item_Content the top is 10 + 64k: 10, 74 and 138 for the first
                            // three. This matches the container growing by 64 per action.
                            InkCanvas.SetLeft(newBlock, 20);
                            InkCanvas.SetTop(newBlock, 10 + lv.Item_Content * 64);

                            // Item_Content is advanced only after its value has served as index,
                            // label and position, so it always equals the number of inner actions
                            // added.
                            lv.Item_Content++;

                            // The loop block takes slot _count without advancing _count, so
                            // records that follow inside the loop find it again at
                            // Works[currentNumber][_count].
                            Works[currentNumber][_count] = lv;
                                

                            // A record flagged both as loop start and loop end is a one-action
                            // loop, which is placed and linked at once. Otherwise the loop stays
                            // open and is placed when its end record arrives.
                            if (!posDatas[i].Is_Loop_End)
                            {
                                Is_loop_Flag = true;
                                continue;
                            }
                            else
                            {

                                // Loop blocks are placed 72 to the left of the column used for
                                // action blocks, while arrows keep the same x of tempx + 48.
                                InkCanvas.SetLeft(lv, tempx - 72);
                                InkCanvas.SetTop(lv, tempy);
                                tempy += DistanceY;
                                if (tempy >= 3800)
                                {
                                    tempy = 100;
                                    tempx += 300;
                                }

                                // The previous slot holds a loop, so this is a loop-to-loop link.
                                if (Is_ItemConnectLoop == true)
                                {
                                    lv.Item_Be_Connected = true;
                                    // tempy was already moved one row down, so tempy - DistanceY
                                    // is this block's top. The stroke runs 27 down to that top,
                                    // then draws an arrowhead with wings 3 to each side and 6
                                    // above the tip. For example, tempx 450 and top 400 give a
                                    // line from (498, 373) to (498, 400), with wings at (495, 394)
                                    // and (501, 394).
                                    StylusPoint sp1 = new StylusPoint(tempx + 48, tempy - 27 - DistanceY);
                                    StylusPoint sp2 = new StylusPoint(tempx + 48, tempy - DistanceY);
                                    StylusPoint sp3 = new StylusPoint(tempx + 48, tempy - DistanceY);
                                    StylusPoint sp4 = new StylusPoint(tempx + 45, tempy - DistanceY - 6);
                                    StylusPoint sp5 = new StylusPoint(tempx + 48, tempy - DistanceY);
                                    StylusPoint sp6 = new StylusPoint(tempx + 51, tempy - DistanceY - 6);
                                    StylusPointCollection stylusPointsn = new StylusPointCollection();
                                    stylusPointsn.Add(sp1);
                                    stylusPointsn.Add(sp2);
                                    stylusPointsn.Add(sp3);
                                    stylusPointsn.Add(sp4);
                                    stylusPointsn.Add(sp5);
                                    stylusPointsn.Add(sp6);
                                    Stroke stroke = new Stroke(stylusPointsn);
                                    stroke.DrawingAttributes.Width = 4;
                                    stroke.DrawingAttributes.Height = 4;
                                    stroke.DrawingAttributes.Color = Colors.Aqua;
                                    stroke.DrawingAttributes.IsHighlighter = false;


                                    // ConnectionType encodes the two ends of a link, as set by the
                                    // four branches of this method: 1 is action to action, 2
                                    // action to loop, 3 loop to loop and 4 loop to action.
                                    Connector c = new Connector();
                                    c.ConnectorStroke = stroke;
                                    c.ConnectionType = Connector.linkType.direct_to_Loop;
                                    c.Child = lv;

                                    // The Connector is recorded on both ends, _connect_from on the
                                    // new block and _connect_to on the previous one. The arrow is
                                    // stored at the previous block's index.
                                    LoopItemVerLabView element = Works[currentNumber][_count - 1] as LoopItemVerLabView;
                                    c.Parent = element;
                                    lv._connect_from = c;
                                    element._connect_to = c;
                                    element.Item_Connected = true;
                                    Works[currentNumber][_count - 1] = element;
                                    Works_Strokes[currentNumber][_count - 1] = stroke;
                                    
                                }
                                else
                                {
                                    lv.Item_Be_Connected = true;
                                    StylusPoint sp1 = new StylusPoint(tempx + 48, tempy - 27 - DistanceY);
                                    StylusPoint sp2 = new StylusPoint(tempx + 48, tempy - DistanceY);
                                    StylusPoint sp3 = new StylusPoint(tempx + 48, tempy - DistanceY);
                                    StylusPoint sp4 = new StylusPoint(tempx + 45, tempy - DistanceY - 6);
                                    StylusPoint sp5 = new StylusPoint(tempx + 48, tempy - DistanceY);
                                    StylusPoint sp6 = new StylusPoint(tempx + 51, tempy - DistanceY - 6);
                                    StylusPointCollection stylusPointsn = new StylusPointCollection();
                                    stylusPointsn.Add(sp1);
                                    stylusPointsn.Add(sp2);
                                    stylusPointsn.Add(sp3);
                                    stylusPointsn.Add(sp4);
                                    stylusPointsn.Add(sp5);
                                    stylusPointsn.Add(sp6);
                                    Stroke stroke = new Stroke(stylusPointsn);
                                    stroke.DrawingAttributes.Width = 4;
                                    stroke.DrawingAttributes.Height = 4;
                                    stroke.DrawingAttributes.Color = Colors.Aqua;
                                    stroke.DrawingAttributes.IsHighlighter = false;


                                    Connector c = new Connector();
                                    c.ConnectorStroke = stroke;
                                    c.ConnectionType = Connector.linkType.to_LoopEnd_key;
                                    c.Child = lv;

                                    // The previous slot holds the start block or an ordinary
                                    // action, so this is an action-to-loop link.
                                    ActionRectangle element = Works[currentNumber][_count - 1] as ActionRectangle;
                                    c.Parent = element;
                                    lv._connect_from = c;
                                    element._connect_to = c;
                                    element.Item_Connected = true;
                                    Works[currentNumber][_count - 1] = element;
                                    Works_Strokes[currentNumber][_count - 1] = stroke;
                                }
                                
                                // Only now is _count advanced past the loop block.
                                Works[currentNumber][_count] = lv;
                                _count++;
                                // A loop block takes more vertical room than an action, so the
                                // cursor moves a further 146 beyond the normal row. This extra
                                // space is added after this row's wrap check.
                                tempy += 146;
                                // Tells the next block that its predecessor is a loop.
                                Is_ItemConnectLoop = true;
                            }

                            Is_loop_Flag = false;
                            continue;
                        }
                        else if (posDatas[i].Pos == null)
                        {
                            // A record read outside a loop with no pose produces no block, takes
                            // no slot and leaves _count unchanged.
                            continue;
                        }
                        else
                        {
                            // Ordinary actions are numbered from ItemNumber, which grows by one
                            // for each such block across all workspaces. Only this case advances
                            // it.
                            ActionRectangle _AR = new ActionRectangle(ItemNumber);
                            ItemNumber++;
                            // The ordinary action's menu has set-as-start and copy entries that
                            // the start block's menu lacks.
                            ContextMenu cp1 = new ContextMenu();
                            DropShadowEffect mydse1 = new DropShadowEffect();
                            cp1.Effect = mydse1;
                            cp1.Opacity = 0.8;
                            MenuItem SetStartFlag = new MenuItem();
                            SetStartFlag.Header = "设为开始";
                            SetStartFlag.Click += new RoutedEventHandler(Menu_SetAsStart_Click);
                            Separator p1 = new Separator();
                            MenuItem editAction1 = new MenuItem();
                            editAction1.Header = "编辑动作";
                            editAction1.Click += new RoutedEventHandler(EditMenu_Pos_Click);
                            Separator p2 = new Separator();
                            MenuItem connectAction1 = new MenuItem();
                            connectAction1.Header = "连接模块";
                            connectAction1.Click += new RoutedEventHandler(Menu_ConnetPos_Click);
                            Separator p3 = new Separator();
                            MenuItem DeleteAction1 = new MenuItem();
                            DeleteAction1.Header = "删除模块";
                            DeleteAction1.Click += new RoutedEventHandler(Menu_DeletePos_Click);
                            MenuItem ClearConnect1 = new MenuItem();
                            ClearConnect1.Header = "清除连接";
                            ClearConnect1.Click += new RoutedEventHandler(Clear_Connector_Click);
                            MenuItem CopyItem1 = new MenuItem();
                            CopyItem1.Header = "复制";
                            CopyItem1.Click += new RoutedEventHandler(Menu_Copy_Click);
                            Separator p4 = new Separator();
                            cp1.Items.Add(SetStartFlag);
                            cp1.Items.Add(p1);
                            cp1.Items.Add(editAction1);
                            cp1.Items.Add(p2);
                            cp1.Items.Add(connectAction1);
                            cp1.Items.Add(p3);
                            cp1.Items.Add(DeleteAction1);
                            cp1.Items.Add(ClearConnect1);
                            cp1.Items.Add(p4);
                            cp1.Items.Add(CopyItem1);
                            _AR.ContextMenu = cp1;
                            _AR.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(NewRect_PreviewMouseLeftButtonDown);
                            _AR.PreviewMouseDown += new MouseButtonEventHandler(NewRect_PreviewMouseDown);
                            _AR.MouseDoubleClick += new MouseButtonEventHandler(NewRect_MouseDoubleClick);
                            _AR.MouseLeftButtonDown += new MouseButtonEventHandler(NewRect_MouseLeftButtonDown);
                            _AR.MouseLeftButtonUp += new MouseButtonEventHandler(NewRect_MouseLeftButtonUp);
                            _AR.MouseEnter += new MouseEventHandler(NewRect_MouseEnter);
                            _AR.MouseLeave += new MouseEventHandler(NewRect_MouseLeave);
                            // The block is placed at the cursor before the cursor moves down, so
                            // the arrow built below points at this block's top.
                            InkCanvas.SetLeft(_AR, tempx);
                            InkCanvas.SetTop(_AR, tempy);
                            tempy += DistanceY;
                            if (tempy >= 3800)
                            {
                                tempy = 100;
                                tempx += 300;
                            }
                            

                            for (int j = 0; j < 24; j++)
                            {
                                _AR.Position[j] = posDatas[i].Pos[j];
                            }
                            _AR.Item_Speed = posDatas[i].Speed;
                            _AR.Item_Delay = posDatas[i].Delay;
                            _AR.Item_Music_Number = posDatas[i].Music_Number;
                            _AR.Item_Music_State = posDatas[i].Music_State;

                            // A speed above 199 marks the block as special and replaces its label
                            // with "特殊动作"; the speed value itself is kept.
                            if (_AR.Item_Speed > 199)
                            {
                                _AR.Is_Special_Item = true;
                                _AR.Text_Content.Text = "特殊动作";
                            }

                            // Every uploaded block after the start block is linked from its
                            // predecessor, so it is marked as connected into.
                            _AR.Item_be_Connected = true;
                            _AR._Is_Seted = true;

                            
                                // The arrow has the same shape as for loop blocks. It is built
                                // before the branch because both link kinds use it.
                                StylusPoint sp1 = new StylusPoint(tempx + 48, tempy - 27 - DistanceY);
                                StylusPoint sp2 = new StylusPoint(tempx + 48, tempy - DistanceY);
                                StylusPoint sp3 = new StylusPoint(tempx + 48, tempy - DistanceY);
                                StylusPoint sp4 = new StylusPoint(tempx + 45, tempy - DistanceY - 6);
                                StylusPoint sp5 = new StylusPoint(tempx + 48, tempy - DistanceY);
                                StylusPoint sp6 = new StylusPoint(tempx + 51, tempy - DistanceY - 6);
                                StylusPointCollection stylusPointsn = new StylusPointCollection();
                                stylusPointsn.Add(sp1);
                                stylusPointsn.Add(sp2);
                                stylusPointsn.Add(sp3);
                                stylusPointsn.Add(sp4);
                                stylusPointsn.Add(sp5);
                                stylusPointsn.Add(sp6);
                                Stroke stroke = new Stroke(stylusPointsn);
                                stroke.DrawingAttributes.Width = 4;
                                stroke.DrawingAttributes.Height = 4;
                                stroke.DrawingAttributes.Color = Colors.Aqua;
                                stroke.DrawingAttributes.IsHighlighter = false;
                            // false means slot _count - 1 holds the start block or an ordinary
                            // action, giving an action-to-action link; true means it holds a loop.
                            if (Is_ItemConnectLoop == false)
                            {
                                
                                Connector c = new Connector();
                                c.ConnectorStroke = stroke;
                                c.ConnectionType = Connector.linkType.to_child_item_direct;
                                c.Child = _AR;

                                ActionRectangle element = Works[currentNumber][_count - 1] as ActionRectangle;
                                c.Parent = element;
                                _AR._connect_from = c;
                                element._connect_to = c;
                                element.Item_Connected = true;
                                Works[currentNumber][_count - 1] = element;
                                // The new block takes slot _count and its incoming arrow goes to
                                // _count - 1, which keeps the rule that the arrow into slot k sits
                                // at k - 1.
                                Works[currentNumber][_count] = _AR;
                                //构造连接线
                                Works_Strokes[currentNumber][_count - 1] = stroke;
                            }
                            else
                            {

                                Connector c = new Connector();
                                c.ConnectorStroke = stroke;
                                c.ConnectionType = Connector.linkType.from_LoopEndItem_direct;
                                c.Child = _AR;

                                // The cast relies on Is_ItemConnectLoop matching what actually
                                // sits in the previous slot.
                                LoopItemVerLabView element = Works[currentNumber][_count - 1] as LoopItemVerLabView;
                                c.Parent = element;
                                _AR._connect_from = c;
                                element._connect_to = c;
                                element.Item_Connected = true;
                                Works[currentNumber][_count - 1] = element;
                                Works[currentNumber][_count] = _AR;
                                //构造连接线
                                Works_Strokes[currentNumber][_count - 1] = stroke;
                            }
                            
                            // The new block is an action, so the next block links from an action.
                            Is_ItemConnectLoop = false;
                               
                            _count++;
                        }
                    }
                    else
                    {
                        //检测是否是循环结束 循环结束开始处理循环的下一个数据
                        if (posDatas[i].Is_Loop_End)
                        {
                            // The end record closes the open loop, so the following record is read
                            // outside a loop again.
                            Is_loop_Flag = false;
                            //循环处理
                            if (!posDatas[i].Is_Loop_Start)
                            {
                                // The open loop is still at slot _count, because _count was not
                                // advanced when the loop was opened.
                                LoopItemVerLabView lv = Works[currentNumber][_count] as LoopItemVerLabView;
                                // The end record adds one more inner action, so the container
                                // grows by another 64 row. A loop of three records ends at 64 + 64
                                // + 64 = 192.
                                lv.ActionRectangleContainer.Height += 64;
                                // Loop_Seted is set only here, when a loop is closed by a separate
                                // end record, not for one-record loops.
                                lv.Loop_Seted = true;

                                // This inner action is built with ItemNumber as its argument, but
                                // the counter is not advanced here.
                                ActionRectangle newBlock = new ActionRectangle(ItemNumber);
                                newBlock.MouseDoubleClick += new MouseButtonEventHandler(InLoopRect_MouseDoubleClick);
                                newBlock.PreviewMouseDown += new MouseButtonEventHandler(NewRect_PreviewMouseDown);
                                newBlock.MouseLeftButtonUp += new MouseButtonEventHandler(InLoopRect_MouseLeftButtonUp);
                                newBlock.MouseLeftButtonDown += new MouseButtonEventHandler(InLoopRect_MouseLeftButtonDown);
                                ContextMenu cm1 = new ContextMenu();
                                DropShadowEffect mydse1 = new DropShadowEffect();
                                cm1.Effect = mydse1;
                                cm1.Opacity = 0.8;
                                MenuItem editAction1 = new MenuItem();
                                editAction1.Header = "编辑动作";
                                editAction1.Click += new RoutedEventHandler(EditMenu_Pos_Click);
                                Separator vvpop1 = new Separator();
                                MenuItem vvinLoopDlete = new MenuItem();
                                vvinLoopDlete.Header = "删除模块";
                                vvinLoopDlete.Click += new RoutedEventHandler(EditMenu_inLoopPos_Delete_Cliced);
                                cm1.Items.Add(editAction1);
                                cm1.Items.Add(vvpop1);
                                cm1.Items.Add(vvinLoopDlete);
                                newBlock.ContextMenu = cm1;
                                


                                // Index and label follow Item_Content, as for the first inner
                                // action.
                                newBlock.Item_Number = lv.Item_Content;
                                newBlock.Text_Content.Text = (lv.Item_Content + 1).ToString();
                                newBlock.Item_Delay = posDatas[i].Delay;
                                newBlock.Item_Speed = posDatas[i].Speed;
                                newBlock.Item_Music_State = posDatas[i].Music_State;
                                newBlock.Item_Music_Number = posDatas[i].Music_Number;
                                if (newBlock.Item_Speed > 199)
                                {
                                    newBlock.Is_Special_Item = true;
                                }
                                for (int j = 0; j < 24; j++)
                                {
                                    newBlock.Position[j] = posDatas[i].Pos[j];
                                }
                                newBlock._Is_Seted = true;
                                newBlock.Is_In_Loop = true;
                                lv.ActionRectangleContainer.Children.Add(newBlock);
                                lv.PosesinLoop[lv.Item_Content] = newBlock;
                                InkCanvas.SetLeft(newBlock, 20);
                                InkCanvas.SetTop(newBlock, 10 + lv.Item_Content * 64);

                                lv.Item_Content++;



                                // The loop is placed on the canvas only now, at the current
                                // cursor, so its position depends on the blocks before it and not
                                // on how many records it holds.
                                InkCanvas.SetLeft(lv, tempx - 72);
                                InkCanvas.SetTop(lv, tempy);
                                tempy += DistanceY;
                                if (tempy >= 3800)
                                {
                                    tempy = 100;
                                    tempx += 300;
                                }

                                // Linking follows the same rules as for a one-record loop: a
                                // previous loop gives type 3, a previous action type 2.
                                if (Is_ItemConnectLoop == true)
                                {
                                    lv.Item_Be_Connected = true;
                                    StylusPoint sp1 = new StylusPoint(tempx + 48, tempy - 27 - DistanceY);
                                    StylusPoint sp2 = new StylusPoint(tempx + 48, tempy - DistanceY);
                                    StylusPoint sp3 = new StylusPoint(tempx + 48, tempy - DistanceY);
                                    StylusPoint sp4 = new StylusPoint(tempx + 45, tempy - DistanceY - 6);
                                    StylusPoint sp5 = new StylusPoint(tempx + 48, tempy - DistanceY);
                                    StylusPoint sp6 = new StylusPoint(tempx + 51, tempy - DistanceY - 6);
                                    StylusPointCollection stylusPointsn = new StylusPointCollection();
                                    stylusPointsn.Add(sp1);
                                    stylusPointsn.Add(sp2);
                                    stylusPointsn.Add(sp3);
                                    stylusPointsn.Add(sp4);
                                    stylusPointsn.Add(sp5);
                                    stylusPointsn.Add(sp6);
                                    Stroke stroke = new Stroke(stylusPointsn);
                                    stroke.DrawingAttributes.Width = 4;
                                    stroke.DrawingAttributes.Height = 4;
                                    stroke.DrawingAttributes.Color = Colors.Aqua;
                                    stroke.DrawingAttributes.IsHighlighter = false;


                                    Connector c = new Connector();
                                    c.ConnectorStroke = stroke;
                                    c.ConnectionType = Connector.linkType.direct_to_Loop;
                                    c.Child = lv;

                                    LoopItemVerLabView element = Works[currentNumber][_count - 1] as LoopItemVerLabView;
                                    c.Parent = element;
                                    lv._connect_from = c;
                                    element._connect_to = c;
                                    element.Item_Connected = true;
                                    Works[currentNumber][_count - 1] = element;
                                    Works_Strokes[currentNumber][_count - 1] = stroke;
                                    
                                }
                                else
                                {
                                    lv.Item_Be_Connected = true;
                                    StylusPoint sp1 = new StylusPoint(tempx + 48, tempy - 27 - DistanceY);
                                    StylusPoint sp2 = new StylusPoint(tempx + 48, tempy - DistanceY);
                                    StylusPoint sp3 = new StylusPoint(tempx + 48, tempy - DistanceY);
                                    StylusPoint sp4 = new StylusPoint(tempx + 45, tempy - DistanceY - 6);
                                    StylusPoint sp5 = new StylusPoint(tempx + 48, tempy - DistanceY);
                                    StylusPoint sp6 = new StylusPoint(tempx + 51, tempy - DistanceY - 6);
                                    StylusPointCollection stylusPointsn = new StylusPointCollection();
                                    stylusPointsn.Add(sp1);
                                    stylusPointsn.Add(sp2);
                                    stylusPointsn.Add(sp3);
                                    stylusPointsn.Add(sp4);
                                    stylusPointsn.Add(sp5);
                                    stylusPointsn.Add(sp6);
                                    Stroke stroke = new Stroke(stylusPointsn);
                                    stroke.DrawingAttributes.Width = 4;
                                    stroke.DrawingAttributes.Height = 4;
                                    stroke.DrawingAttributes.Color = Colors.Aqua;
                                    stroke.DrawingAttributes.IsHighlighter = false;


                                    Connector c = new Connector();
                                    c.ConnectorStroke = stroke;
                                    c.ConnectionType = Connector.linkType.to_LoopEnd_key;
                                    c.Child = lv;

                                    ActionRectangle element = Works[currentNumber][_count - 1] as ActionRectangle;
                                    c.Parent = element;
                                    lv._connect_from = c;
                                    element._connect_to = c;
                                    element.Item_Connected = true;
                                    Works[currentNumber][_count - 1] = element;
                                    Works_Strokes[currentNumber][_count - 1] = stroke;
                                }
                                
                                // The closed loop stays in slot _count, and _count moves past it.
                                // The cursor gets the same extra 146 as for a one-record loop.
                                Works[currentNumber][_count] = lv;
                                _count++;
                                tempy += 146;
                                Is_ItemConnectLoop = true;
                            }
                        }
                        else
                        {
                            // A middle record of an open loop neither places nor links anything;
                            // it only adds an inner action to the loop at slot _count.
                            LoopItemVerLabView lv = Works[currentNumber][_count] as LoopItemVerLabView;
                            lv.ActionRectangleContainer.Height += 64;

                            // Middle inner actions use the parameterless constructor, the same as
                            // the first inner action of a loop.
                            ActionRectangle newBlock = new ActionRectangle();
                            newBlock.Is_In_Loop = true;
                            newBlock._Is_Seted = true;
                            newBlock.Item_Speed = posDatas[i].Speed;
                            newBlock.Item_Delay = posDatas[i].Delay;
                            newBlock.Item_Music_State = posDatas[i].Music_State;
                            newBlock.Item_Music_Number = posDatas[i].Music_Number;
                            if (newBlock.Item_Speed > 199)
                            {
                                newBlock.Is_Special_Item = true;
                            }
                            for (int j = 0; j < 24; j++)
                            {
                                newBlock.Position[j] = posDatas[i].Pos[j];
                            }
                            newBlock.MouseDoubleClick += new MouseButtonEventHandler(InLoopRect_MouseDoubleClick);
                            newBlock.PreviewMouseDown += new MouseButtonEventHandler(NewRect_PreviewMouseDown);
                            newBlock.MouseLeftButtonUp += new MouseButtonEventHandler(InLoopRect_MouseLeftButtonUp);
                            newBlock.MouseLeftButtonDown += new MouseButtonEventHandler(InLoopRect_MouseLeftButtonDown);
                            ContextMenu cm1 = new ContextMenu();
                            DropShadowEffect mydse1 = new DropShadowEffect();
                            cm1.Effect = mydse1;
                            cm1.Opacity = 0.8;
                            MenuItem editAction1 = new MenuItem();
                            editAction1.Header = "编辑动作";
                            editAction1.Click += new RoutedEventHandler(EditMenu_Pos_Click);
                            Separator vvpop1 = new Separator();
                            MenuItem vvinLoopDlete = new MenuItem();
                            vvinLoopDlete.Header = "删除模块";
                            vvinLoopDlete.Click += new RoutedEventHandler(EditMenu_inLoopPos_Delete_Cliced);
                            cm1.Items.Add(editAction1);
                            cm1.Items.Add(vvpop1);
                            cm1.Items.Add(vvinLoopDlete);
                            newBlock.ContextMenu = cm1;
                            

                            // For example, the second record of a loop gets Item_Number 1, label
                            // "2" and top 74.
                            newBlock.Item_Number = lv.Item_Content;
                            newBlock.Text_Content.Text = (lv.Item_Content + 1).ToString();

                            lv.ActionRectangleContainer.Children.Add(newBlock);
                            lv.PosesinLoop[lv.Item_Content] = newBlock;
                            InkCanvas.SetLeft(newBlock, 20);
                            InkCanvas.SetTop(newBlock, 10 + lv.Item_Content * 64);

                            // Writes the same loop back into the same slot; _count stays on the
                            // open loop.
                            Works[currentNumber][_count] = lv;

                            // Advanced last, after index, label and top have used the old value.
                            lv.Item_Content++;

                        }
                    }

                }


                // Both paths below do the same thing: they show workspace 1 and rebuild the number
                // buttons, whether or not a record of workspace 1 was seen.
                if (!firstloopAR)
                {
                    // The canvas is cleared again just before workspace 1's blocks are added.
                    WorkSpace.Children.Clear();
                    if (Works.ContainsKey(1))
                    {
                        // Skips null slots, which are left by records that produced no slot of
                        // their own: inner loop records and records without a pose.
                        foreach (UIElement ui in Works[1])
                        {
                            UIElement element = ui;
                            if (element != null)
                            {
                                WorkSpace.Children.Add(element);
                            }
                        }
                    }
                    // Arrow slots can stay null for the same reason, and those are skipped too.
                    WorkSpace.Strokes.Clear();
                    if (Works_Strokes.ContainsKey(1))
                    {
                        foreach (Stroke s in Works_Strokes[1])
                        {
                            Stroke element = s;
                            if (element != null)
                            {
                                WorkSpace.Strokes.Add(element);
                            }
                        }
                    }

                    // The current workspace number and both text fields are set to 1 even when no
                    // workspace 1 was uploaded, in which case the canvas stays empty.
                    Last_Button_Num = 1;
                    NumberNow.Text = "1";
                    JumpToNumber.Text = "1";


                    // Adds one NumberControl per uploaded workspace, in ascending number order
                    // because Works is a SortedDictionary.
                    NumberContainer.Children.Clear();
                    foreach (int j in Works.Keys)
                    {
                        int i = j;
                        NumberControl nc = new NumberControl(i);
                        // Each button's left-button release is handled by
                        // currentNumber_MouseLeftButtonUp.
                        nc.MouseLeftButtonUp += new MouseButtonEventHandler(currentNumber_MouseLeftButtonUp);
                        NumberContainer.Children.Add(nc);
                    }
                }
                else
                {
                    // Same steps as the branch above: workspace 1's blocks and arrows, the number
                    // fields, then the buttons.
                    WorkSpace.Children.Clear();
                    if (Works.ContainsKey(1))
                    {
                        foreach (UIElement ui in Works[1])
                        {
                            UIElement element = ui;
                            if (element != null)
                            {
                                WorkSpace.Children.Add(element);
                            }
                        }
                    }

                    WorkSpace.Strokes.Clear();
                    if (Works_Strokes.ContainsKey(1))
                    {
                        foreach (Stroke s in Works_Strokes[1])
                        {
                            Stroke element = s;
                            if (element != null)
                            {
                                WorkSpace.Strokes.Add(element);
                            }
                        }
                    }

                    Last_Button_Num = 1;
                    NumberNow.Text = "1";
                    JumpToNumber.Text = "1";
                    NumberContainer.Children.Clear();
                    foreach (int j in Works.Keys)
                    {
                        int i = j;
                        NumberControl nc = new NumberControl(i);
                        nc.MouseLeftButtonUp += new MouseButtonEventHandler(currentNumber_MouseLeftButtonUp);
                        NumberContainer.Children.Add(nc);
                    }
                }
            }
        }

    }
}
