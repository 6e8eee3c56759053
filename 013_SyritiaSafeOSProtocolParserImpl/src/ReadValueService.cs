/*
 * Parses a read-value request that lists variable ids with word-counted lengths, sizes the
 * response in advance, then writes each variable's id, byte length and value. GetVariableValue
 * fills a buffer of the requested length with the firmware version, the cycle and execution times,
 * or the serial number from IPlcStatusData, chosen by id. ParseProtocol adds to the length that
 * InitProtocolData resets to the 8-byte header, so the reset must come before each parse. Requests
 * whose entries overrun the data or the 16-bit length field fail with result code 0x111E.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Syritia.SafeOSProtocolParserImpl;
using Syritia.VirtSafeOSManager;

namespace Syritia.SafeOSProtocolParserImpl
{
	internal class ReadValueService : BaseSafeOSService
	{
		//==Constants===========================================================
		// Response frame header size
		const ushort ServiceResponseHeaderSize = 8;
		const ushort SerialNumberLength = 32;

		//Id's according to API 1.20.1, p. 424
		const ushort HnfVersionInfoId = 0x0105;
		const ushort RunTimeInfoId = 0x0106;
		/// <summary>
		/// Only these three ids get values written; any other id gets a buffer of the requested
		/// length with nothing written into it.
		/// </summary>
		const ushort SerialNumberInfoId = 0x0110;

		//==Private fields======================================================
		// Read value amount
		private ushort variablesAmount;
		// Read value id array
		private UInt16[] variablesId;
		/// <summary>
		/// Byte lengths, each the requested word count doubled. They are written unchanged as the
		/// value-length field of the response.
		/// </summary>
		private UInt16[] variablesLength;		
		// Request parameter block length
		private ushort requestParameterBlockLength;
		// Response parameter block length
		private ushort responseParameterBlockLength;
		/// <summary>
		/// When this is null, every value is built from zero numbers and a null serial number.
		/// </summary>
		private IPlcStatusData plcStatusData;
		
		// private ctor: avoid inadvertant usage of "new"
		private ReadValueService()
		{
		}

		//==Constructor=========================================================
		public ReadValueService(IPlcStatusData plcStatusData, ProtocolDebugObject protocolDebugObject)
		{
			// Both branches store the argument unchanged; the same holds for the debug object
			// below.
			if (plcStatusData != null)
			{
				this.plcStatusData = plcStatusData;
			}
			else
			{
				this.plcStatusData = null;
			}

			if (protocolDebugObject != null)
			{
				this.protocolDebugObject = protocolDebugObject;
			}
			else
			{
				this.protocolDebugObject = null;
			}
		}

		//==Protected Methods (Overrides)=======================================
		protected override void InitProtocolData()
		{
			// Call base class implementation
			base.InitProtocolData();
			
			variablesAmount = 0;
			requestParameterBlockLength = 0;
			// The 8 bytes are service code, block length, result code and variable count.
			responseProtocolLength = ServiceResponseHeaderSize; 
			responseParameterBlockLength = 0;
		}

		protected override bool ParseProtocol(byte[] request)
		{
			bool parseStatus = false;

			using (ProtocolStream protocolStream = new ProtocolStream(request))
			{
				long protocolStreamOffset = 0;
				
				// Service Code
				serviceCode = protocolStream.ReadUInt16(protocolStreamOffset);
				protocolStreamOffset += 2;

				// Request parameters block length
				requestParameterBlockLength = protocolStream.ReadUInt16(protocolStreamOffset);
				protocolStreamOffset += 2;

				// A block length of 0 fails at once with 0x111E, without reading a count.
				if (requestParameterBlockLength > 0)
				{
					// Variables amount
					variablesAmount = protocolStream.ReadUInt16(protocolStreamOffset, true);
					// The offset is now 6. The check below needs 4 bytes per entry left after it:
					// with a count of 3 and a 16-byte request, 12 bytes are needed but only 10
					// remain, so the parse fails.
					protocolStreamOffset += 2;

					// Each variable entry needs 4 bytes (id and length) in the request
					if ((long)variablesAmount * 4 > (long)request.Length - protocolStreamOffset)
					{
						// The count is zeroed so that the response and debug loops, which iterate
						// up to variablesAmount, write no entries.
						variablesAmount = 0;
						parseStatus = false;
						resultCode = 0x111E;
						return parseStatus;
					}

					// Read value id array
					variablesId = new UInt16[variablesAmount];
					variablesLength = new UInt16[variablesAmount];

					// Kept as a long so the running total can pass 65535 and still be compared
					// below.
					long requiredResponseLength = ServiceResponseHeaderSize;

					for (ushort variablesIndex = 0x0; variablesIndex < variablesAmount; variablesIndex++)
					{							
						variablesId[variablesIndex] = protocolStream.ReadUInt16(protocolStreamOffset, true);
						protocolStreamOffset += 2;

						// Variable value length
						UInt16 lengthInWords = protocolStream.ReadUInt16(protocolStreamOffset, true);
						
						// Hinweis: Längenfeld liefert Anzahl der Wörter!
						long lengthInBytes = (long)lengthInWords * 2; // length (Unicode) * 2
						
						protocolStreamOffset += 2;

						// Each entry adds 2 bytes of id, 2 bytes of length and its value. Example:
						// lengths of 2 and 4 words give 8 + (4 + 4) + (4 + 8) = 28.
						requiredResponseLength += 2 + 2 + lengthInBytes;

						// Response parameter block length is a 16 bit field
						if (lengthInBytes > UInt16.MaxValue || requiredResponseLength - 2 - 2 > UInt16.MaxValue)
						{
							// Example: two entries of 20000 words each reach 8 + 40004 + 40004 =
							// 80016 bytes; 80016 minus 4 exceeds 65535, so the parse fails with
							// 0x111E.
							variablesAmount = 0;
							parseStatus = false;
							resultCode = 0x111E;
							return parseStatus;
						}

						// The value passed the check above, so it fits the 16-bit array slot
						// unchanged.
						variablesLength[variablesIndex] = (UInt16)lengthInBytes;

						// These additions keep responseProtocolLength equal to
						// requiredResponseLength, which is the exact size GetResponse allocates.
						responseProtocolLength += 2;
						responseProtocolLength += 2;

						responseProtocolLength += variablesLength[variablesIndex];
					}


					parseStatus = true;
				}
				else
				{
					parseStatus = false;
					resultCode = 0x111E;
				}
			}
			
			return parseStatus;
		}
		
		protected override byte[] GetResponse()
		{
			byte[] responseProtocol = null;
						
			responseServiceCode = (UInt16)(serviceCode | 0x8000);
			resultCode = 0;

			using (ProtocolStream protocolStream = new ProtocolStream(responseProtocolLength))
			{
				long responseProtocolStreamOffset = 0;
													
				// Service Code
				responseProtocolStreamOffset = protocolStream.WriteUInt16(responseProtocolStreamOffset, responseServiceCode);

				// A placeholder for the block length, which is overwritten once the full length is
				// known.
				responseProtocolStreamOffset = protocolStream.WriteUInt16(responseProtocolStreamOffset, (ushort)0);

				// Result code
				responseProtocolStreamOffset = protocolStream.WriteUInt16(responseProtocolStreamOffset, resultCode);
								
				// Variables amount
				responseProtocolStreamOffset = protocolStream.WriteUInt16(responseProtocolStreamOffset, variablesAmount, false);
				
				
				for (ushort variablesIndex = 0x0; variablesIndex < variablesAmount; variablesIndex++)
				{
					// Variable ID																

					responseProtocolStreamOffset = protocolStream.WriteUInt16(responseProtocolStreamOffset, variablesId[variablesIndex]);
				
					// Variable Value Length
					responseProtocolStreamOffset = protocolStream.WriteUInt16(responseProtocolStreamOffset, (ushort)variablesLength[variablesIndex]);

					// Variable Value	
					byte[] tempVariableValue = GetVariableValue(variablesId[variablesIndex], variablesLength[variablesIndex]);
					// Exactly the requested number of bytes is written, whatever the id produced.
					responseProtocolStreamOffset = protocolStream.WriteData(responseProtocolStreamOffset, tempVariableValue, variablesLength[variablesIndex]);						
				}

				// Example: a single 4-byte value makes the stream 8 + 4 + 4 = 16 bytes long, so
				// the block length is 12.
				responseParameterBlockLength = (UInt16)(protocolStream.Length - 2 - 2);

				// Rewinds to the block-length field at offset 2 to replace the placeholder.
				responseProtocolStreamOffset = 2;
				// Response parameters block length
				responseProtocolStreamOffset = protocolStream.WriteUInt16(responseProtocolStreamOffset, (ushort)responseParameterBlockLength, false);

				responseProtocol = protocolStream.GetBuffer();
			}
			
			return responseProtocol;
		}

		/// <summary>
		/// Each value is rebuilt by calling GetVariableValue again rather than reusing the bytes
		/// GetResponse wrote.
		/// </summary>
		protected override void WriteDebugResponseInfo()
		{
			//Base class implementation
			base.WriteDebugResponseInfo();

			// Debug output
			if (protocolDebugObject != null)
			{
				protocolDebugObject.WriteDebugData(ToString(),String.Format(CultureInfo.CurrentCulture, "\t responseProtocolLength: 0x{0:X04}", responseProtocolLength));
				protocolDebugObject.WriteDebugData(ToString(),String.Format(CultureInfo.CurrentCulture, "\t responseParameterBlockLength: 0x{0:X04}", responseParameterBlockLength));
				protocolDebugObject.WriteDebugData(ToString(),String.Format(CultureInfo.CurrentCulture, "\t variablesAmount: 0x{0:X04}", variablesAmount));
				for(ushort variablesIndex = 0; variablesIndex < variablesAmount; variablesIndex++)
				{
					protocolDebugObject.WriteDebugData(ToString(),String.Format(CultureInfo.CurrentCulture, "\t\t variablesId[{0}]: 0x{1:X04}", variablesIndex, variablesId[variablesIndex]));
					protocolDebugObject.WriteDebugData(ToString(),String.Format(CultureInfo.CurrentCulture, "\t\t variablesLength[{0}]: 0x{1:X04}", variablesIndex, variablesLength[variablesIndex]));
					byte[] tempVariableValue = GetVariableValue(variablesId[variablesIndex], variablesLength[variablesIndex]);
					if (tempVariableValue != null) protocolDebugObject.WriteDebugData(ToString(), String.Format(CultureInfo.CurrentCulture, "\t\t variableValue[{0}]: {1}", variablesIndex, BitConverter.ToString(tempVariableValue)));
					protocolDebugObject.WriteDebugData(ToString(), "===============");
				}
			}
		}

		/// <summary>
		/// The buffer is sized by the requested length. The version takes 4 bytes at offset 0, the
		/// run-time info takes 8 bytes (cycle time, then execution time), and the serial number
		/// takes 32 bytes of its UTF-8 encoding.
		/// </summary>
		private byte[] GetVariableValue(ushort variableId, ushort variableLength)
		{
			byte[] variableValue = null;
			
			using(ProtocolStream protocolStream = new ProtocolStream(variableLength))
			{
				long protocolStreamOffset = 0;

				byte[] deviceSerialNumber = null;
				uint firmwareVersion = 0;
				uint cycleTime = 0;
				uint executionTime = 0;

				if (plcStatusData != null)
				{
					firmwareVersion = plcStatusData.FirmwareVersion;
					cycleTime = plcStatusData.CycleTime;
					executionTime = plcStatusData.ExecutionTime;
					// The serial number is re-encoded on every call, and its UTF-8 bytes are what
					// get copied below.
					deviceSerialNumber = System.Text.Encoding.UTF8.GetBytes(this.plcStatusData.DeviceSerialNumber);
				}

				switch (variableId)
				{
					case HnfVersionInfoId:
						protocolStream.WriteUInt32(protocolStreamOffset, firmwareVersion);
						break;
					case RunTimeInfoId:
						protocolStreamOffset = protocolStream.WriteUInt32(protocolStreamOffset, cycleTime);
						protocolStreamOffset = protocolStream.WriteUInt32(protocolStreamOffset, executionTime);
						break;
					case SerialNumberInfoId:						
						protocolStream.WriteData(protocolStreamOffset, deviceSerialNumber, 32);
						break;
					default:
						break;
				}

				variableValue = protocolStream.GetBuffer();
			}

			return variableValue;
		}
	}
}
