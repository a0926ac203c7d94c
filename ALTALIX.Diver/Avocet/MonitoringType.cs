/*
 * Distinguishes Baro from Well monitoring, with Unknown as value 2.
 */
namespace ALTALIX.Diver.Avocet
{
    public enum MonitoringType : int
    {
        Baro = 0x00,
        Well = 0x01,
        Unknown = 0x02
    }
}
