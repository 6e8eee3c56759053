/*
 * Keeps the controller status that the protocol parser reads, refreshed from an online driver.
 * Initialize stores the driver, builds a SafetyBridgeVariableMapper for the island and polls once.
 * When a driver is given, it also starts a timer that polls again every 250 ms.
 * SetOnlineVariablesList remaps a new list and polls at once, and CloseConnection stops the timer
 * and drops the driver, after which polls return at once. Initialize must run before
 * SetOnlineVariablesList, which uses the mapper that Initialize creates. Polls, list swaps and
 * closing all take syncRoot, while the status properties are read without it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Syritia.PlcOnlineDriver;
using Syritia.VirtSafeOSManager;

namespace Syritia.VirtSafeOSManagerImpl
{
    /// <summary>
    /// The PLC status data the protocol parser answers from. A background timer polls the online
    /// driver for the mapped online values and the system variables and keeps them here.
    /// </summary>
    internal class PlcStatusData : IPlcStatusData
    {
        #region Fields

        /// <summary>
        /// Polling interval of the online driver in ms
        /// </summary>
        private const int PollingInterval = 250;

        /// <summary>
        /// Keys that Poll seeds and asks the mapper to fill. The state and CRC texts are parsed as
        /// hex, the timestamp and cycle time as decimal.
        /// </summary>
        private const string CurrentPlcStateKey = "$CurrentPlcState";
        private const string ProjectNameKey = "$ProjectName";
        private const string ProjectTimestampKey = "$ProjectTimestamp";
        private const string ProjectCrcKey = "$ProjectCRC";
        private const string CycleTimeKey = "$CycleTime";

        /// <summary>
        /// Shared by the timer callback and by the callers of Initialize, SetOnlineVariablesList
        /// and CloseConnection, so one poll never runs alongside another or alongside a close.
        /// </summary>
        private readonly object syncRoot = new object();

        private IPlcOnlineDriver plcOnlineDriver;

        private SafetyBridgeVariableMapper variableMapper;

        /// <summary>
        /// Never null: it starts empty and SetOnlineVariablesList swaps a null argument for an
        /// empty list.
        /// </summary>
        private IList<IPlcOnlineVariable> onlineVariablesList = new List<IPlcOnlineVariable>();

        /// <summary>
        /// Null until Initialize gets a driver; CloseConnection disposes it and sets it back to
        /// null.
        /// </summary>
        private Timer pollingTimer;

        #endregion

        #region IPlcStatusData Members

        /// <summary>
        /// Hex text narrowed to a byte; in the default unchecked context "1FF" parses to 511 and
        /// keeps only its low byte, 0xFF (255).
        /// </summary>
        public byte PlcStateId { get; private set; }

        /// <summary>
        /// Follows the polled project name: true whenever that name is not empty.
        /// </summary>
        public bool ProjectAvailable { get; private set; }

        public string ProjectName { get; private set; }

        public string ProjectUserName
        {
            // Not polled; always empty.
            get { return string.Empty; }
        }

        /// <summary>
        /// Hex text from $ProjectCRC, for example "1A2B" becomes 6699; missing or bad text gives 0.
        /// </summary>
        public uint ProjectCrc { get; private set; }

        public uint ProjectTimestamp { get; private set; }

        /// <summary>
        /// Read under the driver key for the mapper's firmware version control code; a missing key
        /// gives 0.
        /// </summary>
        public uint FirmwareVersion { get; private set; }

        /// <summary>
        /// Decimal text from the $CycleTime system variable.
        /// </summary>
        public uint CycleTime { get; private set; }

        /// <summary>
        /// Comes from the driver key for the mapper's current cycle time control code, not from
        /// $CycleTime like CycleTime.
        /// </summary>
        public uint ExecutionTime { get; private set; }

        public string DeviceSerialNumber
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Hands out the stored list itself, so callers see the values that later polls write into
        /// it.
        /// </summary>
        public IList<IPlcOnlineVariable> OnlineVariablesList
        {
            get { return onlineVariablesList; }
        }

        /// <summary>
        /// Maps the new list to control codes on the controller and reads its values at once.
        /// </summary>
        public void SetOnlineVariablesList(IList<IPlcOnlineVariable> onlineVariablesList)
        {
            lock (syncRoot)
            {
                // The mapper is built in Initialize, so calling this first fails on a null mapper;
                // it is given the argument as passed, before the null swap below.
                variableMapper.CreateMappedVariablesList(onlineVariablesList);
                this.onlineVariablesList = onlineVariablesList ?? new List<IPlcOnlineVariable>();
                // Polls at once so the new variables carry values without waiting up to 250 ms for
                // the timer.
                Poll();
            }
        }

        /// <summary>
        /// Without a driver nothing is polled and the data keep their defaults.
        /// </summary>
        public void Initialize(IPlcOnlineDriver plcOnlineDriver, int islandNumber)
        {
            lock (syncRoot)
            {
                this.plcOnlineDriver = plcOnlineDriver;
                // The mapper is built even without a driver; Poll then returns early, so it goes
                // unused until a driver is set.
                variableMapper = new SafetyBridgeVariableMapper(plcOnlineDriver, islandNumber);
                Poll();
            }

            // The timer is only started for a real driver, and its first tick comes 250 ms after
            // this call.
            if (plcOnlineDriver != null)
            {
                // Each tick takes the same lock, so a tick that was already queued when
                // CloseConnection disposes the timer finds the driver null and polls nothing.
                pollingTimer = new Timer(state => { lock (syncRoot) { Poll(); } }, null, PollingInterval, PollingInterval);
            }
        }

        public bool CloseConnection()
        {
            lock (syncRoot)
            {
                if (pollingTimer != null)
                {
                    pollingTimer.Dispose();
                    pollingTimer = null;
                }

                // False when no driver was set. The driver is dropped whatever its own close
                // returns, so later polls stop either way.
                bool success = plcOnlineDriver != null && plcOnlineDriver.CloseConnection();
                plcOnlineDriver = null;
                return success;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the online values and system variables from the driver and updates the data.
        /// </summary>
        private void Poll()
        {
            // Reached before Initialize gives a driver and after CloseConnection; the properties
            // keep their last values.
            if (plcOnlineDriver == null)
            {
                return;
            }

            try
            {
                // The driver writes into a new dictionary built from the mapper's entries, which
                // is then used to update the variables in the list.
                IDictionary<string, string> onlineValues = new Dictionary<string, string>(variableMapper.GetDriverOnlineValueDictionary());
                plcOnlineDriver.ReadOnlineValues(onlineValues);
                SafetyBridgeVariableMapper.UpdateVariableValues(onlineVariablesList, onlineValues);

                IDictionary<string, string> systemValues = variableMapper.GetSystemVariablesDictionary();
                plcOnlineDriver.ReadOnlineValues(systemValues);
                IDictionary<string, string> systemVariables = new Dictionary<string, string>();
                // Each key gets an entry here, so the indexer reads below find it. A key that
                // stays empty parses to 0, and an empty project name marks no project.
                foreach (string key in new[] { CurrentPlcStateKey, ProjectNameKey, ProjectTimestampKey, ProjectCrcKey, CycleTimeKey })
                {
                    systemVariables.Add(key, string.Empty);
                }

                variableMapper.UpdateSystemVariableValues(systemVariables, systemValues);

                // Hex text, for example "0A" gives state 10.
                PlcStateId = (byte)Parse(systemVariables[CurrentPlcStateKey], NumberStyles.HexNumber);
                ProjectName = systemVariables[ProjectNameKey];
                ProjectAvailable = !string.IsNullOrEmpty(ProjectName);
                ProjectCrc = Parse(systemVariables[ProjectCrcKey], NumberStyles.HexNumber);
                ProjectTimestamp = Parse(systemVariables[ProjectTimestampKey], NumberStyles.Integer);
                CycleTime = Parse(systemVariables[CycleTimeKey], NumberStyles.Integer);

                string value;
                // TryGetValue leaves value null when the driver returned no such key, and Parse
                // turns null into 0.
                systemValues.TryGetValue(plcOnlineDriver.PlcVariableInfo.GetOnlineValueKeyName(SafetyBridgeVariableMapper.ControlCodeFirmwareVersionIndex), out value);
                FirmwareVersion = Parse(value, NumberStyles.Integer);
                systemValues.TryGetValue(plcOnlineDriver.PlcVariableInfo.GetOnlineValueKeyName(SafetyBridgeVariableMapper.ControlCodeCurrentCyleTimeIndex), out value);
                ExecutionTime = Parse(value, NumberStyles.Integer);
            }
            catch (System.Net.WebException)
            {
                // the controller is not reachable: the data keep their last values
            }
        }

        /// <summary>
        /// Missing or unparsable text reads as 0.
        /// </summary>
        private static uint Parse(string text, NumberStyles style)
        {
            uint value;
            // Parsing uses the invariant culture. Text that does not fit the style or range gives
            // 0: "-1", "4294967296" and, under HexNumber, a "0x" prefix such as "0x1F" all give 0.
            return uint.TryParse(text, style, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        #endregion
    }
}
