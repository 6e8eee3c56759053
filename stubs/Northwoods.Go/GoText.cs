// Stands in for the Northwoods GoDiagram library for WinForms: text objects and their in-place
// editing through a WinForms control (GoControl), as the graphic editor (024) uses them.
namespace Northwoods.Go
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    public enum GoTextEditorStyle
    {
        TextBox,
        ComboBox,
    }

    [Serializable]
    public class GoText : GoObject
    {
        private static readonly Graphics Measurer = Graphics.FromImage(new Bitmap(1, 1));

        private string text = string.Empty;
        private Font font = new Font(FontFamily.GenericSansSerif, 10);
        private bool autoResizes = true;
        [NonSerialized]
        private GoControl editor;
        [NonSerialized]
        private GoView editingView;

        public GoText()
        {
            this.Alignment = TopLeft;
            this.TextColor = Color.Black;
            this.BackgroundColor = Color.White;
            this.TransparentBackground = true;
            this.WrappingWidth = 150;
            this.Resizable = false;
            this.UpdateSize();
        }

        public virtual string Text
        {
            get { return this.text; }
            set
            {
                value = value ?? string.Empty;
                if (value == this.text)
                    return;
                string old = this.text;
                this.text = value;
                this.Changed(ChangedText, 0, old, NullRect, 0, value, NullRect);
                this.UpdateSize();
            }
        }

        public Font Font { get { return this.font; } set { this.font = value ?? this.font; this.UpdateSize(); } }
        public float FontSize { get { return this.font.SizeInPoints; } set { this.Font = new Font(this.font.FontFamily, value, this.font.Style); } }
        public bool Bold { get { return this.font.Bold; } set { this.Font = new Font(this.font, value ? this.font.Style | FontStyle.Bold : this.font.Style & ~FontStyle.Bold); } }
        public bool AutoResizes { get { return this.autoResizes; } set { this.autoResizes = value; this.UpdateSize(); } }
        public int Alignment { get; set; }
        public Color TextColor { get; set; }
        public Color BackgroundColor { get; set; }
        public bool TransparentBackground { get; set; }
        public bool Bordered { get; set; }
        public bool Multiline { get; set; }
        public bool Wrapping { get; set; }
        public float WrappingWidth { get; set; }
        public bool Clipping { get; set; }
        /// <summary>
        /// Nothing in this stub reads Editable, and this GoText has no click handling, so only a
        /// direct call to DoBeginEdit starts editing. In GoDiagram, a click on an editable text
        /// begins editing.
        /// </summary>
        public bool Editable { get; set; }
        public bool ResizesRealtime { get; set; }
        public GoTextEditorStyle EditorStyle { get; set; }
        public IList Choices { get; set; }
        /// <summary>
        /// Minimum and Maximum are only stored here, and the editor style offers no numeric editor
        /// that would use them. GoDiagram has a numeric up-down editor style that keeps input
        /// within these bounds.
        /// </summary>
        public int Minimum { get; set; }
        public int Maximum { get; set; }

        public override PointF Location
        {
            get { return this.GetSpotLocation(this.Alignment); }
            set { this.SetSpotLocation(this.Alignment, value); }
        }

        private StringFormat MakeFormat()
        {
            StringFormat f = new StringFormat();
            int a = this.Alignment;
            f.Alignment = a == TopLeft || a == MiddleLeft || a == BottomLeft ? StringAlignment.Near
                : a == TopRight || a == MiddleRight || a == BottomRight ? StringAlignment.Far : StringAlignment.Center;
            f.LineAlignment = a == TopLeft || a == TopCenter || a == TopRight ? StringAlignment.Near
                : a == BottomLeft || a == BottomCenter || a == BottomRight ? StringAlignment.Far : StringAlignment.Center;
            if (!this.Wrapping)
                f.FormatFlags |= StringFormatFlags.NoWrap;
            return f;
        }

        private string ShownText { get { return this.Multiline ? this.text : this.text.Replace("\r\n", " ").Replace('\n', ' '); } }

        // Keeps the bounds fitting the text, with the aligned spot staying in place.
        private void UpdateSize()
        {
            if (!this.autoResizes)
                return;
            SizeF s;
            using (StringFormat f = this.MakeFormat())
            lock (Measurer)
                s = Measurer.MeasureString(this.ShownText.Length == 0 ? " " : this.ShownText, this.font, this.Wrapping ? (int)this.WrappingWidth : int.MaxValue, f);
            if (this.ShownText.Length == 0)
                s.Width = 0;
            PointF p = this.Location;
            this.Size = new SizeF((float)Math.Ceiling(s.Width), (float)Math.Ceiling(s.Height));
            this.Location = p;
        }

        public override void Paint(Graphics g, GoView view)
        {
            RectangleF b = this.Bounds;
            if (view != null && this.font.SizeInPoints * view.DocScale < 3 && this.PaintGreek(g, view))
                return;
            if (!this.TransparentBackground)
                using (SolidBrush br = new SolidBrush(this.BackgroundColor))
                    g.FillRectangle(br, b);
            if (this.Bordered)
                using (Pen p = new Pen(this.TextColor))
                    g.DrawRectangle(p, b.X, b.Y, b.Width, b.Height);
            Region clip = null;
            if (this.Clipping)
            {
                clip = g.Clip;
                g.IntersectClip(b);
            }
            using (StringFormat f = this.MakeFormat())
            using (SolidBrush br = new SolidBrush(this.TextColor))
                g.DrawString(this.ShownText, this.font, br, b, f);
            if (clip != null)
                g.Clip = clip;
        }

        public override bool PaintGreek(Graphics g, GoView view)
        {
            RectangleF b = this.Bounds;
            using (Pen p = new Pen(this.TextColor))
                g.DrawLine(p, b.X, b.Y + b.Height / 2, b.Right, b.Y + b.Height / 2);
            return true;
        }

        public override void ChangeValue(GoChangedEventArgs e, bool undo)
        {
            if (e.SubHint == ChangedText)
                this.Text = (string)e.GetValue(undo);
            else
                base.ChangeValue(e, undo);
        }

        public virtual GoControl Editor { get { return this.editor; } }

        public virtual GoControl CreateEditor(GoView view)
        {
            GoControl c = new GoControl();
            RectangleF b = this.Bounds;
            c.Bounds = new RectangleF(b.X, b.Y, Math.Max(b.Width + 4, 20), Math.Max(b.Height + 4, 12));
            return c;
        }

        public virtual void DoBeginEdit(GoView view)
        {
            if (view == null || this.editor != null)
                return;
            view.StartTransaction();
            this.RemoveSelectionHandles(view.Selection);
            this.editor = this.CreateEditor(view);
            this.editor.EditedObject = this;
            this.editingView = view;
            view.EditControl = this.editor;
            Control c = this.editor.GetControl(view);
            if (c != null)
            {
                c.KeyDown += this.EditorKeyDown;
                c.Focus();
            }
        }

        private void EditorKeyDown(object sender, KeyEventArgs e)
        {
            if (this.editingView == null)
                return;
            if (e.KeyCode == Keys.Escape)
                ((Control)sender).Text = this.text;
            if (e.KeyCode == Keys.Escape || (e.KeyCode == Keys.Return && (!this.Multiline || e.Control)))
            {
                e.SuppressKeyPress = true;
                this.DoEndEdit(this.editingView);
            }
        }

        public virtual void DoEdit(GoView view, string oldtext, string newtext)
        {
            this.Text = newtext;
        }

        public virtual void DoEndEdit(GoView view)
        {
            GoControl ed = this.editor;
            if (ed == null)
                return;
            Control c = ed.FindControl(view);
            string newText = c != null ? c.Text : this.text;
            if (c != null)
                c.KeyDown -= this.EditorKeyDown;
            this.editor = null;
            this.editingView = null;
            ed.EditedObject = null;
            if (view == null)
                return;
            view.EditControl = null;
            if (newText != this.text)
            {
                this.DoEdit(view, this.text, newText);
                view.RaiseObjectEdited(this);
            }
            view.FinishTransaction("Text Edit");
            view.Focus();
        }

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            GoText copy = (GoText)base.CopyObject(env);
            copy.editor = null;
            copy.editingView = null;
            return copy;
        }
    }

    // An object standing for a WinForms control shown over the view at the object's bounds.
    [Serializable]
    public class GoControl : GoObject
    {
        [NonSerialized]
        private Dictionary<GoView, Control> controls;

        public GoObject EditedObject { get; set; }

        // The view the control is shown in.
        public override GoView View
        {
            get
            {
                if (this.controls != null)
                    foreach (GoView v in this.controls.Keys)
                        return v;
                return null;
            }
        }

        public Control GetControl(GoView view)
        {
            if (view == null)
                return null;
            Control c = this.FindControl(view);
            if (c == null)
            {
                c = this.CreateControl(view);
                if (this.controls == null)
                    this.controls = new Dictionary<GoView, Control>();
                this.controls[view] = c;
                c.Bounds = view.ConvertDocToView(this.Bounds);
                view.Controls.Add(c);
            }
            return c;
        }

        internal Control FindControl(GoView view)
        {
            Control c;
            return view != null && this.controls != null && this.controls.TryGetValue(view, out c) ? c : null;
        }

        internal void RemoveControl(GoView view)
        {
            Control c = this.FindControl(view);
            if (c == null)
                return;
            this.controls.Remove(view);
            view.Controls.Remove(c);
            c.Dispose();
        }

        internal void UpdateBounds(GoView view)
        {
            Control c = this.FindControl(view);
            if (c != null)
                c.Bounds = view.ConvertDocToView(this.Bounds);
        }

        protected override void OnBoundsChanged(RectangleF old)
        {
            if (this.controls != null)
                foreach (GoView v in new List<GoView>(this.controls.Keys))
                    this.UpdateBounds(v);
        }

        // A text box or combo box holding the edited text.
        protected virtual Control CreateControl(GoView view)
        {
            GoText t = this.EditedObject as GoText;
            Control c;
            if (t != null && t.EditorStyle == GoTextEditorStyle.ComboBox)
            {
                ComboBox cb = new ComboBox();
                if (t.Choices != null)
                    foreach (object o in t.Choices)
                        cb.Items.Add(o);
                c = cb;
            }
            else
            {
                TextBox tb = new TextBox();
                tb.Multiline = t != null && t.Multiline;
                tb.AcceptsReturn = tb.Multiline;
                tb.BorderStyle = BorderStyle.FixedSingle;
                c = tb;
            }
            if (t != null)
            {
                c.Text = t.Text;
                c.Font = new Font(t.Font.FontFamily, Math.Max(1f, t.Font.SizeInPoints * view.DocScale), t.Font.Style);
            }
            return c;
        }
    }
}
