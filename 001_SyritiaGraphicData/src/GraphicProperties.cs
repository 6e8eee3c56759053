/*
 * Holds display settings for a graphical editor: colors, line dash styles, flags and the editor
 * font, with change notification. Each persisted color is kept as an invariant name string that
 * XmlSerializer reads and writes. Each also has an XML-ignored Color property that parses that
 * string on every read and writes it back through the shared converter on set. The Color setters
 * raise PropertiesRepaint, while three flags and the font raise PropertiesRefurbish, all passing
 * false for the online flag. The name setters only store text, so loading from XML raises no
 * events.
 */
namespace Syritia.GraphicData
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.ComponentModel;
	using System.Xml.Serialization;

	/// <summary>
	/// With no arguments the root element takes the class name. XmlInclude lets XmlSerializer write
	/// and read a GraphicSafeProperties instance wherever a GraphicProperties is declared.
	/// </summary>
	[XmlRootAttribute()]
	[XmlIncludeAttribute(typeof(GraphicSafeProperties))]
	public class GraphicProperties
	{
        /// <summary>
        /// Private backing delegates for the two public events. The public add and remove accessors
        /// forward to them, and only the internal OnPropertiesRepaint and OnPropertiesRefurbish
        /// helpers invoke them.
        /// </summary>
        private event EventHandler<GraphicPropertiesEventArgs> onPropertiesRepaint;
        private event EventHandler<GraphicPropertiesEventArgs> onPropertiesRefurbish;

        /// <summary>
        /// Raised by every Color setter, the three dash style setters, FBShadow and
        /// InvalidateProperties. Each time it carries a GraphicPropertiesEventArgs built from
        /// false.
        /// </summary>
        public event EventHandler<GraphicPropertiesEventArgs> PropertiesRepaint
        {
            add { onPropertiesRepaint += value; }
            remove { onPropertiesRepaint -= value; }
        }

        /// <summary>
        /// Raised by ParameterFrame, FBGraphic, FBIcon and EditFont when their value changes. It is
        /// a separate event from PropertiesRepaint, so a handler can react to these four
        /// differently from color changes.
        /// </summary>
        public event EventHandler<GraphicPropertiesEventArgs> PropertiesRefurbish
        {
            add { onPropertiesRefurbish += value; }
            remove { onPropertiesRefurbish -= value; }
        }

		/// <summary>
		/// There is one converter per type, shared by all getters and setters. Field initializers
		/// run before the constructor body, so the constructor can already use ColorTypeConverter.
		/// All conversions go through the invariant-string methods, so a saved name parses the same
		/// under any current culture.
		/// </summary>
		TypeConverter colorTypeConv = TypeDescriptor.GetConverter(typeof(Color));
		TypeConverter fontTypeConv = TypeDescriptor.GetConverter(typeof(Font));

		/// <summary>
		/// Defaults for the persisted name strings come from the Name of known colors. A fresh
		/// instance therefore serializes text such as LightGray rather than numbers.
		/// </summary>
		string frameColorName = Color.LightGray.Name;
		/// <summary>
		/// The font converter parses this text the first time EditFont is read while no font is
		/// cached.
		/// </summary>
		string editFontString = "Arial; 10pt";
		string fbFirmwareColorName = Color.Yellow.Name;
		string fbFirmwareBodyColorName = Color.LightGray.Name;
 	    string safeFbFirmwareBodyColorName = Color.Yellow.Name;
		string fbFirmwareParameterColorName = Color.Yellow.Name;
		/// <summary>
		/// The named-color flags for the three user colors default to true. They are persisted
		/// through their public properties, and changing them raises no event.
		/// </summary>
		bool fbUserIsNamedColor = true;
		string fbUserColorName = Color.Green.Name;
        bool fbUserBodyIsNamedColor = true;
 		string fbUserBodyColorName = Color.Green.Name;
        bool fbUserParameterIsNamedColor = true;
		string fbUserParameterColorName = Color.Green.Name;
		string fbLibraryColorName = Color.Violet.Name;
		string fbLibraryBodyColorName = Color.Violet.Name;
		string fbLibraryParameterColorName = Color.Violet.Name;
		string fbUndefinedColorName = Color.Cyan.Name;
		string fbUndefinedBodyColorName = Color.Cyan.Name;
		string fbUndefinedParameterColorName = Color.Cyan.Name;
		string inConnectionColorName = Color.Black.Name;
		string outConnectionColorName = Color.Black.Name;
        string connectionsHightLightColorName = Color.Chartreuse.Name;
		string fbLinesColorName = Color.DarkBlue.Name;
		string ladderLinesColorName = Color.DarkOliveGreen.Name;
		string markedLinesColorName = Color.Black.Name;
		/// <summary>
		/// Defaults for the dash styles. Their properties are XML-ignored and have no name string,
		/// so this class gives them no serialized form and every new instance starts from these
		/// values.
		/// </summary>
		DashStyle boolLinesStyle = DashStyle.Dash;
		DashStyle numericLinesStyle = DashStyle.DashDot;
		string onlineTrueObjectColorName = Color.LimeGreen.Name;
		string onlineTrueLineColorName = Color.Green.Name;
		string onlineFalseObjectColorName = Color.Silver.Name;
		string onlineFalseLineColorName = Color.DimGray.Name;
		string onlineNumericColorName = Color.LimeGreen.Name;
		string traceColorName = Color.Plum.Name;
		string breakpointColorName = Color.RosyBrown.Name;

        /// <summary>
        /// These flags have public read/write properties that are not XML-ignored, so XmlSerializer
        /// persists them directly.
        /// </summary>
        bool variableWrap = true;
 		bool fbShadow = true;

        string ladderObjectsColorName = Color.SaddleBrown.Name; 
        string undefinedSignalColorName = Color.Cyan.Name;
		string wrongSignalAddressColorName = Color.Red.Name;

		/// <summary>
		/// The background default is not a known color, so it is built here.
		/// ConvertToInvariantString turns Color.FromArgb(235, 245, 254) into the text "235, 245,
		/// 254", which is what gets serialized and what the EditorBackgroundColor getter parses
		/// back.
		/// </summary>
		public GraphicProperties()
		{
			editorBackgroundColorName = ColorTypeConverter.ConvertToInvariantString(Color.FromArgb(235, 245, 254));
		}

		/// <summary>
		/// Returns the shared converter that every name string in this class is written and parsed
		/// with.
		/// </summary>
		public TypeConverter ColorTypeConverter
		{
			get
			{
				return this.colorTypeConv;
			}
		}

        public TypeConverter FontTypeConverter
		{
			get
			{
				return this.fontTypeConv;
			}
		}

		/// <summary>
		/// This field has no initializer; the constructor fills it, and a deserialized value
		/// replaces it through the public setter.
		/// </summary>
		string editorBackgroundColorName;
		[Browsable(false)]
		public string EditorBackgroundColorName
		{
			get
			{
				return editorBackgroundColorName;
			}
			set
			{
				editorBackgroundColorName = value;
			}
		}

		Color editorBackgroundColor;
		[XmlIgnoreAttribute]
		[DisplayName("Background Color")]
        [Browsable(false)]
		[Category("Colors")]
		[Description("Color of editor background")]
		public Color EditorBackgroundColor
		{
			// Unlike the other Color getters, this one does not store the parsed value in the
			// field. The setter's comparison therefore only sees values the setter itself stored,
			// starting from Color.Empty.
			get
			{
			  return (Color)ColorTypeConverter.ConvertFromInvariantString(EditorBackgroundColorName);
			}
			set
			{
				if(this.editorBackgroundColor != value)
				{
					this.editorBackgroundColor = value;
					this.EditorBackgroundColorName = ColorTypeConverter.ConvertToInvariantString(this.editorBackgroundColor);
                    OnPropertiesRepaint(false);
				}
			}
		}

		/// <summary>
		/// This is the pattern for each ColorName property: a raw string store that XmlSerializer
		/// uses. Writing it raises no event and does not touch the cached Color field, and the next
		/// read of the Color property parses the new text. Browsable(false) keeps the raw text out
		/// of a PropertyGrid.
		/// </summary>
		[Browsable(false)]
		public string FBFirmwareColorName
		{
			get
			{
				return fbFirmwareColorName;
			}
			set
			{
				fbFirmwareColorName = value;
			}
		}

		/// <summary>
		/// Holds the last parsed or assigned color, used only by the setter's comparison. It starts
		/// as Color.Empty, so the first assignment after construction counts as a change unless the
		/// getter was read first.
		/// </summary>
		Color fbFirmwareColor;
		[XmlIgnoreAttribute]
		[DisplayName("Firmware Color")]
		[Description("Color header of firmware FB/FUs")]
		[Category("Objects Colors")]
		public Color FBFirmwareColor
		{
			// Parses the name on every read, so a name changed by XML or through
			// FBFirmwareColorName takes effect at once. A name the color converter cannot parse
			// makes this getter throw.
			get
			{
			    fbFirmwareColor = (Color)ColorTypeConverter.ConvertFromInvariantString(fbFirmwareColorName);
			    return fbFirmwareColor;
			}
			set
			{
			    // Color equality also compares whether a color is named. Assigning
			    // Color.FromArgb(255, 255, 0) after the getter returned the named Yellow therefore
			    // counts as a change, and the stored text becomes "255, 255, 0" instead of
			    // "Yellow".
			    if(this.fbFirmwareColor != value)
			    {
				    this.fbFirmwareColor = value;
				    // The name is written before the event is raised, so a handler that reads
				    // FBFirmwareColor during the event already gets the new color.
				    this.FBFirmwareColorName = ColorTypeConverter.ConvertToInvariantString(this.fbFirmwareColor);
                    OnPropertiesRepaint(false);
			    }
			}
		}

		[Browsable(false)]
		public string FBFirmwareBodyColorName
		{
			get
			{
				return fbFirmwareBodyColorName;
			}
			set
			{
				fbFirmwareBodyColorName = value;
			}
		}

		Color fbFirmwareBodyColor;
		[XmlIgnoreAttribute]
		[DisplayName("Firmware Body Color")]
		[Description("Color of body of firmware FB/FUs")]
		[Category("Objects Colors")]
		public Color FBFirmwareBodyColor
		{
			get
			{
				fbFirmwareBodyColor = (Color)ColorTypeConverter.ConvertFromInvariantString(fbFirmwareBodyColorName);
			    return fbFirmwareBodyColor;
			}
			set
			{
			    if(this.fbFirmwareBodyColor != value)
			    {
				    this.fbFirmwareBodyColor = value;
                    this.FBFirmwareBodyColorName = ColorTypeConverter.ConvertToInvariantString(this.fbFirmwareBodyColor);
                    OnPropertiesRepaint(false);
			    }
			}
		}

		[Browsable(false)]
		public string SafeFBFirmwareBodyColorName
		{
			get
			{
				return safeFbFirmwareBodyColorName;
			}
			set
			{
				safeFbFirmwareBodyColorName = value;
			}
		}

		Color safeFbFirmwareBodyColor;
		[XmlIgnoreAttribute]
		[DisplayName("Safe Firmware Body Color")]
		[Description("Color of body of safe firmware FB/FUs")]
		[Category("Objects Colors")]
		public Color SafeFBFirmwareBodyColor
		{
			get
			{
				safeFbFirmwareBodyColor = (Color)ColorTypeConverter.ConvertFromInvariantString(safeFbFirmwareBodyColorName);
			    return safeFbFirmwareBodyColor;
			}
			set
			{
			    if(this.safeFbFirmwareBodyColor != value)
			    {
				    this.safeFbFirmwareBodyColor = value;
				    this.SafeFBFirmwareBodyColorName = ColorTypeConverter.ConvertToInvariantString(this.safeFbFirmwareBodyColor);
                    OnPropertiesRepaint(false);
			    }
			}
		}

		[Browsable(false)]
		public string FBFirmwareParameterColorName
		{
			get
			{
				return fbFirmwareParameterColorName;
			}
			set
			{
				fbFirmwareParameterColorName = value;
			}
		}

		Color fbFirmwareParameterColor;
		[XmlIgnoreAttribute]
		[DisplayName("Firmware Parameter Color")]
		[Description("Color of parameters of firmware FB/FUs")]
		[Category("Objects Colors")]
		public Color FBFirmwareParameterColor
		{
			get
			{
				fbFirmwareParameterColor = (Color)ColorTypeConverter.ConvertFromInvariantString(fbFirmwareParameterColorName);
			    return fbFirmwareParameterColor;
			}
			set
			{
			    if(this.fbFirmwareParameterColor != value)
			    {
				    this.fbFirmwareParameterColor = value;
				    this.FBFirmwareParameterColorName = ColorTypeConverter.ConvertToInvariantString(this.fbFirmwareParameterColor);
                    OnPropertiesRepaint(false);
			    }
			}
		}

		/// <summary>
		/// Plain persisted flag. No color setter in this class reads or updates it.
		/// </summary>
		[Browsable(false)]
		public bool FBUserIsNamedColor
		{
			get
			{
				return fbUserIsNamedColor;
			}
			set
			{
				fbUserIsNamedColor = value;
			}
		}

		[Browsable(false)]
		public string FBUserColorName
		{
			get
			{
				return fbUserColorName;
			}
			set
			{
				fbUserColorName = value;
			}
		}

		/// <summary>
		/// The user, library, ladder, frame and line colors are Browsable(false), so a PropertyGrid
		/// hides them even though they carry display attributes. They are still persisted through
		/// their name strings and still raise PropertiesRepaint when set in code.
		/// </summary>
		Color fbUserColor;
        [XmlIgnoreAttribute]
        [DisplayName("User Color")]
        [Description("Color header of user FB/FUs")]
        [Category("Objects Colors")]
        [Browsable(false)]
		public Color FBUserColor
		{
			get
			{
                fbUserColor = (Color)ColorTypeConverter.ConvertFromInvariantString(fbUserColorName);
                return fbUserColor;
			}
			set
			{
			    if(this.fbUserColor != value)
			    {
				    this.fbUserColor = value;
				    this.FBUserColorName = ColorTypeConverter.ConvertToInvariantString(this.fbUserColor);
                    OnPropertiesRepaint(false);
			    }
			}
		}

        [Browsable(false)]
        public bool FBUserBodyIsNamedColor
        {
            get
            {
                return fbUserBodyIsNamedColor;
            }
            set
            {
                fbUserBodyIsNamedColor = value;
            }
        }

		[Browsable(false)]
		public string FBUserBodyColorName
		{
			get
			{
				return fbUserBodyColorName;
			}
			set
			{
				fbUserBodyColorName = value;
			}
		}

		Color fbUserBodyColor;
        [XmlIgnoreAttribute]
        [DisplayName("User Body Color")]
        [Description("Color of body of user FB/FUs")]
        [Category("Objects Colors")]
        [Browsable(false)]
		public Color FBUserBodyColor
		{
			get
			{
                fbUserBodyColor = (Color)ColorTypeConverter.ConvertFromInvariantString(fbUserBodyColorName);
                return fbUserBodyColor;
			}
			set
			{
			    if(this.fbUserBodyColor != value)
			    {
				    this.fbUserBodyColor = value;
                    this.FBUserBodyColorName = ColorTypeConverter.ConvertToInvariantString(this.fbUserBodyColor);
				    OnPropertiesRepaint(false);
			    }
			}
		}

        [Browsable(false)]
        public bool FBUserParameterIsNamedColor
        {
            get
            {
                return fbUserParameterIsNamedColor;
            }
            set
            {
                fbUserParameterIsNamedColor = value;
            }
        }

		[Browsable(false)]
		public string FBUserParameterColorName
		{
			get
			{
				return fbUserParameterColorName;
			}
			set
			{
				fbUserParameterColorName = value;
			}
		}

		Color fbUserParameterColor;
        [XmlIgnoreAttribute]
        [DisplayName("User Parameter Color")]
        [Description("Color of parameters of user FB/FUs")]
        [Category("Objects Colors")]
        [Browsable(false)]
		public Color FBUserParameterColor
		{
			get
			{
                fbUserParameterColor = (Color)ColorTypeConverter.ConvertFromInvariantString(fbUserParameterColorName);
                return fbUserParameterColor;
			}
			set
			{
			    if(this.fbUserParameterColor != value)
			    {
				    this.fbUserParameterColor = value;
                    this.FBUserParameterColorName = ColorTypeConverter.ConvertToInvariantString(this.fbUserParameterColor);
				    OnPropertiesRepaint(false);
			    }
			}
		}

		[Browsable(false)]
		public string FBLibraryColorName
		{
			get
			{
				return fbLibraryColorName;
			}
			set
			{
				fbLibraryColorName = value;
			}
		}

		Color fbLibraryColor;
		[XmlIgnoreAttribute]
		[DisplayName("Library Color")]
		[Description("Color header of library FB/FUs")]
		[Category("Objects Colors")]
        [Browsable(false)]
		public Color FBLibraryColor
		{
			get
			{
                fbLibraryColor = (Color)ColorTypeConverter.ConvertFromInvariantString(fbLibraryColorName);
                return fbLibraryColor;
			}
			set
			{
			    if(this.fbLibraryColor != value)
			    {
				    this.fbLibraryColor = value;
				    this.FBLibraryColorName = ColorTypeConverter.ConvertToInvariantString(this.fbLibraryColor);
                    OnPropertiesRepaint(false);
			    }
			}
		}

		[Browsable(false)]
		public string FBLibraryBodyColorName
		{
			get
			{
				return fbLibraryBodyColorName;
			}
			set
			{
				fbLibraryBodyColorName = value;
			}
		}

		Color fbLibraryBodyColor;
		[XmlIgnoreAttribute]
		[DisplayName("Library Body Color")]
		[Description("Color of body of library FB/FUs")]
		[Category("Objects Colors")]
        [Browsable(false)]
		public Color FBLibraryBodyColor
		{
			get
			{
                fbLibraryBodyColor = (Color)ColorTypeConverter.ConvertFromInvariantString(fbLibraryBodyColorName);
                return fbLibraryBodyColor;
			}
			set
			{
			    if(this.fbLibraryBodyColor != value)
			    {
				    this.fbLibraryBodyColor = value;
                    this.FBLibraryBodyColorName = ColorTypeConverter.ConvertToInvariantString(this.fbLibraryBodyColor);
                    OnPropertiesRepaint(false);
			    }
			}
		}

		[Browsable(false)]
		public string FBLibraryParameterColorName
		{
			get
			{
				return fbLibraryParameterColorName;
			}
			set
			{
				fbLibraryParameterColorName = value;
			}
		}

		Color fbLibraryParameterColor;
		[XmlIgnoreAttribute]
		[DisplayName("Library Parameter Color")]
		[Description("Color of parameters of library FB/FUs")]
		[Category("Objects Colors")]
        [Browsable(false)]
		public Color FBLibraryParameterColor
		{
			get
			{
                fbLibraryParameterColor = (Color)ColorTypeConverter.ConvertFromInvariantString(fbLibraryParameterColorName);
                return fbLibraryParameterColor;
			}
			set
			{
				if(this.fbLibraryParameterColor != value)
				{
					this.fbLibraryParameterColor = value;
					this.FBLibraryParameterColorName = ColorTypeConverter.ConvertToInvariantString(this.fbLibraryParameterColor);
					OnPropertiesRepaint(false);
				}
			}
		}

        /// <summary>
        /// This setter writes the private name field directly, not through a property. The name
        /// reaches XML through ConnectionsHightLightColorName below.
        /// </summary>
        Color connectionsHightLightColor;
		[XmlIgnoreAttribute]
        [DisplayName("Connections Hightlight Color")]
        [Description("Color of selected connection")]
        [Category("Objects Colors")]
        public Color ConnectionsHightLightColor
		{
			get
			{
                connectionsHightLightColor=(Color)ColorTypeConverter.ConvertFromInvariantString(connectionsHightLightColorName);
                return connectionsHightLightColor;
			}
			set
			{
			    if(this.connectionsHightLightColor != value)
			    {
				    this.connectionsHightLightColor = value;
                    // Writing the field here has the same effect as writing
                    // ConnectionsHightLightColorName, because that property's setter only stores
                    // the value.
                    this.connectionsHightLightColorName = ColorTypeConverter.ConvertToInvariantString(this.connectionsHightLightColor);
                    OnPropertiesRepaint(false);
			    }
			}
		}

        /// <summary>
        /// The name property sits after its Color property. XmlSerializer treats it like the other
        /// name strings, and its setter likewise raises no event.
        /// </summary>
        [Browsable(false)]
        public string ConnectionsHightLightColorName
        {
            get
            {
                return connectionsHightLightColorName;
            }
            set
            {
                connectionsHightLightColorName = value;
            }
        }

        [Browsable(false)]
		public string FBUndefinedColorName
		{
			get
			{
				return fbUndefinedColorName;
			}
			set
			{
				fbUndefinedColorName = value;
			}
		}

		/// <summary>
		/// The undefined colors and UndefinedSignalColor all default to Cyan. Unlike the user and
		/// library colors, these three are shown in a PropertyGrid.
		/// </summary>
		Color fbUndefinedColor;
		[XmlIgnoreAttribute]
		[DisplayName("Undefined Color")]
		[Description("Color header of undefined FB/FUs")]
		[Category("Objects Colors")]
		public Color FBUndefinedColor
		{
			get
			{
                fbUndefinedColor = (Color)ColorTypeConverter.ConvertFromInvariantString(fbUndefinedColorName);
                return fbUndefinedColor;
			}
			set
			{
			    if(this.fbUndefinedColor != value)
			    {
				    this.fbUndefinedColor = value;
				    this.FBUndefinedColorName = ColorTypeConverter.ConvertToInvariantString(this.fbUndefinedColor);
                    OnPropertiesRepaint(false);
			    }
			}
		}

        [Browsable(false)]
		public string FBUndefinedBodyColorName
		{
			get
			{
				return fbUndefinedBodyColorName;
			}
			set
			{
				fbUndefinedBodyColorName = value;
			}
		}

		Color fbUndefinedBodyColor;
		[XmlIgnoreAttribute]
		[DisplayName("Undefined Body Color")]
		[Description("Color of body of undefined FB/FUs")]
		[Category("Objects Colors")]
		public Color FBUndefinedBodyColor
		{
			get
			{
                fbUndefinedBodyColor = (Color)ColorTypeConverter.ConvertFromInvariantString(fbUndefinedBodyColorName);
                return fbUndefinedBodyColor;
			}
			set
			{
			    if(this.fbUndefinedBodyColor != value)
			    {
				    this.fbUndefinedBodyColor = value;
                    this.FBUndefinedBodyColorName = ColorTypeConverter.ConvertToInvariantString(this.fbUndefinedBodyColor);
                    OnPropertiesRepaint(false);
			    }
			}
		}

		[Browsable(false)]
		public string FBUndefinedParameterColorName
		{
			get
			{
				return fbUndefinedParameterColorName;
			}
			set
			{
				fbUndefinedParameterColorName = value;
			}
		}

		Color fbUndefinedParameterColor;
		[XmlIgnoreAttribute]
		[DisplayName("Undefined Parameter Color")]
		[Description("Color of parameters of undefined FB/FUs")]
		[Category("Objects Colors")]
		public Color FBUndefinedParameterColor
		{
			get
			{
                fbUndefinedParameterColor = (Color)ColorTypeConverter.ConvertFromInvariantString(fbUndefinedParameterColorName);
                return fbUndefinedParameterColor;
			}
			set
			{
			    if(this.fbUndefinedParameterColor != value)
			    {
				    this.fbUndefinedParameterColor = value;
				    this.FBUndefinedParameterColorName = ColorTypeConverter.ConvertToInvariantString(this.fbUndefinedParameterColor);
                    OnPropertiesRepaint(false);
			    }
			}
		}


        [Browsable(false)]
        public string LadderObjectsColorName
        {
            get
            {
                return ladderObjectsColorName;
            }
            set
            {
                ladderObjectsColorName = value;
            }
        }

        /// <summary>
        /// Ladder objects follow the same string-backed pattern, with the name property declared
        /// above the cached field.
        /// </summary>
        Color ladderObjectsColor;
		[XmlIgnoreAttribute]
		[DisplayName("Ladder Objects Colors")]
		[Description("Color of contacts, coils, powerrails")]
		[Category("Objects Colors")]
        [Browsable(false)]
		public Color LadderObjectsColor
		{
			get
			{
				ladderObjectsColor = (Color)ColorTypeConverter.ConvertFromInvariantString(ladderObjectsColorName);
                return ladderObjectsColor;
			}
			set
			{
				if(this.ladderObjectsColor != value)
				{
					this.ladderObjectsColor = value;
					this.LadderObjectsColorName = ColorTypeConverter.ConvertToInvariantString(this.ladderObjectsColor);
                    OnPropertiesRepaint(false);
				}
			}
		}


		[Browsable(false)]
		public string InConnectionColorName
		{
			get
			{
				return inConnectionColorName;
			}
			set
			{
				inConnectionColorName = value;
			}
		}

		Color inConnectionColor;
		[XmlIgnoreAttribute]
		[DisplayName("Connection Input Color")]
		[Description("Color of an input connection Point")]
		[Category("Objects Colors")]
		public Color InConnectionColor
		{
			get
			{
			    inConnectionColor = (Color)ColorTypeConverter.ConvertFromInvariantString(inConnectionColorName);
			    return inConnectionColor;
			}
			set
			{
			    if(this.inConnectionColor != value)
			    {
				    this.inConnectionColor = value;
				    this.InConnectionColorName = ColorTypeConverter.ConvertToInvariantString(this.inConnectionColor);
                    OnPropertiesRepaint(false);
			    }
			}
		}

		[Browsable(false)]
		public string OutConnectionColorName
		{
			get
			{
				return outConnectionColorName;
			}
			set
			{
				outConnectionColorName = value;
			}
		}

		Color outConnectionColor;
		[XmlIgnoreAttribute]
		[DisplayName("Connection Ouput Color")]
		[Description("Color of an output connection Point")]
		[Category("Objects Colors")]
		public Color OutConnectionColor
		{
			get
			{
			    outConnectionColor = (Color)ColorTypeConverter.ConvertFromInvariantString(outConnectionColorName);
			    return outConnectionColor;
			}
			set
			{
			    if(this.outConnectionColor != value)
			    {
				    this.outConnectionColor = value;
				    this.OutConnectionColorName = ColorTypeConverter.ConvertToInvariantString(this.outConnectionColor);
                    OnPropertiesRepaint(false);
			    }
			}
		}

		[Browsable(false)]
		public string FBLinesColorName
		{
			get
			{
				return fbLinesColorName;
			}
			set
			{
				fbLinesColorName = value;
			}
		}

		[Browsable(false)]
		public string LadderLinesColorName
		{
			get
			{
				return ladderLinesColorName;
			}
			set
			{
				ladderLinesColorName = value;
			}
		}

		[Browsable(false)]
		public string MarkedLinesColorName
		{
			get
			{
				return markedLinesColorName;
			}
			set
			{
				markedLinesColorName = value;
			}
		}

		/// <summary>
		/// Line colors keep the Color and name pairing, while the dash styles set between them are
		/// stored only in memory.
		/// </summary>
		Color fbLinesColor;
		[XmlIgnoreAttribute]
		[DisplayName("FB Lines Color")]
		[Description("Color of FB connection lines")]
		[Category("Lines")]
		[Browsable(false)]
		public Color FBLinesColor
		{
			get
			{
                fbLinesColor = (Color)ColorTypeConverter.ConvertFromInvariantString(fbLinesColorName);
                return fbLinesColor;
			}
			set
			{
			    if(this.fbLinesColor != value)
			    {
				    this.fbLinesColor = value;
				    this.FBLinesColorName = ColorTypeConverter.ConvertToInvariantString(this.fbLinesColor);
                    OnPropertiesRepaint(false);
			    }
			}
		}

		/// <summary>
		/// This class does not persist it, since it is XML-ignored and has no name string. A change
		/// raises PropertiesRepaint, and assigning the current value raises nothing.
		/// </summary>
		[XmlIgnoreAttribute]
		[DisplayName("Bool Lines Style")]
		[Description("Style of bool connection lines")]
		[Category("Lines")]
		[Browsable(false)]
		public DashStyle BoolLinesStyle
		{
			get
			{
				return boolLinesStyle;
			}
			set
			{
				if(boolLinesStyle != value)
				{
					boolLinesStyle = value;
					OnPropertiesRepaint(false);
				}
			}
		}

		Color ladderLinesColor;
		[XmlIgnoreAttribute]
		[DisplayName("Ladder Lines Color")]
		[Description("Color of ladder lines")]
		[Category("Lines")]
		[Browsable(false)]
		public Color LadderLinesColor
		{
			get
			{
               ladderLinesColor = (Color)ColorTypeConverter.ConvertFromInvariantString(ladderLinesColorName);
               return ladderLinesColor;
			}
			set
			{
			    if(this.ladderLinesColor != value)
			    {
				    this.ladderLinesColor = value;
				    this.LadderLinesColorName = ColorTypeConverter.ConvertToInvariantString(this.ladderLinesColor);
                    OnPropertiesRepaint(false);
			    }
			}
		}

		[XmlIgnoreAttribute]
		[DisplayName("Numeric Lines Style")]
		[Description("Style of numeric connection lines")]
		[Category("Lines")]
		[Browsable(false)]
		public DashStyle NumericLinesStyle
		{
			get
			{
				return numericLinesStyle;
			}
			set
			{
				if(numericLinesStyle != value)
				{
					numericLinesStyle = value;
					OnPropertiesRepaint(false);
				}
			}
		}

		Color markedLinesColor;
		[XmlIgnoreAttribute]
		[DisplayName("Merked Lines Color")]
		[Description("Color of marked lines")]
		[Category("Lines")]
		[Browsable(false)]
		public Color MarkedLinesColor
		{
			get
			{
                markedLinesColor = (Color)ColorTypeConverter.ConvertFromInvariantString(markedLinesColorName);
                return markedLinesColor;
			}
			set
			{
			    if(this.markedLinesColor != value)
			    {
				    this.markedLinesColor = value;
				    this.MarkedLinesColorName = ColorTypeConverter.ConvertToInvariantString(this.markedLinesColor);
                    OnPropertiesRepaint(false);
			    }
			}
		}

		/// <summary>
		/// With no initializer, the default is DashStyle.Solid, the enum's zero value, unlike the
		/// bool and numeric styles set above.
		/// </summary>
		DashStyle otherLinesStyle;
		[XmlIgnoreAttribute]
		[DisplayName("Other Lines Style")]
		[Description("Style of not bool or numeric connection lines")]
		[Category("Lines")]
		[Browsable(false)]
		public DashStyle OtherLinesStyle
		{
			get
			{
				return otherLinesStyle;
			}
			set
			{
				if(otherLinesStyle != value)
				{
					otherLinesStyle = value;
					OnPropertiesRepaint(false);
				}
			}
		}

		[Browsable(false)]
		[DisplayName("Text Wrapping")]
		[Description("Wrap Contact/inatance names if neccessary")]
		[Category("Variable")]
		public bool VariableWrap
		{
			get
			{
				return variableWrap;
			}
			// Stores the flag without raising either event, so readers notice a change only when
			// they next read VariableWrap.
			set
			{
				if(variableWrap != value)
				{
                    variableWrap = value;                    
				}
			}
		}

		[Browsable(false)]
		public string UndefinedSignalColorName
		{
			get
			{
				return undefinedSignalColorName;
			}
			set
			{
				undefinedSignalColorName = value;
			}
		}

		Color undefinedSignalColor;
		[XmlIgnoreAttribute]
		[DisplayName("Undefined Signal Color")]
		[Description("Undefined Signal Color")]
		[Category("Objects Colors")]
		public Color UndefinedSignalColor
		{
			get
			{
			    // Reads through the UndefinedSignalColorName property instead of the field.
			    // Because that getter only returns the field, the result matches the other
			    // getters.
			    undefinedSignalColor = (Color)ColorTypeConverter.ConvertFromInvariantString(UndefinedSignalColorName);
			    return undefinedSignalColor;
			}
			set
			{
			    if(this.undefinedSignalColor != value)
			    {
				    this.undefinedSignalColor = value;
				    this.UndefinedSignalColorName = ColorTypeConverter.ConvertToInvariantString(this.undefinedSignalColor);
                    OnPropertiesRepaint(false);
			    }
			}
		}

		[Browsable(false)]
		public string WrongSignalAddressColorName
		{
			get
			{
				return wrongSignalAddressColorName;
			}
			set
			{
				wrongSignalAddressColorName = value;
			}
		}

		Color wrongSignalAddressColor;
		[XmlIgnoreAttribute]
		[DisplayName("Wrong Address Signal Color")]
		[Description("Color of signal with changed address")]
		[Category("Objects Colors")]
		public Color WrongSignalAddressColor
		{
			get
			{
				wrongSignalAddressColor = (Color)ColorTypeConverter.ConvertFromInvariantString(WrongSignalAddressColorName);
                return wrongSignalAddressColor;
			}
			set
			{
			    if(this.wrongSignalAddressColor != value)
			    {
				    this.wrongSignalAddressColor = value;
				    this.WrongSignalAddressColorName = ColorTypeConverter.ConvertToInvariantString(this.wrongSignalAddressColor);
                    OnPropertiesRepaint(false);
			    }
			}
		}

		/// <summary>
		/// Persisted directly by XmlSerializer. A change raises PropertiesRepaint, unlike
		/// ParameterFrame, FBGraphic and FBIcon below, which raise PropertiesRefurbish.
		/// </summary>
		[Browsable(false)]
		[DisplayName("Shadow")]
		[Description("Functions with shadow")]
		[Category("FB")]
		public bool FBShadow
		{
			get
			{
				return fbShadow;
			}
			set
			{
				if(fbShadow != value)
				{
					fbShadow = value;
					OnPropertiesRepaint(false);
				}
			}
		}

		/// <summary>
		/// With no initializer this is false after construction. XmlSerializer persists it through
		/// ParameterFrame, and a change raises PropertiesRefurbish.
		/// </summary>
		bool paramFrame;
		[Browsable(false)]
		[DisplayName("Frame")]
		[Description("Paramaters with frame")]
		[Category("FB")]
		public bool ParameterFrame
		{
			get
			{
				return paramFrame;
			}
			set
			{
				if(paramFrame != value)
				{
					paramFrame = value;
					OnPropertiesRefurbish(false);
				}
			}
		}

		[Browsable(false)]
		public string FrameColorName
		{
			get
			{
				return frameColorName;
			}
			set
			{
				frameColorName = value;
			}
		}

		Color frameColor;
		[XmlIgnoreAttribute]
		[DisplayName("Frame Color")]
		[Description("Color of Objects Frames")]
		[Category("Lines")]
		[Browsable(false)]
		public Color FrameColor
		{
			get
			{
			    // Parsed from frameColorName on every read, like the other colors. The setter
			    // raises PropertiesRepaint, while the ParameterFrame flag above raises
			    // PropertiesRefurbish.
			    frameColor = (Color)ColorTypeConverter.ConvertFromInvariantString(frameColorName);
			    return frameColor;
			}
			set
			{
			    if(this.frameColor != value)
			    {
				    this.frameColor = value;
				    this.FrameColorName = ColorTypeConverter.ConvertToInvariantString(this.frameColor);
                    OnPropertiesRepaint(false);
			    }
			}
		}

		/// <summary>
		/// Defaults to false; it is persisted directly and raises PropertiesRefurbish on change.
		/// </summary>
		bool fbGraphic;
		[Browsable(false)]
		[DisplayName("Graphic")]
		[Description("Functions with graphics, if exist")]
		[Category("FB")]
		public bool FBGraphic
		{
			get
			{
				return fbGraphic;
			}
			set
			{
				if(fbGraphic != value)
				{
					fbGraphic = value;
					OnPropertiesRefurbish(false);
				}
			}
		}

		/// <summary>
		/// Defaults to false. This is the only flag here carrying display attributes without
		/// XmlIgnore while still Browsable(false), and it is persisted directly.
		/// </summary>
		bool fbIcon;
		[DisplayName("Icon")]
		[Description("Functions with icon, if exist")]
		[Category("FB")]
		[Browsable(false)]
		public bool FBIcon
		{
			get
			{
				return fbIcon;
			}
			set
			{
				if(fbIcon != value)
				{
					fbIcon = value;
					OnPropertiesRefurbish(false);
				}
			}
		}

		/// <summary>
		/// Persisted form of the editor font, in the invariant format the font converter reads,
		/// such as the default "Arial; 10pt". Setting it does not rebuild a font that EditFont has
		/// already cached.
		/// </summary>
		[Browsable(false)]
		public string EditFontString
		{
			get
			{
				return editFontString;
			}
			set
			{
				editFontString = value;
			}
		}

		/// <summary>
		/// Created lazily from editFontString and owned by this instance, since the setter disposes
		/// it when it is replaced.
		/// </summary>
		Font editFont = null;
		[XmlIgnoreAttribute]
		[DisplayName("Editor font")]
		[Description("Font used in the graphical editor")]
		[Category("Editor")]
		[Browsable(false)]
		public Font EditFont
		{
			get
			{
				// Parses only while no font is cached. After the first read, the same Font
				// instance is returned until the setter replaces it.
				if(editFont == null)
				{
					editFont = (Font)(fontTypeConv.ConvertFromInvariantString(editFontString));
				}
				return editFont;     
			}
			set
			{
				// Assigning the instance already held skips both the Dispose call and the event.
				if(editFont != value)
				{
					// The old font is disposed before the new one is stored. Any caller still
					// holding the font from an earlier read of EditFont must not use it
					// afterwards.
					if(editFont != null)
					{
						editFont.Dispose();
					}
					editFont = value;
					// The string is regenerated from the new font so the saved form follows it,
					// and only then is PropertiesRefurbish raised.
					EditFontString = fontTypeConv.ConvertToInvariantString(editFont);
					OnPropertiesRefurbish(false);
				}
			}
		}

		/// <summary>
		/// The online, trace and breakpoint names follow the same raw-string pattern. Their Color
		/// properties further down appear in a PropertyGrid under Online Colors, except
		/// BreakpointColor.
		/// </summary>
		[Browsable(false)]
		public string OnlineTrueObjectColorName
		{
			get
			{
				return onlineTrueObjectColorName;
			}
			set
			{
				onlineTrueObjectColorName = value;
			}
		}

		[Browsable(false)]
		public string OnlineTrueLineColorName
		{
			get
			{
				return onlineTrueLineColorName;
			}
			set
			{
				onlineTrueLineColorName = value;
			}
		}

		[Browsable(false)]
		public string OnlineFalseObjectColorName
		{
			get
			{
				return onlineFalseObjectColorName;
			}
			set
			{
				onlineFalseObjectColorName = value;
			}
		}

		[Browsable(false)]
		public string OnlineFalseLineColorName
		{
			get
			{
				return onlineFalseLineColorName;
			}
			set
			{
				onlineFalseLineColorName = value;
			}
		}

		[Browsable(false)]
		public string OnlineNumericColorName
		{
			get
			{
				return onlineNumericColorName;
			}
			set
			{
				onlineNumericColorName = value;
			}
		}

		[Browsable(false)]
		public string TraceColorName
		{
			get
			{
				return traceColorName;
			}
			set
			{
				traceColorName = value;
			}
		}

		[Browsable(false)]
		public string BreakpointColorName
		{
			get
			{
				return breakpointColorName;
			}
			set
			{
				breakpointColorName = value;
			}
		}


		/// <summary>
		/// Each online setter raises PropertiesRepaint with false for the online flag, just like
		/// the editor colors. The flag passed never depends on which property changed.
		/// </summary>
		Color onlineTrueObjectColor;
		[XmlIgnoreAttribute]
		[DisplayName("True Object Color")]
		[Description("Color for bool true objects ")]
		[Category("Online Colors")]
		public Color OnlineTrueObjectColor
		{
			get
			{
			    onlineTrueObjectColor = (Color)ColorTypeConverter.ConvertFromInvariantString(onlineTrueObjectColorName);
			    return onlineTrueObjectColor;
			}
			set
			{
			    if(this.onlineTrueObjectColor != value)
			    {
				    this.onlineTrueObjectColor = value;
				    this.OnlineTrueObjectColorName = ColorTypeConverter.ConvertToInvariantString(this.onlineTrueObjectColor);
                    OnPropertiesRepaint(false);
			    }
			}
		}

		Color onlineFalseObjectColor;
		[XmlIgnoreAttribute]
		[DisplayName("False Object Color")]
		[Description("Color for bool false objects ")]
		[Category("Online Colors")]
		public Color OnlineFalseObjectColor
		{
			get
			{
			    onlineFalseObjectColor = (Color)ColorTypeConverter.ConvertFromInvariantString(onlineFalseObjectColorName);
			    return onlineFalseObjectColor;
			}
			set
			{
			    if(this.onlineFalseObjectColor != value)
			    {
				    this.onlineFalseObjectColor = value;
				    this.OnlineFalseObjectColorName = ColorTypeConverter.ConvertToInvariantString(this.onlineFalseObjectColor);
                    OnPropertiesRepaint(false);
			    }
			}
		}

		Color onlineTrueLineColor;
		[XmlIgnoreAttribute]
		[DisplayName("True Line Color")]
		[Description("Color for bool true lines ")]
		[Category("Online Colors")]
		public Color OnlineTrueLineColor
		{
			get
			{
			    onlineTrueLineColor = (Color)ColorTypeConverter.ConvertFromInvariantString(onlineTrueLineColorName);
			    return onlineTrueLineColor;
			}
			set
			{
			    if(this.onlineTrueLineColor != value)
			    {
				    this.onlineTrueLineColor = value;
				    this.OnlineTrueLineColorName = ColorTypeConverter.ConvertToInvariantString(this.onlineTrueLineColor);
                    OnPropertiesRepaint(false);
			    }
			}
		}

		Color onlineFalseLineColor;
		[XmlIgnoreAttribute]
		[DisplayName("False Line Color")]
		[Description("Color for bool false lines")]
		[Category("Online Colors")]
		public Color OnlineFalseLineColor
		{
			get
			{
			    onlineFalseLineColor = (Color)ColorTypeConverter.ConvertFromInvariantString(onlineFalseLineColorName);
			    return onlineFalseLineColor;
			}
			set
			{
			    if(this.onlineFalseLineColor != value)
			    {
				    this.onlineFalseLineColor = value;
				    this.OnlineFalseLineColorName = ColorTypeConverter.ConvertToInvariantString(this.onlineFalseLineColor);
                    OnPropertiesRepaint(false);
			    }
			}
		}

		Color onlineNumericColor;
		[XmlIgnoreAttribute]
		[DisplayName("Numeric Color")]
		[Description("Color for not bool lines / objects ")]
		[Category("Online Colors")]
		public Color OnlineNumericColor
		{
			get
			{
			    onlineNumericColor = (Color)ColorTypeConverter.ConvertFromInvariantString(onlineNumericColorName);
			    return onlineNumericColor;
			}
			set
			{
			    if(this.onlineNumericColor != value)
			    {
				    this.onlineNumericColor = value;
				    this.OnlineNumericColorName = ColorTypeConverter.ConvertToInvariantString(this.onlineNumericColor);
                    OnPropertiesRepaint(false);
			    }
			}
		}

		Color traceColor;
		[XmlIgnoreAttribute]
		[DisplayName("Trace Color")]
		[Description("Color for trace positions ")]
		[Category("Online Colors")]
		public Color TraceColor
		{
			get
			{
			    traceColor = (Color)ColorTypeConverter.ConvertFromInvariantString(traceColorName);
			    return traceColor;
			}
			set
			{
			    if(this.traceColor != value)
			    {
				    this.traceColor = value;
				    this.TraceColorName = ColorTypeConverter.ConvertToInvariantString(this.traceColor);
                    OnPropertiesRepaint(false);
			    }
			}
		}

		/// <summary>
		/// Hidden from a PropertyGrid unlike the other online colors, but persisted through
		/// BreakpointColorName and raising PropertiesRepaint on change.
		/// </summary>
		Color breakpointColor;
		[XmlIgnoreAttribute]
		[DisplayName("Breakpoint Color")]
		[Description("Color for breakpoint positions ")]
		[Category("Online Colors")]
        [Browsable(false)]
		public Color BreakpointColor
		{
			get
			{
				breakpointColor = (Color)ColorTypeConverter.ConvertFromInvariantString(breakpointColorName);
			    return breakpointColor;
			}
			set
			{
			    if(this.breakpointColor != value)
			    {
				    this.breakpointColor = value;
					this.BreakpointColorName = ColorTypeConverter.ConvertToInvariantString(this.breakpointColor);
                    OnPropertiesRepaint(false);
			    }
			}
		}

        /// <summary>
        /// Lets code in the same assembly raise PropertiesRepaint without changing any value. This
        /// is useful after name strings were set directly, since that raises no event by itself.
        /// </summary>
        internal void InvalidateProperties()
        {
            OnPropertiesRepaint(false);
        }

        /// <summary>
        /// Builds a fresh GraphicPropertiesEventArgs per call, with this instance as sender.
        /// Handlers run synchronously on the caller's thread, before the setter that called this
        /// returns.
        /// </summary>
        internal void OnPropertiesRepaint(bool forOnline)
        {
            // With no subscriber the call does nothing, so setters also work on an instance nobody
            // listens to, such as one being deserialized.
            if (onPropertiesRepaint != null)
                onPropertiesRepaint(this, new GraphicPropertiesEventArgs(forOnline));
        }

        /// <summary>
        /// Same shape as OnPropertiesRepaint but for the refurbish event. In this class it is
        /// called only from ParameterFrame, FBGraphic, FBIcon and EditFont, each passing false.
        /// </summary>
        internal void OnPropertiesRefurbish(bool forOnline)
        {
            if (onPropertiesRefurbish != null)
                onPropertiesRefurbish(this, new GraphicPropertiesEventArgs(forOnline));
        }
    }
}
