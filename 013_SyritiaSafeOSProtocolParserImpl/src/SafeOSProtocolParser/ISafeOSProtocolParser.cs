namespace Syritia.SafeOSProtocolParser
{
    using Syritia.VirtSafeOSManager;

    /// <summary>
    /// Answers the engineering tool's SafeOS frames as a safety controller, from the given status data.
    /// </summary>
    public interface ISafeOSProtocolParser
    {
        void Initialize(IPlcStatusData plcStatusData);

        byte[] ProcessRequest(byte[] request);
    }
}
