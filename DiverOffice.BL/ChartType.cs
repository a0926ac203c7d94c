/*
 * Line or bar chart type, where LINEAR is an alias of Line.
 */
namespace DiverOffice.BL
{
    public enum ChartType
    {
        LINEAR = Line,
        Bar = 1,
        Line = 0
    }
}
