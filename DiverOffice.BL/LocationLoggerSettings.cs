/*
 * Holds the settings of one logger at a location, next to values read back from the logger itself.
 * The parameterless constructor leaves every property at its default but sets the settings ID to
 * -1. The first full constructor fills the stored settings and leaves the ID at 0 and the status
 * at Unknown. The second full constructor chains to the first and then adds the logger's reported
 * values. Properties only store and return values, with no checks or conversions.
 */
using System;
using DiverOffice.BL;

namespace DiverOffice.BL
{
    public class LocationLoggerSettings
    {

        #region properties

        /// <summary>
        /// Backing field for LoggerSettingsID. It holds -1 after the parameterless constructor but
        /// 0 after either full constructor, because neither of them chains to the parameterless
        /// one.
        /// </summary>
        private int m_location_logger_settingsID;
        public int LoggerSettingsID
        {
            get { return m_location_logger_settingsID; }
            set { m_location_logger_settingsID = value; }
        }

        private string m_serialNumber;
        public string SerialNumber
        {
            get { return m_serialNumber; }
            set { m_serialNumber = value; }
        }

        /// <summary>
        /// A plain integer code with no mapping or range check in this class.
        /// </summary>
        private int m_loggerType;
        public int LoggerType
        {
            get { return m_loggerType; }
            set { m_loggerType = value; }
        }


        /// <summary>
        /// Set last in the first full constructor, where it is also the last parameter.
        /// </summary>
        private int m_capacity;
        public int Capacity
        {
            get { return m_capacity; }
            set { m_capacity = value; }
        }

        private int m_loggerId;
        public int LoggerId
        {
            get { return m_loggerId; }
            set { m_loggerId = value; }
        }


        private int m_locationID;
        public int LocationId
        {
            get { return m_locationID; }
            set { m_locationID = value; }
        }


        private DateTime m_startTime;
        public DateTime StartTime
        {
            get { return m_startTime; }
            set { m_startTime = value; }
        }


        /// <summary>
        /// Kept as text, so nothing here parses or checks the rate.
        /// </summary>
        private string m_sampleRate;
        public string SampleRate
        {
            get { return m_sampleRate; }
            set { m_sampleRate = value; }
        }


        private string m_sampleMethod;
        public string SampleMethod
        {
            get { return m_sampleMethod;}
            set { m_sampleMethod = value; }
        }


        /// <summary>
        /// Altitude, pressure range and conductivity range each keep the number and its unit in
        /// separate properties. Nothing here keeps a pair consistent or converts between units.
        /// </summary>
        private int m_altitudeValue;
        public int AltitudeValue
        {
            get { return m_altitudeValue; }
            set { m_altitudeValue = value; }
        }


        private string m_altitudeUnit;
        public string AltitudeUnit
        {
            get { return m_altitudeUnit; }
            set { m_altitudeUnit = value; }
        }


        /// <summary>
        /// A double, unlike AltitudeValue, which is a whole number.
        /// </summary>
        private double m_pressureRangeValue;
        public double PressureRangeValue
        {
            get { return m_pressureRangeValue; }
            set { m_pressureRangeValue = value; }
        }


        private string m_pressureRangeUnit;
        public string PressureRangeUnit
        {
            get { return m_pressureRangeUnit; }
            set { m_pressureRangeUnit = value; }
        }


        private double m_conductivityRangeValue;
        public double ConductivityRangeValue
        {
            get { return m_conductivityRangeValue; }
            set { m_conductivityRangeValue = value; }
        }


        private string m_conductivityRangeUnit;
        public string ConductivityRangeUnit
        {
            get { return m_conductivityRangeUnit; }
            set { m_conductivityRangeUnit = value; }
        }


        private string m_conductivityType;
        public string ConductivityType
        {
            get { return m_conductivityType; }
            set { m_conductivityType = value; }
        }


        private string m_firmwareVersion;
        public string FirmwareVersion
        {
            get { return m_firmwareVersion; }
            set { m_firmwareVersion = value; }
        }


        /// <summary>
        /// Unlike DateTimeLastDataDownload, this is set by both full constructors. It stays
        /// DateTime.MinValue only after the parameterless constructor.
        /// </summary>
        private DateTime m_dateTimeLastUpdate;
        public DateTime DateTimeLastUpdate
        {
            get { return m_dateTimeLastUpdate; }
            set { m_dateTimeLastUpdate = value; }
        }

        /// <summary>
        /// Status, samples taken and last download are not stored with the settings; the status stays
        /// Unknown until a caller sets it.
        /// </summary>
        public LoggerStatus Status { get; set; } = LoggerStatus.Unknown;

        /// <summary>
        /// Stays 0 unless set by the second full constructor or a caller.
        /// </summary>
        public int SamplesTaken { get; set; }

        /// <summary>
        /// Stays DateTime.MinValue unless set by the second full constructor or a caller.
        /// </summary>
        public DateTime DateTimeLastDataDownload { get; set; }

        /// <summary>
        /// Read from the logger with the settings and, like the status, not stored.
        /// </summary>
        public int BatteryLeft { get; set; }

        public string InstrumentNumber { get; set; }

        /// <summary>
        /// No constructor sets this, so it stays null until a caller assigns it.
        /// </summary>
        public string SerialInformation { get; set; }

        /// <summary>
        /// Holds the array reference as given, so later changes to the caller's array show through
        /// here.
        /// </summary>
        public byte[] DatFileHeader { get; set; }


        #endregion properties

        #region constructors
        /// <summary>
        /// Used when the object is filled property by property. It marks the ID with -1 and leaves
        /// the other fields at their defaults: null strings, zero numbers, DateTime.MinValue and
        /// Unknown status.
        /// </summary>
        public LocationLoggerSettings()
        {
            m_location_logger_settingsID = -1;
        }

        /// <summary>
        /// Parameter order differs from the property order; for example, capacity comes last.
        /// Callers must match it by position.
        /// </summary>
        public LocationLoggerSettings(string serialNumber, int loggerType,  int locationID, int loggerId, 
            DateTime startTime, string sampleRate, string sampleMethod,
            int altitudeValue, string altitudeUnit, double pressureRangeValue,
            string pressureRangeUnit, double conductivityRangeValue, string conductivityRangeUnit, 
            string conductivityType, string firmwareVersion, DateTime dateTimeLastUpdate, int capacity)
        {
            // Each assignment goes through a setter that only stores the value, so their order has
            // no effect.
            this.SerialNumber = serialNumber;
            this.LoggerType = loggerType;
            this.LocationId = locationID;
            this.LoggerId = loggerId;
            this.StartTime = startTime;
            this.SampleRate = sampleRate;
            this.SampleMethod = sampleMethod;
            this.AltitudeUnit = altitudeUnit;
            this.AltitudeValue = altitudeValue;
            this.PressureRangeUnit = pressureRangeUnit;
            this.PressureRangeValue = pressureRangeValue;
            this.ConductivityRangeUnit = conductivityRangeUnit;
            this.ConductivityRangeValue = conductivityRangeValue;
            this.ConductivityType = conductivityType;
            this.FirmwareVersion = firmwareVersion;
            this.DateTimeLastUpdate = dateTimeLastUpdate;
            this.Capacity = capacity;

        }

        /// <summary>
        /// The stored settings with what the logger reported beside them.
        /// </summary>
        public LocationLoggerSettings(string serialNumber, int loggerType, int locationID, int loggerId,
            DateTime startTime, string sampleRate, string sampleMethod,
            int altitudeValue, string altitudeUnit, double pressureRangeValue,
            string pressureRangeUnit, double conductivityRangeValue, string conductivityRangeUnit,
            string conductivityType, string firmwareVersion, DateTime dateTimeLastUpdate, DateTime dateTimeLastDataDownload,
            int capacity, LoggerStatus status, int samplesTaken, int batteryLeft, string instrumentNumber, byte[] datFileHeader)
            : this(serialNumber, loggerType, locationID, loggerId, startTime, sampleRate, sampleMethod, altitudeValue, altitudeUnit,
                pressureRangeValue, pressureRangeUnit, conductivityRangeValue, conductivityRangeUnit, conductivityType,
                firmwareVersion, dateTimeLastUpdate, capacity)
        {
            // Runs after the chained constructor, so the stored settings are already filled. The
            // status given here replaces the Unknown default.
            DateTimeLastDataDownload = dateTimeLastDataDownload;
            Status = status;
            SamplesTaken = samplesTaken;
            BatteryLeft = batteryLeft;
            InstrumentNumber = instrumentNumber;
            DatFileHeader = datFileHeader;
        }

        #endregion constructors

    }
}
