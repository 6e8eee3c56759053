// Stand-in for the host's signal info entry: the managed join that 017's native half makes in
// CSignalInfoViewController.DisplayView (017 can't run here), calling the same managed classes of 019,
// on the host's project signals (ProjectSignals.cs).
namespace Host
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using SignalInfoView;
    using Syritia.SecurityManager;
    using Syritia.UtlCLibServiceProvider;

    public partial class MainForm
    {
        private bool signalViewOpen;

        partial void AddSignalInfoJobs()
        {
            this.AddJob("SignalInfo", "Signal info view", () => this.DisplaySignalView("EStop_2"));
        }

        /// <summary>
        /// As DisplayView: one view at a time, filled with the signals (id: position in the table),
        /// read-only unless the security manager grants WriteSignalVariable; edited values are kept by
        /// signal id (ListChanged) and written to the signals when the view is closed with OK.
        /// </summary>
        private void DisplaySignalView(string activeSignalName)
        {
            if (this.signalViewOpen)
            {
                return;
            }

            List<SignalInfo> signals = new List<SignalInfo>();
            foreach (ProjectSignal s in ProjectSignal.Table)
            {
                SignalInfoType type = (SignalInfoType)Enum.Parse(typeof(SignalInfoType), s.Type);
                signals.Add(new SignalInfo
                {
                    Id = (signals.Count + 1).ToString(), Name = s.Name, Description = s.Description, Value = s.Value,
                    SignalType = type, SignalTypeName = type.ToString(), DevicePosition = s.DevicePosition, DeviceName = s.Device,
                    IsSafeSignal = s.Safe, SafeStandardName = s.Safe ? "Safe signals" : "Standard signals",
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
                    foreach (KeyValuePair<string, string> change in changedValues)
                    {
                        ProjectSignal.Table[int.Parse(change.Key) - 1].Value = change.Value;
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
