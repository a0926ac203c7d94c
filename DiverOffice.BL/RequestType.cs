/*
 * Names the kinds of request; Pressure and Conductivity are aliases of the range requests 1 and 2.
 */
namespace DiverOffice.BL
{
    /// <summary>
    /// Null (5) means no request.
    /// </summary>
    public enum RequestType
    {
        Pressure = PressureRange,
        Conductivity = ConductivityRange,
        ConductivityRange = 2,
        Null = 5,
        PressureRange = 1,
        Reference = 3,
        Temperature = 4,
        Typeid = 0,
    }
}
