namespace Syritia.SecurityManager
{
    /// <summary>
    /// The access level of the current user or password. A larger value means less privilege, so
    /// that "level &gt;= X" reads "X or less" (the authorization components compare this way).
    /// </summary>
    public enum AccessLevel
    {
        // Full rights; the project password manager's system level.
        DevelopmentLevel = 0,
        System = 0,

        // May commission but not change the logic; the sub-system password level.
        CommissioningLevel = 1,
        SubSystem = 1,
        Owner = 1,

        // May maintain only; the global password level.
        MaintenanceLevel = 2,
        Global = 2,
        User = 2,

        // Nobody logged on.
        NoAccessLevel = 3,
    }
}
