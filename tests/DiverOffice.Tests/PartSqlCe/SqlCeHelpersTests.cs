/*
 * Tests the SQL CE helper classes on a password-protected .sdf file that the constructor creates,
 * opens and fills with three tables and two locations. Some tests send query strings in the form
 * the data layer uses and check the types and values that come back. One test reads tables through
 * the migration helper and checks its errors and its 3.1 detection. Dispose closes the helper's
 * connection and deletes the file.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using Telnetia.DiverOffice.MigrateSSCE;
using Xunit;
using SqlCeHelper = Telnetia.DiverOffice.SqlCeCommands.SqlCeCommands;

namespace DiverOffice.Tests.PartSqlCe
{
    /// <summary>
    /// Telnetia.DiverOffice.MigrateSSCE and Telnetia.DiverOffice.SqlCeCommands, the SQL CE helpers that backup and restore (and the older-database import) use,
    /// on a database file the test creates; and DiverOffice.DB's own statements run as the program sends them.
    /// </summary>
    public class SqlCeHelpersTests : IDisposable
    {
        private readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sdf");
        private readonly SqlCeHelper ce = new SqlCeHelper();

        public SqlCeHelpersTests()
        {
            // CreateConnection returns false on failure, so asserting true stops the setup at once
            // if the file cannot be opened.
            new SqlCeEngine("Data Source=" + file + "; Password=x").CreateDatabase();
            Assert.True(ce.CreateConnection(file));
            // AUTOINCREMENT numbers rows from 1, so B1 gets location_id 1 and W1 gets 2; later
            // inserts and queries use 2 to mean W1.
            Run("CREATE TABLE Locations (location_id INTEGER PRIMARY KEY AUTOINCREMENT, project_id INT, location NVARCHAR(20), is_baro BIT, top_of_casing NUMERIC(10,4))");
            Run("CREATE TABLE ManualMeasurements (measurement_id INTEGER PRIMARY KEY AUTOINCREMENT, location_id INT, measurement_value NUMERIC(11,4), date_time DATETIME, length_unit_id INT, use_to_reference BIT NOT NULL DEFAULT 0, approved BIT)");
            Run("CREATE TABLE DataSeries (data_series_id INTEGER PRIMARY KEY AUTOINCREMENT, location_id INT, download_time DATETIME, end_time DATETIME)");
            Run("INSERT Locations(project_id, location, is_baro, top_of_casing) VALUES(1, 'B1', 1, 2.5)");
            Run("INSERT Locations(project_id, location, is_baro, top_of_casing) VALUES(1, 'W1', 0, 1.25)");
        }

        public void Dispose()
        {
            ce.CloseConnection();
            File.Delete(file);
        }

        /// <summary>
        /// Loads whatever reader SendQuery returns; statements that return no rows give an empty
        /// table, so the same helper serves inserts as well as selects.
        /// </summary>
        private DataTable Run(string sql)
        {
            DataTable table = new DataTable();
            table.Load(ce.SendQuery(sql));
            return table;
        }

        /// <summary>
        /// Fails unless the query returned exactly one row, then returns that row.
        /// </summary>
        private static DataRow One(DataTable table)
        {
            Assert.Equal(1, table.Rows.Count);
            return table.Rows[0];
        }

        [Fact]
        public void Restore_ReadsLocationsOfTheSourceFileWithTheirTypes()
        {
            // The queries of ImportExportProjectController.GetBaroLocationData / GetRegularLocationData.
            DataRow baro = One(Run("SELECT * FROM Locations WHERE is_baro = 'TRUE' AND project_id = 1"));
            DataRow regular = One(Run("SELECT * FROM Locations WHERE is_baro = 'FALSE' AND project_id = 1"));
            Assert.Equal(1, (int)baro["location_id"]);
            Assert.True((bool)baro["is_baro"]);
            // A NUMERIC column comes back as decimal, so the casts here would fail on any other
            // type.
            Assert.Equal(2.5m, (decimal)baro["top_of_casing"]);
            Assert.Equal("W1", regular["location"]);

            DataTable all = new DataTable();
            all.Load(ce.GetAllDataFromTable("Locations"));
            Assert.Equal(2, all.Rows.Count);
            // Closing and reopening on the same helper must both succeed.
            Assert.True(ce.CloseConnection());
            Assert.True(ce.CreateConnection(file));
        }

        [Fact]
        public void StatementsOf008_RunOnTheReplacement()
        {
            Run("INSERT ManualMeasurements(location_id, measurement_value, date_time, length_unit_id) VALUES(2, 1.5, '2020-01-02 03:04:00', 1)");
            Run("INSERT ManualMeasurements(location_id, measurement_value, date_time, length_unit_id) VALUES(2, 2.5, '2021-05-06 07:08:00', 1)");
            // After two inserts, @@IDENTITY returns the second new ID, and it has to be read as a
            // decimal.
            IDataReader identity = ce.SendQuery("SELECT @@IDENTITY");
            Assert.True(identity.Read());
            Assert.Equal(2, (int)identity.GetDecimal(0));
            identity.Close();

            // SSCEDataDB.GetManualMeasurement(int, DateTime, DataTable)
            DateTime datetime = new DateTime(2020, 1, 2, 3, 4, 0);
            // The time is written only to the minute, as "2020-01-02 03:04", and still matches the
            // stored 03:04:00.
            DataRow atTime = One(Run("SELECT date_time, measurement_value,length_unit_id,measurement_id, use_to_reference,approved,location_id FROM ManualMeasurements WHERE location_id="
                + 2 + " AND date_time = '" + datetime.ToString("yyyy-MM-dd HH:mm") + "' order by date_time"));
            Assert.Equal(datetime, (DateTime)atTime["date_time"]);

            // SSCEDataDB.GetLastManualMeasurement
            DataRow last = One(Run(" SELECT top(1) ManualMeasurements.date_time, ManualMeasurements.measurement_value, " +
                " ManualMeasurements.length_unit_id, ManualMeasurements.measurement_id, " +
                " Manualmeasurements.use_to_reference, Manualmeasurements.location_id, Locations.location, " +
                "  ManualMeasurements.approved " +
                " FROM manualmeasurements, Locations " +
                " WHERE manualmeasurements.location_id = " + 2 +
                " AND Locations.Location_id = manualmeasurements.location_id " +
                " ORDER BY ManualMeasurements.date_time DESC"));
            Assert.Equal(2.5m, (decimal)last["measurement_value"]);
            // use_to_reference was never given in the insert, so its default of 0 reads back as
            // false.
            Assert.False((bool)last["use_to_reference"]);

            // SSCEDataDB.GetMaxEndTimeDataSeriesOnLocation and GetRecentDataSeriesToday
            Run("INSERT DataSeries(location_id, download_time, end_time) VALUES(2, datetime('now','localtime'), '2022-03-04 05:06:07')");
            Run("INSERT DataSeries(location_id, download_time, end_time) VALUES(2, '2020-01-01 00:00:00', '2021-03-04 05:06:07')");
            DataTable max = Run("SELECT MAX( d.end_time ) " + " FROM DataSeries d " + " WHERE location_id=" + 2);
            Assert.Equal(new DateTime(2022, 3, 4, 5, 6, 7), (DateTime)max.Rows[0][0]);
            // dateadd(day, datediff(day, 0, getdate()), 0) is midnight today, so only the row
            // downloaded now passes, and it joins to W1.
            DataRow today = One(Run("SELECT location FROM DataSeries d, Locations l " +
                "WHERE d.location_id = l.location_id and d.download_time > dateadd(day, datediff(day, 0, getdate()), 0)"));
            Assert.Equal("W1", today["location"]);
        }

        [Fact]
        public void MigrateSSCE_ReadsTablesAndReportsErrors()
        {
            SSCEDatabase db = new SSCEDatabase();
            Assert.True(db.CreateConnection(file));
            DataTable locations = new DataTable();
            locations.Load(db.GetTable("Locations"));
            Assert.Equal(2, locations.Rows.Count);
            // A query on a table that does not exist throws SqlCeException, and the message names
            // the table.
            SqlCeException error = Assert.Throws<SqlCeException>(() => db.GetTableWithSQL("SELECT * FROM NoSuchTable"));
            Assert.Contains("NoSuchTable", error.Message);
            Assert.True(db.CloseConnection());

            // The new file is not a 3.1 database, and UpgradeDB31To35 still returns true for it.
            Assert.False(db.Is31Database(file));
            Assert.True(db.UpgradeDB31To35(file));
            // Connecting to a file that does not exist throws rather than returning false.
            Assert.Throws<SqlCeException>(() => db.CreateConnection(file + ".missing"));
        }
    }
}
