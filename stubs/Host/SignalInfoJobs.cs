// Stand-in for the host's signal info entry: the managed join that 017's native half makes in
// CSignalInfoViewController.DisplayView (017 can't run here), calling the same managed classes of 019.
namespace Host
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using SignalInfoView;
    using Syritia.SecurityManager;
    using Syritia.UtlCLibServiceProvider;

    public partial class MainForm
    {
        /// <summary>The host's signals (id, name, description, value, type, device position, device, safe).</summary>
        private readonly List<object[]> signalTable = new List<object[]>
        {
            new object[] { "1", "EStop_1", "Emergency stop, channel 1", "TRUE", SignalInfoType.Input, 1, "Safety controller", true },
            new object[] { "2", "EStop_2", "Emergency stop, channel 2", "TRUE", SignalInfoType.Input, 1, "Safety controller", true },
            new object[] { "3", "Door_Closed", "Guard door closed", "FALSE", SignalInfoType.Input, 2, "Remote I/O", true },
            new object[] { "4", "Motor_Enable", "Drive enable", "FALSE", SignalInfoType.Output, 1, "Safety controller", true },
            new object[] { "5", "Lamp_Ready", "Ready lamp", "FALSE", SignalInfoType.Output, 2, "Remote I/O", false },
            new object[] { "6", "Fault_Report", "Fault report to the line controller", "0", SignalInfoType.NotifyOutput, 1, "Safety controller", false },
        };

        private bool signalViewOpen;

        partial void AddSignalInfoJobs()
        {
            this.AddJob("SignalInfo", "Signal info view", () => this.DisplaySignalView("EStop_2"));
        }

        /// <summary>
        /// As DisplayView: one view at a time, filled with the signals, read-only unless the security
        /// manager grants WriteSignalVariable; edited values are kept by signal id (ListChanged) and
        /// written to the signals when the view is closed with OK.
        /// </summary>
        private void DisplaySignalView(string activeSignalName)
        {
            if (this.signalViewOpen)
            {
                return;
            }

            List<SignalInfo> signals = new List<SignalInfo>();
            foreach (object[] s in this.signalTable)
            {
                SignalInfoType type = (SignalInfoType)s[4];
                bool safe = (bool)s[7];
                signals.Add(new SignalInfo
                {
                    Id = (string)s[0], Name = (string)s[1], Description = (string)s[2], Value = (string)s[3],
                    SignalType = type, SignalTypeName = type.ToString(), DevicePosition = (int)s[5], DeviceName = (string)s[6],
                    IsSafeSignal = safe, SafeStandardName = safe ? "Safe signals" : "Standard signals",
                });
            }

            Dictionary<string, string> changedValues = new Dictionary<string, string>();
            ISignalInfoView view = SignalInfoViewFactory.CreateView();
            view.Initialize(signals, Application.ProductName + " " + Application.ProductVersion, activeSignalName);
            view.IsReadOnly = !CanChangeSignalInfo();
            view.ListChanged += (sender, e) =>
            {
                SignalInfo signal = ((ISignalInfoView)sender)[e.NewIndex];
                changedValues[signal.Id] = signal.Value;
            };

            this.signalViewOpen = true;
            try
            {
                if (view.Show() == DialogResult.OK)
                {
                    foreach (object[] s in this.signalTable)
                    {
                        string value;
                        if (changedValues.TryGetValue((string)s[0], out value))
                        {
                            s[3] = value;
                        }
                    }

                    this.StatusText = changedValues.Count + " signal value(s) changed";
                }
            }
            finally
            {
                this.signalViewOpen = false;
                ((Form)view).Dispose();
            }
        }

        private static bool CanChangeSignalInfo()
        {
            ISecurityManager securityManager = UtlSecurityManager.ServiceProvider == null ? null : UtlSecurityManager.ServiceProvider.GetService(typeof(ISecurityManager)) as ISecurityManager;
            Authorization authorization = Authorization.Undefined;
            if (securityManager != null)
            {
                securityManager.GetAuthorization(RequestedActivity.WriteSignalVariable, out authorization);
            }

            return authorization == Authorization.Granted;
        }
    }
}
