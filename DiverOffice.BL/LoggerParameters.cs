namespace DiverOffice.BL
{
    /// <summary>
    /// Number of channels a logger records.
    /// </summary>
    internal enum LoggerParameters
    {
        OneParam = 1,
        TwoParams = 2,
        ThreeParams = 3
    }
}
