/*
 * Builds a diagram node that marks a numbered connector end: a filled polygon at an anchor point
 * plus a text label showing the connector number. A constructor stores the anchor, the side (right
 * or left), the number and either the fixed flag (editor use) or a print size (print use), and
 * Init must run afterwards to create and place both child shapes from those values. Init picks one
 * of two geometries: one snapped to a 10-unit grid for the editor, or one scaled from the given
 * print rectangle. The node and its parts cannot be moved, resized or copied, but remain
 * selectable.
 */
using System;
using System.Globalization;
using System.Drawing;
using Northwoods.Go;
using System.Diagnostics.CodeAnalysis;


namespace Syritia.ST.Graphic.GraphicEditorBase
{
    class AutoConnector : GoNode
    {
        /// <summary>
        /// Editor geometry is based on a 10-unit grid; the polygon's rectangle is 2 * (CHeight - 1)
        /// = 18 units tall.
        /// </summary>
        const int CHeight = 10;
        const int CWidth = 10;
        const int CActFontHeight = 10;

        PointF anchorPoint;
        bool rightConnected;
        long connectorNumber;
        bool fixedConnector;
        /// <summary>
        /// Set only by the print constructor; it makes Init use the print geometry instead of the
        /// grid geometry.
        /// </summary>
        bool onlyForPrinting = false;

        /// <summary>
        /// Print size defaults to 10 by 10, and Init widens printRectWidth so it is never narrower
        /// than the label's width.
        /// </summary>
        float printRectWidth = CWidth;
        float printRectHeight = CHeight;

        public PointF AnchorPoint
        {
            get
            {
                return anchorPoint;
            }
            set
            {
                anchorPoint = value;
            }
        }

        public bool RightConnected
        {
            get
            {
                return rightConnected;
            }
            set
            {
                rightConnected = value;
            }
        }

        public long ConnectorNumber
        {
            get
            {
                return connectorNumber;
            }
            set
            {
                connectorNumber = value;
            }
        }

        public bool FixedConnector
        {
            get
            {
                return fixedConnector;
            }
            set
            {
                fixedConnector = value;
            }
        }



        /// <summary>
        /// Editor constructor: a fixed connector is filled light steel blue, any other light
        /// yellow.
        /// </summary>
        public AutoConnector(PointF anchorPt, bool rightConnect, long connectorNum, bool fixedConn)
        {
            AnchorPoint = anchorPt;
            RightConnected = rightConnect;
            ConnectorNumber = connectorNum;
            FixedConnector = fixedConn;
        }

        /// <summary>
        /// Print constructor: the connector is never fixed, and its size comes from the caller.
        /// </summary>
        public AutoConnector(PointF anchorPt, bool rightConnect, long connectorNum, float connectorWidth, float connectorHeight)
        {
            AnchorPoint = anchorPt;
            RightConnected = rightConnect;
            ConnectorNumber = connectorNum;

            FixedConnector = false;

            printRectWidth = connectorWidth;
            printRectHeight = connectorHeight;

            onlyForPrinting = true;
        }


        /// <summary>
        /// Must be called once after construction, because it appends new child shapes each time it
        /// runs.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        internal void Init()
        {
            DragsNode = false;
            Copyable = false;
            Selectable = true;
            Resizable = false;
            Reshapable = false;
            Movable = false;

            GoPolygon topSideConnector = new GoPolygon();
            topSideConnector.DragsNode = false;
            topSideConnector.Copyable = false;
            topSideConnector.Selectable = true;
            topSideConnector.Resizable = false;
            topSideConnector.Reshapable = false;
            topSideConnector.Movable = false;
            topSideConnector.Pen = new System.Drawing.Pen(Color.Black, 1);
            if (FixedConnector)
            {
                topSideConnector.Brush = new SolidBrush(Color.LightSteelBlue);
            }
            else
            {
                topSideConnector.Brush = new SolidBrush(Color.LightYellow);
            }

            ObjectText autoConnectText = new ObjectText();
            autoConnectText.DragsNode = false;
            autoConnectText.Copyable = false;
            autoConnectText.Selectable = true;
            autoConnectText.Resizable = false;
            autoConnectText.Reshapable = false;
            autoConnectText.Movable = false;

            // With AutoResizes on, the label takes the width of the number at font size 10;
            // turning it off afterwards freezes that size and sets a fixed height of 16.
            autoConnectText.AutoResizes = true;
            autoConnectText.Text = ConnectorNumber.ToString(CultureInfo.InvariantCulture);
            autoConnectText.FontSize = CActFontHeight;
            autoConnectText.AutoResizes = false;
            autoConnectText.Height = 16;

            if (onlyForPrinting)
            {
                // Font size is three fifths of the print height, for example 20 gives 12.
                autoConnectText.FontSize = (printRectHeight / 5) * 3;
                if (RightConnected)
                {
                    autoConnectText.Alignment = GoObject.MiddleRight;
                    if (printRectWidth < autoConnectText.Width)
                    {
                        printRectWidth = autoConnectText.Width;
                    }
                    // Example: anchor (100, 50), height 20, width 30 gives rightX 99 and a
                    // rectangle from x 69 to 99 and y 40 to 60, with an extra point at (99, 50) on
                    // its right edge; the box extends to the left of the anchor.
                    float rightX = AnchorPoint.X - 1;

                    topSideConnector.AddPoint(rightX, AnchorPoint.Y);
                    topSideConnector.AddPoint(rightX, AnchorPoint.Y + printRectHeight / 2);
                    topSideConnector.AddPoint(rightX - printRectWidth, AnchorPoint.Y + printRectHeight / 2);
                    topSideConnector.AddPoint(rightX - printRectWidth, AnchorPoint.Y - printRectHeight / 2);
                    topSideConnector.AddPoint(rightX, AnchorPoint.Y - printRectHeight / 2);

                    autoConnectText.Position = new PointF(rightX - printRectWidth - 2, AnchorPoint.Y - printRectHeight / 2);
                }
                else
                {
                    autoConnectText.Alignment = GoObject.MiddleLeft;
                    if (printRectWidth < autoConnectText.Width)
                    {
                        printRectWidth = autoConnectText.Width;
                    }
                    // Mirror of the right-connected case: the box starts one unit right of the
                    // anchor and extends rightwards.
                    float leftX = AnchorPoint.X + 1;

                    topSideConnector.AddPoint(leftX, AnchorPoint.Y);
                    topSideConnector.AddPoint(leftX, AnchorPoint.Y + printRectHeight / 2);
                    topSideConnector.AddPoint(leftX + printRectWidth, AnchorPoint.Y + printRectHeight / 2);
                    topSideConnector.AddPoint(leftX + printRectWidth, AnchorPoint.Y - printRectHeight / 2);
                    topSideConnector.AddPoint(leftX, AnchorPoint.Y - printRectHeight / 2);

                    autoConnectText.Position = new PointF(leftX + printRectWidth - autoConnectText.Width + 2, AnchorPoint.Y - printRectHeight / 2);
                }
            }

            else
            {
                if (RightConnected)
                {
                    autoConnectText.Alignment = GoObject.MiddleRight;

                    long shift;
                    float actPolyWidth;
                    // Shift is the rounded anchor X minus the nearest lower multiple of 10, for
                    // example X 123.4 gives 123 and a shift of 3; the polygon is at least that
                    // wide, or as wide as the label if that is wider.
                    shift = Convert.ToInt32(AnchorPoint.X) - (Convert.ToInt32(AnchorPoint.X) / 10) * 10;
                    if (shift > autoConnectText.Width)
                    {
                        actPolyWidth = shift;
                    }
                    else
                    {
                        actPolyWidth = autoConnectText.Width;
                    }

                    float rightX = AnchorPoint.X + CWidth / 2;
                    // The first point is a tip at anchor height, lying 2 * (10 - shift) to the
                    // right of rightX; with X 123.4 and shift 3, rightX is 128.4 and the tip is at
                    // 142.4.
                    topSideConnector.AddPoint(rightX + 2 * (CWidth - shift), AnchorPoint.Y);
                    topSideConnector.AddPoint(rightX, AnchorPoint.Y + CHeight - 1);
                    topSideConnector.AddPoint(rightX - actPolyWidth, AnchorPoint.Y + CHeight - 1);
                    topSideConnector.AddPoint(rightX - actPolyWidth, AnchorPoint.Y - (CHeight - 1));
                    topSideConnector.AddPoint(rightX, AnchorPoint.Y - (CHeight - 1));

                    autoConnectText.Position = new PointF(rightX - actPolyWidth + 2, AnchorPoint.Y - CHeight);
                }
                else
                {
#pragma warning disable 1634, 1691
                    autoConnectText.Alignment = GoObject.MiddleLeft;
                    long shift;
                    float actPolyWidth;
                    // Shift is the distance from the rounded anchor X up to the next multiple of
                    // 10, for example X 123 gives 130 - 123 = 7, and 0 when X is already a
                    // multiple of 10.
                    shift = ((Convert.ToInt32(AnchorPoint.X) + CWidth - 1) / 10) * 10 - Convert.ToInt32(AnchorPoint.X);
                    if (shift > autoConnectText.Width)
                    {
                        actPolyWidth = shift;
                    }
                    else
                    {
                        actPolyWidth = autoConnectText.Width;
                    }
#pragma warning restore 1634, 1691

                    float leftX = AnchorPoint.X - CWidth / 2;
                    // The tip points left of leftX by 2 * (10 - shift), for example leftX 118 and
                    // shift 7 put it at 112.
                    topSideConnector.AddPoint(leftX - 2 * (CWidth - shift), AnchorPoint.Y);
                    topSideConnector.AddPoint(leftX, AnchorPoint.Y + CHeight - 1);
                    topSideConnector.AddPoint(leftX + actPolyWidth, AnchorPoint.Y + CHeight - 1);
                    topSideConnector.AddPoint(leftX + actPolyWidth, AnchorPoint.Y - (CHeight - 1));
                    topSideConnector.AddPoint(leftX, AnchorPoint.Y - (CHeight - 1));

                    autoConnectText.Position = new PointF(leftX, AnchorPoint.Y - CHeight);
                }
            }
            // The polygon is added first, and the label is then inserted into the same group.
            Add(topSideConnector);
            InsertAfter(null, autoConnectText);

        }

        public override bool OnMouseOver(GoInputEventArgs evt, GoView view)
        {
            // Returning false reports the mouse-over as not handled by this node.
            return false;
        }
    }


}
