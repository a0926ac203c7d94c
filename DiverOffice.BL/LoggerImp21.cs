/*
 * Drives one logger model over a command connection: each operation builds a command in the
 * inherited cmd object, sends it through conn, and cuts the reply down to its data part using
 * cmd.PureDataOffset and cmd.PureDataLength. Those offsets describe the most recently constructed
 * command, so Construct must come before SendAndReceive and before the reply is sliced. Memory
 * fields are addressed by a pointer written as five hex digits. In the M20 writes here that
 * pointer carries a trailing colon, while reads send it bare. Location names live in three slots:
 * a main slot, a slot read for live downloads and a slot read for backup downloads.
 */
using System;
using System.Text;
using DiverOffice.DB;
using System.Data.Odbc;
using System.Data;

namespace DiverOffice.BL
{
  public class LoggerImp21 : LoggerImp
  {
    public LoggerImp21(ILoggerConnection connection) : base(connection)
    {
      typeID = 21;
      capacity = 144000;
    }

    public override bool LowBatterVoltage()
    {
      //Read the ALARM PV,!5
      cmd.Construct("!5");
      string output;
      conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out output);

      // The alarm reading counts as low battery only when the fifth character of its data part
      // (index 4) is a minus sign; any other character there gives false.
      if (output.Substring(cmd.PureDataOffset, cmd.PureDataLength).Substring(4, 1) == "-") { return true; }
      else { return false; }
    }

    public override ActualValueCollection DownloadActualData()
    {
      string value;
      string command = "G28"; //Reqest for actual measurement with temperature register.
      cmd.Construct(command);
      conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out value);
      // The G28 data part holds pressure in its first 10 characters, temperature in the next 10
      // and a 20-character timestamp at its end, and both readings share that timestamp.
      string actualData = value.Substring(cmd.PureDataOffset, cmd.PureDataLength);
      DateTime dateTime = Utility.GetDateTimeFromString(actualData.Substring(actualData.Length - 20));

      ActualValueCollection actualValues = new ActualValueCollection(2);
      // Values are parsed with a dot as decimal separator whatever the current culture, so a field
      // such as "  1034.567" becomes 1034.567; a field that is not numeric throws FormatException.
      ParameterActualValue pav = new ParameterActualValue("PRESSURE", Convert.ToDouble(actualData.Substring(0, 10).Trim(), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter),
                          "cmH2O", dateTime, ParameterType.DiverPressure);
      actualValues[0] = pav;

      ParameterActualValue pav2 = new ParameterActualValue("TEMPERATURE", Convert.ToDouble(actualData.Substring(10, 10).Trim(), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter),
                                                           "ºC", dateTime, ParameterType.Temperature);
      actualValues[1] = pav2;

      return actualValues;
    }

    /// <summary>
    /// This model sends nothing to or reads nothing from the logger for altitude; both altitude
    /// methods answer with 16 spaces whatever the input.
    /// </summary>
    public override string ReadAltitude()
    {
      return "".PadRight(16, ' ');
    }

    public override string WriteAltitude(string strAltitude)
    {
      return "".PadRight(16, ' ');
    }

    public override bool WriteNewSamplingMethodClusters(byte[] byteValues)
    {
      byte[] outputBytes;
      // The pointer constant becomes five uppercase hex digits plus a colon, in the same way that
      // 192 would give "000C0:".
      string pointer = POINTER_PUMPTEST_SAMPLE_METHOD_TD_19_21.ToString("X5") + ":";
      cmd.Construct("M20", pointer, byteValues);
      conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out outputBytes);
      byte[] dataFromLogg = new byte[cmd.PureDataLength];
      Array.Copy(outputBytes, cmd.PureDataOffset, dataFromLogg, 0, cmd.PureDataLength);
      // Success means the logger echoed back exactly the bytes written; any mismatch returns
      // false.
      return Utility.CompareArray(dataFromLogg, byteValues);
    }

    public override bool ReadNewSamplingMethodClusters(out byte[] byteClusters)
    {
      byte[] outputBytes;
      string pointer = POINTER_PUMPTEST_SAMPLE_METHOD_TD_19_21.ToString("X5");
      cmd.Construct("M20", pointer);
      conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out outputBytes);
      byteClusters = new byte[cmd.PureDataLength];
      Array.Copy(outputBytes, cmd.PureDataOffset, byteClusters, 0, cmd.PureDataLength);
      // Returns true without checking the reply; the out array holds the raw data part as
      // received.
      return true;
    }

    public override bool WriteNewSamplingMethodDisplayName(string strDisplayName)
    {
      byte[] outputBytes;
      string command = "M20";
      string pointer = POINTER_PUMPTEST_NAME_TD_19_21.ToString("X5") + ":";
      byte[] newDisplayName = new byte[32];
      // The name goes into a fixed 32-byte field. Whole characters are dropped from the end until
      // the UTF-8 encoding fits, so a multi-byte character is never split, and the unused tail of
      // the field stays zero.
      byte[] strDisplayNameArr = Encoding.UTF8.GetBytes(strDisplayName);
      // If the setting name must be shortened to fit
      while (strDisplayNameArr.Length > 32)
      {
        strDisplayName = strDisplayName.Substring(0, strDisplayName.Length - 1);
        strDisplayNameArr = Encoding.UTF8.GetBytes(strDisplayName);
      }
      Array.Copy(strDisplayNameArr, newDisplayName, strDisplayNameArr.Length);
      int dataLength = LoggerCommand.GetPureDataLength(command);
      cmd.Construct(command, pointer, newDisplayName);
      conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out outputBytes);
      byte[] dataFromLogg = new byte[dataLength];
      Array.Copy(outputBytes, cmd.PureDataOffset, dataFromLogg, 0, cmd.PureDataLength);
      // The echo is compared with the whole zero-padded buffer, not just the name bytes.
      return Utility.CompareArray(dataFromLogg, newDisplayName);
    }

    public override bool ReadNewSamplingMethodDisplayName(out string strDisplayName)
    {
      byte[] output;
      string pointer = POINTER_PUMPTEST_NAME_TD_19_21.ToString("X5");
      cmd.Construct("M20", pointer);
      conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out output);
      strDisplayName = "";

      // Only display name is returned
      int count = cmd.PureDataLength;

      byte[] dataPart = new byte[count];
      // Go to log data start
      Array.Copy(output, cmd.PureDataOffset, dataPart, 0, count);
      strDisplayName = Encoding.UTF8.GetString(dataPart);

      //Remove the \0 chars that fill the rest of the field
      strDisplayName = strDisplayName.Replace("\0", "");
      return true;
    }

    public override string WriteSpecialLocation(string strLocationL14)
    {
      // Snapshots the live and backup copies before writing the main location, then writes those
      // snapshots back, so both copies end with the values they held before the call; the result
      // is what the main write returned.
      string strlocationLivePos = Read2BytesCharacterLocation(741632);
      string strlocationBackupPos = Read2BytesCharacterLocation(741888);

      string strReturnedOperatorLocation = Write2ByteCharacterLocation(strLocationL14, POINTER_TWO_BYTE_LOCATION_NAME_TD_19_21);

      Write2ByteCharacterLocation(strlocationLivePos, 741632);
      Write2ByteCharacterLocation(strlocationBackupPos, 741888);
      return strReturnedOperatorLocation;
    }

    public override string ReadSpecialLocation()
    {
      return Read2BytesCharacterLocation(POINTER_TWO_BYTE_LOCATION_NAME_TD_19_21);
    }

    public override string ReadSpecialLocationForDATHead(DiverOffice.BL.DataDownloadMethod dataDownloadMethod)
    {
      string strLocation;
      // Backup downloads read the slot at 741888; every other method reads 741632, the same slot
      // that holds the live copy elsewhere in this class.
      if (dataDownloadMethod == DataDownloadMethod.Backup)
      {
        strLocation = Read2BytesCharacterLocation(741888);
      }
      else
      {
        strLocation = Read2BytesCharacterLocation(741632);
      }
      return strLocation;
    }

    public override string ReadSpecialLocationForBackupDATHead()
    {
      return Read2BytesCharacterLocation(741888);
    }

    public override bool CopySpecialLocationWhenStartingLogger()
    {
      // Order matters here: the 741632 slot is read before it is overwritten, so its former
      // content moves to 741888 while the main location is copied into 741632. The result is true
      // when the main and 741632 writes return the same text and the 741888 write returns what was
      // read.
      string strlocationLivePos = Read2BytesCharacterLocation(POINTER_TWO_BYTE_LOCATION_NAME_TD_19_21);
      string strlocationOpPos = Read2BytesCharacterLocation(741632);
      string strOperLocW = Write2ByteCharacterLocation(strlocationLivePos, POINTER_TWO_BYTE_LOCATION_NAME_TD_19_21);
      string strOperLoc = Write2ByteCharacterLocation(strlocationLivePos, 741632);
      string strServLoc = Write2ByteCharacterLocation(strlocationOpPos, 741888);
      return strOperLocW.Equals(strOperLoc) && strServLoc.Equals(strlocationOpPos);
    }

    public override bool ReadPartialDownloadSettings(out byte[] startTimeOfNewData)
    {
      cmd.Construct("d11");
      string strLogStartTime;
      conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out strLogStartTime);
      startTimeOfNewData = new byte[17];
      for (int i = 0; i < startTimeOfNewData.Length; i++)
      {
        startTimeOfNewData[i] = 254;
      }
      // The array handed back is the ASCII encoding of the reply's data part, which replaces the
      // array filled above.
      strLogStartTime = strLogStartTime.Substring(cmd.PureDataOffset, cmd.PureDataLength);
      startTimeOfNewData = System.Text.Encoding.ASCII.GetBytes(strLogStartTime);
      return true;
    }

    public override bool ResetPartialDownloadSettings()
    {
      // Writes a fixed 17-character fill in place of a start time, the same length as a time
      // formatted by UpdatePartialDownloadSettings.
      cmd.Construct("d11", "ÿÿÿÿÿÿÿÿÿÿÿÿÿÿÿÿÿ"); //ss:mm:HH dd/MM/yy
      string strReturnedValue;
      conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out strReturnedValue);
      return true;
    }

    public override bool UpdatePartialDownloadSettings(DateTime newDataStartTime)
    {
      string strReturnedValue;
      // Invariant culture keeps ':' and '/' literal, giving 17 characters: seconds, minutes,
      // hours, then day, month and two-digit year.
      string newStartTime = newDataStartTime.ToString("ss:mm:HH dd/MM/yy", System.Globalization.CultureInfo.InvariantCulture);
      cmd.Construct("d11", newStartTime); //ss:mm:HH dd/MM/yy
      conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out strReturnedValue);
      return true;
    }

    public override string ReadSampleMethodAndRateDataSeries()
    {
      string strReturnedValue;
      // 192 formatted as five hex digits is "000C0"; the method returns the 17 characters that
      // start 35 characters into the data part of the M40 reply.
      string pointer = 192.ToString("X5");
      cmd.Construct("M40", pointer);
      conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out strReturnedValue);
      return strReturnedValue.Substring(cmd.PureDataOffset + 35, 17);
    }

    public override bool SetDataDownloadMethod(DataDownloadMethod dataDownloadMethod)
    {
      string output;
      // Backup sends flag "1" and any other method "0"; the reply is not checked, and the method
      // always returns true.
      if (dataDownloadMethod == DataDownloadMethod.Backup)
      {
        cmd.Construct("b1", "1");
        conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out output);
      }
      else
      {
        cmd.Construct("b1", "0");
        conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out output);
      }
      return true;
    }

    public override Baudrate SetBaudRate(Baudrate baudRate)
    {
      // The code sent is the enum's integer value divided by 9600, plus one, so an underlying
      // value of 19200 would send "3". Only a reply of "3" maps back to baud19k2; any other reply
      // yields baud9k6.
      cmd.Construct("*1", (int)((int)baudRate / 9600 + 1) + "");
      string strReturnedValue;
      conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out strReturnedValue);
      strReturnedValue = strReturnedValue.Substring(cmd.PureDataOffset, cmd.PureDataLength);
      if (strReturnedValue == "3")
      {
        return Baudrate.baud19k2;
      }
      else
      {
        return Baudrate.baud9k6;
      }
    }

    public override int GetPointerDiagnosticLifetimeData()
    {
      return POINTER_DIAGNOSTIC_LIFETIME_DATA_TD_19_21;
    }
  }
}
