/*
 * Logger type 18, with capacity 24000, reads live values, the clock and status by command. It
 * answers sample rate, sample method, pressure range and the data-series sample setting with fixed
 * strings. DownloadActualData and GetClock both send G28 and slice the same data field: two
 * 10-character readings followed by time text.
 */
namespace DiverOffice.BL
{
	using System;


	public class LoggerImp18 : LoggerImp
	{
        public LoggerImp18(ILoggerConnection connection)
            : base(connection)
		{
			this.typeID = 18;
			this.capacity = 24000;
		}

		/// <summary>
		/// Pressure is characters 0-9 and temperature 10-19, each parsed with '.' as the decimal
		/// separator. The units are fixed as cmH2O and ºC, and the timestamp is the last 20
		/// characters.
		/// </summary>
		public override ActualValueCollection DownloadActualData()
		{
			string result;

			string strCmd = "G28";
			this.cmd.Construct(strCmd);
			this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out result);
			string strValue = result.Substring(this.cmd.PureDataOffset, this.cmd.PureDataLength);

			DateTime logDateTime = Utility.GetDateTimeFromString(strValue.Substring(strValue.Length - 20));

			ActualValueCollection value = new ActualValueCollection(2);
			ParameterActualValue pav = new ParameterActualValue("PRESSURE", Convert.ToDouble(strValue.Substring(0, 10).Trim(), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter), "cmH2O", logDateTime, ParameterType.DiverPressure);
			value[0] = pav;
			ParameterActualValue temp = new ParameterActualValue("TEMPERATURE", Convert.ToDouble(strValue.Substring(10, 10).Trim(), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter), "\u00BAC", logDateTime, ParameterType.Temperature);
			value[1] = temp;
			return value;
		}

		public override string ReadLocation()
		{
            int nOffset = 0;
            // Reads memory from offset zero ("00000") and returns 20 characters at fixed reply
            // position 8, not relative to PureDataOffset.
            string strOffset = nOffset.ToString("X5");
            this.cmd.Construct("M40", strOffset);
            string resultM40;
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out resultM40);
            
            return resultM40.Substring(8, 20);
		}

        public override string ReadSampleRate()
        {
            return "H01";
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
            // Returns 17 characters starting 20 characters into the G28 data field, just after the
            // two readings.
            return result.Substring(this.cmd.PureDataOffset + 20, 17);

        }

        public override string ReadStatusAndMemory()
        {
            this.cmd.Construct("#14");
            string result;
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, this.cmd.ExpectedDataLength, out result);
            // Returns the #14 data field untrimmed.
            return result.Substring(this.cmd.PureDataOffset, this.cmd.PureDataLength);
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

        public override string ReadSampleMethodAndRateDataSeries()
        {
            // name "00", every hour
            return "00 01:00:00 0 T   ";
        }

        /// <summary>
        /// Sends H with 0 as the expected data length, ignores the reply and always returns true.
        /// </summary>
        public override bool DxtSwitchOffRadio()
        {
            this.cmd.Construct("H");
            string result;
            this.conn.SendAndReceive(this.cmd.ConstructedCommand, 0, out result);
            return true;
        }
	}
}
