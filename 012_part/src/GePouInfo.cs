using Syritia.ST.Graphic.GraphicSafeEditor;

/// <summary>
/// Satisfies IPouInfo; its members (GeInfo.Host.cs) ask the native host.
/// </summary>
internal partial class GePouInfo : IPouInfo
{
  public GePouInfo()
  {}
}
