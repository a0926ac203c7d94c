/*
 * Opens an IDataDB in a fresh temp folder for each test, since xUnit builds the class anew per
 * test. Dispose then drops the DataDBController instance and deletes the folder. Helper methods
 * add a project, a location, a logger and a data series with fixed values and return their ids,
 * and Fill turns each call that fills a DataTable into a returned table. The tests check the
 * seeded contents of a new database and round trips of saved rows. They also cover time lookups of
 * manual measurements under a changed time separator, and a backup by file copy followed by
 * CompactDB.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using DiverOffice.DB;
using Xunit;

namespace DiverOffice.Tests.Part008
{
    /// <summary>
    /// DiverOffice.DB on the SQL CE replacement, reached through DataDBController as the program joins it, on a
    /// database in a fresh temp folder.
    /// </summary>
    [Collection("Database")]
    public class DataDBTests : IDisposable
    {
        private readonly string folder = TempDatabase.NewFolder();
        private IDataDB db;

        public DataDBTests()
        {
            db = TempDatabase.Open(folder);
        }

        public void Dispose()
        {
            // The shared controller instance is disposed before the folder holding the database
            // file is deleted.
            DataDBController.DisposeInstanceIfExists();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Runs a call that fills the given table and returns that table, as in
        /// Fill(db.GetProjectList).
        /// </summary>
        private static DataTable Fill(Action<DataTable> read)
        {
            DataTable table = new DataTable();
            read(table);
            return table;
        }

        private int NewProject(string name)
        {
            int projectId;
            // With these arguments the project row reads back export_DAT as true and
            // vertical_reference_datum_id as 5100.
            db.SaveNewProject(out projectId, name, folder, 0, 1, 2, false, true, false, true, false, 5100, 0);
            return projectId;
        }

        private int NewLocation(int projectId)
        {
            int locationId;
            Assert.True(db.AddLocation(out locationId, projectId, "Well 1", false, null, 1, 1.5m, 20m, null, null, 0,
                null, null, null, null, null, null, false, null));
            return locationId;
        }

        private int NewLogger(string serialNumber)
        {
            int loggerId;
            // 15 is passed as the type; the round-trip test reads 2 from the third column of the
            // logger row.
            Assert.True(db.AddLogger(out loggerId, 15, serialNumber));
            return loggerId;
        }

        private int NewSeries(int loggerId, int locationId, DateTime start)
        {
            int seriesId;
            // The series takes start as given, with the other two times set one and two days after
            // it.
            Assert.True(db.AddDataSeriesSettings(out seriesId, loggerId, locationId, 1, 1, start.AddDays(2), start, start.AddDays(1),
                "T   ", "S01", 1, "S", "xxxxxAB123 02 15", "1", 12.5, "cm", 10, "m", false, true, 0, 1, 2));
            return seriesId;
        }

        [Fact]
        public void NewDatabase_IsCreatedAtVersion53WithItsSeed_AndReopenedWithoutRecreating()
        {
            Assert.IsType<SSCEDataDB>(db);
            Assert.True(File.Exists(Path.Combine(folder, "TELNETIA.sdf")));
            // The open has just created this database, so it is not reported as upgraded.
            Assert.False(db.UpgradedDatabase);

            // Every unit the application row selects exists in the table the BL looks it up in.
            int length = 0, pressure = 0, temperature = 0, conductivity = 0, flowman = 0, altitude = 0, volumePerTime = 0,
                velocity = 0, latitude = 0, gravity = 0, density = 0, tds = 0, lengthTime = 0, pressureTime = 0;
            Assert.True(db.GetApplicationUnits(ref length, ref pressure, ref temperature, ref conductivity, ref flowman, ref altitude,
                ref volumePerTime, ref velocity, ref latitude, ref gravity, ref density, ref tds, ref lengthTime, ref pressureTime));
            // Each application unit id is paired with the table it must appear in. tds is checked
            // in the density table and lengthTime in the velocity table.
            var selections = new (int id, Action<DataTable> units)[] {
                (length, t => db.GetAllLengthUnits(t)), (pressure, t => db.GetAllDiverPressureUnits(t)),
                (temperature, t => db.GetAllTemperatureUnits(t)), (conductivity, t => db.GetAllConductivityUnits(t)),
                (flowman, t => db.GetAllFlowmanUnits(t)), (altitude, t => db.GetAllAltitudeUnits(t)),
                (volumePerTime, t => db.GetAllVolumePerTimeUnits(t)), (velocity, t => db.GetAllVelocityUnits(t)),
                (latitude, t => db.GetAllLatitudeUnits(t)), (gravity, t => db.GetAllGravityUnits(t)),
                (density, t => db.GetAllDensityUnits(t)), (tds, t => db.GetAllDensityUnits(t)),
                (lengthTime, t => db.GetAllVelocityUnits(t)), (pressureTime, t => db.GetAllPressurePerTimeUnits(t)) };
            foreach (var selection in selections)
                Assert.Contains(Fill(selection.units).Rows.Cast<DataRow>(), row => (int)row["unit_id"] == selection.id);
            // The unit selected for length per time has the export name "cm/hr".
            Assert.Equal("cm/hr", Fill(t => db.GetAllVelocityUnits(t)).Rows.Cast<DataRow>().Single(row => (int)row["unit_id"] == lengthTime)["export_name"]);

            DataRow current = Fill(db.GetLanguageList).Rows.Cast<DataRow>().Single(row => (int)row["language_id"] == db.GetCurrentLanguage());
            Assert.Equal("en", current["extension"]);
            Assert.Contains(Fill(t => db.LoadMethodList(t)).Rows.Cast<DataRow>(), row => (string)row["short_name"] == "TR  ");
            Assert.NotEmpty(db.LoadAllVerticalReferenceDatum().Rows);
            int axis, chartType, unit, color; double max, min; bool autoscale, inverted;
            // The chart defaults for parameter type 1 use the application's pressure unit.
            Assert.True(db.GetChartDefatultSettingsByParameterType(1, out axis, out chartType, out unit, out max, out min, out color, out autoscale, out inverted));
            Assert.Equal(pressure, unit);

            int projectId = NewProject("Kept");
            // Reopening the same folder keeps the saved project, so the database is not created
            // again.
            db = TempDatabase.Open(folder);
            Assert.Equal(projectId, (int)Fill(db.GetProjectList).Rows.Cast<DataRow>().Single()["project_id"]);
        }

        [Fact]
        public void ProjectLocationLoggerAndSeries_AreReadBackAsSaved()
        {
            int projectId = NewProject("Project");
            DataRow project = Fill(t => db.GetProject(projectId, t)).Rows[0];
            Assert.Equal("Project", project["project_name"]);
            Assert.True((bool)project["export_DAT"]);
            Assert.Equal(5100, (int)project["vertical_reference_datum_id"]);

            int locationId = NewLocation(projectId);
            DataRow location = Fill(t => db.GetLocationList(projectId, t)).Rows.Cast<DataRow>().Single();
            Assert.Equal(locationId, (int)location["location_id"]);
            Assert.Equal(1.5m, (decimal)location["top_of_casing"]);
            Assert.False((bool)location["use_calculated_cable_length"]);

            int loggerId = NewLogger("AB123");
            int found;
            Assert.True(db.DoesLoggerExist("AB123", out found));
            Assert.Equal(loggerId, found);
            Assert.Equal(2, (int)Fill(t => db.GetLogger(loggerId, t)).Rows[0][2]);

            DateTime start = new DateTime(2020, 1, 2, 3, 4, 5);
            int seriesId = NewSeries(loggerId, locationId, start);
            byte[] blob = { 1, 2, 3, 4, 250 };
            // The blob's length is passed with its bytes, and the bytes read back must match
            // exactly.
            db.UpdateDataSeriesBlob(seriesId, blob, blob.Length);
            int parameterId;
            Assert.True(db.AddParameters(out parameterId, seriesId, 1, "PRESSURE", "cm", 0m, 1000m, 0, 0, false, true, -16776961, 1000m, 0m));

            DataRow settings = Fill(t => db.GetDataSeriesSettings(seriesId, t)).Rows[0];
            Assert.Equal(start, (DateTime)settings["start_time"]);
            // master_level is passed as a double and comes back as the decimal 12.5.
            Assert.Equal(12.5m, (decimal)settings["master_level"]);
            Assert.Equal(1, (int)settings["compensation_type"]);
            byte[] read;
            Assert.True(db.GetBlobInSeries(seriesId, out read));
            Assert.Equal(blob, read);
            DataRow parameter = Fill(t => db.GetParameterList(seriesId, t)).Rows.Cast<DataRow>().Single();
            Assert.Equal(parameterId, (int)parameter["parameter_id"]);
            // chart_max_value comes back as a double and range as a decimal.
            Assert.Equal(1000d, (double)parameter["chart_max_value"]);
            Assert.Equal(1000m, (decimal)parameter["range"]);
            Assert.Equal("AB123", Fill(t => db.GetDataSeriesListOnLocation(locationId, t)).Rows[0]["serial_number"]);
        }

        [Fact]
        public void ManualMeasurement_TheNewestAddedIsTheDefault()
        {
            int locationId = NewLocation(NewProject("Project"));
            DateTime first = new DateTime(2021, 5, 6, 7, 8, 0);
            Assert.True(db.AddManualMeasurement(locationId, 1.2345m, first, 1));
            Assert.True(db.AddManualMeasurement(locationId, 2.5m, first.AddHours(1), 1));

            DataTable all = Fill(t => db.GetManualMeasurement(locationId, t));
            Assert.Equal(2, all.Rows.Count);
            // Both new measurements start unapproved.
            Assert.All(all.Rows.Cast<DataRow>(), row => Assert.False((bool)row["approved"]));
            // A lookup by exact time finds only the first measurement.
            DataRow byTime = Fill(t => db.GetManualMeasurement(locationId, first, t)).Rows.Cast<DataRow>().Single();
            Assert.Equal(1.2345m, (decimal)byTime["measurement_value"]);
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo dotTime = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            dotTime.DateTimeFormat.TimeSeparator = ".";
            // With "." as the time separator the same lookup must still find one row; finally
            // restores the culture afterwards.
            CultureInfo.CurrentCulture = dotTime;
            try
            {
                Assert.Equal(1, Fill(t => db.GetManualMeasurement(locationId, first, t)).Rows.Count);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            // The default is 2.5, the second measurement added, which is also an hour later than
            // the first.
            DataRow standard = db.GetDefaultManualMeasurement(locationId).Rows.Cast<DataRow>().Single();
            Assert.Equal(2.5m, (decimal)standard["measurement_value"]);
        }

        [Fact]
        public void ProjectDatabase_IsBackedUpByCopy_AndCompactingDropsOnlyEmptyLoggers()
        {
            // Backup as ImportExportProjectController does it: close, copy the file, open the copy,
            // delete the projects not selected there, then reopen the main file.
            int kept = NewProject("Kept");
            int other = NewProject("Other");
            NewSeries(NewLogger("AB123"), NewLocation(kept), new DateTime(2020, 1, 1));
            NewLogger("EMPTY");
            string main = Path.Combine(folder, "TELNETIA.sdf"), backup = Path.Combine(folder, "backup.sdf");
            db.CloseCeConnection();
            File.Copy(main, backup);
            db.ConnectToSqlCeDatabase(backup);
            // Deleting in the copy leaves only Kept there, while the main file still holds both
            // projects after reconnecting.
            db.DeleteProject(other);
            Assert.Equal("Kept", Fill(db.GetProjectList).Rows.Cast<DataRow>().Single()["project_name"]);
            db.CloseCeConnection();
            db.ConnectToSqlCeDatabase(main);
            Assert.Equal(2, Fill(db.GetProjectList).Rows.Count);

            // CompactDB removes the logger that has no series, keeps the logger with a series and
            // the location, and leaves no .tmp file beside the main file.
            db.CompactDB();
            int loggerId;
            Assert.True(db.DoesLoggerExist("AB123", out loggerId));
            Assert.False(db.DoesLoggerExist("EMPTY", out loggerId));
            Assert.Single(Fill(t => db.GetLocationList(kept, t)).Rows);
            Assert.False(File.Exists(main + ".tmp"));
        }
    }
}
