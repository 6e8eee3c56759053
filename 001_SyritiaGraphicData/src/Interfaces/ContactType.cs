namespace Syritia.GraphicData.Interfaces
{
  /// <summary>
  /// Kind of a contact.
  /// </summary>
  public enum ContactType
  {
    // No caller names a value; the XML serializer needs one for the default of a new contact.
    Undefined,
  }
}
