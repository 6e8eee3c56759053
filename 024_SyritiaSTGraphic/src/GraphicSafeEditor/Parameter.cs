namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Windows.Forms;
    using Syritia.ST.Graphic.GraphicEditorBase;
    using Syritia.GraphicData;
    using Syritia.GraphicData.Internal;
    using Northwoods.Go;

    /// <summary>The parameter class implements the graphical representation of the different types of parameters.
    /// This class is derived from Node, because a property dialog should be shown.
    /// </summary>
    [Serializable]
    internal class Parameter : GraphicNode
    {
        /// <summary>
        /// 
        /// </summary>
        [NonSerialized()]
        private FunctionBlock parentFB;
        /// <summary>
        /// 
        /// </summary>
        private SafeConnectionPoint connectionLeft;
        /// <summary>
        /// 
        /// </summary>
        private SafeConnectionPoint connectionRight;
        /// <summary>
        /// 
        /// </summary>
        private bool parameterMovedForOnline;
        /// <summary>
        /// 
        /// </summary>
        private ObjectText text;
        /// <summary>
        /// 
        /// </summary>
        private GoRectangle rect;

        /// <summary>
        /// 
        /// </summary>
        private ObjectText onlineText;

        /// <summary>Initializes a new instance of the Parameter class.</summary>
        /// <param name="controller">The Editor.</param>
        /// <param name="iSafeParameter">The IGraphicSafeParameter data.</param>
        /// <param name="fbParent">The corresponding Function Block.</param>
        internal Parameter(SafeEditorController controller, IGraphicSafeParameter iSafeParameter, FunctionBlock fbParent)
            : base(iSafeParameter, controller)
        {
            IBase = iSafeParameter;
            this.parentFB = fbParent;
        }

        /// <summary>Gets the name of the parameter.</summary>
        internal ObjectText ParameterName
        {
            get { return this.text; }
        }

        // The node's text is its name label, as the data validation reads it.
        public override string Text { get { return this.text == null ? null : this.text.Text; } }

        /// <summary>Gets the rectangle.</summary>
        internal GoRectangle Rectangle
        {
            get { return this.rect; }
        }

        /// <summary>Gets or sets the left connection point.</summary>
        internal SafeConnectionPoint ConnectionLeft
        {
            get { return this.connectionLeft; }
            set { this.connectionLeft = value; }
        }

        /// <summary>Gets or sets the right connection point.</summary>
        internal SafeConnectionPoint ConnectionRight
        {
            get { return this.connectionRight; }
            set { this.connectionRight = value; }
        }

        /// <summary>
        /// Designates the new size of the frame.
        /// </summary>
        /// <param name="newSize">The new size in the form of a point.</param>
        internal void SetNewBodySize(float newSize)
        {
            // if parameter is connected on both sides than multiply new size by 2
            if (this.ParameterData.Connection == FPConnection.Both)
            {
                // A parameter connected on both sides spans twice the width of a single-sided one.
                newSize *= 2;
            }

            this.Rectangle.Width = newSize;

            // The width alone is not enough; the children are laid out again so that the
            // connection points and the name follow the new rectangle.
            this.ArrangeChildren();
        }

        /// <summary>Gets the Parameter Data</summary>
        internal IGraphicSafeParameter ParameterData
        {
            get { return this.IBase as IGraphicSafeParameter; }
        }

        /// <summary>Gets or sets the parent fb.</summary>
        internal FunctionBlock ParentFB
        {
            get { return this.parentFB; }
            set { this.parentFB = value; }
        }

        /// <summary>Gets or sets the position relative to the upper left corner.
        /// When setting the value, the value is rounded to whole shape grid units.
        ///
        /// Changing the property's value while dragging or resizing occurs has no effect
        ///    until dragging or resizing ends -- that is, when <see cref="M:Northwoods.Go.GoObject_DoneChanging(System.Object,System.EventArgs)" />
        ///    is called.
        ///
        /// Setting this property during either an individual
        ///    or a multiple <see cref="E:Northwoods.Go.GoObject.Changing" /> transaction defers the
        ///    undoing and sending of
        ///    the <see cref="E:Northwoods.Go.GoObject.Changed" /> events until the end of the transaction,
        ///    which is the final <see cref="E:Northwoods.Go.GoObject.Changed" /> event.
        ///    Outside of any transaction, setting this property generates the modification events immediately.
        ///
        /// <b>Position</b> and <see cref="P:Northwoods.Go.GoObject.Location" />
        ///    are identical for non-rotated objects; but, for example, for a rotated <see cref="T:Northwoods.Go.GoRectangle" />
        ///    they are different.
        /// </summary>
        public override PointF Location
        {
            get { return base.Location; }
            set
            {
                // Snap first so the grid coordinates stored below are whole cells; with a grid
                // width of 10, an X of 47 snaps to 50 and stores Left 5 rather than 4.7.
                base.Location = this.SafeController.FindNearestGridPoint(value);
                this.ParameterData.Left = this.Location.X / this.SafeController.LineGridWidth;
                this.ParameterData.Top = this.Location.Y / this.SafeController.LineGridHeight;
                // The node is then placed at the requested, unsnapped value, so the stored grid
                // coordinates and the drawn position can differ until the value lands on the grid.
                base.Location = value;
            }
        }
        /// <summary>Gets or sets the sides of the rectangle that determines the smallest axis-aligned rectangle
        ///    entirely enclosing this node and its
        ///    subnodes (ignoring child nodes, which are considered to be part of links).
        ///
        /// Changing the property's value while dragging or resizing occurs has no effect
        ///    until dragging or resizing ends -- that is, when <see cref="M:Northwoods.Go.GoObject_DoneChanging(System.Object,System.EventArgs)" />
        ///    is called.
        ///
        /// Setting this property during either an individual
        ///    or a multiple <see cref="E:Northwoods.Go.GoObject.Changing" /> transaction defers the
        ///    undoing and sending of
        ///    the <see cref="E:Northwoods.Go.GoObject.Changed" /> events until the end of the transaction,
        ///    which is the final <see cref="E:Northwoods.Go.GoObject.Changed" /> event.
        ///    Outside of any transaction, setting this property generates the modification events immediately.
        /// </summary>
        public override RectangleF Bounds
        {
            get { return base.Bounds; }
            set
            {
                base.Bounds = value;
                this.SetBoundsToData();
            }
        }

        /// <summary>Gets the connection point.</summary>
        internal Point LeftGridConnectionPoint
        {
            get
            {
                // The row is taken from the vertical centre of the rectangle. With Top 20, Bottom
                // 40 and a grid height of 10, the row is 60 / 20 = 3.
                Point point = new Point(Convert.ToInt32(Rectangle.Left / this.SafeController.LineGridWidth), Convert.ToInt32((Rectangle.Top + Rectangle.Bottom) / (2 * this.SafeController.LineGridHeight)));
                return point;
            }
        }

        /// <summary>Gets the right connection point.</summary>
        internal Point RightGridConnectionPoint
        {
            get
            {
                Point point = new Point(Convert.ToInt32(Rectangle.Right / this.SafeController.LineGridWidth), Convert.ToInt32((Rectangle.Top + Rectangle.Bottom) / (2 * this.SafeController.LineGridHeight)));
                return point;
            }
        }

        /// <summary>
        /// Initializes the copied object.
        /// </summary>
        /// <param name="newObj">The new obj.</param>
        internal override void InitCopiedObject(GraphicNodeBase newObj)
        {
            Parameter newParameter = newObj as Parameter;
            if (newParameter != null)
            {
                // init base object
                if (this.SafeController.CopyAction == CopyAction.TemporaryPrintCopy)
                {
                    newParameter.IBase = GraphicManager.CreateFootlooseGraphicObject(typeof(IGraphicSafeParameter)) as IGraphicSafeParameter;
                    if (newParameter.IBase != null)
                    {
                        newParameter.IBase.ObjNumber = this.ObjectNumber;
                        newParameter.IBase.ChildList.AddRange(this.IBase.ChildList);
                        newParameter.IBase.Parent = this.IBase.Parent;
                    }

                    // add footloose object for print
                    if (this.SafeController.PrintObjectTable != null)
                    {
                        // Print copies are registered by object number, so a second print copy of
                        // the same object number reaches this Add again.
                        this.SafeController.PrintObjectTable.Add(this.ObjectNumber, newParameter);
                    }
                }
                else if (this.SafeController.CopyAction == CopyAction.TemporaryHardCopy)
                {
                    // A hard copy also keeps the network number but does not take over the
                    // children list.
                    newParameter.IBase = GraphicManager.CreateFootlooseGraphicObject(typeof(IGraphicSafeParameter)) as IGraphicSafeParameter;
                    if (newParameter.IBase != null)
                    {
                        newParameter.IBase.ObjNumber = this.ObjectNumber;
                        newParameter.IBase.NetworkNumber = this.NetworkNumber;
                        newParameter.IBase.Parent = this.ParameterData.Parent;
                    }
                }
                else
                {
                    // create new node
                    newParameter.IBase = this.SafeController.MyGraphView.MyGraphicData.CreateGraphicObject(typeof(IGraphicSafeParameter)) as IGraphicSafeParameter;
                }

                // The base initialisation runs only after IBase has been replaced, so that it
                // works on the new data object instead of the source's data.
                base.InitCopiedObject(newObj);

                // read printdata
                newParameter.ReadClipboardData(this.ClipboardData);

                // init parameterdata
                newParameter.ParameterData.Connection = this.ClipboardData.Connection;
                newParameter.ParameterData.AbleToDuplicate = this.ClipboardData.AbleToDuplicate;
                newParameter.ParameterData.MinNumberOfFP = this.ClipboardData.MinNumberOfFP;
                newParameter.ParameterData.FullName = this.ClipboardData.FullName;
                newParameter.ParameterData.ShortName = this.ClipboardData.ShortName;
                newParameter.ParameterData.Hide = this.ClipboardData.Hide;
                newParameter.ParameterData.DiagnoseFlag = this.ClipboardData.DiagFlag;
                newParameter.ParameterData.ErrorFlag = this.ClipboardData.ErrorFlag;
                newParameter.ParameterData.Constant = this.ClipboardData.Constant;
                newParameter.ParameterData.CurrentValue = this.ClipboardData.CurrentValue;
                newParameter.ParameterData.DataType = this.ClipboardData.DataType;
                newParameter.ParameterData.HideContactArea = this.ClipboardData.HideContactArea;
                newParameter.ParameterData.NameVisible = this.ClipboardData.NameVisible;
                newParameter.ParameterData.Edge = this.ClipboardData.Edge;

                // init connections
                if (newParameter.connectionLeft != null)
                {
                    newParameter.connectionLeft.SafeController = this.SafeController;
                }

                if (newParameter.connectionRight != null)
                {
                    newParameter.connectionRight.SafeController = this.SafeController;
                }
            }
        }

        /// <summary>Copies the object.</summary>
        /// <param name="env">The Dictionary where the left point belongs to, is a copy of the right point.</param>
        /// <returns>Returns a copy of the Parameter</returns>
        public override GoObject CopyObject(GoCopyDictionary env)
        {
            Parameter newParameter = base.CopyObject(env) as Parameter;

            if (newParameter != null)
            {
                // On a paste the clipboard data already holds the source values, so it is refilled
                // from the live data only for the other copy actions.
                if (this.EditorController.CopyAction != CopyAction.PasteFromClipboard)
                {
                    // change print data, if not a simple copy
                    newParameter.ClipboardData.Connection = this.ParameterData.Connection;
                    newParameter.ClipboardData.AbleToDuplicate = this.ParameterData.AbleToDuplicate;
                    newParameter.ClipboardData.MinNumberOfFP = this.ParameterData.MinNumberOfFP;
                    newParameter.ClipboardData.FullName = this.ParameterData.FullName;
                    newParameter.ClipboardData.ShortName = this.ParameterData.ShortName;
                    newParameter.ClipboardData.Hide = this.ParameterData.Hide;
                    newParameter.ClipboardData.DiagFlag = this.ParameterData.DiagnoseFlag;
                    newParameter.ClipboardData.ErrorFlag = this.ParameterData.ErrorFlag;
                    newParameter.ClipboardData.Constant = this.ParameterData.Constant;
                    newParameter.ClipboardData.CurrentValue = this.ParameterData.CurrentValue;
                    newParameter.ClipboardData.DataType = this.ParameterData.DataType;
                    newParameter.ClipboardData.HideContactArea = this.ParameterData.HideContactArea;
                    newParameter.ClipboardData.NameVisible = this.ParameterData.NameVisible;
                    newParameter.ClipboardData.Edge = this.ParameterData.Edge;
                }

                // Only these copy actions rebuild the data object; any other copy keeps the data
                // reference that the base copy produced.
                if (this.SafeController.CopyAction == CopyAction.DragDropCopy ||
                    this.SafeController.CopyAction == CopyAction.PasteFromClipboard ||
                    this.SafeController.CopyAction == CopyAction.TemporaryPrintCopy ||
                    this.EditorController.CopyAction == CopyAction.TemporaryHardCopy)
                {
                    this.InitCopiedObject(newParameter);
                }

                // The parent block is not serialized, so it is restored from the group the copy
                // now sits in.
                newParameter.parentFB = newParameter.Parent as FunctionBlock;
            }

            return newParameter;
        }

        /// <summary>Copies the children.</summary>
        /// <param name="newgroup">The new parameter.</param>
        /// <param name="env">The GoCopyDictionary.</param>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        protected override void CopyChildren(GoGroup newgroup, GoCopyDictionary env)
        {
            // COPY THE CHILD ELEMENTS
            GoObject child, newobj;
            Parameter newparameter;

            GoGroupEnumerator ge = this.GetEnumerator();
            GoGroupEnumerator enumerator = ge.GetEnumerator();
            while (enumerator.MoveNext())
            {
                child = (GoObject)enumerator.Current;
                newobj = env.Copy(child);
                newgroup.Add(newobj);
                // The new group has to be a Parameter; any other type would make newparameter null
                // and fail on the assignments below.
                newparameter = newgroup as Parameter;
                // Each cached child reference is pointed at its copy; without this the new
                // parameter would still hold the source's connection points, text and rectangle.
                if (child == this.ConnectionLeft)
                {
                    newparameter.ConnectionLeft = newobj as SafeConnectionPoint;
                }
                else if (child == this.connectionRight)
                {
                    newparameter.connectionRight = newobj as SafeConnectionPoint;
                }
                else if (child == this.text)
                {
                    newparameter.text = newobj as ObjectText;
                }
                else if (child == this.onlineText)
                {
                    newparameter.onlineText = newobj as ObjectText;
                }
                else if (child == this.rect)
                {
                    newparameter.rect = newobj as GoRectangle;
                }
            }
        }

        /// <summary>Model was changed so that it could not be apparent which direction.
        /// Parameter always on a straight line.</summary>
        /// <param name="view">The view where the Parameter lies.</param>
        /// <param name="origLoc">The original location.</param>
        /// <param name="newLoc">The new location.</param>
        public override void DoMove(GoView view, PointF origLoc, PointF newLoc)
        {
            // Forcing X back to its original value keeps the parameter in its column, so a drag
            // can only change its vertical position.
            newLoc.X = origLoc.X;
            base.DoMove(view, origLoc, newLoc);
        }


        /// <summary>Updates the connection points.</summary>
        internal override void UpdateConnectionPoints()
        {
            // connection point left
            if (this.ConnectionLeft != null &&
                this.ParameterData.Connection == FPConnection.Left)
            {
                this.ConnectionLeft.SetType(ConnectionPointType.Square, false, GraphicDirection.Left, 0);
                this.ConnectionLeft.Position = new PointF(this.Rectangle.Bounds.Left, this.Rectangle.Bounds.Top + (this.Rectangle.Height / 2 - this.ConnectionLeft.PointHeight / 2));
            }
        }

        /// <summary>Determines whether this node is a connection point and returns the connection point
        /// for the specified coordinates.
        /// </summary>
        /// <param name="testPoint">A testpoint which should be tested.</param>
        /// <param name="connectionPoint">Out: The found connection point.</param>
        /// <param name="dir">Out: The direction of the connection point.</param>
        /// <param name="objNumber">Out: The number of the parameter, if the parameter is of type input.</param>
        /// <param name="conPointHit">Out: Has the connectionpoint been hit.</param>
        /// <returns>True when connection point is found</returns>
        internal override bool GetConnectionPoint(PointF testPoint, out PointF connectionPoint, out byte dir, ref long objNumber, out bool conPointHit)
        {
            conPointHit = false;

            // While the contact area is hidden, no connection point can be hit or linked.
            if (this.ParameterData.HideContactArea)
            {
                connectionPoint = new PointF(0, 0);
                dir = 0;
                return false;
            }

            if (this.connectionLeft != null && this.connectionLeft.TestPointForPossibleConnection(testPoint))
            {
                conPointHit = true;
                // A left input that already has a predecessor is reported as hit but gives no
                // connection, so each input takes at most one incoming link.
                if (this.ParameterData.PredecessorList.Count == 0)
                {
                    objNumber = this.ObjectNumber;
                    connectionPoint = this.connectionLeft.GetConnectionPoint();
                    dir = this.LeftLinkDirection;
                    return true;
                }
            }

            // The right output is tested even when the left point was hit but already occupied,
            // and it accepts any number of links.
            if (this.connectionRight != null && this.connectionRight.TestPointForPossibleConnection(testPoint))
            {
                conPointHit = true;
                objNumber = this.ObjectNumber;
                connectionPoint = this.connectionRight.GetConnectionPoint();
                dir = this.RightLinkDirection;
                return true;
            }

            connectionPoint = new PointF(0, 0);
            dir = 0;
            return false;
        }

        /// <summary>Gets the left connection point in the coordinates of the line grid..</summary>
        /// <param name="connectionPoint">The coordinates of the left connection point.</param>
        /// <param name="type">The link type of the connection point.</param>
        /// <returns>Returns whether this instance is a connection point and if so, returns the
        ///    grid coordinates relative to the lower left corner of the left connection point.
        /// </returns>
        internal override bool GetLeftGridCoordinatesConnectionPoint(out Point connectionPoint, out LinkType type)
        {
            type = LinkType.In;

            if (this.connectionLeft != null)
            {
                connectionPoint = this.connectionLeft.GetLineGridConnectionPoint();
                return true;
            }
            else
            {
                connectionPoint = new Point(0, 0);
                return false;
            }
        }

        /// <summary>Gets the right connection point in the coordinates of the line grid.</summary>
        /// <param name="connectionPoint">The right connection point in the line grid.</param>
        /// <param name="type">The type of the link.</param>
        /// <returns>Returns whether this instance is a connection point and if so, returns the
        ///    grid coordinates relative to the lower left corner of the right connection point.
        /// </returns>
        internal override bool GetRightGridCoordinatesConnectionPoint(out Point connectionPoint, out LinkType type)
        {
            type = LinkType.Out;

            if (this.connectionRight != null)
            {
                connectionPoint = this.connectionRight.GetLineGridConnectionPoint();
                return true;
            }
            else
            {
                connectionPoint = new Point(0, 0);
                return false;
            }
        }

        /// <summary>Repaints all parts.</summary>
        internal override void Repaint()
        {
            this.SetOnlineColor(this.onlineValue);

            // set frame pen
            if (this.rect != null)
            {
                this.rect.Pen = (Pen)(this.SafeController.EditorProperties.ParameterFrame ? this.SafeController.SafeDrawingManager.FramePen : this.SafeController.SafeDrawingManager.TransparentPen);
            }

            object o;
            SafeConnectionPoint c;
            GoGroupEnumerator ge = this.GetEnumerator();
            while (ge.MoveNext())
            {
                o = ge.Current;
                c = o as SafeConnectionPoint;
                if (c != null)
                {
                    c.Repaint();
                }
            }
        }

        /// <summary>Executed when clicked with the right mouse button. Open a Contextmenu.</summary>
        /// <param name="evt">The input event args.</param>
        /// <param name="view">The view.</param>
        /// <returns>Returns whether the Contextmenu has been opened</returns>
        public override bool OnContextClick(GoInputEventArgs evt, GoView view)
        {
            if (view is GraphView)
            {
                // No context menu is offered while online; returning true also keeps the base
                // class from showing its own menu.
                if (this.SafeController.OnlineActive)
                {
                    return true;
                }

                if (this.EditorController.ViewMode == ViewMode.Edit)
                {
                    GoContextMenu menu = new GoContextMenu(view);

                    // Add and remove entries appear only on parameters that can be duplicated. The
                    // parent block decides whether each entry is enabled.
                    if (((IGraphicParameter)this.ParameterData).AbleToDuplicate)
                    {
                        MenuItem duplicateFPMenuItem = new MenuItem();
                        duplicateFPMenuItem.Text = this.SafeController.ResourceService.GetString("New_Input");
                        duplicateFPMenuItem.Checked = false;
                        duplicateFPMenuItem.Enabled = this.ParentFB.AddInputParameterPossible;
                        duplicateFPMenuItem.Click += new EventHandler(this.DuplicateFPMenuItem_Click);
                        menu.MenuItems.Add(duplicateFPMenuItem);

                        MenuItem removeFPMenuItem = new MenuItem();
                        removeFPMenuItem.Text = this.SafeController.ResourceService.GetString("Remove_Input");
                        removeFPMenuItem.Checked = false;
                        removeFPMenuItem.Enabled = this.ParentFB.RemoveInputParameterPossible;
                        removeFPMenuItem.Click += new EventHandler(this.RemoveFPMenuItem_Click);
                        menu.MenuItems.Add(removeFPMenuItem);
                    }

                    menu.Show(view, evt.ViewPoint);

                    return true;
                }
            }

            return base.OnContextClick(evt, view);
        }

        /// <summary>Opens a force dialog by a double click event.</summary>
        /// <param name="evt">The input event arguments.</param>
        /// <param name="view">The view where the event occurs.</param>
        /// <returns>True when method from base class success</returns>
        public override bool OnDoubleClick(GoInputEventArgs evt, GoView view)
        {
            // Forcing is offered only online and only on parameters that belong to a block of type
            // Parameter.
            if (this.SafeController.OnlineActive && this.ParentFB.FunctionBlockData.BlockType == BlockType.Parameter)
            {
                this.SafeController.OpenForceDialog(this);
            }

            return base.OnDoubleClick(evt, view);
        }

        /// <summary>Executes the online monitoring.</summary>
        /// <param name="value">The current value.</param>
        /// <param name="forced">Indicates that the value is forced.</param>
        internal override void SetOnlineValue(object value, bool forced)
        {
            // This compares references, so a boxed value equal to the previous one still counts as
            // a change and is applied again.
            if (value == this.onlineValue)
            {
                return;
            }

            this.onlineValue = value;
            bool isValueBool = value is bool;

            // An error-flag parameter passes its Boolean value to the parent block as its error
            // state. Values that are not Boolean are ignored here.
            if (this.ParameterData.ErrorFlag && this.ParentFB != null)
            {
                if (isValueBool)
                {
                    this.ParentFB.OnlineErrorState = (bool)value;
                }
            }

            if (this.ParameterData.DiagnoseFlag)
            {
                string diagString = value as string;

                // set FB diagnose value
                if (this.ParentFB != null && diagString != null)
                {
                    bool force;
                    // When the diagnosis code shows a forced state, the block's diagnosis code is
                    // cleared. The tooltip text is still set from the resource lookup.
                    string diagCode = EditorUtils.ConvertDiagCode(diagString, out force);
                    string diagText = this.EditorController.ResourceService.GetString(this.ParentFB.FunctionBlockData.FBName + "_Diag_" + diagCode);
                    this.ParentFB.OnlineToolTipAddition = diagText;
                    this.ParentFB.DiagCode = force ? string.Empty : diagCode;
                }
            }

            // set online color
            this.SetOnlineColor(value);

            // set online value text
            if (this.onlineText != null)
            {
                // This calls ToString on the value, so a null value with a created online text
                // would throw here.
                this.onlineText.Text = value.ToString();

                this.ToolTipText = this.text.Text.ToString() + " : " + this.onlineText.Text;

                if (!isValueBool || this.SafeController.ShowBoolOnlineValueString)
                {
                    // The name moves by one grid row only once per online session. The move is
                    // undone when online mode is switched off.
                    if (!this.parameterMovedForOnline)
                    {
                        ////move parameter text
                        PointF newTextLocation = new PointF(this.text.Position.X, this.text.Position.Y);

                        // Left-connected names move down and all others move up, which leaves room
                        // for the value text above or below.
                        if (this.ParameterData.Connection != FPConnection.Left)
                        {
                            newTextLocation.Y -= this.EditorController.LineGridHeight;
                        }
                        else
                        {
                            newTextLocation.Y += this.EditorController.LineGridHeight;
                        }

                        this.text.Position = newTextLocation;
                        this.parameterMovedForOnline = true;
                    }

                    switch (this.ParameterData.Connection)
                    {
                        case FPConnection.Left:
                            // If the value text is wider than the space from the name to the right
                            // edge, it is right-aligned to the rectangle so it does not run
                            // outside.
                            if (this.onlineText.Width >= (this.Rectangle.Right - this.ParameterName.Position.X))
                            {
                                this.onlineText.Position = new PointF(this.Rectangle.Right - this.onlineText.Width, this.ParameterName.Position.Y - this.onlineText.Height);
                                this.onlineText.Right = (Right);
                                this.onlineText.Alignment = GoObject.TopRight;
                            }
                            else
                            {
                                this.onlineText.Position = new PointF(this.ParameterName.Position.X, this.ParameterName.Position.Y - this.onlineText.Height);
                                this.onlineText.Alignment = GoObject.TopLeft;
                            }

                            break;
                        case FPConnection.Right:
                            // In the same way, a value wider than the space from the left edge to
                            // the end of the name is left-aligned to the rectangle.
                            if (this.onlineText.Width >= (this.ParameterName.Right - this.Rectangle.Left))
                            {
                                this.onlineText.Position = new PointF(this.Rectangle.Position.X, this.ParameterName.Position.Y + this.onlineText.Height);
                                this.onlineText.Left = (Left);
                                this.onlineText.Alignment = GoObject.BottomLeft;
                            }
                            else
                            {
                                this.onlineText.Position = new PointF(this.ParameterName.Right - this.onlineText.Width, this.ParameterName.Position.Y + this.onlineText.Height);
                                this.onlineText.Alignment = GoObject.BottomRight;
                            }

                            break;
                        case FPConnection.Both:
                            this.onlineText.Position = new PointF(this.Rectangle.Position.X, this.Rectangle.Position.Y);
                            this.onlineText.Alignment = GoObject.MiddleBottom;
                            break;
                    }

                    // The online text is created outside the group and is inserted only once, at
                    // the first value that is shown.
                    if (!this.Contains(this.onlineText))
                    {
                        this.InsertAfter(null, this.onlineText);
                    }

                    this.onlineText.Visible = true;

                    // Boolean values are shown by colour alone unless the option to show the text
                    // is set.
                    if (isValueBool && !this.SafeController.ShowBoolOnlineValueString)
                    {
                        this.onlineText.Visible = false;
                    }
                }
            }
        }

        /// <summary>Online switch.</summary>
        /// <param name="on">If true, then the online mode is switched on, otherwise it is switched off.</param>
        internal override void SwitchOnlineOnOff(bool on)
        {
            if (on && !this.isOnline)
            {
                this.isOnline = true;

                // Each switch to online creates a new value text. It is added to the group only
                // when the first value is shown.
                this.onlineText = new SafeObjectText();
                this.onlineText.FontSize = 7f;
                this.onlineText.Selectable = false;
                this.onlineText.Alignment = GoObject.MiddleBottom;
                this.onlineText.AutoResizes = true;
                this.onlineText.AutoRescales = false;
                this.onlineText.Wrapping = false;
                this.onlineText.Editable = false;
                this.onlineText.Visible = false;
                this.onlineText.TransparentBackground = true;
                this.onlineText.Bordered = false;

                // set vertical position of onlinetext
                switch (this.ParameterData.Connection)
                {
                    case FPConnection.Left:
                        this.onlineText.Right = Right;
                        this.onlineText.Alignment = GoObject.TopRight;
                        break;
                    case FPConnection.Right:
                        this.onlineText.Position = new PointF(this.Rectangle.Position.X, this.Rectangle.Bottom - this.onlineText.Height);
                        this.onlineText.Left = (Left);
                        this.onlineText.Alignment = GoObject.BottomLeft;
                        break;
                    case FPConnection.Both:
                        this.onlineText.Position = new PointF(this.Rectangle.Position.X, this.Rectangle.Position.Y);
                        this.onlineText.Alignment = GoObject.MiddleBottom;
                        break;
                    default:
                        break;
                }
            }
            else if (!on && this.isOnline)
            {
                this.isOnline = false;

                // The tooltip is rebuilt from the parent block because online mode had replaced it
                // with the name and value.
                this.ToolTipText = this.parentFB.GetTooltipForParameter(ParameterData.ShortName);

                this.text.TextColor = Color.Black;

                if (this.onlineText != null)
                {
                    this.onlineText.Remove();
                    this.onlineText = null;
                }

                this.text.TransparentBackground = true;

                ////move parameter text
                if (this.parameterMovedForOnline)
                {
                    PointF newTextLocation = new PointF(this.text.Position.X, this.text.Position.Y);

                    // This is the reverse of the move made when the first online value was shown,
                    // so the name returns to its offline row.
                    if (this.ParameterData.Connection != FPConnection.Left)
                    {
                        newTextLocation.Y += this.EditorController.LineGridHeight;
                    }
                    else
                    {
                        newTextLocation.Y -= this.EditorController.LineGridHeight;
                    }

                    this.text.Position = newTextLocation;
                    this.parameterMovedForOnline = false;
                }

                // Clearing the last value makes the next online session accept its first value
                // even when it equals the old one.
                this.onlineValue = null;
            }
        }

        /// <summary>Gets the tool tip.</summary>
        /// <param name="view">The view.</param>
        /// <returns>The string</returns>
        public override string GetToolTip(GoView view)
        {
            string toolTip = this.ToolTipText;

            if (this.SafeController.ShowObjNumber)
            {                
                StringBuilder tip = new StringBuilder();

                if (this.GetAllPredeccessors().Count > 0)
                {
                    foreach (long objectNumber in this.GetAllPredeccessors())
                    {
                        tip.AppendFormat("\n {0} <-- ", objectNumber);
                    }
                }

                if (this.GetAllSuccessors().Count > 0)
                {
                    foreach (long objectNumber in this.GetAllSuccessors())
                    {
                        tip.AppendFormat("\n --> {0}", objectNumber);
                    }
                }

                toolTip += tip.ToString();
            }

            return toolTip;
        }

        /// <summary>Sets the color of the online.</summary>
        /// <param name="value">The value.</param>
        private void SetOnlineColor(object value)
        {
            if (value is bool)
            {
                this.text.TransparentBackground = false;

                // The colour depends on the stored online value, not on the argument. When Repaint
                // passes the stored value, both are the same.
                if ((bool)this.onlineValue)
                {
                    this.text.BackgroundColor = this.SafeController.EditorProperties.OnlineTrueObjectColor;
                }
                else
                {
                    this.text.BackgroundColor = this.SafeController.EditorProperties.OnlineFalseObjectColor;
                }

                if (this.onlineText != null)
                {
                    if ((bool)this.onlineValue)
                    {
                        this.onlineText.TextColor = this.EditorController.EditorProperties.OnlineTrueObjectColor;
                    }
                    else
                    {
                        this.onlineText.TextColor = this.EditorController.EditorProperties.OnlineFalseObjectColor;
                    }
                }
            }
        }

        /// <summary>Sets the bounds of the object to the shapedata.</summary>
        internal override void SetBoundsToData()
        {
            if (this.SafeController != null)
            {
                if (this.ParameterData != null)
                {
                    // Rounding stores whole grid cells. With a grid width of 10, a left edge of 49
                    // is stored as 5.
                    this.ParameterData.Left = (float)Math.Round(Rectangle.Left / this.SafeController.LineGridWidth);
                    this.ParameterData.Top = (float)Math.Round(Rectangle.Top / this.SafeController.LineGridHeight);
                    this.ParameterData.Width = (float)Math.Round(Rectangle.Width / this.SafeController.LineGridWidth);
                    this.ParameterData.Height = (float)Math.Round(Rectangle.Height / this.SafeController.LineGridHeight);
                }
            }
        }

        /// <summary>Gets the connection point.</summary>
        /// <param name="area">The area.</param>
        /// <returns>Returns a SafeConnectionPoint</returns>
        internal SafeConnectionPoint GetConnectionPoint(RectangleF area)
        {
            // The left point is tested first; the right point is tested when the left one is
            // missing or not hit.
            if (this.ConnectionLeft != null)
            {
                if (EditorUtils.IntersectsRect(area, this.ConnectionLeft.Bounds))
                {
                    return this.ConnectionLeft;
                }
            }

            if (this.connectionRight != null)
            {
                if (EditorUtils.IntersectsRect(area, this.connectionRight.Bounds))
                {
                    return this.connectionRight;
                }
            }

            return null;
        }

        /// <summary>Creates a parameter.</summary>
        internal void Create()
        {
            // remove connections
            this.connectionLeft = null;
            // Both points are cleared first, so calling this again with a changed connection type
            // leaves no stale point behind.
            this.connectionRight = null;

            // create left or right connection points
            if ((this.ParameterData.Connection == FPConnection.Left) ||
                (this.ParameterData.Connection == FPConnection.Both))
            {
                this.connectionLeft = new SafeConnectionPoint(this.SafeController);
                this.connectionLeft.Init();
                this.connectionLeft.PointHeight = this.SafeController.AllConnectionPointHeight;
                this.connectionLeft.PointWidth = this.SafeController.AllConnectionPointWidth;
            }

            // create left or right connection points
            if ((this.ParameterData.Connection == FPConnection.Right) ||
                (this.ParameterData.Connection == FPConnection.Both))
            {
                this.connectionRight = new SafeConnectionPoint(this.SafeController);
                this.connectionRight.Init();
                this.connectionRight.PointHeight = this.SafeController.AllConnectionPointHeight;
                this.connectionRight.PointWidth = this.SafeController.AllConnectionPointWidth;
            }

            // if hidecontactarea make areas invisible
            if (this.ParameterData.HideContactArea)
            {
                if (this.connectionLeft != null)
                {
                    this.connectionLeft.Visible = false;
                }

                if (this.connectionRight != null)
                {
                    this.connectionRight.Visible = false;
                }
            }

            // create text
            this.text = new SafeObjectText();
            if (this.ParameterData.NameVisible)
            {
                this.text.Text = this.ParameterData.ShortName;
                this.text.Font = (Font)this.SafeController.EditorProperties.EditFont;
                // The name is two grid rows high, which matches the rectangle height set below.
                this.text.Height = this.SafeController.LineGridHeight * 2;
            }
            this.text.Selectable = false;
            this.text.Alignment = GoObject.MiddleLeft;
            this.text.AutoResizes = false;

            // create rectangle
            this.rect = new GoRectangle();
            this.rect.Selectable = false;
            this.rect.Brush = new SolidBrush(Color.Transparent);
            this.rect.Pen = (Pen)(this.SafeController.EditorProperties.ParameterFrame ? this.SafeController.SafeDrawingManager.FramePen : this.SafeController.SafeDrawingManager.TransparentPen);

            // set properties of node
            DragsNode = false;
            Copyable = false;
            Selectable = false;
            Resizable = false;
            Reshapable = false;
            Movable = false;

            // add objects to node
            this.Add(this.rect);
            this.Add(this.text);
            if (this.ConnectionLeft != null)
            {
                this.Add(this.ConnectionLeft);
            }

            if (this.connectionRight != null)
            {
                this.Add(this.connectionRight);
            }

            // set initial size of rect
            if ((this.ParameterData.Connection == FPConnection.Left) ||
                (this.ParameterData.Connection == FPConnection.Both))
            {
                // The width is rounded up to whole grid columns. For Both, the right-side block
                // below runs last and sets the final width.
                this.Rectangle.Width = this.SafeController.ExtendToLineGridWidthMultiple(this.ParameterName.Width + this.connectionLeft.PointWidth);
                this.Rectangle.Height = 2 * this.SafeController.LineGridHeight;
            }

            if ((this.ParameterData.Connection == FPConnection.Right) ||
                (this.ParameterData.Connection == FPConnection.Both))
            {
                this.Rectangle.Width = this.SafeController.ExtendToLineGridWidthMultiple(this.ParameterName.Width + this.connectionRight.PointWidth);
                this.Rectangle.Height = 2 * this.SafeController.LineGridHeight;
            }

            // add object number and network number text
            this.AddObjectNumber();
            this.AddNetworkNumber();
        }

        /// <summary>Rearranges the children.</summary>
        internal void ArrangeChildren()
        {
            const float IndentSize = 0;
            const float Distance = 0;

            // The height is always two grid rows, whatever size was set before.
            this.Rectangle.Height = 2 * this.SafeController.LineGridHeight;

            // correct parameterName if rect smaller
            if (this.Rectangle.Height < this.ParameterName.Height)
            {
                this.ParameterName.Height = this.Rectangle.Height;
            }

            // rearrange connectionpoints and text
            switch (this.ParameterData.Connection)
            {
                case FPConnection.Left:
                    // Only Left and Right are laid out here; parameters connected on both sides
                    // keep their current child positions.
                    this.ConnectionLeft.SetType(ConnectionPointType.Square, false, GraphicDirection.Left, IndentSize);
                    this.ConnectionLeft.Position = new PointF((this.rect.Bounds.Left - Distance), this.rect.Bounds.Top + ((this.rect.Height - this.ConnectionLeft.PointHeight) / 2));
                    // The name width leaves one and a half connection-point widths free, so the
                    // text does not overlap the square.
                    this.ParameterName.Width = this.Rectangle.Width - (this.ConnectionLeft.PointWidth * 1.5f);
                    this.ParameterName.Position = new PointF((float)(this.rect.Position.X + this.ConnectionLeft.PointWidth + 2), this.rect.Position.Y);
                    this.ParameterName.Alignment = GoObject.BottomLeft;
                    break;
                case FPConnection.Right:
                    this.ConnectionRight.SetType(ConnectionPointType.Square, false, GraphicDirection.Right, IndentSize);
                    this.ConnectionRight.Position = new PointF(this.rect.Bounds.Right - this.connectionRight.PointWidth, this.rect.Bounds.Top + (this.rect.Height - this.ConnectionRight.PointHeight) / 2);
                    this.ParameterName.Width = this.Rectangle.Width - (this.ConnectionRight.PointWidth * 1.5f);
                    this.ParameterName.Position = new PointF((float)(this.rect.Position.X + 2), this.rect.Position.Y);
                    this.ParameterName.Alignment = GoObject.BottomRight;
                    break;
                case FPConnection.Both:
                    break;
            }

            // rearange objecnumber text
            this.UpdateObjectNumberTextPostion();

            // rearange networknumber text
            this.UpdateNetworkNumberTextPostion();
        }

        /// <summary>
        /// Updates the object number text postion.
        /// </summary>
        private void UpdateObjectNumberTextPostion()
        {
            if (this.ParameterData != null)
            {
                if (null != this.ObjectNumberText)
                {
                    // Object number and network number are both placed at the rectangle's top left
                    // corner.
                    this.ObjectNumberText.Position = new PointF(this.rect.Position.X, this.rect.Position.Y);
                }
            }
        }

        /// <summary>
        /// Updates the network number text postion.
        /// </summary>
        private void UpdateNetworkNumberTextPostion()
        {
            if (this.ParameterData != null)
            {
                if (null != this.NetworkNumberText)
                {
                    this.NetworkNumberText.Position = new PointF(this.rect.Position.X, this.rect.Position.Y);
                }
            }
        }

        /// <summary>Removes the FP menu item_ click.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        private void RemoveFPMenuItem_Click(object sender, EventArgs e)
        {
            this.ParentFB.RemoveFormalParameter(this);
        }

        /// <summary>Duplicate the FP menu item_ click.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        private void DuplicateFPMenuItem_Click(object sender, EventArgs e)
        {
            this.ParentFB.DuplicateFP(this);
        }
    }
}
