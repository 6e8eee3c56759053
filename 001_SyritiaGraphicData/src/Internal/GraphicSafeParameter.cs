namespace Syritia.GraphicData.Internal
{
  using System;

  /// <summary>
  /// Parameter Object fo a MulticonnectionWorksheet
  /// </summary>
  [Serializable]
  public class GraphicSafeParameter : GraphicParameter, IGraphicSafeParameter
  {
    #region private

    string fullName;
    string shortName;
    bool hide;
    bool constant;
    bool errorFlag;
    bool diagnoseFlag;
    /// <summary>
    /// No range is enforced here; negative values are stored as they are.
    /// </summary>
    int minNumberOfFP;
    /// <summary>
    /// Current, minimum and maximum values are kept as strings, so any numeric check has to happen
    /// where they are used.
    /// </summary>
    String currentValue;
    String minimumValue;
    String maximumValue;
    String valueChoices;
    bool hideContactArea;

    #endregion

    /// <summary>
    /// Long Name of the Parameter, incl. library path.
    /// </summary>
    public string FullName
    {
      get { return fullName; }
      set { fullName = value; }
    }
    /// <summary>
    /// Short name of the Parameter.
    /// </summary>
    public string ShortName
    {
      get { return shortName; }
      set { shortName = value; }
    }
    /// <summary>
    /// Indicates, if this ParameterShould be hidden.
    /// </summary>
    public bool Hide
    {
      get { return hide; }
      set { hide = value; }
    }
    /// <summary>
    /// Indicates, if this Paramerter represents a constant signal.
    /// </summary>
    public bool Constant
    {
      get { return constant; }
      set { constant = value; }
    }
    /// <summary>
    /// Indicates, if a failure will activate an error flag.
    /// </summary>
    public bool ErrorFlag
    {
      get { return errorFlag; }
      set { errorFlag = value; }
    }
    /// <summary>
    /// Indicates, if a switch to failsafe is not an immediate shutdown.
    /// </summary>
    public bool DiagnoseFlag
    {
      get { return diagnoseFlag; }
      set { diagnoseFlag = value; }
    }
    /// <summary>
    /// Minimum Number of frame periods to stay in a state.
    /// </summary>
    public int MinNumberOfFP
    {
      get { return minNumberOfFP; }
      set { minNumberOfFP = value; }
    }
    /// <summary>
    /// Value asigned in Automation Studio, 
    /// Should be used at all times
    /// </summary>
    public string CurrentValue
    {
      get { return currentValue; }
      set { currentValue = value; }
    }
    /// <summary>
    /// Minimum Value of this element.
    /// </summary>
    public string MinimumValue
    {
      get { return minimumValue; }
      set { minimumValue = value; }
    }
    /// <summary>
    /// Maximum value of this element.
    /// </summary>
    public string MaximumValue
    {
      get { return maximumValue; }
      set { maximumValue = value; }
    }
    /// <summary>
    /// Possible Value Choices.
    /// Lower case letters sperated by comma.
    /// </summary>
    public string ValueChoices
    {
      // Per the summary, a comma-separated list of lower case letters; it is stored without being
      // checked or normalised.
      get { return valueChoices; }
      set { valueChoices = value; }
    }
    /// <summary>
    /// Indicates, if the contact area should be hiding.
    /// </summary>
    public bool HideContactArea
    {
      get { return hideContactArea; }
      set { hideContactArea = value; }
    }
  }
}
