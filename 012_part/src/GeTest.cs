/*
 * Lets tests re-arrange worksheet pages through the global wrapper instead of the stored view
 * pointer.
 */
using Syritia.ST.Graphic.GraphicSafeEditor;

internal sealed class GeTest : INetGETest
{
  private unsafe GeWindow* m_pView;

  public unsafe GeTest(GeWindow* pView)
    { m_pView = pView; }

  public unsafe void ModifyDataForArrangeOnPages()
  {
    // Skips silently while no global wrapper exists.
    if (Module1.g_pGeWrapper != null)
      NativeMethods.ReArrangePages(Module1.g_pGeWrapper->vdde_window,
              ArrangementDataKind.ge_ArrangementDataKindNone);
  }
}
