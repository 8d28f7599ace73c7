/*
 * Draws a live connector preview on the ink canvas when the pointer enters an action block while a
 * link is being dragged. It reads the source centre in StartPoint, the ConnectType and the
 * Is_Connecting flag, which must be set before the pointer enters. It routes an L-shaped or
 * straight path from a side of the source to the nearest edge of the hovered block and ends it
 * with a two-barb arrowhead. The path becomes one aqua stroke, and that stroke replaces the
 * previous one through the shared LastStroke field. Line_Start, Line_End, the Cursor fields,
 * EndPoint and _isOverItem are left holding this preview's values after the handler returns.
 */
namespace WPFRobotX
{
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media;

    public partial class FlowChartContent : Window
    {
        /// <summary>
        /// Handles the pointer entering a block during a drag. Only ConnectType 1 and 2 draw a
        /// preview; each uses the same routing tree with different gap sizes. Both blocks also set
        /// _isOverItem, and so does the loop-connect check at the end. With any other ConnectType,
        /// or when Is_Connecting is false, nothing is drawn and _isOverItem is only set by the loop
        /// check.
        /// </summary>
        private void NewRect_MouseEnter(object sender, MouseEventArgs e)
        {
            // Entering the block that is already the connect target does nothing, so the preview
            // drawn for it stays on the canvas and is not rebuilt on every re-entry.
            if (sender == this.ConnectTarget)
            {
                return;
            }
            // These locals are reused in every branch. endPoint is a copy of Line_End taken before
            // any adjustment, and end is the arrow tip on the target's edge in the bending routes.
            FlowChartContent.Connector connector;
            StylusPointCollection point;
            StylusPoint endPoint;
            StylusPoint end;
                // The first preview style. Its source gaps are 48 to either side, 27 below and 100
                // above the source centre.
                if (this.ConnectType == 1 && this.Is_Connecting)
                {
                    // Removing the previous preview first means at most one preview stroke is on
                    // the canvas at a time. Without this, moving between blocks would leave a
                    // trail of arrows.
                    if (this.LastStroke != null)
                    {
                        this.WorkSpace.Strokes.Remove(this.LastStroke);
                    }
                    // The rest of this block treats sender as an ActionRectangle, because the
                    // hovered block's canvas position is read from it.
                    ActionRectangle item = sender as ActionRectangle;
                    // The hovered block's centre is found by adding 48 and 27 to its top-left
                    // corner. Later steps shift by the same 48 and 27 to reach its left, right,
                    // top or bottom edge.
                    this.EndPoint.X = ((double) InkCanvas.GetLeft(item)) + 48.0;
                    this.EndPoint.Y = ((double) InkCanvas.GetTop(item)) + 27.0;
                    // The longer axis decides the first leg. If the horizontal distance is larger,
                    // the path leaves the source sideways; otherwise it leaves vertically. Equal
                    // distances take the vertical branch.
                    if (Math.Abs((double) (this.StartPoint.X - this.EndPoint.X)) > Math.Abs((double) (this.StartPoint.Y - this.EndPoint.Y)))
                    {
                        // The target is to the right of the source, so the path leaves from the
                        // source's right side.
                        if (this.StartPoint.X < this.EndPoint.X)
                        {
                            // Worked example: StartPoint (100,100) and a block at left 300, top
                            // 150 give EndPoint (348,177), which is horizontally dominant, so
                            // Line_Start is (148,100).
                            this.Line_Start = new StylusPoint(this.StartPoint.X + 48.0, this.StartPoint.Y);
                            // The horizontal leg runs at the source's height to the target's
                            // centre column. In the example this is (348,100).
                            this.Line_End = new StylusPoint(this.EndPoint.X, this.Line_Start.Y);
                            // endPoint is a copy of Line_End before any edge shift. In the bending
                            // route it is added as an extra vertex equal to Line_End.
                            endPoint = this.Line_End;
                            point = new StylusPointCollection();
                            // The bend test uses the unshifted centres. A vertical offset of 20 or
                            // less is treated as level, and the path then stays a straight
                            // horizontal line.
                            if (Math.Abs((double) (this.StartPoint.Y - this.EndPoint.Y)) > 20.0)
                            {
                                // The target is lower than the source, so the vertical leg drops
                                // onto the target's top edge.
                                if (this.EndPoint.Y > this.StartPoint.Y)
                                {
                                    // This shifts the shared EndPoint field from the centre to the
                                    // top edge. After this route, EndPoint therefore holds the
                                    // arrow tip, not the block centre. In the example it goes from
                                    // 177 to 150.
                                    this.EndPoint.Y -= 27.0;
                                    end = new StylusPoint(this.EndPoint.X, this.EndPoint.Y);
                                    // Both barbs start at the tip. The stroke runs tip, first barb
                                    // end, back to the tip, then second barb end, so one
                                    // continuous stroke draws the whole V.
                                    this.Cursor1_Start = end;
                                    this.Cursor2_Start = end;
                                    // The barb ends sit 4 above the tip and 2 to either side,
                                    // which gives a downward-pointing head. In the example they
                                    // are (346,146) and (350,146).
                                    this.Cursor1_End.Y = end.Y - 4.0;
                                    this.Cursor1_End.X = end.X - 2.0;
                                    this.Cursor2_End.Y = end.Y - 4.0;
                                    this.Cursor2_End.X = end.X + 2.0;
                                    // Vertex order is horizontal leg, corner (listed twice),
                                    // vertical leg to the tip, then the two barbs. All of it is
                                    // drawn as a single polyline.
                                    point.Add(this.Line_Start);
                                    point.Add(this.Line_End);
                                    point.Add(endPoint);
                                    point.Add(end);
                                    point.Add(this.Cursor1_Start);
                                    point.Add(this.Cursor1_End);
                                    point.Add(this.Cursor2_Start);
                                    point.Add(this.Cursor2_End);
                                }
                                else
                                {
                                    // The target is higher than the source, so the tip moves up by
                                    // 27 from the centre to the target's bottom edge.
                                    this.EndPoint.Y += 27.0;
                                    end = new StylusPoint(this.EndPoint.X, this.EndPoint.Y);
                                    this.Cursor1_Start = end;
                                    this.Cursor2_Start = end;
                                    // Here the barb ends sit 4 below the tip, so the head points
                                    // upward into the block's bottom edge.
                                    this.Cursor1_End.Y = end.Y + 4.0;
                                    this.Cursor1_End.X = end.X - 2.0;
                                    this.Cursor2_End.Y = end.Y + 4.0;
                                    this.Cursor2_End.X = end.X + 2.0;
                                    point.Add(this.Line_Start);
                                    point.Add(this.Line_End);
                                    point.Add(endPoint);
                                    point.Add(end);
                                    point.Add(this.Cursor1_Start);
                                    point.Add(this.Cursor1_End);
                                    point.Add(this.Cursor2_Start);
                                    point.Add(this.Cursor2_End);
                                }
                            }
                            else
                            {
                                // In the straight route the line stops at the target's left edge
                                // instead of its centre. Example: a block at left 300, top 85
                                // gives centre (348,112); the offset of 12 is 20 or less, so
                                // Line_End goes from (348,100) to (300,100). EndPoint is not
                                // changed in this route.
                                this.Line_End.X -= 48.0;
                                this.Cursor1_Start = this.Line_End;
                                this.Cursor2_Start = this.Line_End;
                                // The barbs sit 4 behind the tip and 2 above and below it, making
                                // a rightward-pointing head. In the example they are (296,98) and
                                // (296,102).
                                this.Cursor1_End.Y = this.Line_End.Y - 2.0;
                                this.Cursor1_End.X = this.Line_End.X - 4.0;
                                this.Cursor2_End.Y = this.Line_End.Y + 2.0;
                                this.Cursor2_End.X = this.Line_End.X - 4.0;
                                // The straight route has no corner, so it uses only the two line
                                // points and the four arrowhead points.
                                point.Add(this.Line_Start);
                                point.Add(this.Line_End);
                                point.Add(this.Cursor1_Start);
                                point.Add(this.Cursor1_End);
                                point.Add(this.Cursor2_Start);
                                point.Add(this.Cursor2_End);
                            }
                            // The collected vertices become one ink stroke. Because the route and
                            // the arrowhead share a stroke, removing LastStroke later clears both
                            // together.
                            connector = new FlowChartContent.Connector {
                                ConnectorStroke = new Stroke(point)
                            };
                            // A stylus tip of 4 by 4 sets the drawn thickness of every segment,
                            // including the short barbs.
                            connector.ConnectorStroke.DrawingAttributes.Height = 4.0;
                            connector.ConnectorStroke.DrawingAttributes.Width = 4.0;
                            connector.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            // The preview is drawn as an aqua highlighter stroke, which marks it
                            // as different from ordinary drawn strokes.
                            connector.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                            // Adding the stroke to the WorkSpace strokes makes it visible at once
                            // on the ink canvas.
                            this.WorkSpace.Strokes.Add(connector.ConnectorStroke);
                            // Keeping a reference here is what lets the next call, or any other
                            // code using LastStroke, remove exactly this preview.
                            this.LastStroke = connector.ConnectorStroke;
                        }
                        else
                        {
                            // The target is to the left of (or level with) the source, so the leg
                            // leaves from the source's left side, 48 left of its centre.
                            this.Line_Start = new StylusPoint(this.StartPoint.X - 48.0, this.StartPoint.Y);
                            this.Line_End = new StylusPoint(this.EndPoint.X, this.Line_Start.Y);
                            endPoint = this.Line_End;
                            point = new StylusPointCollection();
                            // This is the same bend rule as the rightward case: a vertical offset
                            // of 20 or less gives a straight line.
                            if (Math.Abs((double) (this.StartPoint.Y - this.EndPoint.Y)) > 20.0)
                            {
                                // A target lower than the source again ends on its top edge. The
                                // arrowhead construction matches the rightward case because only
                                // the horizontal leg's direction differs.
                                if (this.EndPoint.Y > this.StartPoint.Y)
                                {
                                    this.EndPoint.Y -= 27.0;
                                    end = new StylusPoint(this.EndPoint.X, this.EndPoint.Y);
                                    this.Cursor1_Start = end;
                                    this.Cursor2_Start = end;
                                    this.Cursor1_End.Y = end.Y - 4.0;
                                    this.Cursor1_End.X = end.X - 2.0;
                                    this.Cursor2_End.Y = end.Y - 4.0;
                                    this.Cursor2_End.X = end.X + 2.0;
                                    point.Add(this.Line_Start);
                                    point.Add(this.Line_End);
                                    point.Add(endPoint);
                                    point.Add(end);
                                    point.Add(this.Cursor1_Start);
                                    point.Add(this.Cursor1_End);
                                    point.Add(this.Cursor2_Start);
                                    point.Add(this.Cursor2_End);
                                }
                                else
                                {
                                    // The target is higher, so the tip moves to the bottom edge,
                                    // 27 below the centre, with an upward-pointing head.
                                    this.EndPoint.Y += 27.0;
                                    end = new StylusPoint(this.EndPoint.X, this.EndPoint.Y);
                                    this.Cursor1_Start = end;
                                    this.Cursor2_Start = end;
                                    this.Cursor1_End.Y = end.Y + 4.0;
                                    this.Cursor1_End.X = end.X - 2.0;
                                    this.Cursor2_End.Y = end.Y + 4.0;
                                    this.Cursor2_End.X = end.X + 2.0;
                                    point.Add(this.Line_Start);
                                    point.Add(this.Line_End);
                                    point.Add(endPoint);
                                    point.Add(end);
                                    point.Add(this.Cursor1_Start);
                                    point.Add(this.Cursor1_End);
                                    point.Add(this.Cursor2_Start);
                                    point.Add(this.Cursor2_End);
                                }
                            }
                            else
                            {
                                // Going left, the straight line stops at the target's right edge,
                                // 48 right of its centre.
                                this.Line_End.X += 48.0;
                                this.Cursor1_Start = this.Line_End;
                                this.Cursor2_Start = this.Line_End;
                                // The barbs trail 4 to the right of the tip, so the head points
                                // left into the target.
                                this.Cursor1_End.Y = this.Line_End.Y - 2.0;
                                this.Cursor1_End.X = this.Line_End.X + 4.0;
                                this.Cursor2_End.Y = this.Line_End.Y + 2.0;
                                this.Cursor2_End.X = this.Line_End.X + 4.0;
                                point.Add(this.Line_Start);
                                point.Add(this.Line_End);
                                point.Add(this.Cursor1_Start);
                                point.Add(this.Cursor1_End);
                                point.Add(this.Cursor2_Start);
                                point.Add(this.Cursor2_End);
                            }
                            // This builds and styles the leftward preview exactly like the
                            // rightward one, so all four horizontal variants look the same.
                            connector = new FlowChartContent.Connector {
                                ConnectorStroke = new Stroke(point)
                            };
                            connector.ConnectorStroke.DrawingAttributes.Height = 4.0;
                            connector.ConnectorStroke.DrawingAttributes.Width = 4.0;
                            connector.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            connector.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                            this.WorkSpace.Strokes.Add(connector.ConnectorStroke);
                            this.LastStroke = connector.ConnectorStroke;
                        }
                    }
                    else
                    {
                        // In the vertical-first routes, this branch is taken when the target is
                        // above the source; level or lower targets go to the else branch.
                        if (this.StartPoint.Y > this.EndPoint.Y)
                        {
                            // The upward leg starts 100 above the source centre for both connect
                            // types, which is a much larger gap than the 27 used when going down
                            // in type 1.
                            this.Line_Start = new StylusPoint(this.StartPoint.X, this.StartPoint.Y - 100.0);
                            // The vertical leg runs in the source's column to the target's centre
                            // row.
                            this.Line_End = new StylusPoint(this.Line_Start.X, this.EndPoint.Y);
                            endPoint = this.Line_End;
                            point = new StylusPointCollection();
                            // If the horizontal offset exceeds 20, the route bends at the target's
                            // row and finishes with a horizontal leg to one of the target's sides.
                            // Otherwise it stays a straight vertical line.
                            if (Math.Abs((double) (this.StartPoint.X - this.EndPoint.X)) > 20.0)
                            {
                                // The target is to the right, so the horizontal leg ends on the
                                // target's left edge, 48 left of its centre.
                                if (this.EndPoint.X > this.StartPoint.X)
                                {
                                    // This leaves EndPoint holding the left-edge tip after the
                                    // call instead of the block centre.
                                    this.EndPoint.X -= 48.0;
                                    end = new StylusPoint(this.EndPoint.X, this.EndPoint.Y);
                                    this.Cursor1_Start = end;
                                    this.Cursor2_Start = end;
                                    // The barbs sit 4 left of the tip and 2 above and below it,
                                    // making a rightward-pointing head on the horizontal last leg.
                                    this.Cursor1_End.Y = end.Y - 2.0;
                                    this.Cursor1_End.X = end.X - 4.0;
                                    this.Cursor2_End.Y = end.Y + 2.0;
                                    this.Cursor2_End.X = end.X - 4.0;
                                    point.Add(this.Line_Start);
                                    point.Add(this.Line_End);
                                    point.Add(endPoint);
                                    point.Add(end);
                                    point.Add(this.Cursor1_Start);
                                    point.Add(this.Cursor1_End);
                                    point.Add(this.Cursor2_Start);
                                    point.Add(this.Cursor2_End);
                                }
                                else
                                {
                                    // The target is to the left, so the tip moves to its right
                                    // edge, and the barbs trail 4 to the right to point left.
                                    this.EndPoint.X += 48.0;
                                    end = new StylusPoint(this.EndPoint.X, this.EndPoint.Y);
                                    this.Cursor1_Start = end;
                                    this.Cursor2_Start = end;
                                    this.Cursor1_End.Y = end.Y - 2.0;
                                    this.Cursor1_End.X = end.X + 4.0;
                                    this.Cursor2_End.Y = end.Y + 2.0;
                                    this.Cursor2_End.X = end.X + 4.0;
                                    point.Add(this.Line_Start);
                                    point.Add(this.Line_End);
                                    point.Add(endPoint);
                                    point.Add(end);
                                    point.Add(this.Cursor1_Start);
                                    point.Add(this.Cursor1_End);
                                    point.Add(this.Cursor2_Start);
                                    point.Add(this.Cursor2_End);
                                }
                            }
                            else
                            {
                                // In the straight upward route, the line stops at the target's
                                // bottom edge, 27 below its centre. EndPoint itself is not shifted
                                // here.
                                this.Line_End.Y += 27.0;
                                this.Cursor1_Start = this.Line_End;
                                this.Cursor2_Start = this.Line_End;
                                // The barbs sit 4 below the tip and 2 to either side, making an
                                // upward-pointing head.
                                this.Cursor1_End.Y = this.Line_End.Y + 4.0;
                                this.Cursor1_End.X = this.Line_End.X + 2.0;
                                this.Cursor2_End.Y = this.Line_End.Y + 4.0;
                                this.Cursor2_End.X = this.Line_End.X - 2.0;
                                point.Add(this.Line_Start);
                                point.Add(this.Line_End);
                                point.Add(this.Cursor1_Start);
                                point.Add(this.Cursor1_End);
                                point.Add(this.Cursor2_Start);
                                point.Add(this.Cursor2_End);
                            }
                            // This builds and styles the upward preview exactly like the
                            // horizontal ones and records it as LastStroke.
                            connector = new FlowChartContent.Connector {
                                ConnectorStroke = new Stroke(point)
                            };
                            connector.ConnectorStroke.DrawingAttributes.Height = 4.0;
                            connector.ConnectorStroke.DrawingAttributes.Width = 4.0;
                            connector.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            connector.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                            this.WorkSpace.Strokes.Add(connector.ConnectorStroke);
                            this.LastStroke = connector.ConnectorStroke;
                        }
                        else
                        {
                            // For a target level with or below the source, type 1 leaves from 27
                            // below the source centre, so the leg starts at the source's bottom
                            // edge.
                            this.Line_Start = new StylusPoint(this.StartPoint.X, this.StartPoint.Y + 27.0);
                            this.Line_End = new StylusPoint(this.Line_Start.X, this.EndPoint.Y);
                            endPoint = this.Line_End;
                            point = new StylusPointCollection();
                            // This is the same 20-unit rule for deciding between a straight
                            // vertical line and a bend into the target's side.
                            if (Math.Abs((double) (this.StartPoint.X - this.EndPoint.X)) > 20.0)
                            {
                                if (this.EndPoint.X > this.StartPoint.X)
                                {
                                    // The target is below and to the right, so the last leg ends
                                    // on its left edge. The barbs are computed from the shifted
                                    // EndPoint, which here equals end.
                                    this.EndPoint.X -= 48.0;
                                    end = new StylusPoint(this.EndPoint.X, this.EndPoint.Y);
                                    this.Cursor1_Start = end;
                                    this.Cursor2_Start = end;
                                    // This gives a rightward head with barbs 4 behind the tip and
                                    // 2 above and below it.
                                    this.Cursor1_End.Y = this.EndPoint.Y - 2.0;
                                    this.Cursor1_End.X = this.EndPoint.X - 4.0;
                                    this.Cursor2_End.Y = this.EndPoint.Y + 2.0;
                                    this.Cursor2_End.X = this.EndPoint.X - 4.0;
                                    point.Add(this.Line_Start);
                                    point.Add(this.Line_End);
                                    point.Add(endPoint);
                                    point.Add(end);
                                    point.Add(this.Cursor1_Start);
                                    point.Add(this.Cursor1_End);
                                    point.Add(this.Cursor2_Start);
                                    point.Add(this.Cursor2_End);
                                }
                                else
                                {
                                    // The target is below and to the left, so the tip moves to its
                                    // right edge and the head points left.
                                    this.EndPoint.X += 48.0;
                                    end = new StylusPoint(this.EndPoint.X, this.EndPoint.Y);
                                    this.Cursor1_Start = end;
                                    this.Cursor2_Start = end;
                                    this.Cursor1_End.Y = this.EndPoint.Y - 2.0;
                                    this.Cursor1_End.X = this.EndPoint.X + 4.0;
                                    this.Cursor2_End.Y = this.EndPoint.Y + 2.0;
                                    this.Cursor2_End.X = this.EndPoint.X + 4.0;
                                    point.Add(this.Line_Start);
                                    point.Add(this.Line_End);
                                    point.Add(endPoint);
                                    point.Add(end);
                                    point.Add(this.Cursor1_Start);
                                    point.Add(this.Cursor1_End);
                                    point.Add(this.Cursor2_Start);
                                    point.Add(this.Cursor2_End);
                                }
                            }
                            else
                            {
                                // The straight downward line stops at the target's top edge, 27
                                // above its centre.
                                this.Line_End.Y -= 27.0;
                                this.Cursor1_Start = this.Line_End;
                                this.Cursor2_Start = this.Line_End;
                                // The barbs sit 4 above the tip, so the head points down into the
                                // target's top edge.
                                this.Cursor1_End.Y = this.Line_End.Y - 4.0;
                                this.Cursor1_End.X = this.Line_End.X + 2.0;
                                this.Cursor2_End.Y = this.Line_End.Y - 4.0;
                                this.Cursor2_End.X = this.Line_End.X - 2.0;
                                point.Add(this.Line_Start);
                                point.Add(this.Line_End);
                                point.Add(this.Cursor1_Start);
                                point.Add(this.Cursor1_End);
                                point.Add(this.Cursor2_Start);
                                point.Add(this.Cursor2_End);
                            }
                            // This builds and styles the downward preview exactly like the others
                            // and records it as LastStroke.
                            connector = new FlowChartContent.Connector {
                                ConnectorStroke = new Stroke(point)
                            };
                            connector.ConnectorStroke.DrawingAttributes.Height = 4.0;
                            connector.ConnectorStroke.DrawingAttributes.Width = 4.0;
                            connector.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            connector.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                            this.WorkSpace.Strokes.Add(connector.ConnectorStroke);
                            this.LastStroke = connector.ConnectorStroke;
                        }
                    }
                    // This records that the pointer is over a valid target after a type-1 preview
                    // has been drawn.
                    this._isOverItem = true;
                }
                // The second preview style is the same routing tree with larger source gaps: 120
                // to either side, and 100 both above and below the source centre. This is an
                // independent check, so it is evaluated even after the type-1 block has run.
                if (this.ConnectType == 2 && this.Is_Connecting)
                {
                    if (this.LastStroke != null)
                    {
                        this.WorkSpace.Strokes.Remove(this.LastStroke);
                    }
                    // As in the first style, sender is used as the hovered ActionRectangle to read
                    // its canvas position, and the same 48 and 27 offsets locate its centre.
                    ActionRectangle item = sender as ActionRectangle;
                    this.EndPoint.X = ((double) InkCanvas.GetLeft(item)) + 48.0;
                    this.EndPoint.Y = ((double) InkCanvas.GetTop(item)) + 27.0;
                    // The dominant axis is chosen the same way as in the first style, with ties
                    // going vertical.
                    if (Math.Abs((double) (this.StartPoint.X - this.EndPoint.X)) > Math.Abs((double) (this.StartPoint.Y - this.EndPoint.Y)))
                    {
                        if (this.StartPoint.X < this.EndPoint.X)
                        {
                            // The horizontal leg starts 120 to the right of the source centre
                            // instead of 48. Example: StartPoint (100,100) gives Line_Start
                            // (220,100).
                            this.Line_Start = new StylusPoint(this.StartPoint.X + 120.0, this.StartPoint.Y);
                            this.Line_End = new StylusPoint(this.EndPoint.X, this.Line_Start.Y);
                            endPoint = this.Line_End;
                            point = new StylusPointCollection();
                            // The same rule applies: more than 20 units of vertical offset makes
                            // the route bend down or up into the target's top or bottom edge.
                            if (Math.Abs((double) (this.StartPoint.Y - this.EndPoint.Y)) > 20.0)
                            {
                                if (this.EndPoint.Y > this.StartPoint.Y)
                                {
                                    this.EndPoint.Y -= 27.0;
                                    end = new StylusPoint(this.EndPoint.X, this.EndPoint.Y);
                                    this.Cursor1_Start = end;
                                    this.Cursor2_Start = end;
                                    this.Cursor1_End.Y = end.Y - 4.0;
                                    this.Cursor1_End.X = end.X - 2.0;
                                    this.Cursor2_End.Y = end.Y - 4.0;
                                    this.Cursor2_End.X = end.X + 2.0;
                                    point.Add(this.Line_Start);
                                    point.Add(this.Line_End);
                                    point.Add(endPoint);
                                    point.Add(end);
                                    point.Add(this.Cursor1_Start);
                                    point.Add(this.Cursor1_End);
                                    point.Add(this.Cursor2_Start);
                                    point.Add(this.Cursor2_End);
                                }
                                else
                                {
                                    this.EndPoint.Y += 27.0;
                                    end = new StylusPoint(this.EndPoint.X, this.EndPoint.Y);
                                    this.Cursor1_Start = end;
                                    this.Cursor2_Start = end;
                                    this.Cursor1_End.Y = end.Y + 4.0;
                                    this.Cursor1_End.X = end.X - 2.0;
                                    this.Cursor2_End.Y = end.Y + 4.0;
                                    this.Cursor2_End.X = end.X + 2.0;
                                    point.Add(this.Line_Start);
                                    point.Add(this.Line_End);
                                    point.Add(endPoint);
                                    point.Add(end);
                                    point.Add(this.Cursor1_Start);
                                    point.Add(this.Cursor1_End);
                                    point.Add(this.Cursor2_Start);
                                    point.Add(this.Cursor2_End);
                                }
                            }
                            else
                            {
                                // The straight route ends at the target's left edge, 48 left of
                                // its centre, just as in the first style. Only the source gap
                                // differs.
                                this.Line_End.X -= 48.0;
                                this.Cursor1_Start = this.Line_End;
                                this.Cursor2_Start = this.Line_End;
                                this.Cursor1_End.Y = this.Line_End.Y - 2.0;
                                this.Cursor1_End.X = this.Line_End.X - 4.0;
                                this.Cursor2_End.Y = this.Line_End.Y + 2.0;
                                this.Cursor2_End.X = this.Line_End.X - 4.0;
                                point.Add(this.Line_Start);
                                point.Add(this.Line_End);
                                point.Add(this.Cursor1_Start);
                                point.Add(this.Cursor1_End);
                                point.Add(this.Cursor2_Start);
                                point.Add(this.Cursor2_End);
                            }
                            // The type-2 preview is styled identically, so the two styles differ
                            // only in where the path leaves the source.
                            connector = new FlowChartContent.Connector {
                                ConnectorStroke = new Stroke(point)
                            };
                            connector.ConnectorStroke.DrawingAttributes.Height = 4.0;
                            connector.ConnectorStroke.DrawingAttributes.Width = 4.0;
                            connector.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            connector.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                            this.WorkSpace.Strokes.Add(connector.ConnectorStroke);
                            this.LastStroke = connector.ConnectorStroke;
                        }
                        else
                        {
                            // Going left, the horizontal leg starts 120 left of the source centre.
                            this.Line_Start = new StylusPoint(this.StartPoint.X - 120.0, this.StartPoint.Y);
                            this.Line_End = new StylusPoint(this.EndPoint.X, this.Line_Start.Y);
                            endPoint = this.Line_End;
                            point = new StylusPointCollection();
                            if (Math.Abs((double) (this.StartPoint.Y - this.EndPoint.Y)) > 20.0)
                            {
                                if (this.EndPoint.Y > this.StartPoint.Y)
                                {
                                    this.EndPoint.Y -= 27.0;
                                    end = new StylusPoint(this.EndPoint.X, this.EndPoint.Y);
                                    this.Cursor1_Start = end;
                                    this.Cursor2_Start = end;
                                    this.Cursor1_End.Y = end.Y - 4.0;
                                    this.Cursor1_End.X = end.X - 2.0;
                                    this.Cursor2_End.Y = end.Y - 4.0;
                                    this.Cursor2_End.X = end.X + 2.0;
                                    point.Add(this.Line_Start);
                                    point.Add(this.Line_End);
                                    point.Add(endPoint);
                                    point.Add(end);
                                    point.Add(this.Cursor1_Start);
                                    point.Add(this.Cursor1_End);
                                    point.Add(this.Cursor2_Start);
                                    point.Add(this.Cursor2_End);
                                }
                                else
                                {
                                    this.EndPoint.Y += 27.0;
                                    end = new StylusPoint(this.EndPoint.X, this.EndPoint.Y);
                                    this.Cursor1_Start = end;
                                    this.Cursor2_Start = end;
                                    this.Cursor1_End.Y = end.Y + 4.0;
                                    this.Cursor1_End.X = end.X - 2.0;
                                    this.Cursor2_End.Y = end.Y + 4.0;
                                    this.Cursor2_End.X = end.X + 2.0;
                                    point.Add(this.Line_Start);
                                    point.Add(this.Line_End);
                                    point.Add(endPoint);
                                    point.Add(end);
                                    point.Add(this.Cursor1_Start);
                                    point.Add(this.Cursor1_End);
                                    point.Add(this.Cursor2_Start);
                                    point.Add(this.Cursor2_End);
                                }
                            }
                            else
                            {
                                // The straight leftward line stops at the target's right edge, 48
                                // right of its centre, with a left-pointing head.
                                this.Line_End.X += 48.0;
                                this.Cursor1_Start = this.Line_End;
                                this.Cursor2_Start = this.Line_End;
                                this.Cursor1_End.Y = this.Line_End.Y - 2.0;
                                this.Cursor1_End.X = this.Line_End.X + 4.0;
                                this.Cursor2_End.Y = this.Line_End.Y + 2.0;
                                this.Cursor2_End.X = this.Line_End.X + 4.0;
                                point.Add(this.Line_Start);
                                point.Add(this.Line_End);
                                point.Add(this.Cursor1_Start);
                                point.Add(this.Cursor1_End);
                                point.Add(this.Cursor2_Start);
                                point.Add(this.Cursor2_End);
                            }
                            // This builds and styles the leftward type-2 preview and replaces
                            // LastStroke with it.
                            connector = new FlowChartContent.Connector {
                                ConnectorStroke = new Stroke(point)
                            };
                            connector.ConnectorStroke.DrawingAttributes.Height = 4.0;
                            connector.ConnectorStroke.DrawingAttributes.Width = 4.0;
                            connector.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            connector.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                            this.WorkSpace.Strokes.Add(connector.ConnectorStroke);
                            this.LastStroke = connector.ConnectorStroke;
                        }
                    }
                    else
                    {
                        // Targets above the source use a 100-unit vertical gap, as in the first
                        // style. Level or lower targets fall to the else branch.
                        if (this.StartPoint.Y > this.EndPoint.Y)
                        {
                            // The upward leg starts 100 above the source centre. This is the same
                            // value the first style uses going up.
                            this.Line_Start = new StylusPoint(this.StartPoint.X, this.StartPoint.Y - 100.0);
                            this.Line_End = new StylusPoint(this.Line_Start.X, this.EndPoint.Y);
                            endPoint = this.Line_End;
                            point = new StylusPointCollection();
                            // A horizontal offset over 20 bends the route into the target's left
                            // or right edge. Otherwise the line runs straight up to its bottom
                            // edge.
                            if (Math.Abs((double) (this.StartPoint.X - this.EndPoint.X)) > 20.0)
                            {
                                if (this.EndPoint.X > this.StartPoint.X)
                                {
                                    this.EndPoint.X -= 48.0;
                                    end = new StylusPoint(this.EndPoint.X, this.EndPoint.Y);
                                    this.Cursor1_Start = end;
                                    this.Cursor2_Start = end;
                                    this.Cursor1_End.Y = end.Y - 2.0;
                                    this.Cursor1_End.X = end.X - 4.0;
                                    this.Cursor2_End.Y = end.Y + 2.0;
                                    this.Cursor2_End.X = end.X - 4.0;
                                    point.Add(this.Line_Start);
                                    point.Add(this.Line_End);
                                    point.Add(endPoint);
                                    point.Add(end);
                                    point.Add(this.Cursor1_Start);
                                    point.Add(this.Cursor1_End);
                                    point.Add(this.Cursor2_Start);
                                    point.Add(this.Cursor2_End);
                                }
                                else
                                {
                                    this.EndPoint.X += 48.0;
                                    end = new StylusPoint(this.EndPoint.X, this.EndPoint.Y);
                                    this.Cursor1_Start = end;
                                    this.Cursor2_Start = end;
                                    this.Cursor1_End.Y = end.Y - 2.0;
                                    this.Cursor1_End.X = end.X + 4.0;
                                    this.Cursor2_End.Y = end.Y + 2.0;
                                    this.Cursor2_End.X = end.X + 4.0;
                                    point.Add(this.Line_Start);
                                    point.Add(this.Line_End);
                                    point.Add(endPoint);
                                    point.Add(end);
                                    point.Add(this.Cursor1_Start);
                                    point.Add(this.Cursor1_End);
                                    point.Add(this.Cursor2_Start);
                                    point.Add(this.Cursor2_End);
                                }
                            }
                            else
                            {
                                // The straight upward line stops at the target's bottom edge, 27
                                // below its centre.
                                this.Line_End.Y += 27.0;
                                this.Cursor1_Start = this.Line_End;
                                this.Cursor2_Start = this.Line_End;
                                this.Cursor1_End.Y = this.Line_End.Y + 4.0;
                                this.Cursor1_End.X = this.Line_End.X + 2.0;
                                this.Cursor2_End.Y = this.Line_End.Y + 4.0;
                                this.Cursor2_End.X = this.Line_End.X - 2.0;
                                point.Add(this.Line_Start);
                                point.Add(this.Line_End);
                                point.Add(this.Cursor1_Start);
                                point.Add(this.Cursor1_End);
                                point.Add(this.Cursor2_Start);
                                point.Add(this.Cursor2_End);
                            }
                            // This builds and styles the upward type-2 preview and records it as
                            // LastStroke.
                            connector = new FlowChartContent.Connector {
                                ConnectorStroke = new Stroke(point)
                            };
                            connector.ConnectorStroke.DrawingAttributes.Height = 4.0;
                            connector.ConnectorStroke.DrawingAttributes.Width = 4.0;
                            connector.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            connector.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                            this.WorkSpace.Strokes.Add(connector.ConnectorStroke);
                            this.LastStroke = connector.ConnectorStroke;
                        }
                        else
                        {
                            // Downward type-2 routes leave 100 below the source centre, where the
                            // first style uses 27.
                            this.Line_Start = new StylusPoint(this.StartPoint.X, this.StartPoint.Y + 100.0);
                            this.Line_End = new StylusPoint(this.Line_Start.X, this.EndPoint.Y);
                            endPoint = this.Line_End;
                            point = new StylusPointCollection();
                            // A horizontal offset over 20 bends into a side edge; otherwise the
                            // line drops straight onto the top edge.
                            if (Math.Abs((double) (this.StartPoint.X - this.EndPoint.X)) > 20.0)
                            {
                                if (this.EndPoint.X > this.StartPoint.X)
                                {
                                    this.EndPoint.X -= 48.0;
                                    end = new StylusPoint(this.EndPoint.X, this.EndPoint.Y);
                                    this.Cursor1_Start = end;
                                    this.Cursor2_Start = end;
                                    this.Cursor1_End.Y = this.EndPoint.Y - 2.0;
                                    this.Cursor1_End.X = this.EndPoint.X - 4.0;
                                    this.Cursor2_End.Y = this.EndPoint.Y + 2.0;
                                    this.Cursor2_End.X = this.EndPoint.X - 4.0;
                                    point.Add(this.Line_Start);
                                    point.Add(this.Line_End);
                                    point.Add(endPoint);
                                    point.Add(end);
                                    point.Add(this.Cursor1_Start);
                                    point.Add(this.Cursor1_End);
                                    point.Add(this.Cursor2_Start);
                                    point.Add(this.Cursor2_End);
                                }
                                else
                                {
                                    this.EndPoint.X += 48.0;
                                    end = new StylusPoint(this.EndPoint.X, this.EndPoint.Y);
                                    this.Cursor1_Start = end;
                                    this.Cursor2_Start = end;
                                    this.Cursor1_End.Y = this.EndPoint.Y - 2.0;
                                    this.Cursor1_End.X = this.EndPoint.X + 4.0;
                                    this.Cursor2_End.Y = this.EndPoint.Y + 2.0;
                                    this.Cursor2_End.X = this.EndPoint.X + 4.0;
                                    point.Add(this.Line_Start);
                                    point.Add(this.Line_End);
                                    point.Add(endPoint);
                                    point.Add(end);
                                    point.Add(this.Cursor1_Start);
                                    point.Add(this.Cursor1_End);
                                    point.Add(this.Cursor2_Start);
                                    point.Add(this.Cursor2_End);
                                }
                            }
                            else
                            {
                                // The straight downward line stops at the target's top edge, 27
                                // above its centre, with a downward-pointing head.
                                this.Line_End.Y -= 27.0;
                                this.Cursor1_Start = this.Line_End;
                                this.Cursor2_Start = this.Line_End;
                                this.Cursor1_End.Y = this.Line_End.Y - 4.0;
                                this.Cursor1_End.X = this.Line_End.X + 2.0;
                                this.Cursor2_End.Y = this.Line_End.Y - 4.0;
                                this.Cursor2_End.X = this.Line_End.X - 2.0;
                                point.Add(this.Line_Start);
                                point.Add(this.Line_End);
                                point.Add(this.Cursor1_Start);
                                point.Add(this.Cursor1_End);
                                point.Add(this.Cursor2_Start);
                                point.Add(this.Cursor2_End);
                            }
                            // This builds and styles the downward type-2 preview and records it as
                            // LastStroke.
                            connector = new FlowChartContent.Connector {
                                ConnectorStroke = new Stroke(point)
                            };
                            connector.ConnectorStroke.DrawingAttributes.Height = 4.0;
                            connector.ConnectorStroke.DrawingAttributes.Width = 4.0;
                            connector.ConnectorStroke.DrawingAttributes.Color = Colors.Aqua;
                            connector.ConnectorStroke.DrawingAttributes.IsHighlighter = true;
                            this.WorkSpace.Strokes.Add(connector.ConnectorStroke);
                            this.LastStroke = connector.ConnectorStroke;
                        }
                    }
                    // This records that the pointer is over a valid target after a type-2 preview
                    // has been drawn.
                    this._isOverItem = true;
                }
            // Loop connecting is checked separately from ConnectType. When both loop flags are
            // set, hovering counts as being over an item even though no preview is drawn here.
            if (this._toLoopConnect && this._isLoopConnecting)
            {
                // Unlike the two preview blocks, this path does not touch LastStroke or the
                // canvas; it only sets the flag.
                this._isOverItem = true;
            }
        }
    }
}
