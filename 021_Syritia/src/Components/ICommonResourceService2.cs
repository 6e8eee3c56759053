namespace Syritia.Components
{
    using System.Globalization;

    /// <summary>
    /// A framework service that gives the common images and texts shared by the parts, by key.
    /// </summary>
    public interface ICommonResourceService2
    {
        /// <summary>The image stored under the key for the culture; null if there is none.</summary>
        object GetImage(string key, CultureInfo culture);
    }
}
