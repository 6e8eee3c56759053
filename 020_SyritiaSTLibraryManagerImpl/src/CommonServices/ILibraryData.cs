using System;
using System.Collections.Generic;

namespace Syritia.ST.CommonServices.LibraryManager
{
    /// <summary>
    /// One version of a function-block library. The host sets what the device supports and what
    /// the project references.
    /// </summary>
    public interface ILibraryData
    {
        string Title { get; }

        string UserFriendlyName { get; }

        string UniqueName { get; }

        Version VersionNumber { get; }

        DeviceSupport SupportByDevice { get; set; }

        bool IsReferencedInProject { get; set; }

        DateTime LastChange { get; }

        IEnumerable<IFunctionBlockData> FunctionBlocks { get; }

        bool IsSelected { get; set; }

        bool IsUpdateAvailable { get; }
    }
}
