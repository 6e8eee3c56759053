namespace Syritia.Utilities
{
    /// <summary>
    /// The special folders GetSpecialPath resolves.
    /// </summary>
    public enum DataPath
    {
        UserProfilePath,
        CommonUserProfilePath,

        // The user's data lie in the user's documents folder: the same folder as UserProfilePath.
        UserData = UserProfilePath
    }

    /// <summary>
    /// Access modes of the host file library (the C runtime's access values; 0 asks for existence).
    /// </summary>
    public enum AccessMode
    {
        Exist = 0,
        Write = 2,
        Read = 4,
        ReadWrite = 6
    }
}
