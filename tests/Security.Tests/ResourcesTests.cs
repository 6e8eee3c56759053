/*
 * Checks resource assemblies and one XML-serialized type. Two library assemblies loaded from the
 * test's base directory must return the expected texts for given keys. A graphics resource
 * assembly must give both a string and a Bitmap. RuntimeConfigurationBase must survive a round
 * trip through XmlSerializer.
 */
using System.IO;
using System.Reflection;
using System.Resources;
using System.Xml.Serialization;
using Syritia.EasySim.Runtime;
using Xunit;

namespace Security.Tests
{
    public class ResourcesTests
    {
        /// <summary>
        /// Loads the DLL by full path from the base directory; both libraries use the same base
        /// name, Resources.Strings.
        /// </summary>
        static ResourceManager Library(string assembly) =>
            new ResourceManager("Resources.Strings", Assembly.LoadFrom(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, assembly + ".dll")));

        [Fact]
        public void IecResourcesAnswerTheKeysTheEditorReads()
        {
            var rm = Library("IECResources");
            Assert.Equal("AND (logical AND)", rm.GetString("AND_DISPLAYNAME"));
            Assert.Equal("TON", rm.GetString("TON_IDENTIFICATION"));
        }

        [Fact]
        public void LibraryResourcesAnswerTheirPinTexts()
        {
            Assert.Equal("ACT", Library("ValveMonitoringResources").GetString("ACT"));
        }

        [Fact]
        public void GraphicResourcesGiveStringsAndImages()
        {
            // Loaded by assembly name through normal probing. Strings and images sit under two
            // different base names.
            var asm = Assembly.Load("GraphicResources");
            Assert.False(string.IsNullOrEmpty(new ResourceManager("GraphicResources.Strings", asm).GetString("Paste")));
            Assert.IsType<System.Drawing.Bitmap>(new ResourceManager("GraphicResources.ImagesAndIcons", asm).GetObject("Locked"));
        }

        [Fact]
        public void EasySimRuntimeConfigurationRoundTripsAsXml()
        {
            var serializer = new XmlSerializer(typeof(RuntimeConfigurationBase));
            var writer = new StringWriter();
            serializer.Serialize(writer, new RuntimeConfigurationBase { ServiceUri = "http://localhost:8080/sim", EndpointName = "Sim" });
            // Only the start of the root element is checked.
            Assert.Contains("<RuntimeConfiguration", writer.ToString());
            // Reads the same text back and checks that both properties come back unchanged.
            var back = (RuntimeConfigurationBase)serializer.Deserialize(new StringReader(writer.ToString()));
            Assert.Equal("http://localhost:8080/sim", back.ServiceUri);
            Assert.Equal("Sim", back.EndpointName);
        }
    }
}
