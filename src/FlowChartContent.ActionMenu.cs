/*
 * Removes selected flowchart blocks from the workspace, and arms link mode for a single selected
 * block. The Is_Multi_Chosed flag picks the path: one block through the Current_PosItem field, or
 * every element of Multi_Chose_Collection in turn. For each block the code cuts its incoming link,
 * then its outgoing link, then, for an action block marked as a loop end, every loop link it
 * holds. Each cut resets the neighbour's connector and flag and erases the drawn stroke, and
 * Start_AR is kept in step with start blocks.
 */
using Microsoft.Win32;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Automation.Peers;
using System.Windows.Threading;

namespace WPFRobotX
{
    /// <summary>
    /// FlowChartContent.xaml 的交互逻辑
    /// </summary>
    public partial class FlowChartContent : Window
    {
        /// <summary>
        /// Handles the delete command. The single path clears the Current_PosItem field at the end.
        /// The multi path empties the selection collection, then resets both selection flags and
        /// greys out the batch-delete menu entry.
        /// </summary>
        private void Menu_DeletePos_Click(object sender, RoutedEventArgs e)
        {
            //未选取多个动作
            if(!Is_Multi_Chosed)
            {
                //要删除的动作矩形被连接
                if(Current_PosItem.Item_be_Connected)
                {
                    //被删除的动作矩形指向别动作矩形的链接
                    Connector connector = Current_PosItem._connect_from;

                    //接受连接的项目是循环结束
                    if(connector.ConnectionType == Connector.linkType.from_LoopEndItem_direct)
                    {
                        // The incoming connector's Parent is the upstream block, and its type
                        // follows the link type. A loop block here loses its outgoing link:
                        // _connect_to becomes an empty Connector and Item_Connected is cleared, so
                        // it no longer refers to the deleted block and can be linked again.
                        LoopItemVerLabView linkedLoop = connector.Parent as LoopItemVerLabView;
                        linkedLoop._connect_to = new Connector();
                        linkedLoop.Item_Connected = false;
                    }

                    //接受连接的项目是动作矩形
                    if (connector.ConnectionType == Connector.linkType.to_child_item_direct)
                    {
                        // An upstream action block is unhooked the same way, through its own
                        // _connect_to and Item_Connected.
                        ActionRectangle linkedActionItem = connector.Parent as ActionRectangle;
                        linkedActionItem._connect_to = new Connector();
                        linkedActionItem.Item_Connected = false;

                        //上一个动作矩形是开始动作
                        if(linkedActionItem.Is_Start_Item)
                        {
                            // If that upstream block is a start block, it is written back into
                            // Start_AR under its own Item_Belonged, so it stays the registered
                            // start of its chain after losing its outgoing link.
                            Start_AR[linkedActionItem.Item_Belonged] = linkedActionItem;
                        }
                    }

                    //移除链接的线段
                    WorkSpace.Strokes.Remove(connector.ConnectorStroke);
                }

                //要删除的动作矩形连接别项目
                if (Current_PosItem.Item_Connected)
                {
                    //要删除的动作矩形连接别项目的链接
                    Connector connector = Current_PosItem._connect_to;

                    //被连接项目是循环开始项目
                    if (connector.ConnectionType == Connector.linkType.direct_to_Loop)
                    {
                        // The outgoing connector's Child is the downstream block. A loop block
                        // reached by direct_to_Loop loses its incoming link and Item_Be_Connected.
                        LoopItemVerLabView linkedLoop = connector.Child as LoopItemVerLabView;
                        linkedLoop._connect_from = new Connector();
                        linkedLoop.Item_Be_Connected = false;
                    }
                    //被连接项目是动作矩形
                    else if (connector.ConnectionType == Connector.linkType.to_child_item_direct)
                    {
                        // A downstream action block loses its _connect_from and Item_be_Connected,
                        // so it no longer has a predecessor.
                        ActionRectangle linkedActionItem = connector.Child as ActionRectangle;
                        linkedActionItem._connect_from = new Connector();
                        linkedActionItem.Item_be_Connected = false;
                    }

                    //被连接项目是循环结束
                    if(connector.ConnectionType == Connector.linkType.to_LoopEnd_key)
                    {
                        // A to_LoopEnd_key link also ends on a loop block, which is reset exactly
                        // like the direct_to_Loop case.
                        LoopItemVerLabView linkedLoop = connector.Child as LoopItemVerLabView;
                        linkedLoop._connect_from = new Connector();
                        linkedLoop.Item_Be_Connected = false;
                    }
                   

                    //移除链接的线段
                    WorkSpace.Strokes.Remove(connector.ConnectorStroke);
                }

                //开始连接的循环结束
                if (Current_PosItem._Is_Loop_End)
                {
                    //删除该循环结束相关的所有连接
                    Collection<Connector> loop_connectors = Current_PosItem._Loop_Connector;
                    // Each connector in _Loop_Connector has a loop block as Parent. That loop gets
                    // an empty _Loop_Connector and Loop_Seted false, and the connector's stroke is
                    // erased. The collection itself is only read, not changed.
                    foreach (Connector connector in loop_connectors)
                    {
                        Connector temp_connector = connector;
                        LoopItemVerLabView linkedLoop = temp_connector.Parent as LoopItemVerLabView;
                        linkedLoop._Loop_Connector = new Connector();
                        linkedLoop.Loop_Seted = false;

                        //移除链接的线段
                        WorkSpace.Strokes.Remove(temp_connector.ConnectorStroke);
                    }
                }

                //必要的时候把这个起点移除
                if (Current_PosItem.Is_Start_Item)
                {
                    // Start_AR is keyed by Item_Belonged, so deleting a start block drops the
                    // whole entry for its chain instead of promoting the next block.
                    Start_AR.Remove(Current_PosItem.Item_Belonged);
                }

                // The block leaves the workspace only after every link pointing at it has been
                // cut.
                WorkSpace.Children.Remove(Current_PosItem);
                // No current block remains after the deletion.
                Current_PosItem = null;
            }
            else
            {
                // Each pass reads index 0 and removes it at the end, so the loop runs once per
                // selected element and stops when the collection is empty.
                while (Multi_Chose_Collection.Count != 0)
                {
                    UIElement element = Multi_Chose_Collection[0] as UIElement;
                    // Action blocks repeat the single-block steps. Any other element is handled as
                    // a loop block in the else branch.
                    if (element is ActionRectangle)
                    {
                        // This local hides the Current_PosItem field, so the field keeps whatever
                        // it held before.
                        ActionRectangle Current_PosItem = element as ActionRectangle;
                        //要删除的动作矩形被连接
                        if (Current_PosItem.Item_be_Connected)
                        {
                            //被删除的动作矩形指向别动作矩形的链接
                            Connector connector = Current_PosItem._connect_from;

                            //接受连接的项目是循环结束
                            if (connector.ConnectionType == Connector.linkType.from_LoopEndItem_direct)
                            {
                                // Same as the single path: an upstream loop block loses its
                                // outgoing link.
                                LoopItemVerLabView parent = connector.Parent as LoopItemVerLabView;
                                parent._connect_to = new Connector();
                                parent.Item_Connected = false;
                            }

                            //接受连接的项目是动作矩形
                            if (connector.ConnectionType == Connector.linkType.to_child_item_direct)
                            {
                                ActionRectangle parent = connector.Parent as ActionRectangle;
                                parent._connect_to = new Connector();
                                parent.Item_Connected = false;

                                //上一个动作矩形是开始动作
                                if (parent.Is_Start_Item)
                                {
                                    // An upstream start block is registered again under its
                                    // Item_Belonged.
                                    Start_AR[parent.Item_Belonged] = parent;
                                }
                            }

                            //移除链接的线段
                            WorkSpace.Strokes.Remove(connector.ConnectorStroke);
                        }

                        //要删除的动作矩形连接别项目
                        if (Current_PosItem.Item_Connected)
                        {
                            //要删除的动作矩形连接别项目的链接
                            Connector connector = Current_PosItem._connect_to;

                            //被连接项目是循环开始项目
                            if (connector.ConnectionType == Connector.linkType.to_LoopEnd_key)
                            {
                                // A downstream loop block reached by to_LoopEnd_key loses its
                                // incoming link.
                                LoopItemVerLabView child = connector.Child as LoopItemVerLabView;
                                child._connect_from = new Connector();
                                child.Item_Be_Connected = false;
                            }
                            //被连接项目是动作矩形
                            if (connector.ConnectionType == Connector.linkType.to_child_item_direct)
                            {
                                // A downstream action block loses its incoming link.
                                ActionRectangle child = connector.Child as ActionRectangle;
                                child._connect_from = new Connector();
                                child.Item_be_Connected = false;
                            }

                            //移除链接的线段
                            WorkSpace.Strokes.Remove(connector.ConnectorStroke);
                        }

                        //开始连接的循环结束
                        if (Current_PosItem._Is_Loop_End)
                        {
                            //删除该循环结束相关的所有连接
                            Collection<Connector> loop_connectors = Current_PosItem._Loop_Connector;
                            // Every loop linked to this loop end loses its loop link, and the
                            // matching stroke is erased.
                            foreach (Connector connector in loop_connectors)
                            {
                                Connector temp_connector = connector;
                                LoopItemVerLabView parent = temp_connector.Parent as LoopItemVerLabView;
                                parent._Loop_Connector = new Connector();
                                parent.Loop_Seted = false;

                                //移除链接的线段
                                WorkSpace.Strokes.Remove(temp_connector.ConnectorStroke);
                            }
                        }

                        //必要的时候把这个起点移除
                        if (Current_PosItem.Is_Start_Item)
                        {
                            // The chain's start entry is dropped when a start block is deleted.
                            Start_AR.Remove(Current_PosItem.Item_Belonged);
                        }
                        // The element is removed only after its links are cut. It leaves the
                        // selection at the end of the pass.
                        WorkSpace.Children.Remove(Current_PosItem);
                    }
                    else
                    {
                        // A loop block is unhooked by link type. Its incoming link comes from a
                        // loop block (direct_to_Loop) or an action block (to_LoopEnd_key). Its
                        // outgoing link goes to a loop block (direct_to_Loop) or an action block
                        // (from_LoopEndItem_direct). This branch does not touch Start_AR or loop
                        // links.
                        LoopItemVerLabView Current_PosItem = element as LoopItemVerLabView;
                        //要删除的循环矩形被连接
                        if (Current_PosItem.Item_Be_Connected)
                        {
                            //被删除的动作矩形指向别动作矩形的链接
                            Connector connector = Current_PosItem._connect_from;

                            //接受连接的项目是循环开始
                            if (connector.ConnectionType == Connector.linkType.direct_to_Loop)
                            {
                                // The upstream loop block gets an empty _connect_to and
                                // Item_Connected false.
                                LoopItemVerLabView parent = connector.Parent as LoopItemVerLabView;
                                parent._connect_to = new Connector();
                                parent.Item_Connected = false;
                            }

                            //接受连接的项目是动作矩形
                            if (connector.ConnectionType == Connector.linkType.to_LoopEnd_key)
                            {
                                ActionRectangle parent = connector.Parent as ActionRectangle;
                                parent._connect_to = new Connector();
                                parent.Item_Connected = false;

                                //上一个动作矩形是开始动作
                                if (parent.Is_Start_Item)
                                {
                                    // The upstream action block, if it is a start block, is
                                    // written back into Start_AR under its Item_Belonged.
                                    Start_AR[parent.Item_Belonged] = parent;
                                }
                            }

                            //移除链接的线段
                            WorkSpace.Strokes.Remove(connector.ConnectorStroke);
                        }

                        //要删除的动作矩形连接别项目
                        if (Current_PosItem.Item_Connected)
                        {
                            //要删除的动作矩形连接别项目的链接
                            Connector connector = Current_PosItem._connect_to;

                            //被连接项目是循环开始项目
                            if (connector.ConnectionType == Connector.linkType.direct_to_Loop)
                            {
                                // The downstream loop block loses its incoming link and
                                // Item_Be_Connected.
                                LoopItemVerLabView child = connector.Child as LoopItemVerLabView;
                                child._connect_from = new Connector();
                                child.Item_Be_Connected = false;
                            }
                            //被连接项目是动作矩形
                            if (connector.ConnectionType == Connector.linkType.from_LoopEndItem_direct)
                            {
                                // The downstream action block loses its incoming link and
                                // Item_be_Connected.
                                ActionRectangle child = connector.Child as ActionRectangle;
                                child._connect_from = new Connector();
                                child.Item_be_Connected = false;
                            }

                            //移除链接的线段
                            WorkSpace.Strokes.Remove(connector.ConnectorStroke);
                        }

                        // The loop block leaves the workspace after both of its links are cut.
                        WorkSpace.Children.Remove(Current_PosItem);
                    }
                    // Each pass shortens the collection by one. For example, three selected blocks
                    // give three passes and end with a count of 0.
                    Multi_Chose_Collection.RemoveAt(0);
                }
                // Both selection flags are reset once the collection is empty, so the next delete
                // takes the single-block path.
                Is_Multi_Chosed = false;
                Is_Multi_Chosen = false;

                // The menu item at index 6 of the workspace context menu, held in batchDelete, is
                // disabled because nothing is selected any more. This depends on the menu keeping
                // that position.
                MenuItem batchDelete = WorkSpace.ContextMenu.Items[6] as MenuItem;
                batchDelete.IsEnabled = false;
            }
        }

        /// <summary>
        /// Sets _toConnetct only when a single block is chosen; with a multi-selection the click
        /// does nothing. No link is made in this handler.
        /// </summary>
        private void Menu_ConnetPos_Click(object sender, RoutedEventArgs e)
        {
            //单个矩形操作
            if (!Is_Multi_Chosed)
            {
                _toConnetct = true;
            }
        }

        /// <summary>
        /// Leaving a block clears _isOverItem, so hover state starts over for the next link
        /// attempt.
        /// </summary>
        private void NewRect_MouseLeave(object sender, MouseEventArgs e)
        {
            //全部重置，再次进行链接
            if (_isOverItem)
            {
                _isOverItem = false;
            }
        }
    }
}
