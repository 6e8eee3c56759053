// Stand-in for a controller's online driver plug-in (a DLL in the PlcOnlineDriver folder): it
// connects to the controller stand-in and passes control codes and online values.
namespace ControllerStandIn
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using Syritia.PlcOnlineDriver;

    /// <summary>
    /// The driver. Its settings: the controller's input terminals (hex bytes) and cycle time (ms).
    /// </summary>
    public class ControllerDriver : IPlcOnlineDriver, IPlcVariableInfo
    {
        internal const string InputsKey = "inputs";
        internal const string CycleTimeKey = "cycleTime";

        private Controller controller;
        private ControllerSettingsPage page;

        public string FullDriverName
        {
            get { return Path.GetFileName(typeof(ControllerDriver).Assembly.Location); }
        }

        public IOnlineConfiguratorController OnlineConfiguratorController { get; set; }

        public IOnlineConfiguratorPage OnlineConfiguratorPage
        {
            get { return this.page ?? (this.page = new ControllerSettingsPage(this)); }
        }

        public IEnumerable<KeyValuePair<string, string>> DefaultSettings
        {
            get
            {
                yield return new KeyValuePair<string, string>(InputsKey, "0000");
                yield return new KeyValuePair<string, string>(CycleTimeKey, "50");
            }
        }

        public IPlcVariableInfo PlcVariableInfo
        {
            get { return this; }
        }

        public bool OpenConnection(IDriverSettings settings)
        {
            string inputs, cycleTime;
            settings.TryGetValue(InputsKey, out inputs);
            settings.TryGetValue(CycleTimeKey, out cycleTime);
            int time;
            this.controller = new Controller(settings.IslandNumber, inputs, int.TryParse(cycleTime, out time) ? time : 50);
            return true;
        }

        public bool CloseConnection()
        {
            bool connected = this.controller != null;
            this.controller = null;
            return connected;
        }

        public void SetControlCodes(IDictionary<string, string> controlCodes)
        {
            foreach (KeyValuePair<string, string> code in controlCodes)
            {
                this.controller.SetControlCode(Slot(code.Key), int.Parse(code.Value, CultureInfo.InvariantCulture));
            }
        }

        public void ReadOnlineValues(IDictionary<string, string> onlineValues)
        {
            foreach (string key in onlineValues.Keys.ToList())
            {
                onlineValues[key] = this.controller.ReadValue(Slot(key)).ToString(CultureInfo.InvariantCulture);
            }
        }

        public string GetOnlineValueKeyName(uint index)
        {
            return "OV" + index.ToString(CultureInfo.InvariantCulture);
        }

        public string GetControlCodeKeyName(uint index)
        {
            return "CC" + index.ToString(CultureInfo.InvariantCulture);
        }

        public override string ToString()
        {
            return "Controller stand-in";
        }

        private static uint Slot(string key)
        {
            return uint.Parse(key.Substring(2), CultureInfo.InvariantCulture);
        }
    }
}
