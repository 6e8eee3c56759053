/*
 * Lets the user pick a PUD file and compares the identifiers read from it with the device
 * identifiers given to the constructor. The constructor fills the device column and disables OK.
 * OnSelectPudFile runs the file dialog, loads a PudFile, fills the PUD column, colors mismatches
 * and enables OK only for a valid, compatible file. OK sends Cmd.Update with the path and Cancel
 * sends Cmd.ResetHardware with null, both through the stored CmdDelegate.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Text;

using Syritia.UtlCLibServiceProvider;

namespace Syritia.FWUpdate
{
  /// <summary>
  ///   Control for selecting the pud file.
  /// </summary>
  public partial class FWUpdateSelectPudCtrl : UserControl
  {
    /// <summary>
    /// Both button handlers invoke this directly, so the constructor needs a non-null delegate.
    /// </summary>
    private CmdDelegate callback;

    /// <summary>
    /// Being private, it is reachable only from inside the class; outside code has to use the
    /// constructor that takes the callback and device identifiers.
    /// </summary>
    private FWUpdateSelectPudCtrl()
    {
    }

    internal FWUpdateSelectPudCtrl(CmdDelegate del, string vendorID, string groupID, string familyID, string deviceID, string fwVersion1)
    {
      callback = del;

      // Has to be called before update of image.
      InitializeComponent();

      // InitializeComponent creates pictureInfo and assigns the embedded image, so loading the
      // bitmap from disk afterwards lets it replace that default.
      UpdatePictureInfo();

      labelVendorIDValue.Text = vendorID;
      labelGroupIDValue.Text = groupID;
      labelFamilyIDValue.Text = familyID;
      labelDeviceIDValue.Text = deviceID;
      labelFWVersion1Value.Text = fwVersion1;

      // Stays disabled until OnSelectPudFile accepts a compatible file.
      OKButton.Enabled = false;

      // Besides translating captions, this sets every PUD value to the not-available text and
      // clears errorText, which is why it is reused to reset the PUD column.
      this.Globalize();
    }

    private void Globalize()
    {
      OKButton.Text = ResourceHelper.GetRessourceString("ID_STR_PERF_FW_UPDATE");
      cancelButton.Text = ResourceHelper.GetRessourceString("ID_STR_CANCEL");
      pudFileBrowse.Text = ResourceHelper.GetRessourceString("ID_STR_FILE_BROWSE");
      this.selectPudLabel.Text = ResourceHelper.GetRessourceString("ID_STR_SELECT_PUD_FILE");
      vendorIDLabel.Text = ResourceHelper.GetRessourceString("ID_STR_VENDOR_ID");
      groupIDLabel.Text = ResourceHelper.GetRessourceString("ID_STR_GROUP_ID");
      familyIDLabel.Text = ResourceHelper.GetRessourceString("ID_STR_FAMILY_ID");
      deviceIDLabel.Text = ResourceHelper.GetRessourceString("ID_STR_DEVICE_ID");
      fwVersionLabel.Text = ResourceHelper.GetRessourceString("ID_STR_FW_VERSION_1");
      pudLabel.Text = ResourceHelper.GetRessourceString("ID_STR_PUD");
      psrLabel.Text = ResourceHelper.GetRessourceString("ID_STR_DEVICE");
      pudVendorIDLabel.Text = ResourceHelper.GetRessourceString("ID_STR_NOT_AVAILABLE");
      pudGroupIDLabel.Text = ResourceHelper.GetRessourceString("ID_STR_NOT_AVAILABLE");
      pudFamilyIDLabel.Text = ResourceHelper.GetRessourceString("ID_STR_NOT_AVAILABLE");
      pudDeviceIDLabel.Text = ResourceHelper.GetRessourceString("ID_STR_NOT_AVAILABLE");
      pudFWVersionLabel.Text = ResourceHelper.GetRessourceString("ID_STR_NOT_AVAILABLE");
      captionLabel.Text = ResourceHelper.GetRessourceString("ID_STR_CAPTION_PUD");

      errorText.Text = "";
    }

    private void OnOKButtonClick(Object sender, EventArgs e)
    {
      callback(Cmd.Update, pudFilePathCtrl.Text);
    }

    private void OnSelectPudFile(Object sender, EventArgs e)
    {
      // Disabling first means any exit path below that does not explicitly enable OK leaves it
      // off.
      OKButton.Enabled = false;
      OpenFileDialog dialog = new OpenFileDialog();
      // The filter comes from an application property read into a 260-character buffer; if the
      // call returns false, the plain *.pud filter is used.
      StringBuilder builder = new StringBuilder( 260 );
      if( UtlCLibService.Instance.GetApplicationProperty( 1020021u, builder ) )
      {
        dialog.Filter = builder.ToString();
      }
      else
      {
        dialog.Filter = "(*.pud)|*.pud";
      }
      if (dialog.ShowDialog() == DialogResult.OK)
      {
        string fileName = dialog.FileName;
        pudFilePathCtrl.Text = fileName;
      }
      else
      {
        // An empty path sends control to the final else branch, which resets the PUD column.
        pudFilePathCtrl.Text = "";
      }

      if (!String.IsNullOrEmpty(pudFilePathCtrl.Text))
      {
        PudFile pudFile = new PudFile(pudFilePathCtrl.Text);
        if (pudFile.Valid)
        {
          this.pudVendorIDLabel.Text = pudFile.VendorID;
          this.pudGroupIDLabel.Text = pudFile.GroupID;
          this.pudFamilyIDLabel.Text = pudFile.FamilyID;
          this.pudDeviceIDLabel.Text = pudFile.DeviceID;
          this.pudFWVersionLabel.Text = pudFile.FWVersion;
          // OK depends on IsCompatibleDevice, not on the exact string matches SetLabelColors uses
          // for coloring.
          if (pudFile.IsCompatibleDevice(this.labelVendorIDValue.Text, this.labelGroupIDValue.Text, this.labelFamilyIDValue.Text, this.labelDeviceIDValue.Text))
          {
            errorText.Text = "";
            OKButton.Enabled = true;
          }
          else
          {
            errorText.Text = ResourceHelper.GetRessourceString("ID_STR_INVALID_DEVICE_ID");
            OKButton.Enabled = false;
          }

        }
        else
        {
          // Globalize must come before the error text is set, because it clears errorText.
          this.Globalize();
          errorText.Text = ResourceHelper.GetRessourceString("ID_STR_INVALID_PUD_FILE");
          OKButton.Enabled = false;
        }
        // Runs for valid and invalid files alike, so the colors always reflect the last file
        // loaded.
        SetLabelColors(pudFile);
      }
      else
      {
        this.Globalize();
        OKButton.Enabled = false;
      }
    }


    /// <summary>
    /// Each device identifier is compared with the PUD value using case-sensitive string Equals;
    /// for example "ABC" against "abc" turns the label red. The firmware version is not compared
    /// with the device and turns red only when the PUD reports the not-available text.
    /// </summary>
    private void SetLabelColors(PudFile pudFile)
    {
      if (!this.labelVendorIDValue.Text.Equals(pudFile.VendorID))
      {
        this.pudVendorIDLabel.ForeColor = Color.Red;
      }
      else
      {
        this.pudVendorIDLabel.ForeColor = Color.Black;
      }

      if (!this.labelGroupIDValue.Text.Equals(pudFile.GroupID))
      {
        this.pudGroupIDLabel.ForeColor = Color.Red;
      }
      else
      {
        this.pudGroupIDLabel.ForeColor = Color.Black;
      }

      if (!this.labelFamilyIDValue.Text.Equals(pudFile.FamilyID))
      {
        this.pudFamilyIDLabel.ForeColor = Color.Red;
      }
      else
      {
        this.pudFamilyIDLabel.ForeColor = Color.Black;
      }

      if (!this.labelDeviceIDValue.Text.Equals(pudFile.DeviceID))
      {
        this.pudDeviceIDLabel.ForeColor = Color.Red;
      }
      else
      {
        this.pudDeviceIDLabel.ForeColor = Color.Black;
      }

      if (pudFile.FWVersion.Equals(ResourceHelper.GetRessourceString("ID_STR_NOT_AVAILABLE")))
      {
        this.pudFWVersionLabel.ForeColor = Color.Red;
      }
      else
      {
        this.pudFWVersionLabel.ForeColor = Color.Black;
      }
    }

    private void OnCancelButtonClick(Object sender, EventArgs e)
    {
      // No path is passed with this command.
      callback(Cmd.ResetHardware, null);
    }

    private void UpdatePictureInfo()
    {
      // If this bitmap is missing, the image set in InitializeComponent stays.
      string fileName = Path.Combine(Application.StartupPath, "FWUpdate\\Device_ERR-LED.bmp");
      if (File.Exists(fileName))
      {
        Image image = Image.FromFile(fileName);
        if (image != null)
          pictureInfo.Image = image;
      }
    }
  }
}
