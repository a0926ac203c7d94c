using System;
using System.Linq;

namespace DiverOffice.BL
{
    /// <summary>
    /// LoggerImp10 Class
    /// A LoggerImp10 object is able to interact with a logger of type 10.
    /// </summary>
    public class LoggerImp10 : LoggerImp
    {
        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connection">ILoggerConnection object</param>
        public LoggerImp10(ILoggerConnection connection): base(connection)
        {
            typeID = 10;
            capacity = 24000;	//Capacity is fixed to 24K.
        }

        #endregion

        #region Public Methods


        /// <summary>
        /// Read height above sea level, returns entire data from Logger, ex. 0000120116.4
        /// The first 10 digits are altitude meters and 11th tab and the last 6 digits is unit
        /// </summary>
        /// <returns>Data from logger</returns>
        public override string ReadAltitude()
        {
            cmd.Construct("Q10");
            string loggerData;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out loggerData);
            // Same 16-character layout as the other models: a 10-character value and a 6-character
            // unit.
            string result = loggerData.Substring(cmd.PureDataOffset, cmd.PureDataLength);

            // for Hydrovolt 4 bugfix 'U30716' -> 'meter'
            if (result.Trim().Length > 0)
            {
                string dataOnly = result.Substring(0, 10);
                string unitOnly = result.Substring(10, 6).Trim();
                // A unit that is empty or already valid is left untouched.
                if (!Telnetia.Ms.Units.UnitConverter.Length.IsValidUnit(unitOnly) && unitOnly.Length > 0)
                {
                    // The unit is mapped by its first letter to meter or feet. Other letters keep
                    // the raw text.
                    if (unitOnly.Substring(0, 1).ToLower().Equals("m"))
                        unitOnly = UnitConvertWrapper.Meter;
                    else if (unitOnly.Substring(0, 1).ToLower().Equals("f"))
                        unitOnly = UnitConvertWrapper.Feet;

                    // The unit is re-padded to 6 characters so the fixed slicing in callers stays
                    // valid.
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
            // Two slots: pressure at 0 and temperature at 1.
            ActualValueCollection actualValues = new ActualValueCollection(2);
            ParameterActualValue value;

            value = ReadLoggerParameterActualData("I14", "V10", ParameterType.DiverPressure);
            // The altitude is read after the pressure so the relative pressure can be converted to
            // absolute using the logger's own altitude setting.
            string altitudeTmp = ReadAltitude();
            value.ParameterValueUnit.Value =
                Utility.ConvertPressureFromRelativeToAbsolute(value.ParameterValueUnit.Value, value.ParameterValueUnit.ExportUnit, Convert.ToDouble(altitudeTmp.Substring(0, 10).Trim(), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter), altitudeTmp.Substring(10, 6).Trim());
            actualValues[0] = value;

            // The temperature is read with the second channel's command pair, as on the CTD-Diver.
            actualValues[1] = ReadLoggerParameterActualData("J14", "U10", ParameterType.Temperature);

            // The shared timestamp count is 2, matching the two values read above.
            DateTime dtMeasurement = ReadLastMeasurementDateTimeForOldDivers(2);
            foreach (ParameterActualValue pvalue in actualValues)
                pvalue.MeasurementDateTime = dtMeasurement;
            return actualValues;
        }

        #endregion
    }
}
