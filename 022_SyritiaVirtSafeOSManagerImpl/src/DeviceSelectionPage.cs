/*
 * First page of the driver wizard: it lists the discovered driver objects in a sorted drop-down
 * and preselects the one whose FullDriverName equals the controller's AssemblyName, or else the
 * first one. It links the chosen driver's own page as NextPage. Each selection change rebuilds the
 * controller's NewDriverSettings and writes the chosen driver name back to AssemblyName. The
 * settings come from the applied CurrentDriverSettings when the same driver is chosen, and from
 * the driver's DefaultSettings otherwise.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Syritia.PlcOnlineDriver;

namespace Syritia.VirtSafeOSManagerImpl
{
    internal partial class DeviceSelectionPage : UserControl, IOnlineConfiguratorPage
    {
        /// <summary>
        /// Its AssemblyName picks the initial selection, and it receives the chosen driver name on
        /// every change.
        /// </summary>
        private IOnlineConfiguratorController onlineConfiguratorController = null;
        
        IOnlineConfiguratorPage previousPage;
        IOnlineConfiguratorPage nextPage;


        /// <summary>
        /// Builds no controls; the page is only usable through the internal constructor below.
        /// </summary>
        private DeviceSelectionPage()
        {
        }

        internal DeviceSelectionPage(IOnlineConfiguratorController onlineConfiguratorController, IList<IPlcOnlineDriver> plcOnlineDriverList)
        {
            this.onlineConfiguratorController = onlineConfiguratorController;

            InitializeComponent();

            driverSelectionComboBox.Items.Clear();

            // Without a controller no driver name can match, so the first item in sorted order is
            // selected.
            string currentDriverAssemblyName = string.Empty;
            int currentIndex = 0;
            IPlcOnlineDriver currentDriver = null;

            if (this.onlineConfiguratorController != null)
            {
                currentDriverAssemblyName = this.onlineConfiguratorController.AssemblyName;
            }

            //populate available drivers
            foreach (IPlcOnlineDriver plcOnlineDriver in plcOnlineDriverList)
            {
                // Null entries are skipped; each kept driver is bound to the same controller
                // before it is listed.
                if (plcOnlineDriver != null)
                {
                    plcOnlineDriver.OnlineConfiguratorController = onlineConfiguratorController;
                    driverSelectionComboBox.Items.Add(plcOnlineDriver);
                    if (plcOnlineDriver.FullDriverName.Equals(currentDriverAssemblyName))
                    {
                        //save current driver
                        currentDriver = plcOnlineDriver;
                    }
                }
            }

            //check if at least one driver is available
            if (driverSelectionComboBox.Items.Count > 0)
            {
                //select current item
                if (currentDriver != null)
                {
                    // The combo box is Sorted, so an item's index differs from its position in
                    // plcOnlineDriverList; IndexOf finds it after sorting. If nothing matched,
                    // index 0 picks the first name alphabetically.
                    currentIndex = driverSelectionComboBox.Items.IndexOf(currentDriver);
                }
                // Changing the index from none raises SelectedValueChanged, so OnChangeValue
                // already fills NewDriverSettings for the initial driver. With an empty list
                // nothing is selected and NextPage stays null.
                driverSelectionComboBox.SelectedIndex = currentIndex;
                
                UpdateNextPage();
            }
        }

        private void OnChangeValue(object sender, EventArgs e)
        {
            // SelectedItem is null when nothing is chosen; then the settings are left as they are
            // and only navigation is refreshed.
            IPlcOnlineDriver selectedPlcOnlineDriver = driverSelectionComboBox.SelectedItem as IPlcOnlineDriver;
            if (selectedPlcOnlineDriver != null)
            {
                // Both settings objects must already be set on the controller, as they are read
                // here with no check.
                IDriverSettings currentDriverSettings = onlineConfiguratorController.CurrentDriverSettings;
                IDriverSettings newDriverSettings = onlineConfiguratorController.NewDriverSettings;
                //check if selected settings are the same apllied settings
                if (currentDriverSettings.DriverAssemblyName == selectedPlcOnlineDriver.FullDriverName)
                {
                    //reset driver settings
                    newDriverSettings.Clear();

                    //load current setting
                    newDriverSettings.LoadFromSettingsString(currentDriverSettings.SerializeToSettingsString());
                }
                else
                {
                    //reset driver settings
                    newDriverSettings.Clear();

                    //load default driver settings
                    foreach (KeyValuePair<string, string> driverDefaultSetting in selectedPlcOnlineDriver.DefaultSettings)
                    {
                        newDriverSettings.Add(driverDefaultSetting);
                    }
                }
            }

            //update page navigation
            UpdateNextPage();
        }

        /// <summary>
        /// Points NextPage at the selected driver's own page and sets that page's PreviousPage back
        /// to this one, so the controller's OnNext and OnPrevious can walk between the two. When
        /// the driver offers no page, NextPage keeps whatever it held before.
        /// </summary>
        private void UpdateNextPage()
        {
            if (onlineConfiguratorController != null)
            {
                IPlcOnlineDriver selectedPlcOnlineDriver = driverSelectionComboBox.SelectedItem as IPlcOnlineDriver;
                if (selectedPlcOnlineDriver != null)
                {
                    //get driver page and usercontrol
                    IOnlineConfiguratorPage driverOnlineConfiguratorPage = selectedPlcOnlineDriver.OnlineConfiguratorPage;

                    //check if driver page control is valid
                    if (driverOnlineConfiguratorPage != null)
                    {
                        NextPage = driverOnlineConfiguratorPage;
                        driverOnlineConfiguratorPage.PreviousPage = this;
                    }

                    // The name is recorded even when the driver has no page; with no selection it
                    // becomes an empty string.
                    onlineConfiguratorController.AssemblyName = selectedPlcOnlineDriver.FullDriverName;
                }
                else
                {
                    onlineConfiguratorController.AssemblyName = string.Empty;
                }
            }
        }

        /// <summary>
        /// ParentChanged fires when the controller adds the page to the dialog, which gives the
        /// drop-down keyboard focus.
        /// </summary>
        private void OnParentChanged(object sender, EventArgs e)
        {
            if (driverSelectionComboBox != null)
            {
                driverSelectionComboBox.Select();
            }
        }

        #region IOnlineConfiguratorPage Members

        public IOnlineConfiguratorPage PreviousPage
        {
            get
            {
                return this.previousPage;
            }
            set
            {
                this.previousPage = value;
            }
        }

        public IOnlineConfiguratorPage NextPage
        {
            get
            {
                return this.nextPage;
            }
            set
            {
                this.nextPage = value;
            }
        }

        /// <summary>
        /// Returns the page itself, so the controller can cast it to UserControl and place it in
        /// the dialog.
        /// </summary>
        public object PageControl
        {
            get
            {
                return this;
            }
        }

        #endregion
    }
}
