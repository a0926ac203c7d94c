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
            project.ExportMON = project.ExportCSV = project.ExportNITG = project.ExportXLSX = true;
            project.ExportColumnsXLSX.AddRange(new[] { XlsxExportColumn.TimeStamp, XlsxExportColumn.Pressure });

            var result = DataController.GetInstance().ExportDataSeries(seriesID, new ExportSettings());

            Assert.True(result[ExportFileType.MON].ExportSuccessfully && result[ExportFileType.CSV].ExportSuccessfully
                && result[ExportFileType.XLSX].ExportSuccessfully && result[ExportFileType.NITG].ExportSuccessfully);
            string projectFolder = Path.Combine(folder, "projects", "project1");
            Func<string, string> exported = pattern => Directory.GetFiles(projectFolder, pattern, SearchOption.AllDirectories).Single();
            Assert.Equal("well b_A1234.MON", Path.GetFileName(exported("*.MON")));
            Assert.Contains("1031.5", File.ReadAllText(exported("*.MON")));
            Assert.Contains("1031.5", File.ReadAllText(exported("*.CSV")));
            Assert.Contains("well b;001;2024/03/01;11:00:00;1031;", File.ReadAllText(exported("*.NITG")));
            using (var package = new OfficeOpenXml.ExcelPackage(new FileInfo(exported("*.xlsx"))))
            {
                Assert.Equal(1031.5, Convert.ToDouble(package.Workbook.Worksheets[1].Cells["B3"].Value), 3);
            }
        }
    }
}
