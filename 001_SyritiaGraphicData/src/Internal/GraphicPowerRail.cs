/*
 * Marks a power rail object and whether it is the left one; new rails start as left rails.
 */
using Syritia.GraphicData.Interfaces;
using Syritia.GraphicData.Internal;

namespace Syritia.GraphicData.Internal
{
  public class GraphicPowerRail : GraphicObject, IGraphicPowerRail
  {
    private bool leftPR = true;

    public GraphicPowerRail()
    {
    }

    public bool LeftPR
    {
      get { return this.leftPR; }
      set { this.leftPR = value; }
    }
  }
}
