/*
 * Runs diagnosis and firmware updates against a device kept in a state file. NewDevice runs
 * ts-flash.exe with TSFLASH_STATE pointing at a new file, then patches that file's text, and the
 * flash access from the AFHost utility service then works on that device. TSFLASH_STATE is
 * process-wide, so each NewDevice call moves later flash access to its own device. Diagnose shows
 * the error state dialog modally, and a 50 ms timer runs each step once the control it names is
 * visible. SelectFile answers the file dialog in the same way.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Syritia.FWUpdate;
using Syritia.ST.AFIntegration;
using Syritia.ST.PsrErrorStateImpl;
using Syritia.ST.PsrErrorStateImpl.UserInterface;
using Syritia.Utilities;
using Syritia.UtlCLibServiceProvider;
using Xunit;

namespace Security.Tests
{
    public class DeviceTests
    {
        /// <summary>
        /// Fetched from AFHost anew on every access, not kept in a field.
        /// </summary>
        private static ITsFlashAccess Flash => ((IUtility)AFHost.GetService(typeof(IUtility))).TsFlashAccess;

        // A device of its own (master on COM1, slaves 1 and 2 of type 161) with the given state changes.
        private static string NewDevice(params string[] replacements)
        {
            // A new directory named by a Guid keeps the devices of different tests apart.
            string dir = Path.Combine(Path.GetTempPath(), "dev-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string state = Path.Combine(dir, "device.state");
            Environment.SetEnvironmentVariable("TSFLASH_STATE", state);
            // WaitForExit makes sure the state file exists before it is read.
            Process.Start(new ProcessStartInfo("ts-flash.exe") { UseShellExecute = false, RedirectStandardOutput = true }).WaitForExit();
            string text = File.ReadAllText(state);
            // replacements come in pairs, old text then new text, so their count must be even.
            for (int i = 0; i < replacements.Length; i += 2)
            {
                // Replace changes every occurrence, so "master.Last Error uC1=ERR: 0x00 (0)"
                // becomes the 0x05 (5) line below.
                text = text.Replace(replacements[i], replacements[i + 1]);
            }

            File.WriteAllText(state, text);
            return dir;
        }

        // Shows the dialog modally; each tick runs the next step once its control is visible.
        private static void Diagnose(string comPort, params KeyValuePair<string, Action<ErrorStateDialog>>[] steps)
        {
            // Bus navigator property 3700 is the base directory with exactly one trailing slash.
            // Device types 1 and 161 get the names Master and DOR that appear in the rows.
            UtlCLibService.Instance.BusNavigatorProperties = new Dictionary<uint, string> { { 3700, AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/" } };
            UtlCLibService.Instance.DeviceTypeNames = new Dictionary<uint, string> { { 1, "Master" }, { 161, "DOR" } };
            int step = 0;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<ErrorStateDialog>().FirstOrDefault();
                // A step runs only while its control exists and is visible. Once step reaches
                // steps.Length the tick does nothing, so no step runs twice.
                if (dialog != null && step < steps.Length && dialog.Controls.Find(steps[step].Key, true)[0].Visible)
                {
                    steps[step++].Value(dialog);
                }
            };
            timer.Start();
            // ShowErrorStateDialog blocks, and the timer keeps ticking inside its modal loop.
            new PsrErrorState(Flash, comPort).ShowErrorStateDialog();
            timer.Dispose();
            // Equal counts show that the dialog reached every expected control.
            Assert.Equal(steps.Length, step);
        }

        private static KeyValuePair<string, Action<ErrorStateDialog>> When(string control, Action<ErrorStateDialog> action)
        {
            return new KeyValuePair<string, Action<ErrorStateDialog>>(control, action);
        }

        private static void Click(ErrorStateDialog dialog, string button)
        {
            ((Button)dialog.Controls.Find(button, true)[0]).PerformClick();
        }

        [Fact]
        public void DiagnosisListsTheMasterAndItsSlavesWithTheirErrorTextsThenResetsTheDevice()
        {
            // Master's uC1 error goes from 0 to 5, slave 2's uC2 error from 0 to 7, and slave 1's
            // uC2 error from 0 to 3.
            string dir = NewDevice("master.Last Error uC1=ERR: 0x00 (0)", "master.Last Error uC1=ERR: 0x05 (5)",
                "slave2.Last Error uC2=ERR: 0x00 (0)", "slave2.Last Error uC2=ERR: 0x07 (7)", "slave1.Last Error uC2=ERR: 0x00 (0)", "slave1.Last Error uC2=ERR: 0x03 (3)");
            string[] rows = null;
            string copied = null;
            bool closedWhileConnected = true;
            // Port "1" is where the device's master is.
            Diagnose("1",
                When("buttonReadStates", dialog => Click(dialog, "buttonReadStates")),
                When("dataGridViewOccurredErrors", dialog =>
                {
                    rows = ((DataGridView)dialog.Controls.Find("dataGridViewOccurredErrors", true)[0]).Rows.Cast<DataGridViewRow>()
                        .Select(row => string.Join("|", row.Cells.Cast<DataGridViewCell>().Select(cell => cell.Value))).ToArray();
                    Click(dialog, "buttonCopyInformation");
                    copied = Clipboard.GetText();
                    dialog.Close();
                    // Close is ignored while connected: the dialog stays visible, so
                    // closedWhileConnected becomes false. buttonClose then brings up the
                    // confirmation box.
                    closedWhileConnected = !dialog.Visible;
                    Click(dialog, "buttonClose");
                }),
                When("checkBoxConfirm", dialog =>
                {
                    ((CheckBox)dialog.Controls.Find("checkBoxConfirm", true)[0]).Checked = true;
                    // With the box checked, buttonClose resets the device, which puts slave 1's
                    // error back to 0x00 in the state file.
                    Click(dialog, "buttonClose");
                }));
            // Each module has two rows: the uC1 error fills the first and the uC2 error the
            // second. Code 7 has no text of its own and shows "Unknown error".
            Assert.Equal(new[]
            {
                "Master|0|0x05 (5)|Input signal discrepancy detected by the first channel", "Master|0||No diagnosis information stored",
                "DOR|1||No diagnosis information stored", "DOR|1|0x03 (3)|Output contact of channel 2 does not open",
                "DOR|2||No diagnosis information stored", "DOR|2|0x07 (7)|Unknown error"
            }, rows);
            // The copied text is tab-separated, with a header line that ends in a tab.
            Assert.StartsWith("Module\tAddress\tError code\tMessage\t" + Environment.NewLine + "Master\t0\t0x05 (5)\tInput signal", copied);
            Assert.False(closedWhileConnected);
            Assert.Contains("slave1.Last Error uC2=ERR: 0x00 (0)", File.ReadAllText(Path.Combine(dir, "device.state")));
        }

        [Fact]
        public void DiagnosisOfADeviceThatDoesNotAnswerShowsTheErrorAndCloses()
        {
            // The master is on COM1, not "2", so reading states shows panelError.
            NewDevice();
            Diagnose("2",
                When("buttonReadStates", dialog => Click(dialog, "buttonReadStates")),
                When("panelError", dialog => dialog.Close()));
        }

        [Fact]
        public void OnlyAPackageForTheDeviceEnablesTheUpdateWhichThenRuns()
        {
            string dir = NewDevice();
            ITsFlashAccess flash = Flash;
            // run executes a command and waits up to 10 s for an OperationFinished event reporting
            // success.
            flash.Init(0);
            var done = new System.Threading.AutoResetEvent(false);
            bool succeeded = false;
            // Removes handlers added earlier, so only this test's handler sees the events.
            flash.ClearOperationFinishedEvents();
            flash.OperationFinished += (s, e) => { succeeded = e.Succeeded; done.Set(); };
            Action<Action> run = command => { command(); Assert.True(done.WaitOne(10000) && succeeded); };
            // Connecting to the bootloader and reading hardware info fill the IDs and FWVersion1
            // that the page is given.
            run(() => flash.ConnectToBootloader("1"));
            run(flash.ReadHardwareInfo);

            var commands = new List<object>();
            // The page's callback records each command and its argument as one string.
            var page = new FWUpdateSelectPudCtrl((cmd, argument) => commands.Add(cmd + " " + argument), flash.VendorID, flash.GroupID, flash.FamilyID, flash.DeviceID, flash.FWVersion1);
            var form = new Form();
            form.Controls.Add(page);
            form.Show();
            string other = Path.Combine(dir, "io.pud");
            // io.pud names other IDs, and invalid.pud holds only a version; the OK button must be
            // disabled for both and enabled only for the shipped Device.pud.
            File.WriteAllText(other, "Vendor-ID: 1\nGroup-ID: 3\nFamily-ID: 16\nDevice-ID: 161\n");
            string invalid = Path.Combine(dir, "invalid.pud");
            File.WriteAllText(invalid, "FW-Version: V1.3.0\n");
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Firmware", "Device.pud");
            var enabled = new List<bool>();
            foreach (string package in new[] { other, invalid, shipped })
            {
                SelectFile(page, package);
                enabled.Add(page.Controls.Find("OKButton", true)[0].Enabled);
            }

            Assert.Equal(new[] { false, false, true }, enabled);
            ((Button)page.Controls.Find("OKButton", true)[0]).PerformClick();
            ((Button)page.Controls.Find("cancelButton", true)[0]).PerformClick();
            form.Dispose();
            // OK sends "Update" with the package path, and cancel sends "ResetHardware" with an
            // empty argument.
            Assert.Equal(new[] { "Update " + shipped, "ResetHardware " }, commands);

            // The update itself goes through flash directly, and the version read back afterwards
            // is checked.
            run(() => flash.UpdateFirmware(shipped));
            run(flash.ReadHardwareInfo);
            Assert.Equal("V1.3.0", flash.FWVersion1);
        }

        // Clicks the page's browse button and enters the path in the file dialog.
        private static void SelectFile(Control page, string path)
        {
            // Each tick looks at every open form except the page's own and takes the first one
            // that has an editable combo box and an Open button (ampersands removed). It types the
            // path, clicks Open and stops the timer.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(open => open != page.FindForm()).ToArray())
                {
                    Control[] all = All(dialog).ToArray();
                    ComboBox name = all.OfType<ComboBox>().FirstOrDefault(box => box.DropDownStyle == ComboBoxStyle.DropDown);
                    Button open = all.OfType<Button>().FirstOrDefault(button => button.Text.Replace("&", string.Empty) == "Open");
                    if (name == null || open == null)
                    {
                        continue;
                    }

                    name.Text = path;
                    open.PerformClick();
                    timer.Stop();
                }
            };
            timer.Start();
            ((Button)page.Controls.Find("pudFileBrowse", true)[0]).PerformClick();
            timer.Dispose();
        }

        private static IEnumerable<Control> All(Control parent)
        {
            // Yields every descendant depth-first, each control before its own children.
            return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));
        }
    }
}
