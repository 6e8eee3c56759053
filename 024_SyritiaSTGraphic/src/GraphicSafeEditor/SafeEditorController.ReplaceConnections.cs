/*
 * When a single function block, a dual signal or a single signal or connector is dragged onto a
 * node of the same kind, this code marks that node for replacement and works out which multistroke
 * connections survive the swap. MarkReplaceObjects first clears earlier marks, then fills the
 * shared predecessor and successor connection lists through CollectRemainingFBConnections or
 * CollectRemainingSignalConnections. Those build their entries with CollectConnections, ordered
 * top to bottom. CheckRemainingConnections then moves object numbers from each entry's
 * not-connected list to its remain-connected list by data type. The multistrokes involved are
 * marked for deletion and recorded in ReplaceMultiStrokeList so that RemoveReplaceMarks can undo
 * them. The file also builds a compiler CRC by feeding connections, signals, constants, function
 * blocks and parameters into CrcBuilder in a fixed order.
 */
#pragma warning disable 1591, 1573, 1571, 1570, 1572, 1587, 1574, 1911
namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Globalization;
    using System.Text;
    using System.Windows.Forms;

    using Northwoods.Go;
    using Syritia.GraphicData;
    using Syritia.ST.Graphic.GraphicEditorBase;
    using Syritia.ST.Graphic.GraphicSafeEditor.CRC32;

    /// <summary>
    /// Safe editor controller (action handler)
    /// </summary>
    internal partial class SafeEditorController : EditController, IPouInfoClient, IVarDataInfoClient, IGeInfoClient, INetGETestClient
    {
        #region Methods

        /// <summary>
        /// Returns true only when this call marked a node under the top-left corner of the
        /// preview's original bounds. A null preview returns false without touching any marks.
        /// Otherwise the marks, lists and strokes left by the previous call are discarded before
        /// the new ones are computed.
        /// </summary>
        internal bool MarkReplaceObjects(DraggingPreview draggingPreview)
        {
            bool returnValue = false;
            if (draggingPreview != null)
            {
                // The same point is used twice: to pick the node under the drag and to ask that
                // node whether its replace area was hit.
                PointF location = draggingPreview.OriginalBounds.Location;
                GraphicNode nodeFromDragEnumerator = DefaultLayer.PickObject(location, true) as GraphicNode;
                // This must run before ReplaceMultiStrokeList is cleared, because it walks that
                // list to reset the delete marks and successor data of the strokes. Clearing first
                // would leave stale delete marks on them. It also always leaves
                // markedForReplaceNode null, so the later test sees only a node marked in this
                // call.
                RemoveReplaceMarks();
                ReplaceMultiStrokeList.Clear();
                //jump to the graphic node if he is under the point of our drag element
                if (nodeFromDragEnumerator != null)
                {
                    // Fresh lists are needed here because every collector does nothing when these
                    // lists are null.
                    ReplaceObjectPredecessorConnections = new List<ReplaceObjectConnections>();
                    ReplaceObjectSuccessorConnections = new List<ReplaceObjectConnections>();

                    // Function block replacement needs exactly one dragged block, and the node
                    // under the point must itself be a FunctionBlock. Otherwise the cast yields
                    // null and nothing is marked.
                    if (draggingPreview.DraggingObjectType == DraggingObjects.OnlyFuFb && draggingPreview.OriginalFBFU.Count == 1)
                    {
                        FunctionBlock fbFu = nodeFromDragEnumerator as FunctionBlock;
                        if (fbFu != null)
                        {
                            FunctionBlock originalFbFu = draggingPreview.OriginalFBFU[0];
                            if (originalFbFu != null)
                            {
                                if (fbFu.SetMarkForReplaceIfAreaHit(location))
                                {
                                    markedForReplaceNode = fbFu;
                                    CollectRemainingFBConnections(fbFu, originalFbFu);
                                }
                            }
                        }
                    }
                    else if (draggingPreview.DraggingObjectType == DraggingObjects.OnlyDualSignal && draggingPreview.OriginalSignals.Count == 2)
                    {
                        DualSignal dualSignal = nodeFromDragEnumerator as DualSignal;
                        if (dualSignal != null && dualSignal.SetMarkForReplaceIfAreaHit(location))
                        {
                            markedForReplaceNode = dualSignal;
                            List<Signal> oldSignalList = new List<Signal>();
                            oldSignalList.Add(dualSignal.ChannelOne);
                            oldSignalList.Add(dualSignal.ChannelTwo);
                            CollectRemainingSignalConnections(oldSignalList, draggingPreview.OriginalSignals);
                        }
                    }
                    else if (draggingPreview.OriginalSignals.Count == 1)
                    {
                        // A single dragged signal or connector of any of these five kinds can
                        // replace a Signal node. The one old signal and the one new signal are
                        // wrapped in lists so the same pairing collector serves both the single
                        // and the dual case.
                        if (draggingPreview.DraggingObjectType == DraggingObjects.OnlyInputSignal ||
                            draggingPreview.DraggingObjectType == DraggingObjects.OnlyOutputSignal ||
                            draggingPreview.DraggingObjectType == DraggingObjects.OnlyInputConnector ||
                            draggingPreview.DraggingObjectType == DraggingObjects.OnlyOutputConnector ||
                            draggingPreview.DraggingObjectType == DraggingObjects.OnlyFreeConnector)
                        {
                            Signal signal = nodeFromDragEnumerator as Signal;
                            if (signal != null)
                            {
                                Signal originalSignal = draggingPreview.OriginalSignals[0];
                                if (originalSignal != null)
                                {
                                    if (signal.SetMarkForReplaceIfAreaHit(location))
                                    {
                                        markedForReplaceNode = signal;
                                        List<Signal> oldSignalList = new List<Signal>();
                                        List<Signal> newSignalList = new List<Signal>();
                                        oldSignalList.Add(signal);
                                        newSignalList.Add(originalSignal);
                                        CollectRemainingSignalConnections(oldSignalList, newSignalList);
                                    }
                                }
                            }
                        }
                    }
                    // Only when a node was marked are the collected connections turned into stroke
                    // delete marks.
                    if (markedForReplaceNode != null)
                    {
                        //check if marked for replace signals are connected with free signals of our multistroke
                        List<int> indexList = new List<int>();
                        // Groups predecessor entries that share a multistroke, so each stroke is
                        // rebuilt once with all of its lost inputs. indexList records the visited
                        // entries. For example, if entries 0 and 2 use stroke A and entry 1 uses
                        // stroke B, step 0 gathers the indices of entries 0 and 2, step 1 handles
                        // B, and step 2 is skipped.
                        for (int preconnectionIndex = 0; preconnectionIndex < replaceObjectPredecessorConnections.Count; preconnectionIndex++)
                        {
                            if (!indexList.Contains(preconnectionIndex))
                            {
                                indexList.Add(preconnectionIndex);
                                List<long> notConnectedObjectIndices = new List<long>();
                                SafeMultiStroke safeMs = replaceObjectPredecessorConnections[preconnectionIndex].MultiStroke;
                                if (safeMs != null)
                                {
                                    // Every stroke touched is remembered, even one that keeps all
                                    // its connections, so RemoveReplaceMarks can later reset it.
                                    ReplaceMultiStrokeList.Add(safeMs);
                                    if (replaceObjectPredecessorConnections[preconnectionIndex].NotConnectedObjectIndices != null)
                                    {
                                        // Only entries with exactly one not-connected index
                                        // contribute; an entry whose connection remains has an
                                        // empty list and adds nothing.
                                        if (replaceObjectPredecessorConnections[preconnectionIndex].NotConnectedObjectIndices.Count == 1)
                                        {
                                            notConnectedObjectIndices.Add(replaceObjectPredecessorConnections[preconnectionIndex].NotConnectedObjectIndices[0]);
                                        }
                                        for (int i = preconnectionIndex + 1; i < replaceObjectPredecessorConnections.Count; i++)
                                        {
                                            if (safeMs == replaceObjectPredecessorConnections[i].MultiStroke)
                                            {
                                                indexList.Add(i);
                                                if (replaceObjectPredecessorConnections[i].NotConnectedObjectIndices != null)
                                                {
                                                    if (replaceObjectPredecessorConnections[i].NotConnectedObjectIndices.Count == 1)
                                                    {
                                                        notConnectedObjectIndices.Add(replaceObjectPredecessorConnections[i].NotConnectedObjectIndices[0]);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // When something is lost, the stroke's successor data is
                                    // cleared and rebuilt from its input objects before the lost
                                    // objects are marked for deletion. Nothing is marked when
                                    // every connection remains.
                                    if (notConnectedObjectIndices.Count > 0)
                                    {
                                        // clear and recalculate successor objects of the multistroke
                                        safeMs.ClearStrokeSuccessors();
                                        foreach (long idx in safeMs.IConnection.InObjects)
                                        {
                                            safeMs.MarkObjectPredecessorStrokes(idx);
                                        }

                                        // mark multistrokes for delete
                                        safeMs.MarkStrokesForDeleteAtObjectReplace(notConnectedObjectIndices);
                                        // The list is created anew for each stroke, so this Clear
                                        // only empties it after use.
                                        notConnectedObjectIndices.Clear();
                                    }
                                }
                            }
                        }
                        // Reused for the successor pass; without clearing, indices visited in the
                        // predecessor pass would skip successor entries with the same positions.
                        indexList.Clear();
                        //check if marked for replace signals are connected with free output signals 
                        for (int sucessorIndex = 0; sucessorIndex < replaceObjectSuccessorConnections.Count; sucessorIndex++)
                        {
                            if (!indexList.Contains(sucessorIndex))
                            {
                                indexList.Add(sucessorIndex);
                                List<long> msSuccObjects = new List<long>();
                                SafeMultiStroke safeMs = replaceObjectSuccessorConnections[sucessorIndex].MultiStroke;
                                if (safeMs != null)
                                {
                                    ReplaceMultiStrokeList.Add(safeMs);
                                    if (replaceObjectSuccessorConnections[sucessorIndex].NotConnectedObjectIndices != null)
                                    {
                                        for (int i = 0; i < replaceObjectSuccessorConnections[sucessorIndex].NotConnectedObjectIndices.Count; i++)
                                        {
                                            msSuccObjects.Add(replaceObjectSuccessorConnections[sucessorIndex].NotConnectedObjectIndices[i]);
                                        }
                                    }
                                    if (msSuccObjects.Count > 0)
                                    {
                                        // clear and renew successor objekt list
                                        safeMs.ClearStrokeSuccessors();
                                        foreach (long idx in safeMs.IConnection.InObjects)
                                        {
                                            safeMs.MarkObjectPredecessorStrokes(idx);
                                        }

                                        // mark multistrokes for delete
                                        safeMs.MarkStrokesForDeleteAtObjectReplace(msSuccObjects);
                                        msSuccObjects.Clear();
                                    }
                                }
                            }
                        }
                    }
                }
                // True only if one of the three branches above hit a replace area in this call.
                returnValue = (markedForReplaceNode != null);
            }
            return returnValue;
        }

        /// <summary>
        /// Undoes MarkReplaceObjects: it resets the marked node, then resets delete marks and
        /// clears successor data on every recorded stroke. It does nothing when no node is marked,
        /// and it leaves the list itself for the caller to clear.
        /// </summary>
        internal void RemoveReplaceMarks()
        {
            if (markedForReplaceNode != null)
            {
                markedForReplaceNode.ResetMarkForReplace();
                markedForReplaceNode = null;
                for (int i = 0; i < ReplaceMultiStrokeList.Count; i++)
                {
                    ReplaceMultiStrokeList[i].ResetMarkStrokesForDelete();
                    if (ReplaceMultiStrokeList[i] != null)
                    {
                        ReplaceMultiStrokeList[i].ClearStrokeSuccessors();
                    }
                }
            }
        }

        /// <summary>
        /// Decides for one function block replacement which parameter connections can move to the
        /// new block. The old block's connectable parameters become entries with no replacement
        /// yet. The new block's connectable inputs and outputs become candidate lists, both sorted
        /// top to bottom. If the block types differ, no candidate is tried and every connection
        /// stays marked as not connected.
        /// </summary>
        internal void CollectRemainingFBConnections(GraphicNode oldNode, GraphicNode replaceNode)
        {
            FunctionBlock oldFB = oldNode as FunctionBlock;
            FunctionBlock replaceFB = replaceNode as FunctionBlock;

            // Both lists must already exist, which MarkReplaceObjects ensures by creating them
            // before calling here.
            if (oldFB != null && replaceNode != null && ReplaceObjectPredecessorConnections != null && ReplaceObjectSuccessorConnections != null)
            {
                List<Parameter> inParameter = new List<Parameter>();
                List<Parameter> outParameter = new List<Parameter>();
                //oldFB has connection and can disappear;collect all Parameters with width > 1 from old FB and sort in lists with left und righ parameter
                CollectConnectionsOfParameter(oldFB);
                //collect all Parameters with width the new replace FB yet has or has space for
                CollectParameter(replaceFB, inParameter, outParameter);
                for (int i = 0; i < ReplaceObjectPredecessorConnections.Count; i++)
                {
                    Parameter par = (ReplaceObjectPredecessorConnections[i].OldObject as Parameter);
                    if (par != null && ReplaceObjectPredecessorConnections[i].MultiStroke != null)
                    {
                        // Each input connection starts as lost; CheckRemainingConnections removes
                        // this number again when a matching new parameter can keep it.
                        ReplaceObjectPredecessorConnections[i].NotConnectedObjectIndices.Add(par.ObjectNumber);
                        if (oldFB.FunctionBlockData.BlockType == replaceFB.FunctionBlockData.BlockType)
                        {
                            // The first candidate wins. Because both lists run top to bottom, old
                            // and new parameters with equal connection kind and name visibility
                            // pair up in vertical order.
                            for (int j = 0; j < inParameter.Count; j++)
                            {
                                Parameter newPar = inParameter[j];
                                if (newPar != null && par.ParameterData.Connection == newPar.ParameterData.Connection && par.ParameterData.NameVisible == newPar.ParameterData.NameVisible)
                                {
                                    // Parameters with hidden names match on position alone, while
                                    // visible names must be equal ignoring case. For example, an
                                    // old visible "in1" pairs with a new visible "IN1", not with
                                    // "IN2".
                                    if (par.ParameterData.NameVisible == false || String.Compare(par.ParameterData.ShortName, newPar.ParameterData.ShortName, StringComparison.OrdinalIgnoreCase) == 0)
                                    {
                                        if (CheckRemainingConnections(i, par.ParameterData.DataType, newPar.ParameterData.DataType, false))
                                        {
                                            ReplaceObjectPredecessorConnections[i].ReplaceObject = newPar;
                                            // Removing the chosen candidate makes sure no two old
                                            // parameters are mapped to the same new parameter.
                                            inParameter.RemoveAt(j);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                for (int i = 0; i < ReplaceObjectSuccessorConnections.Count; i++)
                {
                    Parameter par = (ReplaceObjectSuccessorConnections[i].OldObject as Parameter);
                    if (par != null && ReplaceObjectSuccessorConnections[i].MultiStroke != null)
                    {
                        // For outputs, every successor object fed by the stroke starts as lost,
                        // not just the parameter itself.
                        foreach (long successorObject in ReplaceObjectSuccessorConnections[i].MsSuccessorObjects.Keys)
                        {
                            ReplaceObjectSuccessorConnections[i].NotConnectedObjectIndices.Add(successorObject);
                        }
                        if (oldFB.FunctionBlockData.BlockType == replaceFB.FunctionBlockData.BlockType)
                        {
                            // Outputs are matched the same way against the new block's right-side
                            // parameters, and the data type check runs in successor mode.
                            for (int j = 0; j < outParameter.Count; j++)
                            {
                                Parameter newPar = outParameter[j];
                                if (newPar != null && par.ParameterData.Connection == newPar.ParameterData.Connection && par.ParameterData.NameVisible == newPar.ParameterData.NameVisible)
                                {
                                    if (par.ParameterData.NameVisible == false || String.Compare(par.ParameterData.ShortName, newPar.ParameterData.ShortName, StringComparison.OrdinalIgnoreCase) == 0)
                                    {
                                        if (CheckRemainingConnections(i, par.ParameterData.DataType, newPar.ParameterData.DataType, true))
                                        {
                                            ReplaceObjectSuccessorConnections[i].ReplaceObject = newPar;
                                            outParameter.RemoveAt(j);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pairs old and new signals by index and does nothing unless both lists have the same
        /// length. An In signal gives a predecessor entry and an Out signal a successor entry. A
        /// signal of any other type gets no entry, and a pair with a null side is skipped.
        /// </summary>
        internal void CollectRemainingSignalConnections(IList<Signal> oldSignalList, IList<Signal> newSignalList)
        {
            if (oldSignalList != null && newSignalList != null && oldSignalList.Count == newSignalList.Count && ReplaceObjectPredecessorConnections != null && ReplaceObjectSuccessorConnections != null)
            {
                for (int i = 0; i < oldSignalList.Count; i++)
                {
                    if (oldSignalList[i] != null && newSignalList[i] != null)
                    {
                        CollectConnections(oldSignalList[i], newSignalList[i], oldSignalList[i].SignalType == SignalType.In, oldSignalList[i].SignalType == SignalType.Out);
                    }
                }

                // Each predecessor entry starts with its old signal number as lost. The data type
                // check may restore it when the signal kinds are equal or either side is Both.
                for (int i = 0; i < ReplaceObjectPredecessorConnections.Count; i++)
                {
                    Signal oldSignal = (ReplaceObjectPredecessorConnections[i].OldObject as Signal);
                    Signal newSignal = (ReplaceObjectPredecessorConnections[i].ReplaceObject as Signal);
                    if (oldSignal != null && newSignal != null && ReplaceObjectPredecessorConnections[i].MultiStroke != null)
                    {
                        ReplaceObjectPredecessorConnections[i].NotConnectedObjectIndices.Add(oldSignal.ObjectNumber);
                        if ((newSignal.SignalType == oldSignal.SignalType || oldSignal.SignalType == SignalType.Both || newSignal.SignalType == SignalType.Both) && CheckRemainingConnections(i, oldSignal.SignalData.DataType, newSignal.SignalData.DataType, false))
                        {
                            // The loop body's only effect is on the entry's index lists; the
                            // check's return value is not used further.
                            continue;
                        }
                    }
                }

                //now check the remaining successors
                for (int i = 0; i < ReplaceObjectSuccessorConnections.Count; i++)
                {
                    Signal oldSignal = (ReplaceObjectSuccessorConnections[i].OldObject as Signal);
                    Signal newSignal = (ReplaceObjectSuccessorConnections[i].ReplaceObject as Signal);
                    if (oldSignal != null && newSignal != null && ReplaceObjectSuccessorConnections[i].MultiStroke != null)
                    {
                        foreach (long successorObject in ReplaceObjectSuccessorConnections[i].MsSuccessorObjects.Keys)
                        {
                            ReplaceObjectSuccessorConnections[i].NotConnectedObjectIndices.Add(successorObject);
                        }
                        if (newSignal.SignalType == oldSignal.SignalType || oldSignal.SignalType == SignalType.Both || newSignal.SignalType == SignalType.Both)
                        {
                            // The return value is ignored here; only the index lists changed by
                            // the call matter.
                            CheckRemainingConnections(i, oldSignal.SignalData.DataType, newSignal.SignalData.DataType, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves object numbers of entry index from its not-connected list to its remain-connected
        /// list and reports whether anything remains. With equal data type strings (compared by
        /// exact, case-sensitive equality) everything remains. With different types, each object is
        /// tested one by one with IsLinkTypesConnectionAllowed, always with the source type first
        /// and the target type second.
        /// </summary>
        private bool CheckRemainingConnections(int index, string oldDataType, string newDataType, bool successorConnections)
        {
            bool returnValue = false;

            if (oldDataType == newDataType && ReplaceObjectPredecessorConnections != null && ReplaceObjectSuccessorConnections != null)
            {
                if (successorConnections)
                {
                    // Equal types in successor mode: all successor objects of the stroke stay
                    // connected. The result is true as long as the entry has a remain list.
                    if (ReplaceObjectSuccessorConnections[index].RemainConnectedObjectIndices != null)
                    {
                        foreach (long successorObject in ReplaceObjectSuccessorConnections[index].MsSuccessorObjects.Keys)
                        {
                            ReplaceObjectSuccessorConnections[index].RemainConnectedObjectIndices.Add(successorObject);
                            ReplaceObjectSuccessorConnections[index].NotConnectedObjectIndices.Remove(successorObject);
                        }
                        returnValue = true;
                    }
                }

                else
                {
                    // Equal types in predecessor mode: only the old object's own number is moved.
                    // The result is true even when there is no old object, as long as the remain
                    // list exists.
                    if (ReplaceObjectPredecessorConnections[index].RemainConnectedObjectIndices != null)
                    {
                        if (ReplaceObjectPredecessorConnections[index].OldObject != null)
                        {
                            ReplaceObjectPredecessorConnections[index].RemainConnectedObjectIndices.Add(ReplaceObjectPredecessorConnections[index].OldObject.ObjectNumber);
                            ReplaceObjectPredecessorConnections[index].NotConnectedObjectIndices.Remove(ReplaceObjectPredecessorConnections[index].OldObject.ObjectNumber);
                        }
                        returnValue = true;
                    }
                }
            }
            else if (successorConnections)
            {
                // Different types in successor mode: the new object is the source, so each
                // successor signal or parameter whose type may be fed by newDataType stays
                // connected. Numbers that resolve to no node, or to a node of another kind, stay
                // lost.
                foreach (long successorObject in ReplaceObjectSuccessorConnections[index].MsSuccessorObjects.Keys)
                {
                    GraphicNode succObj = GetGraphicNode(successorObject);
                    if (succObj != null)
                    {
                        if (succObj is Signal)
                        {
                            Signal succSignal = succObj as Signal;
                            if (IsLinkTypesConnectionAllowed(newDataType, succSignal.SignalData.DataType))
                            {
                                ReplaceObjectSuccessorConnections[index].RemainConnectedObjectIndices.Add(succObj.ObjectNumber);
                                ReplaceObjectSuccessorConnections[index].NotConnectedObjectIndices.Remove(succObj.ObjectNumber);
                            }
                        }
                        else
                        {
                            Parameter succPar = succObj as Parameter;
                            if (succPar != null && IsLinkTypesConnectionAllowed(newDataType, succPar.ParameterData.DataType))
                            {
                                ReplaceObjectSuccessorConnections[index].RemainConnectedObjectIndices.Add(succObj.ObjectNumber);
                                ReplaceObjectSuccessorConnections[index].NotConnectedObjectIndices.Remove(succObj.ObjectNumber);
                            }
                        }
                    }
                }
                // True when the entry's remain list holds anything after this step.
                if (ReplaceObjectSuccessorConnections[index].RemainConnectedObjectIndices.Count > 0)
                {
                    returnValue = true;
                }
            }
            else
            {
                // Different types in predecessor mode: the new object is the target, so the old
                // object number stays if at least one source of the stroke may feed newDataType.
                // For example, with two sources where only the second is allowed, the number still
                // ends in the remain list.
                foreach (long predecessorObject in ReplaceObjectPredecessorConnections[index].MsPredecessorObjects.Keys)
                {
                    GraphicNode predObj = GetGraphicNode(predecessorObject);
                    if (predObj != null && ReplaceObjectPredecessorConnections[index].OldObject != null)
                    {
                        long oldObjNumber = ReplaceObjectPredecessorConnections[index].OldObject.ObjectNumber;

                        if (predObj is Signal)
                        {
                            Signal predSignal = predObj as Signal;
                            if (IsLinkTypesConnectionAllowed(predSignal.SignalData.DataType, newDataType))
                            {
                                ReplaceObjectPredecessorConnections[index].RemainConnectedObjectIndices.Add(oldObjNumber);
                                ReplaceObjectPredecessorConnections[index].NotConnectedObjectIndices.Remove(oldObjNumber);
                            }
                        }
                        else
                        {
                            Parameter predPar = predObj as Parameter;
                            if (predPar != null && IsLinkTypesConnectionAllowed(predPar.ParameterData.DataType, newDataType))
                            {
                                ReplaceObjectPredecessorConnections[index].RemainConnectedObjectIndices.Add(oldObjNumber);
                                ReplaceObjectPredecessorConnections[index].NotConnectedObjectIndices.Remove(oldObjNumber);
                            }
                        }
                    }
                }
                if (ReplaceObjectPredecessorConnections[index].RemainConnectedObjectIndices.Count > 0)
                {
                    returnValue = true;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Creates a replace entry, with no replacement yet, for every parameter of the block that
        /// can carry a connection. Constants and parameters with a hidden contact area are skipped.
        /// A parameter with both a left and a right connection becomes a predecessor entry only,
        /// because CollectConnections checks the left flag first.
        /// </summary>
        internal void CollectConnectionsOfParameter(FunctionBlock fbFu)
        {
            if (fbFu != null)
            {
                GoObject goTemp;
                Parameter tmpParam;
                GoGroupEnumerator iteratorParameter = fbFu.GetEnumerator();
                while (iteratorParameter.MoveNext())
                {
                    goTemp = iteratorParameter.Current;
                    tmpParam = goTemp as Parameter;
                    if (tmpParam != null)
                    {
                        if (!tmpParam.ParameterData.Constant && !tmpParam.ParameterData.HideContactArea)
                        {
                            CollectConnections(tmpParam, null, tmpParam.ConnectionLeft != null, tmpParam.ConnectionRight != null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one replace entry for oldNode and inserts it into the predecessor list when the
        /// left flag is set, or otherwise into the successor list when the right flag is set. With
        /// neither flag set, no entry is added. The entry stores the multistroke found by the old
        /// object's number and that stroke's input and output object tables.
        /// </summary>
        internal void CollectConnections(GraphicNode oldNode, GraphicNode newNode, bool onlyLeftConnectionPossible, bool onlyRightConnectionPossible)
        {
            if (oldNode != null && ReplaceObjectPredecessorConnections != null && ReplaceObjectSuccessorConnections != null)
            {
                int j = -1;
                int k = -1;
                ReplaceObjectConnections currentConnection = new ReplaceObjectConnections();
                currentConnection.OldObject = oldNode as GraphicNode;
                currentConnection.ReplaceObject = newNode as GraphicNode;
                // A stroke that is missing or not a SafeMultiStroke leaves MultiStroke null, and
                // the entry still gets inserted. Later steps skip entries without a stroke.
                currentConnection.MultiStroke = GetMultiStrokeForObject(oldNode.ObjectNumber) as SafeMultiStroke;
                if (currentConnection.MultiStroke != null)
                {
                    Hashtable preObjects;
                    Hashtable succObjects;
                    // Both tables are keyed by object number; the collectors read only the keys.
                    currentConnection.MultiStroke.GetInOutObjects(out preObjects, out succObjects);
                    currentConnection.MsPredecessorObjects = preObjects;
                    currentConnection.MsSuccessorObjects = succObjects;
                }

                //insert the node in a vertical arranged list ordered from top to bottom
                if (onlyLeftConnectionPossible)
                {
                    // Insertion sort by Bottom, scanning from the end: the entry goes right after
                    // the last entry with a smaller Bottom, or at the front. For example, bottoms
                    // [10, 30] with a new 20: at j=2, 30<20 fails; at j=1, 10<20 holds, so it is
                    // inserted at index 1, giving [10, 20, 30]. A new entry whose Bottom equals an
                    // existing one lands before it.
                    for (j = ReplaceObjectPredecessorConnections.Count; j >= 0; j--)
                    {
                        if (j == 0)
                        {
                            ReplaceObjectPredecessorConnections.Insert(0, currentConnection);
                        }
                        else
                        {
                            // Every entry's OldObject is non-null here, because an entry is only
                            // built when oldNode is not null.
                            if (ReplaceObjectPredecessorConnections[j - 1].OldObject.Bottom < oldNode.Bottom)
                            {
                                ReplaceObjectPredecessorConnections.Insert(j, currentConnection);
                                break;
                            }
                            //else J-loop continues
                        }
                    }
                }

                else if (onlyRightConnectionPossible)
                {
                    for (k = ReplaceObjectSuccessorConnections.Count; k >= 0; k--)
                    {
                        if (k == 0)
                        {
                            ReplaceObjectSuccessorConnections.Insert(0, currentConnection);
                        }
                        else
                        {
                            if (ReplaceObjectSuccessorConnections[k - 1].OldObject.Bottom < oldNode.Bottom)
                            {
                                ReplaceObjectSuccessorConnections.Insert(k, currentConnection);
                                break;
                            }
                            //else K-loop continues
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits the block's connectable parameters into left-side inputs and right-side outputs,
        /// each sorted by Bottom with the same insertion scheme as CollectConnections. A parameter
        /// with a left connection goes only to the input list. The method does nothing if the block
        /// or either list is null.
        /// </summary>
        internal static void CollectParameter(FunctionBlock fbFu, List<Parameter> inParameter, List<Parameter> outParameter)
        {
            int j = -1;
            int k = -1;
            if (fbFu != null && inParameter != null && outParameter != null)
            {
                GoObject goTemp;
                Parameter tmpParam;
                GoGroupEnumerator iteratorParameter = fbFu.GetEnumerator();
                while (iteratorParameter.MoveNext())
                {
                    goTemp = iteratorParameter.Current;
                    tmpParam = goTemp as Parameter;

                    if (tmpParam != null)
                    {
                        if (!tmpParam.ParameterData.Constant && !tmpParam.ParameterData.HideContactArea)
                        {
                            if (tmpParam.ConnectionLeft != null)
                            {
                                for (j = inParameter.Count; j >= 0; j--)
                                {
                                    if (j == 0)
                                    {
                                        inParameter.Insert(0, tmpParam);
                                    }
                                    else
                                    {
                                        if (inParameter[j - 1].Bottom < tmpParam.Bottom)
                                        {
                                            inParameter.Insert(j, tmpParam);
                                            break;
                                        }
                                        //else J-loop continues
                                    }
                                }
                            }
                            else
                            {
                                if (tmpParam.ConnectionRight != null)
                                {
                                    for (k = outParameter.Count; k >= 0; k--)
                                    {
                                        if (k == 0)
                                        {
                                            outParameter.Insert(0, tmpParam);
                                        }
                                        else
                                        {
                                            if (outParameter[k - 1].Bottom < tmpParam.Bottom)
                                            {
                                                outParameter.Insert(k, tmpParam);
                                                break;
                                            }
                                            //else K-loop continues
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Computes one CRC over the whole graphic from a fixed seed. The order of the passes and
        /// of the objects inside each pass is part of the result, so reordering them changes the
        /// CRC. Deleted connections and objects are never fed in.
        /// </summary>
        internal uint CalculateCompilerCRC()
        {
            CrcBuilder.NewCrc32(0);

            // Connections are fed first, in the order in which ConnectionList holds them.
            foreach (object obj in MyGraphView.MyGraphicData.ConnectionList)
            {
                if (obj is IGraphicConnection)
                {
                    IGraphicConnection conn = (IGraphicConnection)obj;
                    if (!conn.Deleted)
                    {
                        CalculateConnectionCompilerCRC(conn);
                    }
                }
            }

            // Objects are copied into a SortedList so they are visited in key order and not in
            // hashtable order. This needs keys that can be compared with each other.
            SortedList sortedList = new SortedList();
            foreach (object o in MyGraphView.MyGraphicData.ObjectsHashTable.Keys)
            {
                // The check means SortedList.Add never sees a repeated key, which it would reject
                // with an exception.
                if (!sortedList.Contains(o))
                {
                    sortedList.Add(o, MyGraphView.MyGraphicData.ObjectsHashTable[o]);
                }
            }
            // First object pass: signals, plus the value text of constant parameters only.
            foreach (object obj in sortedList.Values)
            {
                if (obj is IGraphicSignal)
                {
                    IGraphicSignal sig = (IGraphicSignal)obj;
                    if (!sig.Deleted)
                    {
                        CalculateSignalCompilerCRC(sig);
                    }
                }
                else if (obj is IGraphicSafeParameter)
                {
                    IGraphicSafeParameter par = (IGraphicSafeParameter)obj;
                    if (!par.Deleted && par.Constant)
                    {
                        CalculateConstantForParameterCRC(par);
                    }
                }
            }

            // Second pass: function blocks, in key order.
            foreach (object obj in sortedList.Values)
            {
                if (obj is IGraphicFunctionBlock)
                {
                    IGraphicFunctionBlock fu = (IGraphicFunctionBlock)obj;
                    if (!fu.Deleted)
                    {
                        CalculateFunctionBlockCompilerCRC(fu);
                    }
                }
            }

            // Third pass: every non-deleted parameter, so constants contribute here a second time
            // through CalculateParameterCompilerCRC.
            foreach (object obj in sortedList.Values)
            {
                if (obj is IGraphicSafeParameter)
                {
                    IGraphicSafeParameter par = (IGraphicSafeParameter)obj;
                    if (!par.Deleted)
                    {
                        CalculateParameterCompilerCRC(par);
                    }
                }
            }

            return CrcBuilder.ActualCrc32;
        }

        [SuppressMessage("Microsoft.Performance", "CA1807:AvoidUnnecessaryStringCreation", MessageId = "stack0")]
        internal void CalculateConstantForParameterCRC(IGraphicSafeParameter param)
        {
            // collecting CRC calculation parameter for a speciall Safe Constant

            CalculateCoordinatesCRC((param.Left - 1), param.Top, 1, param.Height, 0);
            CrcBuilder.CalcCrc32(4, 4, "GD enum textTyp");
            CrcBuilder.CalcCrc32(5, 4, "GD enum UiTextAlign");
            string valueStr = param.CurrentValue;

            // Time values are parsed as seconds with the invariant culture and turned into whole
            // milliseconds, using Math.Round's default midpoint-to-even rule. For example, "1.5"
            // becomes the type as written, then "#1500ms". A null value parses as 0, and
            // non-numeric text throws a FormatException.
            if (param.DataType.ToUpperInvariant() == DataTypeTime || param.DataType.ToUpperInvariant() == DataTypeSafeTime)
            {
                double timeSec = Convert.ToDouble(valueStr, CultureInfo.InvariantCulture) * 1000;
                StringBuilder valSb = new StringBuilder();
                valSb.AppendFormat(@"{0}#{1}ms", param.DataType, Math.Round(timeSec));
                valueStr = valSb.ToString();
            }

            else if (param.DataType.ToUpperInvariant() == DataTypeSafeBool)
            {
                // Safe bools keep their value text behind a SAFE prefix.
                valueStr = @"SAFE" + valueStr;
            }

            else if (param.DataType.ToUpperInvariant() != DataTypeBool)
            {
                StringBuilder valSb = new StringBuilder();
                // Any type other than bool gets its upper-cased type name and "#" in front of the
                // raw value. For a type written int with value 5, the result is INT#5. Plain bool
                // values are hashed unchanged.
                valSb.AppendFormat(@"{0}#{1}", param.DataType.ToUpperInvariant(), param.CurrentValue);
                valueStr = valSb.ToString();
            }
            CrcBuilder.CalcStringCrc32(valueStr);
        }

        /// <summary>
        /// Shorthand for the full editor CRC of one network, with no object number allocation list
        /// and the flag set to false.
        /// </summary>
        internal uint CalculateEditorCRC(long networkNumber)
        {
            List<NewObjectNumberAllocation> noAllocation = null;
            return CalculateEditorCRC(networkNumber, noAllocation, false);
        }
        #endregion
    }
}
