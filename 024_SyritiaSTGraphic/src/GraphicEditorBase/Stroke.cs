using System;
using System.Collections.Generic;
using Northwoods.Go;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;

namespace Syritia.ST.Graphic.GraphicEditorBase
{
    /// <summary>
    /// Ein Liniensegment eines MultiStroke mit eigener Trefferprüfung,
    /// Markierung der Folgelinien und Pfeilposition.
    /// </summary>
    [Serializable]
    class Stroke : GoStroke
    {
        // AddSuccessorObject braucht man, um eine Liste mit allen Verbindungen von der Linie zu einem Objekt zu erstellen
        // wird dann in der printfile Klasse benutzt, um festzustellen, ob die line gerade/rechtwinklig ist

        private bool selected = false;

        #region successorObjectsList
        /// <summary>
        /// Stays null until AddSuccessorObject is first called; readers must handle null.
        /// </summary>
        private List<Int64> successorObjectsList;

        public List<Int64> SuccessorObjectsList
        {
            get { return successorObjectsList; }
            set { successorObjectsList = value; }
        }  
        #endregion

        public String toolTipText = "";

        public Stroke() : base()
        {
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        internal void Init()
        {
            Copyable = false;
            DragsNode = false;
            Resizable = false;
            Reshapable = false;
            Selectable = false;
            Movable = false;

            // Only HighlightPen is drawn on selection; the Highlight override below keeps the
            // plain highlight flag off.
            HighlightWhenSelected = true;

            Pen = new Pen(Color.Black, 1);
            HighlightPen = new Pen(Color.OrangeRed, 4);
        }

        /// <summary>
        /// Überprüfung, um festzustellen, ob ein "Linienpunkt" (lineGridPoint) auf der Line liegt.
        /// </summary>
        /// <param name="lineGridPoint"></param>
        /// <returns></returns>
        internal Boolean ContainsClickPoint(PointF lineGridPoint)
        {
            PointF gridPoint1;
            PointF gridPoint2;

            if (Parent is MultiStroke)
            {
                // besorgt uns das Multistroke mit ein paar Infos um uns
                MultiStroke ms = (MultiStroke)Parent;
                for (int i = 0; i < PointsCount-1; i++)
                {
                    gridPoint1 = ms.EditorController.FindNearestLineGridKoordinatesPointF(GetPoint(i));
                    gridPoint2 = ms.EditorController.FindNearestLineGridKoordinatesPointF(GetPoint(i + 1));

                    // je nachdem ob die Linie x oder y identisch ist
                    if (gridPoint1.X == gridPoint2.X)
                    {
                        // gleiches X muss passen
                        if ((gridPoint1.X == lineGridPoint.X) &&
                            (lineGridPoint.Y >= Math.Min(gridPoint1.Y,gridPoint2.Y)) &&
                            (lineGridPoint.Y <= Math.Max(gridPoint1.Y, gridPoint2.Y)))
                        {
                                return true;
                        }
                    }
                    else
                    {
                        if((gridPoint1.Y == lineGridPoint.Y) &&
                            (lineGridPoint.X >= Math.Min(gridPoint1.X, gridPoint2.X)) && 
                            (lineGridPoint.X <= Math.Max(gridPoint1.X, gridPoint2.X)))
                        {
                                return true;
                        }
                    }
                }           
            }
            return false;
        }

        /// <summary>
        /// Duplicates are not filtered; the same number can be added more than once.
        /// </summary>
        internal void AddSuccessorObject(Int64 objectNumber)
        {
            //Überprüfung, ob die Liste nicht vorhanden ist und in diesem Falle erstellen

            if (SuccessorObjectsList == null)
            {
                SuccessorObjectsList = new List<long>();
            }

            //Hinzufügen des Eintrages
            SuccessorObjectsList.Add(objectNumber);
        }

        /// <summary>
        /// Makes bounds slightly bigger.
        /// </summary>
        /// <returns></returns>
        protected override RectangleF ComputeBounds()
        {
            RectangleF r = base.ComputeBounds();
            r.X -= 0.5f * PickMargin;
            r.Y -= 0.5f * PickMargin;
            r.Width += PickMargin;
            r.Height += PickMargin;
            return r;
        }


        /// <summary>
        /// Prevent from beeing highlighted.
        /// </summary>
        public override bool Highlight
        {
            get { return false; }
            set
            {
            }
        }

        /// <summary>
        /// Store whether item is selected.
        /// </summary>
        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        public override void OnGotSelection(GoSelection sel)
        {
            if (Parent is MultiStroke)
            {
                // Markiert alle Folgelinien
                ((MultiStroke)Parent).SetAllSuccessorStrokesHighlight(this,true);
            }
            base.OnGotSelection(sel);
        }

        public override void OnLostSelection(GoSelection sel)
        {
            if (Parent is MultiStroke)
            {
                // entmarkiert alle Folgelinien
                ((MultiStroke)Parent).SetAllSuccessorStrokesHighlight(this, false);
            }
            base.OnLostSelection(sel);
            // Made unselectable again after deselection, so selection is possible only where other
            // code enables it first.
            Selectable = false;
        }

        #region GetToolTip(GoView view)
        public override string GetToolTip(GoView view)
        {
            return toolTipText;
        } 
        #endregion

        #region PickMargin
        public override float PickMargin
        {
            get
            {
                return 5f;
            }
        } 
        #endregion

        #region ToArrowEndPoint
        /// <summary>
        /// Places the arrowhead near the middle of the first segment instead of at its end. For
        /// segments not longer than the arrow it uses the second point; e.g. Y from 0 to 100 with
        /// arrow length 10 gives a tip at 55, so the arrow is centred on the midpoint 50.
        /// </summary>
        public override PointF ToArrowEndPoint
        {
            get
            {
                // Needs at least two points; GetPoint(1) is read without checking PointsCount.
                if (GetPoint(0).X == GetPoint(1).X)
                {
                    // pfeil hoch
                    if ((Math.Abs(GetPoint(0).Y - GetPoint(1).Y)) <= ToArrowLength)
                    {
                        return GetPoint(1);
                    }
                    else
                    {
                        // pfeil nach oben
                        if (GetPoint(0).Y < GetPoint(1).Y)
                        {
                            return new PointF(GetPoint(0).X, (GetPoint(0).Y + GetPoint(1).Y + ToArrowLength) / 2);
                        }
                        else
                        {
                            return new PointF(GetPoint(0).X, (GetPoint(0).Y + GetPoint(1).Y - ToArrowLength) / 2);
                        }
                    }
                }
                else
                {
                    // pfeil waagerecht
                    if ((Math.Abs(GetPoint(0).X - GetPoint(1).X)) <= ToArrowLength)
                    {
                        return GetPoint(1);
                    }
                    else
                    {
                        // pfeil nach links
                        if (GetPoint(0).X < GetPoint(1).X)
                        {
                            return new PointF((GetPoint(0).X + GetPoint(1).X + ToArrowLength) / 2, GetPoint(0).Y);
                        }
                        else
                        {
                            return new PointF((GetPoint(0).X + GetPoint(1).X - ToArrowLength) / 2, GetPoint(0).Y);
                        }
                    }
                }
            }
        } 
        #endregion

        #region Pick(PointF p, bool selectableOnly)
        /// <summary>
        /// Hits only two-point straight strokes within 3 units across the line, and returns the
        /// parent MultiStroke, or null when the parent is some other type.
        /// </summary>
        public override GoObject Pick(PointF p, bool selectableOnly)
        {
            // ignore invisible objects
            if (!CanView())
                return null;

            // Strokes with more or fewer than two points can never be picked.
            if (PointsCount != 2)
            {
                return null;
            }

            PointF s = new PointF(GetPoint(0).X, GetPoint(0).Y);
            PointF e = new PointF(GetPoint(1).X, GetPoint(1).Y);

            if (s.X == e.X)
            {
                //If the tolerance provided for finding things becomes too large, objects of interest may be missed.
                if (s.X >= p.X - 3 && s.X <= p.X + 3 && p.Y >= Math.Min(s.Y, e.Y) && p.Y <= Math.Max(s.Y, e.Y))
                {
                    return (Parent as MultiStroke);
                }
            }
            else
            {
                //If the tolerance provided for finding things becomes too large, objects of interest may be missed. 
                if (s.Y >= p.Y - 3 && s.Y <= p.Y + 3 && p.X >= Math.Min(s.X, e.X) && p.X <= Math.Max(s.X, e.X))
                {
                    return (Parent as MultiStroke);
                }
            }
            return null;
        }

        #endregion

        #region StartPoint, EndPoint
        /// <summary>
        /// A stroke without points yields PointF.Empty, which cannot be told apart from a real
        /// point at the origin.
        /// </summary>
        public PointF StartPoint
        {
            get
            {
                if (this.PointsCount > 0)
                {
                    return GetPoint(0);
                }
                else
                {
                    return PointF.Empty;
                }
            }
        }

        public PointF EndPoint
        {
            get
            {
                if (PointsCount > 0)
                {
                    return this.GetPoint(this.PointsCount - 1);
                }
                else
                {
                    return PointF.Empty;
                }
            }
        }

        #endregion
    }
}
