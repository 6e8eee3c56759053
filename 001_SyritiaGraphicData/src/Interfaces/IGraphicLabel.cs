namespace Syritia.GraphicData
{
  /// <summary>
  /// Public surface of GraphicLabel.
  /// </summary>
  public interface IGraphicLabel : IGraphicObject
  {
    string LabelName { get; set; }
  }
}
