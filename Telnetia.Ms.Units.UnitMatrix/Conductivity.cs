/*
 * Converts a conductivity value between units through a factor table in which Sienmens_Meter has
 * factor 1; GetConvert gets both factors from GetMultiplier.
 */
namespace Telnetia.Ms.Units.UnitMatrix
{
    public class Conductivity
    {
        public enum UnitName
        {
            NULL,
            MilliSiemens_Centimeter,
            MicroSiemens_Centimeter,
            Sienmens_Meter
        }

        public static double GetConvert(double nValue, UnitName eUnitNameFrom, UnitName eUnitNameTo)
        {
            double Rate_From = Conductivity.GetMultiplier(eUnitNameFrom);
            double Rate_To = Conductivity.GetMultiplier(eUnitNameTo);

            // Multiplies into the reference unit, then divides into the target: 1
            // MilliSiemens_Centimeter to Sienmens_Meter is 1 * 0.1 / 1 = 0.1.
            return nValue * Rate_From / Rate_To;
        }

        private static double GetMultiplier(UnitName eUnitName)
        {
            UnitName[] enumUnit = { UnitName.Sienmens_Meter, 
                                UnitName.MilliSiemens_Centimeter, 
                                UnitName.MicroSiemens_Centimeter };
            double[] value = { 1, 0.1, 0.0001 };

            for (int i = 0; i < enumUnit.Length; ++i)
            {
                if (eUnitName == enumUnit[i])
                {
                    return value[i];
                }
            }
            // NULL is not in the table, so it gets 1 and converts like Sienmens_Meter.
            return 1;
        }
    }
}
