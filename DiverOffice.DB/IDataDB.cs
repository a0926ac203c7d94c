using System;
using System.Data;

namespace DiverOffice.DB
{
    /// <summary>
    /// Contract for the application's data store, grouped by the kind of record each member
    /// handles: projects, locations, loggers, data series, parameters, measurements, units and
    /// settings. Most readers fill a DataTable that the caller passes in, and a few return a new
    /// DataTable instead. Several creators hand back the new row's key through an out parameter.
    /// Code reaches the store through this interface, so a member added here has to be added to
    /// every implementing class as well.
    /// </summary>
    public interface IDataDB
    {
        /*
         * Settings
         */
        void CompactDB();
        /// <summary>
        /// Closing the Express connection and closing the Ce connection are separate calls, so
        /// closing one does not close the other.
        /// </summary>
        void CloseExpressConnection();
        void CloseCeConnection();
        /// <summary>
        /// Takes the path of the database file to open.
        /// </summary>
        void ConnectToSqlCeDatabase(string databaseFilepath);
        /// <summary>
        /// Dispose is declared directly on the interface and IDataDB does not extend IDisposable. A
        /// using statement over a variable typed as IDataDB therefore does not compile, and callers
        /// have to call Dispose themselves.
        /// </summary>
        void Dispose();
        /// <summary>
        /// Gives only a yes/no answer. The interface exposes no size or limit, so callers cannot
        /// tell how close to full the store is.
        /// </summary>
        bool isDBAlmostFull();
        /// <summary>
        /// No transaction object is passed around. The open transaction is state held by the
        /// implementation, so Commit and RollBack act on what BeginTransaction started on the same
        /// instance.
        /// </summary>
        void BeginTransaction();
        void Commit();
        void RollBack();
        string GetDBPath();
        /// <summary>
        /// A read-write flag on the instance. Callers can set or clear it as well as read it.
        /// </summary>
        bool UpgradedDatabase { get; set; }        
        /*
         * Misc events
         */
        event EventHandler LostConnection;
        /*
         * Production data
         */
        bool GetProductionData(int locationID, DataTable dataTable);
        /// <summary>
        /// Add keys a new value by location, while Update and Delete key by the row's own ID. A
        /// caller editing a row must already hold that ID.
        /// </summary>
        bool AddProductionData(Int32 locationID, Decimal value, DateTime dateTime, Int32 unitID);
        bool UpdateProductionData(Int32 ID, Decimal value, DateTime datetime, Int32 unitID);
        bool DeleteProductionData(Int32 ProdDataID);
        /// <summary>
        /// Matches on a timestamp and a location together. Unlike the other members of this group,
        /// it returns an Int32 rather than a bool.
        /// </summary>
        Int32 ExistsProductionData(System.DateTime dateTime, Int32 locationID);

        /*
         * Precipitation
         */
        bool GetPrecipitation(int locationID, DataTable dataTable);
        /// <summary>
        /// Same shape as the production data members: a decimal value, a time and a unit ID per
        /// location, with Update and Delete keyed by the row ID.
        /// </summary>
        bool AddPrecipitation(Int32 locationID, Decimal value, DateTime dateTime, Int32 unitID);
        bool UpdatePrecipitation(Int32 ID, Decimal value, DateTime datetime, Int32 unitID);
        bool DeletePrecipitation(Int32 PrecipitationID);
        Int32 ExistsPrecipitation(System.DateTime dateTime, Int32 locationID);
        /*
         * Evaporation
         */
        bool GetEvaporation(int locationID, DataTable dataTable);
        /// <summary>
        /// Same shape again as production data and precipitation, so a change to one group's
        /// signatures usually belongs in the others too.
        /// </summary>
        bool AddEvaporation(Int32 locationID, Decimal value, DateTime dateTime, Int32 unitID);
        bool UpdateEvaporation(Int32 ID, Decimal value, DateTime datetime, Int32 unitID);
        bool DeleteEvaporation(Int32 EvaporationID);
        Int32 ExistsEvaporation(System.DateTime dateTime, Int32 locationID);

        /*
         * Flow measurements
         */
        bool GetFlowMeasurements(int locationID, DataTable dataTable);
        /// <summary>
        /// Flow measurements follow the same value, time and unit pattern. Here the existence check
        /// is singular, ExistsFlowMeasurement, while the other members are plural.
        /// </summary>
        bool AddFlowMeasurements(Int32 locationID, Decimal value, DateTime dateTime, Int32 unitID);
        bool UpdateFlowMeasurements(Int32 ID, Decimal value, DateTime datetime, Int32 unitID);
        bool DeleteFlowMeasurements(Int32 flowMeasurementID);
        Int32 ExistsFlowMeasurement(System.DateTime dateTime, Int32 locationID);


        /*
         * Logger
         */
        bool AddLogger(out int loggerID, int loggerTypeID, string loggerSerialNumber);
        void InitLoggerData();
        /// <summary>
        /// Looks a logger up by its serial number string. The logger's ID comes back through the
        /// out parameter alongside the bool.
        /// </summary>
        bool DoesLoggerExist(string strLoggerSerialNo, out Int32 nLoggerID);
        /// <summary>
        /// Goes from a logger ID to its type ID. GetLoggerTypeIdWithSerialNumber reaches the same
        /// kind of value directly from a serial number.
        /// </summary>
        Int32 GetLoggerTypeID(int nLoggerID);
        string GetLoggerNameByType(Int32 nLoggerTypeId);
        /// <summary>
        /// This overload adds a second string argument next to the type ID; the single-argument
        /// overload above takes the type ID only.
        /// </summary>
        string GetLoggerNameByType(int nLoggerTypeId, String defaultValue);
        /// <summary>
        /// Part number of a logger type with that pressure range (cmH2O); empty when none is stored.
        /// </summary>
        string GetLoggerProductIdByTypeAndRange(int loggerTypeId, double pressureRange);
        /// <summary>
        /// Fills the caller's table for one logger ID.
        /// </summary>
        bool GetLogger(Int32 nLoggerID, DataTable dtLogger);
        bool DeleteLogger(int loggerID);
        /// <summary>
        /// Goes from a serial number straight to a type ID, without the DoesLoggerExist then
        /// GetLoggerTypeID two-step.
        /// </summary>
        Int32 GetLoggerTypeIdWithSerialNumber(String serialNumber);
        /// <summary>
        /// Both overloads return a new DataTable rather than filling one the caller supplies. The
        /// second narrows the result by type ID.
        /// </summary>
        DataTable GetAllLoggerTypes();
        DataTable GetAllLoggerTypes(Int32 typeId);
        /// <summary>
        /// This member and the next take the same pair of arguments: a logger type ID and a
        /// parameter type.
        /// </summary>
        DataTable GetReferenceWithTypdIdAndParameterType(Int32 typeId, Int32 parameterType);
        DataTable GetRangeWithTypeIdAndParameterType(Int32 typeId, Int32 parameterType);
        /// <summary>
        /// Keyed by serial number rather than by logger or type ID.
        /// </summary>
        DataTable GetRangeFromDiverSettingsWithSerialNumber(String serialNumber);
        bool IsLoggerTypeSupported(Int32 loggerTypeId);

        /*
         * Location
         */
        bool AddLocation(out int locationID, Int32 project_id, String locationName, bool isBaro, Nullable<int> baroLocationID, Nullable<int> lengthUnitID, Nullable<decimal> topOfCasing, Nullable<decimal> cableLength, Nullable<decimal> upperControlLimit, Nullable<decimal> lowerControlLimit, Int32 controlLimitReference, Nullable<decimal> stepDetectionThreshold, Nullable<int> thresholdUnitID, Nullable<decimal> diverManualmeasurementDifference, Nullable<decimal> barometricStepDectionThreshold, Nullable<int> barometricThresholdUnitID, Nullable<int> pressureUnitID, bool isReference, Nullable<int> referenceMonitoringPointId);
        /// <summary>
        /// Compared with AddLocation, this takes no project ID or name. It adds
        /// calculatedCableLength and useCalculatedCableLength, and it returns nothing, so callers
        /// get no success flag from it.
        /// </summary>
        void UpdateLocationProperty(int locatonID, bool isBaro, Nullable<int> baroLocationID, Nullable<int> lengthUnitID, Nullable<decimal> topOfCasing, Nullable<decimal> cableLength, Nullable<decimal> calculatedCableLength, bool useCalculatedCableLength, Nullable<decimal> upperControlLimit, Nullable<decimal> lowerControlLimit, Int32 controlLimitReference, Nullable<decimal> stepDetectionThreshold, Nullable<int> thresholdUnitID, Nullable<decimal> diverManualmeasurementDifference, Nullable<decimal> barometricStepDectionThreshold, Nullable<int> barometricThresholdUnitID, Nullable<int> pressureUnitID, bool isReference, Nullable<int> referenceMonitoringPointId);
        /// <summary>
        /// This member and the two baro-ID members below change a location's barometric role. One
        /// clears the link to a barometric location and the other sets it to a given ID.
        /// </summary>
        bool UpdateLocationToBaro(int locationID);
        bool UpdateLocationBaroLocationIDToNull(int locationID);
        /// <summary>
        /// A location is matched by project and name together. When found, its ID comes back
        /// through the out parameter.
        /// </summary>
        bool DoesLocationExist(int projectID, string locationName, out int locationID);
        /// <summary>
        /// Returns void; the result is only what lands in the caller's table.
        /// </summary>
        void GetLocationList(Int32 projectID, DataTable locationList);
        bool DeleteLocation(Int32 locationID);
        bool GetLocation(Int32 locationID, DataTable locationInDataTable);
        bool SetBaroLocationIdForLocation(int locationId, Int32 barolocation_id);
        /// <summary>
        /// Takes a single location ID and no reference ID.
        /// </summary>
        bool UpdateReferenceLocationWithCurrentSelectedLocationId(int currentLocationId);
        /// <summary>
        /// The DiverField settings of the project's locations: location_id and the field_ columns.
        /// </summary>
        bool GetLocationsDiverFieldSettings(Int32 projectID, DataTable diverFieldSettings);
        /// <summary>
        /// Writes, one location at a time, the settings that GetLocationsDiverFieldSettings reads
        /// back for a whole project. Most arguments are nullable or strings.
        /// </summary>
        bool UpdateLocationDiverFieldSettings(Int32 locationID, Nullable<int> sequenceNumber, String actionDiver, String instructions, String sampleMethod, String sampleRate, Nullable<int> lengthUnitID, Nullable<decimal> maxManualMeasurementDiverDifference, Nullable<double> maxProjectTimeDiverTimeDifference);

        /*
         * Series
         */
        void UpdateDataSeriesStartAndEndTime(Int32 nDataSeriesID, System.DateTime startDateTime, System.DateTime endDateTime);
        /// <summary>
        /// The blob's length is passed as its own argument next to the byte array, not taken from
        /// the array.
        /// </summary>
        void UpdateDataSeriesBlob(Int32 nDataSeriesID, byte[] byteBlob, Int32 nBlobLength);
        /// <summary>
        /// Same as the overload above, and also writes a compensation status ID and a compensation
        /// type.
        /// </summary>
        void UpdateDataSeriesBlob(Int32 nDataSeriesID, byte[] byteBlob, Int32 nBlobLength, Int32 compensationStatusID, Int32 compensationType);
        /// <summary>
        /// setAsDefault and applyToAll are separate flags, so the plot settings can go to this
        /// series, the defaults, or every series in one call.
        /// </summary>
        void UpdateDataSeriesPlotSettings(Int32 nDataSeriesID, bool bShowIn3D, bool bShowLegend, Int32 chartTitleID1, Int32 chartTitleID2, Int32 chartTitleID3, bool setAsDefault, bool applyToAll);
        /// <summary>
        /// Creates the settings row for a new data series and returns its ID through the out
        /// parameter. Compensation status and type are passed as integers here, and the start and
        /// end times can later be changed by UpdateDataSeriesStartAndEndTime.
        /// </summary>
        bool AddDataSeriesSettings(out int dataSeriesID,
                                   Int32 loggerID,
                                   Int32 locationID,
                                   Int32 compensationStatusID,
                                   Int32 compensation_type,
                                   System.DateTime downloadTime,
                                   System.DateTime startTime,
                                   System.DateTime endTime,
                                   String sampleMode,
                                   String sampleRate,
                                   Int32 sampleRateValue,
                                   String sampleRateUnit,
                                   String serialInformation,
                                   String instrumentNumber,
                                   Double masterLevel,
                                   String masterUnit,
                                   Int32 altitudeValue,
                                   String altitudeUnit,
                                   bool show3D,
                                   bool showLegend,
                                   Int32 chartTitleID1,
                                   Int32 chartTitleID2,
                                   Int32 chartTitleID3);

        /// <summary>
        /// Both arguments are Int32 and the new location ID comes first, so swapping them still
        /// compiles.
        /// </summary>
        bool UpdateDataSeriesLocation(Int32 newLocationId, Int32 dataSeriesId);

        /// <summary>
        /// Fills a caller-supplied table.
        /// </summary>
        bool GetLocationsWithRecentDataSeries(DataTable dtDataSeries);
        bool DeleteDataSeries(int dataSeriesID);
        bool GetDataSeriesListOnLocation(Int32 locationID, DataTable dataTableDataSeries);
        /// <summary>
        /// The result comes back as rows in a DataTable rather than as a DateTime value.
        /// </summary>
        bool GetMaxEndTimeDataSeriesOnLocation(int locationID, DataTable maxEndTime);
        bool GetDataSeriesSettings(Int32 nDataSeriesID, DataTable dtDataSeries);
        /// <summary>
        /// The reading counterpart of UpdateDataSeriesBlob; the stored bytes come back through the
        /// out parameter.
        /// </summary>
        bool GetBlobInSeries(Int32 nDataSeriesID, out byte[] loggerData);
        /// <summary>
        /// The DAT file the series was read from: dat_filename and dat, no row when it has none.
        /// </summary>
        bool GetDatFiles(Int32 dataSeriesID, DataTable datFiles);
        /// <summary>
        /// Writes the file name and bytes that GetDatFiles reads back for the same series ID.
        /// </summary>
        bool UpdateDataSeriesDatFile(Int32 dataSeriesID, String datFileName, byte[] dat);

        /// <summary>
        /// Here the compensation status is a string, whereas AddDataSeriesSettings stores it as an
        /// Int32 ID. Results go into the caller's table, filtered by project, baro flag and time
        /// span.
        /// </summary>
        bool SearchDataSeries(int projectID, string compensationStatus, bool baroLocation, System.DateTime startDateTime, System.DateTime endDateTime, DataTable dataTableResult);

        /*
         * Parameter
         */
        // Chart axis
        void UpdateParameterAxis(int nParameterID, Int32 nAxisID, bool inverted, bool autoscale, int color, bool applySettingsToAllSeries, bool setAsDefault);
        // Chart type
        void UpdateParameterChartType(int nParameterID, Int32 nChartTypeID, bool applySettingsToAllSeries, bool setAsDefault);
        /// <summary>
        /// Keyed by parameter type, not by parameter ID.
        /// </summary>
        bool GetParameterMaxMin(int parameterType, DataTable dt);
        /// <summary>
        /// Takes a whole DataTable instead of individual values.
        /// </summary>
        bool UpdateParametersMaxMinForExisted(DataTable dt);
        /// <summary>
        /// Unlike UpdateParameterMaxMin4CurrentDataSeriesParameter, this one also takes a unit
        /// string and the apply-to-all and set-as-default flags.
        /// </summary>
        void UpdateParameterMaxMin(int nParameterID, Double max, Double min, String minMaxUnit, bool applySettingsToAllSeries, bool setAsDefault);
        /// <summary>
        /// Takes only the parameter ID with max and min, with no unit or default flags.
        /// </summary>
        void UpdateParameterMaxMin4CurrentDataSeriesParameter(int nParameterID, Double max, Double min);
        bool GetParameterList(Int32 nDataSeriesID, DataTable dtParameters);
        /// <summary>
        /// Series IDs and parameter types are passed as two separate arrays.
        /// </summary>
        bool DeleteParameters(Int32[] dataSeriesID, Int32[] parameterType);

        /// <summary>
        /// Removes parameters by series ID alone.
        /// </summary>
        bool DeleteParametersForDataSeries(Int32 dataSeriesID);
        /// <summary>
        /// dataSerialID names the data series the new parameter belongs to. The new parameter's ID
        /// comes back through the out parameter, and the chart settings are stored together with
        /// it.
        /// </summary>
        bool AddParameters(out int loggerParameterID, int dataSerialID, Int32 parameterType, String parameterName, String unit, decimal reference, decimal range, Int32 chartAxisID, Int32 chartTypeID, bool chartAxisInverted, bool chartAxisAutoscale, Int32 chartSeriesColor, decimal chartMax, decimal chartMin);

        /*
        * CreateLocationLoggerSettings/UpdateLocationLoggerSettings/GetLocationLoggerSettings/DeleteLocationLoggerSettings
        */
        void UpdateLocationLoggerSettings(Int32 locationId, Int32 loggerId, System.DateTime startTime, String sampleMode, String sampleRate, Int32 altitudeValue, String altitudeUnit, Double pressureRange, String pressureRangeUnit, Double conductivityRange, String conductivityUnit, String conductivityType, String firmwareVersion, System.DateTime dateTimeLastUpdate, Int32 capacity);
        /// <summary>
        /// Crete a new diver's setting
        /// </summary>
        /// <param name="locationId">location id</param>
        /// <param name="loggerId">loggerId</param>
        /// <param name="startTime">startTime</param>
        /// <param name="sampleMode">sampleMode</param>
        /// <param name="sampleRate">sampleRate</param>
        /// <param name="altitudeValue">altitudeValue</param>
        /// <param name="altitudeUnit">altitudeUnit</param>
        /// <param name="pressureRange">pressureRange</param>
        /// <param name="pressureRangeUnit">pressureRangeUnit</param>
        /// <param name="conductivityRange">conductivityRange</param>
        /// <param name="conductivityUnit">conductivityUnit</param>
        /// <param name="conductivityType">conductivityType</param>
        /// <param name="firmwareVersion">firmwareVersion</param>
        /// <returns>Id of LocationLoggerSettings</returns>
        int CreateLocationLoggerSettings(Int32 locationId, Int32 loggerId, System.DateTime startTime, String sampleMode, String sampleRate, Int32 altitudeValue, String altitudeUnit, Double pressureRange, String pressureRangeUnit, Double conductivityRange, String conductivityUnit, String conductivityType, String firmwareVersion, System.DateTime dateTimeLastUpdate, Int32 capacity);

        /// <summary>
        /// Return the diver's setting from location_logger_settings table
        /// </summary>
        /// <param name="locationSettingsId">Id of location_logger_settings</param>
        /// <returns>Datatable having the diver's settings</returns>
        DataTable GetLocationLoggerSettingsById(Int32 locationSettingsId);

        /// <summary>
        /// Return the diver's setting from location_logger_settings table
        /// </summary>
        /// <param name="locationId">Id of monitoring point</param>
        /// <returns>Datatable having the diver's settings</returns>
        DataTable GetLocationLoggerSettingsByLocation(Int32 locationId);

        /// <summary>
        /// Delete the diver's settings for the monitoring point
        /// </summary>
        /// <param name="locationID">Id of monitoring point</param>
        /// <returns>true if deleted successfully, or false if failed</returns>
        bool DeleteLocationLoggerSettings(Int32 locationID);
        
        /*
         * Languages, supported languages supplied
         */
        void GetLanguageList(DataTable languageList);
        /// <summary>
        /// Returns the language ID as an int; UpdateCurrentLanguage takes the same kind of ID.
        /// </summary>
        int GetCurrentLanguage();
        bool UpdateCurrentLanguage(Int32 languageID);

        /*
         * Project
         */
        void GetProjectList(DataTable iDT);
        /// <summary>
        /// Void, so no success flag comes back for a project delete.
        /// </summary>
        void DeleteProject(int nProjectID);
        bool GetProject(int nProjectID, DataTable dtCurrentProject);
        /// <summary>
        /// Returns the new project's ID through the out parameter. SaveExistingProject takes the
        /// same settings keyed by an existing ID.
        /// </summary>
        bool SaveNewProject(out int projectID, String projectName, String projectFolder, Int32 fileNameFormatID1, Int32 fileNameFormatID2, Int32 fileNameFormatID3, bool exportOnDownload, bool exportDAT, bool exportMON, bool exportCSV, bool exportNITG, Int32 verticalReferenceDatumID, Int32 projectTimeType);
        bool SaveExistingProject(Int32 projectID, String projectName, String projectFolder, Int32 fileNameFormatID1, Int32 fileNameFormatID2, Int32 fileNameFormatID3, bool exportOnDownload, bool exportDAT, bool exportMON, bool exportCSV, bool exportNITG, Int32 verticalReferenceDatumID, Int32 ProjectTimeType);
        /// <summary>
        /// Changes only the name, without the folder and export settings that SaveExistingProject
        /// requires.
        /// </summary>
        bool RenameProject(Int32 projectID, String projectName);
        /// <summary>
        /// export_XLSX, export_XLSX_columns (the XLSX column numbers joined by ",") and merge_time_series.
        /// </summary>
        bool GetProjectXlsxAndMerge(Int32 projectID, DataTable dtProject);
        /// <summary>
        /// The XLSX columns go in as one string, in the form GetProjectXlsxAndMerge reads back. The
        /// merge setting is an Int32, not a bool.
        /// </summary>
        bool SaveProjectXlsxAndMerge(Int32 projectID, bool exportXLSX, String xlsxColumns, Int32 mergeTimeSeries);
        /// <summary>
        /// diver_hub_project, diver_hub_uid, diver_hub_ftp_username and diver_hub_ftp_password (as DiverHUB sends it).
        /// </summary>
        bool GetProjectDiverHub(Int32 projectID, DataTable dtProject);
        /// <summary>
        /// Writes the four values GetProjectDiverHub reads, with the password kept as a plain
        /// String argument.
        /// </summary>
        bool SaveProjectDiverHub(Int32 projectID, String diverHubProject, String diverHubUid, String ftpUsername, String ftpPassword);
        /// <summary>
        /// This member and UpdateLastProjectID read and write a single stored project ID.
        /// </summary>
        Int32 GetLastProjectID();
        void UpdateLastProjectID(Int32 nLastProjectID);
        /// <summary>
        /// Writes ten unit IDs in the argument order shown.
        /// </summary>
        void SaveApplicationUnits(Int32 nLengthUnit, Int32 nDiverPressureUnit, Int32 nTemperatureUnit, Int32 nConductivityUnit, Int32 nFlowmanUnit, Int32 nAltitudeUnit, Int32 nVolumePerTimeUnit, Int32 nVelocity, Int32 lengthTimeUnitID, Int32 pressureTimeUnitID);
        /// <summary>
        /// Reads fourteen unit IDs through ref arguments. Latitude, gravity, density and TDS units
        /// are among them, but SaveApplicationUnits does not take those four.
        /// </summary>
        bool GetApplicationUnits(ref Int32 nLengthUnit, ref Int32 nDiverPressureUnit, ref Int32 nTemperatureUnit, ref Int32 nConductivityUnit, ref Int32 nFlowmanUnit, ref Int32 nAltitudeUnit, ref Int32 nVolumePerTimeUnit, ref Int32 nVelocity, ref Int32 nLatitudeUnit, ref Int32 nGravityUnit, ref Int32 nDensityUnit, ref Int32 nTDSUnit, ref Int32 nLengthTimeUnit, ref Int32 nPressurePerTimeUnit);
        
        /*
         * Units
         */
        bool GetAllLengthUnits(DataTable dtLengthUnits);
        /// <summary>
        /// Each GetAll member below fills the caller's table with the units of one kind.
        /// </summary>
        bool GetAllAltitudeUnits(DataTable dtAltitudeUnits);
        bool GetAllVolumePerTimeUnits(DataTable dtVolumePerTimeUnits);
        bool GetAllVelocityUnits(DataTable dtVelocityUnits);
        bool GetAllPressurePerTimeUnits(DataTable dtVelocityUnits);
        /// <summary>
        /// Diver pressure units and barometric pressure units are read by separate members.
        /// </summary>
        bool GetAllDiverPressureUnits(DataTable dtPressureUnits);
        bool GetAllBarometricPressureUnits(DataTable dtPressureUnits);
        bool GetAllTemperatureUnits(DataTable dtTemperatureUnits);
        bool GetAllConductivityUnits(DataTable dtConductivityUnits);
        bool GetAllFlowmanUnits(DataTable dtFlowmanUnits);
        bool GetAllLatitudeUnits(DataTable dtLatitudeUnits);
        bool GetAllGravityUnits(DataTable dtGravityUnits);
        bool GetAllDensityUnits(DataTable dtDensityUnits);

        /*
         * Sampling methods
         */
        bool LoadMethodList(DataTable dtMethodList);
        /// <summary>
        /// SaveExistingSamplingMethod takes the same arguments, so the short name is what
        /// identifies the method to update. DeleteSamplingMethod also removes by short name.
        /// </summary>
        bool SaveNewSamplingMethod(string strShortName, string strDisplayName, string strBaseSampleRate, byte[] byteClusters, string strDescription);
        bool SaveExistingSamplingMethod(string strShortName, string strDisplayName, string strBaseSampleRate, byte[] byteClusters, string strDescription);
        bool DeleteSamplingMethod(string strShortName);

        /*
         * Manual measurements
         */
        bool AddManualMeasurement(Int32 locationID, Decimal measurementValue, DateTime measurementDateTime, Int32 lengthUnitID);
        /// <summary>
        /// Unit IDs travel with each value, so measurements are stored in the unit they were
        /// entered in.
        /// </summary>
        bool GetManualMeasurement(Int32 locationID, DataTable dataTableManualMeasurements);
        /// <summary>
        /// Adds a datetime to the lookup, besides the location.
        /// </summary>
        bool GetManualMeasurement(Int32 locationID, DateTime datetime, DataTable dataTableManualMeasurements);
        /// <summary>
        /// This and GetDefaultManualMeasurement return new DataTables instead of filling one passed
        /// in.
        /// </summary>
        DataTable GetLastManualMeasurement(int locationId);
        DataTable GetDefaultManualMeasurement(int locationId);
        /// <summary>
        /// The plain update. The ForDVO overloads below take the same arguments, and one of them
        /// adds an approved flag.
        /// </summary>
        bool UpdateManualMeasurement(Int32 measurementID, Decimal measurementValue, DateTime measurementDatetime, Int32 lengthUnitID);
        /// <summary>
        /// Update the manual measurement before send it to DVO
        /// </summary>
        /// <param name="measurementID">Manual measurement ID</param>
        /// <param name="measurementValue">Manual measurement value</param>
        /// <param name="measurementDatetime">Manual measurement Date time</param>
        /// <param name="lengthUnitID">manual measurement unit ID</param>
        /// <returns>true if updated successfully, or false if failed</returns>
        bool UpdateManualMeasurementForDVO(Int32 measurementID, Decimal measurementValue, DateTime measurementDatetime, Int32 lengthUnitID);
        /// <summary>
        /// Update the manual measurement 
        /// </summary>
        /// <param name="measurementID">Manual measurement ID</param>
        /// <param name="measurementValue">Manual measurement value</param>
        /// <param name="measurementDatetime">Manual measurement Date time</param>
        /// <param name="lengthUnitID">manual measurement unit ID</param>
        /// <param name="approved">approved status</param>
        /// <returns>true if updated successfully, or false if failed</returns>
        bool UpdateManualMeasurementForDVO(Int32 measurementID, Decimal measurementValue, DateTime measurementDatetime, Int32 lengthUnitID, bool approved);
        /// <summary>
        /// Removes by measurement ID.
        /// </summary>
        bool DeleteManualMeasurement(Int32 measurementID);
        /// <summary>
        /// Takes both the measurement and its location, with no bool result.
        /// </summary>
        void SetDefaultManualMeasurement(int measurementID, int locationId);
        /// <summary>
        /// Matches on timestamp and location, and returns an Int32 like the other Exists members.
        /// </summary>
        Int32 ExistsManualMeasurement(System.DateTime dateTime, Int32 locationID);

        /// <summary>
        /// Approve manual measurements for DVO
        /// </summary>
        /// <param name="monitoringpointId">monitoring point id</param>
        /// <param name="datetimeFrom">start of the period</param>
        /// <param name="datetimeTo">end of the period</param>
        /// <param name="approved">approve status</param>
        /// <returns>true if updated successfully, or false if failed</returns>
        bool ApproveManualmeasurementsForDVO(int monitoringpointId, DateTime datetimeFrom, DateTime datetimeTo, bool approved);

        /*
         * Plot Settings
         */
        bool GetShowThreeDimensionAndShowLegend(out bool show3D, out bool showLegend, out Int32 chartTitleID1, out Int32 chartTitleID2, out Int32 chartTitleID3);
        /// <summary>
        /// Returns every chart default for a parameter type through out arguments in one call.
        /// </summary>
        bool GetChartDefatultSettingsByParameterType(int parameterType, out Int32 axisID, out Int32 chartTypeID, out Int32 chartMinMaxUnit, out Double max, out Double min, out Int32 color, out bool autoscale, out bool inverted);
        /// <summary>
        /// Fills the caller's table with the default plot settings.
        /// </summary>
        bool GetDefaultPlotSettings(DataTable dtParametersPlotSettings);
        /// <summary>
        /// The unit ID comes back through the out parameter.
        /// </summary>
        bool GetUnitIdFromDefaultPlotSettingsByParameterType(int parameterTypeId, out int unitId);
        /// <summary>
        /// Note the argument order: max and min come before the parameter type.
        /// </summary>
        bool UpdatedefaultMinMax4PlotSettingsByParameterType(Double max, Double min, Int32 parameterType);
                       
        /*
         * Baro compensation options
         */
        DataTable LoadAllVerticalReferenceDatum();
        /// <summary>
        /// Per-location options, keyed by location ID. The Default members below hold a
        /// project-wide set keyed by project ID.
        /// </summary>
        bool GetBaroCompensationOptions(int locationID, DataTable dataTable);
        /// <summary>
        /// Save and Update take identical arguments.
        /// </summary>
        bool SaveBaroCompensationOptions(Int32 locationId, Int32 gravityType, int gravity_unit_id, Double gravity_value, int latitude_unit_id, Double latitude_value, Int32 altitude_unit_id, Double altitude_value, Int32 densityType, Int32 tds_unit_id, Double tds_value);
        bool UpdateBaroCompensationOptions(Int32 locationId, Int32 gravityType, int gravity_unit_id, Double gravity_value, int latitude_unit_id, Double latitude_value, Int32 altitude_unit_id, Double altitude_value, Int32 densityType, Int32 tds_unit_id, Double tds_value);
        bool DeleteBaroCompensationOptions(int locationID);
        /// <summary>
        /// The project-wide defaults also carry a barometric location ID, which the per-location
        /// options do not have.
        /// </summary>
        bool GetDefaultBaroCompensationOptions(int projectID, DataTable dataTable);
        bool SaveDefaultBaroCompensationOptions(int projectId, int barolocation_id, Int32 gravityType, int gravity_unit_id, Double gravity_value, int latitude_unit_id, Double latitude_value, Int32 altitude_unit_id, Double altitude_value, Int32 densityType, Int32 tds_unit_id, Double tds_value);
        bool UpdateDefaultBaroCompensationOptions(Int32 projectId, Int32 barolocation_id, Int32 gravityType, int gravity_unit_id, Double gravity_value, int latitude_unit_id, Double latitude_value, Int32 altitude_unit_id, Double altitude_value, Int32 densityType, Int32 tds_unit_id, Double tds_value);
        /// <summary>
        /// Removes the project's defaults by project ID.
        /// </summary>
        bool DeleteDefaultBaroCompensationOptions(int nProjectID);        
        /// <summary>
        /// altitude_use_toc and use_diverhub_baro_comp of the stored options; the update changes
        /// an options row that Save stored.
        /// </summary>
        bool GetBaroCompensationChoices(int locationID, DataTable dataTable);
        bool UpdateBaroCompensationChoices(Int32 locationId, bool altitudeUseToc, bool useDiverHubBaroComp);
        /// <summary>
        /// The project-level counterpart of the per-location choices above, with the same two
        /// flags.
        /// </summary>
        bool GetDefaultBaroCompensationChoices(int projectID, DataTable dataTable);
        bool UpdateDefaultBaroCompensationChoices(Int32 projectId, bool altitudeUseToc, bool useDiverHubBaroComp);

        /*
        * Quick program settings
        */
        bool GetQuickProgramSettings(int projectID, DataTable dataTable);
        /// <summary>
        /// Save and Update take identical arguments keyed by project ID.
        /// </summary>
        bool SaveQuickProgramSettings(int projectId, Int32 samplemethodrate, Int32 samplemethodrateunit, string samplemethodvalue, bool syncdivertime, Int32 inputmpnametype, double barometricpressure, Int32 barometricpressureunit, string latestcsv);
        bool UpdateQuickProgramSettings(int projectId, Int32 samplemethodrate, Int32 samplemethodrateunit, string samplemethodvalue, bool syncdivertime, Int32 inputmpnametype, double barometricpressure, Int32 barometricpressureunit, string latestcsv);
        /// <summary>
        /// Removes by project ID.
        /// </summary>
        bool DeleteQuickProgramSettings(int nProjectID);


        /*
         * DXT
         */
        void GetDxtNetworkList(DataTable dxtNetworkList);
        /// <summary>
        /// Returns the default network's ID; GetDefaultDxtNetworkName returns its name.
        /// </summary>
        Int32 GetDefaultDxtNetwork();
        string GetDefaultDxtNetworkName();
        /// <summary>
        /// Marks a network as default by its ID.
        /// </summary>
        bool SetNetworkAsDefault(Int32 SelectedNetworkId);
        string GetNetworkNameById(Int32 NetworkId);
        bool DeleteNetwork(Int32 SelectedNetworkId);
        /// <summary>
        /// The caller supplies the network's numeric ID and its string ID together with the name.
        /// </summary>
        bool AddNetwork(string NetworkName, Int32 NetworkId, string NetworkStringId);
        /// <summary>
        /// These getters and setters read and write single stored integer values: two session
        /// values and a baud rate.
        /// </summary>
        Int32 GetDgsWakeUpSession();
        void SetDgsWakeUpSession(int dgsWakeUpSession);
        Int32 GetDgsCommunicationSession();
        void SetDgsCommunicationSession(int getDgsCommunicationSession);
        Int32 GetMaxBaudRateForDataDownload();
        /// <summary>
        /// Takes the maximum baud rate as a plain Int32.
        /// </summary>
        void SetMaxBaudRateForDataDownload(Int32 baudRate);
        /// <summary>
        /// The remembered DiverHUB sign-in; empty strings when none.
        /// </summary>
        String GetDiverHubUsername();
        /// <summary>
        /// Read separately from the username but written together with it by
        /// SetDiverHubUsernamePassword.
        /// </summary>
        String GetDiverHubPassword();
        /// <summary>
        /// Sets both values in one call.
        /// </summary>
        void SetDiverHubUsernamePassword(String username, String password);
        /// <summary>
        /// The DXT inclusion list: mac_address of each, by address.
        /// </summary>
        void GetDxtFilterList(DataTable dxtFilterList);
        /// <summary>
        /// Adds by MAC address string.
        /// </summary>
        bool AddDxtFilter(String macAddress);
        /// <summary>
        /// False when no filter has the current address.
        /// </summary>
        bool UpdateDxtFilter(String currentMacAddress, String newMacAddress);
        /// <summary>
        /// These three return new DataTables per project: project data, location data and logger
        /// data.
        /// </summary>
        DataTable GetProjectData(int projectId);
        DataTable GetLocationData(int projectId);
        DataTable GetLoggerData(int projectId);
    }
}
