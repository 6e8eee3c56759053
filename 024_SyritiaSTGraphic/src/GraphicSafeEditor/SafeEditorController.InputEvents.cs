/*
 * Handles editor input for the safety graphic editor. It connects two link objects by routing a
 * MultiStroke inside a view transaction, and it sets the cursor and tooltip from whatever lies
 * under the pointer. It also decides whether a link being drawn may end at the hovered connection
 * point, and it adjusts pasted variable signals. MouseMove records the start of a link in the
 * actLinkStartObject field when a connection point is hit, and IsConnectionAllowed fills
 * actLinkEndObject and compares the two. The remaining helpers cover several separate jobs: cursor
 * clipping, short-circuit rules, page-boundary splitting of strokes, scroll clamping, loading
 * library resource assemblies, the undo CRC stack, signal position snapping and pulling objects
 * back onto the worksheet.
 */
using System;

using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;

using Syritia.EasyClip;
using Syritia.GraphicData;
using Syritia.ST.Graphic.GraphicEditorBase;

using Northwoods.Go;

namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    partial class SafeEditorController : EditController, IPouInfoClient, IVarDataInfoClient, IGeInfoClient, INetGETestClient
    {
        #region Event Handlers
        /// <summary>
        /// Declares local link objects that shadow the actLinkStartObject/actLinkEndObject fields,
        /// so this connection never disturbs a link being drawn with the mouse. After the allowance
        /// check it fills the route point tables, routes the wires, adds the new MultiStroke to
        /// DefaultLayer and registers the object connections from the same two tables.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions")]
        internal override void ConnectTwoLinks(long sourceObjNumber, byte sourceDirection, long destinationObjNumber, byte destinationDirection, bool copying)
        {
            LinkObject actLinkStartObject = new LinkObject();
            LinkObject actLinkEndObject = new LinkObject();

            actLinkStartObject.objNumber = sourceObjNumber;
            actLinkStartObject.direction = sourceDirection;

            actLinkEndObject.objNumber = destinationObjNumber;
            actLinkEndObject.direction = destinationDirection;

            // Returns before any transaction is opened or touched; the copying flag is handed on
            // unchanged to the allowance check.
            if (!IsLinkObjectsConnectionAllowed(actLinkStartObject, actLinkEndObject, false, copying))
            {
                return;
            }
            // Remembers whether a caller already has a transaction open, so that this method only
            // finishes a transaction it opened itself and leaves an outer one to its owner.
            bool transactionStarted = MyView.TransActionActiv;
            if (!transactionStarted)
            {
                MyView.StartTransaction();
            }
            // The stroke comes from the factory and must be initialised before
            // CreateNewMultiStroke fills it with geometry.
            MultiStroke ms = (MultiStroke)CreateMultiStroke(this);
            ms.Init();
            Hashtable lineHashtable;
            Hashtable crossHashtable;

            // Both lists start empty; FindRoute receives them and the same lists are then passed
            // to CreateNewMultiStroke.
            List<Lines> WiringLinesList = new List<Lines>();
            List<Point> CrossPointsList = new List<Point>();

            // Clears protection entries left from an earlier routing run so they do not constrain
            // this route.
            CurrentRoutingTool.ProtectionList.Clear();

            // On success the two out tables describe the wire segments and cross points; they feed
            // both CreateNewMultiStroke and AddObjectConnections.
            if (FillRoutePointsLists(sourceObjNumber, sourceDirection, destinationObjNumber, destinationDirection, out lineHashtable, out crossHashtable))
            {
                // Marking happens before FindRoute so the routing tool sees the current objects.
                MarkAllForRouting();
                try
                {
                    // The wait cursor is reset to Arrow only after the transaction is finished, on
                    // the success path and after a caught RouteNotFoundException alike.
                    MyView.Cursor = Cursors.WaitCursor;
                    CurrentRoutingTool.FindRoute(WiringLinesList, CrossPointsList);
                    ms.CreateNewMultiStroke(lineHashtable, crossHashtable, WiringLinesList, CrossPointsList);
                    DefaultLayer.Add(ms);

                    MarkMultiStroke(ms);

                    AddObjectConnections(lineHashtable, crossHashtable);
                }
                catch (RouteNotFoundException)
                {
                    // The message is shown at most once per transaction: once KillTransaction is
                    // set, later route failures in the same transaction stay silent.
                    if (!MyView.KillTransaction)
                    {
                        MessageBox.Show(MyView, ResourceService.GetString("NoRouteFound") + "!", GetProductName(), MessageBoxButtons.OK);
                        MyView.KillTransaction = true;
                    }
                }
                // Finishes under the name "Connect" only when this call opened the transaction.
                if (!transactionStarted)
                {
                    MyView.FinishTransaction("Connect");
                }
                MyView.Cursor = Cursors.Arrow;
            }
            else
            {
                // Reached when FillRoutePointsLists fails; the current transaction is aborted here
                // whether or not this call opened it.
                MyView.AbortTransaction();
            }
        }

        /// <summary>
        /// Key presses and mouse-down events are deliberately ignored by this editor; both
        /// overrides are empty.
        /// </summary>
        internal override void KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        internal override void MouseDown(object sender, MouseEventArgs e)
        {
        }


        /// <summary>
        /// The cursor is reset to Arrow on every move, and each later branch either sets its own
        /// cursor and returns or leaves Arrow in place. For a DualSignal or FunctionBlock, the node
        /// is narrowed to the child Signal or Parameter whose bounds contain the pointer. For
        /// example, with the pointer inside the second signal of a DualSignal, that signal, not the
        /// whole pair, is asked for a connection-point hit.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal override void MouseMove(object sender, MouseEventArgs e)
        {
            MyGraphView.Cursor = Cursors.Arrow;

            PointF mousePos; 
            mousePos = DocPosFromMouse(new PointF(e.X, e.Y));

            // Position displays are only updated when the document position actually changes.
            if (mousePos != oldMousePos)
            {
                SetMousePos(mousePos); 
                SetPagePos(mousePos);
                oldMousePos = mousePos;
            }

            // The last argument is true only while online is inactive.
            GoObject goclick = MyGraphView.PickObject(true, false, mousePos, !OnlineActive);

            if (ViewMode == ViewMode.Online)
            {
                DoMouseMoveOnline(goclick);
            }

            // The online helper above runs before this block, and in Online mode the block below
            // then returns early with the Default cursor.
            if (goclick != null)
            {
                GraphicNode gn = goclick as GraphicNode;
                if (gn != null)
                {
                    if (gn is DualSignal)
                    {
                        DualSignal dualSignal = (DualSignal)gn;
                        foreach (Object obj in dualSignal)
                        {
                            Signal signal = obj as Signal;
                            if (signal != null)
                            {
                                RectangleF rect = signal.Bounds;
                                if (rect.Contains(mousePos))
                                {
                                    gn = signal;
                                    break;
                                }
                            }

                        }
                    }
                    else if (gn is FunctionBlock)
                    {
                        FunctionBlock functionBlock = (FunctionBlock)gn;
                        foreach (Object obj in functionBlock)
                        {
                            Parameter parameter = obj as Parameter;
                            if (parameter != null)
                            {
                                RectangleF rect = parameter.Bounds;
                                if (rect.Contains(mousePos))
                                {
                                    gn = parameter;
                                    break;
                                }
                            }

                        }
                    }
                }
                else
                {
                    // Picking something that is not a GraphicNode drops the remembered hover
                    // object.
                    if (mouseHoverObj != null)
                        mouseHoverObj = null;
                }

                // Cursor and tooltip handling only happens while no mouse button is pressed and no
                // temporary stroke is being drawn.
                if (e.Button == MouseButtons.None && TempStroke == null && goclick != null)
                {
                    // The tooltip is switched on only on a second move over the same object; the
                    // first move onto a new object remembers it and turns the tooltip off. Strokes
                    // get no tooltip while online is active.
                    if (goclick == lastPickObj)
                    {
                        if (!(goclick is GoStroke) || !OnlineActive)
                            MyView.ToolTip.Active = true;
                    }
                    else
                    {
                        lastPickObj = goclick;
                        MyView.ToolTip.Active = false;
                    }

                    // graphicNode may be a child Signal or Parameter, while functionBlock,
                    // safeNetwork, comment and multiStroke are taken from the picked object
                    // itself.
                    GraphicNode graphicNode = gn;
                    Comment comment = goclick as Comment;
                    SafeNetwork safeNetwork = goclick as SafeNetwork;
                    MultiStroke multiStroke = goclick as MultiStroke;

                    if (ViewMode == ViewMode.Online || ViewMode == ViewMode.DeviceView)
                    {
                        MyGraphView.Cursor = Cursors.Default;
                        return;
                    }

                    if (graphicNode != null)
                    {
                        FunctionBlock functionBlock = goclick as FunctionBlock;
                        PointF hitPoint;
                        bool shortCircuit;
                        // The hit writes the object number and direction into the
                        // actLinkStartObject field; IsConnectionAllowed later compares the end of
                        // the link against these values.
                        if (graphicNode.HitConnectionPoint(mousePos, out actLinkStartObject.objNumber, out hitPoint, out actLinkStartObject.direction, out shortCircuit))
                        {
                            MyGraphView.Cursor = Cursors.Cross;
                            return;
                        }
                        else if (functionBlock != null && functionBlock.HitConstant(mousePos))
                        {
                            MyGraphView.Cursor = Cursors.Hand;
                            return;
                        }
                        else if (safeNetwork != null)
                        {
                            // The name label is editable only on a changeable network that is not
                            // the bottom network; otherwise a movable network gets the move
                            // cursor. A network that is neither keeps the Arrow cursor.
                            if (safeNetwork.HitNameLabel(mousePos) && safeNetwork.Changeable && !safeNetwork.IsSafeNetworkBottom)
                            {
                                MyGraphView.Cursor = Cursors.IBeam;
                                return;
                            }
                            else if (safeNetwork.Movable)
                            {
                                MyGraphView.Cursor = Cursors.SizeAll;
                                return;
                            }
                        }
                        else
                        {
                            MyGraphView.Cursor = Cursors.SizeAll;
                            return;
                        }
                    }
                    else
                    {
                        // Any object that is not a node, comment or MultiStroke keeps the Arrow
                        // cursor set at the top.
                        if (comment != null)
                        {
                            MyGraphView.Cursor = Cursors.SizeAll;
                            return;
                        }
                        else if (multiStroke != null)
                        {
                            MyGraphView.Cursor = Cursors.Hand;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ignored while online or in device view. A left release without a temporary stroke snaps
        /// the pointer to the nearest line-grid point and scans every stroke of every MultiStroke
        /// in DefaultLayer. The first stroke containing that point clears the status text; if none
        /// does, the text is left as it was.
        /// </summary>
        internal override void MouseUp(object sender, MouseEventArgs e)
        {
            if (OnlineActive || ViewMode == ViewMode.DeviceView)
            {
                return;
            }
            if (TempStroke == null && e.Button == MouseButtons.Left)
            {
                PointF mousePos;
                PointF lineGridPoint;
                mousePos = DocPosFromMouse(new PointF(e.X, e.Y));
                lineGridPoint = FindNearestLineGridKoordinatesPointF(mousePos);

                foreach (var item in DefaultLayer)
                {
                    MultiStroke ms = item as MultiStroke;
                    if (ms != null)
                    {
                        foreach (var innerItem in ms)
                        {
                            Stroke strk = innerItem as Stroke;
                            if (strk != null)
                            {
                                if (strk.ContainsClickPoint(lineGridPoint))
                                {
                                    MyView.StatusText = String.Empty;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Leaving the view stops the wiring control timer so it does not keep running with no
        /// pointer over the view.
        /// </summary>
        internal override void MouseLeave(object sender, EventArgs e)
        {
            StopAndResetWiringControlTimer();
        }

        /// <summary>
        /// Connections use the function block line pen with square caps at both ends. Arrows are
        /// always on, and the highlight colour comes from the editor properties.
        /// </summary>
        internal override void GetMultiStrokeProperties(MultiStroke ms, out Color highlightColor, out Pen actPen, out bool withArrows)
        {
            actPen = SafeDrawingManager.FbLinesPen;
            withArrows = true;

            actPen.StartCap = LineCap.Square;
            actPen.EndCap = LineCap.Square;

            highlightColor = SafeEditorProperties.ConnectionsHightLightColor;
        }

        /// <summary>
        /// Fills the actLinkEndObject field from the connection point under the pointer and
        /// compares it with the start recorded by MouseMove. It returns true whenever a distinct
        /// end object was found, even if the allowance check then forbids the link, so callers must
        /// read test to know whether the link may be made. The end of the link is reset when the
        /// result is false.
        /// </summary>
        internal override bool IsConnectionAllowed(ref PointF mousePos, out LinkTest test, out Pen strokePen)
        {
            // The origin serves as the "no snap point" value, so a hit point lying exactly at
            // (0,0) never moves mousePos.
            PointF nearPoint = new Point(0, 0);

            bool ret = false;
            bool shortCircuit = false;

            // Unlike MouseMove, this pick passes true for both the second and last arguments.
            GoObject goclick = MyGraphView.PickObject(true, true, mousePos, true);
            GraphicNode gn = goclick as GraphicNode;

            if (gn != null && gn.HitConnectionPoint(
                mousePos, out actLinkEndObject.objNumber, out nearPoint, out actLinkEndObject.direction, out shortCircuit))
            {
                // Ending on the very connection point where the link started counts as no end
                // object.
                if (actLinkStartObject.objNumber == actLinkEndObject.objNumber && actLinkStartObject.direction == actLinkEndObject.direction)
                {
                    actLinkEndObject.init();
                }
                else
                {
                    actLinkEndObject.IObject = MyGraphView.MyGraphicData.GetInterfaceFromObjNumber(actLinkEndObject.objNumber);
                    actLinkEndObject.hitPoint = nearPoint;
                    ret = true;
                }
            }
            if (!ret)
            {
                actLinkEndObject.init();
                // HitConnectionPoint can report a short circuit even when it finds no usable hit;
                // that case is shown as forbidden with the No cursor instead of as empty space.
                if (shortCircuit)
                {
                    SetHelpString(ResourceService.GetString("ShortCircuitNotPossible"));
                    test = LinkTest.LinkForbidden;
                    MyGraphView.Cursor = Cursors.No;
                }
                else
                {
                    test = LinkTest.NoLinkObject;
                    MyGraphView.Cursor = Cursors.Arrow;
                }
            }
            else
            {
                // The parameterless overload checks the two fields filled by MouseMove and above,
                // with copying false.
                if (IsLinkObjectsConnectionAllowed())
                {
                    if (nearPoint != new Point(0, 0))
                    {
                        mousePos = nearPoint; // exact hit pos
                    }

                    test = LinkTest.LinkAllowed;
                    MyGraphView.Cursor = Cursors.Cross;
                }
                else
                {
                    test = LinkTest.LinkForbidden;
                    MyGraphView.Cursor = Cursors.No;
                }
            }

            // Thin dark green means no target, thick lime green means allowed and thick tomato
            // means forbidden. The forbidden case keeps whatever help text the checks above set.
            switch (test)
            {
                case LinkTest.NoLinkObject:
                    strokePen = new Pen(Color.DarkGreen, 1);
                    SetHelpString(" ");
                    break;
                case LinkTest.LinkAllowed:
                    strokePen = new Pen(Color.LimeGreen, 3);
                    SetHelpString(ResourceService.GetString("ConnectionPossible"));
                    break;
                case LinkTest.LinkForbidden:
                    strokePen = new Pen(Color.Tomato, 3);
                    break;
                default:
                    strokePen = new Pen(Color.Black, 1);
                    SetHelpString(" ");
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Uses the shared start and end fields and never the copying relaxation.
        /// </summary>
        internal override bool IsLinkObjectsConnectionAllowed()
        {
            return IsLinkObjectsConnectionAllowed(actLinkStartObject, actLinkEndObject, false, false);
        }

        /// <summary>
        /// Only pasted signals tied to a local variable (number above zero) are adjusted. The
        /// signal counts as still connected when some node in the pasted collection lists the
        /// signal's clipboard object number among its successors (for an input) or predecessors
        /// (for an output). An unconnected input with no predecessors, or output with no
        /// successors, is treated as unconnected.
        /// </summary>
        internal override void ChangeCopiedDynamicVariablesDirection(GraphicNodeBase newGN, GoCollection coll)
        {
            Signal signal = newGN as Signal;
            if (signal != null)
            {
                if (signal.SignalData.LocalVariableNumber > 0)
                {
                    bool connectedExists = false;
                    if (signal.SignalType == SignalType.InputVariable)
                    {
                        if (signal.SignalData.PredecessorList.Count > 0)
                        {
                            foreach (GoObject goObj in coll)
                            {
                                GraphicNode gn = goObj as GraphicNode;
                                if (gn != null)
                                {
                                    if (gn.GetAllSuccessors().Contains(signal.ClipboardData.ObjectNumber))
                                    {
                                        connectedExists = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else if (signal.SignalType == SignalType.OutputVariable)
                    {
                        if (signal.SignalData.SuccessorList.Count > 0)
                        {
                            foreach (GoObject goObj in coll)
                            {
                                GraphicNode gn = goObj as GraphicNode;
                                if (gn != null)
                                {
                                    if (gn.GetAllPredeccessors().Contains(signal.ClipboardData.ObjectNumber))
                                    {
                                        connectedExists = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // An unconnected signal that is not a constant becomes an output when its
                    // variable is used as an output elsewhere (an output stays an output);
                    // otherwise it becomes a constant. In every unconnected case both link lists
                    // are then emptied, constants included.
                    if (!connectedExists)
                    {
                        if (signal.SignalType != SignalType.Constant)
                        {
                            if (IsUsedAsOutput(signal.ObjectNumber, signal.SignalName, signal.LocalVariableNumber))
                            {
                                if (signal.SignalType == SignalType.InputVariable)
                                {
                                    signal.SignalData.SignalType = SignalType.OutputVariable;
                                    signal.DirectionChanged();
                                }
                            }
                            else
                            {
                                signal.SignalData.SignalType = SignalType.Constant;
                                signal.DirectionChanged();
                            }
                        }

                        signal.SignalData.PredecessorList.Clear();
                        signal.SignalData.SuccessorList.Clear();
                    }
                }
            }
        }
        #endregion

        #region Methode
        #region Locate and Zoom
        /// <summary>
        /// Confines the mouse pointer to the visible drawing area of the view. An active clip is
        /// restored first, so the backup always holds the clip that was in force before this editor
        /// set one. The area is inset by 2 pixels at the top-left and shrinks by each visible
        /// scroll bar plus 3. For example, an 800x600 view with 17-pixel bars gives a 780x580
        /// rectangle.
        /// </summary>
        internal void SetClippingRectangle()
        {
            if (clippingActive)
            {
                RestoreClippingRectangle();
            }

            clipRectBackup = Cursor.Clip;

            Point p = MyGraphView.PointToScreen(MyGraphView.Location);
            p.X += 2;
            p.Y += 2;

            Size s = MyGraphView.Size;
            if (MyGraphView.HorizontalScrollBar != null)
                s.Height -= (MyGraphView.HorizontalScrollBar.Height + 3);
            if (MyGraphView.VerticalScrollBar != null)
                s.Width -= (MyGraphView.VerticalScrollBar.Width + 3);

            Cursor.Clip = new Rectangle(p, s);
            clippingActive = true;
        }
        /// <summary>
        /// Puts back the clip saved by SetClippingRectangle and marks clipping as inactive.
        /// </summary>
        internal void RestoreClippingRectangle()
        {
            Cursor.Clip = clipRectBackup;
            clippingActive = false;
        }
        #endregion

        /// <summary>
        /// A left-direction end on an object that already has predecessors is rejected when it is a
        /// signal or safe parameter, with a help text, or when it is a connector, silently. Any
        /// other object type is not rejected by this rule. Finally, two ends with the same
        /// direction are rejected.
        /// </summary>
        private bool CheckShortCircuit(LinkObject linkStartObject, IGraphicObject iStartBase,
            LinkObject linkEndObject, IGraphicObject iEndBase, bool copying)
        {
            if (LinkDirection.Left(linkStartObject.direction) && (iStartBase.PredecessorList.Count > 0))
            {
                if (linkStartObject.IObject is IGraphicSignal || linkStartObject.IObject is IGraphicSafeParameter)
                {
                    // While copying, a start-side signal or parameter that already has a
                    // predecessor is accepted at once, so the end-side and equal-direction checks
                    // below are skipped.
                    if (copying)
                    {
                        return true;
                    }
                    SetHelpString(ResourceService.GetString("ShortCircuitNotPossible"));
                    return false;
                }
                else if (linkStartObject.IObject is IGraphicConnector)
                {
                    return false;
                }
            }
            if (LinkDirection.Left(linkEndObject.direction) && (iEndBase.PredecessorList.Count > 0))
            {
                if (linkEndObject.IObject is IGraphicSignal || linkEndObject.IObject is IGraphicSafeParameter)
                {
                    SetHelpString(ResourceService.GetString("ShortCircuitNotPossible"));
                    return false;
                }
                else if (linkEndObject.IObject is IGraphicConnector)
                {
                    return false;
                }
            }
            if (linkStartObject.direction == linkEndObject.direction)
            {
                SetHelpString(ResourceService.GetString("ShortCircuitNotPossible"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// For a vertical stroke that crosses page boundaries, adds one point per crossed boundary
        /// at the stroke's X. The list is kept ordered by Y, then X. Bottom - 1 keeps a stroke that
        /// ends exactly on a boundary from counting it. Example with page height 1000: Top 900 and
        /// Bottom 2100 give pages 0 to 2, adding Y 1000 and 2000, while Bottom 2000 adds only Y
        /// 1000.
        /// </summary>
        private void CheckVerticalStrokeSplitting(Stroke stroke, List<PointF> vertCrossPointF)
        {
            double pageCounterStart = Math.Floor(stroke.Top / PageLayoutSourceSize.Height);
            double pageCounterEnd = Math.Floor((stroke.Bottom - 1) / PageLayoutSourceSize.Height);
            if (pageCounterStart < pageCounterEnd)
            {
                for (double pageCounter = pageCounterStart + 1; pageCounter <= pageCounterEnd; pageCounter++)
                {
                    PointF pageOverlap = new PointF(stroke.StartPoint.X, (float)(pageCounter * PageLayoutSourceSize.Height));
                    bool foundHigher = false;
                    for (int i = 0; i < vertCrossPointF.Count && !foundHigher; i++)
                    {
                        PointF placed = vertCrossPointF[i];
                        // Inserts before the first point that lies lower, or at the same height
                        // further right; if there is none, the point is appended.
                        if ((placed.Y == pageOverlap.Y && placed.X > pageOverlap.X) || placed.Y > pageOverlap.Y)
                        {
                            vertCrossPointF.Insert(i, pageOverlap);
                            foundHigher = true;
                        }
                    }
                    if (!foundHigher)
                    {
                        vertCrossPointF.Add(pageOverlap);
                    }
                }
            }
        }

        /// <summary>
        /// The horizontal counterpart works with boundaries shifted left by half a grid width and
        /// with the stroke's end Y, keeping the list ordered by X, then Y. Example with page width
        /// 1000 and GridWidth 10: Left 990 and Right 1100 give pages 0 and 1, so one point is added
        /// at X 995.
        /// </summary>
        private void CheckHorizontalStrokeSplitting(Stroke stroke, List<PointF> horCrossPointF)
        {
            double pageCounterStart = Math.Floor((stroke.Left + GridWidth / 2) / PageLayoutSourceSize.Width);
            double pageCounterEnd = Math.Floor((stroke.Right - 1 + GridWidth / 2) / PageLayoutSourceSize.Width);
            if (pageCounterStart < pageCounterEnd)
            {
                for (double pageCounter = pageCounterStart + 1; pageCounter <= pageCounterEnd; pageCounter++)
                {
                    PointF pageOverlap = new PointF((float)(pageCounter * PageLayoutSourceSize.Width - GridWidth / 2), stroke.EndPoint.Y);
                    bool foundHigher = false;
                    for (int i = 0; i < horCrossPointF.Count && !foundHigher; i++)
                    {
                        PointF placed = horCrossPointF[i];
                        if ((placed.X == pageOverlap.X && placed.Y > pageOverlap.Y) || placed.X > pageOverlap.X)
                        {
                            horCrossPointF.Insert(i, pageOverlap);
                            foundHigher = true;
                        }
                    }
                    if (!foundHigher)
                    {
                        horCrossPointF.Add(pageOverlap);
                    }
                }
            }
        }

        internal override string GetProductName()
        {
            return geInfoPurchaser.ProductName;
        }

        /// <summary>
        /// Only acts when the view position lies outside the document rectangle. It first truncates
        /// the position to a whole page multiple, then steps back one page at a time while it is
        /// still past the right or bottom edge. Example with page width 1000 and a right edge at
        /// 2500: X 4300 goes to 4000, then 3000, then 2000.
        /// </summary>
        private void ScrollToValidDocPosition()
        {
            PointF docPos = MyGraphView.DocPosition;
            RectangleF rect = new RectangleF(MyGraphView.Document.TopLeft, MyGraphView.Document.Size);
            if (!EditorUtils.ContainsRect(rect, docPos))
            {
                docPos.X = (int)(docPos.X / PageLayoutSourceSize.Width) * PageLayoutSourceSize.Width;
                docPos.Y = (int)(docPos.Y / PageLayoutSourceSize.Height) * PageLayoutSourceSize.Height;
                while (rect.Right < docPos.X)
                {
                    docPos.X = (docPos.X - PageLayoutSourceSize.Width);
                }
                while (rect.Bottom < docPos.Y)
                {
                    docPos.Y = (docPos.Y - PageLayoutSourceSize.Height);
                }
                MyGraphView.DocPosition = docPos;
                MyGraphView.UpdateScrollBars();
            }
        }

        /// <summary>
        /// In online mode, moving the pointer drives the wiring control, and the help ID depends on
        /// whether an object is under the pointer.
        /// </summary>
        private void DoMouseMoveOnline(GoObject obj)
        {
            DoWiringControl(obj);
            if (obj != null)
            {
                geInfoPurchaser.SetHelpId(4690L);
            }
            else
            {
                geInfoPurchaser.SetHelpId(4501L);
            }
        }

        /// <summary>
        /// Registers a resource manager for each library that has none yet. The DLL path is built
        /// by plain string concatenation of the library path, its last directory name and
        /// ResourceDllName, so the stored path must already end with a separator for the file to be
        /// found. Missing files are skipped, and an empty key is skipped only after its assembly
        /// has been loaded.
        /// </summary>
        private void GetLibraryResources()
        {
            Hashtable libs = pouInfoPurchaser.GetAllLibraries();
            foreach (string key in libs.Keys)
            {
                string lib = libs[key] as string;
                if (!ResourceService.ContainsResource(key))
                {
                    string dirName = (new DirectoryInfo(lib)).Name;
                    string dllName = lib + dirName + ResourceDllName;
                    if (File.Exists(dllName))
                    {
                        Assembly assembly = Assembly.LoadFrom(dllName);
                        if (assembly != null && !String.IsNullOrEmpty(key))
                        {
                            ResourceManager rm = new ResourceManager(ResourceBaseName, assembly);
                            ResourceService.AddResource(rm, key);
                        }
                    }
                }
            }
        }

        #region Undo CRC handling
        /// <summary>
        /// The three undo lists run in parallel and share undoRedoCRCListIndex as the position of
        /// the current state. Recording a new state first drops all redo entries after that index.
        /// Example: with 5 entries and the index at 2 after two undos, entries 3 and 4 are removed,
        /// the new state is appended and the index becomes 3.
        /// </summary>
        internal void SetActUndoRedoCRC()
        {
            if (undoRedoCRCListIndex + 1 < undoRedoCRCList.Count)
            {
                // Redo Stack leeren
                undoRedoCRCList.RemoveRange(undoRedoCRCListIndex + 1, undoRedoCRCList.Count - undoRedoCRCListIndex - 1);
                undoRedoDocPositionList.RemoveRange(undoRedoCRCListIndex + 1, undoRedoDocPositionList.Count - undoRedoCRCListIndex - 1);
                undoRedoScaleFactorList.RemoveRange(undoRedoCRCListIndex + 1, undoRedoScaleFactorList.Count - undoRedoCRCListIndex - 1);
            }
            undoRedoCRCList.Add(ActualCRC);
            undoRedoDocPositionList.Add(MyView.DocPosition);
            undoRedoScaleFactorList.Add(MyView.DocScale);
            undoRedoCRCListIndex++;
        }
        #endregion

        #region Spy lists
        /// <summary>
        /// While a print object table exists, nodes are looked up there instead of in the normal
        /// object lookup. The result is null when the object found is not a GraphicNode.
        /// </summary>
        internal GraphicNode GetGraphicNode(long objectNumber)
        {
            GraphicNode gn;

            if (printObjectTable != null)
            {
                gn = printObjectTable[objectNumber] as GraphicNode;
            }
            else
            {
                gn = GetGraphicNodeBase(objectNumber) as GraphicNode;
            }

            return gn;
        }
        #endregion

        #region Copy/Paste
        /// <summary>
        /// Converts the position to line-grid units and snaps X to a multiple of
        /// LineGridWidthFactor, rounding down when the remainder is below the fixed threshold 4 and
        /// up otherwise. Y is snapped to the form 4k+1 by integer division. Example with a factor
        /// of 8: grid X 13 has remainder 5, so it becomes 16, and grid Y 10 becomes 9.
        /// </summary>
        internal PointF FindNextValidSignalPosition(PointF currentPosition)
        {
            int xpos = (int)Math.Round(currentPosition.X / LineGridWidth);
            int ypos = (int)Math.Round(currentPosition.Y / LineGridHeight);
            if ((xpos % LineGridWidthFactor) < 4)
            {
                xpos -= (xpos % LineGridWidthFactor);
            }
            else
            {
                xpos += LineGridWidthFactor - (xpos % LineGridWidthFactor);
            }
            ypos = (ypos / 4) * 4 + 1;

            PointF ret = PointF.Empty;
            ret.X = xpos * LineGridWidth;
            ret.Y = ypos * LineGridHeight;

            return ret;
        }
        #endregion

        #region For print
        /// <summary>
        /// Pulls selected function blocks, signals and comments back inside the worksheet. IBase
        /// bounds are compared in line-grid units, while Location is set in document units, which
        /// is why grid values are multiplied by LineGridWidth or LineGridHeight. Function blocks
        /// keep a margin of twice LineGridWidthFactor at the sides and LineGridHeightFactor at the
        /// top.
        /// </summary>
        private void MoveBackToWorksheet(GoSelection sel)
        {
            foreach (GoObject obj in sel)
            {
                FunctionBlock fb = obj as FunctionBlock;
                if (fb != null)
                {
                    PointF offset = PointF.Empty;
                    // On each axis, a later check that also applies overwrites both the offset and
                    // the location set by an earlier one.
                    if (fb.IBase.Left < LineGridWidthFactor * 2)
                    {
                        offset.X = LineGridWidthFactor * 2 - fb.IBase.Left;
                        fb.Location = new PointF(LineGridWidth * LineGridWidthFactor * 2, fb.Location.Y);
                    }
                    if (fb.IBase.Top < LineGridHeightFactor)
                    {
                        offset.Y = lineGridHeightFactor - fb.IBase.Top;
                        fb.Location = new PointF(fb.Location.X, LineGridHeight * lineGridHeightFactor);
                    }
                    if (fb.IBase.Left + fb.IBase.Width > maxDocumentSize_LineGrid.Width - LineGridWidthFactor * 2)
                    {
                        offset.X = maxDocumentSize_LineGrid.Width - LineGridWidthFactor * 2 - (fb.IBase.Left + fb.IBase.Width);
                        fb.Location = new PointF((maxDocumentSize_LineGrid.Width - LineGridWidthFactor * 2 - fb.IBase.Width) * LineGridWidth, fb.Location.Y);
                    }
                    if (fb.IBase.Top + fb.IBase.Height > maxDocumentSize_LineGrid.Height - LineGridWidthFactor)
                    {
                        offset.Y = maxDocumentSize_LineGrid.Height - LineGridWidthFactor - (fb.IBase.Top + fb.IBase.Height);
                        fb.Location = new PointF(fb.Location.X, (maxDocumentSize_LineGrid.Height - lineGridHeightFactor - fb.IBase.Height) * LineGridHeight);
                    }
                    // The recorded offset is passed on so that the block's attached comments
                    // follow it.
                    fb.ReplaceComments(offset);
                    continue;
                }

                Signal sig = obj as Signal;
                if (sig != null)
                {
                    PointF offset = PointF.Empty;
                    // Signals are clamped at zero on the left instead of keeping a margin; their
                    // offset is again passed to ReplaceComments.
                    if (sig.Location.X < 0)
                    {
                        offset.X -= sig.Location.X;
                        sig.Location = new PointF(0, sig.Location.Y);
                    }
                    if (sig.Location.Y < LineGridHeight * lineGridHeightFactor)
                    {
                        offset.Y = (LineGridHeight * LineGridHeightFactor - sig.Location.Y) / LineGridHeightFactor;
                        sig.Location = new PointF(sig.Location.X, LineGridHeight * lineGridHeightFactor);
                    }
                    if (sig.IBase.Left + sig.IBase.Width > maxDocumentSize_LineGrid.Width)
                    {
                        offset.X = maxDocumentSize_LineGrid.Width - (sig.IBase.Left + sig.IBase.Width);
                        sig.Location = new PointF((maxDocumentSize_LineGrid.Width - sig.IBase.Width) * LineGridWidth, sig.Location.Y);
                    }
                    if (sig.IBase.Top + sig.IBase.Height > maxDocumentSize_LineGrid.Height - LineGridWidthFactor)
                    {
                        offset.Y = maxDocumentSize_LineGrid.Height - LineGridWidthFactor - (sig.IBase.Top + sig.IBase.Height);
                        sig.Location = new PointF(sig.Location.X, (maxDocumentSize_LineGrid.Height - lineGridHeightFactor - sig.IBase.Height) * LineGridHeight);
                    }
                    sig.ReplaceComments(offset);
                    continue;
                }

                // Comments are only clamped to the worksheet; no offset is computed for them.
                Comment com = obj as Comment;
                if (com != null)
                {
                    if (com.Location.X < 0)
                    {
                        com.Location = new PointF(0, com.Location.Y);
                    }
                    if (com.Location.Y < 0)
                    {
                        com.Location = new PointF(com.Location.X, 0);
                    }
                    if (com.IBase.Left + com.IBase.Width > maxDocumentSize_LineGrid.Width)
                    {
                        com.Location = new PointF((maxDocumentSize_LineGrid.Width - com.IBase.Width) * LineGridWidth, com.Location.Y);
                    }
                    if (com.IBase.Top + com.IBase.Height > maxDocumentSize_LineGrid.Height)
                    {
                        com.Location = new PointF(com.Location.X, (maxDocumentSize_LineGrid.Height - com.IBase.Height) * LineGridWidth);
                    }

                    continue;
                }
            }
        }
        #endregion
        #endregion
    }
}
