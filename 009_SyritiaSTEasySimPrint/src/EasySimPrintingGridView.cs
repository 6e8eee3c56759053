namespace Syritia.ST.EasySimPrint
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Windows.Forms;

    /// <summary>
    /// A sequence laid out as a grid: one row per signal, one column per step. The first column
    /// holds each signal's type and the first row each step's time; they are the additional
    /// headers printed on every page.
    /// </summary>
    internal class EasySimPrintingGridView : DataGridView
    {
        private readonly Dictionary<Signal, int> signalRows = new Dictionary<Signal, int>();

        private readonly Dictionary<TimeSlot, int> timeSlotColumns = new Dictionary<TimeSlot, int>();

        public EasySimPrintingGridView()
        {
            this.AllowUserToAddRows = false;
            this.RowHeadersWidth = 150;
            this.Columns.Add(string.Empty, Resources.TableHeaderStep);
            this.Rows.Add();
        }

        /// <summary>
        /// Gets or sets the description of the sequence.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets the number of columns before the steps (the signal type).
        /// </summary>
        public int AdditionalRowHeadersCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Gets the number of rows before the signals (the step time).
        /// </summary>
        public int AdditionalColumnHeadersCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Sets the value of a signal in a step; no value shows as undefined.
        /// </summary>
        public object this[Signal signal, TimeSlot timeSlot]
        {
            set { this[this.timeSlotColumns[timeSlot], this.signalRows[signal]].Value = value ?? Resources.UndefinedValue; }
        }

        public void AddTimeSlot(TimeSlot timeSlot)
        {
            int column = this.Columns.Add(string.Empty, string.Format(CultureInfo.CurrentCulture, Resources.StepFormat, timeSlot.Index));
            this[column, 0].Value = string.Format(CultureInfo.CurrentCulture, Resources.TimeFormat, timeSlot.Time);
            for (int row = this.AdditionalColumnHeadersCount; row < this.RowCount; row++)
            {
                this[column, row].Value = Resources.UndefinedValue;
            }

            this.timeSlotColumns[timeSlot] = column;
        }

        public void AddSignal(Signal signal)
        {
            int row = this.Rows.Add();
            this.Rows[row].HeaderCell.Value = signal.Name;
            this[0, row].Value = signal.Type;
            for (int column = this.AdditionalRowHeadersCount; column < this.ColumnCount; column++)
            {
                this[column, row].Value = Resources.UndefinedValue;
            }

            this.signalRows[signal] = row;
        }

        public int GetColumnWidth(int column)
        {
            return this.Columns[column].Width;
        }

        public int GetRowHeight(int row)
        {
            return this.Rows[row].Height;
        }
    }
}
