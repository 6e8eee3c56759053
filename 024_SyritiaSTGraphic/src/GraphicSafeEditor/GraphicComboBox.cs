/*
 * Shows a safe constant's value as an editable text field with a combo box editor and links it to
 * its Constant and controller. The constructor builds a ConstantObjectText whose choices are
 * TRUE/FALSE for boolean types or the constant's own semicolon-separated choices otherwise. It
 * places an invisible rectangle behind the text and subscribes to the graph view's mouse moves for
 * a hover highlight. A single click starts editing when the view is in edit mode and the network
 * allows changes; the text object reads Value and calls SetData to push edits to the Constant.
 * Copies rebind their textField to the copied text child.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Syritia.GraphicData;
using Northwoods.Go;
namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    /// <summary>
    /// A visual representation of a combobox, used for safe constant values.
    /// </summary>
    [Serializable]
    internal class GraphicComboBox : GoGroup
    {
        /// <summary>
        /// These three fields are not serialized, so after deserialization they stay null until
        /// set, for example through SafeController and ConstantParent.
        /// </summary>
        [NonSerialized]
        private SafeEditorController safeController;
        [NonSerialized]
        private ConstantObjectText textField;
        [NonSerialized]
        private Constant constantParent;

        /// <summary>
        /// Initializes a new instance of <see cref="GraphicComboBox"/> class.
        /// </summary>
        /// <param name="controller">SafeEditorController instance.</param>
        /// <param name="constantParent">Constant instance.</param>
        internal GraphicComboBox(SafeEditorController controller, Constant constantParent)
        {
            this.safeController = controller;
            this.constantParent = constantParent;
            this.textField = new ConstantObjectText();
            this.textField.AutoResizes = false;
            this.textField.Editable = true;
            this.textField.TransparentBackground = false;
            this.textField.BackgroundColor = Color.White;
            this.textField.Selectable = false;
            this.textField.Alignment = GoObject.MiddleCenter;
            this.textField.Minimum = 1;
            this.textField.Maximum = 4;
            this.textField.EditorStyle = GoTextEditorStyle.ComboBox;
            // The text is half a line grid narrower than one grid cell, while the selection
            // rectangle below spans the full GridWidth.
            this.textField.Width = safeController.GridWidth - 0.5f * safeController.LineGridWidth; 
            this.textField.Bordered = true;
            this.textField.Font = safeController.EditorProperties.EditFont;


            ArrayList choices = new ArrayList();
            // Boolean constants get a fixed TRUE/FALSE list with DropDownList so no free text can
            // be typed; other types allow typing in addition to their listed choices.
            if (this.constantParent.ConstantData.DataType == "SAFEBOOL" || this.constantParent.ConstantData.DataType == "BOOL")
            {
                choices.Add("TRUE");
                choices.Add("FALSE");
                textField.ComboBoxStyle = ComboBoxStyle.DropDownList;
            }
            else
            {
                GraphicComboBox.AddChoices(choices, this.constantParent.ConstantData);
                textField.ComboBoxStyle = ComboBoxStyle.DropDown;
            }

            this.textField.Choices = choices;            
            // A hidden, non-selectable rectangle at the text's position, one grid wide and as tall
            // as the text.
            GoRectangle selectionRectangle = new GoRectangle();
            selectionRectangle.Visible = false;
            selectionRectangle.Selectable = false;
            selectionRectangle.Position = this.textField.Position;      

            selectionRectangle.Size = new SizeF(safeController.GridWidth, this.textField.Height);

            // The rectangle is added first, so the text comes after it in the group's order.
            this.Add(selectionRectangle);            
            this.Add(this.textField);
            this.Selectable = false;
            this.safeController.MyGraphView.MouseMove += new MouseEventHandler(this.MyGraphView_MouseMove);
        }

        /// <inheritdoc />
        public override bool OnSingleClick(GoInputEventArgs evt, GoView view)
        {      
            // Applies the same permission check as ConstantObjectText.DoBeginEdit, plus the edit
            // view mode.
            if (this.safeController.ViewMode == GraphicEditorBase.ViewMode.Edit 
                && this.safeController.ActualSafeNetworkManager.IsChangeAllowed(this.constantParent.NetworkNumber))
            {
                this.textField.DoBeginEdit(view);
            }
            
            // Returns true whether or not editing began, so the click always counts as handled.
            return true;
        }

        /// <inheritdoc />
        protected override void CopyChildren(GoGroup newgroup, GoCopyDictionary env)
        {
            // Each child is copied through env and added to the new group; the copied
            // ConstantObjectText becomes the new group's textField, so its Value and hover code
            // act on its own child.
            GoGroupEnumerator enumerator = base.GetEnumerator();
            GoGroupEnumerator forward = enumerator.GetEnumerator();

            while (forward.MoveNext())
            {
                GoObject original = forward.Current;
                GoObject copy = env.Copy(original);
                newgroup.Add(copy);
                GraphicComboBox graphicComboBox = newgroup as GraphicComboBox;
                ConstantObjectText textField = copy as ConstantObjectText;
                if (textField != null)
                {
                    graphicComboBox.textField = textField;
                }
            }
        }

        /// <summary>
        /// Gets or sets SafeEditorController instance.
        /// </summary>
        internal SafeEditorController SafeController
        {
            get { return this.safeController; }
            set { this.safeController = value; }
        }

        /// <summary>
        /// Gets or sets Constant instance.
        /// </summary>
        internal Constant ConstantParent
        {
            get { return this.constantParent; }
            set { this.constantParent = value; }
        }

        /// <summary>
        /// Gets or sets constant text.
        /// </summary>
        internal string Value
        {
            get { return this.textField.Text; }
            set 
            { 
                // Uppercased with the invariant culture, so "true" becomes "TRUE" and matches the
                // boolean choices and the TRUE/FALSE patterns in CheckEdit. A null value throws
                // here.
                value = value.ToUpper(CultureInfo.InvariantCulture);
                this.textField.Text = value;
                // The height is reset to two line grid heights each time a value is set.
                this.textField.Height = safeController.LineGridHeight * 2; 
                this.SetData(value); 
            }
        }

        /// <summary>
        /// Repains the combobox.
        /// </summary>
        /// <param name="sender">Event Sender.</param>
        /// <param name="e">MouseEventArgs.</param>
        private void MyGraphView_MouseMove(object sender, MouseEventArgs e)
        {
            // The mouse position is converted to document coordinates before the hit test on the
            // group.
            PointF loc = this.safeController.MyGraphView.ConvertViewToDoc(e.Location);
            Color clr = this.textField.BackgroundColor;
            // Hovering in edit mode shows Lavender and anything else shows White, so outside edit
            // mode hovering has no effect.
            if (this.ContainsPoint(loc) && this.SafeController.ViewMode == GraphicEditorBase.ViewMode.Edit)
            {
                this.textField.BackgroundColor = Color.Lavender;
            }
            else
            {             
                this.textField.BackgroundColor = Color.White;
            }

            // Views are invalidated only when the color actually changed, so ordinary mouse
            // movement causes no repaint.
            if (clr != this.textField.BackgroundColor)
            {
                this.InvalidateViews();
            }
        }
        
        /// <summary>
        /// Sets unit or not set in combobox.
        /// </summary>
        /// <param name="choices">Possible choices.</param>
        /// <param name="constantData">ConstantData instance.</param>
        private static void AddChoices(ArrayList choices, IGraphicSafeParameter constantData)
        {
            // Splits at each semicolon, so "0.5;1.0;2.0" gives three entries; a null or empty
            // string adds nothing, and empty segments become empty entries.
            string valueChoices = constantData.ValueChoices;
            if (!String.IsNullOrEmpty(valueChoices))
            {
                Regex regex = new Regex(";");
                string[] parts = regex.Split(valueChoices);
                for (int i = 0; i < parts.Length; i++)
                {          
                    choices.Add(parts[i]);
                }
            }            
        }

        /// <summary>
        /// Sets graphic-data value.
        /// </summary>
        /// <param name="value">The data value.</param>
        internal void SetData(string value)
        {
            // Without a Constant the value is still shown but not stored.
            if (this.constantParent != null)
            {
                this.constantParent.SetData(value);
            }
        }
    }     
}
