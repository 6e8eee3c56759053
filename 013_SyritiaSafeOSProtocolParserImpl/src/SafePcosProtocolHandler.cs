/*
 * Parses the PCOS frame carried in a 961 request and builds its reply. ProcessRequest clears the
 * per-request fields, ExtractSafePcosHeader checks word length, data length, sync byte and
 * expected block id, then argument1 selects an IBaseSafeOSService that receives the data bytes.
 * AddSafePcosHeader frames the returned bytes, or eight zero bytes after a rejection, with a
 * status byte reporting rejection or pending data, and UpdateBlockId advances the block id
 * afterwards. Block id and SendMoreData persist between requests, and some services are handed
 * this handler itself.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Syritia.SafeOSProtocolParser;
using Syritia.VirtSafeOSManager;

namespace Syritia.SafeOSProtocolParserImpl
{
    internal class SafePcosProtocolHandler
    {
        #region Protocol data

        /// <summary>
        /// Word 0 of the frame, echoed with bit 0x8000 set in the reply.
        /// </summary>
        private ushort serviceCode;
        /// <summary>
        /// Word 2; ExtractSafePcosHeader requires it to be 2 less than the frame length in words,
        /// rounded up.
        /// </summary>
        private ushort parameterBlockLengthInWords;

        /// <summary>
        /// Expected block id of the next request; it starts at 1 and, with sendMoreData, is the
        /// only framing state kept between requests.
        /// </summary>
        private byte pcosBlockId = 1;

        /// <summary>
        /// ProConOS header bytes read from frame offsets 4 to 9, followed by dataLength at 10 and
        /// the data from 12.
        /// </summary>
        private byte syncFlag;
        private byte receiverPortNumber;
        private byte sourcePortNumber;
        private byte argument1;
        private byte argument2;
        private byte requestBlockId;
        private ushort dataLength;
        /// <summary>
        /// Bytes handed to the selected service: an 8-byte zero buffer unless the frame carries a
        /// valid non-zero dataLength.
        /// </summary>
        private byte[] data;

        /// <summary>
        /// Not cleared per request, so once set it keeps the reply status at 8 until the setter
        /// clears it; nothing else in this class changes it.
        /// </summary>
        private bool sendMoreData;

        #endregion Protocol data

        /// <summary>
        /// Keyed by argument1; two pairs of codes share one service instance, 32 with 35 and 37
        /// with 36.
        /// </summary>
        private Dictionary<byte, IBaseSafeOSService> registeredServices;
        private IPlcStatusData plcStatusData;
        private ProtocolDebugObject protocolDebugObject;

        #region Accessors

        internal byte Argument1
        {
            get
            {
                return this.argument1;
            }
        }

        internal ushort DataLength
        {
            get
            {
                return dataLength;
            }
        }

        internal bool SendMoreData
        {
            get
            {
                return sendMoreData;
            }
            set
            {
                sendMoreData = value;
            }
        }

        internal IPlcStatusData PlcStatusData
        {
            get
            {
                return this.plcStatusData;
            }
        }

        internal byte BlockId
        {
            get
            {
                return this.pcosBlockId;
            }
        }

        #endregion Accessors

        #region Constructor(s)

        private SafePcosProtocolHandler()
        {
        }

        /// <summary>
        /// Registers the services; ListOrderService, ReceiveDataService and SendStatusDataService
        /// receive this handler itself, while the state info and send-data services receive the
        /// status data.
        /// </summary>
        public SafePcosProtocolHandler(IPlcStatusData plcStatusData, ProtocolDebugObject protocolDebugObject)
        {
            this.plcStatusData = plcStatusData;
            this.protocolDebugObject = protocolDebugObject;

            this.registeredServices = new Dictionary<byte, IBaseSafeOSService>();
            this.registeredServices.Add(SafePcosConstants.PlcLoginService, new PlcLoginService(protocolDebugObject));
            this.registeredServices.Add(SafePcosConstants.PlcLogoutService, new PlcLogoutService(protocolDebugObject));
            this.registeredServices.Add(SafePcosConstants.PlcStateInfoService, new PlcStateInfoService(plcStatusData, protocolDebugObject));
            this.registeredServices.Add(SafePcosConstants.PlcExtendedStateInfoService, new PlcExtendedStateInfoService(plcStatusData, protocolDebugObject));
            this.registeredServices.Add(SafePcosConstants.SysInitSendService, new SysInitSendService(protocolDebugObject));
            this.registeredServices.Add(SafePcosConstants.SysSendDataService, new SysSendDataService(plcStatusData, protocolDebugObject));
            this.registeredServices.Add(SafePcosConstants.SysEndSendService, new SysEndSendService(protocolDebugObject));
            this.registeredServices.Add(SafePcosConstants.ListOrderService, new ListOrderService(this, protocolDebugObject));
            IBaseSafeOSService receiveDataService = new ReceiveDataService(this, protocolDebugObject);
            this.registeredServices.Add(SafePcosConstants.ReceiveDataService, receiveDataService);
            this.registeredServices.Add(SafePcosConstants.ReceiveMoreDataService, receiveDataService);
            IBaseSafeOSService sendStatusDataService = new SendStatusDataService(this, protocolDebugObject);
            this.registeredServices.Add(SafePcosConstants.SendStatusDataService, sendStatusDataService);
            this.registeredServices.Add(SafePcosConstants.SendMoreListDataService, sendStatusDataService);
        }

        #endregion Constructor(s)

        #region Public interface

        /// <summary>
        /// Returns a framed reply even for a null or invalid frame, carrying status 2 and eight
        /// zero bytes. Returns null only when a registered service returns null, which
        /// SafeOSProtocolHandler turns into a negative result; exceptions from services are not
        /// caught here.
        /// </summary>
        public byte[] ProcessRequest(byte[] request)
        {
            byte[] serviceResponse = null;
            bool validHeader = false;

            // Reply body for every rejected frame; replaced only when a service runs.
            byte[] emptyData = new byte[SafePcosConstants.ProConOSDefaultPayloadSize];

            this.InitProtocolData();

            if (request != null)
            {
                if (protocolDebugObject != null)
                {
                    protocolDebugObject.WriteDebugData(this.ToString(), BitConverter.ToString(request), "REQ");
                }

                // get protocol information
                if (ExtractSafePcosHeader(request))
                {
                    // check if service is supported
                    if (this.registeredServices.Keys.Contains(argument1))
                    {
                        IBaseSafeOSService baseSafeOSService = this.registeredServices[argument1];
                        if (baseSafeOSService != null)
                        {
                            // process service request
                            emptyData = baseSafeOSService.ProcessRequest(data);
                            // A null result makes AddSafePcosHeader return null as well.
                            if (emptyData != null)
                            {
                                validHeader = true;
                            }
                            else
                            {
                                validHeader = false;
                            }
                        }
                        else
                        {
                            validHeader = false;
                        }
                    }
                    else
                    {
                        validHeader = false;
                        if (protocolDebugObject != null)
                        {
                            protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "Invalid service request! ({0})", argument1));
                        }
                    }
                }
                else
                {
                    validHeader = false;
                }
            }
            else
            {
                validHeader = false;
            }

            // add header to service response
            serviceResponse = AddSafePcosHeader(emptyData, validHeader);

            // increase block id
            UpdateBlockId();

            // The block id has already advanced, so the next request must carry the next id even
            // when this one was rejected; only an exception from a service leaves it unchanged.
            return serviceResponse;
        }

        #endregion Public interface

        #region Internal management methods

        /// <summary>
        /// Resets per-request fields; requestBlockId, pcosBlockId and sendMoreData keep their
        /// values.
        /// </summary>
        private void InitProtocolData()
        {
            this.serviceCode = 0;
            this.parameterBlockLengthInWords = 0;

            this.syncFlag = 0;
            this.sourcePortNumber = 0;
            this.receiverPortNumber = 0;
            this.argument1 = 0;
            this.argument2 = 0;
            this.dataLength = 0;
            this.data = new byte[SafePcosConstants.ProConOSDefaultPayloadSize];
        }

        /// <summary>
        /// Reads service code and word length, then checks in order: frame of at least 12 bytes
        /// with a matching word length, dataLength within the frame, sync byte 204, and request
        /// block id equal to BlockId. Failure only returns false, with no result code, and the
        /// request fields are logged either way.
        /// </summary>
        private bool ExtractSafePcosHeader(byte[] request)
        {
            bool validHeader = false;
            if (request != null)
            {
                // decode protocol data
                using (ProtocolStream stream = new ProtocolStream(request))
                {
                    serviceCode = stream.ReadUInt16(0);
                    this.parameterBlockLengthInWords = stream.ReadUInt16(2);

                    int prefix = 4; // 4 bytes before "proper" ProConOS header

                    // Division binds tighter than addition, so the test is words + 2 == (length +
                    // 1) / 2. Example: a 20-byte frame gives 21 / 2 = 10, so the word field must
                    // be 8; a 21-byte frame needs 9.
                    if (request.Length >= SafePcosConstants.ProConOSProtocolHeaderSize + prefix &&
                        this.parameterBlockLengthInWords + prefix / SafePcosConstants.ParameterBlockWordLength == (request.Length + 1) / SafePcosConstants.ParameterBlockWordLength)
                    {
                        syncFlag = stream.ReadByte(0 + prefix);
                        receiverPortNumber = stream.ReadByte(1 + prefix);
                        sourcePortNumber = stream.ReadByte(2 + prefix);
                        argument1 = stream.ReadByte(3 + prefix);
                        argument2 = stream.ReadByte(4 + prefix);
                        requestBlockId = stream.ReadByte(5 + prefix);
                        // Read with the extra false argument, unlike the words at offsets 0 and 2;
                        // the reply writes its own length the same way.
                        dataLength = stream.ReadUInt16(6 + prefix, false);
                        // Example: a 20-byte frame allows at most 8 data bytes after offset 12.
                        bool validDataLength = this.dataLength <= request.Length - (8 + prefix);
                        // With dataLength 0 or too large, data keeps the 8-byte zero buffer from
                        // InitProtocolData; the too-large case is rejected just below.
                        if (this.dataLength > 0 && validDataLength)
                        {
                            data = stream.ReadBytes(8 + prefix, dataLength);
                        }

                        // check sync flag
                        if (validDataLength && syncFlag == SafePcosConstants.SyncFlag)
                        {
                            // The request block id must equal the current one exactly; a repeated
                            // or skipped id is rejected.
                            if (this.requestBlockId == this.BlockId)
                            {
                                validHeader = true;
                            }
                            else
                            {
                                validHeader = false;
                                if (protocolDebugObject != null)
                                {
                                    protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "*** Wrong block id: req: {0} / cur: {1}", this.requestBlockId, this.BlockId));
                                }
                            }
                        }
                        else
                        {
                            validHeader = false;
                            if (protocolDebugObject != null)
                            {
                                protocolDebugObject.WriteDebugData(this.ToString(), "ERROR: Invalid ProConOS header part");
                            }
                        }
                    }
                    else
                    {
                        validHeader = false;
                        if (protocolDebugObject != null)
                        {
                            protocolDebugObject.WriteDebugData(this.ToString(), "ERROR: Invalid parameter block length");
                        }
                    }
                }

                // Logged for every non-null frame, valid or not.
                WriteDebugRequestInfo();
            }
            else
            {
                validHeader = false;
            }

            return validHeader;
        }

        /// <summary>
        /// Layout: reply code, word count and a zero word at offsets 0, 2 and 4, then the ProConOS
        /// header from 6 and the body from 14. The request header started at 4, so the reply has
        /// two more leading bytes. Returns null only for a null body.
        /// </summary>
        private byte[] AddSafePcosHeader(byte[] serviceResponse, bool validProtocol)
        {
            byte[] response = null;
            if (serviceResponse != null)
            {
                // Example: an 8-byte body gives 8 + 8 + 6 = 22 bytes.
                response = new byte[serviceResponse.Length + SafePcosConstants.ProConOSProtocolHeaderSize + SafePcosConstants.SafePcosResponseProtocolHeaderSize];

                // set parameters
                ushort serviceResponseCode = (ushort)(serviceCode | SafePcosConstants.ServiceCodeAnswerBitMask);
                // Example: an 8-byte body gives 2 + 8 = 10 and (10 + 1) / 2 + 2 = 7 words.
                ushort protocolParamaterLength = (ushort)(SafePcosConstants.ParameterBlockWordLength + serviceResponse.Length);

                // calculate parameter block length
                ushort requestParameterBlockLengthInWords = (ushort)((protocolParamaterLength + 1) / SafePcosConstants.ParameterBlockWordLength + 2);

                using (ProtocolStream stream = new ProtocolStream(response))
                {
                    long pos = 0;
                    pos = stream.WriteUInt16(pos, serviceResponseCode);
                    pos = stream.WriteUInt16(pos, requestParameterBlockLengthInWords);
                    pos = stream.WriteUInt16(pos, (ushort)0);
                    // Sets the position to 6 explicitly, which is where the three words already
                    // ended.
                    pos = SafePcosConstants.SafePcosResponseProtocolHeaderSize;

                    pos = stream.WriteByte(pos, syncFlag);
                    // Receiver and source ports are echoed in the order they arrived, not swapped.
                    pos = stream.WriteByte(pos, receiverPortNumber);
                    pos = stream.WriteByte(pos, sourcePortNumber);
                    // Status byte: 2 for a rejected frame, otherwise 8 when SendMoreData is set
                    // and 0 when not; it is read after the service has run, so a change made
                    // during this request already shows in this reply.
                    if (validProtocol)
                    {
                        if (this.SendMoreData)
                        {
                            pos = stream.WriteByte(pos, SafePcosConstants.SendMoreFlag);
                        }
                        else
                        {
                            pos = stream.WriteByte(pos, 0x00);
                        }
                    }
                    else
                    {
                        pos = stream.WriteByte(pos, SafePcosConstants.UnknownRequestFlag);
                    }
                    // Byte 10, which holds argument2 in the request layout, is always 0 in the
                    // reply.
                    pos = stream.WriteByte(pos, 0x00);
                    // Still the id expected for this request, since UpdateBlockId runs only
                    // afterwards.
                    pos = stream.WriteByte(pos, this.BlockId);
                    ushort protoclLength = (ushort)serviceResponse.Length;
                    // Length of the body actually returned, which can differ from the request's
                    // dataLength.
                    pos = stream.WriteUInt16(pos, protoclLength, false);
                    // Explicit jump to 14, where the eight-byte ProConOS header ends.
                    pos = SafePcosConstants.SafePcosResponseProtocolHeaderSize + SafePcosConstants.ProConOSProtocolHeaderSize;
                    pos = stream.WriteData(pos, serviceResponse, serviceResponse.Length);
                }

                WriteDebugResponseInfo(response);
            }

            return response;
        }

        /// <summary>
        /// Advances the expected block id and wraps from 255 back to 1, so the sequence runs 1 to
        /// 255 and 0 is never expected.
        /// </summary>
        internal void UpdateBlockId()
        {
            if (this.pcosBlockId == byte.MaxValue)
            {
                this.pcosBlockId = 0;
                if (protocolDebugObject != null)
                {
                    protocolDebugObject.WriteDebugData(this.ToString(), "INFO: Block id reset");
                }
            }
            this.pcosBlockId++;
        }

        #region Debug info output methods

        private void WriteDebugRequestInfo()
        {
            if (protocolDebugObject != null)
            {
                protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t serviceCode: 0x{0:X04}", serviceCode));
                protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t ParameterBlockLengthInWords: 0x{0:X04}", this.parameterBlockLengthInWords));
                protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t syncFlag: 0x{0:X02}", this.syncFlag));
                protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t receiverPortNumber: 0x{0:X02}", this.receiverPortNumber));
                protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t sourcePortNumber: 0x{0:X02}", this.sourcePortNumber));
                protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t argument1: 0x{0:X02}", this.argument1));
                protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t argument2: 0x{0:X02}", this.argument2));
                protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t dataLength: 0x{0:X02}", dataLength));
                if (this.data != null)
                {
                    protocolDebugObject.WriteDebugData(this.ToString(), "\t data: " + BitConverter.ToString(this.data));
                }
            }
        }

        /// <summary>
        /// Prints the reply fields and flags a block id mismatch; the id shown is the value before
        /// UpdateBlockId advances it.
        /// </summary>
        private void WriteDebugResponseInfo(byte[] response)
        {
            if (protocolDebugObject != null)
            {
                protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t responseServiceCode: 0x{0:X04}", serviceCode | SafePcosConstants.ServiceCodeAnswerBitMask));
                protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t syncFlag: {0:X02}", this.syncFlag));
                protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t receiverPortNumber: {0:X02}", this.receiverPortNumber));
                protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t sourcePortNumber: {0:X02}", this.sourcePortNumber));
                protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t blockId: {0:X02}", this.BlockId));
                if (this.requestBlockId != this.BlockId)
                {
                    protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t *** Wrong block id: request: {0:X02} / current: {1:X02}", this.requestBlockId, this.BlockId));
                }
                if (response != null)
                {
                    protocolDebugObject.WriteDebugData(this.ToString(), "\t response: " + BitConverter.ToString(response));
                }
            }
        }

        #endregion Debug info output methods

        #endregion Internal management methods
    }
}
