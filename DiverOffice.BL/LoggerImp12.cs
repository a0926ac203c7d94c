using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows;

namespace DiverOffice.BL
{
    /// <summary>
    /// LoggerImp12 Class
    /// A LoggerImp12 object is able to interact with a logger of type 12
    /// </summary>
    public class LoggerImp12 : LoggerImp
    {
        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connection">ILoggerConnection object</param>
        public LoggerImp12(ILoggerConnection connection): base(connection)
        {
            typeID = 12;
            capacity = 16000; //Capacity is fixed to 16K.
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Read height above sea level, returns entire data from Logger, ex, 0000120116.4
        /// The first 10 digits are altitude meters and 11th tab and the last 6 digits is unit
        /// </summary>
        /// <returns>Data from logger</returns>
        public override string ReadAltitude()
        {
            cmd.Construct("Q10");
            string loggerData;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out loggerData);
            // The reply is a 10-character altitude value followed by a 6-character unit.
            string result = loggerData.Substring(cmd.PureDataOffset, cmd.PureDataLength);

            // for Hydrovolt 4 bugfix 'U30716' -> 'meter'
            if (result.Trim().Length > 0)
            {
                string dataOnly = result.Substring(0, 10);
                string unitOnly = result.Substring(10, 6).Trim();
                // An unrecognised, non-empty unit is normalised by its first letter and padded
                // back to 6 characters.
                if (!Telnetia.Ms.Units.UnitConverter.Length.IsValidUnit(unitOnly) && unitOnly.Length > 0)
                {
                    if (unitOnly.Substring(0, 1).ToLower().Equals("m"))
                        unitOnly = UnitConvertWrapper.Meter;
                    else if (unitOnly.Substring(0, 1).ToLower().Equals("f"))
                        unitOnly = UnitConvertWrapper.Feet;

                    unitOnly = unitOnly.PadRight(6, ' ');
                    result = dataOnly + unitOnly;
                }
            }

            return result;
        }

        /// <summary>
        /// Read actual data from logger
        /// </summary>
        /// <returns>ActualValueCollection object</returns>
        public override ActualValueCollection DownloadActualData()
        {
            string loggerData, datetimeStr;
            // One G32 reply carries three 10-character raw fields (pressure, temperature,
            // conductivity) and ends with a 20-character date and time.
            string cmdStr = "G32";
            cmd.Construct(cmdStr);
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out loggerData);
            datetimeStr = loggerData.Substring(cmd.PureDataOffset, cmd.PureDataLength);
            // The timestamp is taken from the last 20 characters, so it does not depend on the
            // total reply length.
            DateTime measurementDateTime = Utility.GetDateTimeFromString(datetimeStr.Substring(datetimeStr.Length - 20));

            ActualValueCollection actualValues = new ActualValueCollection(3);

            ParameterActualValue value;

            // The raw pressure field at 0..10 is passed in, so the pressure is not read a second
            // time.
            value = ReadLoggerParameterActualData("I14", "V10", datetimeStr.Substring(0, 10), measurementDateTime, ParameterType.DiverPressure); // read data
            // The pressure is relative and is converted to absolute using the logger's altitude
            // and unit.
            string altitudeTmp = ReadAltitude();
            value.ParameterValueUnit.Value =
                Utility.ConvertPressureFromRelativeToAbsolute(value.ParameterValueUnit.Value, value.ParameterValueUnit.ExportUnit, Convert.ToDouble(altitudeTmp.Substring(0, 10).Trim(), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter), altitudeTmp.Substring(10, 6).Trim());
            actualValues[0] = value;

            // Temperature comes from characters 10..20 and conductivity from 20..30, sharing the
            // single measurement time.
            actualValues[1] = ReadLoggerParameterActualData("J14", "U10", datetimeStr.Substring(10, 10), measurementDateTime, ParameterType.Temperature);
            actualValues[2] = ReadLoggerParameterActualData("i14", "v10", datetimeStr.Substring(20, 10), measurementDateTime, ParameterType.Conductivity);

            return actualValues;
        }

        /// <summary>
        /// Read the historical memory from logger
        /// </summary>
        /// <param name="byteLoggerDataM40">loggerData return from logger</param>
        /// <param name="nOffset">offset nOffset</param>
        /// <returns>True(successed) or false(failed) for this operation</returns>
        public override bool ReadRowInCalibrationHistoryTable(out byte[] byteLoggerDataM40, int nOffset)
        {
            // The offset is sent as 5 uppercase hex digits. For example, 255 becomes "000FF".
            cmd.Construct("M40", nOffset.ToString("X5"));
            // The raw reply bytes are handed back as they are. The method reports true whatever
            // the reply holds.
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out byteLoggerDataM40);
            return true;
        }

        /// <summary>
        /// Read cell in calibration reference table
        /// </summary>
        /// <param name="strCalibrationCell">String for value in cell</param>
        /// <param name="nRow">Row index</param>
        /// <param name="nColumn">Column index</param>
        /// <returns>True</returns>
        public override bool ReadCellInCalibrationReferenceTable(out string strCalibrationCell, int nRow, int nColumn)
        {
            // The row and column are concatenated as decimal text. For example, row 1 and column 3
            // give "%13", so single-digit indices are assumed.
            cmd.Construct("%" + nRow + nColumn);
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out strCalibrationCell);
            // The cell value sits at characters 5..10 of the raw reply, not at the command's
            // pure-data offset.
            strCalibrationCell = strCalibrationCell.Substring(5, 5).Trim();
            return true;
        }

        /// <summary>
        /// Write cell to calibration reference table
        /// </summary>
        /// <param name="strCalibrationCell">String to value in cell</param>
        /// <param name="nRow">Row index</param>
        /// <param name="nColumn">Column index</param>
        /// <returns>True</returns>
        public override bool WriteCellInCalibrationReferenceTable(string strCalibrationCell, int nRow, int nColumn)
        {
            // The cell is padded to 5 characters, the width read back at characters 5..10.
            strCalibrationCell = strCalibrationCell.PadRight(5, ' ');
            cmd.Construct("%" + nRow + nColumn, strCalibrationCell);
            string loggerData;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out loggerData);
            return true;
        }

        /// <summary>
        /// Start calibration, write calibration value back to logger
        /// </summary>
        /// <param name="strCalibrationStart">Calibration value</param>
        /// <returns>True(successed) or false(failed) for this operation</returns>
        public override bool StartCalibration(string strCalibrationStart)
        {
            cmd.Construct("k10", strCalibrationStart);
            // The reply overwrites the local parameter only. The method always returns true.
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out strCalibrationStart);
            return true;
        }

        /// <summary>
        /// Restore factory settings, reset factory defined data to the logger, return true (suceeded) or false
        /// </summary>
        /// <returns>successfull operation: True, or failure operation: false </returns>
        public override bool RestoreFactorySettings()
        {
            string loggerData = string.Empty;

            // Rows 1 and 2 are walked for columns 0 to 5 inclusive, copying each 5-character cell
            // from "%1i" into "%2i".
            for (int i = 0; i <= 5; i++)
            {
                cmd.Construct("%1" + i);
                conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out loggerData);
                // Only the 5-character value at offset 5 is kept, so it can be sent straight back
                // as the write payload.
                loggerData = loggerData.Substring(5, 5);

                cmd.Construct("%2" + i, loggerData);
                conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out loggerData);
            }

            // After the copy, k10 is sent with no value and then E is sent. This order is kept so
            // the copied table is in place before these commands run.
            cmd.Construct("k10");
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out loggerData);

            cmd.Construct("E");
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out loggerData);

            // Returns true whether or not the logger accepted the writes.
            return true;
        }

        /// <summary>
        /// Read temperature value from logger
        /// </summary>
        /// <param name="temperatureValue">double value</param>
        /// <param name="temperatureUnit">type of unit </param>
        /// <returns>successfull operation: True, or failure operation: false </returns>
        public override bool ReadTemperature(out double temperatureValue, out string temperatureUnit)
        {
            cmd.Construct("U10");
            string loggerData;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out loggerData);
            loggerData = loggerData.Substring(cmd.PureDataOffset, cmd.PureDataLength);
            // The first 10 characters hold the temperature, parsed with a dot decimal separator.
            // The next 6 hold the unit.
            temperatureValue = Convert.ToDouble(loggerData.Substring(0, 10).Trim(), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter);
            temperatureUnit = loggerData.Substring(10, 6).Trim();

            return true;
        }

        /// <summary>
        /// Read calibration value from the logger
        /// </summary>
        /// <param name="strCalibrationValue">string type data read out</param>
        /// <returns>successfull operation: True, or failure operation: false </returns>
        public override bool ReadCalibrationValue(out string strCalibrationValue)
        {
            cmd.Construct("y10");
            string loggerData;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out loggerData);
            // The value is taken from raw-reply characters 5..15 and trimmed.
            strCalibrationValue = loggerData.Substring(5, 10).Trim();
            return true;
        }

        /// <summary>
        /// Read conductivity range
        /// </summary>
        /// <returns>Data from logger, Plug_and_play, Range1, or Range2</returns>
        public override string ReadConductivityRange()
        {
            cmd.Construct("t10");
            string loggerData;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out loggerData);
            return loggerData.Substring(cmd.PureDataOffset, cmd.PureDataLength);
        }

        /// <summary>
        /// Read conductivity type,
        /// ex,f.MicroSiemens/cm
        /// </summary>
        /// <returns>Data from logger</returns>
        public override string ReadConductivityType()
        {
            cmd.Construct("i14");
            string loggerData;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out loggerData);
            return loggerData.Substring(cmd.PureDataOffset, cmd.PureDataLength);
        }

        /// <summary>
        /// Write conductivity type
        /// </summary>
        /// <param name="conductivityType">Conductivity type, .MicroSiemens/cm or .ppt NaCL</param>
        /// <returns>Data return from logger, .MicroSiemens/cm or .ppt NaCL</returns>
        public override string WriteConductivityType(string conductivityType)
        {
            cmd.Construct("i14", conductivityType);
            string loggerData;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out loggerData);
            return loggerData.Substring(cmd.PureDataOffset, cmd.PureDataLength);
        }

        /// <summary>
        /// Write conductivity range
        /// </summary>
        /// <param name="conductivityRange">Conductivity range, Plug_and_Play, Range1, or Range2</param>
        /// <returns>Data return from logger, Plug_and_Play or Range1 or Range2</returns>
        public override string WriteConductivityRange(string conductivityRange)
        {
            // Unlike type 9, this model accepts a range write and returns the logger's echo.
            cmd.Construct("t10", conductivityRange);
            string loggerData;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out loggerData);
            return loggerData.Substring(cmd.PureDataOffset, cmd.PureDataLength);
        }

        #endregion
    }
}
