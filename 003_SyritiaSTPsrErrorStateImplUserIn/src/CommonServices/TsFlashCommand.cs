namespace Syritia.ST.CommonServices.PsrTrisafe
{
    /// <summary>
    /// The steps of the error state dialog's device reading.
    /// </summary>
    public enum TsFlashCommand
    {
        // First: the dialog's step starts as the default value, which must mean "nothing pending".
        Undefined,
        ConnectMaster,
        ReadInfoMaster,
        ReadSlaveAddresses,
        ConnectSlave,
        ReadInfoSlave,
        ResetHardware,
        Disconnect,
        ReconnectMaster,
        Error
    }
}
