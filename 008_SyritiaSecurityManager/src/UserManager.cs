namespace Syritia.SecurityManager
{
  using System;
  using System.Globalization;
  using Syritia.UtlCLibServiceProvider;

  /// <summary>
  /// The access component that logs users of the user database on and off. Authorizations are
  /// decided by the authorization component for the level of the user's group.
  /// </summary>
  public class UserManager : IUserManager, IAccessManagement, IAuthorizationManager, IStatusBarText
  {
    /// <summary>
    /// Decides the authorizations.
    /// </summary>
    private IAuthorizationComponent authorizationComponent;

    /// <summary>
    /// The user logged on, or null.
    /// </summary>
    private User currentUser;

    /// <summary>
    /// Initializes a new instance of the <see cref="UserManager"/> class.
    /// </summary>
    /// <param name="authorizationComponent">The authorization component.</param>
    public UserManager(IAuthorizationComponent authorizationComponent)
    {
      this.authorizationComponent = authorizationComponent;
    }

    /// <summary>
    /// Gets the name of the user logged on, or an empty string.
    /// </summary>
    public string CurrentUserName
    {
      get { return (this.currentUser != null) ? this.currentUser.name : string.Empty; }
    }

    /// <summary>
    /// Gets the access level of the group of the user logged on; administrators have all rights.
    /// </summary>
    public AccessLevel CurrentAccessLevel
    {
      get
      {
        AccessLevel accessLevel = AccessLevel.NoAccessLevel;
        if (this.currentUser != null)
        {
          switch (this.currentUser.group)
          {
            case User.USER_ADMINISTRATION:
            case User.USER_DEVELOPMENT:
              accessLevel = AccessLevel.DevelopmentLevel;
              break;
            case User.USER_COMMISSIONING:
              accessLevel = AccessLevel.CommissioningLevel;
              break;
            case User.USER_MAINTENANCE:
              accessLevel = AccessLevel.MaintenanceLevel;
              break;
          }
        }

        return accessLevel;
      }
    }

    /// <summary>
    /// Gets the user and level logged on for the status bar.
    /// </summary>
    public string StatusBarText
    {
      get
      {
        return (this.currentUser != null)
          ? string.Format(CultureInfo.CurrentCulture, "{0} ({1})", this.currentUser.name, this.currentUser.group)
          : string.Empty;
      }
    }

    /// <summary>
    /// Logs a user of the user database on; the name is compared without case, the password exactly.
    /// A refused log on leaves the user logged on before.
    /// </summary>
    /// <param name="userName">Name of the user.</param>
    /// <param name="password">The password.</param>
    /// <returns>S_OK 0 if successful or S_FALSE 1 otherwise.</returns>
    public int LogOn(string userName, string password)
    {
      int result = HRESULTs.S_FALSE;
      UserData userData = new UserData();

      if (HRESULTs.SUCCEEDED(userData.Load()))
      {
        foreach (User user in userData)
        {
          if ((string.Compare(user.name, userName, StringComparison.OrdinalIgnoreCase) == 0)
            && (string.Compare(user.password, password, StringComparison.Ordinal) == 0))
          {
            this.currentUser = user;
            result = HRESULTs.S_OK;
            break;
          }
        }
      }

      userData.SetEvent((result == HRESULTs.S_OK) ? AccessManagementEvent.UME_LOG_ON : AccessManagementEvent.UME_LOG_ON_FAILED, userName);
      UserManager.UpdateStatusBar();
      return result;
    }

    /// <summary>
    /// Logs the current user off.
    /// </summary>
    /// <returns>S_OK 0.</returns>
    public int LogOff()
    {
      this.currentUser = null;
      UserManager.UpdateStatusBar();
      return HRESULTs.S_OK;
    }

    /// <summary>
    /// Gets the authorization for an activity at the current access level.
    /// </summary>
    /// <param name="activity">The activity.</param>
    /// <returns>The authorization component's answer.</returns>
    public Authorization GetAuthorization(RequestedActivity activity)
    {
      return this.authorizationComponent.GetAuthorization(activity, this.CurrentAccessLevel);
    }

    /// <summary>
    /// Has the security manager's status bar text set anew.
    /// </summary>
    private static void UpdateStatusBar()
    {
      IStatusBar statusBar = (UtlSecurityManager.ServiceProvider != null)
        ? UtlSecurityManager.ServiceProvider.GetService(typeof(IStatusBar)) as IStatusBar
        : null;
      if (statusBar != null)
      {
        statusBar.SetStatusBarText();
      }
    }
  }
}
