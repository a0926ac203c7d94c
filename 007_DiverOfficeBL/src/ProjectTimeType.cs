namespace DiverOffice.BL
{
    /// <summary>
    /// Values start at 1, so 0 is not a named time type.
    /// </summary>
    public enum ProjectTimeType
    {
        SummerTime = 3,
        SystemTime = 1,
        UTC = 4,
        WinterTime = 2
    }
}
