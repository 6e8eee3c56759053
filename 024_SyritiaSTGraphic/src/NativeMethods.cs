/*
 * Exposes the Win32 PostMessage function from user32, which queues a message for a window without
 * waiting; callers need unmanaged-code permission, demanded at link and inheritance time.
 */
using System;
using  System.Runtime.InteropServices;
using  System.Security.Permissions;

namespace Syritia.ST.Graphic
{
    [SecurityPermissionAttribute(SecurityAction.LinkDemand, UnmanagedCode=true)]
    [SecurityPermissionAttribute(SecurityAction.InheritanceDemand, UnmanagedCode=true)]

    internal static class NativeMethods
    {

        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int PostMessage(System.Runtime.InteropServices.HandleRef hWnd, int msg, IntPtr wParam, IntPtr lParam);
    }
}
