namespace Syritia.EasyClipImpl
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;
    using Syritia.EasyClip;

    /// <summary>
    /// An EasyClip template as kept in a template file (XML-serialized): name, description, icon
    /// resource key, the worksheet content and a preview image (PNG).
    /// </summary>
    [Serializable]
    public class Template : ITemplate
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string IconResource { get; set; }

        public XmlElement Content { get; set; }

        public byte[] PreviewImage { get; set; }

        /// <summary>
        /// The name of the file the template was loaded from.
        /// </summary>
        [XmlIgnore]
        public string FileName { get; set; }

        /// <summary>
        /// Sets the preview image; null removes it.
        /// </summary>
        public void SetTemplatePreviewImage(Image image)
        {
            if (image == null)
            {
                this.PreviewImage = null;
                return;
            }

            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                this.PreviewImage = stream.ToArray();
            }
        }

        /// <summary>
        /// Gets the preview image as the requested type (an Image, or what an image converts to);
        /// null if the template has none.
        /// </summary>
        public object GetTemplatePreviewImage(Type type)
        {
            if (this.PreviewImage == null)
            {
                return null;
            }

            Image image = Image.FromStream(new MemoryStream(this.PreviewImage));
            return type.IsInstanceOfType(image) ? image : TypeDescriptor.GetConverter(image).ConvertTo(image, type);
        }
    }
}
