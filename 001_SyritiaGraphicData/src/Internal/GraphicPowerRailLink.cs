/*
 * Adds no data or behaviour to GraphicObject; it only gives a distinct type.
 */
using Syritia.GraphicData.Interfaces;
using Syritia.GraphicData.Internal;

namespace Syritia.GraphicData.Internal
{
  public class GraphicPowerRailLink : GraphicObject, IGraphicPowerRailLink
  {
    public GraphicPowerRailLink()
    {
    }
  }
}
