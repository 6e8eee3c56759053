extern alias GeWrapper;
extern alias MainApp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BusNavHwEdit;
using PLCDriver;
using Syritia.ST.Graphic;
using Syritia.Utilities;
using ToolBox;
using Xunit;

namespace Security.Tests
{
    // The managed entries of the C++/CLI parts 012, 018 and 026 that run without their native half.
    public unsafe class CppHostTests
    {
        // A native object of the given size whose int slots at the given offsets hold GCHandles to the targets.
        private static byte* Native(int size, params (int offset, object target)[] slots)
        {
            byte* p = (byte*)Marshal.AllocHGlobal(size);
            foreach (var slot in slots)
                *(int*)(p + slot.offset) = (int)GCHandle.ToIntPtr(GCHandle.Alloc(slot.target));
            return p;
        }

        [Fact]
        public void SourceAddressDialogReturnsThePickedAddress()
        {
            // 4 address bits, 2 satellite bits: short addresses 1..15, multiple 4; 12 preselects 3.
            using (var dialog = new InputDialog(4, 2, 12))
            using (var timer = new Timer { Interval = 50 })
            {
                uint? preselected = null;
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    preselected = dialog.SourceAddress;
                    ((ComboBox)dialog.Controls["cmbSourceAddress"]).SelectedItem = 5u;
                    Assert.Equal("0x0005", dialog.Controls["txtHexVal"].Text);
                    ((Button)dialog.Controls["btnOk"]).PerformClick();
                };
                timer.Start();
                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                Assert.Equal(12u, preselected);
                Assert.Equal(20u, dialog.SourceAddress);
            }
        }

        [Fact]
        public void UsbStationTableHasOnlyTheHeaderWithoutAnAdapter()
        {
            var topology = new CBusTopology();
            topology.GetStationList().Add(new CBusStation { StationNo = 1, DeviceName = "Dev" });
            int[] widths = new CHWBusCtr(topology).CreateDeviceTable(out string[] cells, out List<CBusStation> stations);
            Assert.Empty(stations);
            Assert.Equal(7, cells.Length);
            Assert.Equal("Station No", cells[0]);
            Assert.Equal(new string(' ', 10) + "Device Name", cells[1]);
            Assert.Equal(new[] { 10, 11, 11, 9, 12, 19, 13, 0 }, widths);
            Assert.Null(new CHWBusCtr(null).CreateDeviceTable(out cells, out stations));
        }

        [Fact]
        public void Rs485StationTableHasOneRowPerNamedStation()
        {
            var topology = new CBusTopology();
            topology.GetStationList().Add(new CBusStation { StationNo = 2, DeviceName = "Dev", DeviceNameKana = "K", Category = "V", Name = "P", ModelType = "M", ManufacturerSerial = "S", ProductType = 0x11, IsLoopOut = true });
            topology.GetStationList().Add(new CBusStation { StationNo = 3 });
            new CRS485ProCtr(topology).CreateDeviceTable(out string[] cells, true, true);
            Assert.Equal(13, cells.Length);
            Assert.Equal(new[] { "2", "Dev", "K" }, new[] { cells[0], cells[1], cells[2] });
            Assert.True(topology.GetStationList()[0].AmLoopOut);
            new CRS485ProCtr(topology).CreateDeviceTable(out cells, false, true);
            Assert.Equal("", cells[2]);
        }

        [Fact]
        public void EditorWindowSlotsReachTheManagedEditor()
        {
            string plc = Path.Combine(Application.StartupPath, "plc");
            Directory.CreateDirectory(plc);
            if (!File.Exists(Path.Combine(plc, "IECResources.dll")))
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IECResources.dll"), Path.Combine(plc, "IECResources.dll"));
            var editor = new GraphicEditorControl();
            editor.BeginInit();
            editor.EndInit();
            editor.CreateNewWorkSheet();
            var window = (GeWrapper::GE_WRAPPER.GeWindow*)Native(400, (360, editor), (364, null), (376, null));
            Assert.Equal(editor.GetCompilerCrc(), GeWrapper::Module1.GetCompilerCrc(window));
            GeWrapper::Module1.ShowOverview(window);
            GeWrapper::Module1.NotifyBusNavHardwareChanged(window);
            new GeWrapper::GeTest(window).ModifyDataForArrangeOnPages();
        }

        private class Simulation : IEasySim
        {
            public string Calls = "";
            public event EventHandler UnexpectedStop;
            public void Start() => Calls += "start ";
            public void Stop() => Calls += "stop ";
            public void SaveProject() { }
        }

        [Fact]
        public void AppStartsAndStopsTheStoredSimulationOnly()
        {
            var sim = new Simulation();
            var app = (MainApp::CElvazoApp*)Native(400, (392, null));
            MainApp::Module1.StartSimulation(app);
            *(int*)((byte*)app + 392) = (int)GCHandle.ToIntPtr(GCHandle.Alloc(sim));
            MainApp::Module1.StartSimulation(app);
            MainApp::Module1.StopSimulation(app);
            Assert.Equal("start stop ", sim.Calls);
        }

        [Fact]
        public void AppUnlocksAndClearsTheToolBox()
        {
            var box = new ToolBoxControl();
            box.AddEntry(new ToolBoxEntry { Category = "Blocks", CategoryDisplayName = "Blocks", Name = "AND", DisplayName = "AND" });
            Assert.True(box.LockCategory("Blocks"));
            MainApp::Module1.SetToolBoxEnabled(null, false);
            Assert.Equal(0, MainApp::Module1.ClearToolBoxCategories(null));
            Assert.False(box.IsEnabled);
            Assert.Empty(box.LockedCategories);
        }
    }
}
