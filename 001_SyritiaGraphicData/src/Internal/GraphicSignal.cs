namespace Syritia.GraphicData.Internal
{
  using System;
  using System.Xml.Serialization;

  /// <summary>
  /// Signal for a MultiConnectionWorksheet
  /// </summary>
  [Serializable]
  public class GraphicSignal : GraphicObject, IGraphicSignal
  {
    /// <summary>
    /// Creates a new instance of the <see cref="GraphicSignal"/>
    /// class.
    /// </summary>
    public GraphicSignal()
    {
      // Constructor defaults; the XmlSerializer calls this before applying stored elements, so
      // signals without these elements in the file keep these values.
      hWState = SignalHWState.Equal;
      signaltype = SignalType.Undefined;
      safetyState = SafeState.Undefined;
    }
    /// <summary>
    /// Symbol Name of this signal
    /// </summary>
    public String SignalName
    {
      get { return signalName; }
      set { signalName = value; }
    }
    /// <summary>
    /// Signal Handl for this Signal.
    /// </summary>
    public long SignalHandle
    {
      get { return signalHandle; }
      set { signalHandle = value; }
    }
    /// <summary>
    /// Type of this signal
    /// </summary>
    public SignalType SignalType
    {
      get { return signaltype; }
      set { signaltype = value; }
    }
    /// <summary>
    /// Address (only used for in/out signals)
    /// </summary>
    public String Address
    {
      get { return address; }
      set { address = value; }
    }
    /// <summary>
    /// Indicates, if this signal is a constant
    /// </summary>
    public bool Constant
    {
      get { return constant; }
      set { constant = value; }
    }
    /// <summary>
    /// Type of Data this signal represents
    /// </summary>
    public String DataType
    {
      get { return dataType; }
      set { dataType = value; }
    }
    /// <summary>
    /// Hardware state of this signal
    /// </summary>
    public SignalHWState HWState
    {
      get { return hWState; }
      set { hWState = value; }
    }
    /// <summary>
    /// Safety state of this signal
    /// </summary>
    public SafeState SafetyState
    {
      get { return safetyState; }
      set { safetyState = value; }
    }
    /// <summary>
    /// Name of the category fof this signal.
    /// </summary>
    [XmlElement(ElementName = "CategorieName")]
    public string CategoryName
    {
      get { return categoryName; }
      set { categoryName = value; }
    }
    /// <summary>
    /// LVN for the debugger
    /// </summary>
    public int LocalVariableNumber
    {
      // No range is enforced; the default is 0 until a value is set.
      get { return localVariableNumber; }
      set { localVariableNumber = value; }
    }

    #region private
    private string signalName;
    private long signalHandle;
    private SignalType signaltype;
    private string address;
    private bool constant;
    private string dataType;
    private SignalHWState hWState;
    private SafeState safetyState;
    private string categoryName;
    private int localVariableNumber;
    #endregion
  }
}
