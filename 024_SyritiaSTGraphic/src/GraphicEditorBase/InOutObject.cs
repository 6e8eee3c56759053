/*
 * Bundles an index, a direction byte and a 64-bit object number into one value, all set together
 * by the constructor.
 */
using System;

namespace Syritia.ST.Graphic.GraphicEditorBase
{
    struct InOutObject
    {
        internal int Index;
        internal byte Direction;
        internal Int64 ObjectNumber;

        internal InOutObject(int index, byte direction, Int64 objectNumber)
        {
            Index = index;
            Direction = direction;
            ObjectNumber = objectNumber;
        }
    }
}
