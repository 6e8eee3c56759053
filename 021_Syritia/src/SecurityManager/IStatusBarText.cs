namespace Syritia.SecurityManager
{
    /// <summary>
    /// An access component's part of the status bar text.
    /// </summary>
    public interface IStatusBarText
    {
        string StatusBarText { get; }
    }
}
