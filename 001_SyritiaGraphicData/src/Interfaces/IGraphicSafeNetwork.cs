/*
 * Exposes a safe network's name, bottom marker, lock and certification flags, a 32-bit network
 * CRC, its source rectangle, and who certified it and when.
 */
using System;
using System.Drawing;

namespace Syritia.GraphicData
{
  /// <summary>
  /// Public surface of GraphicSafeNetwork.
  /// </summary>
  public interface IGraphicSafeNetwork : IGraphicObject
  {
    string SafeNetworkName { get; set; }
    bool IsSafeNetworkBottom { get; set; }
    bool Locked { get; set; }
    bool Certified { get; set; }
    UInt32 NetworkCrc { get; set; }
    RectangleF SourceRect { get; set; }
    DateTime CertifiedTimeStamp { get; set; }
    string CertifyingUser { get; set; }
  }
}
