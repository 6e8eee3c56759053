using System;

namespace Syritia.Utilities
{
    /// <summary>
    /// Access to the EasySim simulation. The simulator is an outside program that holds the
    /// simulation and writes its autosave file (EasySimAutosave.xml in the project folder) itself;
    /// it is not part of this build, so the access keeps only whether the simulation was started.
    /// Nothing here ends it unasked (UnexpectedStop) or has data to save.
    /// </summary>
    internal class EasySimApplicationAccess : IEasySim
    {
        private bool running;

        public event EventHandler UnexpectedStop;

        public void Start()
        {
            this.running = true;
        }

        public void Stop()
        {
            this.running = false;
        }

        public void SaveProject()
        {
            // The running simulator saves its own state; without it the autosave file stays as it is.
        }
    }
}
