namespace Syritia.EasySim.Runtime {
  using System;
  using System.ComponentModel;
  using System.Diagnostics.CodeAnalysis;
  using System.Xml;
  using System.Xml.Serialization;

  /// <summary>
  /// Represents the configuration for a <see cref="IRuntime"/>.
  /// </summary>
  [XmlRoot("RuntimeConfiguration")]
  public class RuntimeConfigurationBase {
    /// <summary>
    /// Gets or sets the base URI of the <see cref="IRuntime"/>.
    /// </summary>
    [Description("The base URI of the runtime service.")]
    [Category("General")]
    [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings", Justification = "Property is a configuration string.")]
    [XmlAttribute]
    [DefaultValue("")]
    public String ServiceUri { get; set; }

    /// <summary>
    /// Gets or sets the name of the <see cref="IRuntime"/> endpoint.
    /// </summary>
    [Description("The URI of the runtime service endpoint.")]
    [DefaultValue("")]
    [XmlAttribute]
    [Category("General")]
    public String EndpointName { get; set; }
  }
}
