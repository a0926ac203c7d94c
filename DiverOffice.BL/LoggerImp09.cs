using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows;

namespace DiverOffice.BL
{
    /// <summary>
    /// LoggerImp09 Class
    /// A LoggerImp09 object is able to interact with a logger of type 9
    /// </summary>
    public class LoggerImp09 : LoggerImp
    {
        #region Construct

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connection">ILoggerConnection object</param>
        public LoggerImp09(ILoggerConnection connection): base(connection)
        {
            typeID = 9;
            capacity = 16000;	//Capacity is fixed to 16K.
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Read height above sea level, returns entire data from Logger ex, 0000120116.4
        /// The first 10 digits are altitude meters and 11th tab and the last 6 digits is unit
        /// </summary>
        /// <returns>Data from logger</returns>
        public override string ReadAltitude()
        {
            // The reply holds 16 characters: a 10-character altitude value followed by a
            // 6-character unit field.
            cmd.Construct("Q10");
            string loggerData;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out loggerData);
            // An all-blank reply skips the unit repair below and is returned as it is.
            string result = loggerData.Substring(cmd.PureDataOffset, cmd.PureDataLength);

            // for Hydrovolt 4 bugfix 'U30716' -> 'meter'
            if (result.Trim().Length > 0)
            {
                string dataOnly = result.Substring(0, 10);
                // The unit is trimmed here so the validity check and the first-letter test see no
                // padding.
                string unitOnly = result.Substring(10, 6).Trim();
                // Only a non-empty unit that the unit converter does not recognise is rewritten; a
                // valid unit keeps the reply unchanged.
                if (!Telnetia.Ms.Units.UnitConverter.Length.IsValidUnit(unitOnly) && unitOnly.Length > 0)
                {
                    // Only the first letter is used, so "M" or "m..." becomes the meter unit and
                    // "F..." becomes feet. Any other letter keeps the raw text.
                    if (unitOnly.Substring(0, 1).ToLower().Equals("m"))
                        unitOnly = UnitConvertWrapper.Meter;
                    else if (unitOnly.Substring(0, 1).ToLower().Equals("f"))
                        unitOnly = UnitConvertWrapper.Feet;

                    // The unit is padded back to 6 characters so callers can still slice the reply
                    // at 0..10 and 10..16. For example, "M" becomes the meter unit plus trailing
                    // spaces.
                    unitOnly = unitOnly.PadRight(6, ' ');
                    result = dataOnly + unitOnly;
                }
            }

            return result;
        }

        /// <summary>
        /// Read actual value from logger
        /// </summary>
        /// <returns>ActualValueCollection object</returns>
        public override ActualValueCollection DownloadActualData()
        {
            // The three slots are fixed: 0 holds pressure, 1 temperature and 2 conductivity.
            ActualValueCollection actualValues = new ActualValueCollection(3);
            ParameterActualValue value;

            value = ReadLoggerParameterActualData("I14", "V10", ParameterType.DiverPressure);
            // The pressure read from the logger is relative. The altitude and its unit are needed
            // to turn it into an absolute value before it is stored.
            string altitudeTmp = ReadAltitude();
            value.ParameterValueUnit.Value =
                Utility.ConvertPressureFromRelativeToAbsolute(value.ParameterValueUnit.Value, value.ParameterValueUnit.ExportUnit, Convert.ToDouble(altitudeTmp.Substring(0, 10).Trim(), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter), altitudeTmp.Substring(10, 6).Trim());
            actualValues[0] = value;

            actualValues[1] = ReadLoggerParameterActualData("J14", "U10", ParameterType.Temperature);
            actualValues[2] = ReadLoggerParameterActualData("i14", "v10", ParameterType.Conductivity);

            // All three values get one shared timestamp, read after the values themselves. The
            // argument matches the number of parameters read.
            DateTime dtMeasurement = ReadLastMeasurementDateTimeForOldDivers(3);
            foreach (ParameterActualValue pvalue in actualValues)
                pvalue.MeasurementDateTime = dtMeasurement;
            return actualValues;
        }

        /// <summary>
        /// Read conductivity range
        /// </summary>
        /// <returns>Data from logger, Plug_and_Play, Range1, or Range2</returns>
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
        /// Write conductivity range, but this logger does not support this command
        /// </summary>
        /// <param name="conductivityRange">Conductivity range</param>
        /// <returns>conductivityRange</returns>
        public override string WriteConductivityRange(string conductivityRange)
        {
            // This model has no range command, so the input is echoed back unchanged and nothing
            // is sent.
            return conductivityRange;
        }
        #endregion
    }
}
