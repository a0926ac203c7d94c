/*
 * Byte code selecting no data, the last data, or all data.
 */
namespace ALTALIX.Diver.Communication.GateSMessages
{
    public enum DataCollectionMode : byte
    {
        NoData = 0x00,
        LastData = 0x01,
        AllData = 0x02
    }
}
