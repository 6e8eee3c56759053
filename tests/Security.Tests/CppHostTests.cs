/*
 * Drives managed entry points of the GeWrapper, MainApp and SignalInfoAddIn assemblies, and
 * several controls, by building in memory the native objects they read. Native allocates heap
 * blocks whose int slots hold GCHandles to managed targets. Low carves 32-bit addressable blocks
 * out of one 64 KB mmap region and lays CString and CPtrArray fields into them. Category, Group
 * and Parameter use Low to build the nested signal data. The UI tests start a 50 ms WinForms timer
 * before a modal call, so its tick can read and close the form while that call blocks.
 */
extern alias GeWrapper;
extern alias MainApp;
extern alias SignalInfoAddIn;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using BusNavHwEdit;
using PLCDriver;
using Syritia.ST.Graphic;
using Syritia.Utilities;
using Syritia.UtlCLibServiceProvider;
using Syncfusion.Windows.Forms.Grid.Grouping;
using ToolBox;
using Xunit;

namespace Security.Tests
{
    // The managed entries of the C++/CLI parts 012, 017, 018 and 026 that run without their native half.
    public unsafe class CppHostTests
    {
        // A native object of the given size whose int slots at the given offsets hold GCHandles to the targets.
        private static byte* Native(int size, params (int offset, object target)[] slots)
        {
            // Only the listed slots are written; the rest of the block keeps whatever AllocHGlobal
            // returned.
            byte* p = (byte*)Marshal.AllocHGlobal(size);
            foreach (var slot in slots)
                *(int*)(p + slot.offset) = (int)GCHandle.ToIntPtr(GCHandle.Alloc(slot.target));
            return p;
        }

        // 017's accessors read 32-bit pointers, as in the 32-bit host: its data lies in the lowest 2 GB.
        [DllImport("libc")]
        private static extern IntPtr mmap(IntPtr address, UIntPtr length, int protection, int flags, int file, IntPtr offset);

        /// <summary>
        /// low is the base of the mapping, made on first use; lowUsed is how far into it blocks
        /// have been handed out. Blocks are never given back.
        /// </summary>
        private byte* low;
        private int lowUsed;

        // A native object of the given size in low memory, with a CString (pointer to the characters)
        // or a CPtrArray (data pointer at +4, count at +8) of the given pointers at each offset.
        private int Low(int size, params (int offset, object value)[] fields)
        {
            // Only one mapping is ever made, so all Low blocks of one test instance must fit in
            // 65536 bytes.
            if (low == null)
                low = (byte*)mmap(IntPtr.Zero, (UIntPtr)65536, 3, 0x62, -1, IntPtr.Zero); // read/write, private, anonymous, 32-bit
            byte* p = low + lowUsed;
            // Sizes are rounded up to a multiple of 4, so every block starts int-aligned: a 5-byte
            // string reserves 8 bytes.
            lowUsed += (size + 3) & ~3;
            foreach (var field in fields)
            {
                // A string gets its own Low block holding its ASCII characters and a NUL, and the
                // field holds that block's 32-bit address.
                if (field.value is string text)
                {
                    byte[] chars = Encoding.ASCII.GetBytes(text + "\0");
                    *(int*)(p + field.offset) = Low(chars.Length);
                    Marshal.Copy(chars, 0, (IntPtr)(*(int*)(p + field.offset)), chars.Length);
                }
                else
                {
                    // Any other value must be an int[] of addresses. It is copied into its own
                    // block, whose address goes at +4 of the field and whose item count goes at
                    // +8.
                    int[] items = (int[])field.value;
                    *(int*)(p + field.offset + 4) = Low(4 * items.Length);
                    *(int*)(p + field.offset + 8) = items.Length;
                    Marshal.Copy(items, 0, (IntPtr)(*(int*)(p + field.offset + 4)), items.Length);
                }
            }
            // The address fits in an int because the mapping was requested below 2 GB.
            return (int)p;
        }

        /// <summary>
        /// Each builder returns its block's int address, so the results nest directly as CPtrArray
        /// items of the level above. A Category's groups lie at 24..32 and a Group's parameters at
        /// 8..16.
        /// </summary>
        private int Category(string name, params int[] groups) => Low(36, (4, name), (24, groups));
        private int Group(string name, params int[] parameters) => Low(40, (8, parameters), (28, name));
        /// <summary>
        /// The id string is "id_" followed by the name, so Door gets id_Door. The name's address
        /// lies at offset 8 of the block.
        /// </summary>
        private int Parameter(string name, string value) => Low(96, (8, name), (16, value), (20, "id_" + name));

        [Fact]
        public void SignalInfoViewShowsTheSignalDataGroupedByCategoryAndDevice()
        {
            StringBuilder path = new StringBuilder();
            UtlCLibService.Instance.GetApplicationDataPath(path);
            // Removes any SignalInfoView.xml from the application data path, so the view does not
            // start from a file left by an earlier run.
            File.Delete(Path.Combine(path.ToString(), "SignalInfoView.xml"));
            int door = Parameter("Door", "FALSE");
            // The data block's CPtrArray at offset 4 holds two categories: Inputs with one
            // Controller group (EStop, Door), and Outputs with Remote I/O (Lamp) and a second
            // Controller group (Motor).
            int data = Low(68, (4, new[]
            {
                Category("Inputs", Group("Controller", Parameter("EStop", "TRUE"), door)),
                Category("Outputs", Group("Remote I/O", Parameter("Lamp", "FALSE")), Group("Controller", Parameter("Motor", "TRUE"))),
            }));
            var rows = new List<string>();
            int current = 0;
            // Results and any exception are collected inside the tick and asserted only after
            // DisplayView returns, so a failure in the handler still reaches the test.
            Exception error = null;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // The tick polls until the form named SignalInfoForm is visible, then stops
                    // the timer so the grid is read only once.
                    Form view = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "SignalInfoForm");
                    if (view == null || !view.Visible)
                        return;
                    timer.Stop();
                    try
                    {
                        var grid = (GridGroupingControl)view.Controls.Find("gridGroupingControl1", true)[0];
                        // TableModel rows and columns are counted from 1. Each row becomes its
                        // distinct non-empty cell texts joined by |, so a parameter row reads
                        // "EStop|TRUE".
                        for (int r = 1; r <= grid.TableModel.RowCount; r++)
                            rows.Add(string.Join("|", Enumerable.Range(1, grid.TableModel.ColCount).Select(c => grid.TableModel[r, c].Text).Where(t => t != "").Distinct()));
                        current = grid.TableControl.CurrentCell.RowIndex;
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    // Setting DialogResult ends DisplayView's modal loop, and this also happens
                    // after an error.
                    view.DialogResult = DialogResult.Cancel;
                };
                timer.Start();
                // DisplayView blocks in a modal loop during which the timer ticks. Its second
                // argument is the address stored at offset 8 of Door's block, which is the address
                // of its name string.
                SignalInfoAddIn::CSignalInfoViewController.DisplayView((SignalInfoAddIn::CSIData*)data, *(int*)(door + 8));
            }
            Assert.Null(error);
            // Safe/standard (nothing in the data), category, then device numbered as first met.
            Assert.Equal(new[] { "", "Inputs", "Controller", "EStop|TRUE", "Door|FALSE", "Outputs", "Controller", "Motor|TRUE", "Remote I/O", "Lamp|FALSE" }, rows);
            // Counting rows from 1 (1 "", 2 Inputs, 3 Controller, 4 EStop, 5 Door), the current
            // cell is on Door, the signal passed to DisplayView.
            Assert.Equal(5, current);
            // The form must be gone from OpenForms, not merely hidden.
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.Name == "SignalInfoForm");
        }

        [Fact]
        public void SourceAddressDialogReturnsThePickedAddress()
        {
            // 4 address bits, 2 satellite bits: short addresses 1..15, multiple 4; 12 preselects 3.
            using (var dialog = new InputDialog(4, 2, 12))
            using (var timer = new Timer { Interval = 50 })
            {
                // preselected is read in the tick before the combo box changes, so it holds what
                // the constructor chose.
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
                // ShowDialog blocks until the OK click in the tick closes the dialog with
                // DialogResult.OK.
                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                Assert.Equal(12u, preselected);
                // 20 is 5 times the multiple 4, just as the 12 read earlier is 3 times 4.
                Assert.Equal(20u, dialog.SourceAddress);
            }
        }

        [Fact]
        public void UsbStationTableHasOnlyTheHeaderWithoutAnAdapter()
        {
            var topology = new CBusTopology();
            topology.GetStationList().Add(new CBusStation { StationNo = 1, DeviceName = "Dev" });
            // The topology holds a station, yet no station is listed: stations is empty and cells
            // holds only the seven header texts.
            int[] widths = new CHWBusCtr(topology).CreateDeviceTable(out string[] cells, out List<CBusStation> stations);
            Assert.Empty(stations);
            Assert.Equal(7, cells.Length);
            Assert.Equal("Station No", cells[0]);
            // The second header text is padded with ten spaces. widths has eight entries for seven
            // cells, and the last is 0.
            Assert.Equal(new string(' ', 10) + "Device Name", cells[1]);
            Assert.Equal(new[] { 10, 11, 11, 9, 12, 19, 13, 0 }, widths);
            // Without a topology CreateDeviceTable returns null.
            Assert.Null(new CHWBusCtr(null).CreateDeviceTable(out cells, out stations));
        }

        [Fact]
        public void Rs485StationTableHasOneRowPerNamedStation()
        {
            var topology = new CBusTopology();
            // Only the first station has a DeviceName. cells starts with its number, name and kana
            // text, 13 cells in all.
            topology.GetStationList().Add(new CBusStation { StationNo = 2, DeviceName = "Dev", DeviceNameKana = "K", Category = "V", Name = "P", ModelType = "M", ManufacturerSerial = "S", ProductType = 0x11, IsLoopOut = true });
            topology.GetStationList().Add(new CBusStation { StationNo = 3 });
            new CRS485ProCtr(topology).CreateDeviceTable(out string[] cells, true, true);
            Assert.Equal(13, cells.Length);
            Assert.Equal(new[] { "2", "Dev", "K" }, new[] { cells[0], cells[1], cells[2] });
            // The station's IsLoopOut was true, and after CreateDeviceTable its AmLoopOut is true
            // as well.
            Assert.True(topology.GetStationList()[0].AmLoopOut);
            new CRS485ProCtr(topology).CreateDeviceTable(out cells, false, true);
            // With the second argument false, the kana cell is left empty.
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
            // The editor gets a worksheet before its CRC is compared.
            editor.CreateNewWorkSheet();
            // The 400-byte window holds a handle to the editor at 360 and handles to null at 364
            // and 376. Reading the CRC through the window must give the editor's own value.
            var window = (GeWrapper::GE_WRAPPER.GeWindow*)Native(400, (360, editor), (364, null), (376, null));
            Assert.Equal(editor.GetCompilerCrc(), GeWrapper::Module1.GetCompilerCrc(window));
            // These calls pass as long as they return without throwing.
            GeWrapper::Module1.ShowOverview(window);
            GeWrapper::Module1.NotifyBusNavHardwareChanged(window);
            new GeWrapper::GeTest(window).ModifyDataForArrangeOnPages();
        }

        /// <summary>
        /// Records each Start and Stop call in order in Calls; UnexpectedStop is never raised.
        /// </summary>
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
            // Slot 392 first holds a handle to null, so this first StartSimulation must not record
            // anything.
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
            // Both calls get a null app pointer and still act on the box created here: it ends up
            // disabled with no locked categories, and ClearToolBoxCategories returns 0.
            MainApp::Module1.SetToolBoxEnabled(null, false);
            Assert.Equal(0, MainApp::Module1.ClearToolBoxCategories(null));
            Assert.False(box.IsEnabled);
            Assert.Empty(box.LockedCategories);
        }
    }
}
