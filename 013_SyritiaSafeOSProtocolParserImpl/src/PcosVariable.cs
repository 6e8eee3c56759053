/*
 * Decodes one 14-byte variable record and sorts it into an online variable group with a physical
 * address. ParseVariableData resets every field, reads the record's fields in little-endian order
 * and then calls SetVariableData. SetVariableData picks the group from the operator byte and
 * derives the physical address from the logical address range. The results are then read through
 * the properties, and VariableValue and PlcVariableName are not taken from the record but are left
 * for callers to set.
 */
using System;
using System.Globalization;
using Syritia.VirtSafeOSManager;

namespace Syritia.SafeOSProtocolParserImpl
{
	/// <summary>
	/// PCOS variables can be found tin the compiler list as annotation of type
	/// $PI(PCOS_SET(@LLAddress, 1, 2, 0), PCOS_USAGE(ST_USAGE(INPUT, MODULE)))
	/// </summary>
	public class PcosVariable : IPlcOnlineVariable
	{
		#region consts
		private const int MaxSafeIOAddress = 65536; // 2^16 byte = 64k

		private const int MaxNonSafeIOAddress = 131072; // 2^17

		private const int MinNonRetainAddress = 1048576;

		private const int MaxNonRetainAddress = 15728640;

		private const int FirstChannelCompilerVariablesOffset = 32;

		private const byte InputSignalTypeId = (byte) 'I';

		private const byte OutputSignalTypeId = (byte) 'Q';

		private const byte MarkerSignalTypeId = (byte) 'M';

		/// <summary>
		/// Sum of the record layout: a 4-byte logical address, three 2-byte fields and four 1-byte
		/// fields.
		/// </summary>
		internal const long PcosVariableSizeInBytes = 14;
		#endregion consts

		#region Private fields
		private uint logicalAddress;

		private uint physicalAddress;

		private ushort offset1;

		private ushort variableSize;

		private uint variableValue;

		private ushort datatypeIdentifier;

		private byte reserve;

		private byte operatorId;

		private byte offset2;

		private byte bitPosition;

		private OnlineVariableGroupType onlineVariableGroupType;

		private string plcVariableName;

		#endregion

		#region Public methods
		public PcosVariable()
		{
			InitValues();
		}
		public bool ParseVariableData(byte[] request)
		{
			bool plcVariableDataOk = false;

			// Resetting first means a rejected or null record leaves every field at its default,
			// including a name and value set earlier.
			InitValues();

			if (request != null)
			{
				using (ProtocolStream requestStream = new ProtocolStream(request))
				{
					long byteCounter = 0;

					// Only an exact length is accepted, so a 13- or 15-byte record returns false
					// without reading anything.
					if (requestStream.Length == PcosVariableSizeInBytes)
					{
						// Multi-byte fields are read with isBigEndian false, so the bytes {0x00,
						// 0x00, 0x01, 0x00} give logical address 0x00010000.
						logicalAddress = requestStream.ReadUInt32(byteCounter, false);
						byteCounter += 4;

						offset1 = requestStream.ReadUInt16(byteCounter, false);
						byteCounter += 2;

						variableSize = requestStream.ReadUInt16(byteCounter, false);
						byteCounter += 2;

						datatypeIdentifier = requestStream.ReadUInt16(byteCounter, false);
						byteCounter += 2;

						reserve = requestStream.ReadByte(byteCounter);
						byteCounter++;

						operatorId = requestStream.ReadByte(byteCounter);
						byteCounter++;

						offset2 = requestStream.ReadByte(byteCounter);
						byteCounter++;

						bitPosition = requestStream.ReadByte(byteCounter);
						byteCounter++;

						SetVariableData();

						plcVariableDataOk = true;
					}
					else
					{
						plcVariableDataOk = false;
					}
				}
			}
			else
			{
				plcVariableDataOk = false;
			}

			return plcVariableDataOk;
		}

		/// <summary>
		/// Inputs ('I') and outputs ('Q') share the same three address bands, and markers ('M') use
		/// their own range. Any other operator byte ends as Undefined with physical address 0.
		/// </summary>
		private void SetVariableData()
		{
			if (operatorId == InputSignalTypeId)
			{
				if (logicalAddress < MaxSafeIOAddress)
				{ 
					// input signal of first input channel is mapped at address range 0 to 65535
					VariableGroupType = OnlineVariableGroupType.SafeInput;
					physicalAddress = (logicalAddress & 0x0000FFFF);
				}
				else if (logicalAddress < MaxNonSafeIOAddress)
				{
					VariableGroupType = OnlineVariableGroupType.NonSafeInput;
					// Below 131072 the mask keeps the address unchanged, so for example 70000
					// stays 70000 as a non-safe input.
					physicalAddress = (logicalAddress & 0x0001FFFF);
				}
				else if (logicalAddress >= MaxNonSafeIOAddress)
				{
					// subtract virtual part of physical address to get address for compiler variables
					VariableGroupType = OnlineVariableGroupType.SafeIOInput;
					// Addresses from 131072 upward are rebased to zero, so for example 131200
					// becomes 128.
					physicalAddress = (logicalAddress - MaxNonSafeIOAddress);
				}
				else
				{
					// can not be!!!
					physicalAddress = 0;
					VariableGroupType = OnlineVariableGroupType.Undefined;
				}
			}
			else if (operatorId == OutputSignalTypeId)
			{
				if (logicalAddress < MaxSafeIOAddress)
				{
					VariableGroupType = OnlineVariableGroupType.SafeOutput;
					physicalAddress = logicalAddress & 0x0000FFFF;
				}
				else if (logicalAddress < MaxNonSafeIOAddress)
				{
					VariableGroupType = OnlineVariableGroupType.NonSafeOutput;
					physicalAddress = logicalAddress & 0x0001FFFF;
				}
				else if (logicalAddress >= MaxNonSafeIOAddress)
				{
					VariableGroupType = OnlineVariableGroupType.SafeIOOutput;
					physicalAddress = (logicalAddress - MaxNonSafeIOAddress);
				}
				else
				{
					physicalAddress = 0;
					VariableGroupType = OnlineVariableGroupType.Undefined;
				}
			}
			else if (operatorId == MarkerSignalTypeId)
			{
				VariableGroupType = OnlineVariableGroupType.Marker;

				// Marker addresses in [1048576, 15728640) are rebased and then shifted by 32, so
				// for example 1048580 becomes 4 and then 36. Addresses outside that range become
				// Undefined with address 0.
				if (logicalAddress >= MinNonRetainAddress && logicalAddress < MaxNonRetainAddress)
				{
					physicalAddress = (logicalAddress - MinNonRetainAddress);
					// Variable is accessed by compiler from address 0x20 (32dez) on..
					physicalAddress = physicalAddress + FirstChannelCompilerVariablesOffset;
				}
				else
				{
					physicalAddress = 0;
					VariableGroupType = OnlineVariableGroupType.Undefined;
				}
			}
			else
			{
				physicalAddress = 0;
				VariableGroupType = OnlineVariableGroupType.Undefined;
			}
		}

		public override string ToString()
		{
			// Numeric fields are written in hexadecimal for the debug output.
			string debugData = string.Format(CultureInfo.CurrentCulture,
				"Type: {0}, address: {1:X}, dataType: {2:X}, numberOfBytes: {3:X}, offset1: {4:X}, offset2: {5:X}, reserve: {6:X}",
				VariableGroupType,
				physicalAddress,
				datatypeIdentifier, variableSize,
				offset1, offset2, reserve);

			return debugData;
		}
		#endregion

		#region Public properties

		public byte BitPosition
		{
			get
			{
				return bitPosition;
			}
		}

		public uint PhysicalAddress
		{
			get
			{
				return physicalAddress;
			}
		}

		public OnlineVariableGroupType VariableGroupType
		{
			get
			{
				return this.onlineVariableGroupType;
			}
			set
			{
				onlineVariableGroupType = value;
			}
		}

		public ushort VariableSize
		{
			get
			{
				return variableSize;
			}
			set
			{
				variableSize = value;
			}
		}

		/// <summary>
		/// ParseVariableData does not fill this value; it is cleared to 0 on each parse and is set
		/// only through this property.
		/// </summary>
		public uint VariableValue
		{
			get
			{
				return variableValue;
			}
			set
			{
				variableValue = value;
			}
		}


		public ushort DataTypeId
		{
			get
			{
				return datatypeIdentifier;
			}
		}

		public string PlcVariableName
		{
			get
			{
				return plcVariableName;
			}
			set
			{
				plcVariableName = value;
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Undefined is the group that every failed or unrecognized record ends with.
		/// </summary>
		private void InitValues()
		{
			logicalAddress = 0;
			physicalAddress = 0;
			offset1 = 0;
			variableSize = 0;
			variableValue = 0;
			datatypeIdentifier = 0;
			reserve = 0;
			operatorId = 0;
			offset2 = 0;
			bitPosition = 0;
			this.onlineVariableGroupType = OnlineVariableGroupType.Undefined;
			this.plcVariableName = string.Empty;
		}
		#endregion
	}
}
