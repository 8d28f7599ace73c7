/*
 * Moves flowchart elements on the WorkSpace InkCanvas while the mouse button is held, and redraws
 * the arrow strokes that join linked elements. One preview mouse-move handler reads window state
 * prepared elsewhere (_isDown, _startPoint, ItemMoveType, MoveTarget, Multi_Chose_Collection and
 * its two corner points) and branches on ItemMoveType: 1 moves one ActionRectangle, 2 moves one
 * LoopItemVerLabView, and 3 shifts every selected element by the same mouse delta. Only the
 * multi-selection branch touches connectors: it queues the moved elements, and for each queued
 * element it walks up the chain of incoming connectors and down the chain of outgoing ones. Each
 * step deletes the old stroke, builds a new elbow or straight arrow from the current positions,
 * and points both ends at a new Connector. The window fields Line_Start, Line_End and the four
 * Cursor points are shared scratch space for every arrow build, so each build sets all of them
 * before they are added.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Media.Animation;


namespace WPFRobotX
{
    /// <summary>
    /// FlowChartContent.xaml 的交互逻辑
    /// </summary>
    public partial class FlowChartContent : Window
    {
       # region 多选拖拽
        /// <summary>
        /// Runs on every preview mouse move over the canvas and does nothing unless _isDown is set.
        /// No element moves until the pointer has gone past the system drag threshold measured from
        /// _startPoint; after that every event moves elements directly, so there is no separate
        /// start or finish step here. It relies on ItemMoveType and MoveTarget, or the
        /// multi-selection fields, being prepared before the button went down. An ItemMoveType
        /// other than 1, 2 or 3 matches none of the branches and leaves the canvas unchanged.
        /// </summary>
        private void WorkSpace_PreviewMouseMove_Handler(object sender, MouseEventArgs e)
        {

            //判断是否点下。如果点下则开始拖动
            if (this._isDown)
            {
                // Either axis on its own can start the drag: with a vertical threshold of 4, a
                // straight downward move of 5 from _startPoint is enough even if X has not
                // changed. Small jitter while clicking does not move anything, because _startPoint
                // is not overwritten before this test passes.
                if ((!this._isDragging) &&
               ((Math.Abs(e.GetPosition(this.WorkSpace).X - this._startPoint.X) > SystemParameters.MinimumHorizontalDragDistance) ||
              (Math.Abs(e.GetPosition(this.WorkSpace).Y - this._startPoint.Y) > SystemParameters.MinimumVerticalDragDistance)))
                {
                    // Nothing in this handler clears the flag again, so later events skip the
                    // threshold test and keep dragging even if the pointer comes back near the
                    // point where it started.
                    this._isDragging = true;
                }

                //判断是否开始拖动。isDragging为真则执行
                if (this._isDragging)
                {
                    #region 1拖动的是单个联想块
                    // Single action block: the block is placed so that the cursor sits at Left +
                    // 48, Top + 27, the same point the connector code treats as an
                    // ActionRectangle's centre. This branch moves only the block; connectors
                    // attached to it are not redrawn here.
                    if (this.ItemMoveType == 1)
                    {
                        // 被移动块
                        ActionRectangle moveTarget = this.MoveTarget as ActionRectangle;

                        //得到鼠标移动之后的位置，并进行边界检测
                        this._startPoint = Mouse.GetPosition(this.WorkSpace);
                        // The top-left corner is derived from the cursor: with the cursor at (200,
                        // 150) the block goes to Left 152, Top 123. Bottomposition and
                        // Rightposition are the opposite edges for the same offsets and are used
                        // only for the far-limit tests below.
                        double Topposition = this._startPoint.Y - 27.0;
                        double Leftposition = this._startPoint.X - 48.0;
                        double Bottomposition = this._startPoint.Y + 27.0;
                        double Rightposition = this._startPoint.X + 48.0;
                        // The near clamps pin the block at 0 so it never gets a negative position:
                        // a cursor at (30, 10) gives Left -18 and Top -17, both raised to 0, so
                        // the block stays in the canvas corner while the cursor keeps moving.
                        if (Topposition < 0.0)
                        {
                            Topposition = 0.0;
                        }
                        if (Leftposition < 0.0)
                        {
                            Leftposition = 0.0;
                        }
                        // Far test on the vertical axis: once the lower edge would pass 40000, Top
                        // is replaced by the fixed value 39892, which is 108 short of the limit,
                        // rather than being derived from the cursor. With the cursor at Y 39990,
                        // Bottomposition is 40017 and the block stays at Top 39892 for as long as
                        // the cursor stays that low.
                        if (Bottomposition > 40000.0)
                        {
                            Topposition = 39892;
                        }
                        // Same rule on the horizontal axis: a Rightposition past 40000 replaces
                        // Left with 39808, which is 192 short of the limit. The far clamps
                        // overwrite the values computed above, so they must come after them. A
                        // near clamp and a far clamp never fire on the same axis in one event,
                        // because a negative Left means Rightposition is below 48.
                        if (Rightposition > 40000.0)
                        {
                            Leftposition = 39808;
                        }
                        //更改块的位置
                        InkCanvas.SetTop(moveTarget, Topposition);
                        // Setting the InkCanvas Top and Left attached properties is the whole
                        // move; no other state records the position, so later code, such as the
                        // connector rebuild, reads it back with InkCanvas.GetLeft and GetTop.
                        InkCanvas.SetLeft(moveTarget, Leftposition);
                    }
                    #endregion
                    #region 2拖动的是循环到达标志或离开标志的联想块
                    // Loop marker: the same cursor offsets as for an action block set the top-left
                    // corner, but the far-limit tests use larger extents.
                    if (this.ItemMoveType == 2)
                    {
                        // The as-cast gives null when MoveTarget is not a LoopItemVerLabView, so
                        // ItemMoveType 2 has to be paired with a MoveTarget of that type when the
                        // drag is prepared.
                        LoopItemVerLabView moveTarget = this.MoveTarget as LoopItemVerLabView;

                        //得到鼠标移动之后的位置，并进行边界检测
                        this._startPoint = Mouse.GetPosition(this.WorkSpace);
                        // With the cursor at (500, 400) the marker goes to Left 452, Top 373; the
                        // cursor again sits 48 right of Left and 27 below Top.
                        double Topposition = this._startPoint.Y - 27.0;
                        double Leftposition = this._startPoint.X - 48.0;
                        // The extents for the far test are twice the corner offsets, 54 down and
                        // 96 right: a cursor at Y 39950 gives Bottomposition 40004, so Top becomes
                        // 39892, and a cursor at X 39910 gives Rightposition 40006, so Left
                        // becomes 39808.
                        double Bottomposition = this._startPoint.Y + 54.0;
                        double Rightposition = this._startPoint.X + 96.0;
                        // The near clamps work as for action blocks: a cursor at (20, 20) gives
                        // Left -28 and Top -7, and both are raised to 0.
                        if (Topposition < 0.0)
                        {
                            Topposition = 0.0;
                        }
                        if (Leftposition < 0.0)
                        {
                            Leftposition = 0.0;
                        }
                        // The far clamps reuse the fixed positions of the action-block branch, so
                        // both element kinds stop at Top 39892 and Left 39808 whatever extent
                        // triggered the test.
                        if (Bottomposition > 40000.0)
                        {
                            Topposition = 39892;
                        }
                        if (Rightposition > 40000.0)
                        {
                            Leftposition = 39808;
                        }
                        //更改块的位置
                        InkCanvas.SetTop(moveTarget, Topposition);
                        InkCanvas.SetLeft(moveTarget, Leftposition);
                    }
                    #endregion
                    #region 3拖动的是多选集合
                    // Multi-selection: every element in Multi_Chose_Collection moves by one shared
                    // delta, so their layout relative to each other is kept, and then the
                    // connectors of the moved elements are rebuilt. The limits here are 3000
                    // across and 2000 down, and they are applied to the selection's corner points
                    // Multi_Choose_Point1 and Multi_Choose_Point2 rather than to each element.
                    if (this.ItemMoveType == 3)
                    {
                        //计算多选集合的外接矩形长宽
                        double cwidth = this.Multi_Choose_Point2.X - this.Multi_Choose_Point1.X;
                        double cheight = this.Multi_Choose_Point2.Y - this.Multi_Choose_Point1.Y;
                        //储存鼠标当前位置
                        Point Current_Point = Mouse.GetPosition(this.WorkSpace);
                        //计算鼠标移动距离
                        double dx = Current_Point.X - this._startPoint.X;
                        double dy = Current_Point.Y - this._startPoint.Y;
                        //刷新反映的鼠标当前位置
                        this._startPoint = Current_Point;
                        //边界检测
                        if (this.Multi_Choose_Point2.X + dx > 3000)
                        {
                            dx = 3000 - this.Multi_Choose_Point2.X;
                        }
                        // Bottom limit, same rule against 2000: Multi_Choose_Point2.Y at 1990 with
                        // dy 25 gives dy 10.
                        if (this.Multi_Choose_Point2.Y + dy > 2000)
                        {
                            dy = 2000 - this.Multi_Choose_Point2.Y;
                        }
                        // The lower limits run after the upper ones, so when both fire the left
                        // edge wins. With Multi_Choose_Point1.X 5, Multi_Choose_Point2.X 3010 and
                        // dx 0, the right test sets dx to -10, then the left test sees 5 - 10 = -5
                        // and sets dx to -5, leaving the near corner at 0.
                        if (this.Multi_Choose_Point1.X + dx < 0)
                        {
                            dx = 0 - this.Multi_Choose_Point1.X;
                        }
                        // Top limit, same rule: Multi_Choose_Point1.Y 4 with dy -9 gives dy -4, so
                        // the near corner stops at 0.
                        if (this.Multi_Choose_Point1.Y + dy < 0)
                        {
                            dy = 0 - this.Multi_Choose_Point1.Y;
                        }
                        //遍历每个被选中的元素，进行拖动
                        int i;
                        // Every selected element gets the same clamped delta. i is declared
                        // outside the loop because the copy loop and the queue searches further
                        // down reuse the same counter.
                        for (i = 0; i < this.Multi_Chose_Collection.Count; i++)
                        {
                            UIElement item = this.Multi_Chose_Collection[i];
                            // Positions are read back from the InkCanvas attached properties, so
                            // each element moves relative to where it sits now: an element at Left
                            // 300 with dx 12 goes to Left 312, and one at Top 80 with dy -5 goes
                            // to Top 75.
                            double X = InkCanvas.GetLeft(item) + dx;
                            double Y = InkCanvas.GetTop(item) + dy;
                            InkCanvas.SetLeft(item, X);
                            InkCanvas.SetTop(item, Y);
                        }
                        var movedPoint1 = this.Multi_Choose_Point1;
                        movedPoint1.X += dx;
                        movedPoint1.Y += dy;
                        this.Multi_Choose_Point1 = movedPoint1;
                        var movedPoint2 = this.Multi_Choose_Point2;
                        movedPoint2.X += dx;
                        movedPoint2.Y += dy;
                        this.Multi_Choose_Point2 = movedPoint2;
                        //生成一个临时队列，遍历队列，发现有从父联想块出来的连接器，
                        //如果发现被选中集合中也有它所指向的子联想块，
                        //则将该连接器重新连接到子联想块上
                        Collection<UIElement> tempcollection = new Collection<UIElement>();
                        // References are copied in selection order, and that order decides which
                        // element heads each pass and so where each connector walk starts.
                        for (i = 0; i < this.Multi_Chose_Collection.Count; i++)
                        {
                            tempcollection.Add(this.Multi_Chose_Collection[i]);
                        }
                        // Each pass takes the head of the queue, rebuilds the connector chain
                        // running into it and the chain running out of it, and removes the head at
                        // the end. Neighbours whose connectors a walk has already rebuilt are
                        // removed as they are reached, so they do not head a pass of their own
                        // later. An empty selection skips the loop.
                        while (tempcollection.Count > 0)
                        {
                            // The head is only read here; it is removed by RemoveAt(0) after both
                            // walks, so throughout the walks tempcollection[0] is still this
                            // element, and the removal guards compare against it.
                            UIElement CheckItem = tempcollection[0];
                            // A null cast result means the head is not an action block, and the
                            // else branch then treats it as a loop marker, so the selection is
                            // expected to hold only these two element types.
                            ActionRectangle CheckRectangle = CheckItem as ActionRectangle;
                            UIElement Associateditem = CheckItem;

                            // Notes_From marks that the head has an incoming connector and
                            // Notes_To that it has an outgoing one. An element can have both, and
                            // each flag starts its own walk below.
                            bool Notes_From = false;
                            bool Notes_To = false;
                            // These placeholder connectors are replaced by the element's stored
                            // connector when the matching flag is set; if a flag stays false, the
                            // walk that would use its placeholder does not run.
                            Connector conn_from = new Connector();
                            Connector conn_to = new Connector();
                            //如果该被选块是联想语块
                            if (CheckRectangle != null)
                            {
                                //如果发现该联想块是某个连接器的终点
                                if (CheckRectangle.Item_be_Connected)
                                {
                                    // The head is the child end of its _connect_from connector.
                                    // Item_be_Connected gates the read so that the field of a
                                    // block with no incoming link is not used.
                                    conn_from = CheckRectangle._connect_from;
                                    Notes_From = true;
                                }
                                //如果发现该联想块是某个连接器的起点
                                if (CheckRectangle.Item_Connected)
                                {
                                    // The head is the parent end of its _connect_to connector, and
                                    // the read is gated by Item_Connected in the same way.
                                    conn_to = CheckRectangle._connect_to;
                                    Notes_To = true;
                                }
                            }
                            //如果该被选块是联想标志块
                            else
                            {
                                // Loop markers use the differently capitalised Item_Be_Connected
                                // together with Item_Connected, and they gate _connect_from and
                                // _connect_to exactly as for action blocks.
                                LoopItemVerLabView CheckLoopItem = CheckItem as LoopItemVerLabView;
                                //如果发现该联想块是某个连接器的终点
                                if (CheckLoopItem.Item_Be_Connected)
                                {
                                    conn_from = CheckLoopItem._connect_from;
                                    Notes_From = true;
                                }
                                //如果发现该联想块是某个连接器的起点
                                if (CheckLoopItem.Item_Connected)
                                {
                                    conn_to = CheckLoopItem._connect_to;
                                    Notes_To = true;
                                }
                            }
                            //如果节点是某条连接器的终点，
                            //则要进行连接器移动检查
                            if (Notes_From)
                            {
                                //避免连接线一直不是父联想块或被移除，则进入死循环
                                bool Matched = false;
                                // Upward walk from the head: each pass deletes and rebuilds
                                // conn_from, then steps to the incoming connector of that
                                // connector's parent, and keeps going only while the parent of
                                // that next connector is still queued. With A→B→C all selected and
                                // C at the head, B→C is rebuilt first; because A is queued, A→B is
                                // rebuilt next and B leaves the queue, since both of its
                                // connectors are current.
                                while (!Matched)
                                {
                                    //在被拖动的联想块是终点时，更换该连接线的终点
                                    int index = this.WorkSpace.Strokes.IndexOf(conn_from.ConnectorStroke);
                                    if (index != -1)
                                    {
                                        // The old stroke must go before its replacement is added,
                                        // or every mouse move would leave another copy of the
                                        // arrow behind at the previous position.
                                        this.WorkSpace.Strokes.RemoveAt(index);
                                    }
                                    //如果该联想块出来的连接线的父联想块是联想语块，则重新计算该连接线的起点和终点
                                    if (conn_from.ConnectionType == Connector.linkType.to_child_item_direct)
                                    {
                                        // ConnectionType 1 joins two action blocks. Both ends are
                                        // read through as-casts, so the stored type has to match
                                        // the real types of Parent and Child.
                                        ActionRectangle notes = conn_from.Child as ActionRectangle;
                                        ActionRectangle ratile = conn_from.Parent as ActionRectangle;
                                        // An action block's centre is Left + 48, Top + 27, and the
                                        // same 48 and 27 are used below as the half-width and
                                        // half-height wherever an arrow starts or ends on a
                                        // block's edge. A child at Left 300, Top 200 has its
                                        // centre at (348, 227).
                                        Point notespoint = new Point(InkCanvas.GetLeft(notes) + 48, InkCanvas.GetTop(notes) + 27);
                                        // A parent at Left 100, Top 100 has its centre at (148,
                                        // 127); the examples in the branches below use this parent
                                        // and the child above unless they say otherwise.
                                        Point ratilepoint = new Point(InkCanvas.GetLeft(ratile) + 48, InkCanvas.GetTop(ratile) + 27);
                                        // A new Connector is filled in below and replaces the old
                                        // one on both ends; the connector that was just read is
                                        // not reused.
                                        Connector NewConnectorFrom = default(Connector);
                                        // Route choice: when the horizontal gap between centres is
                                        // larger than the vertical one, the arrow leaves the
                                        // parent's left or right side; otherwise it leaves the top
                                        // or bottom. Centres (148, 127) and (348, 227) give gaps
                                        // 200 and 100, so the side route is taken; equal gaps go
                                        // to the top-or-bottom route.
                                        if (Math.Abs(ratilepoint.X - notespoint.X) > Math.Abs(ratilepoint.Y - notespoint.Y))
                                        {
                                            // Child to the right of the parent. Equal X values
                                            // cannot get here, because a zero horizontal gap can
                                            // never be the larger one, so the else branch covers
                                            // only a child to the left.
                                            if (ratilepoint.X < notespoint.X)
                                            {
                                                // Line_Start is the parent's right edge at its
                                                // centre height, (148 + 48, 127) = (196, 127).
                                                // Line_End is the elbow, directly above or below the
                                                // child's centre at the parent's height, here (348,
                                                // 127).
                                                this.Line_Start = new StylusPoint(ratilepoint.X + 48, ratilepoint.Y);
                                                this.Line_End = new StylusPoint(notespoint.X, this.Line_Start.Y);
                                                // Mid copies the elbow before Line_End can change.
                                                // StylusPoint is a value type, so the copy is
                                                // independent; in the elbow routes the elbow is
                                                // added twice in a row, which adds no visible
                                                // segment.
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                // More than 20 units of vertical offset gives an
                                                // elbow route: across to the point above or below
                                                // the child, then straight into it. At 20 or less
                                                // the arrow stays at the parent's height and the
                                                // small offset is ignored. Gaps of 200 across and
                                                // 100 down take the elbow.
                                                if (Math.Abs(ratilepoint.Y - notespoint.Y) > 20)
                                                {
                                                    // Child lower than the parent: the second leg runs
                                                    // down, and the arrow tip lands on the child's top
                                                    // edge.
                                                    if (notespoint.Y > ratilepoint.Y)
                                                    {
                                                        // Moving 27 up from the child's centre reaches its
                                                        // top edge: 227 - 27 = 200, so the tip is (348,
                                                        // 200).
                                                        notespoint.Y -= 27;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        // The arrow head is two barbs drawn from the tip,
                                                        // each ending 6 above it and 3 to one side, at (345,
                                                        // 194) and (351, 194), so the head points down into
                                                        // the child. The Cursor fields are window-level
                                                        // scratch points shared by every build, which is why
                                                        // both coordinates of each are assigned here before
                                                        // use.
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y - 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        // The point order is the drawing path of one stroke:
                                                        // parent edge, elbow, elbow again, tip, out to the
                                                        // first barb, back to the tip, out to the second
                                                        // barb. For the example that is (196, 127), (348,
                                                        // 127), (348, 127), (348, 200), (348, 200), (345,
                                                        // 194), (348, 200), (351, 194).
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Child higher than the parent: 27 down from its
                                                        // centre is its bottom edge, and the barbs end 6
                                                        // below the tip, so the head points up. A child
                                                        // centred at (348, 27) gets the tip (348, 54) and
                                                        // barbs at (345, 60) and (351, 60).
                                                        notespoint.Y += 27;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y + 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y + 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight route: the end is pulled back from the
                                                    // child's centre to its left edge, at the parent's
                                                    // height. For a child centred at (348, 137), only 10
                                                    // below the parent, Line_End becomes (300, 127) and
                                                    // the barbs end at (294, 124) and (294, 130), so the
                                                    // head points right; Mid is not used on this route.
                                                    this.Line_End.X -= 48;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y - 3;
                                                    this.Cursor1_End.X = this.Line_End.X - 6;
                                                    this.Cursor2_End.Y = this.Line_End.Y + 3;
                                                    this.Cursor2_End.X = this.Line_End.X - 6;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                // StylusPoint values were copied into the collection
                                                // when they were added, so the next build can
                                                // overwrite the scratch fields without changing the
                                                // geometry of this stroke.
                                                NewConnectorFrom.ConnectorStroke = new Stroke(PointCollection);
                                                // Every rebuilt connector gets the same pen: 4 by 4,
                                                // aqua, not a highlighter. The same attribute block
                                                // follows each route below, so a change to the
                                                // connector look has to be made in every copy.
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                // The new stroke joins WorkSpace.Strokes, where the
                                                // next move's IndexOf finds it, because the
                                                // connector that holds it is stored on both elements
                                                // below.
                                                this.WorkSpace.Strokes.Add(NewConnectorFrom.ConnectorStroke);
                                            }
                                            else
                                            {
                                                // Child to the left: the arrow leaves the parent's
                                                // left edge. With the parent centred at (448, 127)
                                                // and the child at (148, 227), Line_Start is (400,
                                                // 127) and the elbow is (148, 127).
                                                this.Line_Start = new StylusPoint(ratilepoint.X - 48, ratilepoint.Y);
                                                this.Line_End = new StylusPoint(notespoint.X, this.Line_Start.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                // Vertical offset 100 is more than 20, so the elbow
                                                // route is taken, just as on the right-hand side.
                                                if (Math.Abs(ratilepoint.Y - notespoint.Y) > 20)
                                                {
                                                    if (notespoint.Y > ratilepoint.Y)
                                                    {
                                                        // Child below: the tip is its top edge, (148, 200),
                                                        // and the barbs end at (145, 194) and (151, 194),
                                                        // giving the same downward head as on the right-hand
                                                        // side.
                                                        notespoint.Y -= 27;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y - 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Child above: the tip is 27 below its centre; a
                                                        // child centred at (148, 27) gets the tip (148, 54)
                                                        // and barbs at (145, 60) and (151, 60).
                                                        notespoint.Y += 27;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y + 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y + 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight route to the left: the end is the child's
                                                    // right edge, centre X plus 48, and the barbs end 6
                                                    // further right, so the head points left. A child
                                                    // centred at (148, 137) gives Line_End (196, 127)
                                                    // and barbs (202, 124) and (202, 130).
                                                    this.Line_End.X += 48;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y - 3;
                                                    this.Cursor1_End.X = this.Line_End.X + 6;
                                                    this.Cursor2_End.Y = this.Line_End.Y + 3;
                                                    this.Cursor2_End.X = this.Line_End.X + 6;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                // The stroke for a leftward arrow gets the same pen
                                                // and is added the same way as the rightward one.
                                                NewConnectorFrom.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorFrom.ConnectorStroke);
                                            }
                                        }
                                        else
                                        {
                                            // Vertical route, used when the vertical gap is at
                                            // least as large. A parent lower than its child sends
                                            // the arrow up from the parent's top edge. Equal Y
                                            // reaches this test only when both gaps are zero, and
                                            // then the else branch draws downward.
                                            if (ratilepoint.Y > notespoint.Y)
                                            {
                                                // Parent centred at (148, 327) and child at (248,
                                                // 127): the gaps are 100 across and 200 down, so
                                                // this branch runs; Line_Start is the parent's top
                                                // edge (148, 300) and the elbow is level with the
                                                // child's centre, at (148, 127).
                                                this.Line_Start = new StylusPoint(ratilepoint.X, ratilepoint.Y - 27);
                                                this.Line_End = new StylusPoint(this.Line_Start.X, notespoint.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                // More than 20 units of horizontal offset gives an
                                                // elbow: up to the child's height, then across into
                                                // its near side. At 20 or less the arrow stays
                                                // vertical at the parent's X.
                                                if (Math.Abs(ratilepoint.X - notespoint.X) > 20)
                                                {
                                                    if (notespoint.X > ratilepoint.X)
                                                    {
                                                        // Child to the right: the tip is the child's left
                                                        // edge, 248 - 48 = 200, so Point3 is (200, 127); the
                                                        // barbs end 6 to its left, at (194, 124) and (194,
                                                        // 130), so the head points right.
                                                        notespoint.X -= 48;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X - 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X - 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Child to the left: the tip is the child's right
                                                        // edge. A child centred at (48, 127) gets Point3
                                                        // (96, 127) and barbs at (102, 124) and (102, 130),
                                                        // so the head points left.
                                                        notespoint.X += 48;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X + 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X + 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight upward route: the arrow ends on the
                                                    // child's bottom edge, 27 below its centre, and the
                                                    // barbs end 6 lower, so the head points up. A child
                                                    // centred at (158, 127) gives Line_End (148, 154)
                                                    // and barbs (151, 160) and (145, 160).
                                                    this.Line_End.Y += 27;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y + 6.0;
                                                    this.Cursor1_End.X = this.Line_End.X + 3;
                                                    this.Cursor2_End.Y = this.Line_End.Y + 6.0;
                                                    this.Cursor2_End.X = this.Line_End.X - 3;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                // The upward vertical arrow is finished with the
                                                // same pen and the same add step as the side routes.
                                                NewConnectorFrom.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorFrom.ConnectorStroke);
                                            }
                                            else
                                            {
                                                // Parent higher than the child, or level with it:
                                                // the arrow leaves the parent's bottom edge. A
                                                // parent centred at (148, 127) and a child at (248,
                                                // 327) give Line_Start (148, 154) and elbow (148,
                                                // 327).
                                                this.Line_Start = new StylusPoint(ratilepoint.X, ratilepoint.Y + 27);
                                                this.Line_End = new StylusPoint(this.Line_Start.X, notespoint.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                // The same 20-unit horizontal rule as on the upward
                                                // route decides between elbow and straight.
                                                if (Math.Abs(ratilepoint.X - notespoint.X) > 20)
                                                {
                                                    if (notespoint.X > ratilepoint.X)
                                                    {
                                                        // Child to the right of the downward leg: the tip is
                                                        // its left edge, (200, 327), with barbs at (194,
                                                        // 324) and (194, 330).
                                                        notespoint.X -= 48;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X - 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X - 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Child to the left: the tip is its right edge; a
                                                        // child centred at (48, 327) gives (96, 327), with
                                                        // barbs at (102, 324) and (102, 330).
                                                        notespoint.X += 48;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X + 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X + 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight downward route: the arrow stops on the
                                                    // child's top edge, 27 above its centre, and the
                                                    // barbs end 6 higher, so the head points down. A
                                                    // child centred at (158, 327) gives Line_End (148,
                                                    // 300) and barbs (151, 294) and (145, 294).
                                                    this.Line_End.Y -= 27;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y - 6;
                                                    this.Cursor1_End.X = this.Line_End.X + 3;
                                                    this.Cursor2_End.Y = this.Line_End.Y - 6;
                                                    this.Cursor2_End.X = this.Line_End.X - 3;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                // Same pen and add step for the downward vertical
                                                // arrow.
                                                NewConnectorFrom.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorFrom.ConnectorStroke);
                                            }
                                        }
                                        // The new connector records both ends and its type, and
                                        // both elements are pointed at it, so the next rebuild
                                        // finds and removes this stroke rather than the one just
                                        // deleted.
                                        NewConnectorFrom.Parent = ratile;
                                        NewConnectorFrom.Child = notes;
                                        NewConnectorFrom.ConnectionType = Connector.linkType.to_child_item_direct;
                                        notes._connect_from = NewConnectorFrom;
                                        ratile._connect_to = NewConnectorFrom;
                                        // Step up the chain: the next candidate is the connector
                                        // entering the parent, and the queue search after this
                                        // type switch decides whether it is rebuilt on the next
                                        // pass.
                                        conn_from = ratile._connect_from;
                                        // The child leaves the queue because both of its
                                        // connectors are now current: the incoming one was just
                                        // rebuilt and the outgoing one on the previous pass. The
                                        // head is exempt because it stays at index 0 until
                                        // RemoveAt(0) after both walks; on the first pass the
                                        // child is the head, so nothing is removed.
                                        if (notes != tempcollection[0])
                                        {
                                            tempcollection.Remove(notes);
                                        }
                                    }
                                    else if (conn_from.ConnectionType == Connector.linkType.to_LoopEnd_key)
                                    {
                                        // ConnectionType 2 runs from an action block to a loop
                                        // marker. The marker's centre is Left + 120, Top + 100,
                                        // and 120 and 100 are used where the arrow meets the
                                        // marker's edge; the parent keeps the 48 and 27 of an
                                        // action block.
                                        LoopItemVerLabView LoopNotes = conn_from.Child as LoopItemVerLabView;
                                        ActionRectangle ratile = conn_from.Parent as ActionRectangle;
                                        // A marker at Left 300, Top 200 has its centre at (420,
                                        // 300); with the parent at Left 100, Top 100, centred at
                                        // (148, 127), the gaps are 272 across and 173 down.
                                        Point notespoint = new Point(InkCanvas.GetLeft(LoopNotes) + 120, InkCanvas.GetTop(LoopNotes) + 100);
                                        Point ratilepoint = new Point(InkCanvas.GetLeft(ratile) + 48, InkCanvas.GetTop(ratile) + 27);
                                        Connector NewConnectorFrom = default(Connector);
                                        // 272 is larger than 173, so the arrow leaves from the
                                        // parent's side.
                                        if (Math.Abs(ratilepoint.X - notespoint.X) > Math.Abs(ratilepoint.Y - notespoint.Y))
                                        {
                                            if (ratilepoint.X < notespoint.X)
                                            {
                                                // Line_Start is the parent's right edge, (196, 127),
                                                // and the elbow is (420, 127), above the marker's
                                                // centre.
                                                this.Line_Start = new StylusPoint(ratilepoint.X + 48, ratilepoint.Y);
                                                this.Line_End = new StylusPoint(notespoint.X, this.Line_Start.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                // Vertical offset 173 is more than 20, so the elbow
                                                // route is used.
                                                if (Math.Abs(ratilepoint.Y - notespoint.Y) > 20)
                                                {
                                                    if (notespoint.Y > ratilepoint.Y)
                                                    {
                                                        // Marker below: 100 up from its centre is its top
                                                        // edge, so the tip is (420, 200) and the barbs end
                                                        // at (417, 194) and (423, 194).
                                                        notespoint.Y -= 100;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y - 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Marker above: 100 down from its centre is its
                                                        // bottom edge. With the parent centred at (148, 327)
                                                        // and the marker at (420, 220), the gaps are 272 and
                                                        // 107, the tip is (420, 320) and the barbs end at
                                                        // (417, 326) and (423, 326).
                                                        notespoint.Y += 100;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y + 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y + 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight route to a marker on the right: the end
                                                    // is 120 short of the marker's centre X. A marker
                                                    // centred at (420, 137) gives Line_End (300, 127)
                                                    // and barbs at (294, 124) and (294, 130), so the
                                                    // head points right.
                                                    this.Line_End.X -= 120;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y - 3;
                                                    this.Cursor1_End.X = this.Line_End.X - 6;
                                                    this.Cursor2_End.Y = this.Line_End.Y + 3;
                                                    this.Cursor2_End.X = this.Line_End.X - 6;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                // Same pen and add step as every other connector, so
                                                // the arrow into a loop marker looks the same as one
                                                // into a block.
                                                NewConnectorFrom.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorFrom.ConnectorStroke);
                                            }
                                            else
                                            {
                                                // Marker to the left: the arrow leaves the parent's
                                                // left edge. Parent centred at (648, 127) and marker
                                                // at (300, 300): gaps 348 and 173, Line_Start (600,
                                                // 127), elbow (300, 127).
                                                this.Line_Start = new StylusPoint(ratilepoint.X - 48, ratilepoint.Y);
                                                this.Line_End = new StylusPoint(notespoint.X, this.Line_Start.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                if (Math.Abs(ratilepoint.Y - notespoint.Y) > 20)
                                                {
                                                    if (notespoint.Y > ratilepoint.Y)
                                                    {
                                                        // Marker below: the tip is its top edge, (300, 200),
                                                        // with barbs at (297, 194) and (303, 194).
                                                        notespoint.Y -= 100;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y - 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Marker above: the tip is 100 below its centre.
                                                        // Parent centred at (648, 327) and marker at (300,
                                                        // 220) give the tip (300, 320) and barbs at (297,
                                                        // 326) and (303, 326).
                                                        notespoint.Y += 100;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y + 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y + 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight route to a marker on the left: the end
                                                    // moves 120 right of the marker's centre X and the
                                                    // barbs end 6 beyond it, so the head points left. A
                                                    // marker centred at (300, 137) gives Line_End (420,
                                                    // 127) and barbs (426, 124) and (426, 130).
                                                    this.Line_End.X += 120;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y - 3;
                                                    this.Cursor1_End.X = this.Line_End.X + 6;
                                                    this.Cursor2_End.Y = this.Line_End.Y + 3;
                                                    this.Cursor2_End.X = this.Line_End.X + 6;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                NewConnectorFrom.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorFrom.ConnectorStroke);
                                            }
                                        }
                                        else
                                        {
                                            // Vertical route with the marker above the parent: the
                                            // arrow leaves the parent's top edge, 27 above its
                                            // centre.
                                            if (ratilepoint.Y > notespoint.Y)
                                            {
                                                // Parent centred at (148, 527) and marker at (300,
                                                // 200): gaps 152 and 327, so Line_Start is (148,
                                                // 500) and the elbow is (148, 200).
                                                this.Line_Start = new StylusPoint(ratilepoint.X, ratilepoint.Y - 27);
                                                this.Line_End = new StylusPoint(this.Line_Start.X, notespoint.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                // A horizontal offset of 152 is more than 20, so the
                                                // route bends toward the marker.
                                                if (Math.Abs(ratilepoint.X - notespoint.X) > 20)
                                                {
                                                    if (notespoint.X > ratilepoint.X)
                                                    {
                                                        // Marker to the right: the tip is its left edge, 300
                                                        // - 120 = 180, giving (180, 200) with barbs at (174,
                                                        // 197) and (174, 203).
                                                        notespoint.X -= 120;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X - 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X - 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Marker to the left: the tip is its right edge.
                                                        // Parent centred at (448, 527) and marker at (300,
                                                        // 200) give (420, 200), with barbs at (426, 197) and
                                                        // (426, 203).
                                                        notespoint.X += 120;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X + 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X + 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight upward route: the arrow stops 100 below
                                                    // the marker's centre, on its bottom edge. A marker
                                                    // centred at (158, 200) gives Line_End (148, 300)
                                                    // and barbs (151, 306) and (145, 306).
                                                    this.Line_End.Y += 100;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y + 6.0;
                                                    this.Cursor1_End.X = this.Line_End.X + 3;
                                                    this.Cursor2_End.Y = this.Line_End.Y + 6.0;
                                                    this.Cursor2_End.X = this.Line_End.X - 3;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                NewConnectorFrom.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorFrom.ConnectorStroke);
                                            }
                                            else
                                            {
                                                // Marker below the parent, or level with it: the
                                                // arrow leaves the parent's bottom edge. Parent
                                                // centred at (148, 127) and marker at (300, 500)
                                                // give Line_Start (148, 154) and elbow (148, 500).
                                                this.Line_Start = new StylusPoint(ratilepoint.X, ratilepoint.Y + 27);
                                                this.Line_End = new StylusPoint(this.Line_Start.X, notespoint.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                if (Math.Abs(ratilepoint.X - notespoint.X) > 20)
                                                {
                                                    if (notespoint.X > ratilepoint.X)
                                                    {
                                                        // Marker to the right: the tip is (180, 500), with
                                                        // barbs at (174, 497) and (174, 503).
                                                        notespoint.X -= 120;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X - 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X - 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Marker to the left: with the parent centred at
                                                        // (448, 127) and the marker at (300, 500), the tip
                                                        // is (420, 500) and the barbs end at (426, 497) and
                                                        // (426, 503).
                                                        notespoint.X += 120;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X + 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X + 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight downward route: the arrow stops on the
                                                    // marker's top edge, 100 above its centre. A marker
                                                    // centred at (158, 500) gives Line_End (148, 400)
                                                    // and barbs (151, 394) and (145, 394).
                                                    this.Line_End.Y -= 100;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y - 6;
                                                    this.Cursor1_End.X = this.Line_End.X + 3;
                                                    this.Cursor2_End.Y = this.Line_End.Y - 6;
                                                    this.Cursor2_End.X = this.Line_End.X - 3;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                NewConnectorFrom.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorFrom.ConnectorStroke);
                                            }
                                        }
                                        // Written back as type 2, with the marker as Child and the
                                        // action block as Parent, matching the casts at the top of
                                        // this branch.
                                        NewConnectorFrom.Parent = ratile;
                                        NewConnectorFrom.Child = LoopNotes;
                                        NewConnectorFrom.ConnectionType = Connector.linkType.to_LoopEnd_key;
                                        LoopNotes._connect_from = NewConnectorFrom;
                                        ratile._connect_to = NewConnectorFrom;
                                        // Continue upward from the action block's own incoming
                                        // connector.
                                        conn_from = ratile._connect_from;
                                        // The marker leaves the queue unless it is the head, for
                                        // the same reason as in the block-to-block case.
                                        if (LoopNotes != tempcollection[0])
                                        {
                                            tempcollection.Remove(LoopNotes);
                                        }
                                    }
                                    else if (conn_from.ConnectionType == Connector.linkType.direct_to_Loop)
                                    {
                                        // ConnectionType 3 joins two loop markers; both centres
                                        // use the 120 and 100 offsets, and so do the start points
                                        // on the parent's edges.
                                        LoopItemVerLabView LoopNotes = conn_from.Child as LoopItemVerLabView;
                                        LoopItemVerLabView LoopRatile = conn_from.Parent as LoopItemVerLabView;
                                        Point notespoint = new Point(InkCanvas.GetLeft(LoopNotes) + 120, InkCanvas.GetTop(LoopNotes) + 100);
                                        // A parent marker at Left 0, Top 0 is centred at (120,
                                        // 100); a child at Left 400, Top 150 is centred at (520,
                                        // 250). The gaps are 400 and 150, so the side route is
                                        // taken.
                                        Point ratilepoint = new Point(InkCanvas.GetLeft(LoopRatile) + 120, InkCanvas.GetTop(LoopRatile) + 100);
                                        Connector NewConnectorFrom = default(Connector);
                                        // The horizontal and vertical gaps are compared exactly as
                                        // for the other connection types.
                                        if (Math.Abs(ratilepoint.X - notespoint.X) > Math.Abs(ratilepoint.Y - notespoint.Y))
                                        {
                                            if (ratilepoint.X < notespoint.X)
                                            {
                                                // Line_Start is the parent's right side, (240, 100),
                                                // and the elbow is (520, 100).
                                                this.Line_Start = new StylusPoint(ratilepoint.X + 120, ratilepoint.Y);
                                                this.Line_End = new StylusPoint(notespoint.X, this.Line_Start.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                // Vertical offset 150 is more than 20, so the arrow
                                                // bends down or up into the child.
                                                if (Math.Abs(ratilepoint.Y - notespoint.Y) > 20)
                                                {
                                                    if (notespoint.Y > ratilepoint.Y)
                                                    {
                                                        // Child below: the tip is its top edge, (520, 150),
                                                        // with barbs at (517, 144) and (523, 144).
                                                        notespoint.Y -= 100;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y - 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Child above: with the parent centred at (120, 300)
                                                        // and the child at (520, 150), the tip is 100 below
                                                        // the child's centre, at (520, 250), with barbs at
                                                        // (517, 256) and (523, 256).
                                                        notespoint.Y += 100;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y + 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y + 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight route to the right: the end is 120 short
                                                    // of the child's centre X. A child centred at (520,
                                                    // 110) gives Line_End (400, 100) and barbs at (394,
                                                    // 97) and (394, 103).
                                                    this.Line_End.X -= 120;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y - 3;
                                                    this.Cursor1_End.X = this.Line_End.X - 6;
                                                    this.Cursor2_End.Y = this.Line_End.Y + 3;
                                                    this.Cursor2_End.X = this.Line_End.X - 6;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                NewConnectorFrom.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorFrom.ConnectorStroke);
                                            }
                                            else
                                            {
                                                // Child to the left: with the parent centred at
                                                // (620, 100) and the child at (120, 250), Line_Start
                                                // is (500, 100) and the elbow is (120, 100).
                                                this.Line_Start = new StylusPoint(ratilepoint.X - 120, ratilepoint.Y);
                                                this.Line_End = new StylusPoint(notespoint.X, this.Line_Start.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                if (Math.Abs(ratilepoint.Y - notespoint.Y) > 20)
                                                {
                                                    if (notespoint.Y > ratilepoint.Y)
                                                    {
                                                        // Child below: the tip is (120, 150), with barbs at
                                                        // (117, 144) and (123, 144).
                                                        notespoint.Y -= 100;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y - 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Child above: with the parent centred at (620, 300)
                                                        // and the child at (120, 150), the tip is (120,
                                                        // 250), with barbs at (117, 256) and (123, 256).
                                                        notespoint.Y += 100;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y + 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y + 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight route to the left: the end is 120 right
                                                    // of the child's centre. A child centred at (120,
                                                    // 110) gives Line_End (240, 100) and barbs at (246,
                                                    // 97) and (246, 103).
                                                    this.Line_End.X += 120;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y - 3;
                                                    this.Cursor1_End.X = this.Line_End.X + 6;
                                                    this.Cursor2_End.Y = this.Line_End.Y + 3;
                                                    this.Cursor2_End.X = this.Line_End.X + 6;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                NewConnectorFrom.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorFrom.ConnectorStroke);
                                            }
                                        }
                                        else
                                        {
                                            // Vertical route, child above: the arrow leaves the
                                            // parent's top edge, 100 above its centre.
                                            if (ratilepoint.Y > notespoint.Y)
                                            {
                                                // Parent centred at (120, 600) and child at (320,
                                                // 100): gaps 200 and 500, Line_Start (120, 500),
                                                // elbow (120, 100).
                                                this.Line_Start = new StylusPoint(ratilepoint.X, ratilepoint.Y - 100);
                                                this.Line_End = new StylusPoint(this.Line_Start.X, notespoint.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                // A horizontal offset of 200 is more than 20, so the
                                                // arrow turns sideways at the child's height.
                                                if (Math.Abs(ratilepoint.X - notespoint.X) > 20)
                                                {
                                                    if (notespoint.X > ratilepoint.X)
                                                    {
                                                        // Child to the right: the tip is its left edge,
                                                        // (200, 100), with barbs at (194, 97) and (194,
                                                        // 103).
                                                        notespoint.X -= 120;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X - 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X - 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Child to the left: with the parent centred at
                                                        // (420, 600) and the child at (120, 100), the tip is
                                                        // its right edge, (240, 100), with barbs at (246,
                                                        // 97) and (246, 103).
                                                        notespoint.X += 120;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X + 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X + 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight upward route: a child centred at (130,
                                                    // 100) gives Line_End (120, 200) on its bottom edge,
                                                    // with barbs at (123, 206) and (117, 206).
                                                    this.Line_End.Y += 100;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y + 6.0;
                                                    this.Cursor1_End.X = this.Line_End.X + 3;
                                                    this.Cursor2_End.Y = this.Line_End.Y + 6.0;
                                                    this.Cursor2_End.X = this.Line_End.X - 3;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                NewConnectorFrom.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorFrom.ConnectorStroke);
                                            }
                                            else
                                            {
                                                // Child below: the arrow leaves the parent's bottom
                                                // edge. A parent centred at (120, 100) and a child
                                                // at (320, 600) give Line_Start (120, 200) and elbow
                                                // (120, 600).
                                                this.Line_Start = new StylusPoint(ratilepoint.X, ratilepoint.Y + 100);
                                                this.Line_End = new StylusPoint(this.Line_Start.X, notespoint.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                if (Math.Abs(ratilepoint.X - notespoint.X) > 20)
                                                {
                                                    if (notespoint.X > ratilepoint.X)
                                                    {
                                                        // Child to the right: the tip is (200, 600), with
                                                        // barbs at (194, 597) and (194, 603).
                                                        notespoint.X -= 120;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X - 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X - 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Child to the left: with the parent centred at
                                                        // (420, 100) and the child at (120, 600), the tip is
                                                        // (240, 600), with barbs at (246, 597) and (246,
                                                        // 603).
                                                        notespoint.X += 120;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X + 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X + 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight downward route: a child centred at (130,
                                                    // 600) gives Line_End (120, 500) on its top edge,
                                                    // with barbs at (123, 494) and (117, 494).
                                                    this.Line_End.Y -= 100;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y - 6;
                                                    this.Cursor1_End.X = this.Line_End.X + 3;
                                                    this.Cursor2_End.Y = this.Line_End.Y - 6;
                                                    this.Cursor2_End.X = this.Line_End.X - 3;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                NewConnectorFrom.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorFrom.ConnectorStroke);
                                            }
                                        }
                                        // Written back as type 3, with markers at both ends, and
                                        // both markers pointed at the new connector.
                                        NewConnectorFrom.Parent = LoopRatile;
                                        NewConnectorFrom.Child = LoopNotes;
                                        NewConnectorFrom.ConnectionType = Connector.linkType.direct_to_Loop;
                                        LoopNotes._connect_from = NewConnectorFrom;
                                        LoopRatile._connect_to = NewConnectorFrom;
                                        // Continue upward from the parent marker's incoming
                                        // connector.
                                        conn_from = LoopRatile._connect_from;
                                        if (LoopNotes != tempcollection[0])
                                        {
                                            tempcollection.Remove(LoopNotes);
                                        }
                                    }
                                    else if (conn_from.ConnectionType == Connector.linkType.from_LoopEndItem_direct)
                                    {
                                        // ConnectionType 4 runs from a loop marker to an action
                                        // block: the start uses the marker's 120 and 100, and the
                                        // end uses the block's 48 and 27.
                                        ActionRectangle notes = conn_from.Child as ActionRectangle;
                                        LoopItemVerLabView LoopRatile = conn_from.Parent as LoopItemVerLabView;
                                        Point notespoint = new Point(InkCanvas.GetLeft(notes) + 48, InkCanvas.GetTop(notes) + 27);
                                        // A marker at Left 0, Top 0 is centred at (120, 100), and
                                        // a block at Left 352, Top 173 at (400, 200). The gaps are
                                        // 280 and 100, so the side route is taken.
                                        Point ratilepoint = new Point(InkCanvas.GetLeft(LoopRatile) + 120, InkCanvas.GetTop(LoopRatile) + 100);
                                        Connector NewConnectorFrom = default(Connector);
                                        if (Math.Abs(ratilepoint.X - notespoint.X) > Math.Abs(ratilepoint.Y - notespoint.Y))
                                        {
                                            if (ratilepoint.X < notespoint.X)
                                            {
                                                // Line_Start is on the marker's right side, (240,
                                                // 100), and the elbow is (400, 100).
                                                this.Line_Start = new StylusPoint(ratilepoint.X + 120, ratilepoint.Y);
                                                this.Line_End = new StylusPoint(notespoint.X, this.Line_Start.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                // Vertical offset 100 is more than 20, so this is an
                                                // elbow route.
                                                if (Math.Abs(ratilepoint.Y - notespoint.Y) > 20)
                                                {
                                                    if (notespoint.Y > ratilepoint.Y)
                                                    {
                                                        // Block below: the tip is its top edge, (400, 173),
                                                        // with barbs at (397, 167) and (403, 167).
                                                        notespoint.Y -= 27;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y - 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Block above: with the marker centred at (120, 300)
                                                        // and the block at (400, 200), the tip is the
                                                        // block's bottom edge, (400, 227), with barbs at
                                                        // (397, 233) and (403, 233).
                                                        notespoint.Y += 27;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y + 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y + 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight route to the right: a block centred at
                                                    // (400, 110) gives Line_End (352, 100) on its left
                                                    // edge, with barbs at (346, 97) and (346, 103).
                                                    this.Line_End.X -= 48;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y - 3;
                                                    this.Cursor1_End.X = this.Line_End.X - 6;
                                                    this.Cursor2_End.Y = this.Line_End.Y + 3;
                                                    this.Cursor2_End.X = this.Line_End.X - 6;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                NewConnectorFrom.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorFrom.ConnectorStroke);
                                            }
                                            else
                                            {
                                                // Block to the left: with the marker centred at
                                                // (620, 100) and the block at (200, 200), Line_Start
                                                // is (500, 100) and the elbow is (200, 100).
                                                this.Line_Start = new StylusPoint(ratilepoint.X - 120, ratilepoint.Y);
                                                this.Line_End = new StylusPoint(notespoint.X, this.Line_Start.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                if (Math.Abs(ratilepoint.Y - notespoint.Y) > 20)
                                                {
                                                    if (notespoint.Y > ratilepoint.Y)
                                                    {
                                                        // Block below: the tip is (200, 173), with barbs at
                                                        // (197, 167) and (203, 167).
                                                        notespoint.Y -= 27;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y - 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Block above: with the marker centred at (620, 300)
                                                        // and the block at (200, 200), the tip is (200,
                                                        // 227), with barbs at (197, 233) and (203, 233).
                                                        notespoint.Y += 27;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y + 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y + 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight route to the left: a block centred at
                                                    // (200, 110) gives Line_End (248, 100) on its right
                                                    // edge, with barbs at (254, 97) and (254, 103).
                                                    this.Line_End.X += 48;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y - 3;
                                                    this.Cursor1_End.X = this.Line_End.X + 6;
                                                    this.Cursor2_End.Y = this.Line_End.Y + 3;
                                                    this.Cursor2_End.X = this.Line_End.X + 6;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                NewConnectorFrom.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorFrom.ConnectorStroke);
                                            }
                                        }
                                        else
                                        {
                                            // Vertical route, block above the marker: the arrow
                                            // leaves the marker's top edge, 100 above its centre.
                                            if (ratilepoint.Y > notespoint.Y)
                                            {
                                                // Marker centred at (120, 600) and block at (320,
                                                // 100): Line_Start (120, 500), elbow (120, 100).
                                                this.Line_Start = new StylusPoint(ratilepoint.X, ratilepoint.Y - 100);
                                                this.Line_End = new StylusPoint(this.Line_Start.X, notespoint.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                if (Math.Abs(ratilepoint.X - notespoint.X) > 20)
                                                {
                                                    if (notespoint.X > ratilepoint.X)
                                                    {
                                                        // Block to the right: the tip is its left edge,
                                                        // (272, 100), with barbs at (266, 97) and (266,
                                                        // 103).
                                                        notespoint.X -= 48;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X - 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X - 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Block to the left: with the marker centred at
                                                        // (420, 600) and the block at (120, 100), the tip is
                                                        // its right edge, (168, 100), with barbs at (174,
                                                        // 97) and (174, 103).
                                                        notespoint.X += 48;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X + 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X + 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight upward route: a block centred at (130,
                                                    // 100) gives Line_End (120, 127) on its bottom edge,
                                                    // with barbs at (123, 133) and (117, 133).
                                                    this.Line_End.Y += 27;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y + 6.0;
                                                    this.Cursor1_End.X = this.Line_End.X + 3;
                                                    this.Cursor2_End.Y = this.Line_End.Y + 6.0;
                                                    this.Cursor2_End.X = this.Line_End.X - 3;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                NewConnectorFrom.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorFrom.ConnectorStroke);
                                            }
                                            else
                                            {
                                                // Block below: the arrow leaves the marker's bottom
                                                // edge. A marker centred at (120, 100) and a block
                                                // at (320, 600) give Line_Start (120, 200) and elbow
                                                // (120, 600).
                                                this.Line_Start = new StylusPoint(ratilepoint.X, ratilepoint.Y + 100);
                                                this.Line_End = new StylusPoint(this.Line_Start.X, notespoint.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                if (Math.Abs(ratilepoint.X - notespoint.X) > 20)
                                                {
                                                    if (notespoint.X > ratilepoint.X)
                                                    {
                                                        // Block to the right: the tip is (272, 600), with
                                                        // barbs at (266, 597) and (266, 603).
                                                        notespoint.X -= 48;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X - 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X - 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Block to the left: with the marker centred at
                                                        // (420, 100) and the block at (120, 600), the tip is
                                                        // (168, 600), with barbs at (174, 597) and (174,
                                                        // 603).
                                                        notespoint.X += 48;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X + 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X + 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight downward route: a block centred at (130,
                                                    // 600) gives Line_End (120, 573) on its top edge,
                                                    // with barbs at (123, 567) and (117, 567).
                                                    this.Line_End.Y -= 27;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y - 6;
                                                    this.Cursor1_End.X = this.Line_End.X + 3;
                                                    this.Cursor2_End.Y = this.Line_End.Y - 6;
                                                    this.Cursor2_End.X = this.Line_End.X - 3;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                NewConnectorFrom.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorFrom.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorFrom.ConnectorStroke);
                                            }
                                        }
                                        // Written back as type 4: the marker is Parent, the block
                                        // is Child, and both are pointed at the new connector.
                                        NewConnectorFrom.Parent = LoopRatile;
                                        NewConnectorFrom.Child = notes;
                                        NewConnectorFrom.ConnectionType = Connector.linkType.from_LoopEndItem_direct;
                                        notes._connect_from = NewConnectorFrom;
                                        LoopRatile._connect_to = NewConnectorFrom;
                                        // Continue upward from the marker's own incoming
                                        // connector.
                                        conn_from = LoopRatile._connect_from;
                                        if (notes != tempcollection[0])
                                        {
                                            tempcollection.Remove(notes);
                                        }
                                    }
                                    //检查看该词块是否为连接器父块
                                    bool Foundit = false;
                                    // Linear search of the queue for the parent of the next
                                    // connector up; a match means that element moved with this
                                    // selection and is still pending, so the connector is rebuilt
                                    // on the next pass.
                                    for (i = 0; i < tempcollection.Count; i++)
                                    {
                                        //强制类型转换，检测是否是父联想块
                                        UIElement tempRat = conn_from.Parent as UIElement;
                                        // This compares references, so only the very element
                                        // object that is still in the queue counts; an element
                                        // already removed from the queue does not continue the
                                        // walk.
                                        if (tempcollection[i] == conn_from.Parent)
                                        {
                                            Foundit = true;
                                            // Setting i to Count ends the search after the first
                                            // match. The copy loops that used i earlier have
                                            // finished, so its old value is no longer needed.
                                            i = tempcollection.Count;
                                        }
                                    }

                                    //如果没有发现该词块是父联想则结束循环
                                    if (!Foundit)
                                    {
                                        // No queued parent, so the upward walk ends here;
                                        // connectors further up are left to the downward walks and
                                        // to later heads of the queue.
                                        Matched = true;
                                    }
                                }
                            }

                            //如果节点是某条连接器的起点，
                            //则要进行连接器移动检查
                            if (Notes_To)
                            {
                                //避免连接线一直不是父联想块或被移除，则进入死循环
                                bool Matched = false;
                                // Downward walk from the head: each pass rebuilds conn_to, removes
                                // that connector's parent from the queue unless it is the head,
                                // and steps to the outgoing connector of the connector's child,
                                // continuing while the child of the next connector is queued. With
                                // A→B→C selected and A at the head, A→B is rebuilt, then B→C
                                // because C is queued, and B leaves the queue.
                                while (!Matched)
                                {
                                    //在被拖动的联想块是起点时，更换该连接线的起点
                                    int index = this.WorkSpace.Strokes.IndexOf(conn_to.ConnectorStroke);
                                    if (index != -1)
                                    {
                                        this.WorkSpace.Strokes.RemoveAt(index);
                                    }
                                    //如果该联想块出来的连接线的父联想块是联想语块，则重新计算该连接线的起点和终点
                                    if (conn_to.ConnectionType == Connector.linkType.to_child_item_direct)
                                    {
                                        // On the outgoing side of a type 1 connector the head is
                                        // the Parent, and the element read as notes is its child.
                                        ActionRectangle notes = conn_to.Child as ActionRectangle;
                                        ActionRectangle ratile = conn_to.Parent as ActionRectangle;
                                        // partpoint is the child block's centre, found with the
                                        // same 48 and 27 offsets as in the upward walk; the
                                        // geometry below matches the upward walk branch for
                                        // branch, so an arrow has the same shape whichever end is
                                        // being walked.
                                        Point partpoint = new Point(InkCanvas.GetLeft(notes) + 48, InkCanvas.GetTop(notes) + 27);
                                        Point ratilepoint = new Point(InkCanvas.GetLeft(ratile) + 48, InkCanvas.GetTop(ratile) + 27);
                                        Connector NewConnectorTo = default(Connector);
                                        // Example: parent at Left 200, Top 300, centred at (248,
                                        // 327), and child at Left 500, Top 380, centred at (548,
                                        // 407); the horizontal gap 300 beats the vertical 80, so
                                        // the arrow leaves from a side.
                                        if (Math.Abs(ratilepoint.X - partpoint.X) > Math.Abs(ratilepoint.Y - partpoint.Y))
                                        {
                                            if (ratilepoint.X < partpoint.X)
                                            {
                                                // Line_Start is the parent's right edge, (296, 327),
                                                // and the elbow is (548, 327).
                                                this.Line_Start = new StylusPoint(ratilepoint.X + 48, ratilepoint.Y);
                                                this.Line_End = new StylusPoint(partpoint.X, this.Line_Start.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                // Vertical offset 80 is more than 20, so the arrow
                                                // bends into the child.
                                                if (Math.Abs(ratilepoint.Y - partpoint.Y) > 20)
                                                {
                                                    if (partpoint.Y > ratilepoint.Y)
                                                    {
                                                        // Child below: the tip is its top edge, 407 - 27 =
                                                        // 380, giving (548, 380), with barbs at (545, 374)
                                                        // and (551, 374).
                                                        partpoint.Y -= 27;
                                                        StylusPoint Point3 = new StylusPoint(partpoint.X, partpoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y - 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Child above: a child centred at (548, 247) gets
                                                        // the tip (548, 274) on its bottom edge, with barbs
                                                        // at (545, 280) and (551, 280).
                                                        partpoint.Y += 27;
                                                        StylusPoint Point3 = new StylusPoint(partpoint.X, partpoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y + 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y + 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight route: a child centred at (548, 340), 13
                                                    // below the parent, gives Line_End (500, 327) on its
                                                    // left edge, with barbs at (494, 324) and (494,
                                                    // 330).
                                                    this.Line_End.X -= 48;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y - 3;
                                                    this.Cursor1_End.X = this.Line_End.X - 6;
                                                    this.Cursor2_End.Y = this.Line_End.Y + 3;
                                                    this.Cursor2_End.X = this.Line_End.X - 6;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                // Same pen and add step as every other connector
                                                // build.
                                                NewConnectorTo.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorTo.ConnectorStroke);
                                            }
                                            else
                                            {
                                                // Child to the left: with the parent centred at
                                                // (848, 327) and the child at (248, 407), Line_Start
                                                // is (800, 327) and the elbow is (248, 327).
                                                this.Line_Start = new StylusPoint(ratilepoint.X - 48, ratilepoint.Y);
                                                this.Line_End = new StylusPoint(partpoint.X, this.Line_Start.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                if (Math.Abs(ratilepoint.Y - partpoint.Y) > 20)
                                                {
                                                    if (partpoint.Y > ratilepoint.Y)
                                                    {
                                                        // Child below: the tip is (248, 380), with barbs at
                                                        // (245, 374) and (251, 374).
                                                        partpoint.Y -= 27;
                                                        StylusPoint Point3 = new StylusPoint(partpoint.X, partpoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y - 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Child above: a child centred at (248, 247) gets
                                                        // the tip (248, 274), with barbs at (245, 280) and
                                                        // (251, 280).
                                                        partpoint.Y += 27;
                                                        StylusPoint Point3 = new StylusPoint(partpoint.X, partpoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y + 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y + 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight route to the left: a child centred at
                                                    // (248, 340) gives Line_End (296, 327) on its right
                                                    // edge, with barbs at (302, 324) and (302, 330).
                                                    this.Line_End.X += 48;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y - 3;
                                                    this.Cursor1_End.X = this.Line_End.X + 6;
                                                    this.Cursor2_End.Y = this.Line_End.Y + 3;
                                                    this.Cursor2_End.X = this.Line_End.X + 6;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                NewConnectorTo.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorTo.ConnectorStroke);
                                            }
                                        }
                                        else
                                        {
                                            // Vertical route, child above the parent: the arrow
                                            // leaves the parent's top edge.
                                            if (ratilepoint.Y > partpoint.Y)
                                            {
                                                // Parent centred at (248, 727) and child at (398,
                                                // 327): gaps 150 and 400, Line_Start (248, 700),
                                                // elbow (248, 327).
                                                this.Line_Start = new StylusPoint(ratilepoint.X, ratilepoint.Y - 27);
                                                this.Line_End = new StylusPoint(this.Line_Start.X, partpoint.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                // A horizontal offset of 150 is more than 20, so the
                                                // arrow turns toward the child at its height.
                                                if (Math.Abs(ratilepoint.X - partpoint.X) > 20)
                                                {
                                                    if (partpoint.X > ratilepoint.X)
                                                    {
                                                        // Child to the right: the tip is its left edge,
                                                        // (350, 327), with barbs at (344, 324) and (344,
                                                        // 330).
                                                        partpoint.X -= 48;
                                                        StylusPoint Point3 = new StylusPoint(partpoint.X, partpoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X - 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X - 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Child to the left: with the parent centred at
                                                        // (548, 727) and the child at (398, 327), the tip is
                                                        // its right edge, (446, 327), with barbs at (452,
                                                        // 324) and (452, 330).
                                                        partpoint.X += 48;
                                                        StylusPoint Point3 = new StylusPoint(partpoint.X, partpoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X + 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X + 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight upward route: a child centred at (258,
                                                    // 327) gives Line_End (248, 354) on its bottom edge,
                                                    // with barbs at (251, 360) and (245, 360).
                                                    this.Line_End.Y += 27;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y + 6.0;
                                                    this.Cursor1_End.X = this.Line_End.X + 3;
                                                    this.Cursor2_End.Y = this.Line_End.Y + 6.0;
                                                    this.Cursor2_End.X = this.Line_End.X - 3;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                NewConnectorTo.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorTo.ConnectorStroke);
                                            }
                                            else
                                            {
                                                // Child below: a parent centred at (248, 327) and a
                                                // child at (398, 727) give Line_Start (248, 354) and
                                                // elbow (248, 727).
                                                this.Line_Start = new StylusPoint(ratilepoint.X, ratilepoint.Y + 27);
                                                this.Line_End = new StylusPoint(this.Line_Start.X, partpoint.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                if (Math.Abs(ratilepoint.X - partpoint.X) > 20)
                                                {
                                                    if (partpoint.X > ratilepoint.X)
                                                    {
                                                        // Child to the right: the tip is (350, 727), with
                                                        // barbs at (344, 724) and (344, 730).
                                                        partpoint.X -= 48;
                                                        StylusPoint Point3 = new StylusPoint(partpoint.X, partpoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X - 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X - 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Child to the left: with the parent centred at
                                                        // (548, 327) and the child at (398, 727), the tip is
                                                        // (446, 727), with barbs at (452, 724) and (452,
                                                        // 730).
                                                        partpoint.X += 48;
                                                        StylusPoint Point3 = new StylusPoint(partpoint.X, partpoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X + 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X + 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight downward route: a child centred at (258,
                                                    // 727) gives Line_End (248, 700) on its top edge,
                                                    // with barbs at (251, 694) and (245, 694).
                                                    this.Line_End.Y -= 27;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y - 6;
                                                    this.Cursor1_End.X = this.Line_End.X + 3;
                                                    this.Cursor2_End.Y = this.Line_End.Y - 6;
                                                    this.Cursor2_End.X = this.Line_End.X - 3;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                NewConnectorTo.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorTo.ConnectorStroke);
                                            }
                                        }
                                        // The outgoing connector is written back as in the upward
                                        // walk: the child's _connect_from and the parent's
                                        // _connect_to both point at the new object.
                                        NewConnectorTo.Parent = ratile;
                                        NewConnectorTo.Child = notes;
                                        NewConnectorTo.ConnectionType = Connector.linkType.to_child_item_direct;
                                        notes._connect_from = NewConnectorTo;
                                        ratile._connect_to = NewConnectorTo;
                                        // Step down the chain: the next candidate is the connector
                                        // leaving the child.
                                        conn_to = notes._connect_to;
                                        // The parent leaves the queue unless it is the head: its
                                        // outgoing connector is now current and, after the first
                                        // pass, its incoming one was rebuilt on the pass before.
                                        if (ratile != tempcollection[0])
                                        {
                                            tempcollection.Remove(ratile);
                                        }
                                    }
                                    else if (conn_to.ConnectionType == Connector.linkType.to_LoopEnd_key)
                                    {
                                        // Outgoing type 2: the head is the action block and the
                                        // child is a loop marker, using the same offsets as in the
                                        // upward walk.
                                        LoopItemVerLabView LoopNotes = conn_to.Child as LoopItemVerLabView;
                                        ActionRectangle ratile = conn_to.Parent as ActionRectangle;
                                        Point notespoint = new Point(InkCanvas.GetLeft(LoopNotes) + 120, InkCanvas.GetTop(LoopNotes) + 100);
                                        // Parent centred at (248, 327) and a marker at Left 528,
                                        // Top 377, centred at (648, 477): gaps 400 and 150, side
                                        // route.
                                        Point ratilepoint = new Point(InkCanvas.GetLeft(ratile) + 48, InkCanvas.GetTop(ratile) + 27);
                                        Connector NewConnectorTo = default(Connector);
                                        if (Math.Abs(ratilepoint.X - notespoint.X) > Math.Abs(ratilepoint.Y - notespoint.Y))
                                        {
                                            if (ratilepoint.X < notespoint.X)
                                            {
                                                // Line_Start is (296, 327) on the block's right
                                                // edge, and the elbow is (648, 327).
                                                this.Line_Start = new StylusPoint(ratilepoint.X + 48, ratilepoint.Y);
                                                this.Line_End = new StylusPoint(notespoint.X, this.Line_Start.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                if (Math.Abs(ratilepoint.Y - notespoint.Y) > 20)
                                                {
                                                    if (notespoint.Y > ratilepoint.Y)
                                                    {
                                                        // Marker below: the tip is its top edge, (648, 377),
                                                        // with barbs at (645, 371) and (651, 371).
                                                        notespoint.Y -= 100;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y - 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Marker above: a marker centred at (648, 177) gets
                                                        // the tip (648, 277) on its bottom edge, with barbs
                                                        // at (645, 283) and (651, 283).
                                                        notespoint.Y += 100;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y + 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y + 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight route to the right: a marker centred at
                                                    // (648, 337) gives Line_End (528, 327), 120 short of
                                                    // its centre, with barbs at (522, 324) and (522,
                                                    // 330).
                                                    this.Line_End.X -= 120;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y - 3;
                                                    this.Cursor1_End.X = this.Line_End.X - 6;
                                                    this.Cursor2_End.Y = this.Line_End.Y + 3;
                                                    this.Cursor2_End.X = this.Line_End.X - 6;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                NewConnectorTo.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorTo.ConnectorStroke);
                                            }
                                            else
                                            {
                                                // Marker to the left: with the parent centred at
                                                // (948, 327) and the marker at (348, 477),
                                                // Line_Start is (900, 327) and the elbow is (348,
                                                // 327).
                                                this.Line_Start = new StylusPoint(ratilepoint.X - 48, ratilepoint.Y);
                                                this.Line_End = new StylusPoint(notespoint.X, this.Line_Start.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                if (Math.Abs(ratilepoint.Y - notespoint.Y) > 20)
                                                {
                                                    if (notespoint.Y > ratilepoint.Y)
                                                    {
                                                        // Marker below: the tip is (348, 377), with barbs at
                                                        // (345, 371) and (351, 371).
                                                        notespoint.Y -= 100;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y - 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Marker above: a marker centred at (348, 177) gets
                                                        // the tip (348, 277), with barbs at (345, 283) and
                                                        // (351, 283).
                                                        notespoint.Y += 100;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y + 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y + 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight route to the left: a marker centred at
                                                    // (348, 337) gives Line_End (468, 327), 120 right of
                                                    // its centre, with barbs at (474, 324) and (474,
                                                    // 330).
                                                    this.Line_End.X += 120;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y - 3;
                                                    this.Cursor1_End.X = this.Line_End.X + 6;
                                                    this.Cursor2_End.Y = this.Line_End.Y + 3;
                                                    this.Cursor2_End.X = this.Line_End.X + 6;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                NewConnectorTo.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorTo.ConnectorStroke);
                                            }
                                        }
                                        else
                                        {
                                            // Vertical route with the marker above: the arrow
                                            // leaves the block's top edge, 27 above its centre.
                                            if (ratilepoint.Y > notespoint.Y)
                                            {
                                                // Parent centred at (248, 927) and marker at (448,
                                                // 327): gaps 200 and 600, Line_Start (248, 900),
                                                // elbow (248, 327).
                                                this.Line_Start = new StylusPoint(ratilepoint.X, ratilepoint.Y - 27);
                                                this.Line_End = new StylusPoint(this.Line_Start.X, notespoint.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                if (Math.Abs(ratilepoint.X - notespoint.X) > 20)
                                                {
                                                    if (notespoint.X > ratilepoint.X)
                                                    {
                                                        // Marker to the right: the tip is its left edge,
                                                        // (328, 327), with barbs at (322, 324) and (322,
                                                        // 330).
                                                        notespoint.X -= 120;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X - 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X - 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Marker to the left: with the parent centred at
                                                        // (648, 927) and the marker at (448, 327), the tip
                                                        // is (568, 327), with barbs at (574, 324) and (574,
                                                        // 330).
                                                        notespoint.X += 120;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X + 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X + 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight upward route: a marker centred at (258,
                                                    // 327) gives Line_End (248, 427) on its bottom edge,
                                                    // with barbs at (251, 433) and (245, 433).
                                                    this.Line_End.Y += 100;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y + 6.0;
                                                    this.Cursor1_End.X = this.Line_End.X + 3;
                                                    this.Cursor2_End.Y = this.Line_End.Y + 6.0;
                                                    this.Cursor2_End.X = this.Line_End.X - 3;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                NewConnectorTo.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorTo.ConnectorStroke);
                                            }
                                            else
                                            {
                                                // Marker below: a parent centred at (248, 327) and a
                                                // marker at (448, 927) give Line_Start (248, 354)
                                                // and elbow (248, 927).
                                                this.Line_Start = new StylusPoint(ratilepoint.X, ratilepoint.Y + 27);
                                                this.Line_End = new StylusPoint(this.Line_Start.X, notespoint.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                if (Math.Abs(ratilepoint.X - notespoint.X) > 20)
                                                {
                                                    if (notespoint.X > ratilepoint.X)
                                                    {
                                                        // Marker to the right: the tip is (328, 927), with
                                                        // barbs at (322, 924) and (322, 930).
                                                        notespoint.X -= 120;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X - 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X - 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Marker to the left: with the parent centred at
                                                        // (648, 327) and the marker at (448, 927), the tip
                                                        // is (568, 927), with barbs at (574, 924) and (574,
                                                        // 930).
                                                        notespoint.X += 120;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X + 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X + 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight downward route: a marker centred at (258,
                                                    // 927) gives Line_End (248, 827) on its top edge,
                                                    // with barbs at (251, 821) and (245, 821).
                                                    this.Line_End.Y -= 100;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y - 6;
                                                    this.Cursor1_End.X = this.Line_End.X + 3;
                                                    this.Cursor2_End.Y = this.Line_End.Y - 6;
                                                    this.Cursor2_End.X = this.Line_End.X - 3;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                NewConnectorTo.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorTo.ConnectorStroke);
                                            }
                                        }
                                        // Written back as type 2 from the outgoing side; the block
                                        // and the marker both point at the new connector.
                                        NewConnectorTo.Parent = ratile;
                                        NewConnectorTo.Child = LoopNotes;
                                        NewConnectorTo.ConnectionType = Connector.linkType.to_LoopEnd_key;
                                        LoopNotes._connect_from = NewConnectorTo;
                                        ratile._connect_to = NewConnectorTo;
                                        // Step down to the marker's outgoing connector.
                                        conn_to = LoopNotes._connect_to;
                                        // The block is removed from the queue unless it is the
                                        // head.
                                        if (ratile != tempcollection[0])
                                        {
                                            tempcollection.Remove(ratile);
                                        }
                                    }
                                    else if (conn_to.ConnectionType == Connector.linkType.direct_to_Loop)
                                    {
                                        // Outgoing type 3 between two markers, with the same 120
                                        // and 100 offsets on both ends.
                                        LoopItemVerLabView LoopNotes = conn_to.Child as LoopItemVerLabView;
                                        LoopItemVerLabView LoopRatile = conn_to.Parent as LoopItemVerLabView;
                                        Point notespoint = new Point(InkCanvas.GetLeft(LoopNotes) + 120, InkCanvas.GetTop(LoopNotes) + 100);
                                        // Parent centred at (320, 300) and child at (820, 450):
                                        // gaps 500 and 150, side route.
                                        Point ratilepoint = new Point(InkCanvas.GetLeft(LoopRatile) + 120, InkCanvas.GetTop(LoopRatile) + 100);
                                        Connector NewConnectorTo = default(Connector);
                                        if (Math.Abs(ratilepoint.X - notespoint.X) > Math.Abs(ratilepoint.Y - notespoint.Y))
                                        {
                                            if (ratilepoint.X < notespoint.X)
                                            {
                                                // Line_Start is the parent's right side, (440, 300),
                                                // and the elbow is (820, 300).
                                                this.Line_Start = new StylusPoint(ratilepoint.X + 120, ratilepoint.Y);
                                                this.Line_End = new StylusPoint(notespoint.X, this.Line_Start.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                if (Math.Abs(ratilepoint.Y - notespoint.Y) > 20)
                                                {
                                                    if (notespoint.Y > ratilepoint.Y)
                                                    {
                                                        // Child below: the tip is (820, 350), with barbs at
                                                        // (817, 344) and (823, 344).
                                                        notespoint.Y -= 100;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y - 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Child above: a child centred at (820, 150) gets
                                                        // the tip (820, 250), with barbs at (817, 256) and
                                                        // (823, 256).
                                                        notespoint.Y += 100;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y + 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y + 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight route to the right: a child centred at
                                                    // (820, 310) gives Line_End (700, 300), with barbs
                                                    // at (694, 297) and (694, 303).
                                                    this.Line_End.X -= 120;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y - 3;
                                                    this.Cursor1_End.X = this.Line_End.X - 6;
                                                    this.Cursor2_End.Y = this.Line_End.Y + 3;
                                                    this.Cursor2_End.X = this.Line_End.X - 6;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                NewConnectorTo.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorTo.ConnectorStroke);
                                            }
                                            else
                                            {
                                                // Child to the left: with the parent centred at
                                                // (1020, 300) and the child at (320, 450),
                                                // Line_Start is (900, 300) and the elbow is (320,
                                                // 300).
                                                this.Line_Start = new StylusPoint(ratilepoint.X - 120, ratilepoint.Y);
                                                this.Line_End = new StylusPoint(notespoint.X, this.Line_Start.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                if (Math.Abs(ratilepoint.Y - notespoint.Y) > 20)
                                                {
                                                    if (notespoint.Y > ratilepoint.Y)
                                                    {
                                                        // Child below: the tip is (320, 350), with barbs at
                                                        // (317, 344) and (323, 344).
                                                        notespoint.Y -= 100;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y - 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Child above: a child centred at (320, 150) gets
                                                        // the tip (320, 250), with barbs at (317, 256) and
                                                        // (323, 256).
                                                        notespoint.Y += 100;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y + 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y + 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight route to the left: a child centred at
                                                    // (320, 310) gives Line_End (440, 300), with barbs
                                                    // at (446, 297) and (446, 303).
                                                    this.Line_End.X += 120;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y - 3;
                                                    this.Cursor1_End.X = this.Line_End.X + 6;
                                                    this.Cursor2_End.Y = this.Line_End.Y + 3;
                                                    this.Cursor2_End.X = this.Line_End.X + 6;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                NewConnectorTo.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorTo.ConnectorStroke);
                                            }
                                        }
                                        else
                                        {
                                            // Vertical route, child above: the arrow leaves 100
                                            // above the parent's centre.
                                            if (ratilepoint.Y > notespoint.Y)
                                            {
                                                // Parent centred at (320, 1000) and child at (520,
                                                // 300): gaps 200 and 700, Line_Start (320, 900),
                                                // elbow (320, 300).
                                                this.Line_Start = new StylusPoint(ratilepoint.X, ratilepoint.Y - 100);
                                                this.Line_End = new StylusPoint(this.Line_Start.X, notespoint.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                if (Math.Abs(ratilepoint.X - notespoint.X) > 20)
                                                {
                                                    if (notespoint.X > ratilepoint.X)
                                                    {
                                                        // Child to the right: the tip is its left edge,
                                                        // (400, 300), with barbs at (394, 297) and (394,
                                                        // 303).
                                                        notespoint.X -= 120;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X - 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X - 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Child to the left: with the parent centred at
                                                        // (720, 1000) and the child at (520, 300), the tip
                                                        // is (640, 300), with barbs at (646, 297) and (646,
                                                        // 303).
                                                        notespoint.X += 120;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X + 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X + 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight upward route: a child centred at (330,
                                                    // 300) gives Line_End (320, 400), with barbs at
                                                    // (323, 406) and (317, 406).
                                                    this.Line_End.Y += 100;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y + 6.0;
                                                    this.Cursor1_End.X = this.Line_End.X + 3;
                                                    this.Cursor2_End.Y = this.Line_End.Y + 6.0;
                                                    this.Cursor2_End.X = this.Line_End.X - 3;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                NewConnectorTo.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorTo.ConnectorStroke);
                                            }
                                            else
                                            {
                                                // Child below: a parent centred at (320, 300) and a
                                                // child at (520, 1000) give Line_Start (320, 400)
                                                // and elbow (320, 1000).
                                                this.Line_Start = new StylusPoint(ratilepoint.X, ratilepoint.Y + 100);
                                                this.Line_End = new StylusPoint(this.Line_Start.X, notespoint.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                if (Math.Abs(ratilepoint.X - notespoint.X) > 20)
                                                {
                                                    if (notespoint.X > ratilepoint.X)
                                                    {
                                                        // Child to the right: the tip is (400, 1000), with
                                                        // barbs at (394, 997) and (394, 1003).
                                                        notespoint.X -= 120;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X - 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X - 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Child to the left: with the parent centred at
                                                        // (720, 300) and the child at (520, 1000), the tip
                                                        // is (640, 1000), with barbs at (646, 997) and (646,
                                                        // 1003).
                                                        notespoint.X += 120;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X + 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X + 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight downward route: a child centred at (330,
                                                    // 1000) gives Line_End (320, 900), with barbs at
                                                    // (323, 894) and (317, 894).
                                                    this.Line_End.Y -= 100;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y - 6;
                                                    this.Cursor1_End.X = this.Line_End.X + 3;
                                                    this.Cursor2_End.Y = this.Line_End.Y - 6;
                                                    this.Cursor2_End.X = this.Line_End.X - 3;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                NewConnectorTo.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorTo.ConnectorStroke);
                                            }
                                        }
                                        // Written back as type 3 between the two markers.
                                        NewConnectorTo.Parent = LoopRatile;
                                        NewConnectorTo.Child = LoopNotes;
                                        NewConnectorTo.ConnectionType = Connector.linkType.direct_to_Loop;
                                        LoopNotes._connect_from = NewConnectorTo;
                                        LoopRatile._connect_to = NewConnectorTo;
                                        // Step down to the child marker's outgoing connector.
                                        conn_to = LoopNotes._connect_to;
                                        if (LoopRatile != tempcollection[0])
                                        {
                                            tempcollection.Remove(LoopRatile);
                                        }
                                    }
                                    else if (conn_to.ConnectionType == Connector.linkType.from_LoopEndItem_direct)
                                    {
                                        // Outgoing type 4: the head is a loop marker and the child
                                        // an action block.
                                        ActionRectangle notes = conn_to.Child as ActionRectangle;
                                        LoopItemVerLabView LoopRatile = conn_to.Parent as LoopItemVerLabView;
                                        Point notespoint = new Point(InkCanvas.GetLeft(notes) + 48, InkCanvas.GetTop(notes) + 27);
                                        // Marker centred at (320, 300) and block at (748, 427):
                                        // gaps 428 and 127, side route.
                                        Point ratilepoint = new Point(InkCanvas.GetLeft(LoopRatile) + 120, InkCanvas.GetTop(LoopRatile) + 100);
                                        Connector NewConnectorTo = default(Connector);
                                        if (Math.Abs(ratilepoint.X - notespoint.X) > Math.Abs(ratilepoint.Y - notespoint.Y))
                                        {
                                            if (ratilepoint.X < notespoint.X)
                                            {
                                                // Line_Start is the marker's right side, (440, 300),
                                                // and the elbow is (748, 300).
                                                this.Line_Start = new StylusPoint(ratilepoint.X + 120, ratilepoint.Y);
                                                this.Line_End = new StylusPoint(notespoint.X, this.Line_Start.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                if (Math.Abs(ratilepoint.Y - notespoint.Y) > 20)
                                                {
                                                    if (notespoint.Y > ratilepoint.Y)
                                                    {
                                                        // Block below: the tip is its top edge, (748, 400),
                                                        // with barbs at (745, 394) and (751, 394).
                                                        notespoint.Y -= 27;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y - 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Block above: a block centred at (748, 173) gets
                                                        // the tip (748, 200) on its bottom edge, with barbs
                                                        // at (745, 206) and (751, 206).
                                                        notespoint.Y += 27;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y + 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y + 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight route to the right: a block centred at
                                                    // (748, 310) gives Line_End (700, 300) on its left
                                                    // edge, with barbs at (694, 297) and (694, 303).
                                                    this.Line_End.X -= 48;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y - 3;
                                                    this.Cursor1_End.X = this.Line_End.X - 6;
                                                    this.Cursor2_End.Y = this.Line_End.Y + 3;
                                                    this.Cursor2_End.X = this.Line_End.X - 6;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                NewConnectorTo.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorTo.ConnectorStroke);
                                            }
                                            else
                                            {
                                                // Block to the left: with the marker centred at
                                                // (1020, 300) and the block at (348, 427),
                                                // Line_Start is (900, 300) and the elbow is (348,
                                                // 300).
                                                this.Line_Start = new StylusPoint(ratilepoint.X - 120, ratilepoint.Y);
                                                this.Line_End = new StylusPoint(notespoint.X, this.Line_Start.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                if (Math.Abs(ratilepoint.Y - notespoint.Y) > 20)
                                                {
                                                    if (notespoint.Y > ratilepoint.Y)
                                                    {
                                                        // Block below: the tip is (348, 400), with barbs at
                                                        // (345, 394) and (351, 394).
                                                        notespoint.Y -= 27;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y - 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Block above: a block centred at (348, 173) gets
                                                        // the tip (348, 200), with barbs at (345, 206) and
                                                        // (351, 206).
                                                        notespoint.Y += 27;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y + 6;
                                                        this.Cursor1_End.X = Point3.X - 3;
                                                        this.Cursor2_End.Y = Point3.Y + 6;
                                                        this.Cursor2_End.X = Point3.X + 3;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight route to the left: a block centred at
                                                    // (348, 310) gives Line_End (396, 300) on its right
                                                    // edge, with barbs at (402, 297) and (402, 303).
                                                    this.Line_End.X += 48;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y - 3;
                                                    this.Cursor1_End.X = this.Line_End.X + 6;
                                                    this.Cursor2_End.Y = this.Line_End.Y + 3;
                                                    this.Cursor2_End.X = this.Line_End.X + 6;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                NewConnectorTo.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorTo.ConnectorStroke);
                                            }
                                        }
                                        else
                                        {
                                            // Vertical route, block above: the arrow leaves the
                                            // marker's top edge, 100 above its centre.
                                            if (ratilepoint.Y > notespoint.Y)
                                            {
                                                // Marker centred at (320, 1000) and block at (548,
                                                // 327): gaps 228 and 673, Line_Start (320, 900),
                                                // elbow (320, 327).
                                                this.Line_Start = new StylusPoint(ratilepoint.X, ratilepoint.Y - 100);
                                                this.Line_End = new StylusPoint(this.Line_Start.X, notespoint.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                if (Math.Abs(ratilepoint.X - notespoint.X) > 20)
                                                {
                                                    if (notespoint.X > ratilepoint.X)
                                                    {
                                                        // Block to the right: the tip is its left edge,
                                                        // (500, 327), with barbs at (494, 324) and (494,
                                                        // 330).
                                                        notespoint.X -= 48;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X - 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X - 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Block to the left: with the marker centred at
                                                        // (720, 1000) and the block at (548, 327), the tip
                                                        // is its right edge, (596, 327), with barbs at (602,
                                                        // 324) and (602, 330).
                                                        notespoint.X += 48;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X + 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X + 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight upward route: a block centred at (330,
                                                    // 327) gives Line_End (320, 354) on its bottom edge,
                                                    // with barbs at (323, 360) and (317, 360).
                                                    this.Line_End.Y += 27;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y + 6.0;
                                                    this.Cursor1_End.X = this.Line_End.X + 3;
                                                    this.Cursor2_End.Y = this.Line_End.Y + 6.0;
                                                    this.Cursor2_End.X = this.Line_End.X - 3;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                NewConnectorTo.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorTo.ConnectorStroke);
                                            }
                                            else
                                            {
                                                // Block below: a marker centred at (320, 300) and a
                                                // block at (548, 927) give Line_Start (320, 400) and
                                                // elbow (320, 927).
                                                this.Line_Start = new StylusPoint(ratilepoint.X, ratilepoint.Y + 100);
                                                this.Line_End = new StylusPoint(this.Line_Start.X, notespoint.Y);
                                                StylusPoint Mid = this.Line_End;
                                                StylusPointCollection PointCollection = new StylusPointCollection();
                                                if (Math.Abs(ratilepoint.X - notespoint.X) > 20)
                                                {
                                                    if (notespoint.X > ratilepoint.X)
                                                    {
                                                        // Block to the right: the tip is (500, 927), with
                                                        // barbs at (494, 924) and (494, 930).
                                                        notespoint.X -= 48;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X - 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X - 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                    else
                                                    {
                                                        // Block to the left: with the marker centred at
                                                        // (720, 300) and the block at (548, 927), the tip is
                                                        // (596, 927), with barbs at (602, 924) and (602,
                                                        // 930).
                                                        notespoint.X += 48;
                                                        StylusPoint Point3 = new StylusPoint(notespoint.X, notespoint.Y);
                                                        this.Cursor1_Start = Point3;
                                                        this.Cursor2_Start = Point3;
                                                        this.Cursor1_End.Y = Point3.Y - 3;
                                                        this.Cursor1_End.X = Point3.X + 6;
                                                        this.Cursor2_End.Y = Point3.Y + 3;
                                                        this.Cursor2_End.X = Point3.X + 6;
                                                        PointCollection.Add(this.Line_Start);
                                                        PointCollection.Add(this.Line_End);
                                                        PointCollection.Add(Mid);
                                                        PointCollection.Add(Point3);
                                                        PointCollection.Add(this.Cursor1_Start);
                                                        PointCollection.Add(this.Cursor1_End);
                                                        PointCollection.Add(this.Cursor2_Start);
                                                        PointCollection.Add(this.Cursor2_End);
                                                    }
                                                }
                                                else
                                                {
                                                    // Straight downward route: a block centred at (330,
                                                    // 927) gives Line_End (320, 900) on its top edge,
                                                    // with barbs at (323, 894) and (317, 894).
                                                    this.Line_End.Y -= 27;
                                                    this.Cursor1_Start = this.Line_End;
                                                    this.Cursor2_Start = this.Line_End;
                                                    this.Cursor1_End.Y = this.Line_End.Y - 6;
                                                    this.Cursor1_End.X = this.Line_End.X + 3;
                                                    this.Cursor2_End.Y = this.Line_End.Y - 6;
                                                    this.Cursor2_End.X = this.Line_End.X - 3;
                                                    PointCollection.Add(this.Line_Start);
                                                    PointCollection.Add(this.Line_End);
                                                    PointCollection.Add(this.Cursor1_Start);
                                                    PointCollection.Add(this.Cursor1_End);
                                                    PointCollection.Add(this.Cursor2_Start);
                                                    PointCollection.Add(this.Cursor2_End);
                                                }
                                                NewConnectorTo.ConnectorStroke = new Stroke(PointCollection);
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Height = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Width = 4;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                                                NewConnectorTo.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                                                this.WorkSpace.Strokes.Add(NewConnectorTo.ConnectorStroke);
                                            }
                                        }
                                        // Written back as type 4 from the outgoing side, with the
                                        // marker as Parent and the block as Child.
                                        NewConnectorTo.Parent = LoopRatile;
                                        NewConnectorTo.Child = notes;
                                        NewConnectorTo.ConnectionType = Connector.linkType.from_LoopEndItem_direct;
                                        notes._connect_from = NewConnectorTo;
                                        LoopRatile._connect_to = NewConnectorTo;
                                        // Step down to the block's own outgoing connector.
                                        conn_to = notes._connect_to;
                                        if (LoopRatile != tempcollection[0])
                                        {
                                            tempcollection.Remove(LoopRatile);
                                        }
                                    }
                                    //检查看该词块是否为连接器子块
                                    bool Foundit = false;
                                    // Search for the child of the next connector down; a match
                                    // means that child moved with the selection and is still
                                    // pending, so the connector into it is rebuilt on the next
                                    // pass.
                                    for (i = 0; i < tempcollection.Count; i++)
                                    {
                                        //强制类型转换，检测是否是子联想块
                                        UIElement tempRat = conn_to.Child as UIElement;
                                        if (tempcollection[i] == tempRat)
                                        {
                                            Foundit = true;
                                            // Ends the search at the first match, as in the upward
                                            // walk.
                                            i = tempcollection.Count;
                                        }
                                    }
                                    //如果没有发现该词块是子联想则结束循环
                                    if (!Foundit)
                                    {
                                        // No queued child, so the downward walk ends; the elements
                                        // below it either did not move or are handled when they
                                        // come up as head.
                                        Matched = true;
                                    }
                                }
                            }
                            // The head leaves the queue only after both walks, which is what
                            // allows the walks to exempt tempcollection[0] from removal. Removing
                            // it earlier would shift the indexes, so the guards would compare
                            // against a different element.
                            tempcollection.RemoveAt(0);
                        }
                    }
                    #endregion
                }
            }
        }
        #endregion
    }
}
