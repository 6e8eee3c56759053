namespace Syritia.PlcOnlineDriver
{
    /// <summary>
    /// The driver's key names of the control code and online value slots.
    /// </summary>
    public interface IPlcVariableInfo
    {
        string GetOnlineValueKeyName(uint index);

        string GetControlCodeKeyName(uint index);
    }
}
