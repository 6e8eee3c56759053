/*
 * Reports which security features are present by asking a process-wide service provider for their
 * interfaces. Callers set the provider beforehand through a static property, and until it is set
 * every check returns false.
 */
namespace Syritia.UtlCLibServiceProvider
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Syritia.SecurityManager;

    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Utl")]
    public static class UtlSecurityManager
    {
        /// <summary>
        /// Shared by all callers in the process, so replacing it changes the result of every check
        /// below.
        /// </summary>
        private static IServiceProvider serviceProvider;

        public static IServiceProvider ServiceProvider
        {
            get
            {
                return UtlSecurityManager.serviceProvider;
            }
            set
            {
                UtlSecurityManager.serviceProvider = value;
            }
        }

        public static bool IsProjectPasswordManagementActive()
        {
            bool isActive = false;

            // Each check treats a feature as active exactly when the provider returns a non-null
            // service for that interface; the returned object itself is not used.
            if (UtlSecurityManager.ServiceProvider != null)
            {
                if (UtlSecurityManager.ServiceProvider.GetService(typeof(IProjectPasswordManager)) != null)
                {
                    isActive = true;
                }
            }

            return isActive;
        }

        public static bool IsUserManagerActive()
        {
            bool isActive = false;

            if (UtlSecurityManager.ServiceProvider != null)
            {
                if (UtlSecurityManager.ServiceProvider.GetService(typeof(IUserManager)) != null)
                {
                    isActive = true;
                }
            }

            return isActive;
        }

        public static bool IsAccessManagementActive()
        {
            bool isActive = false;

            if (UtlSecurityManager.ServiceProvider != null)
            {
                if (UtlSecurityManager.ServiceProvider.GetService(typeof(IAccessManagement)) != null)
                {
                    isActive = true;
                }
            }

            return isActive;
        }
    }
}
