using System;

namespace Syritia.Utilities
{
    /// <summary>
    /// Access to the EasySim simulation.
    /// </summary>
    public interface IEasySim
    {
        /// <summary>Raised when the simulation ends without being stopped.</summary>
        event EventHandler UnexpectedStop;

        void Start();

        void Stop();

        /// <summary>Writes the simulation's autosave file into the project folder.</summary>
        void SaveProject();
    }
}
