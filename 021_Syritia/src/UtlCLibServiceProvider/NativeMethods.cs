/*
 * Declares kernel32 functions for using a native library at run time: LoadLibrary gives a module
 * handle, GetProcAddress looks up an exported function in that module by name, and FreeLibrary
 * releases the handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
namespace Syritia.UtlCLibServiceProvider {
   #region NativeMethodsClass
   internal static class NativeMethods {
      /// <summary>
      /// Returns IntPtr.Zero when the library cannot be loaded, so callers should check the handle
      /// before using it.
      /// </summary>
      [DllImport("kernel32.dll")]
      [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments")]
      public static extern IntPtr LoadLibrary(string dllToLoad);
      [DllImport("kernel32.dll")]
      [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments")]
      public static extern IntPtr GetProcAddress (IntPtr dllHandle, string functionName);
      [DllImport("kernel32.dll")]
      [SuppressMessage("Microsoft.Globalization", "CA2101:SpecifyMarshalingForPInvokeStringArguments")]
      [SuppressMessage("Microsoft.Portability", "CA1901:PInvokeDeclarationsShouldBePortable")]
      [return: MarshalAs(UnmanagedType.U1)]
      public static extern bool FreeLibrary(IntPtr dllHandle);
   }
   #endregion
}
