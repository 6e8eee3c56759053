/*
 * Declares native entry points for reading a string from an INI-style profile file and for showing
 * a help topic for a window.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

namespace Syritia.ST.LibraryManagerImpl
{
    /// <summary>
    /// Platform invoke declarations
    /// </summary>
    internal static class NativeMethods
    {
        #region Function definitions
        /// <summary>
        /// Returns the number of characters copied into lpReturnedString; nSize is that builder's
        /// capacity in characters.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, ExactSpelling = false, EntryPoint = "GetPrivateProfileString")]
        public static extern UInt32 GetPrivateProfileString(
            string lpAppName, string lpKeyName, string lpDefault,
            StringBuilder lpReturnedString, UInt32 nSize, string lpFileName);

        [DllImport("MfcUtl.dll", EntryPoint = "ShowHelp")]
        public static extern void ShowHelp(IntPtr hwnd, UInt32 id);
        #endregion
    }
}
