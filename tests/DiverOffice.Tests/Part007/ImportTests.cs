/*
 * Imports generated MON files and a built DAT memory image through ImportingController, as the
 * import dialog does: ValidateDataFiles, then RemoveWrongDataFiles in the MON tests, then
 * SaveDataFiles, and the saved series is read back by LastDataSerieSaved. The checks cover the
 * location and serial, the pressure values and times, a dropped row with an extra value, a file
 * rejected for a malformed number, the bundled example files, and the channels read from a DAT
 * file.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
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
            // Rounds to 3 decimals so that small floating-point differences in the stored values
            // do not break exact comparisons.
            return Enumerable.Range(0, parameter.Records.Count).Select(i => Math.Round(parameter.Records[i].CurrentValue, 3)).ToArray();
        }

        [Fact]
        public void ImportMonFile_StoresTheSeriesOnItsLocation()
        {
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
            // Three records end two hours after the start, so they are one hour apart.
            Assert.Equal(start.AddHours(2), pressure.Records.Keys.Last());
        }

        [Fact]
        public void ImportMonFile_DropsADataRowWithAnExtraValue()
        {
            string text = MonFile.Text("well b", "..00-A1234  214", start, 1030, 1031.5, 1032);
            // Adds a third value to the second data row only; that row is dropped and the first
            // and third are kept.
            string file = WriteFile("well.MON", text.Replace("1031.500  10.000", "1031.500  10.000  5.000"));
            ImportingController importing = ImportingController.Instance;
            importing.ValidateDataFiles(new[] { file });
            importing.RemoveWrongDataFiles();
            importing.SaveDataFiles();

            DataSeries series = DataController.GetInstance().GetDataSeries(importing.LastDataSerieSaved);
            Assert.Equal(new[] { 1030, 1032.0 }, Values(series.ParameterList.GetParameterByType(ParameterType.DiverPressure)));
        }

        [Fact]
        public void ImportMonFile_WithAMalformedValue_IsReportedAsFailedAndNotSaved()
        {
            string text = MonFile.Text("well c", "..00-A1234  214", start, 1030, 1031.5, 1032);
            // Letter O in place of two zeros makes the number unreadable: the whole file is
            // rejected, no location is made, and the report names the file with the data error
            // message.
            string file = WriteFile("well.MON", text.Replace("1031.500", "1031.5OO"));
            ImportingController importing = ImportingController.Instance;
            importing.ValidateDataFiles(new[] { file });
            importing.RemoveWrongDataFiles();
            importing.SaveDataFiles();

            Assert.Null(LocationController.GetInstance().GetExistingLocation("well c"));
            Assert.Contains(file + " (" + AppStrings.appMsgMONFileDataError + ")", importing.GiveImportReport());
        }

        [Fact]
        public void ImportExampleData_StoresTheWellAndTheBaro()
        {
            // Goes from the test output folder up to the GUI project's Examples folder, so it
            // depends on how deep the build output lies.
            string examples = Path.Combine(Path.GetDirectoryName(typeof(ImportTests).Assembly.Location), "../../../../../DiverOffice.Gui/Examples");
            ImportingController importing = ImportingController.Instance;
            importing.ValidateDataFiles(Directory.GetFiles(examples, "*.MON"));
            importing.RemoveWrongDataFiles();
            importing.SaveDataFiles();

            foreach (string name in new[] { "Example baro", "Example well" })
            {
                Location location = LocationController.GetInstance().GetExistingLocation(name);
                Assert.Equal(name == "Example baro", location.IsBaro);
                // Each location's merged series must hold 72 pressure records.
                Assert.Equal(72, DataController.GetInstance().GetMergedDataSeriesOnLocation(location.ID)
                    .ParameterList.GetParameterByType(ParameterType.DiverPressure).Records.Count);
            }
        }

        /// <summary>
        /// Pads with zero bytes unless another pad is given; a string longer than width is not cut.
        /// </summary>
        private static byte[] Ascii(string s, int width, char pad = '\0') => Encoding.ASCII.GetBytes(s.PadRight(width, pad));

        /// <summary>
        /// A channel block of nine fixed-width ASCII fields, joined in this order.
        /// </summary>
        private static byte[] Channel(string id, string reference, string unit, string range) =>
            new[] { Ascii(id, 20), Ascii(reference, 10), Ascii(unit, 6), Ascii(range, 10), Ascii(unit, 6), Ascii("0", 10), Ascii("", 6), Ascii("0", 10), Ascii("", 6) }.SelectMany(b => b).ToArray();

        [Fact]
        public void ImportDatFile_StoresTheLoggerMemoryAsASeries()
        {
            // A two-channel Micro-Diver memory image: pressure 400..2150 cm (a seeded range),
            // temperature -20..80 C, two records ten minutes apart; values are base 250, low byte first.
            byte[] bytes = new byte[] { 255, 255, 255 }
                .Concat(Ascii("WELL-7", 20, ' ')).Concat(Encoding.ASCII.GetBytes("D1511" + "12345" + "-0215 "))
                .Concat(Ascii("INSTR-1", 20, ' '))
                .Concat(Channel("PRESSURE", "400", "cm", "1750")).Concat(Channel("TEMPERATURE", "-20", "C", "100"))
                .Concat(Encoding.ASCII.GetBytes("00 00:10:00 0" + "T   " + "00:00:12 01/06/20" + "  " + "00:10:12 01/06/20"))
                .Concat(new byte[] { 0, 60, 100, 50, 0, 72, 100, 50, 0xFD }).ToArray();
            string file = Path.Combine(folder, "logger.DAT");
            File.WriteAllBytes(file, bytes);

            ImportingController importing = ImportingController.Instance;
            importing.ValidateDataFiles(new[] { file });
            // RemoveWrongDataFiles is not called here, so the file must pass validation on its
            // own.
            importing.SaveDataFiles();

            DataSeries series = DataController.GetInstance().GetDataSeries(importing.LastDataSerieSaved);
            // The location is named from the WELL-7 text, and comes back lower-cased.
            Assert.Equal("well-7", series.LocationInformation.Name);
            Assert.Equal("12345", series.LoggerBasic.SerialNumber);
            LoggerParameter pressure = series.ParameterList.GetParameterByType(ParameterType.DiverPressure);
            Assert.Equal(new[] { 1275.0, 1450.0 }, Values(pressure));
            Assert.Equal(new[] { new DateTime(2020, 6, 1, 12, 0, 0), new DateTime(2020, 6, 1, 12, 10, 0) }, pressure.Records.Keys);
        }
    }
}
