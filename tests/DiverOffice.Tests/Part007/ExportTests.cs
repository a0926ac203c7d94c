/*
 * Imports MON data into a fresh project and exports it through the data controller, with the
 * format switches set on the project. It then opens the written files to check their names and
 * values. The second test builds a three-channel CTD file by editing the two-channel text and
 * checks the salinity column of the XLSX export.
 */
using System;
using System.IO;
using System.Linq;
using DiverOffice.BL;
using Xunit;

namespace DiverOffice.Tests.Part007
{
    [Collection("Database")]
    public class ExportTests : BLDatabase
    {
        [Fact]
        public void ExportSeries_WritesMonCsvXlsxAndNitgFilesInTheProjectFolder()
        {
            int seriesID = ImportMon("well b", "..00-A1234  214", 1030, 1031.5);
            Project project = ProjectController.Instance.TempProject;
            // The export reads these switches from the temporary project; the XLSX column list
            // puts time first and pressure second, in column B.
            project.ExportMON = project.ExportCSV = project.ExportNITG = project.ExportXLSX = true;
            project.ExportColumnsXLSX.AddRange(new[] { XlsxExportColumn.TimeStamp, XlsxExportColumn.Pressure });

            var result = DataController.GetInstance().ExportDataSeries(seriesID, new ExportSettings());

            Assert.True(result[ExportFileType.MON].ExportSuccessfully && result[ExportFileType.CSV].ExportSuccessfully
                && result[ExportFileType.XLSX].ExportSuccessfully && result[ExportFileType.NITG].ExportSuccessfully);
            string projectFolder = Path.Combine(folder, "projects", "project1");
            // Single fails unless exactly one file matches, with subfolders of the project folder
            // searched too.
            Func<string, string> exported = pattern => Directory.GetFiles(projectFolder, pattern, SearchOption.AllDirectories).Single();
            Assert.Equal("well b_A1234.MON", Path.GetFileName(exported("*.MON")));
            Assert.Contains("1031.5", File.ReadAllText(exported("*.MON")));
            Assert.Contains("1031.5", File.ReadAllText(exported("*.CSV")));
            // Only the leading fields are matched: location, 001, date, 11:00 and the whole number
            // 1031, where MON and CSV keep 1031.5.
            Assert.Contains("well b;001;2024/03/01;11:00:00;1031;", File.ReadAllText(exported("*.NITG")));
            using (var package = new OfficeOpenXml.ExcelPackage(new FileInfo(exported("*.xlsx"))))
            {
                // B3 holds the second record, 1031.5.
                Assert.Equal(1031.5, Convert.ToDouble(package.Workbook.Worksheets[1].Cells["B3"].Value), 3);
            }
        }

        [Fact]
        public void ExportXlsxSalinity_OfACtdSeriesWithASlightlyNegativeConductivity()
        {
            // A CTD-Diver MON file: the two-channel file with a third, conductivity channel.
            string channel3 = "[Channel 3{0}]\n  Identification      =CONDUCTIVITY\n  Reference level     =0.000 mS/cm\n  Range               =30.000 mS/cm\n";
            // Replace changes every occurrence, so every data line ending in "  10.000" gains a
            // conductivity of -0.010, and a channel 3 section goes in before both the series
            // settings and the data.
            string text = MonFile.Text("well g", "..00-C1234  317", new DateTime(2024, 3, 1, 10, 0, 0), 1030, 1031)
                .Replace("Number of channels  =2", "Number of channels  =3")
                .Replace("[Series settings]", string.Format(channel3, "") + "[Series settings]")
                .Replace("[Data]", string.Format(channel3, " from data header") + "[Data]")
                .Replace("  10.000\n", "  10.000  -0.010\n");
            string file = WriteFile("ctd.MON", text);
            ImportingController.Instance.ValidateDataFiles(new[] { file });
            ImportingController.Instance.SaveDataFiles();
            Project project = ProjectController.Instance.TempProject;
            project.ExportXLSX = true;
            project.ExportColumnsXLSX.AddRange(new[] { XlsxExportColumn.TimeStamp, XlsxExportColumn.Salinity });

            var result = DataController.GetInstance().ExportDataSeries(ImportingController.Instance.LastDataSerieSaved, new ExportSettings());

            Assert.True(result[ExportFileType.XLSX].ExportSuccessfully);
            string xlsx = Directory.GetFiles(Path.Combine(folder, "projects", "project1"), "*.xlsx", SearchOption.AllDirectories).Single();
            using (var package = new OfficeOpenXml.ExcelPackage(new FileInfo(xlsx)))
            {
                // B2 is the salinity of the first record, whose conductivity is negative; the test
                // expects 9.9E+100 there.
                Assert.Equal(9.9E+100, Convert.ToDouble(package.Workbook.Worksheets[1].Cells["B2"].Value));
            }
        }
    }
}
