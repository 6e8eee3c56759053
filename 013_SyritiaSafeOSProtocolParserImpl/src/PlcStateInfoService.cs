/*
 * Builds an eight-byte PLC state reply from a status data source. Each GetResponse call copies the
 * current state ID and project availability into fields, which WriteDebugResponseInfo then prints.
 * When no status source was given, the fields keep whatever InitProtocolData or an earlier call
 * left in them, which is zero after initialisation.
 */
using System;
using System.Globalization;
using Syritia.VirtSafeOSManager;

namespace Syritia.SafeOSProtocolParserImpl
{
    internal class PlcStateInfoService : BaseSafeOSService
    {
        /// <summary>
        /// These byte values are placed at index 3 of the reply to flag whether a project is
        /// available.
        /// </summary>
        private const byte ProjectNotAvailable = 0x00;
        private const byte ProjectAvailable = 0x01;

        /// <summary>Holds a reference to the PLC status data class of type <see cref="IPlcStatusData"/>.</summary>
        private IPlcStatusData plcStatusData;

        /// <summary>Holds the PLC state ID.</summary>
        private byte plcState;

        /// <summary>Holds the status of the project info.</summary>
        private byte projectInfoStatus;

        #region Class constructor & destructor #############################################################################################
        private PlcStateInfoService() { }

        public PlcStateInfoService(IPlcStatusData plcStatusData, ProtocolDebugObject protocolDebugObject)
        {
            this.plcStatusData = plcStatusData;
            this.protocolDebugObject = protocolDebugObject;
        }
        #endregion ############################################################################################# Class constructor & destructor

        protected override void InitProtocolData()
        {
            base.InitProtocolData();

            this.plcState = 0x00;
            this.projectInfoStatus = 0x00;
        }

        protected override byte[] GetResponse()
        {
            // Without a status source the reply reuses the previous field values instead of
            // failing.
            if (plcStatusData != null)
            {
                this.plcState = plcStatusData.PlcStateId;
                if (plcStatusData.ProjectAvailable)
                {
                    this.projectInfoStatus = PlcStateInfoService.ProjectAvailable;
                }
                else
                {
                    this.projectInfoStatus = PlcStateInfoService.ProjectNotAvailable;
                }
            }

            byte[] returnData;

            // Byte 0 holds the state ID and byte 3 the project flag; bytes 1, 2 and 4 to 7 are
            // always zero. For example, state 0x02 with a project gives 02 00 00 01 00 00 00 00.
            byte[] responseData = { this.plcState, 0x00, 0x00, this.projectInfoStatus, 0x00, 0x00, 0x00, 0x00 };
            returnData = responseData;

            return returnData;
        }

        protected override void WriteDebugResponseInfo()
        {
            base.WriteDebugResponseInfo();

            if (this.protocolDebugObject != null)
            {
                // Both values are printed as two-digit uppercase hex, which matches their one-byte
                // width.
                this.protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t plcState: 0x{0:X02}", this.plcState));
                this.protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t projectInfoStatus: 0x{0:X02}", this.projectInfoStatus));
            }
        }
    }
}
