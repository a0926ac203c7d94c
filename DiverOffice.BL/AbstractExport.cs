/*
 * Writes one logger data series to a sectioned text export file. Export creates a uniquely named
 * file and picks an encoding, then writes in this order: file header, logger settings, channel
 * blocks, series settings, the channel blocks again, and the data rows. It then closes the file.
 * Subclasses shape the output through the virtual members: file type, separator, extension, date
 * format, number conversion and data section header. The private writers share state through
 * m_textWriter, m_dataSeries, m_exportSettings and the approval flags. So
 * GetAllDateTimeForExportedDataPoint must run before WriteDataSection, and Downloading reports
 * progress while the rows are written.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.IO;

namespace DiverOffice.BL
{
  internal class AbstractExport
  {
    /// <summary>
    /// Raised from WriteDataSection each time the whole-number percentage of written rows changes,
    /// carrying that percentage in ProcessEventArgs.
    /// </summary>
    public event ProcessingEventHandler Downloading;

    /// <summary>
    /// Width that numeric setting values are padded to before their unit is appended, so the units
    /// line up in one column.
    /// </summary>
    protected const int NUMBER_OF_SPACES_BEFORE_UNIT = 10;

    private FileStream m_fileStream;
    protected TextWriter m_textWriter;
    protected DataSeries m_dataSeries;

    private ExportSettings m_exportSettings;
    /// <summary>
    /// Set by GetAllDateTimeForExportedDataPoint; true when only compensated pressure records
    /// matching an approval state are exported.
    /// </summary>
    private bool m_isThisExportAboutApprove = false;
    /// <summary>
    /// Approval state that records must match in an approval export; when it is true, the data
    /// section also adds each record's correction factor to its value.
    /// </summary>
    private bool approved = true;

    public AbstractExport()
    {        
    }

    /// <summary>
    /// Base default; the result decides between the MON date layouts and the plain format strings
    /// in the series settings and data rows.
    /// </summary>
    protected virtual ExportFileType FileType()
    {
      return ExportFileType.MON;
    }

    /// <summary>
    /// Returns a numeric format string chosen by parameter type: pressure depends on the export
    /// unit and the range, conductivity on the range, and temperature uses a fixed value. Any other
    /// type gets the fallback.
    /// </summary>
    protected string GetScaleInReport(LoggerParameter loggerParameter)
    {
      if(loggerParameter.ParameterType == ParameterType.DiverPressure || loggerParameter.ParameterType == ParameterType.CompensatedPressure)
      {
        return Utility.GetNumberOfDigitsForPressure(loggerParameter.RangeOnGUIUnit.ExportUnit, loggerParameter.RangeOnGUIUnit.Value);
      }
      else if(loggerParameter.ParameterType == ParameterType.Temperature)
      {        
        return Utility.NumberOfDigitsForTemperature;        
      }
      else if (loggerParameter.ParameterType == ParameterType.Conductivity)
      {
           return Utility.GetNumberOfDigitsForConductivity(loggerParameter.RangeOnGUIUnit.Value);
      }
      return Utility.NumberOfDigitsForUnknownParameter;        
    }

    /// <summary>
    /// Prefixed to every value in a data row, including the blanks written for missing records; the
    /// base class adds nothing.
    /// </summary>
    protected virtual string DataSeparator
    {
      get
      {
        return "";
      }
    }

    /// <summary>
    /// CreateFile uses this both as a subfolder suffix and as the file extension.
    /// </summary>
    protected virtual string FileExtensionName
    {
      get
      {
        return "";
      }
    }

    /// <summary>
    /// Row timestamp format for non-MON exports; the CSV branch of WriteDataSection may replace it.
    /// </summary>
    protected virtual string FormatForDateTime
    {
      get
      {
        return "";
      }
    }

    /// <summary>
    /// The master level uses the default ToString rather than the parameter's digit format, then is
    /// padded to the unit column.
    /// </summary>
    protected virtual string ConvertMasterForSelectedExportType(double value)
    {
      return value.ToString().PadRight(NUMBER_OF_SPACES_BEFORE_UNIT, ' ');
    }

    protected virtual string ConvertReferenceOrRangeForSelectedExportType(LoggerParameter loggerParameter, double value)
    {
      return value.ToString(GetScaleInReport(loggerParameter)).PadRight(NUMBER_OF_SPACES_BEFORE_UNIT, ' ');
    }

    /// <summary>
    /// Unlike reference and range, no padding is added; WriteDataSection measures the formatted
    /// zero to size blanks for missing values.
    /// </summary>
    protected virtual string ConvertRecordForSelectedExportType(LoggerParameter loggerParameter, double value)
    {
      return value.ToString(GetScaleInReport(loggerParameter));
    }

    /// <summary>
    /// Hook called right after the row-count line; the base class writes nothing.
    /// </summary>
    protected virtual void WriteDataSecionHeader(bool exportUncompensatedPressure)
    {
    }

    private void WriteFileHeader(bool exportUncompensatedPressure, String fileName)
    {
      // Read once so the DATE and TIME lines describe the same moment; fields are zero-padded,
      // giving day/month/four-digit year and a 24-hour hh:mm:ss time.
      DateTime downloadTime = DateTime.Now;
      string Date = downloadTime.Day.ToString("D2") + "/" + downloadTime.Month.ToString("D2") + "/" + downloadTime.Year.ToString("D4");
      string Time = downloadTime.Hour.ToString("D2") + ":" + downloadTime.Minute.ToString("D2") + ":" + downloadTime.Second.ToString("D2");

      m_textWriter.WriteLine("Data file for DataLogger.");
      m_textWriter.WriteLine("==============================================================================");
      m_textWriter.WriteLine("COMPANY    : " + "<Company name>");
      m_textWriter.WriteLine("COMP.STATUS: " + GetCompensationStatus(exportUncompensatedPressure));
      m_textWriter.WriteLine("DATE       : " + Date);
      m_textWriter.WriteLine("TIME       : " + Time);
      m_textWriter.WriteLine("FILENAME   : " + fileName);
      m_textWriter.WriteLine("CREATED BY : ALTALIX Diver-Office " + ApplicationController.GetInstance().VersionNumber);
      m_textWriter.WriteLine("==========================    BEGINNING OF DATA     ==========================");
    }

    /// <summary>
    /// Writes the logger block with fixed keys; the Status line and the unnamed line always carry
    /// constant values.
    /// </summary>
    private void WriteLoggerSettings()
    {
      m_textWriter.WriteLine("[Logger settings]");
      WriteLineInExport("Instrument type",    GetFileType4Export(m_dataSeries.LoggerBasic.TypeID));
      WriteLineInExport("Status",             "Started =0");
      WriteLineInExport("Serial number",      m_dataSeries.Settings.SerialInformation);
      WriteLineInExport("Instrument number",  m_dataSeries.Settings.InstrumentNumber);
      WriteLineInExport("",                   "0");
      WriteLineInExport("Location",           m_dataSeries.LocationInformation.Name.ToLower());
      // A sample rate of unit "T" with value 5 is written as "T50"; otherwise the value is padded
      // to two digits, so unit U with value 5 becomes "U05".
      if ((m_dataSeries.Settings.SampleRateUnit == "T") && (m_dataSeries.Settings.SampleRateValue == 5))
      {
        WriteLineInExport("Sample period",    "T50");
      }
      else
      {
        WriteLineInExport("Sample period",    m_dataSeries.Settings.SampleRateUnit + m_dataSeries.Settings.SampleRateValue.ToString("D2"));
      }
      WriteLineInExport("Sample method",      m_dataSeries.Settings.SampleMode);
      WriteLineInExport("Number of channels", m_dataSeries.LoggerBasic.NumberOfParameters.ToString());      
    }

    /// <summary>
    /// Start and end are the first and last keys of the sorted list, so they are the earliest and
    /// latest exported timestamps; with no rows, the series' own start and end times are used.
    /// </summary>
    private void WriteSeriesSettings(SortedList<DateTime, object> allDatetime)
    {
      m_textWriter.WriteLine("[Series settings]");
      WriteLineInExport("Serial number",      m_dataSeries.Settings.SerialInformation);
      WriteLineInExport("Instrument number",  m_dataSeries.Settings.InstrumentNumber);
      WriteLineInExport("Location",           m_dataSeries.LocationInformation.Name.ToLower());
      WriteLineInExport("Sample period",      m_dataSeries.Settings.SampleRate);
      WriteLineInExport("Sample method",      m_dataSeries.Settings.SampleMode);

      if (allDatetime.Count > 0)
      {
        DateTime start = allDatetime.Keys[0];
        DateTime end = allDatetime.Keys[allDatetime.Count - 1];

        if (this.FileType() == ExportFileType.MON)
        {
          WriteLineInExport("Start date / time", this.FixedFormatDateTime(start, true));
          WriteLineInExport("End date / time", this.FixedFormatDateTime(end, true));
        }          
        else
        {
          // Non-MON files write seconds first, then minutes, hours and a two-digit-year date.
          WriteLineInExport("Start date / time", start.ToString("ss:mm:HH dd/MM/yy"));
          WriteLineInExport("End date / time", end.ToString("ss:mm:HH dd/MM/yy"));
        }
      }
      else
      {
        if (this.FileType() == ExportFileType.MON)
        {
          WriteLineInExport("Start date / time", this.FixedFormatDateTime(m_dataSeries.Settings.StartTime, true));
          WriteLineInExport("End date / time", this.FixedFormatDateTime(m_dataSeries.Settings.EndTime, true));
        }
        else
        {
          WriteLineInExport("Start date / time",  m_dataSeries.Settings.StartTime.ToString("ss:mm:HH dd/MM/yy"));
          WriteLineInExport("End date / time",    m_dataSeries.Settings.EndTime.ToString("ss:mm:HH dd/MM/yy"));
        }
      }

    }

    /// <summary>
    /// Builds the distinct timestamps that get a data row, sorted ascending; the value slot is
    /// unused. The normal path takes the union over all parameters, and the approval path takes
    /// only compensated pressure records.
    /// </summary>
    private SortedList<DateTime, object> GetAllDateTimeForExportedDataPoint()
    {
      // Key  : dateTime of record need to export
      // Value: null ( because we dont need this )
      SortedList<DateTime, object> allDateTime = new SortedList<DateTime, object>();

      // The approval path is taken only in the DHO program version, when compensated data is
      // exported and the approval choice is not ALL; every other combination takes the union path.
      if (ApplicationController.ProgramVersion != ApplicationController.DOVersion.DHO ||
        (ApplicationController.ProgramVersion == ApplicationController.DOVersion.DHO
        && (m_exportSettings.ExportUncompensated || (!m_exportSettings.ExportUncompensated
        && m_exportSettings.EnumExportApprove == EnumExportApprovedData.ALL))))
      {
        m_isThisExportAboutApprove = false;
        foreach (LoggerParameter loggerParameter in m_dataSeries.ParameterList)
        {
          foreach (LoggerRecord loggerRecord in loggerParameter.Records)
          {
            // Parameters share timestamps and SortedList.Add throws on a duplicate key, so each
            // time is added only once.
            if (allDateTime.ContainsKey(loggerRecord.DateTime) == false)
            {
              // When Advance is set, only records inside the inclusive DateTimeFrom..DateTimeTo
              // range are kept.
              if (m_exportSettings.Advance == false || 
                (loggerRecord.DateTime <= m_exportSettings.DateTimeTo && loggerRecord.DateTime >= m_exportSettings.DateTimeFrom))
              {
                allDateTime.Add(loggerRecord.DateTime, null);
              }
            }
          }
        }
      }
      else
      {
        m_isThisExportAboutApprove = true;
        approved = true;
        // The Unapproved setting selects records whose QAQCd is false; any other setting here
        // selects records whose QAQCd is true.
        if (m_exportSettings.EnumExportApprove == EnumExportApprovedData.Unapproved)
        {
          approved = false;
        }
        // THIS IS APPROVE EXPORT
        LoggerParameter loggerParameter = m_dataSeries.ParameterList[ParameterType.CompensatedPressure];
        if (loggerParameter != null)
        {
          foreach (LoggerRecord loggerRecord in loggerParameter.Records)
          {
            if (allDateTime.ContainsKey(loggerRecord.DateTime) == false)
            {
              if (m_exportSettings.Advance == false
                || (loggerRecord.DateTime <= m_exportSettings.DateTimeTo && loggerRecord.DateTime >= m_exportSettings.DateTimeFrom))
              {
                  // Deleted records are left out even when their approval state matches.
                  if (loggerRecord.QAQCd == approved && loggerRecord.Deleted == false)
                {

                    allDateTime.Add(loggerRecord.DateTime, null);

                }
              }
            }
          }
        }
      }

      return allDateTime;
    }

    /// <summary>
    /// Writes the record count, the subclass header, then one line per timestamp. Each line holds
    /// one column per logger parameter, filled from the matching record or with blanks, and the
    /// section ends with a fixed footer line.
    /// </summary>
    private void WriteDataSection(bool exportUncompensatedPressure, SortedList<DateTime, object> allDateTime)
    {
      string formatForDateTime = this.FormatForDateTime;

      m_textWriter.WriteLine("[Data]");
      ParameterType parameterType = Logger.GetParameterType(m_dataSeries.LoggerBasic.TypeID, 0);
      int parameterID = m_dataSeries.ParameterList.GetParameterIdByType(parameterType);

      int numberOfDataPoints = allDateTime.Count;
      m_textWriter.WriteLine(numberOfDataPoints.ToString());      
      WriteDataSecionHeader(exportUncompensatedPressure);

      DateTime dateTime = DateTime.Now;
      String strExportString = "";
      ProcessEventArgs processArgs = new ProcessEventArgs();
      int downloaded = 0;

      foreach (DateTime key in allDateTime.Keys)
      {
        // Per logger
        // compensated or uncompensated pressure should be exported.
        for (int i = 0; i < m_dataSeries.LoggerBasic.NumberOfParameters; i++)
        {
          parameterType = Logger.GetParameterType(m_dataSeries.LoggerBasic.TypeID, i);
          
          // The pressure channel is swapped for compensated pressure unless uncompensated export
          // was requested or IsFlowMan is true for the logger type.
          if( Logger.IsFlowMan(m_dataSeries.LoggerBasic.TypeID) == false &&           
            parameterType == ParameterType.DiverPressure && exportUncompensatedPressure == false )
          {
            parameterType = ParameterType.CompensatedPressure;
          }

          parameterID = m_dataSeries.ParameterList.GetParameterIdByType(parameterType);
          
          // If record exists in right column, get the value and save it into a variable
          LoggerParameter loggerParameter = m_dataSeries.ParameterList[parameterID];
          // Records are looked up by timestamp, so a parameter without a record at this time gets
          // a blank column.
          if (loggerParameter.Records.Contains(key))
          {
            LoggerRecord record = m_dataSeries.ParameterList[parameterID].Records[key];
            // The correction factor is added only in an approval export of approved records; every
            // other export writes CurrentValue as stored.
            if (m_isThisExportAboutApprove == true && approved == true)
            {
              strExportString += DataSeparator + ConvertRecordForSelectedExportType(loggerParameter, record.CurrentValue + record.CorrectionFactor);
            }
            else
            {
              strExportString += DataSeparator + ConvertRecordForSelectedExportType(loggerParameter, record.CurrentValue);
            }
          }
          else
          {
            // The blank is as wide as a formatted zero, so columns stay aligned; a format that
            // renders zero as "0.000" yields five spaces.
            int yourLength = ConvertRecordForSelectedExportType(loggerParameter, 0).Length;
            string strTempSpace = "";
            strTempSpace = strTempSpace.PadRight(yourLength, ' ');
            strExportString += DataSeparator + strTempSpace;
          }
          dateTime = key;
        }

        // Per Datetime
        if (this.FileType() == ExportFileType.MON)
        {
          m_textWriter.WriteLine(FixedFormatDateTime(dateTime, false) + strExportString);
        }
        else
        {
          if (this.FileType() == ExportFileType.CSV)
          {
            int tempValue = 0;
            // For CSV, if the last character of SampleRate parses to the digit 0, the row format
            // switches to a slash and colon layout. Because the local variable is reused, every
            // later row keeps that format too.
            if ((int.TryParse(m_dataSeries.Settings.SampleRate.Substring(m_dataSeries.Settings.SampleRate.Length - 1, 1), out tempValue) == true) && tempValue == 0)
            {
              formatForDateTime = "yyyy\\/MM\\/dd HH\\:mm\\:ss";
            }
          }
          m_textWriter.WriteLine(dateTime.ToString(formatForDateTime) + strExportString);

        }
 
        // Cleared so the next timestamp starts a fresh row.
        strExportString = "";

        //  This codes are about progress bar

        downloaded += 1;

        // Integer percentage; the 3rd of 8 rows gives 300 / 8 = 37. The event fires only when this
        // value changes, not on every row.
        int Percent = (downloaded * 100) / numberOfDataPoints;

        if (Percent != processArgs.Percent)
        {
          processArgs.Percent = Percent;

          this.Downloading(this, processArgs);
        }
      }
      m_textWriter.WriteLine("END OF DATA FILE OF DATALOGGER FOR WINDOWS");
    }

    /// <summary>
    /// The settings form is seconds:minutes:hours, then day/month/two-digit year. The data form is
    /// year/month/day, then the time with tenths of a second and a trailing space; 14:05:09.3
    /// becomes "14:05:09.3 ".
    /// </summary>
    private string FixedFormatDateTime(DateTime dateTime, bool isSettingSection)
    {
      string formatedDateTime = String.Empty;

      string strYYYY = dateTime.ToString("yyyy");
      string strYY = dateTime.ToString("yy");
      string strMM = dateTime.ToString("MM");
      string strDD = dateTime.ToString("dd");
      string strHH = dateTime.ToString("HH':'mm':'ss'.'f ");

      if (isSettingSection)
      {
        formatedDateTime = dateTime.ToString("ss':'mm':'HH") + " " + strDD + "/" + strMM + "/" + strYY;
      }
      else
      {
        formatedDateTime = strYYYY + "/" + strMM + "/" + strDD + " " + strHH;
      }

      return formatedDateTime;
    }

    /// <summary>
    /// Only this overload stores exportSettings, which GetAllDateTimeForExportedDataPoint later
    /// reads to filter rows.
    /// </summary>
    public void Export(String strFolderName, String strFileName, DataSeries dataSeries, ExportSettings exportSettings)
    {
      m_exportSettings = exportSettings;
      bool exportUncompensatedPressure = exportSettings.ExportUncompensated;

      Export(strFolderName, strFileName, dataSeries, exportUncompensatedPressure);
    }

    public void Export(String strFolderName, String strFileName, DataSeries dataSeries, 
      bool exportUncompensatedPressure)
    {
      // CreateFile sets m_fileStream, which the writer created below wraps.
      String strCompleteFileName = CreateFile(strFolderName, strFileName);

      // UTF-8 is used when the location name has two-byte characters or the current language
      // extension is "zh-CHS"; otherwise the platform default encoding is used.
      if (Utility.DoesInclude2BytesCharacter(dataSeries.LocationInformation.Name))
      {
        // This codes are for Korean.
        if (this.FileType() == ExportFileType.CSV)
        {
          m_textWriter = new StreamWriter(m_fileStream, UTF8Encoding.UTF8);
        }
        else
        {
          m_textWriter = new StreamWriter(m_fileStream, UTF8Encoding.UTF8);
        }
      }
      else
      {
        if (LanguageController.GetInstance().GetCurrentLanguage() != null)
        {
          if ((LanguageController.GetInstance().GetCurrentLanguage().Extension.Equals("zh-CHS")))
          {
            m_textWriter = new StreamWriter(m_fileStream, UTF8Encoding.UTF8);
          }
          else
          {
            m_textWriter = new StreamWriter(m_fileStream, Encoding.Default);
          }
        }
        else
        {
          m_textWriter = new StreamWriter(m_fileStream, Encoding.Default);
        }
      }

      // Must be set before any writer runs, since all of them read the series through this field.
      m_dataSeries = dataSeries;

      WriteFileHeader(exportUncompensatedPressure, strCompleteFileName);
      WriteLoggerSettings();
      // Channel blocks are written here and again after the series settings; the second pass adds
      // "from data header" to each heading.
      WriteParametersInExport(false, exportUncompensatedPressure);
      // Computed before the series settings because their start and end times come from it, then
      // reused as the row list.
      SortedList<DateTime, object> allDateTime = GetAllDateTimeForExportedDataPoint();
      WriteSeriesSettings(allDateTime);
      WriteParametersInExport(true, exportUncompensatedPressure);
      WriteDataSection(exportUncompensatedPressure, allDateTime);

      // Closing the StreamWriter also closes the stream it wraps, before CloseFile runs.
      m_textWriter.Close();
      CloseFile();
    }

    /// <summary>
    /// Writes two spaces and the name padded to 26 characters, then "=" and the value; "Status"
    /// becomes "  Status" plus 18 spaces, then "=Started =0".
    /// </summary>
    private void WriteLineInExport(String strName, String strValue)
    {
      string strTemp1 = "  ";
      int n1 = 26;

      String strTemp = strTemp1 + strName;
      strTemp = strTemp.PadRight(n1, ' ');
      strTemp += "=";
      strTemp += strValue;

      m_textWriter.WriteLine(strTemp);
    }

    /// <summary>
    /// Writes one block per channel, numbered from 1. It resolves each channel's parameter type and
    /// swaps in compensated pressure unless uncompensated export was requested. It then writes the
    /// identification, reference and range lines.
    /// </summary>
    private void WriteParametersInExport(bool writeSectionDataHeader, bool exportUncompensatedPressure)
    {
      String strTemp;

      int numberOfChannel = m_dataSeries.LoggerBasic.NumberOfParameters;      
      for (int channelID = 1; channelID <= numberOfChannel; channelID++)
      {
        ParameterType parameterType = Logger.GetParameterType(m_dataSeries.LoggerBasic.TypeID, channelID - 1);

        // For IsESENSEDiver loggers, the pressure channel's type is resolved again with a third
        // argument: 1 when parameter 0's MON name contains "rain", else 0.
        if (parameterType == ParameterType.DiverPressure && Logger.IsESENSEDiver(m_dataSeries.LoggerBasic.TypeID))
        {
          if (m_dataSeries.ParameterList[0].ParameterNameForMONFiles.ToLower().Trim().IndexOf("rain") >= 0)
          {
            parameterType = Logger.GetParameterType(m_dataSeries.LoggerBasic.TypeID, channelID, 1);
          }
          else
          {
            parameterType = Logger.GetParameterType(m_dataSeries.LoggerBasic.TypeID, channelID, 0);
          }
        }

        if (parameterType == ParameterType.DiverPressure && exportUncompensatedPressure == false )
        {
          parameterType = ParameterType.CompensatedPressure;
        }

        LoggerParameter loggerParameter = m_dataSeries.ParameterList.GetParameterByType(parameterType);

        if (writeSectionDataHeader == false)
        {
          m_textWriter.WriteLine("[Channel " + channelID + "]");
        }
        else
        {
          m_textWriter.WriteLine("[Channel " + channelID + " from data header]");
        }

        WriteLineInExport("Identification", loggerParameter.ParameterNameForMONFiles);

        strTemp = ConvertReferenceOrRangeForSelectedExportType(loggerParameter,
          loggerParameter.ReferenceOnGUIUnit.Value ) + loggerParameter.ReferenceOnGUIUnit.ExportUnit;

        WriteLineInExport("Reference level", strTemp);

        strTemp = ConvertReferenceOrRangeForSelectedExportType(loggerParameter, 
          loggerParameter.RangeOnGUIUnit.Value) + loggerParameter.ReferenceOnGUIUnit.ExportUnit;

        WriteLineInExport("Range", strTemp);

        // Channel 1 adds the logger-wide lines; every later channel is followed by two blank lines
        // instead.
        if (channelID == 1)
        {
          if(Logger.IsFlowMan(m_dataSeries.LoggerBasic.TypeID))
          {
            WriteLineInExport("Totalisation factor", 1.ToString());            
            m_textWriter.WriteLine();
          }
          else
          {
            strTemp = ConvertMasterForSelectedExportType(m_dataSeries.Settings.Master.Value)
              + m_dataSeries.Settings.Master.ExportUnit;

            WriteLineInExport("Master level", strTemp);

            // The int cast truncates the altitude toward zero, so 12.9 is written as 12.
            int x = (int)m_dataSeries.Settings.Altitude.Value;
            strTemp = x.ToString().PadRight(NUMBER_OF_SPACES_BEFORE_UNIT, ' ')
              + m_dataSeries.Settings.Altitude.ExportUnit;

            WriteLineInExport("Altitude", strTemp);
            if (Logger.IsESENSEDiver(m_dataSeries.LoggerBasic.TypeID))
            {
              if (channelID > 1)
              {
                WriteLineInExport("", "");
                WriteLineInExport("", "");
              }
              WriteLineInExport("Alarm Low  ", "");
              WriteLineInExport("Hysteresis Low ", "");
              WriteLineInExport("Hysteresis High ", "");
              WriteLineInExport("Alarm High", "");
              if (channelID > 1)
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

    /// <summary>
    /// Maps a logger type ID to the instrument type text written in the logger settings; unlisted
    /// IDs give "UnKnown=-1".
    /// </summary>
    private string GetFileType4Export(int nLoggerTypeID)
    {
      string strRetValue;

      switch (nLoggerTypeID)
      {
        case 6:
          strRetValue = "Rainman=9";
          break;
        case 7:
          strRetValue = "D-Diver Alt=2";
          break;
        case 9:
          strRetValue = "CTD-Diver=4";
          break;
        case 10:
          strRetValue = "TD-Diver=3";
          break;
        case 12:
          strRetValue = "CTD-Diver=13";
          break;
        case 13:
          strRetValue = "FlowMan=14";
          break;
        case 14:
          strRetValue = "Mini-Diver=14";
          break;
        case 15:
        strRetValue = "Micro-Diver=15";
          break;
        case 16:
          strRetValue = "Cera-Diver=16";
          break;
        case 17:
          strRetValue = "CTD-Diver=17";
          break;
        default:
          strRetValue = "UnKnown=-1";
          break;
      }

      return strRetValue;
    }

    private bool CloseFile()
    {
      if (m_fileStream != null)
      {
        m_fileStream.Close();
      }

      return true;
    }

    /// <summary>
    /// The path is the folder name joined directly with the extension as a subfolder, so the folder
    /// name must end with a separator. With "Out\\", extension "csv" and file "A", the first try is
    /// "Out\\csv\\A.csv". If that exists, "A_1.csv", "A_2.csv" and so on are tried until a free
    /// name is found.
    /// </summary>
    private string CreateFile(String strFolderName, String strFileName)
    {
      #region Temp code for CSV Export
      // Local Variable Declarations
      bool fSuccessedInCreateFile = false;
      string exportExt = this.FileExtensionName;
      String strFullPath = strFolderName + exportExt + "\\";
      String strCompleteFileName = strFullPath + strFileName + "." + exportExt;

      #endregion

      try
      {
        if (!Directory.Exists(strFullPath))
        {
          try
          {
            Directory.CreateDirectory(strFullPath);
          }
          catch (Exception ex)
          {
            string strTemp = string.Format(AppStrings.ErrMsgCanNotAccessFolder, strFolderName);
            throw new CustomBLException(strTemp, ex);//파일을 생성할 수 있는 접근권한이 없습니다.
          }
        }

        int i = 1;
        while (File.Exists(strCompleteFileName))
        {
          strCompleteFileName = strFullPath + strFileName + "_" + i + "." + exportExt;
          i++;
        }

        m_fileStream = File.Create(strCompleteFileName);
        fSuccessedInCreateFile = true;
      }
      catch (Exception ex)
      {
        // A CustomBLException from the folder creation is rethrown as is; any other failure is
        // wrapped with the folder access message.
        if (ex is CustomBLException)
        {
          throw ex;
        }
        throw new CustomBLException(string.Format(AppStrings.ErrMsgCanNotAccessFolder, strFolderName), ex);
      }
      finally
      {
        if (fSuccessedInCreateFile == false && m_fileStream != null)
        {
          m_fileStream.Close();
        }
      }

      return strCompleteFileName;
    }

    /// <summary>
    /// The default is "Do". A barometric location gives "Not Appl.", and uncompensated export keeps
    /// "Do". Otherwise the status is "Done" when compensated and "Incompl." when partially
    /// compensated, and any other status keeps "Do".
    /// </summary>
    private string GetCompensationStatus(bool exportUncompensatedPressure)
    {
      String strCS = "Do";

      if (m_dataSeries.LocationInformation.IsBaro == true)
      {
        strCS = "Not Appl.";
      }
      else if (exportUncompensatedPressure == true)
      {
        strCS = "Do";  
      }
      else
      {
        switch (m_dataSeries.Settings.CompensationStatusID)
        {
          case CompensationStatus.Compensated:
            strCS = "Done";
            break;
          case CompensationStatus.PartiallyCompensated:
            strCS = "Incompl.";
            break;
          // No need case NonCompensated
        }
      }

      return strCS;
    }
  }
}
