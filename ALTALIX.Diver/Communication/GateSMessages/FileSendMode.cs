/*
 * Selects whether a file is sent over serial or by FTP.
 */
namespace ALTALIX.Diver.Communication.GateSMessages
{
    public enum FileSendMode : int
    {
        Serial = 0x00,
        FTP = 0x01
    }
}
