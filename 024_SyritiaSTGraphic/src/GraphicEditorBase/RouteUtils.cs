/*
 * Holds the small value types and orderings for routing: Lines is a segment whose endpoint order
 * gives its direction, SortPoints tags a coordinate as the start or end of a span, and four
 * Comparer subclasses sort these types and plain points. Each comparer orders by one key and uses
 * later keys only to break ties, returning 0 when all compared keys match.
 */
using System.Drawing;
using System.Collections;
using System.Collections.Generic;

namespace Syritia.ST.Graphic.GraphicEditorBase
{
    /// <summary>
    /// Segment between two points; which endpoint is StartPoint matters, because ToRight and
    /// ToBottom read direction from it.
    /// </summary>
    internal struct Lines
    {
        internal Point StartPoint;
        internal Point EndPoint;

        /// <summary>
        /// Swaps the endpoints in place, so the geometry stays the same but ToRight and ToBottom
        /// return the opposite answer for a non-degenerate segment.
        /// </summary>
        internal void ChangeDirection()
        {
            Point sVarPoint = StartPoint;
            StartPoint = EndPoint;
            EndPoint = sVarPoint;
        }

        /// <summary>
        /// Needs equal Y and distinct X, so a zero-length segment counts as neither horizontal nor
        /// vertical.
        /// </summary>
        internal bool horziontal()
        {
            return (StartPoint.Y == EndPoint.Y) && (StartPoint.X != EndPoint.X);
        }

        internal bool vertical()
        {
            return (StartPoint.X == EndPoint.X) && (StartPoint.Y != EndPoint.Y);
        }

        /// <summary>
        /// Strict comparison: a vertical segment, or one reversed by ChangeDirection, gives false.
        /// </summary>
        internal bool ToRight()
        {
            return StartPoint.X < EndPoint.X;
        }

        internal bool ToBottom()
        {
            return StartPoint.Y < EndPoint.Y;
        }
    }

    /// <summary>
    /// A coordinate plus a flag marking whether it opens (true) or closes (false) a span.
    /// </summary>
    internal struct SortPoints
    {
        internal int pos;
        internal bool start;

        internal void init(int p, bool s)
        {
            pos = p;
            start = s;
        }
    }

    internal class sortPointsComparer : Comparer<SortPoints>
    {
        /// <summary>
        /// Sorts by pos ascending; at equal pos, closing entries come before opening ones, e.g.
        /// (5,false) sorts before (5,true), so a span ending where another begins is closed first.
        /// </summary>
        public override int Compare(SortPoints x, SortPoints y)
        {
            if (x.pos < y.pos)
            {
                return -1;
            }
            else if (x.pos > y.pos)
            {
                return 1;
            }
            else
            {
                if (!x.start && y.start)
                {
                    return -1;
                }
                else if (x.start && !y.start)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }
    }

    internal class horLinesComparer : Comparer<Lines>
    {
        /// <summary>
        /// Orders by start Y, then start X, then end X; end Y is never compared. E.g. (0,2)-(5,2)
        /// sorts before (1,2)-(3,2) because start X 0 &lt; 1.
        /// </summary>
        public override int Compare(Lines x, Lines y)
        {
            if (x.StartPoint.Y < y.StartPoint.Y)
            {
                return -1;
            }
            else if (x.StartPoint.Y > y.StartPoint.Y)
            {
                return 1;
            }
            else
            {
                if (x.StartPoint.X < y.StartPoint.X)
                {
                    return -1;
                }
                else if (x.StartPoint.X > y.StartPoint.X)
                {
                    return 1;
                }
                else
                {
                    if (x.EndPoint.X < y.EndPoint.X)
                    {
                        return -1;
                    }
                    else if (x.EndPoint.X > y.EndPoint.X)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        }
    }

    internal class vertLinesComparer : Comparer<Lines>
    {
        /// <summary>
        /// The vertical counterpart: start X, then start Y, then end Y; end X is never compared.
        /// </summary>
        public override int Compare(Lines x, Lines y)
        {
            if (x.StartPoint.X < y.StartPoint.X)
            {
                return -1;
            }
            else if (x.StartPoint.X > y.StartPoint.X)
            {
                return 1;
            }
            else
            {
                if (x.StartPoint.Y < y.StartPoint.Y)
                {
                    return -1;
                }
                else if (x.StartPoint.Y > y.StartPoint.Y)
                {
                    return 1;
                }
                else
                {
                    if (x.EndPoint.Y < y.EndPoint.Y)
                    {
                        return -1;
                    }
                    else if (x.EndPoint.Y > y.EndPoint.Y)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        }
    }

    internal class toolPointComparer : Comparer<Point>
    {
        /// <summary>
        /// Lexicographic by X, then Y, e.g. (1,9) sorts before (2,0) since X decides first.
        /// </summary>
        public override int Compare(Point x, Point y)
        {
            if (x.X < y.X)
            {
                return -1;
            }
            else if (x.X > y.X)
            {
                return 1;
            }
            else
            {
                if (x.Y < y.Y)
                {
                    return -1;
                }
                else if (x.Y > y.Y)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }
    }	
}
