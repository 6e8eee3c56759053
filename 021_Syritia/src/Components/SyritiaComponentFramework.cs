/*
 * Reads the component list beside this assembly, where each Component element names a type and its
 * assembly, creates each type found and gives it a back-reference to this framework, then
 * initializes them in list order. Every failure is reported through UnexpectedException by message
 * only, and the failing component is left out. GetService searches the surviving components, and
 * Terminate shuts them down and empties the list.
 */
namespace Syritia.Components
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// Creates the components that SyritiaComponents.xml (shipped beside this assembly) lists,
    /// initializes them and answers services by the type a component implements.
    /// </summary>
    public class SyritiaComponentFramework : IDisposable
    {
        private const string ComponentListFile = "SyritiaComponents.xml";

        private readonly List<SyritiaComponent> components = new List<SyritiaComponent>();

        public event EventHandler<UnexpectedExceptionEventArgs> UnexpectedException;

        /// <summary>Creates and initializes the listed components; a failing one is announced and left out.</summary>
        public void Init()
        {
            // The list is found through the assembly's own folder, so the process's working
            // directory does not matter.
            string list = Path.Combine(Path.GetDirectoryName(typeof(SyritiaComponentFramework).Assembly.Location), ComponentListFile);
            XmlDocument document = new XmlDocument();
            try
            {
                document.Load(list);
            }
            catch (Exception ex)
            {
                // If the list is missing or is not well-formed XML, the error is reported and no
                // component is created.
                this.OnUnexpectedException(ex);
                return;
            }

            foreach (XmlElement element in document.SelectNodes("/Components/Component"))
            {
                try
                {
                    // The type attribute "Ns.Comp, Asm" splits into name[0] "Ns.Comp" and name[1]
                    // "Asm", which loads Asm.dll from the list's folder. An attribute without a
                    // comma throws on name[1] and is only reported.
                    string[] name = element.GetAttribute("type").Split(',');
                    string assemblyFile = Path.Combine(Path.GetDirectoryName(list), name[1].Trim() + ".dll");
                    Type type = System.Reflection.Assembly.LoadFrom(assemblyFile).GetType(name[0].Trim(), true);
                    SyritiaComponent component = (SyritiaComponent)Activator.CreateInstance(type);
                    // The back-reference is set before any Initialize, so a component can already
                    // reach every created component through GetService.
                    component.Framework = this;
                    this.components.Add(component);
                }
                catch (Exception ex)
                {
                    this.OnUnexpectedException(ex);
                }
            }

            // The loop runs over a copy because a component that fails to initialize is removed
            // from the list during the loop.
            foreach (SyritiaComponent component in this.components.ToArray())
            {
                try
                {
                    component.Initialize();
                }
                catch (Exception ex)
                {
                    this.components.Remove(component);
                    this.OnUnexpectedException(ex);
                }
            }
        }

        /// <summary>The first component that is of the requested type or implements it; null if none.</summary>
        public object GetService(Type serviceType)
        {
            foreach (SyritiaComponent component in this.components)
            {
                // This matches the class or any interface it implements, so when several
                // components match, the list order decides.
                if (serviceType.IsInstanceOfType(component))
                {
                    return component;
                }
            }

            return null;
        }

        public void Terminate()
        {
            foreach (SyritiaComponent component in this.components)
            {
                try
                {
                    component.Terminate();
                }
                catch (Exception ex)
                {
                    this.OnUnexpectedException(ex);
                }
            }

            // The list is cleared, so a later Dispose after Terminate calls no component twice.
            this.components.Clear();
        }

        public void Dispose()
        {
            this.Terminate();
            GC.SuppressFinalize(this);
        }

        private void OnUnexpectedException(Exception exception)
        {
            EventHandler<UnexpectedExceptionEventArgs> handler = this.UnexpectedException;
            if (handler != null)
            {
                handler(this, new UnexpectedExceptionEventArgs(exception.Message));
            }
        }

        /// <summary>Tells of an exception that a component raised in the framework.</summary>
        public class UnexpectedExceptionEventArgs : EventArgs
        {
            public UnexpectedExceptionEventArgs(string message)
            {
                this.Message = message;
            }

            public string Message { get; private set; }
        }
    }
}
