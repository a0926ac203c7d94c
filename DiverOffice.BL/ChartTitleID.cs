namespace DiverOffice.BL
{
    /// <summary>
    /// Items of the plot title combo boxes, by index. The start and end date/time item follows the
    /// three ChartTitleOrder parts and may only be chosen for the last part.
    /// </summary>
    public enum ChartTitleID
    {
        START_END_DATETIME = 3
    }
}
