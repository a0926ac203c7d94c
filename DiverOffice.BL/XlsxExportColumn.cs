/*
 * Column indexes 0 to 8 of the spreadsheet export, declared out of value order.
 */
namespace DiverOffice.BL
{
    public enum XlsxExportColumn
    {
        Conductivity = 5,
        MonitoringPoint = 0,
        Pressure = 3,
        SerialNumber = 1,
        Temperature = 4,
        TimeStamp = 2,
        WaterLevel = 6,
        WaterLevelReference = 7,
        Salinity = 8,
    }
}
