// Stands in for the Northwoods GoDiagram library for WinForms: shapes, strokes, images, buttons and
// handles, painted with System.Drawing, as the graphic editor (024) uses them.
namespace Northwoods.Go
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.Serialization;

    // Pens and solid brushes travel through serialization (the clipboard) by their settings.
    [Serializable]
    internal sealed class PenData
    {
        private Color color;
        private float width;
        private DashStyle dash;

        /// <summary>
        /// Only the pen's color, width and dash style survive a round trip here, and any brush but
        /// a solid one comes back null; GoDiagram's own serialization also keeps caps, joins, dash
        /// patterns and gradient, hatch or texture brushes.
        /// </summary>
        public static PenData From(Pen p) { return p == null ? null : new PenData { color = p.Color, width = p.Width, dash = p.DashStyle }; }
        public Pen ToPen() { return new Pen(this.color, this.width) { DashStyle = this.dash }; }
        public static object FromBrush(Brush b) { SolidBrush sb = b as SolidBrush; return sb != null ? (object)sb.Color : null; }
        public static Brush ToBrush(object o) { return o is Color ? new SolidBrush((Color)o) : null; }
    }

    [Serializable]
    public class GoShape : GoObject
    {
        [NonSerialized]
        private Pen pen = new Pen(Color.Black);
        [NonSerialized]
        private Brush brush;
        private PenData penData;
        private object brushData;

        [OnSerializing]
        private void SaveDrawing(StreamingContext c) { this.penData = PenData.From(this.pen); this.brushData = PenData.FromBrush(this.brush); }

        [OnDeserialized]
        private void LoadDrawing(StreamingContext c) { this.pen = this.penData != null ? this.penData.ToPen() : null; this.brush = PenData.ToBrush(this.brushData); }

        /// <summary>
        /// Setting the pen or brush only repaints in this stub and records no change for undo;
        /// GoDiagram's GoShape records a change for each.
        /// </summary>
        public Pen Pen { get { return this.pen; } set { this.pen = value; this.InvalidateViews(); } }
        public Brush Brush { get { return this.brush; } set { this.brush = value; this.InvalidateViews(); } }
        public bool Shadowed { get; set; }

        internal static readonly SizeF ShadowOffset = new SizeF(3, 3);
        internal static readonly Brush ShadowBrush = new SolidBrush(Color.FromArgb(127, Color.Gray));

        public static void DrawLine(Graphics g, GoView view, Pen pen, float x1, float y1, float x2, float y2)
        {
            if (pen != null)
                g.DrawLine(pen, x1, y1, x2, y2);
        }

        public static void DrawRectangle(Graphics g, GoView view, Pen pen, Brush brush, float x, float y, float w, float h)
        {
            if (brush != null)
                g.FillRectangle(brush, x, y, w, h);
            if (pen != null)
                g.DrawRectangle(pen, x, y, w, h);
        }

        public static void DrawEllipse(Graphics g, GoView view, Pen pen, Brush brush, float x, float y, float w, float h)
        {
            if (brush != null)
                g.FillEllipse(brush, x, y, w, h);
            if (pen != null)
                g.DrawEllipse(pen, x, y, w, h);
        }

        // The outline of the shape in document coordinates; the shapes paint, shadow and pick by it.
        internal virtual GraphicsPath MakePath()
        {
            GraphicsPath p = new GraphicsPath();
            p.AddRectangle(this.Bounds);
            return p;
        }

        public override void Paint(Graphics g, GoView view)
        {
            using (GraphicsPath path = this.MakePath())
            {
                if (this.Shadowed)
                {
                    using (Matrix m = new Matrix())
                    using (GraphicsPath shadow = (GraphicsPath)path.Clone())
                    {
                        m.Translate(ShadowOffset.Width, ShadowOffset.Height);
                        shadow.Transform(m);
                        g.FillPath(ShadowBrush, shadow);
                    }
                }
                if (this.brush != null)
                    g.FillPath(this.brush, path);
                if (this.pen != null)
                    g.DrawPath(this.pen, path);
            }
        }

        public override RectangleF ExpandPaintBounds(RectangleF rect, GoView view)
        {
            float w = this.pen != null ? this.pen.Width / 2 + 1 : 1;
            rect.Inflate(w, w);
            if (this.Shadowed)
                rect = RectangleF.Union(rect, new RectangleF(rect.X + ShadowOffset.Width, rect.Y + ShadowOffset.Height, rect.Width, rect.Height));
            return rect;
        }
    }

    [Serializable]
    public class GoRectangle : GoShape
    {
    }

    [Serializable]
    public class GoRoundedRectangle : GoShape
    {
        /// <summary>
        /// The corner is fixed at 10 by 10 in this stub; GoDiagram's GoRoundedRectangle lets it be
        /// set through its Corner property.
        /// </summary>
        private static readonly SizeF Corner = new SizeF(10, 10);

        internal override GraphicsPath MakePath()
        {
            RectangleF b = this.Bounds;
            float cw = Math.Min(Corner.Width * 2, b.Width), ch = Math.Min(Corner.Height * 2, b.Height);
            GraphicsPath p = new GraphicsPath();
            if (cw <= 0 || ch <= 0)
            {
                p.AddRectangle(b);
                return p;
            }
            p.AddArc(b.X, b.Y, cw, ch, 180, 90);
            p.AddArc(b.Right - cw, b.Y, cw, ch, 270, 90);
            p.AddArc(b.Right - cw, b.Bottom - ch, cw, ch, 0, 90);
            p.AddArc(b.X, b.Bottom - ch, cw, ch, 90, 90);
            p.CloseFigure();
            return p;
        }
    }

    [Serializable]
    public class GoEllipse : GoShape
    {
        /// <summary>
        /// Nothing here overrides ContainsPoint, so an ellipse is hit anywhere in its bounding
        /// rectangle, corners included; GoDiagram's GoEllipse tests the ellipse itself.
        /// </summary>
        internal override GraphicsPath MakePath()
        {
            GraphicsPath p = new GraphicsPath();
            p.AddEllipse(this.Bounds);
            return p;
        }
    }

    [Serializable]
    public class GoDiamond : GoShape
    {
        internal override GraphicsPath MakePath()
        {
            RectangleF b = this.Bounds;
            float cx = b.X + b.Width / 2, cy = b.Y + b.Height / 2;
            GraphicsPath p = new GraphicsPath();
            p.AddPolygon(new[] { new PointF(cx, b.Y), new PointF(b.Right, cy), new PointF(cx, b.Bottom), new PointF(b.X, cy) });
            return p;
        }
    }

    // A shape given by points; moving or resizing it moves or scales the points.
    [Serializable]
    public class GoPolygon : GoShape
    {
        internal List<PointF> points = new List<PointF>();
        [NonSerialized]
        private bool settingPoints;

        public int PointsCount { get { return this.points.Count; } }
        public PointF GetPoint(int i) { return this.points[i]; }

        public void AddPoint(PointF p)
        {
            PointF[] old = this.points.ToArray();
            this.points.Add(p);
            this.PointsChanged(old);
        }

        public void AddPoint(float x, float y) { this.AddPoint(new PointF(x, y)); }

        public void ClearPoints()
        {
            PointF[] old = this.points.ToArray();
            this.points.Clear();
            this.PointsChanged(old);
        }

        private void PointsChanged(PointF[] old)
        {
            this.Changed(ChangedPoints, 0, old, NullRect, 0, this.points.ToArray(), NullRect);
            this.settingPoints = true;
            try
            {
                this.Bounds = this.ComputeBounds();
            }
            finally
            {
                this.settingPoints = false;
            }
        }

        protected virtual RectangleF ComputeBounds()
        {
            if (this.points.Count == 0)
                return new RectangleF(this.Position, SizeF.Empty);
            float x1 = float.MaxValue, y1 = float.MaxValue, x2 = float.MinValue, y2 = float.MinValue;
            foreach (PointF p in this.points)
            {
                x1 = Math.Min(x1, p.X); y1 = Math.Min(y1, p.Y); x2 = Math.Max(x2, p.X); y2 = Math.Max(y2, p.Y);
            }
            return new RectangleF(x1, y1, x2 - x1, y2 - y1);
        }

        protected override void OnBoundsChanged(RectangleF old)
        {
            if (!this.settingPoints)
                this.MovePoints(old, this.Bounds);
        }

        private void MovePoints(RectangleF old, RectangleF b)
        {
            float sx = old.Width > 0 ? b.Width / old.Width : 1, sy = old.Height > 0 ? b.Height / old.Height : 1;
            for (int i = 0; i < this.points.Count; i++)
                this.points[i] = new PointF(b.X + (this.points[i].X - old.X) * sx, b.Y + (this.points[i].Y - old.Y) * sy);
        }

        public override void ChangeValue(GoChangedEventArgs e, bool undo)
        {
            if (e.SubHint == ChangedBounds)
                this.MovePoints(this.Bounds, e.GetRect(undo));
            if (e.SubHint != ChangedPoints)
            {
                base.ChangeValue(e, undo);
                return;
            }
            this.points = new List<PointF>((PointF[])e.GetValue(undo));
            this.InvalidateViews();
        }

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            GoPolygon copy = (GoPolygon)base.CopyObject(env);
            copy.points = new List<PointF>(this.points);
            return copy;
        }

        internal override GraphicsPath MakePath()
        {
            GraphicsPath p = new GraphicsPath();
            if (this.points.Count > 1)
                p.AddPolygon(this.points.ToArray());
            return p;
        }
    }

    [Serializable]
    public class GoStroke : GoPolygon
    {
        /// <summary>
        /// The arrowhead width is fixed in this stub; GoDiagram's GoStroke has a settable
        /// ToArrowWidth.
        /// </summary>
        private const float ToArrowWidth = 8;

        public GoStroke()
        {
            this.ToArrowLength = 10;
        }

        [NonSerialized]
        private Pen highlightPen;
        private PenData highlightPenData;

        [OnSerializing]
        private void SaveHighlight(StreamingContext c) { this.highlightPenData = PenData.From(this.highlightPen); }

        [OnDeserialized]
        private void LoadHighlight(StreamingContext c) { this.highlightPen = this.highlightPenData != null ? this.highlightPenData.ToPen() : null; }

        public bool ToArrow { get; set; }
        public float ToArrowLength { get; set; }
        public virtual bool Highlight { get; set; }
        public Pen HighlightPen { get { return this.highlightPen; } set { this.highlightPen = value; } }
        public bool HighlightWhenSelected { get; set; }
        public virtual float PickMargin { get { return 3; } }

        public virtual PointF ToArrowEndPoint
        {
            get { return this.PointsCount > 0 ? this.GetPoint(this.PointsCount - 1) : this.Position; }
        }

        internal override GraphicsPath MakePath()
        {
            GraphicsPath p = new GraphicsPath();
            if (this.points.Count > 1)
                p.AddLines(this.points.ToArray());
            return p;
        }

        public override void Paint(Graphics g, GoView view)
        {
            if (this.points.Count < 2)
                return;
            bool hl = this.Highlight || (this.HighlightWhenSelected && view != null && view.Selection.Contains(this));
            using (GraphicsPath path = this.MakePath())
            {
                if (hl && this.HighlightPen != null)
                    g.DrawPath(this.HighlightPen, path);
                if (this.Pen != null)
                    g.DrawPath(this.Pen, path);
            }
            if (this.ToArrow && this.Pen != null)
            {
                PointF a = this.GetPoint(this.PointsCount - 2), b = this.GetPoint(this.PointsCount - 1), end = this.ToArrowEndPoint;
                double len = Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));
                if (len > 0)
                {
                    float ux = (float)((b.X - a.X) / len), uy = (float)((b.Y - a.Y) / len);
                    float bx = end.X - ux * this.ToArrowLength, by = end.Y - uy * this.ToArrowLength, hw = ToArrowWidth / 2;
                    using (SolidBrush br = new SolidBrush(this.Pen.Color))
                        g.FillPolygon(br, new[] { end, new PointF(bx - uy * hw, by + ux * hw), new PointF(bx + uy * hw, by - ux * hw) });
                }
            }
        }

        public override bool ContainsPoint(PointF p)
        {
            float m = this.PickMargin + (this.Pen != null ? this.Pen.Width / 2 : 0);
            for (int i = 0; i + 1 < this.points.Count; i++)
                if (DistanceToSegment(p, this.points[i], this.points[i + 1]) <= m)
                    return true;
            return false;
        }

        private static double DistanceToSegment(PointF p, PointF a, PointF b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y, l2 = dx * dx + dy * dy;
            double t = l2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / l2));
            double x = a.X + t * dx - p.X, y = a.Y + t * dy - p.Y;
            return Math.Sqrt(x * x + y * y);
        }

        public override RectangleF ExpandPaintBounds(RectangleF rect, GoView view)
        {
            float w = Math.Max(this.ToArrow ? ToArrowWidth : 0, this.HighlightPen != null ? this.HighlightPen.Width : 0);
            rect.Inflate(w / 2 + 1, w / 2 + 1);
            return base.ExpandPaintBounds(rect, view);
        }
    }

    // Shows the selection of an object: an outline around it.
    [Serializable]
    public class GoHandle : GoShape, IGoHandle
    {
        public GoHandle()
        {
            this.Pen = new Pen(Color.Black, 1);
            this.Selectable = false;
        }

        public GoObject GoObject { get { return this; } }
        public GoObject SelectedObject { get; set; }
    }

    [Serializable]
    public class GoImage : GoObject
    {
        private Image image;

        // The image sets the size; callers size the object afterwards where they need another.
        public Image Image
        {
            get { return this.image; }
            set
            {
                this.image = value;
                if (value != null)
                    this.Size = value.Size;
                this.InvalidateViews();
            }
        }
        /// <summary>
        /// This value is only stored: painting and resizing in this stub ignore it, while GoDiagram
        /// keeps the image's spot at this alignment when its size changes.
        /// </summary>
        public int Alignment { get; set; }
        public bool Editable { get; set; }

        public override void Paint(Graphics g, GoView view)
        {
            if (this.image != null)
                g.DrawImage(this.image, this.Bounds);
        }
    }

    [Serializable]
    public class GoNodeIcon : GoImage
    {
    }

    // A group with a background that reacts to clicks through GoToolAction.
    [Serializable]
    public class GoButton : GoGroup
    {
        private GoObject background;

        public GoButton()
        {
            GoRectangle r = new GoRectangle();
            r.Brush = SystemBrushes.Control;
            r.Selectable = false;
            this.Background = r;
        }

        public GoObject Background
        {
            get { return this.background; }
            set
            {
                if (this.background == value)
                    return;
                if (this.background != null)
                    this.Remove(this.background);
                this.background = value;
                if (value != null)
                    this.InsertBefore(null, value);
            }
        }

        public virtual bool ActionEnabled { get; set; } = true;
        public virtual bool ActionActivated { get; set; }

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            GoButton copy = (GoButton)base.CopyObject(env);
            copy.background = env[this.background] as GoObject;
            return copy;
        }
    }
}
