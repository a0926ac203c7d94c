/*
 * Tests the data operations the GUI performs on imported series: flagging and restoring records,
 * merging series across or within locations, comparing compensation methods, and keeping unit
 * choices. Each test imports MON text from MonFile through the importing controller and works on
 * the returned series ID through DataController. Results are read back from the database rather
 * than from the objects that were edited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DiverOffice.BL;
using DiverOffice.Tests.Part007;
using Xunit;

namespace DiverOffice.Tests.Part007Gui
{
    [Collection("Database")]
    public class DataTests : BLDatabase
    {
        /// <summary>
        /// Every series starts from this time; merge tests shift later imports by whole hours so
        /// their records do not overlap.
        /// </summary>
        private static readonly DateTime start = new DateTime(2024, 3, 1, 10, 0, 0);

        /// <summary>
        /// Progress that records each report at once (Progress&lt;T&gt; posts them later).
        /// </summary>
        private class Reports : IProgress<TaskProgressReport>
        {
            public readonly List<TaskProgressReport> All = new List<TaskProgressReport>();

            public void Report(TaskProgressReport value)
            {
                All.Add(value);
            }
        }

        /// <summary>
        /// Writes a MON file for the location and imports it. Returns the ID of the series just
        /// saved. The start hour is part of the file name, so two imports for the same location get
        /// different files.
        /// </summary>
        private int Import(string location, DateTime first, params double[] pressures)
        {
            // The serial information string is the one the merge test later expects to find as
            // serial number "A1234".
            string file = WriteFile(location + first.Hour + ".MON", MonFile.Text(location, "..00-A1234  214", first, pressures));
            ImportingController.Instance.ValidateDataFiles(new[] { file });
            ImportingController.Instance.SaveDataFiles();
            return ImportingController.Instance.LastDataSerieSaved;
        }

        private static double[] Pressures(DataSeries series)
        {
            LoggerParameter pressure = series.ParameterList.GetParameterByType(ParameterType.DiverPressure);
            // Values are rounded to three decimals so stored pressures can be compared exactly
            // after unit conversions.
            return Enumerable.Range(0, pressure.Records.Count).Select(i => Math.Round(pressure.Records[i].CurrentValue, 3)).ToArray();
        }

        private static IEnumerable<LoggerParameter> Parameters(DataSeries series)
        {
            // Yields the parameters one by one so the list can be passed to Assert.All as an
            // IEnumerable.
            foreach (LoggerParameter parameter in series.ParameterList)
            {
                yield return parameter;
            }
        }

        [Fact]
        public void DeleteAndRecoverRecordsInTheDataView_StoresOnlyTheFlag()
        {
            int id = Import("well a", start, 1030, 1031, 1032);
            DataController data = DataController.GetInstance();
            // start plus one hour is the middle record of the three imported.
            DateTime selected = start.AddHours(1);

            // As the data view does: the series in GUI units, the selected time flagged in every parameter.
            DataSeries shown = data.ConvertDataSeriesIntoGuiUnits(data.GetDataSeries(id));
            foreach (LoggerParameter parameter in shown.ParameterList)
            {
                // The flag is set on the same time in every parameter, as the data view does for
                // one selected row.
                parameter.Records[selected].Deleted = true;
            }
            data.UpdateDataSeries(shown);

            DataSeries stored = data.GetDataSeriesForExport(id);
            Assert.All(Parameters(stored), p => Assert.True(p.Records[selected].Deleted));
            Assert.All(Parameters(stored), p => Assert.False(p.Records[start].Deleted));
            // The values keep their stored units even though the series was saved from GUI units.
            // Only the Deleted flag is written back.
            Assert.Equal(new[] { 1030, 1031, 1032.0 }, Pressures(stored));

            foreach (LoggerParameter parameter in shown.ParameterList)
            {
                parameter.Records[selected].Deleted = false;
            }
            data.UpdateDataSeries(shown);
            // Clearing the flag and saving again restores the record in every parameter.
            Assert.All(Parameters(data.GetDataSeriesForExport(id)), p => Assert.False(p.Records[selected].Deleted));
        }

        [Fact]
        public void DragASeriesOntoAnotherLocation_MergesItIntoThatLocationsSeries()
        {
            Import("well a", start, 1030, 1031);
            // well b starts five hours later, so its records at 15:00 and 16:00 follow well a's
            // records at 10:00 and 11:00 without overlap.
            int moved = Import("well b", start.AddHours(5), 1040, 1041);
            DataController data = DataController.GetInstance();
            Location target = LocationController.GetInstance().GetExistingLocation("well a");
            Location source = LocationController.GetInstance().GetExistingLocation("well b");

            int merged = data.MergeDataSeriesIntoOtherDataSeries(target.ID, moved, false);
            // The merge copies the moved series into the target, so the source series is deleted
            // separately, as the drag in the GUI does.
            data.DeleteDataSeries(moved);

            Assert.Equal(1, data.CountDataSeriesForLocation(target.ID));
            Assert.Equal(0, data.CountDataSeriesForLocation(source.ID));
            Assert.Equal((target.ID, "well a"), data.GetLocationIdAndNameFromDataSeries(merged));
            // The merged series holds both record sets in time order: 1030, 1031, then 1040, 1041.
            Assert.Equal(new[] { 1030, 1031, 1040, 1041.0 }, Pressures(data.GetDataSeries(merged)));
        }

        [Fact]
        public void DragAnUncompensatedSeriesOntoACompensatedOne_KeepsTheTargetsMethodAndDiver()
        {
            int own = Import("well e", start.AddHours(5), 1040, 1041);
            System.Text.StringBuilder log;
            // The target series is compensated first, using a constant barometric value of 1010
            // and the water-column-above-diver method.
            Assert.True(new BarometerCompensationController().DoCompensation(new[] { own }, 1010,
                BarometricCompensationMethod.WaterColumnAboveDiver, BarometerSource.ConstantValue, out log));
            // The series being dragged comes from a different diver serial and has no
            // compensation.
            int moved = ImportMon("well f", "..00-B5678  214", 1030, 1031);
            DataController data = DataController.GetInstance();
            Location target = LocationController.GetInstance().GetExistingLocation("well e");

            int merged = data.MergeDataSeriesIntoOtherDataSeries(target.ID, moved, false);

            // After the merge, the series keeps the target's compensation method.
            Assert.Equal(BarometricCompensationMethod.WaterColumnAboveDiver, data.GetBarometricCompensationMethod(merged));
            Assert.Equal("A1234", data.GetDataSeriesWithoutDataPoints(merged).LoggerBasic.SerialNumber);
            // The location's logger settings keep the target's serial number, not the moved
            // diver's.
            Assert.Equal("A1234", LocationController.GetInstance().GetLocation(target.ID).LoggerSettings.SerialNumber);
        }

        [Fact]
        public void MergeTheSeriesOfALocation_LeavesOneSeriesAndReportsTheSeriesDone()
        {
            Import("well c", start, 1030, 1031);
            // The second series starts five hours after the first, so the merge cannot find
            // duplicate times to remove.
            Import("well c", start.AddHours(5), 1040);
            DataController data = DataController.GetInstance();
            Location location = LocationController.GetInstance().GetExistingLocation("well c");
            Reports progress = new Reports();
            int done = 0;

            // done is passed by reference and incremented per location handled; the test expects
            // it to go from 0 to 1.
            data.MergeAndRemoveDuplicatedDataByLocation(location, false, progress, 1, ref done);

            Assert.Equal(1, done);
            // The last progress report must reach 100 percent. Reports records each report at
            // once, so this is the final value the call sent.
            Assert.Equal(100, progress.All.Last().Percentage);
            Assert.Equal(1, data.CountDataSeriesForLocation(location.ID));
            // The first cell of the returned table holds the remaining series ID as text.
            int merged = int.Parse(data.GetDataSeriesOnLocation(location.ID)[0, 0]);
            Assert.Equal(new[] { 1030, 1031, 1040.0 }, Pressures(data.GetDataSeries(merged)));
        }

        [Fact]
        public void UncompensatedSeries_HasNoMethodAndMergesWithAnyMethod()
        {
            int id = Import("well d", start, 1030);

            BarometricCompensationMethod method = DataController.GetInstance().GetBarometricCompensationMethod(id);

            Assert.Equal(BarometricCompensationMethod.None, method);
            // An uncompensated series (method None) can merge with any method, while two different
            // real methods cannot.
            Assert.True(BarometricCompensationHelper.BaroCompMethodsCompatibleForMerging(method, BarometricCompensationMethod.WaterColumnAboveDiver));
            Assert.False(BarometricCompensationHelper.BaroCompMethodsCompatibleForMerging(BarometricCompensationMethod.WaterColumnAboveDiver, BarometricCompensationMethod.DepthToWater));
        }

        [Fact]
        public void SaveUnitsFromTheUnitsForm_KeepsThemForTheNextStart()
        {
            ApplicationUnitSelections current = ApplicationUnitController.GetInstance().CurrentApplicationUnits;
            int pressure = current.DiverPressureUnit.UnitID, temperature = current.TemperatureUnit.UnitID;
            int conductivity = current.ConductivityUnit.UnitID, altitude = current.AltitudeUnit.UnitID;
            // The length unit is switched between IDs 3 and 2, so it always differs from the
            // current one. A current 3 gives 2; anything else gives 3.
            int length = current.LengthUnit.UnitID == 3 ? 2 : 3;

            // Only the length differs from the current selection, so the change must be detected
            // before saving.
            Assert.True(ApplicationUnitController.GetInstance().AreApplicationUnitsChanged(length, pressure, temperature, conductivity, altitude));
            ApplicationUnitController.GetInstance().SaveApplicationUnits(length, pressure, temperature, conductivity, altitude);

            // A new start: the business logic and the database are opened again.
            Utility.DisposeAll();
            // The same folder is reopened, so the units must come from the saved database.
            DiverOffice.Tests.Part008.TempDatabase.Open(folder);
            Assert.Equal(length, ApplicationUnitController.GetInstance().CurrentApplicationUnits.LengthUnit.UnitID);
            // After the restart the same selection counts as unchanged, which shows every unit was
            // saved.
            Assert.False(ApplicationUnitController.GetInstance().AreApplicationUnitsChanged(length, pressure, temperature, conductivity, altitude));
        }
    }
}
