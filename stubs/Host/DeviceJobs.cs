// The host's entries for the device jobs: the error state diagnosis (003) and the firmware update
// wizard (027), both on the device at COM1 through the utilities component's ts-flash access.
namespace Host
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Syritia.ST.AFIntegration;
    using Syritia.ST.PsrErrorStateImpl;
    using Syritia.Utilities;
    using Syritia.UtlCLibServiceProvider;

    public partial class MainForm
    {
        partial void AddDeviceJobs()
        {
            string start = Path.GetDirectoryName(typeof(MainForm).Assembly.Location);

            // What the host's bus navigator knows: the device description folder (with the
            // ErrorMessages texts) and the names of the device types.
            UtlCLibService service = UtlCLibService.Instance;
            service.BusNavigatorProperties = service.BusNavigatorProperties ?? new Dictionary<uint, string>();
            service.BusNavigatorProperties[3700] = start + Path.DirectorySeparatorChar;
            service.DeviceTypeNames = service.DeviceTypeNames ?? new Dictionary<uint, string>();
            service.DeviceTypeNames[1] = "Safety module";
            service.DeviceTypeNames[2] = "Safety module";
            service.DeviceTypeNames[161] = "DOR I/O module";
            service.DeviceTypeNames[193] = "DIO I/O module";

            this.AddJob("Device", "Diagnosis", () =>
                new PsrErrorState(((IUtility)AFHost.GetService(typeof(IUtility))).TsFlashAccess, "1").ShowErrorStateDialog());
            this.AddJob("Device", "Firmware update", () =>
                new DeviceFirmwareWizard(((IUtility)AFHost.GetService(typeof(IUtility))).TsFlashAccess, "1").ShowDialog(this));
        }
    }
}
