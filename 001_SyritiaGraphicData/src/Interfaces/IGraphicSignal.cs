/*
 * Exposes a signal's name and handle, direction, address, constant flag, data type, hardware and
 * safety states, category and local variable number.
 */
namespace Syritia.GraphicData
{
  /// <summary>
  /// Public surface of GraphicSignal.
  /// </summary>
  public interface IGraphicSignal : IGraphicObject
  {
    string SignalName { get; set; }
    long SignalHandle { get; set; }
    SignalType SignalType { get; set; }
    string Address { get; set; }
    bool Constant { get; set; }
    string DataType { get; set; }
    SignalHWState HWState { get; set; }
    SafeState SafetyState { get; set; }
    string CategoryName { get; set; }
    int LocalVariableNumber { get; set; }
  }
}
