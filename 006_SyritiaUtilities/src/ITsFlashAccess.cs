using System;
using System.Collections.Generic;

namespace Syritia.Utilities
{
    /// <summary>
    /// Access to the device firmware and bootloader through the ts-flash tool. Each command runs
    /// in the background and ends with OperationFinished.
    /// </summary>
    public interface ITsFlashAccess
    {
        event EventHandler<TsFlashEventArgs> OperationFinished;

        string VendorID { get; }

        string GroupID { get; }

        string FamilyID { get; }

        string DeviceID { get; }

        string FWVersion1 { get; }

        string FWVersion2 { get; }

        uint DeviceIDBootloaderConnection { get; }

        IEnumerable<string> SlavesAddressList { get; }

        string ErrorCodeChannel1 { get; }

        string ErrorCodeChannel2 { get; }

        void ConnectToBootloader(string comString);

        void ConnectToSlaveBootloader(string comString);

        void ReadHardwareInfo();

        void UpdateFirmware(string pudPath);

        void FormatConfstick();

        void ResetPsr();

        void Init(uint currentDeviceId);

        void ClearOperationFinishedEvents();
    }
}
