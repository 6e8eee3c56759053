// Stands in for the Northwoods GoDiagram library for WinForms: objects, groups, nodes, collections,
// change records and copying, as the graphic editor (024) uses them.
namespace Northwoods.Go
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;

    public interface IGoObject
    {
        GoObject GoObject { get; }
    }

    public interface IGoLink : IGoObject
    {
    }

    public interface IGoCollection : IEnumerable<GoObject>
    {
        int Count { get; }
        bool IsEmpty { get; }
        void Add(GoObject obj);
        bool Contains(GoObject obj);
    }

    public interface IGoHandle
    {
        GoObject GoObject { get; }
        GoObject SelectedObject { get; set; }
    }

    // Enumerates a snapshot, so callers may change the collection while they walk it.
    public class GoEnumerator : IEnumerator<GoObject>, IEnumerable<GoObject>
    {
        private readonly GoObject[] items;
        private int index = -1;

        internal GoEnumerator(IEnumerable<GoObject> source) { this.items = new List<GoObject>(source).ToArray(); }
        public GoObject Current { get { return this.items[this.index]; } }
        object IEnumerator.Current { get { return this.Current; } }
        public bool MoveNext() { return ++this.index < this.items.Length; }
        public void Reset() { this.index = -1; }
        public void Dispose() { }
        IEnumerator<GoObject> IEnumerable<GoObject>.GetEnumerator() { return this; }
        IEnumerator IEnumerable.GetEnumerator() { return this; }
    }

    public sealed class GoGroupEnumerator : GoEnumerator
    {
        internal GoGroupEnumerator(IEnumerable<GoObject> s) : base(s) { }
        public GoGroupEnumerator GetEnumerator() { return this; }
    }

    public sealed class GoLayerEnumerator : GoEnumerator
    {
        internal GoLayerEnumerator(IEnumerable<GoObject> s) : base(s) { }
        public GoLayerEnumerator GetEnumerator() { return this; }
    }

    public sealed class GoCollectionEnumerator : GoEnumerator
    {
        internal GoCollectionEnumerator(IEnumerable<GoObject> s) : base(s) { }
        public GoCollectionEnumerator GetEnumerator() { return this; }
    }

    [Serializable]
    public class GoCollection : IGoCollection
    {
        private readonly List<GoObject> items = new List<GoObject>();

        public int Count { get { return this.items.Count; } }
        public bool IsEmpty { get { return this.items.Count == 0; } }
        public GoObject First { get { return this.items.Count > 0 ? this.items[0] : null; } }
        public GoObject Last { get { return this.items.Count > 0 ? this.items[this.items.Count - 1] : null; } }

        public virtual void Add(GoObject obj)
        {
            if (obj != null && !this.items.Contains(obj))
                this.items.Add(obj);
        }

        public virtual void Remove(GoObject obj) { this.items.Remove(obj); }
        public virtual void Clear() { this.items.Clear(); }
        public bool Contains(GoObject obj) { return obj != null && this.items.Contains(obj); }
        public GoObject[] CopyArray() { return this.items.ToArray(); }
        public GoCollectionEnumerator GetEnumerator() { return new GoCollectionEnumerator(this.items); }
        IEnumerator<GoObject> IEnumerable<GoObject>.GetEnumerator() { return this.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return this.GetEnumerator(); }
    }

    // Maps each original object to its copy.
    [Serializable]
    public class GoCopyDictionary : Hashtable
    {
        public GoObject Copy(GoObject obj)
        {
            if (obj == null)
                return null;
            GoObject copy = this[obj] as GoObject;
            return copy ?? obj.CopyObject(this);
        }
    }

    public delegate void GoChangedEventHandler(object sender, GoChangedEventArgs e);

    public class GoChangedEventArgs : EventArgs
    {
        public int Hint { get; internal set; }
        public int SubHint { get; internal set; }
        public GoObject GoObject { get; internal set; }
        internal GoDocument Document { get; set; }
        internal int OldInt { get; set; }
        public object OldValue { get; internal set; }
        internal RectangleF OldRect { get; set; }
        internal int NewInt { get; set; }
        public object NewValue { get; internal set; }
        internal RectangleF NewRect { get; set; }

        public object GetValue(bool undo) { return undo ? this.OldValue : this.NewValue; }
        public int GetInt(bool undo) { return undo ? this.OldInt : this.NewInt; }
        public RectangleF GetRect(bool undo) { return undo ? this.OldRect : this.NewRect; }
    }

    [Serializable]
    public class GoObject : IGoObject
    {
        public const int Middle = 1, MiddleCenter = 1, TopLeft = 2, TopCenter = 32,
            TopRight = 4, MiddleRight = 64, BottomRight = 8, BottomCenter = 128, MiddleBottom = 128,
            BottomLeft = 16, MiddleLeft = 256;

        // Subhints of the changes an object records (with GoDocument.ChangedObject as hint).
        // ChangedLocation is recorded by the editor's nodes themselves, which handle it as 10003.
        public const int ChangedBounds = 1001, ChangedVisible = 1002, ChangedLocation = 10003,
            ChangedAddedChild = 1051, ChangedRemovedChild = 1052, ChangedText = 1501, ChangedPoints = 1601;

        public static readonly RectangleF NullRect = new RectangleF();

        private RectangleF bounds = new RectangleF(0, 0, 10, 10);
        private bool visible = true, selectable = true, movable = true;
        internal GoGroup parent;
        internal GoLayer layer;

        GoObject IGoObject.GoObject { get { return this; } }

        /// <summary>
        /// In this stub, Selectable, Movable and the flags below are plain fields whose setters
        /// record no change, so undo and redo never restore them; GoDiagram raises Changed from
        /// each of these setters.
        /// </summary>
        public virtual bool Selectable { get { return this.selectable; } set { this.selectable = value; } }
        public virtual bool Movable { get { return this.movable; } set { this.movable = value; } }
        public bool Copyable { get; set; } = true;
        public bool Deletable { get; set; } = true;
        public bool Resizable { get; set; } = true;
        public bool Reshapable { get; set; } = true;
        public bool Printable { get; set; } = true;
        public bool DragsNode { get; set; }
        public bool AutoRescales { get; set; } = true;
        /// <summary>
        /// Changed below never reads this flag, so the change is still passed to the document; in
        /// GoDiagram the undo manager leaves out changes of an object that sets it.
        /// </summary>
        public bool SkipsUndoManager { get; set; }
        public bool SuspendsUpdates { get; set; }

        public bool Visible
        {
            get { return this.visible; }
            set
            {
                if (this.visible == value)
                    return;
                this.visible = value;
                this.Changed(ChangedVisible, value ? 0 : 1, null, NullRect, value ? 1 : 0, null, NullRect);
            }
        }

        public GoGroup Parent { get { return this.parent; } }
        public GoLayer Layer { get { return this.parent != null ? this.parent.Layer : this.layer; } }
        public GoDocument Document { get { GoLayer l = this.Layer; return l != null ? l.Document : null; } }

        // Document objects belong to no single view; a control shown over a view tells which.
        public virtual GoView View { get { return null; } }

        public bool IsTopLevel { get { return this.parent == null; } }

        public GoObject TopLevelObject
        {
            get { GoObject o = this; while (o.parent != null) o = o.parent; return o; }
        }

        public virtual GoObject SelectionObject { get { return this; } }
        public virtual GoObject DraggingObject { get { return this.DragsNode && this.parent != null ? this.parent.DraggingObject : this; } }

        public virtual RectangleF Bounds
        {
            get { return this.bounds; }
            set
            {
                if (value.Width < 0) value.Width = 0;
                if (value.Height < 0) value.Height = 0;
                RectangleF old = this.bounds;
                if (old == value)
                    return;
                this.bounds = value;
                this.Changed(ChangedBounds, 0, null, old, 0, null, value);
                this.OnBoundsChanged(old);
                if (this.parent != null)
                    this.parent.OnChildBoundsChanged(this);
            }
        }

        // Sets the bounds without moving children or notifying the parent (undo, layout of a group).
        internal void SetBoundsOnly(RectangleF value)
        {
            RectangleF old = this.bounds;
            if (old == value)
                return;
            this.bounds = value;
            this.Changed(ChangedBounds, 0, null, old, 0, null, value);
        }

        protected virtual void OnBoundsChanged(RectangleF old)
        {
        }

        public PointF Position
        {
            get { return this.Bounds.Location; }
            set { RectangleF b = this.Bounds; this.Bounds = new RectangleF(value, b.Size); }
        }

        public virtual PointF Location
        {
            get { return this.Position; }
            set { this.Position = value; }
        }

        public SizeF Size
        {
            get { return this.Bounds.Size; }
            set { this.Bounds = new RectangleF(this.Bounds.Location, value); }
        }

        public float Width { get { return this.Bounds.Width; } set { RectangleF b = this.Bounds; b.Width = value; this.Bounds = b; } }
        public float Height { get { return this.Bounds.Height; } set { RectangleF b = this.Bounds; b.Height = value; this.Bounds = b; } }
        public float Left { get { return this.Bounds.X; } set { this.Position = new PointF(value, this.Top); } }
        public float Top { get { return this.Bounds.Y; } set { this.Position = new PointF(this.Left, value); } }
        public float Right { get { return this.Bounds.Right; } set { this.Left = value - this.Width; } }
        public float Bottom { get { return this.Bounds.Bottom; } set { this.Top = value - this.Height; } }

        public PointF Center
        {
            get { return this.GetSpotLocation(Middle); }
            set { this.SetSpotLocation(Middle, value); }
        }

        internal PointF GetSpotLocation(int spot)
        {
            RectangleF b = this.Bounds;
            float x = b.X + b.Width / 2, y = b.Y + b.Height / 2;
            if (spot == TopLeft || spot == BottomLeft || spot == MiddleLeft) x = b.X;
            if (spot == TopRight || spot == BottomRight || spot == MiddleRight) x = b.Right;
            if (spot == TopLeft || spot == TopRight || spot == TopCenter) y = b.Y;
            if (spot == BottomLeft || spot == BottomRight || spot == BottomCenter) y = b.Bottom;
            return new PointF(x, y);
        }

        internal void SetSpotLocation(int spot, PointF p)
        {
            PointF s = this.GetSpotLocation(spot);
            PointF pos = this.Position;
            this.Position = new PointF(pos.X + p.X - s.X, pos.Y + p.Y - s.Y);
        }

        public virtual bool CanSelect() { return this.Selectable && (this.Layer == null || this.Layer.CanSelectObjects()); }
        public virtual bool CanMove() { return this.Movable && (this.Document == null || this.Document.AllowMove); }
        public virtual bool CanCopy() { return this.Copyable && (this.Document == null || this.Document.AllowCopy); }
        public virtual bool CanDelete() { return this.Deletable && (this.Document == null || this.Document.AllowDelete); }
        public bool CanPrint() { return this.Printable && this.CanView(); }

        public bool CanView()
        {
            for (GoObject o = this; o != null; o = o.parent)
                if (!o.Visible)
                    return false;
            return this.Layer == null || this.Layer.CanViewObjects();
        }

        public virtual void Paint(Graphics g, GoView view)
        {
        }

        public virtual bool PaintGreek(Graphics g, GoView view) { return false; }

        public virtual RectangleF ExpandPaintBounds(RectangleF rect, GoView view)
        {
            return rect;
        }

        public virtual bool ContainsPoint(PointF p)
        {
            return this.Bounds.Contains(p);
        }

        public virtual GoObject Pick(PointF p, bool selectableOnly)
        {
            if (!this.CanView() || !this.ContainsPoint(p))
                return null;
            if (!selectableOnly || this.CanSelect())
                return this;
            for (GoGroup g = this.parent; g != null; g = g.parent)
                if (g.CanSelect())
                    return g;
            return null;
        }

        public virtual string GetToolTip(GoView view) { return null; }

        public virtual void DoMove(GoView view, PointF origLoc, PointF newLoc)
        {
            this.Location = newLoc;
        }

        public void Remove()
        {
            if (this.parent != null)
                this.parent.Remove(this);
            else if (this.layer != null)
                this.layer.Remove(this);
        }

        public void InvalidateViews()
        {
            GoDocument doc = this.Document;
            if (doc != null)
                doc.InvalidateViews();
        }

        // Records a change of this object: the document tells its views and its undo manager.
        public void Changed(int subhint, int oldI, object oldVal, RectangleF oldRect, int newI, object newVal, RectangleF newRect)
        {
            if (this.SuspendsUpdates)
                return;
            GoDocument doc = this.Document;
            if (doc != null)
                doc.RaiseChanged(GoDocument.ChangedObject, subhint, this, oldI, oldVal, oldRect, newI, newVal, newRect);
        }

        /// <summary>
        /// Only bounds and visibility are restored here, and any other subhint is ignored;
        /// GoDiagram's base method also restores the object's other recorded properties.
        /// </summary>
        public virtual void ChangeValue(GoChangedEventArgs e, bool undo)
        {
            switch (e.SubHint)
            {
                case ChangedBounds:
                    this.SetBoundsOnly(e.GetRect(undo));
                    if (this.parent != null)
                        this.parent.OnChildBoundsChanged(this);
                    break;
                case ChangedVisible:
                    this.Visible = e.GetInt(undo) == 1;
                    break;
            }
        }

        public virtual void CopyOldValueForUndo(GoChangedEventArgs e) { }
        public virtual void CopyNewValueForRedo(GoChangedEventArgs e) { }

        public virtual GoObject CopyObject(GoCopyDictionary env)
        {
            GoObject copy = (GoObject)this.MemberwiseClone();
            copy.parent = null;
            copy.layer = null;
            if (env != null)
                env[this] = copy;
            return copy;
        }

        // Selection: handles are shown by the selection of each view.
        public virtual void OnGotSelection(GoSelection sel)
        {
            GoObject so = this.SelectionObject;
            if (so != null)
                so.AddSelectionHandles(sel, this);
        }

        public virtual void OnLostSelection(GoSelection sel)
        {
            GoObject so = this.SelectionObject;
            if (so != null)
                so.RemoveSelectionHandles(sel);
        }

        public virtual void AddSelectionHandles(GoSelection sel, GoObject selectedObj)
        {
            sel.CreateBoundingHandle(this, selectedObj);
        }

        public virtual void RemoveSelectionHandles(GoSelection sel)
        {
            if (sel != null)
                sel.RemoveHandles(this);
        }

        public virtual IGoHandle CreateBoundingHandle()
        {
            GoHandle h = new GoHandle();
            h.Bounds = this.Bounds;
            return h;
        }

        public virtual bool OnSingleClick(GoInputEventArgs evt, GoView view) { return false; }
        public virtual bool OnDoubleClick(GoInputEventArgs evt, GoView view) { return false; }
        public virtual bool OnContextClick(GoInputEventArgs evt, GoView view) { return false; }
        public virtual bool OnMouseOver(GoInputEventArgs evt, GoView view) { return false; }
    }

    [Serializable]
    public class GoGroup : GoObject, IGoCollection
    {
        private List<GoObject> children = new List<GoObject>();
        [NonSerialized]
        private int layingOut;

        public int Count { get { return this.children.Count; } }
        public bool IsEmpty { get { return this.children.Count == 0; } }
        public GoObject this[int index] { get { return this.children[index]; } }
        public bool Contains(GoObject obj) { return obj != null && obj.parent == this; }
        public GoObject[] CopyArray() { return this.children.ToArray(); }
        public GoGroupEnumerator GetEnumerator() { return new GoGroupEnumerator(this.children); }
        IEnumerator<GoObject> IEnumerable<GoObject>.GetEnumerator() { return this.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return this.GetEnumerator(); }

        public virtual void Add(GoObject obj) { this.InsertAt(this.children.Count, obj); }

        public void InsertAfter(GoObject child, GoObject obj)
        {
            int i = child == null ? this.children.Count : this.children.IndexOf(child) + 1;
            this.InsertAt(i <= 0 ? this.children.Count : i, obj);
        }

        public void InsertBefore(GoObject child, GoObject obj)
        {
            int i = child == null ? 0 : this.children.IndexOf(child);
            this.InsertAt(i < 0 ? 0 : i, obj);
        }

        private void InsertAt(int index, GoObject obj)
        {
            if (obj == null || obj == this)
                return;
            if (obj.parent == this)
            {
                int old = this.children.IndexOf(obj);
                this.children.RemoveAt(old);
                this.children.Insert(index > old ? index - 1 : index, obj);
                return;
            }
            if (obj.parent != null || obj.layer != null)
                obj.Remove();
            this.children.Insert(Math.Min(index, this.children.Count), obj);
            obj.parent = this;
            this.Changed(ChangedAddedChild, 0, null, NullRect, this.children.IndexOf(obj), obj, NullRect);
            this.OnChildBoundsChanged(obj);
        }

        public virtual void Remove(GoObject obj)
        {
            if (obj == null || obj.parent != this)
                return;
            int i = this.children.IndexOf(obj);
            this.children.RemoveAt(i);
            obj.parent = null;
            this.Changed(ChangedRemovedChild, i, obj, NullRect, 0, null, NullRect);
            this.OnChildBoundsChanged(null);
        }

        public virtual void Clear()
        {
            foreach (GoObject o in this.CopyArray())
                this.Remove(o);
        }

        public override void Paint(Graphics g, GoView view)
        {
            foreach (GoObject o in this.CopyArray())
                if (o.Visible)
                    o.Paint(g, view);
        }

        public override RectangleF ExpandPaintBounds(RectangleF rect, GoView view)
        {
            foreach (GoObject o in this.children)
                rect = RectangleF.Union(rect, o.ExpandPaintBounds(o.Bounds, view));
            return rect;
        }

        public override bool ContainsPoint(PointF p)
        {
            foreach (GoObject o in this.children)
                if (o.CanView() && o.ContainsPoint(p))
                    return true;
            return false;
        }

        public override GoObject Pick(PointF p, bool selectableOnly)
        {
            if (!this.CanView() || !this.Bounds.Contains(p))
                return null;
            for (int i = this.children.Count - 1; i >= 0; i--)
            {
                GoObject found = this.children[i].Pick(p, selectableOnly);
                if (found != null)
                    return found;
            }
            return null;
        }

        protected virtual RectangleF ComputeBounds()
        {
            RectangleF r = RectangleF.Empty;
            bool first = true;
            foreach (GoObject o in this.children)
            {
                r = first ? o.Bounds : RectangleF.Union(r, o.Bounds);
                first = false;
            }
            return first ? this.Bounds : r;
        }

        public virtual void LayoutChildren(GoObject childchanged)
        {
        }

        internal void OnChildBoundsChanged(GoObject child)
        {
            if (this.layingOut > 0)
                return;
            this.layingOut++;
            try
            {
                this.LayoutChildren(child);
                this.SetBoundsOnly(this.ComputeBounds());
            }
            finally
            {
                this.layingOut--;
            }
            if (this.parent != null)
                this.parent.OnChildBoundsChanged(this);
        }

        protected override void OnBoundsChanged(RectangleF old)
        {
            if (this.layingOut > 0)
                return;
            this.layingOut++;
            try
            {
                if (old.Size == this.Bounds.Size)
                    this.MoveChildren(old);
                else
                    this.RescaleChildren(old);
                this.LayoutChildren(null);
            }
            finally
            {
                this.layingOut--;
            }
        }

        protected virtual void MoveChildren(RectangleF old)
        {
            float dx = this.Left - old.X, dy = this.Top - old.Y;
            foreach (GoObject o in this.CopyArray())
            {
                RectangleF r = o.Bounds;
                o.Bounds = new RectangleF(r.X + dx, r.Y + dy, r.Width, r.Height);
            }
        }

        protected virtual void RescaleChildren(RectangleF old)
        {
            RectangleF b = this.Bounds;
            float sx = old.Width > 0 ? b.Width / old.Width : 1, sy = old.Height > 0 ? b.Height / old.Height : 1;
            foreach (GoObject o in this.CopyArray())
            {
                RectangleF r = o.Bounds;
                float w = o.AutoRescales ? r.Width * sx : r.Width, h = o.AutoRescales ? r.Height * sy : r.Height;
                o.Bounds = new RectangleF(b.X + (r.X - old.X) * sx, b.Y + (r.Y - old.Y) * sy, w, h);
            }
        }

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            GoGroup copy = (GoGroup)base.CopyObject(env);
            copy.children = new List<GoObject>();
            copy.layingOut = 0;
            this.CopyChildren(copy, env);
            return copy;
        }

        protected virtual void CopyChildren(GoGroup newgroup, GoCopyDictionary env)
        {
            foreach (GoObject o in this.children)
                newgroup.Add(env.Copy(o));
        }

        public override void ChangeValue(GoChangedEventArgs e, bool undo)
        {
            if (e.SubHint == ChangedAddedChild || e.SubHint == ChangedRemovedChild)
            {
                GoObject child = (e.NewValue ?? e.OldValue) as GoObject;
                if ((e.SubHint == ChangedAddedChild) != undo)
                    this.InsertAt(e.SubHint == ChangedAddedChild ? e.NewInt : e.OldInt, child);
                else
                    this.Remove(child);
            }
            else
                base.ChangeValue(e, undo);
        }
    }

    [Serializable]
    public class GoNode : GoGroup
    {
        public string ToolTipText { get; set; }

        // The node's text is its label's: the first text among its parts.
        public virtual string Text
        {
            get { GoText label = this.Label; return label != null ? label.Text : null; }
            set { GoText label = this.Label; if (label != null) label.Text = value; }
        }

        private GoText Label
        {
            get
            {
                foreach (GoObject o in this)
                    if (o is GoText)
                        return (GoText)o;
                return null;
            }
        }

        public GoObject ParentNode { get { GoObject o = this.Parent; while (o != null && !(o is GoNode)) o = o.Parent; return o; } }

        public override string GetToolTip(GoView view) { return this.ToolTipText; }
    }
}
