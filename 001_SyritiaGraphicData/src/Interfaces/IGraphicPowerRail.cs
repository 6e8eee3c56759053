namespace Syritia.GraphicData.Interfaces
{
  /// <summary>
  /// Public surface of GraphicPowerRail.
  /// </summary>
  public interface IGraphicPowerRail : IGraphicObject
  {
    bool LeftPR { get; set; }
  }
}
