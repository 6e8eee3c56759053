namespace Syritia.PlcOnlineDriver
{
    using System.Collections.Generic;

    /// <summary>
    /// A plug-in that reaches the controller's online values (a DLL in the PlcOnlineDriver folder).
    /// ToString gives the name the driver selection shows.
    /// </summary>
    public interface IPlcOnlineDriver
    {
        /// <summary>The driver's file name, as the settings' assembly name holds it.</summary>
        string FullDriverName { get; }

        IOnlineConfiguratorController OnlineConfiguratorController { get; set; }

        /// <summary>The driver's own settings page, or null.</summary>
        IOnlineConfiguratorPage OnlineConfiguratorPage { get; }

        IEnumerable<KeyValuePair<string, string>> DefaultSettings { get; }

        IPlcVariableInfo PlcVariableInfo { get; }

        bool OpenConnection(IDriverSettings settings);

        bool CloseConnection();

        /// <summary>Sets control codes (key to decimal code) on the controller.</summary>
        void SetControlCodes(IDictionary<string, string> controlCodes);

        /// <summary>Fills in the value (decimal text) of each online value key given.</summary>
        void ReadOnlineValues(IDictionary<string, string> onlineValues);
    }
}
