namespace Syritia.GraphicData
{
  /// <summary>
  /// Public surface of GraphicDualSignal; it adds nothing to IGraphicObject.
  /// </summary>
  public interface IGraphicDualSignal : IGraphicObject
  {
  }
}
