namespace Syritia.GraphicData.Internal
{
  using System;

  /// <summary>
  /// FunctionBlock for a MultiConnection Worksheet
  /// </summary>
  [Serializable]
  public class GraphicSafeFunctionBlock : GraphicFunctionBlock, IGraphicSafeFunctionBlock
  {
    #region private

    private String fullName;
    private String imagePath;
    private long helpID;
    /// <summary>
    /// May be null when no pins are dummies; callers must check for this before iterating.
    /// </summary>
    private int[] inDummyPostions;
    private int[] outDummyPostions;

    #endregion

    /// <summary>
    /// Full path and name of the library of this FunctionBlock
    /// </summary>
    public string FullName
    {
      get { return fullName; }
      set { fullName = value; }
    }
    /// <summary>
    /// Full path and name of the image of this FunctionBlock
    /// </summary>
    public string ImagePath
    {
      get { return imagePath; }
      set { imagePath = value; }
    }
    /// <summary>
    /// HelpID of this FunctionBlock
    /// </summary>
    public long HelpId
    {
      get { return helpID; }
      set { helpID = value; }
    }
    /// <summary>
    /// Indexes of InputPins, that have no representative in SafetyLibrary.
    /// </summary>
    public int[] InDummyPositions
    {
      // Returns the array itself, not a copy, so a caller that changes its elements changes this
      // block.
      get { return inDummyPostions; }
      set { inDummyPostions = value; }
    }
    /// <summary>
    /// Indexes of OutputPins, that have no representative in SafetyLibrary.
    /// </summary>
    public int[] OutDummyPositions
    {
      get { return outDummyPostions; }
      set { outDummyPostions = value; }
    }
  }
}
