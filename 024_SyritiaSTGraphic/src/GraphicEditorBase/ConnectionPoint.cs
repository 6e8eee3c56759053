/*
 * Builds a diagram connection point as a node that holds one marker shape (an ellipse, square,
 * diamond or two-stroke cross) and, when a link length is given, a straight link stroke. Init must
 * run first because it sets the default marker size from the controller's LineGridHeight. SetType
 * then shifts the marker offset by link direction and length, rebuilds the children, and the
 * four-argument overload adds the link line. Brushes and pens come from the controller's
 * DrawingManager, with black as the fallback. The geometry methods derive the marker center, the
 * outer end point and a hit-test box from Position, linkLength and the marker size.
 */
using System;
using System.Drawing;
using Northwoods.Go;

using Syritia.GraphicData;
using Syritia.GraphicData.Internal;

#pragma warning disable 1591
namespace Syritia.ST.Graphic.GraphicEditorBase
{
    /// <summary>
    /// ConnectionPoint: The connections between function, junction and potential.
    /// Objects are implemented by the subclasses as follows:
    ///     FunctionConnectionPoint
    ///     JunctionConnectionPoint
    ///     PotentialConnectionPoint
    /// </summary>
    [Serializable]
    internal class ConnectionPoint : GoNode
    {
        //{{** GEN:BEGIN:M4**}}
        private ConnectionPointType type;
        /// <summary>
        /// Side the link line leaves the marker on; NONE (or any other value) gives an unlinked
        /// junction-style marker that is drawn larger and has no line.
        /// </summary>
        private GraphicDirection linkDir;
        /// <summary>
        /// Length of the link stroke in view units; the four-argument SetType clamps it to zero or
        /// more, and zero means AddLine draws nothing.
        /// </summary>
        private float linkLength;
        //{{** GEN:END:M4**}}
        [NonSerialized]
        private Controller myController;
        [NonSerialized]
        private Brush junctionBrush;
        [NonSerialized]
        private Pen connectionPen;
        [NonSerialized]
        private Pen connectionLinePen;
        private bool frame;
        private float pointHeight;
        private float pointWidth;
        /// <summary>
        /// Offset of the marker shape from the node's local origin; SetType moves it from its
        /// current value, so the link line can start at the origin and the marker sits at its far
        /// end.
        /// </summary>
        private PointF loc = new PointF(0, 0);

        /// <summary>
        /// The controller is needed by almost every member (sizes, DrawingManager brushes and
        /// pens), and because the field is not serialized it has to be supplied again through
        /// SafeController after deserialization.
        /// </summary>
        public ConnectionPoint(Controller controller)
        {
            myController = controller;
        }

        #region unimportant: Change of text color and visibility

        /// <summary>
        /// Write-only; it hides or shows only the non-stroke children, so the link line and the
        /// strokes of a Cross marker stay visible whatever value is set.
        /// </summary>
        public virtual bool ConnectionPointVisible
        {
            set
            {
                GoObject obj;
                GoGroupEnumerator enumerator = GetEnumerator();
                while (enumerator.MoveNext())
                {
                    obj = enumerator.Current;
                    if (!(obj is GoStroke))
                        obj.Visible = value; // do not draw the connectionpoint.
                }
            }
        }
        #endregion unimportant: Change of text color and visibility

        #region unimportant: Propertys

        /// <summary>
        /// Setter exists so the non-serialized controller reference can be restored; until it is
        /// set, the brush, pen and sizing members that read it cannot be used.
        /// </summary>
        public Controller SafeController
        {
            get { return myController; }
            set { myController = value; }
        }

        public virtual GraphicDirection LinkDir
        {
            get { return linkDir; }
            set { linkDir = value; }
        }

        internal virtual float PointHeight
        {
            get { return pointHeight; }
            set { pointHeight = value; }
        }
        internal virtual float PointWidth
        {
            get { return pointWidth; }
            set { pointWidth = value; }
        }

        internal virtual ConnectionPointType Type
        {
            get { return type; }
            set { type = value; }
        }

        internal virtual bool Frame
        {
            get { return frame; }
            set
            {
                frame = value;
            }
        }

        /// <summary>
        /// Picks the fill by link direction: NONE uses this node's JunctionBrush, each linked
        /// direction uses the DrawingManager brush for that side, and any null choice or unknown
        /// direction falls back to BlackBrush.
        /// </summary>
        public virtual Brush ConnectionBrush
        {
            get
            {
                switch (linkDir)
                {
                    case GraphicDirection.NONE:
                        if (JunctionBrush == null)
                            return this.myController.DrawingManager.BlackBrush;
                        return JunctionBrush;
                    case GraphicDirection.LINK_TOP:
                        if (myController.DrawingManager.TopConnectionBrush == null)
                            return this.myController.DrawingManager.BlackBrush;
                        return myController.DrawingManager.TopConnectionBrush;
                    case GraphicDirection.LINK_DOWN:
                        if (myController.DrawingManager.BottomConnectionBrush == null)
                            return this.myController.DrawingManager.BlackBrush;
                        return myController.DrawingManager.BottomConnectionBrush;
                    case GraphicDirection.LINK_LEFT:
                        if (myController.DrawingManager.LeftConnectionBrush == null)
                            return this.myController.DrawingManager.BlackBrush;
                        return myController.DrawingManager.LeftConnectionBrush;
                    case GraphicDirection.LINK_RIGHT:
                        if (myController.DrawingManager.RightConnectionBrush == null)
                            return this.myController.DrawingManager.BlackBrush;
                        return myController.DrawingManager.RightConnectionBrush;
                    default:
                        return myController.DrawingManager.BlackBrush;
                }
            }
        }

        /// <summary>
        /// Pen for the Cross marker strokes; when nothing is set, including after deserialization
        /// drops the non-serialized field, it falls back to the DrawingManager's BlackPen.
        /// </summary>
        public virtual Pen ConnectionPen
        {
            get
            {
                if (connectionPen == null)
                    return myController.DrawingManager.BlackPen;
                return connectionPen;
            }
            set { connectionPen = value; }
        }

        /// <summary>
        /// Pen for the link stroke and, in Repaint, for every stroke child; it falls back to
        /// BlackPen when unset.
        /// </summary>
        public virtual Pen ConnectionLinePen
        {
            get
            {
                if (connectionLinePen == null)
                    return myController.DrawingManager.BlackPen;
                return connectionLinePen;
            }
            set { connectionLinePen = value; }
        }

        public virtual Brush JunctionBrush
        {
            get { return junctionBrush; }
            set { junctionBrush = value; }
        }
        #endregion unimportant: propertys

        #region overrides
        public override void Paint(Graphics g, GoView view)
        {
            base.Paint(g, view);
        }
        #endregion
        #region own implementation methods

        /// <summary>
        /// Makes the node inert to user dragging, copying, selection, resizing and reshaping, and
        /// sets the default marker size; it must come before SetType, which reads these sizes.
        /// </summary>
        internal virtual void Init()
        {
            this.DragsNode = false;
            this.Copyable = false;
            this.Selectable = false;
            this.Resizable = false;
            this.Reshapable = false;
            // Example: a LineGridHeight of 10 gives a 6 by 6 marker; an unlinked point later gets
            // 9 by 9 in SetType.
            pointHeight = myController.LineGridHeight * 0.6f;
            pointWidth = myController.LineGridHeight * 0.6f;
        }

        /// <summary>
        /// Stores direction and length before calling the two-argument overload, because that
        /// overload reads linkDir and linkLength to place the marker. AddLine runs last because
        /// SetType clears all children.
        /// </summary>
        internal virtual void SetType(ConnectionPointType newType, bool withFrame, GraphicDirection dir, float length)
        {
            linkDir = dir;
            // A negative length is treated as zero, which also stops AddLine from drawing a line.
            linkLength = length < 0.0f ? 0.0f : length;
            SetType(newType, withFrame);
            AddLine(dir, linkLength);
        }

        internal virtual void SetType(ConnectionPointType newType, bool withFrame)
        {
            type = newType;
            frame = withFrame;
            // Example with a 6 by 6 marker and length 20, starting from (0,0): LEFT puts loc.X at
            // -26 and TOP puts loc.Y at -26, so the marker ends 20 short of the origin. RIGHT and
            // DOWN put the marker start at +20.
            switch (linkDir)
            {
                case GraphicDirection.LINK_LEFT:
                    loc.X -= (linkLength + pointWidth);
                    break;
                case GraphicDirection.LINK_RIGHT:
                    loc.X += linkLength;
                    break;
                case GraphicDirection.LINK_TOP:
                    loc.Y -= (linkLength + pointHeight);
                    break;
                case GraphicDirection.LINK_DOWN:
                    loc.Y += linkLength;
                    break;
                // An unlinked point keeps loc where it is and enlarges the marker to 0.9 grid
                // heights.
                default:
                    pointHeight = myController.LineGridHeight * 0.9f;
                    pointWidth = myController.LineGridHeight * 0.9f;
                    break;
            } /* end of switch */
            // Removes every existing child, including any link line, so calling this overload
            // alone leaves the point without a line.
            this.Clear();
            switch (type)
            {
                case ConnectionPointType.Ellipse:
                    GoEllipse ellipse = new GoEllipse();
                    ellipse.Selectable = false;
                    ellipse.Resizable = false;
                    if (frame)
                        ellipse.Pen = myController.DrawingManager.FramePen;
                    else
                        ellipse.Pen = myController.DrawingManager.TransparentPen;
                    ellipse.Brush = this.ConnectionBrush;
                    ellipse.Height = pointHeight;
                    ellipse.Width = pointWidth;
                    ellipse.Location = loc;
                    this.Add(ellipse);
                    break;
                case ConnectionPointType.Square:
                    GoRectangle rectangle = new GoRectangle();
                    rectangle.Selectable = false;
                    rectangle.Resizable = false;
                    if (frame)
                        rectangle.Pen = myController.DrawingManager.FramePen;
                    else
                        rectangle.Pen = myController.DrawingManager.TransparentPen;
                    rectangle.Brush = this.ConnectionBrush;
                    rectangle.Height = pointHeight;
                    rectangle.Width = pointWidth;
                    rectangle.Location = loc;
                    this.Add(rectangle);
                    break;
                case ConnectionPointType.Diamond:
                    GoDiamond diamond = new GoDiamond();
                    diamond.Selectable = false;
                    diamond.Resizable = false;
                    if (frame)
                        diamond.Pen = myController.DrawingManager.FramePen;
                    else
                        diamond.Pen = myController.DrawingManager.TransparentPen;
                    diamond.Brush = this.ConnectionBrush;
                    diamond.Height = pointHeight;
                    diamond.Width = pointWidth;
                    diamond.Location = loc;
                    this.Add(diamond);
                    break;
                case ConnectionPointType.Cross:
                    GoStroke stroke1 = new GoStroke();
                    GoStroke stroke2 = new GoStroke();
                    stroke1.Selectable = false;
                    stroke1.Resizable = false;
                    stroke2.Selectable = false;
                    stroke2.Resizable = false;
                    stroke1.Pen = this.ConnectionPen;
                    stroke2.Pen = this.ConnectionPen;
                    // The two strokes join opposite corners of the marker box at loc, pointWidth
                    // by pointHeight, forming an X; the Cross marker has no fill.
                    stroke1.AddPoint((new PointF(0 + loc.X, 0 + loc.Y)));
                    stroke1.AddPoint((new PointF(pointWidth + loc.X, pointHeight + loc.Y)));
                    stroke2.AddPoint((new PointF(0 + loc.X, pointHeight + loc.Y)));
                    stroke2.AddPoint((new PointF(pointWidth + loc.X, (0 +
                                                                       loc.Y))));
                    this.Add(stroke1);
                    this.Add(stroke2);
                    break;
            } /* end of switch */
        } /* end of SetType */

        /// <summary>
        /// Works only for Square markers. It first restores the direction brush, then, for percent
        /// values from 1 to 100, replaces it with a SolidBrush of the same color and scaled alpha;
        /// any other percent leaves the full color. The cast requires the DrawingManager brush to
        /// be a SolidBrush.
        /// </summary>
        public void BlendRectangleColor(int percent)
        {
            if (type == ConnectionPointType.Square)
            {
                GoObject obj;
                GoRectangle rect;
                GoGroupEnumerator enumerator = GetEnumerator();
                while (enumerator.MoveNext())
                {
                    obj = enumerator.Current;
                    rect = obj as GoRectangle;
                    if (rect != null)
                    {
                        rect.Brush = this.ConnectionBrush;
                        if (percent > 0 && percent <= 100)
                        {
                            Color col = ((SolidBrush)rect.Brush).Color;
                            // Example: alpha 255 at 40 percent gives 255*40/100 = 102, and the RGB
                            // values are kept.
                            Color newColor = Color.FromArgb((int)((byte)((int)col.A * percent / 100)), (int)col.R, (int)col.G, (int)col.B);
                            Brush newBrush = new SolidBrush(newColor);
                            rect.Brush = newBrush;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one horizontal or vertical stroke that joins the node origin to the near edge of
        /// the marker placed by SetType. It does nothing when the length is zero or less, or when
        /// the direction is not one of the four link sides.
        /// </summary>
        internal virtual void AddLine(GraphicDirection dir, float linkLengthValue)
        {
            PointF point1;
            PointF point2;
            if (linkLengthValue > 0.0)
            {

                switch (dir)
                {
                    // With loc.X = -26, width 6 and length 20, the line runs from x = -26 to x = 0
                    // at half the marker height, passing under the marker.
                    case GraphicDirection.LINK_LEFT:
                        point1 = new PointF(loc.X, (pointHeight / 2));
                        point2 = new PointF(loc.X + linkLengthValue + pointWidth, pointHeight / 2);
                        break;
                    // With loc.X = 20 and length 20, the line runs from x = 0 to x = 26, ending at
                    // the marker's outer edge.
                    case GraphicDirection.LINK_RIGHT:
                        point1 = new PointF(loc.X - linkLengthValue, pointHeight / 2);
                        point2 = new PointF(loc.X + pointWidth, pointHeight / 2);
                        break;
                    // Vertical links are drawn at half the marker width and use fixed y values,
                    // -20 to 0 for TOP or 0 to 20 for DOWN, rather than loc.
                    case GraphicDirection.LINK_TOP:
                        point1 = new PointF(pointWidth / 2, -linkLengthValue);
                        point2 = new PointF(pointWidth / 2, 0);
                        break;
                    case GraphicDirection.LINK_DOWN:
                        point1 = new PointF(pointWidth / 2, 0);
                        point2 = new PointF(pointWidth / 2, linkLengthValue);
                        break;
                    default:
                        return;
                } /* end of switch */
                GoStroke stroke = new GoStroke();
                stroke.Pen = ConnectionLinePen;
                stroke.Selectable = false;
                stroke.Resizable = false;
                stroke.AddPoint(point1);
                stroke.AddPoint(point2);
                this.InsertBefore(null, stroke);
            }
        }

        /// <summary>
        /// Return position of the connectionpoint.
        /// </summary>
        /// <returns></returns>
        public virtual PointF GetConnectionCenterPoint()
        {
            // Position is the top-left of the whole node, so the center depends on which end the
            // marker sits at. Example: RIGHT, length 20, a 6 by 6 marker and Position (100,50)
            // give (123,53). For NONE, Position is returned unchanged.
            float xPoint = this.Position.X;
            float yPoint = this.Position.Y;
            switch (linkDir)
            {
                case GraphicDirection.LINK_LEFT:
                    xPoint = xPoint + (this.PointWidth / 2);
                    yPoint = yPoint + (this.PointHeight / 2);
                    break;
                case GraphicDirection.LINK_RIGHT:
                    xPoint = xPoint + this.linkLength + (this.PointWidth / 2);
                    yPoint = yPoint + (this.PointHeight / 2);
                    break;
                case GraphicDirection.LINK_TOP:
                    xPoint = xPoint + (this.PointWidth / 2);
                    yPoint = yPoint + (this.PointHeight / 2);
                    break;
                case GraphicDirection.LINK_DOWN:
                    xPoint = xPoint + (this.PointWidth / 2);
                    yPoint = yPoint + this.linkLength + (this.PointHeight / 2);
                    break;
            } /* end of switch */
            return new PointF(xPoint, yPoint);
        }

        /// <summary>
        /// Return position of the connectionpoint.
        /// </summary>
        /// <returns></returns>
        public virtual PointF GetConnectionPoint()
        {
            // Gives the outer tip of the link: the marker's far edge for RIGHT and DOWN (for
            // example (126,53) for the RIGHT case above), and the marker's left or top edge, at
            // Position, for LEFT and TOP. NONE returns Position.
            float xPoint = this.Position.X;
            float yPoint = this.Position.Y;
            switch (linkDir)
            {
                case GraphicDirection.LINK_LEFT:
                    yPoint = yPoint + (this.PointHeight / 2);
                    break;
                case GraphicDirection.LINK_RIGHT:
                    xPoint = xPoint + this.linkLength + this.PointWidth;
                    yPoint = yPoint + (this.PointHeight / 2);
                    break;
                case GraphicDirection.LINK_TOP:
                    xPoint = xPoint + (this.PointWidth / 2);
                    break;
                case GraphicDirection.LINK_DOWN:
                    xPoint = xPoint + (this.PointWidth / 2);
                    yPoint = yPoint + this.linkLength + this.PointHeight;
                    break;
            } /* end of switch */
            return new PointF(xPoint, yPoint);
        }

        /// <summary>
        /// Return the nearest line grid point
        /// </summary>
        /// <returns></returns>
        public virtual Point GetLineGridConnectionPoint()
        {
            // Snaps the outer tip from GetConnectionPoint to the controller's line grid, so
            // connections attach at grid coordinates.
            return myController.FindNearestLineGridKoordinatesPoint(this.GetConnectionPoint());
        }
        /// <summary>
        /// Test if point is in a possible connection area
        /// </summary>
        /// <param name="testPoint"></param>
        /// <returns></returns>
        public virtual bool TestPointForPossibleConnection(PointF testPoint)
        {
            // Every link direction uses the same box around the marker center: two grid heights
            // either side in X and three in Y. With a grid height of 10 that is ±20 by ±30. An
            // unlinked NONE point never matches.
            PointF centerPoint = this.GetConnectionCenterPoint();
            switch (this.linkDir)
            {
                case GraphicDirection.LINK_LEFT:
                    if (testPoint.X >= centerPoint.X - 2 * myController.LineGridHeight
                        && testPoint.X <= centerPoint.X + 2 * myController.LineGridHeight
                        && testPoint.Y >= centerPoint.Y - 3 * myController.LineGridHeight
                        && testPoint.Y <= centerPoint.Y + 3 * myController.LineGridHeight)
                    {
                        return true;
                    }
                    break;
                case GraphicDirection.LINK_RIGHT:
                    if (testPoint.X >= centerPoint.X - 2 * myController.LineGridHeight
                        && testPoint.X <= centerPoint.X + 2 * myController.LineGridHeight
                        && testPoint.Y >= centerPoint.Y - 3 * myController.LineGridHeight
                        && testPoint.Y <= centerPoint.Y + 3 * myController.LineGridHeight)
                    {
                        return true;
                    }
                    break;
                case GraphicDirection.LINK_TOP:
                    if (testPoint.X >= centerPoint.X - 2 * myController.LineGridHeight
                        && testPoint.X <= centerPoint.X + 2 * myController.LineGridHeight
                        && testPoint.Y >= centerPoint.Y - 3 * myController.LineGridHeight
                        && testPoint.Y <= centerPoint.Y + 3 * myController.LineGridHeight)
                    {
                        return true;
                    }
                    break;
                case GraphicDirection.LINK_DOWN:
                    if (testPoint.X >= centerPoint.X - 2 * myController.LineGridHeight
                        && testPoint.X <= centerPoint.X + 2 * myController.LineGridHeight
                        && testPoint.Y >= centerPoint.Y - 3 * myController.LineGridHeight
                        && testPoint.Y <= centerPoint.Y + 3 * myController.LineGridHeight)
                    {
                        return true;
                    }
                    break;
            } /* end of switch */
            return false;
        }

        /// <summary>
        /// Applies the current brushes and pens again to every shape child, so changes to the
        /// DrawingManager or to the pen properties show up without a rebuild. Frame chooses between
        /// the frame pen and the transparent pen for the filled markers.
        /// </summary>
        public virtual void Repaint()
        {
            object graphObject;
            GoGroupEnumerator enumerator = GetEnumerator();
            GoShape shape;
            while (enumerator.MoveNext())
            {
                graphObject = enumerator.Current;
                shape = graphObject as GoShape;
                if (shape != null)
                {
                    shape.Brush = ConnectionBrush;
                    if (!(shape is GoStroke))
                    {
                        if (frame)
                            shape.Pen = myController.DrawingManager.FramePen;
                        else
                            shape.Pen = myController.DrawingManager.TransparentPen;
                    }
                    else
                    {
                        // Every stroke gets the link-line pen here, including the two strokes of a
                        // Cross marker.
                        shape.Pen = this.ConnectionLinePen;
                    }
                }
            }
        }

        /// <summary>
        /// Set position so that the center point is equal the given point
        /// </summary>
        /// <param name="point"></param>
        internal virtual void SetCenterPoint(PointF point)
        {
            // Uses the full node bounds, including any link line, so for a linked point the given
            // point becomes the center of marker plus line, not the center of the marker.
            this.Position = new PointF(point.X - this.Width / 2, point.Y - this.Height / 2);
        }
        #endregion
    }
}
