namespace Syritia.GraphicData.Internal
{
  /// <summary>
  /// Edge detection of a pin (UP / DOWN in the function block data).
  /// </summary>
  public enum Edge
  {
    NoEdge,
    RisingEdge,
    FallingEdge,
  }
}
