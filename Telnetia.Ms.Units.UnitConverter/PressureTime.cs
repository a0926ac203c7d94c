/*
 * Converts pressure-per-time values between named units. Each unit string becomes a
 * Units.UnitMatrix.PressureTime.UnitName through GetPressureTimeENumUnitName, and
 * Units.UnitMatrix.PressureTime.GetConvert does the arithmetic. Both Convert overloads return the
 * input for null or blank unit names, check both names with IsValidUnit, and report any failure as
 * a UnitConvertException. The accepted spellings live only in the lookup method.
 */
using System;

namespace Telnetia.Ms.Units.UnitConverter
{
    public class PressureTime
    {
        /// <summary>
        /// "cmH2O/hr" is one of the spellings the lookup accepts, and it maps to
        /// CentimetersPerHour.
        /// </summary>
        public static string StanderUnitName
        {
            get
            {
                return "cmH2O/hr";
            }
        }

        /// <summary>
        /// Blank means null, empty or whitespace-only, and in that case nValue comes back
        /// unconverted. Names are checked for blankness after Trim but looked up untrimmed, so "
        /// cmH2O/hr" passes the blank check, fails IsValidUnit and throws.
        /// </summary>
        public static double Convert(double nValue, string sUnitNameFrom, string sUnitNameTo)
        {
            try
            {
                if ((sUnitNameFrom == null) || (sUnitNameTo == null))
                    return nValue;

                if (sUnitNameFrom.Trim().Equals(string.Empty) || sUnitNameTo.Trim().Equals(string.Empty))
                    return nValue;

                if (PressureTime.IsValidUnit(sUnitNameFrom) && PressureTime.IsValidUnit(sUnitNameTo))
                {
                    return Telnetia.Ms.Units.UnitMatrix.PressureTime.GetConvert(nValue,
                        GetPressureTimeENumUnitName(sUnitNameFrom), GetPressureTimeENumUnitName(sUnitNameTo));
                }
                else
                {
                    throw new UnitConvertException("Could not find unit!");
                }
            }
            catch
            {
                // The bare catch also takes the "Could not find unit!" exception and any exception
                // from GetConvert, and rethrows a new one that names only sUnitNameFrom, even when
                // sUnitNameTo was the unrecognized unit.
                throw new UnitConvertException("Pressure time unit [" + sUnitNameFrom + "] is not supported!");
            }
        }

        /// <summary>
        /// Returns the same array when a unit name is blank. Returns null when nValue is null and
        /// both units are valid. Otherwise it returns a new array of equal length, and the input
        /// array is not written to. Units are validated before nValue is checked, so a null array
        /// with a bad unit still throws.
        /// </summary>
        public static double[] Convert(double[] nValue, string sUnitNameFrom, string sUnitNameTo)
        {
            try
            {
                if ((sUnitNameFrom == null) || (sUnitNameTo == null))
                    return nValue;

                if (sUnitNameFrom.Trim().Equals(string.Empty) || sUnitNameTo.Trim().Equals(string.Empty))
                    return nValue;

                if (PressureTime.IsValidUnit(sUnitNameFrom) && PressureTime.IsValidUnit(sUnitNameTo))
                {
                    if (nValue != null)
                    {
                        int iLength = nValue.Length;
                        double[] nValueReturn = new double[iLength];
                        // Both names are resolved once before the loop instead of once per
                        // element.
                        Telnetia.Ms.Units.UnitMatrix.PressureTime.UnitName unitNameFrom = GetPressureTimeENumUnitName(sUnitNameFrom);
                        Telnetia.Ms.Units.UnitMatrix.PressureTime.UnitName unitNameTo = GetPressureTimeENumUnitName(sUnitNameTo);

                        for (int i = 0; i < iLength; i++)
                        {
                            nValueReturn[i] = Telnetia.Ms.Units.UnitMatrix.PressureTime.GetConvert(nValue[i],
                                unitNameFrom, unitNameTo);
                        }

                        return nValueReturn;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    throw new UnitConvertException("Could not find unit!");
                }
            }
            catch
            {
                // A failure on any element discards the partly filled result and surfaces here.
                throw new UnitConvertException("Pressuretime unit [" + sUnitNameFrom + "] is not supported");
            }
        }

        public static bool IsValidUnit(string sUnitName)
        {
            // Null and unrecognized names resolve to NULL, which gives false.
            if (PressureTime.GetPressureTimeENumUnitName(sUnitName) == Units.UnitMatrix.PressureTime.UnitName.NULL)
                return false;
            return true;
        }

        /// <summary>
        /// Does a case-insensitive exact match against sixteen spellings: cmH2O, inH2O, mH2O and
        /// ftH2O, each over d, hr, min and sec. For example, "FTH2O/MIN" gives FeetPerMinute.
        /// Anything else, including null, falls through to NULL.
        /// </summary>
        public static Units.UnitMatrix.PressureTime.UnitName GetPressureTimeENumUnitName(string sUnitName)
        {
            if (string.Compare(sUnitName, "cmH2O/d", true) == 0)
                return Units.UnitMatrix.PressureTime.UnitName.CentimetersPerDay;
            if (string.Compare(sUnitName, "cmH2O/hr", true) == 0)
                return Units.UnitMatrix.PressureTime.UnitName.CentimetersPerHour;
            if (string.Compare(sUnitName, "cmH2O/min", true) == 0)
                return Units.UnitMatrix.PressureTime.UnitName.CentimetersPerMinute;
            if (string.Compare(sUnitName, "cmH2O/sec", true) == 0)
                return Units.UnitMatrix.PressureTime.UnitName.CentimetersPerSecond;

            if (string.Compare(sUnitName, "inH2O/d", true) == 0)
                return Units.UnitMatrix.PressureTime.UnitName.InchesPerDay;
            if (string.Compare(sUnitName, "inH2O/hr", true) == 0)
                return Units.UnitMatrix.PressureTime.UnitName.InchesPerHour;
            if (string.Compare(sUnitName, "inH2O/min", true) == 0)
                return Units.UnitMatrix.PressureTime.UnitName.InchesPerMinute;
            if (string.Compare(sUnitName, "inH2O/sec", true) == 0)
                return Units.UnitMatrix.PressureTime.UnitName.InchesPerSecond;

            if (string.Compare(sUnitName, "mH2O/hr", true) == 0)
                return Units.UnitMatrix.PressureTime.UnitName.MetersPerHour;
            if (string.Compare(sUnitName, "mH2O/min", true) == 0)
                return Units.UnitMatrix.PressureTime.UnitName.MetersPerMinute;
            if (string.Compare(sUnitName, "mH2O/d", true) == 0)
                return Units.UnitMatrix.PressureTime.UnitName.MetersPerDay;
            if (string.Compare(sUnitName, "mH2O/sec", true) == 0)
                return Units.UnitMatrix.PressureTime.UnitName.MetersPerSecond;

            if (string.Compare(sUnitName, "ftH2O/hr", true) == 0)
                return Units.UnitMatrix.PressureTime.UnitName.FeetPerHour;
            if (string.Compare(sUnitName, "ftH2O/min", true) == 0)
                return Units.UnitMatrix.PressureTime.UnitName.FeetPerMinute;
            if (string.Compare(sUnitName, "ftH2O/sec", true) == 0)
                return Units.UnitMatrix.PressureTime.UnitName.FeetPerSecond;
            if (string.Compare(sUnitName, "ftH2O/d", true) == 0)
                return Units.UnitMatrix.PressureTime.UnitName.FeetPerDay;

            return Units.UnitMatrix.PressureTime.UnitName.NULL;
        }
    }
}
