namespace Syritia.GraphicData.Interfaces
{
  /// <summary>
  /// Public surface of GraphicPowerRailLink; it adds nothing to IGraphicObject.
  /// </summary>
  public interface IGraphicPowerRailLink : IGraphicObject
  {
  }
}
