using System;
using System.Configuration;
using System.IO;
using DiverOffice.BL;
using DiverOffice.Tests.Part008;
using Xunit;

namespace DiverOffice.Tests.Part007
{
    /// <summary>
    /// Test base: a new database (through DiverOffice.DB on the SQL CE replacement) and project folder in a
    /// temp folder, the business logic's singletons started afresh, and one project loaded.
    /// </summary>
    public abstract class BLDatabase : IDisposable
    {
        protected readonly string folder = TempDatabase.NewFolder();

        protected BLDatabase()
        {
            // The DXT network controller is not among Utility.DisposeAll's singletons and keeps the
            // database it was built on.
            DxtNetworkController.DisposeInstanceIfExists();
            Utility.DisposeAll();
            TempDatabase.Open(folder);
            ConfigurationManager.AppSettings["ProjectFolder"] = Path.Combine(folder, "projects");
            ConfigurationManager.AppSettings["LogfileFolder"] = Path.Combine(folder, "logs");
            Directory.CreateDirectory(Path.Combine(folder, "logs"));
            LanguageController.GetInstance().LoadLanguageList();
            ProjectController.Instance.CreateProject("project1");
        }

        public void Dispose()
        {
            Utility.DisposeAll();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Imports a MON file the test writes, as Import>Diver data does; returns the series ID.
        /// </summary>
        protected int ImportMon(string location, string serialInformation, params double[] pressures)
        {
            string file = WriteFile(location + ".MON", MonFile.Text(location, serialInformation, new DateTime(2024, 3, 1, 10, 0, 0), pressures));
            ImportingController.Instance.ValidateDataFiles(new[] { file });
            ImportingController.Instance.SaveDataFiles();
            return ImportingController.Instance.LastDataSerieSaved;
        }

        protected string WriteFile(string name, string text)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, text.Replace("\n", "\r\n"), System.Text.Encoding.GetEncoding(1252));
            return path;
        }
    }
}
