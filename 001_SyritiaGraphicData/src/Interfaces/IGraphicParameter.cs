using Syritia.GraphicData.Internal;

namespace Syritia.GraphicData
{
  /// <summary>
  /// Public surface of GraphicParameter, a pin of a function block.
  /// </summary>
  public interface IGraphicParameter : IGraphicObject
  {
    string ParameterName { get; set; }
    string DataType { get; set; }
    bool NegationAllowed { get; set; }
    bool NameVisible { get; set; }
    bool AbleToDuplicate { get; set; }
    bool Connected { get; set; }
    bool Negated { get; set; }
    bool ExplicitFeedback { get; set; }
    Edge Edge { get; set; }
    FPConnection Connection { get; set; }
  }
}
