/*
 * Represents one connection in a graphic editor as a GoDiagram node. Its children are Stroke line
 * segments, ConnectionPoint junction dots or AutoConnector markers, all built from an
 * IGraphicConnection that holds grid-based line endpoints, junction points, and parallel lists of
 * connected object numbers with their direction bytes. The Create methods clear or fill the node
 * and rebuild both the data object and the children, using the Controller to turn grid points into
 * document points and to supply pens and connector numbers. Moving, removing and dropping
 * connected objects raise custom Changed hints that ChangeValue replays for undo and redo, and
 * CopyObject routes data through ClipboardData according to the controller's CopyAction. The
 * controller must be set before Init or any Create method runs, because both read its pens and
 * grid sizes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Northwoods.Go;
using System.Drawing;
using System.Drawing.Drawing2D;
using Syritia.GraphicData;

namespace Syritia.ST.Graphic.GraphicEditorBase
{
    /// <summary>
    /// The fields marked NonSerialized (controller, connection data, pens) come back null after
    /// deserialization and have to be assigned again before the node is used.
    /// </summary>
    [Serializable()]
    internal class MultiStroke : GoNode, IDisposable
    {
        /// <summary>
        /// Custom subhints passed to Changed and handled in ChangeValue. One covers removal of the
        /// whole node; the other two cover removal of one entry from the in list or the out list,
        /// and each of those records carries an InOutObject.
        /// </summary>
        public const int ChangedRemoveMultiStroke = 10050;
        public const int ChangedMultiStrokeInObject = 10051;
        public const int ChangedMultiStrokeOutObject = 10052;
        
        /// <summary>
        /// Supplies grid sizes, pens, connector numbers and point conversion. It stays null after
        /// the default constructor until EditorController is set.
        /// </summary>
        [NonSerialized()]
        private Controller currentController;

        /// <summary>
        /// Connector number used when useConnectors is true. CreateNewMultiStrokeFromData treats a
        /// value below 1 as unassigned and fetches a new one from the controller.
        /// </summary>
        private long actConnectorNumber;

        /// <summary>
        /// Connector number used when useConnectors is false, with the same below-1 rule as
        /// actConnectorNumber.
        /// </summary>
        private long actAutoConnectorNumber;

        /// <summary>
        /// Selects which of the two counters is used and is passed on to each AutoConnector; Init
        /// resets it to false.
        /// </summary>
        private bool useConnectors;

        /// <summary>
        /// Data object behind the node. Location, the delete methods and ChangeValue edit its lists
        /// directly.
        /// </summary>
        [NonSerialized()]
        private IGraphicConnection iConnection;

        /// <summary>
        /// Pen from the controller that is assigned to every Stroke child. SetOfflinePen and
        /// SwitchOnlineOnOff restore it, and Dispose disposes it.
        /// </summary>
        [NonSerialized()]
        protected Pen strokePen;

        /// <summary>
        /// True when the children are Stroke segments, false when the node holds only connectors.
        /// </summary>
        private bool hasStrokes;

        /// <summary>
        /// Checked by Paint to decide whether PaintHighlight runs before the normal drawing.
        /// </summary>
        protected bool highlighted;

        [NonSerialized()]
        protected Pen highlightPen;

        protected bool hightlightable;

        /// <summary>
        /// Last snapshot used by CopyObject and ReadClipboardData to carry connection data between
        /// copies.
        /// </summary>
        private ClipboardData clipboardData;

        #region constructors
        // constructors
        /// <summary>
        /// Default constructor for internal use.
        /// </summary>
        internal MultiStroke()
        {
        }

        /// <summary>
        /// Constructor for user
        /// </summary>
        /// <param name="controller"></param>
        internal MultiStroke(Controller controller)
        {
            // Only stores the controller; Init still has to be called before the node is drawn.
            this.EditorController = controller;
        }
        #endregion

        #region propertie
        // propertie
        internal bool Hightlighted
        {
            get { return highlighted; }
            set { highlighted = value; }
        }


        /// <summary>
        /// Shifts the multistroke to a new location
        /// </summary>
        public override PointF Location
        {
            get { return base.Location; }
            set
            {
                // Captured before base.Location changes, because it is needed both for the offset
                // and for the undo record.
                PointF preLocation = base.Location;
                base.Location = value;
                // shift connectors
                PointF offset = EditorUtils.CalculateOffset(value, preLocation);
                // nothing should happen on two locations on the same grid
                Point movePoint = new Point((int)(offset.X / this.currentController.LineGridWidth),
                                                (int)(offset.Y / this.currentController.LineGridHeight));

                // The offset is converted to whole grid cells with truncation toward zero. An
                // offset of (25, -10) on a 10 by 5 grid gives (2, -2), while (9, 4) gives (0, 0)
                // and leaves every point unchanged. Line and junction points are kept in grid
                // units, so they move by cells and not by document units.
                for (int pointIndex = 0; pointIndex < this.IConnection.Lines.Count; pointIndex++)
                {
                    // Point is a struct, so each element is read, offset and written back;
                    // offsetting a copy alone would leave the list unchanged.
                    Point relPoint = this.IConnection.Lines[pointIndex];
                    relPoint.Offset(movePoint);
                    this.IConnection.Lines[pointIndex] = relPoint;
                }

                // Junction points are shifted by the same cell offset so that they stay on their
                // lines.
                for (int pointIndex = 0; pointIndex < this.IConnection.JunctionPoints.Count; pointIndex++)
                {
                    Point relPoint = this.IConnection.JunctionPoints[pointIndex];
                    relPoint.Offset(movePoint);
                    this.IConnection.JunctionPoints[pointIndex] = relPoint;
                }

                // Records the old and new location under hint 10003 so ChangeValue can shift the
                // grid data again on undo and redo.
                this.Changed(10003, 0,
                                preLocation, GoObject.NullRect,
                                0, this.Location, GoObject.NullRect);
            }
        }

        /// <summary>
        /// Gives this multistroke the ability to be highlighted.
        /// Should be overridden always and no recursive child should be included.
        /// </summary>
        internal virtual bool Highlightable
        {
            // Checked by SetAllSuccessorStrokesHighlight; selection highlighting in OnGotSelection
            // does not consult it.
            get { return hightlightable; }
            set { hightlightable = value; }
        }

        /// <summary>
        /// Indicates if the multistroke has child streokes.
        /// </summary>
        internal bool HasStrokes
        {
            get { return hasStrokes; }
            set { hasStrokes = value; }
        }

        /// <summary>
        /// contains the graphic and connection points to identyfy the stroke
        /// </summary>
        internal IGraphicConnection IConnection
        {
            get { return this.iConnection; }
            set { this.iConnection = value; }
        }

        /// <summary>
        /// Der Controller des Editors.
        /// </summary>
        internal Controller EditorController
        {
            get { return this.currentController; }
            set { this.currentController = value; }
        }

        internal long ActConnectorNumber
        {
            get { return this.actConnectorNumber; }
            set { this.actConnectorNumber = value; }
        }

        internal long ActAutoConnectorNumber 
        { 
            get { return this.actAutoConnectorNumber; } 
            set { this.actAutoConnectorNumber = value; } 
        }

        internal ClipboardData ClipboardData
        {
            get { return this.clipboardData; }
            set { this.clipboardData = value; }
        }

        /// <summary>
        /// Gets or sets the highlight-pen of this multistroke.
        /// </summary>
        internal Pen HighlightPen 
        { 
            get { return this.highlightPen; } 
            set { this.highlightPen = value; } 
        }
        #endregion

        //methods
        #region methods

        /// <summary>
        /// Base init method after contructor.
        /// </summary>
        internal void Init()
        {
            // Resets both connector counters and the connector mode; it must run after the
            // controller is set, because it reads pens from it.
            this.actConnectorNumber = 0;
            this.actAutoConnectorNumber = 0;
            this.useConnectors = false;

            // set goobject flags
            this.Resizable = false;
            // The node can be selected but cannot be resized, reshaped or moved by dragging.
            this.Reshapable = false;
            this.Selectable = true;
            this.Movable = false;
            this.DragsNode = false;

            this.Highlightable = true;

            bool isArrow;
            Color color = Color.Empty;
            // Only the color and the stroke pen are used here.
            this.currentController.GetMultiStrokeProperties(this, out color, out this.strokePen, out isArrow);

            // The highlight pen is two units wider than the stroke pen: a 1-unit stroke gives a
            // 3-unit highlight, which shows one unit on each side when drawn beneath the stroke.
            // Square caps also extend it past the segment ends.
            this.highlightPen = new Pen(color, this.strokePen.Width + 2.0f);
            this.highlightPen.EndCap = System.Drawing.Drawing2D.LineCap.Square;
            this.highlightPen.StartCap = System.Drawing.Drawing2D.LineCap.Square;
        }

        internal virtual ClipboardData WriteClipboardData()
        {
            // The out objects go to PredecessorList and the in objects to SuccessorList, followed
            // by line and junction points. The direction lists are not included. ReadClipboardData
            // maps the lists back the same way, so a round trip keeps each side.
            ClipboardData clipData = new ClipboardData();

            foreach (long number in this.iConnection.OutObjects)
            {
                clipData.PredecessorList.Add(number);
            }
            foreach (long number in this.iConnection.InObjects)
            {
                clipData.SuccessorList.Add(number);
            }
            foreach (Point point in this.iConnection.Lines)
            {
                clipData.Lines.Add(point);
            }
            foreach (Point point in this.iConnection.JunctionPoints)
            {
                clipData.JunctionPoints.Add(point);
            }

            return clipData;
        }

        internal void ReadClipboardData(ClipboardData clipData)
        {
            // The flag passed to CreateConnections is true only when the print layer is inactive
            // and the copy action is not TemporaryHardCopy.
            bool mitPK = false;

            if ((!this.EditorController.PrintLayerActive) &&
                  (this.EditorController.CopyAction != CopyAction.TemporaryHardCopy))
            {
                mitPK = true;
            }

            // A fresh data object is created, so the copy does not share lists with the source. It
            // is then set to have no connectors and connector number 0.
            this.iConnection = this.EditorController.MyView.Data.CreateConnections(mitPK);
            this.iConnection.Init();
            this.iConnection.WithConnectors = false;
            this.iConnection.ConnectorNumber = 0;

            // Kept so that a later CopyObject in paste mode can pass the same snapshot on.
            this.clipboardData = clipData;

            foreach (long number in clipData.SuccessorList)
            {
                this.iConnection.InObjects.Add(number);
            }
            foreach (long number in clipData.PredecessorList)
            {
                this.iConnection.OutObjects.Add(number);
            }
            foreach (Point point in clipData.Lines)
            {
                this.iConnection.Lines.Add(point);
            }
            foreach (Point point in clipData.JunctionPoints)
            {
                this.iConnection.JunctionPoints.Add(point);
            }
        }

        /// <summary>
        /// Gives newMs a fresh connection with the same in and out objects and direction bytes, in
        /// the same order. Lines and junction points are not copied, so the copy carries endpoints
        /// only.
        /// </summary>
        internal void CopyConnectionsData(MultiStroke newMs)
        {
            bool mitPK = false;

            if ((!this.EditorController.PrintLayerActive) &&
                  (this.EditorController.CopyAction != CopyAction.TemporaryHardCopy))
            {
                mitPK = true;
            }

            newMs.IConnection = this.EditorController.MyView.Data.CreateConnections(mitPK);
            newMs.IConnection.Init();
            newMs.IConnection.WithConnectors = false;
            newMs.IConnection.ConnectorNumber = 0;

            foreach (long number in this.IConnection.InObjects)
            {
                newMs.IConnection.InObjects.Add(number);
            }
            foreach (long number in this.IConnection.OutObjects)
            {
                newMs.IConnection.OutObjects.Add(number);
            }

            foreach (byte direction in this.IConnection.InObjectsDir)
            {
                newMs.IConnection.InObjectsDir.Add(direction);
            }
            foreach (byte direction in this.IConnection.OutObjectsDir)
            {
                newMs.IConnection.OutObjectsDir.Add(direction);
            }
        }

        /// <summary>
        /// Draws each Stroke child's segment between its first two points with the wide highlight
        /// pen. Other children, such as junction dots and connectors, get no highlight.
        /// </summary>
        protected virtual void PaintHighlight(Graphics g)
        {
            foreach (GoObject aObj in this)
            {
                Stroke sObj = aObj as Stroke;
                if (sObj != null)
                {
                    System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
                    path.AddLine(sObj.GetPoint(0), sObj.GetPoint(1));
                    g.DrawPath(this.highlightPen, path);
                }
            }
        }

        /// <summary>
        /// Context menu handler: finds the view that owns the menu item and deletes that view's
        /// current selection; without a view nothing happens.
        /// </summary>
        internal void Delete_Command(object sender, EventArgs e)
        {
            GoView view = GoContextMenu.FindView(sender as MenuItem);
            if (view != null) 
			{
				view.EditDelete();
			}
        }

        /// <summary>
        /// Builds only the endpoint lists of a connection, with no children, from tables that map
        /// object numbers to direction bytes.
        /// </summary>
        internal void CreateDummyMultiStrokeForReRoute(Hashtable outObjects, Hashtable inObjects)
        {
            // If either table or the controller is null, nothing happens and iConnection keeps its
            // previous value.
            if (outObjects != null && inObjects != null && this.EditorController != null)
            {
                this.iConnection = this.EditorController.MyView.Data.CreateConnections(false);
                if (this.iConnection != null)
                {
                    this.iConnection.Init();

                    this.iConnection.WithConnectors = false;
                    this.iConnection.ConnectorNumber = 0;

                    // Each number and its direction are added in the same pass, so the two lists
                    // stay index-aligned; Hashtable key order is unspecified, so list order need
                    // not match insertion order.
                    foreach (long number in outObjects.Keys)
                    {
                        this.iConnection.OutObjects.Add(number);
                        this.iConnection.OutObjectsDir.Add((byte)outObjects[number]);
                    }
                    foreach (long number in inObjects.Keys)
                    {
                        this.iConnection.InObjects.Add(number);
                        this.iConnection.InObjectsDir.Add((byte)inObjects[number]);
                    }
                }
            }
        }

        /// <summary>
        /// Erzeugt neue Multinodeelemente (verbindung, usw.)
        /// </summary>
        internal void CreateNewMultiStroke(Hashtable outObjects, Hashtable inObjects, List<Lines> newLines, List<Point> newJunctions)
        {
            // Removes all current children; the data object is then replaced as well, so nothing
            // from an earlier build survives.
            this.Clear();

            this.HasStrokes = true;

            this.iConnection = this.EditorController.MyView.Data.CreateConnections(!this.EditorController.PrintLayerActive);
            this.iConnection.Init();
            this.iConnection.WithConnectors = false;
            this.iConnection.ConnectorNumber = 0;

            int strokeIndex;
            bool isArrow;

            // Keys must be boxed long and values boxed byte; any other type throws
            // InvalidCastException at the cast.
            foreach (Object actObj in outObjects.Keys)
            {
                this.iConnection.OutObjects.Add((long)actObj);
                this.iConnection.OutObjectsDir.Add((byte)outObjects[actObj]);
            }

            foreach (Object actObj in inObjects.Keys)
            {
                this.iConnection.InObjects.Add((long)actObj);
                this.iConnection.InObjectsDir.Add((byte)inObjects[actObj]);
            }

            Color color = Color.Empty;
            this.currentController.GetMultiStrokeProperties(this, out color, out this.strokePen, out isArrow);

            for (strokeIndex = 0; strokeIndex < newLines.Count; strokeIndex++)
            {
                Lines line = newLines[strokeIndex];
                // Zero-length lines are skipped entirely, producing neither a stroke nor Lines
                // entries, so Lines always grows by a start/end pair.
                if (line.StartPoint != line.EndPoint)
                {

                    Stroke sObj = new Stroke();
                    sObj.Init();
                    sObj.Pen = this.strokePen;
                    // The stroke is drawn in document coordinates, while Lines keeps the grid
                    // coordinates.
                    sObj.AddPoint(this.currentController.DocPointFromGrid(line.StartPoint));
                    sObj.AddPoint(this.currentController.DocPointFromGrid(line.EndPoint));
                    
                    this.iConnection.Lines.Add(line.StartPoint);
                    this.iConnection.Lines.Add(line.EndPoint);
                    if (this.currentController.UseArrowLines)
                    {
                        if (isArrow)
                        {
                            // A stroke becomes an arrow only when both UseArrowLines and isArrow
                            // hold and the line runs leftward or upward by more than 3 grid units.
                            // Start (10,4) to end (5,4) differs by 5 and becomes an arrow; (10,4)
                            // to (8,4) differs by 2 and does not; (2,2) to (9,2) runs rightward
                            // and does not.
                            if ((line.StartPoint.X > line.EndPoint.X && (line.StartPoint.X - line.EndPoint.X) > 3) ||
                                (line.StartPoint.Y > line.EndPoint.Y && (line.StartPoint.Y - line.EndPoint.Y) > 3))
                            {
                                sObj.ToArrow = true;
                            }
                        }
                    }
                    this.InsertAfter(null, sObj);
                }
            }

            // Without UseConnectionPoints, newJunctions is ignored and JunctionPoints stays empty.
            if (this.currentController.UseConnectionPoints)
            {
                for (strokeIndex = 0; strokeIndex < newJunctions.Count; strokeIndex++)
                {
                    this.iConnection.JunctionPoints.Add(newJunctions[strokeIndex]);

                    ConnectionPoint sObj = new ConnectionPoint(this.EditorController);
                    sObj.Init();
                    // The dot size follows the grid and pen: a 10 by 10 grid with a 1-unit pen
                    // gives 0.6*10 - 1 + 1 = 6 in each direction.
                    sObj.PointHeight = (0.6f * this.currentController.LineGridHeight) - 1f + this.strokePen.Width;
                    sObj.PointWidth = (0.6f * this.currentController.LineGridWidth) - 1f + this.strokePen.Width;
                    sObj.SetType(ConnectionPointType.Ellipse, false);
                    sObj.SetCenterPoint(this.currentController.DocPointFromGrid(newJunctions[strokeIndex]));
                    sObj.ConnectionPointVisible = true;
                    this.InsertAfter(null, sObj);
                }
            }
        }

        /// <summary>
        /// Builds a strokeless node of AutoConnector markers at each connected object's connection
        /// point, sharing one connector number.
        /// </summary>
        internal void CreateNewMultiStroke(Hashtable outObjects, Hashtable inObjects, long actNumber)
        {
            this.Clear();

            this.HasStrokes = false;

            this.iConnection = this.EditorController.MyView.Data.CreateConnections(!this.EditorController.PrintLayerActive);
            this.iConnection.Init();
            // Marks the data as connector-based with the given number; useConnectors decides which
            // counter also stores that number.
            this.iConnection.WithConnectors = true;
            this.iConnection.ConnectorNumber = actNumber;

            if (this.useConnectors)
            {
                this.actConnectorNumber = actNumber;
            }
            else
            {
                this.actAutoConnectorNumber = actNumber;
            }

            LinkType type;
            long number;
           
            foreach (Object actObj in outObjects.Keys)
            {
                this.iConnection.OutObjects.Add((long)actObj);
                this.iConnection.OutObjectsDir.Add((byte)outObjects[actObj]);
            }
            foreach (Object actObj in inObjects.Keys)
            {
                this.iConnection.InObjects.Add((long)actObj);
                this.iConnection.InObjectsDir.Add((byte)inObjects[actObj]);
            }

            StringBuilder sbar = new StringBuilder("");
            // In-side connectors are added first (flag true), then out-side connectors. An object
            // whose connection point cannot be resolved remains in the lists but gets no
            // connector.
            foreach (Object actObj in inObjects.Keys)
            {              
                PointF pf;
                number = (long)actObj;
                if (this.EditorController.GetObjectsConnectionDocPointF(number, ((byte)inObjects[actObj]), out pf, out type))
                {
                    AutoConnector sObj = new AutoConnector(pf, true, actNumber, this.useConnectors);
                    sObj.Init();
                    sObj.ToolTipText = sbar.ToString();
                    this.Add(sObj);
                }
            }
            foreach (Object actObj in outObjects.Keys)
            {                
                PointF pf;
                number = (long)actObj;
                if (this.EditorController.GetObjectsConnectionDocPointF(number, ((byte)outObjects[actObj]), out pf, out type))
                {
                    AutoConnector sObj = new AutoConnector(pf, false, actNumber, this.useConnectors);
                    sObj.Init();
                    sObj.ToolTipText = sbar.ToString();
                    this.Add(sObj);
                }
            }
        }

        /// <summary>
        /// Erzeugt neue Multinodeelemente (verbindung, usw.)
        /// aber nur mit ihren Connectorelementen ohne Strokes
        /// </summary>
        internal void CreateOnlyConnectorMultiStroke(Hashtable outObjects, Hashtable inObjects, float connectorHeight, float connectorWidth)
        {
            // Leaves iConnection untouched and creates only AutoConnector children with explicit
            // sizes.
            this.Clear();

            this.HasStrokes = false;

            LinkType type;
            long number;

            // Fetched once, so every connector built by this call shares the same auto number.
            int actNumber = this.EditorController.GetAutoConnectorNumber();

            foreach (Object actObj in inObjects.Keys)
            {
                PointF pf;
                number = (long)actObj;
                if (this.EditorController.GetObjectsConnectionDocPointF(number, ((byte)inObjects[actObj]), out pf, out type))
                {
                    AutoConnector sObj = new AutoConnector(pf, true, actNumber, connectorHeight, connectorWidth);
                    sObj.Init();
                    this.Add(sObj);
                }
            }

            foreach (Object actObj in outObjects.Keys)
            {
                PointF pf;
                number = (long)actObj;
                if (this.EditorController.GetObjectsConnectionDocPointF(number, ((byte)outObjects[actObj]), out pf, out type))
                {
                    AutoConnector sObj = new AutoConnector(pf, false, actNumber, connectorHeight, connectorWidth);
                    sObj.Init();
                    this.Add(sObj);
                }
            }
        }

        internal void CreateNewMultiStrokeFromData(IGraphicConnection IConnect)
        {
            // A null argument is rejected before any state changes.
            if (IConnect == null)
            {
                throw new ArgumentOutOfRangeException("IConnect", "Data object is null.");
            }

            // The given object is stored directly, so later edits through this node change the
            // caller's data object.
            this.iConnection = IConnect;
            bool isArrow;
            Color color = Color.Empty;
            this.currentController.GetMultiStrokeProperties(this, out color, out this.strokePen, out isArrow);

            int strokeIndex;

            // With more than one line entry, strokes are built. Otherwise, if WithConnectors is
            // set, connectors are built; otherwise nothing is built and HasStrokes is unchanged.
            // Existing children are not cleared first.
            if (this.iConnection.Lines.Count > 1)
            {
                this.HasStrokes = true;

                // Lines holds start/end pairs. With 5 entries the loop visits indices 0 and 2,
                // drawing (0,1) and (2,3); entry 4 has no partner and draws nothing.
                for (strokeIndex = 0; strokeIndex < this.iConnection.Lines.Count - 1; strokeIndex+= 2)
                {
                    Stroke sObj = new Stroke();
                    sObj.Init();
                    sObj.Pen = this.strokePen;
                    sObj.AddPoint(this.currentController.DocPointFromGrid(this.iConnection.Lines[strokeIndex]));
                    sObj.AddPoint(this.currentController.DocPointFromGrid(this.iConnection.Lines[strokeIndex + 1]));
                    
                    if (this.currentController.UseArrowLines)
                    {
                        if (isArrow)
                        {
                            // Unlike CreateNewMultiStroke, this test compares document coordinates
                            // after conversion, so the threshold of 3 is in document units, not
                            // grid cells.
                            if ((sObj.GetPoint(0).X > sObj.GetPoint(1).X && (sObj.GetPoint(0).X - sObj.GetPoint(1).X) > 3) ||
                                (sObj.GetPoint(0).Y > sObj.GetPoint(1).Y && (sObj.GetPoint(0).Y - sObj.GetPoint(1).Y) > 3))
                            {
                                sObj.ToArrow = true;
                            }
                        }
                    }

                    this.InsertAfter(null, sObj);
                }

                if (this.currentController.UseConnectionPoints)
                {
                    for (strokeIndex = 0; strokeIndex < this.iConnection.JunctionPoints.Count; strokeIndex++)
                    {
                        ConnectionPoint sObj = new ConnectionPoint(this.EditorController);
                        sObj.Init();
                        // Here the dot size depends only on the pen: a 1.5-unit pen gives a 3-unit
                        // dot, whatever the grid size.
                        sObj.PointHeight = 2 * this.strokePen.Width;
                        sObj.PointWidth = 2 * this.strokePen.Width;
                        sObj.SetType(ConnectionPointType.Ellipse, false);
                        sObj.SetCenterPoint(this.currentController.DocPointFromGrid(this.iConnection.JunctionPoints[strokeIndex]));
                        sObj.ConnectionPointVisible = true;
                        this.InsertAfter(null, sObj);
                    }
                }
            }
            else if (this.iConnection.WithConnectors)
            {
                // Es sind keine Linien vorhanden also nur Connector
                long actNumber = 0;
                this.HasStrokes = false;

                // A counter below 1 counts as unassigned and is fetched from the controller once;
                // later rebuilds reuse it.
                if (this.useConnectors)
                {
                    if (ActConnectorNumber < 1)
                        ActConnectorNumber = EditorController.GetConnectorNumber();
                    actNumber = ActConnectorNumber;
                }
                else
                {
                    if (ActAutoConnectorNumber < 1)
                        ActAutoConnectorNumber = EditorController.GetAutoConnectorNumber();
                    actNumber = ActAutoConnectorNumber;
                }

                LinkType type;

                // Bounded by the shorter of the object and direction lists, so trailing entries of
                // a longer list are skipped. Out connectors come first here.
                for (strokeIndex = 0; strokeIndex < iConnection.OutObjects.Count && strokeIndex < iConnection.OutObjectsDir.Count; strokeIndex++)
                {
                    PointF pf;
                    if (this.EditorController.GetObjectsConnectionDocPointF(iConnection.OutObjects[strokeIndex], iConnection.OutObjectsDir[strokeIndex], out pf, out type))
                    {
                        AutoConnector sObj = new AutoConnector(pf, false, actNumber, this.useConnectors);
                        sObj.Init();
                        this.Add(sObj);
                    }
                }

                for (strokeIndex = 0; strokeIndex < iConnection.InObjects.Count && strokeIndex < iConnection.InObjectsDir.Count; strokeIndex++)
                {
                    PointF pf;
                    if (this.EditorController.GetObjectsConnectionDocPointF(iConnection.InObjects[strokeIndex], iConnection.InObjectsDir[strokeIndex], out pf, out type))
                    {
                        AutoConnector sObj = new AutoConnector(pf, true, actNumber, this.useConnectors);
                        sObj.Init();
                        this.Add(sObj);
                    }
                }
            }
        }

        /// <summary>
        /// Checks only the side named by type; any type other than Out or In returns false.
        /// </summary>
        internal bool IsConnectedToObject(long testObjectNumber, LinkType type)
        {
            if (type == LinkType.Out)
            {
                if (this.iConnection.OutObjects.Contains(testObjectNumber))
                {
                    return true;
                }
            }
            else if (type == LinkType.In)
            {
                if (this.iConnection.InObjects.Contains(testObjectNumber))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True if the number appears on either side of the connection.
        /// </summary>
        internal bool IsConnectedToObject(long testObjectNumber)
        {
            if (this.IsConnectedToSourceObject(testObjectNumber) || this.IsConnectedToDestinationObject(testObjectNumber))
            {
                return true;
            }
            return false;
        }

        internal bool IsConnectedToSourceObject(long testObjectNumber)
        {
            if (this.iConnection.OutObjects.Contains(testObjectNumber))
            {
                return true;
            }
            return false;
        }

        internal bool IsConnectedToDestinationObject(long testObjectNumber)
        {
            if (this.iConnection.InObjects.Contains(testObjectNumber))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Löscht alle in und out Objecte (ausser den Lines und den JUnction Points)
        /// </summary>
        internal void DeleteAllConnectedObjects()
        {
            // Iterates from the end, so each RemoveAt leaves the lower indices and the recorded
            // index valid for reinsertion.
            for (int index = this.iConnection.InObjects.Count - 1; index >= 0; index--)
            {
                InOutObject inoutObj = new InOutObject(index, this.iConnection.InObjectsDir[index], this.iConnection.InObjects[index]);

                this.iConnection.InObjects.RemoveAt(index);
                this.iConnection.InObjectsDir.RemoveAt(index);

                // The same InOutObject serves as old and new value. ChangeValue reinserts it at
                // its index on undo and removes at that index on redo.
                this.Changed(ChangedMultiStrokeInObject, inoutObj.Index, inoutObj,
                               GoObject.NullRect, inoutObj.Index, inoutObj, GoObject.NullRect);
            }
            for (int index = this.iConnection.OutObjects.Count - 1; index >= 0; index--)
            {
                InOutObject inoutObj = new InOutObject(index, this.iConnection.OutObjectsDir[index], this.iConnection.OutObjects[index]);

                this.iConnection.OutObjects.RemoveAt(index);
                this.iConnection.OutObjectsDir.RemoveAt(index);

                this.Changed(ChangedMultiStrokeOutObject, inoutObj.Index, inoutObj,
                                GoObject.NullRect, inoutObj.Index, inoutObj, GoObject.NullRect);
            }
        }

        /// <summary>
        /// Removes only the first occurrence in each list. A number present on both sides is
        /// removed from both, with a separate undo record for each.
        /// </summary>
        internal void DeleteConnectedObject(long objectNumber)
        {
            if (this.iConnection.InObjects.Contains(objectNumber))
            {
                int number = this.iConnection.InObjects.IndexOf(objectNumber);
                InOutObject inoutObj = new InOutObject(number, this.iConnection.InObjectsDir[number], objectNumber);

                this.iConnection.InObjects.RemoveAt(inoutObj.Index);
                this.iConnection.InObjectsDir.RemoveAt(inoutObj.Index);

                this.Changed(ChangedMultiStrokeInObject, inoutObj.Index, inoutObj,
                                GoObject.NullRect, inoutObj.Index, inoutObj, GoObject.NullRect);
            }
            if (this.iConnection.OutObjects.Contains(objectNumber))
            {
                int number = this.iConnection.OutObjects.IndexOf(objectNumber);
                InOutObject inoutObj = new InOutObject(this.iConnection.OutObjects.IndexOf(objectNumber), this.iConnection.OutObjectsDir[number], objectNumber);

                this.iConnection.OutObjects.RemoveAt(inoutObj.Index);
                this.iConnection.OutObjectsDir.RemoveAt(inoutObj.Index);

                this.Changed(ChangedMultiStrokeOutObject, inoutObj.Index, inoutObj,
                                GoObject.NullRect, inoutObj.Index, inoutObj, GoObject.NullRect);
            }
        }

        /// <summary>
        /// Builds tables from object number to direction byte; Hashtable.Add throws
        /// ArgumentException if a number repeats on the same side.
        /// </summary>
        internal void GetInOutObjects(out Hashtable startObjects, out Hashtable endObjects)
        {
            startObjects = new Hashtable();
            endObjects = new Hashtable();

            for (int startIndex = 0;
                (startIndex < this.iConnection.OutObjects.Count && startIndex < this.iConnection.OutObjectsDir.Count);
                startIndex++)
            {
                startObjects.Add(this.iConnection.OutObjects[startIndex], this.iConnection.OutObjectsDir[startIndex]);
            }

            for (int endIndex = 0;
                (endIndex < this.iConnection.InObjects.Count && endIndex < this.iConnection.InObjectsDir.Count);
                endIndex++)
            {
                endObjects.Add(this.iConnection.InObjects[endIndex], this.iConnection.InObjectsDir[endIndex]);
            }


        }

        /// <summary>
        /// Gets the linked out and in objects.
        /// </summary>
        /// <param name="outObjects"></param>
        /// <param name="inObjects"></param>
        /// <returns>true, if all linked objectsared undamaged.</returns>
        internal virtual bool GetInObjectsConnectedToMarkedStrokes(out Hashtable outObjects, out Hashtable inObjects)
        {
            // In this class the result is always true, because the method only delegates to
            // GetInOutObjects.
            bool isUndamaged = true;

            GetInOutObjects(out outObjects, out inObjects);

            return isUndamaged;
        }

        public override void Remove(GoObject obj)
        {
            // Records the previous Deleted flag as 1 or 0 against a new value of 1, so undo can
            // restore the flag. The whole node is removed whatever obj is.
            this.Changed(ChangedRemoveMultiStroke, this.iConnection.Deleted ? 1 : 0, this.iConnection,
                               GoObject.NullRect, 1, this.iConnection, GoObject.NullRect);

            base.Remove();
            // Set after detaching, which makes the data object itself report the removal.
            this.iConnection.Deleted = true;
        }

        public void Remove()
        {
            // Convenience entry that runs the same recorded removal.
            this.Remove(null);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="start"></param>
        /// <param name="highLight"></param>
        internal void SetAllSuccessorStrokesHighlight(Stroke start, bool highLight)
        {
            // The start stroke is only checked for null; the highlight applies to the whole node
            // and is gated by Highlightable.
            if (start != null && this.Highlightable)
            {
                this.highlighted = highLight;
                this.InvalidateViews();
            }
        }

        /// <summary>
        /// Depth-first search collecting every stroke that begins where a collected stroke ends.
        /// The Contains check stops revisits, so cycles terminate.
        /// </summary>
        internal void GetStrokeSuccessorStrokes(Stroke stroke, List<Stroke> strokeList)
        {
            foreach (GoObject aObj in this)
            {
                Stroke sObj = aObj as Stroke;
                if (sObj != null)
                {
                    if (stroke.EndPoint == sObj.StartPoint)
                    {
                        if (!strokeList.Contains(sObj))
                        {
                            strokeList.Add(sObj);
                            GetStrokeSuccessorStrokes(sObj, strokeList);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks backward through strokes ending at the current start, but follows a predecessor
        /// only if exactly one stroke starts at its end point. With A(0→5), B(5→9) and C(5→7),
        /// asking for B's predecessors finds A, but two strokes start at 5, so A is not added and
        /// the walk stops at the branch.
        /// </summary>
        internal void GetStrokePredecessorStrokes(Stroke stroke, List<Stroke> strokeList)
        {
            foreach (GoObject aObj in this)
            {
                Stroke sObj = aObj as Stroke;
                if (sObj != null)
                {
                    if (stroke.StartPoint == sObj.EndPoint)
                    {
                        if (!strokeList.Contains(sObj))
                        {
                            int pointCount = 0;
                            foreach (GoObject aObj2 in this)
                            {
                                Stroke sObj2 = aObj2 as Stroke;
                                if (sObj2 != null)
                                {
                                    if (sObj2.StartPoint == sObj.EndPoint)
                                    {
                                        pointCount++;
                                    }
                                }
                            }
                            if (pointCount == 1)
                            {
                                strokeList.Add(sObj);
                                GetStrokePredecessorStrokes(sObj, strokeList);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Discards the successor object list on every Stroke child.
        /// </summary>
        internal void ClearStrokeSuccessors()
        {
            foreach (GoObject aObj in this)
            {
                Stroke sObj = aObj as Stroke;
                if (sObj != null)
                {
                    sObj.SuccessorObjectsList = null;
                }
            }
        }

        /// <summary>
        /// Tags the strokes leading into a given in-object with that object's number, starting from
        /// the stroke that ends at the object's connection point.
        /// </summary>
        internal void MarkObjectPredecessorStrokes(long objNumber)
        {
            if (this.iConnection.InObjects.Contains(objNumber))
            {
                int index = this.iConnection.InObjects.IndexOf(objNumber);
                LinkType type;
                PointF pf;
                if (this.EditorController.GetObjectsConnectionDocPointF(objNumber, this.iConnection.InObjectsDir[index], out pf, out type))
                {
                    List<Stroke> strokeList = new List<Stroke>();

                    Stroke actStroke = null;
                    bool connected = false;

                    foreach (GoObject aObj in this)
                    {
                        Stroke sObj = aObj as Stroke;
                        if (sObj != null)
                        {
                            // Uses exact PointF equality. Every stroke ending at the point is
                            // tagged, but only the last one found becomes the starting stroke for
                            // the backward walk.
                            if (pf == sObj.EndPoint)
                            {
                                actStroke = sObj;
                                actStroke.AddSuccessorObject(objNumber);
                                connected = true;
                            }
                            else
                            {
                                strokeList.Add(sObj);
                            }
                        }
                    }

                    // Each step takes the first remaining stroke whose end meets the current
                    // start, tags it and removes it from the candidates, so no stroke is visited
                    // twice. The walk ends when no stroke connects.
                    while (actStroke != null && strokeList.Count > 0 && connected != false)
                    {
                        connected = false;
                        for (int i = 0; i < strokeList.Count; i++)
                        {
                            if (actStroke.StartPoint == strokeList[i].EndPoint)
                            {
                                actStroke = strokeList[i];
                                actStroke.AddSuccessorObject(objNumber);
                                strokeList.RemoveAt(i);
                                connected = true;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The given pen is assigned to every Stroke child; SetOfflinePen restores the node's own
        /// pen.
        /// </summary>
        internal void SetOnlinePen(Pen onlinePen)
        {
            foreach (GoObject aObj in this)
            {
                Stroke sObj = aObj as Stroke;
                if (sObj != null)
                {
                    sObj.Pen = onlinePen;
                }
            }
        }

        internal void SetOfflinePen()
        {
            foreach (GoObject aObj in this)
            {
                Stroke sObj = aObj as Stroke;
                if (sObj != null)
                {
                    sObj.Pen = this.strokePen; // normale Strokerpen
                }
            }
        }

        /// <summary>
        /// Only the off case acts here, restoring the normal pen; passing true changes nothing.
        /// </summary>
        internal void SwitchOnlineOnOff(bool on)
        {
            if (on == false)
            {
                foreach (GoObject aObj in this)
                {
                    Stroke sObj = aObj as Stroke;
                    if (sObj != null)
                    {
                        sObj.Pen = this.strokePen; // normale Strokerpen
                    }
                }
            }
        }

        /// <summary>
        /// Empty base implementation for subclasses to override.
        /// </summary>
        internal virtual void MarkStrokesForSelection(GoSelection selection, GoInputEventArgs evt)
        {
        }

        /// <summary>
        /// Exact equality against both endpoints of each stroke; the loop stops at the first match.
        /// </summary>
        internal bool ContainsStrokeEndPoint(PointF testPoint)
        {
            bool ret = false;

            foreach (GoObject aObj in this)
            {
                Stroke sObj = aObj as Stroke;
                if (sObj != null)
                {
                    if(testPoint == sObj.GetPoint(0) || testPoint == sObj.GetPoint(1))
                    {
                        ret = true;
                        break;
                    }
                }
            }

            return ret;
        }

		/// <summary>
		/// Left empty so that GoDiagram draws no selection handles; selection shows through the
		/// highlight instead.
		/// </summary>
		public override void AddSelectionHandles(GoSelection sel, GoObject selectedObj)
		{
			// this is done in OnGotSelection
		}

		/// <summary>
		/// Selection turns the highlight on and repaints, without checking Highlightable.
		/// </summary>
		public override void OnGotSelection(GoSelection sel)
		{
            this.highlighted = true;
            this.InvalidateViews();
		}

		public override void OnLostSelection(GoSelection sel)
		{
            this.highlighted = false;            
            this.InvalidateViews();
		}

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            MultiStroke mStroke = base.CopyObject(env) as MultiStroke;

            if (mStroke != null)
            {
                // In drag-drop mode, the source takes a fresh snapshot of itself and the copy
                // builds a new data object from it.
                if (this.EditorController.CopyAction == CopyAction.DragDropCopy)
                {
                    // this can be only as first step
                    // because "this" in the seconde case
                    // is a diffrent multistroke then mStroke here
                    this.ClipboardData = WriteClipboardData();
                    if (mStroke != null)
                    {
                        mStroke.ReadClipboardData(this.ClipboardData);
                    }
                }
                else if (this.EditorController.CopyAction == CopyAction.PasteFromClipboard ||
                            this.EditorController.CopyAction == CopyAction.TemporaryHardCopy)
                {
                    // In paste and temporary hard copy modes, the ClipboardData already on the
                    // copy is also stored on the source, and the copy rebuilds its data object
                    // from it.
                    this.ClipboardData = mStroke.ClipboardData;
                    if (mStroke != null)
                    {
                        mStroke.ReadClipboardData(this.ClipboardData);
                    }
                }
                else if (this.EditorController.CopyAction == CopyAction.TemporaryPrintCopy)
                {
                    // For a temporary print copy, only in and out objects with their directions
                    // are carried over.
                    CopyConnectionsData(mStroke);
                }
                else
                {
                    // For any other action, the copy only receives a snapshot; no data object is
                    // built for it here.
                    mStroke.ClipboardData = this.WriteClipboardData();
                }
            }

            return mStroke;
        }

        /// <summary>
        /// The highlight is drawn first, so the normal strokes paint over its middle and only the
        /// wider edges stay visible.
        /// </summary>
        public override void Paint(Graphics g, GoView view)
        {
            if (highlighted)
            {
                PaintHighlight(g);
            }
            base.Paint(g, view);
        }

        public override void ChangeValue(GoChangedEventArgs e, bool undo)
        {
            switch (e.SubHint)
            {
                case ChangedRemoveMultiStroke:
                    // Restores the data object recorded at removal, with Deleted set from the
                    // stored flag: the old value on undo, 1 on redo.
                    this.iConnection = e.GetValue(undo) as IGraphicConnection;
                    this.iConnection.Deleted = (e.GetInt(undo) == 1);
                    break;

                case ChangedMultiStrokeInObject:
                    // Undo reinserts the object number and its direction at the recorded index,
                    // keeping both lists aligned; redo removes at that index again.
                    int valueIndex = e.GetInt(undo);
                    InOutObject inObject = (InOutObject)e.GetValue(undo);
                    if (undo)
                    {
                        this.iConnection.InObjects.Insert(inObject.Index, inObject.ObjectNumber);
                        this.iConnection.InObjectsDir.Insert(inObject.Index, inObject.Direction);
                    }
                    else
                    {
                        this.iConnection.InObjects.RemoveAt(valueIndex);
                        this.iConnection.InObjectsDir.RemoveAt(valueIndex);
                    }
                    break;

                case ChangedMultiStrokeOutObject:
                    // Same handling as the in-object case, applied to the out lists.
                    int valueIndex2 = e.GetInt(undo);
                    InOutObject outObject = (InOutObject)e.GetValue(undo);
                    if (undo)
                    {
                        this.iConnection.OutObjects.Insert(outObject.Index, outObject.ObjectNumber);
                        this.iConnection.OutObjectsDir.Insert(outObject.Index, outObject.Direction);
                    }
                    else
                    {
                        this.iConnection.OutObjects.RemoveAt(valueIndex2);
                        this.iConnection.OutObjectsDir.RemoveAt(valueIndex2);
                    }
                    break;

                case 10003:
                    // Rebuilds the cell shift from the two recorded locations, reading them in the
                    // opposite order on undo and on redo. It then moves lines and junction points
                    // with the same truncation as the Location setter.
                    PointF oldPosition = (PointF)e.GetValue(undo);
                    PointF newPosition = (PointF)e.GetValue(!undo);
                    PointF offset = EditorUtils.CalculateOffset(oldPosition, newPosition);
                    // nothing should happen on two locations on the same grid
                    Point movePoint = new Point((int)(offset.X / this.currentController.LineGridWidth),
                                                    (int)(offset.Y / this.currentController.LineGridHeight));

                    for (int pointIndex = 0; pointIndex < this.IConnection.Lines.Count; pointIndex++)
                    {
                        Point relPoint = this.IConnection.Lines[pointIndex];
                        relPoint.Offset(movePoint);
                        this.IConnection.Lines[pointIndex] = relPoint;
                    }

                    for (int pointIndex = 0; pointIndex < this.IConnection.JunctionPoints.Count; pointIndex++)
                    {
                        Point relPoint = this.IConnection.JunctionPoints[pointIndex];
                        relPoint.Offset(movePoint);
                        this.IConnection.JunctionPoints[pointIndex] = relPoint;
                    }

                    break;

                default:
                    // All other hints go to the base so that standard GoDiagram changes still
                    // undo.
                    base.ChangeValue(e, undo);
                    break;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // Pens are disposed and cleared only on explicit disposal; since strokes hold the same
            // stroke pen, they must not be drawn afterwards.
            if (disposing)
            {
                if (this.strokePen != null)
                {
                    this.strokePen.Dispose();
                    this.strokePen = null;
                }
                if (this.highlightPen != null)
                {
                    this.highlightPen.Dispose();
                    this.highlightPen = null;
                }
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }           
        #endregion
    }
}
