using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using DiverOffice.BL;
using DiverOffice.Gui;
using DiverOffice.Tests.Part007;
using Xunit;

namespace DiverOffice.Tests.Part003Jobs
{
    /// <summary>
    /// Monitoring points through the calls FormMainWindow makes: dragging a series to another point,
    /// the export of Diver settings per point, and the "Set as baro for all" item that needs a licence.
    /// </summary>
    [Collection("Database")]
    public class MonitoringPointsTests : BLDatabase
    {
        /// <summary>
        /// TreeViewBrowser_DragDrop merges when the project's option reads Auto,
        /// otherwise moves the series, and then lets DataController go.
        /// </summary>
        [Fact]
        public void DropASeries_MergesUnderTheAutoOption_AndTheDatabaseStaysOpenAfterTheMove()
        {
            int moved = ImportMon("well b", "..00-A1234  214", 1030, 1031);
            Location target = LocationController.GetInstance().AddNewLocation(new Location("well a", false));
            ProjectController projects = ProjectController.Instance;
            Assert.NotEqual(MergeTimeSeries.Auto, projects.GetMergeTimeSeriesOption());
            projects.TempProject.MergeTimeSeriesOption = MergeTimeSeries.Auto;
            Assert.Equal(MergeTimeSeries.Auto, projects.GetMergeTimeSeriesOption());

            Assert.True(DataController.GetInstance().ChangeDataSeriesLocation(target.ID, moved));
            DataController.DisposeInstanceIfExists();

            Assert.Equal((target.ID, "well a"), DataController.GetInstance().GetLocationIdAndNameFromDataSeries(moved));
            Assert.Equal(1, projects.GetProjectList().Rows.Count);
        }

        /// <summary>
        /// Export > Diver settings [Lic]: the handler's calls, one row per monitoring point; a point
        /// without a Diver keeps only its name and the last download time.
        /// </summary>
        [Fact]
        public void ExportDiverSettings_WritesOneRowPerPointWithItsDiver()
        {
            ImportMon("well c", "..00-A1234  214", 1030);
            LocationController locations = LocationController.GetInstance();
            locations.AddNewLocation(new Location("well d", false));
            var points = locations.AllLocationsInCurrentProject.ToList();
            var settings = points.Select(l => { LocationLoggerSettings s = locations.GetLocationLoggerSettings(l.ID); s.LocationId = l.ID; return s; }).ToList();
            string file = Path.Combine(folder, "diver settings.csv");

            ExportLoggerSettings.WriteDiverSettingsPerLocation(points, settings, file);

            string[] lines = File.ReadAllLines(file, Encoding.Unicode);
            Assert.Equal(3, lines.Length);
            Assert.Contains(lines, l => l.StartsWith("well d,,,,,,,"));
            Assert.Contains(lines, l => l.StartsWith("well c,") && l.Contains("A1234"));
        }

        /// <summary>
        /// "Set as baro for all" is switched on only by the licence; without one it stays hidden.
        /// </summary>
        [Fact]
        public void SetAsBaroForAll_IsHiddenWithoutALicence()
        {
            Assert.Null(ApplicationController.License);
            Assert.Equal(false, new ComponentResourceManager(typeof(FormMainWindow)).GetObject("setAsBaroForAllToolStripMenuItem.Visible"));
        }
    }
}
