/*
 * Event handlers for a flow-chart window that drives a robot over `_serialPort`. Toolbar
 * thumbnails open modal dialogs that share that port, and some of them raise its read timeout
 * while the dialog is open. Leaving the workspace cancels any unfinished connecting,
 * loop-connecting or dragging. The jump box and the number strip switch pages by saving the
 * current WorkSpace children and strokes into `Works` and `Works_Strokes` under `Last_Button_Num`,
 * then loading the target page. The exit event of `PEC` either writes the edited values into
 * `Current_PosItem`, discards them, or builds a new `ActionRectangle` with its context menu and
 * places it at the centre of the visible area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Ink;
using System.IO.Ports;
using System.Threading;

namespace WPFRobotX
{
    /// <summary> 
    /// 泳道图 
    /// </summary> 
    public partial class FlowChartContent : Window
    {
        //设置默认姿态的缩略图    
        private void SetDefaultPosImg_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) 
        {
            _serialPort.ReadTimeout = 24000;
            // 1--graph编辑模式  
            if (Mode_Code == 1)
            {
                // Runs only when `Mode_Code` is 1. In any other mode the handler does nothing
                // except set the timeout and then reset it.
                PrimalPositionEditWindow PPEW = new PrimalPositionEditWindow(_serialPort, Proof_Positions, true, Proof_Positions, 0, 0);
                PPEW.ShowDialog();
                // Copies the result only when the dialog was not cancelled. The 24 entries are
                // written one by one into the existing `Proof_Positions` array, so any code
                // holding that same array sees the new values. `Downloaded_Primal_Positions` needs
                // at least 24 entries.
                if (PPEW.Is_Window_Canceled == false)
                {
                    for (int i = 0; i < 24; i++)
                    {
                        Proof_Positions[i] = PPEW.Downloaded_Primal_Positions[i];
                    }
                }
            }
            _serialPort.ReadTimeout = 2000;
        }
        
        //清除姿态的缩略图 
        private void ClearPosImg_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Same timeout pattern as the default-pose handler, but with no mode check: the dialog
            // opens in every mode.
            _serialPort.ReadTimeout = 24000;
            ClearPosWindow CPW = new ClearPosWindow(_serialPort);
            CPW.ShowDialog();
            _serialPort.ReadTimeout = 2000;
        }

        //设置[+]的缩略图  
        private void NumberSet_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The timeout is not changed here, so this dialog reads with whatever timeout the port
            // has at that moment, which is normally 2000 ms.
            NumberSetWindow NSW = new NumberSetWindow(_serialPort);
            NSW.ShowDialog();
        }

        //鼠标划出工作区  后解决bug  
        private void WorkSpace_MouseLeave(object sender, MouseEventArgs e)
        {
            // A connector stroke still being drawn is removed from the canvas, and both connect
            // flags are cleared, so a drag that leaves the workspace does not leave a dangling
            // line.
            if (LastStroke != null)
            {
                //如果最后一笔不空，且过渡屏蔽  
                WorkSpace.Strokes.Remove(LastStroke);
                LastStroke = null;
                Is_Connecting = false;  //修复bug  
                _toConnetct = false;  //修复bug  
            }
            // Clears the connect flags even when no stroke was started, so the next click does not
            // continue a half-started connection.
            if (Is_Connecting)
            {
                Is_Connecting = false;  //修复bug  
                _toConnetct = false;  //修复bug  
            }
            //鼠标划出的时候 直接退出连接状态  
            if (_isLoopConnecting)
            {
                // A loop connection is cancelled the same way: reset its flags, take its stroke
                // off the canvas and forget it.
                _isLoopConnecting = false;  //修复bug  
                _toLoopConnect = false;  //修复bug  
                WorkSpace.Strokes.Remove(Last_Loop_Stroke);
                Last_Loop_Stroke = null;
            }

            if (_isdropping)
            {
                // Ends any drag in progress. `MoveTarget` is set to null and `ItemMoveType` to 0,
                // so a later mouse move does not keep moving the block.
                _isdropping = false;  //修复bug  
                _isDragging = false;
                MoveTarget = null;
                ItemMoveType = 0;
            }
        }
        
        #region 编号相关  

        //焦点失去  
        private void JumpToNumber_LostFocus(object sender, RoutedEventArgs e)
        {
            // On focus loss the box goes back to the current page number, so a typed value that
            // was not confirmed with Enter is dropped.
            JumpToNumber.Text = Last_Button_Num.ToString();
        }

        //按回车 跳到指定页码，修改有数字的页码，没有则删除（按钮清除时已经删除caches和works）  
        private void JumpToNumber_KeyDown(object sender, KeyEventArgs e)
        {
            //修复闪屏，且数组嵌套N次的问题：清空后先保存  
            if (e.Key == Key.Return)
            {
                // Depends on KeyDown letting only digit keys through and on TextChanged turning
                // empty text into "0" and capping the value at 999.
                int NumberToSet = int.Parse(JumpToNumber.Text);
                // Saves the current page only if it has child elements. Strokes are saved only
                // inside this branch too.
                if (WorkSpace.Children.Count != 0)
                {
                    //每次只存一个  
                    if (!Works.ContainsKey(Last_Button_Num))
                    {
                        // The 100-slot array added here is replaced on the next line by one sized
                        // exactly to the children. For example, 7 children give a `UIElement[7]`.
                        Works.Add(Last_Button_Num, new UIElement[100]);
                    }
                    Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];
                    // The copy must come before `Clear`, or the page would be saved empty.
                    // Clearing also detaches the elements from WorkSpace, so they can be added
                    // again when this page is loaded.
                    WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);//如果没有新建的页，就写入，有的话就覆盖  
                    WorkSpace.Children.Clear();//清空当前页  

                    //存入墨水流  
                    if (!Works_Strokes.ContainsKey(Last_Button_Num))
                    {
                        Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
                    }
                    // Strokes are saved the same way, in an array sized to
                    // `WorkSpace.Strokes.Count`, before the canvas strokes are cleared.
                    Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];
                    WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
                    WorkSpace.Strokes.Clear();

                }
                else
                {
                    //用来手动删除保存了数据，但实际为空的页数（跳过该页，跳到新页时会转存入，导致原始的跳过页被转存量空数据）  
                    if (Works.ContainsKey(Last_Button_Num))
                    {
                        // An empty page that was saved before is dropped from `Works`, `Start_AR`
                        // and `Works_Strokes`, so it no longer shows in the rebuilt number strip.
                        Works.Remove(Last_Button_Num);
                        Start_AR.Remove(Last_Button_Num);//去除开始姿态判定器  
                        Works_Strokes.Remove(Last_Button_Num); ;//清除墨水数据  
                    }
                }

                //跳到新的页  
                //加载数据  
                if (Works.ContainsKey(NumberToSet))
                {
                    // Null entries are skipped. This covers arrays that were stored with unused
                    // slots.
                    foreach (UIElement item in Works[NumberToSet])
                    {
                        if (item != null)
                        {
                            WorkSpace.Children.Add(item);
                        }

                    }
                }

                if (Works_Strokes.ContainsKey(NumberToSet))
                {
                    foreach (Stroke item in Works_Strokes[NumberToSet])
                    {
                        if (item != null)
                        {
                            WorkSpace.Strokes.Add(item);
                        }
                    }
                }

                // Updated only after the save and the load, because the save step has to use the
                // old page number as its key.
                Last_Button_Num = NumberToSet;//更新last页码  
                //更新参数  
                NumberNow.Text = NumberToSet.ToString();


                // Setting `Text` raises `JumpToNumber_TextChanged`. The value is already between 0
                // and 999, so nothing changes there.
                JumpToNumber.Text = NumberToSet.ToString();//更正跳转框值  
                // The strip is rebuilt from the keys of `Works` in dictionary enumeration order.
                // The target page gets a button only once it has been saved there, that is, after
                // leaving it with content.
                NumberContainer.Children.Clear();//清空数字滚动条  

                //重新加载数字滚动条  
                for (int i = 0; i < Works.Keys.Count; i++)
                {
                    // `ElementAt(i)` walks the key collection again from the start on each pass.
                    // It is simple but quadratic in the number of pages.
                    int k = Works.Keys.ElementAt(i);
                    NumberControl Current_MiniNumber = new NumberControl(k);
                    Current_MiniNumber.MouseLeftButtonUp += new MouseButtonEventHandler(currentNumber_MouseLeftButtonUp);
                    NumberContainer.Children.Add(Current_MiniNumber);//装载到可视容器  
                }
            }
            else if (((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || (e.Key >= Key.D0 && e.Key <= Key.D9)) && (Keyboard.Modifiers & ModifierKeys.Shift) == 0)
            {

                e.Handled = false;
            }
            else
            {
                // Every other key is marked handled, so the TextBox ignores it.
                e.Handled = true;
            }
        }

        //最大值属性修改  
        private void JumpToNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Empty text becomes "0" so that the `int.Parse` calls never see an empty string.
            // Setting `Text` raises this handler again, and the second pass leaves "0" alone.
            if ((string.Empty == JumpToNumber.Text))
            {
                JumpToNumber.Text = "0";
            }
            else if (int.Parse(JumpToNumber.Text) > (1000 - 1))
            {
                // Values above 999 are capped. For example, typing 1234 becomes "999".
                JumpToNumber.Text = "999";
            }
        }

        //点击数字栏跳转  
        private void currentNumber_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The same save-and-load sequence as the Return branch of `JumpToNumber_KeyDown`,
            // started from a strip button. Any change to one should be made in the other as well.
            NumberControl Current = sender as NumberControl;
            // Clicking the page that is already shown does nothing, so the page is not saved over
            // itself and the strip is not rebuilt.
            if (Last_Button_Num != Current.GetNumber())
            {
                int NumberToSet = Current.GetNumber();
                if (WorkSpace.Children.Count != 0)
                {
                    //每次只存一个  
                    if (!Works.ContainsKey(Last_Button_Num))
                    {
                        Works.Add(Last_Button_Num, new UIElement[100]);
                    }
                    Works[Last_Button_Num] = new UIElement[WorkSpace.Children.Count];
                    WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);//如果没有新建的页，就写入，有的话就覆盖  
                    WorkSpace.Children.Clear();//清空当前页  

                    //存入墨水流  
                    if (!Works_Strokes.ContainsKey(Last_Button_Num))
                    {
                        Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
                    }
                    Works_Strokes[Last_Button_Num] = new Stroke[WorkSpace.Strokes.Count];
                    WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
                    WorkSpace.Strokes.Clear();

                }
                else
                {
                    //用来手动删除保存了数据，但实际为空的页数（跳过该页，跳到新页时会转存入，导致原始的跳过页被转存量空数据）  
                    if (Works.ContainsKey(Last_Button_Num))
                    {
                        Works.Remove(Last_Button_Num);
                        Start_AR.Remove(Last_Button_Num);//去除开始姿态判定器  
                        Works_Strokes.Remove(Last_Button_Num); ;//清除墨水数据  
                    }
                }

                //跳到新的页  
                //加载数据  
                if (Works.ContainsKey(NumberToSet))
                {
                    foreach (UIElement item in Works[NumberToSet])
                    {
                        if (item != null)
                        {
                            WorkSpace.Children.Add(item);
                        }

                    }
                }

                if (Works_Strokes.ContainsKey(NumberToSet))
                {
                    foreach (Stroke item in Works_Strokes[NumberToSet])
                    {
                        if (item != null)
                        {
                            WorkSpace.Strokes.Add(item);
                        }
                    }
                }

                Last_Button_Num = NumberToSet;//更新last页码  
                //更新参数  
                NumberNow.Text = NumberToSet.ToString();


                JumpToNumber.Text = NumberToSet.ToString();//更正跳转框值  
                NumberContainer.Children.Clear();//清空数字滚动条  

                //重新加载数字滚动条  
                for (int i = 0; i < Works.Keys.Count; i++)
                {
                    int k = Works.Keys.ElementAt(i);
                    NumberControl Current_MiniNumber = new NumberControl(k);
                    Current_MiniNumber.MouseLeftButtonUp += new MouseButtonEventHandler(currentNumber_MouseLeftButtonUp);
                    NumberContainer.Children.Add(Current_MiniNumber);//装载到可视容器  
                }
            }
        }

        //MouseLeave事件  
        private void currentNumber_MouseLeave(object sender, MouseEventArgs e)
        {
            // Expects a `TextBlock` whose text is a page number. It goes back to black unless it
            // is the current page, so the current page keeps its highlight.
            TextBlock Current = sender as TextBlock;
            if (Last_Button_Num != Int32.Parse(Current.Text))
            {
                Current.Foreground = Brushes.Black;
            }
        }

        //MouseEnter事件  
        private void currentNumber_MouseEnter(object sender, MouseEventArgs e)
        {
            TextBlock Current = sender as TextBlock;
            // On hover the text turns red unconditionally, and MouseLeave above decides whether to
            // undo that.
            Current.Foreground = Brushes.Red;
        }

        #endregion

        //编辑机器人动作弹出框  
        private void PEC_ExitEvent(object sender, PositionEditControl.ExitEventArgs e)
        {
            //设置模块  
            if (e.Type == 1)
            {
                //刷新数据  
                e.Positions.CopyTo(Current_Positions, 0);
                // Type 1 saves: the edited positions go both into the shared `Current_Positions`
                // and into the selected block's own `Position` array.
                e.Positions.CopyTo(Current_PosItem.Position, 0);

                //刷新方块上的状态数据  
                Current_PosItem.Item_Speed = e.Speed;
                // The block also takes the speed, delay and music settings from the event, so the
                // values shown on it match the editor.
                Current_PosItem.Item_Delay = e.Delay;
                Current_PosItem.Item_Music_State = e.MusicState;
                Current_PosItem.Item_Music_Number = e.MusicNumber;

                //立即标记已设置数据（不管值是什么样的)  
                Current_PosItem._Is_Seted = true;

                // Hides the cover that was shown while the editor was open. Type 3 does not hide
                // it.
                Coverboard.Visibility = Visibility.Hidden;
            }

            //不保存，直接退出  
            if (e.Type == 2)
            {
                // Type 2 closes without saving: only `Current_Positions` is refreshed, and
                // `Current_PosItem` is left unchanged.
                e.Positions.CopyTo(Current_Positions, 0);
                Coverboard.Visibility = Visibility.Hidden;
            }


            //获取插入模块  
            if (e.Type == 3)
            {
                //创建一个空白模块  
                ActionRectangle NewRect = new ActionRectangle(ItemNumber);
                // The counter moves on after use, so each block made here gets the next sequence
                // number.
                ItemNumber++; //增加模块流程序号  

                //加载菜单选项(动态加载）  
                ContextMenu NewRectMenu = new ContextMenu();

                // The context menu gets a drop shadow and is drawn at 80% opacity.
                DropShadowEffect ds = new DropShadowEffect();
                NewRectMenu.Effect = ds;
                NewRectMenu.Opacity = 0.8;

                //创建一个子菜单设为开始入口的选项  
                MenuItem ItemSetAsStart = new MenuItem();
                ItemSetAsStart.Header = "设为开始";
                ItemSetAsStart.Click += new RoutedEventHandler(Menu_SetAsStart_Click);

                Separator MenuItemSeparator1 = new Separator();  //分隔符  

                //创建一个子菜单，编辑动作  
                MenuItem EditMenu = new MenuItem();
                EditMenu.Header = "编辑动作";
                EditMenu.Click += new RoutedEventHandler(EditMenu_Pos_Click);

                Separator MenuItemSeparator2 = new Separator();  //分隔符  

                //创建一个子菜单，连接模块  
                MenuItem ConnetMenu = new MenuItem();
                ConnetMenu.Header = "连接模块";
                ConnetMenu.Click += new RoutedEventHandler(Menu_ConnetPos_Click);

                Separator MenuItemSeparator3 = new Separator();  //分隔符  

                //创建一个子菜单，删除模块  
                MenuItem DeleteMenu = new MenuItem();
                DeleteMenu.Header = "删除模块";
                DeleteMenu.Click += new RoutedEventHandler(Menu_DeletePos_Click);

                //New 清除连接  
                MenuItem Clean_Menu = new MenuItem();
                Clean_Menu.Header = "清除连接";
                Clean_Menu.Click += new RoutedEventHandler(Clear_Connector_Click);

                //复制模块  
                MenuItem CopyMenu = new MenuItem();
                CopyMenu.Header = "复制";
                CopyMenu.Click += new RoutedEventHandler(Menu_Copy_Click);


                Separator MenuItemSeparator4 = new Separator();  //分隔符

                // Items are added in this order: set as start, edit, connect, then delete and
                // clear connection together, then copy, with separators between the groups.
                NewRectMenu.Items.Add(ItemSetAsStart);
                NewRectMenu.Items.Add(MenuItemSeparator1);
                NewRectMenu.Items.Add(EditMenu);
                NewRectMenu.Items.Add(MenuItemSeparator2);
                NewRectMenu.Items.Add(ConnetMenu);
                NewRectMenu.Items.Add(MenuItemSeparator3);
                NewRectMenu.Items.Add(DeleteMenu);
                NewRectMenu.Items.Add(Clean_Menu);
                NewRectMenu.Items.Add(MenuItemSeparator4);
                NewRectMenu.Items.Add(CopyMenu);

                //将ContextMenu加载到控件上  
                NewRect.ContextMenu = NewRectMenu;


                // Every new block is wired to the same mouse handlers as the other blocks, so
                // dragging, double-click editing and hover work on it.
                NewRect.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(NewRect_PreviewMouseLeftButtonDown);
                NewRect.PreviewMouseDown += new MouseButtonEventHandler(NewRect_PreviewMouseDown);
                NewRect.MouseDoubleClick += new MouseButtonEventHandler(NewRect_MouseDoubleClick);
                NewRect.MouseLeftButtonDown += new MouseButtonEventHandler(NewRect_MouseLeftButtonDown);
                NewRect.MouseLeftButtonUp += new MouseButtonEventHandler(NewRect_MouseLeftButtonUp);
                NewRect.MouseEnter += new MouseEventHandler(NewRect_MouseEnter);
                NewRect.MouseLeave += new MouseEventHandler(NewRect_MouseLeave);


                //复制机器人当前临时数组的值给对象模块  
                e.Positions.CopyTo(NewRect.Position, 0);

                //刷新方块上的状态类似  
                NewRect.Item_Speed = e.Speed;
                // Like type 1, the block takes the event's speed, delay and music values and is
                // marked as set.
                NewRect.Item_Delay = e.Delay;
                NewRect.Item_Music_State = e.MusicState;
                NewRect.Item_Music_Number = e.MusicNumber;
                //立即标记已设置数据（不管值是什么样的)  
                NewRect._Is_Seted = true;

                //添加到UI（Inkcanvas)加载到转换器编辑区域内    
                WorkSpace.Children.Insert(0, NewRect);

                //加载到小地图方块中心  
                //坐标转换  
                double NewItemY = ((double)Canvas.GetTop(Dragger)) * WorkSpace.ActualHeight / MiniMap.ActualHeight + WorkspaceViewer.ActualHeight / 2 - 48;
                // Same scaling horizontally, with half the viewer width added and 27 subtracted.
                double NewItemX = ((double)Canvas.GetLeft(Dragger)) * WorkSpace.ActualWidth / MiniMap.ActualWidth + WorkspaceViewer.ActualWidth / 2 - 27;

                //放入中心位置  
                InkCanvas.SetLeft(NewRect, NewItemX);
                // The block was inserted at index 0, so among children with the same ZIndex it is
                // drawn beneath the existing blocks.
                InkCanvas.SetTop(NewRect, NewItemY);


            }
        }

        //设置运输小车模式的缩略图  
        private void SetDefaultJJeepPosImg_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Mirrors the default-pose handler, but uses the jeep dialog and copies 24 entries
            // into `Proof_JeepPositions`.
            _serialPort.ReadTimeout = 24000;
            // 1--graph编辑模式  
            if (Mode_Code == 1)
            {
                PrimalJeepPositionEditWindow PPEW = new PrimalJeepPositionEditWindow(_serialPort, Proof_JeepPositions, true, Proof_JeepPositions, 0, 0);
                PPEW.ShowDialog();
                if (PPEW.Is_Window_Canceled == false)
                {
                    for (int i = 0; i < 24; i++)
                    {
                        Proof_JeepPositions[i] = PPEW.Downloaded_Primal_Positions[i];
                    }
                }
            }
            _serialPort.ReadTimeout = 2000;

        }

        //自由调试模式  
        private void FreeModeBtn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The 24 values sent to free mode are the element-wise sum of `Current_Positions` and
            // `Proof_Positions`. For example, 10 and -3 give 7.
            double[] positions = new double[24];
            for (int i = 0; i < 24; i++)
            {
                positions[i] = Current_Positions[i] + Proof_Positions[i];
            }
            PEC.openFreeMode(_serialPort,positions,Proof_Positions);
            // The cover stays visible until `PEC_ExitEvent` hides it for type 1 or 2.
            Coverboard.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Loops while the static `isWorking` is true, sleeping one second and then forcing a
        /// garbage collection. It blocks its caller and stops at the first wake-up after
        /// `isWorking` turns false.
        /// </summary>
        private static void collect()
        {
            while (isWorking)
            {
                Thread.Sleep(1000);

                GC.Collect();
            }
        }
    }
}
