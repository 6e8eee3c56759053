namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Globalization;
    using System.Text;
    using System.Windows.Forms;
    using Syritia.GraphicData;
    using Syritia.ST.Graphic.GraphicEditorBase;
    using Northwoods.Go;

    /// <summary>
    /// Safe network object
    /// </summary>
    [Serializable]
    internal class SafeNetwork : GraphicNode
    {
        #region Fields
        /// <summary>
        /// The safe network rectangle
        /// </summary>
        private GoRoundedRectangle backgroundRectangle;
        
        /// <summary>
        /// Marked NonSerialized, so serialization skips it; it is set first in the constructor
        /// because every Create method reads grid sizes and layout values through it.
        /// </summary>
        [NonSerialized]
        private SafeEditorController safeController;

        /// <summary>
        /// Name and comment label
        /// </summary>
        private ObjectText nameLabel;

        /// <summary>
        /// Saved document bounds
        /// </summary>
        private RectangleF documentBounds;

        /// <summary>
        /// The network order number
        /// </summary>
        private long networkOrderNumber;

        /// <summary>
        /// The height of the SafeNetwork
        /// </summary>
        private float netWorkHeight;

        /// <summary>
        /// The network number text
        /// </summary>
        private ObjectText networkOrderNumberString;

        /// <summary>
        /// The surrounding rectangle (outside bound of safe network)
        /// </summary>
        private GoRectangle surroundingRect;

        /// <summary>
        /// The state image
        /// </summary>
        private GoImage statusImage;
        /// <summary>
        /// Marked NonSerialized; it stays null for the bottom network because the constructor
        /// creates it only for other networks, which is why several methods check it for null.
        /// </summary>
        [NonSerialized]
        private SafeNetworkButton button;
        /// <summary>
        /// Text that shows the short certification date; it is visible only while the data reports
        /// the network as certified.
        /// </summary>
        private ObjectText certifyDateString;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the SafeNetwork class.
        /// </summary>
        /// <param name="controller">parent editor controller</param>
        /// <param name="iSafeNet">safe network object data</param>
        internal SafeNetwork(SafeEditorController controller, IGraphicSafeNetwork iSafeNet)
            : base(iSafeNet, controller)
        {
            // Must be assigned before any Create call, since each of them reads LineGridWidth,
            // LineGridHeight and GridWidth from this field.
            this.safeController = controller;
            // The setter writes IBase, and every later data access casts IBase back to
            // IGraphicSafeNetwork.
            this.SafeNetworkData = iSafeNet;
            // The document size is captured once here; the surrounding and background rectangles
            // take their widths from it, so later document resizes do not change those widths.
            this.documentBounds = new RectangleF(controller.MyGraphView.Document.TopLeft, controller.MyGraphView.Document.Size);
            // Built first because ComputeBounds returns this rectangle's bounds, so it defines the
            // node's extent.
            this.surroundingRect = this.CreateSurroundingRectangle();
            this.backgroundRectangle = this.CreateBackgroundRectangle();
            // The bottom network gets neither a status image nor a button; the image is created
            // before the button because CreateButton adds it to the button as a child.
            if (!this.SafeNetworkData.IsSafeNetworkBottom)
            {
                this.statusImage = this.CreateStatusImage();
                this.button = this.CreateButton();
            }

            // Converts grid lines to document units; for example, a data Height of 20 with
            // LineGridHeight 5 gives 100.
            this.NetWorkHeight = iSafeNet.Height * controller.LineGridHeight;
            this.nameLabel = this.CreateNameLabel();
            this.networkOrderNumberString = this.CreateNetworkNumberString();
            this.certifyDateString = this.CreateCertifyDateString();
            // The date text is hidden until the data says certified; SetBrushAndStatus fills and
            // repositions it later.
            this.certifyDateString.Visible = this.Certified;
            
            // These library flags stop the user tools from resizing, reshaping, copying or
            // deleting the band.
            this.Resizable = false;
            this.Reshapable = false;
            this.Copyable = false;
            this.Deletable = false;
            // Children are added in drawing order: the invisible surrounding rectangle goes
            // lowest, then the background, and the texts and the button lie on top of it.
            this.Add(this.surroundingRect);
            this.Add(this.backgroundRectangle);
            this.Add(this.nameLabel);
            this.Add(this.networkOrderNumberString);
            this.Add(certifyDateString);
            this.Add(this.button);

            // SetBrushAndStatus runs last because it needs the background, the label and, for
            // non-bottom networks, the status image and button to exist already.
            this.AddObjectNumber();
            this.AddNetworkNumber();
            this.SetBrushAndStatus();
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// A network is changeable only while it is neither locked nor certified.
        /// </summary>
        internal override bool Changeable
        {
            get
            {
                return !Locked && !Certified;
            }
        }
        /// <summary>
        /// Typed view of IBase; the 'as' cast gives null if IBase holds some other type.
        /// </summary>
        internal IGraphicSafeNetwork SafeNetworkData
        {
            get
            {
                return IBase as IGraphicSafeNetwork;
            }

            set
            {
                IBase = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is safe network bottom line].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [is safe network bottom line]; otherwise, <c>false</c>.
        /// </value>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public bool IsSafeNetworkBottom
        {
            // Reads and writes pass straight through to the data; changing the value after
            // construction adds or removes no button or status image.
            get
            {
                return this.SafeNetworkData.IsSafeNetworkBottom;
            }

            set
            {
                this.SafeNetworkData.IsSafeNetworkBottom = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="SafeNetwork"/> is locked.
        /// </summary>
        /// <value><c>true</c> if locked; otherwise, <c>false</c>.</value>
        internal bool Locked
        {
            get
            {
                return this.SafeNetworkData.Locked;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="SafeNetwork"/> is certified.
        /// </summary>
        /// <value><c>true</c> if certified; otherwise, <c>false</c>.</value>
        public bool Certified
        {
            get
            {
                return this.SafeNetworkData.Certified;
            }
        }

        /// <summary>
        /// Gets the network CRC.
        /// </summary>
        /// <value>The network CRC.</value>
        public uint NetWorkCRC
        {
            get
            {
                return this.SafeNetworkData.NetworkCrc;
            }
        }

        /// <summary>
        /// Gets or sets the network order number.
        /// </summary>
        /// <value>The network order number.</value>
        public long NetworkOrderNumber
        {
            // The order number lives only in this node, not in the data object.
            get
            {
                return this.networkOrderNumber;
            }

            set
            {
                this.networkOrderNumber = value;
                // The setter updates the visible number text at once, formatting it with the
                // invariant culture.
                this.networkOrderNumberString.Text = this.networkOrderNumber.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets or sets the height of the network.
        /// </summary>
        /// <value>The height of the net work.</value>
        public float NetWorkHeight
        {
            // Set once in the constructor; the Bounds setter updates the data Height but not this
            // field.
            get
            {
                return this.netWorkHeight;
            }

            set
            {
                this.netWorkHeight = value;
            }
        }
        #endregion Properties

        #region Methodes
        /// <summary>
        /// With forceCrcCalculation the state is applied directly, with no CRC checks, no
        /// state-changed call and no undo clearing. Without it, 'go' is set only when the state
        /// would really change. Editable is applied when the network is locked or certified, Locked
        /// when it is unlocked or certified (certified drops to locked), and Certified when it is
        /// not yet certified. Undefined never sets 'go'.
        /// </summary>
        internal void SetSafeNetworkState(SafeNetworkState state, bool forceCrcCalculation)
        {
            bool go = false;
            if (forceCrcCalculation)
            {
                SetSafeNetworkState(state);
            }
            else
            {
                if (state == Syritia.ST.Graphic.GraphicEditorBase.SafeNetworkState.Editable)
                {
                    if (this.SafeNetworkData.Locked || this.SafeNetworkData.Certified)
                    {
                        go = true;
                    }
                }

                if (state == Syritia.ST.Graphic.GraphicEditorBase.SafeNetworkState.Locked)
                {
                    if (!this.SafeNetworkData.Locked || this.SafeNetworkData.Certified)
                    {
                        go = true;
                    }
                }

                if (state == Syritia.ST.Graphic.GraphicEditorBase.SafeNetworkState.Certified)
                {
                    if (!this.SafeNetworkData.Certified)
                    {
                        go = true;
                    }
                }
            }

            if (go)
            {
                // Before the change, the stored ActualCRC must match a freshly computed editor
                // CRC; on a mismatch EmergencyExit is called with the CRCStartTransaction text.
                if (this.safeController.ActualCRC != this.safeController.GetEditorCRC())
                {
                    safeController.EmergencyExit(this.safeController.ResourceService.GetString("CRCStartTransaction"));
                }

                this.SetSafeNetworkState(state);

                // Applies the state and then reports the change to the controller.
                this.SafeController.SetNetworkStateChanged();

                // ActualCRC is refreshed after the change so that the next transition compares
                // against the new state. The network CRCs and the visual data are then checked,
                // and each failure calls EmergencyExit with its own resource text.
                SafeController.ActualCRC = SafeController.GetEditorCRC();
                if (!SafeController.ActualSafeNetworkManager.TestNetworksCRC())
                {
                    SafeController.EmergencyExit(SafeController.ResourceService.GetString("CRCNetworkFinishTransaction"));
                }

                if (!SafeController.ValidateVisualData(false))
                {
                    SafeController.EmergencyExit(SafeController.ResourceService.GetString("InternalError"));
                }

                // Clearing undo/redo keeps the state change and any edits before it from being
                // undone afterwards.
                this.SafeController.MyView.MyDocument.ClearUndoRedoStack();
            }
        }

        /// <summary>
        /// Writes the flags and CRC for one state. Editable resets the CRC to 0. Locked and
        /// Certified first take the network's objects out of the selection and then store
        /// CalculateEditorCRC for this network's object number. Certified also records the local
        /// time and the Windows user name. Undefined changes no data but still repaints and
        /// notifies the manager.
        /// </summary>
        private void SetSafeNetworkState(SafeNetworkState state)
        {
            switch (state)
            {
                case SafeNetworkState.Editable:
                    this.SafeNetworkData.Locked = false;
                    this.SafeNetworkData.Certified = false;
                    this.SafeNetworkData.NetworkCrc = 0;
                    break;
                case SafeNetworkState.Locked:
                    this.SafeNetworkData.Locked = true;
                    this.SafeNetworkData.Certified = false;
                    this.RemoveObjectsFromSelection();
                    this.SafeNetworkData.NetworkCrc = SafeController.CalculateEditorCRC(this.SafeNetworkData.ObjNumber);
                    break;
                case SafeNetworkState.Certified:
                    this.SafeNetworkData.Locked = true;
                    this.SafeNetworkData.Certified = true;
                    this.SafeNetworkData.CertifiedTimeStamp = DateTime.Now;
                    this.SafeNetworkData.CertifyingUser = Environment.UserName;
                    this.RemoveObjectsFromSelection();
                    this.SafeNetworkData.NetworkCrc = SafeController.CalculateEditorCRC(this.SafeNetworkData.ObjNumber);
                    break;
                case SafeNetworkState.Undefined:
                    break;
                default:
                    break;
            }

            // Runs for every state, so the colours and the manager's view of this network follow
            // the new flags.
            this.SetBrushAndStatus();
            this.SafeController.ActualSafeNetworkManager.SafeNetworkStateChanged(this);
        }

        /// <summary>
        /// Stores the given CRC directly, with no recalculation, state change or repaint.
        /// </summary>
        internal void ExecuteOverwriteSafeNetworkCRC(uint testDialogCRC)
        {
            this.SafeNetworkData.NetworkCrc = testDialogCRC;
        }

        /// <summary>
        /// This is how the network number is changed, since the NetworkNumber property setter
        /// ignores its value. The number text is updated only if it exists.
        /// </summary>
        internal void SetNetworkNumberExplicit(long number)
        {
            IBase.NetworkNumber = number;
            if (this.NetworkNumberText != null)
            {
                this.NetworkNumberText.Text = number.ToString(CultureInfo.InvariantCulture);
            }
        }
        /// <summary>
        /// Asks the manager for all objects that belong to this network number and drops each one
        /// that is currently selected; nothing happens when the selection is null or empty.
        /// </summary>
        private void RemoveObjectsFromSelection()
        {
            List<GoObject> list = SafeController.ActualSafeNetworkManager.GetObjects(this.NetworkNumber);
            GoSelection sel = SafeController.MyGraphView.Selection;
            if ((sel != null) && (sel.Count > 0))
            {
                foreach (GoObject goCurrent in list)
                {
                    if (sel.Contains(goCurrent))
                    {
                        sel.Remove(goCurrent);
                    }
                }
            }
        }

        /// <summary>
        /// True when the document point lies inside the name label's current bounds.
        /// </summary>
        internal bool HitNameLabel(PointF docPoint)
        {
            return EditorUtils.Contains(this.nameLabel.Bounds, docPoint);
        }
        /// <summary>
        /// Creates the status image.
        /// </summary>
        /// <returns>status image</returns>
        private GoImage CreateStatusImage()
        {
            GoImage image = new GoImage();
            
            // The image starts two line widths right of the first grid column and two lines below
            // the network top, and it is 4 by 4 grid lines. For example, with GridWidth 40, both
            // line sizes 5 and Top 10, that gives (50, 60) and a size of 20 by 20.
            PointF loc = new PointF(this.safeController.GridWidth + (this.safeController.LineGridWidth * 2), (2.0f * this.safeController.LineGridHeight) + (this.SafeNetworkData.Top * this.safeController.LineGridHeight));
            SizeF size = new SizeF(4.0f * this.safeController.LineGridWidth, 4.0f * this.safeController.LineGridHeight);

            image.Bounds = new RectangleF(loc, size);
            image.Resizable = false;
            image.Reshapable = false;
            image.Copyable = false;
            image.Editable = false;
            image.Selectable = false;

            // the status image cannot be moved
            image.Movable = false;

            image.Alignment = GoObject.Middle;

            return image;
        }
        /// <summary>
        /// The button sits half a line further left and up than the status image and is 5 by 5
        /// lines, so it frames the 4 by 4 image with half a line on each side; with the numbers
        /// above it gets (47.5, 57.5) and a size of 25 by 25.
        /// </summary>
        private SafeNetworkButton CreateButton()
        {
            SafeNetworkButton mybutton = new SafeNetworkButton(this.SafeController);
            mybutton.Resizable = true;
            mybutton.Reshapable = true;
            PointF loc = new PointF(this.safeController.GridWidth + (1.5f * this.safeController.LineGridWidth), (1.5f * this.safeController.LineGridHeight) + (this.SafeNetworkData.Top * this.safeController.LineGridHeight));
            SizeF size = new SizeF(5.0f * this.safeController.LineGridWidth, 5.0f * this.safeController.LineGridHeight);
            mybutton.Size = size;
            mybutton.Location = loc;
            // The final Bounds assignment fixes location and size together, after Size and
            // Location have also been set.
            mybutton.Bounds = new RectangleF(loc, size);
            // CreateButton is called only for non-bottom networks, after the status image has been
            // created.
            if (this.statusImage != null)
            {
                mybutton.Add(this.statusImage);
            }

            // Press does nothing; Release carries out the state cycle.
            mybutton.Press += this.button_Press;
            mybutton.Release += this.button_Release;
            return mybutton;
        }
        /// <summary>
        /// Always clears the tooltip first. When set is true and a button exists, the button
        /// shrinks to 3.5 line heights, the date text gets the short certification date centred
        /// under the button, and the tooltip is filled from the CertifyingData format with user,
        /// long date and long time as arguments 0, 1 and 2. When set is false, the button returns
        /// to 5 line heights.
        /// </summary>
        internal void SetCertifiedDate(bool set)
        {
            this.ToolTipText = null;
            if (this.button != null)
            {
                if (set)
                {
                    this.button.Height = 3.5f * this.safeController.LineGridHeight;
                    // ToShortDateString, ToLongDateString and ToLongTimeString use the current
                    // culture's formats.
                    this.certifyDateString.Text = this.SafeNetworkData.CertifiedTimeStamp.ToShortDateString();
                    // Centres the date on the button and keeps its Y; for example, Left 47.5,
                    // button width 25 and text width 30 give X 45.
                    this.certifyDateString.Position = new PointF(this.button.Left + (this.button.Width / 2) - (this.certifyDateString.Width / 2), this.certifyDateString.Position.Y);
                    StringBuilder tooltip = new StringBuilder();
                    tooltip.AppendFormat(this.SafeController.ResourceService.GetString("CertifyingData"), this.SafeNetworkData.CertifyingUser , this.SafeNetworkData.CertifiedTimeStamp.ToLongDateString(), this.SafeNetworkData.CertifiedTimeStamp.ToLongTimeString());
                    this.ToolTipText = tooltip.ToString();
                }
                else
                {
                    this.button.Height = 5f * this.safeController.LineGridHeight;
                }
            }

            // Visibility follows set even when there is no button, as on the bottom network.
            this.certifyDateString.Visible = set;
        }
        /// <summary>
        /// Sets the brush and status.
        /// </summary>
        internal void SetBrushAndStatus()
        {
            if (this.SafeNetworkData.IsSafeNetworkBottom)
            {
                this.backgroundRectangle.Brush = this.SafeController.ActualSafeNetworkManager.GetLastSafeNetworkBrush();
            }
            else
            {
                if (this.Certified)
                {
                    SetCertifiedDate(true);
                    this.backgroundRectangle.Brush = this.SafeController.SafeDrawingManager.SafeNetworkCertifiedBrush;
                    this.statusImage.Image = this.GetStatusImage("Certified_small");
                }
                else
                {
                    if (this.Locked)
                    {
                        SetCertifiedDate(false);
                        this.backgroundRectangle.Brush = this.SafeController.SafeDrawingManager.SafeNetworkLockedBrush;
                        this.statusImage.Image = this.GetStatusImage("Locked");
                    }
                    else
                    {
                        SetCertifiedDate(false);
                        this.backgroundRectangle.Brush = this.SafeController.SafeDrawingManager.SafeNetworkOpenBrush;
                        this.statusImage.Image = this.GetStatusImage("Edit");
                    }
                }
            }

            if (this.button != null)
            {
                button.SetBrush(this.backgroundRectangle.Brush);
            }

            this.nameLabel.TextColor = this.SafeController.SafeEditorProperties.SafeNetworkTextColor;
        }

        /// <summary>
        /// Gets the status image.
        /// </summary>
        /// <param name="name">Name</param>
        /// <returns>status image</returns>
        private Bitmap GetStatusImage(string name)
        {
            // Looks up the image resource by name and returns a new Bitmap scaled to the status
            // image's current size, with width and height truncated to int; the status image must
            // already exist.
            Image img = this.SafeController.PictureManager.ImagesResources.GetObject(name) as Image;
            return new Bitmap(img, new Size((int)statusImage.Width, (int)statusImage.Height));
        }

        /// <summary>
        /// Creates the network number string.
        /// </summary>
        /// <returns>Network number string instance.</returns>
        private ObjectText CreateNetworkNumberString()
        {
            // The number text starts empty and is filled through NetworkOrderNumber or
            // SetNetworkNumberExplicit. Its font size is GridWidth minus four line heights, for
            // example 40 - 20 = 20. It sits half a grid column in and one line below the network
            // top.
            SafeObjectText ns = new SafeObjectText();
            ns.Text = string.Empty;
            ns.Font = safeController.EditorProperties.EditFont;
            ns.TextColor = this.SafeController.SafeEditorProperties.SafeNetworkTextColor;
            ns.FontSize = safeController.GridWidth - (4.0f * this.safeController.LineGridHeight);
            ns.AutoResizes = true;

            PointF loc = new PointF(safeController.GridWidth / 2, this.safeController.LineGridHeight + (this.SafeNetworkData.Top * this.safeController.LineGridHeight));
            SizeF size = new SizeF(safeController.GridWidth, safeController.GridWidth - (4.0f * safeController.LineGridHeight));

            ns.Bounds = new RectangleF(loc, size);
            ns.Resizable = false;
            ns.Reshapable = false;
            ns.Copyable = false;
            ns.Editable = false;
            ns.Selectable = false;
            ns.Multiline = false;
            ns.Wrapping = false;

            return ns;
        }

        /// <summary>
        /// Creates the certify date string.
        /// </summary>
        /// <returns>Certify date string instance.</returns>
        private ObjectText CreateCertifyDateString()
        {
            // The date text uses a third of the number font size (20 / 3, about 6.67, with the
            // numbers above). It is placed GridHeight minus three lines below the network top, is
            // two lines high and has a transparent background.
            SafeObjectText ns = new SafeObjectText();
            ns.Text = string.Empty;
            ns.Font = safeController.EditorProperties.EditFont;
            ns.TextColor = this.SafeController.SafeEditorProperties.SafeNetworkTextColor;
            ns.BackgroundColor = Color.Transparent;
            ns.FontSize = (safeController.GridWidth - (4.0f * this.safeController.LineGridHeight)) / 3;
            ns.AutoResizes = true;

            // Note the Y sum: Top times LineGridHeight plus GridHeight minus 3 LineGridHeight, for
            // example 50 + 40 - 15 = 75.
            PointF loc = new PointF(safeController.GridWidth / 2, this.SafeNetworkData.Top * this.safeController.LineGridHeight + this.safeController.GridHeight - (3f * this.safeController.LineGridHeight));
            SizeF size = new SizeF(safeController.GridWidth, 2*safeController.LineGridHeight);

            ns.Bounds = new RectangleF(loc, size);
            ns.Resizable = false;
            ns.Reshapable = false;
            ns.Copyable = false;
            ns.Editable = false;
            ns.Selectable = false;
            ns.Multiline = true;
            ns.Wrapping = false;

            return ns;
        }

        /// <summary>
        /// Creates the name label.
        /// </summary>
        /// <returns>Name label instance.</returns>
        private ObjectText CreateNameLabel()
        {
            // The name label starts two grid columns and one line from the left edge and two lines
            // below the network top, and its font size is a quarter of GridWidth. With page width
            // 800, GridWidth 40 and line width 5, its width is 800 - 80 - 20 = 700 and it wraps at
            // 800 - 85 = 715. It can be edited only on non-bottom networks.
            SafeObjectText ns = new SafeObjectText();
            ns.Text = this.SafeNetworkData.SafeNetworkName;
            ns.Font = safeController.EditorProperties.EditFont;
            ns.TextColor = this.SafeController.SafeEditorProperties.SafeNetworkTextColor;
            ns.FontSize = safeController.GridWidth / 4;
            ns.AutoResizes = true;

            PointF loc = new PointF((2.0f * this.safeController.GridWidth) + this.safeController.LineGridWidth, (2.0f * this.safeController.LineGridHeight) + (this.SafeNetworkData.Top * this.safeController.LineGridHeight));
            SizeF size = new SizeF(this.safeController.PageLayoutSourceSize.Width - (2.0f * safeController.GridWidth) - (4.0f * safeController.LineGridWidth), 4.0f * this.safeController.LineGridWidth);

            ns.Bounds = new RectangleF(loc, size);
            ns.Resizable = false;
            ns.Reshapable = false;
            ns.Copyable = false;
            ns.Editable = !this.IsSafeNetworkBottom;
            ns.Selectable = false;
            ns.Multiline = true;
            ns.Wrapping = true;
            ns.WrappingWidth = this.safeController.PageLayoutSourceSize.Width - ((2.0f * this.safeController.GridWidth) + this.safeController.LineGridWidth);

            // These handlers bracket every label edit in a view transaction.
            ns.EditFinished += this.goText_EditFinished;
            ns.EditAborted += this.goText_EditAborted;
            ns.EditBegin += this.goText_EditBegin;
            return ns;
        }

        /// <summary>
        /// Event handler for the EditBegin event for the network comment text
        /// </summary>
        /// <param name="sender">Instance of the <see cref="object"/> class representing the event sender</param>
        /// <param name="e">Instance of the <see cref="EventArgs"/> containing the event data</param>
        private void goText_EditBegin(object sender, EventArgs e)
        {
            // Opens the transaction that EditFinished completes or that EditAborted or the
            // no-space path aborts.
            this.SafeController.MyGraphView.StartTransaction();
        }

        /// <summary>
        /// Event handler for the EditAborted event for the network comment text
        /// </summary>
        /// <param name="sender">Instance of the <see cref="object"/> class representing the event sender</param>
        /// <param name="e">Instance of the <see cref="EventArgs"/> containing the event data</param>
        private void goText_EditAborted(object sender, EventArgs e)
        {
            this.SafeController.MyGraphView.AbortTransaction();
        }

        /// <summary>
        /// Event handler for the EditFinished event for the network comment text
        /// </summary>
        /// <param name="sender">Instance of the <see cref="object"/> class representing the event sender</param>
        /// <param name="e">Instance of the <see cref="EventArgs"/> containing the event data</param>
        [SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions")]
        private void goText_EditFinished(object sender, EventArgs e)
        {
            // The trimmed text is used only for the empty test; blank or whitespace-only input is
            // replaced by the NetworkComment resource text, and otherwise the label keeps the text
            // as typed.
            string comment = this.nameLabel.Text.Trim();
            if (comment.Length == 0)
            {
                this.nameLabel.Text = this.SafeController.ResourceService.GetString("NetworkComment");
            }

            // The network is resized when the label height plus four lines no longer matches the
            // background height. The new height rounds label height plus four line widths up to
            // whole GridHeight steps. For example, label 37, line width 5 and GridHeight 40 give
            // ceil(57 / 40) * 40 = 80.
            if (this.nameLabel.Height + (4.0f * this.safeController.LineGridHeight) != this.backgroundRectangle.Height)
            {
                float height = this.SafeNetworkData.Height * this.safeController.LineGridHeight;
                SizeF newSize = new SizeF(this.Width, (float)Math.Ceiling((this.nameLabel.Height + (4.0f * this.safeController.LineGridWidth)) / this.safeController.GridHeight) * this.safeController.GridHeight);
                // Nodes below are shifted only when the network must grow past its data height; if
                // the new height is smaller, only the bounds change, so the band can shrink. For
                // example, data Height 20 at line height 5 is 100, so a new height of 80 needs no
                // shift.
                if (newSize.Height > height)
                {
                    // Auto connection and network numbering are switched off during the shift and
                    // restored on both paths. Nodes from the current bottom edge move down by the
                    // growth; for example, Location.Y 200, height 100 and new height 120 move
                    // nodes from 300 by 20.
                    bool oldValue = this.safeController.IgnoreAutoConnection;
                    this.safeController.IgnoreAutoConnection = true;
                    this.safeController.ActualSafeNetworkManager.DontSetNetworkNumbers = true;
                    // If there is no room to shift the nodes, the label goes back to the stored
                    // name and the transaction is aborted. IgnoreAutoConnection gets its old
                    // value back on this path.
                    if (!this.SafeController.MoveNodesVertical(this.Location.Y + height, newSize.Height - height))
                    {
                        this.safeController.ActualSafeNetworkManager.DontSetNetworkNumbers = false;
                        this.safeController.IgnoreAutoConnection = oldValue;
                        this.nameLabel.Text = this.SafeNetworkData.SafeNetworkName;
                        MessageBox.Show(this.SafeController.MyGraphView, this.SafeController.ResourceService.GetString("NoSpaceForDropping"), this.safeController.GetProductName(), MessageBoxButtons.OK);
                        this.SafeController.MyGraphView.AbortTransaction();
                        return;
                    }

                    // The manager learns of the moved networks before numbering is switched back
                    // on.
                    this.safeController.ActualSafeNetworkManager.SafeNetworksLocationModified();
                    this.safeController.ActualSafeNetworkManager.DontSetNetworkNumbers = false;
                    this.safeController.IgnoreAutoConnection = oldValue;
                }

                // The Bounds setter also writes the new Width and Height into the data in grid
                // units.
                this.Bounds = new RectangleF(this.Location, newSize);
            }

            // Records the old and new names under ChangedSafeNetworkText so ChangeValue can
            // restore either one on undo or redo; the data name is then updated and the
            // transaction is finished.
            this.Changed(ChangedSafeNetworkText, 0, this.SafeNetworkData.SafeNetworkName, NullRect, 0, this.nameLabel.Text, NullRect);
            this.SafeNetworkData.SafeNetworkName = this.nameLabel.Text;
            this.SafeController.MyGraphView.FinishTransaction("Edit SafeNework");
        }

        /// <summary>
        /// Creates the safe network rectangle.
        /// </summary>
        /// <returns>rectangle instance</returns>
        private GoRoundedRectangle CreateBackgroundRectangle()
        {
            GoRoundedRectangle rect = new GoRoundedRectangle();
            // Inset one line from the left and top of the surrounding rectangle, and narrower than
            // the document by one line on each side.
            PointF loc = new PointF(this.safeController.LineGridWidth, (this.SafeNetworkData.Top * this.safeController.LineGridHeight) + this.safeController.LineGridHeight);
            SizeF size = new SizeF(this.documentBounds.Width - (2.0f * this.safeController.LineGridWidth), (this.SafeNetworkData.Height - 2.0f) * this.safeController.LineGridWidth);
            rect.Bounds = new RectangleF(loc, size);
            rect.Resizable = false;
            rect.Reshapable = false;
            rect.Copyable = false;
            rect.Selectable = false;
            return rect;
        }

        /// <summary>
        /// Creates the surrounding rectangle.
        /// </summary>
        /// <returns>rectangle instance</returns>
        private GoRectangle CreateSurroundingRectangle()
        {
            // Spans the full captured document width from X 0 and covers Height lines starting at
            // Top. For example, Top 10, Height 20 and line height 5 give Y 50 and height 100. It
            // is hidden and serves only as the node's bounds.
            GoRectangle rect = new GoRectangle();
            PointF loc = new PointF(0.0f, this.SafeNetworkData.Top * this.safeController.LineGridHeight);
            SizeF size = new SizeF(this.documentBounds.Width, this.SafeNetworkData.Height * this.safeController.LineGridHeight);
            rect.Bounds = new RectangleF(loc, size);
            rect.Resizable = false;
            rect.Reshapable = false;
            rect.Copyable = false;
            rect.Selectable = false;
            rect.Visible = false;
            return rect;
        }

        /// <summary>
        /// Repaints this instance.
        /// </summary>
        internal override void Repaint()
        {
            // Brushes and status image are reapplied after the base repaint so the colours match
            // the current flags.
            base.Repaint();
            SetBrushAndStatus();
        }

        /// <summary>
        /// Gets the network number.
        /// </summary>
        /// <returns>the network number</returns>
        internal override long NetworkNumber
        {
            // Read from the data; the setter ignores values, so SetNetworkNumberExplicit is the
            // way to change the number.
            get
            {
                return this.IBase.NetworkNumber;
            }

            set
            {
            }
        }

        /// <summary>
        /// Does nothing here; the Location and Bounds setters write position and size into the data
        /// instead.
        /// </summary>
        internal override void SetBoundsToData()
        {
        }

        /// <summary>
        /// Except when pasting, the name, flags, source rectangle, timestamp and user are stored in
        /// the copy's ClipboardData. Print copies, pastes and hard copies then get their data
        /// object filled by InitCopiedObject.
        /// </summary>
        public override GoObject CopyObject(GoCopyDictionary env)
        {
            SafeNetwork newObj = (SafeNetwork)base.CopyObject(env);

            if (this.SafeController.CopyAction != CopyAction.PasteFromClipboard)
            {
                newObj.ClipboardData.SafeNetworkName = this.SafeNetworkData.SafeNetworkName;
                newObj.ClipboardData.IsSafeNetworkBottom = this.SafeNetworkData.IsSafeNetworkBottom;
                newObj.ClipboardData.Locked = this.SafeNetworkData.Locked;
                newObj.ClipboardData.Certified = this.SafeNetworkData.Certified;
                newObj.ClipboardData.SourceRect = this.SafeNetworkData.SourceRect;
                newObj.ClipboardData.CertifiedTimeStamp = this.SafeNetworkData.CertifiedTimeStamp;
                newObj.ClipboardData.CertifyingUser = this.SafeNetworkData.CertifyingUser;
            }

            if (this.SafeController.CopyAction == CopyAction.TemporaryPrintCopy || this.SafeController.CopyAction == CopyAction.PasteFromClipboard || this.EditorController.CopyAction == CopyAction.TemporaryHardCopy)
            {
                this.InitCopiedObject(newObj);
            }

            return newObj;
        }

        /// <summary>
        /// A print copy gets a standalone data object with this object number, this child list and
        /// parent, and is registered in PrintObjectTable under the object number. A hard copy gets
        /// a standalone object with object number, network number, parent and CRC. Any other copy
        /// gets a new object from the view's graphic data. The flags, name and certification
        /// details are then taken from this instance's ClipboardData.
        /// </summary>
        internal override void InitCopiedObject(GraphicNodeBase newObj)
        {
            SafeNetwork newNetwork = newObj as SafeNetwork;
            if (newNetwork != null)
            {
                if (SafeController.CopyAction == CopyAction.TemporaryPrintCopy)
                {
                    newNetwork.IBase = GraphicManager.CreateFootlooseGraphicObject(typeof(IGraphicSafeNetwork)) as IGraphicSafeNetwork;
                    if (newNetwork.IBase != null)
                    {
                        newNetwork.IBase.ObjNumber = ObjectNumber;
                        newNetwork.IBase.ChildList.AddRange(IBase.ChildList);
                        newNetwork.IBase.Parent = IBase.Parent;
                    }

                    if (SafeController.PrintObjectTable != null)
                    {
                        SafeController.PrintObjectTable.Add(ObjectNumber, newNetwork);
                    }
                }
                else if (SafeController.CopyAction == CopyAction.TemporaryHardCopy)
                {
                    newNetwork.IBase = GraphicManager.CreateFootlooseGraphicObject(typeof(IGraphicSafeNetwork)) as IGraphicSafeNetwork;
                    if (newNetwork.IBase != null)
                    {
                        newNetwork.IBase.ObjNumber = ObjectNumber;
                        newNetwork.IBase.NetworkNumber = NetworkNumber;
                        newNetwork.IBase.Parent = this.SafeNetworkData.Parent;
                        newNetwork.SafeNetworkData.NetworkCrc = NetWorkCRC;
                    }
                }
                else
                {
                    newNetwork.IBase = SafeController.MyGraphView.MyGraphicData.CreateGraphicObject(typeof(IGraphicSafeNetwork)) as IGraphicSafeNetwork;
                }

                // Base initialisation and ReadClipboardData run before the safe network fields are
                // assigned.
                base.InitCopiedObject(newObj);
                newNetwork.ReadClipboardData(this.ClipboardData);

                newNetwork.SafeNetworkData.SafeNetworkName = this.ClipboardData.SafeNetworkName;
                newNetwork.SafeNetworkData.IsSafeNetworkBottom = this.ClipboardData.IsSafeNetworkBottom;
                newNetwork.SafeNetworkData.Locked = this.ClipboardData.Locked;
                newNetwork.SafeNetworkData.Certified = this.ClipboardData.Certified;
                newNetwork.SafeNetworkData.SourceRect = this.ClipboardData.SourceRect;
                newNetwork.SafeNetworkData.CertifiedTimeStamp = this.ClipboardData.CertifiedTimeStamp;
                newNetwork.SafeNetworkData.CertifyingUser = this.ClipboardData.CertifyingUser;
            }
        }
        /// <summary>
        /// Detaches the finished and aborted handlers from the name label before the base clears
        /// the children.
        /// </summary>
        public override void Clear()
        {
            this.nameLabel.EditFinished -= this.goText_EditFinished;
            this.nameLabel.EditAborted -= this.goText_EditAborted;
            base.Clear();
        }

        /// <summary>
        /// Rescale children
        /// </summary>
        /// <param name="old">The old bounds</param>
        protected override void RescaleChildren(RectangleF old)
        {
            // The background stays inset by one line on every side while the surrounding rectangle
            // takes the full size. For example, bounds of 800 by 100 with both line sizes 5 give a
            // background of 790 by 90. Child updates are suspended only when the node itself
            // suspends updates, and they are re-enabled afterwards.
            if (this.SuspendsUpdates)
            {
                this.surroundingRect.SuspendsUpdates = true;
                this.backgroundRectangle.SuspendsUpdates = true;
            }

            this.backgroundRectangle.Width = this.Bounds.Width - (2 * this.safeController.LineGridWidth);
            this.backgroundRectangle.Height = this.Bounds.Height - (2 * this.safeController.LineGridHeight);
            this.surroundingRect.Size = this.Bounds.Size;

            if (this.SuspendsUpdates)
            {
                this.surroundingRect.SuspendsUpdates = false;
                this.backgroundRectangle.SuspendsUpdates = false;
            }
        }

        /// <summary>
        /// Creates a rectangle bounds handle
        /// </summary>
        /// <returns>Handle</returns>
        public override IGoHandle CreateBoundingHandle() 
        {
            // The selection handle is the background's bounds grown by 1 on each side.
            GoHandle h = new GoHandle();
            RectangleF r = this.backgroundRectangle.Bounds;
            GraphicNode.InflateRect(ref r, 1.0f, 1.0f);
            h.Bounds = r;
            return h;
        }
        #endregion Methodes

        #region Gets / Sets
        public override bool Movable
        {
            get
            {
                // A network at Top 0 cannot be moved, and neither can one whose vertical position
                // maps to a locked or certified network in the manager; otherwise the base
                // decides.
                if (Top == 0.0f)
                {
                    return false;
                }

                SafeNetwork protecting = SafeController.ActualSafeNetworkManager.GetNetworkFromVertPos(Top);
                if (protecting != null)
                {
                    if (protecting.Locked || protecting.Certified)
                    {
                        return false;
                    }
                }

                return base.Movable;
            }

            set
            {
                // The setter passes the flag on to the name label and the background.
                base.Movable = value;
                this.nameLabel.Movable = value;
                this.backgroundRectangle.Movable = value;
            }
        }

        /// <summary>
        /// Gets or sets the location.
        /// </summary>
        /// <value>The location.</value>
        public override PointF Location
        {
            get
            {
                return base.Location;
            }

            set
            {
                // The point is snapped to the nearest grid point and stored as rounded Left and
                // Top in grid lines. The node itself is then forced to X 0 and to Top times the
                // line height. For example, a snapped (40, 50) with both line sizes 5 stores Left
                // 8 and Top 10 and places the node at (0, 50).
                PointF oldLoc = base.Location;
                PointF newLoc = new PointF(value.X, value.Y);
                newLoc = this.SafeController.FindNearestGridPoint(newLoc);

                // in Datenbank gleichziehen
                this.SafeNetworkData.Left = (float)Math.Round(newLoc.X / (float)this.SafeController.LineGridWidth);
                this.SafeNetworkData.Top = (float)Math.Round(newLoc.Y / this.SafeController.LineGridHeight);
                newLoc.X = 0.0f;
                newLoc.Y = this.SafeNetworkData.Top * this.SafeController.LineGridHeight;

                base.Location = newLoc;
                base.Position = newLoc;
                // The old and new locations are recorded so ChangeValue can write either one back
                // into the data on undo or redo.
                this.Changed(ChangedLocation, 0, oldLoc, NullRect, 0, this.Location, NullRect);
            }
        }

        /// <summary>
        /// Works only in Edit view mode. A locked network, including a certified one, becomes
        /// editable; any other network becomes locked. The view is redrawn afterwards.
        /// </summary>
        internal override void Locked_Command(object sender, EventArgs e)
        {
            if (this.SafeController.ViewMode == ViewMode.Edit)
            {
                if (this.Locked)
                {
                    this.SetSafeNetworkState(SafeNetworkState.Editable, false);
                }
                else
                {
                    this.SetSafeNetworkState(SafeNetworkState.Locked, false);
                }

                this.SafeController.MyView.Invalidate();
            }
        }

        /// <summary>
        /// Works only in Edit view mode. An uncertified network is certified only if
        /// TestSafeNetworkBeforeCertify passes; otherwise a stop message shows CertifyError and the
        /// returned text. A certified network drops back to Locked after the user confirms with
        /// Yes.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions")]
        internal override void Certified_Command(object sender, EventArgs e)
        {
            if (this.SafeController.ViewMode == ViewMode.Edit)
            {
                if (!this.Certified)
                {
                    string message;
                    if (!SafeController.TestSafeNetworkBeforeCertify(this.SafeNetworkData.ObjNumber, out message))
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat("{0}\r\n{1}\r\n", EditorController.ResourceService.GetString("CertifyError"), message);
                        MessageBox.Show(this.SafeController.MyGraphView, sb.ToString(), this.safeController.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    else
                    {
                        this.SetSafeNetworkState(SafeNetworkState.Certified, false);
                    }
                }
                else
                {
                    if (DialogResult.Yes == MessageBox.Show(this.SafeController.MyView, this.SafeController.ResourceService.GetString("CertifyAsking"), this.safeController.GetProductName(), MessageBoxButtons.YesNo))
                    {
                        this.SetSafeNetworkState(SafeNetworkState.Locked, false);
                    }
                }

                this.safeController.MyView.Invalidate();
            }
        }

        /// <summary>
        /// Works only in Edit view mode, and each click moves one step along the cycle open,
        /// locked, certified, open. A locked network is certified if the pre-certify test passes.
        /// If the test fails, the user is offered the UnlockQuestion, and Yes makes the network
        /// editable. A certified network becomes editable after a Yes to CertifyAsking.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions")]
        private void button_Release(object sender, GoInputEventArgs e)
        {
            if (this.SafeController.ViewMode == ViewMode.Edit)
            {
                if (this.Locked)
                {
                    if (this.Certified)
                    {
                        if (DialogResult.Yes == MessageBox.Show(this.SafeController.MyView, this.SafeController.ResourceService.GetString("CertifyAsking"), this.safeController.GetProductName(), MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                        {
                            this.SetSafeNetworkState(SafeNetworkState.Editable, false);
                        }
                    }
                    else
                    {
                        string message;
                        if (!SafeController.TestSafeNetworkBeforeCertify(this.SafeNetworkData.ObjNumber, out message))
                        {
                            StringBuilder sb = new StringBuilder();
                            sb.AppendFormat("{0}\r\n{1}\r\n{2}\r\n", EditorController.ResourceService.GetString("CertifyError"), message, EditorController.ResourceService.GetString("UnlockQuestion"));
                            DialogResult dia = MessageBox.Show(this.SafeController.MyGraphView, sb.ToString(), this.safeController.GetProductName(), MessageBoxButtons.YesNo, MessageBoxIcon.Stop);
                            if (dia == DialogResult.Yes)
                            {
                                this.SetSafeNetworkState(SafeNetworkState.Editable, false);
                            }
                        }
                        else
                        {
                            this.SetSafeNetworkState(SafeNetworkState.Certified, false);
                        }
                    }
                }
                else
                {
                    this.SetSafeNetworkState(SafeNetworkState.Locked, false);
                }

                this.safeController.MyView.Invalidate();
            }
        }

        /// <summary>
        /// Intentionally empty; all button handling happens on release.
        /// </summary>
        private void button_Press(object sender, GoInputEventArgs e)
        {
        }

        /// <summary>
        /// Gets or sets Bounds
        /// </summary>
        public override RectangleF Bounds
        {
            get
            {
                return base.Bounds;
            }

            set
            {
                // The data size is read from the surrounding rectangle after the base assignment;
                // for example, 800 by 100 with both line sizes 5 gives Width 160 and Height 20.
                base.Bounds = value;
                // Width is divided by the line grid width and height by the line grid height,
                // matching how the surrounding rectangle is built.
                this.SafeNetworkData.Width = this.surroundingRect.Width / this.SafeController.LineGridWidth;
                this.SafeNetworkData.Height = this.surroundingRect.Height / this.SafeController.LineGridHeight;
            }
        }

        /// <summary>
        /// Computes the location and size of this safe network object.
        /// </summary>
        /// <returns>Bounds</returns>
        protected override RectangleF ComputeBounds()
        { 
            // Using only the surrounding rectangle keeps the labels and the button from widening
            // the node's bounds.
            return this.surroundingRect.Bounds;
        }
        #endregion Gets / Sets

        /// <summary>
        /// For location changes, only the data's Left and Top are written here, from the stored
        /// point in grid lines. For name changes, the stored name is written back unless it is
        /// null. All other hints go to the base.
        /// </summary>
        public override void ChangeValue(GoChangedEventArgs e, bool undo)
        {
            if (e != null)
            {
                switch (e.SubHint)
                {
                    case GraphicNode.ChangedLocation:
                        PointF newLocation = (PointF)e.GetValue(undo);
                        this.SafeNetworkData.Left = (float)Math.Round(newLocation.X / this.SafeController.LineGridWidth);
                        this.SafeNetworkData.Top = (float)Math.Round(newLocation.Y / this.SafeController.LineGridHeight);
                        break;

                    case GraphicNode.ChangedSafeNetworkText:
                        string text = (string)e.GetValue(undo);
                        if (text != null)
                        {
                            this.SafeNetworkData.SafeNetworkName = text;
                        }

                        break;

                    default:
                        base.ChangeValue(e, undo);
                        break;
                }
            }
        }
    }
}
