/*
 * Holds one logger data series: its parameter list, settings, location and fixed logger
 * information, plus a database ID and a flag that marks a QAQC null series. The three constructors
 * differ only in that flag and in where the parts come from. The copy constructor rebuilds the
 * settings and logger information from the source's values instead of sharing them.
 * HasUserSelectedPressure asks the parameter list which kind of pressure it holds.
 */
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;
using DiverOffice.DB;

namespace DiverOffice.BL
{
    public class DataSeries
    {
        private LoggerParameterCollection m_loggerParameterCollection;
        private int m_dataSeriesID;
        private DataSeriesSettings m_settings;
        private Location m_location;
        private LoggerUnchangeableInformation m_loggerBasic;
        /// <summary>
        /// Set only by the constructors; QAQCNullDataSeries exposes it read-only.
        /// </summary>
        private bool m_QAQCNullDataSeries;

        /// <summary>
        /// Constructor
        /// </summary>
        public DataSeries()
        {
            m_loggerParameterCollection = new LoggerParameterCollection();
            m_settings = new DataSeriesSettings();
            m_location = new Location();
            m_loggerBasic = new LoggerUnchangeableInformation();
        }

        /// <summary>
        /// Marks the series as a QAQC null series; every other field starts as in the parameterless
        /// constructor.
        /// </summary>
        public DataSeries(bool QAQC)
        {
            m_QAQCNullDataSeries = true;
            m_loggerParameterCollection = new LoggerParameterCollection();
            m_settings = new DataSeriesSettings();
            m_location = new Location();
            m_loggerBasic = new LoggerUnchangeableInformation();
        }

        /// <summary>
        /// Constructor, create a deep copy object
        /// </summary>
        public DataSeries(DataSeries dataSeries)
        {
            m_QAQCNullDataSeries = dataSeries.QAQCNullDataSeries;
            // A new collection is filled item by item, so adding to or removing from either
            // series' list later leaves the other list as it was.
            m_loggerParameterCollection = new LoggerParameterCollection();
            foreach (LoggerParameter lp in dataSeries.ParameterList)
            {
                m_loggerParameterCollection.Add(lp);
            }
            // Settings go through the parsing constructor, so sample rate, master level and
            // altitude are validated again and can throw FileContentErrorException. DownloadTime
            // becomes the time of copying, compensation status and method reset to Uncompensated
            // and None, and chart title choices and display flags are not carried over.
            m_settings = new DataSeriesSettings(dataSeries.Settings.StartTime, dataSeries.Settings.EndTime,
                dataSeries.Settings.SampleRate, dataSeries.Settings.SampleMode, dataSeries.Settings.SerialInformation,
                dataSeries.Settings.InstrumentNumber, dataSeries.Settings.Location,
                dataSeries.Settings.Master.Value.ToString(),
                dataSeries.Settings.Master.ExportUnit,
                dataSeries.Settings.Altitude.Value.ToString(),
                dataSeries.Settings.Altitude.ExportUnit);
            m_location = new Location(dataSeries.LocationInformation);
            // LoggerBasic is rebuilt from the serial information string rather than taken from the
            // source's LoggerBasic. DataSeriesID is not copied and stays 0.
            m_loggerBasic = new LoggerUnchangeableInformation(dataSeries.Settings.SerialInformation);
        }

        public LoggerParameterCollection ParameterList
        {
            get
            {
                return m_loggerParameterCollection;
            }
            set
            {
                m_loggerParameterCollection = value;
            }
        }

        public int DataSeriesID
        {
            get
            {
                return m_dataSeriesID;
            }
            set
            {
                m_dataSeriesID = value;
            }
        }

        public LoggerUnchangeableInformation LoggerBasic
        {
            get
            {
                return m_loggerBasic;
            }
            set
            {
                m_loggerBasic = value;
            }
        }

        public Location LocationInformation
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

        public DataSeriesSettings Settings
        {
            get
            {
                return m_settings;
            }
            set
            {
                m_settings = value;
            }
        }

        /// <summary>
        /// True when uncompensated is true and the list has a pressure parameter, or when it is
        /// false and the list has a compensated pressure parameter.
        /// </summary>
        public bool HasUserSelectedPressure(bool uncompensated)
        {
            if (uncompensated)
                return ParameterList.HasPressureParameter();
            else
                return ParameterList.HasCompensatedPressureParameter();
        }

        public bool QAQCNullDataSeries
        {
            get
            {
                return m_QAQCNullDataSeries;
            }
        }
    }
}
