using Syritia.FWUpdate.Properties;

namespace Syritia.FWUpdate
{
    /// <summary>
    /// The pages' texts by their resource ids.
    /// </summary>
    internal static class ResourceHelper
    {
        internal static string GetRessourceString(string id)
        {
            return Resources.ResourceManager.GetString(id, Resources.Culture);
        }
    }
}
