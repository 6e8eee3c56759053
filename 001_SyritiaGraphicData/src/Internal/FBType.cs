namespace Syritia.GraphicData.Internal
{
  /// <summary>
  /// Origin of a function block; it chooses the colours the block is drawn with.
  /// </summary>
  public enum FBType
  {
    // Not found in the libraries.
    Undefined = 0,
    // Block of the controller's own library: the safe editor creates them as Safety and restores
    // found ones as Standard; drawn with the firmware colours (safe ones chosen by name).
    Firmware = 1,
    Safety = Firmware,
    Standard = Firmware,
    Library = 2,
    User = 3,
  }
}
