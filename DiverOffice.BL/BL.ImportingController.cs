/*
 * Drives the import of logger data files into the database through one shared instance, reached by
 * Instance. ValidateDataFiles replaces the list of DataFile objects from the given names and
 * validates each one. GiveReportAfterValidate and RemoveWrongDataFiles then report on or drop the
 * files that failed. SaveDataFiles saves the rest, raising ShowProgressEvent and asking through
 * AskMONFileFromLDM for the compensation status of some files. GiveImportReport summarises the
 * outcome. Every step reads the same dataFiles list, so the calls must follow that order.
 * SaveBaroData is a separate path that builds and saves a barometric series from a DataTable.
 */
using System;
using System.Collections;
using System.Data;

using DiverOffice.DB;
using Telnetia.Ms.Units;

namespace DiverOffice.BL
{
    /// <summary>
    /// A class for control the importing of files to the database. 
    /// </summary>
    public class ImportingController
    {
        #region Events

        /// <summary>
        /// public delegate method for events
        /// </summary>
        /// <param name="value">Event paramters - current progress</param>
        /// <param name="max">Event paramters - total progress</param>
        /// <param name="info">Event paramters - information</param>
        public delegate void DoProgressEvent(int value, int max, string info);

        /// <summary>
        /// public delegate method for askMONFileFromLDM events
        /// </summary>
        /// <param name="compensationStatus">compensationStatus</param>
        public delegate void DoAskMONFileFromLDMEvent(string fileName, out CompensationStatus compensationStatus);
        
        /// <summary>
        /// Occurs when the current progress is chaged, so that the progressbar can be updated.
        /// </summary>
        public event DoProgressEvent ShowProgressEvent;

        /// <summary>
        /// Occurs when it is necessary to find out what compensation status the file has,
        /// this is used to generate mon-files.
        /// </summary>
        public event DoAskMONFileFromLDMEvent AskMONFileFromLDM;

        #endregion Events

        #region Dispose
        /// <summary>
        /// Dispose method
        /// Disposes ImportingController object
        /// </summary>
        public static void DisposeInstanceIfExists()
        {
            // Only the static reference is dropped, so the next Instance access builds a new
            // controller with an empty file list.
            if (importController != null)
            {
                importController = null;
            }
        }

        
        #endregion Dispose
        

        #region Data members

        /// <summary>
        /// Holds DataFile objects. GetSelectedFiles refills it, and the validation, save and report
        /// methods all read it.
        /// </summary>
        ArrayList dataFiles;    // Hold the data files to be imported
        static ImportingController importController;

        /// <summary>
        /// Set to -1 when SaveDataFiles starts; afterwards it holds the DataSeriesNumber of the
        /// last file, in list order, that produced one.
        /// </summary>
        int lastDataSerie;
        int m_selectedFileType = 1;
        bool m_isImportingDATFile = false;
        #endregion Data members

        #region Properties
        /// <summary>
        /// The instance
        /// </summary>
        public static ImportingController Instance
        {
            get
            {
                // The controller is created on first access and reused after that.
                return importController ?? (importController = new ImportingController());
            }
        }

        /// <summary>
        /// Indicate whether the file is .dat, internal use only.
        /// </summary>
        public bool IsImportingDATFile
        {
            get
            {
                return m_isImportingDATFile;
            }
            set
            {
                m_isImportingDATFile = value;
            }
        }

        /// <summary>
        /// Get the last data series id in the import files.
        /// </summary>
        public int LastDataSerieSaved
        {
            get
            {
                return lastDataSerie;
            }
        }

        /// <summary> 
        /// Get or set the currently selected file type.
        /// </summary>
        public int CurrentSelectedFileType
        {
            get
            {
                return m_selectedFileType;
            }
            set
            {
                m_selectedFileType = value;
            }
        }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Default contructor
        /// </summary>
        protected ImportingController()
        {
            dataFiles = new ArrayList();
        }
        #endregion Constructors

        #region General methods

        private void GetSelectedFiles(string[] fileNames)
        {
            try
            {
                int n = fileNames.Length;
                
                // The list is cleared first, so files from an earlier selection are discarded.
                dataFiles.Clear();
                
                for (int i = 0; i < n; i++)
                {
                    DataFile dataFile = new DataFile();
                    dataFile.FileName = fileNames[i];
                    dataFiles.Add(dataFile);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void RemoveWrongDataFiles()
        {
            // The list is walked by index while items are removed, which is why the count is read
            // on each pass.
            for (int i = 0; i < dataFiles.Count; i++)
            {
                DataFile dataFile = dataFiles[i] as DataFile;

                if (!dataFile.NormalFormat ||!dataFile.IsMatchRule)
                {
                    dataFiles.RemoveAt(i);
                    // After RemoveAt the next item shifts down into slot i; stepping i back makes
                    // sure that item is checked too.
                    i--;
                }
            }
        }

        /// <summary>
        /// Builds a filter in the "description|pattern" form used by file dialogs. At least one
        /// supported type is needed: with none, the trim step calls Substring with length -1 and
        /// throws.
        /// </summary>
        public string SupportedFileType()
        {
            string[] fileTypes = DataFile.SupportedFileTypes;

            string temp = string.Empty;
            string tmpSupportedFileNames = string.Empty;
            //add allDiverFile group
            foreach (string fileType in fileTypes)
            {
                tmpSupportedFileNames = tmpSupportedFileNames + "*." + fileType + ";";
            }
            // Drops the trailing semicolon: for types MON and DAT, "*.MON;*.DAT;" becomes
            // "*.MON;*.DAT".
            tmpSupportedFileNames = tmpSupportedFileNames.Substring(0, tmpSupportedFileNames.Length - 1);
            temp = AppStrings.appAllDiverFileTypes + " (" + tmpSupportedFileNames.Replace(";", ", ") + ")|" + tmpSupportedFileNames + "|";

            //add Type:(*.Type) to list
            for (int index = 0; index < fileTypes.Length; index++)
            {
                // Adds one entry per type, such as "MON  (*.MON)|*.MON". A bar is placed between
                // entries but not after the last one, so the whole filter reads all-types label,
                // then MON, then DAT.
                temp = temp + fileTypes[index] + "  (*." + fileTypes[index] + ")|*." + fileTypes[index];
                if (index + 1 != fileTypes.Length)
                {
                    temp = temp + "|";
                }
            }

            return temp;
        }

        /// <summary>
        /// Validate all selected import files.
        /// </summary>
        public void ValidateDataFiles(string[] fileNames)
        {
            // The list is rebuilt from fileNames before validation, so n counts only the new
            // selection.
            GetSelectedFiles(fileNames);
        
            int n = dataFiles.Count;

            for (int i = 0; i < n; i++)
            {   
                (dataFiles[i] as DataFile).ValidateDataFile();
            }
        }

        /// <summary>
        /// Return the string of messages generated by ValidateDataFiles() function. 
        /// </summary>
        /// <returns>message</returns>
        public string GiveReportAfterValidate()
        {
            int n = dataFiles.Count;

            string strTmp_errorFileFormats = string.Empty;
            string strTmp_corruptedFiles = string.Empty;
            string strTmp_wrongCreator = string.Empty;
            string strTmp_wrongVersion = string.Empty;
            string strTmp_inValidFiles = string.Empty;
            string strTmp_corruptedMessage = string.Empty;
            string strTmp_badValuesMessage = string.Empty;

            // Each file lands in at most one group. Checks run in this order: unsupported diver
            // type, bad format, wrong creator, wrong version, detailed corruption, general rule
            // mismatch, and finally out-of-range values. A file that passes every check adds
            // nothing.
            for (int i = 0; i < n; i++)
            {
                DataFile dataFile = dataFiles[i] as DataFile;

                if (!dataFile.IsSupportedDiverType)
                {
                    strTmp_inValidFiles = strTmp_inValidFiles + dataFile.FileName + Environment.NewLine;
                    continue;
                }

                #region 1. check whether the file is corrupted or fail to match something
                if (!dataFile.NormalFormat)
                {
                    // The failing part is shown in brackets after the name only when the error
                    // came from file content and the part is known.
                    if (dataFile.FileContentError && !dataFile.PartOfError.Equals(string.Empty))
                    {
                        strTmp_errorFileFormats = strTmp_errorFileFormats + dataFile.FileName + " (" + dataFile.PartOfError + ") " + Environment.NewLine;
                    }
                    else
                    {
                        strTmp_errorFileFormats = strTmp_errorFileFormats + dataFile.FileName + Environment.NewLine;
                    }
                    continue;
                }

                if (!dataFile.IsMatchRule)
                {
                    if (!dataFile.isRightCreator)
                    {
                        strTmp_wrongCreator = strTmp_wrongCreator + dataFile.FileName + Environment.NewLine;
                        continue;
                    }

                    if (!dataFile.isRightVersion)
                    {
                        strTmp_wrongVersion = strTmp_wrongVersion + dataFile.FileName + Environment.NewLine;
                        continue;
                    }

                    if (dataFile.CorruptedError != string.Empty)
                    {
                        strTmp_corruptedMessage = strTmp_corruptedMessage + dataFile.FileName + Environment.NewLine + dataFile.CorruptedError + Environment.NewLine + Environment.NewLine;
                        continue;
                    }

                    strTmp_corruptedFiles = strTmp_corruptedFiles + dataFile.FileName + Environment.NewLine;
                    continue;
                }
                #endregion

                #region 2. check whether this file's data values are bigger/smaller than MONMax/MONMin values
                if (dataFile.BadValuesError != string.Empty)
                {
                    strTmp_badValuesMessage = strTmp_badValuesMessage + dataFile.FileName + Environment.NewLine + dataFile.BadValuesError + Environment.NewLine;
                    continue;
                }
                #endregion
            }


            //merge all strings and give a message.
            string message = string.Empty;
            #region 1. check whether the file is corrupted or fail to match something
            // Each non-empty group gets its heading, its lines and a blank line. The detailed
            // corruption group is placed last even though it is checked earlier, and an empty
            // string means every file passed.
            if (!strTmp_inValidFiles.Equals(string.Empty))
            {
                message += AppStrings.appMsgDiverNotSupported + Environment.NewLine + strTmp_inValidFiles + Environment.NewLine;
            }

            if (!strTmp_errorFileFormats.Equals(string.Empty))
            {
                message += AppStrings.appMsgInvalidFileFormat + Environment.NewLine + strTmp_errorFileFormats + Environment.NewLine;
            }

            if (!strTmp_wrongCreator.Equals(string.Empty))
            {
                message += AppStrings.appMsgImportFileCreatorError + Environment.NewLine + strTmp_wrongCreator + Environment.NewLine;
            }

            if (!strTmp_wrongVersion.Equals(string.Empty))
            {
                message += AppStrings.appMsgImportFileVersionError + Environment.NewLine + strTmp_wrongVersion + Environment.NewLine;
            }

            if (!strTmp_corruptedFiles.Equals(string.Empty))
            {
                message += AppStrings.appMsgMatchFileRule + Environment.NewLine + strTmp_corruptedFiles + Environment.NewLine;
            }

            if (!strTmp_badValuesMessage.Equals(string.Empty))
            {
                message += AppStrings.appMsgImportMaxMinValues + Environment.NewLine + strTmp_badValuesMessage + Environment.NewLine;
            }

            if (!strTmp_corruptedMessage.Equals(string.Empty))
            {
                message += AppStrings.appMsgImportCorrupted + Environment.NewLine + strTmp_corruptedMessage + Environment.NewLine;
            }
            
            #endregion

            return message;
        }

        /// <summary>
        /// Save all selected files data to database.
        /// After save, set the values to null.
        /// </summary>
        public void SaveDataFiles()
        {
            // Stays -1 if no file produces a data series.
            lastDataSerie = -1;
            for (int i = 0; i < dataFiles.Count; i++)
            {
                DataFile dataFile = dataFiles[i] as DataFile;
                CompensationStatus compensationStatus = CompensationStatus.Uncompensated;

                // Only LDM MON and eSense files that are neither Flowman nor barometric ask for a
                // status; all other files keep their LDMCompensationStatus unchanged.
                if (dataFile.IsLDMMON || dataFile.IsEsense)
                {
                    if (!dataFile.IsFlowman && !dataFile.IsBaroMetricData)
                    {
                        AskForCompensationStatus(dataFile.FileName, out compensationStatus);

                        // A file with lost data is never stored as fully compensated: Compensated
                        // is lowered to PartiallyCompensated.
                        if (dataFile.IsLoseData)
                        {
                            if (compensationStatus == CompensationStatus.Compensated)
                            {
                                compensationStatus = CompensationStatus.PartiallyCompensated;
                            }
                        }

                        dataFile.LDMCompensationStatus = compensationStatus;
                    }
                }

                if (ShowProgressEvent != null)
                {
                    // Progress is raised before the save, with a 1-based position: the third of
                    // five files reports (3, 5, name).
                    ShowProgressEvent(i + 1, dataFiles.Count, dataFile.FileName);
                }

                dataFile.SaveDataFile();

                if (dataFile.DataSeriesNumber != -1)
                {
                    lastDataSerie = dataFile.DataSeriesNumber;
                }
            }
        }

        #region Baro importing

        /// <summary>
        /// Returns -999 without saving when the location name is null or empty. With one channel
        /// the first serial string is used; any other count uses the second.
        /// </summary>
        public int SaveBaroData(DataTable inDataTable, int inNumberOfChannels, string inLocationName, BaroImportSetting importSetting)
        {
            if (string.IsNullOrEmpty(inLocationName))
            {
                return -999;
            }

            //inNumberOfChannels == 1 || inNumberOfChannels == 2
            string serialString = inNumberOfChannels == 1 ? "BB00-EXTB1  199" : "BB00-EXTB2  298";


            //1. Write Location
            Location inLocation = new Location();
            inLocation.Name = inLocationName;
            inLocation.IsBaro = true;


            //2. Write data series
            DataSeries dataSeries = new DataSeries();
            dataSeries.LocationInformation = inLocation;
            dataSeries.LoggerBasic = new LoggerUnchangeableInformation(serialString);


            //3. order inDataTable by 'timestamp' and get startTime and endTime
            DataTable dataTable = inDataTable;
            DataView view = dataTable.DefaultView;
            // The filter and sort are set on the caller's table's DefaultView, so the caller's
            // view stays sorted by timestamp afterwards.
            dataTable.DefaultView.RowFilter = string.Empty;
            view.Sort = "timestamp";
            // ToTable copies the rows in sorted order, so row 0 holds the earliest time and the
            // last row the latest. The table needs at least one row, because Rows[0] is read
            // directly.
            dataTable = view.ToTable();
            DateTime startTime = (DateTime)dataTable.Rows[0]["timestamp"];
            int count = dataTable.Rows.Count;
            DateTime endTime = (DateTime)dataTable.Rows[count - 1]["timestamp"];
            dataSeries.Settings = WriteDataSettingsBaroData(startTime, endTime, serialString);


            //4. write LoggerParameterCollection
            LoggerParameter[] Tmp_params = WriteLoggerParameterCollectionBaroData(inNumberOfChannels, serialString, importSetting);
            // The parameter objects are shared with the record step below, so records added there
            // end up in the series' ParameterList.
            dataSeries.ParameterList = new LoggerParameterCollection(Tmp_params);


            //5. write LoggerRecordCollection
            WriteLoggerRecordCollectionBaroData(dataTable, inNumberOfChannels, serialString, Tmp_params);


            //6. save the DataSeries
            DataController.GetInstance().SaveNewDataSeriesToDB(dataSeries, false);

            // Returns the series' DataSeriesID as it reads after SaveNewDataSeriesToDB.
            return dataSeries.DataSeriesID;
        }

        /// <summary>
        /// Fills the fixed settings for an imported barometric series: download time now, start and
        /// end from the sorted table, a master value of 0 cm and Uncompensated status.
        /// </summary>
        private DataSeriesSettings WriteDataSettingsBaroData(DateTime minDate, DateTime maxDate, string inSerialNumber)
        {
            DataSeriesSettings settings = new DataSeriesSettings();
            settings.DownloadTime = DateTime.Now;
            settings.StartTime = minDate;
            settings.EndTime = maxDate;
            settings.SampleMode = "T   ";
            settings.SampleRate = "00 01:00:00 0";
            settings.InstrumentNumber = string.Empty;
            settings.SerialInformation = inSerialNumber;
            settings.Master = new ValueUnit(0.0, "cm");

            LoggerUnchangeableInformation tmp_basic = new LoggerUnchangeableInformation(settings.SerialInformation);

            settings.CompensationStatusID = CompensationStatus.Uncompensated;

            return settings;
        }

        private LoggerParameter[] WriteLoggerParameterCollectionBaroData(int inNumberOfChannels, string inSerialNumber, BaroImportSetting importSetting)
        {
            int count = inNumberOfChannels;

            LoggerUnchangeableInformation tmp_basic = new LoggerUnchangeableInformation(inSerialNumber);
            int LoggerTypeId = tmp_basic.TypeID;

            LoggerParameter[] parameters = new LoggerParameter[count];

            //pressure
            int i = 0;
            // The channel index is mapped to a parameter type for this logger type, with index 0
            // for pressure and index 1 for temperature.
            ParameterType Tmp_pressureTyp = Logger.GetParameterType(LoggerTypeId, i);
            // The pressure range of 400 to 750 cmH2O is converted into the pressure unit chosen
            // for the import.
            double minValuePredefine = UnitConverter.Pressure.Convert(400, "cmH2O", importSetting.PressureValue);
            double maxValuePredefine = UnitConverter.Pressure.Convert(750, "cmH2O", importSetting.PressureValue);
            parameters[i] = new LoggerParameter(nameof(ParameterType.DiverPressure), Tmp_pressureTyp, minValuePredefine, maxValuePredefine, importSetting.PressureValue);
            parameters[i].ParameterID = i;

            // With one channel the array holds only the pressure parameter; with two, index 1 is
            // filled with temperature.
            if (inNumberOfChannels < 2) //if there is just one parameter, return the pressure.
            {
                return parameters;
            }

            //temperature
            i = 1;
            ParameterType Tmp_temperatureTyp = Logger.GetParameterType(LoggerTypeId, i);
            minValuePredefine = UnitConverter.Temperature.Convert(-20, "°C", importSetting.TemperatureValue);
            maxValuePredefine = UnitConverter.Temperature.Convert(80, "°C", importSetting.TemperatureValue);
            double predefinedValue = UnitConverter.Temperature.Convert(-20, "°C", importSetting.TemperatureValue);
            // The maximum is reduced by the converted -20 °C value: in °C the minimum is -20 and
            // the maximum is 80 - (-20) = 100.
            maxValuePredefine -= predefinedValue;
            parameters[i] = new LoggerParameter(nameof(ParameterType.Temperature), Tmp_temperatureTyp, minValuePredefine, maxValuePredefine, importSetting.TemperatureValue);
            parameters[i].ParameterID = i;

            return parameters;
        }

        private void WriteLoggerRecordCollectionBaroData(DataTable inDataTable, int inNumberOfchannels, string inSerialNumber, LoggerParameter[] loggerParameters)
        {
            // Any failure, such as a missing column or a value that does not convert, is
            // passed on to the caller, so the series is not saved.
            try
            {
                // Each row adds a pressure record to parameter 0 and, when there are two or more
                // channels, a temperature record with the same timestamp and serial to parameter
                // 1.
                foreach (DataRow dataRow in inDataTable.Rows)
                {
                    DateTime timestamp = (DateTime)dataRow["timestamp"];
                    double value = Convert.ToDouble(dataRow["pressure"]); ;

                    loggerParameters[0].Records.Add(new LoggerRecord(timestamp, value, inSerialNumber));

                    if (inNumberOfchannels >= 2)
                    {
                        value = Convert.ToDouble(dataRow["temperature"]);
                        loggerParameters[1].Records.Add(new LoggerRecord(timestamp, value, inSerialNumber));
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        #endregion Baro importing

        #endregion General methods


        #region FlowMan
        
        public void AskForCompensationStatus(string fileName, out CompensationStatus compensationStatus)
        {
            // Uncompensated is kept when no handler is attached; otherwise the handler's out value
            // is used.
            compensationStatus = CompensationStatus.Uncompensated;

            if (AskMONFileFromLDM != null)
            {
                AskMONFileFromLDM(fileName, out compensationStatus);
            }
        }

        #endregion FlowMan

        #region Report

        /// <summary>
        /// Return the string of messages generated by SaveDataFiles() function.
        /// </summary>
        /// <returns>message</returns>
        public string GiveImportReport()
        {
            int n = dataFiles.Count;

            string strTmp_success = string.Empty;
            string strTmp_failed = string.Empty;
            string strTmp_invalidFile = string.Empty;
            string strTmp_empty = string.Empty;

            for (int i = 0; i < n; i++)
            {
                DataFile dataFile = dataFiles[i] as DataFile;

                // An imported file is listed as a success, followed by its bad-values text when
                // there is one.
                if (dataFile.IsImported)
                {
                    strTmp_success = strTmp_success + dataFile.FileName + Environment.NewLine;

                    if (!dataFile.BadValuesError.Equals(string.Empty))
                        strTmp_success = strTmp_success + dataFile.BadValuesError + Environment.NewLine;

                    continue;
                }

                if (dataFile.FileContentError && !dataFile.PartOfError.Equals(string.Empty))
                {
                    strTmp_failed = strTmp_failed + dataFile.FileName + " (" + dataFile.PartOfError + ") " + Environment.NewLine;
                }
                else
                {
                    // When a corruption text exists, it is listed alone without the file name;
                    // otherwise the file name is listed.
                    if (!dataFile.CorruptedError.Equals(string.Empty))
                    {
                        strTmp_failed = strTmp_failed + dataFile.CorruptedError + Environment.NewLine;
                    }
                    else
                    {
                        strTmp_failed = strTmp_failed + dataFile.FileName + Environment.NewLine;
                    }
                }
            }

            // merge all strings and give a message.
            string line = "==================================================================";
            string message = string.Empty;

            // Each section is framed by separator lines around its heading, and an empty string is
            // returned when dataFiles is empty.
            if (!strTmp_success.Equals(string.Empty))
            {
                message = message + line + Environment.NewLine + AppStrings.appMsgImportedFilesSuccessfully +
                          Environment.NewLine + line + Environment.NewLine + strTmp_success +
                          Environment.NewLine;
            }

            if (!strTmp_failed.Equals(string.Empty))
            {
                message = message + line + Environment.NewLine +
                          AppStrings.appMsgFailToImportFiles + Environment.NewLine + line +
                          Environment.NewLine + strTmp_failed + Environment.NewLine;
            }

            return message;
        }
        #endregion Report
    }
}
