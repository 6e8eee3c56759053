/*
 * Wraps a library that has a newer version, for display and choice in an update list. Names and
 * versions are read live from the wrapped Library and its LatestVersionLibrary. Choosing the
 * update moves the selection between the current library and the latest one.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Syritia.ST.LibraryManagerImpl
{
    internal class LibraryUpdateData
    {
        private Library updateableLibrary;

        public string LibraryName
        {
            get
            {
                return this.updateableLibrary.UserFriendlyName;
            }
        }

        public Version CurrentVersion
        {
            get
            {
                return this.updateableLibrary.VersionNumber;
            }
        }

        public Version LatestVersion
        {
            get
            {
                // Gives 0.0 while no latest library is set. That can happen here, because
                // IsUpdateAvailable is also true when LatestVersionLibrary is null.
                Version latestVersion = new Version(0, 0);
                if (this.updateableLibrary.LatestVersionLibrary != null)
                {
                    latestVersion = this.updateableLibrary.LatestVersionLibrary.VersionNumber;
                }

                return latestVersion;
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Property is used by automated data binding.")]
        public bool IsUpdateSelected
        {
            get
            {
                bool retVal = false;

                if (this.updateableLibrary.LatestVersionLibrary != null)
                {
                    retVal = this.updateableLibrary.LatestVersionLibrary.IsSelected;
                }

                return retVal;
            }

            set
            {
                // Selection is moved rather than added. Setting true selects the latest library
                // and deselects the current one, and false does the reverse. Without a latest
                // library the setter does nothing and the getter returns false.
                if (this.updateableLibrary.LatestVersionLibrary != null)
                {
                    this.updateableLibrary.LatestVersionLibrary.IsSelected = value;
                    this.updateableLibrary.IsSelected = !value;
                }
            }
        }

        public Library CurrentLibrary
        {
            get
            {
                return this.updateableLibrary;
            }
        }

        private LibraryUpdateData()
        {
        }

        public LibraryUpdateData(Library library)
        {
            if (library == null)
            {
                throw new ArgumentNullException("library");
            }

            // Only libraries whose LatestVersionLibrary is not themselves are accepted.
            if (!library.IsUpdateAvailable)
            {
                throw new ArgumentException("No update available.", "library");
            }

            this.updateableLibrary = library;
        }
    }
}
