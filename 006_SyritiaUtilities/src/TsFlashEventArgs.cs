using System;

namespace Syritia.Utilities
{
    /// <summary>
    /// Tells whether a ts-flash command ended successfully (exit code 0).
    /// </summary>
    public class TsFlashEventArgs : EventArgs
    {
        public TsFlashEventArgs(bool succeeded)
        {
            this.Succeeded = succeeded;
        }

        public bool Succeeded { get; private set; }
    }

    /// <summary>
    /// How the output of a ts-flash command is parsed.
    /// </summary>
    public enum TsFlashLogType
    {
        StandardOperation,
        HexOperation,
        SlaveOperation
    }
}
