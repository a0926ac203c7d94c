namespace DiverOffice.BL
{
    /// <summary>
    /// Values start at 1, so 0 is not a named time type.
    /// </summary>
    public enum ProjectTimeType
    {
        // The GUI's names; LoggerComputerTime keeps the time of the logger's computer.
        SYS = SystemTime,
        WT = WinterTime,
        ST = SummerTime,
        LoggerComputerTime = 5,
        SummerTime = 3,
        SystemTime = 1,
        UTC = 4,
        WinterTime = 2
    }
}
