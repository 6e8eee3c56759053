namespace Syritia.FWUpdate
{
    /// <summary>
    /// The commands a firmware update page sends to the wizard that hosts it.
    /// </summary>
    public enum Cmd
    {
        /// <summary>Update the device with the package whose path is the argument.</summary>
        Update,

        /// <summary>Reset the device and end the wizard.</summary>
        ResetHardware,

        /// <summary>Go back to the package selection.</summary>
        StartOver
    }

    /// <summary>
    /// Receives a page's command and its argument.
    /// </summary>
    public delegate void CmdDelegate(Cmd cmd, object argument);
}
