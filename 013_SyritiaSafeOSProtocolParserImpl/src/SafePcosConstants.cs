/*
 * Holds the byte values, frame sizes, service codes and flags used to parse PCOS requests and
 * build their replies.
 */
namespace Syritia.SafeOSProtocolParserImpl
{
    internal class SafePcosConstants
    {
        public const int ParameterBlockWordLength = 2;
        /// <summary>
        /// Request byte 4 must hold this value or ExtractSafePcosHeader rejects the frame; the
        /// reply echoes it.
        /// </summary>
        public const byte SyncFlag = 204;

        /// <summary>
        /// Reply status byte for a rejected frame; 8 is written when more data follows, 0
        /// otherwise.
        /// </summary>
        public const byte UnknownRequestFlag = 2;
        public const byte SendMoreFlag = 8;

        public const string NotAvailableText = "- n/a -";

        public const ushort SafePcosRequestProtocolHeaderSize = 4;
        public const ushort SafePcosResponseProtocolHeaderSize = 6;

        public const ushort ProConOSProtocolHeaderSize = 8;
        public const ushort MaxProConOSDataBlockLength = 100;

        public const ushort ProConOSDefaultPayloadSize = 8;

        /// <summary>
        /// OR'd into the request service code to form the reply code, so 0x0123 becomes 0x8123.
        /// </summary>
        public const ushort ServiceCodeAnswerBitMask = 0x8000;

        /// <summary>
        /// These service codes are compared with argument1, the byte at request offset 7, to pick
        /// the handling service.
        /// </summary>
        public const byte PlcStateInfoService = 10;
        public const byte PlcExtendedStateInfoService = 11;
        public const byte PlcLoginService = 13;
        public const byte PlcLogoutService = 14;

        public const byte SysInitSendService = 85;
        public const byte SysSendDataService = 86;
        public const byte SysEndSendService = 87;

        public const byte ListOrderService = 34;

        public const byte ReceiveDataService = 32;
        public const byte ReceiveMoreDataService = 35;

        public const byte SendStatusDataService = 37;
        public const byte SendMoreListDataService = 36;

        // PLC State
        public const byte PlcStateTimeout = 0;
        public const byte PlcStateSafeRun = 0x66;

        // ProConOS PLC Status Answer
        public const byte PlcStateProjectInfoAvailableBitMask = 1;

        // Force Info
        public const byte ForceInfoVariableNotForcedFlag = 0;
        public const byte ForceInfoVariableForcedFlag = 127;

        private SafePcosConstants()
        {
        }
    }
}
