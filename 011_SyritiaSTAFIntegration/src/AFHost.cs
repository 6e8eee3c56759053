namespace Syritia.ST.AFIntegration
{
    using System;
    using System.Globalization;
    using System.Text;

    using Components;
    using UtlCLibServiceProvider;

    /// <summary>
    /// Represents a host for SYRITIA components.
    /// </summary>
    public class AFHost : IDisposable
    {
        private const uint AppCountryProperty = 6;

        private static AFHost instance;

        private CultureInfo applicationUICulture;

        private SyritiaComponentFramework componentFramework;

        private UnexpectedExceptionHandling exceptionHandling;

        private AFHost()
        {
        }
			
		/// <summary>
		/// Gets the UI Culture which currently choose on the system.
		/// </summary>
        public static CultureInfo ApplicationUICulture
        {
            get
            {
                // The first read of either static member creates and initializes the single host.
                // After Terminate, the next read builds a new one.
                if (instance == null)
                {
                    instance = new AFHost();
                    instance.Initialize();
                }

                // This stays null when the country property is missing or holds a code not listed
                // below.
                return instance.applicationUICulture;
            }
        }

        /// <summary>
        /// Gets a service from the current registered SYRITIA components.
        /// </summary>
        /// <param name="serviceType">The requested type of service.</param>
        /// <returns>The instance of the first service type that was found.</returns>
        /// <seealso cref="SyritiaComponentFramework.GetService"/>
        public static object GetService(Type serviceType)
        {
            if (instance == null)
            {
                instance =  new AFHost();
                instance.Initialize();
            }

            return instance.componentFramework.GetService(serviceType);
        }

        /// <summary>
        /// Terminates the current instance of AF host.
        /// </summary>
        public static void Terminate()
        {
            if (instance != null)
            {
                instance.componentFramework.Terminate();
                // Clearing the field makes the next GetService or ApplicationUICulture call start
                // a fresh framework instead of reusing the terminated one.
                instance = null;
            }
        }

        /// <summary>
        /// Implements the <see cref="IDisposable"/> pattern.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Implements the . <see cref="IDisposable"/> pattern.
        /// </summary>
        /// <param name="disposing">indicates if dispose is called.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.componentFramework.Dispose();
            }
        }

        internal void Initialize()
        {
            this.exceptionHandling = new UnexpectedExceptionHandling();
            this.componentFramework = new SyritiaComponentFramework();
            // The handler is attached before Init so that unexpected errors raised during startup
            // are logged too.
            this.exceptionHandling.AnnounceComponentFramework(this.componentFramework);

            // The country property is read only after the framework has started.
            this.componentFramework.Init();
						
						StringBuilder sb = new StringBuilder();
            if (UtlCLibService.Instance.GetApplicationProperty(AppCountryProperty, sb))
            {
                switch (sb.ToString())
                {
                    // Codes match only as exact three-digit strings. For example, "1" or "33" fall
                    // through to the default branch and leave the culture unset.
                    case "001":
                        applicationUICulture = new CultureInfo("en-US");
                        break;
                    case "033":
                        applicationUICulture = new CultureInfo("fr-FR");
                        break;
                    case "034":
                        applicationUICulture = new CultureInfo("es-ES");
                        break;
                    case "039":
                        applicationUICulture = new CultureInfo("it-IT");
                        break;
                    case "049":
                        applicationUICulture = new CultureInfo("de-DE");
                        break;
                    case "081":
                        applicationUICulture = new CultureInfo("ja-JP");
                        break;
                    default:
                        break;
                }
           }
				}
    }
}
