/*
 * Describes one pin of a function block over the shared GraphicObject data: its name, data type,
 * display and negation flags, edge kind and connection kind. When networks are built, a parameter
 * is never a member itself; its Parent handle leads to the owning block.
 */
using System;
using Syritia.GraphicData.Interfaces;

namespace Syritia.GraphicData.Internal
{
  [Serializable]
  public class GraphicParameter : GraphicObject, IGraphicParameter
  {
    private string parameterName;
    private string dataType;
    private bool negationAllowed;
    private bool nameVisible;
    private bool duplicatable;
    private bool connected;
    private bool negated;
    private bool explFeed;

    private Edge edge;
    private FPConnection connection;

    public GraphicParameter()
    {
    }

    /// <summary>
    /// Only calls the base Init, so this class's own fields keep their values when the object is
    /// reused.
    /// </summary>
    public override void  Init()
    {
      base.Init();
    }

    public string ParameterName
    {
      get { return parameterName; }
      set { parameterName = value; }
    }

    public string DataType
    {
      get { return dataType; }
      set { dataType = value; }
    }

    public bool NegationAllowed
    {
      get { return negationAllowed; }
      set { negationAllowed = value; }
    }

    public bool NameVisible
    {
      get { return nameVisible; }
      set { nameVisible = value; }
    }

    public bool AbleToDuplicate
    {
      get { return duplicatable; }
      set { duplicatable = value; }
    }

    public bool Connected
    {
      get { return connected; }
      set { connected = value; }
    }

    public bool Negated
    {
      get { return negated; }
      set { negated = value; }
    }

    /// <summary>
    /// A stored flag only; the network code records feedbacks in FeedBackSuccessorFBList and does
    /// not set it.
    /// </summary>
    public bool ExplicitFeedback
    {
      get { return explFeed; }
      set { explFeed = value; }
    }

    public Edge Edge
    {
      get { return edge; }
      set { edge = value; }
    }

    public FPConnection Connection
    {
      get { return connection; }
      set { connection = value; }
    }
  }
}
