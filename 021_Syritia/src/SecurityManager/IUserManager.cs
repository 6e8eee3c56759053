namespace Syritia.SecurityManager
{
    /// <summary>
    /// Marks the access component that manages users from the user database.
    /// </summary>
    public interface IUserManager
    {
    }
}
