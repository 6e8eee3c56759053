// Stands in for the Northwoods GoDiagram library for WinForms: the mouse and keyboard tools a view
// hands its input to, as the graphic editor (024) uses and extends them.
namespace Northwoods.Go
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    public class GoTool
    {
        private bool inTransaction;

        public GoTool(GoView view) { this.View = view; }

        public GoView View { get; private set; }
        public GoInputEventArgs LastInput { get { return this.View.LastInput; } }
        public GoInputEventArgs FirstInput { get { return this.View.FirstInput; } }
        public GoSelection Selection { get { return this.View.Selection; } }
        public GoObject CurrentObject { get; set; }
        public string TransactionResult { get; set; }
        public bool Modal { get; set; }

        public virtual bool CanStart() { return true; }
        public virtual void Start() { }
        public virtual void Stop() { }
        public virtual void DoMouseDown() { }
        public virtual void DoMouseMove() { }
        public virtual void DoMouseUp() { this.StopTool(); }
        public virtual void DoMouseWheel() { }
        public virtual void DoCancelMouse() { this.StopTool(); }

        public virtual void DoKeyDown()
        {
            if (this.LastInput.Key == Keys.Escape)
                this.DoCancelMouse();
        }

        public void StopTool()
        {
            if (this.View.Tool == this)
                this.View.Tool = null;
        }

        internal void StartTransaction()
        {
            this.TransactionResult = null;
            this.inTransaction = this.View.StartTransaction();
        }

        // Finishes the tool's transaction under TransactionResult, or rolls it back when none was set.
        internal void StopTransaction()
        {
            if (!this.inTransaction)
                return;
            this.inTransaction = false;
            if (this.TransactionResult != null)
                this.View.FinishTransaction(this.TransactionResult);
            else
                this.View.AbortTransaction();
        }

        public static SizeF SubtractPoints(PointF a, PointF b) { return new SizeF(a.X - b.X, a.Y - b.Y); }
        public static PointF SubtractPoints(PointF a, SizeF b) { return new PointF(a.X - b.Width, a.Y - b.Height); }

        public virtual void DoSelect(GoInputEventArgs evt)
        {
            this.CurrentObject = this.View.PickObject(true, false, evt.DocPoint, true);
            if (this.CurrentObject == null)
            {
                if (!evt.Control && !evt.Shift)
                    this.Selection.Clear();
            }
            else if (evt.Control)
                this.Selection.Toggle(this.CurrentObject);
            else if (evt.Shift)
                this.Selection.Add(this.CurrentObject);
            else
                this.Selection.Select(this.CurrentObject);
        }

        // Offers the click to the object under the point and then to its parents.
        public virtual void DoClick(GoInputEventArgs evt)
        {
            for (GoObject o = this.View.PickObject(true, false, evt.DocPoint, false); o != null; o = o.Parent)
                if (evt.DoubleClick ? o.OnDoubleClick(evt, this.View) : o.OnSingleClick(evt, this.View))
                    return;
        }
    }

    public class GoToolSelecting : GoTool
    {
        public GoToolSelecting(GoView view) : base(view) { }

        public override bool CanStart() { return !this.LastInput.IsContextButton && this.View.CanSelectObjects(); }

        public override void DoMouseUp()
        {
            this.DoSelect(this.LastInput);
            this.DoClick(this.LastInput);
            this.StopTool();
        }
    }

    // A right click: selects the object under the mouse and offers it the context click.
    public class GoToolContext : GoTool
    {
        public GoToolContext(GoView view) : base(view) { this.SingleSelection = true; }

        public bool SingleSelection { get; set; }

        public override bool CanStart() { return this.LastInput.IsContextButton; }

        public override void DoMouseUp()
        {
            GoInputEventArgs evt = this.LastInput;
            GoObject sel = this.View.PickObject(true, false, evt.DocPoint, true);
            if (sel == null)
                this.Selection.Clear();
            else if (this.SingleSelection || !this.Selection.Contains(sel))
                this.Selection.Select(sel);
            GoObject obj = this.View.PickObject(true, false, evt.DocPoint, false);
            GoObject p = obj;
            while (p != null && !p.OnContextClick(evt, this.View))
                p = p.Parent;
            if (obj != null)
                this.View.RaiseObjectContextClicked(sel ?? obj);
            else
                this.View.DoBackgroundContextClicked(evt);
            this.StopTool();
        }
    }

    // A press on a button whose action is enabled activates it until the mouse is released.
    public class GoToolAction : GoTool
    {
        private GoButton button;

        public GoToolAction(GoView view) : base(view) { }

        public override bool CanStart()
        {
            if (this.LastInput.Buttons != MouseButtons.Left)
                return false;
            GoObject o = this.View.PickObject(true, false, this.LastInput.DocPoint, false);
            while (o != null && !(o is GoButton))
                o = o.Parent;
            this.button = o as GoButton;
            return this.button != null && this.button.ActionEnabled;
        }

        public override void Start() { this.button.ActionActivated = true; }

        public override void DoMouseUp() { this.StopTool(); }

        public override void Stop()
        {
            if (this.button != null)
                this.button.ActionActivated = false;
            this.button = null;
        }
    }

    // Dragging with the middle button scrolls the view.
    public class GoToolPanning : GoTool
    {
        public GoToolPanning(GoView view) : base(view) { }

        public override bool CanStart() { return this.LastInput.Buttons == MouseButtons.Middle; }

        public override void DoMouseMove()
        {
            PointF p = this.View.DocPosition;
            this.View.DocPosition = new PointF(p.X + this.FirstInput.DocPoint.X - this.LastInput.DocPoint.X, p.Y + this.FirstInput.DocPoint.Y - this.LastInput.DocPoint.Y);
        }
    }

    // The editor shows no resize handles and no links of this kind: these tools never start.
    public class GoToolResizing : GoTool
    {
        public GoToolResizing(GoView view) : base(view) { }
        /// <summary>
        /// CanStart returns false here whatever the input. In GoDiagram, the resizing tool starts
        /// on a press over a selected object's resize handle.
        /// </summary>
        public override bool CanStart() { return false; }
    }

    public class GoToolRelinking : GoTool
    {
        public GoToolRelinking(GoView view) : base(view) { }
        /// <summary>
        /// CanStart returns false here for every press. In GoDiagram, the relinking tool starts on
        /// a press over the end handle of a selected link, so that end can be reconnected.
        /// </summary>
        public override bool CanStart() { return false; }
    }

    public class GoToolLinkingNew : GoTool
    {
        public GoToolLinkingNew(GoView view) : base(view) { }
        /// <summary>
        /// CanStart returns false here for every press. In GoDiagram, the new-linking tool starts
        /// when a drag begins at a port that can be a link's source or destination.
        /// </summary>
        public override bool CanStart() { return false; }
    }

    // Dragging from the background selects the objects inside the spanned rectangle.
    public class GoToolRubberBanding : GoTool
    {
        public GoToolRubberBanding(GoView view) : base(view) { }

        public override bool CanStart()
        {
            return !this.LastInput.IsContextButton && this.View.CanSelectObjects()
                && this.View.PickObject(true, false, this.FirstInput.DocPoint, true) == null;
        }

        public override void DoMouseMove() { this.View.DoAutoScroll(this.LastInput.ViewPoint); }

        public override void DoMouseUp()
        {
            PointF a = this.FirstInput.DocPoint, b = this.LastInput.DocPoint;
            if (!this.FirstInput.Shift)
                this.Selection.Clear();
            this.View.SelectInRectangle(RectangleF.FromLTRB(System.Math.Min(a.X, b.X), System.Math.Min(a.Y, b.Y), System.Math.Max(a.X, b.X), System.Math.Max(a.Y, b.Y)));
            this.StopTool();
        }

        public override void Stop() { this.View.StopAutoScroll(); }
    }

    // Moves the selection with the mouse, or copies it while Ctrl is held.
    public class GoToolDragging : GoTool
    {
        public GoToolDragging(GoView view) : base(view) { }

        public GoSelection DragSelection { get; set; }
        public GoObject DragSelectionOriginalObject { get; set; }
        public GoSelection EffectiveSelection { get; set; }
        public SizeF MoveOffset { get; set; }
        public bool CopiesEffectiveSelection { get; set; }

        public override bool CanStart()
        {
            if ((!this.View.CanMoveObjects() && !this.View.CanCopyObjects()) || this.LastInput.IsContextButton)
                return false;
            GoObject o = this.View.PickObject(true, false, this.FirstInput.DocPoint, true);
            return o != null && (o.CanMove() || o.CanCopy());
        }

        public override void Start()
        {
            this.CurrentObject = this.View.PickObject(true, false, this.FirstInput.DocPoint, true);
            if (this.CurrentObject == null)
                return;
            if (!this.Selection.Contains(this.CurrentObject))
            {
                if (this.FirstInput.Shift || this.FirstInput.Control)
                    this.Selection.Add(this.CurrentObject);
                else
                    this.Selection.Select(this.CurrentObject);
            }
            this.MoveOffset = SubtractPoints(this.FirstInput.DocPoint, this.CurrentObject.Position);
            this.StartTransaction();
        }

        public override void DoMouseMove() { this.DoDragging(GoInputState.Continue); }

        public override void DoMouseUp()
        {
            DragEventArgs d = this.LastInput.DragEventArgs;
            if (this.CurrentObject == null || (d != null && d.Effect == DragDropEffects.None))
            {
                this.DoCancelMouse();
                return;
            }
            bool copying = this.MustBeCopying();
            this.DoDragging(GoInputState.Finish);
            this.TransactionResult = copying ? "Drag Copy" : "Drag Move";
            if (copying)
                this.View.RaiseSelectionCopied();
            else
                this.View.RaiseSelectionMoved();
            this.StopTool();
        }

        public override void DoCancelMouse()
        {
            this.TransactionResult = null;
            this.StopTool();
        }

        public override void Stop()
        {
            this.View.StopAutoScroll();
            this.ClearDragSelection();
            this.StopTransaction();
            this.CurrentObject = null;
            this.EffectiveSelection = null;
        }

        public bool MustBeCopying() { return this.LastInput.Control && this.View.CanCopyObjects(); }

        public GoSelection ComputeEffectiveSelection(IGoCollection coll, bool move)
        {
            GoSelection s = new GoSelection(null);
            List<GoObject> all = new List<GoObject>(coll);
            foreach (GoObject o in all)
            {
                bool inParent = false;
                for (GoObject p = o.Parent; p != null && !inParent; p = p.Parent)
                    inParent = all.Contains(p);
                if (!inParent && (move ? o.CanMove() : o.CanCopy()))
                    s.Add(o.DraggingObject);
            }
            this.EffectiveSelection = s;
            return s;
        }

        // A stand-in outline of the dragged objects, moved instead of them while copying.
        public virtual GoSelection CreateDragSelection()
        {
            GoSelection s = new GoSelection(null);
            GoRectangle r = new GoRectangle();
            r.Bounds = this.CurrentObject.Bounds;
            r.Pen = new Pen(Color.Gray) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot };
            r.Selectable = false;
            this.View.Layers.Default.Add(r);
            s.Add(r);
            return s;
        }

        public virtual void MakeDragSelection()
        {
            if (this.DragSelection != null)
                return;
            this.DragSelectionOriginalObject = this.CurrentObject;
            this.DragSelection = this.CreateDragSelection();
            if (this.DragSelection == null || this.DragSelection.IsEmpty)
            {
                this.DragSelection = null;
                this.DragSelectionOriginalObject = null;
                return;
            }
            this.CurrentObject = this.DragSelection.Primary;
        }

        public void ClearDragSelection()
        {
            if (this.DragSelection == null)
                return;
            foreach (GoObject o in this.DragSelection.CopyArray())
                o.Remove();
            if (this.DragSelectionOriginalObject != null)
                this.CurrentObject = this.DragSelectionOriginalObject;
            this.DragSelection = null;
            this.DragSelectionOriginalObject = null;
        }

        private void MoveCollection(IGoCollection coll, SizeF offset)
        {
            bool snap = this.View.GridSnapDrag != GoViewSnapStyle.None;
            foreach (GoObject o in new List<GoObject>(coll))
            {
                PointF loc = o.Location, to = new PointF(loc.X + offset.Width, loc.Y + offset.Height);
                o.DoMove(this.View, loc, snap ? this.View.FindNearestGridPoint(to) : to);
            }
        }

        public virtual void DoDragging(GoInputState evttype)
        {
            if (this.CurrentObject == null)
                return;
            bool copying = this.MustBeCopying();
            SizeF off = SubtractPoints(this.LastInput.DocPoint, this.CurrentObject.Position);
            off = new SizeF(off.Width - this.MoveOffset.Width, off.Height - this.MoveOffset.Height);
            if (this.EffectiveSelection == null)
                this.ComputeEffectiveSelection(this.Selection, !copying);
            if (evttype != GoInputState.Finish && (copying || !this.View.DragsRealtime))
            {
                this.MakeDragSelection();
                if (this.DragSelection != null)
                    foreach (GoObject o in this.DragSelection.CopyArray())
                        o.Position = new PointF(o.Left + off.Width, o.Top + off.Height);
                return;
            }
            if (this.DragSelection != null)
            {
                this.ClearDragSelection();
                off = SubtractPoints(SubtractPoints(this.LastInput.DocPoint, this.MoveOffset), this.CurrentObject.Position);
            }
            if (copying)
            {
                GoCopyDictionary env = this.View.Document.CopyFromCollection(this.EffectiveSelection, true, true, off, null);
                this.Selection.Clear();
                foreach (System.Collections.DictionaryEntry e in env)
                {
                    GoObject o = e.Value as GoObject;
                    if (o != null && o.IsTopLevel && o.Document == this.View.Document)
                        this.Selection.Add(o);
                }
            }
            else
                this.MoveCollection(this.EffectiveSelection, off);
        }
    }
}

namespace Northwoods.Go.Tool
{
    using System.Drawing;
    using System.Windows.Forms;

    // The view's tool while no other runs: it starts the first mouse tool that can start.
    internal class GoToolManager : GoTool
    {
        public GoToolManager(GoView view) : base(view) { }

        private bool StartFirst(System.Collections.IList tools)
        {
            foreach (GoTool t in tools)
            {
                if (t.CanStart())
                {
                    this.View.Tool = t;
                    return true;
                }
            }
            return false;
        }

        public override void DoMouseDown()
        {
            if (this.StartFirst(this.View.MouseDownTools))
                this.View.Tool.DoMouseDown();
        }

        public override void DoMouseMove()
        {
            if (this.LastInput.Buttons == MouseButtons.None)
            {
                this.View.DoHover();
                return;
            }
            Size drag = SystemInformation.DragSize;
            Point a = this.FirstInput.ViewPoint, b = this.LastInput.ViewPoint;
            if (System.Math.Abs(a.X - b.X) < drag.Width / 2 && System.Math.Abs(a.Y - b.Y) < drag.Height / 2)
                return;
            if (this.StartFirst(this.View.MouseMoveTools))
                this.View.Tool.DoMouseMove();
        }

        public override void DoMouseUp()
        {
            if (this.StartFirst(this.View.MouseUpTools))
                this.View.Tool.DoMouseUp();
        }

        public override void DoMouseWheel() { this.View.DoWheel(this.LastInput); }

        public override void DoKeyDown()
        {
            GoInputEventArgs e = this.LastInput;
            if (e.Key == Keys.Delete)
                this.View.EditDelete();
            else if (e.Control && e.Key == Keys.A)
                this.View.SelectAll();
            else if (e.Control && e.Key == Keys.C)
                this.View.EditCopy();
            else if (e.Control && e.Key == Keys.X)
                this.View.EditCut();
            else if (e.Control && e.Key == Keys.V)
                this.View.EditPaste();
            else if (e.Control && e.Key == Keys.Z)
                this.View.Undo();
            else if (e.Control && e.Key == Keys.Y)
                this.View.Redo();
        }
    }
}
