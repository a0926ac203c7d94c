using DiverOffice.BL;

namespace DiverField.Core.Extensions
{
    public static class UnitConverterExtensions
    {
        /// <summary>
        /// Converts a value between two units of the parameter's kind through 007's
        /// UnitConvertWrapper (conductivity through its own converter). No value gives none.
        /// </summary>
        public static double? GetConvertedUnit(this double? value, string fromUnit, string toUnit, ParameterType parameterType)
        {
            if (!value.HasValue)
                return null;
            if (parameterType == ParameterType.Conductivity)
                return UnitConvertWrapper.ConvertConductivity(value.Value, fromUnit, toUnit);
            return UnitConvertWrapper.ConvertValueFromSourceToDestination(value.Value, fromUnit, toUnit, parameterType);
        }
    }
}
