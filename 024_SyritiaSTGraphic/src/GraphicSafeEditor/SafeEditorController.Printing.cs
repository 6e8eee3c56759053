/*
 * Prepares the safe editor's network graphic for printing and cleans up afterwards. The dialog
 * sets three options that BeginPrinting reads: arrange on print pages, move networks to page tops,
 * and print selected networks only. When one of these applies, the counting pass copies
 * DefaultLayer objects into a print layer as hidden but printable objects, closing the gaps left
 * by skipped networks or moving networks to page tops, and then shrinks workingArea to the copied
 * content. BeginPrinting runs as a counting pass while DummyPrintActive is set, building
 * printPagesList and the overview page grid; otherwise it runs as the real pass, which adds page
 * numbers, line connector helpers and network number labels to FrontLayer. EndPrinting flips
 * DummyPrintActive on each call, so the two passes alternate, and after the real pass it discards
 * FrontLayer, the print layer and printPagesList.
 */
namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Globalization;

    using Syritia.ST.Graphic.GraphicEditorBase;
    using Syritia.ST.Graphic.GraphicEditorBase.Objects;


    internal partial class SafeEditorController : EditController, IPouInfoClient, IVarDataInfoClient, IGeInfoClient, INetGETestClient
    {
        /// <summary>
        /// Shows the print initialize dialog.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal override void ShowPrintInitializeDialog()
        {
            // Any exception raised while building or showing the dialog is caught and ignored, and
            // the print options then keep their previous values.
            try
            {
                NetworkPrintDialog printInitDialog = new NetworkPrintDialog(this);

                // Offers every sorted network except the last one, labelled by its 1-based
                // position; BeginPrinting likewise never copies the last entry as a selectable
                // network and adds it separately as the closing network.
                for (int i = 0; i < ActualSafeNetworkManager.SortSafeNetworkList.Count - 1; i++)
                {
                    printInitDialog.FillBox((i + 1).ToString(CultureInfo.CurrentUICulture), ActualSafeNetworkManager.SortSafeNetworkList.Values[i].Text.ToString());
                }
                printInitDialog.FillBoxFinished();
                // The dialog starts from the current option values, which are written back only
                // when it closes with OK, so cancelling leaves them untouched.
                printInitDialog.ArrangeOnPrintPagesActive = ArrangeObjectsForPrint;
                printInitDialog.NetworkOnPageTopActive = MoveNetwoksOnTopForPrint;
                printInitDialog.SelectedNetworksActive = printNetworkListActive;
                if (printInitDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ArrangeObjectsForPrint = printInitDialog.ArrangeOnPrintPagesActive;
                    MoveNetwoksOnTopForPrint = printInitDialog.NetworkOnPageTopActive;
                    printNetworkListActive = printInitDialog.SelectedNetworksActive;
                }
            }
            catch (Exception)
            {
                ;
            }
        }



        /// <summary>Resets the print selected networks.</summary>
        internal void ResetPrintSelectedNetworks()
        {
            // While a print layer is in use the selection is kept, because BeginPrinting and
            // EndPrinting still read printNetworkListActive to decide what to copy and what to
            // tear down.
            if (!PrintLayerActive)
            {
                printNetworkList.Clear();
                printNetworkListActive = false;
            }
        }




        internal override void BeginPrinting(int pageOffset)
        {
            // Counts page columns across the working area, rounded up: a width of 2500 with pages
            // 1000 wide gives 3. The count is recomputed further down once a print layer may have
            // changed workingArea.
            horiPageCount = (int)Math.Ceiling(workingArea.Width / PageLayoutSourceSize.Width);
            bool somethingChanged = false;
            SafeNetwork safetyNetwork = null;

            if (DummyPrintActive)
            {
                // Shifts numbering by one, so the first printed page is stored as pageOffset + 2
                // in printPagesList.
                ++pageOffset;
                // The selective copy below runs when only selected networks are printed, or when
                // networks go to page tops without full arranging; the arranging branch further
                // down copies the layer itself otherwise.
                if ((printNetworkListActive && (printNetworkList.Count > 0)) ||
                    (MoveNetwoksOnTopForPrint && !ArrangeObjectsForPrint))
                {
                    List<int> printList = new List<int>();
                    // Uses the selected indexes, or else every index of the sorted network list.
                    if (printNetworkListActive)
                        printList.AddRange(printNetworkList);
                    else
                    {
                        for (int i = 0; i < SafeNetworkManager.SortSafeNetworkList.Count; i++)
                            printList.Add(i);
                    }
                    // Auto connection stays suppressed while copies are added and networks moved,
                    // and the previous setting is restored at the end of this block.
                    bool ignAutoConn = IgnoreAutoConnection;
                    IgnoreAutoConnection = true;
                    // Tells the arranging branch that the print layer is already filled, so it
                    // does not copy DefaultLayer a second time.
                    somethingChanged = true;
                    MyView.MyDocument.PrintLayer.Clear();
                    CopyAction = CopyAction.TemporaryPrintCopy;
                    PrintLayerActive = true;
                    printObjectTable = new Hashtable();
                    // vertPos is the height removed so far by skipped networks and is subtracted
                    // from every copied object; bottomPos is the grid top of the network after the
                    // last copied one.
                    float vertPos = 0;
                    float bottomPos = 0;
                    for (int i = 0; i < printList.Count; ++i)
                    {
                        SafeNetwork safeNetwork = null;
                        // Skips the last sorted index and anything beyond it, which also keeps the
                        // lookup of the following network at printList[i] + 1 in range.
                        if (printList[i] < SafeNetworkManager.SortSafeNetworkList.Values.Count - 1)
                        {
                            safeNetwork = SafeNetworkManager.SortSafeNetworkList.Values[printList[i]];
                            if (safeNetwork != null)
                            {
                                // Example, assuming the grid positions equal the tops 0, 100, 200
                                // and 300, with selection 0 and 2: network 0 gives vertPos 0 and
                                // bottomPos 100; network 2 is not adjacent to 0, so vertPos grows
                                // by 200 - 100 to 100, bottomPos becomes 300, and its objects move
                                // up from 200 to 100. For the first entry vertPos is its own top,
                                // so its copy starts at y 0.
                                if (i == 0)
                                    vertPos = GetNextHorizontalGridPosition(safeNetwork.Top);
                                else
                                {
                                    // Adjacent indexes add nothing, because the previous bottomPos
                                    // is already this network's top.
                                    if ((printList[i - 1] + 1) != printList[i])
                                        vertPos += GetNextHorizontalGridPosition(safeNetwork.Top) - bottomPos;
                                }
                                SafeNetwork followNetwork = SafeNetworkManager.SortSafeNetworkList.Values[printList[i] + 1];
                                bottomPos = GetNextHorizontalGridPosition(followNetwork.Top);
                                foreach (var go in DefaultLayer)
                                {
                                    // An object is copied only when it lies completely between
                                    // this network's top and the following network's grid top;
                                    // objects crossing that boundary are left out.
                                    if (go != null && go.Top >= safeNetwork.Top && go.Bottom <= bottomPos)
                                    {
                                        Northwoods.Go.GoObject newObject = go.CopyObject(new Northwoods.Go.GoCopyDictionary());
                                        // Copies are hidden on screen but printable, and moved up
                                        // by vertPos to close the gaps.
                                        newObject.Visible = false;
                                        newObject.Printable = true;
                                        newObject.Location = new PointF(newObject.Location.X, newObject.Location.Y - vertPos);
                                        MyView.MyDocument.PrintLayer.Add(newObject);
                                        // The print manager is created on the first copied object;
                                        // copied networks keep the original object and network
                                        // numbers and are registered with it.
                                        if (printSafeNetworkManager == null) printSafeNetworkManager = new SafeNetworkManager(this);
                                        GraphicNode node = go as GraphicNode;
                                        if (node != null)
                                        {
                                            SafeNetwork net = newObject as SafeNetwork;
                                            if (net != null)
                                            {
                                                net.ObjectNumber = node.ObjectNumber;
                                                net.SetNetworkNumberExplicit(node.NetworkNumber);
                                                printSafeNetworkManager.AddExistingSafeNetwork(net);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Copies the last sorted network as the closing one and puts it directly under
                    // the copied content at bottomPos - vertPos (300 - 100 = 200 in the example
                    // above). It is kept as safetyNetwork so its top can bound workingArea further
                    // down.
                    int restListCount = SafeNetworkManager.SortSafeNetworkList.Values.Count;
                    if (restListCount > 0)
                    {
                        SafeNetwork safeNetwork = SafeNetworkManager.SortSafeNetworkList.Values[restListCount - 1];
                        if (safeNetwork != null)
                        {
                            Northwoods.Go.GoObject newObject = safeNetwork.CopyObject(new Northwoods.Go.GoCopyDictionary());
                            if (newObject != null)
                            {
                                SafeNetwork net = newObject as SafeNetwork;
                                if (net != null)
                                {
                                    net.Location = new PointF(safeNetwork.Location.X, bottomPos - vertPos);
                                    net.ObjectNumber = safeNetwork.ObjectNumber;
                                    net.SetNetworkNumberExplicit(safeNetwork.NetworkNumber);
                                    printSafeNetworkManager.AddExistingSafeNetwork(net);
                                    MyView.MyDocument.PrintLayer.Add(net);
                                    safetyNetwork = net;
                                }
                            }
                        }
                    }
                    // Copying is finished; the print layer becomes the active layer so the moves
                    // below work on the copies, not on DefaultLayer.
                    CopyAction = CopyAction.None;
                    ActiveLayer = MyView.MyDocument.PrintLayer;
                    if (MoveNetwoksOnTopForPrint)
                    {
                        // The first and last networks in the print manager's sorted list stay
                        // where they are; every other network whose top is not on a page boundary
                        // moves down to the next boundary. With page height 1000, a top of 2350
                        // leaves rest 350 and a move of 650, to 3000.
                        for (int i = 1; i + 1 < printSafeNetworkManager.SortSafeNetworkList.Values.Count; i++)
                        {
                            SafeNetwork net = printSafeNetworkManager.SortSafeNetworkList.Values[i];
                            if (net != null)
                            {
                                int rest = (int)net.Top % (int)PageLayoutSourceSize.Height;
                                if (rest != 0)
                                    printSafeNetworkManager.MoveNetworkVertical(net, PageLayoutSourceSize.Height - rest, null, false);
                            }
                        }
                    }
                    IgnoreAutoConnection = ignAutoConn;
                }

                // Arranging uses the print manager even when the selective copy above did not
                // create it.
                if (ArrangeObjectsForPrint)
                {
                    if (printSafeNetworkManager == null) printSafeNetworkManager = new SafeNetworkManager(this);
                    // Without the selective copy, the whole DefaultLayer is copied without
                    // shifting, and networks are registered under their original numbers as above.
                    if (!somethingChanged)
                    {
                        MyView.MyDocument.PrintLayer.Clear();
                        CopyAction = CopyAction.TemporaryPrintCopy;
                        PrintLayerActive = true;
                        printObjectTable = new Hashtable();
                        foreach (var go in DefaultLayer)
                        {
                            if (go != null)
                            {
                                Northwoods.Go.GoObject newObject = go.CopyObject(new Northwoods.Go.GoCopyDictionary());
                                GraphicNode node = go as GraphicNode;
                                if (node != null)
                                {
                                    GraphicNode newNode = newObject as GraphicNode;
                                    if (newNode != null)
                                    {
                                        SafeNetwork net = newNode as SafeNetwork;
                                        if (net != null)
                                        {
                                            net.ObjectNumber = node.ObjectNumber;
                                            net.SetNetworkNumberExplicit(node.NetworkNumber);
                                            printSafeNetworkManager.AddExistingSafeNetwork(net);
                                        }
                                    }
                                }
                                newObject.Visible = false;
                                newObject.Printable = true;
                                MyView.MyDocument.PrintLayer.Add(newObject);
                            }
                        }
                        CopyAction = CopyAction.None;
                        ActiveLayer = MyView.MyDocument.PrintLayer;
                    }
                    // ArrangeOnPrintPages works on the active print layer; afterwards every object
                    // in that layer, including any it placed there, is set hidden but printable.
                    ArrangeOnPrintPages(MoveNetwoksOnTopForPrint);
                    Northwoods.Go.GoLayerEnumerator enumerator = ActiveLayer.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        Northwoods.Go.GoObject newObject = enumerator.Current;
                        newObject.Visible = false;
                        newObject.Printable = true;
                    }
                }
                // The manager exists only when a print layer was built. workingArea then covers
                // just the copied content: down to the closing network's top when there is one,
                // otherwise down to the manager's lower limit.
                if (printSafeNetworkManager != null)
                {
                    if (safetyNetwork != null)
                    {
                        workingArea = new RectangleF(PointF.Empty, new SizeF(MyView.Document.Size.Width, safetyNetwork.Top));
                        // With a selection, the closing copy is removed from the print layer so it
                        // is not printed, but its top still bounds the area.
                        if (printNetworkListActive)
                            MyView.MyDocument.PrintLayer.Remove(safetyNetwork);
                    }
                    else
                        workingArea = new RectangleF(PointF.Empty, new SizeF(MyView.Document.Size.Width, printSafeNetworkManager.GetSafeNetworksLowerLimit()));

                    horiPageCount = (int)Math.Ceiling(workingArea.Width / PageLayoutSourceSize.Width);
                    // The copies stay in the print layer; the manager was needed only while
                    // building it.
                    printSafeNetworkManager = null;
                }
            }
            SetAutoConnectorNumber(1);
            if (DummyPrintActive)
            {
                // Counting pass: follows GetNextPrintPage from page 1 until it returns 0 or less,
                // maps each zero-based page index to its printed number, and tracks how many
                // columns and rows of the page grid are used.
                horiPrintOverviewPages = 1;
                vertPrintOverviewPages = 1;
                PrintPageNumberOffset = 0;
                printPagesList = new SortedList<int, int>();
                int pageNumber = 1;
                int printPageNumber = 1;
                int maxHoriPages = 0;
                int maxVertPages = 0;
                do
                {
                    // Pages count row by row: with 3 columns, page 5 is index 4, column 1, row 1,
                    // which raises maxHoriPages and maxVertPages to at least 2.
                    int hori = (pageNumber - 1) % horiPageCount;
                    int vert = (pageNumber - 1) / horiPageCount;
                    if (hori >= maxHoriPages)
                        maxHoriPages = hori + 1;
                    if (vert >= maxVertPages)
                        maxVertPages = vert + 1;
                    printPagesList.Add(pageNumber - 1, pageOffset + printPageNumber++);
                    pageNumber = GetNextPrintPage(pageNumber);
                }
                while (pageNumber > 0);

                // A single page gets no overview. Otherwise each overview page covers a square of
                // 3 pages by default; with several page columns this becomes the used column count
                // when that is at most 4, and otherwise the value
                // EvaluateBestHorizontalPageDimension picks.
                if (printPagesList.Count < 2)
                    numberOfPrintOverviewPages = 0;
                else
                {
                    overviewPagesDimension = 3;
                    if (horiPageCount > 1)
                    {
                        if (maxHoriPages <= 4)
                            overviewPagesDimension = maxHoriPages;
                        else
                            overviewPagesDimension = EvaluateBestHorizontalPageDimension(maxHoriPages);
                    }
                }
                // A value below 3 goes back to 3 when more rows than that are used; 2 used columns
                // with 5 rows give 3.
                if (overviewPagesDimension < 3 && maxVertPages > overviewPagesDimension)
                    overviewPagesDimension = 3;
                // Ceiling divisions: 5 used columns with dimension 3 give 2 overview columns, and
                // 7 rows give 3, so 6 overview pages.
                horiPrintOverviewPages = (maxHoriPages + (overviewPagesDimension - 1)) / overviewPagesDimension;
                vertPrintOverviewPages = (maxVertPages + (overviewPagesDimension - 1)) / overviewPagesDimension;
                if (printPagesList.Count > 1)
                    numberOfPrintOverviewPages = horiPrintOverviewPages * vertPrintOverviewPages;
            }
            else
            {
                // Real pass: it relies on printPagesList and the overview counts left by the
                // preceding counting pass, which EndPrinting keeps after that pass.
                if (printPagesList.Count < 2)
                    numberOfPrintOverviewPages = 0;
                else
                {
                    numberOfPrintOverviewPages = horiPrintOverviewPages * vertPrintOverviewPages;
                }
                if (numberOfPrintOverviewPages > 1)
                {
                    // Page number markers are added only with more than one overview page. With
                    // page width 1000 and GridWidth 20, the marker for the page in column 1, row 2
                    // sits at x 2000 - 2 - 10 = 1988 and y twice the page height plus 2.
                    for (int i = 0; i < GetNumberOfPages(); i++)
                    {
                        if (printPagesList.ContainsKey(i))
                        {
                            int hori = i % horiPageCount;
                            int vert = i / horiPageCount;
                            PointF printPageNumberPos = new PointF((PageLayoutSourceSize.Width * (hori + 1)) - 2 - (GridWidth / 2), (PageLayoutSourceSize.Height * vert) + 2);
                            PrintNavigationHelperObject pageNumber = new PrintNavigationHelperObject(this);
                            // PrintPageNumberOffset is 0 as set by the counting pass, unless it
                            // was changed between the two passes.
                            pageNumber.Init(printPagesList[i] + PrintPageNumberOffset, GraphicData.Internal.GraphicDirection.Count, PrintNavigationHelperType.PageNumber, printPageNumberPos);
                            FrontLayer.Add(pageNumber);
                        }
                    }
                }

                // Only strokes inside MultiStroke groups are checked: equal start and end Y means
                // horizontal, anything else is handled as vertical, and each Check method gathers
                // its points in the matching list.
                List<PointF> horCrossPointF = new List<PointF>();
                List<PointF> vertCrossPointF = new List<PointF>();
                Northwoods.Go.GoLayerEnumerator enumerator = DefaultLayer.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    object go = enumerator.Current;
                    MultiStroke multiStroke = go as MultiStroke;
                    if (multiStroke != null)
                    {
                        Northwoods.Go.GoGroupEnumerator enumerator2 = multiStroke.GetEnumerator();
                        while (enumerator2.MoveNext())
                        {
                            object obj = enumerator2.Current;
                            Stroke stroke = obj as Stroke;
                            if (stroke != null)
                            {
                                if (stroke.StartPoint.Y == stroke.EndPoint.Y)
                                    CheckHorizontalStrokeSplitting(stroke, horCrossPointF);
                                else
                                    CheckVerticalStrokeSplitting(stroke, vertCrossPointF);
                            }
                        }
                    }
                }

                InsertHorizontalLineConnectors(horCrossPointF);
                // Vertical connectors are numbered after the horizontal ones, so with 3 horizontal
                // points they start at 4 and no two connector pairs share a number.
                InsertVerticalLineConnectors(vertCrossPointF, horCrossPointF.Count + 1);

                // Adds a network number label at the start of page columns that a network spans;
                // labels are hidden on screen and only appear in print.
                enumerator = DefaultLayer.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    object obj = enumerator.Current;
                    SafeNetwork safeNetwork = obj as SafeNetwork;
                    if (safeNetwork != null)
                    {
                        string number;
                        // The network flagged as bottom is labelled "-" instead of an order
                        // number.
                        if (safeNetwork.IsSafeNetworkBottom)
                            number = "-";
                        else
                            number = safeNetwork.NetworkOrderNumber.ToString(CultureInfo.InvariantCulture);
                        float hori;
                        // Starts at the second page column and labels each column whose right edge
                        // still lies within the network's width. With page width 1000 and network
                        // width 3200, labels go at x 1000 and 2000 plus half a grid width, but not
                        // at 3000, because 4000 exceeds 3200.
                        for (hori = 1; (hori + 1) * PageLayoutSourceSize.Width <= safeNetwork.Width; hori += 1)
                        {
                            ObjectText text = new ObjectText();
                            text.AutoResizes = true;
                            text.Text = number;
                            text.Font = (Font)EditorProperties.EditFont;
                            // Font size is the grid width minus four line grid heights.
                            text.FontSize = GridWidth - (4 * LineGridHeight);
                            text.TextColor = SafeEditorProperties.SafeNetworkTextColor;
                            text.Location = new PointF(hori * PageLayoutSourceSize.Width + GridWidth / 2, safeNetwork.Top + LineGridHeight);
                            text.Printable = true;
                            text.Visible = false;
                            FrontLayer.Add(text);
                        }
                    }
                }
            }
        }




        /// <summary>
        /// Picks 4 or 3 pages per overview side for a column count above 4. A remainder of 0 ends
        /// the search at once; otherwise only a remainder above 2 switches the pick, which can only
        /// be remainder 3 for 4. So 8 gives 4, 6 and 15 give 3 (15 % 4 is 3, but 15 % 3 is 0), 7
        /// gives 4 (overview columns of 4 and 3), and 5 gives 3 (3 and 2).
        /// </summary>
        internal static int EvaluateBestHorizontalPageDimension(int maxHorObjectPrintPage)
        {
            int overviewPagesDimension = 3;
            int minimalResult = 2;

            for (int i = 4; i > 2; i--)
            {
                int result = maxHorObjectPrintPage % i;
                if (result == 0)
                {
                    overviewPagesDimension = i;
                    break;
                }
                if (result > minimalResult)
                {
                    minimalResult = result;
                    overviewPagesDimension = i;
                }
            }
            return overviewPagesDimension;
        }



        /// <summary>
        /// Places a pair of connector helpers, Top and Bottom, at each horizontal crossing point;
        /// both share the number i + 1, so numbering starts at 1.
        /// </summary>
        internal void InsertHorizontalLineConnectors(List<PointF> horCrossPointF)
        {
            float border = 0;
            for (int i = 0; i < horCrossPointF.Count; ++i)
            {
                int objNumber = i + 1;
                PointF crossPoint = horCrossPointF[i];
                PrintNavigationHelperObject horizontalConnectorTop = new PrintNavigationHelperObject(this);
                horizontalConnectorTop.Init(objNumber, GraphicData.Internal.GraphicDirection.Top, PrintNavigationHelperType.LineConnector, new PointF(crossPoint.X, crossPoint.Y));
                // The helpers are set not printable, both here and in
                // InsertVerticalLineConnectors.
                horizontalConnectorTop.Printable = false;
                // When the helper lies on a horizontal page border, it moves by border; if border
                // is smaller than the helper's height it moves by border - (height + 1) instead.
                // With height 10, border 4 gives -7 and border 12 gives +12.
                if (ObjectOnHorizontalBorder(horizontalConnectorTop, out border))
                {
                    if (border < horizontalConnectorTop.Height)
                        horizontalConnectorTop.Location = new PointF(horizontalConnectorTop.Location.X, horizontalConnectorTop.Location.Y + (border - (horizontalConnectorTop.Height + 1)));
                    else
                        horizontalConnectorTop.Location = new PointF(horizontalConnectorTop.Location.X, horizontalConnectorTop.Location.Y + border);
                }
                FrontLayer.Add(horizontalConnectorTop);

                PrintNavigationHelperObject horizontalConnectorBottom = new PrintNavigationHelperObject(this);
                horizontalConnectorBottom.Init(objNumber, GraphicData.Internal.GraphicDirection.Bottom, PrintNavigationHelperType.LineConnector, new PointF(crossPoint.X, crossPoint.Y));
                horizontalConnectorBottom.Printable = false;
                if (ObjectOnHorizontalBorder(horizontalConnectorBottom, out border))
                {
                    if (border < horizontalConnectorBottom.Height)
                        horizontalConnectorBottom.Location = new PointF(horizontalConnectorBottom.Location.X, horizontalConnectorBottom.Location.Y + (border - (horizontalConnectorBottom.Height + 1)));
                    else
                        horizontalConnectorBottom.Location = new PointF(horizontalConnectorBottom.Location.X, horizontalConnectorBottom.Location.Y + border);
                }
                FrontLayer.Add(horizontalConnectorBottom);
            }
        }

        /// <summary>
        /// Works like InsertHorizontalLineConnectors with Left and Right helpers, shifting along X
        /// by width, with numbers starting at indexOffset.
        /// </summary>
        internal void InsertVerticalLineConnectors(List<PointF> vertCrossPointF, int indexOffset)
        {
            float border = 0;
            for (int i = 0; i < vertCrossPointF.Count; ++i)
            {
                int objNumber = i + indexOffset;
                PointF crossPoint = vertCrossPointF[i];
                PrintNavigationHelperObject verticalConnectorLeft = new PrintNavigationHelperObject(this);
                verticalConnectorLeft.Init(objNumber, GraphicData.Internal.GraphicDirection.Left, PrintNavigationHelperType.LineConnector, new PointF(crossPoint.X, crossPoint.Y));
                verticalConnectorLeft.Printable = false;
                // With width 10, border 4 moves the helper by 4 - 11 = -7 and border 12 moves it
                // by +12.
                if (ObjectOnVerticalBorder(verticalConnectorLeft, out border))
                {
                    if (border < verticalConnectorLeft.Width)
                        verticalConnectorLeft.Location = new PointF(verticalConnectorLeft.Location.X + (border - (verticalConnectorLeft.Width + 1)), verticalConnectorLeft.Location.Y);
                    else
                        verticalConnectorLeft.Location = new PointF(verticalConnectorLeft.Location.X + border, verticalConnectorLeft.Location.Y);
                }
                FrontLayer.Add(verticalConnectorLeft);

                PrintNavigationHelperObject verticalConnectorRight = new PrintNavigationHelperObject(this);
                verticalConnectorRight.Init(objNumber, GraphicData.Internal.GraphicDirection.Right, PrintNavigationHelperType.LineConnector, new PointF(crossPoint.X, crossPoint.Y));
                verticalConnectorRight.Printable = false;
                if (ObjectOnVerticalBorder(verticalConnectorRight, out border))
                {
                    if (border < verticalConnectorRight.Width)
                        verticalConnectorRight.Location = new PointF(verticalConnectorRight.Location.X + (border - (verticalConnectorRight.Width + 1)), verticalConnectorRight.Location.Y);
                    else
                        verticalConnectorRight.Location = new PointF(verticalConnectorRight.Location.X + border, verticalConnectorRight.Location.Y);
                }
                FrontLayer.Add(verticalConnectorRight);
            }
        }

        
        
        /// <summary>
        /// Ends a printing pass and switches DummyPrintActive, so calls alternate between the
        /// counting pass and the real pass.
        /// </summary>
        internal override void EndPrinting()
        {
            // Removes every page number, connector and label that BeginPrinting added to
            // FrontLayer.
            FrontLayer.Clear();
            // After the counting pass, printPagesList, the print layer and workingArea are kept
            // for the real pass that follows.
            if (DummyPrintActive)
                DummyPrintActive = false;
            else
            {
                // After the real pass, the next BeginPrinting is a counting pass again.
                DummyPrintActive = true;
                printPagesList = null;
                // These are the same options that let BeginPrinting fill the print layer, so only
                // then are the copies dropped and the editor returned to DefaultLayer.
                if (ArrangeObjectsForPrint || MoveNetwoksOnTopForPrint || printNetworkListActive)
                {
                    MyView.MyDocument.PrintLayer.Clear();
                    PrintLayerActive = false;
                    // printObjectTable is only created when the print layer was actually filled,
                    // so it may be missing here.
                    if (printObjectTable != null)
                        printObjectTable.Clear();
                    printObjectTable = null;
                    printSafeNetworkManager = null;
                    ActiveLayer = MyView.MyDocument.DefaultLayer;
                    // Restores workingArea to the full document width and the live network
                    // manager's lower limit, undoing the shrink made for the print layer.
                    workingArea = new RectangleF(PointF.Empty, new SizeF(MyView.Document.Size.Width, ActualSafeNetworkManager.GetSafeNetworksLowerLimit()));
                }

                // The visual data is checked after each real print; if that check fails, the
                // editor takes its emergency exit with the internal error text.
                if (!ValidateVisualData(false))
                {
                    EmergencyExit(ResourceService.GetString("InternalError"));
                    return;
                }
            }
        }
    }
}
