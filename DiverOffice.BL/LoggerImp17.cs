/*
 * Implements logger type 17 on top of LoggerImp: each method builds a command with the shared cmd
 * object, exchanges it through conn, and slices the reply. The order inside each method matters.
 * Construct sets ConstructedCommand, ExpectedDataLength, PureDataOffset and PureDataLength;
 * SendAndReceive uses the first two; the slicing uses the last two. So cmd must not be rebuilt
 * between the send and the slice. Device memory is read through M40 or M20 with a five-digit hex
 * pointer. Writes through M20 add a colon after the pointer and check the echoed bytes. Altitude
 * is never sent to the device and is answered with a fixed blank string.
 */
namespace DiverOffice.BL
{
    using System;
    using System.Text;


    public class LoggerImp17 : LoggerImp
    {
        /// <summary>
        /// Sets the type ID and capacity fields; 24000 * 2 gives a capacity of 48000.
        /// </summary>
        public LoggerImp17(ILoggerConnection connection)
            : base(connection)
        {
            this.typeID = 17;
            this.capacity = 24000 * 2;
        }

        /// <summary>
        /// Sends "!5" and checks only the fifth character (index 4) of the data field: a '-' there
        /// returns true, and any other character returns false. A data field shorter than five
        /// characters makes Substring throw.
        /// </summary>
        public override bool LowBatterVoltage()
        {
            this.cmd.Construct("!5");
            string result;
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out result);
            // The data field starts at PureDataOffset in the reply; Substring throws if the reply
            // is shorter than offset plus length.
            string strValue = result.Substring(this.cmd.PureDataOffset, this.cmd.PureDataLength);

            //returns the first value of the battery voltage reading value "X/XX" or "XX/XX"
            if (strValue.Substring(4, 1) == "-")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends G32 and splits the data field into three 10-character readings and a trailing
        /// timestamp: characters 0-9 are pressure, 10-19 temperature and 20-29 conductivity.
        /// </summary>
        public override ActualValueCollection DownloadActualData()
        {
            string result;

            string strCmd = "G32";
            this.cmd.Construct(strCmd);
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out result);
            string strValue = result.Substring(this.cmd.PureDataOffset, this.cmd.PureDataLength);

            // The timestamp is counted from the end of the field, as its last 20 characters,
            // rather than read at a fixed offset.
            DateTime logDateTime = Utility.GetDateTimeFromString(strValue.Substring(strValue.Length - 20));

            ActualValueCollection value = new ActualValueCollection(3);
            // Each reading passes a pair of command codes and its 10-character slice to
            // ReadLoggerParameterActualData, and all three share the one timestamp.
            ParameterActualValue pav = this.ReadLoggerParameterActualData("I14", "V10", strValue.Substring(0, 10), logDateTime, ParameterType.DiverPressure);
            value[0] = pav;
            value[1] = this.ReadLoggerParameterActualData("J14", "U10", strValue.Substring(10, 10), logDateTime, ParameterType.Temperature);
            value[2] = this.ReadLoggerParameterActualData("i14", "v10", strValue.Substring(20, 10), logDateTime, ParameterType.Conductivity);
            return value;
        }

        public override bool ReadRowInCalibrationHistoryTable(out Byte[] byteLoggerDataM40, int nOffset)
        {
            // The offset is formatted as five uppercase hex digits, e.g. 64 becomes "00040". The
            // raw reply bytes are returned whole, not cut to the data field, and the method always
            // returns true.
            string strOffset = nOffset.ToString("X5");
            this.cmd.Construct("M40", strOffset);
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out byteLoggerDataM40);
            return true;
        }

        public override bool ReadCellInCalibrationReferenceTable(out string strCalibrationCell, int nRow, int nColumn)
        {
            // The command is '%' followed by row and column as decimal text, e.g. row 1, column 3
            // gives "%13".
            this.cmd.Construct("%" + nRow.ToString() + nColumn.ToString());
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out strCalibrationCell);
            // The cell value is cut from fixed reply positions 5-9 and trimmed, not located
            // through PureDataOffset.
            strCalibrationCell = strCalibrationCell.Substring(5, 5).Trim();
            return true;
        }

        public override bool WriteCellInCalibrationReferenceTable(string strCalibrationCell, int nRow, int nColumn)
        {
            // Pads the value to five characters so it matches the cell width read by
            // ReadCellInCalibrationReferenceTable; PadRight leaves longer values unchanged. The
            // reply is discarded and true is always returned.
            strCalibrationCell = strCalibrationCell.PadRight(5, ' ');
            this.cmd.Construct("%" + nRow.ToString() + nColumn.ToString(), strCalibrationCell);
            string result;
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out result);
            return true;
        }

        public override bool StartCalibration(string strCalibrationStart)
        {
            // Sends k10 with the given text. The reply overwrites the parameter's local copy and
            // is not used, and the method always returns true.
            this.cmd.Construct("k10", strCalibrationStart);
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out strCalibrationStart);
            return true;
        }

        public override bool RestoreFactorySettings()
        {
            string strCalibrationCell = String.Empty;
            // Loops over i from 0 to 5 and copies six cells: the value read from row 1, column i
            // ("%1i") is written to row 2, column i ("%2i").
            for (int i = 0; i <= 5; i++)
            {
                this.cmd.Construct("%1" + i.ToString());
                this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out strCalibrationCell);

                // Keeps reply positions 5-9 without trimming, so any padding is written back
                // exactly as read.
                strCalibrationCell = strCalibrationCell.Substring(5, 5);
                this.cmd.Construct("%2" + i.ToString(), strCalibrationCell);
                this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out strCalibrationCell);
            }

            // After the loop, k10 and then E are sent without data; their replies land in the same
            // variable and are ignored.
            this.cmd.Construct("k10");
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out strCalibrationCell);
            this.cmd.Construct("E");
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out strCalibrationCell);
            return true;
        }

        public override bool ReadTemperature(out double temperatureValue, out string temperatureUnit)
        {
            this.cmd.Construct("U10");
            string result;
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out result);
            string strValue = result.Substring(this.cmd.PureDataOffset, this.cmd.PureDataLength);
            temperatureValue = Convert.ToDouble(strValue.Substring(0, 10).Trim(), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter);
            temperatureUnit = strValue.Substring(10, 6).Trim();
            return true;
        }

        public override bool ReadCalibrationValue(out string strCalibrationValue)
        {
            this.cmd.Construct("y10");
            string result;
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out result);
            // Takes ten characters from fixed reply position 5 and trims them, instead of using
            // the PureData fields.
            strCalibrationValue = result.Substring(5, 10).Trim();
            return true;
        }

        public override string ReadConductivityRange()
        {
            this.cmd.Construct("t10");
            string result;
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out result);
            // Returns the whole data field untrimmed.
            return result.Substring(this.cmd.PureDataOffset, this.cmd.PureDataLength);
        }

        public override string ReadConductivityType()
        {
            this.cmd.Construct("i14");
            string result;
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out result);
            return result.Substring(this.cmd.PureDataOffset, this.cmd.PureDataLength);
        }

        public override string WriteConductivityType(string conductivityType)
        {
            this.cmd.Construct("i14", conductivityType);
            string result;
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out result);
            // Like the read versions, the write methods return the untrimmed data field of the
            // device's reply.
            return result.Substring(this.cmd.PureDataOffset, this.cmd.PureDataLength);
        }

        public override string WriteConductivityRange(string conductivityRange)
        {
            this.cmd.Construct("t10", conductivityRange);
            string result;
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out result);
            return result.Substring(this.cmd.PureDataOffset, this.cmd.PureDataLength);
        }

        public override string ReadAltitude()
        {
            // Altitude is not exchanged with the device for this type: both the read and the write
            // return 16 spaces, and the value passed to the write is ignored.
            return String.Empty.PadRight(16, ' ');
        }

        public override string WriteAltitude(string strAltitude)
        {
            return String.Empty.PadRight(16, ' ');
        }

        /// <summary>
        /// Writes the cluster bytes with M20 at the CTD sample-method pointer, given as five hex
        /// digits plus ':'. Returns true only when the data field echoed in the reply equals the
        /// bytes written.
        /// </summary>
        public override bool WriteNewSamplingMethodClusters(Byte[] byteValues)
        {
            Byte[] uresult;
            string strPointers = LoggerImp.POINTER_PUMPTEST_SAMPLE_METHOD_CTD.ToString("X5") + ":";
            this.cmd.Construct("M20", strPointers, byteValues);
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out uresult);

            byte[] byteCheckReadValues = new byte[this.cmd.PureDataLength];
            Array.Copy(uresult, this.cmd.PureDataOffset, byteCheckReadValues, 0, this.cmd.PureDataLength);

            return Utility.CompareArray(byteCheckReadValues, byteValues);
        }

        public override bool ReadNewSamplingMethodClusters(out Byte[] byteClusters)
        {
            Byte[] uresult;
            // The read uses the same pointer without the colon, and returns PureDataLength bytes
            // copied from PureDataOffset of the reply.
            string strPointers = LoggerImp.POINTER_PUMPTEST_SAMPLE_METHOD_CTD.ToString("X5");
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
            string strPointerEndName = LoggerImp.POINTER_PUMPTEST_NAME_CTD.ToString("X5") + ":";
            // The display name is stored as UTF-8 in a 32-byte buffer that starts zero-filled.
            byte[] byteValues = new byte[32];
            byte[] name = Encoding.UTF8.GetBytes(strDisplayName);
            // Drops one character at a time until the UTF-8 encoding fits in 32 bytes, so a
            // multi-byte character is removed whole. For example, a name of 40 ASCII characters is
            // cut to 32. A shorter name leaves trailing zero bytes.
            while (name.Length > 32)
            {
                strDisplayName = strDisplayName.Substring(0, strDisplayName.Length - 1);
                name = Encoding.UTF8.GetBytes(strDisplayName);
            }
            Array.Copy(name, byteValues, name.Length);
            // The check buffer is sized from LoggerCommand.GetPureDataLength for M20, taken before
            // Construct, while the copy length comes from the constructed command.
            int pureDataLength = LoggerCommand.GetPureDataLength(strCommand);
            this.cmd.Construct(strCommand, strPointerEndName, byteValues);
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out uresult);

            var byteCheckRead = new byte[pureDataLength];
            Array.Copy(uresult, this.cmd.PureDataOffset, byteCheckRead, 0, this.cmd.PureDataLength);
            return Utility.CompareArray(byteCheckRead, byteValues);
        }

        public override bool ReadNewSamplingMethodDisplayName(out string strDisplayName)
        {
            Byte[] uresult;
            string strPointerEndName = LoggerImp.POINTER_PUMPTEST_NAME_CTD.ToString("X5");
            const string strCommand = "M20";
            this.cmd.Construct(strCommand, strPointerEndName);
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out uresult);

            strDisplayName = "";

            // The length is PureDataLength, the same as in the cluster
            // read above.
            int nLength = this.cmd.PureDataLength;
            byte[] bNewPumpProfile = new byte[nLength];
            Array.Copy(uresult, this.cmd.PureDataOffset, bNewPumpProfile, 0, nLength);
            // Decodes the whole field as UTF-8 and then removes every NUL character, which strips
            // the zero padding left by WriteNewSamplingMethodDisplayName.
            strDisplayName = Encoding.UTF8.GetString(bNewPumpProfile);
            strDisplayName = strDisplayName.Replace(Convert.ToString((char)0), "");

            return true;
        }

        public override string WriteSpecialLocation(string strLocation)
        {
            // The special location is read and written through the two-byte-per-character helpers
            // at the CTD location pointer.
            return this.Write2ByteCharacterLocation(strLocation, LoggerImp.POINTER_TWO_BYTE_LOCATION_NAME_CTD);
        }

        public override string ReadSpecialLocation()
        {
            return this.Read2BytesCharacterLocation(LoggerImp.POINTER_TWO_BYTE_LOCATION_NAME_CTD);
        }

        public override string ReadSpecialLocationForDATHead(DataDownloadMethod dataDownloadMethod)
        {
            // The DAT header location is read from fixed address 0x75500 whatever download method
            // is given; the argument is ignored.
            return this.Read2BytesCharacterLocation(0x75500);
        }

        public override bool CopySpecialLocationWhenStartingLogger()
        {
            // Copies the location from the CTD location pointer to 0x75500. Returns true when the
            // string given back by the write equals the string that was read.
            string location = this.Read2BytesCharacterLocation(LoggerImp.POINTER_TWO_BYTE_LOCATION_NAME_CTD);
            string locationCopy = this.Write2ByteCharacterLocation(location, 0x75500);
            return location.Equals(locationCopy);
        }

        public override bool ReadPartialDownloadSettings(out Byte[] startTimeOfNewData)
        {
            // The partial-download settings are delegated to base helpers, passing the CTD
            // next-sample pointer.
            return this.ReadStartTimeNewData(out startTimeOfNewData, LoggerImp.POINTER_NEXT_SAMPLE_CTD);
        }

        public override bool ResetPartialDownloadSettings()
        {
            return this.ClearStartTimeAndPositionOfNewData(LoggerImp.POINTER_NEXT_SAMPLE_CTD);
        }

        public override bool UpdatePartialDownloadSettings(DateTime NewDataStartTime)
        {
            return this.WriteNewDataStartTimeAsBytes(NewDataStartTime, LoggerImp.POINTER_NEXT_SAMPLE_CTD);
        }

        public override string ReadSampleMethodAndRateDataSeries()
        {
            string result;
            // Reads the memory block at 0x120 ("00120") and returns 17 characters starting 23
            // characters into the data field.
            string strPointer = 0x120.ToString("X5");
            this.cmd.Construct("M40", strPointer);
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out result);
            return result.Substring(this.cmd.PureDataOffset + 23, 17);
        }
    }
}
