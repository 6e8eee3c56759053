namespace Syritia.Components
{
    using System;

    /// <summary>
    /// A component of the Syritia component framework. The framework creates it, hands it the
    /// framework and initializes it once every listed component exists.
    /// </summary>
    public abstract class SyritiaComponent
    {
        internal SyritiaComponentFramework Framework { get; set; }

        /// <summary>Called once after all components of the framework were created.</summary>
        public virtual void Initialize()
        {
        }

        /// <summary>Gets a service from the components of the same framework.</summary>
        public virtual object GetService(Type serviceType)
        {
            return this.Framework == null ? null : this.Framework.GetService(serviceType);
        }

        /// <summary>Called when the framework terminates.</summary>
        public virtual void Terminate()
        {
        }
    }
}
