/*
 * Logger device type codes numbered sequentially from 0x00 to 0x10, with Unknown at 0x11, one past
 * the last known type.
 */
namespace ALTALIX.Diver.Avocet
{
    public enum DiverType : int
    {
        DXT = 0x00,
        DI500 = 0x01,
        DI501 = 0x02,
        DI502 = 0x03,
        DI505 = 0x04,
        DI510 = 0x05,
        DI601 = 0x06,
        DI602 = 0x07,
        DI605 = 0x08,
        DI610 = 0x09,
        DI701 = 0x0A,
        DI702 = 0x0B,
        DI705 = 0x0C,
        DI710 = 0x0D,
        DI271 = 0x0E,
        DI272 = 0x0F,
        DI273 = 0x10,
        Unknown = 0x11
    }
}
