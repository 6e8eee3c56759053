namespace Syritia.PlcOnlineDriver
{
    /// <summary>
    /// A page of the online configuration wizard.
    /// </summary>
    public interface IOnlineConfiguratorPage
    {
        IOnlineConfiguratorPage PreviousPage { get; set; }

        IOnlineConfiguratorPage NextPage { get; set; }

        /// <summary>The page's UserControl.</summary>
        object PageControl { get; }
    }
}
