/*
 * Tests importing monitoring-point settings from a semicolon-separated file in three steps: parse
 * into a table with message and status columns, map the parsed columns onto settings, and save
 * with a unit per column. The column map and the unit array are read by position, so each entry in
 * Units belongs to the ColumnMap entry at the same index. Mapping counts errors and warnings per
 * row. Whether unknown points are added, and turned into warnings rather than errors, depends on
 * the flag passed to mapping and saving. The save step returns a log with a summary and the names
 * of rows that were not imported.
 */
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using DiverOffice.BL;
using DiverOffice.Tests.Part007;
using Xunit;

namespace DiverOffice.Tests.Part007Gui
{
    [Collection("Database")]
    public class ImportLocationSettingsTests : BLDatabase
    {
        /// <summary>
        /// One progress-reporting worker is shared by every parse, map and save call in a test.
        /// </summary>
        private readonly BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };

        /// <summary>
        /// The column map and units as the import dialog hands them on: one parsed column per
        /// setting, the interval and instructions not imported.
        /// </summary>
        private static readonly string[] ColumnMap =
            { "Point", "Sequence", "Cable", "Casing", "Action", AppStrings.appDoNotImport, AppStrings.appDoNotImport, "MaxDiff", "MaxTime" };
        /// <summary>
        /// Cable length is read in cm and top of casing in m; the maximum difference and maximum
        /// time columns use m and Hour.
        /// </summary>
        private static readonly string[] Units = { null, null, "cm", "m", null, null, null, "m", "Hour" };

        private DataTable Parse()
        {
            // PB03 has a non-numeric sequence number and PB04 has only its name. Only PB04 fails
            // parsing; PB03 fails later, during mapping.
            string file = WriteFile("points.csv",
                "Point;Sequence;Cable;Casing;Action;MaxDiff;MaxTime\n" +
                "PB01;1;250;3.5;Read;0.05;1\n" +
                "PB02;2;120;2;STOP;0.1;0.5\n" +
                "PB03;x;100;1;Read;0.1;1\n" +
                "PB04\n");
            var import = new ImportLocationSettings();
            DataTable parsed = import.ReadAndParseFile(worker, file, true, 1, new[] { ";" }, false, 5);
            // Only PB04's short line counts as a parse error.
            Assert.Equal(1, import.NumErrorsAfterParsing);
            return parsed;
        }

        [Fact]
        public void ImportFromCsv_ParsesMapsAndSavesTheSettingsOfEachValidRow()
        {
            // Only PB01 exists beforehand, so PB02 and PB03 are unknown points.
            LocationController.GetInstance().AddNewLocation(new Location("PB01", false));
            DataTable parsed = Parse();
            // The parsed table puts the message and status columns first, then the file's headers,
            // then one column for fields that are not imported.
            Assert.Equal(new[] { "message", "status", "Point", "Sequence", "Cable", "Casing", "Action", "MaxDiff", "MaxTime", AppStrings.appDoNotImport },
                parsed.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new[] { "OK", "OK", "OK", "Error" }, parsed.Rows.Cast<DataRow>().Select(r => (string)r["message"]));

            var import = new ImportLocationSettings();
            DataTable mapped = import.MapImportDataToLocationSettings(worker, parsed, ColumnMap, true);
            // PB03's sequence number and PB04's short line are errors; PB02 is added (a warning).
            Assert.Equal(2, import.NumErrorsAfterMapping);
            Assert.Equal(1, import.NumWarningsAfterMapping);
            Assert.Equal("", mapped.Rows[0]["message"]);
            Assert.Equal(AppStrings.appMsgErrLocationMissing, mapped.Rows[1]["message"]);
            Assert.Contains(AppStrings.appMsgErrValue, (string)mapped.Rows[2]["message"]);
            // The cable length stays in the file's value, 250, as a decimal. The unit is only
            // applied on save.
            Assert.Equal(250m, mapped.Rows[0][DestinationMap.cablelength.ToString()]);
            Assert.Equal(1, mapped.Rows[0][DestinationMap.field_sequence_number.ToString()]);
            // The sample rate is DBNull because the interval column is mapped as not imported.
            Assert.Equal(System.DBNull.Value, mapped.Rows[0][DestinationMap.field_sample_rate.ToString()]);

            StringBuilder log = import.SaveLocationSettings(worker, mapped, Units, true, ColumnMap);

            LocationController locations = LocationController.GetInstance();
            Location pb01 = locations.GetExistingLocation("PB01");
            // 250 cm becomes 2.5 m on save, checked to six decimals.
            Assert.Equal(2.5, pb01.CableLength.Value, 6);
            Assert.Equal(3.5, pb01.TopOfCasing.Value, 6);
            // The action "Read" is stored in upper case as "READ".
            Assert.Equal("READ", locations.GetLocation(pb01.ID).DiverFieldActionDiver);
            Assert.True(locations.DoesLocationNameExist("PB02"));
            // PB02 was added with a warning, while PB03's error kept it from being created.
            Assert.False(locations.DoesLocationNameExist("PB03"));

            string text = log.ToString();
            Assert.Contains(AppStrings.appBuildLogSumary, text);
            Assert.Contains(AppStrings.appBuildLogDetails, text);
            // Two points are imported (PB01 and PB02) and two are not (PB03 and PB04).
            Assert.Contains(AppStrings.appImportManualMeasurementLogImported + "2" + AppStrings.appBuildLogMonitoringPoints, text);
            Assert.Contains(AppStrings.appImportManualMeasurementLogNotImported + "2" + AppStrings.appBuildLogMonitoringPoints, text);
            // Points that are not imported are listed by name with two leading spaces in the
            // detail part of the log.
            Assert.Contains("  PB03", text);
        }

        [Fact]
        public void ImportedIntervalAndAction_AreStoredAsTheFieldSettingsPanelReadsThem()
        {
            // These rows cover accepted and refused values: 15 and 30 are accepted intervals,
            // while "Program" as an action and 120 as an interval are refused.
            string file = WriteFile("field.csv", "Point;Interval;Action\nPB05;15;Read out\nPB06;30;STOP\nPB07;30;Program\nPB08;120;STOP\n");
            var import = new ImportLocationSettings();
            DataTable parsed = import.ReadAndParseFile(worker, file, true, 1, new[] { ";" }, false, 3);
            string no = AppStrings.appDoNotImport;
            // Index 4 is the action and index 5 the interval; every other column is skipped.
            string[] map = { "Point", no, no, no, "Action", "Interval", no, no, no };
            DataTable mapped = import.MapImportDataToLocationSettings(worker, parsed, map, true);
            // Each refused value is named after the error text, for example ": Program" for PB07.
            Assert.Equal(AppStrings.appMsgErrValue + ": Program", mapped.Rows[2]["message"]);
            Assert.Equal(AppStrings.appMsgErrValue + ": 120", mapped.Rows[3]["message"]);

            import.SaveLocationSettings(worker, mapped, new[] { null, null, null, null, null, "Minute", null, null, null }, true, map);
            Location pb05 = LocationController.GetInstance().GetExistingLocation("PB05");
            Location pb06 = LocationController.GetInstance().GetExistingLocation("PB06");
            // Intervals in minutes are stored as "M" plus the number: 15 gives M15. "Read out" is
            // stored as READ.
            Assert.Equal(new[] { "M15", "READ", "M30", "STOP" },
                new[] { pb05.DiverFieldSampleRate, pb05.DiverFieldActionDiver, pb06.DiverFieldSampleRate, pb06.DiverFieldActionDiver });
            // PB08 is not saved because its interval value was refused during mapping.
            Assert.False(LocationController.GetInstance().DoesLocationNameExist("PB08"));
        }

        [Fact]
        public void MapWithoutAddingPoints_MakesAnUnknownPointAnErrorThatIsNotSaved()
        {
            DataTable parsed = Parse();
            var import = new ImportLocationSettings();
            // With adding turned off, PB01 is also unknown, because this test does not create it.
            // All four rows become errors and none becomes a warning.
            DataTable mapped = import.MapImportDataToLocationSettings(worker, parsed, ColumnMap, false);
            Assert.Equal(4, import.NumErrorsAfterMapping);
            Assert.Equal(0, import.NumWarningsAfterMapping);

            import.SaveLocationSettings(worker, mapped, Units, false, ColumnMap);
            // Nothing is saved when every row has an error, so PB01 still does not exist.
            Assert.False(LocationController.GetInstance().DoesLocationNameExist("PB01"));
        }
    }
}
