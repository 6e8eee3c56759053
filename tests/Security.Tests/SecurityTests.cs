/*
 * Tests the MwtAddIn security add-in with the test class acting as its host. The class hands
 * itself out as the notification and context-menu services, and it records the sinks and menu
 * contexts the add-in advises. The helpers build on each other: SaveUsers writes two users through
 * UserData; Connect writes an INI file beside the test binaries, connects the add-in, completes
 * startup and loads that configuration; ConnectWithUsers does both and then verifies. xUnit
 * creates a fresh instance for each test, and Dispose disconnects the add-in afterwards.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MULTIPROG;
using PrmLib;
using Syritia.SecurityManager;
using Syritia.UtlCLibServiceProvider;
using Xunit;

namespace Security.Tests
{
    public class SecurityTests : System.IDisposable, IComponentManagement, IMwtNotifyAdvise, IExtendContextMenu
    {
        /// <summary>
        /// The index of each slot is the cookie minus one. UnAdvise nulls the slot instead of
        /// removing it, so later cookies keep pointing at the right entry and the list keeps its
        /// length.
        /// </summary>
        private readonly List<object> sinks = new List<object>();
        /// <summary>
        /// Holds the context-menu contexts currently advised; UnAdvice removes one matching entry.
        /// </summary>
        private readonly List<int> menuContexts = new List<int>();
        private readonly MwtAddIn addIn = new MwtAddIn();
        /// <summary>
        /// All configuration, user, project and password files are written here.
        /// </summary>
        private readonly string folder = System.AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Returns this object only for the notification and context-menu service ids. Any other
        /// service id yields null, and classId is ignored.
        /// </summary>
        void IComponentManagement.GetComponentClsId(System.Guid classId, ref System.Guid serviceId, out object component) =>
            component = serviceId == typeof(IMwtNotifyAdvise).GUID || serviceId == typeof(IExtendContextMenu).GUID ? this : null;
        /// <summary>
        /// The cookie is the list count after adding, so the first sink gets cookie 1.
        /// </summary>
        void IMwtNotifyAdvise.Advise(object sink, uint interestMask, CALL_CONDITION callingCondition, MWT_NOTIFICATION_PRIO priority, out uint cookie) { sinks.Add(sink); cookie = (uint)sinks.Count; }
        /// <summary>
        /// Cookie 1 clears index 0. A cookie of 0 or one never issued makes the list indexer throw.
        /// </summary>
        void IMwtNotifyAdvise.UnAdvise(uint cookie) => sinks[(int)cookie - 1] = null;
        void IExtendContextMenu.Advice(int context, IContextMenuExtension extension) => menuContexts.Add(context);
        void IExtendContextMenu.UnAdvice(int context, IContextMenuExtension extension) => menuContexts.Remove(context);

        // The add-in reads its files from the start's folder (under the test runner the SDK's test
        // host folder), so the test's own configuration and 005 are named from there.
        private static string FromStartup(string path) =>
            string.Concat(Enumerable.Repeat("..\\", Application.StartupPath.Split('/').Length)) + path.TrimStart('/');

        /// <summary>
        /// Returns the result of LoadAuthorizationConfiguration; the results of connecting and of
        /// startup completion are not checked.
        /// </summary>
        private int Connect()
        {
            string ini = Path.Combine(folder, "TestSecurityManager.ini");
            // Enables user-password and certification management and points the authorization
            // component at a path built by FromStartup. For example, a startup path containing no
            // '/' splits into one piece, which gives a single "..\" prefix.
            File.WriteAllText(ini, "[AccessManagement]\nUserPasswordManagement=YES\nCertificationManagement=YES\n[UserManager]\nAuthorizationComponent=" + FromStartup(Path.Combine(folder, "SafeConfAuthorization")) +
                "\nAuthorizationComponentID=6F1C2B7E-5D4A-4C1B-9E3F-2A7D8C9B0E15\n");
            // Connection must come before OnStartupComplete, because the first test shows that
            // advising to the host happens at startup completion.
            addIn.OnConnection(this, mwt_ConnectMode.mwt_CM_Load, 1);
            addIn.OnStartupComplete();
            return addIn.LoadAuthorizationConfiguration(FromStartup(ini));
        }

        /// <summary>
        /// Users are saved before connecting so the add-in sees them. Tests expect S_OK from the
        /// verification that is returned.
        /// </summary>
        private int ConnectWithUsers()
        {
            SaveUsers();
            Connect();
            return addIn.VerifyConfiguration();
        }

        /// <summary>
        /// RemoveAllUser runs first so users from earlier tests do not remain. The result is anna
        /// (development, "secret") and ben (maintenance, "pw").
        /// </summary>
        private static void SaveUsers()
        {
            var users = new UserData();
            users.RemoveAllUser();
            users.AddUser(new User { name = "anna", fullName = "", description = "", password = "secret", group = User.USER_DEVELOPMENT });
            users.AddUser(new User { name = "ben", fullName = "", description = "", password = "pw", group = User.USER_MAINTENANCE });
            users.Save();
        }

        /// <summary>
        /// Asserts S_OK, so it fails the test whenever no level can be read. The last test calls
        /// GetCurrentAccessLevel directly because it expects E_FAIL.
        /// </summary>
        private AccessLevel Level()
        {
            Assert.Equal(HRESULTs.S_OK, addIn.GetCurrentAccessLevel(out AccessLevel level));
            return level;
        }

        /// <summary>
        /// The return code is ignored; only the out value is compared.
        /// </summary>
        private Authorization Authorize(RequestedActivity activity)
        {
            addIn.GetAuthorization(activity, out Authorization authorization);
            return authorization;
        }

        /// <summary>
        /// The first test disconnects explicitly and then reconnects, so this call disconnects it a
        /// second time.
        /// </summary>
        public void Dispose() => addIn.OnDisconnection(default(mwt_DisconnectMode));

        [Fact]
        public void AddInLoadsItsComponentsAndAdvisesTheHostServices()
        {
            Assert.Equal(HRESULTs.S_OK, Connect());
            Assert.Same(addIn, UtlSecurityManager.ServiceProvider);
            Assert.Equal(new object[] { addIn }, sinks);
            // The add-in advises itself once, getting cookie 1, and advises context-menu contexts
            // 1 and 4.
            Assert.Equal(new[] { 1, 4 }, menuContexts);
            Assert.Equal(HRESULTs.S_OK, addIn.VerifyConfiguration());
            Assert.IsType<UserManager>(addIn.GetService(typeof(IAccessManagement)));
            Assert.Null(addIn.GetService(typeof(IProjectPasswordManager)));
            // Disconnection clears the service provider, nulls the sink slot and unadvises both
            // contexts.
            addIn.OnDisconnection(default(mwt_DisconnectMode));
            Assert.Null(UtlSecurityManager.ServiceProvider);
            Assert.Equal(new object[] { null }, sinks);
            Assert.Empty(menuContexts);

            // A connect mode other than load sets up as well, so startup-complete advises.
            addIn.OnConnection(this, (mwt_ConnectMode)1, 1);
            addIn.OnStartupComplete();
            Assert.Same(addIn, UtlSecurityManager.ServiceProvider);
            Assert.Equal(new[] { 1, 4 }, menuContexts);
        }

        [Fact]
        public void LogOnChecksThePasswordAndShowsUserAndLevel()
        {
            string status = null;
            // UtlCLibService.Instance is shared, so the handler is reset at the end to stop later
            // tests writing into this local.
            UtlCLibService.Instance.StatusBarHandler = text => status = text;
            Assert.Equal(HRESULTs.S_OK, ConnectWithUsers());
            // Anna with ben's password is refused with S_FALSE rather than an error, and no level
            // is granted.
            Assert.Equal(HRESULTs.S_FALSE, addIn.LogOn("anna", "pw"));
            Assert.Equal(AccessLevel.NoAccessLevel, Level());
            // "Anna" matches the stored "anna", and the reported name is the stored spelling.
            Assert.Equal(HRESULTs.S_OK, addIn.LogOn("Anna", "secret"));
            Assert.Equal(HRESULTs.S_OK, addIn.GetCurrentUserName(out string name));
            Assert.Equal("anna", name);
            Assert.Equal(AccessLevel.DevelopmentLevel, Level());
            // The status text has the form "name (group)"; LogOff sets it to the empty string.
            Assert.Equal("anna (Development)", status);
            Assert.Equal(HRESULTs.S_OK, addIn.LogOff());
            Assert.Equal(AccessLevel.NoAccessLevel, Level());
            Assert.Equal(string.Empty, status);
            UtlCLibService.Instance.StatusBarHandler = null;
        }

        // The host's user manager: users added, changed and removed in UserData between LoadAndLock and Save.
        [Fact]
        public void UserAddedChangedAndRemovedInTheUserManagerLogsOnAccordingly()
        {
            Assert.Equal(HRESULTs.S_OK, ConnectWithUsers());
            var users = new UserData();
            // Changes are made between LoadAndLock and Save, and the add-in picks them up without
            // reconnecting.
            Assert.Equal(HRESULTs.S_OK, users.LoadAndLock());
            users.AddUser(new User { name = "carl", fullName = "", description = "", password = "pw1", group = User.USER_COMMISSIONING });
            Assert.Equal(HRESULTs.S_OK, users.Save());
            Assert.Equal(HRESULTs.S_FALSE, addIn.LogOn("carl", "pw2"));
            Assert.Equal(HRESULTs.S_OK, addIn.LogOn("carl", "pw1"));
            Assert.Equal(AccessLevel.CommissioningLevel, Level());

            users = new UserData();
            users.LoadAndLock();
            // The test relies on carl being at index 2, after anna at 0 and ben at 1.
            users.GetUserAt(2).password = "pw2";
            users.GetUserAt(2).group = User.USER_MAINTENANCE;
            users.Save();
            // The old password is refused after the change, and the new group sets the maintenance
            // level.
            Assert.Equal(HRESULTs.S_FALSE, addIn.LogOn("carl", "pw1"));
            Assert.Equal(HRESULTs.S_OK, addIn.LogOn("carl", "pw2"));
            Assert.Equal(AccessLevel.MaintenanceLevel, Level());

            users = new UserData();
            users.LoadAndLock();
            users.RemoveUserAt(2);
            users.Save();
            // A removed user can no longer log on.
            Assert.Equal(HRESULTs.S_FALSE, addIn.LogOn("carl", "pw2"));
        }

        // What the user manager's OK refuses: a network database in a missing folder or held by another.
        [Fact]
        public void NetworkDatabaseInAMissingFolderOrInUseIsNotLocked()
        {
            string network = Path.Combine(folder, "held-users.udb");
            // Two UserData objects share one database file; the third points into a folder that
            // does not exist.
            using (var holder = new UserData { NetworkDatabase = network })
            using (var other = new UserData { NetworkDatabase = network })
            using (var missing = new UserData { NetworkDatabase = Path.Combine(folder, "missing", "users.udb") })
            {
                // A missing folder gives S_FALSE, the first lock gives S_OK, and the second holder
                // gets E_FAIL and reports itself not locked.
                Assert.Equal(HRESULTs.S_FALSE, missing.LockNetworkDatabase());
                Assert.Equal(HRESULTs.S_OK, holder.LockNetworkDatabase());
                Assert.Equal(HRESULTs.E_FAIL, other.LockNetworkDatabase());
                Assert.False(other.IsNetworkDatabaseLocked());
            }
        }

        [Fact]
        public void AuthorizationFollowsTheUsersLevelOnceVerified()
        {
            SaveUsers();
            // Connect is called without VerifyConfiguration, so even logged-on anna gets
            // Precedence until verification succeeds.
            Connect();
            Assert.Equal(HRESULTs.S_OK, addIn.LogOn("anna", "secret"));
            Assert.Equal(Authorization.Precedence, Authorize(RequestedActivity.Read));
            Assert.Equal(HRESULTs.S_OK, addIn.VerifyConfiguration());
            addIn.LogOn("ben", "pw");
            // After verification, maintenance user ben gets Precedence for Delete but Allow for
            // Read, while development user anna gets Allow for Delete.
            Assert.Equal(Authorization.Precedence, Authorize(RequestedActivity.Delete));
            Assert.Equal(Authorization.Allow, Authorize(RequestedActivity.Read));
            addIn.LogOn("anna", "secret");
            Assert.Equal(Authorization.Allow, Authorize(RequestedActivity.Delete));
        }

        [Fact]
        public void ProjectWithPasswordsIsRefusedAndTheContextMenuCertifiesAnother()
        {
            var events = new List<uint>();
            UtlCLibService.Instance.EventHandler = (id, text) => events.Add(id);
            Assert.Equal(HRESULTs.S_OK, ConnectWithUsers());
            string project = Path.Combine(folder, "Plain.mwt"), locked = Path.Combine(folder, "Locked.mwt");
            // Deleting any earlier certificate makes Plain.mwt start uncertified.
            File.Delete(Path.ChangeExtension(project, ".cert"));
            File.WriteAllText(Path.ChangeExtension(locked, ".pwd"), "[Passwords]\nSubSystem=1234\n");
            // A .pwd file with a password section beside Locked.mwt makes ProjectOpen return 1,
            // while the plain project returns 0.
            Assert.Equal(1, addIn.ProjectOpen(CALL_CONDITION.CALLED_FROM_GUI, locked));
            Assert.Equal(0, addIn.ProjectOpen(CALL_CONDITION.CALLED_FROM_GUI, project));
            // Opening a project grants no level because nobody has logged on.
            Assert.Equal(AccessLevel.NoAccessLevel, Level());

            var texts = new System.IntPtr[4];
            // Room is offered for four entries but only one is filled; each entry is a native
            // pointer to a UTF-16 string.
            addIn.GetEntries(null, 0, 4, texts, new uint[4], out ushort count);
            Assert.Equal(1, count);
            Assert.Equal("Certify project", Marshal.PtrToStringUni(texts[0]));
            // Clicking entry 0 certifies the project, raises the level to development and raises
            // CME_ENABLE_CERTIFICATION as the last event.
            addIn.Click(null, 0, 0);
            Assert.True(CertificationManager.IsProjectCertified(project));
            Assert.Equal(AccessLevel.DevelopmentLevel, Level());
            Assert.Equal((uint)AccessManagementEvent.CME_ENABLE_CERTIFICATION, events.Last());
            // Closing the project drops the level back to none.
            Assert.Equal(0, addIn.ProjectClose(CALL_CONDITION.CALLED_FROM_GUI));
            Assert.Equal(AccessLevel.NoAccessLevel, Level());
            UtlCLibService.Instance.EventHandler = null;

            // A configuration that enables no access component lets the project open.
            string none = Path.Combine(folder, "NoAccessManagement.ini");
            // Only the section header is written, so neither password nor certification management
            // is enabled.
            File.WriteAllText(none, "[AccessManagement]\n");
            Assert.Equal(HRESULTs.S_OK, addIn.LoadAuthorizationConfiguration(FromStartup(none)));
            File.Delete(Path.ChangeExtension(project, ".cert"));
            Assert.Equal(0, addIn.ProjectOpen(CALL_CONDITION.CALLED_FROM_GUI, project));
        }

        // With verification switched off by application property 1020000 and no configuration loaded, there is no access level and no failure.
        [Fact]
        public void VerificationSwitchedOffWithoutAConfigurationGivesNoAccessLevel()
        {
            // The add-in is connected without startup completion and without loading a
            // configuration.
            addIn.OnConnection(this, mwt_ConnectMode.mwt_CM_Load, 1);
            // The property lives on the shared service instance, so the finally block sets it back
            // to 0.
            UtlCLibService.Instance.SetApplicationPropertyLong(1020000u, 1);
            try
            {
                Assert.Equal(HRESULTs.S_OK, addIn.VerifyConfiguration());
                // E_FAIL is returned and the out level is still NoAccessLevel.
                Assert.Equal(HRESULTs.E_FAIL, addIn.GetCurrentAccessLevel(out AccessLevel level));
                Assert.Equal(AccessLevel.NoAccessLevel, level);
            }
            finally
            {
                UtlCLibService.Instance.SetApplicationPropertyLong(1020000u, 0);
            }
        }
    }
}
