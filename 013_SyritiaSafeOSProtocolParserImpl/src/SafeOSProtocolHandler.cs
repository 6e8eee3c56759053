/*
 * Validates framed requests and wraps each answer in a checksummed response header. ProcessRequest
 * clears the per-request fields, and ExtractSafeOSHeader decodes and checks the fixed 16-byte
 * header and takes the service code from the first two payload bytes. Code 961 then goes to the
 * SafePcosProtocolHandler, and other known codes go to their IBaseSafeOSService. Any rejection,
 * null result or exception becomes an eight-byte negative result, and AddSafeOSHeader frames
 * whichever result came out. CurrentUserIdentification and CurrentMessageCounter are the only
 * values kept between requests, and the counter advances after every call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

using Syritia.SafeOSProtocolParser;
using Syritia.UtlCLibServiceProvider;
using Syritia.VirtSafeOSManager;

namespace Syritia.SafeOSProtocolParserImpl
{
    public class SafeOSProtocolHandler
    {
        #region Protocol data

        /// <summary>
        /// Header id read from offset 0; ExtractSafeOSHeader accepts only 929.
        /// </summary>
        private ushort safeOSId;
        /// <summary>
        /// Length in words from offset 2; on the request side it is only logged, and
        /// AddSafeOSHeader overwrites it with the response value.
        /// </summary>
        private ushort parameterBlockLengthInWords;
        /// <summary>
        /// Length in bytes from offset 4; subtracting 10 gives the number of payload bytes to read
        /// from offset 16, and AddSafeOSHeader rewrites it for the response.
        /// </summary>
        private ushort parameterBlockLengthInBytes;
        /// <summary>
        /// CRC32 from offsets 6 to 9, compared with the checksum computed over identification,
        /// counter, control word and payload.
        /// </summary>
        private uint safetyHeaderCrc32;
        /// <summary>
        /// User identification from offset 10 and message counter from offset 12; both are echoed
        /// unchanged into the response checksum.
        /// </summary>
        private ushort requestUserIdentification;
        private ushort requestMessageCounter;
        /// <summary>
        /// Control word from offset 14, covered by both the request and the response checksum.
        /// </summary>
        private ushort controlWord;
        /// <summary>
        /// Bytes from offset 16 onward, or null when the declared length leaves nothing to read or
        /// runs past the end of the request.
        /// </summary>
        private byte[] payload;

        /// <summary>
        /// Taken from the first two payload bytes, or 0 when the payload is shorter; it selects the
        /// service and is reported with bit 0x8000 set in a negative result.
        /// </summary>
        private ushort serviceCode;
        /// <summary>
        /// Set only by a failed check in ExtractSafeOSHeader; when a service fails after a valid
        /// header, the negative result carries 0 here and in additionalErrorInfo.
        /// </summary>
        private ushort resultCode;
        private ushort additionalErrorInfo;

        #endregion Protocol data

        /// <summary>
        /// Keyed by service code; 961 is not in it because ProcessRequest routes that code to
        /// safePcosProtocolHandler before looking here.
        /// </summary>
        private Dictionary<ushort, IBaseSafeOSService> registeredServices;
        private IPlcStatusData plcStatusData;

        /// <summary>
        /// Built once in the constructor, so its block id and other state persist across requests.
        /// </summary>
        private SafePcosProtocolHandler safePcosProtocolHandler;
        /// <summary>
        /// Null unless application property 103000 reads 1; every debug write checks for null
        /// first.
        /// </summary>
        private ProtocolDebugObject protocolDebugObject;

        #region Accessors for internal management data

        public IPlcStatusData PlcStatusData
        {
            get
            {
                return plcStatusData;
            }
        }

        /// <summary>
        /// Identification that every request except service 960 must carry; it starts at 0, so
        /// until something sets it, only requests carrying identification 0 pass.
        /// </summary>
        internal ushort CurrentUserIdentification { get; set; }
        /// <summary>
        /// Counter that every request except service 960 must match; ProcessRequest increments it
        /// after every request, accepted or not. Example: with 5 expected, a rejected request
        /// carrying 7 still moves the expected value to 6.
        /// </summary>
        internal ushort CurrentMessageCounter { get; set; }

        #endregion Accessors for internal management data

        #region Constructor(s)

        private SafeOSProtocolHandler()
        {
        }

        /// <summary>
        /// Reads the debug switch, creates the PCOS handler and the two directly handled services,
        /// and starts identification and counter at 0; the same status data object goes to the PCOS
        /// handler and to ReadValueService.
        /// </summary>
        public SafeOSProtocolHandler(IPlcStatusData plcStatusData)
        {
            this.plcStatusData = plcStatusData;

            bool printProtocolDebugEnabled = false;
            int printProtocolDebug = 0;
            // Any value other than 1 leaves debugging off.
            UtlCLibService.Instance.GetApplicationPropertyLong(103000u, ref printProtocolDebug);
            if (printProtocolDebug == 1)
            {
                printProtocolDebugEnabled = true;
            }

            if (printProtocolDebugEnabled)
            {
                protocolDebugObject = new ProtocolDebugObject();
            }

            safePcosProtocolHandler = new SafePcosProtocolHandler(this.plcStatusData, protocolDebugObject);

            this.registeredServices = new Dictionary<ushort, IBaseSafeOSService>();
            // CommRightsService receives this handler itself, while ReadValueService only gets the
            // status data.
            this.registeredServices.Add(960, new CommRightsService(this, protocolDebugObject));
            this.registeredServices.Add(964, new ReadValueService(this.plcStatusData, protocolDebugObject));

            this.CurrentMessageCounter = 0;
            this.CurrentUserIdentification = 0;
        }

        #endregion Constructor(s)

        #region Public interface

        /// <summary>
        /// Clears every per-request field, so result codes and header values from a previous
        /// request cannot appear in this one's checks or negative result.
        /// </summary>
        private void InitProtocolData()
        {
            this.safeOSId = 0;
            this.parameterBlockLengthInWords = 0;
            this.parameterBlockLengthInBytes = 0;
            this.safetyHeaderCrc32 = 0;
            this.requestUserIdentification = 0;
            this.requestMessageCounter = 0;
            this.controlWord = 0;
            this.payload = new byte[1008];

            this.serviceCode = 0;
            this.resultCode = 0;
            this.additionalErrorInfo = 0;
        }

        /// <summary>
        /// Handles one request end to end and always returns a framed response, either the service
        /// result or a negative result wrapped by AddSafeOSHeader. Requests that are null or
        /// shorter than 16 bytes skip header decoding, so their negative result carries service
        /// code 0 (0x8000 once marked) and result code 0.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public byte[] ProcessRequest(byte[] request)
        {
            byte[] response = null;
            byte[] serviceResponse = null;
            bool validHeader = false;

            // Must run first: ExtractSafeOSHeader only sets resultCode on failure, so stale values
            // would otherwise reach this response.
            InitProtocolData();

            if (request != null)
            {
                if (protocolDebugObject != null)
                {
                    protocolDebugObject.WriteDebugData(this.ToString(), BitConverter.ToString(request), "REQ");
                }

                // Sixteen bytes cover every fixed field ExtractSafeOSHeader reads, up to the
                // control word at offsets 14 and 15.
                if (request.Length >= 16)
                {
                    // get protocol information
                    if (ExtractSafeOSHeader(request))
                    {
                        // check if PCOS requested 
                        if (serviceCode == 961)
                        {
                            try
                            {
                                // The payload still begins with the service code, so the PCOS
                                // handler sees 961 as its first word; a null return counts as
                                // failure.
                                serviceResponse = safePcosProtocolHandler.ProcessRequest(payload);
                                if (serviceResponse != null)
                                {
                                    validHeader = true;
                                }
                                else
                                {
                                    validHeader = false;
                                }
                            }
                            catch (Exception)
                            {
                                validHeader = false;
                            }
                        }
                        else if (registeredServices.Keys.Contains(serviceCode))
                        {
                            // process service request
                            IBaseSafeOSService baseSafeOSService = registeredServices[serviceCode];
                            // A null table entry or a null result is treated like an unknown
                            // service, and exceptions from the service fall into the same negative
                            // path.
                            if (baseSafeOSService != null)
                            {
                                try
                                {
                                    serviceResponse = baseSafeOSService.ProcessRequest(payload);
                                    if (serviceResponse != null)
                                    {
                                        validHeader = true;
                                    }
                                    else
                                    {
                                        validHeader = false;
                                    }
                                }
                                catch (Exception)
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
            }
            else
            {
                validHeader = false;
            }

            // if service fails, create negative result
            if (validHeader == false)
            {
                // Built from serviceCode, resultCode and additionalErrorInfo as they stand after
                // the header checks.
                serviceResponse = CreateNegativeSafeOSServiceResult();
            }

            // add header to service response
            response = AddSafeOSHeader(serviceResponse);

            if (protocolDebugObject != null)
            {
                WriteDebugResponseInfo();
                // Always true here, because serviceResponse is non-null on both the success and
                // the negative path.
                if (response != null)
                {
                    protocolDebugObject.WriteDebugData(this.ToString(), BitConverter.ToString(response), "RESP");
                }
                protocolDebugObject.WriteDebugData(this.ToString(), "");
            }

            // Advances even for rejected or malformed requests, including ones that never reached
            // the header checks.
            CurrentMessageCounter++;

            return response;
        }

        #endregion Public interface

        #region Internal management methods

        /// <summary>
        /// Decodes the header fields, then checks in order: header id 929 together with a length
        /// that fits, the CRC32, and finally identification and counter. The first failing check
        /// sets resultCode and additionalErrorInfo and returns false.
        /// </summary>
        private bool ExtractSafeOSHeader(byte[] request)
        {
            bool validHeader = false;
            bool validLength = false;

            // decode protocol data
            using (ProtocolStream stream = new ProtocolStream(request))
            {
                safeOSId = stream.ReadUInt16(0);
                parameterBlockLengthInWords = stream.ReadUInt16(2);
                parameterBlockLengthInBytes = stream.ReadUInt16(4);
                safetyHeaderCrc32 = stream.ReadUInt32(6);
                requestUserIdentification = stream.ReadUInt16(10);
                requestMessageCounter = stream.ReadUInt16(12);

                // The payload starts 16 bytes in, which is this offset plus six; the control word
                // sits at this offset plus four.
                ushort protocolParameterOffset = 10;

                // calculate number of bytes to read (service code + control word + actual payload [optional])
                int bytesToRead = parameterBlockLengthInBytes - protocolParameterOffset;
                // Example: a 24-byte request declaring 18 bytes gives bytesToRead 8, which fits
                // the 8 bytes after offset 16. A declared length below 11 makes bytesToRead zero
                // or negative, which passes this check but leaves payload null.
                validLength = bytesToRead <= request.Length - (protocolParameterOffset + 6);

                controlWord = stream.ReadUInt16(protocolParameterOffset + 4);
                if (bytesToRead > 0 && validLength)
                {
                    payload = stream.ReadBytes(protocolParameterOffset + 6, bytesToRead);
                }
                else
                {
                    payload = null;
                }

                // get service code
                if (payload != null && payload.Length >= sizeof(ushort))
                {
                    // Endianness.ToUInt16 reads from the start of the payload, so the service code
                    // is always the payload's first two bytes.
                    serviceCode = Endianness.ToUInt16(payload);
                }
                else
                {
                    // A missing or one-byte payload yields 0, which matches neither 961 nor any
                    // registered key.
                    serviceCode = 0;
                }
            }

            // check header ID
            if (safeOSId == 929 && validLength)
            {
                // Logged before the CRC check, so resultCode still shows 0 in this output.
                WriteDebugRequestInfo();

                // The checksum covers identification, counter and control word followed by the
                // payload, but not the header id or the length fields.
                byte[] protocolParameterPart = GetProtocolParameterPart(payload);
                byte[] calculatedCrc32 = CalculateCrc32(protocolParameterPart);
                uint calculatedCrc32value = Endianness.ToUInt32(calculatedCrc32);

                // check CRC32
                if (calculatedCrc32value == safetyHeaderCrc32)
                {
                    // check user identification and message counter
                    if (serviceCode == 960)
                    {
                        // Service 960 is accepted only with identification 0 and counter 0,
                        // whatever the stored current values are; a non-zero counter reports 4369
                        // and a non-zero identification 4378, each with the received value.
                        if (requestUserIdentification == 0)
                        {
                            if (requestMessageCounter == 0)
                            {
                                validHeader = true;
                            }
                            else
                            {
                                validHeader = false;
                                resultCode = 4369;
                                additionalErrorInfo = requestMessageCounter;
                            }
                        }
                        else
                        {
                            validHeader = false;
                            resultCode = 4378;
                            additionalErrorInfo = requestUserIdentification;
                        }
                    }
                    else
                    {
                        // All other services must match the stored identification and counter
                        // exactly; a counter mismatch reports 4369 with the received counter, an
                        // identification mismatch 4408 with the received identification. Example:
                        // with 3 expected, a request carrying counter 2 fails with
                        // additionalErrorInfo 2.
                        if (requestUserIdentification == CurrentUserIdentification)
                        {
                            if (requestMessageCounter == CurrentMessageCounter)
                            {
                                validHeader = true;
                            }
                            else
                            {
                                validHeader = false;
                                resultCode = 4369;
                                additionalErrorInfo = requestMessageCounter;
                            }
                        }
                        else
                        {
                            validHeader = false;
                            resultCode = 4408;
                            additionalErrorInfo = requestUserIdentification;
                        }
                    }
                }
                else
                {
                    // CRC mismatch reports 4368 with no additional info.
                    validHeader = false;
                    resultCode = 4368;
                    additionalErrorInfo = 0;
                }
            }
            else
            {
                // Wrong header id or a declared length past the end of the request; both report
                // 4369 with additional info 0, the same code a counter mismatch uses.
                validHeader = false;
                resultCode = 4369;
                additionalErrorInfo = 0;
            }

            return validHeader;
        }

        /// <summary>
        /// Frames a result as word 33697 (929 with bit 0x8000 set), length in words, a zero word,
        /// length in bytes, four CRC bytes, then the six-byte identification, counter and control
        /// word part and the result. Returns null only for a null input, which ProcessRequest never
        /// passes.
        /// </summary>
        private byte[] AddSafeOSHeader(byte[] serviceResponse)
        {
            byte[] response = null;
            if (serviceResponse != null)
            {
                // Eighteen extra bytes: eight for the four header words, four for the CRC and six
                // for identification, counter and control word.
                response = new byte[serviceResponse.Length + 18];

                // set parameters
                ushort responseSafeOSHeaderId = 33697;
                ushort protocolParamaterOffset = 10;

                // Example: the 8-byte negative result gives 10 + 8 = 18 bytes and (18 + 1) / 2 + 2
                // = 11 words; an odd byte count rounds up before 2 is added.
                parameterBlockLengthInBytes = (ushort)(protocolParamaterOffset + serviceResponse.Length);
                parameterBlockLengthInWords = (ushort)((parameterBlockLengthInBytes + 1) / 2 + 2);

                // calculate CRC32
                byte[] protocolParameterPart = GetProtocolParameterPart(serviceResponse);
                // The checksum covers the request's identification, counter and control word
                // echoed unchanged, followed by the result; for a null or short request all three
                // are 0.
                byte[] calculatedCrc32 = CalculateCrc32(protocolParameterPart);

                using (ProtocolStream stream = new ProtocolStream(response))
                {
                    long pos = 0;
                    pos = stream.WriteUInt16(pos, responseSafeOSHeaderId);
                    pos = stream.WriteUInt16(pos, parameterBlockLengthInWords);
                    // Unlike the request layout, the byte length sits at offset 6 after a zero
                    // word, and the CRC starts at offset 8.
                    pos = stream.WriteUInt16(pos, (ushort)0);
                    pos = stream.WriteUInt16(pos, parameterBlockLengthInBytes);
                    if (calculatedCrc32 != null)
                    {
                        pos = stream.WriteData(pos, calculatedCrc32, calculatedCrc32.Length);
                    }
                    else
                    {
                        // Skipping leaves the four CRC bytes zero, since the array was freshly
                        // allocated.
                        pos += sizeof(uint);
                    }
                    if (protocolParameterPart != null)
                    {
                        pos = stream.WriteData(pos, protocolParameterPart, protocolParameterPart.Length);
                    }
                }
            }

            return response;
        }

        /// <summary>
        /// Builds the checksummed region: identification, counter and control word of the current
        /// request, then the given bytes; a null argument gives just the six-byte prefix.
        /// </summary>
        private byte[] GetProtocolParameterPart(byte[] protocolPayload)
        {
            int protocolPayloadLength = 0;
            if (protocolPayload != null)
            {
                protocolPayloadLength = protocolPayload.Length;
            }
            else
            {
                protocolPayloadLength = 0;
            }

            byte[] buffer = new byte[6 + protocolPayloadLength];

            using (ProtocolStream stream = new ProtocolStream(buffer))
            {
                long pos = 0;
                pos = stream.WriteUInt16(pos, requestUserIdentification);
                pos = stream.WriteUInt16(pos, requestMessageCounter);
                pos = stream.WriteUInt16(pos, controlWord);
                if (protocolPayload != null)
                {
                    pos = stream.WriteData(pos, protocolPayload, protocolPayloadLength);
                }
                buffer = stream.GetBuffer();
            }

            return buffer;
        }

        /// <summary>
        /// Eight bytes: service code with bit 0x8000 set, the word count 2, resultCode and
        /// additionalErrorInfo. Example: a rejected request for service 964 (0x03C4) starts with
        /// 0x83C4.
        /// </summary>
        private byte[] CreateNegativeSafeOSServiceResult()
        {
            byte[] result = new byte[8];
            using (ProtocolStream stream = new ProtocolStream(result))
            {
                long pos = 0;
                ushort serviceCodeAnswer = (ushort)(serviceCode | 0x8000);
                pos = stream.WriteUInt16(pos, serviceCodeAnswer);
                // This count goes into the result body; AddSafeOSHeader later overwrites the field
                // with the outer header's count.
                parameterBlockLengthInWords = 0x02;
                pos = stream.WriteUInt16(pos, parameterBlockLengthInWords);
                pos = stream.WriteUInt16(pos, resultCode);
                pos = stream.WriteUInt16(pos, additionalErrorInfo);
                result = stream.GetBuffer();
            }

            return result;
        }

        #region CRC methods

        /// <summary>
        /// Null input yields the bytes of 0 instead of a computed checksum; otherwise the value
        /// from UtlCLibService is converted with Endianness.GetBytes.
        /// </summary>
        private static byte[] CalculateCrc32(byte[] protocolParameterPart)
        {
            uint crc32 = 0;
            if (protocolParameterPart != null)
            {
                crc32 = UtlCLibService.Instance.CalculateCrc(protocolParameterPart);
            }

            return Endianness.GetBytes(crc32);
        }

        #endregion CRC methods

        #region Debug info output methods

        /// <summary>
        /// Called only after the header id and length passed, so rejected headers are not dumped
        /// here.
        /// </summary>
        private void WriteDebugRequestInfo()
        {
            if (protocolDebugObject != null)
            {
                protocolDebugObject.WriteDebugData(this.ToString(), "SAFEPROG_TO_SAFEOS");
                protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t serviceCode: 0x{0:X04}", serviceCode));
                protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t ParameterBlockLengthInWords: 0x{0:X04}", this.parameterBlockLengthInWords));
                protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t ParameterBlockLengthInBytes: 0x{0:X04}", this.parameterBlockLengthInBytes));
                protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t safetyHeaderCrc32: 0x{0:X08}", this.safetyHeaderCrc32));
                protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t requestUserIdentification: 0x{0:X04}", this.requestUserIdentification));
                protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t currentUserIdentification: 0x{0:X04}", this.CurrentUserIdentification));
                protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t requestMessageCounter: 0x{0:X04}", this.requestMessageCounter));
                protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t currentMessageCounter: 0x{0:X04}", this.CurrentMessageCounter));
                protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t controlWord: 0x{0:X04}", this.controlWord));
                protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t resultCode: 0x{0:X04}", this.resultCode));
                protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t additionalErrorCode: 0x{0:X04}", this.additionalErrorInfo));
                if (this.payload != null)
                {
                    protocolDebugObject.WriteDebugData(this.ToString(), "\t payload: " + BitConverter.ToString(this.payload));
                }
                else
                {
                    protocolDebugObject.WriteDebugData(this.ToString(), "\t payload: <EMPTY>");
                }
            }
        }

        /// <summary>
        /// Prints the lengths AddSafeOSHeader just wrote into the fields for this response.
        /// </summary>
        private void WriteDebugResponseInfo()
        {
            if (protocolDebugObject != null)
            {
                protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t parameterBlockLengthInBytes: 0x{0:X04}", this.parameterBlockLengthInBytes));
                protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t parameterBlockLengthInWords: 0x{0:X04}", this.parameterBlockLengthInWords));
            }
        }

        #endregion Debug info output methods

        #endregion Internal management methods
    }
}
