namespace Syritia.GraphicData
{
  /// <summary>
  /// Public surface of GraphicReturn; it adds nothing to IGraphicObject.
  /// </summary>
  public interface IGraphicReturn : IGraphicObject
  {
  }
}
