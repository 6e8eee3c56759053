namespace Syritia.VirtSafeOSManager
{
    using System.Collections.Generic;
    using Syritia.PlcOnlineDriver;

    /// <summary>
    /// The controller's state and online variable values, read through an online driver, that the
    /// protocol parser answers from.
    /// </summary>
    public interface IPlcStatusData
    {
        byte PlcStateId { get; }

        bool ProjectAvailable { get; }

        string ProjectName { get; }

        string ProjectUserName { get; }

        uint ProjectCrc { get; }

        uint ProjectTimestamp { get; }

        uint FirmwareVersion { get; }

        uint CycleTime { get; }

        uint ExecutionTime { get; }

        string DeviceSerialNumber { get; }

        IList<IPlcOnlineVariable> OnlineVariablesList { get; }

        void SetOnlineVariablesList(IList<IPlcOnlineVariable> onlineVariablesList);

        void Initialize(IPlcOnlineDriver plcOnlineDriver, int islandNumber);

        bool CloseConnection();
    }
}
