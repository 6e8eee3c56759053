/*
 * Calls static entry points of the UserMan, PrmManager and SignalInfoAddIn assemblies, and two
 * types from CydaLin and Syritia.SecurityManager, straight from xunit. Where an entry expects a
 * native structure, the test passes the address of a local, a stack block or a pinned byte array.
 * The extern aliases keep same-named types such as Module1 apart between assemblies. Each test
 * checks one mapping or lookup, or only that a call returns without throwing.
 */
extern alias UserMan;
extern alias PrmManager;
extern alias SignalInfoAddIn;
using System;
using System.Runtime.InteropServices;
using CydaLin;
using Syritia.SecurityManager;
using Xunit;

namespace Security.Tests
{
    // The managed entries of the C++/CLI parts that run without their native half.
    public unsafe class CppCliTests
    {
        [Fact]
        public void PasswordLevelsMapToLineTypes()
        {
            // The int is passed as an enLineType*, so the conversion writes its result through
            // that address: Global gives 3 and System gives 1.
            int lineType = 0;
            Assert.True(CPwdManUtl.convertLoginLevelToLineTypeInternal(AccessLevel.Global, (enLineType*)&lineType));
            Assert.Equal(3, lineType);
            Assert.True(CPwdManUtl.convertLoginLevelToLineTypeInternal(AccessLevel.System, (enLineType*)&lineType));
            Assert.Equal(1, lineType);
            // Seeding 7 shows that for NoAccessLevel the call returns false and leaves the output
            // as it was.
            lineType = 7;
            Assert.False(CPwdManUtl.convertLoginLevelToLineTypeInternal(AccessLevel.NoAccessLevel, (enLineType*)&lineType));
            Assert.Equal(7, lineType);
        }

        [Fact]
        public void UserListFindsUsersOfTheUserDatabase()
        {
            var data = new UserData();
            // Clearing first means the list holds only anna and Ben, in that order.
            data.RemoveAllUser();
            data.AddUser(new User { name = "anna", group = User.USER_DEVELOPMENT });
            data.AddUser(new User { name = "Ben", group = User.USER_MAINTENANCE });
            // The control is a 256-byte stack block; InitUserDataRoot fills the structure at
            // offset 176 inside it, and FindUser is given the block's start.
            byte* control = stackalloc byte[256];
            UserMan::Module1.InitUserDataRoot((UserMan::UserDataRoot*)(control + 176), data);
            // Names are NUL-terminated ASCII. "ben" finds Ben at index 1, after anna at 0, even
            // though the case differs.
            fixed (byte* name = System.Text.Encoding.ASCII.GetBytes("ben\0"))
            {
                Assert.Equal(1, UserMan::Module1.FindUser((UserMan::CUserListCtrl*)control, (sbyte*)name));
            }
            fixed (byte* name = System.Text.Encoding.ASCII.GetBytes("carl\0"))
            {
                Assert.Equal(-1, UserMan::Module1.FindUser((UserMan::CUserListCtrl*)control, (sbyte*)name));
            }
            // Releases what InitUserDataRoot set up at the same offset; the stack block goes away
            // when the method returns.
            UserMan::Module1.FreeUserDataRoot((UserMan::UserDataRoot*)(control + 176));
        }

        [Fact]
        public void ProjectTreeHelpersCutNamesAndCompareGuids()
        {
            // cutName returns the text after the space, so "ABC DEF" gives "DEF".
            fixed (byte* name = System.Text.Encoding.ASCII.GetBytes("ABC DEF\0"))
            {
                Assert.Equal("DEF", new string(PrmManager::Module1.cutName((sbyte*)name)));
            }
            // b is a copy of a and c is a new Guid, so IsEqualGUID returns int 1 for a and b, and
            // 0 for a and c.
            Guid a = Guid.NewGuid(), b = a, c = Guid.NewGuid();
            Assert.Equal(1, PrmManager::Module1.IsEqualGUID((PrmManager::_GUID*)&a, (PrmManager::_GUID*)&b));
            Assert.Equal(0, PrmManager::Module1.IsEqualGUID((PrmManager::_GUID*)&a, (PrmManager::_GUID*)&c));
        }

        [Fact]
        public void SignalInfoControllerIgnoresRightsChangesWithoutAView()
        {
            // No view is open, so the call passes as long as it does not throw.
            SignalInfoAddIn::CSignalInfoViewController.OnUserRightsChanged();
        }

        [Fact]
        public void EthernetHelperStopsWhenNotRunning()
        {
            // Stop on a CEthernet that was never started, followed by Dispose from the using, must
            // both return without throwing.
            using (var ethernet = new CEthernet())
            {
                ethernet.Stop();
            }
        }
    }
}
