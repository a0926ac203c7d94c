/*
 * Turns rows read from an LDM database into DiverOffice business objects: a data series with its
 * location, logger identity, settings and measured parameters, a user sampling method, or a manual
 * measurement. ParseLdmDataSeriesInformation drives the series path. It builds the serial string
 * first, then finds or creates the location and its barometer location, then fills the settings
 * and one parameter per channel, plus an optional compensated-pressure parameter, from the
 * measurement table. CreateDataSettings stores the series level unit in m_ldm_unit and
 * ParseManualMeasurementInformation reads it, so a series must be parsed before any manual
 * measurement. DBNull in key columns or timestamps generally becomes CorruptedDBException, while
 * DBNull in measured values generally becomes 0.0.
 */
using System;
using System.Data;
using DiverOffice.BL;

namespace Telnetia.DiverOffice.LDM
{
    class LdmDbMapper
    {
        /// <summary>
        /// Level unit of the last series parsed, copied from the master value in
        /// CreateDataSettings. It stays null until a series has been parsed; in that case
        /// ParseManualMeasurementInformation fails at ToLower and returns null.
        /// </summary>
        private string m_ldm_unit;
        /// <summary>
        /// Fixed name for the extra compensated-pressure parameter, unlike the channel parameters,
        /// which take their names from the IDkanaal columns.
        /// </summary>
        private string COMPENSATED_PRESSURE_PARAMETER_NAME = "Compensated Pressure";

        public LdmDbMapper()
        {
        }

        /// <summary>
        /// Checks twelve required columns. DBNull becomes an empty string through ToString, so
        /// missing values count as unfilled, while values made only of spaces pass because nothing
        /// is trimmed. Each failing check overwrites error, so when several fields are empty only
        /// the last one in this order is reported, and the result is true only if error stays
        /// empty.
        /// </summary>
        public bool CheckMandatoryFieldsAreFilled(DataRow ldmDataSeries, out string error)
        {
            error = "";

            if (ldmDataSeries["LocatieCode"].ToString() == "")
            {
                error = "LocatieCode (location)" + AppStrings.appMsgMandatoryFieldNotFilled + " (Data series table - Meetreeks). Time Series SerialNumber/Location = " + ldmDataSeries["serieNr"].ToString() + "/" + ldmDataSeries["LocatieCode"].ToString();
            }
            if (ldmDataSeries["serieNr"].ToString() == "")
            {
                error = "SerieNr (serial number)" + AppStrings.appMsgMandatoryFieldNotFilled + " (Data series table - Meetreeks). Time Series SerialNumber/Location = " + "/" + ldmDataSeries["LocatieCode"].ToString();
            }
            if (ldmDataSeries["ImportDTNum"].ToString() == "")
            {
                error = "ImportDtNum (import date&time)" + AppStrings.appMsgMandatoryFieldNotFilled + " (Data series table - Meetreeks). Time Series SerialNumber/Location = " + ldmDataSeries["serieNr"].ToString() + "/" + ldmDataSeries["LocatieCode"].ToString();
            }
            if (ldmDataSeries["StartDTNum"].ToString() == "")
            {
                error = "StartDtNum (start date&time)" + AppStrings.appMsgMandatoryFieldNotFilled + " (Data series table - Meetreeks). Time Series SerialNumber/Location = " + ldmDataSeries["serieNr"].ToString() + "/" + ldmDataSeries["LocatieCode"].ToString();
            }
            if (ldmDataSeries["EindDTNum"].ToString() == "")
            {
                error = "EindDtNum (end data&time)" + AppStrings.appMsgMandatoryFieldNotFilled + " (Data series table - Meetreeks). Time Series SerialNumber/Location = " + ldmDataSeries["serieNr"].ToString() + "/" + ldmDataSeries["LocatieCode"].ToString();
            }
            if (ldmDataSeries["TypeNr"].ToString() == "")
            {
                error = "TypeNr (diver type)" + AppStrings.appMsgMandatoryFieldNotFilled + " (Logger table - Logger). Time Series SerialNumber/Location = " + ldmDataSeries["serieNr"].ToString() + "/" + ldmDataSeries["LocatieCode"].ToString();
            }
            if (ldmDataSeries["PeriodeEenheid"].ToString() == "")
            {
                error = "PeriodeEenheid (sample rate unit)" + AppStrings.appMsgMandatoryFieldNotFilled + "(Data series table - Meetreeks). Time Series SerialNumber/Location = " + ldmDataSeries["serieNr"].ToString() + "/" + ldmDataSeries["LocatieCode"].ToString();
            }
            if (ldmDataSeries["PeriodeDuur"].ToString() == "")
            {
                error = "PeriodeDuur (sample rate)" + AppStrings.appMsgMandatoryFieldNotFilled + "(Data series table - Meetreeks). Time Series SerialNumber/Location = " + ldmDataSeries["serieNr"].ToString() + "/" + ldmDataSeries["LocatieCode"].ToString();
            }
            if (ldmDataSeries["BemonsterMethode"].ToString() == "")
            {
                error = "BemonsterMethode (sample rate method)" + AppStrings.appMsgMandatoryFieldNotFilled + "(Data series table - Meetreeks). Time Series SerialNumber/Location = " + ldmDataSeries["serieNr"].ToString() + "/" + ldmDataSeries["LocatieCode"].ToString();
            }
            if (ldmDataSeries["CompStatusNr"].ToString() == "")
            {
                error = "CompStatusNr (compensate status)" + AppStrings.appMsgMandatoryFieldNotFilled + "(Data series table - Meetreeks). Time Series SerialNumber/Location = " + ldmDataSeries["serieNr"].ToString() + "/" + ldmDataSeries["LocatieCode"].ToString();
            }
            if (ldmDataSeries["NivoEenheid"].ToString() == "")
            {
                error = "NivoEenheid (application unit)" + AppStrings.appMsgMandatoryFieldNotFilled + " (Logger table - Logger). Time Series SerialNumber/Location = " + ldmDataSeries["serieNr"].ToString() + "/" + ldmDataSeries["LocatieCode"].ToString();
            }
            if (ldmDataSeries["BereikNivo"].ToString() == "")
            {
                error = "BereikNivo (range)" + AppStrings.appMsgMandatoryFieldNotFilled + " (Logger table - Logger). Time Series SerialNumber/Location = " + ldmDataSeries["serieNr"].ToString() + "/" + ldmDataSeries["LocatieCode"].ToString();
            }
            return error == "";
        }
        /// <summary>
        /// The serial string is built first, so a row whose type, status or range can't be read
        /// throws before ParseLocation adds any location. Every row of dtMeasurements becomes one
        /// record in every parameter of this series.
        /// </summary>
        public DataSeries ParseLdmDataSeriesInformation(DataRow ldmDataSeries, DataTable dtMeasurements)
        {
            string serialInformation = GenerateSerialInformation(ldmDataSeries);
            Location lLocation = ParseLocation(ldmDataSeries);
            LoggerUnchangeableInformation lLogger = ParseLogger(serialInformation);


            return ParseDataSerie(lLocation, lLogger, ldmDataSeries, dtMeasurements, serialInformation);
        }
        /// <summary>
        /// The Cluster column holds '*'-separated byte values that are grouped three at a time into
        /// clusters. The Unit column picks the enum used to format BaseSampleRate.
        /// </summary>
        public SamplingMethod ParseSamplingMethodInformation(DataRow drSamplingMethod)
        {
            SamplingMethod lSamplingMethod = new SamplingMethod();

            lSamplingMethod.ShortName = drSamplingMethod["Naam"].ToString();
            lSamplingMethod.DisplayName = drSamplingMethod["Waarde"].ToString();
            lSamplingMethod.Description = drSamplingMethod["Description"].ToString();
            LoggerSampleRateUnit sampleRateUnit = SamplingMethod.GetSampleRateUnitEnum(drSamplingMethod["Unit"].ToString());
            lSamplingMethod.BaseSampleRate = SamplingMethod.GenerateSampleRateCommandString(drSamplingMethod["BaseSampleRate"].ToString(), sampleRateUnit);
            lSamplingMethod.MethodClusters = ArrayOfBytesToClusterCollection(StringToByteArray(drSamplingMethod["Cluster"].ToString()));

            return lSamplingMethod;
        }
        public ManualMeasurement ParseManualMeasurementInformation(DataRow drManualMeasurement)
        {
            ManualMeasurementController drManualMeasurementController = ManualMeasurementController.GetInstance();
            DateTime date;
            DateTime time;
            double val;
            ManualMeasurement mm = new ManualMeasurement();
            // Any exception in this block, such as a date or level that can't be converted, is
            // caught. Its message goes to the console and null is returned, so callers must skip
            // null results.
            try
            {

                date = Convert.ToDateTime(drManualMeasurement["MasterDate"]);
                time = Convert.ToDateTime(drManualMeasurement["MasterTime"]);
                val = Convert.ToDouble(drManualMeasurement["MasterLevel"]);

                mm.Date = date;
                mm.Time = time;

                Location location = new Location();
                location.Name = drManualMeasurement["LocatieCode"].ToString();
                //If the exists but is empty
                if (location.Name.Trim() != "")
                {
                    // Unlike ParseLocation, this path does not call AddNewLocation.
                    location = LocationController.GetInstance().GetExistingLocation(drManualMeasurement["LocatieCode"].ToString());
                    mm.LocationName = location.Name;
                    mm.LocationID = location.ID;
                    int lengthUnitID;
                    // When the last series' unit is neither meters nor feet (compared after
                    // lowercasing), the level is converted as a pressure into the application's
                    // current length unit, and that unit's ID is stored. Otherwise the value is
                    // kept as read, and the ID of the length unit with the LDM unit's name is
                    // used.
                    if (m_ldm_unit.ToLower() != UnitConvertWrapper.Meter && m_ldm_unit.ToLower() != UnitConvertWrapper.Feet)
                    {
                        string m_app_unit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.LengthUnit.ExportName;
                        val = UnitConvertWrapper.ConvertPressure(val, m_ldm_unit, m_app_unit);
                        lengthUnitID = ApplicationUnitController.GetInstance().CurrentApplicationUnits.LengthUnit.UnitID;
                    }
                    else
                    {
                        lengthUnitID = ApplicationUnitController.GetInstance().LengthUnits.GetApplicationUnit(m_ldm_unit).UnitID;
                    }
                    // Convert.ToDecimal throws OverflowException for NaN or values outside decimal
                    // range, and the catch turns that into a null result.
                    mm.Value = Convert.ToDecimal(val);
                    mm.LengthUnitID = lengthUnitID;
                }
                else
                {
                    // A blank location code yields null rather than a measurement without a
                    // location.
                    mm = null;
                }

            }
            catch (Exception ex)
            {
                mm = null;
                Console.WriteLine(ex.Message);
            }

            return mm;
        }
        /// <summary>
        /// Returns the stored location of that name if one exists, and in that case ignores this
        /// row's Barometer and BaroLocatieCode values. Otherwise it creates the location, linking a
        /// barometer only when the new location is not itself a barometer and BaroLocatieCode is
        /// not blank. The barometer location is found or added first, so its ID exists before the
        /// main location is saved.
        /// </summary>
        private Location ParseLocation(DataRow dataRow)
        {
            LocationController lLocationController = LocationController.GetInstance();

            string locationName = dataRow["LocatieCode"].ToString();
            Location lLocation = new Location();

            if (lLocationController.DoesLocationNameExist(locationName))
            {
                lLocation = lLocationController.GetExistingLocation(locationName);
            }
            else
            {
                lLocation.Name = locationName;
                lLocation.IsBaro = (dataRow["Barometer"].ToString() == "B");

                string baroNameCandidate = dataRow["BaroLocatieCode"].ToString().Trim();
                if (!baroNameCandidate.Equals("") && !lLocation.IsBaro)
                {
                    Location lBaroLocation = new Location();
                    if (lLocationController.DoesLocationNameExist(baroNameCandidate))
                    {
                        lBaroLocation = lLocationController.GetExistingLocation(baroNameCandidate);
                    }
                    else
                    {
                        lBaroLocation.Name = baroNameCandidate;
                        lBaroLocation.IsBaro = true;
                        // The location returned by AddNewLocation replaces the local object, and
                        // its ID is what gets linked below.
                        lBaroLocation = lLocationController.AddNewLocation(lBaroLocation);
                    }
                    lLocation.BaroLocationID = lBaroLocation.ID;
                }
                lLocation = lLocationController.AddNewLocation(lLocation);
            }


            return lLocation;
        }
        private LoggerUnchangeableInformation ParseLogger(string serialInformation)
        {
            return new LoggerUnchangeableInformation(serialInformation);
        }
        /// <summary>
        /// CreateDataSettings runs before the parameter collection is built, so m_ldm_unit is
        /// already set even if building the parameters then throws.
        /// </summary>
        private DataSeries ParseDataSerie(Location location, LoggerUnchangeableInformation logger, DataRow drDataSerie, DataTable dtMeasurements, string serialInformation)
        {
            DataSeries lDataSerie = new DataSeries();
            lDataSerie.LocationInformation = location;
            lDataSerie.Settings = CreateDataSettings(drDataSerie, serialInformation);
            lDataSerie.LoggerBasic = logger;
            lDataSerie.ParameterList = CreateLoggerParameterCollection(drDataSerie, dtMeasurements);

            return lDataSerie;
        }

        /// <summary>
        /// Timestamps are OLE Automation dates: whole days plus a fraction for the time of day, so
        /// a fraction of .5 gives 12:00. Only InvalidCastException, which Convert raises on DBNull,
        /// becomes CorruptedDBException here. A CorruptedDBException from GenerateSampleRate, and
        /// any other exception, go to the general catch and are rethrown.
        /// </summary>
        private DataSeriesSettings CreateDataSettings(DataRow dataRow, string serialInformation)
        {
            try
            {
                DataSeriesSettings lDataSerieSetting = new DataSeriesSettings();

                DateTime downloadTime = DateTime.FromOADate(Convert.ToDouble(dataRow["ImportDTNum"]));
                DateTime startTime = DateTime.FromOADate(Convert.ToDouble(dataRow["StartDTNum"]));
                DateTime endTime = DateTime.FromOADate(Convert.ToDouble(dataRow["EindDTNum"]));

                lDataSerieSetting.DownloadTime = downloadTime;
                lDataSerieSetting.StartTime = startTime;
                lDataSerieSetting.EndTime = endTime;

                lDataSerieSetting.SampleMode = GenerateSampleMode(dataRow);
                lDataSerieSetting.SampleRate = GenerateSampleRate(dataRow);
                lDataSerieSetting.InstrumentNumber = dataRow["InstrumentNr"].ToString();
                lDataSerieSetting.SerialInformation = serialInformation;
                lDataSerieSetting.CompensationStatusID = GetCompensatedStatus(Convert.ToInt32(dataRow["CompStatusNr"]));
                // Type 13 series always get a master level of 0, and for other types a DBNull
                // MasterNivo also falls back to 0. The level unit comes from NivoEenheid either
                // way.
                if (!dataRow["TypeNr"].ToString().Equals(("13")))
                {
                    double masterLevel;
                    try
                    {
                        masterLevel = Convert.ToDouble(dataRow["MasterNivo"]);
                    }
                    catch (InvalidCastException)
                    {
                        masterLevel = 0.0;
                    }
                    lDataSerieSetting.Master = new ValueUnit(masterLevel, dataRow["NivoEenheid"].ToString());
                }
                else
                {
                    lDataSerieSetting.Master = new ValueUnit(0.0, dataRow["NivoEenheid"].ToString());
                }


                // Altitude is always recorded in meters, and DBNull gives 0.
                double altitude = 0.0;
                try
                {
                    altitude = Convert.ToDouble(dataRow["Hoogte"]);
                }
                catch (InvalidCastException)
                {
                    altitude = 0.0;
                }

                lDataSerieSetting.Altitude = new ValueUnit(altitude, "m");
                m_ldm_unit = lDataSerieSetting.Master.ExportUnit;

                return lDataSerieSetting;
            }
            catch (InvalidCastException ex)
            {
                throw new CorruptedDBException(ex.Message + " -*- " + ex.StackTrace, ex.InnerException);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Builds the first channel's parameter. Types 14, 15 and 16 get a lower bound of 400
        /// instead of 0, and a series whose SerieNr is "METEO" gets an upper bound of 1000 instead
        /// of BereikNivo. A Flowman type, as decided by Logger.IsFlowMan, changes only the
        /// parameter type.
        /// </summary>
        private LoggerParameter CreateLoggerParameterPressure(DataRow dataRow, DataTable dtRecords)
        {
            int loggerType;
            try
            {
                loggerType = Convert.ToInt32(dataRow["TypeNr"]);
            }
            catch (InvalidCastException ex)
            {
                throw new CorruptedDBException(ex.Message + " -*- " + ex.StackTrace, ex.InnerException);
            }

            string parameterName = dataRow["IDkanaal1"].ToString();
            ParameterType parameterType = ParameterType.Pressure;
            string lowerBoundary = "0";
            string upperBoundary = "0";
            if (Logger.IsFlowMan(loggerType))
            {
                parameterType = ParameterType.Flowman;
            }
            if (loggerType == 14 || loggerType == 15 || loggerType == 16)
            {
                lowerBoundary = "400";
            }
            else
            {
                lowerBoundary = "0";
            }

            if (dataRow["SerieNr"].ToString().Equals("METEO"))
            {
                upperBoundary = "1000";
            }
            else
            {
                upperBoundary = dataRow["BereikNivo"].ToString();
            }
            string unit = dataRow["NivoEenheid"].ToString();
            LoggerParameter lLoggerParameter = new LoggerParameter(parameterName, parameterType, lowerBoundary, upperBoundary, unit);

            // One record per measurement row, in table order. A DBNull timestamp aborts the whole
            // series with CorruptedDBException, while a DBNull value only becomes 0.0.
            for (int i = 0; i < dtRecords.Rows.Count; i++)
            {
                DateTime time;
                try
                {
                    time = DateTime.FromOADate(Convert.ToDouble(dtRecords.Rows[i]["DTNumeriek"]));
                }
                catch (InvalidCastException ex)
                {
                    throw new CorruptedDBException(ex.Message + " -*- " + ex.StackTrace, ex.InnerException);
                }

                double val = 0.0;
                // Barometer-flagged series, types 5, 6 and 13, and compensation status 5 read
                // DrukMetBaro, and every other series reads Druk. For example, a type 12 row with
                // status 1 and Barometer "N" reads Druk.
                if (KeepsDataIntoDrukMetBaro(dataRow))
                {
                    try
                    {
                        val = Convert.ToDouble(dtRecords.Rows[i]["DrukMetBaro"]);
                    }
                    catch (InvalidCastException)
                    {
                        val = 0.0;
                    }
                }
                else
                {
                    try
                    {
                        val = Convert.ToDouble(dtRecords.Rows[i]["Druk"]);
                    }
                    catch (InvalidCastException)
                    {
                        val = 0.0;
                    }
                }

                lLoggerParameter.Records.Add(new LoggerRecord(time, val));
            }

            return lLoggerParameter;
        }
        /// <summary>
        /// Second channel. Its bounds of -20 to 100 and its unit ºC are fixed rather than read from
        /// the row, and DBNull readings in Temperatuur become 0.0.
        /// </summary>
        private LoggerParameter CreateLoggerParameterTemperature(string parameterName, DataTable dtRecords)
        {
            ParameterType parameterType = ParameterType.Temperature;
            string lowerBoundary = "-20";
            string upperBoundary = "100";
            string unit = "ºC";

            LoggerParameter lLoggerParameter = new LoggerParameter(parameterName, parameterType, lowerBoundary, upperBoundary, unit);

            for (int i = 0; i < dtRecords.Rows.Count; i++)
            {
                DateTime time;
                try
                {
                    time = DateTime.FromOADate(Convert.ToDouble(dtRecords.Rows[i]["DTNumeriek"]));
                }
                catch (InvalidCastException ex)
                {
                    throw new CorruptedDBException(ex.Message + " -*- " + ex.StackTrace, ex.InnerException);
                }

                double val;
                try
                {
                    val = Convert.ToDouble(dtRecords.Rows[i]["Temperatuur"]);
                }
                catch (InvalidCastException)
                {
                    val = 0.0;
                }

                lLoggerParameter.Records.Add(new LoggerRecord(time, val));
            }

            return lLoggerParameter;
        }
        /// <summary>
        /// Third channel, built only for three-channel types. The name comes from IDkanaal3, the
        /// upper bound from BereikKanaal3 and the values from kanaal3, and the unit is always
        /// mS/cm. DBNull values become 0.0, while a DBNull TypeNr or timestamp raises
        /// CorruptedDBException.
        /// </summary>
        private LoggerParameter CreateLoggerParameterConductivity(DataRow dataRow, DataTable dtRecords)
        {
            int loggerType;
            try
            {
                loggerType = Convert.ToInt32(dataRow["TypeNr"]);
            }
            catch (InvalidCastException ex)
            {
                throw new CorruptedDBException(ex.Message + " -*- " + ex.StackTrace, ex.InnerException);
            }

            string parameterName = dataRow["IDkanaal3"].ToString();
            ParameterType parameterType = ParameterType.Conductivity;
            string lowerBoundary = "0";
            string upperBoundary = dataRow["BereikKanaal3"].ToString();
            string unit = "mS/cm";
            if (loggerType == 12 || loggerType == 9)
            {
                unit = "mS/cm";
            }
            LoggerParameter lLoggerParameter = new LoggerParameter(parameterName, parameterType, lowerBoundary, upperBoundary, unit);
            for (int i = 0; i < dtRecords.Rows.Count; i++)
            {
                DateTime time;
                try
                {
                    time = DateTime.FromOADate(Convert.ToDouble(dtRecords.Rows[i]["DTNumeriek"]));
                }
                catch (InvalidCastException ex)
                {
                    throw new CorruptedDBException(ex.Message + " -*- " + ex.StackTrace, ex.InnerException);
                }

                double val = 0.0;
                try
                {
                    val = Convert.ToDouble(dtRecords.Rows[i]["kanaal3"]);
                }
                catch (InvalidCastException)
                {
                    val = 0.0;
                }
                lLoggerParameter.Records.Add(new LoggerRecord(time, val));
            }

            return lLoggerParameter;
        }
        /// <summary>
        /// Bounds follow the pressure channel's rule, with a lower bound of 400 for types 14 to 16
        /// and BereikNivo as upper bound, but without the METEO case. Values are always read from
        /// DrukMetBaro, whatever the Barometer flag says.
        /// </summary>
        private LoggerParameter CreateLoggerParameterCompensatedPressure(DataRow dataRow, DataTable dtRecords)
        {
            int loggerType;
            try
            {
                loggerType = Convert.ToInt32(dataRow["TypeNr"]);
            }
            catch (InvalidCastException ex)
            {
                throw new CorruptedDBException(ex.Message + " -*- " + ex.StackTrace, ex.InnerException);
            }

            string parameterName = COMPENSATED_PRESSURE_PARAMETER_NAME;
            ParameterType parameterType = ParameterType.CompensatedPressure;
            string lowerBoundary = "0";
            if (loggerType == 14 || loggerType == 15 || loggerType == 16)
            {
                lowerBoundary = "400";
            }
            else
            {
                lowerBoundary = "0";
            }

            string uppderBoundary = dataRow["BereikNivo"].ToString();
            string unit = dataRow["NivoEenheid"].ToString();
            LoggerParameter lLoggerParameter = new LoggerParameter(parameterName, parameterType, lowerBoundary, uppderBoundary, unit);

            for (int i = 0; i < dtRecords.Rows.Count; i++)
            {
                DateTime time;

                try
                {
                    time = DateTime.FromOADate(Convert.ToDouble(dtRecords.Rows[i]["DTNumeriek"]));
                }
                catch (InvalidCastException ex)
                {
                    throw new CorruptedDBException(ex.Message + " -*- " + ex.StackTrace, ex.InnerException);
                }

                double val = 0.0;
                try
                {
                    val = Convert.ToDouble(dtRecords.Rows[i]["DrukMetBaro"]);
                }
                catch (InvalidCastException)
                {
                    val = 0.0;
                }

                lLoggerParameter.Records.Add(new LoggerRecord(time, val));
            }

            return lLoggerParameter;
        }
        /// <summary>
        /// Parameter order is pressure, then temperature (2- and 3-channel types), then conductivity
        /// (3-channel types only), then compensated pressure when CompStatusNr is 2 or 3. ParameterID equals the array
        /// index. For example, type 12 with status 3 gives 4 parameters with IDs 0 to 3, and type 7
        /// with status 2 gives pressure, temperature and compensated pressure with IDs 0 to 2.
        /// </summary>
        private LoggerParameterCollection CreateLoggerParameterCollection(DataRow dataRow, DataTable dtRecords)
        {
            try
            {
                int loggerType;
                int compensatedStatus;
                try
                {
                    loggerType = Convert.ToInt32(dataRow["TypeNr"]);
                    compensatedStatus = Convert.ToInt32(dataRow["CompStatusNr"]);
                }
                catch (InvalidCastException ex)
                {
                    throw new CorruptedDBException(ex.Message + " -*- " + ex.StackTrace, ex.InnerException);
                }

                int chanelsQ = this.GetNumberOfChannels(loggerType);
                // parametersQ is at least 1 because every type has one or more channels, so the
                // pressure parameter is always created.
                int parametersQ = chanelsQ;

                bool keepsCompensatedPressure = (compensatedStatus == 2 || compensatedStatus == 3);
                if (keepsCompensatedPressure)
                {
                    parametersQ++;
                }

                // The array length matches the number of slots filled below for every channel
                // count, so no entry stays null.
                LoggerParameter[] lLoggerParameters = new LoggerParameter[parametersQ];

                int paramPosition = 0;
                if (parametersQ > 0)
                {
                    paramPosition = 0;
                    lLoggerParameters[paramPosition] = CreateLoggerParameterPressure(dataRow, dtRecords);
                    lLoggerParameters[paramPosition].ParameterID = paramPosition;
                }
                if (chanelsQ > 1)
                {
                    paramPosition++;
                    lLoggerParameters[paramPosition] = CreateLoggerParameterTemperature(dataRow["IDkanaal2"].ToString(), dtRecords);
                    lLoggerParameters[paramPosition].ParameterID = paramPosition;
                }
                // Whenever compensated pressure is kept, parametersQ is at least 2, so this block
                // is reached. For a one-channel type with status 2, the array holds pressure at ID
                // 0 and compensated pressure at ID 1.
                if (parametersQ > 1)
                {
                    if (chanelsQ == 3)
                    {
                        paramPosition++;
                        lLoggerParameters[paramPosition] = CreateLoggerParameterConductivity(dataRow, dtRecords);
                        lLoggerParameters[paramPosition].ParameterID = paramPosition;
                    }
                    if (keepsCompensatedPressure)
                    {
                        paramPosition++;
                        lLoggerParameters[paramPosition] = CreateLoggerParameterCompensatedPressure(dataRow, dtRecords);
                        lLoggerParameters[paramPosition].ParameterID = paramPosition;
                    }
                }

                return new LoggerParameterCollection(lLoggerParameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Types 9 and 12 have three channels and types 7, 10, 14, 15 and 16 have two. Every other
        /// value, unknown ones included, has one.
        /// </summary>
        private int GetNumberOfChannels(int logerType)
        {
            int numberOfChanels = 1;
            switch (logerType)
            {
                case 9:
                case 12:
                    numberOfChanels = 3;
                    break;
                case 7:
                case 10:
                case 14:
                case 15:
                case 16:
                    numberOfChanels = 2;
                    break;
                default:
                    numberOfChanels = 1;
                    break;
            }

            return numberOfChanels;
        }
        /// <summary>
        /// For method "L" (after trimming), three digits are appended: Variatieperc times ten,
        /// converted to an integer and zero-padded. So 2.5 gives "L025", and a DBNull percentage
        /// gives "L001". Other methods are returned as read.
        /// </summary>
        private string GenerateSampleMode(DataRow dataRow)
        {
            string sampleMethod = dataRow["BemonsterMethode"].ToString();
            if (sampleMethod.Trim() == "L")
            {
                int variation;
                try
                {
                    variation = Convert.ToInt32((Convert.ToDouble(dataRow["Variatieperc"]) * 10.0));
                }
                catch (InvalidCastException)
                {
                    variation = 1;
                }
                sampleMethod = sampleMethod + variation.ToString().PadLeft(3, '0');
            }
            return sampleMethod;
        }
        /// <summary>
        /// Formats PeriodeDuur into a fixed pattern chosen by unit letter: H with 6 gives "00
        /// 06:00:00 0", M with 15 gives "00 00:15:00 0", and S with 30 gives "00 00:00:30 0". Any
        /// unlisted unit letter leaves the default string. PadLeft only adds zeros, so a value of
        /// 100 or more produces three digits in its field. A DBNull PeriodeDuur raises
        /// CorruptedDBException.
        /// </summary>
        private string GenerateSampleRate(DataRow dataRow)
        {
            string sample_rate = "00 01:00:00 0";
            string sampleRateUnit = dataRow["PeriodeEenheid"].ToString();
            int sampleRateValue;
            try
            {
                sampleRateValue = Convert.ToInt32(dataRow["PeriodeDuur"]);
            }
            catch (InvalidCastException ex)
            {
                throw new CorruptedDBException(ex.Message + " -*- " + ex.StackTrace, ex.InnerException);
            }

            if (sampleRateUnit.Equals("H"))
            {
                sample_rate = "00 " + sampleRateValue.ToString().PadLeft(2, '0') + ":00:00 0";
            }
            else if (sampleRateUnit.Equals("M"))
            {
                sample_rate = "00 00:" + sampleRateValue.ToString().PadLeft(2, '0') + ":00 0";
            }
            else if (sampleRateUnit.Equals("S"))
            {
                sample_rate = "00 00:00:" + sampleRateValue.ToString().PadLeft(2, '0') + " 0";
            }
            else if (sampleRateUnit.Equals("T"))
            {
                sample_rate = "00 00:00:00" + sampleRateValue.ToString().PadLeft(2, '0');
            }

            return sample_rate;
        }
        /// <summary>
        /// Builds the string LoggerUnchangeableInformation is created from: a two-letter prefix,
        /// "00-", the trimmed serial number, two spaces, the channel count, the TypeNr text and a
        /// final dot. For example, serial "AB123" of type 12, not vented, with Barometer "N", gives
        /// ".N00-AB123  312.", which is 5 + 7 + 1 + 2 + 1 = 16 characters. Any other length throws
        /// CustomBLException.
        /// </summary>
        private string GenerateSerialInformation(DataRow dataRow)
        {
            string serial_first_half;
            int loggerType;
            int compensatedStatus;
            double applicationRange;
            try
            {
                loggerType = Convert.ToInt32(dataRow["TypeNr"]);
                compensatedStatus = Convert.ToInt32(dataRow["CompStatusNr"]);
                applicationRange = Convert.ToDouble(dataRow["BereikNivo"]);
            }
            catch (InvalidCastException ex)
            {
                throw new CorruptedDBException(ex.Message + " -*- " + ex.StackTrace, ex.InnerException);
            }
            string unit = dataRow["NivoEenheid"].ToString();

            string baroMode = dataRow["Barometer"].ToString();
            string serialNumber = dataRow["SerieNr"].ToString();
            double logger_range_in_cmH2O;
            try
            {
                // Any failure here leaves the range at 0, which counts as not vented. This
                // includes a BereikNivo that is not stored as a double, because the unboxing cast
                // needs exactly a double.
                logger_range_in_cmH2O = UnitConvertWrapper.ConvertLengthToCM((double)dataRow["BereikNivo"], dataRow["NivoEenheid"].ToString());
            }
            catch (Exception)
            {
                logger_range_in_cmH2O = 0.0;
            }
            // Only ranges of exactly 150 or 750 cmH2O mark the logger as vented, which makes the
            // first prefix letter "B".
            bool is_vented = (logger_range_in_cmH2O == 150.0 || logger_range_in_cmH2O == 750.0);
            //Logger has no SerieNr - init case
            if (dataRow["SerieNr"].ToString() == "")
            {
                // A candidate here means status 5 on a type other than 5, 6 or 13.
                if (IsABaroCandidate(loggerType, compensatedStatus))
                {
                    serial_first_half = "BB";
                }
                else
                {
                    serial_first_half = ".N";
                }
            }
            else
            {
                if (loggerType != 13)
                {
                    //calculates the the diver range in cmH2O
                    double range_in_cmH2O = UnitConvertWrapper.ConvertPressureToCMH2O(applicationRange, unit);
                }
                if (is_vented)
                {
                    serial_first_half = "B";
                }
                else
                {
                    serial_first_half = ".";
                }
                if (baroMode == "B")
                {
                    serial_first_half = serial_first_half + "B";
                }
                else
                {
                    serial_first_half = serial_first_half + "N";
                }
            }

            serial_first_half = serial_first_half + "00-";

            string serial_second_half = serialNumber.Trim() + "  ";
            serial_second_half = serial_second_half + GetNumberOfChannels(loggerType);
            serial_second_half = serial_second_half + dataRow["TypeNr"].ToString() + ".";

            string serialInfo = serial_first_half + serial_second_half;
            if (serialInfo.Length != 16)
            {
                throw new CustomBLException(AppStrings.appMsgErroCreatingSerialInformation);
            }
            return serialInfo;
        }
        /// <summary>
        /// True for compensation status 5 on any type except 5, 6 and 13. It only affects the
        /// prefix of a row without a serial number.
        /// </summary>
        private bool IsABaroCandidate(int loggerType, int compensateStatus)
        {
            return (loggerType != 5 && loggerType != 6 && loggerType != 13 && compensateStatus == 5);
        }
        /// <summary>
        /// Decides whether pressure values come from DrukMetBaro instead of Druk. It is true when
        /// Barometer is "B", when the type is 5, 6 or 13, or when the compensation status is 5. A
        /// DBNull TypeNr or CompStatusNr raises CorruptedDBException even when Barometer alone
        /// would decide.
        /// </summary>
        private bool KeepsDataIntoDrukMetBaro(DataRow dataRow)
        {
            bool baroIsUsed = (dataRow["Barometer"].ToString() == "B");
            int loggerType;
            int compensatedStatus;
            try
            {
                loggerType = Convert.ToInt32(dataRow["TypeNr"]);
                compensatedStatus = Convert.ToInt32(dataRow["CompStatusNr"]);
            }
            catch (InvalidCastException ex)
            {
                throw new CorruptedDBException(ex.Message + " -*- " + ex.StackTrace, ex.InnerException);
            }

            bool usesMultiMonitoring = (loggerType == 5 || loggerType == 6 || loggerType == 13 || compensatedStatus == 5);

            return baroIsUsed || usesMultiMonitoring;
        }


        /// <summary>
        /// Accepts types 7, 9, 10 and 12 through 16 and rejects all others. Type 13 is accepted
        /// even though GetNumberOfChannels gives it one channel.
        /// </summary>
        public bool LoggerSupported(int loggerType)
        {
            switch (loggerType)
            {
                case 7:
                case 9:
                case 10:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Only 2 and 3 (no compensation and auto compensation, the series that keep a compensated
        /// pressure) give Compensated. Every other value, including unknown ones (manual
        /// compensation), maps to Uncompensated.
        /// </summary>
        private CompensationStatus GetCompensatedStatus(int ldmCompensatedStatusId)
        {
            switch (ldmCompensatedStatusId)
            {
                case 1: return CompensationStatus.Uncompensated;
                case 2: return CompensationStatus.Compensated;
                case 3: return CompensationStatus.Compensated;
                case 4: return CompensationStatus.Uncompensated;
                case 5: return CompensationStatus.Uncompensated;
                case 6: return CompensationStatus.Uncompensated;
                default: return CompensationStatus.Uncompensated;
            }
        }

        /// <summary>
        /// Splits on '*' and drops the last element, so the text after the final separator is never
        /// read. For example, "0*10*2*" gives bytes 0, 10 and 2, and an empty string gives an empty
        /// array. Each kept element must be a whole number from 0 to 255, or Convert.ToByte throws.
        /// </summary>
        private byte[] StringToByteArray(string stringClusters)
        {

            char[] chr = "*".ToCharArray();
            string[] stringClustersArray = stringClusters.Split(chr);

            //The last element of the array is "\0"
            byte[] byteClusters = new byte[stringClustersArray.Length - 1];

            for (int i = 0; i < (stringClustersArray.Length - 1); i++)
            {
                byteClusters[i] = Convert.ToByte(stringClustersArray[i]);
            }

            return byteClusters;
        }
        /// <summary>
        /// Every three bytes form one cluster with a 1-based ID: the first two bytes are a
        /// high-byte-first sample count and the third is the interval count. The bytes 1, 44 and 5
        /// give ID 1 with 1*256+44 = 300 samples and 5 intervals. Trailing bytes that don't fill a
        /// group of three are ignored.
        /// </summary>
        private SamplingMethodClusterCollection ArrayOfBytesToClusterCollection(byte[] arrayOfBytes)
        {
            int numberOfElements = (Convert.ToInt32(arrayOfBytes.Length / 3));
            SamplingMethodClusterCollection smcc = new SamplingMethodClusterCollection(numberOfElements);
            for (int i = 0; i < numberOfElements; i++)
            {
                smcc[i].ID = (i + 1);
                smcc[i].NumberOfSamples = (int)arrayOfBytes[i * 3] * 256 + (int)arrayOfBytes[i * 3 + 1];
                smcc[i].NumberOfIntervals = (int)arrayOfBytes[i * 3 + 2];
            }
            return smcc;
        }
    }
}
