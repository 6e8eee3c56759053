namespace Syritia.ST.Graphic.GraphicEditorBase
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using Syritia.GraphicData;
    using Syritia.ST.Graphic.GraphicSafeEditor;
    using Northwoods.Go;

    /// <summary>
    /// This abstract class Controller has been generated in order to separate from the NwGraphic-class the data that is being serialized when a '.fsg'-file is saved.
    /// </summary>
    [Serializable]
    internal abstract class Controller : IDisposable
    {
        #region Instance fields

        #region Constants

        #region Data types             (the strings must be equal to the strings in the DataPoint class!)
        internal const string DataTypeBool = "BOOL";
        internal const string DataTypeSafeBool = "SAFEBOOL";
        internal const string DataTypeByte = "BYTE";
        internal const string DataTypeSafeByte = "SAFEBYTE";
        internal const string DataTypeWord = "WORD";
        internal const string DataTypeSafeWord = "SAFEWORD";
        internal const string DataTypeInt = "INT";
        internal const string DataTypeSafeInt = "SAFEINT";
        internal const string DataTypeTime = "TIME";
        internal const string DataTypeSafeTime = "SAFETIME";
        internal const string DataTypeDWord = "DWORD";
        internal const string DataTypeSafeDWord = "SAFEDWORD";
        #endregion
        #endregion

        #region Not saving, not copying, do not serialize

        #region Other objects

        /// <summary> Indicates whether the object has been disposed. </summary>
        private bool isDisposed;
        #endregion
        #endregion

        #region Saving, not copying, serialize
        #region Other objects

        private CopyAction copyAction;

        /// <summary>
        /// Line grid cell size in document units; 0 until set.
        /// </summary>
        private float lineGridHeight;
        private float lineGridWidth;

        /// <summary> The printer source rectangle for repainting </summary>
        private RectangleF printerSourceRect;

        /// <summary> The screen source rectangle for repainting </summary>
        private RectangleF screenSourceRect;

        private bool printLayerActive;

        /// <summary>
        /// The zoom step is 0.1 per command, and the scale limits are 0.25 to 4. These are shared
        /// by LimitDocScale, ZoomIn, ZoomOut, the enable checks and DoWheel.
        /// </summary>
        private float defaultZoomInStepValue = 0.1f;
        private float defaultZoomOutStepValue = 0.1f;
        private float defaultZoomInLimit = 4f;
        private float defaultZoomOutLimit = 0.25f;

        private SizeF pageLayoutSourceSize = new SizeF(660f, 840f);

        /// <summary>
        /// The next connector number to hand out, starting at 1. ReRouteMultiStrokes treats values
        /// below 1 as no number.
        /// </summary>
        private int autoConnectorNumber = 1;

        private float printZoomPercent = 100f;
        #endregion
        #endregion

        #region Not saving, not copying
        #region Other objects

        /// <summary> The Unmanaged Device context handle for the printer </summary>
        [NonSerialized]
        private System.Drawing.Graphics printDevice;
        #endregion
        #endregion

        #region Others not for serializing
        private ViewMode viewMode;

        /// <summary>
        /// The mode before the last ViewMode change.
        /// </summary>
        private ViewMode previousViewMode;

        /// <summary> provides the different graphical containers and controls for safety and protection logic as well as the transformation for AF</summary>
        [NonSerialized]
        private DrawingManager drawingManager;

        /// <summary> Holds the graphical resources for icon and design information</summary>
        [NonSerialized]
        private GraphicResourceService resourceService;

        /// <summary> Property to hand over if the project has a pagelayoutpool </summary>
        [NonSerialized]
        private bool pageLayoutExists;

        [NonSerialized]
        private bool debugMode;

        [NonSerialized]
        private bool printObjectsActive;

        /// <summary> temporary solution for area mark </summary>
        [NonSerialized]
        private PosMarker mark;

        [NonSerialized]
        private GoStroke tempStroke;

        /// <summary>
        /// this member is needed to exchanging the GraphView members during runtime 
        /// because it is not possible to change the member in a class of readonly members 
        /// </summary>
        [NonSerialized]
        private GraphView currentView;

        /// <summary> Helper for routing </summary>
        [NonSerialized]
        private RoutingTool routingTool;

        /// <summary>
        /// Old-to-new object number mappings collected during paste.
        /// NoticeNewObjectNumberAllocation fills it, SetNewObjectNumbersForMultistrokes reads it,
        /// and UpdateObjectNumbers empties it.
        /// </summary>
        [NonSerialized]
        private List<NewObjectNumberAllocation> tempNewObjectNumberAllocationList = new List<NewObjectNumberAllocation>();

        /// <summary>
        /// Strokes in the order ReRouteMultiStrokes routes them; SortMultiStrokesForRouting
        /// reorders this list in place.
        /// </summary>
        [NonSerialized]
        private List<MultiStroke> mSList = new List<MultiStroke>();

        [NonSerialized]
        internal LinkObject actLinkStartObject;

        [NonSerialized]
        internal LinkObject actLinkEndObject;
        #endregion
        #endregion

        #region Constructors
        internal Controller(GraphView view)
        {
            // currentView is set before the abstract CreateDrawingMananger runs, so an override
            // can use MyView. The override runs before the derived constructor body, so it must
            // not rely on anything that body sets.
            this.currentView = view;
            this.drawingManager = this.CreateDrawingMananger();
            this.routingTool = new RoutingTool();
            this.resourceService = new GraphicResourceService();
        }
        #endregion

        #region Instance methods

        #region Private methods

        /// <summary>
        /// analyzes the given selection and computes the list of needed connections whereas
        /// the also selected lines are omitted
        /// </summary>
        private List<AutoConnectionPair> GetInvalidConnections(
            GoSelection sel,
            List<AutoConnectionPair> connectionList)
        {
            // A pair counts as carried if some MultiStroke in the selection or on the active layer
            // lists one of its objects among the in objects and the other among the out objects,
            // each with the pair's direction. Either orientation is accepted. The result holds the
            // pairs no stroke carries, in input order.
            var rslt = new List<AutoConnectionPair>();
            
            var ccll = new AutoConnectionPair[connectionList.Count];
            connectionList.CopyTo(ccll);
            foreach (var connPair in ccll)
            {
                var valid = false;
                foreach (GoObject go in sel)
                {
                    var ls = go as MultiStroke;
                    if (ls != null)
                    {
                        if (ls.IConnection.InObjects.Contains(connPair.SourceObjectNumber))
                        {
                            var idx = ls.IConnection.InObjects.IndexOf(connPair.SourceObjectNumber);
                            if (ls.IConnection.InObjectsDir[idx] == connPair.SourceDirection)
                            {
                                if (ls.IConnection.OutObjects.Contains(connPair.DestinationObjectNumber))
                                {
                                    idx = ls.IConnection.OutObjects.IndexOf(connPair.DestinationObjectNumber);
                                    if (ls.IConnection.OutObjectsDir[idx] == connPair.DestinationDirection)
                                    {
                                        valid = true;
                                    }
                                }
                            }
                        }
                        else if (ls.IConnection.InObjects.Contains(connPair.DestinationObjectNumber))
                        {
                            var idx = ls.IConnection.InObjects.IndexOf(connPair.DestinationObjectNumber);
                            if (ls.IConnection.InObjectsDir[idx] == connPair.DestinationDirection)
                            {
                                if (ls.IConnection.OutObjects.Contains(connPair.SourceObjectNumber))
                                {
                                    idx = ls.IConnection.OutObjects.IndexOf(connPair.SourceObjectNumber);
                                    if (ls.IConnection.OutObjectsDir[idx] == connPair.SourceDirection)
                                    {
                                        valid = true;
                                    }
                                }
                            }
                        }
                    }
                }
                // The active layer is searched as well, so a link drawn by a stroke outside the
                // selection still counts as carried.
                foreach (GoObject go in DefaultLayer)
                {
                    var ls = go as MultiStroke;
                    if (ls != null)
                    {
                        if (ls.IConnection.InObjects.Contains(connPair.SourceObjectNumber))
                        {
                            var idx = ls.IConnection.InObjects.IndexOf(connPair.SourceObjectNumber);
                            if (ls.IConnection.InObjectsDir[idx] == connPair.SourceDirection)
                            {
                                if (ls.IConnection.OutObjects.Contains(connPair.DestinationObjectNumber))
                                {
                                    idx = ls.IConnection.OutObjects.IndexOf(connPair.DestinationObjectNumber);
                                    if (ls.IConnection.OutObjectsDir[idx] == connPair.DestinationDirection)
                                    {
                                        valid = true;
                                    }
                                }
                            }
                        }
                        else if (ls.IConnection.InObjects.Contains(connPair.DestinationObjectNumber))
                        {
                            var idx = ls.IConnection.InObjects.IndexOf(connPair.DestinationObjectNumber);
                            if (ls.IConnection.InObjectsDir[idx] == connPair.DestinationDirection)
                            {
                                if (ls.IConnection.OutObjects.Contains(connPair.SourceObjectNumber))
                                {
                                    idx = ls.IConnection.OutObjects.IndexOf(connPair.SourceObjectNumber);
                                    if (ls.IConnection.OutObjectsDir[idx] == connPair.SourceDirection)
                                    {
                                        valid = true;
                                    }
                                }
                            }
                        }
                    }
                }
                if (!valid)
                {
                    rslt.Add(connPair);
                }
            }
            return rslt;
        }

        /// <summary>
        /// Computes all necessary connections required by the given selection (visible and invisible)
        /// </summary>
        /// <param name="sel">the given selection</param>
        /// <returns>resulting list</returns>
        private static List<AutoConnectionPair> GetConnectionsFromSelection(
            GoSelection sel)
        {
            // Only GraphicNodeBase objects contribute pairs. A pair equal to one already kept, or
            // equal to it with source and destination swapped, is dropped, so (A,1)->(B,2) and
            // (B,2)->(A,1) count once. The check is quadratic in the number of pairs.
            var result = new List<AutoConnectionPair>();

            foreach (GoObject go in sel)
            {
                var gnb = go as GraphicNodeBase;
                if (gnb != null)
                {
                    var tmp = gnb.GetValidConnections();
                    for (var i = 0; i < tmp.Count; ++i)
                    {
                        var conn = tmp[i];
                        var isEqual = false;
                        foreach (var ac in result)
                        {
                            if ((conn.DestinationDirection == ac.DestinationDirection)
                                && (conn.DestinationObjectNumber == ac.DestinationObjectNumber)
                                && (conn.SourceDirection == ac.SourceDirection)
                                && (conn.SourceObjectNumber == ac.SourceObjectNumber))
                            {
                                isEqual = true;
                            }
                            else if ((conn.SourceDirection == ac.DestinationDirection)
                                && (conn.SourceObjectNumber == ac.DestinationObjectNumber)
                                && (conn.DestinationDirection == ac.SourceDirection)
                                && (conn.DestinationObjectNumber == ac.SourceObjectNumber))
                            {
                                isEqual = true;
                            }
                        }
                        if (!isEqual)
                        {
                            result.Add(conn);
                        }
                    }
                }
            }
            return result;
        }

        #region DragAndDrop
        internal abstract void DragEnter(Object sender, DragEventArgs e);

        internal abstract void DragLeave(Object sender, System.EventArgs e);

        internal abstract void DragOver(Object sender, DragEventArgs e);

        internal abstract void DragDrop(Object sender, DragEventArgs e);
        #endregion

        #region EventHandler
        internal abstract void ObjectContextClicked(object sender, GoObjectEventArgs e);

        internal abstract void ObjectGotSelection(object sender, GoSelectionEventArgs e);

        internal abstract void ObjectLostSelection(object sender, GoSelectionEventArgs e);

        internal abstract void SelectionMoved(object sender, EventArgs e);

        internal abstract void SelectionCopied(object sender, EventArgs e);

        internal abstract void SelectionDeleted(object sender, EventArgs e);
        #endregion

        internal abstract string GetProductName();

        #region MouseEvents
        internal abstract void MouseDown(object sender, MouseEventArgs e);

        internal abstract void MouseUp(object sender, MouseEventArgs e);

        internal abstract void MouseMove(object sender, MouseEventArgs e);

        internal abstract void MouseLeave(object sender, EventArgs e);
        #endregion

        internal abstract void KeyPress(object sender, KeyPressEventArgs e);

        internal abstract bool IsConnectionAllowed(ref PointF mousePos, out LinkTest test, out Pen strokePen);

        internal abstract bool GetObjectsGridConnectionPoint(
        long objNumber, byte direction, out Point gridConnectionPoint, out LinkType type);

        internal abstract bool GetObjectsConnectionDocPointF(
        long objNumber, byte direction, out PointF gridConnectionPointF, out LinkType type);

        internal abstract void MoveTemporaryStroke(PointF mousePos);

        internal abstract void DeleteSelection(GoSelection sel);

        internal abstract void MarkIsSet(bool set);

        internal abstract void CanvasChanged(bool useTimer);

        internal abstract void CreateNewWorkSheet();

        internal abstract void LoadData(string fileName);

        internal abstract void StoreData(string fileName);

        internal abstract void CheckConnections();

        internal abstract uint GetCompilerCRC();

        internal abstract bool CanInsertObjects();

        internal abstract bool CanRedo();

        internal abstract bool CanUndo();

        internal abstract void SwitchOnlineOn();

        internal abstract void SwitchOnlineOff();

        #region Connections

        internal abstract void GetMultiStrokeProperties(
            MultiStroke ms, out Color hightlightColor, out Pen actPen, out bool useArrows);
        #endregion

        #region Routing
        internal abstract void MarkAllObjectsForRouting();

        internal abstract void MarkAllLinesForRouting();
        #endregion

        internal abstract bool IsLinkObjectsConnectionAllowed(LinkObject linkStartObject, LinkObject linkEndObject, bool onlyFreeConnections, bool copying);

        internal abstract bool IsLinkObjectsConnectionAllowed();

        internal abstract void RemoveObjectConnections(Hashtable outObjects, Hashtable inObjects, bool updateConnection);

        internal abstract void RemoveObjectConnections(Hashtable outObjects, Hashtable inObjects, long objNumber, bool updateConnection);

        internal abstract DrawingManager CreateDrawingMananger();

        internal abstract void ExtendContextMenu();

        internal abstract void RefreshController();
        #endregion

        #region Internal methods

        #region Properties

        #region Get/set methods

        #region Boolean
        internal bool IsViewValid { get; set; }

        internal bool PageLayoutExists
        {
            get { return this.pageLayoutExists; }
            set { this.pageLayoutExists = value; }
        }
        #endregion

        #region Float
        internal virtual float GridWidth
        {
            get { return MyView.GridCellSize.Width; }

            set
            {
                // Values below 1, including 0 and negatives, become 1, so the snapping helpers
                // never divide by zero for a size set here.
                if (value < 1)
                {
                    value = 1;
                }
                MyView.GridCellSize = new SizeF(value, MyView.GridCellSize.Height);
            }
        }

        internal virtual float GridHeight
        {
            get { return MyView.GridCellSize.Height; }

            set
            {
                if (value < 1)
                {
                    value = 1;
                }
                MyView.GridCellSize = new SizeF(MyView.GridCellSize.Width, value);
            }
        }

        internal virtual SizeF PageLayoutSourceSize
        {
            get
            {
                return this.pageLayoutSourceSize;
            }

            set
            {
                // Floors each side to whole cells of the current grid. With grid 10, 665 x 843
                // becomes 660 x 840, and a side under one cell becomes 0. The field's initial
                // value is not snapped.
                var width = (float)Math.Floor(value.Width / this.GridWidth) * this.GridWidth;
                var height = (float)Math.Floor(value.Height / this.GridHeight) * this.GridHeight;

                this.pageLayoutSourceSize = new SizeF(width, height);
            }
        }

        public float PrintZoomPercent
        {
            get { return printZoomPercent; }
            set { printZoomPercent = value; }
        }
        #endregion

        #region GraphicResourceService
        /// <summary>
        /// Gets the resource service.
        /// </summary>
        /// <value>The resource service.</value>
        internal GraphicResourceService ResourceService
        {
            get { return this.resourceService; }
        }
        #endregion

        #region GraphicProperties
        internal GraphicProperties EditorProperties
        {
            get { return MyView.Data.EditorProperties; }
            set { MyView.Data.EditorProperties = value; }
        }
        #endregion

        #region DrawingManager
        internal DrawingManager DrawingManager
        {
            get { return drawingManager; }
        }
        #endregion

        #region ViewModes
        internal virtual ViewMode ViewMode
        {
            get { return viewMode; }
            set
            {
                // ReadOnly and Online lock both the document and the view against every edit, and
                // Edit unlocks all. Any other value changes no permission but is still stored.
                switch (value)
                {
                    case ViewMode.ReadOnly:
                    case ViewMode.Online:

                        this.MyView.MyDocument.AllowEdit = false;
                        this.MyView.MyDocument.AllowInsert = false;
                        this.MyView.MyDocument.AllowMove = false;
                        this.MyView.MyDocument.AllowSelect = false;
                        this.MyView.MyDocument.AllowDelete = false;
                        this.MyView.MyDocument.AllowCopy = false;
                        this.MyView.MyDocument.AllowLink = false;
                        this.MyView.MyDocument.AllowResize = false;

                        this.MyView.AllowEdit = false;
                        this.MyView.AllowInsert = false;
                        this.MyView.AllowMove = false;
                        this.MyView.AllowSelect = false;
                        this.MyView.AllowDelete = false;
                        this.MyView.AllowCopy = false;
                        this.MyView.AllowLink = false;
                        this.MyView.AllowResize = false;
                        break;

                    case ViewMode.Edit:

                        // all
                        this.MyView.MyDocument.AllowEdit = true;
                        this.MyView.MyDocument.AllowInsert = true;
                        this.MyView.MyDocument.AllowMove = true;
                        this.MyView.MyDocument.AllowSelect = true;
                        this.MyView.MyDocument.AllowDelete = true;
                        this.MyView.MyDocument.AllowCopy = true;
                        this.MyView.MyDocument.AllowLink = true;
                        this.MyView.MyDocument.AllowResize = true;

                        this.MyView.AllowEdit = true;
                        this.MyView.AllowInsert = true;
                        this.MyView.AllowMove = true;
                        this.MyView.AllowSelect = true;
                        this.MyView.AllowDelete = true;
                        this.MyView.AllowCopy = true;
                        this.MyView.AllowLink = true;
                        this.MyView.AllowResize = true;
                        break;
                }
                // The old mode is saved so ResetViewMode can return to it. Setting the same mode
                // twice makes both equal, so a reset then changes nothing.
                this.previousViewMode = this.viewMode;
                this.viewMode = value;
            }
        }

        protected ViewMode PreviousViewMode
        {
            get { return this.previousViewMode; }
            set { this.previousViewMode = value; }
        }
        #endregion
        #endregion
        #endregion

        #region Instance properties
        internal CopyAction CopyAction
        {
            get { return copyAction; }
            set { copyAction = value; }
        }

        internal GoStroke TempStroke
        {
            get { return tempStroke; }
            set { tempStroke = value; }
        }
        public Graphics PrintDevice
        {
            get
            {
                return this.printDevice;
            }
        }

        public RectangleF PrinterSourceRect
        {
            get
            {
                return this.printerSourceRect;
            }
            set
            {
                printerSourceRect = value;
            }
        }

        public RectangleF ScreenSourceRect
        {
            get
            {
                return this.screenSourceRect;
            }

            set
            {
                this.screenSourceRect = value;
            }
        }

        public float LineGridHeight
        {
            get
            {
                return this.lineGridHeight;
            }
            set { this.lineGridHeight = value; }
        }

        public float LineGridWidth
        {
            get
            {
                return this.lineGridWidth;
            }
            set { this.lineGridWidth = value; }
        }

        internal PosMarker Mark
        {
            get
            {
                return this.mark;
            }

            set
            {
                this.mark = value;
            }
        }
        /// <summary>
        /// Gets the default layer of the graphic.
        /// </summary>
        /// <value>The default layer.</value>
        internal GoLayer DefaultLayer
        {
            // This returns the same layer as ActiveLayer. Setting ActiveLayer therefore moves
            // DefaultLayer as well, and every stroke search over DefaultLayer follows it.
            get
            {
                return MyView.MyDocument.ActiveLayer;
            }
        }

        /// <summary>
        /// Gets or sets the active layer of the graphic.
        /// </summary>
        /// <value>The active layer.</value>
        internal GoLayer ActiveLayer
        {
            get
            {
                return MyView.MyDocument.ActiveLayer;
            }
            set
            {
                MyView.MyDocument.ActiveLayer = value;
            }
        }

        /// <summary>
        /// Gets the temporary layer of the graphic.
        /// </summary>
        /// <value>The temporary layer.</value>
        internal GoLayer TempLayer
        {
            get
            {
                return MyView.MyDocument.TempObjectsLayer;
            }
        }

        /// <summary>
        /// Gets the front layer of the graphic.
        /// </summary>
        /// <value>The front layer.</value>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal GoLayer FrontLayer
        {
            get
            {
                return MyView.MyDocument.FrontLayer;
            }
        }

        /// <summary>
        /// Gets the background layer of the graphic.
        /// </summary>
        /// <value>The background layer.</value>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal GoLayer BackLayer
        {
            get
            {
                return MyView.MyDocument.BackLayer;
            }
        }

        public GraphView MyView
        {
            get
            {
                return this.currentView;
            }
        }

        #region Connections

        /// <summary>
        /// Gets the multi stroke list.
        /// </summary>
        /// <value>The multi stroke list.</value>
        internal List<MultiStroke> MultiStrokeList
        {
            get { return this.mSList; }
        }
        #endregion

        public bool PrintObjectsActive
        {
            get
            {
                return printObjectsActive;
            }
            set
            {
                printObjectsActive = value;
            }
        }
        public virtual bool DebugMode
        {
            get
            {
                return debugMode;
            }
            set
            {
                debugMode = value;
            }
        }

        #region Connections

        internal List<NewObjectNumberAllocation> TempNewObjectNumberAllocationList
        {
            get
            {
                return tempNewObjectNumberAllocationList;
            }
        }
        #endregion

        #region Path to EditorProperties
        internal virtual string EditorPropertiesPath
        {
            get
            {
                // This is the settings file that Dispose writes.
                return MyView.GetAppDataPath() + "\\GraphicProperties.xml";
            }
        }
        #endregion

        /// <summary>
        /// If true the backgroud area is white else the real background is rendered.
        /// </summary>
        internal bool PrintLayerActive
        {
            get
            {
                return this.printLayerActive;
            }
            set
            {
                this.printLayerActive = value;
            }
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// clears all old connections beetween multistrokes and objects
        /// </summary>
        /// <param name="objectNumber">objectnumber of this object, whose connections should be cleared</param>
        internal virtual void DeleteMultiStrokesConnection(long objectNumber)
        {
        }

        internal virtual void UpdateConnections(IGraphicObject dataObject)
        {
        }

        /// <summary>
        /// sorts the multistrokelist for higher performance under routing
        /// the variable topDownProtectionList sorts on the basis of the top and bottom position of a
        /// connection and for a connection with the same top and bottom a horizontal sort is active
        /// Now it is possible, that connections route through other connections, which are routed earlier,
        /// which will be overdrawn by the later routed connection. For avoiding this, a protection must
        /// activated in the drawing layer.
        /// </summary>
        /// <param name="protectionList">list, containing objects which should not be routed over</param>
        internal virtual void SortMultiStrokesForRouting(MultiList protectionList)
        {
            // Keys are start rows. bottomUpList holds strokes whose end lies above their start,
            // and topDownList holds those going down. Strokes whose start and end share a row, or
            // that have no end point, go to horList.
            var topDownList = new SortedList<float, MultiStroke>();
            var bottomUpList = new SortedList<float, MultiStroke>();
            var horList = new List<MultiStroke>();

            var startPointsList = new List<Point>();
            var endPointsList = new List<Point>();

            var startPoint = new Point();
            var endPoint = new Point();

            foreach (MultiStroke ms in this.MultiStrokeList)
            {
                // This also adds every found connection point to protectionList under key 255, so
                // the caller's list fills up as a side effect.
                this.GetInOutPointsFromMultiStroke(ms, startPointsList, endPointsList, protectionList);
                // Only strokes with exactly one start point are sorted by direction. Zero or
                // several start points fall through to horList.
                if (startPointsList.Count == 1)
                {
                    startPoint = startPointsList[0];
                    if (endPointsList.Count == 0)
                    {
                        horList.Add(ms);
                    }
                    else
                    {
                        endPoint = endPointsList[0];

                        // With several end points, the one nearest the start by Manhattan distance
                        // sets the direction. Example: start (2,3) with ends (5,3) and (2,9) gives
                        // distances 3 and 6, so (5,3) is used.
                        if (endPointsList.Count > 1)
                        {
                            // find nearest endpoint
                            var act = Math.Abs(startPoint.X - endPointsList[0].X) + Math.Abs(startPoint.Y - endPointsList[0].Y);
                            for (var i = 1; i < endPointsList.Count; i++)
                            {
                                var neu = Math.Abs(startPoint.X - endPointsList[i].X) + Math.Abs(startPoint.Y - endPointsList[i].Y);
                                if (neu < act)
                                {
                                    endPoint = endPointsList[i];
                                    act = neu;
                                }
                            }
                        }

                        if (startPoint.Y > endPoint.Y)
                        {
                            var key = (float)startPoint.Y;
                            // A SortedList rejects duplicate keys, so a taken key is raised by
                            // 0.001 until it is free. Three strokes starting at row 5 get keys 5,
                            // 5.001 and 5.002, keeping the order in which they were met.
                            while (bottomUpList.ContainsKey(key))
                            {
                                key += 0.001f;
                            }
                            bottomUpList.Add(key, ms);
                        }
                        else if (startPoint.Y < endPoint.Y)
                        {
                            var key = (float)startPoint.Y;
                            while (topDownList.ContainsKey(key))
                            {
                                key += 0.001f;
                            }
                            topDownList.Add(key, ms);
                        }
                        else
                        {
                            horList.Add(ms);
                        }
                    }
                }
                else
                {
                    horList.Add(ms);
                }
            }
            // The list is rebuilt in routing order: horList first, then upward strokes by rising
            // start row, then downward strokes from the highest start row to the lowest.
            this.MultiStrokeList.Clear();

            foreach (var multiStroke in horList)
            {
                this.MultiStrokeList.Add(multiStroke);
            }
            foreach (var multiStroke in bottomUpList.Values)
            {
                this.MultiStrokeList.Add(multiStroke);
            }
            // start with large lines
            for (var i = topDownList.Values.Count - 1; i >= 0; i--)
            {
                this.MultiStrokeList.Add(topDownList.Values[i]);
            }
        }

        internal virtual void ReRouteMultiStrokes(bool forDelete)
        {
            var pointsList = new List<Lines>();
            var p = new List<Point>();

            // delete unneeded multistrokes
            if (forDelete)
            {
                // The list is walked backwards so RemoveAt does not shift entries that are still
                // to be visited.
                for (var i = this.MultiStrokeList.Count - 1; i >= 0; i--)
                {
                    if (this.MultiStrokeList[i].IConnection.Deleted)
                    {
                        this.MultiStrokeList.RemoveAt(i);
                    }
                    else
                    {
                        // for wired connections delete the multistroke
                        Hashtable so;
                        Hashtable eo;
                        this.MultiStrokeList[i].GetInOutObjects(out so, out eo);
                        // A stroke touching fewer than two objects in total joins nothing, so it
                        // is taken off the diagram as well as out of the list.
                        if (so.Count + eo.Count < 2)
                        {
                            this.MultiStrokeList[i].Remove();
                            this.MultiStrokeList.RemoveAt(i);
                        }
                    }
                }
            }

            if (this.MultiStrokeList.Count == 0)
            {
                // nothing more to do
                return;
            }

            // remove old connections from the objects
            foreach (var multiStroke in this.MultiStrokeList)
            {
                // All strokes leave the layer before the grid is marked, so no stroke blocks its
                // own new route. They are then routed one at a time in list order, and each marks
                // its cells once placed. That is why the order from SortMultiStrokesForRouting
                // decides which lines have to detour around which.
                multiStroke.Remove();
            }
            this.MarkAllForRouting();

            foreach (var oldStroke in this.MultiStrokeList)
            {
                // Point lists from the previous stroke are cleared so each route starts empty.
                pointsList.Clear();
                p.Clear();
                var needNewAutoConnection = false;
                var newStroke = this.CreateMultiStroke(this);
                newStroke.Init();
                Hashtable somoList;
                Hashtable eomoList;
                this.FillRoutePointsListFromMultiStroke(
                    oldStroke, out somoList, out eomoList);

                try
                {
                    MyView.Cursor = Cursors.WaitCursor;
                    this.CurrentRoutingTool.FindRoute(pointsList, p);
                    MyView.Cursor = Cursors.Arrow;
                }
                catch (RouteNotFoundException)
                {
                    // Without a route the stroke becomes an auto connector. It keeps its old
                    // connector number when it has one. Numbers below 1 count as none, and a new
                    // one is taken from the shared counter.
                    var autoNumber = oldStroke.ActAutoConnectorNumber;
                    if (autoNumber < 1)
                    {
                        autoNumber = this.GetAutoConnectorNumber();
                    }

                    newStroke.CreateNewMultiStroke(
                        somoList,
                        eomoList,
                     autoNumber);

                    this.DefaultLayer.Add(newStroke);

                    needNewAutoConnection = true;
                }

                if (!needNewAutoConnection)
                {
                    newStroke.CreateNewMultiStroke(somoList, eomoList, pointsList, p);

                    this.DefaultLayer.Add(newStroke);
                    this.MarkMultiStroke(newStroke);
                }
            }
        }

        /// <summary>
        /// Updates all copied object numbers according the temp. object numbers in the internal list in its valid order.
        /// </summary>
        internal void UpdateObjectNumbers()
        {
            var o = new List<GraphicNodeBase>();

            // Only GraphicNodeBase objects among the copied ones are renumbered; other copied
            // objects are left as they are.
            foreach (GoObject cpObj in MyView.MyDocument.CopiedObjects)
            {
                var obj = cpObj as GraphicNodeBase;
                if (obj != null)
                {
                    // Damit der Konkatenationszähler zuerst umspringt, verwendet der folgende Code eine interner Hilfsliste.
                    // Die das Umspringen erzwingenden Objekte werden in dieser Liste markiert und später nachgetragen.
                    obj.UpdateObjectNumbers(tempNewObjectNumberAllocationList, o);
                }
            }
            // The mappings are used up here. Anything else that needs them, such as
            // SetNewObjectNumbersForMultistrokes, has to run earlier.
            tempNewObjectNumberAllocationList.Clear();
        }

        /// <summary>
        /// Rewrites every stroke's end object numbers through the mappings recorded during paste.
        /// It must run before UpdateObjectNumbers, which empties that list; after that no number
        /// would map and every stroke would be dropped.
        /// </summary>
        internal void SetNewObjectNumbersForMultistrokes()
        {
            var oldInS = new List<long>();
            var oldOutS = new List<long>();
            foreach (MultiStroke oneMs in this.MultiStrokeList)
            {
                if (oneMs != null)
                {
                    oldInS.Clear();
                    oldOutS.Clear();
                    oldInS.AddRange(oneMs.IConnection.InObjects);
                    oldOutS.AddRange(oneMs.IConnection.OutObjects);

                    oneMs.IConnection.InObjects.Clear();
                    oneMs.IConnection.OutObjects.Clear();

                    // find new numbers
                    foreach (var oldN in oldInS)
                    {
                        // An old number without a mapping is dropped, since the object it named
                        // was not part of the copy. Mapped numbers are added with direction left
                        // (their inputs) here and right (their outputs) in the loop below.
                        foreach (var noa in tempNewObjectNumberAllocationList)
                        {
                            if (noa.OldObjectNumber == oldN)
                            {
                                oneMs.IConnection.InObjects.Add(noa.NewObjectNumber);
                                oneMs.IConnection.InObjectsDir.Add(LinkDirection.left);
                                break;
                            }
                        }
                    }
                    foreach (var oldN in oldOutS)
                    {
                        foreach (var noa in tempNewObjectNumberAllocationList)
                        {
                            if (noa.OldObjectNumber == oldN)
                            {
                                oneMs.IConnection.OutObjects.Add(noa.NewObjectNumber);
                                oneMs.IConnection.OutObjectsDir.Add(LinkDirection.right);
                                break;
                            }
                        }
                    }

                    // if not totally connected, delete (set marker to highest class, which is never routed earlier than the others!)
                    if ((oneMs.IConnection.InObjects.Count == 0) ||
                        (oneMs.IConnection.OutObjects.Count == 0))
                    {
                        oneMs.IConnection.Deleted = true;
                    }
                    else
                    {
                        // Complete strokes get Deleted reset to false, so a flag from an earlier
                        // pass does not linger.
                        oneMs.IConnection.Deleted = false;
                    }
                }
            }
            // remove deleted (not copied) connections
            for (var i = this.MultiStrokeList.Count - 1; i >= 0; i--)
            {
                if (this.MultiStrokeList[i].IConnection.Deleted)
                {
                    this.MultiStrokeList.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Takes the links the selected nodes expect, keeps those that no stroke carries, and
        /// removes them from the nodes' successor and predecessor lists. Nothing is added here.
        /// </summary>
        internal void IdentifyAndCreateConnections(GoSelection sel)
        {
            // get the needed connections for the selection
            var tmpList = GetConnectionsFromSelection(sel);

            // get the invalid connections (when line's are included)
            var invalidList = GetInvalidConnections(sel, tmpList);

            // remove invalid connections from the appropriate objects
            for (var i = 0; i < invalidList.Count; ++i)
            {
                var ac = invalidList[i];
                // Each uncarried pair is cut in both directions on both nodes, so a link recorded
                // on only one side is cleared too. A number that no longer resolves to a node is
                // skipped.
                var sobj = this.GetGraphicNodeBase(ac.DestinationObjectNumber);
                var eobj = this.GetGraphicNodeBase(ac.SourceObjectNumber);
                if (sobj != null)
                {
                    sobj.IBase.SuccessorList.Remove(ac.SourceObjectNumber);
                    sobj.IBase.PredecessorList.Remove(ac.SourceObjectNumber);
                }
                if (eobj != null)
                {
                    eobj.IBase.SuccessorList.Remove(ac.DestinationObjectNumber);
                    eobj.IBase.PredecessorList.Remove(ac.DestinationObjectNumber);
                }
            }
        }

        internal virtual void ChangeCopiedDynamicVariablesDirection(GraphicNodeBase newGN, GoCollection coll)
        {
        }

        internal virtual void ConnectTwoLinks(
            long sourceObjNumber,
            byte sourceDirection,
            long destinationObjNumber,
            byte destinationDirection,
            bool copying)
        {
            LinkObject linkStartObject = default(LinkObject);
            LinkObject linkEndObject = default(LinkObject);
            linkStartObject.objNumber = sourceObjNumber;
            linkStartObject.direction = sourceDirection;
            linkEndObject.objNumber = destinationObjNumber;
            linkEndObject.direction = destinationDirection;
            // check if the connection is allowed
            if (!this.IsLinkObjectsConnectionAllowed(linkStartObject, linkEndObject, false, false))
            {
                return;
            }

            // The new stroke is created before the lists are filled. On the early returns below it
            // is dropped without ever being added to the layer.
            var newStroke = this.CreateMultiStroke(this);
            newStroke.Init();

            // construct startObjectList and endObjectList for existing multistrokes
            Hashtable somoList;
            Hashtable eomoList;
            var pointsList = new List<Lines>();
            var p = new List<Point>();
            // On success FillRoutePointsLists has already removed the strokes touching either end.
            // The steps below must rebuild the connection, either as a routed stroke or as an auto
            // connector.
            if (
                !this.FillRoutePointsLists(
                    sourceObjNumber,
                    sourceDirection,
                    destinationObjNumber,
                    destinationDirection,
                    out somoList,
                    out eomoList))
            {
                return;
            }

            // store object structure for changes
            this.MyView.StartTransaction();

            // set gridmarks
            this.MarkAllForRouting();

            // Grid marks were rebuilt after the old strokes were removed, so their cells are free
            // for the new route. If no route exists, the link is drawn as an auto connector with a
            // fresh number, and the objects are still linked.
            try
            {
                MyView.Cursor = Cursors.WaitCursor;
                this.CurrentRoutingTool.FindRoute(pointsList, p);
                MyView.Cursor = Cursors.Arrow;
            }
            catch (RouteNotFoundException)
            {
                // create multistoke with own number and dont take others
                newStroke.CreateNewMultiStroke(somoList, eomoList, this.GetAutoConnectorNumber());
                this.DefaultLayer.Add(newStroke);

                // link the objects
                this.AddObjectConnections(somoList, eomoList);
                this.MyView.FinishTransaction("Connect");

                return;
            }

            // On success the stroke follows the found points, and MarkMultiStroke blocks its cells
            // so later routes go around it.
            newStroke.CreateNewMultiStroke(somoList, eomoList, pointsList, p);
            this.DefaultLayer.Add(newStroke);
            this.MarkMultiStroke(newStroke);

            // link the objects
            this.AddObjectConnections(somoList, eomoList);
            this.MyView.FinishTransaction("Connect");
        }

        /// <summary>
        /// mark multistrokes
        /// </summary>
        /// <param name="multiStroke">marked multistroke</param>
        internal void MarkMultiStroke(MultiStroke multiStroke)
        {
            if (multiStroke != null)
            {
                foreach (GoObject segm in multiStroke)
                {
                    var gs = segm as GoStroke;
                    if (gs != null)
                    {
                        // Each segment between consecutive points is marked on the routing grid in
                        // line-grid cells. A stroke part with fewer than two points marks nothing.
                        for (var i = 0; i < gs.PointsCount - 1; i++)
                        {
                            var start = this.FindNearestLineGridKoordinatesPoint(gs.GetPoint(i));
                            var end = this.FindNearestLineGridKoordinatesPoint(gs.GetPoint(i + 1));
                            this.CurrentRoutingTool.GridMarkLine(start.X, start.Y, end.X, end.Y);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// adds new connections in graphicnode base to objects where connections should be present
        /// </summary>
        internal virtual void AddObjectConnections(Hashtable outObjects, Hashtable inObjects)
        {
            // Every out object is linked to every in object. Outs {1,2} and ins {7} give 1 and 2
            // the successor 7, and give 7 the predecessors 1 and 2. Links already present are not
            // added again, and numbers without an edit base interface are skipped. Keys must be
            // boxed long, because a key stored as another integer type fails the cast.
            foreach (var outObject in outObjects.Keys)
            {
                var act0 = MyView.Data.GetEditBaseInterface((long)outObject);
                if (act0 != null)
                {
                    foreach (var inObject in inObjects.Keys)
                    {
                        var act1 = MyView.Data.GetEditBaseInterface((long)inObject);
                        if (act1 != null)
                        {
                            if (!act0.SuccessorList.Contains((long)inObject))
                            {
                                act0.SuccessorList.Add((long)inObject);
                            }
                            if (!act1.PredecessorList.Contains((long)outObject))
                            {
                                act1.PredecessorList.Add((long)outObject);
                            }
                        }
                    }
                }
            }
            // This runs even when nothing was added.
            this.UpdateConnections();
        }

        /// <summary>
        /// Updates all the connection associated with a graphical object
        /// </summary>
        internal virtual void UpdateConnections()
        {
        }

        #region Routing
        /// <summary>
        /// fills the needed lists for the routing result
        /// </summary>
        /// <param name="sourceObjNumber">source object number</param>
        /// <param name="sourceDirection">direction from</param>
        /// <param name="destinationObjNumber">destination object number</param>
        /// <param name="destinationDirection">destination direction</param>
        /// <param name="startObjectList">resulting key list of all objects to start from</param>
        /// <param name="endObjectList">resulting key list of all objects to end at</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal bool FillRoutePointsLists(
        long sourceObjNumber,
        byte sourceDirection,
        long destinationObjNumber,
        byte destinationDirection,
        out Hashtable startObjectList,
        out Hashtable endObjectList)
        {
            // Start and end points from an earlier routing run are discarded first, so everything
            // added below forms a fresh set.
            this.CurrentRoutingTool.ClearPointLists();

            Point sP;
            Point ePS;
            Point p;
            LinkType temp;
            LinkType tempS;
            LinkType tempP;

            Hashtable tmpSL;
            Hashtable tmpEL;
            var removestrokes = new List<MultiStroke>();
            startObjectList = null;
            endObjectList = null;
            startObjectList = new Hashtable();
            endObjectList = new Hashtable();

            // Both ends must have a grid connection point. If either lacks one, the method returns
            // false with empty but non-null lists and no stroke removed.
            if (!this.GetObjectsGridConnectionPoint(
                sourceObjNumber,
                sourceDirection,
                out sP,
                out tempS))
            {
                return false;
            }

            if (!this.GetObjectsGridConnectionPoint(
                destinationObjNumber,
                destinationDirection,
                out ePS,
                out temp))
            {
                return false;
            }

            // Every stroke on the active layer that already touches either end joins this
            // connection. Its start and end objects are merged into the two lists, so the old net
            // and the new link are routed again as one stroke. Keys are object numbers as boxed
            // long and values are direction bytes. A key that is already present keeps the
            // direction it was first added with.
            foreach (GoObject obj in this.DefaultLayer)
            {
                var ls = obj as MultiStroke;
                if (ls != null)
                {
                    if (ls.IsConnectedToObject(sourceObjNumber, tempS) ||
                        ls.IsConnectedToObject(destinationObjNumber, temp))
                    {
                        ls.GetInOutObjects(out tmpSL, out tmpEL);
                        foreach (var o in tmpSL.Keys)
                        {
                            if (!startObjectList.Contains(o))
                            {
                                startObjectList.Add(o, tmpSL[o]);
                            }
                        }
                        foreach (var o in tmpEL.Keys)
                        {
                            if (!endObjectList.Contains(o))
                            {
                                endObjectList.Add(o, tmpEL[o]);
                            }
                        }

                        // Collect the old multi strokes.
                        // They will be deleted and replaced by new multi strokes.
                        removestrokes.Add(ls);
                    }
                }
            }

            // delete old multistrokes
            for (var i = 0; i < removestrokes.Count; ++i)
            {
                // Removal waits until the layer enumeration above has ended, so the layer is not
                // changed while it is being iterated. From here on the old strokes are off the
                // diagram, whatever the caller does next.
                removestrokes[i].Remove();
            }
            // add new points
            foreach (var o in startObjectList.Keys)
            {
                // Each listed object gets a start or end point at its grid connection point, and
                // the same point goes into the protection list under key 255. An object whose
                // point cannot be found stays in the hashtable but gives the router nothing.
                if (this.GetObjectsGridConnectionPoint((long)o, (byte)startObjectList[o], out p, out tempP))
                {
                    this.CurrentRoutingTool.AddStartPoint(p, (byte)startObjectList[o]);

                    // for wire connections protect both sides
                    this.CurrentRoutingTool.ProtectionList.Add((byte)255, p);
                }
            }
            foreach (var o in endObjectList.Keys)
            {
                if (this.GetObjectsGridConnectionPoint((long)o, (byte)endObjectList[o], out p, out tempP))
                {
                    this.CurrentRoutingTool.AddEndPoint(p, (byte)endObjectList[o]);

                    // for wire connections protect both sides
                    this.CurrentRoutingTool.ProtectionList.Add((byte)255, p);
                }
            }
            // The source becomes a start point only when its link type is Out; any other type
            // makes it an end point. It is added only if an existing stroke did not already bring
            // it in, so no object gets a point twice.
            if (tempS == LinkType.Out)
            {
                if (!startObjectList.Contains(sourceObjNumber))
                {
                    startObjectList.Add(sourceObjNumber, sourceDirection);
                    this.CurrentRoutingTool.AddStartPoint(sP, sourceDirection);
                    // for wire connections protect both sides
                    this.CurrentRoutingTool.ProtectionList.Add((byte)255, sP);
                }
            }
            else
            {
                if (!endObjectList.Contains(sourceObjNumber))
                {
                    endObjectList.Add(sourceObjNumber, sourceDirection);
                    this.CurrentRoutingTool.AddEndPoint(sP, sourceDirection);
                    // for wire connections protect both sides
                    this.CurrentRoutingTool.ProtectionList.Add((byte)255, sP);
                }
            }
            // The destination is tested the other way round. Only LinkType.In puts it on the end
            // side, and any other type puts it on the start side.
            if (temp == LinkType.In)
            {
                if (!endObjectList.Contains(destinationObjNumber))
                {
                    endObjectList.Add(destinationObjNumber, destinationDirection);
                    this.CurrentRoutingTool.AddEndPoint(ePS, destinationDirection);
                    // for wire connections protect both sides
                    this.CurrentRoutingTool.ProtectionList.Add((byte)255, ePS);
                }
            }
            else
            {
                if (!startObjectList.Contains(destinationObjNumber))
                {
                    startObjectList.Add(destinationObjNumber, destinationDirection);
                    this.CurrentRoutingTool.AddStartPoint(ePS, destinationDirection);
                    // for wire connections protect both sides
                    this.CurrentRoutingTool.ProtectionList.Add((byte)255, ePS);
                }
            }
            return true;
        }

        /// <summary>
        /// fills the routing points list from the specified oldstroke
        /// </summary>
        /// <param name="oldStroke">multistroke containing connections</param>
        /// <param name="startObjectList">list of start objects</param>
        /// <param name="endObjectList">list of end objects</param>
        internal void FillRoutePointsListFromMultiStroke(
            MultiStroke oldStroke,
            out Hashtable startObjectList,
            out Hashtable endObjectList)
        {
            startObjectList = null;
            endObjectList = null;
            startObjectList = new Hashtable();
            endObjectList = new Hashtable();
            this.CurrentRoutingTool.ClearPointLists();

            oldStroke.GetInOutObjects(out startObjectList, out endObjectList);

            Point p;
            LinkType temp;
            foreach (var o in startObjectList.Keys)
            {
                if (this.GetObjectsGridConnectionPoint((long)o, (byte)startObjectList[o], out p, out temp))
                {
                    this.CurrentRoutingTool.AddStartPoint(p, (byte)startObjectList[o]);

                    // for wire connections protect both sides
                    this.CurrentRoutingTool.ProtectionList.Add((byte)255, p);
                }
            }
            foreach (var o in endObjectList.Keys)
            {
                if (this.GetObjectsGridConnectionPoint((long)o, (byte)endObjectList[o], out p, out temp))
                {
                    this.CurrentRoutingTool.AddEndPoint(p, (byte)endObjectList[o]);

                    // for wire connections protect both sides
                    this.CurrentRoutingTool.ProtectionList.Add((byte)255, p);
                }
            }
        }

        internal void GetInOutPointsFromMultiStroke(
            MultiStroke MStroke,
            List<Point> startPointsList,
            List<Point> endPointsList,
            MultiList protectionList)
        {
            // The point lists are emptied on every call, but protectionList is only ever added to,
            // so it collects the points of every stroke passed in. Objects without a grid
            // connection point are skipped.
            startPointsList.Clear();
            endPointsList.Clear();
            Point p;
            LinkType temp;
            var startObjectList = new Hashtable();
            var endObjectList = new Hashtable();
            MStroke.GetInOutObjects(out startObjectList, out endObjectList);
            foreach (var obj in startObjectList.Keys)
            {
                if (this.GetObjectsGridConnectionPoint((long)obj, (byte)startObjectList[obj], out p, out temp))
                {
                    startPointsList.Add(p);
                    protectionList.Add((byte)255, p);
                }
            }
            foreach (var obj in endObjectList.Keys)
            {
                if (this.GetObjectsGridConnectionPoint((long)obj, (byte)endObjectList[obj], out p, out temp))
                {
                    endPointsList.Add(p);
                    protectionList.Add((byte)255, p);
                }
            }
        }
        #endregion

        /// <summary>
        /// Records how one pasted object was renumbered. The old number comes from its clipboard
        /// data and the new one from the object itself. oldObj is read only for the function block
        /// instance name.
        /// </summary>
        internal void NoticeNewObjectNumberAllocation(GraphicNodeBase obj, GraphicNodeBase oldObj)
        {
            var noa = new NewObjectNumberAllocation();
            noa.OldObjectNumber = (obj).ClipboardData.ObjectNumber;
            noa.NewObjectNumber = (obj).ObjectNumber;

            // if we use copy/paste of function blocks the instance name of the blocks must be stored.
            // Otherweise a copy/paste operation of a function block is not possible
            var fb = obj as FunctionBlock;
            var oldFB = oldObj as FunctionBlock;

            if (fb != null && oldFB != null)
            {
                // Instance names are kept only when both objects are function blocks with data.
                // Otherwise both names are null, so a mapping never carries half a pair.
                if (fb.FunctionBlockData != null && oldFB.FunctionBlockData != null)
                {
                    noa.OldInstanceName = ((IGraphicFunctionBlock)oldFB.FunctionBlockData).InstanceName;
                    noa.NewInstanceName = ((IGraphicFunctionBlock)fb.FunctionBlockData).InstanceName;
                }
                else
                {
                    noa.OldInstanceName = null;
                    noa.NewInstanceName = null;
                }
            }
            else
            {
                noa.OldInstanceName = null;
                noa.NewInstanceName = null;
            }


            // List.Contains compares with NewObjectNumberAllocation's Equals, so whether a
            // repeated mapping is skipped depends on that type.
            if (!this.tempNewObjectNumberAllocationList.Contains(noa))
            {
                this.tempNewObjectNumberAllocationList.Add(noa);
            }

            // Child objects get mappings too, but without instance names. Child numbers that no
            // longer resolve to a node are skipped.
            foreach (long i in (obj).IBase.ChildList)
            {
                var gnBase = this.GetGraphicNodeBase(i);
                if (gnBase != null)
                {
                    noa = new NewObjectNumberAllocation();
                    noa.OldObjectNumber = gnBase.ClipboardData.ObjectNumber;
                    noa.NewObjectNumber = gnBase.ObjectNumber;
                    if (!this.tempNewObjectNumberAllocationList.Contains(noa))
                    {
                        this.tempNewObjectNumberAllocationList.Add(noa);
                    }
                }
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Gets the graphics node base.
        /// </summary>
        /// <param name="objNumber">The obj number.</param>
        /// <returns>The graphic node base</returns>
        internal GraphicNodeBase GetGraphicNodeBase(long objNumber)
        {
            // Returns null when the number is unknown or its editor object is not a
            // GraphicNodeBase.
            var gb = MyView.Data.GetEditBaseInterface(objNumber);
            if (gb != null)
            {
                return gb.GraphicEditorObject as GraphicNodeBase;
            }

            return null;
        }

        internal virtual MultiStroke CreateMultiStroke()
        {
            return new MultiStroke();
        }

        internal virtual MultiStroke CreateMultiStroke(Controller controller)
        {
            return new MultiStroke(controller);
        }

        /// <summary>
        /// Don't allow zooming outside this range.  Return limited value.
        /// </summary>
        internal virtual float LimitDocScale(float s)
        {
            // Clamps to the 0.25 to 4 range: 0.1 becomes 0.25 and 5 becomes 4.
            if (s < defaultZoomOutLimit)
            {
                s = defaultZoomOutLimit;
            }

            if (s > defaultZoomInLimit)
            {
                s = defaultZoomInLimit;
            }
            return s;
        }

        internal void ResetViewMode()
        {
            // This goes through the setter, so the current mode becomes the previous one; two
            // resets in a row swap back and forth.
            this.ViewMode = this.PreviousViewMode;
        }

        internal virtual void ZoomIn()
        {
            // stronger zoom
            if (MyView.DocScale < defaultZoomInLimit)
            {
                // Steps by 0.1 and clamps any overshoot, so 3.95 becomes 4.0, not 4.05.
                MyView.DocScale += defaultZoomInStepValue;
                if (MyView.DocScale > defaultZoomInLimit)
                {
                    MyView.DocScale = defaultZoomInLimit;
                }
            }
        }

        internal bool ZoomInEnable()
        {
            // Zoom commands stay disabled while an in-place edit control is open.
            if (MyView.EditControl != null)
            {
                return false;
            }
            return MyView.DocScale < defaultZoomInLimit;
        }

        internal virtual void ZoomOut()
        {
            // 0.3 minus 0.1 gives 0.2, which is raised to 0.25.
            if (MyView.DocScale > defaultZoomOutLimit)
            {
                MyView.DocScale -= defaultZoomOutStepValue;
                if (MyView.DocScale < defaultZoomOutLimit)
                {
                    MyView.DocScale = defaultZoomOutLimit;
                }
            }
        }

        internal bool ZoomOutEnable()
        {
            if (MyView.EditControl != null)
            {
                return false;
            }
            return MyView.DocScale > defaultZoomOutLimit;
        }

        internal bool ZoomNormEnabled()
        {
            if (MyView.EditControl != null)
            {
                return false;
            }
            // Both limits are inclusive.
            return ((MyView.DocScale >= defaultZoomOutLimit)
            && (MyView.DocScale <= defaultZoomInLimit));
        }

        /// <summary>
        /// creates the overview control of the graphic controller
        /// </summary>
        /// <returns>overview control</returns>
        internal virtual GoOverview CreateOverviewControl()
        {
            return null;
        }

        /// <summary>
        /// Sets the printing dc.
        /// </summary>
        /// <param name="hdc">IntPtr containing the screen device context.</param> 
        /// <param name="hdevice">IntPtr containing the printer device context.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "System.InvalidOperationException.#ctor(System.String)")]
        internal void SetPrintingDC(IntPtr hdc, IntPtr hdevice)
        {
            // Graphics.FromHdc builds the Graphics on both contexts. Any failure is replaced by an
            // InvalidOperationException with a fixed message, so the original exception is not
            // passed on. The Graphics is owned here and disposed in Dispose.
            try
            {
                // Create device context for printing
                // Without a printer handle this is the one-context form (the only one Mono has).
                this.printDevice = hdevice == IntPtr.Zero ? System.Drawing.Graphics.FromHdc(hdc) : System.Drawing.Graphics.FromHdc(hdc, hdevice);
            }
            catch
            {
                throw new InvalidOperationException("Creating printing device context for the graphical editor failed");
            }
        }

        /// <summary>
        /// called when a page needs to be printed, or when the print preview
        /// snapshot needs to be taken (when preview = true)
        /// </summary>
        /// <param name="index">the page number</param>
        /// <param name="preview">true when taking a snapshot, false when printing a real page</param>
        /// <returns>the number of pixels used for all pages (when previewing) or just this page; it is
        /// used to reduce whitespace at the end of the preview image</returns>
        internal virtual int PrintPage(int index, bool preview)
        {
            return 0;
        }

        /// <summary>
        /// called when printing begins
        /// </summary>
        /// <param name="startPage">the first page to print</param>
        internal virtual void BeginPrinting(int startPage)
        {
        }

        /// <summary>
        /// called when printing ends
        /// </summary>
        internal virtual void EndPrinting()
        {
        }

        internal virtual void ShowPrintInitializeDialog()
        {
        }

        /// <summary>
        /// gets the page number for all pages.
        /// </summary>
        /// <returns>number of pages for printing</returns>
        internal virtual int GetNumberOfPages()
        {
            return 0;
        }

        internal virtual int GetNumberOfHorizontalPages()
        {
            return 0;
        }

        internal virtual int GetNumberOfVerticalPages()
        {
            return 0;
        }

        /// <summary>
        /// Gets the list of mouse down tools for the PSG.
        /// </summary>
        /// <returns>null.</returns>
        internal virtual ArrayList GetMouseDownTools()
        {
            return null;
        }

        /// <summary>
        /// Gets the list of mouse move tools for the PSG.
        /// </summary>
        /// <returns>null.</returns>
        internal virtual ArrayList GetMouseMoveTools()
        {
            return null;
        }

        /// <summary>
        /// Gets the list of mouse up tools for the PSG.
        /// </summary>
        /// <returns>null.</returns>
        internal virtual ArrayList GetMouseUpTools()
        {
            return null;
        }

        /// <summary>
        /// prints out the page. Overridden by the controllers to print out screen buffer
        /// </summary>
        /// <returns>indicates whether the printed page ended at a specific y coordinate
        /// value indicates the y coordinate, in printer device coordinates, of the lowest row printed
        /// false, the page ended at arbitrary point to be added to the previous position and continue
        /// from there on the next print. return true in this case.
        /// </returns>
        internal virtual bool PrintView(Graphics g, RectangleF clipRect)
        {
            return false;
        }

        /// <summary>
        /// returns true if this drop came from within the control
        /// </summary>
        internal virtual bool IsInternalDrop(DragEventArgs evt)
        {
            // A drop counts as internal when the view's current tool is a GoToolDragging.
            return this.MyView.Tool is GoToolDragging;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        internal virtual void Init()
        {
            // These GDI+ objects are handed to DrawingManager and are not disposed here.
            this.DrawingManager.TopConnectionBrush = new SolidBrush(System.Drawing.Color.LightCyan);
            this.DrawingManager.BottomConnectionBrush = new SolidBrush(System.Drawing.Color.Cyan);
            this.DrawingManager.BlackBrush = new SolidBrush(System.Drawing.Color.Black);
            this.DrawingManager.BlackPen = new Pen(System.Drawing.Color.Black, 1);
            this.DrawingManager.WhiteBrush = new SolidBrush(System.Drawing.Color.White);
        }

        internal PointF DocPosFromMouse(PointF e)
        {
            // Adds the scroll offset, then divides by the scale. Mouse x 100, scroll 50 and scale
            // 2 give document x 75.
            return new PointF(
                (e.X + this.currentView.HorizontalScrollBar.Value) / this.currentView.DocScale,
                (e.Y + this.currentView.VerticalScrollBar.Value) / this.currentView.DocScale);
        }

        internal virtual void CleanUp()
        {
        }

        internal virtual GoCopyDictionary CopyDocument(
        GraphDocument target,
        GraphDocument source,
        bool copyableOnly,
        bool dragging,
        System.Drawing.SizeF offset,
        GoCopyDictionary env)
        {
            return null;
        }

        /// <summary>
        /// Inserts all objects from the clipboard document at the position of mouse into the current document.
        /// </summary>
        /// <param name="clipboardDocument">The clipboard document.</param>
        /// <param name="mousePos">The mouse position.</param>
        /// <param name="checkBounds">Determines whether a bounds check is performed before objects are added.</param>
        /// <returns>The copied objects.</returns>
        internal virtual GoCopyDictionary PasteDocument(
        GraphDocument clipboardDocument, PointF mousePos, bool checkBounds)
        {
            return null;
        }

        /// <summary>
        /// Inserts all objects from the clipboard document at the position of the 
        /// last mouse position into the current document.
        /// </summary>
        /// <param name="clipboardDocument">The clipboard document.</param>
        /// <returns>The copied objects.</returns>
        internal virtual GoCopyDictionary PasteDocument(GraphDocument clipboardDocument)
        {
            // Pastes at the last input point, with the bounds check on.
            return this.PasteDocument(clipboardDocument, MyView.LastInput.DocPoint, true);
        }

        /// <summary>
        /// Selects all selectable objects in the Graphic.
        /// </summary>
        /// <returns>True, if objects are selected, otherwise false.</returns>
        internal virtual bool SelectAll()
        {
            return false;
        }

        internal virtual bool CheckPasteValidation(RectangleF pasteBounds)
        {
            return true;
        }

        internal virtual void TestDataBeforeAddToClipboard(GraphDocument clipdoc)
        {
            // nothing
        }

        internal virtual void TestDataBeforeCopyFromClipboard(GraphDocument clipdoc)
        {
            // nothing
        }

        internal virtual void SetWorkSheetSize(bool pageLayoutChanged)
        {
        }

        internal virtual void TransactionFinished()
        {
        }

        /// <summary>
        /// in grid cells
        /// </summary>
        internal virtual PointF DocPointFromGrid(Point p)
        {
            return new PointF(p.X * MyView.GridCellSize.Width, p.Y * MyView.GridCellSize.Height);
        }

        /// <summary>
        /// in grid cells
        /// </summary>
        internal virtual PointF DocPointFromGrid(PointF p)
        {
            return new PointF(p.X * MyView.GridCellSize.Width, p.Y * MyView.GridCellSize.Height);
        }

        internal virtual bool UseConnectionPoints
        {
            get
            {
                return true;
            }
        }

        internal virtual bool UseArrowLines
        {
            get
            {
                return true;
            }
        }

        internal virtual bool ShowConnectionsTooltip
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// used to make the multistrokes correct for the graph doc
        /// </summary>
        internal virtual string GetNameFromObjectNumber(long number)
        {
            // Invariant culture gives the same digits on every locale.
            return number.ToString(CultureInfo.InvariantCulture);
        }

        internal virtual int GetConnectorNumber()
        {
            // Post-increment, so the first call returns 1 and the next 2. Both this method and
            // GetAutoConnectorNumber take from the same counter, so their numbers do not repeat
            // each other until SetAutoConnectorNumber resets it.
            return this.autoConnectorNumber++;
        }

        internal virtual int GetAutoConnectorNumber()
        {
            return this.autoConnectorNumber++;
        }

        internal virtual void SetAutoConnectorNumber(int number)
        {
            // The number given here is the next one returned.
            this.autoConnectorNumber = number;
        }
        #endregion

        #region Connections

        /// <summary>
        /// Gets or sets the actual routing tool
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal RoutingTool CurrentRoutingTool
        {
            get { return this.routingTool; }
            set { this.routingTool = value; }
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Line and object marks are reset first so marks from an earlier route do not remain. The
        /// abstract overrides then mark the current objects and lines.
        /// </summary>
        internal void MarkAllForRouting()
        {
            this.CurrentRoutingTool.ResetLines();
            this.CurrentRoutingTool.ResetObjects();
            this.MarkAllObjectsForRouting();
            this.MarkAllLinesForRouting();
        }

        internal virtual void DrawGridLines(Graphics g, RectangleF clipRect)
        {
        }

        internal virtual void DrawGridCrosses(Graphics g, SizeF cross, RectangleF clipRect)
        {
        }

        internal virtual void DrawPrintingAreaBounds(Graphics g, RectangleF clipRect)
        {
        }

        /// <summary>
        /// Determines whether the background decoration is painted.
        /// </summary>
        /// <param name="g">The graphics.</param>
        /// <param name="clipRect">The clip rectangle.</param>
        /// <returns>Returns true if the decoration is painted, otherwise false.</returns>
        internal virtual bool PaintBackgroundDecoration(Graphics g, RectangleF clipRect)
        {
            return false;
        }

        /// <summary>
        /// Paints the paper color.
        /// </summary>
        /// <param name="g">The graphics.</param>
        /// <param name="clipRect">The clip rectangle.</param>
        /// <returns>Returns true if the background is painted, otherwise false.</returns>
        internal virtual bool PaintPaperColor(Graphics g, RectangleF clipRect)
        {
            return false;
        }

        /// <summary>
        /// Zoom in/out with mouse wheel
        /// </summary>
        internal virtual void DoWheel(GoInputEventArgs evt)
        {
            // default is to zoom on wheel
            if (evt.Delta == 0)
            {
                return;
            }

            // With Ctrl the wheel zooms by a factor. One notch of 120 gives 1 + 120/2400 = 1.05,
            // so 2.0 becomes 2.1. A result beyond either limit leaves the scale as it was.
            if (evt.Control)
            {
                var newScale = MyView.DocScale * (1 + (evt.Delta / 2400.0F));
                if (newScale > defaultZoomInLimit)
                {
                    newScale = defaultZoomInLimit;
                    return;
                }
                else if (newScale < defaultZoomOutLimit)
                {
                    newScale = defaultZoomOutLimit;
                    return;
                }
                else
                {
                    MyView.DocScale = newScale;
                    return;
                }
            }

            // Wheel up, a positive delta, scrolls up: +120 gives -1 line. Integer division drops
            // partial notches, so a delta of 60 scrolls nothing. Shift scrolls sideways instead.
            var numLines = -evt.Delta / 120; // documented to be multiple of 120
            if (evt.Shift)
            {
                MyView.ScrollLine(numLines, 0.0f);
            }
            else
            {
                MyView.ScrollLine(0.0f, numLines);
            }
        }

        #region Snap to grid
        /// <summary>
        /// special tools for grid working
        /// </summary>
        internal virtual float ExtendToGridWidthMultiple(float widthOrPos)
        {
            // Rounds up to a whole cell: with cell 10, 21 gives 30 and 30 stays 30.
            return ((float)Math.Ceiling(widthOrPos / MyView.GridCellSize.Width)) * MyView.GridCellSize.Width;
        }

        internal virtual float TruncateToGridWidthMultiple(float widthOrPos)
        {
            // Rounds down: with cell 10, 29 gives 20, and -4 gives -10 because Math.Floor goes
            // toward minus infinity.
            return ((float)Math.Floor(widthOrPos / MyView.GridCellSize.Width)) * MyView.GridCellSize.Width;
        }

        internal virtual float GetNextHorizontalGridPosition(float pos)
        {
            var tTW = TruncateToGridWidthMultiple(pos);
            var diff = pos - tTW;
            // Rounds to the nearest multiple, with halves going up. With cell 10, 14.9 gives 10,
            // 15 gives 20, and -4 gives 0.
            if (diff >= MyView.GridCellSize.Width / 2)
            {
                tTW += MyView.GridCellSize.Width;
            }

            return tTW;
        }

        internal virtual float ExtendToGridHeightMultiple(float heightOrPos)
        {
            return ((float)Math.Ceiling(heightOrPos / MyView.GridCellSize.Height)) * MyView.GridCellSize.Height;
        }

        internal virtual float TruncateToGridHeightMultiple(float heightOrPos)
        {
            return ((float)Math.Floor(heightOrPos / MyView.GridCellSize.Height)) * MyView.GridCellSize.Height;
        }

        internal virtual float GetNextVerticalGridPosition(float pos)
        {
            var tTG = TruncateToGridHeightMultiple(pos);
            var diff = pos - tTG;
            if (diff >= MyView.GridCellSize.Height / 2)
            {
                tTG += MyView.GridCellSize.Height;
            }
            return tTG;
        }

        internal virtual PointF FindNearestGridPoint(PointF p)
        {
            return new PointF(this.GetNextHorizontalGridPosition(p.X), this.GetNextVerticalGridPosition(p.Y));
        }

        internal virtual PointF FindNearestGridKoordinatesPointF(PointF p)
        {
            var np = new PointF(this.GetNextHorizontalGridPosition(p.X), this.GetNextVerticalGridPosition(p.Y));
            // Returns cell indices, not document units. With cell 10, (34, 47) snaps to (30, 50)
            // and gives (3, 5). Math.Round removes float error left by the division.
            return new PointF(
                (float)Math.Round(np.X / MyView.GridCellSize.Width),
                (float)Math.Round(np.Y / MyView.GridCellSize.Height));
        }

        internal virtual Point FindNearestGridKoordinatesPoint(PointF p)
        {
            var np = new PointF(this.GetNextHorizontalGridPosition(p.X), this.GetNextVerticalGridPosition(p.Y));
            return new Point(
                (int)Math.Round(np.X / MyView.GridCellSize.Width),
                (int)Math.Round(np.Y / MyView.GridCellSize.Height));
        }

        internal virtual int FindNearestGridKoordinatesHorPos(float pos)
        {
            var f = this.GetNextHorizontalGridPosition(pos);
            return (int)Math.Round(f / MyView.GridCellSize.Width);
        }

        internal virtual int FindNearestGridKoordinatesVertPos(float pos)
        {
            var f = this.GetNextVerticalGridPosition(pos);
            return (int)Math.Round(f / MyView.GridCellSize.Height);
        }
        #endregion
        #region Snap to linegrid
        /// <summary>
        /// Extends to line grid width multiple.
        /// </summary>
        /// <param name="widthOrPos">The width or position.</param>
        /// <returns>The extended width.</returns>
        internal virtual float ExtendToLineGridWidthMultiple(float widthOrPos)
        {
            // The line grid sizes are not clamped like GridWidth and are 0 until set. They must be
            // positive before these helpers are used, or the divisions give NaN or infinity.
            return ((float)Math.Ceiling(widthOrPos / LineGridWidth)) * LineGridWidth;
        }

        /// <summary>
        /// Truncates to line grid width multiple.
        /// </summary>
        /// <param name="widthOrPos">The width or position.</param>
        /// <returns>The truncated width.</returns>
        internal virtual float TruncateToLineGridWidthMultiple(float widthOrPos)
        {
            return ((float)Math.Floor(widthOrPos / LineGridWidth)) * LineGridWidth;
        }

        /// <summary>
        /// Gets the next horizontal line grid position.
        /// </summary>
        /// <param name="pos">The position.</param>
        /// <returns>The next horizontal line grid position.</returns>
        internal virtual float GetNextHorizontalLineGridPosition(float pos)
        {
            var tTW = this.TruncateToLineGridWidthMultiple(pos);
            var diff = pos - tTW;
            if (diff >= LineGridWidth / 2)
            {
                tTW += LineGridWidth;
            }

            return tTW;
        }

        /// <summary>
        /// Extends to line grid height multiple.
        /// </summary>
        /// <param name="heightOrPos">The height or position.</param>
        /// <returns>The extended height.</returns>
        internal virtual float ExtendToLineGridHeightMultiple(float heightOrPos)
        {
            return ((float)Math.Ceiling(heightOrPos / LineGridHeight)) * LineGridHeight;
        }

        /// <summary>
        /// Truncates to line grid height multiple.
        /// </summary>
        /// <param name="heightOrPos">The height or position.</param>
        /// <returns>The truncated height.</returns>
        internal virtual float TruncateToLineGridHeightMultiple(float heightOrPos)
        {
            return ((float)Math.Floor(heightOrPos / LineGridHeight)) * LineGridHeight;
        }

        /// <summary>
        /// Gets the next vertical line grid position.
        /// </summary>
        /// <param name="pos">The position.</param>
        /// <returns>The next vertical line grid position.</returns>
        internal virtual float GetNextVerticalLineGridPosition(float pos)
        {
            var tTG = this.TruncateToLineGridHeightMultiple(pos);
            var diff = pos - tTG;
            if (diff >= LineGridHeight / 2)
            {
                tTG += LineGridHeight;
            }
            return tTG;
        }

        /// <summary>
        /// Finds the nearest line grid point.
        /// </summary>
        /// <param name="p">The p.</param>
        /// <returns>The nearest line grid point.</returns>
        internal virtual PointF FindNearestLineGridPoint(PointF p)
        {
            return new PointF(this.GetNextHorizontalLineGridPosition(p.X), this.GetNextVerticalLineGridPosition(p.Y));
        }

        /// <summary>
        /// Finds the nearest line grid koordinates point F.
        /// </summary>
        /// <param name="p">The p.</param>
        /// <returns>The nearest line grid koordinates point F.</returns>
        internal virtual PointF FindNearestLineGridKoordinatesPointF(PointF p)
        {
            var np = new PointF(
                this.GetNextHorizontalLineGridPosition(p.X),
                this.GetNextVerticalLineGridPosition(p.Y));
            var lg = new PointF(
                (float)Math.Round((double)np.X / LineGridWidth), (float)Math.Round((double)np.Y / LineGridHeight));
            return lg;
        }

        /// <summary>
        /// Finds the nearest line grid koordinates point.
        /// </summary>
        /// <param name="p">The p.</param>
        /// <returns>The nearest line grid koordinates point point.</returns>
        internal virtual Point FindNearestLineGridKoordinatesPoint(PointF p)
        {
            var np = new PointF(
                this.GetNextHorizontalLineGridPosition(p.X),
                this.GetNextVerticalLineGridPosition(p.Y));
            // MarkMultiStroke uses this to turn stroke points into routing cells. With line grid
            // 5, point (12, 13) snaps to (10, 15) and gives cells (2, 3).
            var lg = new Point((int)Math.Round(np.X / LineGridWidth), (int)Math.Round(np.Y / LineGridHeight));
            return lg;
        }

        /// <summary>
        /// Finds the nearest line grid koordinates hor position.
        /// </summary>
        /// <param name="pos">The pos.</param>
        /// <returns>The nearest line grid koordinates hor position.</returns>
        internal virtual int FindNearestLineGridKoordinatesHorPos(float pos)
        {
            var f = this.GetNextHorizontalLineGridPosition(pos);
            return (int)Math.Round(f / LineGridWidth);
        }

        /// <summary>
        /// Finds the nearest line grid koordinates vert pos.
        /// </summary>
        /// <param name="pos">The pos.</param>
        /// <returns>The nearest line grid koordinates vert pos.</returns>
        internal virtual int FindNearestLineGridKoordinatesVertPos(float pos)
        {
            var f = this.GetNextVerticalLineGridPosition(pos);
            return (int)Math.Round(f / LineGridHeight);
        }
        #endregion

        internal virtual void HandleScroll(Object sender, ScrollEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Dispose the UnmanagedResources
        /// </summary>
        /// <param name="disposing">True, if a weak (explicit) implementation is wanted.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.isDisposed)
            {
                if (disposing)
                {
                    // This is the only place the print device Graphics is released.
                    if (this.printDevice != null)
                    {
                        this.printDevice.Dispose();
                        this.printDevice = null;
                    }

                    // On explicit disposal the editor settings are written to
                    // EditorPropertiesPath. The serializer is built from the runtime type, so
                    // members of a derived properties class are written too. FileMode.Create
                    // empties an existing file and creates a missing one.
                    var serializer = new XmlSerializer(this.EditorProperties.GetType());
                    using (var writer =
                        new FileStream(this.EditorPropertiesPath, FileMode.Create))
                    {
                        serializer.Serialize(writer, this.EditorProperties);
                    }
                }
                // Set only after the work above, so after a successful call any further call does
                // nothing.
                this.isDisposed = true;
            }
        }
        #endregion

        #region Inherited methods

        public void Dispose()
        {
            // Call dispose with true since we want full disposing.
            this.Dispose(true);

            // Unregister this object from the finalization list in the GC.
            GC.SuppressFinalize(this);
        }
        #endregion
        #endregion
    }
}
