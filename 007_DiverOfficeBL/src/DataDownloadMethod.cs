namespace DiverOffice.BL
{
    /// <summary>
    /// Which records a download fetches from the logger.
    /// </summary>
    public enum DataDownloadMethod
    {
        All = 0,
        New = 1,
        Backup = 2,
    }
}
