namespace DiverOffice.BL
{
    /// <summary>
    /// Logger type IDs the Diver window tests by name. The values are the type IDs the logger
    /// reports, the same numbers as Logger.ELoggerType where that has them (12, 17, 19, 21).
    /// </summary>
    public enum TypeID
    {
        Type12_CTD = (int)Logger.ELoggerType.CtdDiverCeramic,
        Type17_CTD = (int)Logger.ELoggerType.CtdDiver,
        Type19_DiverCond = (int)Logger.ELoggerType.TdDiver19,
        Type21_DiverCond = (int)Logger.ELoggerType.TdDiver21,
        Type24_CTD = 24
    }
}
