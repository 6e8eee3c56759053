namespace Syritia.ST.LibraryManagerImpl.UserInterface
{
    partial class ConfigurationDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationDialog));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.categoryGroupBox = new System.Windows.Forms.GroupBox();
            this.categoryGrid = new System.Windows.Forms.DataGridView();
            this.categoryNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.categoryUpdateColumn = new System.Windows.Forms.DataGridViewLinkColumn();
            this.categorySelectedColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.functionBlockGrid = new System.Windows.Forms.DataGridView();
            this.fbImageColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.fbNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.categoryGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.categoryGrid)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.functionBlockGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // categoryGroupBox
            // 
            resources.ApplyResources(this.categoryGroupBox, "categoryGroupBox");
            this.categoryGroupBox.Controls.Add(this.categoryGrid);
            this.categoryGroupBox.Name = "categoryGroupBox";
            this.categoryGroupBox.TabStop = false;
            // 
            // categoryGrid
            // 
            this.categoryGrid.AllowUserToAddRows = false;
            this.categoryGrid.AllowUserToDeleteRows = false;
            this.categoryGrid.AllowUserToResizeColumns = false;
            this.categoryGrid.AllowUserToResizeRows = false;
            this.categoryGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.categoryGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.categoryGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.categoryGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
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
            this.categoryUpdateColumn,
            this.categorySelectedColumn});
            resources.ApplyResources(this.categoryGrid, "categoryGrid");
            this.categoryGrid.GridColor = System.Drawing.SystemColors.ControlLight;
            this.categoryGrid.MultiSelect = false;
            this.categoryGrid.Name = "categoryGrid";
            this.categoryGrid.RowHeadersVisible = false;
            this.categoryGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.categoryGrid.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.categoryGrid.RowTemplate.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(5);
            this.categoryGrid.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.categoryGrid.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.categoryGrid.RowTemplate.Height = 42;
            this.categoryGrid.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.categoryGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.categoryGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.categoryGrid_CellClick);
            this.categoryGrid.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.categoryGrid_DataBindingComplete);
            this.categoryGrid.SelectionChanged += new System.EventHandler(this.categoryGrid_SelectionChanged);
            // 
            // categoryNameColumn
            // 
            this.categoryNameColumn.DataPropertyName = "UserFriendlyName";
            resources.ApplyResources(this.categoryNameColumn, "categoryNameColumn");
            this.categoryNameColumn.Name = "categoryNameColumn";
            // 
            // categoryUpdateColumn
            // 
            this.categoryUpdateColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            resources.ApplyResources(this.categoryUpdateColumn, "categoryUpdateColumn");
            this.categoryUpdateColumn.Name = "categoryUpdateColumn";
            this.categoryUpdateColumn.ReadOnly = true;
            this.categoryUpdateColumn.Text = "Update";
            // 
            // categorySelectedColumn
            // 
            this.categorySelectedColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.categorySelectedColumn.DataPropertyName = "IsSelected";
            resources.ApplyResources(this.categorySelectedColumn, "categorySelectedColumn");
            this.categorySelectedColumn.Name = "categorySelectedColumn";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.functionBlockGrid);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // functionBlockGrid
            // 
            this.functionBlockGrid.AllowUserToAddRows = false;
            this.functionBlockGrid.AllowUserToDeleteRows = false;
            this.functionBlockGrid.AllowUserToResizeColumns = false;
            this.functionBlockGrid.AllowUserToResizeRows = false;
            this.functionBlockGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.functionBlockGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.functionBlockGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.functionBlockGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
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
            this.fbImageColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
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
            // ConfigurationDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.categoryGroupBox);
            this.Name = "ConfigurationDialog";
            this.Load += new System.EventHandler(this.ConfigurationDialog_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ConfigurationDialog_Paint);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ConfigurationDialog_HelpRequested);
            this.categoryGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.categoryGrid)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.functionBlockGrid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox categoryGroupBox;
        private System.Windows.Forms.DataGridView categoryGrid;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridView functionBlockGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn categoryNameColumn;
        private System.Windows.Forms.DataGridViewLinkColumn categoryUpdateColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn categorySelectedColumn;
        private System.Windows.Forms.DataGridViewImageColumn fbImageColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn fbNameColumn;
    }
}
