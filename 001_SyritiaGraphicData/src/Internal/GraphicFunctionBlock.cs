/*
 * Adds a function block's block name, instance name, task name, FB type and block type to the
 * shared GraphicObject data, each as a plain stored value. The network and execution-order code
 * reaches it through IGraphicFunctionBlock.
 */
using System;
using Syritia.GraphicData.Interfaces;
using Syritia.GraphicData.Internal;

namespace Syritia.GraphicData.Internal
{
  [Serializable]
  public class GraphicFunctionBlock : GraphicObject, IGraphicFunctionBlock
  {
    private string fbName;
    private string instanceName;
    private string taskName;
    private FBType fbType;
    private BlockType blockType;

    public GraphicFunctionBlock()
    {
    }

    public string FBName
    {
      get { return this.fbName; }
      set { this.fbName = value; }
    }

    public string InstanceName
    {
      get { return this.instanceName; }
      set { this.instanceName = value; }
    }

    public string TaskName
    {
      get { return this.taskName; }
      set { this.taskName = value; }
    }

    public FBType FBType
    {
      get { return this.fbType; }
      set { this.fbType = value; }
    }

    public BlockType BlockType
    {
      get { return this.blockType; }
      set { this.blockType = value; }
    }
  }
}
