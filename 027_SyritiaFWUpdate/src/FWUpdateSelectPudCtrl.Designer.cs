namespace Syritia.FWUpdate
{
  partial class FWUpdateSelectPudCtrl
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.OKButton = new System.Windows.Forms.Button();
      this.cancelButton = new System.Windows.Forms.Button();
      this.pictureInfo = new System.Windows.Forms.PictureBox();
      this.pudFileBrowse = new System.Windows.Forms.Button();
      this.pudFilePathCtrl = new System.Windows.Forms.TextBox();
      this.selectPudLabel = new System.Windows.Forms.Label();
      this.vendorIDLabel = new System.Windows.Forms.Label();
      this.groupIDLabel = new System.Windows.Forms.Label();
      this.familyIDLabel = new System.Windows.Forms.Label();
      this.deviceIDLabel = new System.Windows.Forms.Label();
      this.fwVersionLabel = new System.Windows.Forms.Label();
      this.labelFWVersion1Value = new System.Windows.Forms.Label();
      this.labelDeviceIDValue = new System.Windows.Forms.Label();
      this.labelFamilyIDValue = new System.Windows.Forms.Label();
      this.labelGroupIDValue = new System.Windows.Forms.Label();
      this.labelVendorIDValue = new System.Windows.Forms.Label();
      this.errorText = new System.Windows.Forms.TextBox();
      this.pudFWVersionLabel = new System.Windows.Forms.Label();
      this.pudDeviceIDLabel = new System.Windows.Forms.Label();
      this.pudFamilyIDLabel = new System.Windows.Forms.Label();
      this.pudGroupIDLabel = new System.Windows.Forms.Label();
      this.pudVendorIDLabel = new System.Windows.Forms.Label();
      this.psrLabel = new System.Windows.Forms.Label();
      this.pudLabel = new System.Windows.Forms.Label();
      this.panel1 = new System.Windows.Forms.Panel();
      this.panel2 = new System.Windows.Forms.Panel();
      this.captionLabel = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.pictureInfo)).BeginInit();
      this.panel1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // OKButton
      // 
      this.OKButton.Location = new System.Drawing.Point(382, 9);
      this.OKButton.Name = "OKButton";
      this.OKButton.Size = new System.Drawing.Size(168, 23);
      this.OKButton.TabIndex = 0;
      this.OKButton.UseVisualStyleBackColor = true;
      this.OKButton.Click += new System.EventHandler(this.OnOKButtonClick);
      // 
      // cancelButton
      // 
      this.cancelButton.Location = new System.Drawing.Point(556, 9);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new System.Drawing.Size(91, 23);
      this.cancelButton.TabIndex = 1;
      this.cancelButton.UseVisualStyleBackColor = true;
      this.cancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
      // 
      // pictureInfo
      // 
      this.pictureInfo.Image = Syritia.FWUpdate.Properties.Resources.PSR_front_optimiert_ERR_LED;
      this.pictureInfo.Location = new System.Drawing.Point(0, 40);
      this.pictureInfo.Name = "pictureInfo";
      this.pictureInfo.Size = new System.Drawing.Size(271, 320);
      this.pictureInfo.TabIndex = 3;
      this.pictureInfo.TabStop = false;
      // 
      // pudFileBrowse
      // 
      this.pudFileBrowse.Location = new System.Drawing.Point(566, 262);
      this.pudFileBrowse.Name = "pudFileBrowse";
      this.pudFileBrowse.Size = new System.Drawing.Size(39, 23);
      this.pudFileBrowse.TabIndex = 0;
      this.pudFileBrowse.UseVisualStyleBackColor = true;
      this.pudFileBrowse.Click += new System.EventHandler(this.OnSelectPudFile);
      // 
      // pudFilePathCtrl
      // 
      this.pudFilePathCtrl.Location = new System.Drawing.Point(315, 265);
      this.pudFilePathCtrl.Name = "pudFilePathCtrl";
      this.pudFilePathCtrl.Size = new System.Drawing.Size(234, 20);
      this.pudFilePathCtrl.TabIndex = 5;
      this.pudFilePathCtrl.TabStop = false;
      // 
      // selectPudLabel
      // 
      this.selectPudLabel.AutoSize = true;
      this.selectPudLabel.Location = new System.Drawing.Point(312, 237);
      this.selectPudLabel.Name = "selectPudLabel";
      this.selectPudLabel.Size = new System.Drawing.Size(35, 13);
      this.selectPudLabel.TabIndex = 6;
      this.selectPudLabel.Text = "label1";
      // 
      // vendorIDLabel
      // 
      this.vendorIDLabel.AutoSize = true;
      this.vendorIDLabel.Location = new System.Drawing.Point(312, 78);
      this.vendorIDLabel.Name = "vendorIDLabel";
      this.vendorIDLabel.Size = new System.Drawing.Size(35, 13);
      this.vendorIDLabel.TabIndex = 8;
      this.vendorIDLabel.Text = "label1";
      // 
      // groupIDLabel
      // 
      this.groupIDLabel.AutoSize = true;
      this.groupIDLabel.Location = new System.Drawing.Point(312, 102);
      this.groupIDLabel.Name = "groupIDLabel";
      this.groupIDLabel.Size = new System.Drawing.Size(35, 13);
      this.groupIDLabel.TabIndex = 9;
      this.groupIDLabel.Text = "label1";
      // 
      // familyIDLabel
      // 
      this.familyIDLabel.AutoSize = true;
      this.familyIDLabel.Location = new System.Drawing.Point(312, 126);
      this.familyIDLabel.Name = "familyIDLabel";
      this.familyIDLabel.Size = new System.Drawing.Size(35, 13);
      this.familyIDLabel.TabIndex = 10;
      this.familyIDLabel.Text = "label1";
      // 
      // deviceIDLabel
      // 
      this.deviceIDLabel.AutoSize = true;
      this.deviceIDLabel.Location = new System.Drawing.Point(312, 150);
      this.deviceIDLabel.Name = "deviceIDLabel";
      this.deviceIDLabel.Size = new System.Drawing.Size(35, 13);
      this.deviceIDLabel.TabIndex = 11;
      this.deviceIDLabel.Text = "label1";
      // 
      // fwVersionLabel
      // 
      this.fwVersionLabel.AutoSize = true;
      this.fwVersionLabel.Location = new System.Drawing.Point(312, 174);
      this.fwVersionLabel.Name = "fwVersionLabel";
      this.fwVersionLabel.Size = new System.Drawing.Size(35, 13);
      this.fwVersionLabel.TabIndex = 12;
      this.fwVersionLabel.Text = "label1";
      // 
      // labelFWVersion1Value
      // 
      this.labelFWVersion1Value.AutoSize = true;
      this.labelFWVersion1Value.Location = new System.Drawing.Point(430, 174);
      this.labelFWVersion1Value.Name = "labelFWVersion1Value";
      this.labelFWVersion1Value.Size = new System.Drawing.Size(65, 13);
      this.labelFWVersion1Value.TabIndex = 19;
      this.labelFWVersion1Value.Text = "FWVersion1";
      // 
      // labelDeviceIDValue
      // 
      this.labelDeviceIDValue.AutoSize = true;
      this.labelDeviceIDValue.Location = new System.Drawing.Point(430, 150);
      this.labelDeviceIDValue.Name = "labelDeviceIDValue";
      this.labelDeviceIDValue.Size = new System.Drawing.Size(52, 13);
      this.labelDeviceIDValue.TabIndex = 18;
      this.labelDeviceIDValue.Text = "DeviceID";
      // 
      // labelFamilyIDValue
      // 
      this.labelFamilyIDValue.AutoSize = true;
      this.labelFamilyIDValue.Location = new System.Drawing.Point(430, 126);
      this.labelFamilyIDValue.Name = "labelFamilyIDValue";
      this.labelFamilyIDValue.Size = new System.Drawing.Size(47, 13);
      this.labelFamilyIDValue.TabIndex = 17;
      this.labelFamilyIDValue.Text = "FamilyID";
      // 
      // labelGroupIDValue
      // 
      this.labelGroupIDValue.AutoSize = true;
      this.labelGroupIDValue.Location = new System.Drawing.Point(430, 102);
      this.labelGroupIDValue.Name = "labelGroupIDValue";
      this.labelGroupIDValue.Size = new System.Drawing.Size(47, 13);
      this.labelGroupIDValue.TabIndex = 16;
      this.labelGroupIDValue.Text = "GroupID";
      // 
      // labelVendorIDValue
      // 
      this.labelVendorIDValue.AutoSize = true;
      this.labelVendorIDValue.Location = new System.Drawing.Point(430, 78);
      this.labelVendorIDValue.Name = "labelVendorIDValue";
      this.labelVendorIDValue.Size = new System.Drawing.Size(52, 13);
      this.labelVendorIDValue.TabIndex = 15;
      this.labelVendorIDValue.Text = "VendorID";
      // 
      // errorText
      // 
      this.errorText.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.errorText.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.errorText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.errorText.ForeColor = System.Drawing.Color.Red;
      this.errorText.Location = new System.Drawing.Point(316, 298);
      this.errorText.Multiline = true;
      this.errorText.Name = "errorText";
      this.errorText.ReadOnly = true;
      this.errorText.Size = new System.Drawing.Size(289, 47);
      this.errorText.TabIndex = 4;
      this.errorText.TabStop = false;
      // 
      // pudFWVersionLabel
      // 
      this.pudFWVersionLabel.AutoSize = true;
      this.pudFWVersionLabel.Location = new System.Drawing.Point(515, 174);
      this.pudFWVersionLabel.Name = "pudFWVersionLabel";
      this.pudFWVersionLabel.Size = new System.Drawing.Size(84, 13);
      this.pudFWVersionLabel.TabIndex = 26;
      this.pudFWVersionLabel.Text = "PudFWVersion1";
      // 
      // pudDeviceIDLabel
      // 
      this.pudDeviceIDLabel.AutoSize = true;
      this.pudDeviceIDLabel.Location = new System.Drawing.Point(515, 150);
      this.pudDeviceIDLabel.Name = "pudDeviceIDLabel";
      this.pudDeviceIDLabel.Size = new System.Drawing.Size(71, 13);
      this.pudDeviceIDLabel.TabIndex = 25;
      this.pudDeviceIDLabel.Text = "PudDeviceID";
      // 
      // pudFamilyIDLabel
      // 
      this.pudFamilyIDLabel.AutoSize = true;
      this.pudFamilyIDLabel.Location = new System.Drawing.Point(515, 126);
      this.pudFamilyIDLabel.Name = "pudFamilyIDLabel";
      this.pudFamilyIDLabel.Size = new System.Drawing.Size(66, 13);
      this.pudFamilyIDLabel.TabIndex = 24;
      this.pudFamilyIDLabel.Text = "PudFamilyID";
      // 
      // pudGroupIDLabel
      // 
      this.pudGroupIDLabel.AutoSize = true;
      this.pudGroupIDLabel.Location = new System.Drawing.Point(515, 102);
      this.pudGroupIDLabel.Name = "pudGroupIDLabel";
      this.pudGroupIDLabel.Size = new System.Drawing.Size(66, 13);
      this.pudGroupIDLabel.TabIndex = 23;
      this.pudGroupIDLabel.Text = "PudGroupID";
      // 
      // pudVendorIDLabel
      // 
      this.pudVendorIDLabel.AutoSize = true;
      this.pudVendorIDLabel.Location = new System.Drawing.Point(515, 78);
      this.pudVendorIDLabel.Name = "pudVendorIDLabel";
      this.pudVendorIDLabel.Size = new System.Drawing.Size(71, 13);
      this.pudVendorIDLabel.TabIndex = 22;
      this.pudVendorIDLabel.Text = "PudVendorID";
      // 
      // psrLabel
      // 
      this.psrLabel.AutoSize = true;
      this.psrLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.psrLabel.Location = new System.Drawing.Point(430, 54);
      this.psrLabel.Name = "psrLabel";
      this.psrLabel.Size = new System.Drawing.Size(32, 13);
      this.psrLabel.TabIndex = 28;
      this.psrLabel.Text = "PSR";
      // 
      // pudLabel
      // 
      this.pudLabel.AutoSize = true;
      this.pudLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.pudLabel.Location = new System.Drawing.Point(515, 54);
      this.pudLabel.Name = "pudLabel";
      this.pudLabel.Size = new System.Drawing.Size(33, 13);
      this.pudLabel.TabIndex = 29;
      this.pudLabel.Text = "PUD";
      // 
      // panel1
      // 
      this.panel1.BackColor = System.Drawing.SystemColors.Control;
      this.panel1.Controls.Add(this.cancelButton);
      this.panel1.Controls.Add(this.OKButton);
      this.panel1.Location = new System.Drawing.Point(0, 360);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(650, 40);
      this.panel1.TabIndex = 1;
      // 
      // panel2
      // 
      this.panel2.BackColor = System.Drawing.SystemColors.ActiveCaption;
      this.panel2.Controls.Add(this.captionLabel);
      this.panel2.Location = new System.Drawing.Point(0, 0);
      this.panel2.Margin = new System.Windows.Forms.Padding(0);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(650, 40);
      this.panel2.TabIndex = 31;
      // 
      // captionLabel
      // 
      this.captionLabel.AutoSize = true;
      this.captionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.captionLabel.ForeColor = System.Drawing.SystemColors.ControlLightLight;
      this.captionLabel.Location = new System.Drawing.Point(3, 10);
      this.captionLabel.Name = "captionLabel";
      this.captionLabel.Size = new System.Drawing.Size(71, 20);
      this.captionLabel.TabIndex = 0;
      this.captionLabel.Text = "Caption";
      // 
      // FWUpdateSelectPudCtrl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.Controls.Add(this.panel2);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.pudLabel);
      this.Controls.Add(this.psrLabel);
      this.Controls.Add(this.pudFWVersionLabel);
      this.Controls.Add(this.pudDeviceIDLabel);
      this.Controls.Add(this.pudFamilyIDLabel);
      this.Controls.Add(this.pudGroupIDLabel);
      this.Controls.Add(this.pudVendorIDLabel);
      this.Controls.Add(this.errorText);
      this.Controls.Add(this.labelFWVersion1Value);
      this.Controls.Add(this.labelDeviceIDValue);
      this.Controls.Add(this.labelFamilyIDValue);
      this.Controls.Add(this.labelGroupIDValue);
      this.Controls.Add(this.labelVendorIDValue);
      this.Controls.Add(this.fwVersionLabel);
      this.Controls.Add(this.deviceIDLabel);
      this.Controls.Add(this.familyIDLabel);
      this.Controls.Add(this.groupIDLabel);
      this.Controls.Add(this.vendorIDLabel);
      this.Controls.Add(this.selectPudLabel);
      this.Controls.Add(this.pudFilePathCtrl);
      this.Controls.Add(this.pudFileBrowse);
      this.Controls.Add(this.pictureInfo);
      this.Margin = new System.Windows.Forms.Padding(0);
      this.Name = "FWUpdateSelectPudCtrl";
      this.Size = new System.Drawing.Size(650, 400);
      ((System.ComponentModel.ISupportInitialize)(this.pictureInfo)).EndInit();
      this.panel1.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.panel2.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.Button OKButton;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.PictureBox pictureInfo;
    private System.Windows.Forms.Button pudFileBrowse;
    private System.Windows.Forms.TextBox pudFilePathCtrl;
    private System.Windows.Forms.Label selectPudLabel;
    private System.Windows.Forms.Label vendorIDLabel;
    private System.Windows.Forms.Label groupIDLabel;
    private System.Windows.Forms.Label familyIDLabel;
    private System.Windows.Forms.Label deviceIDLabel;
    private System.Windows.Forms.Label fwVersionLabel;
    private System.Windows.Forms.Label labelFWVersion1Value;
    private System.Windows.Forms.Label labelDeviceIDValue;
    private System.Windows.Forms.Label labelFamilyIDValue;
    private System.Windows.Forms.Label labelGroupIDValue;
    private System.Windows.Forms.Label labelVendorIDValue;
    private System.Windows.Forms.TextBox errorText;
    private System.Windows.Forms.Label pudFWVersionLabel;
    private System.Windows.Forms.Label pudDeviceIDLabel;
    private System.Windows.Forms.Label pudFamilyIDLabel;
    private System.Windows.Forms.Label pudGroupIDLabel;
    private System.Windows.Forms.Label pudVendorIDLabel;
    private System.Windows.Forms.Label psrLabel;
    private System.Windows.Forms.Label pudLabel;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Label captionLabel;
  }
}
