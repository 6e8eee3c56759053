using System.Diagnostics;

namespace Syritia.ST.EasySimPrint
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Syritia.ST.EasySimPrint.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }

                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }

            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up the localized add-in description.
        /// </summary>
        internal static string MwtAddInDescription
        {
            get
            {
                return ResourceManager.GetString("MwtAddInDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up the localized add-in vendor.
        /// </summary>
        internal static string MwtAddInVendor
        {
            get
            {
                return ResourceManager.GetString("MwtAddInVendor", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up the localized text printed when no data is available.
        /// </summary>
        internal static string NoSimulationDataAvailable
        {
            get
            {
                return ResourceManager.GetString("NoSimulationDataAvailable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up the localized print name.
        /// </summary>
        internal static string PrintName
        {
            get
            {
                return ResourceManager.GetString("PrintName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up the localized step format.
        /// </summary>
        internal static string StepFormat
        {
            get
            {
                return ResourceManager.GetString("StepFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up the localized signal table header.
        /// </summary>
        internal static string TableHeaderSignal
        {
            get
            {
                return ResourceManager.GetString("TableHeaderSignal", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up the localized step table header.
        /// </summary>
        internal static string TableHeaderStep
        {
            get
            {
                return ResourceManager.GetString("TableHeaderStep", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up the localized time table header.
        /// </summary>
        internal static string TableHeaderTime
        {
            get
            {
                return ResourceManager.GetString("TableHeaderTime", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up the localized type table header.
        /// </summary>
        internal static string TableHeaderType
        {
            get
            {
                return ResourceManager.GetString("TableHeaderType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up the localized time format.
        /// </summary>
        internal static string TimeFormat
        {
            get
            {
                return ResourceManager.GetString("TimeFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up the localized text for an undefined value.
        /// </summary>
        internal static string UndefinedValue
        {
            get
            {
                return ResourceManager.GetString("UndefinedValue", resourceCulture);
            }
        }
    }
}
