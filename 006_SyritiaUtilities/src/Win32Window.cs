using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Syritia.Utilities
{
    /// <summary>
    /// A native window handle as an IWin32Window, e.g. as owner of a dialog.
    /// </summary>
    public class Win32Window : IWin32Window
    {
        private readonly IntPtr handle;

        public Win32Window(IntPtr handle)
        {
            this.handle = handle;
        }

        public IntPtr Handle
        {
            get { return this.handle; }
        }
    }

    /// <summary>
    /// The Windows window placement (user32 WINDOWPLACEMENT).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct WINDOWPLACEMENT
    {
        public int Length;
        public int Flags;
        public ShowWindowCommands ShowCmd;
        public System.Drawing.Point MinPosition;
        public System.Drawing.Point MaxPosition;
        public System.Drawing.Rectangle NormalPosition;
    }

    /// <summary>
    /// The Windows show states (user32 SW_*).
    /// </summary>
    public enum ShowWindowCommands
    {
        Normal = 1,
        ShowMinimized = 2,
        Minimize = 6,
        ShowMinNoActive = 7,
        ForceMinimize = 11
    }
}
