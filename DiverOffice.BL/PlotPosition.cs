/*
 * Top or bottom plot placement, numbered 0 and 1.
 */
namespace DiverOffice.BL
{
    public enum PlotPosition
    {
        Top = 0,
        Bottom = 1
    }
}
