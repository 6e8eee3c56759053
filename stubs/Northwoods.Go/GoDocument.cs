// Stands in for the Northwoods GoDiagram library for WinForms: the document with its layers,
// change events, copying and undo manager, and the selection, as the graphic editor (024) uses them.
namespace Northwoods.Go
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;

    [Serializable]
    public class GoLayer : IGoCollection
    {
        // Hints of the document changes a layer records.
        public const int InsertedObject = 902, RemovedObject = 903;

        private readonly List<GoObject> items = new List<GoObject>();
        private readonly GoDocument document;

        internal GoLayer(GoDocument doc, object identifier)
        {
            this.document = doc;
            this.Identifier = identifier;
            this.AllowSelect = this.AllowView = true;
        }

        public GoDocument Document { get { return this.document; } }
        internal object Identifier { get; set; }
        public bool IsInDocument { get { return this.document != null; } }
        internal bool AllowSelect { get; set; }
        internal bool AllowView { get; set; }
        public int Count { get { return this.items.Count; } }
        public bool IsEmpty { get { return this.items.Count == 0; } }
        public bool Contains(GoObject obj) { return obj != null && obj.Layer == this; }
        public GoLayerEnumerator GetEnumerator() { return new GoLayerEnumerator(this.items); }
        IEnumerator<GoObject> IEnumerable<GoObject>.GetEnumerator() { return this.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return this.GetEnumerator(); }

        public bool CanSelectObjects() { return this.AllowSelect && (this.document == null || this.document.AllowSelect); }
        public bool CanViewObjects() { return this.AllowView; }

        public void Add(GoObject obj) { this.Insert(this.items.Count, obj); }

        internal void Insert(int index, GoObject obj)
        {
            if (obj == null || (obj.layer == this && obj.parent == null))
                return;
            if (obj.parent != null || obj.layer != null)
                obj.Remove();
            this.items.Insert(Math.Min(index, this.items.Count), obj);
            obj.layer = this;
            if (this.document != null)
                this.document.ObjectInserted(this, obj, this.items.IndexOf(obj));
        }

        public void Remove(GoObject obj)
        {
            if (obj == null || obj.layer != this || obj.parent != null)
                return;
            int i = this.items.IndexOf(obj);
            this.items.RemoveAt(i);
            obj.layer = null;
            if (this.document != null)
                this.document.RaiseChanged(RemovedObject, 0, obj, i, this, obj.Bounds, 0, null, GoObject.NullRect);
        }

        public void Clear()
        {
            foreach (GoObject o in this.items.ToArray())
                this.Remove(o);
        }

        public GoObject PickObject(PointF p, bool selectableOnly)
        {
            if (!this.CanViewObjects() || (selectableOnly && !this.CanSelectObjects()))
                return null;
            for (int i = this.items.Count - 1; i >= 0; i--)
            {
                GoObject o = this.items[i].Pick(p, selectableOnly);
                if (o != null)
                    return o;
            }
            return null;
        }
    }

    [Serializable]
    public class GoLayerCollection : IEnumerable<GoLayer>
    {
        private readonly List<GoLayer> layers = new List<GoLayer>();
        private readonly GoDocument document;
        private int nextId = 1;

        internal GoLayerCollection(GoDocument doc)
        {
            this.document = doc;
            this.Default = new GoLayer(doc, 0);
            this.layers.Add(this.Default);
        }

        public GoLayer Default { get; private set; }

        public GoLayer CreateNewLayerAfter(GoLayer dest) { return this.Create(this.layers.IndexOf(dest) + 1, null); }

        public GoLayer CreateNewLayerBefore(GoLayer dest) { return this.Create(Math.Max(0, this.layers.IndexOf(dest)), null); }

        internal GoLayer Create(int index, object id)
        {
            GoLayer l = new GoLayer(this.document, id ?? this.nextId++);
            this.layers.Insert(index < 0 ? this.layers.Count : index, l);
            return l;
        }

        internal GoLayer Find(object id)
        {
            foreach (GoLayer l in this.layers)
                if (object.Equals(l.Identifier, id))
                    return l;
            return null;
        }

        public IEnumerator<GoLayer> GetEnumerator() { return this.layers.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return this.GetEnumerator(); }
    }

    [Serializable]
    public class GoDocument : IGoCollection
    {
        // Hint of a change inside an object; the object's own subhint tells which.
        public const int ChangedObject = 901;

        private readonly GoLayerCollection layers;
        private GoUndoManager undoManager;
        [NonSerialized]
        private List<GoView> views = new List<GoView>();

        public GoDocument()
        {
            this.layers = new GoLayerCollection(this);
            this.Size = new SizeF(100, 100);
            this.AllowCopy = this.AllowDelete = this.AllowEdit = this.AllowInsert = this.AllowLink =
                this.AllowMove = this.AllowResize = this.AllowSelect = true;
            this.DataFormat = this.GetType().FullName;
        }

        [field: NonSerialized]
        public event GoChangedEventHandler Changed;

        public GoLayerCollection Layers { get { return this.layers; } }
        public GoLayer DefaultLayer { get { return this.layers.Default; } }
        private SizeF size;
        private PointF topLeft;

        /// <summary>
        /// Setting Size or TopLeft here only refreshes the attached views and raises no Changed
        /// event, so the undo manager records neither change. GoDiagram's document raises Changed
        /// for such property changes, which makes them undoable there.
        /// </summary>
        public SizeF Size { get { return this.size; } set { this.size = value; this.UpdateViews(); } }
        public PointF TopLeft { get { return this.topLeft; } set { this.topLeft = value; this.UpdateViews(); } }
        public bool FixedSize { get; set; }
        public string DataFormat { get; set; }
        public object UserObject { get; set; }
        public bool AllowCopy { get; set; }
        public bool AllowDelete { get; set; }
        public bool AllowEdit { get; set; }
        public bool AllowInsert { get; set; }
        public bool AllowLink { get; set; }
        public bool AllowMove { get; set; }
        public bool AllowResize { get; set; }
        public bool AllowSelect { get; set; }

        public GoUndoManager UndoManager
        {
            get { return this.undoManager; }
            set { this.undoManager = value; }
        }

        public int Count { get { int n = 0; foreach (GoLayer l in this.layers) n += l.Count; return n; } }
        public bool IsEmpty { get { return this.Count == 0; } }
        public void Add(GoObject obj) { this.DefaultLayer.Add(obj); }
        public bool Contains(GoObject obj) { return obj != null && obj.Document == this; }

        public IEnumerator<GoObject> GetEnumerator()
        {
            List<GoObject> all = new List<GoObject>();
            foreach (GoLayer l in this.layers)
                all.AddRange(l);
            return all.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return this.GetEnumerator(); }

        internal void AddView(GoView v) { if (this.views == null) this.views = new List<GoView>(); if (!this.views.Contains(v)) this.views.Add(v); }
        internal void RemoveView(GoView v) { if (this.views != null) this.views.Remove(v); }

        private void UpdateViews()
        {
            if (this.views != null)
                foreach (GoView v in this.views)
                    v.UpdateView();
        }

        internal void InvalidateViews()
        {
            if (this.views != null)
                foreach (GoView v in this.views)
                    v.Invalidate();
        }

        internal void ObjectInserted(GoLayer layer, GoObject obj, int index)
        {
            RectangleF b = obj.Bounds;
            float w = b.Right - this.topLeft.X, h = b.Bottom - this.topLeft.Y;
            if (!this.FixedSize && (w > this.size.Width || h > this.size.Height))
                this.Size = new SizeF(Math.Max(w, this.size.Width), Math.Max(h, this.size.Height));
            this.RaiseChanged(GoLayer.InsertedObject, 0, obj, 0, null, GoObject.NullRect, index, layer, obj.Bounds);
        }

        public void RaiseChanged(int hint, int subhint, GoObject obj, int oldI, object oldVal, RectangleF oldRect, int newI, object newVal, RectangleF newRect)
        {
            GoChangedEventArgs e = new GoChangedEventArgs
            {
                Hint = hint, SubHint = subhint, GoObject = obj, Document = this,
                OldInt = oldI, OldValue = oldVal, OldRect = oldRect, NewInt = newI, NewValue = newVal, NewRect = newRect,
            };
            if (this.undoManager != null && (obj == null || !obj.SkipsUndoManager))
                this.undoManager.DocumentChanged(this, e);
            if (this.Changed != null)
                this.Changed(this, e);
        }

        /// <summary>
        /// This stub reverts or redoes only object insertions, object removals and changes inside
        /// an object, and passes by any other hint. GoDiagram's ChangeValue also restores the
        /// document's own properties.
        /// </summary>
        public virtual void ChangeValue(GoChangedEventArgs e, bool undo)
        {
            switch (e.Hint)
            {
                case GoLayer.InsertedObject:
                case GoLayer.RemovedObject:
                    GoLayer layer = (e.NewValue ?? e.OldValue) as GoLayer;
                    if ((e.Hint == GoLayer.InsertedObject) != undo)
                        layer.Insert(e.Hint == GoLayer.InsertedObject ? e.NewInt : e.OldInt, e.GoObject);
                    else
                        layer.Remove(e.GoObject);
                    break;
                case ChangedObject:
                    e.GoObject.ChangeValue(e, undo);
                    break;
            }
        }

        internal bool CanUndo() { return this.undoManager != null && this.undoManager.CanUndo(); }
        internal bool CanRedo() { return this.undoManager != null && this.undoManager.CanRedo(); }

        public virtual void Undo()
        {
            if (this.CanUndo())
                this.undoManager.Undo();
        }

        public virtual void Redo()
        {
            if (this.CanRedo())
                this.undoManager.Redo();
        }

        /// <summary>
        /// StartTransaction, FinishTransaction and AbortTransaction here are internal and call the
        /// undo manager directly, so Changed handlers never see where a transaction begins or ends.
        /// In GoDiagram these methods are public, and the document announces each transaction step
        /// through Changed.
        /// </summary>
        internal bool StartTransaction()
        {
            return this.undoManager != null && this.undoManager.StartTransaction();
        }

        internal bool FinishTransaction(string name)
        {
            return this.undoManager != null && this.undoManager.EndTransaction(true, name);
        }

        internal bool AbortTransaction()
        {
            return this.undoManager != null && this.undoManager.EndTransaction(false, null);
        }

        public GoCopyDictionary CreateCopyDictionary() { return new GoCopyDictionary(); }

        public void MergeLayersFrom(GoDocument other)
        {
            foreach (GoLayer l in other.Layers)
                if (this.layers.Find(l.Identifier) == null)
                    this.layers.Create(-1, l.Identifier);
        }

        public GoCopyDictionary CopyFromCollection(IGoCollection coll)
        {
            return this.CopyFromCollection(coll, false, false, new SizeF(), null);
        }

        // Copies the top-most objects of the collection (children come with their parents) into
        // the layer of the same identifier, moved by the offset. Each copy's Location is set, even
        // unmoved: the editor's nodes write their data's position from it.
        public virtual GoCopyDictionary CopyFromCollection(IGoCollection coll, bool copyableOnly, bool dragging, SizeF offset, GoCopyDictionary env)
        {
            if (env == null)
                env = this.CreateCopyDictionary();
            List<GoObject> objs = new List<GoObject>(coll);
            foreach (GoObject obj in objs)
            {
                if (env.Contains(obj) || (copyableOnly && !obj.CanCopy()))
                    continue;
                bool hasParentInColl = false;
                for (GoObject p = obj.Parent; p != null && !hasParentInColl; p = p.Parent)
                    hasParentInColl = objs.Contains(p);
                if (hasParentInColl)
                    continue;
                GoObject copy = env.Copy(obj);
                if (copy == null)
                    continue;
                copy.Location = new PointF(copy.Location.X + offset.Width, copy.Location.Y + offset.Height);
                GoLayer layer = obj.Layer != null ? this.layers.Find(obj.Layer.Identifier) : null;
                (layer ?? this.DefaultLayer).Add(copy);
            }
            return env;
        }

        public static RectangleF ComputeBounds(IGoCollection coll, GoView view)
        {
            RectangleF r = RectangleF.Empty;
            bool first = true;
            foreach (GoObject o in coll)
            {
                RectangleF b = view != null ? o.ExpandPaintBounds(o.Bounds, view) : o.Bounds;
                r = first ? b : RectangleF.Union(r, b);
                first = false;
            }
            return r;
        }
    }

    [Serializable]
    public class GoUndoManagerCompoundEdit
    {
        internal List<GoChangedEventArgs> Edits { get; } = new List<GoChangedEventArgs>();
        internal string PresentationName { get; set; }
    }

    [Serializable]
    public class GoUndoManager
    {
        private readonly List<GoUndoManagerCompoundEdit> edits = new List<GoUndoManagerCompoundEdit>();
        private GoUndoManagerCompoundEdit current;
        private int undoIndex = -1;
        private bool applying;

        public GoUndoManager() { this.MaximumEditCount = -1; }

        public IList<GoUndoManagerCompoundEdit> AllEdits { get { return this.edits; } }
        public int MaximumEditCount { get; set; }
        public int TransactionLevel { get; private set; }

        public void Clear()
        {
            this.edits.Clear();
            this.undoIndex = -1;
            this.current = null;
            this.TransactionLevel = 0;
        }

        // The undo position follows the list, also when a caller removes the last edit.
        private int UndoIndex { get { return Math.Min(this.undoIndex, this.edits.Count - 1); } }

        internal bool CanUndo() { return this.TransactionLevel == 0 && this.UndoIndex >= 0; }
        internal bool CanRedo() { return this.TransactionLevel == 0 && this.UndoIndex + 1 < this.edits.Count; }

        internal bool StartTransaction()
        {
            if (this.TransactionLevel++ == 0)
                this.current = new GoUndoManagerCompoundEdit();
            return true;
        }

        internal bool EndTransaction(bool commit, string name)
        {
            if (this.TransactionLevel == 0)
                return false;
            if (--this.TransactionLevel > 0)
                return true;
            GoUndoManagerCompoundEdit edit = this.current;
            this.current = null;
            if (edit.Edits.Count == 0)
                return false;
            if (!commit)
            {
                this.Apply(edit, true);
                return true;
            }
            edit.PresentationName = name;
            int keep = this.UndoIndex + 1;
            this.edits.RemoveRange(keep, this.edits.Count - keep);
            this.edits.Add(edit);
            if (this.MaximumEditCount > 0 && this.edits.Count > this.MaximumEditCount)
                this.edits.RemoveAt(0);
            this.undoIndex = this.edits.Count - 1;
            return true;
        }

        internal void DocumentChanged(GoDocument doc, GoChangedEventArgs e)
        {
            if (this.applying || this.current == null)
                return;
            if (e.GoObject != null && e.Hint == GoDocument.ChangedObject)
            {
                e.GoObject.CopyOldValueForUndo(e);
                e.GoObject.CopyNewValueForRedo(e);
            }
            this.current.Edits.Add(e);
        }

        internal void Undo()
        {
            if (!this.CanUndo())
                return;
            GoUndoManagerCompoundEdit edit = this.edits[this.UndoIndex];
            this.undoIndex = this.UndoIndex - 1;
            this.Apply(edit, true);
        }

        internal void Redo()
        {
            if (!this.CanRedo())
                return;
            this.undoIndex = this.UndoIndex + 1;
            this.Apply(this.edits[this.undoIndex], false);
        }

        private void Apply(GoUndoManagerCompoundEdit edit, bool undo)
        {
            this.applying = true;
            try
            {
                int n = edit.Edits.Count;
                for (int i = 0; i < n; i++)
                {
                    GoChangedEventArgs e = edit.Edits[undo ? n - 1 - i : i];
                    e.Document.ChangeValue(e, undo);
                }
            }
            finally
            {
                this.applying = false;
            }
            foreach (GoChangedEventArgs e in edit.Edits)
                e.Document.InvalidateViews();
        }
    }

    public delegate void GoSelectionEventHandler(object sender, GoSelectionEventArgs e);

    public class GoSelectionEventArgs : EventArgs
    {
        internal GoSelectionEventArgs(GoObject obj) { this.GoObject = obj; }
        public GoObject GoObject { get; private set; }
    }

    [Serializable]
    public class GoSelection : GoCollection
    {
        // A selection without a view is a plain collection: it shows no handles.
        [NonSerialized]
        private readonly GoView view;
        [NonSerialized]
        private Dictionary<GoObject, List<IGoHandle>> handles = new Dictionary<GoObject, List<IGoHandle>>();
        private GoObject primary;

        public GoSelection(GoView view) { this.view = view; }

        public GoView View { get { return this.view; } }
        public GoObject Primary { get { return this.primary != null && this.Contains(this.primary) ? this.primary : this.First; } }
        public bool Focused { get { return this.view != null && this.view.ContainsFocus; } }

        public override void Add(GoObject obj)
        {
            if (obj == null || this.Contains(obj))
                return;
            base.Add(obj);
            if (this.Count == 1)
                this.primary = obj;
            if (this.view == null)
                return;
            obj.OnGotSelection(this);
            this.view.RaiseObjectGotSelection(obj);
        }

        public override void Remove(GoObject obj)
        {
            if (!this.Contains(obj))
                return;
            base.Remove(obj);
            if (this.view == null)
                return;
            obj.OnLostSelection(this);
            this.RemoveHandles(obj);
            this.view.RaiseObjectLostSelection(obj);
        }

        public override void Clear()
        {
            foreach (GoObject o in this.CopyArray())
                this.Remove(o);
        }

        public void Select(GoObject obj)
        {
            foreach (GoObject o in this.CopyArray())
                if (o != obj)
                    this.Remove(o);
            this.Add(obj);
            this.primary = obj;
        }

        public void Toggle(GoObject obj)
        {
            if (this.Contains(obj))
                this.Remove(obj);
            else
                this.Add(obj);
        }

        public virtual IGoHandle CreateBoundingHandle(GoObject obj, GoObject selectedObj)
        {
            IGoHandle h = obj.CreateBoundingHandle();
            if (h == null)
                return null;
            h.SelectedObject = selectedObj;
            this.AddHandle(obj, h);
            return h;
        }

        public void AddHandle(GoObject obj, IGoHandle handle)
        {
            List<IGoHandle> list;
            if (!this.Handles.TryGetValue(obj, out list))
                this.Handles[obj] = list = new List<IGoHandle>();
            list.Add(handle);
            if (this.view != null)
                this.view.Invalidate();
        }

        public void RemoveHandles(GoObject obj)
        {
            if (obj != null && this.Handles.Remove(obj) && this.view != null)
                this.view.Invalidate();
        }

        public void AddAllSelectionHandles()
        {
            foreach (GoObject o in this.CopyArray())
            {
                o.OnLostSelection(this);
                o.OnGotSelection(this);
            }
        }

        // An object whose handles are shown moved or changed size: its handles follow it.
        internal void RefreshHandles(GoObject obj)
        {
            List<IGoHandle> list;
            if (!this.Handles.TryGetValue(obj, out list) || list.Count == 0)
                return;
            GoObject selected = list[0].SelectedObject ?? obj;
            this.Handles.Remove(obj);
            obj.AddSelectionHandles(this, selected);
        }

        private Dictionary<GoObject, List<IGoHandle>> Handles
        {
            get { return this.handles ?? (this.handles = new Dictionary<GoObject, List<IGoHandle>>()); }
        }

        internal IEnumerable<IGoHandle> AllHandles
        {
            get
            {
                foreach (List<IGoHandle> list in new List<List<IGoHandle>>(this.Handles.Values))
                    foreach (IGoHandle h in list)
                        yield return h;
            }
        }
    }
}
