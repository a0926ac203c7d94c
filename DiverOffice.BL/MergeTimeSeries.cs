namespace DiverOffice.BL
{
    /// <summary>
    /// How a project merges the time series of a monitoring point: automatically or only when the
    /// user asks. MergeIfCloseInTime is another name of Auto.
    /// </summary>
    public enum MergeTimeSeries
    {
        Auto,
        Manual,
        MergeIfCloseInTime = Auto
    }
}
