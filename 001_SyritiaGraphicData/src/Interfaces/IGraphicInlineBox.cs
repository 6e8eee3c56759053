namespace Syritia.GraphicData
{
  /// <summary>
  /// Public surface of GraphicInlineBox; it adds nothing to IGraphicObject.
  /// </summary>
  public interface IGraphicInlineBox : IGraphicObject
  {
  }
}
