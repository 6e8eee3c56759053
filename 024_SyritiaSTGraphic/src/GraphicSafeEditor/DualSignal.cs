/*
 * Groups two Signal children, channel one above channel two, into one stacked node and keeps the
 * grid coordinates of the group and both channels in step. The Location setter first tries to
 * auto-connect each channel. It then snaps to a grid point, writes grid coordinates to the group
 * and channel data, and moves the graphics and their comments. A copy passes through CopyObject,
 * the base copy, CopyChildren (which pairs the channels by Top and rebuilds the binders) and
 * InitCopiedObject (which creates the data object according to the CopyAction and rebuilds the
 * child list). ChangeValue's re-insert case and SeperateSignals treat the first two child-list
 * entries as the channels and the rest as other children such as comments, while connection
 * lookup, hit marking and predecessor queries go to the channels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

using Northwoods.Go;
using Syritia.ST.Graphic.GraphicEditorBase;
using Syritia.GraphicData;

namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    /// <summary>
    /// The channel and binder references are NonSerialized, so a deserialized instance has them
    /// null until CopyChildren, ChangeValue or the channel properties assign them.
    /// </summary>
    [Serializable]
    internal class DualSignal : GraphicNode
    {
        #region Private Member
        [NonSerialized]
        private Signal channelOne;
        [NonSerialized]
        private Signal channelTwo;
        [NonSerialized]
        private Signal hitChannel;
        [NonSerialized]
        private GoStroke[] binders;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="safeController"></param>
        /// <param name="iSDS"></param>
        internal DualSignal(SafeEditorController safeController, IGraphicDualSignal iSDS)
            : base(iSDS, safeController)
        {
            // store the reference to the derived type
            DualSignalData = iSDS;

            // Both slots start empty and are filled only by CreateBinders, which is why
            // SwitchOnlineOnOff checks each slot for null.
            binders = new GoStroke[2];
        }

        #region internal properties

        /// <summary>
        /// Typed view of IBase: the setter stores into IBase, and the getter yields null if IBase
        /// holds another type.
        /// </summary>
        internal IGraphicDualSignal DualSignalData
        {
            get { return IBase as IGraphicDualSignal; }
            set { IBase = value; }
        }

        internal Signal ChannelOne
        {
            get { return channelOne; }
            set { channelOne = value; }
        }

        internal Signal ChannelTwo
        {
            get { return channelTwo; }
            set { channelTwo = value; }
        }

        internal Signal HitChannel
        {
            get { return hitChannel; }
            set { hitChannel = value; }
        }

        #endregion

        public override PointF Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                // The location before the move, used for the move offset, for shifting comments
                // and as the old value in the change event.
                PointF curLocation = (PointF)base.Location;
                PointF desiredLocation = new PointF(value.X, value.Y);
                PointF connectionPoint = new PointF(0, 0);
                PointF connectionPointTwo = new PointF(0, 0);

                // to prevent problems if object number of underlying hardware-signals might change
                PointF oldChannelOneLocation = ((GoObject)channelOne).Location;
                // Saved for channel two for the same reason, so its comments can be shifted by its
                // own movement.
                PointF oldChannelTwoLocation = ((GoObject)channelTwo).Location;

                bool snapChannelOne = false;
                bool snapChannelTwo = false;

                // When IgnoreAutoConnection is set, no snapping is tried and the requested
                // location only passes the grid and validity steps below.
                if (!SafeController.IgnoreAutoConnection)
                {
                    // No channel is snapped while pasting from the clipboard.
                    if (SafeController == null || SafeController.CopyAction != CopyAction.PasteFromClipboard)
                    {
                        // Each channel's bounds are shifted by the offset between the requested
                        // and the current location, so the auto-connection test uses where the
                        // channel would land rather than where it is now.
                        PointF offset = EditorUtils.CalculateOffset(value, curLocation);

                        RectangleF tmpBounds = ((GoObject)channelOne).Bounds;
                        RectangleF bounds = new RectangleF(EditorUtils.SumUp(tmpBounds.Location, offset), tmpBounds.Size);

                        // DoAutoConnection reports whether the channel can snap and returns the
                        // point to snap to.
                        snapChannelOne = channelOne.DoAutoConnection(bounds, out connectionPoint);

                        tmpBounds = ((GoObject)channelTwo).Bounds;
                        bounds = new RectangleF(EditorUtils.SumUp(tmpBounds.Location, offset), tmpBounds.Size);

                        snapChannelTwo = channelTwo.DoAutoConnection(bounds, out connectionPointTwo);
                    }
                }

                // If both channels could snap, channel one wins and channel two's point is
                // ignored.
                if (snapChannelOne)
                {
                    desiredLocation = SafeController.FindNearestLineGridPoint(connectionPoint);
                }
                else if (snapChannelTwo)
                {
                    // Channel two's connection point is moved up by the distance between the
                    // channel tops, giving the group location, which is where channel one sits;
                    // for a 40 pixel gap and a connection Y of 200, the target Y is 160.
                    desiredLocation = SafeController.FindNearestLineGridPoint(new PointF(connectionPointTwo.X, connectionPointTwo.Y - (((GoObject)channelTwo).Top - ((GoObject)channelOne).Top)));
                }

                // restrict allowed positions
                desiredLocation = SafeController.FindNextValidSignalPosition(desiredLocation);

                // Integer cast truncates to grid columns and rows; for X 95 and LineGridWidth 10,
                // newX is 9.
                int newX = (int)(desiredLocation.X / SafeController.LineGridWidth);
                int newY = (int)(desiredLocation.Y / SafeController.LineGridHeight);

                // dual signals must always start in the logic area
                if (channelOne.SignalData.SignalType == SignalType.DualSignal && newX == 0)
                {
                    // The grid column and the pixel location are pushed right separately, by
                    // LineGridWidthFactor and by GridWidth, so both must describe the same step.
                    newX += SafeController.LineGridWidthFactor;
                    desiredLocation.X += SafeController.GridWidth;
                }

                // The group and channel one share the same grid coordinates; ChangeValue and
                // ArrangeChildren apply the same layout.
                DualSignalData.Left = newX;
                DualSignalData.Top = newY;
                channelOne.SignalData.Left = DualSignalData.Left;
                channelOne.SignalData.Top = DualSignalData.Top;
                channelTwo.SignalData.Left = DualSignalData.Left;
                // Channel two sits four line grid units below channel one, keeping the two channels
                // stacked.
                channelTwo.SignalData.Top = DualSignalData.Top + 4;
                
                // set position for every goObject inside
                base.Location = desiredLocation;

                // Position is set to the same point as Location.
                base.Position = desiredLocation;

                // if there is a comment, move it the distance value again
                ReplaceComments(desiredLocation, curLocation, value);

                // signal movement to hardware signals, so comments can replace along
                channelOne.ReplaceComments(((GoObject)channelOne).Location, oldChannelOneLocation, value);
                // Channel two's reference point is lowered by LineGridHeight times
                // SignalHeightFactor to match its own place below the group.
                channelTwo.ReplaceComments(((GoObject)channelTwo).Location, oldChannelTwoLocation, new PointF(value.X, value.Y + (SafeController.LineGridHeight * SafeController.SignalHeightFactor)));

                // call the events
                this.Changed(GoObject.ChangedLocation, 0, curLocation, GoObject.NullRect, 0, ((GoObject)this).Location, GoObject.NullRect);
            }
        }

        #region Internal Methods

        /// <summary>
        /// The data position of this group is written by the Location setter and by ChangeValue
        /// instead.
        /// </summary>
        internal override void SetBoundsToData()
        {
            // nothing to do here for DualSignals
        }

        internal override void InitCopiedObject(GraphicNodeBase newObj)
        {
            // If newObj is not a DualSignal, nothing is initialised.
            DualSignal newGraphicObj = newObj as DualSignal;
            if (newGraphicObj != null)
            {
                // init core data
                if (SafeController.CopyAction == CopyAction.TemporaryPrintCopy)
                {
                    // A print copy gets a footloose data object with the same object number, a
                    // copy of the whole child list and the same parent, and is registered in
                    // PrintObjectTable under that number.
                    newGraphicObj.IBase = GraphicManager.CreateFootlooseGraphicObject(typeof(IGraphicDualSignal)) as IGraphicDualSignal;

                    if (newGraphicObj.IBase != null)
                    {
                        newGraphicObj.IBase.ObjNumber = ObjectNumber;
                        newGraphicObj.IBase.ChildList.AddRange(IBase.ChildList);
                        newGraphicObj.IBase.Parent = IBase.Parent;
                    }

                    if (SafeController.PrintObjectTable != null)
                    {
                        SafeController.PrintObjectTable.Add(ObjectNumber, newGraphicObj);
                    }
                }
                else if (SafeController.CopyAction == CopyAction.TemporaryHardCopy)
                {
                    // A hard copy keeps the object number, network number and parent; its child
                    // list is merged from the clipboard data further down.
                    newGraphicObj.IBase = GraphicManager.CreateFootlooseGraphicObject(typeof(IGraphicDualSignal)) as IGraphicDualSignal;

                    if (newGraphicObj.IBase != null)
                    {
                        newGraphicObj.IBase.ObjNumber = ObjectNumber;
                        newGraphicObj.IBase.NetworkNumber = NetworkNumber;
                        newGraphicObj.IBase.Parent = DualSignalData.Parent;
                    }
                }
                else
                {
                    // Every other copy action gets a new data object from the view's graphic data.
                    newGraphicObj.IBase = SafeController.MyGraphView.MyGraphicData.CreateGraphicObject(typeof(IGraphicDualSignal)) as IGraphicDualSignal;
                }

                // init children object
                base.InitCopiedObject(newObj);

                // Runs after base.InitCopiedObject, so the children already exist when the
                // clipboard data is read.
                newGraphicObj.ReadClipboardData(ClipboardData);

                // rebuild child list
                // children are already be newly created and present
                foreach (GoObject go in ((GoGroup)newObj).GetEnumerator())
                {
                    // Each child that is a GraphicNodeBase appends its object number, so the list
                    // order follows the group's enumeration order.
                    GraphicNodeBase grgo = go as GraphicNodeBase;
                    if (grgo != null)
                    {
                        newObj.IBase.ChildList.Add(grgo.ObjectNumber);
                    }
                }

                // For a hard copy, clipboard child IDs are added only when they are not yet in the
                // list, so each ID appears once.
                if (SafeController.CopyAction == CopyAction.TemporaryHardCopy)
                {
                    // maps the swapped out IDs the corresponding comment objects
                    foreach (long id in ClipboardData.ChildList)
                    {
                        if (!newObj.IBase.ChildList.Contains(id))
                        {
                            newObj.IBase.ChildList.Add(id);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the children of the dual signal
        /// </summary>
        /// <param name="newgroup"></param>
        /// <param name="env"></param>
        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "System.InvalidOperationException.#ctor(System.String)")]
        protected override void CopyChildren(GoGroup newgroup, GoCopyDictionary env)
        {
            // The copy target is used below as a DualSignal without a type check.
            DualSignal dualGroup = newgroup as DualSignal;
            Signal tempSignal = null;

            foreach (var oldChild in GetEnumerator())
            {
                var newChild = env.Copy(oldChild);
                var newPoint = newChild as GoStroke;

                // Strokes such as the binders are not added to the copy; new binders are built at
                // the end.
                if (newPoint == null)
                {
                    // exclude points during copy
                    newgroup.Add(newChild);
                }

                // The first copied signal is held until a second arrives, and then the one with
                // the smaller Top becomes channel one (DualSignalPosition 1); with fewer than two
                // signals, the channels of the copy are not assigned here.
                var newSignal = newChild as Signal;
                if (newSignal != null)
                {
                    if (tempSignal == null)
                    {
                        tempSignal = newSignal;
                    }
                    else
                    {
                        if (tempSignal.Top < newSignal.Top)
                        {
                            tempSignal.DualSignalPosition = 1;
                            dualGroup.channelOne = tempSignal;
                            newSignal.DualSignalPosition = 2;
                            dualGroup.channelTwo = newSignal;
                        }
                        else if (tempSignal.Top > newSignal.Top)
                        {
                            tempSignal.DualSignalPosition = 2;
                            dualGroup.channelTwo = tempSignal;
                            newSignal.DualSignalPosition = 1;
                            dualGroup.channelOne = newSignal;
                        }
                        else
                        {
                            // Two signals with equal Top cannot be ordered, so the copy fails.
                            throw new InvalidOperationException("Invalid position information about the signal inside the DualSignal value");
                        }
                    }
                }
            }

            // A fresh two-slot array is filled by CreateBinders, which reads the channel fields
            // assigned above, so those must already be set.
            dualGroup.binders = new GoStroke[2];
            dualGroup.CreateBinders();
        }

        /// <summary>
        /// Gets the nearest connection point to the input connectionPoint in the Graph
        /// The search will be limited to the given parameters
        /// </summary>
        /// <param name="rect">the the area where the connection point must be</param>
        internal override SafeConnectionPoint GetConnectionPoint(RectangleF rect)
        {
            // Channel one is searched first, and channel two only when it finds nothing; the
            // result is null when neither has a connection point in rect.
            SafeConnectionPoint cp = this.channelOne.GetConnectionPoint(rect);

            if (cp == null)
            {
                cp = this.channelTwo.GetConnectionPoint(rect);
            }

            return cp;
        }

        internal override Boolean GetConnectionPoint(PointF testPoint, out PointF connectionPoint, out Byte dir, ref long objNumber, out Boolean conPointHit)
        {
            // Set up front; each channel call assigns objNumber, connectionPoint, dir and
            // conPointHit as out values, and the first channel reporting a hit decides the result.
            conPointHit = false;

            if (this.channelOne.HitConnectionPoint(testPoint, out objNumber, out connectionPoint, out dir, out conPointHit))
            {
                return true;
            }

            if (this.channelTwo.HitConnectionPoint(testPoint, out objNumber, out connectionPoint, out dir, out conPointHit))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Used to move the childeren of the object
        /// </summary>
        /// <param name="old"></param>
        protected override void MoveChildren(RectangleF old)
        {
            // The move delta is the current Left and Top minus the old bounds; for old X 100 and
            // Left 120, every child moves 20 pixels right with its size unchanged.
            float x = base.Left - old.X;
            float y = base.Top - old.Y;

            foreach (GoObject go in this.GetEnumerator())
            {
                RectangleF rb = go.Bounds;
                go.Bounds = new RectangleF(rb.X + x, rb.Y + y, rb.Width, rb.Height);
            }
        }

        /// <summary>
        /// Copies the Dualsignal and his signals
        /// </summary>
        /// <param name="env"></param>
        public override GoObject CopyObject(GoCopyDictionary env)
        {
            // InitCopiedObject runs only for the four listed copy actions; for any other action
            // the base copy is returned as it is.
            DualSignal n = (DualSignal)base.CopyObject(env);

            if (SafeController.CopyAction == CopyAction.DragDropCopy || SafeController.CopyAction == CopyAction.PasteFromClipboard || SafeController.CopyAction == CopyAction.TemporaryPrintCopy || EditorController.CopyAction == CopyAction.TemporaryHardCopy)
            {
                this.InitCopiedObject(n);
            }

            return n;
        }

        /// <summary>
        /// Resets the selected DualSignal
        /// </summary>
        internal override void SeperateSignals()
        {
            // All steps run in one transaction named "SeperateSignals", so a single undo restores
            // the group.
            SafeController.MyView.StartTransaction();

            // The change is recorded before any child is detached.
            this.Changed(ChangeSeperateDualSignals, 0, null, GoObject.NullRect, 0, null, GoObject.NullRect);

            // Each channel leaves the group, becomes selectable, loses its parent and is added to
            // the default layer as a standalone signal.
            this.ChannelOne.Remove();
            this.ChannelTwo.Remove();
            this.ChannelOne.Selectable = true;
            this.ChannelTwo.Selectable = true;

            this.ChannelOne.IBase.Parent = 0;
            this.ChannelTwo.IBase.Parent = 0;

            this.SafeController.DefaultLayer.Add(this.ChannelOne);
            this.SafeController.DefaultLayer.Add(this.ChannelTwo);

            // move also comments
            for (int i = 2; i < this.IBase.ChildList.Count; i++)
            {
                // Entries from index 2 on are the non-channel children; only their parent link is
                // cleared.
                GraphicNode gn = SafeController.GetGraphicNode(this.IBase.ChildList[i]);

                if (gn != null)
                {
                    gn.IBase.Parent = 0;
                }
            }

            // The group is marked deleted and removed once its children are detached.
            this.Deleted = true;
            this.Remove();
            SafeController.MyView.FinishTransaction("SeperateSignals");
        }

        internal override void ConnectDataObject()
        {
            base.ConnectDataObject();
            // Invariant culture keeps the number text independent of regional settings.
            this.ObjectNumberText.Text = IBase.ObjNumber.ToString(CultureInfo.InvariantCulture);

            // Zero entries are removed before the signal numbers are appended after whatever
            // entries remain.
            IBase.ChildList.RemoveAll(EditorUtils.IsZero);

            // Start registering the former hardware signals:
            foreach (GoObject go in GetEnumerator())
            {
                var signal = go as Signal;
                if (signal != null)
                {
                    // Each Signal child is linked to this group, registered as a footloose object,
                    // listed as a child and labelled with its own number.
                    signal.IBase.Parent = IBase.ObjNumber;
                    SafeController.MyGraphView.MyGraphicData.AddFootlooseGraphicObject(signal.SignalData);
                    IBase.ChildList.Add(signal.SignalData.ObjNumber);
                    signal.ObjectNumberText.Text = signal.SignalData.ObjNumber.ToString(CultureInfo.InvariantCulture);
                }
            }
            // End registering the former hardware signals
        }

        public override void ChangeValue(GoChangedEventArgs e, bool undo)
        {
            if (e != null)
            {
                switch (e.SubHint)
                {
                    case 10003:
                        // update x,y coordinates to the graphic data object
                        var desiredLocation = (PointF)e.GetValue(undo);
                        DualSignalData.Left = desiredLocation.X / this.EditorController.LineGridWidth;
                        DualSignalData.Top = desiredLocation.Y / this.EditorController.LineGridHeight;
                        channelOne.IBase.Left = DualSignalData.Left;
                        channelOne.IBase.Top = DualSignalData.Top;
                        channelTwo.IBase.Left = DualSignalData.Left;
                        // Keeps channel two four grid units below channel one, as in the Location
                        // setter.
                        channelTwo.IBase.Top = DualSignalData.Top + 4;
                        break;

                    case 10014:
                        // check that the the base object has at least 2 Child list elements
                        if (IBase.ChildList.Count >= 2)
                        {
                            // the child objects are considered to be composite objects: re-insert them when parent is re-inserted in instance:
                            for (var i = 0; i < IBase.ChildList.Count; i++)
                            {
                                // Only entries 0 and 1 are treated as channels: entry 1 is
                                // assigned to ChannelOne and entry 0 to ChannelTwo.
                                if (i < 2)
                                {
                                    GraphicNode gn = SafeController.GetGraphicNode(IBase.ChildList[i]);
                                    if (gn != null)
                                    {
                                        Signal s = gn as Signal;
                                        if (s != null)
                                        {
                                            if (i == 1)
                                            {
                                                ChannelOne = s;
                                            }
                                            else
                                            {
                                                ChannelTwo = s;
                                            }

                                            // With undo set, the signal is put back inside the
                                            // group as a non-selectable, undeleted child with this
                                            // network and parent; otherwise it is detached as a
                                            // standalone selectable signal, as in SeperateSignals.
                                            if (undo)
                                            {
                                                s.Selectable = false;
                                                s.Deleted = false;
                                                s.NetworkNumber = NetworkNumber;
                                                s.IBase.Parent = ObjectNumber;
                                                this.InsertAfter(null, s);
                                            }
                                            else
                                            {
                                                s.Selectable = true;
                                                s.Remove();
                                                s.IBase.Parent = 0;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Later entries only have their parent link set or cleared.
                                    GraphicNode gn = SafeController.GetGraphicNode(IBase.ChildList[i]);
                                    if (gn != null)
                                    {
                                        if (undo)
                                        {
                                            gn.IBase.Parent = ObjectNumber;
                                        }
                                        else
                                        {
                                            gn.IBase.Parent = 0;
                                        }
                                    }
                                }
                            }
                        }
                        break;

                    default:
                        // Any other change hint is handled by the base class.
                        base.ChangeValue(e, undo);
                        break;
                }
            }
        }

        public override bool Movable
        {
            get
            {
                // Moving also needs the network manager to allow moves in this network; the setter
                // stores only the base flag.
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
                // Selection also needs the network manager's permission for this network.
                return base.Selectable && SafeController.ActualSafeNetworkManager.IsSelectAllowed(IBase.NetworkNumber);
            }
            set
            {
                base.Selectable = value;
            }
        }

        internal override void SwitchOnlineOnOff(bool on)
        {
            // Online the binders are hidden and offline they are shown; slots not yet created are
            // skipped.
            if (on)
            {
                if (binders[0] != null)
                    binders[0].Visible = false;

                if (binders[1] != null)
                    binders[1].Visible = false;
            }
            else
            {
                if (binders[0] != null)
                    binders[0].Visible = true;

                if (binders[1] != null)
                    binders[1].Visible = true;
            }
        }

        internal override List<long> GetAllPredeccessors()
        {
            // Concatenates the predecessors of each Signal child without removing duplicates; the
            // list is empty when there are no signal children.
            List<long> predList = new List<long>();

            foreach (GoObject obj in GetEnumerator())
            {
                Signal channel = obj as Signal;
                if (channel != null)
                {
                    predList.AddRange(channel.GetAllPredeccessors());
                }
            }

            return predList;
        }

        internal override List<long> GetAllSuccessors()
        {
            List<long> successorList = new List<long>();

            foreach (GoObject obj in GetEnumerator())
            {
                Signal channel = obj as Signal;
                if (channel != null)
                {
                    successorList.AddRange(channel.GetAllSuccessors());
                }
            }
            return successorList;
        }

        internal override void AddSignalInfoComment()
        {
            // Only the channel last stored in HitChannel gets the info comment; if none is set,
            // nothing happens.
            if (hitChannel != null)
            {
                hitChannel.AddSignalInfoComment();
            }
        }

        /// <summary>
        /// Marks the comments of this object and of its signals
        /// </summary>
        /// <param name="sel">the selection</param>
        /// <param name="commentConnectors">the comment connectors</param>
        internal override void MarkAllComments(GoSelection sel, List<CommentConnector> commentConnectors)
        {
            // A deleted group marks nothing, not even through the base call.
            if (IBase.Deleted)
            {
                return;
            }

            base.MarkAllComments(sel, commentConnectors);

            // Channels are found through the child-list IDs rather than the group's children, and
            // only entries that resolve to a Signal have their comments marked.
            foreach (long id in IBase.ChildList)
            {
                // workaround for comment not delete during group undo-stack-entry
                Signal s = SafeController.GetGraphicNode(id) as Signal;
                if (s != null)
                {
                    s.MarkAllComments(sel, commentConnectors);
                }
            }
        }

        public override void RemoveSelectionHandles(GoSelection  sel)
        {
            base.RemoveSelectionHandles(sel);

            // After the base call, each Signal in the child list has its comment connectors
            // removed from the default layer, and its connector list is cleared.
            foreach (long id in IBase.ChildList)
            {
                // workaround for comment not delete during group undo-stack-entry
                Signal s = SafeController.GetGraphicNode(id) as Signal;
                if (s != null)
                {
                    if (s.CommentConnectorList != null)
                    {
                        foreach (CommentConnector c in s.CommentConnectorList)
                        {
                            SafeController.MyGraphView.Layers.Default.Remove(c);
                        }

                        s.CommentConnectorList.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Channel one is tested first and channel two only if it misses; the hit channel's partner
        /// is then called with PointF.Empty. The third branch covers the area between the channels:
        /// X from channel one's Left up to Right minus Height, and Y from its Bottom to channel
        /// two's Top; for Left 0, Right 100 and Height 20, X must be in [0, 80).
        /// </summary>
        internal override Boolean SetMarkForReplaceIfAreaHit(PointF hitPointF)
        {
            Boolean setMark;

            if (this.channelOne.SetMarkForReplaceIfAreaHit(hitPointF))
            {
                this.channelTwo.SetMarkForReplaceIfAreaHit(PointF.Empty);
                setMark = true;
            }
            else if (this.channelTwo.SetMarkForReplaceIfAreaHit(hitPointF))
            {
                this.channelOne.SetMarkForReplaceIfAreaHit(PointF.Empty);
                setMark = true;
            }
            else if (hitPointF.X >= ChannelOne.Left
                  && hitPointF.X < (ChannelOne.Right - ChannelOne.Height)
                  && hitPointF.Y >= ChannelOne.Bottom
                  && hitPointF.Y <= ChannelTwo.Top)
            {
                // mark the channel if the left area of the dual signal is hit
                this.channelOne.SetMarkForReplaceIfAreaHit(PointF.Empty);
                this.channelTwo.SetMarkForReplaceIfAreaHit(PointF.Empty);
                setMark = true;
            }
            else
            {
                setMark = false;
            }

            return setMark;
        }

        internal override void ResetMarkForReplace()
        {
           // Both channels are reset, whichever one was marked.
           this.channelOne.ResetMarkForReplace();
           this.channelTwo.ResetMarkForReplace();
        }

        /// <summary>
        /// Creates the visual representation of the Dualsignal
        /// Is used when a new DualSignal is dropped on the Graph
        /// </summary>
        internal void Create()
        {
            // Grid units are converted to pixels; for Left 3 and LineGridWidth 10, X is 30.
            PointF newPos = new PointF(DualSignalData.Left * SafeController.LineGridWidth, DualSignalData.Top * SafeController.LineGridHeight);

            Position = newPos;

            // The group is selectable but cannot be resized or reshaped, and the channels are not
            // selectable, so a click selects the whole pair.
            Selectable = true;
            this.Resizable = false;
            this.Reshapable = false;

            ChannelOne.Selectable = false;
            ChannelTwo.Selectable = false;

            this.InsertBefore(null, this.ChannelOne);
            this.InsertBefore(null, this.ChannelTwo);

            // The flag is true only while ArrangeChildren runs and is cleared right after it.
            keepObjectCommentPosition = true;
            ArrangeChildren();
            keepObjectCommentPosition = false;
        }

        /// <summary>
        /// Makes the required rearrangements after a signal has been added to the object.
        /// </summary>
        private void ArrangeChildren()
        {
            // The data width comes from channel one and the height is fixed at 6 grid units.
            IBase.Width = ChannelOne.SignalData.Width;
            IBase.Height = 6;
            // Data and graphics are aligned the same way: four grid units and four line-grid
            // heights below channel one, for example 40 pixels when LineGridHeight is 10.
            ChannelTwo.SignalData.Top = ChannelOne.IBase.Top + 4;
            ChannelTwo.Location = new PointF(ChannelOne.Location.X, ChannelOne.Location.Y + 4 * SafeController.LineGridHeight);

            // The binders read channel two's Bottom, so they must be created after channel two is
            // placed.
            this.CreateBinders();
            
            AddObjectNumber();
            AddNetworkNumber();
        }

        /// <summary>
        /// Creates the Binders which connects the 2 Signals
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        private void CreateBinders()
        {
            // Each binder runs from channel one's top edge to channel two's bottom edge, one
            // line-grid width in from the left (binder 0) or right (binder 1) edge; for a channel
            // Left of 40 and a width of 10, binder 0 is at X 50. Both share one gray dashed pen
            // and are neither selectable nor copyable.
            float lw = SafeController.LineGridWidth;
            Pen arrow = new Pen(Color.Gray, 2);
            arrow.DashPattern = new float[] { 1, 1 };

            binders[0] = new GoStroke();
            binders[0].Selectable = false;
            binders[0].Copyable = false;
            binders[0].Pen = arrow;
            binders[0].AddPoint(new PointF(ChannelOne.Left + lw, ChannelOne.Top));
            binders[0].AddPoint(new PointF(ChannelTwo.Left + lw, ChannelTwo.Bottom));

            binders[1] = new GoStroke();
            binders[1].Selectable = false;
            binders[1].Copyable = false;
            binders[1].Pen = arrow;
            binders[1].AddPoint(new PointF(ChannelOne.Right - lw, ChannelOne.Top));
            binders[1].AddPoint(new PointF(ChannelTwo.Right - lw, ChannelTwo.Bottom));

            // Binder 1 is inserted before binder 0.
            this.InsertBefore(null, this.binders[1]);
            this.InsertBefore(null, this.binders[0]);
        }

        #endregion
    }
}
