namespace Syritia.GraphicData.Internal
{
  /// <summary>
  /// Kind of a connection line.
  /// </summary>
  public enum LineType
  {
    Fbd,
  }
}
