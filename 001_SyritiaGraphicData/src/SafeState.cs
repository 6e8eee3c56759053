namespace Syritia.GraphicData
{
  /// <summary>
  /// Safety state of a signal.
  /// </summary>
  public enum SafeState
  {
    // Not given (NoSafe: neither SAFE nor NONSAFE in the toolbox data); resolved from the data type
    // when the signal is coloured.
    Undefined = 0,
    STATE_UNDEFINED = Undefined,
    NoSafe = Undefined,
    // Safe signal.
    Safe = 1,
    SAFE = Safe,
    // Non-safe signal.
    Unsafe = 2,
    NON_SAFE = Unsafe,
    NonSafe = Unsafe,
  }
}
