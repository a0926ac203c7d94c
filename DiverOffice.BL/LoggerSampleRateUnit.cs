namespace DiverOffice.BL
{
    /// <summary>
    /// Hour is 0. HalfSecond allows sampling faster than once per second.
    /// </summary>
    public enum LoggerSampleRateUnit
    {
        // The GUI's names; ByRecordedData takes the interval from the recorded data.
        Hours = Hour,
        Seconds = Second,
        EnumSecond = Second,
        ByRecordedData = 4,
        Hour = 0,
        Minute = 1,
        Second = 2,
        HalfSecond = 3
    }
}
