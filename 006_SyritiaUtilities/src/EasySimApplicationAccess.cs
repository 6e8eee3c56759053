using System;
using System.IO;
using System.Xml.Linq;
using Syritia.UtlCLibServiceProvider;

namespace Syritia.Utilities
{
    /// <summary>
    /// Access to the EasySim simulation. The simulator is an outside program that is not part of
    /// this build; the access holds the simulation of the project open when it was started: the
    /// project's autosave file (EasySimAutosave.xml in the folder named after the project file),
    /// read on Start and written back by SaveProject. Nothing here ends it unasked (UnexpectedStop).
    /// </summary>
    internal class EasySimApplicationAccess : IEasySim
    {
        private bool running;

        private string autosaveFile;

        private XDocument simulation;

        public event EventHandler UnexpectedStop;

        public void Start()
        {
            this.running = true;
            this.autosaveFile = Path.Combine(Path.ChangeExtension(UtlCLibService.Instance.ProjectPath, null), "EasySimAutosave.xml");
            this.simulation = File.Exists(this.autosaveFile) ? XDocument.Load(this.autosaveFile) : new XDocument(new XElement("EasySimProject"));
        }

        public void Stop()
        {
            this.running = false;
        }

        public void SaveProject()
        {
            // Without a started simulation there is nothing to save.
            if (this.simulation != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(this.autosaveFile));
                this.simulation.Save(this.autosaveFile);
            }
        }
    }
}
