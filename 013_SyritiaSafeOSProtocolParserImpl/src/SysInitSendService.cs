using System;
using System.Globalization;

namespace Syritia.SafeOSProtocolParserImpl
{
    /// <summary>
    /// Answers the init-send request with a fixed 31 byte descriptor that always describes a
    /// project head module with all numbers zero.
    /// </summary>
    internal class SysInitSendService : BaseSafeOSService
    {
        /// <summary>Holds the fixed length in byte for timestamp.</summary>
        private const byte TimestampLength = 4;

        /// <summary>Holds the fixed length in byte for data.</summary>
        private const byte DataLength = 4;

        /// <summary>Holds the fixed length in byte for address.</summary>
        private const byte AddressLength = 4;

        /// <summary>Holds the fixed length in byte for address offset.</summary>
        private const byte AddressOffsetLength = 2;

        /// <summary>Holds the fixed length in byte for module number.</summary>
        private const byte ModuleNumberLength = 2;

        /// <summary>Holds the fixed length in bytes for module type.</summary>
        private const byte ModuleTypeLength = 1;

        /// <summary>Holds the fixed length in bytes for data type.</summary>
        private const byte DataTypeLength = 1;

        /// <summary>Holds the fixed length in bytes for filename.</summary>
        private const byte FilenameLength = 13;

        /// <summary>Holds the constant value of the ConOs project head module type.</summary>
        private const byte ModuleTypeProjectHead = 0x40;

        /// <summary>Holds the timestamp value.</summary>
        private uint timestamp = 0;

        /// <summary>Holds the data length value.</summary>
        private uint dataLength = 0;

        /// <summary>Holds the memory address to use.</summary>
        private uint address = 0;

        /// <summary>Holds the memory address offset to use.</summary>
        private ushort addressOffset = 0;

        /// <summary>Holds the module number.</summary>
        private ushort moduleNumber = 0;

        /// <summary>Holds the module type.</summary>
        private byte moduleType = 0;

        /// <summary>Holds the data type length.</summary>
        private byte dataTypeLength = 0;

        /// <summary>Holds the file name as null terminated array of type <see cref="Char"/>.</summary>
        private byte[] filename;

        #region Class constructor & destructor #############################################################################################
        private SysInitSendService() { }

        public SysInitSendService(ProtocolDebugObject protocolDebugObject)
        {
            this.protocolDebugObject = protocolDebugObject;
        }
        #endregion ############################################################################################# Class constructor & destructor

        /// <summary>
        /// Every field except the module type is reset to zero; the file name is a zero-filled 13
        /// byte array.
        /// </summary>
        protected override void InitProtocolData()
        {
            base.InitProtocolData();

            this.timestamp = 0;
            this.dataLength = 0;
            this.address = 0;
            this.addressOffset = 0;
            this.moduleNumber = 0;
            this.moduleType = SysInitSendService.ModuleTypeProjectHead;
            this.dataTypeLength = 0;
            this.filename = new byte[FilenameLength];
        }

        protected override byte[] GetResponse()
        {
            byte[] returnData = null;

            // 31 = 4 timestamp + 4 data length + 4 address + 2 address offset + 2 module number +
            // 1 module type + 1 data type length + 13 file name; the write order below must follow
            // the same layout.
            int responseLength = 31;
            byte[] responseData = new byte[responseLength];
            // A new array is already zeroed, so clearing only restates that unwritten bytes are
            // zero.
            Array.Clear(responseData, 0, responseData.Length);
            using (ProtocolStream responseStream = new ProtocolStream(responseData))
            {
                long dataOffset = 0;
                // These writes use the stream's default byte order, unlike the explicit false flag
                // used in SysSendDataService.
                dataOffset = responseStream.WriteUInt32(dataOffset, this.timestamp);
                dataOffset = responseStream.WriteUInt32(dataOffset, this.dataLength);
                dataOffset = responseStream.WriteUInt32(dataOffset, this.address);
                dataOffset = responseStream.WriteUInt16(dataOffset, this.addressOffset);
                dataOffset = responseStream.WriteUInt16(dataOffset, this.moduleNumber);
                dataOffset = responseStream.WriteByte(dataOffset, this.moduleType);
                dataOffset = responseStream.WriteByte(dataOffset, this.dataTypeLength);
                // The file name is written from the field, so InitProtocolData must have run
                // before this, or the array is null.
                dataOffset = responseStream.WriteData(dataOffset, this.filename, this.filename.Length);
                returnData = responseStream.GetBuffer();
            }

            return returnData;
        }

        protected override void WriteDebugResponseInfo()
        {
            base.WriteDebugResponseInfo();

            if (this.protocolDebugObject != null)
            {
                this.protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t timestamp: {0:X08}", this.timestamp));
                this.protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t dataLength: {0:X08}", this.dataLength));
                this.protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t address: {0:X08}", this.address));
                this.protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t addressOffset: {0:X04}", this.addressOffset));
                this.protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t moduleNumber: {0:X04}", this.moduleNumber));
                this.protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t moduleType: {0:X02}", this.moduleType));
                this.protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t dataTypeLength: {0:X02}", this.dataTypeLength));
                this.protocolDebugObject.WriteDebugData(this.ToString(), String.Format(CultureInfo.CurrentCulture, "\t filename: {0}", BitConverter.ToString(this.filename)));
            }
        }
    }
}
