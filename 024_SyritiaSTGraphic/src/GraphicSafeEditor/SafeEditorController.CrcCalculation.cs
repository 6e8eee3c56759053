/*
 * Computes CRC32 checksums over the safe graphic editor's content through one shared CrcBuilder
 * accumulator. Each of the three entry points (editor data, clipboard document, network topology)
 * resets it with NewCrc32(0), calls per-object helpers that each fold fields into the running
 * value, and then reads ActualCrc32. The helpers never reset the accumulator, so the order of
 * their calls is part of the result, and the Compiler wrappers expect the caller to have started a
 * CRC already. The editor CRC hashes geometry shifted by a network's offset and object numbers
 * translated through objectNumberMappings. The clipboard CRC hashes ClipboardData payloads, and
 * the topology CRC records which objects the connection strokes link, network by network.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Windows.Forms;

using Syritia.EasyClip;
using Northwoods.Go;
using Syritia.ST.AFIntegration;
using Syritia.GraphicData;
using Syritia.GraphicData.Internal;
using Syritia.ST.Graphic.GraphicEditorBase;
using Syritia.ST.Graphic.GraphicSafeEditor.CRC32;
using System.Text;
using Syritia.ST.CommonServices;
using GraphicResources;
using Syritia.UtlCLibServiceProvider;

namespace Syritia.ST.Graphic.GraphicSafeEditor
    {
    /// <summary>
    ///  This class is used to store and access common data of graphiceditor.
    /// </summary>
    internal partial class SafeEditorController : EditController, IPouInfoClient, IVarDataInfoClient, IGeInfoClient, INetGETestClient
        {
        #region Crc32Calculation

        /// <summary>
        /// Name Server Version less or equal 5.x
        /// Calculate Crc32 value of safe graphic editor data
        /// </summary>
        /// <param name="networkNumber">Take all nodes with corresponding NetworkNumber, if it is zero take all nodes.</param>
        /// <param name="objectNumberMappings">Mapping list containing new network positions and deletion status</param>
        /// <param name="oldTemplateVersion">true, if calculation based on an old project template must be performed</param>
        /// <returns>Crc32 value [uint].</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal uint CalculateEditorCRC(long networkNumber, List<NewObjectNumberAllocation> objectNumberMappings, bool oldTemplateVersion)
            {
            // These keep their zero defaults unless networkNumber is positive, so in whole-editor
            // mode coordinates are hashed with no vertical shift and no reference-point offset.
            SafeNetwork actSafeNetwork = null;
            int actVertOffset = 0;
            int boxHeight = 0;
            float refPointOffset = 0;
            SortedList partSortedList;

            // Starts a fresh checksum; every later CalcCrc32 and CalcStringCrc32 call in this
            // method extends this one value in sequence.
            CrcBuilder.NewCrc32(0);

            if (networkNumber > 0)
                {
                // An unknown positive network number is an error, not an empty result; zero or
                // negative numbers skip this block and select all nodes.
                actSafeNetwork = ActualSafeNetworkManager.GetNetworkFromNumber(networkNumber);
                if (actSafeNetwork == null)
                    {
                    throw new InvalidOperationException(@"Invalid NetworkNumber!");
                    }
                // actVertOffset is used as a grid-row index (it is multiplied by LineGridHeight
                // below), while refPointOffset is the raw top of the bounds used for the bounds
                // and location CRC.
                actVertOffset = (int)Math.Round(actSafeNetwork.SafeNetworkData.Top);
                refPointOffset = actSafeNetwork.Bounds.Top;
                // Network height converted to whole grid rows, e.g. NetWorkHeight 52 with
                // LineGridHeight 10 rounds to 5 rows.
                boxHeight = (int)Math.Round(actSafeNetwork.NetWorkHeight / LineGridHeight);
                }
            // first build list of multistrokes corresponding to the required network
            List<MultiStroke> list = new List<MultiStroke>();

            // The stroke list follows ConnectionList order. For each non-deleted connection, the
            // first MultiStroke in DefaultLayer wrapping it is taken, and a connection with no
            // stroke contributes nothing.
            foreach (object obj in MyGraphView.MyGraphicData.ConnectionList)
                {
                IGraphicConnection connection = obj as IGraphicConnection;
                if (connection != null && !connection.Deleted)
                    {
                    foreach (object objMStroke in DefaultLayer)
                        {
                        MultiStroke multiStroke = objMStroke as MultiStroke;
                        if (multiStroke != null && multiStroke.IConnection == connection)
                            {
                            list.Add(multiStroke);
                            break;
                            }
                        }
                    }
                }
            //serialize the multistroke list 
            foreach (MultiStroke multiStroke in list)
                {
                if (multiStroke != null)
                    {
                    // Whole-editor mode hashes every stroke with zero offsets and always passes
                    // false as the template flag for bounds, whatever oldTemplateVersion is.
                    if (networkNumber == 0)
                        {
                        this.CalculateBoundsAndLocationCRC(multiStroke.Bounds, multiStroke.Location, 0, false);
                        this.CalculateConnectionCRC(multiStroke.IConnection, false, 0, objectNumberMappings);
                        if (!oldTemplateVersion)
                            {
                            this.CrcBuilder.CalcCrc32(multiStroke.Visible ? 1 : 0, 4, "Visible");
                            }
                        continue;
                        }
                    else
                        {
                        // The network's vertical band in view units; with actVertOffset 3,
                        // boxHeight 5 and LineGridHeight 10, it runs from 30 to 80.
                        float boxTop = actVertOffset * LineGridHeight;
                        float boxBottom = (actVertOffset + boxHeight) * LineGridHeight;
                        // Only strokes lying entirely inside the band count; a stroke from 25 to
                        // 40 straddles the top edge and is skipped.
                        if ((multiStroke.Top >= boxTop) && (multiStroke.Bottom <= boxBottom))
                            {
                            this.CalculateBoundsAndLocationCRC(multiStroke.Bounds, multiStroke.Location, refPointOffset, oldTemplateVersion);
                            this.CalculateConnectionCRC(multiStroke.IConnection, false, actVertOffset, objectNumberMappings);
                            if (!oldTemplateVersion)
                                {
                                // The visibility flag is hashed as a 4-byte 1 or 0 only for
                                // current templates, so old-template checksums stay as they were
                                // computed before.
                                this.CrcBuilder.CalcCrc32(multiStroke.Visible ? 1 : 0, 4, "Visible");
                                }
                            }
                        continue;
                        }
                    }
                }
            // serialize all graphic nodes (exclusive multistroke)
            partSortedList = new SortedList();
            
            // Nodes are collected keyed by mapped object number. The SortedList orders them by
            // that key, so the hashing order does not depend on hashtable iteration order.
            foreach (long objNumber in MyGraphView.MyGraphicData.ObjectsHashTable.Keys)
                {
                // The mapped number is looked up even for nodes that are later filtered out,
                // because the lookup happens before the deletion and network checks.
                object oldObjNumber = EditorUtils.GetOldObjectNumberFromMapping(objectNumberMappings, objNumber);         
                GraphicNode gNode = GetGraphicNode(objNumber);
                if ((gNode != null) && !gNode.Deleted)
                    {
                    // A node is taken when all networks are requested or when it belongs to the
                    // requested network.
                    if ((networkNumber == 0) || (networkNumber == gNode.NetworkNumber))
                        {
                        // In case of a new network, the graphic editor may contain more than one object with the same old object number.
                        // Only graphic objects that have an old (corresponding) object number and are not already registered for a inclusion are considered
                        if (!partSortedList.Contains(oldObjNumber))
                            {
                            // The value stored is the raw entry from ObjectsHashTable, not gNode,
                            // so the type tests below run on the stored graphic data object.
                            partSortedList.Add(oldObjNumber, MyGraphView.MyGraphicData.ObjectsHashTable[objNumber]);
                            }
                        }
                    }
                }
            // Each object is matched by the first interface test that succeeds, and every branch
            // ends with continue. The order signal, function block, parameter, dual signal,
            // network therefore decides the branch for an object that implements more than one of
            // them.
            foreach (object refObj in partSortedList.Values)
                {
                IGraphicObject iObj = refObj as IGraphicObject;
                if (iObj != null)
                    {
                    IGraphicSignal iSignal = refObj as IGraphicSignal;
                    if (iSignal != null)
                        {
                        // Signal geometry and text come first, the address and local variable
                        // number only for current templates, and then the fields common to all
                        // objects.
                        this.CalculateSignalCRC(iSignal, actVertOffset);
                        if (!oldTemplateVersion)
                            {
                            this.CalculateSignalExtendedCRC(iSignal);
                            }
                        // The common part takes refPointOffset and the mappings so that object
                        // references are hashed through the same mapping as everything else.
                        this.CalculateObjectCommonEditorCRC(iSignal, refPointOffset, objectNumberMappings, oldTemplateVersion);
                        continue;
                        }
                    IGraphicFunctionBlock iFb = refObj as IGraphicFunctionBlock;
                    if (iFb != null)
                        {
                        this.CalculateFunctionBlockCRC(iFb, actVertOffset, objectNumberMappings);
                        CalculateObjectCommonEditorCRC(iFb, refPointOffset, objectNumberMappings, oldTemplateVersion);
                        continue;
                        }
                    IGraphicSafeParameter iParam = refObj as IGraphicSafeParameter;
                    if (iParam != null)
                        {
                        this.CalculateParameterCRC(iParam, actVertOffset);
                        if (!oldTemplateVersion)
                            {
                            // Current templates also hash the parameter's full name here, in
                            // addition to whatever CalculateParameterCRC adds when the name is
                            // visible.
                            this.CrcBuilder.CalcStringCrc32(iParam.FullName);
                            }
                        this.CalculateObjectCommonEditorCRC(iParam, refPointOffset, objectNumberMappings, oldTemplateVersion);
                        continue;
                        }
                    IGraphicDualSignal iDualSignal = refObj as IGraphicDualSignal;
                    if (iDualSignal != null)
                        {
                        CalculateDualSignalCRC(iDualSignal, actVertOffset);
                        if (!oldTemplateVersion)
                            {
                            // The channel signals are read from the live DualSignal node, because
                            // the channel references are needed in addition to the interface data.
                            DualSignal dualSignal = GetGraphicNode(iDualSignal.ObjNumber) as DualSignal;
                            if ((dualSignal == null) || (dualSignal.ChannelOne == null) || (dualSignal.ChannelTwo == null))
                                {
                                // Reports an internal error when the node or either of its
                                // channels cannot be found.
                                EmergencyExit(ResourceService.GetString("InternalError"));
                                }
                            // Both channel object numbers go through the mapping and are hashed as
                            // 8-byte values, channel one first.
                            this.CrcBuilder.CalcCrc32(EditorUtils.GetOldObjectNumberFromMapping(objectNumberMappings, dualSignal.ChannelOne.ObjectNumber), 8, "ChannelOne");
                            this.CrcBuilder.CalcCrc32(EditorUtils.GetOldObjectNumberFromMapping(objectNumberMappings, dualSignal.ChannelTwo.ObjectNumber), 8, "ChannelTwo");
                            }
                        this.CalculateObjectCommonEditorCRC(iDualSignal, refPointOffset, objectNumberMappings, oldTemplateVersion);
                        continue;
                        }
                    IGraphicSafeNetwork iNet = refObj as IGraphicSafeNetwork;
                    if (iNet != null)
                        {
                        // The lock and certified flags are hashed only in whole-editor mode
                        // (networkNumber 0), so per-network checksums ignore them.
                        CalculateNetworkCRC(iNet, actVertOffset, (networkNumber == 0));
                        CalculateObjectCommonEditorCRC(iNet, refPointOffset, objectNumberMappings, oldTemplateVersion);
                        continue;
                        }
                    }
                }

            // The final accumulated value after the strokes and all sorted nodes.
            return CrcBuilder.ActualCrc32;
            }

        /// <summary>
        /// Calculate Crc32 value of a clipboard data document
        /// </summary>
        /// <param name="clipDoc">Clipboard document containing clipboard data.</param>
        /// <returns>Crc32 value [uint].</returns>
        internal uint CalculateClipboardCRC(GraphDocument clipDoc)
            {
            // The clipboard checksum starts independently of any editor checksum.
            CrcBuilder.NewCrc32(0);

            List<MultiStroke> listMultiStrokes = new List<MultiStroke>();
            List<GoObject> listShapePosList = new List<GoObject>();

            // Splits the document so that all strokes are hashed before any shape, regardless of
            // how they are interleaved in clipDoc; shapes keep their document order.
            foreach (GoObject goObj in clipDoc)
                {
                MultiStroke mStroke = goObj as MultiStroke;
                if (mStroke != null)
                    {
                    listMultiStrokes.Add(mStroke);
                    }
                else
                    {
                    listShapePosList.Add(goObj);
                    }
                }

            foreach (MultiStroke mStroke in listMultiStrokes)
                {
                // Strokes contribute only their object lists (see CalculateMultistrokeCRC), with
                // no coordinates.
                CalculateMultistrokeCRC(mStroke.ClipboardData);
                }
            foreach (GoObject goObj in listShapePosList)
                {
                Signal sig = goObj as Signal;
                if (sig != null)
                    {
                    if (sig.ClipboardData != null)
                        {
                        // Clipboard shapes are hashed at their own positions with no network
                        // offset, followed by their clipboard payload; signals without
                        // ClipboardData add nothing.
                        this.CalculateCoordinatesCRC(sig.Left, sig.Top, sig.Width, sig.Height, 0);
                        this.CalculateSignalCRC(sig.ClipboardData);
                        }
                    continue;
                    }
                FunctionBlock fb = goObj as FunctionBlock;
                if (fb != null)
                    {
                    if (fb.ClipboardData != null)
                        {
                        this.CalculateCoordinatesCRC(fb.Left, fb.Top, fb.Width, fb.Height, 0);
                        this.CalculateFunctionBlockCRC(fb.ClipboardData);
                        // Add all params of fb
                        foreach (object objParam in fb)
                            {
                            Parameter param = objParam as Parameter;
                            if (param != null && param.ClipboardData != null)
                                {
                                this.CalculateCoordinatesCRC(param.Left, param.Top, param.Width, param.Height, 0);
                                this.CalculateParameterCRC(param.ClipboardData);
                                }
                            }
                        }
                    continue;
                    }
                DualSignal dualSignal = goObj as DualSignal;
                if (dualSignal != null)
                    {
                    if (dualSignal.ClipboardData != null)
                        {
                        this.CalculateCoordinatesCRC(dualSignal.Left, dualSignal.Top, dualSignal.Width, dualSignal.Height, 0);
                        // The dual signal's own payload adds only its object lists; its channel
                        // signals are then hashed as ordinary signals.
                        this.CalculateObjectListsCRC(dualSignal.ClipboardData, false);
                        foreach (object objSignal in dualSignal)
                            {
                            Signal signal = objSignal as Signal;
                            if (signal != null)
                                {
                                this.CalculateCoordinatesCRC(signal.Left, signal.Top, signal.Width, signal.Height, 0);
                                this.CalculateSignalCRC(signal.ClipboardData);
                                }
                            }
                        }
                    continue;
                    }
                SafeNetwork net = goObj as SafeNetwork;
                if (net != null)
                    {
                    // A copied network uses its own rounded top as the vertical offset and always
                    // includes the lock and certified state.
                    this.CalculateNetworkCRC(net.SafeNetworkData, (int)Math.Round(net.SafeNetworkData.Top), true);
                    // A constant 0 parent reference is hashed as 8 bytes after each network.
                    CrcBuilder.CalcCrc32(0u, 8, "Parent");
                    continue;
                    }
                }
            return CrcBuilder.ActualCrc32;
            }

        /// <summary>
        /// Calculate crc32 value of standard connection data.
        /// </summary>
        /// <param name="connection">standard connection data</param>
        internal void CalculateConnectionCompilerCRC(IGraphicConnection connection)
            {
            // Compiler variant: no network offset and no InObjects or OutObjects, so only line
            // geometry is hashed.
            this.CalculateConnectionCRC(connection, true, 0, null);
            }

        /// <summary>
        /// Calculate crc32 value of standard connection data.
        /// </summary>
        /// <param name="connection">standard connection data</param>
        /// <param name="forCompiler">true in case of calculation for limited compiler run</param>
        /// <param name="verticalOffset">vertical offset of network</param>
        internal void CalculateConnectionCRC(IGraphicConnection connection, bool forCompiler, int verticalOffset, List<NewObjectNumberAllocation> objectNumberMappings)
            {
            bool isFirst = true;
            Point startPoint = new Point(0, 0);
            Point endPoint = new Point(0, 0);

            // Lines is read as consecutive point pairs, each pair one segment. isFirst toggles per
            // point, so 4 points give segments (p0,p1) and (p2,p3), while a 5th unpaired point is
            // not hashed.
            foreach (Point point in connection.Lines)
                {
                if (isFirst)
                    {
                    startPoint = point;
                    isFirst = false;
                    }
                else
                    {
                    endPoint = point;
                    isFirst = true;
                    this.CalculateCoordinatesCRC(startPoint, endPoint, verticalOffset);
                    }
                }
            // Linked object numbers, inputs before outputs, are hashed through the mappings only
            // for editor checksums.
            if (!forCompiler)
                {
                foreach (long obj in connection.InObjects)
                    {
                    this.CrcBuilder.CalcCrc32(EditorUtils.GetOldObjectNumberFromMapping(objectNumberMappings, obj), 8, "InObjects");
                    }
                foreach (long obj in connection.OutObjects)
                    {
                    this.CrcBuilder.CalcCrc32(EditorUtils.GetOldObjectNumberFromMapping(objectNumberMappings, obj), 8, "OutObjects");
                    }
                }
            }

        /// <summary>
        /// Calculate crc32 value of standard signal data.
        /// </summary>
        /// <param name="signal">standard signal data</param>
        internal void CalculateSignalCompilerCRC(IGraphicSignal signal)
            {
            // Compiler variant with zero vertical offset.
            this.CalculateSignalCRC(signal, 0);
            }

        /// <summary>
        /// Hashes a signal as the editor draws it: box, fixed text type, alignment and a normalized
        /// name.
        /// </summary>
        internal void CalculateSignalCRC(IGraphicSignal signal, int verticalOffset)
            {
            this.CalculateCoordinatesCRC(signal.Left, signal.Top, signal.Width, signal.Height, verticalOffset);
            // A constant 4 written as a 4-byte value under the text-type label; it does not depend
            // on the signal.
            this.CrcBuilder.CalcCrc32(4u, 4, "GD enum textTyp");

            // Alignment code depends on type and connection: an input with predecessors gives 3,
            // an output with successors gives 5, and every other case, including unconnected ones,
            // gives 4.
            if ((signal.SignalType == SignalType.Input) && (signal.PredecessorList.Count > 0))
                {
                this.CrcBuilder.CalcCrc32(3u, 4, "GD enum UiTextAlign");
                }
            else if ((signal.SignalType == SignalType.Output) && (signal.SuccessorList.Count > 0))
                {
                this.CrcBuilder.CalcCrc32(5u, 4, "GD enum UiTextAlign");
                }
            else
                {
                this.CrcBuilder.CalcCrc32(4u, 4, "GD enum UiTextAlign");
                }

            string strName = signal.SignalName;
            // Boolean literal names are compared without case and replaced, so "True" on a
            // safe-bool signal hashes as "SAFETRUE" and on any other type as "TRUE"; names that
            // are not literals are hashed unchanged.
            if (string.Compare(strName, "true", StringComparison.OrdinalIgnoreCase) == 0)
                {
                if (signal.DataType == DataTypeSafeBool)
                    {
                    strName = "SAFETRUE";
                    }
                else
                    {
                    strName = "TRUE";
                    }
                }
            else if (string.Compare(strName, "false", StringComparison.OrdinalIgnoreCase) == 0)
                {
                if (signal.DataType == DataTypeSafeBool)
                    {
                    strName = "SAFEFALSE";
                    }
                else
                    {
                    strName = "FALSE";
                    }
                }
            this.CrcBuilder.CalcStringCrc32(strName);
            }

        /// <summary>
        /// Extra signal fields used for current templates: the address string, then the local
        /// variable number as 4 bytes.
        /// </summary>
        internal void CalculateSignalExtendedCRC(IGraphicSignal signal)
            {
            this.CrcBuilder.CalcStringCrc32(signal.Address);
            this.CrcBuilder.CalcCrc32((long)signal.LocalVariableNumber, 4, "LocalVariableNumber");
            }

        /// <summary>
        /// Calculate Crc32 value of a SignalClipboardData
        /// </summary>
        /// <param name="signalCBData">signal data</param>
        internal void CalculateSignalCRC(ClipboardData signalCBData)
            {
            // Take relevant graphical editor's data
            if (signalCBData.SignalAddress != null)
                {
                this.CrcBuilder.CalcStringCrc32(signalCBData.SignalAddress);
                }
            if (signalCBData.SignalName != null)
                {
                this.CrcBuilder.CalcStringCrc32(signalCBData.SignalName);
                }
            this.CrcBuilder.CalcCrc32((uint)signalCBData.SignalType, 4, "SignalType");
            CalculateObjectListsCRC(signalCBData, false);
            }

        internal void CalculateFunctionBlockCompilerCRC(IGraphicFunctionBlock fb)
            {
            this.CalculateFunctionBlockCRC(fb, 0, null);
            }

        /// <summary>
        /// Hashes a function block's trimmed box, its block kind, type name and instance name.
        /// </summary>
        internal void CalculateFunctionBlockCRC(IGraphicFunctionBlock fb, int verticalOffset, List<NewObjectNumberAllocation> objectNumberMappings)
            {
            // The box is trimmed by 2 on each side; Left 100 and Width 60 hash as 102 and 56.
            this.CalculateCoordinatesCRC(fb.Left + 2, fb.Top, fb.Width - 2 * 2, fb.Height, verticalOffset);

            // Text blocks hash kind 1, their name and an empty string as instance name, then
            // return before any instance handling.
            if (fb.BlockType == BlockType.Text)
                {
                this.CrcBuilder.CalcCrc32(1u, 4, "GD enum GDBlockType");
                this.CrcBuilder.CalcStringCrc32(fb.FBName);
                this.CrcBuilder.CalcStringCrc32(string.Empty);
                return;
                }
            else
                {
                this.CrcBuilder.CalcCrc32(0u, 4, "GD enum GDBlockType");
                this.CrcBuilder.CalcStringCrc32(fb.FBName);
                if (string.IsNullOrEmpty(fb.InstanceName))
                    {
                    StringBuilder instanceName = new StringBuilder();
                    // A missing instance name is replaced by a default built from the object
                    // number with invariant culture, e.g. ObjNumber 42 gives "FB_Inst_42".
                    instanceName.AppendFormat("{0}_{1}", "FB_Inst", fb.ObjNumber.ToString(CultureInfo.InvariantCulture));
                    this.CrcBuilder.CalcStringCrc32(instanceName.ToString());
                    }
                else
                    {
                    if (objectNumberMappings != null)
                        {
                        string refInstanceName;
                        refInstanceName = string.Empty;
                        // Looks for the mapping entry with this block's new number and new
                        // instance name. If it has a non-empty old instance name, that name is
                        // hashed; otherwise the current name is.
                        foreach (NewObjectNumberAllocation numbering in objectNumberMappings)
                            {
                            if ((numbering.NewObjectNumber == fb.ObjNumber) && (numbering.NewInstanceName == fb.InstanceName))
                                {
                                refInstanceName = numbering.OldInstanceName;
                                break;
                                }
                            }
                        if (!string.IsNullOrEmpty(refInstanceName))
                            {
                            this.CrcBuilder.CalcStringCrc32(refInstanceName);
                            }
                        else
                            {
                            crcBuilder.CalcStringCrc32(fb.InstanceName);
                            }
                        }
                    else
                        {
                        this.CrcBuilder.CalcStringCrc32(fb.InstanceName);
                        }
                    }
                }
            }

        /// <summary>
        /// Clipboard function block: name when present, block type as 4 bytes, then object lists.
        /// </summary>
        internal void CalculateFunctionBlockCRC(ClipboardData fbCBData)
            {
            if (fbCBData.FBName != null)
                {
                this.CrcBuilder.CalcStringCrc32(fbCBData.FBName);
                }
            this.CrcBuilder.CalcCrc32((uint)fbCBData.BlockType, 4, "BlockType");
            CalculateObjectListsCRC(fbCBData, false);
            }

        /// <summary>
        /// Compiler variant with zero vertical offset.
        /// </summary>
        internal void CalculateParameterCompilerCRC(IGraphicSafeParameter param)
            {
            this.CalculateParameterCRC(param, 0);
            }

        internal void CalculateParameterCRC(IGraphicSafeParameter param, int verticalOffset)
            {
            // The box is trimmed by 2 on the connected side: inputs lose 2 on the left, outputs
            // lose 2 on the right, and other kinds lose 2 on both sides (Left+2, Width-4).
            if (param.Connection == FPConnection.Input)
                {
                this.CalculateCoordinatesCRC(param.Left + 2, param.Top, param.Width - 2, param.Height, verticalOffset);
                }
            else if (param.Connection == FPConnection.Output)
                {
                this.CalculateCoordinatesCRC(param.Left, param.Top, param.Width - 2, param.Height, verticalOffset);
                }
            else
                {
                this.CalculateCoordinatesCRC(param.Left + 2, param.Top, param.Width - 2 * 2, param.Height, verticalOffset);
                }

            // The full name enters only when it is shown.
            if (param.NameVisible)
                {
                this.CrcBuilder.CalcStringCrc32(param.FullName);
                }

            UInt16 inState = 0;
            UInt16 outState = 0;

            // The side code is 0 for input, 1 for output and 2 otherwise. The status from
            // GetFpStatus fills InState, OutState or both, and both are always hashed as 2-byte
            // values in that order.
            if (param.Connection == FPConnection.Input)
                {
                this.CrcBuilder.CalcCrc32(0u, 4, "GD enum GdSeite");
                inState = this.GetFpStatus(param);
                this.CrcBuilder.CalcCrc32(inState, 2, "InState");
                this.CrcBuilder.CalcCrc32(outState, 2, "OutState");
                }
            else if (param.Connection == FPConnection.Output)
                {
                this.CrcBuilder.CalcCrc32(1u, 4, "GD enum GdSeite");
                outState = this.GetFpStatus(param);
                this.CrcBuilder.CalcCrc32(inState, 2, "InState");
                this.CrcBuilder.CalcCrc32(outState, 2, "OutState");
                }
            else
                {
                this.CrcBuilder.CalcCrc32(2u, 4, "GD enum GdSeite");
                inState = this.GetFpStatus(param);
                outState = this.GetFpStatus(param);
                this.CrcBuilder.CalcCrc32(inState, 2, "InState");
                this.CrcBuilder.CalcCrc32(outState, 2, "OutState");
                }

            // From project version 5 on, the declared data type is hashed once as written, before
            // the generic-type substitution below.
            if (ProjectVersionNumber >= 5)
                {
                this.CrcBuilder.CalcStringCrc32(param.DataType);
                }
            // Generic types are replaced by their concrete type, ANY_BIT by DataTypeBool and
            // ANY_SAFEBIT by DataTypeSafeBool, matched without case.
            if (string.Compare(param.DataType, "ANY_BIT", StringComparison.OrdinalIgnoreCase) == 0)
                {
                this.CrcBuilder.CalcStringCrc32(DataTypeBool);
                }
            else if (string.Compare(param.DataType, "ANY_SAFEBIT", StringComparison.OrdinalIgnoreCase) == 0)
                {
                this.CrcBuilder.CalcStringCrc32(DataTypeSafeBool);
                }
            else
                {
                this.CrcBuilder.CalcStringCrc32(param.DataType);
                }
            }

        /// <summary>
        /// Calculate Crc32 value of a ParameterClipboardData
        /// </summary>
        /// <param name="paramCBData">parameter data</param>
        internal void CalculateParameterCRC(ClipboardData paramCBData)
            {
            // Take relevant graphical editor's data
            this.CrcBuilder.CalcCrc32((uint)Convert.ToUInt16(paramCBData.AbleToDuplicate), 2, "AbleToDuplicate");
            // Clipboard parameter: flags become 2-byte 0 or 1 values and MinNumberOfFP a 2-byte
            // value; null strings are skipped, and the object lists come last.
            this.CrcBuilder.CalcCrc32((ushort)paramCBData.MinNumberOfFP, 2, "MinNumberOfFP");
            if (paramCBData.FullName != null)
                {
                this.CrcBuilder.CalcStringCrc32(paramCBData.FullName);
                }
            if (paramCBData.ShortName != null)
                {
                this.CrcBuilder.CalcStringCrc32(paramCBData.ShortName);
                }
            this.CrcBuilder.CalcCrc32((uint)Convert.ToUInt16(paramCBData.Hide), 2, "Hide");
            this.CrcBuilder.CalcCrc32((uint)Convert.ToUInt16(paramCBData.Constant), 2, "Constant");
            if (paramCBData.CurrentValue != null)
                {
                this.CrcBuilder.CalcStringCrc32(paramCBData.CurrentValue);
                }
            if (paramCBData.DataType != null)
                {
                this.CrcBuilder.CalcStringCrc32(paramCBData.DataType);
                }
            if (paramCBData.MinValue != null)
                {
                this.CrcBuilder.CalcStringCrc32(paramCBData.MinValue);
                }
            if (paramCBData.MaxValue != null)
                {
                this.CrcBuilder.CalcStringCrc32(paramCBData.MaxValue);
                }
            if (paramCBData.ValueChoices != null)
                {
                this.CrcBuilder.CalcStringCrc32(paramCBData.ValueChoices);
                }
            CalculateObjectListsCRC(paramCBData, false);
            }

        /// <summary>
        /// A dual signal's editor hash is only its box; its channels are hashed by the caller.
        /// </summary>
        internal void CalculateDualSignalCRC(IGraphicDualSignal dualSignal, int verticalOffset)
            {
            this.CalculateCoordinatesCRC(dualSignal.Left, dualSignal.Top, dualSignal.Width, dualSignal.Height, verticalOffset);
            }

        internal void CalculateNetworkCRC(IGraphicSafeNetwork network, int verticalOffset, bool withLockCertifiedFlag)
            {
            // The network's width is hashed as 0, so horizontal resizing does not change the
            // checksum.
            this.CalculateCoordinatesCRC(network.Left, network.Top, 0, network.Height, verticalOffset);
            if (withLockCertifiedFlag)
                {
                // Locked sets bit 0x100 and Certified sets bit 0x01, so a network that is both
                // hashes the 2-byte value 0x101.
                UInt16 bitField = 0;

                if (network.Locked)
                    {
                    bitField = (UInt16)(bitField | 0x100);
                    }

                if (network.Certified)
                    {
                    bitField = (UInt16)(bitField | 0x01);
                    }
                CrcBuilder.CalcCrc32(bitField, 2, "State");
                }
            }

        /// <summary>
        /// Strokes from the clipboard contribute only their object lists, with the flag set to
        /// true.
        /// </summary>
        internal void CalculateMultistrokeCRC(ClipboardData msCBData)
            {
            this.CalculateObjectListsCRC(msCBData, true);
            }

        /// <summary>
        /// Topology checksum: for each safe network, its object number followed by the logic of
        /// each of its networks.
        /// </summary>
        internal uint CalculateTopologieCRC()
            {
            CrcBuilder.NewCrc32(0);

            // Safe networks are visited in the order of SortSafeNetworkList.
            for (int indexOfSafeNetwork = 0; indexOfSafeNetwork < ActualSafeNetworkManager.SortSafeNetworkList.Values.Count; indexOfSafeNetwork++)
                {
                SafeNetwork safeNetwork = ActualSafeNetworkManager.SortSafeNetworkList.Values[indexOfSafeNetwork];
                // Add SNW ID
                this.CrcBuilder.CalcCrc32(safeNetwork.ObjectNumber, 8, "SNW number");

                // start from the first network
                List<Network> networks = this.GetAllNetworksOfSafeNetwork(safeNetwork.NetworkNumber);
                if ((networks != null) && (networks.Count > 0))    //Calculate Crc only if there are nodes in the network.
                    {
                    // Sorting with NetworkComparer makes the order of networks come from the
                    // comparer, not from the list that was returned.
                    NetworkComparer comparer = new NetworkComparer();
                    networks.Sort(comparer);
                    for (int indexOfNetwork = 0; indexOfNetwork < networks.Count; indexOfNetwork++)
                        {
                        this.CalculateNetworkLogicCRC(networks[indexOfNetwork]);
                        }
                    }
                }
            return CrcBuilder.ActualCrc32;
            }

        internal void CalculateNetworkLogicCRC(Network actNetwork)
            {
            if (actNetwork == null)
                {
                // Reports an internal error for a null network.
                EmergencyExit(ResourceService.GetString("InternalError"));
                }

            // FunctionBlock and DualSignal are tested before Signal, and nodes of other types add
            // nothing.
            for (int indexOfNode = 0; indexOfNode < actNetwork.Nodes.Count; indexOfNode++)
                {
                GraphicNode gNode = actNetwork.Nodes[indexOfNode];
                if (gNode != null)
                    {
                    FunctionBlock fb = gNode as FunctionBlock;
                    if (fb != null)
                        {
                        this.CalculateFunctionBlockLogicCRC(fb, actNetwork);
                        continue;
                        }
                    DualSignal dualSignal = gNode as DualSignal;
                    if (dualSignal != null)
                        {
                        this.CalculateDualSignalLogicCRC(dualSignal, actNetwork);
                        continue;
                        }
                    Signal sig = gNode as Signal;
                    if (sig != null)
                        {
                        this.CalculateSignalLogicCRC(sig, actNetwork);
                        continue;
                        }
                    }
                }
            }

        internal void CalculateFunctionBlockLogicCRC(FunctionBlock fb, Network actNetwork)
            {
            if ((fb == null) || (actNetwork == null))
                {
                EmergencyExit(ResourceService.GetString("InternalError"));
                }

            // Parameters are ordered by vertical position so that they hash top to bottom.
            // SortedList.Add throws ArgumentException if two parameters on the same side share a
            // Top value.
            SortedList<float, Parameter> inParam = new SortedList<float, Parameter>();
            SortedList<float, Parameter> outParam = new SortedList<float, Parameter>();

            this.CrcBuilder.CalcCrc32(fb.ObjectNumber, 8, "FB");
            foreach (long childNumber in fb.FunctionBlockData.ChildList)
                {
                GraphicNode childNode = GetGraphicNode(childNumber);
                Parameter param = childNode as Parameter;
                if (param != null)
                    {
                    // Any connection kind other than Input is filed with the outputs.
                    if (param.ParameterData.Connection == FPConnection.Input)
                        {
                        inParam.Add(param.ParameterData.Top, param);
                        }
                    else
                        {
                        outParam.Add(param.ParameterData.Top, param);
                        }
                    }
                }

            // First input parameters are calculated
            foreach (Parameter sortedParam in inParam.Values)
                {
                if (sortedParam == null)
                    {
                    throw new ArrayTypeMismatchException("sortedParam == null CalculateFunctionBlockLogicCRC");
                    }
                this.CrcBuilder.CalcCrc32(sortedParam.ObjectNumber, 8, "InputParam");
                CalculateInputLogicCRC(sortedParam, actNetwork);
                }
            // Then output parameters are calculate
            foreach (Parameter sortedParam in outParam.Values)
                {
                if (sortedParam == null)
                    {
                    throw new ArrayTypeMismatchException("sortedParam == null CalculateFunctionBlockLogicCRC");
                    }
                this.CrcBuilder.CalcCrc32(sortedParam.ObjectNumber, 8, "OutputParam");
                CalculateOutputLogicCRC(sortedParam, actNetwork);
                }
            }

        internal void CalculateDualSignalLogicCRC(DualSignal ds, Network actNetwork)
            {
            if ((ds == null) || (actNetwork == null))
                {
                EmergencyExit(ResourceService.GetString("InternalError"));
                }
            this.CrcBuilder.CalcCrc32(ds.ObjectNumber, 8, "DualSignal");
            // Channel one is hashed before channel two, each as a signal with its links.
            CalculateSignalLogicCRC(ds.ChannelOne, actNetwork);
            CalculateSignalLogicCRC(ds.ChannelTwo, actNetwork);
            }

        internal void CalculateSignalLogicCRC(Signal sig, Network actNetwork)
            {
            if ((sig == null) || (actNetwork == null))
                {
                EmergencyExit(ResourceService.GetString("InternalError"));
                }
            this.CrcBuilder.CalcCrc32(sig.ObjectNumber, 8, "Signal");
            // Output signals record outgoing links and all other signal types record incoming
            // links.
            if (sig.SignalData.SignalType == SignalType.Output)
                {
                CalculateOutputLogicCRC(sig, actNetwork);
                }
            else
                {
                CalculateInputLogicCRC(sig, actNetwork);
                }
            }

        internal void CalculateInputLogicCRC(GraphicNode inObject, Network actNetwork)
            {
            if ((inObject == null) || (actNetwork == null))
                {
                EmergencyExit(ResourceService.GetString("InternalError"));
                }

            // For each stroke whose connection lists the object as an input and for which
            // CheckObjectConnection confirms the link, the object's own number is hashed again.
            // The checksum thus reflects how many confirmed incoming strokes the object has.
            foreach (object obj in actNetwork.MultiStrokes)
                {
                MultiStroke multiStroke = obj as MultiStroke;
                if (multiStroke != null)
                    {
                    if (multiStroke.IConnection.InObjects.Contains(inObject.ObjectNumber))
                        {
                        // Now check if multistroke links in declared object
                        if (CheckObjectConnection(multiStroke, inObject, LinkType.In))
                            {
                            this.CrcBuilder.CalcCrc32(inObject.ObjectNumber, 8, "InObject");
                            }
                        }
                    }
                }
            }

        internal void CalculateOutputLogicCRC(GraphicNode outObject, Network actNetwork)
            {
            if ((outObject == null) || (actNetwork == null))
                {
                EmergencyExit(ResourceService.GetString("InternalError"));
                }

            foreach (object obj in actNetwork.MultiStrokes)
                {
                MultiStroke multiStroke = obj as MultiStroke;
                if (multiStroke != null)
                    {
                    // An outgoing link counts only when the stroke's connection has exactly one
                    // OutObject, so strokes that list several output objects add nothing here.
                    if (multiStroke.IConnection.OutObjects.Contains(outObject.ObjectNumber) && (multiStroke.IConnection.OutObjects.Count == 1))
                        {
                        // Now check if multistroke links out declared object
                        if (CheckObjectConnection(multiStroke, outObject, LinkType.Out))
                            {
                            this.CrcBuilder.CalcCrc32(outObject.ObjectNumber, 8, "OutObject");
                            }
                        }
                    }
                }
            }

        #endregion
        }
    }
