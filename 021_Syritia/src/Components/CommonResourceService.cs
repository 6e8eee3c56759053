namespace Syritia.Components
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The framework's common resources: the images the parts share, by key (the EasyClip template
    /// images the ToolBox shows). The art is not here: the images are blank placeholders.
    /// </summary>
    public class CommonResourceService : SyritiaComponent, ICommonResourceService2
    {
        private readonly ResourceManager resources = new ResourceManager("Syritia.Components.CommonResources", typeof(CommonResourceService).Assembly);

        public object GetImage(string key, CultureInfo culture)
        {
            return this.resources.GetObject(key, culture);
        }
    }
}
