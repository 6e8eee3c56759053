namespace Syritia.VirtSafeOSManager
{
    /// <summary>
    /// The virtual SafeOS controller: takes the engineering tool's frames and answers them from the
    /// controller reached through an online driver.
    /// </summary>
    public interface IVirtSafeOSManager
    {
        void Init(string communicationParameters);

        int ReceiveData(byte[] data);

        int TransmitData(out byte[] data);

        bool ClosePlcConnection();

        string CurrentOnlineDriver { get; }

        bool GetOnlineConfigurationSettings(int islandNumber, string currentOnlineConfigurationSettings, out string updatedOnlineConfigurationSettings);
    }
}
