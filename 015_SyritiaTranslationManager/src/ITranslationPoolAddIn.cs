using System;
using System.Runtime.InteropServices;

namespace Syritia.TranslationManager
{
    /// <summary>
    /// Interface to a pool of translations. This is implemented by add-ins that want to
    /// interface with TranslationManagerImpl.
    /// </summary>
    [ComImport]
    [Guid("973675DB-6AC7-4953-BBDE-1CD86DFF8018")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITranslationPoolAddIn
    {
        /// <summary>
        /// Get the text corresponding to the given pool id and language id.
        /// The pool id, normally a number, is shared between
        /// different pools - so there is no general way of finding a
        /// pools id from outside.
        /// The language ids are the same values that the pool is queried for in
        /// GetLanguageId.
        /// The languages are in the language order used by the pool which may or may
        /// not be the same order used by Translation Manager i.e. they should be accessed
        /// via this function.
        /// </summary>
        [PreserveSig]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
 		    "CA1021:AvoidOutParameters", MessageId="1#")]
        int GetItemText(
            [MarshalAs(UnmanagedType.U4)]uint itemId, 
            [MarshalAs(UnmanagedType.LPWStr)]out string itemText, 
            [MarshalAs(UnmanagedType.I2)]short languageId);

        /// <summary>
        /// Get all the texts corrsponding to the item Id.
        /// </summary>
        [PreserveSig]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
 		    "CA1021:AvoidOutParameters", MessageId="1#")]
        int GetAllItemTexts(
            [MarshalAs(UnmanagedType.U4)]uint itemId, 
            [MarshalAs(UnmanagedType.LPWStr)]out string itemText);

        /// <summary>
        /// Set the text corrsponding to the given pool id.
        /// The items and languages are the same as those used with the get methods.
        /// </summary>
        [PreserveSig]
        int SetItemText(
            [MarshalAs(UnmanagedType.U4)]uint itemId, 
            [MarshalAs(UnmanagedType.LPWStr)]string itemText, 
            [MarshalAs(UnmanagedType.I2)]short languageId, 
            [MarshalAs(UnmanagedType.VariantBool)]bool isReadOnly);

        /// <summary>
        /// Set all of the texts corresponding to a given item id.
        /// </summary>
        [PreserveSig]
        int SetAllItemTexts(
            [MarshalAs(UnmanagedType.U4)]uint itemId, 
            [MarshalAs(UnmanagedType.LPWStr)]string itemText, 
            [MarshalAs(UnmanagedType.VariantBool)]bool isReadOnly);

        /// <summary>
        /// Add an item with the text given in all languages. 
        /// The item is given an id - a number that is unique for the whole project
        /// (including the PRM string pools) - not just the string pool.
        /// When the save method is called then the TranslationManager calls
        /// MwtAddInManager.AddItem for each item to find an unused item id.
        /// If the isReadOnly parameter is set then the other translations are
        /// copied from the text.
        /// If the text is empty, set the readonly item. Make sure the MemBlock has enough
        /// memory to write the entire string in any language
        /// </summary>
        [PreserveSig]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
 		    "CA1021:AvoidOutParameters", MessageId="1#")]
        int AddItem(
            [MarshalAs(UnmanagedType.LPWStr)]string itemText, 
            [MarshalAs(UnmanagedType.I4)]out uint itemId, 
            [MarshalAs(UnmanagedType.Bool)]bool isReadOnly);

        /// <summary>
        /// Prepare for saving. This is called before the AddItem and SetText methods are called. 
        /// the Add-in should call back to the TranslationManager to
        /// get the item Ids of the items added via AddItem.
        /// </summary>
        [PreserveSig]
        int BeginSave();

        /// <summary>
        /// Cleanup. This is called once all of the items have been saved.
        /// </summary>
        [PreserveSig]
        int EndSave();

    }

}
