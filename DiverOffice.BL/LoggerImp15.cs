using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Windows;

namespace DiverOffice.BL
{
    /// <summary>
    /// LoggerImp15 Class
    /// A LoggerImp15 object is able to interact with a two-byte character logger of type 15
    /// </summary>
    public class LoggerImp15 : LoggerImp
    {
        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connection"> ILoggerConnection object</param>
        public LoggerImp15(ILoggerConnection connection): base(connection)
        {
            typeID = 15;
            capacity = 48000;	//Capacity is fixed to 48K.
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
            // A "-" at position 4 of the pure data marks low battery.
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
            string cmdStr = "G28";
            cmd.Construct(cmdStr);
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out loggerData);
            actualdata = loggerData.Substring(cmd.PureDataOffset, cmd.PureDataLength);
            // The timestamp is the last 20 characters of the G28 data, after the 10-character
            // pressure and temperature fields.
            DateTime measurementDateTime = Utility.GetDateTimeFromString(actualdata.Substring(actualdata.Length - 20));

            ActualValueCollection actualValues = new ActualValueCollection(2);
            // The pressure is taken as read, in cmH2O, and is not converted with an altitude.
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
            // No altitude support, so 16 spaces are returned to match the 10+6 slicing in callers.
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
        /// Write new sampling method cluster
        /// </summary>
        /// <param name="byteValues">The new values could be written</param>
        /// <returns>True if success or false</returns>
        public override bool WriteNewSamplingMethodClusters(byte[] byteValues)
        {
            byte[] loggerData;

            // The address is 5 hex digits followed by ":", which is the form used when sending a
            // value with M20.
            string str = POINTER_PUMPTEST_SAMPLE_METHOD_TD.ToString("X5") + ":";
            cmd.Construct("M20", str, byteValues);
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out loggerData);
            byte[] writtenValues = new byte[cmd.PureDataLength];
            // The bytes echoed by the logger are copied out and compared with what was sent, to
            // confirm the write.
            Array.Copy(loggerData, cmd.PureDataOffset, writtenValues, 0, cmd.PureDataLength);

            return Utility.CompareArray(writtenValues, byteValues);
        }

        /// <summary>
        /// Read new sampling method cluster
        /// </summary>
        /// <param name="byteClusters">Bytes of sampling method cluster</param>
        /// <returns>True if success or false</returns>
        public override bool ReadNewSamplingMethodClusters(out byte[] byteClusters)
        {
            byte[] loggerData;

            // For a read the address has no trailing ":", unlike the write form.
            string addressString = POINTER_PUMPTEST_SAMPLE_METHOD_TD.ToString("X5");
            cmd.Construct("M20", addressString);
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out loggerData);

            byteClusters = new byte[cmd.PureDataLength];
            Array.Copy(loggerData, cmd.PureDataOffset, byteClusters, 0, cmd.PureDataLength);

            return true;
        }

        /// <summary>
        /// Write new sampling method display names
        /// </summary>
        /// <param name="strDisplayName">String of sampling method as display name</param>
        /// <returns>True if success</returns>
        public override bool WriteNewSamplingMethodDisplayName(string strDisplayName)
        {
            byte[] loggerData;

            string cmdString = "M20";

            string str = POINTER_PUMPTEST_NAME_TD.ToString("X5") + ":";

            // The name field is fixed at 32 bytes. Unused bytes stay zero and act as padding.
            byte[] byteName = new byte[32]; // length is 32
            byte[] convertedDisplayName = System.Text.Encoding.UTF8.GetBytes(strDisplayName);
            // Characters are dropped from the end until the UTF-8 form fits in 32 bytes. Trimming
            // whole characters means a multi-byte character is never split.
            while (convertedDisplayName.Length > 32)
            {
                strDisplayName = strDisplayName.Substring(0, strDisplayName.Length - 1);
                convertedDisplayName = System.Text.Encoding.UTF8.GetBytes(strDisplayName);
            }

            // The bytes copied are at most 32 because of the loop above. The zero tail is kept.
            Array.Copy(convertedDisplayName, byteName, convertedDisplayName.Length);
            int pureDataLen = LoggerCommand.GetPureDataLength(cmdString);
            cmd.Construct(cmdString, str, byteName);
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out loggerData);

            byte[] writtenValues = new byte[pureDataLen];
            Array.Copy(loggerData, cmd.PureDataOffset, writtenValues, 0, cmd.PureDataLength);

            // True only when the echo matches the full 32-byte padded name.
            return Utility.CompareArray(writtenValues, byteName);
        }

        /// <summary>
        /// Read new sampling method display name
        /// </summary>
        /// <param name="strDisplayName">Displayname return from logger</param>
        /// <returns>True if success</returns>
        public override bool ReadNewSamplingMethodDisplayName(out string strDisplayName)
        {
            byte[] loggerData;

            string addressString = POINTER_PUMPTEST_NAME_TD.ToString("X5");

            cmd.Construct("M20", addressString);
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out loggerData);
            strDisplayName = "";

            int len = cmd.PureDataLength;
            byte[] byteName = new byte[len];
            Array.Copy(loggerData, cmd.PureDataOffset, byteName, 0, len);
            strDisplayName = System.Text.Encoding.UTF8.GetString(byteName);
            // The zero padding is removed, so a shorter name reads back without trailing nulls.
            strDisplayName = strDisplayName.Replace("\0", "");
            return true;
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
            // The DAT header location is read from a fixed address, whatever the download method.
            return Read2BytesCharacterLocation(241920);
        }

        /// <summary>
        /// Copy special location
        /// </summary>
        /// <returns>true, if copy operation is successfull, else false</returns>
        public override bool CopySpecialLocationWhenStartingLogger()
        {
            string strLocation = Read2BytesCharacterLocation(POINTER_TWO_BYTE_LOCATION_NAME_TD);
            // The working location name is copied to the header address when the logger starts.
            string rt = Write2ByteCharacterLocation(strLocation, 241920);
            // Success means the written name echoed back unchanged.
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
            // The start time is written at the same next-sample pointer used by the read and
            // reset.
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
            // Returns the 17 characters at pure-data offset plus 35 in the header block.
            return ans.Substring(cmd.PureDataOffset + 35, 17);
        }

        #endregion
    }
}
