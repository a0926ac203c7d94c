/*
 * Checks controller rules against a fresh database. Export file names must follow the project's
 * name format. Logger settings must keep the newest date unless a download overrides it. Deleting
 * a project must remove its locations and leave nothing loaded.
 */
using System;
using System.Data;
using DiverOffice.BL;
using DiverOffice.DB;
using Xunit;

namespace DiverOffice.Tests.Part007
{
    [Collection("Database")]
    public class ControllerRuleTests : BLDatabase
    {
        [Fact]
        public void ExportFileName_FollowsTheProjectsNameFormatAndMarksCompensatedData()
        {
            ProjectController pc = ProjectController.Instance;
            // With the default format the name is the location and serial joined by an underscore,
            // with _compensated added for compensated data.
            Assert.Equal("well_A1234", pc.GetExportFileName("well", "A1234", false));
            Assert.Equal("well_A1234_compensated", pc.GetExportFileName("well", "A1234", true));
            pc.TempProject.FileNameFormatID1 = 1;
            pc.TempProject.FileNameFormatID2 = 4;
            pc.TempProject.FileNameFormatID3 = 2;
            pc.TempProject.ProjectTimeType = ProjectTimeType.UTC;
            // With these three format IDs and UTC time, the name becomes the serial and today's
            // UTC date, without the location.
            Assert.Equal("A1234_" + DateTime.UtcNow.ToString("yyyyMMdd"), pc.GetExportFileName("well", "A1234", false));
        }

        [Fact]
        public void LoggerSettings_AnOlderImportDoesNotOverwriteButADownloadDoes()
        {
            IDataDB db = DataDBController.GetInstance().IDataDB;
            int loggerID;
            db.AddLogger(out loggerID, 14, "A1234");
            int locationID = LocationController.GetInstance().AddNewLocation(new Location("well f", false)).ID;
            // Only the two dates change between calls, so the stored row can be compared by date
            // alone.
            Func<DateTime, LocationLoggerSettings> settings = lastUpdate => new LocationLoggerSettings("A1234", 14, locationID, loggerID,
                lastUpdate, "H01", "T", 0, "m", 1000, "cmH2O", 0, "", "", "1.0", lastUpdate, 100);
            Func<DateTime> stored = () => Convert.ToDateTime(db.GetLocationLoggerSettingsByLocation(locationID).Rows[0]["date_time_last_update"]);
            LocationController lc = LocationController.GetInstance();

            lc.UpdateLocationLoggerSettings(settings(new DateTime(2024, 5, 1)), false);
            // An import (false) dated April does not replace the May row already stored.
            lc.UpdateLocationLoggerSettings(settings(new DateTime(2024, 4, 1)), false);
            Assert.Equal(new DateTime(2024, 5, 1), stored());
            // A download (true) replaces it even with an older date, and the location still has
            // one settings row.
            lc.UpdateLocationLoggerSettings(settings(new DateTime(2024, 3, 1)), true);
            Assert.Equal(new DateTime(2024, 3, 1), stored());
            Assert.Equal(1, db.GetLocationLoggerSettingsByLocation(locationID).Rows.Count);
        }

        [Fact]
        public void DeleteProject_RemovesItsLocationsAndNoLongerLoads()
        {
            ImportMon("well g", "..00-A1234  214", 1030, 1031);
            ProjectController pc = ProjectController.Instance;
            int projectID = pc.GetCurrentProjectID();
            Location well = LocationController.GetInstance().GetExistingLocation("well g");

            pc.DeleteProject(projectID);

            // Loading the deleted ID fails and leaves no current project, shown as -1.
            Assert.False(pc.LoadProject(projectID));
            Assert.Equal(-1, pc.GetCurrentProjectID());
            DataTable locations = new DataTable();
            DataDBController.GetInstance().IDataDB.GetLocationList(projectID, locations);
            Assert.Equal(0, locations.Rows.Count);
            Assert.Null(LocationController.GetInstance().GetLocation(well.ID));
        }
    }
}
