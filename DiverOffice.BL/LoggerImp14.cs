using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows;

namespace DiverOffice.BL
{
    /// <summary>
    /// LoggerImp14 Class
    /// A LoggerImp14 object is able to interact with a two-byte character logger of type 14
    /// </summary>
    public class LoggerImp14 : LoggerImp
    {
        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connection"> ILoggerConnection object</param>
        public LoggerImp14(ILoggerConnection connection): base(connection)
        {
            typeID = 14;
            capacity = 24000;	//Capacity is fixed to 24K.
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Low batter voltage
        /// </summary>
        /// <returns>successfull operation: True, or failure operation: false </returns>
        public override bool LowBatterVoltage()
        {
            cmd.Construct("!5");
            string loggerData;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out loggerData);
            // The fifth character of the pure data being "-" is taken as low battery. Any other
            // character gives false.
            if (loggerData.Substring(cmd.PureDataOffset, cmd.PureDataLength).Substring(4, 1) == "-")
                return true;
            else return false;
        }

        /// <summary>
        /// Read actual data from logger
        /// </summary>
        /// <returns>ActualValueCollection object</returns>
        public override ActualValueCollection DownloadActualData()
        {
            string loggerData, actualdata;
            // The G28 reply holds 10-character pressure and temperature fields and ends with a
            // 20-character date and time.
            string cmdStr = "G28";
            cmd.Construct(cmdStr);
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out loggerData);
            actualdata = loggerData.Substring(cmd.PureDataOffset, cmd.PureDataLength);
            DateTime measurementDateTime = Utility.GetDateTimeFromString(actualdata.Substring(actualdata.Length - 20));

            ActualValueCollection actualValues = new ActualValueCollection(2);
            // The pressure is used as read, in cmH2O, with no altitude conversion, since this
            // model has no altitude setting.
            ParameterActualValue value = new ParameterActualValue("PRESSURE",
                Convert.ToDouble(actualdata.Substring(0, 10).Trim(), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter), "cmH2O", measurementDateTime, ParameterType.DiverPressure);
            actualValues[0] = value;
            ParameterActualValue value2 = new ParameterActualValue("TEMPERATURE",
                Convert.ToDouble(actualdata.Substring(10, 10).Trim(), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter), "ºC", measurementDateTime, ParameterType.Temperature);
            actualValues[1] = value2;
            return actualValues;
        }

        /// <summary>
        /// Read height above sea level, but this logger does not support the command
        /// </summary>
        /// <returns>Empty string</returns>
        public override string ReadAltitude()
        {
            // A 16-space placeholder keeps the 10-character value plus 6-character unit layout for
            // callers.
            return "".PadRight(16, ' ');
        }

        /// <summary>
        /// Write height above sea level, but this logger does not support the command
        /// </summary>
        /// <param name="strAltitude">Altitude</param>
        /// <returns>Empty string</returns>
        public override string WriteAltitude(string strAltitude)
        {
            return "".PadRight(16, ' ');
        }

        /// <summary>
        /// Write special location
        /// </summary>
        /// <param name="strLocation">Unicode location string</param>
        /// <returns>Unicode string</returns>
        public override string WriteSpecialLocation(string strLocation)
        {
            return Write2ByteCharacterLocation(strLocation, POINTER_TWO_BYTE_LOCATION_NAME_TD);
        }

        /// <summary>
        /// Read special location
        /// </summary>
        /// <returns>Unicode string</returns>
        public override string ReadSpecialLocation()
        {
            return Read2BytesCharacterLocation(POINTER_TWO_BYTE_LOCATION_NAME_TD);
        }

        /// <summary>
        /// Read special location for DAT head
        /// </summary>
        /// <param name="dataDownloadMethod">Data download method</param>
        /// <returns>Unicode string</returns>
        public override string ReadSpecialLocationForDATHead(DataDownloadMethod dataDownloadMethod)
        {
            // The DAT header copy is read from a fixed address. The download method does not
            // change what is read.
            return Read2BytesCharacterLocation(241920);
        }

        /// <summary>
        /// Copy special location
        /// </summary>
        /// <returns>true, if copy operation is successfull, else false</returns>
        public override bool CopySpecialLocationWhenStartingLogger()
        {
            // The location is copied from the working address to the header address used by the
            // read above.
            string strLocation = Read2BytesCharacterLocation(POINTER_TWO_BYTE_LOCATION_NAME_TD);
            string rt = Write2ByteCharacterLocation(strLocation, 241920);
            // True only when the logger's echo of the written name equals the name that was read.
            return strLocation.Equals(rt);
        }

        /// <summary>
        /// Read start time of new data 
        /// </summary>
        /// <param name="startTimeOfNewData">start time of new data</param>
        /// <returns>True if it was successful, false otherwise</returns>
        public override bool ReadPartialDownloadSettings(out byte[] startTimeOfNewData)
        {
            return this.ReadStartTimeNewData(out startTimeOfNewData, POINTER_NEXT_SAMPLE_TD);
        }        

        /// <summary>
        /// Resets the partial download settings to convert the logger into a logger type that
        /// does not support partial download.
        /// Normally this function would delete the configured start time and reset the next sample pointer
        /// If the logger supports the repeat of configurations, this function can delete parameters 
        /// for start time and timebased pressure
        /// </summary>
        /// <returns>True, if the operation was successful, false otherwise</returns>
        public override bool ResetPartialDownloadSettings()
        {
            return this.ClearStartTimeAndPositionOfNewData(POINTER_NEXT_SAMPLE_TD);
        }

        /// <summary>
        /// Updates the next sample pointer.
        /// </summary>
        /// <param name="NewDataStartTime">New data </param>
        /// <returns>True, if updating the settings was successful, false otherwise</returns>
        public override bool UpdatePartialDownloadSettings(DateTime NewDataStartTime)
        {            
            // Writes the new start time at the next-sample pointer, the same address that the read
            // and reset use.
            return this.WriteNewDataStartTimeAsBytes(NewDataStartTime, POINTER_NEXT_SAMPLE_TD);
        }

        /// <summary>
        /// Read sampling method and rate of data series
        /// </summary>
        /// <returns>Sampling method and rate in string format</returns>
        public override string ReadSampleMethodAndRateDataSeries()
        {
            string ans;
            // 192 formatted as 5 hex digits is "000C0".
            string str = 192.ToString("X5");
            cmd.Construct("M40", str); // reading sampling method and sampling rate from header data
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out ans);
            // Sampling method and rate are the 17 characters starting 35 past the pure-data offset
            // in the header block.
            return ans.Substring(cmd.PureDataOffset + 35, 17);
        }

        #endregion
    }
}
