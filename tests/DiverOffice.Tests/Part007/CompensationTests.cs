/*
 * Imports MON series into a fresh database and compensates them three ways: against a barometric
 * series, against a constant, or from a manual measurement on a well with a cable length. Each
 * test then reads the compensated-pressure parameter back. The expected values are plain
 * differences of the imported pressures.
 */
using System;
using System.Linq;
using System.Text;
using DiverOffice.BL;
using Xunit;

namespace DiverOffice.Tests.Part007
{
    [Collection("Database")]
    public class CompensationTests : BLDatabase
    {
        private double[] Compensated(int seriesID)
        {
            // Rounding to 3 decimals keeps floating-point noise from breaking exact array
            // equality.
            LoggerParameter compensated = DataController.GetInstance().GetDataSeries(seriesID).ParameterList.GetParameterByType(ParameterType.CompensatedPressure);
            return Enumerable.Range(0, compensated.Records.Count).Select(i => Math.Round(compensated.Records[i].CurrentValue, 3)).ToArray();
        }

        [Fact]
        public void CompensateWithBaroSeries_SubtractsTheBaroPressureOfItsBaroLocation()
        {
            // Each ImportMon call writes a MON file, imports it and returns the new series ID; the
            // import creates the location under the given name.
            int baroSeries = ImportMon("baro", "BB00-B0001  214", 1000, 1001, 1002);
            int waterSeries = ImportMon("well c", "..00-A1234  214", 1030, 1041, 1052);
            LocationController locations = LocationController.GetInstance();
            Location well = locations.GetExistingLocation("well c");
            Assert.True(locations.GetExistingLocation("baro").IsBaro);
            well.BaroLocationID = locations.GetExistingLocation("baro").ID;
            locations.ModifyLocation(well);

            StringBuilder log;
            Assert.True(new BarometerCompensationController().DoCompensation(new[] { waterSeries }, 0,
                BarometricCompensationMethod.WaterColumnAboveDiver, BarometerSource.BarometricMonitoringPoint, out log));

            // Record by record, 1030 − 1000, 1041 − 1001 and 1052 − 1002 give 30, 40 and 50.
            Assert.Equal(new[] { 30.0, 40.0, 50.0 }, Compensated(waterSeries));
        }

        [Fact]
        public void CompensateWithConstant_SubtractsTheConstant()
        {
            int waterSeries = ImportMon("well d", "..00-A1234  214", 1030, 1041);

            StringBuilder log;
            Assert.True(new BarometerCompensationController().DoCompensation(new[] { waterSeries }, 1010,
                BarometricCompensationMethod.WaterColumnAboveDiver, BarometerSource.ConstantValue, out log));

            // 1030 − 1010 = 20 and 1041 − 1010 = 31.
            Assert.Equal(new[] { 20.0, 31.0 }, Compensated(waterSeries));
        }

        [Fact]
        public void CompensateWithConstant_FromTheManualMeasurementOfAWellWithACableLength()
        {
            int waterSeries = ImportMon("well f", "..00-A1234  214", 1030, 1041);
            LocationController locations = LocationController.GetInstance();
            Location well = locations.GetExistingLocation("well f");
            well.CableLength = new ValueUnit(5, "m");
            locations.ModifyLocation(well);
            // 2 m below the top of casing at the first record.
            DateTime measured = new DateTime(2024, 3, 1, 10, 0, 0);
            ManualMeasurementController manualMeasurements = ManualMeasurementController.GetInstance();
            Assert.True(manualMeasurements.SaveAndEditManualMeasurement(new ManualMeasurement { LocationID = well.ID, Value = 2, Date = measured, Time = measured, LengthUnitID = 1 }));
            // The saved measurement is made the well's default by reading its measurement_id back
            // from the first row.
            manualMeasurements.SetDefaultManualMeasurement((int)manualMeasurements.GetManualMeasurement(well.ID).Rows[0]["measurement_id"], well.ID);

            StringBuilder log;
            // The constant 1010 leaves columns of 20 and 31 cm, so the second record is 200 − 11 =
            // 189.
            Assert.True(new BarometerCompensationController().DoCompensation(new[] { waterSeries }, 1010,
                BarometricCompensationMethod.WaterLevelWithRespectToTopOfCasingBasedOnManualMeasurement, BarometerSource.ConstantValue, out log));

            // The column rose 11 cm after the measurement; the cable is 2 m plus the 20 cm column then.
            Assert.Equal(new[] { 200.0, 189.0 }, Compensated(waterSeries));
            Assert.Equal(2.2, locations.GetLocation(well.ID).CalculatedCableLength.Value, 6);
        }
    }
}
