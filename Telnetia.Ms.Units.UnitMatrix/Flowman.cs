/*
 * Converts flow quantities between units through a factor table in which Meter3_Day is the
 * reference with factor 1. GetConvert gets the factor of each unit from GetMultiplier, multiplies
 * the value into the reference and divides it out into the target; nothing is kept between calls.
 */
namespace Telnetia.Ms.Units.UnitMatrix
{
    public class Flowman
    {
        public enum UnitName
        {
            NULL,
            Meter3,
            Meter3_Day,
            Feet3_Day,
            Meter3_Second,
            Feet3_Second,
            Liter_Day,
            Liter_Minute,
            Liter_Second,
            Meter3_Minute,
            Feet3_Minute,
            Gallon_Minute,
            Gallon_Day
        }


        public static double GetConvert(double nValue, UnitName eUnitNameFrom, UnitName eUnitNameTo)
        {
            double Rate_From = Flowman.GetMultiplier(eUnitNameFrom);
            double Rate_To = Flowman.GetMultiplier(eUnitNameTo);

            // Example: 2 Liter_Second to Meter3_Day is 2 * 86.4 / 1 = 172.8, and 5000 Liter_Day to
            // Meter3_Day is 5000 * 0.001 / 1 = 5.
            return nValue * Rate_From / Rate_To;

        }

        private static double GetMultiplier(UnitName eUnitName)
        {
            // This array and value are paired by position, so a unit and its factor must sit at
            // the same index; their order need not follow the enum.
            UnitName[] enumUnit ={ UnitName.Meter3_Day, 
                               UnitName.Meter3, 
                               UnitName.Feet3_Day, 
                               UnitName.Meter3_Second, 
                               UnitName.Feet3_Second, 
                               UnitName.Liter_Day, 
                               UnitName.Liter_Minute, 
                               UnitName.Liter_Second, 
                               UnitName.Meter3_Minute, 
                               UnitName.Feet3_Minute, 
                               UnitName.Gallon_Minute, 
                               UnitName.Gallon_Day };

            double[] value ={ 1, 0.04166666667, 0.02831684659, 86400, 2446.575546, 0.001, 1.44, 86.4, 1440, 40.77625909, 5.450035243, 0.003784746697 };

            for (int i = 0; i < enumUnit.Length; ++i)
            {
                if (eUnitName == enumUnit[i])
                {
                    return value[i];
                }
            }
            // Only NULL reaches here, and it then converts as if it were Meter3_Day.
            return 1;
        }
    }
}
