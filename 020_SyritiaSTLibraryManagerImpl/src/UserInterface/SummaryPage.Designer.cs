namespace Syritia.ST.LibraryManagerImpl.UserInterface
{
    partial class SummaryPage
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.Label summaryLabel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SummaryPage));
            this.listBoxSummary = new System.Windows.Forms.ListBox();
            summaryLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // summaryLabel
            // 
            resources.ApplyResources(summaryLabel, "summaryLabel");
            summaryLabel.Name = "summaryLabel";
            // 
            // listBoxSummary
            // 
            resources.ApplyResources(this.listBoxSummary, "listBoxSummary");
            this.listBoxSummary.BackColor = System.Drawing.Color.FromArgb(255, 255, 153);
            this.listBoxSummary.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxSummary.FormattingEnabled = true;
            this.listBoxSummary.Name = "listBoxSummary";
            this.listBoxSummary.SelectionMode = System.Windows.Forms.SelectionMode.None;
            // 
            // SummaryPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(255, 255, 153);
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.listBoxSummary);
            this.Controls.Add(summaryLabel);
            this.Name = "SummaryPage";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListBox listBoxSummary;
    }
}
