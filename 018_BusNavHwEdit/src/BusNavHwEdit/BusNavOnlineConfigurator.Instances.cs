namespace BusNavHwEdit
{
    public sealed partial class BusNavOnlineConfigurator
    {
        /// <summary>
        /// Ends the configurator's work for its island. This part starts no instance of its own, so
        /// only the island and project settings are released.
        /// </summary>
        private void cleanupAndTerminateAllInstances()
        {
            m_strProjectConfigFile = null;
            m_nIslandNumber = 0;
        }
    }
}
