namespace DiverOffice.BL
{
    /// <summary>
    /// Index into the QAQC test array of LoggerDataFile: {MaxP,MinP,MaxT,MinT,MaxC,MinC}.
    /// </summary>
    internal enum TEST_INDEX
    {
        MaxP = 0,
        MinP = 1,
        MaxT = 2,
        MinT = 3,
        MaxC = 4,
        MinC = 5
    }
}
