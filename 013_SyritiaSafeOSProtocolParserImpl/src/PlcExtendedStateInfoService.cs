using System;
using Syritia.VirtSafeOSManager;

namespace Syritia.SafeOSProtocolParserImpl
{
    /// <summary>
    /// Extends the state reply with version strings, names, dates and runtime figures around the
    /// base 8 byte state block.
    /// </summary>
    internal class PlcExtendedStateInfoService : PlcStateInfoService
    {
        /// <summary>Holds the fixed length in byte for ConOsIpcVersion.</summary>
        private const int IpcSpcos1VersionLength = 12;

        /// <summary>Holds the fixed length in byte for pcVersionString.</summary>
        private const int PcVersionStringLength = 32;

        /// <summary>Holds the fixed length in byte for firmwareVersionString.</summary>
        private const int FwVersionStringLength = 32;

        /// <summary>Holds the fixed length in byte for projectName.</summary>
        private const int ProjectNameLength = 12;

        /// <summary>Holds the fixed length in byte for bootName.</summary>
        private const int BootNameLength = 12;

        /// <summary>Holds the fixed length in byte for zipName.</summary>
        private const int ZipNameLength = 12;

        /// <summary>Holds the fixed length in byte for date.</summary>
        private const int DateLength = 4;

        /// <summary>Holds the fixed length in byte for supportedFeatures.</summary>
        private const int SupportedFeaturesLength = 4;

        /// <summary>Holds the fixed length in byte for frequency.</summary>
        private const int FrequencyLength = 2;

        /// <summary>Holds the fixed length in byte for cpuCapacity.</summary>
        private const int CpuCapacityLength = 2;

        /// <summary>Holds the fixed length in byte for cycleTime.</summary>
        private const int CycleTimeLength = 2;

        /// <summary>Holds the fixed length in byte for reserve.</summary>
        private const int ReserveLength = 12;

        /// <summary>Holds the constant value of the SafePcos version number 1.</summary>
        private const string SafePcos1Version = "v3.1.2052";

        #region PLC status data members ####################################################################################################
        /// <summary>Holds the PC version as <see cref="String"/>.</summary>
        private string pcVersionString;

        /// <summary>Holds the firmware version as <see cref="String"/>.</summary>
        /// <remarks>Not available for MPL/CCL at the moment, cause the empty ProConOS library function "ConOS_GetDeviceGlobalVariable" must be edited first.</remarks>
        private string firmwareVersionString;

        /// <summary>Holds the project name as <see cref="String"/>.</summary>
        private string projectName;

        /// <summary>Holds the boot name for SD card project as <see cref="String"/>.</summary>
        private string bootName;

        /// <summary>Holds the zip name as <see cref="String"/>.</summary>
        /// <remarks>Not available for MPL/CCL at the moment, cause the empty ProConOS library function "ConOS_GetDeviceGlobalVariable" must be edited first.</remarks>
        private string zipName;

        /// <summary>Holds the unix project date.</summary>
        private uint projectDate;

        /// <summary>Holds the unix boot date for SD card project.</summary>
        private uint bootDate;

        /// <summary>Holds the unix zip date.</summary>
        private uint zipDate;

        /// <summary>Holds the supported features as <see cref="Byte"/> array.</summary>
        private byte[] supportedFeatures;

        /// <summary>Holds the C-OPAS PLC frequency in MHz.</summary>
        private ushort frequency;

        /// <summary>Holds the C-OPAS PLC CPU capacity in Percent.</summary>
        private ushort cpuCapacity;

        /// <summary>Holds the C-OPAS PLC cycle time in ms.</summary>
        private ushort cycleTime;

        /// <summary>Holds the reserve bytes.</summary>
        /// <remarks>Set all bytes to zero.</remarks>
        private byte[] reserveData;
        #endregion ############################################################################################ PLC status data members

        #region Class constructor & destructor #############################################################################################
        /// <summary>
        /// Passes nulls to the base so the private constructor still compiles; it is never used to
        /// build a working service.
        /// </summary>
        private PlcExtendedStateInfoService() : base(null, null) { }

        public PlcExtendedStateInfoService(IPlcStatusData plcStatusData, ProtocolDebugObject protocolDebugObject)
            : base(plcStatusData, protocolDebugObject)
        {
            this.protocolDebugObject = protocolDebugObject;
        }
        #endregion ############################################################################################# Class constructor & destructor

        /// <summary>
        /// All extended fields are reset to empty or zero here, and nothing in this class sets them
        /// later, so their defaults are what gets sent.
        /// </summary>
        protected override void InitProtocolData()
        {
            base.InitProtocolData();

            this.pcVersionString = "";
            this.firmwareVersionString = "";
            this.projectName = "";
            this.bootName = "";
            this.zipName = "";
            this.projectDate = 0;
            this.bootDate = 0;
            this.zipDate = 0;
            this.supportedFeatures = new byte[PlcExtendedStateInfoService.SupportedFeaturesLength];
            this.frequency = 0;
            this.cpuCapacity = 0;
            this.cycleTime = 0;
            this.reserveData = new byte[PlcExtendedStateInfoService.ReserveLength];
            Array.Clear(reserveData, 0, PlcExtendedStateInfoService.ReserveLength);
        }

        protected override byte[] GetResponse()
        {
            byte[] returnData = null;

            // The base state block is built first so its real length feeds the total size.
            byte[] responseData01 = base.GetResponse();
            int responseData01Length = 0;
            if (responseData01 != null)
            {
                responseData01Length = responseData01.Length;
            }

            // With the 8 byte base block: 12 + 32 + 32 + 12 + 12 + 12 + 12 + 8 + 4 + 2 + 2 + 2 +
            // 12 = 154 bytes.
            int responseLength = PlcExtendedStateInfoService.IpcSpcos1VersionLength +
                PlcExtendedStateInfoService.PcVersionStringLength + PlcExtendedStateInfoService.FwVersionStringLength +
                PlcExtendedStateInfoService.ProjectNameLength + PlcExtendedStateInfoService.BootNameLength +
                PlcExtendedStateInfoService.ZipNameLength + (PlcExtendedStateInfoService.DateLength * 3) +
                responseData01Length + PlcExtendedStateInfoService.SupportedFeaturesLength + PlcExtendedStateInfoService.FrequencyLength +
                PlcExtendedStateInfoService.CpuCapacityLength + PlcExtendedStateInfoService.CycleTimeLength +
                PlcExtendedStateInfoService.ReserveLength;

            byte[] responseData = new byte[responseLength];
            Array.Clear(responseData, 0, responseData.Length);
            using (ProtocolStream responseStream = new ProtocolStream(responseData))
            {
                long dataOffset = 0;
                // The version string goes into a 12 byte slot; its 9 characters leave the rest
                // zero.
                dataOffset = responseStream.WriteString(dataOffset, PlcExtendedStateInfoService.SafePcos1Version, PlcExtendedStateInfoService.IpcSpcos1VersionLength);
                dataOffset = responseStream.WriteString(dataOffset, this.pcVersionString, PlcExtendedStateInfoService.PcVersionStringLength);
                dataOffset = responseStream.WriteString(dataOffset, this.firmwareVersionString, PlcExtendedStateInfoService.FwVersionStringLength);
                dataOffset = responseStream.WriteString(dataOffset, this.projectName, PlcExtendedStateInfoService.ProjectNameLength);
                dataOffset = responseStream.WriteString(dataOffset, this.bootName, PlcExtendedStateInfoService.BootNameLength);
                dataOffset = responseStream.WriteString(dataOffset, this.zipName, PlcExtendedStateInfoService.ZipNameLength);
                dataOffset = responseStream.WriteUInt32(dataOffset, this.projectDate);
                dataOffset = responseStream.WriteUInt32(dataOffset, this.bootDate);
                dataOffset = responseStream.WriteUInt32(dataOffset, this.zipDate);
                // Without a base block the later fields move up, matching the smaller length
                // computed above.
                if (responseData01 != null)
                {
                    dataOffset = responseStream.WriteData(dataOffset, responseData01, responseData01Length);
                }
                dataOffset = responseStream.WriteData(dataOffset, this.supportedFeatures, PlcExtendedStateInfoService.SupportedFeaturesLength);
                dataOffset = responseStream.WriteUInt16(dataOffset, this.frequency);
                dataOffset = responseStream.WriteUInt16(dataOffset, this.cpuCapacity);
                dataOffset = responseStream.WriteUInt16(dataOffset, this.cycleTime);
                dataOffset = responseStream.WriteData(dataOffset, this.reserveData, PlcExtendedStateInfoService.ReserveLength);
                returnData = responseStream.GetBuffer();
            }

            return returnData;
        }

        protected override void WriteDebugResponseInfo()
        {
            base.WriteDebugResponseInfo();

            if (protocolDebugObject != null)
            {
                protocolDebugObject.WriteDebugData(this.ToString(), "\t SafePcos1Version: " + PlcExtendedStateInfoService.SafePcos1Version);
                protocolDebugObject.WriteDebugData(this.ToString(), "\t pcVersionString: " + this.pcVersionString);
                protocolDebugObject.WriteDebugData(this.ToString(), "\t firmwareVersionString: " + this.firmwareVersionString);
                protocolDebugObject.WriteDebugData(this.ToString(), "\t projectName: " + this.projectName);
                protocolDebugObject.WriteDebugData(this.ToString(), "\t bootName: " + this.bootName);
                protocolDebugObject.WriteDebugData(this.ToString(), "\t zipName: " + this.zipName);
                protocolDebugObject.WriteDebugData(this.ToString(), "\t projectDate: " + this.projectDate);
                protocolDebugObject.WriteDebugData(this.ToString(), "\t bootDate: " + this.bootDate);
                protocolDebugObject.WriteDebugData(this.ToString(), "\t zipDate: " + this.zipDate);
                if (this.supportedFeatures != null)
                {
                    protocolDebugObject.WriteDebugData(this.ToString(), "\t supportedFeatures: " + BitConverter.ToString(this.supportedFeatures));
                }
                protocolDebugObject.WriteDebugData(this.ToString(), "\t frequency: " + this.frequency);
                protocolDebugObject.WriteDebugData(this.ToString(), "\t cpuCapacity: " + this.cpuCapacity);
                protocolDebugObject.WriteDebugData(this.ToString(), "\t cycleTime: " + this.cycleTime);
                if (this.reserveData != null)
                {
                    protocolDebugObject.WriteDebugData(this.ToString(), "\t reserveData: " + BitConverter.ToString(this.reserveData));
                }
            }
        }
    }
}
