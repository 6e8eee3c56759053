namespace Syritia.SecurityManager
{
    /// <summary>
    /// An access component that decides an authorization for the current user or password.
    /// </summary>
    public interface IAuthorizationManager
    {
        Authorization GetAuthorization(RequestedActivity activity);
    }
}
