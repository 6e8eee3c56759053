using System;

namespace Syritia.SafeOSProtocolParserImpl
{
    /// <summary>
    /// Template for services. It resets state, parses, and builds either the subclass reply or the
    /// negative reply, with optional tracing.
    /// </summary>
    internal class BaseSafeOSService : Syritia.SafeOSProtocolParser.IBaseSafeOSService
	{
		#region Private consts

		private const int NegativeResponseSize = SafeOSConstants.SafeOSNegativeResponseProtocolSize;

		#endregion

		#region Protected fields

		/// <summary>
		/// If protocol contains service code, write it in this field.
		/// This member can be used in case of negative response: the service code is needed.
		/// </summary>
		protected ushort serviceCode;

		/// <summary>
		/// If response frame can be created, write the complete response frame size in this field.
		/// This member can be used in case of negative response: we need to know the response length.
		/// </summary>
		protected uint responseProtocolLength;

		/// <summary>
		/// If response frame can be created, write the response service code in this field.
		/// This member can be used in case of negative response
		/// </summary>
		protected ushort responseServiceCode;

		protected ushort resultCode;

		protected ushort additionalErrorInfo;

        protected ProtocolDebugObject protocolDebugObject;

		#endregion
		
		#region Protected virtual methods

		protected virtual void InitProtocolData()
		{
			this.serviceCode = 0;
			this.responseProtocolLength = 0;
			this.responseServiceCode = 0;
			this.resultCode = 0;
			this.additionalErrorInfo = 0;
		}

		#endregion

		#region Public methods
		public byte[] ProcessRequest(byte[] request)
		{
			// Runs on every call so the negative reply never carries codes from an earlier
			// request.
			InitProtocolData();

			bool protocolOk = false;

			if (request != null)
			{
                if (protocolDebugObject != null)
                {
                    protocolDebugObject.WriteDebugData(ToString(), BitConverter.ToString(request), "REQ");
                }

				// parse protocol request
				protocolOk = this.ParseProtocol(request);

				// write debugging information
                if (protocolDebugObject != null)
				{
					WriteDebugRequestInfo();
				}
			}
			else
			{
				protocolOk = false;
			}

			byte[] response = null;

			// create typical specific positive response or
			// create negative response because of failure or other error
			if (protocolOk)
			{
				response = this.GetResponse();
			}
			else
			{
				// Uses serviceCode, resultCode and additionalErrorInfo as set during
				// ParseProtocol; all are zero if the request was null.
				response = CreateNegativeResponse();
			}

			// write debugging information
			if (protocolDebugObject != null)
			{
				WriteDebugResponseInfo();

                if (response != null)
                {
                    protocolDebugObject.WriteDebugData(ToString(), BitConverter.ToString(response), "RESP");
                }
			}

			return response;
		}
		#endregion

		#region Protected virtual methods

		protected virtual bool ParseProtocol(byte[] request)
		{
			return true;
		}

		protected virtual byte[] GetResponse()
		{
			return null;
		}

		/// <summary>
		/// Builds the 8-byte big-endian reply: reply code, remaining length 2, result code, extra
		/// info. Each write starts at the position the previous one returned.
		/// </summary>
		protected byte[] CreateNegativeResponse()
		{
			byte[] negativeResponse = null;

			using (ProtocolStream negativeResponseStream = new ProtocolStream(NegativeResponseSize))
			{
				// responseServiceCode = serviceCode | negativeResponseBit
				long byteConter = 0;
				this.responseServiceCode = (ushort)(serviceCode | SafeOSConstants.ServiceCodeAnswerBitMask);
				byteConter = negativeResponseStream.WriteUInt16(byteConter, this.responseServiceCode);

				// additionalDataLength
				const ushort additionalDataLength = NegativeResponseSize - 6;
				byteConter = negativeResponseStream.WriteUInt16(byteConter, additionalDataLength);

				byteConter = negativeResponseStream.WriteUInt16(byteConter, this.resultCode);
				byteConter = negativeResponseStream.WriteUInt16(byteConter, this.additionalErrorInfo);

				negativeResponse = negativeResponseStream.GetBuffer();
			}

			return negativeResponse;
		}
		#endregion

		#region Protected debug methods

		protected virtual void WriteDebugRequestInfo()
		{
			if (protocolDebugObject != null)
			{
				protocolDebugObject.WriteDebugData(ToString(), 
					string.Format(
						System.Globalization.CultureInfo.CurrentCulture, 
						"\t serviceCode: {0:X04}",
						this.serviceCode));
			}
		}

		protected virtual void WriteDebugResponseInfo()
		{
            if (protocolDebugObject != null)
			{
                protocolDebugObject.WriteDebugData(this.ToString(), "--->");

                protocolDebugObject.WriteDebugData(ToString(),
					string.Format(
						System.Globalization.CultureInfo.CurrentCulture,
						"\t responseServiceCode: {0:X04}",
						responseServiceCode ));

                protocolDebugObject.WriteDebugData(ToString(),
					string.Format(
						System.Globalization.CultureInfo.CurrentCulture,
						"\t responseProtocolLength: {0}",
						responseProtocolLength));

                protocolDebugObject.WriteDebugData(ToString(),
					string.Format(
						System.Globalization.CultureInfo.CurrentCulture,
						"\t resultCode: {0:X04}",
						resultCode));

                protocolDebugObject.WriteDebugData(ToString(),
					string.Format(
						System.Globalization.CultureInfo.CurrentCulture,
						"\t additionalErrorInfo: {0:X04}",
						additionalErrorInfo ));
			}
		}

		#endregion

		#region object type name

		public override string ToString()
		{
			return this.GetType().ToString();
		}
        #endregion

	}
}
