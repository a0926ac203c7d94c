/*
 * Converts pressure values, including water-column and mercury-column heads, between a fixed set
 * of unit names. The static string properties hold canonical names that GetPressureeNumUnitName
 * matches, together with extra literal aliases. Because of those aliases, bare length names such
 * as m, cm, ft and in are read as water-column heads. Both Convert overloads return the input
 * unchanged when a name is null or blank. Otherwise they require both names to pass IsValidUnit
 * and delegate the arithmetic to UnitMatrix.Pressure.GetConvert, wrapping any failure in
 * UnitConvertException. IsSameUnit compares two names by the enum value they resolve to.
 */
using System;
using Telnetia.Ms.Units.UnitMatrix;

namespace Telnetia.Ms.Units.UnitConverter
{
    /// <summary>
    /// 壓力 
    /// </summary>
    public class Pressure
    {
        /// <summary>
        /// cm H2O
        /// </summary>
        public static string CMH2O
        {
            get
            {
                // Stored in upper case but matches "cmH2O" and any other casing, because every
                // lookup ignores case.
                return "CMH2O";
            }
        }

        /// <summary>
        /// 水頭 m H2O Hd
        /// </summary>
        public static string MH2O
        {
            get
            {
                // Resolves to the same enum value as the bare "m".
                return "mH2O";
            }
        }

        public static string DMH2O
        {
            get
            {
                // Resolves together with "dm" to Decimeter.
                return "dmH2O";
            }
        }

        public static string MMH2O
        {
            get
            {
                // Resolves together with "mm" to Millimeter.
                return "mmH2O";
            }
        }

        public static string INCHH2O
        {
            get
            {
                // One of three spellings for Inch, with "in" and "inch".
                return "inH2O";
            }
        }

        public static string FEET_H2O
        {
            get
            {
                // One of three spellings for Feet, with "ft" and "FT WC".
                return "ftH2O";
            }
        }

        public static string BAR
        {
            get
            {
                return "bar";
            }
        }

        public static string MILLIBAR
        {
            get
            {
                return "mbar";
            }
        }

        /// <summary>
        /// Pascal
        /// </summary>
        public static string PASCAL
        {
            get
            {
                // Lower-case text, but "Pa" and "PA" match too.
                return "pa";
            }
        }

        public static string KILO_PASCAL
        {
            get
            {
                // Matches "kPa" regardless of case.
                return "kpa";
            }
        }

        public static string HECTO_PASCAL
        {
            get
            {
                // Written in mixed case; "hpa" and "HPA" match as well.
                return "hPa";
            }
        }

        public static string POUND_PER_SQUARE_INCH
        {
            get
            {
                return "psi";
            }
        }

        public static string POUND_PER_SQUARE_FEET
        {
            get
            {
                // "lb/ft^2" is accepted as a second spelling.
                return "psf";
            }
        }

        public static string TON_PER_SQUARE_FEET
        {
            get
            {
                return "tsf";
            }
        }

        /// <summary>
        /// Atmosphere
        /// </summary>
        public static string ATMOSPHERE
        {
            get
            {
                // Only the full word is recognised; no abbreviation is listed in the lookup.
                return "atmosphere";
            }
        }

        public static string INCH_HG
        {
            get
            {
                return "inHg";
            }
        }

        public static string MILLIMETER_HG
        {
            get
            {
                return "mmHg";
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
                // A null name returns the value unchanged, so Convert(1, null, "psi") gives 1.
                if (sUnitNameFrom == null || sUnitNameTo == null)
                {
                    return nValue;
                }

                // Whitespace-only names also pass through; the lookup itself does not trim, so
                // padded names fail validation.
                if (sUnitNameFrom.Trim().Equals(string.Empty) || sUnitNameTo.Trim().Equals(string.Empty))
                {
                    return nValue;
                }

                // Each name is resolved twice, once to validate and again for GetConvert; both
                // calls return the same enum because the lookup is a pure string comparison.
                if (IsValidUnit(sUnitNameFrom) && IsValidUnit(sUnitNameTo))
                {
                    return UnitMatrix.Pressure.GetConvert(nValue,
                               GetPressureeNumUnitName(sUnitNameFrom),
                               GetPressureeNumUnitName(sUnitNameTo));
                }
                else
                {
                    throw new UnitConvertException("Could not find unit!");
                }
            }
            catch
            {
                // Replaces any exception from the block, including the one thrown for an unknown
                // unit and any from GetConvert, with a UnitConvertException naming only the source
                // unit.
                throw new UnitConvertException("Pressure unit [" + sUnitNameFrom + "] is not supported!");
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
                // With null or blank names the caller's array instance comes back unchanged, and a
                // null array gives null.
                if (sUnitNameFrom == null || sUnitNameTo == null)
                {
                    return nValue;
                }

                if (sUnitNameFrom.Trim().Equals(string.Empty) || sUnitNameTo.Trim().Equals(string.Empty))
                {
                    return nValue;
                }

                if (IsValidUnit(sUnitNameFrom) && IsValidUnit(sUnitNameTo))
                {
                    // Units are already validated here, so a null array returns null; with an
                    // unknown unit the same call would throw instead.
                    if (nValue != null)
                    {
                        int nLength = nValue.Length;
                        double[] nReturnValue = new double[nLength];

                        // Resolved once for the whole array; each element is converted into a new
                        // array of equal length, leaving the input untouched and giving an empty
                        // result for an empty input.
                        UnitMatrix.Pressure.UnitName From = GetPressureeNumUnitName(sUnitNameFrom);
                        UnitMatrix.Pressure.UnitName To = GetPressureeNumUnitName(sUnitNameTo);

                        for (int i = 0; i < nLength; i++)
                        {
                            nReturnValue[i] = UnitMatrix.Pressure.GetConvert(nValue[i],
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
                throw new UnitConvertException("Pressure unit [" + sUnitNameFrom + "] is not supported!");
            }
        }

        /// <summary>
        /// 判斷單位是否合法
        /// </summary>
        /// <param name="sUnitName">
        /// 欲判斷單位名稱
        /// </param>
        /// <returns>
        /// bool 
        /// </returns>
        public static bool IsValidUnit(string sUnitName)
        {
            // Valid means the name resolved to a non-NULL enum value; null and unlisted text are
            // invalid.
            if (GetPressureeNumUnitName(sUnitName) == UnitMatrix.Pressure.UnitName.NULL)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 取得指定單位之壓力單位列舉對應。
        /// </summary>
        /// <param name="sUnitName"></param>
        /// <returns></returns>
        public static UnitMatrix.Pressure.UnitName GetPressureeNumUnitName(string sUnitName)
        {
            // The branches are tested in order and compared case-insensitively without trimming.
            // The bare "m" counts as metres of water; Length also accepts "m" through its "M"
            // name, so whichever family a dispatcher tries first handles it.
            if ((string.Compare(sUnitName, "m", true) == 0) ||
                (string.Compare(sUnitName, MH2O, true) == 0))
            {
                return UnitMatrix.Pressure.UnitName.Meter;
            }
            else if ((string.Compare(sUnitName, "cm", true) == 0) ||
                (string.Compare(sUnitName, CMH2O, true) == 0) ||
                (string.Compare(sUnitName, "CM WC", true) == 0) ||
                (string.Compare(sUnitName, "CM WK", true) == 0))
            {
                // Four spellings land on Centimeter, including the space-separated "CM WC" and "CM
                // WK"; "cmWC" without the space is not recognised.
                return UnitMatrix.Pressure.UnitName.Centimeter;
            }
            else if ((string.Compare(sUnitName, "mm", true) == 0) ||
                (string.Compare(sUnitName, MMH2O, true) == 0))
            {
                return UnitMatrix.Pressure.UnitName.Millimeter;
            }
            else if ((string.Compare(sUnitName, "dm", true) == 0) ||
                (string.Compare(sUnitName, DMH2O, true) == 0))
            {
                return UnitMatrix.Pressure.UnitName.Decimeter;
            }
            else if ((string.Compare(sUnitName, "ft", true) == 0 || string.Compare(sUnitName, FEET_H2O, true) == 0 || string.Compare(sUnitName, "FT WC", true) == 0))
            {
                // "ft", "ftH2O" and "FT WC" all give Feet.
                return UnitMatrix.Pressure.UnitName.Feet;
            }
            else if ((string.Compare(sUnitName, "in", true) == 0) ||
                    (string.Compare(sUnitName, "inch", true) == 0) ||
                    (string.Compare(sUnitName, INCHH2O, true) == 0))
            {
                // "in", "inch" and "inH2O" all give Inch.
                return UnitMatrix.Pressure.UnitName.Inch;
            }
            else if (string.Compare(sUnitName, BAR, true) == 0)
            {
                return UnitMatrix.Pressure.UnitName.Bar;
            }
            else if (string.Compare(sUnitName, MILLIBAR, true) == 0)
            {
                return UnitMatrix.Pressure.UnitName.MilliBar;
            }
            else if (string.Compare(sUnitName, PASCAL, true) == 0)
            {
                return UnitMatrix.Pressure.UnitName.Pascal;
            }
            else if (string.Compare(sUnitName, KILO_PASCAL, true) == 0)
            {
                return UnitMatrix.Pressure.UnitName.KiloPascal;
            }
            else if (string.Compare(sUnitName, HECTO_PASCAL, true) == 0)
            {
                return UnitMatrix.Pressure.UnitName.HectoPascal;
            }
            else if (string.Compare(sUnitName, POUND_PER_SQUARE_INCH, true) == 0)
            {
                return UnitMatrix.Pressure.UnitName.PoundPerSquareInch; //磅／平方吋
            }
            else if ((string.Compare(sUnitName, POUND_PER_SQUARE_FEET, true) == 0) ||
                (string.Compare(sUnitName, "lb/ft^2", true) == 0))
            {
                // Both "psf" and "lb/ft^2" map here.
                return UnitMatrix.Pressure.UnitName.PoundPerSquareFeet; //磅／平方呎
            }
            else if (string.Compare(sUnitName, TON_PER_SQUARE_FEET, true) == 0)
            {
                return UnitMatrix.Pressure.UnitName.TonPerSquareFeet; //噸／平方呎
            }
            else if (string.Compare(sUnitName, INCH_HG, true) == 0)
            {
                return UnitMatrix.Pressure.UnitName.InchHg;
            }
            else if (string.Compare(sUnitName, MILLIMETER_HG, true) == 0)
            {
                return UnitMatrix.Pressure.UnitName.MillimeterHg;
            }
            else if (string.Compare(sUnitName, ATMOSPHERE, true) == 0)
            {
                return UnitMatrix.Pressure.UnitName.Atmosphere;
            }
            else
            {
                // Null and every unlisted name end here, which IsValidUnit reads as invalid.
                return UnitMatrix.Pressure.UnitName.NULL;
            }
        }

        public static bool IsSameUnit(string unitA, string unitB)
        {
            // Different spellings of one unit compare equal, so "m" and "mH2O" give true. Two
            // unrecognised names both resolve to NULL and therefore also give true.
            return (Pressure.GetPressureeNumUnitName(unitA) == Pressure.GetPressureeNumUnitName(unitB));
        }
    }
}
