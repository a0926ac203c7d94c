/*
 * Writes one logger data series to a text export file with a fixed section order: a file header,
 * the logger settings, the per-channel settings, the series settings, the channel settings again,
 * then one data row per timestamp. The public Export stores the export settings and calls the
 * private Export. That method creates a uniquely named file in a subfolder named after the
 * extension, picks an encoding, and runs each section writer through the shared m_textWriter and
 * m_dataSeries fields. The base class reports the MON file type but leaves extension, separator
 * and date format empty; subclasses such as MONReport fill these virtual hooks.
 * GetAllDateTimeForExportedDataPoint must run before WriteDataSection, because it sets the
 * approval flags the data rows read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace DiverOffice.BL
{
    class ExportMonCsvFile
    {
        #region "Variable"

        /// <summary>
        /// Chooses which approval state of compensated-pressure records is exported on the approval
        /// path. It also decides whether WriteDataSection adds the correction factor. It is reset
        /// on every call to GetAllDateTimeForExportedDataPoint.
        /// </summary>
        private bool m_approved = true;

        /// <summary>
        /// Column width for master, reference, range and altitude values before their unit is
        /// appended; for example 100 becomes "100" plus seven spaces, then the unit.
        /// </summary>
        protected const int NUMBER_OF_SPACES_BEFORE_UNIT = 10;

        /// <summary>
        /// Raised from WriteDataSection each time the whole-number percentage of written rows
        /// changes.
        /// </summary>
        public event ProcessingEventHandler Downloading;

        /// <summary>
        /// Opened by CreateFile, wrapped by m_textWriter, and closed by CloseFile after the writer.
        /// </summary>
        private FileStream m_fileStream;

        protected TextWriter m_textWriter;

        protected DataSeries m_dataSeries;

        private ExportSettings m_exportSettings;

        /// <summary>
        /// Set by GetAllDateTimeForExportedDataPoint; true when the rows come only from approved or
        /// only from unapproved compensated-pressure records.
        /// </summary>
        private bool m_isThisExportAboutApprove;

        #endregion "Variable"

        #region "Constructor"

        public ExportMonCsvFile()
        {
        }

        #endregion "Constructor"

        #region "Function"

        /// <summary>
        /// Decides the layout branches in WriteSeriesSettings and WriteDataSection: MON uses
        /// FixedFormatDateTime, while the other types use the CSV-style formats.
        /// </summary>
        protected virtual ExportFileType FileType()
        {
            return ExportFileType.MON;
        }

        #region "Abstraction behaviour function"

        /// <summary>
        /// Returns the numeric ToString format for a parameter, chosen by type. Pressure depends on
        /// its export unit and range, conductivity on its range, temperature uses a fixed format,
        /// and any other type uses the fallback.
        /// </summary>
        protected string GetScaleInReport(LoggerParameter loggerParameter)
        {
            if (loggerParameter.ParameterType == ParameterType.DiverPressure || loggerParameter.ParameterType == ParameterType.CompensatedPressure)
                return Utility.GetNumberOfDigitsForPressure(loggerParameter.RangeOnGUIUnit.ExportUnit, loggerParameter.RangeOnGUIUnit.Value);
            else if (loggerParameter.ParameterType == ParameterType.Temperature)
                return Utility.NumberOfDigitsForTemperature;
            else if (loggerParameter.ParameterType == ParameterType.Conductivity)
                return Utility.GetNumberOfDigitsForConductivity(loggerParameter.RangeOnGUIUnit.Value);

            return Utility.NumberOfDigitsForUnknownParameter;
        }

        /// <summary>
        /// For MON: different setting for each character
        /// For CSV: only comma,
        /// haven't applied this function to setting section, so need some adjustment if we use data separator's function seperately for each report type later
        /// </summary>
        protected virtual string DataSeparator
        {
            // Placed before every channel value in a data row, so an empty separator leaves the
            // columns joined only by padding.
            get { return ""; }
        }

        protected virtual string FileExtensionName
        {
            // Used by CreateFile both as the subfolder name and as the file extension.
            get { return ""; }
        }

        protected virtual string FormatForDateTime
        {
            // Used for data-row timestamps only when the file type is not MON; MON rows go through
            // FixedFormatDateTime.
            get { return ""; }
        }

        protected virtual string ConvertMasterForSelectedExportType(double value)
        {
            // Formats with the current culture, so the decimal delimiter follows the user's
            // settings unless a subclass overrides this.
            return (value.ToString()).PadRight(NUMBER_OF_SPACES_BEFORE_UNIT, ' ');
        }

        protected virtual string ConvertReferenceOrRangeForSelectedExportType(LoggerParameter loggerParameter, double value)
        {
            // Applies the parameter's scale and pads to the unit column width.
            return value.ToString(GetScaleInReport(loggerParameter)).PadRight(NUMBER_OF_SPACES_BEFORE_UNIT, ' ');
        }

        protected virtual string ConvertRecordForSelectedExportType(LoggerParameter loggerParameter, double value)
        {
            // Returns the value without padding. WriteDataSection formats 0 through this method to
            // size the blank cell for a missing record.
            return value.ToString(GetScaleInReport(loggerParameter));
        }

        /// <summary>
        /// Hook called once, just before the data rows; it writes nothing in the base class.
        /// </summary>
        protected virtual void WriteDataSecionHeader(bool exportUncompensatedPressure)
        {
        }

        #endregion "Abstraction behaviour function"

        /// <summary>
        /// The date is written day/month/year with two-digit day and month and a four-digit year,
        /// and the time as two-digit hour:minute:second, both from the local clock. FILENAME
        /// receives the full path returned by CreateFile.
        /// </summary>
        private void WriteFileHeader(bool exportUncompensatedPressure, string fileName)
        {
            DateTime current = System.DateTime.Now;
            string dateToday = current.Day.ToString("D2") + "/" + current.Month.ToString("D2") + "/" + current.Year.ToString("D4");
            string timeNow = current.Hour.ToString("D2") + ":" + current.Minute.ToString("D2") + ":" + current.Second.ToString("D2");

            m_textWriter.WriteLine("Data file for DataLogger.");
            m_textWriter.WriteLine("==============================================================================");
            m_textWriter.WriteLine("COMPANY    : <Company name>");
            m_textWriter.WriteLine("COMP.STATUS: " + GetCompensationStatus(exportUncompensatedPressure));
            m_textWriter.WriteLine("DATE       : " + dateToday);
            m_textWriter.WriteLine("TIME       : " + timeNow);
            m_textWriter.WriteLine("FILENAME   : " + fileName);
            m_textWriter.WriteLine("CREATED BY : " + "Diver-Office " + ApplicationController.GetInstance().VersionNumber);
            m_textWriter.WriteLine("==========================    BEGINNING OF DATA     ==========================");
        }

        private void WriteLoggerSettings()
        {
            m_textWriter.WriteLine("[Logger settings]");
            // Instrument type comes from the type ID lookup in GetFileType4Export, for example
            // type 10 gives "TD-Diver=3".
            WriteLineInExport("Instrument type", GetFileType4Export(m_dataSeries.LoggerBasic.TypeID));
            WriteLineInExport("Status", "Started =0");
            WriteLineInExport("Serial number", m_dataSeries.Settings.SerialInformation);
            WriteLineInExport("Instrument number", m_dataSeries.Settings.InstrumentNumber);
            WriteLineInExport("", "0");
            // The location name is lowercased here and again in the series settings section.
            WriteLineInExport("Location", m_dataSeries.LocationInformation.Name.ToLower());

            // increase setting by 5 times for TD diver
            if (m_dataSeries.Settings.SampleRateUnit == "T" && m_dataSeries.Settings.SampleRateValue == 5)
            {
                // Only the exact pair unit "T" with value 5 is rewritten. Any other pair is
                // written as unit plus a two-digit value, so unit "S" with value 5 gives "S05".
                WriteLineInExport("Sample period", "T50");
            }
            else
            {
                WriteLineInExport("Sample period", m_dataSeries.Settings.SampleRateUnit + m_dataSeries.Settings.SampleRateValue.ToString("D2"));
            }

            WriteLineInExport("Sample method", m_dataSeries.Settings.SampleMode);
            WriteLineInExport("Number of channels", m_dataSeries.LoggerBasic.NumberOfParameters.ToString());
        }

        /// <summary>
        /// Start and end come from the first and last exported timestamps, so a date-range or
        /// approval filter narrows them. With no timestamps, the logger's own start and end
        /// settings are used. MON writes the reversed setting-section layout ss:mm:HH dd/MM/yy
        /// through FixedFormatDateTime.
        /// </summary>
        private void WriteSeriesSettings(SortedList<DateTime, object> allDatetime)
        {
            m_textWriter.WriteLine("[Series settings]");
            WriteLineInExport("Serial number", m_dataSeries.Settings.SerialInformation);
            WriteLineInExport("Instrument number", m_dataSeries.Settings.InstrumentNumber);
            WriteLineInExport("Location", m_dataSeries.LocationInformation.Name.ToLower());
            WriteLineInExport("Sample period", m_dataSeries.Settings.SampleRate);
            WriteLineInExport("Sample method", m_dataSeries.Settings.SampleMode);

            if (allDatetime.Count > 0)
            {
                // SortedList keys are ascending, so index 0 is the earliest timestamp and the last
                // index is the latest.
                DateTime startTime = allDatetime.Keys[0];
                DateTime endTime = allDatetime.Keys[allDatetime.Count - 1];

                if (this.FileType() == ExportFileType.MON)
                {
                    WriteLineInExport("Start date / time", FixedFormatDateTime(startTime, true));
                    WriteLineInExport("End date / time", FixedFormatDateTime(endTime, true));
                }
                else
                {
                    // CSV
                    WriteLineInExport("Start date / time", startTime.ToString("ss:mm:HH dd/MM/yy"));
                    WriteLineInExport("End date / time", endTime.ToString("ss:mm:HH dd/MM/yy"));
                }
            }
            else
            {
                // use the time of logger if datetime list is 0
                if (this.FileType() == ExportFileType.MON)
                {
                    WriteLineInExport("Start date / time", FixedFormatDateTime(m_dataSeries.Settings.StartTime, true));
                    WriteLineInExport("End date / time", FixedFormatDateTime(m_dataSeries.Settings.EndTime, true));
                }
                else
                {
                    // CSV
                    WriteLineInExport("Start date / time", m_dataSeries.Settings.StartTime.ToString("ss:mm:HH dd/MM/yy"));
                    WriteLineInExport("End date / time", m_dataSeries.Settings.EndTime.ToString("ss:mm:HH dd/MM/yy"));
                }
            }
        }

        /// <summary>
        /// Builds the ordered, duplicate-free set of timestamps that become data rows; the values
        /// are unused nulls. Each timestamp yields exactly one row, even when several channels
        /// recorded at that time.
        /// </summary>
        private SortedList<DateTime, object> GetAllDateTimeForExportedDataPoint()
        {
            var allDateTime = new SortedList<DateTime, object>();

            // Takes the all-parameter path when the program is not the DHO version. In the DHO
            // version, it takes it when uncompensated pressure is exported or the approval choice
            // is ALL. Every other case takes the approval path below.
            if (ApplicationController.ProgramVersion != ApplicationController.DOVersion.DHO || ((ApplicationController.ProgramVersion == ApplicationController.DOVersion.DHO) && (m_exportSettings.ExportUncompensated || (!m_exportSettings.ExportUncompensated && m_exportSettings.EnumExportApprove == EnumExportApprovedData.ALL))))
            {
                m_isThisExportAboutApprove = false;

                foreach (LoggerParameter parameter in m_dataSeries.ParameterList)
                {
                    foreach (LoggerRecord record in parameter.Records)
                    {
                        // The check is needed because SortedList.Add throws on a duplicate key,
                        // and the same timestamp usually appears in every parameter.
                        if (!allDateTime.ContainsKey(record.DateTime))
                        {
                            // With Advance off, every record counts. With Advance on, the range
                            // check is inclusive at both ends, so a record exactly at DateTimeFrom
                            // or DateTimeTo is kept.
                            if (!m_exportSettings.Advance || ((record.DateTime <= m_exportSettings.DateTimeTo) && (record.DateTime >= m_exportSettings.DateTimeFrom)))
                            {
                                allDateTime.Add(record.DateTime, null);
                            }
                        }
                    }
                }
            }
            else
            {
                m_isThisExportAboutApprove = true;
                // Reset on every call so that an earlier Unapproved export does not carry over
                // into this one.
                m_approved = true;

                if (m_exportSettings.EnumExportApprove == EnumExportApprovedData.Unapproved)
                {
                    m_approved = false;
                }

                // Only compensated-pressure records decide the rows on this path; the other
                // channels are matched to these timestamps later.
                LoggerParameter parameter = m_dataSeries.ParameterList[ParameterType.CompensatedPressure];

                if (parameter != null)
                {
                    foreach (LoggerRecord record in parameter.Records)
                    {
                        if (!allDateTime.ContainsKey(record.DateTime))
                        {
                            if (!m_exportSettings.Advance || ((record.DateTime <= m_exportSettings.DateTimeTo) && (record.DateTime >= m_exportSettings.DateTimeFrom)))
                            {
                                // For example, with EnumExportApprove set to Unapproved,
                                // m_approved is false, so only records with QAQCd false that are
                                // not deleted are kept.
                                if ((record.QAQCd == m_approved) && !record.Deleted)
                                {
                                    allDateTime.Add(record.DateTime, null);
                                }
                            }
                        }
                    }
                }
            }

            return allDateTime;
        }

        /// <summary>
        /// Writes one line per selected timestamp, with the channels appended in the logger's
        /// channel order. A channel without a record at that time gets a blank cell of the same
        /// width, so the columns stay aligned.
        /// </summary>
        private void WriteDataSection(bool exportUncompensatedPressure, SortedList<DateTime, object> allDateTime)
        {
            string strLocalFormatForDateTime = this.FormatForDateTime;
            ParameterType type = Logger.GetParameterType(this.m_dataSeries.LoggerBasic.TypeID, 0);
            int parameterID = this.m_dataSeries.ParameterList.GetParameterIdByType(type);

            int nTotalIndex = allDateTime.Count;
            LoggerParameter loggerParameter;

            if (this.FileType() == ExportFileType.MON)
            {
                m_textWriter.WriteLine("[Data]");
                // MON writes the row count before the rows; it equals the number of lines written
                // below.
                m_textWriter.WriteLine(nTotalIndex.ToString());
            }

            WriteDataSecionHeader(exportUncompensatedPressure); // for CSV format

            DateTime lastDatetime = System.DateTime.Now;
            string strRecord = "";
            LoggerRecord record;
            ProcessEventArgs e;
            int nRatio, nIndex;

            e = new ProcessEventArgs();
            nIndex = 0;

            foreach (DateTime dateTime in allDateTime.Keys)
            {
                for (int nPara = 0; nPara < m_dataSeries.LoggerBasic.NumberOfParameters; nPara++)
                {
                    type = Logger.GetParameterType(m_dataSeries.LoggerBasic.TypeID, nPara);

                    // For loggers other than FlowMan, the raw pressure channel is replaced by
                    // compensated pressure unless uncompensated export was requested.
                    if (!Logger.IsFlowMan(m_dataSeries.LoggerBasic.TypeID) && type == ParameterType.DiverPressure && !exportUncompensatedPressure)
                    {
                        type = ParameterType.CompensatedPressure;
                    }

                    parameterID = m_dataSeries.ParameterList.GetParameterIdByType(type);
                    loggerParameter = m_dataSeries.ParameterList[parameterID];

                    if (loggerParameter.Records.Contains(dateTime))
                    {
                        record = m_dataSeries.ParameterList[parameterID].Records[dateTime];

                        // On the approval path, when exporting approved records, CurrentValue +
                        // CorrectionFactor is written; in every other case the raw CurrentValue is
                        // written.
                        if (m_isThisExportAboutApprove && m_approved)
                        {
                            strRecord += DataSeparator + ConvertRecordForSelectedExportType(loggerParameter, record.CurrentValue + record.CorrectionFactor);
                        }
                        else
                        {
                            strRecord += DataSeparator + ConvertRecordForSelectedExportType(loggerParameter, record.CurrentValue);
                        }
                    }
                    else
                    {
                        // simply for formatting with the same size
                        int numberOfEmptySpace = ConvertRecordForSelectedExportType(loggerParameter, 0).Length;

                        string emptyString = "";
                        emptyString = emptyString.PadRight(numberOfEmptySpace, ' ');

                        strRecord += DataSeparator + emptyString;
                    }

                    lastDatetime = dateTime;
                }

                if (this.FileType() == ExportFileType.MON)
                {
                    // MON rows start with a timestamp like "yyyy/MM/dd HH:mm:ss.f " and a trailing
                    // space, followed directly by the padded values.
                    m_textWriter.WriteLine(FixedFormatDateTime(lastDatetime, false) + strRecord);
                }
                else
                {
                    if (this.FileType() == ExportFileType.CSV)
                    {
                        int sampleInterval = 0;
                        // Parses only the last character of SampleRate as a digit. When it is 0,
                        // the row format becomes a full date and time with seconds; a rate ending
                        // in a letter keeps FormatForDateTime.
                        if (Int32.TryParse(m_dataSeries.Settings.SampleRate.Substring(m_dataSeries.Settings.SampleRate.Length - 1, 1), out sampleInterval))
                        {
                            if (sampleInterval == 0)
                            {
                                strLocalFormatForDateTime = @"yyyy\/MM\/dd HH\:mm\:ss";
                            }
                        }
                    }

                    m_textWriter.WriteLine(lastDatetime.ToString(strLocalFormatForDateTime) + strRecord);
                }

                // Cleared so that each row starts with only its own channel values.
                strRecord = "";

                // notify the event
                nIndex++;
                // Integer division: for example, after 3 of 7 rows this gives 300 / 7 = 42. The
                // event fires only when that number differs from the last reported one.
                nRatio = ((nIndex * 100) / nTotalIndex);

                if (nRatio != e.Percent)
                {
                    e.Percent = nRatio;
                    Downloading.Invoke(this, e);
                }
            }

            // End Of Data
            m_textWriter.WriteLine("END OF DATA FILE OF DATALOGGER FOR WINDOWS");
        }

        /// <summary>
        /// Generate Fixed length DateTime
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="isSettingSection"></param>
        /// <returns></returns>
        private string FixedFormatDateTime(DateTime dateTime, bool isSettingSection)
        {
            string result = string.Empty;

            // date ::= yyyy'/'MM'/'dd
            String strYearForDate = dateTime.ToString("yyyy");
            String strYearForTime = dateTime.ToString("yy");
            String strMonth = dateTime.ToString("MM");
            String strDay = dateTime.ToString("dd");
            String strTime = dateTime.ToString("HH':'mm':'ss'.'f ");

            // time: := HH':'mm':'ss'.'f
            if (isSettingSection)
            {
                result = dateTime.ToString("ss':'mm':'HH") + " " + strDay + "/" + strMonth + "/" + strYearForTime;
            }
            else
            {
                result = strYearForDate + "/" + strMonth + "/" + strDay + " " + strTime;
            }

            return result;
        }

        /// <param name="strFolderName"></param>
        /// <param name="strFileName"></param>
        /// <param name="dataSeries"></param>
        /// <param name="exportSettings"></param>
        public void Export(string strFolderName, string strFileName, DataSeries dataSeries, ExportSettings exportSettings)
        {
            m_exportSettings = exportSettings;
            bool exportUncompensatedPressure = exportSettings.ExportUncompensated;

            this.Export(strFolderName, strFileName, dataSeries, exportUncompensatedPressure);
        }

        /// <summary>
        /// Export to csv file
        /// </summary>
        /// <param name="strFolderName"></param>
        /// <param name="strFileName"></param>
        /// <param name="dataSeries"></param>
        /// <param name="exportUncompensatedPressure"></param>
        private void ExportCsv(string strFolderName, string strFileName, DataSeries dataSeries, bool exportUncompensatedPressure)
        {
            CreateFile(strFolderName, strFileName);

            if (Utility.DoesInclude2BytesCharacter(dataSeries.LocationInformation.Name))
            {
                // Unicode
                m_textWriter = new StreamWriter(m_fileStream, Encoding.UTF8);
            }
            else
            {
                if (LanguageController.GetInstance().GetCurrentLanguage() != null)
                {
                    if (LanguageController.GetInstance().GetCurrentLanguage().Extension.Equals("zh-CHS"))
                    {
                        // Unicode
                        m_textWriter = new StreamWriter(m_fileStream, Encoding.UTF8);
                    }
                    else
                    {
                        // Ansi code, in system's current code page
                        m_textWriter = new StreamWriter(m_fileStream, Encoding.Default);
                    }
                }
                else
                {
                    // Ansi code, in system's current code page
                    m_textWriter = new StreamWriter(m_fileStream, Encoding.Default);
                }
            }

            m_dataSeries = dataSeries;

            m_textWriter.WriteLine("Location" + this.DataSeparator + m_dataSeries.LocationInformation.Name.ToLower());
            m_textWriter.WriteLine("Serial Number" + this.DataSeparator + m_dataSeries.Settings.SerialInformation.Substring(5, 5));
            m_textWriter.WriteLine("Comp. Status" + this.DataSeparator + GetCompensationStatus(exportUncompensatedPressure));
            m_textWriter.WriteLine("Start date / time" + this.DataSeparator + m_dataSeries.Settings.StartTime.ToString());
            m_textWriter.WriteLine("End date / time" + this.DataSeparator + m_dataSeries.Settings.EndTime.ToString());

            SortedList<DateTime, object> allDateTime = GetAllDateTimeForExportedDataPoint();

            m_textWriter.WriteLine("Data Points" + this.DataSeparator + allDateTime.Count.ToString());
            m_textWriter.WriteLine("");

            WriteDataSection(exportUncompensatedPressure, allDateTime);
            m_textWriter.Close();
            CloseFile();
        }


        /// <param name="strFolderName"></param>
        /// <param name="strFileName"></param>
        /// <param name="dataSeries"></param>
        /// <param name="exportUncompensatedPressure"></param>
        private void Export(string strFolderName, string strFileName, DataSeries dataSeries, bool exportUncompensatedPressure)
        {
            string strPath = CreateFile(strFolderName, strFileName);

            // UTF-8 is used when the location name has two-byte characters or the current language
            // extension is "zh-CHS". Otherwise the system's default ANSI code page is used,
            // including when no language is set.
            if (Utility.DoesInclude2BytesCharacter(dataSeries.LocationInformation.Name))
            {
                if (this.FileType() == ExportFileType.CSV)
                {
                    // Unicode
                    m_textWriter = new StreamWriter(m_fileStream, Encoding.UTF8);
                }
                else
                {
                    // UTF8 is used here as well, so that the "Location=XXX" line with 2 Bytes characters
                    //    can be read back completely from the MON file and matched against database and location file
                    m_textWriter = new StreamWriter(m_fileStream, Encoding.UTF8);
                }
            }
            else
            {
                if (LanguageController.GetInstance().GetCurrentLanguage() != null)
                {
                    if (LanguageController.GetInstance().GetCurrentLanguage().Extension.Equals("zh-CHS"))
                    {
                        // Unicode
                        m_textWriter = new StreamWriter(m_fileStream, Encoding.UTF8);
                    }
                    else
                    {
                        // Ansi code, in system's current code page
                        m_textWriter = new StreamWriter(m_fileStream, Encoding.Default);
                    }
                }
                else
                {
                    // Ansi code, in system's current code page
                    m_textWriter = new StreamWriter(m_fileStream, Encoding.Default);
                }
            }

            // Must be set before the header, because GetCompensationStatus and the settings
            // writers read it.
            m_dataSeries = dataSeries;

            // Write file header
            WriteFileHeader(exportUncompensatedPressure, strPath);

            // Write item in logger setting section
            WriteLoggerSettings();

            // Write items in logger parameter setting section
            WriteParametersInExport(false, exportUncompensatedPressure);

            // Get data recording time
            SortedList<DateTime, object> allDateTime = GetAllDateTimeForExportedDataPoint();

            // Write item in series setting section
            WriteSeriesSettings(allDateTime);

            // Write items in series parameter setting section
            WriteParametersInExport(true, exportUncompensatedPressure);

            // Write data section
            WriteDataSection(exportUncompensatedPressure, allDateTime);
            // Closing the StreamWriter also closes m_fileStream. CloseFile then closes it again,
            // which has no effect on an already closed FileStream.
            m_textWriter.Close();
            CloseFile();
        }

        /// <param name="strName"></param>
        /// <param name="strValue"></param>
        private void WriteLineInExport(string strName, string strValue)
        {
            string strSpace = "  ";

            int nFormatLen = 26;
            string strTemp = strSpace + strName;
            strTemp = strTemp.PadRight(nFormatLen, ' ');
            strTemp = strTemp + "=";
            strTemp = strTemp + strValue;

            m_textWriter.WriteLine(strTemp);
        }

        /// <param name="writeSectionDataHeader"></param>
        /// <param name="exportUncompensatedPressure"></param>
        private void WriteParametersInExport(bool writeSectionDataHeader, bool exportUncompensatedPressure)
        {
            {
                string strTemp; ParameterType type;
                LoggerParameter loggerParameter;
                int nParameterNumber = m_dataSeries.LoggerBasic.NumberOfParameters;

                for (int nPara = 1; nPara <= nParameterNumber; nPara++)
                {
                    type = Logger.GetParameterType(m_dataSeries.LoggerBasic.TypeID, nPara - 1);

                    // For an e-Sense Diver whose type is still unknown, the three-argument lookup
                    // is used with nPara. Its last argument is 1 when the first parameter's MON
                    // name contains "rain" (case-insensitive), and 0 otherwise.
                    if (type == ParameterType.Unknown && Logger.IsESENSEDiver(m_dataSeries.LoggerBasic.TypeID))
                    {
                        if (m_dataSeries.ParameterList[0].ParameterNameForMONFiles.ToLower().Trim().IndexOf("rain") >= 0)
                        {
                            type = Logger.GetParameterType(m_dataSeries.LoggerBasic.TypeID, nPara, 1);
                        }
                        else
                        {
                            type = Logger.GetParameterType(m_dataSeries.LoggerBasic.TypeID, nPara, 0);
                        }
                    }

                    // Raw pressure is listed as compensated pressure unless uncompensated export
                    // was requested. No logger-type check is made here.
                    if (type == ParameterType.DiverPressure && !exportUncompensatedPressure)
                    {
                        type = ParameterType.CompensatedPressure;
                    }

                    loggerParameter = m_dataSeries.ParameterList.GetParameterByType(type);

                    if (!writeSectionDataHeader)
                    {
                        m_textWriter.WriteLine("[Channel " + nPara + "]");
                    }
                    else
                    {
                        m_textWriter.WriteLine("[Channel " + nPara + " from data header]");
                    }

                    WriteLineInExport("Identification", loggerParameter.ParameterNameForMONFiles);

                    strTemp = ConvertReferenceOrRangeForSelectedExportType(loggerParameter, loggerParameter.ReferenceOnGUIUnit.Value) + loggerParameter.ReferenceOnGUIUnit.ExportUnit;
                    WriteLineInExport("Reference level", strTemp);

                    // Range is formatted with the parameter's scale, padded to 10 characters, and
                    // followed by the reference's export unit.
                    strTemp = ConvertReferenceOrRangeForSelectedExportType(loggerParameter, loggerParameter.RangeOnGUIUnit.Value) + loggerParameter.ReferenceOnGUIUnit.ExportUnit;
                    WriteLineInExport("Range", strTemp);

                    // Only channel 1 carries the extra lines. FlowMan gets a totalisation factor
                    // and a blank line. Others get master level, altitude and, for e-Sense, alarm
                    // lines with empty values. Every other channel gets two blank lines instead.
                    if (nPara == 1)
                    {
                        if (Logger.IsFlowMan(m_dataSeries.LoggerBasic.TypeID))
                        {
                            WriteLineInExport("Totalisation factor", "1");
                            m_textWriter.WriteLine();
                        }
                        else
                        {
                            strTemp = ConvertMasterForSelectedExportType(m_dataSeries.Settings.Master.Value) + m_dataSeries.Settings.Master.ExportUnit;
                            WriteLineInExport("Master level", strTemp);

                            // The cast drops the fraction without rounding, so an altitude of 12.7
                            // is written as "12".
                            strTemp = ((int)m_dataSeries.Settings.Altitude.Value).ToString().PadRight(NUMBER_OF_SPACES_BEFORE_UNIT, ' ') + m_dataSeries.Settings.Altitude.ExportUnit;
                            WriteLineInExport("Altitude", strTemp);

                            // for e-Sense Diver write the alarm lines
                            if (Logger.IsESENSEDiver(m_dataSeries.LoggerBasic.TypeID))
                            {
                                if (nPara > 1)
                                {
                                    WriteLineInExport("", "");
                                    WriteLineInExport("", "");
                                }

                                WriteLineInExport("Alarm Low  ", "");
                                WriteLineInExport("Hysteresis Low ", "");
                                WriteLineInExport("Hysteresis High ", "");
                                WriteLineInExport("Alarm High", "");

                                if (nPara > 1)
                                {
                                    WriteLineInExport("", "");
                                    WriteLineInExport("", "");
                                }

                            }

                        }
                    }
                    else
                    {
                        m_textWriter.WriteLine();
                        m_textWriter.WriteLine();
                    }
                }
            }
        }

        /// <param name="nLoggerTypeID"></param>
        private string GetFileType4Export(int nLoggerTypeID)
        {
            string retValue;

            switch (nLoggerTypeID)
            {
                case 6://Rainman            
                    retValue = "Rainman=9";

                    break;
                case 7://DetDiver
                    retValue = "D-Diver Alt=2";

                    break;
                case 9://CTD_Diver
                    retValue = "CTD-Diver=4";

                    break;
                case 10://TD_Diver
                    retValue = "TD-Diver=3";

                    break;
                case 12://CTD-Diver E-Sense

                    retValue = "CTD-Diver=13";

                    break;
                case 13:

                    retValue = "FlowMan=14";

                    break;
                case 14://Mini-Diver(19feb14)
                    retValue = "Mini-Diver=14";

                    break;
                case 15:
                    retValue = "Micro-Diver=15";
                    break;
                case 16:
                    retValue = "Cera-Diver=16";
                    break;
                case 17://CTD-Diver E-Sense(19 Feb14)
                    retValue = "CTD-Diver=17";
                    break;
                case 18:
                    retValue = "DXT-Baro=18";
                    break;
                case 19://TD-Diver E-Sense(19 Feb14)
                    retValue = "TD-Diver=19";
                    break;
                case 20://DXT-Baro E-Sense(19 Feb14)
                    retValue = "DXT-Baro=20";
                    break;
                case 21://TD-Diver E-Sense(19 Feb14)
                    retValue = "TD-Diver=21";
                    break;
                case 98:
                    retValue = "EXT-Baro=98";
                    break;
                case 99:
                    retValue = "EXT-Baro=99";
                    break;
                default:
                    retValue = "UnKnown=-1";

                    break;

            }

            return retValue;
        }

        /// <summary>
        /// Returns true in every case, including when no stream was ever opened.
        /// </summary>
        private bool CloseFile()
        {
            if (m_fileStream != null)
            {
                m_fileStream.Close();
            }

            return true;
        }

        /// <param name="strFolderName"></param>
        /// <param name="strFileName"></param>
        private string CreateFile(string strFolderName, string strFileName)
        {
            bool bCreated = false;
            string strExportExtension = this.FileExtensionName;
            string strDestinationFolder = strFolderName + strExportExtension + "\\";

            // file path
            string strPath = strDestinationFolder + strFileName + "." + strExportExtension;

            try
            {
                // Create a directory 
                if (!Directory.Exists(strDestinationFolder))
                {
                    try
                    {
                        Directory.CreateDirectory(strDestinationFolder);
                    }
                    catch (Exception exception)
                    {
                        // Directory creation failures name only the base folder, not the extension
                        // subfolder.
                        throw new CustomBLException(String.Format(AppStrings.appNoWriteAccessToFolder, strFolderName), exception);
                    }
                }

                // To be sure don't overwrite an existing file
                int num = 1;

                while (File.Exists(strPath))
                {
                    strPath = strDestinationFolder + strFileName + "_" + num + "." + strExportExtension;
                    num++;
                }

                // The loop above guarantees a name that did not exist when checked, so File.Create
                // starts a new file rather than truncating an earlier export.
                m_fileStream = File.Create(strPath);
                bCreated = true;
            }
            catch (Exception error)
            {
                // Folder creation errors are rethrown as they are; other failures are rethrown
                // with the folder named.
                string strDebug = error.Message;
                if (error is CustomBLException)
                {
                    throw error;
                }
                throw new CustomBLException(String.Format(AppStrings.appNoWriteAccessToFolder, strFolderName), error);
            }
            finally
            {
                // Only closes the stream when creation did not complete; on success it stays open
                // for the StreamWriter.
                if (!bCreated && m_fileStream != null)
                {
                    m_fileStream.Close();
                }
            }

            return strPath;
        }

        /// <summary>
        /// Barometer locations always give "Not Appl.", whatever is requested. Otherwise,
        /// uncompensated export gives "Do". If not, Compensated gives "Done", PartiallyCompensated
        /// gives "Incompl.", and any other status keeps "Do".
        /// </summary>
        private string GetCompensationStatus(bool exportUncompensatedPressure)
        {
            string retValue = "Do";

            if (m_dataSeries.LocationInformation.IsBaro)
            {
                retValue = "Not Appl.";
            }
            else if (exportUncompensatedPressure)
            {
                retValue = "Do";
            }
            else
            {
                switch (m_dataSeries.Settings.CompensationStatusID)
                {
                    case CompensationStatus.Compensated:
                        retValue = "Done";
                        break;
                    case CompensationStatus.PartiallyCompensated:
                        retValue = "Incompl.";
                        break;
                    default:
                        break;
                }
            }

            return retValue;
        }

        #endregion "Function"
    }
}
