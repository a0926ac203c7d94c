/*
 * Four corner axis positions; the top corners have the lower numbers.
 */
namespace DiverOffice.BL
{
    public enum AxisID
    {
        BottomLeft = 2,
        BottomRight = 3,
        TopLeft = 0,
        TopRight = 1
    }
}
