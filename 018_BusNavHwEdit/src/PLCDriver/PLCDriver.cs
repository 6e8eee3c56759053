// Stands in for the controller driver's bus classes (PLCDriver), which talk to the stations on the bus
// and to the USB-serial adapters. No device is reachable here: the topology starts with an empty station
// list, no adapter is attached, and a station reads nothing from its device.
using System.Collections.Generic;

namespace PLCDriver
{
    /// <summary>The stations found on one bus.</summary>
    public class CBusTopology
    {
        private readonly List<CBusStation> m_Stations = new List<CBusStation>();

        public List<CBusStation> GetStationList()
        {
            return m_Stations;
        }
    }

    /// <summary>One station on the bus, with the identification its device reports.</summary>
    public class CBusStation
    {
        public int StationNo;
        public string DeviceName;
        public string DeviceNameKana;
        public string Name;
        public string Category;
        public string DeviceIdentification;
        public string ManufacturerSerial;
        public string Version;
        public string ModelType;
        public string MsfFile;
        public int VendorId;
        public int ProductType;
        public int ProductCode;
        public int BusVersion;
        public bool IsLoopOut;
        public bool AmLoopOut;

        /// <summary>Reads the identification through adapter instance nInstance; no device answers here.</summary>
        public void ReadDevice(int nInstance, object context, int nRetries)
        {
        }

        public string MelsecGetVendorName()
        {
            return Category;
        }
    }

    /// <summary>The USB-serial adapters attached to this machine.</summary>
    internal class CP210xHelper
    {
        public int getNumDevices()
        {
            return 0;
        }

        /// <summary>The adapter instance in slot nDevice; -1 where there is none.</summary>
        public int getInstance(int nDevice)
        {
            return -1;
        }
    }

    /// <summary>The station controls of the bus.</summary>
    internal class CStationableCtrls
    {
        public static readonly CStationableCtrls BodyControl = new CStationableCtrls();

        /// <summary>The IP address the station's device reports; none answers here.</summary>
        public string GetIpAddress(CBusStation station)
        {
            return "";
        }
    }
}
