/*
 * Three modes, with Unkown at 0, then Command and Data.
 */
namespace ALTALIX.Diver.Devices
{
    public enum DiverGateMode : int
    {
        Unkown = 0x00,
        Command = 0x01,
        Data = 0x02
    }
}
