/*
 * Converts lengths between metre, centimetre, millimetre, decimetre, kilometre, mile, foot and
 * inch. The static string properties hold canonical names, which GetLengtheNumUnitName matches
 * alongside extra literal aliases such as "meters" and "inch". Both Convert overloads return the
 * input unchanged when a unit name is null or blank. Otherwise they require both names to pass
 * IsValidUnit, map them to UnitMatrix.Length enum values and let UnitMatrix.Length.GetConvert do
 * the arithmetic, turning any failure into a UnitConvertException.
 */
using System;
using Telnetia.Ms.Units.UnitMatrix;

namespace Telnetia.Ms.Units.UnitConverter
{
    /// <summary>
    /// All members are static, so the class holds no per-instance state.
    /// </summary>
    public class Length
    {
        /// <summary>
        /// 公分
        /// </summary>
        public static string CentiMeter
        {
            get
            {
                // Stored in upper case but still matches "cm", because every lookup ignores case.
                return "CM";
            }
        }

        /// <summary>
        /// 公尺
        /// </summary>
        public static string Meter
        {
            get
            {
                // Matches "m" as well; GetLengtheNumUnitName also accepts "M SL", "meter" and
                // "meters" for the same enum value.
                return "M";
            }
        }

        /// <summary>
        /// 英呎
        /// </summary>
        public static string Feet
        {
            get
            {
                // The same spelling is also accepted by Pressure as feet of water, so dispatch
                // order elsewhere decides which family handles it.
                return "ft";
            }
        }
        /// <summary>
        /// 公釐
        /// </summary>
        public static string MiliMeter
        {
            get
            {
                return "mm";
            }
        }

        /// <summary>
        /// 公寸
        /// </summary>
        public static string DeciMeter
        {
            get
            {
                return "dm";
            }
        }

        /// <summary>
        /// 英吋
        /// </summary>
        public static string Inch
        {
            get
            {
                // "inch" is accepted as a second spelling for the same unit.
                return "in";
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
        public static double Convert(double nValue, string sUnitNameFrom, string sUnitNameTo)
        {
            try
            {
                // A null name returns the value unchanged, so Convert(2, null, "km") returns 2.
                if (sUnitNameFrom == null || sUnitNameTo == null)
                {
                    return nValue;
                }

                // Only whitespace-only names are caught here; a padded name such as " mm" is not
                // blank, and because the lookup does not trim, it later fails validation.
                if (sUnitNameFrom.Trim().Equals(string.Empty) || sUnitNameTo.Trim().Equals(string.Empty))
                {
                    return nValue;
                }

                // Both names must resolve to known units. Each name is looked up again for the
                // GetConvert arguments, which gives the same enum because the lookup only compares
                // strings.
                if (IsValidUnit(sUnitNameFrom) && IsValidUnit(sUnitNameTo))
                {
                    return UnitMatrix.Length.GetConvert(nValue,
                               GetLengtheNumUnitName(sUnitNameFrom),
                               GetLengtheNumUnitName(sUnitNameTo));
                }
                else
                {
                    throw new UnitConvertException("Could not find unit!");
                }
            }
            catch
            {
                // Wraps every exception from the block, including the "Could not find unit!" one
                // and any from GetConvert, in a UnitConvertException whose message names only the
                // source unit.
                throw new UnitConvertException("Length unit [" + sUnitNameFrom + "] is not supported!");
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
                    // With null or blank names the caller's array instance is returned as is, and
                    // a null array gives null.
                    return nValue;
                }

                if (sUnitNameFrom.Trim().Equals(string.Empty) || sUnitNameTo.Trim().Equals(string.Empty))
                {
                    return nValue;
                }

                if (IsValidUnit(sUnitNameFrom) && IsValidUnit(sUnitNameTo))
                {
                    // Units are checked before the array, so a null array is an error only when a
                    // unit name is unknown; with valid units it returns null.
                    if (nValue != null)
                    {
                        int nLength = nValue.Length;
                        double[] nReturnValue = new double[nLength];

                        // Resolved once per call; the loop writes each converted element to a new
                        // array, so the input is not modified and an empty array yields an empty
                        // array.
                        UnitMatrix.Length.UnitName From = GetLengtheNumUnitName(sUnitNameFrom);
                        UnitMatrix.Length.UnitName To = GetLengtheNumUnitName(sUnitNameTo);

                        for (int i = 0; i < nLength; i++)
                        {
                            nReturnValue[i] = UnitMatrix.Length.GetConvert(nValue[i],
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
                throw new UnitConvertException("Length unit [" + sUnitNameFrom + "] is not supported!");
            }
        }

        public static bool IsValidUnit(string sUnitName)
        {
            if (GetLengtheNumUnitName(sUnitName) == UnitMatrix.Length.UnitName.NULL)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public static UnitMatrix.Length.UnitName GetLengtheNumUnitName(string sUnitName)
        {
            // Four spellings reach Meter. Comparison is case-insensitive and untrimmed, so
            // "METERS" matches while "meters " with a trailing space does not.
            if ((string.Compare(sUnitName, Meter, true) == 0) ||
                (string.Compare(sUnitName, "M SL", true) == 0) ||
                (string.Compare(sUnitName, "meters", true) == 0) ||
                (string.Compare(sUnitName, "meter", true) == 0))
            {
                return UnitMatrix.Length.UnitName.Meter;
            }
            else if (string.Compare(sUnitName, CentiMeter, true) == 0)
            {
                return UnitMatrix.Length.UnitName.Centimeter;
            }
            else if (string.Compare(sUnitName, MiliMeter, true) == 0)
            {
                return UnitMatrix.Length.UnitName.Millimeter;
            }
            else if (string.Compare(sUnitName, DeciMeter, true) == 0)
            {
                return UnitMatrix.Length.UnitName.Decimeter;
            }
            else if (string.Compare(sUnitName, "km", true) == 0)
            {
                // "km" and "mi" have no name property and are matched only by these literals.
                return UnitMatrix.Length.UnitName.Kilometer;
            }
            else if (string.Compare(sUnitName, "mi", true) == 0)
            {
                return UnitMatrix.Length.UnitName.Mile;
            }
            else if (string.Compare(sUnitName, Feet, true) == 0)
            {
                return UnitMatrix.Length.UnitName.Feet;
            }
            else if ((string.Compare(sUnitName, Inch, true) == 0) ||
                (string.Compare(sUnitName, "inch", true) == 0))
            {
                return UnitMatrix.Length.UnitName.Inch;
            }
            else
            {
                // Unmatched and null names end here, and IsValidUnit treats this value as invalid.
                return UnitMatrix.Length.UnitName.NULL;
            }
        }
    }
}
