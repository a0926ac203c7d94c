/*
 * Holds one monitoring location's settings. These cover its identity and project, whether it is a
 * barometer, which barometer or reference point it uses, casing and cable lengths, control limits,
 * step thresholds, and the settings handed to DiverField. Every constructor except the
 * parameterless one goes through SetUpLocation, which builds a new ValueUnit from each given
 * length, limit or threshold, except the calculated cable length. Two getters enforce rules on
 * read: a barometer location cannot have a barometer ID, and a reference location cannot have a
 * reference point ID. The unit-ID properties map stored ValueUnits to application unit IDs through
 * ApplicationUnitController.
 */
using System;
using System.Data;

namespace DiverOffice.BL
{
    public class Location
    {
        #region LocalVariables

        private int m_id;
        private int m_projectID;
        private int? m_baroLocationID;
        private string m_name;
        private bool m_isBaro;
        private ValueUnit m_topOfCasing;
        private ValueUnit m_cableLength;
        private ValueUnit m_calculated_cableLength;
        private bool m_use_calculated_cableLength;
        private decimal m_x;
        private decimal m_y;
        private decimal m_z;
        /// <summary>
        /// -1 marks a location or project not yet stored. The parameterless and name-only
        /// constructors use it for both IDs.
        /// </summary>
        private const int INVALIDLOCATIONID = -1;
        /// <summary>
        /// Returned by MaxLocationLength. The Name setter does not check it.
        /// </summary>
        private const int MAXLOCATIONLENGHT = 20;
        private LocationLoggerSettings m_loggerSettings;
        /// <summary>
        /// Option types are copied only by the copy constructor; other constructors leave them at
        /// 0.
        /// </summary>
        private int m_baroCompensationOptionType;
        private int m_QAQCOptionType;
        private int m_barometerQAQCOptionType;
        private ValueUnit m_upperControlLimit;
        private ValueUnit m_lowerControlLimit;
        private ControlLimitReferenceType m_controlLimitReference;
        private ValueUnit m_stepThreshold;
        private ValueUnit m_diverManualmeasurementDifference;
        private ValueUnit m_baroStepThreshold;
        private bool m_isReference;
        private int? m_referenceMonitoringPoindId;
        /// <summary>
        /// Taken once per instance and used by the unit-ID properties to map export unit names to
        /// unit IDs.
        /// </summary>
        private readonly ApplicationUnitController applicationUnitController = ApplicationUnitController.GetInstance();
        
        #endregion

        #region Constructors

        /// <summary>
        /// Leaves LoggerSettings and CalculatedCableLength null and the option types at 0. Unlike
        /// the name-only constructor, it uses TopOfCasing as the control-limit reference.
        /// </summary>
        public Location()
        {
            m_id = INVALIDLOCATIONID;
            m_projectID = INVALIDLOCATIONID;
            m_baroLocationID = null;
            Name = "";
            m_isBaro = false;
            m_topOfCasing = null;
            m_cableLength = null;
            m_x = 0;
            m_y = 0;
            m_z = 0;
            m_upperControlLimit = null;
            m_lowerControlLimit = null;
            m_controlLimitReference = ControlLimitReferenceType.TopOfCasing;
            m_stepThreshold = null;
            m_diverManualmeasurementDifference = null;
            m_baroStepThreshold = null;
            m_isReference = false;
            m_referenceMonitoringPoindId = null;
        }

        public Location(int id, int projectID, string name, int? baroLocationID, bool isBaro,
                        ValueUnit topOfCasing, ValueUnit cableLength, ValueUnit calculatedCableLength,
                        bool useCalculatedCableLength, LocationLoggerSettings loggerSettings,
                        ValueUnit upperControlLimit, ValueUnit lowerControlLimit, ControlLimitReferenceType controlLimitReference,
                        ValueUnit stepDetectionThreshold, ValueUnit diverManualmeasurementDifference, ValueUnit baroStepThreshold,
                        bool isReference, int? referenceMonitoringPointId)
        {
            // This constructor takes no coordinates, so they start at 0.
            SetUpLocation(id, projectID, name, baroLocationID, isBaro, topOfCasing, cableLength, calculatedCableLength, useCalculatedCableLength, 0, 0, 0, loggerSettings, 
                            upperControlLimit, lowerControlLimit, controlLimitReference, stepDetectionThreshold, diverManualmeasurementDifference,
                            baroStepThreshold, isReference, referenceMonitoringPointId);
        }

        /// <summary>
        /// A location with the settings handed to DiverField, as a point downloaded from DiverHUB
        /// is made; an empty time difference is none.
        /// </summary>
        public Location(int id, int projectID, string name, int? baroLocationID, bool isBaro,
                        ValueUnit topOfCasing, ValueUnit cableLength, ValueUnit calculatedCableLength,
                        bool useCalculatedCableLength, LocationLoggerSettings loggerSettings,
                        ValueUnit upperControlLimit, ValueUnit lowerControlLimit, int? diverFieldSequenceNumber,
                        string diverFieldActionDiver, string diverFieldInstructions, string diverFieldSampleMethod,
                        string diverFieldSampleRate, string diverFieldMaxProjectTimeAndDiverTimeDifference)
            : this(id, projectID, name, baroLocationID, isBaro, topOfCasing, cableLength, calculatedCableLength,
                   useCalculatedCableLength, loggerSettings, upperControlLimit, lowerControlLimit,
                   ControlLimitReferenceType.MeanSeaLevel, null, null, null, false, null)
        {
            // The chained constructor has already fixed the reference to MeanSeaLevel, with no
            // thresholds, no reference role and no reference point, before these DiverField values
            // are set.
            DiverFieldSequenceNumber = diverFieldSequenceNumber;
            DiverFieldActionDiver = diverFieldActionDiver;
            DiverFieldInstructions = diverFieldInstructions;
            DiverFieldSampleMethod = diverFieldSampleMethod;
            DiverFieldSampleRate = diverFieldSampleRate;
            // Parsed with the invariant culture, so "1.5" reads as 1.5 under any user culture. A
            // null or empty string leaves the property null; other non-numeric text throws
            // FormatException.
            if (!string.IsNullOrEmpty(diverFieldMaxProjectTimeAndDiverTimeDifference))
            {
                DiverFieldMaxProjectTimeAndDiverTimeDifference = double.Parse(diverFieldMaxProjectTimeAndDiverTimeDifference, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public Location(Location location)
        {
            // Reads the source through its getters, so a source that BaroLocationID or
            // ReferenceMonitoringPointId would reject makes this constructor throw as well.
            SetUpLocation(location.ID, location.ProjectID, location.Name, location.BaroLocationID, location.IsBaro,
                            location.TopOfCasing, location.CableLength, location.CalculatedCableLength,
                            location.UseCalculatedCableLength, location.m_x, location.m_y, location.m_z, location.LoggerSettings,
                            location.UpperControlLimit, location.LowerControlLimit, location.ControlLimitReferenceType,
                            location.StepDetectionThreshold, location.DiverManualmeasurementDifference, location.BaroStepTreshold,
                            location.IsReference, location.ReferenceMonitoringPointId);
            // Set after SetUpLocation, which has no parameters for the option types.
            m_baroCompensationOptionType = location.m_baroCompensationOptionType;
            m_QAQCOptionType = location.m_QAQCOptionType;
            m_barometerQAQCOptionType = location.m_barometerQAQCOptionType;
        }

        /// <summary>
        /// Creates an unsaved location with both IDs -1, new logger settings and MeanSeaLevel as
        /// the control-limit reference.
        /// </summary>
        public Location(string locationName, bool IsBaro)
        {
            SetUpLocation(INVALIDLOCATIONID, INVALIDLOCATIONID, locationName, null, IsBaro, null, null, null, false, 0, 0, 0, 
                          new LocationLoggerSettings(), null, null, ControlLimitReferenceType.MeanSeaLevel, null, null, null, false, null);
        }

        /// <summary>
        /// Set up all Class members.
        /// </summary>
        private void SetUpLocation(int id, int projectID, string name, int? baroLocationID, bool isBaro,
                                   ValueUnit topOfCasing, ValueUnit cableLength, ValueUnit calculatedCableLength, 
                                     bool useCalculatedCableLength, decimal mx, decimal my, decimal mz, 
                                        LocationLoggerSettings loggerSettings,
                                        ValueUnit upperControlLimit, ValueUnit lowerControlLimit, ControlLimitReferenceType controlLimitReference,
                                        ValueUnit stepDetectionThreshold, ValueUnit diverManualmeasurementDifference, ValueUnit baroStepThreshold,
                                        bool isReference, int? referenceMonitoringPointId)
        {
            m_id = id;
            m_projectID = projectID;
            Name = name;
            m_baroLocationID = baroLocationID;
            m_isBaro = isBaro;

            // Each non-null value is rebuilt with new ValueUnit(...) rather than stored by
            // reference; null stays null.
            if (topOfCasing != null)
            {
                m_topOfCasing = new ValueUnit(topOfCasing);
            }
            else
            {
                m_topOfCasing = null;
            }

            if (cableLength != null)
            {
                m_cableLength = new ValueUnit(cableLength);
            }
            else
            {
                m_cableLength = null;
            }

            m_x = mx;
            m_y = my;
            m_z = mz;
            m_loggerSettings = loggerSettings;
            
            // Order matters: the flag is set before CalculatedCableLength, whose setter clears it
            // when the value is null. Reversed, a null calculated length with the flag true would
            // leave the flag true. The calculated length itself is stored by reference, not
            // rebuilt.
            UseCalculatedCableLength = useCalculatedCableLength;
            CalculatedCableLength = calculatedCableLength;

            if (upperControlLimit != null)
            {
                m_upperControlLimit = new ValueUnit(upperControlLimit);
            }
            else
            {
                m_upperControlLimit = null;
            }

            if (lowerControlLimit != null)
            {
                m_lowerControlLimit = new ValueUnit(lowerControlLimit); ;
            }
            else
            {
                m_lowerControlLimit = null;
            }

            if (stepDetectionThreshold != null)
            {
                m_stepThreshold =  new ValueUnit(stepDetectionThreshold); ;
            }
            else
            {
                m_stepThreshold = null;
            }

            if (diverManualmeasurementDifference != null)
            {
                m_diverManualmeasurementDifference =  new ValueUnit(diverManualmeasurementDifference); ;
            }
            else
            {
                m_diverManualmeasurementDifference = null;
            }

            if (baroStepThreshold != null)
            {
                m_baroStepThreshold = new ValueUnit(baroStepThreshold);
            }
            else
            {
                m_baroStepThreshold = null;
            }

            m_controlLimitReference = controlLimitReference;
            m_isReference = isReference;
            m_referenceMonitoringPoindId = referenceMonitoringPointId;
        }
        #endregion

        #region Properties

        public static int MaxLocationLength
        {
            get { return MAXLOCATIONLENGHT; }
        }

        public int ID
        {
            set { m_id = value; }
            get { return m_id; }
        }

        public LocationLoggerSettings LoggerSettings
        {
            get { return m_loggerSettings; }
            set { m_loggerSettings = value; }
        }

        public string Name
        {
            set 
            {
                // Names are stored lower-cased and trimmed, so " Well A " becomes "well a". A null
                // value throws NullReferenceException.
                m_name = value.ToLower().Trim(); 
            }
            get { return m_name; }
        }

        public bool IsBaro
        {
            set { m_isBaro = value; }
            get { return m_isBaro; }
        }

        public int ProjectID
        {
            set { m_projectID = value; }
            get { return m_projectID; }
        }

        public int? BaroLocationID
        {
            set { m_baroLocationID = value; }

            get
            {
                // A barometer location must not point to another barometer. The setter allows that
                // state, but reading the property in it throws a plain Exception.
                if (m_isBaro && m_baroLocationID.HasValue)
                {
                    throw new Exception();
                }
                return m_baroLocationID; 
            }
        }
     
        public ValueUnit TopOfCasing
        {
            set { m_topOfCasing = value; }
            get { return m_topOfCasing; }
        }

        public ValueUnit CableLength
        {
            set { m_cableLength = value; }
            get { return m_cableLength; }
        }

        /// <summary>
        /// The cable length to use is the calculated one only when the flag is on and a calculated
        /// value exists. For example, the flag true with a null calculated length falls back to
        /// CableLength.
        /// </summary>
        public ValueUnit TheCableLength
        {
            get
            {
                if (UseCalculatedCableLength && CalculatedCableLength != null)
                {
                    return CalculatedCableLength;
                }
                return CableLength;
            }
        }

        public ValueUnit CalculatedCableLength
        {
            get { return m_calculated_cableLength; }
            set
            {
                // Setting null also turns the flag off, so a missing calculated length cannot be
                // left flagged for use.
                if (value == null)
                {
                    UseCalculatedCableLength = false;
                }
                m_calculated_cableLength = value;
            }
        }

        public bool UseCalculatedCableLength
        {
            get { return m_use_calculated_cableLength; }
            set
            {
                m_use_calculated_cableLength = value;
            }
        }

        public int? LengthUnitID
        {
            get
            {
                // Takes the unit from the first set value, in the order top of casing, cable
                // length, calculated length. Returns null when none of them is set.
                if (TopOfCasing != null)
                {
                    return applicationUnitController.LengthUnits.GetApplicationUnit(TopOfCasing.ExportUnit).UnitID;
                }
                if (CableLength != null)
                {
                    return applicationUnitController.LengthUnits.GetApplicationUnit(CableLength.ExportUnit).UnitID;
                }
                if (CalculatedCableLength != null)
                {
                    return applicationUnitController.LengthUnits.GetApplicationUnit(CalculatedCableLength.ExportUnit).UnitID;
                }
                return null;
            }
        }

        public int? PressureUnitID
        {

            get
            {
                // Only barometer locations report a pressure unit, taken from the upper limit or
                // else the lower one. Other locations always return null.
                if (IsBaro)
                {
                    if (UpperControlLimit != null)
                    {
                        return applicationUnitController.DiverPressureUnits.GetApplicationUnit(UpperControlLimit.ExportUnit).UnitID;
                    }
                    if (LowerControlLimit != null)
                    {
                        return applicationUnitController.DiverPressureUnits.GetApplicationUnit(LowerControlLimit.ExportUnit).UnitID;
                    }
            }
                return null;
            }
        }

        public int BaroCompensationOptionType
        {
            get { return m_baroCompensationOptionType; }
            set { m_baroCompensationOptionType = value; }
        }

        public int QAQCOptionType
        {
            get { return m_QAQCOptionType; }
            set { m_QAQCOptionType = value; }
        }

        public int BarometerQAQCOptionType
        {
            get { return m_barometerQAQCOptionType; }
            set { m_barometerQAQCOptionType = value; }
        }

        public ValueUnit UpperControlLimit
        {
            get { return m_upperControlLimit; }
            set { m_upperControlLimit = value; }
        }

        public ValueUnit LowerControlLimit
        {
            get { return m_lowerControlLimit; }
            set { m_lowerControlLimit = value; }
        }

        public ControlLimitReferenceType ControlLimitReferenceType
        {
            get { return m_controlLimitReference; }
            set { m_controlLimitReference = value; }
        }

        public ValueUnit StepDetectionThreshold
        {
            get { return m_stepThreshold; }
            set { m_stepThreshold = value; }
        }


        public int? ThresholdUnitID
        {
            get
            {
                if (StepDetectionThreshold != null)
                {
                    // Step-threshold units are looked up in the Velocity unit list, not the length
                    // list.
                    return applicationUnitController.Velocity.GetApplicationUnit(StepDetectionThreshold.ExportUnit).UnitID;
                }
                return null;
            }
        }

        public ValueUnit DiverManualmeasurementDifference
        {
            get { return m_diverManualmeasurementDifference; }
            set { m_diverManualmeasurementDifference = value; }
        }

        public ValueUnit BaroStepTreshold
        {
            get { return m_baroStepThreshold; }
            set { m_baroStepThreshold = value; }
        }

        public int? BarometricThresholdUnitID
        {
            get
            {
                if (BaroStepTreshold != null)
                {
                    // Barometric step-threshold units are looked up in the PressureTimeUnits list.
                    return applicationUnitController.PressureTimeUnits.GetApplicationUnit(BaroStepTreshold.ExportUnit).UnitID;
                }
                return null;
            }
        }

        public  bool IsReference
        {
            get { return m_isReference; }
            set { m_isReference = value; }
        }

        public int? ReferenceMonitoringPointId
        {
            get
            {
                // A reference location must not have a reference point of its own. Reading that
                // combination throws a plain Exception.
                if (m_isReference && m_referenceMonitoringPoindId.HasValue)
                {
                    throw new Exception();
                }
                return m_referenceMonitoringPoindId;
            }
            set 
            { 
                m_referenceMonitoringPoindId = value; 
            }
        }

        // Settings handed to DiverField with the location.
        public int? DiverFieldLengthUnitID { get; set; }

        public int? DiverFieldSequenceNumber { get; set; }

        public string DiverFieldActionDiver { get; set; } = string.Empty;

        public string DiverFieldSampleMethod { get; set; }

        public string DiverFieldSampleRate { get; set; }

        public string DiverFieldInstructions { get; set; } = string.Empty;

        public ValueUnit DiverFieldMaxManualMeasurementAndDiverDifference { get; set; }

        /// <summary>
        /// Among the constructors, only the DiverField one sets this, by parsing text. It is null
        /// when no difference was given.
        /// </summary>
        public double? DiverFieldMaxProjectTimeAndDiverTimeDifference { get; set; }

        /// <summary>
        /// What DiverField is asked to do with the Diver at the location: short_name is stored as
        /// DiverFieldActionDiver, gui_name shown. The first, empty item asks for nothing.
        /// </summary>
        public DataTable DiverFieldActionItems
        {
            get
            {
                // A new table is built on each read, so changes to the returned table are not
                // kept. It holds the empty row plus READ, RSTA and STOP.
                DataTable items = new DataTable();
                items.Columns.Add("short_name", typeof(string));
                items.Columns.Add("gui_name", typeof(string));
                items.Rows.Add(string.Empty, string.Empty);
                items.Rows.Add("READ", "Read out");
                items.Rows.Add("RSTA", "Read out and restart");
                items.Rows.Add("STOP", "Read out and stop");
                return items;
            }
        }

        #endregion
    }
}
