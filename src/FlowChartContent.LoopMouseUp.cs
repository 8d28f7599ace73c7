/*
 * Finishes a link when the left mouse button is released over a loop block, and ends any block
 * drag that was in progress. The handler reads link state that it does not set itself: the source
 * block in ConnectTarget, its kind in ConnectType (1 for an ActionRectangle source, 2 for a
 * loop-block source), the source anchor in StartPoint, and a stroke in LastStroke. On success it
 * swaps LastStroke for a finished arrowed Connector stroke on WorkSpace. It then wires that
 * Connector to both blocks and stores it in ConnectorCollection. Every path that uses the link
 * state resets it, so the next link starts from a clean state.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Ink;
using System.Windows.Media.Effects;



namespace WPFRobotX
{  
    public partial class FlowChartContent
    {
    
	    /// <summary>
	    /// Runs on left-button release over a loop block. The order of steps matters. The
	    /// already-connected check runs first and clears Is_Connecting, which makes the connect
	    /// check below fail. So a release over a block that already has an incoming link only
	    /// erases the stroke in LastStroke and creates no Connector. The drag reset at the end runs
	    /// whatever the link outcome.
	    /// </summary>
	    private void LIVLV_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // sender must be a LoopItemVerLabView, because the as cast gives null for any other
            // sender and the first member access below would then throw. Taget is the block the
            // link ends on, that is, the child of the new link.
            LoopItemVerLabView Taget = sender as LoopItemVerLabView;
            // Set only when the link's source is the start item of its group. It is acted on after
            // the stroke is built, so the start entry changes only for a link that was actually
            // made.
            bool toChangeStart = false;

            #region undrag && undrop && undelete && undraw_collect_lines+1

            // A block that already has an incoming link cannot take a second one, so the pending
            // link is dropped here instead of being completed.
            if (Taget.Item_Be_Connected)
            {

                WorkSpace.Strokes.Remove(LastStroke); // delete Last line connected to this Target

                // Clearing Is_Connecting is what stops the connect check below from running on
                // this release. ConnectType 0 matches neither connect branch.
                Is_Connecting = false;
                LastStroke = null;
                Is_Connecting = false;
                ConnectTarget = null;
                ConnectType = 0;
            }
            #endregion

            #region connect_check
            // All three conditions must hold. A link must be armed (_toConnetct) and in progress
            // (Is_Connecting), and the release must not be over the block the link started from,
            // so a block cannot link to itself.
            if (_toConnetct && Is_Connecting && Taget != ConnectTarget)
            {               

                // One Connector is made per accepted release and added to ConnectorCollection at
                // the end, whichever branch below fills in its stroke.
                Connector Con_ActionRectangle;
                Con_ActionRectangle = new Connector();

                // ItemConnectionNumber only grows here, so each Connector gets the next number in
                // creation order. For example, a counter at 3 makes this Connector number 4.
                ItemConnectionNumber++;
                Con_ActionRectangle.ConnectionNumber = ItemConnectionNumber;
                // The child is marked and linked before the type branches. The branches set the
                // same two fields again once the Connector is complete.
                Taget.Item_Be_Connected = true;
                Taget._connect_from = Con_ActionRectangle;

                #region ConnectType == 1
                // Source is an ActionRectangle. The connector gets ConnectionType 2, and the first
                // leg starts 48 from StartPoint sideways or 27 from it vertically.
                if (ConnectType == 1 && Is_Connecting)
                {
                    // ConnectTarget must be an ActionRectangle when ConnectType is 1; otherwise
                    // the cast gives null and reading Is_Start_Item throws.
                    ActionRectangle Target = ConnectTarget as ActionRectangle;                   
                    // Only noted here. The Start_AR update waits until the connector has been
                    // built and added.
                    if (Target.Is_Start_Item)
                    {
                        toChangeStart = true;
                    }
                    // Marks the source as having an outgoing link, which mirrors Item_Be_Connected
                    // on the child.
                    Target.Item_Connected = true;

                    // The stroke in LastStroke is removed before the finished connector stroke is
                    // added, so the canvas does not show both. The null check covers a release
                    // with no stored stroke.
                    if (LastStroke != null)
                    {
                        WorkSpace.Strokes.Remove(LastStroke); // delete Last line connected to this Target
                    }                    
                    // Child is the same object as Taget, cast again under the name the connector
                    // wiring below uses.
                    LoopItemVerLabView Child = sender as LoopItemVerLabView;
                    Child.Item_Be_Connected = true;

                    // EndPoint is a reference point 120 right of and 100 below the child's
                    // top-left canvas corner. Both legs aim at it, and the arrow tip is later
                    // moved back by 100 or 120. For example, a child at Left 400, Top 300 gives
                    // EndPoint (520, 400).
                    EndPoint.X = InkCanvas.GetLeft(Child) + 120;
                    EndPoint.Y = InkCanvas.GetTop(Child) + 100;

                    // Picks the routing by the larger gap. When the horizontal gap wins, the first
                    // leg runs sideways along StartPoint.Y; otherwise it runs vertically along
                    // StartPoint.X. For example, StartPoint (100, 100) and EndPoint (520, 400)
                    // give 420 against 300, so this branch runs.
                    if (Math.Abs(StartPoint.X - EndPoint.X) > Math.Abs(StartPoint.Y - EndPoint.Y))     // cloumn-layout
                    {
                        // Child lies to the right, so the line leaves the right side of the
                        // source.
                        if (StartPoint.X < EndPoint.X)
                        {
                            // Line_Start is 48 right of StartPoint, and Line_End runs level with
                            // it to the reference X. In the example the first leg is (148, 100) to
                            // (520, 100).
                            Line_Start = new StylusPoint(StartPoint.X + 48, StartPoint.Y);
                            Line_End = new StylusPoint(EndPoint.X, Line_Start.Y);

                            // The corner is kept as a separate point, so the path reads start,
                            // corner, corner, second-leg end. The repeated point adds no visible
                            // length.
                            StylusPoint Line1_End = Line_End;

                            // A single Stroke is one continuous polyline, so the legs and both
                            // arrow barbs all go into this one collection in drawing order.
                            StylusPointCollection stylusPoints = new StylusPointCollection();

                            // When the vertical gap is over 40, the path bends: a vertical second
                            // leg runs from the corner to the child. At 40 or less, the first leg
                            // alone reaches the child and the arrow sits at its end.
                            if (Math.Abs(StartPoint.Y - EndPoint.Y) > 40) // not a line
                            {
                                // Child lower on screen than the source: the second leg ends at
                                // the child's Top and the arrow points down.
                                if (EndPoint.Y > StartPoint.Y)
                                {
                                    // EndPoint.Y falls back from Top + 100 to the child's Top. In
                                    // the example, 400 - 100 = 300, so the second leg runs from
                                    // (520, 100) down to (520, 300).
                                    EndPoint.Y -= 100; // Change the arrow place
                                    StylusPoint Line2_End = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Line2_End;
                                    Cursor2_Start = Line2_End;

                                    // The barbs sit 6 above the tip and 3 to each side, which
                                    // gives a downward arrowhead in WPF's Y-down coordinates. In
                                    // the example the tip is (520, 300) and the barbs are (517,
                                    // 294) and (523, 294).
                                    Cursor1_End.Y = Line2_End.Y - 6;
                                    Cursor1_End.X = Line2_End.X - 3;
                                    Cursor2_End.Y = Line2_End.Y - 6;
                                    Cursor2_End.X = Line2_End.X + 3;

                                    // The add order is the drawing order: leg one, leg two, then
                                    // tip, barb, back to the tip, other barb. Repeating the tip is
                                    // what lets one polyline draw both barbs as a V.
                                    stylusPoints.Add(Line_Start);
                                    stylusPoints.Add(Line_End);
                                    stylusPoints.Add(Line1_End);
                                    stylusPoints.Add(Line2_End);
                                    stylusPoints.Add(Cursor1_Start);
                                    stylusPoints.Add(Cursor1_End);
                                    stylusPoints.Add(Cursor2_Start);
                                    stylusPoints.Add(Cursor2_End);
                                }
                                else
                                {
                                    // Child at or above the source row: EndPoint.Y was Top + 100,
                                    // so the tip lands 200 below the child's Top.
                                    EndPoint.Y += 100; // Change the arrow place
                                    StylusPoint Line2_End = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Line2_End;
                                    Cursor2_Start = Line2_End;

                                    // Barbs 6 below the tip make an upward arrowhead, the mirror
                                    // of the downward case.
                                    Cursor1_End.Y = Line2_End.Y + 6;
                                    Cursor1_End.X = Line2_End.X - 3;
                                    Cursor2_End.Y = Line2_End.Y + 6;
                                    Cursor2_End.X = Line2_End.X + 3;

                                    stylusPoints.Add(Line_Start);
                                    stylusPoints.Add(Line_End);
                                    stylusPoints.Add(Line1_End);
                                    stylusPoints.Add(Line2_End);
                                    stylusPoints.Add(Cursor1_Start);
                                    stylusPoints.Add(Cursor1_End);
                                    stylusPoints.Add(Cursor2_Start);
                                    stylusPoints.Add(Cursor2_End);

                                }
                            }
                            else
                            {
                                // Straight case: 120 back from the reference X is the child's
                                // Left, so the line stops at the child's left side. For example,
                                // StartPoint (100, 200) and a child at Left 400, Top 130 give
                                // EndPoint (520, 230) and a gap of 30. The line then runs from
                                // (148, 200) to (400, 200).
                                Line_End.X -= 120; // Change the arrow place
                                
                                Cursor1_Start = Line_End;
                                Cursor2_Start = Line_End;

                                // Barbs 6 to the left and 3 above and below make a rightward
                                // arrowhead. There is no second leg, so only six points are added.
                                Cursor1_End.Y = Line_End.Y - 3;
                                Cursor1_End.X = Line_End.X - 6;
                                Cursor2_End.Y = Line_End.Y + 3;
                                Cursor2_End.X = Line_End.X - 6;

                                stylusPoints.Add(Line_Start);
                                stylusPoints.Add(Line_End);
                                stylusPoints.Add(Cursor1_Start);
                                stylusPoints.Add(Cursor1_End);
                                stylusPoints.Add(Cursor2_Start);
                                stylusPoints.Add(Cursor2_End);
                            }

                            // The finished stroke is drawn 4 units wide and high in aqua, as a
                            // normal opaque ink stroke rather than a highlighter.
                            Con_ActionRectangle.ConnectorStroke = new System.Windows.Ink.Stroke(stylusPoints);
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.Height = 4;
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.Width = 4;
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                            // ConnectionType 2 marks a link whose parent is an ActionRectangle;
                            // links from a loop block get 3 in the branch below.
                            Con_ActionRectangle.ConnectionType = Connector.linkType.to_LoopEnd_key;
                            // The link is recorded on both ends. The Connector knows Child and
                            // Parent, the child reaches it through _connect_from, and the source
                            // through _connect_to.
                            Con_ActionRectangle.Child = Child;
                            Con_ActionRectangle.Parent = Target;
                            Child._connect_from = Con_ActionRectangle;
                            Target._connect_to = Con_ActionRectangle;
                            // Adding the stroke to WorkSpace.Strokes is what makes the connector
                            // visible on the canvas.
                            WorkSpace.Strokes.Add(Con_ActionRectangle.ConnectorStroke);
                        }
                        else
                        {
                            // Child at or left of the source, so the line leaves 48 left of
                            // StartPoint. Equal X never reaches this branch, because a zero
                            // horizontal gap cannot exceed the vertical one.
                            Line_Start = new StylusPoint(StartPoint.X - 48, StartPoint.Y);
                            Line_End = new StylusPoint(EndPoint.X, Line_Start.Y);

                            StylusPoint Line1_End = Line_End;

                            StylusPointCollection stylusPoints = new StylusPointCollection();

                            // Same bend rule and vertical second leg as the rightward case. Only
                            // the start of the first leg and the straight-line arrow differ.
                            if (Math.Abs(StartPoint.Y - EndPoint.Y) > 40) // not a line
                            {
                                if (EndPoint.Y > StartPoint.Y)
                                {
                                    EndPoint.Y -= 100; // Change the arrow place
                                    StylusPoint Line2_End = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Line2_End;
                                    Cursor2_Start = Line2_End;

                                    Cursor1_End.Y = Line2_End.Y - 6;
                                    Cursor1_End.X = Line2_End.X - 3;
                                    Cursor2_End.Y = Line2_End.Y - 6;
                                    Cursor2_End.X = Line2_End.X + 3;

                                    stylusPoints.Add(Line_Start);
                                    stylusPoints.Add(Line_End);
                                    stylusPoints.Add(Line1_End);
                                    stylusPoints.Add(Line2_End);
                                    stylusPoints.Add(Cursor1_Start);
                                    stylusPoints.Add(Cursor1_End);
                                    stylusPoints.Add(Cursor2_Start);
                                    stylusPoints.Add(Cursor2_End);
                                }
                                else
                                {
                                    EndPoint.Y += 100; // Change the arrow place
                                    StylusPoint Line2_End = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Line2_End;
                                    Cursor2_Start = Line2_End;

                                    Cursor1_End.Y = Line2_End.Y + 6;
                                    Cursor1_End.X = Line2_End.X - 3;
                                    Cursor2_End.Y = Line2_End.Y + 6;
                                    Cursor2_End.X = Line2_End.X + 3;

                                    stylusPoints.Add(Line_Start);
                                    stylusPoints.Add(Line_End);
                                    stylusPoints.Add(Line1_End);
                                    stylusPoints.Add(Line2_End);
                                    stylusPoints.Add(Cursor1_Start);
                                    stylusPoints.Add(Cursor1_End);
                                    stylusPoints.Add(Cursor2_Start);
                                    stylusPoints.Add(Cursor2_End);

                                }
                            }
                            else
                            {
                                // Straight case to the left: 120 past the reference X is 240 right
                                // of the child's Left. For example, a child at Left 0 gives a tip
                                // at X 240.
                                Line_End.X += 120; // Change the arrow place
                                
                                Cursor1_Start = Line_End;
                                Cursor2_Start = Line_End;

                                // Barbs at X + 6 trail to the right of the tip, so the arrow
                                // points left toward the child.
                                Cursor1_End.Y = Line_End.Y - 3;
                                Cursor1_End.X = Line_End.X + 6;
                                Cursor2_End.Y = Line_End.Y + 3;
                                Cursor2_End.X = Line_End.X + 6;

                                stylusPoints.Add(Line_Start);
                                stylusPoints.Add(Line_End);
                                stylusPoints.Add(Cursor1_Start);
                                stylusPoints.Add(Cursor1_End);
                                stylusPoints.Add(Cursor2_Start);
                                stylusPoints.Add(Cursor2_End);
                            }

                            // Finished like the rightward case: same style, ConnectionType 2,
                            // both-way wiring, and the stroke added to the canvas.
                            Con_ActionRectangle.ConnectorStroke = new System.Windows.Ink.Stroke(stylusPoints);
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.Height = 4;
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.Width = 4;
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                            Con_ActionRectangle.ConnectionType = Connector.linkType.to_LoopEnd_key;
                            Con_ActionRectangle.Child = Child;
                            Con_ActionRectangle.Parent = Target;
                            Child._connect_from = Con_ActionRectangle;
                            Target._connect_to = Con_ActionRectangle;
                            WorkSpace.Strokes.Add(Con_ActionRectangle.ConnectorStroke);
                        }


                    }
                    else // row-layout
                    {
                        // Vertical routing, used when the vertical gap is at least as large as the
                        // horizontal one. A StartPoint.Y greater than EndPoint.Y means the child
                        // is higher on screen, so the line leaves the top of the source.
                        if (StartPoint.Y > EndPoint.Y)
                        {
                            // The first leg starts 27 above StartPoint. Line_End climbs straight
                            // up to the reference Y, which is the child's Top + 100.
                            Line_Start = new StylusPoint(StartPoint.X, StartPoint.Y - 27); // 27 = ActionRightPanel.height / 2
                            Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);

                            StylusPoint Line1_End = Line_End;

                            StylusPointCollection stylusPoints = new StylusPointCollection();

                            // Over 40 horizontally, the path bends into a horizontal second leg
                            // that ends at a side of the child. At 40 or less, the single vertical
                            // line is kept.
                            if (Math.Abs(StartPoint.X - EndPoint.X) > 40) // not a line
                            {
                                if (EndPoint.X > StartPoint.X)
                                {
                                    // Child to the right: the tip goes to the child's Left. For
                                    // example, StartPoint (100, 500) and a child at Left 150, Top
                                    // 100 give EndPoint (270, 200). The legs are (100, 473) to
                                    // (100, 200), then to (150, 200).
                                    EndPoint.X -= 120; // 120 have a ajust normal arrow
                                    StylusPoint Line2_End = new StylusPoint(EndPoint.X, EndPoint.Y);                                    
                                    Cursor1_Start = Line2_End;
                                    Cursor2_Start = Line2_End;

                                    // Barbs 6 to the left of the tip make the arrow point right,
                                    // into the child's left side.
                                    Cursor1_End.Y = Line2_End.Y - 3;
                                    Cursor1_End.X = Line2_End.X - 6;
                                    Cursor2_End.Y = Line2_End.Y + 3;
                                    Cursor2_End.X = Line2_End.X - 6;

                                    stylusPoints.Add(Line_Start);
                                    stylusPoints.Add(Line_End);
                                    stylusPoints.Add(Line1_End);
                                    stylusPoints.Add(Line2_End);
                                    stylusPoints.Add(Cursor1_Start);
                                    stylusPoints.Add(Cursor1_End);
                                    stylusPoints.Add(Cursor2_Start);
                                    stylusPoints.Add(Cursor2_End);
                                }
                                else
                                {
                                    // Child to the left: the tip goes 240 right of the child's
                                    // Left, and barbs at X + 6 point the arrow left.
                                    EndPoint.X += 120; // 120 have a ajust normal arrow
                                    StylusPoint Line2_End = new StylusPoint(EndPoint.X, EndPoint.Y);                                    
                                    Cursor1_Start = Line2_End;
                                    Cursor2_Start = Line2_End;

                                    Cursor1_End.Y = Line2_End.Y - 3;
                                    Cursor1_End.X = Line2_End.X + 6;
                                    Cursor2_End.Y = Line2_End.Y + 3;
                                    Cursor2_End.X = Line2_End.X + 6;

                                    stylusPoints.Add(Line_Start);
                                    stylusPoints.Add(Line_End);
                                    stylusPoints.Add(Line1_End);
                                    stylusPoints.Add(Line2_End);
                                    stylusPoints.Add(Cursor1_Start);
                                    stylusPoints.Add(Cursor1_End);
                                    stylusPoints.Add(Cursor2_Start);
                                    stylusPoints.Add(Cursor2_End);

                                }
                            }
                            else
                            {
                                // Straight upward case: 100 below the reference Y is the child's
                                // Top + 200, and barbs 6 below the tip point the arrow up.
                                Line_End.Y += 100; // Change the arrow place
                                
                                Cursor1_Start = Line_End;
                                Cursor2_Start = Line_End;

                                // The barbs spread 3 either side of the tip's X, the vertical
                                // counterpart of the sideways arrowheads.
                                Cursor1_End.Y = Line_End.Y + 6;
                                Cursor1_End.X = Line_End.X + 3;
                                Cursor2_End.Y = Line_End.Y + 6;
                                Cursor2_End.X = Line_End.X - 3;

                                stylusPoints.Add(Line_Start);
                                stylusPoints.Add(Line_End);
                                stylusPoints.Add(Cursor1_Start);
                                stylusPoints.Add(Cursor1_End);
                                stylusPoints.Add(Cursor2_Start);
                                stylusPoints.Add(Cursor2_End);
                            }

                            // Finished with the same style, ConnectionType 2 and both-way wiring
                            // as the other ActionRectangle cases.
                            Con_ActionRectangle.ConnectorStroke = new System.Windows.Ink.Stroke(stylusPoints);
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.Height = 4;
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.Width = 4;
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                            Con_ActionRectangle.ConnectionType = Connector.linkType.to_LoopEnd_key;
                            Con_ActionRectangle.Child = Child;
                            Con_ActionRectangle.Parent = Target;
                            Child._connect_from = Con_ActionRectangle;
                            Target._connect_to = Con_ActionRectangle;
                            WorkSpace.Strokes.Add(Con_ActionRectangle.ConnectorStroke);

                        }
                        else
                        {
                            // Child lower on screen: the line leaves 27 below StartPoint and drops
                            // to the reference Y, the child's Top + 100.
                            Line_Start = new StylusPoint(StartPoint.X, StartPoint.Y + 27); // 27 = ActionRightPanel.height / 2
                            Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);

                            StylusPoint Line1_End = Line_End;

                            StylusPointCollection stylusPoints = new StylusPointCollection();

                            // Bends into a horizontal second leg when the horizontal gap is over
                            // 40, exactly as in the upward case.
                            if (Math.Abs(StartPoint.X - EndPoint.X) > 40) // not a line
                            {
                                if (EndPoint.X > StartPoint.X)
                                {
                                    // Tip at the child's Left, with the arrow pointing right.
                                    EndPoint.X -= 120; // 120 have a ajust normal arrow
                                    StylusPoint Line2_End = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Line2_End;
                                    Cursor2_Start = Line2_End;

                                    // EndPoint equals Line2_End here, so these barbs are placed
                                    // exactly as in the other rightward cases.
                                    Cursor1_End.Y = EndPoint.Y - 3;
                                    Cursor1_End.X = EndPoint.X - 6;
                                    Cursor2_End.Y = EndPoint.Y + 3;
                                    Cursor2_End.X = EndPoint.X - 6;

                                    stylusPoints.Add(Line_Start);
                                    stylusPoints.Add(Line_End);
                                    stylusPoints.Add(Line1_End);
                                    stylusPoints.Add(Line2_End);
                                    stylusPoints.Add(Cursor1_Start);
                                    stylusPoints.Add(Cursor1_End);
                                    stylusPoints.Add(Cursor2_Start);
                                    stylusPoints.Add(Cursor2_End);
                                }
                                else
                                {
                                    // Tip 240 right of the child's Left, with the arrow pointing
                                    // left.
                                    EndPoint.X += 120; // 120 have a ajust normal arrow
                                    StylusPoint Line2_End = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Line2_End;
                                    Cursor2_Start = Line2_End;

                                    Cursor1_End.Y = Line2_End.Y - 3;
                                    Cursor1_End.X = Line2_End.X + 6;
                                    Cursor2_End.Y = Line2_End.Y + 3;
                                    Cursor2_End.X = Line2_End.X + 6;

                                    stylusPoints.Add(Line_Start);
                                    stylusPoints.Add(Line_End);
                                    stylusPoints.Add(Line1_End);
                                    stylusPoints.Add(Line2_End);
                                    stylusPoints.Add(Cursor1_Start);
                                    stylusPoints.Add(Cursor1_End);
                                    stylusPoints.Add(Cursor2_Start);
                                    stylusPoints.Add(Cursor2_End);

                                }
                            }
                            else
                            {
                                // Straight downward case: 100 above the reference Y is the child's
                                // Top. For example, StartPoint (200, 100) and a child at Left 70,
                                // Top 300 give EndPoint (190, 400) and the line (200, 127) to
                                // (200, 300).
                                Line_End.Y -= 100; // 100 make sure line begin right

                                Cursor1_Start = Line_End;
                                Cursor2_Start = Line_End;

                                // Barbs 6 above the tip make a downward arrowhead landing on the
                                // child's Top.
                                Cursor1_End.Y = Line_End.Y - 6;
                                Cursor1_End.X = Line_End.X + 3;
                                Cursor2_End.Y = Line_End.Y - 6;
                                Cursor2_End.X = Line_End.X - 3;

                                stylusPoints.Add(Line_Start);
                                stylusPoints.Add(Line_End);
                                stylusPoints.Add(Cursor1_Start);
                                stylusPoints.Add(Cursor1_End);
                                stylusPoints.Add(Cursor2_Start);
                                stylusPoints.Add(Cursor2_End);
                            }

                            // Finished with the same style, ConnectionType 2 and wiring as the
                            // other ActionRectangle cases.
                            Con_ActionRectangle.ConnectorStroke = new System.Windows.Ink.Stroke(stylusPoints);
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.Height = 4;
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.Width = 4;
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                            Con_ActionRectangle.ConnectionType = Connector.linkType.to_LoopEnd_key;
                            Con_ActionRectangle.Child = Child;
                            Con_ActionRectangle.Parent = Target;
                            Child._connect_from = Con_ActionRectangle;
                            Target._connect_to = Con_ActionRectangle;
                            WorkSpace.Strokes.Add(Con_ActionRectangle.ConnectorStroke);
                        }
                    }

                    // Done only after the stroke exists, so a start source is written to Start_AR
                    // only once its link is made.
                    if (toChangeStart)
                    {
                        // Start_AR is indexed by the source's Item_Belonged value, and that entry
                        // is overwritten with this source.
                        Start_AR[Target.Item_Belonged] = Target;
                    }

                }
                #endregion

                #region ConnectType == 2
                // Source is another loop block. The connector gets ConnectionType 3, and the first
                // leg starts 120 sideways or 100 vertically from StartPoint, instead of 48 and 27.
                if (ConnectType == 2 && Is_Connecting)
                {
                    // Removed before the new stroke is added, for the same reason as in the
                    // ActionRectangle case.
                    if (LastStroke != null)
                    {
                        WorkSpace.Strokes.Remove(LastStroke); // delete Last line connected to this Target
                    }                    
                    // ConnectTarget must be a LoopItemVerLabView when ConnectType is 2. Unlike
                    // type 1, there is no start-item check, so Start_AR is never changed for a
                    // loop-block source.
                    LoopItemVerLabView Target = ConnectTarget as LoopItemVerLabView;
                    LoopItemVerLabView Child = sender as LoopItemVerLabView;
                    // Marks the source loop block as linked onward and the child as linked into.
                    Target.Item_Connected = true;
                    Child.Item_Be_Connected = true;

                    EndPoint.X = InkCanvas.GetLeft(Child) + 120; // 120 have a ajust normal arrow 
                    EndPoint.Y = InkCanvas.GetTop(Child) + 100;

                    // Same choice of horizontal against vertical routing as for an ActionRectangle
                    // source; only the offsets from StartPoint differ.
                    if (Math.Abs(StartPoint.X - EndPoint.X) > Math.Abs(StartPoint.Y - EndPoint.Y))
                    {
                        if (StartPoint.X < EndPoint.X)
                        {
                            // The first leg starts 120 right of StartPoint. For example,
                            // StartPoint (100, 100) and a child at Left 500, Top 300 give EndPoint
                            // (620, 400), a gap of 520 against 300, and a first leg from (220,
                            // 100) to (620, 100).
                            Line_Start = new StylusPoint(StartPoint.X + 120, StartPoint.Y);
                            Line_End = new StylusPoint(EndPoint.X, Line_Start.Y);
                            
                            StylusPoint Line1_End = Line_End;

                            StylusPointCollection stylusPoints = new StylusPointCollection();

                            // Bends when the vertical gap exceeds 40, with the same downward or
                            // upward tip as the ActionRectangle case.
                            if (Math.Abs(StartPoint.Y - EndPoint.Y) > 40) // not a line
                            {
                                if (EndPoint.Y > StartPoint.Y)
                                {
                                    // Continuing the example, EndPoint.Y becomes 300, the child's
                                    // Top, so the second leg runs from (620, 100) down to (620,
                                    // 300).
                                    EndPoint.Y -= 100; // Change the arrow place
                                    StylusPoint Line2_End = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Line2_End;
                                    Cursor2_Start = Line2_End;

                                    Cursor1_End.Y = Line2_End.Y - 6;
                                    Cursor1_End.X = Line2_End.X - 3;
                                    Cursor2_End.Y = Line2_End.Y - 6;
                                    Cursor2_End.X = Line2_End.X + 3;

                                    stylusPoints.Add(Line_Start);
                                    stylusPoints.Add(Line_End);
                                    stylusPoints.Add(Line1_End);
                                    stylusPoints.Add(Line2_End);
                                    stylusPoints.Add(Cursor1_Start);
                                    stylusPoints.Add(Cursor1_End);
                                    stylusPoints.Add(Cursor2_Start);
                                    stylusPoints.Add(Cursor2_End);
                                }
                                else
                                {
                                    EndPoint.Y += 100; // Change the arrow place
                                    StylusPoint Line2_End = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Line2_End;
                                    Cursor2_Start = Line2_End;

                                    Cursor1_End.Y = Line2_End.Y + 6;
                                    Cursor1_End.X = Line2_End.X - 3;
                                    Cursor2_End.Y = Line2_End.Y + 6;
                                    Cursor2_End.X = Line2_End.X + 3;

                                    stylusPoints.Add(Line_Start);
                                    stylusPoints.Add(Line_End);
                                    stylusPoints.Add(Line1_End);
                                    stylusPoints.Add(Line2_End);
                                    stylusPoints.Add(Cursor1_Start);
                                    stylusPoints.Add(Cursor1_End);
                                    stylusPoints.Add(Cursor2_Start);
                                    stylusPoints.Add(Cursor2_End);

                                }
                            }
                            else
                            {
                                // Straight case: the tip moves back to the child's Left, with a
                                // rightward arrow.
                                Line_End.X -= 120; // Change the arrow place
                                
                                Cursor1_Start = Line_End;
                                Cursor2_Start = Line_End;

                                Cursor1_End.Y = Line_End.Y - 3;
                                Cursor1_End.X = Line_End.X - 6;
                                Cursor2_End.Y = Line_End.Y + 3;
                                Cursor2_End.X = Line_End.X - 6;

                                stylusPoints.Add(Line_Start);
                                stylusPoints.Add(Line_End);
                                stylusPoints.Add(Cursor1_Start);
                                stylusPoints.Add(Cursor1_End);
                                stylusPoints.Add(Cursor2_Start);
                                stylusPoints.Add(Cursor2_End);
                            }

                            // Same stroke style as every other connector: 4 units, aqua, not a
                            // highlighter.
                            Con_ActionRectangle.ConnectorStroke = new System.Windows.Ink.Stroke(stylusPoints);
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.Height = 4;
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.Width = 4;
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                            // ConnectionType 3 separates this loop-to-loop link from the
                            // ActionRectangle links, which get 2.
                            Con_ActionRectangle.ConnectionType = Connector.linkType.direct_to_Loop;                            
                            Con_ActionRectangle.Parent = Target;
                            Con_ActionRectangle.Child = Child;
                            Child._connect_from = Con_ActionRectangle;
                            Target._connect_to = Con_ActionRectangle;
                            
                            WorkSpace.Strokes.Add(Con_ActionRectangle.ConnectorStroke);
                        }
                        else
                        {
                            // Child at or left of the source: the first leg starts 120 left of
                            // StartPoint.
                            Line_Start = new StylusPoint(StartPoint.X - 120, StartPoint.Y);
                            Line_End = new StylusPoint(EndPoint.X, Line_Start.Y);

                            StylusPoint Line1_End = Line_End;

                            StylusPointCollection stylusPoints = new StylusPointCollection();

                            if (Math.Abs(StartPoint.Y - EndPoint.Y) > 40) // not a line
                            {
                                if (EndPoint.Y > StartPoint.Y)
                                {
                                    EndPoint.Y -= 100; // Change the arrow place
                                    StylusPoint Line2_End = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Line2_End;
                                    Cursor2_Start = Line2_End;

                                    Cursor1_End.Y = Line2_End.Y - 6;
                                    Cursor1_End.X = Line2_End.X - 3;
                                    Cursor2_End.Y = Line2_End.Y - 6;
                                    Cursor2_End.X = Line2_End.X + 3;

                                    stylusPoints.Add(Line_Start);
                                    stylusPoints.Add(Line_End);
                                    stylusPoints.Add(Line1_End);
                                    stylusPoints.Add(Line2_End);
                                    stylusPoints.Add(Cursor1_Start);
                                    stylusPoints.Add(Cursor1_End);
                                    stylusPoints.Add(Cursor2_Start);
                                    stylusPoints.Add(Cursor2_End);
                                }
                                else
                                {
                                    EndPoint.Y += 100; // Change the arrow place
                                    StylusPoint Line2_End = new StylusPoint(EndPoint.X, EndPoint.Y);
                                    Cursor1_Start = Line2_End;
                                    Cursor2_Start = Line2_End;

                                    Cursor1_End.Y = Line2_End.Y + 6;
                                    Cursor1_End.X = Line2_End.X - 3;
                                    Cursor2_End.Y = Line2_End.Y + 6;
                                    Cursor2_End.X = Line2_End.X + 3;

                                    stylusPoints.Add(Line_Start);
                                    stylusPoints.Add(Line_End);
                                    stylusPoints.Add(Line1_End);
                                    stylusPoints.Add(Line2_End);
                                    stylusPoints.Add(Cursor1_Start);
                                    stylusPoints.Add(Cursor1_End);
                                    stylusPoints.Add(Cursor2_Start);
                                    stylusPoints.Add(Cursor2_End);

                                }
                            }
                            else
                            {
                                // Straight leftward case: the tip sits 240 right of the child's
                                // Left, with the arrow pointing left.
                                Line_End.X += 120; // Change the arrow place
                                
                                Cursor1_Start = Line_End;
                                Cursor2_Start = Line_End;

                                Cursor1_End.Y = Line_End.Y - 3;
                                Cursor1_End.X = Line_End.X + 6;
                                Cursor2_End.Y = Line_End.Y + 3;
                                Cursor2_End.X = Line_End.X + 6;

                                stylusPoints.Add(Line_Start);
                                stylusPoints.Add(Line_End);
                                stylusPoints.Add(Cursor1_Start);
                                stylusPoints.Add(Cursor1_End);
                                stylusPoints.Add(Cursor2_Start);
                                stylusPoints.Add(Cursor2_End);
                            }

                            Con_ActionRectangle.ConnectorStroke = new System.Windows.Ink.Stroke(stylusPoints);
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.Height = 4;
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.Width = 4;
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                            Con_ActionRectangle.ConnectionType = Connector.linkType.direct_to_Loop;
                            
                            Con_ActionRectangle.Parent = Target;
                            Con_ActionRectangle.Child = Child;
                            Child._connect_from = Con_ActionRectangle;
                            Target._connect_to = Con_ActionRectangle;
                           
                            WorkSpace.Strokes.Add(Con_ActionRectangle.ConnectorStroke);
                        }


                    }
                    else
                    {
                        // Vertical routing with a loop-block source. The child is higher on
                        // screen, so the line leaves 100 above StartPoint.
                        if (StartPoint.Y > EndPoint.Y)
                        {
                            // The first leg climbs from there straight up to the reference Y, the
                            // child's Top + 100.
                            Line_Start = new StylusPoint(StartPoint.X, StartPoint.Y - 100);
                            Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);

                            StylusPoint Line1_End = Line_End;

                            StylusPointCollection stylusPoints = new StylusPointCollection();

                            // Bends into a horizontal second leg when the horizontal gap is over
                            // 40, the same threshold as in the downward case below.
                            if (Math.Abs(StartPoint.X - EndPoint.X) > 40) // not a line
                            {
                                if (EndPoint.X > StartPoint.X)
                                {
                                    // Tip at the child's Left, with the arrow pointing right.
                                    EndPoint.X -= 120; // Change the arrow place
                                    StylusPoint Line2_End = new StylusPoint(EndPoint.X, EndPoint.Y);                                    
                                    
                                    Cursor1_Start = Line2_End;
                                    Cursor2_Start = Line2_End;

                                    Cursor1_End.Y = Line2_End.Y - 3;
                                    Cursor1_End.X = Line2_End.X - 6;
                                    Cursor2_End.Y = Line2_End.Y + 3;
                                    Cursor2_End.X = Line2_End.X - 6;

                                    stylusPoints.Add(Line_Start);
                                    stylusPoints.Add(Line_End);
                                    stylusPoints.Add(Line1_End);
                                    stylusPoints.Add(Line2_End);
                                    stylusPoints.Add(Cursor1_Start);
                                    stylusPoints.Add(Cursor1_End);
                                    stylusPoints.Add(Cursor2_Start);
                                    stylusPoints.Add(Cursor2_End);
                                }
                                else
                                {
                                    // Tip 240 right of the child's Left, with the arrow pointing
                                    // left.
                                    EndPoint.X += 120; // Change the arrow place
                                    StylusPoint Line2_End = new StylusPoint(EndPoint.X, EndPoint.Y);                                    

                                    Cursor1_Start = Line2_End;
                                    Cursor2_Start = Line2_End;

                                    Cursor1_End.Y = Line2_End.Y - 3;
                                    Cursor1_End.X = Line2_End.X + 6;
                                    Cursor2_End.Y = Line2_End.Y + 3;
                                    Cursor2_End.X = Line2_End.X + 6;

                                    stylusPoints.Add(Line_Start);
                                    stylusPoints.Add(Line_End);
                                    stylusPoints.Add(Line1_End);
                                    stylusPoints.Add(Line2_End);
                                    stylusPoints.Add(Cursor1_Start);
                                    stylusPoints.Add(Cursor1_End);
                                    stylusPoints.Add(Cursor2_Start);
                                    stylusPoints.Add(Cursor2_End);

                                }
                            }
                            else
                            {
                                // Straight upward case: the tip sits at the child's Top + 200,
                                // with the arrow pointing up.
                                Line_End.Y += 100; // Change the arrow place
                                
                                Cursor1_Start = Line_End;
                                Cursor2_Start = Line_End;

                                Cursor1_End.Y = Line_End.Y + 6;
                                Cursor1_End.X = Line_End.X + 3;
                                Cursor2_End.Y = Line_End.Y + 6;
                                Cursor2_End.X = Line_End.X - 3;

                                stylusPoints.Add(Line_Start);
                                stylusPoints.Add(Line_End);
                                stylusPoints.Add(Cursor1_Start);
                                stylusPoints.Add(Cursor1_End);
                                stylusPoints.Add(Cursor2_Start);
                                stylusPoints.Add(Cursor2_End);
                            }

                            // Same style and both-way wiring as the other cases, with
                            // ConnectionType 3.
                            Con_ActionRectangle.ConnectorStroke = new System.Windows.Ink.Stroke(stylusPoints);
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.Height = 4;
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.Width = 4;
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                            Con_ActionRectangle.ConnectionType = Connector.linkType.direct_to_Loop;
                            
                            Con_ActionRectangle.Parent = Target;
                            Con_ActionRectangle.Child = Child;
                            Child._connect_from = Con_ActionRectangle;
                            Target._connect_to = Con_ActionRectangle;
                            
                            WorkSpace.Strokes.Add(Con_ActionRectangle.ConnectorStroke);

                        }
                        else
                        {
                            // Child lower on screen: the line leaves 100 below StartPoint and
                            // drops to the reference Y.
                            Line_Start = new StylusPoint(StartPoint.X, StartPoint.Y + 100);
                            Line_End = new StylusPoint(Line_Start.X, EndPoint.Y);

                            StylusPoint Line1_End = Line_End;

                            StylusPointCollection stylusPoints = new StylusPointCollection();

                            // Bends into a horizontal second leg when the horizontal gap is over
                            // 40.
                            if (Math.Abs(StartPoint.X - EndPoint.X) > 40) // not a line
                            {
                                if (EndPoint.X > StartPoint.X)
                                {
                                    EndPoint.X -= 120; // Change the arrow place
                                    StylusPoint Line2_End = new StylusPoint(EndPoint.X, EndPoint.Y);                                    

                                    Cursor1_Start = Line2_End;
                                    Cursor2_Start = Line2_End;

                                    // EndPoint equals Line2_End here, so the barbs match the other
                                    // rightward cases.
                                    Cursor1_End.Y = EndPoint.Y - 3;
                                    Cursor1_End.X = EndPoint.X - 6;
                                    Cursor2_End.Y = EndPoint.Y + 3;
                                    Cursor2_End.X = EndPoint.X - 6;

                                    stylusPoints.Add(Line_Start);
                                    stylusPoints.Add(Line_End);
                                    stylusPoints.Add(Line1_End);
                                    stylusPoints.Add(Line2_End);
                                    stylusPoints.Add(Cursor1_Start);
                                    stylusPoints.Add(Cursor1_End);
                                    stylusPoints.Add(Cursor2_Start);
                                    stylusPoints.Add(Cursor2_End);
                                }
                                else
                                {
                                    // Tip 240 right of the child's Left, with the arrow pointing
                                    // left.
                                    EndPoint.X += 120; // Change the arrow place
                                    StylusPoint Line2_End = new StylusPoint(EndPoint.X, EndPoint.Y);                                    
                                    
                                    Cursor1_Start = Line2_End;
                                    Cursor2_Start = Line2_End;

                                    Cursor1_End.Y = EndPoint.Y - 3;
                                    Cursor1_End.X = EndPoint.X + 6;
                                    Cursor2_End.Y = EndPoint.Y + 3;
                                    Cursor2_End.X = EndPoint.X + 6;

                                    stylusPoints.Add(Line_Start);
                                    stylusPoints.Add(Line_End);
                                    stylusPoints.Add(Line1_End);
                                    stylusPoints.Add(Line2_End);
                                    stylusPoints.Add(Cursor1_Start);
                                    stylusPoints.Add(Cursor1_End);
                                    stylusPoints.Add(Cursor2_Start);
                                    stylusPoints.Add(Cursor2_End);
                                }
                            }
                            else
                            {
                                // Straight downward case: 100 above the reference Y is the child's
                                // Top, where the downward arrow's tip sits.
                                Line_End.Y -= 100; // 100 make sure line begin right

                                Cursor1_Start = Line_End;
                                Cursor2_Start = Line_End;

                                Cursor1_End.Y = Line_End.Y - 6;
                                Cursor1_End.X = Line_End.X + 3;
                                Cursor2_End.Y = Line_End.Y - 6;
                                Cursor2_End.X = Line_End.X - 3;

                                stylusPoints.Add(Line_Start);
                                stylusPoints.Add(Line_End);
                                stylusPoints.Add(Cursor1_Start);
                                stylusPoints.Add(Cursor1_End);
                                stylusPoints.Add(Cursor2_Start);
                                stylusPoints.Add(Cursor2_End);
                            }

                            // Finished like the other loop-block cases, with ConnectionType 3 and
                            // the stroke added to the canvas.
                            Con_ActionRectangle.ConnectorStroke = new System.Windows.Ink.Stroke(stylusPoints);
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.Height = 4;
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.Width = 4;
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.Color = System.Windows.Media.Colors.Aqua;
                            Con_ActionRectangle.ConnectorStroke.DrawingAttributes.IsHighlighter = false;
                            Con_ActionRectangle.ConnectionType = Connector.linkType.direct_to_Loop;

                            Con_ActionRectangle.Parent = Target;
                            Con_ActionRectangle.Child = Child;
                            Child._connect_from = Con_ActionRectangle;
                            Target._connect_to = Con_ActionRectangle;
                            
                            WorkSpace.Strokes.Add(Con_ActionRectangle.ConnectorStroke);
                        }
                    }

                    

                }
                #endregion

                // The shared link state is cleared after every accepted release, so the next link
                // starts fresh. ConnectType 0 matches neither branch until it is set again.
                _toConnetct = false;
                // Each accepted release adds exactly one Connector here, alongside the single
                // stroke that the branch which ran added to WorkSpace.Strokes.
                ConnectorCollection.Add(Con_ActionRectangle);
                // LastStroke is only cleared here, because the branch that ran already took that
                // stroke off the canvas.
                LastStroke = null;
                Is_Connecting = false;
                ConnectTarget = null;
                ConnectType = 0;
                // Repeats the mark set before the branches, so the child is marked as linked on
                // every accepted path.
                Taget.Item_Be_Connected = true;

            }
            #endregion

            // [ UnDrag ]
            if (_isdropping)
            {
                // A drop in progress ends on this release. Both drag flags, the moved block and
                // its move type are cleared, so the drag state reads as idle afterwards.
                _isdropping = false;
                _isDragging = false;
                MoveTarget = null;
                ItemMoveType = 0;
            }

            // Marking the event handled stops the routed MouseLeftButtonUp from reaching ancestor
            // handlers that are not registered for handled events.
            e.Handled = true;
        }

        
    }

}
