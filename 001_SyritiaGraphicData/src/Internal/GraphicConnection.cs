/*
 * Stores one drawn connection: the handles of the objects on its input and output sides, each with
 * a byte list alongside, the junction and line points, and flags for deletion, line type and
 * connector use. The lists are returned directly for callers to edit in place. Init empties them
 * and resets the flags so that an instance can be reused.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;

namespace Syritia.GraphicData.Internal
{
  public class GraphicConnection : IGraphicConnection
  {
    private List<long> inObjects = new List<long>();
    private List<byte> inObjectsDir = new List<byte>();
    private List<long> outObjects = new List<long>();
    private List<byte> outObjectsDir = new List<byte>();
    private List<Point> junctionPoints = new List<Point>();
    private List<Point> lines = new List<Point>();
    private bool deleted;
    private bool withConnectors;
    private long connectorNumber;

    private LineType type;

    public GraphicConnection()
    {
    }

    /// <summary>
    /// ConnectorNumber is left unchanged; only the lists, deleted, withConnectors and type (set
    /// back to Fbd) are reset.
    /// </summary>
    public void Init()
    {
      this.inObjects.Clear();
      this.inObjectsDir.Clear();
      this.outObjects.Clear();
      this.outObjectsDir.Clear();
      this.junctionPoints.Clear();
      this.lines.Clear();

      this.deleted = false;
      this.type = LineType.Fbd;
      this.withConnectors = false;
    }

    /// <summary>
    /// Returns the live list, not a copy, so edits by the caller change this connection.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
    public List<long> InObjects
    {
      get { return this.inObjects; }
    }

    [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
    public List<byte> InObjectsDir
    {
      get { return this.inObjectsDir; }
    }

    [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
    public List<long> OutObjects
    {
      get { return this.outObjects; }
    }

    [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
    public List<byte> OutObjectsDir
    {
      get { return this.outObjectsDir; }
    }

    [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
    public List<Point> JunctionPoints
    {
      get { return this.junctionPoints; }
    }

    [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
    public List<Point> Lines
    {
      get { return this.lines; }
    }

    public bool Deleted
    {
      get { return this.deleted; }
      set { this.deleted = value; }
    }

    public LineType Type
    {
      get { return this.type; }
      set { this.type = value; }
    }

    public bool WithConnectors
    {
      get { return this.withConnectors; }
      set { this.withConnectors = value; }
    }

    public long ConnectorNumber
    {
      get { return this.connectorNumber; }
      set { this.connectorNumber = value; }
    }
  }
}
