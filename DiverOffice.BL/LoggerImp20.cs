/*
 * Logger type 20, with capacity 24000, takes both its live values and its clock from the G28 data
 * field, while sample method and pressure range are fixed strings. The special location is read
 * and written at the DXT20 pointer and copied to fixed address 0xF0000. The DAT header location is
 * read from that address. Partial-download state uses the base helpers with the DXT20 next-sample
 * pointer.
 */
namespace DiverOffice.BL
{
	using System;


	public class LoggerImp20 : LoggerImp
	{
        public LoggerImp20(ILoggerConnection connection)
            : base(connection)
		{
            this.typeID = 20;
			this.capacity = 24000;
		}

        public override string ReadSampleMethod()
        {
            return "T   ";
        }

        public override string ReadPressureRange()
        {
            // pressure adjustment 750 cm H2O
            return "750.0     CMH2O ";
        }

        public override string GetClock()
        {
            this.cmd.Construct("G28");
            string result;
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out result);
            // Returns the 17 characters that follow the two 10-character readings in the G28 data
            // field.
            return result.Substring(this.cmd.PureDataOffset + 20, 17);
        }

        public override string ReadStatusAndMemory()
        {
            this.cmd.Construct("#14");
            string result;
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out result);
            return result.Substring(this.cmd.PureDataOffset, this.cmd.PureDataLength);
        }

        public override bool DxtSwitchOffRadio()
        {
            // Sends H with 0 as the expected data length, ignores the reply and returns true.
            this.cmd.Construct("H");
            string result;
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, 0, out result);
            return true;
        }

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

        public override ActualValueCollection DownloadActualData()
		{
            string result;

            string strCmd = "G28";
            this.cmd.Construct(strCmd);
			this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out result);
			// Pressure is characters 0-9 and temperature 10-19, parsed with '.' as the decimal
			// separator. The timestamp is the last 20 characters.
			string strValue = result.Substring(this.cmd.PureDataOffset, this.cmd.PureDataLength);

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
            // Altitude is not exchanged with the device; both methods return 16 spaces.
            return String.Empty.PadRight(16, ' ');
        }

        public override string WriteAltitude(string strAltitude)
        {
            return String.Empty.PadRight(16, ' ');
        }

        public override string WriteSpecialLocation(string strLocation)
        {
            return this.Write2ByteCharacterLocation(strLocation, LoggerImp.POINTER_TWO_BYTE_LOCATION_NAME_DXT20);
        }

        public override string ReadSpecialLocation()
        {
            return this.Read2BytesCharacterLocation(LoggerImp.POINTER_TWO_BYTE_LOCATION_NAME_DXT20);
        }

        public override string ReadSpecialLocationForDATHead(DataDownloadMethod dataDownloadMethod)
        {
            // Reads fixed address 0xF0000 for every download method; the argument is ignored.
            return this.Read2BytesCharacterLocation(0xF0000);
        }

        public override bool CopySpecialLocationWhenStartingLogger()
        {
            // Copies the DXT20 location to 0xF0000 and returns true when the string given back by
            // the write equals the one read.
            string location = this.Read2BytesCharacterLocation(LoggerImp.POINTER_TWO_BYTE_LOCATION_NAME_DXT20);
            string locationCopy = this.Write2ByteCharacterLocation(location, 0xF0000);
            return location.Equals(locationCopy);
        }

        public override bool ReadPartialDownloadSettings(out Byte[] startTimeOfNewData)
        {
            // Partial-download state is delegated to base helpers with the DXT20 next-sample
            // pointer.
            return this.ReadStartTimeNewData(out startTimeOfNewData, LoggerImp.POINTER_NEXT_SAMPLE_DXT20);
        }

        public override bool ResetPartialDownloadSettings()
        {
            return this.ClearStartTimeAndPositionOfNewData(LoggerImp.POINTER_NEXT_SAMPLE_DXT20);
        }

        public override string ReadSampleMethodAndRateDataSeries()
        {
            string result;
            // Reads memory at 0xC0 and returns 17 characters starting 35 characters into the data
            // field.
            string strPointer = 0xC0.ToString("X5");
            this.cmd.Construct("M40", strPointer);
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out result);
            return result.Substring(this.cmd.PureDataOffset + 35, 17);
        }
    }
}
