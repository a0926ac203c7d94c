/*
 * Byte order choice that SerializeHelper reads from EndianAttribute.
 */
namespace ALTALIX.Diver.Utilities
{
    public enum Endianness
    {
        BigEndian,
        LittleEndian
    }
}
