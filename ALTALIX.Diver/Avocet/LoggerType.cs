/*
 * Three logger kinds numbered 0 to 2, with Unknown at 3.
 */
namespace ALTALIX.Diver.Avocet
{
    public enum LoggerType : int
    {
        Baro = 0x00,
        Diver = 0x01,
        DXT = 0x02,
        Unknown = 0x03
    }
}
