/*
 * Byte codes for a plain frame and three data-selection frame kinds.
 */
namespace ALTALIX.Diver.Communication
{
    public enum DxtFrameType : byte
    {
        DiverFrame = 0x00,
        AllData = 0x01,
        LastData = 0x02,
        SpecificData = 0x03
    }
}
