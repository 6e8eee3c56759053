/*
 * Lets the user pick library updates in a wizard dialog. UpdatesPage lists each update as a row in
 * a category grid, and selecting a row fills a second grid with that library's function blocks.
 * Both grids are bound to BindingLists; the check-box column is bound to IsUpdateSelected, which
 * HasPendingChanges reads. UpdateWizard docks one page at a time into a panel and steps through
 * its page list with Next and Back. On the last slot it shows a summary page when any update is
 * selected and a no-changes page otherwise. A Paint handler then enables Finish only for users
 * with full authorization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syritia.ST.LibraryManagerImpl.UpdateSite;

namespace Syritia.ST.LibraryManagerImpl.UserInterface
{
    #region UpdatePage
    /// <summary>
    /// First wizard page; it owns two binding lists that back its grids.
    /// </summary>
    internal class UpdatesPage : GenericWizardPage
    {
        #region Collections
        /// <summary>
        /// the update selection
        /// </summary>
        BindingList<LibraryUpdateData> availableUpdates;
        /// <summary>
        /// the currently selected categories' FBs
        /// </summary>
        BindingList<FunctionBlock> visibleFunctionBlocks;
        #endregion

        #region Constructors
        /// <summary>
        /// internally needed constructor for the designer
        /// </summary>
        UpdatesPage()
        {

        }

        /// <summary>
        /// initialize the page with the available updates
        /// </summary>
        internal UpdatesPage(IEnumerable<LibraryUpdateData> updates)
        {
            if (updates == null)
            {
                throw new ArgumentNullException("updates");
            }

            InitializeComponent();

            // Auto generating columns throws exceptions in mono
            categoryGrid.AutoGenerateColumns = false;
            functionBlockGrid.AutoGenerateColumns = false;
            availableUpdates = new BindingList<LibraryUpdateData>();
            visibleFunctionBlocks = new BindingList<FunctionBlock>();

            // Each item is added by reference, and categoryGrid is bound to this list only later,
            // in UpdatesPage_Load.
            foreach (var update in updates) { availableUpdates.Add(update); }
            // preselect first item
            if (categoryGrid.Rows.Count >= 1)
            { categoryGrid.Rows[0].Selected = true; }
        }
        #endregion

        #region SelectionChanged Handlers
        /// <summary>
        /// Rebuilds the function-block list for the selected category row. MultiSelect is false, so
        /// at most one row is selected; with no selection, or a row not bound to LibraryUpdateData,
        /// the list stays empty.
        /// </summary>
        void categoryGrid_SelectionChanged(object sender, EventArgs e)
        {
            this.SuspendLayout();
            // Clearing first means a deselection also empties functionBlockGrid instead of leaving
            // the previous category's blocks.
            visibleFunctionBlocks.Clear();
            if (categoryGrid.SelectedRows.Count >= 1)
            {
                LibraryUpdateData updateData = categoryGrid.SelectedRows[0].DataBoundItem as LibraryUpdateData;

                if (updateData != null)
                {
                    // Shows the blocks of the currently installed library, CurrentLibrary, not
                    // those of the newer version.
                    foreach (FunctionBlock fb in updateData.CurrentLibrary.FunctionBlocks)
                    { visibleFunctionBlocks.Add(fb); }
                }
            }
            // The true argument runs any layout that was held back while rows were added.
            this.ResumeLayout(true);
        }
        #endregion

        #region Load Handlers
        /// <summary>
        /// Once bound, changes that categoryGrid_SelectionChanged makes to visibleFunctionBlocks
        /// appear in functionBlockGrid through the binding list's change notifications.
        /// </summary>
        void UpdatesPage_Load(object sender, EventArgs e)
        {
            categoryGrid.DataSource = availableUpdates;
            functionBlockGrid.DataSource = visibleFunctionBlocks;
        }
        #endregion

        #region Disposable Pattern
        /// <summary>
        /// Disposes the designer's component container before the base control cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)){ components.Dispose(); } base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// categoryGrid columns bind to LibraryName, CurrentVersion, LatestVersion and
        /// IsUpdateSelected of LibraryUpdateData. functionBlockGrid columns bind to Icon and
        /// DisplayName of FunctionBlock.
        /// </summary>
        private System.Windows.Forms.DataGridView categoryGrid;
        private System.Windows.Forms.DataGridView functionBlockGrid;
        private System.Windows.Forms.DataGridViewImageColumn fbImageColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn fbNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn categoryNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn currentVersionColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn newVersionColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn updateSelectedColumn;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdatesPage));
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.GroupBox groupBox1;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.GroupBox groupBox2;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.categoryGrid = new System.Windows.Forms.DataGridView();
            this.categoryNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.currentVersionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.newVersionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.updateSelectedColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.functionBlockGrid = new System.Windows.Forms.DataGridView();
            this.fbImageColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.fbNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            groupBox1 = new System.Windows.Forms.GroupBox();
            groupBox2 = new System.Windows.Forms.GroupBox();
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.categoryGrid)).BeginInit();
            groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.functionBlockGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // groupBox1
            // 
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Controls.Add(this.categoryGrid);
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // categoryGrid
            // 
            this.categoryGrid.AllowUserToAddRows = false;
            this.categoryGrid.AllowUserToDeleteRows = false;
            this.categoryGrid.AllowUserToResizeColumns = false;
            this.categoryGrid.AllowUserToResizeRows = false;
            this.categoryGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.categoryGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.categoryGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.categoryGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.categoryGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(2);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.categoryGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.categoryGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.categoryGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.categoryNameColumn,
            this.currentVersionColumn,
            this.newVersionColumn,
            this.updateSelectedColumn});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.categoryGrid.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.categoryGrid, "categoryGrid");
            this.categoryGrid.GridColor = System.Drawing.SystemColors.ControlLight;
            this.categoryGrid.MultiSelect = false;
            this.categoryGrid.Name = "categoryGrid";
            this.categoryGrid.RowHeadersVisible = false;
            this.categoryGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.categoryGrid.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.categoryGrid.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.categoryGrid.RowTemplate.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(5);
            this.categoryGrid.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.categoryGrid.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.categoryGrid.RowTemplate.Height = 42;
            this.categoryGrid.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.categoryGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.categoryGrid.SelectionChanged += new System.EventHandler(this.categoryGrid_SelectionChanged);
            // 
            // categoryNameColumn
            // 
            this.categoryNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.categoryNameColumn.DataPropertyName = "LibraryName";
            resources.ApplyResources(this.categoryNameColumn, "categoryNameColumn");
            this.categoryNameColumn.Name = "categoryNameColumn";
            this.categoryNameColumn.ReadOnly = true;
            this.categoryNameColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.categoryNameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // currentVersionColumn
            // 
            this.currentVersionColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.currentVersionColumn.DataPropertyName = "CurrentVersion";
            resources.ApplyResources(this.currentVersionColumn, "currentVersionColumn");
            this.currentVersionColumn.Name = "currentVersionColumn";
            this.currentVersionColumn.ReadOnly = true;
            this.currentVersionColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.currentVersionColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // newVersionColumn
            // 
            this.newVersionColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.newVersionColumn.DataPropertyName = "LatestVersion";
            resources.ApplyResources(this.newVersionColumn, "newVersionColumn");
            this.newVersionColumn.Name = "newVersionColumn";
            this.newVersionColumn.ReadOnly = true;
            this.newVersionColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.newVersionColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // updateSelectedColumn
            // 
            this.updateSelectedColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.updateSelectedColumn.DataPropertyName = "IsUpdateSelected";
            this.updateSelectedColumn.FalseValue = "false";
            resources.ApplyResources(this.updateSelectedColumn, "updateSelectedColumn");
            this.updateSelectedColumn.Name = "updateSelectedColumn";
            this.updateSelectedColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.updateSelectedColumn.TrueValue = "true";
            // 
            // groupBox2
            // 
            resources.ApplyResources(groupBox2, "groupBox2");
            groupBox2.Controls.Add(this.functionBlockGrid);
            groupBox2.Name = "groupBox2";
            groupBox2.TabStop = false;
            // 
            // functionBlockGrid
            // 
            this.functionBlockGrid.AllowUserToAddRows = false;
            this.functionBlockGrid.AllowUserToDeleteRows = false;
            this.functionBlockGrid.AllowUserToResizeColumns = false;
            this.functionBlockGrid.AllowUserToResizeRows = false;
            this.functionBlockGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.functionBlockGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.functionBlockGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.functionBlockGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.functionBlockGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.Padding = new System.Windows.Forms.Padding(2);
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.functionBlockGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.functionBlockGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.functionBlockGrid.ColumnHeadersVisible = false;
            this.functionBlockGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.fbImageColumn,
            this.fbNameColumn});
            resources.ApplyResources(this.functionBlockGrid, "functionBlockGrid");
            this.functionBlockGrid.GridColor = System.Drawing.SystemColors.ControlLight;
            this.functionBlockGrid.MultiSelect = false;
            this.functionBlockGrid.Name = "functionBlockGrid";
            this.functionBlockGrid.ReadOnly = true;
            this.functionBlockGrid.RowHeadersVisible = false;
            this.functionBlockGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.functionBlockGrid.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.functionBlockGrid.RowTemplate.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(5);
            this.functionBlockGrid.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Window;
            this.functionBlockGrid.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.functionBlockGrid.RowTemplate.Height = 42;
            this.functionBlockGrid.RowTemplate.ReadOnly = true;
            this.functionBlockGrid.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.functionBlockGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // fbImageColumn
            // 
            this.fbImageColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.fbImageColumn.DataPropertyName = "Icon";
            resources.ApplyResources(this.fbImageColumn, "fbImageColumn");
            this.fbImageColumn.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.fbImageColumn.Name = "fbImageColumn";
            this.fbImageColumn.ReadOnly = true;
            this.fbImageColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // fbNameColumn
            // 
            this.fbNameColumn.DataPropertyName = "DisplayName";
            resources.ApplyResources(this.fbNameColumn, "fbNameColumn");
            this.fbNameColumn.Name = "fbNameColumn";
            this.fbNameColumn.ReadOnly = true;
            // 
            // UpdatesPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(groupBox2);
            this.Controls.Add(groupBox1);
            this.Controls.Add(label2);
            this.Controls.Add(label1);
            this.Name = "UpdatesPage";
            this.Load += new System.EventHandler(this.UpdatesPage_Load);
            groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.categoryGrid)).EndInit();
            groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.functionBlockGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
    #endregion

    #region UpdateWizard
    /// <summary>
    /// Dialog form that hosts wizard pages; after it closes, the caller can read DialogResult,
    /// ShowAgain and HasPendingChanges.
    /// </summary>
    public class UpdateWizard : Form
    {
        /// <summary>
        /// whether the wizard should be shown again (checkbox unchecked)
        /// </summary>
        public bool ShowAgain { get { return !showAgainCheckBox.Checked; } }
        
        /// <summary>
        /// track wheter the user has made choices resulting in library updates 
        /// </summary>
        public bool HasPendingChanges
        { get { return updates.Any(update => update.IsUpdateSelected); } }

        /// <summary>
        /// all available library updates
        /// </summary>
        private IEnumerable<LibraryUpdateData> updates;

        /// <summary>
        /// current state
        /// </summary>
        private int currentPageIndex;

        /// <summary>
        /// my workflow
        /// </summary>
        private List<GenericWizardPage> wizardPages;
        /// <summary>
        /// These two pages take turns in the last slot of wizardPages; SwitchPage writes one of
        /// them there each time that index is shown.
        /// </summary>
        private SummaryPage summaryPage;
        private NoChangesPage noChangesPage;

        #region Constructors
        /// <summary>
        /// needed for designer 
        /// </summary>
        public UpdateWizard()
            : this(true, Enumerable.Empty<LibraryUpdateData>())
        { }


        /// <summary>
        /// create the wizard; showImplicit controls the visibility of the "show again" option
        /// </summary>
        internal UpdateWizard(bool showImplicit, IEnumerable<LibraryUpdateData> updates)
        {
            // Checked before any controls are built, so a null argument creates no window.
            if (updates == null)
            {
                throw new ArgumentNullException("updates");
            }

            InitializeComponent();

            // The same sequence goes to UpdatesPage and, on the last page, to the summary page.
            this.updates = updates;
            wizardPages = new List<GenericWizardPage>();

            // repaint the separator line on resize
            SizeChanged += UpdateWizard_SizeChanged;

            // Only visibility changes here; ShowAgain reads the box's Checked state whether or not
            // it is shown.
            if (showImplicit) { showAgainCheckBox.Visible = true; }
            else { showAgainCheckBox.Visible = false; }
            
            summaryPage = new SummaryPage();
            noChangesPage = new NoChangesPage();

            // Order matters: index 0 is the update list and the last index is the slot SwitchPage
            // overwrites. With these two entries, Next on page 0 leads straight to that slot.
            wizardPages.Add(new UpdatesPage(updates));
            wizardPages.Add(noChangesPage);

            // Showing page 0 sets the Next and Cancel texts and hides Back.
            SwitchPage(0);
        }
        #endregion
        #region Page Mangement methods
        /// <summary>
        /// replace the content of the wizard's content panel
        /// </summary>
        private void SwitchPage(int pageIndex)
        {
            // Valid indexes run from 0 to Count - 1; buttonNext_Click and buttonBack_Click keep
            // within this range.
            if (pageIndex < 0 || pageIndex >= wizardPages.Count)
            {
                throw new ArgumentOutOfRangeException("pageIndex");
            }

            // With two pages, index 1 is the last. If any update is checked, summaryPage fills the
            // slot and Finish is enabled; otherwise noChangesPage fills it and Finish is disabled.
            // The choice is made again on every visit, so going Back and changing checks takes
            // effect.
            if (pageIndex == wizardPages.Count - 1)
            {
                buttonNext.Text = Resources.FinishButtonText;

                if (HasPendingChanges)
                {
                    // The summary page receives the full update sequence, not a filtered one.
                    summaryPage.SelectedUpdates = updates;
                    wizardPages[pageIndex] = summaryPage;
                    buttonNext.Enabled = true;
                    buttonClose.Enabled = true;
                    buttonClose.Text = Resources.CancelButtonText;
                }
                else
                {
                    wizardPages[pageIndex] = noChangesPage;
                    buttonNext.Enabled = false;
                    buttonClose.Enabled = true;
                    buttonClose.Text = Resources.CloseButtonText;
                }
            }
            else
            {
                buttonNext.Enabled = true;
                buttonNext.Text = Resources.NextButtonText;
                buttonClose.Text = Resources.CancelButtonText;
            }

            GenericWizardPage newPage = wizardPages[pageIndex];

            // Clear removes the old page without disposing it, so Back shows the same UpdatesPage
            // instance with its check states intact.
            panelPageControl.Controls.Clear();
            panelPageControl.Controls.Add(newPage);
            newPage.Dock = DockStyle.Fill;
            currentPageIndex = pageIndex;
            headlineLabel.Text = newPage.Headline;
            // Back is hidden only on the first page.
            buttonBack.Visible = (pageIndex > 0) ? true : false;
        }
        #endregion

        #region Paint Handlers
        /// <summary>
        /// paint border edge to seperate the white page panel from the dialog background
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Draws a one-pixel line just below pagePanel across the whole form width.
            base.OnPaintBackground(e);
            e.Graphics.DrawLine(SystemPens.ControlDark,
                new Point(0, pagePanel.Bottom + 1), new Point(this.Width, pagePanel.Bottom + 1));
        }

        /// <summary>
        /// Forces a full repaint so the separator line is redrawn at the new pagePanel position
        /// after a resize.
        /// </summary>
        void UpdateWizard_SizeChanged(object sender, EventArgs e)
        {
            Invalidate();
        }
        #endregion
        #region ClickHandlers
        /// <summary>
        /// Advances one page, or on the last page closes the form with DialogResult.OK.
        /// </summary>
        void buttonNext_Click(object sender, EventArgs e)
        {
            if (currentPageIndex < wizardPages.Count-1) { SwitchPage(currentPageIndex + 1); }
            else if (currentPageIndex == wizardPages.Count - 1) { DialogResult = System.Windows.Forms.DialogResult.OK; Close(); }
        }

        /// <summary>
        /// Does nothing on the first page, where Back is also hidden.
        /// </summary>
        void buttonBack_Click(object sender, EventArgs e)
        {
            if (currentPageIndex > 0) { SwitchPage(currentPageIndex - 1); }
        }

        /// <summary>
        /// Sets DialogResult.Cancel on every path, including the Close text shown on the no-changes
        /// page.
        /// </summary>
        void buttonClose_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel; Close();
        }
        #endregion

        #region HelpRequestedHandler
        /// <summary>
        /// Opens help through the native ShowHelp call, passing this form's window handle and a
        /// fixed topic id.
        /// </summary>
        void UpdateWizard_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            NativeMethods.ShowHelp(Handle, 19539u);
        }
        #endregion

        #region PaintHandlers
        /// <summary>
        /// enable the finish button only for authorized users
        /// </summary>
        private void UpdateWizard_Paint(object sender, PaintEventArgs e)
        {
            // Runs on every repaint while the last page is shown, and its result replaces the
            // Enabled value SwitchPage set for the Finish button.
            if (currentPageIndex == wizardPages.Count - 1)
            {
                Syritia.SecurityManager.ISecurityManager registryProfile =
                Syritia.UtlCLibServiceProvider.UtlSecurityManager.ServiceProvider.GetService(typeof(Syritia.SecurityManager.ISecurityManager))
                as Syritia.SecurityManager.ISecurityManager;

                // Starts as NOT_APPROVED, so Finish stays disabled when the security service is
                // not available.
                Syritia.SecurityManager.Authorization authorization = Syritia.SecurityManager.Authorization.NOT_APPROVED;

                if (registryProfile != null)
                { registryProfile.GetAuthorization(Syritia.SecurityManager.RequestedActivity.AccessMaintenanceDialog, out authorization); }

                //disable finish button logic
                if (authorization == Syritia.SecurityManager.Authorization.FULL_APPROVED)
                { buttonNext.Enabled = true; }
                else
                { buttonNext.Enabled = false; }
            }
        }
        #endregion

        #region Disposable Pattern
        /// <summary>
        /// Disposes the designer's component container before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// pagePanel is the white area holding headlineLabel and panelPageControl, where SwitchPage
        /// docks the current page. Its Bottom sets where OnPaintBackground draws the separator
        /// line.
        /// </summary>
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Panel pagePanel;
        private System.Windows.Forms.Button buttonBack;
        private System.Windows.Forms.Label headlineLabel;
        private System.Windows.Forms.Panel panelPageControl;
        private System.Windows.Forms.CheckBox showAgainCheckBox;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateWizard));
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.pagePanel = new System.Windows.Forms.Panel();
            this.panelPageControl = new System.Windows.Forms.Panel();
            this.headlineLabel = new System.Windows.Forms.Label();
            this.buttonBack = new System.Windows.Forms.Button();
            this.showAgainCheckBox = new System.Windows.Forms.CheckBox();
            this.pagePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonNext
            // 
            resources.ApplyResources(this.buttonNext, "buttonNext");
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // pagePanel
            // 
            resources.ApplyResources(this.pagePanel, "pagePanel");
            this.pagePanel.BackColor = System.Drawing.SystemColors.Window;
            this.pagePanel.Controls.Add(this.panelPageControl);
            this.pagePanel.Controls.Add(this.headlineLabel);
            this.pagePanel.Name = "pagePanel";
            // 
            // panelPageControl
            // 
            resources.ApplyResources(this.panelPageControl, "panelPageControl");
            this.panelPageControl.Name = "panelPageControl";
            // 
            // headlineLabel
            // 
            resources.ApplyResources(this.headlineLabel, "headlineLabel");
            this.headlineLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(90)))), ((int)(((byte)(206)))));
            this.headlineLabel.Name = "headlineLabel";
            // 
            // buttonBack
            // 
            resources.ApplyResources(this.buttonBack, "buttonBack");
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // showAgainCheckBox
            // 
            resources.ApplyResources(this.showAgainCheckBox, "showAgainCheckBox");
            this.showAgainCheckBox.Name = "showAgainCheckBox";
            this.showAgainCheckBox.UseVisualStyleBackColor = true;
            // 
            // UpdateWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.showAgainCheckBox);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.pagePanel);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonClose);
            this.Name = "UpdateWizard";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.UpdateWizard_Paint);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.UpdateWizard_HelpRequested);
            this.pagePanel.ResumeLayout(false);
            this.pagePanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
    #endregion
}
