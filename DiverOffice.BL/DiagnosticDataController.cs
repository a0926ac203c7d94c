
namespace DiverOffice.BL
{
    /// <summary>
    /// Singleton wrapper that reads the logger's lifetime diagnostic block through the shared
    /// LoggerController instance.
    /// </summary>
    public class DiagnosticDataController
    {
        private static DiagnosticDataController diagnosticDataController;

        /// <summary>
        /// GetInstance
        /// </summary>
        public static DiagnosticDataController GetInstance()
        {
            // Lazy creation without locking; concurrent first calls from two threads could each
            // construct an instance.
            if (diagnosticDataController == null)
            {
                diagnosticDataController = new DiagnosticDataController();
            }
            return diagnosticDataController;
        }

        /// <summary>
        /// GetDiagnosticLifetimeData
        /// </summary>
        public bool GetDiagnosticLifetimeData(out byte[] diagnosticData, string serialNumber)
        {
            // Callers always receive a non-null array, empty when the logger type is unsupported
            // or every attempt fails.
            diagnosticData = new byte[0];
            int nRetryNumber = 0;
            bool isSuccessForRetrieveAddressInMemory = false;
            try
            {
                // Retrieve the start address of diagnostic data
                LoggerController loggerController = LoggerController.GetInstance();
                // Must run before the type checks below, which depend on the type ID read during
                // this call.
                loggerController.GetTypeIDLoggerUnchangableInfoAndInitialLoggerConnection();

                // Only these three logger variants are read; any other type returns false without
                // touching memory.
                if (!loggerController.Is19TDDiver() && !loggerController.Is21TDDiver() && !loggerController.Is19WithTypeID14())
                {
                    return false;
                }

                int memoryPackageSize = loggerController.GetMemoryBlockSize();

                // At most two attempts (retry numbers 0 and 1); the loop stops at the first
                // success.
                while (!isSuccessForRetrieveAddressInMemory && nRetryNumber < 2)
                {
                    // Read following commands after successfully retrieving diagnostic lifetime address and packed size
                    isSuccessForRetrieveAddressInMemory = loggerController.ReadDiagnosticLifetimeData(memoryPackageSize, out diagnosticData, serialNumber, nRetryNumber);
                    nRetryNumber++;
                }

                return isSuccessForRetrieveAddressInMemory;
            }
            catch (System.Exception)
            {
                // Rethrown unchanged so the caller sees the original exception and stack trace.
                throw;
            }
        }

        /// <summary>
        /// Reads the lifetime diagnostic data of the connected logger (serial number read from
        /// it) and the date its first stored day belongs to: the logger clock that ends the block
        /// is the day of the last stored value.
        /// </summary>
        public bool GetDiagnosticLifetimeData(out byte[] diagnosticData, out System.DateTime calibrationDate)
        {
            calibrationDate = System.DateTime.Now.Date;
            if (!GetDiagnosticLifetimeData(out diagnosticData, LoggerController.GetInstance().GetSerialNumber()))
                return false;
            int days = ParseDiagnosticDataToList(diagnosticData, System.DateTime.MinValue)[ParameterKeys[0]].Count;
            calibrationDate = Utility.GetDateTimeFromStringReverse(System.Text.Encoding.ASCII.GetString(diagnosticData,
                DiagnosticBlockSize, 17)).Date.AddDays(-System.Math.Max(days - 1, 0));
            return true;
        }

        /// <summary>
        /// Series keys in the order of the parameter banks in the diagnostic block.
        /// </summary>
        private static readonly string[] ParameterKeys = { "battery_voltage_min", "battery_voltage_max",
            "temperature_min", "temperature_max", "relative_humidity_min", "relative_humidity_max" };
        private const int DiagnosticBlockSize = 4096 * 12;
        private const int BytesPerParameter = 8192;

        /// <summary>
        /// Splits the diagnostic block into one series per parameter bank (8192 bytes each, as
        /// the download reads them). Each value is a signed 16-bit big-endian number in
        /// hundredths, one per day from calibrationDate; 0xFFFF is unwritten memory.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<DataPoint>> ParseDiagnosticDataToList(byte[] diagnosticData, System.DateTime calibrationDate)
        {
            var series = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<DataPoint>>();
            for (int p = 0; p < ParameterKeys.Length; p++)
            {
                var points = new System.Collections.Generic.List<DataPoint>();
                for (int i = p * BytesPerParameter; i + 1 < (p + 1) * BytesPerParameter && i + 1 < diagnosticData.Length
                    && !(diagnosticData[i] == 0xFF && diagnosticData[i + 1] == 0xFF); i += 2)
                {
                    points.Add(new DataPoint { Timestamp = calibrationDate.AddDays(points.Count),
                        Value = (short)((diagnosticData[i] << 8) | diagnosticData[i + 1]) / 100.0 });
                }
                series.Add(ParameterKeys[p], points);
            }
            return series;
        }

        /// <summary>
        /// Writes the series side by side: one row per timestamp, one column per series.
        /// </summary>
        public static void WriteDiagnosticDataToCsv(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<DataPoint>> allTimeSeries, string fileName)
        {
            var rows = new System.Collections.Generic.SortedDictionary<System.DateTime, string[]>();
            int column = 0;
            foreach (var serie in allTimeSeries)
            {
                foreach (DataPoint point in serie.Value)
                {
                    if (!rows.TryGetValue(point.Timestamp, out string[] values))
                        rows.Add(point.Timestamp, values = new string[allTimeSeries.Count]);
                    values[column] = point.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                column++;
            }
            using (var writer = new System.IO.StreamWriter(fileName))
            {
                writer.WriteLine("timestamp;" + string.Join(";", allTimeSeries.Keys));
                foreach (var row in rows)
                    writer.WriteLine(row.Key.ToString("yyyy-MM-dd HH:mm:ss") + ";" + string.Join(";", row.Value));
            }
        }

        /// <summary>
        /// One value of a diagnostic time series.
        /// </summary>
        public class DataPoint
        {
            public System.DateTime Timestamp { get; set; }
            public double Value { get; set; }
        }
    }
}
