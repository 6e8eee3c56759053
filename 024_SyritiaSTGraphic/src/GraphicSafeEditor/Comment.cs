/*
 * Shows a free-text comment in the safe graphic editor and keeps it in step with its
 * IGraphicComment data record. Create places the node from grid units and builds a SafeObjectText
 * child whose edit events close the undo transaction opened by EditComment. Copying fills
 * ClipboardData, then InitCopiedObject creates a new data record and rebuilds the text child.
 * ChangeValue replays undo and redo by writing values back into the data. Comments flagged as
 * signal descriptions take their text from the parent signal's info: they skip undo records for
 * text and size, and are refilled when moved or restored.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Syritia.GraphicData;
using Syritia.ST.Graphic.GraphicEditorBase;
using Northwoods.Go;

namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    [Serializable]
    class Comment : GraphicNode
    {
        [NonSerialized]
        private SafeObjectText text;

        public Comment(SafeEditorController controller, IGraphicComment IComment) : base(IComment, controller)
        {
            IBase = IComment;
        }

        internal void Create()
        {
            System.Drawing.PointF location;

            // CommentData stores grid units; position is grid units times LineGridWidth, e.g. Left
            // 3 with width 10 gives x 30. The vertical axis uses LineGridHeight, matching the
            // Location setter.
            location = new System.Drawing.PointF(CommentData.Left * EditorController.LineGridWidth, CommentData.Top * EditorController.LineGridHeight);
            Position = location;
            if (!SafeController.ActualSafeNetworkManager.DontSetNetworkNumbers)
            {
                // The network is found from the vertical position, so Position must be set before
                // this call.
                NetworkNumber = SafeController.ActualSafeNetworkManager.GetNetworkObjectNumberFromVertPos(this.Location.Y);
            }
            AutoRescales = true;
            Copyable = true;
            Selectable = true;
            Resizable = false;
            Reshapable = true;
            Movable = true;

            // The text child must be in the group before the number helpers run, since those
            // helpers also set up the text object.
            text = CreateNewText();
            
            Add(text);
            
            // add object and networknumbers (inits also the textobject)
            AddObjectNumber();
            AddNetworkNumber();
        }

        private SafeObjectText CreateNewText()
        {
            SafeObjectText newText;
            System.Text.StringBuilder temp;

            newText = new SafeObjectText();
            // The same comment text feeds both the tooltip and the visible text object.
            temp = new System.Text.StringBuilder(CommentData.Text);
            ToolTipText = temp.ToString();

            newText.AutoResizes = true;
            newText.Text = temp.ToString();
            // The text starts at the node's position, so Position must already be set from the
            // grid data.
            newText.Position = Position;
            newText.Multiline = true;
            newText.Wrapping = false;
            newText.Font = (System.Drawing.Font)CommentData.CommentFont;
            newText.TextColor = CommentData.CommentColor;
            newText.Bordered = CommentData.WithFrame;
            newText.TransparentBackground = true;
            newText.Clipping = false;
            newText.EditorStyle = GoTextEditorStyle.TextBox;
            newText.ResizesRealtime = true;
            newText.Selectable = false;
            newText.FixedEditorSize = false;
            // These handlers finish or abort the transaction started in EditComment; Clear
            // detaches them again.
            newText.EditAborted += new EventHandler(text_EditAborted);
            newText.EditFinished += new EventHandler(text_EditFinished);

            return newText;
        }

        public void EditComment(bool newComment)
        {
            // Nothing happens when the network manager refuses changes for this comment's network.
            if (SafeController.ActualSafeNetworkManager.IsChangeAllowed(NetworkNumber))
            {
                // When newComment is true, this method starts no transaction and leaves the node
                // visible.
                if (!newComment)
                {
                    // hide the text-object and start an transaction...
                    SafeController.MyView.StartTransaction();
                    Visible = false;
                }

                //start transaction
                text.DoBeginEdit(EditorController.MyView);
            }
        }

        /// <summary>
        /// A comment writes its grid position to the data in the Location setter, so bounds changes
        /// are not copied to the data here.
        /// </summary>
        internal override void SetBoundsToData()
        {
            // do nothing
        }

        /// <summary>
        /// Builds a fresh data record for a copied comment according to the current copy mode, then
        /// fills it from ClipboardData.
        /// </summary>
        internal override void InitCopiedObject(GraphicNodeBase newObj)
        {
            Comment comment;
            
            comment = newObj as Comment;
            if (comment != null)
            {
                // init new object
                // create a new objecttype depends on the copy mode
                if (SafeController.CopyAction == CopyAction.TemporaryPrintCopy)
                {
                    // A print copy gets a record outside the normal graphic data that keeps this
                    // object's number, children and parent. It is registered in PrintObjectTable
                    // under that number.
                    comment.IBase = GraphicManager.CreateFootlooseGraphicObject(typeof (IGraphicComment)) as IGraphicComment;
                    if (comment.IBase != null)
                    {
                        comment.IBase.ObjNumber = this.ObjectNumber;
                        comment.IBase.ChildList.AddRange(this.IBase.ChildList);
                        comment.IBase.Parent = this.IBase.Parent;
                    }
                    
                    // Fill ObjTable after the init objnumber
                    if (SafeController.PrintObjectTable != null)
                    {
                        SafeController.PrintObjectTable.Add(this.ObjectNumber, comment);
                    }
                }
                else if (SafeController.CopyAction == CopyAction.TemporaryHardCopy)
                {
                    // A hard copy gets a record outside the normal graphic data that carries the
                    // object and network numbers and the grid geometry of the source.
                    comment.IBase = GraphicManager.CreateFootlooseGraphicObject(typeof (IGraphicComment)) as IGraphicComment;
                    if (comment.IBase != null)
                    {
                        comment.IBase.ObjNumber = this.ObjectNumber;
                        comment.IBase.NetworkNumber = this.NetworkNumber;
                        comment.IBase.Top = this.CommentData.Top;
                        comment.IBase.Left = this.CommentData.Left;
                        comment.IBase.Height = this.CommentData.Height;
                        comment.IBase.Width = this.CommentData.Width;
                    }
                }
                else
                {
                    // Every other copy mode creates a normal object in the view's graphic data.
                    comment.IBase = SafeController.MyGraphView.MyGraphicData.CreateGraphicObject(typeof(IGraphicComment)) as IGraphicComment;
                }
                
                // copy standard properties
                base.InitCopiedObject(newObj);
                
                // copy clipboard data
                comment.ReadClipboardData(ClipboardData);
                
                // copy special properties
                comment.CommentData.Text = ClipboardData.CommentText;
                comment.CommentData.Parent = ClipboardData.ParentObjectNumber;
                comment.CommentData.WithFrame = ClipboardData.Frame;
                // A new Font is built from family, size and style, so the copy does not share the
                // clipboard's Font object.
                comment.CommentData.CommentFont = new System.Drawing.Font(ClipboardData.Font.FontFamily, ClipboardData.Font.SizeInPoints, ClipboardData.Font.Style);
                comment.CommentData.CommentColor = ClipboardData.TextColor;
            }
        }

        /// <summary>
        /// Copies the node, fills ClipboardData from this comment's data, and for drag-drop, paste,
        /// print and hard copies builds a new data record and a new text child.
        /// </summary>
        public override GoObject CopyObject(GoCopyDictionary env)
        {
            Comment copy; 

            // copy object
            copy = (Comment)base.CopyObject(env);

            // fill clipboard data
            if (SafeController.CopyAction != CopyAction.PasteFromClipboard)
            {
                copy.ClipboardData.CommentText = CommentData.Text;
                copy.ClipboardData.ParentObjectNumber = copy.CommentData.Parent;
                copy.ClipboardData.Frame = CommentData.WithFrame;
                copy.ClipboardData.Font = CommentData.CommentFont;
                copy.ClipboardData.TextColor = CommentData.CommentColor;
            }

            // special copy actions
            if (SafeController.CopyAction == CopyAction.DragDropCopy ||
                SafeController.CopyAction == CopyAction.PasteFromClipboard ||
                SafeController.CopyAction == CopyAction.TemporaryPrintCopy ||
                EditorController.CopyAction == CopyAction.TemporaryHardCopy)
            {
                GoObject[] array;
                
                array = copy.CopyArray();
                foreach (GoObject child in array)
                {
                    // Object number text children are removed here, so the number helpers can add
                    // fresh ones for the new object number.
                    if (child as SafeObjectText != null && ((SafeObjectText) child).TextType == ObjectTextType.ObjNumberText)
                    {
                        copy.Remove(child);
                    }
                }

                // copy all info, init a new text-object and clone the text
                InitCopiedObject(copy);
                // CopyChildren copies nothing, so the text child is built again from the copied
                // data.
                copy.text = copy.CreateNewText();
                copy.Add(copy.text);
            }

            return copy;
        }

        /// <summary>
        /// Detaching with new delegates works because delegate equality compares the target and the
        /// method.
        /// </summary>
        public override void Clear()
        {
            text.EditAborted -= new EventHandler(text_EditAborted);
            text.EditFinished -= new EventHandler(text_EditFinished);

            base.Clear();
        }

        public override bool OnDoubleClick(GoInputEventArgs evt, GoView view)
        {
            // Signal descriptions open the signal info in any view mode; other comments become
            // editable only in Edit mode.
            if (CommentData.IsSignalDescription)
            {
                // open signal information
                OpenSignalInfo();
            }
            else if (SafeController.ViewMode == ViewMode.Edit)
            {
                EditComment(false);
            }

            return base.OnDoubleClick(evt, view);
        }

        internal void OpenSignalInfo()
        {
            // resolve parent signal
            Signal parentSignal;

            // A Parent of 0 means no parent. Otherwise the parent node is looked up by object
            // number and used only if it is a Signal.
            if (CommentData.IsSignalDescription && CommentData.Parent != 0L)
            {
                parentSignal = SafeController.GetGraphicNode(CommentData.Parent) as Signal;
                if (parentSignal != null)
                {
                    SafeController.GeInfoPurchaser.OpenSignalInfo(parentSignal.SignalName);
                }

            }
        }

        /// <summary>
        /// Deliberately empty, so the base copy brings over no children of the group.
        /// </summary>
        protected override void CopyChildren(GoGroup newgroup, GoCopyDictionary env)
        {
            // the text object of a copied comment is recreated in CopyObject
        }

        public override void ChangeValue(GoChangedEventArgs e, bool undo)
        {
            string changedText;

            if (e != null)
            {
                switch (e.SubHint)
                {
                    case 10003:
                        // location
                        System.Drawing.PointF value;
                        // The value is written to Left and Top without any grid conversion, and
                        // the node itself is not moved in this case.
                        value = (System.Drawing.PointF)e.GetValue(undo);
                        CommentData.Left = value.X;
                        CommentData.Top = value.Y;
                        break;
                    case 10004:
                        // update text in signaltext is handled different than all others
                        if (!CommentData.IsSignalDescription)
                        {
                            // Signal descriptions ignore text undo and redo, because their text is
                            // rebuilt from signal info.
                            CommentData.Text = e.GetValue(undo).ToString();
                            ToolTipText = CommentData.Text;
                        }
                        break;
                    case 10006:
                        // comment font
                        System.ComponentModel.TypeConverter converter;

                        // The font arrives as a string and is turned back into a Font by the
                        // standard Font TypeConverter. The CommentFont setter then updates both
                        // the text child and the data.
                        converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(System.Drawing.Font));
                        CommentFont = (System.Drawing.Font)converter.ConvertFromString((string)e.GetValue(undo));
                        break;
                    case 10007:
                        // comment color
                        CommentColor = (System.Drawing.Color)e.GetValue(undo);
                        break;
                    case 10008:
                        // comment frame
                        CommentFrame = (bool)e.GetValue(undo);
                        break;
                    case ChangedBounds:
                        // update bounds info is handled differend
                        if (CommentData.IsSignalDescription)
                        {
                            System.Drawing.RectangleF newBounds;

                            // For a signal description, only the position of the recorded
                            // rectangle is used, and the current size is kept. Undo recording is
                            // switched off around the assignment, so no new undo entry is created.
                            newBounds = e.GetRect(undo);
                            // set bounds try to set it to full size
                            newBounds.Width = Bounds.Width;
                            newBounds.Height = Bounds.Height;
                            SkipsUndoManager = true;
                            Bounds = newBounds;
                            SkipsUndoManager = false;
                        }
                        else
                        {
                            // use the standard
                            base.ChangeValue(e, undo);
                        }
                        break;
                    case 10010:
                        // deleted
                        int deleted;
                        // A value of 1 means deleted and any other value means not deleted.
                        deleted = e.GetInt(undo);
                        IBase.Deleted = deleted == 1;

                        // this is for deactivating the signal... non user changes are very critical!
                        if (CommentData.IsSignalDescription && !IBase.Deleted)
                        {
                            // this is for undo and redo
                            Signal parentSignal;

                            if (CommentData.Parent != 0L)
                            {
                                parentSignal = SafeController.GetGraphicNode(CommentData.Parent) as Signal;
                                if (parentSignal != null)
                                {
                                    changedText = SafeController.VarDataInfoPurchaser.GetSignalInfo(parentSignal.SignalData.SignalName);
                                    if (!string.IsNullOrEmpty(changedText))
                                    {
                                        // format signalinfo and display the signal info
                                        Text = SafeController.FormatSignalInfoText(this, changedText);
                                        CommentData.Text = Text;
                                    }
                                    else
                                    {
                                        // if not possible reactivate the info control
                                        IBase.Deleted = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // for all non signalinfo texts
                            base.ChangeValue(e, undo);
                        }
                        break;
                    default:
                        // do just the standard
                        base.ChangeValue(e, undo);
                        break;
                }
            }
        }

        #region public and private properties

        public override bool Movable
        {
            get
            {
                // Moving needs both the node's own flag and the network manager's permission for
                // its network.
                return base.Movable && SafeController.ActualSafeNetworkManager.IsMoveAllowed(IBase.NetworkNumber);
            }
            set
            {
                base.Movable = value;
            }
        }

        public override bool Selectable
        {
            get
            {
                // Selection is also limited by the network manager for the comment's network
                // number.
                return base.Selectable && SafeController.ActualSafeNetworkManager.IsSelectAllowed(IBase.NetworkNumber);
            }
            set
            {
                base.Selectable = value;
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SafeObjectText TextObject
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // if it is a signaldescription do not send a changed-event
                if (CommentData.IsSignalDescription)
                {
                    text.SkipsUndoManager = true;
                    SkipsUndoManager = true;
                    // set it correctly the first time.
                    base.Text = value;

                    text.SkipsUndoManager = false;
                    SkipsUndoManager = false;
                }
                else
                {
                    base.Text = value;
                }
            }
        }

        internal IGraphicComment CommentData
        {
            get
            {
                // Returns null when IBase is not an IGraphicComment.
                return IBase as IGraphicComment;
            }
        }

        public override System.Drawing.PointF Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                System.Drawing.PointF tempLocation;
                Signal parentSignal;
                string changedText;

                // Assigning the current location again does nothing: no data update and no change
                // event.
                if (base.Location != value)
                {
                    // The snapped grid point is used only to compute grid units. For example, with
                    // LineGridWidth 10 a snapped x of 30 stores Left 3. The node then takes the
                    // requested value.
                    base.Location = EditorController.FindNearestLineGridPoint(value);

                    // The old grid position is saved before Left and Top are overwritten, so the
                    // change event can carry both the old and the new value.
                    tempLocation = new System.Drawing.PointF(CommentData.Left, CommentData.Top);
                    CommentData.Left = base.Location.X / EditorController.LineGridWidth;
                    CommentData.Top = base.Location.Y / EditorController.LineGridHeight;
                    base.Location = value;

                    // if it a signalinfo - reformat the signalinfo according to the new comment width
                    if (CommentData.IsSignalDescription && CommentData.Parent != 0L)
                    {
                        parentSignal = SafeController.GetGraphicNode(CommentData.Parent) as Signal;
                        if (parentSignal != null)
                        {
                            // Signal info is formatted again for the current comment, because the
                            // text layout depends on the comment's size.
                            changedText = SafeController.VarDataInfoPurchaser.GetSignalInfo(parentSignal.SignalData.SignalName);
                            if (!string.IsNullOrEmpty(changedText))
                            {
                                changedText = changedText.Trim();

                                // format signalinfo and display the signal info
                                Text = SafeController.FormatSignalInfoText(this, changedText);

                                // set text
                                CommentData.Text = Text;
                            }
                        }
                    }

                    // The change event records old and new positions in grid units, not in view
                    // coordinates.
                    this.Changed(ChangedLocation, 0, tempLocation, GoObject.NullRect, 0, new System.Drawing.PointF(CommentData.Left, CommentData.Top), GoObject.NullRect);
                }
            }
        }

        public override System.Drawing.RectangleF Bounds
        {
            get
            {
                return base.Bounds;
            }
            set
            {
                System.Drawing.RectangleF old;
                System.Drawing.SizeF size;

                old = base.Bounds;

                base.Bounds = value;

                // The check compares the old bounds with the requested rectangle. When they
                // differ, the location is kept inside MaxDocumentSize through the Location setter,
                // which also updates the grid data and raises its own change event.
                if (!old.Equals(value))
                {
                    size = SafeController.MaxDocumentSize;
                    this.Location = EditorUtils.GetValidLocation(Bounds, size);
                }
            }
        }

        public System.Drawing.Font CommentFont
        {
            get
            {
                return text.Font;
            }
            set
            {
                // The text child and the data record are updated together and only when the value
                // differs.
                if (value != text.Font)
                {
                    text.Font = (System.Drawing.Font)value;
                    CommentData.CommentFont = value;
                }
            }
        }

        public System.Drawing.Color CommentColor
        {
            get
            {
                return text.TextColor;
            }
            set
            {
                if (value != text.TextColor)
                {
                    text.TextColor = value;
                    CommentData.CommentColor = value;
                }
            }
        }

        public bool CommentFrame
        {
            get
            {
                return text.Bordered;
            }
            set
            {
                // Unlike font and color, the frame is written to the text child and the data on
                // every assignment, even if it is unchanged.
                text.Bordered = value;
                CommentData.WithFrame = value;
            }
        }

        #endregion

        #region private eventhandler

        private void text_EditAborted(object sender, EventArgs e)
        {
            SafeController.MyView.AbortTransaction();
        }

        private void text_EditFinished(object sender, EventArgs e)
        {
            // If the edited text equals the stored text, the edit counts as aborted and the
            // transaction is rolled back.
            if (CommentData.Text != text.Text)
            {
                string newText;

                newText = text.Text;
                newText = newText.Trim();
                
                // remove the whole object if text is empty 
                if (string.IsNullOrEmpty(newText))
                {
                    // remove the comment
                    GraphicSafeSelection selection;
                    System.Collections.ArrayList tempList;

                    selection = (GraphicSafeSelection)SafeController.MyGraphView.Selection;
                    tempList = new System.Collections.ArrayList();
                    
                    #region delete all selected objects except the comment itself
                    // Other selected objects are taken out of the selection and saved, so
                    // DeleteSelection leaves them alone; they are added back after the transaction
                    // is finished.
                    foreach (GoObject go in selection)
                    {
                        if (go != this)
                        {
                            // just remove it form the selection
                            selection.Remove(go);
                            tempList.Add(go);
                        }
                    }

                    SafeController.DeleteSelection(selection);

                    SafeController.MyView.FinishTransaction("Edit Comment");

                    // change the selection again
                    foreach (GoObject go in tempList)
                    {
                        selection.Add(go);
                    }
                    #endregion
                }
                else
                {
                    // the function only pass signals to the controller!
                    this.Changed(ChangedText, 0, CommentData.Text, GoObject.NullRect, 0, text.Text, GoObject.NullRect);

                    SafeController.MyView.FinishTransaction("Edit Comment");
                }
                CommentData.Text = text.Text;
            }
            else
            {
                // nothing changed, handle it like an aborted edit
                SafeController.MyView.AbortTransaction();
            }
        }
        #endregion

        #region ISafeNodePaint Members

        public override void Paint(System.Drawing.Graphics graphic, GoView view)
        {
            if (!CommentData.Deleted)
            {
                // The signal description background is filled before the base paint, so the text
                // is drawn on top of it. Deleted comments get no fill.
                if (CommentData.IsSignalDescription && SafeController.SafeDrawingManager.SignalDescriptionBrush != null)
                {
                    graphic.FillRectangle(SafeController.SafeDrawingManager.SignalDescriptionBrush, Bounds);
                }
            }
            base.Paint(graphic, view);
        }
        #endregion
    }
}
