/*
 * Converts length-per-time rates between named units. Each string is mapped to
 * Units.UnitMatrix.Velocity.UnitName, and Units.UnitMatrix.Velocity.GetConvert does the
 * arithmetic. Callers go through Convert, which returns the input for null or blank unit names,
 * checks both names with IsValidUnit, and wraps any failure in a UnitConvertException. LengthTime
 * derives from this class, so the same static members can be reached through either class name.
 */
using System;

namespace Telnetia.Ms.Units.UnitConverter
{
    // Require 2 base units: length and time
    public class Velocity
    {
        /// <summary>
        /// Both unit names must resolve before GetConvert runs, and an unknown name throws "Could
        /// not find unit!", which the catch then replaces. Because the lookup ignores case,
        /// Convert(5, "MM/D", "in/d") resolves to MilimetersPerDay and InchesPerDay and converts
        /// normally.
        /// </summary>
        public static double Convert(double nValue, string sUnitNameFrom, string sUnitNameTo)
        {
            try
            {
                if ((sUnitNameFrom == null) || (sUnitNameTo == null))
                    return nValue;

                if (sUnitNameFrom.Trim().Equals(string.Empty) || sUnitNameTo.Trim().Equals(string.Empty))
                    return nValue;

                if (Velocity.IsValidUnit(sUnitNameFrom) && Velocity.IsValidUnit(sUnitNameTo))
                {
                    return Telnetia.Ms.Units.UnitMatrix.Velocity.GetConvert(nValue,
                        GetVelocityNumUnitName(sUnitNameFrom), GetVelocityNumUnitName(sUnitNameTo));
                }
                else
                {
                    throw new UnitConvertException("Could not find unit!");
                }
            }
            catch
            {
                // The replacement exception names only sUnitNameFrom, even when sUnitNameTo was
                // the unknown unit or GetConvert itself failed.
                throw new UnitConvertException("Velocity time unit [" + sUnitNameFrom + "] is not supported!");
            }
        }

        /// <summary>
        /// Returns the same array reference when a unit name is blank or null. Returns null when
        /// nValue is null and both units are valid. Otherwise it returns a new array of equal
        /// length, and the input array is not modified. Units are validated first, so a null array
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

                if (Velocity.IsValidUnit(sUnitNameFrom) && Velocity.IsValidUnit(sUnitNameTo))
                {
                    if (nValue != null)
                    {
                        int iLength = nValue.Length;
                        double[] nValueReturn = new double[iLength];
                        // Both names are resolved once before the loop, since each lookup walks up
                        // to eighteen string comparisons.
                        Telnetia.Ms.Units.UnitMatrix.Velocity.UnitName unitNameFrom = GetVelocityNumUnitName(sUnitNameFrom);
                        Telnetia.Ms.Units.UnitMatrix.Velocity.UnitName unitNameTo = GetVelocityNumUnitName(sUnitNameTo);

                        for (int i = 0; i < iLength; i++)
                        {
                            nValueReturn[i] = Telnetia.Ms.Units.UnitMatrix.Velocity.GetConvert(nValue[i], 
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
                // A failure on any element discards the partially filled array and surfaces here.
                throw new UnitConvertException("Velocity time unit [" + sUnitNameFrom + "] is not supported");
            }
        }

        /// <summary>
        /// Returns false exactly when GetVelocityNumUnitName yields NULL, which covers null,
        /// unknown and space-padded names.
        /// </summary>
        public static bool IsValidUnit(string sUnitName)
        {
            if (Velocity.GetVelocityNumUnitName(sUnitName) == Units.UnitMatrix.Velocity.UnitName.NULL)
                return false;
            return true;
        }

        /// <summary>
        /// Accepts eighteen spellings: mm, cm and in, each over d, mon, yr, hr, min and sec. They
        /// are compared case-insensitively with no trimming, so "cm/hr" gives CentimetersPerHour.
        /// Anything else, including null or "m/s", falls through to NULL.
        /// </summary>
        public static Units.UnitMatrix.Velocity.UnitName GetVelocityNumUnitName(string sUnitName)
        {
            if (string.Compare(sUnitName, "mm/d", true) == 0)
                return Units.UnitMatrix.Velocity.UnitName.MilimetersPerDay;
            if (string.Compare(sUnitName, "mm/mon", true) == 0)
                return Units.UnitMatrix.Velocity.UnitName.MilimetersPerMonth;
            if (string.Compare(sUnitName, "mm/yr", true) == 0)
                return Units.UnitMatrix.Velocity.UnitName.MilimetersPerYear;

            if (string.Compare(sUnitName, "cm/d", true) == 0)
                return Units.UnitMatrix.Velocity.UnitName.CentimetersPerDay;
            if (string.Compare(sUnitName, "cm/mon", true) == 0)
                return Units.UnitMatrix.Velocity.UnitName.CentimetersPerMonth;
            if (string.Compare(sUnitName, "cm/yr", true) == 0)
                return Units.UnitMatrix.Velocity.UnitName.CentimetersPerYear;

            if (string.Compare(sUnitName, "in/d", true) == 0)
                return Units.UnitMatrix.Velocity.UnitName.InchesPerDay;
            if (string.Compare(sUnitName, "in/mon", true) == 0)
                return Units.UnitMatrix.Velocity.UnitName.InchesPerMonth;
            if (string.Compare(sUnitName, "in/yr", true) == 0)
                return Units.UnitMatrix.Velocity.UnitName.InchesPerYear;

            if (string.Compare(sUnitName, "mm/hr", true) == 0)
                return Units.UnitMatrix.Velocity.UnitName.MilimetersPerHour;
            if (string.Compare(sUnitName, "mm/min", true) == 0)
                return Units.UnitMatrix.Velocity.UnitName.MilimetersPerMinute;
            if (string.Compare(sUnitName, "mm/sec", true) == 0)
                return Units.UnitMatrix.Velocity.UnitName.MilimetersPerSecond;

            if (string.Compare(sUnitName, "cm/hr", true) == 0)
                return Units.UnitMatrix.Velocity.UnitName.CentimetersPerHour;
            if (string.Compare(sUnitName, "cm/min", true) == 0)
                return Units.UnitMatrix.Velocity.UnitName.CentimetersPerMinute;
            if (string.Compare(sUnitName, "cm/sec", true) == 0)
                return Units.UnitMatrix.Velocity.UnitName.CentimetersPerSecond;

            if (string.Compare(sUnitName, "in/hr", true) == 0)
                return Units.UnitMatrix.Velocity.UnitName.InchesPerHour;
            if (string.Compare(sUnitName, "in/min", true) == 0)
                return Units.UnitMatrix.Velocity.UnitName.InchesPerMinute;
            if (string.Compare(sUnitName, "in/sec", true) == 0)
                return Units.UnitMatrix.Velocity.UnitName.InchesPerSecond;

            return Units.UnitMatrix.Velocity.UnitName.NULL;
        }
    }
}
