/*
 * Converts an oxygen concentration between Milligram_Liter, with factor 1, and Microgram_Liter, by
 * multiplying by the source factor and dividing by the target factor.
 */
namespace Telnetia.Ms.Units.UnitMatrix
{
    public class Oxygen
    {
        public enum UnitName
        {
            NULL,
            Milligram_Liter,
            Microgram_Liter
        }

        public static double GetConvert(double nValue, UnitName eUnitNameFrom, UnitName eUnitNameTo)
        {
            double Rate_From = Oxygen.GetMultiplier(eUnitNameFrom);
            double Rate_To = Oxygen.GetMultiplier(eUnitNameTo);

            // Example: 500 Microgram_Liter to Milligram_Liter is 500 * 0.001 / 1 = 0.5.
            return nValue * Rate_From / Rate_To;
        }

        private static double GetMultiplier(UnitName eUnitName)
        {
            UnitName[] enumUnit = { UnitName.Milligram_Liter, UnitName.Microgram_Liter };
            double[] value = { 1, 0.001 };

            for (int i = 0; i < enumUnit.Length; ++i)
            {
                if (eUnitName == enumUnit[i])
                {
                    return value[i];
                }
            }
            // NULL gets 1, so it converts like Milligram_Liter.
            return 1;
        }
    }
}
