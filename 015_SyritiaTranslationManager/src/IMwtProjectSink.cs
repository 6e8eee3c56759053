using System;
using System.Runtime.InteropServices;
using PrmLib;

namespace Syritia.TranslationManager
{
    /// <summary>
    /// The interface that the add-ins can implement to get notified of 
    /// events from the  TranslationMangerImpl.
    /// It is here so that when the user closes the project the add-ins can be notified
    /// and close their pools.
    /// </summary>
    [ComImport]
    [Guid("0220CAFE-0108-2706-0042-0080C7AC3298")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Mwt")]
    public interface IMwtProjectSink
    {
        /// <summary>
        /// PreserveSig returns the HRESULT as the int result, so a failure code reaches the caller
        /// as a value and is not thrown as an exception.
        /// </summary>
        [PreserveSig]
        int ProjectOpen(CALL_CONDITION callingCondition, 
            [MarshalAs(UnmanagedType.LPWStr)]string projectName);

        /// <summary>
        /// Takes no project name, so a sink that must close per-project pools has to keep the name
        /// it got in ProjectOpen.
        /// </summary>
        [PreserveSig]
        int ProjectClose(CALL_CONDITION callingCondition);

    } // IMwtProjectSink
}
