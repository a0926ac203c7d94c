/*
 * Builds the text of a MON data file with one hourly pressure record per value passed in, for
 * import tests. The channel block is written twice: once under the logger settings and once, with
 * " from data header" appended to each channel name, under the series settings. The start and end
 * times in the series settings come from the start time and the record count. Every record gets
 * the same temperature, and all numbers and dates are formatted with the invariant culture so the
 * text does not depend on the test machine's locale.
 */
using System;
using System.Globalization;
using System.Text;

namespace DiverOffice.Tests.Part007
{
    /// <summary>
    /// Test helper: the text of a two-channel (pressure, temperature) MON file in the layout the
    /// MON import reads, one hourly record per value.
    /// </summary>
    public static class MonFile
    {
        public static string Text(string location, string serialInformation, DateTime start, params double[] pressures)
        {
            // Records are one hour apart, so three pressures starting at 10:00 end at 12:00. With
            // no pressures the end lies an hour before the start.
            DateTime end = start.AddHours(pressures.Length - 1);
            // {0} is the channel-name suffix: empty for the logger settings and " from data
            // header" for the series settings.
            string channels = @"[Channel 1{0}]
  Identification      =PRESSURE
  Reference level     =400.000 cmH2O
  Range               =1750.000 cmH2O
  Master level        =0.000 cmH2O
  Altitude            =0 m
[Channel 2{0}]
  Identification      =TEMPERATURE
  Reference level     =-20.000 deg C
  Range               =100.000 deg C
";
            StringBuilder text = new StringBuilder(@"Data file for DataLogger.
==============================================================================
COMPANY    : Test
COMP.STATUS: Not appl.
DATE       : 01/03/2024
TIME       : 12:00:00
FILENAME   : test.MON
CREATED BY : Diver-Office 1.0
==========================    BEGINNING OF DATA     ==========================
[Logger settings]
  Instrument type     =Mini-Diver
  Status              =Stopped
  Serial number       =" + serialInformation + @"
  Instrument number   =
                      =0
  Location            =" + location + @"
  Sample period       =H01
  Sample method       =T
  Number of channels  =2
" + string.Format(channels, "") + @"[Series settings]
  Serial number       =" + serialInformation + @"
  Instrument number   =
  Location            =" + location + @"
  Sample period       =00 01 00 00 0
  Sample method       =T
  Start date / time   =" + start.ToString("ss:mm:HH dd/MM/yy", CultureInfo.InvariantCulture) + @"
  End date / time     =" + end.ToString("ss:mm:HH dd/MM/yy", CultureInfo.InvariantCulture) + @"
" + string.Format(channels, " from data header") + @"[Data]
" + pressures.Length + "\n");
            for (int i = 0; i < pressures.Length; i++)
            {
                // Each record is a timestamp, two spaces, the pressure with three decimals, and a
                // fixed temperature of 10.000. For example, 1030 at 10:00 becomes "2024/03/01
                // 10:00:00  1030.000  10.000".
                text.Append(start.AddHours(i).ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture) + "  "
                    + pressures[i].ToString("0.000", CultureInfo.InvariantCulture) + "  10.000\n");
            }
            // The closing marker ends the file after the last record.
            return text.Append("END OF DATA FILE OF DATALOGGER FOR WINDOWS\n").ToString();
        }
    }
}
