namespace Syritia.ST.EasySimPrint
{
    using System;
    using System.Xml.Linq;

    /// <summary>
    /// A simulated input or output signal (SIMIO) with the group (IOGroup) it belongs to.
    /// </summary>
    internal class Signal
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Signal"/> class.
        /// </summary>
        /// <param name="signal">The SIMIO element.</param>
        /// <param name="group">The IOGroup element of the signal.</param>
        public Signal(XElement signal, XElement group)
        {
            this.Name = signal.Attribute("Name").Value;
            this.Type = group.Attribute("Name").Value;
        }

        /// <summary>
        /// Gets the name of the signal.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the type of the signal: the name of its group.
        /// </summary>
        public string Type { get; private set; }

        /// <summary>
        /// Gets the value that a sequence step holds as a byte string (hexadecimal digits, most
        /// significant byte first); an empty string holds no value.
        /// </summary>
        public object GetValueFromByteString(string byteString)
        {
            if (string.IsNullOrEmpty(byteString))
            {
                return null;
            }

            return Convert.ToUInt64(byteString, 16);
        }
    }
}
