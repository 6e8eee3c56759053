#region Using Directives

using System;
using System.Windows.Forms;
using System.Diagnostics;

using Syritia.PlcOnlineDriver;

using Syritia.VirtSafeOSManagerImpl.Properties;
using Syritia.VirtSafeOSManager;

#endregion

namespace Syritia.VirtSafeOSManagerImpl
{
    /// <summary>
    /// A dialog box for configuring the online driver connection.
    /// </summary>
	public partial class OnlineConfiguratorView : Form
    {
        #region Fields
        
        /// <summary>
        /// Help id for online configurator
        /// </summary>
        private const uint OnlineConfiguratorHelpId = 19536;
        
        /// <summary>
        /// Stays null if no controller is passed; the handlers then only update the buttons.
        /// </summary>
        Syritia.PlcOnlineDriver.IOnlineConfiguratorController onlineConfiguratorController = null;
        
        #endregion

		#region Constructors
       
        /// <summary>
        /// Initializes a new instance of the <see cref="OnlineConfiguratorView"/> class.
        /// </summary>
        OnlineConfiguratorView()
		{
		}

        internal OnlineConfiguratorView(Syritia.PlcOnlineDriver.IOnlineConfiguratorController onlineConfiguratorController)
        {
            //set controller
            if (onlineConfiguratorController != null)
            {
                this.onlineConfiguratorController = onlineConfiguratorController;
            }

            //initialize components
            InitializeComponent();

            // The first page has nothing before it.
            previousButton.Visible = false;

            //set buttons dialog result
            nextButton.DialogResult = DialogResult.None;
            // Next must not close the dialog while pages remain; only after it changes to Finish
            // does it return OK.
            cancelButton.DialogResult = DialogResult.Cancel;
        }

        #endregion

		#region Button Click Event Handling


        /// <summary>
        /// Handles the Click event of the previousButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnPrevious(object sender, EventArgs e)
        {
            if (onlineConfiguratorController != null)
            {
                onlineConfiguratorController.OnPrevious();
            }

            // The button state assumes two pages: going back always lands on the first page.
            previousButton.Visible = false;

            nextButton.Text = Resources.NextButtonText;
            nextButton.DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Handles the Click event of the cancelButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnCancel(object sender, EventArgs e)
        {
            if (onlineConfiguratorController != null)
            {
                onlineConfiguratorController.OnCancel();
            }
        }

        /// <summary>
        /// Handles the HelpRequested event of the form.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="hlpevent">The <see cref="HelpEventArgs"/> instance containing the event data.</param>
        private void OnHelp(object sender, HelpEventArgs hlpevent)
        {
            NativeMethods.ShowHelp(Process.GetCurrentProcess().MainWindowHandle, OnlineConfiguratorHelpId);
        }

        /// <summary>
        /// Handles the Click event of the nextButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnNext(object sender, EventArgs e)
        {
            if (onlineConfiguratorController != null)
            {
                onlineConfiguratorController.OnNext();
            }

            // After one step the dialog treats itself as on its last page, so Next becomes Finish
            // and closes with OK.
            previousButton.Visible = true;

            nextButton.Text = Resources.FinishButtonText;
            nextButton.DialogResult = DialogResult.OK;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Re-evaluated on each paint: Finish is enabled only for an authorized user, while Next is
        /// always enabled.
        /// </summary>
        private void buttonLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            if (nextButton.DialogResult == DialogResult.None)
            {
                nextButton.Enabled = true;
            }
            else
            {
                nextButton.Enabled = VirtSafeOSManager.IsUserAuthorized();
            }
        }

        #endregion        
    }
}
