/*
 * Tests the utility service that AFHost supplies: CRC-32 chaining, special folders taken from XDG
 * environment variables, file and storage access, the UI culture given as a country code, ending a
 * process, the flash device driven through completion events, and the authenticator. Each test
 * points environment variables at its own temporary directory, since these are shared by the whole
 * process. The flash tests send commands through Run, which waits for one OperationFinished event
 * per command.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Syritia.ST.AFIntegration;
using Syritia.Utilities;
using Xunit;

namespace Security.Tests
{
    public class UtilityTests
    {
        /// <summary>
        /// The service is fetched again on every access, so a test that needs one instance across
        /// several calls keeps it in a local variable, as the CRC test does.
        /// </summary>
        private static IUtility Utility => (IUtility)AFHost.GetService(typeof(IUtility));

        private static string TempDir()
        {
            // The GUID in "N" format gives 32 hex digits without hyphens, so every call gets a
            // new, empty directory; nothing deletes it afterwards.
            string dir = Path.Combine(Path.GetTempPath(), "utl-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void Crc32OverStringsNumbersAndBytesChainsToTheKnownValue()
        {
            IUtility utility = Utility;
            utility.NewCrc32(0);
            utility.CalculateCrc32FromAsciiString("123456789", 9);
            // 0xCBF43926 is the standard CRC-32 check value for "123456789", so the running value
            // must end up the same however the input is split.
            Assert.Equal(0xCBF43926u, utility.ActualCrc32);

            // "1234" "56" "789" in three calls, the numbers little endian
            utility.NewCrc32(0);
            // 0x34333231 stored little endian is the bytes 31 32 33 34, which is "1234", and
            // 0x3635 is "56"; together with "789" they rebuild the same nine bytes.
            utility.CalculateCrc32FromUInt(0x34333231);
            utility.CalculateCrc32FromUShort(0x3635);
            utility.CalculateCrc32FromBytes(Encoding.ASCII.GetBytes("789"));
            Assert.Equal(0xCBF43926u, utility.ActualCrc32);

            utility.NewCrc32(0);
            utility.CalculateCrc32FromUnicodeString("1");
            // A Unicode string is hashed as UTF-16LE, so "1" becomes the two bytes 0x31, 0x00, and
            // the result is checked against the library CRC of exactly those bytes.
            Assert.Equal(Syritia.UtlCLibServiceProvider.UtlCLibService.Instance.CalculateCrc(new byte[] { 0x31, 0 }), utility.ActualCrc32);
        }

        [Fact]
        public void SpecialFoldersAreTheUsersAndTheSharedDocumentFolders()
        {
            string documents = TempDir(), shared = TempDir();
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", documents);
            Environment.SetEnvironmentVariable("XDG_PUBLICSHARE_DIR", shared);
            Assert.Equal(documents, Utility.GetSpecialPath(DataPath.UserProfilePath));
            // Both the profile path and the user data path resolve to the documents directory;
            // only the shared path uses XDG_PUBLICSHARE_DIR.
            Assert.Equal(documents, Utility.GetSpecialPath(DataPath.UserData));
            Assert.Equal(shared, Utility.GetSpecialPath(DataPath.CommonUserProfilePath));
            // An enum value outside the handled ones is rejected with an exception instead of
            // returning some path.
            Assert.Throws<ArgumentException>(() => Utility.GetSpecialPath((DataPath)7));
        }

        [Fact]
        public void AFileIsReadThroughTheStorageAccess()
        {
            var storage = (IUtilityStorageAccess)Utility;
            string file = Path.Combine(TempDir(), "data.txt");
            File.WriteAllText(file, "hello storage");
            Assert.True(storage.CanAccess(file, AccessMode.Read));
            Assert.False(storage.CanAccess(file + ".missing", AccessMode.Exist));
            // A plain text file is not a storage file, so OpenStorage returns null for it instead
            // of throwing.
            Assert.False(storage.IsStorageFile(file));
            Assert.Null(storage.OpenStorage(file, null, STGM.Read));
            string compound = Path.Combine(Path.GetDirectoryName(file), "data.stg");
            // This file begins with header bytes that IsStorageFile accepts, while the text file
            // above does not.
            File.WriteAllBytes(compound, new byte[] { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1, 0, 0 });
            Assert.True(storage.IsStorageFile(compound));
            Assert.NotNull(storage.OpenStorage(compound, null, STGM.Read));

            int handle = storage.Open(file, 0, AccessMode.Read);
            // "hello storage" is 13 ASCII characters, so the length is 13 and a 5-character read
            // returns "hello".
            Assert.Equal(13, storage.GetLength(handle));
            string text;
            Assert.Equal(5, storage.Read(handle, out text, 5));
            Assert.Equal("hello", text);
            Assert.True(storage.Close(handle));
            // Once a handle is closed it is no longer valid, so closing it again returns false.
            Assert.False(storage.Close(handle));
            Assert.Equal(-1, storage.Open(file + ".missing", 0, AccessMode.Read));
        }

        [Fact]
        public void UILanguageIsSetAndReadAsCountryCode()
        {
            var culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                // The culture is set as a three-digit code; "049" maps to de-DE, and reading it
                // back gives the code, not the culture name.
                Utility.CurrentUICulture = "049";
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentUICulture.Name);
                Assert.Equal("049", Utility.CurrentUICulture);
                Assert.Throws<ArgumentOutOfRangeException>(() => Utility.CurrentUICulture = "044");
            }
            finally
            {
                // The UI culture belongs to the thread, so it is restored here or later tests on
                // this thread would run in German.
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void AProcessWithoutWindowIsEndedAndTheApplicationBroughtToFront()
        {
            // Without the shell, sleeper.Id is the id of sleep itself, a process that has no
            // window.
            Process sleeper = Process.Start(new ProcessStartInfo("sleep", "30") { UseShellExecute = false });
            Utility.CloseUIProcess(sleeper.Id);
            Assert.True(sleeper.WaitForExit(2000));
            Assert.Throws<ArgumentException>(() => Utility.CloseUIProcess(0));
            Utility.BringApplicationToFront();
        }

        // Gives the commands one after the other without waiting; true when all of them succeeded.
        private static bool Run(ITsFlashAccess flash, params Action[] commands)
        {
            var results = new System.Collections.Concurrent.ConcurrentQueue<bool>();
            // One count per command, so Wait succeeds only after every command has reported its
            // completion.
            var done = new CountdownEvent(commands.Length);
            // Each call adds a new handler on the next line, so handlers left from earlier calls
            // have to be dropped first; otherwise their finished CountdownEvent would be signalled
            // again and throw.
            flash.ClearOperationFinishedEvents();
            flash.OperationFinished += (s, e) => { results.Enqueue(e.Succeeded); done.Signal(); };
            foreach (Action command in commands)
            {
                command();
            }

            // The 10-second limit turns a missing completion event into a failed test instead of a
            // hang.
            Assert.True(done.Wait(10000));
            return results.All(succeeded => succeeded);
        }

        [Fact]
        public void FirmwareInfoIsReadFromTheDevice()
        {
            Environment.SetEnvironmentVariable("TSFLASH_STATE", Path.Combine(TempDir(), "device.state"));
            ITsFlashAccess flash = Utility.TsFlashAccess;
            flash.Init(0);
            // Reading hardware info before any bootloader connection is reported as failed.
            Assert.False(Run(flash, flash.ReadHardwareInfo));
            Assert.False(Run(flash, () => flash.ConnectToBootloader("2 COM2")));
            Assert.True(Run(flash, () => flash.ConnectToBootloader("1 COM1")));
            // Two reads in one Run both have to succeed.
            Assert.True(Run(flash, flash.ReadHardwareInfo, flash.ReadHardwareInfo));
            Assert.Equal(new[] { "1", "3", "16", "1", "V1.2.0", "V1.2.0", "ERR: 0x00 (0)" },
                new[] { flash.VendorID, flash.GroupID, flash.FamilyID, flash.DeviceID, flash.FWVersion1, flash.FWVersion2, flash.ErrorCodeChannel1 });
        }

        [Fact]
        public void SlavesAreListedAndASlavesFirmwareIsUpdated()
        {
            string dir = TempDir();
            Environment.SetEnvironmentVariable("TSFLASH_STATE", Path.Combine(dir, "device.state"));
            ITsFlashAccess flash = Utility.TsFlashAccess;
            flash.Init(0);
            Assert.True(Run(flash, () => flash.ConnectToSlaveBootloader("1")));
            Assert.Equal(new[] { "01", "02" }, flash.SlavesAddressList.ToArray());

            // Init(2) sets the access up again, after which a bootloader address is given without
            // a port.
            flash.Init(2);
            Assert.True(Run(flash, () => flash.ConnectToBootloader("1")));
            string package = Path.Combine(dir, "fw.pud");
            File.WriteAllText(package, "Device-ID: 1\nFW-Version: V2.0.0\n");
            // The package header names device 1, which this update refuses; with Device-ID 161 it
            // goes through, and the next read reports the new ID and version.
            Assert.False(Run(flash, () => flash.UpdateFirmware(package)));
            File.WriteAllText(package, "Device-ID: 161\nFW-Version: V2.0.0\n");
            Assert.True(Run(flash, () => flash.UpdateFirmware(package)));
            Assert.True(Run(flash, flash.ReadHardwareInfo));
            Assert.Equal("161", flash.DeviceID);
            Assert.Equal("V2.0.0", flash.FWVersion2);
        }

        [Fact]
        public void AuthenticatorAcceptsItsOwnRightAnswerAndRefusesAWrongOne()
        {
            var authenticator = new Authenticator();
            Assert.NotEmpty(authenticator.Question);
            // the answer the class itself computed for this question
            string answer = (string)typeof(Authenticator).GetField("answer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(authenticator);
            // A correct answer with a digit added has to be rejected.
            Assert.False(authenticator.VerifyAnswer(answer + "0"));
            Assert.True(authenticator.VerifyAnswer(answer));
        }
    }
}
