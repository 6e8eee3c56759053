using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Syritia.Components;
using Syritia.SafeOSProtocolParser;
using Syritia.VirtSafeOSManager;
using Syritia.ST.AFIntegration;
using Syritia.PlcOnlineDriver;
using Syritia.UtlCLibServiceProvider;
using Syritia.SecurityManager;

namespace Syritia.VirtSafeOSManagerImpl
{
    /// <summary>
    /// This class implements the VirtSafeOSManager interface and accepts data from the 
    /// SimCom of the STA using the interface. 
    /// The class furthermore communicates with a protocol parser DLL.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    public class VirtSafeOSManager : SyritiaComponent, IVirtSafeOSManager
    {
        #region Constants

        /// <summary>
        /// These patterns are unused here; the settings are parsed by DriverSettingsDictionary.
        /// </summary>
        private const string PlcOnlineDriverAssemblyPattern = "-asmbly:'(?<Assembly>.*)'";
        private const string IslandNumberPattern = @"-islandNumber:(?<IslandNumber>\d*) ";

        public const string PlcOnlineDriverDirectoryName = "PlcOnlineDriver";

        #endregion

        #region Fields

        private byte[] response;

        private ISafeOSProtocolParser safeOSProtocolParser = null;

        /// <summary>
        /// PLC status data updated in a background thread 
        /// </summary>
        private IPlcStatusData plcStatusData;

        /// <summary>
        /// Plugin driver for code-online communication
        /// </summary>
        private IPlcOnlineDriver plcOnlineDriver;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>serves for unit tests and for instantiation through AFHost</remarks>
        public VirtSafeOSManager()
        {
        }

        /// <summary>
        /// Initializes this instance of VirtSafeOSManager.
        /// </summary>
        /// <param name="communicationParameters">Name of an stc uri containing PLC communication parameters</param>
        public void Init(string communicationParameters)
        {
            DriverSettingsDictionary driverSettings = new DriverSettingsDictionary();
            try
            {
                // A malformed settings string leaves the defaults in place, so the driver name can
                // be empty and loading then yields null.
                driverSettings.LoadFromSettingsString(communicationParameters);
            }
            // ignore errors
            catch (FormatException)
            {
            }

            plcOnlineDriver = LoadPlcOnlineDriver(driverSettings);

            int IslandNumber = driverSettings.IslandNumber;
            plcStatusData = new PlcStatusData();
            // Initialize receives a null driver when loading failed.
            plcStatusData.Initialize(plcOnlineDriver, IslandNumber);

            // get protocol parser
            safeOSProtocolParser = AFHost.GetService(typeof(ISafeOSProtocolParser)) as ISafeOSProtocolParser;
            if (safeOSProtocolParser != null)
            {
                safeOSProtocolParser.Initialize(plcStatusData);
            }
        }

        /// <summary>
        /// Loads the plc online driver using the plc online driver file.
        /// The driver information is searched in the directory PlcOnlineDriver.
        /// </summary>
        /// <param name="communicationParameters">Name of an stc uri containing PLC communication parameters</param>
        /// <returns>The Plc Online Driver</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static IPlcOnlineDriver LoadPlcOnlineDriver(IDriverSettings communicationParameters)
        {
            IPlcOnlineDriver plcOnlineDriver = null;
            string assembly = "";
            try
            {
                string driverDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, PlcOnlineDriverDirectoryName);

                assembly = communicationParameters.DriverAssemblyName;
                string assemblyFilename = string.Empty;

                DirectoryInfo dirInfo = new DirectoryInfo(driverDirectory);
                // The search includes subdirectories; anything other than exactly one match gives
                // no driver.
                FileInfo[] info = dirInfo.GetFiles(assembly, SearchOption.AllDirectories);
                if (info != null)
                {
                    if (info.Length == 1)
                    {
                        assemblyFilename = info[0].FullName;
                    }
                    else
                    {
                        // file not found or the file name is ambiguous
                        assemblyFilename = string.Empty;
                    }
                }

                if (File.Exists(assemblyFilename))
                {
                    Assembly plcOnlineDriverAssembly = Assembly.LoadFrom(assemblyFilename);
                    if (plcOnlineDriverAssembly != null)
                    {
                        Type type = FindPlcOnlineDriverClass(plcOnlineDriverAssembly);
                        if (type != null)
                        {
                            plcOnlineDriver = Activator.CreateInstance(type) as IPlcOnlineDriver;
                        }
                        else
                        {
                            plcOnlineDriver = null;
                        }
                    }
                    else
                    {
                        plcOnlineDriver = null;
                    }
                }
                else
                {
                    plcOnlineDriver = null;
                }

                if (plcOnlineDriver != null)
                {
                    // The connection is opened here, so any failure, including this one, returns
                    // null from the outer catch only when it throws before assignment; a throw
                    // here returns the already created but unconnected driver.
                    plcOnlineDriver.OpenConnection(communicationParameters);
                }
            }
            catch (Exception)
            {
                // no error because the error message will be wrong
            }

            return plcOnlineDriver;
        }

        /// <summary>
        /// Searches within the assembly with the the plc online driver for the class which implements the IPlcOnlineDriver interface
        /// </summary>
        /// <param name="plcOnlineDriverAssembly">Assembly with the the plc online driver</param>
        /// <returns>null if no matching class can be found, otherwise the type of the class</returns>
        internal static Type FindPlcOnlineDriverClass(Assembly plcOnlineDriverAssembly)
        {
            Type foundType = null;
            if (plcOnlineDriverAssembly != null)
            {
                // search within the assembly with the the plc online driver for the class which implements the IPlcOnlineDriver interface
                Type plcOnlineDriverInterfaceType = typeof(IPlcOnlineDriver);
                foreach (Type plcOnlineDriverClassType in plcOnlineDriverAssembly.GetTypes())
                {
                    if (plcOnlineDriverInterfaceType.IsAssignableFrom(plcOnlineDriverClassType))
                    {
                        // IsAssignableFrom also matches derived interfaces, so only classes are
                        // taken; the first one found wins. An abstract class here would make
                        // CreateInstance throw.
                        if (plcOnlineDriverClassType.IsClass == true)
                        {
                            // class was found which implements the IPlcOnlineDriver interface
                            foundType = plcOnlineDriverClassType;
                            break;
                        }
                    }
                }
            }
            else
            {
                foundType = null;
            }

            return foundType;
        }

        /// <summary>
        /// Sends data to VirtSafeOSManager.
        /// </summary>
        /// <param name="data">Data to send to VirtSafeOSManager.</param>
        /// <returns>Number of data bytes actually sent.</returns>
        public int ReceiveData(byte[] data)
        {
            int length = 0;

            if (safeOSProtocolParser != null)
            {
                if (data != null)
                {
                    length = data.Length;
                }
                // The parser also receives a null request when data is null; the reply is held for
                // the next TransmitData.
                response = safeOSProtocolParser.ProcessRequest(data);
            }
            else
            {
                length = 0;
            }

            return length;
        }

        /// <summary>
        /// Receives data from VirtSafeOSManager.
        /// </summary>
        /// <param name="data">Data received from VirtSafeOSManager.</param>
        /// <returns>Number of data bytes actually received.</returns>
        public int TransmitData(out byte[] data)
        {
            int length = 0;
            if (response != null)
            {
                // A copy is handed out so the caller cannot change the stored response, which is
                // returned again on every call until the next request.
                data = new byte[response.Length];
                Array.Copy(response, data, response.Length);
                length = data.Length;
            }
            else
            {
                data = null;
                length = 0;
            }

            return length;
        }

        /// <summary>
        /// Closes the PLC connection
        /// </summary>
        public bool ClosePlcConnection()
        {
            bool success = false;

            if (plcStatusData != null)
            {
                success = plcStatusData.CloseConnection();
                // Dropped after closing, so a second call returns false.
                plcStatusData = null;
            }
            else
            {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Gets the in PC Worx selected Online driver
        /// </summary>
        public string CurrentOnlineDriver
        {
            get
            {
                string displayName = "";
                if (plcOnlineDriver != null)
                {
                    displayName = plcOnlineDriver.FullDriverName;
                }

                return displayName;
            }
        }

        /// <summary>
        /// Calls the user interface for configurating the online configuration settings
        /// </summary>
        /// <param name="islandNumber">of the current safety project of the online driver</param>
        /// <param name="currentOnlineConfigurationSettings">Current online configuration string</param>
        /// <param name="updatedOnlineConfigurationSettings">Updated online configuration string</param>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "2#")]
        public bool GetOnlineConfigurationSettings(int islandNumber, string currentOnlineConfigurationSettings, out string updatedOnlineConfigurationSettings)
        {
            bool success = false;
            updatedOnlineConfigurationSettings = "";
            OnlineConfiguratorController onlineConfigController = new OnlineConfiguratorController();

            if (currentOnlineConfigurationSettings != null)
            {
                currentOnlineConfigurationSettings = currentOnlineConfigurationSettings.Trim();
            }

            onlineConfigController.CurrentDriverSettings = new DriverSettingsDictionary();
            onlineConfigController.NewDriverSettings = new DriverSettingsDictionary();

            if (string.IsNullOrEmpty(currentOnlineConfigurationSettings))
            {
                currentOnlineConfigurationSettings = string.Empty;
                onlineConfigController.AssemblyName = string.Empty;
            }
            else
            {
                try
                {
                    onlineConfigController.CurrentDriverSettings.LoadFromSettingsString(currentOnlineConfigurationSettings);
                    onlineConfigController.AssemblyName = onlineConfigController.CurrentDriverSettings.DriverAssemblyName;
                }
                // ignore errors
                catch (FormatException)
                {
                }
            }

            success = (bool)onlineConfigController.ShowView();
            // The dialog is shown before the rights check; when the user lacks full rights, the
            // edits are discarded and the current settings returned.
            if ((IsUserAuthorized() == true) && success != false)
            {                
                if (!string.IsNullOrEmpty(onlineConfigController.AssemblyName) && (!string.IsNullOrEmpty(onlineConfigController.NewDriverSettings.ToString())))
                {
                    onlineConfigController.NewDriverSettings.DriverAssemblyName = onlineConfigController.AssemblyName;
                    // The island number from the caller overrides whatever the dialog produced.
                    onlineConfigController.NewDriverSettings.IslandNumber = islandNumber;
                    updatedOnlineConfigurationSettings = onlineConfigController.NewDriverSettings.ToString();
                }
                else
                {
                    onlineConfigController.AssemblyName = string.Empty;
                    onlineConfigController.NewDriverSettings.Clear();
                    updatedOnlineConfigurationSettings = "";
                }
            }
            else
            {
                updatedOnlineConfigurationSettings = currentOnlineConfigurationSettings;
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Checks if the user is authorized for editing online config settings
        /// </summary>
        /// <returns>if the user is authorized true, otherwise false</returns>          
        internal static bool IsUserAuthorized()
        {                               
            bool success = false;           
            ISecurityManager iSecurityManager = UtlSecurityManager.ServiceProvider?.GetService(typeof(ISecurityManager)) as ISecurityManager;
            // When no security manager is available, the default WriteExecute is not full rights,
            // so access is denied.
            Authorization authorization = Authorization.WriteExecute;

            if (iSecurityManager != null) 
            {                
                iSecurityManager.GetAuthorization(RequestedActivity.SwitchOnline , out authorization);               
            }

            if (authorization == Authorization.ReadWriteExecute)
            {
                success = true;
            }
            else
            {
                success = false;
            }

            return success;
        }
    }

    internal static class NativeMethods
    {
        #region Methods
        [DllImport("MfcUtl.dll", EntryPoint = "ShowHelp")]
        public static extern void ShowHelp(IntPtr hwnd, uint id);
        #endregion
    }
}
