namespace Syritia.GraphicData.Interfaces
{
  /// <summary>
  /// State of a contact.
  /// </summary>
  public enum ContactState
  {
    // No caller names a value; the XML serializer needs one for the default of a new contact.
    Undefined,
  }
}
