/*
 * Five export file formats, numbered 0 to 4 in declaration order.
 */
namespace DiverOffice.BL
{
    public enum ExportFileType
    {
        NITG = 0,
        XLSX = 1,
        MON = 2,
        CSV = 3,
        DAT = 4
    }
}
