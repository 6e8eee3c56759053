using System;
using System.Collections.Generic;
using System.IO;

namespace Syritia.FWUpdate
{
    /// <summary>
    /// A firmware package (.pud): the ids of the device it is made for and its firmware version,
    /// read from its "Label: value" header lines (Vendor-ID, Group-ID, Family-ID, Device-ID,
    /// FW-Version). Valid when the file can be read and names all four ids.
    /// </summary>
    internal class PudFile
    {
        private readonly Dictionary<string, string> header = new Dictionary<string, string>();

        internal PudFile(string path)
        {
            try
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int colon = line.IndexOf(':');
                    if (colon > 0)
                    {
                        this.header[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }

            this.Valid = this.header.ContainsKey("Vendor-ID") && this.header.ContainsKey("Group-ID") && this.header.ContainsKey("Family-ID") && this.header.ContainsKey("Device-ID");
        }

        internal bool Valid { get; private set; }

        internal string VendorID
        {
            get { return this.Value("Vendor-ID"); }
        }

        internal string GroupID
        {
            get { return this.Value("Group-ID"); }
        }

        internal string FamilyID
        {
            get { return this.Value("Family-ID"); }
        }

        internal string DeviceID
        {
            get { return this.Value("Device-ID"); }
        }

        internal string FWVersion
        {
            get { return this.Value("FW-Version"); }
        }

        /// <summary>
        /// Whether the package is made for the device with these ids (all four equal).
        /// </summary>
        internal bool IsCompatibleDevice(string vendorID, string groupID, string familyID, string deviceID)
        {
            return this.Valid && this.VendorID == vendorID && this.GroupID == groupID && this.FamilyID == familyID && this.DeviceID == deviceID;
        }

        private string Value(string label)
        {
            string value;
            return this.header.TryGetValue(label, out value) ? value : ResourceHelper.GetRessourceString("ID_STR_NOT_AVAILABLE");
        }
    }
}
