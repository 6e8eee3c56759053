/*
 * Loads one library folder and keeps its selection state for data binding. The constructor needs
 * three files named after the folder: <name>Resources.dll for localized strings, <name>.swl for
 * title, version and last-change date, and <name>.pou listing the function blocks. A missing file
 * throws, while unreadable content falls back to defaults. FunctionBlock objects are created last,
 * because their constructor calls back into this library's path and resources.
 * IsReferencedInProject and SupportByDevice both push changes into IsSelected, and each property
 * raises PropertyChanged when its value changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using Syritia.ST.CommonServices.LibraryManager;

namespace Syritia.ST.LibraryManagerImpl
{
    internal class Library : ILibraryData, INotifyPropertyChanged
    {
        private DeviceSupport deviceSupport;
        private bool isReferenced;
        private bool isSelected;
        /// <summary>
        /// Filled once by the constructor, sorted by display name, and exposed as is through
        /// FunctionBlocks.
        /// </summary>
        private List<IFunctionBlockData> functionBlocks;
        /// <summary>
        /// Stays null when the resource assembly cannot be loaded. Every lookup then returns its
        /// fallback.
        /// </summary>
        private ResourceManager libraryResources;

        public string Title { get; private set; }

        public string UserFriendlyName { get; private set; }

        public string UniqueName { get; private set; }

        public Version VersionNumber { get; private set; }

        public DeviceSupport SupportByDevice
        {
            get
            {
                return this.deviceSupport;
            }

            set
            {
                if (this.deviceSupport != value)
                {
                    this.deviceSupport = value;

                    // None clears the selection and Full sets it. Any other value keeps the
                    // current selection, and this property's own event is raised after
                    // IsSelected's.
                    switch (this.deviceSupport)
                    {
                        case DeviceSupport.None:
                            this.IsSelected = false;
                            break;
                        case DeviceSupport.Full:
                            this.IsSelected = true;
                            break;
                    }

                    this.OnPropertyChanged(new PropertyChangedEventArgs("SupportByDevice"));
                }
            }
        }

        public bool IsReferencedInProject
        {
            get
            {
                return this.isReferenced;
            }

            set
            {
                if (this.isReferenced != value)
                {
                    this.isReferenced = value;
                    // Selection follows the reference state, so referencing a library selects it
                    // and removing the reference deselects it.
                    this.IsSelected = this.isReferenced;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsReferencedInProject"));
                }
            }
        }

        public DateTime LastChange { get; private set; }

        public IEnumerable<IFunctionBlockData> FunctionBlocks
        {
            get
            {
                return this.functionBlocks;
            }
        }

        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }

            set
            {
                if (this.isSelected != value)
                {
                    this.isSelected = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("IsSelected"));
                }
            }
        }

        public bool IsUpdateAvailable
        {
            get
            {
                // Compared by reference. The result is false only when LatestVersionLibrary points
                // at this very object, so it is also true while LatestVersionLibrary is null.
                return !Object.ReferenceEquals(this.LatestVersionLibrary, this);
            }
        }

        internal Library LatestVersionLibrary { get; set; }

        internal string AbsoluteLibraryPath { get; private set; }

        private Library()
        {
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="Exceptions lead to using fallback values.")]
        public Library(string libraryPath)
        {
            if(String.IsNullOrEmpty(libraryPath))
            {
                throw new ArgumentException("Library path must not be null or empty", "libraryPath");
            }

            if (!Directory.Exists(libraryPath))
            {
                throw new DirectoryNotFoundException("Library path not found");
            }

            this.SupportByDevice = DeviceSupport.None;
            this.functionBlocks = new List<IFunctionBlockData>();

            // UniqueName is the last path segment, for example "MotionLib" for ...\MotionLib.
            // Title starts as the same text and may be replaced by the swl CLASS entry.
            this.AbsoluteLibraryPath = Path.GetFullPath(libraryPath);
            this.UniqueName = Path.GetFileName(this.AbsoluteLibraryPath);
            this.Title = this.UniqueName;

            string resourceDll = Path.Combine(this.AbsoluteLibraryPath, this.UniqueName + "Resources.dll");
            if (File.Exists(resourceDll))
            {
                // A load failure is swallowed and leaves libraryResources null, so
                // UserFriendlyName then falls back to the folder-based title.
                try
                {
                    Assembly resourceAssembly = Assembly.LoadFrom(resourceDll);
                    this.libraryResources = new ResourceManager("Resources.Strings", resourceAssembly);
                }
                catch
                {
                }

                this.UserFriendlyName = GetStringFromLibraryResources("LibraryUserFriendlyName", this.Title);
            }
            else
            {
                throw new FileNotFoundException("Could not find library resource dll.", resourceDll);
            }
            // Read with the INI-style profile reader, section INIT. Without this file construction
            // stops, so no Library exists without version data.
            string swlFile = this.AbsoluteLibraryPath + "\\" + this.UniqueName + ".swl";
            if (File.Exists(swlFile))
            {
                this.Title = this.GetStringFromSwlFile("INIT", "CLASS", String.Empty);
                if (String.IsNullOrEmpty(this.Title))
                {
                    this.Title = this.UniqueName;
                }

                String libraryVersion = this.GetStringFromSwlFile("INIT", "VERSION", String.Empty);
                try
                {
                    // "2.1" becomes version 2.1. An empty or malformed value makes the Version
                    // constructor throw, which yields 0.0.
                    this.VersionNumber = new Version(libraryVersion.ToString());
                }
                catch
                {
                    this.VersionNumber = new Version(0, 0);
                }

                string changeDate = this.GetStringFromSwlFile("INIT", "LASTCHANGE", String.Empty);
                try
                {
                    // The fixed en-US culture keeps parsing independent of the machine's culture.
                    // Unparsable or empty text gives DateTime.MinValue.
                    this.LastChange = DateTime.Parse(changeDate, CultureInfo.CreateSpecificCulture("en-US"));
                }
                catch
                {
                    this.LastChange = DateTime.MinValue;
                }
            }
            else
            {
                throw new FileNotFoundException("Could not find library swl file.", swlFile);
            }

            List<IFunctionBlockData> functionBlocks = new List<IFunctionBlockData>();

            string pouFile = this.AbsoluteLibraryPath + "\\" + this.UniqueName + ".pou";
            if (File.Exists(pouFile))
            {
                foreach (string line in File.ReadAllLines(pouFile))
                {
                    // Empty entries are dropped, so consecutive tabs do not create empty fields.
                    // For "x\tTON\tPT=1" the fields are x, TON and PT=1. Lines with fewer than
                    // three fields are skipped.
                    string[] attributes = line.Split(new[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    if (attributes.Length < 3)
                    {
                        continue;
                    }

                    string entryName = attributes[1];
                    string entryType = attributes[2];
                    // Only entries whose third field is exactly "PT=1" become function blocks.
                    // Every other entry type is ignored.
                    if (entryType == "PT=1")
                    {
                        var fb = new FunctionBlock(entryName, this);
                        functionBlocks.Add(fb);
                    }
                }

                // The cast holds because the local list only receives FunctionBlock objects. The
                // sort uses the default culture-sensitive string comparison.
                this.functionBlocks.AddRange(functionBlocks.OrderBy(fb => ((FunctionBlock)fb).DisplayName));
            }
            else
            {
                throw new FileNotFoundException("Could not find library pou file.", pouFile);
            }
        }

        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        /// <summary>
        /// Returns fallback when no resources are loaded or when GetString yields null for a
        /// missing key.
        /// </summary>
        internal string GetStringFromLibraryResources(string name, string fallback)
        {
            string lib = fallback;
            if (this.libraryResources != null)
            {
                lib = this.libraryResources.GetString(name) ?? fallback;
            }

            return lib;
        }

        private string GetStringFromSwlFile(string section, string key, string defaultValue)
        {
            if (String.IsNullOrEmpty(section))
            {
                throw new ArgumentException("section is null or empty", "section");
            }

            if (String.IsNullOrEmpty(key))
            {
                throw new ArgumentException("key is null or empty", "key");
            }

            string retVal = defaultValue;

            // The path is rebuilt on every call. A missing file returns defaultValue without
            // calling the reader.
            string swlFile = this.AbsoluteLibraryPath + "\\" + this.UniqueName + ".swl";
            if (File.Exists(swlFile))
            {
                // The value is read into a 1024-character buffer.
                var value = new StringBuilder(1024);

                uint size = NativeMethods.GetPrivateProfileString(section, key, defaultValue, value, (uint)value.Capacity, swlFile);
                // A zero length means nothing was copied, so an empty value in the file is treated
                // like a missing key and defaultValue is returned.
                if (size > 0)
                {
                    retVal = value.ToString();
                }
            }

            return retVal;
        }

        public override string ToString()
        {
            // Produces, for example, "Motion v1.2 (MotionLib)".
            return String.Format(CultureInfo.CurrentUICulture, "{0} v{1} ({2})", this.Title, this.VersionNumber, this.UniqueName);
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
