/*
 * Handles mouse and context-menu events for loop blocks (LoopItemVerLabView) placed on the
 * WorkSpace ink canvas. A click first passes through the preview handler, which moves the
 * SlateBlue highlight and sets Current_LoopItem. It then reaches the left-button handler, which
 * either arms a drag through _isDown, _startPoint, MoveTarget and ItemMoveType, or starts a
 * connection line when connect mode is on. The delete and edit menu handlers act on
 * Current_LoopItem, or on Multi_Chose_Collection when a group is selected, so they depend on an
 * earlier click having set that state.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Ink;
using System.Windows.Controls.Primitives;

namespace WPFRobotX
{
	/// <summary>
	/// FlowChartContent.xaml 的交互逻辑
	/// </summary>
	public partial class FlowChartContent : Window
	{
		#region 函数成员


		/// <summary>
		/// Runs as the tunnelling preview before LIVLV_MouseLeftButtonDown. With no group selected,
		/// or when the clicked block is outside the group, the old loop highlight and the current
		/// action block's fill are cleared and the sender becomes the highlighted Current_LoopItem.
		/// A click on a block already in the group changes nothing, so the group keeps its
		/// highlights.
		/// </summary>
		private void LIVLV_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			if (!Is_Multi_Chosed)
			{
				if (Current_LoopItem != null)
				{
					Current_LoopItem.LayoutRoot.BorderBrush = Brushes.Transparent;
				}
				Current_LoopItem = sender as LoopItemVerLabView;
				// Ends an unfinished drop so that its MoveTarget and ItemMoveType are not carried
				// into the drag this click may start.
				if (_isdropping)
				{
					_isdropping = false;
					_isDragging = false;
					MoveTarget = null;
					ItemMoveType = 0;//初始化移动对象的类型
				}

				if (Current_PosItem != null)
				{
					Current_PosItem.BorderRectangle.Fill = Brushes.Transparent;
				}
				Current_LoopItem.LayoutRoot.BorderBrush = Brushes.SlateBlue;
			}
			else
			{
				LoopItemVerLabView temp0 = sender as LoopItemVerLabView;
				bool Is_Same = false;
				// Is_Same becomes true only if the sender itself is a member; members that are not
				// loop blocks fail the cast and are skipped.
				foreach (UIElement t in Multi_Chose_Collection)
				{
					LoopItemVerLabView temp1 = t as LoopItemVerLabView;
					if (temp1 != null)
					{
						if (temp1 == temp0)
						{
							Is_Same = true;
						}
					}
				}
				if (!Is_Same)
				{
					if (Current_LoopItem != null)
					{
						Current_LoopItem.LayoutRoot.BorderBrush = Brushes.Transparent;
					}
					Current_LoopItem = sender as LoopItemVerLabView;
					if (_isdropping)
					{
						_isdropping = false;
						_isDragging = false;
						MoveTarget = null;
						ItemMoveType = 0;//初始化移动对象的类型
					}

					if (Current_PosItem != null)
					{
						Current_PosItem.BorderRectangle.Fill = Brushes.Transparent;
					}
					Current_LoopItem.LayoutRoot.BorderBrush = Brushes.SlateBlue;
				}

			}
		}

		/// <summary>
		/// The action-block twin of LIVLV_PreviewMouseDown: outside a group, or for a block outside
		/// the group, the old highlights are cleared and the sender becomes the highlighted
		/// Current_PosItem that the block's menu handlers and PEC_ExitEvent act on.
		/// </summary>
		private void NewRect_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			bool Is_Same = false;
			if (Is_Multi_Chosed)
			{
				foreach (UIElement t in Multi_Chose_Collection)
				{
					if (t == sender)
					{
						Is_Same = true;
					}
				}
			}
			if (!Is_Same)
			{
				if (Current_PosItem != null)
				{
					Current_PosItem.BorderRectangle.Fill = Brushes.Transparent;
				}
				Current_PosItem = sender as ActionRectangle;
				if (Current_LoopItem != null)
				{
					Current_LoopItem.LayoutRoot.BorderBrush = Brushes.Transparent;
				}
				Current_PosItem.BorderRectangle.Fill = Brushes.SlateBlue;
			}
		}

		private void LIVLV_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Outside connect mode the click arms a drag. ItemMoveType 2 with MoveTarget set marks
			// a single block, and 3 with no MoveTarget marks the whole selected group.
			if (!_toConnetct)
			{
				if (!Is_Multi_Chosed)
				{
					LoopItemVerLabView temp0 = sender as LoopItemVerLabView;
					MoveTarget = sender;
					_isDown = true;
					ItemMoveType = 2;//向ItemMove()传递信息
					_startPoint = e.GetPosition(WorkSpace);
					// The block's connectors are copied into the shared fields only when the
					// matching flag is set; otherwise those fields keep whatever they held before.
					if (temp0.Item_Be_Connected)
					{
						_Item_Connected_From = temp0._connect_from;
					}
					if (temp0.Item_Connected)
					{
						_Item_Connected_To = temp0._connect_to;
					}
				}
				else
				{
					LoopItemVerLabView temp0 = sender as LoopItemVerLabView;
					bool Is_Same = false;
					foreach (UIElement t in Multi_Chose_Collection)
					{
						UIElement temp1 = t;
						LoopItemVerLabView temp2 = temp1 as LoopItemVerLabView;
						if (temp2 != null)
						{
							if (temp1 == temp0)
							{
								Is_Same = true;
							}
						}
					}
					if (Is_Same)
					{
						_isDown = true;
						_startPoint = e.GetPosition(WorkSpace);
						ItemMoveType = 3;
					}
					else
					{
						LoopItemVerLabView temp1 = sender as LoopItemVerLabView;
						MoveTarget = sender;
						_isDown = true;
						ItemMoveType = 2;//向ItemMove()传递信息
						_startPoint = e.GetPosition(WorkSpace);
						if (temp1.Item_Be_Connected)
						{
							_Item_Connected_From = temp1._connect_from;
						}
						if (temp1.Item_Connected)
						{
							_Item_Connected_To = temp1._connect_to;
						}
					}
				}
				
			}
			// Connect mode: a block that already has an outgoing link just leaves connect mode.
			// Otherwise the line starts at the block's left/top offset by (120, 100). For example,
			// a block at (40, 60) starts at (160, 160). That point is stored both as StartPoint
			// and as the stylus point Line_Start.
			if (_toConnetct)
			{
				ConnectTarget = sender;
				LoopItemVerLabView temp1 = ConnectTarget as LoopItemVerLabView;
				if (temp1.Item_Connected)
				{
					_toConnetct = false;
					return;
				}
				Point connectpoint = new Point(InkCanvas.GetLeft(temp1) + (120.0), InkCanvas.GetTop(temp1) + (100.0));
				StartPoint.X = connectpoint.X;
				StartPoint.Y = connectpoint.Y;
				Line_Start = new StylusPoint(connectpoint.X,connectpoint.Y);
				Is_Connecting = true;
				ConnectType = 2;
			}

			// A click that is not a group drag dissolves the multi-selection. Every member's
			// highlight is cleared except the clicked loop block's, which keeps the border set by
			// the preview handler. The collection itself is not emptied here.
			if (Is_Multi_Chosed && ItemMoveType != 3)
			{
				foreach (UIElement t in Multi_Chose_Collection)
				{
					UIElement temp0 = t;
					LoopItemVerLabView temp1 = sender as LoopItemVerLabView;
					ActionRectangle temp2 = temp0 as ActionRectangle;
					if (temp2 != null)
					{
						temp2.BorderRectangle.Fill = Brushes.Transparent;
					}
					else
					{
						LoopItemVerLabView temp3 = temp0 as LoopItemVerLabView;
						if (temp3 != temp1)
						{
							temp3.LayoutRoot.BorderBrush = Brushes.Transparent;
						}
					}
				}
				Multi_Choose_Start_Point = new Point(0.0, 0.0);
				Is_Multi_Chosen = false;
				Is_Multi_Chosed = false;
			}
			// Stops the click from bubbling to ancestor elements such as WorkSpace.
			e.Handled = true;
		}

		private void Menu_LoopDelete_Click(object sender, RoutedEventArgs e)
		{
			if (!Is_Multi_Chosed)
			{
				// The neighbour is found from the ConnectionType of the incoming connector: 3
				// means a loop block parent and 2 an action block parent. The neighbour's
				// _connect_to is replaced with a fresh Connector so it can be linked again.
				if (Current_LoopItem.Item_Be_Connected)
				{
					Connector temp0 = Current_LoopItem._connect_from;
					if (temp0.ConnectionType == Connector.linkType.direct_to_Loop)
					{
						LoopItemVerLabView temp2 = temp0.Parent as LoopItemVerLabView;
						temp2._connect_to = new Connector();
						temp2.Item_Connected = false;
					}
					if (temp0.ConnectionType == Connector.linkType.to_LoopEnd_key)
					{
						ActionRectangle temp1 = temp0.Parent as ActionRectangle;
						temp1._connect_to = new Connector();
						temp1.Item_Connected = false;
						if (temp1.Is_Start_Item)
						{
							// A start action block that lost its outgoing link is stored again in
							// Start_AR under its Item_Belonged key.
							Start_AR[temp1.Item_Belonged] = temp1;
						}
					}
					WorkSpace.Strokes.Remove(temp0.ConnectorStroke);
				}
				// Outgoing codes for a loop block are 3 to a loop block and 4 to an action block.
				// Strokes are removed before the block itself leaves WorkSpace.Children.
				if (Current_LoopItem.Item_Connected)
				{
					Connector temp0 = Current_LoopItem._connect_to;
					if (temp0.ConnectionType == Connector.linkType.direct_to_Loop)
					{
						LoopItemVerLabView temp2 = temp0.Child as LoopItemVerLabView;
						temp2._connect_from = new Connector();
						temp2.Item_Be_Connected = false;
					}
					if (temp0.ConnectionType == Connector.linkType.from_LoopEndItem_direct)
					{
						ActionRectangle temp1 = temp0.Child as ActionRectangle;
						temp1._connect_from = new Connector();
						temp1.Item_be_Connected = false;
					}
					WorkSpace.Strokes.Remove(temp0.ConnectorStroke);
				}
				WorkSpace.Children.Remove(Current_LoopItem);
				Current_LoopItem = null;
			}
			else
			{
				// Each pass takes index 0 and ends with RemoveAt(0), so the loop runs until every
				// member is gone. For action blocks the incoming codes are 4 (loop parent) and 1
				// (action parent), and the outgoing codes are 2 and 1.
				while (Multi_Chose_Collection.Count!=0)
				{
					UIElement t = Multi_Chose_Collection[0];
					ActionRectangle temp0 = t as ActionRectangle;
					if (temp0!=null)
					{
						if (temp0.Item_be_Connected)
						{
							Connector temp1 = temp0._connect_from;
							if (temp1.ConnectionType == Connector.linkType.from_LoopEndItem_direct)
							{
								LoopItemVerLabView temp2 = temp1.Parent as LoopItemVerLabView;
								temp2._connect_to = new Connector();
								temp2.Item_Connected = false;
							}
							if (temp1.ConnectionType == Connector.linkType.to_child_item_direct)
							{
								ActionRectangle temp3 = temp1.Parent as ActionRectangle;
								temp3._connect_to = new Connector();
								temp3.Item_Connected = false;
								if (temp3.Is_Start_Item)
								{
									Start_AR[temp3.Item_Belonged] = temp3;
								}
							}
							WorkSpace.Strokes.Remove(temp1.ConnectorStroke);
						}
						if (temp0.Item_Connected)
						{
							Connector temp1 = temp0._connect_to;
							if (temp1.ConnectionType == Connector.linkType.to_LoopEnd_key)
							{
								LoopItemVerLabView temp2 = temp1.Child as LoopItemVerLabView;
								temp2._connect_from = new Connector();
								temp2.Item_Be_Connected = false;
							}
							if (temp1.ConnectionType == Connector.linkType.to_child_item_direct)
							{
								ActionRectangle temp3 = temp1.Child as ActionRectangle;
								temp3._connect_from = new Connector();
								temp3.Item_be_Connected = false;
							}
							WorkSpace.Strokes.Remove(temp1.ConnectorStroke);
						}
						// For an action block that ends loops, every loop connector aimed at it is
						// dropped. The owning loop block's _Loop_Connector is reset to default and
						// Loop_Seted is cleared.
						if (temp0._Is_Loop_End)
						{
							var loopConnectors = temp0._Loop_Connector;
							foreach (var connector in loopConnectors)
							{
								var vl = connector.Parent as LoopItemVerLabView;
								vl._Loop_Connector = default(Connector);
								vl.Loop_Seted = false;
								WorkSpace.Strokes.Remove(connector.ConnectorStroke);
							}
						}
						// Unlike a neighbour that is merely unlinked, a deleted start block's
						// entry is removed from Start_AR entirely.
						if (temp0.Is_Start_Item)
						{
							Start_AR.Remove(temp0.Item_Belonged);
						}
						WorkSpace.Children.Remove(temp0);
					}
					else
					{
						LoopItemVerLabView temp4 = t as LoopItemVerLabView;
						if (temp4.Item_Be_Connected)
						{
							Connector temp5 = temp4._connect_from;
							if (temp5.ConnectionType == Connector.linkType.direct_to_Loop)
							{
								LoopItemVerLabView temp2 = temp5.Parent as LoopItemVerLabView;
								temp2._connect_to = new Connector();
								temp2.Item_Connected = false;
							}
							if (temp5.ConnectionType == Connector.linkType.to_LoopEnd_key)
							{
								ActionRectangle temp3 = temp5.Parent as ActionRectangle;
								temp3._connect_to = new Connector();
								temp3.Item_Connected = false;
								if (temp3.Is_Start_Item)
								{
									Start_AR[temp3.Item_Belonged] = temp3;
								}
							}
							WorkSpace.Strokes.Remove(temp5.ConnectorStroke);
						}
						if (temp4.Item_Connected)
						{
							Connector temp5 = temp4._connect_to;
							if (temp5.ConnectionType == Connector.linkType.direct_to_Loop)
							{
								LoopItemVerLabView temp2 = temp5.Child as LoopItemVerLabView;
								temp2._connect_from = new Connector();
								temp2.Item_Be_Connected = false;
							}
							if (temp5.ConnectionType == Connector.linkType.from_LoopEndItem_direct)
							{
								ActionRectangle temp3 = temp5.Child as ActionRectangle;
								temp3._connect_from = new Connector();
								temp3.Item_be_Connected = false;
							}
							WorkSpace.Strokes.Remove(temp5.ConnectorStroke);
						}
						WorkSpace.Children.Remove(temp4);
					}
					Multi_Chose_Collection.RemoveAt(0);
					// These run inside the loop, so they repeat on every pass, and context-menu
					// item 4 is disabled each time.
					Is_Multi_Chosed = false;
					Is_Multi_Chosen = false;
					MenuItem temp = WorkSpace.ContextMenu.Items[4] as MenuItem;
					temp.IsEnabled = false;
				}
			}
		}

		/// <summary>
		/// Acts only outside multi-selection. ShowDialog blocks until LoopEditWindow closes.
		/// ItemNumber is incremented whether or not the edit is later canceled, and the count and
		/// its label change only when Is_Canceled is false.
		/// </summary>
		private void Edit_Menu_Loop_Click(object sender, RoutedEventArgs e)
		{
			if (!Is_Multi_Chosed)
			{
				_isDown = false;
				LoopEditWindow message = new LoopEditWindow(Current_LoopItem.Loop_Number);
				ItemNumber++;

				message.ShowDialog();

				if (!message.Is_Canceled)
				{
					Current_LoopItem.Loop_Number = message.Loop_Number;
					Current_LoopItem.LoopNumberTextBlock.Text = message.Loop_Number.ToString();
				}
			}
		}

		/// <summary>
		/// "编辑动作": edits Current_PosItem's pose as a double-click on it does, through the
		/// top-level block's handler or, for a block inside a loop, the in-loop one.
		/// </summary>
		private void EditMenu_Pos_Click(object sender, RoutedEventArgs e)
		{
			if (!Is_Multi_Chosed)
			{
				if (Current_PosItem.Parent == WorkSpace)
				{
					NewRect_MouseDoubleClick(Current_PosItem, null);
				}
				else
				{
					InLoopRect_MouseDoubleClick(Current_PosItem, null);
				}
			}
		}


		#endregion

	}

}
