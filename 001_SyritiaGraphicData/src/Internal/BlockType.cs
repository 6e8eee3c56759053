namespace Syritia.GraphicData.Internal
{
  /// <summary>
  /// Kind of a block (FUNCTION / FUNCTION_BLOCK in the function block data).
  /// </summary>
  public enum BlockType
  {
    Function = 0,
    // A block with an instance whose parameters are read online ("database parameters in
    // functionblocks").
    FunctionBlock = 1,
    F_MODULE = FunctionBlock,
    // Each of the following is a kind of its own.
    Parameter = 2,
    Derived = 3,
    ConstantVariable = 4,
    OPLPattern = 5,
    Text = 6,
  }
}
