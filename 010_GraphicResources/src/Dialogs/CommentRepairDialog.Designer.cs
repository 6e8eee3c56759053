namespace GraphicResources.Dialogs
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class CommentRepairDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button repairButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label dialogText;
        private System.ComponentModel.IContainer components;

        public CommentRepairDialog()
        {
            InitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommentRepairDialog));
            this.repairButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.dialogText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // repairButton
            // 
            this.repairButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.repairButton, "repairButton");
            this.repairButton.Name = "repairButton";
            this.repairButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // dialogText
            // 
            resources.ApplyResources(this.dialogText, "dialogText");
            this.dialogText.Name = "dialogText";
            // 
            // CommentRepairDialog
            // 
            this.AcceptButton = this.repairButton;
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Dialog;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.dialogText);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.repairButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CommentRepairDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
