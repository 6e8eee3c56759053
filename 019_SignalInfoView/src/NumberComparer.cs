using System;
using System.Collections;
using System.Globalization;

namespace SignalInfoView
{
    /// <summary>
    /// Sorts a grouped column by the number its values stand for (enum values, positions, and
    /// false before true).
    /// </summary>
    public class NumberComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            return Convert.ToInt64(x, CultureInfo.InvariantCulture).CompareTo(Convert.ToInt64(y, CultureInfo.InvariantCulture));
        }
    }
}
