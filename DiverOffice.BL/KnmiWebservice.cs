using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace DiverOffice.BL.KNMI
{
    /// <summary>
    /// Downloads a station's hourly air pressure from KNMI's hourly-data service (address in the
    /// KnmiUri setting) and stores it as a barometric series.
    /// </summary>
    public static class KnmiWebservice
    {
        private static readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// Asks for every hour of the days from startDate to endDate. KNMI gives the pressure at
        /// sea level in 0.1 hPa at hour HH (1 to 24) UT; it is stored in mbar at the elevation
        /// above NAP (in m), in project time, on the location "KNMI station name".
        /// </summary>
        public static async Task<(KnmiDownloadResult, int, HttpResponseMessage)> GetAndSaveKnmiData(Station station, DateTime startDate, DateTime endDate, decimal elevationToNap)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, ConfigurationManager.AppSettings["KnmiUri"])
            {
                Content = new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "stns", ((int)station).ToString(CultureInfo.InvariantCulture) },
                    { "vars", "P" },
                    { "start", startDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "01" },
                    { "end", endDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "24" }
                })
            };

            HttpResponseMessage response;
            string answer;
            try
            {
                response = await httpClient.SendAsync(request);
                answer = response.IsSuccessStatusCode ? await response.Content.ReadAsStringAsync() : null;
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
            {
                var reason = e.GetBaseException().Message;
                return (KnmiDownloadResult.WebserviceUnReachable, -1, new HttpResponseMessage(HttpStatusCode.ServiceUnavailable) { ReasonPhrase = reason, RequestMessage = request });
            }

            if (answer == null)
            {
                return (KnmiDownloadResult.WebserviceUnReachable, -1, response);
            }

            // One cmH2O less for every 10 m of elevation, as Utility.ConvertPressureFromRelativeToAbsolute.
            double elevationCorrection = UnitConvertWrapper.ConvertPressureFromCMH2O(UnitConvertWrapper.ConvertLengthToCM((double)elevationToNap, "m") / 1000, "mbar");
            var projectTimeType = ProjectController.Instance.TempProject.ProjectTimeType;

            var table = new DataTable();
            table.Columns.Add("timestamp", typeof(DateTime));
            table.Columns.Add("pressure", typeof(double));
            foreach (var line in answer.Split('\n'))
            {
                // Lines starting with '#' are comments; a row is STN,YYYYMMDD,HH,P with P empty
                // where no value was measured.
                var fields = line.Split(',');
                if (line.TrimStart().StartsWith("#") || fields.Length < 4
                    || !DateTime.TryParseExact(fields[1].Trim(), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
                    || !int.TryParse(fields[2].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var hour)
                    || !int.TryParse(fields[3].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var pressure))
                {
                    continue;
                }

                table.Rows.Add(Utility.ConvertUtcToProjectTime(projectTimeType, date.AddHours(hour)), pressure / 10.0 - elevationCorrection);
            }

            if (table.Rows.Count == 0)
            {
                return (KnmiDownloadResult.NoDataImported, -1, response);
            }

            var importSetting = new BaroImportSetting { PressureType = "mbar", TemperatureType = "°C" };
            int dataSeriesId = ImportingController.Instance.SaveBaroData(table, 1, "KNMI " + station.GetDisplayName(), importSetting);
            return (KnmiDownloadResult.DataImported, dataSeriesId, response);
        }
    }
}
