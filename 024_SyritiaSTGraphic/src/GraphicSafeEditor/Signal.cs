/*
 * Shows one signal or local variable on the safety diagram as a group of drawing objects: a name
 * label over a coloured background rectangle, a border, and square connection points on the left
 * and/or right depending on direction. The Location setter snaps every move to the line grid, may
 * pull the signal onto a nearby connection point through DoAutoConnection, and writes whole grid
 * cells back into the shared IGraphicSignal data. Create builds the children and Refurbish clears
 * and rebuilds them. For local variables, AfterConnectionsChanging derives the direction from the
 * links and DirectionChanged rearranges the connectors. Online display is switched on by
 * SwitchOnlineOnOff, fed by SetOnlineValue and undone when switched off. Copying runs through
 * CopyObject, CopyChildren and InitCopiedObject, with signal fields carried in ClipboardData.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using Northwoods.Go;
using Syritia.ST.Graphic.GraphicEditorBase;
using Syritia.GraphicData;
using Syritia.GraphicData.Internal;
using System.Diagnostics.CodeAnalysis;
namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    
    // Binary deserialization does not run field initializers, so the fields marked NonSerialized
    // come back with their type defaults, not the values assigned here.
    [Serializable]
	#region class Signal
	/// <summary>
    /// Represents a local variable or signal.
    /// </summary>
	
	internal class Signal : GraphicNode
	{
		/// <summary>
		/// The name label; it stays null until Create runs, and then the Text property and
		/// OnlineTransparentBackground stop treating the signal as empty.
		/// </summary>
		private ObjectText text;

        // The node's text is its name label, as the data validation reads it.
        public override string Text { get { return this.text == null ? null : this.text.Text; } }
        /// <summary>
        /// Created by Create or DirectionChanged only for the types that need them, and otherwise
        /// left null; every user checks for null, and CopyChildren points a copy's fields at its
        /// own copied connectors.
        /// </summary>
        private SafeConnectionPoint connectionLeft;
        private SafeConnectionPoint connectionRight;
        /// <summary>
        /// Exists only while online: SwitchOnlineOnOff creates it, SetOnlineValue adds it to the
        /// group when first shown, and switching off removes it and sets it back to null.
        /// </summary>
        private ObjectText onlineText;
        /// <summary>
        /// Sized to the whole group in CreateBorder and again after online changes; its pen becomes
        /// the thicker forced colour in SetOnlineColor and turns transparent while marked for
        /// replace.
        /// </summary>
        private GoRectangle border = new GoRectangle();

        /// <summary>
        /// Carries the fill colour, either the static signal colour from SetSignalColor or the
        /// online true or false colour; Create puts it first among the children so it is drawn
        /// beneath the label.
        /// </summary>
        private GoRectangle backGroundRect = new GoRectangle();
        /// <summary>
        /// Set on every Location assignment: up when FindNextValidSignalPosition moved the snapped
        /// point upward, down otherwise, and read back through SignalFirstVertMoveTry.
        /// </summary>
        [NonSerialized()]
        private GraphicDirection signalFirstVertMoveTry = GraphicDirection.dirDown;

        /// <summary>
        /// True while the label and background are shifted one grid row for the online value, so
        /// SetOnlineValue shifts them once and SwitchOnlineOnOff undoes exactly that shift.
        /// </summary>
        [NonSerialized()]
        private bool signalMovedForOnline = false;

        /// <summary>
        /// Only stores the data object, through SignalData into base.IBase; no drawing children
        /// exist until Create is called.
        /// </summary>
        internal Signal(SafeEditorController controller, IGraphicSignal iSignal)
            : base(iSignal, controller)
        {
            SignalData = iSignal;
		}

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal byte DualSignalPosition
        {
            get
            {
                return dualSignalPosition;
            }
            set
            {
                dualSignalPosition = value;
            }
        }

        private byte dualSignalPosition = 0;
        /// <summary>
        /// Copied from each SetOnlineValue call and read by SetOnlineColor to pick the border pen;
        /// switching offline clears it.
        /// </summary>
        [NonSerialized()]
        private bool forced = false;

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal bool OnlineTransparentBackground
        {
            get
            {
                return ((backGroundRect != null) && (!backGroundRect.Visible));
            }
            set
            {
                if (text != null)
                {
                    backGroundRect.Visible = !value;
                }
            }
        }

        /// <summary>
        /// A signal can move only when the base flag allows it and the network manager also allows
        /// moves in its network, so setting true does not make it movable in a locked network.
        /// </summary>
        public override bool Movable
        {
            get
            {
                return base.Movable && SafeController.ActualSafeNetworkManager.IsMoveAllowed(IBase.NetworkNumber);
            }
            set
            {
                base.Movable = value;
            }
        }

        /// <summary>
        /// Same combination as Movable, with the network manager's select permission.
        /// </summary>
        public override bool Selectable
        {
            get
            {
                return base.Selectable && SafeController.ActualSafeNetworkManager.IsSelectAllowed(IBase.NetworkNumber);
            }
            set
            {
                base.Selectable = value;
            }
        }


        /// <summary>
        /// The setter is where every move ends up, including the first placement in Create and
        /// undo/redo of positions.
        /// </summary>
        public override System.Drawing.PointF Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                // The old position is kept for the move delta, for ReplaceComments and for the
                // undo record.
                PointF curr = base.Location;

                PointF snap = SafeController.FindNearestLineGridPoint(value);

                //try to find a connection point in this new position

                RectangleF testRect;
                PointF destination = new PointF();

                bool foundAutoconnection = false;

                // Autoconnection is skipped when the controller ignores it and during clipboard
                // copy and paste, so pasted signals keep their pasted positions.
                if (!SafeController.IgnoreAutoConnection &&
                    SafeController.CopyAction != CopyAction.PasteFromClipboard &&
                    SafeController.CopyAction != CopyAction.CopyToClipboard)
                {
                    // The test rectangle is the current bounds moved by the requested delta; e.g.
                    // current (100,40) and new value (130,60) give a delta of (30,20), so bounds
                    // at (100,40) are tested at (130,60).
                    PointF xy = new PointF(value.X - curr.X, value.Y - curr.Y);

                    RectangleF test = Bounds;

                    testRect = new RectangleF(new PointF(test.Left + xy.X, test.Top + xy.Y), test.Size);

                    foundAutoconnection = DoAutoConnection(testRect, out destination);
                }

                // A found connection replaces the plain snap with the position DoAutoConnection
                // computed next to the matched point, snapped to the grid again.
                if (foundAutoconnection)
                {
                    snap = SafeController.FindNearestLineGridPoint(destination);
                }



                // The Y before validation is kept so the direction of any vertical adjustment can
                // be recorded.
                float origY = snap.Y;
                snap = SafeController.FindNextValidSignalPosition(snap);

                // A valid position above the snapped one records an upward first try; the same or
                // a lower position records downward.
                if (origY > snap.Y) 
                {
                    signalFirstVertMoveTry = GraphicDirection.dirUp;
                }
                else
                {
                    signalFirstVertMoveTry = GraphicDirection.dirDown;
                }

 
                // Pixel positions become grid cell numbers by floor division; e.g. with a line
                // grid width of 10, X = 57 gives column 5.
                int x = (int)Math.Floor(snap.X / SafeController.LineGridWidth);
                int y = (int)Math.Floor(snap.Y / SafeController.LineGridHeight);

                // An input signal may not stay in column 0: the data column moves right by
                // LineGridWidthFactor and the pixel X moves right by GridWidth.
                if (SignalData.SignalType == SignalType.SignalIn && x == 0)
                {
                    x = x + SafeController.LineGridWidthFactor;
                    snap.X = snap.X + SafeController.GridWidth;
                }


                // The data keeps whole cells here, whereas ChangeValue stores the unrounded
                // quotient when undo restores a location.
                SignalData.Left = x;
                SignalData.Top = y;



                // Both Location and Position of the base get the same final point.
                base.Location = snap;
                base.Position = snap;

                // Only top-level signals (Parent 0) move their comments; ReplaceComments receives
                // the final, the old and the requested position.
                if (IBase.Parent == 0)
                {
                    ReplaceComments(snap, curr, value);
                }

                // Records old and new location so undo and redo come back through ChangeValue's
                // ChangedLocation case.
                Changed(ChangedLocation, 0, curr, NullRect, 0, Location, NullRect);
            }
        }


		internal string SignalName
        {
            get { return this.SignalData.SignalName; }
        }



        internal SignalType SignalType
        {
            get { return this.SignalData.SignalType; }
        }


        internal int LocalVariableNumber
        {
            get { return this.SignalData.LocalVariableNumber; }
        }


        /// <summary>
        /// The data object is base.IBase; this returns null if IBase is not an IGraphicSignal.
        /// </summary>
        internal IGraphicSignal SignalData
        {
            get { return base.IBase as IGraphicSignal; }
            set { base.IBase = value; }
        }


        /// <summary>
        /// Last direction recorded by the Location setter.
        /// </summary>
        internal GraphicDirection SignalFirstVertMoveTry
        {
            get { return signalFirstVertMoveTry; }
        }

        internal SafeState SafetyState
        {
            get { return SignalData.SafetyState; }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private void SetOnlineColor(object value)
        {
            if (forced)
            {
                this.border.Pen = new Pen(SafeController.SafeEditorProperties.ForcedColor, 2f);
            }
            else
            {
                this.border.Pen = new Pen(Color.Black, 1f);
            }

            if (value is bool)
            {

                Color bgColor = Color.White;

                if ((bool)this.onlineValue)
                {
                    bgColor = SafeController.EditorProperties.OnlineTrueObjectColor;
                }
                else
                {
                    bgColor = SafeController.EditorProperties.OnlineFalseObjectColor;
                }
                backGroundRect.Brush = new SolidBrush(bgColor);
                if (onlineText != null)
                {
                    if ((bool)this.onlineValue)
                    {
                        onlineText.TextColor = SafeController.EditorProperties.OnlineTrueObjectColor;
                    }
                    else
                    {
                        onlineText.TextColor = SafeController.EditorProperties.OnlineFalseObjectColor;
                    }
                    // With the boolean value string turned off, the text is hidden and only the
                    // colour shows the state.
                    if (!SafeController.ShowBoolOnlineValueString)
                    {
                        onlineText.Visible = false;
                    }
                }
            }
        }


        /// <summary>
        /// Looks through the default layer for the first node whose connection point intersects
        /// rect and that can be linked to this signal in a valid direction. Then it queues an
        /// AutoConnectionPair on the controller, returns the position that places this signal
        /// beside that point, and returns true. A point that cannot be linked is passed over and
        /// the scan continues. Without a match, newPosition stays (0,0) and the result is false.
        /// </summary>
        internal bool DoAutoConnection(RectangleF rect, out PointF newPosition)
        {
            bool foundConnection = false;

            newPosition = new PointF(0, 0);

            foreach (GoObject g in SafeController.MyGraphView.Document.Layers.Default)
            {
                GraphicNode node = g as GraphicNode;
                SafeConnectionPoint connectionPoint = null;

                if (node != null)
                {
                    // Selected nodes are skipped unless a copy action is running, so a signal
                    // being dragged with its selection does not connect to objects moving along
                    // with it.
                    bool doGetConnectionPoint = (!SafeController.MyGraphView.Selection.Contains(node) ||
                                                 SafeController.CopyAction != CopyAction.None);
                    if (doGetConnectionPoint)
                    {
                        // check if another node has a connection at the desired destination
                        connectionPoint = node.GetConnectionPoint(rect);
                    }
                }

                if (connectionPoint != null)
                {
                    long sourceObjectNumber = 0;
                    long destinationObjectNumber = 0;

                    // Parameter rules: an output signal takes data from any parameter that is not
                    // an output, an input signal feeds any parameter that is not an input, and an
                    // in-out signal uses the point's link direction, where a left-facing point
                    // makes the parameter the source.
                    Parameter param = connectionPoint.Parent as Parameter;
                    if (param != null)
                    {
                        if (SignalData.SignalType == SignalType.SignalOut)
                        {
                            if (param.ParameterData.Connection != FPConnection.connectionOut)
                            {
                                sourceObjectNumber = param.ParameterData.ObjNumber;
                                destinationObjectNumber = SignalData.ObjNumber;
                                foundConnection = true;
                            }
                        }
                        else if (SignalData.SignalType == SignalType.SignalIn)
                        {
                            if (param.ParameterData.Connection != FPConnection.connectionIn)
                            {
                                sourceObjectNumber = SignalData.ObjNumber;
                                destinationObjectNumber = param.ParameterData.ObjNumber;
                                foundConnection = true;
                            }
                        }
                        else if (connectionPoint.LinkDir == GraphicDirection.dirLeft)
                        {
                            sourceObjectNumber = param.ParameterData.ObjNumber;
                            destinationObjectNumber = SignalData.ObjNumber;
                            foundConnection = true;
                        }
                        else
                        {
                            sourceObjectNumber = SignalData.ObjNumber;
                            destinationObjectNumber = param.ParameterData.ObjNumber;
                            foundConnection = true;
                        }
                    }

                    // Signal-to-signal rules: output signals accept any non-output partner as
                    // source, input signals feed any non-input partner, and an in-out signal feeds
                    // outputs, takes from inputs, and with another in-out uses the horizontal
                    // order.
                    Signal signal = connectionPoint.Parent as Signal;
                    if (signal != null)
                    {
                        if (SignalData.SignalType == SignalType.SignalOut)
                        {
                            if (signal.SignalType != SignalType.SignalOut)
                            {
                                sourceObjectNumber = signal.SignalData.ObjNumber;
                                destinationObjectNumber = SignalData.ObjNumber;
                                foundConnection = true;
                            }
                        }
                        else if (SignalData.SignalType == SignalType.SignalIn)
                        {
                            if (signal.SignalType != SignalType.SignalIn)
                            {
                                sourceObjectNumber = SignalData.ObjNumber;
                                destinationObjectNumber = signal.SignalData.ObjNumber;
                                foundConnection = true;
                            }
                        }
                        else if (SignalData.SignalType == SignalType.SignalInOut)
                        {
                            if (signal.SignalType == SignalType.SignalOut)
                            {
                                sourceObjectNumber = SignalData.ObjNumber;
                                destinationObjectNumber = signal.SignalData.ObjNumber;
                                foundConnection = true;
                            }
                            else if (signal.SignalType == SignalType.SignalIn)
                            {
                                sourceObjectNumber = signal.SignalData.ObjNumber;
                                destinationObjectNumber = SignalData.ObjNumber;
                                foundConnection = true;
                            }
                            else if (signal.SignalType == SignalType.SignalInOut)
                            {
                                // Against another in-out signal the one further right is the
                                // source; e.g. a partner at Left 200 and a test rectangle at 150
                                // make the partner the source.
                                if (signal.Left > rect.Left)
                                {
                                    sourceObjectNumber = signal.SignalData.ObjNumber;
                                    destinationObjectNumber = SignalData.ObjNumber;
                                    foundConnection = true;
                                }
                                else
                                {
                                    sourceObjectNumber = SignalData.ObjNumber;
                                    destinationObjectNumber = signal.SignalData.ObjNumber;
                                    foundConnection = true;
                                }
                            }
                        }
                    }

                    if (foundConnection)
                    {

                        // The pair stores the computed destination as its source end with a right
                        // link direction, and the computed source as its destination end with a
                        // left direction.
                        AutoConnectionPair acp = new AutoConnectionPair();

                        acp.SourceObjectNumber = destinationObjectNumber;
                        acp.SourceDirection = LinkDirection.Right();

                        acp.DestinationObjectNumber = sourceObjectNumber;
                        acp.DestinationDirection = LinkDirection.Left();

                        SafeController.TempAutoConnectionList.Add(acp);

                        // The signal is aligned vertically with the top of the matched point.
                        newPosition.Y = connectionPoint.Top;

                        // As the destination, the signal is placed to the left of the point at
                        // Left minus 1.6 widths; e.g. Left 300 with width 50 gives X 220. As the
                        // source it goes right of the point at Right plus 0.6 widths, so Right 100
                        // gives 130. The break stops the scan at the first match.
                        if (destinationObjectNumber == SignalData.ObjNumber)
                        {
                            newPosition.X = connectionPoint.Left - (rect.Width * 1.6f);
                            break;
                        }
                        else if (sourceObjectNumber == SignalData.ObjNumber)
                        {

                            newPosition.X = connectionPoint.Right + (rect.Width * 0.6f);
                            break;
                        }
                        break;
                    }
                }
            }

            return foundConnection;
        }

        /// <summary>
        /// Returns the left connector's bounds only for input and in-out signals, and Empty
        /// otherwise; visibility is not checked, so type alone decides.
        /// </summary>
        private RectangleF GetConnectionLeftRectangle()
        {

            RectangleF rect = RectangleF.Empty;

            if (SignalData.SignalType == SignalType.SignalIn ||
                SignalData.SignalType == SignalType.SignalInOut)
            {
                if (connectionLeft != null)
                {
                    rect = connectionLeft.Bounds;
                }
            }

            return rect;
        }

        /// <summary>
        /// Right-hand counterpart of GetConnectionLeftRectangle, for output and in-out signals.
        /// </summary>
        private RectangleF GetConnectionRightRectangle()
        {
            RectangleF rect = RectangleF.Empty;

            if (SignalData.SignalType == SignalType.SignalOut ||
                SignalData.SignalType == SignalType.SignalInOut)
            {
                if (connectionRight != null)
                {
                    rect = connectionRight.Bounds;
                }
            }

            return rect;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "Northwoods.Go.GoText.set_Text(System.String)")]
        internal void Create()
		{

            text = new SafeObjectText();

			StringBuilder toolTipText = new StringBuilder("");
			toolTipText.Append(SignalData.SignalName);
     
            ToolTipText = SignalData.SignalName;

			// Auto-resize is on only while the name is assigned and then switched off, so the
			// label keeps a fixed box GridWidth wide and two grid rows high and clips longer
			// names.
			text.AutoResizes = true;
			text.Text = SignalData.SignalName;
			text.Font = SafeController.EditorProperties.EditFont;
			text.AutoResizes = false;
			text.Width = SafeController.GridWidth;
			text.Height = SafeController.LineGridHeight * 2;
			text.TransparentBackground = true;
			text.Selectable = false;
			text.Clipping = true;
			text.Alignment = GoObject.Middle;
            // when setting the signal position for the first time, signal comments
            // must not be shifted, because comments are read first, signals afterwards.
            this.keepObjectCommentPosition = true;

            // Data holds grid cells, so they are multiplied back to pixels; this assignment runs
            // the full Location pipeline, which can snap or move the signal away from the stored
            // cell.
            this.Location = new PointF(SignalData.Left * SafeController.LineGridWidth, SignalData.Top * SafeController.LineGridHeight);
            this.keepObjectCommentPosition = false;

            // The label follows the final location, not the stored cell, in case the setter
            // changed it.
            text.Position = new PointF(this.Location.X, this.Location.Y);

            backGroundRect.Position = new PointF(this.Location.X, this.Location.Y);
            backGroundRect.Width = SafeController.GridWidth;
			backGroundRect.Height = text.Height;
			// A transparent pen leaves only the fill visible.
			backGroundRect.Pen = new Pen(Color.Transparent);
			backGroundRect.Selectable = false;

			SetSignalColor();

			// Inserting before null puts the background first in the child order, so it is painted
			// beneath the label and connectors.
			this.InsertBefore(null, backGroundRect);

			// A LocalVariableNumber of 0 gets at most one connector, chosen by type, and an in-out
			// type gets none here. A local variable always gets both, and type only decides which
			// are visible.
			if (LocalVariableNumber == 0)
			{
				if (SignalData.SignalType == SignalType.SignalIn)
				{
					connectionLeft = new SafeConnectionPoint(SafeController);
					connectionLeft.Init();
                    connectionLeft.PointHeight = SafeController.AllConnectionPointHeight;
                    connectionLeft.PointWidth = SafeController.AllConnectionPointWidth;
					connectionLeft.SetType(ConnectionPointType.Square, false, GraphicDirection.dirLeft, 0);
					// The connector is centred vertically on the label; e.g. a label height of 20
					// and a point height of 6 put it 7 below the top.
					connectionLeft.Position = new PointF(this.Location.X, this.Location.Y + text.Height / 2 - connectionLeft.PointHeight / 2);


                    // The label moves right past the connector and narrows by its width, so it
                    // does not overlap it.
                    text.Position = new PointF(this.Location.X + connectionLeft.Width, this.Location.Y);

					text.Width -= connectionLeft.Width;
				}
				else if (SignalData.SignalType == SignalType.SignalOut)
				{
					connectionRight = new SafeConnectionPoint(SafeController);
					connectionRight.Init();
                    connectionRight.PointHeight = SafeController.AllConnectionPointHeight;
                    connectionRight.PointWidth = SafeController.AllConnectionPointWidth;
					connectionRight.SetType(ConnectionPointType.Square, false, GraphicDirection.dirRight, 0);
                    // The right connector is aligned to the right edge of the GridWidth-wide cell.
                    connectionRight.Position = new PointF((this.Location.X + SafeController.GridWidth) - SafeController.AllConnectionPointWidth, this.Location.Y + text.Height / 2 - connectionRight.PointHeight / 2);

					text.Width -= connectionRight.Width;
				}
			}
			else
			{
				connectionLeft = new SafeConnectionPoint(SafeController);
				connectionLeft.Init();
                connectionLeft.PointHeight = SafeController.AllConnectionPointHeight;
                connectionLeft.PointWidth = SafeController.AllConnectionPointWidth;
				connectionLeft.SetType(ConnectionPointType.Square, false, GraphicDirection.dirLeft, 0);
				connectionLeft.Position = new PointF(this.Location.X, this.Location.Y + text.Height/2 - connectionLeft.PointHeight/2);

				connectionRight = new SafeConnectionPoint(SafeController);
				connectionRight.Init();
                connectionRight.PointHeight = SafeController.AllConnectionPointHeight;
                connectionRight.PointWidth = SafeController.AllConnectionPointWidth;
				connectionRight.SetType(ConnectionPointType.Square, false, GraphicDirection.dirRight, 0);
				connectionRight.Position = new PointF((this.Location.X + SafeController.GridWidth) - SafeController.AllConnectionPointWidth, this.Location.Y + text.Height / 2 - connectionRight.PointHeight / 2);

                // The label is reset to full width first, so each visible connector below narrows
                // it once and an in-out variable ends up narrowed by both.
                text.Position = new PointF(this.Location.X, this.Location.Y);
				text.Width = SafeController.GridWidth;

				if ((SignalData.SignalType == SignalType.SignalIn) ||
					(SignalData.SignalType == SignalType.SignalInOut))
				{
					if (SignalData.SignalType != SignalType.SignalInOut)
					{
						this.connectionRight.Visible = false;
					}

                    text.Position = new PointF(this.Location.X + connectionLeft.Width, this.Location.Y);
					text.Width = text.Width - connectionLeft.Width;

					connectionLeft.Visible = true;
				}

				if ((SignalData.SignalType == SignalType.SignalOut) ||
					(SignalData.SignalType == SignalType.SignalInOut))
				{

					if (SignalData.SignalType != SignalType.SignalInOut)
					{
						this.connectionLeft.Visible = false;
					}

					text.Width = text.Width - connectionRight.Width;
					connectionRight.Visible = true;
				}
			}

            Copyable = true;
			DragsNode = false;
			Selectable = true;
			Resizable = false;
			Reshapable = false;
			Movable = true;

			this.Add(text);


            // LineGridWidthFactor is an integer here, so the division truncates before the cast;
            // e.g. a factor of 10 gives a height of 2, not 2.5.
            SignalData.Width = (float)SafeController.LineGridWidthFactor;
            SignalData.Height = (float)(SafeController.LineGridWidthFactor/4);

            // Connectors are added after the label, so they are painted above it.
            if (connectionLeft != null)
			{
				this.InsertAfter(null, connectionLeft);
			}

			if (connectionRight != null)
			{
				this.InsertAfter(null, connectionRight);
			}

			// The border needs the finished group bounds, so it must come after all other
			// children.
			CreateBorder();

            AddObjectNumber();
            AddNetworkNumber();
        }



        /// <summary>
        /// Changes direction only for a local variable that has no links at all and whose type
        /// actually differs; the undo record is made before the type is written, and then the
        /// connectors are rearranged.
        /// </summary>
        internal void DirectionChangedForUnconnectedConnectors(SignalType newType)
        {
            if (SignalData.LocalVariableNumber > 0 &&
                SignalData.SuccessorList.Count == 0 &&
                SignalData.PredecessorList.Count == 0 &&
                newType != SignalData.SignalType)
            {
                Changed(ChangedSignalDirection, 0, SignalData.SignalType, GoObject.NullRect, 0, newType, GoObject.NullRect);
                SignalData.SignalType = newType;
                DirectionChanged();
            }
        }

        /// <summary>
        /// Rearranges connectors for local variables only. The label goes back to full width at the
        /// current location, and missing connectors are created and added. For pure input or output
        /// the opposite connector is only hidden, never removed. In-out shows both and narrows the
        /// label by both widths.
        /// </summary>
        internal void DirectionChanged()
        {
            if (SignalData.LocalVariableNumber > 0)
            {
                text.Position = new PointF(this.Location.X, this.Location.Y);
                text.Width = SafeController.GridWidth;

                if ((SignalData.SignalType == SignalType.SignalIn) ||
                    (SignalData.SignalType == SignalType.SignalInOut))
                {
                    if (SignalData.SignalType != SignalType.SignalInOut && connectionRight != null)
                    {
                        this.connectionRight.Visible = false;
                    }

                    if (connectionLeft == null)
                    {
                        connectionLeft = new SafeConnectionPoint(SafeController);
                        connectionLeft.Init();
                        connectionLeft.PointHeight = SafeController.AllConnectionPointHeight;
                        connectionLeft.PointWidth = SafeController.AllConnectionPointWidth;
                        connectionLeft.SetType(ConnectionPointType.Square, false, GraphicDirection.dirLeft, 0);
                        connectionLeft.Position = new PointF(this.Location.X, this.Location.Y + text.Height / 2 - connectionLeft.PointHeight / 2);
                    }

                    // The containment check keeps a connector that is already a child from being
                    // inserted twice.
                    if (!this.Contains(connectionLeft))
                    {
                        this.InsertAfter(null, connectionLeft);
                    }

                    text.Position = new PointF(this.Location.X + connectionLeft.Width, this.Location.Y);
                    text.Width = text.Width - connectionLeft.Width;

                    connectionLeft.Visible = true;
                }

                if ((SignalData.SignalType == SignalType.SignalOut) ||
                    (SignalData.SignalType == SignalType.SignalInOut))
                {

                    if (SignalData.SignalType != SignalType.SignalInOut && connectionLeft != null)
                    {
                        this.connectionLeft.Visible = false;
                    }

                    if (connectionRight == null)
                    {
                        connectionRight = new SafeConnectionPoint(SafeController);
                        connectionRight.Init();
                        connectionRight.PointHeight = SafeController.AllConnectionPointHeight;
                        connectionRight.PointWidth = SafeController.AllConnectionPointWidth;
                        connectionRight.SetType(ConnectionPointType.Square, false, GraphicDirection.dirRight, 0);

                        connectionRight.Position = new PointF((this.Location.X + SafeController.GridWidth) - SafeController.AllConnectionPointWidth, this.Location.Y + text.Height / 2 - connectionRight.PointHeight / 2);
                    }

                    if (!this.Contains(connectionRight))
                    {
                        this.InsertAfter(null, connectionRight);
                    }

                    text.Width = text.Width - connectionRight.Width;
                    connectionRight.Visible = true;
                }
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private void CreateBorder()
		{
			border.Selectable = false;
			border.Copyable = false;
			border.Pen = new Pen(Color.Black);

			border.Bounds = this.Bounds;

			this.Add(border);

		}



        /// <summary>
        /// Handles undo and redo of the three signal-specific change kinds, and returns without
        /// calling the base for them; other kinds go to the base, and a null argument is ignored.
        /// </summary>
        public override void ChangeValue(GoChangedEventArgs e, bool undo)
        {
            if (e != null)
            {
                switch (e.SubHint)
                {
                    case ChangedLocation:

                        PointF location = (PointF)e.GetValue(undo);

                        // The quotient is not floored here; e.g. X 57 with a grid width of 10
                        // stores 5.7.
                        SignalData.Left = location.X / SafeController.LineGridWidth;
                        SignalData.Top = location.Y / SafeController.LineGridHeight;
 
                        return;
                    case ChangedText:
                        // Restores the name in the data and the tooltip; the label object is not
                        // touched here.
                        this.SignalData.SignalName = e.GetValue(undo).ToString();
                        ToolTipText = SignalData.SignalName;
                        return;
                    case ChangedSignalDirection:
                        // Restores the type and then rearranges the connectors to match it.
                        this.SignalData.SignalType = (SignalType)e.GetValue(undo);
                        DirectionChanged();
                        return;
                }
                base.ChangeValue(e, undo);
            }
        }

        /// <summary>
        /// Hidden signals and points outside the bounds pick nothing. In online mode the whole
        /// signal is returned for any point inside it, so children such as connectors are never
        /// picked then.
        /// </summary>
        public override GoObject Pick(PointF p, bool selectableOnly)
        {
            if (!this.CanView())
            {
                return null;
            }

            if (!this.Bounds.Contains(p))
            {
                // don't bother going through all of the objects if the point is outside our bounds
                return null;
            }

            if (EditorController.ViewMode == ViewMode.Online)
            {
                return this;
            }
                    

            GoObject found = base.Pick(p, selectableOnly) as GoObject;

            return found;
        }

        internal override void SetBoundsToData()
        {
           
        }

        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        protected override void CopyChildren(GoGroup newgroup, GoCopyDictionary env)
        {
            GoGroupEnumerator enumerator = this.GetEnumerator();
            GoGroupEnumerator i = enumerator.GetEnumerator();

            while (i.MoveNext())
            {
                GoObject child = i.Current;

                GoObject copychild = env.Copy(child);
                newgroup.Add(copychild);

                Signal signal = newgroup as Signal;

                if (child == this.connectionLeft)
                {
                    signal.connectionLeft = copychild as SafeConnectionPoint;
                }
                else if (child == this.connectionRight)
                {
                    signal.connectionRight = copychild as SafeConnectionPoint;
                }
                else if (child == this.text)
                {
                    signal.text = copychild as ObjectText;
                }
                else if (child == this.onlineText)
                {
                    signal.onlineText = copychild as ObjectText;
                }
                else if (child == this.border)
                {
                    signal.border = copychild as GoRectangle;
                }
                else if (child == this.backGroundRect)
                {
                    signal.backGroundRect = copychild as GoRectangle;
                }
            }
        }

        /// <summary>
        /// Gives the copy its own data object by copy action. A print copy gets a loose object with
        /// this object number, children and parent, and is registered in PrintObjectTable under the
        /// original number. A hard copy gets a loose object with the same number, network and
        /// parent. Every other action creates a new object in the view's graphic data. After the
        /// base initialisation, the signal fields are filled from this node's ClipboardData.
        /// </summary>
        internal override void InitCopiedObject(GraphicNodeBase newObj)
        {
            Signal signal = newObj as Signal;
            if (signal != null)
            {
                if (SafeController.CopyAction == CopyAction.TemporaryPrintCopy)
                {
                    signal.IBase = GraphicManager.CreateFootlooseGraphicObject(typeof(IGraphicSignal)) as IGraphicSignal;
                    if (signal.IBase != null)
                    {
                        signal.IBase.ObjNumber = this.ObjectNumber;
                        signal.IBase.ChildList.AddRange(this.IBase.ChildList);
                        signal.IBase.Parent = this.IBase.Parent;
                    }

                    if (SafeController.PrintObjectTable != null)
                    {
                        SafeController.PrintObjectTable.Add(ObjectNumber, signal);
                    }

                }
                else if (SafeController.CopyAction == CopyAction.TemporaryHardCopy)
                {
                    signal.IBase = GraphicManager.CreateFootlooseGraphicObject(typeof(IGraphicSignal)) as IGraphicSignal;
                    if (signal.IBase != null)
                    {
                        signal.IBase.ObjNumber = this.ObjectNumber;
                        signal.IBase.NetworkNumber = this.NetworkNumber;
                        signal.IBase.Parent = this.SignalData.Parent;
                    }
                }
                else
                {
                    signal.IBase = SafeController.MyGraphView.MyGraphicData.CreateGraphicObject(typeof(IGraphicSignal)) as IGraphicSignal;
                }

                base.InitCopiedObject(newObj);

                signal.ReadClipboardData(this.ClipboardData);
                signal.SignalData.SignalName = this.ClipboardData.SignalName;
                signal.SignalData.Address = this.ClipboardData.SignalAddress;
                signal.SignalData.SignalType = this.ClipboardData.SignalType;
                signal.SignalData.Constant = this.ClipboardData.Constant;
                signal.SignalData.DataType = this.ClipboardData.DataType;
                signal.SignalData.CategoryName = this.ClipboardData.CategoryName;
                signal.SignalData.LocalVariableNumber = this.ClipboardData.LocalVariableNumber;
                signal.SignalData.SafetyState = this.ClipboardData.SafetyState;

                if (SafeController.CopyAction == CopyAction.TemporaryHardCopy)
                {
                    // For a hard copy the clipboard child ids are merged in, skipping ids already
                    // present.
                    foreach (Int64 childId in ClipboardData.ChildList)
                    {
                        if (!signal.IBase.ChildList.Contains(childId))
                        {
                            signal.IBase.ChildList.Add(childId);
                        }
                    }
                }
            }
        }

        internal override Controller EditorController
        {
            get
            {
                return base.EditorController;
            }
            set
            {
                // A controller that is not a SafeEditorController arrives as null; the connectors
                // keep their own controller reference and so are updated together with the base.
                SafeEditorController controller = value as SafeEditorController;

                base.EditorController = controller;

                if (connectionLeft != null)
                {
                    connectionLeft.SafeController = controller;
                }

                if (connectionRight != null)
                {
                    connectionRight.SafeController = controller;
                }
            }
        }


        /// <summary>
        /// The right connector is tested before the left, so a rectangle overlapping both returns
        /// the right one; an empty rectangle means that side does not exist for this type.
        /// </summary>
        internal override SafeConnectionPoint GetConnectionPoint(RectangleF rect)
        {
            RectangleF cpLeft = GetConnectionLeftRectangle();
            RectangleF cpRight = GetConnectionRightRectangle();

            if (!cpRight.IsEmpty && EditorUtils.IntersectsRect(cpRight, rect))
            {
                return connectionRight;
            }

            if (!cpLeft.IsEmpty && EditorUtils.IntersectsRect(cpLeft, rect))
            {
                return connectionLeft;
            }

            return null;
        }

        internal override byte LeftLinkDirection
        {
            get { return LinkDirection.VerticalLeft(); }
        }

        internal override byte RightLinkDirection
        {
            get { return LinkDirection.VerticalRight(); }
        }

        /// <summary>
        /// Builds the copy through the base, then drops the first signal-description comment from
        /// the copy's clipboard children. The break also ends the enumeration straight after the
        /// list is changed.
        /// </summary>
        public override  GoObject CopyObject(GoCopyDictionary env)
        {
            

            Signal copy = (Signal)base.CopyObject(env);

            

            foreach (Int64 childId in copy.ClipboardData.ChildList)
            {
                Comment cmt = SafeController.GetGraphicNode(childId) as Comment;
                if (cmt != null && cmt.CommentData != null && cmt.CommentData.IsSignalDescription)
                {
                   copy.ClipboardData.ChildList.Remove(childId);
                   break;
                }
            }



            // While pasting, the clipboard data already holds the signal fields, so they are only
            // captured from this signal for the other actions.
            if (SafeController.CopyAction != CopyAction.PasteFromClipboard)
            {
                copy.ClipboardData.SignalAddress = this.SignalData.Address;
                copy.ClipboardData.SignalName = this.SignalData.SignalName;
                copy.ClipboardData.SignalType = this.SignalData.SignalType;
                copy.ClipboardData.Constant = this.SignalData.Constant;
                copy.ClipboardData.DataType = this.SignalData.DataType;
                copy.ClipboardData.CategoryName = this.SignalData.CategoryName;
                copy.ClipboardData.LocalVariableNumber = this.SignalData.LocalVariableNumber;
                copy.ClipboardData.SafetyState = this.SignalData.SafetyState;
            }

            // For these actions the copy needs its own data object at once, which InitCopiedObject
            // creates from the clipboard data.
            if ((SafeController.CopyAction == CopyAction.DragDropCopy) ||
                (SafeController.CopyAction == CopyAction.PasteFromClipboard) ||
                (SafeController.CopyAction == CopyAction.TemporaryPrintCopy) ||
                (EditorController.CopyAction == CopyAction.TemporaryHardCopy))
            {
                InitCopiedObject(copy);
            }

            return copy;
        }

        /// <summary>
        /// Moves every child by the group's move delta without resizing it; e.g. old bounds at
        /// (100,40) and a new Left/Top of (130,60) shift each child by (30,20).
        /// </summary>
        protected override void MoveChildren(RectangleF old)
        {
            float dx = this.Left - old.X;
            float dy = this.Top - old.Y;

            GoGroupEnumerator enumerator = this.GetEnumerator();
            GoGroupEnumerator i = enumerator.GetEnumerator();
            while (i.MoveNext())
            {
                GoObject child = i.Current;

                RectangleF childRect = child.Bounds;

                child.Bounds = new RectangleF(childRect.X + dx, childRect.Y + dy,
                                              childRect.Width, childRect.Height);
            }
        }

        /// <summary>
        /// Reapplies the online colours for the stored value, then repaints each connection point
        /// child.
        /// </summary>
        internal override void Repaint()
        {
            SetOnlineColor(this.onlineValue);

            GoGroupEnumerator enumerator = this.GetEnumerator();
            GoGroupEnumerator i = enumerator.GetEnumerator();
            while (i.MoveNext())
            {
                object child = i.Current;

                ConnectionPoint cp = child as ConnectionPoint;
                if (cp != null)
                {
                   cp.Repaint();
                }
            }
        }

        /// <summary>
        /// Clear removes every child, and Create then builds a new label and the connectors for the
        /// current type; the existing border and background rectangle objects are reused.
        /// </summary>
        internal override  void Refurbish()
        {
            this.Clear();
            Create();
        }

        /// <summary>
        /// The left connector accepts a link only while the signal has no predecessors and no
        /// successors, and the right one only while it has no predecessors. conPointHit still
        /// reports that a visible connector was hit when the link is refused. Left is tested first,
        /// and objNumber is not changed.
        /// </summary>
        internal override bool GetConnectionPoint(PointF testPoint, out PointF connectionPoint, out byte dir, ref long objNumber, out bool conPointHit)
        {
            conPointHit = false;

            if ((connectionLeft != null) &&
                (connectionLeft.Visible ))
            {
                if (connectionLeft.TestPointForPossibleConnection(testPoint))
                {
                    conPointHit = true;
                    if ((SignalData.PredecessorList.Count == 0) &&
                        (SignalData.SuccessorList.Count == 0))
                    {
                        connectionPoint = connectionLeft.GetConnectionPoint();
                        dir = LeftLinkDirection;
                        return true;
                    }
                }
            }

            if ((connectionRight != null) &&
                (connectionRight.Visible ))
            {
                if (connectionRight.TestPointForPossibleConnection(testPoint))
                {
                    conPointHit = true;
                    if (SignalData.PredecessorList.Count == 0)
                    {
                        connectionPoint = connectionRight.GetConnectionPoint();
                        dir = RightLinkDirection;
                        return true;
                    }
                }
            }

            connectionPoint = new PointF(0, 0);
            dir = 0;

            return false;
        }
        internal override bool GetLeftGridCoordinatesConnectionPoint(out Point connectionPoint, out LinkType type)
        {
            // The link type is set even when no point is returned; a missing or hidden connector
            // gives false and (0,0).
            type = LinkType.In;

            if ((connectionLeft != null) &&
                (connectionLeft.Visible ))
            {
                connectionPoint = connectionLeft.GetLineGridConnectionPoint();
                return true;
            }
            connectionPoint = new Point(0, 0);

            return false;
        }

        internal override bool GetRightGridCoordinatesConnectionPoint(out Point connectionPoint, out LinkType type)
        {
            type = LinkType.Out;

            if ((connectionRight != null) &&
                (connectionRight.Visible ))
            {
                connectionPoint = connectionRight.GetLineGridConnectionPoint();
                return true;
            }

            connectionPoint = new Point(0, 0);

            return false;
        }

        /// <summary>
        /// The forced flag is always stored, but redrawing happens only when value is a different
        /// reference from the stored one. Because object comparison is by reference, an equal value
        /// boxed again still counts as changed. Before online mode is on, onlineText is null and
        /// only the colours change.
        /// </summary>
        internal override void SetOnlineValue(object value, bool forcedValue)
        {
            forced = forcedValue;

            if (value != this.onlineValue)
            {
                this.onlineValue = value;

                bool isBool = value is bool;

                SetOnlineColor(value);

                if (onlineText != null)
                {
                    onlineText.Text = value.ToString();
                    ToolTipText = text.Text.ToString() + " : " + onlineText.Text;

                    if (!isBool || SafeController.ShowBoolOnlineValueString)
                    {
                        // Label and background move one grid row once per online session, down
                        // when the signal has predecessors and up otherwise; e.g. with a row
                        // height of 10 a label at Y 40 moves to 50 or 30.
                        if (!signalMovedForOnline)
                        {

                            PointF textPos = new PointF(text.Position.X, text.Position.Y);
                            PointF bgPos = new PointF(backGroundRect.Position.X, backGroundRect.Position.Y);

                            text.Bordered = false;

                            if (SignalData.PredecessorList.Count != 0)
                            {
                                textPos.Y += SafeController.LineGridHeight;
                                bgPos.Y += SafeController.LineGridHeight;
                            }
                            else
                            {
                                textPos.Y -= SafeController.LineGridHeight;
                                bgPos.Y -= SafeController.LineGridHeight;
                            }
                            text.Position = textPos;
                            backGroundRect.Position = bgPos;
                            signalMovedForOnline = true;
                        }

                        // With predecessors the value goes above the label, right-aligned;
                        // otherwise it goes just below the label, left-aligned, filling the row
                        // freed by the shift.
                        if (SignalData.PredecessorList.Count != 0)
                        {
                                onlineText.Alignment = GoObject.TopRight;
                                onlineText.Position = new PointF(text.Right - onlineText.Width, text.Top - onlineText.Height);
                        }
                        else
                        {
                            onlineText.Alignment = GoObject.BottomLeft;
                            onlineText.Position = new PointF(text.Left, text.Bottom - 1);
                        }

                        if (!this.Contains(onlineText))
                        {
                            this.InsertAfter(null, onlineText);
                        }

                        // The border is resized to the group bounds, which now include the online
                        // text.
                        border.Bounds = this.Bounds;
                        onlineText.Visible = true;

                        if (isBool && !SafeController.ShowBoolOnlineValueString)
                        {
                            onlineText.Visible = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Calls that ask for the current state do nothing. Switching on only prepares the online
        /// text, hidden and not yet a child, for SetOnlineValue. Switching off removes it, reverses
        /// the label shift, restores the static colour and border, and clears the forced flag and
        /// the stored value.
        /// </summary>
        internal override void SwitchOnlineOnOff(bool on)
        {
            if (on && !this.isOnline)
            {

                if (onlineText == null)
                {
                    onlineText = new SafeObjectText();
                }


                this.onlineText.FontSize = 7.0f;
                this.onlineText.Selectable = false;
                this.onlineText.Alignment = GoObject.BottomCenter;
                this.onlineText.AutoResizes = true;
                this.onlineText.AutoRescales = false;
                this.onlineText.Wrapping = false;
                this.onlineText.Editable = false;
                this.onlineText.Visible = false;
                this.onlineText.TransparentBackground = true;
                this.onlineText.Bordered = false;
                this.onlineText.Visible = false;
                // The online text starts at the label's top-left corner; SetOnlineValue positions
                // it for real.
                this.onlineText.Left = this.text.Left;
                this.onlineText.Top = this.text.Top;


                this.border.Pen = new Pen(Color.Black);

                this.isOnline = true;
            }
            else if (!on && this.isOnline)
            {
                ToolTipText = text.Text.ToString();
                text.TextColor = Color.Black;

                if (onlineText != null)
                {
                    onlineText.Remove();
                    onlineText = null;
                }

                if (signalMovedForOnline)
                {
                    PointF textPos = new PointF(text.Position.X, text.Position.Y);
                    PointF bgPos = new PointF(backGroundRect.Position.X, backGroundRect.Position.Y);

                    if (SignalData.PredecessorList.Count != 0)
                    {
                        textPos.Y -= SafeController.LineGridHeight;
                        bgPos.Y -= SafeController.LineGridHeight;
                    }
                    else
                    {
                        textPos.Y += SafeController.LineGridHeight;
                        bgPos.Y += SafeController.LineGridHeight;
                    }
                    text.Position = textPos;
                    backGroundRect.Position = bgPos;
                    signalMovedForOnline = false;
                }
                // The border is taken out before the bounds are read, so the group bounds no
                // longer include its old extent around the online text; adding it back makes it
                // the last child again.
                this.border.Remove();
                this.border.Bounds = this.Bounds;
                this.border.Pen = new Pen(Color.Black, 1f);
                this.Add(border);

                SetSignalColor();

                this.border.Visible = true;

                this.forced = false;

                // Clearing the stored value makes the next SetOnlineValue redraw whatever value it
                // receives.
                this.onlineValue = null;

                this.isOnline = false;
            }
        }
        /// <summary>
        /// Hardware state takes precedence: undefined and wrong-address signals get their own
        /// colours. Otherwise an undefined safety state is resolved and written back into the data:
        /// SAFEBOOL or an address containing TRUE or FALSE becomes SAFE, and anything else
        /// NON_SAFE. Non-safe constants and local variables get the non-safe colour, then the
        /// address substrings are checked in order: NSI or NSQ non-safe, DI or DQ diagnostic, and
        /// anything else invalid. Other safety states stay white. Substring tests are
        /// case-sensitive.
        /// </summary>
        internal void SetSignalColor()
        {
            Color c = Color.White;

            if (SignalData.HWState == SignalHWState.HWStateUndefined)
            {
                c = SafeController.SafeEditorProperties.UndefinedSignalColor;
            }
            else if (SignalData.HWState == SignalHWState.HWStateWrongAddress)
            {
                c = SafeController.SafeEditorProperties.WrongSignalAddressColor;
            }
            else
            {
                if (SignalData.SafetyState == SafeState.STATE_UNDEFINED)
                {
                    if (SignalData.DataType == "SAFEBOOL" || SignalData.Address.Contains("TRUE") || SignalData.Address.Contains("FALSE"))
                    {
                        SignalData.SafetyState = SafeState.SAFE;
                    }
                    else
                    {
                        SignalData.SafetyState = SafeState.NON_SAFE;
                    }
                }


                if (SignalData.SafetyState == SafeState.SAFE)
                {
                    c = SafeController.SafeEditorProperties.SafeSignalColor;
                }
                else if (SignalData.SafetyState == SafeState.NON_SAFE)
                {
                    if (SignalData.Constant || SignalData.LocalVariableNumber > 0)
                    {
                        c = SafeController.SafeEditorProperties.NonSafeSignalColor;
                    }
                    else if (SignalData.Address.Contains("NSI") || SignalData.Address.Contains("NSQ"))
                    {
                        c = SafeController.SafeEditorProperties.NonSafeSignalColor;
                    }
                    else if (SignalData.Address.Contains("DI") || SignalData.Address.Contains("DQ"))
                    {
                        c = SafeController.SafeEditorProperties.DiagnosticSignalColor;
                    }
                    else
                    {
                        c = SafeController.SafeEditorProperties.InvalidSignalColor;
                    }
                }
            }

            this.backGroundRect.Brush = new SolidBrush(c);
        }
        /// <summary>
        /// Starts from the signal tooltip of the info provider and adds any variable info on a new
        /// line. When object numbers are shown, one line is added per predecessor as "n &lt;--" and
        /// per successor as "--&gt; n".
        /// </summary>
        public override string GetToolTip(GoView view)
        {
            string tooltip = SafeController.GeInfoPurchaser.GetTooltipForSignal(this.SignalData.SignalName);

            string signalInfo = SafeController.VarDataInfoPurchaser.GetSignalInfo(this.SignalData.SignalName);

            if (!string.IsNullOrEmpty(signalInfo))
            {
                tooltip = tooltip + "\n" + signalInfo;
            }

            if (SafeController.ShowObjNumber)
            {
                StringBuilder sbConnections = new StringBuilder();

                if (this.GetAllPredeccessors().Count > 0)
                {
                    foreach (long destinationNumber in this.GetAllPredeccessors())
                    {
                        sbConnections.AppendFormat("\n {0} <-- ", destinationNumber);
                    }
                }

                if (this.GetAllSuccessors().Count > 0)
                {
                    foreach (long destinationNumber in this.GetAllSuccessors())
                    {
                        sbConnections.AppendFormat("\n --> {0}", destinationNumber);
                    }
                }

                tooltip = tooltip + sbConnections.ToString();
            }

            return tooltip;
        }

        /// <summary>
        /// While online, a non-constant signal opens the force dialog; the base handler runs in
        /// every case.
        /// </summary>
        public override bool OnDoubleClick(GoInputEventArgs evt, GoView view)
        {
            if (SafeController.OnlineActive && !this.SignalData.Constant)
            {
                SafeController.OpenForceDialog(this);
            }
            return base.OnDoubleClick(evt, view);
        }

        /// <summary>
        /// For local variables the direction follows the links: any successor makes it an output,
        /// otherwise any predecessor makes it an input. Otherwise it becomes in-out unless the
        /// controller reports the variable used as output, in which case the type stays. A change
        /// is recorded for undo and the connectors are rearranged. Leaving input sets the
        /// variable's other unconnected connectors to in-out, and becoming input sets them to
        /// output.
        /// </summary>
        internal override void AfterConnectionsChanging()
        {
            if (this.SignalData.LocalVariableNumber > 0)
            {
                SignalType origType = this.SignalData.SignalType;

                if (this.IBase.SuccessorList.Count > 0)
                {
                    this.SignalData.SignalType = SignalType.SignalOut;
                }
                else if (this.IBase.PredecessorList.Count > 0)
                {
                    this.SignalData.SignalType = SignalType.SignalIn;
                }
                else if (false == SafeController.IsUsedAsOutput(this.ObjectNumber, this.SignalData.SignalName,
                                                                this.SignalData.LocalVariableNumber))
                {
                    this.SignalData.SignalType = SignalType.SignalInOut;
                }

                if (origType != this.SignalData.SignalType)
                {
                    Changed(ChangedSignalDirection, 0, origType, GoObject.NullRect, 0, this.SignalData.SignalType, GoObject.NullRect);
                    DirectionChanged();

                    if (origType == SignalType.SignalIn)
                    {
                        this.SafeController.SetUnconnectedConnectorsDirection(this.ObjectNumber, this.SignalData.SignalName,
                                                                              this.SignalData.LocalVariableNumber, SignalType.SignalInOut);
                    }
                    else if (this.SignalData.SignalType == SignalType.SignalIn)
                    {
                        this.SafeController.SetUnconnectedConnectorsDirection(this.ObjectNumber, this.SignalData.SignalName,
                                                                              this.SignalData.LocalVariableNumber, SignalType.SignalOut);
                    }
                }
            }

            base.AfterConnectionsChanging();
        }

        internal override bool Deleted
        {
            get
            {
                return base.Deleted;
            }
            set
            {
                base.Deleted = value;
                // This runs for any assigned value, true or false: an input local variable sets
                // its other unconnected connectors to in-out.
                if (this.SignalData.LocalVariableNumber > 0 && SignalData.SignalType == SignalType.SignalIn)
                {
                    this.SafeController.SetUnconnectedConnectorsDirection(this.ObjectNumber, this.SignalData.SignalName,
                                                                          this.SignalData.LocalVariableNumber, SignalType.SignalInOut);
                }
            }
        }

        /// <summary>
        /// False when the network forbids changes. Otherwise true unless the trimmed signal info is
        /// non-empty and a signal-description comment is already a child. Empty info gives true, so
        /// AddSignalInfoComment can still open the info editor.
        /// </summary>
        internal bool AddSignalInfoCommentPossible()
        {
            bool ret = SafeController.ActualSafeNetworkManager.IsChangeAllowed(this.NetworkNumber);
            if (ret)
            {
                string info = SafeController.VarDataInfoPurchaser.GetSignalInfo(SignalData.SignalName);
                if (info != null)
                {
                    info = info.Trim();
                }
                if(!string.IsNullOrEmpty(info))
                {
                    foreach (Int64 child in IBase.ChildList)
                    {
                        Comment node = SafeController.GetGraphicNode(child) as Comment;
                        if (null != node)
                        {
                            if(node.CommentData.IsSignalDescription)
                            {
                                ret = false;
                                break;
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// When the trimmed info is empty, the info editor is opened and the info read again; still
        /// empty means nothing is created and no transaction is started. Otherwise a
        /// signal-description comment is created inside one transaction, linked as a child,
        /// recorded for undo, and given the formatted info text.
        /// </summary>
        internal override void AddSignalInfoComment()
        {
            string info = SafeController.VarDataInfoPurchaser.GetSignalInfo(SignalData.SignalName);
            if (info != null)
            {
                info = info.Trim();
            }
            if (string.IsNullOrEmpty(info))
            {
                SafeController.GeInfoPurchaser.OpenSignalInfo(SignalName);
                info = SafeController.VarDataInfoPurchaser.GetSignalInfo(SignalData.SignalName);
                if (info != null)
                {
                    info = info.Trim();
                }
            }
            if (!string.IsNullOrEmpty(info))
            {
                SafeController.MyView.StartTransaction();
                DualSignal parentSignal = base.ParentNode as DualSignal;

                IGraphicComment graphicComment = GraphicManager.CreateFootlooseGraphicObject(typeof(IGraphicComment)) as IGraphicComment;
                if (graphicComment != null)
                {
                    // The comment goes one column past the next horizontal grid position to the
                    // right of the signal, with truncation to a whole column before adding one.
                    graphicComment.Left = (int)(EditorController.GetNextHorizontalGridPosition(Right) / EditorController.LineGridWidth) + 1;
                    // Channel one of a dual signal places its comment one row above; every other
                    // signal places it one row below, e.g. Top 40 with a row height of 10 gives
                    // row 3 or 5.
                    if (parentSignal != null && this == parentSignal.ChannelOne)
                    {
                        graphicComment.Top = (int)(this.Top / EditorController.LineGridHeight) - 1;
                    }
                    else
                    {
                        graphicComment.Top = (int)(this.Top / EditorController.LineGridHeight) + 1;
                    }
                    graphicComment.Text = string.Empty;
                    graphicComment.Parent = this.ObjectNumber;
                    graphicComment.IsSignalDescription = true;

                    Comment comment = new Comment(SafeController, graphicComment);

                    if (comment != null)
                    {
                        comment.Create();
                        this.SafeController.DefaultLayer.Add(comment);
                        comment.SafeController.MyGraphView.MyGraphicData.AddFootlooseGraphicObject(comment.CommentData);
                        IBase.ChildList.Add(comment.ObjectNumber);

                        // The change record lets undo remove the added comment.
                        Changed(ChangedAddComment, 0, comment.ObjectNumber, NullRect, 0, comment.ObjectNumber, NullRect);

                        comment.Text = SafeController.FormatSignalInfoText(comment, info);
                        graphicComment.Text = comment.Text;

                        SafeController.MyView.FinishTransaction("Create signal info comment");

                        // Selection handles are rebuilt on the dual-signal parent when there is
                        // one, otherwise on this signal.
                        if (parentSignal != null)
                        {
                            parentSignal.AddSelectionHandles(this.SafeController.MyView.Selection, parentSignal);
                        }
                        else
                        {
                            this.AddSelectionHandles(this.SafeController.MyView.Selection, this);
                        }
                    }
                    else
                    {
                        SafeController.MyView.AbortTransaction();
                    }
                }
                else
                {
                    SafeController.MyView.AbortTransaction();
                }
            }
        }

		/// <summary>
		/// Marks the signal when the point lies in the label, or when the point equals
		/// PointF.Empty: the background alpha is scaled by BlendingPercent, the border becomes
		/// transparent and the connectors are blended. It returns whether it marked.
		/// </summary>
		internal override bool SetMarkForReplaceIfAreaHit(PointF hitPointF)
		{
			bool retVal = false;

			RectangleF textRect = text.Bounds;

			if(textRect.Contains(hitPointF) || (hitPointF == PointF.Empty ))
			{
				// Only a solid brush is faded; any other brush is left as it is.
				SolidBrush origBrush = backGroundRect.Brush as SolidBrush;                
                if (origBrush != null)
				{
					// Integer arithmetic; e.g. alpha 255 at 40 percent gives 102.
					int newAlpha = origBrush.Color.A*SafeEditorController.BlendingPercent/100;
					backGroundRect.Brush = new SolidBrush(Color.FromArgb(newAlpha, origBrush.Color));   
				}

				border.Pen = new Pen(Color.Transparent, 1.0f);
			
				foreach (GoObject child in this.GetEnumerator())
				{
					ConnectionPoint cp = child as ConnectionPoint;
					if (cp != null)
					{
						cp.BlendRectangleColor(SafeEditorController.BlendingPercent);
					}
				}

				retVal = true;
			}
				
			return retVal;
		}

		/// <summary>
		/// Restores the static signal colour, not any online colour, along with the black border
		/// and unblended connectors.
		/// </summary>
		internal override void ResetMarkForReplace()
		{
			this.SetSignalColor();

			border.Pen = new Pen(Color.Black, 1.0f);

			foreach (GoObject child in this.GetEnumerator())
			{
				ConnectionPoint cp = child as ConnectionPoint;
				if (cp != null)
				{
					cp.BlendRectangleColor(0);
				}
			}

		}
	}
	#endregion
}
