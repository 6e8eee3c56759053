namespace Syritia.SecurityManager
{
  using System;
  using System.IO;
  using Syritia.Utilities;

  /// <summary>
  /// The access component for the project's level passwords (System, SubSystem, Global), which the
  /// host's PLC password manager keeps in the project's password file "[project].pwd", section
  /// [Passwords], one key per level.
  /// </summary>
  public class ProjectPasswordManager : IProjectPasswordManager
  {
    /// <summary>
    /// Decides the authorizations.
    /// </summary>
    private IAuthorizationComponent authorizationComponent;

    /// <summary>
    /// The password levels configured.
    /// </summary>
    private AccessFlags accessFlags;

    /// <summary>
    /// Initializes a new instance of the <see cref="ProjectPasswordManager"/> class.
    /// </summary>
    /// <param name="authorizationComponent">The authorization component.</param>
    /// <param name="accessFlags">The password levels configured.</param>
    public ProjectPasswordManager(IAuthorizationComponent authorizationComponent, AccessFlags accessFlags)
    {
      this.authorizationComponent = authorizationComponent;
      this.accessFlags = accessFlags;
    }

    /// <summary>
    /// Determines whether a project has a password on any level, checked System, SubSystem, Global.
    /// </summary>
    /// <param name="projectName">The project's path.</param>
    /// <returns>true if a level has a password.</returns>
    public static bool ProjectHasPassword(string projectName)
    {
      IniFile passwordFile = new IniFile(Path.ChangeExtension(projectName, ".pwd"));
      return !string.IsNullOrEmpty(passwordFile.ReadValue("Passwords", "System"))
        || !string.IsNullOrEmpty(passwordFile.ReadValue("Passwords", "SubSystem"))
        || !string.IsNullOrEmpty(passwordFile.ReadValue("Passwords", "Global"));
    }

    /// <summary>
    /// Verifies the configured levels: at least one level, and a maintenance password only with
    /// the maintenance level.
    /// </summary>
    /// <returns>S_OK 0 if valid or S_FALSE 1 otherwise.</returns>
    public int VerifyFlags()
    {
      AccessFlags levels = AccessFlags.DevelopmentLevelActive | AccessFlags.CommissioningLevelActive | AccessFlags.MaintenanceLevelActive;
      bool valid = ((this.accessFlags & levels) != AccessFlags.NoAccess)
        && (((this.accessFlags & AccessFlags.MaintenanceLevelHasPwd) == AccessFlags.NoAccess) || ((this.accessFlags & AccessFlags.MaintenanceLevelActive) != AccessFlags.NoAccess));
      return valid ? HRESULTs.S_OK : HRESULTs.S_FALSE;
    }
  }
}
