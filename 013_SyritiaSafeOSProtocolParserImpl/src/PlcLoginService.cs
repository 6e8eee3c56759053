/*
 * Answers a login request with a fixed protocol version string. The string is written into a
 * buffer sized exactly to it, and it is also sent to the debug output when a debug object is
 * present.
 */
using Syritia.VirtSafeOSManager;

namespace Syritia.SafeOSProtocolParserImpl
{
    internal class PlcLoginService : BaseSafeOSService
    {
        private const string SafePcosProtocolVersion = "P0300";

        #region Class constructor & destructor #############################################################################################
        private PlcLoginService() { }

        public PlcLoginService(ProtocolDebugObject protocolDebugObject)
        {
            this.protocolDebugObject = protocolDebugObject;
        }
        #endregion ############################################################################################# Class constructor & destructor

        protected override byte[] GetResponse()
        {
            // The buffer length is the constant's character count, five here, and the same count
            // is passed as the field length below, so buffer and field stay in step if the
            // constant is changed.
            byte[] responseData = new byte[PlcLoginService.SafePcosProtocolVersion.Length];
            using (ProtocolStream responseStream = new ProtocolStream(responseData))
            {
                responseStream.WriteString(0, PlcLoginService.SafePcosProtocolVersion, PlcLoginService.SafePcosProtocolVersion.Length);
                // The method returns the stream's buffer rather than returning the local array
                // directly.
                responseData = responseStream.GetBuffer();
            }

            return responseData;
        }

        protected override void WriteDebugResponseInfo()
        {
            base.WriteDebugResponseInfo();

            if (protocolDebugObject != null)
            {
                protocolDebugObject.WriteDebugData(this.ToString(), "\t SafePcosProtocolVersion: " + PlcLoginService.SafePcosProtocolVersion);
            }
        }
    }
}
