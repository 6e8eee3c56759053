/*
 * Shows one constant input parameter of a function block: an optional name label and a
 * GraphicComboBox that holds the current value. The node cannot be selected or moved on its own
 * and is tied to a parent FunctionBlock. Value edits go through SetData, which records an undo
 * change that ChangeValue replays. Copies take their data from ClipboardData and rewire the label
 * and combo box references in CopyChildren. Every bounds change is written back to the data record
 * in grid units.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Syritia.GraphicData;
using Syritia.ST.Graphic.GraphicEditorBase;
using Northwoods.Go;

namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    [Serializable]
    class Constant : GraphicNode
    {
        [NonSerialized]
        private SafeEditorController safeController;

        [NonSerialized]
        private FunctionBlock parentFB;

        /// <summary>
        /// Set in Create, and in copies by CopyChildren, which points it at the copied child.
        /// </summary>
        private ObjectText text;

        // The node's text is its name label, as the data validation reads it.
        public override string Text { get { return this.text == null ? null : this.text.Text; } }

        /// <summary>
        /// Holds the editable value; its ConstantParent must point back to the Constant that owns
        /// it, which CopyChildren maintains for copies.
        /// </summary>
        private GraphicComboBox comboBox;

        internal Constant(SafeEditorController controller, IGraphicSafeParameter iParameter, FunctionBlock fbParent)
            : base(iParameter, controller)
        {
            safeController = controller;
            parentFB = fbParent;
            IBase = iParameter;
        }

        internal void SetData(string value)
        {
            // The change is raised before CurrentValue is overwritten, so the undo record holds
            // the previous value.
            this.Changed(ChangedConstText, 0, ConstantData.CurrentValue, GoObject.NullRect, 0, value, GoObject.NullRect);
            ConstantData.CurrentValue = value;
        }

        internal void Create()
        {
            text = new SafeObjectText();
            // only create visible text if the parameter should be displayed
            
            if (ConstantData.NameVisible)   
            {
                text.Text = ConstantData.ShortName;
                // Time types get a seconds unit; for example, a ShortName of T becomes "T [s]".
                if (ConstantData.DataType == "TIME" || ConstantData.DataType == "SAFETIME")
                {
                    text.Text += " [s]";
                }
                text.Font = (System.Drawing.Font)EditorController.EditorProperties.EditFont;
                text.Height = SafeController.LineGridHeight * 2;
            }
            
            text.AutoResizes = false;

            text.Selectable = false;

            comboBox = new GraphicComboBox(safeController, this);
            comboBox.Value = ConstantData.CurrentValue.ToString();
            // The combo box is placed one line grid step before the grid width; for example,
            // GridWidth 40 and LineGridWidth 10 give Left 30.
            comboBox.Left = safeController.GridWidth - safeController.LineGridWidth;

            DragsNode = false;

            // it is not possible to select and/or move them individually
            Copyable = false;
            Selectable = false;
            Resizable = false;
            Reshapable = false;
            Movable = false;

            Add(text);
            Add(comboBox);

            AddObjectNumber();
            AddNetworkNumber();
        }

        internal bool HitComboBox(System.Drawing.PointF position)
        {
            System.Drawing.RectangleF rect;

            rect = comboBox.Bounds;
            // Used to tell whether a point falls on the value box instead of the rest of the
            // parameter.
            return EditorUtils.Contains(rect,position);
        }

        #region public and private properties
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal FunctionBlock ParentFB
        {
            get
            {
                return parentFB;
            }
            set
            {
                parentFB = value;
            }
        }

        internal IGraphicSafeParameter ConstantData
        {
            get
            {
                return IBase as IGraphicSafeParameter;
            }
        }

        #endregion

        #region public functions

        public override GoObject CopyObject(GoCopyDictionary env)
        {
            Constant newObj;

            newObj = base.CopyObject(env) as Constant;
            if (newObj != null)
            {
                // When pasting, ClipboardData already holds the values, so it is not refilled from
                // this parameter.
                if (EditorController.CopyAction != CopyAction.PasteFromClipboard)
                {
                    // fill clibboard data
                    newObj.ClipboardData.Connection = ConstantData.Connection;
                    newObj.ClipboardData.AbleToDuplicate = ConstantData.AbleToDuplicate;
                    newObj.ClipboardData.MinNumberOfFP = ConstantData.MinNumberOfFP;
                    newObj.ClipboardData.FullName = ConstantData.FullName;
                    newObj.ClipboardData.ShortName = ConstantData.ShortName;
                    newObj.ClipboardData.Hide = ConstantData.Hide;
                    newObj.ClipboardData.Constant = ConstantData.Constant;
                    newObj.ClipboardData.NameVisible = ConstantData.NameVisible;
                    newObj.ClipboardData.DataType = ConstantData.DataType;
                    newObj.ClipboardData.CurrentValue = ConstantData.CurrentValue;
                    newObj.ClipboardData.MinValue = ConstantData.MinimumValue;
                    newObj.ClipboardData.MaxValue = ConstantData.MaximumValue;
                    newObj.ClipboardData.ValueChoices = ConstantData.ValueChoices;
                }
                
                if (SafeController.CopyAction == CopyAction.DragDropCopy ||
                    SafeController.CopyAction == CopyAction.PasteFromClipboard ||
                    SafeController.CopyAction == CopyAction.TemporaryPrintCopy ||
                    EditorController.CopyAction == CopyAction.TemporaryHardCopy)
                {
                    InitCopiedObject(newObj);
                }

                // The copy's parent link is taken from its actual group parent and becomes null if
                // that parent is not a FunctionBlock.
                newObj.parentFB = newObj.Parent as FunctionBlock;
            }

            return newObj;
        }

        #endregion
        #region private functions
        protected override void CopyChildren(GoGroup newgroup, GoCopyDictionary env)
        {
            GoObject child;
            GoObject copiedChild;
            Constant parameter;

            // Each child is copied through env, and the label and combo box fields of the new
            // group are pointed at the copies instead of this object's children.
            GoGroupEnumerator iter = GetEnumerator();
            GoGroupEnumerator si = iter.GetEnumerator();
            while (si.MoveNext())
            {
                child = si.Current;
                copiedChild = env.Copy(child);

                // add copied children and update references
                newgroup.Add(copiedChild);
                parameter = newgroup as Constant;
                if (child == text)
                {
                    parameter.text = copiedChild as ObjectText;
                }
                else if (child == comboBox)
                {
                    parameter.comboBox = copiedChild as GraphicComboBox;
                    // Without this, the copied combo box would still refer back to the original
                    // Constant.
                    parameter.comboBox.ConstantParent = parameter;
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
                // The controller is passed on to the combo box so it works with the same
                // controller as its parent.
                base.EditorController = value;

                // is it always there? be good and don't assume
                if (comboBox != null)
                {
                    comboBox.SafeController = value as SafeEditorController;
                }
            }
        }

        internal override void InitCopiedObject(GraphicNodeBase newObj)
        {
            Constant constant;

            constant = newObj as Constant;
            if (constant != null)
            {
                // init new object
                // create a new objecttype depends on the copy mode
                if (SafeController.CopyAction == CopyAction.TemporaryPrintCopy)
                {
                    constant.IBase = GraphicManager.CreateFootlooseGraphicObject(typeof (IGraphicSafeParameter)) as IGraphicSafeParameter;
                    if (constant.IBase != null)
                    {
                        constant.IBase.ObjNumber = this.ObjectNumber;
                        constant.IBase.ChildList.AddRange(this.IBase.ChildList);
                        constant.IBase.Parent = this.IBase.Parent;
                    }
                    
                    // Fill ObjTable after the init objnumber
                    if (SafeController.PrintObjectTable != null)
                    {
                        SafeController.PrintObjectTable.Add(this.ObjectNumber, constant);
                    }
                }
                else if (SafeController.CopyAction == CopyAction.TemporaryHardCopy)
                {
                    // A hard copy gets a record outside the normal graphic data with the object
                    // number, network number and parent; unlike Comment, no geometry is set here.
                    constant.IBase = GraphicManager.CreateFootlooseGraphicObject(typeof (IGraphicSafeParameter)) as IGraphicSafeParameter;
                    if (constant.IBase != null)
                    {
                        constant.IBase.ObjNumber = this.ObjectNumber;
                        constant.IBase.NetworkNumber = this.NetworkNumber;
                        constant.IBase.Parent = this.IBase.Parent;
                    }
                }
                else
                {
                    constant.IBase = SafeController.MyGraphView.MyGraphicData.CreateGraphicObject(typeof(IGraphicSafeParameter)) as IGraphicSafeParameter;
                }

                // copy standard properties
                base.InitCopiedObject(newObj);

                // copy clipboard data
                constant.ReadClipboardData(ClipboardData);

                // copy special properties
                constant.ConstantData.Connection = ClipboardData.Connection;
                constant.ConstantData.AbleToDuplicate = ClipboardData.AbleToDuplicate;
                constant.ConstantData.MinNumberOfFP = ClipboardData.MinNumberOfFP;
                constant.ConstantData.FullName = ClipboardData.FullName;
                constant.ConstantData.ShortName = ClipboardData.ShortName;
                constant.ConstantData.Hide = ClipboardData.Hide;
                constant.ConstantData.Constant = ClipboardData.Constant;
                constant.ConstantData.NameVisible = ClipboardData.NameVisible;
                constant.ConstantData.CurrentValue = ClipboardData.CurrentValue;
                constant.ConstantData.DataType = ClipboardData.DataType;
                constant.ConstantData.MinimumValue = ClipboardData.MinValue;
                constant.ConstantData.MaximumValue = ClipboardData.MaxValue;
                constant.ConstantData.ValueChoices = ClipboardData.ValueChoices;
            }
        }
        #endregion

        #region public and private properties
        public override System.Drawing.RectangleF Bounds
        {
            get
            {
                return base.Bounds;
            }
            set
            {
                // The data is updated after every bounds assignment, even if the bounds are
                // unchanged.
                base.Bounds = value;
                // set bounds to data
                SetBoundsToData();
            }
        }

        internal override void SetBoundsToData()
        {
            // calculate the datas from the position
            if (EditorController != null && ConstantData != null)
            {
                // Positions are turned into whole grid units with Math.Round, which rounds halves
                // to even. For example, Left 34 with LineGridWidth 10 gives 3.
                ConstantData.Left = (float)System.Math.Round(this.Left / EditorController.LineGridWidth);
                ConstantData.Top = (float)System.Math.Round(this.Top / EditorController.LineGridHeight);
                // resize to gridsite
                ConstantData.Width = (float)System.Math.Round(this.Right / EditorController.LineGridWidth) - ConstantData.Left;
                ConstantData.Height = (float)System.Math.Round(this.Height / EditorController.LineGridHeight);
            }
        }
        #endregion

        #region overide GoObject members
        public override void ChangeValue(GoChangedEventArgs e, bool undo)
        {
            if (e != null)
            {
                int subHint;

                subHint = e.SubHint;
                if (subHint == ChangedConstText)
                {
                    string value;

                    value = (string)e.GetValue(undo);
                    // A null value in the record leaves CurrentValue unchanged.
                    if (value != null)
                    {
                        ConstantData.CurrentValue = value;
                    }
                }
                else
                {
                    base.ChangeValue(e, undo);
                }
            }
        }
        #endregion
    }
}
