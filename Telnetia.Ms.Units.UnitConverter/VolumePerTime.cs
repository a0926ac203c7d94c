/*
 * Converts volume-per-time rates between cubic feet, cubic metres, litres and US gallons over day,
 * hour, minute or second. Both Convert overloads return the input unchanged when a unit name is
 * null or blank. Otherwise they check both names with IsValidUnit, map them to
 * UnitMatrix.VolumePerTime enum values through GetVolumePerTimeeNumUnitName and hand the
 * arithmetic to UnitMatrix.VolumePerTime.GetConvert. Any failure becomes a UnitConvertException.
 * Several names here, such as "GPM" and "m^3/min", are also recognised by Flowman, but each class
 * maps them into its own enum.
 */
using System;
using Telnetia.Ms.Units.UnitMatrix;

namespace Telnetia.Ms.Units.UnitConverter
{
    /// <summary>
    /// All members are static; the class holds no state between calls.
    /// </summary>
    public class VolumePerTime
    {

        /// <summary>
        /// 進行單位轉換
        /// </summary>
        /// <param name="nValue">
        /// 欲轉換之數值
        /// </param>
        /// <param name="sUnitNameFrom">
        /// 原始單位
        /// </param>
        /// <param name="sUnitNameTo">
        /// 目的單位
        /// </param>
        /// <returns>
        /// 轉換完的數值
        /// </returns>
        public static double Convert(double nValue, string sUnitNameFrom, string sUnitNameTo)
        {
            try
            {
                // A null name skips conversion, so Convert(4, "GPM", null) returns 4.
                if (sUnitNameFrom == null || sUnitNameTo == null)
                {
                    return nValue;
                }

                // Whitespace-only names also pass through; trimming is only for this test, and the
                // lookup compares the untrimmed text.
                if (sUnitNameFrom.Trim().Equals(string.Empty) || sUnitNameTo.Trim().Equals(string.Empty))
                {
                    return nValue;
                }

                // Both names are resolved twice, for validation and again for GetConvert, and the
                // pure string lookup returns the same enum each time.
                if (IsValidUnit(sUnitNameFrom) && IsValidUnit(sUnitNameTo))
                {
                    return UnitMatrix.VolumePerTime.GetConvert(nValue,
                               GetVolumePerTimeeNumUnitName(sUnitNameFrom),
                               GetVolumePerTimeeNumUnitName(sUnitNameTo));
                }
                else
                {
                    throw new UnitConvertException("Could not find unit!");
                }
            }
            catch
            {
                // Catches every exception from the block, including the unit-not-found one and any
                // from GetConvert, and rethrows a UnitConvertException naming only the source
                // unit.
                throw new UnitConvertException("Volume per time unit [" + sUnitNameFrom + "] is not supported!");
            }
        }

        /// <summary>
        /// 進行單位轉換
        /// </summary>
        /// <param name="nValue">
        /// 欲轉換之數值
        /// </param>
        /// <param name="sUnitNameFrom">
        /// 原始單位
        /// </param>
        /// <param name="sUnitNameTo">
        /// 目的單位
        /// </param>
        /// <returns>
        /// 轉換完的數值
        /// </returns>
        public static double[] Convert(double[] nValue, string sUnitNameFrom, string sUnitNameTo)
        {
            try
            {
                if (sUnitNameFrom == null || sUnitNameTo == null)
                {
                    // With null or blank names the caller's array is returned as the same
                    // instance, and a null array gives null.
                    return nValue;
                }

                if (sUnitNameFrom.Trim().Equals(string.Empty) || sUnitNameTo.Trim().Equals(string.Empty))
                {
                    return nValue;
                }

                if (IsValidUnit(sUnitNameFrom) && IsValidUnit(sUnitNameTo))
                {
                    // Units have already passed validation, so a null array returns null here
                    // rather than throwing.
                    if (nValue != null)
                    {
                        int nLength = nValue.Length;
                        double[] nReturnValue = new double[nLength];

                        // Resolved once per call; each element is converted into a newly allocated
                        // array, leaving the input unchanged and turning an empty input into an
                        // empty result.
                        UnitMatrix.VolumePerTime.UnitName From = GetVolumePerTimeeNumUnitName(sUnitNameFrom);
                        UnitMatrix.VolumePerTime.UnitName To = GetVolumePerTimeeNumUnitName(sUnitNameTo);

                        for (int i = 0; i < nLength; i++)
                        {
                            nReturnValue[i] = UnitMatrix.VolumePerTime.GetConvert(nValue[i],
                               From,
                               To);
                        }

                        return nReturnValue;
                    }
                    return null;
                }
                else
                {
                    throw new UnitConvertException("Could not find unit!");
                }
            }
            catch
            {
                throw new UnitConvertException("Volume per time unit [" + sUnitNameFrom + "] is not supported");
            }
        }

        public static bool IsValidUnit(string sUnitName)
        {
            // Valid means any non-NULL enum value; null and unlisted names are invalid.
            if (GetVolumePerTimeeNumUnitName(sUnitName) == UnitMatrix.VolumePerTime.UnitName.NULL)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public static UnitMatrix.VolumePerTime.UnitName GetVolumePerTimeeNumUnitName(string sUnitName)
        {
            // Names are compared exactly apart from case, with no trimming. This class spells
            // periods as "day", "hr", "min" and "sec", so Flowman's "m^3/d" or "ft^3/s" are not
            // accepted here and map to NULL.
            if (string.Compare(sUnitName, "ft^3/day", true) == 0)
            {
                return UnitMatrix.VolumePerTime.UnitName.CubicFeetPerDay;
            }
            else if (string.Compare(sUnitName, "ft^3/hr", true) == 0)
            {
                return UnitMatrix.VolumePerTime.UnitName.CubicFeetPerHour;
            }
            else if (string.Compare(sUnitName, "ft^3/min", true) == 0)
            {
                return UnitMatrix.VolumePerTime.UnitName.CubicFeetPerMinute;
            }
            else if (string.Compare(sUnitName, "ft^3/sec", true) == 0)
            {
                return UnitMatrix.VolumePerTime.UnitName.CubicFeetPerSecond;
            }
            else if (string.Compare(sUnitName, "m^3/day", true) == 0)
            {
                return UnitMatrix.VolumePerTime.UnitName.CubicMetersPerDay;
            }
            else if (string.Compare(sUnitName, "m^3/hr", true) == 0)
            {
                return UnitMatrix.VolumePerTime.UnitName.CubicMetersPerHour;
            }
            else if (string.Compare(sUnitName, "m^3/min", true) == 0)
            {
                return UnitMatrix.VolumePerTime.UnitName.CubicMetersPerMinute;
            }
            else if (string.Compare(sUnitName, "m^3/sec", true) == 0)
            {
                return UnitMatrix.VolumePerTime.UnitName.CubicMetersPerSecond;
            }
            else if (string.Compare(sUnitName, "L/Day", true) == 0)
            {
                // Case is ignored, so "L/day" and "l/DAY" match as well; "L/s" is not accepted,
                // only "L/Sec".
                return UnitMatrix.VolumePerTime.UnitName.LitersPerDay;
            }
            else if (string.Compare(sUnitName, "L/Min", true) == 0)
            {
                return UnitMatrix.VolumePerTime.UnitName.LitersPerMinute;
            }
            else if (string.Compare(sUnitName, "L/Sec", true) == 0)
            {
                return UnitMatrix.VolumePerTime.UnitName.LitersPerSecond;
            }
            else if (string.Compare(sUnitName, "GPD", true) == 0)
            {
                // Gallon names map to the US gallon enum values.
                return UnitMatrix.VolumePerTime.UnitName.USGallonsPerDay;
            }
            else if (string.Compare(sUnitName, "GPM", true) == 0)
            {
                return UnitMatrix.VolumePerTime.UnitName.USGallonsPerMinute;
            }
            else
            {
                // Any unlisted or null name ends here, and IsValidUnit reports it as invalid.
                return UnitMatrix.VolumePerTime.UnitName.NULL;
            }
        }

    }
}
