// Stands in for the Northwoods GoDiagram library for WinForms: the view control that paints,
// scrolls, zooms, snaps, selects, hit-tests and hands input to its tools, the overview, the
// input event data and the context menu, as the graphic editor (024) uses them.
namespace Northwoods.Go
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Windows.Forms;

    public enum GoViewGridStyle
    {
        None,
        Dot,
        Cross,
        Line,
        Lines = Line, // the editor names the line grid both ways
    }

    public enum GoViewSnapStyle
    {
        None,
        Jump,
        After,
        Grid = Jump, // snaps while dragging, as Jump
    }

    public enum GoViewScrollBarVisibility
    {
        Hide,
        Show,
        IfNeeded,
    }

    public enum GoInputState
    {
        Start,
        Continue,
        Finish,
        Cancel,
    }

    public delegate void GoInputEventHandler(object sender, GoInputEventArgs e);

    public delegate void GoObjectEventHandler(object sender, GoObjectEventArgs e);

    public class GoInputEventArgs : EventArgs
    {
        internal GoInputEventArgs()
        {
        }

        internal GoInputEventArgs(GoInputEventArgs e)
        {
            this.ViewPoint = e.ViewPoint;
            this.DocPoint = e.DocPoint;
            this.Buttons = e.Buttons;
            this.Modifiers = e.Modifiers;
            this.Key = e.Key;
            this.Delta = e.Delta;
            this.DoubleClick = e.DoubleClick;
            this.DragEventArgs = e.DragEventArgs;
        }

        public Point ViewPoint { get; internal set; }
        public PointF DocPoint { get; internal set; }
        public MouseButtons Buttons { get; internal set; }
        internal Keys Modifiers { get; set; }
        public Keys Key { get; internal set; }
        public int Delta { get; internal set; }
        public bool DoubleClick { get; internal set; }
        public DragEventArgs DragEventArgs { get; internal set; }
        public bool Control { get { return (this.Modifiers & Keys.Control) != 0; } }
        public bool Shift { get { return (this.Modifiers & Keys.Shift) != 0; } }
        public bool Alt { get { return (this.Modifiers & Keys.Alt) != 0; } }
        public bool IsContextButton { get { return (this.Buttons & MouseButtons.Right) != 0; } }
    }

    public class GoObjectEventArgs : GoInputEventArgs
    {
        internal GoObjectEventArgs(GoObject obj, GoInputEventArgs evt) : base(evt) { this.GoObject = obj; }
        public GoObject GoObject { get; private set; }
    }

    // A context menu that knows the view it was opened for.
    public class GoContextMenu : ContextMenu
    {
        public GoContextMenu(GoView view) { this.View = view; }

        public GoView View { get; private set; }

        public static GoView FindView(MenuItem item)
        {
            GoContextMenu cm = item != null ? item.GetContextMenu() as GoContextMenu : null;
            return cm != null ? cm.View : null;
        }
    }

    public class GoView : Control
    {
        private GoDocument document;
        private GoSelection selection;
        private float docScale = 1;
        private PointF docPosition;
        private GoTool tool;
        private GoTool defaultTool;
        private IList mouseDownTools, mouseMoveTools, mouseUpTools;
        private GoControl editControl;
        private readonly Timer autoScrollTimer = new Timer();
        private Point autoScrollPoint;
        private string shownToolTip;

        public GoView()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            this.BackColor = Color.White;
            this.ToolTip = new ToolTip();
            this.AllowCopy = this.AllowDelete = this.AllowEdit = this.AllowInsert = this.AllowLink = this.AllowMove =
                this.AllowResize = this.AllowReshape = this.AllowSelect = this.AllowDragOut = true;
            this.DragsRealtime = true;
            this.GridCellSize = new SizeF(50, 50);
            this.GridColor = Color.LightGray;
            this.GridPenWidth = 1;
            this.GridPenDashStyle = DashStyle.Solid;
            this.PrimarySelectionColor = Color.Chartreuse;
            this.SecondarySelectionColor = Color.Cyan;
            this.NoFocusSelectionColor = Color.LightGray;
            this.SmoothingMode = SmoothingMode.HighQuality;
            this.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            this.AutoScrollRegion = new Size(16, 16);
            this.AutoScrollDelay = 60;
            this.ShowHorizontalScrollBar = this.ShowVerticalScrollBar = GoViewScrollBarVisibility.IfNeeded;
            this.LastInput = new GoInputEventArgs();
            this.FirstInput = new GoInputEventArgs();
            this.HorizontalScrollBar = new HScrollBar();
            this.VerticalScrollBar = new VScrollBar();
            this.HorizontalScrollBar.Scroll += this.HandleScroll;
            this.VerticalScrollBar.Scroll += this.HandleScroll;
            this.Controls.Add(this.HorizontalScrollBar);
            this.Controls.Add(this.VerticalScrollBar);
            this.autoScrollTimer.Tick += this.AutoScrollTick;
            this.Document = new GoDocument();
        }

        public event GoObjectEventHandler ObjectContextClicked;
        public event GoSelectionEventHandler ObjectGotSelection;
        public event GoSelectionEventHandler ObjectLostSelection;
        public event GoSelectionEventHandler ObjectEdited;
        public event EventHandler SelectionMoved;
        public event EventHandler SelectionCopied;
        public event EventHandler SelectionDeleted;
        public event PropertyChangedEventHandler PropertyChanged;

        public bool AllowCopy { get; set; }
        public bool AllowDelete { get; set; }
        public bool AllowEdit { get; set; }
        public bool AllowInsert { get; set; }
        public bool AllowLink { get; set; }
        public bool AllowMove { get; set; }
        public bool AllowResize { get; set; }
        public bool AllowReshape { get; set; }
        public bool AllowSelect { get; set; }
        public bool AllowDragOut { get; set; }
        public bool DragsRealtime { get; set; }
        public bool ShowsNegativeCoordinates { get; set; }
        public SizeF GridCellSize { get; set; }
        public PointF GridOrigin { get; set; }
        public GoViewGridStyle GridStyle { get; set; }
        public Color GridColor { get; set; }
        public float GridPenWidth { get; set; }
        public DashStyle GridPenDashStyle { get; set; }
        public GoViewSnapStyle GridSnapDrag { get; set; }
        public GoViewSnapStyle GridSnapResize { get; set; }
        public Color PrimarySelectionColor { get; set; }
        public Color SecondarySelectionColor { get; set; }
        public Color NoFocusSelectionColor { get; set; }
        public SmoothingMode SmoothingMode { get; set; }
        public TextRenderingHint TextRenderingHint { get; set; }
        public Size AutoScrollRegion { get; set; }
        public int AutoScrollDelay { get; set; }
        public GoViewScrollBarVisibility ShowHorizontalScrollBar { get; set; }
        public GoViewScrollBarVisibility ShowVerticalScrollBar { get; set; }
        public ToolTip ToolTip { get; private set; }
        public HScrollBar HorizontalScrollBar { get; private set; }
        public VScrollBar VerticalScrollBar { get; private set; }
        public GoInputEventArgs LastInput { get; private set; }
        internal GoInputEventArgs FirstInput { get; private set; }

        public GoDocument Document
        {
            get { return this.document; }
            set
            {
                if (this.document == value)
                    return;
                if (this.document != null)
                {
                    this.document.Changed -= this.OnDocumentChanged;
                    this.document.RemoveView(this);
                }
                if (this.selection != null)
                    this.selection.Clear();
                this.document = value;
                if (value != null)
                {
                    value.Changed += this.OnDocumentChanged;
                    value.AddView(this);
                }
                this.UpdateScrollBars();
                this.Invalidate();
            }
        }

        public GoLayerCollection Layers { get { return this.document.Layers; } }

        public GoSelection Selection { get { return this.selection ?? (this.selection = this.CreateSelection()); } }

        public virtual GoSelection CreateSelection() { return new GoSelection(this); }

        public GoTool Tool
        {
            get { return this.tool ?? this.DefaultTool; }
            set
            {
                GoTool old = this.Tool;
                if (old == value)
                    return;
                this.tool = value;
                old.Stop();
                if (value != null)
                    value.Start();
            }
        }

        internal GoTool DefaultTool { get { return this.defaultTool ?? (this.defaultTool = new Tool.GoToolManager(this)); } }

        public virtual IList MouseDownTools
        {
            get { return this.mouseDownTools ?? (this.mouseDownTools = new ArrayList { new GoToolAction(this), new GoToolContext(this), new GoToolPanning(this) }); }
        }

        public virtual IList MouseMoveTools
        {
            get { return this.mouseMoveTools ?? (this.mouseMoveTools = new ArrayList { new GoToolDragging(this), new GoToolRubberBanding(this) }); }
        }

        public virtual IList MouseUpTools
        {
            get { return this.mouseUpTools ?? (this.mouseUpTools = new ArrayList { new GoToolSelecting(this) }); }
        }

        // The in-place editor shown over the view; setting null removes its control.
        public GoControl EditControl
        {
            get { return this.editControl; }
            set
            {
                if (this.editControl == value)
                    return;
                if (this.editControl != null)
                    this.editControl.RemoveControl(this);
                this.editControl = value;
                if (value != null)
                    value.GetControl(this);
            }
        }

        // ---- coordinates, scrolling and zooming ----

        public virtual float DocScale
        {
            get { return this.docScale; }
            set
            {
                float s = this.LimitDocScale(value);
                if (s <= 0 || s == this.docScale)
                    return;
                this.docScale = s;
                this.DocPosition = this.docPosition;
                this.AfterViewChanged("DocScale");
            }
        }

        public virtual float LimitDocScale(float s) { return Math.Max(0.01f, Math.Min(s, 50)); }

        public PointF DocPosition
        {
            get { return this.docPosition; }
            set
            {
                PointF p = this.LimitDocPosition(value);
                if (p == this.docPosition)
                    return;
                this.docPosition = p;
                this.AfterViewChanged("DocPosition");
            }
        }

        private void AfterViewChanged(string property)
        {
            this.UpdateScrollBars();
            if (this.editControl != null)
                this.editControl.UpdateBounds(this);
            this.Invalidate();
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        private Size VisibleSize
        {
            get
            {
                Size s = this.ClientSize;
                if (this.HorizontalScrollBar.Visible) s.Height -= this.HorizontalScrollBar.Height;
                if (this.VerticalScrollBar.Visible) s.Width -= this.VerticalScrollBar.Width;
                return new Size(Math.Max(0, s.Width), Math.Max(0, s.Height));
            }
        }

        private RectangleF DocExtent
        {
            get
            {
                if (this.document == null)
                    return RectangleF.Empty;
                RectangleF r = new RectangleF(this.document.TopLeft, this.document.Size);
                if (!this.ShowsNegativeCoordinates && r.X < 0) { r.Width += r.X; r.X = 0; }
                if (!this.ShowsNegativeCoordinates && r.Y < 0) { r.Height += r.Y; r.Y = 0; }
                return r;
            }
        }

        private PointF LimitDocPosition(PointF p)
        {
            RectangleF d = this.DocExtent;
            SizeF v = this.ConvertViewToDoc(this.VisibleSize);
            p.X = Math.Max(d.X, Math.Min(p.X, d.Right - v.Width));
            p.Y = Math.Max(d.Y, Math.Min(p.Y, d.Bottom - v.Height));
            return p;
        }

        public PointF ConvertViewToDoc(Point p)
        {
            return new PointF(p.X / this.docScale + this.docPosition.X, p.Y / this.docScale + this.docPosition.Y);
        }

        public SizeF ConvertViewToDoc(Size s) { return new SizeF(s.Width / this.docScale, s.Height / this.docScale); }

        internal Point ConvertDocToView(PointF p)
        {
            return new Point((int)Math.Round((p.X - this.docPosition.X) * this.docScale), (int)Math.Round((p.Y - this.docPosition.Y) * this.docScale));
        }

        internal Rectangle ConvertDocToView(RectangleF r)
        {
            Point a = this.ConvertDocToView(r.Location);
            return new Rectangle(a, new Size((int)Math.Ceiling(r.Width * this.docScale), (int)Math.Ceiling(r.Height * this.docScale)));
        }

        public RectangleF ConvertViewToDoc(Rectangle r) { return new RectangleF(this.ConvertViewToDoc(r.Location), this.ConvertViewToDoc(r.Size)); }

        // Scroll bar values are in view units: the document position times the scale.
        public void UpdateScrollBars()
        {
            RectangleF d = this.DocExtent;
            Size client = this.ClientSize;
            bool h = this.ShowHorizontalScrollBar == GoViewScrollBarVisibility.Show
                || (this.ShowHorizontalScrollBar == GoViewScrollBarVisibility.IfNeeded && d.Width * this.docScale > client.Width);
            bool v = this.ShowVerticalScrollBar == GoViewScrollBarVisibility.Show
                || (this.ShowVerticalScrollBar == GoViewScrollBarVisibility.IfNeeded && d.Height * this.docScale > client.Height);
            this.HorizontalScrollBar.Visible = h;
            this.VerticalScrollBar.Visible = v;
            this.HorizontalScrollBar.SetBounds(0, client.Height - this.HorizontalScrollBar.Height, client.Width - (v ? this.VerticalScrollBar.Width : 0), this.HorizontalScrollBar.Height);
            this.VerticalScrollBar.SetBounds(client.Width - this.VerticalScrollBar.Width, 0, this.VerticalScrollBar.Width, client.Height - (h ? this.HorizontalScrollBar.Height : 0));
            Size vis = this.VisibleSize;
            SetBar(this.HorizontalScrollBar, d.X, d.Right, this.docPosition.X, vis.Width, this.docScale);
            SetBar(this.VerticalScrollBar, d.Y, d.Bottom, this.docPosition.Y, vis.Height, this.docScale);
        }

        private static void SetBar(ScrollBar bar, float min, float max, float pos, int page, float scale)
        {
            bar.Minimum = (int)(min * scale);
            bar.Maximum = Math.Max(bar.Minimum, (int)Math.Ceiling(max * scale));
            bar.LargeChange = Math.Max(1, page);
            bar.SmallChange = 16;
            bar.Value = Math.Max(bar.Minimum, Math.Min((int)(pos * scale), bar.Maximum));
        }

        public virtual void HandleScroll(object sender, ScrollEventArgs e)
        {
            if (e == null)
                return;
            PointF p = this.docPosition;
            if (sender == this.HorizontalScrollBar)
                p.X = e.NewValue / this.docScale;
            else
                p.Y = e.NewValue / this.docScale;
            this.DocPosition = p;
        }

        public void ScrollLine(float dx, float dy)
        {
            this.DocPosition = new PointF(this.docPosition.X + dx * 16 / this.docScale, this.docPosition.Y + dy * 16 / this.docScale);
        }

        public void ScrollRectangleToVisible(RectangleF r)
        {
            RectangleF vis = this.ConvertViewToDoc(new Rectangle(Point.Empty, this.VisibleSize));
            PointF p = this.docPosition;
            if (r.Right > vis.Right) p.X += r.Right - vis.Right;
            if (r.Left < p.X) p.X = r.Left;
            if (r.Bottom > vis.Bottom) p.Y += r.Bottom - vis.Bottom;
            if (r.Top < p.Y) p.Y = r.Top;
            this.DocPosition = p;
        }

        public void UpdateView()
        {
            this.UpdateScrollBars();
            this.Invalidate();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.UpdateScrollBars();
            this.DocPosition = this.docPosition;
        }

        // Near the edges (AutoScrollRegion) the view scrolls while the mouse stays there.
        public void DoAutoScroll(Point viewPnt)
        {
            this.autoScrollPoint = viewPnt;
            if (!this.autoScrollTimer.Enabled)
            {
                this.autoScrollTimer.Interval = Math.Max(1, this.AutoScrollDelay);
                this.autoScrollTimer.Start();
            }
        }

        public void StopAutoScroll() { this.autoScrollTimer.Stop(); }

        public virtual PointF ComputeAutoScrollDocPosition(Point viewPnt)
        {
            Size vis = this.VisibleSize, m = this.AutoScrollRegion;
            float dx = 0, dy = 0;
            if (viewPnt.X < m.Width) dx = viewPnt.X - m.Width;
            else if (viewPnt.X > vis.Width - m.Width) dx = viewPnt.X - (vis.Width - m.Width);
            if (viewPnt.Y < m.Height) dy = viewPnt.Y - m.Height;
            else if (viewPnt.Y > vis.Height - m.Height) dy = viewPnt.Y - (vis.Height - m.Height);
            return this.LimitDocPosition(new PointF(this.docPosition.X + dx / this.docScale, this.docPosition.Y + dy / this.docScale));
        }

        private void AutoScrollTick(object sender, EventArgs e)
        {
            PointF old = this.docPosition;
            this.DocPosition = this.ComputeAutoScrollDocPosition(this.autoScrollPoint);
            if (old == this.docPosition)
                return;
            this.LastInput.DocPoint = this.ConvertViewToDoc(this.LastInput.ViewPoint);
            this.Tool.DoMouseMove();
        }

        // ---- grid ----

        public virtual PointF FindNearestGridPoint(PointF p)
        {
            SizeF c = this.GridCellSize;
            PointF o = this.GridOrigin;
            if (c.Width <= 0 || c.Height <= 0)
                return p;
            return new PointF((float)(o.X + Math.Round((p.X - o.X) / c.Width) * c.Width), (float)(o.Y + Math.Round((p.Y - o.Y) / c.Height) * c.Height));
        }

        // ---- painting and printing ----

        protected override void OnPaint(PaintEventArgs e)
        {
            // Windows paints no window that isn't shown; Mono paints on Update() (the overview's
            // scroll bars) even inside a hidden form.
            if (!this.Visible)
                return;
            Graphics g = e.Graphics;
            g.SmoothingMode = this.SmoothingMode;
            g.TextRenderingHint = this.TextRenderingHint;
            g.ScaleTransform(this.docScale, this.docScale);
            g.TranslateTransform(-this.docPosition.X, -this.docPosition.Y);
            RectangleF clip = this.ConvertViewToDoc(e.ClipRectangle);
            this.PaintPaperColor(g, clip);
            this.PaintBackgroundDecoration(g, clip);
            this.PaintObjects(g, clip, false);
            foreach (IGoHandle h in this.Selection.AllHandles)
                if (h.GoObject != null)
                    h.GoObject.Paint(g, this);
            g.ResetTransform();
            base.OnPaint(e);
        }

        private void PaintObjects(Graphics g, RectangleF clip, bool printing)
        {
            if (this.document == null)
                return;
            foreach (GoLayer layer in this.document.Layers)
            {
                if (!layer.CanViewObjects())
                    continue;
                foreach (GoObject o in layer)
                    if ((printing ? o.CanPrint() : o.CanView()) && o.ExpandPaintBounds(o.Bounds, this).IntersectsWith(clip))
                        o.Paint(g, this);
            }
        }

        protected virtual void PaintPaperColor(Graphics g, RectangleF clipRect)
        {
            using (SolidBrush b = new SolidBrush(this.BackColor))
                g.FillRectangle(b, clipRect);
        }

        protected virtual void PaintBackgroundDecoration(Graphics g, RectangleF clipRect)
        {
            switch (this.GridStyle)
            {
                case GoViewGridStyle.Line:
                    this.DrawGridLines(g, clipRect);
                    break;
                case GoViewGridStyle.Cross:
                    this.DrawGridCrosses(g, new SizeF(this.GridCellSize.Width / 4, this.GridCellSize.Height / 4), clipRect);
                    break;
                case GoViewGridStyle.Dot:
                    this.DrawGridCrosses(g, new SizeF(1 / this.docScale, 1 / this.docScale), clipRect);
                    break;
            }
        }

        private Pen MakeGridPen()
        {
            return new Pen(this.GridColor, this.GridPenWidth / this.docScale) { DashStyle = this.GridPenDashStyle };
        }

        private void ForEachGridPoint(RectangleF clip, Action<float, float> f, bool columns, bool rows)
        {
            SizeF c = this.GridCellSize;
            if (c.Width * this.docScale < 2 || c.Height * this.docScale < 2)
                return;
            float x0 = this.GridOrigin.X + (float)Math.Floor((clip.X - this.GridOrigin.X) / c.Width) * c.Width;
            float y0 = this.GridOrigin.Y + (float)Math.Floor((clip.Y - this.GridOrigin.Y) / c.Height) * c.Height;
            if (columns && !rows)
                for (float x = x0; x <= clip.Right; x += c.Width) f(x, float.NaN);
            else if (rows && !columns)
                for (float y = y0; y <= clip.Bottom; y += c.Height) f(float.NaN, y);
            else
                for (float x = x0; x <= clip.Right; x += c.Width)
                    for (float y = y0; y <= clip.Bottom; y += c.Height) f(x, y);
        }

        protected virtual void DrawGridLines(Graphics g, RectangleF clipRect)
        {
            using (Pen p = this.MakeGridPen())
            {
                this.ForEachGridPoint(clipRect, (x, y) => g.DrawLine(p, x, clipRect.Top, x, clipRect.Bottom), true, false);
                this.ForEachGridPoint(clipRect, (x, y) => g.DrawLine(p, clipRect.Left, y, clipRect.Right, y), false, true);
            }
        }

        protected virtual void DrawGridCrosses(Graphics g, SizeF cross, RectangleF clipRect)
        {
            using (Pen p = this.MakeGridPen())
                this.ForEachGridPoint(clipRect, (x, y) =>
                {
                    g.DrawLine(p, x - cross.Width / 2, y, x + cross.Width / 2, y);
                    g.DrawLine(p, x, y - cross.Height / 2, x, y + cross.Height / 2);
                }, true, true);
        }

        protected virtual void PrintView(Graphics g, RectangleF clipRect)
        {
            g.TranslateTransform(-clipRect.X, -clipRect.Y);
            this.PaintObjects(g, clipRect, true);
        }

        public Bitmap GetBitmapFromCollection(IGoCollection coll, RectangleF bounds, bool paper)
        {
            Bitmap bm = new Bitmap(Math.Max(1, (int)Math.Ceiling(bounds.Width)), Math.Max(1, (int)Math.Ceiling(bounds.Height)));
            using (Graphics g = Graphics.FromImage(bm))
            {
                g.SmoothingMode = this.SmoothingMode;
                g.TextRenderingHint = this.TextRenderingHint;
                g.TranslateTransform(-bounds.X, -bounds.Y);
                if (paper)
                    this.PaintPaperColor(g, bounds);
                foreach (GoObject o in coll)
                    if (o.CanView())
                        o.Paint(g, this);
            }
            return bm;
        }

        protected virtual void OnDocumentChanged(object sender, GoChangedEventArgs e)
        {
            if (e.Hint == GoLayer.RemovedObject && e.GoObject != null)
            {
                foreach (GoObject o in this.Selection.CopyArray())
                    for (GoObject p = o; p != null; p = p.Parent)
                        if (p == e.GoObject)
                            this.Selection.Remove(o);
            }
            else if (e.Hint == GoDocument.ChangedObject && e.SubHint == GoObject.ChangedBounds && e.GoObject != null)
                this.Selection.RefreshHandles(e.GoObject);
            if (e.Hint == GoLayer.InsertedObject)
                this.UpdateScrollBars();
            this.Invalidate();
        }

        // ---- hit testing and selecting ----

        public virtual GoObject PickObject(bool doc, bool view, PointF p, bool selectableOnly)
        {
            // The view argument is ignored in this stub, so only document layers are searched,
            // from the last layer to the first, and nothing is found when doc is false. GoDiagram
            // also searches the view's own layers when view is true.
            if (!doc || this.document == null)
                return null;
            GoLayer[] layers = new System.Collections.Generic.List<GoLayer>(this.document.Layers).ToArray();
            for (int i = layers.Length - 1; i >= 0; i--)
            {
                GoObject o = layers[i].PickObject(p, selectableOnly);
                if (o != null)
                    return o;
            }
            return null;
        }

        public void SelectInRectangle(RectangleF r)
        {
            if (this.document == null)
                return;
            foreach (GoObject o in this.document)
                if (o.CanSelect() && o.CanView() && r.Contains(o.Bounds))
                    this.Selection.Add(o);
        }

        public virtual void SelectAll()
        {
            if (this.document == null || !this.CanSelectObjects())
                return;
            foreach (GoObject o in this.document)
                if (o.CanSelect() && o.CanView())
                    this.Selection.Add(o);
        }

        internal void RaiseObjectGotSelection(GoObject o) { if (this.ObjectGotSelection != null) this.ObjectGotSelection(this, new GoSelectionEventArgs(o)); }
        internal void RaiseObjectLostSelection(GoObject o) { if (this.ObjectLostSelection != null) this.ObjectLostSelection(this, new GoSelectionEventArgs(o)); }
        internal void RaiseObjectContextClicked(GoObject o) { if (this.ObjectContextClicked != null) this.ObjectContextClicked(this, new GoObjectEventArgs(o, this.LastInput)); }
        internal void RaiseSelectionMoved() { if (this.SelectionMoved != null) this.SelectionMoved(this, EventArgs.Empty); }
        internal void RaiseSelectionCopied() { if (this.SelectionCopied != null) this.SelectionCopied(this, EventArgs.Empty); }
        public void RaiseSelectionDeleted() { if (this.SelectionDeleted != null) this.SelectionDeleted(this, EventArgs.Empty); }
        public void RaiseObjectEdited(GoObject o) { if (this.ObjectEdited != null) this.ObjectEdited(this, new GoSelectionEventArgs(o)); }

        /// <summary>
        /// The empty body raises no event in this stub. In GoDiagram this method raises the view's
        /// BackgroundContextClicked event.
        /// </summary>
        protected virtual void OnBackgroundContextClicked(GoInputEventArgs evt)
        {
        }

        internal void DoBackgroundContextClicked(GoInputEventArgs evt) { this.OnBackgroundContextClicked(evt); }

        // ---- permissions, transactions and editing commands ----

        public bool CanSelectObjects() { return this.AllowSelect && this.document != null && this.document.AllowSelect; }
        public bool CanMoveObjects() { return this.AllowMove && this.document != null && this.document.AllowMove; }
        public bool CanCopyObjects() { return this.AllowCopy && this.document != null && this.document.AllowCopy; }
        public bool CanDeleteObjects() { return this.AllowDelete && this.document != null && this.document.AllowDelete; }
        public virtual bool CanInsertObjects() { return this.AllowInsert && this.document != null && this.document.AllowInsert; }
        public bool CanEditCut() { return this.CanEditCopy() && this.CanDeleteObjects(); }
        public bool CanEditCopy() { return this.CanCopyObjects() && !this.Selection.IsEmpty; }
        public bool CanEditDelete() { return this.CanDeleteObjects() && !this.Selection.IsEmpty; }

        public bool CanEditPaste()
        {
            IDataObject data = Clipboard.GetDataObject();
            return this.CanInsertObjects() && data != null && data.GetDataPresent(this.document.DataFormat);
        }

        public virtual bool CanUndo() { return this.document != null && this.document.CanUndo(); }
        public virtual bool CanRedo() { return this.document != null && this.document.CanRedo(); }

        public void Undo()
        {
            if (!this.CanUndo())
                return;
            this.Selection.Clear();
            this.document.Undo();
        }

        public void Redo()
        {
            if (!this.CanRedo())
                return;
            this.Selection.Clear();
            this.document.Redo();
        }

        public virtual bool StartTransaction() { return this.document != null && this.document.StartTransaction(); }
        public virtual bool FinishTransaction(string tname) { return this.document != null && this.document.FinishTransaction(tname); }
        public virtual bool AbortTransaction() { return this.document != null && this.document.AbortTransaction(); }

        public virtual void EditCut()
        {
            if (!this.CanEditCut())
                return;
            this.StartTransaction();
            try
            {
                this.CopyToClipboard(this.Selection);
                this.DeleteSelection(this.Selection);
            }
            finally
            {
                this.FinishTransaction("Cut");
            }
        }

        public virtual void EditCopy()
        {
            if (this.CanEditCopy())
                this.CopyToClipboard(this.Selection);
        }

        public virtual void EditPaste()
        {
            if (!this.CanInsertObjects())
                return;
            this.StartTransaction();
            string result = null;
            try
            {
                GoCopyDictionary copies = this.PasteFromClipboard();
                if (copies != null)
                {
                    this.Selection.Clear();
                    foreach (DictionaryEntry de in copies)
                    {
                        GoObject o = de.Value as GoObject;
                        if (o != null && o.IsTopLevel && o.Document == this.document)
                            this.Selection.Add(o);
                    }
                    result = "Paste";
                }
            }
            finally
            {
                if (result != null)
                    this.FinishTransaction(result);
                else
                    this.AbortTransaction();
            }
        }

        public void EditDelete()
        {
            if (this.CanEditDelete())
                this.DeleteSelection(this.Selection);
        }

        public virtual void DeleteSelection(GoSelection sel)
        {
            if (sel == null)
                sel = this.Selection;
            if (sel.IsEmpty || (sel == this.Selection && !this.CanDeleteObjects()))
                return;
            this.StartTransaction();
            foreach (GoObject o in sel.CopyArray())
                if (o.CanDelete())
                    o.Remove();
            this.RaiseSelectionDeleted();
            this.FinishTransaction("Delete Selection");
        }

        public virtual void CopyToClipboard(IGoCollection coll)
        {
            if (coll == null || coll.IsEmpty || this.document == null)
            {
                Clipboard.SetDataObject(new DataObject());
                return;
            }
            GoDocument copy = (GoDocument)Activator.CreateInstance(this.document.GetType());
            copy.UndoManager = null;
            copy.MergeLayersFrom(this.document);
            copy.CopyFromCollection(coll, true, false, new SizeF(), null);
            Clipboard.SetDataObject(this.CreateDataObject(coll, copy));
        }

        public DataObject CreateDataObject(IGoCollection coll, GoDocument clipdoc)
        {
            DataObject data = new DataObject();
            data.SetData(clipdoc.DataFormat, clipdoc);
            return data;
        }

        public virtual GoCopyDictionary PasteFromClipboard()
        {
            IDataObject data = Clipboard.GetDataObject();
            GoDocument clip = data != null && this.document != null ? data.GetData(this.document.DataFormat) as GoDocument : null;
            return clip != null ? this.document.CopyFromCollection(clip, false, false, new SizeF(), null) : null;
        }

        // Drags are started from this view with the mouse tools, not through OLE drag and drop.
        public virtual bool IsInternalDragDrop(DragEventArgs evt) { return false; }

        // ---- input: mouse, wheel and keys go to the current tool ----

        // A mouse-driven drag carries drag data as a drop would: each move starts with the move or
        // copy effect, and the release keeps the effect of the last move.
        private void SetInput(MouseEventArgs e, bool down, bool up)
        {
            GoInputEventArgs i = this.LastInput;
            i.ViewPoint = e.Location;
            i.DocPoint = this.ConvertViewToDoc(e.Location);
            i.Buttons = e.Button;
            i.Modifiers = Control.ModifierKeys;
            i.Delta = e.Delta;
            if (down)
                i.DoubleClick = e.Clicks > 1;
            if (!up || i.DragEventArgs == null)
                i.DragEventArgs = new DragEventArgs(null, 0, e.X, e.Y, DragDropEffects.Copy | DragDropEffects.Move,
                    i.Control ? DragDropEffects.Copy : DragDropEffects.Move);
        }

        // Objects dragged in from other controls: the input tells where and with which keys.
        private void SetDragInput(DragEventArgs e)
        {
            GoInputEventArgs i = this.LastInput;
            i.ViewPoint = this.PointToClient(new Point(e.X, e.Y));
            i.DocPoint = this.ConvertViewToDoc(i.ViewPoint);
            i.Modifiers = ((e.KeyState & 8) != 0 ? Keys.Control : 0) | ((e.KeyState & 4) != 0 ? Keys.Shift : 0) | ((e.KeyState & 32) != 0 ? Keys.Alt : 0);
            i.Buttons = ((e.KeyState & 1) != 0 ? MouseButtons.Left : 0) | ((e.KeyState & 2) != 0 ? MouseButtons.Right : 0);
            i.DragEventArgs = e;
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            this.SetDragInput(e);
            base.OnDragEnter(e);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            this.SetDragInput(e);
            // A drag from outside may copy in where the view accepts inserts; handlers may refuse.
            if (!this.IsInternalDragDrop(e))
                e.Effect = this.CanInsertObjects() ? e.AllowedEffect & DragDropEffects.Copy : DragDropEffects.None;
            base.OnDragOver(e);
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            this.SetDragInput(e);
            base.OnDragDrop(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.Focus();
            if (this.editControl != null)
            {
                GoText t = this.editControl.EditedObject as GoText;
                if (t != null)
                    t.DoEndEdit(this);
                else
                    this.EditControl = null;
            }
            this.SetInput(e, true, false);
            this.FirstInput = new GoInputEventArgs(this.LastInput);
            this.Tool.DoMouseDown();
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            this.SetInput(e, false, false);
            this.Tool.DoMouseMove();
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            this.SetInput(e, false, true);
            this.Tool.DoMouseUp();
            base.OnMouseUp(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            this.SetInput(e, false, false);
            this.DoMouseWheel();
            base.OnMouseWheel(e);
        }

        public virtual void DoMouseWheel() { this.Tool.DoMouseWheel(); }

        public virtual void DoWheel(GoInputEventArgs evt)
        {
            int lines = -evt.Delta / 120;
            if (evt.Shift)
                this.ScrollLine(lines, 0);
            else
                this.ScrollLine(0, lines);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            this.LastInput.Key = e.KeyCode;
            this.LastInput.Modifiers = e.Modifiers;
            this.DoKeyDown();
            base.OnKeyDown(e);
        }

        public virtual void DoKeyDown() { this.Tool.DoKeyDown(); }

        // Shows the tool tip of the object under the mouse and tells it that the mouse is over it.
        internal void DoHover()
        {
            GoObject o = this.PickObject(true, false, this.LastInput.DocPoint, false);
            string tip = null;
            for (GoObject p = o; p != null && tip == null; p = p.Parent)
                tip = p.GetToolTip(this);
            for (GoObject p = o; p != null && !p.OnMouseOver(this.LastInput, this); p = p.Parent)
            {
            }
            if (tip != this.shownToolTip)
            {
                this.shownToolTip = tip;
                this.ToolTip.SetToolTip(this, tip);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.autoScrollTimer.Dispose();
                // A view being disposed leaves its document without raising selection events.
                if (this.document != null)
                {
                    this.document.Changed -= this.OnDocumentChanged;
                    this.document.RemoveView(this);
                    this.document = null;
                }
            }
            base.Dispose(disposing);
        }
    }

    // Shows the whole document of the observed view at a small scale with a frame around the part
    // the observed view shows; dragging the frame scrolls the observed view.
    public class GoOverview : GoView
    {
        private GoView observed;

        public GoOverview()
        {
            this.DocScale = 0.125f;
            this.AllowSelect = this.AllowMove = this.AllowCopy = this.AllowDelete = this.AllowInsert = false;
        }

        public GoView Observed
        {
            get { return this.observed; }
            set
            {
                if (this.observed == value)
                    return;
                if (this.observed != null)
                    this.observed.PropertyChanged -= this.ObservedChanged;
                this.observed = value;
                this.Document = value != null ? value.Document : null;
                if (value != null)
                    value.PropertyChanged += this.ObservedChanged;
                this.Invalidate();
            }
        }

        private void ObservedChanged(object sender, PropertyChangedEventArgs e) { this.Invalidate(); }

        protected override void OnDocumentChanged(object sender, GoChangedEventArgs e)
        {
            base.OnDocumentChanged(sender, e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.observed == null)
                return;
            SizeF vis = this.observed.ConvertViewToDoc(this.observed.ClientSize);
            Rectangle r = this.ConvertDocToView(new RectangleF(this.observed.DocPosition, vis));
            using (Pen p = new Pen(Color.Magenta, 2))
                e.Graphics.DrawRectangle(p, r);
        }

        private void MoveObserved(Point viewPoint)
        {
            if (this.observed == null)
                return;
            SizeF vis = this.observed.ConvertViewToDoc(this.observed.ClientSize);
            PointF c = this.ConvertViewToDoc(viewPoint);
            this.observed.DocPosition = new PointF(c.X - vis.Width / 2, c.Y - vis.Height / 2);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                this.MoveObserved(e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                this.MoveObserved(e.Location);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
        }
    }
}
