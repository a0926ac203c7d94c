namespace DiverOffice.BL.KNMI
{
    /// <summary>
    /// The outcome of a KNMI download.
    /// </summary>
    public enum KnmiDownloadResult
    {
        DataImported,
        NoDataImported,
        WebserviceUnReachable
    }
}
