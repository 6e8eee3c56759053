using Syritia.ST.Graphic.GraphicSafeEditor;

/// <summary>
/// Satisfies IPouInfo and has no members of its own.
/// </summary>
internal class GePouInfo : IPouInfo
{
  public GePouInfo()
  {}
}
