/*
 * Tests manual measurements from file to database and back. A semicolon-separated file is read,
 * mapped onto point, date and value columns, saved with a unit, and written out again as CSV. The
 * other tests check that a malformed first row becomes an error row, and that a location can still
 * be saved after the manual measurement controller is used and disposed. Each test runs against
 * the database that BLDatabase provides.
 */
using System.ComponentModel;
using System.Data;
using System.IO;
using DiverOffice.BL;
using Xunit;

namespace DiverOffice.Tests.Part007
{
    [Collection("Database")]
    public class ManualMeasurementTests : BLDatabase
    {
        private const string DateFormat = "dd-MM-yyyy HH:mm:ss";

        [Fact]
        public void ImportAndExportManualMeasurements_RoundTripInTheApplicationLengthUnit()
        {
            // The header row plus two data rows give the three lines the export is later expected
            // to have.
            string file = WriteFile("manual.csv", "point;date;value\nwell e;01/02/2024 10:00:00;150\nwell e;02/02/2024 10:00:00;155.5\n");
            ImportManualMeasurement import = new ImportManualMeasurement();
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };
            DataTable read = import.ReadAndParseFile(worker, file, true, 1, new[] { ";" }, false, 3);
            DataTable mapped = import.MapImportDataToManualMeasurements(worker, read, new[] { "point", "date", "value" }, true, DateFormat);
            Assert.Equal(0, import.numErrorsAfterMapping);
            // The file's values are in cm (unit 2); the application unit of a new database is m.
            import.SaveManualMeasurements(mapped, 2, true, DateFormat);

            Location well = LocationController.GetInstance().GetExistingLocation("well e");
            // Both rows must be stored under the point named in the file, which is looked up by
            // name first.
            Assert.Equal(2, ManualMeasurementController.GetInstance().GetManualMeasurement(well.ID).Rows.Count);

            string csv = Path.Combine(folder, "export.csv");
            Assert.True(ExportManualMeasurement.WriteManualMeasurementsToCsvFile(new[] { well }, csv));
            string[] lines = File.ReadAllLines(csv);
            // The export is expected to hold one header line followed by one line per stored
            // measurement.
            Assert.Equal(3, lines.Length);
            // 155.5 cm divided by 100 gives 1.555 m. Commas are replaced with dots so the check
            // holds whatever decimal separator the culture writes.
            Assert.Contains("1.555", lines[2].Replace(',', '.'));
            Assert.StartsWith("well e", lines[1]);
        }

        [Fact]
        public void ReadAndParseFile_AMalformedFirstRowBecomesAnErrorRow()
        {
            // The text after the closing quote of the first field makes that row malformed, while
            // the second row stays well formed.
            string file = WriteFile("malformed.csv", "\"well e\"x;01/02/2024 10:00:00;150\nwell e;02/02/2024 10:00:00;155.5\n");
            ImportManualMeasurement import = new ImportManualMeasurement();
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };
            DataTable read = import.ReadAndParseFile(worker, file, false, 1, new[] { ";" }, true, 3);
            // The parser does not throw on the bad row; it marks the row by writing "Error" in its
            // first column.
            Assert.Equal("Error", read.Rows[0][0]);
        }

        [Fact]
        public void AfterTheManualMeasurementsPanel_APointIsStillLoadedAndSaved()
        {
            LocationController locations = LocationController.GetInstance();
            Location well = locations.AddNewLocation(new Location("well m", false) { TopOfCasing = new ValueUnit(1.5, "m") });
            // What the panel does when it has loaded a point's measurements.
            ManualMeasurementController manualMeasurementController = ManualMeasurementController.GetInstance();
            manualMeasurementController.ConvertValuesToApplicationUnits(manualMeasurementController.GetManualMeasurement(well.ID));
            // The controller is disposed as the panel does, so the steps below check that
            // locations still load and save afterwards.
            manualMeasurementController.Dispose();

            // The location is loaded fresh by ID, so the change goes through a read and a write
            // after the dispose.
            locations.ModifyLocationFromRegularToBaro(locations.GetLocation(well.ID));
            Assert.True(locations.GetLocation(well.ID).IsBaro);
        }
    }
}
