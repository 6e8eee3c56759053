namespace Syritia.GraphicData.Internal
{
  /// <summary>
  /// Kind of a function block pin; the kind also fixes the side its connection point is drawn on.
  /// </summary>
  public enum FPConnection
  {
    // VAR_INPUT, drawn on the block's left side.
    Input = 0,
    IN = Input,
    connectionIn = Input,
    Left = Input,
    // VAR_OUTPUT, drawn on the right side.
    Output = 1,
    connectionOut = Output,
    Right = Output,
    // VAR_IN_OUT, points on both sides.
    InputOutput = 2,
    Inout = InputOutput,
    Both = InputOutput,
  }
}
