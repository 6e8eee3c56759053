namespace BusNavHwEdit
{
    /// <summary>The editor's namespace-wide constants.</summary>
    internal static class BusNavHwEdit
    {
        /// <summary>The number of USB-serial adapter slots (CHWBusCtr.P210x).</summary>
        internal const int CHW_BUS_SUPPORT_MAX = 8;
    }
}
