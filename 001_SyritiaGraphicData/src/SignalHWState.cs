namespace Syritia.GraphicData
{
  /// <summary>
  /// State of the hardware behind a signal.
  /// </summary>
  public enum SignalHWState
  {
    // Address matches the hardware (default of a new signal).
    Equal = 0,
    // No hardware behind it: a logic signal (new signals get NoHW, the context menu tests None).
    NoHW = 1,
    None = NoHW,
    HWStateUndefined = 2,
    HWStateWrongAddress = 3,
  }
}
