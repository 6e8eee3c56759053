namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Northwoods.Go;

    /// <summary>
    /// Adds selected clips to a connection
    /// </summary>
    internal class ConnectionTool : GoTool
    {
        /// <summary>
        /// Graphic Editor Control.
        /// </summary>
        private GraphicEditorControl editorControl;

        /// <summary>
        /// Safety editor Controller
        /// </summary>
        private SafeEditorController safeController;

        /// <summary>
        /// Constructor for Tool
        /// </summary>
        /// <param name="view">The graphical view</param>
        public ConnectionTool(GoView view)
            : base(view)
        {
            // The view must be a GraphicEditorControl whose controller is a SafeEditorController;
            // otherwise the casts give null and the following lines fail.
            this.editorControl = view as GraphicEditorControl;
            this.safeController = this.editorControl.ActualController as SafeEditorController;

            // Scrolling changes DocPosition without any mouse move, so the rubber-band stroke is
            // also updated from this event.
            this.editorControl.PropertyChanged += this.editorControl_PropertyChanged;
        }

        /// <summary>
        /// Determine if the Tool is applicable at the current location.
        /// This method is called by StandardMouseSelect.DoMouseMove
        /// and BasicTool.DoActivate, DoDeactivated.
        /// The input state, lastInput, has already been set.
        /// </summary>
        /// <returns>
        /// True if the Tool is applicable at the current location, as set
        /// in the ToolManager.MouseDownTools list.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public override bool CanStart()
        {
            PointF mousePt = this.LastInput.DocPoint;

            // The picked object is only used on a left-button press over a node pin; any other
            // case returns false and the tool does not start.
            GoObject obj = this.editorControl.PickObject(true, false, mousePt, true);
            if (this.LastInput.Buttons == MouseButtons.Left)
            {
                if (obj != null)
                {
                    GraphicNode node = obj as GraphicNode;
                    if (node != null)
                    {
                        PointF hitPoint;
                        bool isOccupied;
                        // The pin's object number and direction are written straight into the
                        // controller's link start record, which FinishStroke later reads.
                        if (node.HitConnectionPoint(mousePt, out this.safeController.actLinkStartObject.objNumber, out hitPoint, out this.safeController.actLinkStartObject.direction, out isOccupied))
                        {
                            this.safeController.actLinkStartObject.IObject = this.editorControl.MyGraphicData.GetInterfaceFromObjNumber(this.safeController.actLinkStartObject.objNumber);
                            this.safeController.actLinkStartObject.hitPoint = hitPoint;
                            // A new temporary stroke per drag shows the link being drawn; it
                            // cannot be selected, resized or reshaped, so it is not edited as a
                            // real link.
                            this.safeController.TempStroke = new GoStroke();
                            this.safeController.TempStroke.Selectable = false;
                            this.safeController.TempStroke.Resizable = false;
                            this.safeController.TempStroke.Reshapable = false;                            
                            this.safeController.TempStroke.Pen = new Pen(Color.DarkGreen, 1);
                            
                            // The start point must not be equal
                            if (hitPoint != new Point(0, 0))
                            {
                                this.safeController.TempStroke.AddPoint(hitPoint);
                            }
                            else
                            {
                                this.safeController.TempStroke.AddPoint(mousePt);
                            }

                            // The second point follows the mouse in MoveTemporaryStroke; the start
                            // and end points begin at the same place.
                            this.safeController.TempStroke.AddPoint(mousePt);

                            // The link start is snapped to the nearest grid point so routing
                            // begins on the grid.
                            this.safeController.StartStrokePoint = this.safeController.FindNearestGridKoordinatesPoint(hitPoint);
                          
                            if (this.safeController.RouteOnTheFlyActive)
                            {
                                this.safeController.MarkAllObjectsForRouting();
                            }

                            // The stroke is added to the temporary layer only after it is fully
                            // set up, so it shows at once.
                            this.safeController.TempLayer.Add(this.safeController.TempStroke);

                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// this method controls the Strokes. Its controlled by the beginning 
        /// of a Linkstroke
        /// </summary>
        public override void Start()
        {
            // The clipping rectangle is set for the drag and restored in Stop, so the two must
            // stay paired.
            this.safeController.SetClippingRectangle();

            base.Start();
        }

        /// <summary>
        /// this method controls the Strokes. Its controlled by the end 
        /// of a Linkstroke
        /// </summary>
        public override void Stop()
        {
            this.safeController.MyGraphView.StopAutoScroll();

            this.safeController.RestoreClippingRectangle();
        }

        /// <summary>
        /// This method controls the Strokes. Its controlled by MouseMove
        /// </summary>
        public override void DoMouseMove()
        {
            this.safeController.MoveTemporaryStroke(this.LastInput.DocPoint);
            // The view scrolls when the pointer nears its edge, so a link can reach targets
            // outside the visible area.
            this.View.DoAutoScroll(this.LastInput.ViewPoint);
        }

        /// <summary>
        /// this method controls the Strokes. Its controlled by MouseUp
        /// </summary>
        public override void DoMouseUp()
        {
            this.safeController.FinishStroke();
            this.StopTool();
            this.editorControl.StopAutoScroll();
        }

        /// <summary>
        /// this method cancels the Strokes. Its controlled by MouseUp
        /// </summary>
        public override void DoCancelMouse()
        {
            // Both link end records are reset before FinishStroke, so a cancelled drag creates no
            // connection.
            this.safeController.actLinkStartObject.init();
            this.safeController.actLinkEndObject.init();

            this.safeController.FinishStroke();
            this.StopTool();
            this.editorControl.StopAutoScroll();
        }

        /// <summary>
        /// Changed Tools
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Arguments</param>
        private void editorControl_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "DocPosition" && this.safeController.TempStroke != null)
            {
                // The event carries no position, so the last view point is converted to document
                // coordinates for the current scroll offset.
                PointF doc = this.editorControl.ConvertViewToDoc(this.editorControl.LastInput.ViewPoint);
                this.safeController.MoveTemporaryStroke(doc);
            }
        }
    }
}
