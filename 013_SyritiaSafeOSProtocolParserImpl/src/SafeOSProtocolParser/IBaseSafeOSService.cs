namespace Syritia.SafeOSProtocolParser
{
    /// <summary>
    /// One service of the SafeOS protocol: a request body in, its reply body out.
    /// </summary>
    public interface IBaseSafeOSService
    {
        byte[] ProcessRequest(byte[] request);
    }
}
