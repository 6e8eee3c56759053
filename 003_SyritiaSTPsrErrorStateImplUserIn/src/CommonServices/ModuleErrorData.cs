namespace Syritia.ST.CommonServices.PsrTrisafe
{
    /// <summary>
    /// One row of the error state dialog: a module's error code and message of one channel.
    /// </summary>
    public class ModuleErrorData
    {
        public string ModuleName { get; set; }

        public string ModuleNumber { get; set; }

        public string ErrorCodeChannel { get; set; }

        public string ErrorMessage { get; set; }
    }
}
