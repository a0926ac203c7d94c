namespace DiverOffice.BL
{
    /// <summary>
    /// Order of day, month and year in the timestamps of an imported file. The order of the
    /// members is the order of the import dialog's date format list (D-M-Y, M-D-Y, Y-M-D).
    /// </summary>
    public enum DateFormat
    {
        DMY,
        MDY,
        YMD
    }
}
