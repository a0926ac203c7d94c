/*
 * Specializes ExportMonCsvFile for CSV export in the user's culture: the list separator and
 * decimal separator come from the current culture. The data header lists one column per exported
 * parameter, with its export unit in brackets.
 */
using System.Globalization;

namespace DiverOffice.BL
{
    class CSVReport : ExportMonCsvFile
    {
        protected override string DataSeparator
        {
            get
            {
                return CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            }
        }
        protected override string FileExtensionName
        {
            get
            {
                return "CSV";
            }
        }
        protected override string FormatForDateTime
        {
            get
            {
                // The escaped slashes and colons stay literal whatever the culture. The culture's
                // decimal separator is placed before one fraction digit, and the pattern ends with
                // a space.
                return @"yyyy\/MM\/dd HH\:mm\:ss" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "f ";
            }
        }
        protected override void WriteDataSecionHeader(bool exportUncompensatedPressure)
        {
            string strLocationAndData = "";
            foreach (LoggerParameter lp in m_dataSeries.ParameterList)
            {
                // Only one of the two pressures gets a column: raw DiverPressure when
                // exportUncompensatedPressure is true, CompensatedPressure otherwise. Every other
                // parameter always gets a column.
                if ((lp.ParameterType == ParameterType.DiverPressure && exportUncompensatedPressure) ||
                    (lp.ParameterType == ParameterType.CompensatedPressure && (exportUncompensatedPressure == false)) ||
                    (lp.ParameterType != ParameterType.DiverPressure && lp.ParameterType != ParameterType.CompensatedPressure))
                {
                        strLocationAndData += DataSeparator;
                        strLocationAndData += lp.ParameterGUIName;
                        //add unit
                        strLocationAndData += "[" + lp.ReferenceOnGUIUnit.ExportUnit + "]";
                }
            }
            // Each column name is preceded by the separator, so with ";" the header reads like
            // "Date/time;A[u];B[v]".
            m_textWriter.WriteLine("Date/time" + strLocationAndData);
        }
        protected override ExportFileType FileType()
        {
            return ExportFileType.CSV;
        }
    }
}
