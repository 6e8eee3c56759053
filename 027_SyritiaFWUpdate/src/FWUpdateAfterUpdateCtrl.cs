/*
 * Shows the device details after a firmware update and hands the user's next step back to the
 * caller. The constructor first builds the controls. It then tries to replace the picture with a
 * bitmap from disk, shows or hides the start-over button, fills five value labels with the strings
 * passed in, and sets localized captions. Each button click goes back through the delegate given
 * to the constructor: OK sends a hardware reset command with null, and start-over sends a
 * start-over command with false.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Syritia.UtlCLibServiceProvider;
using Syritia.ST.CommonServices;

using NORLAVAN.OSD.NetAPI.OSDAPI;
using Syritia.Components;

namespace Syritia.FWUpdate
{
    public class FWUpdateAfterUpdateCtrl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Delegate for both button handlers; it is called without a null check, so a null delegate
        /// throws when either button is clicked.
        /// </summary>
        private CmdDelegate callback;

        #region designer members
        private System.ComponentModel.IContainer components;
        private PictureBox pictureInfo;
        private Button OKButton;
        private Label labelFWVersion1Value;
        private Label labelDeviceIDValue;
        private Label labelFamilyIDValue;
        private Label labelGroupIDValue;
        private Label labelVendorIDValue;
        private Label fwVersion1Label;
        private Label deviceIDLabel;
        private Label familyIDLabel;
        private Label groupIDLabel;
        private Label vendorIDLabel;
        private Label currentInfoLabel;
        private Panel panel1;
        private Panel panel2;
        private Label captionLabel;
        private Button startOverButton;
        #endregion

        /// <summary>
        /// Leaves callback unset and creates no controls, so only the internal constructor yields a
        /// usable instance.
        /// </summary>
        private FWUpdateAfterUpdateCtrl()
        {
        }
        internal FWUpdateAfterUpdateCtrl(CmdDelegate del, bool showStartOver, string vendorID, string groupID, string familyID, string deviceID, string fwVersion1)
        {
            callback = del;
            // Must come first, because every control field stays null until this call creates it.
            InitializeComponent();
            // Runs after InitializeComponent so that a bitmap found on disk replaces the embedded
            // resource image the designer code assigns.
            UpdatePictureInfo();
            startOverButton.Visible = showStartOver;
            labelVendorIDValue.Text = vendorID;
            labelGroupIDValue.Text = groupID;
            labelFamilyIDValue.Text = familyID;
            labelDeviceIDValue.Text = deviceID;
            labelFWVersion1Value.Text = fwVersion1;

            // Replaces designer placeholder texts such as "label1"; the five value labels keep the
            // strings set above.
            Globalize();
        }

        private void Globalize()
        {
            startOverButton.Text = ResourceHelper.GetRessourceString("ID_STR_BUTTON_STARTOVER");
            // The OK button shows the reset text because its click sends Cmd.ResetHardware.
            OKButton.Text = ResourceHelper.GetRessourceString("ID_STR_BUTTON_RESET");
            currentInfoLabel.Text = ResourceHelper.GetRessourceString("ID_STR_UPDATED_DEVICE_INFO");
            vendorIDLabel.Text = ResourceHelper.GetRessourceString("ID_STR_VENDOR_ID");
            groupIDLabel.Text = ResourceHelper.GetRessourceString("ID_STR_GROUP_ID");
            familyIDLabel.Text = ResourceHelper.GetRessourceString("ID_STR_FAMILY_ID");
            deviceIDLabel.Text = ResourceHelper.GetRessourceString("ID_STR_DEVICE_ID");
            fwVersion1Label.Text = ResourceHelper.GetRessourceString("ID_STR_FW_VERSION_1");
            captionLabel.Text = ResourceHelper.GetRessourceString("ID_STR_CAPTION_UPDATE_SUCCEEDED");
        }
        private void OnOKButtonClicked(object sender, EventArgs e)
        {
            callback(Cmd.ResetHardware, null);
        }
        private void OnStartOverButtonClicked(object sender, EventArgs e)
        {
            callback(Cmd.StartOver, false);
        }
        private void UpdatePictureInfo()
        {
            // Resolved against the application's startup folder; if the file is absent, the
            // embedded image set by the designer code stays.
            string imagePath = Path.Combine(Application.StartupPath, "FWUpdate\\Device_ERR-LED.bmp");

            if (File.Exists(imagePath))
            {
                Image image = Image.FromFile(imagePath);
                if (image != null)
                {
                    pictureInfo.Image = image;
                }
            }
        }

        #region Component Designer generated code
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

        /// <summary>
        /// Lays out a 650x400 control: a 40-pixel caption band, the picture on the left, label
        /// pairs at x 297 and 404 spaced 24 pixels apart, and the button strip at y 360.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureInfo = new System.Windows.Forms.PictureBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.labelFWVersion1Value = new System.Windows.Forms.Label();
            this.labelDeviceIDValue = new System.Windows.Forms.Label();
            this.labelFamilyIDValue = new System.Windows.Forms.Label();
            this.labelGroupIDValue = new System.Windows.Forms.Label();
            this.labelVendorIDValue = new System.Windows.Forms.Label();
            this.fwVersion1Label = new System.Windows.Forms.Label();
            this.deviceIDLabel = new System.Windows.Forms.Label();
            this.familyIDLabel = new System.Windows.Forms.Label();
            this.groupIDLabel = new System.Windows.Forms.Label();
            this.vendorIDLabel = new System.Windows.Forms.Label();
            this.currentInfoLabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.startOverButton = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.captionLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureInfo)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureInfo
            // 
            this.pictureInfo.Image = global::Syritia.FWUpdate.Properties.Resources.PSR_front_optimiert_ERR_LED;
            this.pictureInfo.Location = new System.Drawing.Point(0, 40);
            this.pictureInfo.Name = "pictureInfo";
            this.pictureInfo.Size = new System.Drawing.Size(271, 320);
            this.pictureInfo.TabIndex = 7;
            this.pictureInfo.TabStop = false;
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(479, 9);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(168, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OnOKButtonClicked);
            // 
            // labelFWVersion1Value
            // 
            this.labelFWVersion1Value.AutoSize = true;
            this.labelFWVersion1Value.Location = new System.Drawing.Point(404, 184);
            this.labelFWVersion1Value.Name = "labelFWVersion1Value";
            this.labelFWVersion1Value.Size = new System.Drawing.Size(65, 13);
            this.labelFWVersion1Value.TabIndex = 32;
            this.labelFWVersion1Value.Text = "FWVersion1";
            // 
            // labelDeviceIDValue
            // 
            this.labelDeviceIDValue.AutoSize = true;
            this.labelDeviceIDValue.Location = new System.Drawing.Point(404, 160);
            this.labelDeviceIDValue.Name = "labelDeviceIDValue";
            this.labelDeviceIDValue.Size = new System.Drawing.Size(52, 13);
            this.labelDeviceIDValue.TabIndex = 31;
            this.labelDeviceIDValue.Text = "DeviceID";
            // 
            // labelFamilyIDValue
            // 
            this.labelFamilyIDValue.AutoSize = true;
            this.labelFamilyIDValue.Location = new System.Drawing.Point(404, 136);
            this.labelFamilyIDValue.Name = "labelFamilyIDValue";
            this.labelFamilyIDValue.Size = new System.Drawing.Size(47, 13);
            this.labelFamilyIDValue.TabIndex = 30;
            this.labelFamilyIDValue.Text = "FamilyID";
            // 
            // labelGroupIDValue
            // 
            this.labelGroupIDValue.AutoSize = true;
            this.labelGroupIDValue.Location = new System.Drawing.Point(404, 112);
            this.labelGroupIDValue.Name = "labelGroupIDValue";
            this.labelGroupIDValue.Size = new System.Drawing.Size(47, 13);
            this.labelGroupIDValue.TabIndex = 29;
            this.labelGroupIDValue.Text = "GroupID";
            // 
            // labelVendorIDValue
            // 
            this.labelVendorIDValue.AutoSize = true;
            this.labelVendorIDValue.Location = new System.Drawing.Point(404, 88);
            this.labelVendorIDValue.Name = "labelVendorIDValue";
            this.labelVendorIDValue.Size = new System.Drawing.Size(52, 13);
            this.labelVendorIDValue.TabIndex = 28;
            this.labelVendorIDValue.Text = "VendorID";
            // 
            // fwVersion1Label
            // 
            this.fwVersion1Label.AutoSize = true;
            this.fwVersion1Label.Location = new System.Drawing.Point(297, 184);
            this.fwVersion1Label.Name = "fwVersion1Label";
            this.fwVersion1Label.Size = new System.Drawing.Size(35, 13);
            this.fwVersion1Label.TabIndex = 26;
            this.fwVersion1Label.Text = "label1";
            // 
            // deviceIDLabel
            // 
            this.deviceIDLabel.AutoSize = true;
            this.deviceIDLabel.Location = new System.Drawing.Point(297, 160);
            this.deviceIDLabel.Name = "deviceIDLabel";
            this.deviceIDLabel.Size = new System.Drawing.Size(35, 13);
            this.deviceIDLabel.TabIndex = 25;
            this.deviceIDLabel.Text = "label1";
            // 
            // familyIDLabel
            // 
            this.familyIDLabel.AutoSize = true;
            this.familyIDLabel.Location = new System.Drawing.Point(297, 136);
            this.familyIDLabel.Name = "familyIDLabel";
            this.familyIDLabel.Size = new System.Drawing.Size(35, 13);
            this.familyIDLabel.TabIndex = 24;
            this.familyIDLabel.Text = "label1";
            // 
            // groupIDLabel
            // 
            this.groupIDLabel.AutoSize = true;
            this.groupIDLabel.Location = new System.Drawing.Point(297, 112);
            this.groupIDLabel.Name = "groupIDLabel";
            this.groupIDLabel.Size = new System.Drawing.Size(35, 13);
            this.groupIDLabel.TabIndex = 23;
            this.groupIDLabel.Text = "label1";
            // 
            // vendorIDLabel
            // 
            this.vendorIDLabel.AutoSize = true;
            this.vendorIDLabel.Location = new System.Drawing.Point(297, 88);
            this.vendorIDLabel.Name = "vendorIDLabel";
            this.vendorIDLabel.Size = new System.Drawing.Size(35, 13);
            this.vendorIDLabel.TabIndex = 22;
            this.vendorIDLabel.Text = "label1";
            // 
            // currentInfoLabel
            // 
            this.currentInfoLabel.AutoSize = true;
            this.currentInfoLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.currentInfoLabel.Location = new System.Drawing.Point(297, 64);
            this.currentInfoLabel.Name = "currentInfoLabel";
            this.currentInfoLabel.Size = new System.Drawing.Size(41, 13);
            this.currentInfoLabel.TabIndex = 21;
            this.currentInfoLabel.Text = "label1";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.startOverButton);
            this.panel1.Controls.Add(this.OKButton);
            this.panel1.Location = new System.Drawing.Point(0, 360);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(650, 40);
            this.panel1.TabIndex = 0;
            // 
            // startOverButton
            // 
            this.startOverButton.Location = new System.Drawing.Point(309, 9);
            this.startOverButton.Name = "startOverButton";
            this.startOverButton.Size = new System.Drawing.Size(164, 23);
            this.startOverButton.TabIndex = 0;
            this.startOverButton.UseVisualStyleBackColor = true;
            this.startOverButton.Click += new System.EventHandler(this.OnStartOverButtonClicked);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.panel2.Controls.Add(this.captionLabel);
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(650, 40);
            this.panel2.TabIndex = 35;
            // 
            // captionLabel
            // 
            this.captionLabel.AutoSize = true;
            this.captionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.captionLabel.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.captionLabel.Location = new System.Drawing.Point(3, 10);
            this.captionLabel.Name = "captionLabel";
            this.captionLabel.Size = new System.Drawing.Size(71, 20);
            this.captionLabel.TabIndex = 1;
            this.captionLabel.Text = "Caption";
            // 
            // FWUpdateAfterUpdateCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labelFWVersion1Value);
            this.Controls.Add(this.labelDeviceIDValue);
            this.Controls.Add(this.labelFamilyIDValue);
            this.Controls.Add(this.labelGroupIDValue);
            this.Controls.Add(this.labelVendorIDValue);
            this.Controls.Add(this.fwVersion1Label);
            this.Controls.Add(this.deviceIDLabel);
            this.Controls.Add(this.familyIDLabel);
            this.Controls.Add(this.groupIDLabel);
            this.Controls.Add(this.vendorIDLabel);
            this.Controls.Add(this.currentInfoLabel);
            this.Controls.Add(this.pictureInfo);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "FWUpdateAfterUpdateCtrl";
            this.Size = new System.Drawing.Size(650, 400);
            ((System.ComponentModel.ISupportInitialize)(this.pictureInfo)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
