namespace Syritia.SecurityManager
{
    using System;

    /// <summary>
    /// Supplies entries of the host's context menus and is told when one is clicked.
    /// </summary>
    public interface IContextMenuExtension
    {
        void GetEntries(object item, uint scope, ushort maxEntries, IntPtr[] contextMenuEntriesText, uint[] contextMenuEntriesStyle, out ushort fetchedContextMenuEntries);

        void Click(object item, uint scope, uint index);
    }
}
