using System;

namespace BusNavHwEdit
{
    /// <summary>
    /// The online configurator for the BusNav project.
    /// </summary>
    public sealed partial class BusNavOnlineConfigurator : IDisposable
    {
        /// <summary>
        /// A common destructor.
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // Instances are cleaned up only on the disposing path.
            if (disposing)
            {
                this.cleanupAndTerminateAllInstances();
            }
        }

        /// <summary>
        /// .NET Destructor.
        /// Calls <see cref="Dispose"/> internal implementation.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // No finalizer pass is needed once cleanup has run.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The project configuration file name with respect
        /// to the validated project directory.
        /// </summary>
        private string m_strProjectConfigFile;

        /// <summary>
        /// The file name of the online configuration.
        /// </summary>
        static string ONLINE_CONFIG_FILENAME;

        /// <summary>
        /// The maximum characters allowed for an online configuration setting.
        /// </summary>
        static int ONLINE_CONFIG_MAX_CHARS;

        /// <summary>
        /// The category of the online configuration settings.
        /// </summary>
        static string ONLINE_CONFIG_CATEGORY;

        /// <summary>
        /// The key of the single setting of the online configuration.
        /// </summary>
        static string ONLINE_CONFIG_KEY;

        /// <summary>
        /// The default content of the settings' value.
        /// </summary>
        static string ONLINE_CONFIG_DEFAULT_SETTINGS_VALUE;
        // The number of the island the Configurator is running for.
        private int m_nIslandNumber;

        // Static constructor for BusNavOnlineConfigurator
        static BusNavOnlineConfigurator()
        {
            // The static constructor sets these values once, before the type is first used. The
            // limit allows 256 characters per online configuration setting.
            ONLINE_CONFIG_MAX_CHARS = 256;
            ONLINE_CONFIG_FILENAME = "BusNav.cfg";
            ONLINE_CONFIG_CATEGORY = "OnlineConfiguration";
            ONLINE_CONFIG_KEY = "Parameters";
            ONLINE_CONFIG_DEFAULT_SETTINGS_VALUE = "";
        }
    }
}
