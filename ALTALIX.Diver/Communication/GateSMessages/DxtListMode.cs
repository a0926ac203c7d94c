/*
 * Byte code choosing between devices in the network and the saved list.
 */
namespace ALTALIX.Diver.Communication.GateSMessages
{
    public enum DxtListMode : byte
    {
        InNetwork = 0x00,
        InSavedList = 0x01
    }
}
