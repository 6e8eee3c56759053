using System.Collections.Generic;
using System.Drawing;
using Syritia.GraphicData.Internal;

namespace Syritia.GraphicData
{
  /// <summary>
  /// Public surface of GraphicConnection: the object numbers at both ends of a line and its points.
  /// </summary>
  public interface IGraphicConnection
  {
    void Init();
    List<long> InObjects { get; }
    List<byte> InObjectsDir { get; }
    List<long> OutObjects { get; }
    List<byte> OutObjectsDir { get; }
    List<Point> JunctionPoints { get; }
    List<Point> Lines { get; }
    bool Deleted { get; set; }
    LineType Type { get; set; }
    bool WithConnectors { get; set; }
    long ConnectorNumber { get; set; }
  }
}
