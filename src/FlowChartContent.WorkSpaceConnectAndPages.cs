/*
 * Drives the flowchart workspace window's mouse and command logic: mouse-up and mouse-down on the
 * InkCanvas end connect, loop-connect and drop gestures, and the grid handlers turn a dragged
 * rectangle into a multi-selection. Every gesture is governed by shared flags such as
 * Is_Connecting, _toConnetct, _isLoopConnecting, _isdropping, Is_Multi_Chosen and
 * Is_Multi_Chosen_Start, so each handler must clear the flags it owns or the next press starts in
 * the wrong mode. Connect_Clicked and Close_Connect_Clicked open and close the serial link, fill
 * or reset the position arrays, and enable or disable the same set of menu and toolbar controls.
 * The numbered Menu_Button handlers treat the canvas as a set of pages: each saves the shown
 * children and strokes into Works and Works_Strokes under Last_Button_Num, then loads the chosen
 * page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.IO.Ports;
using System.Windows.Threading;
using System.IO;
using Path = System.Windows.Shapes.Path;

namespace WPFRobotX
{
    public partial class FlowChartContent : Window
    {
        #region 界面鼠标响应功能
        /// <summary>
        /// 更改UI的响应方式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkSpace_MouseLeftButtonUp_Handler(object sender, MouseButtonEventArgs e)
        {
            // A stroke still held in LastStroke when the button is released is taken off the
            // canvas, and connect mode is fully ended (both Is_Connecting and _toConnetct
            // cleared), so the next press starts without a pending connection.
            if (LastStroke != null)
            {
                WorkSpace.Strokes.Remove(LastStroke);
                LastStroke = null;
                Is_Connecting = false;
                _toConnetct = false;
            }
            // A release with no leftover stroke still ends any connection in progress; both flags
            // go back to false together.
            if (Is_Connecting)
            {
                Is_Connecting = false;
                _toConnetct = false;

            }
            // Loop connecting ends on every release: both loop flags are cleared and
            // Last_Loop_Stroke is removed from the canvas strokes before the reference is dropped.
            if (_isLoopConnecting)
            {
                _isLoopConnecting = false;
                _toLoopConnect = false;
                WorkSpace.Strokes.Remove(Last_Loop_Stroke);
                Last_Loop_Stroke = null;

            }
            // Finishing a drop clears the whole drag state: both drag flags, the moved element,
            // and ItemMoveType back to 0.
            if (_isdropping)
            {
                _isdropping = false;
                _isDragging = false;
                MoveTarget = null;
                ItemMoveType = 0;
            }

            // The two item kinds are highlighted differently: a LoopItemVerLabView through its
            // LayoutRoot border brush, an ActionRectangle through its BorderRectangle fill. Both
            // are set to Transparent to drop the highlight.
            if (Current_LoopItem != null)
            {
                Current_LoopItem.LayoutRoot.BorderBrush = Brushes.Transparent;
            }
            if (Current_PosItem != null)
            {
                Current_PosItem.BorderRectangle.Fill = Brushes.Transparent;
            }
            // A release while a multi-selection exists dissolves it. Each member is unhighlighted
            // and the selection flags are reset. Multi_Chose_Collection itself is not emptied
            // here; the next box selection clears and rebuilds it.
            if (Is_Multi_Chosed)
            {
                for (int i = 0; i < Multi_Chose_Collection.Count; i++)
                {
                    // Members are either ActionRectangle or LoopItemVerLabView; anything that
                    // fails the ActionRectangle cast is treated as a loop view.
                    var UI_Item = Multi_Chose_Collection[i] as ActionRectangle;
                    if (UI_Item != null)
                    {
                        UI_Item.BorderRectangle.Fill = Brushes.Transparent;
                    }
                    else
                    {
                        var UI_Item_Loop = Multi_Chose_Collection[i] as LoopItemVerLabView;
                        UI_Item_Loop.LayoutRoot.BorderBrush = Brushes.Transparent;
                    }
                }
                Multi_Choose_Start_Point = new Point(0, 0);
                Is_Multi_Chosen = false;
                Is_Multi_Chosed = false;
            }
            // Is_Multi_Chosen_Start is set by WorkSpace_MouseLeftButtonDown. Clearing it on
            // release keeps a plain click, with no drag, from leaving box selection armed.
            if (Is_Multi_Chosen_Start)
            {
                Is_Multi_Chosen_Start = false;//为了防止与单击关闭的情况下冲突
            }
        }

        /// <summary>
        /// A box selection starts only when no other gesture is active: map dragging, connecting,
        /// item dragging, drag-out, dropping or loop connecting. Any one of these flags blocks it.
        /// </summary>
        private void WorkSpace_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!Is_Dragging_Map && !_toConnetct && !Is_Connecting && !_isDragging
                && !_isdragout && !_isdropping && !_isLoopConnecting)
            {
                Is_Multi_Chosen_Start = true;
                // The start point is taken relative to Upward_Workspace_Gird, the same grid that
                // holds Choose_Rec. The rectangle and the corner points then share one coordinate
                // frame.
                Multi_Choose_Start_Point = e.GetPosition(Upward_Workspace_Gird);

                // The highlights of the previous selection are removed at once. The collection
                // keeps its members until the box release rebuilds it.
                if (Multi_Chose_Collection.Count != 0)
                {
                    for (int i = 0; i < Multi_Chose_Collection.Count; i++)
                    {
                        var UI_Item = Multi_Chose_Collection[i] as ActionRectangle;
                        if (UI_Item != null)
                        {
                            UI_Item.BorderRectangle.Fill = Brushes.Transparent;
                        }
                        else
                        {
                            var UI_Item_Loop = Multi_Chose_Collection[i] as LoopItemVerLabView;
                            UI_Item_Loop.LayoutRoot.BorderBrush = Brushes.Transparent;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// /根据框选的范围来看选中的对象multi_Chose_Point1、multi_Chose_Point2为框选范围的左上角和右下角
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Upward_Workspace_Gird_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Runs only when Is_Multi_Chosen is set; a release without it leaves the selection
            // state alone.
            if (Is_Multi_Chosen)
            {
                if (Current_LoopItem != null)
                {
                    Current_LoopItem.LayoutRoot.BorderBrush = Brushes.Transparent;
                }
                if (Current_PosItem != null)
                {
                    Current_PosItem.BorderRectangle.Fill = Brushes.Transparent;
                }
                Is_Multi_Chosen = false;
                Multi_Choose_Start_Point = new Point(0, 0);
                // The drawn selection rectangle is removed from the grid and replaced by a fresh
                // Rectangle for the next box, so no stale sizing carries over.
                Upward_Workspace_Gird.Children.Remove(Choose_Rec);
                Choose_Rec = new Rectangle();
                // The selection is rebuilt from scratch, so items picked by an earlier box never
                // mix with this one.
                Multi_Chose_Collection.Clear();
                foreach (UIElement item in WorkSpace.Children)
                {
                    // Only each child's InkCanvas Left/Top corner is tested, with strict
                    // comparisons against Multi_Choose_Point1 (top-left) and Multi_Choose_Point2
                    // (bottom-right). Example: with corners (10,10) and (200,150), an item at Left
                    // 50, Top 40 is picked even if its right edge lies outside. An item at Left
                    // exactly 10 is not picked. An item whose Left or Top was never set reads NaN,
                    // fails every comparison and is never picked.
                    if (InkCanvas.GetLeft(item) > Multi_Choose_Point1.X
                        && InkCanvas.GetLeft(item) < Multi_Choose_Point2.X
                        && InkCanvas.GetTop(item) > Multi_Choose_Point1.Y
                        && InkCanvas.GetTop(item) < Multi_Choose_Point2.Y
                        )
                    {
                        var UI_Item = item as ActionRectangle;
                        // Any child that isn't an ActionRectangle is handled as a
                        // LoopItemVerLabView and highlighted through its border brush; both kinds
                        // are added to the collection.
                        if (UI_Item == null)
                        {
                            var UI_Item_Loop = item as LoopItemVerLabView;
                            UI_Item_Loop.LayoutRoot.BorderBrush = Brushes.SlateBlue;
                            Multi_Chose_Collection.Add(UI_Item_Loop);
                        }
                        else
                        {
                            UI_Item.BorderRectangle.Fill = Brushes.SlateBlue;
                            Multi_Chose_Collection.Add(UI_Item);
                        }

                        
                    }
                }
                // Only a box that captured at least one item marks the selection as made. It also
                // enables the context-menu entries at positions 4 and 6. Those positions are
                // indexes into WorkSpace.ContextMenu.Items, so reordering that menu changes which
                // entries are enabled.
                if (Multi_Chose_Collection.Count != 0)
                {
                    Is_Multi_Chosed = true;
                    (WorkSpace.ContextMenu.Items[4] as MenuItem).IsEnabled = true;
                    (WorkSpace.ContextMenu.Items[6] as MenuItem).IsEnabled = true;
                }
                // The start flag is cleared only inside this branch; the flag set by the workspace
                // press stays on when Is_Multi_Chosen was not set.
                Is_Multi_Chosen_Start = false;
            }
        }

        /// <summary>
        /// Leaving the grid in the middle of a box selection cancels the drawing: the rectangle is
        /// removed and the start point reset. The collection and any highlights are left untouched.
        /// </summary>
        private void Upward_Workspace_Gird_MouseLeave(object sender, MouseEventArgs e)
        {

            if (Is_Multi_Chosen)
            {
                Is_Multi_Chosen = false;
                Multi_Choose_Start_Point = new Point(0, 0);
                Upward_Workspace_Gird.Children.Remove(Choose_Rec);
                Choose_Rec = new Rectangle();
            }

        }

        #endregion

        #region 命令触发程序
        /// <summary>
        /// 连接图层功能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoopConectButton_Click_Handler(object sender, RoutedEventArgs e)
        {
            // Loop-connect mode is entered only when it isn't already on; a second click does not
            // turn it off. Entering it switches off ordinary connect mode, so the two modes are
            // never on together.
            if (!_toLoopConnect)
            {
                _toLoopConnect = true;
                if (_toConnetct)
                {
                    _toConnetct = false;
                    // If a connection was in progress, its state is dropped too: LastStroke and
                    // ConnectTarget are cleared along with Is_Connecting.
                    if (Is_Connecting)
                    {
                        Is_Connecting = false;
                        LastStroke = null;
                        ConnectTarget = null;
                    }
                }
            }
        }

        /// <summary>
        /// The serial link is set up through a modal Com_Connect dialog; nothing changes if the
        /// user cancels it.
        /// </summary>
        private void Connect_Clicked(object sender, RoutedEventArgs e)
        {
            Com_Connect com_Con = new Com_Connect();
            com_Con.ShowDialog();
            if (!com_Con.Is_Cannceled)
            {
                // A new SerialPort is created first, so _serialPort always holds an object after a
                // confirmed dialog. It is replaced by the dialog's port when Com_Port is supplied.
                _serialPort = new SerialPort();
                if (com_Con.Com_Port != null)
                {
                    _serialPort = com_Con.Com_Port;
                    // The dialog's ProofPositions is split at index 24: entries 0–23 become
                    // Default_Positions and the rest become Default_JeepPositions. Example: 48
                    // values put indexes 24–47 into the second set. Both sets are then copied into
                    // the proof arrays from index 0; Array.CopyTo requires each destination to be
                    // at least as long as its source.
                    Default_Positions = com_Con.ProofPositions.Take(24).ToArray();
                    Default_JeepPositions = com_Con.ProofPositions.Skip(24).ToArray();
                    Default_Positions.CopyTo(Proof_Positions, 0);
                    Default_JeepPositions.CopyTo(Proof_JeepPositions, 0);

                }
                // The connected state and the enabled controls are set whenever the dialog isn't
                // cancelled, whether or not Com_Port was supplied. Close_Connect_Clicked reverses
                // this same set of controls.
                Is_Connected = true;
                Menu_Download.IsEnabled = true;
                Menu_Connect.IsEnabled = false;
                Menu_Disconnect.IsEnabled = true;
                Menu_PrimalPositionDownload.IsEnabled = true;
                Menu_Clear_Pos.IsEnabled = true;
                ToolBarButton_Download.IsEnabled = true;
                ToolBarButton_PrimePositionSet.IsEnabled = true;
                Menu_UploadPostions.IsEnabled = true;
            }
        }

        /// <summary>
        /// A confirmed ProofConnectWindow overwrites Proof_Positions from index 0.
        /// Proof_JeepPositions and the default arrays are not touched here.
        /// </summary>
        private void ProofMenuItem_Click(object sender, RoutedEventArgs e)
        {
            ProofConnectWindow proof_con = new ProofConnectWindow();
            proof_con.ShowDialog();
            if (!(proof_con.Is_Cannceled))
            {
                proof_con.ProofPositions.CopyTo(Proof_Positions, 0);
            }

        }

        private void Close_Connect_Clicked(object sender, RoutedEventArgs e)
        {
            // The two-byte write and the input discard are done only on an open port, as the
            // inline comment notes. Close is called afterwards whether or not the port was open.
            if (_serialPort.IsOpen)
            {
                byte[] close = { 0xFD, 0x0A };//已经关闭过的通讯口写入会出错
                _serialPort.Write(close, 0, 2);
                _serialPort.DiscardInBuffer();//丢弃输入缓冲区
                _serialPort.Dispose();
            }
            _serialPort.Close();

            // Only Default_Positions is rebuilt, as 24 zeros. Default_JeepPositions keeps what
            // Connect_Clicked last gave it.
            Default_Positions = new double[24];
            for (int i = 0; i < 24; i++)
            {
                Default_Positions[i] = 0;
            }
            // Proof_Positions is refilled with a fixed table: indexes 0–18 take set values, 19 and
            // 20 are zero, and the loop below sets 21–23 to 125. The writes assume the array has
            // at least 24 entries.
            Proof_Positions[0] = 102;
            Proof_Positions[1] = 123;
            Proof_Positions[2] = 74;
            Proof_Positions[3] = 156;
            Proof_Positions[4] = 141;
            Proof_Positions[5] = 138;
            Proof_Positions[6] = 122;
            Proof_Positions[7] = 177;
            Proof_Positions[8] = 106;
            Proof_Positions[9] = 121;
            Proof_Positions[10] = 168;
            Proof_Positions[11] = 117;
            Proof_Positions[12] = 199;
            Proof_Positions[13] = 131;
            Proof_Positions[14] = 86;
            Proof_Positions[15] = 132;
            Proof_Positions[16] = 56;
            Proof_Positions[17] = 135;
            Proof_Positions[18] = 42;
            Proof_Positions[19] = 0;
            Proof_Positions[20] = 0;
            for (int i = 0; i < 3; i++)
            {
                Proof_Positions[21 + i] = 125;
            }

            // Proof_JeepPositions is refilled with the same layout: fixed values at 0–18, zero at
            // 19 and 20, and 125 at 21–23.
            Proof_JeepPositions[0] = 99;
            Proof_JeepPositions[1] = 122;
            Proof_JeepPositions[2] = 204;
            Proof_JeepPositions[3] = 89;
            Proof_JeepPositions[4] = 141;
            Proof_JeepPositions[5] = 140;
            Proof_JeepPositions[6] = 122;
            Proof_JeepPositions[7] = 47;
            Proof_JeepPositions[8] = 171;
            Proof_JeepPositions[9] = 118;
            Proof_JeepPositions[10] = 74;
            Proof_JeepPositions[11] = 117;
            Proof_JeepPositions[12] = 217;
            Proof_JeepPositions[13] = 130;
            Proof_JeepPositions[14] = 183;
            Proof_JeepPositions[15] = 131;
            Proof_JeepPositions[16] = 36;
            Proof_JeepPositions[17] = 135;
            Proof_JeepPositions[18] = 226;
            Proof_JeepPositions[19] = 0;
            Proof_JeepPositions[20] = 0;
            for (int i = 0; i < 3; i++)
            {
                Proof_JeepPositions[21 + i] = 125;
            }
            // Current_Positions is reset the same way, with signed entries at 0–18, zeros at 19–20
            // and 125 at 21–23. Its 24-entry size is assumed just as for the proof arrays.
            Current_Positions[0] = 20;
            Current_Positions[1] = 1;
            Current_Positions[2] = -1;
            Current_Positions[3] = 0;
            Current_Positions[4] = -19;
            Current_Positions[5] = -20;
            Current_Positions[6] = 0;
            Current_Positions[7] = 0;
            Current_Positions[8] = -1;
            Current_Positions[9] = 20;
            Current_Positions[10] = 20;
            Current_Positions[11] = -1;
            Current_Positions[12] = -20;
            Current_Positions[13] = -1;
            Current_Positions[14] = 0;
            Current_Positions[15] = 0;
            Current_Positions[16] = 20;
            Current_Positions[17] = -1;
            Current_Positions[18] = -1;
            Current_Positions[19] = 0;
            Current_Positions[20] = 0;
            for (int i = 0; i < 3; i++)
            {
                Current_Positions[21 + i] = 125;
            }
            // A fresh, unopened SerialPort replaces the closed one, so a later disconnect finds
            // IsOpen false and skips the write.
            _serialPort = new SerialPort();
            // The controls enabled by Connect_Clicked are disabled again, and Connect is
            // re-enabled, so the menus always match Is_Connected.
            Is_Connected = false;
            Menu_Download.IsEnabled = false;
            Menu_Download.IsEnabled = false;
            Menu_Connect.IsEnabled = true;
            Menu_Disconnect.IsEnabled = false;
            Menu_PrimalPositionDownload.IsEnabled = false;
            Menu_Clear_Pos.IsEnabled = false;
            ToolBarButton_Download.IsEnabled = false;
            ToolBarButton_PrimePositionSet.IsEnabled = false;
            Menu_UploadPostions.IsEnabled = false;
        }

        /// <summary>
        /// Switches the workspace to page 1. The whole body is skipped while Menu_Button2 is still
        /// null; in that case neither the pages nor Last_Button_Num change.
        /// </summary>
        private void Menu_Button1_Checked(object sender, RoutedEventArgs e)
        {

            if (Menu_Button2 != null)
            {

                // The other numbered buttons are unchecked so the group behaves as one exclusive
                // choice.
                Menu_Button2.IsChecked = false;
                Menu_Button3.IsChecked = false;
                Menu_Button4.IsChecked = false;
                Menu_Button5.IsChecked = false;
                Menu_Button6.IsChecked = false;
                Menu_Button7.IsChecked = false;
                Menu_Button8.IsChecked = false;
                Menu_Button9.IsChecked = false;
                Menu_Button0.IsChecked = false;
                Change_Selected_Button(1);
                // The page being left is saved under Last_Button_Num. The placeholder array of 100
                // is replaced at once by an array sized to the current child count, so a saved
                // page holds exactly its own elements.
                if (!Works.ContainsKey(Last_Button_Num))
                {
                    Works.Add(Last_Button_Num, new UIElement[100]);
                }
                Works[Last_Button_Num]
                    = new UIElement[WorkSpace.Children.Count];
                // The copy must come before Clear, or the page being left is lost. Clearing also
                // detaches the elements, which a WPF element needs before it can be added to a
                // panel again when its page returns.
                WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
                WorkSpace.Children.Clear();
                // A page never saved has no key, so switching to it leaves an empty workspace.
                // Null slots are skipped when restoring.
                if (Works.ContainsKey(1))
                {
                    UIElement[] Current_Display = Works[1];
                    foreach (var item in Current_Display)
                    {
                        if (item != null)
                        {
                            WorkSpace.Children.Add(item);
                        }
                    }
                }

                // Strokes follow the same save-then-restore pattern in Works_Strokes. Example:
                // leaving page 3 with 5 elements and 2 strokes stores arrays of length 5 and 2
                // under key 3, then page 1's content is shown.
                if (!Works_Strokes.ContainsKey(Last_Button_Num))
                {
                    Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
                }
                Works_Strokes[Last_Button_Num]
                    = new Stroke[WorkSpace.Strokes.Count];
                WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
                WorkSpace.Strokes.Clear();
                if (Works_Strokes.ContainsKey(1))
                {
                    Stroke[] Current_Display = Works_Strokes[1];
                    foreach (var item in Current_Display)
                    {
                        if (item != null)
                        {
                            WorkSpace.Strokes.Add(item);
                        }
                    }
                }

                // Last_Button_Num is updated last, because both saves above must use the page
                // being left. Re-checking the current page's button saves it and reloads the same
                // content.
                Last_Button_Num = 1;
            }
        }

        /// <summary>
        /// Switches to page 2 with the same save-and-restore as Menu_Button1_Checked. The other
        /// buttons' IsChecked values and the null guard are not handled here.
        /// </summary>
        private void Menu_Button2_Checked(object sender, RoutedEventArgs e)
        {

            Change_Selected_Button(2);
            if (!Works.ContainsKey(Last_Button_Num))
            {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num]
                = new UIElement[WorkSpace.Children.Count];
            WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            WorkSpace.Children.Clear();
            if (Works.ContainsKey(2))
            {
                UIElement[] Current_Display = Works[2];
                foreach (var item in Current_Display)
                {
                    if (item != null)
                    {
                        WorkSpace.Children.Add(item);
                    }
                }
            }

            // The page being left has its strokes saved before the canvas strokes are cleared,
            // exactly as for the children above.
            if (!Works_Strokes.ContainsKey(Last_Button_Num))
            {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num]
                = new Stroke[WorkSpace.Strokes.Count];
            WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            WorkSpace.Strokes.Clear();
            if (Works_Strokes.ContainsKey(2))
            {
                Stroke[] Current_Display = Works_Strokes[2];
                foreach (var item in Current_Display)
                {
                    if (item != null)
                    {
                        WorkSpace.Strokes.Add(item);
                    }
                }
            }
            // Recording 2 as the shown page makes the next switch save the canvas under key 2.
            Last_Button_Num = 2;
        }

        /// <summary>
        /// Switches to page 3: the other buttons are unchecked, then the shown page is saved under
        /// Last_Button_Num and page 3 is loaded.
        /// </summary>
        private void Menu_Button3_Checked(object sender, RoutedEventArgs e)
        {

            Menu_Button1.IsChecked = false;
            Menu_Button2.IsChecked = false;
            Menu_Button4.IsChecked = false;
            Menu_Button5.IsChecked = false;
            Menu_Button6.IsChecked = false;
            Menu_Button7.IsChecked = false;
            Menu_Button8.IsChecked = false;
            Menu_Button9.IsChecked = false;
            Menu_Button0.IsChecked = false;
            Change_Selected_Button(3);
            if (!Works.ContainsKey(Last_Button_Num))
            {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num]
                = new UIElement[WorkSpace.Children.Count];
            WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            WorkSpace.Children.Clear();
            if (Works.ContainsKey(3))
            {
                UIElement[] Current_Display = Works[3];
                foreach (var item in Current_Display)
                {
                    if (item != null)
                    {
                        WorkSpace.Children.Add(item);
                    }
                }
            }


            // The stroke arrays are sized to the live stroke count, so an empty page is saved as a
            // zero-length array rather than left unsaved.
            if (!Works_Strokes.ContainsKey(Last_Button_Num))
            {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num]
                = new Stroke[WorkSpace.Strokes.Count];
            WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            WorkSpace.Strokes.Clear();
            if (Works_Strokes.ContainsKey(3))
            {
                Stroke[] Current_Display = Works_Strokes[3];
                foreach (var item in Current_Display)
                {
                    if (item != null)
                    {
                        WorkSpace.Strokes.Add(item);
                    }
                }
            }
            Last_Button_Num = 3;
        }

        /// <summary>
        /// Switches to page 4 with the same uncheck, save and restore steps; Last_Button_Num must
        /// still hold the page being left when the saves run.
        /// </summary>
        private void Menu_Button4_Checked(object sender, RoutedEventArgs e)
        {

            Menu_Button1.IsChecked = false;
            Menu_Button2.IsChecked = false;
            Menu_Button3.IsChecked = false;
            Menu_Button5.IsChecked = false;
            Menu_Button6.IsChecked = false;
            Menu_Button7.IsChecked = false;
            Menu_Button8.IsChecked = false;
            Menu_Button9.IsChecked = false;
            Menu_Button0.IsChecked = false;
            Change_Selected_Button(4);
            if (!Works.ContainsKey(Last_Button_Num))
            {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num]
                = new UIElement[WorkSpace.Children.Count];
            WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            WorkSpace.Children.Clear();
            if (Works.ContainsKey(4))
            {
                UIElement[] Current_Display = Works[4];
                foreach (var item in Current_Display)
                {
                    if (item != null)
                    {
                        WorkSpace.Children.Add(item);
                    }
                }
            }


            if (!Works_Strokes.ContainsKey(Last_Button_Num))
            {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num]
                = new Stroke[WorkSpace.Strokes.Count];
            WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            WorkSpace.Strokes.Clear();
            // Page 4's strokes are restored only if that page was saved before; otherwise the
            // canvas stays without strokes.
            if (Works_Strokes.ContainsKey(4))
            {
                Stroke[] Current_Display = Works_Strokes[4];
                foreach (var item in Current_Display)
                {
                    if (item != null)
                    {
                        WorkSpace.Strokes.Add(item);
                    }
                }
            }
            Last_Button_Num = 4;
        }

        /// <summary>
        /// Switches to page 5: the current children and strokes are saved under the old page number
        /// before page 5 is loaded.
        /// </summary>
        private void Menu_Button5_Checked(object sender, RoutedEventArgs e)
        {

            Menu_Button1.IsChecked = false;
            Menu_Button2.IsChecked = false;
            Menu_Button3.IsChecked = false;
            Menu_Button4.IsChecked = false;
            Menu_Button6.IsChecked = false;
            Menu_Button7.IsChecked = false;
            Menu_Button8.IsChecked = false;
            Menu_Button9.IsChecked = false;
            Menu_Button0.IsChecked = false;
            Change_Selected_Button(5);
            if (!Works.ContainsKey(Last_Button_Num))
            {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num]
                = new UIElement[WorkSpace.Children.Count];
            WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            WorkSpace.Children.Clear();
            if (Works.ContainsKey(5))
            {
                UIElement[] Current_Display = Works[5];
                foreach (var item in Current_Display)
                {
                    if (item != null)
                    {
                        WorkSpace.Children.Add(item);
                    }
                }
            }
            if (!Works_Strokes.ContainsKey(Last_Button_Num))
            {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num]
                = new Stroke[WorkSpace.Strokes.Count];
            WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            WorkSpace.Strokes.Clear();
            // Null entries are skipped when restoring page 5 strokes; arrays built by these
            // handlers hold none, but placeholder arrays would.
            if (Works_Strokes.ContainsKey(5))
            {
                Stroke[] Current_Display = Works_Strokes[5];
                foreach (var item in Current_Display)
                {
                    if (item != null)
                    {
                        WorkSpace.Strokes.Add(item);
                    }
                }
            }
            Last_Button_Num = 5;
        }

        /// <summary>
        /// Switches to page 6 using the same exclusive-button and page-swap steps as the other
        /// numbered handlers.
        /// </summary>
        private void Menu_Button6_Checked(object sender, RoutedEventArgs e)
        {

            Menu_Button1.IsChecked = false;
            Menu_Button2.IsChecked = false;
            Menu_Button3.IsChecked = false;
            Menu_Button4.IsChecked = false;
            Menu_Button5.IsChecked = false;
            Menu_Button7.IsChecked = false;
            Menu_Button8.IsChecked = false;
            Menu_Button9.IsChecked = false;
            Menu_Button0.IsChecked = false;
            Change_Selected_Button(6);
            if (!Works.ContainsKey(Last_Button_Num))
            {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num]
                = new UIElement[WorkSpace.Children.Count];
            WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            WorkSpace.Children.Clear();
            if (Works.ContainsKey(6))
            {
                UIElement[] Current_Display = Works[6];
                foreach (var item in Current_Display)
                {
                    if (item != null)
                    {
                        WorkSpace.Children.Add(item);
                    }
                }
            }


            if (!Works_Strokes.ContainsKey(Last_Button_Num))
            {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num]
                = new Stroke[WorkSpace.Strokes.Count];
            WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            WorkSpace.Strokes.Clear();
            if (Works_Strokes.ContainsKey(6))
            {
                Stroke[] Current_Display = Works_Strokes[6];
                foreach (var item in Current_Display)
                {
                    if (item != null)
                    {
                        WorkSpace.Strokes.Add(item);
                    }
                }
            }
            // Page 6 becomes the one saved on the next switch.
            Last_Button_Num = 6;
        }

        /// <summary>
        /// Switches to page 7; the children saved under Last_Button_Num are detached by Clear
        /// before page 7 elements are added.
        /// </summary>
        private void Menu_Button7_Checked(object sender, RoutedEventArgs e)
        {

            Menu_Button1.IsChecked = false;
            Menu_Button2.IsChecked = false;
            Menu_Button3.IsChecked = false;
            Menu_Button4.IsChecked = false;
            Menu_Button5.IsChecked = false;
            Menu_Button6.IsChecked = false;
            Menu_Button8.IsChecked = false;
            Menu_Button9.IsChecked = false;
            Menu_Button0.IsChecked = false;
            Change_Selected_Button(7);
            if (!Works.ContainsKey(Last_Button_Num))
            {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num]
                = new UIElement[WorkSpace.Children.Count];
            WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            WorkSpace.Children.Clear();
            if (Works.ContainsKey(7))
            {
                UIElement[] Current_Display = Works[7];
                foreach (var item in Current_Display)
                {
                    if (item != null)
                    {
                        WorkSpace.Children.Add(item);
                    }
                }
            }
            if (!Works_Strokes.ContainsKey(Last_Button_Num))
            {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num]
                = new Stroke[WorkSpace.Strokes.Count];
            WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            WorkSpace.Strokes.Clear();
            if (Works_Strokes.ContainsKey(7))
            {
                Stroke[] Current_Display = Works_Strokes[7];
                foreach (var item in Current_Display)
                {
                    if (item != null)
                    {
                        WorkSpace.Strokes.Add(item);
                    }
                }
            }
            // Page 7 becomes the one saved on the next switch.
            Last_Button_Num = 7;
        }

        /// <summary>
        /// Switches to page 8: the other buttons are unchecked, then the same save-and-restore runs
        /// for elements and strokes.
        /// </summary>
        private void Menu_Button8_Checked(object sender, RoutedEventArgs e)
        {

            Menu_Button1.IsChecked = false;
            Menu_Button2.IsChecked = false;
            Menu_Button3.IsChecked = false;
            Menu_Button4.IsChecked = false;
            Menu_Button5.IsChecked = false;
            Menu_Button6.IsChecked = false;
            Menu_Button7.IsChecked = false;
            Menu_Button9.IsChecked = false;
            Menu_Button0.IsChecked = false;
            Change_Selected_Button(8);
            if (!Works.ContainsKey(Last_Button_Num))
            {
                Works.Add(Last_Button_Num, new UIElement[100]);
            }
            Works[Last_Button_Num]
                = new UIElement[WorkSpace.Children.Count];
            WorkSpace.Children.CopyTo(Works[Last_Button_Num], 0);
            WorkSpace.Children.Clear();
            if (Works.ContainsKey(8))
            {
                UIElement[] Current_Display = Works[8];
                foreach (var item in Current_Display)
                {
                    if (item != null)
                    {
                        WorkSpace.Children.Add(item);
                    }
                }
            }
            // Strokes of the page being left are stored under Last_Button_Num before the canvas
            // strokes are cleared for page 8.
            if (!Works_Strokes.ContainsKey(Last_Button_Num))
            {
                Works_Strokes.Add(Last_Button_Num, new Stroke[100]);
            }
            Works_Strokes[Last_Button_Num]
                = new Stroke[WorkSpace.Strokes.Count];
            WorkSpace.Strokes.CopyTo(Works_Strokes[Last_Button_Num], 0);
            WorkSpace.Strokes.Clear();
            if (Works_Strokes.ContainsKey(8))
            {
                Stroke[] Current_Display = Works_Strokes[8];
                foreach (var item in Current_Display)
                {
                    if (item != null)
                    {
                        WorkSpace.Strokes.Add(item);
                    }
                }
            }
            // Page 8 becomes the one saved on the next switch.
            Last_Button_Num = 8;
        }
        #endregion

    }
}
