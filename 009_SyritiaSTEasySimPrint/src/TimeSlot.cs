namespace Syritia.ST.EasySimPrint
{
    /// <summary>
    /// One step of a sequence: its position and how long it lasts.
    /// </summary>
    internal class TimeSlot
    {
        /// <summary>
        /// Gets or sets the position of the step in the sequence.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Gets or sets the duration of the step in milliseconds.
        /// </summary>
        public int Time { get; set; }
    }
}
