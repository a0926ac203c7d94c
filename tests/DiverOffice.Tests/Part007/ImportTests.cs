using System;
using System.Linq;
using DiverOffice.BL;
using Xunit;

namespace DiverOffice.Tests.Part007
{
    [Collection("Database")]
    public class ImportTests : BLDatabase
    {
        private static readonly DateTime start = new DateTime(2024, 3, 1, 10, 0, 0);

        private static double[] Values(LoggerParameter parameter)
        {
            return Enumerable.Range(0, parameter.Records.Count).Select(i => Math.Round(parameter.Records[i].CurrentValue, 3)).ToArray();
        }

        [Fact]
        public void ImportMonFile_StoresTheSeriesOnItsLocation()
        {
            AddPressurePart(14, 1000, 950);
            string file = WriteFile("well.MON", MonFile.Text("well a", "..00-A1234  214", start, 1030, 1031.5, 1032));
            ImportingController importing = ImportingController.Instance;
            importing.ValidateDataFiles(new[] { file });
            importing.RemoveWrongDataFiles();
            importing.SaveDataFiles();

            Location location = LocationController.GetInstance().GetExistingLocation("well a");
            Assert.NotNull(location);
            DataSeries series = DataController.GetInstance().GetDataSeries(importing.LastDataSerieSaved);
            Assert.Equal(location.ID, series.LocationInformation.ID);
            Assert.Equal("A1234", series.LoggerBasic.SerialNumber);
            LoggerParameter pressure = series.ParameterList.GetParameterByType(ParameterType.DiverPressure);
            Assert.Equal(new[] { 1030, 1031.5, 1032 }, Values(pressure));
            Assert.Equal(start.AddHours(2), pressure.Records.Keys.Last());
        }
    }
}
