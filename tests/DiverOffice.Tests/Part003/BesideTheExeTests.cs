using System.IO;
using System.Reflection;
using DiverOffice.Gui;
using Xunit;

namespace DiverOffice.Tests.Part003
{
    /// <summary>
    /// The files the build puts beside the program, which decide its menus (FormMainWindow reads
    /// them beside the exe; the test host's own folder stands there in a test run).
    /// </summary>
    public class BesideTheExeTests
    {
        private static readonly string Folder = Path.GetDirectoryName(typeof(FormMainWindow).Assembly.Location);

        [Fact]
        public void TheDiverGateSConfiguratorStandsUnderTheNameTheMainWindowStarts()
        {
            Assert.Equal("ALTALIX.Diver.GateSConfigurator", AssemblyName.GetAssemblyName(Path.Combine(Folder, "Diver-Gate(S) Configurator.exe")).Name);
        }

        [Fact]
        public void NoLanguageFolderOfTheChartingPackageStandsThere()
        {
            Assert.Empty(Directory.GetFiles(Folder, "ZedGraph.resources.dll", SearchOption.AllDirectories));
        }
    }
}
