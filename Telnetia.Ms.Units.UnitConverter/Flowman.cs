/*
 * Converts flow-meter quantities between twelve unit names: mostly volume-per-time rates such as
 * m^3/d, ft^3/s, L/min and GPM, plus the bare volume name m3. Both Convert overloads follow one
 * pattern. Null or blank unit names pass the input through. Otherwise both names must be
 * recognised by IsValidUnit, GetFlowmaneNumUnitName turns each into a UnitMatrix.Flowman enum
 * value, and UnitMatrix.Flowman.GetConvert performs the arithmetic. Errors of any kind leave as
 * UnitConvertException.
 */
using System;
using Telnetia.Ms.Units.UnitMatrix;

namespace Telnetia.Ms.Units.UnitConverter
{
    /// <summary>
    /// 流量計 單位轉換
    /// </summary>
    public class Flowman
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
                // A null name returns the value untouched, for example Convert(3, "GPM", null)
                // gives 3.
                if (sUnitNameFrom == null || sUnitNameTo == null)
                {
                    return nValue;
                }

                // Blank or whitespace-only names are also treated as "no conversion"; trimming
                // applies only to this check, not to the lookup.
                if (sUnitNameFrom.Trim().Equals(string.Empty) || sUnitNameTo.Trim().Equals(string.Empty))
                {
                    return nValue;
                }

                // Each name is resolved twice, once here for validation and again in the
                // GetConvert arguments; the lookup is a pure string comparison, so both calls
                // yield the same enum.
                if (IsValidUnit(sUnitNameFrom) && IsValidUnit(sUnitNameTo))
                {
                    return UnitMatrix.Flowman.GetConvert(nValue,
                               GetFlowmaneNumUnitName(sUnitNameFrom),
                               GetFlowmaneNumUnitName(sUnitNameTo));
                }
                else
                {
                    throw new UnitConvertException("Could not find unit!");
                }
            }
            catch
            {
                // Catches everything above, including the unit-not-found exception and any
                // exception GetConvert throws, and rethrows it as a UnitConvertException naming
                // only the source unit.
                throw new UnitConvertException("Flowman unit [" + sUnitNameFrom + "] is not supported");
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
                // With null or blank names the caller's own array instance is returned, not a
                // copy; if that array is null, null comes back.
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
                    // Validation has already passed here, so a null array with valid units returns
                    // null rather than throwing.
                    if (nValue != null)
                    {
                        int nLength = nValue.Length;
                        double[] nReturnValue = new double[nLength];

                        // Looked up once for the whole array; each element is then converted
                        // independently into a freshly allocated array of the same length.
                        UnitMatrix.Flowman.UnitName From = GetFlowmaneNumUnitName(sUnitNameFrom);
                        UnitMatrix.Flowman.UnitName To = GetFlowmaneNumUnitName(sUnitNameTo);

                        for (int i = 0; i < nLength; i++)
                        {
                            nReturnValue[i] = UnitMatrix.Flowman.GetConvert(nValue[i],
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
                throw new UnitConvertException("Flowman unit [" + sUnitNameFrom + "] is not supported");
            }
        }

        /// <summary>
        /// Valid only means the lookup produced a non-NULL enum value; the pair of units is not
        /// checked here.
        /// </summary>
        public static bool IsValidUnit(string sUnitName)
        {
            if (GetFlowmaneNumUnitName(sUnitName) == UnitMatrix.Flowman.UnitName.NULL)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Names are compared exactly apart from case, in order, with no trimming. "gpm" and "GPM"
        /// both give Gallon_Minute, but "m^3/day" is not listed (only "m^3/d") and maps to NULL.
        /// </summary>
        public static UnitMatrix.Flowman.UnitName GetFlowmaneNumUnitName(string sUnitName)
        {
            // "m3" is a plain volume rather than a rate, yet it shares the enum with the rates.
            if (string.Compare(sUnitName, "m3", true) == 0)
            {
                return UnitMatrix.Flowman.UnitName.Meter3;
            }
            else if (string.Compare(sUnitName, "m^3/d", true) == 0)
            {
                return UnitMatrix.Flowman.UnitName.Meter3_Day;
            }
            else if (string.Compare(sUnitName, "ft^3/d", true) == 0)
            {
                return UnitMatrix.Flowman.UnitName.Feet3_Day;
            }
            else if (string.Compare(sUnitName, "ft^3/s", true) == 0)
            {
                return UnitMatrix.Flowman.UnitName.Feet3_Second;
            }
            else if (string.Compare(sUnitName, "m^3/s", true) == 0)
            {
                return UnitMatrix.Flowman.UnitName.Meter3_Second;
            }
            else if (string.Compare(sUnitName, "L/day", true) == 0)
            {
                return UnitMatrix.Flowman.UnitName.Liter_Day;
            }
            else if (string.Compare(sUnitName, "L/min", true) == 0)
            {
                return UnitMatrix.Flowman.UnitName.Liter_Minute;
            }
            else if (string.Compare(sUnitName, "L/s", true) == 0)
            {
                return UnitMatrix.Flowman.UnitName.Liter_Second;
            }
            else if (string.Compare(sUnitName, "m^3/min", true) == 0)
            {
                return UnitMatrix.Flowman.UnitName.Meter3_Minute;
            }
            else if (string.Compare(sUnitName, "ft^3/min", true) == 0)
            {
                return UnitMatrix.Flowman.UnitName.Feet3_Minute;
            }
            else if (string.Compare(sUnitName, "GPM", true) == 0)
            {
                return UnitMatrix.Flowman.UnitName.Gallon_Minute;
            }
            else if (string.Compare(sUnitName, "GPD", true) == 0)
            {
                return UnitMatrix.Flowman.UnitName.Gallon_Day;
            }
            else
            {
                return UnitMatrix.Flowman.UnitName.NULL;
            }
        }
    }
}
