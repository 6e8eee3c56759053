/*
 * Keeps the layout of a safety-logic network in order when objects are replaced, moved, placed or
 * connected. When a function block is replaced or grows, GetSpaceRightForReplaceFB and
 * GetSpaceBelowForReplaceFB push the overlapped nodes right or down in repeated waves, and they
 * shift nodes again when they would straddle a printed page border. As nodes move, their bounds go
 * to AddOverlappedStrokesToReRoute and their object numbers go to PutConnectedMSintoMSList, so a
 * later ReRouteMultiStrokes pass can redraw the strokes attached to them. Other helpers carry over
 * a replaced object's comments through a dialog and search grid rectangles for a free placement
 * spot. The rest run queued auto connections, move nodes by grid steps and check whether two link
 * endpoints may be joined, giving a help string when they may not.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Windows.Forms;

using Northwoods.Go;

using Syritia.GraphicData;
using Syritia.GraphicData.Internal;
using GraphicResources.Dialogs;
using Syritia.ST.Graphic.GraphicEditorBase;
using Syritia.ST.AFIntegration;
using Syritia.UtlCLibServiceProvider;

#endregion

#pragma warning disable 1570 //xml comment

namespace Syritia.ST.Graphic.GraphicSafeEditor {
    #region Class SafeEditorController

    ///<summary>
    ///SafeEditorController handles the testbench for SafeLogic editor.
    ///</summary>
    internal partial class SafeEditorController: EditController, IPouInfoClient, IVarDataInfoClient, IGeInfoClient, INetGETestClient {

        #region Manager specific methods

        #region Replace FB methods

        /// <summary>
        /// Pushes every node that overlaps replaceFBArea to the right, then pushes whatever those
        /// moved nodes now overlap, and repeats until a round moves nothing. The return value is
        /// true when the list is null or a null entry was met, and false otherwise. Reaching the
        /// end does not mean that any node moved.
        /// </summary>
        internal bool GetSpaceRightForReplaceFB(List<GraphicNode> netWorkObjects, RectangleF replaceFBArea, float verticalExtension) {
            bool isMissingReference = false;

            if (netWorkObjects == null) {
                isMissingReference = true;
            }
            else {
                // Maps each node to move onto the boxed float distance it must travel right. When
                // a node is hit more than once in the same round, it keeps the largest distance.
                Hashtable affectedObjects = new Hashtable();
                // Holds the non-comment nodes moved in the current round. Only these act as
                // obstacles in the next round, so a moved comment never pushes anything further.
                List<GraphicNode> realObjects = new List<GraphicNode>();

                //Correct replace area height, if necessary
                if (verticalExtension > 0) replaceFBArea.Height -= verticalExtension;

                foreach (GraphicNode testObject in netWorkObjects) {
                    if (testObject != null) {
                        // A comment is tested only when IBase.Parent is 0. Comments attached to
                        // another object are not pushed on their own here.
                        if (!(testObject is Comment) || testObject.IBase.Parent == 0) TestNodeForMoveRight(replaceFBArea, testObject, affectedObjects);
                    }
                    else isMissingReference = true;
                }

                GraphicNode gn;

                // Each pass of this loop is one wave. First it moves this wave's nodes, then it
                // gathers the next wave by testing each moved node's new bounds against every
                // network object. It stops once no overlap is left.
                while (affectedObjects.Count > 0) {
                    realObjects.Clear();
                    #region Move objects to right

                    foreach (object obj in affectedObjects.Keys) {
                        gn = obj as GraphicNode;
                        if (gn != null) {
                            // The distance comes from TestNodeForMoveRight and already includes
                            // one GridWidth of gap and any extra shift needed to clear a vertical
                            // page border.
                            gn.Location = new PointF(((GraphicNode)obj).Location.X + (float)affectedObjects[obj], ((GraphicNode)obj).Location.Y);
                            if (!(gn is Comment)) {
                                // The Contains check keeps the next wave from testing the same
                                // node twice. The strokes overlapped at the new bounds, and the
                                // strokes connected to the node and to each sub-node it
                                // enumerates, are queued for rerouting.
                                if (!realObjects.Contains(gn)) realObjects.Add(gn);
                                AddOverlappedStrokesToReRoute(gn.Bounds);
                                PutConnectedMSintoMSList(gn.ObjectNumber, true, true);
                                foreach (object subObj in gn) {
                                    GraphicNode subGn = subObj as GraphicNode;
                                    if (subGn != null) {
                                        PutConnectedMSintoMSList(subGn.ObjectNumber, true, true);
                                    }
                                }
                            }
                        }
                        else {
                            isMissingReference = true;
                        }
                    }
                    #endregion

                    // Clearing happens only after the moves are applied, because the same table
                    // then collects the distances for the next wave.
                    affectedObjects.Clear();
                    foreach (GraphicNode testRealObject in realObjects) {
                        if (testRealObject != null) {
                            foreach (GraphicNode testAllObject in netWorkObjects) {
                                if (testAllObject != null) {
                                    // A node is never tested against itself. Otherwise every moved
                                    // node would overlap its own bounds and the loop would never
                                    // end.
                                    if (testRealObject != testAllObject) TestNodeForMoveRight(testRealObject.Bounds, testAllObject, affectedObjects);
                                }
                                else isMissingReference = true;
                            }
                        }
                        else isMissingReference = true;
                    }
                }
            }

            return isMissingReference;
        }

        // Vertically extends a FB
        internal bool GetSpaceBelowForReplaceFB(IList<GraphicNode> netWorkObjects, RectangleF replaceFBArea, float verticalExtension) {
            bool isMissingReference = false;

            if (netWorkObjects == null) isMissingReference = true;
            else {
                // This is the block's bottom edge before it grows. Every node whose top is at or
                // below this line is moved.
                float moveTopPosition = replaceFBArea.Bottom - verticalExtension;

                #region Check space below, if there's enough place for a FB with usual heights

                // This is the largest overlap found so far between the grown block and a node
                // below it, capped at verticalExtension. If no node lies in the band, it stays 0
                // and nothing moves.
                float availableVerticalExtension = 0;

                foreach (GraphicNode otherGraphicNode in netWorkObjects) {
                    // The band is limited horizontally to the block's width and vertically to the
                    // range from the old bottom down to the new bottom. Comments are ignored.
                    if ((otherGraphicNode != null) &&
                        (!(otherGraphicNode is Comment)) &&
                        (otherGraphicNode.Left <= replaceFBArea.Right) &&
                        (otherGraphicNode.Right >= replaceFBArea.Left) &&
                        (otherGraphicNode.Top >= moveTopPosition) &&
                        (otherGraphicNode.Top <= replaceFBArea.Bottom))
                    {
                        float actTop = TruncateToGridHeightMultiple(otherGraphicNode.Top);

                        // A top that already sits on a grid line is stepped back one GridHeight,
                        // so the node gets a full grid line of clearance.
                        if (actTop == otherGraphicNode.Top) actTop -= GridHeight;

                        // For example, bottom 300 and extension 60 give moveTop 240. A node whose
                        // actTop is 260 needs 60 - (260 - 240) = 40 of room, and 40 becomes the
                        // new maximum when it is larger.
                        if (availableVerticalExtension < (verticalExtension - (actTop - moveTopPosition)))
                            availableVerticalExtension = (verticalExtension - (actTop - moveTopPosition));
                    }

                    // Once the full extension is needed, no other node can raise it, so the scan
                    // stops early.
                    if (availableVerticalExtension >= verticalExtension) {
                        availableVerticalExtension = verticalExtension;
                        break;
                    }
                }

                verticalExtension = availableVerticalExtension;
                #endregion

                #region Vertically extend FB

                if (verticalExtension > 0) {
                    SortedList<float, GraphicNode> movedNodes = new SortedList<float, GraphicNode>();

                    // Used both to move the following network down when the shifted nodes would
                    // reach it, and as a required argument of MoveObjectsDown.
                    SafeNetwork nextSafeNetwork = ActualSafeNetworkManager.GetNetworkBelowVertPos(moveTopPosition);

                    if (nextSafeNetwork == null) isMissingReference = true;

                    // First path - relocate all affected objects and search for other objects lying on page borders or
                    // overlapping next networks.
                    if (!isMissingReference) {
                        // The first pass moves every node at or below moveTopPosition by the
                        // needed extension. It also queues their strokes and connections for
                        // rerouting and fills movedNodes keyed by top coordinate.
                        isMissingReference = MoveObjectsDown(moveTopPosition, netWorkObjects, movedNodes, nextSafeNetwork, verticalExtension, true);

                        #region Search for objects, lying on page borders and horizontal shift them

                        // Each pass of this loop finds the topmost moved node that straddles a
                        // horizontal page border. Everything from that node's top down is shifted
                        // by the overlap, and the loop repeats with the nodes moved in that pass.
                        // It ends when no moved node straddles a border, because the distance then
                        // stays 0 and movedNodes has been emptied.
                        while ((!isMissingReference) && (movedNodes.Count > 0)) {
                            float additionalVerticalMoveDistance = 0;

                            // movedNodes is a SortedList keyed by top, so the nodes are visited
                            // from top to bottom and the first border hit is the highest one.
                            foreach (GraphicNode otherGraphicNode in movedNodes.Values) {
                                if ((otherGraphicNode != null) && (LiesOnHorizontalPageBorder(otherGraphicNode.Top, otherGraphicNode.Bottom, ref additionalVerticalMoveDistance))) {
                                    moveTopPosition = otherGraphicNode.Top;
                                    break;
                                }
                            }

                            movedNodes.Clear();

                            // Later passes use firstPath false, so no connection lists are
                            // rebuilt. Those were already queued for every affected node in the
                            // first pass.
                            if (additionalVerticalMoveDistance > 0) isMissingReference = MoveObjectsDown(moveTopPosition, netWorkObjects, movedNodes, nextSafeNetwork, additionalVerticalMoveDistance, false);
                        }
                        #endregion
                    }

                }
                #endregion
            }

            return isMissingReference;
        }

        /// <summary>
        /// Shifts every node whose top is at or below moveTopPosition down by moveDistance. Free
        /// comments are included, meaning those whose Parent is null. The following network is
        /// moved down as well when a node would reach it. Moved non-comment nodes are recorded in
        /// movedNodes, and the return value is true when an argument or a list entry is null.
        /// </summary>
        internal bool MoveObjectsDown(float moveTopPosition, IList<GraphicNode> netWorkObjects, SortedList<float, GraphicNode> movedNodes, SafeNetwork nextSafeNetwork, float moveDistance, bool firstPath) {
            bool isMissingReference = false;

            if (netWorkObjects == null || movedNodes == null || nextSafeNetwork == null) isMissingReference = true;
            else {
                // The caller's list is emptied first, so on return it holds only the nodes moved
                // by this call.
                movedNodes.Clear();

                foreach (GraphicNode otherGraphicNode in netWorkObjects) {
                    bool isComment = otherGraphicNode is Comment;

                    if ((otherGraphicNode != null) &&
                        ((!isComment) || (otherGraphicNode.Parent == null))) {

                        if (otherGraphicNode.Top >= moveTopPosition) {

                            //Move vertical network, if necessary
                            if (otherGraphicNode.Bottom + moveDistance >= nextSafeNetwork.Top) ActualSafeNetworkManager.MoveNetworkVertical(nextSafeNetwork, moveDistance, null, true);

                            otherGraphicNode.Location = new PointF(otherGraphicNode.Location.X, otherGraphicNode.Location.Y + moveDistance);

                            if (!isComment) {
                                AddOverlappedStrokesToReRoute(otherGraphicNode.Bounds);

                                if (firstPath || otherGraphicNode.Top > moveTopPosition) {
                                    // Nodes are keyed by their new top coordinate. When two share
                                    // a top, the taller one is kept, so a border test on that
                                    // entry covers the larger extent.
                                    if (movedNodes.Keys.Contains(otherGraphicNode.Top)) {
                                        if (movedNodes[otherGraphicNode.Top] != null && movedNodes[otherGraphicNode.Top].Height < otherGraphicNode.Height) {
                                            movedNodes[otherGraphicNode.Top] = otherGraphicNode;
                                        }
                                    }
                                    else {
                                        movedNodes.Add(otherGraphicNode.Top, otherGraphicNode);
                                    }
                                }

                                //For second or more passes (i.e. "firstPath == false") there shouldn't be any execution of the upcoming block of code ...
                                if (firstPath) {
                                    PutConnectedMSintoMSList(otherGraphicNode.ObjectNumber, true, true);
                                    foreach (object subObj in otherGraphicNode) {
                                        GraphicNode subGn = subObj as GraphicNode;
                                        if (subGn != null) {
                                            PutConnectedMSintoMSList(subGn.ObjectNumber, true, true);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (otherGraphicNode == null) {
                        isMissingReference = true;
                    }
                }

            }

            return isMissingReference;
        }

        /// <summary>
        /// Records how far testNode must move right to clear testRect, if the two overlap. The
        /// horizontal test is strict on the right side of the node, so a node whose right edge
        /// touches the rectangle's left edge is not counted. Null arguments are ignored.
        /// </summary>
        private void TestNodeForMoveRight(RectangleF testRect, GraphicNode testNode, Hashtable affectedObjects) {
            if ((testNode != null) &&
                (affectedObjects != null) &&
                (testNode.Left <= testRect.Right &&
                 testNode.Right > testRect.Left &&
                 testNode.Top <= testRect.Bottom &&
                 testNode.Bottom >= testRect.Top)) {
                // This places the node's left edge one GridWidth to the right of the rectangle.
                // For example, rect.Right 200, node.Left 150 and GridWidth 10 give 60, so the
                // node's left edge moves to 210.
                float moveDistance = testRect.Right - testNode.Left + GridWidth;
                float additionalHorizontalMoveDistance = 0;

                // The page border test uses the position after the move. If that position
                // straddles a vertical border, the extra overlap is added so the node lands
                // entirely on the next page.
                if (LiesOnVerticalPageBorder(testNode.Left + moveDistance, testNode.Right + moveDistance, ref additionalHorizontalMoveDistance)) moveDistance = moveDistance + additionalHorizontalMoveDistance;

                if (!affectedObjects.ContainsKey(testNode)) affectedObjects.Add(testNode, moveDistance);
                else {
                    if ((float)affectedObjects[testNode] < moveDistance) affectedObjects[testNode] = moveDistance;
                }
            }
        }

        #endregion

        #region Method for handling page borders

        /// <summary>
        /// Runs both border tests even when the first one already matched, so both overlap outputs
        /// can be filled in the same call. It returns true if either border is crossed. For a null
        /// node it returns false and leaves the outputs unchanged.
        /// </summary>
        private bool LiesObjectOnPageBorder(GraphicNode node, ref float horizontalOverlap, ref float verticalOverlap) {
            bool result = false;

            if (node != null) {
                if (LiesOnVerticalPageBorder(node.Left, node.Right, ref horizontalOverlap)) result = true;

                if (LiesOnHorizontalPageBorder(node.Top, node.Bottom, ref verticalOverlap)) result = true;
            }
            return result;
        }

        /// <summary>
        /// Vertical page borders sit half a grid width before each multiple of the page width. The
        /// first border that lies strictly between left and right is reported. horizontalOverlap is
        /// the shift that puts the left edge on the next page multiple. For example, width 800 and
        /// GridWidth 10 put the border at 795, and left 780 with right 820 gives 795 - 780 + 5 =
        /// 20, so the left edge moves to 800. The overlap is written only when the method returns
        /// true.
        /// </summary>
        private bool LiesOnVerticalPageBorder(float left, float right, ref float horizontalOverlap) {
            bool result = false;

            for (float connectionVertical = PageLayoutSourceSize.Width - GridWidth / 2; connectionVertical < right; connectionVertical += PageLayoutSourceSize.Width) {
                if (connectionVertical > left) {
                    result = true;
                    horizontalOverlap = connectionVertical - left + GridWidth / 2;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Horizontal page borders sit at each multiple of the page height. The first border
        /// strictly between top and bottom is reported, with verticalOverlap being the shift that
        /// puts the top on that border. For example, height 1000 with top 980 and bottom 1040 gives
        /// 20. A node that merely touches a border is not reported.
        /// </summary>
        private bool LiesOnHorizontalPageBorder(float top, float bottom, ref float verticalOverlap) {
            bool result = false;

            for (float connectionHorizontal = PageLayoutSourceSize.Height; connectionHorizontal < bottom; connectionHorizontal += PageLayoutSourceSize.Height) {
                if (connectionHorizontal > top) {
                    result = true;
                    verticalOverlap = connectionHorizontal - top;
                    break;
                }
            }
            return result;
        }

        #endregion

        #region object comments handling

        /// <summary>
        /// Carries the object comments of a replaced object over to its replacement, after the user
        /// chooses what to do in the ObjectComments dialog. Comments flagged as signal descriptions
        /// are never touched. It returns true right away when there are no such comments, and false
        /// when either object is null, when the dialog is cancelled or when a comment has no
        /// matching target. On cancel it sets aborted and shows a message.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions")]
        internal bool HandleObjectComments(GraphicNode oldObject, GraphicNode newObject, ref bool aborted) {
            bool result = false;
            bool containsObjectComments = false;
            aborted = false;

            if (oldObject != null && newObject != null) {

                // Index 0 is always the old object. For a DualSignal with both channels present,
                // index 1 is ChannelOne and index 2 is ChannelTwo. The transfer loop below depends
                // on this order to send each comment to the matching part of the new object.
                List<GraphicNode> containerList = new List<GraphicNode>();
                containerList.Add(oldObject);

                if (oldObject is DualSignal) {
                    DualSignal oldSignal = (oldObject as DualSignal);
                    if (oldSignal.ChannelOne != null && oldSignal.ChannelTwo != null) {
                        containerList.Add(oldSignal.ChannelOne);
                        containerList.Add(oldSignal.ChannelTwo);
                    }
                }

                foreach (GraphicNode gn in containerList) {
                    if (gn != null) {
                        foreach (long childObj in gn.IBase.ChildList) {
                            Comment tempComment = GetGraphicNode(childObj) as Comment;
                            if (tempComment != null && !tempComment.CommentData.IsSignalDescription) {
                                containsObjectComments = true;
                                break;
                            }
                        }
                    }
                    if (containsObjectComments) break;
                }


                // When nothing needs deciding, no dialog is shown and aborted stays false.
                if (!containsObjectComments) return true;
                else {
                    ObjectComments objCommDia = new ObjectComments();
                    if (DialogResult.OK == objCommDia.ShowDialog()) {
                        result = true;
                        for (int containerNo = 0; containerNo < containerList.Count; containerNo++) {
                            GraphicNode gn = containerList[containerNo];
                            // Comments are collected during the scan of ChildList, and removal is
                            // put off until that scan is over.
                            List<GraphicNode> replacedCommentList = new List<GraphicNode>();
                            if (gn != null) {
                                foreach (long childObj in gn.IBase.ChildList) {
                                    Comment oldComment = GetGraphicNode(childObj) as Comment;
                                    if (oldComment != null && !oldComment.CommentData.IsSignalDescription) {
                                        replacedCommentList.Add(oldComment);
                                        if (objCommDia.KeepComments) {
                                            // Comments move by position in the list. A comment
                                            // from index 0 goes to newObject, and comments from
                                            // indexes 1 and 2 go to the matching channel of the
                                            // new DualSignal. If the new object is not a
                                            // DualSignal or lacks that channel, result becomes
                                            // false but the loop still goes on.
                                            if (containerNo == 0) {
                                                newObject.AddCommentForReplacedObject(oldComment);
                                            }
                                            else if (containerNo < 3) {
                                                DualSignal newSignal = newObject as DualSignal;
                                                if (newSignal != null) {
                                                    if (containerNo == 1) {
                                                        if (newSignal.ChannelOne != null) {
                                                            newSignal.ChannelOne.AddCommentForReplacedObject(oldComment);
                                                        }
                                                        else result = false;
                                                    }
                                                    else if (containerNo == 2) {
                                                        if (newSignal.ChannelTwo != null) {
                                                            newSignal.ChannelTwo.AddCommentForReplacedObject(oldComment);
                                                        }
                                                        else result = false;
                                                    }
                                                    else result = false;
                                                }
                                                else result = false;
                                            }
                                            else result = false;
                                        }
                                    }
                                }

                                // When DeleteComments is set, the collected comments are left
                                // attached to the old object here. Otherwise they are detached
                                // from it and deselected. When they are not kept either,
                                // IBase.Parent is reset to 0 so they no longer belong to any
                                // object.
                                if (!objCommDia.DeleteComments) {
                                    foreach (GraphicNode oldComment in replacedCommentList) {
                                        if (oldComment != null) {
                                            gn.RemoveComment(oldComment.ObjectNumber);
                                            MyView.Selection.Remove(oldComment);
                                            if (!objCommDia.KeepComments) {
                                                oldComment.IBase.Parent = 0;
                                            }
                                        }
                                    }
                                }
                            }
                            else result = false;
                        }
                    }
                    else {
                        aborted = true;
                        // aborted lets the caller tell a user cancel apart from other false
                        // results.
                        MessageBox.Show(MyGraphView, ResourceService.GetString("ReplaceAborted"), GetProductName(), MessageBoxButtons.OK);
                    }
                }
            }
            else result = false;

            return result;
        }

        #endregion

        #region Place Objects

        /// <summary>
        /// Searches for a free grid rectangle. It first walks testRectangleList in order and
        /// returns the index of the first entry that lies inside testArea and passes
        /// IsRectangleFreeForPlacement. When the list is used up, it grows the list breadth-first
        /// by appending grid-step neighbours of existing entries and goes on testing. It returns -1
        /// when no entry is left to expand. The list is changed in place, and it must hold at least
        /// one rectangle because index 0 is read unchanged.
        /// </summary>
        private int PlaceObject(List<Rectangle> testRectangleList, List<Rectangle> layerRectangleList, Rectangle testArea, GraphicDirection startDir, int vertDiff) {
            // The horizontal step is LineGridWidthFactor converted to int. vertDiff is the
            // caller's vertical step. The signs of both are flipped below to reach neighbours on
            // both sides.
            int horDiff = Convert.ToInt32(LineGridWidthFactor);
            bool notFound = true;
            int testRecNo = 0;
            // This is the index of the next entry whose neighbours have not been added yet. It
            // moves forward separately from testRecNo, which gives the expansion its breadth-first
            // order.
            int addTestRecNo = testRecNo;
            Rectangle testRec;

            do {
                notFound = true;
                testRec = testRectangleList[testRecNo];
                #region Suche
                // The loop ends only when this test passes. Advancing to the next entry or adding
                // new entries sets notFound to false, and that keeps the outer loop running.
                if (!testArea.Contains(testRec) || !IsRectangleFreeForPlacement(testRec, layerRectangleList)) {

                    #region Nachrücken
                    if (testRecNo + 1 < testRectangleList.Count) {
                        testRecNo++;
                        notFound = false;
                    }//if
                    #endregion

                    #region Ausweiten
                    else {
                        do {

                            // Every entry has been expanded without producing a new rectangle
                            // inside testArea, so no place can be found.
                            if (addTestRecNo >= testRectangleList.Count) return -1;

                            testRec = (Rectangle)testRectangleList[addTestRecNo];
                            addTestRecNo++;

                            // The order in which the four neighbours are appended, and so which
                            // one is tested first, depends on startDir and on the current signs of
                            // horDiff and vertDiff. Only neighbours inside testArea and not
                            // already in the list are added.
                            if (startDir == GraphicDirection.Left || startDir == GraphicDirection.Right) {
                                horDiff *= -1;
                                vertDiff *= -1;
                            }
                            if (startDir == GraphicDirection.Left || startDir == GraphicDirection.Bottom) {
                                //Zuerst nach links oder oben
                                Rectangle addRect = new Rectangle(testRec.X + horDiff, testRec.Y, testRec.Width, testRec.Height);
                                if (testArea.Contains(addRect) && !testRectangleList.Contains(addRect)) {
                                    testRectangleList.Add(addRect);
                                    notFound = false;
                                }//if
                                addRect = new Rectangle(testRec.X, testRec.Y + vertDiff, testRec.Width, testRec.Height);
                                if (testArea.Contains(addRect) && !testRectangleList.Contains(addRect)) {
                                    testRectangleList.Add(addRect);
                                    notFound = false;
                                }//if
                            }//if
                            else {
                                //Zuerst nach oben oder links
                                Rectangle addRect = new Rectangle(testRec.X, testRec.Y + vertDiff, testRec.Width, testRec.Height);
                                if (testArea.Contains(addRect) && !testRectangleList.Contains(addRect)) {
                                    testRectangleList.Add(addRect);
                                    notFound = false;
                                }//if
                                addRect = new Rectangle(testRec.X + horDiff, testRec.Y, testRec.Width, testRec.Height);
                                if (testArea.Contains(addRect) && !testRectangleList.Contains(addRect)) {
                                    testRectangleList.Add(addRect);
                                    notFound = false;
                                }//if
                            }//else
                            horDiff *= -1;
                            vertDiff *= -1;

                            Rectangle addRect2 = new Rectangle(testRec.X + horDiff, testRec.Y, testRec.Width, testRec.Height);
                            if (testArea.Contains(addRect2) && !testRectangleList.Contains(addRect2)) {
                                testRectangleList.Add(addRect2);
                                notFound = false;
                            }//if
                            addRect2 = new Rectangle(testRec.X, testRec.Y + vertDiff, testRec.Width, testRec.Height);
                            if (testArea.Contains(addRect2) && !testRectangleList.Contains(addRect2)) {
                                testRectangleList.Add(addRect2);
                                notFound = false;
                            }//if

                            // Nothing new came from this entry, so the inner loop moves on to the
                            // next one. addTestRecNo was already advanced.
                            if (notFound) {
                                // addTestRecNo was already advanced when testRec was read.
                            }//if
                            else {
                                // testRecNo was the last index of the list before this expansion,
                                // so after the increment it points to the first newly added
                                // rectangle. Both steps go back to positive values before the next
                                // expansion.
                                testRecNo++;
                                horDiff = Math.Abs(horDiff);
                                vertDiff = Math.Abs(vertDiff);
                            }//else
                        } while (notFound);
                    }//else
                    #endregion

                }//if
                #endregion

            } while (!notFound);

            return testRecNo;

        }

        /// <summary>
        /// testRectangle is in grid units and is scaled by LineGridWidth and LineGridHeight into
        /// drawing coordinates for the page border checks. It counts as free only if it intersects
        /// no layer rectangle and straddles no page border. Rectangle.IntersectsWith treats
        /// rectangles that only share an edge as not intersecting, so rectangles that sit next to
        /// each other are allowed.
        /// </summary>
        private bool IsRectangleFreeForPlacement(Rectangle testRectangle, List<Rectangle> layerRectangleList) {

            bool result = true;
            foreach (Rectangle tempRectangle in layerRectangleList) {
                if (testRectangle.IntersectsWith(tempRectangle)) {
                    result = false;
                    break;
                }
            }//foreach

            if (result) {
                float checkLeft = LineGridWidth * testRectangle.Left;
                float checkRight = LineGridWidth * testRectangle.Right;

                #region Check vertical page borders
                // Uses the same border positions as LiesOnVerticalPageBorder and
                // LiesOnHorizontalPageBorder, but only a yes or no answer is needed here.
                for (float connectionVertical = PageLayoutSourceSize.Width - GridWidth / 2; connectionVertical < checkRight; connectionVertical += PageLayoutSourceSize.Width) {
                    if (connectionVertical > checkLeft) {
                        result = false;
                        break;
                    }
                }

                if (result) {
                    float checkTop = LineGridHeight * testRectangle.Top;
                    float checkBottom = LineGridHeight * testRectangle.Bottom;

                    for (float connectionHorizontal = PageLayoutSourceSize.Height; connectionHorizontal < checkBottom; connectionHorizontal += PageLayoutSourceSize.Height) {
                        if (connectionHorizontal > checkTop) {
                            result = false;
                            break;
                        }
                    }
                }
                #endregion
            }

            return result;

        }

        #endregion


        #region Auto connection methods

        /// <summary>
        /// Connects each pair queued in tempAutoConnectionList through ConnectTwoLinks with false
        /// as the last argument, in the order they were queued. It then empties the list so that a
        /// later call does not connect the same pairs again.
        /// </summary>
        private void DoAutoConnection() {

            for (int k = 0; k < tempAutoConnectionList.Count; k++) {
                AutoConnectionPair autoConnectionPair = tempAutoConnectionList[k];
                ConnectTwoLinks(autoConnectionPair.SourceObjectNumber, autoConnectionPair.SourceDirection, autoConnectionPair.DestinationObjectNumber, autoConnectionPair.DestinationDirection, false);
            }//for k
            tempAutoConnectionList.Clear();

        }

        #endregion

        #region relocation methods

        /// <summary>
        /// Only function blocks, dual signals and signals are moved. Other node types are ignored.
        /// selHorMove counts grid steps, and the X shift is LineGridWidth times that count.
        /// </summary>
        private void MoveHorizontal(GraphicNode obj, int selHorMove) {

            if (obj != null) {
                float newLeft;
                GraphicNode gn = obj as GraphicNode;
                if (gn != null) {

                    #region  If gn is an EditFB, EditDualSignal or EditIncomingSignal
                    if (gn is FunctionBlock || gn is DualSignal || gn is Signal) {
                        PointF location = gn.Location;
                        newLeft = LineGridWidth * selHorMove;
                        location.X += newLeft;
                        gn.Location = location;
                        // ReplaceComments receives the raw step count, not the shift in
                        // coordinates, with 0 vertically.
                        gn.ReplaceComments(new PointF(selHorMove, 0));  //Don't care about the exact height
                    }//if
                    #endregion

                }//if
            }//if

        }

        /// <summary>
        /// Shifts a node or a MultiStroke vertically by selVertMove steps of LineGridWidth.
        /// Comments attached to a parent through CommentData.Parent are left where they are. Other
        /// node types and null are ignored.
        /// </summary>
        private void MoveVertical(GoNode obj, int selVertMove) {
            if (obj != null) {
                GraphicNode graphNode = obj as GraphicNode;
                Comment comment = obj as Comment;

                PointF location;
                if (graphNode != null &&
                    (graphNode is FunctionBlock || graphNode is DualSignal || graphNode is Signal || graphNode is SafeNetwork || comment != null)) {

                    if (comment != null && comment.CommentData.Parent != 0) return;
                    
                    location = graphNode.Location;
                    location.Y += LineGridWidth * selVertMove;
                    graphNode.Location = location;
                }//if
                else {
                    MultiStroke mStroke = obj as MultiStroke;

                    if (mStroke != null) {
                        location = mStroke.Location;
                        location.Y += LineGridWidth * selVertMove;
                        mStroke.Location = location;
                    }//if
                }//else
            }//if
        }

        #endregion

        #region Rerouting Methods

        /// <summary>
        /// MultiStrokeList is emptied first, so only strokes gathered for this node are rerouted.
        /// For a function block, the connections of each child object number are gathered. For a
        /// signal, the signal's own connections are gathered. For any other node,
        /// ReRouteMultiStrokes runs with nothing newly added.
        /// </summary>
        internal void ReRouteGraphicNode(GraphicNode gn) {
            MultiStrokeList.Clear();

            FunctionBlock fb = gn as FunctionBlock;
            Signal signal = gn as Signal;
            if (fb != null) {
                foreach (long obj in fb.FunctionBlockData.ChildList) {
                    PutConnectedMSintoMSList(obj, true, true);
                }
            }
            else if (signal != null) {
                PutConnectedMSintoMSList(signal.IBase.ObjNumber, true, true);
            }
            ReRouteMultiStrokes(true);
        }
        #endregion

        #region Handling auto connections on copying/moving

        #region Link connection check

        /// <summary>
        /// Wraps the two endpoints and their directions into LinkObject values and passes them to
        /// the overload that takes LinkObject values. It returns false at once if either endpoint
        /// is null.
        /// </summary>
        private bool IsLinkObjectsConnectionAllowed(IGraphicObject iStartBase, byte startDirection, IGraphicObject iEndBase, byte endDirection, bool onlyFreeConnections, bool copying) {
            LinkObject linkStartObject = new LinkObject();
            linkStartObject.IObject = iStartBase;
            linkStartObject.direction = startDirection;

            LinkObject linkEndObject = new LinkObject();
            linkEndObject.IObject = iEndBase;
            linkEndObject.direction = endDirection;

            if (linkStartObject.IObject == null || linkEndObject.IObject == null) return false;

            return IsLinkObjectsConnectionAllowed(linkStartObject, linkEndObject, onlyFreeConnections, copying);
        }

        /// <summary>
        /// Runs a chain of checks on a proposed link and stops at the first one that fails. A
        /// failed check sets a help string and returns false, except CheckShortCircuit and
        /// IsLinkTypesConnectionAllowed, which are left to report on their own. It returns true
        /// only when all checks pass.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private bool CheckLinkObjectsConnectionAllowed(LinkObject linkStartObject, LinkObject linkEndObject, bool onlyFreeConnections, bool copying) {

            IGraphicObject startBase = linkStartObject.IObject as IGraphicObject;
            IGraphicObject endBase = linkEndObject.IObject as IGraphicObject;

            if ((startBase == null) || (endBase == null)) {
                SetHelpString(ResourceService.GetString("NoLinkableObjectFound"));
                return false;
            }

            if (startBase.ObjNumber == endBase.ObjNumber) {
                SetHelpString(ResourceService.GetString("ConnectionToItselfNotPossible"));
                return false;
            }

            if (startBase.NetworkNumber != endBase.NetworkNumber) {
                SetHelpString(ResourceService.GetString("ConnectionBetweenNetworksNotPossible"));
                return false;
            }

            // A network that may not be changed also blocks the link, and the same message is
            // shown as for links between networks.
            if (!ActualSafeNetworkManager.IsMoveAllowed(startBase.NetworkNumber)) {
                SetHelpString(ResourceService.GetString("ConnectionBetweenNetworksNotPossible"));
                return false;
            }


            // In free-only mode, an endpoint attached on its left side must not already have a
            // predecessor. Otherwise the link would join a second source to that input.
            if (onlyFreeConnections) {
                if ((LinkDirection.Left(linkStartObject.direction) && startBase.PredecessorList.Count > 0) ||
                        (LinkDirection.Left(linkEndObject.direction) && endBase.PredecessorList.Count > 0)) {
                    SetHelpString(ResourceService.GetString("ShortCircuitNotPossible"));
                    return false;
                }
            }

            if (!CheckShortCircuit(linkStartObject, startBase, linkEndObject, endBase, copying)) {
                return false;
            }

            // dataType2 takes the type of the endpoint attached on its left side, and dataType1
            // the type of the endpoint attached on its right side. An endpoint that is neither a
            // signal nor a safe parameter leaves its slot null when the types are compared.
            string dataType1 = null;
            string dataType2 = null;


            // incoming signal
            GraphicSignal graphicSignalStart = linkStartObject.IObject as GraphicSignal;
            if (graphicSignalStart != null) {
                if (LinkDirection.Left(linkStartObject.direction)) {
                    dataType2 = graphicSignalStart.DataType;
                }
                else {
                    dataType1 = graphicSignalStart.DataType;
                }

                GraphicSafeParameter graphicParamEnd = linkEndObject.IObject as GraphicSafeParameter;
                if (graphicParamEnd != null) {
                    if (LinkDirection.Left(linkEndObject.direction)) {
                        dataType2 = graphicParamEnd.DataType;
                    }
                    else {
                        dataType1 = graphicParamEnd.DataType;
                    }

                    // Signal direction has to match parameter direction. An incoming signal may
                    // not feed an FB output, and an outgoing signal may not take an FB input.
                    if (graphicSignalStart.SignalType == SignalType.Incomming && graphicParamEnd.Connection == FPConnection.Output) {
                        SetHelpString(ResourceService.GetString("ConnectionBetweenIncomingSignalAndFBOutputNotPossible"));
                        return false;
                    }
                    if (graphicSignalStart.SignalType == SignalType.Outgoing && graphicParamEnd.Connection == FPConnection.Input) {
                        SetHelpString(ResourceService.GetString("ConnectionBetweenOutgoingSignalAndFBInputNotPossible"));
                        return false;
                    }

                }

                GraphicSignal graphicSignalEnd = linkEndObject.IObject as GraphicSignal;
                if (graphicSignalEnd != null) {
                    if (LinkDirection.Left(linkEndObject.direction)) {
                        dataType2 = graphicSignalEnd.DataType;
                    }
                    else {
                        dataType1 = graphicSignalEnd.DataType;
                    }

                    // Two signals of the same kind cannot be linked, since neither side would act
                    // as the source or the sink.
                    if (graphicSignalStart.SignalType == SignalType.Incomming && graphicSignalEnd.SignalType == SignalType.Incomming) {
                        SetHelpString(ResourceService.GetString("ConnectionBetweenTwoIncomingSignalsNotPossible"));
                        return false;
                    }
                    if (graphicSignalStart.SignalType == SignalType.Outgoing && graphicSignalEnd.SignalType == SignalType.Outgoing) {
                        SetHelpString(ResourceService.GetString("ConnectionBetweenTwoOutgoingSignalsNotPossible"));
                        return false;
                    }
                }
            }
            else {
                GraphicSafeParameter graphicParamStart = linkStartObject.IObject as GraphicSafeParameter;
                if (graphicParamStart != null) {
                    if (LinkDirection.Left(linkStartObject.direction)) {
                        dataType2 = graphicParamStart.DataType;
                    }
                    else {
                        dataType1 = graphicParamStart.DataType;
                    }

                    GraphicSafeParameter graphicParamEnd = linkEndObject.IObject as GraphicSafeParameter;
                    if (graphicParamEnd != null) {
                        if (LinkDirection.Left(linkEndObject.direction)) {
                            dataType2 = graphicParamEnd.DataType;
                        }
                        else {
                            dataType1 = graphicParamEnd.DataType;
                        }

                        // Two FB outputs, or two FB inputs, cannot be joined. Only an output
                        // linked to an input is allowed.
                        if (graphicParamStart.Connection == FPConnection.Output && graphicParamEnd.Connection == FPConnection.Output) {
                            SetHelpString(ResourceService.GetString("ConnectionBetweenFBOutputsNotPossible"));
                            return false;
                        }
                        if (graphicParamStart.Connection == FPConnection.Input && graphicParamEnd.Connection == FPConnection.Input) {
                            SetHelpString(ResourceService.GetString("ConnectionBetweenFBInputsNotPossible"));
                            return false;
                        }
                    }

                    GraphicSignal graphicSignalEnd = linkEndObject.IObject as GraphicSignal;
                    if (graphicSignalEnd != null) {
                        if (LinkDirection.Left(linkEndObject.direction)) {
                            dataType2 = graphicSignalEnd.DataType;
                        }
                        else {
                            dataType1 = graphicSignalEnd.DataType;
                        }

                        // This is the same direction rule as for signal to parameter, checked here
                        // with the parameter as the start of the link.
                        if (graphicParamStart.Connection == FPConnection.Output && graphicSignalEnd.SignalType == SignalType.Incomming) {
                            SetHelpString(ResourceService.GetString("ConnectionBetweenIncomingSignalAndFBOutputNotPossible"));
                            return false;
                        }
                        if (graphicParamStart.Connection == FPConnection.Input && graphicSignalEnd.SignalType == SignalType.Outgoing) {
                            SetHelpString(ResourceService.GetString("ConnectionBetweenOutgoingSignalAndFBInputNotPossible"));
                            return false;
                        }
                    }
                }
            }

            if (!IsLinkTypesConnectionAllowed(dataType1, dataType2)) return false;
            
            // The data type check comes before the explicit feedback check, so a link failing both
            // is reported by the type check first.
            if (IsExplizitFeedback(linkStartObject, linkEndObject)){
                SetHelpString(ResourceService.GetString("ExplizitFeedbackNotAllowed"));
                return false;
            }


            return true;
        }

        #endregion

        #endregion

        #endregion
    }

    #endregion
}
