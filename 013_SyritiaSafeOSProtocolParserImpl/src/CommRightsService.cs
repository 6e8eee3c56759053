/*
 * Parses a communication-rights request and builds the matching response. The request holds a
 * service code, a block length, an access code, a 16-byte GUID, and a username and hostname, each
 * preceded by a word count. GetResponse reads the fields that ParseProtocol fills, so it needs a
 * successful parse first: username and hostname stay null until then. For the login access code it
 * takes the user id held by the shared SafeOSProtocolHandler, increments it, stores it back and
 * resets the handler's message counter. Every other access code just echoes the id it read.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;

namespace Syritia.SafeOSProtocolParserImpl
{
	internal class CommRightsService : BaseSafeOSService
	{
		/// <summary>
		/// The GUID occupies this many bytes directly after the access code, at request offsets 6
		/// to 21.
		/// </summary>
		private const int GuidLength = 16;
		private const int UsernameLength = 128; // Max. username length in Byte
		private const int HostnameLength = 256; // Max. hostname length in Byte
		/// <summary>
		/// These access codes are matched against accessCode in GetResponse. Only the login code
		/// changes state on the handler.
		/// </summary>
		private const UInt16 LoginAccessCode = 0x0001;
		private const UInt16 LogoutAccessCode = 0x0002;
		private const UInt16 GetUserAccessCode = 0x0004;
		//==Private fields======================================================
		private UInt16 accessCode;
		private byte[] guid;
		private byte[] username;
		private byte[] hostname;
		/// <summary>
		/// After parsing, these hold byte counts: the word count from the wire, doubled. They are
		/// halved back to word counts when written to the response or logged.
		/// </summary>
		private UInt16 usernameLength;
		private UInt16 hostnameLength;
		/// <summary>
		/// Read from the request but used only for debug output; it is not checked against the
		/// actual field sizes.
		/// </summary>
		private UInt16 requestParameterBlockLength;
		/// <summary>
		/// Set in GetResponse to the response length minus the 4 bytes of service code and block
		/// length, in 16-bit words.
		/// </summary>
		private UInt16 responseParameterBlockLengthInWords;
		/// <summary>
		/// Refreshed from the handler in each GetResponse. When there is no handler, it keeps its
		/// previous value, which is 0 after InitProtocolData.
		/// </summary>
		private UInt16 currentUserId;
		private SafeOSProtocolHandler safeOSProtocolHandler;

		//==Constructor=========================================================
		private CommRightsService()
		{
		}

		public CommRightsService(SafeOSProtocolHandler safeOSProtocolHandler, ProtocolDebugObject protocolDebugObject)
		{
			// Both branches store the argument unchanged, so a null handler simply disables the
			// user-id and message-counter updates.
			if (safeOSProtocolHandler != null)
			{
				this.safeOSProtocolHandler = safeOSProtocolHandler;
			}
			else
			{
				this.safeOSProtocolHandler = null;
			}
			this.protocolDebugObject = protocolDebugObject;
		}

		//==Protected Methods (Overrides)=======================================
		protected override void InitProtocolData()
		{
			accessCode = 0;
			guid = new byte[GuidLength];
			usernameLength = 0;
			hostnameLength = 0;
			requestParameterBlockLength = 0;
			currentUserId = 0;
			responseParameterBlockLengthInWords = 0;
		}

		/// <summary>
		/// Reads fields in a fixed order, advancing the offset by each field's width. Example:
		/// after the GUID the offset is 22; a username word count of 5 gives 10 bytes at offset 24,
		/// so the hostname count sits at 34 and the hostname starts at 36. A non-null request
		/// always yields true, and only null yields false.
		/// </summary>
		protected override bool ParseProtocol(byte[] request)
		{
			bool parseStatus = false;

			if (request != null)
			{
				using (ProtocolStream protocolStream = new ProtocolStream(request))
				{
					long protocolStreamOffset = 0;

					// Service Code
					serviceCode = protocolStream.ReadUInt16(protocolStreamOffset);
					protocolStreamOffset += 2;

					// Request parameters block length
					requestParameterBlockLength = protocolStream.ReadUInt16(protocolStreamOffset);
					protocolStreamOffset += 2;

					// Access Code
					accessCode = protocolStream.ReadUInt16(protocolStreamOffset);
					protocolStreamOffset += 2;

					// GUID
					guid = protocolStream.ReadBytes(protocolStreamOffset, GuidLength);
					protocolStreamOffset += GuidLength;

					// Username length
					usernameLength = protocolStream.ReadUInt16(protocolStreamOffset);
					// usernameLength is a UInt16, so the doubling below keeps only the low 16
					// bits: a count above 32767 wraps.
					protocolStreamOffset += 2;

					// Hinweis: Längenfeld liefert Anzahl der Wörter!
					usernameLength *= 2; // usernameLength = length (Unicode) * 2

					// Username string
					username = new byte[usernameLength];
					// The bytes are UTF-16 text, as the debug output decodes them with
					// Encoding.Unicode.
					username = protocolStream.ReadBytes(protocolStreamOffset, usernameLength);

					protocolStreamOffset += usernameLength;

					// Hostname length
					hostnameLength = protocolStream.ReadUInt16(protocolStreamOffset);
					protocolStreamOffset += 2;

					// Hinweis: Längenfeld liefert Anzahl der Wörter!
					hostnameLength *= 2; // hostnameLength = length (Unicode) * 2

					// Hostname string
					hostname = new byte[hostnameLength];
					hostname = protocolStream.ReadBytes(protocolStreamOffset, hostnameLength);

					protocolStreamOffset += hostnameLength;

					parseStatus = true;
				}
			}
			else
			{
				parseStatus = false;
			}

			return parseStatus;
		}

		protected override byte[] GetResponse()
		{
			// The 12 bytes are the six 16-bit fields written below before the username: service
			// code, block length, result code, access code, user id and username count. The other
			// 2 bytes are the hostname count. Example: a 10-byte username and an 8-byte hostname
			// give 12 + 10 + 2 + 8 = 32 bytes.
			int responseProtocolLength = 12 + username.Length + 2 + hostname.Length;
			byte[] responseProtocol = new byte[responseProtocolLength];
						
			// The response code is the request code with the high bit set, for example 0x0012
			// becomes 0x8012.
			responseServiceCode = (UInt16)(serviceCode | 0x8000);
			resultCode = 0;

			// The count excludes the service code and the length field itself. Continuing the
			// example, (32 - 2 - 2) / 2 = 14 words.
			responseParameterBlockLengthInWords = (UInt16)((responseProtocolLength - 2 - 2) / 2);

			// Get current user id from safeOSProtocolHandler and increment it before setting it again.
			if (safeOSProtocolHandler != null)
			{
				// The id lives on the shared handler, so logins keep counting from whatever value
				// the handler currently holds.
				currentUserId = safeOSProtocolHandler.CurrentUserIdentification;
			}

			switch (accessCode)
			{
				case LoginAccessCode:
					// A UInt16 increment, so 65535 wraps to 0.
					currentUserId++;
					if (safeOSProtocolHandler != null)
					{
						safeOSProtocolHandler.CurrentUserIdentification = currentUserId;
						// A new login restarts the handler's message counter along with the new
						// user id.
						safeOSProtocolHandler.CurrentMessageCounter = 0;
					}
					break;

				// Logout, 0x0003 and get-user leave the handler untouched; the response still
				// carries the id read above.
				case LogoutAccessCode:
					break;

				case 0x0003:
					break;

				case GetUserAccessCode:
					break;

			}
			
			// Each Write call returns the offset after what it wrote, which then feeds the next
			// call.
			using (ProtocolStream protocolStream = new ProtocolStream(responseProtocol))
			{
				long responseProtocolStreamOffset = 0;

				// Service Code
				responseProtocolStreamOffset = protocolStream.WriteUInt16(responseProtocolStreamOffset, responseServiceCode);

				// Response parameters block length
				responseProtocolStreamOffset = protocolStream.WriteUInt16(responseProtocolStreamOffset, responseParameterBlockLengthInWords);
								
				// Result code
				responseProtocolStreamOffset = protocolStream.WriteUInt16(responseProtocolStreamOffset, resultCode);
				
				// Access Code
				responseProtocolStreamOffset = protocolStream.WriteUInt16(responseProtocolStreamOffset, accessCode);

				// User Id
				responseProtocolStreamOffset = protocolStream.WriteUInt16(responseProtocolStreamOffset, currentUserId);
				
				// Username length
				responseProtocolStreamOffset = protocolStream.WriteUInt16(responseProtocolStreamOffset, (ushort)(usernameLength / 2));
				
				// Username
				responseProtocolStreamOffset = protocolStream.WriteData(responseProtocolStreamOffset, username, usernameLength);
				
				// Hostname length
				responseProtocolStreamOffset = protocolStream.WriteUInt16(responseProtocolStreamOffset, (ushort)(hostnameLength / 2));
				
				// Hostname
				responseProtocolStreamOffset = protocolStream.WriteData(responseProtocolStreamOffset, hostname, hostnameLength);
				
				responseProtocol = protocolStream.GetBuffer();
			}
			
			return responseProtocol;
		}

		/// <summary>
		/// Lengths are logged as word counts, halved back from the stored byte counts.
		/// </summary>
		protected override void WriteDebugRequestInfo()
		{
			//Base class implementation
			base.WriteDebugRequestInfo();

			if (protocolDebugObject != null)
			{
				protocolDebugObject.WriteDebugData(ToString(), String.Format(CultureInfo.CurrentCulture, "\t\t requestParameterBlockLength: {0:X04}", requestParameterBlockLength));
				protocolDebugObject.WriteDebugData(ToString(), String.Format(CultureInfo.CurrentCulture, "\t\t accessCode: {0:X04}", accessCode));
				if (guid != null) protocolDebugObject.WriteDebugData(ToString(), String.Format(CultureInfo.CurrentCulture, "\t\t guid: {0}", BitConverter.ToString(guid)));
				protocolDebugObject.WriteDebugData(ToString(), String.Format(CultureInfo.CurrentCulture, "\t\t usernameLength: {0:X04}", (UInt16)(usernameLength / 2)));
				if (username != null) protocolDebugObject.WriteDebugData(ToString(), String.Format(CultureInfo.CurrentCulture, "\t\t username: {0} ({1})", BitConverter.ToString(username), Encoding.Unicode.GetString(username)));
				protocolDebugObject.WriteDebugData(ToString(), String.Format(CultureInfo.CurrentCulture, "\t\t hostnameLength: {0:X04}", (UInt16)(hostnameLength / 2)));
				if (username != null) protocolDebugObject.WriteDebugData(ToString(), String.Format(CultureInfo.CurrentCulture, "\t\t hostname: {0} ({1})", BitConverter.ToString(hostname), Encoding.Unicode.GetString(hostname)));
			}
		}

		/// <summary>
		/// Logs the computed block length and user id together with the echoed request fields.
		/// </summary>
		protected override void WriteDebugResponseInfo()
		{
			//Base class implementation
			base.WriteDebugResponseInfo();

			if (protocolDebugObject != null)
			{
				protocolDebugObject.WriteDebugData(ToString(), String.Format(CultureInfo.CurrentCulture, "\t\t responseParameterBlockLengthInWords: {0:X04}", responseParameterBlockLengthInWords));
				protocolDebugObject.WriteDebugData(ToString(), String.Format(CultureInfo.CurrentCulture, "\t\t accessCode: {0:X04}", accessCode));
				protocolDebugObject.WriteDebugData(ToString(), String.Format(CultureInfo.CurrentCulture, "\t\t currentUserId: {0:X04}", currentUserId));
				protocolDebugObject.WriteDebugData(ToString(), String.Format(CultureInfo.CurrentCulture, "\t\t usernameLength: {0:X04}", (UInt16)(usernameLength / 2)));
				if (username != null) protocolDebugObject.WriteDebugData(ToString(), String.Format(CultureInfo.CurrentCulture, "\t\t username: {0} ({1})", BitConverter.ToString(username), Encoding.Unicode.GetString(username)));
				protocolDebugObject.WriteDebugData(ToString(), String.Format(CultureInfo.CurrentCulture, "\t\t hostnameLength: {0:X04}", (UInt16)(hostnameLength / 2)));
				if (username != null) protocolDebugObject.WriteDebugData(ToString(), String.Format(CultureInfo.CurrentCulture, "\t\t hostname: {0} ({1})", BitConverter.ToString(hostname), Encoding.Unicode.GetString(hostname)));
			}
		}
	}
}
