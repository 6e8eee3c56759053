/*
 * Binding list of libraries that adds lookup by unique name, while the base class supplies change
 * notifications for bound views.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Syritia.ST.CommonServices.LibraryManager;

namespace Syritia.ST.LibraryManagerImpl
{
    internal class LibraryCollection : BindingList<ILibraryData>, ILibraryCollection
    {
        public ILibraryData this[string uniqueLibraryName]
        {
            get
            {
                // Linear scan with ordinal, case-sensitive comparison that returns the first
                // match. No match throws KeyNotFoundException rather than returning null.
                ILibraryData library = null;
                foreach (var l in this)
                {
                    if (l.UniqueName == uniqueLibraryName)
                    {
                        library = l;
                        break;
                    }
                }

                if (library == null)
                {
                    throw new KeyNotFoundException();
                }

                return library;
            }
        }
    }
}
