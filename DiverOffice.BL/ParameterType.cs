/*
 * Parameter kinds of measured series, numbered 0 to 12 plus three channels at 31 to 33, with
 * several upper-case and GUI aliases.
 */
namespace DiverOffice.BL
{
    public enum ParameterType
    {
        // The GUI's names of the same parameters.
        Pressure = DiverPressure,
        /// <summary>
        /// Aliases share a value, so Enum.ToString on 1 may return any of the names that equal 1.
        /// </summary>
        PRESSURE = DiverPressure,
        BARO = DiverPressure,
        BAROMETRIC_PRESSURE = DiverPressure,
        CONDUCTIVITY = Conductivity,
        TEMPERATURE = Temperature,
        LengthDimension = Length,
        Depth = Length,
        Distance = Length,
        Altitude = 7,
        CompensatedPressure = 5,
        Conductivity = 3, 
        DiverPressure = 1,
        EChannel1 = 0x1f,
        EChannel2 = 0x20,
        EChannel3 = 0x21,
        Flowman = 4,
        Intergrator = 9,
        Length = 6,
        Moisture = 11,
        Permittivity = 10,
        Rain = 8,
        Temperature = 2,
        Unknown = 0,
        Velocity = 12
    }
}
