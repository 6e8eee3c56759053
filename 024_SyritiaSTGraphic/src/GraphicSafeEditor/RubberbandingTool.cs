/*
 * Provides rubber-band selection for the safe editor's view. CanStart accepts a drag only when the
 * pointer has moved and no object is picked at the first point. Start sets clipping, places a blue
 * rectangle on the controller's temporary layer and subscribes to the auto-scroll and key events;
 * Stop undoes each of these. The first mouse move only activates the tool, and later moves stretch
 * the rectangle between the start point and the current document point while auto-scrolling.
 * DoMouseUp selects what the rectangle covers, or treats a tiny box as a click.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Syritia.ST.Graphic.GraphicEditorBase;

using Northwoods.Go;

namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    internal class RubberbandingTool : GoToolRubberBanding
    {
        /// <summary>
        /// Set by Activate on the first mouse move after Start and cleared in Stop; until it is
        /// set, moves draw nothing and mouse-up selects nothing.
        /// </summary>
        private bool myActive;

        private GraphicEditorControl editorControl;
        private SafeEditorController safeController;

        /// <summary>
        /// Document position recorded after the tool's own last auto-scroll; the auto-scroll
        /// handler compares it with the view's new position to get the scroll delta.
        /// </summary>
        private PointF actDocPosition;

        private GoRectangle markRectangle;
        private PointF startInput;
        private PointF actInput;

        /// <summary>
        /// A null view throws ArgumentNullException. A GraphicEditorControl whose ActualController
        /// is not a SafeEditorController throws InvalidCastException. A non-null view of any other
        /// type leaves both fields null.
        /// </summary>
        public RubberbandingTool(GoView view)
            :base(view)
        {
            if (view!=null)
            {
                editorControl = view as GraphicEditorControl;
                if (editorControl != null)
                {
                    safeController = editorControl.ActualController as SafeEditorController;
                    if (safeController==null)
                    {
                        throw new InvalidCastException();
                    }
                }
            }
            else
            {
                throw new ArgumentNullException("view", "invalid view");
            }
        }

        /// <summary>
        /// If the position moved from (0,0) to (0,40), actInput.Y grows by 40. The rectangle is
        /// recalculated before that shift, so the drawn rectangle still uses the old point until
        /// the next update.
        /// </summary>
        private void MyGraphView_AutoScrollExecuted(object sender, EventArgs e)
        {
            if (markRectangle != null && actDocPosition != safeController.MyGraphView.NewDocPositionAfterAutoScroll)
            {
                CalculateMarkRectangle();
                actInput.X += safeController.MyGraphView.NewDocPositionAfterAutoScroll.X - actDocPosition.X;
                actInput.Y += safeController.MyGraphView.NewDocPositionAfterAutoScroll.Y - actDocPosition.Y;
                actDocPosition = safeController.MyGraphView.NewDocPositionAfterAutoScroll;
            }
        }

        /// <summary>
        /// Pressing Shift alone keeps the tool running; any other key ends it.
        /// </summary>
        private void MyGraphView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.ShiftKey)
            {
                StopTool();
            }
        }


        public override void Start()
        {
            // Clipping is set before the base start, and Stop restores it.
            safeController.SetClippingRectangle();

            base.Start();

            markRectangle = new GoRectangle();
            markRectangle.Pen = new Pen(Color.DarkBlue, 3);
            actDocPosition = safeController.MyGraphView.DocPosition;
            safeController.TempLayer.Add(markRectangle);
            // Stop removes both handlers with new delegates of the same methods, and these compare
            // equal to the ones added here.
            safeController.MyGraphView.AutoScrollExecuted += new EventHandler(MyGraphView_AutoScrollExecuted);
            safeController.MyGraphView.KeyDown += new KeyEventHandler(MyGraphView_KeyDown);
        }

        public override bool CanStart()
        {
            bool result = false;
            if (View.CanSelectObjects() && !LastInput.IsContextButton)
            {
                // A press and release at the same view point never starts the tool.
                if (FirstInput.ViewPoint != LastInput.ViewPoint)
                {
                    GoObject obj = View.PickObject(true, false, FirstInput.DocPoint, true);
                    if (obj == null)
                    {
                        // Both points are seeded with the press point, so the first rectangle has
                        // zero size.
                        actInput = FirstInput.DocPoint;
                        startInput = FirstInput.DocPoint;
                        result = true;
                    }
                }
            }
            return result;
        }
    
        public override void DoMouseMove()
        {
            if (!myActive)
            {
                // A modal tool that is not yet active ignores moves; otherwise the first move only
                // activates and draws nothing.
                if (Modal)
                {
                    return;
                }
                Activate();
                return;
            }

            if (actInput != LastInput.DocPoint)
            {
                actInput = LastInput.DocPoint;
                CalculateMarkRectangle();

                View.DoAutoScroll(LastInput.ViewPoint);
                // The position is taken after DoAutoScroll, so the next auto-scroll event measures
                // its delta from here.
                actDocPosition = safeController.MyGraphView.DocPosition;
            }
        }

        public override void DoMouseUp()
        {
            // Capture is released even when the tool never activated, and the tool stops either
            // way.
            View.Capture = false;

            if (myActive)
            {
                View.StopAutoScroll();

                if (markRectangle != null)
                {
                    SelectObjects(markRectangle.Bounds);
                }
            }
            StopTool();
        }

        public override void Stop()
        {
            safeController.MyGraphView.StopAutoScroll();
            safeController.RestoreClippingRectangle();
            if (markRectangle != null)
            {
                markRectangle.Remove();
                markRectangle = null;
            }
            safeController.MyGraphView.AutoScrollExecuted -= new EventHandler(MyGraphView_AutoScrollExecuted);
            safeController.MyGraphView.KeyDown -= new KeyEventHandler(MyGraphView_KeyDown);
            myActive = false;
        }

        private void Activate()
        {
            myActive = true;
            if (!FirstInput.Shift)
            {
                Selection.Clear();
            }
        }

        public void SelectObjects(RectangleF box)
        {
            // The box counts as a click only when both sides are below the drag size. With a drag
            // size of 4x4, a 2x3 box leads to DoSelect and DoClick, while a 2x10 box goes to
            // SelectInRectangle.
            Size dragSize = SystemInformation.DragSize;
            if (box.Width < dragSize.Width && box.Height < dragSize.Height)
            {
                DoSelect(LastInput);
                DoClick(LastInput);
            }
            else 
            {
                View.SelectInRectangle(box);
            } 
        }

        /// <summary>
        /// Both points are floored, and the rectangle spans their minimum corner with absolute
        /// differences. With start (10.7,20.2) and current (4.3,25.9), the floored values are
        /// (10,20) and (4,25), giving X=4, Y=20, W=6, H=5. The min and max names do not reflect
        /// which point is smaller.
        /// </summary>
        private void CalculateMarkRectangle()
        {
            float minX = (float)Math.Floor(actInput.X);
            float minY = (float)Math.Floor(actInput.Y);

            float maxX = (float)Math.Floor(startInput.X);
            float maxY = (float)Math.Floor(startInput.Y);

            markRectangle.Bounds = new RectangleF(Math.Min(minX, maxX), Math.Min(minY, maxY), Math.Abs(minX - maxX), Math.Abs(minY - maxY));
        }
    }
}
