/*
 * Holds the name and handle of the variable a graphic variable stands for. When networks are
 * built, these objects become seeds and neighbours.
 */
using Syritia.GraphicData.Interfaces;
using Syritia.GraphicData.Internal;

namespace Syritia.GraphicData.Internal
{
  public class GraphicVariable : GraphicObject, IGraphicVariable
  {
    private string variableName;
    private long variableHandle;

    public GraphicVariable()
    {
    }

    public string VariableName
    {
      get { return this.variableName; }
      set { this.variableName = value; }
    }

    public long VariableHandle
    {
      get { return this.variableHandle; }
      set { this.variableHandle = value; }
    }

  }
}
