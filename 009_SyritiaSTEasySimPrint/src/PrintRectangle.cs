namespace Syritia.ST.EasySimPrint
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Equivalent of the RECT structure.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes")]
    public struct PrintRectangle
    {
        /// <summary>
        /// Left
        /// </summary>
        private int left;

        /// <summary>
        /// Top
        /// </summary>
        private int top;

        /// <summary>
        /// Right
        /// </summary>
        private int right;

        /// <summary>
        /// Bottom
        /// </summary>
        private int bottom;

        /// <summary>
        /// Gets or sets the left x-coordinate of a rectangle's upper-left corner.
        /// </summary>
        public int Left
        {
            // Field layout Left, Top, Right, Bottom matches the Win32 RECT order the host passes
            // by reference, so the field order must stay the same.
            get { return this.left; }
            set { this.left = value; }
        }

        /// <summary>
        /// Gets or sets the top y-coordinate of a rectangle's upper-left corner.
        /// </summary>
        public int Top
        {
            get { return this.top; }
            set { this.top = value; }
        }

        /// <summary>
        /// Gets or sets the x-coordinate that is the sum of the Left and Width property values of this Rectangle.
        /// </summary>
        public int Right
        {
            get { return this.right; }
            set { this.right = value; }
        }

        /// <summary>
        /// Gets or sets the y-coordinate that is the sum of the Top and Height property values of this Rectangle.
        /// </summary>
        public int Bottom
        {
            get { return this.bottom; }
            set { this.bottom = value; }
        }
    }
}
