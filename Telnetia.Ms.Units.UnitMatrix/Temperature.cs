/*
 * Converts temperatures among Celcius, Kelvin and Fahrenheit with offset formulas rather than a
 * factor table, since these scales do not share a zero. GetConvert picks one of six direct pairs;
 * the Fahrenheit and Kelvin pair goes through Celcius by chaining two of the other helpers.
 */
namespace Telnetia.Ms.Units.UnitMatrix
{
    public class Temperature
    {
        public enum UnitName
        {
            NULL,
            Celcius,
            Kelvin,
            Fahrenheit
        }

        /// <summary>
        /// A same-unit request, or any pair involving NULL, matches no branch and returns the value
        /// unchanged.
        /// </summary>
        public static double GetConvert(double nValue, UnitName eUnitNameFrom, UnitName eUnitNameTo)
        {
            if ((UnitName.Celcius == eUnitNameFrom) && (UnitName.Fahrenheit == eUnitNameTo))
            {
                return Temperature.Celcius2Fahrenheit(nValue);
            }
            else if ((UnitName.Fahrenheit == eUnitNameFrom) && (UnitName.Celcius == eUnitNameTo))
            {
                return Temperature.Fahrenheit2Celcius(nValue);
            }
            else if ((UnitName.Celcius == eUnitNameFrom) && (UnitName.Kelvin == eUnitNameTo))
            {
                return Temperature.Celcius2Kelvin(nValue);
            }
            else if ((UnitName.Kelvin == eUnitNameFrom) && (UnitName.Celcius == eUnitNameTo))
            {
                return Temperature.Kelvin2Celcius(nValue);
            }
            else if ((UnitName.Fahrenheit == eUnitNameFrom) && (UnitName.Kelvin == eUnitNameTo))
            {
                return Temperature.Fahrenheit2Kelvin(nValue);
            }
            else if ((UnitName.Kelvin == eUnitNameFrom) && (UnitName.Fahrenheit == eUnitNameTo))
            {
                return Temperature.Kelvin2Fahrenheit(nValue);
            }
            else
            {
                return nValue;
            }
        }

        public static double Celcius2Fahrenheit(double nValue)
        {
            // Example: 100 Celcius gives 100 * 9 / 5 + 32 = 212.
            return (((nValue) * 9.0 / 5.0) + 32.0);
        }

        public static double Fahrenheit2Celcius(double nValue)
        {
            // Subtracts the 32 offset before scaling: 212 gives 180 * 5 / 9 = 100.
            return (((nValue) - 32.0) * 5.0 / 9.0);
        }

        public static double Celcius2Kelvin(double nValue)
        {
            // Shifts by 273.15 with no scaling, since a kelvin and a Celsius degree are the same
            // size.
            return ((nValue) + 273.15);
        }

        public static double Kelvin2Celcius(double nValue)
        {
            return ((nValue) - 273.15);
        }

        public static double Fahrenheit2Kelvin(double nValue)
        {
            // Example: 212 Fahrenheit becomes 100 Celcius and then 373.15 Kelvin.
            return (Temperature.Celcius2Kelvin(Temperature.Fahrenheit2Celcius(nValue)));
        }
        public static double Kelvin2Fahrenheit(double nValue)
        {
            // Example: 273.15 Kelvin becomes 0 Celcius and then 32 Fahrenheit.
            return (Temperature.Celcius2Fahrenheit(Temperature.Kelvin2Celcius(nValue)));
        }
    }
}
