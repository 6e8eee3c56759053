namespace Syritia.GraphicData
{
  /// <summary>
  /// Kind and direction of a signal. The editor names the two directions from two ends: the
  /// process view (Input is read from the plant, Output is written to it) and the pin view
  /// (SignalOut has its pin on the right and feeds others, SignalIn has it on the left and is fed).
  /// </summary>
  public enum SignalType
  {
    // No type set yet: the default of a new signal; validation treats None like an unknown type.
    Undefined = 0,
    None = Undefined,
    // Read signal wired on its right edge (routing, constants TRUE/FALSE, "Incomming" may not meet an
    // FB output, Init links to the right); a local variable that gains successors, i.e. a reader.
    Input = 1,
    In = Input,
    Init = Input,
    Incomming = Input,
    SignalOut = Input,
    SoftOuput = Input,
    OutputVariable = Input,
    InsideSignalTarget = Input,
    Dynamic = Input,
    // Written signal wired on its left edge; only one per name ("OutputExists", IsUsedAsOutput);
    // a local variable that gains predecessors, i.e. the writer.
    Output = 2,
    Out = Output,
    OUT_SIGNAL = Output,
    OutputSignal = Output,
    Outgoing = Output,
    SignalIn = Output,
    SoftInput = Output,
    InputVariable = Output,
    InsideSignalSource = Output,
    Static = Output,
    // Local variable not yet tied to a direction: both pins, fits either side when replaced.
    SignalInOut = 3,
    Free = SignalInOut,
    Both = SignalInOut,
    SoftInputOutput = SignalInOut,
    // Each of the following is a state of its own.
    Constant = 4,
    Deleted = 5,
    DualSignal = 6,
    Pulse = 7,
  }
}
