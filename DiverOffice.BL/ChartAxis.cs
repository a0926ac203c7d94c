/*
 * Left or right chart axis, where PrimaryY is another name for Left.
 */
namespace DiverOffice.BL
{
    public enum ChartAxis
    {
        PrimaryY = Left,
        Left = 0,
        Right = 1
    }
}
