using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using Syritia.PlcOnlineDriver;
using Syritia.UtlCLibServiceProvider;
using Syritia.VirtSafeOSManager;

namespace Syritia.VirtSafeOSManagerImpl
{
    /// <summary>
    /// This class is responsible for
    /// - mapping the given online variables to the corresponding controlledcodes
    ///   and further to the on--line driver variables
    /// - updating the online variable values with response from projected code-online server
    /// </summary>
    class SafetyBridgeVariableMapper
    {
        #region Attributes
        public const int ControlCodeIslandNumberIndex = 0;          // Island Number
        public const int ControlCodeAmountIndex = 1;                // amount of online values
        private const int ControlCodeProjectHeaderStartIndex = 2;   // Start Index of Project Header
        private const int ControlCodeProjectNameIndex = 4;          // Start index of project-name (6 Bytes long) for full project name mapping
        private const int ControlCodeProjectNameLengthInWords = 6;  // length of project-name in WORD (16-bit) length
        private const int ControlCodeProjectHeaderEndIndex = 21;    // End index of Project Header
        private const int ControlCodeLogicBlockCrcIndex = 16;       // Index of Logic Block CRC32 (2 WORDs long)
        private const int ControlCodeLogicBlockCrcLengthInWords = 2;    // length of CRC32 in WORD (16-bit) length (2)
        private const int ControlCodeAddressBlockCrcIndex = 18;     // Index of Address Block CRC32 (2 WORDs long)
        private const int ControlCodeAddressBlockCrcLengthInWords = 2;  // length of CRC32 in WORD (16-bit) length (2)
        private const int ControlCodeCodeSizeIndex = 22;            // Index of Code Size
        internal const int ControlCodeFirmwareVersionIndex = 23;    // Index of Firmware version number + compatibility ID
        private const int ControlCodeMaximumCyleTimeIndex = 24;     // Index of Maximum Cycle Time
        internal const int ControlCodeCurrentCyleTimeIndex = 25;    // Index of Current Cycle Time
        private const int ControlCodeDeviceDiagCodeStartIndex = 26; // Index of Device Diagnostic code - for any type of device diag codes
        private const int ControlCodeDeviceDiagCodeEndIndex = 42;   // Index of Device Diagnostic code - for any type of device diag codes
        private const int ControlCodePlcStateIndex = 43;            // PLC-state is included in device diag code - this led indexing is set properly

        private const int ControlCodeOnlineValueStartIndex = 48;    // start of online value index - MUST be greater than ControlCodePlcStateIndex

        private const int DiagInputControlCodeId = 35;
        private const int DiagOutputControlCodeId = 36;
        private const int SafeInputControlCodeId = 37;
        private const int SafeOutputControlCodeId = 38;
        private const int NonSafeInputControlCodeId = 39;
        private const int NonSafeOutputControlCodeId = 40;

        private const int MarkerControlCodeId = 43;

        private const byte PlcStateTimeout = 0x00;
        private const byte PlcStateSafeRun = 0x66;

        private IPlcOnlineDriver plcOnlineDriver;
        private IPlcVariableInfo plcSpecificVariableMapper;
        private List<string> controlCodes;
        private Dictionary<string, string> mappedVariablesDictionary;
        
        // fot Projectname and CRC mapping to PLC Variables
        private int lastAddressBlockCrcOfProject = 0;
        private int lastLogicBlockCrcOfProject = 0;
        private int lastProjectCrcOfProject = 0;
        private string lastProjectName = null;
        private string addressBlockCrcOfPlc = null;
        private string logicBlockCrcOfPlc = null;
        private string projectNameOfPlc = string.Empty;

        // for system variables also set mapping using OnlineValueKeys
        string plcStateIdOfPlc = null;
        string projectTimestampOfPlc = null;
        string cycleTimeOfPlc = null;

        #endregion
        #region Properties

        /// <summary>
        /// Gets the Island Number
        /// </summary>
        public int IslandNumber { get; set; }
        
        #endregion
        #region Constructor

        /// <summary>
        /// Private Constructor - no other way to instantiate this object
        /// </summary>
        private SafetyBridgeVariableMapper()
        {
        }

        /// <summary>
        /// Constructor - only way to instantiate this object
        /// </summary>
        /// <param name="plcOnlineDriver">the plc online driver to be used for online connections</param>
        /// <param name="islandNumber">the island number to be communicated</param>
        public SafetyBridgeVariableMapper(IPlcOnlineDriver plcOnlineDriver, int islandNumber)
        {
            // initialize connection related objects with plcOnlineDriver
            if (plcOnlineDriver != null)
            {
                this.plcOnlineDriver = plcOnlineDriver;

                plcSpecificVariableMapper = this.plcOnlineDriver.PlcVariableInfo;
            }
            else
            {
                this.plcOnlineDriver = null;
            }

            // set island number, as this is used for control-codes communication
            this.IslandNumber = islandNumber;

            // initialize the mapped online variables dictionary with empty list
            CreateMappedVariablesList(null);
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// This method generates the list of mapped variables including both the Online Values (plcOnlineVariableList) and
        /// the System Variables (systemVariablesList). This generated list is kept internally
        /// </summary>
        /// <param name="onlineVariablesList">the list of online variables for which mapped variables to be created</param>
        public void CreateMappedVariablesList(IList<IPlcOnlineVariable> onlineVariablesList)
        {
            // The dictionary is rebuilt on every call, so keys from an earlier variable list never
            // survive into the next request.
            mappedVariablesDictionary = new Dictionary<string, string>();

            // Must run before the loop below, because the loop looks up each control code's
            // position in the freshly sorted controlCodes list.
            CreateControlCodeList(onlineVariablesList);

            int index = 0;      // for fetching online keyname for an online variable from the plcSpecificVariableMapper

            if (onlineVariablesList != null)
            {
                string controlCode = null;
                foreach (IPlcOnlineVariable onlineVariable in onlineVariablesList)
                {
                    // find corresponding control code
                    controlCode = GetControlCode(onlineVariable);

                    if (!string.IsNullOrEmpty(controlCode))
                    {
                        if (controlCodes.Contains(controlCode))
                        {
                            // control code was mapped, so find the mapped Online Value for this control code
                            index = controlCodes.IndexOf(controlCode);

                            // +48 is due to the Online Values starting from index 48
                            if ((index >= 0) && (index < controlCodes.Count))
                            {
                                // find the online key for the mapped online value
                                // NOTE that currently this variable mapping is made only for online values
                                // currently this mapping is NOT made for system variables

                                if (plcSpecificVariableMapper != null)
                                {
                                    // The position in the sorted control code list plus 48 selects
                                    // the online value key, so the Nth distinct control code is
                                    // read back from online value 48 + N. Example: the third code
                                    // in sort order (index 2) maps to online value 50.
                                    onlineVariable.PlcVariableName = plcSpecificVariableMapper.GetOnlineValueKeyName(
                                            (uint)(index + SafetyBridgeVariableMapper.ControlCodeOnlineValueStartIndex));

                                    // Several variables can share one control code (for example,
                                    // bits of the same word), so they share one key, and only the
                                    // first adds it.
                                    if (!mappedVariablesDictionary.ContainsKey(onlineVariable.PlcVariableName))
                                    {
                                        mappedVariablesDictionary.Add(onlineVariable.PlcVariableName, "");
                                    }
                                }
                                else
                                {
                                    Trace.WriteLine("Invalid plc specific variable mapper");
                                }
                            }
                            else
                            {
                                // Clearing the name makes UpdateVariableValues miss the key and
                                // reset the value to 0.
                                onlineVariable.PlcVariableName = "";
                            }
                        }
                        else
                        {
                            onlineVariable.PlcVariableName = "";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method gets the list of driver-compatible key-value pair containing 
        /// online driver specific settings and values
        /// </summary>
        /// <returns>driver-compatible dictionary of online drievr specific settings and values</returns>
        public IDictionary<string, string> GetDriverOnlineValueDictionary()
        {
            return mappedVariablesDictionary;
        }

        /// <summary>
        /// This method performs use case 7.2.6.13 :  Update Online Values
        /// Set the value of corresponding online variable with the Online-values obtained
        /// from on-line driver.
        /// This method is static - no need to involve single-ton list here
        /// mappedVariablesList must be obtained outside the method
        /// </summary>
        /// <param name="mappedVariablesDictionary">Mapped variables (after receiving a response from code-online) - Virtual Safe OS Manager</param>
        /// <param name="onlineVariablesList">Online Variable List yet-to-be-updated - Virtual Safe OS Manager</param>
        public static void UpdateVariableValues(IList<IPlcOnlineVariable> onlineVariablesList, IDictionary<string, string> mappedResultValueDictionary)
        {
            if (onlineVariablesList != null)
            {
                foreach (IPlcOnlineVariable onlineVariable in onlineVariablesList)
                {
                    if (onlineVariable != null)
                    {
                        if (mappedResultValueDictionary != null)
                        {
                            // copy the plc variable value into the VS Manager online variable
                            if (mappedResultValueDictionary.ContainsKey(onlineVariable.PlcVariableName))
                            {
                                // The driver returns every value as a decimal string, and a
                                // missing or unparsable value becomes 0 below.
                                string stringValue = mappedResultValueDictionary[onlineVariable.PlcVariableName];
                                uint valueFromPlc = 0;

                                bool valueconverted = UInt32.TryParse(stringValue, out valueFromPlc);
                                if (valueconverted)
                                {
                                    // check the variable length byte-wise
                                    if (onlineVariable.VariableSize == 4)
                                    {
                                        // 4 bytes variable (complete variable)
                                        onlineVariable.VariableValue = valueFromPlc;
                                    }
                                    else if (onlineVariable.VariableSize == 2)
                                    {
                                        // 2 bytes variable (complete variable)
                                        onlineVariable.VariableValue = valueFromPlc;
                                    }
                                    else
                                    {
                                        // select the byte of the 2 byte cell depending on the physical address
                                        uint byteSelectionValue = 1u - (onlineVariable.PhysicalAddress % 2);
                                        // Each online value is a 16-bit cell holding two bytes. An
                                        // even PhysicalAddress takes the high byte (shift 8) and
                                        // an odd one takes the low byte (shift 0). Example: value
                                        // 0x1234 at address 6 gives 0x12, and at address 7 gives
                                        // 0x34.
                                        byte bytevalue = (byte)((valueFromPlc >> (byte)(byteSelectionValue * 8)) & 0xFF);

                                        // BitPosition is 1-based here; 0 means the whole byte is
                                        // used. Example: byte 0x04 with BitPosition 3 gives 1.
                                        if (onlineVariable.VariableSize == 1 && onlineVariable.BitPosition > 0)
                                        {
                                            // bit variable - extract the single bit
                                            bytevalue = (byte)((bytevalue >> (onlineVariable.BitPosition - 1)) & 0x1);
                                        }

                                        onlineVariable.VariableValue = bytevalue;
                                    }
                                }
                                else
                                {
                                    // convert error -- rare
                                    // reset the value to 0 - for all online values and system variables
                                    onlineVariable.VariableValue = 0;
                                }
                            }
                            else
                            {
                                // mapped variable does not contain the given online variable
                                // reset the value to 0 - for all online values
                                onlineVariable.VariableValue = 0;
                            }
                        }
                        else
                        {
                            // mapping variables is null  - rare
                            // reset the value to 0 - for all online values and system variables
                            onlineVariable.VariableValue = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method performs use case 7.2.6.13 :  Update Online Values
        /// Set the value of corresponding SYSTEM online variable with the Online-values obtained
        /// from on-line driver.
        /// </summary>
        /// <param name="systemVariablesDictionary">System variables yet-to-be-updated - Virtual Safe OS Manager</param>
        /// <param name="mappedSystemVariablesDictionary">Mapped system variables (after receiving a response from code-online)</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void UpdateSystemVariableValues(IDictionary<string, string> systemVariablesDictionary, IDictionary<string, string> mappedSystemVariablesDictionary)
       {
            if (systemVariablesDictionary != null)
            {
                if (mappedSystemVariablesDictionary != null)
                {
                    ushort plcState = 0;

                    if (plcSpecificVariableMapper != null)
                    {
                        // The PLC state is read from online value 43, which lies inside the device
                        // diagnostic range 26..42+1 and below the first user online value at 48.
                        string plcStateKeyName = plcSpecificVariableMapper.GetOnlineValueKeyName(ControlCodePlcStateIndex);
                        if (mappedSystemVariablesDictionary.Keys.Contains(plcStateKeyName))
                        {
                            bool plcStateConverted = ushort.TryParse(mappedSystemVariablesDictionary[plcStateKeyName],
                                    NumberStyles.Integer, CultureInfo.InvariantCulture, out plcState);

                            if (!plcStateConverted)
                            {
                                plcState = 0;
                            }
                        }
                        else
                        {
                            plcState = 0;
                        }
                    }
                    else
                    {
                        Trace.WriteLine("Invalid plc specific variable mapper");
                    }

                    // The state is kept as uppercase hex without padding, so 0x66 becomes "66" and
                    // a missing or unparsable state becomes "0".
                    plcStateIdOfPlc = string.Format(CultureInfo.InvariantCulture, "{0:X}", plcState);

                    // get project name only the first time
                    if (string.IsNullOrEmpty(projectNameOfPlc))
                    {
                        string projectNameHexBytes = string.Empty;

                        if (plcSpecificVariableMapper != null)
                        {
                            for (int i = 0; i < ControlCodeProjectNameLengthInWords; i++)
                            {
                                string projectNameHex = plcSpecificVariableMapper.GetOnlineValueKeyName(
                                        (uint)(ControlCodeProjectNameIndex + i));

                                if (mappedSystemVariablesDictionary.Keys.Contains(projectNameHex))
                                {
                                    ushort projectNameValue = 0;

                                    bool projectNameValueConverted = ushort.TryParse(mappedSystemVariablesDictionary[projectNameHex],
                                            NumberStyles.Integer, CultureInfo.InvariantCulture, out projectNameValue);

                                    if (!projectNameValueConverted)
                                    {
                                        Trace.WriteLine("The project name part could not be parsed");
                                        projectNameValue = 0;
                                    }

                                    // Each word is written as hex with no zero padding, so words
                                    // whose high byte is below 0x10 shift the byte pairs. The
                                    // even-length check below then drops the whole name rather
                                    // than decode misaligned bytes.
                                    projectNameHexBytes += string.Format(CultureInfo.InvariantCulture, "{0:X}", projectNameValue);
                                }
                            }
                        }
                        else
                        {
                            Trace.WriteLine("Invalid plc specific variable mapper");
                        }

                        // Set to empty before decoding, so a name that cannot be decoded is still
                        // cached as empty and retried on the next call.
                        projectNameOfPlc = string.Empty;

                        if ((projectNameHexBytes.Length % 2) == 0)
                        {
                            for (int i = 0; i < projectNameHexBytes.Length; i += 2)
                            {
                                string projectNameHexByte = projectNameHexBytes.Substring(i, 2);

                                // Each byte is decoded on its own, so only single-byte characters
                                // come through intact.
                                projectNameOfPlc += System.Text.Encoding.UTF8.GetString(
                                    new byte[] { Convert.ToByte(projectNameHexByte, 16) });
                            }
                        }

                        // Trimming removes the padding so that the StartsWith comparison with the
                        // full project name works.
                        projectNameOfPlc = projectNameOfPlc.Trim();
                    }

                    // get project CRCs
                    if (string.IsNullOrEmpty(addressBlockCrcOfPlc))
                    {
                        // Placeholder so the block is not re-entered if the parse below throws; it
                        // is replaced by the decimal value or by "0".
                        addressBlockCrcOfPlc = "00000000";
                        string addressBlockCrcHexBytes = string.Empty;

                        if (plcSpecificVariableMapper != null)
                        {
                            for (int i = 0; i < ControlCodeAddressBlockCrcLengthInWords; i++)
                            {
                                string addressBlockCrcHex = plcSpecificVariableMapper.GetOnlineValueKeyName(
                                        (uint)(ControlCodeAddressBlockCrcIndex + i));

                                if (mappedSystemVariablesDictionary.Keys.Contains(addressBlockCrcHex))
                                {
                                    ushort addressBlockCrcValue = 0;

                                    bool addressBlockCrcValueConverted = ushort.TryParse(mappedSystemVariablesDictionary[addressBlockCrcHex],
                                            NumberStyles.Integer, CultureInfo.InvariantCulture, out addressBlockCrcValue);

                                    if (!addressBlockCrcValueConverted)
                                    {
                                        Trace.WriteLine("The address block part could not be parsed");
                                        addressBlockCrcValue = 0;
                                    }

                                    // Two zero-padded words are joined high word first into 8 hex
                                    // digits. Example: 0x1234 and 0xABCD give "1234ABCD".
                                    addressBlockCrcHexBytes += string.Format(CultureInfo.InvariantCulture, "{0:X04}", addressBlockCrcValue);
                                }
                            }
                        }
                        else
                        {
                            Trace.WriteLine("Invalid plc specific variable mapper");
                        }

                        try
                        {
                            // An empty string (no words returned) or a string longer than 8 digits
                            // throws here and leaves "0". Note that the stored text is decimal,
                            // not hex.
                            uint value = Convert.ToUInt32(addressBlockCrcHexBytes, 16);
                            addressBlockCrcOfPlc = (value).ToString(CultureInfo.InvariantCulture);

                            Trace.WriteLine(
                                string.Format(CultureInfo.InvariantCulture, "AddressBlockCRCOfPlc: {0:X08}", addressBlockCrcOfPlc));
                        }
                        catch (Exception)
                        {
                            addressBlockCrcOfPlc = "0";

                            Trace.WriteLine(
                                string.Format(CultureInfo.InvariantCulture, "Exception in AddressBlockCRCOfPlc: {0:X08}", addressBlockCrcOfPlc));
                        }
                    }

                    if (string.IsNullOrEmpty(logicBlockCrcOfPlc))
                    {
                        // Placeholder so the block is not re-entered if the parse below throws; it
                        // is replaced by the decimal value or by "0".
                        logicBlockCrcOfPlc = "00000000";
                        string logicBlockCrcHexBytes = string.Empty;

                        if (plcSpecificVariableMapper != null)
                        {
                            for (int i = 0; i < ControlCodeLogicBlockCrcLengthInWords; i++)
                            {
                                string logicBlockCrcHex = plcSpecificVariableMapper.GetOnlineValueKeyName(
                                        (uint)(ControlCodeLogicBlockCrcIndex + i));

                                if (mappedSystemVariablesDictionary.Keys.Contains(logicBlockCrcHex))
                                {
                                    ushort logicBlockCrcValue = 0;

                                    bool logicBlockCrcValueConverted = ushort.TryParse(mappedSystemVariablesDictionary[logicBlockCrcHex],
                                            NumberStyles.Integer, CultureInfo.InvariantCulture, out logicBlockCrcValue);

                                    if (!logicBlockCrcValueConverted)
                                    {
                                        Trace.WriteLine("The logic block part could not be parsed");
                                        logicBlockCrcValue = 0;
                                    }

                                    // Two zero-padded words are joined high word first into a
                                    // 32-bit hex string, in the same way as the address block CRC.
                                    logicBlockCrcHexBytes += string.Format(CultureInfo.InvariantCulture, "{0:X04}", logicBlockCrcValue);
                                }
                            }
                        }
                        else
                        {
                            Trace.WriteLine("Invalid plc specific variable mapper");
                        }

                        try
                        {
                            uint value = Convert.ToUInt32(logicBlockCrcHexBytes, 16);
                            logicBlockCrcOfPlc = (value).ToString(CultureInfo.InvariantCulture);

                            Trace.WriteLine(
                                string.Format(CultureInfo.InvariantCulture, "LogicBlockCRCOfPlc: {0:X08}", logicBlockCrcOfPlc));
                        }
                        catch (Exception)
                        {
                            logicBlockCrcOfPlc = "0";

                            Trace.WriteLine(
                                string.Format(CultureInfo.InvariantCulture, "Exception in LogicBlockCRCOfPlc: {0:X08}", logicBlockCrcOfPlc));
                        }
                    }

                    // get timestamp
                    // currently hard-coded to 0
                    projectTimestampOfPlc = "0";

                    // get cycle time
                    // currently hard-coded to 1000
                    cycleTimeOfPlc = "1000";
                }

                // Values are written back by key while the dictionary is walked by index, which
                // avoids changing a collection under a foreach enumerator.
                for (int i = 0; i < systemVariablesDictionary.Count; i++)
                {
                    KeyValuePair<string, string> kvp = systemVariablesDictionary.ElementAt(i);

                    if (kvp.Key.Equals("$CurrentPlcState"))
                    {
                        systemVariablesDictionary[kvp.Key] = plcStateIdOfPlc ?? "0";
                    }
                    else if (kvp.Key.Equals("$ProjectName"))
                    {
                        // A cached project name that no longer begins with the name read from the
                        // PLC means a different project is loaded, so the cache and all project
                        // CRCs are cleared.
                        if (!string.IsNullOrEmpty(lastProjectName) &&
                                !lastProjectName.StartsWith(projectNameOfPlc, StringComparison.OrdinalIgnoreCase))
                        {
                            lastProjectName = string.Empty;
                        }

                        if (string.IsNullOrEmpty(lastProjectName))
                        {
                            System.Text.StringBuilder projectName = new System.Text.StringBuilder(256);

                            // name property of the project
                            UtlCLibService.Instance.GetProjectProperty(10100u, projectName);

                            string fullProjectName = projectName.ToString();

                            // get full project name if sub-parts of project name match
                            // optimized for check full_project_name (note: full project name would be larger in length than sub-part project name)
                            if (fullProjectName.StartsWith(projectNameOfPlc, StringComparison.OrdinalIgnoreCase))
                            {
                                // The PLC holds only a truncated name, so the full project name is
                                // preferred when it extends the PLC name.
                                lastProjectName = fullProjectName;
                            }
                            else
                            {
                                lastProjectName = projectNameOfPlc;
                            }

                            // reset project CRC as we are getting a new project name
                            lastProjectCrcOfProject = 0;

                            // since the project-CRC changed ---> it's a different Safe-Projet
                            // hence also reset last-seen Address and Logic CRC for fetching System Variables            
                            lastAddressBlockCrcOfProject = 0;
                            lastLogicBlockCrcOfProject = 0;
                        }

                        systemVariablesDictionary[kvp.Key] = lastProjectName;
                    }
                    else if (kvp.Key.Equals("$ProjectTimestamp"))
                    {
                        systemVariablesDictionary[kvp.Key] = projectTimestampOfPlc;
                    }
                    else if (kvp.Key.Equals("$ProjectCRC"))
                    {
                        int projectCrc = 0;
                        uint adbCrc = 0;
                        uint lbCrc = 0;
                        bool successAdbCrcConv = UInt32.TryParse(addressBlockCrcOfPlc, out adbCrc);
                        bool successLbCrcConv = UInt32.TryParse(logicBlockCrcOfPlc, out lbCrc);

                        if (successAdbCrcConv && successLbCrcConv)
                        {
                            // The CRCs are reinterpreted bit for bit as signed ints to match the
                            // int values the project properties return. Example: 0xFFFFFFFF
                            // becomes -1.
                            int adbIntCrc = BitConverter.ToInt32(BitConverter.GetBytes(adbCrc), 0);
                            int lbIntCrc = BitConverter.ToInt32(BitConverter.GetBytes(lbCrc), 0);

                            // Zero is used as the not-yet-fetched marker, so a real CRC of 0 is
                            // fetched again on every call.
                            if (lastAddressBlockCrcOfProject == 0)
                            {
                                // address block CRC property of the safe logic
                                UtlCLibService.Instance.GetProjectPropertyLong(1007017u, ref lastAddressBlockCrcOfProject);
                            }

                            if (lastLogicBlockCrcOfProject == 0)
                            {
                                // logic block CRC property of the safe logic
                                UtlCLibService.Instance.GetProjectPropertyLong(1007016u, ref lastLogicBlockCrcOfProject);
                            }

                            // compare it with the available project CRCs
                            if (lastAddressBlockCrcOfProject == adbIntCrc && lastLogicBlockCrcOfProject == lbIntCrc)
                            {
                                // both CRCs match with available project ---> we know the project CRC
                                if (lastProjectCrcOfProject == 0)
                                {
                                    // get the project-CRC by fetching it from PC-Winworx
                                    UtlCLibService.Instance.GetProjectPropertyLong(1001027u, ref projectCrc);

                                    lastProjectCrcOfProject = projectCrc;
                                }
                                else
                                {
                                    projectCrc = lastProjectCrcOfProject;
                                }
                            }
                            else
                            {
                                // code-online is not up to date
                                projectCrc = 0;
                            }
                        }
                        else
                        {
                            // couldn't convert string to uint ---> CRC values were incomplete/too short
                            projectCrc = 0;
                        }

                        systemVariablesDictionary[kvp.Key] = string.Format(CultureInfo.InvariantCulture, "{0:X}", projectCrc);
                    }
                    else if (kvp.Key.Equals("$CycleTime"))
                    {
                        systemVariablesDictionary[kvp.Key] = cycleTimeOfPlc;
                    }
                }
            }
        }

        #endregion
        #region Private Helper Methods

        /// <summary>
        /// This helper method creates the control code list with unique values for the supplied
        /// list of online variables ONLY,
        /// This method internally uses the SetControlCodes method to notify the code-online server in case of changes in
        /// the control-codes - the plc driver.
        /// </summary>
        /// <param name="onlineVariablesList">List of Online Variables to be configured</param>
        private void CreateControlCodeList(IList<IPlcOnlineVariable> onlineVariablesList)
        {
            // When the list is null, this stays empty and controlCodes keeps its old contents, so
            // SetControlCodes only resets the island and the count.
            IDictionary<string, string> mappedControlCodes = new  Dictionary<string, string>();

            if (onlineVariablesList != null)
            {
                // keep mapping between control codes and online variables here
                controlCodes = new List<string>();

                string controlCode = null;
                foreach (IPlcOnlineVariable onlineVariable in onlineVariablesList)
                {
                    if (onlineVariable != null)
                    {
                        // force-reset
                        onlineVariable.VariableValue = 0;

                        // find corresponding control code
                        controlCode = GetControlCode(onlineVariable);

                        // Control codes are made unique, so many variables in one 16-bit cell or
                        // group share a single entry.
                        if (!string.IsNullOrEmpty(controlCode) && (controlCodes.Contains(controlCode) == false))
                        {
                            controlCodes.Add(controlCode);
                        }
                    }
                }

                // sort out the list of control codes
                if (controlCodes != null)
                {
                    // Sorting is ordinal string order, and the resulting positions must match the
                    // 48 + index lookup in CreateMappedVariablesList.
                    controlCodes.Sort();
                    // Control code keys start at 48, the same base as
                    // ControlCodeOnlineValueStartIndex, so key N and online value N refer to the
                    // same slot.
                    uint index = 48;
                    string keyValue;
                    // create the control code dictionary as per online driver requirements
                    foreach (string controlCode1 in controlCodes)
                    {
                        if (mappedControlCodes.Values.Contains(controlCode1) == false)
                        {
                            // copy the list of control codes
                            if (plcSpecificVariableMapper != null)
                            {
                                keyValue = plcSpecificVariableMapper.GetControlCodeKeyName(index);
                            }
                            else
                            {
                                Trace.WriteLine("Invalid plc specific variable mapper");
                                // Without a mapper, no key names exist and the index is not
                                // advanced.
                                continue;
                            }

                            mappedControlCodes.Add(keyValue, controlCode1);

                            index++;
                        }
                    }
                }
            }

            // notify the new control-codes to the code-online server
            SetControlCodes(mappedControlCodes);
        }

        /// <summary>
        /// This helper method notifies the Code-Online Server in case of change in control codes.
        /// This method reads and sets control-code-key and control-code-value taking place of template class
        /// and obtaining control-code-key and control-code-value from plugin
        /// </summary>
        /// <param name="mappedControlCodes">Mapped Control Codes</param>
        private void SetControlCodes(IDictionary<string, string> mappedControlCodes)
        {
            if (plcOnlineDriver != null)
            {
                // reset previous control codes
                IDictionary<string, string> problematicIslandNumberControlCodes = new Dictionary<string, string>();
                
                if (plcSpecificVariableMapper != null)
                {
                    string ControlCodeIslandNumberIndexKey = plcSpecificVariableMapper.GetControlCodeKeyName(SafetyBridgeVariableMapper.ControlCodeIslandNumberIndex);
                    string ControlCodeAmountIndexKey = plcSpecificVariableMapper.GetControlCodeKeyName(SafetyBridgeVariableMapper.ControlCodeAmountIndex);
                    
                    // set island number = 0 and total count = 0
                    problematicIslandNumberControlCodes.Add(ControlCodeIslandNumberIndexKey, "0");
                    problematicIslandNumberControlCodes.Add(ControlCodeAmountIndexKey, "0");

                    // reset previous control codes
                    try
                    {
                        // The island and amount are zeroed first so the driver does not act on a
                        // half-written code set while new codes are sent.
                        plcOnlineDriver.SetControlCodes(problematicIslandNumberControlCodes);

                        // set new control codes
                        if (mappedControlCodes != null)
                        {
                            plcOnlineDriver.SetControlCodes(mappedControlCodes);

                            // make actual the control codes
                            problematicIslandNumberControlCodes[ControlCodeIslandNumberIndexKey] = IslandNumber.ToString(CultureInfo.InvariantCulture);
                            problematicIslandNumberControlCodes[ControlCodeAmountIndexKey] = mappedControlCodes.Count.ToString(CultureInfo.InvariantCulture);
                            // The real island number and count are written last, which makes the
                            // new code set take effect.
                            plcOnlineDriver.SetControlCodes(problematicIslandNumberControlCodes);
                        }
                    }
                    catch (System.Net.WebException)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// This helper method returns corresponding control code for a given online variable based on the following structure :
        /// ID     x x x     BYTEADDR
        /// ID    --> Control Code ID depending on the Variable Group : Refer to GKR section 11.3.8
        /// BITLENGTH  --> Bit Length (0-2)
        /// BITPOS     --> Bit Position (0-31)
        /// 
        /// OR
        /// 
        /// ID = 35 (diag input), 36 (diag output), 37 (safe input), 38 (safe output), 39 (non-safe input) and 40 (non-safe output)
        /// BYTEADDRESS being the actual byte address
        /// </summary>
        /// <param name="plcOnlineVariable">Converted online variable</param>
        /// <returns>corresponding control code</returns>
        public static string GetControlCode(IPlcOnlineVariable plcOnlineVariable)
        {
            string controlCode = "";

            byte controlCodeId = 0;
            byte controlCodeByteAddress = 0;

            // NOTE :: don't use VS Manager's UtlCLibService to MAP controlcodes to MAP Variable name

            if (plcOnlineVariable != null)
            {
                switch (plcOnlineVariable.VariableGroupType)
                {
                    case OnlineVariableGroupType.SafeInput:
                        controlCodeId = SafetyBridgeVariableMapper.SafeInputControlCodeId;
                        // Byte addresses are halved to 16-bit cell addresses, so two adjacent
                        // bytes share one control code. The cast to byte keeps only the low 8 bits
                        // of the cell address.
                        controlCodeByteAddress = (byte)(plcOnlineVariable.PhysicalAddress / 2);

                        break;

                    case OnlineVariableGroupType.SafeOutput:
                        controlCodeId = SafetyBridgeVariableMapper.SafeOutputControlCodeId;
                        controlCodeByteAddress = (byte)(plcOnlineVariable.PhysicalAddress / 2);

                        break;

                    case OnlineVariableGroupType.NonsafeInput:
                        controlCodeId = SafetyBridgeVariableMapper.NonSafeInputControlCodeId;
                        controlCodeByteAddress = (byte)(plcOnlineVariable.PhysicalAddress / 2);

                        break;

                    case OnlineVariableGroupType.NonsafeOutput:
                        controlCodeId = SafetyBridgeVariableMapper.NonSafeOutputControlCodeId;
                        controlCodeByteAddress = (byte)(plcOnlineVariable.PhysicalAddress / 2);

                        break;

                    case OnlineVariableGroupType.SystemState:

                        // look for the byte address based on section 11.3.8.3 system state in GKR-Cycle
                        // controle-code-ID = 43 + SysMon-BlockNum = 43 + SysMon-TotByteAddress / 255
                        uint byteAddress = plcOnlineVariable.PhysicalAddress / 2;
                        // Each marker block holds 255 cells, so the block number adds to ID 43.
                        // Example: cell 300 gives block 1 and ID 44.
                        byte SysMonBlockNum = (byte)(byteAddress / 255);

                        controlCodeId = SafetyBridgeVariableMapper.MarkerControlCodeId;
                        controlCodeId += SysMonBlockNum;

                        // The byte address is the cell's place within its block. Example: cell
                        // 300 gives 45.
                        controlCodeByteAddress = (byte)(byteAddress % 255);

                        break;

                    case OnlineVariableGroupType.DiagnosticInput:                        
                        controlCodeId = SafetyBridgeVariableMapper.DiagInputControlCodeId;
                        controlCodeByteAddress = (byte)(plcOnlineVariable.PhysicalAddress / 2);

                        break;

                    case OnlineVariableGroupType.DiagnosticOutput:
                        controlCodeId = SafetyBridgeVariableMapper.DiagOutputControlCodeId;
                        controlCodeByteAddress = (byte)(plcOnlineVariable.PhysicalAddress / 2);
                        
                        break;

                    default:
                        controlCodeId = 0;
                        controlCodeByteAddress = 0;

                        break;
                }

                if (controlCodeId > 0 && controlCodeByteAddress >= 0)
                {
                    // The code is laid out as ID, two zero bytes, then the cell byte address, and
                    // is sent as a decimal int. Example: ID 0x25 with cell 0x10 gives 0x25000010,
                    // which is 620757008.
                    string controlCodeString = string.Format(CultureInfo.InvariantCulture, "{0:X02}0000{1:X02}", controlCodeId, controlCodeByteAddress);
                    int cc = 0;
                    bool success =
                            Int32.TryParse(controlCodeString, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out cc);

                    if (!success)
                    {
                        cc = 0;
                    }

                    controlCode = cc.ToString(CultureInfo.InvariantCulture);
                }
            }
            else
            {
                // set default control code
                controlCode = "";
            }

            return controlCode;
        }
 

        /// <summary>
        /// This helper method creates the dictionary of system variable keys (project header, code size,
        /// firmware version, cycle times and PLC-state) to be requested from the on-line driver.
        /// </summary>
        /// <returns>dictionary of system variable keys with empty values</returns>
        internal IDictionary<string, string> GetSystemVariablesDictionary()
        {
            Dictionary<string, string> systemVars = new Dictionary<string, string>();        
            if (plcSpecificVariableMapper != null)
            {
                // also update project name
                if (string.IsNullOrEmpty(projectNameOfPlc))
                {
                    // The header range 2..21 covers the name words at 4..9 and the CRC words at
                    // 16..19, and is only requested until the project name is decoded.
                    for (int i = ControlCodeProjectHeaderStartIndex; i <= ControlCodeProjectHeaderEndIndex; i++)
                    {
                        string systemVariableKeyName = plcSpecificVariableMapper.GetOnlineValueKeyName((uint)i);
                        systemVars.Add(systemVariableKeyName, "");
                    }
                }

                // also update codesize
                string systemVariableKeyNameSize = plcSpecificVariableMapper.GetOnlineValueKeyName(ControlCodeCodeSizeIndex);
                systemVars.Add(systemVariableKeyNameSize, "");

                // also update firmware version with compatibility ID
                string systemVariableKeyNameFirmwareVersion = plcSpecificVariableMapper.GetOnlineValueKeyName(ControlCodeFirmwareVersionIndex);
                systemVars.Add(systemVariableKeyNameFirmwareVersion, "");

                // also update max cycle time
                string systemVariableKeyNameMaxCycle = plcSpecificVariableMapper.GetOnlineValueKeyName(ControlCodeMaximumCyleTimeIndex);
                systemVars.Add(systemVariableKeyNameMaxCycle, "");

                // also update cur cycle time
                string systemVariableKeyNameCurCycle = plcSpecificVariableMapper.GetOnlineValueKeyName(ControlCodeCurrentCyleTimeIndex);
                systemVars.Add(systemVariableKeyNameCurCycle, "");         
      
                // also update current PLC-state
                string systemVariableKeyNamePlcState = plcSpecificVariableMapper.GetOnlineValueKeyName(ControlCodePlcStateIndex);
                systemVars.Add(systemVariableKeyNamePlcState, "");
            }
            else
            {
                Trace.WriteLine("Invalid plc specific variable mapper");
            }

            return systemVars;
        }

        #endregion
    }
}
