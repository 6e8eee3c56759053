/*
 * Two Go diagram objects used while editing. CommentConnector is a dashed two-point stroke that
 * joins the closest pair of corners of a parent rectangle and a comment rectangle. DraggingPreview
 * is an image shown during a drag. It paints a colored outline over each signal bound flagged as
 * marked. When it is moved, it shifts those stored bounds and its overall bounds by the same
 * offset. It also carries state that other code sets and reads: limits, offsets, the network
 * number and the dragged signals and blocks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using Syritia.ST.Graphic.GraphicEditorBase;

namespace Syritia.ST.Graphic.GraphicSafeEditor
{
	/// <summary>
	/// CommentConnector class
	/// </summary>
	internal sealed class CommentConnector : Northwoods.Go.GoStroke
	{
		#region public methods

		/// <summary>
		/// The stroke runs between the nearest corner pair, so it attaches wherever the two
		/// rectangles sit closest.
		/// </summary>
		public CommentConnector(RectangleF parentRect, RectangleF commentRect, Color color)
		{
			PointF[] points = GetNearestOffsetPoints(parentRect, commentRect);

			Init(points[0], points[1], color);
		}

		#endregion

		#region private methods

		private void Init(PointF startPoint, PointF endPoint, Color color)
		{
			AddPoint(startPoint);
			AddPoint(endPoint);

			Pen pen = new Pen(color);
			pen.Width = 2.0f;
			// In GDI+ dash lengths scale with pen width, so a 2-wide pen gives dashes and gaps of
			// 6 units each.
			pen.DashPattern = new float[] { 3.0f, 3.0f };
			// The stroke receives a clone, so the local pen can be disposed right after.
			Pen = (Pen)pen.Clone();
			pen.Dispose();
		}


		private static PointF[] GetNearestOffsetPoints(RectangleF parentRect, RectangleF commentRect)
		{
			// Corners go clockwise from top-left: top-left, top-right, bottom-right, bottom-left.
			PointF[] parentPoints = new PointF[]
				{
					new PointF(parentRect.Left, parentRect.Top),
					new PointF(parentRect.Right, parentRect.Top),
					new PointF(parentRect.Right, parentRect.Bottom),
					new PointF(parentRect.Left, parentRect.Bottom)
				};
			PointF[] commentPoints = new PointF[]
				{
					new PointF(commentRect.Left, commentRect.Top),
					new PointF(commentRect.Right, commentRect.Top),
					new PointF(commentRect.Right, commentRect.Bottom),
					new PointF(commentRect.Left, commentRect.Bottom)
				};
			return GetNearestOffsetPoints(parentPoints, commentPoints);
		}

		/// <summary>
		/// Checks all pairs by brute force, 16 for two sets of four corners. Because the test is
		/// strictly less-than, the first pair found wins a tie. Example: parent (0,0,10,10) and
		/// comment (20,0,10,10) give parent top-right (10,0) and comment top-left (20,0), at
		/// distance 10.
		/// </summary>
		private static PointF[] GetNearestOffsetPoints(PointF[] parentPoints, PointF[] commentPoints)
		{
			PointF[] resultPoints = new PointF[2] { parentPoints[0], commentPoints[0] };
			float minDistance = GetDistance(parentPoints[0], commentPoints[0]);

			for (int i = 0; i < parentPoints.Length; i++)
			{
				for (int j = 0; j < commentPoints.Length; j++)
				{
					float distance = GetDistance(parentPoints[i], commentPoints[j]);

					if (distance < minDistance)
					{
						minDistance = distance;

						resultPoints[0] = parentPoints[i];
						resultPoints[1] = commentPoints[j];
					}
				}
			}

			return resultPoints;
		}

		private static float GetDistance(PointF a, PointF b)
		{
			float deltaX = Math.Abs(a.X - b.X);
			float deltaY = Math.Abs(a.Y - b.Y);

			return (float)Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
		}

		#endregion

	}

	/// <summary>
	/// DraggingPreview class
	/// </summary>
	internal class DraggingPreview : Northwoods.Go.GoImage
	{
		#region fields

		private Color markColor;
		/// <summary>
		/// Parallel by index to originalSignalsBounds: Paint reads bounds[i] for each marked flag,
		/// so the bounds list must be at least as long.
		/// </summary>
		private List<bool> originalSignalsMarked = new List<bool>();

		/// <summary>
		/// Stored only for callers; this class does not clamp movement to them.
		/// </summary>
		private float draggingLimitTop;
		private float draggingLimitBottom;
		
		private PointF imageOffset;
		private long draggingStartNetworkNumber;
		private bool containsExternConnection;
		
		private List<RectangleF> originalSignalsBounds = new List<RectangleF>();
		private RectangleF originalBounds;
		
		private List<Signal> originalSignals = new List<Signal>();
		private List<FunctionBlock> originalFBFU = new List<FunctionBlock>();
		
		private DraggingObjects draggingObjectType;

		#endregion

		#region public methods

		internal DraggingPreview(SafeEditorController safeController)
		{
			markColor = safeController.SafeEditorProperties.AutoConnectionColor;
		}

		public override void Paint(System.Drawing.Graphics g, Northwoods.Go.GoView view)
		{
			// The image goes first so the outlines are drawn on top of it.
			g.DrawImage(Image, Bounds);

			if (originalSignalsMarked.Count > 0)
			{
				for (int i = 0; i < originalSignalsMarked.Count; i++)
				{
					bool isMarked = originalSignalsMarked[i];

					if (isMarked)
					{
						RectangleF bounds = originalSignalsBounds[i];
						PointF[] points = EditorUtils.GetEdges(bounds);

						points = CorrectEdges(points);

						using (Pen markPen = new Pen(markColor, 2))
						{
							g.DrawPolygon(markPen, points);
						}
					}
				}
			}
		}

		#endregion

		#region private methods

		/// <summary>
		/// Changes the array in place. It moves the first and fourth points one unit left and
		/// returns the same array.
		/// </summary>
		private static PointF[] CorrectEdges(PointF[] points)
		{
			points[0].X -= 1.0f;
			points[3].X -= 1.0f;

			return points;
		}

		#endregion

		#region public properties

		internal bool ContainsExternConnection
		{
			get { return containsExternConnection; }
			set { containsExternConnection = value; }
		}

		internal long DraggingStartNetworkNumber
		{
			get { return draggingStartNetworkNumber; }
			set { draggingStartNetworkNumber = value; }
		}

		internal PointF ImageOffset
		{
			get { return imageOffset; }
			set { imageOffset = value; }
		}

		internal float DraggingLimitTop
		{
			get { return draggingLimitTop; }
			set { draggingLimitTop = value; }
		}

		internal float DraggingLimitBottom
		{
			get { return draggingLimitBottom; }
			set { draggingLimitBottom = value; }
		}

		/// <summary>
		/// Based on the bounds list, not on originalSignals, so it can differ from SignalsCount if
		/// the two lists are out of step.
		/// </summary>
		internal bool ContainsSignals
		{
			get { return originalSignalsBounds.Count > 0; }
		}

		public override PointF Location
		{
			get { return base.Location; }
			set
			{
				// The offset has to be taken before base.Location changes, because afterwards
				// Location already returns the new value and the offset would be lost.
				PointF locationOffset = EditorUtils.CalculateOffset(value, Location);

				base.Location = value;

				for (int i = 0; i < originalSignalsBounds.Count; i++)
				{
					RectangleF bounds = originalSignalsBounds[i];
					bounds.Location = EditorUtils.SumUp(bounds.Location, locationOffset);
					originalSignalsBounds[i] = bounds;
				}

				// Shifted by the same offset, so it stays aligned with the image and the signal
				// outlines.
				originalBounds.Location = EditorUtils.SumUp(originalBounds.Location, locationOffset);
			}
		}


		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal List<RectangleF> OriginalSignalsBounds
		{
			get { return originalSignalsBounds; }
			set { originalSignalsBounds = value; }
		}

		internal List<bool> OriginalSignalsMarked
		{
			get { return originalSignalsMarked; }
			set { originalSignalsMarked = value; }
		}

		internal int SignalsCount
		{
			get { return originalSignals.Count; }
		}

		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal List<Signal> OriginalSignals
		{
			get { return originalSignals; }
			set { originalSignals = value; }
		}

		/// <summary>
		/// Has no setter; callers fill the list that this instance already holds.
		/// </summary>
		internal List<FunctionBlock> OriginalFBFU
		{
			get { return originalFBFU; }
		}
		

		internal RectangleF OriginalBounds
		{
			get { return originalBounds; }
			set { originalBounds = value; }
		}

		internal DraggingObjects DraggingObjectType
		{
			get { return draggingObjectType; }
			set { draggingObjectType = value; }
		}

		#endregion
	}
}
