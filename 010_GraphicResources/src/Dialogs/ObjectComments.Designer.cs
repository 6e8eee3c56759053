namespace GraphicResources.Dialogs
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ObjectComments : System.Windows.Forms.Form
    {
        public bool KeepComments
        {
            get
            {
                return this.radioButtonKeep.Checked;
            }
        }

        /// <summary>
        /// Liefert true falls seperated werden soll.
        /// </summary>
        public bool SeperateComments
        {
            get
            {
                return this.radioButtonSeperate.Checked;
            }
        }

        public bool DeleteComments
        {
            get
            {
                return this.radioButtonDelete.Checked;
            }
        }

        private System.Windows.Forms.RadioButton radioButtonDelete;
        private System.Windows.Forms.RadioButton radioButtonSeperate;
        private System.Windows.Forms.RadioButton radioButtonKeep;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button CancelButton;
        private System.ComponentModel.IContainer components;

        public ObjectComments()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectComments));
            this.radioButtonDelete = new System.Windows.Forms.RadioButton();
            this.radioButtonSeperate = new System.Windows.Forms.RadioButton();
            this.radioButtonKeep = new System.Windows.Forms.RadioButton();
            this.OkButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.CancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // radioButtonDelete
            // 
            resources.ApplyResources(this.radioButtonDelete, "radioButtonDelete");
            this.radioButtonDelete.Name = "radioButtonDelete";
            this.radioButtonDelete.TabStop = true;
            this.radioButtonDelete.UseVisualStyleBackColor = true;
            // 
            // radioButtonSeperate
            // 
            resources.ApplyResources(this.radioButtonSeperate, "radioButtonSeperate");
            this.radioButtonSeperate.Name = "radioButtonSeperate";
            this.radioButtonSeperate.TabStop = true;
            this.radioButtonSeperate.UseVisualStyleBackColor = true;
            // 
            // radioButtonKeep
            // 
            resources.ApplyResources(this.radioButtonKeep, "radioButtonKeep");
            this.radioButtonKeep.Name = "radioButtonKeep";
            this.radioButtonKeep.TabStop = true;
            this.radioButtonKeep.UseVisualStyleBackColor = true;
            // 
            // OkButton
            // 
            this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.OkButton, "OkButton");
            this.OkButton.Name = "OkButton";
            this.OkButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // CancelButton
            // 
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.CancelButton, "CancelButton");
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.UseVisualStyleBackColor = true;
            // 
            // ObjectComments
            // 
            this.AcceptButton = this.OkButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radioButtonSeperate);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.radioButtonDelete);
            this.Controls.Add(this.radioButtonKeep);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ObjectComments";
            this.ShowIcon = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
