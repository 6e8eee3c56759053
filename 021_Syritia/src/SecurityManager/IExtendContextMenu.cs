namespace Syritia.SecurityManager
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The host's context-menu service (EXTCNTXT): extensions advise it per menu context.
    /// </summary>
    [Guid("2664D109-3DA6-11d3-AD60-00A0C9D679C9")]
    public interface IExtendContextMenu
    {
        void Advice(int context, IContextMenuExtension extension);

        void UnAdvice(int context, IContextMenuExtension extension);
    }
}
