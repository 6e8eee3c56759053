/*
 * Provides the shared behaviour of every node in the safety graphic editor and keeps each diagram
 * object in step with its data record, IBase. The constructor links the data record and the
 * diagram object in both directions. It also builds two number labels, one for the object number
 * and one for the network number; AddObjectNumber and AddNetworkNumber later place these labels
 * and insert them into the group. Comments are separate nodes tied to their owner only by object
 * numbers in IBase.ChildList, so moving, selecting, copying and undoing a node each carry the
 * change over to them by hand. Changes to the connection lists are recorded for undo between
 * BeforeConnectionsChanging and AfterConnectionsChanging, and ChangeValue replays them. The
 * context menu depends on the online state and the view mode, and its handlers pass the work to
 * the SafeEditorController or to the template manager service.
 */
namespace Syritia.ST.Graphic.GraphicSafeEditor {
    using Syritia.GraphicData;
    using Syritia.ST.Graphic.GraphicEditorBase;
    using Syritia.ST.AFIntegration;
    using Northwoods.Go;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Windows.Forms;
    using Syritia.EasyClip;
    using System.ComponentModel;
    using System.Xml;
    using System.Xml.XPath;
    using System.Collections;

    /// <summary>
    /// Fields marked NonSerialized are left out of serialization: the labels, the connector list,
    /// the snapshots and the online value. Only isOnline and keepObjectCommentPosition travel with
    /// a serialized node.
    /// </summary>
    [Serializable()]
    internal abstract class GraphicNode : GraphicNodeBase
    {
        /// <summary>
        /// Label that shows the network number. The constructor creates it, and AddNetworkNumber
        /// places it and inserts it into the group; RefreshNetworkNumber re-inserts it.
        /// </summary>
        [NonSerialized()]
        private ObjectText networkNumberText;  // this might not be the best point for adding a networkNumberText
        /// <summary>
        /// Label that shows the object number. The constructor creates it, and AddObjectNumber
        /// places it and inserts it into the group; InitCopiedObject rebuilds it for copies.
        /// </summary>
        [NonSerialized()]
        private ObjectText objectNumberText; // this might not be the best point for  adding an objectNumberText
        /// <summary>
        /// Filled by MarkAllComments while the node is selected and emptied by
        /// RemoveSelectionHandles, which also takes each connector off the view's default layer.
        /// </summary>
        [NonSerialized()]
        protected List<CommentConnector> commentConnectorList; // List to hold all connectors for comments
        // help lists for testing of equal lists
        [NonSerialized()]
        List<long> tempSuccessorList;
        /// <summary>
        /// Copies of the connection lists taken by BeforeConnectionsChanging and cleared by
        /// AfterConnectionsChanging. Between calls they are null, so AfterConnectionsChanging
        /// records nothing unless a snapshot exists.
        /// </summary>
        [NonSerialized()]
        List<long> tempPredecessorList;
        /// <summary>
        /// Written by SetOnlineValue and read through OnlineValue; the base class does not
        /// interpret it.
        /// </summary>
        [NonSerialized()]
        protected object onlineValue; // General storage for values from online dll.
        protected bool isOnline; // GraphicObject is connected with online dll.
        /// <summary>
        /// Only the three-argument ReplaceComments checks this flag. The keyboard overload and
        /// MoveChildren move comments whatever its value.
        /// </summary>
        protected bool keepObjectCommentPosition; // true if the position of comments of the object should not be changed


        /// <summary>
        /// The order matters: IBase and EditorController must be set before the label factories
        /// run, because they read ObjectNumber, IBase.NetworkNumber, the editor font, the grid size
        /// and the SafeController visibility settings. CreateNetworkNumberText reads
        /// IBase.NetworkNumber without a null check, so iObjBase must not be null here.
        /// </summary>
        internal GraphicNode(IGraphicObject iObjBase, SafeEditorController controller) {
            this.IBase = iObjBase;
            EditorController = controller;
            // Back-link from the data record to this node, so code that holds only the data can
            // reach its diagram object.
            iObjBase.GraphicEditorObject = this;
            CreateObjectNumberText();
            CreateNetworkNumberText();
            // Every node starts with its own empty connector list; CopyObject repeats this for
            // drag-drop and paste copies.
            commentConnectorList = new List<CommentConnector>();
        }

        /// <summary>
        /// Gets the online value.
        /// </summary>
        public object OnlineValue {
            get {
                return onlineValue;
            }
        }

        /// <summary>
        /// Downcasts with "as", so the result is null when the controller is not a
        /// SafeEditorController. Many members below dereference it without a check.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SafeEditorController SafeController {
            get {
                return EditorController as SafeEditorController;
            }
            set {
                EditorController = value;
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ObjectText ObjectNumberText {
            get {
                return this.objectNumberText;
            }
            set {
                this.objectNumberText = value;
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ObjectText NetworkNumberText {
            get {
                return this.networkNumberText;
            }
            set {
                this.networkNumberText = value;
            }
        }

        /// <summary>
        /// Showing the label first rewrites its text from ObjectNumber, so it is current when it
        /// appears; hiding leaves the text as it is. When the label is null the setter does
        /// nothing.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal bool ShowObjectNumber {
            get {
                return this.objectNumberText.Visible;
            }
            set {
                if (this.objectNumberText != null) {
                    if (value) {
                        this.objectNumberText.Text = this.ObjectNumber.ToString(CultureInfo.InvariantCulture);
                    }
                    this.objectNumberText.Visible = value;
                }
            }
        }

        /// <summary>
        /// Showing the label runs RefreshNetworkNumber, which rewrites the text, repositions the
        /// label and re-inserts it; hiding only clears Visible. When the label is null the setter
        /// does nothing.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal bool ShowNetworkNumber {
            get {
                return this.networkNumberText.Visible;
            }
            set {
                if (this.networkNumberText != null) {
                    if (value) {
                        this.RefreshNetworkNumber();
                    }
                    this.networkNumberText.Visible = value;
                }
            }
        }
        /// <summary>
        /// The setter writes through to the data record and updates the label text, but it does not
        /// move or re-insert the label; RefreshNetworkNumber does that.
        /// </summary>
        internal virtual long NetworkNumber {
            get {
                return this.IBase.NetworkNumber;
            }
            set {
                this.IBase.NetworkNumber = value;
                if (this.networkNumberText != null) {
                    this.networkNumberText.Text = value.ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// The side directions come from the LinkDirection helpers; the members are virtual so a
        /// derived node can map its sides to other directions.
        /// </summary>
        internal virtual byte LeftLinkDirection {
            get {
                return LinkDirection.Left();
            }
        }

        internal virtual byte RightLinkDirection {
            get {
                return LinkDirection.Right();
            }
        }

        internal virtual byte TopLinkDirection {
            get {
                return LinkDirection.Up();
            }
        }

        internal virtual byte BottomLinkDirection {
            get {
                return LinkDirection.Down();
            }
        }

        /// <summary>
        /// Each edge of Bounds is snapped separately to the nearest line-grid coordinate through
        /// the controller, and width and height are taken from the snapped edges. For example, if
        /// edges 13 and 47 snap to 10 and 50, the result has Left 10 and width 40.
        /// </summary>
        internal virtual Rectangle SurroundingRect {
            get {
                int left = EditorController.FindNearestLineGridKoordinatesHorPos(this.Bounds.Left);
                int right = EditorController.FindNearestLineGridKoordinatesHorPos(this.Bounds.Right);
                int top = EditorController.FindNearestLineGridKoordinatesVertPos(this.Bounds.Top);
                int bottom = EditorController.FindNearestLineGridKoordinatesVertPos(this.Bounds.Bottom);
                return new Rectangle(left, top, right - left, bottom - top);
            }
        }

        /// <summary>
        /// Same construction as SurroundingRect, but it snaps each edge with the controller's grid
        /// lookups instead of the line-grid ones.
        /// </summary>
        internal virtual Rectangle SurroundingGridRect {
            get {
                int left = EditorController.FindNearestGridKoordinatesHorPos(this.Bounds.Left);
                int right = EditorController.FindNearestGridKoordinatesHorPos(this.Bounds.Right);
                int top = EditorController.FindNearestGridKoordinatesVertPos(this.Bounds.Top);
                int bottom = EditorController.FindNearestGridKoordinatesVertPos(this.Bounds.Bottom);
                return new Rectangle(left, top, right - left, bottom - top);
            }
        }

        /// <summary>
        /// Exposes the live list, not a copy; MarkAllComments appends to it and
        /// RemoveSelectionHandles clears it.
        /// </summary>
        internal List<CommentConnector> CommentConnectorList {
            get {
                return commentConnectorList;
            }
        }

        /// <summary>
        /// If this value is true the comment position will not be changed anymore- 
        /// typically it is used after comments were automatically generated.
        /// </summary>
        internal bool KeepObjectCommentPosition {
            get {
                return keepObjectCommentPosition;
            }
            set {
                keepObjectCommentPosition = value;
            }
        }

        /// <summary>
        /// For the bottom network only one network-insert item is offered. Every other network also
        /// gets items for both insert directions, Locked and Certified toggles, Delete, Merge and,
        /// when a template manager service is registered, a save-as-template item.
        /// </summary>
        private void CreateSafeNetworkContextMenu(GoContextMenu cm, SafeNetwork sNw) {
            MenuItem menuItemSafeNetworkBelowAbove;
            if (sNw.IsSafeNetworkBottom) {
                menuItemSafeNetworkBelowAbove = new MenuItem(this.EditorController.ResourceService.GetString("SafeNetworkBelow"));
                menuItemSafeNetworkBelowAbove.Click += new EventHandler(SafeNetworkAbove_Command);
                cm.MenuItems.Add(menuItemSafeNetworkBelowAbove);
            }
            else {
                menuItemSafeNetworkBelowAbove = new MenuItem(this.EditorController.ResourceService.GetString("SafeNetworkAbove"));
                menuItemSafeNetworkBelowAbove.Click += new EventHandler(SafeNetworkAbove_Command);
                cm.MenuItems.Add(menuItemSafeNetworkBelowAbove);

                menuItemSafeNetworkBelowAbove = new MenuItem(this.EditorController.ResourceService.GetString("SafeNetworkBelow"));
                menuItemSafeNetworkBelowAbove.Click += new EventHandler(SafeNetworkBelow_Command);
                cm.MenuItems.Add(menuItemSafeNetworkBelowAbove);
                cm.MenuItems.Add(new MenuItem("-"));

                MenuItem menuItemNetworkLocked = new MenuItem(this.EditorController.ResourceService.GetString("Locked"));
                menuItemNetworkLocked.Click += new EventHandler(Locked_Command);
                menuItemNetworkLocked.Checked = sNw.Locked;
                // A certified network shows its Locked state but cannot toggle it.
                menuItemNetworkLocked.Enabled = !sNw.Certified;
                cm.MenuItems.Add(menuItemNetworkLocked);

                MenuItem menuItemNetworkCertified = new MenuItem(this.EditorController.ResourceService.GetString("Certified"));
                menuItemNetworkCertified.Click += new EventHandler(Certified_Command);
                menuItemNetworkCertified.Checked = sNw.Certified;
                cm.MenuItems.Add(menuItemNetworkCertified);
                cm.MenuItems.Add(new MenuItem("-"));

                MenuItem menuItemDeleteNetwork = new MenuItem(this.EditorController.ResourceService.GetString("DeleteNetwork"));
                menuItemDeleteNetwork.Click += new EventHandler(DeleteSafeNetwork_Command);
                // Whether Delete and Merge are enabled is decided by the controller for this
                // network.
                menuItemDeleteNetwork.Enabled = SafeController.CanDeleteSafeNetwork(sNw);
                cm.MenuItems.Add(menuItemDeleteNetwork);

                MenuItem menuItemMergeNetwork = new MenuItem(this.EditorController.ResourceService.GetString("MergeNetworks"));
                menuItemMergeNetwork.Click += new EventHandler(MergeSafeNetwork_Command);
                menuItemMergeNetwork.Enabled = SafeController.CanMergeSafeNetwork(sNw);
                cm.MenuItems.Add(menuItemMergeNetwork);
               
                // The template item appears only if the host has a template manager service
                // registered.
                ITemplateManager templateManager = AFHost.GetService(typeof(ITemplateManager)) as ITemplateManager;
                if (templateManager != null) {
                    cm.MenuItems.Add(new MenuItem("-"));
                    MenuItem menuItemSaveNetwork = new MenuItem(this.EditorController.ResourceService.GetString("TemplateSaveNetwork"));
                    menuItemSaveNetwork.Click += new EventHandler(ExportNetwork_Command);
                    cm.MenuItems.Add(menuItemSaveNetwork);
                }
            }
        }
        /// <summary>
        /// This method removes the comment with the given id.
        /// </summary>
        internal void RemoveComment(long commentID) {
            if (this.IBase.ChildList.Contains(commentID)) {
                int pos = this.IBase.ChildList.IndexOf(commentID);
                this.IBase.ChildList.Remove(commentID);
                Changed(ChangedRemoveComment, pos, commentID, GoObject.NullRect, pos, commentID, GoObject.NullRect);
            }
        }
        /// <summary>
        /// This method adds the comment to the treeview if it is not already in it.
        /// </summary>
        internal void AddCommentForReplacedObject(Comment comment) {
            // A null comment, or one whose number is already in ChildList, is ignored, so the
            // method can be called again safely. The add is recorded before the list changes, and
            // the parent change is recorded with the comment's old parent as the undo value and
            // this node as the redo value.
            if (comment != null) {
                if (this.IBase.ChildList.Contains(comment.ObjectNumber)) {
                    // gibt es schon
                    return;
                }

                // this comment is the comment of the signal that was replaced by this function block
                Changed(ChangedAddComment, 0, comment.ObjectNumber, GoObject.NullRect, 0, comment.ObjectNumber, GoObject.NullRect);
                // Appends to the end of ChildList; the redo branch of ChangeValue also appends,
                // which matches this.
                this.IBase.ChildList.Add(comment.ObjectNumber);
                comment.Changed(ChangedCommentParent, 0, comment.IBase.Parent, GoObject.NullRect, 0, this.ObjectNumber, GoObject.NullRect);
                comment.IBase.Parent = this.ObjectNumber;
            }
        }
        /// <summary>
        /// The label starts visible or hidden according to the controller's ShowObjNumber setting.
        /// Its text is filled only when IBase is set, and it is sized to three line-grid cells wide
        /// and two high. It is not selectable, so clicks fall through to the node.
        /// </summary>
        private void CreateObjectNumberText() {
            this.objectNumberText = new ObjectText();
            this.objectNumberText.TextType = ObjectTextType.ObjNumberText;
            this.objectNumberText.Visible = this.SafeController.ShowObjNumber;
            this.objectNumberText.AutoResizes = false;
            if (this.IBase != null) {
                this.objectNumberText.Text = this.ObjectNumber.ToString(CultureInfo.InvariantCulture);
            }
            this.objectNumberText.Font = (Font)this.EditorController.EditorProperties.EditFont;
            this.objectNumberText.TransparentBackground = false;
            this.objectNumberText.BackgroundColor = Color.White;
            this.objectNumberText.TextColor = Color.Red;
            // The same alignment value is used for both number labels.
            this.objectNumberText.Alignment = 2;
            this.objectNumberText.Width = EditorController.LineGridWidth * 3; // For example "#101"
            this.objectNumberText.Height = EditorController.LineGridHeight * 2; // One Line + black Frame
            this.objectNumberText.Selectable = false;
        }

        /// <summary>
        /// Built like the object-number label, but it is two line-grid cells wide, uses the
        /// controller's ShowNetworkNumber setting for its first visibility and takes its text
        /// straight from IBase without a null check.
        /// </summary>
        private void CreateNetworkNumberText() {
            this.networkNumberText = new ObjectText();
            this.networkNumberText.TextType = ObjectTextType.NetworkNumberText;
            this.networkNumberText.Visible = this.SafeController.ShowNetworkNumber;
            this.networkNumberText.AutoResizes = false;
            this.networkNumberText.Text = this.IBase.NetworkNumber.ToString(CultureInfo.InvariantCulture);
            this.networkNumberText.Font = (Font)this.EditorController.EditorProperties.EditFont;
            this.networkNumberText.TransparentBackground = false;
            this.networkNumberText.BackgroundColor = Color.White;
            this.networkNumberText.TextColor = Color.Blue;
            this.networkNumberText.AutoResizes = false;
            this.networkNumberText.Alignment = 2;
            this.networkNumberText.Width = EditorController.LineGridWidth * 2; // For example "100"
            this.networkNumberText.Height = EditorController.LineGridHeight * 2;  // One Line + black Frame
            this.networkNumberText.Selectable = false;
        }


        /// <summary>
        /// Moves each comment child after its owner has moved, unless KeepObjectCommentPosition is
        /// set. For a drag-drop copy, or when the comment is not itself selected, the shift is
        /// gridPoint minus oldLocation: with gridPoint (120, 80) and oldLocation (100, 60), a
        /// comment at (200, 60) moves to (220, 80). When the comment is in the selection as well,
        /// the shift is taken from the node's current Left/Top minus newLocation.
        /// </summary>
        internal void ReplaceComments(PointF gridPoint, PointF oldLocation, PointF newLocation) {
            if (this.KeepObjectCommentPosition == false) {
                foreach (long commentId in this.IBase.ChildList) {
                    // Child ids are looked up through the controller; ids that resolve to nothing
                    // or to a node other than a Comment are skipped.
                    GoObject comment = this.SafeController.GetGraphicNode(commentId);
                    if (comment != null && comment is Comment) {
                        float deltaX = 0f;
                        float deltaY = 0f;

                        if (EditorController.CopyAction == CopyAction.DragDropCopy) {
                            deltaX = gridPoint.X - oldLocation.X;
                            deltaY = gridPoint.Y - oldLocation.Y;
                        }
                        else if (this.SafeController.MyGraphView.Selection.Contains(comment))
                        {
                            // This is the case where the comment is also in the view selection, so
                            // the shift is measured from this node's current top-left against
                            // newLocation rather than from gridPoint.
                            deltaX = Left - newLocation.X;
                            deltaY = Top - newLocation.Y;
                        }
                        else {
                            deltaX = gridPoint.X - oldLocation.X;
                            deltaY = gridPoint.Y - oldLocation.Y;
                        }
                        // Only Location changes, so the comment keeps its size.
                        PointF p = comment.Location;
                        comment.Location = new PointF(p.X + deltaX, p.Y + deltaY);
                    }
                }
            }
        }
        /// <summary>
        /// Line Fb or Function Block must overwrite ConnectDataObject function.
        /// </summary>
        internal virtual void ConnectDataObject() {
        }
        /// <summary>
        /// Not all derived Classes can receive a connection request.
        /// If this is possible the overwritten method returns a
        /// connection point with the help of GoPort.
        /// </summary>
        /// <param name="rect">out part of an connection</param>
        /// <returns>
        /// the connection point (ortho- area- or multipoint-connection)
        /// if connection request is possible otherwise null
        /// </returns>
        internal virtual SafeConnectionPoint GetConnectionPoint(RectangleF rect) {
            // Nodes that cannot accept a connection keep this default and return null.
            return null;
        }
        /// <summary>
        /// This method moves all comments by the given offset- used fot keyboard functions.
        /// </summary>
        internal void ReplaceComments(PointF offset_LineGrid) {
            foreach (long commentId in this.IBase.ChildList) {
                GoObject comment = this.SafeController.GetGraphicNode(commentId);
                if (comment != null && comment is Comment) {
                    RectangleF newBounds = comment.Bounds;

                    // The clamping band comes from the network that holds the owner, not the
                    // comment, so comments stay inside their owner's network.
                    SafeNetwork net = SafeController.ActualSafeNetworkManager.GetNetworkFromNumber(this.IBase.NetworkNumber);
                    if (net != null) {
                        float netTop = net.Top;
                        float netBottom = netTop + net.NetWorkHeight;
                        float viewWidth = this.SafeController.MaxDocumentSize_LineGrid.Width * this.SafeController.LineGridWidth;
                        // Example: with a cell width of 10, an offset of -2 cells and X at 15, the
                        // new X is max(0, 15 - 20) = 0.
                        newBounds.X = Math.Max(0, newBounds.X + offset_LineGrid.X * this.SafeController.LineGridWidth);
                        newBounds.Y = Math.Max(0, newBounds.Y + offset_LineGrid.Y * this.SafeController.LineGridHeight);
                        //object in upper and lower saveNetwork boarder correction:
                        if (newBounds.Y < netTop) {
                            newBounds.Y = netTop;
                        }
                        if (newBounds.Y + newBounds.Height > netBottom) {
                            newBounds.Y = netBottom - newBounds.Height;
                        }
                        // object in right boarder correction
                        if (newBounds.X + newBounds.Width > viewWidth) {
                            newBounds.X = viewWidth - newBounds.Width;
                        }
                    }
                    comment.Location = newBounds.Location;
                }
            }
        }

        internal virtual bool IntersectsRect(RectangleF area) {
            // The test is delegated to EditorUtils with this node's bounds; overrides can test
            // sub-parts instead.
            return EditorUtils.IntersectsRect(this.Bounds, area, true);
        }

        /// <summary>
        /// Refreshes the font, widens the label to a whole number of line-grid cells and places it
        /// according to the node type. On function blocks and dual signals the label's left edge
        /// sits at the centre, centred vertically. Parameters and constants get it at their
        /// top-left corner. Every other node gets it two line-grid cells to the right of the
        /// top-left corner.
        /// </summary>
        internal void AddObjectNumber() {
            this.objectNumberText.Font = (Font)EditorController.EditorProperties.EditFont;
            this.objectNumberText.Width = EditorController.ExtendToLineGridWidthMultiple(this.objectNumberText.Width);
            if ((this is FunctionBlock) || (this is DualSignal)) {
                this.objectNumberText.Position = new PointF(this.Center.X, this.Center.Y - this.objectNumberText.Height / 2f);
            }
            else if (this is Parameter || this is Constant) {
                this.objectNumberText.Position = new PointF(this.Position.X, this.Position.Y);
            }
            else {
                // two grid lines away from left - the frame has a width of 1grid line
                this.objectNumberText.Position = new PointF(this.Position.X + 2 * this.SafeController.LineGridWidth, this.Position.Y);
            }
            this.InsertAfter(null, objectNumberText);
        }

        /// <summary>
        /// The text is rewritten from the data record before placement. On function blocks and dual
        /// signals the label's right edge sits at the centre, so it lies just left of the
        /// object-number label, which starts there. Parameters and constants always hide this
        /// label, whatever ShowNetworkNumber says.
        /// </summary>
        internal void AddNetworkNumber() {
            this.networkNumberText.Text = this.IBase.NetworkNumber.ToString(CultureInfo.InvariantCulture);
            this.networkNumberText.Font = (Font)EditorController.EditorProperties.EditFont;
            this.networkNumberText.Width = EditorController.ExtendToLineGridWidthMultiple(this.networkNumberText.Width);
            if ((this is FunctionBlock) || (this is DualSignal)) {
                this.networkNumberText.Position = new PointF(this.Center.X - this.networkNumberText.Width, this.Center.Y - this.networkNumberText.Height / 2f);
            }
            else {
                this.networkNumberText.Position = new PointF(this.Position.X, this.Position.Y);
            }
            if (this is Parameter || this is Constant) {
                this.networkNumberText.Visible = false;
            }
            this.InsertAfter(null, networkNumberText);
        }

        /// <summary>
        /// If the label is not attached, it is added first so that the Remove call has a parent to
        /// leave. AddNetworkNumber then re-inserts it with fresh text, font, width and position, so
        /// the label always ends up attached.
        /// </summary>
        internal void RefreshNetworkNumber() {
            if (this.networkNumberText != null) {
                if (this.networkNumberText.Parent == null) {
                    this.Add(this.networkNumberText);
                }
                networkNumberText.Remove();
                this.AddNetworkNumber();
            }
        }
        /// <summary>
        /// This function removes the given objects by the number from the list of
        /// predecessor- or successorlist.
        /// </summary>
        /// <param name="delObjNumbers">list of objectnumbers</param>
        internal void RemoveConnectedObjects(List<long> delObjNumbers) {
            for (int i = 0; i < delObjNumbers.Count; i++) {
                if (this.IBase.PredecessorList.Contains(delObjNumbers[i])) {
                    this.IBase.PredecessorList.Remove(delObjNumbers[i]);
                }
                if (this.IBase.SuccessorList.Contains(delObjNumbers[i])) {
                    this.IBase.SuccessorList.Remove(delObjNumbers[i]);
                }
            }
        }

        /// <summary>
        /// objNumber starts as this node's number and is passed by ref, so an override of
        /// GetConnectionPoint can report a sub-object's number instead. The bounds test comes first
        /// and short-circuits, so points outside the node never reach the override.
        /// </summary>
        internal bool HitConnectionPoint(
                                                        PointF testPoint,
                                                        out Int64 objNumber,
                                                        out PointF connectionPoint,
                                                        out byte dir,
                                                        out bool conPointHit
                                        ) {
            objNumber = this.ObjectNumber;
            conPointHit = false;

            // does hit object dragging part and has it got a connection point
            if (this.Bounds.Contains(testPoint) && GetConnectionPoint(testPoint, out connectionPoint, out dir, ref objNumber, out conPointHit)) {
                return true;
            }
            // On a miss the out values are reset to the origin and direction 0, whatever the
            // override wrote.
            connectionPoint = new PointF(0, 0);
            dir = 0;
            return false;
        }

        /// <summary>
        /// The base node has no connection points; derived nodes override this to report the point,
        /// direction and hit object.
        /// </summary>
        internal virtual bool GetConnectionPoint(PointF testPoint, out PointF connectionPoint, out byte dir, ref Int64 objNumber, out bool conPointHit) {
            conPointHit = false;
            connectionPoint = new PointF(0, 0);
            dir = 0;
            return false;
        }
        /// <summary>
        /// This function returns the grid coordinates of the next left connection point.
        /// </summary>
        /// <param name="conPoint">dummy</param>
        /// <returns>true if next left connectionpoint was found otherwise false</returns>
        internal virtual bool GetLeftGridCoordinatesConnectionPoint(out Point connectionPoint, out LinkType linktype) {
            connectionPoint = new Point(0, 0);
            linktype = LinkType.In;
            return false;
        }
        /// <summary>
        /// This function returns the grid coordinates of the next right connection point.
        /// </summary>
        /// <param name="conPoint">dummy</param>
        /// <returns>true if next right connectionpoint was found otherwise false</returns>
        internal virtual bool GetRightGridCoordinatesConnectionPoint(out Point connectionPoint, out LinkType linktype) {
            connectionPoint = new Point(0, 0);
            linktype = LinkType.Out;
            return false;
        }
        /// <summary>
        /// This function returns the grid coordinates of the next top connection point.
        /// </summary>
        /// <param name="conPoint">dummy</param>
        /// <returns>true if next top connectionpoint was found otherwise false</returns>
        internal virtual bool GetTopGridCoordinatesConnectionPoint(out Point connectionPoint, out LinkType linktype) {
            connectionPoint = new Point(0, 0);
            linktype = LinkType.In;
            return false;
        }
        /// <summary>
        /// This function returns the grid coordinates of the next bottom connection point.
        /// </summary>
        /// <param name="conPoint">dummy</param>
        /// <returns>true if next bottom connectionpoint was found otherwise false</returns>
        internal virtual bool GetBottomGridCoordinatesConnectionPoint(out Point connectionPoint, out LinkType linktype) {
            connectionPoint = new Point(0, 0);
            linktype = LinkType.Out;
            return false;
        }

        /// <summary>
        /// No-op in the base class; nodes with connection points override it.
        /// </summary>
        internal virtual void UpdateConnectionPoints() { }

        /// <summary>
        /// Redisplay the Portion of the node. (Should be overridden by derived classes.)
        /// </summary>
        internal virtual void Repaint() {
        }

        /// <summary>
        /// Refurbish the node by updating the Online- (and Edit-) data in case
        /// of a variable renaming.
        /// </summary>
        internal virtual void Refurbish() {
        }

        /// <summary>
        /// This method marks all the comments (if any) that are associated with this object.
        /// </summary>
        /// <param name="sel">the current Selection</param>
        /// <param name="commentConnectors">List of all CommentConnectors</param>
        internal virtual void MarkAllComments(GoSelection sel, List<CommentConnector> commentConnectors) {
            if (!this.IBase.Deleted) {
                foreach (long id in this.IBase.ChildList) {
                    Comment comment = SafeController.GetGraphicNode(id) as Comment;
                    if (comment != null && !comment.IBase.Deleted) {
                        // put the comment - graphic - to the current selection
                        if (!sel.Contains(comment)) {
                            sel.Add(comment);
                        }
                        // Create a new CommentConnector - a line from the center of the Null Object to the Comment
                        // Colour = selectionline Colour of the Null Object
                        Color c = ((GraphicSafeSelection)sel).GetSelectionColor(this);
                        CommentConnector cCon = new CommentConnector(this.Bounds, comment.Bounds, c);
                        this.SafeController.MyGraphView.Layers.Default.Add(cCon);
                        commentConnectors.Add(cCon);
                    }
                }
            }
        }
        /// <summary>
        /// Grows the rectangle by width on the left and on the right, and by height at the top and
        /// at the bottom. For example, (10, 10, 20, 20) with width 2 and height 3 becomes (8, 7,
        /// 24, 26).
        /// </summary>
        internal static void InflateRect(ref RectangleF rect, float width, float height) {
            rect.X -= width;
            rect.Width += width * 2;

            rect.Y -= height;
            rect.Height += height * 2;
        }

        /// <summary>
        /// Sets the object to the online value and force state received from the
        /// C dll and changes the online form on or off. Must be implemented in
        /// a submdefault class to handle this call and to become an online
        /// funktionality.
        /// </summary>
        /// <param name="value">online value, type is bool|int|double|string</param>
        /// <param name="forced">is value forced online</param>
        internal virtual void SetOnlineValue(Object value, bool forced) {
            // The base class stores the value and ignores the forced flag; overrides handle the
            // display.
            this.onlineValue = value;
        }
        /// <summary>
        /// Overwritten function. 
        /// Sets the online state and updates objects online form.
        /// </summary>
        /// <param name="on"></param>
        internal virtual void SwitchOnlineOnOff(Boolean on) {
        }

        /// <summary>
        /// The Location setter passes the new Y coordinate, and the manager maps it to the number
        /// of the network at that height. Nothing happens when the manager has suppressed number
        /// updates or when this node is itself a SafeNetwork. Only direct children that are
        /// GraphicNodes, but not SafeNetworks, inherit the number.
        /// </summary>
        internal void RequestSafeNetworkNumber(float horizontalPosition) {
            if (!SafeController.ActualSafeNetworkManager.DontSetNetworkNumbers && !(this is SafeNetwork)) {
                // Setting NetworkNumber updates both the data record and the label text.
                this.NetworkNumber = SafeController.ActualSafeNetworkManager.GetNetworkObjectNumberFromVertPos(horizontalPosition);
                // for objects that have sub-objects the network number must be also set for these subobjects
                foreach (GoObject item in this) {
                    GraphicNode node = item as GraphicNode;
                    if (node != null && !(node is SafeNetwork)) {
                        node.NetworkNumber = this.NetworkNumber;
                    }
                }
            }
        }

        /// <summary>
        /// This method tests 2 Lists of longs on equal values
        /// in the same order
        /// </summary>
        internal static bool ListsEqual(List<long> list1, List<long> list2) {
            // The comparison depends on order: [1, 2] and [2, 1] are not equal. Lists of different
            // length are rejected before any element is read. Neither list may be null.
            if (list1.Count != list2.Count) {
                return false;
            }
            for (int i = 0; i < list1.Count; i++) {
                if (list1[i] != list2[i]) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// This method should be called BEFORE a connection between 2 graphic objects is about to change
        /// </summary>
        internal virtual void BeforeConnectionsChanging() {
            // The snapshots are new lists, so later edits to IBase do not change them.
            tempSuccessorList = new List<long>(this.IBase.SuccessorList);
            tempPredecessorList = new List<long>(this.IBase.PredecessorList);
        }
        /// <summary>
        /// This method should be called AFTER the object is connected with another GraphicObject.
        /// </summary>
        internal virtual void AfterConnectionsChanging() {
            // if successorList was changed
            if (tempSuccessorList != null && !ListsEqual(tempSuccessorList, this.IBase.SuccessorList)) {
                // store successorList bevore and after the change
                List<long> newSucList = new List<long>(this.IBase.SuccessorList);
                // change has possibility for undo/repeat
                Changed(ChangedSuccessorList, 0, tempSuccessorList, GoObject.NullRect, 0, newSucList, GoObject.NullRect);
            }
            // if predecessorlist was changed
            if (tempPredecessorList != null && !ListsEqual(tempPredecessorList, this.IBase.PredecessorList)) {
                // store predecessorList bevore and after the change
                List<long> newPreList = new List<long>(this.IBase.PredecessorList);
                // change has possibility for undo/repeat
                Changed(ChangedPredecessorList, 0, tempPredecessorList, GoObject.NullRect, 0, newPreList, GoObject.NullRect);
            }
            // Clearing the snapshots means a second call without a new BeforeConnectionsChanging
            // records nothing.
            tempSuccessorList = null;
            tempPredecessorList = null;
        }

        /// <summary>
        /// This method returns all predeccessors from a given object.
        /// This method is used by movements and deletions of function blocks and therefore
        /// must be overridden in derived classes representing function blocks.
        /// </summary>
        internal virtual List<long> GetAllPredeccessors() {
            return this.IBase.PredecessorList;
        }
        /// <summary>
        /// This method returns all successors from a given object.
        /// This method is used by movements and deletions of function blocks and therefore
        /// must be overridden in derived classes representing function blocks.
        /// </summary>
        internal virtual List<long> GetAllSuccessors() {
            return this.IBase.SuccessorList;
        }
        /// <summary>
        /// This method adds a signal comment to a signal.
        /// </summary>
        internal virtual void AddSignalInfoComment() {
        }
        /// <summary>
        /// This method seperates the two connected signals
        /// </summary>
        internal virtual void SeperateSignals() {
        }
        /// <summary>
        /// Set the values for the future replacement if the object
        /// will be moved in the targetNetwork.
        /// A DualSignal notifies his output signal.
        /// </summary>
        /// <param name="hitPointF">test point for sub objects of the object</param>
        /// <returns>false (should be overridden by derived classses)</returns>
        internal virtual bool SetMarkForReplaceIfAreaHit(PointF hitPointF) {
            return false;
        }
        /// <summary>
        /// Reset the values for the future replacement if the object
        /// will be moved in the targetNetwork.
        /// Call this method if area is left.
        /// A DualSignal notifies his output signal.
        /// </summary>
        internal virtual void ResetMarkForReplace() {
        }

        /// <summary>
        /// Change the value for GoUndoManager.
        /// </summary>
        /// <param name="evt">Contains information about undo action </param>
        /// <param name="undo">true if undo otherwise false</param>
        public override void ChangeValue(GoChangedEventArgs e, bool undo) {
            // e.GetValue(undo) gives the old value on undo and the new value on redo. Connection
            // lists are replaced wholesale with the stored copy, and an empty or missing stored
            // list leaves them empty. Sub-hints not listed here, including the comment font,
            // colour and frame hints recorded by the menu handlers, go to the base class.
            Int64 objNumber = 0;
            int commentPosition = 0;
            switch (e.SubHint) {
                case ChangedPredecessorList:
                    this.IBase.PredecessorList.Clear();
                    List<long> preList = e.GetValue(undo) as List<long>;
                    if (preList != null && preList.Count > 0) {
                        this.IBase.PredecessorList.AddRange(preList);
                    }
                    break;
                case ChangedSuccessorList:
                    this.IBase.SuccessorList.Clear();
                    List<long> sucList = e.GetValue(undo) as List<long>;
                    if (sucList != null && sucList.Count > 0) {
                        this.IBase.SuccessorList.AddRange(sucList);
                    }
                    break;
                case ChangedCommentParent:
                    // The stored parent number is written back into this node's data record; this
                    // case runs on the comment whose parent changed.
                    objNumber = (Int64)e.GetValue(undo);
                    this.IBase.Parent = objNumber;
                    break;
                case ChangedAddComment:
                    // Undo drops the id from ChildList. Redo appends it again and points the
                    // comment's data record back to this node.
                    objNumber = (Int64)e.GetValue(undo);
                    if (undo) {
                        // Undo
                        this.IBase.ChildList.Remove(objNumber);
                    }
                    else {
                        // Redo
                        this.IBase.ChildList.Add(objNumber);
                        IGraphicComment comment = this.SafeController.MyGraphView.MyGraphicData.GetInterfaceFromObjNumber(objNumber) as IGraphicComment;
                        if (comment != null) {
                            comment.Parent = this.ObjectNumber;
                        }
                    }
                    break;
                case ChangedRemoveComment:
                    // The stored position is used only on undo, to put the id back where
                    // RemoveComment found it; redo removes it by value.
                    commentPosition = e.GetInt(undo);
                    objNumber = (Int64)e.GetValue(undo);
                    if (undo) {
                        // Undo
                        this.IBase.ChildList.Insert(commentPosition, objNumber);
                        IGraphicComment comment = this.SafeController.MyGraphView.MyGraphicData.GetInterfaceFromObjNumber(objNumber) as IGraphicComment;
                        if (comment != null) {
                            comment.Parent = this.ObjectNumber;
                        }
                    }
                    else {
                        // Redo
                        this.IBase.ChildList.Remove(objNumber);
                    }
                    break;
                default:
                    base.ChangeValue(e, undo);
                    break;
            }
        }

        /// <summary>
        /// Save the value of the changed ChangedEvent.
        /// The method is called inside GoUndoManagerChangedEvent.
        /// </summary>
        /// <param name="evt">Contains information about undo action</param>
        public override void CopyOldValueForUndo(GoChangedEventArgs e) {
        }

        /// <summary>
        /// Save the value of the changed ChangedEvent.
        /// The method is called by GoUndoManager.CommitHelp.
        /// </summary>
        /// <param name="evt">Contains information about undo action</param>
        public override void CopyNewValueForRedo(GoChangedEventArgs e) {
        }

        #region CopyObject
        /// <summary>
        /// During a 'copy' operation the members of the GoGroup can be replaced etc.
        /// </summary>
        /// <param name="newobj">the new object to be initialized</param>
        internal override void InitCopiedObject(GraphicNodeBase newObj) {
            GraphicNode gn = newObj as GraphicNode;
            if (gn != null) {
                GoObject[] vArray = ((GoGroup)newObj).CopyArray();
                if (SafeController.CopyAction == CopyAction.DragDropCopy ||
                    SafeController.CopyAction == CopyAction.PasteFromClipboard ||
                    SafeController.CopyAction == CopyAction.TemporaryPrintCopy ||
                    SafeController.CopyAction == CopyAction.TemporaryHardCopy) {                    
                    foreach (GoObject groupObject in vArray) {
                        ObjectText t =  groupObject as ObjectText;
                        if (t != null) {
                            // Some texts can appear as children in the network: network number, object name ...
                            // Here the network and the object numbers are removed since they are the network
                            // of the current object and not the network where the object was copied.
                            // Other texts, which appear as member of the object, remain in the object.
                            switch (t.TextType) {
                                case ObjectTextType.ObjNumberText:
                                    newObj.Remove(groupObject);
                                    // The rebuilt label takes its visibility from the controller
                                    // settings and its text from the copy's data record;
                                    // AddObjectNumber then places it and inserts it.
                                    gn.CreateObjectNumberText();
                                    gn.AddObjectNumber();
                                    break;
                                case ObjectTextType.NetworkNumberText:
                                    newObj.Remove(groupObject);
                                    gn.CreateNetworkNumberText();
                                    gn.AddNetworkNumber();
                                    break;
                                case ObjectTextType.InstanceNameText:
                                    newObj.Remove(groupObject);
                                    break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// CopyObject method.
        /// </summary>
        /// <param name="env">GoCopyDictionary environment</param>
        /// <returns>the copied GraphicNode</returns>
        public override GoObject CopyObject(GoCopyDictionary env) {
            // For drag-drop and paste, the copy gets its own empty connector list, so connectors
            // drawn for the original are not tracked by the copy.
            GraphicNode copy = (GraphicNode)base.CopyObject(env);
            if (SafeController.CopyAction == CopyAction.DragDropCopy || SafeController.CopyAction == CopyAction.PasteFromClipboard) {
                copy.commentConnectorList = new List<CommentConnector>();
            }
            return copy;
        }
        #endregion //CopyObject
        /// <summary>
        /// Selecting a node also selects its comments and draws a connector to each of them.
        /// </summary>
        public override void AddSelectionHandles(GoSelection sel, GoObject selectedObj) {
            base.AddSelectionHandles(sel, selectedObj);
            this.MarkAllComments(sel, this.CommentConnectorList);
        }

        /// <summary>
        /// Takes this node's connectors off the view and empties the list; the comments themselves
        /// stay selected.
        /// </summary>
        public override void RemoveSelectionHandles(GoSelection sel) {
            base.RemoveSelectionHandles(sel);
            if (this.CommentConnectorList != null) {
                foreach (CommentConnector comCon in this.CommentConnectorList) {
                    this.SafeController.MyGraphView.Layers.Default.Remove(comCon);
                }
                this.CommentConnectorList.Clear();
            }
        }

        /// <summary>
        /// Deleting needs the network's permission from the safe network manager as well as the
        /// base check.
        /// </summary>
        public override bool CanDelete() {
            return SafeController.ActualSafeNetworkManager.IsDeleteAllowed(this.NetworkNumber) && base.CanDelete();
        }

        /// <summary>
        /// Copying is allowed under the same network rule as deleting.
        /// </summary>
        public override bool CanCopy() {
            return SafeController.ActualSafeNetworkManager.IsDeleteAllowed(this.NetworkNumber) && base.CanCopy();
        }
        /// <summary>
        /// A context menu for dual signal is not available - beacause the anotations by right click always means  that you want to edit the output signal.
        /// </summary>
        /// <param name="evt">dummy</param>
        /// <param name="view">dummy</param>
        /// <returns>true if a context menu is available otherwise false</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "System.Windows.Forms.MenuItem.#ctor(System.String)")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public override bool OnContextClick(GoInputEventArgs evt, GoView view) {
            if (view is GraphView) {
                GoContextMenu cm = new GoContextMenu(view);

                Signal s = this as Signal;
                SafeNetwork sNw = this as SafeNetwork;

                // check if the online mode is active
                if (SafeController.OnlineActive) {
                    // context menu in Online  mode - show a context menu even if the signal is not connected
                    if (s != null && !s.SignalData.Constant && s.LocalVariableNumber == 0) {
                        // The count decides whether the force item appears; zero or less hides it.
                        int count = 0;
                        if (this.SafeController != null) {
                            count = this.SafeController.MaxForcedSignalsCount;
                        }
                        else {
                            count = 0;
                        }
                        if (count > 0) {
                            MenuItem menuItemDebug = new MenuItem(this.EditorController.ResourceService.GetString("ForceDialog"), new System.EventHandler(this.DebugDialog_Command));
                            cm.MenuItems.Add(menuItemDebug);
                        }
                    }

                    cm.Show(view, evt.ViewPoint);
                    return true;

                }
                else {
                    // No Online Funktionality - selected Object
                    if (EditorController.ViewMode == ViewMode.AlwaysView) {
                        // Viewmode - properties are disabled - no context menu available
                        return true;
                    }
                    else if (EditorController.ViewMode == ViewMode.Edit) {
                        // Editmode
                        if (s != null && Parent is DualSignal) {
                            return false;
                        }

                        // Safe networks get their own menu and none of the object items below.
                        if (sNw != null) {
                            // it is a safe network
                            CreateSafeNetworkContextMenu(cm, sNw);
                            cm.Show(view, evt.ViewPoint);
                            return true;
                        }
                        else {
                            Comment comment = this as Comment;
                            // Signal-description comments get no template, Cut or Copy items;
                            // every other node does.
                            if ((comment == null) || (comment.CommentData.IsSignalDescription == false)) {
                                ITemplateManager templateManager = AFHost.GetService(typeof(ITemplateManager)) as ITemplateManager;
                                if (templateManager != null) {
                                    MenuItem menuItemSaveSelection = new MenuItem(this.EditorController.ResourceService.GetString("TemplateSaveSelection"));
                                    // The export covers the whole view selection, so it is enabled
                                    // only when selecting in this node's network is allowed.
                                    menuItemSaveSelection.Enabled = SafeController.SafeNetworkManager.IsSelectAllowed(this.NetworkNumber);
                                    menuItemSaveSelection.Click += new EventHandler(this.ExportSelection_Command);
                                    cm.MenuItems.Add(menuItemSaveSelection);
                                    cm.MenuItems.Add(new MenuItem("-"));
                                }
                                MenuItem menuItemCut = new MenuItem(this.EditorController.ResourceService.GetString("Cut"));
                                menuItemCut.Enabled = this.CanDelete();
                                menuItemCut.Click += new System.EventHandler(this.Cut_Command);
                                cm.MenuItems.Add(menuItemCut);

                                MenuItem menuItemCopy = new MenuItem(this.EditorController.ResourceService.GetString("Copy"));
                                menuItemCopy.Enabled = this.CanCopy();
                                menuItemCopy.Click += new System.EventHandler(this.Copy_Command);
                                cm.MenuItems.Add(menuItemCopy);
                            }

                            // Delete is offered to every non-network node, comments included.
                            MenuItem menuItemDelete = new MenuItem(this.EditorController.ResourceService.GetString("Delete"));
                            menuItemDelete.Enabled = this.CanDelete();

                            menuItemDelete.Click += new System.EventHandler(this.Delete_Command);
                            cm.MenuItems.Add(menuItemDelete);
                            cm.MenuItems.Add(new MenuItem("-"));

                            if (comment != null) {
                                if (comment.CommentData.IsSignalDescription) {
                                    // a comment as signalinformation
                                    MenuItem menuItemEditSignalInfo = new MenuItem(this.EditorController.ResourceService.GetString("EditSignalInfoComment"));
                                    menuItemEditSignalInfo.Click += new EventHandler(menuItemEditSignalInfoComment_Click);
                                    cm.MenuItems.Add(menuItemEditSignalInfo);
                                }
                                else {
                                    // a normal comment
                                    bool isChangeAllowed = SafeController.ActualSafeNetworkManager.IsChangeAllowed(this.NetworkNumber);
                                    MenuItem menuItemCommentFont = new MenuItem(this.EditorController.ResourceService.GetString("Font"));
                                    menuItemCommentFont.Enabled = isChangeAllowed;
                                    menuItemCommentFont.Click += new System.EventHandler(menuItemFont_Click);
                                    cm.MenuItems.Add(menuItemCommentFont);
                                    MenuItem menuItemCommentFrame = new MenuItem(this.EditorController.ResourceService.GetString("Frame"));
                                    menuItemCommentFrame.Enabled = isChangeAllowed;
                                    menuItemCommentFrame.Checked = comment.CommentFrame;
                                    menuItemCommentFrame.Click += new EventHandler(menuItemFrame_Click);
                                    cm.MenuItems.Add(menuItemCommentFrame);
                                }
                            }
                            else {
                                // common menu items that are not available by comment
                                MenuItem menuItemAddComment = new MenuItem(this.EditorController.ResourceService.GetString("AddComment"));
                                menuItemAddComment.Click += new System.EventHandler(this.AddComment_Command);
                                menuItemAddComment.Enabled = SafeController.AddCommentPossible(this);
                                cm.MenuItems.Add(menuItemAddComment);
                                // For a dual signal the channel under the click is found: channel
                                // one if it contains the point, otherwise channel two if it does,
                                // otherwise none. s is then replaced by that channel, so the
                                // signal items below refer to the clicked channel, and no signal
                                // items appear when neither channel was hit.
                                DualSignal ds = this as DualSignal;
                                if (ds != null) {
                                    // set HitChannel - its maybe null if mouse is not on one of channels - in this case a common menu item for dual signals should be added
                                    ds.HitChannel = ds.ChannelOne;
                                    if (ds.HitChannel != null && !ds.HitChannel.ContainsPoint(evt.DocPoint)) {
                                        ds.HitChannel = null;
                                    }
                                    if (ds.HitChannel == null) {
                                        // clicked position was not on channel 1 - so maybe channel to ...
                                        ds.HitChannel = ds.ChannelTwo;
                                        if (ds.HitChannel != null && !ds.HitChannel.ContainsPoint(evt.DocPoint)) {
                                            ds.HitChannel = null;
                                        }
                                    }
                                    s = ds.HitChannel;
                                    cm.MenuItems.Add(new MenuItem("-"));
                                    MenuItem menuItemSeperateSignals = new MenuItem(this.EditorController.ResourceService.GetString("SeperateSignals"));
                                    menuItemSeperateSignals.Click += new System.EventHandler(this.menuItemSeperateSignals_Click);
                                    menuItemSeperateSignals.Enabled = SafeController.ActualSafeNetworkManager.IsChangeAllowed(this.NetworkNumber);
                                    cm.MenuItems.Add(menuItemSeperateSignals);
                                }

                                if (s != null) {
                                    // it is a signal
                                    if (!s.SignalData.Constant && s.LocalVariableNumber == 0 && s.SignalData.HWState == SignalHWState.None) {
                                        // only logic signals are signals and variables that are not connected to peripherie and can have a signal information
                                        // a constant has no reference so it is not possible to find the signal information
                                        cm.MenuItems.Add(new MenuItem("-"));
                                        MenuItem menuItemAddSignalInfo = new MenuItem(this.EditorController.ResourceService.GetString("AddSignalInfoComment"));
                                        menuItemAddSignalInfo.Click += new EventHandler(this.menuItemAddSignalInfoComment_Click);
                                        menuItemAddSignalInfo.Enabled = s.AddSignalInfoCommentPossible();
                                        cm.MenuItems.Add(menuItemAddSignalInfo);
                                    }
                                    else if (s.SignalData.Constant) {
                                        cm.MenuItems.Add(new MenuItem("-"));
                                        MenuItem menuItemHelp = new MenuItem(this.EditorController.ResourceService.GetString("Help"));
                                        menuItemHelp.Click += new EventHandler(this.menuItemHelp_Click);
                                        cm.MenuItems.Add(menuItemHelp);
                                    }
                                }

                                FunctionBlock fBlock = this as FunctionBlock;
                                if (fBlock != null) {
                                    // Input add and remove items appear only for blocks whose
                                    // input parameters can be duplicated. Each item is enabled
                                    // only when the network allows changes and the block allows
                                    // that action.
                                    if (fBlock.InputParametersDuplicatable) {
                                        MenuItem menuItemAddInput = new MenuItem();
                                        menuItemAddInput.Text = this.SafeController.ResourceService.GetString("New_Input");
                                        menuItemAddInput.Enabled = SafeController.ActualSafeNetworkManager.IsChangeAllowed(this.NetworkNumber) && fBlock.AddInputParameterPossible;
                                        menuItemAddInput.Click += new System.EventHandler(this.menuItemAddInput_Click);
                                        cm.MenuItems.Add(menuItemAddInput);
                                        MenuItem menuItemRemoveInput = new MenuItem();
                                        menuItemRemoveInput.Text = this.SafeController.ResourceService.GetString("Remove_Input");
                                        menuItemRemoveInput.Enabled = SafeController.ActualSafeNetworkManager.IsChangeAllowed(this.NetworkNumber) && fBlock.RemoveInputParameterPossible;
                                        menuItemRemoveInput.Click += new System.EventHandler(this.menuItemRemoveInput_Click);
                                        cm.MenuItems.Add(menuItemRemoveInput);
                                    }
                                    // a function block
                                    cm.MenuItems.Add(new MenuItem("-"));
                                    MenuItem menuItemHelp = new MenuItem(this.EditorController.ResourceService.GetString("Help"));
                                    menuItemHelp.Click += new EventHandler(this.menuItemHelp_Click);
                                    cm.MenuItems.Add(menuItemHelp);
                                }
                            }

                            cm.Show(view, evt.ViewPoint);
                            return true;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Comments are not members of the group, so base.MoveChildren does not move them. They are
        /// shifted by the change of this node's top-left against the old bounds; for example, old
        /// (100, 50) and new Left 130, Top 50 move each comment 30 to the right.
        /// </summary>
        protected override void MoveChildren(RectangleF old) {
            base.MoveChildren(old);
            foreach (long commentId in this.IBase.ChildList) {
                GoObject comment = this.SafeController.GetGraphicNode(commentId);
                if (comment != null && comment is Comment) {
                    float deltaX = Left - old.X;
                    float deltaY = Top - old.Y;
                    RectangleF bounds = comment.Bounds;
                    comment.Bounds = new RectangleF(bounds.X + deltaX, bounds.Y + deltaY, bounds.Width, bounds.Height);
                }
            }
        }

        public override bool OnDoubleClick(GoInputEventArgs evt, GoView view) {
            // Single and double clicks are reported as not handled.
            return false;
        }

        public override bool OnSingleClick(GoInputEventArgs evt, GoView view) {
            return false;
        }
        public override PointF Location {
            get {
                return base.Location;
            }
            set {
                // The network number is requested from the new Y before moving, even when the
                // location does not change; the base setter runs only for an actual change.
                this.RequestSafeNetworkNumber(value.Y);
                if (base.Location != value) {
                    base.Location = value;
                }
            }
        }

        /// <summary>
        /// Inserts a new network above the network at this node's Top.
        /// </summary>
        internal void SafeNetworkAbove_Command(Object sender, EventArgs e) {
            ((SafeEditorController)this.EditorController).ObjectsFactory.AddSafeNetwork(true, this.Top);
        }

        internal void SafeNetworkBelow_Command(Object sender, EventArgs e) {
            // Inserts a new network below the network at this node's Top.
            this.SafeController.ObjectsFactory.AddSafeNetwork(false, this.Top);
        }
        /// <summary>
        /// Locked and Certified do nothing in the base class; network nodes override them.
        /// </summary>
        internal virtual void Locked_Command(Object sender, EventArgs e) {
        }
        internal virtual void Certified_Command(Object sender, EventArgs e) {
        }

        internal void DeleteSafeNetwork_Command(Object sender, EventArgs e) {
            // this as SafeNetwork gives null for other nodes; the menu that wires this handler is
            // built only for safe networks.
            this.SafeController.DeleteSafeNetwork(this as SafeNetwork);
        }
        internal void MergeSafeNetwork_Command(Object sender, EventArgs e) {
            this.SafeController.MergeSafeNetwork(this as SafeNetwork);
        }
        internal void Cut_Command(Object sender, EventArgs e) {
            // The view is found from the menu item that sent the click. If it cannot be found,
            // nothing happens.
            GoView view = GoContextMenu.FindView(sender as MenuItem);
            if (view != null) {
                view.EditCut();
            }
        }
        internal void Copy_Command(Object sender, EventArgs e) {
            GoView view = GoContextMenu.FindView(sender as MenuItem);
            if (view != null) {
                view.EditCopy();
            }
        }

        [SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions", Justification = "The code will not be localized for a culture that uses a right to left reading order")]
        internal void ExportSelection_Command(Object sender, EventArgs e) {
            // Exports the whole view selection, not only this node, as a non-network template with
            // the default icon resource, then gives focus back to the graph view.
            GoView view = GoContextMenu.FindView(sender as MenuItem);
            IGoCollection selection = view.Selection;
            this.ExportObjectsIntoTemplate(selection, false, "EasyClipTemplateDefault");
            this.SafeController.MyGraphView.Focus();
        }


        [SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions", Justification = "The code will not be localized for a culture that uses a right to left reading order")]
        internal void ExportNetwork_Command(Object sender, EventArgs e) {
            // Collects the network and every object that the manager lists for its number. The
            // strokes inside multi-strokes are marked selected. The icon resource follows the
            // network state, and Certified is checked before Locked. For a node that is not a
            // network nothing is exported, but focus is still restored.
            SafeNetwork sNetwork = this as SafeNetwork;
            if (sNetwork != null) {
                IGoCollection col = new GoCollection();
                col.Add(this);
                foreach (GoObject gObj in this.SafeController.SafeNetworkManager.GetObjects(ObjectNumber)) {
                    col.Add(gObj);
                    SafeMultiStroke multiStroke = gObj as SafeMultiStroke;
                    if (multiStroke != null) {
                        //select all strokes of the multistroke
                        foreach (GoObject stroke in multiStroke) {
                            Stroke line = stroke as Stroke;
                            if (line != null) {
                                line.Selected = true;
                            }
                        }
                    }
                }
                {// scope
                    string resource = "";
                    if (sNetwork.Certified) {
                        resource = "EasyClipTemplateNetworkCertified";
                    }
                    else if (sNetwork.Locked) {
                        resource = "EasyClipTemplateNetworkLocked";
                    }
                    else {
                        resource = "EasyClipTemplateNetworkEditable";
                    }
                    this.ExportObjectsIntoTemplate(col, true, resource); // only the comments should be added 
                }
            }
            this.SafeController.MyGraphView.Focus();
        }
        /// <summary>
        /// This method exports a collection of objects into a new template.
        /// </summary>
        /// <param name="items">the collection of GoObjects that should be exported into the template</param>
        [SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions", Justification = "The code is not used to support R2L languages.")]
        private void ExportObjectsIntoTemplate(IGoCollection items, bool isNetwork, string iconResource) {
            if (items == null) {
                throw new ArgumentNullException("items");
            }
            ITemplateManager templateManager = AFHost.GetService(typeof(ITemplateManager)) as ITemplateManager;
            if (templateManager != null) {
                // we must know if any object is a output - because this would not be done with any filter stuff
                bool containsOutputs = false;
                // Only top-level items are checked for outputs; signals nested inside other nodes
                // are not.
                foreach (GoObject item in items) {
                    Signal sig = item as Signal;
                    if (sig != null) {
                        if (sig.SignalData.SignalType == SignalType.Out) {
                            containsOutputs = true;
                            break;
                        }
                    }
                }
                // ask if the template should contain outputs
                if (containsOutputs) {
                    DialogResult dr = MessageBox.Show(this.EditorController.ResourceService.GetString("TemplateContainsOutputs"),
                        Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dr == DialogResult.Yes) {
                        containsOutputs = false;
                    }
                }
                if (containsOutputs) {
                    return;
                }

                // create template
                ITemplate newTemplate = templateManager.CreateNewTemplate();
                if (newTemplate != null) {
                    //  by this we will get a copy of the objects where the original coordinates have been kept - normal copying changes coordinates
                    GraphDocument copySelection = new GraphDocument();
                    if (isNetwork) {
                        copySelection.CopyFromCollection(items, false, true, new SizeF(0f, 0f), null); // only comments should be copied
                    }
                    else {
                        copySelection.CopyFromCollection(items);
                    }
                    // The copy action is changed only around the second copy and then set back to
                    // its earlier value.
                    CopyAction oldMode = this.SafeController.CopyAction;
                    SafeController.CopyAction = CopyAction.TemporaryHardCopy;

                    GraphDocument view = new GraphDocument();
                    view.CopyFromCollection(copySelection);
                    SafeController.CopyAction = oldMode;
                    XmlDocument doc = new XmlDocument();
                    XPathNavigator n = doc.CreateNavigator();
                    if (n != null) {
                        ArrayList graphicObjects = new ArrayList();
                        // The XML gets the data record of each top-level node and of its direct
                        // child nodes, plus the connection data of each multi-stroke.
                        foreach (GoObject item in view) {
                            GraphicNode gNode = item as GraphicNode;
                            if (gNode != null) {
                                graphicObjects.Add(gNode.IBase);
                                foreach (GoObject subItem in gNode) {
                                    GraphicNode subNode = subItem as GraphicNode;
                                    if (subNode != null) {
                                        graphicObjects.Add(subNode.IBase);
                                    }
                                }
                            }
                            MultiStroke multiStroke = item as MultiStroke;
                            if (multiStroke != null) {
                                graphicObjects.Add(multiStroke.IConnection);
                            }
                        }
                        using (XmlWriter writer = n.AppendChild()) {
                            this.SafeController.MyGraphView.Data.Write(writer, graphicObjects);
                        }
                    }

                    // The check is run on the copied document; any value it leaves in UserObject
                    // is stored as the "crc" attribute of the root element.
                    this.SafeController.TestDataBeforeAddToClipboard(view);
                    if (view.UserObject != null) {
                        doc.DocumentElement.SetAttribute("crc", view.UserObject.ToString());
                    }

                    // save template
                    newTemplate.Content = doc.DocumentElement;
                    newTemplate.IconResource = iconResource;
                    // The template bounds are enlarged by one line-grid cell in each direction.
                    RectangleF rect = EditorUtils.GetBounds(items);
                    rect.Width += SafeController.LineGridWidth;
                    rect.Height += SafeController.LineGridHeight;
                    try {
                        // The first DraggingTool among the mouse-move tools builds a drag
                        // selection with its preview flag set only for that call. The last item of
                        // the selection, if it is a preview with an image, becomes the template
                        // preview.
                        ICollection tools = SafeController.GetMouseMoveTools();
                        if (tools != null) {
                            DraggingTool drag = null;
                            foreach (Object tool in tools) {
                                drag = tool as DraggingTool;
                                if (drag != null) {
                                    break;
                                }
                            }
                            if (drag != null) {
                                GoSelection selection;
                                drag.CurrentObject = this;
                                drag.CreatePreviewForTemplatesBitmap = true;
                                selection = drag.CreateDragSelection();
                                drag.CreatePreviewForTemplatesBitmap = false;
                                if (selection != null) {
                                    DraggingPreview preview = selection.Last as DraggingPreview;
                                    if ((preview != null) && preview.Image != null) {
                                        newTemplate.SetTemplatePreviewImage(preview.Image);
                                    }
                                }
                            }
                        }
                    }
                    catch (ArgumentException) {
                        // Do nothing - no TemplateImage available
                    }
                    catch (OutOfMemoryException) {
                        // Do nothing - no TemplateImage available
                    }
                    // save template
                    templateManager.SaveTemplate(newTemplate);
                }
            }
        }
        internal void Delete_Command(Object sender, EventArgs e) {
            GoView view = GoContextMenu.FindView(sender as MenuItem);
            if (view != null) {
                view.EditDelete();
            }
        }
        internal void AddComment_Command(Object sender, EventArgs e) {
            IGraphicComment graphicComment = GraphicManager.CreateFootlooseGraphicObject(typeof(IGraphicComment)) as IGraphicComment;
            // The new comment is placed one grid cell past the next grid position right of and
            // below this node, in grid units. For example, with a cell width of 10 and a next
            // horizontal grid position of 120, Left is 12 + 1 = 13.
            graphicComment.Left = (int)(this.EditorController.GetNextHorizontalGridPosition(this.Right) / this.EditorController.LineGridWidth) + 1;
            graphicComment.Top = (int)(this.EditorController.GetNextVerticalGridPosition(this.Bottom) / this.EditorController.LineGridHeight) + 1;
            graphicComment.Text = string.Empty;
            graphicComment.Parent = this.ObjectNumber;
            Comment newComment = new Comment(this.SafeController, graphicComment);
            if (newComment != null) {
                //// change of child comments can not be controlled - add is immediately - so the view has to start a transaction
                this.SafeController.MyView.StartTransaction();
                newComment.Create();
                this.SafeController.DefaultLayer.Add(newComment);
                // The new comment opens straight into text editing, and its text starts empty.
                newComment.EditComment(true);
            }
        }

        private void menuItemSeperateSignals_Click(object sender, EventArgs e) {
            this.SeperateSignals();
        }

        internal void menuItemAddSignalInfoComment_Click(object sender, EventArgs e) {
            this.AddSignalInfoComment();
        }

        internal void menuItemEditSignalInfoComment_Click(object sender, EventArgs e) {
            Comment comment = this as Comment;
            if (comment != null) {
                comment.OpenSignalInfo();
            }
        }

        /// <summary>
        /// The dialog starts with the comment's current font and colour. Only values that really
        /// changed are recorded and applied, together in one "Comment Font" transaction. The font
        /// is stored as a string through its TypeConverter, so the undo record holds text, not a
        /// Font object.
        /// </summary>
        internal void menuItemFont_Click(object sender, EventArgs e) {
            Comment comment = this as Comment;
            if (comment != null) {

                FontDialog fd = new FontDialog();
                fd.FontMustExist = true;
                fd.ShowColor = true;
                fd.AllowSimulations = true;
                fd.Font = comment.CommentFont;
                fd.Color = comment.CommentColor;
                if (fd.ShowDialog() == DialogResult.OK) {
                    if (comment.CommentFont != fd.Font || comment.CommentColor != fd.Color) {
                        SafeController.MyView.StartTransaction();
                        if (comment.CommentFont != fd.Font) {
                            TypeConverter tc = TypeDescriptor.GetConverter(typeof(Font));
                            this.Changed(ChangedCommentFont, 0, tc.ConvertToString(comment.CommentFont), GoObject.NullRect, 0, tc.ConvertToString(fd.Font), GoObject.NullRect);
                            comment.CommentFont = fd.Font;
                        }
                        if (comment.CommentColor != fd.Color) {
                            this.Changed(ChangedCommentColor, 0, comment.CommentColor, GoObject.NullRect, 0, fd.Color, GoObject.NullRect);
                            comment.CommentColor = fd.Color;
                        }
                        SafeController.MyView.FinishTransaction("Comment Font");
                    }
                }
                // The dialog is disposed whether or not OK was chosen.
                fd.Dispose();
            }
        }
        internal void DebugDialog_Command(object sender, EventArgs e) {
            // The controller opens the force dialog for this node.
            this.SafeController.OpenForceDialog(this);
        }
        internal virtual void OnlineToggle_Command(Object sender, EventArgs e) {
            // Flips the data record's online toggle; overrides may do more.
            IBase.OnlineToggle = !IBase.OnlineToggle;
        }
        /// <summary>
        /// The current frame state and its negation are recorded before the toggle, inside a
        /// "Comment Frame" transaction, so one undo step reverses it.
        /// </summary>
        internal void menuItemFrame_Click(object sender, EventArgs e) {
            Comment comment = this as Comment;
            if (comment != null) {
                SafeController.MyView.StartTransaction();
                Changed(ChangedCommentFrame, 0, comment.CommentFrame, GoObject.NullRect, 0, !comment.CommentFrame, GoObject.NullRect);
                comment.CommentFrame = !comment.CommentFrame;
                SafeController.MyView.FinishTransaction("Comment Frame");
            }
        }

        /// <summary>
        /// Function blocks use their own help id. Constant signals use one of two fixed ids
        /// according to their safety state, and constants in any other state get no help.
        /// </summary>
        private void menuItemHelp_Click(object sender, EventArgs e) {
            FunctionBlock fBlock = this as FunctionBlock;
            if (fBlock != null) {
                this.SafeController.GeInfoPurchaser.HelpRequest(fBlock.FunctionBlockData.HelpId);
            }
            else {
                Signal signal = this as Signal;
                if ((signal != null) && signal.SignalData.Constant) {
                    if (signal.SafetyState == SafeState.Unsafe) {
                        this.SafeController.GeInfoPurchaser.HelpRequest(4706);
                    }
                    else {
                        if (signal.SafetyState == SafeState.Safe) {
                            this.SafeController.GeInfoPurchaser.HelpRequest(4705);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Removes the block's last input parameter, if it has one.
        /// </summary>
        private void menuItemRemoveInput_Click(object sender, EventArgs e) {
            FunctionBlock fBlock = this as FunctionBlock;
            if (fBlock != null) {
                Parameter par = fBlock.GetLastInputParameter();
                if (par != null) {
                    fBlock.RemoveFormalParameter(par);
                }
            }
        }
        /// <summary>
        /// Duplicates the block's last input parameter, if it has one, to add a new input.
        /// </summary>
        private void menuItemAddInput_Click(object sender, EventArgs e) {
            FunctionBlock fBlock = this as FunctionBlock;
            if (fBlock != null) {
                Parameter par = fBlock.GetLastInputParameter();
                if (par != null) {
                    fBlock.DuplicateFP(par);
                }
            }
        }
    }
}
