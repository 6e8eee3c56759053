namespace Syritia.EasyClip
{
    using System;
    using System.Drawing;
    using System.Xml;

    /// <summary>
    /// An EasyClip template: a named piece of a worksheet with an icon and a preview image.
    /// </summary>
    public interface ITemplate
    {
        string Name { get; }

        string Description { get; }

        XmlElement Content { get; set; }

        string IconResource { get; set; }

        void SetTemplatePreviewImage(Image image);

        object GetTemplatePreviewImage(Type type);
    }
}
