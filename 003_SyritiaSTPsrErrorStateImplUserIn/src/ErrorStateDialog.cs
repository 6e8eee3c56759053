/*
 * Implements a modal WinForms dialog that reads the stored error states of a connected PSR master
 * and its I/O slaves, lists them in a grid, and resets the device before the dialog may close.
 * ExecuteCommand starts one hardware action at a time on psrFlashAccess and records the step that
 * should follow in nextCommand. When the hardware side reports completion through ActionFinished,
 * that step runs on the UI thread, so the steps advance as a chain of callbacks rather than one
 * loop. The steps share nextCommand, slaveInfoCounter, updateStoredErrors, the snapshot in
 * slavesAddressList, and the occurredErrors list that the grid is bound to. Raw error codes are
 * turned into readable text by looking them up in per-device INI message files, and the panels and
 * images switch between the disclaimer, progress, result, error and confirm views.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Syritia.ST.CommonServices.PsrTrisafe;
using Syritia.ST.CommonServices.ReportApplication;
using Syritia.ST.PsrErrorStateImpl.Resources;
using Syritia.UtlCLibServiceProvider;

namespace Syritia.ST.PsrErrorStateImpl.UserInterface
{
    public class ErrorStateDialog : Form, IErrorStateDialog
    {
        /// <summary>
        /// Device id passed to ConnectToPsr and ChangeConnection to address the master; the
        /// reconnect step also uses it to switch back from a slave.
        /// </summary>
        private const uint MasterDeviceId = 0u;

        private const uint DeviceNameInfoId = 5u;

        private const uint FamilyNameInfoId = 3u;

        /// <summary>
        /// Property id passed to GetBusNavigatorStringProperty; the string returned for it is used
        /// as the directory prefix of the error message files.
        /// </summary>
        private const uint busNavDeviceDescriptionPathProperty = 3700u;

        /// <summary>
        /// Appended by plain string concatenation rather than Path.Combine, so the trailing
        /// backslash is what separates the directory from the file name.
        /// </summary>
        private const string errorMessageDirectoryName = "ErrorMessages\\";

        /// <summary>
        /// Application property id whose string value fills the country-code slot of a message file
        /// name.
        /// </summary>
        private const uint appCountryProperty = 6u;

        /// <summary>
        /// INI section that GetPrivateProfileString reads, with the normalized error code as the
        /// key.
        /// </summary>
        private const string iniSectionNameMessages = "Messages";

        /// <summary>
        /// Subfolder under the application startup path that is searched for optional image files
        /// replacing the embedded ones.
        /// </summary>
        private const string updatePicturePathName = "FWUpdate\\";

        /// <summary>
        /// These three file names are passed to UpdatePictureInfo; when a file exists it replaces
        /// the resource image assigned just before the call, otherwise the resource image stays.
        /// </summary>
        private const string updatePictureFileNameConfirm = "Device_animated_CONF-LED.gif";

        private const string updatePictureFileNameDisclaimer = "Device_PWR-LED.bmp";

        private const string updatePictureFileNameError = "Device_ERR-LED.bmp";

        /// <summary>
        /// A channel code containing this text is treated as having nothing stored; its code cell
        /// is blanked and a fixed message is shown instead of a lookup.
        /// </summary>
        private const string errorCodeNeutral = "0x00 (0)";

        /// <summary>
        /// Marks the watchdog form of an error code; GetErrorMessage splits the code on this text.
        /// </summary>
        private const string watchDogIdentifier = "WD: ";

        /// <summary>
        /// Prefix stripped from both raw channel error strings before they are shown and parsed.
        /// </summary>
        private const string errorTextIdentifier = "ERR: ";

        /// <summary>
        /// Hex prefix removed from the watchdog part before it becomes part of the INI key.
        /// </summary>
        private const string addressTextIdentifier = "0x";

        /// <summary>
        /// For the master ids 1 and 2, this text and the next replace channel numbers 1 and 2 in
        /// the message file name.
        /// </summary>
        private const string messageTextIdentifierChannel1 = "08";

        private const string messageTextIdentifierChannel2 = "09";

        /// <summary>
        /// Hardware access object; each action started on it is expected to end with a call to
        /// ActionFinished, which drives the next step.
        /// </summary>
        private IPsrFlashAccess psrFlashAccess;

        /// <summary>
        /// Grid rows, two per device read (one for each channel); they accumulate across the master
        /// and all slaves during a run and are cleared when a new run starts or an error is shown.
        /// </summary>
        private BindingList<ModuleErrorData> occurredErrors;

        /// <summary>
        /// Name of the device currently being read; reset by every UpdateDeviceName call and copied
        /// into each row and some progress texts.
        /// </summary>
        private string deviceName;

        /// <summary>
        /// Set only when a lookup for id 1 or 2 succeeds; it stays null until then and is used in
        /// the reconnect and reset progress messages.
        /// </summary>
        private string deviceNameMaster;

        /// <summary>
        /// Step that ExecuteCommand runs on the next successful ActionFinished; Error marks an
        /// aborted run and Undefined means nothing is pending.
        /// </summary>
        private TsFlashCommand nextCommand;

        /// <summary>
        /// Set by the ReadInfoSlave step so that the following ConnectSlave step first stores the
        /// slave info that was just read.
        /// </summary>
        private bool updateStoredErrors;

        /// <summary>
        /// Index of the slave currently being processed; -1 means none yet, because ConnectSlave
        /// increments it before use, so the first slave gets index 0.
        /// </summary>
        private int slaveInfoCounter = -1;

        /// <summary>
        /// Snapshot of the slave addresses as hex strings, taken from psrFlashAccess in
        /// StoreSlaveAddressList.
        /// </summary>
        private IEnumerable<string> slavesAddressList;

        /// <summary>
        /// Guards the snapshot so it is taken once for the dialog's lifetime; later runs reuse the
        /// first list.
        /// </summary>
        private bool slaveAddressListCopied;

        /// <summary>
        /// Maps a device id to a file name format: {0} is the channel text and {1} the country code
        /// or the "001" fallback. Ids missing from the map get no file and therefore the
        /// unknown-error text.
        /// </summary>
        private Dictionary<uint, string> messageFileNames;

        private IContainer components;

        private Panel panelButtons;

        private Button buttonReadStates;

        private Button buttonClose;

        private DataGridView dataGridViewOccurredErrors;

        private Panel panelHeader;

        private Label labelHeadline;

        private Panel panelDisclaimer;

        private Label labelDisclaimer;

        private Panel panelContent;

        private Panel panelConfirm;

        private CheckBox checkBoxConfirm;

        private Label labelConfirm;

        private PictureBox pictureBoxPsrTriSafe;

        private Panel panelProgress;

        private ProgressBar progressBarConnectionStep;

        private Label labelProgressStep;

        private Panel panelError;

        private Label labelErrorMessage;

        private PictureBox pictureBoxError;

        private Button buttonCopyInformation;

        private DataGridViewTextBoxColumn ModuleName;

        private DataGridViewTextBoxColumn ModuleNumber;

        private DataGridViewTextBoxColumn ErrorCodeChannel;

        private DataGridViewTextBoxColumn ErrorMessage;

        /// <summary>
        /// Constuctor for initialization
        /// </summary>
        private ErrorStateDialog()
        {
        }

        /// <summary>
        /// Constructor with required parameters.
        /// </summary>
        /// <param name="psrFlashAccess">Interface for communication with the connected PSR.</param>
        [CLSCompliant(false)]
        public ErrorStateDialog(IPsrFlashAccess psrFlashAccess)
        {
            // Checked before InitializeComponent so that no controls are built for a dialog that
            // cannot talk to hardware.
            if (psrFlashAccess == null)
            {
                throw new ArgumentNullException("psrFlashAccess");
            }

            // Must run first, because every following line touches controls it creates.
            InitializeComponent();
            this.psrFlashAccess = psrFlashAccess;
            this.panelProgress.Visible = false;
            this.panelError.Visible = false;
            this.panelDisclaimer.Visible = true;
            this.panelConfirm.Visible = false;
            this.buttonCopyInformation.Visible = false;
            // Created here because ShowProgress and ShowError call Clear on it before any binding
            // happens.
            this.occurredErrors = new BindingList<ModuleErrorData>();
            this.dataGridViewOccurredErrors.AutoGenerateColumns = false;
            // Ids 1 and 2 share one pattern; only these four ids can produce a message file name.
            this.messageFileNames = new Dictionary<uint, string>
                                        {
                                            // Master channel 1
                                            {
                                                0x0001, "msg_{0}_{1}.txt"
                                            },

                                            // Master channel 2
                                            {
                                                0x0002, "msg_{0}_{1}.txt"
                                            },

                                            // DOR List
                                            {
                                                161, "DOR-{0}_msg_{1}.txt"
                                            },

                                            // DIO List
                                            {
                                                193, "DIO-{0}_msg_{1}.txt"
                                            }
                                        };

            // Starts in the disclaimer view; the read button there is wired to OKButton_Click,
            // which starts the run.
            this.ShowDisclaimer();
        }

        /// <summary>
        /// fires when accept button was pressed
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">Details about the event</param>
        private void OKButton_Click(object sender, EventArgs e)
        {
            // The picture is shown again because HideDisclaimer hides it at the end of a previous
            // run.
            this.pictureBoxPsrTriSafe.Visible = true;
            // Only the first step is started here; every later step is chained through
            // ActionFinished.
            this.ExecuteCommand(TsFlashCommand.ConnectMaster);
        }

        /// <summary>
        /// Shows the disclaimer
        /// </summary>
        private void ShowDisclaimer()
        {
            this.labelHeadline.Text = Strings.ID_STR_HEADLINE_WELCOME;
            // The resource image is set first so that the disclaimer still has a picture when no
            // override file exists.
            this.pictureBoxPsrTriSafe.Image = Images.PSR_front_optimiert;
            this.UpdatePictureInfo(updatePictureFileNameDisclaimer);
            this.panelDisclaimer.Visible = true;
        }

        /// <summary>
        /// Hides the disclaimer
        /// </summary>
        private void HideDisclaimer()
        {
            // Switches to the result view; re-enables Close, which ShowProgress disabled for the
            // duration of the run.
            this.buttonClose.Enabled = true;
            this.panelDisclaimer.Visible = false;
            this.panelProgress.Visible = false;
            this.buttonReadStates.Visible = false;
            // Leaving Marquee style stops the animated bar while it is hidden.
            this.progressBarConnectionStep.Style = ProgressBarStyle.Blocks;
            // Rebinding the list fills the grid and raises DataBindingComplete, which sets
            // wrapping and sizes the rows and columns.
            this.dataGridViewOccurredErrors.DataSource = this.occurredErrors;
            this.dataGridViewOccurredErrors.ReadOnly = true;
            this.dataGridViewOccurredErrors.AllowUserToResizeRows = false;
            this.dataGridViewOccurredErrors.AllowUserToAddRows = false;
            this.dataGridViewOccurredErrors.Visible = true;
            this.buttonCopyInformation.Visible = true;
            this.pictureBoxPsrTriSafe.Visible = false;
            this.labelHeadline.Text = Strings.ID_STR_HEADLINE_DIAGNOSE_INFO;
        }

        /// <summary>
        /// Shows the progress
        /// </summary>
        /// <param name="currentAction">The current action message.</param>
        private void ShowProgress(string currentAction)
        {
            // The setup block runs only on the switch into the progress view; later calls while it
            // is visible only update the step text. The list is therefore cleared once per run, so
            // rows from the master and every slave accumulate.
            if (!this.panelProgress.Visible)
            {
                this.panelError.Visible = false;
                this.buttonReadStates.Enabled = false;
                this.buttonClose.Enabled = false;
                this.progressBarConnectionStep.Style = ProgressBarStyle.Marquee;
                this.panelProgress.Visible = true;
                // The grid is unbound and hidden while the list is being refilled; HideDisclaimer
                // binds it again.
                this.dataGridViewOccurredErrors.DataSource = null;
                this.dataGridViewOccurredErrors.Visible = false;

                // empty occurred error list
                this.occurredErrors.Clear();
            }

            this.labelProgressStep.Text = currentAction;
        }

        /// <summary>
        /// Shows the error.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        private void ShowError(string errorMessage)
        {
            // HideDisclaimer resets the shared view first, and the lines after it override it by
            // hiding the grid and buttons again. Calling it last instead would show the grid and
            // copy button on the error screen.
            this.HideDisclaimer();
            this.pictureBoxError.Image = Images.ico_danger;
            this.labelErrorMessage.Text = errorMessage;
            this.panelError.Visible = true;
            this.panelHeader.BackColor = Color.Red;
            this.dataGridViewOccurredErrors.DataSource = null;
            this.dataGridViewOccurredErrors.Visible = false;
            this.buttonReadStates.Visible = false;
            this.buttonCopyInformation.Visible = false;
            this.pictureBoxPsrTriSafe.Image = Images.PSR_front_optimiert_ERR_LED;
            this.UpdatePictureInfo(updatePictureFileNameError);
            this.pictureBoxPsrTriSafe.Visible = true;
            // Drops any rows stored before the failure so that a partial result is not kept.
            this.occurredErrors.Clear();
            this.labelHeadline.Text = Strings.ID_STR_HEADLINE_ERROR;
        }

        /// <summary>
        /// Updates the picture info.
        /// </summary>
        /// <param name="graphicFileName">Name of the graphic file.</param>
        private void UpdatePictureInfo(string graphicFileName)
        {
            // For example, with the name "Device_ERR-LED.bmp" this gives <startup
            // path>\FWUpdate\Device_ERR-LED.bmp.
            string fileName = Path.Combine(Application.StartupPath, updatePicturePathName + graphicFileName);
            if (File.Exists(fileName))
            {
                Image bitmap = null;
                // Loading through a temporary bitmap and copying it lets the using block release
                // the file, which a Bitmap built from a path keeps open; the copy lives only in
                // memory.
                using (var updateInfoBitmap = new Bitmap(fileName))
                {
                    bitmap = new Bitmap(updateInfoBitmap);
                }

                if (bitmap != null)
                {
                    this.pictureBoxPsrTriSafe.Image = bitmap;
                }
            }
        }

        /// <summary>
        /// Shows the confirm panel.
        /// </summary>
        private void ShowConfirm()
        {
            // The close button becomes the finish button but stays disabled until the confirm box
            // is ticked; FormClosing also blocks closing while the device is connected and the box
            // is unticked.
            this.buttonClose.Text = Strings.ID_STR_BUTTON_FINISH;
            this.panelProgress.Visible = false;
            this.pictureBoxPsrTriSafe.Image = Images.PSR_front_optimiert_animated_CONF_LED;
            this.UpdatePictureInfo(updatePictureFileNameConfirm);
            this.panelConfirm.Visible = true;
            this.buttonClose.Enabled = false;
        }

        /// <summary>
        /// Updates the device name.
        /// </summary>
        /// <param name="deviceId">The device id.</param>
        private void UpdateDeviceName(uint deviceId)
        {
            // The generic name is set first so that a failed lookup never leaves the previous
            // device's name on the new rows.
            this.deviceName = Strings.ID_STR_INITIAL_DEVICE_NAME;
            // Buffer of 260 characters, filled by the native service.
            var returnString = new StringBuilder(260);
            if (UtlCLibService.Instance.GetDeviceTypeNameByDeviceTypeId(deviceId, returnString) && !string.IsNullOrEmpty(returnString.ToString()))
            {
                this.deviceName = returnString.ToString();
                // Ids 1 and 2 are the master ids in the message map, so their resolved name is
                // also kept as the master name.
                if (deviceId == 0x0001 || deviceId == 0x0002)
                {
                    this.deviceNameMaster = this.deviceName;
                }
            }
        }

        /// <summary>
        /// Gets the name of the error message file.
        /// </summary>
        /// <param name="errorChannel">The error channel.</param>
        /// <param name="deviceId">The device id.</param>
        /// <returns>
        ///   Name of the error message file, string.Empty if not available.
        /// </returns>
        private string GetErrorMessageFileName(byte errorChannel, uint deviceId)
        {
            // Stays empty when the bus navigator path is unavailable or the device id is not in
            // the map; the caller's File.Exists check then fails and the unknown-error text is
            // used.
            var errorMessageFileName = string.Empty;
            var berithPath = new StringBuilder(260);
            if (UtlCLibService.Instance.GetBusNavigatorStringProperty(busNavDeviceDescriptionPathProperty, berithPath))
            {
                var messageFileName = string.Empty;
                if (this.messageFileNames.TryGetValue(deviceId, out messageFileName))
                {
                    // Default channel text is the plain decimal channel number, for example "1".
                    var errorChannelText = errorChannel.ToString(CultureInfo.InvariantCulture);
                    if (deviceId == 0x0001 || deviceId == 0x0002)
                    {
                        if (errorChannel == 1)
                        {
                            errorChannelText = messageTextIdentifierChannel1;
                        }
                        else if (errorChannel == 2)
                        {
                            errorChannelText = messageTextIdentifierChannel2;
                        }
                    }

                    // Used in place of the country code when no file exists for the country.
                    var errorMessageFileNameDevice = "001";
                    var countryCode = string.Empty;
                    var returnString = new StringBuilder();

                    if (UtlCLibService.Instance.GetApplicationProperty(appCountryProperty, returnString))
                    {
                        countryCode = returnString.ToString();
                    }

                    // The path text is joined with no separator added, so the value from the
                    // service must already end with one. For example, device 193, channel 1 and
                    // country code X give <path>ErrorMessages\DIO-1_msg_X.txt.
                    errorMessageFileName = berithPath + errorMessageDirectoryName +
                                           string.Format(CultureInfo.InvariantCulture, messageFileName, errorChannelText, countryCode);

                    // The "001" fallback name is returned without checking that it exists;
                    // GetErrorMessage checks it.
                    if (!File.Exists(errorMessageFileName))
                    {
                        errorMessageFileName = berithPath + errorMessageDirectoryName +
                                               string.Format(CultureInfo.InvariantCulture, messageFileName, errorChannelText, errorMessageFileNameDevice);
                    }
                }
            }

            return errorMessageFileName;
        }

        /// <summary>
        /// Gets the error message.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        /// <param name="errorChannel">The error channel.</param>
        /// <param name="deviceId">The device id.</param>
        /// <returns>
        /// The message with the error information.
        /// </returns>
        private string GetErrorMessage(string errorCode, byte errorChannel, uint deviceId)
        {
            // Any failure in parsing, locating the file or finding the key ends with this
            // unknown-error text.
            var errorMessage = Strings.ID_STR_ERROR_MESSAGE_UNKNOWN_ERROR;

            // remove information of error channel state
            int errorCodePosition = errorCode.IndexOf("(", 0, StringComparison.Ordinal);

            // Both formats require a "(" in the code; a code without one goes straight to the
            // unknown-error text.
            if (errorCodePosition > -1)
            {
                string errorCodeValue = string.Empty;
                int watchDogPosition = errorCode.IndexOf(watchDogIdentifier, StringComparison.Ordinal);

                if (watchDogPosition > -1)
                {
                    var watchDogValue = string.Empty;
                    var errorValue = string.Empty;

                    // format -> WD: 0x0208 00000001 => '0x' token will be removed
                    var watchDogAndError = errorCode.Split(new[]
                                                               {
                                                                    watchDogIdentifier
                                                               }, StringSplitOptions.RemoveEmptyEntries);
                    // Needs exactly two tokens around the marker. For a code "A B WD: C D", token
                    // 0 is "A B " and token 1 is "C D"; the first word of token 0 with "0x"
                    // removed becomes the watchdog part, the first word of token 1 becomes the
                    // error part, and the key is "C" followed by "A" with "0x" removed. Any other
                    // token count leaves the key empty.
                    if (watchDogAndError.Length == 2)
                    {
                        var watchDog = watchDogAndError[0];
                        var seperatorPosition = watchDog.IndexOf(' ');

                        if (seperatorPosition > -1)
                        {
                            watchDogValue = watchDog.Substring(0, seperatorPosition).Trim();
                            watchDogValue = watchDogValue.Replace(addressTextIdentifier, string.Empty);
                        }

                        // take the part of the second token up to the first space
                        var errorCodeResult = watchDogAndError[1];
                        seperatorPosition = errorCodeResult.IndexOf(' ');

                        // If the second token has no space, the error part stays empty and the key
                        // is the watchdog part alone.
                        if (seperatorPosition > -1)
                        {
                            errorValue = errorCodeResult.Substring(0, seperatorPosition).Trim();
                        }

                        // error value followed by watchdog value
                        errorCodeValue = errorValue + watchDogValue;
                    }
                }
                else
                {
                    // format -> 0x01 (1) => the value in brackets is used
                    errorCodeValue = errorCode.Substring(errorCodePosition, errorCode.Length - errorCodePosition);
                    // For the code "0x01 (1)" the substring is "(1)", and after removing the
                    // brackets the key is "1".
                    errorCodeValue = errorCodeValue.Replace("(", string.Empty).Replace(")", string.Empty).Trim();
                }

                if (!string.IsNullOrEmpty(errorCodeValue))
                {
                    // An empty file name makes the following File.Exists return false.
                    string fileName = this.GetErrorMessageFileName(errorChannel, deviceId);

                    if (File.Exists(fileName))
                    {
                        var errorMsg = new StringBuilder(512);
                        // The unknown-error text is passed as the default, so a missing key still
                        // returns that text; the length of 511 leaves room for the terminator in
                        // the 512-character buffer.
                        uint charCount = NativeMethods.GetPrivateProfileString(iniSectionNameMessages, errorCodeValue, Strings.ID_STR_ERROR_MESSAGE_UNKNOWN_ERROR, errorMsg, 511, fileName);

                        // A return value of zero means nothing was copied, so the pre-set
                        // unknown-error text is kept.
                        if (charCount > 0)
                        {
                            errorMessage = errorMsg.ToString();
                        }
                    }
                }
            }

            return errorMessage;
        }

        /// <summary>
        /// Updates the error code.
        /// </summary>
        /// <param name="deviceId">The device id.</param>
        private void StoreErrorCode(uint deviceId)
        {
            // Adds two rows for the device: one for channel 1, then one for channel 2, both with
            // the same name and number.
            try
            {
                var occurredErrorChannel1 = new ModuleErrorData();
                occurredErrorChannel1.ModuleName = this.deviceName;
                // The number shown comes from CurrentDeviceId, while the message lookup uses the
                // deviceId argument.
                occurredErrorChannel1.ModuleNumber = this.psrFlashAccess.CurrentDeviceId.ToString(CultureInfo.CurrentCulture);
                occurredErrorChannel1.ErrorCodeChannel = this.psrFlashAccess.ErrorCodeChannel1.Replace(errorTextIdentifier, string.Empty);

                // A neutral code gives an empty code cell and a fixed "nothing stored" message
                // instead of a file lookup.
                if (!occurredErrorChannel1.ErrorCodeChannel.Contains(errorCodeNeutral))
                {
                    occurredErrorChannel1.ErrorMessage = this.GetErrorMessage(occurredErrorChannel1.ErrorCodeChannel, 1, deviceId);
                }
                else
                {
                    occurredErrorChannel1.ErrorCodeChannel = string.Empty;
                    occurredErrorChannel1.ErrorMessage = Strings.ID_STR_NO_DIAGNOSE_INFORMATION_STORED;
                }

                this.occurredErrors.Add(occurredErrorChannel1);

                var occurredErrorChannel2 = new ModuleErrorData();
                occurredErrorChannel2.ModuleName = this.deviceName;
                occurredErrorChannel2.ModuleNumber = this.psrFlashAccess.CurrentDeviceId.ToString(CultureInfo.CurrentCulture);
                occurredErrorChannel2.ErrorCodeChannel = this.psrFlashAccess.ErrorCodeChannel2.Replace(errorTextIdentifier, string.Empty);

                if (!occurredErrorChannel2.ErrorCodeChannel.Contains(errorCodeNeutral))
                {
                    occurredErrorChannel2.ErrorMessage = this.GetErrorMessage(occurredErrorChannel2.ErrorCodeChannel, 2, deviceId);
                }
                else
                {
                    occurredErrorChannel2.ErrorCodeChannel = string.Empty;
                    occurredErrorChannel2.ErrorMessage = Strings.ID_STR_NO_DIAGNOSE_INFORMATION_STORED;
                }

                this.occurredErrors.Add(occurredErrorChannel2);
            }
            catch (MemberAccessException)
            {
                // SetErrorState sets nextCommand to Error; ExecuteCommand checks that right after
                // this call and stops the chain.
                this.SetErrorState();
            }
        }

        /// <summary>
        /// Stores the slave address list
        /// </summary>
        private void StoreSlaveAddressList()
        {
            try 
            {
                // Do only once
                if (!this.slaveAddressListCopied)
                { 
                    // The flag is set before the read, so a failing read is not tried again.
                    this.slaveAddressListCopied = true;
                    // ToArray freezes the addresses, so the repeated Count and ToArray calls in
                    // ConnectSlave see one fixed list.
                    this.slavesAddressList = this.psrFlashAccess.SlavesAddressList.ToArray();
                }
            }
            catch (MemberAccessException)
            {
                this.SetErrorState();
            }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="currentCommand">The current command.</param>
        private void ExecuteCommand(TsFlashCommand currentCommand)
        {
            // Each case starts at most one hardware action and sets nextCommand to the step that
            // should follow. A full run goes ConnectMaster, ReadInfoMaster, ReadSlaveAddresses,
            // then ConnectSlave and ReadInfoSlave in turn for each slave, ending in Undefined.
            // Pressing Close afterwards goes ResetHardware, then Disconnect.
            switch (currentCommand)
            {
                case TsFlashCommand.ConnectMaster:
                        this.labelHeadline.Text = Strings.ID_STR_HEADLINE_CONNECT;
                        var actionMsg = string.Format(CultureInfo.CurrentUICulture, Strings.ID_STR_ACTION_CONNECT, Strings.ID_STR_DEVICE_NAME_MASTER);
                        this.ShowProgress(actionMsg);
                        this.nextCommand = TsFlashCommand.ReadInfoMaster;

                        // An open connection is switched to the master; otherwise a new connection
                        // to the master is opened.
                        if (this.psrFlashAccess.IsConnected)
                        {
                            this.psrFlashAccess.ChangeConnection(MasterDeviceId);
                        }
                        else
                        {
                            this.psrFlashAccess.ConnectToPsr(MasterDeviceId);
                        }

                    break;
                case TsFlashCommand.ReadInfoMaster:
                        actionMsg = string.Format(CultureInfo.CurrentUICulture, Strings.ID_STR_ACTION_READ_INFO_MASTER, Strings.ID_STR_DEVICE_NAME_MASTER);
                        this.ShowProgress(actionMsg);
                        this.nextCommand = TsFlashCommand.ReadSlaveAddresses;
                        // The info read here is consumed in the ReadSlaveAddresses step, which
                        // stores the master's rows.
                        this.psrFlashAccess.ReadHardwareInfo();

                    break;
                case TsFlashCommand.ReadSlaveAddresses:
                        var convertResult = 0x00000000u;
                        // The device id arrives as a decimal string; if it cannot be parsed, the
                        // run aborts with the error view.
                        if (uint.TryParse(this.psrFlashAccess.PsrDeviceId(), out convertResult))
                        {
                            this.UpdateDeviceName(convertResult);
                            this.StoreErrorCode(convertResult);
                            // StoreErrorCode may have switched to the error view; stopping here
                            // keeps the slave read from starting after that.
                            if (this.nextCommand == TsFlashCommand.Error)
                            {
                                break;
                            }

                            actionMsg = string.Format(CultureInfo.CurrentUICulture, Strings.ID_STR_ACTION_READ_SLAVE_ADDRESSES, this.deviceName);
                            this.ShowProgress(actionMsg);
                            this.nextCommand = TsFlashCommand.ConnectSlave;
                            // Completion leads to ConnectSlave, which takes the address snapshot.
                            this.psrFlashAccess.ReadSlaveAddresses();
                        }
                        else
                        {
                            this.SetErrorState();
                        }

                    break;
                // The first visit comes straight after the address read with updateStoredErrors
                // false, so nothing is stored. Each later visit follows ReadInfoSlave with the
                // flag true, so the slave just read is appended before moving to the next one.
                case TsFlashCommand.ConnectSlave:

                        // Now get the error state of the I/O device an append this to the occurred errors list
                        if (this.updateStoredErrors)
                        {
                            var deviceInformationValue = 0x00000000u;
                            if (uint.TryParse(this.psrFlashAccess.PsrDeviceId(), out deviceInformationValue))
                            {
                                this.UpdateDeviceName(deviceInformationValue);
                                this.StoreErrorCode(deviceInformationValue);
                                this.updateStoredErrors = false;
                            }
                            else
                            {
                                this.updateStoredErrors = false;
                                this.SetErrorState();
                                break;
                            }
                        }

                        // If some error occurred, abort.
                        if (this.nextCommand == TsFlashCommand.Error)
                        {
                            break;
                        }

                        this.StoreSlaveAddressList();
                        if (this.nextCommand == TsFlashCommand.Error)
                        {
                            break;
                        }

                        // Looking for all I/O devices, only if some I/Os exist
                        if (this.slavesAddressList.Count() > 0)
                        {
                            // Pre-increment: with two addresses the counter becomes 0 and then 1
                            // for the two connects, and on the third visit 2 equals the count, so
                            // the finish branch runs.
                            this.slaveInfoCounter++;

                            if (this.slaveInfoCounter < this.slavesAddressList.Count())
                            {
                                // Give me the next I/O address and update the progress textblock
                                var ioList = this.slavesAddressList.ToArray();
                                var singleIoAddress = 0x00000000u;

                                // Addresses are parsed as hex, so "1F" gives 31; an unparsable
                                // entry aborts the run.
                                if (uint.TryParse(ioList[this.slaveInfoCounter], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out singleIoAddress))
                                {
                                    actionMsg = string.Format(CultureInfo.CurrentUICulture, Strings.ID_STR_ACTION_READ_INFO_SLAVE, singleIoAddress, this.slavesAddressList.Count());
                                    this.ShowProgress(actionMsg);
                                    this.nextCommand = TsFlashCommand.ReadInfoSlave;

                                    // Change connection to I/O and read the states of this connection
                                    this.psrFlashAccess.ChangeConnection(singleIoAddress);
                                }
                                else
                                {
                                    this.SetErrorState();
                                }
                            }
                            else
                            {
                                // Undefined makes any later successful ActionFinished only show
                                // the results. Resetting the counter allows a later run to start
                                // again from index 0.
                                this.nextCommand = TsFlashCommand.Undefined;
                                this.updateStoredErrors = false;

                                // Reset counter because this action is repeated in future
                                this.slaveInfoCounter = -1;

                                // Hide the disclaimer after all I/Os are checked
                                this.HideDisclaimer();
                            }
                        }
                        else
                        {
                            // no other I/Os, so reconnect to master and readout only these states which are changed
                            this.nextCommand = TsFlashCommand.ReconnectMaster;
                            // With no slaves the master is reconnected, and the ReconnectMaster
                            // step then shows the results.
                            actionMsg = string.Format(CultureInfo.CurrentUICulture, Strings.ID_STR_ACTION_RECONNECT, this.deviceNameMaster);
                            this.ShowProgress(actionMsg);
                            this.psrFlashAccess.ChangeConnection(MasterDeviceId);

                            // Reset counter because this action is repeated in future
                            this.updateStoredErrors = false;
                            this.slaveInfoCounter = -1;
                        }

                    break;
                case TsFlashCommand.ReadInfoSlave:
                        // Tells the next ConnectSlave visit to store the info that this read
                        // returns.
                        this.updateStoredErrors = true;

                        if (this.slaveInfoCounter < this.slavesAddressList.Count())
                        {
                            // Returning to ConnectSlave stores this slave's rows and then moves to
                            // the next address or finishes.
                            this.nextCommand = TsFlashCommand.ConnectSlave;
                        }
                        else
                        {
                            this.updateStoredErrors = false;
                            this.slaveInfoCounter = -1;
                            this.nextCommand = TsFlashCommand.Undefined;
                        }

                        this.psrFlashAccess.ReadHardwareInfo();

                    break;
                case TsFlashCommand.ResetHardware:
                        this.labelHeadline.Text = Strings.ID_STR_HEADLINE_DISCONNECT;
                        this.buttonCopyInformation.Visible = false;
                        this.buttonReadStates.Visible = false;
                        actionMsg = string.Format(CultureInfo.CurrentUICulture, Strings.ID_STR_ACTION_RESET, this.deviceNameMaster);
                        this.ShowProgress(actionMsg);
                        this.nextCommand = TsFlashCommand.Disconnect;

                        // After a successful reset, the Disconnect step shows the confirm panel.
                        this.psrFlashAccess.ResetPsr();
                    break;
                case TsFlashCommand.Disconnect:
                    // Shows the confirm panel only; the actual DisconnectFromPsr call happens in
                    // ErrorStateDialog_FormClosed.
                    this.ShowConfirm();
                    break;
                case TsFlashCommand.ReconnectMaster:

                        // Ends the no-slave path: nothing further is pending and the collected
                        // rows are shown.
                        this.nextCommand = TsFlashCommand.Undefined;
                        this.HideDisclaimer();
                    break;
                case TsFlashCommand.Error:
                        // Reached, for example, after ActionFinished(false) sets the Error step.
                        this.SetErrorState();
                    break;
                case TsFlashCommand.Undefined:
                    break;
                default:
                        this.SetErrorState();
                    break;
            }
        }

        /// <summary>
        /// Sets the error state.
        /// </summary>
        public void SetErrorState()
        {
            // Set before the view changes, so the checks on the step chain and on FormClosing
            // already see Error; FormClosing lets the dialog close in this state.
            this.nextCommand = TsFlashCommand.Error;
            this.ShowError(Strings.ID_STR_ERROR_MESSAGE);
        }

        /// <summary>
        /// This method is called after the hardware has processed an action. It requires whether the action was successful.
        /// </summary>
        /// <param name="successful">Action completed successfully or not</param>
        public void ActionFinished(bool successful)
        {
            // Can be called from outside the UI thread, so every path uses Invoke whenever
            // InvokeRequired is true, because controls may only be touched on their own thread.
            if (successful)
            {
                if (this.nextCommand != TsFlashCommand.Undefined)
                {
                    if (this.InvokeRequired)
                    {
                        this.Invoke((MethodInvoker)(() =>
                            {
                                // nextCommand is read inside the delegate, at the moment it runs
                                // on the UI thread.
                                this.ExecuteCommand(this.nextCommand);
                            }));
                    }
                    else
                    {
                        this.ExecuteCommand(this.nextCommand);
                    }
                }
                else
                {
                    // With nothing pending, a successful completion only switches to the result
                    // view.
                    if (this.InvokeRequired)
                    {
                        this.Invoke((MethodInvoker)(() =>
                            {
                                this.HideDisclaimer();
                            }));
                    }
                    else
                    {
                        this.HideDisclaimer();
                    }
                }
            }
            else
            {
                // Any failed action turns into the Error step, which shows the error view through
                // SetErrorState.
                this.nextCommand = TsFlashCommand.Error;

                if (this.InvokeRequired)
                {
                    this.Invoke((MethodInvoker)(() =>
                        {
                            this.ExecuteCommand(this.nextCommand);
                        }));
                }
                else
                {
                    this.ExecuteCommand(this.nextCommand);
                }
            }
        }

        /// <summary>
        /// Display the dialog to the user. 
        /// </summary>
        public void DisplayDialog()
        {
            // Modal call; it returns only after the dialog has closed.
            this.ShowDialog();
        }

        /// <summary>
        /// Handles the Click event of the buttonClose control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Close has two roles: after a finished run with the device still connected it starts
            // the reset, and otherwise it closes. Once the confirm panel is shown, nextCommand is
            // Disconnect, so the next click closes.
            if (this.nextCommand == TsFlashCommand.Undefined && this.psrFlashAccess.IsConnected == true)
            {
                this.pictureBoxPsrTriSafe.Visible = true;
                this.ExecuteCommand(TsFlashCommand.ResetHardware);
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the checkBoxConfirm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void checkBoxConfirm_CheckedChanged(object sender, EventArgs e)
        {
            // Together with FormClosing, this makes the user confirm before a connected session
            // can be closed.
            this.buttonClose.Enabled = this.checkBoxConfirm.Checked;
        }

        /// <summary>
        /// Handles the FormClosing event of the ErrorStateDialog control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosingEventArgs"/> instance containing the event data.</param>
        private void ErrorStateDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancels every close, including from the title bar, while the device is connected, no
            // error occurred and the confirm box is unticked.
            if (this.psrFlashAccess.IsConnected && this.nextCommand != TsFlashCommand.Error && !this.checkBoxConfirm.Checked)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Handles the DataBindingComplete event of the dataGridViewOccurredErrors control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewBindingCompleteEventArgs"/> instance containing the event data.</param>
        private void dataGridViewOccurredErrors_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Enable multi-line text for message column of table
            this.dataGridViewOccurredErrors.Columns[3].DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            
            // Automatically resize the visible rows.
            this.dataGridViewOccurredErrors.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders);
            
            // Set initial single column width
            this.dataGridViewOccurredErrors.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        /// <summary>
        /// Handles the ColumnWidthChanged event of the dataGridViewOccurredErrors control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewColumnEventArgs"/> instance containing the event data.</param>
        private void dataGridViewOccurredErrors_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // Automatically resize the visible rows.
            this.dataGridViewOccurredErrors.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders);
        }

        /// <summary>
        /// Handles the FormClosed event of the ErrorStateDialog control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosedEventArgs"/> instance containing the event data.</param>
        private void ErrorStateDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Disconnects when the dialog closes; a MemberAccessException is swallowed so that
            // closing still completes.
            if (this.psrFlashAccess.IsConnected)
            {
                try
                {
                    this.psrFlashAccess.DisconnectFromPsr();
                }
                catch (MemberAccessException)
                {
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the buttonCopyInformation control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonCopyInformation_Click(object sender, EventArgs e)
        {
            // Builds tab-separated text: a header line in which each header is followed by a tab,
            // then one line per grid row with tabs between cells and a newline after the last
            // cell.
            try
            {
                var lineFeed = Environment.NewLine;
                var tabulator = "\t";
                var store = new StringBuilder();

                // get header of list and store in 'Clipboard' after each header seperated with tab
                foreach (DataGridViewColumn column in this.dataGridViewOccurredErrors.Columns)
                {
                    store.Append(column.HeaderText + tabulator);
                }

                store.Append(lineFeed);

                // get data row by row
                foreach (DataGridViewRow row in this.dataGridViewOccurredErrors.Rows)
                {
                    for (int i = 0; i < row.Cells.Count; i++)
                    {
                        if (i != row.Cells.Count - 1)
                        {
                            store.Append(row.Cells[i].Value + tabulator);
                        }
                        else
                        {
                            store.Append(row.Cells[i].Value + lineFeed);
                        }
                    }
                }

                // Clipboard.SetText throws ExternalException when the clipboard cannot be opened;
                // that is caught below, and then nothing is copied.
                Clipboard.SetText(store.ToString());
            }
            catch (ExternalException)
            {
            }
        }
        
        /// <summary>
        /// Handles the <see cref="Form.HelpRequested" /> event by opening the help document of PSR workbench.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="hlpevent">The <see cref="System.Windows.Forms.HelpEventArgs"/> instance containing the event data.</param>
        private void ErrorStateDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // The form's window handle and a fixed topic id are passed to the native help call.
            var hlp = this.Handle;
            NativeMethods.ShowHelp(hlp, 19540u);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit dispose, then lets the form
            // release its own resources.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ErrorStateDialog));
            this.panelButtons = new Panel();
            this.buttonCopyInformation = new Button();
            this.buttonClose = new Button();
            this.buttonReadStates = new Button();
            this.dataGridViewOccurredErrors = new DataGridView();
            this.ModuleName = new DataGridViewTextBoxColumn();
            this.ModuleNumber = new DataGridViewTextBoxColumn();
            this.ErrorCodeChannel = new DataGridViewTextBoxColumn();
            this.ErrorMessage = new DataGridViewTextBoxColumn();
            this.panelHeader = new Panel();
            this.labelHeadline = new Label();
            this.panelDisclaimer = new Panel();
            this.labelDisclaimer = new Label();
            this.panelContent = new Panel();
            this.panelError = new Panel();
            this.labelErrorMessage = new Label();
            this.pictureBoxError = new PictureBox();
            this.panelProgress = new Panel();
            this.progressBarConnectionStep = new ProgressBar();
            this.labelProgressStep = new Label();
            this.pictureBoxPsrTriSafe = new PictureBox();
            this.panelConfirm = new Panel();
            this.checkBoxConfirm = new CheckBox();
            this.labelConfirm = new Label();
            this.panelButtons.SuspendLayout();
            ((ISupportInitialize)this.dataGridViewOccurredErrors).BeginInit();
            this.panelHeader.SuspendLayout();
            this.panelDisclaimer.SuspendLayout();
            this.panelContent.SuspendLayout();
            this.panelError.SuspendLayout();
            ((ISupportInitialize)this.pictureBoxError).BeginInit();
            this.panelProgress.SuspendLayout();
            ((ISupportInitialize)this.pictureBoxPsrTriSafe).BeginInit();
            this.panelConfirm.SuspendLayout();
            this.SuspendLayout();

            // panelButtons
            this.panelButtons.BackColor = SystemColors.Control;
            this.panelButtons.Controls.Add(this.buttonCopyInformation);
            this.panelButtons.Controls.Add(this.buttonClose);
            this.panelButtons.Controls.Add(this.buttonReadStates);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";

            // buttonCopyInformation
            resources.ApplyResources(this.buttonCopyInformation, "buttonCopyInformation");
            this.buttonCopyInformation.Name = "buttonCopyInformation";
            this.buttonCopyInformation.UseVisualStyleBackColor = true;
            this.buttonCopyInformation.Click += new EventHandler(this.buttonCopyInformation_Click);

            // buttonClose
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);

            // buttonReadStates
            resources.ApplyResources(this.buttonReadStates, "buttonReadStates");
            this.buttonReadStates.Name = "buttonReadStates";
            this.buttonReadStates.UseVisualStyleBackColor = true;
            this.buttonReadStates.Click += new EventHandler(this.OKButton_Click);

            // dataGridViewOccurredErrors
            this.dataGridViewOccurredErrors.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewOccurredErrors.BackgroundColor = SystemColors.Window;
            this.dataGridViewOccurredErrors.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewOccurredErrors.Columns.AddRange(new DataGridViewColumn[]
                                                                 {
                                                                     this.ModuleName,
                                                                     this.ModuleNumber,
                                                                     this.ErrorCodeChannel,
                                                                     this.ErrorMessage
                                                                 });
            resources.ApplyResources(this.dataGridViewOccurredErrors, "dataGridViewOccurredErrors");
            this.dataGridViewOccurredErrors.Name = "dataGridViewOccurredErrors";
            this.dataGridViewOccurredErrors.ReadOnly = true;
            this.dataGridViewOccurredErrors.RowHeadersVisible = false;
            this.dataGridViewOccurredErrors.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewOccurredErrors.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.dataGridViewOccurredErrors_DataBindingComplete);
            this.dataGridViewOccurredErrors.ColumnWidthChanged += new DataGridViewColumnEventHandler(this.dataGridViewOccurredErrors_ColumnWidthChanged);

            // ModuleName
            this.ModuleName.DataPropertyName = "ModuleName";
            this.ModuleName.FillWeight = 20F;
            resources.ApplyResources(this.ModuleName, "ModuleName");
            this.ModuleName.Name = "ModuleName";
            this.ModuleName.ReadOnly = true;

            // ModuleNumber
            this.ModuleNumber.DataPropertyName = "ModuleNumber";
            this.ModuleNumber.FillWeight = 10F;
            resources.ApplyResources(this.ModuleNumber, "ModuleNumber");
            this.ModuleNumber.Name = "ModuleNumber";
            this.ModuleNumber.ReadOnly = true;

            // ErrorCodeChannel
            this.ErrorCodeChannel.DataPropertyName = "ErrorCodeChannel";
            this.ErrorCodeChannel.FillWeight = 30F;
            resources.ApplyResources(this.ErrorCodeChannel, "ErrorCodeChannel");
            this.ErrorCodeChannel.Name = "ErrorCodeChannel";
            this.ErrorCodeChannel.ReadOnly = true;

            // ErrorMessage
            this.ErrorMessage.DataPropertyName = "ErrorMessage";
            this.ErrorMessage.FillWeight = 40F;
            resources.ApplyResources(this.ErrorMessage, "ErrorMessage");
            this.ErrorMessage.Name = "ErrorMessage";
            this.ErrorMessage.ReadOnly = true;

            // panelHeader
            this.panelHeader.BackColor = SystemColors.ActiveCaption;
            this.panelHeader.Controls.Add(this.labelHeadline);
            resources.ApplyResources(this.panelHeader, "panelHeader");
            this.panelHeader.Name = "panelHeader";

            // labelHeadline
            resources.ApplyResources(this.labelHeadline, "labelHeadline");
            this.labelHeadline.ForeColor = SystemColors.ControlLightLight;
            this.labelHeadline.Name = "labelHeadline";

            // panelDisclaimer
            this.panelDisclaimer.BackColor = SystemColors.Window;
            this.panelDisclaimer.Controls.Add(this.labelDisclaimer);
            resources.ApplyResources(this.panelDisclaimer, "panelDisclaimer");
            this.panelDisclaimer.Name = "panelDisclaimer";

            // labelDisclaimer
            resources.ApplyResources(this.labelDisclaimer, "labelDisclaimer");
            this.labelDisclaimer.Name = "labelDisclaimer";

            // panelContent
            this.panelContent.BackColor = SystemColors.Window;
            this.panelContent.Controls.Add(this.panelError);
            this.panelContent.Controls.Add(this.panelProgress);
            this.panelContent.Controls.Add(this.pictureBoxPsrTriSafe);
            this.panelContent.Controls.Add(this.panelDisclaimer);
            this.panelContent.Controls.Add(this.panelConfirm);
            this.panelContent.Controls.Add(this.panelHeader);
            this.panelContent.Controls.Add(this.dataGridViewOccurredErrors);
            resources.ApplyResources(this.panelContent, "panelContent");
            this.panelContent.Name = "panelContent";

            // panelError
            this.panelError.BackColor = SystemColors.Window;
            this.panelError.Controls.Add(this.labelErrorMessage);
            this.panelError.Controls.Add(this.pictureBoxError);
            resources.ApplyResources(this.panelError, "panelError");
            this.panelError.Name = "panelError";

            // labelErrorMessage
            resources.ApplyResources(this.labelErrorMessage, "labelErrorMessage");
            this.labelErrorMessage.Name = "labelErrorMessage";

            // pictureBoxError
            this.pictureBoxError.ErrorImage = null;
            resources.ApplyResources(this.pictureBoxError, "pictureBoxError");
            this.pictureBoxError.Name = "pictureBoxError";
            this.pictureBoxError.TabStop = false;

            // panelProgress
            this.panelProgress.BackColor = SystemColors.Window;
            this.panelProgress.Controls.Add(this.progressBarConnectionStep);
            this.panelProgress.Controls.Add(this.labelProgressStep);
            resources.ApplyResources(this.panelProgress, "panelProgress");
            this.panelProgress.Name = "panelProgress";

            // progressBarConnectionStep
            resources.ApplyResources(this.progressBarConnectionStep, "progressBarConnectionStep");
            this.progressBarConnectionStep.Name = "progressBarConnectionStep";

            // labelProgressStep
            resources.ApplyResources(this.labelProgressStep, "labelProgressStep");
            this.labelProgressStep.Name = "labelProgressStep";

            // pictureBoxPsrTriSafe
            resources.ApplyResources(this.pictureBoxPsrTriSafe, "pictureBoxPsrTriSafe");
            this.pictureBoxPsrTriSafe.Name = "pictureBoxPsrTriSafe";
            this.pictureBoxPsrTriSafe.TabStop = false;

            // panelConfirm
            this.panelConfirm.BackColor = SystemColors.Window;
            this.panelConfirm.Controls.Add(this.checkBoxConfirm);
            this.panelConfirm.Controls.Add(this.labelConfirm);
            resources.ApplyResources(this.panelConfirm, "panelConfirm");
            this.panelConfirm.Name = "panelConfirm";

            // checkBoxConfirm
            resources.ApplyResources(this.checkBoxConfirm, "checkBoxConfirm");
            this.checkBoxConfirm.Name = "checkBoxConfirm";
            this.checkBoxConfirm.UseVisualStyleBackColor = true;
            this.checkBoxConfirm.CheckedChanged += new EventHandler(this.checkBoxConfirm_CheckedChanged);

            // labelConfirm
            resources.ApplyResources(this.labelConfirm, "labelConfirm");
            this.labelConfirm.Name = "labelConfirm";

            // ErrorStateDialog
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelContent);
            this.Controls.Add(this.panelButtons);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "ErrorStateDialog";
            this.FormClosed += new FormClosedEventHandler(this.ErrorStateDialog_FormClosed);
            this.FormClosing += new FormClosingEventHandler(this.ErrorStateDialog_FormClosing);
            this.HelpRequested += new HelpEventHandler(this.ErrorStateDialog_HelpRequested);
            this.panelButtons.ResumeLayout(false);
            ((ISupportInitialize)this.dataGridViewOccurredErrors).EndInit();
            this.panelHeader.ResumeLayout(false);
            this.panelDisclaimer.ResumeLayout(false);
            this.panelContent.ResumeLayout(false);
            this.panelError.ResumeLayout(false);
            ((ISupportInitialize)this.pictureBoxError).EndInit();
            this.panelProgress.ResumeLayout(false);
            ((ISupportInitialize)this.pictureBoxPsrTriSafe).EndInit();
            this.panelConfirm.ResumeLayout(false);
            this.panelConfirm.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
