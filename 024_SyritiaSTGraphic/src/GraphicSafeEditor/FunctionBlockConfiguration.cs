using System.ComponentModel;
using System.Xml.Serialization;
namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    /// <summary>
    ///  Root element for configuration information of graphic FUP FBs used in Safe Editor.
    /// </summary>
    [XmlRoot]
    public class FunctionBlockConfiguration
    {
        /// <summary>
        /// The attribute values are kept as raw strings; nothing in this class parses or checks
        /// them, so callers must interpret an absent attribute as null.
        /// </summary>
        private string helpId;
        private string inDummyPositions;
        private string outDummyPositions;
        /// <summary>
        /// Null when the XML has no FormalParameter elements, not an empty array, so readers must
        /// check for null.
        /// </summary>
        private FormalParameterConfiguration[] formalParameter;
        
        /// <summary>
        /// Gets or sets HelpID attribute.
        /// </summary>
        [XmlAttribute(AttributeName = "HelpID")]
        public string HelpId
        {
            get { return this.helpId; }
            set { this.helpId = value; }
        }

        /// <summary>
        /// Gets or sets InDummyPositions attribute.
        /// </summary>
        [XmlAttribute]
        public string InDummyPositions
        {
            get { return this.inDummyPositions; }
            set { this.inDummyPositions = value; }
        }

        /// <summary>
        /// Gets or sets OutDummyPositions attribute.
        /// </summary>
        [XmlAttribute]
        public string OutDummyPositions
        {
            get { return this.outDummyPositions; }
            set { this.outDummyPositions = value; }
        }

        /// <summary>
        /// Gets or sets Configuration elements.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public FormalParameterConfiguration[] FormalParameter
        {
            // Returns the stored array itself, so changes made by a caller show up in this
            // configuration.
            get { return this.formalParameter; }
            set { this.formalParameter = value; }
        }
    }
}
