/*
 * Writes one data series into a new Excel workbook, using EPPlus, in an "XLSX" subfolder of the
 * given folder. Export makes sure both folders exist and picks a file name that is not yet taken.
 * It then writes a header row with one column per requested export column. AddData fills one row
 * per timestamp, taking the timestamps from GetAllDateTimeForExportedDataPoint. The
 * columnRelations map from column to sheet letter is built by Export and read by AddData, so every
 * data cell lines up under its header.
 */
using System;
using System.Collections.Generic;
using DiverOffice.DB;
using System.Windows.Forms;
using OfficeOpenXml;
using System.IO;
using System.Globalization;

namespace DiverOffice.BL
{
    class ExportXlsxFile
    {
        #region Events
        
        #region Downloading event
        public event ProcessingEventHandler Downloading;
        #endregion

        #endregion

        /// <summary>
        /// Reports the export format as XLSX; because the method is virtual, a subclass can return
        /// another ExportFileType.
        /// </summary>
        protected virtual ExportFileType FileType()
        {
            return ExportFileType.XLSX;
        }
        /// <summary>
        /// strFolderName is joined to "XLSX\" with no separator added, so it must end in a
        /// backslash: with "C:\Out\" and "run" the target is "C:\Out\XLSX\run.xlsx".
        /// </summary>
        public void Export(string strFolderName, string strFileName, DataSeries dataSeries, ExportSettings exportSettings, List<XlsxExportColumn> exportColumns)
        {
            CheckDirectory(strFolderName);
            string filePath = strFolderName + "XLSX\\" + strFileName + ".xlsx";
            int index = 1;
            // If run.xlsx exists, the loop tries run_1.xlsx, run_2.xlsx and so on, and keeps the
            // first free name, so an existing workbook is not overwritten.
            while (File.Exists(filePath))
            {
                filePath = strFolderName + "XLSX\\" + strFileName + "_" + index + ".xlsx";
                index++;
            }
            FileInfo excelFile = new FileInfo(filePath);
            // Maps each chosen column to its sheet letter; a column listed twice makes
            // Dictionary.Add throw ArgumentException.
            Dictionary<XlsxExportColumn, string> columnRelations = new Dictionary<XlsxExportColumn, string>();
            using (ExcelPackage excelPackage = new ExcelPackage(excelFile))
            {
                ExcelWorksheet worksheet = excelPackage.Workbook.Worksheets.Add("Content");
                for (int i = 0; i < exportColumns.Count; i++)
                {
                    // Letters follow list position (first column A, second B), so the list can
                    // hold at most 26 entries; a 27th makes Substring throw
                    // ArgumentOutOfRangeException.
                    columnRelations.Add(exportColumns[i], "ABCDEFGHIJKLMNOPQRSTUVWXYZ".Substring(i, 1));
                    // The header goes in row 1, so the third column gets address "C1".
                    string address = columnRelations[exportColumns[i]] + 1;
                    // The header cell holds the XlsxExportColumn value itself.
                    worksheet.Cells[address].Value = exportColumns[i];
                }
                // All rows are written before Save; the package writes the file to disk only at
                // Save and is disposed when the using block ends.
                AddData(worksheet, dataSeries, exportSettings, exportColumns, columnRelations);
                excelPackage.Save();
            }
        }
        private void AddData(ExcelWorksheet worksheet, DataSeries dataSeries, ExportSettings exportSettings, List<XlsxExportColumn> exportColumns, Dictionary<XlsxExportColumn, string> columnRelations)
        {
            // Timestamps come back ascending and distinct. Row i+2 is used because row 1 holds the
            // headers, so the first timestamp lands in row 2.
            SortedList<DateTime, object> times = GetAllDateTimeForExportedDataPoint(dataSeries, exportSettings);
            int n = times.Count;
            for (int i = 0; i < n; i++)
            {
                DateTime dateTime = times.Keys[i];
                // Each block checks whether its column was requested and takes the letter from
                // columnRelations, so the order of the blocks does not affect the cell layout.
                if (exportColumns.Contains(XlsxExportColumn.TimeStamp))
                {
                    string address = columnRelations[XlsxExportColumn.TimeStamp] + (i + 2);
                    // Written as text with the invariant culture, so the slashes and colons do not
                    // depend on the machine's regional settings.
                    worksheet.Cells[address].Value = dateTime.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
                }
                if (exportColumns.Contains(XlsxExportColumn.SerialNumber))
                {
                    string address = columnRelations[XlsxExportColumn.SerialNumber] + (i + 2);
                    // The serial number is read from the DiverPressure record stored at this exact
                    // timestamp.
                    LoggerRecord loggerData = dataSeries.ParameterList[ParameterType.DiverPressure].Records[dateTime];
                    worksheet.Cells[address].Value = loggerData.SerialNumber;
                }
                if (exportColumns.Contains(XlsxExportColumn.Pressure))
                {
                    string address = columnRelations[XlsxExportColumn.Pressure] + (i + 2);
                    // The cell is left null when the DiverPressure parameter, its records or the
                    // record at this timestamp is absent; the same pattern is used for the other
                    // measured columns.
                    bool exist = dataSeries.ParameterList[ParameterType.DiverPressure] != null && dataSeries.ParameterList[ParameterType.DiverPressure].Records != null && dataSeries.ParameterList[ParameterType.DiverPressure].Records[dateTime] != null;
                    worksheet.Cells[address].Value = (exist ? dataSeries.ParameterList[ParameterType.DiverPressure].Records[dateTime].CurrentValue : (double?)null);
                }
                if (exportColumns.Contains(XlsxExportColumn.Temperature))
                {
                    string address = columnRelations[XlsxExportColumn.Temperature] + (i + 2);
                    bool exist = dataSeries.ParameterList[ParameterType.Temperature] != null && dataSeries.ParameterList[ParameterType.Temperature].Records != null && dataSeries.ParameterList[ParameterType.Temperature].Records[dateTime] != null;
                    worksheet.Cells[address].Value = (exist ? dataSeries.ParameterList[ParameterType.Temperature].Records[dateTime].CurrentValue : (double?)null);
                }
                if (exportColumns.Contains(XlsxExportColumn.Conductivity))
                {
                    string address = columnRelations[XlsxExportColumn.Conductivity] + (i + 2);
                    bool exist = dataSeries.ParameterList[ParameterType.Conductivity] != null && dataSeries.ParameterList[ParameterType.Conductivity].Records != null && dataSeries.ParameterList[ParameterType.Conductivity].Records[dateTime] != null;
                    worksheet.Cells[address].Value = (exist ? dataSeries.ParameterList[ParameterType.Conductivity].Records[dateTime].CurrentValue : (double?)null);
                }

                if (exportColumns.Contains(XlsxExportColumn.MonitoringPoint))
                {
                    string address = columnRelations[XlsxExportColumn.MonitoringPoint] + (i + 2);
                    // Every row repeats the series' location name.
                    worksheet.Cells[address].Value = dataSeries.LocationInformation.Name;
                }
                if (exportColumns.Contains(XlsxExportColumn.WaterLevel))
                {
                    string address = columnRelations[XlsxExportColumn.WaterLevel] + (i + 2);
                    // The water level column is filled from the CompensatedPressure parameter's
                    // value at this timestamp.
                    bool exist = dataSeries.ParameterList[ParameterType.CompensatedPressure] != null && dataSeries.ParameterList[ParameterType.CompensatedPressure].Records != null && dataSeries.ParameterList[ParameterType.CompensatedPressure].Records[dateTime] != null;
                    worksheet.Cells[address].Value = (exist ? dataSeries.ParameterList[ParameterType.CompensatedPressure].Records[dateTime].CurrentValue : (double?)null);
                }
                if (exportColumns.Contains(XlsxExportColumn.WaterLevelReference))
                {
                    string address = columnRelations[XlsxExportColumn.WaterLevelReference] + (i + 2);
                    bool exist = dataSeries.ParameterList[ParameterType.CompensatedPressure] != null && dataSeries.ParameterList[ParameterType.CompensatedPressure].Records != null && dataSeries.ParameterList[ParameterType.CompensatedPressure].Records[dateTime] != null;
                    // This column holds the compensated pressure parameter's
                    // ParameterNameForMONFiles text rather than a number, and only on rows that
                    // have a compensated record.
                    worksheet.Cells[address].Value = (exist ? dataSeries.ParameterList.GetParameterByType(ParameterType.CompensatedPressure).ParameterNameForMONFiles : (object)null);
                }
                if (exportColumns.Contains(XlsxExportColumn.Salinity))
                {
                    string address = columnRelations[XlsxExportColumn.Salinity] + (i + 2);
                    // Salinity needs record collections for both conductivity and temperature; it
                    // then reads both records at this timestamp.
                    if (dataSeries.ParameterList[ParameterType.Conductivity] != null && dataSeries.ParameterList[ParameterType.Conductivity].Records != null && dataSeries.ParameterList[ParameterType.Temperature] != null && dataSeries.ParameterList[ParameterType.Temperature].Records != null)
                    {
                        int m_intTmp = 1;
                        // The first character of the conductivity parameter name selects the
                        // ConductivityType: a name starting with "2" gives type 2. A non-digit
                        // makes TryParse set 0, which replaces the starting value of 1.
                        int.TryParse(dataSeries.ParameterList[ParameterType.Conductivity].ParameterName.Substring(0, 1), out m_intTmp);
                        DynamicDensityCompensation.ConductivityType conductivityType = (DynamicDensityCompensation.ConductivityType)m_intTmp;
                        worksheet.Cells[address].Value = DynamicDensityCompensation.ConvertConductivityToSalinity(dataSeries.ParameterList[ParameterType.Conductivity].Records[dateTime].CurrentValue, dataSeries.ParameterList[ParameterType.Temperature].Records[dateTime].CurrentValue, conductivityType);
                    }
                    else
                    {
                        worksheet.Cells[address].Value = null;
                    }
                }
            }
        }
        private SortedList<DateTime, object> GetAllDateTimeForExportedDataPoint(DataSeries m_dataSeries, ExportSettings m_exportSettings)
        {
            // The SortedList is keyed by timestamp only, which keeps the times ascending and
            // unique; the stored values are always null.
            SortedList<DateTime, object> dts = new SortedList<DateTime, object>();
            // Versions other than DHO, and DHO when exporting uncompensated data or all approval
            // states, gather times from every parameter; otherwise only compensated pressure
            // records are used.
            if (ApplicationController.ProgramVersion != ApplicationController.DOVersion.DHO || (ApplicationController.ProgramVersion == ApplicationController.DOVersion.DHO && (m_exportSettings.ExportUncompensated || (!m_exportSettings.ExportUncompensated && m_exportSettings.EnumExportApprove == EnumExportApprovedData.ALL))))
            {
                foreach (LoggerParameter loggerParameter in m_dataSeries.ParameterList)
                {
                    foreach (LoggerRecord loggerRecord in loggerParameter.Records)
                    {
                        // A time shared by several parameters, such as pressure and temperature,
                        // is added once.
                        if (dts.ContainsKey(loggerRecord.DateTime))
                            continue;
                        // With Advance set, only times from DateTimeFrom to DateTimeTo, both
                        // inclusive, are kept.
                        if (m_exportSettings.Advance && (loggerRecord.DateTime > m_exportSettings.DateTimeTo || loggerRecord.DateTime < m_exportSettings.DateTimeFrom))
                            continue;
                        dts.Add(loggerRecord.DateTime, null);
                    }
                }
            }
            else //only can export records with CompensatedPressure parameter
            {
                EnumExportApprovedData enumExportApprovedData = m_exportSettings.EnumExportApprove;
                // True for any approval choice except Unapproved. A record then qualifies only
                // when its QAQCd flag equals this value, so Unapproved selects records that have
                // not been QAQCd.
                bool b_temp = enumExportApprovedData != EnumExportApprovedData.Unapproved;

                LoggerParameter compensatedPressure = m_dataSeries.ParameterList[ParameterType.CompensatedPressure];
                if (compensatedPressure == null)
                {
                    // Without a compensated pressure parameter the list is empty, so the workbook
                    // gets only its header row.
                    return dts;
                }
                else
                {
                    foreach (LoggerRecord loggerRecord in compensatedPressure.Records)
                    {
                        if (dts.ContainsKey(loggerRecord.DateTime))
                            continue;
                        if (m_exportSettings.Advance && (loggerRecord.DateTime > m_exportSettings.DateTimeTo || loggerRecord.DateTime < m_exportSettings.DateTimeFrom))
                            continue;
                        if (loggerRecord.QAQCd != b_temp)
                            continue;
                        // Records marked Deleted are left out in this branch only.
                        if (loggerRecord.Deleted)
                            continue;
                        dts.Add(loggerRecord.DateTime, null);
                    }
                }
            }
            return dts;
        }

        /// <summary>
        /// Creates the base folder and then its "XLSX\" subfolder, each only if it is missing.
        /// </summary>
        private static void CheckDirectory(string strFolderName)
        {
            if (!Directory.Exists(strFolderName))
                Directory.CreateDirectory(strFolderName);
            
            string strFolderNameForXLS = strFolderName + "XLSX\\";
            if (!Directory.Exists(strFolderNameForXLS))
                Directory.CreateDirectory(strFolderNameForXLS);
        }
    }
}
