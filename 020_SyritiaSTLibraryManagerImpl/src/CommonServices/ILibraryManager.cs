using System;
using System.Collections.Generic;

namespace Syritia.ST.CommonServices.LibraryManager
{
    /// <summary>
    /// The library manager service: the function-block libraries found, the ones the project uses
    /// and the dialogs that change them.
    /// </summary>
    public interface ILibraryManager
    {
        ILibraryCollection AvailableLibraries { get; }

        /// <summary>
        /// Unique names of the libraries the project uses.
        /// </summary>
        IEnumerable<string> SelectedLibraries { get; }

        /// <summary>
        /// Raised after the libraries the project uses were changed by a dialog.
        /// </summary>
        event EventHandler<EventArgs> ChangesApplied;

        void ShowUpdateDialog(bool showImplicit);

        void ShowManagementDialog();
    }
}
