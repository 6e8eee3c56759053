/*
 * Editor controller behaviour for the safe graphical editor, covering startup, loading, grid
 * drawing and the deletion and rerouting of selected objects. Init reads or creates the editor
 * properties file around base.Init, then wires brushes, events and the project version number.
 * RefreshController sets the grid sizes, rebuilds the graphic objects from data through
 * GetObjectsFromData, and marks function blocks that the library cannot resolve as undefined.
 * DeleteSelection removes nodes, their child objects and strokes, then strips references to
 * removed nodes from the survivors. It gathers the surviving multistrokes in MultiStrokeList,
 * which ReRouteMultiStrokes routes again and then replaces on the layer.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using System.Security.AccessControl;
using System.Security.Principal;

using System.Windows.Forms;


using System.Drawing;
using Northwoods.Go;
using Syritia.GraphicData;
using Syritia.ST.Graphic.GraphicEditorBase;
using System.Collections;
using System.Collections.Specialized;
using Syritia.UtlCLibServiceProvider;
using System.Collections.Generic;
using System.Globalization;
using Syritia.GraphicData.Internal;
using System.Diagnostics.CodeAnalysis;

namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    /// <summary>
    /// Controller class for the AGSE graphical editor.
    /// Inherited form the AGE graphical editor.
    /// </summary>
    internal partial class SafeEditorController : EditController, IPouInfoClient, IVarDataInfoClient, IGeInfoClient, INetGETestClient
    {
        /// <summary/>
        internal override void RemoveObjectConnections(Hashtable outObjects, Hashtable inObjects, long objNumber, bool updateConnections)
        {
            // Wraps the base removal so every affected node is told before and after its
            // connections change. All "before" calls for the out and in tables run before
            // base.RemoveObjectConnections, and all "after" calls run once it returns. Keys must
            // be boxed long values or the cast throws. Object numbers with no node are skipped,
            // and a node listed in both tables gets each notification twice.
            foreach (object objNr in outObjects.Keys)
            {
                GraphicNode node = GetGraphicNode((long)objNr);
                if (node != null)
                {
                    node.BeforeConnectionsChanging();
                }
            }
            foreach (object objNr in inObjects.Keys)
            {
                GraphicNode node = GetGraphicNode((long)objNr);
                if (node != null)
                {
                    node.BeforeConnectionsChanging();
                }
            }
            base.RemoveObjectConnections(outObjects, inObjects, objNumber, updateConnections);
            foreach (object objNr in outObjects.Keys)
            {
                GraphicNode node = GetGraphicNode((long)objNr);
                if (node != null)
                {
                    node.AfterConnectionsChanging();
                }
            }
            foreach (object objNr in inObjects.Keys)
            {
                GraphicNode node = GetGraphicNode((long)objNr);
                if (node != null)
                {
                    node.AfterConnectionsChanging();
                }
            }
        }

        /// <summary/>
        internal override void TransactionFinished()
        {
            // Refreshes execution settings first. The worksheet is then flagged as changed unless
            // the view has killed the transaction, for example after a failed reroute in
            // ReRouteMultiStrokes.
            RefreshExecutionSettings();
            if (!MyView.KillTransaction)
            {
                SetWorksheetChanged(true);
            }

            // re-establish valid logical document position
            ScrollToValidDocPosition();
        }

        /// <summary>
        /// Overriding the RefreshController method from the EditController. Sets the grid and line grid width and height.
        /// </summary>
        internal override void RefreshController()
        {
            // The Graphics object is created and disposed here without being used for the size
            // values below.
            Graphics currentGraphics = MyGraphView.CreateGraphics();
            GridHeight = 50f;
            // The line grid is a fixed fraction of the 50-unit grid; for example, a
            // LineGridHeightFactor of 5 would give a 10-unit line grid, and width follows height
            // so cells stay square.
            LineGridHeight = GridHeight / LineGridHeightFactor;
            GridWidth = GridHeight;
            LineGridWidth = LineGridHeight;
            currentGraphics.Dispose();
            // Maximum document size counted in line-grid cells, not drawing units: with a page
            // width of 1000, 3 horizontal pages and a line grid width of 10, the width limit is
            // 300 cells.
            maxDocumentSize_LineGrid = new SizeF(PageLayoutSourceSize.Width * maxHorizontalPages / LineGridWidth, PageLayoutSourceSize.Height * maxVerticalPages / LineGridHeight);
            
            ShownGridWidthFactor = 1;
            ShownGridHeightFactor = 1;

            // All grid sizes and factors are set before the base refresh runs, so the base works
            // with these values.
            base.RefreshController();

            MyView.BackColor = Color.LightYellow;

            MyView.GridSnapDrag = GoViewSnapStyle.None;
            MyView.GridSnapResize = GoViewSnapStyle.None;
            MyView.GridStyle = GoViewGridStyle.Line;


            // An EmergencyExitException raised while rebuilding objects is handed to
            // GeInfoPurchaser.EmergencyExit with its message rather than propagated to the caller.
            try
            {
                GetObjectsFromData();
            }
            catch (EmergencyExitException eee)
            {
                GeInfoPurchaser.EmergencyExit(eee.Message);
            }

            // Runs after the objects are rebuilt, so network locations reflect the freshly loaded
            // document before scroll bars and repaint are updated.
            ActualSafeNetworkManager.SafeNetworksLocationModified();

            MyGraphView.UpdateScrollBars();

            MyView.Invalidate();
        }

        internal override void GetObjectsFromData()
        {
            // Discouraging SetNetworkNumbers method.
            if (ActualSafeNetworkManager != null)
            {
                // Network numbering is held off while the factory and base rebuild the objects,
                // then re-enabled once loading is done.
                ActualSafeNetworkManager.DontSetNetworkNumbers = true;
            }
            objectsFactory.GetObjectsFromData();
            base.GetObjectsFromData();
            // Clearing the undo/redo stack keeps the load itself from becoming an undoable step;
            // it is skipped when the document has no undo manager.
            if (MyView.MyDocument.UndoManager != null)
            {
                MyView.MyDocument.ClearUndoRedoStack();
            }
            // Allowing SetNetworkNumbers method.
            if (ActualSafeNetworkManager != null)
            {
                ActualSafeNetworkManager.DontSetNetworkNumbers = false;
            }

            // Mark undefinded FB
            this.FindUndefinedFBs(false);
        }

        /// <summary>
        /// If the FB couldnt be find from the lib, the FB will be marked as undefined
        /// </summary>
        /// 
        [SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions", Justification = "Implementation is not meant to support right-to-left languages.")]
        internal bool FindUndefinedFBs(bool showMessage)
        {
            // Returns true if any block's FBType was changed in either direction, to Undefined or
            // back to Standard.
            bool result = false;
            List<string> listFBNames = new List<string>();

            // Mark undefinded FB
            foreach (GoObject goObject in this.MyGraphView.MyDocument.DefaultLayer)
            {
                // Only function blocks on the default layer are checked; other objects are
                // ignored.
                FunctionBlock fbTmp = goObject as FunctionBlock;

                if (fbTmp != null)
                {
                    string absoluteLibPathTmp = PouInfoPurchaser.GetAbsolutLibraryPath(fbTmp.FunctionBlockData.FBName);
                    // A derived block counts as defined only if the file "<library
                    // path><FBName>.xml" exists; derived blocks whose file exists fall through to
                    // the library data check in the else branch.
                    string FilePathTmpUndefFB = absoluteLibPathTmp + fbTmp.FunctionBlockData.FBName + ".xml";
                    if (fbTmp.FunctionBlockData.BlockType == BlockType.Derived && !File.Exists(FilePathTmpUndefFB))
                    {
                        if (!listFBNames.Contains(fbTmp.FunctionBlockData.FBName))
                        {
                            // Each unresolved name is recorded once, however many blocks use it,
                            // so the message lists it only once.
                            listFBNames.Add(fbTmp.FunctionBlockData.FBName);
                        }
                        // Refurbish and the result flag are only triggered when the type actually
                        // changes, so repeated passes over already-undefined blocks report no
                        // change.
                        if (fbTmp.FunctionBlockData.FBType != FBType.Undefined)
                        {
                            fbTmp.FunctionBlockData.FBType = FBType.Undefined;
                            fbTmp.Refurbish();
                            result = true;
                        }
                    }
                    else // In case of "standard", check the library data
                    {
                        
                        // Fewer than two entries in the library data means the block name is
                        // unknown to the library.
                        StringCollection sc = PouInfoPurchaser.GetFBData(fbTmp.FunctionBlockData.FBName);
                        if (sc.Count < 2)
                        {
                            if (!listFBNames.Contains(fbTmp.FunctionBlockData.FBName))
                            {
                                listFBNames.Add(fbTmp.FunctionBlockData.FBName);
                            }
                            if (fbTmp.FunctionBlockData.FBType != FBType.Undefined)
                            {
                                fbTmp.FunctionBlockData.FBType = FBType.Undefined;
                                fbTmp.Refurbish();
                                result = true;
                            }
                        }
                        else
                        {
                            // The second entry is split on tabs and its second field must equal
                            // the block name; for example, "X\tTON\t..." gives fields "X", "TON",
                            // ..., which matches a block named TON.
                            string[] fbTmpString = sc[1].Split(new string[] { "\t" }, StringSplitOptions.RemoveEmptyEntries);
                            if (fbTmpString.Length < 2 || fbTmpString[1] != fbTmp.FunctionBlockData.FBName)
                            {
                                if (!listFBNames.Contains(fbTmp.FunctionBlockData.FBName))
                                {
                                    listFBNames.Add(fbTmp.FunctionBlockData.FBName);
                                }
                                if (fbTmp.FunctionBlockData.FBType != FBType.Undefined)
                                {
                                    fbTmp.FunctionBlockData.FBType = FBType.Undefined;
                                    fbTmp.Refurbish();
                                    result = true;
                                }
                            }
                        }
                    }

                    // Standard FB only at safe editor
                    if (fbTmp.FunctionBlockData.FBType == FBType.Undefined && !listFBNames.Contains(fbTmp.FunctionBlockData.FBName))
                    {
                        fbTmp.FunctionBlockData.FBType = FBType.Standard;
                        fbTmp.Refurbish();
                        result = true;
                    }
                }
            }

            // The message is shown only on request and only when at least one name was flagged;
            // GetObjectsFromData calls this silently.
            if (showMessage && listFBNames.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(ResourceService.GetString("FB_Version_Error"));
                for (int i = 0; i < listFBNames.Count; i++)
                {
                    // Each flagged name is added on its own "- " line after the resource text.
                    sb.Append("\n- ");
                    sb.Append(listFBNames[i]);
                }
                MessageBox.Show(sb.ToString(), GetProductName(), MessageBoxButtons.OK);
            }

            return result;
        }

        /// <summary>
        /// Overridden the DrawLines method from the EditController. Takes the view's LineGrid size and origin, the graphview's color and pen width into account.
        /// </summary>
        internal override void DrawGridLines(Graphics g, RectangleF clipRect)
        {
            // Get the start & end points
            float gridWidthShownAbsolute = this.MyView.GridCellSize.Width * this.ShownGridWidthFactor;
            // The cell pitch is the view's grid cell size times the shown-grid factors, which
            // RefreshController sets to 1.
            float gridHeightShownAbsolute = this.MyView.GridCellSize.Height * this.ShownGridHeightFactor;
            // Start and end snap outward to whole cells around the clip rectangle: with a 10-unit
            // pitch and a clip X of 23 and width 34, start is 20 and end is 60, so lines are drawn
            // at 20, 30, 40 and 50.
            PointF start = new PointF((float)Math.Floor(clipRect.X / gridWidthShownAbsolute) * gridWidthShownAbsolute, (float)Math.Floor(clipRect.Y / gridHeightShownAbsolute) * gridHeightShownAbsolute);
            PointF end = new PointF((float)Math.Ceiling((clipRect.X + clipRect.Width) / gridWidthShownAbsolute) * gridWidthShownAbsolute, (float)Math.Ceiling((clipRect.Y + clipRect.Height) / gridHeightShownAbsolute) * gridHeightShownAbsolute);

            // Create the brush and pen
            Pen gridPen = new Pen(Color.Black, 1);
            Color color = Color.LightGray;
            if (color == Color.Empty)
            {
                color = MyView.ForeColor;
            }
            float width = MyView.GridPenWidth;
            // When the requested colour, pen width or dash style differs from the initial black
            // pen, that pen is replaced by a light gray pen. Its dash is twice as long as its gap,
            // and both scale with the cell width.
            if (gridPen == null || gridPen.Color != color || gridPen.Width != width || gridPen.DashStyle != MyView.GridPenDashStyle)
            {
                if (gridPen != null)
                {
                    gridPen.Dispose();
                }

                gridPen = new Pen(color, width);
                gridPen.DashPattern = new float[] { gridWidthShownAbsolute / 12 * 2, gridWidthShownAbsolute / 12 };
                gridPen.DashOffset = gridWidthShownAbsolute / 12;
            }

            // Lines are clamped with Math.Max so they never start before the grid start point or
            // the grid origin.
            PointF gridStartPoint = GetGridStartPoint(clipRect, new SizeF(gridWidthShownAbsolute, gridHeightShownAbsolute));

            for (float x = start.X; x < end.X; x += gridWidthShownAbsolute)
            {
                // Vertical lines are shifted by the grid origin and run from the grid start point
                // to the bottom of the clip rectangle.
                GoShape.DrawLine(g, MyView, gridPen, x + this.MyView.GridOrigin.X, Math.Max(gridStartPoint.Y, this.MyView.GridOrigin.Y), x + this.MyView.GridOrigin.X, Math.Max(clipRect.Y + clipRect.Height, this.MyView.GridOrigin.Y));
            }


            for (float y = start.Y; y < end.Y; y += gridHeightShownAbsolute)
            {
                // Horizontal lines are shifted by the grid origin and run from the grid start
                // point to the right edge of the clip rectangle.
                GoShape.DrawLine(g, MyView, gridPen, Math.Max(gridStartPoint.X, this.MyView.GridOrigin.X), y + this.MyView.GridOrigin.Y, Math.Max(clipRect.X + clipRect.Width, this.MyView.GridOrigin.X), y + this.MyView.GridOrigin.Y);
            }

            gridPen.Dispose();
        }

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "Object not relevant")]
        internal override void DrawPrintingAreaBounds(Graphics g, RectangleF clipRect)
        {
            // Get the start & end points
            float gridWidthShownAbsolute = this.MyView.GridCellSize.Width * this.ShownGridWidthFactor;
            float gridHeightShownAbsolute = this.MyView.GridCellSize.Height * this.ShownGridHeightFactor;

            // Create the brush and pen
            Pen gridPen = new Pen(Color.Black, MyView.GridPenWidth);
            // The page bounds use the same dash proportions as the grid lines but in black, so
            // page edges stand out from the gray grid.
            gridPen.DashPattern = new float[] { (gridWidthShownAbsolute / 12) * 2, gridWidthShownAbsolute / 12 };
            gridPen.DashOffset = gridWidthShownAbsolute / 12;

            PointF start = new PointF((float)Math.Floor(clipRect.X / gridWidthShownAbsolute) * gridWidthShownAbsolute, (float)Math.Floor(clipRect.Y / gridHeightShownAbsolute) * gridHeightShownAbsolute);
            PointF end = new PointF((float)Math.Ceiling((clipRect.X + clipRect.Width) / gridWidthShownAbsolute) * gridWidthShownAbsolute, (float)Math.Ceiling((clipRect.Y + clipRect.Height) / gridHeightShownAbsolute) * gridHeightShownAbsolute);

            PointF gridStartPoint = GetGridStartPoint(clipRect, new SizeF(gridWidthShownAbsolute, gridHeightShownAbsolute));

            // Vertical page bounds step one page width at a time from the grid origin rather than
            // one cell at a time.
            for (float x = this.MyView.GridOrigin.X; x < end.X; )
            {
                GoShape.DrawLine(g, MyView, gridPen, x + this.MyView.GridOrigin.X, Math.Max(gridStartPoint.Y, this.MyView.GridOrigin.Y), x + this.MyView.GridOrigin.X, Math.Max(clipRect.Y + clipRect.Height, this.MyView.GridOrigin.Y));
                // Only a bound at x equal to 0 shifts the following steps back by half a cell.
                // With origin 0, a page width of 1000 and a 10-unit pitch, bounds fall at 0, 995,
                // 1995 and so on.
                if (x == 0f)
                {
                    x -= gridWidthShownAbsolute / 2f;
                }
                x += this.PageLayoutSourceSize.Width;
            }


            for (float y = this.MyView.GridOrigin.Y; y < end.Y; )
            {
                GoShape.DrawLine(g, MyView, gridPen, Math.Max(gridStartPoint.X, this.MyView.GridOrigin.X), y + this.MyView.GridOrigin.Y, Math.Max(clipRect.X + clipRect.Width, this.MyView.GridOrigin.X), y + this.MyView.GridOrigin.Y);
                // Horizontal page bounds step by page height without the half-cell shift.
                y += this.PageLayoutSourceSize.Height;
            }
            gridPen.Dispose();
        }

        /// <summary>
        /// Get the editor properties, set the editor properties, init brushes and pens, init events
        /// </summary>
        [SuppressMessage("Microsoft.Mobility", "CA1601:DoNotUseTimersThatPreventPowerStateChanges", Justification = "interval < 1s needed")]
        internal override void Init()
        {
            // Layout is suspended across the whole setup and resumed only after the properties,
            // pens and events are in place.
            MyGraphView.SuspendLayout();

            // Editor properties must be loaded before base.Init, and the project property lookup
            // is switched off so the base keeps these editor settings.
            GetEditorProperties();
            MyGraphView.Data.GetPropertiesFromProject = false;

            base.Init();

            // Applying the properties after base.Init lets them override what the base
            // initialization set.
            SetEditorProperties();

            InitBrushesAndPens();

            InitEvents();

            // Timer for the announce functionality //
            this.onlineAnnounceTimer.Interval = 200;

            MyGraphView.Invalidate();
            
            MyGraphView.ResumeLayout();
            MyGraphView.Refresh();

            // The link start and end helpers are reset, as DeleteSelection also does before it
            // removes objects.
            this.actLinkStartObject.init();
            this.actLinkEndObject.init();

            EvaluateProjectVersionNumber();
        }

        private void EvaluateProjectVersionNumber()
        {
            // Looks up property 10001 at project level first and at application level only if the
            // project gave nothing.
            StringBuilder value = new StringBuilder();

            // A failed project lookup that still wrote text into the buffer is cleared, so partial
            // output never reaches the application lookup or the parse.
            if (!UtlCLibService.Instance.GetProjectProperty(10001, value) && value.Length > 0)
            {
                value.Remove(0, value.Length); // Clear
            }

            if (value.Length == 0 && !UtlCLibService.Instance.GetApplicationProperty(10001, value) && value.Length > 0)
            {
                value.Remove(0, value.Length); // Clear
            }

            // Parsing uses the invariant culture and allows only a decimal point, so "2.5" gives
            // 2.5, while an empty value, a sign or surrounding whitespace fails and leaves 0.
            if (!double.TryParse(value.ToString(), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out projectVersionNumber))
            {
                projectVersionNumber = 0;
            }
        }


        /// <summary>
        /// If there is a graphic editor properties file, deserialize it, if not create a new editor properties
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void GetEditorProperties()
        {
            string path = EditorPropertiesPath;
            // An existing file is read with DTD processing prohibited and no XML resolver.
            if (File.Exists(path))
            {
                try
                {
                    XmlSerializer ser = new XmlSerializer(typeof(GraphicSafeProperties));
                    using (Stream strm = new FileStream(path, FileMode.Open))
                    using (XmlReader reader = XmlReader.Create(strm, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                    {
                        // The "as" cast yields null when the file's root is not
                        // GraphicSafeProperties, which then leads to a default file being written
                        // below.
                        EditorProperties = ser.Deserialize(reader) as GraphicSafeProperties;
                    }
                }
                catch (Exception)
                {
                    //Catch exception
                }
            }
            // Reached when the file is missing, unreadable or of the wrong type; the default
            // properties are serialized back to the same path.
            if (EditorProperties == null)
            {
                EditorProperties = new GraphicSafeProperties();
                XmlSerializer xser = new XmlSerializer(EditorProperties.GetType());

                FileSecurity acl = new FileSecurity();
                #pragma warning disable 618
                SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                #pragma warning restore 618
                // The written file gets an access rule granting full control to the world SID
                // (Everyone).
                acl.AddAccessRule(new FileSystemAccessRule(everyone, FileSystemRights.FullControl, AccessControlType.Allow));

                const int BufferSize = 8;

                // OpenOrCreate opens an existing file without truncating it and creates it
                // otherwise, with the ACL applied and no sharing while it is written.
                using (FileStream fileCreation = new FileStream(path, FileMode.OpenOrCreate, FileSystemRights.FullControl, FileShare.None, BufferSize, FileOptions.None, acl))
                {
                    xser.Serialize(fileCreation, EditorProperties);
                }
            }
        }

        /// <summary/>
        internal override GoOverview CreateOverviewControl()
        {
            // The overview is a read-only mini map: every edit permission is off except resizing,
            // and it drags in real time.
            GoOverview result = new SafeOverviewControl(this);

            result.AllowCopy = false;
            result.AllowDelete = false;
            result.AllowDragOut = false;
            result.AllowEdit = false;
            result.AllowInsert = false;
            result.AllowLink = false;
            result.AllowReshape = false;
            result.AllowResize = true;
            result.AllowSelect = false;
            result.BackColor = MyView.BackColor;
            // A DocScale of 0.125 shows the document at one eighth of its size.
            result.DocScale = 0.125f;
            result.DragsRealtime = true;
            result.Location = new Point(0, 0);
            result.Name = "Overview";
            result.ShowsNegativeCoordinates = false;
            result.TabIndex = 1;
            result.Text = ResourceService.GetString("Overview");
            result.Visible = true;

            return result;
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        /// <summary/>
        internal override void DeleteSelection(GoSelection sel)
        {
            // The wait cursor is reset to Default only at the very end, after connections are
            // updated and multistrokes rerouted.
            MyGraphView.Cursor = Cursors.WaitCursor;

            if (this.TempStroke != null)
            {
                this.TempStroke.Remove();
                this.TempStroke = null;
            }

            // clear the link connection helper
            this.actLinkStartObject.init();
            this.actLinkEndObject.init();

            List<long> deletedNodes = new List<long>();

            //multistroke list is used for rerouting
            MultiStrokeList.Clear();

            // The selection is copied and walked backwards because entries are removed from sel
            // while it is processed.
            GoObject[] selectionArray = sel.CopyArray();
            for (int i = selectionArray.Length - 1; i >= 0; i--)
            {
                GoObject go = selectionArray[i];
                if (go != null && go.CanDelete())
                {
                    GraphicNode tmpGraphNode = go as GraphicNode;
                    Comment tmpComment = go as Comment;

                    if (tmpGraphNode != null)
                    {
                        // Parent 0 marks a top-level node; it is deleted together with all its
                        // children. A non-comment node with a parent matches neither branch and
                        // stays selected.
                        if (tmpGraphNode.IBase.Parent == 0)
                        {
                            tmpGraphNode.Deleted = true;
                            // Every removed node number goes into deletedNodes, which is later
                            // used to strip references from surviving nodes.
                            deletedNodes.Add(tmpGraphNode.ObjectNumber);
                            DeleteMultiStrokesConnection(tmpGraphNode.ObjectNumber);
                            
                            if (tmpGraphNode.IBase.ChildList.Count > 0)
                            {
                                long[] childArray = new long[tmpGraphNode.IBase.ChildList.Count];
                                // Children are copied to an array first because removing comments
                                // can change the parent's ChildList during the loop.
                                tmpGraphNode.IBase.ChildList.CopyTo(childArray);

                                for (int k = 0; k < childArray.Length; k++)
                                {
                                    GraphicNode child = this.GetGraphicNode(childArray[k]);
                                    
                                    if (child != null)
                                    {
                                        Comment tblComment = child as Comment;
                                        // A child comment that is also selected is detached from
                                        // the parent and deselected here, so the outer loop does
                                        // not process it a second time.
                                        if (tblComment != null && sel.Contains(tblComment) && !tblComment.Deleted)
                                        {
                                            tmpGraphNode.RemoveComment(tblComment.IBase.ObjNumber);

                                            sel.Remove(tblComment);
                                        }

                                        // Mark the comments as deleted
                                        foreach (long commentObjNr in child.IBase.ChildList)
                                        {
                                            Comment subComment = this.GetGraphicNode(commentObjNr) as Comment;
                                            if (subComment != null)
                                            {
                                                subComment.Deleted = true;   
                                                subComment.Remove();
                                            }
                                        }
                                        child.Deleted = true;

                                        deletedNodes.Add(child.ObjectNumber);

                                        DeleteMultiStrokesConnection(child.ObjectNumber);

                                        child.Remove();
                                    }
                                }
                            }

                            tmpGraphNode.Remove();
                            sel.Remove(go);
                        }
                        else if (tmpComment != null && !tmpGraphNode.Deleted)
                        {
                            tmpGraphNode.Deleted = true;
                            tmpGraphNode.Remove();

                            sel.Remove(go);

                            GraphicNode parent = GetGraphicNode(tmpComment.IBase.Parent);
                            if (parent != null && !sel.Contains(parent))
                            {
                                parent.RemoveComment(tmpGraphNode.IBase.ObjNumber);
                            }
                        }
                        
                    }
                    else
                    {
                        MultiStroke tmpStroke = go as MultiStroke;
                        
                        if (tmpStroke != null && !tmpStroke.IConnection.Deleted)
                        {
                            Hashtable inObjects;
                            Hashtable outObjects;
                            // If the stroke links only marked objects, all its connections are
                            // removed and the stroke is dropped without updating.
                            if (tmpStroke.GetInObjectsConnectedToMarkedStrokes(out inObjects, out outObjects))
                            {
                                RemoveObjectConnections(inObjects, outObjects, false);
                                tmpStroke.Remove();
                            }
                            else if (outObjects.Count > 0)
                            {
                                RemoveObjectConnections(inObjects, outObjects, true);
                                foreach (long objNr in outObjects.Keys)
                                {
                                    tmpStroke.DeleteConnectedObject(objNr);
                                }

                                if (!MultiStrokeList.Contains(tmpStroke))
                                {
                                    MultiStrokeList.Add(tmpStroke);
                                }
                            }
                        }
                        // Strokes and other non-node objects leave the selection whether or not
                        // they were deleted.
                        sel.Remove(go);
                    }
                }
            }

            // Second pass over the layer: surviving nodes and their live children drop connections
            // to every deleted node.
            foreach (GoObject go in this.DefaultLayer)
            {
                GraphicNode tmpGraphNode = go as GraphicNode;
                
                
                if (tmpGraphNode != null && !tmpGraphNode.Deleted)
                {
                    tmpGraphNode.RemoveConnectedObjects(deletedNodes);
                    // Remove deleted objects from childlist
                    if (tmpGraphNode.IBase.ChildList.Count > 0)
                    {
                        // ChildList is walked backwards so removing deleted children does not skip
                        // entries.
                        for (int j = tmpGraphNode.IBase.ChildList.Count - 1; j >= 0; j--)
                        {
                            GraphicNode child = this.GetGraphicNode(tmpGraphNode.IBase.ChildList[j]);
                            if (child != null)
                            {
                                if (child.Deleted)
                                {
                                    tmpGraphNode.IBase.ChildList.Remove(tmpGraphNode.IBase.ChildList[j]);
                                }
                                else
                                {
                                    child.RemoveConnectedObjects(deletedNodes);
                                }
                            }
                        }
                    }
                }
            }

            // Connections are refreshed before auto connectors are added and the queued strokes
            // rerouted with forDelete true.
            UpdateConnections();
            AddAutoConnectorMS();
            this.ReRouteMultiStrokes(true);
            MyGraphView.Cursor = Cursors.Default;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions")]
        /// <summary/>
        internal override void ReRouteMultiStrokes(bool forDelete)
        {
            List<Lines> finalRoute = new List<Lines>();
            List<Point> protectionList = new List<Point>();

            // Strokes lying in a locked or certified network, found by the stroke's top position,
            // are dropped so they are left as they are. This check is skipped on the print layer
            // or without a network manager.
            for(int i = MultiStrokeList.Count - 1; i >= 0; i--)
            {
                if (!this.PrintLayerActive && MultiStrokeList[i] != null && ActualSafeNetworkManager != null) // print layer not supported
                {
                    SafeNetwork network = ActualSafeNetworkManager.GetNetworkFromVertPos(MultiStrokeList[i].Top);
                    if (network != null)
                    {
                        if (network.Locked || network.Certified)
                        {
                            MultiStrokeList.RemoveAt(i);
                        }
                    }
                }
            }

            if (forDelete)
            {
                // With forDelete, deleted connections are dropped, and a stroke left with fewer
                // than two endpoints is removed from the layer as well.
                for (int i = MultiStrokeList.Count - 1; i >= 0; i--)
                {
                    if (MultiStrokeList[i].IConnection.Deleted)
                    {
                        MultiStrokeList.RemoveAt(i);
                    }
                    else
                    {
                        Hashtable inObjects, outObjects;
                        MultiStrokeList[i].GetInOutObjects(out inObjects, out outObjects);
                        if (inObjects.Count + outObjects.Count < 2)
                        {
                            MultiStrokeList[i].Remove();
                            MultiStrokeList.RemoveAt(i);
                        }

                    }
                }
            }

            if (MultiStrokeList.Count == 0) // no multistrokconnections of this object
            {
                return;
            }

            List<MultiStroke> selectedOldMultiStrokes = new List<MultiStroke>();
            // Every old stroke is removed from the layer before routing, and its selection state
            // is remembered so it can pass to its replacement.
            foreach (MultiStroke stroke in MultiStrokeList)
            {
                if (this.MyView.Selection.Contains(stroke))
                {
                    selectedOldMultiStrokes.Add(stroke);
                }
                stroke.Remove();
            }

            this.CurrentRoutingTool.ProtectionList.Clear();
            // The protection list is rebuilt and sorted for the remaining strokes, and all are
            // marked for routing before any route is searched.
            SortMultiStrokesForRouting(this.CurrentRoutingTool.ProtectionList);

            MarkAllForRouting();

            Hashtable inPorts;
            Hashtable outPorts;

            foreach (MultiStroke stroke in MultiStrokeList)
            {
                finalRoute.Clear();
                protectionList.Clear();


                bool routingFailed = false;
                // A new SafeMultiStroke is built for each old stroke instead of changing the old
                // one in place.
                SafeMultiStroke multiStroke = (SafeMultiStroke)this.CreateMultiStroke(this);
                multiStroke.Init();

                // Entry 255 is removed from the protection list before each search.
                this.CurrentRoutingTool.ProtectionList.Remove((byte)255);

                FillRoutePointsListFromMultiStroke(stroke, out inPorts, out outPorts);

                try
                {
                    this.MyView.Cursor = Cursors.WaitCursor;

                    this.CurrentRoutingTool.FindRoute(finalRoute, protectionList);

                    this.MyView.Cursor = Cursors.Arrow;
                }
                catch (RouteNotFoundException)
                {
                    // On the print layer a failed route becomes a connector-only stroke with stubs
                    // two line-grid cells long.
                    if (this.PrintLayerActive)
                    {
                        multiStroke.CreateOnlyConnectorMultiStroke(inPorts, outPorts, 2 * LineGridHeight, 2 * LineGridWidth);

                        this.DefaultLayer.Add(multiStroke);
                    }
                    else if (!this.MyView.KillTransaction)
                    {
                        MessageBox.Show(this.MyView, ResourceService.GetString("NoRouteFound"), GetProductName(), MessageBoxButtons.OK);
                        this.MyView.KillTransaction = true;
                        RemoveConnectionListEntries(inPorts, outPorts);
                    }

                    routingFailed = true;
                }

                if (!routingFailed)
                {
                    // A routed stroke is built from the found route and protection points, added
                    // to the layer and marked.
                    multiStroke.CreateNewMultiStroke(inPorts, outPorts, finalRoute, protectionList);

                    this.DefaultLayer.Add(multiStroke);
                    this.MarkMultiStroke(multiStroke);
                }

                // The replacement takes the old stroke's place in the list that is reselected once
                // all strokes are done.
                if (selectedOldMultiStrokes.Contains(stroke))
                {
                    selectedOldMultiStrokes.Remove(stroke);
                    selectedOldMultiStrokes.Add(multiStroke);
                }

            }

            foreach (MultiStroke stroke in selectedOldMultiStrokes)
            {
                this.MyView.Selection.Add(stroke);
            }
        }

        private void RemoveConnectionListEntries(Hashtable startObjectList, Hashtable endObjectList)
        {
            // Links are removed in both directions and for both roles: for starts {1} and ends {4,
            // 5}, node 1 drops 4 and 5 as predecessor and successor, and nodes 4 and 5 each drop
            // 1.
            foreach (long startObjectNumber in startObjectList.Keys)
            {
                GraphicNode startObject = GetGraphicNode(startObjectNumber);
                foreach (long endObjectNumber in endObjectList.Keys)
                {
                    startObject.RemovePredecessor(endObjectNumber);
                    startObject.RemoveSuccessor(endObjectNumber);
                }
            }

            foreach (long endObjectNumber in endObjectList.Keys)
            {
                GraphicNode endObject = GetGraphicNode(endObjectNumber);
                foreach (long startObjectNumber in startObjectList.Keys)
                {
                    endObject.RemovePredecessor(startObjectNumber);
                    endObject.RemoveSuccessor(startObjectNumber);
                }
            }
        }
    }
}
