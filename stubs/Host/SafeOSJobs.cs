// SafeOS jobs of the host stand-in: the online driver selection of the virtual SafeOS (022), the
// host's part (its SimCom) that passes the engineering tool's frames to the virtual SafeOS and back,
// and closing its controller connection when the project closes and at exit.
namespace Host
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using Syritia.SafeOSProtocolParserImpl;
    using Syritia.ST.AFIntegration;
    using Syritia.UtlCLibServiceProvider;
    using Syritia.VirtSafeOSManager;

    public partial class MainForm
    {
        private const int SafeOSIslandNumber = 1;

        /// <summary>The safety project's online settings, as the host keeps them.</summary>
        private string safeOSSettings = string.Empty;

        private static IVirtSafeOSManager VirtSafeOSManager
        {
            get { return (IVirtSafeOSManager)AFHost.GetService(typeof(IVirtSafeOSManager)); }
        }

        partial void OnProjectClosed()
        {
            VirtSafeOSManager.ClosePlcConnection();
        }

        partial void AddSafeOSJobs()
        {
            this.FormClosed += (s, e) => VirtSafeOSManager.ClosePlcConnection();
            this.AddJob("SafeOS", "Driver selection...", () =>
            {
                string updated;
                if (VirtSafeOSManager.GetOnlineConfigurationSettings(SafeOSIslandNumber, this.safeOSSettings, out updated))
                {
                    this.safeOSSettings = updated;
                }

                this.StatusText = "Online settings: " + updated;
                MessageBox.Show(this, "Online settings: " + updated, "Driver selection");
            });
            this.AddJob("SafeOS", "Log in to the virtual SafeOS", () =>
            {
                IVirtSafeOSManager manager = VirtSafeOSManager;
                manager.ClosePlcConnection();
                manager.Init(this.safeOSSettings);
                byte[] request = SafeOSLogInFrame(Environment.UserName, Environment.MachineName);
                manager.ReceiveData(request);
                byte[] reply, state = null;
                manager.TransmitData(out reply);
                if (reply != null)
                {
                    // Then, as the logged-in user (reply word 26), message 1: the PCOS state query
                    // (service 10); its reply's data (from byte 32) are state id, 0, 0, project flag.
                    manager.ReceiveData(SafeOSFrame(new byte[] { 0x03, 0xC1, 0, 4, 204, 0, 0, 10, 0, 1, 0, 0 }, new ProtocolStream(reply).ReadUInt16(26), 1));
                    manager.TransmitData(out state);
                }

                this.ShowDocument("Virtual SafeOS", new TextBox
                {
                    Multiline = true,
                    ReadOnly = true,
                    ScrollBars = ScrollBars.Both,
                    Text = "Driver: " + manager.CurrentOnlineDriver + "\r\nSettings: " + this.safeOSSettings +
                        "\r\nLog-in frame: " + BitConverter.ToString(request) +
                        "\r\nReply: " + (reply == null ? "none" : BitConverter.ToString(reply)) +
                        "\r\nState reply: " + (state == null ? "none" : BitConverter.ToString(state) + "\r\nProject: " + (state[35] == 1 ? "available" : "none")),
                });
            });
        }

        /// <summary>
        /// The engineering tool's log-in frame: SafeOS header with user 0, counter 0 and the
        /// communication rights service 0x03C0 with access code 1 (log in), a GUID and the user and
        /// host names.
        /// </summary>
        private static byte[] SafeOSLogInFrame(string userName, string hostName)
        {
            byte[] name = Encoding.Unicode.GetBytes(userName), host = Encoding.Unicode.GetBytes(hostName);
            byte[] payload = new byte[26 + name.Length + host.Length];
            ProtocolStream stream = new ProtocolStream(payload);
            stream.WriteUInt16(0, 0x03C0);
            stream.WriteUInt16(2, (ushort)((payload.Length / 2) - 2));
            stream.WriteUInt16(4, 1);
            stream.WriteData(6, Guid.NewGuid().ToByteArray(), 16);
            stream.WriteUInt16(22, (ushort)(name.Length / 2));
            stream.WriteData(24, name, name.Length);
            stream.WriteUInt16(24 + name.Length, (ushort)(host.Length / 2));
            stream.WriteData(26 + name.Length, host, host.Length);
            return SafeOSFrame(payload, 0, 0);
        }

        /// <summary>
        /// A request: SafeOS header (id 0x03A1, lengths, CRC-32 over user, counter, control word and
        /// payload) and the payload.
        /// </summary>
        private static byte[] SafeOSFrame(byte[] payload, ushort user, ushort counter)
        {
            byte[] frame = new byte[16 + payload.Length];
            ProtocolStream stream = new ProtocolStream(frame);
            stream.WriteUInt16(0, 0x03A1);
            stream.WriteUInt16(2, (ushort)(((10 + payload.Length + 1) / 2) + 2));
            stream.WriteUInt16(4, (ushort)(10 + payload.Length));
            stream.WriteUInt16(10, user);
            stream.WriteUInt16(12, counter);
            stream.WriteData(16, payload, payload.Length);
            stream.WriteUInt32(6, UtlCLibService.Instance.CalculateCrc(frame.Skip(10).ToArray()));
            return frame;
        }
    }
}
