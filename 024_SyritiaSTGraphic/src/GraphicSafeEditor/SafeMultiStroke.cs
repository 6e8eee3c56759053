/*
 * Implements a multi-stroke connection line whose child Stroke segments can be selected one by
 * one. Selecting or highlighting also requires the network manager to allow selection within the
 * current bounds. MarkStrokesForSelection chooses a connected run of strokes under a click, sets
 * or toggles their Selected flags and then adds the whole object to the GoSelection or removes it.
 * The partialStrokesMarked flag tells OnGotSelection to keep that partial choice instead of
 * selecting every stroke. The per-stroke flags then drive highlighting, clipboard export and the
 * deletability check for in objects, while the delete marking recolors strokes red and resets them
 * to strokePen.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Syritia.GraphicData;
using Syritia.ST.Graphic.GraphicEditorBase;


using Northwoods.Go;
using System.Collections.Generic;

namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    [Serializable()]
    internal class SafeMultiStroke : MultiStroke
    {
        /// <summary>
        /// Set whenever MarkStrokesForSelection has already chosen the strokes, so that the
        /// following OnGotSelection keeps them; OnGotSelection clears it again.
        /// </summary>
        Boolean partialStrokesMarked;
        /// <summary>
        /// Records whether the object was selected at the last non-double click, so that a Ctrl
        /// double-click can deselect all strokes instead of selecting them.
        /// </summary>
        Boolean alreadySelectedBeforeSingleClick;

        internal SafeMultiStroke()
            : base()
        {
        }

        internal SafeMultiStroke(Controller controller)
        {

            EditorController = controller;
        }


        internal override Boolean Highlightable
        {
            set
            {
                base.Highlightable = value;
            }
            get
            {
                // True only when the base flag is set and the network manager allows selection for
                // the current bounds.
                return (base.Highlightable && SafeController.ActualSafeNetworkManager.IsSelectAllowed(Bounds));
            }
        }

        internal SafeEditorController SafeController
        {
            get { return EditorController as SafeEditorController; }
        }

        public override Boolean Selectable
        {
            set
            {
                base.Selectable = value;
            }
            get
            {
                return (base.Selectable && SafeController.ActualSafeNetworkManager.IsSelectAllowed(Bounds));
            }
        }

        public override GoObject Pick(PointF p, Boolean selectableOnly)
        {
            // Selectable-only picks skip this object once selection is disallowed for its bounds.
            if (selectableOnly && !Selectable)
            {
                return null;
            }
            return base.Pick(p, selectableOnly);
        }


        /// <summary>
        /// Only inside a GraphView in Edit mode does this show a menu with a single Delete item,
        /// enabled according to CanDelete, and report the click as handled; every other case goes
        /// to the base.
        /// </summary>
        public override bool OnContextClick(GoInputEventArgs evt, GoView view)
        {
            if (view is GraphView)
            {
                 GoContextMenu gocm = new GoContextMenu(view);

                 if (SafeController.ViewMode == ViewMode.Edit)
                 {
                     MenuItem menuItem = new MenuItem(SafeController.ResourceService.GetString("Delete"));
                     menuItem.Enabled = this.CanDelete();
                     menuItem.Click += new EventHandler(Delete_Command);
                     gocm.MenuItems.Add(menuItem);

                     gocm.Show(view, evt.ViewPoint);
                     return true;
                 }
            }

            return base.OnContextClick(evt, view);
        }

        public override void AddSelectionHandles(GoSelection sel, GoObject selectedObj)
        {
            // The selection is cast to GraphicSafeSelection for its color. A cloned pen carries
            // the new color and replaces HighlightPen instead of changing the existing pen, and no
            // handle objects are added.
            Color highlightColor = ((GraphicSafeSelection)sel).GetSelectionColor(this);

            Pen newPen = (Pen)HighlightPen.Clone();
            newPen.Color = highlightColor;

            HighlightPen = newPen;
            InvalidateViews();
        }

        internal override void MarkStrokesForSelection(GoSelection selection, GoInputEventArgs evt)
        {
            Boolean changed = false;
            // The click is snapped to the nearest line-grid point before strokes are tested
            // against it.
            PointF clickPoint = SafeController.FindNearestLineGridKoordinatesPointF(evt.DocPoint);
            Boolean anywhereAnyStrokeSelected = false;
            Boolean parentSelected = selection.Contains(this);
            List<Stroke> strokesMarked = new List<Stroke>();

            // A plain single click first drops the whole object from the selection, so the stroke
            // choice below starts fresh.
            if (!evt.Shift && !evt.Control && !evt.DoubleClick)
            {
                if (parentSelected)
                {
                    selection.Remove(this);
                    parentSelected = false;
                }
            }

            if (!evt.DoubleClick)
            {
                alreadySelectedBeforeSingleClick = parentSelected;
            }

            // On a double-click every stroke is selected, unless Ctrl is held and the object was
            // already selected before the single click, in which case all are deselected. On a
            // single click without modifiers each stroke is cleared, and the strokes under the
            // click are collected.
            foreach (GoObject g in this)
            {
                Stroke stroke = g as Stroke;
                if (stroke != null)
                {
                    if (evt.DoubleClick)
                    {
                        if (!evt.Control || !alreadySelectedBeforeSingleClick)
                        {
                            stroke.Selected = true;
                            anywhereAnyStrokeSelected = true;
                        }
                        else
                        {
                            stroke.Selected = false;
                        }
                        changed = true;
                    }
                    else
                    {
                        if (!evt.Shift && !evt.Control)
                        {
                            stroke.Selected = false;
                        }
                        if (stroke.ContainsClickPoint(clickPoint))
                        {
                            strokesMarked.Add(stroke);
                        }
                    }
                }
            }

            if (!evt.DoubleClick)
            {
                Stroke strokeOnEndOfLine = null;
                // A plain click that hits no stroke clears the entire selection, not only this
                // object.
                if (strokesMarked.Count == 0)
                {
                    if (!evt.Shift && !evt.Control)
                    {
                        selection.Clear();
                    }
                }
                else if (strokesMarked.Count == 1)
                {
                    strokeOnEndOfLine = strokesMarked[0];
                }
                else
                {
                    // finde Ende der Linie
                    bool found = true;
                    // Walks backwards along the hit strokes: the current stroke is removed and a
                    // remaining one whose EndPoint equals its StartPoint becomes current. With
                    // hits A (0,0 to 10,0) and B (10,0 to 20,0), starting at B finds A, then
                    // nothing, so A is the result.
                    strokeOnEndOfLine = strokesMarked[0];
                    while (found)
                    {
                        strokesMarked.Remove(strokeOnEndOfLine);
                        found = false;
                        for (int index = 0; (!found && index < strokesMarked.Count); index++)
                        {
                            if (strokesMarked[index].EndPoint == strokeOnEndOfLine.StartPoint)
                            {
                                strokeOnEndOfLine = strokesMarked[index];
                                found = true;
                            }
                        }
                    }
                }

                if (strokeOnEndOfLine != null)
                {
                    // The list is rebuilt from that one stroke plus the strokes that
                    // GetStrokeSuccessorStrokes and GetStrokePredecessorStrokes add to it.
                    strokesMarked.Clear();
                    strokesMarked.Add(strokeOnEndOfLine);
                    GetStrokeSuccessorStrokes(strokeOnEndOfLine, strokesMarked);
                    GetStrokePredecessorStrokes(strokeOnEndOfLine, strokesMarked);

                    Boolean takeNewStrokeSelectState = true;
                    // With Ctrl the whole run takes the inverse of the found stroke's state, so
                    // the run toggles; otherwise it becomes selected.
                    if (evt.Control)
                    {
                        takeNewStrokeSelectState = !strokeOnEndOfLine.Selected;
                    }

                    for (int index = 0; index < strokesMarked.Count; index++)
                    {
                        strokesMarked[index].Selected = takeNewStrokeSelectState;
                    }

                    if (takeNewStrokeSelectState)
                    {
                        anywhereAnyStrokeSelected = true;
                    }
                    changed = true;
                }
            }

            if (changed)
            {
                // If the object was already selected, it stays selected only if some stroke is
                // still selected, and all strokes are checked when this click selected none. It is
                // not added again.
                if (parentSelected)
                {
                    if (!anywhereAnyStrokeSelected)
                    {
                        foreach (GoObject g in this)
                        {
                            Stroke stroke = g as Stroke;
                            if (stroke != null && stroke.Selected)
                            {
                                anywhereAnyStrokeSelected = true;
                                break;
                            }
                        }
                    }
                    if (!anywhereAnyStrokeSelected)
                    {
                        selection.Remove(this);
                    }
                    else
                    {
                        partialStrokesMarked = true;
                    }
                    InvalidateViews();
                    return;
                }
                // For a newly selected object, Ctrl or Shift adds it to the existing selection,
                // while a plain click replaces the selection with it.
                partialStrokesMarked = true;
                if (evt.Control || evt.Shift)
                {
                    selection.Add(this);
                }
                else
                {
                    selection.Select(this);
                }
            }
        }

        public override void OnGotSelection(GoSelection sel)
        {
            // When the selection did not come through MarkStrokesForSelection, the flag is false
            // and every stroke becomes selected.
            if (!partialStrokesMarked)
            {
                foreach (GoObject g in this)
                {
                    Stroke subStroke = g as Stroke;
                    if (subStroke != null)
                    {
                        subStroke.Selected = true;
                    }
                }
            }
            partialStrokesMarked = false;

            highlighted = true;

            InvalidateViews();
        }

       
        /// <summary>
        /// Losing selection clears every stroke's flag, so a later partial choice starts from
        /// nothing.
        /// </summary>
        public override void OnLostSelection(GoSelection sel)
        {
            highlighted = false;
            foreach (GoObject g in this)
            {
                Stroke subStroke = g as Stroke;
                if (subStroke != null)
                {
                    subStroke.Selected = false;
                }
            }

            InvalidateViews();
        }

        protected override void PaintHighlight(Graphics g)
        {
            foreach (GoObject gObj in this)
            {
                Stroke stroke = gObj as Stroke;
                if (stroke != null)
                {
                    if (stroke.Selected)
                    {
                        // Only the segment between each selected stroke's points 0 and 1 is drawn
                        // with the highlight pen.
                        GraphicsPath gPath = new GraphicsPath();
                        gPath.AddLine(stroke.GetPoint(0), stroke.GetPoint(1));
                        g.DrawPath(highlightPen, gPath);
                    }
                }
            }
        }

        /// <summary>
        /// The out objects are copied with their directions, up to the shorter of the two lists. An
        /// in object counts when its left grid connection point equals a stroke's snapped EndPoint:
        /// a selected stroke puts it into inObjects, while an unselected one makes the result
        /// false.
        /// </summary>
        internal override Boolean GetInObjectsConnectedToMarkedStrokes(out Hashtable outObjects, out Hashtable inObjects)
        {
            Boolean inObjectsDeletable = true;

            outObjects = new Hashtable();
            inObjects = new Hashtable();


            for (int index = 0; index < IConnection.OutObjects.Count && index < IConnection.OutObjectsDir.Count; index++)
            {
                outObjects.Add(IConnection.OutObjects[index], IConnection.OutObjectsDir[index]);
            }

            for (int index = 0; index < IConnection.InObjects.Count && index < IConnection.InObjectsDir.Count; index++)
            {
                GraphicNode gNode = SafeController.GetGraphicNode(IConnection.InObjects[index]);
                if (gNode != null)
                {
                    Point inPoint = Point.Empty;
                    LinkType linkType = LinkType.In;
                    if (gNode.GetLeftGridCoordinatesConnectionPoint(out inPoint, out linkType))
                    {
                        foreach (GoObject gObj in this)
                        {
                            Stroke stroke = gObj as Stroke;
                            if (stroke != null && SafeController.FindNearestLineGridKoordinatesPoint(stroke.EndPoint) == inPoint)
                            {
                                if (stroke.Selected)
                                {
                                    inObjects.Add(IConnection.InObjects[index], IConnection.InObjectsDir[index]);
                                }
                                else
                                {
                                    inObjectsDeletable = false;
                                }
                            }
                        }
                    }
                }
            }
            return inObjectsDeletable;
        }

        internal override ClipboardData WriteClipboardData()
        {
            // For a footloose connection every out and in object is exported, whatever the stroke
            // selection.
            Boolean footloose = SafeController.MyGraphView.MyGraphicData.IsFootloose(IConnection);

            ClipboardData clipboardData = new ClipboardData();
            foreach (Int64 outObj in IConnection.OutObjects)
            {
                // An out object becomes a predecessor when the stroke starting at its
                // right-direction connection point is selected; in objects use the left direction
                // and the stroke's EndPoint.
                if (IsConnectedStrokeSelected(outObj, LinkDirection.Right()) || footloose)
                {
                    clipboardData.PredecessorList.Add(outObj);
                }
            }

            foreach (Int64 inObj in IConnection.InObjects)
            {
                if (IsConnectedStrokeSelected(inObj, LinkDirection.Left()) || footloose)
                {
                    clipboardData.SuccessorList.Add(inObj);
                }
            }

            foreach (Point linePoint in IConnection.Lines)
            {
                clipboardData.Lines.Add(linePoint);
            }

            foreach (Point junktionPoint in IConnection.JunctionPoints)
            {
                clipboardData.JunctionPoints.Add(junktionPoint);
            }
            return clipboardData;
        }

        public override string GetToolTip(GoView view)
        {
            string toolTip = ToolTipText;

            // Each out object is listed with an arrow pointing back to it, and each in object with
            // an arrow pointing to it.
            if (SafeController.ShowObjNumber)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder("Connected:");
                if (IConnection.OutObjects.Count > 0)
                {
                    foreach (long outObj in IConnection.OutObjects)
                    {
                        sb.AppendFormat("\n {0} <-- ", outObj);
                    }
                }
                if (IConnection.InObjects.Count > 0)
                {
                    foreach (long inObj in IConnection.InObjects)
                    {
                        sb.AppendFormat("\n --> {0}", inObj);
                    }
                }

                toolTip += sb.ToString();
            }

            return toolTip;
        }

        /// <summary>
        /// The object's connection point in the given direction is matched against the StartPoint
        /// of a stroke for Right or its EndPoint for Left, and the first match decides. The result
        /// is false when no point is found or no stroke matches.
        /// </summary>
        internal Boolean IsConnectedStrokeSelected(Int64 objNumber, byte dir)
        {
            Boolean oneStrokeSelected = false;
            PointF testPoint;
            LinkType linkType;

            if (EditorController.GetObjectsConnectionDocPointF(objNumber, dir, out testPoint, out linkType))
            {
                foreach (GoObject gObj in this)
                {
                    Stroke stroke = gObj as Stroke;
                    if (stroke != null)
                    {
                        if (stroke.StartPoint == testPoint && dir == LinkDirection.Right())
                        {
                            oneStrokeSelected = stroke.Selected;
                            break;
                        }
                        if (stroke.EndPoint == testPoint && dir == LinkDirection.Left())
                        {
                            oneStrokeSelected = stroke.Selected;
                            break;
                        }
                    }
                }
            }
            return oneStrokeSelected;
        }

        /// <summary>
        /// A stroke is painted red when its successor list is non-null and every entry is in
        /// connectionRemoveList; an empty list therefore turns it red, while a null list never
        /// does.
        /// </summary>
        internal void MarkStrokesForDeleteAtObjectReplace(List<long> connectionRemoveList)
        {
            foreach (object o in this)
            {
                Stroke stroke = o as Stroke;
                if (stroke != null)
                {
                    Boolean allSuccessorsRemoved = false;
                    if (stroke.SuccessorObjectsList != null)
                    {
                        allSuccessorsRemoved = true;
                        foreach (long successor in stroke.SuccessorObjectsList)
                        {
                            if (!connectionRemoveList.Contains(successor))
                            {
                                allSuccessorsRemoved = false;
                                break;
                            }
                        }
                    }
                    if (allSuccessorsRemoved)
                    {
                        stroke.Pen = new Pen(Color.Red);
                    }
                }
            }
        }

        /// <summary>
        /// Gives each stroke strokePen again, which undoes the red marking.
        /// </summary>
        internal void ResetMarkStrokesForDelete()
        {
            foreach (object o in this)
            {
                Stroke stroke = o as Stroke;
                if (stroke != null)
                {
                    stroke.Pen = strokePen;
                }
            }
        }

    }
}
