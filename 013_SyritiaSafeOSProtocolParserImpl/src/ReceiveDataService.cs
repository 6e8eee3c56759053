using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using Syritia.VirtSafeOSManager;

namespace Syritia.SafeOSProtocolParserImpl
{
    /// <summary>
    /// Collects one online variable list that may arrive split over several packets and registers
    /// it once all announced bytes are in. The first packet must come with argument 0x20,
    /// follow-ups with 0x23; state lives in fields between calls, so one instance assembles one
    /// list at a time.
    /// </summary>
    internal class ReceiveDataService : BaseSafeOSService, IDisposable
    {
        /// <summary>Holds a reference to the owner object of type <see cref="SafePcosProtocolHandler"/>.</summary>
        private SafePcosProtocolHandler safePcosProtocolHandler;

        /// <summary>Holds a reference to a <see cref="MemoryStream"/> object for complete received PLC online variables data.</summary>
        private ProtocolStream completeReceivedVariablesDataStream;

        /// <summary>Holds the current offset for temporary stored data <see cref="completeReceivedVariablesDataStream"/>.</summary>
        private long currentDataOffset;

        /// <summary>Holds the complete PLC online variables data length, which is the sum of all received network packets of any complete variables data stream.</summary>
        private ushort completeDataLength;

        /// <summary>Holds the received PLC online variables data length of any complete variables data stream.</summary>
        private ushort receivedDataLength;

        /// <summary>Holds the complete amount of PLC online variables of any complete variables data stream.</summary>
        private ushort completeVariableAmount;

        /// <summary>Holds the PLC online variables list type.</summary>
        private byte listType;

        /// <summary>Holds the PLC online variables list ID.</summary>
        private byte listId;

        #region Class constructor & destructor #############################################################################################
        private ReceiveDataService() { }
        #endregion ############################################################################################# Class constructor & destructor

        /// <summary>
        /// The 256 byte buffer is the initial storage for the assembled list; how larger lists are
        /// held depends on ProtocolStream.AppendData.
        /// </summary>
        public ReceiveDataService(SafePcosProtocolHandler safePcosProtocolHandler, ProtocolDebugObject protocolDebugObject)
        {
            this.safePcosProtocolHandler = safePcosProtocolHandler;
            this.protocolDebugObject = protocolDebugObject;

            byte[] tempBuffer = new byte[256];
            this.completeReceivedVariablesDataStream = new ProtocolStream(tempBuffer);
        }

        protected override void InitProtocolData()
        {
            base.InitProtocolData();
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override bool ParseProtocol(byte[] request)
        {
            bool result = false;
            // A null request or a missing handler leaves the result false, so no acknowledgement
            // state changes.
            if ((request != null) && safePcosProtocolHandler != null)
            {
                // The packet must match the length the handler announced; otherwise nothing is
                // parsed or appended.
                if (safePcosProtocolHandler.DataLength == request.Length)
                {
                    // Argument 0x20 starts a new list: a 6 byte header (type, id, total length,
                    // variable count) followed by the first chunk of variable data.
                    if (safePcosProtocolHandler.Argument1 == 0x20)
                    {
                        using (ProtocolStream pcosRequestStream = new ProtocolStream(request))
                        {
                            // parse protocol data stream
                            long dataOffset = 0;
                            listType = pcosRequestStream.ReadByte(dataOffset);
                            dataOffset += 1;
                            listId = pcosRequestStream.ReadByte(dataOffset);
                            dataOffset += 1;
                            // The total length counts only variable data, not this 6 byte header,
                            // since it is compared against the sum of appended payload bytes.
                            completeDataLength = pcosRequestStream.ReadUInt16(dataOffset, false);
                            dataOffset += 2;
                            completeVariableAmount = pcosRequestStream.ReadUInt16(dataOffset, false);
                            dataOffset += 2;
                            // get the rest of received data to store in temp variable, if there is some
                            int restDataLength = (int)(request.Length - dataOffset);
                            byte[] restData = pcosRequestStream.ReadBytes(dataOffset, restDataLength);
                            // indicates that the new telegram begins, so reset the temporary data stream
                            completeReceivedVariablesDataStream.Clear();
                            currentDataOffset = 0;
                            // are the any rest data
                            if (restData != null)
                            {
                                currentDataOffset = completeReceivedVariablesDataStream.AppendData(currentDataOffset, restData, restData.Length);
                                // Assigned rather than added, because this packet restarts the
                                // count.
                                receivedDataLength = (ushort)restData.Length;
                            }
                        }

                        result = true;
                    }
                    else if (safePcosProtocolHandler.Argument1 == 0x23)
                    {
                        currentDataOffset = completeReceivedVariablesDataStream.AppendData(currentDataOffset, request, request.Length);
                        // The ushort cast wraps above 65535, so the total can only match for lists
                        // up to that size.
                        receivedDataLength += (ushort)request.Length;
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }

                    // Registration happens only on an exact match; a count that overshoots the
                    // announced length never registers and waits for the next 0x20 start.
                    if (result && (receivedDataLength == completeDataLength))
                    {
                        // register new received PLC online variables
                        List<IPlcOnlineVariable> newPlcOnlineVariablesList = new List<IPlcOnlineVariable>();
                        // Each variable record is 14 bytes. Example: 42 bytes give records at
                        // offsets 0, 14 and 28.
                        for (uint j = 0; j < completeDataLength; j += 14)
                        {
                            // A failing record is skipped so the rest of the list still registers.
                            try
                            {
                                PcosVariable tempVariable = new PcosVariable();
                                byte[] pcosVariableData = completeReceivedVariablesDataStream.ReadBytes(j, 14);
                                if (pcosVariableData != null)
                                {
                                    if (tempVariable.ParseVariableData(pcosVariableData))
                                    {
                                        // Variables whose group type is None are left out of the
                                        // registered list.
                                        if (tempVariable.VariableGroupType != OnlineVariableGroupType.None)
                                        {
                                            newPlcOnlineVariablesList.Add(tempVariable);
                                        }
                                    }
                                    else
                                    {
                                        tempVariable = new PcosVariable();
                                        if (tempVariable.VariableGroupType != OnlineVariableGroupType.None)
                                        {
                                            newPlcOnlineVariablesList.Add(tempVariable);
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                // expected execution - sorry, this data is wrong...
                            }
                        }

                        // Replaces the controller's online variable list with only the records
                        // parsed from this transfer.
                        this.RegisterPlcOnlineVariables(newPlcOnlineVariablesList);
                    }
                }
                else
                {
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Every packet, first or follow-up, is answered with the same two zero bytes.
        /// </summary>
        protected override byte[] GetResponse()
        {
            byte[] returnData = null;

            byte[] responseData = { 0x00, 0x00 };
            returnData = responseData;

            return returnData;
        }

        protected override void WriteDebugResponseInfo()
        {
            base.WriteDebugResponseInfo();

            if (this.protocolDebugObject != null)
            {
                // Only the header fields are logged; variable contents are not.
                this.protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t listType: {0:X02}", this.listType));
                this.protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t listId: {0:X02}", this.listId));
                this.protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t completeVariableAmount: {0:X04}", this.completeVariableAmount));
            }
        }

        /// <summary>Registers the available PLC variables.</summary>
        /// <param name="newPlcOnlineVariablesList">Holds the new <see cref="IList{T}"/> of type <see cref="IPlcOnlineVariable"/> with the available PLC variables data information to register.</param>
        /// <returns>
        /// <c>true</c> if the PLC variables data are available;
        /// otherwise <c>false</c>.
        /// </returns>
        private bool RegisterPlcOnlineVariables(IList<IPlcOnlineVariable> newPlcOnlineVariablesList)
        {
            bool result = false;

            if (newPlcOnlineVariablesList != null)
            {
                if (safePcosProtocolHandler != null)
                {
                    IPlcStatusData plcStatusData = safePcosProtocolHandler.PlcStatusData;
                    if (plcStatusData != null)
                    {
                        plcStatusData.SetOnlineVariablesList(newPlcOnlineVariablesList);

                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    result = false;
                }
            }

            return result;
        }

        #region IDisposable Members #########################################################################################################
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only managed state is released, so there is nothing to do when called with disposing
        /// false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (completeReceivedVariablesDataStream != null)
                {
                    completeReceivedVariablesDataStream.Dispose();
                }
            }
        }
        #endregion ############################################################################################# IDisposable Members
    }
}
