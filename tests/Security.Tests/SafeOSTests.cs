/*
 * Runs the virtual safe OS manager from AFHost end to end. Frames are built as the engineering
 * tool sends them, passed to ReceiveData, and the answer is fetched with TransmitData. The class
 * also acts as service provider and security manager, so the authorization test can plug itself
 * into UtlSecurityManager; Dispose restores the earlier provider. The user, counter and blockId
 * fields carry session state from one frame to the next. The log-in reply sets the user, and every
 * later frame takes the next counter and block number, so the calls in the first test must run in
 * the order shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Syritia.SafeOSProtocolParserImpl;
using Syritia.SecurityManager;
using Syritia.ST.AFIntegration;
using Syritia.UtlCLibServiceProvider;
using Syritia.VirtSafeOSManager;
using Syritia.VirtSafeOSManagerImpl;
using Xunit;

namespace Security.Tests
{
    public class SafeOSTests : IServiceProvider, ISecurityManager, IDisposable
    {
        /// <summary>
        /// Body is the reply offset where service data begins after the SafeOS header. PcosBody
        /// additionally skips the PCOS and ProConOS headers.
        /// </summary>
        private const int Body = SafeOSConstants.SafeOSResponseProtocolHeaderSize;
        private const int PcosBody = Body + SafePcosConstants.SafePcosResponseProtocolHeaderSize + SafePcosConstants.ProConOSProtocolHeaderSize;
        /// <summary>
        /// Captured when the instance is constructed; xUnit creates a new instance for each test,
        /// so Dispose restores what that test found.
        /// </summary>
        private readonly IServiceProvider previous = UtlSecurityManager.ServiceProvider;
        private readonly IVirtSafeOSManager manager = (IVirtSafeOSManager)AFHost.GetService(typeof(IVirtSafeOSManager));
        private ushort user, counter;
        private byte blockId = 1;
        private Authorization granted;

        public void Dispose() => UtlSecurityManager.ServiceProvider = previous;

        object IServiceProvider.GetService(Type serviceType) => serviceType == typeof(ISecurityManager) ? this : null;
        /// <summary>
        /// Only SwitchOnline receives the configured grant; every other activity gets Undefined.
        /// </summary>
        void ISecurityManager.GetAuthorization(RequestedActivity activity, out Authorization authorization) => authorization = activity == RequestedActivity.SwitchOnline ? granted : Authorization.Undefined;
        int ISecurityManager.VerifyConfiguration() => 0;
        int ISecurityManager.LogOn(string userName, string password) => 0;
        int ISecurityManager.LogOff() => 0;
        int ISecurityManager.GetCurrentUserName(out string userName) { userName = null; return 0; }
        int ISecurityManager.GetCurrentAccessLevel(out AccessLevel accessLevel) { accessLevel = default(AccessLevel); return 0; }
        int ISecurityManager.LoadAuthorizationConfiguration(string configurationFileName) => 0;
        int ISecurityManager.IsProjectPasswordManagerActive(out bool isPrjPwdManActive) { isPrjPwdManActive = false; return 0; }

        // A frame as the engineering tool sends it: header, CRC over user, counter, control word and payload.
        private byte[] Send(byte[] payload, ushort? wrongCounter = null)
        {
            var frame = new byte[SafeOSConstants.SafeOSRequestProtocolHeaderSize + payload.Length];
            var stream = new ProtocolStream(frame);
            stream.WriteUInt16(0, SafeOSConstants.SafeOSId);
            // The word count rounds odd byte counts up. For example, a 10-byte payload gives
            // (21)/2 + 2 = 12 here and 20 at offset 4.
            stream.WriteUInt16(2, (ushort)((10 + payload.Length + 1) / 2 + 2));
            stream.WriteUInt16(4, (ushort)(10 + payload.Length));
            stream.WriteUInt16(10, user);
            // An explicit wrong counter leaves the running counter untouched, so later frames stay
            // in sequence.
            stream.WriteUInt16(12, wrongCounter ?? counter++);
            stream.WriteData(SafeOSConstants.SafeOSRequestProtocolHeaderSize, payload, payload.Length);
            // The CRC covers everything from offset 10 on, so it is written last, after user,
            // counter and payload are in place.
            stream.WriteUInt32(6, UtlCLibService.Instance.CalculateCrc(frame.Skip(10).ToArray()));
            Assert.Equal(frame.Length, manager.ReceiveData(frame));
            manager.TransmitData(out byte[] reply);
            return reply;
        }

        private byte[] Pcos(byte service, params byte[] data)
        {
            // A 12-byte PCOS header is followed by the data. With no data, the count at offset 2
            // is (13)/2 − 2 = 4.
            var payload = new byte[12 + data.Length];
            var stream = new ProtocolStream(payload);
            stream.WriteUInt16(0, SafeOSConstants.SafeOSToSafePcosService);
            stream.WriteUInt16(2, (ushort)((payload.Length + 1) / 2 - 2));
            stream.WriteByte(4, SafePcosConstants.SyncFlag);
            stream.WriteByte(7, service);
            // Every PCOS block gets the next block number.
            stream.WriteByte(9, blockId++);
            stream.WriteUInt16(10, (ushort)data.Length, false);
            data.CopyTo(payload, 12);
            return Send(payload);
        }

        /// <summary>
        /// Each entry is 16 bytes: a 4-byte address and a 2-byte size in BitConverter order, with
        /// zero padding, followed by the area letter and the bit number.
        /// </summary>
        private static byte[] Variable(uint address, ushort size, char kind, byte bit) =>
            BitConverter.GetBytes(address).Concat(new byte[2]).Concat(BitConverter.GetBytes(size)).Concat(new byte[] { 0, 0, 0, (byte)kind, 0, bit }).ToArray();

        /// <summary>
        /// Reads a 16-bit value with the high byte first.
        /// </summary>
        private static int Word(byte[] reply, int at) => (reply[at] << 8) | reply[at + 1];

        [Fact]
        public void VirtualSafeOSAnswersFromTheControllerThroughItsDriver()
        {
            // With project properties set, the state reply ends in 1. The second test shows that
            // it ends in 0 without them.
            UtlCLibService.Instance.ProjectProperties = new Dictionary<uint, string> { { 10100u, "Plant" } };
            manager.Init("-asmbly:PlcOnlineDriver.dll -islandNumber:1 -inputs:12345678");
            Assert.Equal("PlcOnlineDriver.dll", manager.CurrentOnlineDriver);

            byte[] name = Encoding.Unicode.GetBytes("tester"), host = Encoding.Unicode.GetBytes("pc");
            var logIn = new byte[26 + name.Length + host.Length];
            var stream = new ProtocolStream(logIn);
            stream.WriteUInt16(0, SafeOSConstants.CommRightsService);
            stream.WriteUInt16(2, (ushort)(logIn.Length / 2 - 2));
            stream.WriteUInt16(4, 1); // log in
            stream.WriteUInt16(22, (ushort)(name.Length / 2));
            stream.WriteData(24, name, name.Length);
            stream.WriteUInt16(24 + name.Length, (ushort)(host.Length / 2));
            stream.WriteData(26 + name.Length, host, host.Length);
            byte[] reply = Send(logIn);
            Assert.Equal(SafeOSConstants.CommRightsService | SafeOSConstants.ServiceCodeAnswerBitMask, Word(reply, Body));
            Assert.Equal(SafeOSConstants.PositiveResultCode, Word(reply, Body + 4));
            // The user number comes from the log-in reply. Counting restarts at 1 for every frame
            // after it.
            user = (ushort)Word(reply, Body + 8);
            counter = 1;
            Assert.Equal(1, user);

            Assert.Equal("P0300", Encoding.ASCII.GetString(Pcos(SafePcosConstants.PlcLoginService), PcosBody, 5));
            Assert.Equal(new byte[] { SafePcosConstants.PlcStateSafeRun, 0, 0, 1 }, Pcos(SafePcosConstants.PlcStateInfoService).Skip(PcosBody).Take(4));

            // safe input byte 1, bit 5 of safe input byte 0, safe output word at 2
            byte[] list = new byte[] { 1, 1, 42, 0, 3, 0 }.Concat(Variable(1, 1, 'I', 0)).Concat(Variable(0, 1, 'I', 5)).Concat(Variable(2, 2, 'Q', 0)).ToArray();
            Assert.Equal(new byte[2], Pcos(SafePcosConstants.ReceiveDataService, list).Skip(PcosBody));
            reply = Pcos(SafePcosConstants.SendStatusDataService, 1, 1);
            Assert.Equal(0, reply[Body + 9]);
            Assert.Equal(new byte[] { 11, 0, 3, 0, 0, 0x34, 0, 1, 0, 0x56, 0x78 }, reply.Skip(PcosBody));

            var firmware = new byte[10];
            stream = new ProtocolStream(firmware);
            stream.WriteUInt16(0, SafeOSConstants.ReadValueService);
            stream.WriteUInt16(2, 3);
            stream.WriteUInt16(4, 1);
            stream.WriteUInt16(6, 0x0105);
            stream.WriteUInt16(8, 2);
            Assert.Equal(new byte[] { 0, 0, 1, 0 }, Send(firmware).Skip(Body + 12));

            // Counter 99 is out of sequence. The answer holds the service with its answer bit, 2,
            // the invalid-counter code and the rejected counter 99.
            reply = Send(firmware, 99);
            Assert.Equal(new[] { SafeOSConstants.ReadValueService | SafeOSConstants.ServiceCodeAnswerBitMask, 2, SafeOSConstants.InvalidMessageCounterResultCode, 99 },
                Enumerable.Range(0, 4).Select(i => Word(reply, Body + 2 * i)));
            // The first close succeeds; the second test shows that a repeated close returns false.
            Assert.True(manager.ClosePlcConnection());
            UtlCLibService.Instance.ProjectProperties = null;

            // A marker cell in the second block of 255 (cell 300): ID 43 + 1 with the cell's place 45 in that block.
            var marker = new PcosVariable();
            // ParseVariableData must accept the 16-byte entry built by Variable before the control
            // code can be derived from it.
            Assert.True(marker.ParseVariableData(Variable(1048576 + 600 - 32, 1, 'M', 0)));
            Assert.Equal(0x2C00002D.ToString(), SafetyBridgeVariableMapper.GetControlCode(marker));
        }

        [Fact]
        public void WithoutAnOpenProjectTheStateHasNoProjectAndTheConnectionClosesOnce()
        {
            manager.Init("-asmbly:PlcOnlineDriver.dll -islandNumber:1");
            Assert.Equal(new byte[] { SafePcosConstants.PlcStateSafeRun, 0, 0, 0 }, Pcos(SafePcosConstants.PlcStateInfoService).Skip(PcosBody).Take(4));
            Assert.True(manager.ClosePlcConnection());
            Assert.False(manager.ClosePlcConnection());
        }

        [Fact]
        public void DriverSettingsAreEditableOnlyWithFullRightsToSwitchOnline()
        {
            // With no service provider there is no security manager to ask, and the user is not
            // authorized.
            UtlSecurityManager.ServiceProvider = null;
            Assert.False(VirtSafeOSManager.IsUserAuthorized());
            UtlSecurityManager.ServiceProvider = this;
            granted = Authorization.WriteExecute;
            // WriteExecute is not enough; only ReadWriteExecute for SwitchOnline authorizes the
            // user.
            Assert.False(VirtSafeOSManager.IsUserAuthorized());
            granted = Authorization.ReadWriteExecute;
            Assert.True(VirtSafeOSManager.IsUserAuthorized());
        }
    }
}
