namespace Syritia.Utilities
{
    /// <summary>
    /// File and structured-storage access through the host's file library.
    /// </summary>
    public interface IUtilityStorageAccess
    {
        int Open(string fileName, int openMode, AccessMode mode);

        bool Close(int handle);

        long GetLength(int handle);

        int Read(int handle, out string buffer, uint count);

        bool CanAccess(string fileName, AccessMode mode);

        bool IsStorageFile(string fileName);

        IStorage OpenStorage(string fileName, IStorage parentStorage, STGM accessMode);
    }
}
