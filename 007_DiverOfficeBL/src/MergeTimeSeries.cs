namespace DiverOffice.BL
{
    /// <summary>
    /// How a project merges the time series of a monitoring point: automatically, only when the
    /// user asks, or when a series is dropped onto series close to it in time.
    /// </summary>
    public enum MergeTimeSeries
    {
        Auto,
        Manual,
        MergeIfCloseInTime
    }
}
