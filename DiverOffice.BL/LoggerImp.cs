using System;
using System.Text;
using System.Globalization;
using System.Windows.Forms;

namespace DiverOffice.BL {
    /// <summary>
    /// Basis LoggerCommand = C14	read type information of logger
    /// 00 to 11	type number
    /// 12 to 13	13
    /// 14 to 23	type name
    /// 24	space
    /// 25 to 26	48: if download-time in character-type is “hh:mm:ss dd/mm/yy”, 49: if download-time in character-type is “dd/mm/yy hh:mm:ss”
    /// 27 to 29	space
    /// 30	\r (end of record)
    ///The two following tables shows the logger memory map and explains the data in the memory. Each two-hexadecimal digit counts as 1 byte.
    ///Addresses in the memory should be expressed in five-hexadecimal digitals.
    ///
    ///Dexter Micro Sensor
    ///Address	            Memory Map
    ///000-003	            Model number (= 1D33)
    ///004-020	space
    ///021-022	            Address of next free memory for storing samples
    ///023-024	            Sample rate in seconds (0001-9999)
    ///025	                space
    ///026-031	            Time between samples in hh:mm:ss format
    ///032-038	space
    ///039-040	            Current sample method ” “(normal) or “”(rapid)
    ///041-042	space
    ///043-046	            Reading method(“0000”=<feet or water>“stTD”=<metre, pCO2, pO2 or pH>)
    ///047-050	space
    ///051	            Starts logging now(“B”)or in future(“G”)
    ///052-054	space
    ///055-061	            DiverOffice version number=08099c(Version 08, revision0.9beta)
    ///062-063	space
    ///064-066	            Level units=”FT”or”mWa”or CO2 type =”Hum”or“Sat”or pO2 type =”Hum”or“Sat”or pH type =”Sea”or“Cal”
    ///067	space
    ///068-070	            Baro units=”Hpa”or”inW”
    ///071-073	space
    ///074-078	            Conversion factor*2,45
    ///079-080	space
    ///081	            Temperature units=”C”or”F”
    ///082-084	space
    ///085-087	            Logger type=“DXS”
    ///088-090	space
    ///091-093	            Method for altitude correction=”m”or”Hpa”
    ///094	space
    ///095-098	            Altitude in ft or Atmospheric pressure above surface in hPa
    ///099	space
    ///100-105	            Logger reference=”001”to”254”
    ///106-109	space
    ///110-113	            Type of sensor used to record salinity
    ///114	space
    ///115-117	            Salinity units=”mS”or”uS”
    ///118-119	space
    ///120-129	            Sea salinity constant*k=”0.012860”to”9.999999”
    ///130-131	space
    ///132-135	            CO2 cal value=”0001”to”9999”
    ///136-139	space
    ///140-142	            Units for CO2=”%sa”or“ppm”
    ///143-144	space
    ///145-148	            pH cal value=”0001”to”9999”
    ///149-152	space
    ///153-155	            Units for pH=”pH/”
    ///156-159	space
    ///160-163	            pO2 cal value=”0.01”to”99.99”
    ///164-167	space
    ///168-170	            Units for O2=”%sa”or”ppm”
    ///171-172	space
    ///173-179	            DiverOffice program version=”091203”
    /// </summary>
    public abstract class LoggerImp {
        public class LoggerCommandException : ApplicationException {
            public LoggerCommandException() : base() { }
            public LoggerCommandException(string strMessage) : base(strMessage) { }
            public LoggerCommandException(string strMessage, Exception inner) : base(strMessage, inner) { }
        }
        #region constants
        // Offset M40
        public const int POINTER_PUMPTEST_NAME_TD = 0x003DC00;
        public const int POINTER_PUMPTEST_SAMPLE_METHOD_TD = 0x003DE00;

        public const int POINTER_PUMPTEST_NAME_TD_19_21 = 0x00B4200;
        public const int POINTER_PUMPTEST_SAMPLE_METHOD_TD_19_21 = 0x00B4000;

        public const int POINTER_PUMPTEST_NAME_CTD = 0x0077C00;
        public const int POINTER_PUMPTEST_SAMPLE_METHOD_CTD = 0x0077E00;

        public const int POINTER_NEXT_SAMPLE_TD = 0x3DA00;
        public const int POINTER_NEXT_SAMPLE_DXT20 = 0xEFE00; // Not the same as TD Divers!!!

        public const int POINTER_NEXT_SAMPLE_CTD = 0x0077A00;
        public const int POINTER_TWO_BYTE_LOCATION_NAME_TD = 0x003B000;
        public const int POINTER_TWO_BYTE_LOCATION_NAME_CTD = 0x0075400;

        public const int POINTER_TWO_BYTE_LOCATION_NAME_DXT20 = 0xEFF00; // Not the same as TD-Divers!!!
        public const int POINTER_TWO_BYTE_LOCATION_NAME_TD_19_21 = 0x00B5000;

        public const int POINTER_DIAGNOSTIC_SESSION_DATA_TD_19_21 = 0xB1000;
        public const int POINTER_DIAGNOSTIC_LIFETIME_DATA_TD_19_21 = 0xC4000;
        
        #endregion constants

        #region Declaration
        protected LoggerCommand cmd;
        protected ILoggerConnection conn;
        protected int typeID;
        protected int capacity;
        #endregion Declaration

        #region Constructor
        public LoggerImp(ILoggerConnection connection) {
            cmd = new LoggerCommand();
            this.conn = connection;
            typeID = -1;
            capacity = 16000;
        }
        #endregion Constructor

        #region Properties
        public int TypeID
        {
            get { return typeID; }
            set { typeID = value; }
        }

        public int Capacity
        {
            get { return capacity; }
        }
        #endregion Properties

        #region Method Memory
        // Returns the memory on a particular M80 offset
        public bool ReadDataM80(out byte[] byteLoggerDataM80, int nOffset, out int nActualSize, out bool bDataEnd) {
            // The offset goes out as five uppercase hex digits, e.g. 0x3DA00 becomes "3DA00"; a
            // larger value yields more digits and a longer command.
            cmd.Construct("M80", nOffset.ToString("X5"));
            byte[] returnBuffer;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            // The array is sized from the first end byte in the reply, so a block that ends early
            // comes back shorter than PureDataLength and bDataEnd is set.
            nActualSize = CheckActualSizeForPureData(returnBuffer, cmd.PureDataOffset, cmd.PureDataLength, out bDataEnd);
            byteLoggerDataM80 = new byte[nActualSize];
            Array.Copy(returnBuffer, cmd.PureDataOffset, byteLoggerDataM80, 0, nActualSize);
            return true;
        }

        // Returns the memory on a particular M40 offset
        public bool ReadDataM40(out byte[] byteLoggerDataM40, int nOffset, out int nActualSize, out bool bDataEnd) {
            cmd.Construct("M40", nOffset.ToString("X5"));
            byte[] returnBuffer;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            nActualSize = CheckActualSizeForPureData(returnBuffer, cmd.PureDataOffset, cmd.PureDataLength, out bDataEnd);
            byteLoggerDataM40 = new byte[nActualSize];
            Array.Copy(returnBuffer, cmd.PureDataOffset, byteLoggerDataM40, 0, nActualSize);
            return true;
        }

        // Returns the memory on a particular M20 offset
        public bool ReadDataM20(out byte[] byteLoggerDataM20, int nOffset, out int nActualSize, out bool bDataEnd) {
            cmd.Construct("M20", nOffset.ToString("X5"));
            byte[] returnBuffer;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            nActualSize = CheckActualSizeForPureData(returnBuffer, cmd.PureDataOffset, cmd.PureDataLength, out bDataEnd);
            byteLoggerDataM20 = new byte[nActualSize];
            Array.Copy(returnBuffer, cmd.PureDataOffset, byteLoggerDataM20, 0, nActualSize);
            return true;
        }

        // Returns the memory on a particular M00 offset
        public bool ReadDataM00(out byte[] byteLoggerDataM00, int nOffset, out int nActualSize, out bool bDataEnd) {
            cmd.Construct("M00", nOffset.ToString("X5"));
            byte[] returnBuffer;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            nActualSize = CheckActualSizeForPureData(returnBuffer, cmd.PureDataOffset, cmd.PureDataLength, out bDataEnd);
            byteLoggerDataM00 = new byte[nActualSize];
            Array.Copy(returnBuffer, cmd.PureDataOffset, byteLoggerDataM00, 0, nActualSize);
            return true;
        }

        // Returns the memory on a particular m00 offset
        public bool ReadDatam00(out byte[] byteLoggerDatam00, int nOffset, out int nActualSize, out bool bDataEnd) {
            // Unlike the M-commands, this one sends the offset as seven hex digits, so offsets
            // above 0xFFFFF can be reached; 0x3DA00 becomes "003DA00".
            cmd.Construct("m00", nOffset.ToString("X7"));
            byte[] returnBuffer;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            nActualSize = CheckActualSizeForPureData(returnBuffer, cmd.PureDataOffset, cmd.PureDataLength, out bDataEnd);
            byteLoggerDatam00 = new byte[nActualSize];
            Array.Copy(returnBuffer, cmd.PureDataOffset, byteLoggerDatam00, 0, nActualSize);
            return true;
        }

        // Check for the end of the memory in PureData
        private int CheckActualSizeForPureData(byte[] buffer, int nOffsetOfPureData, int nLengthOfPureData, out bool bDataEnd) {
            bDataEnd = false;
            int nActualSize = nLengthOfPureData;
            // Stops two bytes short of the buffer end, so the trailing two bytes are never taken
            // as the end marker; when no marker is found the full pure-data length is kept.
            for (int i = nOffsetOfPureData; i < buffer.Length - 2; i++) 
                if (buffer[i] == LoggerCommand.DataEndByte) {
                    bDataEnd = true;
                    // The size includes the end byte itself: a marker at pure-data index 5 gives a
                    // size of 6.
                    nActualSize = i - nOffsetOfPureData + 1;
                    break;        // found -> exit
                }
            return nActualSize;
        }
        #endregion Method Memory

        #region Method Calibration Interface
        // Returns a row in the calibration history table
        public virtual bool ReadRowInCalibrationHistoryTable(out byte[] byteLoggerDataM40, int nOffset) {
            byteLoggerDataM40 = new byte[0];
            return false;
        }

        // Returns a cell in the calibration reference table
        public virtual bool ReadCellInCalibrationReferenceTable(out string strCalibrationCell, int nRow, int nColumn) {
            strCalibrationCell = "";
            return false;
        }

        // Write a cell in the calibration reference table
        public virtual bool WriteCellInCalibrationReferenceTable(string strCalibrationCell, int nRow, int nColumn) {
            strCalibrationCell = "";
            return false;
        }

        // Start of a Diver calibration
        public virtual bool StartCalibration(string strCalibrationStart) {
            return false;
        }
        #endregion Method Calibration Interface

        #region Method LifetimeCounter
        public virtual int GetPointerDiagnosticLifetimeData() {
            return POINTER_DIAGNOSTIC_LIFETIME_DATA_TD_19_21;
        }
        #endregion Method LifetimeCounter

        #region Method LoggerIssues


        public virtual bool LowBatterVoltage() {
            return false;
        }

        public virtual bool RestoreFactorySettings() {
            return false;
        }

        public virtual bool ReadTemperature(out double temperatureValue, out string temperatureUnit) {
            temperatureUnit = "";
            temperatureValue = 0;
            return false;
        }

        /// <summary>
        /// Read the calibration value of the Diver.
        /// When FF is returned no calibration value is present
        /// </summary>
        /// <param name="calibrationValue">the calibration value string</param>
        /// <returns>true or false</returns>
        public virtual bool ReadCalibrationValue(out string strCalibrationValue) {
            strCalibrationValue = "";
            return false;
        }

        /// <summary>
        /// Read the totalisation value of the Diver.
        /// When FF is returned no totalisation value is present
        /// </summary>
        /// <param name="totalisationValue">the totalisation value string</param>
        /// <returns>true or false</returns>
        public virtual bool ReadTotalisationValue(out string strTotalisationValue) {
            strTotalisationValue = "";
            return false;
        }

        public virtual string WritePressureRange(string pressureRange) {
            return "";
        }

        public virtual string WriteAltitude(string strAltitude) {
            cmd.Construct("Q10", strAltitude);
            string returnBuffer;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            return returnBuffer.Substring(cmd.PureDataOffset, cmd.PureDataLength);
        }

        public virtual string MakeWrittenAltitudeWork() {
            cmd.Construct("O10","");
            string returnBuffer;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            return returnBuffer.Substring(cmd.PureDataOffset, cmd.PureDataLength);
        }

        public virtual string WriteConductivityRange(string conductivityRange) {
            return "";
        }

        public virtual string WriteConductivityType(string conductivityType) {
            return "";
        }

        public virtual string WriteTotalisation(string totalisation) {
            return "";
        }

        /// <summary>
        /// Write the location field of the Diver configuration.
        /// </summary>
        /// <param name="location">the location string</param>
        /// <returns>the actual written location</returns>
        public string WriteLocation(string strLocation) {
            // The location field is always sent as 20 characters, padded with spaces; a longer
            // input is passed on at full length.
            cmd.Construct("L14", strLocation.PadRight(20, ' '));
            string returnBuffer;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            return returnBuffer.Substring(cmd.PureDataOffset, cmd.PureDataLength);
        }

        public virtual string WriteSpecialLocation(string strLocation) {
            return "";
        }

        protected virtual string Write2ByteCharacterLocation(string strLocation, int offset) {
            string actualSpecialLocation = string.Empty;
            byte[] oldValuesToReturn;
            byte[] oldValuesToReturn2;
            // Write new name
            byte[] bufferLocation = System.Text.Encoding.UTF8.GetBytes(strLocation);
            // The zeroed 256-byte buffer pads the name with NUL bytes, so the shorter new name
            // also clears the rest of the old one; only the first 64 bytes are written, and a name
            // over 256 UTF-8 bytes makes the copy throw.
            byte[] bufferTemp = new byte[256]; // To clear the name first! 256 Bytes enought for 128 characters which is even more than enough!
            Array.Copy(bufferLocation, bufferTemp, bufferLocation.Length);
            byte[] buffer1 = new byte[32];
            Array.Copy(bufferTemp, 0, buffer1, 0, 32);
            // The name is written as two 32-byte M20 blocks at offset and offset + 32, so it holds
            // at most 64 UTF-8 bytes and longer input is cut off.
            WriteM20Data(buffer1, offset, out oldValuesToReturn);
            byte[] buffer2 = new byte[32];
            Array.Copy(bufferTemp, 32, buffer2, 0, 32);
            WriteM20Data(buffer2, offset + 32, out oldValuesToReturn2);
            byte[] tmpoldValuesToReturn = new Byte[oldValuesToReturn.Length + oldValuesToReturn2.Length];
            Array.Copy(oldValuesToReturn, tmpoldValuesToReturn, oldValuesToReturn.Length);
            Array.Copy(oldValuesToReturn2, 0, tmpoldValuesToReturn, oldValuesToReturn.Length, oldValuesToReturn2.Length);
            // The echoed bytes of both blocks are joined and decoded, and the NUL padding is
            // stripped so the caller gets the name as the logger now holds it.
            actualSpecialLocation = Encoding.UTF8.GetString(tmpoldValuesToReturn);
            return actualSpecialLocation.Replace("\0", "");
        }

        protected bool WriteM20Data(byte[] loggerData, int offset, out byte[] returnValues) {
            // The colon after the five-digit hex offset marks this M20 as a write that carries
            // loggerData.
            cmd.Construct("M20", offset.ToString("X5") + ":", loggerData);
            int expectedLength = cmd.ExpectedDataLength;
            byte[] returnBuffer;
            conn.SendAndReceive(cmd.ConstructedCommand, expectedLength, out returnBuffer);
            // Check returnValue length
            int bufferLength = cmd.PureDataLength;
            // A 39-character reply is four bytes shorter than usual, so four bytes are dropped
            // from the pure-data length; the Min call that follows keeps the copy inside the reply
            // as well.
            if (returnBuffer.Length == 39) 
                bufferLength -= 4;
            bufferLength = Math.Min(bufferLength, returnBuffer.Length - cmd.PureDataOffset);
            returnValues = new byte[bufferLength];
            Array.Copy(returnBuffer, cmd.PureDataOffset, returnValues, 0, bufferLength);
            return true; // everthing OK
        }

        public virtual bool ResetPartialDownloadSettings() {
            return false;
        }

        public virtual bool UpdatePartialDownloadSettings(DateTime NewDataStartTime) {
            return false;
        }

        protected virtual bool ClearStartTimeAndPositionOfNewData(int pointerNextSample) {
            // Filling the block with 0xFF marks the start time and position of new data as unset.
            byte[] byteClearStateAndPositionNewData = new byte[32];
            for (int n = 0; n < 32; n++)
                byteClearStateAndPositionNewData[n] = 0xFF;
            byte[] returnValues;
            WriteM20Data(byteClearStateAndPositionNewData, pointerNextSample, out returnValues);
            return true;
        }

        protected virtual bool WriteNewDataStartTimeAsBytes(DateTime newDateStartTime, int pointerNewDataStartTime) {
            byte[] bytes = new byte[32];
            for (int n = 0; n < bytes.Length; n++) bytes[n] = 0xFF;
            byte[] dateTimeBytes = System.Text.Encoding.UTF8.GetBytes(newDateStartTime.ToString("ss:mm:HH dd/MM/yy", CultureInfo.InvariantCulture));
            // The format gives exactly 17 characters, e.g. "05:30:14 01/02/03", which are copied
            // over the leading 0xFF bytes; the seconds come first, in reverse order to the usual
            // clock format.
            Array.Copy(dateTimeBytes, 0, bytes, 0, 17);
            byte[] returnValues;
            WriteM20Data(bytes, pointerNewDataStartTime, out returnValues);
            return true;
        }

        protected virtual bool WriteNewDataStartTimeAsString(DateTime NewDataStartTime, int NewStartPositionData, int pointerNextSample) {
            // Same reversed seconds-first layout as the byte version; NewStartPositionData and
            // pointerNextSample do not go into the command.
            string strNewDataStartTime = NewDataStartTime.ToString("ss:mm:HH dd/MM/yy", CultureInfo.InvariantCulture);
            cmd.Construct("b11", strNewDataStartTime);
            string returnBuffer;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            return true;
        }

        public string WriteSampleRate(string strSampleRate) {
            cmd.Construct("S3", strSampleRate);
            string returnBuffer;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            return returnBuffer.Substring(cmd.PureDataOffset, cmd.PureDataLength);
        }

        public string WriteSampleMethod(string strSampleMethod) {
            // The sample method is padded to four characters with spaces.
            cmd.Construct("P4", strSampleMethod.PadRight(4, ' '));
            string returnBuffer;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            return returnBuffer.Substring(cmd.PureDataOffset, cmd.PureDataLength);
        }

        public virtual bool WriteNewSamplingMethodClusters(byte[] byteValues) {
            return false;
        }

        public virtual bool ReadNewSamplingMethodClusters(out byte[] byteClusters) {
            byteClusters = new byte[0];
            return false;
        }

        public virtual bool WriteNewSamplingMethodDisplayName(string strDisplayName) {
            return false;
        }

        public virtual bool ReadNewSamplingMethodDisplayName(out string strDisplayName) {
            strDisplayName = "";
            return false;
        }

        /// <summary>
        /// Start the logger.
        /// </summary>
        /// <returns>The result of the command</returns>
        public virtual string Start() {
            cmd.Construct("B");
            string returnBuffer; // not used
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            return "STARTED";
        }

        /// <summary>
        /// Start the logger.
        /// </summary>
        /// <returns>The result of the command</returns>
        public string StartInFuture(DateTime dtFutureDateTime) {
            string returnBuffer;
            // Future start and clock sync send the date year first ("yy/MM/dd HH:mm:ss"), not in
            // the "hh:mm:ss dd/mm/yy" read-back layout.
            string strDateTimeTemp = dtFutureDateTime.ToString("yy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
            cmd.Construct("B11", strDateTimeTemp);
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            return "FUTURE START";
        }

        /// <summary>
        /// Stop the logger.
        /// </summary>
        /// <returns>The result of the command</returns>
        public virtual string Stop() {
            cmd.Construct("E");
            string returnBuffer;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            return "STOPPED";
        }

        /// <summary>
        /// Synchronisation of the logger's clock with the given DateTime object.
        /// </summary>
        /// <param name="dateTime">the DateTime object to set</param>
        /// <returns>the clock and the user's UTC time zone offset in the format
        /// HH:mm:ss dd/mm/yy</returns>
        public string SyncClock(DateTime dateTime) {
            cmd.Construct("D11", 
                dateTime.ToString("yy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture));
            string returnBuffer;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            return returnBuffer.Substring(cmd.PureDataOffset, cmd.PureDataLength);
        }

        /// <summary>
        /// Write the user's UTC time zone offset into the memory.
        /// </summary>
        /// <param name="utcOffset">the UTC offset</param>
        /// <returns>the user's UTC time zone offset as "UTC{0}:mm"</returns>
        public string WriteUtcTimeZone(double utcOffset) {
            string returnBuffer, PureData;
            // Offset 5.75 gives "UTC+5.75" and -3 gives "UTC-3"; with the invariant culture the
            // decimal mark is always a dot. The string is then padded to 10 characters so it
            // overwrites the whole field.
            string strUTC_Offset = "UTC" 
                + utcOffset.ToString("+0.##;-#.##", 
                    CultureInfo.InvariantCulture);
            char decimalSeparator = ' ';
            strUTC_Offset = strUTC_Offset.PadRight(10, decimalSeparator);
            // The current N24 record is read first so only the 10-character time-zone field is
            // changed and all other bytes are written back as they were.
            cmd.Construct("N24");
            conn.SendAndReceive(cmd.ConstructedCommand, 
                cmd.ExpectedDataLength, out returnBuffer);
            PureData = returnBuffer.Substring(cmd.PureDataOffset,
                Math.Min(cmd.PureDataLength, returnBuffer.Length - cmd.PureDataOffset - 2)).PadRight(cmd.PureDataLength);
            // The next 10 bytes are reserved for user's UTC time zone offset
            // in the format "UTC{0}:mm". The template is as follows:
            // Real time diver head:
            // xxxxxxxxxxxxxxxxxxxx #14D1110721595202XXUTC+1:00XXXXXXXX0E01580000    
            // or xxxxxxxxxxxxxxxxxxxx #14D1109068632702XXUTC+5.75XXXXXXXX0E01580000    
            // Mini diver head is slightly shorter!
            // xxxxxxxxxxxxxxxxxxxx #14D11 09068496584 UTC+5:45 00 03 0E00981630
            int offsetUTC = 26;
            // The field starts at character 26 of the pure data; a shorter reply was padded with
            // spaces to the 36 characters of the command above.
            PureData = PureData.Remove(offsetUTC, strUTC_Offset.Length)
                .Insert(offsetUTC, strUTC_Offset);
            int pureDataLength = cmd.PureDataLength;
            cmd.Construct("N24", PureData);
            // Check returnValue length
            if (returnBuffer.Length == 39) 
                pureDataLength -= 4;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            return returnBuffer.Substring(cmd.PureDataOffset, pureDataLength);
        }

        /// <summary>
        /// Write the Diver-HUB UID into the first 10 characters of the instrument number (pure
        /// data characters 16-25 of N24, just before the UTC field), read-modify-write as in
        /// WriteUtcTimeZone.
        /// </summary>
        public string WriteDiverHubUid(string uid) {
            string returnBuffer;
            cmd.Construct("N24");
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            string pureData = returnBuffer.Substring(cmd.PureDataOffset,
                Math.Min(cmd.PureDataLength, returnBuffer.Length - cmd.PureDataOffset - 2)).PadRight(cmd.PureDataLength);
            pureData = pureData.Remove(16, 10).Insert(16, (uid ?? string.Empty).PadRight(10).Substring(0, 10));
            int pureDataLength = cmd.PureDataLength;
            cmd.Construct("N24", pureData);
            if (returnBuffer.Length == 39)
                pureDataLength -= 4;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            return returnBuffer.Substring(cmd.PureDataOffset, pureDataLength);
        }

        /// <summary>
        /// Extract the clock of the logger from the logger manually.
        /// </summary>
        /// <returns>the clock with the format "hh:mm:ss dd/mm/yy"</returns>
        public virtual string GetClock() {
            cmd.Construct("D11");
            string returnBuffer;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            return returnBuffer.Substring(cmd.PureDataOffset, cmd.PureDataLength);
        }

        public virtual Baudrate SetBaudRate(Baudrate baudRate) {
            return Baudrate.baud9k6;
        }

        public virtual string ReadPressureRange() {
            cmd.Construct("T10");
            string returnBuffer;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            return returnBuffer.Substring(cmd.PureDataOffset, cmd.PureDataLength);
        }

        public virtual string ReadConductivityRange() {
            return "";
        }

        public virtual string ReadConductivityType() {
            return "";
        }

        public virtual string ReadAltitude() {
            return "".PadRight(16, ' ');
        }

        public virtual string ReadStatusAndMemory() {
            cmd.Construct("#14");
            string returnBuffer;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            return returnBuffer.Substring(cmd.PureDataOffset, cmd.PureDataLength);
        }

        /// <summary>
        /// Read sample method of the Diver configuration.
        /// </summary>
        /// <returns>the sample method</returns>
        public virtual string ReadSampleMethod() {
            cmd.Construct("P4");
            string returnBuffer;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            return returnBuffer.Substring(cmd.PureDataOffset, cmd.PureDataLength);
        }

        /// <summary>
        /// Read sample rate of the Diver configuration.
        /// </summary>
        /// <returns>the sample rate</returns>
        public virtual string ReadSampleRate() {
            cmd.Construct("S3");
            string returnBuffer;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            return returnBuffer.Substring(cmd.PureDataOffset, cmd.PureDataLength);
        }

        /// <summary>
        /// Read type of the Diver configuration.
        /// </summary>
        /// <returns>the type</returns>
        public string ReadType() {
            string returnBuffer = string.Empty;
            cmd.Construct("C14");
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            returnBuffer = returnBuffer.Substring(cmd.PureDataOffset, cmd.PureDataLength);
            // The first two characters of the C14 reply are taken as a decimal type number, e.g.
            // "07" gives 7; a non-numeric pair throws FormatException.
            typeID = Convert.ToInt32(returnBuffer.Substring(0, 2), 10);

            // Check if this is a Diver-DO with DiverGate connection
            // and if yes, then look for the sensor's label: "-----" = sensor yet not used -> Mini
            //                                               "  18 " = Sensor yet used -> Mini
            // better would be to query the Label of the Sensor which does not work on DiverOffice!
            // INFO: TypeID(DiverDO with Mini ) = 14 !!!
            if (conn.GetConnectedDevice() == TypeOfConnectedDevice.DiverGate && conn.GetDxtDiverType() == DxtController.DiverType.Diver) {
                if (typeID == 14) {
                    string buffer = string.Empty;
                    cmd.Construct("M40", "00080"); // DOpxyseriesMini at 0x00080.
                    conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out buffer);
                    // The five characters at position 32 of the raw M40 reply hold the sensor
                    // label that picks the type: "-----" maps to 20, anything else to 18.
                    if (buffer.Substring(32, 5) == "-----") {
                        typeID = 20; // New HW Version or even used at another Logger -> SensorType read is not valid
                    } else if (buffer.Substring(32, 5) == "     ") {
                        typeID = 18; // No ID installed    -> Mini
                    } else {
                        typeID = 18; // Means type sensor "  18 " -> still Mini
                    }
                    // The type number in the returned record is swapped in place for the corrected
                    // one, so callers and the connection see the same typeID.
                    returnBuffer = returnBuffer.Remove(0, 2).Insert(0, typeID.ToString());
                }
            }

            // The connection is told the final type, including the correction above.
            conn.SetLoggerTypeId(typeID);
            return returnBuffer;
        }

        /// <summary>
        /// Read the location of the Diver configuration.
        /// </summary>
        /// <returns>the location</returns>
        public virtual string ReadLocation() {
            cmd.Construct("L14");
            string returnBuffer;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            return returnBuffer.Substring(cmd.PureDataOffset, cmd.PureDataLength);
        }

        public virtual string ReadSpecialLocation() {
            return "";
        }

        protected virtual string Read2BytesCharacterLocation(int offset) {
            string actualSpecialLocation = string.Empty;
            byte[] byteLocation;
            ReadM40(out byteLocation, offset);
            actualSpecialLocation = Encoding.UTF8.GetString(byteLocation);

            // Skip unwanted tokens:
            actualSpecialLocation = actualSpecialLocation.Replace("�", ""); // InitializeName byte ( &HF5 )
            // NULs are removed before the length checks; only the first 20 remaining characters
            // are kept, and an empty result becomes the fixed text "No name found".
            actualSpecialLocation = actualSpecialLocation.Replace("\0", ""); // Fixed location 20 characters "Dive"
            if (actualSpecialLocation.Length == 0) {
                actualSpecialLocation = "No name found";
            } else {
                if (actualSpecialLocation.Length > 20) {
                    actualSpecialLocation = actualSpecialLocation.Substring(0, 20);
                }
            }
            return actualSpecialLocation;
        }

        public virtual string ReadSpecialLocationForDATHead(DataDownloadMethod dataDownloadMethod) {
            return "";
        }

        public virtual string ReadSpecialLocationForBackupDATHead() {
            return "";
        }

        protected bool ReadM40(out byte[] loggerData, int offset) {
            string strOffset = offset.ToString("X5");
            cmd.Construct("M40", strOffset);
            byte[] buffer;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out buffer);
            loggerData = new byte[cmd.PureDataLength];
            Array.Copy(buffer, cmd.PureDataOffset, loggerData, 0, cmd.PureDataLength);
            return true;
        }

        public bool ReadDxtBaroLocationName(out byte[] loggerData) {
            int offset = 0; // Offset for the Baro-DiverDO is 0!
            string strOffset = offset.ToString("X5");
            cmd.Construct("M40", strOffset);
            byte[] buffer;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out buffer);
            loggerData = new byte[20];
            // The 20 name bytes sit at position 8 of the raw reply at offset 0, not at
            // PureDataOffset.
            Array.Copy(buffer, 8, loggerData, 0, 20);
            return true;
        }

        /// <summary>
        /// This function should return FALSE when no new special location has to be read!
        /// </summary>
        /// <returns>FALSE when no new special location should be read. False on all kinds of diver types except the DiverOffice-DiverGate with a Baro sensor</returns>
        public virtual bool CopySpecialLocationWhenStartingLogger() {
            return true;
        }

        /// <summary>
        /// Read the serial number and the battery percentage and the Instrument number.
        /// </summary>
        /// <returns>the serial number and the battery percentage and the Instrument number with the format
        /// 0000000000 0000 000000000
        /// 100%: 0000000000 1000 000000000
        ///  50%: 0000000000 0500 000000000
        ///   1%: 0000000000 0001 000000000
        ///   InstrumentNumber: 907777200</returns>
        public string ReadSerialNumberAndBatteryAndInstrumentNumber() {
            cmd.Construct("N24");
            string returnBuffer;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            // Check returnValue length
            int pureDataLength = cmd.PureDataLength;
            if (returnBuffer.Length == 39) 
                pureDataLength -= 4;
            // Min keeps Substring inside a reply shorter than PureDataOffset + PureDataLength.
            pureDataLength = Math.Min(pureDataLength, returnBuffer.Length - cmd.PureDataOffset);
            return returnBuffer.Substring(cmd.PureDataOffset, pureDataLength);
        }

        /// <summary>
        /// Start time and startposition of the new logger data.
        /// </summary>
        /// <returns>the start time and position of the new logger data as a byte[]</returns>
        public virtual bool ReadPartialDownloadSettings(out byte[] startTimeAndPositionOfNewData) {
            startTimeAndPositionOfNewData = new byte[1];
            return false;
        }

        protected virtual bool ReadStartTimeNewData(out byte[] startTimeOfNewData, int pointerNextSample) {
            string strOffset = pointerNextSample.ToString("X5");
            cmd.Construct("M20", strOffset);
            byte[] buffer;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out buffer);
            startTimeOfNewData = new byte[cmd.PureDataLength];
            Array.Copy(buffer, cmd.PureDataOffset, startTimeOfNewData, 0, cmd.PureDataLength);
            return true;
        }

        /// <summary>
        /// Starttime of the new data segment.
        /// </summary>
        /// <param name="startTimeOfNewData">Starttime of the incremental data segment downloaded</param>
        protected virtual bool ReadStartTimeNewData(out byte[] startTimeOfNewData) {
            cmd.Construct("d11");
            string returnBuffer;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            string PureData = returnBuffer.Substring(cmd.PureDataOffset, cmd.PureDataLength);
            startTimeOfNewData = System.Text.Encoding.UTF8.GetBytes(PureData);
            return true;
        }

        public virtual string ReadSampleMethodAndRateDataSeries() {
            return "  ";
        }

        public virtual bool SetDataDownloadMethod(DataDownloadMethod dataDownloadMethod) {
            return true;
        }

        public virtual bool DxtSwitchOffRadio() {
            return false;
        }

        /// <summary>
        /// Download the actual data of the logger.
        /// This method is not allowed for any OldDiver!
        /// </summary>
        /// <returns>the actual data of the logger</returns>
        public virtual ActualValueCollection DownloadActualData() {
            return null;
        }

        protected ParameterActualValue ReadLoggerParameterActualData(string strCmdIdentification, string strCmdValueAndUnit) {
            // Get actual Values of Diver!
            string returnBuffer, strLastMeasurementValue, strActualValue;
            string strCmdDiverClock = "D11";
            cmd.Construct(strCmdValueAndUnit);
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            strLastMeasurementValue = returnBuffer.Substring(cmd.PureDataOffset, cmd.PureDataLength);
            cmd.Construct(strCmdIdentification);
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            strActualValue = returnBuffer.Substring(cmd.PureDataOffset, cmd.PureDataLength);
            cmd.Construct(strCmdDiverClock);
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            DateTime dtDateAndTime = Utility.GetDateTimeFromString(returnBuffer.Substring(cmd.PureDataOffset, cmd.PureDataLength));
            // The value-and-unit record holds a 10-character number followed by a 6-character
            // unit, and the number is parsed with a dot as decimal separator; three commands are
            // sent in a fixed order: value, identification, then clock.
            return new ParameterActualValue(strActualValue.Trim(), Convert.ToDouble(strLastMeasurementValue.Substring(0, 10).Trim(), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter), strLastMeasurementValue.Substring(10, 6).Trim(), dtDateAndTime);
        }

        protected ParameterActualValue ReadLoggerParameterActualData(string strCmdIdentification, string strCmdValueAndUnit, ParameterType parameterType) {
            // Get actual Values of Diver!
            string returnBuffer, strLastMeasurementValue, strActualValue;
            string strCmdDiverClock = "D11";
            cmd.Construct(strCmdValueAndUnit);
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            strLastMeasurementValue = returnBuffer.Substring(cmd.PureDataOffset, cmd.PureDataLength);
            cmd.Construct(strCmdIdentification);
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            strActualValue = returnBuffer.Substring(cmd.PureDataOffset, cmd.PureDataLength);
            cmd.Construct(strCmdDiverClock);
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            DateTime dtDateAndTime = Utility.GetDateTimeFromString(returnBuffer.Substring(cmd.PureDataOffset, cmd.PureDataLength));

            return new ParameterActualValue(strActualValue.Trim(), Convert.ToDouble(strLastMeasurementValue.Substring(0, 10).Trim(), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter), strLastMeasurementValue.Substring(10, 6).Trim(), dtDateAndTime, parameterType);
        }

        protected ParameterActualValue ReadLoggerParameterActualData(string strCmdIdentification, string strCmdLastValueAndUnit, string strActualValue, DateTime dtDateAndTime) {
            // Get actual Values of Diver!
            string returnBuffer;
            cmd.Construct(strCmdLastValueAndUnit);
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            string strLastMeasurementValue = returnBuffer.Substring(cmd.PureDataOffset, cmd.PureDataLength);
            cmd.Construct(strCmdIdentification);
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            string strActualIdentification = returnBuffer.Substring(cmd.PureDataOffset, cmd.PureDataLength);
            // Here the value comes from the caller; only the unit (characters 10 to 15) is taken
            // from the logger reply.
            return new ParameterActualValue(strActualIdentification.Trim(), Convert.ToDouble(strActualValue.Trim(), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter), strLastMeasurementValue.Substring(10, 6).Trim(), dtDateAndTime);
        }

        protected ParameterActualValue ReadLoggerParameterActualData(string strCmdIdentification, string strCmdLastValueAndUnit, string strActualValue, DateTime dtDateAndTime, ParameterType parameterType) {
            // Get actual Values of Diver!
            string returnBuffer;
            cmd.Construct(strCmdLastValueAndUnit);
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            string strLastMeasurementValue = returnBuffer.Substring(cmd.PureDataOffset, cmd.PureDataLength);
            cmd.Construct(strCmdIdentification);
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            string strActualIdentification = returnBuffer.Substring(cmd.PureDataOffset, cmd.PureDataLength);
            return new ParameterActualValue(strActualIdentification.Trim(), Convert.ToDouble(strActualValue.Trim(),
                CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter),
                strLastMeasurementValue.Substring(10, 6).Trim(), dtDateAndTime, parameterType);
        }

        protected DateTime ReadLastMeasurementDateTimeForOldDivers(int numberOfLoggerParameters) {
            // Calculate Pointer for last Measurement of Data
            int nPointerLastDataset = Utility.LAST_LOG_OFFSET_OLD_DIVERS
                + numberOfLoggerParameters * Utility.DATASET_BLOCK_SIZE_OF_MEASURED_VALUES
                + Utility.OFFSET_DATE_LAST_DATASET; // 95(last LogOffset) + NumberOfLoggerParameters * 84 (DataSetBlockSize) + 17 (LastDatasetOffset) = 112 + ...

            byte[] tmpbuffer = new byte[500];

            // Read always 128 Bytes because of M80 ReadFunction
            int nreadoffset = 0;
            int maxbytestoread = 128; // M80 reads always 128 bytes where you request!
            int nreadbytes; // Bytes which are really read by M80 -> sometimes less!
            bool bDataEnd; // unused
            ReadDataM80(out tmpbuffer, nreadoffset, out nreadbytes, out bDataEnd);

            // Calculate a better endoffset because with endoffset always reads 128 multiple values
            int endoffset = nPointerLastDataset / maxbytestoread * maxbytestoread;
            if (endoffset != nPointerLastDataset) {
                endoffset += maxbytestoread;
            }

            byte[] tmpbuffer2 = new byte[endoffset];
            // The first 128 bytes are always copied even when M80 returned fewer, so tmpbuffer
            // must be at least 128 long here.
            Array.Copy(tmpbuffer, 0, tmpbuffer2, nreadoffset, maxbytestoread);
            nreadoffset += maxbytestoread;

            // Read all bytes between startoffset and endoffset with M80
            do {
                ReadDataM80(out tmpbuffer, nreadoffset, out nreadbytes, out bDataEnd);
                Array.Copy(tmpbuffer, 0, tmpbuffer2, nreadoffset, nreadbytes);
                nreadoffset += maxbytestoread;
            }
            while (nreadoffset < endoffset);
            string strDateTimeMeasurement = "";
            DateTime r = DateTime.Now;
            try {
                for (int n = 0; n < 17; n++) {
                    // The 17-character timestamp sits at the start of the last dataset, before
                    // OFFSET_DATE_LAST_DATASET is added.
                    strDateTimeMeasurement += ((char)tmpbuffer2[Utility.LAST_LOG_OFFSET_OLD_DIVERS + numberOfLoggerParameters * Utility.DATASET_BLOCK_SIZE_OF_MEASURED_VALUES + n]).ToString();
                }
                r = Utility.GetDateTimeFromStringReverse(strDateTimeMeasurement);
            }
            catch {
            }
            return r;
        }
        #endregion Method LoggerIssues
    }
}
