// The host's entries for the utilities component (006): its device tool access, and the simulation
// start and stop of 026's frame (its ConnectSimulationEvents, StartSimulation, StopSimulation). At exit
// the host ends the component framework (011's AFHost.Terminate), after the add-ins are disconnected.
namespace Host
{
    using System;
    using System.Windows.Forms;
    using Syritia.ST.AFIntegration;
    using Syritia.Utilities;

    public partial class MainForm
    {
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            AFHost.Terminate();
        }

        partial void AddUtilityJobs()
        {
            IEasySim simulation = ((IUtility)AFHost.GetService(typeof(IUtility))).Simulation;
            simulation.UnexpectedStop += (sender, e) => this.BeginInvoke((Action)(() => this.StatusText = "Simulation stopped unexpectedly"));
            this.AddJob("Simulation", "Start", () =>
            {
                simulation.Start();
                this.StatusText = "Simulation running";
            });
            this.AddJob("Simulation", "Stop", () =>
            {
                simulation.Stop();
                this.StatusText = "Simulation stopped";
            });

            // Connects to the bootloader on COM1, then reads and shows the device's hardware info.
            this.AddJob("Utility", "Device info", () =>
            {
                ITsFlashAccess flash = ((IUtility)AFHost.GetService(typeof(IUtility))).TsFlashAccess;
                flash.Init(0);
                flash.ClearOperationFinishedEvents();
                bool connected = false;
                flash.OperationFinished += (sender, e) => this.BeginInvoke((Action)(() =>
                {
                    if (!e.Succeeded)
                    {
                        this.StatusText = "Device info: the device did not answer";
                    }
                    else if (!connected)
                    {
                        connected = true;
                        flash.ReadHardwareInfo();
                    }
                    else
                    {
                        this.StatusText = "Device info read";
                        this.ShowDocument("Device info", new TextBox
                        {
                            Multiline = true,
                            ReadOnly = true,
                            Text = string.Join(Environment.NewLine, new[]
                            {
                                "Vendor-ID: " + flash.VendorID, "Group-ID: " + flash.GroupID, "Family-ID: " + flash.FamilyID,
                                "Device-ID: " + flash.DeviceID, "FW-Version uC1: " + flash.FWVersion1, "FW-Version uC2: " + flash.FWVersion2,
                                "Last Error uC1: " + flash.ErrorCodeChannel1, "Last Error uC2: " + flash.ErrorCodeChannel2
                            })
                        });
                    }
                }));
                this.StatusText = "Device info: connecting to the bootloader on COM1...";
                flash.ConnectToBootloader("1");
            });
        }
    }
}
