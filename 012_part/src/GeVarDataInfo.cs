using Syritia.ST.Graphic.GraphicSafeEditor;

/// <summary>
/// Keeps a native view pointer for IVarDataInfo; its members (GeInfo.Host.cs) ask the native host.
/// </summary>
internal partial class GeVarDataInfo : IVarDataInfo
{
  private unsafe GeWindow* m_pView;

  public unsafe GeVarDataInfo(GeWindow* pView)
  { m_pView = pView; }
}
