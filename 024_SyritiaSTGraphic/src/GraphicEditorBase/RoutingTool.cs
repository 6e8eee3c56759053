/*
 * Plans orthogonal wire routes on a grid and tidies the resulting segments. RoutingTool owns one
 * RoutingGrid and a RoutingAlgorithm built over it. Callers mark objects and existing lines on the
 * grid, collect start and end anchor points, and then call FindRoute. FindRoute picks how to hand
 * the points to PerformRouting, then rebuilds the segment list so overlapping collinear pieces are
 * cut apart and junction points are found. The point lists persist until ClearPointLists, and the
 * grid keeps its marks until ResetObjects or ResetLines; row, column and rectangle queries read
 * the grid's line tables.
 */
using System;
using System.Collections;
using System.Collections.Generic; 
using System.Drawing;
using Syritia.GraphicData;
using System.Diagnostics.CodeAnalysis;

namespace Syritia.ST.Graphic.GraphicEditorBase
{
	internal class RoutingTool
	{
		/// <summary>
		/// Passed to the algorithm's constructor in Init; every GridMark*, Is* and border member of
		/// this class works on this one grid instance.
		/// </summary>
		RoutingGrid m_RoutingGrid = null;
		RoutingAlgorithm m_RoutingAlgorithm = null;

		/// <summary>
		/// Anchor points with directions, filled by AddStartPoint/AddEndPoint or the Create*List
		/// helpers; FindRoute reads but never clears them, and the junction step adds every entry
		/// of both lists as a junction candidate.
		/// </summary>
		ArrayList startPointsList = new ArrayList();
		ArrayList endPointsList = new ArrayList();

		/// <summary>
		/// Init must run here because every property and method below dereferences the grid or the
		/// algorithm without a null check.
		/// </summary>
		internal RoutingTool()
		{
            Init();
		}

        public MultiList ProtectionList
        {
            get
            {
                return m_RoutingGrid.ProtectionList;
            }
        }

        /// <summary>
        /// The worksheet border values live in the grid; ResetObjects sets both to 0 through these
        /// setters.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public int RightWSBorder
        {
            get
            {
                return m_RoutingGrid.RightWSBorder;
            }
            set
            {
                m_RoutingGrid.RightWSBorder = value;
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public int BottomWSBorder
        {
            get
            {
                return m_RoutingGrid.BottomWSBorder;
            }
            set
            {
                m_RoutingGrid.BottomWSBorder = value;
            }
        }

		/// <summary>
		/// The grid must exist before the algorithm, which takes it as its constructor argument;
		/// calling Init again replaces both and with them all marks.
		/// </summary>
		private void Init()
		{
			m_RoutingGrid = null;
			m_RoutingAlgorithm = null;
			m_RoutingGrid = new RoutingGrid();
			m_RoutingAlgorithm = new RoutingAlgorithm(m_RoutingGrid);
		}

        /// <summary>
        /// Combines the grid's object reset with zeroing both worksheet borders; ResetLines is the
        /// separate call for line marks.
        /// </summary>
        internal void ResetObjects()
        {
            m_RoutingGrid.ResetObjects();
            RightWSBorder = 0;
            BottomWSBorder = 0;
        }

        internal void ResetLines()
        {
            m_RoutingGrid.ResetLines();
        }

        /// <summary>
        /// Call this before adding the points of a new route, since FindRoute leaves both lists as
        /// they are.
        /// </summary>
        internal void ClearPointLists() 
        {
            startPointsList.Clear();
            endPointsList.Clear();
        }

        /// <summary>
        /// A new RoutePoints is created per call; points keep insertion order and duplicates are
        /// not filtered.
        /// </summary>
        internal void AddStartPoint(Point point, byte direction)
        {
            RoutePoints routePoint = new RoutePoints();
            routePoint.AnchorPoint = point;
            routePoint.direction = direction;
            startPointsList.Add(routePoint);
        }

        internal void AddEndPoint(Point point, byte direction)
        {
            RoutePoints routePoint = new RoutePoints();
            routePoint.AnchorPoint = point;
            routePoint.direction = direction;
            endPointsList.Add(routePoint); 
        }

        /// <summary>
        /// Replaces the start list with one entry per Point in pointList, all with the same
        /// direction; an empty pointList leaves the list empty, and elements that are not boxed
        /// Point values make the cast throw.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void CreateStartList(ArrayList pointList, byte direction)
        {
            RoutePoints routePoint = new RoutePoints();
            startPointsList.Clear(); 
            for (int i = 0; i < pointList.Count; ++i)
            {
                routePoint.AnchorPoint = (Point)pointList[i];
                routePoint.direction = direction;
                startPointsList.Add(routePoint);
            }
        }

        /// <summary>
        /// Counterpart of CreateStartList for the end list, with the same clearing and casting
        /// rules.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void CreateEndList(ArrayList pointList, byte direction)
        {
            RoutePoints routePoint = new RoutePoints();
            endPointsList.Clear(); 
            for (int i = 0; i < pointList.Count; ++i)
            {
                routePoint.AnchorPoint = (Point)pointList[i];
                routePoint.direction = direction;
                endPointsList.Add(routePoint);
            }            
        }

        // Calculate the route for all lines and insert the resulting line
        // segments into lineList and the junctions into junctionList.
        internal void FindRoute(List<Lines> lineList, List<Point> junctionList)
        {
            // Both output lists are emptied on entry, so results never accumulate across calls.
            lineList.Clear();
            junctionList.Clear();
            // With at most one start, both lists go to PerformRouting unchanged (last branch).
            // With several starts and at most one end, the order is swapped so the end list goes
            // first: starts {A,B,C} and end {D} give PerformRouting({D}, {A,B,C}). Several of both
            // are handled below.
            if (startPointsList.Count > 1)
            {
                if (endPointsList.Count <= 1)
                {
                    m_RoutingAlgorithm.PerformRouting(endPointsList, startPointsList, lineList);
                }
                else if (endPointsList.Count > 1)
                {
                    // The shallow clones are sorted and extended below, while startPointsList and
                    // endPointsList keep their order for the junction step at the end.
                    ArrayList startPoints = new ArrayList();
                    ArrayList endPoints = new ArrayList();
                    ArrayList tempPoints = new ArrayList();

                    startPoints = (ArrayList)startPointsList.Clone();
                    endPoints = (ArrayList)endPointsList.Clone();

                    bool result = false;
                    // Both copies are sorted in place before the scans below, which walk them
                    // front to back.
                    RoutingAlgorithm.SortPointList(startPoints, 0, 0);
                    RoutingAlgorithm.SortPointList(endPoints, 0, 0);

                    // Looks for any start anchor that equals an end anchor; the !result test in
                    // both loop conditions stops the scan at the first match.
                    int indexEnd = 0;
                    for (; indexEnd < endPoints.Count && !result; indexEnd++)
                    {
                        RoutePoints rPointEnd = (RoutePoints)endPoints[indexEnd];
                        int count = 0;
                        for (; count < startPoints.Count && !result; count++)
                        {
                            RoutePoints rPointStart = (RoutePoints)startPoints[count];
                            if (rPointStart.AnchorPoint == rPointEnd.AnchorPoint)
                            {
                                result = true;
                            }
                        }
                    }
                    // With no shared anchor, one start is chosen relative to the first sorted end
                    // by Y. The scan stops at a start with equal Y, or at the first start with
                    // larger Y and then steps back one. Example: start Ys 10, 30, 50 and first end
                    // Y 40 stop at index 2 (50 > 40) and step back to index 1 (Y 30). If no start
                    // reaches the end's Y, the loop runs out and the index is clamped to the last
                    // start.
                    if (!result)
                    {
                        //keine Connections Start Punkte und End Punkte üperschneiden sich, 
                        //finde den Start Punkt der am nähersten zu den End Punkten liegt, 
                        //und mache routing
                        int count = 0;
                        for (count = 0; count < startPoints.Count; count++)
                        {
                            RoutePoints startRPoint = (RoutePoints) startPoints[count];

                            if (startRPoint.AnchorPoint.Y == ((RoutePoints) endPoints[0]).AnchorPoint.Y)
                            {
                                break;
                            }

                            if (startRPoint.AnchorPoint.Y > ((RoutePoints) endPoints[0]).AnchorPoint.Y)
                            {
                                if (count > 0)
                                {
                                    count--; 
                                }
                                break;
                            }
                        }
                        if (count >= startPoints.Count)
                        {
                            count = startPoints.Count - 1;
                        }
                        // The chosen start alone is routed against all ends; then the still empty
                        // tempPoints list is passed with all sorted starts, and both calls write
                        // into the same lineList.
                        ArrayList tempRoutePoints = new ArrayList();
                        tempRoutePoints.Add((RoutePoints)startPoints[count]);
                        m_RoutingAlgorithm.PerformRouting(tempRoutePoints, endPoints, lineList);
                        m_RoutingAlgorithm.PerformRouting(tempPoints, startPoints, lineList);
                    }
                    else
                    {
                        // verbinde die Connections Start Punkte und End Punkte
                        for (indexEnd = 0; indexEnd < endPoints.Count; indexEnd++)
                        {
                            RoutePoints endPoint = (RoutePoints)endPoints[indexEnd];
                            // isContained records whether any start shares this end's anchor;
                            // because appended ends join startPoints, a repeated end anchor is
                            // appended only once.
                            bool isContained = false;
                            for (int indexStart = 0; indexStart < startPoints.Count; indexStart++)
                            {
                                RoutePoints startPoint = (RoutePoints)startPoints[indexStart];
                                if (startPoint.AnchorPoint == endPoint.AnchorPoint)
                                {
                                    isContained = true;
                                }
                            }
                            if (!isContained)
                            {
                                startPoints.Add(endPoint);
                            }
                        }
                        // All starts plus the newly appended ends go in as one list, with the
                        // empty tempPoints as the second.
                        m_RoutingAlgorithm.PerformRouting(startPoints, tempPoints, lineList);
                    }
                }
            }
            else
            {
                // With zero or one start, the fields themselves are passed, starts first and ends
                // second.
                m_RoutingAlgorithm.PerformRouting(startPointsList, endPointsList, lineList);
            }
            // The junction step gets the original field lists, not the sorted or merged copies.
            junctionList.Clear();
            CreateLineDirectionsAndJunctions(startPointsList, endPointsList, lineList, junctionList);
        } // FindRoute()

        /// <summary>
        /// Rebuilds lineList in normalized form. Horizontal and vertical segments are split off and
        /// oriented; anything else is dropped when lineList is cleared. Each row or column of
        /// collinear segments is swept as start and end events, and each stretch between
        /// consecutive events while coverage is open becomes its own segment, so overlaps are cut
        /// at each other's ends. Cut points and anchors become junction candidates, which are then
        /// thinned, and with exactly one start the lines are re-chained outward from it.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private void CreateLineDirectionsAndJunctions(ArrayList startPoints, ArrayList endPoints, List<Lines> lineList, List<Point> junctionList)
        {
            // With no segments nothing is rebuilt, and junctionList stays as FindRoute left it,
            // which is empty.
            if (lineList.Count < 1)
            {
                return;
            }

            List<Lines> horizontalLines = new List<Lines>(); // list of lines in horizontal direction
            List<Lines> verticalLines = new List<Lines>(); // list of lines in vertical direction
            List<SortPoints> sortList = new List<SortPoints>(); // temp list for ordering line start/end points

            // devide lines into lists of horizontal and vertical lines, and ensure corrent line direction
            foreach (Lines line in lineList)
            {
                // Each segment is oriented so StartPoint holds the smaller coordinate, which the
                // sweep turns into the opening event.
                if (line.horziontal())
                {
                    if (!line.ToRight()) line.ChangeDirection();
                    horizontalLines.Add(line);
                }
                else if (line.vertical())
                {
                    if (!line.ToBottom()) line.ChangeDirection();
                    verticalLines.Add(line);
                }
            }
            // clear list of wires
            lineList.Clear();
            // sort horizontal lines
            horizontalLines.Sort(new horLinesComparer());
            // sort vertical lines
            verticalLines.Sort(new vertLinesComparer());

            // devide horizontal lines into overlapping parts
            // and remove overlapping parts
            for (int i = 0; i < horizontalLines.Count; )
            {
                // Each pass gathers the run of lines sharing line i's StartPoint.Y; a row is only
                // gathered while consecutive lines match, so the horLinesComparer sort has to keep
                // such lines adjacent.
                int yPos = horizontalLines[i].StartPoint.Y;
                // sort lines by Y value
                sortList.Clear();
                // j marks the run's first index, so the duplicate test never compares with a line
                // from the previous row; it only catches a line whose X extent matches the line
                // directly before it.
                int j = i;
                while (i < horizontalLines.Count
                       && yPos == horizontalLines[i].StartPoint.Y)
                {
                    // jump over lines lying on top of each other
                    if (!(i != j
                        && horizontalLines[i - 1].StartPoint.X == horizontalLines[i].StartPoint.X
                        && horizontalLines[i - 1].EndPoint.X == horizontalLines[i].EndPoint.X))
                    {
                        // Each kept line adds an opening event at its left X and a closing event
                        // at its right X.
                        SortPoints tempPoint = new SortPoints();
                        tempPoint.init(horizontalLines[i].StartPoint.X, true);
                        sortList.Add(tempPoint);
                        tempPoint = new SortPoints();
                        tempPoint.init(horizontalLines[i].EndPoint.X, false);
                        sortList.Add(tempPoint);
                    }
                    ++i;
                }

                if (sortList.Count > 0)
                {
                    // In the sweep, openRequests counts the segments covering the current
                    // position, and sortPoint is the last event position while any segment is open
                    // and -1 otherwise. Example: lines x 0..10 and 5..20 on y 3 give open 0, open
                    // 5, close 10 and close 20. They emit 0..5, 5..10 and 10..20 and push 0, 5, 5,
                    // 10, 10 and 20 as junction candidates.
                    int openRequests = 0;
                    int sortPoint = -1;
                    sortList.Sort(new sortPointsComparer());
                    // determine lines from overlapping points
                    for (int k = 0; k < sortList.Count; k++)
                    {
                        if (sortList[k].start)
                        {
                            openRequests++;
                            // An opening inside covered ground cuts the current stretch. At
                            // sortPoint -1 (nothing open) or at the same position nothing is
                            // emitted, so gaps between separate wires never become segments.
                            if (sortPoint >= 0 && sortPoint != sortList[k].pos)
                            {
                                Lines newLine = new Lines();
                                newLine.StartPoint = new System.Drawing.Point(sortPoint, yPos);
                                newLine.EndPoint = new System.Drawing.Point(sortList[k].pos, yPos);
                                junctionList.Add(newLine.StartPoint);
                                junctionList.Add(newLine.EndPoint);
                                lineList.Add(newLine);
                            }
                            sortPoint = sortList[k].pos;
                        }
                        else // erase a request
                        {
                            // A closing event with nothing open means the events did not pair up,
                            // and the whole routing is abandoned with RouteNotFoundException.
                            if (openRequests <= 0 || sortPoint < 0)
                            {
                                throw new RouteNotFoundException();
                            }

                            openRequests--;
                            // no junctions at line ends!
                            if (sortPoint != sortList[k].pos)
                            {
                                Lines newLine = new Lines();
                                newLine.StartPoint = new System.Drawing.Point(sortPoint, yPos);
                                newLine.EndPoint = new System.Drawing.Point(sortList[k].pos, yPos);
                                junctionList.Add(newLine.StartPoint);
                                junctionList.Add(newLine.EndPoint);
                                lineList.Add(newLine);
                            }
                            // After a close, cutting continues from this position if other
                            // segments still cover it; otherwise sortPoint resets to -1 so the
                            // next opening emits no gap segment.
                            if (openRequests > 0)
                                sortPoint = sortList[k].pos;
                            else
                                sortPoint = -1;
                        }
                    }
                }
            }

            // Vertical lines get the same grouping, skip test and sweep, with X fixed per column
            // and Y as the swept coordinate.
            for (int i = 0; i < verticalLines.Count; )
            {
                int xPos = verticalLines[i].StartPoint.X;
                // sort lines by X value
                sortList.Clear();
                int j = i;
                while (i < verticalLines.Count
                       && xPos == verticalLines[i].StartPoint.X)
                {
                    // jump over lines lying on top of each other
                    if (!(i != j
                        && verticalLines[i - 1].StartPoint.Y == verticalLines[i].StartPoint.Y
                        && verticalLines[i - 1].EndPoint.Y == verticalLines[i].EndPoint.Y))
                    {
                        SortPoints tempPoint = new SortPoints();
                        tempPoint.init(verticalLines[i].StartPoint.Y, true);
                        sortList.Add(tempPoint);
                        tempPoint = new SortPoints();
                        tempPoint.init(verticalLines[i].EndPoint.Y, false);
                        sortList.Add(tempPoint);
                    }
                    ++i;
                }

                if (sortList.Count > 0)
                {
                    int openRequests = 0;
                    int sortPoint = -1;
                    sortList.Sort(new sortPointsComparer());
                    // determine lines from overlapping points
                    for (int k = 0; k < sortList.Count; k++)
                    {
                        if (sortList[k].start)
                        {
                            openRequests++;
                            if (sortPoint >= 0 && sortPoint != sortList[k].pos)
                            {
                                Lines newLine = new Lines();
                                newLine.StartPoint = new System.Drawing.Point(xPos, sortPoint);
                                newLine.EndPoint = new System.Drawing.Point(xPos, sortList[k].pos);
                                lineList.Add(newLine);
                                junctionList.Add(newLine.StartPoint);
                                junctionList.Add(newLine.EndPoint);
                            }
                            sortPoint = sortList[k].pos;
                        }
                        else // erase a request
                        {
                            if (openRequests <= 0 || sortPoint < 0)
                            {
                                 throw new RouteNotFoundException();
                            }

                            openRequests--;
                            // no junctions at line ends!
                            if (sortPoint != sortList[k].pos)
                            {
                                Lines newLine = new Lines();
                                newLine.StartPoint = new System.Drawing.Point(xPos, sortPoint);
                                newLine.EndPoint = new System.Drawing.Point(xPos, sortList[k].pos);
                                junctionList.Add(newLine.StartPoint);
                                junctionList.Add(newLine.EndPoint);
                                lineList.Add(newLine);
                            }
                            if (openRequests > 0)
                                sortPoint = sortList[k].pos;
                            else
                                sortPoint = -1;
                        }
                    }
                }
            }

            // add start and endpoints 
            for (int i = 0; i < startPoints.Count; i++)
            {
                // Every start and end anchor from the original lists also joins the candidates, so
                // anchors count toward the thinning below.
                junctionList.Add(((RoutePoints)startPoints[i]).AnchorPoint);
            }
            for (int i = 0; i < endPoints.Count; i++)
            {
                junctionList.Add(((RoutePoints)endPoints[i]).AnchorPoint);
            }

            // sort the junctions
            junctionList.Sort(new toolPointComparer());

            // remove double junctions
            for (int i = junctionList.Count - 1; i >= 0; )
            {
                // The thinning walks runs of equal points from the end, relying on the sort to
                // make equal points adjacent. A run of one or two is removed completely, and a run
                // of n > 2 loses n - 1 points and keeps one. Example: a point present twice
                // disappears, while a point present three times stays once.
                int doubelJunctionCounter = 1;
                Point junction = junctionList[i];
                int j = i - 1;
                while (j >= 0 && junction == junctionList[j])
                {
                    doubelJunctionCounter++;
                    --j;
                }
                if (doubelJunctionCounter > 2)
                {
                   --doubelJunctionCounter;
                }
                junctionList.RemoveRange(i - (doubelJunctionCounter - 1), doubelJunctionCounter);
                // The walk continues at the index before the run; the removals happened above it,
                // so j still refers to the same element.
                i = j;
            }

            // With a single start, the lines are reordered into a chain walked from its anchor.
            if (startPoints.Count == 1)
            {
                List<Lines> tempLineList = new List<Lines>();
                tempLineList.AddRange(lineList);
                lineList.Clear();
                Point startPoint = ((RoutePoints)startPoints[0]).AnchorPoint;
                correctLineDirection(startPoint, tempLineList, lineList);
            }
        }

        /// <summary>
        /// Walks depth-first from startPoint. Each remaining line that touches the current point
        /// moves to lineList, flipped first when its EndPoint is the touching end so it runs away
        /// from the walk, and the walk recurses from its far end. i restarts at 0 after each
        /// recursion because the list has shrunk. Lines never reached from the start stay in
        /// tempLineList and so are left out of lineList, and recursion depth grows with chain
        /// length.
        /// </summary>
        private void correctLineDirection(Point startPoint, List<Lines> tempLineList, List<Lines> lineList)
        {
            for (int i = 0; i < tempLineList.Count; )
            {
                if (tempLineList[i].StartPoint == startPoint)
                {

                    Lines tempLine = tempLineList[i];
                    lineList.Add(tempLine);
                    tempLineList.RemoveAt(i);
                    correctLineDirection(tempLine.EndPoint, tempLineList, lineList);
                    i = 0;
                }
                else if (tempLineList[i].EndPoint == startPoint)
                {
                    Lines tempLine = tempLineList[i];
                    tempLine.ChangeDirection();
                    lineList.Add(tempLine);
                    tempLineList.RemoveAt(i);
                    correctLineDirection(tempLine.EndPoint, tempLineList, lineList);
                    i = 0;
                }
                else
                {
                    ++i;
                }
            }

        }

        // lines are always marked with a distance from the original
        // position by one grid cell
        private void markLine(int startX, int startY, int endX, int endY)
        {
            // check if line is vertical
            if (startX == endX)
            {
                // check if start < end position
                if (startY > endY)
                {
                    int temp = startY;
                    startY = endY;
                    endY = temp;
                }
                // decrement start and increment end
                --startY;
                ++endY;
                          
            }
            else // line is horizontal: startY == endY
            {
                // check if start < end position
                if (startX > endX)
                {
                    int temp = startX;
                    startX = endX;
                    endX = temp;
                }
                // decrement start and increment end
                --startX;
                ++endX;                
            }

            // Example: a horizontal line from x 8 to x 3 on y 5 is ordered to 3..8 and widened to
            // 2..9 before marking. A single point (startX == endX) takes the vertical branch and
            // is widened in Y.
            m_RoutingGrid.MarkLine(startX, startY, endX, endY);
        }

        /// <summary>
        /// The one-cell widening of markLine applies to every line marked through here.
        /// </summary>
        internal void GridMarkLine(int startX, int startY, int endX, int endY)
        {
            markLine(startX, startY, endX, endY);
        }

        /// <summary>
        /// Coordinates are clamped to at least 1 and then ordered so MarkRectangle gets left &lt;=
        /// right and top &lt;= bottom. Example: (0, 5, -3, 2) clamps to (1, 5, 1, 2) and is
        /// reordered to (1, 2, 1, 5).
        /// </summary>
        internal void GridMarkObject(int left, int top, int right, int bottom)
        {
            if (left < 1) left = 1;
            if (top < 1) top = 1;
            if (right < 1) right = 1;
            if (bottom < 1) bottom = 1;

            if (left >= right)
            {
                int temp = left;
                left = right;
                right = temp;
            }
            if (top >= bottom)
            {
                int temp = top;
                top = bottom;
                bottom = temp;
            }

            m_RoutingGrid.MarkRectangle(left, top, right, bottom);
        }

        /// <summary>
        /// Works like GridMarkObject, but a positive connection Y on a side narrows the body by one
        /// column there and marks a one-row strip across that column at the connection Y. Example:
        /// left 4, right 10 and leftConnectionY 7 mark the body from column 5 to 10 plus
        /// (4,7)-(5,7). A value of 0 or less leaves that side unchanged.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal void GridMarkObjectDirectVertLinks(
            int left, int top, int right, int bottom, int leftConnectionY, int rightConnectionY)
        {
            if (left < 1) left = 1;
            if (top < 1) top = 1;
            if (right < 1) right = 1;
            if (bottom < 1) bottom = 1;

            if (left > right)
            {
                int temp = left;
                left = right;
                right = temp;
            }
            if (top > bottom)
            {
                int temp = top;
                top = bottom;
                bottom = temp;
            }

            if (leftConnectionY > 0) ++left;
            if (rightConnectionY > 0) --right;

            m_RoutingGrid.MarkRectangle(left, top, right, bottom);

            if (leftConnectionY > 0)
                m_RoutingGrid.MarkRectangle(left - 1, leftConnectionY, left, leftConnectionY);

            if (rightConnectionY > 0)
                m_RoutingGrid.MarkRectangle(right, rightConnectionY, right + 1, rightConnectionY);
        }

        /// <summary>
        /// Steps down one row at a time from startRow until IsFreeRow accepts one; the search has
        /// no upper limit.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal int GetNextFreeRow(int startRow, bool verticalLinesAllowed)
        {
            int tryRow = startRow;
            while (!IsFreeRow(tryRow, verticalLinesAllowed))
            {
                ++tryRow;
            }
            return tryRow;
        }

        /// <summary>
        /// Any entry for testRow in HorizontalLines makes the row occupied. Otherwise, when
        /// vertical lines are not allowed, each SortedList in VerticalLines is scanned, with keys
        /// and values read as boxed ints. A value of 0 is accepted the same as one reaching
        /// testRow.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal bool IsFreeRow(int testRow, bool verticalLinesAllowed)
        {
            if (m_RoutingGrid.HorizontalLines.ContainsKey(testRow))
                return false;

            if (!verticalLinesAllowed)
            {
                foreach (object obj in m_RoutingGrid.VerticalLines.Values)
                {
                    if (obj is SortedList)
                    {
                        SortedList list = (SortedList)obj;
                        bool lineFound = false;
                        for (int i = 0; i < list.Count && !lineFound; ++i)
                        {
                            if ((int)list.GetKey(i) <= testRow)
                            {
                                if ((int)list.GetByIndex(i) >= testRow
                                    || (int)list.GetByIndex(i) == 0)
                                {
                                    lineFound = true;
                                }
                            }
                        }
                        if (!lineFound)
                            return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Column counterpart of GetNextFreeRow, stepping right from startColumn.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal int getNextFreeColumn(int startColumn, bool horizontalLinesAllowed)
        {
            int tryColumn = startColumn;
            while (!isFreeColumn(tryColumn, horizontalLinesAllowed))
            {
                ++tryColumn;
            }
            return tryColumn;
        }

        /// <summary>
        /// Mirrors IsFreeRow with the roles of the two line tables swapped.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal bool isFreeColumn(int testColumn, bool horizontalLinesAllowed)
        {
            if (m_RoutingGrid.VerticalLines.ContainsKey(testColumn))
                return false;

            if (!horizontalLinesAllowed)
            {
                foreach (object obj in m_RoutingGrid.HorizontalLines.Values)
                {
                    if (obj is SortedList)
                    {
                        SortedList list = (SortedList)obj;
                        bool lineFound = false;
                        for (int i = 0; i < list.Count && !lineFound; ++i)
                        {
                            if ((int)list.GetKey(i) <= testColumn)
                            {
                                if ((int)list.GetByIndex(i) >= testColumn
                                    || (int)list.GetByIndex(i) == 0)
                                {
                                    lineFound = true;
                                }
                            }
                        }
                        if (!lineFound)
                            return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Both loops are inclusive, so Rectangle.Bottom and Right (Y + Height, X + Width) are
        /// examined too. Example: Rectangle(2, 3, 4, 5) checks rows 3 to 8 and columns 2 to 6. Rows
        /// and columns without an entry pass, and an entry that is not a SortedList is skipped.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal bool isRectFree(Rectangle testRect)
        {
            int indexRow;
            SortedList list;
            int i;
            int indexColumn;

            // examine horizontal lines
            for (indexRow = testRect.Top; indexRow <= testRect.Bottom; ++indexRow)
            {
                if (m_RoutingGrid.HorizontalLines.ContainsKey(indexRow))
                {
                    list = m_RoutingGrid.HorizontalLines[indexRow] as SortedList;
                    if (list != null)
                    {
                        bool lineFound = false;
                        for (i = 0; i < list.Count && !lineFound; ++i)
                        {
                            if ((int)list.GetKey(i) <= testRect.Left)
                            {
                                if ((int)list.GetByIndex(i) >= testRect.Right
                                    || (int)list.GetByIndex(i) == 0)
                                {
                                    lineFound = true;
                                }
                            }
                        }
                        if (!lineFound)
                            return false;
                    }
                }
            }

            // examine vertical lines
            for (indexColumn = testRect.Left; indexColumn <= testRect.Right; ++indexColumn)
            {
                if (m_RoutingGrid.VerticalLines.ContainsKey(indexColumn))
                {
                    list = m_RoutingGrid.VerticalLines[indexColumn] as SortedList;
                    if (list != null)
                    {
                        bool lineFound = false;
                        for (i = 0; i < list.Count && !lineFound; ++i)
                        {
                            if ((int)list.GetKey(i) <= testRect.Top)
                            {
                                if ((int)list.GetByIndex(i) >= testRect.Bottom
                                    || (int)list.GetByIndex(i) == 0)
                                {
                                    lineFound = true;
                                }
                            }
                        }
                        if (!lineFound)
                            return false;
                    }
                }
            }
    
            return true;
        }

        /// <summary>
        /// Exposes the grid's own line table, keyed by row here and by column in VerticalList, with
        /// SortedList values as the queries above read them.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Hashtable HorizontalList
        {
            get
            {
                return m_RoutingGrid.HorizontalLines;
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Hashtable VerticalList
        {
            get
            {
                return m_RoutingGrid.VerticalLines;
            }
        }
	}
    /// <summary>
    /// Thrown by the sweep in CreateLineDirectionsAndJunctions, and so out of FindRoute, when a
    /// closing event has no open segment.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1064:ExceptionsShouldBePublic", Justification = "Internal usage only")]
    [SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable", Justification = "Internal usage only")]
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "Internal usage only")]
    internal class RouteNotFoundException : Exception
    {
    	internal RouteNotFoundException()
    	{
    	}
    }
    [SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable", Justification = "Internal usage only")]
    [SuppressMessage("Microsoft.Design", "CA1064:ExceptionsShouldBePublic", Justification = "Internal usage only")]
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "Internal usage only")]
    internal class InvalidDataForRoutingException : Exception
    {
    	internal InvalidDataForRoutingException()
    	{
    	}
    }
    [SuppressMessage("Microsoft.Design", "CA1064:ExceptionsShouldBePublic", Justification = "Internal usage only")]
    [SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable", Justification = "Internal usage only")]
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "Internal usage only")]
    internal class InternalRoutingErrorException : Exception
    {
    	internal InternalRoutingErrorException()
    	{
    	}
    }

} // namespace Syritia.ST.Graphic.GraphicEditorBase
