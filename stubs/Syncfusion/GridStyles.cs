// Stand-in for the grid library's cell styles, sizes and cell models/renderers
// (Syncfusion.Drawing, Syncfusion.Windows.Forms.Grid), the members that 019 SignalInfoView calls.
namespace Syncfusion.Drawing
{
    using System.Drawing;

    /// <summary>A cell's background fill; here a solid colour.</summary>
    public class BrushInfo
    {
        public BrushInfo(Color color)
        {
            this.BackColor = color;
        }

        public Color BackColor { get; private set; }
    }
}

namespace Syncfusion.Windows.Forms.Grid
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Syncfusion.Drawing;

    public enum GridDirectionType
    {
        Left,
        Right,
        Up,
        Down,
    }

    [Flags]
    public enum GridResizeToFitOptions
    {
        None = 0,
        NoShrinkSize = 1,
    }

    [Flags]
    public enum GridSetCurrentCellOptions
    {
        None = 0,
        EnsureVisible = 1,
        Invalidate = 2,
    }

    public enum GridVerticalAlignment
    {
        Top,
        Middle,
        Bottom,
    }

    /// <summary>A range of rows: one row or the whole table.</summary>
    public class GridRangeInfo
    {
        /// <summary>
        /// Only rows are kept here; the library's range also holds left and right columns and a
        /// range type, which this stub leaves out.
        /// </summary>
        private GridRangeInfo(int top, int bottom)
        {
            this.Top = top;
            this.Bottom = bottom;
        }

        public int Top { get; private set; }

        public int Bottom { get; private set; }

        public static GridRangeInfo Row(int rowIndex)
        {
            return new GridRangeInfo(rowIndex, rowIndex);
        }

        public static GridRangeInfo Table()
        {
            return new GridRangeInfo(0, int.MaxValue);
        }
    }

    public class GridFontInfo
    {
        internal bool? bold;
        internal string facename;
        internal float size;

        public bool Bold
        {
            get { return this.bold ?? false; }
            set { this.bold = value; }
        }

        public string Facename
        {
            get { return this.facename; }
            set { this.facename = value; }
        }

        public float Size
        {
            get { return this.size; }
            set { this.size = value; }
        }

        internal void Merge(GridFontInfo other)
        {
            this.bold = other.bold ?? this.bold;
            this.facename = other.facename ?? this.facename;
            this.size = other.size > 0 ? other.size : this.size;
        }

        internal Font ToFont(Font baseFont)
        {
            return new Font(this.facename ?? baseFont.FontFamily.Name, this.size > 0 ? this.size : baseFont.Size, this.Bold ? FontStyle.Bold : FontStyle.Regular);
        }
    }

    /// <summary>
    /// A cell's style. Only the values set on it count when it is laid over another style
    /// (ModifyStyle), so table, column and per-cell styles combine.
    /// </summary>
    public class GridStyleInfo
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Color BackColor { get { return this.Get("BackColor", Color.Empty); } set { this.values["BackColor"] = value; } }

        public bool Themed { get { return this.Get("Themed", true); } set { this.values["Themed"] = value; } }

        public bool Enabled { get { return this.Get("Enabled", true); } set { this.values["Enabled"] = value; } }

        public bool ReadOnly { get { return this.Get("ReadOnly", false); } set { this.values["ReadOnly"] = value; } }

        /// <summary>Whether the Enter key starts a new line in the cell's text box.</summary>
        public bool AllowEnter { get { return this.Get("AllowEnter", false); } set { this.values["AllowEnter"] = value; } }

        /// <summary>Whether the cell's text box grows with its text while editing.</summary>
        public bool AutoSize { get { return this.Get("AutoSize", false); } set { this.values["AutoSize"] = value; } }

        public bool WrapText { get { return this.Get("WrapText", true); } set { this.values["WrapText"] = value; } }

        public string CellType { get { return this.Get("CellType", "TextBox"); } set { this.values["CellType"] = value; } }

        public string CellTipText { get { return this.Get<string>("CellTipText", null); } set { this.values["CellTipText"] = value; } }

        public string Text { get { return this.Get("Text", string.Empty); } set { this.values["Text"] = value; } }

        public BrushInfo Interior { get { return this.Get<BrushInfo>("Interior", null); } set { this.values["Interior"] = value; } }

        public GridVerticalAlignment VerticalAlignment { get { return this.Get("VerticalAlignment", GridVerticalAlignment.Top); } set { this.values["VerticalAlignment"] = value; } }

        public GridFontInfo Font
        {
            get
            {
                GridFontInfo font = this.Get<GridFontInfo>("Font", null);
                if (font == null)
                {
                    this.values["Font"] = font = new GridFontInfo();
                }

                return font;
            }
        }

        public void ModifyStyle(GridStyleInfo style)
        {
            foreach (KeyValuePair<string, object> pair in style.values)
            {
                if (pair.Value is GridFontInfo)
                {
                    this.Font.Merge((GridFontInfo)pair.Value);
                }
                else
                {
                    this.values[pair.Key] = pair.Value;
                }
            }
        }

        private T Get<T>(string key, T fallback)
        {
            object value;
            return this.values.TryGetValue(key, out value) ? (T)value : fallback;
        }
    }

    public class GridRowColSizeEventArgs : EventArgs
    {
        public GridRowColSizeEventArgs(int index, int size)
        {
            this.Index = index;
            this.Size = size;
        }

        public int Index { get; private set; }

        public int Size { get; set; }

        public bool Handled { get; set; }
    }

    public delegate void GridRowColSizeEventHandler(object sender, GridRowColSizeEventArgs e);

    /// <summary>The heights of a grid's rows or the widths of its columns.</summary>
    public class GridModelRowColSizes
    {
        private readonly GridModel model;
        private readonly bool rows;

        internal GridModelRowColSizes(GridModel model, bool rows)
        {
            this.model = model;
            this.rows = rows;
        }

        public int this[int index]
        {
            // This stub only reads sizes; the library's RowHeights and ColWidths can also be set
            // through the indexer.
            get { return this.model.GetSize(this.rows, index); }
        }

        /// <summary>The sum of the sizes from one index to another, both included.</summary>
        public int GetTotal(int from, int to)
        {
            int total = 0;
            for (int i = Math.Max(from, 0); i <= to; i++)
            {
                total += this[i];
            }

            return total;
        }

        /// <summary>Sets the rows of the range to the height their text needs.</summary>
        public void ResizeToFit(GridRangeInfo range, GridResizeToFitOptions options)
        {
            int bottom = Math.Min(range.Bottom, this.model.RowCount);
            for (int row = Math.Max(range.Top, 1); row <= bottom; row++)
            {
                // This stub fits row heights whichever of RowHeights or ColWidths it is called on,
                // whereas the library's ColWidths.ResizeToFit fits column widths.
                this.model.FitRowHeight(row, (options & GridResizeToFitOptions.NoShrinkSize) != 0);
            }

            this.model.OnSizesChanged();
        }

        public void ResizeToFit(GridRangeInfo range)
        {
            this.ResizeToFit(range, GridResizeToFitOptions.None);
        }
    }

    /// <summary>
    /// A grid's data: rows (0 is the header row) and columns (0 is the row header), their sizes,
    /// and the cell models by cell type name.
    /// </summary>
    public abstract class GridModel
    {
        private readonly Dictionary<string, GridCellModelBase> cellModels = new Dictionary<string, GridCellModelBase>();

        protected GridModel()
        {
            this.RowHeights = new GridModelRowColSizes(this, true);
            this.ColWidths = new GridModelRowColSizes(this, false);
            this.cellModels["Static"] = new GridStaticCellModel(this);
            this.cellModels["TextBox"] = new GridTextBoxCellModel(this);
        }

        public event GridRowColSizeEventHandler QueryColWidth;

        public IDictionary<string, GridCellModelBase> CellModels
        {
            get { return this.cellModels; }
        }

        public GridModelRowColSizes RowHeights { get; private set; }

        public GridModelRowColSizes ColWidths { get; private set; }

        /// <summary>The index of the last row.</summary>
        public abstract int RowCount { get; }

        /// <summary>The index of the last column.</summary>
        public abstract int ColCount { get; }

        internal int GetSize(bool rows, int index)
        {
            if (rows)
            {
                return this.GetRowHeight(index);
            }

            GridRowColSizeEventArgs e = new GridRowColSizeEventArgs(index, this.GetDefaultColWidth(index));
            if (this.QueryColWidth != null)
            {
                this.QueryColWidth(this, e);
            }

            return Math.Max(e.Size, 0);
        }

        internal GridCellModelBase GetCellModel(string cellType)
        {
            GridCellModelBase cellModel;
            return this.cellModels.TryGetValue(cellType ?? string.Empty, out cellModel) ? cellModel : this.cellModels["TextBox"];
        }

        internal abstract int GetRowHeight(int row);

        internal abstract int GetDefaultColWidth(int col);

        internal abstract void FitRowHeight(int row, bool noShrink);

        internal abstract void OnSizesChanged();
    }

    /// <summary>A cell type: it gives the renderer that shows and edits the cells of that type.</summary>
    public abstract class GridCellModelBase
    {
        private GridCellRendererBase renderer;

        protected GridCellModelBase(GridModel grid)
        {
            this.Grid = grid;
        }

        public GridModel Grid { get; private set; }

        internal GridCellRendererBase Renderer
        {
            get { return this.renderer ?? (this.renderer = this.CreateRenderer()); }
        }

        protected abstract GridCellRendererBase CreateRenderer();
    }

    public class GridStaticCellModel : GridCellModelBase
    {
        public GridStaticCellModel(GridModel grid)
            : base(grid)
        {
        }

        protected override GridCellRendererBase CreateRenderer()
        {
            return new GridStaticCellRenderer();
        }
    }

    public class GridTextBoxCellModel : GridCellModelBase
    {
        public GridTextBoxCellModel(GridModel grid)
            : base(grid)
        {
        }

        protected override GridCellRendererBase CreateRenderer()
        {
            return new GridTextBoxCellRenderer();
        }
    }

    /// <summary>Shows the current cell; its text is the current cell's text.</summary>
    public abstract class GridCellRendererBase
    {
        private string controlText;

        public bool HasControlText
        {
            get { return this.controlText != null; }
        }

        public string ControlText
        {
            get { return this.controlText ?? string.Empty; }
            set { this.controlText = value; }
        }

        internal virtual bool CanEdit
        {
            get { return false; }
        }
    }

    public class GridStaticCellRenderer : GridCellRendererBase
    {
    }

    /// <summary>Edits the current cell in a text box laid over it.</summary>
    public class GridTextBoxCellRenderer : GridCellRendererBase
    {
        private TextBox textBox;

        public TextBox TextBox
        {
            get { return this.textBox ?? (this.textBox = new GridEditTextBox { BorderStyle = BorderStyle.None, Visible = false }); }
        }

        internal override bool CanEdit
        {
            get { return true; }
        }
    }

    /// <summary>The editing text box: it keeps the keys that move the current cell.</summary>
    internal class GridEditTextBox : TextBox
    {
        protected override bool IsInputKey(Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            return key == Keys.Tab || key == Keys.Escape || (key == Keys.Enter) || base.IsInputKey(keyData);
        }
    }

    public class GridCellClickEventArgs : CancelEventArgs
    {
        public GridCellClickEventArgs(int rowIndex, int colIndex, MouseEventArgs mouseEventArgs)
        {
            this.RowIndex = rowIndex;
            this.ColIndex = colIndex;
            this.MouseEventArgs = mouseEventArgs;
        }

        public int RowIndex { get; private set; }

        public int ColIndex { get; private set; }

        public MouseEventArgs MouseEventArgs { get; private set; }
    }

    public class GridMoveCurrentCellDirectionEventArgs : EventArgs
    {
        public GridMoveCurrentCellDirectionEventArgs(GridDirectionType direction, int rowIndex, int colIndex)
        {
            this.Direction = direction;
            this.RowIndex = rowIndex;
            this.ColIndex = colIndex;
        }

        public GridDirectionType Direction { get; private set; }

        public int RowIndex { get; private set; }

        public int ColIndex { get; private set; }

        /// <summary>Set by a handler that did the move itself.</summary>
        public bool Handled { get; set; }

        /// <summary>Whether the move took place.</summary>
        public bool Result { get; set; }
    }
}
