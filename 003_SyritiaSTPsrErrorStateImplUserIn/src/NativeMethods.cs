/*
 * Platform declarations for reading a value from an INI-style profile file and for calling the
 * ShowHelp export of MfcUtl.dll.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Syritia.ST.PsrErrorStateImpl.UserInterface
{
    /// <summary>
    /// Platform invoke declarations
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Returns the number of characters copied into lpReturnedString, not counting the null;
        /// lpDefault is copied when the key is missing.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, ExactSpelling = false, EntryPoint = "GetPrivateProfileString")]
        public static extern UInt32 GetPrivateProfileString(
            string lpAppName, string lpKeyName, string lpDefault,
            StringBuilder lpReturnedString, UInt32 nSize, string lpFileName);

        [DllImport("MfcUtl.dll", EntryPoint = "ShowHelp")]
        public static extern void ShowHelp(IntPtr hwnd, UInt32 id);
    }
}
