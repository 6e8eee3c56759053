/*
 * Orders boxed Point values by X, then by Y on an X tie: (1,5) precedes (2,0), which precedes
 * (2,3).
 */
using System.Collections;
using System.Drawing;

namespace Syritia.ST.Graphic.GraphicEditorBase
{
	internal class PointComparer : IComparer
	{
		internal PointComparer()
		{
		}
		
        public int Compare(object x, object y)
        {
            // Unboxing throws if either argument is null or not a Point.
            Point point1 = (Point)x;
            Point point2 = (Point)y;

            if (point1.X < point2.X)
                return -1;
            else if (point1.X > point2.X)
                return 1;
            else if (point1.Y < point2.Y)
                return -1;
            else if (point1.Y > point2.Y)
                return 1;
            else
                return 0;
        }
	}
}
