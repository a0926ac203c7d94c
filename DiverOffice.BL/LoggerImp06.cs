/*
 * Treats the logger as type 6 with room for 32000 samples. Actual data is a single parameter read
 * with I14 and V10, and altitude is never sent to or read from the logger: both calls return 16
 * spaces.
 */
namespace DiverOffice.BL {
    public class LoggerImp06 : LoggerImp {
        #region constructor
        public LoggerImp06(ILoggerConnection connection) : base(connection) {
            this.typeID = 6;
            this.capacity = 32000;
        }
        #endregion constructor

        #region methods
        public override ActualValueCollection DownloadActualData() {
            ActualValueCollection actualValues = new ActualValueCollection(1);
            actualValues[0] = ReadLoggerParameterActualData("I14", "V10");
            // This replaces the D11 clock time set just above with the time of the last stored
            // dataset, found from one parameter block.
            actualValues[0].MeasurementDateTime = this.ReadLastMeasurementDateTimeForOldDivers(1);
            return actualValues;
        }

        public override string ReadAltitude() {
            return "".PadRight(16, ' ');
        }

        public override string WriteAltitude(string strAltitude) {
            return "".PadRight(16, ' ');
        }
        #endregion methods
    }
}
