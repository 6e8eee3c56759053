/*
 * Replies to a PLC logout with a new, zero-filled two-byte response. It overrides only GetResponse
 * and keeps the debug object.
 */
namespace Syritia.SafeOSProtocolParserImpl
{
	internal class PlcLogoutService : BaseSafeOSService
	{
		// private ctor: avoid inadvertant usage of "new"
		private PlcLogoutService()
		{
		}

		//==Constructor=========================================================
		public PlcLogoutService(ProtocolDebugObject protocolDebugObject)
		{
			//protocol parameters
			this.protocolDebugObject = protocolDebugObject;
		}

		protected override byte[] GetResponse()
		{
			byte[] retVal;

			byte[] responseProtocol = new byte[2];
			retVal = responseProtocol;

			return retVal;
		}
	}
}
