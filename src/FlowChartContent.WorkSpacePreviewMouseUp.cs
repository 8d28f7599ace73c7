// 系统包引用
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Controls;
using System.Windows.Input;
using System;
using System.Collections.Generic;

namespace WPFRobotX
{
    /// <summary>
    /// Interaction logic for FlowChartContent.xaml
    /// </summary>
    public partial class FlowChartContent : Window
    {
        /// <summary>
        /// Ends a left-button press or a block drag on the WorkSpace ink canvas, and when a block
        /// is dropped it rebuilds the aqua arrow strokes into and out of that block. A drop first
        /// removes the temporary strokes in Last_Up_Stroke and Last_Down_Stroke. ItemMoveType then
        /// picks the moved block's kind, and each link's ConnectionType picks the kind of block at
        /// the other end. Each arrow is one Stroke that runs from an edge of the upstream block and
        /// ends in a two-barb head. New strokes are stored on both blocks' link objects and on
        /// _Item_Connected_From or _Item_Connected_To, and both Last_ fields are cleared last.
        /// </summary>
        private void WorkSpace_PreviewMouseLeftButtonUp_Handler(object sender, MouseButtonEventArgs e)
        {
            // Both _isDown and _isDragging can be true on the same release. This part closes the
            // press and the part below closes the drag, so one call can clear both flags.
            if (this._isDown)
            {
                // Any mouse capture held by the WorkSpace canvas is released, so mouse input goes
                // to the element under the pointer again. Releasing when the canvas holds no
                // capture has no effect.
                WorkSpace.ReleaseMouseCapture();
                // _isDown is cleared before the drag check, so a later release with no new press
                // skips this block.
                this._isDown = false;
                // Handling the tunnelling PreviewMouseLeftButtonUp also marks the paired bubbling
                // MouseLeftButtonUp as handled. Handlers registered without handledEventsToo
                // therefore do not run for this release.
                e.Handled = true;
            }

            // The drag part is independent of the press part above. Block positions are never
            // changed here: they are read from InkCanvas.Left and Top as they stand at release,
            // and only strokes and link objects are rewritten.
            if (this._isDragging)
            {
                // _isDragging is cleared before MoveTarget is checked, so the flag is false after
                // every drop, including the early return just below.
                this._isDragging = false;

                // With no MoveTarget the method returns before touching the canvas. Any strokes
                // held in Last_Up_Stroke and Last_Down_Stroke stay on WorkSpace, and both fields
                // keep their references.
                if (MoveTarget == null)
                    return;

                // Strokes referenced by Last_Down_Stroke and Last_Up_Stroke on entry are taken off
                // the canvas before any arrow is rebuilt. The references stay and are set to null
                // only at the end, after the rebuilt arrows have been recorded in them.
                if (Last_Down_Stroke != null)
                {
                    WorkSpace.Strokes.Remove(Last_Down_Stroke);
                }
                if (Last_Up_Stroke != null)
                {
                    WorkSpace.Strokes.Remove(Last_Up_Stroke);
                }

                #region 动作矩形移动时，原来的连接线调整

                //
                // 动作矩形移动逻辑
                //
                if (ItemMoveType == 1)
                {
                    // ItemMoveType 1 selects the branch for a dropped ActionRectangle. MoveTarget
                    // is read through as, and its InkCanvas.Left and Top at this moment are the
                    // position every arrow below is fitted to.
                    ActionRectangle moveRect = MoveTarget as ActionRectangle;
                    // Item_be_Connected is the moved rectangle's flag for an incoming arrow; only
                    // then is the arrow from its upstream block removed and rebuilt. The outgoing
                    // arrow is handled separately further down, so a block with only one link
                    // redraws only that one.
                    if (moveRect.Item_be_Connected)
                    {
                        // The six points are created with new StylusPoint() because some branches
                        // set X and Y one property at a time. C# rejects a property setter on a
                        // struct local that has not been assigned. cursor1start and cursor2start
                        // receive the arrow tip in every branch before they are added.
                        StylusPoint startpoint = new StylusPoint();
                        StylusPoint endpoint = new StylusPoint();
                        StylusPoint cursor1start = new StylusPoint();
                        StylusPoint cursor1end = new StylusPoint();
                        StylusPoint cursor2start = new StylusPoint();
                        StylusPoint cursor2end = new StylusPoint();

                        //
                        // 移除原来连线
                        //
                        this.WorkSpace.Strokes.Remove(this._Item_Connected_From.ConnectorStroke);
                        // The old incoming arrow, found through
                        // _Item_Connected_From.ConnectorStroke on the line above, is already off
                        // the canvas. The stroke in Last_Up_Stroke is removed here too, so nothing
                        // drawn earlier for this link stays beside the new arrow.
                        if (Last_Up_Stroke != null)
                        {
                            WorkSpace.Strokes.Remove(Last_Up_Stroke);
                        }

                        //
                        // 箭头
                        //

                        // 动作矩形类型为1，父为动作矩形
                        if (this._Item_Connected_From.ConnectionType == Connector.linkType.to_child_item_direct)
                        {
                            // ConnectionType 1 links two ActionRectangles, so the upstream block,
                            // Parent, is read as an ActionRectangle. Across this handler the
                            // values mean: 1 rectangle to rectangle, 2 rectangle to loop, 3 loop
                            // to loop, and 4 loop to rectangle, named from the upstream block to
                            // the downstream one.
                            ActionRectangle pare = _Item_Connected_From.Parent as ActionRectangle;

                            // A rectangle's center is half of _Item_Width right of InkCanvas.Left
                            // and half of _Beat_Height below InkCanvas.Top. With _Item_Width 80
                            // and _Beat_Height 40, a parent with its corner at (100, 100) has its
                            // center at (140, 120). A moved rectangle at (400, 200) has its center
                            // at (440, 220).
                            Point pare_origin = new Point(InkCanvas.GetLeft(pare) + _Item_Width / 2, InkCanvas.GetTop(pare) + _Beat_Height / 2);
                            Point this_origin = new Point(InkCanvas.GetLeft(moveRect) + _Item_Width / 2, InkCanvas.GetTop(moveRect) + _Beat_Height / 2);
                            // The larger center difference picks the arrow's main direction, which
                            // is horizontal only when |dx| is strictly greater than |dy|. For
                            // centers (140, 120) and (440, 220), dx is 300 and dy is 100, so the
                            // shaft runs sideways. Equal differences, including two centers that
                            // coincide, go to the vertical branch.
                            if (Math.Abs(pare_origin.X - this_origin.X) > Math.Abs(pare_origin.Y - this_origin.Y))
                            {
                                // The parent is left of the moved rectangle, so the arrow leaves
                                // the parent's right side and runs right. The X values cannot be
                                // equal here, since this branch needs |dx| greater than |dy|, and
                                // |dy| is never negative.
                                if (pare_origin.X < this_origin.X)
                                {
                                    // startpoint is the midpoint of the parent's right edge.
                                    // endpoint is the corner on the parent's center row, directly
                                    // above or below the moved rectangle's center. In the example
                                    // these are (180, 120) and (440, 120).
                                    startpoint = new StylusPoint(pare_origin.X + _Item_Width / 2, pare_origin.Y);
                                    endpoint = new StylusPoint(this_origin.X, startpoint.Y);
                                    // StylusPoint is a struct, so initend is an independent copy
                                    // of the corner. It is added right after endpoint, which puts
                                    // the corner into the stroke twice. The straight case below
                                    // does not use it.
                                    StylusPoint initend = endpoint;

                                    // All points of one arrow, shaft and head, go into one
                                    // collection. The whole link therefore becomes one Stroke that
                                    // a single Remove call takes off the canvas.
                                    StylusPointCollection connector = new StylusPointCollection();

                                    // The shaft bends only when the centers differ vertically by
                                    // more than half of (_Note_Stick_Height minus
                                    // _Note_Stick_With). It then turns at the corner and enters
                                    // the rectangle from above or below. At or under that offset
                                    // the arrow is one horizontal line that meets the rectangle's
                                    // side.
                                    if (Math.Abs(pare_origin.Y - this_origin.Y) > ((_Note_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        // Canvas Y grows downward, so a larger Y means the moved
                                        // rectangle sits lower and the vertical leg runs down into
                                        // its top edge.
                                        if (this_origin.Y > pare_origin.Y)
                                        {
                                            // this_origin moves from the center to the top edge,
                                            // which becomes the arrow tip. In the example, 220
                                            // minus 20 puts the tip at (440, 200), and the
                                            // vertical leg runs from (440, 120) to (440, 200).
                                            this_origin.Y -= _Beat_Height / 2;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            // The stroke is one polyline, so the point order is
                                            // the route the pen takes: parent edge, corner, corner
                                            // again, tip, then the head points added below.
                                            connector.Add(startpoint);
                                            connector.Add(endpoint);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            // Both barbs start at the tip. The head is traced as
                                            // tip, first barb end, back to the tip, then second
                                            // barb end, so the pen retraces the first barb to
                                            // reach the second without breaking the stroke.
                                            cursor1start = middlepoint;
                                            cursor2start = middlepoint;
                                            // The barb ends sit _Bottom_Length above the tip and
                                            // _Cursor_Up_Down_H_Bias to either side, so the head
                                            // opens upward and points down into the rectangle.
                                            // With tip (440, 200) they are (440 - bias, 200 -
                                            // _Bottom_Length) and (440 + bias, 200 -
                                            // _Bottom_Length).
                                            cursor1end.Y = this_origin.Y - _Bottom_Length;
                                            cursor1end.X = this_origin.X - _Cursor_Up_Down_H_Bias;
                                            cursor2end.Y = this_origin.Y - _Bottom_Length;
                                            cursor2end.X = this_origin.X + _Cursor_Up_Down_H_Bias;


                                            // These four points bring the bent arrow to eight
                                            // points: four for the shaft (start, corner, corner
                                            // copy, tip) and four for the head.
                                            connector.Add(cursor1start);
                                            connector.Add(cursor1end);
                                            connector.Add(cursor2start);
                                            connector.Add(cursor2end);
                                        }
                                        else
                                        {
                                            // The moved rectangle is higher than the parent. The
                                            // tip goes to its bottom edge, half of _Beat_Height
                                            // below its center, and the vertical leg climbs from
                                            // the corner to meet it.
                                            this_origin.Y += _Beat_Height / 2;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            // In this branch the barb ends sit _Cursor_Up +
                                            // _Cursor_Down below the tip and
                                            // _Cursor_Up_Down_H_Bias to either side. The head
                                            // opens downward and points up into the rectangle's
                                            // bottom edge.
                                            cursor1end.Y = this_origin.Y + _Cursor_Up + _Cursor_Down;
                                            cursor1end.X = this_origin.X - _Cursor_Up_Down_H_Bias;
                                            cursor2end.Y = this_origin.Y + _Cursor_Up + _Cursor_Down;
                                            cursor2end.X = this_origin.X + _Cursor_Up_Down_H_Bias;

                                            connector.Add(startpoint);
                                            connector.Add(endpoint);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            // The cursor starts are filled after the shaft points
                                            // have been added. They are read only when the head is
                                            // added just after, so this order has no effect on the
                                            // result.
                                            cursor1start = middlepoint;
                                            cursor2start = middlepoint;

                                            connector.Add(cursor1start);
                                            connector.Add(cursor1end);
                                            connector.Add(cursor2start);
                                            connector.Add(cursor2end);
                                        }
                                    }

                                    else
                                    {
                                        // Straight case: the vertical offset is within the
                                        // threshold, so there is no vertical leg. this_origin
                                        // moves to the rectangle's left edge and endpoint is
                                        // rebuilt there, still on the parent's center row. The
                                        // shaft can therefore meet the side off-center by up to
                                        // the threshold.
                                        this_origin.X -= _Item_Width / 2;
                                        endpoint = new StylusPoint(this_origin.X, startpoint.Y);
                                        // The tip is endpoint itself, which gives a six-point
                                        // stroke: start, tip, and the four head points.
                                        cursor1start = endpoint;
                                        cursor2start = endpoint;
                                        // The barb ends sit _Cursor_Up_Down_W_Bias left of the tip
                                        // and _Cursor_Up_Down_H_Bias above and below it, so the
                                        // head points right. With the left edge at 400 and the row
                                        // at 120, they are (400 - W, 120 - H) and (400 - W, 120 +
                                        // H), where W and H are the two bias values.
                                        cursor1end.Y = endpoint.Y - _Cursor_Up_Down_H_Bias;
                                        cursor1end.X = endpoint.X - _Cursor_Up_Down_W_Bias;
                                        cursor2end.Y = endpoint.Y + _Cursor_Up_Down_H_Bias;
                                        cursor2end.X = endpoint.X - _Cursor_Up_Down_W_Bias;

                                        connector.Add(startpoint);
                                        connector.Add(endpoint);
                                        connector.Add(cursor1start);
                                        connector.Add(cursor1end);
                                        connector.Add(cursor2start);
                                        connector.Add(cursor2end);
                                    }

                                    // The new Stroke replaces the one on moveRect._connect_from,
                                    // the moved rectangle's incoming link object. A Stroke cannot
                                    // be built from an empty collection; every branch adds at
                                    // least six points before this line.
                                    moveRect._connect_from.ConnectorStroke = new Stroke(connector);
                                    // A 4 by 4 pen in Colors.Aqua with IsHighlighter off draws an
                                    // opaque arrow. Every arrow in this handler sets these four
                                    // values in its own branch, so a style change has to be made
                                    // in each branch to keep the arrows alike.
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    // The arrow is added to the canvas and recorded in
                                    // Last_Up_Stroke. The lines after the ConnectionType branches
                                    // copy it onto _Item_Connected_From.
                                    this.WorkSpace.Strokes.Add(moveRect._connect_from.ConnectorStroke);
                                    this.Last_Up_Stroke = moveRect._connect_from.ConnectorStroke;

                                    // The parent's outgoing link now refers to the same object as
                                    // the moved rectangle's incoming link, so both ends see the
                                    // new stroke.
                                    pare._connect_to = moveRect._connect_from;
                                }
                                else
                                {
                                    // The parent is right of the moved rectangle, so the arrow
                                    // leaves the middle of the parent's left edge and runs left.
                                    // For a parent center (440, 120), a moved center (140, 200)
                                    // and _Item_Width 80, startpoint is (400, 120) and endpoint is
                                    // (140, 120).
                                    startpoint = new StylusPoint(pare_origin.X - _Item_Width / 2, pare_origin.Y);
                                    endpoint = new StylusPoint(this_origin.X, startpoint.Y);

                                    StylusPointCollection connector = new StylusPointCollection();

                                    // This is the same vertical bend test as on the right-going
                                    // side. Here initend is declared inside each bent case, with
                                    // the same corner value.
                                    if (Math.Abs(pare_origin.Y - this_origin.Y) > ((_Note_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (this_origin.Y > pare_origin.Y)
                                        {
                                            // The moved rectangle is lower, so the tip is its top
                                            // edge. For a center at (140, 200) with _Beat_Height
                                            // 40 the tip is (140, 180), reached by a leg down from
                                            // (140, 120).
                                            this_origin.Y -= _Beat_Height / 2;
                                            StylusPoint initend = endpoint;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            cursor1start = middlepoint;
                                            cursor2start = middlepoint;
                                            // The barb ends are computed from middlepoint, which
                                            // equals the shifted this_origin. They sit
                                            // _Bottom_Length above it, so the head points down.
                                            cursor1end.Y = middlepoint.Y - _Bottom_Length;
                                            cursor1end.X = middlepoint.X - _Cursor_Up_Down_H_Bias;
                                            cursor2end.Y = middlepoint.Y - _Bottom_Length;
                                            cursor2end.X = middlepoint.X + _Cursor_Up_Down_H_Bias;

                                            connector.Add(startpoint);
                                            connector.Add(endpoint);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(cursor1start);
                                            connector.Add(cursor1end);
                                            connector.Add(cursor2start);
                                            connector.Add(cursor2end);
                                        }
                                        else
                                        {
                                            // The moved rectangle is higher, so the tip is its
                                            // bottom edge and the vertical leg rises from the
                                            // corner to meet it.
                                            this_origin.Y += _Beat_Height / 2;
                                            StylusPoint initend = endpoint;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            cursor1start = middlepoint;
                                            cursor2start = middlepoint;
                                            // In this branch the barb ends sit _Bottom_Length
                                            // below the tip, so the head opens downward and points
                                            // up into the rectangle.
                                            cursor1end.Y = middlepoint.Y + _Bottom_Length;
                                            cursor1end.X = middlepoint.X - _Cursor_Up_Down_H_Bias;
                                            cursor2end.Y = middlepoint.Y + _Bottom_Length;
                                            cursor2end.X = middlepoint.X + _Cursor_Up_Down_H_Bias;

                                            connector.Add(startpoint);
                                            connector.Add(endpoint);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);


                                            connector.Add(cursor1start);
                                            connector.Add(cursor1end);
                                            connector.Add(cursor2start);
                                            connector.Add(cursor2end);
                                        }
                                    }

                                    else
                                    {
                                        // Straight left-going case: the tip moves to the
                                        // rectangle's right edge, half of _Item_Width right of its
                                        // center. For a center at (140, 130) and a parent row of
                                        // 120, the tip is (180, 120).
                                        this_origin.X += _Item_Width / 2;
                                        endpoint = new StylusPoint(this_origin.X, startpoint.Y);
                                        cursor1start = endpoint;
                                        cursor2start = endpoint;
                                        cursor1end.Y = endpoint.Y - _Cursor_Up_Down_H_Bias;
                                        // The barb ends sit _Cursor_Up_Down_W_Bias right of the
                                        // tip, so the head opens rightward and points left into
                                        // the rectangle's right edge.
                                        cursor1end.X = endpoint.X + _Cursor_Up_Down_W_Bias;
                                        cursor2end.Y = endpoint.Y + _Cursor_Up_Down_H_Bias;
                                        cursor2end.X = endpoint.X + _Cursor_Up_Down_W_Bias;

                                        connector.Add(startpoint);
                                        connector.Add(endpoint);
                                        connector.Add(cursor1start);
                                        connector.Add(cursor1end);
                                        connector.Add(cursor2start);
                                        connector.Add(cursor2end);
                                    }

                                    // The left-going arrow is stored, styled and recorded exactly
                                    // like the right-going one. Later code that reads
                                    // Last_Up_Stroke does not depend on which side the shaft left
                                    // from.
                                    moveRect._connect_from.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_from.ConnectorStroke);
                                    this.Last_Up_Stroke = moveRect._connect_from.ConnectorStroke;

                                    pare._connect_to = moveRect._connect_from;
                                }
                            }
                            else
                            {

                                // Vertical main direction: |dy| is at least |dx|. When the
                                // parent's center is lower than the moved rectangle's, the arrow
                                // leaves the parent's top edge and runs up.
                                if ((pare_origin.Y) > (this_origin.Y))
                                {
                                    // startpoint is the parent's top-edge midpoint. endpoint is
                                    // the corner on the parent's center column at the moved
                                    // rectangle's center row. For a parent center (140, 320), a
                                    // moved center (300, 120) and _Beat_Height 40, these are (140,
                                    // 300) and (140, 120).
                                    startpoint = new StylusPoint(pare_origin.X, pare_origin.Y - _Beat_Height / 2);
                                    endpoint = new StylusPoint(startpoint.X, this_origin.Y);

                                    StylusPointCollection connector = new StylusPointCollection();

                                    // The bend test now measures the horizontal offset, 160 in the
                                    // example. Beyond half of (_Note_Stick_Height minus
                                    // _Note_Stick_With), the shaft turns at the corner and enters
                                    // the rectangle from the side.
                                    if (Math.Abs(pare_origin.X - this_origin.X) > ((_Note_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        // The moved rectangle is to the right, so a horizontal leg
                                        // runs right from the corner to its left edge.
                                        if (this_origin.X > pare_origin.X)
                                        {
                                            // this_origin moves half of _Item_Width left of the
                                            // center. With center (300, 120) and _Item_Width 80,
                                            // the tip is (260, 120), on the same row as the
                                            // corner.
                                            this_origin.X -= _Item_Width / 2;

                                            StylusPoint initend = endpoint;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);

                                            cursor1start = middlepoint;
                                            cursor2start = middlepoint;

                                            // The barb ends sit _Cursor_Up_Down_W_Bias left of the
                                            // tip and _Cursor_Up_Down_H_Bias above and below it.
                                            // The head points right, into the rectangle's left
                                            // edge.
                                            cursor1end.Y = this_origin.Y - _Cursor_Up_Down_H_Bias;
                                            cursor1end.X = this_origin.X - _Cursor_Up_Down_W_Bias;
                                            cursor2end.Y = this_origin.Y + _Cursor_Up_Down_H_Bias;
                                            cursor2end.X = this_origin.X - _Cursor_Up_Down_W_Bias;

                                            // Eight points as before: parent top edge, corner,
                                            // corner copy, the tip on the rectangle's side, then
                                            // the head.
                                            connector.Add(startpoint);
                                            connector.Add(endpoint);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);
                                            connector.Add(cursor1start);
                                            connector.Add(cursor1end);
                                            connector.Add(cursor2start);
                                            connector.Add(cursor2end);
                                        }
                                        else
                                        {
                                            // The moved rectangle is to the left, so the tip is
                                            // its right edge. The barbs are mirrored to the right
                                            // of the tip, so the head points left.
                                            this_origin.X += _Item_Width / 2;
                                            StylusPoint initend = endpoint;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            cursor1start = middlepoint;
                                            cursor2start = middlepoint;
                                            cursor1end.Y = this_origin.Y - _Cursor_Up_Down_H_Bias;
                                            cursor1end.X = this_origin.X + _Cursor_Up_Down_W_Bias;
                                            cursor2end.Y = this_origin.Y + _Cursor_Up_Down_H_Bias;
                                            cursor2end.X = this_origin.X + _Cursor_Up_Down_W_Bias;

                                            connector.Add(startpoint);
                                            connector.Add(endpoint);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(cursor1start);
                                            connector.Add(cursor1end);
                                            connector.Add(cursor2start);
                                            connector.Add(cursor2end);
                                        }
                                    }

                                    else
                                    {
                                        // Straight upward case: the horizontal offset is within
                                        // the threshold, so the shaft stays on the parent's center
                                        // column. this_origin moves down half of _Beat_Height, and
                                        // the tip is the rectangle's bottom edge on that column.
                                        this_origin.Y += _Beat_Height / 2;
                                        endpoint = new StylusPoint(startpoint.X, this_origin.Y);
                                        cursor1start = endpoint;
                                        cursor2start = endpoint;
                                        // The barb ends sit _Cursor_Up + _Cursor_Down below the
                                        // tip and _Cursor_Up_Down_H_Bias to either side, so the
                                        // head points up. In vertical arrows the H bias is the
                                        // sideways spread of the barbs; in the horizontal straight
                                        // case it is their vertical spread.
                                        cursor1end.Y = endpoint.Y + _Cursor_Up + _Cursor_Down;
                                        cursor1end.X = endpoint.X + _Cursor_Up_Down_H_Bias;
                                        cursor2end.Y = endpoint.Y + _Cursor_Up + _Cursor_Down;
                                        cursor2end.X = endpoint.X - _Cursor_Up_Down_H_Bias;

                                        connector.Add(startpoint);
                                        connector.Add(endpoint);
                                        connector.Add(cursor1start);
                                        connector.Add(cursor1end);
                                        connector.Add(cursor2start);
                                        connector.Add(cursor2end);
                                    }

                                    // Storage and styling match the horizontal branches; only the
                                    // point list differs.
                                    moveRect._connect_from.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_from.ConnectorStroke);
                                    this.Last_Up_Stroke = moveRect._connect_from.ConnectorStroke;

                                    pare._connect_to = moveRect._connect_from;
                                }
                                else
                                {
                                    // The parent is above or level with the moved rectangle, since
                                    // this is the else of a strict comparison. The arrow leaves
                                    // the middle of the parent's bottom edge and runs down. When
                                    // both centers coincide, this branch runs with zero offsets,
                                    // and the straight case aims at the rectangle's top edge,
                                    // which is then the parent's own top edge.
                                    startpoint = new StylusPoint(pare_origin.X, pare_origin.Y + _Beat_Height / 2);
                                    endpoint = new StylusPoint(startpoint.X, this_origin.Y);
                                    StylusPoint initend = endpoint;
                                    
                                    StylusPointCollection connector = new StylusPointCollection();

                                    // This is the same horizontal bend test as for the upward
                                    // arrow. initend was taken before the test and is used only by
                                    // the two bent arrows.
                                    if (Math.Abs(pare_origin.X - this_origin.X) > ((_Note_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (this_origin.X > pare_origin.X)
                                        {
                                            // The moved rectangle is to the right. A horizontal
                                            // leg from the corner ends at its left edge, half of
                                            // _Item_Width left of its center.
                                            this_origin.X -= _Item_Width / 2;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            cursor1start = middlepoint;
                                            cursor2start = middlepoint;
                                            // The head points right: the barb ends sit
                                            // _Cursor_Up_Down_W_Bias left of the tip and
                                            // _Cursor_Up_Down_H_Bias above and below.
                                            cursor1end.Y = this_origin.Y - _Cursor_Up_Down_H_Bias;
                                            cursor1end.X = this_origin.X - _Cursor_Up_Down_W_Bias;
                                            cursor2end.Y = this_origin.Y + _Cursor_Up_Down_H_Bias;
                                            cursor2end.X = this_origin.X - _Cursor_Up_Down_W_Bias;

                                            connector.Add(startpoint);
                                            connector.Add(endpoint);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(cursor1start);
                                            connector.Add(cursor1end);

                                            connector.Add(cursor2start);
                                            connector.Add(cursor2end);
                                        }
                                        else
                                        {
                                            // The moved rectangle is to the left, so the tip is
                                            // its right edge and the barbs are mirrored to the
                                            // tip's right, giving a head that points left.
                                            this_origin.X += _Item_Width / 2;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            cursor1start = middlepoint;
                                            cursor2start = middlepoint;
                                            cursor1end.Y = this_origin.Y - _Cursor_Up_Down_H_Bias;
                                            cursor1end.X = this_origin.X + _Cursor_Up_Down_W_Bias;
                                            cursor2end.Y = this_origin.Y + _Cursor_Up_Down_H_Bias;
                                            cursor2end.X = this_origin.X + _Cursor_Up_Down_W_Bias;

                                            connector.Add(startpoint);
                                            connector.Add(endpoint);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(cursor1start);
                                            connector.Add(cursor1end);

                                            connector.Add(cursor2start);
                                            connector.Add(cursor2end);
                                        }
                                    }

                                    else
                                    {
                                        // Straight downward case: this_origin moves up half of
                                        // _Beat_Height, so the tip is the rectangle's top edge on
                                        // the parent's center column.
                                        this_origin.Y -= _Beat_Height / 2;
                                        endpoint = new StylusPoint(startpoint.X, this_origin.Y);
                                        cursor1start = endpoint;
                                        cursor2start = endpoint;
                                        // The barb ends sit _Cursor_Up + _Cursor_Down above the
                                        // tip and _Cursor_Up_Down_H_Bias to either side, so the
                                        // head points down into the rectangle.
                                        cursor1end.Y = endpoint.Y - _Cursor_Up - _Cursor_Down;
                                        cursor1end.X = endpoint.X + _Cursor_Up_Down_H_Bias;
                                        cursor2end.Y = endpoint.Y - _Cursor_Up - _Cursor_Down;
                                        cursor2end.X = endpoint.X - _Cursor_Up_Down_H_Bias;

                                        connector.Add(startpoint);
                                        connector.Add(endpoint);
                                        connector.Add(cursor1start);
                                        connector.Add(cursor1end);
                                        connector.Add(cursor2start);
                                        connector.Add(cursor2end);
                                    }

                                    moveRect._connect_from.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_from.ConnectorStroke);
                                    this.Last_Up_Stroke = moveRect._connect_from.ConnectorStroke;

                                    // In all four directions from a rectangle parent, the parent's
                                    // _connect_to ends as the moved rectangle's incoming link
                                    // object.
                                    pare._connect_to = moveRect._connect_from;
                                }
                            }
                        }
                            // 动作矩形类型为4，父为无限循环
                        else if (this._Item_Connected_From.ConnectionType == Connector.linkType.from_LoopEndItem_direct)
                        {
                            // ConnectionType 4 means the upstream block is a LoopItemVerLabView.
                            // The loop's geometry is used on the parent side, and the moved
                            // rectangle keeps the rectangle box.
                            LoopItemVerLabView pare = _Item_Connected_From.Parent as LoopItemVerLabView;

                            // A loop is treated as a box whose center is 120 right and 100 down
                            // from its InkCanvas corner, with its edges 120 and 100 from that
                            // center. A loop at (50, 40) has its center at (170, 140), its left
                            // and right edges at 50 and 290, and its top and bottom edges at 40
                            // and 240.
                            Point pare_origin = new Point(InkCanvas.GetLeft(pare) + 120, InkCanvas.GetTop(pare) + 100);
                            Point this_origin = new Point(InkCanvas.GetLeft(moveRect) + _Item_Width / 2, InkCanvas.GetTop(moveRect) + _Beat_Height / 2);
                            // With the loop center at (170, 140) and a moved rectangle centered at
                            // (540, 220), dx is 370 and dy is 80, so the arrow runs right from the
                            // loop.
                            if (Math.Abs(pare_origin.X - this_origin.X) > Math.Abs(pare_origin.Y - this_origin.Y))
                            {
                                if (pare_origin.X < this_origin.X)
                                {
                                    // startpoint is the loop's right-edge midpoint, 120 right of
                                    // its center: (290, 140) in the example, with the corner at
                                    // (540, 140).
                                    startpoint = new StylusPoint(pare_origin.X + 120, pare_origin.Y);
                                    StylusPointCollection connector = new StylusPointCollection();
                                    endpoint = new StylusPoint(this_origin.X, startpoint.Y);
                                    StylusPoint initend = endpoint;

                                    // With a loop parent the bend threshold is half of
                                    // (_Loop_Stick_Height minus _Note_Stick_With). The same offset
                                    // may therefore bend an arrow here but not between two
                                    // rectangles, or the reverse.
                                    if (Math.Abs(pare_origin.Y - this_origin.Y) > ((_Loop_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (this_origin.Y > pare_origin.Y)
                                        {
                                            // The moved rectangle is below the loop, so the tip is
                                            // its top edge. With the rectangle's top at 200 and
                                            // _Beat_Height 40, its center row is 220, the tip is
                                            // (540, 200), and the leg runs down from (540, 140).
                                            this_origin.Y -= _Beat_Height / 2;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            connector.Add(startpoint);
                                            connector.Add(endpoint);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            cursor1start = middlepoint;
                                            cursor2start = middlepoint;
                                            // The head opens upward: the barb ends sit
                                            // _Bottom_Length above the tip and
                                            // _Cursor_Up_Down_H_Bias to either side.
                                            cursor1end.Y = this_origin.Y - _Bottom_Length;
                                            cursor1end.X = this_origin.X - _Cursor_Up_Down_H_Bias;
                                            cursor2end.Y = this_origin.Y - _Bottom_Length;
                                            cursor2end.X = this_origin.X + _Cursor_Up_Down_H_Bias;


                                            connector.Add(cursor1start);
                                            connector.Add(cursor1end);
                                            connector.Add(cursor2start);
                                            connector.Add(cursor2end);
                                        }
                                        else
                                        {
                                            // The moved rectangle is above the loop, so the tip is
                                            // its bottom edge. The barb ends lie _Cursor_Up +
                                            // _Cursor_Down below the tip, so the head points up.
                                            this_origin.Y += _Beat_Height / 2;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            cursor1end.Y = this_origin.Y + _Cursor_Up + _Cursor_Down;
                                            cursor1end.X = this_origin.X - _Cursor_Up_Down_H_Bias;
                                            cursor2end.Y = this_origin.Y + _Cursor_Up + _Cursor_Down;
                                            cursor2end.X = this_origin.X + _Cursor_Up_Down_H_Bias;

                                            connector.Add(startpoint);
                                            connector.Add(endpoint);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            cursor1start = middlepoint;
                                            cursor2start = middlepoint;

                                            connector.Add(cursor1start);
                                            connector.Add(cursor1end);
                                            connector.Add(cursor2start);
                                            connector.Add(cursor2end);
                                        }
                                    }

                                    else
                                    {
                                        // Straight case: the loop threshold found no need for a
                                        // vertical leg, so the tip is the rectangle's left edge on
                                        // the loop's center row.
                                        this_origin.X -= _Item_Width / 2;
                                        endpoint = new StylusPoint(this_origin.X, startpoint.Y);
                                        cursor1start = endpoint;
                                        cursor2start = endpoint;
                                        cursor1end.Y = endpoint.Y - _Cursor_Up_Down_H_Bias;
                                        cursor1end.X = endpoint.X - _Cursor_Up_Down_W_Bias;
                                        cursor2end.Y = endpoint.Y + _Cursor_Up_Down_H_Bias;
                                        cursor2end.X = endpoint.X - _Cursor_Up_Down_W_Bias;

                                        connector.Add(startpoint);
                                        connector.Add(endpoint);
                                        connector.Add(cursor1start);
                                        connector.Add(cursor1end);
                                        connector.Add(cursor2start);
                                        connector.Add(cursor2end);
                                    }

                                    // The arrow from a loop is stored on the moved rectangle's
                                    // incoming link in the same way as an arrow from a rectangle.
                                    moveRect._connect_from.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_from.ConnectorStroke);
                                    this.Last_Up_Stroke = moveRect._connect_from.ConnectorStroke;

                                    // The loop's _connect_to is set to that same link object.
                                    pare._connect_to = moveRect._connect_from;
                                }
                                else
                                {
                                    // The loop is right of the moved rectangle, so the arrow
                                    // leaves the loop's left edge, 120 left of its center, and
                                    // runs left.
                                    startpoint = new StylusPoint(pare_origin.X - 120, pare_origin.Y);
                                    endpoint = new StylusPoint(this_origin.X, startpoint.Y);

                                    StylusPointCollection connector = new StylusPointCollection();

                                    // The bend is again judged against the loop threshold.
                                    if (Math.Abs(pare_origin.Y - this_origin.Y) > ((_Loop_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (this_origin.Y > pare_origin.Y)
                                        {
                                            // The moved rectangle is below, so the tip is its top
                                            // edge and the barbs sit _Bottom_Length above the tip.
                                            this_origin.Y -= _Beat_Height / 2;
                                            StylusPoint initend = endpoint;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            cursor1start = middlepoint;
                                            cursor2start = middlepoint;
                                            cursor1end.Y = middlepoint.Y - _Bottom_Length;
                                            cursor1end.X = middlepoint.X - _Cursor_Up_Down_H_Bias;
                                            cursor2end.Y = middlepoint.Y - _Bottom_Length;
                                            cursor2end.X = middlepoint.X + _Cursor_Up_Down_H_Bias;

                                            connector.Add(startpoint);
                                            connector.Add(endpoint);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(cursor1start);
                                            connector.Add(cursor1end);
                                            connector.Add(cursor2start);
                                            connector.Add(cursor2end);
                                        }
                                        else
                                        {
                                            // The moved rectangle is above, so the tip is its
                                            // bottom edge and the barbs sit _Bottom_Length below,
                                            // giving a head that points up.
                                            this_origin.Y += _Beat_Height / 2;
                                            StylusPoint initend = endpoint;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            cursor1start = middlepoint;
                                            cursor2start = middlepoint;
                                            cursor1end.Y = middlepoint.Y + _Bottom_Length;
                                            cursor1end.X = middlepoint.X - _Cursor_Up_Down_H_Bias;
                                            cursor2end.Y = middlepoint.Y + _Bottom_Length;
                                            cursor2end.X = middlepoint.X + _Cursor_Up_Down_H_Bias;

                                            connector.Add(startpoint);
                                            connector.Add(endpoint);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);


                                            connector.Add(cursor1start);
                                            connector.Add(cursor1end);
                                            connector.Add(cursor2start);
                                            connector.Add(cursor2end);
                                        }
                                    }

                                    else
                                    {
                                        // Straight left-going case: the tip is the rectangle's
                                        // right edge on the loop's center row, and the barbs lie
                                        // right of the tip.
                                        this_origin.X += _Item_Width / 2;
                                        endpoint = new StylusPoint(this_origin.X, startpoint.Y);
                                        cursor1start = endpoint;
                                        cursor2start = endpoint;

                                        cursor1end.Y = endpoint.Y - _Cursor_Up_Down_H_Bias;
                                        cursor1end.X = endpoint.X + _Cursor_Up_Down_W_Bias;
                                        cursor2end.Y = endpoint.Y + _Cursor_Up_Down_H_Bias;
                                        cursor2end.X = endpoint.X + _Cursor_Up_Down_W_Bias;

                                        connector.Add(startpoint);
                                        connector.Add(endpoint);
                                        connector.Add(cursor1start);
                                        connector.Add(cursor1end);
                                        connector.Add(cursor2start);
                                        connector.Add(cursor2end);
                                    }

                                    moveRect._connect_from.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_from.ConnectorStroke);
                                    this.Last_Up_Stroke = moveRect._connect_from.ConnectorStroke;

                                    pare._connect_to = moveRect._connect_from;
                                }
                            }
                            else
                            {

                                // Vertical direction with a loop parent: when the loop's center is
                                // lower, the arrow leaves the loop's top edge, 100 above its
                                // center.
                                if ((pare_origin.Y) > (this_origin.Y))
                                {
                                    // For a loop centered at (170, 340), startpoint is (170, 240).
                                    // endpoint is the corner on that column at the moved
                                    // rectangle's center row.
                                    startpoint = new StylusPoint(pare_origin.X, pare_origin.Y - 100);
                                    endpoint = new StylusPoint(startpoint.X, this_origin.Y);

                                    StylusPointCollection connector = new StylusPointCollection();

                                    // The horizontal bend test uses the loop threshold.
                                    if (Math.Abs(pare_origin.X - this_origin.X) > ((_Loop_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (this_origin.X > pare_origin.X)
                                        {
                                            // The moved rectangle is to the right, so the tip is
                                            // its left edge and the barb ends sit
                                            // _Cursor_Up_Down_W_Bias further left, above and
                                            // below.
                                            this_origin.X -= _Item_Width / 2;

                                            StylusPoint initend = endpoint;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);

                                            cursor1start = middlepoint;
                                            cursor2start = middlepoint;

                                            cursor1end.Y = this_origin.Y - _Cursor_Up_Down_H_Bias;
                                            cursor1end.X = this_origin.X - _Cursor_Up_Down_W_Bias;
                                            cursor2end.Y = this_origin.Y + _Cursor_Up_Down_H_Bias;
                                            cursor2end.X = this_origin.X - _Cursor_Up_Down_W_Bias;

                                            connector.Add(startpoint);
                                            connector.Add(endpoint);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);
                                            connector.Add(cursor1start);
                                            connector.Add(cursor1end);
                                            connector.Add(cursor2start);
                                            connector.Add(cursor2end);
                                        }
                                        else
                                        {
                                            // The moved rectangle is to the left, so the tip is
                                            // its right edge and the head is mirrored to point
                                            // left.
                                            this_origin.X += _Item_Width / 2;
                                            StylusPoint initend = endpoint;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            cursor1start = middlepoint;
                                            cursor2start = middlepoint;
                                            cursor1end.Y = this_origin.Y - _Cursor_Up_Down_H_Bias;
                                            cursor1end.X = this_origin.X + _Cursor_Up_Down_W_Bias;
                                            cursor2end.Y = this_origin.Y + _Cursor_Up_Down_H_Bias;
                                            cursor2end.X = this_origin.X + _Cursor_Up_Down_W_Bias;

                                            connector.Add(startpoint);
                                            connector.Add(endpoint);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(cursor1start);
                                            connector.Add(cursor1end);
                                            connector.Add(cursor2start);
                                            connector.Add(cursor2end);
                                        }
                                    }

                                    else
                                    {
                                        // Straight upward case: the tip is the rectangle's bottom
                                        // edge on the loop's center column, with the barb ends
                                        // _Cursor_Up + _Cursor_Down below it.
                                        this_origin.Y += _Beat_Height / 2;
                                        endpoint = new StylusPoint(startpoint.X, this_origin.Y);
                                        cursor1start = endpoint;
                                        cursor2start = endpoint;
                                        cursor1end.Y = endpoint.Y + _Cursor_Up + _Cursor_Down;
                                        cursor1end.X = endpoint.X + _Cursor_Up_Down_H_Bias;
                                        cursor2end.Y = endpoint.Y + _Cursor_Up + _Cursor_Down;
                                        cursor2end.X = endpoint.X - _Cursor_Up_Down_H_Bias;

                                        connector.Add(startpoint);
                                        connector.Add(endpoint);
                                        connector.Add(cursor1start);
                                        connector.Add(cursor1end);
                                        connector.Add(cursor2start);
                                        connector.Add(cursor2end);
                                    }

                                    moveRect._connect_from.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_from.ConnectorStroke);
                                    this.Last_Up_Stroke = moveRect._connect_from.ConnectorStroke;

                                    pare._connect_to = moveRect._connect_from;
                                }
                                else
                                {
                                    // The loop is above or level with the moved rectangle, so the
                                    // arrow leaves the loop's bottom edge, 100 below its center,
                                    // and runs down.
                                    startpoint = new StylusPoint(pare_origin.X, pare_origin.Y + 100);
                                    endpoint = new StylusPoint(startpoint.X, this_origin.Y);
                                    StylusPointCollection connector = new StylusPointCollection();
                                    StylusPoint initend = endpoint;

                                    // This downward case compares the horizontal offset with half
                                    // of (_Loop_Stick_Height minus _Note_Stick_With), the loop
                                    // threshold used by the other three loop-parent directions.
                                    if (Math.Abs(pare_origin.X - this_origin.X) > ((_Loop_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (this_origin.X > pare_origin.X)
                                        {
                                            // The moved rectangle is to the right, so the tip is
                                            // its left edge, half of _Item_Width left of its
                                            // center.
                                            this_origin.X -= _Item_Width / 2;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            cursor1start = middlepoint;
                                            cursor2start = middlepoint;
                                            cursor1end.Y = this_origin.Y - _Cursor_Up_Down_H_Bias;
                                            cursor1end.X = this_origin.X - _Cursor_Up_Down_W_Bias;
                                            cursor2end.Y = this_origin.Y + _Cursor_Up_Down_H_Bias;
                                            cursor2end.X = this_origin.X - _Cursor_Up_Down_W_Bias;

                                            connector.Add(startpoint);
                                            connector.Add(endpoint);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(cursor1start);
                                            connector.Add(cursor1end);

                                            connector.Add(cursor2start);
                                            connector.Add(cursor2end);
                                        }
                                        else
                                        {
                                            // The moved rectangle is to the left, so the tip is
                                            // its right edge.
                                            this_origin.X += _Item_Width / 2;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            cursor1start = middlepoint;
                                            cursor2start = middlepoint;
                                            cursor1end.Y = this_origin.Y - _Cursor_Up_Down_H_Bias;
                                            cursor1end.X = this_origin.X + _Cursor_Up_Down_W_Bias;
                                            cursor2end.Y = this_origin.Y + _Cursor_Up_Down_H_Bias;
                                            cursor2end.X = this_origin.X + _Cursor_Up_Down_W_Bias;

                                            connector.Add(startpoint);
                                            connector.Add(endpoint);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(cursor1start);
                                            connector.Add(cursor1end);

                                            connector.Add(cursor2start);
                                            connector.Add(cursor2end);
                                        }
                                    }

                                    else
                                    {
                                        // Straight downward case: the tip is the rectangle's top
                                        // edge on the loop's center column, with the barb ends
                                        // _Cursor_Up + _Cursor_Down above it.
                                        this_origin.Y -= _Beat_Height / 2;
                                        endpoint = new StylusPoint(startpoint.X, this_origin.Y);
                                        cursor1start = endpoint;
                                        cursor2start = endpoint;
                                        cursor1end.Y = endpoint.Y - _Cursor_Up - _Cursor_Down;
                                        cursor1end.X = endpoint.X + _Cursor_Up_Down_H_Bias;
                                        cursor2end.Y = endpoint.Y - _Cursor_Up - _Cursor_Down;
                                        cursor2end.X = endpoint.X - _Cursor_Up_Down_H_Bias;

                                        connector.Add(startpoint);
                                        connector.Add(endpoint);
                                        connector.Add(cursor1start);
                                        connector.Add(cursor1end);
                                        connector.Add(cursor2start);
                                        connector.Add(cursor2end);
                                    }

                                    moveRect._connect_from.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_from.ConnectorStroke);
                                    this.Last_Up_Stroke = moveRect._connect_from.ConnectorStroke;

                                    pare._connect_to = moveRect._connect_from;
                                }
                            }
                        }

                        // For either parent kind, the new incoming stroke is copied onto
                        // _Item_Connected_From, and the next line makes that object the moved
                        // rectangle's incoming link. The object handed to the parent above also
                        // holds the new stroke, so removing the arrow through either of them takes
                        // it off the canvas.
                        this._Item_Connected_From.ConnectorStroke = this.Last_Up_Stroke;
                        moveRect._connect_from = this._Item_Connected_From;
                    }

                    //
                    // 绘制下连线
                    //
                    if (moveRect.Item_Connected)
                    {
                        
                        // The outgoing arrow is built in the window fields Line_Start, Line_End
                        // and the four Cursor fields rather than in locals. They are reset here so
                        // no coordinate from an earlier arrow carries into this one.
                        Line_Start = new StylusPoint();
                        Line_End = new StylusPoint();
                        Cursor1_Start = new StylusPoint();
                        Cursor1_End = new StylusPoint();
                        Cursor2_Start = new StylusPoint();
                        Cursor2_End = new StylusPoint();
                        
                        //
                        // 移除来连线
                        //
                        this.WorkSpace.Strokes.Remove(this._Item_Connected_To.ConnectorStroke);
                        // The old outgoing stroke, read through _Item_Connected_To on the line
                        // above, is already off the canvas. The stroke in Last_Down_Stroke goes
                        // too, so only the rebuilt arrow shows this link.
                        if (Last_Down_Stroke != null)
                        {
                            WorkSpace.Strokes.Remove(Last_Down_Stroke);
                        }

                        //
                        // 箭头
                        //

                        // 动作矩形类型为1，子为动作矩形
                        if (this._Item_Connected_To.ConnectionType == Connector.linkType.to_child_item_direct)
                        {
                            // ConnectionType 1 on the outgoing side means the downstream block,
                            // Child, is an ActionRectangle and the moved rectangle is the arrow's
                            // source.
                            ActionRectangle child = _Item_Connected_To.Child as ActionRectangle;

                            // This uses the same rectangle box as before with the roles swapped:
                            // this_origin is the source, and child_origin is the target that gets
                            // shifted to an edge.
                            Point child_origin = new Point(InkCanvas.GetLeft(child) + _Item_Width / 2, InkCanvas.GetTop(child) + _Beat_Height / 2);
                            Point this_origin = new Point(InkCanvas.GetLeft(moveRect) + _Item_Width / 2, InkCanvas.GetTop(moveRect) + _Beat_Height / 2);
                            // The center differences pick the direction. For a moved center (140,
                            // 120) and a child center (440, 220), dx 300 beats dy 100, so the
                            // arrow runs sideways.
                            if (Math.Abs(this_origin.X - child_origin.X) > Math.Abs(this_origin.Y - child_origin.Y))
                            {
                                if (this_origin.X < child_origin.X)
                                {
                                    // Line_Start is the moved rectangle's right-edge midpoint.
                                    // Line_End is the corner on its center row, above or below the
                                    // child's center: (180, 120) and (440, 120) with _Item_Width
                                    // 80.
                                    Line_Start = new StylusPoint(this_origin.X + _Item_Width / 2, this_origin.Y);
                                    Line_End = new StylusPoint(child_origin.X, Line_Start.Y);
                                    StylusPoint initend = Line_End;

                                    StylusPointCollection connector = new StylusPointCollection();

                                    // The bend test applies the rectangle threshold from the moved
                                    // block to its child.
                                    if (Math.Abs(this_origin.Y - child_origin.Y) > ((_Note_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (child_origin.Y > this_origin.Y)
                                        {
                                            // The child is below, so the tip is its top edge:
                                            // (440, 200) with _Beat_Height 40. The vertical leg
                                            // runs from (440, 120) to (440, 200).
                                            child_origin.Y -= _Beat_Height / 2;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            // The head points down: the barb ends sit
                                            // _Bottom_Length above the tip and
                                            // _Cursor_Up_Down_H_Bias to either side. Cursor1_End
                                            // and Cursor2_End are struct fields, so setting X and
                                            // Y on them changes the stored points in place.
                                            Cursor1_End.Y = child_origin.Y - _Bottom_Length;
                                            Cursor1_End.X = child_origin.X - _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.Y = child_origin.Y - _Bottom_Length;
                                            Cursor2_End.X = child_origin.X + _Cursor_Up_Down_H_Bias;


                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The child is above, so the tip is its bottom edge
                                            // and the barbs sit _Cursor_Up + _Cursor_Down below
                                            // it.
                                            child_origin.Y += _Beat_Height / 2;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            Cursor1_End.Y = child_origin.Y + _Cursor_Up + _Cursor_Down;
                                            Cursor1_End.X = child_origin.X - _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.Y = child_origin.Y + _Cursor_Up + _Cursor_Down;
                                            Cursor2_End.X = child_origin.X + _Cursor_Up_Down_H_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                    }

                                    else
                                    {
                                        // Straight case: child_origin moves to the child's left
                                        // edge, and Line_End is rebuilt there on the moved
                                        // rectangle's center row, giving a six-point arrow.
                                        child_origin.X -= _Item_Width / 2;
                                        Line_End = new StylusPoint(child_origin.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        // The barb ends sit _Cursor_Up_Down_W_Bias left of the tip
                                        // and _Cursor_Up_Down_H_Bias above and below, so the head
                                        // points right into the child.
                                        Cursor1_End.Y = Line_End.Y - _Cursor_Up_Down_H_Bias;
                                        Cursor1_End.X = Line_End.X - _Cursor_Up_Down_W_Bias;
                                        Cursor2_End.Y = Line_End.Y + _Cursor_Up_Down_H_Bias;
                                        Cursor2_End.X = Line_End.X - _Cursor_Up_Down_W_Bias;

                                        connector.Add(Line_Start);
                                        connector.Add(Line_End);
                                        connector.Add(Cursor1_Start);
                                        connector.Add(Cursor1_End);
                                        connector.Add(Cursor2_Start);
                                        connector.Add(Cursor2_End);
                                    }

                                    // The outgoing arrow replaces the stroke on
                                    // moveRect._connect_to and is recorded in Last_Down_Stroke,
                                    // the outgoing counterpart of Last_Up_Stroke.
                                    moveRect._connect_to.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_to.ConnectorStroke);
                                    this.Last_Down_Stroke = moveRect._connect_to.ConnectorStroke;

                                    // The child's incoming link is set to the moved rectangle's
                                    // outgoing link object, so both ends share the link and its
                                    // new stroke.
                                    child._connect_from = moveRect._connect_to;
                                }
                                else
                                {
                                    // The child is to the left, so the arrow leaves the moved
                                    // rectangle's left-edge midpoint and runs left to the corner
                                    // above or below the child's center.
                                    Line_Start = new StylusPoint(this_origin.X - _Item_Width / 2, this_origin.Y);
                                    Line_End = new StylusPoint(child_origin.X, Line_Start.Y);

                                    StylusPointCollection connector = new StylusPointCollection();

                                    if (Math.Abs(this_origin.Y - child_origin.Y) > ((_Note_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (child_origin.Y > this_origin.Y)
                                        {
                                            // The child is below, so the tip is its top edge and
                                            // the barb ends sit _Bottom_Length above it.
                                            child_origin.Y -= _Beat_Height / 2;
                                            StylusPoint initend = Line_End;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = middlepoint.Y - _Bottom_Length;
                                            Cursor1_End.X = middlepoint.X - _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.Y = middlepoint.Y - _Bottom_Length;
                                            Cursor2_End.X = middlepoint.X + _Cursor_Up_Down_H_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The child is above, so the tip is its bottom edge
                                            // and the barb ends sit _Bottom_Length below, giving a
                                            // head that points up.
                                            child_origin.Y += _Beat_Height / 2;
                                            StylusPoint initend = Line_End;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = middlepoint.Y + _Bottom_Length;
                                            Cursor1_End.X = middlepoint.X - _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.Y = middlepoint.Y + _Bottom_Length;
                                            Cursor2_End.X = middlepoint.X + _Cursor_Up_Down_H_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);


                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                    }

                                    else
                                    {
                                        // Straight left-going case: the tip is the child's right
                                        // edge, and the head opens to the right.
                                        child_origin.X += _Item_Width / 2;
                                        Line_End = new StylusPoint(child_origin.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - _Cursor_Up_Down_H_Bias;
                                        Cursor1_End.X = Line_End.X + _Cursor_Up_Down_W_Bias;
                                        Cursor2_End.Y = Line_End.Y + _Cursor_Up_Down_H_Bias;
                                        Cursor2_End.X = Line_End.X + _Cursor_Up_Down_W_Bias;

                                        connector.Add(Line_Start);
                                        connector.Add(Line_End);
                                        connector.Add(Cursor1_Start);
                                        connector.Add(Cursor1_End);
                                        connector.Add(Cursor2_Start);
                                        connector.Add(Cursor2_End);
                                    }

                                    moveRect._connect_to.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_to.ConnectorStroke);
                                    this.Last_Down_Stroke = moveRect._connect_to.ConnectorStroke;

                                    // The child's _connect_from takes the same outgoing link
                                    // object as in the right-going case.
                                    child._connect_from = moveRect._connect_to;
                                }
                            }
                            else
                            {

                                // Vertical main direction. If the moved rectangle is lower than
                                // its child, the arrow leaves its top edge and runs up. Equal
                                // centers fall to the downward case.
                                if ((this_origin.Y) > (child_origin.Y))
                                {
                                    // Line_Start is the moved rectangle's top-edge midpoint.
                                    // Line_End is the corner on its center column at the child's
                                    // center row.
                                    Line_Start = new StylusPoint(this_origin.X, this_origin.Y - _Beat_Height / 2);
                                    Line_End = new StylusPoint(Line_Start.X, child_origin.Y);

                                    StylusPointCollection connector = new StylusPointCollection();

                                    // The horizontal bend test uses the rectangle threshold.
                                    if (Math.Abs(this_origin.X - child_origin.X) > ((_Note_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (child_origin.X > this_origin.X)
                                        {
                                            // The child is to the right, so the tip is its left
                                            // edge, reached by a horizontal leg from the corner.
                                            child_origin.X -= _Item_Width / 2;

                                            StylusPoint initend = Line_End;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);

                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;

                                            // The head points right: the barb ends sit
                                            // _Cursor_Up_Down_W_Bias left of the tip and
                                            // _Cursor_Up_Down_H_Bias above and below.
                                            Cursor1_End.Y = child_origin.Y - _Cursor_Up_Down_H_Bias;
                                            Cursor1_End.X = child_origin.X - _Cursor_Up_Down_W_Bias;
                                            Cursor2_End.Y = child_origin.Y + _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.X = child_origin.X - _Cursor_Up_Down_W_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);
                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The child is to the left, so the tip is its right
                                            // edge and the barbs are mirrored.
                                            child_origin.X += _Item_Width / 2;
                                            StylusPoint initend = Line_End;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = child_origin.Y - _Cursor_Up_Down_H_Bias;
                                            Cursor1_End.X = child_origin.X + _Cursor_Up_Down_W_Bias;
                                            Cursor2_End.Y = child_origin.Y + _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.X = child_origin.X + _Cursor_Up_Down_W_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                    }

                                    else
                                    {
                                        // Straight upward case: the tip is the child's bottom edge
                                        // on the moved rectangle's center column, with the barb
                                        // ends _Cursor_Up + _Cursor_Down below it.
                                        child_origin.Y += _Beat_Height / 2;
                                        Line_End = new StylusPoint(Line_Start.X, child_origin.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y + _Cursor_Up + _Cursor_Down;
                                        Cursor1_End.X = Line_End.X + _Cursor_Up_Down_H_Bias;
                                        Cursor2_End.Y = Line_End.Y + _Cursor_Up + _Cursor_Down;
                                        Cursor2_End.X = Line_End.X - _Cursor_Up_Down_H_Bias;

                                        connector.Add(Line_Start);
                                        connector.Add(Line_End);
                                        connector.Add(Cursor1_Start);
                                        connector.Add(Cursor1_End);
                                        connector.Add(Cursor2_Start);
                                        connector.Add(Cursor2_End);
                                    }

                                    moveRect._connect_to.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_to.ConnectorStroke);
                                    this.Last_Down_Stroke = moveRect._connect_to.ConnectorStroke;

                                    child._connect_from = moveRect._connect_to;
                                }
                                else
                                {
                                    // The moved rectangle is above or level with its child, so the
                                    // arrow leaves its bottom edge and runs down.
                                    Line_Start = new StylusPoint(this_origin.X, this_origin.Y + _Beat_Height / 2);
                                    Line_End = new StylusPoint(Line_Start.X, child_origin.Y);
                                    StylusPoint initend = Line_End;

                                    StylusPointCollection connector = new StylusPointCollection();

                                    // This is the horizontal bend test. initend was taken before
                                    // it and serves only the bent arrows.
                                    if (Math.Abs(this_origin.X - child_origin.X) > ((_Note_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (child_origin.X > this_origin.X)
                                        {
                                            // The child is to the right, so the tip is its left
                                            // edge.
                                            child_origin.X -= _Item_Width / 2;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = child_origin.Y - _Cursor_Up_Down_H_Bias;
                                            Cursor1_End.X = child_origin.X - _Cursor_Up_Down_W_Bias;
                                            Cursor2_End.Y = child_origin.Y + _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.X = child_origin.X - _Cursor_Up_Down_W_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The child is to the left, so the tip is its right
                                            // edge.
                                            child_origin.X += _Item_Width / 2;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = child_origin.Y - _Cursor_Up_Down_H_Bias;
                                            Cursor1_End.X = child_origin.X + _Cursor_Up_Down_W_Bias;
                                            Cursor2_End.Y = child_origin.Y + _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.X = child_origin.X + _Cursor_Up_Down_W_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);

                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                    }

                                    else
                                    {
                                        // Straight downward case: the tip is the child's top edge,
                                        // with the barbs _Cursor_Up + _Cursor_Down above it.
                                        child_origin.Y -= _Beat_Height / 2;
                                        Line_End = new StylusPoint(Line_Start.X, child_origin.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - _Cursor_Up - _Cursor_Down;
                                        Cursor1_End.X = Line_End.X + _Cursor_Up_Down_H_Bias;
                                        Cursor2_End.Y = Line_End.Y - _Cursor_Up - _Cursor_Down;
                                        Cursor2_End.X = Line_End.X - _Cursor_Up_Down_H_Bias;

                                        connector.Add(Line_Start);
                                        connector.Add(Line_End);
                                        connector.Add(Cursor1_Start);
                                        connector.Add(Cursor1_End);
                                        connector.Add(Cursor2_Start);
                                        connector.Add(Cursor2_End);
                                    }

                                    moveRect._connect_to.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_to.ConnectorStroke);
                                    this.Last_Down_Stroke = moveRect._connect_to.ConnectorStroke;

                                    // In every direction the child's incoming link ends as the
                                    // moved rectangle's outgoing link object.
                                    child._connect_from = moveRect._connect_to;
                                }
                            }
                        }
                            // 动作矩形类型为2，子为无限循环
                        else if (this._Item_Connected_To.ConnectionType == Connector.linkType.to_LoopEnd_key)
                        {
                            // ConnectionType 2 means the moved rectangle feeds a
                            // LoopItemVerLabView, so the target side uses the loop box with
                            // half-sizes of 120 and 100.
                            LoopItemVerLabView child = _Item_Connected_To.Child as LoopItemVerLabView;

                            // A loop child at (400, 180) has its center at (520, 280). With a
                            // moved rectangle centered at (140, 120), dx is 380 and dy is 160, so
                            // the arrow runs right.
                            Point child_origin = new Point(InkCanvas.GetLeft(child) + 120, InkCanvas.GetTop(child) + 100);
                            Point this_origin = new Point(InkCanvas.GetLeft(moveRect) + _Item_Width / 2, InkCanvas.GetTop(moveRect) + _Beat_Height / 2);
                            if (Math.Abs(this_origin.X - child_origin.X) > Math.Abs(this_origin.Y - child_origin.Y))
                            {
                                if (this_origin.X < child_origin.X)
                                {
                                    // Line_Start is (180, 120) with _Item_Width 80, and Line_End
                                    // is (520, 120), the corner above the loop's center.
                                    Line_Start = new StylusPoint(this_origin.X + _Item_Width / 2, this_origin.Y);
                                    Line_End = new StylusPoint(child_origin.X, Line_Start.Y);
                                    StylusPoint initend = Line_End;

                                    StylusPointCollection connector = new StylusPointCollection();

                                    // Because the target is a loop, the bend threshold is half of
                                    // (_Loop_Stick_Height minus _Note_Stick_With).
                                    if (Math.Abs(this_origin.Y - child_origin.Y) > ((_Loop_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (child_origin.Y > this_origin.Y)
                                        {
                                            // The loop is below, and its top edge is 100 above its
                                            // center, so the tip is (520, 180) in the example,
                                            // with a vertical leg from (520, 120).
                                            child_origin.Y -= 100;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            // The head points down into the loop: the barb ends
                                            // sit _Bottom_Length above the tip.
                                            Cursor1_End.Y = child_origin.Y - _Bottom_Length;
                                            Cursor1_End.X = child_origin.X - _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.Y = child_origin.Y - _Bottom_Length;
                                            Cursor2_End.X = child_origin.X + _Cursor_Up_Down_H_Bias;


                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The loop is above, so the tip is its bottom edge,
                                            // 100 below its center, with the barb ends _Cursor_Up
                                            // + _Cursor_Down below it.
                                            child_origin.Y += 100;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            Cursor1_End.Y = child_origin.Y + _Cursor_Up + _Cursor_Down;
                                            Cursor1_End.X = child_origin.X - _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.Y = child_origin.Y + _Cursor_Up + _Cursor_Down;
                                            Cursor2_End.X = child_origin.X + _Cursor_Up_Down_H_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                    }

                                    else
                                    {
                                        // Straight case: the tip is the loop's left edge, 120 left
                                        // of its center, on the moved rectangle's center row.
                                        child_origin.X -= 120;
                                        Line_End = new StylusPoint(child_origin.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - _Cursor_Up_Down_H_Bias;
                                        Cursor1_End.X = Line_End.X - _Cursor_Up_Down_W_Bias;
                                        Cursor2_End.Y = Line_End.Y + _Cursor_Up_Down_H_Bias;
                                        Cursor2_End.X = Line_End.X - _Cursor_Up_Down_W_Bias;

                                        connector.Add(Line_Start);
                                        connector.Add(Line_End);
                                        connector.Add(Cursor1_Start);
                                        connector.Add(Cursor1_End);
                                        connector.Add(Cursor2_Start);
                                        connector.Add(Cursor2_End);
                                    }

                                    moveRect._connect_to.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_to.ConnectorStroke);
                                    this.Last_Down_Stroke = moveRect._connect_to.ConnectorStroke;

                                    // The loop's incoming link becomes the moved rectangle's
                                    // outgoing link object.
                                    child._connect_from = moveRect._connect_to;
                                }
                                else
                                {
                                    // The loop is to the left, so the arrow leaves the moved
                                    // rectangle's left edge and runs left.
                                    Line_Start = new StylusPoint(this_origin.X - _Item_Width / 2, this_origin.Y);
                                    Line_End = new StylusPoint(child_origin.X, Line_Start.Y);

                                    StylusPointCollection connector = new StylusPointCollection();

                                    if (Math.Abs(this_origin.Y - child_origin.Y) > ((_Loop_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (child_origin.Y > this_origin.Y)
                                        {
                                            // The loop is below, so the tip is its top edge, 100
                                            // above its center, and the barbs sit _Bottom_Length
                                            // above it.
                                            child_origin.Y -= 100;
                                            StylusPoint initend = Line_End;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = middlepoint.Y - _Bottom_Length;
                                            Cursor1_End.X = middlepoint.X - _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.Y = middlepoint.Y - _Bottom_Length;
                                            Cursor2_End.X = middlepoint.X + _Cursor_Up_Down_H_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The loop is above, so the tip is its bottom edge and
                                            // the barbs sit _Bottom_Length below it.
                                            child_origin.Y += 100;
                                            StylusPoint initend = Line_End;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = middlepoint.Y + _Bottom_Length;
                                            Cursor1_End.X = middlepoint.X - _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.Y = middlepoint.Y + _Bottom_Length;
                                            Cursor2_End.X = middlepoint.X + _Cursor_Up_Down_H_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);


                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                    }

                                    else
                                    {
                                        // Straight left-going case: the tip is the loop's right
                                        // edge, 120 right of its center.
                                        child_origin.X += 120;
                                        Line_End = new StylusPoint(child_origin.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;

                                        Cursor1_End.Y = Line_End.Y - _Cursor_Up_Down_H_Bias;
                                        Cursor1_End.X = Line_End.X + _Cursor_Up_Down_W_Bias;
                                        Cursor2_End.Y = Line_End.Y + _Cursor_Up_Down_H_Bias;
                                        Cursor2_End.X = Line_End.X + _Cursor_Up_Down_W_Bias;

                                        connector.Add(Line_Start);
                                        connector.Add(Line_End);
                                        connector.Add(Cursor1_Start);
                                        connector.Add(Cursor1_End);
                                        connector.Add(Cursor2_Start);
                                        connector.Add(Cursor2_End);
                                    }

                                    moveRect._connect_to.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_to.ConnectorStroke);
                                    this.Last_Down_Stroke = moveRect._connect_to.ConnectorStroke;

                                    child._connect_from = moveRect._connect_to;
                                }
                            }
                            else
                            {

                                // Vertical direction toward a loop: if the moved rectangle is
                                // lower, the arrow leaves its top edge and runs up.
                                if ((this_origin.Y) > (child_origin.Y))
                                {
                                    Line_Start = new StylusPoint(this_origin.X, this_origin.Y - _Beat_Height / 2);
                                    Line_End = new StylusPoint(Line_Start.X, child_origin.Y);

                                    StylusPointCollection connector = new StylusPointCollection();

                                    // The horizontal bend test uses the loop threshold.
                                    if (Math.Abs(this_origin.X - child_origin.X) > ((_Loop_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (child_origin.X > this_origin.X)
                                        {
                                            // The loop is to the right, so the tip is its left
                                            // edge, 120 left of its center.
                                            child_origin.X -= 120;

                                            StylusPoint initend = Line_End;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);

                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;

                                            Cursor1_End.Y = child_origin.Y - _Cursor_Up_Down_H_Bias;
                                            Cursor1_End.X = child_origin.X - _Cursor_Up_Down_W_Bias;
                                            Cursor2_End.Y = child_origin.Y + _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.X = child_origin.X - _Cursor_Up_Down_W_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);
                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The loop is to the left, so the tip is its right
                                            // edge, 120 right of its center.
                                            child_origin.X += 120;
                                            StylusPoint initend = Line_End;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = child_origin.Y - _Cursor_Up_Down_H_Bias;
                                            Cursor1_End.X = child_origin.X + _Cursor_Up_Down_W_Bias;
                                            Cursor2_End.Y = child_origin.Y + _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.X = child_origin.X + _Cursor_Up_Down_W_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                    }

                                    else
                                    {
                                        // Straight upward case: the tip is the loop's bottom edge,
                                        // 100 below its center, on the moved rectangle's column.
                                        child_origin.Y += 100;
                                        Line_End = new StylusPoint(Line_Start.X, child_origin.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y + _Cursor_Up + _Cursor_Down;
                                        Cursor1_End.X = Line_End.X + _Cursor_Up_Down_H_Bias;
                                        Cursor2_End.Y = Line_End.Y + _Cursor_Up + _Cursor_Down;
                                        Cursor2_End.X = Line_End.X - _Cursor_Up_Down_H_Bias;

                                        connector.Add(Line_Start);
                                        connector.Add(Line_End);
                                        connector.Add(Cursor1_Start);
                                        connector.Add(Cursor1_End);
                                        connector.Add(Cursor2_Start);
                                        connector.Add(Cursor2_End);
                                    }

                                    moveRect._connect_to.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_to.ConnectorStroke);
                                    this.Last_Down_Stroke = moveRect._connect_to.ConnectorStroke;

                                    child._connect_from = moveRect._connect_to;
                                }
                                else
                                {
                                    // The moved rectangle is above or level with the loop, so the
                                    // arrow leaves its bottom edge and runs down.
                                    Line_Start = new StylusPoint(this_origin.X, this_origin.Y + _Beat_Height / 2);
                                    Line_End = new StylusPoint(Line_Start.X, child_origin.Y);
                                    StylusPoint initend = Line_End;

                                    StylusPointCollection connector = new StylusPointCollection();

                                    if (Math.Abs(this_origin.X - child_origin.X) > ((_Loop_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (child_origin.X > this_origin.X)
                                        {
                                            // The loop is to the right, so the tip is its left
                                            // edge.
                                            child_origin.X -= 120;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = child_origin.Y - _Cursor_Up_Down_H_Bias;
                                            Cursor1_End.X = child_origin.X - _Cursor_Up_Down_W_Bias;
                                            Cursor2_End.Y = child_origin.Y + _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.X = child_origin.X - _Cursor_Up_Down_W_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The loop is to the left, so the tip is its right
                                            // edge.
                                            child_origin.X += 120;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = child_origin.Y - _Cursor_Up_Down_H_Bias;
                                            Cursor1_End.X = child_origin.X + _Cursor_Up_Down_W_Bias;
                                            Cursor2_End.Y = child_origin.Y + _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.X = child_origin.X + _Cursor_Up_Down_W_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);

                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                    }

                                    else
                                    {
                                        // Straight downward case: the tip is the loop's top edge,
                                        // 100 above its center, with the barbs _Cursor_Up +
                                        // _Cursor_Down above it.
                                        child_origin.Y -= 100;
                                        Line_End = new StylusPoint(Line_Start.X, child_origin.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - _Cursor_Up - _Cursor_Down;
                                        Cursor1_End.X = Line_End.X + _Cursor_Up_Down_H_Bias;
                                        Cursor2_End.Y = Line_End.Y - _Cursor_Up - _Cursor_Down;
                                        Cursor2_End.X = Line_End.X - _Cursor_Up_Down_H_Bias;

                                        connector.Add(Line_Start);
                                        connector.Add(Line_End);
                                        connector.Add(Cursor1_Start);
                                        connector.Add(Cursor1_End);
                                        connector.Add(Cursor2_Start);
                                        connector.Add(Cursor2_End);
                                    }

                                    moveRect._connect_to.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_to.ConnectorStroke);
                                    this.Last_Down_Stroke = moveRect._connect_to.ConnectorStroke;

                                    child._connect_from = moveRect._connect_to;
                                }
                            }
                        }

                        // For either child kind, the new outgoing stroke is copied onto
                        // _Item_Connected_To, and the next line makes that object the moved
                        // rectangle's outgoing link. The object given to the child also holds this
                        // stroke.
                        this._Item_Connected_To.ConnectorStroke = this.Last_Down_Stroke;
                        moveRect._connect_to = this._Item_Connected_To;
                    }
                }

                #endregion

                #region 无限循环移动时原来的连接线调整

                // 无限循环移动
                if (ItemMoveType == 2)
                {
                    // ItemMoveType 2 selects the branch for a dropped LoopItemVerLabView. It
                    // mirrors the rectangle branch with the loop box for the moved block, and
                    // builds both its incoming and outgoing arrows in the Line_ and Cursor window
                    // fields.
                    LoopItemVerLabView moveRect = MoveTarget as LoopItemVerLabView;
                    // Item_Be_Connected is the loop's incoming-arrow flag, and only when it is set
                    // is the arrow from the upstream block rebuilt.
                    if (moveRect.Item_Be_Connected)
                    {
                        // The loop's old incoming stroke is removed on this line, then any stroke
                        // in Last_Up_Stroke.
                        this.WorkSpace.Strokes.Remove(this._Item_Connected_From.ConnectorStroke);
                        if (Last_Up_Stroke != null)
                        {
                            WorkSpace.Strokes.Remove(Last_Up_Stroke);
                        }

                        // 连接类型为2，父为动作矩形
                        if (this._Item_Connected_From.ConnectionType == Connector.linkType.to_LoopEnd_key)
                        {
                            // Here ConnectionType 2 means an ActionRectangle feeds the moved loop.
                            ActionRectangle pare = _Item_Connected_From.Parent as ActionRectangle;

                            Point pare_origin = new Point(InkCanvas.GetLeft(pare) + _Item_Width / 2, InkCanvas.GetTop(pare) + _Beat_Height / 2);
                            // The moved loop's center is 120 right and 100 down from its corner.
                            // With a parent rectangle centered at (140, 120) and the loop's corner
                            // at (400, 180), the loop's center is (520, 280).
                            Point this_origin = new Point(InkCanvas.GetLeft(moveRect) + 120, InkCanvas.GetTop(moveRect) + 100);
                            // In that example dx 380 beats dy 160, so the arrow runs right from
                            // the parent.
                            if (Math.Abs(pare_origin.X - this_origin.X) > Math.Abs(pare_origin.Y - this_origin.Y))
                            {
                                if (pare_origin.X < this_origin.X)
                                {
                                    // Line_Start is (180, 120) with _Item_Width 80, and Line_End
                                    // is (520, 120).
                                    Line_Start = new StylusPoint(pare_origin.X + _Item_Width / 2, pare_origin.Y);
                                    Line_End = new StylusPoint(this_origin.X, Line_Start.Y);
                                    StylusPoint initend = Line_End;

                                    StylusPointCollection connector = new StylusPointCollection();

                                    // The target is a loop, so the loop threshold decides the
                                    // bend.
                                    if (Math.Abs(pare_origin.Y - this_origin.Y) > ((_Loop_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (this_origin.Y > pare_origin.Y)
                                        {
                                            // The loop is below the parent, so the tip is its top
                                            // edge, 100 above its center: (520, 180) in the
                                            // example.
                                            this_origin.Y -= 100;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = this_origin.Y - _Bottom_Length;
                                            Cursor1_End.X = this_origin.X - _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.Y = this_origin.Y - _Bottom_Length;
                                            Cursor2_End.X = this_origin.X + _Cursor_Up_Down_H_Bias;


                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The loop is above, so the tip is its bottom edge and
                                            // the barbs sit _Cursor_Up + _Cursor_Down below it.
                                            this_origin.Y += 100;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            Cursor1_End.Y = this_origin.Y + _Cursor_Up + _Cursor_Down;
                                            Cursor1_End.X = this_origin.X - _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.Y = this_origin.Y + _Cursor_Up + _Cursor_Down;
                                            Cursor2_End.X = this_origin.X + _Cursor_Up_Down_H_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                    }

                                    else
                                    {
                                        // Straight case: the tip is the loop's left edge, 120 left
                                        // of its center, on the parent's row.
                                        this_origin.X -= 120;
                                        Line_End = new StylusPoint(this_origin.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - _Cursor_Up_Down_H_Bias;
                                        Cursor1_End.X = Line_End.X - _Cursor_Up_Down_W_Bias;
                                        Cursor2_End.Y = Line_End.Y + _Cursor_Up_Down_H_Bias;
                                        Cursor2_End.X = Line_End.X - _Cursor_Up_Down_W_Bias;

                                        connector.Add(Line_Start);
                                        connector.Add(Line_End);
                                        connector.Add(Cursor1_Start);
                                        connector.Add(Cursor1_End);
                                        connector.Add(Cursor2_Start);
                                        connector.Add(Cursor2_End);
                                    }

                                    // Height is set before Width here, unlike the rectangle
                                    // branches, but the pen is the same 4 by 4 aqua.
                                    moveRect._connect_from.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_from.ConnectorStroke);
                                    this.Last_Up_Stroke = moveRect._connect_from.ConnectorStroke;

                                    // The parent rectangle's outgoing link becomes the moved
                                    // loop's incoming link object.
                                    pare._connect_to = moveRect._connect_from;
                                }
                                else
                                {
                                    // The parent is right of the loop, so the arrow leaves the
                                    // parent's left edge and runs left.
                                    Line_Start = new StylusPoint(pare_origin.X - _Item_Width / 2, pare_origin.Y);
                                    Line_End = new StylusPoint(this_origin.X, Line_Start.Y);

                                    StylusPointCollection connector = new StylusPointCollection();

                                    if (Math.Abs(pare_origin.Y - this_origin.Y) > ((_Loop_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (this_origin.Y > pare_origin.Y)
                                        {
                                            // The loop is below, so the tip is its top edge and
                                            // the barbs sit _Bottom_Length above it.
                                            this_origin.Y -= 100;
                                            StylusPoint initend = Line_End;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = middlepoint.Y - _Bottom_Length;
                                            Cursor1_End.X = middlepoint.X - _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.Y = middlepoint.Y - _Bottom_Length;
                                            Cursor2_End.X = middlepoint.X + _Cursor_Up_Down_H_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The loop is above, so the tip is its bottom edge and
                                            // the barbs sit _Bottom_Length below it.
                                            this_origin.Y += 100;
                                            StylusPoint initend = Line_End;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = middlepoint.Y + _Bottom_Length;
                                            Cursor1_End.X = middlepoint.X - _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.Y = middlepoint.Y + _Bottom_Length;
                                            Cursor2_End.X = middlepoint.X + _Cursor_Up_Down_H_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);


                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                    }

                                    else
                                    {
                                        // Straight left-going case: the tip is the loop's right
                                        // edge, 120 right of its center.
                                        this_origin.X += 120;
                                        Line_End = new StylusPoint(this_origin.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;

                                        Cursor1_End.Y = Line_End.Y - _Cursor_Up_Down_H_Bias;
                                        Cursor1_End.X = Line_End.X + _Cursor_Up_Down_W_Bias;
                                        Cursor2_End.Y = Line_End.Y + _Cursor_Up_Down_H_Bias;
                                        Cursor2_End.X = Line_End.X + _Cursor_Up_Down_W_Bias;

                                        connector.Add(Line_Start);
                                        connector.Add(Line_End);
                                        connector.Add(Cursor1_Start);
                                        connector.Add(Cursor1_End);
                                        connector.Add(Cursor2_Start);
                                        connector.Add(Cursor2_End);
                                    }

                                    moveRect._connect_from.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_from.ConnectorStroke);
                                    this.Last_Up_Stroke = moveRect._connect_from.ConnectorStroke;

                                    pare._connect_to = moveRect._connect_from;
                                }
                            }
                            else
                            {

                                // Vertical direction: a parent lower than the loop sends the arrow
                                // up from the parent's top edge, half of _Beat_Height above its
                                // center.
                                if ((pare_origin.Y) > (this_origin.Y))
                                {
                                    Line_Start = new StylusPoint(pare_origin.X, pare_origin.Y - _Beat_Height / 2);
                                    Line_End = new StylusPoint(Line_Start.X, this_origin.Y);

                                    StylusPointCollection connector = new StylusPointCollection();

                                    if (Math.Abs(pare_origin.X - this_origin.X) > ((_Loop_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (this_origin.X > pare_origin.X)
                                        {
                                            // The loop is to the right, so the tip is its left
                                            // edge, 120 left of its center.
                                            this_origin.X -= 120;

                                            StylusPoint initend = Line_End;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);

                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;

                                            Cursor1_End.Y = this_origin.Y - _Cursor_Up_Down_H_Bias;
                                            Cursor1_End.X = this_origin.X - _Cursor_Up_Down_W_Bias;
                                            Cursor2_End.Y = this_origin.Y + _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.X = this_origin.X - _Cursor_Up_Down_W_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);
                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The loop is to the left, so the tip is its right
                                            // edge, 120 right of its center.
                                            this_origin.X += 120;
                                            StylusPoint initend = Line_End;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = this_origin.Y - _Cursor_Up_Down_H_Bias;
                                            Cursor1_End.X = this_origin.X + _Cursor_Up_Down_W_Bias;
                                            Cursor2_End.Y = this_origin.Y + _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.X = this_origin.X + _Cursor_Up_Down_W_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                    }

                                    else
                                    {
                                        // Straight upward case: the tip is the loop's bottom edge,
                                        // 100 below its center, on the parent's column.
                                        this_origin.Y += 100;
                                        Line_End = new StylusPoint(Line_Start.X, this_origin.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y + _Cursor_Up + _Cursor_Down;
                                        Cursor1_End.X = Line_End.X + _Cursor_Up_Down_H_Bias;
                                        Cursor2_End.Y = Line_End.Y + _Cursor_Up + _Cursor_Down;
                                        Cursor2_End.X = Line_End.X - _Cursor_Up_Down_H_Bias;

                                        connector.Add(Line_Start);
                                        connector.Add(Line_End);
                                        connector.Add(Cursor1_Start);
                                        connector.Add(Cursor1_End);
                                        connector.Add(Cursor2_Start);
                                        connector.Add(Cursor2_End);
                                    }

                                    moveRect._connect_from.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_from.ConnectorStroke);
                                    this.Last_Up_Stroke = moveRect._connect_from.ConnectorStroke;

                                    pare._connect_to = moveRect._connect_from;
                                }
                                else
                                {
                                    // The parent is above or level with the loop, so the arrow
                                    // leaves the parent's bottom edge and runs down.
                                    Line_Start = new StylusPoint(pare_origin.X, pare_origin.Y + _Beat_Height / 2);
                                    Line_End = new StylusPoint(Line_Start.X, this_origin.Y);
                                    StylusPoint initend = Line_End;

                                    StylusPointCollection connector = new StylusPointCollection();

                                    if (Math.Abs(pare_origin.X - this_origin.X) > ((_Loop_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (this_origin.X > pare_origin.X)
                                        {
                                            // The loop is to the right, so the tip is its left
                                            // edge.
                                            this_origin.X -= 120;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = this_origin.Y - _Cursor_Up_Down_H_Bias;
                                            Cursor1_End.X = this_origin.X - _Cursor_Up_Down_W_Bias;
                                            Cursor2_End.Y = this_origin.Y + _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.X = this_origin.X - _Cursor_Up_Down_W_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);

                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The loop is to the left, so the tip is its right
                                            // edge.
                                            this_origin.X += 120;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = this_origin.Y - _Cursor_Up_Down_H_Bias;
                                            Cursor1_End.X = this_origin.X + _Cursor_Up_Down_W_Bias;
                                            Cursor2_End.Y = this_origin.Y + _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.X = this_origin.X + _Cursor_Up_Down_W_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);

                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                    }

                                    else
                                    {
                                        // Straight downward case: the tip is the loop's top edge,
                                        // 100 above its center, with the barbs above it.
                                        this_origin.Y -= 100;
                                        Line_End = new StylusPoint(Line_Start.X, this_origin.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - _Cursor_Up - _Cursor_Down;
                                        Cursor1_End.X = Line_End.X + _Cursor_Up_Down_H_Bias;
                                        Cursor2_End.Y = Line_End.Y - _Cursor_Up - _Cursor_Down;
                                        Cursor2_End.X = Line_End.X - _Cursor_Up_Down_H_Bias;

                                        connector.Add(Line_Start);
                                        connector.Add(Line_End);
                                        connector.Add(Cursor1_Start);
                                        connector.Add(Cursor1_End);
                                        connector.Add(Cursor2_Start);
                                        connector.Add(Cursor2_End);
                                    }

                                    moveRect._connect_from.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_from.ConnectorStroke);
                                    this.Last_Up_Stroke = moveRect._connect_from.ConnectorStroke;

                                    pare._connect_to = moveRect._connect_from;
                                }
                            }
                        }

                        // This is a separate if rather than else if. ConnectionType holds one
                        // value, so at most one of the two parent cases runs. ConnectionType 3
                        // means another loop feeds the moved loop.
                        if (this._Item_Connected_From.ConnectionType == Connector.linkType.direct_to_Loop)
                        {
                            LoopItemVerLabView pare = _Item_Connected_From.Parent as LoopItemVerLabView;

                            // Both ends use the loop box. With the parent loop at (0, 0) and the
                            // moved loop at (400, 60), the centers are (120, 100) and (520, 160).
                            Point pare_origin = new Point(InkCanvas.GetLeft(pare) + 120, InkCanvas.GetTop(pare) + 100);
                            Point this_origin = new Point(InkCanvas.GetLeft(moveRect) + 120, InkCanvas.GetTop(moveRect) + 100);
                            // dx 400 beats dy 60, so the arrow runs right.
                            if (Math.Abs(pare_origin.X - this_origin.X) > Math.Abs(pare_origin.Y - this_origin.Y))
                            {
                                if (pare_origin.X < this_origin.X)
                                {
                                    // Line_Start is the parent loop's right edge at (240, 100),
                                    // and Line_End is the corner at (520, 100).
                                    Line_Start = new StylusPoint(pare_origin.X + 120, pare_origin.Y);
                                    Line_End = new StylusPoint(this_origin.X, Line_Start.Y);
                                    StylusPoint initend = Line_End;

                                    StylusPointCollection connector = new StylusPointCollection();

                                    // If the offset of 60 is at or under half of
                                    // (_Loop_Stick_Height minus _Note_Stick_With), the arrow is
                                    // drawn straight.
                                    if (Math.Abs(pare_origin.Y - this_origin.Y) > ((_Loop_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (this_origin.Y > pare_origin.Y)
                                        {
                                            // The moved loop is below, so the tip is its top edge,
                                            // 100 above its center.
                                            this_origin.Y -= 100;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = this_origin.Y - _Bottom_Length;
                                            Cursor1_End.X = this_origin.X - _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.Y = this_origin.Y - _Bottom_Length;
                                            Cursor2_End.X = this_origin.X + _Cursor_Up_Down_H_Bias;


                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The moved loop is above, so the tip is its bottom
                                            // edge and the barbs sit _Cursor_Up + _Cursor_Down
                                            // below it.
                                            this_origin.Y += 100;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            Cursor1_End.Y = this_origin.Y + _Cursor_Up + _Cursor_Down;
                                            Cursor1_End.X = this_origin.X - _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.Y = this_origin.Y + _Cursor_Up + _Cursor_Down;
                                            Cursor2_End.X = this_origin.X + _Cursor_Up_Down_H_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                    }

                                    else
                                    {
                                        // Straight case: the tip is the moved loop's left edge. In
                                        // the example 520 minus 120 gives (400, 100), on the
                                        // parent's row.
                                        this_origin.X -= 120;
                                        Line_End = new StylusPoint(this_origin.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - _Cursor_Up_Down_H_Bias;
                                        Cursor1_End.X = Line_End.X - _Cursor_Up_Down_W_Bias;
                                        Cursor2_End.Y = Line_End.Y + _Cursor_Up_Down_H_Bias;
                                        Cursor2_End.X = Line_End.X - _Cursor_Up_Down_W_Bias;

                                        connector.Add(Line_Start);
                                        connector.Add(Line_End);
                                        connector.Add(Cursor1_Start);
                                        connector.Add(Cursor1_End);
                                        connector.Add(Cursor2_Start);
                                        connector.Add(Cursor2_End);
                                    }

                                    moveRect._connect_from.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_from.ConnectorStroke);
                                    this.Last_Up_Stroke = moveRect._connect_from.ConnectorStroke;

                                    // The parent loop's outgoing link becomes the moved loop's
                                    // incoming link.
                                    pare._connect_to = moveRect._connect_from;
                                }
                                else
                                {
                                    // The parent loop is right of the moved loop, so the arrow
                                    // leaves its left edge, 120 left of its center.
                                    Line_Start = new StylusPoint(pare_origin.X - 120, pare_origin.Y);
                                    Line_End = new StylusPoint(this_origin.X, Line_Start.Y);

                                    StylusPointCollection connector = new StylusPointCollection();

                                    if (Math.Abs(pare_origin.Y - this_origin.Y) > ((_Loop_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (this_origin.Y > pare_origin.Y)
                                        {
                                            // The moved loop is below, so the tip is its top edge
                                            // and the barbs sit _Bottom_Length above it.
                                            this_origin.Y -= 100;
                                            StylusPoint initend = Line_End;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = middlepoint.Y - _Bottom_Length;
                                            Cursor1_End.X = middlepoint.X - _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.Y = middlepoint.Y - _Bottom_Length;
                                            Cursor2_End.X = middlepoint.X + _Cursor_Up_Down_H_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The moved loop is above, so the tip is its bottom
                                            // edge and the barbs sit _Bottom_Length below it.
                                            this_origin.Y += 100;
                                            StylusPoint initend = Line_End;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = middlepoint.Y + _Bottom_Length;
                                            Cursor1_End.X = middlepoint.X - _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.Y = middlepoint.Y + _Bottom_Length;
                                            Cursor2_End.X = middlepoint.X + _Cursor_Up_Down_H_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);


                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                    }

                                    else
                                    {
                                        // Straight left-going case: the tip is the moved loop's
                                        // right edge, 120 right of its center.
                                        this_origin.X += 120;
                                        Line_End = new StylusPoint(this_origin.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;

                                        Cursor1_End.Y = Line_End.Y - _Cursor_Up_Down_H_Bias;
                                        Cursor1_End.X = Line_End.X + _Cursor_Up_Down_W_Bias;
                                        Cursor2_End.Y = Line_End.Y + _Cursor_Up_Down_H_Bias;
                                        Cursor2_End.X = Line_End.X + _Cursor_Up_Down_W_Bias;

                                        connector.Add(Line_Start);
                                        connector.Add(Line_End);
                                        connector.Add(Cursor1_Start);
                                        connector.Add(Cursor1_End);
                                        connector.Add(Cursor2_Start);
                                        connector.Add(Cursor2_End);
                                    }

                                    moveRect._connect_from.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_from.ConnectorStroke);
                                    this.Last_Up_Stroke = moveRect._connect_from.ConnectorStroke;

                                    pare._connect_to = moveRect._connect_from;
                                }
                            }
                            else
                            {

                                // Vertical direction between loops: a lower parent sends the arrow
                                // up from its top edge, 100 above its center.
                                if ((pare_origin.Y) > (this_origin.Y))
                                {
                                    Line_Start = new StylusPoint(pare_origin.X, pare_origin.Y - 100);
                                    Line_End = new StylusPoint(Line_Start.X, this_origin.Y);

                                    StylusPointCollection connector = new StylusPointCollection();

                                    if (Math.Abs(pare_origin.X - this_origin.X) > ((_Loop_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (this_origin.X > pare_origin.X)
                                        {
                                            // The moved loop is to the right, so the tip is its
                                            // left edge.
                                            this_origin.X -= 120;

                                            StylusPoint initend = Line_End;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);

                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;

                                            Cursor1_End.Y = this_origin.Y - _Cursor_Up_Down_H_Bias;
                                            Cursor1_End.X = this_origin.X - _Cursor_Up_Down_W_Bias;
                                            Cursor2_End.Y = this_origin.Y + _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.X = this_origin.X - _Cursor_Up_Down_W_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);
                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The moved loop is to the left, so the tip is its
                                            // right edge.
                                            this_origin.X += 120;
                                            StylusPoint initend = Line_End;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = this_origin.Y - _Cursor_Up_Down_H_Bias;
                                            Cursor1_End.X = this_origin.X + _Cursor_Up_Down_W_Bias;
                                            Cursor2_End.Y = this_origin.Y + _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.X = this_origin.X + _Cursor_Up_Down_W_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                    }

                                    else
                                    {
                                        // Straight upward case: the tip is the moved loop's bottom
                                        // edge, 100 below its center.
                                        this_origin.Y += 100;
                                        Line_End = new StylusPoint(Line_Start.X, this_origin.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y + _Cursor_Up + _Cursor_Down;
                                        Cursor1_End.X = Line_End.X + _Cursor_Up_Down_H_Bias;
                                        Cursor2_End.Y = Line_End.Y + _Cursor_Up + _Cursor_Down;
                                        Cursor2_End.X = Line_End.X - _Cursor_Up_Down_H_Bias;

                                        connector.Add(Line_Start);
                                        connector.Add(Line_End);
                                        connector.Add(Cursor1_Start);
                                        connector.Add(Cursor1_End);
                                        connector.Add(Cursor2_Start);
                                        connector.Add(Cursor2_End);
                                    }

                                    moveRect._connect_from.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_from.ConnectorStroke);
                                    this.Last_Up_Stroke = moveRect._connect_from.ConnectorStroke;

                                    pare._connect_to = moveRect._connect_from;
                                }
                                else
                                {
                                    // The parent loop is above or level, so the arrow leaves its
                                    // bottom edge, 100 below its center.
                                    Line_Start = new StylusPoint(pare_origin.X, pare_origin.Y + 100);
                                    Line_End = new StylusPoint(Line_Start.X, this_origin.Y);
                                    StylusPoint initend = Line_End;

                                    StylusPointCollection connector = new StylusPointCollection();

                                    if (Math.Abs(pare_origin.X - this_origin.X) > ((_Loop_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (this_origin.X > pare_origin.X)
                                        {
                                            // The moved loop is to the right, so the tip is its
                                            // left edge.
                                            this_origin.X -= 120;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = this_origin.Y - _Cursor_Up_Down_H_Bias;
                                            Cursor1_End.X = this_origin.X - _Cursor_Up_Down_W_Bias;
                                            Cursor2_End.Y = this_origin.Y + _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.X = this_origin.X - _Cursor_Up_Down_W_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);

                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The moved loop is to the left, so the tip is its
                                            // right edge.
                                            this_origin.X += 120;
                                            StylusPoint middlepoint = new StylusPoint(this_origin.X, this_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = this_origin.Y - _Cursor_Up_Down_H_Bias;
                                            Cursor1_End.X = this_origin.X + _Cursor_Up_Down_W_Bias;
                                            Cursor2_End.Y = this_origin.Y + _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.X = this_origin.X + _Cursor_Up_Down_W_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);

                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                    }

                                    else
                                    {
                                        // Straight downward case: the tip is the moved loop's top
                                        // edge, 100 above its center.
                                        this_origin.Y -= 100;
                                        Line_End = new StylusPoint(Line_Start.X, this_origin.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - _Cursor_Up - _Cursor_Down;
                                        Cursor1_End.X = Line_End.X + _Cursor_Up_Down_H_Bias;
                                        Cursor2_End.Y = Line_End.Y - _Cursor_Up - _Cursor_Down;
                                        Cursor2_End.X = Line_End.X - _Cursor_Up_Down_H_Bias;

                                        connector.Add(Line_Start);
                                        connector.Add(Line_End);
                                        connector.Add(Cursor1_Start);
                                        connector.Add(Cursor1_End);
                                        connector.Add(Cursor2_Start);
                                        connector.Add(Cursor2_End);
                                    }

                                    moveRect._connect_from.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_from.ConnectorStroke);
                                    this.Last_Up_Stroke = moveRect._connect_from.ConnectorStroke;

                                    pare._connect_to = moveRect._connect_from;
                                }
                            }
                        }

                        // The new incoming stroke goes onto _Item_Connected_From, which then
                        // becomes the moved loop's incoming link, as in the rectangle branch.
                        this._Item_Connected_From.ConnectorStroke = this.Last_Up_Stroke;
                        moveRect._connect_from = this._Item_Connected_From;
                    }

                    //
                    // 绘制下连线
                    //
                    if (moveRect.Item_Connected)
                    {

                        // The outgoing arrow reuses the Line_ and Cursor fields that the incoming
                        // arrow just filled. Resetting them keeps those values out of the new
                        // arrow.
                        Line_Start = new StylusPoint();
                        Line_End = new StylusPoint();
                        Cursor1_Start = new StylusPoint();
                        Cursor1_End = new StylusPoint();
                        Cursor2_Start = new StylusPoint();
                        Cursor2_End = new StylusPoint();

                        //
                        // 移除来连线
                        //
                        this.WorkSpace.Strokes.Remove(this._Item_Connected_To.ConnectorStroke);
                        // The old outgoing stroke is gone, and any stroke in Last_Down_Stroke is
                        // removed as well.
                        if (Last_Down_Stroke != null)
                        {
                            WorkSpace.Strokes.Remove(Last_Down_Stroke);
                        }

                        //
                        // 箭头
                        //

                        // 连接类型为4，子为动作矩形
                        if (this._Item_Connected_To.ConnectionType == Connector.linkType.from_LoopEndItem_direct)
                        {
                            // ConnectionType 4 means the moved loop feeds an ActionRectangle.
                            ActionRectangle child = _Item_Connected_To.Child as ActionRectangle;

                            Point child_origin = new Point(InkCanvas.GetLeft(child) + _Item_Width / 2, InkCanvas.GetTop(child) + _Beat_Height / 2);
                            // A moved loop at (0, 0) has its center at (120, 100). A child
                            // rectangle centered at (440, 130) is 320 away in X and 30 in Y, so
                            // the arrow runs right.
                            Point this_origin = new Point(InkCanvas.GetLeft(moveRect) + 120, InkCanvas.GetTop(moveRect) + 100);
                            if (Math.Abs(this_origin.X - child_origin.X) > Math.Abs(this_origin.Y - child_origin.Y))
                            {
                                if (this_origin.X < child_origin.X)
                                {
                                    // Line_Start is the loop's right edge at (240, 100), and
                                    // Line_End is the corner at (440, 100).
                                    Line_Start = new StylusPoint(this_origin.X + 120, this_origin.Y);
                                    Line_End = new StylusPoint(child_origin.X, Line_Start.Y);
                                    StylusPoint initend = Line_End;

                                    StylusPointCollection connector = new StylusPointCollection();

                                    // The target is a rectangle, so the rectangle threshold, half
                                    // of (_Note_Stick_Height minus _Note_Stick_With), decides the
                                    // bend.
                                    if (Math.Abs(this_origin.Y - child_origin.Y) > ((_Note_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (child_origin.Y > this_origin.Y)
                                        {
                                            // The child is below, so the tip is its top edge, half
                                            // of _Beat_Height above its center.
                                            child_origin.Y -= _Beat_Height / 2;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = child_origin.Y - _Bottom_Length;
                                            Cursor1_End.X = child_origin.X - _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.Y = child_origin.Y - _Bottom_Length;
                                            Cursor2_End.X = child_origin.X + _Cursor_Up_Down_H_Bias;


                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The child is above, so the tip is its bottom edge
                                            // and the barbs sit _Cursor_Up + _Cursor_Down below
                                            // it.
                                            child_origin.Y += _Beat_Height / 2;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            Cursor1_End.Y = child_origin.Y + _Cursor_Up + _Cursor_Down;
                                            Cursor1_End.X = child_origin.X - _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.Y = child_origin.Y + _Cursor_Up + _Cursor_Down;
                                            Cursor2_End.X = child_origin.X + _Cursor_Up_Down_H_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                    }

                                    else
                                    {
                                        // Straight case: with _Item_Width 80 the tip is the
                                        // child's left edge at (400, 100), on the loop's row.
                                        child_origin.X -= _Item_Width / 2;
                                        Line_End = new StylusPoint(child_origin.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - _Cursor_Up_Down_H_Bias;
                                        Cursor1_End.X = Line_End.X - _Cursor_Up_Down_W_Bias;
                                        Cursor2_End.Y = Line_End.Y + _Cursor_Up_Down_H_Bias;
                                        Cursor2_End.X = Line_End.X - _Cursor_Up_Down_W_Bias;

                                        connector.Add(Line_Start);
                                        connector.Add(Line_End);
                                        connector.Add(Cursor1_Start);
                                        connector.Add(Cursor1_End);
                                        connector.Add(Cursor2_Start);
                                        connector.Add(Cursor2_End);
                                    }

                                    moveRect._connect_to.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_to.ConnectorStroke);
                                    this.Last_Down_Stroke = moveRect._connect_to.ConnectorStroke;

                                    // The child's incoming link becomes the loop's outgoing link
                                    // object.
                                    child._connect_from = moveRect._connect_to;
                                }
                                else
                                {
                                    // The child is to the left, so the arrow leaves the loop's
                                    // left edge, 120 left of its center.
                                    Line_Start = new StylusPoint(this_origin.X - 120, this_origin.Y);
                                    Line_End = new StylusPoint(child_origin.X, Line_Start.Y);
                                    StylusPointCollection connector = new StylusPointCollection();

                                    if (Math.Abs(this_origin.Y - child_origin.Y) > ((_Note_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (child_origin.Y > this_origin.Y)
                                        {
                                            // The child is below, so the tip is its top edge and
                                            // the barbs sit _Bottom_Length above it.
                                            child_origin.Y -= _Beat_Height / 2;
                                            StylusPoint initend = Line_End;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = middlepoint.Y - _Bottom_Length;
                                            Cursor1_End.X = middlepoint.X - _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.Y = middlepoint.Y - _Bottom_Length;
                                            Cursor2_End.X = middlepoint.X + _Cursor_Up_Down_H_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The child is above, so the tip is its bottom edge
                                            // and the barbs sit _Bottom_Length below it.
                                            child_origin.Y += _Beat_Height / 2;
                                            StylusPoint initend = Line_End;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = middlepoint.Y + _Bottom_Length;
                                            Cursor1_End.X = middlepoint.X - _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.Y = middlepoint.Y + _Bottom_Length;
                                            Cursor2_End.X = middlepoint.X + _Cursor_Up_Down_H_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);


                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                    }

                                    else
                                    {
                                        // Straight left-going case: the tip is the child's right
                                        // edge.
                                        child_origin.X += _Item_Width / 2;
                                        Line_End = new StylusPoint(child_origin.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;

                                        Cursor1_End.Y = Line_End.Y - _Cursor_Up_Down_H_Bias;
                                        Cursor1_End.X = Line_End.X + _Cursor_Up_Down_W_Bias;
                                        Cursor2_End.Y = Line_End.Y + _Cursor_Up_Down_H_Bias;
                                        Cursor2_End.X = Line_End.X + _Cursor_Up_Down_W_Bias;

                                        connector.Add(Line_Start);
                                        connector.Add(Line_End);
                                        connector.Add(Cursor1_Start);
                                        connector.Add(Cursor1_End);
                                        connector.Add(Cursor2_Start);
                                        connector.Add(Cursor2_End);
                                    }

                                    moveRect._connect_to.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_to.ConnectorStroke);
                                    this.Last_Down_Stroke = moveRect._connect_to.ConnectorStroke;

                                    child._connect_from = moveRect._connect_to;
                                }
                            }
                            else
                            {

                                // Vertical direction: a loop lower than its child sends the arrow
                                // up from its top edge, 100 above its center.
                                if ((this_origin.Y) > (child_origin.Y))
                                {
                                    Line_Start = new StylusPoint(this_origin.X, this_origin.Y - 100);
                                    Line_End = new StylusPoint(Line_Start.X, child_origin.Y);

                                    StylusPointCollection connector = new StylusPointCollection();

                                    // The horizontal bend test uses the rectangle threshold.
                                    if (Math.Abs(this_origin.X - child_origin.X) > ((_Note_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (child_origin.X > this_origin.X)
                                        {
                                            // The child is to the right, so the tip is its left
                                            // edge.
                                            child_origin.X -= _Item_Width / 2;

                                            StylusPoint initend = Line_End;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);

                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;

                                            Cursor1_End.Y = child_origin.Y - _Cursor_Up_Down_H_Bias;
                                            Cursor1_End.X = child_origin.X - _Cursor_Up_Down_W_Bias;
                                            Cursor2_End.Y = child_origin.Y + _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.X = child_origin.X - _Cursor_Up_Down_W_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);
                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The child is to the left, so the tip is its right
                                            // edge.
                                            child_origin.X += _Item_Width / 2;
                                            StylusPoint initend = Line_End;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = child_origin.Y - _Cursor_Up_Down_H_Bias;
                                            Cursor1_End.X = child_origin.X + _Cursor_Up_Down_W_Bias;
                                            Cursor2_End.Y = child_origin.Y + _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.X = child_origin.X + _Cursor_Up_Down_W_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                    }

                                    else
                                    {
                                        // Straight upward case: the tip is the child's bottom edge
                                        // on the loop's center column.
                                        child_origin.Y += _Beat_Height / 2;
                                        Line_End = new StylusPoint(Line_Start.X, child_origin.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y + _Cursor_Up + _Cursor_Down;
                                        Cursor1_End.X = Line_End.X + _Cursor_Up_Down_H_Bias;
                                        Cursor2_End.Y = Line_End.Y + _Cursor_Up + _Cursor_Down;
                                        Cursor2_End.X = Line_End.X - _Cursor_Up_Down_H_Bias;

                                        connector.Add(Line_Start);
                                        connector.Add(Line_End);
                                        connector.Add(Cursor1_Start);
                                        connector.Add(Cursor1_End);
                                        connector.Add(Cursor2_Start);
                                        connector.Add(Cursor2_End);
                                    }

                                    moveRect._connect_to.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_to.ConnectorStroke);
                                    this.Last_Down_Stroke = moveRect._connect_to.ConnectorStroke;

                                    child._connect_from = moveRect._connect_to;
                                }
                                else
                                {
                                    // The loop is above or level with the child, so the arrow
                                    // leaves its bottom edge, 100 below its center.
                                    Line_Start = new StylusPoint(this_origin.X, this_origin.Y + 100);
                                    Line_End = new StylusPoint(Line_Start.X, child_origin.Y);
                                    StylusPoint initend = Line_End;

                                    StylusPointCollection connector = new StylusPointCollection();

                                    if (Math.Abs(this_origin.X - child_origin.X) > ((_Note_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (child_origin.X > this_origin.X)
                                        {
                                            // The child is to the right, so the tip is its left
                                            // edge.
                                            child_origin.X -= _Item_Width / 2;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = child_origin.Y - _Cursor_Up_Down_H_Bias;
                                            Cursor1_End.X = child_origin.X - _Cursor_Up_Down_W_Bias;
                                            Cursor2_End.Y = child_origin.Y + _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.X = child_origin.X - _Cursor_Up_Down_W_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The child is to the left, so the tip is its right
                                            // edge.
                                            child_origin.X += _Item_Width / 2;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = child_origin.Y - _Cursor_Up_Down_H_Bias;
                                            Cursor1_End.X = child_origin.X + _Cursor_Up_Down_W_Bias;
                                            Cursor2_End.Y = child_origin.Y + _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.X = child_origin.X + _Cursor_Up_Down_W_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);

                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                    }

                                    else
                                    {
                                        // Straight downward case: the tip is the child's top edge,
                                        // with the barbs _Cursor_Up + _Cursor_Down above it.
                                        child_origin.Y -= _Beat_Height / 2;
                                        Line_End = new StylusPoint(Line_Start.X, child_origin.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - _Cursor_Up - _Cursor_Down;
                                        Cursor1_End.X = Line_End.X + _Cursor_Up_Down_H_Bias;
                                        Cursor2_End.Y = Line_End.Y - _Cursor_Up - _Cursor_Down;
                                        Cursor2_End.X = Line_End.X - _Cursor_Up_Down_H_Bias;

                                        connector.Add(Line_Start);
                                        connector.Add(Line_End);
                                        connector.Add(Cursor1_Start);
                                        connector.Add(Cursor1_End);
                                        connector.Add(Cursor2_Start);
                                        connector.Add(Cursor2_End);
                                    }

                                    moveRect._connect_to.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_to.ConnectorStroke);
                                    this.Last_Down_Stroke = moveRect._connect_to.ConnectorStroke;

                                    child._connect_from = moveRect._connect_to;
                                }
                            }
                        }

                            // 连接类型为3，子为无限循环
                        else if (this._Item_Connected_To.ConnectionType == Connector.linkType.direct_to_Loop)
                        {
                            // ConnectionType 3 on the outgoing side means the moved loop feeds
                            // another loop.
                            LoopItemVerLabView child = _Item_Connected_To.Child as LoopItemVerLabView;

                            // Example: a moved loop at (0, 0) has its center at (120, 100), and a
                            // child loop at (20, 400) has its center at (140, 500). dx is 20 and
                            // dy is 400, so the vertical branch runs.
                            Point child_origin = new Point(InkCanvas.GetLeft(child) + 120, InkCanvas.GetTop(child) + 100);
                            Point this_origin = new Point(InkCanvas.GetLeft(moveRect) + 120, InkCanvas.GetTop(moveRect) + 100);
                            if (Math.Abs(this_origin.X - child_origin.X) > Math.Abs(this_origin.Y - child_origin.Y))
                            {
                                if (this_origin.X < child_origin.X)
                                {
                                    // In a sideways case the arrow leaves the moved loop's right
                                    // edge, 120 right of its center.
                                    Line_Start = new StylusPoint(this_origin.X + 120, this_origin.Y);
                                    Line_End = new StylusPoint(child_origin.X, Line_Start.Y);
                                    StylusPoint initend = Line_End;

                                    StylusPointCollection connector = new StylusPointCollection();

                                    // The target is a loop, so the loop threshold decides the
                                    // bend.
                                    if (Math.Abs(this_origin.Y - child_origin.Y) > ((_Loop_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (child_origin.Y > this_origin.Y)
                                        {
                                            // The child loop is below, so the tip is its top edge,
                                            // 100 above its center.
                                            child_origin.Y -= 100;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = child_origin.Y - _Bottom_Length;
                                            Cursor1_End.X = child_origin.X - _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.Y = child_origin.Y - _Bottom_Length;
                                            Cursor2_End.X = child_origin.X + _Cursor_Up_Down_H_Bias;


                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The child loop is above, so the tip is its bottom
                                            // edge and the barbs sit _Cursor_Up + _Cursor_Down
                                            // below it.
                                            child_origin.Y += 100;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            Cursor1_End.Y = child_origin.Y + _Cursor_Up + _Cursor_Down;
                                            Cursor1_End.X = child_origin.X - _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.Y = child_origin.Y + _Cursor_Up + _Cursor_Down;
                                            Cursor2_End.X = child_origin.X + _Cursor_Up_Down_H_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                    }

                                    else
                                    {
                                        // Straight case: the tip is the child loop's left edge,
                                        // 120 left of its center.
                                        child_origin.X -= 120;
                                        Line_End = new StylusPoint(child_origin.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - _Cursor_Up_Down_H_Bias;
                                        Cursor1_End.X = Line_End.X - _Cursor_Up_Down_W_Bias;
                                        Cursor2_End.Y = Line_End.Y + _Cursor_Up_Down_H_Bias;
                                        Cursor2_End.X = Line_End.X - _Cursor_Up_Down_W_Bias;

                                        connector.Add(Line_Start);
                                        connector.Add(Line_End);
                                        connector.Add(Cursor1_Start);
                                        connector.Add(Cursor1_End);
                                        connector.Add(Cursor2_Start);
                                        connector.Add(Cursor2_End);
                                    }

                                    moveRect._connect_to.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_to.ConnectorStroke);
                                    this.Last_Down_Stroke = moveRect._connect_to.ConnectorStroke;

                                    child._connect_from = moveRect._connect_to;
                                }
                                else
                                {
                                    // The child loop is to the left, so the arrow leaves the moved
                                    // loop's left edge.
                                    Line_Start = new StylusPoint(this_origin.X - 120, this_origin.Y);
                                    Line_End = new StylusPoint(child_origin.X, Line_Start.Y);
                                    StylusPointCollection connector = new StylusPointCollection();

                                    if (Math.Abs(this_origin.Y - child_origin.Y) > ((_Loop_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (child_origin.Y > this_origin.Y)
                                        {
                                            // The child loop is below, so the tip is its top edge
                                            // and the barbs sit _Bottom_Length above it.
                                            child_origin.Y -= 100;
                                            StylusPoint initend = Line_End;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = middlepoint.Y - _Bottom_Length;
                                            Cursor1_End.X = middlepoint.X - _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.Y = middlepoint.Y - _Bottom_Length;
                                            Cursor2_End.X = middlepoint.X + _Cursor_Up_Down_H_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The child loop is above, so the tip is its bottom
                                            // edge and the barbs sit _Bottom_Length below it.
                                            child_origin.Y += 100;
                                            StylusPoint initend = Line_End;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = middlepoint.Y + _Bottom_Length;
                                            Cursor1_End.X = middlepoint.X - _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.Y = middlepoint.Y + _Bottom_Length;
                                            Cursor2_End.X = middlepoint.X + _Cursor_Up_Down_H_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);


                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                    }

                                    else
                                    {
                                        // Straight left-going case: the tip is the child loop's
                                        // right edge.
                                        child_origin.X += 120;
                                        Line_End = new StylusPoint(child_origin.X, Line_Start.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;

                                        Cursor1_End.Y = Line_End.Y - _Cursor_Up_Down_H_Bias;
                                        Cursor1_End.X = Line_End.X + _Cursor_Up_Down_W_Bias;
                                        Cursor2_End.Y = Line_End.Y + _Cursor_Up_Down_H_Bias;
                                        Cursor2_End.X = Line_End.X + _Cursor_Up_Down_W_Bias;

                                        connector.Add(Line_Start);
                                        connector.Add(Line_End);
                                        connector.Add(Cursor1_Start);
                                        connector.Add(Cursor1_End);
                                        connector.Add(Cursor2_Start);
                                        connector.Add(Cursor2_End);
                                    }

                                    moveRect._connect_to.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_to.ConnectorStroke);
                                    this.Last_Down_Stroke = moveRect._connect_to.ConnectorStroke;

                                    child._connect_from = moveRect._connect_to;
                                }
                            }
                            else
                            {

                                // Vertical direction between loops. In the example 100 is not
                                // greater than 500, so the downward case further below runs.
                                if ((this_origin.Y) > (child_origin.Y))
                                {
                                    // An upward arrow leaves the moved loop's top edge, 100 above
                                    // its center.
                                    Line_Start = new StylusPoint(this_origin.X, this_origin.Y - 100);
                                    Line_End = new StylusPoint(Line_Start.X, child_origin.Y);

                                    StylusPointCollection connector = new StylusPointCollection();

                                    if (Math.Abs(this_origin.X - child_origin.X) > ((_Loop_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (child_origin.X > this_origin.X)
                                        {
                                            // The child loop is to the right, so the tip is its
                                            // left edge.
                                            child_origin.X -= 120;

                                            StylusPoint initend = Line_End;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);

                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;

                                            Cursor1_End.Y = child_origin.Y - _Cursor_Up_Down_H_Bias;
                                            Cursor1_End.X = child_origin.X - _Cursor_Up_Down_W_Bias;
                                            Cursor2_End.Y = child_origin.Y + _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.X = child_origin.X - _Cursor_Up_Down_W_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);
                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The child loop is to the left, so the tip is its
                                            // right edge.
                                            child_origin.X += 120;
                                            StylusPoint initend = Line_End;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = child_origin.Y - _Cursor_Up_Down_H_Bias;
                                            Cursor1_End.X = child_origin.X + _Cursor_Up_Down_W_Bias;
                                            Cursor2_End.Y = child_origin.Y + _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.X = child_origin.X + _Cursor_Up_Down_W_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                    }

                                    else
                                    {
                                        // Straight upward case: the tip is the child loop's bottom
                                        // edge.
                                        child_origin.Y += 100;
                                        Line_End = new StylusPoint(Line_Start.X, child_origin.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y + _Cursor_Up + _Cursor_Down;
                                        Cursor1_End.X = Line_End.X + _Cursor_Up_Down_H_Bias;
                                        Cursor2_End.Y = Line_End.Y + _Cursor_Up + _Cursor_Down;
                                        Cursor2_End.X = Line_End.X - _Cursor_Up_Down_H_Bias;

                                        connector.Add(Line_Start);
                                        connector.Add(Line_End);
                                        connector.Add(Cursor1_Start);
                                        connector.Add(Cursor1_End);
                                        connector.Add(Cursor2_Start);
                                        connector.Add(Cursor2_End);
                                    }

                                    moveRect._connect_to.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_to.ConnectorStroke);
                                    this.Last_Down_Stroke = moveRect._connect_to.ConnectorStroke;

                                    child._connect_from = moveRect._connect_to;
                                }
                                else
                                {
                                    // Line_Start is the moved loop's bottom edge and Line_End is
                                    // the corner: (120, 200) and (120, 500) in the example.
                                    Line_Start = new StylusPoint(this_origin.X, this_origin.Y + 100);
                                    Line_End = new StylusPoint(Line_Start.X, child_origin.Y);
                                    StylusPoint initend = Line_End;

                                    StylusPointCollection connector = new StylusPointCollection();

                                    // An offset of 20 gives a straight arrow unless the loop
                                    // threshold is below 20.
                                    if (Math.Abs(this_origin.X - child_origin.X) > ((_Loop_Stick_Height - _Note_Stick_With) / 2))
                                    {
                                        if (child_origin.X > this_origin.X)
                                        {
                                            // The child loop is to the right, so the tip is its
                                            // left edge.
                                            child_origin.X -= 120;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = child_origin.Y - _Cursor_Up_Down_H_Bias;
                                            Cursor1_End.X = child_origin.X - _Cursor_Up_Down_W_Bias;
                                            Cursor2_End.Y = child_origin.Y + _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.X = child_origin.X - _Cursor_Up_Down_W_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);
                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                        else
                                        {
                                            // The child loop is to the left, so the tip is its
                                            // right edge.
                                            child_origin.X += 120;
                                            StylusPoint middlepoint = new StylusPoint(child_origin.X, child_origin.Y);
                                            Cursor1_Start = middlepoint;
                                            Cursor2_Start = middlepoint;
                                            Cursor1_End.Y = child_origin.Y - _Cursor_Up_Down_H_Bias;
                                            Cursor1_End.X = child_origin.X + _Cursor_Up_Down_W_Bias;
                                            Cursor2_End.Y = child_origin.Y + _Cursor_Up_Down_H_Bias;
                                            Cursor2_End.X = child_origin.X + _Cursor_Up_Down_W_Bias;

                                            connector.Add(Line_Start);
                                            connector.Add(Line_End);
                                            connector.Add(initend);
                                            connector.Add(middlepoint);

                                            connector.Add(Cursor1_Start);
                                            connector.Add(Cursor1_End);

                                            connector.Add(Cursor2_Start);
                                            connector.Add(Cursor2_End);
                                        }
                                    }

                                    else
                                    {
                                        // Straight downward case: the tip is the child loop's top
                                        // edge. In the example 500 minus 100 gives (120, 400).
                                        child_origin.Y -= 100;
                                        Line_End = new StylusPoint(Line_Start.X, child_origin.Y);
                                        Cursor1_Start = Line_End;
                                        Cursor2_Start = Line_End;
                                        Cursor1_End.Y = Line_End.Y - _Cursor_Up - _Cursor_Down;
                                        Cursor1_End.X = Line_End.X + _Cursor_Up_Down_H_Bias;
                                        Cursor2_End.Y = Line_End.Y - _Cursor_Up - _Cursor_Down;
                                        Cursor2_End.X = Line_End.X - _Cursor_Up_Down_H_Bias;

                                        connector.Add(Line_Start);
                                        connector.Add(Line_End);
                                        connector.Add(Cursor1_Start);
                                        connector.Add(Cursor1_End);
                                        connector.Add(Cursor2_Start);
                                        connector.Add(Cursor2_End);
                                    }

                                    moveRect._connect_to.ConnectorStroke = new Stroke(connector);
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Width = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Height = 4;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                    moveRect._connect_to.ConnectorStroke.DrawingAttributes.IsHighlighter = false;

                                    this.WorkSpace.Strokes.Add(moveRect._connect_to.ConnectorStroke);
                                    this.Last_Down_Stroke = moveRect._connect_to.ConnectorStroke;

                                    child._connect_from = moveRect._connect_to;
                                }
                            }
                        }

                        // The new outgoing stroke goes onto _Item_Connected_To, which then becomes
                        // the moved loop's outgoing link.
                        this._Item_Connected_To.ConnectorStroke = this.Last_Down_Stroke;
                        moveRect._connect_to = this._Item_Connected_To;
                    }
                }




                #endregion

                // Both Last_ fields are cleared at the end. If they still referenced the arrows
                // just built, the removal at the top of the next drop would take those arrows off
                // the canvas even when the dropped block had no link to them.
                if (Last_Down_Stroke != null)
                {
                    Last_Down_Stroke = null;
                }
                // The arrows stay on the canvas; only these references are dropped, and the link
                // objects still hold the strokes.
                if (Last_Up_Stroke != null)
                {
                    Last_Up_Stroke = null;
                }

            }

        }
    }
}
