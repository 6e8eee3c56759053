/*
 * Forwards editor requests to a native view held as a raw GeWindow pointer given to the
 * constructor. Every method that uses the view copies the pointer and does nothing when it is
 * null. Otherwise it passes the view, its native window or its window handle to NativeMethods.
 * Long IDs are cast to int, keeping only the low 32 bits.
 */
using System.Runtime.InteropServices;
using System.Collections;

using Syritia.ST.Graphic.GraphicSafeEditor;

internal sealed partial class GeInfo : IGeInfo
{
  /// <summary>
  /// Message number that CallMPDebugDialog posts to the view's window handle.
  /// </summary>
  private const uint WM_SHOW_MPDEBUG_DIALOG = 1528;

  private unsafe GeWindow* m_pView;

  public unsafe GeInfo(GeWindow* pView)
  { m_pView = pView; }

  public unsafe void SetWorksheetChanged(
    [MarshalAs(UnmanagedType.U1)] bool set)
  {
    GeWindow* pWindow = m_pView;

    if (pWindow != null)
      NativeMethods.SetWorksheetChanged(pWindow->vdde_window, set);
  }

  public unsafe void SetNetworkStateChanged()
  {
    GeWindow* pWindow = m_pView;

    if (pWindow != null)
      NativeMethods.SetNetworkStateChanged(pWindow->vdde_window);
  }

  public unsafe void CallMPDebugDialog(long objNumber)
  {
    GeWindow* pWindow = m_pView;
    int hWnd;

    if (pWindow != null)
    {
      hWnd = pWindow->hwndView;
      // PostMessageA queues the message and returns without waiting, with the object number in
      // lParam; for example, 4294967301 arrives as 5.
      NativeMethods.PostMessageA(
        hWnd,
        WM_SHOW_MPDEBUG_DIALOG,
        0,
        (int)objNumber);
    }
  }

  public unsafe void SetHelpId(long helpID)
  {
    GeWindow* pWindow = m_pView;

    if (pWindow != null)
      NativeMethods.SetHelpId(pWindow, (int)helpID);
  }

  public unsafe void HelpRequest(long helpID)
  {
    GeWindow* pWindow = m_pView;

    if (pWindow != null)
      NativeMethods.HelpRequest(pWindow, (int)helpID);
  }

  public unsafe string ProductName
  {
    get
    {
      return new string(NativeMethods.prdGetProductName());
    }
  }

  public unsafe void ValidateSignalSettings(ArrayList signalDataList)
  {
    GeWindow* pWindow = m_pView;

    if (pWindow != null)
      NativeMethods.ValidateSignalSettings(pWindow, signalDataList);
  }

  public InstanceNameVisibility InstanceNameVisibility
  {
    set
    {
      // Writes the enum's int value to property 742 without using the view, so it works even when
      // the view pointer is null.
      NativeMethods.WriteSinglePropertyInt(742, (int)value);
    }
  }

  private static int GEINFO_SIMULATION_MAX_FORCED_SIGNALS = 64;
}
