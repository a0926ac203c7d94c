/*
 * Builds DataRows and DataTables shaped like LDM query results, turns them into series, manual
 * measurements and sampling methods with LdmDbMapper, and saves them with PersisteLDMData. The
 * saved data is then read back through the DiverOffice.BL controllers. SeriesRow gives each test a
 * base row that it changes before parsing, and Measurements supplies the readings. Because the
 * class is in the "Database" collection, its tests run one at a time alongside the other database
 * tests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DiverOffice.BL;
using DiverOffice.Tests.Part007;
using Telnetia.DiverOffice.LDM;
using Xunit;

namespace DiverOffice.Tests.Part010
{
    /// <summary>
    /// Telnetia.DiverOffice.LDM's LDM import without its Paradox tables (Jet OLE DB is Windows-only): rows shaped as
    /// LdmDataDb's queries return them are mapped by LdmDbMapper and saved by PersisteLDMData
    /// through DiverOffice.BL on a test database.
    /// </summary>
    [Collection("Database")]
    public class LdmImportTests : BLDatabase
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own mapper.
        /// </summary>
        private readonly LdmDbMapper mapper = new LdmDbMapper();

        /// <summary>
        /// Every timestamp in these rows is derived from this instant, so the assertions can be
        /// checked against it directly.
        /// </summary>
        private static readonly DateTime start = new DateTime(2008, 3, 1, 12, 0, 0);

        /// <summary>A row of LdmDataDb.GetLdmDataSeriesInformation: a 2-channel Diver (type 10) at PB-01.</summary>
        private static DataRow SeriesRow(string serial, int compensationStatus)
        {
            DataTable table = new DataTable();
            // The columns are typed as the mapper reads them: text columns are strings, type and
            // status numbers are ints, and ranges, coordinates and the *DTNum timestamps are
            // doubles.
            foreach (string column in new[] { "serieNr", "Barometer", "NivoEenheid", "BaroLocatieCode", "LocatieCode", "InstrumentNr",
                "IDkanaal1", "IDkanaal2", "IDkanaal3", "PeriodeEenheid", "BemonsterMethode" })
            {
                table.Columns.Add(column, typeof(string));
            }
            foreach (string column in new[] { "TypeNr", "PeriodeDuur", "CompStatusNr" })
            {
                table.Columns.Add(column, typeof(int));
            }
            // The *DTNum columns hold OLE Automation dates, so they are filled with ToOADate
            // values below.
            foreach (string column in new[] { "BereikNivo", "BereikKanaal3", "ConductTypeNr", "Hoogte", "Coordinaat1", "Coordinaat2",
                "ImportDTNum", "masternivo", "StartDTNum", "EindDTNum", "VariatiePerc" })
            {
                table.Columns.Add(column, typeof(double));
            }
            DataRow row = table.NewRow();
            row["serieNr"] = serial; row["Barometer"] = "N"; row["NivoEenheid"] = "cm"; row["BaroLocatieCode"] = "BARO-1";
            row["LocatieCode"] = "PB-01"; row["InstrumentNr"] = "1"; row["IDkanaal1"] = "PRESSURE"; row["IDkanaal2"] = "TEMPERATURE";
            row["PeriodeEenheid"] = "M"; row["BemonsterMethode"] = "T"; row["TypeNr"] = 10; row["PeriodeDuur"] = 15;
            row["CompStatusNr"] = compensationStatus; row["BereikNivo"] = 1000.0; row["Hoogte"] = 2.0; row["masternivo"] = 0.0;
            // The series runs from start to start+30 min, which covers the three readings at 0, 15
            // and 30 minutes from Measurements; the import time is one day later.
            row["ImportDTNum"] = start.AddDays(1).ToOADate(); row["StartDTNum"] = start.ToOADate();
            row["EindDTNum"] = start.AddMinutes(30).ToOADate();
            // The row stays attached to its table, so callers can overwrite single fields (TypeNr,
            // BemonsterMethode, LocatieCode) before they parse it.
            table.Rows.Add(row);
            return row;
        }

        /// <summary>Rows of LdmDataDb.GetLdmSelectedDataSerieMeasurements: three readings 15 minutes apart.</summary>
        private static DataTable Measurements()
        {
            DataTable table = new DataTable();
            table.Columns.Add("DTNumeriek", typeof(double));
            foreach (string column in new[] { "druk", "drukMetBaro", "Temperatuur", "kanaal3" })
            {
                table.Columns.Add(column, typeof(double));
            }
            for (int i = 0; i < 3; i++)
            {
                // Columns are DTNumeriek, druk, drukMetBaro, Temperatuur and kanaal3. For i=2 that
                // gives start+30 min, 1102, 102, 9.5 and no third-channel value.
                table.Rows.Add(start.AddMinutes(15 * i).ToOADate(), 1100.0 + i, 100.0 + i, 9.5, DBNull.Value);
            }
            return table;
        }

        [Fact]
        public void LdmSeries_IsMappedOntoNewLocations_AndSavedThroughTheBusinessLogic()
        {
            DataSeries series = mapper.ParseLdmDataSeriesInformation(SeriesRow("AB123", 3), Measurements());
            PersisteLDMData persist = new PersisteLDMData();
            // The series is saved between StartTransaction and Commit, and every read below
            // happens only after Commit.
            persist.StartTransaction();
            persist.SaveDataSeriesToDb(series);
            persist.Commit();

            LocationController locations = LocationController.GetInstance();
            Location well = locations.GetExistingLocation("PB-01");
            Location baro = locations.GetExistingLocation("BARO-1");
            Assert.True(baro.IsBaro);
            // The well is linked to the barometer location that the mapper created from
            // BaroLocatieCode "BARO-1".
            Assert.Equal(baro.ID, well.BaroLocationID);

            // The series is looked up by the ID on the mapped object, so the data is read back
            // from the database rather than from the parsed instance.
            DataSeries saved = DataController.GetInstance().GetDataSeries(series.DataSeriesID);
            Assert.Equal(well.ID, saved.LocationInformation.ID);
            // The expected 16-character serial information embeds the five-character serial
            // "AB123" from the row.
            Assert.Equal(".N00-AB123  210.", saved.Settings.SerialInformation);
            Assert.Equal(CompensationStatus.Compensated, saved.Settings.CompensationStatusID);
            var types = new List<ParameterType>();
            foreach (LoggerParameter parameter in saved.ParameterList) types.Add(parameter.ParameterType);
            // CompStatusNr 3 maps to Compensated. With type 10's two channels, this gives
            // pressure, temperature and then a compensated-pressure parameter.
            Assert.Equal(new List<ParameterType> { ParameterType.DiverPressure, ParameterType.Temperature, ParameterType.CompensatedPressure }, types);
            var pressures = new List<double>();
            foreach (LoggerRecord record in saved.ParameterList.GetFirstParameter().Records) pressures.Add(record.CurrentValue);
            // The first parameter's records are the druk column (1100, 1101, 1102), not
            // drukMetBaro.
            Assert.Equal(new[] { 1100.0, 1101.0, 1102.0 }, pressures);
        }

        [Fact]
        public void LdmOneChannelSeries_KeepsItsCompensatedPressure_WithoutATemperature()
        {
            DataRow row = SeriesRow("AB123", 3);
            row["TypeNr"] = 13; // a Flowman, a 1-channel type

            DataSeries series = mapper.ParseLdmDataSeriesInformation(row, Measurements());
            var types = new List<ParameterType>();
            foreach (LoggerParameter parameter in series.ParameterList) types.Add(parameter.ParameterType);
            // A one-channel type keeps the compensated-pressure parameter but has no Temperature
            // entry.
            Assert.Equal(new List<ParameterType> { ParameterType.Flowman, ParameterType.CompensatedPressure }, types);
        }

        [Fact]
        public void LdmEventBasedSeries_KeepsItsVariationInTheSampleMode()
        {
            DataRow row = SeriesRow("AB123", 3);
            row["BemonsterMethode"] = "L"; row["VariatiePerc"] = 0.5;

            // Method "L" with VariatiePerc 0.5 is expected to produce the sample mode "L005".
            Assert.Equal("L005", mapper.ParseLdmDataSeriesInformation(row, Measurements()).Settings.SampleMode);
        }

        [Fact]
        public void LdmManualMeasurement_GoesToTheImportedLocation_InTheApplicationLengthUnit()
        {
            // CompStatusNr 1 maps to Uncompensated. The series is also parsed before the
            // measurement rows, whose level the comment below ties to the series' unit.
            DataSeries series = mapper.ParseLdmDataSeriesInformation(SeriesRow("AB123", 1), Measurements());
            Assert.Equal(CompensationStatus.Uncompensated, series.Settings.CompensationStatusID);
            DataTable rows = new DataTable();
            rows.Columns.Add("LocatieCode", typeof(string));
            rows.Columns.Add("MasterLevel", typeof(double));
            rows.Columns.Add("MasterDate", typeof(DateTime));
            rows.Columns.Add("MasterTime", typeof(DateTime));
            // MasterTime carries only a time on the OLE Automation base date 1899-12-30. Combined
            // with MasterDate, 12:20 becomes start+20 min.
            rows.Rows.Add("PB-01", 150.0, start.Date, new DateTime(1899, 12, 30, 12, 20, 0));
            // This second row has a blank location code and is expected to parse to null.
            rows.Rows.Add(" ", 150.0, start.Date, new DateTime(1899, 12, 30, 12, 20, 0));

            // The level is in the series' unit (cm): converted to the application's length unit (m).
            ManualMeasurement measurement = mapper.ParseManualMeasurementInformation(rows.Rows[0]);
            new PersisteLDMData().SaveManualMeasurementsToDb(measurement);

            Assert.Null(mapper.ParseManualMeasurementInformation(rows.Rows[1]));
            int locationID = LocationController.GetInstance().GetExistingLocation("PB-01").ID;
            DataRow saved = ManualMeasurementController.GetInstance().GetManualMeasurement(locationID).Rows.Cast<DataRow>().Single();
            // 150 in cm is stored as 1.5 in metres.
            Assert.Equal(1.5m, Convert.ToDecimal(saved["measurement_value"]));
            Assert.Equal(start.AddMinutes(20), Convert.ToDateTime(saved["date_time"]));
        }

        [Fact]
        public void LdmUserDefinedSampleMethod_IsSavedWithItsClusters()
        {
            // Utility.DisposeAll leaves this one, which may still hold an earlier test's database.
            SamplingMethodController.DisposeInstanceIfExists();
            DataTable rows = new DataTable();
            foreach (string column in new[] { "Naam", "Waarde", "Description", "BaseSampleRate", "Unit", "Cluster" })
            {
                rows.Columns.Add(column, typeof(string));
            }
            // The trailing "\0" is part of the cluster text, as in the rows this test imitates.
            rows.Rows.Add("LD01", "Pumping test 1", "LDM method", "10", "S", "1*44*5*0*20*3*\0");

            SamplingMethod method = mapper.ParseSamplingMethodInformation(rows.Rows[0]);
            // Unit "S" and rate "10" are combined into the base sample rate "S10".
            Assert.Equal("S10", method.BaseSampleRate);
            // The cluster text is expected to give two clusters: 300 samples in the first and 3
            // intervals in the second.
            Assert.Equal(2, method.MethodClusters.Count);
            Assert.Equal(300, method.MethodClusters[0].NumberOfSamples);
            Assert.Equal(3, method.MethodClusters[1].NumberOfIntervals);
            // The method must be absent before the save so that the final assertion proves the
            // save added it.
            Assert.False(SamplingMethodController.GetInstance().DoesMethodExist("LD01"));
            new PersisteLDMData().SaveUserDefinedSampleMethodsToDb(method);

            Assert.True(SamplingMethodController.GetInstance().DoesMethodExist("LD01"));
        }

        [Fact]
        public void LdmRowsThatCantBeStored_AreRefusedBeforeAnyLocationIsMade()
        {
            DataRow noLocation = SeriesRow("AB123", 3);
            noLocation["LocatieCode"] = "";
            string error;
            Assert.False(mapper.CheckMandatoryFieldsAreFilled(noLocation, out error));
            // The error message begins with the name of the empty mandatory column.
            Assert.StartsWith("LocatieCode", error);

            // A serial number that doesn't fill the 16-character serial information.
            Assert.Throws<CustomBLException>(() => mapper.ParseLdmDataSeriesInformation(SeriesRow("AB1234", 3), Measurements()));
            // The rejected parse did not leave a PB-01 location behind.
            Assert.False(LocationController.GetInstance().DoesLocationNameExist("PB-01"));
        }
    }
}
