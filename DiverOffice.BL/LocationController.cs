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
        private ApplicationUnitController applicationUnitController => ApplicationUnitController.GetInstance();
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

        /// <summary>
        /// Whether the name can be given to a monitoring point: not empty and not longer than
        /// Location.MaxLocationLength.
        /// </summary>
        public static (bool IsValid, string Reason) IsValidLocationName(string locationName)
        {
            string name = (locationName ?? string.Empty).Trim();
            if (name.Length == 0)
            {
                return (false, AppStrings.appMsgErrMandatoryFieldNotFilled);
            }
            if (name.Length > Location.MaxLocationLength)
            {
                return (false, AppStrings.appMsgLocationSettingInformationError);
            }
            return (true, string.Empty);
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
            DataTable diverFieldTable = new DataTable();
            db.GetLocationsDiverFieldSettings(projectID, diverFieldTable);
            foreach (DataRow row in diverFieldTable.Rows)
            {
                SetDiverFieldSettings(m_locations.First(location => location.ID == Convert.ToInt32(row["location_id"])), row);
            }
        }

        public Location[] AllLocationsInCurrentProject
        {
            get { return m_locations.ToArray(); }
        }

        public IEnumerable<string> GetLocationsName()
        {
            return GetListOfLocationNames();
        }

        public List<string> GetListOfLocationNames()
        {
            return m_locations.Select(location => location.Name).ToList();
        }

        /// <summary>
        /// The names of the project's locations, with the logger's own location name first when
        /// the project has no location of that name.
        /// </summary>
        public List<string> GetLocationNamesForDiverFormComboBox(string locationName)
        {
            List<string> names = GetListOfLocationNames();
            string name = (locationName ?? string.Empty).ToLower().Trim();
            if (name.Length > 0 && !names.Contains(name))
            {
                names.Insert(0, name);
            }
            return names;
        }

        /// <summary>
        /// The baro locations of the loaded project by ID.
        /// </summary>
        public Dictionary<int, Location> GetBaroLocations()
        {
            return m_locations.Where(location => location.IsBaro).ToDictionary(location => location.ID);
        }

        public bool DoesLocationExist(int locationID)
        {
            DataTable locationTable = new DataTable();
            return db.GetLocation(locationID, locationTable) && locationTable.Rows.Count > 0;
        }

        /// <summary>
        /// The location of that project with that name (in any case); null when there is none.
        /// </summary>
        public Location GetExistingLocationByNameAndProjectId(string locationName, int projectID)
        {
            int locationID;
            if (!db.DoesLocationExist(projectID, locationName.ToLower().Trim(), out locationID) || locationID < 0)
            {
                return null;
            }
            return GetLocation(locationID);
        }

        /// <summary>
        /// Names are written and read in lower case (Location.Name), so the stored name already
        /// has the case the program uses; the list is read again so it shows the stored names.
        /// </summary>
        public void UpdateLocationNameFontCase(string locationName)
        {
            LoadLocationList(m_projectID);
        }

        /// <summary>
        /// The location with that ID, read again from the database; null when there is none.
        /// </summary>
        public Location GetLocation(int locationID)
        {
            LoadLocationList(m_projectID);
            Location found = m_locations.FirstOrDefault(location => location.ID == locationID) ?? GetLocationOfOtherProject(locationID);
            if (found != null)
            {
                found.LoggerSettings = GetLocationLoggerSettings(locationID);
            }
            return found;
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
        /// Writes every property of the location back to its row, but for the DiverField settings
        /// (ModifyDiverFieldSettingsLocation).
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
        /// A regular location becomes a baro: it loses its own baro location.
        /// </summary>
        public void ModifyLocationFromRegularToBaro(Location location)
        {
            location.BaroLocationID = null;
            location.IsBaro = true;
            ModifyLocation(location);
        }

        /// <summary>
        /// A baro becomes a regular location: the locations and the project default that used it
        /// as their baro lose that link.
        /// </summary>
        public void ModifyLocationFromBaroToRegular(Location location)
        {
            db.UpdateLocationBaroLocationIDToNull(location.ID);
            location.IsBaro = false;
            ModifyLocation(location);
        }

        /// <summary>
        /// Every regular location of the loaded project takes this baro location.
        /// </summary>
        public void ApplyBaroToAllRegularLocations(int baroLocationID)
        {
            foreach (Location location in m_locations.Where(location => !location.IsBaro).ToList())
            {
                db.SetBaroLocationIdForLocation(location.ID, baroLocationID);
            }
            LoadLocationList(m_projectID);
        }

        /// <summary>
        /// Deletes the location with its series, manual measurements, logger settings and baro
        /// compensation options; locations that used it as baro or reference lose that link.
        /// </summary>
        public bool DeleteLocation(int locationID)
        {
            bool deleted = DataController.GetInstance().DeleteDataSeriesOnLocation(locationID)
                && ManualMeasurementController.GetInstance().DeleteManualMeasurementOnLocation(locationID);
            if (deleted)
            {
                db.DeleteLocationLoggerSettings(locationID);
                db.DeleteBaroCompensationOptions(locationID);
                db.UpdateLocationBaroLocationIDToNull(locationID);
                db.UpdateReferenceLocationWithCurrentSelectedLocationId(locationID);
                deleted = db.DeleteLocation(locationID);
            }
            LoadLocationList(m_projectID);
            return deleted;
        }

        /// <summary>
        /// The lengths of a regular location must be numbers (in the current culture) or empty; a
        /// baro has none.
        /// </summary>
        public bool ValidateLocationData(bool isBaro, string topOfCasingText, string cableLengthText)
        {
            double value;
            return isBaro || (IsEmptyOrNumber(topOfCasingText, out value) && IsEmptyOrNumber(cableLengthText, out value));
        }

        /// <summary>
        /// The largest difference between a manual measurement and the Diver must be empty or a
        /// number not below zero.
        /// </summary>
        public bool ValidateDiverFieldData(string maxManualMeasurementDiverDifference)
        {
            double value;
            return IsEmptyOrNumber(maxManualMeasurementDiverDifference, out value) && value >= 0;
        }

        public void ModifyDiverFieldSettingsLocation(Location location)
        {
            SaveDiverFieldSettings(location);
        }

        public void ModifyDiverFieldAction(string action, int locationID)
        {
            Location location = GetLocation(locationID);
            location.DiverFieldActionDiver = action ?? string.Empty;
            SaveDiverFieldSettings(location);
        }

        public void ModifyDiverFieldInstructions(string instructions, int locationID)
        {
            Location location = GetLocation(locationID);
            location.DiverFieldInstructions = instructions ?? string.Empty;
            SaveDiverFieldSettings(location);
        }

        /// <summary>
        /// Fills the table with location_id and field_sequence_number of every location of the
        /// project.
        /// </summary>
        public void GetListOfLocationSequenceNumbers(int projectID, DataTable locationsSequenceNumbers)
        {
            DataTable diverFieldTable = new DataTable();
            db.GetLocationsDiverFieldSettings(projectID, diverFieldTable);
            locationsSequenceNumbers.Columns.Add("location_id", typeof(int));
            locationsSequenceNumbers.Columns.Add("field_sequence_number", typeof(int));
            foreach (DataRow row in diverFieldTable.Rows)
            {
                locationsSequenceNumbers.Rows.Add(row["location_id"], row["field_sequence_number"]);
            }
        }

        /// <summary>
        /// Takes the sequence numbers of a table that GetListOfLocationSequenceNumbers filled.
        /// </summary>
        public void UpdateDiverFieldSequenceNumber(DataTable locationsSequenceNumbers)
        {
            foreach (DataRow row in locationsSequenceNumbers.Rows)
            {
                Location location = GetLocation(Convert.ToInt32(row["location_id"]));
                location.DiverFieldSequenceNumber = ToInt(row["field_sequence_number"]);
                SaveDiverFieldSettings(location);
            }
            LoadLocationList(m_projectID);
        }

        /// <summary>
        /// The logger settings stored for the location; empty settings (ID -1) when it has none.
        /// </summary>
        public LocationLoggerSettings GetLocationLoggerSettings(int locationID)
        {
            DataTable stored = db.GetLocationLoggerSettingsByLocation(locationID);
            if (stored == null || stored.Rows.Count == 0)
            {
                return new LocationLoggerSettings { LocationId = locationID };
            }
            DataRow row = stored.Rows[0];
            Func<string, object> value = column => row[column] == DBNull.Value ? null : row[column];
            LocationLoggerSettings settings = new LocationLoggerSettings(Convert.ToString(value("serial_number")),
                Convert.ToInt32(value("logger_type_id")), locationID, Convert.ToInt32(value("logger_id")),
                Convert.ToDateTime(value("start_time")), Convert.ToString(value("sample_rate")), Convert.ToString(value("sample_mode")),
                Convert.ToInt32(value("altitude")), Convert.ToString(value("altitude_unit")), Convert.ToDouble(value("pressure_range_value")),
                Convert.ToString(value("pressure_range_unit")), Convert.ToDouble(value("conductivity_range_value")),
                Convert.ToString(value("conductivity_range_unit")), Convert.ToString(value("conductivity_type")),
                Convert.ToString(value("firmware_version")), Convert.ToDateTime(value("date_time_last_update")), Convert.ToInt32(value("capacity")));
            settings.LoggerSettingsID = Convert.ToInt32(row["location_logger_settings_id"]);
            return settings;
        }

        public Dictionary<GravityType, string> GetGravityTypeList()
        {
            return new Dictionary<GravityType, string>
            {
                { GravityType.DEFAULT, AppStrings.appBaroCompOptionGravityDefault },
                { GravityType.CACULATED, AppStrings.appBaroCompOptionGravityCaculated }
            };
        }

        public Dictionary<DensityType, string> GetDensityTypeList()
        {
            return new Dictionary<DensityType, string>
            {
                { DensityType.STANDARD, AppStrings.appBaroCompOptionDensityStandard },
                { DensityType.CONSTANT, AppStrings.appBaroCompOptionDensityConstant },
                { DensityType.TEMPERATURECORRECTED, AppStrings.appBaroCompOptionDensityTempCorrected }
            };
        }

        /// <summary>
        /// The gravity and density settings of the location; the defaults when none are stored.
        /// </summary>
        public BaroCompensationParameters GetBaroCompensationParameters(int locationID)
        {
            BaroCompensationParameters parameters = new BaroCompensationParameters(locationID, m_projectID);
            DataTable dataTable = new DataTable();
            if (db.GetBaroCompensationOptions(locationID, dataTable) && dataTable.Rows.Count > 0)
            {
                FillBaroCompensationParameters(parameters, dataTable.Rows[0]);
            }
            Location location = m_locations.FirstOrDefault(l => l.ID == locationID);
            if (location != null && !location.IsBaro)
            {
                parameters.BaroLocationID = location.BaroLocationID ?? -1;
            }
            dataTable = new DataTable();
            if (db.GetBaroCompensationChoices(locationID, dataTable) && dataTable.Rows.Count > 0)
            {
                SetChoices(parameters, dataTable.Rows[0]);
            }
            return parameters;
        }

        /// <summary>
        /// Stores the gravity and density settings of the location the parameters name.
        /// </summary>
        public void SaveBaroCompensationOptions(BaroCompensationParameters parameters)
        {
            DataTable dataTable = new DataTable();
            bool stored = db.GetBaroCompensationOptions(parameters.LocationID, dataTable) && dataTable.Rows.Count > 0;
            double altitude;
            int altitudeUnitID = AltitudeInAltitudeUnit(parameters, out altitude);
            double tds = BaroCompensationParameters.CaculateTDSfromDensity(parameters.DensityValue);
            if (stored)
            {
                db.UpdateBaroCompensationOptions(parameters.LocationID, (int)parameters.GravityType, parameters.GravityUnit.UnitID, parameters.GravityValue,
                    parameters.LatitudeUnit.UnitID, parameters.LatitudeValue, altitudeUnitID, altitude, (int)parameters.DensityType, parameters.TDSUnit.UnitID, tds);
            }
            else
            {
                db.SaveBaroCompensationOptions(parameters.LocationID, (int)parameters.GravityType, parameters.GravityUnit.UnitID, parameters.GravityValue,
                    parameters.LatitudeUnit.UnitID, parameters.LatitudeValue, altitudeUnitID, altitude, (int)parameters.DensityType, parameters.TDSUnit.UnitID, tds);
            }
            db.UpdateBaroCompensationChoices(parameters.LocationID, parameters.AltitudeUseToc, parameters.UseDiverHubBaroComp);
        }

        /// <summary>
        /// The project's default baro location and gravity and density settings; the defaults when
        /// none are stored.
        /// </summary>
        public BaroCompensationParameters GetDefaultBaroCompensationOptions(int projectID)
        {
            BaroCompensationParameters parameters = new BaroCompensationParameters(-1, projectID);
            DataTable dataTable = new DataTable();
            if (db.GetDefaultBaroCompensationOptions(projectID, dataTable) && dataTable.Rows.Count > 0)
            {
                FillBaroCompensationParameters(parameters, dataTable.Rows[0]);
                parameters.BaroLocationID = ToInt(dataTable.Rows[0]["barolocation_id"]) ?? -1;
            }
            dataTable = new DataTable();
            if (db.GetDefaultBaroCompensationChoices(projectID, dataTable) && dataTable.Rows.Count > 0)
            {
                SetChoices(parameters, dataTable.Rows[0]);
            }
            return parameters;
        }

        public void SaveDefaultBaroCompensationOptions(BaroCompensationParameters parameters)
        {
            DataTable dataTable = new DataTable();
            bool stored = db.GetDefaultBaroCompensationOptions(parameters.ProjectID, dataTable) && dataTable.Rows.Count > 0;
            double altitude;
            int altitudeUnitID = AltitudeInAltitudeUnit(parameters, out altitude);
            double tds = BaroCompensationParameters.CaculateTDSfromDensity(parameters.DensityValue);
            if (stored)
            {
                db.UpdateDefaultBaroCompensationOptions(parameters.ProjectID, parameters.BaroLocationID, (int)parameters.GravityType, parameters.GravityUnit.UnitID,
                    parameters.GravityValue, parameters.LatitudeUnit.UnitID, parameters.LatitudeValue, altitudeUnitID, altitude, (int)parameters.DensityType,
                    parameters.TDSUnit.UnitID, tds);
            }
            else
            {
                db.SaveDefaultBaroCompensationOptions(parameters.ProjectID, parameters.BaroLocationID, (int)parameters.GravityType, parameters.GravityUnit.UnitID,
                    parameters.GravityValue, parameters.LatitudeUnit.UnitID, parameters.LatitudeValue, altitudeUnitID, altitude, (int)parameters.DensityType,
                    parameters.TDSUnit.UnitID, tds);
            }
            db.UpdateDefaultBaroCompensationChoices(parameters.ProjectID, parameters.AltitudeUseToc, parameters.UseDiverHubBaroComp);
        }

        /// <summary>
        /// Every regular location of the loaded project takes the settings, and their baro
        /// location when the settings name one.
        /// </summary>
        public void ApplyBaroCompensationOptionsToAllRegularLocations(BaroCompensationParameters parameters)
        {
            foreach (Location location in m_locations.Where(location => !location.IsBaro).ToList())
            {
                parameters.LocationID = location.ID;
                SaveBaroCompensationOptions(parameters);
                if (parameters.BaroLocationID >= 0)
                {
                    db.SetBaroLocationIdForLocation(location.ID, parameters.BaroLocationID);
                }
            }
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

        /// <summary>
        /// As above, overwriting the stored settings when they are not newer than the given time.
        /// </summary>
        public void UpdateLocationLoggerSettings(LocationLoggerSettings settings, DateTime dateTimeSettings)
        {
            DataTable stored = db.GetLocationLoggerSettingsByLocation(settings.LocationId);
            UpdateLocationLoggerSettings(settings, stored != null && stored.Rows.Count > 0
                && dateTimeSettings >= Convert.ToDateTime(stored.Rows[0]["date_time_last_update"]));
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
            location.LoggerSettings = GetLocationLoggerSettings(location.ID);
            return location;
        }

        /// <summary>
        /// The DiverField settings from a row of IDataDB.GetLocationsDiverFieldSettings; the largest
        /// difference between a manual measurement and the Diver is in the length unit of
        /// field_length_unit_id.
        /// </summary>
        private void SetDiverFieldSettings(Location location, DataRow row)
        {
            location.DiverFieldLengthUnitID = ToInt(row["field_length_unit_id"]);
            location.DiverFieldSequenceNumber = ToInt(row["field_sequence_number"]);
            location.DiverFieldActionDiver = row["field_action_diver"] as string ?? string.Empty;
            location.DiverFieldSampleMethod = row["field_sample_method"] as string;
            location.DiverFieldSampleRate = row["field_sample_rate"] as string;
            location.DiverFieldInstructions = row["field_instructions"] as string ?? string.Empty;
            location.DiverFieldMaxManualMeasurementAndDiverDifference = ToValueUnit(row["field_max_manual_measurement_diver_difference"],
                UnitName(applicationUnitController.LengthUnits, row["field_length_unit_id"]));
            location.DiverFieldMaxProjectTimeAndDiverTimeDifference = row["field_max_project_time_diver_time_difference"] == DBNull.Value
                ? (double?)null : Convert.ToDouble(row["field_max_project_time_diver_time_difference"]);
        }

        private void SaveDiverFieldSettings(Location location)
        {
            ValueUnit difference = location.DiverFieldMaxManualMeasurementAndDiverDifference;
            db.UpdateLocationDiverFieldSettings(location.ID, location.DiverFieldSequenceNumber, location.DiverFieldActionDiver,
                location.DiverFieldInstructions, location.DiverFieldSampleMethod, location.DiverFieldSampleRate,
                difference == null ? location.DiverFieldLengthUnitID : applicationUnitController.LengthUnits.GetApplicationUnit(difference.ExportUnit).UnitID,
                ToDecimal(difference), location.DiverFieldMaxProjectTimeAndDiverTimeDifference);
        }

        private static bool IsEmptyOrNumber(string text, out double value)
        {
            value = 0;
            return string.IsNullOrWhiteSpace(text) || double.TryParse(text.Trim(), out value);
        }

        /// <summary>
        /// A row of the BaroCompensationOption or DefaultBaroCompensationOption table; the density
        /// is stored as the TDS it differs from standard water by.
        /// </summary>
        private void FillBaroCompensationParameters(BaroCompensationParameters parameters, DataRow row)
        {
            parameters.GravityType = (GravityType)Convert.ToInt32(row["gravitytype"]);
            parameters.GravityUnit = applicationUnitController.GravityUnits.GetApplicationUnit(Convert.ToInt32(row["gravity_unit_id"]));
            parameters.GravityValue = Convert.ToDouble(row["gravity_value"]);
            parameters.LatitudeUnit = applicationUnitController.LatitudeUnits.GetApplicationUnit(Convert.ToInt32(row["latitude_unit_id"]));
            parameters.LatitudeValue = Convert.ToDouble(row["latitude_value"]);
            parameters.AltitudeUnit = applicationUnitController.AltitudeUnits.GetApplicationUnit(Convert.ToInt32(row["altitude_unit_id"]));
            parameters.AltitudeValue = Convert.ToDouble(row["altitude_value"]);
            parameters.DensityType = (DensityType)Convert.ToInt32(row["densitytype"]);
            parameters.TDSUnit = applicationUnitController.TDSUnits.GetApplicationUnit(Convert.ToInt32(row["tds_unit_id"]));
            parameters.TDSValue = Convert.ToDouble(row["tds_value"]);
            parameters.DensityValue = BaroCompensationParameters.CaculateDensityWithTDS(parameters.TDSValue);
        }

        private static void SetChoices(BaroCompensationParameters parameters, DataRow row)
        {
            parameters.AltitudeUseToc = Convert.ToBoolean(row["altitude_use_toc"]);
            parameters.UseDiverHubBaroComp = Convert.ToBoolean(row["use_diverhub_baro_comp"]);
        }

        /// <summary>
        /// The altitude in an altitude unit: the forms give it in the length unit, which is
        /// converted to the application's altitude unit when the altitude units have no unit of
        /// that name.
        /// </summary>
        private int AltitudeInAltitudeUnit(BaroCompensationParameters parameters, out double altitude)
        {
            ApplicationUnit unit = applicationUnitController.AltitudeUnits.GetApplicationUnit(parameters.AltitudeUnit.ExportName);
            altitude = parameters.AltitudeValue;
            if (unit == null)
            {
                unit = applicationUnitController.CurrentApplicationUnits.AltitudeUnit;
                altitude = UnitConvertWrapper.ConvertLength(altitude, parameters.AltitudeUnit.ExportName, unit.ExportName);
            }
            return unit.UnitID;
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
