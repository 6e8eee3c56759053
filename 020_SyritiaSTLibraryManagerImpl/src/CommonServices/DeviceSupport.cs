namespace Syritia.ST.CommonServices.LibraryManager
{
    /// <summary>
    /// How the project's device supports a library: None deselects it, Full selects it, Supported
    /// lets it be used, a manually selectable library can be ticked by the user.
    /// </summary>
    public enum DeviceSupport
    {
        None,
        Full,
        Supported,
        ManuallySelectableLibrary,
    }
}
