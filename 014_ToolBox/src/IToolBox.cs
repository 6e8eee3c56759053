namespace ToolBox
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// The uint helpId parameter of AddDynamicEntry is not CLS-compliant, so the interface is
    /// marked non-compliant rather than the whole assembly; callers in languages without unsigned
    /// types may not be able to call that method. Entries are meant to be added between
    /// BeginChangeEntries and EndChangeEntries, and only before FillToolBoxFinished, after which
    /// the box accepts no more entries and raises ToolBoxFilled. Categories and items are addressed
    /// by their display names throughout, except in RemoveDynamicItem, which takes system names.
    /// </summary>
    [CLSCompliant(false)]
    public interface IToolBox
    {
        /// <summary>
        /// This event will be raised at end of the method "FillToolBoxFinished"
        /// </summary>
        event EventHandler ToolBoxFilled;

        /// <summary>
        /// Gets the Prefix of a prototype entry
        /// necessary for adding prototypes as dynamic entries
        /// </summary>
        string PrototypePrefixForDynamics { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the toolbox is enabled
        /// </summary>
        bool IsEnabled { get; set; }

        /// <summary>
        /// Gets or sets the BackgroundImage of item labels
        /// </summary>
        Bitmap ItemBackgroundImage { get; set; }

        /// <summary>
        /// Clears all entries in the toolbox
        /// </summary>
        void ClearAll();

        /// <summary>
        /// Finish to fill the tool box with entries.
        /// Must be called after Authorization check.
        /// After this method was called it is no more possible
        /// to add other entries to the tool box
        /// </summary>
        void FillToolBoxFinished();

        /// <summary>
        /// Must be called before adding entries to the toolbox. It disables the toolbox drawing to speed up filling.
        /// </summary>
        void BeginChangeEntries();

        /// <summary>
        /// Must be called after filling the toolbox. enables the tool box drawing and invalidates the area.
        /// </summary>
        void EndChangeEntries();

        /// <summary>
        /// Adds entry to the ToolBox
        /// </summary>
        /// <param name="entry">entry to add</param>
        void AddEntry(ToolBoxEntry entry);

        /// <summary>
        /// deletes all entries of specified category from the tool box without changing the view
        /// </summary>
        /// <param name="category">DisplayName of category</param>
        bool ClearCategory(string category);

        /// <summary>
        /// Query for existence of an entry in the tool box
        /// </summary>
        /// <param name="category">Display name of category</param>
        /// <param name="name">Display name of item</param>
        /// <returns>true: entry exists</returns>
        bool EntryExists(string category, string name);

        /// <summary>
        /// Enables/Disables all sft dynamic entries of a special category except the static prototype entry
        /// </summary>
        /// <param name="category">Display name of category</param>
        /// <param name="enable">true: enable, false: disable</param>
        void EnableDynamicPrototypeEntry(string category, bool enable);

        /// <summary>
        /// Enables/Disables an entry of the ToolBox
        /// </summary>
        /// <param name="category">Display name of category</param>
        /// <param name="name">Display name of item</param>
        /// <param name="enable">true: enable, false: disable</param>
        void EnableEntry(string category, string name, bool enable);

        /// <summary>
        ///  Query whether an entry is enabled
        /// </summary>
        /// <param name="category">Display name of category</param>
        /// <param name="name">Display name of item</param>
        /// <returns>true: entry exists and is enabled, false: entry does not exist or is disabled</returns>
        bool EntryEnabled(string category, string name);

        /// <summary>
        /// Sets the path for easyclip files
        /// </summary>
        /// <param name="userAppDataPath">the path string</param>
        void SetUserAppDataPath(string userAppDataPath);

        /// <summary>
        /// Initialization of the tool box
        /// </summary>
        void Initialize();

        /// <summary>
        /// Lock a category display name
        /// </summary>
        /// <returns>false if category was already locked</returns>
        bool LockCategory(string category);

        /// <summary>
        /// Unlock a category display name
        /// </summary>
        /// <returns>false if category was not locked</returns>
        bool UnlockCategory(string category);

        /// <summary>
        /// Readonly list of locked categories
        /// </summary>
        IEnumerable<string> LockedCategories { get; }

        /// <summary>
        /// adds of a dynamic element to the toolbox. The dynamic item will become a copy of an existing prototype item.
        /// see information this header information provided to SafeProject for purpose of dynamic item.
        /// </summary>
        /// <param name="category">category display name of the dynamic item to add while dynamic item creation</param>
        /// <param name="categoryDisplay">category display name of the dynamic item to add for the tool box</param>
        /// <param name="name">name of the dynamic item when it is created</param>
        /// <param name="nameDisplay">name of the dynamic item to add for the tool box</param>
        /// <param name="dynamicAttribute">value of the attribute "Dynamic" to identify the wanted prototype item</param>
        /// <param name="toolTipText">Text that is displayed if mouse cursor is hovering the dynamic item</param>
        /// <param name="isSafeItem">value of the attribute "Safe" to identify the dynamic item as safe or standard</param>
        /// <param name="isLargeItem">value of the attribute "Large" to identify the size of the dynamic item</param>
        /// <param name="isLocalVariable">value of the attribute "FBLocalVariable" to identify the dynamic item as variable</param>
        /// <param name="direction">used when dynamic item is a variable: In/Out/InOut</param>
        /// <param name="itemEnabled">value of the attribute "Enable" to enable the dynamic item</param>
        /// <param name="helpId">value of the attribute "DialogHelpID" to identify the dynamic item in the help system</param>
        /// <param name="addToFavorites">add dynamic item to default category 'Favoriten' if true</param>
        void AddDynamicEntry(string category, string categoryDisplay, string name, string nameDisplay, string dynamicAttribute, string toolTipText, bool isSafeItem, bool isLargeItem, bool isLocalVariable, InOutDirection direction, bool itemEnabled, uint helpId, bool addToFavorites);

        /// <summary>
        /// adds of a dynamic element to the toolbox. The dynamic item will become a copy of an existing prototype item.
        /// see information this header information provided to SafeProject for purpose of dynamic item.
        /// </summary>
        /// <param name="category">category display name of the dynamic item to add while dynamic item creation</param>
        /// <param name="categoryDisplay">category display name of the dynamic item to add for the tool box</param>
        /// <param name="name">name of the dynamic item when it is created</param>
        /// <param name="nameDisplay">name of the dynamic item to add for the tool box</param>
        /// <param name="dynamicAttribute">value of the attribute "Dynamic" to identify the wanted prototype item</param>
        /// <param name="toolTipText">Text that is displayed if mouse cursor is hovering the dynamic item</param>
        /// <param name="isSafeItem">value of the attribute "Safe" to identify the dynamic item as safe or standard</param>
        /// <param name="isLargeItem">value of the attribute "Large" to identify the size of the dynamic item</param>
        /// <param name="isLocalVariable">value of the attribute "FBLocalVariable" to identify the dynamic item as variable</param>
        /// <param name="direction">used when dynamic item is a variable: In/Out/InOut</param>
        /// <param name="itemEnabled">value of the attribute "Enable" to enable the dynamic item</param>
        /// <param name="helpId">value of the attribute "DialogHelpID" to identify the dynamic item in the help system</param>
        /// <param name="addToFavorites">add dynamic item to default category 'Favoriten' if true</param>
        /// <param name="dragDropData">drag and drop data to overwrite original data within tagname field. If empty drop drag and drop overwrite.</param>
        void AddDynamicEntry(string category, string categoryDisplay, string name, string nameDisplay, string dynamicAttribute, string toolTipText, bool isSafeItem, bool isLargeItem, bool isLocalVariable, InOutDirection direction, bool itemEnabled, uint helpId, bool addToFavorites, string dragDropData);

        /// <summary>
        /// Removes a dynamic item by its attributes.
        /// </summary>
        /// <param name="categorieSystemName">category system name of the dynamic item to remove.</param>
        /// <param name="itemSystemName">item system name of the dynamic item to remove.</param>
        /// <param name="safe">if value true dynamic it is from category SafePlc.</param>
        /// <returns>return if item has been found and removed.</returns>
        bool RemoveDynamicItem(string categorieSystemName, string itemSystemName, bool safe);

        /// <summary>
        /// Display name of the favourites category, so callers can address it through the
        /// display-name based members such as ClearCategory, EntryExists or LockCategory.
        /// </summary>
        string FavoritesCategoryDisplayName { get; }
        /// <summary>
        /// Display name of the category holding the easyclip entries, whose files are located
        /// through SetUserAppDataPath; usable with the same display-name based members as the
        /// favourites category.
        /// </summary>
        string EasyClipCategoryDisplayName { get; }
    }
}
