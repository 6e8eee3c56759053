/*
 * Builds the safe editor's context menu and shifts safe networks on the print layout so that
 * elements small enough for one page are not cut by a page edge. ArrangeOnPrintPages walks the
 * sorted safe networks and moves each one onto a page boundary or off a crossing. It splits each
 * network into connected parts with GetAllNetworksOfSafeNetwork and GetConnectionsFromParentNode,
 * merges parts that overlap vertically, and lets ArrangeNetworkOnPages push nodes past horizontal
 * and vertical page edges. After every successful move it restarts the scan, skipping networks
 * already handled, and it calls ReRouteMultiStrokes once at the end. AreaOnHorizontalBorder and
 * ObjectOnVerticalBorder supply the crossing tests and move distances used here and by
 * ExtendNetworkMoveWithPageBorderCheck.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Drawing;
using Syritia.ST.AFIntegration;
using Syritia.ST.Graphic.GraphicEditorBase;
using Syritia.EasyClip;
using Northwoods.Go;

namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    /// <summary>
    /// Controller of the safe editor.
    /// </summary>
    internal partial class SafeEditorController : EditController, IPouInfoClient, IVarDataInfoClient, IGeInfoClient, INetGETestClient
    {
        #region Overrides

        /// <summary>
        /// Handles adding of safe network related items to the custom context menu, which is created in the base class GraphicController.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId="System.Windows.Forms.MenuItem.#ctor(System.String)"),
        SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        internal override void ExtendContextMenu()
        {
            // Editing entries are added only in edit mode; the debug entries further down are
            // appended independently, so in debug edit mode both groups appear in this order.
            if (ViewMode == ViewMode.Edit)
            {
                // A MenuItem with the text "-" is shown by Windows Forms as a separator line,
                // which keeps this group apart from the items the base class already added.
                MyView.ContextMenu.MenuItems.Add(new MenuItem("-"));
                var comment = new MenuItem();
                comment.Text = ResourceService.GetString("AddComment", "GraphicResources");
                comment.Click += menuItemComment_Click;
                // The comment entry is enabled only if a drop is allowed one text-box height below
                // the clicked point. This leaves room for the comment box under the click
                // position, not just at it.
                comment.Enabled = ActualSafeNetworkManager.IsDropAllowed(MyView.LastInput.DocPoint.Y + EditorUtils.CalculateTextBoxHeight(MyView.Font));
                MyView.ContextMenu.MenuItems.Add(comment);

                var paste = new MenuItem();
                paste.Text = ResourceService.GetString("Paste", "GraphicResources");
                // Paste needs three things at once: the view accepts new objects, a drop is
                // allowed at the clicked Y, and the clipboard holds data stored under the full
                // type name of the current document class.
                paste.Enabled = (this.MyGraphView.CanInsertObjects() && ActualSafeNetworkManager.IsDropAllowed(MyView.LastInput.DocPoint.Y) &&
                                 Clipboard.ContainsData(MyGraphView.Document.GetType().ToString()));
                paste.Click += menuItemPaste_Click;
                MyView.ContextMenu.MenuItems.Add(paste);
                MyView.ContextMenu.MenuItems.Add(new MenuItem("-"));

                var split = new MenuItem();
                split.Text = ResourceService.GetString("SplitNetwork");
                split.Click += menuItemSplitSafeNetwork_Click;
                MyView.ContextMenu.MenuItems.Add(split);
                // The enabled state is set after the item has been added, which works the same
                // way, because the menu is built anew on each call and is not shown yet.
                split.Enabled = CanSplitSafeNetwork();
                MyView.ContextMenu.MenuItems.Add(new MenuItem("-"));

                var arrangePages = new MenuItem();
                arrangePages.Text = ResourceService.GetString("ArrangePrint");
                arrangePages.Click += menuItemArrangeOnPrintPages_Click;
                MyView.ContextMenu.MenuItems.Add(arrangePages);

                // instanceNamesVisibleState is a flag set, and the AND with Variable keeps only
                // that bit, so the entry appears whenever that bit is set, whatever other bits are
                // set.
                if ((instanceNamesVisibleState & InstanceNameVisibility.Variable) == InstanceNameVisibility.Variable)
                {
                    MyView.ContextMenu.MenuItems.Add(new MenuItem("-"));
                    var menuItemShowInstanceName = new MenuItem();
                    menuItemShowInstanceName.Text = ResourceService.GetString("ShowInstanceNames");
                    menuItemShowInstanceName.Click += menuItemShowInstanceNames_Click;
                    MyView.ContextMenu.MenuItems.Add(menuItemShowInstanceName);
                    // The check mark mirrors the current AreInstanceNamesVisible value at the
                    // moment the menu is built; the click handler is what toggles it.
                    menuItemShowInstanceName.Checked = AreInstanceNamesVisible;
                }
            }

            // Debug entries are added in every view mode. The diagnostic-code entry inside this
            // block additionally requires online mode.
            if (DebugMode)
            {
                MyView.ContextMenu.MenuItems.Add(new MenuItem("-"));
                var objectNumbers = new MenuItem();
                objectNumbers.Text = ResourceService.GetString("ObjectNumbers");
                objectNumbers.Click += menuItemObjNumber_Click;
                objectNumbers.Checked = ShowObjNumber;
                MyView.ContextMenu.MenuItems.Add(objectNumbers);

                var networkNumber = new MenuItem();
                networkNumber.Text = ResourceService.GetString("NetworkNumber");
                networkNumber.Click += menuItemNetworkNumber_Click;
                MyView.ContextMenu.MenuItems.Add(networkNumber);
                networkNumber.Checked = ShowNetworkNumber;

                // Printing zoom
                MyView.ContextMenu.MenuItems.Add(new MenuItem("-"));

                // This parent entry has no click handler; it only groups the zoom sub-items below.
                // Its caption is a fixed literal and is not fetched from ResourceService.
                var printZoomMenuItem = new MenuItem("Print Zoom...");
                MyView.ContextMenu.MenuItems.Add(printZoomMenuItem);

                // set new print page scale
                var printZoom20MenuItem = new MenuItem("20%", new EventHandler(this.PrintZoom_Command));
                // Each Tag holds a boxed float that PrintZoom_Command unboxes with a float cast.
                // The same value is compared with PrintZoomPercent, so the current zoom shows a
                // check mark.
                printZoom20MenuItem.Tag = 20f;
                printZoom20MenuItem.Checked = (PrintZoomPercent == 20f);
                printZoomMenuItem.MenuItems.Add(printZoom20MenuItem);

                var printZoom40MenuItem = new MenuItem("40%", new EventHandler(this.PrintZoom_Command));
                printZoom40MenuItem.Tag = 40f;
                printZoom40MenuItem.Checked = (PrintZoomPercent == 40f);
                printZoomMenuItem.MenuItems.Add(printZoom40MenuItem);

                var printZoom60MenuItem = new MenuItem("60%", new EventHandler(this.PrintZoom_Command));
                printZoom60MenuItem.Tag = 60f;
                printZoom60MenuItem.Checked = (PrintZoomPercent == 60f);
                printZoomMenuItem.MenuItems.Add(printZoom60MenuItem);

                var printZoom80MenuItem = new MenuItem("80%", new EventHandler(this.PrintZoom_Command));
                printZoom80MenuItem.Tag = 80f;
                printZoom80MenuItem.Checked = (PrintZoomPercent == 80f);
                printZoomMenuItem.MenuItems.Add(printZoom80MenuItem);

                var printZoom100MenuItem = new MenuItem("100%", new EventHandler(this.PrintZoom_Command));
                // The 100% entry takes its Tag and its check comparison from
                // MaxVerticalPagesDefault rather than a literal, so choosing it sets
                // PrintZoomPercent to that constant's value.
                printZoom100MenuItem.Tag = MaxVerticalPagesDefault;
                printZoom100MenuItem.Checked = (PrintZoomPercent == MaxVerticalPagesDefault);
                printZoomMenuItem.MenuItems.Add(printZoom100MenuItem);

                var printZoom120MenuItem = new MenuItem("120%", new EventHandler(this.PrintZoom_Command));
                printZoom120MenuItem.Tag = 120f;
                printZoom120MenuItem.Checked = (PrintZoomPercent == 120f);
                printZoomMenuItem.MenuItems.Add(printZoom120MenuItem);

                var printZoom140MenuItem = new MenuItem("140%", new EventHandler(this.PrintZoom_Command));
                printZoom140MenuItem.Tag = 140f;
                printZoom140MenuItem.Checked = (PrintZoomPercent == 140f);
                printZoomMenuItem.MenuItems.Add(printZoom140MenuItem);

                var printZoom160MenuItem = new MenuItem("160%", new EventHandler(this.PrintZoom_Command));
                printZoom160MenuItem.Tag = 160f;
                printZoom160MenuItem.Checked = (PrintZoomPercent == 160f);
                printZoomMenuItem.MenuItems.Add(printZoom160MenuItem);

                var printZoom200MenuItem = new MenuItem("200%", new EventHandler(this.PrintZoom_Command));
                printZoom200MenuItem.Tag = 200f;
                printZoom200MenuItem.Checked = (PrintZoomPercent == 200f);
                printZoomMenuItem.MenuItems.Add(printZoom200MenuItem);

                // Nested inside the debug block, so the diagnostic-code toggle appears only when
                // the editor is both in debug mode and online.
                if (ViewMode == ViewMode.Online)
                {
                    MyView.ContextMenu.MenuItems.Add(new MenuItem("-"));
                    var menuItem = new MenuItem();
                    menuItem.Text = ResourceService.GetString("ShowDiagCode");
                    menuItem.Click += menuItemDiagCode_Click;
                    menuItem.Checked = ShowDiagCode;
                    MyView.ContextMenu.MenuItems.Add(menuItem);
                }
            }
        }

        /// <summary>
        /// Shared click handler of all print-zoom sub-items: it reads the chosen percentage from
        /// the sender's Tag, stores it in PrintZoomPercent and repaints the view so the new print
        /// scale is drawn.
        /// </summary>
        internal void PrintZoom_Command(object sender, EventArgs e)
        {
            var printZoomMenuItem = sender as MenuItem;
            // The sender must be a MenuItem, and its Tag must be a positive boxed float. A zero or
            // negative value leaves the zoom unchanged.
            if (printZoomMenuItem != null && (float)printZoomMenuItem.Tag > 0)
            {
                PrintZoomPercent = (float)printZoomMenuItem.Tag;
                // Invalidate only schedules a repaint; the new PrintZoomPercent is used on the
                // next paint of the view.
                MyView.Invalidate();
            }
        }

        /// <summary>
        /// Arrange all networks on pages.
        /// </summary>
        /// <param name="networkOnPageTop">
        ///     true = determinate the distance to the next page border from the network top and
        ///     false = determinate the distance to the next page border from the first object top
        /// </param>
        [SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions")]
        internal void ArrangeOnPrintPages(bool networkOnPageTop)
        {
            // Auto-connection stays suppressed while nodes are shifted, and it is switched back on
            // near the end on both the normal and the aborted path.
            IgnoreAutoConnection = true;

            // networksLocked records that at least one network was skipped because it is certified
            // or locked; after a clean run this triggers the working-area reset and the LockedNW
            // message.
            bool networksLocked = false;
            bool functionExitedInInvalidPosition = false;
            // With no safe networks the whole arrangement is skipped, and only the auto-connection
            // reset and the stroke rerouting at the end run.
            if (ActualSafeNetworkManager.SortSafeNetworkList.Count > 0)
            {
                // Networks whose order number is not above this limit are skipped. Starting at -1
                // lets every network with a non-negative order number take part in the first pass.
                long lowerLimitNetworkOrderNumber = -1;
                bool handleObject = true;
                // Strokes of parts that had a page-border correction are collected into
                // MultiStrokeList by ArrangeNetworkOnPages, so each run starts with an empty list.
                MultiStrokeList.Clear();
                // Each pass scans the list from its first entry and stops after the first network
                // that caused a move; the outer loop then starts a new pass. It ends when a full
                // pass moves nothing or a move fails.
                while (handleObject && !functionExitedInInvalidPosition)
                {
                    handleObject = false;

                    for (int i = 0; i < ActualSafeNetworkManager.SortSafeNetworkList.Values.Count; i++)
                    {
                        SafeNetwork actualSafeNetwork = ActualSafeNetworkManager.SortSafeNetworkList.Values[i];
                        // Networks already arranged in an earlier pass have order numbers at or
                        // below the limit, so later passes begin with the first network not yet
                        // handled.
                        if (actualSafeNetwork != null && actualSafeNetwork.NetworkOrderNumber > lowerLimitNetworkOrderNumber)
                        {
                            float moveDistance = 0f;

                            // move SafeNetwork to next page bottom/top, if it is on a page bottom/top
                            if (networkOnPageTop)
                            {
                                // Page-top mode moves the network so its top lands on the next
                                // page boundary. Example: page height 1000, top 2350 gives
                                // remainder 350 and a move of 650, so the top ends at 3000. Both
                                // values are truncated to int first.
                                var remainder = (int)actualSafeNetwork.Top % (int)PageLayoutSourceSize.Height;
                                if (remainder != 0)
                                {
                                    moveDistance = PageLayoutSourceSize.Height - remainder;
                                }
                            }
                            else
                            {
                                // In border mode the network is moved only if it crosses a
                                // horizontal page boundary and is no taller than one page;
                                // otherwise moveDistance stays 0.
                                ObjectOnHorizontalBorder(actualSafeNetwork, out moveDistance);
                            }

                            if (moveDistance > 0)
                            {
                                // On success the limit is raised to this network's order number
                                // and a new pass is requested. Processing of this network still
                                // continues below before the pass ends.
                                if (ActualSafeNetworkManager.MoveNetworkVertical(actualSafeNetwork, moveDistance, null, false))
                                {
                                    lowerLimitNetworkOrderNumber = actualSafeNetwork.NetworkOrderNumber;
                                    handleObject = true;
                                }
                                else
                                {
                                    // A failed move ends the whole arrangement. The transaction is
                                    // marked aborted only when the print layer is not active.
                                    if (!PrintLayerActive)
                                    {
                                        MyView.SetTransactionAborted();
                                    }

                                    functionExitedInInvalidPosition = true;
                                    // This break leaves the for loop, and the while condition then
                                    // stops because functionExitedInInvalidPosition is set.
                                    break;
                                }
                            }

                            // Parts are arranged for every network except the one flagged as the
                            // bottom safe network.
                            if (!actualSafeNetwork.IsSafeNetworkBottom)
                            {
                                // get the networks of current SafeNetwork      
                                if (PrintLayerActive || (!actualSafeNetwork.Certified && !actualSafeNetwork.Locked))
                                {
                                    List<Network> actualSafeNetworkParts = GetAllNetworksOfSafeNetwork(actualSafeNetwork.NetworkNumber);
                                    if (actualSafeNetworkParts == null)
                                    {
                                        // If this network was already moved in the current pass,
                                        // the pass ends here so a new one starts; otherwise the
                                        // scan goes on with the next network.
                                        if (handleObject)
                                        {
                                            break;
                                        }

                                        continue;
                                    }

                                    // First: Put vertical connected networks together
                                    for (int j = 0; j < actualSafeNetworkParts.Count - 1;)
                                    {
                                        bool neighbourDoesFit = false;
                                        for (int q = j + 1; q < actualSafeNetworkParts.Count; q++)
                                        {
                                            // Two parts fit together when their vertical ranges
                                            // overlap or touch. Example: part j spans 100 to 300
                                            // and part q spans 250 to 400, so they merge; a part
                                            // spanning 500 to 600 does not.
                                            if (actualSafeNetworkParts[j].Top <= actualSafeNetworkParts[q].Bottom && actualSafeNetworkParts[j].Bottom >= actualSafeNetworkParts[q].Top)
                                            {
                                                neighbourDoesFit = true;

                                                // Move all nodes from the lower networkPart
                                                foreach (GraphicNode node in actualSafeNetworkParts[q].Nodes)
                                                {
                                                    if (node != null)
                                                    {
                                                        try
                                                        {
                                                            // AddSorted inserts the node into part j. An
                                                            // ArgumentNullException from it is routed to
                                                            // EmergencyExit with the internal-error text.
                                                            actualSafeNetworkParts[j].AddSorted(node);
                                                        }
                                                        catch (ArgumentNullException)
                                                        {
                                                            EmergencyExit(ResourceService.GetString("InternalError"));
                                                        }
                                                    }
                                                }

                                                // Move all "MultiStrokes" from the lower networkPart
                                                foreach (MultiStroke multiStroke in actualSafeNetworkParts[q].MultiStrokes)
                                                {
                                                    if (multiStroke != null)
                                                    {
                                                        actualSafeNetworkParts[j].MultiStrokes.Add(multiStroke);
                                                    }
                                                }

                                                // Part q is removed after its nodes and strokes were
                                                // copied. The break then restarts the q loop for the
                                                // same j, because j is advanced only when no
                                                // overlapping part was found.
                                                actualSafeNetworkParts.RemoveAt(q);
                                                break;
                                            }
                                        }

                                        // Advancing j only when nothing merged makes the grown
                                        // part j get checked again against all remaining parts
                                        // until none overlaps it.
                                        if (!neighbourDoesFit)
                                        {
                                            j++;
                                        }
                                    }

                                    // Sort the networkParts (for stroke rerouting & others)
                                    var netCompare = new NetworkComparer();
                                    try
                                    {
                                        // The comparer fixes the part order; the loop below relies
                                        // on it, because each part is compared only with the part
                                        // that directly follows it in this list.
                                        actualSafeNetworkParts.Sort(netCompare);
                                    }
                                    catch (ArgumentNullException)
                                    {
                                        EmergencyExit(ResourceService.GetString("InternalError"));
                                    }

                                    // for UnoT
                                    ActualSafeNetworkManager.DontSetNetworkNumbers = true;

                                    // handle all networks - move them to the next page top/bottom
                                    Network actualNetwork = null;
                                    // Nodes and strokes of all parts of this safe network are
                                    // gathered here and passed to MoveNetworkVertical when the
                                    // following safe network must move.
                                    var multiStrokeMoveCollection = new List<GoObject>();
                                    for (int q = 0; q < actualSafeNetworkParts.Count; q++)
                                    {
                                        actualNetwork = actualSafeNetworkParts[q];

                                        // Pushes elements of this part across vertical and
                                        // horizontal page edges; this can grow the part's Bottom
                                        // and Right, which the overlap check below then reads.
                                        ArrangeNetworkOnPages(actualNetwork);

                                        foreach (GoObject goObject in actualNetwork.Nodes)
                                        {
                                            if (goObject != null)
                                            {
                                                multiStrokeMoveCollection.Add(goObject);
                                            }
                                        }

                                        foreach (GoObject goObject in actualNetwork.MultiStrokes)
                                        {
                                            if (goObject != null)
                                            {
                                                multiStrokeMoveCollection.Add(goObject);
                                            }
                                        }

                                        // check the following network
                                        float followingNetworkMoveDistance = 0;
                                        // The last part has no following part, so its move
                                        // distance stays 0.
                                        if (q + 1 < actualSafeNetworkParts.Count)
                                        {
                                            Network nextNetwork = actualSafeNetworkParts[q + 1];
                                            
                                            // The following part needs attention only if its top
                                            // lies at or above the current part's bottom.
                                            if (nextNetwork != null && nextNetwork.Top <= actualNetwork.Bottom)
                                            {
                                                // A part whose top touches the current bottom
                                                // exactly is accepted only if that top is a whole
                                                // multiple of the page height, meaning it starts a
                                                // page; any other overlap or touch causes a move.
                                                if ((nextNetwork.Top != actualNetwork.Bottom || Math.Round(nextNetwork.Top / PageLayoutSourceSize.Height) * PageLayoutSourceSize.Height != nextNetwork.Top))
                                                {
                                                    float gridHeightForNextNetworkTop = (actualNetwork.Bottom - nextNetwork.Top);
                                                    if (gridHeightForNextNetworkTop == 0)
                                                    {
                                                        // A touching pair not on a page boundary has overlap
                                                        // 0; setting 1 makes the rounding below still
                                                        // produce one grid step.
                                                        gridHeightForNextNetworkTop = 1;
                                                    }

                                                    // Integer ceiling division rounds the overlap up to
                                                    // whole grid rows. Example: overlap 15, grid 20
                                                    // gives (15 + 19) / 20 = 1, then times 20, so the
                                                    // part moves 20.
                                                    followingNetworkMoveDistance = ((int)gridHeightForNextNetworkTop + ((int)GridHeight - 1)) / (int)GridHeight;
                                                    followingNetworkMoveDistance *= (int)GridHeight;
                                                }

                                                // move the network parts down
                                                if (followingNetworkMoveDistance > 0)
                                                {
                                                    // Top is raised by the move distance, while Bottom
                                                    // only grows where a shifted node now ends lower
                                                    // than the old bottom.
                                                    nextNetwork.Top += followingNetworkMoveDistance;

                                                    foreach (GraphicNode node in nextNetwork.Nodes)
                                                    {
                                                        if (node != null)
                                                        {
                                                            node.Location = new PointF(node.Location.X, node.Location.Y + followingNetworkMoveDistance);

                                                            if (nextNetwork.Bottom < node.Bottom)
                                                            {
                                                                nextNetwork.Bottom = node.Bottom;
                                                            }
                                                        }
                                                    }

                                                    foreach (MultiStroke multiStroke in nextNetwork.MultiStrokes)
                                                    {
                                                        if (multiStroke != null)
                                                        {
                                                            // Strokes of the shifted part are moved by the same
                                                            // distance so they keep their position relative to
                                                            // the nodes.
                                                            multiStroke.Location = new PointF(multiStroke.Location.X, multiStroke.Location.Y + followingNetworkMoveDistance);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // for UnoT
                                    ActualSafeNetworkManager.DontSetNetworkNumbers = false;

                                    // actualNetwork still holds the last part after the loop and
                                    // stays null only if the part list was empty; then this
                                    // network is treated like a network without parts.
                                    if (actualNetwork == null)
                                    {
                                        if (handleObject)
                                        {
                                            break;
                                        }

                                        continue;
                                    }

                                    // move the following safetySafeNetwork, if it is too closed
                                    SafeNetwork nextSafeNetwork = null;
                                    // The last safe network in the list has no follower to check.
                                    if (i + 1 < ActualSafeNetworkManager.SortSafeNetworkList.Values.Count)
                                    {
                                        nextSafeNetwork = ActualSafeNetworkManager.SortSafeNetworkList.Values[i + 1];

                                        // check, if the following SafeNetwork needs to be moved
                                        if (nextSafeNetwork.Top <= actualNetwork.Bottom && (nextSafeNetwork.Top != actualNetwork.Bottom || Math.Round(nextSafeNetwork.Top / PageLayoutSourceSize.Height) * PageLayoutSourceSize.Height != nextSafeNetwork.Top))
                                        {
                                            // The gap check uses the bottom of the last part in
                                            // comparer order, not a bound over all parts, together
                                            // with the same touch-on-page-boundary rule as for
                                            // parts.
                                            float networkHeightForNextNetworkTop = (actualNetwork.Bottom - nextSafeNetwork.Top);
                                            if (networkHeightForNextNetworkTop == 0)
                                            {
                                                networkHeightForNextNetworkTop = 1;
                                            }

                                            // Same grid rounding as for parts. Example: overlap 33
                                            // and grid 20 give (33 + 19) / 20 = 2 rows, so the
                                            // move is 40.
                                            moveDistance = ((int)networkHeightForNextNetworkTop + ((int)GridHeight - 1)) / (int)GridHeight;
                                            moveDistance *= (int)GridHeight;

                                            // Page-top mode replaces the grid move whenever the
                                            // bottom is not on a boundary. Example: bottom 2350
                                            // and page height 1000 give remainder 350, so the next
                                            // network's top goes to 3000.
                                            if (networkOnPageTop)
                                            {
                                                var remainder = (int)actualNetwork.Bottom % (int)PageLayoutSourceSize.Height;
                                                if (remainder != 0)
                                                {
                                                    moveDistance = actualNetwork.Bottom + (PageLayoutSourceSize.Height - remainder) - nextSafeNetwork.Top;
                                                }
                                            }

                                            // The collected nodes and strokes of the current safe
                                            // network go along with the move request; the
                                            // true/false result decides between a new pass and an
                                            // abort.
                                            if (ActualSafeNetworkManager.MoveNetworkVertical(nextSafeNetwork, moveDistance, multiStrokeMoveCollection, false))
                                            {
                                                // The limit is the current network's order number,
                                                // not the moved one's, so the next pass starts again
                                                // with the moved follower.
                                                lowerLimitNetworkOrderNumber = actualSafeNetwork.NetworkOrderNumber;
                                                handleObject = true;
                                                break;
                                            }
                                            else
                                            {
                                                if (!PrintLayerActive)
                                                {    
                                                    // Unlike the failed move at the top, this failure
                                                    // also shows the ExceedsMaxVerticalPages message,
                                                    // but only when the print layer is not active.
                                                    MessageBox.Show(MyGraphView, ResourceService.GetString("ExceedsMaxVerticalPages"), GetProductName(), MessageBoxButtons.OK);
                                                    MyView.SetTransactionAborted();
                                                }

                                                functionExitedInInvalidPosition = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Only this flag is set here; handleObject is untouched, so
                                    // the scan goes on with the next network in the same pass.
                                    networksLocked = true;
                                }
                            }

                            // Ends the pass after a network caused any move, so the while loop
                            // restarts the scan with the raised order-number limit.
                            if (handleObject)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            // Reset on every path, including after a failed move.
            IgnoreAutoConnection = false;
            if (!functionExitedInInvalidPosition)
            {
                // Strokes are rerouted only when no move failed; an aborted arrangement returns
                // without touching strokes.
                ReRouteMultiStrokes(false);
                // Only after a complete run does a skipped locked or certified network cause the
                // working-area reset and the LockedNW message.
                if (networksLocked)
                {
                        // The working area is reset to the full document width and the height
                        // given by SafeNetworkManager.GetSafeNetworksLowerLimit, and the view is
                        // repainted before the message box opens.
                        workingArea = new RectangleF(PointF.Empty, new SizeF(MyView.Document.Size.Width, SafeNetworkManager.GetSafeNetworksLowerLimit()));
                        MyGraphView.Invalidate();
                        MessageBox.Show(MyGraphView, ResourceService.GetString("LockedNW"), GetProductName(), MessageBoxButtons.OK);
                }
           }
        }

        /// <summary>
        /// Arrange the given network on print layer pages.
        /// </summary>
        /// <param name="actNetwork">The network contains the top and bottom values.</param>
        /// <returns>True if the bottom of the network was extended</returns>
        internal bool ArrangeNetworkOnPages(Network actNetwork)
        {
            // Only the vertical phase sets this flag, and only when a moved node or one of its
            // Comment children ends below the old network bottom; horizontal growth of Right does
            // not set it.
            bool networkMoved = false;
            if (actNetwork != null)
            {
                // Set when either phase moved nodes; it decides whether this network's strokes are
                // queued in MultiStrokeList for rerouting.
                bool boundaryBreakDetected = false;

                // First: move network up/down, if an ellement is cutted by page top/bottom
                float maxHeightPageTopDistance = (float)Math.Ceiling(actNetwork.Top / PageLayoutSourceSize.Height) * PageLayoutSourceSize.Height;
                // The first checked boundary is the page edge at or below the network top.
                // Example: top 1500 and page height 1000 give 2000. Because this is a do-while, at
                // least one boundary is always checked, even if the network lies above it.
                do
                {
                    float maxHeight = 0;
                    GraphicNode heightObject = null;

                    // find the biggest ellement on the next page
                    foreach (GraphicNode node in actNetwork.Nodes)
                    {
                        // A node straddles the boundary when its top is above it and its bottom is
                        // at or below it.
                        if (node != null && node.Top < maxHeightPageTopDistance && node.Bottom >= maxHeightPageTopDistance)
                        {
                            // Nodes taller than a page cannot be made to fit and are ignored.
                            // Among the rest, the one whose top is farthest above the boundary is
                            // chosen, so the largest needed shift wins.
                            if (node.Height <= PageLayoutSourceSize.Height && maxHeightPageTopDistance - node.Top > maxHeight)
                            {
                                maxHeight = maxHeightPageTopDistance - node.Top;
                                heightObject = node;
                            }
                        }
                    }

                    // actualize object position only, if the object can be on one page
                    if (heightObject != null && maxHeight > 0)
                    {
                        // The chosen node has the smallest top among the straddling nodes, so
                        // shifting every node at or below it moves all straddlers together.
                        // Example: A spans 1900 to 2050 and B spans 1950 to 2100 at boundary 2000;
                        // A wins with 100, so A starts at 2000 and B at 2050.
                        float firstObjectTop = heightObject.Top;
                        boundaryBreakDetected = true;
                        
                        // move all objects below and equal the originalObject.Top
                        foreach (GraphicNode node in actNetwork.Nodes)
                        {
                            if (node != null && node.Top >= firstObjectTop)
                            {
                                // Nodes above the chosen top stay where they are; everything from
                                // that top down moves by the same distance, keeping vertical
                                // spacing inside the moved block.
                                node.Location = new PointF(node.Location.X, node.Location.Y + maxHeight);

                                // actualize bottom values, if the comment moved behind the network
                                float maxNetworkHeight = node.Bottom;
                                // Child objects that are Comments can reach below their parent, so
                                // the lowest child Comment bottom is used when the network bottom
                                // is extended.
                                foreach (long childNumber in node.IBase.ChildList)
                                {
                                    GraphicNode tmpCommentObject = GetGraphicNode(childNumber);
                                    if (tmpCommentObject != null && tmpCommentObject is Comment && tmpCommentObject.Bottom > maxNetworkHeight)
                                    {
                                        maxNetworkHeight = tmpCommentObject.Bottom;
                                    }
                                }

                                // A grown Bottom also keeps the do-while going further, so
                                // boundaries newly covered by the shifted nodes are checked too.
                                if (actNetwork.Bottom < maxNetworkHeight)
                                {
                                    actNetwork.Bottom = maxNetworkHeight;
                                    networkMoved = true;
                                }
                            }
                        }
                    }

                    // get the next page for check
                    maxHeightPageTopDistance += PageLayoutSourceSize.Height;
                }
                while (maxHeightPageTopDistance < actNetwork.Bottom);

                // Second: move network left/right, if an ellement is cutted by page left/right
                float maxWidthPageLeftDistance = PageLayoutSourceSize.Width - (GridWidth / 2);
                // Horizontal boundaries sit half a grid width before each page edge. Example: page
                // width 800 and grid width 20 put the first one at 790, the next at 1590.
                do
                {
                    float maxWidth = 0;
                    GraphicNode widthObject = null;

                    // find the biggest ellement on the next page part
                    foreach (GraphicNode node in actNetwork.Nodes)
                    {
                        // Unlike the vertical test, both comparisons are strict here, so a node
                        // whose right edge lies exactly on the boundary is not treated as cut.
                        if (node != null && node.Left < maxWidthPageLeftDistance && node.Right > maxWidthPageLeftDistance)
                        {
                            // Nodes wider than a page are ignored; among the others, the one whose
                            // left edge is farthest before the boundary sets the shift, so its
                            // left edge lands on the boundary.
                            if (node.Width <= PageLayoutSourceSize.Width && maxWidthPageLeftDistance - node.Left > maxWidth)
                            {
                                maxWidth = maxWidthPageLeftDistance - node.Left;
                                widthObject = node;
                            }
                        }
                    }

                    // actualize object position only, if the object can be on one page
                    if (widthObject != null && maxWidth > 0)
                    {
                        float firstObjectLeft = widthObject.Left;
                        boundaryBreakDetected = true;

                        // move all objects right of and equal the originalObject.Left
                        foreach (GraphicNode node in actNetwork.Nodes)
                        {
                            if (node != null && node.Left >= firstObjectLeft)
                            {
                                // All nodes from the chosen left edge rightwards move by the same
                                // distance; Right is widened below so the loop also checks the
                                // following boundaries.
                                node.Location = new PointF(node.Location.X + maxWidth, node.Location.Y);

                                if (actNetwork.Right < node.Right)
                                {
                                    actNetwork.Right = node.Right;
                                }
                            }
                        }
                    }

                    // get the next page for check
                    maxWidthPageLeftDistance += PageLayoutSourceSize.Width;
                }
                while (maxWidthPageLeftDistance < actNetwork.Right);

                // reroute all MultiStrokes of network
                if (boundaryBreakDetected)
                {
                    // Strokes are only queued here; ArrangeOnPrintPages calls ReRouteMultiStrokes
                    // once after all networks are arranged.
                    MultiStrokeList.AddRange(actNetwork.MultiStrokes);
                }
            }

            return networkMoved;
        }

        /// <summary>
        /// Extend a network move start value, if a object do not crosses the page borders.
        /// </summary>
        /// <param name="moveStart">Maximum height at which no object exists in the safety network.</param>
        /// <param name="originalMoveOffset">Offset of the move to extend.</param>
        /// <returns>Extended move offset.</returns>
        internal float ExtendNetworkMoveWithPageBorderCheck(IGoCollection collection, float moveStart, float originalMoveOffset)
        {
            // A null collection returns the original offset unchanged.
            if (collection != null)
            {
                var nodes = new List<GraphicNode>();
                bool objectInBorderRange = false;
                foreach (GoObject actObject in collection)
                {
                    // Only objects whose top is at or below moveStart are examined, and only
                    // GraphicNodes among them are kept.
                    if (actObject.Top >= moveStart)
                    {
                        GraphicNode graphNode = actObject as GraphicNode;
                        if (graphNode != null)
                        {
                            nodes.Add(graphNode);

                            // Once one node is found on a border, no further border tests run, but
                            // the remaining nodes are still gathered.
                            if (objectInBorderRange == false)
                            {
                                float moveDiff = 0;
                                // If the node crosses a horizontal border, the vertical test is
                                // skipped because of the short-circuit. The distance out parameter
                                // is only used as a test result here.
                                if (ObjectOnHorizontalBorder(graphNode, out moveDiff) || ObjectOnVerticalBorder(graphNode, out moveDiff))
                                {
                                    objectInBorderRange = true;
                                }
                            }
                        }
                    }
                }

                // A node already cut by a page edge at its current position disables the
                // correction, and an empty node list leaves nothing to check; both cases return
                // the original offset.
                if (objectInBorderRange == false && nodes.Count > 0)
                {
                    // check, if any object is out of borders and calculate a corrected offset
                    bool everythingOnPagePosition = false;
                    // The correction starts from the requested offset and only grows, since
                    // AreaOnHorizontalBorder returns non-negative distances.
                    float correctedOffset = originalMoveOffset;
                    do
                    {
                        // check all objects                   
                        everythingOnPagePosition = true;
                        
                        // moves of each node, maybe they are unequal due to network top/bottom offset
                        foreach (GraphicNode actObject in nodes)
                        {              
                            float checkMoveDiff = 0;   
                            // Each node is tested at the position it would take after the
                            // corrected move. Example: page height 1000 and grid 10, offset 100,
                            // node 850 to 950; shifted to 950 to 1050 it crosses 1000, so 50 is
                            // added and the offset becomes 150.
                            if (AreaOnHorizontalBorder(actObject.Top + correctedOffset, actObject.Bottom + correctedOffset, out checkMoveDiff))
                            {                                
                                correctedOffset += checkMoveDiff;
                                // Corrections keep being added while the corrected offset minus the
                                // original one stays below one page height. As soon as that
                                // difference reaches a page, the original offset is restored and
                                // the check ends.
                                if (correctedOffset - originalMoveOffset < PageLayoutSourceSize.Height)                                
                                {                                    
                                    everythingOnPagePosition = false;
                                    break;
                                }
                                else
                                {                                    
                                    correctedOffset = originalMoveOffset;
                                    break;
                                }                                
                            }                      
                        }
                    }
                    while (everythingOnPagePosition == false);

                    // The help text appears only when the returned offset differs from the
                    // requested one; a correction that was rolled back stays silent.
                    if (originalMoveOffset != correctedOffset)
                    {
                        SetHelpString(ResourceService.GetString("SafetyNetworkPositionCorrected"));
                    }
                    originalMoveOffset = correctedOffset;
               }
            }
            return originalMoveOffset;
        }

        /// <summary>
        /// Return a network list of a Safety network.
        /// </summary>
        /// <param name="SafeNetworkNumber">Network number.</param>
        /// <returns>the network list.</returns>
        internal List<Network> GetAllNetworksOfSafeNetwork(long SafeNetworkNumber)
        {
            // Each entry is one connected part of the safe network, made of nodes joined through
            // shared strokes. Comments attached to a node in a part only widen that part's bounds.
            var actSafeNetworkParts = new List<Network>();
            List<GraphicNode> nodeObjects = null;
            List<MultiStroke> strokeObjects = null;

            // Index of the part the current node joined, or -1; it is reset for every node and
            // decides whether later parts are merged into that part.
            int lastNetworkPartNumber = -1;
            // A missing manager is reported through EmergencyExit before the call below uses it.
            if (ActualSafeNetworkManager == null)
            {
                EmergencyExit(ResourceService.GetString("InternalError"));
            }
            // Fills the node and stroke lists belonging to the given safe network number; both
            // lists are used by every step below.
            ActualSafeNetworkManager.GetNodeAndStrokeObjects(SafeNetworkNumber, out nodeObjects, out strokeObjects);

            // Comments that did not join a part by a stroke are mapped to the node they hang on:
            // their parent if that parent has no parent, otherwise the grandparent.
            var commentToEmbeddingNetworkMap = new Dictionary<Comment, GraphicNode>();
            foreach (GraphicNode actNodeObject in nodeObjects)
            {
                if (actNodeObject != null)
                {
                    // Reset so merging of later parts happens only when this node joined an
                    // existing part.
                    lastNetworkPartNumber = -1;

                    // get the connections of the nodeObject parent
                    Network nodeConnections = GetConnectionsFromParentNode(actNodeObject, strokeObjects);

                    // add the networkPart, if any connection of the node parent is connected to a network or add a new Network 
                    if (nodeConnections.Nodes != null && nodeConnections.MultiStrokes != null)
                    {
                        // The first part that already holds any of the node's strokes receives the
                        // node; later parts are never joined directly, only merged in afterwards.
                        bool hasUsedExistingNetwork = false;

                        // Search for the network in which the actual node must appended
                        for (int index1 = 0; !hasUsedExistingNetwork && index1 < actSafeNetworkParts.Count; index1++)
                        {
                            for (int index2 = 0; index2 < nodeConnections.MultiStrokes.Count; ++index2)
                            {
                                // Stroke index2 is the first of the node's strokes found in this
                                // part.
                                if (actSafeNetworkParts[index1].MultiStrokes.Contains(nodeConnections.MultiStrokes[index2]))
                                {
                                    try
                                    {
                                        actSafeNetworkParts[index1].AddSorted(actNodeObject);
                                    }
                                    catch (ArgumentNullException)
                                    {
                                        EmergencyExit(ResourceService.GetString("InternalError"));
                                    }
                                    lastNetworkPartNumber = index1;

                                    // Move all NOT used "MultiStroke" Connections to the current network
                                    for (int index3 = 0; index3 < nodeConnections.MultiStrokes.Count; ++index3)
                                    {
                                        // Strokes before index2 were already checked and not found
                                        // in the part, so they are added without a Contains test;
                                        // from index2 on, only missing strokes are added.
                                        if (index3 < index2 || !actSafeNetworkParts[index1].MultiStrokes.Contains(nodeConnections.MultiStrokes[index3]))
                                        {
                                            actSafeNetworkParts[index1].MultiStrokes.Add(nodeConnections.MultiStrokes[index3]);
                                        }
                                    }

                                    hasUsedExistingNetwork = true;
                                    break;
                                }
                            }
                        }

                        // network wasn't found for appending, so create a new network
                        if (!hasUsedExistingNetwork)
                        {
                            // A Comment with a parent does not get a part of its own; it is kept
                            // in the map and later widens the part of the node it hangs on.
                            var comment = actNodeObject as Comment;
                            if (comment != null && comment.IBase.Parent != 0)
                            {
                                GraphicNode commentParent = GetGraphicNode(comment.IBase.Parent);
                                if (commentParent != null)
                                {
                                    // Parent 0 means the comment's parent is a top-level node and
                                    // is used directly; otherwise the grandparent is the node
                                    // looked up in the parts.
                                    if (commentParent.IBase.Parent == 0)
                                    {
                                        commentToEmbeddingNetworkMap.Add(comment, commentParent);
                                    }
                                    else
                                    {
                                        GraphicNode networkParent = GetGraphicNode(commentParent.IBase.Parent);
                                        if (networkParent != null)
                                        {
                                            commentToEmbeddingNetworkMap.Add(comment, networkParent);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A node with no stroke in any existing part, and any comment
                                // without a parent, starts a new part made of itself and its own
                                // strokes.
                                actSafeNetworkParts.Add(nodeConnections);
                            }
                        }
                        else if (lastNetworkPartNumber >= 0)
                        {
                            // Move all NOT used "MultiStroke" Connections to the current network
                            for (int i = lastNetworkPartNumber + 1; i < actSafeNetworkParts.Count;)
                            {
                                // Later parts are checked because the joined part may now share a
                                // stroke with one of them. Any such part is merged in, and i is
                                // not advanced after a removal because the list shrank.
                                bool alreadyDeletedItem = false;
                                for (int ii = 0; ii < actSafeNetworkParts[i].MultiStrokes.Count; ++ii)
                                {
                                    if (actSafeNetworkParts[lastNetworkPartNumber].MultiStrokes.Contains(actSafeNetworkParts[i].MultiStrokes[ii]))
                                    {
                                        // Nodes are appended unsorted here, and the part bounds
                                        // are unioned field by field below so Top, Bottom, Left
                                        // and Right cover both parts.
                                        actSafeNetworkParts[lastNetworkPartNumber].Nodes.AddRange(actSafeNetworkParts[i].Nodes);

                                        // extend position informations
                                        if (actSafeNetworkParts[lastNetworkPartNumber].Top > actSafeNetworkParts[i].Top)
                                        {
                                            actSafeNetworkParts[lastNetworkPartNumber].Top = actSafeNetworkParts[i].Top;
                                        }

                                        if (actSafeNetworkParts[lastNetworkPartNumber].Bottom < actSafeNetworkParts[i].Bottom)
                                        {
                                            actSafeNetworkParts[lastNetworkPartNumber].Bottom = actSafeNetworkParts[i].Bottom;
                                        }

                                        if (actSafeNetworkParts[lastNetworkPartNumber].Left > actSafeNetworkParts[i].Left)
                                        {
                                            actSafeNetworkParts[lastNetworkPartNumber].Left = actSafeNetworkParts[i].Left;
                                        }

                                        if (actSafeNetworkParts[lastNetworkPartNumber].Right < actSafeNetworkParts[i].Right)
                                        {
                                            actSafeNetworkParts[lastNetworkPartNumber].Right = actSafeNetworkParts[i].Right;
                                        }

                                        // Move all "MultiStroke" from the removed network to the current network
                                        for (int jj = 0; jj < actSafeNetworkParts[i].MultiStrokes.Count; ++jj)
                                        {
                                            // Same pattern as above: strokes before index ii are
                                            // known to be missing and are added directly; later
                                            // ones only if the joined part lacks them.
                                            if (jj < ii || !actSafeNetworkParts[lastNetworkPartNumber].MultiStrokes.Contains(actSafeNetworkParts[i].MultiStrokes[jj]))
                                            {
                                                actSafeNetworkParts[lastNetworkPartNumber].MultiStrokes.Add(actSafeNetworkParts[i].MultiStrokes[jj]);
                                            }
                                        }

                                        alreadyDeletedItem = true;
                                        actSafeNetworkParts.RemoveAt(i);
                                        break;
                                    }
                                }

                                if (!alreadyDeletedItem)
                                {
                                    ++i;
                                }
                            }
                        }

                        // This runs after every node, so comments mapped so far widen the bounds
                        // of the part holding their node. Repeating it is harmless, because a
                        // bound only grows.
                        foreach (Comment comment in commentToEmbeddingNetworkMap.Keys)
                        {
                            foreach (Network network in actSafeNetworkParts)
                            {
                                // Only the first part holding the mapped node is widened, thanks
                                // to the break below.
                                var node = commentToEmbeddingNetworkMap[comment];
                                if (node != null && network.Nodes.Contains(node))
                                {
                                    if (network.Top > comment.Top)
                                    {
                                        network.Top = comment.Top;
                                    }

                                    if (network.Bottom < comment.Bottom)
                                    {
                                        network.Bottom = comment.Bottom;
                                    }

                                    if (network.Left > comment.Left)
                                    {
                                        network.Left = comment.Left;
                                    }

                                    if (network.Right < comment.Right)
                                    {
                                        network.Right = comment.Right;
                                    }

                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // An empty list is returned when the safe network has no nodes; every entry has at
            // least one node.
            return actSafeNetworkParts;
        }

        /// <summary>
        /// Find all object in the given strokeObjects list, which are connections from/to the given nodeObject.
        /// This function don't handle stroke/stroke connections.
        /// </summary>
        /// <param name="node">The nodeObject to test.</param>
        /// <param name="msList">The strokeObjects to check.</param>
        /// <returns>A Collection with the nodeObject and all strokes connected from/to it.</returns>
        internal Network GetConnectionsFromParentNode(GraphicNode node, List<MultiStroke> msList)
        {
            // Missing arguments are reported through EmergencyExit before the node is used.
            if (msList == null || node == null)
            {
                EmergencyExit(ResourceService.GetString("InternalError"));
            }

            // The result is initialised from the node alone; its MultiStrokes list then collects
            // every stroke that touches the node.
            Network connections = new Network();
            try
            {
                connections.Init(node);
            }
            catch (ArgumentNullException)
            {
                EmergencyExit(ResourceService.GetString("InternalError"));
            }

            // Each stroke is added at most once, because every add is guarded by a Contains check,
            // even when it connects both the node and one of its children.
            foreach (MultiStroke multiStroke in msList)
            {
                if (multiStroke != null)
                {
                    // parentNode is the source object
                    if (multiStroke.IsConnectedToSourceObject(node.ObjectNumber) && !connections.MultiStrokes.Contains(multiStroke))
                    {
                        connections.MultiStrokes.Add(multiStroke);
                    }

                    // parentNode is the destination object
                    if (multiStroke.IsConnectedToDestinationObject(node.ObjectNumber) && !connections.MultiStrokes.Contains(multiStroke))
                    {
                        connections.MultiStrokes.Add(multiStroke);
                    }

                    // check all child objects if any child is connected to the actual multiStroke
                    GoGroupEnumerator subObjects = ((GoGroup)node).GetEnumerator();
                    // The node is enumerated as a GoGroup, so strokes attached to its GraphicNode
                    // children, such as ports, also count as its connections; stroke-to-stroke
                    // links are not followed.
                    while (subObjects.MoveNext())
                    {
                        object subObject = subObjects.Current;
                        GraphicNode subNode = subObject as GraphicNode;
                        if (subNode != null)
                        {
                            // child is source object
                            if (multiStroke.IsConnectedToSourceObject(subNode.ObjectNumber) && !connections.MultiStrokes.Contains(multiStroke))
                            {
                                connections.MultiStrokes.Add(multiStroke);
                            }

                            // child is destination object
                            if (multiStroke.IsConnectedToDestinationObject(subNode.ObjectNumber) && !connections.MultiStrokes.Contains(multiStroke))
                            {
                                connections.MultiStrokes.Add(multiStroke);
                            }
                        }
                    }
                }
            }

            return connections;
        }

        /// <summary>
        /// Control if a node is on the paper border.
        /// </summary>
        /// <param name="testObject">The node to test.</param>
        /// <param name="moveDistance">Reference variable to fill with the required move distance.</param>
        /// <returns>true - node is on the paper border / false - node is not on the border.</returns>
        internal bool ObjectOnHorizontalBorder(GoNode testObject, out float moveDistance)
        {
            // A null node counts as not on the border and gets a move distance of 0.
            bool onBorder = false;
            moveDistance = 0;

            if (testObject != null)
            {
                // Only the node's top and bottom are used, so the result equals
                // AreaOnHorizontalBorder for that vertical span.
                onBorder = AreaOnHorizontalBorder(testObject.Top, testObject.Bottom, out moveDistance);
            }

            return onBorder;
        }

        /// <summary>
        /// Returns the area In the print layer is on the border arrangement
        /// </summary>
        /// <param name="top">Area top</param>
        /// <param name="bottom">Area bottom</param>
        /// <param name="moveDistance">Distance to move the area</param>
        /// <returns>True if the area on the border arrangement</returns>
        internal bool AreaOnHorizontalBorder(float top, float bottom, out float moveDistance)
        {
            bool onBorder = false;
            moveDistance = 0.0f;
            // The tops of pages are the multiples of the page height; flooring these ratios gives
            // the page index of each edge.
            var topNetworkRelation = top / PageLayoutSourceSize.Height;
            // Subtracting 0.1 lets an area ending exactly on a boundary stay on its page. Example:
            // page height 1000, bottom 1000 gives ratio 0.9999, page 0, so there is no crossing.
            var bottomNetworkRelation = (bottom - 0.1f) / PageLayoutSourceSize.Height;
            // The area is cut when its top and its bottom fall on different pages.
            if (Math.Floor(topNetworkRelation) < Math.Floor(bottomNetworkRelation))
            {
                // Areas taller than a page are never reported, since no move could make them fit.
                if ((bottom - top) <= PageLayoutSourceSize.Height)
                {
                    onBorder = true;
                    // The move brings the top to the boundary just above the bottom. Example: page
                    // height 1000, top 950, bottom 1020 gives 1 * 1000 - 950 = 50.
                    moveDistance = (float)Math.Floor(bottomNetworkRelation) * PageLayoutSourceSize.Height - top;

                    // move Distance to round to the next grid height
                    moveDistance = (float)Math.Ceiling(moveDistance / GridHeight) * GridHeight;
                }
            }

            // True only for an area that crosses a boundary and fits on one page; otherwise the
            // distance stays 0.
            return onBorder;
        }

        /// <summary>
        /// Control if a node is on the paper border.
        /// </summary>
        /// <param name="testObject">The node to test.</param>
        /// <param name="moveDistance">Reference variable to fill with the required move distance.</param>
        internal bool ObjectOnVerticalBorder(GoNode testObject, out float moveDistance)
        {
            bool onBorder = false;
            moveDistance = 0;

            if (testObject != null)
            {
                // Vertical page boundaries are shifted back by half a grid width, the same offset
                // ArrangeNetworkOnPages uses when it starts at page width minus half a grid.
                float objectLeftPage = (testObject.Left + (GridWidth / 2)) / PageLayoutSourceSize.Width;
                float objectRightPage = (testObject.Right + (GridWidth / 2)) / PageLayoutSourceSize.Width;

                // The node is cut when its left and right edges, with the half-grid shift applied,
                // map to different page columns.
                if (Math.Floor(objectLeftPage) < Math.Floor(objectRightPage))
                {
                    // object can be only moved, if the object is smller than the page width
                    if (testObject.Width <= PageLayoutSourceSize.Width)
                    {
                        onBorder = true;
                        // The move puts the node's left edge on the boundary before its right
                        // edge. Example: width 800, grid width 20, left 780, right 830 give 1 *
                        // 800 - 10 - 780 = 10, so the left edge moves to 790.
                        moveDistance = (float)Math.Floor(objectRightPage) * PageLayoutSourceSize.Width - (GridWidth / 2) - testObject.Left;
                    }
                }
            }

            return onBorder;
        }

        #endregion
    }
}
