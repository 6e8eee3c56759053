// Stand-in for the host's firmware update wizard: a plain window that shows the firmware update
// pages (027) one after the other and carries out their commands on the device through the
// utilities component's ts-flash access.
namespace Host
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Syritia.FWUpdate;
    using Syritia.Utilities;

    /// <summary>
    /// Steps the device through the firmware update pages, one command at a time. Each Run shows
    /// the busy label, stores the follow-up in next, then starts a flash command. The flash's
    /// OperationFinished event calls next on the UI thread with the outcome: success runs the
    /// follow-up, failure adds a Close button. Commands from the pages chain further runs.
    /// </summary>
    public class DeviceFirmwareWizard : Form
    {
        private readonly ITsFlashAccess flash;
        private readonly string comPort;
        private readonly Label busy = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        // The command running on the device; its end shows the next page.
        private Action<bool> next;

        public DeviceFirmwareWizard(ITsFlashAccess flash, string comPort)
        {
            this.flash = flash;
            this.comPort = comPort;
            this.Text = "Firmware update";
            this.ClientSize = new Size(650, 400);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.flash.Init(0);
            this.flash.ClearOperationFinishedEvents();
            this.flash.OperationFinished += (sender, e) => this.BeginInvoke((Action)(() => this.next(e.Succeeded)));
            this.Load += (sender, e) => this.Run("Connecting to the device...", () => this.flash.ConnectToBootloader(this.comPort), this.ReadDevice);
        }

        private void Run(string text, Action command, Action then)
        {
            this.ShowPage(this.busy);
            this.busy.Text = text;
            this.next = succeeded =>
            {
                if (succeeded)
                {
                    then();
                }
                else
                {
                    this.busy.Text = text + " failed: the device did not answer.";
                    this.Controls.Add(new Button { Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel });
                }
            };
            command();
        }

        private void ReadDevice()
        {
            this.Run("Reading the device...", this.flash.ReadHardwareInfo, () => this.ShowPage(new FWUpdateSelectPudCtrl(
                this.OnCommand, this.flash.VendorID, this.flash.GroupID, this.flash.FamilyID, this.flash.DeviceID, this.flash.FWVersion1)));
        }

        private void OnCommand(Cmd cmd, object argument)
        {
            switch (cmd)
            {
                case Cmd.Update:
                    this.Run("Updating the firmware...", () => this.flash.UpdateFirmware((string)argument), () =>
                        this.Run("Reading the device...", this.flash.ReadHardwareInfo, () => this.ShowPage(new FWUpdateAfterUpdateCtrl(
                            this.OnCommand, true, this.flash.VendorID, this.flash.GroupID, this.flash.FamilyID, this.flash.DeviceID, this.flash.FWVersion1))));
                    break;
                case Cmd.ResetHardware:
                    this.Run("Resetting the device...", this.flash.ResetPsr, this.Close);
                    break;
                case Cmd.StartOver:
                    this.ReadDevice();
                    break;
            }
        }

        private void ShowPage(Control page)
        {
            this.Controls.Clear();
            this.Controls.Add(page);
            this.ClientSize = page == this.busy ? this.ClientSize : page.Size;
        }
    }
}
