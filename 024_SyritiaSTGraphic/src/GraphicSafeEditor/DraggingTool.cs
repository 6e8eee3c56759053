/*
 * Drags diagram objects in the graphic editor, either by moving them live or by dragging a bitmap
 * preview and applying the move or copy on drop. CanStart decides whether a drag may begin, and
 * Start and Stop set and restore the controller's clipping rectangle around it. On each mouse move
 * DoDragging computes the offset and calls DoDraggingContinue; on the drop it calls
 * DoDraggingFinish. The preview path runs through MakeDragSelection into CreateDragSelection,
 * which builds the DraggingPreview, records the dragged signals for auto-connection marking and,
 * when a safe network is selected, switches into network-move mode. The fields draggingPreview,
 * markedSafeConnectionPoints, draggingAction, myEffectiveSelection and invalidMultistrokeList
 * carry state from the preview setup through the moves to the drop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using Syritia.GraphicData;
using Syritia.ST.Graphic.GraphicEditorBase;

using Northwoods.Go;

namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    /// <summary>
    /// Represents a dragging tool for the GraphicEditor.
    /// </summary>
    internal class DraggingTool : GoToolDragging
    {
        #region - Attributes -
        /// <summary>
        /// The view passed to the constructor, cast to GraphicEditorControl; the constructor reads
        /// its controller.
        /// </summary>
        private GraphicEditorControl editorControl;
        /// <summary>
        /// The real objects to move, computed lazily by DoDragging when null; in the move branch
        /// DoDraggingFinish recomputes it when EffectiveSelection is null.
        /// </summary>
        private GoSelection myEffectiveSelection;
        /// <summary>
        /// The editor's controller, reached through the view; it serves grid sizes, auto-connection
        /// checks, object numbering and network management for every drag.
        /// </summary>
        private SafeEditorController safeController;

        /// <summary>
        /// Preview built by CreateDragSelection: it holds the bitmap, the dragged signals with
        /// their original bounds and marks, and the vertical limits for network moves. The move
        /// branch of DoDraggingFinish removes it from the layer and sets it to null.
        /// </summary>
        [NonSerialized]
        private DraggingPreview draggingPreview;
        /// <summary>
        /// One slot per entry in the preview's signal lists, holding the connection point currently
        /// marked for that signal; allocated only when the preview has at least one signal.
        /// </summary>
        private SafeConnectionPoint[] markedSafeConnectionPoints;
        /// <summary>
        /// Set to MoveSafeNetwork by CreateDragSelection when a safe network is dragged outside
        /// template mode; reset to Default on finish and on cancel.
        /// </summary>
        private DraggingAction draggingAction;
        /// <summary>
        /// Multistrokes that fail EditorUtils.CheckStrokeValidInCollection for the working
        /// selection; they are left out of the preview and removed from Selection before a copy.
        /// </summary>
        private List<SafeMultiStroke> invalidMultistrokeList;
        /// <summary>
        /// Copy flag stored by the latest DoDraggingContinue; CreateDragSelection reads it to drop
        /// signal-description comments and to switch signal types in the preview.
        /// </summary>
        private bool dragCopy;
        /// <summary>
        /// One-shot flag: while set, CreateDragSelection builds a picture of whole networks without
        /// adding it to the view, and then clears the flag.
        /// </summary>
        private bool createPreviewForTemplatesBitmap;
        #endregion

        /// <summary>
        /// Write-only switch that arms template-bitmap mode for the next CreateDragSelection call.
        /// </summary>
        internal bool CreatePreviewForTemplatesBitmap
        {
            set { createPreviewForTemplatesBitmap = value; }
        }

        /// <summary>
        /// Precondition: the view must be a GraphicEditorControl, or editorControl is null and the
        /// next line throws; if its controller is not a SafeEditorController, safeController stays
        /// null.
        /// </summary>
        public DraggingTool(GoView view)
            : base(view)
        {
            editorControl = view as GraphicEditorControl;
            safeController = editorControl.ActualController as SafeEditorController;
        }

        /// <summary>
        /// Returns every object of the document's default layer whose Top is at or below border; an
        /// object whose Top equals border is included, and with below false the list is empty.
        /// </summary>
        private ArrayList GetObjects(float border, bool below)
        {
            ArrayList objectList = new ArrayList();
            if (below )
            {                
                // Iterating the default layer yields its top-level objects, so children of groups
                // are not checked against border on their own.
                foreach (GoObject curObj in View.Document.Layers.Default)
                {
                    if (curObj.Top >= border)
                    {
                        objectList.Add(curObj);
                    }
                }
            }
            return objectList;
        }
        /// <summary>
        /// Moves each non-link object of sel by offset, with optional grid snapping per object;
        /// links are not moved here. A null sel falls back to the tool's Selection.
        /// </summary>
        private void MoveSelection(GoSelection sel, SizeF offset, bool grid)
        {
            if (sel == null)
            {
                sel = Selection;
            }
            // Only the tool's own Selection is subject to the view's move permission; other
            // collections such as myEffectiveSelection or DragSelection are moved regardless.
            if (sel == Selection && !View.CanMoveObjects())
            {
                return;
            }
            // An empty collection has nothing to move.
            if (sel.IsEmpty)
            {
                return;
            }

            GoObject only = null;
            foreach (GoObject curObj in sel)
            {
                if (!(curObj is IGoLink))
                {
                    only = curObj;
                    break;
                }
            }

            SizeF dragOffset = offset;
            if (only != null)
            {
                PointF loc = only.Location;
                PointF loc2 = new PointF(loc.X + offset.Width, loc.Y + offset.Height);
                if (grid)
                {
                    loc2 = View.FindNearestGridPoint(loc2);
                }
                dragOffset.Width = loc2.X - loc.X;
                dragOffset.Height = loc2.Y - loc.Y;
            }
            // Each object's target is snapped on its own, so objects that sat off-grid by
            // different amounts may end up shifted by different distances.
            foreach (GoObject obj in sel)
            {
                if (!(obj is IGoLink))
                {
                    PointF loc = obj.Location;
                    PointF loc2 = new PointF(loc.X + offset.Width, loc.Y + offset.Height);
                    if (grid)
                    {
                        loc2 = View.FindNearestGridPoint(loc2);
                    }
                    // In network-move mode X stays fixed and Y is clamped to the preview's limits
                    // shifted by ImageOffset.Y; with DraggingLimitTop 100 and ImageOffset.Y 4, a
                    // target Y of 90 becomes 104.
                    if (draggingAction == DraggingAction.MoveSafeNetwork)
                    {
                        loc2.X = loc.X;
                        if (loc2.Y <= draggingPreview.DraggingLimitTop + draggingPreview.ImageOffset.Y)
                        {
                            loc2.Y = draggingPreview.DraggingLimitTop + draggingPreview.ImageOffset.Y;
                        }
                        // Clamped from below as well, to DraggingLimitBottom plus the same image
                        // offset.
                        if (loc2.Y >= draggingPreview.DraggingLimitBottom + draggingPreview.ImageOffset.Y)
                        {
                            loc2.Y = draggingPreview.DraggingLimitBottom + draggingPreview.ImageOffset.Y;
                        }
                    }
                    // DoMove receives both the old and the new location, so the object moves from
                    // its actual position and not from its bounds.
                    obj.DoMove(View, loc, loc2);
                }
            }
        }
        /// <summary>
        /// Copy the selection using the SafeController, mixed from GoTool.CopySelection and SafeEditorController.CopySelection.
        /// </summary>
        public void CopySelection(GoSelection sel, SizeF offset, bool grid)
        {
            if (sel == null)
            {
                sel = Selection;
            }
            if (sel == Selection && !View.CanCopyObjects())
            {
                return;
            }
            if (sel.IsEmpty)
            {
                return;
            }

            // Copies are placed in the same document as the originals; copydict maps each original
            // to its copy, nested children included.
            GoDocument doc = View.Document;
            GoCopyDictionary copydict = doc.CreateCopyDictionary();
            doc.CopyFromCollection(sel, true, true, offset, copydict);
            // The copy has already been made from sel, so clearing Selection here is fine even
            // when sel is Selection itself; afterwards Selection holds the new objects.
            Selection.Clear();
            foreach (DictionaryEntry e in copydict)
            {
                GoObject newobj = e.Value as GoObject;
                // Only top-level copies that belong to this document are selected; child copies
                // inside groups are left out.
                if (newobj != null && newobj.IsTopLevel && newobj.Document == doc)
                {
                    Selection.Add(newobj);
                }
            }

            // Grid snapping for copies: links are shifted by the snap delta of the first non-link
            // object, then every non-link object is snapped to its own nearest grid point.
            if (grid)
            {
                GoObject only = null;
                foreach (GoObject curObj in Selection)
                {
                    if (!(curObj is IGoLink))
                    {
                        only = curObj;
                        break;
                    }
                }

                SizeF dragOffset = offset;
                if (only != null)
                {
                    // Example with a 10-unit grid at the origin: a first object at (13,27) snaps
                    // to (10,30), giving a delta of (-3,3) that is added to each link's position.
                    PointF loc = only.Location;
                    PointF loc2 = View.FindNearestGridPoint(loc);
                    dragOffset.Width = loc2.X - loc.X;
                    dragOffset.Height = loc2.Y - loc.Y;
                    foreach (GoObject curObj in Selection)
                    {
                        if (curObj is IGoLink)
                        {
                            curObj.Position = new PointF(curObj.Left + dragOffset.Width, curObj.Top + dragOffset.Height);
                        }
                    }
                }

                // Non-links are snapped after the links are shifted, each by its own delta,
                // through DoMove.
                foreach (GoObject obj in Selection)
                {
                    if (!(obj is IGoLink))
                    {
                        PointF loc = obj.Location;
                        PointF newloc = View.FindNearestGridPoint(loc);
                        obj.DoMove(View, loc, newloc);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the object in the default layer whose Bottom lies at or above selObj.Top and is
        /// the lowest such bottom; with bottoms 40 and 80 above a top of 100 it returns the one
        /// ending at 80.
        /// </summary>
        private GoObject GetObjectAbove(GoObject selObj)
        {
            // Starting at 0 means objects whose Bottom is 0 or less are never chosen; the method
            // then returns null.
            float yValue = 0;
            GoObject objAbove = null;
            foreach (GoObject curObj in View.Document.Layers.Default)
            { 
                if (selObj != curObj && curObj.Bottom <= selObj.Top && curObj.Bottom > yValue)
                {
                    objAbove = curObj;
                    yValue = curObj.Bottom;
                }
            }
            return objAbove;
        }
        /// <summary>
        /// Top drag limit for a network: the bottom of the nearest object above, rounded up to a
        /// grid row, or 0 when nothing lies above.
        /// </summary>
        private float GetDraggingLimitTop(GoObject selObj)
        {
            GoObject objAbove = GetObjectAbove(selObj);
            float limit = GetBottomGridLowerLimit(objAbove != null ? objAbove.Bottom : 0);
            return limit;
        }
        /// <summary>
        /// Rounds bottom up to the next multiple of the controller's GridHeight; with bottom 85 and
        /// GridHeight 20, Ceiling(4.25) = 5 gives 100, and an exact multiple such as 80 stays 80.
        /// </summary>
        private float GetBottomGridLowerLimit(float bottom)
        {
            float gridHeight = safeController.GridHeight;            
            float returnVal = (float)Math.Ceiling((double)(bottom / gridHeight)) * gridHeight;

            return returnVal;
        }
        /// <summary>
        /// Handles one mouse move: the preview path (copying, or a view that does not drag in real
        /// time) moves only the drag selection and updates auto-connection marks, while the
        /// real-time path moves the real objects by offset.
        /// </summary>
        private void DoDraggingContinue(GoViewSnapStyle snapdrag, bool copying, SizeF offset)
        {
            // Only Jump snaps while dragging; DoDraggingFinish also snaps for After.
            bool gridSnap = (snapdrag == GoViewSnapStyle.Jump);

            // The controller gets the current document point as both its mouse and page position
            // on every move.
            safeController.SetMousePos(View.LastInput.DocPoint);
            safeController.SetPagePos(View.LastInput.DocPoint);
            // Stored before MakeDragSelection, because CreateDragSelection reads dragCopy to
            // decide how signals and comments appear in the preview.
            dragCopy = copying;
            if (copying || !View.DragsRealtime)
            {
                // After the first successful call DragSelection exists, so the preview is built
                // once per drag; MakeDragSelection creates draggingPreview, which the next line
                // uses.
                MakeDragSelection();

                if (draggingPreview.ContainsSignals)
                {
                    int count = draggingPreview.SignalsCount;
                    bool result = false;
                    // For each preview signal, the controller checks whether its original bounds
                    // could auto-connect at the current position; indexes match
                    // markedSafeConnectionPoints and OriginalSignalsMarked.
                    for (int i = 0; i < count; i++)
                    {
                        RectangleF bounds = draggingPreview.OriginalSignalsBounds[i];
                        SafeConnectionPoint safeConnectionPoint = safeController.CheckAutoConnection(
                            draggingPreview.OriginalSignals[i], bounds, copying);
                        if (safeConnectionPoint == null)
                        {
                            // A signal that no longer finds a connection point releases its
                            // previous mark and repaints the views showing that point.
                            if (markedSafeConnectionPoints[i] != null)
                            {
                                markedSafeConnectionPoints[i].Marked = false;

                                markedSafeConnectionPoints[i].InvalidateViews();
                                markedSafeConnectionPoints[i] = null;
                            }
                            draggingPreview.OriginalSignalsMarked[i] = false;
                        }
                        if (safeConnectionPoint != null)
                        {
                            // The old mark is cleared before the new one is set, so when the same
                            // point is found again it ends with Marked true and is not switched
                            // off.
                            if (markedSafeConnectionPoints[i] != null)
                            {
                                markedSafeConnectionPoints[i].Marked = false;
                                markedSafeConnectionPoints[i].InvalidateViews();
                                markedSafeConnectionPoints[i] = null;
                            }

                            markedSafeConnectionPoints[i] = safeConnectionPoint;
                            safeConnectionPoint.Marked = true;
                            draggingPreview.OriginalSignalsMarked[i] = true;
                            result = true;
                        }
                    }

                    // The help text is shown when at least one signal found a point in this pass;
                    // otherwise it is not changed here.
                    if (result)
                    {
                        safeController.SetHelpString(safeController.ResourceService.GetString("ConnectionPossible"));
                    }
                }
                // Moves the drag selection (the hidden rectangle and the preview image), not the
                // real objects.
                MoveSelection(DragSelection, offset, gridSnap);
            }
            else
            {
                // Real-time drag: any leftover preview is dropped and the effective selection
                // itself moves by the incremental offset.
                ClearDragSelection();
                MoveSelection(myEffectiveSelection, offset, gridSnap);
            }
        }

        /// <summary>
        /// Overrides the original implementation, not adding a prototype but a plain object.
        /// </summary>
        public override void MakeDragSelection()
        {
            // Builds the drag selection only once; later calls do nothing while DragSelection is
            // set.
            if (DragSelection == null)
            {                
                // The original object is kept so that DoDraggingFinish can measure how far the
                // current object moved from it.
                DragSelectionOriginalObject = CurrentObject;

                DragSelection = CreateDragSelection();

                // Workaround: sometimes we may have not a multidragging, but may need to reset the DragSelection
                if (DragSelection == null || DragSelection.IsEmpty)
                {
                    // Both are reset so that a later call tries again to build a drag selection.
                    DragSelectionOriginalObject = null;
                    DragSelection = null;
                    return;
                }

                // Moves the real selection by (first press point minus MoveOffset) minus the
                // original position without snapping; for example, a press at (50,60), MoveOffset
                // (10,10) and position (40,50) give an offset of (0,0).
                MoveSelection((EffectiveSelection != null) ? EffectiveSelection : Selection,
                          SubtractPoints(SubtractPoints(FirstInput.DocPoint, MoveOffset), DragSelectionOriginalObject.Position),
                          false);

                // When the current object belongs to another view, the selection's primary object
                // in this view takes its place for the later position arithmetic.
                if (CurrentObject.View != View)
                {
                    CurrentObject = DragSelection.Primary;
                }
            }
        }

        /// <summary>
        /// Applies the drop: it works out the final offset, then copies the selection or moves it,
        /// with a dedicated path that moves a network together with everything below it.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void DoDraggingFinish(GoViewSnapStyle snapdrag, bool copying, SizeF offset)
        {
            // With a drag selection the offset is the current object's displacement from the
            // original; without one it is the offset passed in.
            SizeF dragOffset = new SizeF();

            if (DragSelection != null)
            {
                PointF pos = CurrentObject.Position;
                // Raises the current object to DraggingLimitTop before the offset is measured, so
                // the drop cannot land above that limit.
                if (pos.Y < draggingPreview.DraggingLimitTop)
                {
                    CurrentObject.Top = draggingPreview.DraggingLimitTop;
                }
                dragOffset = SubtractPoints(CurrentObject.Position, DragSelectionOriginalObject.Position);
                // The offset is normalised to the grid unless the selection holds only signals or
                // comments, which keep their exact offset.
                if (!EditorUtils.ContainsOnlySignalOrComment(Selection))
                {
                    dragOffset = EditorUtils.NormOffsetToGrid(dragOffset,
                        safeController.MyGraphView.GridCellSize,
                        EditorUtils.ContainsGridSnap(Selection));
                }
                // The feedback objects are dropped before the real objects change.
                ClearDragSelection();

                // Every connection-point mark set during the drag is released.
                for (int i = 0; i < draggingPreview.SignalsCount; i++)
                {
                    if (markedSafeConnectionPoints[i] != null)
                    {
                        markedSafeConnectionPoints[i].Marked = false;
                        markedSafeConnectionPoints[i] = null;
                    }
                }
            }
            else
            {
                // Real-time move: the incremental offset from DoDragging is used as it is.
                dragOffset = offset;
            }

            // At the drop, both Jump and After snap to the grid.
            bool gridSnap = (snapdrag == GoViewSnapStyle.Jump || snapdrag == GoViewSnapStyle.After);

            if (copying)
            {
                // The controller is told this is a drag-and-drop copy for the duration of the
                // copy; every path below resets it to None.
                safeController.CopyAction = CopyAction.DragDropCopy;
                draggingAction = DraggingAction.Default;

                try
                {
                    // Invalid multistrokes are removed from Selection so that they are not copied.
                    foreach (SafeMultiStroke msObject in invalidMultistrokeList)
                    {
                        if (Selection.Contains(msObject))
                        {
                            Selection.Remove(msObject);
                        }
                    }

                    // Copies either the computed effective selection or the plain selection,
                    // depending on CopiesEffectiveSelection.
                    if (CopiesEffectiveSelection)
                    {
                        CopySelection(ComputeEffectiveSelection(Selection, false), dragOffset, gridSnap);
                    }
                    else
                    {
                        CopySelection(Selection, dragOffset, gridSnap);
                    }
                    // New multistroke numbers are assigned only when the controller's multistroke
                    // list is not empty; object numbers are then updated.
                    if (safeController.MultiStrokeList.Count > 0)
                    {
                        safeController.SetNewObjectNumbersForMultistrokes();
                    }                                                           
                    
                    safeController.UpdateObjectNumbers();
                    safeController.CopyAction = CopyAction.None;
                }
                catch (EmergencyExitException)
                {
                    // EmergencyExitException is rethrown before the general catch can swallow it;
                    // every other exception aborts the view's transaction and resets CopyAction.
                    throw;
                }
                catch 
                {
                    // for any error: abort the transaction 
                    GraphView graphView = View as GraphView;
                    // Only a GraphView can mark its transaction aborted; for other views the error
                    // is swallowed.
                    if (graphView != null)
                    {
                        graphView.SetTransactionAborted();
                    }                                        
                    safeController.CopyAction = CopyAction.None;
                }
            }
            else
            {
                safeController.CopyAction = CopyAction.None;
                // The move branch recomputes the effective selection when the base tool supplied
                // none, replacing the one built during the drag.
                if (EffectiveSelection == null)
                {
                    myEffectiveSelection = ComputeEffectiveSelection(Selection, true);
                }

                // Network move: everything below the network moves with it by a whole number of
                // grid rows, with automatic network numbering and auto-connection held off until
                // the move is done.
                if (draggingAction == DraggingAction.MoveSafeNetwork)
                {
                    // Stops the network manager from renumbering networks until the move is
                    // finished.
                    safeController.ActualSafeNetworkManager.DontSetNetworkNumbers = true;
                    // Precondition: the first selected object must be a SafeNetwork, or sn is null
                    // and sn.Bottom throws.
                    SafeNetwork sn = Selection.First as SafeNetwork;
                    ArrayList allObjsWithHigherYPos = GetObjects(sn.Bottom, true);
                    for (int i = 0; i < allObjsWithHigherYPos.Count; i++)
                    {
                        // Comments whose CommentData.Parent is non-zero are left out; every other
                        // object at or below the network's bottom joins the move.
                        Comment connectComment = allObjsWithHigherYPos[i] as Comment;
                        if (connectComment != null)
                        {
                            if (connectComment.CommentData.Parent != 0)
                            {
                                continue;
                            }
                        }
                        myEffectiveSelection.Add(allObjsWithHigherYPos[i] as GoObject);
                    }
                    
                    // Rounds the vertical offset to whole grid rows; with a height of 37 and
                    // GridHeight 20, Round(1.85) = 2 gives 40, and halves round to even.
                    dragOffset.Height = (float)Math.Round(dragOffset.Height / safeController.GridHeight) * safeController.GridHeight;
                    draggingAction = DraggingAction.Default;

                    // The old IgnoreAutoConnection value is saved and restored around the move, so
                    // moving the objects does not start auto-connections.
                    bool ignAutoConnection = safeController.IgnoreAutoConnection;
                    safeController.IgnoreAutoConnection = true;
                    // The controller may change the vertical offset after checking the page
                    // border, and that value is the one used for the move.
                    dragOffset.Height = safeController.ExtendNetworkMoveWithPageBorderCheck(myEffectiveSelection, sn.Top, dragOffset.Height);
                    MoveSelection(myEffectiveSelection, dragOffset, gridSnap);
                    safeController.IgnoreAutoConnection = ignAutoConnection;
                    // The manager is told that network locations changed, and the network is
                    // selected again on its own.
                    safeController.ActualSafeNetworkManager.SafeNetworksLocationModified();
                    base.View.Selection.Select(sn);
                    safeController.ActualSafeNetworkManager.DontSetNetworkNumbers = false;
                }
                else
                {
                    MoveSelection(myEffectiveSelection, dragOffset, gridSnap);
                }

                // The preview image is taken off the default layer and the reference dropped.
                safeController.DefaultLayer.Remove(draggingPreview);
                draggingPreview = null;
            }
        }

        /// <summary>
        /// Returns true when the collection is linked to anything outside it: a comment whose
        /// parent node is missing from it, or a signal or parameter with a predecessor or successor
        /// whose number is not among the collected ones.
        /// </summary>
        private bool ContainsExternConnections(GoCollection coll)
        {
            // For example, a selected signal numbered 5 with successor 7, where 7 is not selected,
            // makes the result true.
            bool exconn = false;
            List<long> objs = new List<long>();
            List<long> connected = new List<long>();
            foreach (GoObject obj in coll)
            {
                Comment comment = obj as Comment;
                if (comment != null)
                {
                    long par = comment.CommentData.Parent;
                    if (par > 0)
                    {
                        GraphicNode parnode = safeController.GetGraphicNode(par);
                        if (!coll.Contains(parnode))
                        {
                            exconn = true;
                        }
                    }
                }
            }
            
            // The connection scan runs only when no comment already found an outside parent.
            if (!exconn)
            {
                foreach (GoObject obj in coll)
                {
                    GraphicNode node = obj as GraphicNode;
                    if (node != null)
                    {
                        // Top-level signals are collected directly; other graphic nodes are
                        // searched as groups for parameter and signal children. A non-signal node
                        // that is not a GoGroup makes the cast throw.
                        if (node is Signal)
                        {
                            objs.Add(node.ObjectNumber);
                            connected = GetConnections(node, connected);
                        }
                        else
                        {
                            foreach (GoObject curObj in (GoGroup)node)
                            {
                                GraphicNode subNode = curObj as GraphicNode;
                                if (subNode != null)
                                {
                                    if ((subNode is Parameter) || (subNode is Signal))
                                    { 
                                        objs.Add(subNode.ObjectNumber);
                                        connected = GetConnections(subNode, connected);
                                    }
                                }
                            }
                        }
                    }
                }

                // Stops at the first connected number that is not one of the collected ones.
                for (int i = 0; !exconn && i < connected.Count; i++)
                {                    
                    if (!objs.Contains(connected[i]))
                    {
                        exconn = true;
                    }                    
                }
            }

            return exconn;
        }

        /// <summary>
        /// Appends the object's predecessor and successor numbers that are not already in the list,
        /// then returns that same list; duplicates are skipped.
        /// </summary>
        private static List<long> GetConnections(GraphicNodeBase obj, List<long> connectedObjNumbers)
        {
            // Numbers come from the object's IBase predecessor and successor lists.
            foreach (long no in obj.IBase.PredecessorList)
            {
                if (!connectedObjNumbers.Contains(no))
                {
                    connectedObjNumbers.Add(no);
                }
            }
            foreach (long no in obj.IBase.SuccessorList)
            {
                if (!connectedObjNumbers.Contains(no))
                {
                    connectedObjNumbers.Add(no);
                }
            }
            return connectedObjNumbers;
        }

        /// <summary>
        /// The controller's clipping rectangle is set before the base tool starts; Stop restores it
        /// before the base tool stops.
        /// </summary>
        public override void Start()
        {
            safeController.SetClippingRectangle();
            base.Start();
        }
        public override void Stop()
        {
            safeController.RestoreClippingRectangle();

            base.Stop();
        }

        /// <summary>
        /// Returns true if a dragging operation would start if the mouse moves.
        /// </summary>
        /// <returns>true if a dragging operation could be possible if the mouse moves</returns>
        public override bool CanStart()
        {
            // No drag is possible when the view allows moving, copying and dragging out of the
            // view, all three, none of the time.
            if (!View.CanMoveObjects() && !View.CanCopyObjects() &&
                !View.AllowDragOut)
            {
                return false;
            }
            // The context-menu button never starts a drag.
            if (LastInput.IsContextButton)
            {
                return false;
            }
            // A press without movement is not a drag, so a plain click leaves the tool unused.
            if (FirstInput.ViewPoint == LastInput.ViewPoint)
            {
                return false;
            }

            // try to pick something to drag
            GoObject curObj = View.PickObject(true, false, FirstInput.DocPoint, true);
            // The object under the first press point must exist and be movable or copyable.
            if (curObj == null)
            {
                return false;
            }
            if (!(curObj.CanMove() || curObj.CanCopy()))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Create a collection that represents the dragging feedback.
        /// </summary>
        public override GoSelection CreateDragSelection()
        {
            // The result starts with an invisible rectangle the size of CurrentObject, added to
            // the view's default layer, and ends with the preview image.
            GoSelection path = new GoSelection(null);
            GoRectangle rect = new GoRectangle();
#pragma warning disable 0618
            rect.Bounds = CurrentObject.Bounds;
#pragma warning restore
            rect.Visible = false;
            View.Layers.Default.Add(rect);
            path.Add(rect);

            GoCollection dragCol = new GoCollection();

            // A fresh preview is built on every call, replacing any earlier one.
            draggingPreview = new DraggingPreview(safeController);

            // The effective selection is used when the base tool computed one; otherwise the plain
            // selection.
            GoSelection WorkSelection = (EffectiveSelection != null) ? EffectiveSelection : Selection;

            // Signals whose type is switched for the picture are recorded here and switched back
            // right after rendering.
            invalidMultistrokeList = new List<SafeMultiStroke>();
            List<Signal> noDynamicSignals = new List<Signal>();
            List<Signal> noStaticSignals = new List<Signal>();
            List<long> connectedObjectNumbers = new List<long>();
            List<SafeMultiStroke> highlightedStrokes = new List<SafeMultiStroke>();
            float maxX = 0;
            // First pass: collects the predecessor and successor numbers of every graphic node,
            // which DynamicVariablesConnectedInSelection checks against.
            foreach (GoObject _curObj in WorkSelection)
            {
                GraphicNode node = _curObj as GraphicNode;
                if (node != null)
                {
                    connectedObjectNumbers.AddRange(node.GetAllPredeccessors());
                    connectedObjectNumbers.AddRange(node.GetAllSuccessors());
                }
            }

            foreach (GoObject curObj in WorkSelection)
            {
                SafeMultiStroke connectStroke = curObj as SafeMultiStroke;
                // Invalid multistrokes are recorded and skipped, so they get no preview, signal
                // entry or highlight handling.
                if (connectStroke != null && !EditorUtils.CheckStrokeValidInCollection(WorkSelection, connectStroke))
                {
                    invalidMultistrokeList.Add(connectStroke);
                    continue;
                }
                // When copying or building a template picture, signal-description comments are
                // left out of the preview.
                if (dragCopy || createPreviewForTemplatesBitmap)
                {
                    Comment commentObj = curObj as Comment;
                    if (commentObj != null && commentObj.CommentData.IsSignalDescription)
                    {
                        continue;
                    }
                }
                // The preview draws each object's dragging object rather than the object itself.
                dragCol.Add(curObj.DraggingObject);
                Signal signal = curObj as Signal;
                if (signal != null)
                {
                    // For a copy of a signal with a local variable number that is not Pulse and
                    // has no connection inside the selection, the preview shows a changed type:
                    // Static becomes Dynamic, and Dynamic becomes Pulse only if no Static signal
                    // in the default layer shares its local variable number.
                    if (dragCopy
                        && signal.SignalData.LocalVariableNumber > 0
                        && signal.SignalType != SignalType.Pulse
                        && !DynamicVariablesConnectedInSelection(signal, WorkSelection, connectedObjectNumbers))
                    {
                        if (signal.SignalData.SignalType == SignalType.Dynamic)
                        {
                            // sourceFound stays true only when no Static signal with the same
                            // local variable number exists in the default layer.
                            bool sourceFound = true;
                            foreach (GoObject tmp in safeController.DefaultLayer)
                            {
                                Signal sourceInLayer = tmp as Signal;
                                if (sourceInLayer != null && sourceInLayer.LocalVariableNumber == signal.LocalVariableNumber && sourceInLayer.SignalType == SignalType.Static)
                                {
                                    sourceFound = false;
                                    break;
                                }
                            }
                            if (sourceFound)
                            {
                                noDynamicSignals.Add(signal);
                                signal.SignalData.SignalType = SignalType.Pulse;
                                signal.DirectionChanged();
                            }
                        }
                        else if (signal.SignalData.SignalType == SignalType.Static)
                        {
                            noStaticSignals.Add(signal);
                            signal.SignalData.SignalType = SignalType.Dynamic;
                            signal.DirectionChanged();
                        }
                    }

                    // Bounds and signal are added at the same index; these pairs drive the
                    // auto-connection loop in DoDraggingContinue.
                    draggingPreview.OriginalSignalsBounds.Add(signal.Bounds);
                    draggingPreview.OriginalSignals.Add(signal);
                }
                // A dual signal contributes two entries, channel one and then channel two.
                DualSignal dualSignal = curObj as DualSignal;
                if (dualSignal != null)
                {
#pragma warning disable 0618
                    draggingPreview.OriginalSignalsBounds.Add(dualSignal.ChannelOne.Bounds);
#pragma warning restore
                    draggingPreview.OriginalSignals.Add(dualSignal.ChannelOne);
#pragma warning disable 0618
                    draggingPreview.OriginalSignalsBounds.Add(dualSignal.ChannelTwo.Bounds);
#pragma warning restore
                    draggingPreview.OriginalSignals.Add(dualSignal.ChannelTwo);
                }

                SafeNetwork safeNetwork = curObj as SafeNetwork;
                // A dragged network either switches the tool to network-move mode with vertical
                // limits, or, for a template picture, adds all its nodes and strokes and tracks
                // their rightmost edge.
                if (safeNetwork != null)
                {
                    if (!createPreviewForTemplatesBitmap)
                    {
                        draggingAction = DraggingAction.MoveSafeNetwork;
                        draggingPreview.DraggingLimitTop = GetDraggingLimitTop(safeNetwork);
                        // Bottom limit: network top plus the document's height in line-grid rows
                        // times the row height, minus the networks' lower limit; with top 200, 50
                        // rows of 20 and a lower limit of 900 this gives 300.
                        draggingPreview.DraggingLimitBottom = safeNetwork.Top
                            + safeController.MaxDocumentSize_LineGrid.Height * safeController.LineGridHeight
                            - safeController.ActualSafeNetworkManager.GetSafeNetworksLowerLimit();
                    }
                    else
                    {
                        List<GraphicNode> nodeList;
                        List<MultiStroke> strokeList;
                        safeController.SafeNetworkManager.GetNodeAndStrokeObjects(safeNetwork.ObjectNumber, out nodeList, out strokeList);

                        foreach (GraphicNode node in nodeList)
                        {
                            dragCol.Add(node);
                            if (node.Bounds.Right > maxX)
                            {
                                maxX = node.Bounds.Right;
                            }
                        }
                        foreach (MultiStroke node in strokeList)
                        {
                            dragCol.Add(node);
                            if (node.Bounds.Right > maxX)
                            {
                                maxX = node.Bounds.Right;
                            }
                        }
                    }
                }

                // Highlighted strokes are drawn without highlight; the highlight comes back only
                // in template mode.
                if (connectStroke != null && connectStroke.Hightlighted)
                {
                    connectStroke.Hightlighted = false;
                    highlightedStrokes.Add(connectStroke);
                }
            }
            // When nothing can be drawn the drag effect becomes None and the result holds only the
            // hidden rectangle.
            if (dragCol.Count == 0)
            {
                LastInput.DragEventArgs.Effect = DragDropEffects.None;
                return path;
            }

            // One mark slot and one false flag are created per signal entry.
            if (draggingPreview.SignalsCount > 0)
            {
                markedSafeConnectionPoints = new SafeConnectionPoint[draggingPreview.SignalsCount];

                draggingPreview.OriginalSignalsMarked =
                    new List<bool>(draggingPreview.SignalsCount);
                for (int i = 0; i < draggingPreview.SignalsCount; i++)
                {
                    draggingPreview.OriginalSignalsMarked.Add(false);
                }
            }

            // Precondition: in network-move mode the first preview object must be a SafeNetwork;
            // all objects at or below its bottom are added so that the picture shows them moving
            // with it.
            if (draggingAction == DraggingAction.MoveSafeNetwork)
            {                
                SafeNetwork sn = dragCol.First as SafeNetwork;   
                ArrayList allObjsWithHigherYPos = GetObjects(sn.Bottom, true);
                for (int i = 0; i < allObjsWithHigherYPos.Count; i++)
                {
                    dragCol.Add(allObjsWithHigherYPos[i] as GoObject);
                }
            }
            else
            {
                // For other drags, the network under the press point and any outside links are
                // recorded; DoDragging uses both to refuse drops into a different network.
                draggingPreview.DraggingStartNetworkNumber = safeController.ActualSafeNetworkManager.GetNetworkObjectNumberFromVertPos(FirstInput.DocPoint.Y);
                draggingPreview.ContainsExternConnection = ContainsExternConnections(dragCol);
            }

            // Only the vertical distance between the first and last input is kept for computing
            // the visible bounds.
            PointF downPos = EditorUtils.CalculateOffset(FirstInput.DocPoint, LastInput.DocPoint);
            downPos.X = 0;
            RectangleF bounds = RectangleF.Empty;
            // Template pictures use the full bounds of the collection; normal drags use only the
            // part visible in the view.
            if (createPreviewForTemplatesBitmap)
            {
                bounds = EditorUtils.GetBounds(dragCol);                
            }
            else
            {
                bounds = EditorUtils.ComputeBoundsOfVisibleObjects(dragCol, View, downPos);
            }
            // maxX is set only for a network in template mode; the width becomes maxX plus a
            // tenth, so 500 gives 550.
            if (maxX > 0)
            {
                bounds.Width = maxX + maxX / 10;
            }
            // The bitmap is rendered while signals still carry their temporary types; the loops
            // below restore the real types.
            Bitmap bm = View.GetBitmapFromCollection(dragCol, bounds, false);
            foreach (Signal sig in noDynamicSignals)
            {
                sig.SignalData.SignalType = SignalType.Dynamic;
                sig.DirectionChanged();
            }
            foreach (Signal sig in noStaticSignals)
            {
                sig.SignalData.SignalType = SignalType.Static;
                sig.DirectionChanged();
            }

            // ImageOffset is the distance from the bitmap's origin to the collection's top-left
            // corner; MoveSelection adds it to the network limits.
            draggingPreview.ImageOffset = EditorUtils.CalculateOffset(bounds.Location, EditorUtils.GetTopLeftPosition(dragCol));
            draggingPreview.OriginalBounds = EditorUtils.GetBounds(dragCol);
            draggingPreview.Position = new PointF(bounds.X, bounds.Y);
            draggingPreview.Image = bm;

            // Only a normal drag puts the preview into the view; template mode gives the strokes
            // their highlight back instead.
            if (!createPreviewForTemplatesBitmap)
            {
                View.Layers.Default.Add(draggingPreview);
            }
            else
            {
                foreach (SafeMultiStroke strokeHighlighted in highlightedStrokes)
                {
                    if (strokeHighlighted != null)
                    {
                        strokeHighlighted.Hightlighted = true;
                    }
                }
            }
            path.Add(draggingPreview);
            // Template mode is cleared so that the next drag builds a normal preview.
            createPreviewForTemplatesBitmap = false;
            return path;
        }

        /// <summary>
        /// Return whether a dynamic variable in the souce selection contains a connection to a signal 
        /// in the dragging selection.
        /// </summary>        
        private static bool DynamicVariablesConnectedInSelection(Signal dynamicSignal, GoSelection dragSelection, List<Int64> connectableObjectsInSelection)
        {
            // Returns true when a stroke in the selection joins the signal to a neighbour whose
            // number is among the selection's connected numbers.
            bool result = false;
            int i = 0;
            // A Static signal is checked through its predecessors, with strokes running from the
            // predecessor into the signal; any other type goes through its successors, with
            // strokes running from the signal out to the successor.
            if (dynamicSignal.SignalType == SignalType.Static)
            {
                for (i = 0; i < dynamicSignal.SignalData.PredecessorList.Count && !result; i++)
                {
                    if (connectableObjectsInSelection.Contains(dynamicSignal.SignalData.PredecessorList[i]))
                    {
                        foreach (GoObject obj in dragSelection)
                        {
                            SafeMultiStroke stroke = obj as SafeMultiStroke;
                            if (stroke != null && stroke.IsConnectedToSourceObject(dynamicSignal.SignalData.PredecessorList[i]) && stroke.IsConnectedToDestinationObject(dynamicSignal.ObjectNumber))
                            {
                                result = true;
                            }
                        }
                    }
                }
            }
            else if (!result)
            {
                // The outer loop stops once a match is found; the inner scan over strokes goes
                // through all of them.
                for (i = 0; i < dynamicSignal.SignalData.SuccessorList.Count && !result; i++)
                {
                    if (connectableObjectsInSelection.Contains(dynamicSignal.SignalData.SuccessorList[i]))
                    {
                        foreach (GoObject obj in dragSelection)
                        {
                            SafeMultiStroke stroke = obj as SafeMultiStroke;
                            if (stroke != null && stroke.IsConnectedToSourceObject(dynamicSignal.ObjectNumber) && stroke.IsConnectedToDestinationObject(dynamicSignal.SignalData.SuccessorList[i]))
                            {
                                result = true;
                            }
                        }
                    }
                }
            }
            // false when the signal has no neighbour joined to it by a stroke in the selection.
            return result;
        }

        /// <summary>
        /// This is called by GoView during a drag and drop operation when the mouse moves or ends.
        /// Depending on the value of <paramref name="evttype"/>, it continues the dragging operation
        /// by calling <see cref="DoDraggingContinue"/> or finishes it by calling <see cref="DoDraggingFinish"/>.
        /// </summary>
        /// <param name="evttype">use <see cref="GoInputState.Finish"/> to finish the dragging operation;
        /// any other value continues it</param>
        public override void DoDragging(GoInputState evttype)
        {
            // Without a current object there is nothing to drag.
            if (CurrentObject == null)
            {
                return;
            }

            // For non-network drags with a preview, the drop is refused where the network manager
            // forbids the preview's original bounds, and the view auto-scrolls.
            if (draggingAction != DraggingAction.MoveSafeNetwork && draggingPreview != null)
            {
                // IsDropAllowed is checked against OriginalBounds, the bounds of the collection
                // when the preview was built.
                if (!safeController.ActualSafeNetworkManager.IsDropAllowed(draggingPreview.OriginalBounds))
                {
                    LastInput.DragEventArgs.Effect = DragDropEffects.None;
                    View.DoAutoScroll(LastInput.ViewPoint);
                   
                }
                else if (draggingPreview.ContainsExternConnection && LastInput.DragEventArgs.Effect != DragDropEffects.Copy)
                {
                    // A non-copy drag with outside links may only be dropped within the network
                    // where it started.
                    Int64 dragNetworkNumber = safeController.ActualSafeNetworkManager.GetNetworkObjectNumberFromVertPos(LastInput.DocPoint.Y);
                    if (dragNetworkNumber != draggingPreview.DraggingStartNetworkNumber)
                    {
                        LastInput.DragEventArgs.Effect = DragDropEffects.None;
                    }
                }
            }
            // The offset is the mouse distance from the object minus MoveOffset; with the mouse at
            // (130,90), the object at (100,60) and MoveOffset (10,10), the offset is (20,20).
            SizeF actualPositionOffset =
                SubtractPoints(LastInput.DocPoint, CurrentObject.Position);
            SizeF diff = new SizeF(
                actualPositionOffset.Width - MoveOffset.Width,
                actualPositionOffset.Height - MoveOffset.Height);

            // Whether the drag copies is decided again on each event, and that value goes to both
            // continue and finish.
            bool copying = MustBeCopying();

            GoViewSnapStyle dragSnap = View.GridSnapDrag;

            // When copying, the effective selection is built without the flag passed in for moves;
            // once built, it is kept for the rest of the drag.
            if (myEffectiveSelection == null)
            {
                myEffectiveSelection = ComputeEffectiveSelection(Selection, !copying);
            }

            // Any state other than Finish counts as a move during the drag.
            if (evttype != GoInputState.Finish)
            {
                DoDraggingContinue(dragSnap, copying, diff);
            }
            else
            {
                DoDraggingFinish(dragSnap, copying, diff);
            }
        }
        /// <summary>
        /// Cancels the dragging operation and stops the tool.
        /// </summary>
        public override void DoCancelMouse()
        {
            // Transaction for making operation undoable must have no data
            TransactionResult = null; 
            // Network-move mode is cleared here because CreateDragSelection only ever sets it, so
            // a cancelled network drag would otherwise carry the mode into the next drag.
            draggingAction = DraggingAction.Default;
            StopTool();
        }
    }
}
