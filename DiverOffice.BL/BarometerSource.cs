/*
 * Whether barometric values come from a monitoring point or a constant.
 */
namespace DiverOffice.BL
{
    public enum BarometerSource
    {
        BarometricMonitoringPoint = 0,
        ConstantValue = 1
    }
}
