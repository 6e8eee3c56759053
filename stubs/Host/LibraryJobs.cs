// Stand-in for the host's part in the library jobs (see Program.cs): the main frame's Library menu
// opens the library manager's dialogs, and the open project tells the manager which libraries its
// device supports and which it references, and takes back the selection when it was changed.
namespace Host
{
    using System;
    using Syritia.ST.AFIntegration;
    using Syritia.ST.CommonServices.LibraryManager;

    public partial class MainForm
    {
        private ILibraryManager libraryManager;

        partial void AddLibraryJobs()
        {
            // The project's libraries go to the manager at start: the ToolBox is filled from them.
            this.LibraryManager();
            this.AddJob("Library", "Manage libraries", () => this.LibraryManager().ShowManagementDialog());
            this.AddJob("Library", "Update libraries", () => this.LibraryManager().ShowUpdateDialog(true));
        }

        private ILibraryManager LibraryManager()
        {
            if (this.libraryManager == null)
            {
                this.libraryManager = (ILibraryManager)AFHost.GetService(typeof(ILibraryManager));
                foreach (ILibraryData library in this.libraryManager.AvailableLibraries)
                {
                    library.SupportByDevice = DeviceSupport.Supported;
                    library.IsReferencedInProject = this.projectLibraries.Contains(library.UniqueName);
                }

                this.libraryManager.ChangesApplied += (sender, e) =>
                {
                    this.projectLibraries.Clear();
                    this.projectLibraries.AddRange(this.libraryManager.SelectedLibraries);
                    this.StatusText = "Project libraries: " + string.Join(", ", this.projectLibraries);
                };
            }

            return this.libraryManager;
        }
    }
}
