using Syritia.ST.Graphic.GraphicSafeEditor;

/// <summary>
/// Keeps a native view pointer for IVarDataInfo and makes no calls.
/// </summary>
internal class GeVarDataInfo : IVarDataInfo
{
  private unsafe GeWindow* m_pView;

  public unsafe GeVarDataInfo(GeWindow* pView)
  { m_pView = pView; }
}
