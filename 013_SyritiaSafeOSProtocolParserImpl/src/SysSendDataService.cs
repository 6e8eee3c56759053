/*
 * Builds a 124-byte reply describing the loaded PLC project: a version number and header, then the
 * project CRC, project name, project timestamp and user name. Each GetResponse call refreshes the
 * project fields from the status source. A placeholder text replaces missing names, and CRC and
 * timestamp are zero when there is no source at all. The refreshed values stay in fields, so a
 * later WriteDebugResponseInfo call prints what was last sent.
 */
using System;
using System.Globalization;
using Syritia.VirtSafeOSManager;

namespace Syritia.SafeOSProtocolParserImpl
{
    internal class SysSendDataService : BaseSafeOSService
    {
        /// <summary>Holds the fixed length in byte for project name.</summary>
        private const int ProjectNameLength = 32;

        /// <summary>Holds the fixed length in byte for user name.</summary>
        private const int UserNameLength = 32;

        /// <summary>Holds the ConOs version number like in the ProConOSVersion.dat file.</summary>
        private const string ProConOSVersionNumber = "0100";

        /// <summary>Holds the ConOs version header like in the ProConOSVersion.dat file.</summary>
        private const string ProConOSVersionHeader = "HEAD";

        /// <summary>Holds a reference to the PLC status data class of type <see cref="IPlcStatusData"/>.</summary>
        private IPlcStatusData plcStatusData;

        /// <summary>Holds the currently loaded PLC project name.</summary>
        private string projectName = null;

        /// <summary>Holds the currently loaded PLC user name.</summary>
        private string userName = null;

        /// <summary>Holds the currently loaded PLC project crc.</summary>
        private uint projectCrc = 0;

        /// <summary>Holds the currently loaded PLC project timestamp.</summary>
        private uint projectTimestamp = 0;

        #region Class constructor & destructor #############################################################################################
        private SysSendDataService() { }

        public SysSendDataService(IPlcStatusData plcStatusData, ProtocolDebugObject protocolDebugObject)
        {
            this.plcStatusData = plcStatusData;
            this.protocolDebugObject = protocolDebugObject;
        }
        #endregion ############################################################################################# Class constructor & destructor

        protected override void InitProtocolData()
        {
            base.InitProtocolData();

            // The placeholder is used until a status source supplies names; GetResponse overwrites
            // all four fields on every call, in either branch.
            this.projectName = "- n/a -";
            this.userName = "- n/a -";
            this.projectCrc = 0;
            this.projectTimestamp = 0;
        }

        protected override byte[] GetResponse()
        {
            // The writes below cover 4 + 4 + 4 + 32 + 4 + 32 = 80 bytes of this 124-byte array,
            // which starts all zero as a new array.
            byte[] returnData = new byte[124];

            using (ProtocolStream responseStream = new ProtocolStream(returnData))
            {
                long dataOffset = 0;
                // The version number and header are constants of four characters each, written at
                // their own length, so together they fill offsets 0 to 7.
                dataOffset = responseStream.WriteString(dataOffset, SysSendDataService.ProConOSVersionNumber, SysSendDataService.ProConOSVersionNumber.Length);
                dataOffset = responseStream.WriteString(dataOffset, SysSendDataService.ProConOSVersionHeader, SysSendDataService.ProConOSVersionHeader.Length);
                // The project data is read from the status source when the reply is built, so the
                // reply reflects the project loaded at that moment rather than at construction.
                if (plcStatusData != null)
                {
                    this.projectName = plcStatusData.ProjectName;
                    this.userName = plcStatusData.ProjectUserName;
                    this.projectCrc = plcStatusData.ProjectCrc;
                    this.projectTimestamp = plcStatusData.ProjectTimestamp;

                    // A null or empty name is replaced by the placeholder, so the fixed-width name
                    // fields never go out blank. The CRC and timestamp are taken as they are, zero
                    // included.
                    if (String.IsNullOrEmpty(projectName))
                    {
                        this.projectName = "- n/a -";
                    }
                    if (String.IsNullOrEmpty(userName))
                    {
                        this.userName = "- n/a -";
                    }
                }
                else
                {
                    // Without a source every field falls back to the placeholder or zero, the same
                    // values InitProtocolData sets.
                    this.projectName = "- n/a -";
                    this.userName = "- n/a -";
                    this.projectCrc = 0;
                    this.projectTimestamp = 0;
                }
                // Both 32-bit writes in this reply pass false, unlike the integer writes in the
                // other reply builders. Keep that argument when moving or adding fields here.
                dataOffset = responseStream.WriteUInt32(dataOffset, this.projectCrc, false);
                // The CRC takes offsets 8 to 11, so the project name starts at 12 and spans 32
                // bytes up to 44. The timestamp follows at 44 and the user name fills 48 to 80.
                dataOffset = responseStream.WriteString(dataOffset, this.projectName, SysSendDataService.ProjectNameLength);
                dataOffset = responseStream.WriteUInt32(dataOffset, this.projectTimestamp, false);
                dataOffset = responseStream.WriteString(dataOffset, this.userName, SysSendDataService.UserNameLength);
                // The method returns the stream's buffer after the six writes.
                returnData = responseStream.GetBuffer();
            }

            return returnData;
        }

        protected override void WriteDebugResponseInfo()
        {
            base.WriteDebugResponseInfo();

            if (this.protocolDebugObject != null)
            {
                // These lines print the cached fields, not fresh status values. They match the
                // last reply only if GetResponse ran before; otherwise they show what the fields
                // held before, such as the InitProtocolData placeholders.
                this.protocolDebugObject.WriteDebugData(this.ToString(),
                    String.Format(CultureInfo.CurrentCulture, "\t ProConOSVersionNumber: {0}", SysSendDataService.ProConOSVersionNumber));
                this.protocolDebugObject.WriteDebugData(this.ToString(),
                    String.Format(CultureInfo.CurrentCulture, "\t ProConOSVersionHeader: {0}", SysSendDataService.ProConOSVersionHeader));
                this.protocolDebugObject.WriteDebugData(this.ToString(),
                    String.Format(CultureInfo.CurrentCulture, "\t projectName: {0}", this.projectName));
                this.protocolDebugObject.WriteDebugData(this.ToString(),
                    String.Format(CultureInfo.CurrentCulture, "\t userName: {0}", this.userName));
                // CRC and timestamp are printed as eight-digit hex, the width of a 32-bit value.
                this.protocolDebugObject.WriteDebugData(this.ToString(),
                    String.Format(CultureInfo.CurrentCulture, "\t projectCrc: {0:X08}", this.projectCrc));
                this.protocolDebugObject.WriteDebugData(this.ToString(),
                    String.Format(CultureInfo.CurrentCulture, "\t projectTimestamp: {0:X08}", this.projectTimestamp));
            }
        }
    }
}
