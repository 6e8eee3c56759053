/*
 * Connection point for the safe editor that hit-tests only against its own bounds and, while
 * Marked is set, paints an extra outline in the controller's auto-connection color.
 */
using System;
using System.Drawing;

using Syritia.ST.Graphic.GraphicEditorBase;

using Northwoods.Go;

namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    [Serializable]
    internal class SafeConnectionPoint : ConnectionPoint
    {
        /// <summary>
        /// Changed only through Marked, which invalidates the views so that Paint adds or drops the
        /// outline.
        /// </summary>
        private Boolean marked;
        public SafeConnectionPoint(SafeEditorController controller)
            : base(controller)
        {
            SafeController = controller;
        }

        public override bool TestPointForPossibleConnection(PointF testPoint)
        {
            RectangleF testRect = Bounds;
            return testRect.Contains(testPoint);
        }

        public override void Paint(Graphics g, GoView view)
        {
            base.Paint(g, view);

            if (marked)
            {
                // A new pen two units wide is created for each paint and disposed right after the
                // polygon is drawn.
                using (Pen mySelectionPen = new Pen(Safecontroller.SafeEditorProperties.AutoConnectionColor, 2))
                {
                    g.DrawPolygon(mySelectionPen, EditorUtils.GetEdges(Bounds));
                }
            }
        }


        /// <summary>
        /// The as-cast yields null when the stored controller is not a SafeEditorController.
        /// </summary>
        internal SafeEditorController Safecontroller
        {
            get { return SafeController as SafeEditorController; }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Boolean Marked
        {
            set
            {
                if (marked!=value)
                {
                    marked = value;
                    InvalidateViews();
                }
            }
            get
            {
                return marked;
            }
        }

    }
}
