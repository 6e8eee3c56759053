namespace Syritia.EasyClip
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Keeps the EasyClip templates (TemplateManager implements it).
    /// </summary>
    public interface ITemplateManager
    {
        IEnumerable<ITemplate> Templates { get; }

        event EventHandler<EventArgs> TemplatesChanged;

        ITemplate CreateNewTemplate();

        bool SaveTemplate(ITemplate templateItem);

        /// <summary>
        /// Removal, export and property edits address a template by name; saving takes the template
        /// object itself.
        /// </summary>
        bool RemoveTemplate(string templateName);

        bool ImportTemplate();

        bool ExportTemplate(string templateName);

        bool EditTemplateProperties(string templateName, out string newName);
    }
}
