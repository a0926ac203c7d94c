/*
 * Routes a conversion to the first unit family that recognises both names, trying Pressure,
 * Length, Flowman, Conductivity, Oxygen and then Temperature in that order. Because families share
 * names, that order decides the route. "ft" to "in" is accepted by Pressure and never reaches
 * Length, while "mm" to "km" fails Pressure's check on km and falls through to Length. When no
 * family accepts both names, the value comes back unchanged rather than raising an error.
 * IsConvertible probes Convert with zero and reports whether it threw.
 */
using System;
using Telnetia.Ms.Units.UnitMatrix;

namespace Telnetia.Ms.Units.UnitConverter
{
    /// <summary>
    ///	統一之單位轉換
    /// </summary>
    public class Unit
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
                if (sUnitNameFrom == null || sUnitNameTo == null)
                {
                    // Null names return the value before any family is consulted.
                    return nValue;
                }

                // Whitespace-only names are treated the same as null.
                if (sUnitNameFrom.Trim().Equals(string.Empty) || sUnitNameTo.Trim().Equals(string.Empty))
                {
                    return nValue;
                }

                // Both names must belong to the same family; a mixed pair such as "psi" to "m^3/s"
                // satisfies no test and reaches the final return.
                if ((Pressure.IsValidUnit(sUnitNameFrom)) &&
                    (Pressure.IsValidUnit(sUnitNameTo)))
                {
                    return Pressure.Convert(nValue, sUnitNameFrom, sUnitNameTo);
                }

                if (Length.IsValidUnit(sUnitNameFrom) &&
                    Length.IsValidUnit(sUnitNameTo))
                {
                    return Length.Convert(nValue, sUnitNameFrom, sUnitNameTo);
                }

                if (Flowman.IsValidUnit(sUnitNameFrom) &&
                    Flowman.IsValidUnit(sUnitNameTo))
                {
                    return Flowman.Convert(nValue, sUnitNameFrom, sUnitNameTo);
                }

                if (Conductivity.IsValidUnit(sUnitNameFrom) &&
                    Conductivity.IsValidUnit(sUnitNameTo))
                {
                    return Conductivity.Convert(nValue, sUnitNameFrom, sUnitNameTo);
                }

                if (Oxygen.IsValidUnit(sUnitNameFrom) &&
                    Oxygen.IsValidUnit(sUnitNameTo))
                {
                    return Oxygen.Convert(nValue, sUnitNameFrom, sUnitNameTo);
                }

                if ((Temperature.IsValidUnit(sUnitNameFrom)) &&
                    (Temperature.IsValidUnit(sUnitNameTo)))
                {
                    return Temperature.Convert(nValue, sUnitNameFrom, sUnitNameTo);
                }

                // Unmatched pairs return the input as is, so from the result alone an unknown name
                // cannot be told apart from an identity conversion.
                return nValue;
            }
            catch (Exception ex)
            {
                // Exceptions from the family converters, such as UnitConvertException, propagate
                // to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// 進行單位轉換
        /// </summary>
        /// <param name="nValues">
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
        public static double[] Convert(double[] nValues, string sUnitNameFrom, string sUnitNameTo)
        {
            try
            {
                // The array is checked before the names here, so a null array returns null even
                // when the names are unknown.
                if (nValues == null)
                {
                    return null;
                }

                if (sUnitNameFrom == null || sUnitNameTo == null)
                {
                    // The caller's own array instance is returned, not a copy.
                    return nValues;
                }

                if (sUnitNameFrom.Trim().Equals(string.Empty) || sUnitNameTo.Trim().Equals(string.Empty))
                {
                    return nValues;
                }

                // The same family order as the single-value overload, so a given pair of names
                // takes the same route for arrays.
                if ((Pressure.IsValidUnit(sUnitNameFrom)) &&
                    (Pressure.IsValidUnit(sUnitNameTo)))
                {
                    return Pressure.Convert(nValues, sUnitNameFrom, sUnitNameTo);
                }

                if (Length.IsValidUnit(sUnitNameFrom) &&
                    Length.IsValidUnit(sUnitNameTo))
                {
                    return Length.Convert(nValues, sUnitNameFrom, sUnitNameTo);
                }

                if (Flowman.IsValidUnit(sUnitNameFrom) &&
                    Flowman.IsValidUnit(sUnitNameTo))
                {
                    return Flowman.Convert(nValues, sUnitNameFrom, sUnitNameTo);
                }

                if (Conductivity.IsValidUnit(sUnitNameFrom) &&
                    Conductivity.IsValidUnit(sUnitNameTo))
                {
                    return Conductivity.Convert(nValues, sUnitNameFrom, sUnitNameTo);
                }

                if (Oxygen.IsValidUnit(sUnitNameFrom) &&
                    Oxygen.IsValidUnit(sUnitNameTo))
                {
                    return Oxygen.Convert(nValues, sUnitNameFrom, sUnitNameTo);
                }

                if ((Temperature.IsValidUnit(sUnitNameFrom)) &&
                    (Temperature.IsValidUnit(sUnitNameTo)))
                {
                    return Temperature.Convert(nValues, sUnitNameFrom, sUnitNameTo);
                }

                // No family matched both names: the original array instance is returned
                // unconverted.
                return nValues;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static bool IsConvertible(string sUnitNameFrom, string sUnitNameTo)
        {

            try
            {
                // Unlike Convert, null or blank names count as not convertible instead of passing
                // the value through.
                if (sUnitNameFrom == null || sUnitNameTo == null)
                {
                    return false;
                }

                if (sUnitNameFrom.Trim().Equals(string.Empty) || sUnitNameTo.Trim().Equals(string.Empty))
                {
                    return false;
                }

                try
                {
                    // Zero serves only as a probe and the result is discarded. True means only
                    // that Convert did not throw, and since Convert returns unmatched pairs
                    // without throwing, a true result does not prove that a family accepted both
                    // names.
                    Convert(0, sUnitNameFrom, sUnitNameTo);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            catch
            {
                // Any exception outside the probe also reads as not convertible.
                return false;
            }
        }
    }
}
