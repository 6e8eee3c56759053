/*
 * Keeps the safety graphic editor consistent while it is edited, undone and redone, and reports
 * its state to a host. InitEvents connects property, undo/redo, transaction, timer and library
 * events to the handlers here. ActualCRC holds the CRC of the last accepted editor state. A
 * transaction start requires it to still match GetEditorCRC(), a finished transaction replaces it,
 * and an aborted one must match it again. Undo and redo step an index through three parallel lists
 * (CRC, scroll position, scale) and check the restored editor against the stored CRC. Each
 * mismatch goes through EmergencyExit, whose exception the handlers catch and pass to
 * GeInfoPurchaser.EmergencyExit.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Windows.Forms;
using Syritia.GraphicData;
using Syritia.ST.Graphic.GraphicEditorBase;
using Syritia.ST.AFIntegration;
using Syritia.ST.CommonServices.LibraryManager;
using Northwoods.Go;
using Syritia.UtlCLibServiceProvider;

namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    internal partial class SafeEditorController : EditController, IPouInfoClient, IVarDataInfoClient, IGeInfoClient, INetGETestClient
    {
        /// <summary>
        /// Collects the data of every non-constant Signal, both top-level and nested one level deep
        /// in a DualSignal, and hands it to ValidateSignalSettings. It then recolours every Signal,
        /// constants included. The recolouring runs after validation, so any setting changed by
        /// ValidateSignalSettings is already in place when SetSignalColor runs.
        /// </summary>
        void ValidateSignals()
        {
            // Status und Farbe der betroffenen Signale neu setzen:
            System.Collections.ArrayList signalList = this.GetSignalsFromLayer();
            this.ValidateSignalSettings(signalList);

            // Only the default layer is walked. A DualSignal is enumerated for its child objects,
            // and only children that are Signals get recoloured.
            foreach (GoObject goObj in MyView.Document.DefaultLayer)
            {
                Signal sig = goObj as Signal;
                if (sig != null)
                {
                    sig.SetSignalColor();
                }
                else
                {
                    DualSignal dualSig = goObj as DualSignal;
                    if (dualSig != null)
                    {
                        foreach (GoObject dualGoObj in dualSig)
                        {
                            sig = dualGoObj as Signal;
                            if (sig != null)
                            {
                                sig.SetSignalColor();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns SignalData objects, not the Signal shapes. Constant signals are skipped both at
        /// top level and inside a DualSignal. An empty layer yields an empty ArrayList, never null.
        /// </summary>
        System.Collections.ArrayList GetSignalsFromLayer()
        {
            System.Collections.ArrayList sigList = new ArrayList();

            foreach (GoObject goObj in MyView.Document.DefaultLayer)
            {
                Signal sig = goObj as Signal;
                if (sig != null)
                {
                    if (!sig.SignalData.Constant)
                    {
                        sigList.Add(sig.SignalData);
                    }
                }
                else
                {
                    DualSignal dualSig = goObj as DualSignal;
                    if (dualSig != null)
                    {
                        foreach (GoObject dualGoObj in dualSig)
                        {
                            sig = dualGoObj as Signal;
                            if (sig != null)
                            {
                                if (!sig.SignalData.Constant)
                                {
                                    sigList.Add(sig.SignalData);
                                }
                            }
                        }
                    }
                }
            }

            return sigList;
        }

        /// <summary>
        /// Setzt alle unverbundene Connector richtig, INIT, TEST und OUT werden verglichen
        /// </summary>
        /// <param name="objectNumber"></param>
        /// <param name="signalName"></param>
        /// <param name="localVariableNumber"></param>
        /// <param name="newType">Neuer Typ (INIT, TEST oder OUT)</param>
        internal void SetUnconnectedConnectorsDirection(long objectNumber, string signalName, int localVariableNumber, SignalType newType)
        {
            // Only top-level Signals are checked; signals inside a DualSignal are not reached. A
            // Signal qualifies when it is not constant and is not the object objectNumber itself.
            // Its own LocalVariableNumber must be positive, and its data must carry the same
            // signal name and local variable number. Only qualifying signals whose type differs
            // from newType get DirectionChangedForUnconnectedConnectors, so signals already of
            // that type are left untouched.
            foreach (GoObject goObj in MyView.Document.DefaultLayer)
            {
                Signal sigCh = goObj as Signal;
                if ((sigCh != null) &&
                    (!sigCh.SignalData.Constant) &&
                    (sigCh.ObjectNumber != objectNumber) &&
                    (sigCh.LocalVariableNumber > 0) &&
                    (sigCh.SignalData.SignalName == signalName) &&
                    (sigCh.SignalData.LocalVariableNumber == localVariableNumber))
                {
                    // Example: newType is Out and three matching signals are Init, Out and Test.
                    // The Init and Test ones get the call; the Out one does not.
                    if (sigCh.SignalType != newType)
                    {
                        sigCh.DirectionChangedForUnconnectedConnectors(newType);
                    }
                }
            }
        }

        /// <summary>
        /// Reports whether some other top-level, non-constant Signal with the same name and local
        /// variable number is of type Out. The object objectNumber itself is excluded, so a signal
        /// that is the only Out does not count as used. Unlike SetUnconnectedConnectorsDirection,
        /// no positive LocalVariableNumber is required. The loop does not stop at the first hit,
        /// but the result is the same. Example: object 5 asks about "X"/0 and object 7 is an Out
        /// signal "X"/0, so the result is true.
        /// </summary>
        internal bool IsUsedAsOutput(long objectNumber, string signalName, int localVariableNumber)
        {
            bool isUsedAsOutput = false;

            foreach (GoObject goObj in MyView.Document.DefaultLayer)
            {
                Signal sigCh = goObj as Signal;
                if ((sigCh != null) &&
                    (!sigCh.SignalData.Constant) &&
                    (sigCh.ObjectNumber != objectNumber) &&
                    (sigCh.SignalData.SignalName == signalName) &&
                    (sigCh.SignalData.LocalVariableNumber == localVariableNumber) &&
                    (sigCh.SignalType == SignalType.Out))
                {
                    isUsedAsOutput = true;
                }
            }

            return isUsedAsOutput;
        }

        #region properties
        /// <summary>
        /// Each of these accessors casts a base-class member with 'as', so it yields null when that
        /// member is not of the safe-editor type. Callers that dereference the result need the
        /// derived type to be present.
        /// </summary>
        internal SafeDrawingManager SafeDrawingManager
        {
            get { return this.DrawingManager as SafeDrawingManager; }
        }

        internal GraphicSafeProperties SafeEditorProperties
        {
            get { return this.EditorProperties as GraphicSafeProperties; }
        }

        internal GraphicEditorControl MyGraphView
        {
            get { return this.MyView as GraphicEditorControl; }
        }

        /// <summary>
        /// Read elsewhere when debug information is drawn. The menu handlers below flip this flag
        /// together with their check mark and then call RefreshDebugInfos.
        /// </summary>
        internal bool ShowObjNumber
        {
            get { return showObjNumber; }
            set { showObjNumber = value; }
        }

        internal bool ShowNetworkNumber
        {
            get { return showNetworkNumber; }
            set { showNetworkNumber = value; }
        }

        internal bool ShowDiagCode
        {
            get { return showDiagCode; }
            set { showDiagCode = value; }
        }

        #endregion

        /// <summary>
        /// Each call adds another subscription to every event, so calling it more than once makes
        /// each handler run repeatedly. If no ILibraryManager service is available, library changes
        /// are simply not followed.
        /// </summary>
        internal void InitEvents()
        {
            // Events zusätzlich initialisieren
            MyGraphView.MyGraphicData.EditorProperties.PropertiesRepaint += new System.EventHandler<GraphicData.GraphicPropertiesEventArgs>(EditorProperties_PropertiesRepaint);
            MyGraphView.MyGraphicData.EditorProperties.PropertiesRefurbish += new System.EventHandler<GraphicData.GraphicPropertiesEventArgs>(EditorProperties_PropertiesRefurbish);

            MyGraphView.MyDocument.UndoExecuted += new EventHandler(MyDocument_UndoExecuted);
            MyGraphView.MyDocument.RedoExecuted += new EventHandler(MyDocument_RedoExecuted);
            MyGraphView.MyDocument.UndoRedoStackClearedExecuted += new EventHandler(MyDocument_UndoRedoStackClearedExecuted);
            MyGraphView.TransActionStarted += new System.EventHandler(this.MyGraphView_TransActionStarted);
            // TransActionFinished is wired to the handler named MyGraphView_TransActionFinshed.
            MyGraphView.TransActionFinished += new System.EventHandler(this.MyGraphView_TransActionFinshed);
            MyGraphView.TransActionAborted += new System.EventHandler(this.MyGraphView_TransActionAborted);

            onlineAnnounceTimer.Tick += new System.EventHandler(this.onlineAnnounceTimer_Tick);

            var libMgr = AFHost.GetService(typeof(ILibraryManager)) as ILibraryManager;
            if (libMgr != null)
            {
                libMgr.ChangesApplied += new EventHandler<EventArgs>(libraryManager_ChangesApplied);
            }
        }

        /// <summary>
        /// Runs only while the view is valid. Library resources are synchronised first, then
        /// FindUndefinedFBs(true) reports whether unresolved function blocks were present. Only in
        /// that case, and only when an undo manager exists, is the undo/redo stack cleared.
        /// </summary>
        void libraryManager_ChangesApplied(object sender, EventArgs e)
        {
            if (this.IsViewValid)
            {
                this.SynchronizeLibraryResources();
                bool hadUnresolvedBlocks = FindUndefinedFBs(true);
                if (hadUnresolvedBlocks && (this.MyView.MyDocument.UndoManager != null))
                {
                    this.MyView.MyDocument.ClearUndoRedoStack();
                }
            }
        }

        /// <summary>
        /// Makes the string resources of library message DLLs in ResourceService match which
        /// libraries the project references. A referenced library with no loaded resource gets its
        /// DLL loaded from beside the executing assembly. An unreferenced library that still has a
        /// resource gets it removed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void SynchronizeLibraryResources()
        {
            try
            {
                var libMgr = AFHost.GetService(typeof(ILibraryManager)) as ILibraryManager;
                if (libMgr != null)
                {
                    var exec = Assembly.GetExecutingAssembly();
                    if (exec != null)
                    {
                        string execLocation = exec.Location;
                        if (!string.IsNullOrEmpty(execLocation))
                        {
                            var info = new FileInfo(execLocation);
                            // The path is the directory of the executing assembly plus
                            // plc\FW_LIB\. For directory D and library name L the probed file is
                            // D\plc\FW_LIB\L\L followed by ResourceDllName.
                            string path = info.Directory + "\\plc\\FW_LIB\\";

                            foreach (ILibraryData libData in libMgr.AvailableLibraries)
                            {
                                // Libraries with an empty unique name are skipped, since the name
                                // is both the resource key and part of the file path.
                                if (!string.IsNullOrEmpty(libData.UniqueName))
                                {
                                    if (libData.IsReferencedInProject)
                                    {
                                        if (!ResourceService.ContainsResource(libData.UniqueName))
                                        {
                                            // message resource dll requested but its currently not loaded:
                                            string file = path + libData.UniqueName + @"\" + libData.UniqueName + ResourceDllName;
                                            // A missing DLL is skipped silently, and the library
                                            // stays without a resource until a later call finds
                                            // the file.
                                            if (File.Exists(file))
                                            {
                                                Assembly resAssembly = Assembly.LoadFrom(file);
                                                if (resAssembly != null)
                                                {
                                                    // create resourcemanager and add to ResourceService
                                                    var resManager = new ResourceManager("Resources.Strings", resAssembly);
                                                    ResourceService.AddResource(resManager, libData.UniqueName);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (ResourceService.ContainsResource(libData.UniqueName))
                                        {
                                            // message resource dll requested for removal but it's currently loaded:
                                            ResourceService.RemoveResource(libData.UniqueName);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (EmergencyExitException)
            {
                throw;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Applies changed colour properties. The background is set first, then the drawing
        /// manager's pens and brushes, then each GraphicNode in the default layer is repainted.
        /// Because the nodes are repainted after PropertiesRepaint, they draw with the updated
        /// pens. Refresh forces an immediate redraw instead of waiting for a later paint.
        /// </summary>
        private void EditorProperties_PropertiesRepaint(object sender, GraphicPropertiesEventArgs e)
        {
            this.MyView.BackColor = EditorProperties.EditorBackgroundColor;
            MyGraphView.SuspendLayout();
            this.SafeDrawingManager.PropertiesRepaint();   // Farbparameter der Pens/Brushes aktualisieren
            foreach (GoObject goObj in this.DefaultLayer)
            {
                GraphicNode gn = goObj as GraphicNode;
                if (gn != null)
                {
                    gn.Repaint();
                }
            }
            MyGraphView.ResumeLayout();
            MyGraphView.Refresh();
        }

        /// <summary>
        /// Applies a changed edit font by deriving the grid from the font height. Half the font
        /// height is the line grid, the main grid is that multiplied by lineGridHeightFactor, and
        /// both grids are square. Example: font height 16 and factor 2 give LineGridHeight and
        /// LineGridWidth 8, and GridHeight and GridWidth 16.
        /// </summary>
        private void EditorProperties_PropertiesRefurbish(object sender, GraphicPropertiesEventArgs e)
        {
            MyGraphView.SuspendLayout();
            Graphics graphics = MyGraphView.CreateGraphics();

            LineGridHeight = EditorProperties.EditFont.GetHeight(graphics) / 2;
            GridHeight = LineGridHeight * lineGridHeightFactor;
            GridWidth = GridHeight;
            LineGridWidth = LineGridHeight;

            graphics.Dispose();

            // The grid values are set before the nodes are refurbished, so each node's Refurbish
            // runs with the new grid sizes. ResumeLayout(true) then performs the layout that was
            // held back.
            foreach (GoObject goObj in this.DefaultLayer)
            {
                GraphicNode gn = goObj as GraphicNode;
                if (gn != null)
                {
                    gn.Refurbish();
                }
            }
            MyGraphView.ResumeLayout(true);
        }

        private void menuItemComment_Click(object sender, System.EventArgs e)
        {
            objectsFactory.CreateNewComment();
        }

        /// <summary>
        /// Toggles the check mark and ShowObjNumber together. A sender that is not a MenuItem
        /// leaves the flag unchanged, but the debug information is still refreshed.
        /// </summary>
        private void menuItemObjNumber_Click(object sender, System.EventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            if (menuItem != null)
            {
                bool tmpChecked = menuItem.Checked;
                if (tmpChecked)
                {
                    menuItem.Checked = false;
                    this.ShowObjNumber = false;
                }
                else
                {
                    menuItem.Checked = true;
                    this.ShowObjNumber = true;
                }
            }
            this.RefreshDebugInfos();
        }

        /// <summary>
        /// Same toggle as for object numbers, applied to ShowNetworkNumber.
        /// </summary>
        private void menuItemNetworkNumber_Click(object sender, System.EventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            if (menuItem != null)
            {
                bool tmpChecked = menuItem.Checked;
                if (tmpChecked)
                {
                    menuItem.Checked = false;
                    this.ShowNetworkNumber = false;
                }
                else
                {
                    menuItem.Checked = true;
                    this.ShowNetworkNumber = true;
                }
            }

            this.RefreshDebugInfos();
        }

        /// <summary>
        /// Runs the page arrangement inside one transaction and keeps it only when
        /// CalculateTopologieCRC gives the same value before and after. The arrangement plus the
        /// host's ModifyDataForArrangeOnPages must leave that CRC unchanged. Otherwise a message is
        /// shown and the transaction is aborted, which undoes both steps. The value before
        /// arranging is kept in TopologieCRC.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions")]
        private void menuItemArrangeOnPrintPages_Click(object sender, System.EventArgs e)
        {
            this.MyView.StartTransaction();

            this.TopologieCRC = this.CalculateTopologieCRC();
            this.ArrangeOnPrintPages(false);
            this.ModifyDataForArrangeOnPages();
            
            if (this.TopologieCRC == this.CalculateTopologieCRC())
            {
                this.MyView.FinishTransaction("ArrangeOnPrintPages");
            }
            else
            {
                MessageBox.Show(this.MyGraphView, ResourceService.GetString("ArrangeFailed"), GetProductName(), MessageBoxButtons.OK);
                this.MyView.AbortTransaction();
            }
        }

        private void menuItemShowInstanceNames_Click(object sender, System.EventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            if (menuItem != null)
            {
                // Variable instance names are always visible; only the function-block flag follows
                // the check mark. Checked gives Variable | Fb, and unchecked gives Variable alone.
                menuItem.Checked = !menuItem.Checked;

                this.instanceNamesVisibleState = 
                    InstanceNameVisibility.Variable | (menuItem.Checked ? InstanceNameVisibility.Fb : 0) ;

                // geInfoPurchaser is used without a null check, so the host must be set before
                // this menu item is used.
                this.geInfoPurchaser.InstanceNameVisibility = this.instanceNamesVisibleState;
                this.RefreshInstanceNames();
            }
        }

        /// <summary>
        /// Same toggle as for object numbers, applied to ShowDiagCode.
        /// </summary>
        private void menuItemDiagCode_Click(object sender, System.EventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            if (menuItem != null)
            {
                bool tmpChecked = menuItem.Checked;
                if (tmpChecked)
                {
                    menuItem.Checked = false;
                    this.ShowDiagCode = false;
                }
                else
                {
                    menuItem.Checked = true;
                    this.ShowDiagCode = true;
                }
            }
            this.RefreshDebugInfos();
        }

        private void menuItemPaste_Click(object sender, System.EventArgs e)
        {
            this.MyGraphView.EditPaste();
        }

        /// <summary>
        /// Splits a safe network at a grid line strictly above the last mouse position in document
        /// coordinates. The split and the rebuild of the network manager run in one transaction.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void menuItemSplitSafeNetwork_Click(object sender, System.EventArgs e)
        {
            PointF mousePos = MyGraphView.LastInput.DocPoint;
            float splitYTemp = GetNextVerticalGridPosition(mousePos.Y);
            float splitY;
            // If the grid position returned is already above the mouse it is used; otherwise one
            // GridHeight is subtracted. Example: GridHeight 16, mouse Y 40, returned 48, so 48 is
            // not below 40 and the split lands at 32. With a returned 32 the split stays at 32.
            if (splitYTemp < mousePos.Y)
            {
                splitY = splitYTemp;
            }
            else
            {
                splitY = splitYTemp - GridHeight;
            }

            MyView.StartTransaction();

            try
            {
                this.ObjectsFactory.CreateSafeNetwork(splitY);
            }
            catch (EmergencyExitException)
            {
                throw;
            }
            catch (Exception)
            {
                MyView.AbortTransaction();
                return;
            }

            this.RebuildSafeNetworkManager();

            MyView.Invalidate();
            MyView.FinishTransaction("Split SafeNetwork");
        }

        /// <summary>
        /// After an abort the editor must be back in the state recorded in ActualCRC, because
        /// ActualCRC changes only when a transaction finishes or on undo/redo. Failures are
        /// ordered: state CRC, then visual data, then network CRCs, and the first failure ends the
        /// handler through EmergencyExit. Only when all pass is the working area recomputed and the
        /// view invalidated.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void MyGraphView_TransActionAborted(object sender, System.EventArgs e)
        {
            try
            {
                if (this.ActualCRC != this.GetEditorCRC())
                {
                    this.EmergencyExit(ResourceService.GetString("CRCAbortTransaction"));
                }
                else
                {
                    // wenn aktuelle CRC richtig, dann muß auch die visual Data richtig sein
                    if (!this.ValidateVisualData(false))
                    {
                        this.EmergencyExit(ResourceService.GetString("InternalError"));
                    }
                    else
                    {
                        try
                        {
                            // The flag is cleared before ExecuteOverwriteSafeNetworkCRCs runs, so
                            // the overwrite happens at most once per request even when it throws.
                            if (this.overwriteSafeNetworksCRCs)
                            {
                                this.overwriteSafeNetworksCRCs = false;
                                this.ExecuteOverwriteSafeNetworkCRCs();
                            }
                            if (!this.ActualSafeNetworkManager.TestNetworksCRC())
                            {
                                this.EmergencyExit(ResourceService.GetString("CRCNetworkAbortTransaction"));
                            }
                        }
                        catch (Exception)
                        {
                            this.EmergencyExit(ResourceService.GetString("CRCNetworkCheckError"));
                        }

                        // The working area spans the full document width and reaches down to the
                        // lower limit of the safe networks. SetMousePos and SetPagePos measure
                        // against it.
                        this.workingArea = new RectangleF(System.Drawing.PointF.Empty, 
                            new SizeF(MyView.Document.Size.Width, this.SafeNetworkManager.GetSafeNetworksLowerLimit()));
                        MyGraphView.Invalidate();
                    }
                }
            }
            catch (EmergencyExitException ex)
            {
                this.GeInfoPurchaser.EmergencyExit(ex.Message);
            }
        }

        /// <summary>
        /// A finished transaction is accepted only when the visual data validate. The editor CRC
        /// then becomes ActualCRC and SetActUndoRedoCRC records it. Network CRCs are checked
        /// afterwards, and the toolbox is updated after that check. If validation fails, ActualCRC
        /// is left unchanged and the editor exits with an internal error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void MyGraphView_TransActionFinshed(object sender, System.EventArgs e)
        {
            try
            {
                if (this.ValidateVisualData(false))
                {
                    this.ActualCRC = this.GetEditorCRC();
                    this.SetActUndoRedoCRC();
                    try
                    {
                        if (this.overwriteSafeNetworksCRCs)
                        {
                            this.overwriteSafeNetworksCRCs = false;
                            this.ExecuteOverwriteSafeNetworkCRCs();
                        }
                        if (!this.ActualSafeNetworkManager.TestNetworksCRC())
                        {
                            this.EmergencyExit(ResourceService.GetString("CRCNetworkFinishTransaction"));
                        }
                        this.variableManager.UpdateToolBox();
                    }
                    catch (InvalidOperationException)
                    {
                        this.EmergencyExit(ResourceService.GetString("NotConnectedObjects"));
                    }
                    catch (Exception)
                    {
                        this.EmergencyExit(ResourceService.GetString("CRCNetworkCheckError"));
                    }

                    this.workingArea = new RectangleF(System.Drawing.PointF.Empty,
                        new SizeF(MyView.Document.Size.Width, this.SafeNetworkManager.GetSafeNetworksLowerLimit()));
                    MyGraphView.Invalidate();
                }
                else
                {
                    this.EmergencyExit(ResourceService.GetString("InternalError"));
                }
            }
            catch (EmergencyExitException ex)
            {
                this.GeInfoPurchaser.EmergencyExit(ex.Message);
            }
        }

        /// <summary>
        /// Guards the invariant that nothing has changed the editor since the last accepted state.
        /// Before any edit begins, the current editor CRC must still equal ActualCRC.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void MyGraphView_TransActionStarted(object sender, System.EventArgs e)
        {
            try
            {
                UInt32 currentEditorCRC = this.GetEditorCRC();
                if (this.ActualCRC != currentEditorCRC)
                {
                    this.EmergencyExit(ResourceService.GetString("CRCStartTransaction"));
                }
            }
            catch (EmergencyExitException ex)
            {
                this.GeInfoPurchaser.EmergencyExit(ex.Message);
            }
        }

        /// <summary>
        /// Finds a connection point for a dragged signal near signalBounds. Selected objects are
        /// skipped unless the drag carries a Copy effect, so a moved object never connects to
        /// itself or its co-moved objects. The first object offering a point ends the search even
        /// if the following direction and link checks reject it, in which case null is returned.
        /// Objects without a point clear the help string.
        /// </summary>
        internal SafeConnectionPoint CheckAutoConnection(Signal originalSignal, RectangleF signalBounds, bool copying)
        {
            SafeConnectionPoint scpb = null;
            foreach (GoObject goObj in MyGraphView.Document.Layers.Default)
            {
                // nicht auf selectierte Objekte connecten
                if (!MyView.Selection.Contains(goObj) || (MyView.LastInput.DragEventArgs.Effect & DragDropEffects.Copy) != 0)
                {
                    FunctionBlock fb = goObj as FunctionBlock;
                    if (fb != null)
                    {
                        // The three casts are independent. Each cast that applies overwrites scpb,
                        // and FunctionBlock, Signal and DualSignal are tried in that order.
                        scpb = fb.GetConnectionPoint(signalBounds);
                    }

                    Signal sig = goObj as Signal;
                    if (sig != null)
                    {
                        scpb = sig.GetConnectionPoint(signalBounds);
                    }

                    DualSignal dualSig = goObj as DualSignal;
                    if (dualSig != null)
                    {
                        scpb = dualSig.GetConnectionPoint(signalBounds);
                    }													
					
                    if (scpb != null)
                    {
                        scpb = this.CheckAutoConnection(originalSignal, scpb, copying);
                        break;
                    }
                    else
                    {
                        this.SetHelpString(" ");
                    }
                }
            }

            return scpb;
        }

        // Bei verbinden die Connector 1xAnschliessen anpassen
        private SafeConnectionPoint CheckAutoConnection(Signal originalSignal, SafeConnectionPoint scp, bool copying)
        {
            // Works out the connecting side of the dragged signal (dir) and of the target
            // (destinationDir), then asks IsLinkObjectsConnectionAllowed. An Init source connects
            // on the right and an Out source on the left; any other type leaves dir at 0 so the
            // target decides it. Example: an Out source on a target signal that is neither Init
            // nor Out gives dir Left and destinationDir Right.
            if (scp != null)
            {
                Byte dir = 0;
                IGraphicObject source = originalSignal.SignalData;
                if (originalSignal.SignalType == SignalType.Init)
                {
                    dir = LinkDirection.Right();
                }
                else if (originalSignal.SignalType == SignalType.Out)
                {
                    dir = LinkDirection.Left();
                }

                Byte destinationDir = 0;
                IGraphicObject destination = null;
                Signal destinationSignal = scp.Parent as Signal;
                if (destinationSignal != null)
                {
                    IGraphicSignal sigData = destinationSignal.SignalData;
                    if (sigData.SignalType == SignalType.Init)
                    {
                        destinationDir = LinkDirection.Right();
                        if (dir == 0)
                        {
                            dir = LinkDirection.Left();
                        }
                    }
                    else if (sigData.SignalType == SignalType.Out)
                    {
                        destinationDir = LinkDirection.Left();
                        if (dir == 0)
                        {
                            dir = LinkDirection.Right();
                        }
                    }
                    else
                    {
                        // For a target signal that is neither Init nor Out, its side is the
                        // opposite of the source's. When the source side is still undecided, the
                        // connection point's LinkDir chooses: Right gives source Left and target
                        // Right, otherwise the reverse.
                        if (dir == LinkDirection.Left())
                        {
                            destinationDir = LinkDirection.Right();
                        }
                        else if (dir == LinkDirection.Right())
                        {
                            destinationDir = LinkDirection.Left();
                        }
                        else if (scp.LinkDir == Syritia.GraphicData.Internal.GraphicDirection.Right)
                        {
                            dir = LinkDirection.Left();
                            destinationDir = LinkDirection.Right();
                        }
                        else
                        {
                            dir = LinkDirection.Right();
                            destinationDir = LinkDirection.Left();
                        }
                    }
                    destination = sigData;
                }

                // For a parameter target, an IN parameter takes the link on its left and the
                // source on its right, and an output parameter the reverse. An already decided
                // source side is kept.
                Parameter destinationParameter = scp.Parent as Parameter;
                if (destinationParameter != null)
                {
                    IGraphicSafeParameter destData = destinationParameter.ParameterData;
                    if (destData.Connection == Syritia.GraphicData.Internal.FPConnection.IN)
                    {
                        destinationDir = LinkDirection.Left();
                        if (dir == 0)
                        {
                            dir = LinkDirection.Right();
                        }
                    }
                    else
                    {
                        destinationDir = LinkDirection.Right();
                        if (dir == 0)
                        {
                            dir = LinkDirection.Left();
                        }
                    }
                    destination = destData;
                }

                if (!this.IsLinkObjectsConnectionAllowed(source, dir, destination, destinationDir, false, copying))
                {
                    scp = null;
                    this.SetHelpString(" ");
                }

                // Even an allowed connection is refused when the two objects are already linked,
                // seen from either side's successor or predecessor list.
                if (source.SuccessorList.Contains(destination.ObjNumber) ||
                    source.PredecessorList.Contains(destination.ObjNumber))
                {
                    scp = null;
                    this.SetHelpString(" ");
                }
                else
                {
                    if (destination.SuccessorList.Contains(source.ObjNumber) ||
                        destination.PredecessorList.Contains(source.ObjNumber))
                    {
                        scp = null;
                        this.SetHelpString(" ");
                    }
                }
            }
            return scp;
        }


        /// <summary>
        /// Adds MultiStrokes attached to the object to MultiStrokeList, skipping strokes already in
        /// it. With only one of the two flags set, the method returns at the first match, so at
        /// most one stroke is added. With both flags set the whole default layer is scanned. With
        /// neither set, nothing is added.
        /// </summary>
        internal void PutConnectedMSintoMSList(long objectNumber, bool isSourceObject, bool isDestinationObject)
        {
            foreach (GoObject goObj in DefaultLayer)
            {
                MultiStroke multistroke = goObj as MultiStroke;
                if (multistroke != null && !this.MultiStrokeList.Contains(multistroke))
                {
                    if (isSourceObject && multistroke.IsConnectedToSourceObject(objectNumber))
                    {
                        this.MultiStrokeList.Add(multistroke);
                        if (!isDestinationObject)
                        {
                            return;
                        }
                    }
                    if (isDestinationObject && multistroke.IsConnectedToDestinationObject(objectNumber))
                    {
                        this.MultiStrokeList.Add(multistroke);
                        if (!isSourceObject)
                        {
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the network manager, marks the worksheet changed and scrolls to a valid
        /// position. It then advances one entry in the parallel undo/redo lists and restores the
        /// CRC, scroll position and scale stored there. The restored editor must match that CRC and
        /// validate. With no later entry the editor exits.
        /// </summary>
        private void MyDocument_RedoExecuted(object sender, System.EventArgs e)
        {
            try
            {
                this.RebuildSafeNetworkManager();
                SetWorksheetChanged(true);
                this.ScrollToValidDocPosition();
                // Example: three entries and index 1 move the index to 2 and use entry 2. At index
                // 2 there is nothing to redo, so the editor exits.
                if (this.undoRedoCRCListIndex < this.undoRedoCRCList.Count - 1)
                {
                    this.undoRedoCRCListIndex++;
                    this.ActualCRC = this.undoRedoCRCList[this.undoRedoCRCListIndex];
                    this.MyView.DocPosition = this.undoRedoDocPositionList[this.undoRedoCRCListIndex];
                    this.MyView.DocScale = this.undoRedoScaleFactorList[this.undoRedoCRCListIndex];
                    if (this.ActualCRC != this.GetEditorCRC())
                    {
                        this.EmergencyExit(ResourceService.GetString("CrcRedo"));
                    }
                    else
                    {
                        // wenn aktuelle CRC richtig, dann muß auch die visual Data richtig sein
                        if (!this.ValidateVisualData(false))
                        {
                            this.EmergencyExit(ResourceService.GetString("InternalError"));
                        }
                    }
                    this.variableManager.UpdateToolBox();
                    this.ValidateSignals();
                }
                else
                {
                    this.EmergencyExit(ResourceService.GetString("CrcRedo"));
                }
                this.workingArea = new RectangleF(System.Drawing.PointF.Empty,
                    new SizeF(MyView.Document.Size.Width, this.SafeNetworkManager.GetSafeNetworksLowerLimit()));
            }
            catch (EmergencyExitException ex)
            {
                this.GeInfoPurchaser.EmergencyExit(ex.Message);
            }
        }

        /// <summary>
        /// Two cases. When the view has KillTransaction set, the undo rolls back a transaction: the
        /// worksheet is not marked changed, the list index stays put, and the editor must still
        /// match ActualCRC. Otherwise the index steps back one entry, whose CRC, position and scale
        /// are restored and checked. At index 0 there is no earlier state and the editor exits.
        /// </summary>
        private void MyDocument_UndoExecuted(object sender, System.EventArgs e)
        {
            try
            {
                this.RebuildSafeNetworkManager();
                if (!this.MyView.KillTransaction)
                {
                    this.SetWorksheetChanged(true);
                }
                this.ScrollToValidDocPosition();
                if (!this.MyGraphView.KillTransaction)
                {
                    if (this.undoRedoCRCListIndex > 0)
                    {
                        this.undoRedoCRCListIndex--;
                        this.ActualCRC = this.undoRedoCRCList[this.undoRedoCRCListIndex];
                        this.MyView.DocPosition = this.undoRedoDocPositionList[this.undoRedoCRCListIndex];
                        this.MyView.DocScale = this.undoRedoScaleFactorList[this.undoRedoCRCListIndex];
                        UInt32 newCRC = this.GetEditorCRC();
                        if (this.ActualCRC != newCRC)
                        {
                            this.EmergencyExit(ResourceService.GetString("CrcUndo"));
                        }
                        else
                        {
                            // wenn aktuelle CRC richtig, dann muß auch die visual Data richtig sein
                            if (!this.ValidateVisualData(false))
                            {
                                this.EmergencyExit(ResourceService.GetString("InternalError"));
                            }
                        }
                    }
                    else
                    {
                        this.EmergencyExit(ResourceService.GetString("CrcUndo"));
                    }
                }
                else
                {
                    UInt32 newCRC = this.GetEditorCRC();
                    if (this.ActualCRC != newCRC)
                    {
                        this.EmergencyExit(ResourceService.GetString("CRCAbortTransaction"));
                    }

                }
                // Toolbox, signal states and working area are refreshed for both undo cases once
                // the CRC checks passed.
                this.variableManager.UpdateToolBox();
                this.ValidateSignals();
                this.workingArea = new RectangleF(System.Drawing.PointF.Empty,
                    new SizeF(MyView.Document.Size.Width, this.SafeNetworkManager.GetSafeNetworksLowerLimit()));
            }
            catch (EmergencyExitException ex)
            {
                this.GeInfoPurchaser.EmergencyExit(ex.Message);
            }
        }

        /// <summary>
        /// All three lists are emptied together to keep them parallel, and index -1 marks the empty
        /// history. SetActUndoRedoCRC then runs with that cleared history.
        /// </summary>
        private void MyDocument_UndoRedoStackClearedExecuted(object sender, System.EventArgs e)
        {
            try
            {
                this.undoRedoCRCList.Clear();
                this.undoRedoDocPositionList.Clear();
                this.undoRedoScaleFactorList.Clear();
                this.undoRedoCRCListIndex = -1;
                this.SetActUndoRedoCRC();
            }
            catch (EmergencyExitException ex)
            {
                this.GeInfoPurchaser.EmergencyExit(ex.Message);
            }
        }
        #region IPouInfoClient-Teil

        /// <summary>
        /// Setting a non-null POU info provider loads the library resources at once. Setting null
        /// only clears the reference.
        /// </summary>
        public IPouInfo PouInfoPurchaser
        {
            get { return this.pouInfoPurchaser; }
            set 
            {
                this.pouInfoPurchaser = value;

                if (value != null)
                {
                    // load library-resources:
                    this.GetLibraryResources();
                }
            }
        }

        #endregion

        #region IVarDataInfoClient-Teil

        public IVarDataInfo VarDataInfoPurchaser
        {
            get { return this.varDataInfoPurchaser; }
            set { this.varDataInfoPurchaser = value; }
        }

        #endregion

        #region IGeInfoClient-Teil

        /// <summary>
        /// A non-null host supplies the online result limit, the network growing line count, the
        /// instance name visibility and the forced-signals limit, and these values are cached here.
        /// Assigning null keeps the earlier cached values except the forced-signals limit.
        /// </summary>
        public IGeInfo GeInfoPurchaser
        {
            get { return this.geInfoPurchaser; }
            set 
            { 
                this.geInfoPurchaser = value;
                if (value != null)
                {
                    // Maximale Länge einer OnlineResultArray
                    this.maxOnlineByteCount = this.geInfoPurchaser.VariableStatusResultListCount; 
                    this.netWorkGrowingLines = this.geInfoPurchaser.AutoNetworkGrowingGridCount;
                    this.instanceNamesVisibleState = this.geInfoPurchaser.InstanceNameVisibility;
                    this.maxForcedSignalsCount = this.geInfoPurchaser.MaxForcedSignalsCount;
                }
                else
                {
                    // im OfflineBetrieb müssen Signale trotzdem gesetzt werden können
                    this.maxForcedSignalsCount = 0;
                }
            }
        }

        /// <summary>
        /// geInfoPurchaser must be set, since it is used without a null check. Besides notifying
        /// the host, this recomputes the worksheet size and clears the help string.
        /// </summary>
        public void SetWorksheetChanged(bool set)
        {
            this.geInfoPurchaser.SetWorksheetChanged(set);
            SetWorkSheetSize(false);
            this.SetHelpString(" ");
        }

        /// <summary>
        /// Like SetWorksheetChanged, this needs geInfoPurchaser set and clears the help string.
        /// </summary>
        public void SetNetworkStateChanged()
        {
            this.geInfoPurchaser.SetNetworkStateChanged();
            this.SetHelpString(" ");
        }
        #endregion

        #region internes IGeInfoClient

        /// <summary>
        /// Outside the working area both the mouse and page fields are blanked. Inside it, the
        /// position is shown in line-grid units, rounded down. Example: LineGridWidth 8,
        /// LineGridHeight 8 and position (43.5, 20) give " 5, 2 ". A point exactly on the area's
        /// edge still counts as inside.
        /// </summary>
        internal void SetMousePos(PointF pos)
        {
            StringBuilder MousePos = new StringBuilder();
            if (workingArea.Width < pos.X || workingArea.Height < pos.Y)
            {
                if (geInfoPurchaser != null)
                {
                    geInfoPurchaser.SetMousePos(" ");
                    geInfoPurchaser.SetPagePos(" ");
                }
                return;
            }
            MousePos.AppendFormat(" {0}, {1} ", 
                Math.Floor(Math.Min(this.workingArea.Width, pos.X) / LineGridWidth), 
                Math.Floor(Math.Min(this.workingArea.Height, pos.Y) / LineGridHeight));
            if (this.geInfoPurchaser != null)
            {
                this.geInfoPurchaser.SetMousePos(MousePos.ToString());
            }
        }

        /// <summary>
        /// Shows the current page column, the current page row and the page count across, each as a
        /// ceiling of a division by the page layout size. Example: page width 800, x 1000 and
        /// working width 2000 give column 2 of 3. Any exception while formatting, such as a
        /// resource string that does not fit the three arguments, shows "---" instead.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal void SetPagePos(PointF pos)
        {
            StringBuilder PagePos = new StringBuilder();
            try
            {
                PagePos.AppendFormat(ResourceService.GetString("PageFormatString"),
                    Math.Ceiling(Math.Min(this.workingArea.Width, pos.X) / (PageLayoutSourceSize.Width)),
                    Math.Ceiling(Math.Min(this.workingArea.Height, pos.Y) / (PageLayoutSourceSize.Height)),
                    Math.Ceiling(workingArea.Width / (PageLayoutSourceSize.Width)));
            }
            catch (Exception)
            {
                PagePos = new StringBuilder();
                PagePos.Append("---");
            }
            if (null != this.geInfoPurchaser)
            {
                this.geInfoPurchaser.SetPagePos(PagePos.ToString());
            }
        }

        /// <summary>
        /// Forwards only a text that differs from the last one, so the frequent " " calls elsewhere
        /// reach the host once. lastHelpString is updated even without a host, so a text set then
        /// is not resent once a host is attached.
        /// </summary>
        internal void SetHelpString(string helpString)
        {
            if (String.Compare(this.lastHelpString, helpString, StringComparison.CurrentCulture) != 0)
            {
                if (null != this.geInfoPurchaser)
                {
                    this.geInfoPurchaser.SetHelpString(helpString);
                }
                this.lastHelpString = helpString;
            }
        }

        /// <summary>
        /// Never returns normally. The clipping rectangle is restored first, then an
        /// EmergencyExitException carries the message to the handler that catches it.
        /// </summary>
        internal void EmergencyExit(string txt)
        {
            this.RestoreClippingRectangle();
            throw new Syritia.ST.Graphic.GraphicEditorBase.EmergencyExitException(txt);
        }

        /// <summary>
        /// Re-reads the limit from the host on every access and refreshes the cached field. Without
        /// a host the limit is 0.
        /// </summary>
        internal int MaxForcedSignalsCount
        {
            get
            {
                if (null != this.geInfoPurchaser)
                {
                    maxForcedSignalsCount = this.geInfoPurchaser.MaxForcedSignalsCount;
                }
                else
                {
                    maxForcedSignalsCount = 0;
                }
                return maxForcedSignalsCount;
            }
        }
        #endregion

        #region INetGETestClient

        public INetGETest NetGETestPurchaser
        {
            get { return this.netGeTestPurchaser; }
            set { this.netGeTestPurchaser = value; }
        }

        /// <summary>
        /// netGeTestPurchaser must be set, since the call is forwarded without a null check.
        /// </summary>
        internal void ModifyDataForArrangeOnPages()
        {
            this.netGeTestPurchaser.ModifyDataForArrangeOnPages();
        }

        #endregion
    }
}
