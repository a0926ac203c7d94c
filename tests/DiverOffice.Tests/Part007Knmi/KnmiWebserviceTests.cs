/*
 * Tests the KNMI barometric download and save against a local HTTP server that StartServer
 * launches on a free port, serving hourly rows the test writes for two stations. The first test
 * imports one day and checks the stored records, the location created and the height correction;
 * it then asks for a range with no rows. The second test points at a port nothing listens on.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using DiverOffice.BL;
using DiverOffice.BL.KNMI;
using DiverOffice.Tests.Part007;
using StandInServers;
using Xunit;

namespace DiverOffice.Tests.Part007Knmi
{
    /// <summary>
    /// The KNMI barometric import as the import form calls it, against the stand-in KNMI service
    /// started here on hourly rows the test writes.
    /// </summary>
    [Collection("Database")]
    public class KnmiWebserviceTests : BLDatabase
    {
        /// <summary>
        /// Binding to port 0 lets the operating system pick an unused port; the listener is stopped
        /// again so the server, or nothing at all, can use that number.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private KnmiServer StartServer()
        {
            // De Bilt (260) and Leeuwarden (270), 1 to 3 January 2020; De Bilt's P is 10100 + HH,
            // and missing at 2 January 05 UT.
            string data = Path.Combine(folder, "knmi");
            Directory.CreateDirectory(data);
            var rows = new StringBuilder("# BRON: test\n# STN,YYYYMMDD,   HH,    P,    T\n#\n");
            foreach (int station in new[] { 260, 270 })
                for (int day = 1; day <= 3; day++)
                    for (int hour = 1; hour <= 24; hour++)
                        rows.AppendFormat("  {0},2020010{1},{2,5},{3,5},   45\n", station, day, hour, station == 260 && day == 2 && hour == 5 ? "" : (10100 + hour + (station - 260)).ToString());
            File.WriteAllText(Path.Combine(data, "uurgeg.txt"), rows.ToString());

            int port = FreePort();
            var server = new KnmiServer(port, data);
            server.Start();
            // The webservice reads its address from the KnmiUri setting, so this must be set
            // before the download; a UTC project keeps the stored times equal to the UT hours in
            // the file.
            ConfigurationManager.AppSettings["KnmiUri"] = "http://127.0.0.1:" + port + "/";
            ProjectController.Instance.TempProject.ProjectTimeType = ProjectTimeType.UTC;
            return server;
        }

        [Fact]
        public async Task GetAndSaveKnmiData_StoresTheStationsHoursAtTheElevation()
        {
            var server = StartServer();
            try
            {
                // Start and end are the same day, and 10 is the elevation in metres as a decimal.
                var (result, dataSeriesId, response) = await KnmiWebservice.GetAndSaveKnmiData(Station.deBilt, new DateTime(2020, 1, 2), new DateTime(2020, 1, 2), 10m);

                Assert.Equal(KnmiDownloadResult.DataImported, result);
                Assert.True(response.IsSuccessStatusCode);
                DataSeries series = DataController.GetInstance().GetDataSeries(dataSeriesId);
                LoggerRecordCollection records = series.ParameterList.GetFirstParameter().Records;
                // Hours 01 to 24 UT of 2 January, without the missing 05; 24 is 00:00 of the next day.
                Assert.Equal(23, records.Count);
                Assert.Equal(new DateTime(2020, 1, 2, 1, 0, 0), records.FirstKey);
                Assert.Equal(new DateTime(2020, 1, 3, 0, 0, 0), records.LastKey);
                // 1010.1 hPa at sea level, one cmH2O (0.980665 mbar) less at 10 m.
                Assert.Equal(1010.1 - 0.980665, records[0].CurrentValue, 3);
                // Saving creates a location named after the station, and it is marked as baro.
                Assert.True(LocationController.GetInstance().GetExistingLocation("KNMI De Bilt").IsBaro);

                // A 2021 range lies outside the 2020 rows, so nothing is imported and the series
                // ID comes back as -1.
                var (none, noId, _) = await KnmiWebservice.GetAndSaveKnmiData(Station.deBilt, new DateTime(2021, 1, 1), new DateTime(2021, 1, 2), 0m);
                Assert.Equal(KnmiDownloadResult.NoDataImported, none);
                Assert.Equal(-1, noId);
            }
            finally
            {
                // Stopped in finally so the server does not keep running when an assert fails.
                server.Stop();
            }
        }

        [Fact]
        public async Task GetAndSaveKnmiData_WithNothingListening_IsWebserviceUnReachable()
        {
            // FreePort releases the port it found, so requests to this address find nothing
            // listening.
            ConfigurationManager.AppSettings["KnmiUri"] = "http://127.0.0.1:" + FreePort() + "/";

            var (result, dataSeriesId, response) = await KnmiWebservice.GetAndSaveKnmiData(Station.deBilt, new DateTime(2020, 1, 2), new DateTime(2020, 1, 2), 0m);

            Assert.Equal(KnmiDownloadResult.WebserviceUnReachable, result);
            Assert.Equal(-1, dataSeriesId);
            // Even when the service cannot be reached a response object comes back, carrying a
            // non-empty reason phrase.
            Assert.False(string.IsNullOrEmpty(response.ReasonPhrase));
        }
    }
}
