/*
 * Imports manual measurements from a delimited text file in three steps run in order.
 * ReadAndParseFile turns each record into a row whose first two columns hold a message and a
 * status image. MapImportDataToManualMeasurements reads the chosen location, date and value
 * columns, checks them against the database and yields a typed table. SaveManualMeasurements
 * stores the rows that passed and returns a text log. The error counters and status images are
 * public fields shared by these steps, and both long steps report progress to a BackgroundWorker
 * and stop when it is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using DiverOffice.DB;
using Microsoft.VisualBasic.FileIO;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace DiverOffice.BL
{
    /// <summary>
    /// Holds no database connection of its own; every database check goes through the controller
    /// singletons on each call.
    /// </summary>
    public class ImportManualMeasurement
    {

        #region Fields
        /// <summary>
        /// Reset at the start of ReadAndParseFile and raised there for rows flagged as errors.
        /// </summary>
        public int numErrorsAfterParsing;
        /// <summary>
        /// Reset at the start of MapImportDataToManualMeasurements and raised once for each row
        /// that fails any check.
        /// </summary>
        public int numErrorsAfterMapping;
        /// <summary>
        /// Placed in the status column of failing rows; it stays null unless the caller assigns it.
        /// </summary>
        public Image errorSymbol;
        /// <summary>
        /// Placed in the status column of rows that pass; the caller must assign it as well.
        /// </summary>
        public Image okSymbol;

        #endregion

        /// <summary>Reads and Parses a specified .TXT or .CSV file into a datatable without mapping it to manual measurements.</summary>
        /// <remarks>Mapping is preparation for the creation of manual measruements, the colums follows the naming in the database. </remarks>
        /// <param name="bw">BackGroundWorker Instance needed to facilitate a Progress Bar that shows progress</param>
        /// <param name="fileName">Path and name of especified .TXT or .CSV file</param>
        /// <param name="includesHeader">Indicates if the file has a header</param>
        /// <param name="startImportAtRow">Indicates the begining line where parsing should begin</param>
        /// <param name="delimiters">Array of delimiters the file conatin to separate the coloumns</param>
        /// <param name="dataEnclosedInQuotes">Indicates if value is enclosed in quotes</param>
        /// <returns>a Parsed datatble with erros detection</returns>
        public DataTable ReadAndParseFile(BackgroundWorker bw, string fileName,
            bool includesHeader, int startImportAtRow, string[] delimiters, bool dataEnclosedInQuotes, int inMinimumColumns)
        {
            // Has no columns until the record at startImportAtRow is read, so a file with fewer
            // records yields an empty table.
            DataTable dataTableImportData = new DataTable();
            Int32 iLineIndex = 1;
            // The file size in bytes is the denominator of the progress estimate.
            System.IO.FileInfo f = new System.IO.FileInfo(fileName);
            long FileSize = f.Length;
            long FileIterator = 0;
            long exceptionLineNumber = 0;
            // Fields are decoded with the system default encoding, and the same encoding counts
            // their bytes for progress.
            using (Microsoft.VisualBasic.FileIO.TextFieldParser parser = new TextFieldParser(fileName, Encoding.Default))
            {
                parser.HasFieldsEnclosedInQuotes = dataEnclosedInQuotes;
                parser.SetDelimiters(delimiters);
                numErrorsAfterParsing = 0;

                while (!parser.EndOfData && !bw.CancellationPending)
                {
                    string[] fields;

                    try
                    {
                        // Taken before ReadFields advances the parser, so an error row names the
                        // line that failed.
                        exceptionLineNumber = parser.LineNumber;
                        fields = parser.ReadFields();
                        foreach (string s in fields)
                        {
                            // Each field adds its byte count plus one for its delimiter or line
                            // end, so fields "W1" and "2.5" add 3 + 4 = 7. Quotes and
                            // two-character line ends are not counted, so the figure only
                            // approximates the bytes read.
                            FileIterator = FileIterator + Encoding.Default.GetByteCount(s); ;
                            FileIterator = FileIterator + 1;
                        }


                        // iLineIndex counts records from 1 and also advances for malformed ones,
                        // so records before startImportAtRow are read but skipped.
                        if (iLineIndex >= startImportAtRow)
                        {

                            if (iLineIndex == startImportAtRow)
                            {

                                // The first imported record fixes the columns. The new table
                                // replaces any table built so far, such as the bare one made for
                                // an earlier malformed record.
                                dataTableImportData = CreateHeader(fields, includesHeader);

                                if (!includesHeader)
                                {
                                    // Without a header, the first record is also data, so it is
                                    // added after its values have named the columns.
                                    dataTableImportData = ParseTextLine(dataTableImportData, fields, inMinimumColumns);

                                }
                            }
                            else
                            {
                                dataTableImportData = ParseTextLine(dataTableImportData, fields, inMinimumColumns);
                            }
                        }
                    }
                    catch (Microsoft.VisualBasic.FileIO.MalformedLineException ex)
                    {
                        // A malformed record becomes a three-field pseudo-record holding the line
                        // label, the reason and an empty field, and it goes through ParseTextLine
                        // like data.
                        fields = new string[3];
                        fields[0] = "Line " + exceptionLineNumber.ToString();
                        fields[2] = string.Empty;
                        // Parser messages that mention a delimiter, in any letter case, are
                        // replaced by the application's own text.
                        if (ex.Message.ToUpper().Contains("DELIMITER"))
                        {
                            fields[1] = AppStrings.appMsgErrDelimiter;
                        }
                        else
                        {
                            fields[1] = ex.Message;
                        }

                        // Before any columns exist, a table with only the message and status
                        // columns is made, so the pseudo-record lands as an error row without its
                        // fields.
                        if (dataTableImportData.Columns.Count == 0)
                        {
                            dataTableImportData = CreateHeader(new string[0], false);
                        }
                        dataTableImportData = ParseTextLine(dataTableImportData, fields, inMinimumColumns);
                        numErrorsAfterParsing++;
                    }



                    iLineIndex++;
                    // Integer percent of the estimate: 512 of 2048 bytes gives 25. The constant
                    // 100 is sent as the user state.
                    int progress = (Int32)((FileIterator / (double)FileSize) * 100); //Show progress
                    bw.ReportProgress(progress, 100);
                }
            }
            // After a cancellation, the rows read so far are returned.
            return dataTableImportData;
        }



        /// <summary>
        /// Columns 0 and 1 are always message (text) and status (image); data columns follow in
        /// field order.
        /// </summary>
        private DataTable CreateHeader(string[] fields, bool includesHeader)
        {
            DataTable dataTableImportData = new DataTable();
            dataTableImportData.Columns.Add("message", typeof(string));
            dataTableImportData.Columns.Add("status", typeof(System.Drawing.Image));

            int column = 1;

            foreach (string col in fields)
            {
                if (includesHeader)
                {
                    // With a header, each field text becomes a column name, and DataTable rejects
                    // a repeated name with a DuplicateNameException.
                    dataTableImportData.Columns.Add(col);
                    column++;
                }
                else
                {
                    // Without a header, names are numbered from 1 and show the first record's
                    // value, so fields "W1" and "2.5" give "Col1 (W1)" and "Col2 (2.5)".
                    dataTableImportData.Columns.Add(string.Format("Col{0} ({1})", column++, col));
                }
            };

            return dataTableImportData;
        }

        private DataTable ParseTextLine(DataTable dataTableImportData, string[] fields, int inMinimumColumns)
        {
            try
            {
                // A record is an error when it has fewer fields than required or the table has
                // fewer than two data columns. With a minimum of 3, the record "W1;2.5" is
                // flagged.
                if (fields.Length < inMinimumColumns || dataTableImportData.Columns.Count < 4)
                {
                    DataRow dataRow = dataTableImportData.NewRow();
                    dataRow[0] = "Error";
                    dataRow[1] = errorSymbol;
                    // Copies as many fields as both the record and the data columns allow, leaving
                    // the rest empty.
                    for (int i = 0; i < Math.Min(dataTableImportData.Columns.Count - 2, fields.Length); i++)
                    {
                        dataRow[i + 2] = fields[i];
                    }
                    dataTableImportData.Rows.Add(dataRow);
                    numErrorsAfterParsing++;
                }
                else
                {
                    DataRow dataRow = dataTableImportData.NewRow();
                    dataRow[0] = "OK";
                    dataRow[1] = okSymbol;
                    // Fields beyond the data columns are dropped, and missing ones leave DBNull.
                    for (int i = 0; i < dataTableImportData.Columns.Count - 2; i++)
                    {
                        if (i < fields.Length)
                        {
                            dataRow[i + 2] = fields[i];
                        }

                    }
                    dataTableImportData.Rows.Add(dataRow);
                }
            }
            catch (Microsoft.VisualBasic.FileIO.MalformedLineException ex)
            {
                DataRow dataRow = dataTableImportData.NewRow();
                dataRow[1] = AppStrings.appMsgError + ex;
                dataTableImportData.Rows.Add(dataRow);

            }
            return dataTableImportData;
        }

        #region parse manual measurement import data into manual measurement columns

        /// <summary> </summary>
        /// <param name="dataTableImportData"> </param>
        /// <param name="columnMap"> </param>
        /// <returns> </returns>

        public DataTable MapImportDataToManualMeasurements(BackgroundWorker bw, DataTable dataTableImportData,
             string[] columnMap, bool addMonitoringPoint, string dateFormat)
        {

            // In the typed result, message is empty for rows that pass, timestamp and value hold
            // the parsed values, and location keeps the raw text.
            DataTable dataTableManualMeasurements = new DataTable();
            dataTableManualMeasurements.Columns.Add("message", typeof(string));
            dataTableManualMeasurements.Columns.Add("status", typeof(System.Drawing.Image));
            dataTableManualMeasurements.Columns.Add("location", typeof(string));
            dataTableManualMeasurements.Columns.Add("timestamp", typeof(DateTime));
            dataTableManualMeasurements.Columns.Add("value", typeof(decimal));
            numErrorsAfterMapping = 0;

            // j counts the rows handled so far and feeds the progress percent.
            int j = 0;
            int iOldProgress = 0;
            bool IsFutureDate = false;
            bool IsError = false;
            bool locationExists = false;
            bool ismanualmeasurementapproved = false;

            DateTime checkDate;
            decimal checkDecimal;
            string s = string.Empty;

            //Parse mapped data from return of .csv-parser
            foreach (DataRow dataRow in dataTableImportData.Rows)
            {
                DataRow dataRowManualMeasurements = dataTableManualMeasurements.NewRow();

                // columnMap[0], [1] and [2] name the location, date-time and value columns of the
                // parsed table.
                s = dataRow[columnMap[1]].ToString();
                // Slashes and backslashes become dashes, so dateFormat must use "-" between date
                // parts. "3/4/2021 10:00:00" turns into "3-4-2021 10:00:00", which matches
                // "d-M-yyyy H:mm:ss".
                s = s.Replace("/", "-");
                s = s.Replace("\\", "-");
                IsError = !DateTime.TryParseExact(s, dateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out checkDate);

                //try again with 2 digits year:
                if (IsError)
                {
                    // The second try swaps "yyyy" for "yy" in the format, so text written with a
                    // two-digit year can still match.
                    string dateFormat2 = dateFormat.Replace("yyyy", "yy");
                    IsError = !DateTime.TryParseExact(s, dateFormat2, CultureInfo.InvariantCulture, DateTimeStyles.None, out checkDate);
                }

                IsFutureDate = false;
                // Any timestamp at or after the current local time counts as a future date.
                if (!IsError && checkDate >= DateTime.Now)
                {
                    IsFutureDate = true;
                }

                // The value is parsed with the current culture's number format.
                bool NotDecimal = !decimal.TryParse(dataRow[columnMap[2]].ToString(), out checkDecimal);

                // locationExists is true when the location name is not found, including when the
                // lookup throws.
                locationExists = !MonitoringPointExistsInDatabase(dataRow[columnMap[0]].ToString());

                //we should now that the date & time is a date timet before check if it´s approved
                ismanualmeasurementapproved = false;
                // Approval is looked up only for a parsed timestamp at a known location.
                if (!IsError && !locationExists)
                {
                    ismanualmeasurementapproved = ManualMeasurementIsApproved(dataRow[columnMap[0]].ToString(), checkDate);
                }


                dataRowManualMeasurements["message"] = string.Empty;
                dataRowManualMeasurements["status"] = okSymbol;

                // A missing location is an error only when new monitoring points may not be added;
                // with addMonitoringPoint set, the row passes and the location is created on
                // saving.
                if (IsError || IsFutureDate || NotDecimal || (locationExists && !addMonitoringPoint) || ismanualmeasurementapproved)
                {
                    numErrorsAfterMapping++;
                    dataRowManualMeasurements["status"] = errorSymbol;

                    // Each later check overwrites the message rather than adding to it, except the
                    // date-time text, which is appended to the location text. A row with a missing
                    // location and a bad value therefore shows only the value error.
                    if (locationExists && !addMonitoringPoint)
                    {
                        dataRowManualMeasurements["message"] = AppStrings.appMsgErrLocationMissing + ": ";
                    }
                    if (IsError)
                    {
                        dataRowManualMeasurements["message"] = dataRowManualMeasurements["message"] + AppStrings.appMsgErrDateTime + ": ";
                    }
                    if (IsFutureDate)
                    {
                        dataRowManualMeasurements["message"] = AppStrings.appMsgErrFutureDate + ": ";
                    }
                    if (NotDecimal)
                    {
                        dataRowManualMeasurements["message"] = AppStrings.appMsgErrValue + ": ";
                    }
                    if (ismanualmeasurementapproved)
                    { 
                        dataRowManualMeasurements["message"] = AppStrings.appImportManualMeasurementTimeSeriesApproved; ;
                    }

                    

                }


                // Failing rows are kept too. A failed parse leaves the timestamp at
                // DateTime.MinValue and the value at 0.
                dataRowManualMeasurements["location"] = dataRow[columnMap[0]].ToString();
                dataRowManualMeasurements["timestamp"] = checkDate;
                dataRowManualMeasurements["value"] = checkDecimal;
                dataTableManualMeasurements.Rows.Add(dataRowManualMeasurements);

                // Cancellation is checked after the current row is added, so the returned table
                // includes that row.
                if (bw.CancellationPending)
                {
                    break;
                }
                // The integer percent is reported only when it rises. With 200 rows, the third row
                // reports 1, and because j starts at 0 the last report is 99.
                int iProgress = 100 * j++ / dataTableImportData.Rows.Count;
                if (iProgress > iOldProgress)
                {
                    bw.ReportProgress(iProgress); // update progress in percent
                    iOldProgress = iProgress;
                }

            }
            return dataTableManualMeasurements;
        }


        /// <summary>
        /// As above, with the order of day, month and year chosen in the import dialog; the
        /// timestamps hold the time with seconds after the date.
        /// </summary>
        public DataTable MapImportDataToManualMeasurements(BackgroundWorker bw, DataTable dataTableImportData,
             string[] columnMap, bool addMonitoringPoint, DateFormat dateFormat)
        {
            // MDY, YMD or, for any other value, day-month-year, each with one- or two-digit day
            // and month; the default becomes "d-M-yyyy H:mm:ss".
            string format = dateFormat == DateFormat.MDY ? "M-d-yyyy" : dateFormat == DateFormat.YMD ? "yyyy-M-d" : "d-M-yyyy";
            return MapImportDataToManualMeasurements(bw, dataTableImportData, columnMap, addMonitoringPoint, format + " H:mm:ss");
        }

        /// <summary>
        /// The rows of MapImportDataToManualMeasurements hold parsed timestamps, so no date format
        /// is needed; the length unit is the one whose ID is given.
        /// </summary>
        public StringBuilder SaveManualMeasurements(DataTable dataTableManualMeasurements,
            int lengthUnitId, string lengthUnit, bool addMonitoringPoint)
        {
            // Forwards to the overload below with an empty date format.
            return SaveManualMeasurements(dataTableManualMeasurements, lengthUnitId, addMonitoringPoint, string.Empty);
        }

        /// <summary> </summary>
        /// <param name="dataTableManualMeasurements"> </param>
        public StringBuilder SaveManualMeasurements(DataTable dataTableManualMeasurements, 
            int lengthUnitId, bool addMonitoringPoint, string dateFormat)
        {
            // The log lists rows not imported first, then rows imported, each line ending in CR
            // LF.
            StringBuilder Log = new StringBuilder("");


            List<string> logtempstring = new List<string>();
            List<string> logErrors = new List<string>();
            string strValue;
            foreach (DataRow row in dataTableManualMeasurements.Rows)
            {
                strValue = string.Empty;
                // Each row becomes one log line of its non-Bitmap values, each followed by two
                // spaces. A string shorter than 20 characters is padded to 20, except an empty
                // message at the start of the line. An OK row at "W1" gives two spaces, then "W1"
                // with its separator and 18 padding spaces, then the timestamp and value.
                foreach (Object field in row.ItemArray)
                {
                    if (field.GetType() != typeof(Bitmap))
                    {
                        strValue = strValue + field.ToString() + "  ";
                        if (field.GetType() == typeof(string))
                        {
                            int length = field.ToString().Length;
                            if (!(strValue == "  ") && length < 20)
                            {
                                string spaces = new string(' ', 20 - length);
                                strValue = strValue + spaces;
                            }

                        }
                    }
                }

                // Only rows the mapping step left without a message are saved; all others go to
                // the not-imported list.
                if (row["message"].Equals(string.Empty))
                {
                    if (this.SaveManualMeasurementToDatabase(row, lengthUnitId, 
                        addMonitoringPoint, dateFormat))
                    {
                        logtempstring.Add(strValue);
                    }
                    else
                    {
                        logErrors.Add(strValue);
                    }
                }
                else
                {
                    logErrors.Add(strValue);
                }
            }
            // A blank line separates the two sections when both are present.
            if (logErrors.Count > 0)
            {
                Log.Append(AppStrings.appImportManualMeasurementLogNotImported + "\r\n");
                logErrors.ForEach(delegate(String item)
                {
                    Log.Append(item + "\r\n");
                });
            }
            if (logtempstring.Count > 0)
            {
                if (logErrors.Count > 0)
                {
                    Log.Append("\r\n");
                }
                Log.Append(AppStrings.appImportManualMeasurementLogImported + "\r\n");
                logtempstring.ForEach(delegate(String item)
                {
                    Log.Append(item + "\r\n");
                });
            }
            // An empty table yields only the nothing-imported text.
            if (logtempstring.Count == 0 && logErrors.Count == 0)
            {
                Log.Append(AppStrings.appImportManualMeasurementLogNothing);
            }
            return Log;
        }

        /// <summary>
        /// Any exception from the lookup counts as the name not existing.
        /// </summary>
        private bool MonitoringPointExistsInDatabase(string locationName)
        {
            bool monitoringPointExist = false;
            DataDBController dataDBController = DataDBController.GetInstance();
            IDataDB db = dataDBController.IDataDB;

            LocationController locationController = LocationController.GetInstance();
            try
            {
                return locationController.DoesLocationNameExist(locationName);
            }
            catch { }

            return monitoringPointExist;
        }

        /// <summary>
        /// Returns false when the location is unknown, the name lookup throws, or no measurement
        /// exists at that exact timestamp; otherwise it returns the stored approval flag.
        /// </summary>
        public bool ManualMeasurementIsApproved(string locationName, DateTime dateTime)
        {
            bool returnValue = false;

            DataDBController dataDBController = DataDBController.GetInstance();
            IDataDB db = dataDBController.IDataDB;

            LocationController locationController = LocationController.GetInstance();
            try
            {
                returnValue = locationController.DoesLocationNameExist(locationName);
            }
            catch { }
            if (!returnValue)
            {
                return false;
            }
            Location location = locationController.GetExistingLocation(locationName);
            ManualMeasurementController manualMeasurementController = ManualMeasurementController.GetInstance();
            ManualMeasurement manualMeasurement = manualMeasurementController.GetManualMeasurement(location.ID, dateTime);
            if (manualMeasurement == null)
            {
                return false;
            }
            return (bool)manualMeasurement.Approved;
        }

        /// <summary>
        /// Stores one mapped row. It finds its location or, when allowed, creates it, then inserts
        /// a new measurement or updates the one already stored at the same location and timestamp.
        /// Any exception gives false, so the row is logged as not imported.
        /// </summary>
        private bool SaveManualMeasurementToDatabase(DataRow dataRowManualMeasurements, int lengthUnitId, bool addMonitoringPoint, string dateFormat)
        {
            bool returnValue = false;

            DataDBController dataDBController = DataDBController.GetInstance();
            IDataDB db = dataDBController.IDataDB;

            LocationController locationController = LocationController.GetInstance();
            ManualMeasurementController manualMeasurementController = ManualMeasurementController.GetInstance();
            Location location = new Location();

            //change data table to manual measurement object
            ManualMeasurement manualMeasurement = new ManualMeasurement();
            ManualMeasurement dbManualMeasurement = new ManualMeasurement();
            try
            {
                //find exist
                if (!locationController.DoesLocationNameExist(dataRowManualMeasurements["location"].ToString()))
                {
                    //add if import is allowed
                    if (addMonitoringPoint)
                    {
                        // A new location is created from the name, with false as its second
                        // argument.
                        location = locationController.AddNewLocation(new Location(dataRowManualMeasurements["location"].ToString(), false));
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    location = locationController.GetExistingLocation(dataRowManualMeasurements["location"].ToString());
                }

                manualMeasurement.LocationID = location.ID;
                manualMeasurement.LocationName = location.Name;
                DateTime myDateTime = (DateTime)dataRowManualMeasurements["timestamp"];


                // Date and Time both get the full timestamp; the save combines the date of one
                // with the time of the other.
                manualMeasurement.Date = myDateTime;
                manualMeasurement.Time = myDateTime;
                manualMeasurement.Value = Convert.ToDecimal(dataRowManualMeasurements["value"]);
                manualMeasurement.LengthUnitID = lengthUnitId;
                dbManualMeasurement = manualMeasurementController.GetManualMeasurement(location.ID, myDateTime);
                // Taking over the stored ID turns the save into an update, and copying its
                // approval makes the save leave an approved measurement unchanged.
                if (dbManualMeasurement != null)
                {
                    manualMeasurement.MeasurementID = dbManualMeasurement.MeasurementID;
                    manualMeasurement.Approved = dbManualMeasurement.Approved;
                }
                manualMeasurementController.SaveAndEditManualMeasurement(manualMeasurement);
                returnValue = true;
            }
            catch
            {
                returnValue = false;
            }
            return returnValue;
        }
        #endregion parse manual measurement import data into manual measurement columns
    }
}
