/*
 * Runs the editor's online monitoring and feeds its CRC checks. Switching online or offline walks
 * every node and multistroke on the default layer. CollectVisibleOnlineObjects picks which visible
 * signals and parameters get live values, within a byte budget held in maxOnlineByteCount, and
 * records every online-capable object in completeOnlineObjects. RefreshChangedOnlineValues then
 * writes the returned values onto those nodes and recolors their multistrokes. A second path
 * forces one BOOL signal for wiring control and blinks it with a timer until released. The CRC
 * helpers add coordinates, object numbers and relations to CrcBuilder in a fixed order, and the
 * test methods read or overwrite the stored CRC values.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using Northwoods.Go;
using Syritia.GraphicData;
using Syritia.GraphicData.Internal;
using Syritia.ST.Graphic.GraphicSafeEditor.CRC32;
using Syritia.ST.Graphic.GraphicEditorBase;
using Syritia.ST.Graphic.DataValidation;
using System.Diagnostics.CodeAnalysis;
using Syritia.ST.Graphic.GraphicSafeEditor;
using System.Drawing;
using Northwoods.Go.Tool;
#endregion

namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    internal partial class SafeEditorController : EditController, IPouInfoClient, IVarDataInfoClient, IGeInfoClient, INetGETestClient
    {
        #region Graphic Object verifying
        // ---------------------------------------------------------------------------
        // <summary>
        // Checks whether the given multistroke ends at the connection point of the object.
        // </summary>
        // ---------------------------------------------------------------------------
        private bool CheckObjectConnection(MultiStroke multiStroke, GraphicNode connectedObject, LinkType direction)
        {
            // Stays false unless every check below passes.
            bool retVal = false;

            // A null stroke or object gives false.
            if (multiStroke != null && connectedObject != null)
            {
                Point gridCoord = Point.Empty;
                LinkType linkType = LinkType.Both;
                bool success = false;

                // Out uses the object's right connection point and In its left one; any other
                // direction leaves success false, so the result is false.
                if (direction == LinkType.Out)
                    success = connectedObject.GetRightGridCoordinatesConnectionPoint(out gridCoord, out linkType);
                else if (direction == LinkType.In)
                    success = connectedObject.GetLeftGridCoordinatesConnectionPoint(out gridCoord, out linkType);

                if (success == true)
                {
                    System.Drawing.PointF pt = System.Drawing.PointF.Empty;
                    // Grid coordinates are scaled into document units; with a grid width and
                    // height of 10, grid point (3, 2) becomes (30, 20).
                    pt.X = gridCoord.X * LineGridWidth;
                    pt.Y = gridCoord.Y * LineGridHeight;

                    // The stroke only counts as connected if one of its stroke ends lies at this
                    // scaled point.
                    if (multiStroke.ContainsStrokeEndPoint(pt) == true)
                        retVal = true;
                }
            }

            return retVal;
        }
        #endregion

        #region Online Stuff
        /// <summary>
        /// Builds a bit mask of parameter flags with 0x80 always set; a parameter that allows
        /// negation, is negated and has a rising edge gives 0x80 | 0x1 | 0x8 | 0x40 = 0xC9. Falling
        /// edge and rising edge are compared against one Edge value, so 0x20 and 0x40 never appear
        /// together. Bit 0x200 is set when the name is hidden, not when it is visible.
        /// </summary>
        internal ushort GetFpStatus(IGraphicSafeParameter iParam)
        {
            ushort status = 0x80;

            if (iParam.NegationAllowed)
                status |= 0x1;
            if (iParam.Negated)
                status |= 0x8;
            if (iParam.Edge == Syritia.GraphicData.Internal.Edge.FallingEdge)
                status |= 0x20;
            if (iParam.Edge == Syritia.GraphicData.Internal.Edge.RisingEdge)
                status |= 0x40;
            if (iParam.NameVisible == false)
                status |= 0x200;
            if (iParam.AbleToDuplicate == true)
                status |= 0x400;
            if (iParam.Constant == true)
                status |= 0x1000;

            return status;
        }
        #endregion

        #region CRC calculation
        /// <summary>
        /// Adds the start and end coordinates to the CRC.
        /// </summary>
        internal void CalculateCoordinatesCRC(Point start, Point end, int verticalOffset)
        {
            // Each value enters the CRC as 4 bytes, and the order X, Y, X, Y is part of the
            // result. Y values are taken relative to verticalOffset, while X values are absolute.
            CrcBuilder.CalcCrc32((uint)start.X, 4u, "Start X");
            CrcBuilder.CalcCrc32((uint)(start.Y - verticalOffset), 4u, "Start X - vOffset");
            CrcBuilder.CalcCrc32((uint)end.X, 4u, "End X");
            CrcBuilder.CalcCrc32((uint)(end.Y - verticalOffset), 4u, "End Y - vOffset");
        }

        /// <summary>
        /// Adds the rounded rectangle coordinates to the CRC.
        /// </summary>
        internal void CalculateCoordinatesCRC(float left, float top, float width, float height, int verticalOffset)
        {
            // Each edge is rounded with Math.Round, which rounds midpoints to even. Right and
            // bottom are rounded from left + width and top + height, not built from rounded parts;
            // left 10.4 with width 0.4 gives left 10 and right round(10.8) = 11.
            CrcBuilder.CalcCrc32((uint)Math.Round((double)left), 4u, "\tLeft");
            // Top is rounded first and the offset is taken off afterwards; top 20.6 with offset 5
            // gives 21 - 5 = 16.
            CrcBuilder.CalcCrc32((uint)(Math.Round((double)top) - verticalOffset), 4u, "\tTop");
            CrcBuilder.CalcCrc32((uint)Math.Round((double)(left + width)), 4u, "\tRight");
            CrcBuilder.CalcCrc32((uint)(Math.Round((double)(top + height)) - verticalOffset), 4u, "\tBottom");
        }

        /// <summary>
        /// Adds the common editor data of a graphic object to the CRC.
        /// </summary>
        internal void CalculateObjectCommonEditorCRC(IGraphicObject graphicObject, float pixelOffset, List<NewObjectNumberAllocation> objectNumberMappings, bool oldTemplateVersion)
        {
            if (graphicObject == null)
            {
                EmergencyExit(ResourceService.GetString("InternalError"));
            }

            // Every object number in this method goes through GetOldObjectNumberFromMapping with
            // objectNumberMappings before it is hashed as 8 bytes. The order is fixed: parent, own
            // bounds, children, predecessors, successors, then, for new templates, own number,
            // network number and visibility. Changing this order changes every resulting CRC.
            CrcBuilder.CalcCrc32(EditorUtils.GetOldObjectNumberFromMapping(objectNumberMappings, graphicObject.Parent), 8u, "Parent");

            // The node is looked up by object number because bounds and visibility live on the
            // view node, not on the data object.
            GraphicNode node = GetGraphicNode(graphicObject.ObjNumber);
            if (node == null)
            {
                EmergencyExit(ResourceService.GetString("InternalError"));
            }

            // Comments add no bounds of their own. When oldTemplateVersion is true,
            // CalculateBoundsAndLocationCRC adds nothing, so only numbers are hashed.
            if (!(node is Comment))
            {
                if (node is SafeNetwork)
                {
                    // safe networks contribute their position and height only
                    RectangleF nodeBounds = node.Bounds;
                    // The width is forced to 0 so a safe network's width cannot change the CRC.
                    // Bounds (5, 20, 300, 40) are hashed as left 5, top 20, right 5, bottom 60.
                    RectangleF networkBounds = new RectangleF(nodeBounds.Left, nodeBounds.Top, 0f, nodeBounds.Height);
                    CalculateBoundsAndLocationCRC(networkBounds, node.Location, pixelOffset, oldTemplateVersion);
                }
                else
                {
                    CalculateBoundsAndLocationCRC(node.Bounds, node.Location, pixelOffset, oldTemplateVersion);
                }
            }

            foreach (long childNumber in graphicObject.ChildList)
            {
                GraphicNode child = GetGraphicNode(childNumber);
                // Child numbers with no matching node are skipped completely, including their
                // number.
                if (child != null)
                {
                    // Child comments are hashed only for old templates. Even then their bounds add
                    // nothing, because the bounds helper is a no-op in that case.
                    if (!(child is Comment) || oldTemplateVersion)
                    {
                        CrcBuilder.CalcCrc32(EditorUtils.GetOldObjectNumberFromMapping(objectNumberMappings, childNumber), 8u, "Child");
                        CalculateBoundsAndLocationCRC(child.Bounds, child.Location, pixelOffset, oldTemplateVersion);
                    }
                }
            }

            foreach (long predecessor in graphicObject.PredecessorList)
            {
                CrcBuilder.CalcCrc32(EditorUtils.GetOldObjectNumberFromMapping(objectNumberMappings, predecessor), 8u, "Predecessor");
            }

            foreach (long successor in graphicObject.SuccessorList)
            {
                CrcBuilder.CalcCrc32(EditorUtils.GetOldObjectNumberFromMapping(objectNumberMappings, successor), 8u, "Successor");
            }

            // The object's own number, its network number and a 4-byte visibility flag (1 or 0)
            // are hashed only for new templates.
            if (!oldTemplateVersion)
            {
                CrcBuilder.CalcCrc32(EditorUtils.GetOldObjectNumberFromMapping(objectNumberMappings, graphicObject.ObjNumber), 8u, "ObjectNumber");
                CrcBuilder.CalcCrc32(EditorUtils.GetOldObjectNumberFromMapping(objectNumberMappings, graphicObject.NetworkNumber), 8u, "NetworkNumber");
                CrcBuilder.CalcCrc32((long)(node.Visible ? 1 : 0), 4u, "Visible");
            }
        }

        /// <summary>
        /// Adds the object lists of the clipboard data to the CRC.
        /// </summary>
        /// <param name="graphicObjectCBData">The clipboard data of the object.</param>
        /// <param name="objIsMultistroke">True if the object is a multistroke.</param>
        internal void CalculateObjectListsCRC(ClipboardData graphicObjectCBData, bool objIsMultistroke)
        {
            // Multistrokes contribute no parent or children, only predecessors and successors.
            // Unlike CalculateObjectCommonEditorCRC, these numbers are hashed as stored, without
            // mapping.
            if (!objIsMultistroke)
            {
                CrcBuilder.CalcCrc32(graphicObjectCBData.ParentObjectNumber, 8u, "ParentObjectNumber");
                foreach (long child in graphicObjectCBData.ChildList)
                {
                    CrcBuilder.CalcCrc32(child, 8u, "\tChilds");
                }
            }

            foreach (long predecessor in graphicObjectCBData.PredecessorList)
            {
                CrcBuilder.CalcCrc32(predecessor, 8u, "\tPredescessors");
            }

            foreach (long successor in graphicObjectCBData.SuccessorList)
            {
                CrcBuilder.CalcCrc32(successor, 8u, "\tSucessors");
            }
        }

        /// <summary>
        /// Adds the rounded bounds and location to the CRC.
        /// </summary>
        internal void CalculateBoundsAndLocationCRC(RectangleF bounds, PointF location, float pixelOffset, bool oldTemplateVersion)
        {
            // The whole method does nothing for old templates.
            if (!oldTemplateVersion)
            {
                long left = (long)Math.Round((double)bounds.Left);
                // The offset is subtracted before rounding here, unlike the 4-byte helper above;
                // top 30.6 with offset 0.5 gives round(30.1) = 30.
                long top = (long)Math.Round((double)(bounds.Top - pixelOffset));
                long right = (long)Math.Round((double)bounds.Right);
                long bottom = (long)Math.Round((double)(bounds.Bottom - pixelOffset));
                CrcBuilder.CalcCrc32(left, 8u, "Bounds.Left");
                CrcBuilder.CalcCrc32(top, 8u, "Bounds.Top");
                CrcBuilder.CalcCrc32(right, 8u, "Bounds.Right");
                CrcBuilder.CalcCrc32(bottom, 8u, "BoundsBottom");

                // Location is hashed after the four bounds values, with the same rounding and
                // offset rules.
                long locationX = (long)Math.Round((double)location.X);
                long locationY = (long)Math.Round((double)(location.Y - pixelOffset));
                CrcBuilder.CalcCrc32(locationX, 8u, "Location.X");
                CrcBuilder.CalcCrc32(locationY, 8u, "Location.Y");
            }
        }

        /// <summary>
        /// Validates the graphic data against the visual document.
        /// </summary>
        /// <param name="serialize">True to validate a serialized and reloaded copy of the graphic data.</param>
        /// <returns>The validation result.</returns>
        internal bool ValidateVisualData(bool serialize)
        {
            GraphicManager graphicData;
            // With serialize set, the graphic data is written to memory and read back into a new
            // GraphicManager. Validation then checks what survives a save and reload, not the live
            // object.
            if (serialize)
            {
                using (MemoryStream writeStream = new MemoryStream())
                {
                    MyGraphView.MyGraphicData.Write(writeStream);
                    writeStream.Seek(0L, SeekOrigin.Begin);
                    byte[] buffer = writeStream.ToArray();
                    using (MemoryStream readStream = new MemoryStream(buffer))
                    {
                        graphicData = new GraphicManager();
                        graphicData.Read(readStream);
                    }
                }
            }
            else
            {
                // Without serialization, the live graphic data object itself is validated.
                graphicData = MyGraphView.MyGraphicData;
            }

            // The validator compares the graphic data with the view's document.
            DataValidator validator = new DataValidator(graphicData, MyView.MyDocument);
            return validator.Validate();
        }
        #endregion

        #region NetGE Test Handling

        /// <summary>
        /// Delivers the CRC values of the undo/redo stack.
        /// </summary>
        /// <param name="undoSteps">The number of undo steps that can be performed.</param>
        /// <param name="redoSteps">The number of redo steps that can be performed.</param>
        /// <param name="undoRedoStackCRCs">All CRC32 values within undo/redo stack.</param>
        public void ReadUndoRedoCrcs(List<uint> undoRedoStackCRCs, out uint undoSteps, out uint redoSteps)
        {
            // Both outputs stay 0 and the list stays empty when no CRC has been recorded.
            undoSteps = 0;
            redoSteps = 0;
            // The caller's list is cleared before filling, so old entries never mix with new ones.
            undoRedoStackCRCs.Clear();
            if (this.undoRedoCRCList.Count > 0)
            {
                undoRedoStackCRCs.AddRange(this.undoRedoCRCList);
                // The entry at undoRedoCRCListIndex is the current state. With 5 entries and index
                // 2 there are 2 undo steps and 5 - 2 - 1 = 2 redo steps.
                undoSteps = (uint)this.undoRedoCRCListIndex;
                redoSteps = (uint)(this.undoRedoCRCList.Count - this.undoRedoCRCListIndex - 1);
            }
        }

        /// <summary>
        /// Overwrites undo/redo crc data.
        /// </summary>
        /// <param name="undoRedoStackCRCs">CRC list.</param>
        public void OverwriteUndoRedoCrcs(List<uint> undoRedoStackCRCs)
        {
            // An empty list is ignored and leaves the stored CRCs unchanged. The index is not
            // touched, so step counts read later are based on the new list length.
            if (undoRedoStackCRCs.Count > 0)
            {
                this.undoRedoCRCList.Clear();
                this.undoRedoCRCList.AddRange(undoRedoStackCRCs);
            }
        }

        /// <summary>
        /// Delivers the current editor overall CRC.
        /// </summary>
        /// <returns>The overall editor CRC.</returns>
        public uint ReadEditorCrc()
        {
            return this.ActualCRC;
        }

        /// <summary>
        /// Overwrites the overall editor CRC.
        /// </summary>
        /// <param name="crc">The CRC that shall be set.</param>
        public void OverwriteEditorCrc(uint crc)
        {
            this.ActualCRC = crc;
        }

        /// <summary>
        /// Delivers the current global topology CRC.
        /// </summary>
        /// <returns>The topology CRC.</returns>
        public uint ReadTopologieCrc()
        {
            return this.TopologieCRC;
        }

        /// <summary>
        /// Overwrites the topology CRC.
        /// </summary>
        /// <param name="crc">The CRC that shall be set.</param>
        public void OverwriteTopologieCrc(uint crc)
        {
            this.TopologieCRC = crc;
        }

        /// <summary>
        /// Delivers the clipboard CRC.
        /// </summary>
        /// <returns>The clipboard CRC.</returns>
        public uint ReadClipboardCrc()
        {
            // Returns 0 when the clipboard is empty or holds nothing in the document's data
            // format. Otherwise the CRC is read from the document's UserObject.
            IDataObject dataObj = Clipboard.GetDataObject();
            if (dataObj == null)
                return 0;

            object o = dataObj.GetData(this.MyView.MyDocument.DataFormat);
            if (o != null && o is GoDocument)
            {
                GraphDocument doc = (GraphDocument)o;
                return (uint)doc.UserObject;
            }
            return 0;
        }

        /// <summary>
        /// Overwrites the clipboard CRC.
        /// </summary>
        /// <param name="crc">The CRC that shall be set.</param>
        public void OverwriteClipboardCrc(uint crc)
        {
            // The CRC is written into the clipboard document's UserObject, and the document is put
            // back on the clipboard so the change is kept. Nothing happens when no matching
            // document is there.
            IDataObject dataObj = Clipboard.GetDataObject();
            if (dataObj != null)
            {
                object o = dataObj.GetData(this.MyView.MyDocument.DataFormat);
                if (o != null && o is GoDocument)
                {
                    GraphDocument doc = (GraphDocument)o;
                    doc.UserObject = crc;
                    Clipboard.SetDataObject(doc);
                }
            }
        }

        /// <summary>
        /// Delivers all safe network CRC codes.
        /// </summary>
        /// <param name="SFCrcs">SF-Crcs.</param>
        public void ReadSafeNetworkCrcs(SortedList<uint, uint> SFCrcs)
        {
            // Only locked or certified networks are reported, keyed by order number. If two
            // networks share an order number, the first one in SortSafeNetworkList wins.
            SFCrcs.Clear();
            if (this.ActualSafeNetworkManager != null && this.ActualSafeNetworkManager.SortSafeNetworkList.Count > 0)
            {
                foreach (SafeNetwork sn in this.ActualSafeNetworkManager.SortSafeNetworkList.Values)
                {
                    if (sn != null)
                    {
                        if (sn.Locked == true || sn.Certified == true)
                        {
                            if (SFCrcs.ContainsKey((uint)sn.NetworkOrderNumber) == false) // already contains?
                            {
                                SFCrcs.Add((uint)sn.NetworkOrderNumber, sn.NetWorkCRC);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Overwrites the SF-Crcs.
        /// </summary>
        /// <param name="SFCrcs">SF-Crcs.</param>
        public void OverwriteSafeNetworkCrcs(SortedList<uint, uint> SFCrcs)
        {
            // An empty list is ignored. Otherwise the flag is set and the pending list is replaced
            // with copies of every key and value pair. The CRCs are only applied to networks
            // later, by ExecuteOverwriteSafeNetworkCRCs.
            if (SFCrcs.Count > 0)
            {
                this.overwriteSafeNetworksCRCs = true;
                this.safeNetworksCrcOverwriteList.Clear();
                foreach (uint t in SFCrcs.Keys)
                {
                    this.safeNetworksCrcOverwriteList.Add(t, SFCrcs.Values[SFCrcs.IndexOfKey(t)]);
                }
            }
        }

        /// <summary>
        /// Executes the overwriting of network list.
        /// </summary>
        void ExecuteOverwriteSafeNetworkCRCs()
        {
            // For each pending order number, the first network with that number receives the
            // stored CRC. Numbers with no matching network are ignored. The pending list is not
            // cleared here.
            if (this.safeNetworksCrcOverwriteList.Count > 0)
            {
                foreach (uint t1 in this.safeNetworksCrcOverwriteList.Keys)
                {
                    foreach (SafeNetwork x in this.ActualSafeNetworkManager.SortSafeNetworkList.Values)
                    {
                        if (t1 == (uint)x.NetworkOrderNumber)
                        {
                            x.ExecuteOverwriteSafeNetworkCRC(this.safeNetworksCrcOverwriteList.Values[this.safeNetworksCrcOverwriteList.IndexOfKey(t1)]);
                            break;
                        }
                    }
                }
            }
        }
        #endregion

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private int MaxOnlineByteCount
        {
            get
            {
                // Recomputed on every read and stored in the field that AddToOnlineValueList
                // checks. A budget of 0 blocks every entry, since each entry needs at least 1
                // byte.
                if (geInfoPurchaser != null)
                {
                    maxOnlineByteCount = geInfoPurchaser.VariableStatusResultListCount;
                }
                else
                {
                    maxOnlineByteCount = 0;
                }
                return maxOnlineByteCount;
            }
        }
        #region IGeInfoClient
        private void CanvasHasChanged()
        {
            geInfoPurchaser.CanvasHasChanged();
        }

        private void CallMpDebugDialog(long objNumber)
        {
            // The debug dialog opens only when the PLC logon check succeeds.
            if (geInfoPurchaser.CheckPlcLogOn())
            {
                geInfoPurchaser.CallMPDebugDialog(objNumber);
            }
        }

        private bool ForceDiagnosticSignalToTrue(string signalAddress)
        {
            // Returns whether the force succeeded; DoWiringControl drops the signal when this is
            // false.
            return geInfoPurchaser.ForceDiagnosticSignalToTrue(signalAddress);
        }

        private void ForceDiagnosticSignalReset(string signalAddress)
        {
            geInfoPurchaser.ForceDiagnosticSignalReset(signalAddress);
        }

        /// <summary>
        /// Collects all signals and database parameters in the currently visible drawing area.
        /// </summary>
        /// <param name="onlineList">A list of all online object numbers that are in the visible drawing area.</param>
        public void CollectVisibleOnlineObjects(List<long> onlineList)
        {
            // reset wiring for all multistrokes
            foreach (object o in DefaultLayer)
            {
                // Every multistroke goes back to the offline pen. Values applied later by
                // RefreshChangedOnlineValues recolor the ones that are connected.
                MultiStroke ms = o as MultiStroke;
                if (ms != null)
                {
                    ms.SetOfflinePen();
                }
            }

            // clear old list
            onlineList.Clear();
            // completeOnlineObjects is rebuilt from scratch on each call, so objects that were
            // removed stop being switched.
            completeOnlineObjects.Clear();
            int onlineByteCounter = 0;

            Rectangle displayRect = this.MyView.DisplayRectangle;
            // The visible window is converted to document coordinates so it can be compared with
            // node bounds.
            RectangleF viewBounds = this.MyView.ConvertViewToDoc(displayRect);

            // collect visible signal objects
            foreach (object o in DefaultLayer)
            {
                GraphicNode gn = o as GraphicNode;
                if (gn != null)
                {
                    // check for visible signals
                    RectangleF rf = gn.Bounds;
                    // Paint bounds include decorations, so a node whose drawing only partly enters
                    // the view still counts as visible.
                    rf = gn.ExpandPaintBounds(rf, this.MyView);
                    bool intersects = EditorUtils.IntersectsRect(rf, viewBounds);
                    // One byte counter is shared across all nodes. When the budget runs out, the
                    // order of the default layer decides which objects still get values.
                    CollectOnlineObjects(onlineList, gn, intersects, ref onlineByteCounter);
                }
            }

            // update all online objects
            foreach (long objNumber in completeOnlineObjects)
            {
                // Every candidate is switched. Objects that are visible and fit the budget go
                // online; all others, including visible ones that did not fit, go offline.
                GraphicNode gn = GetGraphicNode(objNumber);
                if (onlineList.Contains(objNumber) == true)
                {
                    // visible object
                    gn.SwitchOnlineOnOff(true);
                }
                else
                {
                    // not visible object
                    gn.SwitchOnlineOnOff(false);
                }
            }
        }

        /// <summary>
        /// Every candidate goes into completeOnlineObjects, visible or not. Only visible ones that
        /// fit the budget go into the caller's list.
        /// </summary>
        private void CollectOnlineObjects(List<long> list, GraphicNode gn, bool intersects, ref int onlineByteCounter)
        {
            // collect signals
            Signal sig = gn as Signal;
            DualSignal dualSig = gn as DualSignal;

            if (sig != null)
            {
                // add only non-TRUE or -FALSE signals
                if ((sig.SignalName.ToUpper(CultureInfo.InvariantCulture) != "TRUE")
                    && (sig.SignalName.ToUpper(CultureInfo.InvariantCulture) != "FALSE"))
                {
                    if (intersects == true)
                        onlineByteCounter = this.AddToOnlineValueList(list, onlineByteCounter, sig.ObjectNumber, sig.SignalData.DataType);
                    completeOnlineObjects.Add(sig.ObjectNumber);
                }
            }
            else if (dualSig != null)
            {
                // parse into group
                foreach (object o in dualSig)
                {
                    // All members of a dual signal share the group's visibility result.
                    Signal s = o as Signal;
                    if (s != null)
                    {
                        if (intersects == true)
                            onlineByteCounter = this.AddToOnlineValueList(list, onlineByteCounter, s.ObjectNumber, s.SignalData.DataType);
                        completeOnlineObjects.Add(s.ObjectNumber);
                    }
                }
            }
            else
            {
                // check for database parameters in functionblocks
                FunctionBlock fb = gn as FunctionBlock;
                // Only parameters of F_MODULE blocks are candidates, and constant parameters are
                // skipped.
                if (fb != null && fb.FunctionBlockData.BlockType == BlockType.F_MODULE)
                {
                    // parse into group
                    foreach (object o in fb)
                    {
                        Parameter p = o as Parameter;
                        if (p != null)
                        {
                            if (p.ParameterData.Constant == false)  // only non-constant elements are read out
                            {
                                if (intersects == true)
                                    onlineByteCounter = this.AddToOnlineValueList(list, onlineByteCounter, p.ObjectNumber, p.ParameterData.DataType);
                                completeOnlineObjects.Add(p.ObjectNumber);
                            }
                        }
                    }
                }
            }
        }

        private int AddToOnlineValueList(List<long> onlineList, int byteCounter, long objNumber, string dataType)
        {
            // Each entry costs its data length plus 1 byte. With a budget of 10 and a counter of
            // 7, a WORD needs 7 + 2 + 1 = 10 and is taken, leaving the counter at 10.
            int varByteLength = CalculateOnlineByteLength(dataType);
            // A rejected object does not stop the scan. With a counter of 8, a DWORD (8 + 5 = 13)
            // is rejected, but a following BOOL (8 + 2 = 10) still fits.
            if (byteCounter + varByteLength + 1 <= maxOnlineByteCount)
            {
                onlineList.Add(objNumber);
                byteCounter += varByteLength;
                byteCounter += 1;
            }
            return byteCounter;
        }

        private static int CalculateOnlineByteLength(string dataType)
        {
            // Safe and normal types have the same size. Any other data type gives 0, so it costs
            // only the 1 extra byte.
            int length = 0;
            if (dataType == DataTypeBool || dataType == DataTypeSafeBool ||
                dataType == DataTypeByte || dataType == DataTypeSafeByte)
            {
                length = 1;
            }
            else if (dataType == DataTypeWord || dataType == DataTypeSafeWord ||
                     dataType == DataTypeInt || dataType == DataTypeSafeInt)
            {
                length = 2;
            }
            else if (dataType == DataTypeTime || dataType == DataTypeSafeTime ||
                     dataType == DataTypeDWord || dataType == DataTypeSafeDWord)
            {
                length = 4;
            }
            return length;
        }


        /// <summary>
        /// Refreshes logical values of found signals/variables online according to the readout value list.
        /// </summary>
        /// <param name="valueList">Contains objectID, and its actual logical value</param>
        public void RefreshChangedOnlineValues(SortedList<long, string> valueList)
        {
            string value = string.Empty;
            foreach (long objNumber in valueList.Keys)
            {
                value = string.Empty;
                if (valueList.TryGetValue(objNumber, out value))
                {
                    // A negative key marks a forced value. Key -42 updates node 42 and shows it as
                    // forced.
                    GraphicNode gn = GetGraphicNode(Math.Abs(objNumber));
                    if (gn != null)
                    {
                        // check for forced value
                        bool forced = objNumber < 0;

                        // special handling for database parameters
                        Parameter dbPar = gn as Parameter;
                        if (dbPar != null)
                        {
                            //parameter (boolean = special handling)
                            if (dbPar.ParameterData.DataType == DataTypeBool || dbPar.ParameterData.DataType == DataTypeSafeBool)
                            {
                                SetOnlineValue(gn, value, forced);
                            }
                            else
                            {
                                gn.SetOnlineValue(value, forced);
                                MultiStroke ms = GetMultiStrokeForObject(gn.ObjectNumber);
                                if (ms != null)
                                {
                                    ms.SetOnlinePen(SafeDrawingManager.OnlineNumericPen);
                                }
                            }
                        }
                        else if (gn is Signal)
                        {
                            // signal
                            SetOnlineValue(gn, value, forced);
                        }
                    }
                }                
            }
        }

        private void SetOnlineValue(GraphicNode gn, string value, bool forced)
        {
            // convert value
            bool val = false;
            bool convert = true;
            // Parameters always try conversion. Signals only try it when their type is BOOL or
            // SAFEBOOL; other signals show the raw string.
            Signal sig = gn as Signal;
            if (sig != null)
            {
                if (sig.SignalData.DataType != DataTypeBool && 
                    sig.SignalData.DataType != DataTypeSafeBool)
                {
                    convert = false;
                }
            }
            if (convert)
            {
                // Only "0" and "1" are accepted. Anything else is shown as "---" and the forced
                // mark is dropped.
                if (value == "0")
                {
                    val = false;
                }
                else if (value == "1")
                {
                    val = true;
                }
                else
                {
                    value = "---";
                    convert = false;
                    forced = false; // ignore since value cannot be displayed
                }
            }

            if (convert)
            {
                // convert to boolean
                gn.SetOnlineValue(val, forced);

                // get multistroke and set colors
                MultiStroke ms = GetMultiStrokeForObject(gn.ObjectNumber);
                if (ms != null)
                {
                    // The connected multistroke takes the true or false pen, so the wiring shows
                    // the boolean state.
                    ms.SetOnlinePen(val ? SafeDrawingManager.OnlineTruePen : SafeDrawingManager.OnlineFalsePen);
                }
            }
            else if (convert == false)
            {
                // use string value 
                gn.SetOnlineValue(value, forced);
            }
        }

        /// <summary>
        /// Switches to Online mode.
        /// </summary>
        public void OnlineOn()
        {
            this.SwitchOnlineOn();
        }

        /// <summary>
        /// Switches to offline mode.
        /// </summary>
        public void OnlineOff()
        {
            // The announce timer is stopped first, so a pending delayed announcement does not fire
            // after leaving online mode.
            onlineAnnounceTimer.Stop();
            this.SwitchOnlineOff();
        }

        /// <summary>
        /// <para>Continue-button in program editor modifies project-tree. For online logic with "editor is always logged on project"
        /// occurs an endless loop if we wouldn't block project-tree modification. (View will log off project after switching to
        /// next POU because of project-tree modification).</para>
        /// </summary>
        public void LogOnProject(bool on)
        {
            // Outside online mode the view mode is set directly. In online mode only
            // PreviousViewMode is recorded, and the editor stays online.
            if (ViewMode != ViewMode.Online)
            {
                if (on)
                {
                    ViewMode = ViewMode.Edit;
                }
                else
                {
                    ViewMode = ViewMode.ViewOnly;
                }
            }
            else
            {
                if (on)
                {
                    this.PreviousViewMode = ViewMode.Edit;
                }
                else
                {
                    this.PreviousViewMode = ViewMode.ViewOnly;
                }
            }

            // we need to have this reset iff logon event occurs for the first time.
            if (this.resetUndoRedoStackAfterFirstLogin)
            {
                // The first-login flag is cleared only after a successful clear. A logoff, or a
                // missing UndoManager, leaves the reset for a later logon.
                if (on && this.MyView.MyDocument.UndoManager != null)
                {
                    this.MyView.MyDocument.ClearUndoRedoStack();
                    this.resetUndoRedoStackAfterFirstLogin = false;
                }
            }
        }

        /// <summary>
        /// Switches to the online mode of the editor.
        /// </summary>
        override internal void SwitchOnlineOn()
        {
            // The selection is cleared before any nodes are switched online.
            MyView.Selection.Clear();

            // The byte budget is refreshed here so that the next CollectVisibleOnlineObjects uses
            // the current count.
            maxOnlineByteCount = geInfoPurchaser.VariableStatusResultListCount;

            // switch graph into online mode
            ViewMode = ViewMode.Online;

            // activate POUs for online changes
            foreach (object o in DefaultLayer)
            {
                GraphicNode pou = o as GraphicNode;
                if (pou != null)
                {
                    // Unlike CollectOnlineObjects, this switches every signal, including TRUE and
                    // FALSE ones and constant F_MODULE parameters. A dual signal switches its
                    // members and then the group itself.
                    if (pou is Signal)
                    {
                        pou.SwitchOnlineOnOff(true);
                    }
                    else if (pou is DualSignal)
                    {
                        foreach (object o2 in (pou as DualSignal))
                        {
                            Signal sig = o2 as Signal;
                            if (sig != null)
                            {
                                sig.SwitchOnlineOnOff(true);
                            }
                        }
                        pou.SwitchOnlineOnOff(true);
                    }
                    else
                    {
                        FunctionBlock fb = pou as FunctionBlock;
                        
                        if(fb != null)
                        {
                            fb.SwitchOnlineOnOff(true);
                            if (fb.FunctionBlockData.BlockType == BlockType.F_MODULE)
                            {
                                foreach (object o2 in (pou as FunctionBlock))
                                {
                                    Parameter par = o2 as Parameter;
                                    if (par != null)
                                    {
                                        par.SwitchOnlineOnOff(true);
                                    }
                                }
                            }
                        }
                    }
                }
                else if (o is MultiStroke)
                {
                    MultiStroke ms = o as MultiStroke;
                    if (ms != null)
                    {
                        ms.SwitchOnlineOnOff(true);
                    }
                }
            }
            // Announces the change right away, without the timer, if online is active.
            CanvasChanged(false); // immediately off, canvas not dirty
        }


        /// <summary>
        /// Switches from online to offline mode.
        /// </summary>
        override internal void SwitchOnlineOff()
        {
            // The view mode is reset and wiring control is stopped, which releases any forced
            // signal, before nodes are repainted.
            this.ResetViewMode();
            this.StopAndResetWiringControlTimer();
            // Layout is suspended while every node repaints, then resumed and refreshed once.
            this.MyGraphView.SuspendLayout();
            foreach (object obj in DefaultLayer)
            {
                GraphicNode gn = obj as GraphicNode;
                if (gn != null)
                {
                    gn.Repaint();
                }
            }
            this.MyGraphView.ResumeLayout();
            this.MyGraphView.Refresh();

            // Mirrors the walk in SwitchOnlineOn to switch the same kinds of objects off, then
            // refreshes again so the offline state is drawn.
            foreach (object o in DefaultLayer)
            {
                GraphicNode pou = o as GraphicNode;
                if (pou != null)
                {
                    DualSignal dualSignal = pou as DualSignal;
                    if (dualSignal != null)
                    {
                        foreach (object o2 in dualSignal)
                        {
                            Signal sig = o2 as Signal;
                            if (sig != null)
                            {
                                sig.SwitchOnlineOnOff(false);
                            }
                        }
                        dualSignal.SwitchOnlineOnOff(false);
                    }
                    else if (pou is Signal)
                    {
                        pou.SwitchOnlineOnOff(false);
                    }
                    else
                    {
                        FunctionBlock fb = pou as FunctionBlock;
                        if(fb != null)
                        {
                            fb.SwitchOnlineOnOff(false);

                            if (fb.FunctionBlockData.BlockType == BlockType.F_MODULE)
                            {
                                foreach (object o2 in pou as FunctionBlock)
                                {
                                    Parameter par = o2 as Parameter;
                                    if (par != null)
                                    {
                                        par.SwitchOnlineOnOff(false);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    MultiStroke ms = o as MultiStroke;
                    if (ms != null)
                    {
                        ms.SwitchOnlineOnOff(false);
                    }
                }
            }
            this.MyGraphView.Refresh();
        }
        #endregion

        private void onlineAnnounceTimer_Tick(object sender, EventArgs e)
        {
            // Works as a one-shot: the timer stops itself and announces only if the editor is
            // still online.
            onlineAnnounceTimer.Stop();
            if (OnlineActive)
            {
                this.geInfoPurchaser.CanvasHasChanged();
            }
        }

        /// <summary>
        /// This announces the changing of the canvas.
        /// May something be online that changes on a canvas change, a "canvasChanged"
        /// should be delivered to the start window.
        /// </summary>
        /// <param name="useTimer">
        /// Enables timer, so that too many announces of several changes one after another 
        /// (each change announce restarts the timer) can be avoided.
        /// The announce is done after timer is finished.
        /// </param>
        override internal void CanvasChanged(bool useTimer)
        {
            if (OnlineActive)
            {
                // Each call restarts the timer, so a burst of changes gives a single announcement
                // once the calls stop for one interval.
                if (useTimer)
                {
                    this.onlineAnnounceTimer.Stop();
                    this.onlineAnnounceTimer.Start();
                }
                else
                {
                    this.geInfoPurchaser.CanvasHasChanged();
                }
            }
        }

        [SuppressMessage("Microsoft.Mobility", "CA1601:DoNotUseTimersThatPreventPowerStateChanges")]
        private void InitAndStartWiringControlTimer()
        {
            // The timer is created once with a 250 ms interval. Later calls only re-enable it, so
            // the Tick handler is attached only once.
            if (this.wiringControlTimer == null)
            {
                this.wiringControlTimer = new System.Windows.Forms.Timer();
                this.wiringControlTimer.Interval = 250; // 250 msec
                this.wiringControlTimer.Tick += new System.EventHandler(this.wiringControlTimer_Tick);
            }
            this.wiringControlTimer.Enabled = true;
        }

        private void wiringControlTimer_Tick(object sender, System.EventArgs e)
        {
            this.wiringControlCounter++;
            if (currentWiringControlSignal != null)
            {
                // The background flips on every tick: transparent on even counts, opaque on odd
                // ones. A full blink therefore takes 500 ms.
                bool tmp = (this.wiringControlCounter % 2) == 0;
                currentWiringControlSignal.OnlineTransparentBackground = tmp;
                currentWiringControlSignal.InvalidateViews();
            }
        }

        internal void DoWiringControl(GoObject obj) 
        {
            // A null object ends wiring control and releases the forced signal.
            if (obj == null)
            {
                this.StopAndResetWiringControlTimer();
                return;
            }

            // When wiring control is disabled, nothing changes, even if a signal is still forced.
            if (!this.geInfoPurchaser.IsWiringControlEnabled)
            {
                return;
            }

            // checking for same control or not
            if (obj == this.currentWiringControlSignal)
            {
                return;
            }

            // cast to Signal
            Signal sig = obj as Signal;
            // Only non-constant BOOL or SAFEBOOL signals can be forced. Any other object ends the
            // current wiring control.
            if (sig != null && !sig.SignalData.Constant)
            {
                // only BOOL variable allowed!
                if (sig.SignalData.DataType == DataTypeBool || sig.SignalData.DataType == DataTypeSafeBool)
                {
                    // reset old one
                    if (this.currentWiringControlSignal != null)
                    {
                        // The previous signal's force is released and its background restored
                        // before the new one is forced, so at most one signal is forced at a time.
                        this.ForceDiagnosticSignalReset(this.currentWiringControlSignal.SignalData.Address);
                        this.currentWiringControlSignal.OnlineTransparentBackground = false;
                    }

                    this.currentWiringControlSignal = sig;

                    // start new force/timer
                    if (this.ForceDiagnosticSignalToTrue(this.currentWiringControlSignal.SignalData.Address))
                    {
                        // The blink timer runs only after the force succeeds. If it fails, no
                        // signal is recorded as current.
                        this.InitAndStartWiringControlTimer();
                    }
                    else
                    {
                        this.currentWiringControlSignal = null;
                    }
                    return;
                }
            }
            // all other scenarios
            this.StopAndResetWiringControlTimer();
        }

        /// <summary>
        /// resets this wiring control timer if it is activated
        /// </summary>
        private void StopAndResetWiringControlTimer()
        {
            // The counter is reset only when the timer was running, so the next blink starts from
            // 0.
            if (this.wiringControlTimer != null)
            {
                if (this.wiringControlTimer.Enabled)
                {
                    this.wiringControlTimer.Enabled = false;
                    this.wiringControlCounter = 0;
                }
            }

            // rest value
            if (this.currentWiringControlSignal != null)
            {
                // The force is released and the background restored before the signal reference is
                // dropped.
                this.ForceDiagnosticSignalReset(this.currentWiringControlSignal.SignalData.Address);
                this.currentWiringControlSignal.OnlineTransparentBackground = false;
                this.currentWiringControlSignal = null;
            }
        }

        internal void OpenForceDialog(GraphicNode gn)
        {
            // Any running wiring control is ended first, so no signal stays forced while the
            // dialog is open.
            this.DoWiringControl(null);

            // The dialog opens only for signals that already have an online value.
            if (gn.OnlineValue != null)
            {
                Signal s = gn as Signal;
                if (s != null)
                {
                    CallMpDebugDialog(gn.ObjectNumber);
                }
            }
        }

        /// <summary>
        /// Looks for the MultiStroke that contains the object with the given <paramref name="objNumber"/>.
        /// </summary>
        /// <param name="objNumber">The object number.</param>
        /// <returns>The resulting MultiStroke or null.</returns>
        internal MultiStroke GetMultiStrokeForObject(long objNumber)
        {
            // Scans the default layer in order and returns the first multistroke connected to the
            // object, or null if none is.
            foreach (object obj in DefaultLayer)
            {
                MultiStroke ms = obj as MultiStroke;
                if (ms != null && ms.IsConnectedToObject(objNumber))
                {
                    return ms;
                }
            }
            return null;
        }
    }
}
