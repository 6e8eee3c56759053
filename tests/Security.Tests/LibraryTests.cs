/*
 * Tests the library manager, its management dialog, its update wizard and the ToolBox, with the
 * test class itself standing in as the security manager. The constructor installs the instance as
 * UtlSecurityManager's service provider and Dispose restores the one found before, so each test
 * sees only its own grants. Every authorization request is recorded in asked and answered with the
 * current value of granted. OnDialog drives a modal dialog from Application.Idle while the opening
 * call is still blocked, then rethrows any failure after the dialog has closed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Syritia.SecurityManager;
using Syritia.ST.AFIntegration;
using Syritia.ST.CommonServices.LibraryManager;
using Syritia.ST.LibraryManagerImpl;
using Syritia.ST.LibraryManagerImpl.UserInterface;
using Syritia.UtlCLibServiceProvider;
using ToolBox;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// xUnit builds a fresh instance for each test and disposes it afterwards, so the swap of the
    /// service provider and the granted value never reach another test.
    /// </summary>
    public class LibraryTests : IServiceProvider, ISecurityManager, IDisposable
    {
        /// <summary>
        /// Captured before the constructor body runs, so Dispose can put the earlier provider back.
        /// </summary>
        private readonly IServiceProvider previous = UtlSecurityManager.ServiceProvider;
        /// <summary>
        /// Every activity passed to GetAuthorization, in the order asked, so tests can check which
        /// permission a dialog requested.
        /// </summary>
        private readonly List<RequestedActivity> asked = new List<RequestedActivity>();
        /// <summary>
        /// Starts as default(Authorization) until a test sets it, and every request gets this same
        /// answer.
        /// </summary>
        private Authorization granted;

        public LibraryTests() => UtlSecurityManager.ServiceProvider = this;
        public void Dispose() => UtlSecurityManager.ServiceProvider = previous;

        /// <summary>
        /// Only ISecurityManager is served; every other service type gets null.
        /// </summary>
        object IServiceProvider.GetService(Type serviceType) => serviceType == typeof(ISecurityManager) ? this : null;
        /// <summary>
        /// The activity is recorded before answering, so a dialog that asks repeatedly leaves
        /// several entries.
        /// </summary>
        void ISecurityManager.GetAuthorization(RequestedActivity activity, out Authorization authorization) { asked.Add(activity); authorization = granted; }
        int ISecurityManager.VerifyConfiguration() => 0;
        int ISecurityManager.LogOn(string userName, string password) => 0;
        int ISecurityManager.LogOff() => 0;
        int ISecurityManager.GetCurrentUserName(out string userName) { userName = null; return 0; }
        int ISecurityManager.GetCurrentAccessLevel(out AccessLevel accessLevel) { accessLevel = default(AccessLevel); return 0; }
        int ISecurityManager.LoadAuthorizationConfiguration(string configurationFileName) => 0;
        int ISecurityManager.IsProjectPasswordManagerActive(out bool isPrjPwdManActive) { isPrjPwdManActive = false; return 0; }

        /// <summary>
        /// Returns an initialized manager in which every available library gets the given device
        /// support, and is marked as referenced only if its UniqueName exactly matches one of the
        /// names given.
        /// </summary>
        private static LibraryManagerComponent NewManager(DeviceSupport support, params string[] referenced)
        {
            var manager = new LibraryManagerComponent();
            manager.Initialize();
            foreach (ILibraryData library in manager.AvailableLibraries)
            {
                library.SupportByDevice = support;
                library.IsReferencedInProject = referenced.Contains(library.UniqueName);
            }

            return manager;
        }

        // Runs the steps on the modal dialog the job opens, then lets the job go on.
        private static void OnDialog<T>(Action<T, Func<string, Control>> steps, Action job) where T : Form
        {
            // Set inside the idle handler and thrown only after job returns, because an exception
            // thrown inside the modal loop would not reach the test in a usable way.
            Exception failure = null;
            EventHandler idle = null;
            idle = (s, e) =>
            {
                // Idle fires many times while the dialog runs, and the handler waits until a
                // visible form of type T is open.
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                // Unhooked before the steps run, so the message pumping that clicks and Refresh
                // cause cannot start the steps a second time.
                Application.Idle -= idle;
                // The finder searches child controls at any depth and takes the first match, so a
                // wrong name throws and is reported as a failure.
                try { steps(form, name => form.Controls.Find(name, true)[0]); }
                catch (Exception ex) { failure = ex; }
                // Setting DialogResult closes a modal form, so a dialog the steps left open still
                // ends and job can return.
                if (form.DialogResult == DialogResult.None) form.DialogResult = DialogResult.Abort;
            };
            Application.Idle += idle;
            // job blocks in the dialog's modal loop, and the handler runs inside that loop.
            try { job(); }
            finally { Application.Idle -= idle; }
            if (failure != null) throw new Exception("On the dialog", failure);
        }

        [Fact]
        public void ShippedLibrariesAreFoundWithTheirBlocksAndTexts()
        {
            // Uses the host's own manager, so the libraries come from the installed library
            // folders.
            var manager = (ILibraryManager)AFHost.GetService(typeof(ILibraryManager));
            ILibraryData older = manager.AvailableLibraries["ValveMonitoring"];
            ILibraryData newer = manager.AvailableLibraries["ValveMonitoring_V1_1"];
            Assert.Equal("Valve Monitoring", older.Title);
            Assert.Equal(new Version(1, 0), older.VersionNumber);
            Assert.Equal(new DateTime(2012, 3, 4), older.LastChange);
            // The 1.0 library reports an update because the _V1_1 library is available as its
            // newer version.
            Assert.True(older.IsUpdateAvailable);
            Assert.False(newer.IsUpdateAvailable);
            Assert.Equal(new[] { "SF_DoubleValveMonitoring_V1_00", "SF_SingleValveMonitoring_V1_00", "SF_ValveGroupControl_V1_00" }, newer.FunctionBlocks.Select(fb => fb.Title));
            IFunctionBlockData block = older.FunctionBlocks.First();
            Assert.Equal("SF DoubleValveMonitoring V1 00 DISPLAYNAME", block.DisplayName);
            Assert.Equal("SF_DoubleValveMonitoring_V1_00", block.InstanceNamePrefix);
            Assert.Equal(new Version(1, 0), block.VersionNumber);
            // Keys are case-sensitive: the lower-case name is not found.
            Assert.Throws<KeyNotFoundException>(() => manager.AvailableLibraries["valvemonitoring"]);
        }

        [Fact]
        public void OnlyPtOneRowsBecomeBlocksAndAFolderWithoutItsPouIsNoLibrary()
        {
            string folder = Path.Combine(Path.GetTempPath(), "LibTest");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "LibTestResources.dll"), "no assembly");
            // CLASS is empty and VERSION is not a number, so the title falls back to the folder
            // name and the version to 0.0.
            File.WriteAllText(Path.Combine(folder, "LibTest.swl"), "[INIT]\nCLASS=\nVERSION=one\n");
            // Lines are tab-separated; only rows with PT=1 become blocks, so FUN_B (PT=2) and the
            // line without tabs are skipped.
            File.WriteAllText(Path.Combine(folder, "LibTest.pou"), "1\tFB_A\tPT=1\n2\tFUN_B\tPT=2\nbroken\n3\tFB_C_S\tPT=1\n");
            // An XML file named after a block marks it as replacing the standard type given in
            // replaceType; FB_C_S has no such file.
            File.WriteAllText(Path.Combine(folder, "FB_A.xml"), "<block replaceType=\"TON\" />");

            var library = new Library(folder);
            Assert.Equal("LibTest", library.Title);
            Assert.Equal(new Version(0, 0), library.VersionNumber);
            // The blocks keep their order in the .pou file.
            Assert.Equal(new[] { "FB_A", "FB_C_S" }, library.FunctionBlocks.Select(fb => fb.DisplayName));
            Assert.Equal(new[] { true, false }, library.FunctionBlocks.Select(fb => fb.ReplacesStandardType));
            Assert.Equal("TON", library.FunctionBlocks.First().ReplacedTypeName);

            File.Delete(Path.Combine(folder, "LibTest.pou"));
            // The .swl file and resources are still present, yet the folder no longer loads.
            Assert.Throws<FileNotFoundException>(() => new Library(folder));
        }

        [Fact]
        public void ManagementDialogAppliesTheChoiceOnlyWithTheFullGrant()
        {
            var manager = NewManager(DeviceSupport.ManuallySelectableLibrary);
            int applied = 0;
            manager.ChangesApplied += (s, e) => applied++;
            // WriteExecute is tried before AllAuthorized, so the count of applied changes and the
            // selection must still be unchanged after the first pass.
            foreach (var grant in new[] { Authorization.WriteExecute, Authorization.AllAuthorized })
            {
                granted = grant;
                OnDialog<ConfigurationDialog>((form, find) =>
                {
                    var grid = (DataGridView)find("categoryGrid");
                    Assert.Equal(new[] { "ValveMonitoring_V1_1" }, grid.Rows.Cast<DataGridViewRow>().Select(r => ((ILibraryData)r.DataBoundItem).UniqueName));
                    Assert.Equal(3, ((DataGridView)find("functionBlockGrid")).Rows.Count);
                    // Column 2 is the tick box that chooses the library; Refresh lets the dialog
                    // update the OK button.
                    grid.Rows[0].Cells[2].Value = true;
                    form.Refresh();
                    var ok = (Button)find("buttonOK");
                    // OK is enabled only with AllAuthorized; otherwise Cancel closes the dialog
                    // without applying anything.
                    Assert.Equal(grant == Authorization.AllAuthorized, ok.Enabled);
                    (ok.Enabled ? ok : (Button)find("buttonCancel")).PerformClick();
                }, manager.ShowManagementDialog);
                // applied is kept across passes: 0 after WriteExecute, then 1 after AllAuthorized.
                Assert.Equal(grant == Authorization.AllAuthorized ? 1 : 0, applied);
                Assert.Equal(grant == Authorization.AllAuthorized ? new[] { "ValveMonitoring_V1_1" } : new string[0], manager.SelectedLibraries);
            }

            Assert.True(manager.AvailableLibraries["ValveMonitoring_V1_1"].IsReferencedInProject);
            Assert.Contains(RequestedActivity.LibraryManagement, asked);
        }

        [Fact]
        public void ManagementDialogShowsTheReferencedVersionWithItsUpdateLink()
        {
            // Only the old 1.0 library is referenced here, and granted is still its default value.
            var manager = NewManager(DeviceSupport.Supported, "ValveMonitoring");
            OnDialog<ConfigurationDialog>((form, find) =>
            {
                var row = ((DataGridView)find("categoryGrid")).Rows.Cast<DataGridViewRow>().Single();
                Assert.Equal("ValveMonitoring", ((ILibraryData)row.DataBoundItem).UniqueName);
                // Column 1 holds the update link text, and the tick box stays read-only for the
                // referenced version.
                Assert.Equal("Update", row.Cells[1].Value);
                Assert.True(row.Cells[2].ReadOnly);
                ((Button)find("buttonCancel")).PerformClick();
            }, manager.ShowManagementDialog);
            // Cancelling leaves the referenced library as the only one selected.
            Assert.Equal(new[] { "ValveMonitoring" }, manager.SelectedLibraries);

            // Not referenced, the newest version is shown, and it can be ticked and taken.
            manager = NewManager(DeviceSupport.Supported);
            granted = Authorization.AllAuthorized;
            OnDialog<ConfigurationDialog>((form, find) =>
            {
                var row = ((DataGridView)find("categoryGrid")).Rows.Cast<DataGridViewRow>().Single();
                Assert.Equal("ValveMonitoring_V1_1", ((ILibraryData)row.DataBoundItem).UniqueName);
                Assert.False(row.Cells[2].ReadOnly);
                row.Cells[2].Value = true;
                form.Refresh();
                ((Button)find("buttonOK")).PerformClick();
            }, manager.ShowManagementDialog);
            Assert.Equal(new[] { "ValveMonitoring_V1_1" }, manager.SelectedLibraries);
        }

        [Fact]
        public void UpdateWizardReplacesTheReferencedVersionOnlyWithTheFullGrant()
        {
            var manager = NewManager(DeviceSupport.Supported, "ValveMonitoring");
            // NOT_APPROVED runs first, so the second pass still starts from the old reference.
            foreach (var grant in new[] { Authorization.NOT_APPROVED, Authorization.FULL_APPROVED })
            {
                granted = grant;
                OnDialog<UpdateWizard>((form, find) =>
                {
                    var grid = (DataGridView)find("categoryGrid");
                    Assert.Equal(1, grid.Rows.Count);
                    // Column 2 shows the version the update would bring and column 3 is the tick
                    // box for doing it.
                    Assert.Equal(new Version(1, 1), grid.Rows[0].Cells[2].Value);
                    grid.Rows[0].Cells[3].Value = true;
                    ((Button)find("buttonNext")).PerformClick();
                    form.Refresh();
                    // After Next, the same button serves as the finish button of the next page,
                    // enabled only with FULL_APPROVED.
                    var finish = (Button)find("buttonNext");
                    Assert.Equal(grant == Authorization.FULL_APPROVED, finish.Enabled);
                    (finish.Enabled ? finish : (Button)find("buttonClose")).PerformClick();
                }, () => manager.ShowUpdateDialog(true));
                // With the full grant the new library replaces the old one in the selection;
                // otherwise the old one stays.
                Assert.Equal(new[] { grant == Authorization.FULL_APPROVED ? "ValveMonitoring_V1_1" : "ValveMonitoring" }, manager.SelectedLibraries);
            }

            Assert.False(manager.AvailableLibraries["ValveMonitoring"].IsReferencedInProject);
            Assert.Contains(RequestedActivity.AccessMaintenanceDialog, asked);
        }

        // The host's ToolBox, as 026 fills it: the IEC blocks in plc/ and the project's libraries, filled again after an update.
        [Fact]
        public void ToolBoxShowsTheIecAndProjectLibraryBlocksAndIsFilledAgainAfterAnUpdate()
        {
            var manager = NewManager(DeviceSupport.Supported, "ValveMonitoring");
            var box = new ToolBoxControl();
            // A fresh folder named with a new Guid, so no settings left by an earlier run reach
            // this toolbox.
            box.SetUserAppDataPath(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "tb-" + Guid.NewGuid().ToString("N"))).FullName);
            box.Initialize();
            Host.ToolBoxHost.Follow(box, manager);
            // Finds, among the first child's list views, the one whose Tag is the category name,
            // and returns its items.
            Func<string, ListViewItem[]> items = category => box.Controls[0].Controls.OfType<ListView>().Single(v => (string)v.Tag == category).Items.Cast<ListViewItem>().ToArray();
            Assert.Equal("TON_S (timer on delay)", items("IEC").Single(i => i.Name == "TON_S").Text);
            // Only two blocks are shown, those of the referenced 1.0 library.
            Assert.Equal(new[] { "SF DoubleValveMonitoring V1 00 DISPLAYNAME", "SF SingleValveMonitoring V1 00 DISPLAYNAME" }, items("Valve Monitoring").Select(i => i.Text));

            // Right-click the first block > Add to Favorites.
            var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            // The context-menu handler reads the item under the mouse from this private field, so
            // it is set before the handler is invoked.
            typeof(ToolBoxControl).GetField("nodeUnderMouseForContextMenu", flags).SetValue(box, items("Valve Monitoring")[0]);
            typeof(ToolBoxControl).GetMethod("MenuItemAddToFavorites_Click", flags).Invoke(box, new object[] { null, EventArgs.Empty });

            // A locked category is unlocked and cleared too.
            Assert.True(box.LockCategory("Valve Monitoring"));
            // The full grant makes the wizard's finish button usable, as in the update wizard
            // test.
            granted = Authorization.FULL_APPROVED;
            OnDialog<UpdateWizard>((form, find) =>
            {
                ((DataGridView)find("categoryGrid")).Rows[0].Cells[3].Value = true;
                ((Button)find("buttonNext")).PerformClick();
                form.Refresh();
                ((Button)find("buttonNext")).PerformClick();
            }, () => manager.ShowUpdateDialog(true));
            // The category is filled again from the 1.1 library, now with its three blocks listed
            // by name.
            Assert.Equal(new[] { "SF_DoubleValveMonitoring_V1_00", "SF_SingleValveMonitoring_V1_00", "SF_ValveGroupControl_V1_00" }, items("Valve Monitoring").Select(i => i.Name));
            // The favorite added before the update stays enabled because a block with the same
            // name still exists.
            Assert.Equal(new[] { "SF_DoubleValveMonitoring_V1_00" }, items("Favorites").Cast<ToolboxListViewItem>().Where(i => i.Enabled).Select(i => i.Name));
        }
    }
}
