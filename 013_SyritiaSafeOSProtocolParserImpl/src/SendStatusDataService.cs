/*
 * Sends the values of the online-variables list in slices. When the handler's Argument1 requests
 * send-by-list and its DataLength equals the request length, ParseProtocol reads the list type and
 * id and serializes the current online variables into one ProtocolStream. Each GetResponse then
 * returns the next slice of up to 100 bytes, advancing currentStreamOffset and setting the
 * handler's SendMoreData flag while bytes remain. The send-all code is accepted without building a
 * stream. The stream belongs to this object and is released in Dispose.
 */
#define CODE_ANALYSIS
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Syritia.VirtSafeOSManager;

namespace Syritia.SafeOSProtocolParserImpl
{
	internal class SendStatusDataService : BaseSafeOSService, IDisposable
	{
		//==Private fields======================================================
		private SafePcosProtocolHandler safePcosProtocolHandler;
		/// <summary>
		/// Holds the full serialized data: a 2-byte total size, a 2-byte count, then one
		/// invalidation byte plus the value bytes for each variable.
		/// </summary>
		private ProtocolStream completeResponseStream;
		/// <summary>
		/// The offset of the next byte to send, or -1 once the stream is exhausted, missing or
		/// empty.
		/// </summary>
		private int currentStreamOffset;
		private Byte listType;
		private Byte listId;

		// private ctor: avoid inadvertant usage of "new"
		private SendStatusDataService()
		{
		}

		//==Constructor=========================================================
		public SendStatusDataService(SafePcosProtocolHandler safePcosProtocolHandler, ProtocolDebugObject protocolDebugObject)
		{
			this.safePcosProtocolHandler = safePcosProtocolHandler;
			this.protocolDebugObject = protocolDebugObject;
		}

		//==Protected Methods (Overrides)=======================================
		protected override bool ParseProtocol(byte[] request)
		{
			bool retVal = false;
			if (request != null)
			{
				if (safePcosProtocolHandler != null)
				{
					if (safePcosProtocolHandler.Argument1 == (byte)IoctlServiceCode.SendStatusDataRequestByList)
					{
                        // A request of any other length is rejected, and no stream is built for
                        // it.
                        if (safePcosProtocolHandler.DataLength == request.Length)
						{
							using (ProtocolStream protocolStream = new ProtocolStream(request))
							{
								long protocolStreamOffset = 0;
								
								// List type
								listType = protocolStream.ReadByte(protocolStreamOffset);
								protocolStreamOffset += 1;
								
								// List id
								listId = protocolStream.ReadByte(protocolStreamOffset);
								protocolStreamOffset += 1;
							}

							// Rebuilds the stream and resets the slice offset to 0 for each
							// accepted by-list request.
							CreateVariableValueStream();
						
							retVal = true;
						}
						else
						{
							retVal = false;
						}
					}
					else if (safePcosProtocolHandler.Argument1 == (byte)IoctlServiceCode.SendStatusDataRequestAll)
					{
						// Accepted without reading the request or building a new stream.
						retVal = true;
					}
					else
					{
						retVal = false;
					}
				}
			}
			else
			{
				retVal = false;
			}

			return retVal;
		}
	
		protected override byte[] GetResponse()
		{
			byte[] responseProtocol = CreateResponseProtocolFrame();
			
			if (responseProtocol != null)
			{
				if (safePcosProtocolHandler != null)
				{
					// Tells the handler whether another call will find bytes left to send.
					if (currentStreamOffset != -1)
					{
						safePcosProtocolHandler.SendMoreData = true;
					}
					else
					{
						safePcosProtocolHandler.SendMoreData = false;
					}
				}
			}
			else
			{
				// With no slice to send, a two-byte array is returned instead.
				responseProtocol = new byte[2];
			}

			return responseProtocol;
		}

		protected override void WriteDebugResponseInfo()
		{
			//Base class implementation
			base.WriteDebugResponseInfo();

			// Debug output
			if (protocolDebugObject != null)
			{
				protocolDebugObject.WriteDebugData(ToString(), 
					String.Format(CultureInfo.CurrentCulture, "\t listType: {0:X02}", listType));
				protocolDebugObject.WriteDebugData(ToString(), 
					String.Format(CultureInfo.CurrentCulture, "\t listId: {0:X02}", listId));
			}
		}

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		private void CreateVariableValueStream()
		{
			if (safePcosProtocolHandler != null)
			{
				IPlcStatusData tempPlcStatusData = safePcosProtocolHandler.PlcStatusData;

				if (tempPlcStatusData != null)
				{
					System.Collections.Generic.IList<IPlcOnlineVariable> onlineVariables = tempPlcStatusData.OnlineVariablesList;
					if (onlineVariables != null)
					{
						// Cast to a byte, so the header carries the list count modulo 256.
						byte variableAmount = (byte)onlineVariables.Count;
						// Starts at 4 for the two header words. Example: variables of sizes 4, 2
						// and 0 give 4 + (1 + 4) + (1 + 2) + (1 + 1) = 14 bytes.
						UInt16 completeResponseSize = 4;
						
						foreach (IPlcOnlineVariable onlineVariable in onlineVariables)
						{
							// invalidation bit
							completeResponseSize += (1);
							
							// A size below 1 is still counted as one byte.
							if (onlineVariable.VariableSize >= 1)
							{
								completeResponseSize += onlineVariable.VariableSize;
							}
							else
							{
								completeResponseSize += (1);
							}
						}

						completeResponseStream = new ProtocolStream(completeResponseSize);
						
						long protocolStreamOffset = 0;

						// The header holds the total size, header included, and the variable
						// count. These calls' return values are unused, so the offset is advanced
						// by hand.
						completeResponseStream.WriteUInt16(protocolStreamOffset, completeResponseSize, false);
						protocolStreamOffset += 2;
						completeResponseStream.WriteUInt16(protocolStreamOffset, (UInt16)variableAmount, false);
						protocolStreamOffset += 2;

						foreach (IPlcOnlineVariable onlineVariable in onlineVariables)
						{
							// An exception while writing one variable is swallowed and the loop
							// moves on. The offset then stays where the last successful write left
							// it.
							try
							{
								protocolStreamOffset = completeResponseStream.WriteByte(protocolStreamOffset, 0x00); //invalidation bit
								if (onlineVariable.VariableSize == 4)
								{
									// A 4-byte value goes out as its low word, then its high word:
									// 0x12345678 is written as 0x5678, then 0x1234.
									UInt16 tempWord = (UInt16)(onlineVariable.VariableValue & 0x0000FFFF);
									protocolStreamOffset = completeResponseStream.WriteUInt16(protocolStreamOffset, (ushort)tempWord);
									tempWord = (UInt16)((onlineVariable.VariableValue & 0xFFFF0000) >> 16);
									protocolStreamOffset = completeResponseStream.WriteUInt16(protocolStreamOffset, (ushort)tempWord);
								}
								else if (onlineVariable.VariableSize == 2)
								{
									UInt16 tempWord = (UInt16)(onlineVariable.VariableValue & 0x0000FFFF);
									protocolStreamOffset = completeResponseStream.WriteUInt16(protocolStreamOffset, (ushort)tempWord);
								}
								else if (onlineVariable.VariableSize == 1)
								{
									byte tempByte = (byte)(onlineVariable.VariableValue & 0x000000FF);
									protocolStreamOffset = completeResponseStream.WriteByte(protocolStreamOffset, tempByte);
								}
								else
								{
									// Other sizes are filled with that many zero bytes.
									byte[] tempData = new byte[onlineVariable.VariableSize];
									protocolStreamOffset = completeResponseStream.WriteData(protocolStreamOffset, tempData, onlineVariable.VariableSize);
								}
							}
							catch (Exception)
							{
							}
						}
					}
				}
			}
			// Slicing restarts at the beginning of the stream.
			currentStreamOffset = 0;
		}

		/// <summary>
		/// Returns the next slice and advances the offset. Example: a 230-byte stream gives slices
		/// of 100, 100 and 30 bytes; after the third, the offset reaches 230, which is not below
		/// the length, so it becomes -1 and later calls return null.
		/// </summary>
		private byte[] CreateResponseProtocolFrame()
		{
			byte[] retValue = null;
			
			if (completeResponseStream != null)
			{
				// A finished offset or an empty stream yields null and marks the offset finished.
				if (currentStreamOffset >= 0 && completeResponseStream.Length > 0)
				{
					int bytesToSend = 100;
					if (currentStreamOffset + bytesToSend > completeResponseStream.Length)
					{
						bytesToSend = (int)(completeResponseStream.Length - currentStreamOffset);
					}
					retValue = completeResponseStream.ReadBytes(currentStreamOffset, bytesToSend);
					if (retValue != null)
					{
						currentStreamOffset += bytesToSend;
						if (currentStreamOffset >= completeResponseStream.Length)
						{
							currentStreamOffset = -1;
						}
					}
					else
					{
						currentStreamOffset = -1;
					}
				}
				else
				{
					currentStreamOffset = -1;
				}
			}
			else
			{
				currentStreamOffset = -1;
			}

			return retValue;
		}

		/// <summary> IDisposable implementation </summary>
		public void Dispose()
		{
			// The stream is released here, and the finalizer call is suppressed.
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	
		/// <summary> Dispose </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The stream is null until the first by-list request has been accepted.
				if (completeResponseStream != null)
				{
					completeResponseStream.Dispose();
				}
			}
		}
	}
}
