// Stand-in for 025's native user-manager and user-properties dialogs (they run only in the Windows
// host): the users of 021's UserData, added, changed and removed there, the network user database
// path (application property 1902), saved through UserData; and the host's side of 021's events.
namespace Host
{
    using System.Drawing;
    using System.Resources;
    using System.Text;
    using System.Windows.Forms;
    using Syritia.SecurityManager;
    using Syritia.UtlCLibServiceProvider;

    public partial class MainForm
    {
        // 021's user database messages and dialog title (IDS_USERMAN_*).
        private static readonly ResourceManager UserManResources = new ResourceManager("Syritia.UtlCLibServiceProvider.Properties.Resource", typeof(UserData).Assembly);

        private readonly ToolStripStatusLabel securityEvent = new ToolStripStatusLabel();

        /// <summary>Shows 021's access management events (AccessManagementEvent, with user or project) in the status bar.</summary>
        private void ShowSecurityEvent(uint id, string text)
        {
            string[] events = { null, "User added", "User removed", "User changed", "Passwords reset", "User database created", "User database changed", "Logged on", "Log on failed", "All users removed", "Certification enabled", "Certification disabled" };
            this.securityEvent.Text = events[id] + (string.IsNullOrEmpty(text) ? string.Empty : ": " + text);
        }

        private void ShowUserManager()
        {
            string title = UserManResources.GetString("IDS_USERMAN_DLG_TITLE");
            using (UserData data = new UserData())
            {
                int status = data.LoadAndLock();
                if (!HRESULTs.SUCCEEDED(status))
                {
                    MessageBox.Show(this, "The user database could not be loaded.", title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                using (Form dialog = new Form { Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, ClientSize = new Size(420, 310), StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
                {
                    ListView list = new ListView { View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false, Location = new Point(12, 12), Size = new Size(300, 200) };
                    list.Columns.Add("User name", 150);
                    list.Columns.Add("Access level", 120);
                    TextBox path = new TextBox { Location = new Point(12, 240), Width = 396, Text = data.NetworkDatabase };
                    Button add = new Button { Text = "Add...", Location = new Point(324, 12), Width = 84 };
                    Button change = new Button { Text = "Change...", Location = new Point(324, 42), Width = 84 };
                    Button remove = new Button { Text = "Remove", Location = new Point(324, 72), Width = 84 };
                    Button ok = new Button { Text = "OK", Location = new Point(252, 276) };
                    Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(333, 276) };
                    dialog.Controls.AddRange(new Control[] { list, add, change, remove, new Label { Text = "Network user database:", Location = new Point(12, 222), AutoSize = true }, path, ok, cancel });
                    dialog.AcceptButton = ok;
                    dialog.CancelButton = cancel;

                    // Changes to a protected local copy can't be saved (UserDatabase's messages say so).
                    add.Enabled = change.Enabled = remove.Enabled = !data.LocalDatabaseProtected;
                    System.Action fill = () =>
                    {
                        list.Items.Clear();
                        foreach (User user in data)
                        {
                            list.Items.Add(new ListViewItem(new[] { user.name, user.group }));
                        }
                    };
                    fill();
                    add.Click += (s, e) =>
                    {
                        User user = new User { name = string.Empty, fullName = string.Empty, description = string.Empty, password = string.Empty, group = User.USER_DEVELOPMENT };
                        if (this.EditUser(data, user, true))
                        {
                            data.AddUser(user);
                            fill();
                        }
                    };
                    change.Click += (s, e) =>
                    {
                        User user = list.SelectedIndices.Count == 1 ? data.GetUserAt(list.SelectedIndices[0]) : null;
                        if (user != null && this.EditUser(data, user, false))
                        {
                            data.SetEvent(AccessManagementEvent.UME_MODIFY, user.name);
                            fill();
                        }
                    };
                    remove.Click += (s, e) =>
                    {
                        if (list.SelectedIndices.Count == 1)
                        {
                            data.RemoveUserAt(list.SelectedIndices[0]);
                            fill();
                        }
                    };
                    ok.Click += (s, e) =>
                    {
                        // A new network path is taken and locked, so Save copies the users there and keeps the path.
                        if (path.Text != data.NetworkDatabase)
                        {
                            data.UnlockNetworkDatabase();
                            data.NetworkDatabase = path.Text;
                        }

                        int lockStatus = path.Text.Length == 0 || data.IsNetworkDatabaseLocked() ? HRESULTs.S_OK : data.LockNetworkDatabase();
                        if (lockStatus != HRESULTs.S_OK)
                        {
                            string message = UserManResources.GetString(lockStatus == HRESULTs.S_FALSE ? "IDS_USERMAN_ERR_NO_NETWORK_DATABASE" : "IDS_USERMAN_ERR_DATABASE_ALREADY_IN_USE");
                            MessageBox.Show(dialog, string.Format(message, path.Text), title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else if (data.Save() != HRESULTs.S_OK)
                        {
                            MessageBox.Show(dialog, "The user database could not be saved.", title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            UtlCLibService.Instance.SetApplicationPropertyString(1902u, new StringBuilder(path.Text));
                            dialog.DialogResult = DialogResult.OK;
                        }
                    };
                    dialog.ShowDialog(this);
                }
            }
        }

        /// <summary>025's user properties: name (new users only, not one already there), password and access level.</summary>
        private bool EditUser(UserData data, User user, bool isNew)
        {
            using (Form dialog = new Form { Text = isNew ? "New user" : "User properties", FormBorderStyle = FormBorderStyle.FixedDialog, ClientSize = new Size(280, 140), StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
            {
                TextBox name = new TextBox { Location = new Point(100, 12), Width = 168, MaxLength = 25, Text = user.name, ReadOnly = !isNew };
                TextBox password = new TextBox { Location = new Point(100, 42), Width = 168, MaxLength = 25, Text = user.password, UseSystemPasswordChar = true };
                ComboBox level = new ComboBox { Location = new Point(100, 72), Width = 168, DropDownStyle = ComboBoxStyle.DropDownList };
                level.Items.AddRange(new object[] { User.USER_DEVELOPMENT, User.USER_COMMISSIONING, User.USER_MAINTENANCE, User.USER_ADMINISTRATION });
                level.SelectedIndex = System.Math.Max(0, level.Items.IndexOf(user.group));
                Button ok = new Button { Text = "OK", Location = new Point(112, 106) };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(193, 106) };
                dialog.Controls.AddRange(new Control[] { new Label { Text = "User name:", Location = new Point(12, 15), AutoSize = true }, name, new Label { Text = "Password:", Location = new Point(12, 45), AutoSize = true }, password, new Label { Text = "Access level:", Location = new Point(12, 75), AutoSize = true }, level, ok, cancel });
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                ok.Click += (s, e) =>
                {
                    bool exists = false;
                    foreach (User other in data)
                    {
                        exists |= isNew && string.Compare(other.name, name.Text, true) == 0;
                    }

                    if (exists)
                    {
                        MessageBox.Show(dialog, "The user '" + name.Text + "' already exists.", dialog.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        dialog.DialogResult = DialogResult.OK;
                    }
                };
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return false;
                }

                user.name = name.Text;
                user.password = password.Text;
                user.group = (string)level.SelectedItem;
                return true;
            }
        }
    }
}
