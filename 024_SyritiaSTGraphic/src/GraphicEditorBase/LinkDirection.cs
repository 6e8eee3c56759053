/*
 * Encodes link directions as bit flags in a byte (right 0x01, left 0x02, up 0x04, down 0x08).
 * Tests read single flags or fixed combinations from a value, and builders return the matching
 * byte.
 */
using System.Diagnostics.CodeAnalysis;

namespace Syritia.ST.Graphic.GraphicEditorBase
{
    internal static class LinkDirection
    {
        internal const byte right = 0x01;
        internal const byte left = 0x02;
        internal const byte up = 0x04;
        internal const byte down = 0x08;

        /// <summary>
        /// Each test only checks that its bits are set, so extra bits do not matter: 0x07 passes
        /// Left, Right, Up and Horizontal.
        /// </summary>
        internal static bool Left(byte dir)
        {
            return (dir & left) == left;
        }

        internal static bool Right(byte dir)
        {
            return (dir & right) == right;
        }

        internal static bool Up(byte dir)
        {
            return (dir & up) == up;
        }

        internal static bool Down(byte dir)
        {
            return (dir & down) == down;
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static bool Horizontal(byte dir)
        {
            // Horizontal requires both left and right to be set, not just one of them; the
            // vertical tests work the same way with up and down.
            return Left(dir) && Right(dir);
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static bool HorizontalUp(byte dir)
        {
            return Left(dir) && Right(dir) && Up(dir);
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static bool HorizontalDown(byte dir)
        {
            return Left(dir) && Right(dir) && Down(dir);
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static bool Vertical(byte dir)
        {
            return Up(dir) && Down(dir);
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static bool VerticalLeft(byte dir)
        {
            return Up(dir) && Down(dir) && Left(dir);
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static bool VerticalRight(byte dir)
        {
            return Up(dir) && Down(dir) && Right(dir);
        }

        internal static byte Left()
        {
            return left;
        }

        internal static byte Right()
        {
            return right;
        }

        internal static byte Up()
        {
            return up;
        }

        internal static byte Down()
        {
            return down;
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static byte Horizontal()
        {
            // Combinations are ORed and cast back to byte: right | left gives 0x03, right | left |
            // up gives 0x07, and up | down gives 0x0C.
            return (byte)(right | left);
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static byte HorizontalUp()
        {
            return (byte)(right | left | up);
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static byte HorizontalDown()
        {
            return (byte)(right | left | down);
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static byte Vertical()
        {
            return (byte)(up | down);
        }

        internal static byte VerticalLeft()
        {
            return (byte)(up | down | left);
        }
        internal static byte VerticalRight()
        {
            return (byte)(up | down | right);
        }
    }
}
