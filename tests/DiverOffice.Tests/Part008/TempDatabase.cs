using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Configuration.Internal;
using System.IO;
using System.Linq;
using System.Reflection;
using DiverOffice.DB;
using Xunit;

namespace DiverOffice.Tests.Part008
{
    /// <summary>
    /// The database layer keeps its instance in statics, so every test that opens it runs in this
    /// one collection, one at a time.
    /// </summary>
    [CollectionDefinition("Database", DisableParallelization = true)]
    public class DatabaseCollection { }

    /// <summary>
    /// Test helper: points the SQLCE_DatabaseFolder setting at a folder and opens the database as
    /// the program does, through DataDBController.
    /// </summary>
    public static class TempDatabase
    {
        private static readonly NameValueCollection appSettings = new NameValueCollection();

        /// <summary>Answers appSettings from this helper and every other section from the configuration files.</summary>
        private class ConfigSystem : IInternalConfigSystem
        {
            private readonly IInternalConfigSystem inner;
            public ConfigSystem(IInternalConfigSystem inner) { this.inner = inner; }
            public object GetSection(string configKey) { return configKey == "appSettings" ? appSettings : inner.GetSection(configKey); }
            public void RefreshConfig(string sectionName) { inner.RefreshConfig(sectionName); }
            public bool SupportsUserConfig { get { return inner.SupportsUserConfig; } }
        }

        static TempDatabase()
        {
            ConfigurationManager.GetSection("appSettings");
            FieldInfo field = typeof(ConfigurationManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic)
                .First(f => f.FieldType == typeof(IInternalConfigSystem));
            field.SetValue(null, new ConfigSystem((IInternalConfigSystem)field.GetValue(null)));
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "diveroffice-db-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static IDataDB Open(string folder)
        {
            DataDBController.DisposeInstanceIfExists();
            appSettings["SQLCE_DatabaseFolder"] = folder;
            return DataDBController.GetInstance().IDataDB;
        }
    }
}
