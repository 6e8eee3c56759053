namespace Syritia.VirtSafeOSManagerImpl
{
    partial class DeviceSelectionPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceSelectionPage));
            this.selectAppliedPlcGroupBox = new System.Windows.Forms.GroupBox();
            this.connectionSettingsInfoLabel = new System.Windows.Forms.Label();
            this.driverSelectionComboBox = new System.Windows.Forms.ComboBox();
            this.selectAppliedPlcGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // selectAppliedPlcGroupBox
            // 
            this.selectAppliedPlcGroupBox.Controls.Add(this.connectionSettingsInfoLabel);
            this.selectAppliedPlcGroupBox.Controls.Add(this.driverSelectionComboBox);
            resources.ApplyResources(this.selectAppliedPlcGroupBox, "selectAppliedPlcGroupBox");
            this.selectAppliedPlcGroupBox.Name = "selectAppliedPlcGroupBox";
            this.selectAppliedPlcGroupBox.TabStop = false;
            // 
            // connectionSettingsInfoLabel
            // 
            resources.ApplyResources(this.connectionSettingsInfoLabel, "connectionSettingsInfoLabel");
            this.connectionSettingsInfoLabel.Name = "connectionSettingsInfoLabel";
            // 
            // driverSelectionComboBox
            // 
            this.driverSelectionComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.driverSelectionComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.driverSelectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.driverSelectionComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.driverSelectionComboBox, "driverSelectionComboBox");
            this.driverSelectionComboBox.Name = "driverSelectionComboBox";
            this.driverSelectionComboBox.Sorted = true;
            this.driverSelectionComboBox.SelectedValueChanged += new System.EventHandler(this.OnChangeValue);
            // 
            // DeviceSelectionPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.selectAppliedPlcGroupBox);
            this.Name = "DeviceSelectionPage";
            this.ParentChanged += new System.EventHandler(this.OnParentChanged);
            this.selectAppliedPlcGroupBox.ResumeLayout(false);
            this.selectAppliedPlcGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox selectAppliedPlcGroupBox;
        private System.Windows.Forms.Label connectionSettingsInfoLabel;
        private System.Windows.Forms.ComboBox driverSelectionComboBox;
    }
}
