/*
 * Finishes a link between flowchart blocks when the mouse button is released over an
 * ActionRectangle, working through state shared on the window. An earlier drag leaves StartPoint,
 * ConnectTarget, ConnectType, LastStroke and the connecting flags set. This handler reads them,
 * draws an arrowed polyline from the source to the released block, and records a Connector on both
 * ends and in ConnectorCollection. It then resets that state for the next drag. ConnectType 1
 * joins two action blocks and may register the source as an entry block in Start_AR, while
 * ConnectType 2 starts from a loop block; a pending loop-connection drag is cancelled at the end
 * and any multi-selection is cleared first.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;

namespace WPFRobotX
{
    /// <summary>
    /// FlowChartContent.xaml 的交互逻辑
    /// </summary>
    public partial class FlowChartContent : Window
    {
        #region 添加组件交互
        /// <summary>
        /// Mouse-up handler for an action block. The sender must be an ActionRectangle, because the
        /// result of the as-cast is used at once without a null check. The steps run in a fixed
        /// order: clear any multi-selection, cancel the drag if this block already has an incoming
        /// link, otherwise build the connector, and finally drop any loop-connection preview. The
        /// cancel step clears Is_Connecting, so the connect step cannot run for a block whose
        /// Item_be_Connected is set, and this handler never gives a block a second incoming link.
        /// </summary>
        private void NewRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            //判断是否是多选，如果是，则清空对所有选择中对象的背景刷
            if (Is_Multi_Chosed)
            {
                foreach (UIElement chosed in Multi_Chose_Collection)
                {
                    // Every selected element must be an ActionRectangle or a LoopItemVerLabView,
                    // because anything that fails the as-test is cast directly, and a direct cast
                    // throws InvalidCastException for any other type. Action blocks show selection
                    // through the fill of BorderRectangle and loop blocks through the border brush
                    // of LayoutRoot, so each gets the matching reset.
                    if (chosed as ActionRectangle != null)
                    {
                        ((ActionRectangle)chosed).BorderRectangle.Fill = Brushes.Transparent;
                    }
                    else
                    {
                        ((LoopItemVerLabView)chosed).LayoutRoot.BorderBrush = Brushes.Transparent;
                    }
                }
                // Resetting the selection origin and both multi-select flags ends selection mode;
                // Multi_Chose_Collection itself is not emptied in this handler.
                Multi_Choose_Start_Point = new Point(0, 0);
                Is_Multi_Chosen = false;
                Is_Multi_Chosed = false;
            }
            //获取发生事件的对象，将这个对象及其相关参数定义为静态变量
            ActionRectangle s = sender as ActionRectangle;
            //如果此对象之前已经链接过对象，则放弃此次链接操作
            if (s.Item_be_Connected)
            {
                // The target already has a link coming in, so the drag is abandoned: the preview
                // stroke leaves the canvas and the shared drag state returns to idle values (no
                // stroke, no target, ConnectType 0). Clearing Is_Connecting is what makes the
                // connect step below skip; _toConnetct is not changed here.
                WorkSpace.Strokes.Remove(LastStroke);
                Is_Connecting = false;
                LastStroke = null;
                Is_Connecting = false;
                ConnectTarget = null;
                ConnectType = 0;
            }
            //进行主进程链接操作
            if (_toConnetct && Is_Connecting && s != ConnectTarget)
            {
                //构造一个Connector链接记录对象
                Connector cn = new Connector();
                //设置默认为非组件入口处对象
                bool isActionStart = false;
                //增加链接次数的计数器
                ItemConnectionNumber++;
                //设置链接记录对象的时间戳
                cn.ConnectionNumber = ItemConnectionNumber;
                // The target is marked as linked and given the new Connector before the connect
                // type is examined, so this happens whatever ConnectType holds; the type 1 and
                // type 2 branches later set _connect_from again to the same object.
                s.Item_be_Connected = true;
                s._connect_from = cn;

                // The preview stroke drawn during the drag is taken off the canvas before the
                // final connector is added. Nulling LastStroke keeps the field from pointing at a
                // stroke that is no longer in WorkSpace.
                if (LastStroke != null)
                {
                    //移除上一次的拖动绘制线条
                    WorkSpace.Strokes.Remove(LastStroke);
                    LastStroke = null;
                }

                //判断此被连接对象是否为一个顺序链接
                ActionRectangle child = sender as ActionRectangle;
                // ConnectType 1 links two action blocks. The route starts from StartPoint, which
                // this handler reads but never sets.
                if (ConnectType == 1 && Is_Connecting)
                {
                    //判断是否在添加的节点之前存在拖动线条
                    if (LastStroke != null)
                    {
                        //移除多余的拖动线条
                        WorkSpace.Strokes.Remove(LastStroke);
                    }
                    // ConnectTarget must hold an ActionRectangle for this link type, because
                    // parent is used below without a null check.
                    ActionRectangle parent = ConnectTarget as ActionRectangle;

                    //由父节点为起始链接节点
                    if (parent.Is_Start_Item)
                    {
                        isActionStart = true;
                    }

                    parent.Item_Connected = true;
                    child.Item_be_Connected = true;
                    // The route's end point is the child's canvas position offset by 48 across and
                    // 27 down. The same 48 and 27 are later added or subtracted to pull the arrow
                    // tip back from this point, so the two pairs of offsets must stay in step.
                    // EndPoint is a shared field and is reassigned here on each run, so earlier
                    // shifts do not carry into this route.
                    EndPoint.X = InkCanvas.GetLeft(child) + 48;
                    EndPoint.Y = InkCanvas.GetTop(child) + 27;

                    //根据不同的移动角度构造一段线段，并绘制上去
                    //向右
                    if (Math.Abs(StartPoint.X - EndPoint.X) > Math.Abs(StartPoint.Y - EndPoint.Y))
                    {
                        // The route leaves along the axis with the larger offset; when the offsets
                        // are equal, the vertical branch is taken. Here X dominates and the target
                        // lies to the right.
                        if (StartPoint.X < EndPoint.X)
                        {
                            // The line starts 48 to the right of StartPoint and runs horizontally
                            // at StartPoint's height until it is level with EndPoint.X, so the
                            // first segment never follows the target's height.
                            Line_Start = new StylusPoint((StartPoint.X + 48), StartPoint.Y);
                            Line_End = new StylusPoint(EndPoint.X, Line_Start.Y);
                            StylusPoint Line_End2 = Line_End;
                            StylusPointCollection lineCollection = new StylusPointCollection();
                            // A vertical gap over 20 gets an elbow: a second segment turns toward
                            // the target and ends in an arrowhead pointing along it. With a gap of
                            // 20 or less, the route stays a single straight segment at the
                            // source's height, which absorbs the small mismatch.
                            if (Math.Abs(StartPoint.Y - EndPoint.Y) > 20)
                            {
                                //向下
                                if (EndPoint.Y > StartPoint.Y)
                                {
                                    // Example: StartPoint (100, 50) and a child at left 300, top
                                    // 100 give EndPoint (348, 127). dx 248 beats dy 77, so the
                                    // route goes right with Line_Start (148, 50) and Line_End
                                    // (348, 50). The gap of 77 exceeds 20 and the target is below,
                                    // so EndPoint.Y becomes 100 and the tip is (348, 100).
                                    EndPoint.Y -= 27;
                                    var tmp = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = tmp;
                                    Cursor2_Start = tmp;
                                    // The barbs end 6 above the tip and 3 to either side, at (345,
                                    // 94) and (351, 94) in the example, which makes the head point
                                    // downward. Cursor1_End and Cursor2_End are shared StylusPoint
                                    // fields, and only their X and Y are overwritten here.
                                    Cursor1_End.Y = (tmp.Y - 6);
                                    Cursor1_End.X = (tmp.X - 3);
                                    Cursor2_End.Y = (tmp.Y - 6);
                                    Cursor2_End.X = (tmp.X + 3);
                                    // All points go into one stroke, drawn as a single polyline in
                                    // list order: along the horizontal leg, down to the tip, out
                                    // to one barb, back to the tip and out to the other barb.
                                    // Line_End is listed twice, which adds no visible segment. The
                                    // order of these adds is what produces the arrow shape.
                                    lineCollection.Add(Line_Start);
                                    lineCollection.Add(Line_End);
                                    lineCollection.Add(Line_End2);
                                    lineCollection.Add(tmp);
                                    lineCollection.Add(Cursor1_Start);
                                    lineCollection.Add(Cursor1_End);
                                    lineCollection.Add(Cursor2_Start);
                                    lineCollection.Add(Cursor2_End);
                                }//向上
                                else
                                {
                                    // When the target is above the source, the tip is placed 27
                                    // below EndPoint and the barbs 6 below the tip, so the head
                                    // points upward. Example: EndPoint (348, 10) gives a tip at
                                    // (348, 37) with barbs at (345, 43) and (351, 43).
                                    EndPoint.Y += 27;
                                    var tmp = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = tmp;
                                    Cursor2_Start = tmp;
                                    Cursor1_End.Y = (tmp.Y + 6);
                                    Cursor1_End.X = (tmp.X - 3);
                                    Cursor2_End.Y = (tmp.Y + 6);
                                    Cursor2_End.X = (tmp.X + 3);
                                    lineCollection.Add(Line_Start);
                                    lineCollection.Add(Line_End);
                                    lineCollection.Add(Line_End2);
                                    lineCollection.Add(tmp);
                                    lineCollection.Add(Cursor1_Start);
                                    lineCollection.Add(Cursor1_End);
                                    lineCollection.Add(Cursor2_Start);
                                    lineCollection.Add(Cursor2_End);
                                }
                            }
                            else
                            {
                                // Straight case: the tip is pulled 48 back from EndPoint.X and
                                // stays at the source's height. Example: StartPoint (100, 50) and
                                // a child at left 300, top 30 give EndPoint (348, 57). The gap of
                                // 7 is within 20, so the line runs from (148, 50) to (300, 50).
                                Line_End.X -= 48;
                                Cursor1_Start = Line_End;
                                Cursor2_Start = Line_End;
                                // The barbs sit 6 to the left of the tip and 3 above and below it,
                                // at (294, 47) and (294, 53) in the example, which makes a
                                // right-pointing head. With no elbow, the stroke holds only six
                                // points.
                                Cursor1_End.Y = (Line_End.Y - 3);
                                Cursor1_End.X = (Line_End.X - 6);
                                Cursor2_End.Y = (Line_End.Y + 3);
                                Cursor2_End.X = (Line_End.X - 6);

                                lineCollection.Add(Line_Start);
                                lineCollection.Add(Line_End);
                                lineCollection.Add(Cursor1_Start);
                                lineCollection.Add(Cursor1_End);
                                lineCollection.Add(Cursor2_Start);
                                lineCollection.Add(Cursor2_End);
                            }
                            // The finished points become the connector's stroke, stored on cn so
                            // the link record holds its own drawing. It is 4 wide and 4 high,
                            // Aqua, with highlighter mode off, the same style every branch below
                            // uses.
                            cn.ConnectorStroke = new Stroke(lineCollection);
                            cn.ConnectorStroke.DrawingAttributes.Height = 4;
                            cn.ConnectorStroke.DrawingAttributes.Width = 4;
                            cn.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            cn.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                            // Adding the stroke to WorkSpace.Strokes is what makes the connector
                            // appear on the canvas.
                            WorkSpace.Strokes.Add(cn.ConnectorStroke);
                        }
                        else//向左
                        {                            
                            // Target to the left: the line leaves 48 to the left of StartPoint and
                            // again runs at StartPoint's height. The elbow cases match the
                            // rightward route.
                            Line_Start = new StylusPoint((StartPoint.X - 48), StartPoint.Y);
                            Line_End = new StylusPoint(EndPoint.X, Line_Start.Y);
                            StylusPoint Line_End2 = Line_End;
                            StylusPointCollection lineCollection = new StylusPointCollection();
                            if (Math.Abs(StartPoint.Y - EndPoint.Y) > 20)
                            {
                                //向下
                                if (EndPoint.Y > StartPoint.Y)
                                {
                                    // As in the rightward route, a target below gets its tip 27
                                    // above EndPoint and a downward head.
                                    EndPoint.Y -= 27;
                                    var tmp = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = tmp;
                                    Cursor2_Start = tmp;
                                    Cursor1_End.Y = (tmp.Y - 6);
                                    Cursor1_End.X = (tmp.X - 3);
                                    Cursor2_End.Y = (tmp.Y - 6);
                                    Cursor2_End.X = (tmp.X + 3);
                                    lineCollection.Add(Line_Start);
                                    lineCollection.Add(Line_End);
                                    lineCollection.Add(Line_End2);
                                    lineCollection.Add(tmp);
                                    lineCollection.Add(Cursor1_Start);
                                    lineCollection.Add(Cursor1_End);
                                    lineCollection.Add(Cursor2_Start);
                                    lineCollection.Add(Cursor2_End);
                                }//向上
                                else
                                {
                                    EndPoint.Y += 27;
                                    var tmp = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = tmp;
                                    Cursor2_Start = tmp;
                                    Cursor1_End.Y = (tmp.Y + 6);
                                    Cursor1_End.X = (tmp.X - 3);
                                    Cursor2_End.Y = (tmp.Y + 6);
                                    Cursor2_End.X = (tmp.X + 3);
                                    lineCollection.Add(Line_Start);
                                    lineCollection.Add(Line_End);
                                    lineCollection.Add(Line_End2);
                                    lineCollection.Add(tmp);
                                    lineCollection.Add(Cursor1_Start);
                                    lineCollection.Add(Cursor1_End);
                                    lineCollection.Add(Cursor2_Start);
                                    lineCollection.Add(Cursor2_End);
                                }
                            }
                            else
                            {
                                // Straight leftward case: the tip moves 48 to the right of
                                // EndPoint.X and the barbs sit 6 further right, so the head points
                                // left. Example: StartPoint (400, 50) and EndPoint (148, 55) give
                                // a line from (352, 50) to (196, 50), with barbs at (202, 47) and
                                // (202, 53).
                                Line_End.X += 48;
                                Cursor1_Start = Line_End;
                                Cursor2_Start = Line_End;
                                Cursor1_End.Y = (Line_End.Y - 3);
                                Cursor1_End.X = (Line_End.X + 6);
                                Cursor2_End.Y = (Line_End.Y + 3);
                                Cursor2_End.X = (Line_End.X + 6);

                                lineCollection.Add(Line_Start);
                                lineCollection.Add(Line_End);
                                lineCollection.Add(Cursor1_Start);
                                lineCollection.Add(Cursor1_End);
                                lineCollection.Add(Cursor2_Start);
                                lineCollection.Add(Cursor2_End);
                            }
                            cn.ConnectorStroke = new Stroke(lineCollection);
                            cn.ConnectorStroke.DrawingAttributes.Height = 4;
                            cn.ConnectorStroke.DrawingAttributes.Width = 4;
                            cn.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            cn.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                            WorkSpace.Strokes.Add(cn.ConnectorStroke);
                        }
                    }//向下或者向上
                    else
                    {
                        // Y dominates or the offsets tie. A start point below EndPoint means the
                        // target is above. StartPoint.Y can equal EndPoint.Y here only when both
                        // offsets are zero, and that case falls to the downward route.
                        if (StartPoint.Y > EndPoint.Y)//向上
                        {
                            // The line leaves 27 above StartPoint and runs vertically at
                            // StartPoint.X up to EndPoint's height, so here the first segment
                            // ignores the sideways offset.
                            Line_Start = new StylusPoint(StartPoint.X, (StartPoint.Y - 27));
                            Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);
                            StylusPoint Line_End2 = Line_End;
                            StylusPointCollection lineCollection = new StylusPointCollection();
                            // A sideways gap over 20 adds a horizontal leg to the target with a
                            // sideways head. With a gap of 20 or less, the route is one vertical
                            // segment.
                            if (Math.Abs(StartPoint.X - EndPoint.X) > 20)
                            {
                                //向右
                                if (EndPoint.X > StartPoint.X)
                                {
                                    // Target up and to the right: the tip is placed 48 left of
                                    // EndPoint and the barbs 6 further left, 3 above and below,
                                    // which gives a right-pointing head. Example: StartPoint (100,
                                    // 300) and EndPoint (348, 27) route from (100, 273) up to
                                    // (100, 27), then right to the tip at (300, 27).
                                    EndPoint.X -= 48;
                                    var tmp = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = tmp;
                                    Cursor2_Start = tmp;
                                    Cursor1_End.Y = (tmp.Y - 3);
                                    Cursor1_End.X = (tmp.X - 6);
                                    Cursor2_End.Y = (tmp.Y + 3);
                                    Cursor2_End.X = (tmp.X - 6);
                                    lineCollection.Add(Line_Start);
                                    lineCollection.Add(Line_End);
                                    lineCollection.Add(Line_End2);
                                    lineCollection.Add(tmp);
                                    lineCollection.Add(Cursor1_Start);
                                    lineCollection.Add(Cursor1_End);
                                    lineCollection.Add(Cursor2_Start);
                                    lineCollection.Add(Cursor2_End);
                                }//向左
                                else
                                {
                                    // Up and to the left: the tip lands 48 right of EndPoint and
                                    // the barbs sit 6 further right, so the head points left.
                                    EndPoint.X += 48;
                                    var tmp = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = tmp;
                                    Cursor2_Start = tmp;
                                    Cursor1_End.Y = (tmp.Y - 3);
                                    Cursor1_End.X = (tmp.X + 6);
                                    Cursor2_End.Y = (tmp.Y + 3);
                                    Cursor2_End.X = (tmp.X + 6);
                                    lineCollection.Add(Line_Start);
                                    lineCollection.Add(Line_End);
                                    lineCollection.Add(Line_End2);
                                    lineCollection.Add(tmp);
                                    lineCollection.Add(Cursor1_Start);
                                    lineCollection.Add(Cursor1_End);
                                    lineCollection.Add(Cursor2_Start);
                                    lineCollection.Add(Cursor2_End);
                                }
                            }
                            else
                            {
                                // Straight upward case: the tip stops 27 below EndPoint's height
                                // and the barbs lie 6 below it, 3 to each side, so the head points
                                // up. Line_End is a shared field, so this shift also changes its
                                // stored value.
                                Line_End.Y += 27;
                                var tmp = Line_End;
                                Cursor1_Start = tmp;
                                Cursor2_Start = tmp;
                                Cursor1_End.Y = (tmp.Y + 6);
                                Cursor1_End.X = (tmp.X + 3);
                                Cursor2_End.Y = (tmp.Y + 6);
                                Cursor2_End.X = (tmp.X - 3);

                                lineCollection.Add(Line_Start);
                                lineCollection.Add(Line_End);
                                lineCollection.Add(Cursor1_Start);
                                lineCollection.Add(Cursor1_End);
                                lineCollection.Add(Cursor2_Start);
                                lineCollection.Add(Cursor2_End);
                            }
                            cn.ConnectorStroke = new Stroke(lineCollection);
                            cn.ConnectorStroke.DrawingAttributes.Height = 4;
                            cn.ConnectorStroke.DrawingAttributes.Width = 4;
                            cn.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            cn.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                            
                            WorkSpace.Strokes.Add(cn.ConnectorStroke);
                        }
                        else//向下
                        {
                            // Target below: the line leaves 27 below StartPoint and runs down at
                            // StartPoint.X.
                            Line_Start = new StylusPoint(StartPoint.X, (StartPoint.Y + 27));
                            Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);
                            StylusPoint Line_End2 = Line_End;
                            StylusPointCollection lineCollection = new StylusPointCollection();
                            if (Math.Abs(StartPoint.X - EndPoint.X) > 20)
                            {
                                //向右
                                if (EndPoint.X > StartPoint.X)
                                {
                                    // Here the barbs are computed from EndPoint rather than tmp.
                                    // Both hold the same X and Y after the shift, so the head is
                                    // the same right-pointing one as in the upward route.
                                    EndPoint.X -= 48;
                                    var tmp = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = tmp;
                                    Cursor2_Start = tmp;
                                    Cursor1_End.Y = (EndPoint.Y - 3);
                                    Cursor1_End.X = (EndPoint.X - 6);
                                    Cursor2_End.Y = (EndPoint.Y + 3);
                                    Cursor2_End.X = (EndPoint.X - 6);
                                    lineCollection.Add(Line_Start);
                                    lineCollection.Add(Line_End);
                                    lineCollection.Add(Line_End2);
                                    lineCollection.Add(tmp);
                                    lineCollection.Add(Cursor1_Start);
                                    lineCollection.Add(Cursor1_End);
                                    lineCollection.Add(Cursor2_Start);
                                    lineCollection.Add(Cursor2_End);
                                }//向左
                                else
                                {
                                    EndPoint.X += 48;
                                    var tmp = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = tmp;
                                    Cursor2_Start = tmp;
                                    Cursor1_End.Y = (EndPoint.Y - 3);
                                    Cursor1_End.X = (EndPoint.X + 6);
                                    Cursor2_End.Y = (EndPoint.Y + 3);
                                    Cursor2_End.X = (EndPoint.X + 6);
                                    lineCollection.Add(Line_Start);
                                    lineCollection.Add(Line_End);
                                    lineCollection.Add(Line_End2);
                                    lineCollection.Add(tmp);
                                    lineCollection.Add(Cursor1_Start);
                                    lineCollection.Add(Cursor1_End);
                                    lineCollection.Add(Cursor2_Start);
                                    lineCollection.Add(Cursor2_End);
                                }
                            }
                            else
                            {
                                // Straight downward case: the tip stops 27 above EndPoint's height
                                // and the barbs lie 6 above it, so the head points down. Example:
                                // StartPoint (100, 50) and EndPoint (110, 300) give a line from
                                // (100, 77) to (100, 273), with barbs at (103, 267) and (97, 267).
                                Line_End.Y -= 27;
                                var tmp = Line_End;
                                Cursor1_Start = tmp;
                                Cursor2_Start = tmp;
                                Cursor1_End.Y = (tmp.Y - 6);
                                Cursor1_End.X = (tmp.X + 3);
                                Cursor2_End.Y = (tmp.Y - 6);
                                Cursor2_End.X = (tmp.X - 3);

                                lineCollection.Add(Line_Start);
                                lineCollection.Add(Line_End);
                                lineCollection.Add(Cursor1_Start);
                                lineCollection.Add(Cursor1_End);
                                lineCollection.Add(Cursor2_Start);
                                lineCollection.Add(Cursor2_End);
                            }
                            cn.ConnectorStroke = new Stroke(lineCollection);
                            cn.ConnectorStroke.DrawingAttributes.Height = 4;
                            cn.ConnectorStroke.DrawingAttributes.Width = 4;
                            cn.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            cn.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                            WorkSpace.Strokes.Add(cn.ConnectorStroke);
                        }
                    }
                    // The link record names the drag source as Parent and the released block as
                    // Child. Both blocks keep a reference to the same Connector: as the outgoing
                    // link on the parent and the incoming link on the child. ConnectionType 1
                    // marks an action-to-action link.
                    cn.Parent = ConnectTarget;
                    cn.Child = sender;
                    cn.ConnectionType = Connector.linkType.to_child_item_direct;
                    parent._connect_to = cn;
                    child._connect_from = cn;
                    //设定入口链接
                    if (isActionStart)
                    {
                        // An entry block is filed in Start_AR under its Item_Belonged value,
                        // replacing whatever that slot held before. Only a parent with
                        // Is_Start_Item set reaches this line.
                        Start_AR[parent.Item_Belonged] = parent;
                    }
                }
                //判断是否添加循环体组件，控制进程指针的继承关系
                if (ConnectType == 2 && Is_Connecting)
                {
                    // ConnectType 2 is a link from a loop block held in ConnectTarget to this
                    // action block. The same route rules apply, with larger offsets on the source
                    // side.
                    if (LastStroke != null)
                    {
                        //移除拖动连接线条
                        WorkSpace.Strokes.Remove(LastStroke);
                    }
                    //将连接前的对象转换为循环体原型对象
                    LoopItemVerLabView parent = ConnectTarget as LoopItemVerLabView;
                    // ConnectTarget must be a LoopItemVerLabView here, because parent is used
                    // without a null check. The target side below still uses the action block's 48
                    // and 27 offsets.
                    parent.Item_Connected = true;
                    child.Item_be_Connected = true;
                    EndPoint.X = InkCanvas.GetLeft(child) + 48;
                    EndPoint.Y = InkCanvas.GetTop(child) + 27;

                    // Route selection works as for action blocks, but the line leaves the loop
                    // block 120 away horizontally or 100 away vertically, and the elbow threshold
                    // is 40 instead of 20.
                    if (Math.Abs(StartPoint.X - EndPoint.X) > Math.Abs(StartPoint.Y - EndPoint.Y))
                    {
                        if (StartPoint.X < EndPoint.X)
                        {
                            // Example: a loop at StartPoint (100, 50) and a child at left 400, top
                            // 60 give EndPoint (448, 87). dx 348 beats dy 37, and 37 is within 40,
                            // so the route is one line from (220, 50) to (400, 50) with a
                            // right-pointing head.
                            Line_Start = new StylusPoint((StartPoint.X + 120), StartPoint.Y);
                            Line_End = new StylusPoint(EndPoint.X, Line_Start.Y);
                            StylusPoint Line_End2 = Line_End;
                            StylusPointCollection lineCollection = new StylusPointCollection();
                            if (Math.Abs(StartPoint.Y - EndPoint.Y) > 40)
                            {
                                if (EndPoint.Y > StartPoint.Y)
                                {
                                    // A target more than 40 below gets its tip 27 above EndPoint
                                    // and a downward head, as in the action-block route.
                                    EndPoint.Y -= 27;
                                    var tmp = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = tmp;
                                    Cursor2_Start = tmp;
                                    Cursor1_End.Y = (tmp.Y - 6);
                                    Cursor1_End.X = (tmp.X - 3);
                                    Cursor2_End.Y = (tmp.Y - 6);
                                    Cursor2_End.X = (tmp.X + 3);
                                    lineCollection.Add(Line_Start);
                                    lineCollection.Add(Line_End);
                                    lineCollection.Add(Line_End2);
                                    lineCollection.Add(tmp);
                                    lineCollection.Add(Cursor1_Start);
                                    lineCollection.Add(Cursor1_End);
                                    lineCollection.Add(Cursor2_Start);
                                    lineCollection.Add(Cursor2_End);
                                }
                                else
                                {
                                    EndPoint.Y += 27;
                                    var tmp = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = tmp;
                                    Cursor2_Start = tmp;
                                    Cursor1_End.Y = (tmp.Y + 6);
                                    Cursor1_End.X = (tmp.X - 3);
                                    Cursor2_End.Y = (tmp.Y + 6);
                                    Cursor2_End.X = (tmp.X + 3);
                                    lineCollection.Add(Line_Start);
                                    lineCollection.Add(Line_End);
                                    lineCollection.Add(Line_End2);
                                    lineCollection.Add(tmp);
                                    lineCollection.Add(Cursor1_Start);
                                    lineCollection.Add(Cursor1_End);
                                    lineCollection.Add(Cursor2_Start);
                                    lineCollection.Add(Cursor2_End);
                                }
                            }
                            else
                            {
                                Line_End.X -= 48;
                                Cursor1_Start = Line_End;
                                Cursor2_Start = Line_End;
                                Cursor1_End.Y = (Line_End.Y - 3);
                                Cursor1_End.X = (Line_End.X - 6);
                                Cursor2_End.Y = (Line_End.Y + 3);
                                Cursor2_End.X = (Line_End.X - 6);

                                lineCollection.Add(Line_Start);
                                lineCollection.Add(Line_End);
                                lineCollection.Add(Cursor1_Start);
                                lineCollection.Add(Cursor1_End);
                                lineCollection.Add(Cursor2_Start);
                                lineCollection.Add(Cursor2_End);
                            }
                            // Same 4-by-4 Aqua stroke style, so loop links and action links look
                            // alike on the canvas.
                            cn.ConnectorStroke = new Stroke(lineCollection);
                            cn.ConnectorStroke.DrawingAttributes.Height = 4;
                            cn.ConnectorStroke.DrawingAttributes.Width = 4;
                            cn.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            cn.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                            
                            WorkSpace.Strokes.Add(cn.ConnectorStroke);
                        }
                        else
                        {
                            // Target to the left of the loop: the line leaves 120 to the left of
                            // StartPoint.
                            Line_Start = new StylusPoint((StartPoint.X - 120), StartPoint.Y);
                            Line_End = new StylusPoint(EndPoint.X, Line_Start.Y);
                            StylusPoint Line_End2 = Line_End;
                            StylusPointCollection lineCollection = new StylusPointCollection();
                            if (Math.Abs(StartPoint.Y - EndPoint.Y) > 40)
                            {
                                if (EndPoint.Y > StartPoint.Y)
                                {
                                    EndPoint.Y -= 27;
                                    var tmp = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = tmp;
                                    Cursor2_Start = tmp;
                                    Cursor1_End.Y = (tmp.Y - 6);
                                    Cursor1_End.X = (tmp.X - 3);
                                    Cursor2_End.Y = (tmp.Y - 6);
                                    Cursor2_End.X = (tmp.X + 3);
                                    lineCollection.Add(Line_Start);
                                    lineCollection.Add(Line_End);
                                    lineCollection.Add(Line_End2);
                                    lineCollection.Add(tmp);
                                    lineCollection.Add(Cursor1_Start);
                                    lineCollection.Add(Cursor1_End);
                                    lineCollection.Add(Cursor2_Start);
                                    lineCollection.Add(Cursor2_End);
                                }
                                else
                                {
                                    EndPoint.Y += 27;
                                    var tmp = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = tmp;
                                    Cursor2_Start = tmp;
                                    Cursor1_End.Y = (tmp.Y + 6);
                                    Cursor1_End.X = (tmp.X - 3);
                                    Cursor2_End.Y = (tmp.Y + 6);
                                    Cursor2_End.X = (tmp.X + 3);
                                    lineCollection.Add(Line_Start);
                                    lineCollection.Add(Line_End);
                                    lineCollection.Add(Line_End2);
                                    lineCollection.Add(tmp);
                                    lineCollection.Add(Cursor1_Start);
                                    lineCollection.Add(Cursor1_End);
                                    lineCollection.Add(Cursor2_Start);
                                    lineCollection.Add(Cursor2_End);
                                }
                            }
                            else
                            {
                                // Within 40 vertically, the tip moves 48 right of EndPoint.X and
                                // the head points left.
                                Line_End.X += 48;
                                Cursor1_Start = Line_End;
                                Cursor2_Start = Line_End;
                                Cursor1_End.Y = (Line_End.Y - 3);
                                Cursor1_End.X = (Line_End.X + 6);
                                Cursor2_End.Y = (Line_End.Y + 3);
                                Cursor2_End.X = (Line_End.X + 6);

                                lineCollection.Add(Line_Start);
                                lineCollection.Add(Line_End);
                                lineCollection.Add(Cursor1_Start);
                                lineCollection.Add(Cursor1_End);
                                lineCollection.Add(Cursor2_Start);
                                lineCollection.Add(Cursor2_End);
                            }
                            cn.ConnectorStroke = new Stroke(lineCollection);
                            cn.ConnectorStroke.DrawingAttributes.Height = 4;
                            cn.ConnectorStroke.DrawingAttributes.Width = 4;
                            cn.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            cn.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                            
                            WorkSpace.Strokes.Add(cn.ConnectorStroke);
                        }
                    }
                    else
                    {
                        // Y dominates or the offsets tie. A loop below its target's point leaves
                        // 100 above StartPoint, and a loop above it leaves 100 below.
                        if (StartPoint.Y > EndPoint.Y)
                        {
                            // Example: a loop at (100, 400) and EndPoint (120, 87) give dy 313 and
                            // dx 20. The dx of 20 is within 40, so a single line runs from (100,
                            // 300) up to (100, 114), with the tip 27 below EndPoint's height.
                            Line_Start = new StylusPoint(StartPoint.X, (StartPoint.Y - 100));
                            Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);
                            StylusPoint Line_End2 = Line_End;
                            StylusPointCollection lineCollection = new StylusPointCollection();
                            if (Math.Abs(StartPoint.X - EndPoint.X) > 40)
                            {
                                if (EndPoint.X > StartPoint.X)
                                {
                                    // A sideways gap of more than 40 gives a horizontal leg to a
                                    // tip 48 left of EndPoint, with a right-pointing head.
                                    EndPoint.X -= 48;
                                    var tmp = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = tmp;
                                    Cursor2_Start = tmp;
                                    Cursor1_End.Y = (tmp.Y - 3);
                                    Cursor1_End.X = (tmp.X - 6);
                                    Cursor2_End.Y = (tmp.Y + 3);
                                    Cursor2_End.X = (tmp.X - 6);
                                    lineCollection.Add(Line_Start);
                                    lineCollection.Add(Line_End);
                                    lineCollection.Add(Line_End2);
                                    lineCollection.Add(tmp);
                                    lineCollection.Add(Cursor1_Start);
                                    lineCollection.Add(Cursor1_End);
                                    lineCollection.Add(Cursor2_Start);
                                    lineCollection.Add(Cursor2_End);
                                }
                                else
                                {
                                    EndPoint.X += 48;
                                    var tmp = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = tmp;
                                    Cursor2_Start = tmp;
                                    Cursor1_End.Y = (tmp.Y - 3);
                                    Cursor1_End.X = (tmp.X + 6);
                                    Cursor2_End.Y = (tmp.Y + 3);
                                    Cursor2_End.X = (tmp.X + 6);
                                    lineCollection.Add(Line_Start);
                                    lineCollection.Add(Line_End);
                                    lineCollection.Add(Line_End2);
                                    lineCollection.Add(tmp);
                                    lineCollection.Add(Cursor1_Start);
                                    lineCollection.Add(Cursor1_End);
                                    lineCollection.Add(Cursor2_Start);
                                    lineCollection.Add(Cursor2_End);
                                }
                            }
                            else
                            {
                                // Straight upward head: the barbs sit 6 below the tip, 3 to each
                                // side.
                                Line_End.Y += 27;
                                var tmp = Line_End;
                                Cursor1_Start = tmp;
                                Cursor2_Start = tmp;
                                Cursor1_End.Y = (tmp.Y + 6);
                                Cursor1_End.X = (tmp.X + 3);
                                Cursor2_End.Y = (tmp.Y + 6);
                                Cursor2_End.X = (tmp.X - 3);

                                lineCollection.Add(Line_Start);
                                lineCollection.Add(Line_End);
                                lineCollection.Add(Cursor1_Start);
                                lineCollection.Add(Cursor1_End);
                                lineCollection.Add(Cursor2_Start);
                                lineCollection.Add(Cursor2_End);
                            }
                            cn.ConnectorStroke = new Stroke(lineCollection);
                            cn.ConnectorStroke.DrawingAttributes.Height = 4;
                            cn.ConnectorStroke.DrawingAttributes.Width = 4;
                            cn.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            cn.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                            
                            WorkSpace.Strokes.Add(cn.ConnectorStroke);
                        }
                        else
                        {
                            // Loop above the target: the line leaves 100 below StartPoint.
                            Line_Start = new StylusPoint(StartPoint.X, (StartPoint.Y + 100));
                            Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);
                            StylusPoint Line_End2 = Line_End;
                            StylusPointCollection lineCollection = new StylusPointCollection();
                            if (Math.Abs(StartPoint.X - EndPoint.X) > 40)
                            {
                                if (EndPoint.X > StartPoint.X)
                                {
                                    // As in the action route, the barbs come from EndPoint, which
                                    // equals tmp after the shift.
                                    EndPoint.X -= 48;
                                    var tmp = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = tmp;
                                    Cursor2_Start = tmp;
                                    Cursor1_End.Y = (EndPoint.Y - 3);
                                    Cursor1_End.X = (EndPoint.X - 6);
                                    Cursor2_End.Y = (EndPoint.Y + 3);
                                    Cursor2_End.X = (EndPoint.X - 6);
                                    lineCollection.Add(Line_Start);
                                    lineCollection.Add(Line_End);
                                    lineCollection.Add(Line_End2);
                                    lineCollection.Add(tmp);
                                    lineCollection.Add(Cursor1_Start);
                                    lineCollection.Add(Cursor1_End);
                                    lineCollection.Add(Cursor2_Start);
                                    lineCollection.Add(Cursor2_End);
                                }
                                else
                                {
                                    EndPoint.X += 48;
                                    var tmp = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = tmp;
                                    Cursor2_Start = tmp;
                                    Cursor1_End.Y = (EndPoint.Y - 3);
                                    Cursor1_End.X = (EndPoint.X + 6);
                                    Cursor2_End.Y = (EndPoint.Y + 3);
                                    Cursor2_End.X = (EndPoint.X + 6);
                                    lineCollection.Add(Line_Start);
                                    lineCollection.Add(Line_End);
                                    lineCollection.Add(Line_End2);
                                    lineCollection.Add(tmp);
                                    lineCollection.Add(Cursor1_Start);
                                    lineCollection.Add(Cursor1_End);
                                    lineCollection.Add(Cursor2_Start);
                                    lineCollection.Add(Cursor2_End);
                                }
                            }
                            else
                            {
                                // Straight downward case: the tip is 27 above EndPoint's height
                                // and the head points down.
                                Line_End.Y -= 27;
                                var tmp = Line_End;
                                Cursor1_Start = tmp;
                                Cursor2_Start = tmp;
                                Cursor1_End.Y = (tmp.Y - 6);
                                Cursor1_End.X = (tmp.X + 3);
                                Cursor2_End.Y = (tmp.Y - 6);
                                Cursor2_End.X = (tmp.X - 3);

                                lineCollection.Add(Line_Start);
                                lineCollection.Add(Line_End);
                                lineCollection.Add(Cursor1_Start);
                                lineCollection.Add(Cursor1_End);
                                lineCollection.Add(Cursor2_Start);
                                lineCollection.Add(Cursor2_End);
                            }
                            cn.ConnectorStroke = new Stroke(lineCollection);
                            cn.ConnectorStroke.DrawingAttributes.Height = 4;
                            cn.ConnectorStroke.DrawingAttributes.Width = 4;
                            cn.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            cn.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                            
                            WorkSpace.Strokes.Add(cn.ConnectorStroke);
                        }
                    }
                    // Loop links are recorded with ConnectionType 4, not the ConnectType value 2
                    // that selected this branch. No Start_AR entry is made for a loop parent.
                    cn.Parent = ConnectTarget;
                    cn.Child = sender;
                    cn.ConnectionType = Connector.linkType.from_LoopEndItem_direct;
                    parent._connect_to = cn;
                    child._connect_from = cn;
                }
                // Clearing _toConnetct and the drag state returns the editor to idle, so a later
                // mouse-up does nothing here until a new drag sets them again.
                _toConnetct = false;
                // The connector joins ConnectorCollection after any completed connect, whichever
                // branch drew it. If ConnectType was neither 1 nor 2, the connector still carries
                // its ConnectionNumber but has no stroke, Parent or Child.
                ConnectorCollection.Add(cn);
                LastStroke = null;
                Is_Connecting = false;
                ConnectTarget = null;
                ConnectType = 0;
                // Marking the target again keeps the one-incoming-link rule in force for the next
                // mouse-up on this block.
                s.Item_be_Connected = true;
            }
            // Separately from the block link, a pending loop-connection drag ends here: its
            // preview stroke is removed and its flags are cleared, and this handler records no
            // Connector for it.
            if (_toLoopConnect && _isLoopConnecting)
            {
                if (Last_Loop_Stroke != null)
                {
                    //移除拖动连接线条
                    WorkSpace.Strokes.Remove(Last_Loop_Stroke);
                }
                _toLoopConnect = false;
                _isLoopConnecting = false;
                Last_Loop_Stroke = null;
            }
        }
        #endregion
    }
}
