namespace Syritia.ST.EasySimPrint
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// Represents a logical container of data from standard IO file.
    /// </summary>
    internal class EasySimData
    {
        /// <summary>
        /// Holds grid views with data representation of sequences from EasySim.
        /// </summary>
        private List<EasySimPrintingGridView> sequences;

        /// <summary>
        /// Holds the complete list of all available signals.
        /// </summary>
        private List<Signal> signals;

        /// <summary>
        /// Gets the available sequences of data rows.
        /// </summary>
        public IEnumerable<EasySimPrintingGridView> Sequences
        {
            get { return this.sequences; }
        }

        /// <summary>
        /// Gets the list of all available signals.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Property is read by the printing grid view.")]
        public IEnumerable<Signal> Signals
        {
            get { return this.signals; }
        }

        /// <summary>
        /// Initializes a new, empty instance of the <see cref="EasySimData"/> class.
        /// </summary>
        public EasySimData()
        {
            this.signals = new List<Signal>();
            this.sequences = new List<EasySimPrintingGridView>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasySimData"/> class.
        /// </summary>
        /// <param name="path">
        /// The path to standard IO file from which data will be obtained.
        /// </param>
        public EasySimData(string path)
        {
            XDocument document = XDocument.Load(path);
            // Each SIMIO element is paired with every IOGroup sharing its GroupID, so a signal
            // without a matching group is dropped and one matching two groups appears twice. A
            // missing GroupID attribute throws a NullReferenceException.
            var selectedSignals = document.Descendants("SIMIO").Join(document.Descendants("IOGroup"), signal => signal.Attribute("GroupID").Value, signalGroup => signalGroup.Attribute("GroupID").Value, (signal, signalGroup) => new Signal(signal, signalGroup));
            this.signals = selectedSignals.ToList();

            this.sequences = new List<EasySimPrintingGridView>();
            foreach (XElement sequenceElement in document.Descendants("ExpertModeConfiguration"))
            {
                EasySimPrintingGridView data = new EasySimPrintingGridView();
                data.Name = sequenceElement.Attribute("Name").Value;
                data.Description = sequenceElement.Attribute("Comment").Value;

                // Intervals whose Index is at or above this count are filtered out below, so the
                // column count caps the number of time slots even if the file holds more.
                int numOfSlots = int.Parse(sequenceElement.Attribute("NumOfExpertModeColumns").Value, System.Globalization.CultureInfo.InvariantCulture);
                // Slots are ordered by Index, so with NumOfExpertModeColumns = 3 and indices 2, 0,
                // 5, 1 the result is 0, 1, 2. Non-numeric attributes throw FormatException.
                var times = sequenceElement.Descendants("ExpertModeInterval").Select(node => new { node = node, timeIndex = int.Parse(node.Attribute("Index").Value, System.Globalization.CultureInfo.InvariantCulture) }).Where(g => g.timeIndex < numOfSlots).OrderBy(g => g.timeIndex).Select(g => new TimeSlot() { Index = g.timeIndex, Time = int.Parse(g.node.Attribute("Interval").Value, System.Globalization.CultureInfo.InvariantCulture) });
                // Materialized once because the same ordered list is walked again for every signal
                // below.
                var timesList = times.ToList();
                foreach (TimeSlot timeSlot in timesList)
                {
                    data.AddTimeSlot(timeSlot);
                }

                // Items whose Name matches no known signal are skipped. A duplicate signal name
                // yields one pair per match.
                var selectedElements = sequenceElement.Descendants("ExpertModeItem").Join(this.signals, node => node.Attribute("Name").Value, signal => signal.Name, (node, signal) => new KeyValuePair<XElement, Signal>(node, signal));
                foreach (KeyValuePair<XElement, Signal> signalElements in selectedElements)
                {
                    // The value attribute number follows the position in the ordered slot list,
                    // not the slot's own Index, so Value0 belongs to the lowest kept Index.
                    int index = 0;
                    data.AddSignal(signalElements.Value);
                    foreach (TimeSlot timeSlot in timesList)
                    {
                        string name = "Value" + index.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        // Every kept slot must have a matching ValueN attribute on the item; a
                        // missing one throws.
                        string byteString = signalElements.Key.Attribute(name).Value;
                        data[signalElements.Value, timeSlot] = signalElements.Value.GetValueFromByteString(byteString);
                        index++;
                    }
                }

                this.sequences.Add(data);
            }
        }
    }
}
