using System;
using System.Collections.Generic;
using System.Text;
using System.Resources;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace Syritia.ST.Graphic.GraphicEditorBase
{
    /// <summary>
    /// <para>This class provides resource strings to graph editors and controls.</para>
    /// </summary>
    internal class GraphicResourceService
    {
        /// <summary>
        /// Keyed by resource system name; stays null until the first AddResource call, so lookups
        /// before then throw.
        /// </summary>
        private Dictionary<String, ResourceManager> resManagers;
        CultureInfo currentCultureInfo = null;

        /// <summary>
        /// Add a resource
        /// </summary>
        /// <param name="resource">The resource to add</param>
        /// <param name="resourceSystemName">The name of the resource system</param>
        internal void AddResource(ResourceManager resource, String resourceSystemName)
        {
            if (currentCultureInfo == null)
            {
                // The UI culture is captured once, on the first add, and used for every later
                // lookup even if the thread culture changes.
                currentCultureInfo = Thread.CurrentThread.CurrentUICulture;
            }

            if (resManagers == null)
            {
                resManagers = new Dictionary<String, ResourceManager>();
            }

            // A manager already registered under any name, or a name already taken, is silently
            // ignored rather than replaced.
            if (resManagers.ContainsValue(resource) == false
                 && resManagers.ContainsKey(resourceSystemName) == false)
            {
                resManagers.Add(resourceSystemName, resource);
            }
        }

        /// <summary>
        /// Remove a resource
        /// </summary>
        /// <param name="resourceSystemName">The name of the resource to remove</param>
        internal void RemoveResource(String resourceSystemName)
        {
            if (string.IsNullOrEmpty(resourceSystemName))
            {
                // Null and empty names are rejected; a name that is not registered is simply
                // ignored.
                throw new ArgumentException(resourceSystemName);
            }
            
            if (resManagers.ContainsKey(resourceSystemName))
            {
              resManagers.Remove(resourceSystemName);
            }
        }

      internal String GetString(string name, string resourceSystemName)
      {
        string value = String.Empty;
        // The indexer throws KeyNotFoundException for an unknown name, so the null check below
        // only covers a null manager stored under a known name.
        ResourceManager res = resManagers[resourceSystemName];

        if (res != null)
          value = res.GetString(name, currentCultureInfo);    

        return value;
      }


      /// <summary>
    /// Gets the value of the string resource that is associated with the specified name.
    /// </summary>
    internal String GetString(string name)
    {

      if (String.IsNullOrEmpty(name))
        return String.Empty;

      string value = String.Empty;

      // Managers are searched in dictionary order and the first non-empty value wins, so two
      // systems defining the same name depend on that order.
      foreach (string system in resManagers.Keys)
      {
        ResourceManager res = resManagers[system];
        value = res.GetString(name, currentCultureInfo);
        if(!String.IsNullOrEmpty(value))
        {
          break;
        }
      }

      // Returns the last lookup result, which is null or empty when no manager has the name.
      return value;
    }

    /// <summary>
    /// Checks whether this Resource Service contains a specific resource manager by its name.
    /// </summary>
    /// <param name="resourceSystemName">The name or SystemName of the resource manager</param>
    /// <returns>True, if the resource manager with the specified name is contained. False otherwise.</returns>
    internal bool ContainsResource(string resourceSystemName)
    {
        // Safe to call before any resource has been added.
        return (resManagers != null && resManagers.ContainsKey(resourceSystemName));
    }
    }

}
