namespace Syritia.UtlCLibServiceProvider
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Text;

    /// <summary>
    /// The host's utility services in managed code: application properties kept in the application
    /// hive (a file in the application data folder), the open project's properties, CRC-32, and the
    /// host events and status bar text, which are handed on to the host.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Utl")]
    public class UtlCLibService
    {
        private const string HiveFileName = "ApplicationHive.txt";

        private static readonly UtlCLibService instance = new UtlCLibService();

        private static readonly uint[] crcTable = CreateCrcTable();

        private UtlCLibService()
        {
        }

        public static UtlCLibService Instance
        {
            get { return instance; }
        }

        /// <summary>Receives the host events (id, text) that SetEvent raises; set by the host.</summary>
        public Action<uint, string> EventHandler { get; set; }

        /// <summary>Receives the status bar text; set by the host.</summary>
        public Action<string> StatusBarHandler { get; set; }

        /// <summary>Whether the host's PLC password manager is active; set by the host.</summary>
        public bool PlcPwdManActive { get; set; }

        /// <summary>The open project's properties (id to value); set by the host when it opens a project.</summary>
        public IDictionary<uint, string> ProjectProperties { get; set; }

        /// <summary>The open project's file path, null when none is open; set by the host when it opens a project.</summary>
        public string ProjectPath { get; set; }

        /// <summary>The host's bus navigator properties (id to value); set by the host.</summary>
        public IDictionary<uint, string> BusNavigatorProperties { get; set; }

        /// <summary>The names of the device types the host knows (id to name); set by the host.</summary>
        public IDictionary<uint, string> DeviceTypeNames { get; set; }

        private static string ApplicationDataPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Syritia"); }
        }

        public bool GetApplicationDataPath(StringBuilder path)
        {
            Directory.CreateDirectory(ApplicationDataPath);
            path.Length = 0;
            path.Append(ApplicationDataPath);
            return true;
        }

        public bool GetApplicationProperty(uint id, StringBuilder value)
        {
            return Lookup(ReadHive(), id, value);
        }

        public bool GetApplicationPropertyLong(uint id, ref int value)
        {
            return ParseLong(ReadHive(), id, ref value);
        }

        public bool SetApplicationPropertyString(uint id, StringBuilder value)
        {
            return WriteHive(id, value.ToString());
        }

        public bool SetApplicationPropertyLong(uint id, int value)
        {
            return WriteHive(id, value.ToString(CultureInfo.InvariantCulture));
        }

        public bool GetProjectProperty(uint id, StringBuilder value)
        {
            return Lookup(this.ProjectProperties, id, value);
        }

        public bool GetProjectPropertyLong(uint id, ref int value)
        {
            return ParseLong(this.ProjectProperties, id, ref value);
        }

        public bool GetBusNavigatorStringProperty(uint id, StringBuilder value)
        {
            return Lookup(this.BusNavigatorProperties, id, value);
        }

        public bool GetDeviceTypeNameByDeviceTypeId(uint id, StringBuilder value)
        {
            return Lookup(this.DeviceTypeNames, id, value);
        }

        public bool IsPlcPwdManActive()
        {
            return this.PlcPwdManActive;
        }

        /// <summary>CRC-32 (IEEE 802.3, reflected, initial and final value 0xFFFFFFFF).</summary>
        public uint CalculateCrc(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }

            return crc ^ 0xFFFFFFFF;
        }

        public void SetEvent(uint eventType, StringBuilder text)
        {
            Action<uint, string> handler = this.EventHandler;
            if (handler != null)
            {
                handler(eventType, text.ToString());
            }
        }

        public void SetStatusBarText(StringBuilder text)
        {
            Action<string> handler = this.StatusBarHandler;
            if (handler != null)
            {
                handler(text.ToString());
            }
        }

        private static uint[] CreateCrcTable()
        {
            uint[] table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                }

                table[n] = c;
            }

            return table;
        }

        private static bool Lookup(IDictionary<uint, string> properties, uint id, StringBuilder value)
        {
            string text;
            if (properties == null || !properties.TryGetValue(id, out text))
            {
                return false;
            }

            value.Length = 0;
            value.Append(text);
            return true;
        }

        private static bool ParseLong(IDictionary<uint, string> properties, uint id, ref int value)
        {
            string text;
            int parsed;
            if (properties == null || !properties.TryGetValue(id, out text) || !int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out parsed))
            {
                return false;
            }

            value = parsed;
            return true;
        }

        private static Dictionary<uint, string> ReadHive()
        {
            Dictionary<uint, string> hive = new Dictionary<uint, string>();
            string file = Path.Combine(ApplicationDataPath, HiveFileName);
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    int separator = line.IndexOf('=');
                    uint id;
                    if (separator > 0 && uint.TryParse(line.Substring(0, separator), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                    {
                        hive[id] = Uri.UnescapeDataString(line.Substring(separator + 1));
                    }
                }
            }

            return hive;
        }

        private static bool WriteHive(uint id, string value)
        {
            Dictionary<uint, string> hive = ReadHive();
            hive[id] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<uint, string> entry in hive)
            {
                lines.Add(entry.Key.ToString(CultureInfo.InvariantCulture) + "=" + Uri.EscapeDataString(entry.Value));
            }

            Directory.CreateDirectory(ApplicationDataPath);
            File.WriteAllLines(Path.Combine(ApplicationDataPath, HiveFileName), lines.ToArray());
            return true;
        }
    }
}
