/*
 * Builds and wires up the clickable blocks of the flowchart editor window. Creat_Special_Rec makes
 * numbered top-level action blocks, Creat_In_Loop_Rec makes a block for inside a loop from an
 * existing one, and Creat_StartRect places one rounded start block per stage and records it in
 * Start_AR. Each factory gives its block its own context menu and mouse handlers, so what a block
 * can do depends on which factory made it. Change_Selected_Button keeps exactly one controller
 * button red, and Menu_Copy_Click records what was copied in CopyType and Copy_Target and enables
 * paste on the workspace menu.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace WPFRobotX
{
    /// <summary>
    /// FlowChartContent.xaml 的交互逻辑
    /// </summary>
    public partial class FlowChartContent : Window
    {
        /// <summary>
        /// Makes a new block from _tartgetAR, carrying over Is_Special_Item and, only when the
        /// source is set, its delay, speed, music fields and positions. It uses the parameterless
        /// constructor, so unlike Creat_Special_Rec it does not take or advance ItemNumber. Its
        /// menu has only edit and delete, and delete goes to the in-loop delete handler rather than
        /// Menu_DeletePos_Click.
        /// </summary>
        private ActionRectangle Creat_In_Loop_Rec(ActionRectangle _tartgetAR){
            ActionRectangle newRect = new ActionRectangle();
            if (_tartgetAR.Is_Special_Item){
                newRect.Is_Special_Item = true;
            }
            if (_tartgetAR._Is_Seted){
                newRect.Item_Delay = _tartgetAR.Item_Delay;
                newRect.Item_Speed = _tartgetAR.Item_Speed;
                newRect.Item_Music_State = _tartgetAR.Item_Music_State;
                newRect.Item_Music_Number = _tartgetAR.Item_Music_Number;
                // Copies the source's entries into the new block's own Position starting at index
                // 0 instead of assigning the reference, so the two blocks keep separate
                // containers; the destination must be at least as long as the source or CopyTo
                // throws.
                _tartgetAR.Position.CopyTo(newRect.Position, 0);
                newRect._Is_Seted = true;
            }else{
                // An unset source yields an unset block with only the default speed of 30, the
                // same default Creat_Special_Rec uses.
                newRect.Item_Speed = 30;
            }

            // In-loop blocks use the InLoopRect_ handlers for double-click and left button up/down but
            // share NewRect_PreviewMouseDown with top-level blocks; they get no MouseEnter or
            // MouseLeave handlers.
            newRect.MouseDoubleClick += new MouseButtonEventHandler(InLoopRect_MouseDoubleClick);
                            newRect.PreviewMouseDown += new MouseButtonEventHandler(NewRect_PreviewMouseDown);
                            newRect.MouseLeftButtonUp += new MouseButtonEventHandler(InLoopRect_MouseLeftButtonUp);
                            newRect.MouseLeftButtonDown += new MouseButtonEventHandler(InLoopRect_MouseLeftButtonDown);
                            ContextMenu newMenu = new ContextMenu();
                            DropShadowEffect myDropShadowEffect = new DropShadowEffect();
                            newMenu.Effect = myDropShadowEffect;
                            newMenu.Opacity = 0.8;
                            MenuItem Menu_1 = new MenuItem();
                            Menu_1.Header = "编辑动作";
                            Menu_1.Click += new RoutedEventHandler(EditMenu_Pos_Click);
                            Separator Menu_Separator_1 = new Separator();
                            MenuItem Menu_2 = new MenuItem();
                            Menu_2.Header = "删除模块";
                            Menu_2.Click += new RoutedEventHandler(EditMenu_inLoopPos_Delete_Cliced);
                            newMenu.Items.Add(Menu_1);
                            newMenu.Items.Add(Menu_Separator_1);
                            newMenu.Items.Add(Menu_2);
                            newRect.ContextMenu = newMenu;

            return newRect;
        }

        /// <summary>
        /// Numbers the new block with the current ItemNumber and then increments it, so each
        /// special block gets a distinct number; with ItemNumber at 3 the block gets 3 and the
        /// counter becomes 4.
        /// </summary>
        private ActionRectangle Creat_Special_Rec()
        {
            ActionRectangle newRect = new ActionRectangle(ItemNumber);
                            ItemNumber++;
                            ContextMenu newMenu = new ContextMenu();
                            DropShadowEffect myDropShadowEffect = new DropShadowEffect();
                            newMenu.Effect = myDropShadowEffect;
                            newMenu.Opacity = 0.8;
                            MenuItem Menu_1 = new MenuItem();
                            Menu_1.Header = "设为开始";
                            Menu_1.Click += new RoutedEventHandler(Menu_SetAsStart_Click);

                            Separator Menu_Separator_1 = new Separator();
                            MenuItem Menu_2 = new MenuItem();
                            Menu_2.Header = "编辑动作";
                            Menu_2.Click += new RoutedEventHandler(EditMenu_Pos_Click);
                            Separator Menu_Separator_2 = new Separator();
                            MenuItem Menu_3 = new MenuItem();
                            Menu_3.Header = "连接模块";
                            Menu_3.Click += new RoutedEventHandler(Menu_ConnetPos_Click);
                            Separator Menu_Separator_3 = new Separator();
                            MenuItem Menu_4 = new MenuItem();
                            Menu_4.Header = "删除模块";
                            Menu_4.Click += new RoutedEventHandler(Menu_DeletePos_Click);
                            MenuItem Menu_5 = new MenuItem();
                            Menu_5.Header = "清除连接";
                            Menu_5.Click += new RoutedEventHandler(Clear_Connector_Click);
                            MenuItem Menu_6 = new MenuItem();
                            Menu_6.Header = "复制";
                            Menu_6.Click += new RoutedEventHandler(Menu_Copy_Click);
                            Separator Menu_Separator_4 = new Separator();
                            
                            // Menu order is set as start, edit, connect, then delete and clear
                            // connection together, then copy, with separators between the groups.
                            newMenu.Items.Add(Menu_1);
                            newMenu.Items.Add(Menu_Separator_1);
                            newMenu.Items.Add(Menu_2);
                            newMenu.Items.Add(Menu_Separator_2);
                            newMenu.Items.Add(Menu_3);
                            newMenu.Items.Add(Menu_Separator_3);
                            newMenu.Items.Add(Menu_4);
                            newMenu.Items.Add(Menu_5);
                            newMenu.Items.Add(Menu_Separator_4);
                            newMenu.Items.Add(Menu_6);
                            newRect.ContextMenu = newMenu;

                            //事件代码
                            newRect.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(NewRect_PreviewMouseLeftButtonDown);
                            newRect.PreviewMouseDown += new MouseButtonEventHandler(NewRect_PreviewMouseDown);
                            newRect.MouseDoubleClick += new MouseButtonEventHandler(NewRect_MouseDoubleClick);
                            newRect.MouseLeftButtonDown +=new MouseButtonEventHandler(NewRect_MouseLeftButtonDown);
                            newRect.MouseLeftButtonUp += new MouseButtonEventHandler(NewRect_MouseLeftButtonUp);
                            newRect.MouseEnter += new MouseEventHandler(NewRect_MouseEnter);
                            newRect.MouseLeave += new MouseEventHandler(NewRect_MouseLeave);
                            newRect.Item_Speed = 30;    //当前新的移动模块的默认速度为30
                            newRect.Is_Special_Item = true;


                            // Every block from this factory starts with the same label and is
                            // marked special, which Creat_In_Loop_Rec later carries over to its
                            // copies.
                            newRect.Text_Content.Text = "特殊动作";
            return newRect;
        }
        /// <summary>
        /// 改变特殊元素上的按钮字体颜色
        /// </summary>
        /// <param name="Number">按钮编号</param>
        private void Change_Selected_Button(int Number)
        {
            // Resetting all 25 buttons to black first means at most one button is ever red after
            // the call.
            Button_0.Foreground = Brushes.Black;
            Button_1.Foreground = Brushes.Black;
            Button_2.Foreground = Brushes.Black;
            Button_3.Foreground = Brushes.Black;
            Button_4.Foreground = Brushes.Black;
            Button_5.Foreground = Brushes.Black;
            Button_6.Foreground = Brushes.Black;
            Button_7.Foreground = Brushes.Black;
            Button_8.Foreground = Brushes.Black;
            Button_9.Foreground = Brushes.Black;
            Button_10.Foreground = Brushes.Black;
            Button_11.Foreground = Brushes.Black;
            Button_Left.Foreground = Brushes.Black;
            Button_Right.Foreground = Brushes.Black;
            Button_Up.Foreground = Brushes.Black;
            Button_Down.Foreground = Brushes.Black;
            Button_Menu.Foreground = Brushes.Black;
            Button_OuterPort_1.Foreground = Brushes.Black;
            Button_OuterPort_2.Foreground = Brushes.Black;
            Button_OuterPort_3.Foreground = Brushes.Black;
            Button_OuterPort_4.Foreground = Brushes.Black;
            Button_OuterPort_5.Foreground = Brushes.Black;
            Button_OuterPort_6.Foreground = Brushes.Black;
            Button_OuterPort_7.Foreground = Brushes.Black;
            Button_OuterPort_8.Foreground = Brushes.Black;
            // 0 to 11 map to Button_0 to Button_11, 12 to 15 to Up, Down, Left, Right, 16 to Menu
            // and 17 to 24 to outer ports 1 to 8; for example 19 highlights Button_OuterPort_3.
            switch (Number)
            {
                case 00:
                    Button_0.Foreground = Brushes.Red;
                    break;
                case 01:
                    Button_1.Foreground = Brushes.Red;
                    break;
                case 02:
                    Button_2.Foreground = Brushes.Red;
                    break;
                case 03:
                    Button_3.Foreground = Brushes.Red;
                    break;
                case 04:
                    Button_4.Foreground = Brushes.Red;
                    break;
                case 05:
                    Button_5.Foreground = Brushes.Red;
                    break;
                case 06:
                    Button_6.Foreground = Brushes.Red;
                    break;
                case 07:
                    Button_7.Foreground = Brushes.Red;
                    break;
                case 08:
                    Button_8.Foreground = Brushes.Red;
                    break;
                case 09:
                    Button_9.Foreground = Brushes.Red;
                    break;
                case 10:
                    Button_10.Foreground = Brushes.Red;
                    break;
                case 11:
                    Button_11.Foreground = Brushes.Red;
                    break;
                // The arrow order here is Up, Down, Left, Right, which differs from the order used
                // in the reset block above.
                case 12:
                    Button_Up.Foreground = Brushes.Red;
                    break;
                case 13:
                    Button_Down.Foreground = Brushes.Red;
                    break;
                case 14:
                    Button_Left.Foreground = Brushes.Red;
                    break;
                case 15:
                    Button_Right.Foreground = Brushes.Red;
                    break;
                case 16:
                    Button_Menu.Foreground = Brushes.Red;
                    break;
                case 17:
                    Button_OuterPort_1.Foreground = Brushes.Red;
                    break;
                case 18:
                    Button_OuterPort_2.Foreground = Brushes.Red;
                    break;
                case 19:
                    Button_OuterPort_3.Foreground = Brushes.Red;
                    break;
                case 20:
                    Button_OuterPort_4.Foreground = Brushes.Red;
                    break;
                case 21:
                    Button_OuterPort_5.Foreground = Brushes.Red;
                    break;
                case 22:
                    Button_OuterPort_6.Foreground = Brushes.Red;
                    break;
                case 23:
                    Button_OuterPort_7.Foreground = Brushes.Red;
                    break;
                case 24:
                    Button_OuterPort_8.Foreground = Brushes.Red;
                    break;
                // Any number outside 0 to 24 leaves every button black.
                default:
                    break;
            }
        }

        /// <summary>
        /// 为流程图自动生成一个流程图的开始位置元素
        /// </summary>
        private void Creat_StartRect(int Number)
        {
            // Both inner rectangles get a corner radius of 40, which makes the start block look
            // different from action blocks.
            ActionRectangle myRect = new ActionRectangle();
            myRect.rectangle.RadiusX = 40;
            myRect.rectangle.RadiusY = 40;
            myRect.rectangle_Copy.RadiusX = 40;
            myRect.rectangle_Copy.RadiusY = 40;
            myRect.Text_Content.Text = "初始位置";
            // The start block is created already connected, set and marked as a loop end, so it
            // can be linked to the blocks below it without being edited.
            myRect.Item_be_Connected = true;
            // The block is added to WorkSpace before its menu and handlers are attached; all of
            // this runs before the method returns, so no click can reach it in between.
            WorkSpace.Children.Add(myRect);
            // Its menu offers only connect and clear connection, so a start block cannot be
            // edited, deleted, copied or set as start, and it has no double-click handler.
            ContextMenu newMenu = new ContextMenu();
            DropShadowEffect myDropShadowEffect = new DropShadowEffect();
            newMenu.Effect = myDropShadowEffect;
            newMenu.Opacity = 0.8;
            MenuItem Menu_3 = new MenuItem();
            Menu_3.Header = "连接模块";
            Menu_3.Click += new RoutedEventHandler(Menu_ConnetPos_Click);
            MenuItem Menu_5 = new MenuItem();
            Menu_5.Header = "清除连接";
            Menu_5.Click += new RoutedEventHandler(Clear_Connector_Click);
            Separator Menu_Separator_4 = new Separator();
            newMenu.Items.Add(Menu_3);
            newMenu.Items.Add(Menu_Separator_4);
            newMenu.Items.Add(Menu_5);
            myRect.ContextMenu = newMenu;
            myRect.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(NewRect_PreviewMouseLeftButtonDown);
            myRect.PreviewMouseDown += new MouseButtonEventHandler(NewRect_PreviewMouseDown);
            myRect.MouseLeftButtonDown += new MouseButtonEventHandler(NewRect_MouseLeftButtonDown);
            myRect.MouseLeftButtonUp += new MouseButtonEventHandler(NewRect_MouseLeftButtonUp);
            myRect.MouseEnter += new MouseEventHandler(NewRect_MouseEnter);
            myRect.MouseLeave += new MouseEventHandler(NewRect_MouseLeave);
            myRect.Is_Start_Item = true;
            myRect._Is_Seted = true;
            // Every start block is placed at the fixed point 450, 100, so blocks for different
            // stages appear at the same spot.
            InkCanvas.SetLeft(myRect, 450);
            InkCanvas.SetTop(myRect, 100);
            myRect._Is_Loop_End = true;    //让它可以连接下面的位置
            // Item_Belonged records which stage the block starts, matching its slot in Start_AR.
            myRect.Item_Belonged = Number;
            // Writing to Start_AR[Number] replaces any earlier start block kept for that stage;
            // Number must be a valid index of Start_AR.
            Start_AR[Number] = myRect;
        }

        /// <summary>
        /// "设为开始": Current_PosItem becomes the start block of the current page and carries
        /// what Creat_StartRect gives one, with the rounded look of "maketostart"; the page's
        /// former start block loses its flag, so Start_AR and the page keep one start block.
        /// </summary>
        private void Menu_SetAsStart_Click(object sender, RoutedEventArgs e)
        {
            if (!Is_Multi_Chosed)
            {
                if (Start_AR.ContainsKey(Last_Button_Num))
                {
                    Start_AR[Last_Button_Num].Is_Start_Item = false;
                    (Start_AR[Last_Button_Num].FindResource("maketostart") as Storyboard).Remove();
                }
                Current_PosItem.Is_Start_Item = true;
                Current_PosItem._Is_Seted = true;
                Current_PosItem._Is_Loop_End = true;    //让它可以连接下面的位置
                Current_PosItem.Item_Belonged = Last_Button_Num;
                Start_AR[Last_Button_Num] = Current_PosItem;
                (Current_PosItem.FindResource("maketostart") as Storyboard).Begin();
            }
        }

        /// <summary>
        /// "取消开始设定": Current_PosItem stops being its page's start block and loses the
        /// start look.
        /// </summary>
        private void Remove_Start_Flag_Click(object sender, RoutedEventArgs e)
        {
            if (!Is_Multi_Chosed)
            {
                Current_PosItem.Is_Start_Item = false;
                Start_AR.Remove(Current_PosItem.Item_Belonged);
                (Current_PosItem.FindResource("maketostart") as Storyboard).Remove();
            }
        }

        private void FlowChartContent_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // PEC.close() is called, then isWorking is cleared, when the window is closing.
            PEC.close();
            isWorking = false;
        }
        private void Menu_Copy_Click(object sender, RoutedEventArgs e)
        {
            // A single selection copies only Current_PosItem; with several blocks chosen the other
            // branch runs instead.
            if (!Is_Multi_Chosed)
            {
                // Separators and other non-MenuItem entries give null from the as-cast and are
                // skipped. Paste is found by its header text, so renaming that header would stop
                // this from enabling it.
                foreach (var item in WorkSpace.ContextMenu.Items)
                {
                    MenuItem myMenu = item as MenuItem;
                    if (myMenu!=null)
                    {
                        if (myMenu.Header.ToString()=="粘贴")
                        {
                            myMenu.IsEnabled = true;
                            break;
                        }
                    }
                }
                // CopyType 1 marks a single-block copy, and Copy_Target keeps a reference to the
                // block, not a duplicate.
                CopyType = 1;
                Copy_Target = Current_PosItem;
            }
            else
            {
                // Same search as above; paste stays disabled on the workspace menu until the first
                // copy of either kind.
                foreach (var item in WorkSpace.ContextMenu.Items)
                {
                    MenuItem myMenu = item as MenuItem;
                    if (myMenu != null)
                    {
                        if (myMenu.Header.ToString() == "粘贴")
                        {
                            myMenu.IsEnabled = true;
                            break;
                        }
                    }
                }
                // CopyType 3 marks a multi-block copy; Copy_Target keeps a list of the chosen
                // blocks as they are now, so a later choice does not change what is pasted.
                CopyType = 3;
                Copy_Target = new List<UIElement>(Multi_Chose_Collection);
            }
        }

        /// <summary>
        /// The loop-block twin of Menu_Copy_Click: CopyType 2 marks a single loop-block copy.
        /// </summary>
        private void Loop_Copy_Click(object sender, RoutedEventArgs e)
        {
            Menu_Copy_Click(sender, e);
            if (!Is_Multi_Chosed)
            {
                CopyType = 2;
                Copy_Target = Current_LoopItem;
            }
        }

        /// <summary>
        /// "粘贴": places on the current page a copy of each block that was copied, 20 right of
        /// and below its original.
        /// </summary>
        private void Menu_Paste_Click(object sender, RoutedEventArgs e)
        {
            if (CopyType == 3)
            {
                foreach (UIElement item in Copy_Target as List<UIElement>)
                {
                    Paste_Item(item);
                }
            }
            else
            {
                Paste_Item(Copy_Target as UIElement);
            }
        }

        /// <summary>
        /// Builds the copy of one block the way the toolbar and Creat_Special_Rec build blocks, and
        /// carries over what the block holds: a set action block's settings and positions, or a
        /// loop block's count and, through Creat_In_Loop_Rec, the blocks inside it.
        /// </summary>
        private void Paste_Item(UIElement _target)
        {
            UIElement newItem;
            ActionRectangle targetRect = _target as ActionRectangle;
            if (targetRect != null)
            {
                if (targetRect.Is_Special_Item)
                {
                    newItem = Creat_Special_Rec();
                    WorkSpace.Children.Insert(0, newItem);
                }
                else
                {
                    AddPosImg_MouseLeftButtonUp(null, null);
                    newItem = WorkSpace.Children[0];
                }
                ActionRectangle newRect = newItem as ActionRectangle;
                if (targetRect._Is_Seted)
                {
                    newRect.Item_Delay = targetRect.Item_Delay;
                    newRect.Item_Speed = targetRect.Item_Speed;
                    newRect.Item_Music_State = targetRect.Item_Music_State;
                    newRect.Item_Music_Number = targetRect.Item_Music_Number;
                    targetRect.Position.CopyTo(newRect.Position, 0);
                    newRect._Is_Seted = true;
                }
            }
            else
            {
                LoopItemVerLabView targetLoop = _target as LoopItemVerLabView;
                AddLoopImg_MouseLeftButtonUp(null, null);
                LoopItemVerLabView newLoop = WorkSpace.Children[WorkSpace.Children.Count - 1] as LoopItemVerLabView;
                newItem = newLoop;
                newLoop.Loop_Number = targetLoop.Loop_Number;
                newLoop.LoopNumberTextBlock.Text = targetLoop.Loop_Number.ToString();
                for (int i = 0; i < targetLoop.Item_Content; i++)
                {
                    ActionRectangle newRect = Creat_In_Loop_Rec(targetLoop.PosesinLoop[i]);
                    newRect.Item_Number = i;
                    newRect.Text_Content.Text = (i + 1).ToString();
                    newLoop.ActionRectangleContainer.Children.Add(newRect);
                    newLoop.PosesinLoop[i] = newRect;
                    InkCanvas.SetLeft(newRect, 20);
                    InkCanvas.SetTop(newRect, 10 + i * 64);
                }
                newLoop.Item_Content = targetLoop.Item_Content;
                newLoop.Loop_Seted = targetLoop.Loop_Seted;
                newLoop.ActionRectangleContainer.Height = targetLoop.ActionRectangleContainer.Height;
            }
            InkCanvas.SetLeft(newItem, InkCanvas.GetLeft(_target) + 20);
            InkCanvas.SetTop(newItem, InkCanvas.GetTop(_target) + 20);
        }
    }
}
