namespace DiverOffice.BL
{
    /// <summary>
    /// How a project merges the time series of a monitoring point: automatically or only when the
    /// user asks. The tree's drop reads the automatic option as MergeIfCloseInTime.
    /// </summary>
    public enum MergeTimeSeries
    {
        Auto,
        Manual,
        MergeIfCloseInTime = Auto
    }
}
