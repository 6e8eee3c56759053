/*
 * Shows the libraries offered by a LibraryManagerComponent in one grid and the function blocks of
 * the selected library in a second grid. The constructor subscribes to the manager's
 * supported-libraries and referenced-libraries change events, and both rebuild the library list
 * through UpdateCategories. Load binds each grid to its BindingList, so later Clear and Add calls
 * appear without rebinding. When binding completes, each row's update link and tick box are
 * adjusted to the library's update state, and clicking the link passes the library to the
 * manager's update dialog. OK and Paint both ask the security manager for library-management
 * authorization.
 */
using Syritia.ST.CommonServices.LibraryManager;
using Syritia.ST.LibraryManagerImpl.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Syritia.ST.LibraryManagerImpl.UserInterface
{
    public partial class ConfigurationDialog : Form
    {
        /// <summary>
        /// Source of the library list and of the update dialog; set once by the public constructor,
        /// which rejects null.
        /// </summary>
        private LibraryManagerComponent libraryManager;

        /// <summary>
        /// Libraries shown in categoryGrid, rebuilt in place by UpdateCategories so the same list
        /// stays bound.
        /// </summary>
        private BindingList<Library> visibleLibraries;

        /// <summary>
        /// Function blocks of the currently selected library, emptied and refilled on every
        /// selection change.
        /// </summary>
        private BindingList<FunctionBlock> visibleFunctionBlocks;

        /// <summary>
        /// Kept private so that every dialog is built with a library manager.
        /// </summary>
        private ConfigurationDialog()
        {
            // Empty
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigurationDialog(LibraryManagerComponent libraryManager)
        {
            if (libraryManager == null)
            {
                throw new ArgumentNullException("libraryManager");
            }

            this.InitializeComponent();

            // Columns come only from the designer, whose DataPropertyName values pick the bound
            // properties; auto-generation would add extra columns for the other properties.
            this.categoryGrid.AutoGenerateColumns = false;
            this.functionBlockGrid.AutoGenerateColumns = false;

            this.visibleLibraries = new BindingList<Library>();
            this.visibleFunctionBlocks = new BindingList<FunctionBlock>();

            this.libraryManager = libraryManager;
            // Nothing else fills the library list, so it stays empty until one of these two events
            // fires.
            this.libraryManager.SupportedLibrariesChanged += new EventHandler(this.libraryManager_SupportedLibrariesChanged);
            this.libraryManager.ReferencedLibrariesChanged += new EventHandler(this.libraryManager_ReferencedLibrariesChanged);
        }

        #region Events

        private void ConfigurationDialog_Load(object sender, EventArgs e)
        {
            // UpdateCategories also assigns the category grid's source, so that grid is bound by
            // whichever of the two runs first.
            this.categoryGrid.DataSource = this.visibleLibraries;
            this.functionBlockGrid.DataSource = this.visibleFunctionBlocks;
        }

        #region LibraryManager related

        private void libraryManager_SupportedLibrariesChanged(object sender, EventArgs e)
        {
            this.UpdateCategories();
        }

        private void libraryManager_ReferencedLibrariesChanged(object sender, EventArgs e)
        {
            this.UpdateCategories();
        }

        #endregion LibraryManager related

        #region DataGridView events

        private void categoryGrid_SelectionChanged(object sender, EventArgs e)
        {
            // Layout is suspended while the function-block list is emptied and refilled one item
            // at a time.
            this.SuspendLayout();

            this.visibleFunctionBlocks.Clear();

            // MultiSelect is off, so at most one row is selected; with none selected the
            // function-block grid stays empty.
            if (this.categoryGrid.SelectedRows.Count >= 1)
            {
                Library selectedCategory = this.categoryGrid.SelectedRows[0].DataBoundItem as Library;

                if (selectedCategory != null)
                {
                    foreach (FunctionBlock fb in selectedCategory.FunctionBlocks)
                    {
                        this.visibleFunctionBlocks.Add(fb);
                    }
                }
            }

            this.ResumeLayout();
        }

        private void categoryGrid_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            DataGridViewLinkCell linkCell;
            Library lib;
            // Column 1 is the update link column and column 2 the selection tick box, following
            // the order in which the designer adds them.
            foreach (DataGridViewRow row in this.categoryGrid.Rows)
            {
                lib = row.DataBoundItem as Library;
                if (lib != null)
                {
                    if (lib.IsUpdateAvailable)
                    {
                        // Only rows with an update keep their link cell, and that cell gets the
                        // link text from the resources.
                        linkCell = row.Cells[1] as DataGridViewLinkCell;
                        if (linkCell != null)
                        {
                            linkCell.Value = Resources.UpdateLinkText;
                        }
                    }
                    else
                    {
                        // Update link text cell should not be shown if there is no update present.
                        row.Cells[1] = new DataGridViewTextBoxCell();
                    }

                    // A custom library should always be enabled for selection, whereas, other ones should be updated to the latest version to be able to be selected.
                    if (lib.SupportByDevice == DeviceSupport.ManuallySelectableLibrary)
                    {
                        // A manually selectable library can always be ticked; any other library
                        // stays read-only here while an update is available.
                        row.Cells[2].ReadOnly = false;
                    }
                    else
                    {
                        row.Cells[2].ReadOnly = lib.IsUpdateAvailable;
                    }
                }
            }
        }

        private void categoryGrid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex -1 is the header row; the update check below is still needed because rows
            // without an update hold a plain text cell in this column.
            if (e.ColumnIndex == 1 && e.RowIndex >= 0)
            {
                Library lib = this.categoryGrid.Rows[e.RowIndex].DataBoundItem as Library;

                if (lib != null && lib.IsUpdateAvailable)
                {
                    this.TriggerUpdateWizard(lib);
                }
            }
        }

        private void TriggerUpdateWizard(Library libraryToUpdate)
        {
            if (libraryToUpdate == null)
            {
                throw new ArgumentNullException("libraryToUpdate");
            }

            libraryManager.ShowUpdateDialog(libraryToUpdate);
        }
        #endregion DataGridView events

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Syritia.SecurityManager.ISecurityManager securityManager = Syritia.UtlCLibServiceProvider.UtlSecurityManager.ServiceProvider.GetService(typeof(Syritia.SecurityManager.ISecurityManager))
                                                                           as Syritia.SecurityManager.ISecurityManager;
            // Starts at NoAuthorization, so a missing security manager counts as unauthorized and
            // the dialog returns Cancel.
            Syritia.SecurityManager.Authorization authorization = Syritia.SecurityManager.Authorization.NoAuthorization;

            if (securityManager != null)
            {
                securityManager.GetAuthorization(Syritia.SecurityManager.RequestedActivity.LibraryManagement, out authorization);
            }

            // Only AllAuthorized yields OK; any lesser level closes the dialog exactly as Cancel
            // would.
            if (authorization == Syritia.SecurityManager.Authorization.AllAuthorized)
            {
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
            }

            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void ConfigurationDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Opens help for this window's handle with a fixed topic number.
            NativeMethods.ShowHelp(this.Handle, 19538);
        }

        private void ConfigurationDialog_Paint(object sender, PaintEventArgs e)
        {
            // Authorization is queried on every repaint, so the OK button follows changes in the
            // user's rights the next time the form is painted.
            Syritia.SecurityManager.ISecurityManager securityManager = Syritia.UtlCLibServiceProvider.UtlSecurityManager.ServiceProvider.GetService(typeof(Syritia.SecurityManager.ISecurityManager))
                                                                           as Syritia.SecurityManager.ISecurityManager;
            Syritia.SecurityManager.Authorization authorization = Syritia.SecurityManager.Authorization.NoAuthorization;

            if (securityManager != null)
            {
                securityManager.GetAuthorization(Syritia.SecurityManager.RequestedActivity.LibraryManagement, out authorization);
            }

            if (authorization == Syritia.SecurityManager.Authorization.AllAuthorized)
            {
                this.buttonOK.Enabled = true;
            }
            else
            {
                this.buttonOK.Enabled = false;
            }
        }

        #endregion Events

        /// <summary>
        /// Rebuilds visibleLibraries with one entry per title, or several when several versions of
        /// a title are referenced in the project. Sorting by descending version before grouping
        /// keeps each group in that order, so First picks the newest eligible version.
        /// </summary>
        private void UpdateCategories()
        {
            this.visibleLibraries.Clear();
            IEnumerable<IGrouping<string, Syritia.ST.CommonServices.LibraryManager.ILibraryData>> groups =
                (from library in libraryManager.AvailableLibraries
                 orderby library.VersionNumber descending
                 group library by library.Title);
            foreach (var group in groups)
            {
                // If any version of a title is referenced, every referenced version is listed and
                // the unreferenced ones are hidden.
                if (group.Any(lib => lib.IsReferencedInProject))
                {
                    // Each element must be a Library, since this loop and the cast below convert
                    // to that type.
                    foreach (Library library in group)
                    {
                        if (library.IsReferencedInProject)
                        {
                            this.visibleLibraries.Add(library);
                        }
                    }
                }
                else
                {
                    // Example: versions 3, 2 and 1 of a title, none referenced, 3 unsupported and
                    // 2 supported; the filter keeps 2 and 1, and 2 is added. A title with no
                    // supported or manually selectable version is left out.
                    var filteredList = group.Where(lib => lib.SupportByDevice == DeviceSupport.Supported || lib.SupportByDevice == DeviceSupport.ManuallySelectableLibrary);
                    if (filteredList.Count() >= 1)
                    {
                        this.visibleLibraries.Add((Library)filteredList.First());
                    }
                }
            }
            // Binds the grid to the rebuilt list; Load binds the same list, so the order of the
            // two does not matter.
            this.categoryGrid.DataSource = this.visibleLibraries;
        }
    }
}
