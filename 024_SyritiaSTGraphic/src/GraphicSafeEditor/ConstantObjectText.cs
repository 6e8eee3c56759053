/*
 * Edits a safe constant's value in place through a combo box editor and checks what the user
 * enters. DoBeginEdit opens the editor only when the owning GraphicComboBox's network allows
 * changes. It then preselects the current value, registers the combo box as the controller's
 * active one and loads the constant's minimum and maximum. DoEndEdit removes the same handlers and
 * clears that registration. Entered text goes through DoEdit, where CheckEdit normalizes and
 * range-checks it before the result is written to the constant; rejected input shows an error box
 * and keeps the old text. Closing the drop-down commits the combo box text directly.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Northwoods.Go;
namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    /// <summary>
    /// Text of safe ComboBox.
    /// </summary>
    [Serializable]
    internal class ConstantObjectText : GoText
    {
        /// <summary>
        /// DropDown lets the user type freely; GraphicComboBox switches this to DropDownList for
        /// boolean constants so only listed values can be picked. It is applied to the editor in
        /// DoBeginEdit.
        /// </summary>
        private ComboBoxStyle comboBoxStyle = ComboBoxStyle.DropDown;
        [NonSerialized]
        private GoView currentView;
        /// <summary>
        /// Range bounds read from the constant in DoBeginEdit and used by CheckEdit; a maximum of 0
        /// turns the range check off.
        /// </summary>
        private double minValue;
        private double maxValue;

        /// <summary>
        /// Gets or sets a <see cref="ComboBoxStyle"/> value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ComboBoxStyle ComboBoxStyle
        {
            get { return this.comboBoxStyle; }
            set { this.comboBoxStyle = value; }
        }

        /// <inheritdoc />
        public override GoControl CreateEditor(GoView view)
        {
            this.currentView = view;
            GoControl editor = base.CreateEditor(view);
            editor.Width = base.Width + 8;
            return editor;
        }

        /// <inheritdoc />
        public override void DoBeginEdit(GoView view)
        {
            GraphicComboBox parent = this.Parent as GraphicComboBox;
            // Editing starts only for a text inside a GraphicComboBox whose constant's network
            // allows changes; otherwise the call does nothing, not even the base edit.
            if (parent != null && parent.SafeController.ActualSafeNetworkManager.IsChangeAllowed(parent.ConstantParent.NetworkNumber)) 
            { 
                base.DoBeginEdit(view);

                // The mouse and combo box handlers attached below are removed again in DoEndEdit.
                Control ctrl = this.Editor.GetControl(view);
                ctrl.MouseMove += new MouseEventHandler(this.ctrl_MouseMove);
                ComboBox editComboBox = ctrl as ComboBox;
                if (editComboBox != null)
                {
                    // Marks this combo box as the one being edited; DoEndEdit resets it to null.
                    parent.SafeController.ActiveComboBox = editComboBox;

                    editComboBox.DropDownClosed += new EventHandler(this.cbx_DropDownClosed);
                    editComboBox.SelectionChangeCommitted += new EventHandler(this.cbx_SelectionChangeCommitted);
                    string text = string.Empty;
                  
                    if (parent != null)
                    {
                        text = parent.Value;                      
                    }

                    // Preselects the entry equal to the current value using an exact,
                    // case-sensitive comparison; if no entry matches, the selection is left
                    // unchanged.
                    for (int i = 0; i < editComboBox.Items.Count; i++)
                    {
                        string item = editComboBox.Items[i] as string;
                        if (item == text)
                        {
                            editComboBox.SelectedIndex = i;
                            break;
                        }
                    }

                    editComboBox.DropDownStyle = this.comboBoxStyle;
                    // Opens the list at once for a decimal or boolean value, such as "1.5" or
                    // "TRUE"; a plain integer such as "3" keeps the list closed.
                    if (text.Contains(".") || text == "FALSE" || text == "TRUE")                   
                    {
                        editComboBox.DroppedDown = true;
                    }

                    // Parsed with the invariant culture, so the stored bounds use a dot as the
                    // decimal separator; a bound that is not numeric makes Convert throw here.
                    this.minValue = Convert.ToDouble(parent.ConstantParent.ConstantData.MinimumValue, CultureInfo.InvariantCulture);
                    this.maxValue = Convert.ToDouble(parent.ConstantParent.ConstantData.MaximumValue, CultureInfo.InvariantCulture);
                }
            }
        }

        /// <inheritdoc />
        public override void DoEdit(GoView view, string oldtext, string newtext)
        {
            // Validation runs first, so the base edit and the constant both receive the normalized
            // text, or the old text when the input is rejected.
            newtext = this.CheckEdit(oldtext, newtext);
            base.DoEdit(view, oldtext, newtext);
            GraphicComboBox parent = this.Parent as GraphicComboBox;
            if (parent != null)
            {             
                parent.SetData(newtext);
            }
        }

        /// <inheritdoc />
        public override void DoEndEdit(GoView view)
        {
            Control ctrl = this.Editor.GetControl(view);

            if (ctrl != null)
            {
                // Removing a newly built delegate works because delegates with the same target and
                // method compare equal.
                ctrl.MouseMove -= new MouseEventHandler(this.ctrl_MouseMove);
                ComboBox editComboBox = ctrl as ComboBox;
                if (editComboBox != null)
                {
                    GraphicComboBox parent = this.Parent as GraphicComboBox;

                    if (parent != null)
                    {
                        parent.SafeController.ActiveComboBox = null;
                    }

                    editComboBox.DropDownClosed -= new EventHandler(this.cbx_DropDownClosed);
                    editComboBox.SelectionChangeCommitted -= new EventHandler(this.cbx_SelectionChangeCommitted);
                }
            }

            // The base end-edit runs last, after the handlers have been detached.
            base.DoEndEdit(view);
        }

        /// <inheritdoc />
        public override bool PaintGreek(Graphics g, GoView view)
        {
            // Declines greeked rendering by returning false without painting anything.
            return false;
        }

        /// <summary>
        /// Check the validity of the parameter.
        /// </summary>
        /// <param name="oldtext">Old Text.</param>
        /// <param name="newtext">New Text.</param>
        /// <returns>Input Text.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private string CheckEdit(string oldtext, string newtext)
        {
            // Stays false unless a pattern matches and, for numbers, the range check passes; any
            // exception also leaves it false.
            bool edited = false;
            try
            {
                // Accepts a comma as the decimal separator, so "2,5" becomes "2.5" before
                // matching.
                newtext = newtext.Replace(",", ".");
                // The patterns are tried in order and the first match decides; indexes 1 to 5 are
                // handled below. Numbers allow up to six integer digits and up to two decimals, so
                // "1234567" or "1.234" match nothing and are rejected.
                string[] regexNotations = new string[] 
                {
                    @"^\d{1,6}\.\d{1,2}$",
                    @"^\d{1,6}$",       
                    @"^\d{1,6}\.$",                  
                    @"^\.\d{1,2}$",
                    @"^TRUE$",
                    @"^FALSE$",
                };
                for (int i = 0; i < regexNotations.Length; i++)
                {                    
                    string regEx = regexNotations[i];
                    Regex regularExpression = new Regex(regEx);
                    Match testMatch = regularExpression.Match(newtext);
                    if (testMatch.Success)
                    {
                        // Integer: for TIME or SAFETIME constants ".0" is appended, so "5" becomes
                        // "5.0"; other types keep "5".
                        if (i == 1)
                        {
                            GraphicComboBox parent = this.Parent as GraphicComboBox;
                            if (parent != null && (parent.ConstantParent.ConstantData.DataType == "TIME" || parent.ConstantParent.ConstantData.DataType == "SAFETIME"))
                            {
                                newtext = newtext.Insert(newtext.Length, ".0");
                            }
                        }
                        else if (i == 2)
                        {
                            // Trailing dot: "12." becomes "12.0".
                            newtext = newtext.Insert(newtext.Length, "0");
                        }
                        else if (i == 3)
                        {
                            // Leading dot: ".5" becomes "0.5".
                            newtext = newtext.Insert(0, "0");
                        }
                        else if (i == 4 || i == 5)
                        {
                            // TRUE and FALSE are accepted as they are, with no numeric range
                            // check.
                            edited = true; 
                            break;
                        }

                        // Every other match is numeric text with a dot by this point, so it
                        // converts with the invariant culture.
                        double enteredValue = Convert.ToDouble(newtext, CultureInfo.InvariantCulture);
                        // A maximum of zero skips the bounds check. Example: with bounds 0 and
                        // 100, "150" fails and the old text is kept, while "99.5" passes.
                        if (this.maxValue != 0)
                        {
                            if (enteredValue < this.minValue || enteredValue > this.maxValue)
                            {
                                edited = false; 
                                break;
                            }
                        }

                        edited = true; 
                        break;
                    }
                }
            }
            catch (Exception)
            {
                // This catches, among others, a null newtext failing at Replace and a failed
                // conversion; both count as invalid input.
                edited = false;
            }

            if (edited)
            {            
                return newtext;
            }
            else
            {      
                // Rejected input shows the error box and returns the previous text, so DoEdit
                // writes that text back.
                this.ShowInvalidMessageBox();
                return oldtext;
            }
        }
        
        /// <summary>
        /// Accepts text and repaints.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "Used for DEBUG")]
        private void AcceptText2()
        {
            // Uses the view stored by CreateEditor.
            Control ctrl = this.Editor.GetControl(this.currentView);
            ComboBox editComboBox = ctrl as ComboBox;
            if (editComboBox != null)
            {
                // Commits the combo box text as if editing had ended normally, which runs
                // CheckEdit and writes the result to the constant.
                this.DoEdit(this.currentView, this.Text, editComboBox.Text.ToString(CultureInfo.CurrentCulture));
                // Then posts a message with code 0x401 to the view's window; PostMessage only
                // queues it, so it is handled after this handler returns.
                NativeMethods.PostMessage(new HandleRef(null, this.currentView.Handle), 0x401, IntPtr.Zero, IntPtr.Zero);
            }
        }

        /// <summary>
        /// shows error message for wrong input.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions")]
        private void ShowInvalidMessageBox()
        {
            GraphicComboBox parent = this.Parent as GraphicComboBox;
            if (parent != null)
            {
                string unit = string.Empty;
                // Time constants get "s" appended to both bounds in the message, for example "0s"
                // and "10s".
                if (parent.ConstantParent.ConstantData.DataType == "TIME" || parent.ConstantParent.ConstantData.DataType == "SAFETIME")
                {
                    unit = "s";
                }

                StringBuilder messageText = new StringBuilder();
                // The resource string is used as a format taking the quoted short name, the
                // minimum and the maximum as arguments 0 to 2.
                messageText.AppendFormat(parent.SafeController.ResourceService.GetString("ConstantNumericValueNotValid"), "\"" + parent.ConstantParent.ConstantData.ShortName + "\"", parent.ConstantParent.ConstantData.MinimumValue + unit, parent.ConstantParent.ConstantData.MaximumValue + unit);
                MessageBox.Show(messageText.ToString(), parent.SafeController.GetProductName(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Eventhandler for dropdown closed.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">EventArgs.</param>
        private void cbx_DropDownClosed(object sender, EventArgs e)
        {
            // Closing the drop-down, whether by picking an entry or by dismissing it, commits
            // whatever text the box holds.
            this.AcceptText2();
        }

        /// <summary>
        /// Eventhandler for selection change.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">EventArgs.</param>
        private void cbx_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ComboBox cbx = sender as ComboBox;
            if (cbx != null)
            {
                if (cbx.SelectedItem != null)
                {
                    // Copies the committed item into Text, so AcceptText2 reads the chosen entry
                    // from there.
                    cbx.Text = cbx.SelectedItem.ToString();
                }
            }
        }

        /// <summary>
        /// Eventhandler for changing the cursor type.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">EventArgs.</param>
        private void ctrl_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.currentView != null)
            {
                // Sets the view's cursor to an arrow each time the mouse moves over the editor
                // control.
                this.currentView.Cursor = Cursors.Arrow;
            }
        }
    }
}
