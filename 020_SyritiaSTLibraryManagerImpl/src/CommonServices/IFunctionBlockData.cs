/*
 * Exposes read-only data for one library function block: its title, version, icon, instance name
 * prefix, display name, and whether it replaces a standard type.
 */
using System;
using System.Drawing;

namespace Syritia.ST.CommonServices.LibraryManager
{
    /// <summary>
    /// A function block of a library.
    /// </summary>
    public interface IFunctionBlockData
    {
        string Title { get; }

        Version VersionNumber { get; }

        bool ReplacesStandardType { get; }

        string ReplacedTypeName { get; }

        string InstanceNamePrefix { get; }

        Image Icon { get; }

        string DisplayName { get; }
    }
}
