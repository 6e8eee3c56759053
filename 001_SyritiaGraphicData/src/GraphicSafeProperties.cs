/*
 * Keeps each editor color as a pair of properties. One is a Color property marked XmlIgnore and
 * shown in the property grid. The other is a hidden string that holds the color's invariant text,
 * and that string is what XML serialization stores. Every Color getter parses its string through
 * the inherited ColorTypeConverter and caches the result in a private Color field. Every setter
 * compares the new value against that cache, writes the converted string, and then calls
 * InvalidateProperties. Default colors exist only as string field initializers, so a new or
 * deserialized object gets its colors from those strings.
 */
namespace Syritia.GraphicData
{
  using System.ComponentModel;
  using System.Drawing;
  using System.Xml.Serialization;

  /// <summary>
  /// Klasse für die Darstellung der Farbeigenschaften in einem GraphicManager
  /// </summary>
  public class GraphicSafeProperties : GraphicProperties
  {
    /// <summary>
    /// Color for marking object for Autoconnection mechanism
    /// </summary>
    [Description("Color for marking object for Autoconnection mechanism"), DisplayName("Auto Connection Color"), Category("SAFECONF Colors"), XmlIgnore]
    public Color AutoConnectionColor
    {
      // Re-parses the name string on every read instead of trusting the cached field, so a string
      // set directly, for example by the XML serializer, is reflected right away. The read also
      // refreshes the cache that the setter compares against.
      get
      {
        // With the default string from Color.LimeGreen.Name, this parses that name back into a
        // Color. The cast requires the converter to return a Color, and any other result throws
        // InvalidCastException.
        autoConnectionColor = (Color)ColorTypeConverter.ConvertFromInvariantString(AutoConnectionColorName);
        return autoConnectionColor;
      }
      // Steps run in a fixed order: update the cache, rewrite the string from the new value, then
      // invalidate. Because the string is rewritten, the getter reads the same color back and the
      // value is saved as text in XML.
      set
      {
        // Compares against the cached field, which holds the value of the last get or set and not
        // of a later direct change to the name string. System.Drawing.Color equality also compares
        // whether a color is named, so a named color and a FromArgb color with the same ARGB value
        // count as different and still trigger an update.
        if (autoConnectionColor != value)
        {
          autoConnectionColor = value;
          // The string is brought up to date before InvalidateProperties runs, so it already holds
          // the new color at that point.
          AutoConnectionColorName = ColorTypeConverter.ConvertToInvariantString(autoConnectionColor);
          // Runs only when the value differs from the cache, so assigning the same color twice
          // invalidates only once.
          InvalidateProperties();
        }
      }
    }
    /// <summary>
    /// Gets or sets the AutoConnectionColorName.
    /// </summary>
    [Browsable(false)]
    public string AutoConnectionColorName
    {
      // Plain accessors for serialization: setting the string here neither updates the cached
      // Color nor calls InvalidateProperties. The next read of AutoConnectionColor picks up the
      // new value.
      get { return autoConnectionColorName; }
      set { autoConnectionColorName = value; }
    }
    /// <summary>
    /// Color of a safe signal
    /// </summary>
    [Description("Color of a safe signal"), DisplayName("Safe Signal Color"), Category("SAFECONF Colors"), XmlIgnore]
    public Color SafeSignalColor
    {
      // With defaults, the field starts as Color.Yellow.Name. The getter parses it to Yellow and
      // caches it, and that value is returned.
      get
      {
        safeSignalColor = (Color)ColorTypeConverter.ConvertFromInvariantString(SafeSignalColorName);
        return safeSignalColor;
      }
      set
      {
        // Example: after a read returned Yellow, assigning Color.Red differs from the cache, so
        // the cache becomes Red and the string becomes the converter's invariant text for Red.
        // Assigning Color.Red again finds the cache equal and does nothing.
        if (safeSignalColor != value)
        {
          safeSignalColor = value;
          SafeSignalColorName = ColorTypeConverter.ConvertToInvariantString(safeSignalColor);
          InvalidateProperties();
        }
      }
    }
    /// <summary>
    /// Gets or sets the SafeSignalColorName.
    /// </summary>
    [Browsable(false)]
    public string SafeSignalColorName
    {
      get { return safeSignalColorName; }
      set { safeSignalColorName = value; }
    }
    /// <summary>
    /// Color of a non safe signal
    /// </summary>
    [Description("Color of a non safe signal"), DisplayName("Non safe signal Color"), Category("SAFECONF Colors"), XmlIgnore]
    public Color NonSafeSignalColor
    {
      get
      {
        // Reads through NonSafeSignalColorName, whose XML element name is set separately below.
        nonSafeSignalColor = (Color)ColorTypeConverter.ConvertFromInvariantString(NonSafeSignalColorName);
        return nonSafeSignalColor;
      }
      set
      {
        if (nonSafeSignalColor != value)
        {
          nonSafeSignalColor = value;
          NonSafeSignalColorName = ColorTypeConverter.ConvertToInvariantString(nonSafeSignalColor);
          InvalidateProperties();
        }
      }
    }
    /// <summary>
    /// Gets or sets the UnSafeSignalColorName.
    /// </summary>
    [XmlElement(ElementName = "UnSafeSignalColorName")]
    [Browsable(false)]
    public string NonSafeSignalColorName
    {
      get { return nonSafeSignalColorName; }
      set { nonSafeSignalColorName = value; }
    }
    /// <summary>
    /// Color of a diagnostic signal
    /// </summary>
    [Description("Color of a diagnostic signal"), DisplayName("Diagnostic Signal Color"), Category("SAFECONF Colors"), XmlIgnore]
    public Color DiagnosticSignalColor
    {
      get
      {
        // Parses DignosticSignalColorName, which has no XmlElement attribute, so that property
        // name is itself the element name in serialized XML. Renaming it changes the stored
        // format.
        diagnosticSignalColor = (Color)ColorTypeConverter.ConvertFromInvariantString(DignosticSignalColorName);
        return diagnosticSignalColor;
      }
      set
      {
        if (diagnosticSignalColor != value)
        {
          diagnosticSignalColor = value;
          DignosticSignalColorName = ColorTypeConverter.ConvertToInvariantString(diagnosticSignalColor);
          InvalidateProperties();
        }
      }
    }
    /// <summary>
    /// Gets or sets the DignosticSignalColorName.
    /// </summary>
    [Browsable(false)]
    public string DignosticSignalColorName
    {
      get { return diagnosticSignalColorName; }
      set { diagnosticSignalColorName = value; }
    }
    /// <summary>
    /// Color of a constant signal
    /// </summary>
    [Description("Color of a constant signal"), DisplayName("Constant Signal Color"), Category("SAFECONF Colors"), XmlIgnore]
    public Color ConstantSignalColor
    {
      get
      {
        // Reads the backing field directly rather than the property. Because the property's
        // accessors are plain, both give the same string.
        constantSignalColor = (Color)ColorTypeConverter.ConvertFromInvariantString(constantSignalColorName);
        return constantSignalColor;
      }
      set
      {
        if (constantSignalColor != value)
        {
          constantSignalColor = value;
          ConstantSignalColorName = ColorTypeConverter.ConvertToInvariantString(constantSignalColor);
          InvalidateProperties();
        }
      }
    }
    /// <summary>
    /// Gets or sets the ConstantSignalColorName.
    /// </summary>
    [Browsable(false)]
    public string ConstantSignalColorName
    {
      get { return constantSignalColorName; }
      set { constantSignalColorName = value; }
    }

    /// <summary>
    /// Color of a invalid signal
    /// </summary>
    [Description("Color of a invalid signal"), DisplayName("Invalid Signal Color"), Category("SAFECONF Colors"), XmlIgnore]
    public Color InvalidSignalColor
    {
      get
      {
        // Reads InvalidSignalColorName, which defaults to Color.Red.Name.
        invalidSignalColor = (Color)ColorTypeConverter.ConvertFromInvariantString(InvalidSignalColorName);
        return invalidSignalColor;
      }
      set
      {
        if (invalidSignalColor != value)
        {
          invalidSignalColor = value;
          InvalidSignalColorName = ColorTypeConverter.ConvertToInvariantString(invalidSignalColor);
          InvalidateProperties();
        }
      }
    }
    /// <summary>
    /// Gets or sets the UnvalidSignalColorName.
    /// </summary>
    [XmlElement(ElementName = "UnvalidSignalColorName")]
    [Browsable(false)]
    public string InvalidSignalColorName
    {
      get { return invalidSignalColorName; }
      set { invalidSignalColorName = value; }
    }
    /// <summary>
    /// Color of a forced signal border
    /// </summary>
    [Description("Color of a forced signal border"), DisplayName("Forced Color"), Category("SAFECONF Colors"), XmlIgnore]
    public Color ForcedColor
    {
      get
      {
        // Like ConstantSignalColor, this getter reads the backing field directly, which matches
        // the property value.
        forcedColor = (Color)ColorTypeConverter.ConvertFromInvariantString(forcedColorName);
        return forcedColor;
      }
      set
      {
        if (forcedColor != value)
        {
          forcedColor = value;
          ForcedColorName = ColorTypeConverter.ConvertToInvariantString(forcedColor);
          InvalidateProperties();
        }
      }
    }
    /// <summary>
    /// Gets or sets the ForcedColorName.
    /// </summary>
    [Browsable(false)]
    public string ForcedColorName
    {
      get { return forcedColorName; }
      set { forcedColorName = value; }
    }
    /// <summary>
    /// Color of the text in a Safety Network
    /// </summary>
    [Description("Color of the text in a Safety Network"), DisplayName("Safety Network Text Color"), Category("SAFECONF Colors"), XmlIgnore]
    public Color SafeNetworkTextColor
    {
      get
      {
        // Reads the field directly, like the other getters that bypass their name property.
        safeNetworkTextColor = (Color)ColorTypeConverter.ConvertFromInvariantString(safeNetworkTextColorName);
        return safeNetworkTextColor;
      }
      set
      {
        if (safeNetworkTextColor != value)
        {
          safeNetworkTextColor = value;
          SafeNetworkTextColorName = ColorTypeConverter.ConvertToInvariantString(safeNetworkTextColor);
          InvalidateProperties();
        }
      }
    }
    /// <summary>
    /// Gets or sets the SafeNetworkTextColorName.
    /// </summary>
    [Browsable(false)]
    public string SafeNetworkTextColorName
    {
      get { return safeNetworkTextColorName; }
      set { safeNetworkTextColorName = value; }
    }
    /// <summary>
    /// Color of the Safety Network which closes the worksheet
    /// </summary>
    [Description("Color of the Safety Network which closes the worksheet"), DisplayName("Safety Network Bottom Color"), Category("SAFECONF Colors"), XmlIgnore]
    public Color SafeNetworkBottomColor
    {
      get
      {
        // Same parse-and-cache read as the other colors. The default text comes from
        // Color.LightBlue.Name.
        safeNetworkBottomColor = (Color)ColorTypeConverter.ConvertFromInvariantString(safeNetworkBottomColorName);
        return safeNetworkBottomColor;
      }
      set
      {
        if (safeNetworkBottomColor != value)
        {
          safeNetworkBottomColor = value;
          SafeNetworkBottomColorName = ColorTypeConverter.ConvertToInvariantString(safeNetworkBottomColor);
          InvalidateProperties();
        }
      }
    }
    /// <summary>
    /// Gets or sets the SafeNetworkBottomColorName.
    /// </summary>
    [Browsable(false)]
    public string SafeNetworkBottomColorName
    {
      get { return safeNetworkBottomColorName; }
      set { safeNetworkBottomColorName = value; }
    }
    /// <summary>
    /// Color of a certified Safety Network.
    /// </summary>
    [Description("Color of a certified Safety Network."), DisplayName("Safety Network Certified Color"), Category("SAFECONF Colors"), XmlIgnore]
    public Color SafeNetworkCertifiedColor
    {
      get
      {
        // The default text comes from Color.Yellow.Name, the same text as the safe signal default.
        // The two properties are still stored and changed independently.
        safeNetworkCertifiedColor = (Color)ColorTypeConverter.ConvertFromInvariantString(safeNetworkCertifiedColorName);
        return safeNetworkCertifiedColor;
      }
      set
      {
        if (safeNetworkCertifiedColor != value)
        {
          safeNetworkCertifiedColor = value;
          SafeNetworkCertifiedColorName = ColorTypeConverter.ConvertToInvariantString(safeNetworkCertifiedColor);
          InvalidateProperties();
        }
      }
    }
    /// <summary>
    /// Gets or sets the SafeNetworkCertifiedColorName.
    /// </summary>
    [Browsable(false)]
    public string SafeNetworkCertifiedColorName
    {
      get { return safeNetworkCertifiedColorName; }
      set { safeNetworkCertifiedColorName = value; }
    }
    /// <summary>
    /// Color of a locked Safety Network.
    /// </summary>
    [Description("Color of a locked Safety Network."), DisplayName("Safety Network Locked Color"), Category("SAFECONF Colors"), XmlIgnore]
    public Color SafeNetworkLockedColor
    {
      get
      {
        // The default here is comma-separated component text rather than a color name. The same
        // converter must be able to parse both forms.
        safeNetworkLockedColor = (Color)ColorTypeConverter.ConvertFromInvariantString(safeNetworkLockedColorName);
        return safeNetworkLockedColor;
      }
      set
      {
        if (safeNetworkLockedColor != value)
        {
          safeNetworkLockedColor = value;
          SafeNetworkLockedColorName = ColorTypeConverter.ConvertToInvariantString(safeNetworkLockedColor);
          InvalidateProperties();
        }
      }
    }
    /// <summary>
    /// Gets or sets the SafeNetworkLockedColorName.
    /// </summary>
    [Browsable(false)]
    public string SafeNetworkLockedColorName
    {
      get { return safeNetworkLockedColorName; }
      set { safeNetworkLockedColorName = value; }
    }
    /// <summary>
    /// Color of a open Safety Network.
    /// </summary>
    [Description("Color of a open Safety Network."), DisplayName("Safety Network Open Color"), Category("SAFECONF Colors"), XmlIgnore]
    public Color SafeNetworkOpenColor
    {
      get
      {
        safeNetworkOpenColor = (Color)ColorTypeConverter.ConvertFromInvariantString(safeNetworkOpenColorName);
        return safeNetworkOpenColor;
      }
      set
      {
        if (safeNetworkOpenColor != value)
        {
          safeNetworkOpenColor = value;
          SafeNetworkOpenColorName = ColorTypeConverter.ConvertToInvariantString(safeNetworkOpenColor);
          InvalidateProperties();
        }
      }
    }
    /// <summary>
    /// Gets or sets the SafeNetworkOpenColorName.
    /// </summary>
    [Browsable(false)]
    public string SafeNetworkOpenColorName
    {
      get { return safeNetworkOpenColorName; }
      set { safeNetworkOpenColorName = value; }
    }

    /// <summary>
    /// Color of the paper background.
    /// </summary>
    [Description("Color of the paper background."), DisplayName("Paper Background Color"), Category("SAFECONF Colors"), XmlIgnore]
    public Color PaperBackgroundColor
    {
      get
      {
        // The default is also component text instead of a named color, so the parsed color is
        // unnamed. Equality in the setter treats it as differing from any named color.
        paperBackgroundColor = (Color)ColorTypeConverter.ConvertFromInvariantString(paperBackgroundColorName);
        return paperBackgroundColor;
      }
      set
      {
        if (paperBackgroundColor != value)
        {
          paperBackgroundColor = value;
          PaperBackgroundColorName = ColorTypeConverter.ConvertToInvariantString(paperBackgroundColor);
          InvalidateProperties();
        }
      }
    }
    /// <summary>
    /// Gets or sets the PaperBackgroundColorName.
    /// </summary>
    [Browsable(false)]
    public string PaperBackgroundColorName
    {
      get { return paperBackgroundColorName; }
      set { paperBackgroundColorName = value; }
    }
    /// <summary>
    /// Color of the paper shadow.
    /// </summary>
    [Description("Color of the paper shadow."), DisplayName("Paper Shadow Color"), Category("SAFECONF Colors"), XmlIgnore]
    public Color PaperShadowColor
    {
      get
      {
        paperShadowColor = (Color)ColorTypeConverter.ConvertFromInvariantString(paperShadowColorName);
        return paperShadowColor;
      }
      set
      {
        if (paperShadowColor != value)
        {
          paperShadowColor = value;
          PaperShadowColorName = ColorTypeConverter.ConvertToInvariantString(paperShadowColor);
          InvalidateProperties();
        }
      }
    }
    /// <summary>
    /// Gets or sets the PaperShadowColorName.
    /// </summary>
    [Browsable(false)]
    public string PaperShadowColorName
    {
      get { return paperShadowColorName; }
      set { paperShadowColorName = value; }
    }
    /// <summary>
    /// Background color of a open Safety Network.
    /// </summary>
    [Description("Background color of a open Safety Network."), DisplayName("Safety Network Open Background Color"), Category("SAFECONF Colors"), XmlIgnore]
    public Color SafeNetworkOpenBackgroundColor
    {
      get
      {
        // Parses the component-text default from safeNetworkOpenBackgroundColorName.
        safeNetworkOpenBackgroundColor = (Color)ColorTypeConverter.ConvertFromInvariantString(safeNetworkOpenBackgroundColorName);
        return safeNetworkOpenBackgroundColor;
      }
      set
      {
        if (safeNetworkOpenBackgroundColor != value)
        {
          safeNetworkOpenBackgroundColor = value;
          SafeNetworkOpenBackgroundColorName = ColorTypeConverter.ConvertToInvariantString(safeNetworkOpenBackgroundColor);
          InvalidateProperties();
        }
      }
    }
    /// <summary>
    /// Gets or sets the SafeNetworkOpenBackgroundColorName.
    /// </summary>
    [Browsable(false)]
    public string SafeNetworkOpenBackgroundColorName
    {
      get { return safeNetworkOpenBackgroundColorName; }
      set { safeNetworkOpenBackgroundColorName = value; }
    }
    /// <summary>
    /// Background color of a certified Safety Network.
    /// </summary>
    [Description("Background color of a certified Safety Network."), DisplayName("Safety Network Certified Background Color"), Category("SAFECONF Colors"), XmlIgnore]
    public Color SafeNetworkCertifiedBackgroundColor
    {
      get
      {
        safeNetworkCertifiedBackgroundColor = (Color)ColorTypeConverter.ConvertFromInvariantString(safeNetworkCertifiedBackgroundColorName);
        return safeNetworkCertifiedBackgroundColor;
      }
      set
      {
        if (safeNetworkCertifiedBackgroundColor != value)
        {
          safeNetworkCertifiedBackgroundColor = value;
          SafeNetworkCertifiedBackgroundColorName = ColorTypeConverter.ConvertToInvariantString(safeNetworkCertifiedBackgroundColor);
          InvalidateProperties();
        }
      }
    }
    /// <summary>
    /// Gets or sets the SafeNetworkCertifiedBackgroundColorName.
    /// </summary>
    [Browsable(false)]
    public string SafeNetworkCertifiedBackgroundColorName
    {
      get { return safeNetworkCertifiedBackgroundColorName; }
      set { safeNetworkCertifiedBackgroundColorName = value; }
    }
    /// <summary>
    /// Background color of a locked Safety Network.
    /// </summary>
    [Description("Background color of a locked Safety Network."), DisplayName("Safety Network Locked Background Color"), Category("SAFECONF Colors"), XmlIgnore]
    public Color SafeNetworkLockedBackgroundColor
    {
      get
      {
        // Parses the component-text default from safeNetworkLockedBackgroundColorName.
        safeNetworkLockedBackgroundColor = (Color)ColorTypeConverter.ConvertFromInvariantString(safeNetworkLockedBackgroundColorName);
        return safeNetworkLockedBackgroundColor;
      }
      set
      {
        if (safeNetworkLockedBackgroundColor != value)
        {
          safeNetworkLockedBackgroundColor = value;
          SafeNetworkLockedBackgroundColorName = ColorTypeConverter.ConvertToInvariantString(safeNetworkLockedBackgroundColor);
          InvalidateProperties();
        }
      }
    }
    /// <summary>
    /// Gets or sets the SafeNetworkLockedBackgroundColorName.
    /// </summary>
    [Browsable(false)]
    public string SafeNetworkLockedBackgroundColorName
    {
      get { return safeNetworkLockedBackgroundColorName; }
      set { safeNetworkLockedBackgroundColorName = value; }
    }
    #region private fields

    /// <summary>
    /// Caches of the last parsed or assigned colors. Each holds the default Color value until its
    /// getter or setter first runs, and none of them is serialized.
    /// </summary>
    private Color autoConnectionColor;
    private Color safeNetworkBottomColor;
    private Color safeNetworkCertifiedColor;
    private Color safeNetworkLockedColor;
    private Color safeNetworkOpenColor;
    private Color safeNetworkTextColor;
    private Color paperBackgroundColor;
    private Color paperShadowColor;
    private Color safeNetworkCertifiedBackgroundColor;
    private Color safeNetworkLockedBackgroundColor;
    private Color safeNetworkOpenBackgroundColor;
    private Color safeSignalColor;
    private Color nonSafeSignalColor;
    private Color diagnosticSignalColor;
    private Color constantSignalColor;
    private Color invalidSignalColor;
    private Color forcedColor;

    /// <summary>
    /// Defaults taken from Color.Name give the known color name as text, which the converter parses
    /// back into that named color on first read.
    /// </summary>
    private string autoConnectionColorName = Color.LimeGreen.Name;
    private string safeNetworkBottomColorName = Color.LightBlue.Name;
    private string safeNetworkCertifiedColorName = Color.Yellow.Name;
    /// <summary>
    /// Component-text default: it is parsed by the converter like a name, but yields an unnamed
    /// color.
    /// </summary>
    private string safeNetworkLockedColorName = "240, 198, 24";
    private string safeNetworkOpenColorName = Color.LimeGreen.Name;
    private string safeNetworkTextColorName = Color.Black.Name;
    /// <summary>
    /// Component-text default for the paper background. Its getter returns an unnamed color parsed
    /// from this text.
    /// </summary>
    private string paperBackgroundColorName = "144, 153, 174";
    private string paperShadowColorName = Color.Black.Name;
    private string safeNetworkCertifiedBackgroundColorName = Color.LightYellow.Name;
    /// <summary>
    /// Component-text defaults for two of the background colors; the next line is another.
    /// </summary>
    private string safeNetworkLockedBackgroundColorName = "250, 235, 215";
    private string safeNetworkOpenBackgroundColorName = "235, 254, 235";
    private string safeSignalColorName = Color.Yellow.Name;
    /// <summary>
    /// The non-safe, diagnostic and constant signal colors share the same default text, but each
    /// keeps its own string and cache.
    /// </summary>
    private string nonSafeSignalColorName = Color.LightGray.Name;
    private string diagnosticSignalColorName = Color.LightGray.Name;
    private string constantSignalColorName = Color.LightGray.Name;
    private string invalidSignalColorName = Color.Red.Name;
    /// <summary>
    /// These initializers are the only source of defaults. Deserialization overwrites them only for
    /// the elements present in the XML.
    /// </summary>
    private string forcedColorName = Color.Magenta.Name;

    #endregion
  }
}
