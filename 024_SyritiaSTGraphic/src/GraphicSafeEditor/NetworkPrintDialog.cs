namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Settings dialog for safety editor print
    /// </summary>
    public class NetworkPrintDialog : Form
    {
        /// <summary>
        /// Id used to identify what help topic should be displayed in the help
        /// manager when the Help button is pressed.
        /// </summary>
        private const int helpID = 1421;
        
        /// <summary>
        /// Connection to main safety editor
        /// </summary>
        private SafeEditorController safeController;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Button to cancel the dialog
        /// </summary>
        private Button cancelButton;

        /// <summary>
        /// Button to confirm the dialog
        /// </summary>
        private Button okButton;

        /// <summary>
        /// Option to arrange objects on print pages
        /// </summary>
        private CheckBox ArrangeOnPrintPages;

        /// <summary>
        /// Option to arrange networks on page top
        /// </summary>
        private CheckBox NetworkOnPageTop;

        /// <summary>
        /// Group for network selection
        /// </summary>
        private GroupBox NetworkGroupBox;

        /// <summary>
        /// Group for printing options
        /// </summary>
        private GroupBox PrintingGroupBox;

        /// <summary>
        /// Button to request help
        /// </summary>
        private Button helpButton;

        /// <summary>
        /// control for selecting/deselecting the networks to be printed
        /// </summary>
        private ListView NetworkSelectionList;

        /// <summary>
        /// index
        /// </summary>
        private ColumnHeader columnHeader1;

        /// <summary>
        /// Option to print all networks
        /// </summary>
        private RadioButton PrintAll;

        /// <summary>
        /// Option to print only the selected networks
        /// </summary>
        private RadioButton PrintSelected;

        /// <summary>
        /// GUI activation if radio button is hit
        /// </summary>
        internal bool SelectedNetworksActive
        {
            get
            {
                // PrintSelected is the single source of truth; PrintAll is only its inverse, so
                // callers reading this never need to look at PrintAll.
                return this.PrintSelected.Checked;
            }

            set
            {
                // Setting PrintSelected first and deriving PrintAll from it keeps the two radio
                // buttons exclusive even when the dialog is not yet shown.
                this.PrintSelected.Checked = value;
                this.PrintAll.Checked = !this.PrintSelected.Checked;
                // The list is enabled here as well as in the CheckedChanged handler, because
                // assigning the same value does not raise CheckedChanged and the list would keep
                // its old state.
                this.NetworkSelectionList.Enabled = this.PrintSelected.Checked;
            }
        }

        /// <summary>
        /// GUI activation if ArrangeOnPrintPages button is hit
        /// </summary>
        internal bool ArrangeOnPrintPagesActive
        {
            get
            {
                return this.ArrangeOnPrintPages.Checked;
            }

            set
            {
                this.ArrangeOnPrintPages.Checked = value;
            }
        }

        /// <summary>
        /// GUI activation if NetworkOnPageTop button is hit
        /// </summary>
        internal bool NetworkOnPageTopActive
        {
            get
            {
                return this.NetworkOnPageTop.Checked;
            }

            set
            {
                this.NetworkOnPageTop.Checked = value;
            }
        }

        /// <summary>
        /// Indicates if dialog will be closed
        /// </summary>
        private bool closeDialog = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkPrintDialog"/> class.
        /// Constructor
        /// </summary>
        /// <param name="controller">safety editor controller</param>
        internal NetworkPrintDialog(SafeEditorController controller)
        {
            this.InitializeComponent();
            this.safeController = controller;                        

            // Localize dialog.
            this.Text = this.safeController.ResourceService.GetString("PrintDlgName");
            this.cancelButton.Text = this.safeController.ResourceService.GetString("PrintDlgCancelButton");
            this.okButton.Text = this.safeController.ResourceService.GetString("PrintDlgOkButton");
            this.ArrangeOnPrintPages.Text = this.safeController.ResourceService.GetString("PrintDlgArrangeCheckBox");
            this.NetworkOnPageTop.Text = this.safeController.ResourceService.GetString("PrintDlgPageTopCheckBox");
            this.PrintAll.Text = this.safeController.ResourceService.GetString("PrintDlgAllNetworksRadio");
            this.PrintSelected.Text = this.safeController.ResourceService.GetString("PrintDlgSelectedNetworksRadio");
            this.NetworkGroupBox.Text = this.safeController.ResourceService.GetString("PrintDlgSelectetGroup");
            this.PrintingGroupBox.Text = this.safeController.ResourceService.GetString("PrintDlgOptimizedGroup");
            this.helpButton.Text = this.safeController.ResourceService.GetString("PrintDlgHelpButton");  

            // Cancel is the default result, so closing the window by any path other than OK
            // reports Cancel.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// okButton press event
        /// </summary>
        /// <param name="sender">object that fire the event</param>
        /// <param name="e">event arguments</param>
        [SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions")]
        private void okButton_Click(object sender, EventArgs e)
        {
            // OK is set before validation so that the normal path closes with OK; the
            // empty-selection branch below overrides it.
            this.DialogResult = DialogResult.OK;

            // Printing only selected networks with none checked would print nothing, so the user
            // is asked whether to drop the print or go back to the list.
            if (this.SelectedNetworksActive && this.NetworkSelectionList.CheckedIndices.Count == 0)
            {
                DialogResult dr = MessageBox.Show(this, this.safeController.ResourceService.GetString("PrintDlgNoSelectedNetworks"), this.safeController.GetProductName(), MessageBoxButtons.OKCancel);
                if (dr == DialogResult.OK)
                {
                    // The user confirmed the message, so the dialog closes as Cancel and nothing
                    // is printed.
                    this.DialogResult = DialogResult.Cancel;
                }
                else
                {
                    // The user chose to return; the FormClosing handler reads this flag and keeps
                    // the dialog open once.
                    this.closeDialog = false;
                }

                // The print list is deliberately not touched on this path, so the previous
                // selection survives.
                return;
            }

            // The list is cleared and refilled only when the controller owns one; with a null list
            // no selection is stored.
            if (this.safeController.PrintNetworkList != null)
            {
                this.safeController.PrintNetworkList.Clear();

                // The checked indices are the list positions, which match the order in which
                // FillBox added the networks.
                foreach (int i in this.NetworkSelectionList.CheckedIndices)
                {
                    this.safeController.PrintNetworkList.Add(i);
                }
            }
        }

        /// <summary>
        /// cancelButton press event
        /// </summary>
        /// <param name="sender">object that fire the event</param>
        /// <param name="e">event arguments</param>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Fire the help-system
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Help information.</param>
        private void helpButton_Clicked(object sender, EventArgs e)
        {
            if (this.safeController.GeInfoPurchaser != null)
            {
              this.safeController.GeInfoPurchaser.HelpRequest(helpID);
            }

        }

        /// <summary>
        /// PrintSelected press event
        /// </summary>
        /// <param name="sender">object that fire the event</param>
        /// <param name="e">event arguments</param>
        private void PrintSelected_CheckedChanged(object sender, EventArgs e)
        {
            this.NetworkSelectionList.Enabled = this.PrintSelected.Checked;
        }

        /// <summary>
        /// List Keydown event to select all items
        /// </summary>
        /// <param name="sender">object that fire the event</param>
        /// <param name="e">event arguments</param>
        private void NetworkSelectionList_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A selects every row; it only highlights rows and does not tick their check
            // boxes.
            if (e.KeyCode == Keys.A && e.Control)
            {
                foreach (ListViewItem li in this.NetworkSelectionList.Items)
                {
                    if (li != null)
                    {
                        li.Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Fire the help-system:
        ///     We get a request from GE resp. the help-system.
        /// This event is fired by pressing F1 when this dialog 
        ///     or one of its child control (with focus) is active!
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="hlpevent">Help event.</param>
        private void NetworkPrintDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Wir bekommen eine Anfrage von dem GE bzw. dem Hilfe-System.
            // Dieses Event wird durch Druecken von F1 ausgelöst, wenn dieser
            // Dialog oder eines dessen Kind-Controls mit Focus aktiv ist.

            if (this.safeController.GeInfoPurchaser != null)
            {
              this.safeController.GeInfoPurchaser.HelpRequest(helpID);
            }
        }

        /// <summary>
        /// Be sure to close the dialog only if OKButton is clicked or cancel is selected!
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event data.</param>
        private void NetworkPrintDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The flag vetoes one close only and is reset at once, so the next close attempt,
            // including Cancel, succeeds.
            if (!this.closeDialog)
            {
                e.Cancel = true;
                this.closeDialog = true;
            }
        }

        /// <summary>
        /// list with networks to print
        /// </summary>
        /// <param name="number">network number</param>
        /// <param name="description">network description</param>
        internal void FillBox(string number, string description)
        {
            // The row text is the number, one space, then the description, for example "3
            // Emergency stop".
            System.Text.StringBuilder sb = new System.Text.StringBuilder(number);
            sb.Append(" ");
            sb.Append(description);
            ListViewItem lvi = new ListViewItem(sb.ToString());

            this.NetworkSelectionList.Items.Add(lvi);
        }

        /// <summary>
        /// Von außen aufzurufen, wenn alle Networks in der Box eingetragen sind.
        /// Nun lässt sich die Spaltenbreite so anpassen, dass der längste Eintrag
        /// ohne Abschneiden angezeigt wird.
        /// </summary>
        internal void FillBoxFinished()
        {
            // Set column width so all networks can be shown
            if (this.NetworkSelectionList.Columns.Count > 0)
            {
                // Sizes the single column to its longest entry so no network text is cut off; this
                // must run after all FillBox calls.
                this.NetworkSelectionList.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            }

            // Networks checken, die den zu druckenden entsprechen.
            if (this.safeController.PrintNetworkList != null)
            {
                foreach (int i in this.safeController.PrintNetworkList)
                {
                    // Stored indices beyond the current list length are skipped, for example when
                    // fewer networks exist than at the last print.
                    if (i < this.NetworkSelectionList.Items.Count)
                    {
                        this.NetworkSelectionList.Items[i].Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used..
        /// </summary>
        /// <param name="disposing">Shows if the environment is running into dispose mode.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Vom Windows Form Designer generierter Code

        /// <summary>
        /// Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.ArrangeOnPrintPages = new System.Windows.Forms.CheckBox();
            this.NetworkOnPageTop = new System.Windows.Forms.CheckBox();
            this.NetworkGroupBox = new System.Windows.Forms.GroupBox();
            this.PrintAll = new System.Windows.Forms.RadioButton();
            this.PrintSelected = new System.Windows.Forms.RadioButton();
            this.NetworkSelectionList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.PrintingGroupBox = new System.Windows.Forms.GroupBox();

            this.helpButton = new System.Windows.Forms.Button();

            this.NetworkGroupBox.SuspendLayout();
            this.PrintingGroupBox.SuspendLayout();
            this.SuspendLayout();



            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(447, 326);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.AllowDrop = true;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(447, 297);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // ArrangeOnPrintPages
            // 
            this.ArrangeOnPrintPages.AutoSize = true;
            this.ArrangeOnPrintPages.Location = new System.Drawing.Point(9, 29);
            this.ArrangeOnPrintPages.Name = "ArrangeOnPrintPages";
            this.ArrangeOnPrintPages.Size = new System.Drawing.Size(170, 17);
            this.ArrangeOnPrintPages.TabIndex = 0;
            this.ArrangeOnPrintPages.Text = "Arrange objects on print pages";
            this.ArrangeOnPrintPages.UseVisualStyleBackColor = true;
            // 
            // NetworkOnPageTop
            // 
            this.NetworkOnPageTop.AutoSize = true;
            this.NetworkOnPageTop.Location = new System.Drawing.Point(10, 58);
            this.NetworkOnPageTop.Name = "NetworkOnPageTop";
            this.NetworkOnPageTop.Size = new System.Drawing.Size(169, 17);
            this.NetworkOnPageTop.TabIndex = 1;
            this.NetworkOnPageTop.Text = "Arrange networks on page top";
            this.NetworkOnPageTop.UseVisualStyleBackColor = true;
            // 
            // NetworkGroupBox
            // 
            this.NetworkGroupBox.Controls.Add(this.PrintAll);
            this.NetworkGroupBox.Controls.Add(this.PrintSelected);
            this.NetworkGroupBox.Controls.Add(this.NetworkSelectionList);
            this.NetworkGroupBox.Location = new System.Drawing.Point(12, 14);
            this.NetworkGroupBox.Name = "NetworkGroupBox";
            this.NetworkGroupBox.Size = new System.Drawing.Size(520, 277);
            this.NetworkGroupBox.TabIndex = 3;
            this.NetworkGroupBox.TabStop = false;
            this.NetworkGroupBox.Text = "Select safety networks for printing";
            // 
            // PrintAll
            // 
            this.PrintAll.AutoSize = true;
            this.PrintAll.Location = new System.Drawing.Point(10, 19);
            this.PrintAll.Name = "PrintAll";
            this.PrintAll.Size = new System.Drawing.Size(136, 17);
            this.PrintAll.TabIndex = 0;
            this.PrintAll.TabStop = true;
            this.PrintAll.Text = "Print all safety networks";
            this.PrintAll.UseVisualStyleBackColor = true;
            // 
            // PrintSelected
            // 
            this.PrintSelected.AutoSize = true;
            this.PrintSelected.Location = new System.Drawing.Point(9, 42);
            this.PrintSelected.Name = "PrintSelected";
            this.PrintSelected.Size = new System.Drawing.Size(157, 17);
            this.PrintSelected.TabIndex = 1;
            this.PrintSelected.TabStop = true;
            this.PrintSelected.Text = "Print only selected networks";
            this.PrintSelected.UseVisualStyleBackColor = true;
            this.PrintSelected.CheckedChanged += new System.EventHandler(this.PrintSelected_CheckedChanged);
            // 
            // NetworkSelectionList
            // 
            this.NetworkSelectionList.CheckBoxes = true;
            this.NetworkSelectionList.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader1 }
                );
            this.NetworkSelectionList.FullRowSelect = true;
            this.NetworkSelectionList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.NetworkSelectionList.HideSelection = false;
            this.NetworkSelectionList.Location = new System.Drawing.Point(9, 69);
            this.NetworkSelectionList.Name = "NetworkSelectionList";
            this.NetworkSelectionList.Size = new System.Drawing.Size(501, 199);
            this.NetworkSelectionList.TabIndex = 2;
            this.NetworkSelectionList.UseCompatibleStateImageBehavior = false;
            this.NetworkSelectionList.View = System.Windows.Forms.View.Details;
            this.NetworkSelectionList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NetworkSelectionList_KeyDown);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 30;
            // 
            // PrintingGroupBox
            // 
            this.PrintingGroupBox.Controls.Add(this.NetworkOnPageTop);
            this.PrintingGroupBox.Controls.Add(this.ArrangeOnPrintPages);
            this.PrintingGroupBox.Location = new System.Drawing.Point(12, 297);
            this.PrintingGroupBox.Name = "PrintingGroupBox";
            this.PrintingGroupBox.Size = new System.Drawing.Size(428, 81);
            this.PrintingGroupBox.TabIndex = 4;
            this.PrintingGroupBox.TabStop = false;
            this.PrintingGroupBox.Text = "Optimized printing";

            //
            // helpButton
            //
            this.helpButton.Location = new System.Drawing.Point(446, 355);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(75, 23);
            this.helpButton.TabIndex = 2;
            this.helpButton.Text = "Help";
            this.helpButton.UseMnemonic = false;
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.helpButton_Clicked);
            
            // 
            // NetworkPrintDialog
            // 
            this.AcceptButton = this.okButton;
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Dialog;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.cancelButton;
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(544, 387);
            this.Controls.Add(this.helpButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.NetworkGroupBox);
            this.Controls.Add(this.PrintingGroupBox);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.Location = new Point(100, 100);
            this.Margin = new Padding(48, 22, 48, 22);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1000, 1000);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(550, 397);
            this.Name = "NetworkPrintDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Print Settings for graphical Editor";
            this.TopMost = true;

            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NetworkPrintDialog_FormClosing);
            
            // Add event handler for help-system:
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.NetworkPrintDialog_HelpRequested);

            this.NetworkGroupBox.ResumeLayout(false);
            this.NetworkGroupBox.PerformLayout();
            this.PrintingGroupBox.ResumeLayout(false);
            this.PrintingGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
