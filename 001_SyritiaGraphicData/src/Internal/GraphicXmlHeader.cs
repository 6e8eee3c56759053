namespace Syritia.GraphicData.Internal
{
  /// <summary>
  /// Header definition for xml file.
  /// </summary>
  public class GraphicXmlHeader
  {
    #region private fields

    /// <summary>
    /// Plain serializable fields; the XmlSerializer writes each public property as an element.
    /// </summary>
    private long minObjectIndex;
    private bool mustBeCreated;
    private bool mustBeRouted;
    private bool mustBeRefurbished;

    #endregion

    /// <summary>
    /// Gets or sets the version number for graphic xml.
    /// </summary>
    public int Version
    {
      get { return version; }
      set { version = value; }
    }
    /// <summary>
    /// Gets or sets the MinObjectIndex.
    /// </summary>
    public long MinObjectIndex
    {
      get { return minObjectIndex; }
      set { minObjectIndex = value; }
    }
    /// <summary>
    /// Gets or sets the MustBeCreated.
    /// </summary>
    public bool MustBeCreated
    {
      get { return mustBeCreated; }
      set { mustBeCreated = value; }
    }
    /// <summary>
    /// Gets or sets the MustBeRouted.
    /// </summary>
    public bool MustBeRouted
    {
      get { return mustBeRouted; }
      set { mustBeRouted = value; }
    }
    /// <summary>
    /// Gets or sets the MustBeRefurbished.
    /// </summary>
    public bool MustBeRefurbished
    {
      get { return mustBeRefurbished; }
      set { mustBeRefurbished = value; }
    }

    /// <summary>
    /// Defaults to 1 so a header built in code, not read from a file, carries version 1, the same
    /// value Read resets TemplateVersionNumber to.
    /// </summary>
    private int version = 1;
  }
}
