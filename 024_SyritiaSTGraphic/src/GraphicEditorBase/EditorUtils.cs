/*
 * Gathers stateless static helpers for the graphic editor. They translate object numbers through
 * old/new allocation lists, load function block descriptions from XML, snap offsets to the grid,
 * parse diagnostic codes and integer lists, and do rectangle and point arithmetic in document
 * coordinates. Collection helpers walk Go objects or document layers to find extents, top-left
 * points and visible bounds, and CreatePreview renders a selection to a bitmap for dragging. Some
 * helpers build on others: GetBounds uses Union, the point overload of IntersectsRect goes through
 * ExpandRectangleF and Compress, and GetFBData delegates to GetFBConfig. The private constructor
 * keeps the class from being instantiated.
 */
#define CODE_ANALYSIS

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;

using Northwoods.Go;

using Syritia.ST.Graphic.GraphicSafeEditor;

namespace Syritia.ST.Graphic.GraphicEditorBase
{
    //////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// class containing utility methods
    /// </summary>
    //////////////////////////////////////////////////////////////////////////////////////
    internal class EditorUtils
    {
        // private constructor
        private EditorUtils()
        {
        }
        
        internal static long GetOldObjectNumberFromMapping(List<NewObjectNumberAllocation> mappings, long newObjectNumber)
        {
            // Linear scan for the first allocation whose new number matches. If the list is null
            // or holds no match, the input comes back unchanged. Example: with one entry old 7 →
            // new 42, passing 42 returns 7 and passing 5 returns 5.
            long objectNumber = newObjectNumber;
            if (mappings != null)
            {
                foreach (NewObjectNumberAllocation newObjectNumberAllocation in mappings)
                {
                    if (newObjectNumberAllocation.NewObjectNumber == newObjectNumber)
                    {
                        objectNumber = newObjectNumberAllocation.OldObjectNumber;
                        break;
                    }
                }
            }

            return objectNumber;
        }

        //////////////////////////////////////////////////////////////////////////////////////
        internal static long GetNewObjectNumberFromMapping(IEnumerable<NewObjectNumberAllocation> mappings, long oldObjectNumber)
        {
            // Mirror of GetOldObjectNumberFromMapping: finds the first entry whose old number
            // matches and returns its new number, else the input. The sequence is enumerated
            // afresh on each call.
            long objectNumber = oldObjectNumber;
            if (mappings != null)
            {
                foreach (NewObjectNumberAllocation newObjectNumberAllocation in mappings)
                {
                    if (newObjectNumberAllocation.OldObjectNumber == oldObjectNumber)
                    {
                        objectNumber = newObjectNumberAllocation.NewObjectNumber;
                        break;
                    }
                }
            }

            return objectNumber;
        }

        //////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Retrun the height of a Textbox for a given font
        /// </summary>        
        //////////////////////////////////////////////////////////////////////////////////////
        internal static float CalculateTextBoxHeight(Font font)
        {
            // Measures by building an unshown TextBox with the font and a sample text, then
            // reading the height the control picks for that font.
            TextBox testTextBox = new TextBox();
            testTextBox.Font = font;
            testTextBox.Text = "XXX";

            return testTextBox.Height;
        }

        //////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Checks whether object number is zero
        /// </summary>
        //////////////////////////////////////////////////////////////////////////////////////
        internal static bool IsZero(long objectNumber)
        {
            if (objectNumber == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Searches for function block configuration xml file and creates FunctionBlockConfiguration class
        /// </summary>
        /// <param name="fbName">function block name</param>
        /// <param name="libraryPath">library path</param>
        /// <returns>function block description</returns>
        public static FunctionBlockConfiguration GetFBData(string fbName, string libraryPath)
        {
            // The name is appended directly to the path with no separator, so libraryPath must
            // already end in one; a path ending in a separator plus FB1 gives that path plus
            // FB1.xml.
            string fbConfigFileName = libraryPath + fbName + ".xml";

            FunctionBlockConfiguration fbConfig = EditorUtils.GetFBConfig(fbConfigFileName);

            return fbConfig;
        }

        /// <summary>
        /// Creates a FunctionBlockConfiguration object from the xml file i.e. xmlFilePath
        /// </summary>
        /// <param name="xmlFilePath">xmlFilePath</param>
        /// <returns>FB Config</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static FunctionBlockConfiguration GetFBConfig(string xmlFilePath)
        {
            FunctionBlockConfiguration fbConfig = null;

            // Returns null in three cases: the file is missing, reading or deserializing throws
            // (the exception is swallowed), or the root does not deserialize to a
            // FunctionBlockConfiguration, since the as cast then yields null.
            if (System.IO.File.Exists(xmlFilePath))
            {
                try
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(FunctionBlockConfiguration));

                    using (Stream inputStream = new FileStream(xmlFilePath, FileMode.Open, FileAccess.Read))
                    {
                        fbConfig = xmlSerializer.Deserialize(inputStream) as FunctionBlockConfiguration;
                    }

                    return fbConfig;
                }
                catch (Exception)
                {
                }
            }

            return null;
        }
        //////////////////////////////////////////////////////////////////////////////////////
        internal static SizeF NormOffsetToGrid(SizeF docOffset, SizeF gridSize, bool fullGridHeight)
        {
            SizeF returnSize = SizeF.Empty;
            // halfHeight is a divisor for the vertical step. A value of 1 keeps the full grid
            // height; a value of 2 halves it, so vertical snapping can land on half-grid lines.
            float halfHeight = fullGridHeight ? 1.0f : 2.0f;

            // Adding or subtracting half a step before the integer casts below, which truncate
            // toward zero, rounds each component to the nearest step, with halves going away from
            // zero. Zero takes the else branch but still snaps to zero.
            if (docOffset.Width > 0)
            {
                docOffset.Width += gridSize.Width / 2;
            }
            else
            {
                docOffset.Width -= gridSize.Width / 2;
            }

            if (docOffset.Height > 0)
            {
                docOffset.Height += gridSize.Height / (2 * halfHeight);
            }
            else
            {
                docOffset.Height -= gridSize.Height / (2 * halfHeight);
            }

            // Example with grid 10x10 and docOffset (17, -7). With full height, 22/10 → 2 → 20 and
            // -12/10 → -1 → -10. With half height the vertical step is 5, so -9.5/5 → -1 → -5.
            int zoomedWidth = (int)(docOffset.Width / gridSize.Width);
            int zoomedHeight = (int)(docOffset.Height / (gridSize.Height / halfHeight));

            returnSize.Width = zoomedWidth * gridSize.Width;
            returnSize.Height = zoomedHeight * gridSize.Height / halfHeight;

            return returnSize;

        }

        //////////////////////////////////////////////////////////////////////////////////////
        internal static bool ContainsOnlySignalOrComment(GoSelection goSelection)
        {
            // An empty selection returns true; any object that is not a Signal, DualSignal or
            // Comment returns false at once.
            foreach (GoObject go in goSelection)
            {
                if (!(go is Signal) &&
                    !(go is DualSignal) &&
                    !(go is Comment))
                {
                    return false;
                }
            }

            return true;
        }

        //////////////////////////////////////////////////////////////////////////////////////
        internal static bool ContainsGridSnap(GoSelection goSelection)
        {
            // True as soon as one FunctionBlock or SafeNetwork is found; an empty selection
            // returns false.
            foreach (GoObject go in goSelection)
            {
                if (go is FunctionBlock)
                {
                    return true;
                }
                if (go is SafeNetwork)
                {
                    return true;
                }
            }

            return false;
        }

        //////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// C031026.0.01.01_Make safe 31026: remove leading "16#" of diag code on show in field
        /// </summary>
        //////////////////////////////////////////////////////////////////////////////////////
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal static string ConvertDiagCode(string strValue, out bool isNull)
        {
            // isNull stays true unless a parsed value is nonzero, and it also stays true on any
            // parse failure. The flag alone therefore does not tell zero from invalid input.
            isNull = true;

            try
            {
                // Spaces are removed everywhere, not only at the ends, so "16# 00 1F" is read as
                // "16#001F". A null strValue throws here and lands in the catch.
                string tmpValue = strValue.Replace(" ", "");
                // Binary input is returned as lower-case hex without prefix or leading zeros:
                // "2#1010" gives "a".
                if (tmpValue.StartsWith("2#", StringComparison.Ordinal))
                {
                    tmpValue = tmpValue.Substring(2);
                    int tmpVal = Convert.ToInt32(tmpValue, 2);
                    if (tmpVal != 0)
                    {
                        isNull = false;
                    }
                    strValue = Convert.ToString(tmpVal, 16);
                    return strValue;
                }

                // Hex input keeps its digits as typed after the prefix, including leading zeros
                // and letter case; parsing only validates it and sets isNull. "16#001F" returns
                // "001F".
                if (tmpValue.StartsWith("16#", StringComparison.Ordinal))
                {
                    strValue = tmpValue.Substring(3);
                    int tmpVal = Convert.ToInt32(strValue, 16);
                    if (tmpVal != 0)
                    {
                        isNull = false;
                    }
                    return strValue;
                }

                // Input without a prefix is read as decimal and returned as hex: "255" gives "ff".
                // Non-digit characters or values outside the Int32 range throw.
                int decVal = Convert.ToInt32(tmpValue, 10);
                if (decVal != 0)
                {
                    isNull = false;
                }
                strValue = Convert.ToString(decVal, 16);
            }
            catch
            {
                // Every failure, including null input and overflow, yields an empty string with
                // isNull still true.
                strValue = "";
            }

            return strValue;
        }

        //////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Converts a string to an int array by the entered separator. Returns null on failure.
        /// </summary>
        /// <param name="value">value to split</param>
        /// <param name="seperator">separator</param>
        /// <returns>array of integers</returns>
        //////////////////////////////////////////////////////////////////////////////////////
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Convert.ToInt32(System.String)")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal static int[] ConvertToIntArray(string value, string seperator)
        {
            // A null value, or a null or empty separator, returns null before any parsing.
            if (value == null || string.IsNullOrEmpty(seperator))
            {
                return null;
            }

            try
            {
                // Empty pieces are dropped, so "1,,2" split on "," gives [1, 2], and an empty
                // value gives an empty array rather than null.
                string[] stringArray = value.Split(new string[] { seperator }, StringSplitOptions.RemoveEmptyEntries);
                int[] intArray = new int[stringArray.Length];
                for (int i = 0; i < stringArray.Length; i++)
                {
                    // Convert.ToInt32 without a format provider uses the current culture. One bad
                    // piece, such as "x" or an out-of-range number, discards the whole result
                    // through the catch.
                    intArray[i] = Convert.ToInt32(stringArray[i]);
                }
                return intArray;
            }
            catch
            {
                return null;
            }
        }

        //////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Check whether there is a dummy parameter on the entered position
        /// </summary>
        /// <param name="dummyPositions">dummy parameter positions</param>
        /// <param name="parameterCounter">parameter position</param>
        /// <returns>true, if current parameter is a dummy</returns>
        //////////////////////////////////////////////////////////////////////////////////////
        internal static bool CheckDummyPosition(int[] dummyPositions, int parameterCounter)
        {
            // Null positions mean there are no dummies; otherwise the result is true if any entry
            // equals parameterCounter.
            if (dummyPositions == null)
            {
                return false;
            }

            bool ret = false;

            foreach (int i in dummyPositions)
            {
                if (i == parameterCounter)
                {
                    ret = true;
                    break;
                }
            }

            return ret;
        }

        //////////////////////////////////////////////////////////////////////////////////////
        internal static PointF GetValidLocation(RectangleF objectBounds, SizeF maxDocSize)
        {
            // Shifts the location left and up just far enough that the right and bottom edges end
            // at maxDocSize. Example: X 90, width 20 and max width 100 give an overhang of 10 and
            // X 80. There is no lower clamp, so an object wider than the document ends at a
            // negative X.
            PointF ret = objectBounds.Location;
            float widthOver = objectBounds.X + objectBounds.Width - maxDocSize.Width;
            if (widthOver > 0)
            {
                ret.X -= widthOver;
            }
            float heightOver = objectBounds.Y + objectBounds.Height - maxDocSize.Height;
            if (heightOver > 0)
            {
                ret.Y -= heightOver;
            }
            return ret;
        }

        //////////////////////////////////////////////////////////////////////////////////////
        internal static string RemoveLastLine(string s)
        {
            // Removes only the last line-feed character and then the last carriage-return
            // character, keeping all other text: "a\r\nb" becomes "ab". A string with neither
            // character is returned unchanged; null throws.
            int lastStringStart = s.LastIndexOf("\n", StringComparison.Ordinal);

            if (lastStringStart >= 0)
            {                
                s = s.Remove(lastStringStart, 1);
            }

            // The carriage return is searched only after the line feed is gone, so both characters
            // of a CRLF pair are removed.
            lastStringStart = s.LastIndexOf("\r", StringComparison.Ordinal);
            if (lastStringStart >= 0)
            {
                s = s.Remove(lastStringStart, 1);
            }

            return s;
        }
        //////////////////////////////////////////////////////////////////////////////////////
        internal static SizeF CalculateFontBoundingSize(string text, Font font)
        {
            SizeF calculateSize = SizeF.Empty;
            // The 10x10 bitmap only supplies a Graphics to measure with and does not limit the
            // result. Pixel units and ClearType grid fitting make the measurement follow that
            // rendering mode.
            Bitmap testBitmap = new Bitmap(10, 10);
            Graphics bitmapGraphics = Graphics.FromImage(testBitmap);
            bitmapGraphics.PageUnit = GraphicsUnit.Pixel;
            bitmapGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            calculateSize = bitmapGraphics.MeasureString(text, font);
            // Width is raised to at least 10 pixels so empty or very short text still gets a
            // usable box; height is left as measured.
            if (calculateSize.Width < 10)
            {
                calculateSize.Width = 10;
            }

            bitmapGraphics.Dispose();
            return calculateSize;
        }

        //////////////////////////////////////////////////////////////////////////////////////
        internal static RectangleF ComputeBoundsOfVisibleObjects(IGoCollection coll, GoView view, 
                                                                 PointF offset) 
        {
            // The view's client area is converted to document coordinates and then shifted by
            // offset before objects are tested against it.
            RectangleF visibleRect = new RectangleF(view.ConvertViewToDoc(view.ClientRectangle.Location), 
                                                    view.ConvertViewToDoc(view.ClientSize));

            PointF pointSum = SumUp(visibleRect.Location, offset);
            visibleRect.Location = pointSum;

            bool first = false;
            float ux0 = 0, uy0 = 0, ux1 = 0, uy1 = 0;
            RectangleF b;
            RectangleF find;
            foreach (GoObject obj in coll) 
            {
                // Only viewable objects that overlap the shifted visible area count. Their paint
                // bounds, as expanded for the view, are unioned by hand through the four running
                // edges.
                if (obj.CanView() && IntersectsRect(obj.Bounds, visibleRect))
                {
                    b = obj.Bounds;
                    find = obj.ExpandPaintBounds(b, view);
                    // first records that the running edges have been seeded from the first hit;
                    // without it the union would start from the origin.
                    if (!first) 
                    {
                        first = true;
                        ux0 = find.X;
                        uy0 = find.Y;
                        ux1 = find.X + find.Width;
                        uy1 = find.Y + find.Height;
                    } 
                    else 
                    {
                        if (find.X < ux0)
                        {
                            ux0 = find.X;
                        }
                        if (find.Y < uy0)
                        {
                            uy0 = find.Y;
                        }
                        if (find.X + find.Width > ux1)
                        {
                            ux1 = find.X + find.Width;
                        }
                        if (find.Y + find.Height > uy1)
                        {
                            uy1 = find.Y + find.Height;
                        }
                    }
                }
            }

            // When nothing is hit, the result is an empty rectangle at the origin,
            // indistinguishable from a real zero-size area there.
            if (first)
            {
                return new RectangleF(ux0, uy0, ux1 - ux0, uy1 - uy0);
            }
            else
            {
                return new RectangleF();
            }
        }

        //////////////////////////////////////////////////////////////////////////////////////
        internal static PointF GetTopLeftPosition(IGoCollection coll)
        {
            // Starts at float.MaxValue so any object lowers it; an empty collection therefore
            // returns (MaxValue, MaxValue). X and Y are minimized separately and can come from
            // different objects.
            PointF ret = new PointF(float.MaxValue, float.MaxValue);
            
            foreach (GoObject obj in coll)
            {
                if (obj.Location.X < ret.X)
                {
                    ret.X = obj.Location.X;
                }
                if (obj.Location.Y < ret.Y)
                {
                    ret.Y = obj.Location.Y;
                }
            }
            
            return ret;
        }

        //////////////////////////////////////////////////////////////////////////////////////
        internal static RectangleF Union(RectangleF a, RectangleF b)
        {
            // Union by outer edges: a (0,0,10,10) and b (5,5,10,10) give (0,0,15,15). An empty
            // rectangle is not skipped, so it pulls the result toward its location.
            float x0 = Math.Min(a.X, b.X);
            float y0 = Math.Min(a.Y, b.Y);
            float x1 = Math.Max((a.X + a.Width), (b.X + b.Width));
            float y1 = Math.Max((a.Y + a.Height), (b.Y + b.Height));
            
            return new RectangleF(x0, y0, x1-x0, y1-y0);
        }

        //////////////////////////////////////////////////////////////////////////////////////
        internal static RectangleF GetBounds(IGoCollection coll)
        {
            RectangleF ret = RectangleF.Empty;

            // Seeding from the first object keeps the initial Empty rectangle at (0,0) out of the
            // union; an empty collection returns Empty.
            bool first = true;
            foreach (GoObject obj in coll)
            {
                if (first)
                {
                    ret = obj.Bounds;
                    first = false;
                }
                else
                {
                    ret = Union(ret, obj.Bounds);
                }
            }
            
            return ret;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal static DraggingPreview CreatePreview(
            SafeEditorController controller,
            IGoCollection coll, 
            GoView view)
        {
            // The collection's bounds as computed for the view are grown by one unit on every side
            // before rendering the image.
            RectangleF bounds = GoDocument.ComputeBounds(coll, view);
            RectangleF originalBounds = bounds;
            PointF imageOffset = PointF.Empty;

            bounds.X -= 1;
            bounds.Y -= 1;
            bounds.Width += 2;
            bounds.Height += 2;

            Bitmap bitmap = null;
            try
            {
                bitmap = view.GetBitmapFromCollection(coll, bounds, false);
            }
            catch
            {
                // Reached when rendering the full area throws. The image is then limited to the
                // screen working area, and imageOffset holds half the cut size as a negative
                // shift: 3000 wide on a 1920 working area gives width 1920 and offset -540. The
                // retry is not inside a try block, so its failure reaches the caller.
                Rectangle workingArea = Screen.GetWorkingArea(view);
                originalBounds.Width = Math.Min(workingArea.Width, bounds.Width);
                originalBounds.Height = Math.Min(Screen.GetWorkingArea(view).Height, bounds.Height);
                imageOffset.X = -(bounds.Width - originalBounds.Width) / 2;
                imageOffset.Y = -(bounds.Height - originalBounds.Height) / 2;

                bitmap = view.GetBitmapFromCollection(coll, originalBounds, false);
            }

            DraggingPreview preview = new DraggingPreview(controller);
            preview.Bounds = bounds;
            preview.Image = bitmap;
            preview.ImageOffset = imageOffset;
            // OriginalBounds gets the plain union of the objects' bounds from GetBounds, not the
            // local originalBounds used for the fallback image.
            preview.OriginalBounds = GetBounds(coll);

            return preview;
        }

        //////////////////////////////////////////////////////////////////////////////////////
        internal static bool IntersectsRect(RectangleF a, RectangleF b, bool compress)
        {
            // With compress, both rectangles are snapped to whole units first, origin rounded up
            // and size rounded down: (0.5, 0.5, 9.8, 9.8) becomes (1, 1, 9, 9).
            if (compress)
            {
                a = Compress(a);
                b = Compress(b);
            }

            return IntersectsRect(a, b);
        }

        //////////////////////////////////////////////////////////////////////////////////////
        internal static bool IntersectsRect(RectangleF a, RectangleF b)
        {
            // A negative width or height on either rectangle means no intersection.
            float aw = a.Width;
            float ah = a.Height;
            float bw = b.Width;
            float bh = b.Height;
            if (bw < 0 || bh < 0 || aw < 0 || ah < 0)
            {
                return false;
            }
            
            float ax = a.X;
            float ay = a.Y;
            float bx = b.X;
            float by = b.Y;
            // From here on, bw, bh, aw and ah hold right and bottom edges, not sizes.
            bw += bx;
            bh += by;
            aw += ax;
            ah += ay;
            
            // Each clause tests one side with a strict comparison, so rectangles that only touch
            // along an edge do not intersect: a (0,0,10,10) and b (10,0,5,5) give false. A zero
            // width or height makes that rectangle's own clause pass regardless of position.
            return (bw <= bx || bw>ax) &&
                (bh <= by || bh > ay) &&
                (aw <= ax || aw > bx) &&
                (ah <= ay || ah > by);
        }

        //////////////////////////////////////////////////////////////////////////////////////
        internal static bool IntersectsRect(PointF a, PointF b, RectangleF area)
        {
            RectangleF rect;
            // The two points span a rectangle, in either corner order, which is then compared with
            // compression. A horizontal or vertical segment gives zero height or width.
            rect = ExpandRectangleF(a,b);

            return IntersectsRect(rect, area, true);
        }

        //////////////////////////////////////////////////////////////////////////////////////
        internal static RectangleF ExpandRectangleF(PointF a, PointF b)
        {
            RectangleF r = RectangleF.Empty;
            // Taking the minimum of each coordinate and the absolute difference makes the result
            // independent of point order: (5,1) and (2,4) give (2,1,3,3).
            r.X = Math.Min(a.X, b.X);
            r.Y = Math.Min(a.Y, b.Y);
            r.Width = Math.Abs(a.X - b.X);
            r.Height = Math.Abs(a.Y - b.Y);

            return r;
        }

        //////////////////////////////////////////////////////////////////////////////////////
        internal static RectangleF ExpandRectangleF(PointF center, float radius)
        {
            RectangleF ret = RectangleF.Empty;
            // Square of side 2·radius centred on center; a negative radius gives a negative size.
            ret.Location = new PointF(center.X - radius, center.Y - radius);
            ret.Size = new SizeF(radius * 2, radius * 2);

            return ret;
        }

        //////////////////////////////////////////////////////////////////////////////////////
        internal static bool ContainsRect(RectangleF a, RectangleF b)
        {
            // Edges are inclusive, so a rectangle contains itself and any rectangle touching its
            // border from inside.
            return a.X <= b.X
                && b.X + b.Width <= a.X + a.Width
                && a.Y <= b.Y
                && b.Y + b.Height <= a.Y + a.Height;
        }

        //////////////////////////////////////////////////////////////////////////////////////
        internal static bool ContainsRect(RectangleF a, PointF b)
        {
            // Inclusive on all four edges, so a point on the border counts; the test is the same
            // as in Contains.
            return a.X <= b.X
                && b.X <= a.X + a.Width
                && a.Y <= b.Y
                && b.Y <= a.Y + a.Height;
        }

        //////////////////////////////////////////////////////////////////////////////////////
        internal static PointF CalculateOffset(PointF a, PointF b)
        {
            // Vector from b to a, that is a minus b; SumUp adds such an offset back.
            return new PointF(a.X - b.X, a.Y - b.Y);
        }

        //////////////////////////////////////////////////////////////////////////////////////
        internal static PointF SumUp(PointF a, PointF b)
        {
            return new PointF(a.X + b.X, a.Y + b.Y);
        }

        //////////////////////////////////////////////////////////////////////////////////////
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static PointF GetCenter(RectangleF rect)
        {
            return new PointF(rect.Left + 0.5f * rect.Width,
                              rect.Top + 0.5f * rect.Height);
        }

        //////////////////////////////////////////////////////////////////////////////////////
        internal static bool Contains(RectangleF a, PointF b)
        {
            return a.X <= b.X
                && b.X <= a.X + a.Width
                && a.Y <= b.Y
                && b.Y <= a.Y + a.Height;
        }

        //////////////////////////////////////////////////////////////////////////////////////
        private static RectangleF Compress(RectangleF rect)
        {
            // Rounding the origin up and the size down removes the fractional parts of all four
            // values.
            rect.X = (float)(Math.Ceiling(rect.X));
            rect.Y = (float)(Math.Ceiling(rect.Y));
            rect.Width = (float)(Math.Floor(rect.Width));
            rect.Height = (float)(Math.Floor(rect.Height));

            return rect;
        }

        //////////////////////////////////////////////////////////////////////////////////////
        internal static PointF[] GetEdges(RectangleF rect)
        {
            // Corners run top-left, top-right, bottom-right, bottom-left, which is clockwise with
            // y growing downward.
            PointF[] edges = new PointF[4];
            
            edges[0] = new PointF(rect.Left, rect.Top);
            edges[1] = new PointF(rect.Right, rect.Top);
            edges[2] = new PointF(rect.Right, rect.Bottom);
            edges[3] = new PointF(rect.Left, rect.Bottom);
            
            return edges;
        }

        /// <summary>
        /// Check if the object is serializable.
        /// </summary>
        /// <param name="obj">The object, wich shall be checked</param>
        /// <returns>true if possible to serialize, false if not</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		[SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "s")]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Code will be used in later versions")]
        internal static bool IsSerializable(object obj)
        {
            // The object is binary-serialized into a throwaway memory buffer. Any exception, such
            // as one for a type not marked serializable, counts as not serializable.
            System.IO.MemoryStream memStream = new System.IO.MemoryStream();
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            bool serializable;

            try
            {
                // Serialize into memory buffer
                formatter.Serialize(memStream, obj);

                // no exception is thrown an object may be serialized
                serializable = true; 
            }
            catch (Exception ex)
            {
                string s = ex.ToString();
                // Exception was thrown, object not serializable stop check, return false
                serializable = false;
            }

            memStream.Dispose();
            return serializable;
        }

        //////////////////////////////////////////////////////////////////////////////////////
        internal static PointF GetTopLeftOfAllObjects(GoDocument doc)
        {
            // Takes the minimum X and Y separately over every object in every layer; a document
            // with no objects returns (0,0).
            PointF ret = PointF.Empty;

            bool first = true;
            foreach (GoLayer layer in doc.Layers)
            {
                foreach (GoObject obj in layer)
                {
                    if (first)
                    {
                        ret = obj.Location;
                        first = false;
                    }
                    else
                    {
                        ret.X = Math.Min(obj.Location.X, ret.X);
                        ret.Y = Math.Min(obj.Location.Y, ret.Y);
                    }
                }
            }

            return ret;
        }

        //////////////////////////////////////////////////////////////////////////////////////
        internal static RectangleF GetBounds(GraphDocument document)
        {
            // Same union as GetBounds for a collection, but over all layers of the document; an
            // empty document gives Empty.
            RectangleF ret = RectangleF.Empty;

            bool first = true;
            foreach (GoLayer layer in document.Layers)
            {
                foreach (GoObject obj in layer)
                {
                    if (first)
                    {
                        ret = obj.Bounds;
                        first = false;
                    }
                    else
                    {
                        ret = Union(ret, obj.Bounds);
                    }
                }
            }

            return ret;
        }

        //////////////////////////////////////////////////////////////////////////////////////
        internal static bool CheckStrokeValidInCollection(IGoCollection coll, MultiStroke ms)
        {
            // Gathers the input and output object numbers of the stroke's connection into one
            // array, inputs first.
            int size = ms.IConnection.InObjects.Count + ms.IConnection.OutObjects.Count;
            long[] objectNumber = new long[size];

            ms.IConnection.InObjects.CopyTo(objectNumber, 0);
            ms.IConnection.OutObjects.CopyTo(objectNumber, ms.IConnection.InObjects.Count);
            
            // Every connected number must match a node in coll, either its own ObjectNumber or one
            // of its child numbers; one miss returns false. Objects that are not GraphicNodeBase
            // are ignored, and a stroke with no connections returns true.
            foreach (long objNumber in objectNumber)
            {
                bool found = false;

                foreach (GoObject obj in coll)
                {
                    GraphicNodeBase node = obj as GraphicNodeBase;
                    if (node != null)
                    {
                        if (node.ObjectNumber == objNumber)
                        {
                            found = true;
                        }
                        else
                        {

                            foreach (long childNumber in node.IBase.ChildList)
                            {
                                if (childNumber == objNumber)
                                {
                                    found = true;
                                }
                            }
                        }
                    }
                }
                if (!found)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
