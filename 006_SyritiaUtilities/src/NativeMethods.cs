/*
 * Declares P/Invoke entry points: handle-based file functions, a public documents path and icon
 * handles from Mwtutl.dll, structured-storage checks from ole32, and foreground and show-state
 * control of windows from user32. Each method binds to the export of its own name, and all are
 * internal and static and keep no state.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Syritia.Utilities
{
    /// <summary>
    /// Entry points of the host's utility library (hdw file functions, folders, icons), of ole32
    /// (structured storage) and of user32 (windows).
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// CharSet.Ansi marshals the name as a single-byte ANSI string, and the returned int is the
        /// handle that hdwClose, hdwFilelength and hdwRead take.
        /// </summary>
        [DllImport("Mwtutl.dll", CharSet = CharSet.Ansi)]
        internal static extern int hdwOpen(string fileName, int openMode, int accessMode);

        [DllImport("Mwtutl.dll")]
        internal static extern int hdwClose(int handle);

        [DllImport("Mwtutl.dll")]
        internal static extern long hdwFilelength(int handle);

        /// <summary>
        /// The StringBuilder's capacity sets the size of the native buffer, so the caller makes it
        /// at least count characters; the ANSI text written into it is converted back on return.
        /// </summary>
        [DllImport("Mwtutl.dll", CharSet = CharSet.Ansi)]
        internal static extern int hdwRead(int handle, StringBuilder buffer, uint count);

        [DllImport("Mwtutl.dll", CharSet = CharSet.Ansi)]
        internal static extern int hdwAccess(string fileName, int accessMode);

        [DllImport("Mwtutl.dll", CharSet = CharSet.Ansi)]
        internal static extern void GetPublicDocumentsPath(bool common, StringBuilder path, int size);

        [DllImport("Mwtutl.dll")]
        internal static extern int GetIconHandle(int resourceId, int width, int height, out IntPtr iconHandle);

        /// <summary>
        /// Returns an HRESULT: S_OK for a structured-storage file, S_FALSE for another file, and an
        /// error code otherwise.
        /// </summary>
        [DllImport("ole32.dll", CharSet = CharSet.Unicode)]
        internal static extern int StgIsStorageFile(string fileName);

        [DllImport("ole32.dll", CharSet = CharSet.Unicode)]
        internal static extern int StgOpenStorage(string fileName, IStorage priority, STGM mode, IntPtr snbExclude, int reserved, out IStorage storage);

        [DllImport("user32.dll")]
        internal static extern IntPtr GetWindowThreadProcessId(IntPtr window, IntPtr processId);

        [DllImport("user32.dll")]
        internal static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool SetForegroundWindow(IntPtr window);

        [DllImport("user32.dll")]
        internal static extern int AttachThreadInput(IntPtr attach, IntPtr attachTo, [MarshalAs(UnmanagedType.Bool)] bool doAttach);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool GetWindowPlacement(IntPtr window, out WINDOWPLACEMENT placement);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool ShowWindow(IntPtr window, ShowWindowCommands command);
    }
}
