// Stand-in for an online driver's own settings page in the online configuration wizard.
namespace ControllerStandIn
{
    using System.Drawing;
    using System.Windows.Forms;
    using Syritia.PlcOnlineDriver;

    /// <summary>
    /// Edits the driver's settings in the wizard's new settings.
    /// </summary>
    internal class ControllerSettingsPage : UserControl, IOnlineConfiguratorPage
    {
        private readonly ControllerDriver driver;

        public ControllerSettingsPage(ControllerDriver driver)
        {
            this.driver = driver;
            this.Size = new Size(420, 170);
            this.AddField(ControllerDriver.InputsKey, "Input terminals (hex bytes):", 20);
            this.AddField(ControllerDriver.CycleTimeKey, "Cycle time (ms):", 60);
        }

        public IOnlineConfiguratorPage PreviousPage { get; set; }

        public IOnlineConfiguratorPage NextPage { get; set; }

        public object PageControl
        {
            get { return this; }
        }

        private void AddField(string key, string text, int top)
        {
            this.Controls.Add(new Label { Text = text, Location = new Point(12, top + 3), AutoSize = true });
            TextBox box = new TextBox { Name = key, Location = new Point(190, top), Width = 200 };
            this.Controls.Add(box);
            this.ParentChanged += (s, e) =>
            {
                string value;
                IDriverSettings settings = this.driver.OnlineConfiguratorController?.NewDriverSettings;
                if (this.Parent != null && settings != null && settings.TryGetValue(key, out value))
                {
                    box.Text = value;
                }
            };
            box.TextChanged += (s, e) =>
            {
                IDriverSettings settings = this.driver.OnlineConfiguratorController?.NewDriverSettings;
                if (settings != null)
                {
                    settings[key] = box.Text;
                }
            };
        }
    }
}
