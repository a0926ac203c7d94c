/*
 * Supplies the MON variant of the export. It sets the file extension and subfolder to MON and
 * leaves no separator between values. It formats every number with a dot as decimal delimiter,
 * whatever the user's culture. Data values are right-aligned in 12-character columns so the rows
 * line up under each other.
 */
namespace DiverOffice.BL
{
    class MONReport : ExportMonCsvFile
    {
        #region "Constructor"

        public MONReport()
        {
        }

        #endregion "Constructor"

        #region "Variable"

        /// <summary>
        /// Column width for each data value; for example "12.345" is six characters, so it gets six
        /// leading spaces.
        /// </summary>
        private const int NUMBER_OF_SPACE_BEFORE_NEXT_RECORD = 12;

        #endregion "Variable"

        #region "Abstraction compiler function override"

        protected override string DataSeparator
        {
            get
            {
                return "";
            }
        }

        protected override string FileExtensionName
        {
            get
            {
                // Used by CreateFile both as the subfolder name and as the file extension.
                return "MON";
            }
        }

        protected override string FormatForDateTime
        {
            get
            {
                return "yyyy/MM/dd HH:mm:ss.f ";
            }
        }

        protected override string ConvertMasterForSelectedExportType(double value)
        {
            return (value.ToString(CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter)).PadRight(NUMBER_OF_SPACES_BEFORE_UNIT, ' ');
        }

        protected override string ConvertReferenceOrRangeForSelectedExportType(LoggerParameter loggerParameter, double value)
        {
            // Pads on the right to the unit column, so the unit starts at the same position on
            // every line.
            return value.ToString(GetScaleInReport(loggerParameter), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter).PadRight(NUMBER_OF_SPACES_BEFORE_UNIT, ' ');
        }

        protected override string ConvertRecordForSelectedExportType(LoggerParameter loggerParameter, double value)
        {
            return value.ToString(GetScaleInReport(loggerParameter), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter).PadLeft(NUMBER_OF_SPACE_BEFORE_NEXT_RECORD, ' ');
        }

        protected override ExportFileType FileType()
        {
            return ExportFileType.MON;
        }

        #endregion "Abstraction compiler function override"
    }
}
