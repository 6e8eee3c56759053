using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Syritia.Components;
using Syritia.ST.CommonServices.LibraryManager;
using Syritia.ST.LibraryManagerImpl.UserInterface;

namespace Syritia.ST.LibraryManagerImpl
{
    /// <summary>
    /// The library manager component. It loads the libraries below plc\FW_LIB beside this assembly;
    /// the host sets on them (found by unique name) what the device supports and what the project
    /// references. The dialogs change the project's libraries.
    /// </summary>
    public class LibraryManagerComponent : SyritiaComponent, ILibraryManager
    {
        private LibraryCollection libraries = new LibraryCollection();

        private ConfigurationDialog configurationDialog;

        public ILibraryCollection AvailableLibraries
        {
            get
            {
                return this.libraries;
            }
        }

        public IEnumerable<string> SelectedLibraries
        {
            get
            {
                return this.libraries.Where(library => library.IsSelected).Select(library => library.UniqueName).ToList();
            }
        }

        public event EventHandler<EventArgs> ChangesApplied;

        public event EventHandler SupportedLibrariesChanged;

        public event EventHandler ReferencedLibrariesChanged;

        /// <summary>
        /// Every folder below plc\FW_LIB that holds a complete library is loaded; each library is
        /// linked to the newest version of the same title.
        /// </summary>
        public override void Initialize()
        {
            string libraryRoot = Path.Combine(Path.GetDirectoryName(typeof(LibraryManagerComponent).Assembly.Location), "plc", "FW_LIB");
            if (Directory.Exists(libraryRoot))
            {
                foreach (string libraryPath in Directory.GetDirectories(libraryRoot))
                {
                    try
                    {
                        Library library = new Library(libraryPath);
                        library.PropertyChanged += new PropertyChangedEventHandler(this.Library_PropertyChanged);
                        this.libraries.Add(library);
                    }
                    catch (IOException)
                    {
                        // A folder without its .swl, .pou or resource dll is no library.
                    }
                }
            }

            foreach (Library library in this.libraries)
            {
                library.LatestVersionLibrary = this.libraries.Cast<Library>().Where(l => l.Title == library.Title).OrderByDescending(l => l.VersionNumber).First();
            }
        }

        public override void Terminate()
        {
            if (this.configurationDialog != null)
            {
                this.configurationDialog.Dispose();
                this.configurationDialog = null;
            }
        }

        /// <summary>
        /// OK makes the selected libraries the project's; Cancel takes back the selection.
        /// </summary>
        public void ShowManagementDialog()
        {
            if (this.configurationDialog == null)
            {
                // The dialog follows the manager's events from now on; its first list is built here.
                this.configurationDialog = new ConfigurationDialog(this);
                this.OnSupportedLibrariesChanged();
            }

            if (this.configurationDialog.ShowDialog() == DialogResult.OK)
            {
                foreach (Library library in this.libraries)
                {
                    library.IsReferencedInProject = library.IsSelected;
                }

                this.OnChangesApplied();
            }
            else
            {
                foreach (Library library in this.libraries)
                {
                    library.IsSelected = library.IsReferencedInProject || library.SupportByDevice == DeviceSupport.Full;
                }
            }
        }

        /// <summary>
        /// Offers the newer versions of the libraries the project references.
        /// </summary>
        public void ShowUpdateDialog(bool showImplicit)
        {
            this.ShowUpdateWizard(showImplicit, this.libraries.Cast<Library>().Where(library => library.IsReferencedInProject && library.IsUpdateAvailable).Select(library => new LibraryUpdateData(library)).ToList());
        }

        internal void ShowUpdateDialog(Library library)
        {
            this.ShowUpdateWizard(false, new[] { new LibraryUpdateData(library) });
        }

        /// <summary>
        /// Finish makes the project reference the chosen newer versions instead of the current ones;
        /// Cancel takes back the choice.
        /// </summary>
        private void ShowUpdateWizard(bool showImplicit, IList<LibraryUpdateData> updates)
        {
            using (UpdateWizard wizard = new UpdateWizard(showImplicit, updates))
            {
                bool finished = wizard.ShowDialog() == DialogResult.OK;
                foreach (LibraryUpdateData update in updates)
                {
                    if (finished && update.IsUpdateSelected)
                    {
                        update.CurrentLibrary.IsReferencedInProject = false;
                        update.CurrentLibrary.LatestVersionLibrary.IsReferencedInProject = true;
                    }
                    else
                    {
                        update.IsUpdateSelected = false;
                    }
                }

                if (finished)
                {
                    this.OnChangesApplied();
                }
            }
        }

        private void Library_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SupportByDevice")
            {
                this.OnSupportedLibrariesChanged();
            }
            else if (e.PropertyName == "IsReferencedInProject" && this.ReferencedLibrariesChanged != null)
            {
                this.ReferencedLibrariesChanged(this, EventArgs.Empty);
            }
        }

        private void OnSupportedLibrariesChanged()
        {
            if (this.SupportedLibrariesChanged != null)
            {
                this.SupportedLibrariesChanged(this, EventArgs.Empty);
            }
        }

        private void OnChangesApplied()
        {
            if (this.ChangesApplied != null)
            {
                this.ChangesApplied(this, EventArgs.Empty);
            }
        }
    }
}
