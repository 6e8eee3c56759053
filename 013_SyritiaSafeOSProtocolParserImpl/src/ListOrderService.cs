/*
 * Handles a three-byte list-order request made of list type, list id and an action byte. Actions
 * 1, 2 and 3 map to activate, deactivate and delete, and any other value fails the parse. On a
 * parsed delete with a handler present, it replaces the PLC status data's online-variables list
 * with an empty list. Activate and deactivate change nothing. The response is a new two-byte
 * array.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Syritia.VirtSafeOSManager;

namespace Syritia.SafeOSProtocolParserImpl
{
	internal class ListOrderService : BaseSafeOSService
	{
		private SafePcosProtocolHandler protocolHandler;
		private Byte listType;
		private Byte listId;
		/// <summary>
		/// Set on every parse; Unknown marks an action byte outside 1 to 3.
		/// </summary>
		private ListAction action;
		
		// private ctor: avoid inadvertant usage of "new"
		private ListOrderService()
		{
		}

		//==Constructor=========================================================
		public ListOrderService(SafePcosProtocolHandler protocolHandler, ProtocolDebugObject protocolDebugObject)
		{
			this.protocolHandler = protocolHandler;
			this.protocolDebugObject = protocolDebugObject;
		}

		protected override bool ParseProtocol(byte[] request)
		{
			bool parseStatus = false;

			using (ProtocolStream protocolStream = new ProtocolStream(request))
			{
				long protocolStreamOffset = 0;

				listType = protocolStream.ReadByte(protocolStreamOffset);
				protocolStreamOffset += 1;

				listId = protocolStream.ReadByte(protocolStreamOffset);
				protocolStreamOffset += 1;

				byte act = protocolStream.ReadByte(protocolStreamOffset);
				protocolStreamOffset += 1;

				// Example: an action byte of 0x03 maps to Delete; 0x07 maps to Unknown, so
				// parseStatus ends up false.
				switch (act)
				{
					case 0x01:
						action = ListAction.Activate;
						break;
					case 0x02:
						action = ListAction.Deactivate;
						break;
					case 0x03:
						action = ListAction.Delete;
						break;
					default:
						action = ListAction.Unknown;
						break;
				}

				if (action != ListAction.Unknown)
				{
					parseStatus = true;
				}
				else
				{
					parseStatus = false;
				}
			}

			// Side effects run only after a successful parse and only when a handler was supplied.
			if (parseStatus)
			{
				if (protocolHandler != null)
				{
					switch (action)
					{
						case ListAction.Unknown:
							break;
						case ListAction.Activate:
							break;
						case ListAction.Deactivate:
							break;
						case ListAction.Delete:
							// Delete clears the online variables by installing a fresh empty list,
							// whatever listType and listId were sent.
							protocolHandler.PlcStatusData.SetOnlineVariablesList(new System.Collections.Generic.List<IPlcOnlineVariable>());
							break;
						default:
							break;
					}
				}
			}

			return parseStatus;
		}
	
		/// <summary>
		/// Returns two zero bytes, whichever action was parsed.
		/// </summary>
		protected override byte[] GetResponse()
		{
			byte[] retVal;

			byte[] responseProtocol = new byte[2];
			retVal = responseProtocol;

			return retVal;
		}

		/// <summary>
		/// Logs the list type and list id from the last parse.
		/// </summary>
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
	}
}
