namespace Syritia.GraphicData
{
  /// <summary>
  /// Public surface of GraphicJump.
  /// </summary>
  public interface IGraphicJump : IGraphicObject
  {
    string JumpName { get; set; }
  }
}
