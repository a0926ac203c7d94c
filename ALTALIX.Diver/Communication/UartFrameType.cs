/*
 * Byte frame type codes from 0x01 to 0x07, with no member for 0x00.
 */
namespace ALTALIX.Diver.Communication
{
    public enum UartFrameType : byte
    {
        Data = 0x01,
        HayesCommand = 0x02,
        HayesResponse = 0x03,
        DxtIdentification = 0x04,
        StartWakeUpSession = 0x05,
        StartCommunication = 0x06,
        EndOfAwakeSlot = 0x07
    }
}
