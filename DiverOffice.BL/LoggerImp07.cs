/*
 * Treats the logger as type 7 with room for 16000 samples. Altitude is read with Q10, and a bad
 * unit is repaired. DownloadActualData reads one pressure value, stamps it with the last stored
 * dataset time, and then turns it from relative to absolute pressure using that altitude.
 */
using System;
using Telnetia.Ms.Units.UnitConverter;
namespace DiverOffice.BL {
    public class LoggerImp07 : LoggerImp {
        #region constructor
        public LoggerImp07(ILoggerConnection connection) : base(connection) {
            this.typeID = 7;
            this.capacity = 16000;
        }
        #endregion constructor

        #region methods
        public override string ReadAltitude() {
            cmd.Construct("Q10");
            string returnBuffer;
            conn.SendAndReceive(cmd.ConstructedCommand, cmd.ExpectedDataLength, out returnBuffer);
            string strAltitude = returnBuffer.Substring(cmd.PureDataOffset, cmd.PureDataLength);
            // The reply is 10 characters of value followed by 6 of unit. A blank reply is returned
            // as it is.
            if (strAltitude.Trim().Length > 0) {
                // Correct altitude unit that not a valid unit is returned.
                // This can be any kind of bad user input!
                // wrong tokens: mbSWG, mbSW, sfwmbWSGK.
                string strValue = strAltitude.Substring(0, 10);
                string strUnit = strAltitude.Substring(10, 6).Trim();
                // Only a non-blank unit that Length rejects is changed. For example, "mbSWG"
                // starts with "m", so it becomes Meter padded to six characters. A unit starting
                // with any other letter is kept and only padded.
                if (!Length.IsValidUnit(strUnit) && strUnit.Length > 0) {
                    // Unit length is wrong. Choose valid default value and check if the user made a mistake!
                    if (strUnit.Substring(0, 1).ToLower().Equals("m")) {
                        strUnit = UnitConvertWrapper.Meter;
                    } else if (strUnit.Substring(0, 1).ToLower().Equals("f")) {
                        strUnit = UnitConvertWrapper.Feet;
                    }
                    strUnit = strUnit.PadRight(6, ' ');
                    strAltitude = strValue + strUnit;
                }
            }
            return strAltitude;
        }

        public override ActualValueCollection DownloadActualData() {
            ActualValueCollection actualValues = new ActualValueCollection(1);
            ParameterActualValue parameterActualValue = ReadLoggerParameterActualData("I14",
                "V10", ParameterType.DiverPressure);
            parameterActualValue.MeasurementDateTime = this.ReadLastMeasurementDateTimeForOldDivers(1);
            // This sends one more Q10 command after the value, clock and memory reads. Its first
            // 10 characters must parse as a dot-decimal number.
            string strAltitude = ReadAltitude();
            parameterActualValue.ParameterValueUnit.Value = Utility.ConvertPressureFromRelativeToAbsolute(
                parameterActualValue.ParameterValueUnit.Value,
                parameterActualValue.ParameterValueUnit.ExportUnit,
                Convert.ToDouble(strAltitude.Substring(0, 10).Trim(), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter),
                strAltitude.Substring(10, 6).Trim());
            actualValues[0] = parameterActualValue;
            return actualValues;
        }
        #endregion methods
    }
}
