/*
 * Two field device kinds, with DM as 0 and DP as 1.
 */
namespace DiverOffice.BL
{
    public enum FieldDeviceType
    {
        DM = 0,
        DP = 1,
    }
}
