/*
 * Defines four list action values, with zero reserved for Unknown.
 */
namespace Syritia.SafeOSProtocolParserImpl
{
    internal enum ListAction
    {
        Unknown = 0,
        Activate = 1,
        Deactivate = 2,
        Delete = 3
    }
}
