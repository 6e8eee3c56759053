namespace Syritia.SecurityManager
{
    /// <summary>
    /// An access component that logs users on and off.
    /// </summary>
    public interface IAccessManagement
    {
        string CurrentUserName { get; }

        AccessLevel CurrentAccessLevel { get; }

        int LogOn(string userName, string password);

        int LogOff();
    }
}
