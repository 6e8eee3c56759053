/*
 * Adds to the safe-network editor controller the grid painting, the vertical shifting of nodes,
 * and the checks that decide whether a safe network can be certified, split, deleted, merged or
 * given a comment. Certification runs in two stages: one pass over the default layer collects a
 * network's signals, parameters, function blocks and line strokes while checking connections and
 * duplicate outputs, and only if that pass succeeds do the collected lists feed an overlap test
 * that groups connected objects and compares their vertical spans. A separate routine gathers grid
 * connection points of selected and unselected objects, fills the controller's direct and shifted
 * link queues, and moves the selection one grid width sideways when only a shifted match exists.
 * The CODE_ANALYSIS symbol is defined because SuppressMessage is conditional on it, so the
 * suppressions below take effect only with it.
 */
#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Northwoods.Go;
using Syritia.GraphicData;
using Syritia.GraphicData.Internal;
using Syritia.ST.Graphic.GraphicEditorBase;

namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    #region SafeEditorController

    internal partial class SafeEditorController : EditController, IPouInfoClient, IVarDataInfoClient, IGeInfoClient, INetGETestClient
    {
        #region Methods

        #region Paint the grid

        /// <summary>
        /// Paints the background grid according to the given grid style.
        /// </summary>
        /// <param name="g">Graphics</param>
        /// <param name="clipRect">RectangleF</param>
        /// <param name="gridStyle">GoViewGridStyle</param>
        private void PaintGrid(Graphics g, RectangleF clipRect, GoViewGridStyle gridStyle)
        {
            // Line style draws full grid lines. Dot and Cross both go to the cross routine and
            // differ only in the size passed, 1 by 1 against 6 by 6. Any other style draws
            // nothing.
            switch (gridStyle)
            {
                case GoViewGridStyle.Line:
                    this.DrawGridLines(g, clipRect);
                    return;
                case GoViewGridStyle.Dot:
                    this.DrawGridCrosses(g, new SizeF(1f, 1f), clipRect);
                    return;
                case GoViewGridStyle.Cross:
                    this.DrawGridCrosses(g, new SizeF(6f, 6f), clipRect);
                    break;
            }
        }

        #endregion

        #region Move nodes vertical in lineGrid

        /// <summary>
        /// Shifts every node whose top is at or below movePosition by moveDistance, converted to
        /// whole line-grid rows. It does this only when the document still has room below the
        /// lowest safe network edge, and it returns whether the shift was made.
        /// </summary>
        internal bool MoveNodesVertical(float movePosition, float moveDistance)
        {
            bool shiftCan = false;
            bool ignoreAutoConnectionOrginalValue = this.IgnoreAutoConnection;

            // Auto-connection is suppressed while the nodes move. The value saved just above is
            // restored after the check, whether or not anything was shifted.
            this.IgnoreAutoConnection = true;

            float safeNetworkLowerLimit = this.ActualSafeNetworkManager.GetSafeNetworksLowerLimit();

            // The capacity check is in document units. Example: 200 rows of height 10 give 2000;
            // with the lowest network edge at 1950, a shift of 40 passes (1990 ≤ 2000) but a shift
            // of 60 fails (2010), and then no node moves.
            if (this.MaxDocumentSize_LineGrid.Height * this.LineGridHeight >= safeNetworkLowerLimit + moveDistance)
            {
                shiftCan = true;
                //shifting GraphicNodes 
                foreach (object obj in this.DefaultLayer)
                {
                    GoNode goNode = obj as GoNode;

                    if (goNode != null)
                    {
                        // Only a node whose top edge is at or below movePosition moves. A node
                        // that starts above it stays, even if its body reaches past it.
                        if (goNode.Top >= movePosition)
                        {
                            // The distance becomes a row count through Math.Round, which rounds
                            // halves to even. Example: a distance of 25 with row height 10 gives
                            // 2.5, rounded to 2 rows; a distance of 35 gives 3.5, rounded to 4.
                            this.MoveVertical(goNode, (int)Math.Round(moveDistance / this.LineGridHeight));
                        }
                    }
                }
            }

            this.IgnoreAutoConnection = ignoreAutoConnectionOrginalValue;

            return shiftCan;
        }

        #endregion

        #region Set Editor properties

        /// <summary>
        /// Sets the basic properties of the editor.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private void SetEditorProperties()
        {
            // Primary and secondary selection share one color, so the first selected object is not
            // marked apart from the rest.
            MyGraphView.PrimarySelectionColor = Color.Chartreuse;
            MyGraphView.SecondarySelectionColor = Color.Chartreuse;

            // The new Font is stored in the editor properties rather than disposed here, which is
            // what the suppressed CA2000 rule would otherwise report.
            this.EditorProperties.EditFont = new Font("Arial", 8);
        }

        #endregion

        #region Initialize Brushes and Pens

        private void InitBrushesAndPens()
        {
            // The view background is taken from the editor properties before the drawing manager
            // builds its brushes and pens.
            MyView.BackColor = EditorProperties.EditorBackgroundColor;
            this.SafeDrawingManager.InitBrushesAndPens();
        }

        #endregion

        #region GetGridStartPoint

        /// <summary>
        /// Helper Method for DrawGridCrosses
        /// </summary>
        /// <param name="clipRect">visible clipRect</param>
        /// <param name="gridSize">size of gridCross. Value normally given by DotGrid.</param>
        /// <returns>Start Point of gridCrosses fitting to SafeNetwork. The gridCrosses are obviously 3 times wider than normal gridCrosses. </returns>
        private static PointF GetGridStartPoint(RectangleF clipRect, SizeF gridSize)
        {
            // Each axis is measured in steps of one twelfth of the grid size. The counter is the
            // number of whole steps between the origin and the clip edge, truncated toward zero by
            // the cast.
            Int32 XIntervallCounter = (Int32)(clipRect.X / (gridSize.Width / 12));
            Int32 YIntervallCounter = (Int32)(clipRect.Y / (gridSize.Height / 12));
            float startX = 0;
            // Walks the counter in strides of three steps so that the start falls on every third
            // step. Example with width 12 (step 1): X = 99 gives counter 99, the loop hits i = 99
            // exactly and the start is 99. X = 98 gives counter 98; the first i beyond it is 99,
            // so the start is one stride back at 96, just before the clip edge.
            for (Int32 i = 0; i < (XIntervallCounter + 2); i += 3)
            {
                if (i == XIntervallCounter)
                {
                    startX = gridSize.Width / 12 * XIntervallCounter;
                }
                else if (i > XIntervallCounter)
                {
                    startX = gridSize.Width / 12 * (i - 3);
                }
            }
            float startY = 0;
            // The vertical start uses the same stride-of-three rule, measured in steps of the grid
            // height.
            for (Int32 i = 0; i < (YIntervallCounter + 2); i += 3)
            {
                if (i == YIntervallCounter)
                {
                    startY = gridSize.Height / 12 * YIntervallCounter;
                }
                else if (i > YIntervallCounter)
                {
                    startY = gridSize.Height / 12 * (i - 3);
                }
            }
            return new PointF(startX, startY);
        }

        #endregion

        /*
		 * Returns true if certification of the network is possible: all objects must be connected,
		 * outputs must not be double written and networks must not overlap.
		 */
        internal bool TestSafeNetworkBeforeCertify(Int64 networkNumber, [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")] out string errorText)
        {
            SafeNetwork safeNetwork;
            List<Signal> signalList;
            List<Parameter> parameterList;
            List<FunctionBlock> functionBlockList;
            List<MultiStroke> multiStrokeList;
            float safeNetworkBottom;
            float safeNetworkTop;
            bool notConnectedObjects = false;
            bool doubleWriting = false;
            bool overlappingNetwork = false;

            // errorText stays empty on success and on the online shortcut below.
            errorText = "";

            // While online, none of the checks runs and certification is reported as possible.
            if (this.OnlineActive)
            {
                return true;
            }
            // An unknown network number fails at once with a fixed message instead of a resource
            // string.
            safeNetwork = this.ActualSafeNetworkManager.GetNetworkFromNumber(networkNumber);
            if (safeNetwork == null)
            {
                errorText = "Network not found!";
                return false;
            }

            // These two bounds go to the scan, which uses them only to choose which line strokes
            // belong to the network. Graphic nodes are chosen by network number instead.
            safeNetworkBottom = safeNetwork.Bottom;
            safeNetworkTop = safeNetwork.Top + safeNetwork.NetWorkHeight;
            // The four lists start empty and are filled by the scan. The overlap test then
            // consumes them, removing each entry as it is assigned to a group.
            signalList = new List<Signal>();
            parameterList = new List<Parameter>();
            functionBlockList = new List<FunctionBlock>();
            multiStrokeList = new List<MultiStroke>();

            this.DoNotConnectedObjectsAndDoubleWritingTest(out notConnectedObjects, out doubleWriting,
                functionBlockList, multiStrokeList, signalList, parameterList, networkNumber, safeNetworkBottom, safeNetworkTop);

            // Overlap is tested only after a clean scan, because the scan stops at its first
            // failure and leaves the lists partly filled.
            if (!notConnectedObjects && !doubleWriting)
            {
                overlappingNetwork = this.DoOverlappingNetworkTest(functionBlockList, multiStrokeList, parameterList, signalList);
            }

            // The scan ends as soon as either flag is set, and no single object can set both, so
            // at most one of them is true. The overlap flag can be set only when both are clear,
            // so errorText ends up with a single message.
            if (notConnectedObjects)
            {
                errorText = ResourceService.GetString("NotConnectedObjects");
            }

            if (doubleWriting)
            {
                errorText = ResourceService.GetString("DoubleWritten");
            }

            if (overlappingNetwork)
            {
                errorText = ResourceService.GetString("OverlappingNetworks");
            }

            return (!notConnectedObjects) && (!doubleWriting) && (!overlappingNetwork);
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void DoNotConnectedObjectsAndDoubleWritingTest(out bool notConnectedObjects, out bool doubleWriting, List<FunctionBlock> functionBlockList,
            List<MultiStroke> multiStrokeList, List<Signal> signalList, List<Parameter> parameterList, Int64 networkNumber, float safeNetworkTop, float safeNetworkBottom)
        {
            // Both flags are reset first, then the default layer is walked once. The walk ends at
            // the first unconnected object or duplicated output, and everything collected up to
            // that point stays in the lists.
            notConnectedObjects = false;
            doubleWriting = false;

            foreach (object obj in this.DefaultLayer)
            {
                Signal signal;
                FunctionBlock fb;
                GraphicNode graphicNode = obj as GraphicNode;

                if (graphicNode != null && graphicNode.NetworkNumber == networkNumber)
                {
                    fb = graphicNode as FunctionBlock;
                    signal = graphicNode as Signal;

                    if (signal != null)
                    {
                        // A plain signal with neither predecessors nor successors counts as not
                        // connected.
                        if (graphicNode.IBase.PredecessorList.Count == 0 && graphicNode.IBase.SuccessorList.Count == 0)
                        {
                            //open Lines are breaking the certification
                            notConnectedObjects = true;
                        }
                        else
                        {
                            // Only output signals are checked for duplicates, by matching name and
                            // type against the signals already collected, so an input may appear
                            // any number of times. Example: a second output named X in the same
                            // network sets doubleWriting and is not added.
                            if (signal.SignalData.SignalType == SignalType.Output)
                            {
                                for (Int32 x = 0; x < signalList.Count; x++)
                                {
                                    if (signalList[x].SignalName == signal.SignalName && signal.SignalData.SignalType == signalList[x].SignalData.SignalType)
                                    {
                                        //only one output writing is allowed
                                        doubleWriting = true;
                                    }
                                }
                            }
                            if (!doubleWriting)
                            {
                                signalList.Add(signal);
                            }
                        }
                    }
                    else if (graphicNode is DualSignal)
                    {
                        // For a dual signal, each inner signal must have at least one successor;
                        // predecessors are not checked. Inner signals are added until the first
                        // one without a successor is found.
                        foreach (object objDual in ((GoGroup)graphicNode))
                        {
                            Signal node = objDual as Signal;

                            if (node != null)
                            {
                                if (node.IBase.SuccessorList.Count == 0)
                                {
                                    //open Lines are breaking the certification
                                    notConnectedObjects = true;
                                }
                                if (!notConnectedObjects)
                                {
                                    signalList.Add(node);
                                }
                            }
                        }
                    }
                    else if (fb != null)
                    {
                        // Every function block is collected, and so is each of its parameters.
                        // Only parameters of a constant-variable block must be connected, on
                        // either side, to pass.
                        bool constantFunctionBlock = false;
                        if (fb.FunctionBlockData.BlockType == BlockType.ConstantVariable)
                        {
                            constantFunctionBlock = true;
                        }
                        functionBlockList.Add(fb);
                        //each TypeConstant has to be assigned
                        foreach (object parameter in ((GoGroup)graphicNode))
                        {
                            Parameter parameter1 = parameter as Parameter;
                            if (parameter1 != null)
                            {
                                if (constantFunctionBlock)
                                {
                                    if (parameter1.ParameterData.PredecessorList.Count == 0 && parameter1.ParameterData.SuccessorList.Count == 0)
                                    {
                                        //open Lines are breaking the certification
                                        notConnectedObjects = true;
                                    }
                                }
                                parameterList.Add(parameter1);
                            }
                        }
                    }
                }
                else
                {
                    // An object that is not a graphic node of this network is checked for being a
                    // line stroke. A stroke is collected when its top is above the first bound
                    // passed in and its bottom is below the second, with both comparisons strict.
                    MultiStroke multiStroke = obj as MultiStroke;
                    if (multiStroke != null)
                    {
                        if (multiStroke.Top > safeNetworkTop && multiStroke.Bottom < safeNetworkBottom)
                        {
                            multiStrokeList.Add(multiStroke);
                        }
                    }
                }
                // Both exits end the walk immediately, and the flag that caused the stop stays set
                // for the caller.
                if (notConnectedObjects)
                {
                    break;
                }
                else if (doubleWriting)
                {
                    return;
                }
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private bool DoOverlappingNetworkTest(List<FunctionBlock> functionBlockList, List<MultiStroke> multiStrokeList, List<Parameter> parameterList,
            List<Signal> signalList)
        {
            // Splits the collected objects into connected groups, works out each group's vertical
            // span, and reports overlap when a span intersects one recorded earlier. The input
            // lists are consumed as objects are assigned, so each object joins at most one group.
            bool overlappingNetwork = false;
            // sameNetwork is the worklist of function blocks waiting in the current group.
            // allGraphObjectsInSameNetwork holds object numbers of signals and parameters still to
            // visit, and safeNetworks holds the spans already accepted.
            List<FunctionBlock> sameNetwork = new List<FunctionBlock>();
            List<Int64> allGraphObjectsInSameNetwork = new List<Int64>();
            List<RectangleF> safeNetworks = new List<RectangleF>();

            // Each pass starts a new group from the first remaining function block and takes that
            // block's top and bottom as the initial span.
            while (!overlappingNetwork && functionBlockList.Count > 0)
            {
                sameNetwork.Add(functionBlockList[0]);
                float top = functionBlockList[0].Top;
                float bottom = functionBlockList[0].Bottom;
                functionBlockList.Remove(functionBlockList[0]);
                while (sameNetwork.Count > 0)
                {
                    //fb maybe there are two TypeConstants lifting the networksize and the first one is not lifting the size, last is the biggest
                    FunctionBlock fb = sameNetwork[0];
                    // The span only grows: a lower top or a higher bottom replaces the current
                    // value.
                    if (top > fb.Top)
                    {
                        top = fb.Top;
                    }
                    if (bottom < fb.Bottom)
                    {
                        bottom = fb.Bottom;
                    }
                    sameNetwork.Remove(fb);
                    //parameter->signal->multiStroke->signal-> parameter->signal->multiStroke etc
                    foreach (object parameterGoObject in fb)
                    {
                        Parameter parameter = parameterGoObject as Parameter;
                        // Only parameters still in parameterList are handled. Each is removed at
                        // once, so a parameter reached again later is ignored.
                        if (parameter != null && parameterList.Contains(parameter))
                        {
                            parameterList.Remove(parameter);
                            //look at the right side of the parameter(fb) to get the signals and multistrokes which are connected right to this fb parameter.
                            if (parameter.ParameterData.Connection != FPConnection.Left && parameter.ParameterData.SuccessorList.Count > 0)
                            {
                                for (Int32 i = 0; i < parameter.ParameterData.SuccessorList.Count; i++)
                                {
                                    if (!allGraphObjectsInSameNetwork.Contains(parameter.ParameterData.SuccessorList[i]))
                                    {
                                        allGraphObjectsInSameNetwork.Add(parameter.ParameterData.SuccessorList[i]);
                                    }
                                }

                                for (Int32 i = 0; i < multiStrokeList.Count; i++)
                                {
                                    if (multiStrokeList[i].IsConnectedToSourceObject(parameter.ParameterData.ObjNumber))
                                    {
                                        if (top > multiStrokeList[i].Top)
                                        {
                                            top = multiStrokeList[i].Top;
                                        }
                                        if (bottom < multiStrokeList[i].Bottom)
                                        {
                                            bottom = multiStrokeList[i].Bottom;
                                        }
                                        multiStrokeList.Remove(multiStrokeList[i]);
                                        break;
                                    }
                                }
                            }

                            //look at the left side of the parameter(fb) to get the signals and multistrokes which are connected left to this fb parameter.
                            if (parameter.ParameterData.Connection != FPConnection.Right && parameter.ParameterData.PredecessorList.Count > 0)
                            {
                                for (Int32 i = 0; i < parameter.ParameterData.PredecessorList.Count; i++)
                                {
                                    if (!allGraphObjectsInSameNetwork.Contains(parameter.ParameterData.PredecessorList[i]))
                                    {
                                        allGraphObjectsInSameNetwork.Add(parameter.ParameterData.PredecessorList[i]);
                                    }
                                }

                                for (Int32 i = 0; i < multiStrokeList.Count; i++)
                                {
                                    if (multiStrokeList[i].IsConnectedToDestinationObject(parameter.ParameterData.ObjNumber))
                                    {
                                        if (top > multiStrokeList[i].Top)
                                        {
                                            top = multiStrokeList[i].Top;
                                        }
                                        if (bottom < multiStrokeList[i].Bottom)
                                        {
                                            bottom = multiStrokeList[i].Bottom;
                                        }
                                        multiStrokeList.Remove(multiStrokeList[i]);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    //signal->multiStroke->signal->multiStroke->parameter etc
                    while (allGraphObjectsInSameNetwork.Count > 0)
                    {
                        //  1)start with signal
                        //  2)look for the connected multiStroke objects
                        //  3)look for the connected signals 
                        //  4)look for the connected multiStrokes of the found connected signals -> 3)
                        GraphicNode signalOrParam = this.GetGraphicNode(allGraphObjectsInSameNetwork[0]);
                        // The head of the queue is removed before it is handled. Numbers that
                        // resolve to no graphic node are dropped.
                        allGraphObjectsInSameNetwork.RemoveAt(0);
                        if (signalOrParam != null)
                        {
                            Signal sigColli = signalOrParam as Signal;

                            if (sigColli != null)
                            {
                                // A signal still unassigned widens the span and is removed from
                                // signalList. Its successors are queued only when it has more than
                                // one.
                                if (signalList.Contains(sigColli))
                                {
                                    signalList.Remove(sigColli);

                                    if (top > sigColli.Top)
                                    {
                                        top = sigColli.Top;
                                    }
                                    if (bottom < sigColli.Bottom)
                                    {
                                        bottom = sigColli.Bottom;
                                    }

                                    if (sigColli.SignalData.SuccessorList.Count > 1)
                                    {
                                        for (Int32 i = 0; i < sigColli.SignalData.SuccessorList.Count; i++)
                                        {
                                            if (!allGraphObjectsInSameNetwork.Contains(sigColli.SignalData.SuccessorList[i]))
                                            {
                                                allGraphObjectsInSameNetwork.Add(sigColli.SignalData.SuccessorList[i]);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                //parameter
                                Parameter parColli = signalOrParam as Parameter;

                                // A parameter reached through the graph pulls its parent function
                                // block into the current group if that block is still unassigned.
                                // The outer worklist loop then handles the block, which chains
                                // groups of blocks together.
                                if (parColli != null && parameterList.Contains(parColli))
                                {
                                    FunctionBlock fbColli = this.GetGraphicNode(parColli.ParameterData.Parent) as FunctionBlock;

                                    if (fbColli != null && functionBlockList.Contains(fbColli))
                                    {
                                        functionBlockList.Remove(fbColli);
                                        if (!sameNetwork.Contains(fbColli))
                                        {
                                            sameNetwork.Add(fbColli);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                //test if the complete area around the largest network is empty
                RectangleF networkArea = new RectangleF(0, top, 1, bottom - top + 1);

                // Spans are compared as rectangles one unit wide at X 0, so only vertical extent
                // counts. The height has 1 added, so spans within one unit of each other overlap.
                // Example: a group from 10 to 50 covers Y 10 up to 51; a later group starting at
                // 51 does not intersect it, but one starting at 50 does.
                for (Int32 i = 0; !overlappingNetwork && i < safeNetworks.Count; i++)
                {
                    if (networkArea.IntersectsWith(safeNetworks[i]))
                    {
                        overlappingNetwork = true;
                    }
                }
                // A span is recorded only when it did not overlap. The first overlap ends both
                // outer loops.
                if (!overlappingNetwork)
                {
                    safeNetworks.Add(networkArea);
                }
            }
            // Signals that were never reached from a function block are grouped among themselves,
            // together with their line strokes. Their spans are checked against the same recorded
            // list.
            while (!overlappingNetwork && signalList.Count > 0)
            {
                //MultiStrokes are not surrounded by the networks
                List<Signal> sigList = new List<Signal>();
                float top = signalList[0].Top, bottom = signalList[0].Bottom;

                sigList.Add(signalList[0]);
                signalList.RemoveAt(0);

                while (sigList.Count > 0)
                {
                    Signal sigRoot = sigList[0];

                    sigList.RemoveAt(0);
                    if (top > sigRoot.Top)
                    {
                        top = sigRoot.Top;
                    }
                    if (bottom < sigRoot.Bottom)
                    {
                        bottom = sigRoot.Bottom;
                    }

                    // At most one line stroke per signal is absorbed: the first that touches the
                    // signal's object number.
                    for (Int32 i = 0; i < multiStrokeList.Count; i++)
                    {
                        if (multiStrokeList[i].IsConnectedToObject(sigRoot.SignalData.ObjNumber))
                        {
                            if (top > multiStrokeList[i].Top)
                            {
                                top = multiStrokeList[i].Top;
                            }
                            if (bottom < multiStrokeList[i].Bottom)
                            {
                                bottom = multiStrokeList[i].Bottom;
                            }
                            multiStrokeList.RemoveAt(i);

                            break;
                        }
                    }
                    // Input signals lead on to their successors and output signals to their
                    // predecessors. Only signals still in signalList are followed, so each signal
                    // joins one group and the walk ends.
                    if (sigRoot.SignalType == SignalType.Input)
                    {
                        //input Signals inform their successors!
                        for (Int32 i = 0; i < sigRoot.SignalData.SuccessorList.Count; i++)
                        {
                            Signal sigSucc = this.GetGraphicNode(sigRoot.SignalData.SuccessorList[i]) as Signal;
                            if (sigSucc != null && signalList.Contains(sigSucc))
                            {
                                sigList.Add(sigSucc);
                                signalList.Remove(sigSucc);
                            }
                        }
                    }
                    if (sigRoot.SignalType == SignalType.Output)
                    {
                        //output Signals inform their predecessors!
                        for (Int32 i = 0; i < sigRoot.SignalData.PredecessorList.Count; i++)
                        {
                            Signal sigPred = this.GetGraphicNode(sigRoot.SignalData.PredecessorList[i]) as Signal;
                            if (sigPred != null && signalList.Contains(sigPred))
                            {
                                sigList.Add(sigPred);
                                signalList.Remove(sigPred);
                            }
                        }
                    }
                }
                //test if the complete area around the largest network is empty
                RectangleF networkArea = new RectangleF(0, top, 1, bottom - top + 1);

                for (Int32 i = 0; !overlappingNetwork && i < safeNetworks.Count; i++)
                {
                    if (networkArea.IntersectsWith(safeNetworks[i]))
                    {
                        overlappingNetwork = true;
                    }
                }
                if (!overlappingNetwork)
                {
                    safeNetworks.Add(networkArea);
                }
            }
            return overlappingNetwork;
        }

        internal bool AddCommentPossible(GraphicNode comParent)
        {
            // A comment is allowed only when the selection holds nothing but comments, line
            // strokes and the parent itself; an empty selection passes this part.
            bool add = true;

            foreach (GoObject selObj in MyGraphView.Selection)
            {
                if (!(selObj is Comment) && !(selObj is MultiStroke) && selObj != comParent)
                {
                    add = false;
                    break;
                }
            }

            if (add)
            {
                // The test point is the next grid position past the parent's bottom-right corner
                // plus one grid cell. Only its Y value is given to the safe network manager for
                // the drop check.
                PointF point1 = new PointF(GetNextHorizontalGridPosition(comParent.Right) + this.LineGridWidth, GetNextVerticalGridPosition(comParent.Bottom) + this.LineGridHeight);

                add = ActualSafeNetworkManager.IsDropAllowed(point1.Y);
            }

            return add;
        }

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "Used for DEBUG")]
        internal Int64 GetHelpID(string fullName)
        {
            // The resource key is the full name with _HELPID appended, looked up in IECResources.
            // A value that does not parse as Int64 leaves help at 0, because TryParse sets its out
            // value to zero on failure. Example: "Foo" reads the key "Foo_HELPID".
            Int64 help = 0;
            string helpid = ResourceService.GetString(fullName + "_HELPID", "IECResources");

            Int64.TryParse(helpid, out help);

            return help;
        }

        internal override void MarkIsSet(bool set)
        {
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal void CollectGridConnectionPointsAndArrange(GoSelection sel)
        {
            // Four tables map grid points to object numbers. The links tables hold unselected
            // objects and the lenks tables selected ones, each split into start (left) and end
            // (right) connection points. A point reported twice within one table goes into the
            // matching doppel queue, which later removes it, so only unique points take part in
            // matching.
            bool withoutSelected = true;
            Point point;
            Hashtable linksPointsstart = new Hashtable();
            Hashtable linksPointsend = new Hashtable();
            Hashtable lenksPointsstart = new Hashtable();
            Hashtable lenksPointsend = new Hashtable();
            Queue<Point> doppelPointsstart = new Queue<Point>();
            Queue<Point> doppelPointsend = new Queue<Point>();
            Queue<Point> doppelLenksPointsstart = new Queue<Point>();
            Queue<Point> doppelLenksPointsend = new Queue<Point>();

            // The three link queues are controller fields; clearing them first means they hold
            // only this call's matches.
            directLinks.Clear();
            rightShiftLinks.Clear();
            leftShiftLinks.Clear();

            foreach (GoObject go in this.DefaultLayer)
            {
                GraphicNode graphicNode = go as GraphicNode;
                if (graphicNode != null)
                {
                    bool typeFunctionBlock;
                    LinkType dir;
                    typeFunctionBlock = false;


                    // A node that reports its own left or right grid point is registered directly.
                    // Only when it reports neither are a function block's parameters registered in
                    // its place.
                    if (graphicNode.GetLeftGridCoordinatesConnectionPoint(out point, out dir))
                    {
                        // The boxed Point keys compare by value, so two objects at the same grid
                        // cell collide in the table.
                        if (sel.Contains(go))
                        {
                            if (lenksPointsstart.Contains(point))
                            {
                                if (!doppelLenksPointsstart.Contains(point))
                                {
                                    doppelLenksPointsstart.Enqueue(point);
                                }
                            }
                            else
                            {
                                lenksPointsstart.Add(point, graphicNode.ObjectNumber);
                            }
                        }
                        else
                        {
                            if (linksPointsstart.Contains(point))
                            {
                                if (!doppelPointsstart.Contains(point))
                                {
                                    doppelPointsstart.Enqueue(point);
                                }
                            }
                            else
                            {
                                linksPointsstart.Add(point, graphicNode.ObjectNumber);
                            }
                        }
                        typeFunctionBlock = true;
                    }

                    if (graphicNode.GetRightGridCoordinatesConnectionPoint(out point, out dir))
                    {
                        if (sel.Contains(go))
                        {
                            if (lenksPointsend.Contains(point))
                            {
                                if (!doppelLenksPointsend.Contains(point))
                                {
                                    doppelLenksPointsend.Enqueue(point);
                                }
                            }
                            else
                            {
                                lenksPointsend.Add(point, graphicNode.ObjectNumber);
                            }
                        }
                        else
                        {
                            if (linksPointsend.Contains(point))
                            {
                                if (!doppelPointsend.Contains(point))
                                {
                                    doppelPointsend.Enqueue(point);
                                }
                            }
                            else
                            {
                                linksPointsend.Add(point, graphicNode.ObjectNumber);
                            }
                        }
                        typeFunctionBlock = true;
                    }
                    if (!typeFunctionBlock)
                    {
                        FunctionBlock functionBlock = graphicNode as FunctionBlock;

                        if (functionBlock != null)
                        {
                            if (sel.Contains(go))
                            {
                                foreach (object obj in functionBlock)
                                {
                                    Parameter parameter1 = obj as Parameter;
                                    if (parameter1 != null)
                                    {
                                        if (parameter1.GetLeftGridCoordinatesConnectionPoint(out point, out dir))
                                        {
                                            if (lenksPointsstart.Contains(point))
                                            {
                                                if (!doppelLenksPointsstart.Contains(point))
                                                {
                                                    doppelLenksPointsstart.Enqueue(point);
                                                }
                                            }
                                            else
                                            {
                                                lenksPointsstart.Add(point, parameter1.ObjectNumber);
                                            }
                                        }
                                        if (parameter1.GetRightGridCoordinatesConnectionPoint(out point, out dir))
                                        {
                                            if (lenksPointsend.Contains(point))
                                            {
                                                if (!doppelLenksPointsend.Contains(point))
                                                {
                                                    doppelLenksPointsend.Enqueue(point);
                                                }
                                            }
                                            else
                                            {
                                                lenksPointsend.Add(point, parameter1.ObjectNumber);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                foreach (object obj in functionBlock)
                                {
                                    Parameter parameter1 = obj as Parameter;
                                    if (parameter1 != null)
                                    {
                                        // An unselected block with a selected parameter stops the
                                        // whole scan. withoutSelected becomes false, the outer
                                        // loop breaks, the tables are cleared, and nothing is
                                        // queued or moved.
                                        if (sel.Contains(parameter1))
                                        {
                                            withoutSelected = false;
                                        }
                                        else
                                        {
                                            if (parameter1.GetLeftGridCoordinatesConnectionPoint(out point, out dir))
                                            {
                                                if (linksPointsstart.Contains(point))
                                                {
                                                    if (!doppelPointsstart.Contains(point))
                                                    {
                                                        doppelPointsstart.Enqueue(point);
                                                    }
                                                }
                                                else
                                                {
                                                    linksPointsstart.Add(point, parameter1.ObjectNumber);
                                                }
                                            }
                                            if (parameter1.GetRightGridCoordinatesConnectionPoint(out point, out dir))
                                            {
                                                if (linksPointsend.Contains(point))
                                                {
                                                    if (!doppelPointsend.Contains(point))
                                                    {
                                                        doppelPointsend.Enqueue(point);
                                                    }
                                                }
                                                else
                                                {
                                                    linksPointsend.Add(point, parameter1.ObjectNumber);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (!withoutSelected)
                {
                    break;
                }
            }

            if (!withoutSelected)
            {
                linksPointsstart.Clear();
                linksPointsend.Clear();
                lenksPointsstart.Clear();
                lenksPointsend.Clear();
                return;
            }

            // Ambiguous points are removed only after every object is registered, so a point
            // reported three times is removed once and does not come back.
            foreach (Point p in doppelLenksPointsstart)
            {
                lenksPointsstart.Remove(p);
            }

            foreach (Point p in doppelPointsstart)
            {
                linksPointsstart.Remove(p);
            }

            foreach (Point p in doppelLenksPointsend)
            {
                lenksPointsend.Remove(p);
            }

            foreach (Point p in doppelPointsend)
            {
                linksPointsend.Remove(p);
            }

            bool stop = false;
            // The first pass pairs unselected end points with selected start points. Equal points
            // with an allowed connection go to directLinks. Otherwise, if the selected start lies
            // one column left of the unselected end, the pair becomes a right-shift candidate.
            // Example: unselected end (5,3) and selected start (4,3) give 4 + 1 = 5, a right-shift
            // link.
            foreach (object obj1 in linksPointsend.Keys)
            {
                foreach (object obj2 in lenksPointsstart.Keys)
                {
                    // Both link objects are rebuilt for every pair from the table values. The end
                    // side takes its node's right link direction and the start side its left one.
                    LinkObject alinks = new LinkObject();
                    LinkObject li2 = new LinkObject();
                    li2.objNumber = (long)lenksPointsstart[obj2];
                    GraphicNode graphicNode2 = GetGraphicNode(li2.objNumber);
                    li2.IObject = graphicNode2.IBase;
                    li2.direction = graphicNode2.LeftLinkDirection;
                    alinks.objNumber = (long)linksPointsend[obj1];
                    GraphicNode graphicNode1 = this.GetGraphicNode(alinks.objNumber);
                    alinks.IObject = graphicNode1.IBase;
                    alinks.direction = graphicNode1.RightLinkDirection;
                    if ((Point)obj1 == (Point)obj2)
                    {
                        if (this.IsLinkObjectsConnectionAllowed(alinks, li2, true, false))
                        {
                            // stop is shared by both passes. Once a direct link is found, later
                            // pairs are no longer taken as shift candidates, but shift links
                            // queued before it remain.
                            stop = true;
                            directLinks.Enqueue(new AutoLinks(alinks, li2));
                        }
                    }
                    else
                        if (!stop)
                        {
                            point = (Point)obj2;
                            point.X += 1;
                            if ((Point)obj1 == point)
                            {
                                if (IsLinkObjectsConnectionAllowed(alinks, li2, true, false))
                                {
                                    rightShiftLinks.Enqueue(new AutoLinks(alinks, li2));
                                }
                            }
                        }
                }
            }
            // The second pass mirrors the first: unselected start points against selected end
            // points. A selected end one column right of the unselected start gives a left-shift
            // candidate. Example: selected end (6,3) minus one equals unselected start (5,3).
            foreach (object obj1 in linksPointsstart.Keys)
            {
                foreach (object obj2 in lenksPointsend.Keys)
                {
                    LinkObject alinks = new LinkObject();
                    LinkObject li2 = new LinkObject();
                    li2.objNumber = (long)linksPointsstart[obj1];
                    GraphicNode graphicNode2 = this.GetGraphicNode(li2.objNumber);
                    li2.IObject = graphicNode2.IBase;
                    li2.direction = graphicNode2.LeftLinkDirection;
                    alinks.objNumber = (long)lenksPointsend[obj2];
                    GraphicNode graphicNode1 = this.GetGraphicNode(alinks.objNumber);
                    alinks.IObject = graphicNode1.IBase;
                    alinks.direction = graphicNode1.RightLinkDirection;
                    if ((Point)obj2 == (Point)obj1)
                    {
                        if (this.IsLinkObjectsConnectionAllowed(alinks, li2, true, false))
                        {
                            stop = true;
                            directLinks.Enqueue(new AutoLinks(alinks, li2));
                        }
                    }
                    else
                        if (!stop)
                        {
                            point = (Point)obj2;
                            point.X -= 1;
                            if ((Point)obj1 == point)
                            {
                                if (this.IsLinkObjectsConnectionAllowed(alinks, li2, true, false))
                                {
                                    leftShiftLinks.Enqueue(new AutoLinks(alinks, li2));
                                }
                            }
                        }
                }
            }
            // The selection moves only when no direct link was found. A right-shift candidate
            // takes precedence over a left-shift one. Each moves every selected object except
            // parameters by one LineGridWidth.
            if (directLinks.Count == 0)
            {
                if (rightShiftLinks.Count > 0)
                {
                    foreach (GoObject obj in sel)
                    {
                        if (!(obj is Parameter))
                        {
                            PointF point1 = obj.Location;
                            point1.X += this.LineGridWidth;
                            obj.Location = point1;
                        }
                    }
                }
                else
                    if (leftShiftLinks.Count > 0)
                    {
                        foreach (GoObject obj in sel)
                        {
                            if (!(obj is Parameter))
                            {
                                PointF point1 = obj.Location;
                                point1.X -= this.LineGridWidth;
                                obj.Location = point1;
                            }
                        }
                    }
            }
        }

        private bool CanSplitSafeNetwork()
        {
            bool splittingPossible = false;
            // Splitting is judged at the last input point, in the band between the grid lines just
            // above and just below it.
            PointF docPoint = this.MyGraphView.LastInput.DocPoint;
            float nextLinePosition = this.GetNextVerticalGridPosition(docPoint.Y);

            float gridPositionUp, gridPositionDown;
            // Example with GridHeight 10: a click at Y 47 whose next grid position is 50 gives a
            // band from 40 to 50. If the returned position were 40, below the click, the band
            // would be 40 to 50 as well.
            if (nextLinePosition < docPoint.Y)
            {
                gridPositionUp = nextLinePosition;
                gridPositionDown = nextLinePosition + this.GridHeight;
            }
            else
            {
                gridPositionDown = nextLinePosition;
                gridPositionUp = nextLinePosition - this.GridHeight;
            }

            SafeNetwork selectedNetwork = ActualSafeNetworkManager.GetNetworkFromVertPos(docPoint.Y);

            // Only an existing network that is unlocked, uncertified and not the bottom one may be
            // split. Otherwise the result stays false without scanning.
            if ((selectedNetwork != null) && (!selectedNetwork.Locked) && (!selectedNetwork.Certified) && (!selectedNetwork.IsSafeNetworkBottom))
            {
                splittingPossible = true;
                foreach (object obj in (this.DefaultLayer))
                {
                    GraphicNode graphicNode = obj as GraphicNode;

                    // test if there is a GraphicNode transecting the split position
                    if (graphicNode != null)
                    {
                        // Any graphic node whose vertical extent reaches into the band blocks the
                        // split. Example: a band from 40 to 50 and a node from 45 to 55 pass both
                        // tests (55 > 40, 45 < 50), so splitting is refused.
                        if (graphicNode.Bottom > gridPositionUp && graphicNode.Top < gridPositionDown)
                        {
                            splittingPossible = false;
                            break;
                        }
                    }
                    else
                    {
                        // see if there is a multistroke transecting the split position
                        MultiStroke multistroke = obj as MultiStroke;
                        if (multistroke != null)
                        {
                            // Line strokes are tested against the same band, so a stroke crossing
                            // the split line also blocks the split.
                            if (multistroke.Bottom > gridPositionUp && multistroke.Top < gridPositionDown)
                            {
                                splittingPossible = false;
                                break;
                            }
                        }
                    }
                }
            }

            return splittingPossible;
        }

        internal bool CanDeleteSafeNetwork(SafeNetwork sNw)
        {
            // Whether a network may be deleted is decided entirely by the safe network manager.
            return this.ActualSafeNetworkManager.IsDeleteNetworkAllowed(sNw);
        }

        internal bool CanMergeSafeNetwork(SafeNetwork sNw)
        {
            // Merge permission is likewise left to the safe network manager.
            return this.ActualSafeNetworkManager.IsMergeNetworkAllowed(sNw);
        }

        #endregion
    }
    #endregion
}
