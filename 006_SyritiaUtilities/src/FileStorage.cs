using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Syritia.Utilities
{
    public static class FileStorage
    {
        //
        // Mode:  same as hdwOpen.
        //
        // Block: is same as hdwOpen except that it is the storage stream
        //  that is subject to the blocking, rather than the file.
        //
        // This function will fail if the file is not a structured storage file
        // (see StgIsStorageFile).
        //
        public static int Open(string fileName, int openMode, AccessMode mode)
        {
            // This is overwritten by the native result, so callers see whatever hdwOpen returns.
            int handle = -1;

            handle = NativeMethods.hdwOpen(fileName, openMode, (int)mode);

            return handle;
        }

        //
        // Close:  same as hdwClose.
        //
        public static bool Close(int handle)
        {
            bool retval = false;

            // Only a zero return from hdwClose counts as closed.
            if (NativeMethods.hdwClose(handle) == 0)
            {
                retval = true;
            }

            return retval;
        }

        //
        // GetLength: same as hdwFilelength.
        //
        public static long GetLength(int handle)
        {
            long length = NativeMethods.hdwFilelength(handle);

            return length;
        }

        //
        // Read: same as hdwRead.
        //
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
        public static int Read(int handle, out string buffer, uint count)
        {
            int retval = -1;

            // The count is cast to int. A value above int.MaxValue becomes a negative capacity,
            // and StringBuilder throws.
            StringBuilder sBuffer = new StringBuilder((int)count);
            retval = NativeMethods.hdwRead(handle, sBuffer, count);
            buffer = sBuffer.ToString();

            return retval;
        }

        public static bool CanAccess(string fileName, AccessMode mode)
        {
            bool retval = false;

            if (NativeMethods.hdwAccess(fileName, (int)mode) == 0)
            {
                retval = true;
            }

            return retval;
        }

        //
        // IsStorageFile
        //
        public static bool IsStorageFile(string fileName)
        {
            bool bIsStorageFile = false;

            // Only S_OK (0) means a storage file. S_FALSE and error codes both give false.
            if (NativeMethods.StgIsStorageFile(fileName) == 0)
            {
                bIsStorageFile = true;
            }

            return bIsStorageFile;
        }

        //
        // HDOpenStorage
        //
        public static IStorage OpenStorage(string fileName, IStorage parentStorage, STGM accessMode)
        {
            IStorage pStorage = null;

            // A zero IntPtr passes no exclusion list. Any nonzero HRESULT returns null, so callers
            // must check for null.
            if (NativeMethods.StgOpenStorage(fileName, parentStorage, accessMode, new System.IntPtr(), 0, out pStorage) != 0)
            {
                pStorage = null;
            }

            return pStorage;
        }
    }
}
