/*
 * Carries one automatic connection request as two endpoints, each an object number and a byte
 * direction, source first.
 */
using System.ComponentModel.Design;

namespace Syritia.ST.Graphic.GraphicEditorBase
{
    /// <summary>
    /// Transports necessary information for autoconnections.
    /// </summary>
    internal struct AutoConnectionPair
    {
        internal long SourceObjectNumber;
        internal byte SourceDirection;

        internal long DestinationObjectNumber;
        internal byte DestinationDirection;
    }
}
