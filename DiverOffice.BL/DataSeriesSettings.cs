/*
 * Holds the time span, sampling and display settings of a data series, and turns a fixed-width
 * sample rate string into a count and a unit. The parsing constructor validates the sample rate,
 * master level and altitude, and wraps any failure in a FileContentErrorException whose
 * PartOfError names the bad field. AddTime scales the parsed interval. GetSmartFutureStartTime
 * applies it once from the start time, while GetNextTime walks forward from the start time one
 * call at a time, using m_firstRead and m_tempTime. The CheckTypeIdInSerialInformation pair reads
 * or fills a two-character type field at index 13 of the serial information.
 */
using System;
using System.Data.Odbc;
using System.Windows.Forms;

namespace DiverOffice.BL
{
    public class DataSeriesSettings
    {
        /// <summary>
        /// Each GUI name is an alias with the same value as a lower-case member, so LocationName
        /// equals monitoringPoint. Because of these duplicates, Enum.ToString on such a value may
        /// return either name.
        /// </summary>
        public enum ChartTitleOrder
        {
            // The GUI's names of the same title parts.
            None = none,
            LocationName = monitoringPoint,
            SerialNumber = serialNumber,
            PeriodStartTimeEndTime = timeInterval,
            none = -1,
            monitoringPoint = 0,
            serialNumber = 1,
            timeInterval = 2
        }
        private DateTime m_startTime;
        private DateTime m_endTime;
        private DateTime m_downloadTime;
        private int m_sampleRateValue;
        private string m_sampleRateUnit;
        private string m_sampleMode;
        /// <summary>
        /// Fixed-width sample rate text: two-digit days at index 0, hours at 3, minutes at 6 and
        /// seconds at 9, then a one-digit tenths field at 12, so at least 13 characters are read.
        /// </summary>
        private string m_sampleRate;
        private string m_instrumentNumber;
        private string m_location;
        private bool m_showIn3D;
        private bool m_showLegend;
        private ChartTitleOrder m_chart_title_id1;
        private ChartTitleOrder m_chart_title_id2;
        private ChartTitleOrder m_chart_title_id3;

        /// <summary>
        /// Iteration state of GetNextTime: m_firstRead stays true until the first call, which
        /// returns the start time; m_tempTime then holds the last returned time.
        /// </summary>
        private bool m_firstRead;
        private DateTime m_tempTime;
        private ValueUnit m_master;
        private ValueUnit m_altitude;

        #region information fromSerial Number.dat file
        private string m_serialInformation;
        #endregion
        #region preprocess settings
        private CompensationStatus m_compensationStatusID;
        private BarometricCompensationMethod m_barometricCompensationMethod;
        #endregion

        #region default values
        private const CompensationStatus DEFAULTSTATUSID = CompensationStatus.Uncompensated;
        private const string DEFAULTALTITUDE = "0";
        private const string DEFAULTMASTERLEVEL = "0";
        private const string DEFAULTALTITUDEUNIT = "m";
        private const string DEFAULTMASTERLEVELUNIT = "m";
        #endregion

        /// <summary>
        /// Leaves the sample rate unset, so m_sampleRateUnit is null and AddTime returns every time
        /// unchanged until SampleRate is assigned. DownloadTime stays DateTime.MinValue.
        /// </summary>
        public DataSeriesSettings()
        {
            m_compensationStatusID = CompensationStatus.Uncompensated;
            m_barometricCompensationMethod = BarometricCompensationMethod.None;
            m_altitude = new ValueUnit(Convert.ToDouble(DEFAULTALTITUDE, CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter), DEFAULTALTITUDEUNIT);
            m_master = new ValueUnit(Convert.ToDouble(DEFAULTMASTERLEVEL, CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter), DEFAULTMASTERLEVELUNIT);
            m_showIn3D = true;
            m_showLegend = true;
            m_firstRead = true;

            // Default chart title order: location name, serial number, then time interval.
            m_chart_title_id1 = ChartTitleOrder.monitoringPoint;
            m_chart_title_id2 = ChartTitleOrder.serialNumber;
            m_chart_title_id3 = ChartTitleOrder.timeInterval;
        }

        public DataSeriesSettings(DateTime dtStartTime, DateTime dtEndTime, string strSampleRate, 
            string strSampleMode, string serialInformation, string strInstrumentNumber, string strLocation, 
            string strMasterLevel, string strMasterUnit, string strAltitude, string strAltitudeUnit)
        {
            FileContentErrorException readingError = new FileContentErrorException();
            m_barometricCompensationMethod = BarometricCompensationMethod.None;
            m_compensationStatusID = CompensationStatus.Uncompensated;
            m_downloadTime = DateTime.Now;
            m_startTime = dtStartTime;
            m_endTime = dtEndTime;
            m_sampleMode = strSampleMode;
            m_sampleRate = strSampleRate;
            // A space in the first seconds digit is replaced by '0', so a seconds field of a space
            // followed by 5 becomes 05, and characters after index 12 are dropped. A string
            // shorter than 10 characters throws here, outside the try below.
            if (m_sampleRate[9] == ' ')
            {
                m_sampleRate = m_sampleRate.Substring(0, 9) + "0"
                    + m_sampleRate.Substring(10, 3);
            }
            try
            {
                // check that sample rate is correct
                SetSampleRate(m_sampleRate);
            }
            catch (Exception ex)
            {
                // An all-zero rate throws CustomBLException, and its message is passed on. Format
                // or index errors from parsing get the generic sample-rate message instead.
                if(ex is CustomBLException)
                    readingError.PartOfError = ex.Message;
                else
                    readingError.PartOfError = AppStrings.fileContentErrorSampleRate;
                throw readingError;
            }
            m_instrumentNumber = strInstrumentNumber;
            m_serialInformation = serialInformation;
            m_location = strLocation;

            // Blank or whitespace-only fields fall back to 0 and m, so the altitude unit is never
            // empty when its first character is read below.
            if (strAltitude.Trim() == "")
                strAltitude = DEFAULTALTITUDE;
            if (strAltitudeUnit.Trim() == "")
                strAltitudeUnit = DEFAULTALTITUDEUNIT;
            if (strMasterLevel.Trim() == "")
                strMasterLevel = DEFAULTMASTERLEVEL;
            if (strMasterUnit.Trim() == "")
                strMasterUnit = DEFAULTMASTERLEVELUNIT;

            try
            {
                // Numbers are parsed with a dot as the decimal separator. A bad number makes
                // PartOfError name the field, for example Master Level=.
                m_master = new ValueUnit(Convert.ToDouble(strMasterLevel.Trim(), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter), strMasterUnit.Trim());
            }
            catch
            {
                readingError.PartOfError = "Master Level=";
                throw readingError;
            }
            // Altitude units are lower-cased and shortened by their first letter: Feet gives ft
            // and Meters gives m. Any other unit, such as cm, is kept lower-cased. The master unit
            // is only trimmed.
            strAltitudeUnit = strAltitudeUnit.Trim().ToLower();
            switch (strAltitudeUnit[0])
            {
                case 'f': strAltitudeUnit = "ft"; break;
                case 'm': strAltitudeUnit = "m"; break;
            }

            try
            {
                m_altitude = new ValueUnit(Convert.ToDouble(strAltitude.Trim(), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter), strAltitudeUnit.Trim());
            }
            catch
            {
                readingError.PartOfError = "Altitude=";
                throw readingError;
            }
            m_showIn3D = true;
            m_showLegend = true;
            m_firstRead = true;
            // Starts the GetNextTime walk at the start time.
            m_tempTime = m_startTime;
        }

        public ValueUnit Master
        {
            get
            {
                return m_master;
            }
            set
            {
                m_master = value;
            }
        }

        public ValueUnit Altitude
        {
            get
            {
                return m_altitude;
            }
            set
            {
                m_altitude = value;
            }
        }

        public DateTime DownloadTime
        {
            get
            {
                return m_downloadTime;
            }
            set
            {
                m_downloadTime = value;
            }
        }

        public DateTime StartTime
        {
            get
            {
                return m_startTime;
            }
            set
            {
                m_startTime = value;
            }
        }

        public DateTime EndTime
        {
            get
            {
                return m_endTime;
            }
            set
            {
                m_endTime = value;
            }
        }

        public string SampleMode
        {
            get
            {
                return m_sampleMode;
            }
            set
            {
                m_sampleMode = value;
            }
        }

        public string SampleRate
        {
            get
            {
                return m_sampleRate;
            }
            set
            {
                m_sampleRate = value;
                // The raw string is stored before parsing. If SetSampleRate throws, SampleRate
                // holds the new text while SampleRateValue and SampleRateUnit keep their old
                // values. The constructor's space-to-zero change is not applied here.
                SetSampleRate(m_sampleRate);
            }
        }

        public bool ShowIn3D
        {
            get
            {
                return m_showIn3D;
            }
            set
            {
                m_showIn3D = value;
            }
        }

        public bool ShowLegend
        {
            get
            {
                return m_showLegend;
            }
            set
            {
                m_showLegend = value;
            }
        }

        public ChartTitleOrder ChartTitleID1
        {
            get
            {
                return m_chart_title_id1;
            }
            set
            {
                m_chart_title_id1 = value;
            }
        }
        public ChartTitleOrder ChartTitleID2
        {
            get
            {
                return m_chart_title_id2;
            }
            set
            {
                m_chart_title_id2 = value;
            }
        }
        public ChartTitleOrder ChartTitleID3
        {
            get
            {
                return m_chart_title_id3;
            }
            set
            {
                m_chart_title_id3 = value;
            }
        }

        public string SerialInformation
        {
            get
            {
                return m_serialInformation;
            }
            set
            {
                m_serialInformation = value;
            }
        }
        public string InstrumentNumber
        {
            get
            {
                return m_instrumentNumber;
            }
            set
            {
                m_instrumentNumber = value;
            }
        }

        public string Location
        {
            get
            {
                return m_location;
            }
            set
            {
                m_location = value;
            }
        }

        /// <summary>
        /// Setting SampleRateValue or SampleRateUnit directly does not update SampleRate.
        /// </summary>
        public int SampleRateValue
        {
            get
            {
                return m_sampleRateValue;
            }
            set
            {
                m_sampleRateValue = value;
            }
        }

        public string SampleRateUnit
        {
            get
            {
                return m_sampleRateUnit;
            }
            set
            {
                m_sampleRateUnit = value;
            }
        }
        //PreProcess settings
        
        public CompensationStatus CompensationStatusID
        {
            get
            {
                return m_compensationStatusID;
            }
            set
            {
                m_compensationStatusID = value;
            }
        }

        public BarometricCompensationMethod BarometricCompensationMethod
        {
            get
            {
                return m_barometricCompensationMethod;
            }
            set
            {
                m_barometricCompensationMethod = value;
            }
        }

        //End of PreProcess settings


        private void SetSampleRate(string strSampleRate)
        {
            // The largest non-zero field wins and smaller ones are ignored, so days 00, hours 01
            // and minutes 30 give 1 and H, not 90 minutes. The units are D, H, M, S, and T for
            // tenths of a second; all zeros throws.
            if (strSampleRate.Substring(0, 2) != "00")
            {
                m_sampleRateValue = Convert.ToInt32(strSampleRate.Substring(0, 2), 10);
                m_sampleRateUnit = "D";
                return;
            }
            if (strSampleRate.Substring(3, 2) != "00")
            {
                m_sampleRateValue = Convert.ToInt32(strSampleRate.Substring(3, 2), 10);
                m_sampleRateUnit = "H";
                return;
            }
            if (strSampleRate.Substring(6, 2) != "00")
            {
                m_sampleRateValue = Convert.ToInt32(strSampleRate.Substring(6, 2), 10);
                m_sampleRateUnit = "M";
                return;
            }
            if (strSampleRate.Substring(9, 2) != "00")
            {
                m_sampleRateValue = Convert.ToInt32(strSampleRate.Substring(9, 2), 10);
                m_sampleRateUnit = "S";
                return;
            }
            if (strSampleRate.Substring(12, 1) != "0")
            {
                m_sampleRateValue = Convert.ToInt32(strSampleRate.Substring(12, 1), 10);
                m_sampleRateUnit = "T";
                return;
            }
            throw new CustomBLException( AppStrings.fileContentErrorSampleRate );
        }

        private DateTime AddTime(DateTime dataTime, int nGap)
        {
            // Adds value times nGap of the parsed unit: M with 15 and nGap 3 adds 45 minutes, and
            // T with 5 and nGap 2 adds 1 second. An unknown or unset unit leaves the time
            // unchanged.
            switch (m_sampleRateUnit)
            {
                case "D": dataTime = dataTime.AddDays((double)(m_sampleRateValue * nGap)); break;
                case "H": dataTime = dataTime.AddHours((double)(m_sampleRateValue * nGap)); break;
                case "M": dataTime = dataTime.AddMinutes((double)(m_sampleRateValue * nGap)); break;
                case "S": dataTime = dataTime.AddSeconds((double)(m_sampleRateValue * nGap)); break;
                case "T": dataTime = dataTime.AddSeconds((double)m_sampleRateValue * .1 * nGap); break;
            }			
            return dataTime;
        }

        public bool HasGap()
        {
            return SamplingMethodCollection.HasGap(m_sampleMode);
        }

        /// <summary>
        /// Start time plus memoryUsed sample intervals: a start of 10:00 at 15 M with memoryUsed 4
        /// gives 11:00. The GetNextTime state is untouched.
        /// </summary>
        public DateTime GetSmartFutureStartTime(int memoryUsed)
        {
            return AddTime(m_startTime, memoryUsed);
        }

        public DateTime GetNextTime(int nGap)
        {
            // The first call returns the start time whatever nGap is. Nothing resets m_firstRead,
            // so restarting the walk needs a new settings object, and changing StartTime after the
            // first call does not move it.
            if (m_firstRead)
            {
                m_firstRead = false;
                m_tempTime = m_startTime;
                return m_tempTime;
            }
            // Without gaps the step is always one interval, so at 15 M the calls return 10:00,
            // 10:15 and 10:30. With gaps, nGap 3 on the second call gives 10:45.
            if (!HasGap())
                nGap = 1;
            m_tempTime = AddTime(m_tempTime, nGap);
            return m_tempTime;
        }

        public void CheckTypeIdInSerialInformation(int typeId)
        {
            int typeIdInt;
            // Characters 13 and 14 hold the type ID, so SerialInformation must have at least 15
            // characters. If they do not parse as a number after trimming, typeId is written there
            // as two digits; for example, 7 becomes 07.
            bool convert = int.TryParse(this.SerialInformation.Substring(13, 2).Trim(), out typeIdInt);
            if (!convert)
            {
                string typeString = typeId.ToString("D2");
                this.SerialInformation = this.SerialInformation.Substring(0, 13)
                    + typeString + this.SerialInformation.Substring(15);
            }
        }

        /// <summary>
        /// Reports whether characters 13 and 14 parse as a number. Two spaces trim to an empty
        /// string and give false, while a space followed by 5 gives true.
        /// </summary>
        public bool CheckTypeIdInSerialInformation()
        {
            int typeIdInt;
            bool convert = int.TryParse(this.SerialInformation.Substring(13, 2).Trim(), out typeIdInt);
            if (!convert)
            {
                return false;
            }
            return true;
        }
    }
}
