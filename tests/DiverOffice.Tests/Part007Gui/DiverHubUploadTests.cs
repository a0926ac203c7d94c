/*
 * Tests what the upload to a hub needs: which series qualify for upload, and the FTP helper calls.
 * A series imported from a DAT memory image keeps its file name and exact bytes and counts as
 * suitable, while a series imported from MON text does not. The FTP test runs a local server on a
 * free loopback port over a temporary root folder. It checks that folders are found, created and
 * listed, and that a wrong password is refused.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using DiverOffice.BL;
using DiverOffice.Tests.Part007;
using StandInServers;
using Xunit;

namespace DiverOffice.Tests.Part007Gui
{
    [Collection("Database")]
    public class DiverHubUploadTests : BLDatabase
    {
        /// <summary>
        /// Pads with NUL by default; "cm" at width 6 becomes c, m and four NUL bytes. PadRight
        /// never shortens, so a longer string keeps its full length.
        /// </summary>
        private static byte[] Ascii(string s, int width, char pad = '\0') => Encoding.ASCII.GetBytes(s.PadRight(width, pad));

        /// <summary>
        /// Nine fixed-width fields of 20, 10, 6, 10, 6, 10, 6, 10 and 6 bytes, 84 bytes per
        /// channel.
        /// </summary>
        private static byte[] Channel(string id, string reference, string unit, string range) =>
            new[] { Ascii(id, 20), Ascii(reference, 10), Ascii(unit, 6), Ascii(range, 10), Ascii(unit, 6), Ascii("0", 10), Ascii("", 6), Ascii("0", 10), Ascii("", 6) }.SelectMany(b => b).ToArray();

        /// <summary>
        /// A two-record Micro-Diver memory image, as the DAT import test writes it.
        /// </summary>
        private static byte[] DatFile() => new byte[] { 255, 255, 255 }
            .Concat(Ascii("WELL-7", 20, ' ')).Concat(Encoding.ASCII.GetBytes("D1511" + "12345" + "-0215 "))
            .Concat(Ascii("INSTR-1", 20, ' '))
            .Concat(Channel("PRESSURE", "400", "cm", "1750")).Concat(Channel("TEMPERATURE", "-20", "C", "100"))
            .Concat(Encoding.ASCII.GetBytes("00 00:10:00 0" + "T   " + "00:00:12 01/06/20" + "  " + "00:10:12 01/06/20"))
            .Concat(new byte[] { 0, 60, 100, 50, 0, 72, 100, 50, 0xFD }).ToArray();

        [Fact]
        public void ASeriesReadFromADatFile_IsSuitableAndHandsOnItsFile_AMonSeriesIsNot()
        {
            string file = Path.Combine(folder, "logger.DAT");
            // The image is written as raw bytes, and the file name is what the stored row must
            // keep.
            File.WriteAllBytes(file, DatFile());
            ImportingController.Instance.ValidateDataFiles(new[] { file });
            ImportingController.Instance.SaveDataFiles();
            int datSeries = ImportingController.Instance.LastDataSerieSaved;
            int monSeries = ImportMon("well a", "..00-A1234  214", 1030);
            DataController data = DataController.GetInstance();

            Assert.True(data.IsDataSerieSuitableForUpload(datSeries));
            System.Data.DataRow row = data.GetDatFiles(datSeries).Rows.Cast<System.Data.DataRow>().Single();
            Assert.Equal("logger.DAT", row["dat_filename"]);
            // The stored blob must equal the original image byte for byte.
            Assert.Equal(DatFile(), (byte[])row["dat"]);
            Assert.False(data.IsDataSerieSuitableForUpload(monSeries));

            System.Data.DataTable stored = new System.Data.DataTable();
            // The same row is read through the database layer directly, so the business-logic
            // result is checked against what the database holds.
            DiverOffice.DB.DataDBController.GetInstance().IDataDB.GetDatFiles(datSeries, stored);
            Assert.Equal("logger.DAT", stored.Rows.Cast<System.Data.DataRow>().Single()["dat_filename"]);
        }

        [Fact]
        public void FtpFolders_AreFoundMadeAndListed_AWrongPasswordIsRefused()
        {
            // Binding to port 0 lets the system choose a free port. The listener is stopped at
            // once so the FTP server can take that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string root = Path.Combine(folder, "ftp");
            // The root holds project1 with a DAT folder and one file, so there is an existing
            // folder, a missing one, and a listing to test.
            Directory.CreateDirectory(Path.Combine(root, "project1", "DAT"));
            File.WriteAllText(Path.Combine(root, "project1", "DAT", "old.DAT"), "x");
            new FtpServer(port, root, "user", "secret").Start();
            string url = "ftp://127.0.0.1:" + port + "/";
            bool exists;

            Utility.FtpDirectoryExists(url, "project1", "user", "secret", out exists);
            Assert.True(exists);
            // The folder is looked up inside project1, where EXTRA does not exist yet.
            Utility.FtpDirectoryExists(url + "project1", "EXTRA", "user", "secret", out exists);
            Assert.False(exists);
            Utility.FtpCreateDirectory(url + "project1", "EXTRA", "user", "secret");
            // The creation is checked on disk under the server root, not through FTP.
            Assert.True(Directory.Exists(Path.Combine(root, "project1", "EXTRA")));

            FtpWebResponse response = null;
            // The response is passed by reference and must be filled by the call, even though the
            // file names are returned separately.
            Assert.Equal(new[] { "old.DAT" }, Utility.GetFilesInFtpDirectory(url + "project1/DAT/", "user", "secret", ref response));
            Assert.NotNull(response);

            // A wrong password surfaces as a WebException whose FTP response carries the
            // NotLoggedIn status.
            WebException refused = Assert.Throws<WebException>(() => Utility.FtpDirectoryExists(url, "project1", "user", "wrong", out exists));
            Assert.Equal(FtpStatusCode.NotLoggedIn, ((FtpWebResponse)refused.Response).StatusCode);
        }
    }
}
