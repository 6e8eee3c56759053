namespace Syritia.ST.EasySimPrint
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    ///     The host's print interface, declared here by hand with <see cref="PrintRectangle"/> in
    ///     place of the type library's RECT. The host prints a print add-in page by page.
    /// </summary>
    public interface IPrtPrint
    {
        void GetPrintName([MarshalAs(UnmanagedType.LPWStr)]out string printName);

        void BeginPrinting(IntPtr printHandle);

        void PrintOnePage(IntPtr printHandle, ref PrintRectangle rectangle, out int continueWithPrinting);
    }
}
