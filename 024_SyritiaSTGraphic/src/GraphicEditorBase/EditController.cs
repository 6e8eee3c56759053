/*
 * Base controller for a graph editor on a Northwoods Go view. It draws the background grid as
 * dots, crosses or lines, with spacing scaled by the shown-grid factors. It tracks the mouse: a
 * temporary stroke follows the pointer, a left click finishes it, and a position marker and status
 * texts are updated. When objects or connections are deleted, it keeps each graphic object's
 * predecessor and successor lists in step and gathers affected MultiStrokes from the default layer
 * into MultiStrokeList for rerouting. Many overrides are empty or return neutral defaults, so a
 * derived editor supplies the real connection rules.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Northwoods.Go;
using Syritia.GraphicData;
using Syritia.ST.AFIntegration;
using Syritia.ST.Graphic;
using Syritia.UtlCLibServiceProvider;
namespace Syritia.ST.Graphic.GraphicEditorBase
{
	// types
	internal struct LinkObject
	{
		/// <summary>
		/// Describes one end of a link. FinishStroke reads objNumber and direction of the start and
		/// end ends and passes them to ConnectTwoLinks.
		/// </summary>
		internal long objNumber;
		internal byte direction;
		internal Object IObject;
		internal PointF hitPoint;

		/// <summary>
		/// Resets all four fields to zero or null. FinishStroke calls it on both link ends when a
		/// connection is refused, so no stale endpoint survives into the next stroke.
		/// </summary>
		internal void init()
		{
			objNumber = 0;
			direction = 0;
			IObject = null;
			hitPoint = new PointF(0,0);
		}
	}

	// types
	internal struct NewObjectNumberAllocation
	{
		/// <summary>
		/// Holds an object number and an instance name in both an old and a new form, side by side.
		/// </summary>
		internal long OldObjectNumber;
		internal long NewObjectNumber;
		internal string OldInstanceName;
		internal string NewInstanceName;
		/// <summary>
		/// Formats only the two numbers, using the invariant culture, so old 5 and new 12 give "5
		/// -&gt; 12". The instance names are left out.
		/// </summary>
		public override string ToString()
		{
			return this.OldObjectNumber.ToString(CultureInfo.InvariantCulture) + 
			   " -> " + this.NewObjectNumber.ToString(CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// Summary description for EditController : 
	/// </summary>
	[Serializable()]internal abstract class EditController
        :Controller
	{
		/// <summary>
		/// When true, and IsConnectionAllowed reports LinkAllowed, MoveTemporaryStroke asks the
		/// routing tool for a path. Otherwise the temporary stroke is drawn as one straight
		/// segment.
		/// </summary>
		private bool routeOnTheFlyActive = false;
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal bool RouteOnTheFlyActive
		{
			get
			{
				return this.routeOnTheFlyActive;
			}
			set
			{
				this.routeOnTheFlyActive = value;
			}
		}
		/// <summary>
		/// Start of the stroke in grid coordinates. MoveTemporaryStroke converts it with
		/// DocPointFromGrid to get the first point of a routed or failed temporary stroke.
		/// </summary>
		private Point startStrokePoint = new Point(0,0);
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Point StartStrokePoint
		{
			get
			{
				return this.startStrokePoint;
			}
			set
			{
				this.startStrokePoint = value;
			}
		}

		/// <summary>
		/// Multipliers on GridCellSize that set how far apart grid marks are drawn. With a cell
		/// width of 10 and a factor of 2, a mark is drawn every 20 units.
		/// </summary>
		private float shownGridWidthFactor = 1;
		private float shownGridHeightFactor = 1;
		
		internal float ShownGridWidthFactor
		{
			get { return this.shownGridWidthFactor; }
			set 
			{ 
				// Values below 1 are raised to 1, so the shown grid is never finer than the cell
				// size. Setting 0.5 stores 1.
				if( value < 1f )
					value = 1;
				this.shownGridWidthFactor = value; 
			}
		}

		internal float ShownGridHeightFactor
		{
			get { return this.shownGridHeightFactor; }
			set 
			{ 
				if( value < 1f )
					value = 1;
				this.shownGridHeightFactor = value; 
			}
		}

		/// <summary>
		/// Constructor for EditController base class
		/// </summary>
		internal EditController(GraphView mView)
            : base(mView)
		{
			// The marker is created and initialised here, before any mouse handler can move it
			// (MouseDown) or hide it (MouseUp).
			this.Mark = new PosMarker(this);
			this.Mark.Init();
			// Only a GraphicEditorControl view gets the subscription. After each load of its
			// graphic data, RefreshController reapplies the snap, grid style and origin settings.
			if (MyView is GraphicEditorControl)
			{
				((GraphicEditorControl)MyView).MyGraphicData.Loaded += delegate(object sender, EventArgs e) { this.RefreshController(); };
			}
		}								


		internal override void DrawGridCrosses(Graphics g, SizeF cross, RectangleF clipRect)               
		{
			// The initial black pen is replaced whenever its colour, width or dash style differ
			// from the wanted gray, GridPenWidth, solid pen. Whichever pen ends up in use is
			// disposed at the end of the method.
			Pen crossPen = new Pen(Color.Black, 1f);
			Color gridColor = Color.Gray;
			if (gridColor == Color.Empty)
				gridColor = ((Control )this.MyView).ForeColor;
			float gridWidth = this.MyView.GridPenWidth;
			if ((crossPen == null) || crossPen.Color != gridColor || crossPen.Width != gridWidth || crossPen.DashStyle != System.Drawing.Drawing2D.DashStyle.Solid)
			{
				if (crossPen != null)
					crossPen.Dispose();

				crossPen = new Pen(gridColor, gridWidth);
			}
			float gridWidthF;
			gridWidthF = this.MyView.GridCellSize.Width * this.shownGridWidthFactor;
			float gridHeightF;
			gridHeightF = this.MyView.GridCellSize.Height * this.shownGridHeightFactor;
			PointF gridStart;
			PointF gridEnd;
			// The start is rounded down and the end rounded up to multiples of the spacing, so
			// marks cover the whole clip rectangle. For clip X 25, width 30 and spacing 20: start
			// 20, end ceil(55/20)*20 = 60, giving marks at x 20 and 40.
			gridStart = new PointF((float) Math.Floor(clipRect.X / gridWidthF) * gridWidthF, (float) Math.Floor(clipRect.Y / gridHeightF) * gridHeightF);
			gridEnd = new PointF((float) Math.Ceiling((clipRect.X + clipRect.Width) / gridWidthF) * gridWidthF, (float) Math.Ceiling((clipRect.Y + clipRect.Height) / gridHeightF) * gridHeightF);
			// If both cross dimensions are below 2, each grid point becomes a 1 by 1 ellipse dot.
			// Otherwise two lines of the cross size are drawn, centred on the point. Unlike
			// DrawGridLines, these points are not shifted by GridOrigin.
			if (cross.Height < 2 && cross.Width < 2)
			{
				for (float x = gridStart.X; x < gridEnd.X; x = x + gridWidthF)
				{
					for (float y = gridStart.Y; y < gridEnd.Y; y = y + gridHeightF)
					{
						Northwoods.Go.GoShape.DrawEllipse(g, this.MyView, crossPen, null, x, y, 1, 1);
					}
				}
			}
			else
			{
				for (float x = gridStart.X; x < gridEnd.X; x = x + gridWidthF)
				{
					for (float y = gridStart.Y; y < gridEnd.Y; y = y + gridHeightF)
					{
						Northwoods.Go.GoShape.DrawLine(g, this.MyView, crossPen, x, y - cross.Height / 2, x, y + cross.Height / 2);
						Northwoods.Go.GoShape.DrawLine(g, this.MyView, crossPen, x - cross.Width / 2, y, x + cross.Width / 2, y);
					}
				}
			}
			if (crossPen!=null)
				crossPen.Dispose();
		}
		internal override void DrawGridLines(Graphics g, RectangleF clipRect)                                                              
		{

			Pen gridPen = new Pen(Color.Black, 1f);
			Color gridColor = Color.LightGray;
			if (gridColor == Color.Empty)
				gridColor = ((Control )this.MyView).ForeColor;
			float gridWidth = this.MyView.GridPenWidth;
			if ((gridPen == null) || gridPen.Color != gridColor || gridPen.Width != gridWidth || gridPen.DashStyle != System.Drawing.Drawing2D.DashStyle.Solid)
			{
				if (gridPen != null)
					gridPen.Dispose();

				gridPen = new Pen(gridColor, gridWidth);
			}
			float gridWidthF;
			gridWidthF = this.MyView.GridCellSize.Width * this.shownGridWidthFactor;
			float gridHeightF;
			gridHeightF = this.MyView.GridCellSize.Height * this.shownGridHeightFactor;
			PointF gridStart;
			PointF gridEnd;
			gridStart = new PointF((float) Math.Floor(clipRect.X / gridWidthF) * gridWidthF, (float) Math.Floor(clipRect.Y / gridHeightF) * gridHeightF);
			gridEnd = new PointF((float) Math.Ceiling((clipRect.X + clipRect.Width) / gridWidthF) * gridWidthF, (float) Math.Ceiling((clipRect.Y + clipRect.Height) / gridHeightF) * gridHeightF);
			// Each vertical line is shifted by GridOrigin.X. Its ends are clamped with Math.Max so
			// the line never starts above GridOrigin.Y. If the whole clip lies above the origin,
			// both ends equal GridOrigin.Y.
			for (float x = gridStart.X; x < gridEnd.X; x = x + gridWidthF)
			{
				Northwoods.Go.GoShape.DrawLine(g, this.MyView, gridPen, x + this.MyView.GridOrigin.X, Math.Max(clipRect.Y, this.MyView.GridOrigin.Y), x + this.MyView.GridOrigin.X, Math.Max(clipRect.Y + clipRect.Height, this.MyView.GridOrigin.Y));
			}
			// Horizontal lines follow the same rule: shifted by GridOrigin.Y, with their left end
			// clamped to no less than GridOrigin.X.
			for (float y = gridStart.Y; y < gridEnd.Y; y = y + gridHeightF)
			{
				Northwoods.Go.GoShape.DrawLine(g, this.MyView, gridPen, Math.Max(clipRect.X, this.MyView.GridOrigin.X), y + this.MyView.GridOrigin.Y, Math.Max(clipRect.X + clipRect.Width, this.MyView.GridOrigin.X), y + this.MyView.GridOrigin.Y);
			}
			if (gridPen!=null)
				gridPen.Dispose();
		}
		/// <summary>
		/// At this level, the marker, drag-and-drop, context-click and selection notifications
		/// below do nothing.
		/// </summary>
		internal override void MarkIsSet(bool set)
		{
		}

		internal override void DragEnter(object sender, DragEventArgs e)
		{
		}
		internal override void DragLeave(object sender, EventArgs e)
		{
		}
		internal override void DragOver(object sender, DragEventArgs e)
		{
		}
		internal override void DragDrop(object sender, DragEventArgs e)
		{
		}              
		internal override void ObjectContextClicked(object sender, GoObjectEventArgs e)
		{
		}
		internal override void ObjectGotSelection(object sender, GoSelectionEventArgs e)
		{
		}
		internal override void ObjectLostSelection(object sender, GoSelectionEventArgs e)
		{
		}
		internal override void SelectionMoved(object sender, EventArgs e)
		{
		}
		internal override void SelectionDeleted(object sender, EventArgs e)
		{
		}
		internal override void Init()
		{
			base.Init();
		}
		/// <summary>
		/// Turns off drag snapping, shows a dot grid and puts the grid origin at 0,0. The Loaded
		/// handler set up in the constructor calls this after each data load.
		/// </summary>
		internal override void RefreshController()
		{
			this.MyView.GridSnapDrag = GoViewSnapStyle.None;
			this.MyView.GridStyle = GoViewGridStyle.Dot;
			this.MyView.GridOrigin = new PointF(0,0);
		}
		/// <summary>
		/// Canvas changes, printing, deletion of a selection, online switching, worksheet creation
		/// and file load or store are all no-ops at this level.
		/// </summary>
		internal override void CanvasChanged(bool useTimer)
		{
		}

		internal override void BeginPrinting(int startPage)
		{
		}
		internal override void ShowPrintInitializeDialog()
		{
		}
		internal override void EndPrinting()
		{
		}
		
		/// <summary>
		/// Mouse coordinates are converted to document coordinates first, so the marker and the
		/// grid lookup work in document space.
		/// </summary>
		internal override void MouseDown(object sender, MouseEventArgs e)                                                                  
		{
			PointF MDownPos = DocPosFromMouse(new PointF(e.X, e.Y));
			if (e.Button == MouseButtons.Left)
			{
				// A left click first tries to complete the pending stroke. If a stroke was
				// finished, the marker is hidden; otherwise the marker moves to the click point.
				if (this.FinishStroke())
				{
					this.Mark.Hide();
				}
				else
				{
					this.Mark.DocPoint = MDownPos;
				}
				// The click is snapped to the nearest grid point and shown as "x / y" in
				// PositionText. A grid point of (3,7) shows "3 / 7".
				PointF linePoint = (PointF) FindNearestGridKoordinatesPoint(MDownPos);
				System.Text.StringBuilder posText = new System.Text.StringBuilder();
				posText.AppendFormat("{0} / {1}", linePoint.X, linePoint.Y);
				this.MyView.PositionText = posText.ToString();
			}
		}
              
		/// <summary>
		/// Mouseup event handler .
		/// </summary>
		internal override void MouseUp(object sender, MouseEventArgs e)                     
		{
			// Releasing the right button hides the marker and clears the status text.
			if (e.Button == MouseButtons.Right)
			{
				this.Mark.Hide();
				this.MyView.StatusText = "";
			}
		}

		internal override void MouseMove(object sender, MouseEventArgs e)
		{
			PointF mouseMovePos = DocPosFromMouse(new PointF(e.X, e.Y)); 
			// The temporary stroke follows the pointer only while no button is held, so moves
			// during a drag leave it unchanged.
			if (e.Button == MouseButtons.None)
			{
				this.MoveTemporaryStroke(mouseMovePos);
			}
		}

		internal override void KeyPress(object sender, KeyPressEventArgs e)
		{
		}

		/// <summary>
		/// Gets the logical position of outgoing or incoming connections
		/// </summary>
		/// <param name="objNumber"></param>
		/// <param name="direction"></param>
		/// <param name="gridConnectionPoint">
		/// The position of the connection on the grid . Usually this is a grid the points that lies either before
		/// or after the current drawable object referenced by <paramref name="objNumber"/>
		/// </param>
		/// <param name="type">The type of the connection , can be either IncomingConnection , OutgoingConnection or both</param>
		/// <returns></returns>
		internal override bool GetObjectsGridConnectionPoint(long objNumber, byte direction, out Point gridConnectionPoint, out LinkType type)
		{
			// Default: no connection point is known. The point is 0,0, the type is Both, and the
			// result is false.
			type = LinkType.Both;
			gridConnectionPoint = new Point(0,0);
			return false;
		}

		/// <summary>
		/// Gets the logical position of outgoing or incoming connections
		/// </summary>
		/// <param name="objNumber"></param>
		/// <param name="direction"></param>
		/// <param name="gridConnectionPointF">
		/// The position of the connection on the grid. Usually this is a grid the points that lies either before
		/// or after the current drawable object referenced by <paramref name="objNumber"/>
		/// </param>
		/// <param name="type">The type of the connection , can be either IncomingConnection , OutgoingConnection or both</param>
		/// <returns></returns>
		internal override bool GetObjectsConnectionDocPointF(long objNumber, byte direction, out PointF gridConnectionPointF, out LinkType type)
		{
			// Same neutral default as GetObjectsGridConnectionPoint, in document coordinates.
			type = LinkType.Both;
			gridConnectionPointF = new PointF(0f,0f);
			return false;
		}

		/// <summary>
		/// Tests whether the current editor wants to allow a connection from the last
		/// end point of the temporary stroke to mousePos. For example in the IL editor
		/// this function checks whether the current line is horizontal or vertical .
		/// 
		/// The test can also for instance include checking if the current line intersects 
		/// any objects or other strokes or if connection wire changes are allowed etc.
		/// </summary>
		internal override bool IsConnectionAllowed(ref PointF mousePos, out LinkTest test, out System.Drawing.Pen strokePen)
		{
			// Default: a black 1-pixel pen and NoLinkObject. Because the result is not
			// LinkAllowed, MoveTemporaryStroke always takes its straight-segment path unless a
			// subclass overrides this.
			strokePen = new Pen(System.Drawing.Color.Black, 1f);
			test = LinkTest.NoLinkObject;
			return false;
		}

		internal override bool IsLinkObjectsConnectionAllowed()
		{
			// Always permits the connection, so FinishStroke goes on to TestObjectsBeforeLink.
			return true;
		}

		/// <summary>
		/// Test if the connection described by linkStartObject and linkEndObject is allowed. For example
		/// in acyclic editors we can test if our current connection will result in a cycle (indicating an
		/// illegal connection) in which case the function returns false.
		/// </summary>
		/// <param name="linkStartObject"></param>
		/// <param name="linkEndObject"></param>
		/// <returns></returns>
		internal override bool IsLinkObjectsConnectionAllowed(LinkObject linkStartObject, LinkObject linkEndObject, bool onlyFreeConnections, bool copying)
		{
			// Accepts every pair of link ends, whatever the free-connection or copying flags are.
			return true;
		}

		/// <summary>
		/// Called before a multistroke is being drawn
		/// </summary>
		/// <param name="ms"></param>
		/// <param name="hightlightColor"></param>
		/// <param name="actPen"></param>
		/// <param name="useArrows"></param>
		internal override void GetMultiStrokeProperties(MultiStroke ms, out System.Drawing.Color hightlightColor, out Pen actPen, out bool useArrows)
		{
			// Default drawing style for every MultiStroke: the shared black pen, arrows shown, and
			// an OrangeRed highlight.
			actPen = this.DrawingManager.BlackPen;
			useArrows = true;
			hightlightColor = Color.OrangeRed;
		}

		internal override void MarkAllObjectsForRouting()
		{
		}
		internal override void MarkAllLinesForRouting()
		{                                                                    
			object currObject;
			MultiStroke sourceMultiStroke;
			// Walks the default layer and hands every MultiStroke found to MarkMultiStroke.
			GoLayerEnumerator layerEnum=DefaultLayer.GetEnumerator();
			while (layerEnum.MoveNext()) 
			{
				currObject = layerEnum.Current;
				sourceMultiStroke = currObject as MultiStroke;
				if (sourceMultiStroke!=null) 
				{
					this.MarkMultiStroke(sourceMultiStroke);
				}
			}
		}

		/// <summary>
		/// Called upon deletion of selection
		/// </summary>
		internal override void RemoveObjectConnections(Hashtable outObjects, Hashtable inObjects, bool updateConnections)  
		{
			// Unlinks every pair formed by an out-object and an in-object. Keys are cast to long,
			// so they must be boxed long values. Numbers with no graphic interface are skipped.
			// With out {1} and in {2,3}, object 1 loses successors 2 and 3, and objects 2 and 3
			// each lose predecessor 1.
			foreach (object item in outObjects.Keys)
			{
				Syritia.GraphicData.IGraphicObject igraphic = ((IGraphicObject )this.MyView.Data.GetEditBaseInterface((long)item));
				if (igraphic!=null)
				{
					foreach (object item2 in inObjects.Keys)
					{
						// Ready for deletion
						IGraphicObject igraphicoflinked = ((IGraphicObject )this.MyView.Data.GetEditBaseInterface((long)item2));
						if (igraphicoflinked!=null)
						{
							if (igraphic.SuccessorList.Contains((long)item2)) igraphic.SuccessorList.Remove((long)item2);
							if (igraphicoflinked.PredecessorList.Contains((long)item)) igraphicoflinked.PredecessorList.Remove((long)item);
						}
					}
				}
			}
			// The parameterless UpdateConnections runs only when the caller asks for it, which
			// lets batch callers defer it.
			if (updateConnections) 
				UpdateConnections();
		}

		internal override void RemoveObjectConnections(Hashtable outObjects, Hashtable inObjects, long objNumber, bool updateConnections) 
		{
			// This overload detaches only objNumber. It removes it from the successor list of each
			// out-object and from the predecessor list of each in-object, leaving other pairs
			// linked.
			foreach (object item in outObjects.Keys)
			{
				Syritia.GraphicData.IGraphicObject igraphic = ((IGraphicObject )this.MyView.Data.GetEditBaseInterface((long)item));
				if (igraphic!=null) 
				{
					if(igraphic.SuccessorList.Contains(objNumber))
						igraphic.SuccessorList.Remove(objNumber);
				}
			}
			foreach (object item in inObjects.Keys)
			{
				Syritia.GraphicData.IGraphicObject igraphic = ((IGraphicObject )this.MyView.Data.GetEditBaseInterface((long)item));
				if (igraphic!=null) 
				{
					if(igraphic.PredecessorList.Contains(objNumber))
						igraphic.PredecessorList.Remove(objNumber);
				}
			}
			if (updateConnections) 
				UpdateConnections();
		}

		/// <summary>
		/// Called whenever a object is deleted so that wires connected to it also will be deleted
		/// </summary>
		internal override void DeleteMultiStrokesConnection(long objectNumber)
		{                                                             
			object currObject;                                                             
			MultiStroke sourceMultiStroke;
			// Every MultiStroke touching the deleted object is processed, and is queued in
			// MultiStrokeList even if its connection was already marked deleted.
			GoLayerEnumerator layerEnum=DefaultLayer.GetEnumerator();
			while (layerEnum.MoveNext()) 
			{
				currObject = layerEnum.Current;                                                    
				sourceMultiStroke = currObject as MultiStroke;
				if (sourceMultiStroke!=null) 
				{                                               
					if (sourceMultiStroke.IsConnectedToObject(objectNumber)) 
					{
						if (!sourceMultiStroke.IConnection.Deleted) 
						{
							Hashtable outObjects,inObjects;
							sourceMultiStroke.GetInOutObjects(out outObjects,out inObjects);
							// The object's list entries are removed before it is detached from the
							// stroke. The stroke's ends are then read again to see what remains.
							this.RemoveObjectConnections(outObjects,inObjects, objectNumber,true);
						    sourceMultiStroke.DeleteConnectedObject(objectNumber);
							outObjects.Clear();
							inObjects.Clear();
							sourceMultiStroke.GetInOutObjects(out outObjects,out inObjects);
							// A stroke left with no source side or no target side cannot link
							// anything. Its remaining links are passed to the pair overload, and
							// all its connected objects are dropped.
							if ((outObjects.Count==0) || (inObjects.Count==0)) 
							{
								this.RemoveObjectConnections(outObjects, inObjects, true);
								sourceMultiStroke.DeleteAllConnectedObjects();
							}
						}
						// The Contains check keeps each stroke queued only once.
						if (!this.MultiStrokeList.Contains(sourceMultiStroke))
     						this.MultiStrokeList.Add(sourceMultiStroke);     					
					}
				}
			}		                                    
		}
		/// <summary>
		/// Queues every MultiStroke connected to dataObject itself or to any number in its
		/// ChildList, without duplicates. dataObject must not be null.
		/// </summary>
		internal override void UpdateConnections(IGraphicObject dataObject)
		{
			object currObject;                                                             
			MultiStroke sourceMultiStroke;
			GoLayerEnumerator layerEnum=DefaultLayer.GetEnumerator();
			while (layerEnum.MoveNext()) 
			{
				currObject = layerEnum.Current;                                                    
				sourceMultiStroke = currObject as MultiStroke;
				if (sourceMultiStroke!=null) 
				{                                               
					if (sourceMultiStroke.IsConnectedToObject(dataObject.ObjNumber)) 
					{
						if (!MultiStrokeList.Contains(sourceMultiStroke))
							MultiStrokeList.Add(sourceMultiStroke);     					
					} 
					else
					{
						foreach(long objNumber in dataObject.ChildList) 
						{
							if (sourceMultiStroke.IsConnectedToObject(objNumber)) 
							{
								if (!MultiStrokeList.Contains(sourceMultiStroke))
									MultiStrokeList.Add(sourceMultiStroke);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Does nothing until a temporary stroke with at least one point exists.
		/// </summary>
		internal override void MoveTemporaryStroke(PointF mousePos) 
		{
			// Test if IL allows a connection (e.g. if lines are horizontal or vertical.)
			if (this.TempStroke == null || this.TempStroke.PointsCount < 1)
				return;

			LinkTest lt;
			System.Drawing.Pen strokePen;
			// IsConnectionAllowed receives mousePos by reference and may adjust it. The pen it
			// returns is applied to the stroke before either drawing path runs.
			this.IsConnectionAllowed(ref mousePos, out lt, out strokePen);
			TempStroke.Pen = strokePen;
			PointF startTempPoint;
			if (!this.routeOnTheFlyActive || (lt != LinkTest.LinkAllowed)) 
			{
				// Straight path: only the first point is kept and the mouse position is appended,
				// so the stroke is always exactly two points.
				startTempPoint = TempStroke.GetPoint(0);
				this.TempStroke.ClearPoints();
				this.TempStroke.AddPoint(startTempPoint);
				this.TempStroke.AddPoint(mousePos);
				return;
			}
							
			//We are drawing with Route on the fly routing
			Point mouseGridPos = FindNearestGridKoordinatesPoint(mousePos);
                        ArrayList startPoints = new ArrayList();
			ArrayList endPoints = new ArrayList();
			List<Lines> routingSolution = new List<Lines>();
			List<Point> returnPoints = new List<Point>();
			startPoints.Add(this.startStrokePoint);
			endPoints.Add(mouseGridPos);			
								
			try
			{
				this.CurrentRoutingTool.FindRoute(routingSolution, returnPoints);
			}
			catch(RouteNotFoundException )
			{
				// When no route exists, a thick tomato segment is drawn from the grid start to the
				// pointer and the cursor shows No.
				TempStroke.Pen = new Pen(System.Drawing.Color.Tomato, 3f);
				((Control)this.MyView).Cursor = System.Windows.Forms.Cursors.No;
				this.TempStroke.ClearPoints();
				this.TempStroke.AddPoint(DocPointFromGrid(this.startStrokePoint));
				this.TempStroke.AddPoint(mousePos);
				return;
			}

			// Segment end points are pushed and then popped, so they are appended in reverse order
			// of routingSolution. For [L0 ending at P0, L1 ending at P1], the stroke becomes
			// start, P1, P0, each converted with DocPointFromGrid.
			Stack pointStack = new Stack();
			for(int i = 0; i < routingSolution.Count; i++)
			{
				pointStack.Push(((Lines )(routingSolution[i])).EndPoint);
			}		
			this.TempStroke.ClearPoints();
			this.TempStroke.AddPoint(DocPointFromGrid(this.startStrokePoint));
			while(pointStack.Count > 0)
			{
				Point currentPoint = (Point)pointStack.Pop();
				this.TempStroke.AddPoint(DocPointFromGrid(currentPoint));
			}			    
		}
		internal override void DeleteSelection(GoSelection sel)
		{                                                          
		}
		internal override void SwitchOnlineOn()                                                             
		{
		}
		internal override void SwitchOnlineOff()
		{                                                                    
		}
		internal override void CreateNewWorkSheet()
		{
		}
		internal override void LoadData(string fileName)
		{
		}		
		internal override void StoreData(string fileName)
		{                                                      
		}
		internal override void CheckConnections()
		{                                                          
		}
		internal override uint GetCompilerCRC()                                                  
		{
			// Default: no checksum, always 0.
			return 0;
		}

		internal virtual void ReRouteAll()
		{             
			// Everything runs inside one view transaction named "Route all". The queue is cleared
			// and refilled with every MultiStroke in the default layer before
			// ReRouteMultiStrokes(false) runs.
			this.MyView.StartTransaction();        
			this.MultiStrokeList.Clear();
			object currObject;
			MultiStroke sourceMultiStroke;
			GoLayerEnumerator layerEnum=DefaultLayer.GetEnumerator();
			while (layerEnum.MoveNext()) 
			{
				currObject = layerEnum.Current;          
				sourceMultiStroke = currObject as MultiStroke;
				if (sourceMultiStroke!=null) 
				{                                               
					if (!this.MultiStrokeList.Contains(sourceMultiStroke))
					{
                            this.MultiStrokeList.Add(sourceMultiStroke);         					
					}						
				}
			}
                        this.ReRouteMultiStrokes(false);					                                               
                        
			this.MyView.FinishTransaction("Route all");			
		}

		/// <summary>
		/// Queues strokes that are not yet queued, whose bounds intersect the given rectangle, and
		/// which have at least one horizontal or vertical segment touching it, edges included.
		/// Diagonal segments never match. Example: bounds X 10..30, Y 0..20, and segment
		/// (15,-5)-(15,40): x 15 is in range, -5 &lt;= 20 and 40 &gt;= 0, so the stroke is queued.
		/// </summary>
		internal void AddOverlappedStrokesToReRoute(RectangleF bounds)
		{
			object currObject;
			MultiStroke sourceMultiStroke;
			GoLayerEnumerator layerEnum = DefaultLayer.GetEnumerator();
			while (layerEnum.MoveNext())
			{
				currObject = layerEnum.Current;
				sourceMultiStroke = currObject as MultiStroke;
				if (sourceMultiStroke != null)
				{
					if (this.MultiStrokeList.Contains(sourceMultiStroke))
						continue;

					RectangleF workBounds = sourceMultiStroke.Bounds;
					if (!workBounds.IntersectsWith(bounds))
						continue;

					bool match = false;
					foreach (object o in sourceMultiStroke)
					{
						Stroke stroke = o as Stroke;
						if (stroke != null)
						{
							// Checking stops at the first matching segment, and the outer loop
							// over the stroke's parts breaks as well.
							for (int i = 0; i < stroke.PointsCount - 1 && ! match; i++)
							{
								PointF pnt1 = stroke.GetPoint(i);
								PointF pnt2 = stroke.GetPoint(i + 1);
								if(pnt1.X == pnt2.X)
								{
									if ((pnt1.X >= bounds.Left) &&
										(pnt1.X <= bounds.Right) &&
										(Math.Min(pnt1.Y, pnt2.Y) <= bounds.Bottom) &&
										(Math.Max(pnt1.Y, pnt2.Y) >= bounds.Top))
									{
										match = true;
										break;
									}
								}
								else if(pnt1.Y == pnt2.Y)
								{
									if ((pnt1.Y >= bounds.Top) &&
										(pnt1.Y <= bounds.Bottom) &&
										(Math.Min(pnt1.X, pnt2.X) <= bounds.Right) &&
										(Math.Max(pnt1.X, pnt2.X) >= bounds.Left))
									{
										match = true;
										break;
									}
								}
							}
						}
						if (match)
							break;
					}
					if (match)
						this.MultiStrokeList.Add(sourceMultiStroke);
				}
			}
		}

		/// <summary>
		/// Finish the stroke on mouse button click
		/// </summary>
		/// <returns></returns>
		internal virtual bool FinishStroke()
		{
			// Returns false when there is no temporary stroke. Otherwise the stroke is removed
			// from the view and cleared in every branch, so the next stroke starts fresh.
			if (this.TempStroke == null)
				return false;

			if (this.TempStroke.PointsCount < 1)
			{
				((GoObject)TempStroke).Remove();
				this.TempStroke = null;
				return false;
			}
			((GoObject)TempStroke).Remove();
			this.TempStroke = null;
			// A refused connection resets both link ends and reports false, so MouseDown moves the
			// marker instead of hiding it.
			if (!this.IsLinkObjectsConnectionAllowed())
			{
				this.actLinkStartObject.init();
				this.actLinkEndObject.init();
				return false;
			}
			// Returns true even when TestObjectsBeforeLink rejects the link and ConnectTwoLinks is
			// skipped.
			if (this.TestObjectsBeforeLink())
			{
				this.ConnectTwoLinks(this.actLinkStartObject.objNumber, this.actLinkStartObject.direction, this.actLinkEndObject.objNumber, this.actLinkEndObject.direction, false);
			}
			return true;
		}		
		internal virtual void GetObjectsFromData()
		{
			// The data layer fills the queue with connection interfaces. Each item must be an
			// IGraphicConnection, or the foreach cast throws.
			Queue cQueue = new Queue();
			
			// Fill the queue with all the information from the database
			this.MyView.Data.FillConnectionInterfaceQueue(cQueue);
			if (cQueue.Count>0)
			{
				foreach (IGraphicConnection cConnection in cQueue)
				{
					// Each connection becomes a new MultiStroke: it is initialised before being
					// built from the data, then added to the default layer.
					MultiStroke ms=this.CreateMultiStroke(this);
					ms.Init();
					ms.CreateNewMultiStrokeFromData(cConnection);
					DefaultLayer.Add(ms);
				}
			}
		}		

		internal virtual bool TestObjectsBeforeLink()
		{
			// Default hook lets every link through, so FinishStroke calls ConnectTwoLinks whenever
			// the connection is allowed.
			return true;
		}
	}	
}
