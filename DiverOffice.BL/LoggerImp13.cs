using System.Linq;

namespace DiverOffice.BL
{
    /// <summary>
    /// LoggerImp13 Class
    /// A LoggerImp13 object is able to interact with a flow logger of type 13.
    /// </summary>
    public class LoggerImp13 : LoggerImp
    {
        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connection">A ILoggerConnection connection object</param>
        public LoggerImp13(ILoggerConnection connection): base(connection)
        {
            typeID = 13;
            capacity = 32000;	//Capacity is fixed to 32K.
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Read the actual data of logger
        /// </summary>
        /// <returns>ActualValueCollection object</returns>
        public override ActualValueCollection DownloadActualData()
        {
            // One slot only: the flow value at index 0, with no altitude conversion.
            ActualValueCollection actualValues = new ActualValueCollection(1);
            actualValues[0] = ReadLoggerParameterActualData("I14", "V10", ParameterType.Flowman);
            return actualValues;
        }

        /// <summary>
        /// Read height above sea level, but this logger does not support the command.
        /// </summary>
        /// <returns>An empty string in length of 16 bytes.</returns>
        public override string ReadAltitude()
        {
            // No altitude command exists, so 16 spaces are returned to keep the 10+6 layout that
            // callers slice.
            return "".PadRight(16, ' ');
        }

        /// <summary>
        /// Write height above sea level, but this logger does not support the command
        /// </summary>
        /// <param name="strAltitude">Height above sea level</param>
        /// <returns>An empty string in length of 16 bytes.</returns>
        public override string WriteAltitude(string strAltitude)
        {
            // Nothing is sent. The same 16-space placeholder is returned so callers can slice it
            // like a real reply.
            return "".PadRight(16, ' ');
        }

        /// <summary>
        /// Read totalisation
        /// </summary>
        /// <param name="strTotalisationValue">Totalisation value</param>
        /// <returns>True(successeded) or false(failed)</returns>
        public override bool ReadTotalisationValue(out string strTotalisationValue)
        {
            // The output is assigned first so it is set before the exchange.
            strTotalisationValue = "";
            cmd.Construct("W10");
            string loggerData;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out loggerData);
            strTotalisationValue = loggerData.Substring(cmd.PureDataOffset, cmd.PureDataLength);

            return true;
        }

        /// <summary>
        /// Write totalisation
        /// </summary>
        /// <param name="totalisation">Totalisation</param>
        /// <returns>Data from logger</returns>
        public override string WriteTotalisation(string totalisation)
        {
            // The totaliser shares command W10 with the read. With a value attached it becomes a
            // write, and the logger's echo is returned.
            cmd.Construct("W10", totalisation);
            string loggerData;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out loggerData);
            return loggerData.Substring(cmd.PureDataOffset, cmd.PureDataLength);
        }

        /// <summary>
        /// Write pressure range
        /// </summary>
        /// <param name="pressureRange">Pressure range</param>
        /// <returns>Data from logger</returns>
        public override string WritePressureRange(string pressureRange)
        {
            // Returns the logger's echo of the written range, not the input.
            cmd.Construct("T10", pressureRange);
            string loggerData;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out loggerData);
            return loggerData.Substring(cmd.PureDataOffset, cmd.PureDataLength);
        }
        #endregion
    }
}
