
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
        /// One value of a diagnostic time series.
        /// </summary>
        public class DataPoint
        {
            public System.DateTime Timestamp { get; set; }
            public double Value { get; set; }
        }
    }
}
