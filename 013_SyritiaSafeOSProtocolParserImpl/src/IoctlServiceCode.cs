namespace Syritia.SafeOSProtocolParserImpl
{
    /// <summary>
    /// The PCOS services that ask for variable values (as SafePcosConstants registers them):
    /// by the list just sent, or the rest of the values still to send.
    /// </summary>
    internal enum IoctlServiceCode : byte
    {
        SendStatusDataRequestAll = SafePcosConstants.SendMoreListDataService,
        SendStatusDataRequestByList = SafePcosConstants.SendStatusDataService,
    }
}
