namespace Syritia.ST.EasySimPrint
{
    using System;

    /// <summary>
    ///     Thrown when a service the add-in needs is not offered by the host.
    /// </summary>
    [Serializable]
    public class ServiceNotFoundException : Exception
    {
        public ServiceNotFoundException(string message)
            : base(message)
        {
        }
    }
}
