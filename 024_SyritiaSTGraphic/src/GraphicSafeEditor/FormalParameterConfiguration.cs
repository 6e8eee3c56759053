/*
 * Holds the configured settings of one formal parameter for XML serialization under a root element
 * named FormalParameter. Each public property is written as an attribute named after the property.
 * Limits, choices and the default are kept as plain strings with no parsing or checks, so whoever
 * reads them interprets their format. Boolean flags missing from the XML keep their default of
 * false after deserialization, and missing string attributes stay null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Syritia.ST.Graphic.GraphicEditorBase;
using System.Xml;
using System.Xml.Serialization;

namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    #region FormalParameterConfiguration class
    /// <summary>
    /// configures a FormalParameter
    /// </summary>
    [XmlRoot("FormalParameter")]
    [Serializable]
    public class FormalParameterConfiguration
    {
        // configured attributes of InputParameter
        private string fullName;
        private string shortName;
        /// <summary>
        /// The default, minimum and maximum values are stored as text exactly as found in the XML
        /// attribute.
        /// </summary>
        private string defaultValue;
        private string minValue;
        private string maxValue;
        /// <summary>
        /// Kept as one unparsed string; this class does not split it into separate choices.
        /// </summary>
        private string valueChoices;
        private bool hide;
        private bool constant;
        private bool errorFlag;
        private bool diagnoseFlag;
        private bool hideContactArea;

        #region public properties
        /// <summary>
        /// Written as an attribute named FullName; when the value is null, the attribute is left
        /// out on serialization.
        /// </summary>
        [XmlAttribute]
        public string FullName
        {
            get
            {
                return fullName;
            }
            set
            {
                fullName = value;
            }
        }
        [XmlAttribute]
        public string ShortName
        {
            get
            {
                return shortName;
            }
            set
            {
                shortName = value;
            }
        }
        [XmlAttribute]
        public string DefaultValue
        {
            get
            {
                return defaultValue;
            }
            set
            {
                defaultValue = value;
            }
        }
        [XmlAttribute]
        public string MinValue
        {
            get
            {
                return minValue;
            }
            set
            {
                minValue = value;
            }
        }
        [XmlAttribute]
        public string MaxValue
        {
            get
            {
                return maxValue;
            }
            set
            {
                maxValue = value;
            }
        }
        [XmlAttribute]
        public string ValueChoices
        {
            get
            {
                return valueChoices;
            }
            set
            {
                valueChoices = value;
            }
        }
        [XmlAttribute]
        public bool Hide
        {
            get
            {
                return hide;
            }
            set
            {
                hide = value;
            }
        }
        /// <summary>
        /// This property and the flags below are XML boolean attributes, so they use the XML true
        /// and false literals.
        /// </summary>
        [XmlAttribute]
        public bool Constant
        {
            get
            {
                return constant;
            }
            set
            {
                constant = value;
            }
        }
        /// <summary>
        /// showing error messages
        /// </summary>
        [XmlAttribute]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flag")]
        public bool ErrorFlag
        {
            get
            {
                return errorFlag;
            }
            set
            {
                errorFlag = value;
            }
        }
        /// <summary>
        /// activating variables as diagnosis values
        /// </summary>
        [XmlAttribute]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flag")]
        public bool DiagnoseFlag
        {
            get
            {
                return diagnoseFlag;
            }
            set
            {
                diagnoseFlag = value;
            }
        }
        /// <summary>
        /// hiding contact area
        /// </summary>
        [XmlAttribute]
        public bool HideContactArea
        {
            get
            {
                return hideContactArea;
            }
            set
            {
                hideContactArea = value;
            }
        }
        #endregion
    }
    #endregion

}
