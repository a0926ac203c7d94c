/*
 * Three gate types, with Unkown at 0, then Mobile and Static.
 */
namespace ALTALIX.Diver.Devices
{
    public enum DiverGateType : int
    {
        Unkown = 0x00,
        Mobile = 0x01,
        Static  = 0x02
    }
}
