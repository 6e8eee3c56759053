// Stand-in for the host's project signals: its variable list of the controller's inputs and outputs
// with their online values. One table, part of the host's core: the ToolBox's Signals group, the
// graphic editor (addresses, descriptions, online values) and the signal info view read it; the
// signal info view and the editor's debug dialog write its values.
namespace Host
{
    using System;
    using System.Collections.Generic;

    /// <summary>One of the host's signals.</summary>
    public class ProjectSignal
    {
        /// <summary>The host's signals.</summary>
        public static readonly List<ProjectSignal> Table = new List<ProjectSignal>
        {
            new ProjectSignal("EStop_1", "%IX0.0", "SAFEBOOL", "Emergency stop, channel 1", "TRUE", "Input", 1, "Safety controller"),
            new ProjectSignal("EStop_2", "%IX0.1", "SAFEBOOL", "Emergency stop, channel 2", "TRUE", "Input", 1, "Safety controller"),
            new ProjectSignal("Door_Closed", "%IX0.2", "SAFEBOOL", "Guard door closed", "FALSE", "Input", 2, "Remote I/O"),
            new ProjectSignal("Motor_Enable", "%QX0.0", "SAFEBOOL", "Drive enable", "FALSE", "Output", 1, "Safety controller"),
            new ProjectSignal("Lamp_Ready", "%QX0.1", "BOOL", "Ready lamp", "FALSE", "Output", 2, "Remote I/O"),
            new ProjectSignal("Fault_Report", "%QB1", "BYTE", "Fault report to the line controller", "0", "NotifyOutput", 1, "Safety controller"),
        };

        public readonly string Name, Address, DataType, Description, Type, Device;
        public readonly int DevicePosition;

        public ProjectSignal(string name, string address, string dataType, string description, string value, string type, int devicePosition, string device)
        {
            this.Name = name;
            this.Address = address;
            this.DataType = dataType;
            this.Description = description;
            this.Value = value;
            this.Type = type;
            this.DevicePosition = devicePosition;
            this.Device = device;
        }

        /// <summary>The controller's value (BOOL as TRUE or FALSE).</summary>
        public string Value { get; set; }

        public bool Safe => this.DataType.StartsWith("SAFE", StringComparison.Ordinal);

        /// <summary>The signal of that name or address, else null.</summary>
        public static ProjectSignal Find(string nameOrAddress) => Table.Find(s => s.Name == nameOrAddress || s.Address == nameOrAddress);
    }
}
