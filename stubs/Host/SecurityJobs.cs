// Security jobs of the host stand-in: loads the security add-in (ProgId ST.SecurityManager.27s) at
// start, offers it the host services, opens and closes projects, logs users on and off.
namespace Host
{
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using MULTIPROG;
    using PrmLib;
    using Syritia.SecurityManager;
    using Syritia.UtlCLibServiceProvider;

    public partial class MainForm
    {
        private IMwtAddIn securityAddIn;
        private string openProject;
        private readonly ToolStripStatusLabel securityLevel = new ToolStripStatusLabel("No user");

        /// <summary>The host services that the add-ins ask for (project notifications, context menus).</summary>
        public HostComponentManagement ComponentManagement { get; private set; }

        private static ISecurityManager SecurityManager
        {
            get { return UtlSecurityManager.ServiceProvider?.GetService(typeof(ISecurityManager)) as ISecurityManager; }
        }

        partial void AddSecurityJobs()
        {
            this.ComponentManagement = new HostComponentManagement();
            UtlCLibService.Instance.StatusBarHandler = text => this.StatusText = text;
            UtlCLibService.Instance.EventHandler = this.ShowSecurityEvent;
            this.statusBar.Items.Add(this.securityEvent);
            this.statusBar.Items.Add(this.securityLevel);
            this.securityAddIn = (IMwtAddIn)MainForm.CreateByProgId("ST.SecurityManager.27s");
            this.securityAddIn.OnConnection(this.ComponentManagement, mwt_ConnectMode.mwt_CM_Load, 1);
            this.Load += (s, e) =>
            {
                this.securityAddIn.OnStartupComplete();
                this.VerifySecurityConfiguration();
            };
            this.FormClosed += (s, e) =>
            {
                this.CloseProject();
                this.securityAddIn.OnDisconnection(default(mwt_DisconnectMode));
            };

            this.AddJob("File", "Open project...", this.OpenProject);
            this.AddJob("File", "Close project", this.CloseProject);
            this.AddJob("File", "Project context menu", () =>
            {
                ContextMenuStrip menu = this.ComponentManagement.ContextMenus.CreateMenu(1, this.openProject);
                menu.ItemClicked += (s, e) => this.BeginInvoke((System.Action)this.ShowCurrentUser);
                menu.Show(Cursor.Position);
            });
            this.AddJob("Security", "Log on...", this.LogOn);
            this.AddJob("Security", "Log off", () =>
            {
                SecurityManager.LogOff();
                this.ShowCurrentUser();
            });
            this.AddJob("Security", "Verify configuration", this.VerifySecurityConfiguration);
            this.AddJob("Security", "User manager...", this.ShowUserManager);
        }

        private void VerifySecurityConfiguration()
        {
            int result = SecurityManager.VerifyConfiguration();
            this.StatusText = result == HRESULTs.S_OK ? "Security configuration verified" : "Security configuration not valid (0x" + result.ToString("X8") + ")";
        }

        private void OpenProject()
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Title = "Open project", CheckFileExists = false })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.CloseProject();
                    if (this.ComponentManagement.Notifications.ProjectOpen(CALL_CONDITION.CALLED_FROM_GUI, dialog.FileName))
                    {
                        this.openProject = dialog.FileName;
                        UtlCLibService.Instance.ProjectPath = dialog.FileName;
                        UtlCLibService.Instance.ProjectProperties = new System.Collections.Generic.Dictionary<uint, string> { { 10100u, Path.GetFileNameWithoutExtension(dialog.FileName) } }; // the project's name
                        this.Text = "Security - " + Path.GetFileName(this.openProject);
                        this.ShowCurrentUser();
                    }
                    else
                    {
                        MessageBox.Show(this, "Opening the project was refused.", "Open project", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        private void CloseProject()
        {
            if (this.openProject != null)
            {
                this.ComponentManagement.Notifications.ProjectClose(CALL_CONDITION.CALLED_FROM_GUI);
                this.OnProjectClosed();
                this.openProject = null;
                UtlCLibService.Instance.ProjectPath = null;
                UtlCLibService.Instance.ProjectProperties = null;
                this.Text = "Security";
                this.ShowCurrentUser();
            }
        }

        private void LogOn()
        {
            using (Form dialog = new Form { Text = "Log on", FormBorderStyle = FormBorderStyle.FixedDialog, ClientSize = new Size(280, 110), StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
            {
                TextBox user = new TextBox { Location = new Point(100, 12), Width = 168 };
                TextBox password = new TextBox { Location = new Point(100, 42), Width = 168, UseSystemPasswordChar = true };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(112, 76) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(193, 76) };
                dialog.Controls.AddRange(new Control[] { new Label { Text = "User name:", Location = new Point(12, 15), AutoSize = true }, user, new Label { Text = "Password:", Location = new Point(12, 45), AutoSize = true }, password, ok, cancel });
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    int result = SecurityManager.LogOn(user.Text, password.Text);
                    if (result != HRESULTs.S_OK)
                    {
                        MessageBox.Show(this, "Log on refused.", "Log on", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    this.ShowCurrentUser();
                }
            }
        }

        /// <summary>Shows the current user and access level.</summary>
        private void ShowCurrentUser()
        {
            SecurityManager.GetCurrentUserName(out string userName);
            SecurityManager.GetCurrentAccessLevel(out AccessLevel accessLevel);
            string[] levels = { "Development", "Commissioning", "Maintenance", "No access" };
            this.securityLevel.Text = (this.openProject != null ? Path.GetFileName(this.openProject) + " | " : string.Empty)
                + (string.IsNullOrEmpty(userName) ? "No user" : userName) + " - level: " + levels[(int)accessLevel];
        }
    }
}
