namespace Syritia.GraphicData
{
  using Syritia.GraphicData.Internal;

  /// <summary>
  /// Class that represents a dual line safe signal.
  /// </summary>
  public class GraphicDualSignal : GraphicObject, IGraphicDualSignal
  {
    /// <summary>
    /// Creates a new instance of the <see cref="GraphicDualSignal"/>
    /// class.
    /// </summary>
    public GraphicDualSignal()
    {
    }
  }
}
