using System.Collections.Generic;

namespace Syritia.ST.CommonServices.PsrTrisafe
{
    /// <summary>
    /// Access to a safety module (the master, address 0) and its I/O slaves for the error state
    /// dialog. Each command runs in the background and ends with IErrorStateDialog.ActionFinished.
    /// </summary>
    public interface IPsrFlashAccess
    {
        bool IsConnected { get; }

        uint CurrentDeviceId { get; }

        IEnumerable<string> SlavesAddressList { get; }

        string ErrorCodeChannel1 { get; }

        string ErrorCodeChannel2 { get; }

        void ConnectToPsr(uint deviceId);

        void ChangeConnection(uint deviceId);

        void ReadHardwareInfo();

        void ReadSlaveAddresses();

        string PsrDeviceId();

        void ResetPsr();

        void DisconnectFromPsr();
    }
}
