namespace Syritia.GraphicData.Internal
{
  /// <summary>
  /// Interface for functionblocks in a MulticonnectionWorksheet
  /// </summary>
  public interface IGraphicSafeFunctionBlock : IGraphicFunctionBlock
  {
    /// <summary>
    /// Full name (including path) of Library of this FunctionBlock
    /// </summary>
    string FullName { get; set; }
    /// <summary>
    /// Full path and name of the imge of this FunctionBlock
    /// </summary>
    string ImagePath { get; set; }
    /// <summary>
    /// HelpID of this FunctionBlock
    /// </summary>
    long HelpId { get; set; }
    /// <summary>
    /// Indexes of input pins that have no representative in the safety library.
    /// </summary>
    int[] InDummyPositions { get; set; }
    /// <summary>
    /// Indexes of output pins that have no representative in the safety library.
    /// </summary>
    int[] OutDummyPositions { get; set; }
  }
}
