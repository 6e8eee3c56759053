/*
 * Passes the editor's requests for print layout, wiring state, diagnostic signals, help and
 * position texts, and library and variable data on to the native host through NativeMethods.
 * GeInfo members pass their view pointer m_pView with each view-bound call and test it first.
 * GePouInfo members pass only the block name, with no view involved. GeVarDataInfo members pass
 * their own m_pView to the host directly.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.InteropServices;

using Syritia.ST.Graphic.GraphicSafeEditor;

/// <summary>
/// The host interface members the editor calls besides those in GeInfo.cs. Each asks the native
/// host through the editor window; without a window, reads give their empty value and calls do
/// nothing (EmergencyExit goes to the host directly).
/// </summary>
internal sealed partial class GeInfo
{
  /// <summary>
  /// The limit is a constant, not a host query, so it is available even before a view exists.
  /// </summary>
  public int MaxForcedSignalsCount
  {
    get { return GEINFO_SIMULATION_MAX_FORCED_SIGNALS; }
  }

  public unsafe bool ArrangeObjectsForPrint
  {
    get { return m_pView != null && NativeMethods.GetArrangeObjectsForPrint(m_pView); }
    set { if (m_pView != null) NativeMethods.SetArrangeObjectsForPrint(m_pView, value); }
  }

  public unsafe bool MoveNetwoksOnTopForPrint
  {
    get { return m_pView != null && NativeMethods.GetMoveNetwoksOnTopForPrint(m_pView); }
    set { if (m_pView != null) NativeMethods.SetMoveNetwoksOnTopForPrint(m_pView, value); }
  }

  public unsafe bool IsWiringControlEnabled
  {
    get { return m_pView != null && NativeMethods.IsWiringControlEnabled(m_pView); }
  }

  public unsafe int AutoNetworkGrowingGridCount
  {
    // 0 is also the answer when there is no view, so a count of 0 does not show that the host was
    // asked.
    get { return m_pView != null ? NativeMethods.GetAutoNetworkGrowingGridCount(m_pView) : 0; }
  }

  public unsafe int VariableStatusResultListCount
  {
    get { return m_pView != null ? NativeMethods.GetVariableStatusResultListCount(m_pView) : 0; }
  }

  InstanceNameVisibility IGeInfo.InstanceNameVisibility
  {
    // Property 742, the one the setter writes.
    get { return (InstanceNameVisibility)NativeMethods.ReadSinglePropertyInt(742); }
    // The explicit interface setter hands the value to the class's own InstanceNameVisibility
    // member, while the getter reads the property by number without testing m_pView.
    set { InstanceNameVisibility = value; }
  }

  public unsafe void CanvasHasChanged()
  {
    if (m_pView != null)
      NativeMethods.CanvasHasChanged(m_pView);
  }

  public unsafe bool CheckPlcLogOn()
  {
    return m_pView != null && NativeMethods.CheckPlcLogOn(m_pView);
  }

  public unsafe bool CheckProjectLogOn()
  {
    return m_pView != null && NativeMethods.CheckProjectLogOn(m_pView);
  }

  public unsafe void EmergencyExit(string message)
  {
    NativeMethods.EmergencyExit(message);
  }

  public unsafe void ForceDiagnosticSignalReset(string signalAddress)
  {
    if (m_pView != null)
      NativeMethods.ForceDiagnosticSignalReset(m_pView, signalAddress);
  }

  public unsafe bool ForceDiagnosticSignalToTrue(string signalAddress)
  {
    // false means either that there is no view or that the host refused; callers cannot tell the
    // two apart.
    return m_pView != null && NativeMethods.ForceDiagnosticSignalToTrue(m_pView, signalAddress);
  }

  public unsafe string GetTooltipForSignal(string signalName)
  {
    // A null result may mean there is no view, so callers must test for null before using the
    // text.
    return m_pView != null ? NativeMethods.GetTooltipForSignal(m_pView, signalName) : null;
  }

  public unsafe void OpenSignalInfo(string signalName)
  {
    if (m_pView != null)
      NativeMethods.OpenSignalInfo(m_pView, signalName);
  }

  public unsafe void SetHelpString(string helpString)
  {
    if (m_pView != null)
      NativeMethods.SetHelpString(m_pView, helpString);
  }

  public unsafe void SetMousePos(string position)
  {
    if (m_pView != null)
      NativeMethods.SetMousePos(m_pView, position);
  }

  public unsafe void SetPagePos(string position)
  {
    if (m_pView != null)
      NativeMethods.SetPagePos(m_pView, position);
  }
}

/// <summary>
/// The library and function block data the editor asks the native host for.
/// </summary>
internal partial class GePouInfo
{
  public StringCollection GetFBData(string fbName)
  {
    // Each of these calls passes the name straight through, so it does not depend on any window or
    // view state.
    return NativeMethods.GetFBData(fbName);
  }

  public string GetAbsolutLibraryPath(string fbName)
  {
    return NativeMethods.GetAbsolutLibraryPath(fbName);
  }

  public string GetAbsolutLibraryName(string fbName)
  {
    return NativeMethods.GetAbsolutLibraryName(fbName);
  }

  public Hashtable GetAllLibraries()
  {
    return NativeMethods.GetAllLibraries();
  }
}

/// <summary>
/// The variable and signal data the editor asks the native host for.
/// </summary>
internal partial class GeVarDataInfo
{
  public unsafe string GetSignalInfo(string signalName)
  {
    // m_pView is passed as held, without the null test that the GeInfo members make.
    return NativeMethods.GetSignalInfo(m_pView, signalName);
  }

  public unsafe StringCollection GetVariableData(string variableReference)
  {
    return NativeMethods.GetVariableData(m_pView, variableReference);
  }
}
