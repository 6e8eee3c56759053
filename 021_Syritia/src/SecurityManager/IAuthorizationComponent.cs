namespace Syritia.SecurityManager
{
    /// <summary>
    /// A plug-in that decides an authorization for an activity at an access level.
    /// </summary>
    public interface IAuthorizationComponent
    {
        Authorization GetAuthorization(RequestedActivity activity, AccessLevel accessLevel);
    }
}
