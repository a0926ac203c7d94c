namespace DiverOffice.BL
{
    /// <summary>
    /// Hour is 0. HalfSecond allows sampling faster than once per second.
    /// </summary>
    public enum LoggerSampleRateUnit
    {
        Hour = 0,
        Minute = 1,
        Second = 2,
        HalfSecond = 3
    }
}
