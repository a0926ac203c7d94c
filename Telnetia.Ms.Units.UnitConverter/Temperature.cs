/*
 * Converts temperatures between Kelvin, Celsius and Fahrenheit. Unit strings are mapped to
 * Units.UnitMatrix.Temperature.UnitName, and Units.UnitMatrix.Temperature.GetConvert does the
 * arithmetic, with the same blank-name passthrough and exception wrapping as the other converters.
 * Unlike them, GetTemperatureeNumUnitName has no failing result: every name it does not recognize,
 * null included, is read as Celsius. IsValidUnit, UnitIsCelsius and IsSameUnit all inherit that
 * fallback.
 */
using System;

namespace Telnetia.Ms.Units.UnitConverter
{
    public class Temperature
    {
        /// <summary>
        /// "deg C" is one of the spellings that GetTemperatureeNumUnitName maps to Celcius.
        /// </summary>
        public static string Celsius
        {
            get
            {
                return "deg C";
            }
        }

        public static double Convert(double nValue, string sUnitNameFrom, string sUnitNameTo)
        {
            try
            {
                if ((sUnitNameFrom == null) || (sUnitNameTo == null))
                    return nValue;

                if (sUnitNameFrom.Trim().Equals(string.Empty) || sUnitNameTo.Trim().Equals(string.Empty))
                    return nValue;

                // Because the lookup falls back to Celcius, both checks pass for any string, and
                // the throw below is never reached by a bad name. Convert(20, "xyz", "deg C") is
                // therefore handled as a Celsius-to-Celsius conversion. Exceptions from GetConvert
                // still go through the catch.
                if (Temperature.IsValidUnit(sUnitNameFrom) && Temperature.IsValidUnit(sUnitNameTo))
                {
                    return Telnetia.Ms.Units.UnitMatrix.Temperature.GetConvert(nValue,
                        GetTemperatureeNumUnitName(sUnitNameFrom), GetTemperatureeNumUnitName(sUnitNameTo));
                }
                else
                {
                    throw new UnitConvertException("Could not find unit!");
                }
            }
            catch
            {
                // Every exception is replaced here with one that names only the source unit.
                throw new UnitConvertException("Temperature unit [" + sUnitNameFrom + "] is not supported!");
            }
        }

        /// <summary>
        /// Blank or null unit names return the same array, and a null array returns null. Otherwise
        /// a new array of equal length is filled element by element, with both unit names resolved
        /// once before the loop.
        /// </summary>
        public static double[] Convert(double[] nValue, string sUnitNameFrom, string sUnitNameTo)
        {
            try
            {
                if ((sUnitNameFrom == null) || (sUnitNameTo == null))
                    return nValue;

                if (sUnitNameFrom.Trim().Equals(string.Empty) || sUnitNameTo.Trim().Equals(string.Empty))
                    return nValue;

                if (Temperature.IsValidUnit(sUnitNameFrom) && Temperature.IsValidUnit(sUnitNameTo))
                {
                    if (nValue != null)
                    {
                        int iLength = nValue.Length;
                        double[] nValueReturn = new double[iLength];
                        Telnetia.Ms.Units.UnitMatrix.Temperature.UnitName unitNameFrom = GetTemperatureeNumUnitName(sUnitNameFrom);
                        Telnetia.Ms.Units.UnitMatrix.Temperature.UnitName unitNameTo = GetTemperatureeNumUnitName(sUnitNameTo);

                        for (int i = 0; i < iLength; i++)
                        {
                            nValueReturn[i] = Telnetia.Ms.Units.UnitMatrix.Temperature.GetConvert(nValue[i],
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
                throw new UnitConvertException("Temperature unit [" + sUnitNameFrom + "] is not supported");
            }
        }

        /// <summary>
        /// Always true, because every branch of GetTemperatureeNumUnitName returns Kelvin, Celcius
        /// or Fahrenheit and never NULL.
        /// </summary>
        public static bool IsValidUnit(string sUnitName)
        {
            if (Temperature.GetTemperatureeNumUnitName(sUnitName) == Units.UnitMatrix.Temperature.UnitName.NULL)
                return false;
            return true;
        }

        /// <summary>
        /// Also true for unrecognized or null names, because they fall back to Celcius.
        /// </summary>
        public static bool UnitIsCelsius(string sUnitName)
        {
            return (GetTemperatureeNumUnitName(sUnitName) == Units.UnitMatrix.Temperature.UnitName.Celcius);
        }

        /// <summary>
        /// Comparisons ignore case, so "k", "c" and "f" match the single-letter forms, and "Degree"
        /// and "deg C" count as Celsius. Names are not trimmed, so " F" misses every branch and
        /// becomes Celcius.
        /// </summary>
        public static Units.UnitMatrix.Temperature.UnitName GetTemperatureeNumUnitName(string sUnitName)
        {
            if (string.Compare(sUnitName, "°K", true) == 0 || string.Compare(sUnitName, "ºK", true) == 0
                 || string.Compare(sUnitName, "^oK", true) == 0 || string.Compare(sUnitName, "K", true) == 0 
                 || string.Compare(sUnitName, "Â°K", true) == 0)
            {
                return Units.UnitMatrix.Temperature.UnitName.Kelvin;
            }
            else if (string.Compare(sUnitName, "°C", true) == 0 || string.Compare(sUnitName, "ºC", true) == 0
                 || string.Compare(sUnitName, "Degree", true) == 0 || string.Compare(sUnitName, "deg C", true) == 0
                 || string.Compare(sUnitName, "^oC", true) == 0 || string.Compare(sUnitName, "C", true) == 0 
                 || string.Compare(sUnitName, "Â°C", true) == 0)
            {
                return Units.UnitMatrix.Temperature.UnitName.Celcius;
            }
            else if (string.Compare(sUnitName, "°F", true) == 0 || string.Compare(sUnitName, "ºF", true) == 0
                 || string.Compare(sUnitName, "^oF", true) == 0 || string.Compare(sUnitName, "F", true) == 0
                 || string.Compare(sUnitName, "Â°F", true) == 0)
            {
                return Units.UnitMatrix.Temperature.UnitName.Fahrenheit;
            }
            else
            {
                return Units.UnitMatrix.Temperature.UnitName.Celcius;
            }
        }

        /// <summary>
        /// Compares the resolved scales, so "°C" and "deg c" are the same unit, and so are "C" and
        /// any unrecognized name.
        /// </summary>
        public static bool IsSameUnit(string unitA, string unitB)
        {
            return (GetTemperatureeNumUnitName(unitA) == GetTemperatureeNumUnitName(unitB));
        }
    }
}
