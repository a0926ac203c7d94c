/*
 * Seven section kinds numbered 0 to 6; declaration order differs from value order.
 */
namespace DiverOffice.BL
{
    public enum SectionType
    {
        Channel = 2,
        ChannelFromDataHead = 3,
        ChannelOfESense = 6,
        Data = 5,
        Head = 0,
        Loggersettings = 1,
        Seriessettings = 4
    }
}
