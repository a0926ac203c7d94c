/*
 * Converts dissolved-oxygen concentrations between mg/l and ug/l, for one value or an array. Null
 * or blank unit names return the input unchanged. Otherwise both names must pass IsValidUnit, are
 * mapped by the private GetOxygeneNumUnitName to UnitMatrix.Oxygen enum values, and
 * UnitMatrix.Oxygen.GetConvert computes the result. Any failure leaves as a UnitConvertException.
 */
using System;
using Telnetia.Ms.Units.UnitMatrix;

namespace Telnetia.Ms.Units.UnitConverter
{
    /// <summary>
    /// 溶氧 標準溶液轉換單位
    /// </summary>
    public class Oxygen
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
                // A null name skips conversion: Convert(8, "mg/l", null) returns 8.
                if (sUnitNameFrom == null || sUnitNameTo == null)
                {
                    return nValue;
                }

                // A whitespace-only name also passes the value through; trimming is used only for
                // this test.
                if (sUnitNameFrom.Trim().Equals(string.Empty) || sUnitNameTo.Trim().Equals(string.Empty))
                {
                    return nValue;
                }

                // Only the two concentration names pass; anything else throws here and is
                // rewrapped by the catch below.
                if (IsValidUnit(sUnitNameFrom) && IsValidUnit(sUnitNameTo))
                {
                    return UnitMatrix.Oxygen.GetConvert(nValue,
                               GetOxygeneNumUnitName(sUnitNameFrom),
                               GetOxygeneNumUnitName(sUnitNameTo));
                }
                else
                {
                    throw new UnitConvertException("Could not find unit!");
                }
            }
            catch
            {
                // Every exception from the block, whether the unit-not-found one or one from
                // GetConvert, becomes a UnitConvertException naming only the source unit.
                throw new UnitConvertException("Oxygen unit [" + sUnitNameFrom + "] is not supported!");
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
                // With null or blank names the caller's own array instance is returned, and a null
                // array comes back as null.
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
                    // Reached only after both units are valid, so a null array here returns null
                    // instead of throwing.
                    if (nValue != null)
                    {
                        int nLength = nValue.Length;
                        double[] nReturnValue = new double[nLength];

                        // Resolved once; each element is converted into a new array, so the input
                        // array is left as it was.
                        UnitMatrix.Oxygen.UnitName From = GetOxygeneNumUnitName(sUnitNameFrom);
                        UnitMatrix.Oxygen.UnitName To = GetOxygeneNumUnitName(sUnitNameTo);

                        for (int i = 0; i < nLength; i++)
                        {
                            nReturnValue[i] = UnitMatrix.Oxygen.GetConvert(nValue[i],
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
                throw new UnitConvertException("Oxygen unit [" + sUnitNameFrom + "] is not supported");
            }
        }

        public static bool IsValidUnit(string sUnitName)
        {
            if (GetOxygeneNumUnitName(sUnitName) == UnitMatrix.Oxygen.UnitName.NULL)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// The only lookup in these converter classes that is private; outside code sees the
        /// mapping only through IsValidUnit. Matching ignores case, so "MG/L" is accepted, and null
        /// or other text gives NULL.
        /// </summary>
        private static UnitMatrix.Oxygen.UnitName GetOxygeneNumUnitName(string sUnitName)
        {
            if (string.Compare(sUnitName, "mg/l", true) == 0)
            {
                return UnitMatrix.Oxygen.UnitName.Milligram_Liter;
            }
            else if (string.Compare(sUnitName, "ug/l", true) == 0)
            {
                return UnitMatrix.Oxygen.UnitName.Microgram_Liter;
            }
            else
            {
                return UnitMatrix.Oxygen.UnitName.NULL;
            }
        }
    }
}
