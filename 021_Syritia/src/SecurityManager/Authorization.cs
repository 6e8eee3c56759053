namespace Syritia.SecurityManager
{
    /// <summary>
    /// An answer to an authorization request. Only the full grant lets the caller go on; each
    /// part spells it its own way (Allow, ForceAllow, Granted, AllAuthorized, FULL_APPROVED,
    /// ReadWriteExecute).
    /// </summary>
    public enum Authorization
    {
        // No decision: the security manager's default answer.
        Precedence = 0,
        Undefined = 0,

        // Refused.
        Inhibit = 1,
        ForceDeny = 1,
        NoAuthorization = 1,
        NOT_APPROVED = 1,

        // Partial rights, not the full grant.
        WriteExecute = 2,

        // Granted.
        Allow = 3,
        ForceAllow = 3,
        Granted = 3,
        AllAuthorized = 3,
        FULL_APPROVED = 3,
        ReadWriteExecute = 3,
    }
}
