namespace Syritia.GraphicData.Interfaces
{
  /// <summary>
  /// Public surface of GraphicVariable.
  /// </summary>
  public interface IGraphicVariable : IGraphicObject
  {
    string VariableName { get; set; }
    long VariableHandle { get; set; }
  }
}
