/*
 * Orders boxed PointF values by Y, then by X. For example, (5,1) sorts before (2,3) because 1 is
 * less than 3. Arguments that are not PointF cannot be cast and throw.
 */
using System.Drawing;
using System.Collections;

namespace Syritia.GraphicData
{
    internal class PointTopLeftComparer : IComparer
    {
        internal PointTopLeftComparer()
        {
        }
        #region IComparer Members
        public int Compare(object x, object y)
        {
            PointF p1 = (PointF)x;
            PointF p2 = (PointF)y;
            if (p1.Y < p2.Y)
                return -1;
            else
                if (p1.Y > p2.Y)
                return 1;
            else if (p1.X < p2.X)
                return -1;
            else
                if (p1.X > p2.X)
                return 1;

            return 0;
        }

        #endregion
    }
}
