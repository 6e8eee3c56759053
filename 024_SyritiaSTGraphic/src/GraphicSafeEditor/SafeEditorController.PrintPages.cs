/*
 * Splits the editor's drawing into printed pages and draws each one, paints the editing surface,
 * keeps signal description comments in step with signal data, and provides the editor's mouse
 * tools and connection-change notifications. Printing runs in two phases through PrintPage. First
 * come overview pages, each showing a block of detail pages. Then come detail pages, listed as
 * keys in printPagesList, whose edges get page-connector markers placed by InsertPageConnector.
 * PrintOverviewPage and PrintPage both render through PrintView into an offscreen bitmap, which is
 * then scaled onto PrintDevice or onto the preview rectangle.
 */
#define CODE_ANALYSIS
using System;
using System.Diagnostics.CodeAnalysis;

using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Syritia.GraphicData;
using Syritia.GraphicData.Internal;
using Syritia.ST.Graphic.GraphicEditorBase;
using Syritia.ST.Graphic.GraphicEditorBase.Objects;
using Northwoods.Go;
using Microsoft.Win32;


namespace Syritia.ST.Graphic.GraphicSafeEditor
{
	internal partial class SafeEditorController : EditController, IPouInfoClient, IVarDataInfoClient, IGeInfoClient, INetGETestClient
	{
		#region Internals

		#region Methods

		#region Printing

		/// <summary>
		/// Prints the page numbered index (1-based) and returns the number of the next page to
		/// print. After the last overview page it returns -2, and it returns 0 when no further
		/// detail page follows.
		/// </summary>
		internal override int PrintPage(int index, bool preview)
		{
			int result = 1;
			try
			{
				// Indexes up to numberOfPrintOverviewPages belong to the overview phase; once that
				// count is reset to 0 every index is handled as a detail page.
				if ((numberOfPrintOverviewPages > 0) && (index <= numberOfPrintOverviewPages))
				{
					// numberOfPrintOverviewPages + 1 means "no further overview page"; the loop
					// stops at the first later overview page whose block holds a listed detail
					// page.
					result = (numberOfPrintOverviewPages + 1);
					for (int iCount = (index + 1); (result > numberOfPrintOverviewPages) && (iCount <= numberOfPrintOverviewPages); iCount++)
					{
						result = GetNextPrintableOverviewPage(iCount);
					}
					PrintOverviewPage(index, preview);
					if (result > numberOfPrintOverviewPages)
					{
						//Nach dem letzten OverviewPage alle bisher "versteckten" (!PrintNavigationHelperObject-Objekte) PrintNavigationHelperObject-Objekte anzeigen
						numberOfPrintOverviewPages = 0;
						// The toggle flips Printable on every PrintNavigationHelperObject in the
						// front layer, so the counter reset above has to happen once, at the end
						// of the overview phase.
						GoLayerEnumerator e = FrontLayer.GetEnumerator();
						while (e.MoveNext())
						{
							GoObject go = (GoObject)e.Current;
							if (go != null)
							{
								if (go is PrintNavigationHelperObject)
								{
									go.Printable = !(go.Printable);
								}
							}
						}
						// -2 tells the caller that the overview phase is finished and detail
						// printing starts.
						result = -2;
					}
                    else
                    {
                        if (DummyPrintActive)
                        {
                            // During a dummy run, each further overview page shifts the numbers
                            // written on page connectors by one.
                            PrintPageNumberOffset += 1;
                        }
                    }
				}
				else
				{
					result = 0;
					// printPagesList is searched by position: IndexOfKey gives -1 for an unlisted
					// page, so offsetIndex becomes 0 and result stays 0. Example: keys {0,2,5} and
					// index 3 find key 2 at position 1, so Keys[2] = 5 and the method returns 6.
					int offsetIndex = printPagesList.IndexOfKey(index - 1) + 1;
					if ((offsetIndex > 0) && (offsetIndex < printPagesList.Keys.Count))
					{
						result = (printPagesList.Keys[offsetIndex] + 1);
					}

					if ((PrintDevice != null) && (index > 0) && (index <= GetNumberOfPages()))
					{
						// From here on index is 0-based; packetX is the page column and packetY
						// the row in a grid horiPageCount pages wide.
						index--;
						int packetX = (index % horiPageCount);
						int packetY = (index / horiPageCount);
						RectangleF innerClipRect;
						// The first column starts at x 0. Later columns start half a grid width
						// further left and are one unit wider, so content on a page boundary
						// appears on both sheets.
						if (packetX == 0)
						{
							innerClipRect = new RectangleF(0, (float)(Math.Floor((double)packetY * PageLayoutSourceSize.Height)),
                                                           (float)Math.Ceiling((double)PageLayoutSourceSize.Width + 1 + -(GridWidth / 2)),
                                                           (float)Math.Ceiling((double)PageLayoutSourceSize.Height));
						}
						else
						{
							innerClipRect = new RectangleF((float)Math.Floor((double)packetX * PageLayoutSourceSize.Width + -(GridWidth/2)),
                                                           (float)Math.Floor((double)packetY * PageLayoutSourceSize.Height),
                                                           (float)Math.Ceiling((double)PageLayoutSourceSize.Width + 1),
                                                           (float)Math.Ceiling((double)PageLayoutSourceSize.Height));
						}
                        if (!DummyPrintActive)
                        {
                            // A right-hand connector pair is added only when the page is not in
                            // the last column and both it and its right neighbour are listed. The
                            // pair sits at the middle of the right edge: one marker points right
                            // with the neighbour's page number, the other points left with this
                            // page's number.
                            if (((index + 1) % horiPageCount != 0) &&
                                (printPagesList.ContainsKey(index)) &&
                                (printPagesList.ContainsKey(index + 1)))
                            {
                                PointF actNaviPosition = new PointF(innerClipRect.Right,
                                                                    innerClipRect.Top + (innerClipRect.Height / 2));
                                PrintNavigationHelperObject pageConnector = new PrintNavigationHelperObject(this);
                                pageConnector.Init(printPagesList[index + 1] + PrintPageNumberOffset, GraphicDirection.Right, PrintNavigationHelperType.PageConnector, actNaviPosition);
                                InsertPageConnector(pageConnector);


                                PrintNavigationHelperObject pageConnector1 = new PrintNavigationHelperObject(this);
                                pageConnector1.Init(printPagesList[index] + PrintPageNumberOffset, GraphicDirection.Left, PrintNavigationHelperType.PageConnector, actNaviPosition);
                                InsertPageConnector(pageConnector1);
                            }
                            // Likewise, a pair is placed at the middle of the bottom edge when the
                            // page below, horiPageCount further on, is also listed.
                            if ((printPagesList.ContainsKey(index)) &&
                                (printPagesList.ContainsKey(index + horiPageCount)))
                            {
                                PointF actNaviPosition = new PointF(innerClipRect.Left + (innerClipRect.Width / 2), innerClipRect.Bottom);

                                PrintNavigationHelperObject pageConnector = new PrintNavigationHelperObject(this);
                                pageConnector.Init(printPagesList[index + horiPageCount] + PrintPageNumberOffset, GraphicDirection.Down, PrintNavigationHelperType.PageConnector, actNaviPosition);
                                InsertPageConnector(pageConnector);


                                PrintNavigationHelperObject pageConnector1 = new PrintNavigationHelperObject(this);
                                pageConnector1.Init(printPagesList[index] + PrintPageNumberOffset, GraphicDirection.Up, PrintNavigationHelperType.PageConnector, actNaviPosition);
                                InsertPageConnector(pageConnector1);
                            }
                            
                        }
                        
						// The bitmap matches the clip size in pixels; PrintView shifts objects by
						// the clip origin, so the page content lands at 0,0.
						Bitmap tempBitmap = new Bitmap((int)innerClipRect.Width, (int)innerClipRect.Height);
						Graphics graphic = Graphics.FromImage(tempBitmap);
						graphic.Clear(Color.White);

						PrintObjectsActive = true;
						PrintView(graphic, innerClipRect);
						PrintObjectsActive = false;

						RectangleF source = new RectangleF(0,0,innerClipRect.Width,innerClipRect.Height);

						// Preview draws into ScreenSourceRect; real printing stretches the bitmap
						// over the printer's visible clip bounds.
						if (preview)
						{
                            PrintDevice.DrawImage(tempBitmap, ScreenSourceRect, source, GraphicsUnit.Pixel);
						}
						else
						{
							PrintDevice.DrawImage(tempBitmap, PrintDevice.VisibleClipBounds, source, GraphicsUnit.Pixel);
						}
						graphic.Dispose();
						tempBitmap.Dispose();
					}
				}
			}
			catch (EmergencyExitException ee)
			{
				// result keeps whatever value it had when the exception was caught and is still
				// returned.
				GeInfoPurchaser.EmergencyExit(ee.Message);
			}
			return result;
		}

		/// <summary>
		/// Returns nextIndex if the overview page with that 1-based number covers at least one
		/// listed detail page, otherwise numberOfPrintOverviewPages + 1. Each overview page covers
		/// a square block of overviewPagesDimension × overviewPagesDimension detail pages.
		/// </summary>
		private int GetNextPrintableOverviewPage(int nextIndex)
		{
			int found = numberOfPrintOverviewPages + 1;
			if (printPagesList != null)
			{
				int packetX = (nextIndex - 1) % horiPrintOverviewPages;
				int packetY = (nextIndex - 1) / horiPrintOverviewPages;
				for (int iCheckSmallPageCounter = 0; iCheckSmallPageCounter < overviewPagesDimension; iCheckSmallPageCounter++)
				{
					// checkIndex is the first detail page in row iCheckSmallPageCounter of the
					// block. Example: horiPageCount 5, dimension 2, nextIndex 3 in a 3-wide
					// overview grid gives packetX 2 and packetY 0, so rows start at pages 4 and 9.
					int checkIndex = packetX * overviewPagesDimension + packetY * horiPageCount * (overviewPagesDimension) + iCheckSmallPageCounter * horiPageCount;
					if (printPagesList.ContainsKey(checkIndex))
					{
						found = nextIndex;
						break;
					}
					else
					{
						int checkCounter = overviewPagesDimension;
						// The last overview column can be narrower than the dimension. In the
						// example, 5 % 2 = 1, so only one page per row is checked there.
						if ((packetX + 1 == horiPrintOverviewPages) && (horiPageCount % overviewPagesDimension != 0))
						{
							checkCounter = horiPageCount % overviewPagesDimension;
						}
						for (int iCheckCounter = 1; iCheckCounter < checkCounter; iCheckCounter++)
						{
							checkIndex += 1;
							if (printPagesList.ContainsKey(checkIndex))
							{
								found = nextIndex;
								// Setting the outer counter to its limit, together with the break,
								// ends both loops once a listed page is found.
								iCheckSmallPageCounter = overviewPagesDimension;
								break;
							}
						}
					}
				}
			}



			return found;
		}

		/// <summary>
		/// Renders the block of detail pages for overview page index into one bitmap of dimension ×
		/// page size, then draws it scaled onto the device.
		/// </summary>
		private void PrintOverviewPage(int index, bool preview)
		{
			Bitmap tempBitmap = new Bitmap((int)PageLayoutSourceSize.Width * overviewPagesDimension, (int)PageLayoutSourceSize.Height * overviewPagesDimension);
			Graphics graphic = Graphics.FromImage(tempBitmap);
			graphic.Clear(Color.White);
			PrintObjectsActive = true;

			float w = PageLayoutSourceSize.Width * overviewPagesDimension;
			float h = PageLayoutSourceSize.Height * overviewPagesDimension;

			// Overview pages form a grid horiPrintOverviewPages wide. Example: with 3 columns,
			// index 4 is column 0, row 1, so y = h.
			RectangleF innerClipRect = new RectangleF(w * ((index - 1) % horiPrintOverviewPages), h * ((index - 1) / horiPrintOverviewPages), w, h);

			PrintView(graphic, innerClipRect);
			// After rendering, the rectangle is moved to the origin so it serves as both the
			// bitmap source rectangle and the frame for the printing-area bounds.
			innerClipRect.X = 0;
			innerClipRect.Y = 0;
			if (PageLayoutExists)
			{
				DrawPrintingAreaBounds(graphic, innerClipRect);
			}
			PrintObjectsActive = false;
			if (preview)
			{
				PrintDevice.DrawImage(tempBitmap, ScreenSourceRect, innerClipRect, GraphicsUnit.Pixel);
			}
			else
			{
				PrintDevice.DrawImage(tempBitmap, PrintDevice.VisibleClipBounds, innerClipRect, GraphicsUnit.Pixel);
			}
			graphic.Dispose();
			tempBitmap.Dispose();
		}

		/// <summary>
		/// Moves a page connector off any front-layer object it overlaps and then adds it to
		/// FrontLayer. Left/right connectors are shifted vertically and up/down connectors
		/// horizontally; a connector with any other direction is not added.
		/// </summary>
		private void InsertPageConnector(PrintNavigationHelperObject pageConnector)
		{
			bool b = false;
			if (pageConnector == null)
			{
                return;
			}
            PointF is_pageConnectorOldLocation = pageConnector.Location;
            int pageConnectorCounter=0;
            PointF tempConnectorTop;
            PointF tempConnectorBottom;
            bool connectorBottom;

            if (pageConnector.Direction == GraphicDirection.Left || pageConnector.Direction == GraphicDirection.Right)
            {
                tempConnectorTop = pageConnector.Location;
                tempConnectorBottom = pageConnector.Location;
                connectorBottom = true;
                // Each pass scans the layer for the first overlap and moves the connector. The
                // loop repeats until a pass finds no overlap, or until five moves to the "above"
                // candidate have been made, in which case the original location is restored.
                do 
	            {
                    if(pageConnectorCounter >= 5){
                      pageConnector.Location = is_pageConnectorOldLocation; 
                      break;  
                    }
                    
                    b = false;
                    foreach (GoObject frontObject in FrontLayer)
                    {
                        // A null entry ends the scan as if no overlap remained.
                        if (frontObject == null)
                        {
                            b = false;
                            break;
                        }
                        if (pageConnector.Bounds.IntersectsWith(frontObject.Bounds))
                        {
                              // On the first overlap the connector goes just below the obstacle,
                              // and the spot just above it is kept as the alternative.
                              if (tempConnectorTop == is_pageConnectorOldLocation)
                              {
                                  tempConnectorTop = new PointF(pageConnector.Location.X, frontObject.Bottom + 1);
                                  tempConnectorBottom = new PointF(pageConnector.Location.X, frontObject.Top - (pageConnector.Height + 1));
                                  pageConnector.Location = tempConnectorTop;
                                  connectorBottom = true;
                              }
                              else if (connectorBottom)
                              {
                                  tempConnectorTop = new PointF(pageConnector.Location.X, frontObject.Bottom + 1);

                                  pageConnector.Location = tempConnectorBottom;
                                  connectorBottom = false;
                                  pageConnectorCounter++;
                              }
                              else
                              {
                                  tempConnectorBottom = new PointF(pageConnector.Location.X, frontObject.Top - (pageConnector.Height + 1));

                                  pageConnector.Location = tempConnectorTop;
                                  connectorBottom = true;
                              }

                              b = true;
                              break; 
                        }
                    }			
	            } while(b);
                FrontLayer.Add(pageConnector);
                return;
            }

            // This is the same search turned sideways: first just right of the obstacle, then
            // alternating with just left of it.
            if (pageConnector.Direction == GraphicDirection.Up || pageConnector.Direction == GraphicDirection.Down)
            {
                PointF tempConnectorLeft = pageConnector.Location;
                PointF tempConnectorRight = pageConnector.Location;
                bool connectorLeft = true;
                do 
	            {
                    if(pageConnectorCounter >= 5){
                      pageConnector.Location = is_pageConnectorOldLocation; 
                      break;  
                    }
                    
                    b = false;
                    foreach (GoObject frontObject in FrontLayer)
                    {
                        if (frontObject == null)
                        {
                            b = false;
                            break;
                        }
                        if (pageConnector.Bounds.IntersectsWith(frontObject.Bounds))
                        {
                              if (tempConnectorLeft == is_pageConnectorOldLocation)
                              {
                                  tempConnectorLeft = new PointF(frontObject.Right + 1, pageConnector.Location.Y);
                                  tempConnectorRight = new PointF(frontObject.Left - (pageConnector.Width + 1), pageConnector.Location.Y);
                                  pageConnector.Location = tempConnectorLeft;
                                  connectorLeft = true;
                              }
                              else if (connectorLeft)
                              {
                                  tempConnectorLeft = new PointF(frontObject.Right + 1, pageConnector.Location.Y);
                                  
                                  pageConnector.Location = tempConnectorRight;
                                  connectorLeft = false;
                                  pageConnectorCounter++;
                              }
                              else
                              {
                                  tempConnectorRight = new PointF(frontObject.Left - (pageConnector.Width + 1), pageConnector.Location.Y);
                                  
                                  pageConnector.Location = tempConnectorLeft;
                                  connectorLeft = true;
                              }

                              b = true;
                              break; 
                        }
                    }			
	            } while(b);
                FrontLayer.Add(pageConnector);
            }


		}     

		/// <summary>
		/// The type checks with is, followed by as-casts, trigger this performance rule, which is
		/// suppressed here.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
		internal int GetNextPrintPage(int actIndex)
		{
			int result = actIndex;
			bool found = false;
			if (result >= GetNumberOfPages())
			{
				return 0;
			}
			int x = (int)Math.Ceiling(workingArea.Width / PageLayoutSourceSize.Width);

			while ((result < GetNumberOfPages()) && (!found) )
			{
				int packetX = result % x;
				int packetY = result / x;

				// result is incremented before the test, so a hit on 0-based page p returns p + 1.
				// Example: actIndex 0 with page 0 empty and page 1 holding a signal returns 2.
				result++;
				// The test rectangle is one unit larger than the page in each direction, so
				// objects touching the right or bottom edge still count.
				RectangleF clipR = new RectangleF((float)Math.Floor(packetX * PageLayoutSourceSize.Width),
													(float)Math.Floor(packetY * PageLayoutSourceSize.Height),
													(float)Math.Ceiling(PageLayoutSourceSize.Width) + 1,
													(float)Math.Ceiling(PageLayoutSourceSize.Height) + 1);

				foreach (var signalObject in DefaultLayer)
				{
					if (found)
					{
						break;
					}
					if (signalObject != null)
					{
						if (signalObject.Bounds.IntersectsWith(clipR))
						{
							if ((signalObject is FunctionBlock) || (signalObject is Signal) || (signalObject is DualSignal))
							{
								var node = signalObject as GraphicNode;
								if ((node != null) && (!node.Deleted))
								{
									found = true;
								}
							}
							else if (signalObject is SafeNetwork)
							{
								// A safe network counts only on pages in the first column, so rows
								// containing nothing but networks are found once per row rather
								// than once per column.
								if (packetX == 0)
								{
									var node = signalObject as SafeNetwork;
									if ((node != null) && (!node.Deleted))
									{
										found = true;
									}
								}
							}
							else if (signalObject is MultiStroke)
							{
								var multiStroke = signalObject as MultiStroke;
								if (multiStroke != null)
								{
									// A multi-stroke counts only if one of its Stroke children
									// meets the page, not just its overall bounds.
									foreach (GoObject strokeStroke in multiStroke)
									{
										var stroke = strokeStroke as Stroke;
										if (stroke != null)
										{
											if (stroke.Bounds.IntersectsWith(clipR))
											{
												found = true;
												break;
											}
										}
									}
								}
								if (found)
								{
									break;
								}
							}
						}
					}
				}
			}
			if (!found)
			{
				result = -1;
			}
			return result;
		}

		/// <summary>
		/// Pages tile the working area, rounded up in each direction. Example: an area of 2500 ×
		/// 1200 with 800 × 600 pages gives 4 × 2 = 8.
		/// </summary>
		internal override int GetNumberOfPages()
		{
			int x = (int)Math.Ceiling(workingArea.Width / PageLayoutSourceSize.Width);
			int y = (int)Math.Ceiling(workingArea.Height / PageLayoutSourceSize.Height);

			return (x * y);
		}

		internal override int GetNumberOfHorizontalPages()
		{
			return (int)Math.Ceiling((double)(workingArea.Width / PageLayoutSourceSize.Width));
		}

		internal override int GetNumberOfVerticalPages()
		{
			return (int)Math.Ceiling((double)(workingArea.Height / PageLayoutSourceSize.Height));
		}

		#endregion Printing

		#region Painting

		/// <summary>
		/// Draws the background image stretched over the working area, then the grid, then the
		/// printing-area bounds when a page layout exists.
		/// </summary>
		internal override bool PaintBackgroundDecoration(Graphics g, RectangleF clipRect)
		{
			if (g == null) { 		EmergencyExit(ResourceService.GetString("InternalError")); }
			Image backImage = MyView.BackgroundImage;
			if (backImage != null)
			{
				g.DrawImage(backImage, workingArea, clipRect, GraphicsUnit.Pixel);
			}

			PaintGrid(g, workingArea, MyView.GridStyle);
			if (PageLayoutExists)
			{
				DrawPrintingAreaBounds(g, workingArea);
			}
			return true;
		}

		internal override bool PaintPaperColor(Graphics g, RectangleF clipRect)
		{
			if (g == null) { 		EmergencyExit(ResourceService.GetString("InternalError")); }

			// An empty working area is set on first paint to the document's width and the lower
			// limit of the safe networks.
			if (workingArea.IsEmpty)
			{
				workingArea = new RectangleF(PointF.Empty,
					new SizeF(MyView.Document.Size.Width, SafeNetworkManager.GetSafeNetworksLowerLimit()));
			}
			
			// The shadow has the size of the working area, offset by 5 units, and is drawn before
			// the working area so only its offset edge remains visible.
			RectangleF shadow = new RectangleF(new PointF(5f, 5f), workingArea.Size);

			g.FillRectangle(SafeDrawingManager.PaperBackgroundBrush, clipRect);
			g.FillRectangle(SafeDrawingManager.PaperShadowBrush, shadow);
			g.FillRectangle(SafeDrawingManager.SafeNetworkOpenBackgroundBrush, workingArea);
			foreach (object networkObj in MyGraphView.Document.DefaultLayer)
			{
				var network = networkObj as SafeNetwork;
				if (network != null)
				{
					// For networks other than the bottom one, a certified band takes precedence
					// over a locked one; the bottom network uses the brush supplied by the network
					// manager.
					if (!network.IsSafeNetworkBottom)
					{
						if (network.Certified)
						{
							// Each band starts at the network top snapped to a grid row and spans
							// the full working-area width.
							g.FillRectangle(SafeDrawingManager.SafeNetworkCertifiedBackgroundBrush, new RectangleF(0, FindNearestGridKoordinatesHorPos(network.Top) * GridHeight, workingArea.Width, network.NetWorkHeight));
						}
						else if (network.Locked)
						{
							g.FillRectangle(SafeDrawingManager.SafeNetworkLockedBackgroundBrush, new RectangleF(0, FindNearestGridKoordinatesHorPos(network.Top) * GridHeight, workingArea.Width, network.NetWorkHeight));
						}
					}
					else
					{
						g.FillRectangle(ActualSafeNetworkManager.GetLastSafeNetworkBackgroundBrush(), new RectangleF(0, FindNearestGridKoordinatesHorPos(network.Top) * GridHeight, workingArea.Width, network.NetWorkHeight));
					}
				}
			}

			


			return true;
		}

		/// <summary>
		/// Paints every printable object whose expanded paint bounds meet clipRect, in layer order,
		/// into g at coordinates relative to the clip origin.
		/// </summary>
		internal override bool PrintView(Graphics g, RectangleF clipRect)
		{
			if (g == null) { EmergencyExit(ResourceService.GetString("InternalError")); }
			g.SmoothingMode = MyView.SmoothingMode;
			g.TextRenderingHint = MyView.TextRenderingHint;

			foreach (GoObject printObj in DefaultLayer)
			{
				if (printObj.CanPrint())
				{
					RectangleF paintBounds = printObj.Bounds;
					paintBounds = printObj.ExpandPaintBounds(paintBounds, MyView);
					if (paintBounds.IntersectsWith(clipRect))
					{
						RectangleF oldRectBounds = new RectangleF(printObj.Bounds.X, printObj.Bounds.Y, printObj.Bounds.Width, printObj.Bounds.Height);
						// Bounds are shifted by the clip origin for painting and restored
						// afterwards, and Visible is forced on for the paint call.
						printObj.Bounds = new RectangleF(printObj.Bounds.X - clipRect.Left, printObj.Bounds.Y - clipRect.Top,printObj.Bounds.Width,printObj.Bounds.Height);
						bool oldVisible = printObj.Visible;
						printObj.Visible = true;
						printObj.Paint(g, MyView);
						printObj.Visible = oldVisible;

                        printObj.Bounds = oldRectBounds;
					}
				}
			}
			foreach (GoObject frontObj in FrontLayer)
			{
				if (frontObj.CanPrint())
				{
					RectangleF paintBounds = frontObj.Bounds;
					paintBounds = frontObj.ExpandPaintBounds(paintBounds, MyView);
					if (paintBounds.IntersectsWith(clipRect))
					{
						RectangleF oldRectBounds = new RectangleF(frontObj.Bounds.X, frontObj.Bounds.Y, frontObj.Bounds.Width, frontObj.Bounds.Height);
						frontObj.Bounds = new RectangleF(frontObj.Bounds.X - clipRect.Left, frontObj.Bounds.Y - clipRect.Top,frontObj.Bounds.Width,frontObj.Bounds.Height);
						// Front-layer objects end with Visible false after painting, not with
						// their earlier value.
						frontObj.Visible = true;
						frontObj.Paint(g, MyView);
						frontObj.Visible = false;

						frontObj.Bounds = oldRectBounds;
					}
				}
			}
			return true;
		}

		#endregion Painting

		#region IPouInfoClient
		/// <summary>
		/// Refreshes every signal description comment from the current signal info: comments whose
		/// text became empty are deleted, the others are rewrapped. Undo recording is switched off
		/// around each change.
		/// </summary>
		public void SignalDataDescriptionChangedNotification()
		{
			var delComments = new List<Comment>();
			foreach (object o in DefaultLayer)
			{
				var c = o as Comment;

				if (c != null)
				{
					if (c.CommentData.IsSignalDescription && c.CommentData.Parent != 0)
					{
						var safeSignal = GetGraphicNode(c.CommentData.Parent) as Signal;
						if (safeSignal != null)
						{
							GraphicNode support;
							// The node whose selection handles are refreshed is the signal itself,
							// or its parent node when the signal has one.
							if (safeSignal.IBase.Parent == 0)
							{
								support = safeSignal;
							}
							else
							{
								support = GetGraphicNode(safeSignal.IBase.Parent);
							}

							var newText = VarDataInfoPurchaser.GetSignalInfo(safeSignal.SignalData.SignalName);
							if (newText != null)
							{
								newText = newText.Trim();
							}

							if (string.IsNullOrEmpty(newText))
							{
								// The deleted comment is also removed from the selection and from
								// the signal's child list, so it is no longer tied to the signal.
								c.SkipsUndoManager = true;
								safeSignal.SkipsUndoManager = true;
								c.Deleted = true;
                                c.Text = string.Empty;
                                c.CommentData.Text = string.Empty;
								c.ToolTipText = string.Empty;
								// Removal is deferred until after the scan so the layer isn't
								// changed while it is being enumerated.
								delComments.Add(c);
								MyView.Selection.Remove(c);
								if (safeSignal.IBase.ChildList.Contains(c.ObjectNumber))
								{
									safeSignal.IBase.ChildList.Remove(c.ObjectNumber);
								}
								c.SkipsUndoManager = false;
								safeSignal.SkipsUndoManager = false;
							}
							else
							{
								c.SkipsUndoManager = true;

								// The text is rewrapped to fit the space above the next network
								// before it is stored in the comment data and the tooltip.
								c.Text = FormatSignalInfoText(c, newText);

								c.CommentData.Text = c.Text;
								c.ToolTipText = c.CommentData.Text;
								c.SkipsUndoManager = false;
								if (MyView.Selection.Contains(c))
								{
									c.AddSelectionHandles(MyView.Selection, c);
								}
							}
							if (support != null)
							{
								support.RemoveSelectionHandles(MyView.Selection);
								if (MyView.Selection.Contains(support))
								{
									support.AddSelectionHandles(MyView.Selection, support);
								}
							}
						}
					}

				}
			}
			foreach (Comment delComment in delComments)
			{
				if (delComment != null)
				{
					delComment.Remove();
				} 
			}

			MyView.Invalidate();
		}

		/// <summary>
		/// Fits signal info text into the lines free between the comment top and the next network
		/// below it. When there are more source lines than free lines, neighbouring lines are
		/// joined with spaces. It returns an empty string on null input, and the text unchanged
		/// when no network lies below.
		/// </summary>
		internal string FormatSignalInfoText(Comment comment, string signalInfoText)
		{
			if (comment == null || signalInfoText == null)
			{
				return "";
			}
			SafeNetwork safeNetwork = ActualSafeNetworkManager.GetNetworkBelowVertPos(comment.Top);
			if (safeNetwork != null)
			{
				float distToNextSafeNetwork = safeNetwork.Top - comment.Top;
				// At least one line is always used, even if the network starts above the comment
				// plus one font height.
				int freeLines = (int)distToNextSafeNetwork / comment.CommentFont.Height;
				if (freeLines < 1)
				{
					freeLines = 1;
				}
				string[] description = signalInfoText.Split(new string[] {"\r\n"}, StringSplitOptions.None);
				if (description.Length > freeLines)
				{
					// Each output row gets the quotient of source lines per free line, and the
					// last additionalRow rows take one extra. Example: 7 lines into 3 rows gives
					// "a b", "c d", "e f g".
					int linesInOneRow = description.Length / freeLines;
					int additionalRow = description.Length % freeLines;
					StringBuilder tempDescription = new StringBuilder();
					int label = 0;
					for (int i = 0; i < freeLines; i++)
					{
						for (int j = 0; j < linesInOneRow; j++)
						{
							if (label < description.Length)
							{
								if (j > 0)
								{
									tempDescription.Append(" ");
								}
								tempDescription.Append(description[label]);
								label++;
							}
						}
						if (freeLines - i <= additionalRow && label < description.Length)
						{
							tempDescription.Append(" ");
							tempDescription.Append(description[label]);
							label++;
						}
						
						if (i < freeLines - 1)
						{
							tempDescription.Append("\r\n");
						}
						
					}
					signalInfoText = tempDescription.ToString();
				}
			}
			return signalInfoText;
		}

		#endregion IPouInfoClient

		#region Controlling
		/// <summary>
		/// A fresh list of press tools is built on every call.
		/// </summary>
		internal override ArrayList GetMouseDownTools()
		{
			ArrayList supArr = new ArrayList
			{
				new GoToolAction(MyGraphView),
				new ContextTool(MyGraphView),
				new GoToolPanning(MyGraphView),
				new GoToolRelinking(MyGraphView),
				new GoToolResizing(MyGraphView),
				new GoToolLinkingNew(MyGraphView),
				new ConnectionTool(MyGraphView)
			};
			return supArr;
		}

		internal override ArrayList GetMouseUpTools()
		{
			ArrayList supArr = new ArrayList { new SelectionTool(MyGraphView) };
			return supArr;
		}

		internal override ArrayList GetMouseMoveTools()
		{
			// The move tools are created once and cached in myMouseMoveTools, so later calls
			// return the same instances.
			if (myMouseMoveTools == null)
			{
				myMouseMoveTools = new ArrayList();
				myMouseMoveTools.Add(new DraggingTool(MyGraphView));
				myMouseMoveTools.Add(new RubberbandingTool(MyGraphView));
			}
			return myMouseMoveTools;
		}

		/// <summary>
		/// The base cleanup runs first, then the drawing manager's resources are disposed and event
		/// handlers cleared.
		/// </summary>
		internal override void CleanUp()
		{
			base.CleanUp();
			SafeDrawingManager.Dispose();
			ClearEvents();
		}


		/// <summary>
		/// The keys of both tables are object numbers. Every node found gets
		/// BeforeConnectionsChanging before the base update and AfterConnectionsChanging after it.
		/// Numbers with no node are skipped, and a node listed in both tables is notified twice on
		/// each side.
		/// </summary>
		internal override void AddObjectConnections(Hashtable outObjects, Hashtable inObjects)
		{
			foreach (long inObjectNumber in inObjects.Keys)
			{
				var inObject = GetGraphicNode(inObjectNumber);
				
				if (inObject != null)
				{
					inObject.BeforeConnectionsChanging();				
				}
			}
			foreach (long outObjectNumber in outObjects.Keys)
			{
				var outObject = GetGraphicNode(outObjectNumber);

				if (outObject != null)
				{
					outObject.BeforeConnectionsChanging();
				}
			}

			base.AddObjectConnections(outObjects, inObjects);

			foreach (var inObjectNumber in inObjects.Keys)
			{
				var inObject = GetGraphicNode((long)inObjectNumber);

				if (inObject != null)
				{
					inObject.AfterConnectionsChanging();
				}
			}
			foreach (var outObjectNumber in outObjects.Keys)
			{
				var outObject = GetGraphicNode((long)outObjectNumber);

				if (outObject != null)
				{
					outObject.AfterConnectionsChanging();
				}
			}
		}

		/// <summary>
		/// Same bracketing as AddObjectConnections around the base removal, with the out-objects
		/// notified before the in-objects.
		/// </summary>
		internal override void RemoveObjectConnections(Hashtable outObjects, Hashtable inObjects, bool updateConnections)
		{
			foreach (var outObjectNumber in outObjects.Keys)
			{
				var outObject = GetGraphicNode((long)outObjectNumber);

				if (outObject != null)
				{
					outObject.BeforeConnectionsChanging();
				}
			}
			foreach (var inObjectNumber in inObjects.Keys)
			{
				var inObject = GetGraphicNode((long)inObjectNumber);

				if (inObject != null)
				{
					inObject.BeforeConnectionsChanging();
				}
			}

			base.RemoveObjectConnections(outObjects, inObjects, updateConnections);

			foreach (var outObjectNumber in outObjects.Keys)
			{
				var outObject = GetGraphicNode((long)outObjectNumber);

				if (outObject != null)
				{
					outObject.AfterConnectionsChanging();
				}
			}
			foreach (var inObjectNumber in inObjects.Keys)
			{
				var inObject = GetGraphicNode((long)inObjectNumber);

				if (inObject != null)
				{
					inObject.AfterConnectionsChanging();
				}
			}
		}


		#endregion Controlling

		#endregion Methods

		#endregion Internals
	}
}
