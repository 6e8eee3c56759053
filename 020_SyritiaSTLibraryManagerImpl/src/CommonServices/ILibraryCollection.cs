using System.Collections.Generic;

namespace Syritia.ST.CommonServices.LibraryManager
{
    /// <summary>
    /// The libraries, also found by their unique name.
    /// </summary>
    public interface ILibraryCollection : IEnumerable<ILibraryData>
    {
        ILibraryData this[string uniqueLibraryName] { get; }
    }
}
