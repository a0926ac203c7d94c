/*
 * Logger type 19, with capacity 72000, reads and writes settings by command and by memory pointer,
 * using the TD_19_21 pointer constants. The special location is kept in three places: a main
 * pointer, 0xB5100 for the primary DAT head and 0xB5200 for the backup DAT head. The methods here
 * read, write and copy between these three in a fixed order. Partial-download state is a
 * 17-character time string exchanged with command d11 rather than through memory pointers.
 */
namespace DiverOffice.BL
{
	using System;
	using System.Globalization;
	using System.Text;


	public class LoggerImp19 : LoggerImp
	{
        public LoggerImp19(ILoggerConnection connection)
            : base(connection)
		{
            this.typeID = 19;
			this.capacity = 72000;
		}

        /// <summary>
        /// Returns true only when the fifth character of the "!5" data field is '-'.
        /// </summary>
        public override bool LowBatterVoltage()
        {
            this.cmd.Construct("!5");
            string result;
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out result);
            string strValue = result.Substring(this.cmd.PureDataOffset, this.cmd.PureDataLength);

            //returns the first value of the battery voltage reading value "X/XX" or "XX/XX"
            if (strValue.Substring(4, 1) == "-")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends G28. Pressure is characters 0-9 and temperature 10-19, both parsed with '.' as the
        /// decimal separator, and the timestamp is the last 20 characters.
        /// </summary>
        public override ActualValueCollection DownloadActualData()
		{
            string result;

			string strCmd = "G28";
            this.cmd.Construct(strCmd);
			this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out result);
			string strValue = result.Substring(this.cmd.PureDataOffset,this.cmd.PureDataLength);

		    DateTime logDateTime = Utility.GetDateTimeFromString(strValue.Substring(strValue.Length - 20));
		
			ActualValueCollection value = new ActualValueCollection(2);
			ParameterActualValue pav = new ParameterActualValue("PRESSURE", Convert.ToDouble(strValue.Substring(0, 10).Trim(), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter), "cmH2O", logDateTime, ParameterType.DiverPressure);
			value[0] = pav;
			ParameterActualValue temp = new ParameterActualValue("TEMPERATURE", Convert.ToDouble(strValue.Substring(10, 10).Trim(), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter), "\u00BAC", logDateTime, ParameterType.Temperature);
			value[1] = temp;
			return value;
		}

        public override string ReadAltitude()
        {
            return String.Empty.PadRight(16, ' ');
        }

        public override string WriteAltitude(string strAltitude)
        {
            return String.Empty.PadRight(16, ' ');
        }

        /// <summary>
        /// Writes the clusters at the TD_19_21 sample-method pointer and returns true only when the
        /// echoed data field matches the bytes written.
        /// </summary>
        public override bool WriteNewSamplingMethodClusters(Byte[] byteValues)
        {
            Byte[] uresult;
            string strPointers = POINTER_PUMPTEST_SAMPLE_METHOD_TD_19_21.ToString("X5") + ":";
            this.cmd.Construct("M20", strPointers, byteValues);
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out uresult);

            // check the write: compare the returned value with the written value.
            byte[] byteCheckReadValues = new byte[this.cmd.PureDataLength];
            Array.Copy(uresult, this.cmd.PureDataOffset, byteCheckReadValues, 0, this.cmd.PureDataLength);

            return (Utility.CompareArray(byteCheckReadValues, byteValues));
        }

        public override bool ReadNewSamplingMethodClusters(out Byte[] byteClusters)
        {
            Byte[] uresult;
            string strPointers = POINTER_PUMPTEST_SAMPLE_METHOD_TD_19_21.ToString("X5");
            this.cmd.Construct("M20", strPointers);
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out uresult);
            byteClusters = new byte[this.cmd.PureDataLength];
            Array.Copy(uresult, this.cmd.PureDataOffset, byteClusters, 0, this.cmd.PureDataLength);
            return true;
        }

        public override bool WriteNewSamplingMethodDisplayName(string strDisplayName)
        {
            Byte[] uresult;
            const string strCommand = "M20";
            string strPointerEndName = POINTER_PUMPTEST_NAME_TD_19_21.ToString("X5") + ":";
            byte[] byteValues = new byte[32];
            byte[] name = Encoding.UTF8.GetBytes(strDisplayName);
            // Removes whole characters until the UTF-8 name fits in 32 bytes; the unused bytes
            // stay zero.
            while (name.Length > 32)
            {
                strDisplayName = strDisplayName.Substring(0, strDisplayName.Length - 1);
                name = Encoding.UTF8.GetBytes(strDisplayName);
            }
            Array.Copy(name, byteValues, name.Length);

            // The check buffer size comes from the static M20 length, taken before Construct; the
            // copy length comes from the constructed command.
            int pureDataLength = LoggerCommand.GetPureDataLength(strCommand);
            this.cmd.Construct(strCommand, strPointerEndName, byteValues);
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out uresult);

            // check the write: compare the returned value with the written value.
            var byteCheckRead = new byte[pureDataLength];
            Array.Copy(uresult, this.cmd.PureDataOffset, byteCheckRead, 0, this.cmd.PureDataLength);
            return Utility.CompareArray(byteCheckRead, byteValues);
        }

        public override bool ReadNewSamplingMethodDisplayName(out string strDisplayName)
        {
            Byte[] uresult;
            string strPointerEndName = POINTER_PUMPTEST_NAME_TD_19_21.ToString("X5");
            const string strCommand = "M20";
            this.cmd.Construct(strCommand, strPointerEndName);
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out uresult);
            strDisplayName = "";

            // The buffer length is PureDataLength. The zero padding is
            // removed after decoding.
            int nLength = this.cmd.PureDataLength;
            byte[] bNewPumpProfile = new byte[nLength];
            Array.Copy(uresult, this.cmd.PureDataOffset, bNewPumpProfile, 0, nLength);
            strDisplayName = Encoding.UTF8.GetString(bNewPumpProfile);
            // Removing every NUL strips the zero padding written by
            // WriteNewSamplingMethodDisplayName.
            strDisplayName = strDisplayName.Replace(Convert.ToString((char)0), "");


            return true;
        }

        public override string WriteSpecialLocation(string strLocationL14)
        {
            // Reads both fixed-address copies before writing the main location and writes them
            // back afterwards. This ensures 0xB5100 and 0xB5200 hold, after the call, the values
            // read before it. Returns the string given back by the main write.
            string locationBankFirst = this.Read2BytesCharacterLocation(0xB5100);
            string locationBankSecond = this.Read2BytesCharacterLocation(0xB5200);
            string location = this.Write2ByteCharacterLocation(strLocationL14, POINTER_TWO_BYTE_LOCATION_NAME_TD_19_21);
            this.Write2ByteCharacterLocation(locationBankFirst, 0xB5100);
            this.Write2ByteCharacterLocation(locationBankSecond, 0xB5200);
            return location;
        }

        public override string ReadSpecialLocation()
        {
            return this.Read2BytesCharacterLocation(POINTER_TWO_BYTE_LOCATION_NAME_TD_19_21);
        }

        public override string ReadSpecialLocationForDATHead(DataDownloadMethod dataDownloadMethod)
        {
            // read the stored location for the primary and the backup dat-file with the two bytes per sign format
            string location1;
            // Backup selects 0xB5200, and every other method selects 0xB5100.
            if (dataDownloadMethod == DataDownloadMethod.Backup)
                location1 = this.Read2BytesCharacterLocation(0xB5200);
            else
                location1 = this.Read2BytesCharacterLocation(0xB5100);
            return location1;
        }

        public override string ReadSpecialLocationForBackupDATHead()
        {
            // Always reads the backup address 0xB5200.
            return this.Read2BytesCharacterLocation(0xB5200);
        }

        public override bool CopySpecialLocationWhenStartingLogger()
        {
            string location = this.Read2BytesCharacterLocation(LoggerImp.POINTER_TWO_BYTE_LOCATION_NAME_TD_19_21);
            // The old value at 0xB5100 must be read before it is overwritten.
            string location1 = this.Read2BytesCharacterLocation(0xB5100);
          
            // The main location is written back to its own pointer, copied to 0xB5100, and the
            // earlier 0xB5100 value moves to 0xB5200.
            string locationCopy = this.Write2ByteCharacterLocation(location, LoggerImp.POINTER_TWO_BYTE_LOCATION_NAME_TD_19_21);
            string locationCopy1 = this.Write2ByteCharacterLocation(location, 0xB5100);
            string locationCopy2 = this.Write2ByteCharacterLocation(location1, 0xB5200);

            // True when both writes of the main location give back equal strings and the value
            // moved to 0xB5200 comes back unchanged.
            return locationCopy.Equals(locationCopy1) && locationCopy2.Equals(location1);
        }

        public override bool ReadPartialDownloadSettings(out Byte[] startTimeOfNewData)
        {
            this.cmd.Construct("d11");
			string result;
			this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out result);
            startTimeOfNewData = new byte[17];
            for (int i = 0; i < startTimeOfNewData.Length; i++)
            {
                startTimeOfNewData[i] = 254;
            }
            result = result.Substring(this.cmd.PureDataOffset, this.cmd.PureDataLength);
            // The returned array is the ASCII encoding of the d11 data field, one byte per
            // character, so its length is PureDataLength.
            startTimeOfNewData = Encoding.ASCII.GetBytes(result);
            return true;
        }

        public override bool ResetPartialDownloadSettings()
        {
            // Resets by writing 17 characters of U+00FF, the same length as the time string
            // written by UpdatePartialDownloadSettings.
            this.cmd.Construct("d11", new string('\u00FF', 17));
			string result;
			this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out result);
			return true;
        }

        public override bool UpdatePartialDownloadSettings(DateTime newDataStartTime)
        {
            string result;
            // Formats seconds, then minutes, then hours, followed by day/month/two-digit year. For
            // example, 14:05:09 starts as "09:05:14". The result always has 17 characters.
            string strTime = newDataStartTime.ToString("ss:mm:HH dd/MM/yy", CultureInfo.InvariantCulture);
            this.cmd.Construct("d11", strTime);
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out result);
            return true;
        }

        public override string ReadSampleMethodAndRateDataSeries()
        {
            string result;
            // Reads memory at 0xC0 ("000C0") and returns 17 characters starting 35 characters into
            // the data field.
            string strPointer = 0xC0.ToString("X5");
            this.cmd.Construct("M40", strPointer);
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out result);
            return result.Substring(this.cmd.PureDataOffset + 35, 17);
        }

        public override bool SetDataDownloadMethod(DataDownloadMethod dataDownloadMethod)
        {
            string result;
            // Sends b1 with "1" for Backup and "0" for any other method; the reply is ignored and
            // true is returned.
            if (dataDownloadMethod == DataDownloadMethod.Backup)
            {
                this.cmd.Construct("b1", "1");
                this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out result);
            }
            else
            {
                this.cmd.Construct("b1", "0");
                this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out result);
            }
            return true;
        }

        public override Baudrate SetBaudRate(Baudrate baudRate)
        {
            // The digit sent is the rate value divided by 9600, plus one. For an enum value of
            // 19200 that gives 2 + 1 = 3.
            this.cmd.Construct("*1", (((int)baudRate / 9600) + 1).ToString());
            string strResult;
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out strResult);
            strResult = strResult.Substring(this.cmd.PureDataOffset, this.cmd.PureDataLength);
            // A reply of "3" maps to baud19k2, and any other reply maps to baud9k6.
            return (strResult == "3") ? Baudrate.baud19k2 : Baudrate.baud9k6;
        }

        public override int GetPointerDiagnosticLifetimeData()
        {
            return POINTER_DIAGNOSTIC_LIFETIME_DATA_TD_19_21;
        }
	}
}
