using System;
using System.Configuration;
using System.IO;
using DiverOffice.BL;
using DiverOffice.Tests.Part008;

namespace DiverOffice.Tests.Part007
{
    /// <summary>
    /// Test base: a new database (through 008 on the SQL CE replacement) and project folder in a
    /// temp folder, the business logic's singletons started afresh, and one project loaded.
    /// </summary>
    public abstract class BLDatabase : IDisposable
    {
        protected readonly string folder = TempDatabase.NewFolder();

        protected BLDatabase()
        {
            Utility.DisposeAll();
            TempDatabase.Open(folder);
            ConfigurationManager.AppSettings["ProjectFolder"] = Path.Combine(folder, "projects");
            ConfigurationManager.AppSettings["LogfileFolder"] = Path.Combine(folder, "logs");
            Directory.CreateDirectory(Path.Combine(folder, "logs"));
            ProjectController.Instance.CreateProject("project1");
        }

        public void Dispose()
        {
            Utility.DisposeAll();
            Directory.Delete(folder, true);
        }

        protected string WriteFile(string name, string text)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, text.Replace("\n", "\r\n"), System.Text.Encoding.GetEncoding(1252));
            return path;
        }
    }
}
