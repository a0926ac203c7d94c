/*
 * Converts conductivity readings between the unit names mS/cm, uS/cm and S/m, for one value or an
 * array. Each Convert overload returns the input unchanged when either unit name is null or blank.
 * Otherwise both names must pass IsValidUnit, are mapped through GetConductivityeNumUnitName to
 * the UnitMatrix.Conductivity enum, and UnitMatrix.Conductivity.GetConvert does the arithmetic.
 * Any failure reaches the caller as a UnitConvertException that names the source unit.
 */
using System;
using Telnetia.Ms.Units.UnitMatrix;

namespace Telnetia.Ms.Units.UnitConverter
{
    /// <summary>
    /// 電導度 單位轉換
    /// </summary>
    public class Conductivity
    {
        /// <summary>
        /// Canonical name for millisiemens per centimetre; GetConductivityeNumUnitName compares
        /// input against it, so changing this text changes which spelling is accepted.
        /// </summary>
        public static string mScm
        {
            get
            {
                return "mS/cm";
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
                // A null name skips conversion entirely, so Convert(5, null, "S/m") returns 5 and
                // the other name is never checked.
                if (sUnitNameFrom == null || sUnitNameTo == null)
                {
                    return nValue;
                }

                // The trimmed text is used only for this blank test; the lookup below compares the
                // untrimmed name, so a padded " mS/cm" is not blank yet still fails validation.
                if (sUnitNameFrom.Trim().Equals(string.Empty) || sUnitNameTo.Trim().Equals(string.Empty))
                {
                    return nValue;
                }

                if (IsValidUnit(sUnitNameFrom) && IsValidUnit(sUnitNameTo))
                {
                    return UnitMatrix.Conductivity.GetConvert(nValue,
                               GetConductivityeNumUnitName(sUnitNameFrom),
                               GetConductivityeNumUnitName(sUnitNameTo));
                }
                else
                {
                    throw new UnitConvertException("Could not find unit!");
                }
            }
            catch
            {
                // This catch replaces every exception from the block, including the "Could not
                // find unit!" one thrown just above and anything GetConvert raises, with a new
                // UnitConvertException whose message names only the source unit, even when the
                // target was the unrecognised one.
                throw new UnitConvertException("Conductivity unit [" + sUnitNameFrom + "] is not supported");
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
                // With null or blank names the array is returned as the same instance, not a copy,
                // and a null array comes back as null.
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
                    // Units are validated before the array is inspected, so a null array with an
                    // unknown unit still throws, while with valid units it yields null.
                    if (nValue != null)
                    {
                        int nLength = nValue.Length;
                        double[] nReturnValue = new double[nLength];

                        // Resolved once, outside the loop; every element is converted into a new
                        // array, so the caller's array is left untouched and an empty input gives
                        // an empty result.
                        UnitMatrix.Conductivity.UnitName From = GetConductivityeNumUnitName(sUnitNameFrom);
                        UnitMatrix.Conductivity.UnitName To = GetConductivityeNumUnitName(sUnitNameTo);

                        for (int i = 0; i < nLength; i++)
                        {
                            nReturnValue[i] = UnitMatrix.Conductivity.GetConvert(nValue[i],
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
                throw new UnitConvertException("Conductivity unit [" + sUnitNameFrom + "] is not supported!");
            }
        }

        public static bool IsValidUnit(string sUnitName)
        {
            if (GetConductivityeNumUnitName(sUnitName) == UnitMatrix.Conductivity.UnitName.NULL)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// string.Compare with ignoreCase true makes matching case-insensitive, so "MS/CM" is
        /// accepted; there is no trimming, and null or any unlisted text maps to UnitName.NULL,
        /// which IsValidUnit reports as invalid.
        /// </summary>
        public static UnitMatrix.Conductivity.UnitName GetConductivityeNumUnitName(string sUnitName)
        {
            if (string.Compare(sUnitName, mScm, true) == 0)
            {
                return UnitMatrix.Conductivity.UnitName.MilliSiemens_Centimeter;
            }
            else if (string.Compare(sUnitName, "uS/cm", true) == 0)
            {
                return UnitMatrix.Conductivity.UnitName.MicroSiemens_Centimeter;
            }
            else if (string.Compare(sUnitName, "S/m", true) == 0)
            {
                return UnitMatrix.Conductivity.UnitName.Sienmens_Meter;
            }
            else
            {
                return UnitMatrix.Conductivity.UnitName.NULL;
            }
        }
    }
}
