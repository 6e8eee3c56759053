using System;
using System.Collections;
using System.Collections.Generic;
using Syritia.GraphicData;
using System.Diagnostics.CodeAnalysis;

namespace Syritia.ST.Graphic.GraphicEditorBase
{
    /// <summary>
    /// Grid for routing
    /// </summary>
    internal class RoutingGrid
    {
        private int rightWSBorder;
        private int bottomWSBorder;
        /// <summary>
        /// Per line number, a SortedList of free segments: key is the first free cell, value is the
        /// last free cell, and 0 means free to the open end. Marking cells 5..8 on an unmarked line
        /// gives {1:5, 8:0}.
        /// </summary>
        private Hashtable horizontalLines = new Hashtable(53);
        private Hashtable verticalLines = new Hashtable(53);
        // used to detect "destroying" of polylines
        private Hashtable noCrossHorizontalLines = new Hashtable(53);
        private Hashtable noCrossVerticalLines = new Hashtable(53);
        /// <summary>
        /// Returned to callers through ProtectionList; nothing in this class fills or clears it.
        /// </summary>
        private MultiList protectionList = new MultiList();


        /// <summary>
        /// Initializes a new instance of the RoutingGrid
        /// </summary>
        internal RoutingGrid()
        {
            Init();
        }


        /// <summary>
        /// arranged list of horizontal lines
        /// </summary>
        internal Hashtable HorizontalLines
        {
            get
            {
                return horizontalLines;
            }
        }

        /// <summary>
        /// arranged list of vertical lines
        /// </summary>
        internal Hashtable VerticalLines
        {
            get
            {
                return verticalLines;
            }
        }

        internal Hashtable NoCrossHorizontalLines
        {
            get
            {
                return noCrossHorizontalLines;
            }
        }


        internal Hashtable NoCrossVerticalLines
        {
            get
            {
                return noCrossVerticalLines;
            }
        }

        internal MultiList ProtectionList
        {
            get
            {
                return protectionList;
            }
        }



        internal int RightWSBorder
        {
            get
            {
                return rightWSBorder;
            }
            set
            {
                rightWSBorder = value;
            }
        }

        internal int BottomWSBorder
        {
            get
            {
                return bottomWSBorder;
            }
            set
            {
                bottomWSBorder = value;
            }
        }

        /// <summary>
        /// sets fields to initialize values
        /// </summary>
        internal void Init()
        {
            // Borders are reset here but not the line tables; ResetObjects clears those
            // separately.
            rightWSBorder = 0;
            bottomWSBorder = 0;
        }

        /// <summary>
        /// Clears all four tables, so every line and column counts as never marked again. Borders
        /// and ProtectionList are left unchanged.
        /// </summary>
        internal void ResetObjects()
        {
            horizontalLines.Clear();
            verticalLines.Clear();
            noCrossHorizontalLines.Clear();
            noCrossVerticalLines.Clear();
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        internal void ResetLines()
        {

        }

        /// <summary>
        /// Marks a rectangle 
        /// </summary>
        internal void MarkRectangle(int left, int top, int right, int bottom)
        {
            for (int iRow = top; iRow <= bottom; iRow++)
            {
                MarkHorizontalLineSegmentOccupied(horizontalLines, iRow, left, right);
                MarkHorizontalLineSegmentOccupied(noCrossHorizontalLines, iRow, left, right);
            }

            for (int iColumn = left; iColumn <= right; iColumn++)
            {
                MarkVertictalLineSegmentOccupied(verticalLines, iColumn, top, bottom);
                MarkVertictalLineSegmentOccupied(noCrossVerticalLines, iColumn, top, bottom);
            }
        }

        /// <summary>
        /// Only axis-parallel lines are marked; a diagonal line, or one lying on coordinate 0 or
        /// below, is ignored. The start is raised to 1 because free lists begin at cell 1.
        /// </summary>
        internal void MarkLine(int startX, int startY, int endX, int endY)
        {
            // vertical line
            if ((startX == endX) && (startX > 0))
            {
                // Only startY is raised to 1; the lower bound is taken after that by Math.Min.
                if (startY < 1)
                    startY = 1;
                int startYtmp = Math.Min(startY, endY);
                int endYtmp = Math.Max(startY, endY);
                MarkVertictalLineSegmentOccupied(verticalLines, startX, startYtmp, endYtmp);
                // mark the no cross line as well
                for (int i = startYtmp; i <= endYtmp; i++)
                {
                    // One cell on each crossed row is blocked, so a horizontal route can run
                    // beside this vertical segment but not through it.
                    MarkHorizontalLineSegmentOccupied(noCrossHorizontalLines, i, startX, startX);
                }
            }
                // horizontal line
            else if ((startY == endY) && (startY > 0))
            {
                if (startX < 1)
                    startX = 1;
                int startXtmp = Math.Min(startX, endX);
                int endXtmp = Math.Max(startX, endX);
                MarkHorizontalLineSegmentOccupied(horizontalLines, startY, startXtmp, endXtmp);
                // mark the no cross line as well
                for (int i = startXtmp; i <= endXtmp; i++)
                {
                    // One cell on each crossed column is blocked, so a vertical route cannot cut
                    // through this horizontal segment.
                    MarkVertictalLineSegmentOccupied(noCrossVerticalLines, i, startY, startY);
                }
            }
        }


        /// <summary>
        /// Marks a range of a horizontal line 
        /// </summary>
        private static void MarkHorizontalLineSegmentOccupied(Hashtable horizontalLinesTable, int line, int left, int right)
        {
            // An empty range must not create a line entry, because an entry with no free segments
            // reads differently from an unmarked line.
            if (left > right)
                return;

            if (horizontalLinesTable.ContainsKey(line))
            {
                SortedList sortedList = horizontalLinesTable[line] as SortedList;
                SortedList newSortedList = new SortedList();
                if (sortedList == null)
                {
                    throw new InternalRoutingErrorException();
                }
                // Walks the free segments in key order. Each one is kept, cut at the front, cut at
                // the back, split in two, or dropped when it lies wholly inside the marked range.
                for (int i = 0; i < sortedList.Count; i++)
                {
                    int key = (int)sortedList.GetKey(i);
                    int val = (int)sortedList.GetByIndex(i);
                    // The segment overlaps the marked range when it starts before right and does
                    // not end at or before left.
                    if (key < right && !(val != 0 && val <= left))
                    {
                        // The segment starts inside the range and runs past right, so only its
                        // tail from right onward stays free. Example: free 3..10 with range 2..6
                        // leaves 6..10.
                        if (left <= key && (val == 0 || val > right))
                        {
                            // existing line short before the new line so add both lines and the new line ends not with existing line
                            // begin new line
                            //
                            // previous                |----|
                            // current                   |---|
                            // next                          |-|
                            //
                            // existing dont overlaps so that existing line is to insert

                            // 1. close the new linie (set to existing section end)
                            newSortedList.Add(right, val);


                            //    keep in mind, no overlapping exists so throw out 
                            //    possible lines in new sortedlist in any case a new line will be opened
                        }
                        else if (left > key)
                        {
                            // 2. close the current line

                            // 1. current section open
                            // new list
                            // 1---------------
                            // new line insert

                            // 2. current section closed
                            // close the current line in new list  (new list = 1-L;  L-0)
                            newSortedList.Add(key, left);
                            // If the segment also runs past right, it is split and the tail after
                            // right stays free as well. Example: free 1..0 (open) with range 5..8
                            // gives {1:5, 8:0}.
                            if (right < val || val == 0)
                            {
                                // open a new line at new line end with the end of the current section as end of line
                                // previous             |----|       |------|
                                // current                |-------|
                                // next                      |-----|

                                // 3. we have to close open sections in list
                                newSortedList.Add(right, val);
                            }
                        }


                    }
                    else
                    {
                        // keep current
                        newSortedList.Add(key, val);
                    }
                }
                // The list is replaced rather than edited in place, because SortedList entries
                // cannot be changed while it is being walked by index.
                horizontalLinesTable[line] = newSortedList;
            }
            else
            {
                // First mark on this line: everything before left and everything after right stays
                // free.
                SortedList allnewSortedList = new SortedList();
                // open new linie in new list (start-L)  L-------------
                if (left > 1)
                {
                    allnewSortedList.Add(1, left);
                }
                // close new line in new list (L-0)       L------------------------ |-------|
                allnewSortedList.Add(right, 0);

                horizontalLinesTable.Add(line, allnewSortedList);

            }
        }

        /// <summary>
        /// Marks a vertical line 
        /// </summary>
        private static void MarkVertictalLineSegmentOccupied(Hashtable verticalLinesTable, int column, int top, int bottom)
        {
            if (top > bottom)
                return;

            if (verticalLinesTable.ContainsKey(column))
            {
                SortedList sortedList = verticalLinesTable[column] as SortedList;
                SortedList newSortedList = new SortedList();
                if (sortedList == null)
                {
                    throw new InternalRoutingErrorException();
                }
                for (int i = 0; i < sortedList.Count; i++)
                {
                    int key = (int)sortedList.GetKey(i);
                    int val = (int)sortedList.GetByIndex(i);

                    if (key < bottom && !(val != 0 && val <= top))
                    {
                        if ((top <= key) && (val == 0 || val > bottom))
                        {
                            // existing line short before the new line so add both lines and the new line ends not with existing line
                            // begin new line
                            newSortedList.Add(bottom, val);
                        }
                        else if (top > key)
                        {
                            newSortedList.Add(key, top);

                            if (bottom < val || val == 0)
                            {
                                newSortedList.Add(bottom, val);
                            }
                        }
                        

                    }
                    else
                    {
                        // keep current
                        newSortedList.Add(key, val);
                    }
                }
                verticalLinesTable[column] = newSortedList;
            }
            else
            {
                SortedList allnewSortedList = new SortedList();
                // open new linie in new list (start-L)
                if (top > 1)
                {
                    allnewSortedList.Add(1, top);
                }
                // close new line in new list (L-0)
                allnewSortedList.Add(bottom, 0);

                verticalLinesTable.Add(column, allnewSortedList);
            }
        }

        /// <summary>
        /// Check whether a vertical line segment is occupied by other rectangles
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal bool IsVertictalLineSegmentOccupied(int column, int top, int bottom)
        {
            // set to real values
            if (top > bottom)
            {
                int swapTmp = top;
                top = bottom;
                bottom = swapTmp;
            }

            // search the line isn't all rectangles free
            if (verticalLines.ContainsKey(column))
            {
                SortedList sortedList = verticalLines[column] as SortedList;
                if (sortedList == null)
                {
                    throw new InternalRoutingErrorException();
                }
                for (int i = 0; i < sortedList.Count; i++)
                {
                    int key = (int)sortedList.GetKey(i);
                    int val = (int)sortedList.GetByIndex(i);

                    // Returns false as soon as any free segment satisfies this test.
                    if (key <= top && (val == 0 || val >= bottom))
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }


            return true;
        }


        /// <summary>
        /// Check whether a horizontal line segment is occupied by other rectangles
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal bool IsHorizontalLineSegmentOccupied(int line, int left, int right)
        {
            // set to real values
            if (left > right)
            {
                int swapTmp = left;
                left = right;
                right = swapTmp;
            }


            // search the line isn't all rectangles free
            if (horizontalLines.ContainsKey(line))
            {
                SortedList sortedList = horizontalLines[line] as SortedList;
                if (sortedList == null)
                {
                    throw new InternalRoutingErrorException();
                }
                for (int i = 0; i < sortedList.Count; i++)
                {
                    int key = (int)sortedList.GetKey(i);
                    int val = (int)sortedList.GetByIndex(i);

                    if (key <= left && (val == 0 || val >= right))
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }


            return true;
        }
    }
}
