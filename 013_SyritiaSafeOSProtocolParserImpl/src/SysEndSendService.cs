/*
 * Acknowledges an end-of-send request with a constant two-byte zero reply that depends on no
 * stored state.
 */
namespace Syritia.SafeOSProtocolParserImpl
{
    internal class SysEndSendService : BaseSafeOSService
    {
        #region Class constructor & destructor #############################################################################################
        private SysEndSendService() { }

        public SysEndSendService(ProtocolDebugObject protocolDebugObject)
        {
            this.protocolDebugObject = protocolDebugObject;
        }
        #endregion ############################################################################################# Class constructor & destructor

        protected override byte[] GetResponse()
        {
            byte[] returnData = null;

            // A new array is built on every call, so a caller that changes the returned bytes
            // cannot affect later replies.
            byte[] responseData = { 0x00, 0x00 };
            returnData = responseData;

            return returnData;
        }
    }
}
