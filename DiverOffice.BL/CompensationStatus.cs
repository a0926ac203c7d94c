/*
 * Three compensation states numbered from 1, so the value 0 has no name.
 */
namespace DiverOffice.BL
{
    public enum CompensationStatus
    {
        Compensated = 2,
        PartiallyCompensated = 3,
        Uncompensated = 1
    }
}
