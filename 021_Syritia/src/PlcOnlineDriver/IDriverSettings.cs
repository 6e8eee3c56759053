namespace Syritia.PlcOnlineDriver
{
    using System.Collections.Generic;

    /// <summary>
    /// An online driver's settings (key to value), written as "-key:value" text.
    /// </summary>
    public interface IDriverSettings : IDictionary<string, string>
    {
        string DriverAssemblyName { get; set; }

        int IslandNumber { get; set; }

        void LoadFromSettingsString(string settings);

        string SerializeToSettingsString();
    }
}
