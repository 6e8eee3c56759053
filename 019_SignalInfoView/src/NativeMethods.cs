/*
 * Binds a help display routine in MfcUtl.dll, keyed by window handle and id.
 */
using System;
using System.Runtime.InteropServices;

namespace SignalInfoView
{
    static class NativeMethods
    {

        [DllImport("MfcUtl.dll")]
        public static extern void ShowHelp(IntPtr hwnd, uint id);

    }
}
