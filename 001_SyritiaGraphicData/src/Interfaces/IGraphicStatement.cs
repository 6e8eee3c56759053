namespace Syritia.GraphicData
{
  /// <summary>
  /// Public surface of GraphicStatement; it adds nothing to IGraphicObject.
  /// </summary>
  public interface IGraphicStatement : IGraphicObject
  {
  }
}
