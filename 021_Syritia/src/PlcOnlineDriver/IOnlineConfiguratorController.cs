namespace Syritia.PlcOnlineDriver
{
    /// <summary>
    /// Runs the online configuration wizard and holds the settings its pages edit.
    /// </summary>
    public interface IOnlineConfiguratorController
    {
        void OnNext();

        void OnPrevious();

        void OnCancel();

        IOnlineConfiguratorPage CurrentOnlineConfiguratorPage { get; }

        /// <summary>The selected driver's FullDriverName.</summary>
        string AssemblyName { get; set; }

        IDriverSettings CurrentDriverSettings { get; set; }

        IDriverSettings NewDriverSettings { get; set; }
    }
}
