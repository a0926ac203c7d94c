/*
 * Converts volume flow rates among cubic meters, US gallons, liters and cubic feet per second,
 * minute, hour and day. The factor table gives how many of each unit equal one
 * CubicMetersPerSecond, which has factor 1, so GetConvert multiplies by the target factor and
 * divides by the source one, the reverse of the Flowman arrangement.
 */
namespace Telnetia.Ms.Units.UnitMatrix
{
    public class VolumePerTime
    {
        public enum UnitName
        {
            NULL
            ,CubicMetersPerSecond
            ,CubicMetersPerMinute
            ,CubicMetersPerHour
            ,CubicMetersPerDay
            ,USGallonsPerSecond
            ,USGallonsPerMinute
            ,USGallonsPerHour
            ,USGallonsPerDay
            ,LitersPerSecond
            ,LitersPerMinute
            ,LiterPerHour
            ,LitersPerDay
            ,CubicFeetPerSecond
            ,CubicFeetPerMinute
            ,CubicFeetPerHour
            ,CubicFeetPerDay
        }

        public static double GetConvert(double nValue, UnitName eUnitNameFrom, UnitName eUnitNameTo)
        {
            double Rate_From = VolumePerTime.GetMultiplier(eUnitNameFrom);
            double Rate_To = VolumePerTime.GetMultiplier(eUnitNameTo);

            // Example: 2 CubicMetersPerSecond to LitersPerMinute is 2 * 60000 / 1 = 120000, and
            // 120000 LitersPerMinute back to CubicMetersPerSecond is 120000 * 1 / 60000 = 2.
            return nValue * Rate_To / Rate_From;
        }

        private static double GetMultiplier(UnitName eUnitName)
        {
            UnitName[] enumUnits ={ UnitName.CubicMetersPerSecond, 
                                UnitName.CubicMetersPerMinute, 
                                UnitName.CubicMetersPerHour, 
                                UnitName.CubicMetersPerDay,
                                UnitName.USGallonsPerSecond, 
                                UnitName.USGallonsPerMinute, 
                                UnitName.USGallonsPerHour, 
                                UnitName.USGallonsPerDay,
                                UnitName.LitersPerSecond, 
                                UnitName.LitersPerMinute, 
                                UnitName.LiterPerHour, 
                                UnitName.LitersPerDay, 
                                UnitName.CubicFeetPerSecond, 
                                UnitName.CubicFeetPerMinute, 
                                UnitName.CubicFeetPerHour, 
                                UnitName.CubicFeetPerDay };
            // One row of four factors per volume unit, per second through per day, lined up with
            // enumUnits by index.
            double[] value ={ 1, 60, 3600, 86400,
                          264.17204, 15850.322, 951019.33, 22824464.0213536,
                          1000, 60000, 3600000, 86400000, 
                          35.314667, 2118.88, 127132.8, 3051187.2};

            for (int i = 0; i < enumUnits.Length; ++i)
            {
                if (eUnitName == enumUnits[i])
                {
                    return value[i];
                }
            }
            // NULL gets 1 and so converts as CubicMetersPerSecond.
            return 1;
        }
    }
}
