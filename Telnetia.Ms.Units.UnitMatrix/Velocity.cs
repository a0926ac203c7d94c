/*
 * Converts slow rates of length per time, from millimeters, centimeters or inches per second up to
 * per year, through a factor table. As in PressureTime, each factor is how many of that unit make
 * one InchesPerDay, the factor-1 reference, so GetConvert multiplies by the target factor and
 * divides by the source one.
 */
namespace Telnetia.Ms.Units.UnitMatrix
{
    public class Velocity
    {
        public enum UnitName
        {
            NULL
            ,MilimetersPerDay
            ,MilimetersPerMonth
            ,MilimetersPerYear
            ,CentimetersPerDay
            ,CentimetersPerMonth
            ,CentimetersPerYear
            ,InchesPerDay
            ,InchesPerMonth
            ,InchesPerYear
            ,MilimetersPerHour
            ,MilimetersPerMinute
            ,MilimetersPerSecond
            ,CentimetersPerHour
            ,CentimetersPerMinute
            ,CentimetersPerSecond
            ,InchesPerHour
            ,InchesPerMinute
            ,InchesPerSecond
        }

        public static double GetConvert(double nValue, UnitName eUnitNameFrom, UnitName eUnitNameTo)
        {
            double Rate_From = Velocity.GetMultiplier(eUnitNameFrom);
            double Rate_To = Velocity.GetMultiplier(eUnitNameTo);

            // Example: 2 InchesPerDay to MilimetersPerDay is 2 * 25.4 / 1 = 50.8, and 1
            // InchesPerDay to InchesPerMonth is 1 * 30 / 1 = 30.
            return nValue * Rate_To / Rate_From;
        }

        private static double GetMultiplier(UnitName eUnitName)
        {
            UnitName[] enumUnits = { 
                UnitName.MilimetersPerDay, 
                UnitName.MilimetersPerMonth, 
                UnitName.MilimetersPerYear,
                UnitName.CentimetersPerDay, 
                UnitName.CentimetersPerMonth, 
                UnitName.CentimetersPerYear, 
                UnitName.InchesPerDay,
                UnitName.InchesPerMonth, 
                UnitName.InchesPerYear, 
                UnitName.MilimetersPerHour, 
                UnitName.MilimetersPerMinute, 
                UnitName.MilimetersPerSecond,
                UnitName.CentimetersPerHour, 
                UnitName.CentimetersPerMinute, 
                UnitName.CentimetersPerSecond,                 
                UnitName.InchesPerHour,
                UnitName.InchesPerMinute, 
                UnitName.InchesPerSecond
            };
            // Three factors per row, in the same order as enumUnits; an entry moved in one array
            // must move in the other.
            double[] dValue = { 
                25.4, 762.0, 9277.351,
                2.54, 76.2, 927.735, 
                1, 30, 365.25, 
                1.058333333, 0.0176388888, 0.00029398148148,
                0.1058333333, 0.00176388888, 0.000029398148148,
                0.041666666, 0.000694444444, 0.00001157407407
            };

            for (int i = 0; i < enumUnits.Length; ++i)
            {
                if (eUnitName == enumUnits[i])
                {
                    return dValue[i];
                }
            }
            // NULL lands here and converts as InchesPerDay.
            return 1;
        }
    }

    /// <summary>
    /// Adds nothing of its own; GetConvert and the nested UnitName are inherited, so
    /// LengthTime.GetConvert converts exactly as Velocity does.
    /// </summary>
    public class LengthTime : Velocity
    {

    }
}
