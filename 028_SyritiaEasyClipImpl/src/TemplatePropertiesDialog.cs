namespace Syritia.EasyClipImpl
{
    /// <summary>
    /// Shows the name and the description of a template for changing them.
    /// </summary>
    public class TemplatePropertiesDialog : CreateTemplateDialog
    {
        public TemplatePropertiesDialog(Template template)
        {
            this.Name = "TemplatePropertiesDialog";
            this.Text = Resources.TemplatePropertiesTitle;
            this.SetValues(template.Name, template.Description);
        }
    }
}
