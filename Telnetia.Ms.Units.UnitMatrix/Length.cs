/*
 * Converts lengths by scaling through per-unit factors relative to Meter, which has factor 1;
 * GetConvert gets both factors from GetMultiplier.
 */
namespace Telnetia.Ms.Units.UnitMatrix
{
    public class Length
    {
        public enum UnitName
        {
            NULL,
            Meter,
            Centimeter,
            Decimeter,
            Millimeter,
            Feet,
            Inch,
            Mile,
            Kilometer
        }

        public static double GetConvert(double nValue, UnitName eUnitNameFrom, UnitName eUnitNameTo)
        {
            double Rate_From = Length.GetMultiplier(eUnitNameFrom);
            double Rate_To = Length.GetMultiplier(eUnitNameTo);

            // Example: 250 Centimeter to Meter is 250 * 0.01 / 1 = 2.5, and 1 Mile to Kilometer is
            // 1609.344 / 1000 = 1.609344.
            return nValue * Rate_From / Rate_To;
        }

        private static double GetMultiplier(UnitName eUnitName)
        {
            // Paired with the factor array by index; keep both in the same order when adding a
            // unit.
            UnitName[] enumUnit ={ UnitName.Meter, UnitName.Centimeter, 
                               UnitName.Decimeter, UnitName.Millimeter, 
                               UnitName.Inch, UnitName.Feet, 
                               UnitName.Kilometer, UnitName.Mile };
            double[] value ={ 1, 0.01, 0.1, 0.001, 0.0254, 0.30479999796, 1000, 1609.344 };

            for (int i = 0; i < enumUnit.Length; ++i)
            {
                if (eUnitName == enumUnit[i])
                {
                    return value[i];
                }
            }
            // NULL, the one unlisted member, falls back to Meter's factor.
            return 1;
        }
    }
}
