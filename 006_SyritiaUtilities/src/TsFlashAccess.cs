using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Syritia.Utilities.Properties;

namespace Syritia.Utilities
{
    /// <summary>
    /// Provide access to the the ts-flash application
    /// </summary>
    internal class TsFlashAccess
    {
        //To prevent the creatation of an empty TsFlashAccess object
        // that cannot be used
        private TsFlashAccess()
        {
        }
        /// <summary>
        /// Initializes a new instance of the TsFlashAccess class
        /// </summary>
        public TsFlashAccess(uint currentDeviceId, EventHandler<TsFlashEventArgs> eventHandler)
        {
            // Every parsed field starts as the not-available text, so the getters never return
            // null before the first parse. comPort stays -1 until a Connect method parses a port.
            tsFlashEventHandler = eventHandler;
            string notAvailable = Syritia.Utilities.Properties.Resources.ID_STR_NOT_AVAILABLE;
            this.vendorID = notAvailable;
            this.groupID = notAvailable;
            this.familyID = notAvailable;
            this.deviceID = notAvailable;
            this.fwVersion1 = notAvailable;
            this.fwVersion2 = notAvailable;
            this.errorCodeChannel1 = notAvailable;
            this.errorCodeChannel2 = notAvailable;
            slavesAddressList       = new List<string>();
            this.currentDeviceId = currentDeviceId;
        }

        /// <summary>
        /// Additional constants to the TSFlash  commands (for the firmware update)
        /// </summary>
        private const string PORT = "-p ";

        private const string INFO = " -i";

        private const string UPDATE = " -f ";

        private const string DELETE = " -r ";

        private const string CONFSTICK = " CONFSTICK ";

        private const string APPO = "\"";

        private const string RESTART_MASTER_DEVICE = " -gaddr 0x2000 0x102000";

        private const string RESTART_SLAVE_DEVICE = " -res";

        private const string SELECT_BOOTLOADER_MASTER = " -mbl";

        private const string SELECT_BOOTLOADER_SLAVE = " -csl";

        private const string SLAVE = " -sl ";

        private const int RESTART_DEVICE_WAIT_TIME = 5000;

        /// <summary>
        /// Define some constant parameter components
        /// </summary>
        private const string VENDOR_ID = "Vendor-ID:";

        private const string GROUP_ID = "Group-ID:";

        private const string FAMILY_ID = "Family-ID:";

        private const string DEVICE_ID = "Device-ID:";

        private const string FW_VERSION_1 = "FW-Version uC1:";

        private const string FW_VERSION_2 = "FW-Version uC2:";

        private const string HW_VERSION = "HW-Version:";

        private const string ERROR_CODE_CHN1 = "Last Error uC1:";

        private const string ERROR_CODE_CHN2 = "Last Error uC2:";

        private const string CRC_VALUE_CHN1 = "CRC-Value uC1:";

        private const string SLAVE_ADDRESS = "Slaveadr:";

        //this delegate is used to start the logic in a separate thread
        private TSFlashDelegate deleg;

        //This members are used to store the parsed values of the device info query
        private string vendorID;

        private string groupID;

        private string familyID;

        private string deviceID;

        private string fwVersion1;

        private string fwVersion2;

        private string errorCodeChannel1;

        private string errorCodeChannel2;

        private uint currentDeviceId;

        private List<string> slavesAddressList;

        /// <summary>
        /// Gets the current device identifier.
        /// </summary>
        /// <value>The current device identifier.</value>
        public uint CurrentDeviceId
        {
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Property is used outside of the current assembly.")]
            get { return currentDeviceId; }
        }

        /// <summary>
        /// The event that is raised when a ts-flash commandline process is finished
        /// </summary>
        private event EventHandler<TsFlashEventArgs> tsFlashEventHandler;

        /// <summary>
        /// Used to store the port number that is used for the bootloader connection
        /// </summary>
        private int comPort = -1;

        /// <summary>
        /// Members to store the output of the last ts-flash run
        /// </summary>
        private string TSFlashLog = "";

        /// <summary>
        /// Get the vendor id of the device that is currently attached to the bootloader port
        /// </summary>
        public string VendorID
        {
            get { return vendorID; }
        }

        /// <summary>
        /// Get the group id of the device that is currently attached to the bootloader port
        /// </summary>
        public string GroupID
        {
            get { return groupID; }
        }

        /// <summary>
        /// Get the family id of the device that is currently attached to the bootloader port
        /// </summary>
        public string FamilyID
        {
            get { return familyID; }
        }

        /// <summary>
        /// Get the device id of the device that is currently attached to the bootloader port
        /// </summary>
        public string DeviceID
        {
            get { return deviceID; }
        }

        /// <summary>
        /// Get the firmware version of the first microcontroller of the device that is currently
        /// attached to the bootloader port
        /// </summary>
        public string FWVersion1
        {
            get { return fwVersion1; }
        }

        /// <summary>
        /// Get the firmware version of the second microcontroller of the device that is currently
        /// attached to the bootloader port
        /// </summary>
        public string FWVersion2
        {
            get { return fwVersion2; }
        }

        /// <summary>
        /// Get the error code of the channel 1 device(master/slave) 
        /// </summary>
        public string ErrorCodeChannel1
        {
            get { return errorCodeChannel1; }
        }

        /// <summary>
        /// Get the error code of the channel 2 device(master/slave)
        /// </summary>
        public string ErrorCodeChannel2
        {
            get { return errorCodeChannel2; }
        }

        public IEnumerable<string> SlavesAddressList
        {
            get { return slavesAddressList; }
        }

        /// <summary>
        /// Cleanup delegate for the continous cmd logic
        /// </summary>
        private delegate string TSFlashDelegate(string opCode, out int exitCode, TsFlashLogType parseLogType);

        /// <summary>
        /// Helper function that executes a ts-flash commandline operation
        /// </summary>
        /// <param name="cmd">The commandline that represenst the operation to execute</param>
        private void ProcessTSFlashCmd(string cmd, TsFlashLogType parseLogType)
        {
	    	//Create the threaded delegate
            deleg = new TSFlashDelegate(TSFlashThreadFunc);

            //Create the cleanup callback
            AsyncCallback cb = new AsyncCallback(TSFlashCallback);

            //Placeholder for the exit code of the command
	    	int exitCode = -1;

            // the delegate travels with the call, so its own EndInvoke ends it even when commands overlap
            deleg.BeginInvoke(cmd, out exitCode, parseLogType, cb, deleg);
         }


        /// <summary>
        /// Start the bootloader connection
        /// </summary>
        /// <param name="comString">A string that represents the port to use for the bootloader connection</param>
        public void ConnectToBootloader(string comString)
        {
            //Filter the number of the COM port from the string
            string[] comDetails = comString.Split(' ');
            // The first space-separated token must be a decimal number: "3 (COM3)" gives 3.
            // Anything else makes Convert throw before any command starts.
            comPort         = Convert.ToInt32(comDetails[0], 10);

            //Create the operation string
            string opString = SELECT_BOOTLOADER_MASTER;
            // A device id of 0 selects the master. Any larger id selects the slave bootloader.
            if (currentDeviceId > 0)
            {
                opString    = SELECT_BOOTLOADER_SLAVE;
            }

            // Port 3 for the master gives "-p 3 -mbl".
            string cmd = PORT + comPort + opString;

            //Call the ts-flash command to connect to bootloader
            ProcessTSFlashCmd(cmd, TsFlashLogType.StandardOperation);

        }

        /// <summary>
        /// Get the hardware information of the device that is currently attached to the bootloader port
        /// </summary>
        public void ReadHardwareInfo()
        {
            string slaveDevice = string.Empty;
            if (currentDeviceId > 0)
            {
                // Port 3 and device 5 give "-p 3 -sl 5 -i"; for the master the slave part is left
                // out. The port comes from the last Connect call, so calling this before
                // connecting sends "-p -1".
                slaveDevice = SLAVE + currentDeviceId.ToString("D", System.Globalization.CultureInfo.InvariantCulture);
            }
            //Create the operation string
            string cmd = PORT + comPort + slaveDevice + INFO;

            //Call the ts-flash command to get the hardware info
            ProcessTSFlashCmd(cmd, TsFlashLogType.StandardOperation);

        }

        /// <summary>
        /// Update the firmware of the device that is currently attached to the bootloader port
        /// </summary>
        /// <param name="pudPath">The path to the .pud file containing the firmware image</param>
        public void UpdateFirmware(string pudPath)
        {
            string slaveDevice = string.Empty;
            if (currentDeviceId > 0)
            {
                // Quoting the path keeps any spaces in it as part of one argument. Port 3 and
                // device 5 give -p 3 -sl 5 -f "path".
                slaveDevice = SLAVE + currentDeviceId.ToString("D", System.Globalization.CultureInfo.InvariantCulture);
                //Create the operation string
                string cmd = PORT + comPort + slaveDevice + " -f \"" + pudPath + "\"";

                //Call the ts-flash command to update the firmware
                ProcessTSFlashCmd(cmd, TsFlashLogType.StandardOperation);
            }
            else
            {
                //Create the operation string
                string cmd = PORT + comPort + slaveDevice + " -f \"" + pudPath + "\"";

                //Call the ts-flash command to update the firmware
                ProcessTSFlashCmd(cmd, TsFlashLogType.StandardOperation);
            }
        }

        /// <summary>
        /// Format the confstick that is currently attached to the bootloader port
        /// </summary>
        public void FormatConfstick()
        {
            //Create the operation string
            string cmd = PORT + comPort + DELETE + CONFSTICK;

            //Call the ts-flash command to format the confstick
            ProcessTSFlashCmd(cmd, TsFlashLogType.StandardOperation);

        }

        /// <summary>
        /// Create a system reset of the device that is currently attached to the bootloader port
        /// </summary>
        public void ResetPsr()
        {
            // TSFlashThreadFunc matches these restart switches in the command to add its five
            // second wait.
            string opString = RESTART_MASTER_DEVICE;
            if(currentDeviceId > 0)
            {
                opString = RESTART_SLAVE_DEVICE;
            }
            string cmd = PORT + comPort + opString;
            ProcessTSFlashCmd(cmd, TsFlashLogType.StandardOperation); 
        }

        /// <summary>
        /// Start the bootloader connection
        /// </summary>
        /// <param name="comString">A string that represents the port to use for the bootloader connection</param>
        public void ConnectToSlaveBootloader(string comString)
        {
            //Filter the number of the COM port from the string
            string[] comDetails = comString.Split(' ');
            // Port parsing is the same as in ConnectToBootloader. This method always uses the
            // slave bootloader switch and parses the output as a slave list, not as device info.
            comPort = Convert.ToInt32(comDetails[0], 10);

            //Create the operation string
            string opString = SELECT_BOOTLOADER_SLAVE;

            string cmd = PORT + comPort + opString;

            //Call the ts-flash command to connect to bootloader
            ProcessTSFlashCmd(cmd, TsFlashLogType.SlaveOperation);
        }

        /// <summary>
        /// Calls the ts-flash command for the defined operation in the threaded context
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private string TSFlashThreadFunc(string opCode, out int exitCode, TsFlashLogType parseLogType)
        {
            // Synchronized locks on this instance, so commands started close together run one
            // after another, each including any restart wait.
            string output = "";
            exitCode = -1;

            // Any exception, including one from parsing, leaves exitCode at -1, which the callback
            // reports as a failure.
            try
            {
                //Create a process for the ts-flash commandline tool
                ProcessStartInfo HelpStartInfo = new ProcessStartInfo("ts-flash.exe");

                HelpStartInfo.Arguments = opCode;
                HelpStartInfo.RedirectStandardOutput = true;
                HelpStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                // Redirecting standard output requires UseShellExecute to be false.
                HelpStartInfo.UseShellExecute = false;
                HelpStartInfo.CreateNoWindow = true;

                //Execute the commandline tool
                System.Diagnostics.Process procHelp = System.Diagnostics.Process.Start(HelpStartInfo);

                //Redirect the output of the commandline call to the stream reader for easy parsing
                StreamReader ticketReader = procHelp.StandardOutput;

                // read before waiting: a tool blocked on a full pipe would never exit
                output = ticketReader.ReadToEnd();
                procHelp.WaitForExit();

                // handle the exit code from the process
                if(procHelp.HasExited)
                {
                    // The log accumulates the output of every run for the lifetime of this
                    // instance.
                    TSFlashLog += output;
                    // Parsing runs before ExitCode is read, so a parse exception turns a zero exit
                    // code into a reported failure.
                    ParseTSFlashLog(parseLogType, output);
                    exitCode = procHelp.ExitCode;
                }
            }
            catch (Exception)
            {
                //Contineous cmd has no own way to process exceptions
            }
            // Waits five seconds after a restart command, even if the run failed, so the finished
            // event fires only after the device has had time to restart.
            if (opCode.Contains(RESTART_MASTER_DEVICE) || opCode.Contains(RESTART_SLAVE_DEVICE))
            {
                System.Threading.Thread.Sleep(RESTART_DEVICE_WAIT_TIME);
            }
            //Return the output of the command to the caller
            return output;
        }

        /// <summary>
        /// Cleanup the continous cmd call
        /// </summary>
        private void TSFlashCallback(IAsyncResult ar)
        {
            // EndInvoke returns the out value set by TSFlashThreadFunc. This runs on a thread-pool
            // thread, so event handlers must marshal to the UI thread themselves.
            int exitCode = -1;
            ((TSFlashDelegate)ar.AsyncState).EndInvoke(out exitCode, ar);

            // raise event
            if (tsFlashEventHandler != null)
            {
                bool processSucceeded = false;
                // Only exit code 0 counts as success. The -1 left by an exception or a failed
                // start is reported as a failure.
                switch(exitCode)
                {
                    // 0: ts_flash was executed successfully
                    case 0:
                        processSucceeded = true;
                        break;
                    default:
                        processSucceeded = false;
                        break;
                }

                // raise event
                this.tsFlashEventHandler(this, new TsFlashEventArgs(processSucceeded));
            }
        }

        private void ParseTSFlashLog(TsFlashLogType currentLogType, string outputToBeParsed)
        {
            // Hex operations are parsed the same way as standard ones. Any other log type leaves
            // all fields unchanged.
            switch(currentLogType)
            {
                case TsFlashLogType.StandardOperation:
                    ParseDeviceInfo(outputToBeParsed);
                    break;
                case TsFlashLogType.HexOperation:
                    ParseDeviceInfo(outputToBeParsed);
                    break;
                case TsFlashLogType.SlaveOperation:
                    ParseSlaveInfoList(outputToBeParsed);
                    break;
            }
        }

        private void ParseDeviceInfo(string outputToBeParsed)
        {
            int contentBegin = 0;
            int contentEnd = 0;

            // Empty output leaves the previously parsed values in place.
            if(!String.IsNullOrEmpty(outputToBeParsed))
            {
                // Each value is the text between its label and the next label. The last occurrence
                // is used, so a repeated block yields its final values.
                contentBegin = outputToBeParsed.LastIndexOf(VENDOR_ID, StringComparison.Ordinal);
                contentEnd = outputToBeParsed.LastIndexOf(GROUP_ID, StringComparison.Ordinal);
                // A label that is missing or sits at index 0 resets the field to not-available. If
                // the next label comes before this one, Substring gets a negative length and
                // throws, which ends the parse early.
                if (contentBegin > 0 && contentEnd > 0)
                {
                    contentBegin = contentBegin + VENDOR_ID.Length;
                    string content = outputToBeParsed.Substring(contentBegin, contentEnd - contentBegin);
                    this.vendorID = content.Trim();
                }
                else
                {
                    this.vendorID = Syritia.Utilities.Properties.Resources.ID_STR_NOT_AVAILABLE;
                }

                contentBegin = outputToBeParsed.LastIndexOf(GROUP_ID, StringComparison.Ordinal);
                contentEnd = outputToBeParsed.LastIndexOf(FAMILY_ID, StringComparison.Ordinal);
                if (contentBegin > 0 && contentEnd > 0)
                {
                    contentBegin = contentBegin + GROUP_ID.Length;
                    string content = outputToBeParsed.Substring(contentBegin, contentEnd - contentBegin);
                    this.groupID = content.Trim();
                }
                else
                {
                    this.groupID = Syritia.Utilities.Properties.Resources.ID_STR_NOT_AVAILABLE;
                }

                contentBegin = outputToBeParsed.LastIndexOf(FAMILY_ID, StringComparison.Ordinal);
                contentEnd = outputToBeParsed.LastIndexOf(DEVICE_ID, StringComparison.Ordinal);
                if (contentBegin > 0 && contentEnd > 0)
                {
                    contentBegin = contentBegin + FAMILY_ID.Length;
                    string content = outputToBeParsed.Substring(contentBegin, contentEnd - contentBegin);
                    this.familyID = content.Trim();
                }
                else
                {
                    this.familyID = Syritia.Utilities.Properties.Resources.ID_STR_NOT_AVAILABLE;
                }

                contentBegin = outputToBeParsed.LastIndexOf(DEVICE_ID, StringComparison.Ordinal);
                contentEnd = outputToBeParsed.LastIndexOf(FW_VERSION_1, StringComparison.Ordinal);
                if (contentBegin > 0 && contentEnd > 0)
                {
                    contentBegin = contentBegin + DEVICE_ID.Length;
                    string content = outputToBeParsed.Substring(contentBegin, contentEnd - contentBegin);
                    this.deviceID = content.Trim();

                }
                else
                {
                    this.deviceID = Syritia.Utilities.Properties.Resources.ID_STR_NOT_AVAILABLE;
                }

                contentBegin = outputToBeParsed.LastIndexOf(FW_VERSION_1, StringComparison.Ordinal);
                contentEnd = outputToBeParsed.LastIndexOf(FW_VERSION_2, StringComparison.Ordinal);
                if (contentBegin > 0 && contentEnd > 0)
                {
                    contentBegin = contentBegin + FW_VERSION_1.Length;
                    string content = outputToBeParsed.Substring(contentBegin, contentEnd - contentBegin);
                    this.fwVersion1 = content.Trim();
                }
                else
                {
                    this.fwVersion1 = Syritia.Utilities.Properties.Resources.ID_STR_NOT_AVAILABLE;
                }

                contentBegin = outputToBeParsed.LastIndexOf(FW_VERSION_2, StringComparison.Ordinal);
                // The second firmware version ends at the HW-Version label; the hardware value
                // itself is not stored.
                contentEnd = outputToBeParsed.LastIndexOf(HW_VERSION, StringComparison.Ordinal);
                if (contentBegin > 0 && contentEnd > 0)
                {
                    contentBegin = contentBegin + FW_VERSION_2.Length;
                    string content = outputToBeParsed.Substring(contentBegin, contentEnd - contentBegin);
                    this.fwVersion2 = content.Trim();
                }
                else
                {
                    this.fwVersion2 = Syritia.Utilities.Properties.Resources.ID_STR_NOT_AVAILABLE;
                }

                contentBegin = outputToBeParsed.LastIndexOf(ERROR_CODE_CHN1, StringComparison.Ordinal);
                // Error uC1 runs up to the Last Error uC2 label, and error uC2 runs up to the
                // CRC-Value uC1 label.
                contentEnd = outputToBeParsed.LastIndexOf(ERROR_CODE_CHN2, StringComparison.Ordinal);
                if (contentBegin > 0 && contentEnd > 0)
                {
                    contentBegin = contentBegin + ERROR_CODE_CHN1.Length;
                    string content = outputToBeParsed.Substring(contentBegin, contentEnd - contentBegin);
                    this.errorCodeChannel1 = content.Trim();
                }
                else
                {
                    this.errorCodeChannel1 = Syritia.Utilities.Properties.Resources.ID_STR_NOT_AVAILABLE;
                }

                contentBegin = outputToBeParsed.LastIndexOf(ERROR_CODE_CHN2, StringComparison.Ordinal);
                contentEnd = outputToBeParsed.LastIndexOf(CRC_VALUE_CHN1, StringComparison.Ordinal);
                if (contentBegin > 0 && contentEnd > 0)
                {
                    contentBegin = contentBegin + ERROR_CODE_CHN2.Length;
                    string content = outputToBeParsed.Substring(contentBegin, contentEnd - contentBegin);
                    this.errorCodeChannel2 = content.Trim();
                }
                else
                {
                    this.errorCodeChannel2 = Syritia.Utilities.Properties.Resources.ID_STR_NOT_AVAILABLE;
                }
            }
        }

        private void ParseSlaveInfoList(string outputToBeParsed)
        {
            if(!string.IsNullOrEmpty(outputToBeParsed))
            {
                // The list is cleared only for non-empty output, so an empty run keeps the old
                // list.
                this.slavesAddressList.Clear();
                // Splitting on '\n' leaves any trailing '\r' on each line; Trim removes it below.
                string[] outputByLine = outputToBeParsed.Split('\n');
                foreach (var item in outputByLine)
                {
                    if(!string.IsNullOrEmpty(item))
                    {
                        int contentBegine = item.LastIndexOf(SLAVE_ADDRESS, StringComparison.OrdinalIgnoreCase);
                        if (contentBegine > -1)
                        {
                            string newItem = item.Replace(SLAVE_ADDRESS,"");
                            if(!string.IsNullOrEmpty(newItem))
                            {
                                // "Slaveadr: 0x1A\r" becomes "1A". An address already in the list
                                // is not added again, so first-seen order is kept.
                                string content = newItem.Replace("0x","").Trim();
                                if (!string.IsNullOrEmpty(content) && !this.slavesAddressList.Contains(content))
                                {
                                    this.slavesAddressList.Add(content);
                                }
                                
                            }
                        }
                    }
                }
            }
        }
    }
}
