using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq;

namespace BusNavHwEdit
{
    /// <summary>
    /// Modal picker for a source address. The list holds short addresses; SourceAddress returns the
    /// short address times 2^satellite bits. Example: 4 address bits and 2 satellite bits give the
    /// choices 1..15 and a multiple of 4, so picking 3 returns 12.
    /// </summary>
    public class InputDialog : Form
    {
        /// <summary>
        /// Preselects unCurrentAddress only when it divides exactly by the multiple. Example: with
        /// a multiple of 4, 12 preselects 3, while 13 leaves the selection empty.
        /// </summary>
        public InputDialog(uint unAddressBitLength, uint unSatelliteBitLength, uint unCurrentAddress)
        {
            // If init or the conversion throws, the half-built form is disposed before the
            // exception leaves the constructor.
            bool bCompleted = false;

            try
            {
                // Execute the common part of constructors.
                init(
                    unAddressBitLength
                  , unSatelliteBitLength
                );

                // Despite its name, this holds the address multiple, not a short address.
                uint unCurrentShortAddress = m_unAddressMultiple;

                // Try to convert the address.
                if (unCurrentAddress % unCurrentShortAddress == 0)
                {
                    // It can be fully converted to a short address.
                    m_zStartAddress = unCurrentAddress / unCurrentShortAddress;
                }
                else
                {
                    // It is not possible to convert it.
                    // The user should choose manually.
                    m_zStartAddress = null;
                }

                bCompleted = true;
            }
            finally
            {
                if (bCompleted == false)
                    base.Dispose(true);
            }
        }

        /// <summary>
        /// No start address is given, so nothing is preselected and Cancel starts disabled.
        /// </summary>
        public InputDialog(uint unAddressBitLength, uint unSatelliteBitLength)
        {
            bool bCompleted = false;

            try
            {
                // Execute the common part of constructors.
                init(
                    unAddressBitLength
                  , unSatelliteBitLength
                );

                bCompleted = true;
            }
            finally
            {
                if (bCompleted == false)
                    base.Dispose(true);
            }
        }

        /// <summary>
        /// InitializeComponent is never called here, so every control field stays null.
        /// </summary>
        private InputDialog()
        {
        }

        /// <summary>
        /// Null until a valid address has been selected. Otherwise this is the full address, e.g.
        /// short address 5 with a multiple of 8 gives 40.
        /// </summary>
        public uint? SourceAddress
        {
            get
            {
                uint? zSourceAddress = null;

                if (m_zSourceAddress != null)
                {
                    zSourceAddress = m_zSourceAddress.Value * m_unAddressMultiple;
                }

                return zSourceAddress;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on the managed path; the base class is
            // disposed on both paths, even if that release throws.
            if (disposing == true)
            {
                try
                {
                    if (components != null)
                        components.Dispose();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Closing by any route other than OK, including the window close box, is refused while
        /// Cancel is disabled.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Prevent closing if the user can't cancel it.
            // Normally it can't happen due to the modal state.
            e.Cancel = (DialogResult != DialogResult.OK) && (btnCancel.Enabled == false);

            base.OnClosing(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // A null start address means the constructor could not convert the address, or no
            // address was given.
            if (m_zStartAddress == null)
            {
                // Empty selection.
                cmbSourceAddress.SelectedItem = null;
            }
            else
            {
                // Check the address is a known address.
                if (((IList<uint>)(cmbSourceAddress.DataSource)).Contains(m_zStartAddress.Value) == false)
                {
                    // Unknown address.
                    // Empty selection.
                    cmbSourceAddress.SelectedItem = null;
                }
                else
                {
                    // Select the address (short address).
                    cmbSourceAddress.SelectedItem = m_zStartAddress.Value;
                }
            }

            // The Cancel button is disabled whenever an invalid value is selected,
            // in order to ensure that the returned value is always a valid value.
            btnCancel.Enabled = cmbSourceAddress.SelectedItem != null;

            // Initialize the bits information.

            // Note: The handler is attached only after this explicit call, because the ComboBox
            // triggers two value changes while loading, and it leads one incorrect output. So
            // that, the order below is important.
            onSelectedValueChanged(cmbSourceAddress, EventArgs.Empty);

            // Start monitoring the selected address changes.
            cmbSourceAddress.SelectedValueChanged += onSelectedValueChanged;
        }

        /// <summary>
        /// Focus is set here because OnLoad runs before the controls are visible.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            // Give focus to the ComboBox at first,
            // so that the user can select an address without extra "Tab" click.
            cmbSourceAddress.Focus();
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(InputDialog));

            /******************************
             * Controls' declaration part *
             ******************************/

            lblSourceAddress = new Label();
            btnOk = new Button();
            lblHexValue = new Label();
            lblBinVal = new Label();
            btnCancel = new Button();
            txtHexVal = new TextBox();
            txtBinVal = new TextBox();
            cmbSourceAddress = new ComboBox();
            SuspendLayout();

            /***************************
             * Controls' setting part. *
             ***************************/

            // 
            // lblSourceAddress
            // 
            lblSourceAddress.AccessibleDescription = null;
            lblSourceAddress.AccessibleName = null;
            resources.ApplyResources(lblSourceAddress, "lblSourceAddress");
            lblSourceAddress.Font = null;
            lblSourceAddress.Name = "lblSourceAddress";

            // 
            // btnOk
            // 
            btnOk.AccessibleDescription = null;
            btnOk.AccessibleName = null;
            resources.ApplyResources(btnOk, "btnOk");
            btnOk.BackgroundImage = null;
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Font = null;
            btnOk.Name = "btnOk";
            btnOk.UseVisualStyleBackColor = true;

            // 
            // lblHexValue
            // 
            lblHexValue.AccessibleDescription = null;
            lblHexValue.AccessibleName = null;
            resources.ApplyResources(lblHexValue, "lblHexValue");
            lblHexValue.Font = null;
            lblHexValue.Name = "lblHexValue";

            // 
            // lblBinVal
            // 
            lblBinVal.AccessibleDescription = null;
            lblBinVal.AccessibleName = null;
            resources.ApplyResources(lblBinVal, "lblBinVal");
            lblBinVal.Font = null;
            lblBinVal.Name = "lblBinVal";

            // 
            // btnCancel
            // 
            btnCancel.AccessibleDescription = null;
            btnCancel.AccessibleName = null;
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.BackgroundImage = null;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Font = null;
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;

            // 
            // txtHexVal
            // 
            txtHexVal.AccessibleDescription = null;
            txtHexVal.AccessibleName = null;
            resources.ApplyResources(txtHexVal, "txtHexVal");
            txtHexVal.BackgroundImage = null;
            txtHexVal.Font = null;
            txtHexVal.Name = "txtHexVal";
            txtHexVal.ReadOnly = true;
            txtHexVal.TabStop = false;

            // 
            // txtBinVal
            // 
            txtBinVal.AccessibleDescription = null;
            txtBinVal.AccessibleName = null;
            resources.ApplyResources(txtBinVal, "txtBinVal");
            txtBinVal.BackgroundImage = null;
            txtBinVal.Font = null;
            txtBinVal.Name = "txtBinVal";
            txtBinVal.ReadOnly = true;
            txtBinVal.TabStop = false;

            // 
            // cmbSourceAddress
            // 
            cmbSourceAddress.AccessibleDescription = null;
            cmbSourceAddress.AccessibleName = null;
            resources.ApplyResources(cmbSourceAddress, "cmbSourceAddress");
            cmbSourceAddress.AutoCompleteMode = AutoCompleteMode.Append;
            cmbSourceAddress.AutoCompleteSource = AutoCompleteSource.ListItems;
            cmbSourceAddress.BackgroundImage = null;
            cmbSourceAddress.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSourceAddress.Font = null;
            cmbSourceAddress.FormattingEnabled = true;
            cmbSourceAddress.Name = "cmbSourceAddress";

            // 
            // InputDialog
            // 
            AccessibleDescription = null;
            AccessibleName = null;
            resources.ApplyResources(this, "$this");
            AcceptButton = btnOk;
            AutoScaleMode = AutoScaleMode.Font;
            BackgroundImage = null;
            CancelButton = btnCancel;
            Controls.Add(cmbSourceAddress);
            Controls.Add(txtBinVal);
            Controls.Add(txtHexVal);
            Controls.Add(btnCancel);
            Controls.Add(lblBinVal);
            Controls.Add(lblHexValue);
            Controls.Add(btnOk);
            Controls.Add(lblSourceAddress);
            Font = null;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = null;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "InputDialog";
            ShowInTaskbar = false;

            ResumeLayout(false);
            PerformLayout();
        }

        private void updateHexAndBinValues()
        {
            if (m_zSourceAddress != null)
            {
                // Binary has no padding; hex is padded to at least four digits. Both show the
                // short address: 10 shows as "1010" and "0x000A".
                txtBinVal.Text = Convert.ToString((long)m_zSourceAddress.Value, 2);
                txtHexVal.Text = string.Format("0x{0:X4}", m_zSourceAddress.Value);
            }
            else
            {
                txtBinVal.Text = "-----";
                txtHexVal.Text = "-----";
            }
        }

        /// <summary>
        /// Keeps the stored value, the bit displays and the OK button consistent with each other.
        /// </summary>
        private void setSourceAddressInternal(uint? zValue)
        {
            m_zSourceAddress = zValue;

            // Update the bit representations.
            updateHexAndBinValues();

            // The button is enabled only when the value is valid.
            btnOk.Enabled = (m_zSourceAddress != null);
        }

        private IList<uint> getAvailableAddresses(uint unAddressBitLength)
        {
            // Address 0 is never offered. With 3 bits the list is 1..7.
            uint unMax = (uint)Math.Pow(2, unAddressBitLength) - 1;

            List<uint> listAvailableAddresses = new List<uint>((int)unMax); // Preallocation.
            for (uint unCurrAddr = 1; unCurrAddr <= unMax; ++unCurrAddr)
            {
                listAvailableAddresses.Add(unCurrAddr);
            }

            return listAvailableAddresses;
        }

        private void onSelectedValueChanged(object sender, EventArgs e)
        {
            uint? zNewSelection = null;

            // SelectedValue is null when the selection is empty.
            if (cmbSourceAddress.SelectedValue != null)
            {
                zNewSelection = (uint)(cmbSourceAddress.SelectedValue);
            }

            setSourceAddressInternal(zNewSelection);
        }

        private void init(uint unAddressBitLength, uint unSatelliteBitLength)
        {
            // The controls must exist before DataSource can be assigned to the ComboBox.
            InitializeComponent();

            cmbSourceAddress.DataSource = getAvailableAddresses(unAddressBitLength);

            // The address multiple is equal to the required bit shifting
            // for such a number of satellites.
            //
            // The available addresses represent the short address.
            m_unAddressMultiple = (uint)Math.Pow(2, unSatelliteBitLength);
        }

        #region Private member variables

        /**
         * The address of the selected satellite.
         * 
         * Null if no dialog result is available.
         */
        private uint? m_zSourceAddress;

        /**
         * The initially selected address.
         * 
         * Null if no address is selectable (all are busy or it's not
         * possible to represent the address in short form).
         */
        private uint? m_zStartAddress;

        /**
         * The factor between a short address and the full address.
         */
        private uint m_unAddressMultiple;

        #endregion

        #region Controls' member variables

        private System.Windows.Forms.Label lblSourceAddress;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label lblHexValue;
        private System.Windows.Forms.Label lblBinVal;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtHexVal;
        private System.Windows.Forms.TextBox txtBinVal;
        private System.Windows.Forms.ComboBox cmbSourceAddress;

        #endregion

        #region Member variables

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion
    }
}
