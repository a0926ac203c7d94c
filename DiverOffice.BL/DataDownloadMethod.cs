namespace DiverOffice.BL
{
    /// <summary>
    /// Which records a download fetches from the logger.
    /// </summary>
    public enum DataDownloadMethod
    {
        // The GUI's names: all data, new data, backup, non-corrupt data.
        Method0 = All,
        Method1 = New,
        Method2 = Backup,
        Method3 = 3,
        All = 0,
        New = 1,
        Backup = 2,
    }
}
