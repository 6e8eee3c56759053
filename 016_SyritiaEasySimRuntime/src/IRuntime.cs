namespace Syritia.EasySim.Runtime {
  using System;

  /// <summary>
  /// Provides a generic interface for a runtime.
  /// </summary>
  public interface IRuntime {
    #region properties

    /// <summary>
    /// Returns the URI where the service is exposed.
    /// </summary>
    Uri ServiceUri { get; }

    /// <summary>
    /// Returns the URI of the runtime service endpoint.
    /// </summary>
    String EndpointName { get; }

    #endregion
    #region methods

    /// <summary>
    /// Initializes the runtime.
    /// </summary>
    void Startup();

    /// <summary>
    /// Initializes the runtime.
    /// </summary>
    /// <param name="arguments">The arguments of the runtime.</param>
    void Startup(String[] arguments);

    /// <summary>
    /// Shuts down the runtime.
    /// </summary>
    void Shutdown();

    #endregion
    #region events

    /// <summary>
    /// Occurs when a project is updating.
    /// </summary>
    event EventHandler<EasySimRuntimeEventArgs> ProjectUpdating;

    /// <summary>
    /// Occurs when a project has been updated.
    /// </summary>
    event EventHandler<EasySimRuntimeEventArgs> ProjectUpdated;

    #endregion
  }
}
