/*
 * Draws and places a position marker: a cross two grid cells wide and high, centered on a grid
 * point of the controller's document. Setting DocPoint or GridPoint snaps the point to the grid
 * and, on first placement, adds the shape to the document front and reports the mark as set. Hide
 * removes it and clears that report. Init sizes the shape from the grid and makes it unselectable
 * and immovable.
 */
namespace Syritia.ST.Graphic.GraphicEditorBase 
{
    using System.Drawing;
    using System.Diagnostics.CodeAnalysis;
    using Northwoods.Go;

    internal class PosMarker : GoShape
    {
        private const float width = 2; //pixel
        private const float height = 2; //pixel

        private EditController myController;
        private int penWidth = 2;

        internal PosMarker(EditController contr)
            : base()
        {
            this.myController = contr;
        }

        public override void Paint(Graphics g, GoView view)
        {
            // The arms cross one grid cell in from the position on each axis, so their meeting
            // point is the marked grid point.
            float x = this.Position.X;
            float y = this.Position.Y;

            Pen defaultPen = new Pen(Color.Gray, this.penWidth);
           
            // The gray shadow cross is drawn 2 pixels right and down, then the offset is undone so
            // the black cross lands at the true position.
            if (this.Shadowed)
            {
                x += 2;
                y += 2;
                GoShape.DrawLine(g, view, defaultPen, x, y + (1 * this.myController.LineGridHeight), x + (2 * this.myController.LineGridWidth), y + (1 * this.myController.LineGridHeight)); //horizontal line

                GoShape.DrawLine(g, view, defaultPen, x + (1 * this.myController.LineGridWidth), y, x + (1 * this.myController.LineGridWidth), y + (2 * this.myController.LineGridHeight)); //vertical line

                // move back to  get back to the position

                x -= 2;
                y -= 2;
            }
            // again with other color
            defaultPen.Color = Color.Black;

            GoShape.DrawLine(g, view, defaultPen, x, y + (1 * this.myController.LineGridHeight), x + (2 * this.myController.LineGridWidth), y + (1 * this.myController.LineGridHeight)); //horizontal line
            GoShape.DrawLine(g, view, defaultPen, x + (1 * this.myController.LineGridWidth), y, x + (1 * this.myController.LineGridWidth), y + (2 * this.myController.LineGridHeight)); //vertical line

            defaultPen.Dispose();
            
        }

        /// <summary>
        /// The point of the marker at document coordinates
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]

        internal PointF DocPoint
        {
            set
            {
                // Location is the snapped point minus one grid cell, e.g. with 10-by-10 cells a
                // snapped point (30, 50) gives location (20, 40).
                PointF newPoint = this.myController.FindNearestGridPoint(value);
                // center the PosMarker
                this.Location = new PointF(newPoint.X - (1 * this.myController.LineGridWidth), newPoint.Y - (1 * this.myController.LineGridHeight));
                // Only a placement while the shape is in no layer adds it and reports the mark;
                // later sets just move it.
                if (this.Layer == null)
                {
                    this.myController.MyView.MyDocument.AddFront(this);
                    this.myController.MarkIsSet(true);
                }
            }

            get
            {
                // Reverses the setter's offset: location (20, 40) with 10-by-10 cells returns (30,
                // 50).
                return new PointF(this.Location.X + (1 * this.myController.LineGridWidth), this.Location.Y + (1 * this.myController.LineGridHeight));
            }
        }

        /// <summary>
        /// The point of the marker at logical coordinates
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PointF GridPoint
        {
            set
            {
                // Logical coordinates count grid cells, e.g. (3, 5) with 10-by-10 cells becomes
                // (30, 50) before DocPoint snaps it.
                this.DocPoint = new PointF(value.X * this.myController.LineGridWidth, value.Y * this.myController.LineGridHeight);
            }

            get
            {
                PointF refPoint = new PointF(this.Location.X + (1 * this.myController.LineGridWidth), this.Location.Y + (1 * this.myController.LineGridHeight));
                // Each center coordinate is aligned by the controller's next grid position, then
                // divided by the cell size to count cells.
                return (new PointF(this.myController.GetNextHorizontalGridPosition(refPoint.X) / this.myController.LineGridWidth, this.myController.GetNextVerticalGridPosition(refPoint.Y) / this.myController.LineGridHeight));
            }
        }

        internal void Init()
        {
            this.Copyable = false;
            this.DragsNode = false;
            this.Resizable = false;
            this.Reshapable = false;
            this.Selectable = false;
            this.Movable = false;
            this.Shadowed = true;
            // Two grid cells plus a small pixel margin, matching the cross that Paint draws.
            this.Width = (2 * (this.myController.LineGridWidth)) + width;
            this.Height = (2 * (this.myController.LineGridHeight)) + height;
        }

        internal void Hide()
        {
            // Once removed the shape is in no layer, so Shown turns false and the next DocPoint
            // set adds it again.
            this.Remove();
            this.myController.MarkIsSet(false);
        }

        internal bool Shown()
        {
            return this.Layer != null;
        }
    }
}
