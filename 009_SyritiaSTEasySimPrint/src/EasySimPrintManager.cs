/*
 * Lays out the sequences of an EasySimData object across printer pages, one PrintOnePage call per
 * page. BeginPrinting must run first: it stores the data, selects the first sequence, sets the
 * first data cell and computes the ratio of the grid control's DPI to the printer's DPI. Each
 * PrintOnePage call scales the page area into grid pixels, draws a title block when the current
 * cell is column 1, row 1, then the fixed headers and as many whole cells as fit. It then moves
 * currentGridCell and currentSequenceIndex on and hands back the unused area in the caller's
 * units. PrintCell, PrintCellCore and PrintDividedCellCore draw through the graphics field that
 * PrintOnePage sets.
 */
namespace Syritia.ST.EasySimPrint
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    ///     Orchestrates printing of data from standard IO file.
    /// </summary>
    internal class EasySimPrintManager
    {
        #region Data

        /// <summary>
        ///     Keeps the index of currently printed sequence.
        /// </summary>
        private int currentSequenceIndex;

        #endregion

        /// <summary>
        ///     Holds the cell from grid view to be printed from next page.
        /// </summary>
        private Point currentGridCell;

        /// <summary>
        /// Set at the start of each PrintOnePage call; the cell drawing helpers use it, so they
        /// only work within such a call.
        /// </summary>
        private Graphics graphics;

        /// <summary>
        /// Reference control DPI divided by printer DPI on X; page coordinates are multiplied by it
        /// to get grid pixels and divided by it to convert back. For example, 96 / 600 gives 0.16,
        /// so a width of 4800 becomes 768.
        /// </summary>
        private double dpiXScaling = 1.0d;

        /// <summary>
        /// Same ratio on Y; both ratios stay 1.0 until BeginPrinting computes them.
        /// </summary>
        private double dpiYScaling = 1.0d;

        /// <summary>
        ///     Source data from standard IO file.
        /// </summary>
        private EasySimData data;

        /// <summary>
        ///     Gets the sequence currently being printed.
        /// </summary>
        private EasySimPrintingGridView CurrentSequence
        {
            // Returns null once the index is past the last sequence. Sequences is backed by a
            // List, so Count() and ElementAt() read its count and indexer directly rather than
            // enumerating.
            get
            {
                EasySimPrintingGridView result = null;
                if (this.currentSequenceIndex < this.data.Sequences.Count())
                {
                    result = this.data.Sequences.ElementAt(this.currentSequenceIndex);
                }

                return result;
            }
        }

        #region Methods

        /// <summary>
        /// Throws ArgumentNullException for either null argument, then resets all paging state so
        /// the same manager can print again.
        /// </summary>
        public void BeginPrinting(EasySimData data, Graphics g)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            if (g == null)
            {
                throw new ArgumentNullException("g");
            }

            this.data = data;
            this.currentSequenceIndex = 0;
            Control referenceControl = null;
            // X of currentGridCell is a column index and Y a row index; starting after the
            // additional header columns and rows keeps those out of the body, since PrintHeaders
            // draws headers on every page.
            if (this.CurrentSequence != null)
            {
                this.currentGridCell = new Point(this.CurrentSequence.AdditionalRowHeadersCount, this.CurrentSequence.AdditionalColumnHeadersCount);
                referenceControl = this.CurrentSequence;
            }
            else
            {
                this.currentGridCell = Point.Empty;
                // With no sequences there is no grid control, so a plain Control supplies the
                // screen DPI.
                referenceControl = new Control();
            }

            // Column widths and row heights come from the grid control in its own pixels, so this
            // ratio converts them to the printer's scale.
            using (Graphics referenceGraphics = referenceControl.CreateGraphics())
            {
                this.dpiXScaling = referenceGraphics.DpiX / g.DpiX;
                this.dpiYScaling = referenceGraphics.DpiY / g.DpiY;
            }
        }

        /// <summary>
        /// Prints data from given sequence. If there's not enough space within page, printing of sequence remains incomplete.
        /// </summary>
        /// <param name="g">Graphics to be used in printing.</param>
        /// <param name="exposeArea">Prining area on current page.</param>
        /// <param name="continueWithPrinting">Indicates whether printing should continue.</param>
        public void PrintOnePage(Graphics g, ref Rectangle exposeArea, out bool continueWithPrinting)
        {
            if (g == null)
            {
                throw new ArgumentNullException("g");
            }

            // Stays false unless the paging logic below finds more to print.
            continueWithPrinting = false;
            this.graphics = g;
            this.graphics.PageUnit = GraphicsUnit.Display;

            // The caller's area is scaled into grid pixels; every measurement below uses these
            // units.
            Rectangle remainingRectangle = new Rectangle((int)(exposeArea.X * this.dpiXScaling), (int)(exposeArea.Y * this.dpiYScaling), (int)(exposeArea.Width * this.dpiXScaling), (int)(exposeArea.Height * this.dpiYScaling));

            // Without data only the message is drawn and continueWithPrinting stays false, so the
            // output is a single page.
            if (this.data == null || this.data.Sequences.Count() == 0)
            {
                this.graphics.DrawString(Resources.NoSimulationDataAvailable, SystemFonts.DefaultFont, Brushes.Black, remainingRectangle.Location);
            }
            else
            {
                // Each title step moves Y down and shrinks Height by the same amount. The name
                // uses the caption font, the trimmed description wraps within the remaining size,
                // and a gap one line tall (the height of "I") follows.
                if (this.currentGridCell.X == 1 && this.currentGridCell.Y == 1)
                {
                    SizeF headerSize = g.MeasureString(this.CurrentSequence.Name, SystemFonts.CaptionFont);
                    g.DrawString(this.CurrentSequence.Name, SystemFonts.CaptionFont, Brushes.Black, remainingRectangle.Location);
                    remainingRectangle.Y += (int)headerSize.Height;
                    remainingRectangle.Height -= (int)headerSize.Height;

                    string text = this.CurrentSequence.Description ?? string.Empty;
                    text = text.Trim();

                    headerSize = g.MeasureString(text, SystemFonts.DefaultFont, remainingRectangle.Size);
                    g.DrawString(text, SystemFonts.DefaultFont, Brushes.Black, remainingRectangle);
                    remainingRectangle.Y += (int)headerSize.Height;
                    remainingRectangle.Height -= (int)headerSize.Height;

                    int wordHeight = (int)g.MeasureString("I", SystemFonts.DefaultFont).Height;
                    remainingRectangle.Y += wordHeight;
                    remainingRectangle.Height -= wordHeight;
                }

                // Headers take a fixed block at the top left on every page. Width is the row
                // header width plus the leading header columns, for example 80 + 60 = 140; height
                // is the column header height plus the leading header rows.
                Size headersSize = Size.Empty;
                headersSize.Width += this.CurrentSequence.RowHeadersWidth;
                int currentColumn;
                for (currentColumn = 0; currentColumn < this.CurrentSequence.AdditionalRowHeadersCount; currentColumn++)
                {
                    headersSize.Width += this.CurrentSequence.GetColumnWidth(currentColumn);
                }

                headersSize.Height += this.CurrentSequence.ColumnHeadersHeight;
                int currentRow;
                for (currentRow = 0; currentRow < this.CurrentSequence.AdditionalColumnHeadersCount; currentRow++)
                {
                    headersSize.Height += this.CurrentSequence.GetRowHeight(currentRow);
                }

                // Can be negative if the headers alone overflow the page; GetNextCells still takes
                // one column and one row.
                Size availableSize = new Size(remainingRectangle.Width - headersSize.Width, remainingRectangle.Height - headersSize.Height);
                Rectangle selection = this.GetNextCells(availableSize);
                // Drawn at the unshifted location, before remainingRectangle is moved past the
                // header block.
                this.PrintHeaders(selection, remainingRectangle.Location);
                remainingRectangle.X += headersSize.Width;
                remainingRectangle.Width -= headersSize.Width;
                remainingRectangle.Y += headersSize.Height;
                remainingRectangle.Height -= headersSize.Height;
                int cellRow;
                int cellColumn;
                // Cells are drawn left to right. Each row moves down by the height returned for
                // its last cell, and PrintCell gives every cell in a row the same row height.
                for (cellRow = selection.Top; cellRow < selection.Bottom; cellRow++)
                {
                    int rowHorizontal = remainingRectangle.Left;
                    Size sizeOfLine = Size.Empty;
                    for (cellColumn = selection.Left; cellColumn < selection.Right; cellColumn++)
                    {
                        DataGridViewCell cell = this.CurrentSequence[cellColumn, cellRow];
                        sizeOfLine = this.PrintCell(cell, new Point(rowHorizontal, remainingRectangle.Top));
                        rowHorizontal += sizeOfLine.Width;
                    }

                    remainingRectangle.Y += sizeOfLine.Height;
                    remainingRectangle.Height -= sizeOfLine.Height;
                }

                // Pages run across all columns of a band of rows before moving down. With 10
                // columns, 2 leading ones and 4 fitting per page, X goes 2 to 6; the next
                // selection ends at 10, so X resets to 2 and Y jumps to the band's bottom.
                if (selection.Right >= this.CurrentSequence.ColumnCount)
                {
                    this.currentGridCell.X = this.CurrentSequence.AdditionalRowHeadersCount;
                    this.currentGridCell.Y = selection.Bottom;
                }
                else
                {
                    this.currentGridCell.X = selection.Right;
                }

                // After the last row the next sequence begins on a new page at its own first data
                // cell; continueWithPrinting turns false only after the last sequence.
                if (this.currentGridCell.Y >= this.CurrentSequence.RowCount)
                {
                    this.currentSequenceIndex++;
                    if (this.currentSequenceIndex >= this.data.Sequences.Count())
                    {
                        continueWithPrinting = false;
                    }
                    else
                    {
                        continueWithPrinting = true;
                        this.currentGridCell = new Point(this.CurrentSequence.AdditionalRowHeadersCount, this.CurrentSequence.AdditionalColumnHeadersCount);
                    }
                }
                else
                {
                    continueWithPrinting = true;
                }
            }

            // The unused area is divided by the ratios to return it in the caller's units; the
            // integer casts truncate in both directions.
            exposeArea = new Rectangle((int)(remainingRectangle.X / this.dpiXScaling), (int)(remainingRectangle.Y / this.dpiYScaling), (int)(remainingRectangle.Width / this.dpiXScaling), (int)(remainingRectangle.Height / this.dpiYScaling));
        }

        /// <summary>
        /// Draws the corner labels and, for the selected rows and columns, their header cells plus
        /// the cells of column 0 and row 0, so those repeat on every page.
        /// </summary>
        private void PrintHeaders(Rectangle selection, Point location)
        {
            Rectangle rectangle = Rectangle.Empty;
            DataGridViewCellStyle currentStyle = this.CurrentSequence.ColumnHeadersDefaultCellStyle;
            // The signal label sits in the row header column at the height of row 0; the step
            // label sits above column 0 in the column header band.
            rectangle = new Rectangle(location.X, location.Y + this.CurrentSequence.ColumnHeadersHeight, this.CurrentSequence.RowHeadersWidth, this.CurrentSequence.GetRowHeight(0));
            this.PrintCellCore(Resources.TableHeaderSignal, currentStyle, rectangle);

            rectangle = new Rectangle(location.X + this.CurrentSequence.RowHeadersWidth, location.Y, this.CurrentSequence.GetColumnWidth(0), this.CurrentSequence.ColumnHeadersHeight);
            this.PrintCellCore(Resources.TableHeaderStep, currentStyle, rectangle);

            rectangle = new Rectangle(location.X + this.CurrentSequence.RowHeadersWidth, location.Y + this.CurrentSequence.ColumnHeadersHeight, this.CurrentSequence.GetColumnWidth(0), this.CurrentSequence.GetRowHeight(0));
            // Row 0 / column 0 is a split cell showing both the type and the time label.
            this.PrintDividedCellCore(Resources.TableHeaderType, Resources.TableHeaderTime, this.CurrentSequence.ColumnHeadersDefaultCellStyle, rectangle);
            // This is the bottom-right corner of the split cell: row headers continue below it and
            // column headers to its right.
            Point topLeftPoint = new Point(rectangle.Right, rectangle.Bottom);
            rectangle.Y = topLeftPoint.Y;
            int cellIndex;
            for (cellIndex = selection.Top; cellIndex < selection.Bottom; cellIndex++)
            {
                rectangle.X = location.X;
                DataGridViewCell cell = this.CurrentSequence.Rows[cellIndex].HeaderCell;
                Size cellSize = this.PrintCell(cell, rectangle.Location);
                rectangle.X += cellSize.Width;

                DataGridViewCell valueCell = this.CurrentSequence.Rows[cellIndex].Cells[0];
                cellSize = this.PrintCell(valueCell, rectangle.Location);
                rectangle.Y += cellSize.Height;
            }

            rectangle.X = topLeftPoint.X;
            for (cellIndex = selection.Left; cellIndex < selection.Right; cellIndex++)
            {
                rectangle.Y = location.Y;
                DataGridViewCell cell = this.CurrentSequence.Columns[cellIndex].HeaderCell;
                Size cellSize = this.PrintCell(cell, rectangle.Location);
                rectangle.Y += cellSize.Height;

                DataGridViewCell valueCell = this.CurrentSequence.Rows[0].Cells[cellIndex];
                cellSize = this.PrintCell(valueCell, rectangle.Location);
                rectangle.X += cellSize.Width;
            }
        }

        /// <summary>
        /// Counts whole columns and rows that fit, starting at the current cell. At least one
        /// column and one row are always taken, even if they do not fit, so printing advances.
        /// </summary>
        private Rectangle GetNextCells(Size availableSize)
        {
            // Example: width 300 with columns 120, 120, 120 leaves 180, then 60; the third would
            // go below zero, so 2 columns are taken. The returned rectangle holds the start cell
            // and counts, so Right and Bottom are exclusive end indexes.
            int availableColumns = 0;
            int remainingSize = availableSize.Width;
            int column;
            for (column = this.currentGridCell.X; column < this.CurrentSequence.Columns.Count; column++)
            {
                int remainingColWidth = this.CurrentSequence.GetColumnWidth(column);
                // The availableColumns > 0 test lets a first column wider than the page still be
                // taken.
                if (remainingSize - remainingColWidth < 0 && availableColumns > 0)
                {
                    break;
                }

                availableColumns++;
                remainingSize -= remainingColWidth;
            }

            int availableRows = 0;
            remainingSize = availableSize.Height;
            for (int row = this.currentGridCell.Y; row < this.CurrentSequence.Rows.Count; row++)
            {
                int remainingRowWidth = this.CurrentSequence.GetRowHeight(row);
                // Same rule as for columns, so one row is always taken.
                if (remainingSize - remainingRowWidth < 0 && availableRows > 0)
                {
                    break;
                }

                availableRows++;
                remainingSize -= remainingRowWidth;
            }

            return new Rectangle(this.currentGridCell.X, this.currentGridCell.Y, availableColumns, availableRows);
        }

        /// <summary>
        /// Returns the size drawn so callers can move to the next position.
        /// </summary>
        private Size PrintCell(DataGridViewCell cell, Point location)
        {
            Rectangle rectangle = new Rectangle(location, Size.Empty);
            // Row header cells have no owning column and take the row header width; column header
            // cells have no owning row and take the column header height.
            if (cell.OwningColumn != null)
            {
                rectangle.Width = this.CurrentSequence.GetColumnWidth(cell.ColumnIndex);
            }
            else
            {
                rectangle.Width = this.CurrentSequence.RowHeadersWidth;
            }

            if (cell.OwningRow != null)
            {
                rectangle.Height = this.CurrentSequence.GetRowHeight(cell.RowIndex);
            }
            else
            {
                rectangle.Height = this.CurrentSequence.ColumnHeadersHeight;
            }

            // An empty cell is printed as empty text.
            this.PrintCellCore(cell.Value == null ? string.Empty : cell.Value.ToString(), cell.InheritedStyle, rectangle);

            return rectangle.Size;
        }

        /// <summary>
        /// Fills the background, draws a one-pixel grid border, then places text by the style's
        /// alignment, adding padding on the aligned side.
        /// </summary>
        private void PrintCellCore(string text, DataGridViewCellStyle style, Rectangle bounds)
        {
            this.graphics.FillRectangle(new SolidBrush(style.BackColor), bounds);
            this.graphics.DrawRectangle(new Pen(this.CurrentSequence.GridColor, 1), bounds);

            SizeF textSize = this.graphics.MeasureString(text, style.Font);
            // The vertical start is computed once for the whole text block. Example: bounds height
            // 40 and text height 14, centered, starts at Top + 13.
            float verticalStartPoint = bounds.Top;
            switch (style.Alignment)
            {
                case DataGridViewContentAlignment.BottomLeft:
                case DataGridViewContentAlignment.BottomCenter:
                case DataGridViewContentAlignment.BottomRight:
                    verticalStartPoint = bounds.Bottom - style.Padding.Bottom - textSize.Height;
                    break;

                case DataGridViewContentAlignment.TopLeft:
                case DataGridViewContentAlignment.TopCenter:
                case DataGridViewContentAlignment.TopRight:
                    verticalStartPoint = bounds.Top + style.Padding.Top;
                    break;

                case DataGridViewContentAlignment.NotSet:
                case DataGridViewContentAlignment.MiddleLeft:
                case DataGridViewContentAlignment.MiddleRight:
                case DataGridViewContentAlignment.MiddleCenter:
                default:
                    verticalStartPoint = bounds.Top + ((bounds.Height - textSize.Height) / 2f);
                    break;
            }

            // Each line is measured and aligned horizontally on its own, then the next line goes
            // below it by that line's height.
            string[] textToBePrinted = text.Split('\n');
            foreach (string line in textToBePrinted)
            {
                SizeF lineSize = this.graphics.MeasureString(line, style.Font);
                float horizontalStartPoint = bounds.Left;
                switch (style.Alignment)
                {
                    case DataGridViewContentAlignment.TopLeft:
                    case DataGridViewContentAlignment.MiddleLeft:
                    case DataGridViewContentAlignment.BottomLeft:
                        horizontalStartPoint = bounds.Left + style.Padding.Left;
                        break;

                    case DataGridViewContentAlignment.TopRight:
                    case DataGridViewContentAlignment.MiddleRight:
                    case DataGridViewContentAlignment.BottomRight:
                        horizontalStartPoint = bounds.Right - style.Padding.Right - lineSize.Width;
                        break;

                    case DataGridViewContentAlignment.NotSet:
                    case DataGridViewContentAlignment.TopCenter:
                    case DataGridViewContentAlignment.MiddleCenter:
                    case DataGridViewContentAlignment.BottomCenter:
                    default:
                        horizontalStartPoint = bounds.Left + ((bounds.Width - lineSize.Width) / 2);
                        break;
                }

                this.graphics.DrawString(line, style.Font, new SolidBrush(style.ForeColor), new PointF(horizontalStartPoint, verticalStartPoint));
                verticalStartPoint += lineSize.Height;
            }
        }

        /// <summary>
        /// Draws an empty styled cell split by a diagonal from top left to bottom right, with
        /// colText in the bottom-left half and rowText in the top-right half, each inset by the
        /// style's padding.
        /// </summary>
        private void PrintDividedCellCore(string colText, string rowText, DataGridViewCellStyle style, Rectangle bounds)
        {
            this.PrintCellCore(string.Empty, style, bounds);
            this.graphics.DrawLine(new Pen(this.CurrentSequence.GridColor), bounds.Location, new Point(bounds.Right, bounds.Bottom));
            SizeF textSize = this.graphics.MeasureString(colText, style.Font);
            this.graphics.DrawString(colText, style.Font, new SolidBrush(style.ForeColor), new PointF(bounds.Left + style.Padding.Left, bounds.Bottom - style.Padding.Bottom - textSize.Height));
            textSize = this.graphics.MeasureString(rowText, style.Font);
            this.graphics.DrawString(rowText, style.Font, new SolidBrush(style.ForeColor), new PointF(bounds.Right - style.Padding.Right - textSize.Width, bounds.Top + style.Padding.Top));
        }

        #endregion
    }
}
