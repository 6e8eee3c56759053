namespace Syritia.EasyClipImpl
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Asks for the name and the description of a new template.
    /// </summary>
    public class CreateTemplateDialog : Form
    {
        private Label labelName;
        private TextBox textBoxName;
        private Label labelDescription;
        private TextBox textBoxDescription;
        private Button buttonOk;
        private Button buttonCancel;

        public CreateTemplateDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets the template name entered.
        /// </summary>
        public string TemplateName
        {
            // Trimmed, so a name of only spaces counts as empty and keeps OK disabled.
            get { return this.textBoxName.Text.Trim(); }
        }

        /// <summary>
        /// Gets the template description entered.
        /// </summary>
        public string TemplateDescription
        {
            // Returned as typed, untrimmed; it may be empty.
            get { return this.textBoxDescription.Text; }
        }

        /// <summary>
        /// Fills the fields with the values of a template.
        /// </summary>
        protected void SetValues(string name, string description)
        {
            // Setting the name raises TextChanged, so OK becomes enabled here when the name is not
            // blank. Otherwise OK stays disabled, as it starts.
            this.textBoxName.Text = name;
            this.textBoxDescription.Text = description;
        }

        private void TextBoxName_TextChanged(object sender, EventArgs e)
        {
            // A template is stored under its name, so it needs one.
            this.buttonOk.Enabled = this.TemplateName.Length > 0;
        }

        private void InitializeComponent()
        {
            this.labelName = new Label();
            this.textBoxName = new TextBox();
            this.labelDescription = new Label();
            this.textBoxDescription = new TextBox();
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            //
            // labelName
            //
            this.labelName.AutoSize = true;
            this.labelName.Location = new Point(12, 15);
            this.labelName.Name = "labelName";
            this.labelName.Text = Resources.TemplateNameLabel;
            //
            // textBoxName
            //
            this.textBoxName.Location = new Point(100, 12);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new Size(280, 20);
            this.textBoxName.TabIndex = 0;
            this.textBoxName.TextChanged += new EventHandler(this.TextBoxName_TextChanged);
            //
            // labelDescription
            //
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new Point(12, 41);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Text = Resources.TemplateDescriptionLabel;
            //
            // textBoxDescription
            //
            this.textBoxDescription.Location = new Point(100, 38);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ScrollBars = ScrollBars.Vertical;
            this.textBoxDescription.Size = new Size(280, 80);
            this.textBoxDescription.TabIndex = 1;
            //
            // buttonOk
            //
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Enabled = false;
            this.buttonOk.Location = new Point(224, 130);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 23);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = Resources.OkButton;
            //
            // buttonCancel
            //
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(305, 130);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = Resources.CancelButton;
            //
            // CreateTemplateDialog
            //
            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(392, 165);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateTemplateDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Resources.CreateTemplateTitle;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
