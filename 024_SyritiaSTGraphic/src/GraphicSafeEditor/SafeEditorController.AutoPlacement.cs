/*
 * Automatic placement and object replacement for the safety graphic editor, plus a few small
 * notification handlers. DoAutoPlacement finds the free band between a network and the network
 * below it and fits the selected signals, dual signals and function blocks into it through
 * PlaceObject. When no spot is found, it pushes the network below further down, then hands over to
 * DoPlaceSelection, which renumbers networks, queues strokes, connects pending links and reroutes.
 * DoReplaceObject swaps MarkedForReplaceNode for a new node through ReplaceObjectAndArrange and
 * ReplaceFB, deletes the old node with DeleteGraphicNode and rebuilds its connections as dummy
 * multi-strokes before rerouting. MultiStrokeList is the shared working set of strokes to reroute,
 * and these methods clear and refill it in a set order, so calling them in another sequence
 * changes what gets rerouted.
 */
namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using Northwoods.Go;
    using Syritia.GraphicData.Internal;
    using Syritia.ST.AFIntegration;
    using Syritia.ST.CommonServices;
    using Syritia.ST.Graphic.GraphicEditorBase;

#region [Class: SafeEditorController]
    internal partial class SafeEditorController : EditController, IPouInfoClient, IVarDataInfoClient, IGeInfoClient, INetGETestClient
    {
        #region [Method: AddAutoConnectorMS]

        /// <summary>
        /// Queues every multi-stroke on the default layer that currently has no strokes, so the
        /// next reroute pass redraws it. Strokes already in MultiStrokeList are skipped, so
        /// repeated calls never add duplicates.
        /// </summary>
        private void AddAutoConnectorMS()
        {
            // Only MultiStroke objects matter here; every other layer object fails the cast and is
            // passed over.
            foreach (Northwoods.Go.GoObject o in this.DefaultLayer)
            {
                MultiStroke ms = o as MultiStroke;

                if (ms != null)
                {
                    // Both conditions must hold: a stroke that already has segments is left alone,
                    // and a stroke already queued is not added a second time.
                    if (ms.HasStrokes == false && this.MultiStrokeList.Contains(ms) == false)
                    {
                        this.MultiStrokeList.Add(ms);
                    }
                }
            }
        }        
        #endregion

        #region [Method: JumpToObject]
        /// <summary>
        /// Brings the node with the given object number into view and gives the view focus. If the
        /// number is unknown or the node is flagged as deleted, nothing happens.
        /// </summary>
        public void JumpToObject(long objectNumber)
        {
            GraphicNode node = this.GetGraphicNode(objectNumber);

            // GetGraphicNode can return null for a number with no node, and a deleted node may
            // still be found, so both cases are checked before touching the view.
            if (node != null)
            {
                if (!node.Deleted)
                {
                    // Selecting the node first means the scroll and focus that follow act on the
                    // object the user asked for.
                    this.MyView.Selection.Select(node);

                    this.MyView.ScrollRectangleToVisible(node.Bounds);

                    // The mouse and page positions are both set to the node's top-left corner, so
                    // later pointer-based actions start at the jumped-to object.
                    this.SetMousePos(node.Bounds.Location);
                    this.SetPagePos(node.Bounds.Location);

                    this.MyView.Focus();
                }
            }
        }
        #endregion

        #region [Method: BusNavHWChangedNotification]
        /// <summary>
        /// Hardware changes from bus navigation can invalidate signal assignments, so every signal
        /// is re-validated.
        /// </summary>
        public void BusNavHWChangedNotification()
        {
            this.ValidateSignals();
        }
        #endregion

        #region [Method: ClearDynamicToolBoxEntries]
        /// <summary>
        /// VariableManager may be null, for example before a document is bound, so the call is
        /// guarded.
        /// </summary>
        public void ClearDynamicToolBoxEntries()
        {
            if (this.VariableManager != null)
            {
                this.VariableManager.ClearDynamicToolBoxEntries();
            }
        }
        #endregion

        #region [Method: PreCompileNotification]
        /// <summary>
        /// Closes any open combo-box drop-down so no in-place edit stays open while compilation
        /// begins.
        /// </summary>
        public void PreCompileNotification()
        {
            if (this.ActiveComboBox != null)
            {
                this.ActiveComboBox.DroppedDown = false;
            }
        }
        #endregion

        #region [Method: CompileStartedNotification]
        /// <summary>
        /// Compilation switches the editor to view-only; CompileFinishedNotification restores the
        /// mode, so the two calls are expected in pairs.
        /// </summary>
        public void CompileStartedNotification()
        {
            this.ViewMode = ViewMode.ViewOnly;
        }
        #endregion

        #region [Method: CompileFinishedNotification]
        /// <summary>
        /// Undoes the view-only mode set by CompileStartedNotification.
        /// </summary>
        public void CompileFinishedNotification()
        {
            this.ResetViewMode();
        }
        #endregion

        #region [Method: InsertSpaceBelowAfterResize]
        /// <summary>
        /// After gn has grown, it pushes the network overlapping gn's area down by one line-grid
        /// step, then auto-places the other objects found there, preferring downward moves. A null
        /// gn does nothing.
        /// </summary>
        internal bool InsertSpaceBelowAfterResize(GraphicNode gn)
        {
            bool ok = true;
            SafeNetwork sn = null;

            if (gn != null)
            {
                // The rectangle reaches one unit past gn on the left, right and bottom, so objects
                // that only touch gn's edges are also caught.
                RectangleF rect = new RectangleF(gn.Bounds.Left - 1, gn.Bounds.Top, gn.Bounds.Width + 2, gn.Bounds.Height + 1);
                // A free-standing selection not bound to any view; it only collects the neighbours
                // to hand to DoAutoPlacement.
                GoSelection sel = new GoSelection(null);
                List <GraphicNode> gl = this.GetGraphicalObjectsFromRect(rect);

                foreach (GraphicNode node in gl)
                {
                    // If several networks overlap the rectangle, the last one returned is the one
                    // that gets moved.
                    SafeNetwork node_sn = node as SafeNetwork;

                    if (node_sn != null)
                    {
                        sn = node_sn;
                    }
                    else
                    {
                        // gn itself is excluded from the selection, and duplicates are skipped, so
                        // each neighbour is placed at most once.
                        if (gn != node)
                        {
                            if (sel.Contains(node) == false)
                            {
                                sel.Add(node);
                            }
                        }
                    }
                }

                if (sn != null)
                {
                    // The move is one line-grid height multiplied by LineGridHeightFactor, the
                    // same step DoAutoPlacement uses when it grows a network.
                    ok = this.ActualSafeNetworkManager.MoveNetworkVertical(sn, this.LineGridHeight * this.LineGridHeightFactor, null, true);
                }


                // Placement only runs when no network was found or the network move succeeded. The
                // placement call clears MultiStrokeList first.
                if (ok)
                {
                    this.DoAutoPlacement(sel, true, GraphicDirection.Down);
                }
            }

            return true;
        }
        #endregion

        #region [Method: DoAutoPlacement]
        /// <summary>
        /// Moves each selected signal, dual signal and function block into free space below its
        /// network, growing the gap when needed, and returns false when an object could not be
        /// placed. The first object's network defines the space used for the whole selection.
        /// </summary>
        internal bool DoAutoPlacement(GoSelection sel, bool clearMultiStrokeList, GraphicDirection preferredDir)
        {
            bool networkMoved = false;
            bool placement_ok = true;
            GraphicDirection preferredDir_Goto = preferredDir;

            // A leftover temporary stroke from an interactive link drag is removed first, so it
            // cannot take part in placement or rerouting.
            if (this.TempStroke != null)
            {
                this.TempStroke.Remove();
                this.TempStroke = null;
            }

            // Resets the pending link start and end, so a half-made connection does not survive
            // the move.
            this.actLinkStartObject.init();
            this.actLinkEndObject.init();

            // With clearMultiStrokeList false, strokes queued by the caller stay queued and are
            // rerouted together with the placed objects.
            if (clearMultiStrokeList)
            {
                this.MultiStrokeList.Clear();
            }

            if (sel != null)
            {
                // Automatic connection is suppressed while objects are moved. It is switched back
                // on at the end of this block and again in DoPlaceSelection.
                this.IgnoreAutoConnection = true;

                // Objects dragged off the worksheet are brought back before their positions are
                // measured.
                MoveBackToWorksheet(sel);

                // A snapshot of the selection, so later changes to the selection do not disturb
                // the loop that filters it.
                GoObject[] objects = sel.CopyArray();
                List<GraphicNode> allObjectToPlace = new List<GraphicNode>();

                // get all objects that are to be placed
                for(int i=0; i<sel.Count; i++) 
                {
                    // Only graphic nodes can be placed. Connectors and other layer objects in the
                    // selection are skipped.
                    GraphicNode placeObj = objects[i] as GraphicNode;

                    if (placeObj != null)
                    {
                        SafeNetwork net = this.SafeNetworkManager.GetSafeNetwork(placeObj.NetworkNumber);

                        if (net != null)
                        {
                            // Objects inside a locked or certified network are never moved.
                            if (net.Locked == false && net.Certified == false)
                            {
                                allObjectToPlace.Add(placeObj);
                            }
                        }
                        else
                        {
                            // A node with no known network is still placed if it is itself a
                            // SafeNetwork.
                            if (placeObj is SafeNetwork)
                            {
                                allObjectToPlace.Add(placeObj);
                            }
                        }
                    }
                }

                // Candidate rectangles tried for the current object. Entry 0 is the object's own
                // rectangle, and PlaceObject's result is an index into this list.
                List<Rectangle> rectVisited = new List<Rectangle>();
                // Obstacles: inflated rectangles of objects already in the network, extended with
                // each object this method places.
                List<Rectangle> placedObj = new List<Rectangle>();
                // Free band between the current network and the network below. It stays empty when
                // there is no network below, and then nothing is placed.
                Rectangle rectAvail = Rectangle.Empty;
                SafeNetwork networkBelow = null;
                // Taken from the first object to place, so all objects are fitted into that one
                // network's band, even if the selection spans several networks.
                long actualNetworkNumber = 0;

                if (allObjectToPlace.Count > 0)
                {
                    // Only the first filtered object decides which network's neighbours become
                    // obstacles and which band is searched.
                    GraphicNode firstObj = allObjectToPlace[0];
                    if (firstObj != null)
                    {
                        actualNetworkNumber = firstObj.NetworkNumber;

                        foreach (GoObject o in this.DefaultLayer)
                        {
                            GraphicNode groupNode = o as GraphicNode;

                            if (groupNode != null)
                            {
                                // Selected objects are left out of the obstacles, because they are
                                // the ones being moved.
                                if (!sel.Contains(groupNode))
                                {
                                    if (groupNode.NetworkNumber == actualNetworkNumber)
                                    {
                                        // Signals and dual signals get one extra unit on the left
                                        // and right only. Function blocks also get one unit above
                                        // and below. For example, a block at (40,20) sized 30x10
                                        // becomes the obstacle (39,19) sized 32x12.
                                        if (groupNode is Signal)
                                        {
                                            placedObj.Add(new Rectangle(groupNode.SurroundingRect.X - 1,
                                                                        groupNode.SurroundingRect.Y,
                                                                        groupNode.SurroundingRect.Width + 2,
                                                                        groupNode.SurroundingRect.Height));
                                        }
                                        else
                                        if (groupNode is DualSignal)
                                        {
                                            placedObj.Add(new Rectangle(groupNode.SurroundingRect.X - 1,
                                                                        groupNode.SurroundingRect.Y,
                                                                        groupNode.SurroundingRect.Width + 2,
                                                                        groupNode.SurroundingRect.Height));
                                        }
                                        else
                                        if (groupNode is FunctionBlock)
                                        {
                                            placedObj.Add(new Rectangle(groupNode.SurroundingRect.X - 1,
                                                                        groupNode.SurroundingRect.Y - 1,
                                                                        groupNode.SurroundingRect.Width + 2,
                                                                        groupNode.SurroundingRect.Height + 2));
                                        }
                                    }
                                }
                            }
                        }

                        // Looks up the network object for the number, then the network after it.
                        // The band spans from this network's bottom to the next network's top,
                        // across the full document width.
                        SafeNetwork nextNetwork = this.ActualSafeNetworkManager.GetNetworkFromNumber(actualNetworkNumber);

                        if (nextNetwork != null)
                        {
                            networkBelow = this.ActualSafeNetworkManager.GetNetworkBelow(nextNetwork);

                            if (networkBelow != null)
                            {
                                // For example, a network ending at 200 and a next network starting
                                // at 260 give a band at Y=200 with height 60.
                                rectAvail = new Rectangle(0, nextNetwork.SurroundingRect.Bottom, 
                                                          Convert.ToInt32(this.maxDocumentSize_LineGrid.Width),
                                                          networkBelow.SurroundingRect.Top - nextNetwork.SurroundingRect.Bottom);
                            }
                        }
                    }
                }

                // Without a network below there is no bounded band, so placement is skipped and
                // the method reports success.
                if (networkBelow != null)
                {
                    GraphicNode objectToPlace = null;

                    // The loop stops at the first object that cannot be placed. Objects after it
                    // keep their positions.
                    for (int i = 0; i < allObjectToPlace.Count && placement_ok != false; i++)
                    {
                        objectToPlace = allObjectToPlace[i];

                        FunctionBlock fb = objectToPlace as FunctionBlock;
                        DualSignal    dsig = objectToPlace as DualSignal;
                        Signal        sig = objectToPlace as Signal;

                        if (objectToPlace != null)
                        {
                            if (fb != null || sig != null || dsig != null)
                            {
                                // Limits how often the network below may be pushed down for this
                                // object: object height plus one grid line, divided by the grid
                                // height. For example, height 50 with grid 10 gives (50+10)/10 = 6
                                // tries.
                                int growMaxTrys = Convert.ToInt32(objectToPlace.Height + this.LineGridHeight) / Convert.ToInt32(this.LineGridHeight);
                                bool doGoto = false;

                                // Repeats the placement attempt after each growth of the band,
                                // until the object fits or placement fails.
                                while (!doGoto && placement_ok != false)
                                {
                                    // Vertical search step passed to PlaceObject. It is halved for
                                    // signals and dual signals, and its sign flips for signals
                                    // whose first vertical try is Down. For example, a factor of 4
                                    // gives 2, or -2.
                                    int vert_increment = Convert.ToInt32(this.LineGridHeightFactor);
                                    Rectangle rectObject = Rectangle.Empty;

                                    // The candidate list is rebuilt for each attempt, so index 0
                                    // is always the object's current rectangle when PlaceObject
                                    // runs.
                                    rectVisited.Clear();
                                    rectVisited.Add(new Rectangle(objectToPlace.SurroundingRect.X, objectToPlace.SurroundingRect.Y, objectToPlace.SurroundingRect.Width, objectToPlace.SurroundingRect.Height));

                                    if (fb != null)
                                    {
                                        if (preferredDir == GraphicDirection.Empty)
                                        {
                                            preferredDir_Goto = GraphicDirection.Right; // try on the right first, if no space is in Safe Network
                                        }

                                        // Function blocks are searched in the band, inset by twice
                                        // LineGridWidthFactor on both sides. With a factor of 10
                                        // and a band 1000 wide, the search area starts at X+20 and
                                        // is 960 wide.
                                        rectObject = new Rectangle(rectAvail.X + Convert.ToInt32(this.LineGridWidthFactor * 2), rectAvail.Y,
                                                                   rectAvail.Width - Convert.ToInt32((this.LineGridWidthFactor * 2) * 2), rectAvail.Height);
                                    }
                                    else 
                                    if (dsig != null)
                                    {
                                        if (preferredDir == GraphicDirection.Empty)
                                        {
                                            preferredDir_Goto = GraphicDirection.Left;
                                        }
                                        // Dual signals keep the band's left edge and lose one
                                        // LineGridWidthFactor on the right, leaving a column for
                                        // their connections.
                                        rectObject = new Rectangle(rectAvail.X, rectAvail.Y,
                                                                   rectAvail.Width - Convert.ToInt32(this.LineGridWidthFactor), rectAvail.Height);
                                        // Signals and dual signals move in half steps vertically,
                                        // because they are smaller than function blocks.
                                        vert_increment /= 2;
                                    }
                                    else 
                                    if (sig != null)
                                    {
                                        vert_increment /= 2;

                                        // A signal marked to try downward first gets a negative
                                        // step, so PlaceObject searches in the opposite vertical
                                        // order.
                                        if (sig.SignalFirstVertMoveTry == GraphicDirection.Down)
                                            vert_increment *= -1;

                                        // Output signals keep the left edge and give up one width
                                        // factor on the right. Other signals are shifted one
                                        // factor to the right, and the search area narrows by the
                                        // same amount.
                                        if (sig.SignalType == global::Syritia.GraphicData.SignalType.Output)
                                        {
                                            if (preferredDir == GraphicDirection.Empty)
                                            {
                                                preferredDir_Goto = GraphicDirection.Left; // try before first then behind space
                                            }
                                            rectObject = new Rectangle(rectAvail.X, rectAvail.Y,
                                                                       rectAvail.Width - Convert.ToInt32(this.LineGridWidthFactor), rectAvail.Height);
                                        }
                                        else
                                        {
                                            if (preferredDir == GraphicDirection.Empty)
                                            {
                                                preferredDir_Goto = GraphicDirection.Right;
                                            }
                                            rectObject = new Rectangle(rectAvail.X + Convert.ToInt32(this.LineGridWidthFactor), rectAvail.Y,
                                                                       rectAvail.Width - Convert.ToInt32(this.LineGridWidthFactor), rectAvail.Height);
                                        }
                                    }
                                    else
                                    {
                                        throw new InvalidOperationException("Placement Error");
                                    }

                                    // A non-negative result means a fitting spot was found at that
                                    // index of rectVisited. A negative result means none fits in
                                    // the current band.
                                    int diff = PlaceObject(rectVisited, placedObj, rectObject, preferredDir_Goto, vert_increment);
                                    
                                    // Index 0 is the object's own rectangle, so 0 means it may
                                    // stay where it is and only larger indices cause a move.
                                    if (diff >= 0)
                                    {
                                        if(diff > 0)
                                        {
                                            // The move is the offset between the chosen candidate
                                            // and the original rectangle, applied horizontally and
                                            // then vertically.
                                            this.MoveHorizontal(objectToPlace, rectVisited[diff].X - rectVisited[0].X);
                                            this.MoveVertical(objectToPlace, rectVisited[diff].Y - rectVisited[0].Y);
                                        }

                                        // The object now counts as an obstacle for later objects,
                                        // inflated the same way as existing signals and blocks.
                                        if (sig != null)
                                        {
                                            placedObj.Add(new Rectangle(objectToPlace.SurroundingRect.X - 1,
                                                                        objectToPlace.SurroundingRect.Y,
                                                                        objectToPlace.SurroundingRect.Width + 2,
                                                                        objectToPlace.SurroundingRect.Height));
                                        }
                                        else 
                                        if (dsig != null)
                                        {
                                            placedObj.Add(new Rectangle(objectToPlace.SurroundingRect.X - 1,
                                                                        objectToPlace.SurroundingRect.Y,
                                                                        objectToPlace.SurroundingRect.Width + 2,
                                                                        objectToPlace.SurroundingRect.Height));
                                        }
                                        else
                                        if (fb != null)
                                        {
                                            placedObj.Add(new Rectangle(objectToPlace.SurroundingRect.X - 1,
                                                                        objectToPlace.SurroundingRect.Y - 1,
                                                                        objectToPlace.SurroundingRect.Width + 2,
                                                                        objectToPlace.SurroundingRect.Height + 2));
                                        }

                                        // Ends the attempt loop for this object and continues with
                                        // the next one.
                                        doGoto = true;
                                    }
                                    else
                                    {
                                        // No spot fits, so the band is grown by pushing the
                                        // network below down one step, until growMaxTrys runs out.
                                        if (growMaxTrys > 0)
                                        {
                                            growMaxTrys--;

                                            // If the network below cannot be moved, placement
                                            // fails. The while loop ends through placement_ok, and
                                            // so does the outer for loop.
                                            if (this.ActualSafeNetworkManager.MoveNetworkVertical(networkBelow, this.LineGridHeight * this.LineGridHeightFactor, null, true))
                                            {
                                                // The band's height grows by LineGridHeightFactor,
                                                // while the network was moved by LineGridHeight
                                                // times that factor.
                                                rectAvail.Height += Convert.ToInt32(this.LineGridHeightFactor);
                                                networkMoved = true;
                                            }
                                            else
                                            {
                                                // placement_ok false also ends the outer for loop,
                                                // so the remaining objects are not tried.
                                                placement_ok = false;
                                            }
                                        }
                                        else
                                        {
                                            // All growth tries are used up: the object stays
                                            // unplaced and the whole placement reports failure.
                                            placement_ok = false;
                                            doGoto = true;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Follow-up work runs only if every object found a spot. After a failure,
                    // objects placed earlier keep their new positions, but no reroute happens.
                    if (placement_ok)
                    {
                        this.DoPlaceSelection(sel, networkMoved);
                    }
                }
                else
                {
                    // No network below means nothing was placed and no follow-up runs, but the
                    // call still counts as successful.
                    placement_ok = true;
                }

                // Turned back on here as well, because the path without a network below never
                // reaches DoPlaceSelection.
                this.IgnoreAutoConnection = false;
            }

            return placement_ok;
        }

        /// <summary>
        /// Finishes a placement: fixes network numbers when networks moved, queues the strokes of
        /// the placed objects, and grows or shrinks the gap to the next network. It then connects
        /// pending links and reroutes all queued strokes.
        /// </summary>
        private void DoPlaceSelection(GoSelection sel, bool safeNetWorkMoved)
        {
            float bottom = 0f;
            bool  onlySafeNetworkPlaced = false;

            // Runs before anything else. The link lists read further down (directLinks,
            // rightShiftLinks, leftShiftLinks) are used after this call.
            this.CollectGridConnectionPointsAndArrange(sel);

            foreach (GoObject obj in sel)
            {
                if (obj != null)
                {
                    GraphicNode node = obj as GraphicNode;

                    if (node != null)
                    {
                        // Once a network has moved, numbers stored on nodes may no longer match
                        // their vertical position, so they are recomputed from each node's top
                        // edge.
                        if (safeNetWorkMoved)
                        {
                            // The node's own number is set first, so its children can copy it
                            // below.
                            node.NetworkNumber = this.ActualSafeNetworkManager.GetNetworkObjectNumberFromVertPos(node.Top);

                            foreach(GoObject child in node)
                            {
                                GraphicNode groupChild = child as GraphicNode;
                
                                if (groupChild != null)
                                {
                                    // Child networks keep their own numbers; every other graphic
                                    // child takes its parent's network number.
                                    if (!(groupChild is SafeNetwork))
                                    {
                                        groupChild.NetworkNumber = node.NetworkNumber;
                                    }
                                }
                            }
                        }

                        // The strokes attached to the node and to each of its graphic children are
                        // queued, so everything connected to a moved object is rerouted.
                        this.PutConnectedMSintoMSList(node.ObjectNumber, true, true);

                        foreach (GoObject groupObj in node)
                        {
                            GraphicNode gn = groupObj as GraphicNode;

                            if (gn != null)
                            {
                                this.PutConnectedMSintoMSList(gn.ObjectNumber, true, true);
                            }
                        }

                        // Comments are skipped both when collecting overlapped strokes and when
                        // finding the lowest edge.
                        if (!(obj is Comment))
                        {
                            // remember this row => find all attached MS and reroute
                            RectangleF rect = new RectangleF(obj.Bounds.X - this.LineGridWidth, obj.Bounds.Y, 
                                                             obj.Bounds.Width + 2 * this.LineGridWidth, obj.Bounds.Height);
                            // The row is widened by one grid width on each side, so strokes that
                            // run just beside the object are rerouted as well.
                            this.AddOverlappedStrokesToReRoute(rect);

                            // Tracks the lowest bottom edge among the placed non-comment objects.
                            // It is used to find the network below and the gap to it.
                            if (obj.Bounds.Bottom > bottom)
                            {
                                bottom = obj.Bounds.Bottom;
                            }
                        }

                        // Despite its name, the flag is set as soon as any placed node is a
                        // SafeNetwork, and then the gap adjustment below is skipped.
                        if (node is SafeNetwork)
                        {
                            onlySafeNetworkPlaced = true;
                        }
                    }
                }
            }

                // This check and the link handling below run once, after the loop. Bottom is
                // the lowest edge of all placed objects.
                if (!onlySafeNetworkPlaced && bottom > 0)
                {
                    // The network starting below the lowest placed object is the one whose gap is
                    // checked.
                    SafeNetwork net_below = this.ActualSafeNetworkManager.GetNetworkBelowVertPos(bottom);

                    if (net_below != null)
                    {
                        float distance = net_below.Top - bottom;
                        // Whole grid rows free between the placed objects and the next network.
                        // For example, a distance of 35 with a cell height of 10 gives 3 rows.
                        int rows = Convert.ToInt32(Math.Floor(distance / MyGraphView.GridCellSize.Height));

                        // A positive netWorkGrowingLines moves the network below by that many
                        // cells, but only when no free row is left.
                        if (this.netWorkGrowingLines > 0)
                        {
                            if (rows == 0)
                            {
                                this.ActualSafeNetworkManager.MoveNetworkVertical(net_below, MyGraphView.GridCellSize.Height * netWorkGrowingLines, null, true);
                            }
                        }
                        else
                        {
                            // A negative value asks for that many free rows; only the missing rows
                            // are added. For example, -3 with 1 free row moves the network by 2
                            // cells.
                            if (this.netWorkGrowingLines < 0)
                            {
                                int move_rows = Math.Abs(this.netWorkGrowingLines);

                                if (rows < move_rows)
                                {
                                    move_rows = move_rows - rows;

                                    this.ActualSafeNetworkManager.MoveNetworkVertical(net_below, MyGraphView.GridCellSize.Height * move_rows, null, true);
                                }
                            }
                        }
                    }
                }

                // Only one link list is connected: direct links take priority, then right-shift
                // links, then left-shift links.
                if (this.directLinks.Count != 0)
                {
                    foreach (AutoLinks ll in this.directLinks)
                    {
                        this.ConnectTwoLinks(ll.startLink.objNumber, ll.startLink.direction, ll.endLink.objNumber, ll.endLink.direction, false);
                    }
                }
                else
                {
                    // Right-shift links are used only when there are no direct links.
                    if (this.rightShiftLinks.Count > 0)
                    {
                        foreach (AutoLinks ll in this.rightShiftLinks)
                        {
                            this.ConnectTwoLinks(ll.startLink.objNumber, ll.startLink.direction, ll.endLink.objNumber, ll.endLink.direction, false);
                        }
                    }
                    else 
                    {
                        if (this.leftShiftLinks.Count > 0)
                        {
                            foreach (AutoLinks ll in this.leftShiftLinks)
                            {
                                this.ConnectTwoLinks(ll.startLink.objNumber, ll.startLink.direction, ll.endLink.objNumber, ll.endLink.direction, false);
                            }
                        }
                    }
                }

            // Automatic connection is re-enabled before the connection pass at the end, so that
            // pass can act.
            this.IgnoreAutoConnection = false;
            
            // add again all not connected MS
            this.AddAutoConnectorMS();

            // Reroutes all strokes queued above, including the empty ones re-added just before.
            this.ReRouteMultiStrokes(false);
            
            // Runs last, after all objects and strokes are in their final positions.
            this.DoAutoConnection();
        }
        #endregion

        #region [Method: DoReplaceObject]
        /// <summary>
        /// Replaces MarkedForReplaceNode with singleObject, deletes the old node and rebuilds its
        /// predecessor and successor connections as dummy multi-strokes, then reroutes. It returns
        /// true only when every stage succeeded.
        /// </summary>
        internal bool DoReplaceObject(GraphicNode singleObject)
        {
            bool replaceObject_ok = false;

            // Nothing happens without a node marked for replacement, but the mark is still cleared
            // at the end.
            if (this.MarkedForReplaceNode != null)
            {
                if(singleObject != null)
                {
                    // The stroke list is cleared first, so only strokes touched by the replacement
                    // and deletion end up being rerouted.
                    this.MultiStrokeList.Clear();

                    // Puts the new object in place first. On failure, the old node is left
                    // untouched.
                    if (this.ReplaceObjectAndArrange(singleObject))
                    {
                        List<MultiStroke> oldMultiStroke = new List<MultiStroke>();

                        // clear connections and remove deleted connected objects
                        if (this.ReplaceObjectPredecessorConnections != null)
                        {
                            // The strokes of the recorded old connections are taken out of the
                            // queue, because they are rebuilt from the recorded data below.
                            foreach (ReplaceObjectConnections roc in this.ReplaceObjectPredecessorConnections)
                            {
                                if (roc != null)
                                {
                                    if (roc.MultiStroke != null)
                                    {
                                        this.MultiStrokeList.Remove(roc.MultiStroke);
                                    }
                                }
                            }
                        }
                        if (this.ReplaceObjectSuccessorConnections != null)
                        {
                            foreach (ReplaceObjectConnections roc in this.ReplaceObjectSuccessorConnections)
                            {
                                if (roc != null)
                                {
                                    if (roc.MultiStroke != null)
                                    {
                                        this.MultiStrokeList.Remove(roc.MultiStroke);
                                    }
                                }
                            }
                        }



                        // third step : delete the object, then create the new Multistrokes

                        if (this.DeleteGraphicNode(this.MarkedForReplaceNode))
                        {
                            // get the actual multistroke list
                            oldMultiStroke = new List<MultiStroke>();
                            // After deletion, the queue holds only the surviving strokes. They are
                            // copied aside, so new dummy strokes can be combined with them before
                            // the reroute.
                            oldMultiStroke.AddRange(this.MultiStrokeList);

                            // Emptied so the successor dummies can be collected first and the
                            // saved strokes appended after them.
                            this.MultiStrokeList.Clear();

                            // forth step : create objects as dummy for reroute
                            if (this.ReplaceObjectPredecessorConnections != null)
                            {
                                foreach (ReplaceObjectConnections roc in this.ReplaceObjectPredecessorConnections)
                                {
                                    if (roc != null)
                                    {
                                        // A predecessor link is rebuilt only if some objects are
                                        // still connected to it after the replacement.
                                        if (roc.RemainConnectedObjectIndices != null && roc.RemainConnectedObjectIndices.Count > 0)
                                        {
                                            if (roc.MsPredecessorObjects != null)
                                            {
                                                Hashtable finalOuts = new Hashtable();
                                                Hashtable finalIns = new Hashtable();
                                                long OutPredecessor = 0;

                                                // write the outs and ins and delete the unused MS
                                                foreach (long msPred in roc.MsPredecessorObjects.Keys)
                                                {
                                                    // Each predecessor becomes an output leaving to the
                                                    // right. OutPredecessor ends up as one of the
                                                    // predecessor keys, since Hashtable keys have no
                                                    // defined order.
                                                    if (!finalOuts.ContainsKey(msPred))
                                                    {
                                                        finalOuts.Add(msPred, LinkDirection.Right());
                                                        // This key is used below to find the old stroke
                                                        // whose other inputs have to be carried over.
                                                        OutPredecessor = msPred;
                                                    }

                                                    if (!finalIns.ContainsKey(roc.ReplaceObject.ObjectNumber))
                                                    {
                                                        finalIns.Add(roc.ReplaceObject.ObjectNumber, LinkDirection.Left());
                                                    }
                                                }

                                                // Both sides are non-empty whenever
                                                // MsPredecessorObjects had at least one key, because
                                                // the replaced object is always added as an input.
                                                if (finalOuts.Count > 0 && finalIns.Count > 0)
                                                {
                                                    Hashtable finalOutObj = null;
                                                    Hashtable finalInObj  = null;

                                                    // search the first multistroke with an out for one of the predecessors
                                                    foreach (MultiStroke ms in oldMultiStroke)
                                                    {
                                                        if (ms != null)
                                                        {
                                                            // GetInOutObjects reports the stroke's output and
                                                            // input objects; either side may be null, and those
                                                            // strokes are skipped.
                                                            ms.GetInOutObjects(out finalOutObj, out finalInObj);

                                                            if (finalOutObj != null && finalInObj != null)
                                                            {
                                                                // The first surviving stroke that starts at the
                                                                // chosen predecessor is merged into the new dummy
                                                                // stroke.
                                                                if (finalOutObj.ContainsKey(OutPredecessor))
                                                                {
                                                                    // remove all objects from the final connection
                                                                    oldMultiStroke.Remove(ms);
                                                                    // The old stroke is removed from the diagram as well
                                                                    // as from the saved list, so it does not stay next
                                                                    // to the new one.
                                                                    ms.Remove();

                                                                    // add this connections not existing in the new MS automatic connection
                                                                    foreach (long outObj in finalInObj.Keys)
                                                                    {
                                                                        if (!finalIns.ContainsKey(outObj))
                                                                        {
                                                                            finalIns.Add(outObj, LinkDirection.Left());
                                                                        }
                                                                    }

                                                                    // The loop must stop here, because the stroke was
                                                                    // just removed from the list being enumerated, and
                                                                    // continuing would make the enumerator throw.
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }

                                                    // The dummy stroke gives the router the full set of
                                                    // outputs and inputs to draw a fresh connection for
                                                    // this predecessor.
                                                    SafeMultiStroke ssms = new SafeMultiStroke(this);

                                                    ssms.CreateDummyMultiStrokeForReRoute(finalOuts, finalIns);

                                                    // Predecessor dummies join the saved strokes, so
                                                    // they are queued after the successor dummies.
                                                    oldMultiStroke.Add(ssms);

                                                    // Registers the same outputs and inputs as
                                                    // connections on the objects, matching what the
                                                    // dummy stroke draws.
                                                    this.AddObjectConnections(finalOuts, finalIns);
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // forth step : create objects as dummy for reroute
                            if (this.ReplaceObjectSuccessorConnections != null)
                            {
                                foreach (ReplaceObjectConnections roc in this.ReplaceObjectSuccessorConnections)
                                {
                                    if (roc != null)
                                    {
                                        // For successors, the replaced object is the single output
                                        // and each still-connected object becomes an input on the
                                        // left.
                                        if (roc.RemainConnectedObjectIndices != null)
                                        {
                                            Hashtable finalOuts = new Hashtable();
                                            Hashtable finalIns = new Hashtable();

                                            if (roc.RemainConnectedObjectIndices.Count > 0)
                                            {
                                                foreach (long input in roc.RemainConnectedObjectIndices)
                                                {
                                                    // Duplicate indices are skipped, so an object is
                                                    // added as an input only once.
                                                    if (!finalIns.ContainsKey(input))
                                                    {
                                                        if (!finalOuts.ContainsKey(roc.ReplaceObject.ObjectNumber))
                                                        {
                                                            finalOuts.Add(roc.ReplaceObject.ObjectNumber, LinkDirection.Right());
                                                        }

                                                        finalIns.Add(input, LinkDirection.Left());
                                                    }
                                                }

                                                if (finalOuts.Count > 0 && finalIns.Count > 0)
                                                {
                                                    SafeMultiStroke ssms = new SafeMultiStroke(this);

                                                    ssms.CreateDummyMultiStrokeForReRoute(finalOuts, finalIns);

                                                    // Successor dummies go straight into the queue,
                                                    // ahead of the saved strokes appended below.
                                                    this.MultiStrokeList.Add(ssms);

                                                    this.AddObjectConnections(finalOuts, finalIns);
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // The combined set is rerouted in one pass and the queue is then
                            // emptied, so later operations start from an empty list.
                            this.MultiStrokeList.AddRange(oldMultiStroke);

                            this.ReRouteMultiStrokes(false);
                            this.MultiStrokeList.Clear();

                            replaceObject_ok = true;
                        }
                    }
                }
            }
            // The mark is cleared on every path, so a failed replace cannot be repeated by
            // accident with a stale node.
            this.MarkedForReplaceNode = null;

            return replaceObject_ok;
        }
        #endregion       
 
        #region [Method: DeleteGraphicNode]
        /// <summary>
        /// Marks a node and its direct children as deleted, removes them and their strokes, strips
        /// their object numbers from the remaining nodes, and prunes the stroke queue. Returns
        /// false only for a null node.
        /// </summary>
        internal bool DeleteGraphicNode(GraphicNode deleteNode)
        {
            bool deleteNode_ok = false;

            if (deleteNode != null)
            {
                List<long> deletedConnections = new List<long>();

                // The Deleted flag is set before removal, because the cleanup further down
                // recognises stale references through this flag.
                deleteNode.Deleted = true;
                deletedConnections.Add(deleteNode.ObjectNumber);

                // Every deleted object number is collected, so the remaining nodes can drop all of
                // them in one pass.
                this.DeleteMultiStrokesConnection(deleteNode.ObjectNumber);

                // Only direct children are deleted, together with any Comment children they own.
                // Deeper descendants are not visited.
                if (deleteNode.IBase.ChildList.Count > 0)
                {
                    for (int i = 0; i < deleteNode.IBase.ChildList.Count; i++)
                    {
                        GraphicNode child = this.GetGraphicNode(deleteNode.IBase.ChildList[i]);

                        if (child != null)
                        {
                            // Comments attached to a child are removed outright but are not added
                            // to deletedConnections.
                            foreach (long comment in child.IBase.ChildList)
                            {
                                GraphicNode comment_child = this.GetGraphicNode(comment);

                                Comment comm = comment_child as Comment;

                                if (comm != null)
                                {
                                    comm.Deleted = true;

                                    comm.Remove();
                                }
                            }

                            child.Deleted = true;

                            deletedConnections.Add(child.ObjectNumber);

                            this.DeleteMultiStrokesConnection(child.ObjectNumber);
                            child.Remove();
                        }
                    }
                }

                // The node itself is removed only after its children, so child lookups through its
                // ChildList still work.
                deleteNode.Remove();

                // correct refreneces
                foreach (GoObject obj in this.DefaultLayer)
                {
                    GraphicNode node = obj as GraphicNode;

                    if (node != null)
                    {
                        // Nodes already flagged as deleted are skipped; only live nodes have their
                        // references corrected.
                        if (!node.Deleted)
                        {
                            // Removes references to any of the deleted numbers from this node's
                            // connection data.
                            node.RemoveConnectedObjects(deletedConnections);

                            if (node.IBase.ChildList.Count > 0)
                            {
                                // Iterates backwards so that removing child entry i does not shift
                                // the entries still to be checked.
                                for (int i = node.IBase.ChildList.Count - 1; i >= 0; i--)
                                {
                                    GraphicNode child = this.GetGraphicNode(node.IBase.ChildList[i]);

                                    if (child != null)
                                    {
                                        if (child.Deleted)
                                        {
                                            // Child entries pointing at deleted nodes are dropped
                                            // from the parent's list.
                                            node.IBase.ChildList.Remove(i);
                                        }
                                        else
                                        {
                                            child.RemoveConnectedObjects(deletedConnections);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Walks the stroke queue backwards so RemoveAt keeps the remaining indices valid.
                for (int i = this.MultiStrokeList.Count - 1; i >= 0; i--)
                {
                    // Strokes whose connection data is marked deleted are only dequeued here; they
                    // are not removed from the diagram.
                    if (this.MultiStrokeList[i].IConnection.Deleted)
                    {
                        this.MultiStrokeList.RemoveAt(i);
                    }
                    else
                    {
                        Hashtable finalOuts;
                        Hashtable finalIns;

                        this.MultiStrokeList[i].GetInOutObjects(out finalOuts, out finalIns);

                        if (finalOuts != null && finalIns != null)
                        {
                            // A stroke left with no outputs or no inputs cannot connect anything,
                            // so it is removed from the diagram and from the queue.
                            if (finalOuts.Count == 0 || finalIns.Count == 0)
                            {
                                this.MultiStrokeList[i].Remove();
                                this.MultiStrokeList.RemoveAt(i);
                            }
                        }
                    }
                }

                // Any non-null node counts as deleted successfully; the individual removals report
                // nothing back.
                deleteNode_ok = true;
            }
            
            return deleteNode_ok;
        }
        #endregion

        #region [Method: ReplaceObjectAndArrange]
        /// <summary>
        /// Gives the new object the old one's position when both have the same kind: signal, dual
        /// signal or function block. Returns false for other cases and shows a failure message
        /// unless comment handling reported that there was nothing to replace.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions")]
        internal bool ReplaceObjectAndArrange(GraphicNode newObject)
        {
            bool changeType_ok = false;
            bool nothingToReplace = false;

            /***************************************************************************************************************************/
            // check if type or PLCopen have changed

            if (newObject != null && this.MarkedForReplaceNode != null)
            {
                // Comment handling must succeed before any position is copied; it may also set
                // nothingToReplace.
                if (this.HandleObjectComments(this.MarkedForReplaceNode, newObject, ref nothingToReplace))
                {
                    Signal newSignal = newObject as Signal;

                    // Kinds must match: a new signal only replaces an old signal, and so on. A
                    // mismatch leaves changeType_ok false and leads to the message.
                    if (newSignal != null)
                    {
                        Signal oldSignal = this.MarkedForReplaceNode as Signal;

                        if (oldSignal != null)
                        {
                            changeType_ok = true;

                            // KeepObjectCommentPosition is raised only while Location is assigned
                            // and lowered right after, so the flag does not remain set.
                            newSignal.KeepObjectCommentPosition = true;
                            newSignal.Location = oldSignal.Location;
                            newSignal.KeepObjectCommentPosition = false;
                        }
                    }
                    else
                    {
                        DualSignal newDSignal = newObject as DualSignal;

                        if (newDSignal != null)
                        {
                            DualSignal oldDSignal = this.MarkedForReplaceNode as DualSignal;

                            if (oldDSignal != null)
                            {
                                changeType_ok = true;
                                newDSignal.KeepObjectCommentPosition = true;

                                // Channels are flagged only when both exist, and both are reset
                                // under the same check afterwards.
                                if (newDSignal.ChannelOne != null && newDSignal.ChannelTwo != null)
                                {
                                    newDSignal.ChannelOne.KeepObjectCommentPosition = true;
                                    newDSignal.ChannelTwo.KeepObjectCommentPosition = true;
                                }

                                newDSignal.Location = oldDSignal.Location;
                                newDSignal.KeepObjectCommentPosition = false;

                                if (newDSignal.ChannelOne != null && newDSignal.ChannelTwo != null)
                                {
                                    newDSignal.ChannelOne.KeepObjectCommentPosition = false;
                                    newDSignal.ChannelTwo.KeepObjectCommentPosition = false;
                                }
                            }
                        }
                        else
                        {
                            FunctionBlock newFb = newObject as FunctionBlock;

                            if (newFb != null)
                            {
                                FunctionBlock oldFb = this.MarkedForReplaceNode as FunctionBlock;

                                if (oldFb != null)
                                {
                                    // Function blocks can differ in size, so their replacement
                                    // goes through ReplaceFB, which may shift neighbouring
                                    // objects.
                                    changeType_ok = this.ReplaceFB(newFb, oldFb);
                                }
                            }
                        }
                    }
                }
            }

            // No message when comment handling reported nothing to replace; every other failure is
            // reported to the user.
            if (!changeType_ok)
            {
                if (!nothingToReplace)
                {
                    MessageBox.Show(this.MyGraphView, ResourceService.GetString("ReplaceFailed"), this.GetProductName(), MessageBoxButtons.OK);
                }
            }

            return changeType_ok;
        }



        /// <summary>
        /// Moves the new block to the old block's position and, if the new block is larger, makes
        /// room by shifting later objects in the same network to the right or downward. It returns
        /// false when the right-side space step reports failure.
        /// </summary>
        internal bool ReplaceFB(FunctionBlock newFB, FunctionBlock oldFB)
        {
            bool replaced = false;
            bool noplace  = false;

            if (newFB != null && oldFB != null)
            {
                // The same flag bracket as for signals, limited to the Location assignment.
                newFB.KeepObjectCommentPosition = true;
                newFB.Location = oldFB.Location;
                newFB.KeepObjectCommentPosition = false;

                /*******************************************************************************************************/
                // check if new FB width or height is bigger than the old one, then will correct all onther objects

                if (newFB.Width > oldFB.Width || newFB.Height > oldFB.Height)
                {
                    //get the max. horizontal and vertical size of the containing network
                    float  possibleHorMove = 0;
                    float possibleVertMove = 0;
                    // Asks whether the enlarged block lies on a page border and how far it could
                    // be shifted to clear it.
                    bool LiesOnPageBorder = LiesObjectOnPageBorder(newFB, ref possibleHorMove, ref possibleVertMove);
                    PointF fbpos;

                    // On a border, the move amounts are reset and the query runs again, and the
                    // block is shifted by the second result only if it still reports a border.
                    if (LiesOnPageBorder == true)
                    {
                        possibleHorMove  = 0;
                        possibleVertMove = 0;

                        if ((LiesObjectOnPageBorder(newFB, ref possibleHorMove, ref possibleVertMove) == true))
                        {
                            fbpos = new PointF(newFB.Location.X + possibleHorMove, newFB.Location.Y + possibleVertMove);
                            newFB.Location = fbpos;
                        }
                    }

                    // Covers the old block's top-left up to the new block's bottom-right. For
                    // example, an old block at (100,50) and a new one ending at (180,140) give
                    // (100,50) with size 80x90.
                    RectangleF cutPreviousObject = new RectangleF(oldFB.Left, oldFB.Top, (newFB.Right - oldFB.Left), (newFB.Bottom - oldFB.Top));

                    // In that example the right edge stays at 180, so rightMove is false, while
                    // the bottom goes from 110 to 140, so downMove is true.
                    bool rightMove = (newFB.Right > oldFB.Right);
                    bool downMove  = (newFB.Bottom > oldFB.Bottom);
                    // Only the height difference is computed; it is passed to both the right-side
                    // and the below steps.
                    float diff     = newFB.Height - oldFB.Height;

                    // Strokes crossing the larger block's area are queued for rerouting.
                    this.AddOverlappedStrokesToReRoute(newFB.Bounds);


                    if (rightMove || downMove)
                    {

                        // Collects objects in the old block's network that lie past its right edge
                        // or below its bottom, for the directions that grew.
                        List<GraphicNode> allOtherObjectsInWorksheet = new List<GraphicNode>();

                        foreach (GoObject obj in this.DefaultLayer)
                        {
                            GraphicNode node = obj as GraphicNode;
                                        
                            if (node != null)
                            {   
                                // Comments attached to a parent are skipped, so they move with
                                // their owner and are not shifted separately.
                                if (!(node is Comment && node.IBase.Parent != 0))
                                {                              
                                    // collect all objects not in the new FB
                                    if (node != oldFB && node.NetworkNumber == oldFB.NetworkNumber)
                                    {
                                        // The comparison uses the old block's edges, so objects
                                        // that already touch the old block are not shifted.
                                        if ((rightMove && node.Left > oldFB.Right) || (downMove && node.Top > oldFB.Bottom))
                                        {
                                            allOtherObjectsInWorksheet.Add(node);
                                        }
                                    }
                                }
                            }
                        }

                        // Network numbers are frozen while objects are shifted, so temporary
                        // positions do not reassign them; they are released afterwards.
                        this.ActualSafeNetworkManager.DontSetNetworkNumbers = true;

                        if (rightMove)
                        {
                            if (!noplace)
                            {
                                // A true result here counts as failure: the downward step is
                                // skipped and the method returns false.
                                noplace = this.GetSpaceRightForReplaceFB(allOtherObjectsInWorksheet, cutPreviousObject, diff);
                            }
                        }

                        if (downMove)
                        {
                            if (!noplace)
                            {
                                // The result of the downward step is not checked, so it cannot
                                // make the replacement fail.
                                this.GetSpaceBelowForReplaceFB(allOtherObjectsInWorksheet, cutPreviousObject, diff);
                            }
                        }

                        // Re-enables network numbering after both shift steps.
                        this.ActualSafeNetworkManager.DontSetNetworkNumbers = false;
                    }                
                }

                // A block that did not grow is replaced successfully without touching any other
                // object.
                replaced = !noplace;
            }
            
            return replaced;
        }
        #endregion
    }
    #endregion
}
