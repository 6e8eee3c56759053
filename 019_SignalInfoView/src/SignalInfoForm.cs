/*
 * Shows signal records in a grouping grid where only a name column and a value column are visible,
 * and lets the user edit values only when the security manager grants write access. The caller
 * passes the records through ISignalInfoView.Initialize, which wraps them in a BindingList bound
 * through bsSignals; every list change sets isDirty and is passed on through ListChanged. On load,
 * the stored window geometry and grouping choices are restored: checking the "group by" menu items
 * fires CheckedChanged into ChangeGrouping. Row heights are then fitted and the start signal's row
 * is activated. The Paint handler sets IsReadOnly, which QueryCellStyleInfo and the key handlers
 * read on each call.
 */
namespace SignalInfoView
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;
    using Syritia.SecurityManager;
    using Syritia.UtlCLibServiceProvider;
    using Syncfusion.Drawing;
    using Syncfusion.Grouping;
    using Syncfusion.Windows.Forms.Grid;
    using Syncfusion.Windows.Forms.Grid.Grouping;
    using GridBrushInfo = Syncfusion.Drawing.BrushInfo;

    public sealed class SignalInfoForm : Form, ISignalInfoView
    {
        /// <summary>
        /// Starts as true, so until the Paint handler gets a Granted authorization, Value cells
        /// render as Static and Ctrl+V is swallowed.
        /// </summary>
        private bool isReadOnly = true;
        /// <summary>
        /// Set by any change to the bound list. It is cleared by Reinitialize and by a second
        /// Initialize call, and OnFormClosing reads it to decide whether to ask before discarding
        /// changes.
        /// </summary>
        private bool isDirty = false;
        private string productVersion;
        /// <summary>
        /// Name of the record to select once the form has loaded; a null or empty value makes
        /// SetActiveCell do nothing.
        /// </summary>
        private string startSignalName;

        public SignalInfoForm()
        {
            // Assigned before InitializeComponent, so the grid created there is built with this
            // engine factory.
            GridEngineFactory.Factory = new GroupingEngineFactory();
            InitializeComponent();
            // Registers the model under the "CustomText" key, which the Value column descriptor
            // and QueryCellStyleInfo use by that string; without this registration those cells
            // would have no model to resolve.
            CustomTextBoxCellModel customTextBoxCellModel = new CustomTextBoxCellModel(gridGroupingControl1.TableControl.Model);
            gridGroupingControl1.TableControl.Model.CellModels["CustomText"] = customTextBoxCellModel;

            // wire-up some events;
            gridGroupingControl1.TableControlCurrentCellKeyDown += new GridTableControlKeyEventHandler(this.gridGroupingControl1_TableControlCurrentCellKeyDown);
            gridGroupingControl1.TableControlCurrentCellKeyUp += new GridTableControlKeyEventHandler(gridGroupingControl1_TableControlCurrentCellKeyUp);
            gridGroupingControl1.QueryCellStyleInfo += new GridTableCellStyleInfoEventHandler(gridGroupingControl1_QueryCellStyleInfo);
            gridGroupingControl1.SizeChanged += new EventHandler(gridGroupingControl1_SizeChanged);
            gridGroupingControl1.TableControl.Model.QueryColWidth += new GridRowColSizeEventHandler(gridGroupingControl1_QueryColWidth);
            gridGroupingControl1.TableControlCurrentCellChanged += new GridTableControlEventHandler(gridGroupingControl1_TableControlCurrentCellChanged);
            gridGroupingControl1.Resize += new EventHandler(gridGroupingControl1_Resize);
            gridGroupingControl1.TableControlCellClick += new GridTableControlCellClickEventHandler(gridGroupingControl1_TableControlCellClick);
            gridGroupingControl1.TableControlMoveCurrentCellDirection += new GridTableControlMoveCurrentCellDirectionEventHandler(gridGroupingControl1_TableControlMoveCurrentCellDirection);

            gridGroupingControl1.TableControl.WantEnterKey = false;

            // TextBox items shorter than the double click area would otherwise handle mouse events wrongly
            gridGroupingControl1.TableControl.AllowTextBoxAutoSize = true;
            this.Icon = Properties.Resources.dlg;
        }

        public event ListChangedEventHandler ListChanged;

        /// <summary>
        /// A second call unsubscribes the old list so it can no longer mark this form dirty, and
        /// resets isDirty; on the first call isDirty keeps its initial false. The records go into a
        /// new List, so later changes to the caller's sequence do not reach the grid, although the
        /// SignalInfo objects themselves are shared.
        /// </summary>
        void ISignalInfoView.Initialize(IEnumerable<SignalInfo> signalInfos, string productVersion, string activeSignalName)
        {
            this.productVersion = productVersion;
            if (BindingSignalList != null)
            {
                this.isDirty = false;
                this.BindingSignalList.ListChanged -= this.signalInfos_ListChanged;
            }
            // The property setter assigns bsSignals.DataSource, which rebinds the grid. The
            // handler is attached only after that assignment.
            BindingSignalList = new BindingList<SignalInfo>(new List<SignalInfo>(signalInfos));
            this.BindingSignalList.ListChanged += this.signalInfos_ListChanged;
            this.startSignalName = activeSignalName;
        }

        /// <summary>
        /// Clears only the dirty flag; the bound list and its ListChanged subscription are left
        /// untouched.
        /// </summary>
        void ISignalInfoView.Reinitialize()
        {
            this.isDirty = false;
        }

        IEnumerable<SignalInfo> ISignalInfoView.SignalInfos
        {
            // Returns the bound list, which holds the user's edits; it is null before Initialize.
            get { return BindingSignalList; }
        }

        DialogResult ISignalInfoView.Show()
        {
            // Blocks until the dialog closes; the result comes from DialogResult as set by the OK
            // or Cancel button.
            return ShowDialog();
        }

        bool ISignalInfoView.IsReadOnly
        {
            get
            {
                return isReadOnly;
            }
            set
            {
                // Does nothing when the value is unchanged, which matters because the Paint
                // handler assigns it on every paint. A real switch first cancels any edit in
                // progress, so an edit begun in one mode is not committed in the other.
                if (value != isReadOnly)
                {
                    gridGroupingControl1.CancelEdit();
                    isReadOnly = value;
                }
            }
        }

        int ISignalInfoView.SignalInfoCount
        {
            get
            {
                if (BindingSignalList != null)
                    return BindingSignalList.Count;

                // Returns 0 when no list is bound yet, for example before Initialize.
                return 0;
            }
        }

        SignalInfo ISignalInfoView.this[int index]
        {
            // Indexes the bound list directly, so index must lie in 0..SignalInfoCount-1.
            get { return BindingSignalList[index]; }
        }

        #region Overrides
        /// <summary>
        /// Windows sends WM_HELP to request help, for example on F1.
        /// </summary>
        private const int WM_HELP = 0x0053;
        private const uint SIGNALINFO_HLP_SI_DLG = 0x4BFA;

        protected override void WndProc(ref Message m)
        {
            // WM_HELP is consumed here and not passed to base.WndProc, so the default Windows
            // Forms help handling does not run for it.
            if (m.Msg == WM_HELP)
            {
                NativeMethods.ShowHelp(Process.GetCurrentProcess().MainWindowHandle, SIGNALINFO_HLP_SI_DLG);
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // The order matters. LoadSettings checks menu items, which regroups the grid. Row
            // heights are fitted after that, and the start cell is activated last, so its row
            // index is looked up in the final grouped layout.
            base.OnLoad(e);
            LoadSettings();
            // NoShrinkSize lets rows grow to fit wrapped text without shrinking them below their
            // current height.
            gridGroupingControl1.TableControl.Model.RowHeights.ResizeToFit(GridRangeInfo.Table(), GridResizeToFitOptions.NoShrinkSize);

            this.SetActiveCell();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The user is asked only when the dialog is not closing with OK and the list has
            // changed. Button2 (No) is the default, and answering No cancels the close.
            if (DialogResult != DialogResult.OK && isDirty)
            {
                if (MessageBox.Show(this, Properties.Resources.DiscardChanges, productVersion, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    e.Cancel = true;
            }

            // Settings are stored only when the form really closes, so a cancelled close does not
            // save the layout.
            if (!e.Cancel)
                StoreSettings();

            base.OnFormClosing(e);
        }
        #endregion

        private void gridGroupingControl1_TableControlCellClick(object sender, Syncfusion.Windows.Forms.Grid.Grouping.GridTableControlCellClickEventArgs e)
        {
            // Any click that is not made with the left mouse button is cancelled, so it does not
            // act on the cell.
            e.Inner.Cancel = e.Inner.MouseEventArgs.Button != MouseButtons.Left;
        }

        private void gridGroupingControl1_Resize(Object sender, EventArgs e)
        {
            // Refits every row after a resize, because wrapped text needs more height when columns
            // get narrower.
            gridGroupingControl1.TableControl.Model.RowHeights.ResizeToFit(GridRangeInfo.Table(), GridResizeToFitOptions.NoShrinkSize);
        }

        private void gridGroupingControl1_TableControlCurrentCellChanged(Object sender, GridTableControlEventArgs e)
        {
            // Refits only the current row, and without NoShrinkSize, so this row can also shrink
            // back after an edit.
            gridGroupingControl1.TableControl.Model.RowHeights.ResizeToFit(GridRangeInfo.Row(e.TableControl.CurrentCell.RowIndex));
        }

        private void gridGroupingControl1_SizeChanged(object sender, EventArgs e)
        {
            // Redraws the grid so that the widths recomputed by QueryColWidth take effect.
            gridGroupingControl1.Refresh();
        }

        /// <summary>
        /// Stretches the last visible column to fill the rest of the client width. That column's
        /// index is VisibleColumns.Count plus GroupedColumns.Count; with 2 visible columns and 3
        /// groupings it is column 5. Its width is the client width minus the widths of columns
        /// 0..index-1, minus a scrollbar width when rows overflow. For example, 600 - 156 - 17 =
        /// 427 with a 17-pixel scrollbar.
        /// </summary>
        private void gridGroupingControl1_QueryColWidth(object sender, GridRowColSizeEventArgs e)
        {
            int columnCount = gridGroupingControl1.TableDescriptor.VisibleColumns.Count;
            if (e.Index == columnCount + gridGroupingControl1.TableDescriptor.GroupedColumns.Count)
            {
                // A vertical scrollbar is assumed when the total height of all rows plus the
                // caption row exceeds the client height; otherwise nothing is reserved.
                int scrollBarSize = gridGroupingControl1.TableControl.Model.RowHeights.GetTotal(0, gridGroupingControl1.TableControl.Model.RowCount) + gridGroupingControl1.TableOptions.CaptionRowHeight > gridGroupingControl1.ClientSize.Height ? SystemInformation.VerticalScrollBarWidth : 0;
                e.Size = gridGroupingControl1.ClientSize.Width - gridGroupingControl1.TableControl.Model.ColWidths.GetTotal(0, e.Index - 1) - scrollBarSize;
                e.Handled = true;
            }
        }


        private void gridGroupingControl1_QueryCellStyleInfo(Object sender, GridTableCellStyleInfoEventArgs e)
        {
            // Group captions are shaded by nesting level: level 1 uses DarkGray (169), level 2
            // uses grey 190, and level 3 uses LightGray (211), so deeper levels get lighter.
            if (e.TableCellIdentity.TableCellType == GridTableCellType.GroupCaptionCell)
            {
                if (e.TableCellIdentity.DisplayElement.GroupLevel == 3)
                {
                    e.Style.BackColor = Color.LightGray;
                    e.Style.Themed = false;
                    e.Style.Enabled = true;
                }
                else if (e.TableCellIdentity.DisplayElement.GroupLevel == 2)
                {
                    e.Style.BackColor = Color.FromArgb(255, 190, 190, 190);
                    e.Style.Themed = false;
                    e.Style.Enabled = true;
                }
                else if (e.TableCellIdentity.DisplayElement.GroupLevel == 1)
                {
                    e.Style.BackColor = Color.DarkGray;
                    e.Style.Themed = false;
                    e.Style.Enabled = true;
                }
            }

            if ((e.TableCellIdentity.TableCellType == GridTableCellType.RecordFieldCell) || (e.TableCellIdentity.TableCellType == GridTableCellType.AlternateRecordFieldCell))
            {
                // Name cells are static. They show the record's Description as a tooltip and turn
                // grey when the record's IsSafeSignal value parses to false.
                if (e.TableCellIdentity.Column.MappingName == "Name")
                {
                    e.Style.CellType = "Static";
                    GridRecordRow row = e.TableCellIdentity.DisplayElement as GridRecordRow;
                    if (row != null)
                    {
                        object descriptionObj = row.ParentRecord.GetValue("Description");
                        e.Style.CellTipText = descriptionObj.ToString();

                        // The value is read through ToString and bool.Parse, so the field must
                        // render as "True" or "False".
                        bool isSafeSignal = bool.Parse(row.ParentRecord.GetValue("IsSafeSignal").ToString());
                        if (!isSafeSignal)
                        {
                            e.Style.BackColor = Color.LightGray;
                        }
                    }
                }
                else if (e.TableCellIdentity.Column.MappingName == "Value")
                {
                    // The cell type follows IsReadOnly each time a style is queried. Read-only
                    // Value cells are Static (which the Ctrl+C handler relies on); otherwise they
                    // use the registered CustomText editor.
                    e.Style.CellType = ((ISignalInfoView)this).IsReadOnly ? "Static" : "CustomText";
                    e.Style.ReadOnly = ((ISignalInfoView)this).IsReadOnly;
                    e.Style.AllowEnter = true;
                    e.Style.AutoSize = true;
                    e.Style.WrapText = true;
                }
            }
        }

        /// <summary>
        /// Makes arrow navigation wrap across records. Right on the last visible column moves to
        /// the first visible column of the next record, and Left on the first column moves to the
        /// last column of the previous record. For example, Right on the Value of record 3 goes to
        /// the Name of record 4. Setting Handled and Result replaces the default move. At the first
        /// or last record the default behaviour runs.
        /// </summary>
        private void gridGroupingControl1_TableControlMoveCurrentCellDirection(object sender, GridTableControlMoveCurrentCellDirectionEventArgs e)
        {
            GridTableCellStyleInfo gridTableCellStyleInfo = e.TableControl.Model[e.Inner.RowIndex, e.Inner.ColIndex];
            // Cells with no column, such as group caption rows, are left to the grid's default
            // movement.
            if (gridTableCellStyleInfo.TableCellIdentity.Column == null)
            {
                return;
            }

            int lastIndex = gridTableCellStyleInfo.TableCellIdentity.Table.TableDescriptor.VisibleColumns.Count - 1;
            if (e.Inner.Direction == GridDirectionType.Right)
            {
                string name = gridTableCellStyleInfo.TableCellIdentity.Table.TableDescriptor.VisibleColumns[lastIndex].Name;
                if (gridTableCellStyleInfo.TableCellIdentity.Column.Name == name)
                {
                    GridRecordRow row = gridTableCellStyleInfo.TableCellIdentity.DisplayElement as GridRecordRow;
                    if (row != null)
                    {
                        GridRecord record = row.ParentRecord;
                        record.SetExpanded(true, false, false);

                        // Neighbours are taken by position in Table.Records rather than by display
                        // row, so the move skips caption rows between groups.
                        int rowPos = gridTableCellStyleInfo.TableCellIdentity.Table.Records.IndexOf(record);
                        if (gridTableCellStyleInfo.TableCellIdentity.Table.Records.Count > rowPos + 1)
                        {
                            record = gridTableCellStyleInfo.TableCellIdentity.Table.Records[rowPos + 1] as GridRecord;
                            string columnName = gridTableCellStyleInfo.TableCellIdentity.Table.TableDescriptor.VisibleColumns[0].Name;
                            if (record != null)
                                record.SetCurrent(gridTableCellStyleInfo.TableCellIdentity.Table.TableDescriptor.Columns[columnName].MappingName);

                            e.Inner.Handled = true;
                            e.Inner.Result = true;
                        }
                    }
                }
            }
            else if (e.Inner.Direction == GridDirectionType.Left)
            {
                string name = gridTableCellStyleInfo.TableCellIdentity.Table.TableDescriptor.VisibleColumns[0].Name;
                if (gridTableCellStyleInfo.TableCellIdentity.Column.Name == name)
                {
                    GridRecordRow row = gridTableCellStyleInfo.TableCellIdentity.DisplayElement as GridRecordRow;
                    if (row != null)
                    {
                        GridRecord record = row.ParentRecord;

                        int rowPos = gridTableCellStyleInfo.TableCellIdentity.Table.Records.IndexOf(record);
                        if (rowPos > 0)
                        {
                            record = gridTableCellStyleInfo.TableCellIdentity.Table.Records[rowPos - 1] as GridRecord;
                            string columnName = gridTableCellStyleInfo.TableCellIdentity.Table.TableDescriptor.VisibleColumns[lastIndex].Name;
                            if (record != null)
                                record.SetCurrent(gridTableCellStyleInfo.TableCellIdentity.Table.TableDescriptor.Columns[columnName].MappingName);

                            e.Inner.Handled = true;
                            e.Inner.Result = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Searches the records in order for the first one whose Name equals startSignalName, so
        /// with duplicate names the first match wins. It then activates that record's display row,
        /// scrolled into view. If no record matches, the current cell is left unchanged.
        /// </summary>
        public void SetActiveCell()
        {
            if (string.IsNullOrEmpty(startSignalName))
                return;

            int newCurrent = -1;
            for (int pos = 0; pos < gridGroupingControl1.TableModel.Table.Records.Count; pos++)
            {
                Record rec = gridGroupingControl1.TableModel.Table.Records[pos];
                SignalInfo data = rec.GetData() as SignalInfo;

                if (data != null && data.Name == startSignalName)
                {
                    newCurrent = rec.GetRowIndex();
                    break;
                }
            }

            if (newCurrent >= 0)
            {
                gridGroupingControl1.TableControl.CurrentCell.Activate(newCurrent, 5, GridSetCurrentCellOptions.EnsureVisible | GridSetCurrentCellOptions.Invalidate);
            }
        }

        #region UI Events
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal form, so OnFormClosing runs; OK skips the
            // discard prompt.
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void groupingToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // Tag holds the column mapping name to group by. The handler runs for both checking
            // and unchecking, including changes made in code by InitGroupings.
            ToolStripMenuItem mi = (ToolStripMenuItem)sender;
            ChangeGrouping(mi.Tag.ToString(), mi.Checked);
        }

        private void gridGroupingControl1_TableControlCurrentCellKeyDown(object sender, GridTableControlKeyEventArgs e)
        {
            // While read-only, Ctrl+V is swallowed. While editing in a text box renderer, the
            // clipboard text is inserted as plain text in place of the selection. In every other
            // case the grid's default handling runs.
            if (e.Inner.Control && e.Inner.KeyCode == Keys.V)
            {
                if (isReadOnly)
                {
                    e.Inner.Handled = true;
                }
                else
                {
                    if (e.TableControl.CurrentCell.IsEditing)
                    {
                        GridTextBoxCellRenderer renderer = e.TableControl.CurrentCell.Renderer as GridTextBoxCellRenderer;

                        if (renderer != null)
                        {
                            if (Clipboard.ContainsText())
                            {
                                string clipboardText = Clipboard.GetText();
                                // Assigning SelectedText replaces the selected text, or inserts at
                                // the caret when nothing is selected.
                                renderer.TextBox.SelectedText = clipboardText;
                                e.Inner.Handled = true;
                            }
                        }
                    }
                }
            }

            // Copy is handled only in read-only mode, where Value cells are Static and their text
            // is read from the static renderer; empty text is not copied.
            if (e.Inner.Control && e.Inner.KeyCode == Keys.C && isReadOnly)
            {
                // Copy functionality
                GridStaticCellRenderer renderer = e.TableControl.CurrentCell.Renderer as GridStaticCellRenderer;
                if (renderer != null)
                {
                    if (renderer.HasControlText && !string.IsNullOrEmpty(renderer.ControlText))
                    {
                        Clipboard.SetText(renderer.ControlText);
                        e.Inner.Handled = true;
                    }
                }
            }
        }

        private void gridGroupingControl1_TableControlCurrentCellKeyUp(object sender, GridTableControlKeyEventArgs e)
        {
            // When the key with KeyValue 27 is released, the current row is refitted to its
            // content.
            if (e.Inner.KeyValue == 27)
            {
                gridGroupingControl1.TableControl.Model.RowHeights.ResizeToFit(GridRangeInfo.Row(e.TableControl.CurrentCell.RowIndex));
            }
        }

        private void tmiExpandAll_Click(object sender, EventArgs e)
        {
            gridGroupingControl1.Table.ExpandAllGroups();
        }

        private void tmiCollapseAll_Click(object sender, EventArgs e)
        {
            gridGroupingControl1.Table.CollapseAllGroups();
        }
        #endregion

        #region Helper
        /// <summary>
        /// Inserts each grouping at a position chosen so the nesting order stays IsSafeSignal, then
        /// SignalType, then DevicePosition, whatever order the items are checked in. For example,
        /// checking SignalType, DevicePosition and IsSafeSignal in that order gives [SignalType],
        /// then [SignalType, DevicePosition] at position 1, then [IsSafeSignal, SignalType,
        /// DevicePosition] with IsSafeSignal at position 0. Unchecking removes the grouping by
        /// name.
        /// </summary>
        private void ChangeGrouping(string groupName, bool addGroup)
        {
            gridGroupingControl1.SuspendLayout();

            if (addGroup)
            {
                int columnCountOnTheLeft = gridGroupingControl1.TableDescriptor.GroupedColumns.Count;
                var sortColumnDescriptor = new SortColumnDescriptor(groupName);
                int positionOfGroup = 0;

                if (groupName == "IsSafeSignal")
                {
                    positionOfGroup = 0;
                    sortColumnDescriptor.Comparer = new NumberComparer();
                    sortColumnDescriptor.Categorizer = new CustomCategorizer("SafeStandardName");
                }
                else if (groupName == "SignalType")
                {
                    // With two groupings already present, SignalType goes between them; with
                    // DevicePosition alone, it goes before it; otherwise it is appended.
                    if (columnCountOnTheLeft == 2)
                    {
                        positionOfGroup = 1;
                    }
                    else if ((columnCountOnTheLeft == 1) && gridGroupingControl1.TableDescriptor.GroupedColumns.Contains("DevicePosition"))
                    {
                        positionOfGroup = 0;
                    }
                    else
                    {
                        positionOfGroup = columnCountOnTheLeft;
                    }

                    sortColumnDescriptor.Comparer = new NumberComparer();
                    sortColumnDescriptor.Categorizer = new CustomCategorizer("SignalTypeName");
                }
                else if (groupName == "DevicePosition")
                {
                    positionOfGroup = columnCountOnTheLeft;
                    sortColumnDescriptor.Comparer = new NumberComparer();
                    sortColumnDescriptor.Categorizer = new CustomCategorizer("DeviceName");
                }
                else
                {
                    // Any other tag is appended, with no custom comparer or categorizer.
                    positionOfGroup = columnCountOnTheLeft;
                }

                GridTableDescriptorGroupedColumns gridTableDescriptorGroupedColumns = this.gridGroupingControl1.TableDescriptor.GroupedColumns;
                gridTableDescriptorGroupedColumns.Insert(positionOfGroup, sortColumnDescriptor);
            }
            else
            {
                gridGroupingControl1.TableDescriptor.GroupedColumns.Remove(groupName);
            }

            EnableGroupingMenuItems();

            gridGroupingControl1.ResumeLayout();
        }

        /// <summary>
        /// An item is disabled only when it is checked and it is the only grouping left. For
        /// example, with only SignalType checked, that item is greyed out, so the grid always keeps
        /// at least one grouping level.
        /// </summary>
        void EnableGroupingMenuItems()
        {
            foreach (ToolStripMenuItem mi in groupByToolStripMenuItem.DropDownItems)
                mi.Enabled = gridGroupingControl1.TableDescriptor.GroupedColumns.Count > 1 || !mi.Checked;
        }
        #endregion

        #region Grid Helper
        private void signalInfos_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Every change marks the form dirty, item edits included, and is passed on with the
            // form as sender.
            isDirty = true;
            if (ListChanged != null)
                ListChanged(this, e);
        }

        private void LoadSettings()
        {
            var settings = ViewSettings.Load();
            // Size and location are applied only when the loaded settings differ from
            // ViewSettings.Empty; the groupings are applied either way.
            if (settings != ViewSettings.Empty)
            {
                settings.FitToScreen();
                this.Size = settings.Size;
                this.Location = settings.Location;
            }
            InitGroupings(settings.Groups);
        }

        /// <summary>
        /// Stored names that match no menu Tag are ignored. When none of them matches, or the list
        /// is null or empty, all three groupings are checked as the default. Checking an item that
        /// is already checked raises no CheckedChanged, so a repeated name does not insert the same
        /// grouping twice.
        /// </summary>
        private void InitGroupings(IEnumerable<string> groups)
        {
            bool anyChecked = false;
            if (groups != null)
            {
                foreach (string groupName in groups)
                {
                    foreach (ToolStripMenuItem item in this.groupByToolStripMenuItem.DropDownItems)
                    {
                        if ((string)item.Tag == groupName)
                        {
                            item.Checked = true;
                            anyChecked = true;
                        }
                    }
                }
            }

            if (!anyChecked)
            {
                signalTypeToolStripMenuItem.Checked = true;
                deviceToolStripMenuItem.Checked = true;
                safeStandardToolStripMenuItem.Checked = true;
            }
        }

        /// <summary>
        /// Names are collected in menu order (DevicePosition, SignalType, IsSafeSignal), not in
        /// nesting order. The placement rules in ChangeGrouping rebuild the same nesting when these
        /// names are loaded again.
        /// </summary>
        private string[] ReadGroupings()
        {
            var list = new List<string>();

            foreach (ToolStripMenuItem item in this.groupByToolStripMenuItem.DropDownItems)
            {
                if (item.Checked)
                    list.Add((string)item.Tag);
            }

            return list.ToArray();
        }

        private void StoreSettings()
        {
            // A fresh settings object is built from the current size, location and checked
            // groupings, then saved.
            var settings = new ViewSettings();
            settings.Size = this.Size;
            settings.Location = this.Location;
            settings.Groups = this.ReadGroupings();
            settings.Save();
        }

        private BindingList<SignalInfo> BindingSignalList
        {
            // The bound list lives only in bsSignals.DataSource. The getter returns null when
            // nothing is bound yet or when the source is of another type.
            get { return bsSignals.DataSource as BindingList<SignalInfo>; }
            set { bsSignals.DataSource = value; }
        }
        #endregion

        /// <summary>
        /// Authorization is requested again on every paint. If there is no service provider or no
        /// security manager, the value stays Undefined, which is treated like a denial. Only
        /// Granted enables the OK button and editing.
        /// </summary>
        private void SignalInfoForm_Paint(object sender, PaintEventArgs e)
        {
            Syritia.SecurityManager.ISecurityManager securityManager = Syritia.UtlCLibServiceProvider.UtlSecurityManager.ServiceProvider?.GetService(typeof(Syritia.SecurityManager.ISecurityManager)) as Syritia.SecurityManager.ISecurityManager;
            Authorization grantedAccess = Authorization.Undefined;
            if (securityManager != null)
            {
                securityManager.GetAuthorization(RequestedActivity.WriteSignalVariable, out grantedAccess);
            }

            if (grantedAccess == Authorization.Granted)
            {
                this.btnOk.Enabled = true;
                ((ISignalInfoView)this).IsReadOnly = false;
            }
            else
            {
                this.btnOk.Enabled = false;
                ((ISignalInfoView)this).IsReadOnly = true;
            }
        }

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True, if managed resources should be disposed; false otherwise.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Detaches the handler from the bound list, which callers can still hold through
            // SignalInfos, so the list no longer refers back to this form.
            if (disposing && this.bsSignals != null && this.BindingSignalList != null)
            {
                this.BindingSignalList.ListChanged -= this.signalInfos_ListChanged;
            }

            base.Dispose(disposing);
        }
        #endregion Dispose

        #region Windows Form Designer generated code
        private IContainer components;
        private Button btnOk;
        private Button btnCancel;
        private TabControl tabControl;
        private TabPage tpSignal;
        private BindingSource bsSignals;
        /// <summary>
        /// Bound to bsSignals. Only colName and colValue are visible; the other columns supply
        /// grouping keys and the values read per record, such as Description and IsSafeSignal.
        /// </summary>
        private GridGroupingControl gridGroupingControl1;
        private ContextMenuStrip contextMenuStrip;
        /// <summary>
        /// Its drop-down items carry column mapping names in Tag, which ChangeGrouping,
        /// InitGroupings, ReadGroupings and EnableGroupingMenuItems all rely on.
        /// </summary>
        private ToolStripMenuItem groupByToolStripMenuItem;
        private ToolStripMenuItem deviceToolStripMenuItem;
        private ToolStripMenuItem signalTypeToolStripMenuItem;
        private ToolStripMenuItem tmiExpandAll;
        private ToolStripMenuItem tmiCollapseAll;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem safeStandardToolStripMenuItem;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignalInfoForm));
            GridColumnDescriptor gridColumnDescriptor1 = new GridColumnDescriptor();
            GridColumnDescriptor gridColumnDescriptor2 = new GridColumnDescriptor();
            GridColumnDescriptor gridColumnDescriptor3 = new GridColumnDescriptor();
            GridColumnDescriptor gridColumnDescriptor4 = new GridColumnDescriptor();
            GridColumnDescriptor gridColumnDescriptor5 = new GridColumnDescriptor();
            GridColumnDescriptor gridColumnDescriptor6 = new GridColumnDescriptor();
            GridColumnDescriptor gridColumnDescriptor7 = new GridColumnDescriptor();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tpSignal = new System.Windows.Forms.TabPage();
            this.gridGroupingControl1 = new GridGroupingControl();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tmiExpandAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tmiCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.groupByToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.signalTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.safeStandardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bsSignals = new System.Windows.Forms.BindingSource(this.components);
            this.tabControl.SuspendLayout();
            this.tpSignal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridGroupingControl1)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsSignals)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.tpSignal);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // tpSignal
            // 
            this.tpSignal.Controls.Add(this.gridGroupingControl1);
            resources.ApplyResources(this.tpSignal, "tpSignal");
            this.tpSignal.Name = "tpSignal";
            this.tpSignal.UseVisualStyleBackColor = true;
            // 
            // gridGroupingControl1
            // 
            this.gridGroupingControl1.BackColor = System.Drawing.SystemColors.Window;
            this.gridGroupingControl1.ChildGroupOptions.IsExpandedInitialValue = true;
            this.gridGroupingControl1.ChildGroupOptions.ShowCaptionPlusMinus = true;
            this.gridGroupingControl1.ContextMenuStrip = this.contextMenuStrip;
            this.gridGroupingControl1.DataSource = this.bsSignals;
            resources.ApplyResources(this.gridGroupingControl1, "gridGroupingControl1");
            this.gridGroupingControl1.Name = "gridGroupingControl1";
            this.gridGroupingControl1.TableDescriptor.AllowNew = false;
            this.gridGroupingControl1.TableDescriptor.AllowRemove = false;
            this.gridGroupingControl1.TableDescriptor.Appearance.AlternateRecordFieldCell.Themed = false;
            this.gridGroupingControl1.TableDescriptor.Appearance.AlternateRecordFieldCell.VerticalAlignment = GridVerticalAlignment.Top;
            this.gridGroupingControl1.TableDescriptor.Appearance.GroupCaptionCell.Font.Bold = true;
            this.gridGroupingControl1.TableDescriptor.Appearance.GroupCaptionCell.Font.Facename = "Arial";
            this.gridGroupingControl1.TableDescriptor.Appearance.GroupCaptionCell.Font.Size = 8F;
            this.gridGroupingControl1.TableDescriptor.Appearance.GroupCaptionCell.Interior = new GridBrushInfo(System.Drawing.Color.Gainsboro);
            this.gridGroupingControl1.TableDescriptor.Appearance.GroupCaptionCell.Themed = false;
            this.gridGroupingControl1.TableDescriptor.Appearance.GroupCaptionCell.VerticalAlignment = GridVerticalAlignment.Middle;
            this.gridGroupingControl1.TableDescriptor.Appearance.RecordFieldCell.Themed = false;
            this.gridGroupingControl1.TableDescriptor.Appearance.RecordFieldCell.VerticalAlignment = GridVerticalAlignment.Top;
            this.gridGroupingControl1.TableDescriptor.ChildGroupOptions.CaptionText = "{Category}";
            this.gridGroupingControl1.TableDescriptor.ChildGroupOptions.IsExpandedInitialValue = true;
            this.gridGroupingControl1.TableDescriptor.ChildGroupOptions.ShowCaption = true;
            this.gridGroupingControl1.TableDescriptor.ChildGroupOptions.ShowCaptionPlusMinus = true;
            gridColumnDescriptor1.AllowSort = false;
            gridColumnDescriptor1.MappingName = "Id";
            gridColumnDescriptor1.Name = "colId";
            gridColumnDescriptor2.AllowSort = false;
            gridColumnDescriptor2.Appearance.AlternateRecordFieldCell.Interior = new GridBrushInfo(System.Drawing.Color.FromArgb(255, 255, 153));
            gridColumnDescriptor2.Appearance.AnyRecordFieldCell.AllowEnter = false;
            gridColumnDescriptor2.Appearance.AnyRecordFieldCell.AutoSize = false;
            gridColumnDescriptor2.Appearance.RecordFieldCell.Interior = new GridBrushInfo(System.Drawing.Color.FromArgb(255, 255, 153));
            gridColumnDescriptor2.MappingName = "Name";
            gridColumnDescriptor2.Name = "colName";
            gridColumnDescriptor2.ReadOnly = true;
            gridColumnDescriptor3.AllowSort = false;
            gridColumnDescriptor3.Appearance.AnyRecordFieldCell.AllowEnter = false;
            gridColumnDescriptor3.Appearance.AnyRecordFieldCell.AutoSize = false;
            gridColumnDescriptor3.Appearance.AnyRecordFieldCell.CellType = "TextBox";
            gridColumnDescriptor3.Appearance.AnyRecordFieldCell.WrapText = true;
            gridColumnDescriptor3.MappingName = "Description";
            gridColumnDescriptor3.Name = "colDescription";
            gridColumnDescriptor3.ReadOnly = true;
            gridColumnDescriptor4.Appearance.AnyRecordFieldCell.CellType = "CustomText";
            gridColumnDescriptor4.MappingName = "Value";
            gridColumnDescriptor4.Name = "colValue";
            gridColumnDescriptor5.MappingName = "SignalType";
            gridColumnDescriptor5.Name = "colSignalType";
            gridColumnDescriptor5.ReadOnly = true;
            gridColumnDescriptor6.MappingName = "SignalTypeName";
            gridColumnDescriptor6.Name = "colSignalTypeName";
            gridColumnDescriptor6.ReadOnly = true;
            gridColumnDescriptor7.MappingName = "DevicePosition";
            gridColumnDescriptor7.Name = "colDevicePosition";
            gridColumnDescriptor7.ReadOnly = true;
            this.gridGroupingControl1.TableDescriptor.Columns.AddRange(new GridColumnDescriptor[] {
                gridColumnDescriptor1,
                gridColumnDescriptor2,
                gridColumnDescriptor3,
                new GridColumnDescriptor("colDeviceName", "DeviceName"),
                gridColumnDescriptor4,
                gridColumnDescriptor5,
                gridColumnDescriptor6,
                gridColumnDescriptor7,
                new GridColumnDescriptor("colIsSafeSignal", "IsSafeSignal")});
            this.gridGroupingControl1.TableDescriptor.TableOptions.IndentWidth = 18;
            this.gridGroupingControl1.TableDescriptor.TopLevelGroupOptions.ShowCaption = false;
            this.gridGroupingControl1.TableDescriptor.TopLevelGroupOptions.ShowGroupHeader = false;
            this.gridGroupingControl1.TableDescriptor.TopLevelGroupOptions.ShowGroupIndentAsCoveredRange = false;
            this.gridGroupingControl1.TableDescriptor.VisibleColumns.AddRange(new GridVisibleColumnDescriptor[] {
                new GridVisibleColumnDescriptor("colName"),
                new GridVisibleColumnDescriptor("colValue")});
            this.gridGroupingControl1.TableOptions.DefaultColumnWidth = 120;
            this.gridGroupingControl1.TableOptions.IndentWidth = 12;
            this.gridGroupingControl1.TableOptions.ShowRecordPlusMinus = false;
            this.gridGroupingControl1.TableOptions.ShowRowHeader = false;
            this.gridGroupingControl1.TableOptions.ShowTableIndent = false;
            this.gridGroupingControl1.TopLevelGroupOptions.ShowCaptionPlusMinus = true;
            this.gridGroupingControl1.TopLevelGroupOptions.ShowColumnHeaders = false;
            this.gridGroupingControl1.TopLevelGroupOptions.ShowSummaries = false;
            this.gridGroupingControl1.VersionInfo = "7.403.0.20";
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.tmiExpandAll,
                this.tmiCollapseAll,
                this.toolStripSeparator1,
                this.groupByToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            // 
            // tmiExpandAll
            // 
            this.tmiExpandAll.Name = "tmiExpandAll";
            resources.ApplyResources(this.tmiExpandAll, "tmiExpandAll");
            this.tmiExpandAll.Click += new System.EventHandler(this.tmiExpandAll_Click);
            // 
            // tmiCollapseAll
            // 
            this.tmiCollapseAll.Name = "tmiCollapseAll";
            resources.ApplyResources(this.tmiCollapseAll, "tmiCollapseAll");
            this.tmiCollapseAll.Click += new System.EventHandler(this.tmiCollapseAll_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // groupByToolStripMenuItem
            // 
            this.groupByToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.deviceToolStripMenuItem,
                this.signalTypeToolStripMenuItem,
                this.safeStandardToolStripMenuItem});
            this.groupByToolStripMenuItem.Name = "groupByToolStripMenuItem";
            resources.ApplyResources(this.groupByToolStripMenuItem, "groupByToolStripMenuItem");
            // 
            // deviceToolStripMenuItem
            // 
            this.deviceToolStripMenuItem.CheckOnClick = true;
            this.deviceToolStripMenuItem.Name = "deviceToolStripMenuItem";
            resources.ApplyResources(this.deviceToolStripMenuItem, "deviceToolStripMenuItem");
            this.deviceToolStripMenuItem.Tag = "DevicePosition";
            this.deviceToolStripMenuItem.CheckedChanged += new System.EventHandler(this.groupingToolStripMenuItem_CheckedChanged);
            // 
            // signalTypeToolStripMenuItem
            // 
            this.signalTypeToolStripMenuItem.CheckOnClick = true;
            this.signalTypeToolStripMenuItem.Name = "signalTypeToolStripMenuItem";
            resources.ApplyResources(this.signalTypeToolStripMenuItem, "signalTypeToolStripMenuItem");
            this.signalTypeToolStripMenuItem.Tag = "SignalType";
            this.signalTypeToolStripMenuItem.CheckedChanged += new System.EventHandler(this.groupingToolStripMenuItem_CheckedChanged);
            // 
            // safeStandardToolStripMenuItem
            // 
            this.safeStandardToolStripMenuItem.CheckOnClick = true;
            this.safeStandardToolStripMenuItem.Name = "safeStandardToolStripMenuItem";
            resources.ApplyResources(this.safeStandardToolStripMenuItem, "safeStandardToolStripMenuItem");
            this.safeStandardToolStripMenuItem.Tag = "IsSafeSignal";
            this.safeStandardToolStripMenuItem.CheckedChanged += new System.EventHandler(this.groupingToolStripMenuItem_CheckedChanged);
            // 
            // bsSignals
            // 
            this.bsSignals.AllowNew = false;
            // 
            // SignalInfoForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.MinimizeBox = false;
            this.Name = "SignalInfoForm";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SignalInfoForm_Paint);
            this.tabControl.ResumeLayout(false);
            this.tpSignal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridGroupingControl1)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsSignals)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
