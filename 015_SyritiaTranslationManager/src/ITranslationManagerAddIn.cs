using System;
using System.Runtime.InteropServices;

namespace Syritia.TranslationManager
{
    /// <summary>
    /// Interface to a translation manager add-in. Contains methods to
    /// open/close pools and do some other related things.
    /// </summary>
    [ComImport]
    [Guid("C1420320-C5D6-4c49-B7DA-937EFF11075A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITranslationManagerAddIn
    {       
        /// <summary>
        /// Gets the translation pool for the given name. 
        /// The name of a translation pool is normally only 
        /// known by the add-in.
        /// </summary>
        [PreserveSig]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
 		    "CA1021:AvoidOutParameters", MessageId="1#")]
        int GetTranslationPool(
            [MarshalAs(UnmanagedType.LPWStr)]string poolName, 
            [MarshalAs(UnmanagedType.Interface)]out ITranslationPoolAddIn translationPoolAddIn);

        /// <summary>
        /// Close the translation pool - the pool name 
        /// is normally only known to the add-in.
        /// </summary>
        [PreserveSig]
        int CloseTranslationPool([MarshalAs(UnmanagedType.LPWStr)]string poolName);

        /// <summary>
        /// There should be one language for each string pool, so the number of
        /// pools should equal the number or strings.
        /// This acts as the main add-in object that interfaces with the pools.
        /// </summary>
        int LanguageCount
        {
            // A property on a COM interface occupies a vtable slot by declaration order, so moving
            // it shifts every method declared after it.
            get;
         }

        /// <summary>
        /// Get the Id of the language at the given index. The index is from 0 to LanguageCount.
        /// </summary>
        [PreserveSig]
        int GetLanguageAt(
            [MarshalAs(UnmanagedType.U2)]ushort index);

        /// <summary>
        /// Set the main language of the project to the language specified by the
        /// given Id. The languageId is the same value that is returned from GetLanguageAt.
        /// </summary>
        [PreserveSig]
        int SetProjectLanguage([MarshalAs(UnmanagedType.LPWStr)]string languageId);

    }
}
