/*
 * Draws one function or function block of the safe graphical editor as a GoDiagram group made of a
 * body rectangle, a name label, an optional icon, an instance name, object and network numbers,
 * and one child for each formal parameter or constant. Create builds these children from the
 * block's data object. ArrangeChildren then lays them out in input and output columns on the line
 * grid and writes the resulting size back to the data. Moving, resizing and adding or removing
 * duplicated input parameters each record change events that ChangeValue replays for undo and
 * redo. Copy, paste, print and hard copies go through CopyObject and InitCopiedObject, which carry
 * block fields across in ClipboardData. In online mode a diagnostic code text and a red error
 * frame are drawn on top of the body.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using Northwoods.Go;

using Syritia.GraphicData;
using Syritia.GraphicData.Internal;
using Syritia.ST.Graphic.GraphicEditorBase;



namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    /// <summary>
    /// Implementation of a standard function block for the safe editor.
    /// </summary>
    [Serializable]
    internal class FunctionBlock : GraphicNode
    {
        /// <summary>
        /// Upper bound used by AddInputParameterPossible. Adding is allowed only while fewer than
        /// 16 non-deleted duplicatable parameters exist, so a block with 15 may grow to 16 and then
        /// stops offering the option.
        /// </summary>
        private const int MaxDuplicatedParameter = 16;
        /// <summary>
        /// Lower bound used by RemoveInputParameterPossible. Removal is offered only while more
        /// than 2 duplicatable parameters exist, so a block with 3 can drop to 2 but not below.
        /// </summary>
        private const int MinDuplicatedParameter = 2;

        /// <summary>
        /// Widths of the input and output parameter columns. Create sets them from the widest
        /// visible parameter for functions, or to one grid width for function blocks.
        /// ArrangeChildren rounds them up to line-grid multiples before it sizes parameter bodies
        /// with them.
        /// </summary>
        private float maxInParameterWidth;
        private float maxOutParameterWidth;

        /// <summary>
        /// The name label, created in Create or re-linked in CopyChildren. ArrangeChildren
        /// stretches it over the whole body and bottom-centres the text.
        /// </summary>
        private ObjectText lbName;
        /// <summary>
        /// Instance name label. It stays null for functions and footloose blocks, which is why
        /// InstanceNameVisible checks for null.
        /// </summary>
        private ObjectText instanceNameText;
        /// <summary>
        /// Body rectangle. SurroundingRect, the icon and error frame placement, and the number
        /// texts all read their positions from its bounds.
        /// </summary>
        private GoRectangle lbSurroundingRect;
        /// <summary>
        /// Extra tooltip text. GetToolTip appends it on a new line only while the controller is
        /// online and the text is not empty.
        /// </summary>
        private string onlineToolTipAddition;
        /// <summary>
        /// Last diagnostic code received. It is kept even while hidden, so ShowDiagCode and
        /// SwitchOnlineOnOff can display it again without it being resent.
        /// </summary>
        private string diagCode;
        /// <summary>
        /// Backing value for OnlineErrorState, which also adds or removes the red frame.
        /// </summary>
        private bool onlineErrorState;

        /// <summary>
        /// The NonSerialized fields below are not stored when the block is serialized. After
        /// deserialization they are null or false, so the error frame, icon, image and diagnostic
        /// text are absent and showDiagCode starts off.
        /// </summary>
        [NonSerialized]
        private GoRectangle onlineErrorRectangle;
        [NonSerialized]
        private Image functionBlockImage;
        [NonSerialized]
        private GoNodeIcon functionBlockIcon;
        [NonSerialized]
        private bool showDiagCode;
        [NonSerialized]
        private SafeObjectText diagCodeObjectText;

        /// <summary>
        /// Chooses between the solid and transparent variant of every body brush in
        /// DetermineBodyBrush.
        /// </summary>
        private bool isSolid = true;

        /// <summary>
        /// The base constructor receives the data object and controller. No children exist after
        /// construction, so Create or Refurbish must run before layout, painting or hit tests.
        /// </summary>
        internal FunctionBlock(SafeEditorController safeController, IGraphicSafeFunctionBlock iSFB)
            : base(iSFB, safeController)
        {
            // Assigning through FunctionBlockData stores the data object in IBase, which every
            // other member reads.
            this.FunctionBlockData = iSFB;
            // The invariant culture keeps the number formatted as plain digits whatever the user's
            // locale.
            this.ObjectNumberText.Text = iSFB.ObjNumber.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets a value indicating whether the input parameters are duplicatable.
        /// </summary>
        /// <value><c>true</c> if the input parameter can be duplicated otherwise, <c>false</c>.</value>
        internal bool InputParametersDuplicatable
        {
            get
            {
                // Walks only the group's direct children. It returns at the first duplicatable
                // parameter that is not deleted, so a block whose duplicatable parameters are all
                // deleted reports false.
                foreach (object graphicNode in this)
                {
                    Parameter param = graphicNode as Parameter;
                    if (param != null
                        && param.ParameterData.AbleToDuplicate
                        && !param.Deleted)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether adding an input parameter is possible (current number is less than max).
        /// </summary>
        /// <value><c>true</c> if an additional parameter can be added  otherwise, <c>false</c>.</value>
        internal bool AddInputParameterPossible
        {
            get
            {
                // A network that does not permit changes disables adding, whatever the parameter
                // count.
                if (!this.SafeController.ActualSafeNetworkManager.IsChangeAllowed(this.NetworkNumber))
                {
                    return false;
                }

                // Counts duplicatable, non-deleted direct parameter children in the same way as
                // InputParametersDuplicatable.
                int number = 0;

                foreach (object graphicNode in this)
                {
                    Parameter param = graphicNode as Parameter;
                    if (param != null
                        && param.ParameterData.AbleToDuplicate
                        && !param.Deleted)
                    {
                        number++;
                    }
                }

                // The non-zero check stops blocks without duplicatable parameters from offering
                // the option. With 3 counted, 3 < 16 gives true; with 16, false; with 0, false.
                if (number != 0 && number < FunctionBlock.MaxDuplicatedParameter)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether removing an input parameter is possible (> minimum number of parameters).
        /// </summary>
        /// <value><c>true</c> if an parameter can be removed otherwise, <c>false</c>.</value>
        internal bool RemoveInputParameterPossible
        {
            get
            {
                // The same network permission gate as AddInputParameterPossible.
                if (!this.SafeController.ActualSafeNetworkManager.IsChangeAllowed(this.NetworkNumber))
                {
                    return false;
                }

                int number = 0;

                foreach (object graphicNode in this)
                {
                    Parameter param = graphicNode as Parameter;
                    if (param != null
                        && param.ParameterData.AbleToDuplicate
                        && !param.Deleted)
                    {
                        number++;
                    }
                }

                // With 3 counted, 3 > 2 gives true; with 2, false. The zero check is covered by
                // the bound but keeps the structure parallel to the add case.
                if (number != 0 && number > FunctionBlock.MinDuplicatedParameter)
                {
                    return true;
                }

                return false;
            }
        }

        internal string OnlineToolTipAddition
        {
            get
            {
                // Plain accessor; GetToolTip reads the field directly.
                return this.onlineToolTipAddition;
            }

            set
            {
                this.onlineToolTipAddition = value;
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal string DiagCode
        {
            get
            {
                return this.diagCode;
            }

            set
            {
                // The value is stored before the refresh. DoShowDiagCode first removes the
                // previous text, then draws the new one only if the controller is online and
                // showDiagCode is on.
                this.diagCode = value;
                this.DoShowDiagCode(value);
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal bool OnlineErrorState
        {
            get
            {
                return this.onlineErrorState;
            }

            set
            {
                // Stored first, then the red frame is created and inserted for true, or removed
                // and dropped for false.
                this.onlineErrorState = value;
                this.ShowOnlineErrorRectangle(value);
            }
        }

        internal IGraphicSafeFunctionBlock FunctionBlockData
        {
            get
            {
                // The as-cast yields null if IBase holds some other data type, which would make
                // most members of this class throw.
                return this.IBase as IGraphicSafeFunctionBlock;
            }

            set
            {
                this.IBase = value;
            }
        }

        /// <summary>
        /// Set-only. Create reads the field when inserting the icon, so the image must be assigned
        /// before Create for the block's own picture to appear; InitCopiedObject assigns it itself.
        /// </summary>
        internal Image FunctionBlockImage
        {
            set
            {
                this.functionBlockImage = value;
            }
        }

        /// <summary>
        /// Gets or sets the location.
        /// </summary>
        public override PointF Location
        {
            get
            {
                return base.Location;
            }

            set
            {
                // The old location is captured first because ReplaceComments and the final change
                // record both need it.
                PointF oldPoint = base.Location;
                PointF newPoint = new PointF(value.X, value.Y);
                // The requested point is snapped to the grid. Its line-grid coordinates are then
                // stored rounded in the data; for example, with a line grid width of 10, a snapped
                // X of 120 gives Left 12.
                newPoint = this.SafeController.FindNearestGridPoint(newPoint);
                this.FunctionBlockData.Left = (int)Math.Round(newPoint.X / this.SafeController.LineGridWidth);
                this.FunctionBlockData.Top = (int)Math.Round(newPoint.Y / this.SafeController.LineGridHeight);
                // Both Location and Position receive the snapped point.
                base.Location = newPoint;
                base.Position = newPoint;
                // Receives the snapped, previous and requested points.
                this.ReplaceComments(newPoint, oldPoint, value);
                // The data Left and Top are written first because UpdateLBSurroundingRect and
                // ArrangeChildren take the body position from the data, not from the point passed
                // in.
                this.UpdateLBSurroundingRect();
                this.ArrangeChildren();
                // Records the move with the old and new points. ChangeValue's ChangedLocation case
                // writes whichever one undo or redo supplies back to the data.
                Changed(ChangedLocation, 0, oldPoint, GoObject.NullRect, 0, this.Location, GoObject.NullRect);
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public bool ShowDiagCode
        {
            get
            {
                return this.showDiagCode;
            }

            set
            {
                this.showDiagCode = value;
                // Hiding passes an empty string, which DoShowDiagCode treats as nothing to draw.
                // The stored diagCode is left intact, so turning the flag back on restores it.
                if (!value)
                {
                    this.DoShowDiagCode(string.Empty);
                }
                else
                {
                    this.DoShowDiagCode(this.diagCode);
                }
            }
        }

        /// <summary>
        /// get the surrounding rect of the function block
        /// </summary>
        internal override Rectangle SurroundingRect
        {
            get
            {
                // The horizontal extent comes from the body rectangle, while the vertical extent
                // comes from the bounds of the whole group, which include every child. The
                // controller converts all four edges to line-grid coordinates, and width and
                // height are the differences of those values.
                int left = SafeController.FindNearestLineGridKoordinatesHorPos(this.lbSurroundingRect.Left);
                int right = SafeController.FindNearestLineGridKoordinatesHorPos(this.lbSurroundingRect.Right);

                int top = this.SafeController.FindNearestLineGridKoordinatesVertPos(this.Bounds.Top);
                int bottom = this.SafeController.FindNearestLineGridKoordinatesVertPos(this.Bounds.Bottom);

                return new Rectangle(left, top, right - left, bottom - top);
            }
        }

        /// <summary>
        /// Gets the frame pen depending on show frame flag
        /// </summary>
        internal Pen FramePen
        {
            get
            {
                // The ParameterFrame editor setting chooses between the visible frame pen and the
                // transparent one.
                return this.SafeController.EditorProperties.ParameterFrame ?
                    this.SafeController.SafeDrawingManager.FramePen : this.SafeController.SafeDrawingManager.TransparentPen;
            }
        }

        /// <summary>
        /// Determines the brush of the functionblock from if safe fb or not.
        /// </summary>
        /// <returns>The body color of the functionblock (Brush).</returns>
        internal Brush DetermineBodyBrush()
        {
            Brush functionBlockBodyBrush = null;

            // Firmware blocks are split further by IsSafeFB; library, user and undefined blocks
            // each have their own brush pair. Any other FBType value falls back to the undefined
            // brushes.
            switch (this.FunctionBlockData.FBType)
            {
                case FBType.Firmware:

                    if (this.IsSafeFB())
                    {
                        functionBlockBodyBrush = isSolid
                            ? this.SafeController.SafeDrawingManager.SafeFbFirmwareBodyBrush
                            : this.SafeController.SafeDrawingManager.SafeFbFirmwareBodyTransparentBrush;
                    }
                    else
                    {
                        functionBlockBodyBrush = isSolid
                            ? this.SafeController.SafeDrawingManager.FbFirmwareBodyBrush
                            : this.SafeController.SafeDrawingManager.FbFirmwareBodyTransparentBrush;    
                    }

                    break;
                case FBType.Library:

                    functionBlockBodyBrush = isSolid
                            ? this.SafeController.SafeDrawingManager.FbLibraryBodyBrush
                            : this.SafeController.SafeDrawingManager.FbLibraryBodyTransparentBrush;

                    break;
                case FBType.User:

                    functionBlockBodyBrush = isSolid
                            ? this.SafeController.SafeDrawingManager.FbUserBodyBrush
                            : this.SafeController.SafeDrawingManager.FbUserBodyTransparentBrush;

                    break;
                case FBType.Undefined:

                    functionBlockBodyBrush = isSolid
                            ? this.SafeController.SafeDrawingManager.FbUndefinedBodyBrush
                            : this.SafeController.SafeDrawingManager.FbUndefinedBodyTransparentBrush;

                    break;
                default:

                    functionBlockBodyBrush = isSolid
                            ? this.SafeController.SafeDrawingManager.FbUndefinedBodyBrush
                            : this.SafeController.SafeDrawingManager.FbUndefinedBodyTransparentBrush;

                    break;
            }

            return functionBlockBodyBrush;
        }

        /// <summary>
        /// Determines whether this is a safety function block.
        /// </summary>
        /// <returns><c>true</c> if the block name marks a safety block, otherwise <c>false</c>.</returns>
        internal bool IsSafeFB()
        {
            // The check is purely on the name and is ordinal, hence case-sensitive. "AND_S" and
            // "SF_X" match, and "EN_OUT" must match exactly, while "sf_x" does not match.
            return this.FunctionBlockData.FBName.EndsWith("_S", StringComparison.Ordinal) ||
                   this.FunctionBlockData.FBName.StartsWith("SF_", StringComparison.Ordinal) ||
                   this.FunctionBlockData.FBName.Equals("EN_OUT", StringComparison.Ordinal);
        }

        internal override void UpdateConnectionPoints()
        {
            // Forwards the update to each direct parameter child; constants and other children are
            // not touched.
            foreach (object graphicNode in this)
            {
                Parameter param = graphicNode as Parameter;
                if (param != null)
                {
                    param.UpdateConnectionPoints();
                }
            }
        }

        /// <summary>
        /// Gets selected object
        /// </summary>
        public override GoObject SelectionObject
        {
            get
            {
                // never select the child objects of the function block
                return this;
            }
        }

        /// <summary>
        /// Gets or sets the InstanceNameText
        /// </summary>
        public ObjectText InstanceNameText
        {
            get
            {
                return this.instanceNameText;
            }

            set
            {
                this.instanceNameText = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether InstanceNameVisible
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal bool InstanceNameVisible
        {
            get
            {
                if (this.InstanceNameText == null)
                {
                    return false;
                }

                return this.InstanceNameText.Visible;
            }

            set
            {
                if (this.InstanceNameText != null)
                {
                    this.InstanceNameText.Visible = value;
                }
            }
        }

        /// <summary>
        /// sets size and location to data
        /// </summary>
        internal override void SetBoundsToData()
        {
            // Does nothing for the block itself. The Location setter writes Left and Top to the
            // data, and ArrangeChildren writes Width and Height.
            return;
        }

        /// <summary>
        /// copy the children from from newgrooup over env.
        /// </summary>
        /// <param name="newgroup">The new group</param>
        /// <param name="env">The copy dictionary</param>
        protected override void CopyChildren(GoGroup newgroup, GoCopyDictionary env)
        {
            // If the new group is not a FunctionBlock, no children are copied at all.
            FunctionBlock newObj = newgroup as FunctionBlock;
            if (newObj != null)
            {
                foreach (object child in this)
                {
                    GoObject obj = child as GoObject;
                    if (obj != null)
                    {
                        // Each child is copied through the copy dictionary; a child for which Copy
                        // returns null is skipped.
                        GoObject copy = env.Copy(obj);
                        if (copy != null)
                        {
                            newgroup.Add(copy);
                            //fill up references
                            if ((object)obj == (object)this.lbName)
                            {
                                newObj.lbName = copy as SafeObjectText;
                            }
                            else if ((object)obj == (object)this.lbSurroundingRect)
                            {
                                newObj.lbSurroundingRect = copy as GoRectangle;
                            }
                            else if ((object)obj == (object)this.InstanceNameText)
                            {
                                newObj.InstanceNameText = copy as ObjectText;
                            }
                            else
                            {
                                Parameter param = copy as Parameter;
                                if (param != null)
                                {
                                    // A copied parameter lays out its own children once it has
                                    // been added to the new group.
                                    param.ArrangeChildren();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get the connectionpoint for testPoint
        /// </summary>
        /// <param name="rect">The checking point</param>
        /// <returns>The connectionpoint or null.</returns>
        internal override SafeConnectionPoint GetConnectionPoint(RectangleF rect)
        {
            // Iterates a snapshot of the children. The first parameter that returns a non-null
            // point wins; the result is null when no parameter matches or there are no parameters.
            GoObject[] array = this.CopyArray();
            SafeConnectionPoint point = null;
            foreach (GoObject child in array)
            {
                Parameter param = child as Parameter;
                if (param != null)
                {
                    point = param.GetConnectionPoint(rect);
                }

                if (point != null)
                {
                    break;
                }
            }

            return point;
        }

        /// <summary>
        /// Move the children according to changes in self size.
        /// </summary>
        /// <param name="old">The old bouding rect</param>
        protected override void MoveChildren(RectangleF old)
        {
            // Moves every child by the offset of the new top-left from the old one. For example,
            // if the block moves from (100, 50) to (130, 50), each child shifts 30 to the right
            // and keeps its size.
            float dx = Left - old.X;
            float dy = Top - old.Y;
            foreach (GoObject child in this)
            {
                RectangleF r = child.Bounds;
                child.Bounds = new RectangleF(r.X + dx, r.Y + dy, r.Width, r.Height);
            }
        }

        /// <summary>
        /// Redraws the fb according to new settings.
        /// </summary>
        internal override void Repaint()
        {
            // The rectangle is null until Create has run, so only the parameters would repaint in
            // that case.
            if (this.lbSurroundingRect != null)
            {
                this.lbSurroundingRect.Pen = this.FramePen;
                this.lbSurroundingRect.Shadowed = this.SafeController.EditorProperties.FBShadow;
            }

            foreach (object graphicNode in this)
            {
                Parameter param = graphicNode as Parameter;
                if (param != null)
                {
                    param.Repaint();
                }
            }
        }

        internal override void SwitchOnlineOnOff(bool on)
        {
            // Switching off clears the error state, which removes the red frame, and hides the
            // diagnostic text. Switching on shows the stored code, but DoShowDiagCode checks the
            // controller's OnlineActive, so that flag must already be true or nothing appears.
            if (!on)
            {
                this.OnlineErrorState = false;
                this.DoShowDiagCode(string.Empty);
            }
            else
            {
                this.DoShowDiagCode(this.diagCode);
            }
        }

        internal override void Refurbish()
        {
            // Clear removes every child, and Create(false) rebuilds them from the data object's
            // ChildList. Every child reference, including the instance name, is therefore
            // replaced.
            this.Clear();
            this.Create(false);
        }

        internal override bool GetConnectionPoint(PointF testPoint, out PointF connectionPoint, out byte dir, ref long objNumber, out bool conPointHit)
        {
            // The first parameter whose bounds contain the point supplies every output. If none
            // does, the point is (0,0), the direction is 0 and the result is false, while
            // objNumber keeps its incoming value.
            conPointHit = false;
            foreach (object graphicNode in this)
            {
                Parameter param = graphicNode as Parameter;
                if (param != null && param.Bounds.Contains(testPoint))
                {
                    return param.GetConnectionPoint(testPoint, out connectionPoint, out dir, ref objNumber, out conPointHit);
                }
            }

            connectionPoint = new PointF(0, 0);
            dir = (byte)0;
            return false;
        }

        /// <summary>
        /// Copies this object.
        /// </summary>
        /// <param name="env">The copy dictionary to use to keep track of the resulting objects.</param>
        /// <returns>A <see cref="GoObject"/> which is a copy of this object.</returns>
        /// <exception cref="GoException">This <see cref="GoObject"/> was deserialized with an unhandled version number.</exception>
        public override GoObject CopyObject(GoCopyDictionary env)
        {
            FunctionBlock newFunctionBlock = (FunctionBlock)base.CopyObject(env);

            // For every action except pasting from the clipboard, the block-level fields are
            // written into the copy's ClipboardData, which InitCopiedObject later reads back.
            if (this.SafeController.CopyAction != CopyAction.PasteFromClipboard)
            {
                newFunctionBlock.ClipboardData.FBName = this.FunctionBlockData.FBName;
                newFunctionBlock.ClipboardData.BlockType = this.FunctionBlockData.BlockType;
                newFunctionBlock.ClipboardData.FBType = this.FunctionBlockData.FBType;
                newFunctionBlock.ClipboardData.InDummyPositions = this.FunctionBlockData.InDummyPositions;
                newFunctionBlock.ClipboardData.OutDummyPositions = this.FunctionBlockData.OutDummyPositions;
                newFunctionBlock.ClipboardData.HelpID = this.FunctionBlockData.HelpId;
            }

            // A fresh data object is attached only for drag-drop copies, pastes, and temporary
            // print and hard copies. For any other action the copy is returned unchanged.
            if (this.SafeController.CopyAction == CopyAction.DragDropCopy ||
                this.SafeController.CopyAction == CopyAction.PasteFromClipboard ||
                this.SafeController.CopyAction == CopyAction.TemporaryPrintCopy ||
                this.EditorController.CopyAction == CopyAction.TemporaryHardCopy)
            {
                this.InitCopiedObject(newFunctionBlock);
            }

            return newFunctionBlock;
        }

        /// <summary>
        /// Gives a copied block its own data object, copies block fields into it from
        /// ClipboardData, and links the copied children to the new block and its ChildList.
        /// </summary>
        internal override void InitCopiedObject(GraphicNodeBase newObj)
        {
            FunctionBlock newFunctionBlock = newObj as FunctionBlock;
            if (newFunctionBlock != null)
            {
                if (this.SafeController.CopyAction == CopyAction.TemporaryPrintCopy)
                {
                    // A print copy gets a footloose data object that reuses the original's object
                    // number, child numbers and parent.
                    newFunctionBlock.IBase = GraphicManager.CreateFootlooseGraphicObject(typeof(IGraphicSafeFunctionBlock)) as IGraphicSafeFunctionBlock;
                    if (newFunctionBlock.IBase != null)
                    {
                        newFunctionBlock.IBase.ObjNumber = this.ObjectNumber;
                        newFunctionBlock.IBase.ChildList.AddRange(this.IBase.ChildList);
                        newFunctionBlock.IBase.Parent = this.IBase.Parent;
                    }

                    // The print copy is registered under the original object number, but only when
                    // a print object table exists.
                    if (this.SafeController.PrintObjectTable != null)
                    {
                        this.SafeController.PrintObjectTable.Add(this.ObjectNumber, newFunctionBlock);
                    }
                }
                else if (this.SafeController.CopyAction == CopyAction.TemporaryHardCopy)
                {
                    // A hard copy also gets a footloose data object and carries over the object
                    // number, network number, parent and instance name, but not the child numbers;
                    // those are merged at the end of this method.
                    newFunctionBlock.IBase = GraphicManager.CreateFootlooseGraphicObject(typeof(IGraphicSafeFunctionBlock)) as IGraphicSafeFunctionBlock;
                    if (newFunctionBlock.IBase != null)
                    {
                        newFunctionBlock.IBase.ObjNumber = this.ObjectNumber;
                        newFunctionBlock.IBase.NetworkNumber = this.NetworkNumber;
                        newFunctionBlock.IBase.Parent = this.FunctionBlockData.Parent;
                        newFunctionBlock.FunctionBlockData.InstanceName = this.FunctionBlockData.InstanceName;
                    }
                }
                else
                {
                    // Drag-drop copies and pastes get a data object created through the graph's
                    // graphic data.
                    newFunctionBlock.IBase = this.SafeController.MyGraphView.MyGraphicData.CreateGraphicObject(typeof(IGraphicSafeFunctionBlock)) as IGraphicSafeFunctionBlock;
                }

                // Runs after IBase has been replaced, so base initialisation works on the new data
                // object.
                base.InitCopiedObject(newObj);

                // Read transfered data
                newFunctionBlock.ReadClipboardData(this.ClipboardData);
                // These fields are assigned after ReadClipboardData, so the values taken from this
                // block's ClipboardData take precedence.
                newFunctionBlock.FunctionBlockData.BlockType = this.ClipboardData.BlockType;
                newFunctionBlock.FunctionBlockData.FBName = this.ClipboardData.FBName;
                newFunctionBlock.FunctionBlockData.FBType = this.ClipboardData.FBType;
                newFunctionBlock.FunctionBlockData.InDummyPositions = this.ClipboardData.InDummyPositions;
                newFunctionBlock.FunctionBlockData.OutDummyPositions = this.ClipboardData.OutDummyPositions;
                newFunctionBlock.FunctionBlockData.HelpId = this.ClipboardData.HelpID;

                // Only real copies get an instance name. CreateInstanceName(false) generates a new
                // name when the new data's InstanceName is empty.
                if (this.SafeController.CopyAction != CopyAction.TemporaryPrintCopy &&
                    this.EditorController.CopyAction != CopyAction.TemporaryHardCopy)
                {
                    newFunctionBlock.CreateInstanceName(false);
                }

                // Undefined blocks show the FB_noExist resource image; other blocks use the
                // picture manager's image for the block name.
                if (newFunctionBlock.FunctionBlockData.FBType == FBType.Undefined)
                {
                    newFunctionBlock.FunctionBlockImage = this.SafeController.PictureManager.ImagesResources.GetObject("FB_noExist") as Image;
                }
                else
                {
                    newFunctionBlock.FunctionBlockImage = this.SafeController.PictureManager.GetImage(this.ClipboardData.FBName);
                }

                newFunctionBlock.InsertIconObject(newFunctionBlock.functionBlockImage);

                // Appends the number of every GraphicNodeBase child to the new ChildList in group
                // order, and points parameters and constants to the new block as their parent.
                foreach (GoObject child in (GoGroup)newObj)
                {
                    GraphicNodeBase extendedNode = child as GraphicNodeBase;
                    if (extendedNode != null)
                    {
                        newObj.IBase.ChildList.Add(extendedNode.ObjectNumber);
                    }

                    Parameter param = child as Parameter;
                    if (param != null)
                    {
                        param.ParentFB = newFunctionBlock;
                    }

                    Constant constant = child as Constant;
                    if (constant != null)
                    {
                        constant.ParentFB = newFunctionBlock;
                    }
                }

                // For hard copies, child numbers from ClipboardData that are not yet in ChildList
                // are added after the group's own children. The Contains check prevents
                // duplicates.
                if (this.SafeController.CopyAction == CopyAction.TemporaryHardCopy)
                {
                    foreach (long childInt in this.ClipboardData.ChildList)
                    {
                        if (!newFunctionBlock.IBase.ChildList.Contains(childInt))
                        {
                            newFunctionBlock.IBase.ChildList.Add(childInt);
                        }
                    }
                }
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "Object nit relevant")]
        internal void CreateInstanceName(bool footloose)
        {
            // Only function blocks that are not footloose get a label. Functions and footloose
            // builds leave InstanceNameText as Create reset it.
            if (!footloose && this.FunctionBlockData.BlockType == BlockType.FunctionBlock)
            {
                this.InstanceNameText = new ObjectText();

                if (this.InstanceNameText != null)
                {
                    // An empty name is replaced with a generated one, such as X_1, and stored in
                    // the data, so later rebuilds reuse it.
                    if (string.IsNullOrEmpty(this.FunctionBlockData.InstanceName))
                    {
                        this.FunctionBlockData.InstanceName = this.getNewInstanceName();
                    }

                    this.InstanceNameText.TextType = ObjectTextType.InstanceNameText;
                    this.InstanceNameText.Visible = this.SafeController.AreInstanceNamesVisible;
                    this.InstanceNameText.AutoResizes = false;
                    this.InstanceNameText.Text = this.FunctionBlockData.InstanceName;
                    this.InstanceNameText.Font = EditorController.EditorProperties.EditFont;
                    this.InstanceNameText.TransparentBackground = true;
                    this.InstanceNameText.Alignment = GoObject.TopRight;
                    // The label box is one grid wide and two line grids high. It can be neither
                    // selected nor copied on its own; CopyChildren re-links it instead.
                    this.InstanceNameText.Width = this.EditorController.GridWidth;
                    this.InstanceNameText.Height = 2 * this.EditorController.LineGridHeight;
                    this.InstanceNameText.Selectable = false;
                    this.InstanceNameText.Copyable = false;

                    // The preferred spot is inside the body's top-right corner, one line grid down
                    // and one line grid plus one grid width in from the right edge.
                    RectangleF topRight = new RectangleF(
                        this.Right - (this.SafeController.LineGridWidth + this.SafeController.GridWidth),
                        this.Top + this.SafeController.LineGridHeight,
                        this.InstanceNameText.Width,
                        this.InstanceNameText.Height);

                    // The flag starts true and is cleared when any visible parameter overlaps the
                    // preferred spot. While it stays true the label goes top-right; otherwise it
                    // is centred on the body's top edge.
                    bool intersects = true;
                    foreach (object graphicObject in this)
                    {
                        Parameter parameter = graphicObject as Parameter;
                        if (parameter != null && !parameter.ParameterData.Hide)
                        {
                            if (parameter.Bounds.IntersectsWith(topRight))
                            {
                                intersects = false;
                                break;
                            }
                        }
                    }

                    if (intersects)
                    {
                        this.InstanceNameText.Position = new PointF(
                            this.Right - (this.SafeController.LineGridWidth + this.SafeController.GridWidth),
                            this.Top + this.SafeController.LineGridHeight);
                    }
                    else
                    {
                        this.InstanceNameText.Alignment = GoObject.TopCenter;
                        this.InstanceNameText.Position = new PointF(
                            this.Left + (Width - this.SafeController.GridWidth) / 2,
                            this.Top);
                    }

                    // Appended at the end of the child list, so it is painted above the body.
                    this.InsertAfter(null, this.InstanceNameText);
                }
            }
        }

        /// <summary>
        /// Perform change visitor callback for FB.
        /// </summary>
        /// <param name="e">The changed event args</param>
        /// <param name="undo">Determines if undo or redo</param>
        public override void ChangeValue(GoChangedEventArgs e, bool undo)
        {
            if (e != null)
            {
                // Dispatches on the change kind that was recorded through Changed.
                switch (e.SubHint)
                {
                    case GoObject.ChangedBounds:

                        // When undoing a bounds change, the children first write their bounds back
                        // to their data, and then the base applies the change.
                        if (undo)
                        {
                            foreach (object o in this)
                            {
                                GraphicNode graphicNode = o as GraphicNode;
                                if (graphicNode != null)
                                {
                                    graphicNode.SetBoundsToData();
                                }
                            }
                        }

                        base.ChangeValue(e, undo);
                        break;
                    // Size changes need no handling here; ChangedDataSize restores the data
                    // dimensions.
                    case ChangedSize:

                        break;
                    case ChangedLocation:

                        // The recorded point for the requested direction is stored in line-grid
                        // units without rounding, unlike the Location setter; for example, 125
                        // over a line grid width of 10 gives 12.5.
                        PointF pos = (PointF)e.GetValue(undo);
                        float left = pos.X;
                        float top = pos.Y;

                        this.FunctionBlockData.Left = left / this.SafeController.LineGridWidth;
                        this.FunctionBlockData.Top = top / this.SafeController.LineGridHeight;

                        // Children resync their data only on redo.
                        if (!undo)
                        {
                            foreach (object o in this)
                            {
                                GraphicNode graphicNode = o as GraphicNode;
                                if (graphicNode != null)
                                {
                                    graphicNode.SetBoundsToData();
                                }
                            }
                        }

                        break;
                    case ChangedDataSize:

                        // The size is recorded in line-grid units by ArrangeChildren and is
                        // restored directly to the data object before the children resync.
                        Size size = (Size)e.GetValue(undo);

                        if (this.IBase != null)
                        {
                            this.IBase.Width = size.Width;
                            this.IBase.Height = size.Height;
                        }

                        foreach (object o in this)
                        {
                            GraphicNode graphicNode = o as GraphicNode;
                            if (graphicNode != null)
                            {
                                graphicNode.SetBoundsToData();
                            }
                        }

                        break;
                    case ChangedDuplicateFormalParameter:

                        // Undoing a duplication detaches the new parameter: it is removed from
                        // ChildList, its parent is set to 0 and it is marked deleted. Redoing
                        // inserts it again at the index recorded by DuplicateFP.
                        IGraphicSafeParameter sParameterData = (IGraphicSafeParameter)e.GetValue(undo);

                        if (undo)
                        {
                            this.FunctionBlockData.ChildList.Remove(sParameterData.ObjNumber);
                            sParameterData.Parent = 0;
                            sParameterData.Deleted = true;
                        }
                        else
                        {
                            int index = e.GetInt(undo);
                            this.FunctionBlockData.ChildList.Insert(index, sParameterData.ObjNumber);
                            sParameterData.Parent = this.FunctionBlockData.ObjNumber;
                            sParameterData.Deleted = false;

                            foreach (object o in this)
                            {
                                GraphicNode graphicNode = o as GraphicNode;
                                if (graphicNode != null)
                                {
                                    graphicNode.SetBoundsToData();
                                }
                            }
                        }

                        break;
                    case ChangedRemoveFormalParameter:
                        // The inverse of the duplicate case. Undo reinserts the parameter at the
                        // index recorded before removal and clears Deleted; redo removes it and
                        // sets Deleted.
                        IGraphicSafeParameter paramterData = (IGraphicSafeParameter)e.GetValue(undo);
                        if (undo)
                        {
                            int index = e.GetInt(undo);
                            this.FunctionBlockData.ChildList.Insert(index, paramterData.ObjNumber);
                            paramterData.Deleted = false;
                        }
                        else
                        {
                            this.FunctionBlockData.ChildList.Remove(paramterData.ObjNumber);
                            paramterData.Deleted = true;
                        }

                        foreach (object o in this)
                        {
                            GraphicNode graphicNode = o as GraphicNode;
                            if (graphicNode != null)
                            {
                                graphicNode.SetBoundsToData();
                            }
                        }

                        break;
                    default:
                        base.ChangeValue(e, undo);
                        break;
                }
            }
        }

        internal override void ConnectDataObject()
        {
            // After the base connects the data, each parameter and constant child gets this block
            // as parent, is registered as a footloose object with the graphic data, and has its
            // number appended to ChildList. The numbers are appended without a check, so ChildList
            // matches the group order only if it starts out without them.
            base.ConnectDataObject();

            this.ObjectNumberText.Text = IBase.ObjNumber.ToString(System.Globalization.CultureInfo.InvariantCulture);

            foreach (object o in this)
            {
                Parameter parameter = o as Parameter;
                if (parameter != null)
                {
                    parameter.IBase.Parent = this.IBase.ObjNumber;
                    this.SafeController.MyGraphView.MyGraphicData.AddFootlooseGraphicObject(parameter.ParameterData);
                    IBase.ChildList.Add(parameter.ParameterData.ObjNumber);
                    parameter.ObjectNumberText.Text = parameter.ParameterData.ObjNumber.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    Constant constant = o as Constant;
                    if (constant != null)
                    {
                        constant.IBase.Parent = this.IBase.ObjNumber;
                        this.SafeController.MyGraphView.MyGraphicData.AddFootlooseGraphicObject(constant.ConstantData);
                        IBase.ChildList.Add(constant.ConstantData.ObjNumber);
                        constant.ObjectNumberText.Text = constant.ConstantData.ObjNumber.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
            }
        }

        public override bool Movable
        {
            get
            {
                // Movement requires both the base flag and the network manager's permission for
                // this block's network.
                return base.Movable && this.SafeController.ActualSafeNetworkManager.IsMoveAllowed(this.IBase.NetworkNumber);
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
                // Selection requires both the base flag and the network manager's permission for
                // this block's network.
                return base.Selectable && this.SafeController.ActualSafeNetworkManager.IsSelectAllowed(this.IBase.NetworkNumber);
            }

            set
            {
                base.Selectable = value;
            }
        }

        public override string GetToolTip(GoView view)
        {
            // The static tooltip comes from Create; the online addition is appended after a line
            // break.
            string startTooltip = this.ToolTipText;

            if (this.SafeController.OnlineActive && !string.IsNullOrEmpty(this.onlineToolTipAddition))
            {
                startTooltip = startTooltip + "\n" + this.OnlineToolTipAddition;
            }

            return startTooltip;
        }

        public override void Paint(Graphics g, GoView view)
        {
            // While objects are being printed, the body shadow is switched off for this paint
            // only, and the previous setting is restored afterwards.
            if (this.EditorController.PrintObjectsActive)
            {
                bool oldShadow = lbSurroundingRect.Shadowed;
                lbSurroundingRect.Shadowed = false;
                base.Paint(g, view);
                lbSurroundingRect.Shadowed = oldShadow;
            }
            else
            {
                base.Paint(g, view);
            }
        }

        internal override List<long> GetAllPredeccessors()
        {
            // Concatenates the predecessor numbers of each parameter; duplicates across parameters
            // are kept, and other children add nothing.
            List<long> children = new List<long>();
            foreach (GoObject graphicNode in this)
            {
                Parameter param = graphicNode as Parameter;
                if (param != null)
                {
                    children.AddRange(param.GetAllPredeccessors());
                }
            }

            return children;
        }

        internal override List<long> GetAllSuccessors()
        {
            // Concatenates the successor numbers of each parameter in the same way as
            // GetAllPredeccessors.
            List<long> children = new List<long>();
            foreach (GoObject graphicNode in this)
            {
                Parameter param = graphicNode as Parameter;
                if (param != null)
                {
                    children.AddRange(param.GetAllSuccessors());
                }
            }

            return children;
        }

        internal override bool SetMarkForReplaceIfAreaHit(PointF hitPointF)
        {
            bool hit = false;

            // Marks the block only when the point lies within the group's bounds. The body is
            // faded and unshadowed, and every connection point of every parameter is blended.
            if (this.Bounds.Contains(hitPointF))
            {
                SolidBrush oldBrush = lbSurroundingRect.Brush as SolidBrush;
                if (oldBrush != null)
                {
                    // The alpha is scaled with integer arithmetic; for example, at a blending
                    // percent of 40, an opaque 255 becomes 255 * 40 / 100 = 102. A non-solid body
                    // brush is left unchanged.
                    int alpha = oldBrush.Color.A * SafeEditorController.BlendingPercent / 100;
                    lbSurroundingRect.Brush = new SolidBrush(Color.FromArgb(alpha, oldBrush.Color));
                    lbSurroundingRect.Shadowed = false;
                }

                foreach (GoObject go in this)
                {
                    Parameter param = go as Parameter;
                    if (param != null)
                    {
                        foreach (Object child in param)
                        {
                            ConnectionPoint conPoint = child as ConnectionPoint;
                            if (conPoint != null)
                            {
                                conPoint.BlendRectangleColor(SafeEditorController.BlendingPercent);
                            }
                        }
                    }
                }

                hit = true;
            }

            return hit;
        }

        internal override void ResetMarkForReplace()
        {
            // Restores the body brush from DetermineBodyBrush and the shadow from the editor
            // settings, and sets blending 0 on every connection point. It does this
            // unconditionally, whether or not a mark was set.
            this.lbSurroundingRect.Brush = this.DetermineBodyBrush();
            this.lbSurroundingRect.Shadowed = this.SafeController.EditorProperties.FBShadow;

            foreach (GoObject go in this)
            {
                Parameter param = go as Parameter;
                if (param != null)
                {
                    foreach (Object child in param)
                    {
                        ConnectionPoint conPoint = child as ConnectionPoint;
                        if (conPoint != null)
                        {
                            conPoint.BlendRectangleColor(0);
                        }
                    }
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private string getNewInstanceName()
        {
            string prefix;
            // Builds a name of the form prefix_number. The prefix is looked up as the resource
            // string "<FBName>_IDENTIFICATION", first in the block's library resource assembly and
            // otherwise in the application's IECResources.dll.
            try
            {
                // The library path comes from the controller and has "Resources.dll" appended.
                string pathToPRGFILE = this.SafeController.PouInfoPurchaser.GetAbsolutLibraryName(this.FunctionBlockData.FBName) + "Resources.dll";
                System.Resources.ResourceManager rm;
                if (File.Exists(pathToPRGFILE))
                {
                    Assembly lib = Assembly.LoadFrom(pathToPRGFILE);
                    rm = new System.Resources.ResourceManager("Resources.Strings", lib);
                }
                else
                {
                    Assembly lib = Assembly.LoadFrom(Application.StartupPath + "\\plc\\IECResources.dll");
                    rm = new System.Resources.ResourceManager("Resources.Strings", lib);
                }

                StringBuilder strb = new StringBuilder(this.FunctionBlockData.FBName);
                strb.Append("_IDENTIFICATION");
                // GetString returns null when the key is missing, which leads to the fallback
                // prefix below.
                prefix = rm.GetString(strb.ToString());
            }
            catch
            {
                // Any failure while loading the assembly or reading the resource also falls back
                // to the default prefix.
                prefix = string.Empty;
            }

            if (string.IsNullOrEmpty(prefix))
            {
                prefix = "X";
            }

            StringBuilder bldr = new StringBuilder();
            // The controller supplies the next free number for the prefix including the
            // underscore; with prefix X and next number 3 the result is X_3. The number is
            // formatted with the current culture.
            bldr.AppendFormat("{0}_", prefix);
            int n = this.SafeController.GetNextFreeInstanceNumberForPrefix(bldr.ToString());
            bldr.Append(n.ToString(System.Globalization.CultureInfo.CurrentCulture));

            return bldr.ToString();
        }

        private void UpdateLBSurroundingRect()
        {
            if (this.lbSurroundingRect != null)
            {
                // Converts the data's line-grid position and size back to view coordinates.
                PointF location = new PointF(this.FunctionBlockData.Left * this.SafeController.LineGridWidth, this.FunctionBlockData.Top * this.SafeController.LineGridHeight);
                SizeF size = new SizeF(this.FunctionBlockData.Width * this.SafeController.LineGridWidth, this.FunctionBlockData.Height * this.SafeController.LineGridHeight);
                this.lbSurroundingRect.Bounds = new RectangleF(location, size);
            }
        }

        internal int GetNumberOfInputFP()
        {
            int count = 0;

            // Counts input parameters by resolving each ChildList number to its graphic node.
            // Parameters removed from ChildList are therefore not counted, and numbers that do not
            // resolve to a Parameter are ignored.
            foreach (long childInt in this.IBase.ChildList)
            {
                object o = this.SafeController.GetGraphicNode(childInt);
                Parameter param = o as Parameter;

                if (param != null && param.ParameterData.Connection == FPConnection.Input)
                {
                    count++;
                }
            }
            return count;
        }

        private void DoShowDiagCode(string value)
        {
            // Any previous diagnostic text is removed first, so each call leaves at most one such
            // text on the block.
            if (this.diagCodeObjectText != null)
            {
                this.diagCodeObjectText.Remove();
                this.diagCodeObjectText = null;
            }

            if (value != null && this.SafeController.OnlineActive)
            {
                // Drawing needs a non-null value, an online controller, the showDiagCode flag and
                // a non-empty string; an empty string only hides.
                if (showDiagCode && value.Length > 0)
                {
                    this.diagCodeObjectText = new SafeObjectText();
                    if (this.diagCodeObjectText != null)
                    {
                        this.diagCodeObjectText.Text = value;
                        this.diagCodeObjectText.Font = SafeController.EditorProperties.EditFont;
                        this.diagCodeObjectText.TextColor = Color.Red;
                        this.diagCodeObjectText.Bold = true;
                        this.diagCodeObjectText.Selectable = false;
                        this.diagCodeObjectText.Alignment = GoObject.TopLeft;
                        // Placed in the body's bottom-right corner, inset by the controller's
                        // line-grid factors, and appended so it is painted above the body.
                        this.diagCodeObjectText.Location = new PointF(
                            this.Right - this.diagCodeObjectText.Width - this.SafeController.LineGridWidthFactor,
                            this.Bottom - this.diagCodeObjectText.Height - this.SafeController.LineGridHeightFactor);
                        this.InsertAfter(null, this.diagCodeObjectText);
                    }
                }
            }
        }

        private void ShowOnlineErrorRectangle(bool visible)
        {
            if (visible)
            {
                // The frame is created only once and reused while the error state stays on.
                if (this.onlineErrorRectangle == null)
                {
                    this.onlineErrorRectangle = new GoRectangle();
                    if (this.onlineErrorRectangle != null)
                    {
                        // Placed one grid height plus half a line grid in from the body's left
                        // edge and half a line grid down, one grid in size minus one line grid.
                        // The pen is one line grid wide.
                        this.onlineErrorRectangle.Location = new PointF(this.lbSurroundingRect.Location.X + SafeController.GridHeight + (EditorController.LineGridHeight / 2),
                                                                        this.lbSurroundingRect.Location.Y + (EditorController.LineGridHeight / 2));
                        this.onlineErrorRectangle.Height = SafeController.GridHeight - EditorController.LineGridHeight;
                        this.onlineErrorRectangle.Width = SafeController.GridWidth - EditorController.LineGridWidth;
                        this.onlineErrorRectangle.Brush = new SolidBrush(Color.Transparent);
                        this.onlineErrorRectangle.Pen = new Pen(Color.Red, EditorController.LineGridHeight);
                        this.onlineErrorRectangle.Selectable = false;
                        this.onlineErrorRectangle.Resizable = false;
                    }
                }

                if (this.onlineErrorRectangle != null)
                {
                    this.InsertAfter(null, this.onlineErrorRectangle);
                }
            }
            else
            {
                // Turning the state off removes the frame and drops it, so the next error builds
                // it again.
                if (this.onlineErrorRectangle != null)
                {
                    this.onlineErrorRectangle.Remove();
                    this.onlineErrorRectangle = null;
                }
            }
        }

        internal void RemoveFormalParameter(Parameter fp)
        {
            // Removal is allowed only for duplicatable parameters and only while the block has
            // more input parameters than the parameter's minimum. For example, with a minimum of 2
            // and 3 inputs, one can go.
            if (fp.ParameterData.AbleToDuplicate
                && fp.ParameterData.MinNumberOfFP < this.GetNumberOfInputFP())
            {
                // The removal, connection update and line rerouting share one transaction, so a
                // single undo restores all of them.
                this.SafeController.MyGraphView.StartTransaction();
                this.RemoveFormalParameter(fp.ParameterData);

                this.SafeController.UpdateConnections(this.FunctionBlockData);
                this.SafeController.ReRouteMultiStrokes(true);
                this.SafeController.MyGraphView.FinishTransaction("Remove formalparameter");
            }
        }

        private void RemoveFormalParameter(IGraphicSafeParameter paramterData)
        {
            // The index is read before removal because the change record needs it to reinsert the
            // parameter at the same position on undo.
            int index = FunctionBlockData.ChildList.IndexOf(paramterData.ObjNumber);
            FunctionBlockData.ChildList.Remove(paramterData.ObjNumber);
            paramterData.Deleted = true;

            // Deletes the multi-stroke lines attached to this parameter's number.
            this.RemoveConnectedMultiStrokes(paramterData);

            // The index and the data object are stored as both old and new values; ChangeValue
            // reads the index back through GetInt.
            Changed(ChangedRemoveFormalParameter, index, paramterData, GoObject.NullRect, index, paramterData, GoObject.NullRect);
            // The graphic node is looked up by number, removed from the group, and the remaining
            // children are laid out again.
            GraphicNode node = SafeController.GetGraphicNode(paramterData.ObjNumber);

            Remove(node);
            this.ArrangeChildren();
        }

        private void RemoveConnectedMultiStrokes(IGraphicSafeParameter paramterData)
        {
            long numberOfParam = paramterData.ObjNumber;
            SafeController.DeleteMultiStrokesConnection(numberOfParam);
        }

        private void AddDuplicatedFormalParameter(IGraphicSafeParameter fpData, int index)
        {
            // The data object is inserted into ChildList before the graphic parameter is created,
            // because AddDuplicatedParameter reads its neighbour from ChildList.
            FunctionBlockData.ChildList.Insert(index, fpData.ObjNumber);
            fpData.Parent = this.FunctionBlockData.ObjNumber;

            this.AddDuplicatedParameter(fpData, index);
            this.ArrangeChildren();
        }

        [SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions")]
        internal void DuplicateFP(Parameter fp)
        {
            if (fp.ParameterData.AbleToDuplicate)
            {
                this.SafeController.MyGraphView.StartTransaction();

                IGraphicSafeParameter oldParameter = fp.ParameterData;
                // The position of the original in ChildList decides where the duplicate goes.
                int index = FunctionBlockData.ChildList.IndexOf(oldParameter.ObjNumber);

                // The new data object is created through the graphic data and receives the
                // original's properties one by one; the object number is its own.
                IGraphicSafeParameter iSafePar = (IGraphicSafeParameter)this.SafeController.MyGraphView.MyGraphicData.CreateGraphicObject(typeof(IGraphicSafeParameter));

                iSafePar.Connection = oldParameter.Connection;
                iSafePar.ParameterName = oldParameter.ParameterName;
                iSafePar.DataType = oldParameter.DataType;
                iSafePar.NegationAllowed = oldParameter.NegationAllowed;
                iSafePar.Edge = oldParameter.Edge;
                iSafePar.NameVisible = oldParameter.NameVisible;
                iSafePar.AbleToDuplicate = oldParameter.AbleToDuplicate;
                iSafePar.Constant = oldParameter.Constant;
                iSafePar.Hide = oldParameter.Hide;
                iSafePar.FullName = oldParameter.FullName;
                iSafePar.ShortName = oldParameter.ShortName;
                iSafePar.NetworkNumber = oldParameter.NetworkNumber;
                iSafePar.MinNumberOfFP = oldParameter.MinNumberOfFP;

                // index + 1 places the duplicate directly after the original; an original at
                // position 2 yields a duplicate at 3.
                this.AddDuplicatedFormalParameter(iSafePar, index + 1);

                Changed(ChangedDuplicateFormalParameter, index + 1, iSafePar, GoObject.NullRect, index + 1, iSafePar, GoObject.NullRect);

                // The controller tries to make room below the grown block. On success the lines
                // are rerouted and the transaction is committed; otherwise a message is shown and
                // the transaction is aborted, discarding the duplication.
                if (SafeController.InsertSpaceBelowAfterResize(this))
                {
                    SafeController.ReRouteGraphicNode(this);
                    SafeController.ReRouteOverlappedLines(this.Bounds);
                    SafeController.MyGraphView.FinishTransaction("Duplicate formalparameter");
                }
                else
                {
                    MessageBox.Show(SafeController.MyGraphView, SafeController.ResourceService.GetString("NoSpaceForDropping"), SafeController.GetProductName(), MessageBoxButtons.OK);
                    SafeController.MyGraphView.AbortTransaction();
                }
            }
        }

        internal bool HitConstant(PointF position)
        {
            // True as soon as any constant child reports that its combo box is hit at the
            // position.
            foreach (object o in this)
            {
                Constant constant = o as Constant;
                if (constant != null && constant.HitComboBox(position))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds all children from the data object, either from the controller's temporary
        /// footloose list or from ChildList, then lays them out, adds the numbers and sets the
        /// tooltip.
        /// </summary>
        internal void Create(bool footloose)
        {
            // reset the instance name so that copies don't share it
            this.instanceNameText = null;

            // instance name will be generated for copies if not printed or imported
            PointF Location = new PointF(
                this.FunctionBlockData.Left * this.SafeController.LineGridWidth,
                this.FunctionBlockData.Top * this.SafeController.LineGridHeight);

            // The block position comes from the data's line-grid coordinates, converted to view
            // units.
            this.Position = Location;

            // The name label starts one line grid right of the body's left edge; ArrangeChildren
            // later stretches it over the body.
            this.lbName = new SafeObjectText();
            this.lbName.Font = SafeController.EditorProperties.EditFont;
            this.lbName.Text = this.FunctionBlockData.FBName;
            this.lbName.Position = new PointF(Location.X + this.SafeController.LineGridWidth, Location.Y);
            this.lbName.Selectable = false;

            // Create surrounding rectangle for function block.
            this.lbSurroundingRect = new GoRectangle();
            this.lbSurroundingRect.Location = Location;
            this.lbSurroundingRect.Selectable = false;
            this.lbSurroundingRect.Resizable = false;
            this.lbSurroundingRect.Height = SafeController.GridWidth;
            // The initial width is the name width plus one line grid, extended to a line-grid
            // multiple, and at least 8 line grids (80 for a line grid width of 10).
            // ArrangeChildren later replaces the width according to the block type.
            this.lbSurroundingRect.Width = Math.Max(this.SafeController.ExtendToLineGridWidthMultiple(this.lbName.Width + this.SafeController.LineGridWidth), 8 * this.SafeController.LineGridWidth);
            this.lbSurroundingRect.Brush = this.DetermineBodyBrush();
            this.lbSurroundingRect.Pen = this.FramePen;
            this.lbSurroundingRect.Shadowed = this.SafeController.EditorProperties.FBShadow;

            this.Selectable = true;
            this.Resizable = false;
            this.Reshapable = false;

            // insert function block into graph
            this.InsertBefore(null, this.lbSurroundingRect);
            // The rectangle was placed at the front of the child list and the name at the end, so
            // the body is painted beneath everything else.
            this.InsertAfter(null, this.lbName);

            // Running maximum widths of visible input and output parameters, filled by
            // AddNewParameter.
            float ioParameterWidth = 0;
            float roParameterWidth = 0;

            // create child objects
            if (footloose &&
                this.SafeController.ObjectsFactory.TempFootlooseChilds != null)
            {
                // Footloose builds take their parameters from the factory's temporary list instead
                // of looking them up by number.
                foreach (IGraphicSafeParameter iSafePar in this.SafeController.ObjectsFactory.TempFootlooseChilds)
                {
                    if (iSafePar != null)
                    {
                        if (iSafePar.Constant)
                        {
                            this.AddNewConstant(iSafePar);
                        }
                        else
                        {
                            this.AddNewParameter(iSafePar, ref ioParameterWidth, ref roParameterWidth);
                        }
                    }
                }

                // The list is cleared after use so the next footloose block does not pick up the
                // same parameters.
                this.SafeController.ObjectsFactory.TempFootlooseChilds.Clear();
            }
            else
            {
                // Numbers that resolve to nothing, or to a non-parameter object, are skipped.
                foreach (long childInt in this.FunctionBlockData.ChildList)
                {
                    object obj = SafeController.MyGraphView.MyGraphicData.GetInterfaceFromObjNumber(childInt);

                    if (obj != null)
                    {
                        IGraphicSafeParameter iSafePar = obj as IGraphicSafeParameter;
                        if (iSafePar != null)
                        {
                            if (iSafePar.Constant)
                            {
                                this.AddNewConstant(iSafePar);
                            }
                            else
                            {
                                this.AddNewParameter(iSafePar, ref ioParameterWidth, ref roParameterWidth);
                            }
                        }
                    }
                }
            }

            // Functions size their columns from the widest parameters; function blocks use a fixed
            // grid width for both columns.
            if (this.FunctionBlockData.BlockType == BlockType.Function)
            {
                maxInParameterWidth = this.SafeController.ExtendToLineGridWidthMultiple(ioParameterWidth);
                maxOutParameterWidth = this.SafeController.ExtendToLineGridWidthMultiple(roParameterWidth);
            }
            else
            {
                maxInParameterWidth = this.SafeController.GridWidth;
                maxOutParameterWidth = this.SafeController.GridWidth;
            }

            // Undefined blocks always show the FB_noExist image, otherwise the image set through
            // FunctionBlockImage; a null image inserts no icon.
            if (this.FunctionBlockData.FBType == FBType.Undefined)
            {
                this.InsertIconObject(SafeController.PictureManager.ImagesResources.GetObject("FB_noExist") as Image);
            }
            else
            {
                this.InsertIconObject(this.functionBlockImage);
            }

            // Layout runs before the numbers are added, and ArrangeChildren positions the number
            // texts only when they exist.
            this.ArrangeChildren();

            this.AddObjectNumber();
            this.AddNetworkNumber();

            // if footloose used to paste or import, don't regenerate instance names
            // instance name already set before
            if (!string.IsNullOrEmpty(FunctionBlockData.InstanceName))
            {
                // A label is built here only when the data already has a name; a block without one
                // gets no label in Create.
                this.CreateInstanceName(footloose);
            }

            // An undefined block's tooltip is the version-changed message for its kind, followed
            // by the localised block name, or the raw name when there is no translation.
            if (FunctionBlockData.FBType == FBType.Undefined)
            {
                string msg;
                if (this.FunctionBlockData.BlockType == BlockType.Function)
                {
                    msg = this.SafeController.ResourceService.GetString("Function_Version_Changed");
                }
                else
                {
                    msg = this.SafeController.ResourceService.GetString("FunctionBlock_Version_Changed");
                }

                string fbNameMessage = this.SafeController.ResourceService.GetString(this.FunctionBlockData.FBName);
                if (string.IsNullOrEmpty(fbNameMessage))
                {
                    fbNameMessage = this.FunctionBlockData.FBName;
                }

                msg = msg + "\n" + fbNameMessage;

                this.ToolTipText = msg;
            }
            else
            {
                string msg = this.SafeController.ResourceService.GetString(this.FunctionBlockData.FBName);
                this.ToolTipText = msg;
            }
        }

        private void InsertIconObject(Image fbImage)
        {
            // Function blocks get an icon one grid in size minus two line grids, set in from the
            // body's top-left; functions get a 4 by 4 line-grid icon. For any other block type the
            // icon keeps its default size and location.
            if (fbImage != null)
            {
                this.functionBlockIcon = new GoNodeIcon();
                this.functionBlockIcon.Image = fbImage;
                if (this.FunctionBlockData.BlockType == BlockType.FunctionBlock)
                {
                    this.functionBlockIcon.Location = new PointF(this.lbSurroundingRect.Location.X + SafeController.GridHeight + SafeController.LineGridHeight, this.lbSurroundingRect.Location.Y + SafeController.LineGridHeight);
                    this.functionBlockIcon.Height = SafeController.GridHeight - 2 * SafeController.LineGridHeight;
                    this.functionBlockIcon.Width = SafeController.GridWidth - 2 * SafeController.LineGridWidth;
                }
                else if (this.FunctionBlockData.BlockType == BlockType.Function)
                {
                    this.functionBlockIcon.Location = new PointF(this.lbSurroundingRect.Location.X + 2 * SafeController.LineGridHeight, this.lbSurroundingRect.Location.Y + 2 * SafeController.LineGridHeight);
                    this.functionBlockIcon.Height = 4 * SafeController.LineGridHeight;
                    this.functionBlockIcon.Width = 4 * SafeController.LineGridWidth;
                }

                this.InsertAfter(null, this.functionBlockIcon);
            }
        }

        /// <summary>
        /// Adds new child to FB
        /// </summary>
        /// <param name="iSafePar">The graphicSafetData</param>
        private void AddNewParameter(IGraphicSafeParameter iSafePar, ref float inParameterWidth, ref float outParamterWidth)
        {
            // Creates the graphic parameter and its tooltip, and adds its width to the running
            // column maximum for its side.
            Parameter parameter = null;

            if (iSafePar != null)
            {
                parameter = new Parameter(this.SafeController, iSafePar, this);
                parameter.ToolTipText = this.GetTooltipForParameter(iSafePar.ShortName);
                parameter.Create();
            }

            if (parameter != null)
            {
                // Hidden diagnostic parameters are added invisibly and do not affect the column
                // widths.
                if (iSafePar.DiagnoseFlag && iSafePar.Hide)
                {
                    parameter.Visible = false;
                    this.InsertAfter(null, parameter);
                    return;
                }

                // Other hidden parameters are added, and counted for width, only on functions; on
                // function blocks they are created but never inserted.
                if (!iSafePar.Hide || this.FunctionBlockData.BlockType == BlockType.Function)
                {
                    // Get Size of in and out parameters to make fb body wide
                    if (iSafePar.Connection == FPConnection.Input)
                    {
                        if (inParameterWidth < parameter.Rectangle.Width)
                        {
                            // width of fb rectangle is width of widest in parameter
                            inParameterWidth = parameter.Rectangle.Width;
                        }
                    }
                    else if (iSafePar.Connection == FPConnection.Output)
                    {
                        if (outParamterWidth < parameter.Rectangle.Width)
                        {
                            // width of fb rectangle is width of widest out parameter
                            outParamterWidth = parameter.Rectangle.Width;
                        }
                    }

                    this.InsertAfter(null, parameter);
                }
            }
        }

        private void AddDuplicatedParameter(IGraphicSafeParameter iSafePar, int index)
        {
            Parameter parameter = null;

            if (iSafePar != null)
            {
                parameter = new Parameter(this.SafeController, iSafePar, this);
                parameter.ToolTipText = this.GetTooltipForParameter(iSafePar.ShortName);
                parameter.Create();
            }

            if (parameter != null)
            {
                // AddDuplicatedFormalParameter has already inserted the new number at index, so
                // index - 1 is the parameter before it. The graphic child is inserted after that
                // node, keeping group order in step with ChildList.
                long objNumber = this.FunctionBlockData.ChildList[index - 1];
                GoObject above = this.SafeController.GetGraphicNode(objNumber);

                this.InsertAfter(above, parameter);        
            }
        }

        /// <summary>
        /// Adds new child constant to FB
        /// </summary>
        /// <param name="iSafePar">The graphicSafetData</param>
        private void AddNewConstant(IGraphicSafeParameter iSafePar)
        {
            Constant constant = null;

            if (iSafePar != null)
            {
                constant = new Constant(this.SafeController, iSafePar, this);
                constant.ToolTipText = this.GetTooltipForParameter(iSafePar.ShortName);
                constant.Create();
            }

            // Hidden constants are created but not inserted.
            if (constant != null && !constant.ConstantData.Hide)
            {
                this.InsertAfter(null, constant);
            }
        }

        /// <summary>
        /// This method calculates the new position and size of the 
        /// child objects of this function block in a new grid.
        /// </summary>
        private void ArrangeChildren()
        {
            // Lays the children out from the data's position: the body width comes from the block
            // type, inputs stack down the left column, outputs down the right, other parameters
            // below both, and constants below the inputs. The body height and the data size then
            // follow from the lowest child.
            GoObject[] array = this.CopyArray();

            PointF locInParPos;
            PointF locOutParPos;
            locInParPos = new PointF(0, 0);
            locOutParPos = new PointF(0, 0);

            if (this.lbSurroundingRect != null)
            {
                // The body is re-anchored from the data's line-grid position, so callers must
                // update the data before calling.
                this.lbSurroundingRect.Left = this.FunctionBlockData.Left * this.SafeController.LineGridWidth;
                this.lbSurroundingRect.Top = this.FunctionBlockData.Top * this.SafeController.LineGridHeight;

                maxInParameterWidth = this.SafeController.ExtendToLineGridWidthMultiple(maxInParameterWidth);
                maxOutParameterWidth = this.SafeController.ExtendToLineGridWidthMultiple(maxOutParameterWidth);

                // Function blocks are three grid widths wide and functions one; other types keep
                // their current width.
                if (this.FunctionBlockData.BlockType == BlockType.FunctionBlock)
                {
                    this.lbSurroundingRect.Width = this.SafeController.GridWidth * 3;
                }
                else if (this.FunctionBlockData.BlockType == BlockType.Function)
                {
                    this.lbSurroundingRect.Width = this.SafeController.GridWidth;
                }

                locInParPos.X = this.lbSurroundingRect.Position.X;
                // The output column is right-aligned to the body's right edge.
                locOutParPos.X = this.lbSurroundingRect.Bounds.Right - this.maxOutParameterWidth;

                locInParPos.Y = this.lbSurroundingRect.Bounds.Top;
                locOutParPos.Y = this.lbSurroundingRect.Bounds.Top;

                // The name label covers the whole body with the text bottom-centred.
                this.lbName.Location = new PointF(this.lbSurroundingRect.Left, this.lbSurroundingRect.Top);
                this.lbName.Width = this.lbSurroundingRect.Width;
                this.lbName.Height = this.lbSurroundingRect.Height;
                this.lbName.Alignment = GoObject.BottomCenter;
                this.lbName.Position = new PointF(this.lbSurroundingRect.Left, this.lbSurroundingRect.Top);
            }

            if (this.lbSurroundingRect != null)
            {
                // Constants are collected and placed after all parameters, below the lowest input.
                ArrayList constants = new ArrayList();
                int indexIN = 0;
                int indexOUT = 0;

                // for every parameter of this function block
                foreach (GoObject go in array)
                {
                    Parameter param = go as Parameter;
                    if (param != null)
                    {
                        // initialize variable for new location
                        PointF tmpLocationIn;

                        // is this formal parameter visible?
                        if (param.ParameterData.DiagnoseFlag && param.ParameterData.Hide)
                        {
                            // Hidden diagnostic parameters sit one line grid below the top, two
                            // output widths left of the right edge, and do not advance either
                            // column.
                            tmpLocationIn = new PointF(this.lbSurroundingRect.Bounds.Right - (2 * this.maxOutParameterWidth), this.lbSurroundingRect.Bounds.Top + (this.SafeController.LineGridHeight));
                            param.Rectangle.Position = tmpLocationIn;

                            param.SetNewBodySize(this.maxOutParameterWidth);
                        }
                        else if (param.ParameterData.Connection == FPConnection.Input)
                        {
                            // A dummy position at the current index consumes one index and leaves
                            // an empty slot the height of this parameter plus two line grids.
                            if (Syritia.ST.Graphic.GraphicEditorBase.EditorUtils.CheckDummyPosition(this.FunctionBlockData.InDummyPositions, indexIN))
                            {
                                indexIN++;

                                locInParPos.Y += param.Rectangle.Height + (2 * this.SafeController.LineGridHeight);
                            }

                            indexIN++;

                            // Each parameter gets one line grid of gap above and one below. With a
                            // line grid height of 5 and parameters 10 high, the first sits at top
                            // + 5 and the second at top + 25.
                            locInParPos.Y += this.SafeController.LineGridHeight;

                            // make child positions fit into grid by stepping with Top and Left in gridWidth and
                            // gridHeight
                            param.Rectangle.Position = locInParPos;

                            locInParPos.Y += param.Rectangle.Height + this.SafeController.LineGridHeight;

                            param.SetNewBodySize(this.maxInParameterWidth);

                        }
                        else if (param.ParameterData.Connection == FPConnection.Output)
                        {
                            if (Syritia.ST.Graphic.GraphicEditorBase.EditorUtils.CheckDummyPosition(this.FunctionBlockData.OutDummyPositions, indexOUT))
                            {
                                indexOUT++;

                                locOutParPos.Y += param.Rectangle.Height + (2 * this.SafeController.LineGridHeight);
                            }

                            indexOUT++;

                            locOutParPos.Y += this.SafeController.LineGridHeight;

                            param.Rectangle.Position = locOutParPos;

                            locOutParPos.Y += param.Rectangle.Height + this.SafeController.LineGridHeight;

                            param.SetNewBodySize(this.maxOutParameterWidth);
                        }
                        else
                        {
                            // Put it below the parameter with the most Y location
                            float tmpNewY = Math.Max(locInParPos.Y, locOutParPos.Y);
                            // Parameters that are neither input nor output go one line grid below
                            // the lower of the two columns, on the left, and both columns continue
                            // beneath them.
                            tmpNewY += this.SafeController.LineGridHeight;
                            param.Rectangle.Position = new PointF(locInParPos.X, tmpNewY);
                            locInParPos.Y = tmpNewY + param.Rectangle.Height + this.SafeController.LineGridHeight;
                            locOutParPos.Y = tmpNewY + param.Rectangle.Height + this.SafeController.LineGridHeight;

                            param.SetNewBodySize(this.maxInParameterWidth);
                        }

                        // Each parameter writes its new bounds to its data right after being
                        // placed.
                        param.SetBoundsToData();
                    }
                    else if (go is Constant)
                    {
                        constants.Add(go);
                    }
                }

                // When exactly one input slot was counted, including a dummy slot, four extra line
                // grids are added below the inputs.
                if (indexIN == 1)
                {
                    locInParPos.Y += this.SafeController.LineGridHeight * 4;
                }

                // Each constant gets one line grid above it and is indented one line grid from the
                // left edge.
                for (int index = 0; index < constants.Count; index++)
                {
                    Constant constant = constants[index] as Constant;
                    locInParPos.Y += this.SafeController.LineGridHeight;
                    constant.Position = new PointF(locInParPos.X + SafeController.LineGridWidth, locInParPos.Y);

                    locInParPos.Y += constant.Height;

                    // No gap is added after the last constant, so the body ends right at the bottom
                    // of that constant.
                    if (index != constants.Count - 1)
                    {
                        locInParPos.Y += this.SafeController.LineGridHeight;
                    }
                }

                // The body extends down to the lower column end and is rounded to a multiple of
                // the grid height.
                float enough = Math.Max(locInParPos.Y, locOutParPos.Y);

                this.lbSurroundingRect.Height = this.SafeController.ExtendToGridHeightMultiple(enough - this.lbSurroundingRect.Position.Y - 0.5f);
                this.lbName.Width = this.lbSurroundingRect.Width;
                this.lbName.Height = this.lbSurroundingRect.Height;
                this.UpdateObjectNumberTextPostion();
                this.UpdateNetworkNumberTextPostion();
            }

            // The previous data size is captured so the change record can restore it; the new size
            // is the body size in line grids, rounded.
            int wid = (int)this.IBase.Width;
            int hei = (int)this.IBase.Height;
            this.IBase.Width = (int)Math.Round(this.lbSurroundingRect.Width / this.SafeController.LineGridWidth);
            this.IBase.Height = (int)Math.Round(this.lbSurroundingRect.Height / this.SafeController.LineGridHeight);
            // Records old and new data sizes for ChangeValue's ChangedDataSize case, then
            // recomputes the group bounds from the moved children.
            Changed(ChangedDataSize, 0, new Size(wid, hei), GoObject.NullRect, 0, new Size((int)this.IBase.Width, (int)this.IBase.Height), GoObject.NullRect);
            ComputeBounds();
        }

        private void UpdateObjectNumberTextPostion()
        {
            if (this.IBase != null && this.ObjectNumberText != null)
            {
                // The object number starts at the body's centre, vertically centred.
                this.ObjectNumberText.Position = new PointF(this.lbSurroundingRect.Center.X, this.lbSurroundingRect.Center.Y - (this.ObjectNumberText.Height / 2));
            }
        }

        private void UpdateNetworkNumberTextPostion()
        {
            if (this.IBase != null && this.NetworkNumberText != null)
            {
                // The network number ends at the body's centre, so it sits just left of the object
                // number.
                this.NetworkNumberText.Position = new PointF(this.lbSurroundingRect.Center.X - this.NetworkNumberText.Width, this.lbSurroundingRect.Center.Y - (this.NetworkNumberText.Height / 2));
            }
        }

        internal string GetTooltipForParameter(string parameterShortName)
        {
            // The tooltip is looked up by the parameter short name first, then as "<FBName>_<short
            // name>", for example FB_IN; the result may still be empty.
            string englishText = this.SafeController.ResourceService.GetString(parameterShortName);
            if (string.IsNullOrEmpty(englishText))
            {
                englishText = this.SafeController.ResourceService.GetString(this.FunctionBlockData.FBName + "_" + parameterShortName);
            }

            return englishText;
        }

        internal Parameter GetLastInputParameter()
        {
            Parameter parameter = null;
            // Returns the input parameter that appears last in ChildList, or null if there is
            // none. Parameters missing from ChildList give -1 and are never chosen, because the
            // index must exceed the current best.
            int z = -1;
            foreach (object o in this)
            {
                Parameter param = o as Parameter;
                if (param != null)
                {
                    switch (param.ParameterData.Connection)
                    {
                        case FPConnection.Input:

                            int foundIndex = this.FunctionBlockData.ChildList.IndexOf(param.ParameterData.ObjNumber);
                            if (foundIndex > z)
                            {
                                parameter = param;
                                z = foundIndex;
                            }

                            break;
                        default:

                            break;
                    }
                }
            }

            return parameter;
        }
    }
}
