/*
 * Tests the monitoring point screen's calculations that run without WPF: pressure comparison,
 * clock drift and their limits. It also tests the services the screen uses: project time, unit
 * conversion, building a LocationViewModel from a stored visit, and MON file export. Each test
 * builds a fresh ApplicationContext with a UTC project and cm/m export units. The screen is
 * created with only a ProjectTimeProvider, and every other dependency is passed as null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DiverField.Core.Domain;
using DiverField.Core.Extensions;
using DiverField.Core.Services;
using DiverField.WpfClient;
using DiverField.WpfClient.ViewModels;
using Xunit;

namespace DiverOffice.Tests.Part002
{
    /// <summary>
    /// The monitoring point screen's checks that run without WPF (loading data needs a WPF view, a
    /// reading unit and the graph's WPF styles), and the services it calls.
    /// </summary>
    public class MonitoringPointTests
    {
        /// <summary>
        /// A UTC project, so project time follows UtcNow, with pressure exported in cm and length
        /// in m.
        /// </summary>
        private static ApplicationContext Context() => new ApplicationContext
        {
            CurrentProject = new Project { ProjectTimeType = (int)DiverOffice.BL.ProjectTimeType.UTC },
            Settings = new AppSettings { PressureUnitExportName = "cm", LengthUnitExportName = "m" }
        };

        /// <summary>
        /// Only the time provider is real, so these tests may touch only members that need no other
        /// service.
        /// </summary>
        private static MonitoringPointViewModel Screen(ApplicationContext context) =>
            new MonitoringPointViewModel(context, null, null, null, null, null, new ProjectTimeProvider(context), null, null, null);

        [Fact]
        public void PressureComparisonTakesAirPressureFromDiverPressureAndChecksTheLimit()
        {
            var screen = Screen(Context());
            screen.PressureUnit = "cm";
            screen.CompareDiverToBarometricPressure = true;
            screen.DiverPressure = 1035.5554;
            screen.BarometricPressure = 1013.2;

            // 1035.5554 minus 1013.2 is 22.3554, which is shown as 22.355; the default allowed
            // difference is exceeded until it is raised to 22.4.
            Assert.Equal(22.355, screen.ManualMeasurementDifference);
            Assert.Equal("cmH2O", screen.DifferenceUnit);
            Assert.False(screen.IsManualMeasurementWithinAllowed);
            screen.ManualMeasurementAllowedDifference = 22.4;
            Assert.True(screen.IsManualMeasurementWithinAllowed);
            Assert.NotNull(screen.BarometricPressureTime);

            // Without a barometric pressure there is no difference, and the check fails instead of
            // passing.
            screen.BarometricPressure = null;
            Assert.Null(screen.ManualMeasurementDifference);
            Assert.False(screen.IsManualMeasurementWithinAllowed);
        }

        [Fact]
        public void TimeDifferenceShowsTheLoggerClockDriftWithItsSign()
        {
            var screen = Screen(Context());
            var now = new DateTime(2024, 3, 1, 12, 0, 0);
            screen.ProjectTime = now;
            screen.DiverTime = now.AddSeconds(-90);
            // A logger clock 90 s behind gives a negative sign and the format hh:mm:ss.
            Assert.Equal("-00:01:30", screen.TimeDifference);

            // A limit of 1.9 rejects this 90 s drift, and 2 accepts it.
            screen.MaxProjectTimeAndDiverTimeDifference = 1.9m;
            Assert.False(screen.IsTimeDifferenceWithinAllowed);
            screen.MaxProjectTimeAndDiverTimeDifference = 2m;
            Assert.True(screen.IsTimeDifferenceWithinAllowed);

            screen.DiverTime = now.Add(new TimeSpan(1, 2, 3, 4));
            // A drift ahead of project time has no sign, and whole days come before the time.
            Assert.Equal("1 02:03:04", screen.TimeDifference);
        }

        [Fact]
        public void ProjectTimeFollowsTheProjectsTimeType()
        {
            var context = Context();
            var provider = new ProjectTimeProvider(context);
            // With a UTC project the time is within a minute of UtcNow, and without a project
            // there is no time at all.
            Assert.True((DateTime.UtcNow - provider.GetCurrentProjectTime().Value).Duration() < TimeSpan.FromMinutes(1));
            context.CurrentProject = null;
            Assert.Null(provider.GetCurrentProjectTime());
        }

        [Fact]
        public void ValuesAreConvertedToTheApplicationUnits()
        {
            // 150 cm becomes 1.5 m and 1.5 mS/cm becomes 1500 uS/cm, compared to 6 decimals; a
            // null value stays null.
            Assert.Equal(1.5, ((double?)150).GetConvertedUnit("cm", "m", DiverOffice.BL.ParameterType.Pressure).Value, 6);
            Assert.Equal(1500, ((double?)1.5).GetConvertedUnit("mS/cm", "uS/cm", DiverOffice.BL.ParameterType.Conductivity).Value, 6);
            Assert.Null(((double?)null).GetConvertedUnit("cm", "m", DiverOffice.BL.ParameterType.Pressure));
        }

        [Fact]
        public void StoredVisitFillsTheLocationViewModel()
        {
            var location = new Location
            {
                Id = 7, Name = "WELL 1", FieldActionDiver = "RestartDiver",
                LastManualMeasurement = new ManualMeasurement { CableLength = 10, DiverPressure = 1035.5, RealTimeTime = new RealTimeTime { IsProcessed = true } }
            };
            // The stored FieldActionDiver text is turned into the matching ActionsEnum value, and
            // the pressure unit comes from the settings' cm.
            var model = LocationViewModel.FromLocation(location, Context(), null);
            Assert.Equal(DiverField.WpfClient.Enums.ActionsEnum.RestartDiver, model.ActionDiver);
            Assert.Equal("cm", model.ParameterPressureUnit);
            Assert.Equal(10, model.CableLength);
            Assert.True(model.IsProcessed);
            location.FieldActionDiver = null;
            // A stored action of null gives ActionsEnum.None.
            Assert.Equal(DiverField.WpfClient.Enums.ActionsEnum.None, LocationViewModel.FromLocation(location, Context(), null).ActionDiver);
        }

        [Fact]
        public void DownloadedSeriesIsExportedAsMonFile()
        {
            // A unique temporary project folder, deleted in finally even when an assertion fails.
            string folder = Path.Combine(Path.GetTempPath(), "mon" + Guid.NewGuid().ToString("N"));
            var t0 = new DateTime(2024, 3, 1, 12, 0, 0);
            var series = new DataSeries
            {
                Parameters = new List<Parameter>
                {
                    new Parameter { ParameterTypeId = 1, ParameterUnit = "cm", DataPoints = { new DataPoint { ParameterTime = t0, ParameterValue = 1035.5 }, new DataPoint { ParameterTime = t0.AddMinutes(10), ParameterValue = 1036 } } },
                    new Parameter { ParameterTypeId = 2, ParameterUnit = "C", DataPoints = { new DataPoint { ParameterTime = t0, ParameterValue = 9.25 } } }
                }
            };
            try
            {
                string file = new MonSerializationService().Export(series, new Location { Name = "WELL 1" }, new DiverOffice.BL.Logger { SerialNumber = "AB123" },
                    new Project { ProjectFolder = folder }, new AppSettings());
                // The file name starts with the location name, then the logger serial number, each
                // followed by an underscore.
                Assert.StartsWith("WELL 1_AB123_", Path.GetFileName(file));
                string[] lines = File.ReadAllLines(file);
                int data = Array.IndexOf(lines, "[Data]");
                // The line after [Data] holds the row count, 2.
                Assert.Equal("2", lines[data + 1]);
                // Each row holds the time as yyyy/MM/dd HH:mm:ss and then one value per channel,
                // with 3 decimals, right-aligned to 12 characters.
                Assert.Equal("2024/03/01 12:00:00    1035.500       9.250", lines[data + 2]);
                // The second time has only a pressure value, so the temperature column is left out
                // of that row.
                Assert.Equal("2024/03/01 12:10:00    1036.000", lines[data + 3].TrimEnd());
                Assert.Contains("[Channel 2]", lines);
            }
            finally
            {
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }
    }
}
