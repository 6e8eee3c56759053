// Stand-in for the third-party group bar control that the ToolBox (014) shows its categories in:
// a stack of item headers; the selected item's client control fills the space below its header
// and the headers after it sit at the bottom. Written from 014's calls, on a WinForms control.
namespace Syncfusion.Windows.Forms.Tools
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public delegate void ProvideGroupBarItemBrushEventHandler(object sender, ProvideGroupBarItemBrushEventArgs args);

    /// <summary>Asks for the brush a header is filled with; a handler sets BackgroundBrush.</summary>
    public class ProvideGroupBarItemBrushEventArgs : EventArgs
    {
        public ProvideGroupBarItemBrushEventArgs(GroupBarItem item, Rectangle bounds)
        {
            this.GroupBarItem = item;
            this.Bounds = bounds;
        }

        public GroupBarItem GroupBarItem { get; private set; }

        public Rectangle Bounds { get; private set; }

        public Brush BackgroundBrush { get; set; }
    }

    /// <summary>One header of a group bar and the control shown when it is selected.</summary>
    public class GroupBarItem
    {
        private string text = string.Empty;
        private Color foreColor = Color.Empty;

        internal GroupBar Owner { get; set; }

        public Control Client { get; set; }

        public object Tag { get; set; }

        public Font Font { get; set; }

        public BorderColors ClientBorderColors { get; set; }

        public string Text
        {
            get { return this.text; }
            set { this.text = value ?? string.Empty; this.Owner?.Invalidate(); }
        }

        public Color ForeColor
        {
            get { return this.foreColor; }
            set { this.foreColor = value; this.Owner?.Invalidate(); }
        }
    }

    /// <summary>The items of a group bar; changes lay the bar out again.</summary>
    public class GroupBarItemCollection : Collection<GroupBarItem>
    {
        private readonly GroupBar owner;

        internal GroupBarItemCollection(GroupBar owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, GroupBarItem item)
        {
            base.InsertItem(index, item);
            item.Owner = this.owner;
            this.owner.ItemInserted(index);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
            this.owner.ItemRemoved(index);
        }

        protected override void SetItem(int index, GroupBarItem item)
        {
            this[index].Owner = null;
            base.SetItem(index, item);
            item.Owner = this.owner;
            this.owner.PerformLayout();
        }

        protected override void ClearItems()
        {
            foreach (GroupBarItem item in this)
            {
                item.Owner = null;
            }

            base.ClearItems();
            this.owner.ItemRemoved(-1);
        }
    }

    /// <summary>A bar of item headers; clicking a header selects its item and shows its client.</summary>
    public class GroupBar : Control, ISupportInitialize
    {
        private const int HeaderHeight = 24;

        private int selectedItem = -1;
        private int hotItem = -1;
        private VisualStyle visualStyle = VisualStyle.Default;

        public GroupBar()
        {
            this.GroupBarItems = new GroupBarItemCollection(this);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public event EventHandler GroupBarItemSelected;

        public event ProvideGroupBarItemBrushEventHandler ProvideGroupBarItemBrush;

        public GroupBarItemCollection GroupBarItems { get; private set; }

        public VisualStyle VisualStyle
        {
            get { return this.visualStyle; }
            set { this.visualStyle = value; this.Invalidate(); }
        }

        /// <summary>The index of the selected item; -1 while the bar has no items.</summary>
        public int SelectedItem
        {
            get
            {
                return this.selectedItem;
            }

            set
            {
                if (value < -1 || value >= this.GroupBarItems.Count)
                {
                    throw new ArgumentOutOfRangeException("value");
                }

                if (value != this.selectedItem)
                {
                    this.selectedItem = value;
                    this.PerformLayout();
                    this.Invalidate();
                    this.GroupBarItemSelected?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            this.PerformLayout();
        }

        /// <summary>The header of the item at index: those up to the selected one at the top, the rest at the bottom.</summary>
        public Rectangle GetHeaderBounds(int index)
        {
            int y = index <= this.selectedItem
                ? index * HeaderHeight
                : this.ClientSize.Height - ((this.GroupBarItems.Count - index) * HeaderHeight);
            return new Rectangle(0, y, this.ClientSize.Width, HeaderHeight);
        }

        internal void ItemInserted(int index)
        {
            // The selected item stays selected; the first item becomes selected.
            if (this.selectedItem < 0 || index <= this.selectedItem)
            {
                this.selectedItem++;
            }

            this.PerformLayout();
            this.Invalidate();
        }

        internal void ItemRemoved(int index)
        {
            if (index < 0 || index < this.selectedItem || this.selectedItem >= this.GroupBarItems.Count)
            {
                this.selectedItem = index < 0 ? -1 : this.selectedItem - 1;
            }

            if (this.selectedItem < 0 && this.GroupBarItems.Count > 0)
            {
                this.selectedItem = 0;
            }

            this.PerformLayout();
            this.Invalidate();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            Rectangle area = this.ClientArea();
            for (int i = 0; i < this.GroupBarItems.Count; i++)
            {
                Control client = this.GroupBarItems[i].Client;
                if (client != null && client.Parent == this)
                {
                    if (i == this.selectedItem)
                    {
                        Rectangle bounds = area;
                        bounds.Inflate(-1, -1);
                        client.Bounds = bounds;
                    }

                    client.Visible = i == this.selectedItem;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.Clear(this.BackColor);
            Office2007Colors colors = Office2007Colors.Default;
            Color border = this.visualStyle == VisualStyle.Office2007 ? colors.GroupBarBorderColor : SystemColors.ControlDark;

            for (int i = 0; i < this.GroupBarItems.Count; i++)
            {
                GroupBarItem item = this.GroupBarItems[i];
                Rectangle bounds = this.GetHeaderBounds(i);
                ProvideGroupBarItemBrushEventArgs args = new ProvideGroupBarItemBrushEventArgs(item, bounds);
                this.ProvideGroupBarItemBrush?.Invoke(this, args);
                using (Brush brush = args.BackgroundBrush ?? this.HeaderBrush(bounds, i))
                {
                    g.FillRectangle(brush, bounds);
                }

                using (Pen pen = new Pen(border))
                {
                    g.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                }

                Color textColor = item.ForeColor;
                if (textColor.IsEmpty)
                {
                    textColor = this.visualStyle == VisualStyle.Office2007 ? colors.GroupBarItemTextColor : this.ForeColor;
                }

                Rectangle textBounds = Rectangle.Inflate(bounds, -6, 0);
                TextRenderer.DrawText(g, item.Text, item.Font ?? this.Font, textBounds, textColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            }

            if (this.selectedItem >= 0)
            {
                BorderColors clientBorder = this.GroupBarItems[this.selectedItem].ClientBorderColors;
                Rectangle area = this.ClientArea();
                if (clientBorder != null && area.Height > 0)
                {
                    DrawLine(g, clientBorder.Left, area.Left, area.Top, area.Left, area.Bottom - 1);
                    DrawLine(g, clientBorder.Top, area.Left, area.Top, area.Right - 1, area.Top);
                    DrawLine(g, clientBorder.Right, area.Right - 1, area.Top, area.Right - 1, area.Bottom - 1);
                    DrawLine(g, clientBorder.Bottom, area.Left, area.Bottom - 1, area.Right - 1, area.Bottom - 1);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            int index = this.HeaderAt(e.Location);
            if (index >= 0 && e.Button == MouseButtons.Left)
            {
                this.SelectedItem = index;
            }

            base.OnMouseDown(e);
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            // Dragging over a header opens its item, so a drag can reach another item's client.
            base.OnDragOver(drgevent);
            int index = this.HeaderAt(this.PointToClient(new Point(drgevent.X, drgevent.Y)));
            if (index >= 0)
            {
                this.SelectedItem = index;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            this.SetHotItem(this.HeaderAt(e.Location));
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.SetHotItem(-1);
        }

        private static void DrawLine(Graphics g, Color color, int x1, int y1, int x2, int y2)
        {
            using (Pen pen = new Pen(color))
            {
                g.DrawLine(pen, x1, y1, x2, y2);
            }
        }

        /// <summary>The space between the selected item's header and the headers below it.</summary>
        private Rectangle ClientArea()
        {
            int top = (this.selectedItem + 1) * HeaderHeight;
            int bottom = this.ClientSize.Height - ((this.GroupBarItems.Count - this.selectedItem - 1) * HeaderHeight);
            return new Rectangle(0, top, this.ClientSize.Width, Math.Max(0, bottom - top));
        }

        private int HeaderAt(Point point)
        {
            for (int i = 0; i < this.GroupBarItems.Count; i++)
            {
                if (this.GetHeaderBounds(i).Contains(point))
                {
                    return i;
                }
            }

            return -1;
        }

        private void SetHotItem(int index)
        {
            if (index != this.hotItem)
            {
                this.hotItem = index;
                this.Invalidate();
            }
        }

        /// <summary>The header fill of the visual style: selected, hovered or normal.</summary>
        private Brush HeaderBrush(Rectangle bounds, int index)
        {
            Office2007Colors c = Office2007Colors.Default;
            bool selected = index == this.selectedItem, hot = index == this.hotItem;
            switch (this.visualStyle)
            {
                case VisualStyle.Office2007:
                    Color light = selected ? (hot ? c.GroupBarSelectedHighlightColorLight : c.GroupBarSelectedColorLight) : hot ? c.GroupBarHighlightColorLight : c.GroupBarHeaderColorLight;
                    Color dark = selected ? (hot ? c.GroupBarSelectedHighlightColorDark : c.GroupBarSelectedColorDark) : hot ? c.GroupBarHighlightColorDark : c.GroupBarHeaderColorDark;
                    return new LinearGradientBrush(bounds, light, dark, LinearGradientMode.Vertical);
                case VisualStyle.Office2003:
                    return new LinearGradientBrush(bounds, SystemColors.ControlLightLight, hot ? SystemColors.ControlDark : SystemColors.Control, LinearGradientMode.Vertical);
                case VisualStyle.OfficeXP:
                    return new SolidBrush(hot ? SystemColors.ControlLight : SystemColors.Control);
                default:
                    return new SolidBrush(SystemColors.Control);
            }
        }
    }
}
