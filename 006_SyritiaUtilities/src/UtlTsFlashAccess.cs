using System;
using System.Collections.Generic;
using Syritia.Utilities.Properties;

namespace Syritia.Utilities
{
    /// <summary>
    /// Provide access to the the ts-flash application
    /// </summary>
    internal class UtlTsFlashAccess : ITsFlashAccess
    {
        /// <summary>
        /// Holds the identifier of the current device
        /// </summary>
        private uint currentDeviceID = UInt32.MaxValue;

        /// <summary>
        /// Holds the instance of ts-flash accessor
        /// </summary>
        private TsFlashAccess tsFlashAccess;

        #region ITsFlashAccess Members

        /// <summary>
        /// Get the Vendor id of the device that is currently attached to the bootloader port
        /// </summary>
        public string VendorID
        {
            get 
            {
                // Until Init creates the accessor, every getter returns the not-available text.
                string vendor = Resources.ID_STR_NOT_AVAILABLE;
                if (this.tsFlashAccess != null)
                {
                    vendor = this.tsFlashAccess.VendorID;
                }
                return vendor;
            }
        }

        /// <summary>
        /// Get the group id of the device that is currently attached to the bootloader port
        /// </summary>
        public string GroupID
        {
            get 
            {
                string group = Resources.ID_STR_NOT_AVAILABLE;
                if (this.tsFlashAccess != null)
                {
                    group = this.tsFlashAccess.GroupID;
                }
                return group;
            }
        }

        /// <summary>
        /// Get the family id of the device that is currently attached to the bootloader port
        /// </summary>
        public string FamilyID
        {
            get 
            {
                string family = Resources.ID_STR_NOT_AVAILABLE;
                if (this.tsFlashAccess != null)
                {
                    family = this.tsFlashAccess.FamilyID;
                }
                return family;
            }
        }

        /// <summary>
        /// Get the device id of the device that is currently attached to the bootloader port
        /// </summary>
        public string DeviceID
        {
            get 
            {
                string device = Resources.ID_STR_NOT_AVAILABLE;
                if (this.tsFlashAccess != null)
                {
                    device = this.tsFlashAccess.DeviceID;
                }
                return device;
            }
        }

        /// <summary>
        /// Get the firmware version of the first microcontroller of the device that is currently
        /// attached to the bootloader port
        /// </summary>
        public string FWVersion1
        {
            get 
            {
                string fwVersion1 = Resources.ID_STR_NOT_AVAILABLE;
                if (this.tsFlashAccess != null)
                {
                    fwVersion1 = this.tsFlashAccess.FWVersion1;
                }
                return fwVersion1;
            }
        }

        /// <summary>
        /// Get the firmware version of the second microcontroller of the device that is currently
        /// attached to the bootloader port
        /// </summary>
        public string FWVersion2
        {
            get 
            {
                string fwVersion2 = Resources.ID_STR_NOT_AVAILABLE;
                if (this.tsFlashAccess != null)
                {
                    fwVersion2 = this.tsFlashAccess.FWVersion2;
                }
                return fwVersion2;
            }
        }

        /// <summary>
        /// Gets the device identifier for the current bootloader connection.
        /// </summary>
        /// <value>The device ID bootloader connection.</value>
        /// <since version="1.0.6">
        /// This method has been added.
        /// </since>
        public uint DeviceIDBootloaderConnection
        {
            get
            {
                // This is UInt32.MaxValue until the first Init call.
                return this.currentDeviceID;
            }
        }

        /// <summary>
        /// Get the list of addresses of the connected slaves
        /// </summary>
        public IEnumerable<string> SlavesAddressList
        {
            get 
            {
                // Before Init this is an empty list. Afterwards it is the accessor's own list, not
                // a copy, and each slave parse refills it.
                IEnumerable<string> slavesAddressList = new List<string>();
                if (this.tsFlashAccess != null)
                {
                    slavesAddressList = this.tsFlashAccess.SlavesAddressList;
                }
                return slavesAddressList;
            }
        }

        /// <summary>
        /// Get the error code of the channel 1 device(master/slave) 
        /// </summary>
        public string ErrorCodeChannel1
        {
            get 
            {
                string errorCodeChannel1 = Resources.ID_STR_NOT_AVAILABLE;
                if (this.tsFlashAccess != null)
                {
                    errorCodeChannel1 = this.tsFlashAccess.ErrorCodeChannel1;
                }
                return errorCodeChannel1;
            }
        }

        /// <summary>
        /// Get the error code of the channel 2 device(master/slave) 
        /// </summary>
        public string ErrorCodeChannel2
        {
            get 
            {
                string errorCodeChannel2 = Resources.ID_STR_NOT_AVAILABLE;
                if (this.tsFlashAccess != null)
                {
                    errorCodeChannel2 = this.tsFlashAccess.ErrorCodeChannel2;
                }
                return errorCodeChannel2; 
            }
        }

        /// <summary>
        /// Start the bootloader connection
        /// </summary>
        /// <param name="comString">A string that represents the port to use for the bootloader connection</param>
        public void ConnectToBootloader(string comString)
        {
            // Every operation throws until Init has been called.
            if(this.tsFlashAccess == null)
            {
                throw new System.MemberAccessException("this.tsFlashAccess");
            }
            this.tsFlashAccess.ConnectToBootloader(comString);
        }

        /// <summary>
        /// Get the hardware information of the device that is currently attached to the bootloader port
        /// </summary>
        public void ReadHardwareInfo()
        {
            if(this.tsFlashAccess == null)
            {
                throw new System.MemberAccessException("this.tsFlashAccess");
            }
            this.tsFlashAccess.ReadHardwareInfo();
        }

        /// <summary>
        /// Update the firmware of the device that is currently attached to the bootloader port
        /// </summary>
        /// <param name="pudPath">The path to the .pud file containing the firmware image</param>
        public void UpdateFirmware(string pudPath)
        {
            if(this.tsFlashAccess == null)
            {
                throw new System.MemberAccessException("this.tsFlashAccess");
            }
            this.tsFlashAccess.UpdateFirmware(pudPath);
        }

        /// <summary>
        /// Format the confstick that is currently attached to the bootloader port
        /// </summary>
        public void FormatConfstick()
        {
            if(this.tsFlashAccess == null)
            {
                throw new System.MemberAccessException("this.tsFlashAccess");
            }
            this.tsFlashAccess.FormatConfstick();
        }

        /// <summary>
        /// Create a system reset of the device that is currently attached to the bootloader port
        /// </summary>
        public void ResetPsr()
        {
            if(this.tsFlashAccess == null)
            {
                throw new System.MemberAccessException("this.tsFlashAccess");
            }
            this.tsFlashAccess.ResetPsr();
        }

        /// <summary>
        /// Describes the Init operation
        /// </summary>
        /// <param name="currentDeviceId">The currentDeviceId parameter</param>
        public void Init(uint currentDeviceId)
        {
            // A new accessor is created on the first call and whenever the id changes. That drops
            // the parsed values and the port, so a Connect call is needed again. Passing the same
            // id keeps the existing accessor.
            if(this.tsFlashAccess == null)
            {
                this.tsFlashAccess = new TsFlashAccess(currentDeviceId, TSFlashCallback);
            }
            else if (this.currentDeviceID != currentDeviceId)
            {
                // The replaced accessor stays bound to TSFlashCallback, so a command still running
                // on it also raises OperationFinished.
                this.tsFlashAccess = new TsFlashAccess(currentDeviceId, TSFlashCallback);
            }
            this.currentDeviceID = currentDeviceId;
        }

        #endregion

        /// <summary>
        /// The event that is raised when a ts-flash commandline process is finished
        /// </summary>
        public event EventHandler<TsFlashEventArgs> OperationFinished;

        /// <summary>
        /// Start the bootloader connection
        /// </summary>
        /// <param name="comString">A string that represents the port to use for the bootloader connection</param>
        public void ConnectToSlaveBootloader(string comString)
        {
            if(this.tsFlashAccess == null)
            {
                throw new System.MemberAccessException("this.tsFlashAccess");
            }
            this.tsFlashAccess.ConnectToSlaveBootloader(comString);
        }

        /// <summary>
        /// Clears all event subscriptions.
        /// </summary>
        public void ClearOperationFinishedEvents()
        {
            // Removes every subscriber, including those added by other callers.
            this.OperationFinished = null;
        }

        internal void TSFlashCallback(object sender, TsFlashEventArgs e)
        {
            // Runs on the thread-pool thread that finished the command, and reports this wrapper
            // as the sender, not the inner accessor.
            if (OperationFinished != null)
            {
                OperationFinished(this, e);
            }
        }
    }
}
