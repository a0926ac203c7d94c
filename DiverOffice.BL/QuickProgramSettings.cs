/*
 * Holds one quick-program setup for a diver. The constructor fills in defaults: a 24-hour
 * fixed-method sample rate, time synchronization on, monitoring-point names taken from a file, a
 * start at noon tomorrow, and a barometric pressure of 1000 in the current diver pressure unit.
 * Every other member is a plain get/set property with no checks. Alongside the settings it carries
 * per-diver result fields: serial number, part number, monitoring point, status text, synchronized
 * time text, actual pressure with its time, and latest CSV. Status starts as
 * QuickProgramSettingsStatus.Unfinished.
 */
using System;

namespace DiverOffice.BL
{
    public class QuickProgramSettings
    {     
        /// <summary>
        /// Init overwrites this value, so a new object starts at tomorrow noon rather than at this
        /// moment plus one day.
        /// </summary>
        private DateTime m_futureStartTime = DateTime.Now.AddDays(1);
        private int m_sampleMethodRate;
        private LoggerSampleRateUnit m_sampleMethodRateUint;
        private string m_sampleMethodValue;
        private string m_sampleMethodRateUnitGuiName = string.Empty;
        private bool m_syncDiverTime;
        private QuickProgramSettingsMPType m_inputMPType;
        private double m_barometricPressureValue;
        private ApplicationUnit m_barometricPressureUnit;

        /// <summary>
        /// Shown as "-" until a synchronization time string is stored.
        /// </summary>
        private string m_synchronizedDateTime = "-";
        private string m_serialNumber = string.Empty;
        private string m_diverPartNo = string.Empty;         
        private string m_monitoringPoint = string.Empty;
        private string m_status = QuickProgramSettingsStatus.Unfinished;

        public const double CONVERAGEFACTOR = 2.000;

        ValueUnit m_actualPressure;
        DateTime m_acutalPressureDateTime;
        private string m_latestCSV = string.Empty;



        public QuickProgramSettings()
        {
            Init();  
        }

        /// <summary>
        /// Sets every default except the string fields, which keep their initializers.
        /// ApplicationUnitController must already be usable when the constructor runs.
        /// </summary>
        private void Init()
        {
            m_sampleMethodRate = 24;
            m_sampleMethodRateUint = LoggerSampleRateUnit.Hour;
            // The fixed method symbol is "T", so SamplingMethodCollection.IsFixedSampleMethod
            // accepts this default.
            m_sampleMethodValue = SamplingMethodCollection.FixedSampleMethodSymbol;
            m_syncDiverTime = true;
            m_inputMPType = QuickProgramSettingsMPType.File;
            int year = DateTime.Now.Year;
            int month = DateTime.Now.Month;
            int day = DateTime.Now.Day;
            // This is today at 12:00; the next line moves it one day on. For example, a call at
            // 09:30 on the 5th gives 12:00 on the 6th.
            DateTime tomorrowNoon = new DateTime(year, month, day, 12, 0, 0);          
            m_futureStartTime = tomorrowNoon.AddDays(1);            
            m_barometricPressureValue = 1000;
            // Takes the diver pressure unit current at construction; later unit changes in
            // ApplicationUnitController do not update this field.
            m_barometricPressureUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.DiverPressureUnit;
        }

        public int SampleMethodRate
        {
            get { return m_sampleMethodRate; }
            set { m_sampleMethodRate = value; }
        }

        public LoggerSampleRateUnit SampleMethodRateUnit
        {
            get { return m_sampleMethodRateUint; }
            set { m_sampleMethodRateUint = value; }
        }

        public string SampleMethodValue
        {
            get { return m_sampleMethodValue; }
            set { m_sampleMethodValue = value; }
        }

        public bool SyncDiverTime
        {
            get { return m_syncDiverTime; }
            set { m_syncDiverTime = value; }
        }

        public QuickProgramSettingsMPType InputMonitoringPointNameType
        {
            get { return m_inputMPType; }
            set { m_inputMPType = value; }
        }

        public double BarometricPressureValue
        {
            get { return m_barometricPressureValue; }
            set { m_barometricPressureValue = value; }
        }

        public ApplicationUnit BarometricPressureUnit
        {
            get { return m_barometricPressureUnit; }
            set { m_barometricPressureUnit = value; }
        }

        /// <summary>
        /// Builds a new ValueUnit on each read. It pairs the stored value with the ExportName of
        /// the diver pressure unit current at read time, not with BarometricPressureUnit.
        /// </summary>
        public ValueUnit BarometricPressure
        {
            get 
            { 
                ApplicationUnit unit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.DiverPressureUnit;
                return new ValueUnit(this.BarometricPressureValue, unit.ExportName);
            }
        }

        public DateTime FutureStartDateTime
        {
            get { return m_futureStartTime; }
            set { m_futureStartTime = value; }
        }

        public string SerialNumber
        {
            get { return m_serialNumber; }
            set { m_serialNumber = value; }
        }

        public string DiverPartNo
        {
            get { return m_diverPartNo; }
            set { m_diverPartNo = value; }
        }

        public ValueUnit ActualPressure
        {
            get { return m_actualPressure; }
            set { m_actualPressure = value; }
        }

        public DateTime ActualDateTime
        {
            get { return m_acutalPressureDateTime; }
            set { m_acutalPressureDateTime = value; }
        }

        public string MonitoringPoint
        {
            get { return m_monitoringPoint; }
            set { m_monitoringPoint = value; }
        }

        public string Status
        {
            get { return m_status; }
            set { m_status = value; }
        }

        public string SynchronizedDateTime
        {
            get { return m_synchronizedDateTime; }
            set { m_synchronizedDateTime = value; }
        }

        public string SampleMethodRateUnitGuiName
        {
            get { return m_sampleMethodRateUnitGuiName; }
            set { m_sampleMethodRateUnitGuiName = value; }
        }

        public string LatestCSV
        {
            get { return m_latestCSV; }
            set { m_latestCSV = value; }
        }
    }
}
