/*
 * Declares logging on and off, reading the current user and level, loading authorization settings
 * and asking for an authorization.
 */
namespace Syritia.SecurityManager
{
    /// <summary>
    /// The security manager that the parts find through UtlSecurityManager.ServiceProvider.
    /// </summary>
    public interface ISecurityManager
    {
        int VerifyConfiguration();

        int LogOn(string userName, string password);

        int LogOff();

        int GetCurrentUserName(out string userName);

        int GetCurrentAccessLevel(out AccessLevel accessLevel);

        /// <summary>
        /// Unlike the others, this returns no status, so its answer comes only through the out
        /// value.
        /// </summary>
        void GetAuthorization(RequestedActivity activity, out Authorization authorization);

        int LoadAuthorizationConfiguration(string configurationFileName);

        int IsProjectPasswordManagerActive(out bool isPrjPwdManActive);
    }
}
