namespace Syritia.SecurityManager
{
    using System;

    /// <summary>
    /// The password levels that the project password manager is configured with.
    /// </summary>
    [Flags]
    public enum AccessFlags
    {
        NoAccess = 0,
        DevelopmentLevelActive = 1,
        CommissioningLevelActive = 2,
        MaintenanceLevelActive = 4,
        MaintenanceLevelHasPwd = 8,
    }
}
