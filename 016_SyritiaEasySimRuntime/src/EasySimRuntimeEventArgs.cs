namespace Syritia.EasySim.Runtime {
  using System;

  /// <summary>
  /// Provides data for the Runtime Service events.
  /// </summary>
  public class EasySimRuntimeEventArgs : EventArgs {
    /// <summary>
    /// Gets the path of the project.
    /// </summary>
    public String ProjectPath { get; private set; }
    
    /// <summary>
    /// Initializes a new instance of the <see cref="EasySimRuntimeEventArgs"/> class.
    /// </summary>
    /// <param name="projectPath">The path of the project.</param>
    public EasySimRuntimeEventArgs(String projectPath) {
      // The path is stored unchecked, so handlers may receive null or empty; the private setter
      // keeps it fixed for every handler of the event.
      this.ProjectPath = projectPath;
    }
  }
}
