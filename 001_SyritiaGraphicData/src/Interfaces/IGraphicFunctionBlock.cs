/*
 * Exposes a function block's name, instance and task, plus its origin (FBType, which picks its
 * colours) and its kind (BlockType).
 */
using Syritia.GraphicData.Internal;

namespace Syritia.GraphicData
{
  /// <summary>
  /// Public surface of GraphicFunctionBlock.
  /// </summary>
  public interface IGraphicFunctionBlock : IGraphicObject
  {
    string FBName { get; set; }
    string InstanceName { get; set; }
    string TaskName { get; set; }
    FBType FBType { get; set; }
    BlockType BlockType { get; set; }
  }
}
