/*
 * Editor controller that connects the graphic view to its document and layers the safety-network
 * behaviour on top of the base edit controller. The constructor creates the object factory,
 * variable manager, picture manager, network manager and CRC builder, and drag-and-drop, linking,
 * routing and paste are routed through them. Linking and routing ask nodes for connection points
 * on a line grid; multiplying by LineGridWidth and LineGridHeight turns these into document
 * coordinates. A paste copies the clipboard at a grid-snapped offset and lets SelectionCopied
 * select, place and wire the new objects. Each pasted locked or certified network then has its CRC
 * recomputed, and a mismatch ends in the emergency exit. Print layout state, such as the zoom
 * factor, page offset and an optional separate print network manager, is also kept here and read
 * by the layout properties.
 */
namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    using System;
    using System.Drawing;
    using System.Xml.Serialization;
    using System.Windows.Forms;
    using System.IO;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using System.Diagnostics.CodeAnalysis;
    using System.Resources;
    using System.Globalization;
    using System.Reflection;

    using Northwoods.Go;

    using Syritia.ST.Graphic.GraphicSafeEditor.CRC32;
    using Syritia.ST.Graphic.GraphicEditorBase;
    using Syritia.GraphicData;
    using Syritia.GraphicData.Internal;

    /// <summary>
    /// This is the controller of the model-view-controller design. This instantiates
    /// and connects the EditorView with the GoDocument, they synchronize
    /// their changes and notify each other about changes.
    /// Furthermore this class manages all application dependent actions
    /// and task associated with the document, as f.x. adding a new network.
    /// </summary>
    internal partial class SafeEditorController : EditController, IPouInfoClient, IVarDataInfoClient, IGeInfoClient, INetGETestClient
    {
        // members
        #region Private Fields

        private const float MaxHorizontalPagesDefault = 10;
        /// <summary>
        /// Also the fallback that PrintZoomPagelayoutFactor returns when PrintZoomPercent is zero
        /// or negative.
        /// </summary>
        private const float MaxVerticalPagesDefault = 100;
        private const int maxOverviewPagesDimension = 4;		// maximum 4*4 = 16 pages per print job
        /// <summary>
        /// Used both as the value of the BlendingPercent property and, in the constructor, as the
        /// width and height of the view's auto-scroll region.
        /// </summary>
        private const int blendingPercent = 50;
        /// <summary>
        /// Base name of the string resources in the IEC resource assembly that the constructor
        /// loads from the plc folder.
        /// </summary>
        private const string ResourceBaseName = "Resources.Strings";
        private const string ResourceDllName = "Resources.dll";

        /// <summary>
        /// Hover and pick tracking for mouse handling; both start empty.
        /// </summary>
        private GoObject lastPickObj = null;
        private GraphicNode mouseHoverObj = null;

        /// <summary>
        /// Interfaces of the hosting application. geInfoPurchaser must be set before ViewMode is
        /// assigned, because the setter calls SetHelpId on it without a null check.
        /// </summary>
        private IPouInfo pouInfoPurchaser = null;
        private IVarDataInfo varDataInfoPurchaser = null;
        private IGeInfo geInfoPurchaser = null;
        private INetGETest netGeTestPurchaser = null;

        private PictureManager pictureManager = null;
        private SafeNetworkManager safeNetworkManager = null;
        /// <summary>
        /// Optional manager used while printing; while it is non-null, ActualSafeNetworkManager
        /// returns it instead of safeNetworkManager.
        /// </summary>
        private SafeNetworkManager printSafeNetworkManager = null;

        private RectangleF workingArea = new RectangleF();
        private ObjectsFactory objectsFactory = null;
        private VariableManager variableManager = null;

        /// <summary>
        /// Created once in the constructor and exposed through CrcBuilder for checksum
        /// calculations.
        /// </summary>
        private Crc32Builder crcBuilder = null;

        /// <summary>
        /// Checksum values stored and returned without any computation here.
        /// </summary>
        internal uint ActualCRC
        {
            get { return actualCRC; }
            set { actualCRC = value; }
        }

        public uint TopologieCRC
        {
            get { return topologieCRC; }
            set { topologieCRC = value; }
        }

        internal List<AutoConnectionPair> TempAutoConnectionList
        {
            get { return tempAutoConnectionList; }
        }

        internal ObjectsFactory ObjectsFactory
        {
            get { return objectsFactory; }
        }

        internal VariableManager VariableManager
        {
            get { return variableManager; }
        }

        public SizeF MaxDocumentSize_LineGrid
        {
            get { return maxDocumentSize_LineGrid; }
        }

        /// <summary>
        /// Converts the limit kept in line-grid units into document units. With the default 100 by
        /// 100 line grids and a line grid of 8 by 8, the result is 800 by 800.
        /// </summary>
        public SizeF MaxDocumentSize
        {
            get { return new SizeF(maxDocumentSize_LineGrid.Width * LineGridWidth, maxDocumentSize_LineGrid.Height * LineGridHeight); }
        }

        internal SafeNetworkManager ActualSafeNetworkManager
        {
            // Prefers the print manager whenever one is set, so code that reads this property
            // during printing sees the print networks rather than the editing networks.
            get
            {
                if (printSafeNetworkManager == null)
                {
                    return safeNetworkManager;
                }
                else
                {
                    return printSafeNetworkManager;
                }
            }
        }

        internal SafeNetworkManager SafeNetworkManager
        {
            get { return safeNetworkManager; }
        }

        internal Crc32Builder CrcBuilder
        {
            get { return crcBuilder; }
        }

        internal PictureManager PictureManager
        {
            get { return pictureManager; }
        }

        internal int LineGridHeightFactor
        {
            get { return lineGridHeightFactor; }
        }

        internal int LineGridWidthFactor
        {
            get { return lineGridWidthFactor; }
        }

        internal float AllConnectionPointHeight
        {
            get
            {
                // A connection point area is one and a half line grids high; with LineGridHeight 8
                // this gives 12.
                return (1.5F * LineGridHeight);
            }
        }

        internal float AllConnectionPointWidth
        {
            get
            {
                // A connection point area is one and a half line grids wide; with LineGridWidth 8
                // this gives 12.
                return (1.5F * LineGridWidth);
            }
        }

        public bool OnlineActive
        {
            get { return ViewMode == ViewMode.Online; }
        }

        internal bool ShowBoolOnlineValueString
        {
            get { return showBoolOnlineValueString; }
        }

        internal override ViewMode ViewMode
        {
            get { return base.ViewMode; }
            set
            {
                // Comments are repaired before the first switch into edit mode, and only while
                // commentRepairCalled is still false. The flag is not changed in this setter.
                if ((!this.commentRepairCalled) && (value == ViewMode.Edit))
                {
                    RepairCommentsWhileLogon();
                }

                // The base mode is set after the repair, so the repair runs while the previous
                // mode is still active.
                base.ViewMode = value;

                // now we can ask if the online help should be shown or not
                if (value == ViewMode.Online)
                {
                    // The host receives one help id while online and another in every other mode;
                    // the ids are passed through unchanged.
                    this.geInfoPurchaser.SetHelpId(0x1195);
                }
                else
                {
                    this.geInfoPurchaser.SetHelpId(0x1194);
                }
            }
        }

        public override bool DebugMode
        {
            get { return base.DebugMode; }
            set
            {
                base.DebugMode = value;


                // Leaving debug mode switches off the diagnostic code, object number and network
                // number displays, so they cannot stay visible outside debug mode.
                if (!value)
                {
                    showDiagCode = false;
                    showObjNumber = false;
                    showNetworkNumber = false;
                }

                // Runs in both directions, so the displayed debug information always matches the
                // new mode and flags.
                RefreshDebugInfos();

            }
        }

        public ComboBox ActiveComboBox
        {
            get { return activeComboBox; }
            set { activeComboBox = value; }
        }

        internal bool AreInstanceNamesVisible
        {
            get
            {
                // Bit test on the visibility flags: true only when the VisibleOn bit is set,
                // whatever other bits are present.
                return ((instanceNamesVisibleState & InstanceNameVisibility.VisibleOn) == InstanceNameVisibility.VisibleOn);
            }
        }

        internal double ProjectVersionNumber
        {
            get { return projectVersionNumber; }
        }

        internal float PrintZoomPagelayoutFactor
        {
            get
            {
                // Scales the page layout inversely to the print zoom: 100 percent gives 2, 50
                // percent gives 4, 200 percent gives 1. A zoom of zero or below would divide by
                // zero, so it returns MaxVerticalPagesDefault (100) instead.
                return (PrintZoomPercent > 0) ? 200F / this.PrintZoomPercent : MaxVerticalPagesDefault;
            }
        }

        internal override SizeF PageLayoutSourceSize
        {
            get
            {
                // Scales the base size by the zoom factor and rounds down to a whole number of
                // grid cells. Example: width 503, factor 2, GridWidth 8 gives floor(1006 / 8) =
                // 125 cells, so 1000.
                float xSize = (float)System.Math.Floor(base.PageLayoutSourceSize.Width * this.PrintZoomPagelayoutFactor / this.GridWidth) * this.GridWidth;
                float ySize = (float)System.Math.Floor(base.PageLayoutSourceSize.Height * this.PrintZoomPagelayoutFactor / this.GridHeight) * this.GridHeight;
                return new SizeF(xSize, ySize);
            }
            // The setter stores the unscaled value; only the getter applies zoom and grid
            // rounding.
            set
            {
                base.PageLayoutSourceSize = value;
            }
        }

        internal int PrintPageNumberOffset
        {
            get { return this.printPageNumberOffset; }
            set { this.printPageNumberOffset = value; }
        }

        internal bool DummyPrintActive
        {
            get { return this.dummyPrintActive; }
            set { this.dummyPrintActive = value; }
        }

        internal Hashtable PrintObjectTable
        {
            get { return this.printObjectTable; }
        }

        internal bool ArrangeObjectsForPrint
        {
            // Both print options are stored in the host's IGeInfo implementation, not in this
            // controller.
            get { return geInfoPurchaser.ArrangeObjectsForPrint; }
            set { geInfoPurchaser.ArrangeObjectsForPrint = value; }
        }

        internal bool MoveNetwoksOnTopForPrint
        {
            get { return geInfoPurchaser.MoveNetwoksOnTopForPrint; }
            set { geInfoPurchaser.MoveNetwoksOnTopForPrint = value; }
        }

        internal List<int> PrintNetworkList
        {
            get { return printNetworkList; }
        }

        internal bool IgnoreAutoConnection
        {
            get { return ignoreAutoConnection; }
            set { ignoreAutoConnection = value; }
        }

        internal GraphicNode MarkedForReplaceNode
        {
            get { return this.markedForReplaceNode; }
            set { this.markedForReplaceNode = value; }
        }

        internal static int BlendingPercent
        {
            // Static access to the 50 constant, also used by the constructor for the auto-scroll
            // region.
            get { return blendingPercent; }
        }

        internal List<SafeMultiStroke> ReplaceMultiStrokeList
        {
            get { return this.replaceMsList; }
        }

        internal List<ReplaceObjectConnections> ReplaceObjectPredecessorConnections
        {
            get { return replaceObjectPredecessorConnections; }
            set { replaceObjectPredecessorConnections = value; }
        }

        internal List<ReplaceObjectConnections> ReplaceObjectSuccessorConnections
        {
            get { return replaceObjectSuccessorConnections; }
            set { replaceObjectSuccessorConnections = value; }
        }
        #endregion Private Fields

        /// <summary>
        /// The page limits start at the defaults declared above.
        /// </summary>
        private float maxHorizontalPages = MaxHorizontalPagesDefault;
        private float maxVerticalPages = MaxVerticalPagesDefault;
        /// <summary>
        /// Line grid factors of 8 in both directions, exposed read-only through
        /// LineGridHeightFactor and LineGridWidthFactor.
        /// </summary>
        private int lineGridHeightFactor = 8;
        private int lineGridWidthFactor = 8;
        private bool showBoolOnlineValueString = true;

        // new stuff
        private List<AutoConnectionPair> tempAutoConnectionList = new List<AutoConnectionPair>();
        /// <summary>
        /// Undo/redo checksum history with its cursor; an index of -1 means no entry is current.
        /// </summary>
        private List<uint> undoRedoCRCList = new List<uint>();
        private int undoRedoCRCListIndex = -1;

        /// <summary>
        /// Maps checksums that are to be overwritten for safe networks, used together with
        /// overwriteSafeNetworksCRCs.
        /// </summary>
        private SortedList<uint, uint> safeNetworksCrcOverwriteList = new SortedList<uint, uint>();
        private PointF oldMousePos = new PointF(0, 0);

        private uint actualCRC = 0;
        private uint topologieCRC = 0;

        private SizeF maxDocumentSize_LineGrid = new SizeF(100, 100); // in LineGrid -> max. numer of x and y LineGrids

        private bool overwriteSafeNetworksCRCs = false;

        /// <summary>
        /// Queues of automatic links, kept separately for direct links and links shifted to the
        /// right or left.
        /// </summary>
        internal Queue<AutoLinks> directLinks = new Queue<AutoLinks>();
        internal Queue<AutoLinks> rightShiftLinks = new Queue<AutoLinks>();
        internal Queue<AutoLinks> leftShiftLinks = new Queue<AutoLinks>();

        /// <summary>
        /// Undo/redo history of scroll position and zoom, kept beside the checksum history.
        /// </summary>
        private List<PointF> undoRedoDocPositionList = new List<PointF>();
        private List<float> undoRedoScaleFactorList = new List<float>();

        private string lastHelpString = "";

        /// <summary>
        /// Number of lines a network grows by.
        /// </summary>
        private int netWorkGrowingLines = 5;

        private bool showObjNumber = false;
        private bool showNetworkNumber = false;
        private bool showDiagCode = false;

        private InstanceNameVisibility instanceNamesVisibleState = InstanceNameVisibility.VisibleOn;

        private System.Windows.Forms.ComboBox activeComboBox = null;

        private bool resetUndoRedoStackAfterFirstLogin = false;
        private double projectVersionNumber = 0;
        /// <summary>
        /// Created with the field and disposed in Dispose, where it is also set to null.
        /// </summary>
        private Timer onlineAnnounceTimer = new Timer();
        private bool dummyPrintActive = true;
        private Hashtable printObjectTable = null;
        private int numberOfPrintOverviewPages = 0;
        /// <summary>
        /// Overview printing starts at the 4 by 4 maximum, which is 16 pages per print job.
        /// </summary>
        private int overviewPagesDimension = maxOverviewPagesDimension;
        private int horiPageCount = 0;
        private SortedList<int, int> printPagesList = null;
        private int printPageNumberOffset = 0;
        private int horiPrintOverviewPages = 0;
        private int vertPrintOverviewPages = 0;
        private bool ignoreAutoConnection = false;
        private bool printNetworkListActive = false;
        private List<int> printNetworkList = new List<int>();
        /// <summary>
        /// Takes the cursor clip rectangle in force when the controller is constructed, so it can
        /// be restored after clipping during dragging.
        /// </summary>
        private Rectangle clipRectBackup = Cursor.Clip;
        private bool clippingActive = false;

        private bool commentRepairCalled = false;
        private ArrayList myMouseMoveTools = null;
        private GraphicNode markedForReplaceNode = null;
        private List<SafeMultiStroke> replaceMsList = new List<SafeMultiStroke>();
        /// <summary>
        /// The two replace-connection lists have no initializer and stay null until their setters
        /// are called.
        /// </summary>
        private List<ReplaceObjectConnections> replaceObjectPredecessorConnections;
        private List<ReplaceObjectConnections> replaceObjectSuccessorConnections;

        private List<long> completeOnlineObjects = new List<long>();
        /// <summary>
        /// Created lazily; Dispose releases it only when it exists.
        /// </summary>
        private Timer wiringControlTimer = null;
        private Signal currentWiringControlSignal = null;
        private uint wiringControlCounter = 0;
        private int maxOnlineByteCount = 0;
        private int maxForcedSignalsCount = 0;

        /// <summary>
        /// The SafeEditorController constructor.
        /// Creates the MVC triplet.
        /// Initializes all custom model view control.
        /// </summary>
        [SuppressMessage("Microsoft.Usage",
          "CA1806:DoNotIgnoreMethodResults",
          Justification = "Object not relevant")]
        internal SafeEditorController(GraphicEditorControl view) : base(view)
        {
            // The factory and variable manager are created first and receive this controller, so
            // they exist before any resource or view setup below.
            this.objectsFactory = new ObjectsFactory(this);
            this.variableManager = new VariableManager(this);

            // Loads the GraphicResources assembly by name and registers its strings under the key
            // "GraphicResources" with ResourceService.
            Assembly assembly = Assembly.Load("GraphicResources");
            ResourceManager rMan = new ResourceManager("GraphicResources.Strings", assembly);
            ResourceService.AddResource(rMan, "GraphicResources");

            // The IEC resources are loaded by file path from the plc folder below the application
            // start directory. Assembly.LoadFrom throws if the file is missing, which makes
            // construction fail.
            string plcFilePath = Path.Combine(Application.StartupPath, "plc");
            assembly = Assembly.LoadFrom(Path.Combine(plcFilePath, "IECResources.dll"));
            rMan = new ResourceManager(ResourceBaseName, assembly);
            ResourceService.AddResource(rMan, "IECResources");

            this.pictureManager = new PictureManager(this);

            // Both margins of the auto-scroll region reuse the 50 constant, and scrolling starts
            // after a 250 ms delay.
            MyView.AutoScrollRegion = new Size(SafeEditorController.BlendingPercent, SafeEditorController.BlendingPercent);
            MyView.AutoScrollDelay = 250;
            // The serializer instance is created and not kept; only its construction for
            // FunctionBlockConfiguration is wanted here.
            new XmlSerializer(typeof(FunctionBlockConfiguration));
            // The network manager is created after the picture manager and the view settings.
            this.safeNetworkManager = new SafeNetworkManager(this);

            this.crcBuilder = new Crc32Builder();
            // Tooltips stay visible for 20000 ms, which is 20 seconds.
            MyView.ToolTip.AutoPopDelay = 20000;


        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Each owned disposable is released and set to null, so a second Dispose call
                // skips it.
                if (this.variableManager != null)
                {
                    this.variableManager.Dispose();
                    this.variableManager = null;
                }

                if (this.wiringControlTimer != null)
                {
                    this.wiringControlTimer.Dispose();
                    this.wiringControlTimer = null;
                }

                if (this.onlineAnnounceTimer != null)
                {
                    this.onlineAnnounceTimer.Dispose();
                    this.onlineAnnounceTimer = null;
                }

            }

            // Base disposal runs for both disposing values, after this controller's own resources.
            base.Dispose(disposing);

        }

        internal override void DragEnter(object sender, DragEventArgs e)
        {
            // The factory processes each drag event before the base controller.
            this.objectsFactory.DoDragEnter(sender, e);
            base.DragEnter(sender, e);
        }

        internal override void DragOver(object sender, DragEventArgs e)
        {
            this.objectsFactory.DoDragOver(sender, e);
            base.DragOver(sender, e);
        }

        internal override void DragLeave(object sender, EventArgs e)
        {
            // Restores the cursor clip before anything else, so the cursor is never left confined
            // after leaving the view.
            this.RestoreClippingRectangle();

            this.objectsFactory.DoDragLeave(sender, e);
            base.DragLeave(sender, e);

            // clean the replace marks
            this.RemoveReplaceMarks();

        }

        internal override void DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // The cursor clip is restored before the drop is processed, so a failing drop does
                // not leave the cursor confined.
                this.RestoreClippingRectangle();
                this.objectsFactory.DoDragDrop(sender, e);
            }
            catch (EmergencyExitException exExc)
            {
                // An EmergencyExitException from the drop goes to the host's emergency exit; other
                // exceptions propagate to the caller.
                GeInfoPurchaser.EmergencyExit(exExc.Message);
            }
        }

        /// <summary>
        /// Each link end may not be loaded yet; its interface is fetched from the view data by
        /// object number and cached on the link object. If either end cannot be resolved the link
        /// is refused; otherwise CheckLinkObjectsConnectionAllowed decides.
        /// </summary>
        internal override bool IsLinkObjectsConnectionAllowed(LinkObject linkStartObject, LinkObject linkEndObject, bool onlyFreeConnections, bool copying)
        {
            if (linkStartObject.IObject == null)
            {
                // object is not loaded
                linkStartObject.IObject = MyView.Data.GetInterfaceFromObjNumber(linkStartObject.objNumber);
            }

            if (linkEndObject.IObject == null)
            {
                // object is not loaded
                linkEndObject.IObject = MyView.Data.GetInterfaceFromObjNumber(linkEndObject.objNumber);
            }

            if (linkStartObject.IObject == null || linkEndObject.IObject == null)
            {
                return false;
            }

            return this.CheckLinkObjectsConnectionAllowed(linkStartObject, linkEndObject, onlyFreeConnections, copying);
        }

        /// <summary>
        /// Performs the same lazy interface loading for the current link start and end. It returns
        /// true only when both ends resolve, and the resolved interfaces stay cached as a side
        /// effect.
        /// </summary>
        internal override bool TestObjectsBeforeLink()
        {
            if (actLinkStartObject.IObject == null)
            {
                // object is not loaded
                actLinkStartObject.IObject = MyView.Data.GetInterfaceFromObjNumber(actLinkStartObject.objNumber);
            }

            if (actLinkEndObject.IObject == null)
            {
                // object is not loaded
                actLinkEndObject.IObject = MyView.Data.GetInterfaceFromObjNumber(actLinkEndObject.objNumber);
            }

            if (actLinkStartObject.IObject == null || actLinkEndObject.IObject == null)
            {
                return false;
            }

            return true;
        }

        internal override void MarkAllObjectsForRouting()
        {
            // Fills the routing grid from scratch: the old marks are cleared, then every
            // non-comment node marks its cells as occupied. Connection points that links must
            // reach are also added to the protection list, so routing does not block them.
            CurrentRoutingTool.ResetObjects();

            GraphDocument doc = this.MyGraphView.Document as GraphDocument;
            foreach (GoObject obj in this.DefaultLayer)
            {
                GraphicNode gNode = obj as GraphicNode;
                if (gNode != null && !(gNode is Comment))
                {
                    Rectangle sBounds = gNode.SurroundingRect;
                    // A function block marks its rectangle and protects the connection point of
                    // each parameter that is neither constant nor hidden, on the side the
                    // parameter connects to.
                    if (gNode is FunctionBlock)
                    {
                        CurrentRoutingTool.GridMarkObject(sBounds.Left, sBounds.Top, sBounds.Right, sBounds.Bottom);

                        foreach (GoObject child in (GoGroup)gNode)
                        {
                            Parameter param = child as Parameter;
                            if (param != null && !param.ParameterData.Constant && !param.ParameterData.Hide)
                            {
                                if (param.ParameterData.Connection == FPConnection.Left)
                                {
                                    // mark this as protected connection...
                                    CurrentRoutingTool.ProtectionList.Add(LinkDirection.Left(), param.LeftGridConnectionPoint);
                                }
                                else if (param.ParameterData.Connection == FPConnection.Right)
                                {
                                    // mark this as protected connection...
                                    CurrentRoutingTool.ProtectionList.Add(LinkDirection.Right(), param.RightGridConnectionPoint);
                                }
                            }
                        }
                    }
                    else if (gNode is SafeNetwork)
                    {
                        // skip markation for richt side because we use autoscrolling insteat of growing
                        CurrentRoutingTool.GridMarkObject(0, sBounds.Top, (int)System.Math.Ceiling(doc.Size.Width / this.LineGridWidth), sBounds.Bottom);
                    }
                    else
                    {
                        // All other nodes mark their surrounding rectangle.
                        CurrentRoutingTool.GridMarkObject(sBounds.Left, sBounds.Top, sBounds.Right, sBounds.Bottom);
                        Signal signal = gNode as Signal;
                        if (signal != null)
                        {
                            if (signal.SignalType == SignalType.Output)
                            {
                                // An output signal is reached from the left, so the middle of its
                                // left edge is protected with direction Left. With top 4 and
                                // bottom 6 the point is at row 5.
                                Point rightConn = new Point(sBounds.Left, (sBounds.Top + sBounds.Bottom) / 2);
                                // mark this as protected connection...
                                CurrentRoutingTool.ProtectionList.Add(LinkDirection.Left(), rightConn);
                            }
                            else if (signal.SignalType == SignalType.Input)
                            {
                                // An input signal connects on its right, so the middle of its
                                // right edge is protected with direction Right.
                                Point leftConn = new Point(sBounds.Right, (sBounds.Top + sBounds.Bottom) / 2);
                                // mark this as protected connection...
                                CurrentRoutingTool.ProtectionList.Add(LinkDirection.Right(), leftConn);
                            }
                        }

                        Constant constant = gNode as Constant;
                        if (constant != null)
                        {
                            // Constants connect on their right edge, protected at its vertical
                            // middle like an input signal.
                            Point rightConn = new Point(sBounds.Right, (sBounds.Top + sBounds.Bottom) / 2);
                            CurrentRoutingTool.ProtectionList.Add(LinkDirection.Right(), rightConn);
                        }
                        else if (gNode is DualSignal)
                        {
                            // A dual signal protects the right edge midpoint of each child signal.
                            foreach (GoObject child in (GoGroup)gNode)
                            { 
                                Signal signalChild = child as Signal;
                                if (signalChild != null)
                                {
                                    Rectangle chBounds = signalChild.SurroundingRect;
                                    Point leftConn = new Point(chBounds.Right, (chBounds.Top + chBounds.Bottom) / 2);

                                    // mark this as protected connection...
                                    CurrentRoutingTool.ProtectionList.Add(LinkDirection.Right(), leftConn);
                                }
                            }
                        }
                    }
                }
            }

            {
                // Workspace borders in line grids, rounded up: a document 1000 wide with
                // LineGridWidth 8 gives 125, and 1001 gives 126.
                CurrentRoutingTool.RightWSBorder = (int)System.Math.Ceiling(doc.Size.Width / this.LineGridWidth);
                CurrentRoutingTool.BottomWSBorder = (int)System.Math.Ceiling(doc.Size.Height / this.LineGridHeight);
            }
        }

        internal override bool GetObjectsGridConnectionPoint(long objNumber, byte direction, out Point gridConnectionPoint, out LinkType type)
        {
            bool retVal = false;

            // The direction byte is tested as flags. Left and right are checked first and need
            // exactly one of the two; up and down are used only when neither or both of left and
            // right are set. Any other combination returns false with the point at (0, 0) and type
            // Both.
            GraphicNode node = GetGraphicNode(objNumber);
            gridConnectionPoint = new Point(0, 0);
            type = LinkType.Both;

            if (node != null)
            {
                if (LinkDirection.Left(direction) && !LinkDirection.Right(direction))
                {
                    retVal = node.GetLeftGridCoordinatesConnectionPoint(out gridConnectionPoint, out type);
                }
                else if (!LinkDirection.Left(direction) && LinkDirection.Right(direction))
                {
                    retVal = node.GetRightGridCoordinatesConnectionPoint(out gridConnectionPoint, out type);
                }
                else if (LinkDirection.Up(direction) && !LinkDirection.Down(direction))
                {
                    retVal = node.GetTopGridCoordinatesConnectionPoint(out gridConnectionPoint, out type);
                }
                else if (!LinkDirection.Up(direction) && LinkDirection.Down(direction))
                {
                    retVal = node.GetBottomGridCoordinatesConnectionPoint(out gridConnectionPoint, out type);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Converts the grid point from GetObjectsGridConnectionPoint into document units. Example:
        /// grid (3, 5) with line grids 8 by 8 gives (24, 40). When no point is found it returns
        /// false and (0, 0).
        /// </summary>
        internal override bool GetObjectsConnectionDocPointF(long objNumber, byte direction, out PointF connectionPointF, out LinkType type)
        {
            connectionPointF = new PointF(0f, 0f);

            Point gridConnection;
            if (this.GetObjectsGridConnectionPoint(objNumber, direction, out gridConnection, out type))
            {
                connectionPointF.X = gridConnection.X * this.LineGridWidth;
                connectionPointF.Y = gridConnection.Y * this.LineGridHeight;

                return true;
            }

            return false;

        }

        internal override GoCopyDictionary PasteDocument(GraphDocument clipboardDocument, PointF mousePos, bool checkBounds)
        {
            if (clipboardDocument == null)
            {
                throw new ArgumentNullException("clipboardDocument");
            }

            GoCopyDictionary result = null;
            GraphDocument doc = this.ActiveLayer.Document as GraphDocument;
            if (doc != null)
            {
                // The paste rectangle keeps the clipboard's size but is moved to the mouse
                // position for the bounds check, which is skipped when checkBounds is false.
                RectangleF rect = EditorUtils.GetBounds(clipboardDocument);
                rect.Location = mousePos;

                if (!checkBounds || this.CheckPasteValidation(rect))
                {
                    PointF topLeftObject = EditorUtils.GetTopLeftOfAllObjects(clipboardDocument);

                    // The offset moves the top-left of the clipboard objects onto the mouse and is
                    // then snapped to the grid. Example: mouse (103, 50) and top-left (10, 10)
                    // give the raw offset (93, 40) before snapping.
                    SizeF offset = new SizeF(mousePos.X - topLeftObject.X, mousePos.Y - topLeftObject.Y);
                    // to grid
                    offset = EditorUtils.NormOffsetToGrid(offset, MyView.GridCellSize, true);

                    // The clipboard data is tested before it is copied, and the copy is made into
                    // the active layer's document with the snapped offset.
                    this.TestDataBeforeCopyFromClipboard(clipboardDocument);
                    result = this.CopyDocument(doc, clipboardDocument, true, false, offset, null);
                }
                else
                {
                    // Failed bounds checks and non-GraphDocument targets throw, so nothing after
                    // this point runs without a copy result.
                    throw new InvalidOperationException("Paste not valid");
                }
            }
            else
            {
                throw new InvalidOperationException("Document type not valid for paste.");
            }

            // The number allocations made by the copy are taken into a separate list before
            // UpdateObjectNumbers runs. The CRC calculation below uses this list.
            List<NewObjectNumberAllocation> allocationList = new List<NewObjectNumberAllocation>(this.TempNewObjectNumberAllocationList);
            
            this.UpdateObjectNumbers();
            // Runs the same selection, placement and wiring as a copy event, with no sender or
            // event arguments.
            this.SelectionCopied(null, null);

            // calculate all certified/locked objects new
            foreach (DictionaryEntry element in result)
            {
                // Only pasted networks that are locked or certified are checked; the others keep
                // their state unchanged.
                SafeNetwork certifiedOrLocked = element.Value as SafeNetwork;
                if (certifiedOrLocked != null)
                {
                    if (certifiedOrLocked.Locked || certifiedOrLocked.Certified)
                    {

                        uint crc = 0;
                        // Template versions above 1 use the current CRC order; version 1 and below
                        // pass true to calculate in the reversed order those templates used, so
                        // stored values from either still match.
                        if (MyGraphView.Data.TemplateVersionNumber > 1)
                        {
                            // General Network CRC
                            crc = this.CalculateEditorCRC(certifiedOrLocked.NetworkNumber, allocationList, false);
                        }
                        else
                        {
                            // only for compatibility with lower version
                            // attention: lower version calculates the CRC32 result in the reverse order as the actual does
                            // Because of this we take this attitude
                            crc = this.CalculateEditorCRC(certifiedOrLocked.NetworkNumber, allocationList, true);
                        }

                        // A matching checksum restores the Certified or Locked state; a mismatch
                        // ends in the emergency exit with an internal error message.
                        if (certifiedOrLocked.NetWorkCRC == crc)
                        {
                            certifiedOrLocked.SetSafeNetworkState(certifiedOrLocked.Certified ? SafeNetworkState.Certified : SafeNetworkState.Locked, true);
                        }
                        else
                        {
                            this.EmergencyExit(ResourceService.GetString("InternalError"));
                        }
                    }
                }
            }

            // Runs after the CRC checks, for the whole pasted result.
            this.FindUndefinedFBs(true);
            return result;
        }

        internal override void SelectionCopied(object sender, EventArgs e)
        {
            // The view document is used without a null check, so it must be a GraphDocument.
            GraphDocument doc = this.MyGraphView.Document as GraphDocument;
            List<string> duplicateOutputSignals = new List<string>();

            if ((doc.CopiedObjects != null) && (doc.CopiedObjects.Count != 0))
            {
                // The selection is replaced with the copied objects.
                MyGraphView.Selection.Clear();

                foreach (GoObject element in doc.CopiedObjects)
                {
                    MultiStroke ms = element as MultiStroke;
                    if (ms != null)
                    {
                        // Multi-strokes are added to the default layer only while their connection
                        // is not deleted, and are selected explicitly because they normally are
                        // not. Every other copied object is selected as it is.
                        if (!ms.IConnection.Deleted)
                        {
                            DefaultLayer.Add(element);

                            // select MultiStroke because they are normaly not selected
                            MyGraphView.Selection.Add(element);
                        }
                    }
                    else
                    {
                        // all other than multistroke should be selected
                        MyGraphView.Selection.Add(element);

                        // for duplicate output test
                        Signal signal = element as Signal;
                        // Names of copied output signals are gathered for the duplicate check
                        // after placement.
                        if (signal != null && signal.SignalType == SignalType.Output)
                        {
                            duplicateOutputSignals.Add(signal.SignalName);
                        }
                    }
                }

                doc.CopiedObjects.Clear();

                // Auto placement of the selection without a preferred direction; when no free
                // space is found, the user is told and the transaction is aborted before
                // connections are created.
                if (!this.DoAutoPlacement(MyGraphView.Selection, false, GraphicDirection.Undefined))
                {
                    MessageBox.Show(MyGraphView, ResourceService.GetString("NoSpaceForDropping"), this.GetProductName(), MessageBoxButtons.OK);
                    this.MyGraphView.SetTransactionAborted();
                    return;
                }

                doc.CopiedObjects.Clear();

                // Connections are identified only after placement, then dynamic variables and
                // signals are checked.
                this.IdentifyAndCreateConnections(MyGraphView.Selection);
                this.TestCopiedDynamicVariables();
                this.ValidateSignals();

                // Only outputs whose names were in the copy are checked. The list is never null,
                // so this branch always returns and the scroll-into-view code below runs only when
                // nothing was copied.
                List<string> duplicateOutputSignalList = this.DuplicateOutputsAfterCopyList(duplicateOutputSignals);
                if (duplicateOutputSignalList != null)
                {
                    if (duplicateOutputSignalList.Count > 0)
                    {
                        StringBuilder duplOutputs = new StringBuilder();

                        duplOutputs.Append("\n");
                        // Names are joined with ", " and a line break is inserted before every
                        // fifth name. Seven names A to G give "\nA, B, C, D, E,\nF, G".
                        for (int index = 0; index < duplicateOutputSignalList.Count; index++)
                        {
                            if (index > 0)
                            {
                                if (index % 5 == 0)
                                    duplOutputs.Append(",\n");
                                else
                                    duplOutputs.Append(", ");
                            }
                            duplOutputs.Append(duplicateOutputSignalList[index]);
                        }

                        string message = string.Format(CultureInfo.CurrentUICulture, ResourceService.GetString("Duplicate_Outputs"), duplOutputs.ToString());
                        DialogResult result = MessageBox.Show(MyGraphView, message, this.GetProductName(), MessageBoxButtons.OKCancel);
                        // Any answer other than OK aborts the transaction, which undoes the copy.
                        if (result != DialogResult.OK)
                        {
                            this.MyGraphView.SetTransactionAborted();
                        }
                    }

                    return;
                }
            }

            // made to make the now inserted objects visible
            RectangleF newBounds = RectangleF.Empty;
            // Builds the union of the bounds of all selected objects, starting from the first
            // non-empty bound.
            foreach (GoObject go in MyGraphView.Selection)
            {
                if (newBounds.IsEmpty)
                {
                    newBounds = go.Bounds;
                }
                else
                {
                    newBounds = EditorUtils.Union(newBounds, go.Bounds);
                }
            }

            if (!newBounds.IsEmpty)
            {
                // The union is scrolled into view, and both the mouse and page positions are set
                // to its top-left corner.
                MyView.ScrollRectangleToVisible(newBounds);
                SetMousePos(newBounds.Location);
                SetPagePos(newBounds.Location);
            }
        }

        /// <summary>
        /// Returns each name that occurs more than once among the global output signals of the
        /// default layer (those with local variable number 0). Example: outputs A, A, B with copied
        /// names A and B give [A]. A null list checks every output, and the result is never null.
        /// </summary>
        internal List<string> DuplicateOutputsAfterCopyList(IList<string> copiedOutputSignals)
        {
            List<string> result = new List<string>();
            List<string> allOutputSignals = new List<string>();
            foreach (GoObject element in this.DefaultLayer)
            {
                Signal myVariable = element as Signal;
                // Local outputs, with a nonzero local variable number, are ignored, so only global
                // outputs count as duplicates.
                if (myVariable != null && myVariable.SignalType == SignalType.Output && myVariable.LocalVariableNumber == 0)
                {
                    if (copiedOutputSignals == null || copiedOutputSignals.Contains(myVariable.SignalName))
                    {
                        if (allOutputSignals.Contains(myVariable.SignalName))
                        {
                            // duplicate found
                            if (!result.Contains(myVariable.SignalName))
                            {
                                result.Add(myVariable.SignalName);
                            }
                        }
                        else
                        {
                            allOutputSignals.Add(myVariable.SignalName);
                        }
                    }
                }
            }

            return result;
        }
    }
}
