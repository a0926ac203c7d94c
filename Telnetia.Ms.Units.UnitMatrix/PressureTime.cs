/*
 * Converts rates of length per time, in centimeters, meters, inches or feet per day, hour, minute
 * or second, through a factor table. Unlike Conductivity, Length and Pressure, the table here
 * gives how many of each unit make one CentimetersPerHour, which has factor 1, so GetConvert
 * divides by the source factor and multiplies by the target. Each call looks both factors up again
 * through GetMultiplier.
 */
namespace Telnetia.Ms.Units.UnitMatrix
{
    public class PressureTime
    {
        public enum UnitName
        {
            NULL,
            MetersPerDay,
            CentimetersPerDay,
            InchesPerDay,
            FeetPerDay,
            MetersPerHour,
            MetersPerMinute,
            MetersPerSecond,
            CentimetersPerHour,
            CentimetersPerMinute,
            CentimetersPerSecond,
            InchesPerHour,
            InchesPerMinute,
            InchesPerSecond,
            FeetPerHour,
            FeetPerMinute,
            FeetPerSecond
        }

        public static double GetConvert(double nValue, UnitName eUnitNameFrom, UnitName eUnitNameTo)
        {
            double Rate_From = PressureTime.GetMultiplier(eUnitNameFrom);
            double Rate_To = PressureTime.GetMultiplier(eUnitNameTo);

            // The inverted ratio matches the table's direction: 3 MetersPerHour to
            // CentimetersPerHour is 3 * 1 / 0.01 = 300, and 1 CentimetersPerHour to
            // CentimetersPerDay is 1 * 24 / 1 = 24.
            return nValue * Rate_To / Rate_From;

        }

        private static double GetMultiplier(UnitName eUnitName)
        {
            // Matched to value by position; a unit added here needs its factor at the same index
            // in value.
            UnitName[] enumUnit ={ UnitName.CentimetersPerDay, 
                               UnitName.CentimetersPerHour, 
                               UnitName.CentimetersPerMinute, 
                               UnitName.CentimetersPerSecond, 
                               UnitName.MetersPerDay, 
                               UnitName.MetersPerHour, 
                               UnitName.MetersPerMinute, 
                               UnitName.MetersPerSecond, 
                               UnitName.InchesPerDay, 
                               UnitName.InchesPerHour, 
                               UnitName.InchesPerMinute, 
                               UnitName.InchesPerSecond, 
                               UnitName.FeetPerDay, 
                               UnitName.FeetPerHour, 
                               UnitName.FeetPerMinute, 
                               UnitName.FeetPerSecond  };
            double[] value = { 24, 1, 0.01666666667, 0.0002777777778, 
                             0.24, 0.01, 0.0001666666667, 2.777777778E-06, 
                             9.4488188976, 0.3937007874, 0.00656167979, 0.000109361329834, 
                             0.787401580073, 0.0328083991697, 0.0005468066528286, 9.11344421380972E-06 };

            for (int i = 0; i < enumUnit.Length; ++i)
            {
                if (eUnitName == enumUnit[i])
                {
                    return value[i];
                }
            }
            // NULL falls back to 1 and so converts like CentimetersPerHour.
            return 1;
        }
    }
}
