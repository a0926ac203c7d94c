using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DiverOffice.DB;

namespace DiverOffice.BL
{
    /// <summary>
    /// Singleton over the Locations table: the locations (monitoring points) of one project, kept
    /// in a list that LoadLocationList fills, with their logger settings and baro compensation
    /// options. Values are held in the units whose IDs the location row stores.
    /// </summary>
    public class LocationController
    {
        private static LocationController m_locationController;
        private readonly IDataDB db;
        private readonly ApplicationUnitController applicationUnitController = ApplicationUnitController.GetInstance();
        private List<Location> m_locations = new List<Location>();
        private int m_projectID = -1;

        private LocationController()
        {
            db = DataDBController.GetInstance().IDataDB;
        }

        #region Instance

        /// <summary>
        /// The controller, with the locations of the loaded project.
        /// </summary>
        public static LocationController GetInstance()
        {
            if (m_locationController == null)
            {
                m_locationController = new LocationController();
                // Set before the project controller is asked, as a new project controller loads
                // its project's locations through this instance.
                int projectID = ProjectController.Instance.GetCurrentProjectID();
                if (m_locationController.m_projectID != projectID)
                {
                    m_locationController.LoadLocationList(projectID);
                }
            }
            return m_locationController;
        }

        public static void DisposeInstanceIfExists()
        {
            m_locationController = null;
        }

        #endregion

        /// <summary>
        /// The locations of the loaded project.
        /// </summary>
        public List<Location> AllLocations
        {
            get { return m_locations; }
        }

        /// <summary>
        /// Reads the locations of the project, sorted by name.
        /// </summary>
        public void LoadLocationList(int projectID)
        {
            m_projectID = projectID;
            DataTable locationTable = new DataTable();
            db.GetLocationList(projectID, locationTable);
            m_locations = locationTable.Rows.Cast<DataRow>().Select(row => CreateLocation(row)).ToList();
        }

        public IEnumerable<string> GetLocationsName()
        {
            return m_locations.Select(location => location.Name).ToList();
        }

        /// <summary>
        /// The location with that ID, read again from the database; null when there is none.
        /// </summary>
        public Location GetLocation(int locationID)
        {
            LoadLocationList(m_projectID);
            return m_locations.FirstOrDefault(location => location.ID == locationID) ?? GetLocationOfOtherProject(locationID);
        }

        /// <summary>
        /// The location of the loaded project with that name (names are kept in lower case); null
        /// when there is none.
        /// </summary>
        public Location GetExistingLocation(string locationName)
        {
            string name = locationName.ToLower().Trim();
            return m_locations.FirstOrDefault(location => location.Name == name);
        }

        public bool DoesLocationNameExist(string locationName)
        {
            int locationID;
            return db.DoesLocationExist(m_projectID, locationName.ToLower().Trim(), out locationID);
        }

        /// <summary>
        /// Stores the location in the loaded project and returns it with its new ID; null when the
        /// database refuses it.
        /// </summary>
        public Location AddNewLocation(Location location)
        {
            int locationID;
            bool isBaro = location.IsBaro;
            if (!db.AddLocation(out locationID, m_projectID, location.Name, isBaro,
                isBaro ? null : location.BaroLocationID, location.LengthUnitID,
                ToDecimal(location.TopOfCasing), ToDecimal(location.CableLength),
                ToDecimal(location.UpperControlLimit), ToDecimal(location.LowerControlLimit),
                (int)location.ControlLimitReferenceType, ToDecimal(location.StepDetectionThreshold), location.ThresholdUnitID,
                ToDecimal(location.DiverManualmeasurementDifference), ToDecimal(location.BaroStepTreshold),
                location.BarometricThresholdUnitID, location.PressureUnitID,
                location.IsReference, location.IsReference ? null : location.ReferenceMonitoringPointId))
            {
                return null;
            }
            LoadLocationList(m_projectID);
            return m_locations.FirstOrDefault(l => l.ID == locationID);
        }

        /// <summary>
        /// Writes every property of the location back to its row.
        /// </summary>
        public void ModifyLocation(Location location)
        {
            bool isBaro = location.IsBaro;
            db.UpdateLocationProperty(location.ID, isBaro, isBaro ? null : location.BaroLocationID, location.LengthUnitID,
                ToDecimal(location.TopOfCasing), ToDecimal(location.CableLength), ToDecimal(location.CalculatedCableLength),
                location.UseCalculatedCableLength, ToDecimal(location.UpperControlLimit), ToDecimal(location.LowerControlLimit),
                (int)location.ControlLimitReferenceType, ToDecimal(location.StepDetectionThreshold), location.ThresholdUnitID,
                ToDecimal(location.DiverManualmeasurementDifference), ToDecimal(location.BaroStepTreshold),
                location.BarometricThresholdUnitID, location.PressureUnitID,
                location.IsReference, location.IsReference ? null : location.ReferenceMonitoringPointId);
            LoadLocationList(m_projectID);
        }

        /// <summary>
        /// The stored gravity and density options of the location; null when it has none.
        /// </summary>
        public BaroCompenstionOption GetBaroCompensationOptions(int locationID)
        {
            DataTable dataTable = new DataTable();
            if (!db.GetBaroCompensationOptions(locationID, dataTable) || dataTable.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dataTable.Rows[0];
            BaroCompenstionOption option = new BaroCompenstionOption(locationID, m_projectID);
            option.IsNew = false;
            option.GravityType = (GravityType)Convert.ToInt32(row["gravitytype"]);
            option.GravityUnit = applicationUnitController.GravityUnits.GetApplicationUnit(Convert.ToInt32(row["gravity_unit_id"]));
            option.GravityValue = Convert.ToDouble(row["gravity_value"]);
            option.LatitudeUnit = applicationUnitController.LatitudeUnits.GetApplicationUnit(Convert.ToInt32(row["latitude_unit_id"]));
            option.LatitudeValue = Convert.ToDouble(row["latitude_value"]);
            option.AltitudeUnit = applicationUnitController.AltitudeUnits.GetApplicationUnit(Convert.ToInt32(row["altitude_unit_id"]));
            option.AltitudeValue = Convert.ToDouble(row["altitude_value"]);
            option.DensityType = (DensityType)Convert.ToInt32(row["densitytype"]);
            option.TDSUnit = applicationUnitController.TDSUnits.GetApplicationUnit(Convert.ToInt32(row["tds_unit_id"]));
            option.TDSValue = Convert.ToDouble(row["tds_value"]);
            return option;
        }

        /// <summary>
        /// Creates the settings of the logger on the location, or overwrites the stored ones when
        /// they come from a download or are not older than the stored ones.
        /// </summary>
        public void UpdateLocationLoggerSettings(LocationLoggerSettings settings, bool downloadNewData)
        {
            DataTable stored = db.GetLocationLoggerSettingsByLocation(settings.LocationId);
            if (stored == null || stored.Rows.Count == 0)
            {
                settings.LoggerSettingsID = db.CreateLocationLoggerSettings(settings.LocationId, settings.LoggerId, settings.StartTime,
                    settings.SampleMethod, settings.SampleRate, settings.AltitudeValue, settings.AltitudeUnit,
                    settings.PressureRangeValue, settings.PressureRangeUnit, settings.ConductivityRangeValue,
                    settings.ConductivityRangeUnit, settings.ConductivityType, settings.FirmwareVersion,
                    settings.DateTimeLastUpdate, settings.Capacity);
            }
            else if (downloadNewData || settings.DateTimeLastUpdate >= Convert.ToDateTime(stored.Rows[0]["date_time_last_update"]))
            {
                db.UpdateLocationLoggerSettings(settings.LocationId, settings.LoggerId, settings.StartTime,
                    settings.SampleMethod, settings.SampleRate, settings.AltitudeValue, settings.AltitudeUnit,
                    settings.PressureRangeValue, settings.PressureRangeUnit, settings.ConductivityRangeValue,
                    settings.ConductivityRangeUnit, settings.ConductivityType, settings.FirmwareVersion,
                    settings.DateTimeLastUpdate, settings.Capacity);
            }
        }

        private Location GetLocationOfOtherProject(int locationID)
        {
            DataTable locationTable = new DataTable();
            if (!db.GetLocation(locationID, locationTable) || locationTable.Rows.Count == 0)
            {
                return null;
            }
            Location location = new Location(locationTable.Rows[0]["location"].ToString(), Convert.ToBoolean(locationTable.Rows[0]["is_baro"]));
            location.ID = locationID;
            return location;
        }

        /// <summary>
        /// A location from a row of IDataDB.GetLocationList.
        /// </summary>
        private Location CreateLocation(DataRow row)
        {
            Location location = new Location();
            location.ID = Convert.ToInt32(row["location_id"]);
            location.ProjectID = m_projectID;
            location.Name = row["location"].ToString();
            location.IsBaro = Convert.ToBoolean(row["is_baro"]);
            location.BaroLocationID = ToInt(row["baro_location_id"]);
            string lengthUnit = UnitName(applicationUnitController.LengthUnits, row["length_unit_id"]);
            location.TopOfCasing = ToValueUnit(row["top_of_casing"], lengthUnit);
            location.CableLength = ToValueUnit(row["cable_length"], lengthUnit);
            location.CalculatedCableLength = ToValueUnit(row["calculated_cable_length"], lengthUnit);
            location.UseCalculatedCableLength = row["use_calculated_cable_length"] != DBNull.Value && Convert.ToBoolean(row["use_calculated_cable_length"]);
            // The control limits of a baro are pressures, those of a regular location lengths.
            string limitUnit = location.IsBaro ? UnitName(applicationUnitController.DiverPressureUnits, row["pressure_unit_id"]) : lengthUnit;
            location.UpperControlLimit = ToValueUnit(row["water_level_upper_control_limit"], limitUnit);
            location.LowerControlLimit = ToValueUnit(row["water_level_lower_control_limit"], limitUnit);
            location.ControlLimitReferenceType = (ControlLimitReferenceType)Convert.ToInt32(row["water_level_reference_control_limit"]);
            location.StepDetectionThreshold = ToValueUnit(row["water_level_step_detection_threshold"], UnitName(applicationUnitController.Velocity, row["threshold_unit_id"]));
            location.DiverManualmeasurementDifference = ToValueUnit(row["Diver_manualmeasurement_difference"], lengthUnit);
            location.BaroStepTreshold = ToValueUnit(row["barometric_step_detection_threshold"], UnitName(applicationUnitController.PressureTimeUnits, row["barometric_threshold_unit_id"]));
            location.IsReference = Convert.ToBoolean(row["is_reference"]);
            location.ReferenceMonitoringPointId = ToInt(row["reference_location_id"]);
            location.LoggerSettings = new LocationLoggerSettings();
            return location;
        }

        private static string UnitName(ApplicationUnitCollectionInOneCategory units, object unitID)
        {
            return unitID == DBNull.Value ? null : units.GetApplicationUnit(Convert.ToInt32(unitID)).ExportName;
        }

        private static ValueUnit ToValueUnit(object value, string unit)
        {
            return value == DBNull.Value || unit == null ? null : new ValueUnit(Convert.ToDouble(value), unit);
        }

        private static int? ToInt(object value)
        {
            return value == DBNull.Value ? (int?)null : Convert.ToInt32(value);
        }

        private static decimal? ToDecimal(ValueUnit valueUnit)
        {
            return valueUnit == null ? (decimal?)null : Convert.ToDecimal(valueUnit.Value);
        }
    }
}
