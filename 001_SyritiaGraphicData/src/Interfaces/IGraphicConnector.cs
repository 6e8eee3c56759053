namespace Syritia.GraphicData
{
  /// <summary>
  /// Public surface of GraphicConnector.
  /// </summary>
  public interface IGraphicConnector : IGraphicObject
  {
    string ConnectorName { get; set; }
  }
}
