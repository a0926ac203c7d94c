/*
 * Converts pressure readings among length-style units such as Meter and Inch and pressure units
 * such as Bar and Pascal, all through one factor table whose reference, with factor 1, is Meter.
 * GetConvert takes the factor of each unit from GetMultiplier, multiplies into Meter and divides
 * into the target, so any pair in the enum converts in one step.
 */
namespace Telnetia.Ms.Units.UnitMatrix
{
    public class Pressure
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
            Bar,
            MilliBar,
            Pascal,
            KiloPascal,
            HectoPascal,
            PoundPerSquareInch,
            PoundPerSquareFeet,
            TonPerSquareFeet,
            Atmosphere,
            InchHg,
            MillimeterHg
        }

        public static double GetConvert(double nValue, UnitName eUnitNameFrom, UnitName eUnitNameTo)
        {
            double Rate_From = Pressure.GetMultiplier(eUnitNameFrom);
            double Rate_To = Pressure.GetMultiplier(eUnitNameTo);

            // Example: 2 Bar to Millimeter is 2 * 10.19716 / 0.001 = 20394.32; 1
            // PoundPerSquareInch to KiloPascal is 0.70306955 / 0.101971621, about 6.895.
            return nValue * Rate_From / Rate_To;

        }

        private static double GetMultiplier(UnitName eUnitName)
        {
            // Each entry pairs with the dValue entry at the same index; moving one without the
            // other gives units the wrong factor.
            UnitName[] enumUnits ={ UnitName.Meter, 
                                UnitName.Centimeter, 
                                UnitName.Decimeter, 
                                UnitName.Millimeter, 
                                UnitName.Inch, 
                                UnitName.Feet, 
                                UnitName.Bar, 
                                UnitName.MilliBar, 
                                UnitName.Pascal, 
                                UnitName.KiloPascal, 
                                UnitName.HectoPascal, 
                                UnitName.PoundPerSquareInch, 
                                UnitName.PoundPerSquareFeet, 
                                UnitName.TonPerSquareFeet, 
                                UnitName.Atmosphere, 
                                UnitName.InchHg, 
                                UnitName.MillimeterHg };
            double[] dValue = { 1.0, 0.01, 0.1, 0.001, 0.0254, 0.3048, 10.19716, 0.01019716, 0.000101972, 0.101971621, 0.010197162, 0.70306955, 0.004882428, 10.76390993403, 10.33227555, 0.345315577, 0.013595101 };

            for (int i = 0; i < enumUnits.Length; ++i)
            {
                if (eUnitName == enumUnits[i])
                {
                    return dValue[i];
                }
            }
            // NULL falls back to 1, the Meter factor.
            return 1;
        }

    }
}
