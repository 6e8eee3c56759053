namespace Syritia.ST.AFIntegration
{
    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;

    using Components;

    /// <summary>
    /// Implements error handling in the application integration.
    /// </summary>
    public class UnexpectedExceptionHandling
    {
        /// <summary>
        /// Registers of this event handling on the UnexpectedException of SyritiaComponentFramework.
        /// </summary>
        /// <param name="componentFramework">SyritiaComponentFramework.</param>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void AnnounceComponentFramework(SyritiaComponentFramework componentFramework)
        {
            // Throwing here stops Initialize before the framework's Init runs.
            if (componentFramework == null)
            {
                throw new ArgumentNullException("componentFramework");
            }

            // Each call adds another subscription, so announcing the same framework twice logs
            // every error twice.
            componentFramework.UnexpectedException += componentFramework_UnexpectedException;
        }

        private static void componentFramework_UnexpectedException(object sender, SyritiaComponentFramework.UnexpectedExceptionEventArgs e)
        {
            // Only the message is written. Whether it appears anywhere depends on the configured
            // trace listeners.
            Trace.WriteLine("Unexpected exception: " + e.Message);
        }
    }
}
