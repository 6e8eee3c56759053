namespace Syritia.ST.PsrErrorStateImpl.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Syritia.ST.PsrErrorStateImpl.Resources.Strings", typeof(Strings).Assembly);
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
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connecting to {0}....
        /// </summary>
        internal static string ID_STR_ACTION_CONNECT {
            get {
                return ResourceManager.GetString("ID_STR_ACTION_CONNECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reading the error state of {0}....
        /// </summary>
        internal static string ID_STR_ACTION_READ_INFO_MASTER {
            get {
                return ResourceManager.GetString("ID_STR_ACTION_READ_INFO_MASTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reading the error state of the I/O module at address {0} ({1} I/O modules)....
        /// </summary>
        internal static string ID_STR_ACTION_READ_INFO_SLAVE {
            get {
                return ResourceManager.GetString("ID_STR_ACTION_READ_INFO_SLAVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reading the I/O module addresses from {0}....
        /// </summary>
        internal static string ID_STR_ACTION_READ_SLAVE_ADDRESSES {
            get {
                return ResourceManager.GetString("ID_STR_ACTION_READ_SLAVE_ADDRESSES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reconnecting to {0}....
        /// </summary>
        internal static string ID_STR_ACTION_RECONNECT {
            get {
                return ResourceManager.GetString("ID_STR_ACTION_RECONNECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resetting {0}....
        /// </summary>
        internal static string ID_STR_ACTION_RESET {
            get {
                return ResourceManager.GetString("ID_STR_ACTION_RESET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finish.
        /// </summary>
        internal static string ID_STR_BUTTON_FINISH {
            get {
                return ResourceManager.GetString("ID_STR_BUTTON_FINISH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to the safety module.
        /// </summary>
        internal static string ID_STR_DEVICE_NAME_MASTER {
            get {
                return ResourceManager.GetString("ID_STR_DEVICE_NAME_MASTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The device did not answer. Check the connection and try again..
        /// </summary>
        internal static string ID_STR_ERROR_MESSAGE {
            get {
                return ResourceManager.GetString("ID_STR_ERROR_MESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown error.
        /// </summary>
        internal static string ID_STR_ERROR_MESSAGE_UNKNOWN_ERROR {
            get {
                return ResourceManager.GetString("ID_STR_ERROR_MESSAGE_UNKNOWN_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connecting.
        /// </summary>
        internal static string ID_STR_HEADLINE_CONNECT {
            get {
                return ResourceManager.GetString("ID_STR_HEADLINE_CONNECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diagnosis information.
        /// </summary>
        internal static string ID_STR_HEADLINE_DIAGNOSE_INFO {
            get {
                return ResourceManager.GetString("ID_STR_HEADLINE_DIAGNOSE_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resetting the device.
        /// </summary>
        internal static string ID_STR_HEADLINE_DISCONNECT {
            get {
                return ResourceManager.GetString("ID_STR_HEADLINE_DISCONNECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        internal static string ID_STR_HEADLINE_ERROR {
            get {
                return ResourceManager.GetString("ID_STR_HEADLINE_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device diagnosis.
        /// </summary>
        internal static string ID_STR_HEADLINE_WELCOME {
            get {
                return ResourceManager.GetString("ID_STR_HEADLINE_WELCOME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown module.
        /// </summary>
        internal static string ID_STR_INITIAL_DEVICE_NAME {
            get {
                return ResourceManager.GetString("ID_STR_INITIAL_DEVICE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No diagnosis information stored.
        /// </summary>
        internal static string ID_STR_NO_DIAGNOSE_INFORMATION_STORED {
            get {
                return ResourceManager.GetString("ID_STR_NO_DIAGNOSE_INFORMATION_STORED", resourceCulture);
            }
        }
    }
}
