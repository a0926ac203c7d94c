namespace DiverOffice.BL
{
    /// <summary>
    /// Started is 0 and is the enum default.
    /// </summary>
    public enum LoggerStatus
    {
        FutureStart = 2,
        Started = 0,
        Stopped = 1,
        Unknown = -1
    }
}
