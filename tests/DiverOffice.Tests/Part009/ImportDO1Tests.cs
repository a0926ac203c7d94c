/*
 * Tests the importer's path for an older database file. The constructor creates an .sdf file with
 * six empty-shaped tables, two projects and one location in project 2, then builds a fresh
 * importer singleton. One test opens the file and lists its projects. The other imports project 2,
 * which reads the old file and then stops when it turns to the server connection. Dispose closes
 * the connection, drops the singleton and deletes the file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using Telnetia.DiverOffice.DHO;
using Xunit;

namespace DiverOffice.Tests.Part009
{
    /// <summary>
    /// Telnetia.DiverOffice.DHO's DO1 path: an older Diver-Office database file (made here through the SQL CE
    /// replacement) read through Telnetia.DiverOffice.SqlCeCommands, which the importer loads by reflection. The DHO server it
    /// imports into is SQL Server, which can't be had here.
    /// </summary>
    public class ImportDO1Tests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own file name and
        /// database.
        /// </summary>
        private readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sdf");
        private readonly ImportDiverOfficeController importer;

        public ImportDO1Tests()
        {
            new SqlCeEngine("Data Source=" + file).CreateDatabase();
            using (SqlCeConnection connection = new SqlCeConnection("Data Source=" + file))
            {
                connection.Open();
                foreach (string sql in new[] {
                    "CREATE TABLE Projects (project_id INTEGER PRIMARY KEY, project_name NVARCHAR(50))",
                    "CREATE TABLE Locations (location_id INTEGER PRIMARY KEY, project_id INT, location NVARCHAR(20))",
                    "CREATE TABLE Loggers (logger_id INTEGER PRIMARY KEY, serial_number NCHAR(16))",
                    "CREATE TABLE DataSeries (data_series_id INTEGER PRIMARY KEY, logger_id INT, location_id INT)",
                    "CREATE TABLE Parameters (parameter_id INTEGER PRIMARY KEY, data_series_id INT)",
                    "CREATE TABLE ManualMeasurements (measurement_id INTEGER PRIMARY KEY, location_id INT)",
                    "INSERT INTO Projects VALUES (1, 'Dunes')",
                    "INSERT INTO Projects VALUES (2, 'Polder')",
                    "INSERT INTO Locations VALUES (1, 2, 'W1')" })
                {
                    SqlCeCommand command = connection.CreateCommand();
                    command.CommandText = sql;
                    command.ExecuteNonQuery();
                }
            }
            // Disposing any earlier singleton first means GetInstance returns an importer without
            // state left over from another test.
            ImportDiverOfficeController.DisposeInstanceIfExists();
            importer = ImportDiverOfficeController.GetInstance();
        }

        public void Dispose()
        {
            importer.CloseConnectionToDO1();
            ImportDiverOfficeController.DisposeInstanceIfExists();
            File.Delete(file);
        }

        [Fact]
        public void DO1File_IsOpenedThroughTheSqlCeHelper_AndListsItsProjects()
        {
            // The freshly created file is not reported as a 3.1 database, yet the importer can
            // still connect to it.
            Assert.False(importer.Is31DB(file));
            Assert.True(importer.CouldConnectDO1DataBase(file));

            DataTable projects = importer.GetDO1Projects(file);

            // Projects come back in insertion order: "Dunes" first, then "Polder".
            Assert.Equal(new[] { "Dunes", "Polder" }, new[] { projects.Rows[0]["project_name"], projects.Rows[1]["project_name"] });
            Assert.True(importer.CloseConnectionToDO1());
        }

        [Fact]
        public void ImportDO1_ReadsEveryTableOfTheProject_BeforeTurningToTheDHOServer()
        {
            Assert.True(importer.CouldConnectDO1DataBase(file));
            // Selects project 2, the one that owns location W1.
            importer.ListOfProject.Add(2);
            // An empty connection string guarantees that opening the server fails once the reads
            // from the old file are done.
            importer.DHOConnectionString = string.Empty;
            List<string> steps = new List<string>();
            bool ended = false;
            // Each progress event is recorded as "step/percent", so the order of steps can be
            // compared as a whole.
            importer.Importing += (sender, e) => steps.Add(e.Step + "/" + e.Percent);
            importer.EndImportingEvent += () => ended = true;

            // Every read of the DO1 file succeeds (percent 1 to 5); then the DHO server can't be
            // opened with an empty connection string, and the import ends.
            Assert.Throws<InvalidOperationException>(() => importer.ImportDO1());

            // The exact sequence is asserted, including the two entries reported after the five
            // reads and before the exception leaves ImportDO1.
            Assert.Equal(new[] { "1/1", "1/2", "1/3", "1/4", "1/5", "1/0", "0/0" }, steps);
            // EndImportingEvent still fires although ImportDO1 ends by throwing.
            Assert.True(ended);
        }
    }
}
