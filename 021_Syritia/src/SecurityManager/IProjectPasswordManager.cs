namespace Syritia.SecurityManager
{
    /// <summary>
    /// The access component that manages the project's level passwords.
    /// </summary>
    public interface IProjectPasswordManager
    {
        int VerifyFlags();
    }
}
