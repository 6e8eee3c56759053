/*
 * These tests check the user database and its helpers: users added to a UserData survive Save and
 * Load with their order and groups, a file changed by one byte no longer loads, and Save and
 * LoadAndLock take and release the lock on a network copy. They also pin SafeConfAuthorization's
 * answers and the checksum that UtlCLibService computes. Each test that fills a database first
 * clears the users, because every UserData works on the same LocalDatabase file.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Syritia.SecurityManager;
using Syritia.UtlCLibServiceProvider;
using Xunit;

namespace Security.Tests
{
    public class BaseTests
    {
        /// <summary>
        /// Builds a user whose full name repeats its name and whose description is empty, so tests
        /// only pass the fields they check.
        /// </summary>
        internal static User NewUser(string name, string password, string group) =>
            new User { name = name, fullName = name, description = string.Empty, password = password, group = group };

        [Fact]
        public void UserDatabaseIsSavedAndLoadedBackWithItsUsers()
        {
            var events = new List<uint>();
            // Only the event ids are kept; the expected order is checked after the removal, and
            // the handler is cleared at the end so later tests do not add to this list.
            UtlCLibService.Instance.EventHandler = (id, text) => events.Add(id);
            var data = new UserData();
            // Clearing first makes the saved file hold exactly these two users, which the count of
            // 2 after loading depends on.
            data.RemoveAllUser();
            data.AddUser(NewUser("anna", "secret", User.USER_DEVELOPMENT));
            data.AddUser(NewUser("ben", "pw", User.USER_MAINTENANCE));
            Assert.Equal(HRESULTs.S_OK, data.Save());

            var loaded = new UserData();
            Assert.Equal(HRESULTs.S_OK, loaded.Load());
            Assert.Equal(2, loaded.GetCountOfUser());
            // Users keep their order, so the second one added sits at index 1.
            Assert.Equal("ben", loaded.GetUserAt(1).name);
            Assert.Equal(1, loaded.GetCountOfUser(User.USER_MAINTENANCE));
            // A group that has no users gives 0 rather than failing.
            Assert.Equal(0, loaded.GetCountOfUser("Guests"));
            // Removing index 0 moves ben down to index 0.
            loaded.RemoveUserAt(0);
            Assert.Equal("ben", loaded.GetUserAt(0).name);
            Assert.Equal(new uint[] { 9, 1, 1, 2 }, events.ToArray());
            UtlCLibService.Instance.EventHandler = null;
        }

        [Fact]
        public void AChangedUserDatabaseFailsItsCrcCheck()
        {
            var data = new UserData();
            data.RemoveAllUser();
            data.AddUser(NewUser("anna", "secret", User.USER_DEVELOPMENT));
            data.Save();
            byte[] file = File.ReadAllBytes(data.LocalDatabase);
            // XOR with 0xFF flips every bit of byte 10, so the file no longer matches what was
            // saved and a fresh UserData must refuse to load it.
            file[10] ^= 0xFF;
            File.WriteAllBytes(data.LocalDatabase, file);
            Assert.Equal(HRESULTs.E_FAIL, new UserData().Load());
        }

        [Fact]
        public void NetworkDatabaseIsLockedCopiedAndUnlocked()
        {
            string network = Path.Combine(Path.GetTempPath(), "network-users.udb");
            // Deleting any file left from an earlier run makes the length check below see only
            // what this run wrote.
            File.Delete(network);
            var data = new UserData();
            data.RemoveAllUser();
            data.AddUser(NewUser("carl", "pw", User.USER_COMMISSIONING));
            data.NetworkDatabase = network;
            Assert.Equal(HRESULTs.S_OK, data.LockNetworkDatabase());
            Assert.True(data.IsNetworkDatabaseLocked());
            Assert.Equal(HRESULTs.S_OK, data.Save());
            // Save is expected to release the lock it ran under.
            Assert.False(data.IsNetworkDatabaseLocked());
            Assert.True(new FileInfo(network).Length > 8);

            var other = new UserData();
            // A fresh UserData is expected to find the same network path itself, load carl from it
            // and keep the lock until UnlockNetworkDatabase.
            Assert.Equal(HRESULTs.S_OK, other.LoadAndLock());
            Assert.Equal(network, other.NetworkDatabase);
            Assert.True(other.IsNetworkDatabaseLocked());
            Assert.Equal("carl", other.GetUserAt(0).name);
            other.UnlockNetworkDatabase();
            Assert.False(other.IsNetworkDatabaseLocked());
            UtlCLibService.Instance.SetApplicationPropertyString(1902u, new StringBuilder());
        }

        [Fact]
        public void AuthorizationComponentDeniesAsItsSwitchSays()
        {
            // Delete is denied at Owner but allowed at DevelopmentLevel, Update is allowed at
            // Owner but denied at User, and Read is allowed even at NoAccessLevel.
            IAuthorizationComponent component = new SafeConfAuthorization();
            Assert.Equal(Authorization.ForceDeny, component.GetAuthorization(RequestedActivity.Delete, AccessLevel.Owner));
            Assert.Equal(Authorization.ForceAllow, component.GetAuthorization(RequestedActivity.Delete, AccessLevel.DevelopmentLevel));
            Assert.Equal(Authorization.ForceAllow, component.GetAuthorization(RequestedActivity.Update, AccessLevel.Owner));
            Assert.Equal(Authorization.ForceDeny, component.GetAuthorization(RequestedActivity.Update, AccessLevel.User));
            Assert.Equal(Authorization.ForceAllow, component.GetAuthorization(RequestedActivity.Read, AccessLevel.NoAccessLevel));
        }

        [Fact]
        public void CrcIsTheStandardCrc32()
        {
            // 0xCBF43926 is the standard CRC-32 check value for ASCII "123456789".
            Assert.Equal(0xCBF43926u, UtlCLibService.Instance.CalculateCrc(Encoding.ASCII.GetBytes("123456789")));
        }
    }
}
