/*
 * Reacts to pointer movement over the WorkSpace canvas unless _isOverItem is set. It runs up to
 * three passes in order: while Is_Connecting it redraws a provisional arrow from StartPoint to the
 * pointer; while _isDragging it re-routes the incoming and outgoing arrows of the moved block, an
 * ActionRectangle when ItemMoveType is 1 or a LoopItemVerLabView when it is 2; while
 * Is_Multi_Chosen_Start it resizes the selection rectangle Choose_Rec. Each arrow is one
 * highlighter Stroke tracing a straight or bent route and a V-shaped head. Each pass removes the
 * stroke it drew on the last move, kept in LastStroke, Last_Up_Stroke or Last_Down_Stroke, before
 * adding the new one.
 */
#define DEBUG

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Ink;
using System.IO.Ports;
using System.IO.Pipes;

namespace WPFRobotX
{
    /// <summary>
    /// FlowChartContent.xaml 的交互逻辑
    /// </summary>
    public partial class FlowChartContent : Window
    {
        #region 流程图工作区的鼠标移动事件

        /// <summary>
        /// Runs on every pointer move. The three passes below are separate if statements inside the
        /// same else, so one move can update the preview arrow, the dragged arrows and the
        /// selection band together. The only early exit is _isOverItem. Arrow points come from
        /// Mouse.GetPosition(WorkSpace) or from the InkCanvas Left and Top of blocks. The selection
        /// band is measured against Upward_Workspace_Gird instead, so its coordinates are not mixed
        /// with stroke coordinates.
        /// </summary>
        private void WorkSpace_MouseMove_Handler(object sender, MouseEventArgs e)
        {
            // While the pointer is over a block, the whole handler does nothing. The provisional
            // arrow, the dragged arrows and the selection band all keep the shape from the last
            // move until the pointer leaves the block. The empty branch is what makes this happen;
            // putting code in it would change that.
            if (_isOverItem)
            {

            }

            else
            {

                //画连接线
                if (Is_Connecting)
                {

                    // LastStroke is the provisional arrow drawn on the previous move. Removing it
                    // first means only one preview is on the canvas at any time; without this,
                    // every move would leave another arrow behind. It is null before the first
                    // preview of a connection, so the check skips the removal then.
                    if (LastStroke != null)
                        WorkSpace.Strokes.Remove(LastStroke);

                    // EndPoint is stored in the shared field rather than a local, so after this
                    // move it still holds the pointer position the latest preview was drawn to, in
                    // WorkSpace coordinates.
                    EndPoint = Mouse.GetPosition(WorkSpace);

                    // ConnectType picks the offsets used to leave the source. Any value other than
                    // 2 uses 48 sideways and 27 vertically, the same offsets the drag pass uses
                    // for an ActionRectangle. The value 2 uses 120 and 100, the offsets the drag
                    // pass uses for a LoopItemVerLabView.
                    if (ConnectType != 2)
                    {
                        // Picks which side of the source the arrow leaves from. When the sideways
                        // distance is larger, the arrow leaves through the left or right side and
                        // may bend vertically at the end. Otherwise it leaves through the top or
                        // bottom and may bend sideways. A tie, including the pointer sitting
                        // exactly on StartPoint, goes to the vertical branch.
                        if (Math.Abs(StartPoint.X - EndPoint.X) > Math.Abs(StartPoint.Y - EndPoint.Y))
                        {
                            // Pointer to the right of the source: the first leg starts on the
                            // source's right side, 48 to the right of StartPoint, and runs toward
                            // the pointer.
                            if (StartPoint.X < EndPoint.X)
                            {
                                // Worked example: StartPoint (100,100) and pointer (300,150) give
                                // Line_Start (148,100). Line_End on the next line takes
                                // Line_Start's Y and the pointer's X, so it is (300,100) and the
                                // first leg is exactly horizontal.
                                Line_Start = new StylusPoint(StartPoint.X + 48, StartPoint.Y);
                                Line_End = new StylusPoint(EndPoint.X, Line_Start.Y);
                                // ppp1 is a copy of Line_End. Adding it right after Line_End makes
                                // a zero-length segment, which does not change how the polyline
                                // looks.
                                StylusPoint ppp1 = Line_End;

                                // The point list is rebuilt on every move. Its order is the
                                // drawing order of one continuous polyline: horizontal leg, then
                                // an optional vertical leg to the tip, then the two barbs of the
                                // head.
                                StylusPointCollection points_A = new StylusPointCollection();
                                points_A.Add(Line_Start);
                                points_A.Add(Line_End);

                                // Only a vertical gap above 20 adds a second, vertical leg down or
                                // up to the pointer. With a gap of 20 or less the arrow stays
                                // level at the source's height, so small height differences do not
                                // make a short dog-leg. In the example the gap is 50, so a leg
                                // runs from (300,100) down to (300,150).
                                if (Math.Abs(StartPoint.Y - EndPoint.Y) > 20)
                                {
                                    // ppp2 is the tip of the arrow and sits exactly under the
                                    // pointer.
                                    StylusPoint ppp2 = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    points_A.Add(ppp1);
                                    points_A.Add(ppp2);

                                    // Both barbs start at the tip. The polyline goes tip, barb
                                    // one, back to tip, barb two, which draws the V-shaped head
                                    // inside the same stroke as the route.
                                    Cursor1_Start = ppp2;
                                    Cursor2_Start = ppp2;

                                    // A pointer below the source means the last leg runs downward,
                                    // so the barbs sit 6 above the tip and spread 3 to each side,
                                    // and the head points down. In the example the barbs end at
                                    // (297,144) and (303,144).
                                    if (EndPoint.Y > StartPoint.Y)
                                    {
                                        // Cursor1_End and Cursor2_End are fields set one
                                        // coordinate at a time. Each branch sets both X and Y, so
                                        // no value from an earlier move survives into this arrow.
                                        Cursor1_End.Y = EndPoint.Y - 6;
                                        Cursor1_End.X = EndPoint.X - 3;

                                        Cursor2_End.Y = EndPoint.Y - 6;
                                        Cursor2_End.X = EndPoint.X + 3;
                                    }
                                    else
                                    {
                                        // A pointer above the source means the last leg runs
                                        // upward, so the barbs sit 6 below the tip and the head
                                        // points up. Example: StartPoint (100,100), pointer
                                        // (300,40) give tip (300,40) and barbs (297,46) and
                                        // (303,46).
                                        Cursor1_End.Y = EndPoint.Y + 6;
                                        Cursor1_End.X = EndPoint.X - 3;

                                        Cursor2_End.Y = EndPoint.Y + 6;
                                        Cursor2_End.X = EndPoint.X + 3;
                                    }
                                }

                                else
                                {
                                    // Level case: the tip is Line_End, which has the source's Y
                                    // rather than the pointer's. The head can therefore sit up to
                                    // 20 above or below the pointer while the route stays
                                    // straight.
                                    Cursor1_Start = Line_End;
                                    Cursor2_Start = Line_End;

                                    // Barbs 6 left of the tip and 3 above and below it make a head
                                    // pointing right. Example: StartPoint (100,100), pointer
                                    // (300,110) give tip (300,100) and barbs (294,97) and
                                    // (294,103).
                                    Cursor1_End.Y = Line_End.Y - 3;
                                    Cursor1_End.X = Line_End.X - 6;

                                    Cursor2_End.Y = Line_End.Y + 3;
                                    Cursor2_End.X = Line_End.X - 6;
                                }

                                // The head is appended after the route so that it is drawn last,
                                // starting from the tip. If these points came first, the route
                                // would start at the head and the polyline would cross back over
                                // it.
                                points_A.Add(Cursor1_Start);
                                points_A.Add(Cursor1_End);

                                points_A.Add(Cursor2_Start);
                                points_A.Add(Cursor2_End);

                                // A Connector is created only to hold the new Stroke. Only its
                                // ConnectorStroke is used afterwards: it is styled, added to the
                                // canvas and remembered in LastStroke.
                                Connector connector_visual = new Connector
                                {
                                    ConnectorStroke = new Stroke(points_A)
                                };

                                // Height and Width of 4 set the pen size. With the Aqua colour
                                // they match every other arrow drawn in this handler, so previews
                                // and re-routed arrows look the same.
                                connector_visual.ConnectorStroke.DrawingAttributes.Height = 4;
                                connector_visual.ConnectorStroke.DrawingAttributes.Width = 4;
                                connector_visual.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                // IsHighlighter makes WPF draw the stroke translucent and
                                // underneath ordinary ink strokes.
                                connector_visual.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                // Adding the stroke to WorkSpace.Strokes makes the preview appear
                                // at once as an ordinary stroke in the canvas collection.
                                WorkSpace.Strokes.Add(connector_visual.ConnectorStroke);

                                // LastStroke is what the next move removes at the top of this
                                // pass. Every preview branch ends by setting it, so it always
                                // refers to the one preview on the canvas.
                                LastStroke = connector_visual.ConnectorStroke;

                            }
                            else
                            {
                                // Pointer to the left of the source: the first leg starts on the
                                // source's left side, 48 left of StartPoint. Example: StartPoint
                                // (300,100) and pointer (100,160) give Line_Start (252,100) and
                                // Line_End (100,100).
                                Line_Start = new StylusPoint(StartPoint.X - 48, StartPoint.Y);
                                Line_End = new StylusPoint(EndPoint.X, Line_Start.Y);
                                StylusPoint ppp1 = Line_End;

                                // The list starts with the horizontal leg running leftward. The
                                // vertical leg and the head are appended below depending on the
                                // gap.
                                StylusPointCollection points_A = new StylusPointCollection();
                                points_A.Add(Line_Start);
                                points_A.Add(Line_End);
                                // Uses the same threshold of 20 as the rightward case. In the
                                // example the gap is 60, so the route continues down to the tip
                                // (100,160), and the barbs end at (97,154) and (103,154).
                                if (Math.Abs(StartPoint.Y - EndPoint.Y) > 20)
                                {
                                    StylusPoint ppp2 = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    points_A.Add(ppp1);
                                    points_A.Add(ppp2);

                                    Cursor1_Start = ppp2;
                                    Cursor2_Start = ppp2;

                                    // The head direction depends only on whether the pointer is
                                    // below or above StartPoint, not on which side it is on,
                                    // because the last leg is vertical.
                                    if (EndPoint.Y > StartPoint.Y)
                                    {
                                        Cursor1_End.Y = EndPoint.Y - 6;
                                        Cursor1_End.X = EndPoint.X - 3;

                                        Cursor2_End.Y = EndPoint.Y - 6;
                                        Cursor2_End.X = EndPoint.X + 3;
                                    }
                                    else
                                    {
                                        Cursor1_End.Y = EndPoint.Y + 6;
                                        Cursor1_End.X = EndPoint.X - 3;

                                        Cursor2_End.Y = EndPoint.Y + 6;
                                        Cursor2_End.X = EndPoint.X + 3;
                                    }
                                }

                                else
                                {
                                    // Level case with the head pointing left: the barbs sit 6 to
                                    // the right of the tip. Example: StartPoint (300,100), pointer
                                    // (100,95) give tip (100,100) and barbs (106,97) and
                                    // (106,103).
                                    Cursor1_Start = Line_End;
                                    Cursor2_Start = Line_End;

                                    Cursor1_End.Y = Line_End.Y - 3;
                                    Cursor1_End.X = Line_End.X + 6;

                                    Cursor2_End.Y = Line_End.Y + 3;
                                    Cursor2_End.X = Line_End.X + 6;
                                }

                                // The head points are appended in the same order as in every other
                                // branch: tip, first barb, tip, second barb.
                                points_A.Add(Cursor1_Start);
                                points_A.Add(Cursor1_End);

                                points_A.Add(Cursor2_Start);
                                points_A.Add(Cursor2_End);

                                Connector connector_visual = new Connector
                                {
                                    ConnectorStroke = new Stroke(points_A)
                                };

                                connector_visual.ConnectorStroke.DrawingAttributes.Height = 4;
                                connector_visual.ConnectorStroke.DrawingAttributes.Width = 4;
                                connector_visual.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                connector_visual.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                // The leftward preview replaces the previous one on the canvas.
                                WorkSpace.Strokes.Add(connector_visual.ConnectorStroke);

                                // LastStroke now refers to the leftward preview, so the next move
                                // removes it.
                                LastStroke = connector_visual.ConnectorStroke;
                            }
                        }

                        else
                        {
                            // Vertical-first routing. WPF Y grows downward, so StartPoint.Y
                            // greater than EndPoint.Y means the pointer is above the source, and
                            // the route leaves through the top.
                            if (StartPoint.Y > EndPoint.Y)
                            {
                                // 27 above StartPoint is the top side, using the ActionRectangle
                                // offset. Example: StartPoint (100,200), pointer (160,50) give
                                // Line_Start (100,173) and Line_End (100,50), a leg straight up.
                                Line_Start = new StylusPoint(StartPoint.X, StartPoint.Y - 27);
                                Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);
                                // ppp1 repeats the corner where the vertical leg meets the
                                // optional horizontal leg.
                                StylusPoint ppp1 = Line_End;

                                StylusPointCollection points_A = new StylusPointCollection();
                                points_A.Add(Line_Start);
                                points_A.Add(Line_End);
                                // A sideways gap above 20 adds a horizontal leg from
                                // (Line_Start.X, EndPoint.Y) to the pointer. In the example the
                                // gap is 60, so the tip is (160,50).
                                if (Math.Abs(StartPoint.X - EndPoint.X) > 20)
                                {
                                    StylusPoint ppp2 = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    points_A.Add(ppp1);
                                    points_A.Add(ppp2);

                                    Cursor1_Start = ppp2;
                                    Cursor2_Start = ppp2;

                                    // Pointer right of the source: the last leg runs right, so the
                                    // barbs sit 6 left of the tip and 3 above and below it. In the
                                    // example they end at (154,47) and (154,53).
                                    if (EndPoint.X > StartPoint.X)
                                    {
                                        Cursor1_End.Y = EndPoint.Y - 3;
                                        Cursor1_End.X = EndPoint.X - 6;

                                        Cursor2_End.Y = EndPoint.Y + 3;
                                        Cursor2_End.X = EndPoint.X - 6;
                                    }
                                    else
                                    {
                                        // Pointer left of the source: the barbs sit 6 right of the
                                        // tip, so the head points left. Example: tip (40,50) gives
                                        // barbs (46,47) and (46,53).
                                        Cursor1_End.Y = EndPoint.Y - 3;
                                        Cursor1_End.X = EndPoint.X + 6;

                                        Cursor2_End.Y = EndPoint.Y + 3;
                                        Cursor2_End.X = EndPoint.X + 6;
                                    }
                                }

                                else
                                {
                                    // Sideways gap of 20 or less: the arrow is one vertical line
                                    // that ends at Line_End, directly above Line_Start. It does
                                    // not end exactly under the pointer.
                                    Cursor1_Start = Line_End;
                                    Cursor2_Start = Line_End;

                                    // Barbs 6 below the tip and 3 to each side make a head
                                    // pointing up. Example: StartPoint (100,200), pointer (110,50)
                                    // give tip (100,50) and barbs (103,56) and (97,56).
                                    Cursor1_End.Y = Line_End.Y + 6;
                                    Cursor1_End.X = Line_End.X + 3;

                                    Cursor2_End.Y = Line_End.Y + 6;
                                    Cursor2_End.X = Line_End.X - 3;
                                }

                                points_A.Add(Cursor1_Start);
                                points_A.Add(Cursor1_End);

                                points_A.Add(Cursor2_Start);
                                points_A.Add(Cursor2_End);

                                Connector connector_visual = new Connector
                                {
                                    ConnectorStroke = new Stroke(points_A)
                                };

                                connector_visual.ConnectorStroke.DrawingAttributes.Height = 4;
                                connector_visual.ConnectorStroke.DrawingAttributes.Width = 4;
                                connector_visual.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                connector_visual.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                // Shows the upward preview; like every preview branch, it is then
                                // recorded in LastStroke.
                                WorkSpace.Strokes.Add(connector_visual.ConnectorStroke);

                                LastStroke = connector_visual.ConnectorStroke;

                            }

                            else
                            {
                                // Pointer below or level with the source: the route leaves through
                                // the bottom, 27 below StartPoint. Example: StartPoint (100,100),
                                // pointer (70,250) give Line_Start (100,127) and Line_End
                                // (100,250).
                                Line_Start = new StylusPoint(StartPoint.X, StartPoint.Y + 27);
                                Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);
                                StylusPoint ppp1 = Line_End;

                                StylusPointCollection points_A = new StylusPointCollection();
                                points_A.Add(Line_Start);
                                points_A.Add(Line_End);
                                // In the example the sideways gap is 30, above 20, so a horizontal
                                // leg runs from (100,250) to the tip (70,250).
                                if (Math.Abs(StartPoint.X - EndPoint.X) > 20)
                                {
                                    StylusPoint ppp2 = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    points_A.Add(ppp1);
                                    points_A.Add(ppp2);

                                    Cursor1_Start = ppp2;
                                    Cursor2_Start = ppp2;

                                    // The pointer is left of the source in the example, so the
                                    // else branch sets the barbs at (76,247) and (76,253), and the
                                    // head points left.
                                    if (EndPoint.X > StartPoint.X)
                                    {
                                        Cursor1_End.Y = EndPoint.Y - 3;
                                        Cursor1_End.X = EndPoint.X - 6;

                                        Cursor2_End.Y = EndPoint.Y + 3;
                                        Cursor2_End.X = EndPoint.X - 6;
                                    }
                                    else
                                    {
                                        Cursor1_End.Y = EndPoint.Y - 3;
                                        Cursor1_End.X = EndPoint.X + 6;

                                        Cursor2_End.Y = EndPoint.Y + 3;
                                        Cursor2_End.X = EndPoint.X + 6;
                                    }
                                }

                                else
                                {
                                    // Small sideways gap: a single vertical line down to Line_End,
                                    // keeping the source's X.
                                    Cursor1_Start = Line_End;
                                    Cursor2_Start = Line_End;

                                    // Barbs 6 above the tip make a head pointing down. Example:
                                    // StartPoint (100,100), pointer (105,250) give tip (100,250)
                                    // and barbs (103,244) and (97,244).
                                    Cursor1_End.Y = Line_End.Y - 6;
                                    Cursor1_End.X = Line_End.X + 3;

                                    Cursor2_End.Y = Line_End.Y - 6;
                                    Cursor2_End.X = Line_End.X - 3;
                                }


                                // Head points follow the route, so the whole downward arrow is
                                // still a single polyline.
                                points_A.Add(Cursor1_Start);
                                points_A.Add(Cursor1_End);

                                points_A.Add(Cursor2_Start);
                                points_A.Add(Cursor2_End);

                                Connector connector_visual = new Connector
                                {
                                    ConnectorStroke = new Stroke(points_A)
                                };

                                connector_visual.ConnectorStroke.DrawingAttributes.Height = 4;
                                connector_visual.ConnectorStroke.DrawingAttributes.Width = 4;
                                connector_visual.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                connector_visual.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                // The downward preview replaces the old one; LastStroke keeps it
                                // for removal on the next move.
                                WorkSpace.Strokes.Add(connector_visual.ConnectorStroke);

                                LastStroke = connector_visual.ConnectorStroke;
                            }
                        }
                    }
                    else
                    {
                        // Branch for ConnectType 2, which leaves the source 120 to the side or 100
                        // above or below. End is a local tip point, declared once here and
                        // assigned only in the branches that draw a bent route.
                        StylusPoint End;

                        // Same axis test as for the smaller source. A tie again goes to the
                        // vertical branch.
                        if (Math.Abs(StartPoint.X - EndPoint.X) > Math.Abs(StartPoint.Y - EndPoint.Y))
                        {
                            if (StartPoint.X < EndPoint.X)
                            {
                                // Right side of the source, 120 from StartPoint. Example:
                                // StartPoint (100,300), pointer (500,400) give Line_Start
                                // (220,300), End (500,400) and Line_End (500,300).
                                Line_Start = new StylusPoint(StartPoint.X + 120, StartPoint.Y);
                                End = new StylusPoint(EndPoint.X, EndPoint.Y);
                                Line_End = new StylusPoint(EndPoint.X, Line_Start.Y);
                                StylusPoint ppp1 = Line_End;

                                StylusPointCollection points_A = new StylusPointCollection();
                                points_A.Add(Line_Start);
                                points_A.Add(Line_End);

                                // In the example the gap of 100 is above 20, so the route turns
                                // down to End, and the barbs end at (497,394) and (503,394).
                                if (Math.Abs(StartPoint.Y - EndPoint.Y) > 20)
                                {
                                    points_A.Add(ppp1);
                                    points_A.Add(End);

                                    Cursor1_Start = End;
                                    Cursor2_Start = End;

                                    if (EndPoint.Y > StartPoint.Y)
                                    {
                                        Cursor1_End.Y = EndPoint.Y - 6;
                                        Cursor1_End.X = EndPoint.X - 3;

                                        Cursor2_End.Y = EndPoint.Y - 6;
                                        Cursor2_End.X = EndPoint.X + 3;
                                    }
                                    else
                                    {
                                        Cursor1_End.Y = EndPoint.Y + 6;
                                        Cursor1_End.X = EndPoint.X - 3;

                                        Cursor2_End.Y = EndPoint.Y + 6;
                                        Cursor2_End.X = EndPoint.X + 3;
                                    }
                                }

                                else
                                {
                                    // Level case: the tip is Line_End, at the source's height,
                                    // with the head pointing right and barbs 6 to its left.
                                    Cursor1_Start = Line_End;
                                    Cursor2_Start = Line_End;

                                    Cursor1_End.Y = Line_End.Y - 3;
                                    Cursor1_End.X = Line_End.X - 6;

                                    Cursor2_End.Y = Line_End.Y + 3;
                                    Cursor2_End.X = Line_End.X - 6;
                                }

                                // The head is appended after the route, as in the smaller-source
                                // branches.
                                points_A.Add(Cursor1_Start);
                                points_A.Add(Cursor1_End);

                                points_A.Add(Cursor2_Start);
                                points_A.Add(Cursor2_End);

                                Connector connector_visual = new Connector
                                {
                                    ConnectorStroke = new Stroke(points_A)
                                };

                                connector_visual.ConnectorStroke.DrawingAttributes.Height = 4;
                                connector_visual.ConnectorStroke.DrawingAttributes.Width = 4;
                                connector_visual.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                connector_visual.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                // Adds the preview drawn from a ConnectType 2 source. It is
                                // remembered in the same LastStroke field used by the other
                                // previews.
                                WorkSpace.Strokes.Add(connector_visual.ConnectorStroke);

                                LastStroke = connector_visual.ConnectorStroke;


                            }
                            else
                            {
                                // Pointer to the left of a ConnectType 2 source. Example:
                                // StartPoint (600,300), pointer (200,250) give End (200,250),
                                // Line_Start (480,300) and Line_End (200,300).
                                End = new StylusPoint(EndPoint.X, EndPoint.Y);
                                Line_Start = new StylusPoint(StartPoint.X - 120, StartPoint.Y);
                                Line_End = new StylusPoint(EndPoint.X, Line_Start.Y);
                                StylusPoint ppp1 = Line_End;

                                StylusPointCollection points_A = new StylusPointCollection();
                                points_A.Add(Line_Start);
                                points_A.Add(Line_End);
                                // The gap of 50 is above 20 and the pointer is above the source,
                                // so the last leg runs up to End, and the barbs end at (197,256)
                                // and (203,256).
                                if (Math.Abs(StartPoint.Y - EndPoint.Y) > 20)
                                {
                                    points_A.Add(ppp1);
                                    points_A.Add(End);

                                    Cursor1_Start = End;
                                    Cursor2_Start = End;

                                    if (EndPoint.Y > StartPoint.Y)
                                    {
                                        Cursor1_End.Y = EndPoint.Y - 6;
                                        Cursor1_End.X = EndPoint.X - 3;

                                        Cursor2_End.Y = EndPoint.Y - 6;
                                        Cursor2_End.X = EndPoint.X + 3;
                                    }
                                    else
                                    {
                                        Cursor1_End.Y = EndPoint.Y + 6;
                                        Cursor1_End.X = EndPoint.X - 3;

                                        Cursor2_End.Y = EndPoint.Y + 6;
                                        Cursor2_End.X = EndPoint.X + 3;
                                    }
                                }

                                else
                                {
                                    // Level case pointing left: the barbs sit 6 right of the tip,
                                    // which is Line_End.
                                    Cursor1_Start = Line_End;
                                    Cursor2_Start = Line_End;

                                    Cursor1_End.Y = Line_End.Y - 3;
                                    Cursor1_End.X = Line_End.X + 6;

                                    Cursor2_End.Y = Line_End.Y + 3;
                                    Cursor2_End.X = Line_End.X + 6;
                                }

                                points_A.Add(Cursor1_Start);
                                points_A.Add(Cursor1_End);

                                points_A.Add(Cursor2_Start);
                                points_A.Add(Cursor2_End);

                                Connector connector_visual = new Connector
                                {
                                    ConnectorStroke = new Stroke(points_A)
                                };

                                connector_visual.ConnectorStroke.DrawingAttributes.Height = 4;
                                connector_visual.ConnectorStroke.DrawingAttributes.Width = 4;
                                connector_visual.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                connector_visual.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                // The leftward preview is shown and stored in LastStroke for
                                // removal on the next move.
                                WorkSpace.Strokes.Add(connector_visual.ConnectorStroke);

                                LastStroke = connector_visual.ConnectorStroke;
                            }
                        }

                        else
                        {
                            // Pointer above a ConnectType 2 source: the route leaves through the
                            // top, 100 above StartPoint. Example: StartPoint (200,500), pointer
                            // (350,100) give Line_Start (200,400) and Line_End (200,100).
                            if (StartPoint.Y > EndPoint.Y)
                            {
                                Line_Start = new StylusPoint(StartPoint.X, StartPoint.Y - 100);
                                Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);
                                StylusPoint ppp1 = Line_End;

                                StylusPointCollection points_A = new StylusPointCollection();
                                points_A.Add(Line_Start);
                                points_A.Add(Line_End);
                                // The gap of 150 is above 20, so End (350,100) becomes the tip. In
                                // this branch End is assigned only here, because the straight case
                                // below ends at Line_End instead.
                                if (Math.Abs(StartPoint.X - EndPoint.X) > 20)
                                {
                                    End = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    points_A.Add(ppp1);
                                    points_A.Add(End);

                                    Cursor1_Start = End;
                                    Cursor2_Start = End;

                                    // Pointer to the right: the head points right, and in the
                                    // example the barbs end at (344,97) and (344,103).
                                    if (EndPoint.X > StartPoint.X)
                                    {
                                        Cursor1_End.Y = EndPoint.Y - 3;
                                        Cursor1_End.X = EndPoint.X - 6;

                                        Cursor2_End.Y = EndPoint.Y + 3;
                                        Cursor2_End.X = EndPoint.X - 6;
                                    }
                                    else
                                    {
                                        Cursor1_End.Y = EndPoint.Y - 3;
                                        Cursor1_End.X = EndPoint.X + 6;

                                        Cursor2_End.Y = EndPoint.Y + 3;
                                        Cursor2_End.X = EndPoint.X + 6;
                                    }
                                }

                                else
                                {
                                    // Small sideways gap: the arrow goes straight up to Line_End,
                                    // with the barbs 6 below the tip so the head points up.
                                    Cursor1_Start = Line_End;
                                    Cursor2_Start = Line_End;

                                    Cursor1_End.Y = Line_End.Y + 6;
                                    Cursor1_End.X = Line_End.X + 3;

                                    Cursor2_End.Y = Line_End.Y + 6;
                                    Cursor2_End.X = Line_End.X - 3;
                                }

                                points_A.Add(Cursor1_Start);
                                points_A.Add(Cursor1_End);

                                points_A.Add(Cursor2_Start);
                                points_A.Add(Cursor2_End);

                                Connector connector_visual = new Connector
                                {
                                    ConnectorStroke = new Stroke(points_A)
                                };

                                connector_visual.ConnectorStroke.DrawingAttributes.Height = 4;
                                connector_visual.ConnectorStroke.DrawingAttributes.Width = 4;
                                connector_visual.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                connector_visual.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                WorkSpace.Strokes.Add(connector_visual.ConnectorStroke);

                                LastStroke = connector_visual.ConnectorStroke;
                            }

                            else
                            {
                                // Pointer below or level with a ConnectType 2 source: the route
                                // leaves through the bottom, 100 below StartPoint. Example:
                                // StartPoint (200,100), pointer (50,500) give Line_Start (200,200)
                                // and Line_End (200,500).
                                Line_Start = new StylusPoint(StartPoint.X, StartPoint.Y + 100);
                                Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);
                                StylusPoint ppp1 = Line_End;

                                StylusPointCollection points_A = new StylusPointCollection();
                                points_A.Add(Line_Start);
                                points_A.Add(Line_End);
                                // The gap of 150 is above 20, so the tip is (50,500). The pointer
                                // is to the left, so the barbs end at (56,497) and (56,503).
                                if (Math.Abs(StartPoint.X - EndPoint.X) > 20)
                                {
                                    StylusPoint ppp2 = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    points_A.Add(ppp1);
                                    points_A.Add(ppp2);

                                    Cursor1_Start = ppp2;
                                    Cursor2_Start = ppp2;

                                    if (EndPoint.X > StartPoint.X)
                                    {
                                        Cursor1_End.Y = EndPoint.Y - 3;
                                        Cursor1_End.X = EndPoint.X - 6;

                                        Cursor2_End.Y = EndPoint.Y + 3;
                                        Cursor2_End.X = EndPoint.X - 6;
                                    }
                                    else
                                    {
                                        Cursor1_End.Y = EndPoint.Y - 3;
                                        Cursor1_End.X = EndPoint.X + 6;

                                        Cursor2_End.Y = EndPoint.Y + 3;
                                        Cursor2_End.X = EndPoint.X + 6;
                                    }
                                }

                                else
                                {
                                    // Small sideways gap: straight down to Line_End, with the
                                    // barbs 6 above the tip so the head points down.
                                    Cursor1_Start = Line_End;
                                    Cursor2_Start = Line_End;

                                    Cursor1_End.Y = Line_End.Y - 6;
                                    Cursor1_End.X = Line_End.X + 3;

                                    Cursor2_End.Y = Line_End.Y - 6;
                                    Cursor2_End.X = Line_End.X - 3;
                                }


                                points_A.Add(Cursor1_Start);
                                points_A.Add(Cursor1_End);

                                points_A.Add(Cursor2_Start);
                                points_A.Add(Cursor2_End);

                                Connector connector_visual = new Connector
                                {
                                    ConnectorStroke = new Stroke(points_A)
                                };

                                connector_visual.ConnectorStroke.DrawingAttributes.Height = 4;
                                connector_visual.ConnectorStroke.DrawingAttributes.Width = 4;
                                connector_visual.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                connector_visual.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                WorkSpace.Strokes.Add(connector_visual.ConnectorStroke);

                                // Last preview branch. Every path through the preview pass ends by
                                // setting LastStroke.
                                LastStroke = connector_visual.ConnectorStroke;
                            }
                        }
                    }

                }




                // Drag pass: re-routes the arrows attached to MoveTarget. It reads the InkCanvas
                // Left and Top of the blocks as they are when this handler runs, so the arrows
                // follow wherever the block has been placed by then.
                if (_isDragging)
                {
                    // ItemMoveType 1 means MoveTarget is an ActionRectangle. Its incoming arrow is
                    // redrawn first, then its outgoing arrow, on the same move.
                    if (ItemMoveType == 1)
                    {

                        // The as-cast gives null for any other type, and the result is used
                        // without a check. ItemMoveType therefore has to agree with the actual
                        // type of MoveTarget.
                        ActionRectangle temp_rec = MoveTarget as ActionRectangle;

                        // Item_be_Connected marks a block that has an arrow coming into it.
                        // _Item_Connected_From is the connector for that arrow, and its Parent is
                        // the source block.
                        if (temp_rec.Item_be_Connected)
                        {

                            // These locals hide the fields with the same names inside this branch.
                            // Routing the incoming arrow therefore never changes the shared point
                            // fields, and each move starts from default points.
                            StylusPoint Line_Start = new StylusPoint();
                            StylusPoint Line_End = new StylusPoint();

                            StylusPoint Cursor1_Start = new StylusPoint();
                            StylusPoint Cursor1_End = new StylusPoint();

                            StylusPoint Cursor2_Start = new StylusPoint();
                            StylusPoint Cursor2_End = new StylusPoint();

                            // Removes the stroke stored on the connector and then the stroke this
                            // pass drew on the last move. This way neither the original arrow nor
                            // an earlier re-route stays on the canvas.
                            WorkSpace.Strokes.Remove(_Item_Connected_From.ConnectorStroke);

                            // Last_Up_Stroke is null until the first time an incoming arrow is
                            // re-routed, so the check skips the removal then.
                            if (Last_Up_Stroke != null)
                                WorkSpace.Strokes.Remove(Last_Up_Stroke);

                            // ConnectionType 1 joins two ActionRectangles. Parent is cast to
                            // ActionRectangle, and both ends use the 48 and 27 offsets.
                            if (_Item_Connected_From.ConnectionType == Connector.linkType.to_child_item_direct)
                            {

                                // Source is the block the arrow comes from. It does not move
                                // during this drag, so only the End side of the route changes from
                                // move to move.
                                ActionRectangle Source = _Item_Connected_From.Parent as ActionRectangle;

                                // Each end is anchored 48 right and 27 down from the block's
                                // top-left corner. The routing below adds or subtracts 48 or 27
                                // again to reach a side, so these numbers act as half the block's
                                // width and half its height.
                                Point Start = new Point(InkCanvas.GetLeft(Source) + 48, InkCanvas.GetTop(Source) + 27);
                                // End is a local Point. The branches below shift it to the moved
                                // block's edge, and that change affects only this local.
                                Point End = new Point(InkCanvas.GetLeft(temp_rec) + 48, InkCanvas.GetTop(temp_rec) + 27);

                                // Horizontal-first when the anchors are farther apart sideways
                                // than vertically. A tie goes to the vertical branch.
                                if (Math.Abs(Start.X - End.X) > Math.Abs(Start.Y - End.Y))
                                {

                                    // Moved block to the right of the source: the arrow leaves
                                    // through the source's right side.
                                    if (Start.X < End.X)
                                    {
                                        // Worked example: Source at (0,0) and moved block at
                                        // (200,100) give Start (48,27) and End (248,127). Then
                                        // Line_Start is (96,27) and Line_End is (248,27).
                                        Line_Start = new StylusPoint(Start.X + 48, Start.Y);
                                        Line_End = new StylusPoint(End.X, Line_Start.Y);
                                        StylusPoint ppp1 = Line_End;

                                        // The points are added inside each branch below, so that
                                        // each case appends its route and head in one place.
                                        StylusPointCollection points_A = new StylusPointCollection();

                                        // A vertical gap above 20 bends the arrow into the top or
                                        // bottom of the moved block. Otherwise it runs level into
                                        // the block's left side.
                                        if (Math.Abs(Start.Y - End.Y) > 20)
                                        {
                                            // Moved block lower than the source: the tip goes to
                                            // its top edge. In the example End.Y becomes 127 - 27
                                            // = 100, so the tip is (248,100).
                                            if (End.Y > Start.Y)
                                            {

                                                End.Y = End.Y - 27;

                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);

                                                // Route: right from the source, a zero-length repeat
                                                // of the corner, then down to the tip.
                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);

                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                // Barbs 6 above the tip make a head pointing down.
                                                // In the example they end at (245,94) and (251,94).
                                                Cursor1_End.Y = End.Y - 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y - 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);

                                            }
                                            else
                                            {
                                                // Moved block higher than the source: the tip goes
                                                // to its bottom edge, 27 below its anchor. Example:
                                                // Start (48,127), End (248,27) give tip (248,54) and
                                                // barbs (245,60) and (251,60).
                                                End.Y = End.Y + 27;

                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);

                                                // Here the barbs are set before the tip is copied
                                                // into Cursor1_Start and Cursor2_Start. The order
                                                // does not matter, because the barbs are worked out
                                                // from End, not from the cursor points.
                                                Cursor1_End.Y = End.Y + 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y + 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);

                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Level case: the tip is the moved block's left side,
                                            // 48 left of its anchor, at the source's height
                                            // Line_Start.Y even when the anchors differ by up to
                                            // 20. Example: Start (48,27), End (248,40) give tip
                                            // (200,27).
                                            End.X = End.X - 48;
                                            // This route has no corner, so only Line_Start and the
                                            // tip come before the head.
                                            StylusPoint ppp2 = new StylusPoint(End.X, Line_Start.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            // Barbs 6 left of the tip make a head pointing right.
                                            // In the example they end at (194,24) and (194,30).
                                            Cursor1_End.Y = ppp2.Y - 3;
                                            Cursor1_End.X = ppp2.X - 6;

                                            Cursor2_End.Y = ppp2.Y + 3;
                                            Cursor2_End.X = ppp2.X - 6;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);

                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        // The new route becomes the stroke held by the moved
                                        // block's _connect_from connector.
                                        temp_rec._connect_from.ConnectorStroke = new Stroke(points_A);

                                        // Same pen as the preview arrows: size 4, aqua,
                                        // highlighter.
                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        // Shows the re-routed incoming arrow.
                                        WorkSpace.Strokes.Add(temp_rec._connect_from.ConnectorStroke);

                                        // Remembered in Last_Up_Stroke so the next move removes it
                                        // before drawing again.
                                        Last_Up_Stroke = temp_rec._connect_from.ConnectorStroke;



                                    }
                                    else
                                    {
                                        // Moved block to the left: the arrow leaves through the
                                        // source's left side, 48 left of its anchor. Example:
                                        // Start (300,27), End (50,100) give Line_Start (252,27)
                                        // and Line_End (50,27).
                                        Line_Start = new StylusPoint(Start.X - 48, Start.Y);
                                        Line_End = new StylusPoint(End.X, Line_Start.Y);

                                        StylusPointCollection points_A = new StylusPointCollection();

                                        // In the example the vertical gap of 73 is above 20 and
                                        // the block is lower, so End.Y becomes 73 and the tip is
                                        // (50,73).
                                        if (Math.Abs(Start.Y - End.Y) > 20)
                                        {
                                            if (End.Y > Start.Y)
                                            {
                                                // Tip on the moved block's top edge, with the barbs
                                                // 6 above it so the head points down.
                                                End.Y = End.Y - 27;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y - 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);



                                            }
                                            else
                                            {
                                                // Moved block higher: the tip is on its bottom edge,
                                                // with the barbs 6 below so the head points up.
                                                End.Y = End.Y + 27;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y + 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y + 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);


                                            }
                                        }
                                        else
                                        {
                                            // Level case: the tip is on the moved block's right
                                            // side, 48 right of its anchor, at the source's
                                            // height. Example: Start (300,27), End (50,35) give
                                            // tip (98,27) and barbs (104,24) and (104,30).
                                            End.X = End.X + 48;
                                            StylusPoint ppp2 = new StylusPoint(End.X, Line_Start.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y - 3;
                                            Cursor1_End.X = ppp2.X + 6;

                                            Cursor2_End.Y = ppp2.Y + 3;
                                            Cursor2_End.X = ppp2.X + 6;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);
                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        // The leftward route is stored on the connector, shown,
                                        // and then tracked like the rightward one.
                                        temp_rec._connect_from.ConnectorStroke = new Stroke(points_A);

                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(temp_rec._connect_from.ConnectorStroke);

                                        Last_Up_Stroke = temp_rec._connect_from.ConnectorStroke;
                                    }

                                }

                                else
                                {
                                    // Vertical-first with the moved block above the source: the
                                    // arrow leaves through the source's top, 27 above its anchor.
                                    if (Start.Y > End.Y)
                                    {
                                        // Example: Start (48,227), End (200,27) give Line_Start
                                        // (48,200) and Line_End (48,27). The sideways distance of
                                        // 152 is not larger than the vertical 200, which is why
                                        // this branch runs.
                                        Line_Start = new StylusPoint(Start.X, Start.Y - 27);
                                        Line_End = new StylusPoint(Line_Start.X, End.Y);

                                        StylusPointCollection points_A = new StylusPointCollection();

                                        // A sideways gap above 20 ends the arrow with a horizontal
                                        // leg into the moved block's left or right side. Otherwise
                                        // the arrow runs straight up into its bottom.
                                        if (Math.Abs(Start.X - End.X) > 20)
                                        {
                                            // Moved block to the right: the tip is its left side,
                                            // End.X - 48. In the example the tip is (152,27), and
                                            // the barbs end at (146,24) and (146,30).
                                            if (End.X > Start.X)
                                            {
                                                End.X = End.X - 48;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X - 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X - 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);


                                            }
                                            else
                                            {
                                                // Moved block to the left: the tip is its right
                                                // side, End.X + 48, with the barbs 6 to the right so
                                                // the head points left.
                                                End.X = End.X + 48;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X + 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X + 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Small sideways gap: the arrow runs straight up from
                                            // Line_Start and ends at the moved block's bottom
                                            // edge, End.Y + 27, keeping the source's X. Example:
                                            // Start (48,227), End (60,27) give tip (48,54) and
                                            // barbs (51,60) and (45,60).
                                            End.Y = End.Y + 27;
                                            StylusPoint ppp2 = new StylusPoint(Line_Start.X, End.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y + 6;
                                            Cursor1_End.X = ppp2.X + 3;

                                            Cursor2_End.Y = ppp2.Y + 6;
                                            Cursor2_End.X = ppp2.X - 3;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);

                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        // The upward route is stored, shown and tracked in
                                        // Last_Up_Stroke.
                                        temp_rec._connect_from.ConnectorStroke = new Stroke(points_A);

                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(temp_rec._connect_from.ConnectorStroke);

                                        Last_Up_Stroke = temp_rec._connect_from.ConnectorStroke;
                                    }

                                    else
                                    {
                                        // Moved block below or level with the source: the arrow
                                        // leaves through the source's bottom, 27 below its anchor.
                                        Line_Start = new StylusPoint(Start.X, Start.Y + 27);
                                        Line_End = new StylusPoint(Line_Start.X, End.Y);

                                        // ppp1 is declared once here for both bent sub-branches.
                                        // It is the corner where the vertical leg turns sideways.
                                        StylusPoint ppp1 = Line_End;
                                        StylusPointCollection points_A = new StylusPointCollection();

                                        // Example: Start (248,27), End (100,227) give Line_Start
                                        // (248,54) and Line_End (248,227). The sideways gap of 148
                                        // is above 20 and the block is to the left, so the tip is
                                        // (148,227) and the barbs end at (154,224) and (154,230).
                                        if (Math.Abs(Start.X - End.X) > 20)
                                        {
                                            if (End.X > Start.X)
                                            {
                                                // Moved block to the right: the tip is on its left
                                                // side, with the head pointing right.
                                                End.X = End.X - 48;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X - 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X - 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                End.X = End.X + 48;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X + 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X + 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Straight down: the tip is the moved block's top
                                            // edge, End.Y - 27, at the source's X, with the barbs
                                            // 6 above so the head points down.
                                            End.Y = End.Y - 27;
                                            StylusPoint ppp2 = new StylusPoint(Line_Start.X, End.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y - 6;
                                            Cursor1_End.X = ppp2.X + 3;

                                            Cursor2_End.Y = ppp2.Y - 6;
                                            Cursor2_End.X = ppp2.X - 3;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);

                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        // The downward route is stored, shown and tracked like the
                                        // others.
                                        temp_rec._connect_from.ConnectorStroke = new Stroke(points_A);

                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(temp_rec._connect_from.ConnectorStroke);

                                        Last_Up_Stroke = temp_rec._connect_from.ConnectorStroke;
                                    }
                                }

                            }

                            else if (_Item_Connected_From.ConnectionType == Connector.linkType.from_LoopEndItem_direct)
                            {
                                // ConnectionType 4: the arrow comes from a LoopItemVerLabView,
                                // whose anchor and side offsets are 120 and 100. The moved
                                // ActionRectangle end still uses 48 and 27.
                                LoopItemVerLabView Source = _Item_Connected_From.Parent as LoopItemVerLabView;

                                // Example: a loop at (0,0) and the moved block at (400,150) give
                                // Start (120,100) and End (448,177).
                                Point Start = new Point(InkCanvas.GetLeft(Source) + 120, InkCanvas.GetTop(Source) + 100);
                                Point End = new Point(InkCanvas.GetLeft(temp_rec) + 48, InkCanvas.GetTop(temp_rec) + 27);

                                // In the example the sideways distance of 328 is larger than the
                                // vertical 77, so the arrow leaves through the loop's side.
                                if (Math.Abs(Start.X - End.X) > Math.Abs(Start.Y - End.Y))
                                {
                                    if (Start.X < End.X)
                                    {
                                        // Right side of the loop, 120 from its anchor. In the
                                        // example Line_Start is (240,100) and Line_End is
                                        // (448,100).
                                        Line_Start = new StylusPoint(Start.X + 120, Start.Y);
                                        StylusPointCollection points_A = new StylusPointCollection();
                                        Line_End = new StylusPoint(End.X, Line_Start.Y);
                                        StylusPoint ppp1 = Line_End;



                                        // The gap of 77 is above 20 and the block is lower, so the
                                        // tip moves to its top edge (448,150), and the barbs end
                                        // at (445,144) and (451,144).
                                        if (Math.Abs(Start.Y - End.Y) > 20)
                                        {
                                            if (End.Y > Start.Y)
                                            {

                                                End.Y = End.Y - 27;

                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);

                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y - 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);

                                            }
                                            else
                                            {
                                                End.Y = End.Y + 27;

                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);

                                                Cursor1_End.Y = End.Y + 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y + 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);

                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Level case: the tip is the block's left side at the
                                            // loop's height, with the head pointing right.
                                            End.X = End.X - 48;
                                            StylusPoint ppp2 = new StylusPoint(End.X, Line_Start.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y - 3;
                                            Cursor1_End.X = ppp2.X - 6;

                                            Cursor2_End.Y = ppp2.Y + 3;
                                            Cursor2_End.X = ppp2.X - 6;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);

                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        // The route is stored on the moved block's connector and
                                        // then shown.
                                        temp_rec._connect_from.ConnectorStroke = new Stroke(points_A);

                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(temp_rec._connect_from.ConnectorStroke);

                                        // Remembered in Last_Up_Stroke, like every incoming
                                        // re-route.
                                        Last_Up_Stroke = temp_rec._connect_from.ConnectorStroke;

                                    }
                                    else
                                    {
                                        // Block to the left of the loop: the arrow leaves through
                                        // the loop's left side, 120 left of its anchor. Example:
                                        // Start (520,100), End (148,150) give Line_Start (400,100)
                                        // and Line_End (148,100).
                                        Line_Start = new StylusPoint(Start.X - 120, Start.Y);
                                        StylusPointCollection points_A = new StylusPointCollection();
                                        Line_End = new StylusPoint(End.X, Line_Start.Y);


                                        // In the example the gap of 50 is above 20 and the block
                                        // is lower, so the tip is (148,123), the block's top edge.
                                        if (Math.Abs(Start.Y - End.Y) > 20)
                                        {
                                            if (End.Y > Start.Y)
                                            {
                                                End.Y = End.Y - 27;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y - 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);



                                            }
                                            else
                                            {
                                                End.Y = End.Y + 27;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y + 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y + 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);


                                            }
                                        }
                                        else
                                        {
                                            // Level case: the tip is on the block's right side,
                                            // End.X + 48, with the head pointing left.
                                            End.X = End.X + 48;
                                            StylusPoint ppp2 = new StylusPoint(End.X, Line_Start.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y - 3;
                                            Cursor1_End.X = ppp2.X + 6;

                                            Cursor2_End.Y = ppp2.Y + 3;
                                            Cursor2_End.X = ppp2.X + 6;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);
                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        temp_rec._connect_from.ConnectorStroke = new Stroke(points_A);

                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(temp_rec._connect_from.ConnectorStroke);

                                        Last_Up_Stroke = temp_rec._connect_from.ConnectorStroke;
                                    }

                                }

                                else
                                {
                                    // Vertical-first with the block above the loop: the arrow
                                    // leaves through the loop's top, 100 above its anchor.
                                    // Example: Start (120,500), End (200,177) give Line_Start
                                    // (120,400) and Line_End (120,177).
                                    if (Start.Y > End.Y)
                                    {
                                        Line_Start = new StylusPoint(Start.X, Start.Y - 100);
                                        Line_End = new StylusPoint(Line_Start.X, End.Y);

                                        StylusPointCollection points_A = new StylusPointCollection();

                                        // In the example the sideways gap of 80 is above 20 and
                                        // the block is to the right, so the tip is (152,177), the
                                        // block's left side.
                                        if (Math.Abs(Start.X - End.X) > 20)
                                        {
                                            if (End.X > Start.X)
                                            {
                                                End.X = End.X - 48;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X - 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X - 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);


                                            }
                                            else
                                            {
                                                End.X = End.X + 48;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X + 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X + 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Small sideways gap: the arrow runs straight up into
                                            // the block's bottom edge, End.Y + 27.
                                            End.Y = End.Y + 27;
                                            StylusPoint ppp2 = new StylusPoint(Line_Start.X, End.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y + 6;
                                            Cursor1_End.X = ppp2.X + 3;

                                            Cursor2_End.Y = ppp2.Y + 6;
                                            Cursor2_End.X = ppp2.X - 3;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);

                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        temp_rec._connect_from.ConnectorStroke = new Stroke(points_A);

                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(temp_rec._connect_from.ConnectorStroke);

                                        Last_Up_Stroke = temp_rec._connect_from.ConnectorStroke;
                                    }

                                    else
                                    {
                                        // Block below or level with the loop: the arrow leaves
                                        // through the loop's bottom, 100 below its anchor.
                                        // Example: Start (120,100), End (60,427) give Line_Start
                                        // (120,200) and Line_End (120,427).
                                        Line_Start = new StylusPoint(Start.X, Start.Y + 100);
                                        Line_End = new StylusPoint(Line_Start.X, End.Y);

                                        StylusPoint ppp1 = Line_End;
                                        StylusPointCollection points_A = new StylusPointCollection();

                                        // In the example the gap of 60 is above 20 and the block
                                        // is to the left, so the tip is (108,427), the block's
                                        // right side, and the head points left.
                                        if (Math.Abs(Start.X - End.X) > 20)
                                        {
                                            if (End.X > Start.X)
                                            {
                                                End.X = End.X - 48;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X - 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X - 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                End.X = End.X + 48;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X + 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X + 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Small sideways gap: the arrow runs straight down
                                            // into the block's top edge, End.Y - 27.
                                            End.Y = End.Y - 27;
                                            StylusPoint ppp2 = new StylusPoint(Line_Start.X, End.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y - 6;
                                            Cursor1_End.X = ppp2.X + 3;

                                            Cursor2_End.Y = ppp2.Y - 6;
                                            Cursor2_End.X = ppp2.X - 3;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);

                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        temp_rec._connect_from.ConnectorStroke = new Stroke(points_A);

                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        temp_rec._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(temp_rec._connect_from.ConnectorStroke);

                                        // Last incoming branch for an ActionRectangle. Every path
                                        // through it stores its stroke in Last_Up_Stroke.
                                        Last_Up_Stroke = temp_rec._connect_from.ConnectorStroke;
                                    }
                                }

                            }

                        }


                        // Item_Connected marks a block with an outgoing arrow. _Item_Connected_To
                        // is that connector, and its Child is the destination. This runs after the
                        // incoming re-route, so a block with both arrows gets both redrawn on the
                        // same move.
                        if (temp_rec.Item_Connected)
                        {

                            // Unlike the incoming branch, this one works on the shared point
                            // fields, and it resets them to default points first.
                            Line_Start = new StylusPoint();
                            Line_End = new StylusPoint();

                            Cursor1_Start = new StylusPoint();
                            Cursor1_End = new StylusPoint();

                            Cursor2_Start = new StylusPoint();
                            Cursor2_End = new StylusPoint();

                            // Removes the stroke stored on the outgoing connector and then the
                            // last outgoing re-route, as was done for the incoming arrow.
                            WorkSpace.Strokes.Remove(_Item_Connected_To.ConnectorStroke);


                            // Last_Down_Stroke is null until the first outgoing re-route, so the
                            // check skips the removal then.
                            if (Last_Down_Stroke != null)
                                WorkSpace.Strokes.Remove(Last_Down_Stroke);


                            // ConnectionType 1: the destination is an ActionRectangle. Both ends
                            // use the 48 and 27 offsets, and the moved block is now the start of
                            // the arrow.
                            if (_Item_Connected_To.ConnectionType == Connector.linkType.to_child_item_direct)
                            {

                                ActionRectangle Target = _Item_Connected_To.Child as ActionRectangle;
                                // Start follows the moved block; End stays at the destination's
                                // anchor.
                                Point Start = new Point(InkCanvas.GetLeft(temp_rec) + 48, InkCanvas.GetTop(temp_rec) + 27);
                                Point End = new Point(InkCanvas.GetLeft(Target) + 48, InkCanvas.GetTop(Target) + 27);

                                // Example: the moved block at (0,0) and the destination at
                                // (300,80) give Start (48,27) and End (348,107). Because 300 is
                                // larger than 80, the route is horizontal-first.
                                if (Math.Abs(Start.X - End.X) > Math.Abs(Start.Y - End.Y))
                                {

                                    if (Start.X < End.X)
                                    {
                                        // Right side of the moved block. In the example Line_Start
                                        // is (96,27) and Line_End is (348,27).
                                        Line_Start = new StylusPoint(Start.X + 48, Start.Y);
                                        Line_End = new StylusPoint(End.X, Line_Start.Y);
                                        StylusPoint ppp1 = Line_End;

                                        StylusPointCollection points_A = new StylusPointCollection();

                                        // In the example the gap of 80 is above 20 and the
                                        // destination is lower, so the tip is its top edge
                                        // (348,80), and the barbs end at (345,74) and (351,74).
                                        if (Math.Abs(Start.Y - End.Y) > 20)
                                        {
                                            if (End.Y > Start.Y)
                                            {

                                                End.Y = End.Y - 27;

                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);

                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y - 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);

                                            }
                                            else
                                            {
                                                // Destination higher than the moved block: the tip
                                                // is on its bottom edge, with the barbs 6 below so
                                                // the head points up.
                                                End.Y = End.Y + 27;

                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);

                                                Cursor1_End.Y = End.Y + 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y + 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);

                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Level case: the tip is the destination's left side,
                                            // at the moved block's height. The chained assignment
                                            // also stores the tip in the Line_End field, but only
                                            // ppp2 is added to the points.
                                            End.X = End.X - 48;
                                            StylusPoint ppp2 = Line_End = new StylusPoint(End.X, Line_Start.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y - 3;
                                            Cursor1_End.X = ppp2.X - 6;

                                            Cursor2_End.Y = ppp2.Y + 3;
                                            Cursor2_End.X = ppp2.X - 6;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);

                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        _Item_Connected_To.ConnectorStroke = new Stroke(points_A);

                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);

                                        // Remembered in Last_Down_Stroke so the next move removes
                                        // this outgoing route.
                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;

                                    }
                                    else
                                    {
                                        // Destination to the left: the arrow leaves through the
                                        // moved block's left side. Example: Start (448,27), End
                                        // (100,90) give Line_Start (400,27) and Line_End (100,27).
                                        Line_Start = new StylusPoint(Start.X - 48, Start.Y);
                                        Line_End = new StylusPoint(End.X, Line_Start.Y);

                                        StylusPointCollection points_A = new StylusPointCollection();

                                        // In the example the gap of 63 is above 20 and the
                                        // destination is lower, so the tip is (100,63), and the
                                        // barbs end at (97,57) and (103,57).
                                        if (Math.Abs(Start.Y - End.Y) > 20)
                                        {
                                            if (End.Y > Start.Y)
                                            {
                                                End.Y = End.Y - 27;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y - 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);



                                            }
                                            else
                                            {
                                                End.Y = End.Y + 27;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y + 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y + 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);


                                            }
                                        }
                                        else
                                        {
                                            // Level case: the tip is on the destination's right
                                            // side, End.X + 48, with the head pointing left.
                                            // Line_End also receives the tip.
                                            End.X = End.X + 48;
                                            StylusPoint ppp2 = Line_End = new StylusPoint(End.X, Line_Start.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y - 3;
                                            Cursor1_End.X = ppp2.X + 6;

                                            Cursor2_End.Y = ppp2.Y + 3;
                                            Cursor2_End.X = ppp2.X + 6;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);
                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);


                                        }

                                        _Item_Connected_To.ConnectorStroke = new Stroke(points_A);

                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);

                                        // The leftward outgoing route is tracked in
                                        // Last_Down_Stroke.
                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }

                                }

                                else
                                {
                                    // Vertical-first with the destination above: the arrow leaves
                                    // through the moved block's top. Example: Start (48,327), End
                                    // (150,27) give Line_Start (48,300) and Line_End (48,27).
                                    if (Start.Y > End.Y)
                                    {
                                        Line_Start = new StylusPoint(Start.X, Start.Y - 27);
                                        Line_End = new StylusPoint(Line_Start.X, End.Y);

                                        StylusPointCollection points_A = new StylusPointCollection();

                                        // In the example the gap of 102 is above 20 and the
                                        // destination is to the right, so the tip is (102,27), its
                                        // left side.
                                        if (Math.Abs(Start.X - End.X) > 20)
                                        {
                                            if (End.X > Start.X)
                                            {
                                                End.X = End.X - 48;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X - 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X - 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);


                                            }
                                            else
                                            {
                                                // Destination to the left: the tip is on its right
                                                // side, with the head pointing left.
                                                End.X = End.X + 48;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X + 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X + 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Small sideways gap: the arrow runs straight up into
                                            // the destination's bottom edge, End.Y + 27, and the
                                            // tip is also stored in Line_End.
                                            End.Y = End.Y + 27;
                                            StylusPoint ppp2 = Line_End = new StylusPoint(Line_Start.X, End.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y + 6;
                                            Cursor1_End.X = ppp2.X + 3;

                                            Cursor2_End.Y = ppp2.Y + 6;
                                            Cursor2_End.X = ppp2.X - 3;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);

                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        _Item_Connected_To.ConnectorStroke = new Stroke(points_A);

                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);

                                        // The upward outgoing route is tracked in
                                        // Last_Down_Stroke.
                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }

                                    else
                                    {
                                        // Destination below or level: the arrow leaves through the
                                        // moved block's bottom, 27 below its anchor.
                                        Line_Start = new StylusPoint(Start.X, Start.Y + 27);
                                        Line_End = new StylusPoint(Line_Start.X, End.Y);

                                        StylusPoint ppp1 = Line_End;
                                        StylusPointCollection points_A = new StylusPointCollection();

                                        // Example: Start (248,27), End (100,327) give Line_Start
                                        // (248,54). The gap of 148 is above 20 and the destination
                                        // is to the left, so the tip is (148,327), and the barbs
                                        // end at (154,324) and (154,330).
                                        if (Math.Abs(Start.X - End.X) > 20)
                                        {
                                            if (End.X > Start.X)
                                            {
                                                End.X = End.X - 48;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X - 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X - 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                End.X = End.X + 48;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X + 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X + 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Small sideways gap: the arrow runs straight down
                                            // into the destination's top edge, End.Y - 27.
                                            End.Y = End.Y - 27;
                                            StylusPoint ppp2 = Line_End = new StylusPoint(Line_Start.X, End.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y - 6;
                                            Cursor1_End.X = ppp2.X + 3;

                                            Cursor2_End.Y = ppp2.Y - 6;
                                            Cursor2_End.X = ppp2.X - 3;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);

                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        _Item_Connected_To.ConnectorStroke = new Stroke(points_A);

                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);

                                        // The downward outgoing route is tracked for removal on
                                        // the next move.
                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }
                                }

                            }

                            else if (_Item_Connected_To.ConnectionType == Connector.linkType.to_LoopEnd_key)
                            {
                                // ConnectionType 2: the destination is a LoopItemVerLabView. Its
                                // end uses the 120 and 100 offsets, while the moved block's end
                                // uses 48 and 27.
                                LoopItemVerLabView Target = _Item_Connected_To.Child as LoopItemVerLabView;
                                Point Start = new Point(InkCanvas.GetLeft(temp_rec) + 48, InkCanvas.GetTop(temp_rec) + 27);
                                // Example: the moved block at (0,0) and the loop at (400,100) give
                                // Start (48,27) and End (520,200).
                                Point End = new Point(InkCanvas.GetLeft(Target) + 120, InkCanvas.GetTop(Target) + 100);

                                if (Math.Abs(Start.X - End.X) > Math.Abs(Start.Y - End.Y))
                                {

                                    if (Start.X < End.X)
                                    {
                                        // Horizontal-first, because 472 is larger than 173. In the
                                        // example Line_Start is (96,27) and Line_End is (520,27).
                                        Line_Start = new StylusPoint(Start.X + 48, Start.Y);
                                        Line_End = new StylusPoint(End.X, Line_Start.Y);
                                        StylusPoint ppp1 = Line_End;

                                        StylusPointCollection points_A = new StylusPointCollection();

                                        // In this branch the bend threshold is 40, not 20. In the
                                        // example the gap of 173 is above it and the loop is
                                        // lower, so the tip is its top edge (520,100).
                                        if (Math.Abs(Start.Y - End.Y) > 40)
                                        {
                                            if (End.Y > Start.Y)
                                            {

                                                End.Y = End.Y - 100;

                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);

                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y - 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);

                                            }
                                            else
                                            {
                                                // Loop higher than the moved block: the tip is its
                                                // bottom edge, End.Y + 100, with the head pointing
                                                // up.
                                                End.Y = End.Y + 100;

                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);

                                                Cursor1_End.Y = End.Y + 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y + 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);

                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Level case: the tip is on the loop's left side, 120
                                            // left of its anchor, at the moved block's height.
                                            End.X = End.X - 120;
                                            StylusPoint ppp2 = Line_End = new StylusPoint(End.X, Line_Start.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y - 3;
                                            Cursor1_End.X = ppp2.X - 6;

                                            Cursor2_End.Y = ppp2.Y + 3;
                                            Cursor2_End.X = ppp2.X - 6;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);

                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        _Item_Connected_To.ConnectorStroke = new Stroke(points_A);

                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);

                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;

                                    }
                                    else
                                    {
                                        // Loop to the left: the arrow leaves through the moved
                                        // block's left side.
                                        Line_Start = new StylusPoint(Start.X - 48, Start.Y);
                                        StylusPointCollection points_A = new StylusPointCollection();
                                        Line_End = new StylusPoint(End.X, Line_Start.Y);


                                        // This branch bends when the vertical gap is above 40.
                                        // Example: Start (548,27), End (220,150) give Line_Start
                                        // (500,27), Line_End (220,27), and a tip on the loop's top
                                        // edge at (220,50).
                                        if (Math.Abs(Start.Y - End.Y) > 40)
                                        {
                                            if (End.Y > Start.Y)
                                            {
                                                End.Y = End.Y - 100;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y - 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);



                                            }
                                            else
                                            {
                                                End.Y = End.Y + 100;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y + 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y + 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Level case: the tip is on the loop's right side,
                                            // End.X + 120.
                                            End.X = End.X + 120;
                                            StylusPoint ppp2 = Line_End = new StylusPoint(End.X, Line_Start.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y - 3;
                                            Cursor1_End.X = ppp2.X + 6;

                                            Cursor2_End.Y = ppp2.Y + 3;
                                            Cursor2_End.X = ppp2.X + 6;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);
                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);

                                        }

                                        _Item_Connected_To.ConnectorStroke = new Stroke(points_A);

                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);

                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }

                                }

                                else
                                {
                                    if (Start.Y > End.Y)
                                    {
                                        // Vertical-first with the loop above: the arrow leaves
                                        // through the moved block's top, 27 above its anchor.
                                        Line_Start = new StylusPoint(Start.X, Start.Y - 27);
                                        Line_End = new StylusPoint(Line_Start.X, End.Y);

                                        StylusPointCollection points_A = new StylusPointCollection();

                                        // The threshold is 40 here. Example: Start (48,527), End
                                        // (220,100): the gap is 172 and the loop is to the right,
                                        // so the tip is (100,100), its left side.
                                        if (Math.Abs(Start.X - End.X) > 40)
                                        {
                                            if (End.X > Start.X)
                                            {
                                                End.X = End.X - 120;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X - 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X - 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);


                                            }
                                            else
                                            {
                                                End.X = End.X + 120;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X + 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X + 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Small sideways gap: the arrow runs straight up into
                                            // the loop's bottom edge, End.Y + 100.
                                            End.Y = End.Y + 100;
                                            StylusPoint ppp2 = Line_End = new StylusPoint(Line_Start.X, End.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y + 6;
                                            Cursor1_End.X = ppp2.X + 3;

                                            Cursor2_End.Y = ppp2.Y + 6;
                                            Cursor2_End.X = ppp2.X - 3;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);

                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        _Item_Connected_To.ConnectorStroke = new Stroke(points_A);

                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);

                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }

                                    else
                                    {
                                        // Loop below or level: the arrow leaves through the moved
                                        // block's bottom.
                                        Line_Start = new StylusPoint(Start.X, Start.Y + 27);
                                        Line_End = new StylusPoint(Line_Start.X, End.Y);

                                        StylusPoint ppp1 = Line_End;
                                        StylusPointCollection points_A = new StylusPointCollection();

                                        // The threshold is 40. Example: Start (348,27), End
                                        // (120,400): the gap is 228 and the loop is to the left,
                                        // so the tip is (240,400), its right side, and the barbs
                                        // end at (246,397) and (246,403).
                                        if (Math.Abs(Start.X - End.X) > 40)
                                        {
                                            if (End.X > Start.X)
                                            {
                                                End.X = End.X - 120;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X - 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X - 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);


                                            }
                                            else
                                            {
                                                End.X = End.X + 120;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X + 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X + 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Small sideways gap: the arrow runs straight down
                                            // into the loop's top edge, End.Y - 100.
                                            End.Y = End.Y - 100;
                                            StylusPoint ppp2 = Line_End = new StylusPoint(Line_Start.X, End.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y - 6;
                                            Cursor1_End.X = ppp2.X + 3;

                                            Cursor2_End.Y = ppp2.Y - 6;
                                            Cursor2_End.X = ppp2.X - 3;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);

                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        _Item_Connected_To.ConnectorStroke = new Stroke(points_A);

                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);

                                        // Ends the outgoing re-route for a moved ActionRectangle.
                                        // The loop drag below repeats the same steps for a
                                        // LoopItemVerLabView.
                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }
                                }

                            }

                        }

                    }



                    // ItemMoveType 2 means MoveTarget is a LoopItemVerLabView, so the moved end of
                    // each arrow uses the 120 and 100 offsets. This is a separate if rather than
                    // an else, so both type checks run, but a single value can match only one of
                    // them.
                    if (ItemMoveType == 2)
                    {
                        // As with the ActionRectangle cast, the result is used without a null
                        // check, so ItemMoveType must agree with MoveTarget's real type.
                        LoopItemVerLabView temp_loop = MoveTarget as LoopItemVerLabView;

                        // Item_Be_Connected, spelled differently from the ActionRectangle flag,
                        // marks a loop with an incoming arrow.
                        if (temp_loop.Item_Be_Connected)
                        {

                            // This branch uses the shared point fields directly without resetting
                            // them. Every path below assigns each point before adding it.
                            WorkSpace.Strokes.Remove(_Item_Connected_From.ConnectorStroke);

                            if (Last_Up_Stroke != null)
                                WorkSpace.Strokes.Remove(Last_Up_Stroke);

                            // ConnectionType 2: the source is an ActionRectangle, at 48 and 27,
                            // and the moved loop is the destination, at 120 and 100.
                            if (_Item_Connected_From.ConnectionType == Connector.linkType.to_LoopEnd_key)
                            {

                                ActionRectangle Source = _Item_Connected_From.Parent as ActionRectangle;

                                Point Start = new Point(InkCanvas.GetLeft(Source) + 48, InkCanvas.GetTop(Source) + 27);
                                // Example: the source at (0,0) and the loop at (300,200) give
                                // Start (48,27) and End (420,300).
                                Point End = new Point(InkCanvas.GetLeft(temp_loop) + 120, InkCanvas.GetTop(temp_loop) + 100);

                                if (Math.Abs(Start.X - End.X) > Math.Abs(Start.Y - End.Y))
                                {

                                    if (Start.X < End.X)
                                    {
                                        // Horizontal-first, because 372 is larger than 273. In the
                                        // example Line_Start is (96,27) and Line_End is (420,27).
                                        Line_Start = new StylusPoint(Start.X + 48, Start.Y);
                                        Line_End = new StylusPoint(End.X, Line_Start.Y);
                                        StylusPoint ppp1 = Line_End;

                                        StylusPointCollection points_A = new StylusPointCollection();

                                        // The threshold is 40 in this branch. In the example the
                                        // gap of 273 is above it and the loop is lower.
                                        if (Math.Abs(Start.Y - End.Y) > 40)
                                        {
                                            if (End.Y > Start.Y)
                                            {

                                                // The tip goes to the loop's top edge, End.Y - 100,
                                                // which is (420,200) in the example, with barbs at
                                                // (417,194) and (423,194).
                                                End.Y = End.Y - 100;

                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);

                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y - 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);

                                            }
                                            else
                                            {
                                                // Loop higher: the tip goes to its bottom edge,
                                                // End.Y + 100, with the head pointing up.
                                                End.Y = End.Y + 100;

                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);

                                                Cursor1_End.Y = End.Y + 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y + 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);

                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Level case: the tip is on the loop's left side,
                                            // End.X - 120, at the source's height.
                                            End.X = End.X - 120;
                                            StylusPoint ppp2 = Line_End = new StylusPoint(End.X, Line_Start.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y - 3;
                                            Cursor1_End.X = ppp2.X - 6;

                                            Cursor2_End.Y = ppp2.Y + 3;
                                            Cursor2_End.X = ppp2.X - 6;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);

                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        temp_loop._connect_from.ConnectorStroke = new Stroke(points_A);

                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(temp_loop._connect_from.ConnectorStroke);

                                        // Stored in Last_Up_Stroke so the next move removes it.
                                        Last_Up_Stroke = temp_loop._connect_from.ConnectorStroke;
                                    }
                                    else
                                    {
                                        // Loop to the left: the arrow leaves through the source's
                                        // left side.
                                        Line_Start = new StylusPoint(Start.X - 48, Start.Y);
                                        Line_End = new StylusPoint(End.X, Line_Start.Y);

                                        StylusPointCollection points_A = new StylusPointCollection();

                                        // The threshold is 40 in this branch. Example: Start
                                        // (548,27), End (220,150) give Line_Start (500,27) and
                                        // Line_End (220,27); the gap of 123 gives a tip at
                                        // (220,50).
                                        if (Math.Abs(Start.Y - End.Y) > 40)
                                        {
                                            if (End.Y > Start.Y)
                                            {
                                                End.Y = End.Y - 100;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y - 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);



                                            }
                                            else
                                            {
                                                End.Y = End.Y + 100;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y + 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y + 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);


                                            }
                                        }
                                        else
                                        {
                                            // Level case: the tip is on the loop's right side,
                                            // End.X + 120.
                                            End.X = End.X + 120;
                                            StylusPoint ppp2 = Line_End = new StylusPoint(End.X, Line_Start.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y - 3;
                                            Cursor1_End.X = ppp2.X + 6;

                                            Cursor2_End.Y = ppp2.Y + 3;
                                            Cursor2_End.X = ppp2.X + 6;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);
                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        temp_loop._connect_from.ConnectorStroke = new Stroke(points_A);

                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(temp_loop._connect_from.ConnectorStroke);

                                        Last_Up_Stroke = temp_loop._connect_from.ConnectorStroke;
                                    }

                                }

                                else
                                {
                                    if (Start.Y > End.Y)
                                    {
                                        // Vertical-first with the loop above the source: the arrow
                                        // leaves through the source's top, 27 above its anchor.
                                        Line_Start = new StylusPoint(Start.X, Start.Y - 27);
                                        Line_End = new StylusPoint(Line_Start.X, End.Y);

                                        StylusPointCollection points_A = new StylusPointCollection();

                                        // The threshold is 40. Example: Start (48,527), End
                                        // (220,100) give a tip at (100,100), with the head
                                        // pointing right.
                                        if (Math.Abs(Start.X - End.X) > 40)
                                        {
                                            if (End.X > Start.X)
                                            {
                                                End.X = End.X - 120;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X - 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X - 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);


                                            }
                                            else
                                            {
                                                End.X = End.X + 120;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X + 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X + 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Small sideways gap: the arrow runs straight up to
                                            // the loop's bottom edge, End.Y + 100.
                                            End.Y = End.Y + 100;
                                            StylusPoint ppp2 = Line_End = new StylusPoint(Line_Start.X, End.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y + 6;
                                            Cursor1_End.X = ppp2.X + 3;

                                            Cursor2_End.Y = ppp2.Y + 6;
                                            Cursor2_End.X = ppp2.X - 3;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);

                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        temp_loop._connect_from.ConnectorStroke = new Stroke(points_A);

                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(temp_loop._connect_from.ConnectorStroke);

                                        Last_Up_Stroke = temp_loop._connect_from.ConnectorStroke;
                                    }

                                    else
                                    {
                                        // Loop below or level: the arrow leaves through the
                                        // source's bottom.
                                        Line_Start = new StylusPoint(Start.X, Start.Y + 27);
                                        Line_End = new StylusPoint(Line_Start.X, End.Y);

                                        StylusPoint ppp1 = Line_End;
                                        StylusPointCollection points_A = new StylusPointCollection();

                                        // Example: Start (348,27), End (120,400): the gap of 228
                                        // is above 40 and the loop is to the left, so the tip is
                                        // (240,400), its right side.
                                        if (Math.Abs(Start.X - End.X) > 40)
                                        {
                                            if (End.X > Start.X)
                                            {
                                                End.X = End.X - 120;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X - 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X - 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                End.X = End.X + 120;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X + 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X + 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Small sideways gap: the arrow runs straight down to
                                            // the loop's top edge, End.Y - 100.
                                            End.Y = End.Y - 100;
                                            StylusPoint ppp2 = Line_End = new StylusPoint(Line_Start.X, End.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y - 6;
                                            Cursor1_End.X = ppp2.X + 3;

                                            Cursor2_End.Y = ppp2.Y - 6;
                                            Cursor2_End.X = ppp2.X - 3;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);

                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        temp_loop._connect_from.ConnectorStroke = new Stroke(points_A);

                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(temp_loop._connect_from.ConnectorStroke);

                                        Last_Up_Stroke = temp_loop._connect_from.ConnectorStroke;
                                    }
                                }

                            }
                            // ConnectionType 3 joins two loops, so both ends use 120 and 100. This
                            // is a separate if after the type 2 block, so the two checks run one
                            // after the other.
                            if (_Item_Connected_From.ConnectionType == Connector.linkType.direct_to_Loop)
                            {

                                LoopItemVerLabView Source = _Item_Connected_From.Parent as LoopItemVerLabView;

                                Point Start = new Point(InkCanvas.GetLeft(Source) + 120, InkCanvas.GetTop(Source) + 100);
                                // Example: the source loop at (0,0) and the moved loop at
                                // (500,200) give Start (120,100) and End (620,300).
                                Point End = new Point(InkCanvas.GetLeft(temp_loop) + 120, InkCanvas.GetTop(temp_loop) + 100);

                                if (Math.Abs(Start.X - End.X) > Math.Abs(Start.Y - End.Y))
                                {

                                    if (Start.X < End.X)
                                    {
                                        // Horizontal-first, because 500 is larger than 200. In the
                                        // example Line_Start is (240,100) and Line_End is
                                        // (620,100).
                                        Line_Start = new StylusPoint(Start.X + 120, Start.Y);
                                        Line_End = new StylusPoint(End.X, Line_Start.Y);
                                        StylusPoint ppp1 = Line_End;

                                        StylusPointCollection points_A = new StylusPointCollection();

                                        // In the example the gap of 200 is above 40 and the moved
                                        // loop is lower, so the tip is its top edge (620,200), and
                                        // the barbs end at (617,194) and (623,194).
                                        if (Math.Abs(Start.Y - End.Y) > 40)
                                        {
                                            if (End.Y > Start.Y)
                                            {

                                                End.Y = End.Y - 100;

                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);

                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y - 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);

                                            }
                                            else
                                            {
                                                End.Y = End.Y + 100;

                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);

                                                Cursor1_End.Y = End.Y + 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y + 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);

                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Level case: the tip is on the moved loop's left
                                            // side, End.X - 120.
                                            End.X = End.X - 120;
                                            StylusPoint ppp2 = Line_End = new StylusPoint(End.X, Line_Start.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y - 3;
                                            Cursor1_End.X = ppp2.X - 6;

                                            Cursor2_End.Y = ppp2.Y + 3;
                                            Cursor2_End.X = ppp2.X - 6;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);

                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        temp_loop._connect_from.ConnectorStroke = new Stroke(points_A);

                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(temp_loop._connect_from.ConnectorStroke);

                                        Last_Up_Stroke = temp_loop._connect_from.ConnectorStroke;

                                    }
                                    else
                                    {
                                        // Moved loop to the left: the arrow leaves through the
                                        // source loop's left side. Example: Start (720,100), End
                                        // (120,300) give Line_Start (600,100) and Line_End
                                        // (120,100), and the gap of 200 puts the tip at (120,200).
                                        Line_Start = new StylusPoint(Start.X - 120, Start.Y);
                                        Line_End = new StylusPoint(End.X, Line_Start.Y);

                                        StylusPointCollection points_A = new StylusPointCollection();

                                        if (Math.Abs(Start.Y - End.Y) > 40)
                                        {
                                            if (End.Y > Start.Y)
                                            {
                                                End.Y = End.Y - 100;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y - 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);



                                            }
                                            else
                                            {
                                                End.Y = End.Y + 100;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y + 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y + 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Level case: the tip is on the moved loop's right
                                            // side, End.X + 120, with the head pointing left.
                                            End.X = End.X + 120;
                                            StylusPoint ppp2 = Line_End = new StylusPoint(End.X, Line_Start.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y - 3;
                                            Cursor1_End.X = ppp2.X + 6;

                                            Cursor2_End.Y = ppp2.Y + 3;
                                            Cursor2_End.X = ppp2.X + 6;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);
                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        temp_loop._connect_from.ConnectorStroke = new Stroke(points_A);

                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(temp_loop._connect_from.ConnectorStroke);

                                        Last_Up_Stroke = temp_loop._connect_from.ConnectorStroke;
                                    }

                                }

                                else
                                {
                                    if (Start.Y > End.Y)
                                    {
                                        // Vertical-first with the moved loop above: the arrow
                                        // leaves through the source's top, 100 above its anchor.
                                        // Example: Start (120,700), End (300,100) give Line_Start
                                        // (120,600); the gap of 180 and a loop to the right give a
                                        // tip at (180,100).
                                        Line_Start = new StylusPoint(Start.X, Start.Y - 100);
                                        Line_End = new StylusPoint(Line_Start.X, End.Y);

                                        StylusPointCollection points_A = new StylusPointCollection();

                                        if (Math.Abs(Start.X - End.X) > 40)
                                        {
                                            if (End.X > Start.X)
                                            {
                                                End.X = End.X - 120;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X - 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X - 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);


                                            }
                                            else
                                            {
                                                End.X = End.X + 120;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X + 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X + 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Small sideways gap: the arrow runs straight up into
                                            // the moved loop's bottom edge, End.Y + 100.
                                            End.Y = End.Y + 100;
                                            StylusPoint ppp2 = Line_End = new StylusPoint(Line_Start.X, End.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y + 6;
                                            Cursor1_End.X = ppp2.X + 3;

                                            Cursor2_End.Y = ppp2.Y + 6;
                                            Cursor2_End.X = ppp2.X - 3;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);

                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        temp_loop._connect_from.ConnectorStroke = new Stroke(points_A);

                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(temp_loop._connect_from.ConnectorStroke);

                                        Last_Up_Stroke = temp_loop._connect_from.ConnectorStroke;
                                    }

                                    else
                                    {
                                        // Moved loop below or level: the arrow leaves through the
                                        // source's bottom. Example: Start (420,100), End (200,700)
                                        // give Line_Start (420,200); the gap of 220 and a loop to
                                        // the left give a tip at (320,700).
                                        Line_Start = new StylusPoint(Start.X, Start.Y + 100);
                                        Line_End = new StylusPoint(Line_Start.X, End.Y);

                                        StylusPoint ppp1 = Line_End;
                                        StylusPointCollection points_A = new StylusPointCollection();

                                        if (Math.Abs(Start.X - End.X) > 40)
                                        {
                                            if (End.X > Start.X)
                                            {
                                                End.X = End.X - 120;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X - 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X - 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                End.X = End.X + 120;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X + 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X + 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Small sideways gap: the arrow runs straight down
                                            // into the moved loop's top edge, End.Y - 100.
                                            End.Y = End.Y - 100;
                                            StylusPoint ppp2 = Line_End = new StylusPoint(Line_Start.X, End.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y - 6;
                                            Cursor1_End.X = ppp2.X + 3;

                                            Cursor2_End.Y = ppp2.Y - 6;
                                            Cursor2_End.X = ppp2.X - 3;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);

                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        temp_loop._connect_from.ConnectorStroke = new Stroke(points_A);

                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.Height = 4;
                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.Width = 4;
                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        temp_loop._connect_from.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(temp_loop._connect_from.ConnectorStroke);

                                        // End of the incoming re-route for a moved loop.
                                        Last_Up_Stroke = temp_loop._connect_from.ConnectorStroke;
                                    }
                                }

                            }


                        }


                        // Outgoing arrow of the moved loop. It runs after the incoming one on the
                        // same move.
                        if (temp_loop.Item_Connected)
                        {

                            // Resets the shared point fields before routing the outgoing arrow.
                            Line_Start = new StylusPoint();
                            Line_End = new StylusPoint();

                            Cursor1_Start = new StylusPoint();
                            Cursor1_End = new StylusPoint();

                            Cursor2_Start = new StylusPoint();
                            Cursor2_End = new StylusPoint();

                            // Clears the stroke stored on the outgoing connector and the last
                            // outgoing re-route.
                            WorkSpace.Strokes.Remove(_Item_Connected_To.ConnectorStroke);


                            if (Last_Down_Stroke != null)
                                WorkSpace.Strokes.Remove(Last_Down_Stroke);

                            // ConnectionType 4: the arrow runs from the moved loop, at 120 and
                            // 100, to an ActionRectangle, at 48 and 27.
                            if (_Item_Connected_To.ConnectionType == Connector.linkType.from_LoopEndItem_direct)
                            {
                                ActionRectangle Target = _Item_Connected_To.Child as ActionRectangle;
                                Point Start = new Point(InkCanvas.GetLeft(temp_loop) + 120, InkCanvas.GetTop(temp_loop) + 100);
                                // Example: the moved loop at (0,0) and the block at (400,200) give
                                // Start (120,100) and End (448,227).
                                Point End = new Point(InkCanvas.GetLeft(Target) + 48, InkCanvas.GetTop(Target) + 27);

                                if (Math.Abs(Start.X - End.X) > Math.Abs(Start.Y - End.Y))
                                {

                                    if (Start.X < End.X)
                                    {
                                        // Horizontal-first, because 328 is larger than 127. In the
                                        // example Line_Start is (240,100) and Line_End is
                                        // (448,100).
                                        Line_Start = new StylusPoint(Start.X + 120, Start.Y);
                                        Line_End = new StylusPoint(End.X, Line_Start.Y);
                                        StylusPoint ppp1 = Line_End;

                                        StylusPointCollection points_A = new StylusPointCollection();

                                        // In the example the gap of 127 is above 20 and the block
                                        // is lower, so the tip is its top edge (448,200).
                                        if (Math.Abs(Start.Y - End.Y) > 20)
                                        {
                                            if (End.Y > Start.Y)
                                            {

                                                End.Y = End.Y - 27;

                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);

                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y - 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);

                                            }
                                            else
                                            {
                                                End.Y = End.Y + 27;

                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);

                                                Cursor1_End.Y = End.Y + 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y + 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);

                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Level case: the tip is the block's left side, End.X
                                            // - 48, at the loop's height.
                                            End.X = End.X - 48;
                                            StylusPoint ppp2 = Line_End = new StylusPoint(End.X, Line_Start.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y - 3;
                                            Cursor1_End.X = ppp2.X - 6;

                                            Cursor2_End.Y = ppp2.Y + 3;
                                            Cursor2_End.X = ppp2.X - 6;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);

                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        _Item_Connected_To.ConnectorStroke = new Stroke(points_A);

                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);

                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;

                                    }
                                    else
                                    {
                                        // Block to the left: the arrow leaves through the loop's
                                        // left side. Example: Start (620,100), End (148,200) give
                                        // Line_Start (500,100) and a tip on the block's top edge
                                        // at (148,173).
                                        Line_Start = new StylusPoint(Start.X - 120, Start.Y);
                                        Line_End = new StylusPoint(End.X, Line_Start.Y);

                                        StylusPointCollection points_A = new StylusPointCollection();

                                        if (Math.Abs(Start.Y - End.Y) > 20)
                                        {
                                            if (End.Y > Start.Y)
                                            {
                                                End.Y = End.Y - 27;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y - 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);



                                            }
                                            else
                                            {
                                                End.Y = End.Y + 27;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y + 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y + 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Level case: the tip is on the block's right side,
                                            // End.X + 48.
                                            End.X = End.X + 48;
                                            StylusPoint ppp2 = Line_End = new StylusPoint(End.X, Line_Start.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y - 3;
                                            Cursor1_End.X = ppp2.X + 6;

                                            Cursor2_End.Y = ppp2.Y + 3;
                                            Cursor2_End.X = ppp2.X + 6;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);
                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        _Item_Connected_To.ConnectorStroke = new Stroke(points_A);

                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);

                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }

                                }

                                else
                                {
                                    if (Start.Y > End.Y)
                                    {
                                        // Vertical-first with the block above: the arrow leaves
                                        // through the loop's top. Example: Start (120,600), End
                                        // (248,127) give Line_Start (120,500); the gap of 128
                                        // gives a tip at (200,127).
                                        Line_Start = new StylusPoint(Start.X, Start.Y - 100);
                                        Line_End = new StylusPoint(Line_Start.X, End.Y);

                                        StylusPointCollection points_A = new StylusPointCollection();

                                        if (Math.Abs(Start.X - End.X) > 20)
                                        {
                                            if (End.X > Start.X)
                                            {
                                                End.X = End.X - 48;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X - 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X - 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);


                                            }
                                            else
                                            {
                                                End.X = End.X + 48;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X + 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X + 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Small sideways gap: the arrow runs straight up into
                                            // the block's bottom edge, End.Y + 27.
                                            End.Y = End.Y + 27;
                                            StylusPoint ppp2 = Line_End = new StylusPoint(Line_Start.X, End.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y + 6;
                                            Cursor1_End.X = ppp2.X + 3;

                                            Cursor2_End.Y = ppp2.Y + 6;
                                            Cursor2_End.X = ppp2.X - 3;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);

                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        _Item_Connected_To.ConnectorStroke = new Stroke(points_A);

                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);

                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }

                                    else
                                    {
                                        // Block below or level: the arrow leaves through the
                                        // loop's bottom. Example: Start (320,100), End (148,427)
                                        // give Line_Start (320,200) and a tip at (196,427), the
                                        // block's right side.
                                        Line_Start = new StylusPoint(Start.X, Start.Y + 100);
                                        Line_End = new StylusPoint(Line_Start.X, End.Y);

                                        StylusPoint ppp1 = Line_End;
                                        StylusPointCollection points_A = new StylusPointCollection();

                                        if (Math.Abs(Start.X - End.X) > 20)
                                        {
                                            if (End.X > Start.X)
                                            {
                                                End.X = End.X - 48;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X - 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X - 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                End.X = End.X + 48;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X + 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X + 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Small sideways gap: the arrow runs straight down
                                            // into the block's top edge, End.Y - 27.
                                            End.Y = End.Y - 27;
                                            StylusPoint ppp2 = Line_End = new StylusPoint(Line_Start.X, End.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y - 6;
                                            Cursor1_End.X = ppp2.X + 3;

                                            Cursor2_End.Y = ppp2.Y - 6;
                                            Cursor2_End.X = ppp2.X - 3;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);

                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        _Item_Connected_To.ConnectorStroke = new Stroke(points_A);

                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);

                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }
                                }

                            }

                            else if (_Item_Connected_To.ConnectionType == Connector.linkType.direct_to_Loop)
                            {


                                // ConnectionType 3 outgoing: loop to loop. Both ends use 120 and
                                // 100, and the bend threshold is 40 throughout.
                                LoopItemVerLabView Target = _Item_Connected_To.Child as LoopItemVerLabView;
                                Point Start = new Point(InkCanvas.GetLeft(temp_loop) + 120, InkCanvas.GetTop(temp_loop) + 100);
                                // Example: the moved loop at (0,0) and the destination loop at
                                // (600,300) give Start (120,100) and End (720,400). Because 600 is
                                // larger than 300, the route is horizontal-first, with Line_Start
                                // (240,100) and a tip at (720,300).
                                Point End = new Point(InkCanvas.GetLeft(Target) + 120, InkCanvas.GetTop(Target) + 100);

                                if (Math.Abs(Start.X - End.X) > Math.Abs(Start.Y - End.Y))
                                {

                                    if (Start.X < End.X)
                                    {
                                        Line_Start = new StylusPoint(Start.X + 120, Start.Y);
                                        Line_End = new StylusPoint(End.X, Line_Start.Y);
                                        StylusPoint ppp1 = Line_End;

                                        StylusPointCollection points_A = new StylusPointCollection();

                                        if (Math.Abs(Start.Y - End.Y) > 40)
                                        {
                                            if (End.Y > Start.Y)
                                            {

                                                End.Y = End.Y - 100;

                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);

                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y - 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);

                                            }
                                            else
                                            {
                                                End.Y = End.Y + 100;

                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);

                                                Cursor1_End.Y = End.Y + 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y + 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);

                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Level case: the tip is on the destination's left
                                            // side, End.X - 120.
                                            End.X = End.X - 120;
                                            StylusPoint ppp2 = Line_End = new StylusPoint(End.X, Line_Start.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y - 3;
                                            Cursor1_End.X = ppp2.X - 6;

                                            Cursor2_End.Y = ppp2.Y + 3;
                                            Cursor2_End.X = ppp2.X - 6;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);

                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        _Item_Connected_To.ConnectorStroke = new Stroke(points_A);

                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);

                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;

                                    }
                                    else
                                    {
                                        // Destination to the left: the arrow leaves through the
                                        // moved loop's left side.
                                        Line_Start = new StylusPoint(Start.X - 120, Start.Y);
                                        Line_End = new StylusPoint(End.X, Line_Start.Y);

                                        StylusPointCollection points_A = new StylusPointCollection();

                                        if (Math.Abs(Start.Y - End.Y) > 40)
                                        {
                                            if (End.Y > Start.Y)
                                            {
                                                End.Y = End.Y - 100;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y - 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);



                                            }
                                            else
                                            {
                                                End.Y = End.Y + 100;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y + 6;
                                                Cursor1_End.X = End.X - 3;

                                                Cursor2_End.Y = End.Y + 6;
                                                Cursor2_End.X = End.X + 3;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Level case: the tip is on the destination's right
                                            // side, End.X + 120.
                                            End.X = End.X + 120;
                                            StylusPoint ppp2 = Line_End = new StylusPoint(End.X, Line_Start.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y - 3;
                                            Cursor1_End.X = ppp2.X + 6;

                                            Cursor2_End.Y = ppp2.Y + 3;
                                            Cursor2_End.X = ppp2.X + 6;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);
                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        _Item_Connected_To.ConnectorStroke = new Stroke(points_A);

                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);

                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }

                                }

                                else
                                {
                                    if (Start.Y > End.Y)
                                    {
                                        // Vertical-first with the destination above: the arrow
                                        // leaves through the moved loop's top, 100 above its
                                        // anchor.
                                        Line_Start = new StylusPoint(Start.X, Start.Y - 100);
                                        Line_End = new StylusPoint(Line_Start.X, End.Y);

                                        StylusPointCollection points_A = new StylusPointCollection();

                                        if (Math.Abs(Start.X - End.X) > 40)
                                        {
                                            if (End.X > Start.X)
                                            {
                                                End.X = End.X - 120;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X - 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X - 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);


                                            }
                                            else
                                            {
                                                End.X = End.X + 120;

                                                StylusPoint ppp1 = Line_End;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X + 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X + 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Small sideways gap: the arrow runs straight up into
                                            // the destination's bottom edge.
                                            End.Y = End.Y + 100;
                                            StylusPoint ppp2 = Line_End = new StylusPoint(Line_Start.X, End.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y + 6;
                                            Cursor1_End.X = ppp2.X + 3;

                                            Cursor2_End.Y = ppp2.Y + 6;
                                            Cursor2_End.X = ppp2.X - 3;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);

                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        _Item_Connected_To.ConnectorStroke = new Stroke(points_A);

                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);

                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }

                                    else
                                    {
                                        // Destination below or level: the arrow leaves through the
                                        // moved loop's bottom.
                                        Line_Start = new StylusPoint(Start.X, Start.Y + 100);
                                        Line_End = new StylusPoint(Line_Start.X, End.Y);

                                        StylusPoint ppp1 = Line_End;
                                        StylusPointCollection points_A = new StylusPointCollection();

                                        if (Math.Abs(Start.X - End.X) > 40)
                                        {
                                            if (End.X > Start.X)
                                            {
                                                End.X = End.X - 120;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X - 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X - 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                            else
                                            {
                                                End.X = End.X + 120;
                                                StylusPoint ppp2 = new StylusPoint(End.X, End.Y);
                                                Cursor1_Start = ppp2;
                                                Cursor2_Start = ppp2;

                                                Cursor1_End.Y = End.Y - 3;
                                                Cursor1_End.X = End.X + 6;

                                                Cursor2_End.Y = End.Y + 3;
                                                Cursor2_End.X = End.X + 6;

                                                points_A.Add(Line_Start);
                                                points_A.Add(Line_End);
                                                points_A.Add(ppp1);
                                                points_A.Add(ppp2);
                                                points_A.Add(Cursor1_Start);
                                                points_A.Add(Cursor1_End);

                                                points_A.Add(Cursor2_Start);
                                                points_A.Add(Cursor2_End);
                                            }
                                        }
                                        else
                                        {
                                            // Small sideways gap: the arrow runs straight down
                                            // into the destination's top edge.
                                            End.Y = End.Y - 100;
                                            StylusPoint ppp2 = Line_End = new StylusPoint(Line_Start.X, End.Y);
                                            Cursor1_Start = ppp2;
                                            Cursor2_Start = ppp2;

                                            Cursor1_End.Y = ppp2.Y - 6;
                                            Cursor1_End.X = ppp2.X + 3;

                                            Cursor2_End.Y = ppp2.Y - 6;
                                            Cursor2_End.X = ppp2.X - 3;

                                            points_A.Add(Line_Start);
                                            points_A.Add(ppp2);

                                            points_A.Add(Cursor1_Start);
                                            points_A.Add(Cursor1_End);

                                            points_A.Add(Cursor2_Start);
                                            points_A.Add(Cursor2_End);
                                        }

                                        _Item_Connected_To.ConnectorStroke = new Stroke(points_A);

                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Height = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Width = 4;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                                        _Item_Connected_To.ConnectorStroke.DrawingAttributes.IsHighlighter = true;

                                        WorkSpace.Strokes.Add(_Item_Connected_To.ConnectorStroke);

                                        // Remembered in Last_Down_Stroke. The drag pass ends here.
                                        Last_Down_Stroke = _Item_Connected_To.ConnectorStroke;
                                    }
                                }

                            }

                        }

                    }
                }

                if (_isLoopConnecting)
                {

                }


                // Band selection: once a selection drag has started, every move resizes and moves
                // Choose_Rec to span from Multi_Choose_Start_Point to the pointer. Both points are
                // in Upward_Workspace_Gird coordinates, not the ink canvas's.
                if (Is_Multi_Chosen_Start)
                {
                    // Set on every move, so a selection counts as made as soon as the pointer
                    // moves after the start.
                    Is_Multi_Chosen = true;

                    // The rectangle is removed and added back on every move. A WPF element can
                    // have only one parent, so adding it while it is still a child would throw.
                    Upward_Workspace_Gird.Children.Remove(Choose_Rec);

                    // The size is the absolute difference on each axis, so it comes out right
                    // whichever way the drag goes. Example: start (50,50), pointer (20,80) give
                    // Width 30 and Height 30.
                    Choose_Rec.Height = Math.Abs(Multi_Choose_Start_Point.Y - Mouse.GetPosition(Upward_Workspace_Gird).Y);
                    Choose_Rec.Width = Math.Abs(Multi_Choose_Start_Point.X - Mouse.GetPosition(Upward_Workspace_Gird).X);


                    // Fill, outline and 0.2 opacity are set again on every move.
                    Choose_Rec.Fill = System.Windows.Media.Brushes.LightBlue;
                    Choose_Rec.Stroke = System.Windows.Media.Brushes.Blue;
                    Choose_Rec.Opacity = 0.2;


                    // Added back after sizing, so it becomes the last child of the grid.
                    Upward_Workspace_Gird.Children.Add(Choose_Rec);

                    // The four cases place the rectangle's top-left corner and record its corners:
                    // Multi_Choose_Point1 is always the top-left and Multi_Choose_Point2 the
                    // bottom-right. When the pointer is exactly level with the start on either
                    // axis, no case matches, so the position and both points keep their previous
                    // values while the size still updates.
                    if (Multi_Choose_Start_Point.X - Mouse.GetPosition(Upward_Workspace_Gird).X < 0 && Multi_Choose_Start_Point.Y - Mouse.GetPosition(Upward_Workspace_Gird).Y < 0)
                    {
                        // Dragging right and down: the start is the top-left corner.
                        Canvas.SetTop(Choose_Rec, Multi_Choose_Start_Point.Y);
                        Canvas.SetLeft(Choose_Rec, Multi_Choose_Start_Point.X);

                        Multi_Choose_Point1 = new Point(Multi_Choose_Start_Point.X, Multi_Choose_Start_Point.Y);
                        Multi_Choose_Point2 = new Point(Mouse.GetPosition(Upward_Workspace_Gird).X, Mouse.GetPosition(Upward_Workspace_Gird).Y);
                    }

                    else if (Multi_Choose_Start_Point.X - Mouse.GetPosition(Upward_Workspace_Gird).X > 0 && Multi_Choose_Start_Point.Y - Mouse.GetPosition(Upward_Workspace_Gird).Y < 0)
                    {
                        // Dragging left and down: left comes from the pointer and top from the
                        // start. In the example the rectangle sits at (20,50), with Point1 (20,50)
                        // and Point2 (50,80).
                        Canvas.SetTop(Choose_Rec, Multi_Choose_Start_Point.Y);
                        Canvas.SetLeft(Choose_Rec, Mouse.GetPosition(Upward_Workspace_Gird).X);


                        Multi_Choose_Point1 = new Point(Mouse.GetPosition(Upward_Workspace_Gird).X, Multi_Choose_Start_Point.Y);
                        Multi_Choose_Point2 = new Point(Multi_Choose_Start_Point.X, Mouse.GetPosition(Upward_Workspace_Gird).Y);
                    }

                    else if (Multi_Choose_Start_Point.X - Mouse.GetPosition(Upward_Workspace_Gird).X < 0 && Multi_Choose_Start_Point.Y - Mouse.GetPosition(Upward_Workspace_Gird).Y > 0)
                    {
                        // Dragging right and up: top comes from the pointer and left from the
                        // start. Example: start (50,50), pointer (90,10) give Point1 (50,10) and
                        // Point2 (90,50).
                        Canvas.SetTop(Choose_Rec, Mouse.GetPosition(Upward_Workspace_Gird).Y);
                        Canvas.SetLeft(Choose_Rec, Multi_Choose_Start_Point.X);

                        Multi_Choose_Point1 = new Point(Multi_Choose_Start_Point.X, Mouse.GetPosition(Upward_Workspace_Gird).Y);
                        Multi_Choose_Point2 = new Point(Mouse.GetPosition(Upward_Workspace_Gird).X, Multi_Choose_Start_Point.Y);

                    }

                    else if (Multi_Choose_Start_Point.X - Mouse.GetPosition(Upward_Workspace_Gird).X > 0 && Multi_Choose_Start_Point.Y - Mouse.GetPosition(Upward_Workspace_Gird).Y > 0)
                    {
                        // Dragging left and up: the pointer is the top-left corner and the start
                        // is the bottom-right.
                        Canvas.SetTop(Choose_Rec, Mouse.GetPosition(Upward_Workspace_Gird).Y);
                        Canvas.SetLeft(Choose_Rec, Mouse.GetPosition(Upward_Workspace_Gird).X);

                        Multi_Choose_Point1 = new Point(Mouse.GetPosition(Upward_Workspace_Gird).X, Mouse.GetPosition(Upward_Workspace_Gird).Y);
                        Multi_Choose_Point2 = new Point(Multi_Choose_Start_Point.X, Multi_Choose_Start_Point.Y);
                    }
                }

            }


        }



        #endregion
    }
}
