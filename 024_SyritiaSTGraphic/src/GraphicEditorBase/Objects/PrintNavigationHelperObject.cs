/*
 * Builds a small non-interactive marker that carries a number: a circled number for PageNumber,
 * or, for any other type, a polygon around the number, which is a white tag with a point for
 * Constructor and a black triangle with bold white text for PageConnector. The constructor only
 * keeps the controller, so Init must follow; Init reads the controller's edit font, GridHeight and
 * DrawingManager pens and brushes, and stores the direction. Init first builds and measures the
 * text, then sizes the surrounding shape from the text bounds. It then shifts the requested
 * position by that shape's size according to the direction, adds shape and text as children and
 * finally sets Location.
 */
using System;
using Northwoods.Go;
using Syritia.GraphicData;
using System.Drawing;
using Syritia.GraphicData.Internal;
using System.Globalization;
using System.Windows.Forms;

namespace Syritia.ST.Graphic.GraphicEditorBase.Objects
{
    /// <summary>
    /// Klasse um ein Hilfsobjekt für die Ein- und Ausgänge für die Schaltpläne zu repräsentieren
    /// </summary>
    class PrintNavigationHelperObject : GoNode
    {
        // Die Direktion des Objektes
        private GraphicDirection direction;

        // Der Controller
        private Controller myController;

        #region Accessors

        /// <summary>
        /// Direction des Constructor-Objekts
        /// </summary>
        internal GraphicDirection Direction
        {
            // Holds the direction passed to the last Init call; before Init it is the enum's
            // default value.
            get { return this.direction; }
        }
       
        #endregion

        /// <summary>
        /// Der Konstruktor des PrintNavigationHelperObject
        /// </summary>
        /// <param name="controller">Controller</param>
        public PrintNavigationHelperObject(Controller controller)
            : base()
        {
            // Only the controller is stored here; Init reads its edit font, GridHeight and
            // DrawingManager, so a null controller fails there, not here.
            myController = controller;
        }

        /// <summary>
        /// Initialisierung des ConstructorObject
        /// </summary>
        /// <param name="number">Objektnummer</param>
        /// <param name="dir">Direktion</param>
        /// <param name="connectorType">Type des Constructor-Objekts</param>
        /// <param name="position">Position des Objekts</param>
        internal void Init(int number, GraphicDirection dir, PrintNavigationHelperType connectorType, PointF position)
        {
            // Stored first because the later shape and offset choices all compare against this
            // field rather than the parameter.
            direction = dir;
            // PointF is a value type, so pos is a private copy that the direction branches shift
            // before it becomes Location at the end.
            PointF pos = position;

            // The node and every child below get the same flags, so the marker cannot be dragged,
            // copied, selected, resized, reshaped or moved.
            DragsNode = false;
            Copyable = false;
            Selectable = false;
            Resizable = false;
            Reshapable = false;
            Movable = false;

            // wir brauchen die NPHE im Zusammenhang mit versetzten Seitennummern immer - auch im Editor
            Visible = false;
            // Hidden in the view but still drawn when the diagram is printed.
            Printable = true;

            ObjectText text = new ObjectText();

            text.DragsNode = false;
            text.Copyable = false;
            text.Selectable = false;
            text.Resizable = false;
            text.Reshapable = false;
            text.Movable = false;

            // Starts from the editor's font; for PageNumber the size is then replaced by half of
            // the controller's GridHeight, e.g. 20 gives 10, so the circled number scales with the
            // grid.
            text.Font = (Font)myController.EditorProperties.EditFont;
            text.AutoResizes = true;
            // Invariant culture keeps the digits and minus sign independent of the user's locale,
            // e.g. -5 prints as "-5".
            text.Text = number.ToString(CultureInfo.InvariantCulture);
            text.TransparentBackground = true;
            text.Alignment = GoObject.MiddleCenter;

            // Zero width or height leaves nothing measurable to enclose; then no child is added
            // and only Location is set, which also keeps the PageConnector formulas from dividing
            // by a zero height.
            if (text.Bounds.Height > 0 && text.Bounds.Width > 0)
            {
                // Only PageNumber gets a circle; every other type goes to the polygon branch,
                // where only Constructor and PageConnector add points.
                if (connectorType == PrintNavigationHelperType.PageNumber)
                {
                    // Seitennumerierung
                    text.FontSize = myController.GridHeight / 2;
                    GoEllipse ellipse = new GoEllipse();
                    ellipse.DragsNode = false;
                    ellipse.Copyable = false;
                    ellipse.Selectable = false;
                    ellipse.Resizable = false;
                    ellipse.Reshapable = false;
                    ellipse.Movable = false;

                    // Black outline with white fill; the number on it is drawn black and not bold.
                    ellipse.Pen = (Pen)myController.DrawingManager.BlackPen;
                    ellipse.Brush = (Brush)myController.DrawingManager.WhiteBrush;
                    text.TextColor = Color.Black;
                    text.Bold = false;

                    // The radius is half the text rectangle's diagonal plus one, so the circle
                    // clears the rectangle's corners by one unit. Example: bounds 30 by 16 give
                    // sqrt(900 + 256) = 34, half 17, radius 18, ellipse 36 by 36.
                    float radius = 1.0f + (float)Math.Sqrt(text.Bounds.Width * text.Bounds.Width + text.Bounds.Height * text.Bounds.Height) / 2.0f;

                    ellipse.Width = 2.0f * radius;
                    ellipse.Height = 2.0f * radius;
                    // Places the text's centre at half the ellipse size, (18, 18) in the example.
                    text.Center = new PointF(ellipse.Width / 2.0f, ellipse.Height / 2.0f);



                    // Each branch shifts pos by the ellipse size for its direction; Up and any
                    // direction not listed leave it unchanged. Example with a 36 unit circle at
                    // (100, 100): Left gives (64, 100), Down (100, 64), LeftDown (64, 64), Right
                    // (100, 82), RightUp (64, 82), Rechtwinklig21 (82, 100), Rechtwinklig22 (82,
                    // 64).
                    if (direction == GraphicDirection.Up)
                    {
                    }
                    else
                    {
                        if (direction == GraphicDirection.Left)
                        {
                            pos.X -= ellipse.Width;
                        }
                        else
                        {
                            if (direction == GraphicDirection.Down)
                            {
                                pos.Y -= ellipse.Height;
                            }
                            else
                            {
                                if (direction == GraphicDirection.LeftDown)
                                {
                                    pos.X -= ellipse.Width;
                                    pos.Y -= ellipse.Height;
                                }
                                else
                                {
                                    if (direction == GraphicDirection.Right)
                                    {
                                        pos.Y -= ellipse.Height / 2.0f;
                                    }
                                    else
                                    {
                                        if (direction == GraphicDirection.RightUp)
                                        {
                                            pos.X -= ellipse.Width;
                                            pos.Y -= ellipse.Height / 2.0f;
                                        }
                                        else
                                        {
                                            if (direction == GraphicDirection.Rechtwinklig21)
                                            {
                                                pos.X -= ellipse.Width / 2.0f;
                                            }
                                            else
                                            {
                                                if (direction == GraphicDirection.Rechtwinklig22)
                                                {
                                                    pos.X -= ellipse.Width / 2.0f;
                                                    pos.Y -= ellipse.Height;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The ellipse goes in first and the text after it, so the number is painted
                    // over the white fill.
                    this.InsertAfter(null, ellipse);
                    this.InsertAfter(ellipse, text);
                }
                else
                {
                    // Constructor-Connector
                    GoPolygon polygon = new GoPolygon();
                    polygon.DragsNode = false;
                    polygon.Copyable = false;
                    polygon.Selectable = false;
                    polygon.Resizable = false;
                    polygon.Reshapable = false;
                    polygon.Movable = false;

                    // Builds a rectangle around the text with one extra point half the text height
                    // beyond the side the direction picks. Example for bounds Left 0, Top 0, Right
                    // 30, Bottom 16: RightUp adds the tip (38, 8) between the right-hand corners.
                    if (connectorType == PrintNavigationHelperType.Constructor)
                    {
                        polygon.Pen = (Pen)myController.DrawingManager.BlackPen;
                        polygon.Brush = (Brush)myController.DrawingManager.WhiteBrush;
                        text.TextColor = Color.Black;
                        text.Bold = false;
                        PointF pt;

                        if (direction == GraphicDirection.RightUp)
                        {
                            pt = new PointF(text.Bounds.Right + text.Bounds.Height / 2.0f, text.Bounds.Top + text.Bounds.Height / 2.0f);
                            polygon.AddPoint(text.Bounds.Left, text.Bounds.Top);
                            polygon.AddPoint(text.Bounds.Right, text.Bounds.Top);

                            polygon.AddPoint(pt);

                            polygon.AddPoint(text.Bounds.Right, text.Bounds.Bottom);
                            polygon.AddPoint(text.Bounds.Left, text.Bounds.Bottom);
                        }
                        else
                        {
                            // Rechtwinklig22 widens the rectangle by one unit on each side and
                            // puts the tip below the bottom edge: (-1, 0), (31, 0), (31, 16), (15,
                            // 24), (-1, 16) in the example.
                            if (direction == GraphicDirection.Rechtwinklig22)
                            {
                                pt = new PointF(text.Bounds.Left + text.Bounds.Width / 2.0f, text.Bounds.Bottom + text.Bounds.Height / 2.0f);
                                polygon.AddPoint(text.Bounds.Left - 1, text.Bounds.Top);
                                polygon.AddPoint(text.Bounds.Right + 1, text.Bounds.Top);

                                polygon.AddPoint(text.Bounds.Right + 1, text.Bounds.Bottom);

                                polygon.AddPoint(pt);

                                polygon.AddPoint(text.Bounds.Left - 1, text.Bounds.Bottom);
                            }
                            else
                            {
                                // Right mirrors RightUp: the tip (-8, 8) lies left of the text and
                                // is appended last, after the four corners.
                                if (direction == GraphicDirection.Right)
                                {
                                    pt = new PointF(text.Bounds.Left - text.Bounds.Height / 2.0f, text.Bounds.Top + text.Bounds.Height / 2.0f);
                                    polygon.AddPoint(text.Bounds.Left, text.Bounds.Top);
                                    polygon.AddPoint(text.Bounds.Right, text.Bounds.Top);

                                    polygon.AddPoint(text.Bounds.Right, text.Bounds.Bottom);
                                    polygon.AddPoint(text.Bounds.Left, text.Bounds.Bottom);

                                    polygon.AddPoint(pt);
                                }
                                else
                                {
                                    // Rechtwinklig21 puts the tip (15, -8) above the top edge,
                                    // between the two widened top corners; for any other direction
                                    // the polygon gets no points.
                                    if (direction == GraphicDirection.Rechtwinklig21)
                                    {
                                        pt = new PointF(text.Bounds.Left + text.Bounds.Width / 2.0f, text.Bounds.Top - text.Bounds.Height / 2.0f);
                                        polygon.AddPoint(text.Bounds.Left - 1, text.Bounds.Top);

                                        polygon.AddPoint(pt);

                                        polygon.AddPoint(text.Bounds.Right + 1, text.Bounds.Top);
                                        polygon.AddPoint(text.Bounds.Right + 1, text.Bounds.Bottom);
                                        polygon.AddPoint(text.Bounds.Left - 1, text.Bounds.Bottom);
                                    }
                                }
                            }
                        }
                    }

                    // A separate check rather than else-if; since the type cannot equal both
                    // values, at most one of the two blocks adds points.
                    if (connectorType == PrintNavigationHelperType.PageConnector)
                    {
                        PointF pt1;
                        PointF pt2;
                        PointF pt3;

                        // Black fill with bold white text so the number stays readable inside the
                        // triangle.
                        polygon.Pen = (Pen)myController.DrawingManager.BlackPen;
                        polygon.Brush = (Brush)myController.DrawingManager.BlackBrush;
                        text.TextColor = Color.White;
                        text.Bold = true;

                        // Builds a triangle whose apex lies one text height beyond the text and
                        // whose base, on the opposite edge, reaches the lines from the apex
                        // through the text's corners, so the text sits inside. Example for bounds
                        // 0, 0, 30, 16 and RightUp: apex (46, 8), pt2 = (0, 8/16 * -30 + 0) = (0,
                        // -15), pt3 = (0, -8/16 * -30 + 16) = (0, 31).
                        if (direction == GraphicDirection.RightUp)
                        {
                            pt1 = new PointF(text.Bounds.Right + text.Bounds.Height, text.Bounds.Top + text.Bounds.Height / 2.0f);
                            pt2 = new PointF(text.Bounds.Left, (((pt1.Y - text.Bounds.Top) / text.Bounds.Height) * (text.Bounds.Left - text.Bounds.Right)) + text.Bounds.Top);
                            pt3 = new PointF(text.Bounds.Left, (((pt1.Y - text.Bounds.Bottom) / text.Bounds.Height) * (text.Bounds.Left - text.Bounds.Right)) + text.Bounds.Bottom);

                            polygon.AddPoint(pt1);
                            polygon.AddPoint(pt3);
                            polygon.AddPoint(pt2);
                        }
                        else
                        {
                            if (direction == GraphicDirection.Rechtwinklig22)
                            {
                                // Rechtwinklig22 points down: apex (15, 32) one height below the
                                // bottom, base on the top edge from (-15, 0) to (45, 0), added as
                                // base, apex, base.
                                pt1 = new PointF(text.Bounds.Left + text.Bounds.Width / 2.0f, text.Bounds.Bottom + text.Bounds.Height);
                                pt2 = new PointF((((pt1.X - text.Bounds.Left) / text.Bounds.Height) * (text.Bounds.Top - text.Bounds.Bottom)) + text.Bounds.Left, text.Bounds.Top);
                                pt3 = new PointF((((pt1.X - text.Bounds.Right) / text.Bounds.Height) * (text.Bounds.Top - text.Bounds.Bottom)) + text.Bounds.Right, text.Bounds.Top);

                                polygon.AddPoint(pt2);
                                polygon.AddPoint(pt1);
                                polygon.AddPoint(pt3);
                            }
                            else
                            {
                                if (direction == GraphicDirection.Right)
                                {
                                    // Right mirrors RightUp with the apex (-16, 8) to the left and
                                    // the base on the right edge from (30, -15) to (30, 31).
                                    pt1 = new PointF(text.Bounds.Left - text.Bounds.Height, text.Bounds.Top + text.Bounds.Height / 2.0f);
                                    pt2 = new PointF(text.Bounds.Right, (((pt1.Y - text.Bounds.Top) / -text.Bounds.Height) * (text.Bounds.Right - text.Bounds.Left)) + text.Bounds.Top);
                                    pt3 = new PointF(text.Bounds.Right, (((pt1.Y - text.Bounds.Bottom) / -text.Bounds.Height) * (text.Bounds.Right - text.Bounds.Left)) + text.Bounds.Bottom);

                                    polygon.AddPoint(pt1);
                                    polygon.AddPoint(pt3);
                                    polygon.AddPoint(pt2);
                                }
                                else
                                {
                                    if (direction == GraphicDirection.Rechtwinklig21)
                                    {
                                        // Rechtwinklig21 points up: apex (15, -16), base on the
                                        // bottom edge from (-15, 16) to (45, 16); other directions
                                        // add no points.
                                        pt1 = new PointF(text.Bounds.Left + text.Bounds.Width / 2.0f, text.Bounds.Top - text.Bounds.Height);
                                        pt2 = new PointF((((pt1.X - text.Bounds.Left) / -text.Bounds.Height) * (text.Bounds.Bottom - text.Bounds.Top)) + text.Bounds.Left, text.Bounds.Bottom);
                                        pt3 = new PointF((((pt1.X - text.Bounds.Right) / -text.Bounds.Height) * (text.Bounds.Bottom - text.Bounds.Top)) + text.Bounds.Right, text.Bounds.Bottom);

                                        polygon.AddPoint(pt2);
                                        polygon.AddPoint(pt1);
                                        polygon.AddPoint(pt3);
                                    }
                                }
                            }
                        }
                    }

                    // Shifts pos by the polygon's own size, which comes from the points just
                    // added. Example: the RightUp triangle's points span 46 by 46, so (100, 100)
                    // becomes (54, 77).
                    if (direction == GraphicDirection.RightUp)
                    {
                        pos.X -= polygon.Width;
                        pos.Y -= polygon.Height / 2.0f;
                    }
                    else
                    {
                        // Rechtwinklig22 subtracts one unit more than the full height; Right
                        // shifts only by half the height and Rechtwinklig21 only by half the
                        // width; other directions leave pos unchanged.
                        if (direction == GraphicDirection.Rechtwinklig22)
                        {
                            pos.X -= polygon.Width / 2.0f;
                            pos.Y -= polygon.Height + 1;
                        }
                        else
                        {
                            if (direction == GraphicDirection.Right)
                            {
                                pos.Y -= polygon.Height / 2.0f;
                            }
                            else
                            {
                                if (direction == GraphicDirection.Rechtwinklig21)
                                {
                                    pos.X -= polygon.Width / 2.0f;
                                }
                            }
                        }
                    }

                    // Polygon first, text after it, so the number is painted over the fill.
                    InsertAfter(null, polygon);
                    InsertAfter(polygon, text);
                }
            }

            // Reached on every path, including when the text had no size and no child was added.
            Location = pos;
        }
    }
}
