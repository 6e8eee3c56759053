namespace Syritia.EasyClipImpl
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Import declarations for native functions.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Displays the detail information of a message box.
        /// </summary>
        /// <param name="hwnd">The hwnd.</param>
        /// <param name="id">The identifier.</param>
        [DllImport("MfcUtl.dll", EntryPoint = "ShowHelp")]
        public static extern void ShowHelp(IntPtr hwnd, uint id);
    }
}
