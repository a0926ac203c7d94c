/*
 * Reads and writes the chart settings kept in the Parameters and ParametersPlotSettings tables,
 * and the logger setup rows of LocationLoggerSettings. Every method runs through the class's
 * single shared command m_cmd, so each one first clears its parameter list and replaces its text.
 * Row keys such as IDs go straight into the SQL text, while the values being stored go in as typed
 * parameters. For those parameters the methods add the parameter, call Prepare, and only then
 * assign the value. The two insert methods then return the new row's key through GetNewIdentity,
 * and every SqlCeException is passed to ShowErrors.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;

namespace DiverOffice.DB
{
    public partial class SSCEDataDB : IDataDB
    {        
        #region IDataDB Members
        //=============================
        // Table Parameters
        //=============================
        public void UpdateParameterChartType(int nParameterID, int nChartTypeID,
            bool applySettingsToAllSeries, bool setAsDefault)
        {
            // Despite its name, this holds the parameter_type_id of nParameterID, not a parameter
            // ID. If no row matches, or the column is NULL, it stays -1, and the type-keyed
            // updates below then filter on parameter_type_id=-1.
            int parameterId = -1;
            SqlCeDataReader reader = null;
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "select parameter_type_id from parameters where parameter_id=" +
                            nParameterID;

                reader = m_cmd.ExecuteReader();

                // Every returned row is read, so if several rows came back the last non-null type
                // wins.
                while (reader.Read())
                {
                    if (!reader.IsDBNull(0))
                    {
                        parameterId = reader.GetInt32(0);
                    }
                }
                // Closes the reader before m_cmd gets new text and is executed again for the
                // updates.
                reader.Close();
                // The per-type default in ParametersPlotSettings is written first. Because it is
                // keyed by the type read above, it covers every parameter of that type, not only
                // nParameterID.
                if (setAsDefault)
                {
                    // Update default settings
                    m_cmd.Parameters.Clear();

                    m_cmd.CommandText = 
                        "UPDATE ParametersPlotSettings SET chart_type_id=@chart_type_id" +
                            " WHERE parameter_type_id=" + parameterId;

                    // The same steps repeat for every typed parameter in this file: add it,
                    // Prepare the command, then set its Value before executing.
                    m_cmd.Parameters.Add(new SqlCeParameter("@chart_type_id", SqlDbType.Int));
                    m_cmd.Prepare();
                    m_cmd.Parameters["@chart_type_id"].Value = nChartTypeID;

                    m_cmd.ExecuteNonQuery();
                }

                m_cmd.Parameters.Clear();

                string strCommandText = "UPDATE Parameters SET chart_type_id=@chart_type_id";
                // This choice sets how wide the change reaches. Example: parameter 12 of type 3
                // with applySettingsToAllSeries true updates every Parameters row of type 3,
                // across all data series; with false, only row 12 changes.
                if (applySettingsToAllSeries)
                {
                    strCommandText += " WHERE parameter_type_id=" + parameterId;
                }
                else
                {
                    strCommandText += " WHERE parameter_id=" + nParameterID;
                }

                m_cmd.CommandText = strCommandText;

                m_cmd.Parameters.Add(new SqlCeParameter("@chart_type_id", SqlDbType.Int));
                m_cmd.Prepare();
                m_cmd.Parameters["@chart_type_id"].Value = nChartTypeID;

                m_cmd.ExecuteNonQuery();

                // Leaves m_cmd with an empty parameter list for the next method that uses it.
                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);

            }
        }

        /// <summary>
        /// Loads parameter_id, type, unit and chart range for every Parameters row of the given
        /// type into the caller's table. That column set is the shape
        /// UpdateParametersMaxMinForExisted expects back. Returns true once the fill has run, and
        /// false if a SqlCeException was handled.
        /// </summary>
        public bool GetParameterMaxMin(int parameterType, DataTable dt)
        {
            bool res = false;
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT parameter_id, parameter_type_id, parameter_unit, " +
                                     "chart_max_value, chart_min_value FROM Parameters where parameter_type_id =" + parameterType;

                SqlCeDataAdapter sda = new SqlCeDataAdapter(m_cmd);
                // Fill adds rows to whatever the table already holds, so the table is emptied
                // first to keep calls from piling up rows.
                dt.Clear();
                sda.Fill(dt);
                res = true;
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
            return res;
        }

        /// <summary>
        /// Writes each row's chart_max_value and chart_min_value back to the Parameters row named
        /// by its parameter_id. It runs one UPDATE per row, in table order. An empty table executes
        /// nothing and still returns true.
        /// </summary>
        public bool UpdateParametersMaxMinForExisted(DataTable dt)
        {
            bool res = false;
            try
            {
                string str = string.Empty;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // These unboxing casts need the cells to hold exactly double and int. A DBNull
                    // or a different numeric type throws InvalidCastException, which the
                    // SqlCeException handler does not catch.
                    double dChartMax = (double)dt.Rows[i]["chart_max_value"];
                    double dChartMin = (double)dt.Rows[i]["chart_min_value"];
                    int parameterID = (int)dt.Rows[i]["parameter_id"];

                    str = "UPDATE Parameters"
                            + " SET chart_max_value=@max, chart_min_value=@min"
                            + " WHERE parameter_id=" + parameterID;

                    // The command text changes with each row's ID, so the parameters are rebuilt
                    // and Prepare is called again on every pass.
                    m_cmd.Parameters.Clear();

                    m_cmd.CommandText = str;

                    m_cmd.Parameters.Add(new SqlCeParameter("@max", SqlDbType.Float));
                    m_cmd.Parameters.Add(new SqlCeParameter("@min", SqlDbType.Float));

                    m_cmd.Prepare();

                    m_cmd.Parameters["@max"].Value = (float)dChartMax;
                    m_cmd.Parameters["@min"].Value = (float)dChartMin;

                    m_cmd.ExecuteNonQuery();

                    m_cmd.Parameters.Clear();
                }

                // Reached only after every row was written. If an exception stops the loop
                // partway, rows already updated stay changed, because there is no transaction
                // here.
                res = true;
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
            return res;
        }

        /// <summary>
        /// Sets the chart max/min for one parameter, or for all parameters that share its type.
        /// When setAsDefault is true, it then also stores the range as that type's default in
        /// ParametersPlotSettings.
        /// </summary>
        public void UpdateParameterMaxMin(int nParameterID, double max, double min,
            string unit, bool applySettingsToAllSeries, bool setAsDefault)
        {
            try
            {
                string str;
                // Here the type is looked up inside the SQL with a subquery, rather than read into
                // a variable first as UpdateParameterChartType does. If nParameterID does not
                // exist, the subquery is empty and no row is updated.
                if (applySettingsToAllSeries)
                {
                    str =   "UPDATE Parameters"
                            + " SET chart_max_value=@max, chart_min_value=@min"
                            + " WHERE parameter_type_id in ("
                            + "select parameter_type_id from parameters where parameter_id = " + nParameterID + ")";
                }
                else
                {
                    str = "UPDATE Parameters"
                            + " SET chart_max_value=@max, chart_min_value=@min"
                            + " WHERE parameter_id=" + nParameterID;
                }

                m_cmd.Parameters.Clear();

                m_cmd.CommandText = str;

                m_cmd.Parameters.Add(new SqlCeParameter("@max", SqlDbType.Float));
                m_cmd.Parameters.Add(new SqlCeParameter("@min", SqlDbType.Float));

                m_cmd.Prepare();

                m_cmd.Parameters["@max"].Value = (float)max;
                m_cmd.Parameters["@min"].Value = (float)min;

                m_cmd.ExecuteNonQuery();

                m_cmd.Parameters.Clear();

                // The default row uses columns named chart_min and chart_max, unlike the
                // chart_*_value columns in Parameters. The same subquery selects which type's
                // default to change.
                if (setAsDefault)
                {
                    // Update default settings

                    m_cmd.CommandText = "UPDATE ParametersPlotSettings"
                            + " SET chart_min=@min, chart_max=@max"
                            + " WHERE parameter_type_id in ("
                            + "select parameter_type_id from parameters where parameter_id = " + nParameterID+")";

                    m_cmd.Parameters.Add(new SqlCeParameter("@min", SqlDbType.Float));
                    m_cmd.Parameters.Add(new SqlCeParameter("@max", SqlDbType.Float));

                    m_cmd.Prepare();

                    m_cmd.Parameters["@min"].Value = (float)min;
                    m_cmd.Parameters["@max"].Value = (float)max;

                    m_cmd.ExecuteNonQuery();

                    m_cmd.Parameters.Clear();
                }

                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);

            }
        }

        

        /// <summary>
        /// Same single-row update as the non-shared branch of UpdateParameterMaxMin, but without
        /// the per-type or default options.
        /// </summary>
        public void UpdateParameterMaxMin4CurrentDataSeriesParameter(int nParameterID, double max, double min)
        {
            try
            {
                string str = "UPDATE Parameters"
                            + " SET chart_max_value=@max, chart_min_value=@min"
                            + " WHERE parameter_id=" + nParameterID;

                m_cmd.Parameters.Clear();

                m_cmd.CommandText = str;

                m_cmd.Parameters.Add(new SqlCeParameter("@max", SqlDbType.Float));
                m_cmd.Parameters.Add(new SqlCeParameter("@min", SqlDbType.Float));

                m_cmd.Prepare();

                m_cmd.Parameters["@max"].Value = (float)max;
                m_cmd.Parameters["@min"].Value = (float)min;

                m_cmd.ExecuteNonQuery();

                m_cmd.Parameters.Clear();

                
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);

            }
        }

        /// <summary>
        /// Deletes Parameters rows that belong to any of the given data series and also have any of
        /// the given types; both conditions must hold. Example: dataSeriesID {4,7} and
        /// parameterType {1} give "delete from parameters where  data_series_id in( 4,7)  and
        /// parameter_type_id in(1)".
        /// </summary>
        public bool DeleteParameters(int[] dataSeriesID, int[] parameterType)
        {
            bool res = false;
            try
            {
                m_cmd.Parameters.Clear();

                string str = "delete from parameters where ";
                string str2 = " data_series_id in( ";
                string str3 = " parameter_type_id in(";
                for (int i = 0; i < dataSeriesID.Length; i++)
                {
                    // The last element closes the IN list with ")" and every earlier one is
                    // followed by a comma. A one-element array therefore gives "in( 4)".
                    if (i + 1 == dataSeriesID.Length)
                        str2 += dataSeriesID[i].ToString() + ")";
                    else
                        str2 += dataSeriesID[i].ToString() + ",";
                }
                for (int i = 0; i < parameterType.Length; i++)
                {
                    if (i + 1 == parameterType.Length)
                        str3 += parameterType[i].ToString() + ")";
                    else
                        str3 += parameterType[i].ToString() + ",";
                }
                m_cmd.CommandText = str + str2 + "  and  " + str3; ;
                m_cmd.ExecuteNonQuery();

                res = true;
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
            return res;
        }

        /// <summary>
        /// Removes every Parameters row of one data series, whatever its type. Returns true once
        /// the delete has executed.
        /// </summary>
        public bool DeleteParametersForDataSeries(int dataSeriesID)
        {
            bool res = false;
            try
            {
                m_cmd.Parameters.Clear();

                string str = "delete from parameters where data_series_id = " + dataSeriesID.ToString();

                m_cmd.CommandText = str;

                m_cmd.ExecuteNonQuery();
                res = true;
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
            return res;
        }
        

        /// <summary>
        /// Inserts one Parameters row and hands back its new key in loggerParameterID. The argument
        /// dataSerialID fills the data_series_id column.
        /// </summary>
        public bool AddParameters(out int loggerParameterID,
            int dataSerialID, int parameterType, string parameterName, string unit,
            decimal reference, decimal range, int chartAxisID,
            int chartTypeID, bool chartAxisInverted, bool chartAxisAutoscale, int chartSeriesColor,
            decimal chartMax, decimal chartMin)
        {

            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText =
                    "INSERT Parameters(data_series_id,  parameter_type_id, parameter_name, "
                            + " parameter_unit, reference, range,  axis_id,  chart_type_id, chart_axis_inverted, chart_axis_autoscale, chart_series_color,"
                            + "chart_max_value,chart_min_value ) "
                            + "VALUES(@data_series_id, @parameter_type_id, @parameter_name, @parameter_unit,"
                            + "@reference, @range, @axis_id, @chart_type_id, @chart_axis_inverted, @chart_axis_autoscale, @chart_series_color,"
                            + "@chart_max_value,@chart_min_value)";

                m_cmd.Parameters.Add(new SqlCeParameter("@data_series_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@parameter_type_id", SqlDbType.Int));
                // Parameter sizes are fixed here: 20 characters for the name and 6 for the unit.
                m_cmd.Parameters.Add(new SqlCeParameter("@parameter_name", SqlDbType.NVarChar, 20));
                m_cmd.Parameters.Add(new SqlCeParameter("@parameter_unit", SqlDbType.NVarChar, 6));
                m_cmd.Parameters.Add(new SqlCeParameter("@reference", SqlDbType.Decimal));
                // Precision 10 with scale 4 allows at most six digits before the decimal point and
                // four after it. For example, 123456.7890 fits this setting.
                m_cmd.Parameters["@reference"].Precision = 10;
                m_cmd.Parameters["@reference"].Scale = 4;
                m_cmd.Parameters.Add(new SqlCeParameter("@range", SqlDbType.Decimal));
                m_cmd.Parameters["@range"].Precision = 10;
                m_cmd.Parameters["@range"].Scale = 4;
                m_cmd.Parameters.Add(new SqlCeParameter("@axis_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@chart_type_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@chart_axis_inverted", SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlCeParameter("@chart_axis_autoscale", SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlCeParameter("@chart_series_color", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@chart_max_value", SqlDbType.Decimal));
                m_cmd.Parameters["@chart_max_value"].Precision = 10;
                m_cmd.Parameters["@chart_max_value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlCeParameter("@chart_min_value", SqlDbType.Decimal));
                m_cmd.Parameters["@chart_min_value"].Precision = 10;
                m_cmd.Parameters["@chart_min_value"].Scale = 4;

                m_cmd.Prepare();

                m_cmd.Parameters["@data_series_id"].Value = dataSerialID;
                m_cmd.Parameters["@parameter_type_id"].Value = parameterType;
                m_cmd.Parameters["@parameter_name"].Value = parameterName;
                m_cmd.Parameters["@parameter_unit"].Value = unit;
                m_cmd.Parameters["@reference"].Value = reference;
                m_cmd.Parameters["@range"].Value = range;
                m_cmd.Parameters["@axis_id"].Value = chartAxisID;
                m_cmd.Parameters["@chart_type_id"].Value = chartTypeID;
                m_cmd.Parameters["@chart_axis_inverted"].Value = chartAxisInverted;
                m_cmd.Parameters["@chart_axis_autoscale"].Value = chartAxisAutoscale;
                m_cmd.Parameters["@chart_series_color"].Value = chartSeriesColor;
                m_cmd.Parameters["@chart_max_value"].Value = chartMax;
                m_cmd.Parameters["@chart_min_value"].Value = chartMin;

                m_cmd.ExecuteNonQuery();

                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }

            // ShowErrors always throws, so this is reached only when the insert succeeded and the
            // returned ID belongs to the new row.
            loggerParameterID = GetNewIdentity();

            return true;
        }

        /// <summary>
        /// Loads the full chart configuration of every parameter in one data series into the
        /// caller's table, clearing it first. Returns true after a successful fill.
        /// </summary>
        public bool GetParameterList(int nDataSeriesID, DataTable dtParameters)
        {
            bool bResult = false;
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT parameter_id, parameter_type_id, parameter_name, parameter_unit, " +
                                     "reference, range, axis_id, chart_type_id, chart_max_value, chart_min_value, chart_series_color, " +
                                    "chart_axis_inverted, chart_axis_autoscale " +
                                        "FROM Parameters where data_series_id =" + nDataSeriesID;

                SqlCeDataAdapter sda = new SqlCeDataAdapter(m_cmd);
                dtParameters.Clear();
                sda.Fill(dtParameters);
                bResult = true;
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
            return bResult;
        }
        
        #endregion

        #region IDataDB Members


        //=============================
        // LocationLoggerSettings Table
        //=============================
        public void UpdateLocationLoggerSettings(int locationId,
            int loggerId, DateTime startTime, string sampleMode, string sampleRate,
            int altitudeValue, string altitudeUnit,
            double pressureRange, string pressureRangeUnit,
            double conductivityRange, string conductivityUnit, string conductivityType,
            string firmwareVersion, DateTime dateTimeLastUpdate, int capacity)
        {

            // Overwrites the logger settings stored for locationId, setting every column except
            // location_id and the row key. The match is on location_id, so every row with that
            // location gets the same values.
            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText =
                    "UPDATE LocationLoggerSettings SET " + 
                    "logger_Id=@logger_id, start_time=@start_time, sample_mode=@sample_mode, sample_rate=@sample_rate, " +
                    "altitude=@altitude, altitude_unit=@altitude_unit, pressure_range_value=@pressure_range, " +
                    "pressure_range_unit=@pressure_range_unit, conductivity_range_value=@conductivity_range, " +
                    "conductivity_range_unit=@conductivity_range_unit, conductivity_type=@conductivity_type, " +
                    "firmware_version=@firmware_version, date_time_last_update=@date_time_last_update, capacity=@capacity " +
                    " WHERE location_id=" + locationId;

                m_cmd.Parameters.Add(new SqlCeParameter("@logger_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@start_time", SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlCeParameter("@sample_mode", SqlDbType.NVarChar, 4));
                m_cmd.Parameters.Add(new SqlCeParameter("@sample_rate", SqlDbType.NVarChar, 4));
                m_cmd.Parameters.Add(new SqlCeParameter("@altitude", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@altitude_unit", SqlDbType.NVarChar, 6));
                m_cmd.Parameters.Add(new SqlCeParameter("@pressure_range", SqlDbType.Decimal));
                m_cmd.Parameters["@pressure_range"].Precision = 10;
                m_cmd.Parameters["@pressure_range"].Scale = 4;
                m_cmd.Parameters.Add(new SqlCeParameter("@pressure_range_unit", SqlDbType.NVarChar, 6));
                m_cmd.Parameters.Add(new SqlCeParameter("@conductivity_range", SqlDbType.Decimal));
                m_cmd.Parameters["@conductivity_range"].Precision = 10;
                m_cmd.Parameters["@conductivity_range"].Scale = 4;
                m_cmd.Parameters.Add(new SqlCeParameter("@conductivity_range_unit", SqlDbType.NVarChar, 6));
                m_cmd.Parameters.Add(new SqlCeParameter("@conductivity_type", SqlDbType.NVarChar, 1));
                m_cmd.Parameters.Add(new SqlCeParameter("@firmware_version", SqlDbType.NVarChar, 6));
                m_cmd.Parameters.Add(new SqlCeParameter("@date_time_last_update", SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlCeParameter("@capacity", SqlDbType.Int));

                m_cmd.Prepare();

                m_cmd.Parameters["@logger_id"].Value = loggerId;
                // DateTime.MinValue stands for "no start time" and is stored as NULL. Any other
                // value is written unchanged.
                if (startTime != DateTime.MinValue)
                    m_cmd.Parameters["@start_time"].Value = startTime;
                else
                    m_cmd.Parameters["@start_time"].Value = DBNull.Value;
                m_cmd.Parameters["@sample_mode"].Value = sampleMode;
                m_cmd.Parameters["@sample_rate"].Value = sampleRate;
                m_cmd.Parameters["@altitude"].Value = altitudeValue;
                m_cmd.Parameters["@altitude_unit"].Value = altitudeUnit;
                // pressureRange and conductivityRange are passed as double into Decimal parameters
                // declared with precision 10 and scale 4.
                m_cmd.Parameters["@pressure_range"].Value = pressureRange;
                m_cmd.Parameters["@pressure_range_unit"].Value = pressureRangeUnit;
                m_cmd.Parameters["@conductivity_range"].Value = conductivityRange;
                m_cmd.Parameters["@conductivity_range_unit"].Value = conductivityUnit;
                m_cmd.Parameters["@conductivity_type"].Value = conductivityType;
                m_cmd.Parameters["@firmware_version"].Value = firmwareVersion;
                // Unlike start_time, the last-update time has no MinValue check and is always
                // written as given.
                m_cmd.Parameters["@date_time_last_update"].Value = dateTimeLastUpdate;
                m_cmd.Parameters["@capacity"].Value = capacity;

                m_cmd.ExecuteNonQuery();

                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
        }

        /// <summary>
        /// Inserts a new LocationLoggerSettings row with the same columns that
        /// UpdateLocationLoggerSettings sets, plus location_id. It returns the new row's key from
        /// GetNewIdentity.
        /// </summary>
        public int CreateLocationLoggerSettings(int locationId,
            int loggerId, DateTime startTime, string sampleMode, string sampleRate,
            int altitudeValue, string altitudeUnit,
            double pressureRange, string pressureRangeUnit,
            double conductivityRange, string conductivityUnit, string conductivityType,
            string firmwareVersion, DateTime dateTimeLastUpdate, int capacity)
        {

            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText =
                    "INSERT LocationLoggerSettings (location_id, logger_id , start_time , sample_mode " +
                    ", sample_rate , altitude , altitude_unit , pressure_range_value , pressure_range_unit " +
                    ", conductivity_range_value , conductivity_range_unit , conductivity_type , firmware_version " +
                    ", date_time_last_update, capacity " +
                    ") VALUES (@location_id, @logger_id, @start_time, @sample_mode, @sample_rate, @altitude, @altitude_unit" +
                    ", @pressure_range, @pressure_range_unit, @conductivity_range, @conductivity_range_unit, @conductivity_type" +
                    ", @firmware_version, @date_time_last_update, @capacity " + 
                    ")" ;

                m_cmd.Parameters.Add(new SqlCeParameter("@location_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@logger_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@start_time", SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlCeParameter("@sample_mode", SqlDbType.NVarChar, 4));
                m_cmd.Parameters.Add(new SqlCeParameter("@sample_rate", SqlDbType.NVarChar, 4));
                m_cmd.Parameters.Add(new SqlCeParameter("@altitude", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@altitude_unit", SqlDbType.NVarChar, 6));
                m_cmd.Parameters.Add(new SqlCeParameter("@pressure_range", SqlDbType.Decimal));
                m_cmd.Parameters["@pressure_range"].Precision = 10;
                m_cmd.Parameters["@pressure_range"].Scale = 4;
                m_cmd.Parameters.Add(new SqlCeParameter("@pressure_range_unit", SqlDbType.NVarChar, 6));
                m_cmd.Parameters.Add(new SqlCeParameter("@conductivity_range", SqlDbType.Decimal));
                m_cmd.Parameters["@conductivity_range"].Precision = 10;
                m_cmd.Parameters["@conductivity_range"].Scale = 4;
                m_cmd.Parameters.Add(new SqlCeParameter("@conductivity_range_unit", SqlDbType.NVarChar, 6));
                m_cmd.Parameters.Add(new SqlCeParameter("@conductivity_type", SqlDbType.NVarChar, 1));
                m_cmd.Parameters.Add(new SqlCeParameter("@firmware_version", SqlDbType.NVarChar, 6));
                m_cmd.Parameters.Add(new SqlCeParameter("@date_time_last_update", SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlCeParameter("@capacity", SqlDbType.Int));

                m_cmd.Prepare();

                m_cmd.Parameters["@location_id"].Value = locationId;
                m_cmd.Parameters["@logger_id"].Value = loggerId;
                // The same MinValue-to-NULL rule as in UpdateLocationLoggerSettings applies here.
                if (startTime != DateTime.MinValue)
                    m_cmd.Parameters["@start_time"].Value = startTime;
                else
                    m_cmd.Parameters["@start_time"].Value = DBNull.Value;
                m_cmd.Parameters["@sample_mode"].Value = sampleMode;
                m_cmd.Parameters["@sample_rate"].Value = sampleRate;
                m_cmd.Parameters["@altitude"].Value = altitudeValue;
                m_cmd.Parameters["@altitude_unit"].Value = altitudeUnit;
                m_cmd.Parameters["@pressure_range"].Value = pressureRange;
                m_cmd.Parameters["@pressure_range_unit"].Value = pressureRangeUnit;
                m_cmd.Parameters["@conductivity_range"].Value = conductivityRange;
                m_cmd.Parameters["@conductivity_range_unit"].Value = conductivityUnit;
                m_cmd.Parameters["@conductivity_type"].Value = conductivityType;
                m_cmd.Parameters["@firmware_version"].Value = firmwareVersion;
                m_cmd.Parameters["@date_time_last_update"].Value = dateTimeLastUpdate;
                m_cmd.Parameters["@capacity"].Value = capacity;


                m_cmd.ExecuteNonQuery();

                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
            // ShowErrors always throws, so this is reached only when the insert succeeded.
            return GetNewIdentity(); 
        }

        /// <summary>
        /// Builds a WHERE fragment on the settings row key and passes it to
        /// GetLocationLoggerSettings, which adds it after the join condition.
        /// </summary>
        public DataTable GetLocationLoggerSettingsById(int locationSettingsId)
        {
            string parameter = "  LocationLoggerSettings.location_logger_settings_id = " + locationSettingsId;
            return GetLocationLoggerSettings(parameter);
        }

        /// <summary>
        /// Same as the ID lookup but filtered by location, so it can return several rows.
        /// </summary>
        public DataTable GetLocationLoggerSettingsByLocation(int locationId)
        {
            string parameter = "  LocationLoggerSettings.location_id = " + locationId;
            return GetLocationLoggerSettings(parameter);
        }

        /// <summary>
        /// Joins each settings row to its Loggers row to add serial_number and logger_type_id. It
        /// runs the caller's fragment after "AND" and returns a new table. Settings rows whose
        /// logger_id has no match in Loggers are left out by the join.
        /// </summary>
        private DataTable GetLocationLoggerSettings(string parameter)
        {
            DataTable dt = new DataTable();
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT " +
                    "  LocationLoggerSettings.location_logger_settings_id, " +
                    "  LocationLoggerSettings.location_id, " +
                    "  LocationLoggerSettings.logger_id, " +
                    "  LocationLoggerSettings.start_time, " +
                    "  LocationLoggerSettings.sample_mode, " +
                    "  LocationLoggerSettings.sample_rate, " +
                    "  LocationLoggerSettings.altitude, " +
                    "  LocationLoggerSettings.altitude_unit, " +
                    "  LocationLoggerSettings.pressure_range_value, " +
                    "  LocationLoggerSettings.pressure_range_unit, " +
                    "  LocationLoggerSettings.conductivity_range_value, " +
                    "  LocationLoggerSettings.conductivity_range_unit, " +
                    "  LocationLoggerSettings.conductivity_type, " +
                    "  LocationLoggerSettings.firmware_version, " +
                    "  LocationLoggerSettings.date_time_last_update, " +
                    "  LocationLoggerSettings.capacity, " +
                    "  Loggers.serial_number, " +
                    "  Loggers.logger_type_id " +
                "FROM " +
                    "  LocationLoggerSettings, " +
                    // Loggers table
                    "  Loggers  "+
                "WHERE " +
                    "  Loggers.Logger_id = LocationLoggerSettings.Logger_id AND " + parameter;

                // The adapter runs m_cmd as it stands, so the command text set just above is what
                // fills the table.
                SqlCeDataAdapter sda = new SqlCeDataAdapter(m_cmd);
                dt.Clear();
                sda.Fill(dt);
            }
            catch (SqlCeException e)
            {
                // On a SqlCeException the table is set to null before ShowErrors runs. Anything
                // returned from this path is therefore null rather than a partly filled table.
                dt = null;
                ShowErrors(e);
            }
            return dt;
        }
        #endregion
    }
}
