/*
 * Handles presses and double-clicks on action blocks through fields shared on the window. A left
 * press while link mode is armed makes the block the source of a new link, and the mouse-up
 * handler later reads that state to draw the connector. A preview press without link mode sets up
 * a drag: ItemMoveType 1 moves one block, and ItemMoveType 3 moves the whole selection when the
 * pressed block belongs to it. A double-click opens an editor. A non-special block goes to
 * PEC.open with 24 values, while a special block opens InstructPosWindow. When connected, the
 * serial read timeout is raised to 24000 during the editor and set back to 2000 afterwards.
 */
using System.IO.Ports;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WPFRobotX
{
    /// <summary>
    /// FlowChartContent.xaml 的交互逻辑
    /// </summary>
    public partial class FlowChartContent : Window
    {
        #region Control Event1
        /// <summary>
        /// 将连接线连接到被点击的ActionRectangle中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NewRect_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only a press after the connect menu armed _toConnetct starts a link; otherwise the
            // press is just marked handled.
            if (_toConnetct)
            {
                ActionRectangle _inner_sender = sender as ActionRectangle;

                // A block that already has an outgoing link cannot be a source. Link mode is
                // disarmed and the method returns before e.Handled is set.
                if (_inner_sender.Item_Connected)     //判断队列里目前该节点是否已经被注册为连接者
                {
                    _toConnetct = false;
                    return;
                }

                // ConnectTarget, StartPoint, Is_Connecting and ConnectType together are the state
                // the mouse-up handler reads to build the connector.
                ConnectTarget = sender;                  //[CORE]将捕获的活动节点传入，为下面的连接方法建立坐标基础


                // The offsets 48 and 27 match the ones the mouse-up handler adds to the target for
                // EndPoint, so both ends refer to the same spot on their blocks. For example, a
                // block at left 100, top 50 gives (148, 77).
                Point p3 = new Point(InkCanvas.GetLeft(_inner_sender) + 48, InkCanvas.GetTop(_inner_sender) + 27);

                StartPoint.X = p3.X;
                StartPoint.Y = p3.Y;
                Line_Start = new StylusPoint(p3.X, p3.Y);
                Is_Connecting = true;
                // ConnectType 1 selects the action-to-action branch in the mouse-up handler.
                ConnectType = 1;
            }
            e.Handled = true;
        }

        private void NewRect_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // This only happens when a port is connected, and it is undone at the end of the
            // method.
            if (Is_Connected)
                _serialPort.ReadTimeout = 24000;
            ActionRectangle _inner_sender = sender as ActionRectangle;
            // Current_PosItem is the field the delete handler acts on, so a double-click also
            // selects the block for deletion.
            Current_PosItem = _inner_sender;
               if(!_inner_sender.Is_Special_Item)
               {//这里需要区分是位置信息还是指令信息

                    // A set block starts from its stored Position, while an unset block starts
                    // from Current_Positions. Proof_Positions is added to each of the 24 entries;
                    // for example, Position[0] 10 plus Proof_Positions[0] 2 gives 12.
                    if (_inner_sender._Is_Seted)
                    {       
                           if (Is_Connected)
                           {
                               double[] _current_setting_pos = new double[24];
                               for (int time = 0; time < 24; time++)
                               {
                                   _current_setting_pos[time] = _inner_sender.Position[time] + Proof_Positions[time];
                               }

                               // Only Mode_Code 1 opens the editor; in any other mode the array is
                               // built and nothing more happens.
                               if (Mode_Code == 1)
                               {
                                   PEC.open(_serialPort, _current_setting_pos, _inner_sender._Is_Seted, Proof_Positions, _inner_sender.Item_Speed, _inner_sender.Item_Delay,
                                       _inner_sender.Item_Music_State, _inner_sender.Item_Music_Number);
                                   Coverboard.Visibility = Visibility.Visible;
                               }
                           }
                           else {
                               double[] _current_setting_pos = new double[24];
                               for (int time = 0; time < 24; time++)
                               {
                                   _current_setting_pos[time] = _inner_sender.Position[time] + Proof_Positions[time];
                               }

                               if (Mode_Code == 1)
                               {
                                   PEC.open(_current_setting_pos, Proof_Positions, _inner_sender.Item_Speed, _inner_sender.Item_Delay,
                                       _inner_sender.Item_Music_State, _inner_sender.Item_Music_Number);
                                   Coverboard.Visibility = Visibility.Visible;
                               }
                           }
                    }
                    else {
                        if (Is_Connected)
                        {
                            double[] _current_setting_pos = new double[24];
                            for (int time = 0; time < 24; time++)
                            {
                                _current_setting_pos[time] = Proof_Positions[time] + Current_Positions[time];
                            }

                            if (Mode_Code == 1)
                            {
                                // An unset block passes fixed speed, delay and music arguments
                                // instead of its own item fields.
                                PEC.open(_serialPort, _current_setting_pos, _inner_sender._Is_Seted, Proof_Positions, 30, 0, 3, 0xf810);
                                Coverboard.Visibility = Visibility.Visible;
                            }
                        }
                        else {
                            double[] _current_setting_pos = new double[24];
                            for (int time = 0; time < 24; time++)
                            {
                                _current_setting_pos[time] = Proof_Positions[time] + Current_Positions[time];
                            }

                            if (Mode_Code == 1)
                            {
                                PEC.open(_current_setting_pos, Proof_Positions, 30, 0, 3, 0xf810);
                                Coverboard.Visibility = Visibility.Visible;
                            }
                        }
                    }
                }
               else { 
                   if(_inner_sender._Is_Seted)
                   {// 判断为指令并且已经设定值时打开InstructPosWindow并将其值显示
                        // Item_Speed holds the instruction number plus 200. The dialog is given
                        // the value minus 200, and 200 is added back on return; for example, 205
                        // shows as 5.
                        InstructPosWindow _ipw = new InstructPosWindow(_inner_sender.Item_Speed-200, Mode_Code, _inner_sender.Item_Music_Number, _inner_sender.Item_Music_State);
                        _ipw.ShowDialog();
                        // A cancelled dialog leaves every field of the block unchanged.
                        if (_ipw.Is_Canceled == false)     //如果没有被点击否定按钮，则改变值
                        {
                            _inner_sender.Item_Speed = _ipw.Instruct_Pos_Number + 200;
                            _inner_sender.Item_Music_Number = _ipw.Music_Bit;
                            _inner_sender.Item_Music_State = _ipw.Music_State;
                        }
                   }
                   else
                   {//否则直接打开该指令窗口并修改值，再将目前所需要修改的指令值传入下层
                       InstructPosWindow _ipw = new InstructPosWindow(Mode_Code);
                       _ipw.ShowDialog();
                       if (_ipw.Is_Canceled == false)     
                       {
                           _inner_sender.Item_Speed = _ipw.Instruct_Pos_Number + 200;
                           _inner_sender.Item_Music_Number = _ipw.Music_Bit;
                           _inner_sender.Item_Music_State = _ipw.Music_State;
                           // Only a confirmed dialog marks the block as set, so the next
                           // double-click takes the branch that shows its stored values.
                           _inner_sender._Is_Seted = true;
                       }
                   }
               }
            // A double-click is preceded by a preview press that set _isDown, so it is cleared
            // here to leave no drag pending.
            _isDown = false;
            if (Is_Connected)
                _serialPort.ReadTimeout = 2000;
        }
        #endregion

        private void NewRect_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //判断是否触发了连接机制或是多选模式
            if (!_toConnetct)
            {
                if (!Is_Multi_Chosed)
                {
                    _isDown = true;
                    _startPoint = e.GetPosition(WorkSpace);
                    ItemMoveType = 1;                                       //将移动参数设定为单一移动

                    ActionRectangle _inner_sender = sender as ActionRectangle;

                    MoveTarget = _inner_sender;                             //将移动参数设定为该对象

                    //[CORE]如果该节点连接有连接节点，则更新该参数
                    if (_inner_sender.Item_be_Connected)
                    {
                        // These shared fields are assigned only when the block has that link;
                        // otherwise they keep whatever an earlier press left in them.
                        _Item_Connected_From = _inner_sender._connect_from;
                    }
                    if (_inner_sender.Item_Connected)
                    {

                        _Item_Connected_To = _inner_sender._connect_to;
                    }
                    if (_inner_sender._Loop_Connector.Count != 0)
                    {
                        Rectangle_LoopConnector_Collection = _inner_sender._Loop_Connector;
                    }
                }
                else
                {
                    ActionRectangle _inner_sender = sender as ActionRectangle;

                    bool _is_contains = false;

                    // Elements that are not action blocks are skipped. The loop does not stop
                    // early, so it always walks the whole selection.
                    foreach (System.Windows.UIElement _current_element in Multi_Chose_Collection)
                    {
                        ActionRectangle _current_item = _current_element as ActionRectangle;
                        if (_current_item == null)
                            continue;
                        if (_current_element == _inner_sender)
                        {
                            _is_contains = true;
                        }
                    }


                    // Pressing a selected block makes this a group move with ItemMoveType 3, and
                    // the start point comes from Mouse.GetPosition.
                    if (_is_contains)
                    {
                        _isDown = true;
                        _startPoint = Mouse.GetPosition(WorkSpace);
                        ItemMoveType = 3;
                    }
                    else
                    {
                        // Pressing a block outside the selection prepares a single move exactly
                        // like the non-multi path, and the selection itself is left as it is.
                        _isDown = true;
                        _startPoint = e.GetPosition(WorkSpace);
                        ItemMoveType = 1;

                        ActionRectangle _inner_sender_another = sender as ActionRectangle;

                        MoveTarget = _inner_sender_another;

                        if (_inner_sender_another.Item_be_Connected)
                        {
                            _Item_Connected_From = _inner_sender_another._connect_from;
                        }
                        if (_inner_sender_another.Item_Connected)
                        {
                            _Item_Connected_To = _inner_sender_another._connect_to;
                        }
                        if (_inner_sender_another._Loop_Connector.Count != 0)
                        {
                            Rectangle_LoopConnector_Collection = _inner_sender_another._Loop_Connector;
                        }
                    }
                }
            }
        }
    }
}
