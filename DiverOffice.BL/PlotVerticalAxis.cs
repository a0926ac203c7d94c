/*
 * Left (0) or right (1) vertical axis for a plot.
 */
namespace DiverOffice.BL
{
    public enum PlotVerticalAxis
    {
        Left = 0,
        Right = 1
    }
}
