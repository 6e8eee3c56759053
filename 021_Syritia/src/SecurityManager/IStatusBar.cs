namespace Syritia.SecurityManager
{
    /// <summary>
    /// Sets the status bar text from the access components' texts.
    /// </summary>
    public interface IStatusBar
    {
        void SetStatusBarText();
    }
}
