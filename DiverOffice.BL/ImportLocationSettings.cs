using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using Microsoft.VisualBasic.FileIO;

namespace DiverOffice.BL
{
    /// <summary>
    /// Imports monitoring point settings (cable length, top of casing and the DiverField settings)
    /// from a .CSV or .TXT file in three steps: parse the file, map its columns to the settings,
    /// save the rows without errors. It works like ImportManualMeasurement.
    /// </summary>
    public class ImportLocationSettings
    {
        /// <summary>
        /// Reset at the start of each parse or map pass and read by callers afterwards.
        /// </summary>
        public int NumErrorsAfterParsing { get; set; }
        public int NumErrorsAfterMapping { get; set; }
        public int NumWarningsAfterMapping { get; set; }

        /// <summary>
        /// Images placed in the status column of the result rows; callers set them before parsing.
        /// </summary>
        public Image ErrorSymbol { get; set; }
        public Image WarningSymbol { get; set; }
        public Image OkSymbol { get; set; }

        /// <summary>
        /// Reads the file into a table: "message" ("OK" or "Error"), "status", one column per
        /// field, and a last empty column named AppStrings.appDoNotImport that a setting is mapped
        /// to when it is not imported.
        /// </summary>
        public DataTable ReadAndParseFile(BackgroundWorker bw, string fileName, bool includesHeader, int startImportAtRow,
            string[] delimiters, bool dataEnclosedInQuotes, int inMinimumColumns)
        {
            DataTable table = new DataTable();
            int lineIndex = 1;
            NumErrorsAfterParsing = 0;
            long fileSize = new System.IO.FileInfo(fileName).Length;
            long bytesRead = 0;
            using (TextFieldParser parser = new TextFieldParser(fileName, Encoding.Default))
            {
                parser.HasFieldsEnclosedInQuotes = dataEnclosedInQuotes;
                parser.SetDelimiters(delimiters);
                while (!parser.EndOfData && !bw.CancellationPending)
                {
                    long lineNumber = parser.LineNumber;
                    string[] fields;
                    try
                    {
                        fields = parser.ReadFields();
                    }
                    catch (MalformedLineException ex)
                    {
                        fields = new[] { "Line " + lineNumber, ex.Message.ToUpper().Contains("DELIMITER") ? AppStrings.appMsgErrDelimiter : ex.Message };
                        NumErrorsAfterParsing++;
                    }
                    foreach (string field in fields)
                    {
                        bytesRead += Encoding.Default.GetByteCount(field) + 1;
                    }

                    if (lineIndex == startImportAtRow)
                    {
                        table = CreateHeader(fields, includesHeader);
                        if (!includesHeader)
                        {
                            AddRow(table, fields, inMinimumColumns);
                        }
                    }
                    else if (lineIndex > startImportAtRow)
                    {
                        AddRow(table, fields, inMinimumColumns);
                    }
                    lineIndex++;
                    bw.ReportProgress(fileSize == 0 ? 100 : (int)(bytesRead * 100 / fileSize), 100);
                }
            }
            return table;
        }

        private static DataTable CreateHeader(string[] fields, bool includesHeader)
        {
            DataTable table = new DataTable();
            table.Columns.Add("message", typeof(string));
            table.Columns.Add("status", typeof(Image));
            int column = 1;
            foreach (string field in fields)
            {
                // Without a header the columns are named after their position and first value,
                // for example "Col1 (PB01)".
                table.Columns.Add(includesHeader ? field : string.Format("Col{0} ({1})", column, field));
                column++;
            }
            table.Columns.Add(AppStrings.appDoNotImport, typeof(string));
            return table;
        }

        private void AddRow(DataTable table, string[] fields, int inMinimumColumns)
        {
            DataRow row = table.NewRow();
            bool error = fields.Length < inMinimumColumns;
            row[0] = error ? "Error" : "OK";
            row[1] = error ? ErrorSymbol : OkSymbol;
            // Fields beyond the header's columns are dropped; the last column stays empty.
            for (int i = 0; i < Math.Min(table.Columns.Count - 3, fields.Length); i++)
            {
                row[i + 2] = fields[i];
            }
            table.Rows.Add(row);
            if (error)
            {
                NumErrorsAfterParsing++;
            }
        }

        /// <summary>
        /// Maps the parsed rows to the settings. columnMap holds, in the order of DestinationMap,
        /// the name of the parsed column each setting is read from. A row is an error when its
        /// line could not be parsed, the monitoring point is empty or unknown (and may not be
        /// added), or a number does not parse; an unknown point that will be added is a warning.
        /// </summary>
        public DataTable MapImportDataToLocationSettings(BackgroundWorker bw, DataTable dataTableImportData, string[] columnMap, bool addLocationIfNotExists)
        {
            DataTable table = new DataTable();
            table.Columns.Add("status", typeof(Image));
            table.Columns.Add("message", typeof(string));
            table.Columns.Add(DestinationMap.location.ToString(), typeof(string));
            table.Columns.Add(DestinationMap.field_sequence_number.ToString(), typeof(int));
            table.Columns.Add(DestinationMap.cablelength.ToString(), typeof(decimal));
            table.Columns.Add(DestinationMap.topofcasing.ToString(), typeof(decimal));
            table.Columns.Add(DestinationMap.field_action_diver.ToString(), typeof(string));
            table.Columns.Add(DestinationMap.field_sample_rate.ToString(), typeof(int));
            table.Columns.Add(DestinationMap.field_instructions.ToString(), typeof(string));
            table.Columns.Add(DestinationMap.maxdifferencemanualmeasurementdiver.ToString(), typeof(decimal));
            table.Columns.Add(DestinationMap.field_max_project_time_and_diver_time_difference.ToString(), typeof(decimal));
            NumErrorsAfterMapping = 0;
            NumWarningsAfterMapping = 0;

            LocationController locationController = LocationController.GetInstance();
            int rowIndex = 0;
            foreach (DataRow importRow in dataTableImportData.Rows)
            {
                DataRow row = table.NewRow();
                List<string> errors = new List<string>();
                string warning = null;

                string parseMessage = importRow[0] as string;
                if (!string.IsNullOrEmpty(parseMessage) && parseMessage != "OK")
                {
                    errors.Add(parseMessage);
                }

                string name = GetText(importRow, columnMap, DestinationMap.location);
                row[DestinationMap.location.ToString()] = name;
                if (string.IsNullOrEmpty(name) || !locationController.DoesLocationNameExist(name))
                {
                    if (string.IsNullOrEmpty(name) || !addLocationIfNotExists)
                    {
                        errors.Add(AppStrings.appMsgErrLocationMissing);
                    }
                    else
                    {
                        warning = AppStrings.appMsgErrLocationMissing;
                    }
                }

                foreach (DestinationMap number in new[] { DestinationMap.field_sequence_number, DestinationMap.cablelength, DestinationMap.topofcasing,
                    DestinationMap.field_sample_rate, DestinationMap.maxdifferencemanualmeasurementdiver, DestinationMap.field_max_project_time_and_diver_time_difference })
                {
                    string text = GetText(importRow, columnMap, number);
                    if (string.IsNullOrEmpty(text))
                    {
                        continue;
                    }
                    // Whole numbers for the sequence number and interval, decimals for the others;
                    // both in the current culture, like the manual measurement import. The interval
                    // takes 1 to 99, as the Field settings panel does.
                    if (table.Columns[number.ToString()].DataType == typeof(int) && int.TryParse(text, out int whole)
                        && (number != DestinationMap.field_sample_rate || (whole >= 1 && whole <= 99)))
                    {
                        row[number.ToString()] = whole;
                    }
                    else if (table.Columns[number.ToString()].DataType == typeof(decimal) && decimal.TryParse(text, out decimal value))
                    {
                        row[number.ToString()] = value;
                    }
                    else
                    {
                        errors.Add(AppStrings.appMsgErrValue + ": " + text);
                    }
                }
                // The action is stored by its short name; the file may give the short or the shown name.
                string action = GetText(importRow, columnMap, DestinationMap.field_action_diver);
                DataRow actionItem = action == null ? null : new Location().DiverFieldActionItems.Select()
                    .FirstOrDefault(item => action.Equals((string)item["short_name"], StringComparison.OrdinalIgnoreCase)
                        || action.Equals((string)item["gui_name"], StringComparison.OrdinalIgnoreCase));
                if (action != null && actionItem == null)
                {
                    errors.Add(AppStrings.appMsgErrValue + ": " + action);
                }
                row[DestinationMap.field_action_diver.ToString()] = actionItem?["short_name"] ?? action;
                row[DestinationMap.field_instructions.ToString()] = GetText(importRow, columnMap, DestinationMap.field_instructions);

                if (errors.Count > 0)
                {
                    NumErrorsAfterMapping++;
                    row["status"] = ErrorSymbol;
                    row["message"] = string.Join("; ", errors);
                }
                else if (warning != null)
                {
                    NumWarningsAfterMapping++;
                    row["status"] = WarningSymbol;
                    row["message"] = warning;
                }
                else
                {
                    row["status"] = OkSymbol;
                    row["message"] = string.Empty;
                }
                table.Rows.Add(row);

                if (bw.CancellationPending)
                {
                    break;
                }
                bw.ReportProgress(100 * ++rowIndex / dataTableImportData.Rows.Count);
            }
            return table;
        }

        /// <summary>
        /// The trimmed text of the column the setting is mapped to; null when the setting is not
        /// imported or the cell is empty.
        /// </summary>
        private static string GetText(DataRow importRow, string[] columnMap, DestinationMap destination)
        {
            string column = columnMap[(int)destination];
            if (string.IsNullOrEmpty(column) || column == AppStrings.appDoNotImport || !importRow.Table.Columns.Contains(column))
            {
                return null;
            }
            string text = importRow[column] as string;
            return string.IsNullOrEmpty(text) ? null : text.Trim();
        }

        /// <summary>
        /// Saves the rows whose message is empty or a warning: adds the unknown monitoring points
        /// when allowed and writes the mapped settings to them. unitList holds the units of the
        /// length columns (their export names) and of the interval and the time difference
        /// (LoggerSampleRateUnit names) at the indexes of columnMap. Returns the import log.
        /// </summary>
        public StringBuilder SaveLocationSettings(BackgroundWorker bw, DataTable dataTableLocationSettings, string[] unitList, bool addLocationIfNotExists, string[] columnMap)
        {
            LocationController locationController = LocationController.GetInstance();
            ApplicationUnit applicationLengthUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.LengthUnit;
            List<string> imported = new List<string>();
            List<string> notImported = new List<string>();
            int rowIndex = 0;
            foreach (DataRow row in dataTableLocationSettings.Rows)
            {
                string name = row[DestinationMap.location.ToString()] as string;
                bool saved = false;
                // Rows without a message are fine; the only warning is a point that is added.
                string message = row["message"] as string ?? string.Empty;
                if (!string.IsNullOrEmpty(name) && (message == string.Empty || addLocationIfNotExists && message == AppStrings.appMsgErrLocationMissing))
                {
                    try
                    {
                        Location location = locationController.DoesLocationNameExist(name)
                            ? locationController.GetExistingLocation(name)
                            : addLocationIfNotExists ? locationController.AddNewLocation(new Location(name, false)) : null;
                        if (location != null)
                        {
                            SetSettings(location, row, unitList, columnMap, applicationLengthUnit);
                            // ModifyLocation reads the list again, so the DiverField settings are written first.
                            locationController.ModifyDiverFieldSettingsLocation(location);
                            locationController.ModifyLocation(location);
                            saved = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        Utility.LogErrorMessage(ex);
                    }
                }
                (saved ? imported : notImported).Add(name ?? string.Empty);
                bw.ReportProgress(100 * ++rowIndex / Math.Max(1, dataTableLocationSettings.Rows.Count));
            }

            StringBuilder log = new StringBuilder();
            LogBuilder.AddSummarySectionTitleToLog(ref log);
            LogBuilder.AddTimeStampToLog(ref log);
            LogBuilder.AddSummaryLineToLog(AppStrings.appImportManualMeasurementLogImported, imported.Count, AppStrings.appBuildLogMonitoringPoints, ref log);
            LogBuilder.AddSummaryLineToLog(AppStrings.appImportManualMeasurementLogNotImported, notImported.Count, AppStrings.appBuildLogMonitoringPoints, ref log);
            LogBuilder.AddDetailsSectionTitleToLog(ref log);
            LogBuilder.AddSummaryLineToLog(AppStrings.appImportManualMeasurementLogImported, imported.Count, AppStrings.appBuildLogMonitoringPoints, ref log);
            imported.ForEach(x => LogBuilder.AddItemToLog(x, ref log));
            log.AppendLine();
            LogBuilder.AddSummaryLineToLog(AppStrings.appImportManualMeasurementLogNotImported, notImported.Count, AppStrings.appBuildLogMonitoringPoints, ref log);
            notImported.ForEach(x => LogBuilder.AddItemToLog(x, ref log));
            return log;
        }

        /// <summary>
        /// Only the settings that were mapped to a column are written; lengths are stored in the
        /// location's length unit (the application's when it has none), the time difference in
        /// minutes.
        /// </summary>
        private static void SetSettings(Location location, DataRow row, string[] unitList, string[] columnMap, ApplicationUnit applicationLengthUnit)
        {
            int lengthUnitID = location.LengthUnitID ?? applicationLengthUnit.UnitID;
            string locationUnit = ApplicationUnitController.GetInstance().GetUnitByUnitIdParameterType(lengthUnitID, ParameterType.Length).ExportName;
            Func<DestinationMap, bool> mapped = d => !string.IsNullOrEmpty(columnMap[(int)d]) && columnMap[(int)d] != AppStrings.appDoNotImport;
            Func<DestinationMap, ValueUnit> length = d => row[d.ToString()] == DBNull.Value ? null
                : new ValueUnit(UnitConvertWrapper.ConvertLength(Convert.ToDouble(row[d.ToString()]), unitList[(int)d], locationUnit), locationUnit);

            if (mapped(DestinationMap.cablelength))
            {
                location.CableLength = length(DestinationMap.cablelength);
            }
            if (mapped(DestinationMap.topofcasing))
            {
                location.TopOfCasing = length(DestinationMap.topofcasing);
            }
            if (mapped(DestinationMap.field_sequence_number))
            {
                location.DiverFieldSequenceNumber = row[DestinationMap.field_sequence_number.ToString()] as int?;
            }
            if (mapped(DestinationMap.field_action_diver))
            {
                location.DiverFieldActionDiver = row[DestinationMap.field_action_diver.ToString()] as string ?? string.Empty;
            }
            if (mapped(DestinationMap.field_sample_rate))
            {
                // The interval is stored as a sample-rate command string in the unit of its unit box.
                object interval = row[DestinationMap.field_sample_rate.ToString()];
                Enum.TryParse(unitList[(int)DestinationMap.field_sample_rate], out LoggerSampleRateUnit intervalUnit);
                location.DiverFieldSampleRate = interval == DBNull.Value ? string.Empty
                    : SamplingMethod.GenerateSampleRateCommandString(interval.ToString(), intervalUnit);
            }
            if (mapped(DestinationMap.field_instructions))
            {
                location.DiverFieldInstructions = row[DestinationMap.field_instructions.ToString()] as string ?? string.Empty;
            }
            if (mapped(DestinationMap.maxdifferencemanualmeasurementdiver))
            {
                location.DiverFieldLengthUnitID = lengthUnitID;
                location.DiverFieldMaxManualMeasurementAndDiverDifference = length(DestinationMap.maxdifferencemanualmeasurementdiver);
            }
            if (mapped(DestinationMap.field_max_project_time_and_diver_time_difference))
            {
                object value = row[DestinationMap.field_max_project_time_and_diver_time_difference.ToString()];
                double minutesPerUnit = 1;
                if (Enum.TryParse(unitList[(int)DestinationMap.field_max_project_time_and_diver_time_difference], out LoggerSampleRateUnit unit))
                {
                    minutesPerUnit = unit == LoggerSampleRateUnit.Hour ? 60 : unit == LoggerSampleRateUnit.Second ? 1.0 / 60 : unit == LoggerSampleRateUnit.HalfSecond ? 1.0 / 120 : 1;
                }
                location.DiverFieldMaxProjectTimeAndDiverTimeDifference = value == DBNull.Value ? (double?)null : Convert.ToDouble(value) * minutesPerUnit;
            }
        }
    }
}
