namespace Syritia.GraphicData.Interfaces
{
  // The ladder-style elements live here: only files that import this namespace use them.
  /// <summary>
  /// Public surface of GraphicContact.
  /// </summary>
  public interface IGraphicContact : IGraphicObject
  {
    ContactState State { get; set; }
    ContactType Type { get; set; }
    string VariableName { get; set; }
    long VariableHandle { get; set; }
  }
}
