/*
 * Reads and writes the DataSeries, Parameters, ParametersPlotSettings and LocationLoggerSettings
 * tables through one shared command object, m_cmd. Every method reuses that command: it clears the
 * parameter list, sets new SQL text and then executes it or hands it to a SqlDataAdapter. Queries
 * clear a DataTable supplied by the caller before filling it, while updates and deletes run one or
 * more non-query statements in turn. Only SqlException is caught; it goes to ShowErrors, and the
 * method then returns false or, if it is void, simply returns. Typed parameters are declared
 * first, then Prepare is called, and only then are values assigned; integer ids are concatenated
 * straight into the SQL text.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;

namespace DiverOffice.DB
{
    public partial class DataDB : IDataDB, IDisposable
    {
        #region DataSeries

        /// <summary>
        /// Points one data series at a different location by rewriting its Location_id. Returns
        /// true when ExecuteNonQuery throws nothing, and false after a SqlException has been passed
        /// to ShowErrors.
        /// </summary>
        public bool UpdateDataSeriesLocation(int newLocationId, int dataSeriesId)
        {
            bool bResult = false;
            
            try
            {
                // m_cmd is shared by every method, so parameters left over from an earlier call
                // are removed before new text is set. The SQL below has no placeholders.
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "UPDATE DataSeries Set Location_id = " + newLocationId + "WHERE data_series_id = " + dataSeriesId;
                m_cmd.ExecuteNonQuery();
                bResult = true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
                bResult = false;
                
            }
            return bResult;
        }
        /// <summary>
        /// Removes a data series together with every Parameters row that belongs to it. Returns
        /// true only when both deletes run without a SqlException.
        /// </summary>
        public bool DeleteDataSeries(int dataSeriesID)
        {
            bool bResult = false;
            try
            {
                // Clears any parameters an earlier call left on the shared command, since this
                // text has no placeholders.
                m_cmd.Parameters.Clear();
                //Delete Parameters in relation to the data series
                m_cmd.CommandText = "DELETE FROM Parameters WHERE data_series_id = " + dataSeriesID;
                // The child Parameters rows are deleted first, before the DataSeries row they
                // point to.
                m_cmd.ExecuteNonQuery();

                //Delete the data series
                m_cmd.CommandText = "DELETE FROM DataSeries WHERE data_series_id =" + dataSeriesID;
                // This runs as a separate statement and no transaction is shown. If it fails, the
                // Parameters rows deleted above stay deleted and the method returns false.
                m_cmd.ExecuteNonQuery();
                bResult = true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return bResult;
        }

        /// <summary>
        /// Fills dataTableDataSeries with one row per data series at the given location. Each row
        /// holds the location name, the logger serial number, the time span and the compensation
        /// status.
        /// </summary>
        public bool GetDataSeriesListOnLocation(int locationID, DataTable dataTableDataSeries)
        {
            bool bResult = false;
            try
            {
                m_cmd.Parameters.Clear();
                // This is an implicit inner join, so a series whose logger_id or location_id has
                // no match in Loggers or Locations is left out. Rows are sorted by location name,
                // then start and end time.
                m_cmd.CommandText = "SELECT d.data_series_id, Locations.location, Loggers.serial_number, d.start_time, d.end_time, d.compensation_status_id "
                + " FROM DataSeries d, Loggers, Locations"
                + " WHERE Loggers.logger_id=d.logger_id AND Locations.location_id = d.location_id " 
                + " And Locations.location_id=" + locationID
                + " ORDER BY Locations.location, d.start_time, d.end_time";

                SqlDataAdapter dataAdapterDataSeries = new SqlDataAdapter(m_cmd);
                // The table is cleared before Fill so that rows from an earlier call do not pile
                // up with the new ones. The caller keeps ownership of the table.
                dataTableDataSeries.Clear();
                dataAdapterDataSeries.Fill(dataTableDataSeries);

                bResult = true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return bResult;
        }

        /// <summary>
        /// Puts the latest end_time of any series at the location into maxEndTime. The result is a
        /// single row with one unnamed column, and that value is NULL when the location has no
        /// series.
        /// </summary>
        public bool GetMaxEndTimeDataSeriesOnLocation(int locationID, DataTable maxEndTime)
        {
            bool bResult = false;
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT MAX( d.end_time )" 
                + " FROM DataSeries d  WHERE location_id=" + locationID;

                SqlDataAdapter sqlData = new SqlDataAdapter(m_cmd);
                // The table is emptied before Fill, so the caller finds exactly the one aggregate
                // row on success.
                maxEndTime.Clear();
                sqlData.Fill(maxEndTime);
                bResult = true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return bResult;
        }

        /// <summary>
        /// Loads the stored logger, sampling, chart and altitude settings of one data series into
        /// dtDataSeries. An unknown id leaves the table empty but still returns true.
        /// </summary>
        public bool GetDataSeriesSettings(int nDataSeriesID, DataTable dtDataSeries)
        {
            bool bResult = false;
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT logger_id, location_id, compensation_status_id, download_time, start_time, compensation_type, "
                + " end_time, sample_mode, sample_rate, show_three_dimension, show_legend, chart_title_id1, chart_title_id2, chart_title_id3, serial_information, instrument_number "
                + ", master_level, master_unit, altitude, altitude_unit " 
                + " FROM DataSeries WHERE data_series_id=" + nDataSeriesID;

                SqlDataAdapter dataAdapterDataSeries = new SqlDataAdapter(m_cmd);
                dtDataSeries.Clear();
                dataAdapterDataSeries.Fill(dtDataSeries);

                bResult = true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return bResult;
        }

        /// <summary>
        /// Lists the location name of every data series downloaded since midnight today, by the
        /// database server's clock.
        /// </summary>
        public bool GetLocationsWithRecentDataSeries(DataTable dtDataSeries)
        {
            bool bResult = false;
            try
            {
                m_cmd.Parameters.Clear();
                // dateadd(day, datediff(day, 0, getdate()), 0) cuts the current server time down
                // to midnight; a server time of 14:30 becomes 00:00 of the same day. There is no
                // DISTINCT, so a location appears once for each matching series.
                m_cmd.CommandText = "SELECT location FROM DataSeries d, Locations l WHERE d.location_id = l.location_id and d.download_time > dateadd(day, datediff(day, 0, getdate()), 0)";

                SqlDataAdapter dataAdapterDataSeries = new SqlDataAdapter(m_cmd);
                dtDataSeries.Clear();
                dataAdapterDataSeries.Fill(dtDataSeries);

                bResult = true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return bResult; 
        }

        /// <summary>
        /// Reads the raw logger_data bytes of one data series into loggerData, sizing the buffer
        /// from the stored data_length column.
        /// </summary>
        public bool GetBlobInSeries(int nDataSeriesID, out byte[] loggerData)
        {
            bool bResult = false;

            // The out value starts as an empty array, so the caller gets a zero-length buffer when
            // the row is missing, when data_length is zero or less, or when a SqlException stops
            // the read.
            loggerData = new byte[0];

            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT logger_data, data_length FROM DataSeries WHERE data_series_id=" + nDataSeriesID;

                SqlDataAdapter dataAdapterDataSeries = new SqlDataAdapter(m_cmd);
                SqlDataReader reader = null;
                reader = m_cmd.ExecuteReader();

                // If more than one row were returned, the buffer from the last row would win.
                while (reader.Read())
                {
                    int nDataLength = reader.GetInt32(1);
                    // A zero or negative length skips allocation, so the empty array set above
                    // stays as the result.
                    if (nDataLength > 0)
                    {
                        loggerData = new byte[nDataLength];
                        // Copies nDataLength bytes from column 0, starting at offset 0 of both the
                        // field and the buffer.
                        reader.GetBytes(0, 0, loggerData, 0, nDataLength);
                    }
                }

                // The reader must be closed before m_cmd runs any other statement, because it
                // holds the command's connection busy while it is open.
                reader.Close();

                bResult = true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return bResult;
        }

        /// <summary>
        /// Searches the data series of one project whose whole time span falls inside the given
        /// window, with optional filters on compensation status and barometric locations.
        /// </summary>
        public bool SearchDataSeries(int projectID, string compensationStatus, bool baroLocation, DateTime startDateTime, DateTime endDateTime, DataTable dataTableResult)
        {
            bool bResult = false;
            try
            {
                m_cmd.Parameters.Clear();

                // compensationStatus is a comma-separated list of status ids. An empty string
                // turns off the status filter. A null value throws from Equals before any SQL
                // runs, and that exception is not caught here.
                if (!compensationStatus.Equals(string.Empty))
                {
                    // Only entries that parse as integers reach the IN list. If none of them
                    // parse, the list is empty, the server rejects "in ()", and the method returns
                    // false after ShowErrors.
                    string statusIds = ToIdList(compensationStatus);
                    // With both filters, the query returns non-barometric series whose status is
                    // in the list, and also every barometric series whatever its status.
                    if (baroLocation)
                    {
                        m_cmd.CommandText = "SELECT data_series_id, locations.location_id,project_id,location,download_time,start_time,end_time from locations,dataseries WHERE ((locations.is_baro= 0 AND compensation_status_id in (" + statusIds + ")) OR locations.is_baro= 1 ) AND locations.location_id=dataseries.location_id AND project_id=@project_id AND start_time>= @start_time AND end_time<= @end_time ";
                    }
                    else
                    {
                        // Status filter alone: only non-barometric locations whose series status
                        // is in the list.
                        m_cmd.CommandText = "SELECT data_series_id, locations.location_id,project_id,location,download_time,start_time,end_time from locations,dataseries WHERE locations.is_baro= 0 AND locations.location_id=dataseries.location_id AND project_id=@project_id AND start_time>= @start_time AND end_time<= @end_time AND compensation_status_id in (" + statusIds + ")";
                    }
                }
                else if(baroLocation)
                {
                    // No status filter but baroLocation set: only series at barometric locations.
                    m_cmd.CommandText = "SELECT data_series_id, locations.location_id,project_id,location,download_time,start_time,end_time from locations,dataseries WHERE locations.is_baro= 1 AND locations.location_id=dataseries.location_id AND project_id=@project_id AND start_time>= @start_time AND end_time<= @end_time";
                }
                else
                {
                    // No filter at all: every series of the project inside the time window.
                    m_cmd.CommandText = "SELECT data_series_id, locations.location_id,project_id,location,download_time,start_time,end_time from locations,dataseries WHERE locations.location_id=dataseries.location_id AND project_id=@project_id AND start_time>= @start_time AND end_time<= @end_time";
                }


                // All four branches share this ordering. Each branch ends without a trailing
                // clause, so the appended text starts with a space.
                m_cmd.CommandText += " ORDER BY locations.location, start_time, end_time ";

                // Project id
                m_cmd.Parameters.Add(new SqlParameter("@project_id", SqlDbType.Int));
                // Each series must start at or after startDateTime and end at or before
                // endDateTime. A series that only overlaps the window is left out.
                m_cmd.Parameters.Add(new SqlParameter("@start_time", SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlParameter("@end_time", SqlDbType.DateTime));

                // Prepare needs the parameter types declared above, which is why the values are
                // assigned only after it.
                m_cmd.Prepare();

                m_cmd.Parameters["@project_id"].Value = projectID;
                m_cmd.Parameters["@start_time"].Value = startDateTime;
                m_cmd.Parameters["@end_time"].Value = endDateTime;
                
                SqlDataAdapter dataAdapterDataSeries = new SqlDataAdapter(m_cmd);
                dataTableResult.Clear();
                dataAdapterDataSeries.Fill(dataTableResult);
                bResult = true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return bResult;
        }

        /// <summary>
        /// Turns a comma-separated string into a clean list of integers joined by commas, dropping
        /// any entry that does not parse. For example " 3, x,5" becomes "3,5", and an empty or
        /// all-invalid input gives an empty string.
        /// </summary>
        private static string ToIdList(string ids)
        {
            StringBuilder list = new StringBuilder();
            foreach (string part in ids.Split(','))
            {
                int id;
                // Each entry is trimmed before parsing, so spaces around the commas are allowed.
                if (int.TryParse(part.Trim(), out id))
                {
                    // A comma is added only between accepted ids, so skipped entries never leave a
                    // leading or doubled comma.
                    if (list.Length > 0)
                        list.Append(",");
                    list.Append(id);
                }
            }
            return list.ToString();
        }
        #endregion

        #region Parameter

        /// <summary>
        /// Saves a parameter's chart axis, inversion, autoscale and colour. It can update just this
        /// parameter or every parameter of the same type, and can also store the values as the
        /// type's default in ParametersPlotSettings.
        /// </summary>
        public void UpdateParameterAxis(int nParameterID, int nAxisID, bool inverted, bool autoscale, int color, bool applySettingsToAllSeries, bool setAsDefault)
        {
            // Stays -1 when the parameter id has no row or its type is NULL; the type-wide updates
            // below then target parameter_type_id = -1.
            int nParameterTypeId = -1;
            SqlDataReader reader = null;

            try
            {
                m_cmd.Parameters.Clear();
                // The type id is looked up first because both the default-settings update and the
                // apply-to-all update filter by type, not by parameter id.
                m_cmd.CommandText = "select parameter_type_id from parameters where parameter_id=" + nParameterID;
                reader = m_cmd.ExecuteReader();

                while (reader.Read())
                {
                    if (!reader.IsDBNull(0))
                    {
                        nParameterTypeId = reader.GetInt32(0);
                    }
                }

                // The reader is closed before the command is reused for the updates that follow.
                reader.Close();

                // Default settings are written before the Parameters rows. A SqlException in
                // either statement skips everything after it.
                if(setAsDefault)
                {
                    m_cmd.Parameters.Clear();
                    m_cmd.CommandText = "UPDATE ParametersPlotSettings SET axis_id=@axis_id, chart_axis_inverted=@inverted, "
                                        + " chart_axis_autoscale=@autoscale, chart_series_color=@color"
                                        + " WHERE parameter_type_id=" + nParameterTypeId;

                    m_cmd.Parameters.Add(new SqlParameter("@axis_id", SqlDbType.Int));
                    m_cmd.Parameters.Add(new SqlParameter("@inverted", SqlDbType.Bit));
                    m_cmd.Parameters.Add(new SqlParameter("@autoscale", SqlDbType.Bit));
                    m_cmd.Parameters.Add(new SqlParameter("@color", SqlDbType.Int));

                    m_cmd.Prepare();

                    m_cmd.Parameters["@axis_id"].Value = nAxisID;
                    m_cmd.Parameters["@inverted"].Value = inverted;
                    m_cmd.Parameters["@autoscale"].Value = autoscale;
                    m_cmd.Parameters["@color"].Value = color;
                    m_cmd.ExecuteNonQuery();
                    m_cmd.Parameters.Clear();
                }

                // The parameter list is cleared again here so that the next statement can add its
                // own placeholders even when the default branch was skipped.
                m_cmd.Parameters.Clear();
                string SQLStr = "UPDATE Parameters SET axis_id=@axis_id, chart_axis_inverted=@inverted, "
                                + " chart_axis_autoscale=@autoscale, chart_series_color=@color"; 
                if(applySettingsToAllSeries)
                {
                    // все параметры данного типа
                    SQLStr = SQLStr + " WHERE parameter_type_id=" + nParameterTypeId;
                }
                else
                {
                    // Without applySettingsToAllSeries, only the chosen parameter row changes.
                    SQLStr = SQLStr + " WHERE parameter_id=" + nParameterID;
                }
                m_cmd.CommandText = SQLStr;
                m_cmd.Parameters.Add(new SqlParameter("@axis_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@inverted", SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlParameter("@autoscale", SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlParameter("@color", SqlDbType.Int));

                m_cmd.Prepare();

                m_cmd.Parameters["@axis_id"].Value = nAxisID;
                m_cmd.Parameters["@inverted"].Value = inverted;
                m_cmd.Parameters["@autoscale"].Value = autoscale;
                m_cmd.Parameters["@color"].Value = color;

                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
        }

        /// <summary>
        /// Same flow as UpdateParameterAxis, but only for chart_type_id. It looks up the
        /// parameter's type, optionally writes the type default, then updates either the single
        /// parameter or every parameter of that type.
        /// </summary>
        public void UpdateParameterChartType(int nParameterID, int nChartTypeID, bool applySettingsToAllSeries, bool setAsDefault)
        {
            int nParameterTypeId = -1;
            SqlDataReader reader = null;
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "select parameter_type_id from parameters where parameter_id=" + nParameterID;
                reader = m_cmd.ExecuteReader();

                while (reader.Read())
                {
                    if (!reader.IsDBNull(0))
                    {
                        // Stays -1 if the parameter is not found or its type is NULL.
                        nParameterTypeId = reader.GetInt32(0);
                    }
                }

                reader.Close();

                // The default is stored per parameter type in ParametersPlotSettings, not per
                // parameter.
                if(setAsDefault)
                {
                    m_cmd.Parameters.Clear();
                    m_cmd.CommandText = "UPDATE ParametersPlotSettings SET chart_type_id=@chart_type_id"
                                        + " WHERE parameter_type_id=" + nParameterTypeId;

                    m_cmd.Parameters.Add(new SqlParameter("@chart_type_id", SqlDbType.Int));
                    m_cmd.Prepare();
                    m_cmd.Parameters["@chart_type_id"].Value = nChartTypeID;

                    m_cmd.ExecuteNonQuery();
                }

                // The default branch leaves @chart_type_id on the command, so clearing here keeps
                // the next Add from failing on a duplicate name.
                m_cmd.Parameters.Clear();
                string SQLStr =  "UPDATE Parameters SET chart_type_id=@chart_type_id";
                if(applySettingsToAllSeries)
                {
                    SQLStr = SQLStr + " WHERE parameter_type_id=" + nParameterTypeId; //все параметры данного типа
                }
                else
                {
                    SQLStr = SQLStr + " WHERE parameter_id=" + nParameterID; // только выбранный параметр
                }
                m_cmd.CommandText = SQLStr;

                m_cmd.Parameters.Add(new SqlParameter("@chart_type_id", SqlDbType.Int));
                m_cmd.Prepare();
                m_cmd.Parameters["@chart_type_id"].Value = nChartTypeID;

                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
        }

        /// <summary>
        /// Fills dt with the id, unit and chart limits of every Parameters row of one parameter
        /// type, across all data series.
        /// </summary>
        public bool GetParameterMaxMin(int parameterType, DataTable dt)
        {
            bool result = false;
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT parameter_id, parameter_type_id, parameter_unit, chart_max_value, chart_min_value " +
                                    " FROM Parameters where parameter_type_id =" + parameterType;
                SqlDataAdapter dataAdapterParameter = new SqlDataAdapter(m_cmd);
                dt.Clear();
                dataAdapterParameter.Fill(dt);
                result = true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }

            return result;
        }

        /// <summary>
        /// Writes back chart_max_value and chart_min_value for each row of dt, matched by
        /// parameter_id. It takes rows shaped like those GetParameterMaxMin loads.
        /// </summary>
        public bool UpdateParametersMaxMinForExisted(DataTable dt)
        {
            bool result = false;
            try
            {
                string SQLStr = string.Empty;
                // Each row is its own UPDATE. A SqlException partway through leaves the earlier
                // rows written and returns false.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // These are unboxing casts, so the columns must hold exactly double and int.
                    // Any other type, or DBNull, throws InvalidCastException, which is not caught
                    // here.
                    double max = (double)dt.Rows[i]["chart_max_value"];
                    double min = (double)dt.Rows[i]["chart_min_value"];
                    int cur_param_id = (int)dt.Rows[i]["parameter_id"];
                    SQLStr = "UPDATE Parameters SET chart_max_value=@max, chart_min_value=@min WHERE parameter_id=" + cur_param_id;
                    m_cmd.Parameters.Clear();
                    m_cmd.CommandText = SQLStr;

                    m_cmd.Parameters.Add(new SqlParameter("@max", SqlDbType.Float));
                    m_cmd.Parameters.Add(new SqlParameter("@min", SqlDbType.Float));

                    m_cmd.Prepare();

                    m_cmd.Parameters["@max"].Value = (float)max;
                    m_cmd.Parameters["@min"].Value = (float)min;

                    m_cmd.ExecuteNonQuery();
                    m_cmd.Parameters.Clear();
                }

                result = true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }

            return result;
        }

        /// <summary>
        /// Sets chart limits for one parameter, or for every parameter sharing its type. When
        /// setAsDefault is true it also stores them as the type's default chart_min and chart_max.
        /// </summary>
        public void UpdateParameterMaxMin(int nParameterID, double max, double min, string unit, bool applySettingsToAllSeries, bool setAsDefault)
        {
            try
            {
                string SQLStr;
                if(applySettingsToAllSeries)
                {
                    // The subquery finds the type of nParameterID, so no separate lookup is needed
                    // as in the other update methods. An unknown id matches no rows.
                    SQLStr = "UPDATE Parameters SET chart_max_value=@max, chart_min_value=@min WHERE parameter_type_id in (select parameter_type_id from parameters where parameter_id = " + nParameterID + ")";
                }
                else
                {
                    SQLStr = "UPDATE Parameters SET chart_max_value=@max, chart_min_value=@min WHERE parameter_id=" + nParameterID;
                }
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = SQLStr;

                m_cmd.Parameters.Add(new SqlParameter("@max", SqlDbType.Float));
                m_cmd.Parameters.Add(new SqlParameter("@min", SqlDbType.Float));

                m_cmd.Prepare();

                m_cmd.Parameters["@max"].Value = (float)max;
                m_cmd.Parameters["@min"].Value = (float)min;

                m_cmd.ExecuteNonQuery();
                // Clearing here lets the default branch add @min and @max again without a
                // duplicate-name error.
                m_cmd.Parameters.Clear();

                if(setAsDefault)
                {
                    // Reuses the same subquery to target the type row. Its column names are
                    // chart_min and chart_max, not the names used in Parameters.
                    m_cmd.CommandText = "UPDATE ParametersPlotSettings SET chart_min=@min, chart_max=@max WHERE parameter_type_id in (select parameter_type_id from parameters where parameter_id = " + nParameterID + ")";
                    m_cmd.Parameters.Add(new SqlParameter("@min", SqlDbType.Float));
                    m_cmd.Parameters.Add(new SqlParameter("@max", SqlDbType.Float));

                    m_cmd.Prepare();

                    m_cmd.Parameters["@min"].Value = (float)min;
                    m_cmd.Parameters["@max"].Value = (float)max;

                    m_cmd.ExecuteNonQuery();
                    m_cmd.Parameters.Clear();
                }
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
        }

        /// <summary>
        /// Changes chart limits on exactly one Parameters row and never touches type defaults.
        /// </summary>
        public void UpdateParameterMaxMin4CurrentDataSeriesParameter(int nParameterID, double max, double min)
        {
            try
            {
                string SQLStr = "UPDATE Parameters SET chart_max_value=@max, chart_min_value=@min WHERE parameter_id=" + nParameterID;
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = SQLStr;

                m_cmd.Parameters.Add(new SqlParameter("@max", SqlDbType.Float));
                m_cmd.Parameters.Add(new SqlParameter("@min", SqlDbType.Float));

                m_cmd.Prepare();

                m_cmd.Parameters["@max"].Value = (float)max;
                m_cmd.Parameters["@min"].Value = (float)min;

                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
        }

        /// <summary>
        /// Deletes every Parameters row whose data series is in dataSeriesID and whose type is in
        /// parameterType, that is, all pairs from the two lists.
        /// </summary>
        public bool DeleteParameters(int[] dataSeriesID, int[] parameterType)
        {
            bool bResult = false;
            try
            {
                m_cmd.Parameters.Clear();
                string SQLStr = "delete from parameters where ";
                string dataSeriesIds = " data_series_id in( ";
                string parameterTypeIds = " parameter_type_id in(";
                // Builds the IN list by appending ")" after the last element and "," after the
                // others. For [4, 7] this gives " data_series_id in( 4,7)".
                for (int i = 0; i < dataSeriesID.Length; i++)
                {
                    // With an empty array the list is never closed, so the server rejects the
                    // statement and the method returns false after ShowErrors.
                    if (i + 1 == dataSeriesID.Length)
                        dataSeriesIds = dataSeriesIds + dataSeriesID[i].ToString() + ")";
                    else
                        dataSeriesIds = dataSeriesIds + dataSeriesID[i].ToString() + ",";
                }
                for (int i = 0; i < parameterType.Length; i++)
                {
                    if (i + 1 == parameterType.Length)
                        parameterTypeIds = parameterTypeIds + parameterType[i].ToString() + ")";
                    else
                        parameterTypeIds = parameterTypeIds + parameterType[i].ToString() + ",";
                }

                // The two conditions are joined with AND, so a row must match both lists to be
                // deleted.
                m_cmd.CommandText = SQLStr + dataSeriesIds + "  and  " + parameterTypeIds;
                m_cmd.ExecuteNonQuery();

                bResult = true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return bResult;
        }

        /// <summary>
        /// Deletes all Parameters rows of one data series and leaves the DataSeries row in place.
        /// </summary>
        public bool DeleteParametersForDataSeries(int dataSeriesID)
        {
            bool bResult = false;
            try
            {
                m_cmd.Parameters.Clear();

                string SQLStr = "delete from parameters where data_series_id = " + dataSeriesID.ToString();

                m_cmd.CommandText = SQLStr;
                m_cmd.ExecuteNonQuery();

                bResult = true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return bResult;
        }

        /// <summary>
        /// Inserts one Parameters row for a data series and returns its new id through
        /// loggerParameterID. Before inserting, it refuses to go on when the database reports too
        /// little room.
        /// </summary>
        public bool AddParameters(out int loggerParameterID, int dataSerialID, int parameterType, string parameterName, string unit, 
                                    decimal reference, decimal range, int chartAxisID, int chartTypeID, bool chartAxisInverted, bool chartAxisAutoscale, 
                                    int chartSeriesColor, decimal chartMax, decimal chartMin)
        {
            try
            {
                double haveSpaceMB = 0.0;
                // isDBAlmostFull fills haveSpaceMB. The insert goes ahead when the value is 95 or
                // less; for example 95 passes and 95.1 throws.
                isDBAlmostFull(out haveSpaceMB);
                if (haveSpaceMB <= 95) //if more 95% then block data access
                {//is ok
                                    //NOP
                }
                else
                {//reject operation
                    // SqlException is sealed, so this exception cannot be caught by the handler
                    // below and leaves the method to the caller without setting loggerParameterID.
                    throw new DataBaseFullDBException();
                }

                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "INSERT Parameters(data_series_id, parameter_type_id, parameter_name, parameter_unit, " +
                                    " reference, range, axis_id, chart_type_id, chart_axis_inverted, " +
                                    " chart_axis_autoscale, chart_series_color,chart_max_value,chart_min_value)" +
                                    " VALUES(@data_series_id, @parameter_type_id, @parameter_name, @parameter_unit, " +
                                    "@reference, @range, @axis_id,  @chart_type_id, @chart_axis_inverted, " +
                                    "@chart_axis_autoscale, @chart_series_color,@chart_max_value,@chart_min_value)";

                // The declared types and sizes cap what the server receives: names up to 20
                // characters, units up to 6, and decimals with 10 digits, 4 of them after the
                // point.
                m_cmd.Parameters.Add(new SqlParameter("@data_series_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@parameter_type_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@parameter_name", SqlDbType.NVarChar, 20));
                m_cmd.Parameters.Add(new SqlParameter("@parameter_unit", SqlDbType.NVarChar, 6));
                m_cmd.Parameters.Add(new SqlParameter("@reference", SqlDbType.Decimal));
                m_cmd.Parameters["@reference"].Precision = 10;
                m_cmd.Parameters["@reference"].Scale = 4;
                m_cmd.Parameters.Add(new SqlParameter("@range", SqlDbType.Decimal));
                m_cmd.Parameters["@range"].Precision = 10;
                m_cmd.Parameters["@range"].Scale = 4;
                m_cmd.Parameters.Add(new SqlParameter("@axis_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@chart_type_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@chart_axis_inverted", SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlParameter("@chart_axis_autoscale", SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlParameter("@chart_series_color", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@chart_max_value", SqlDbType.Decimal));
                m_cmd.Parameters["@chart_max_value"].Precision = 10;
                m_cmd.Parameters["@chart_max_value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlParameter("@chart_min_value", SqlDbType.Decimal));
                m_cmd.Parameters["@chart_min_value"].Precision = 10;
                m_cmd.Parameters["@chart_min_value"].Scale = 4;

                // Prepare runs once every parameter has its type, precision and scale, and the
                // values are assigned after it.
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
            catch (SqlException ex)
            {
                // On failure the id is set to -1 so that the out parameter is always assigned
                // before returning false.
                ShowErrors(ex);
                loggerParameterID = -1;
                return false;
            }

            // The new id is read through GetNewIdentity only after the insert succeeded.
            loggerParameterID = GetNewIdentity();
            return true;
        }

        /// <summary>
        /// Fills dtParameters with every parameter of one data series, including its chart
        /// settings, in the order the server returns them because there is no ORDER BY.
        /// </summary>
        public bool GetParameterList(int nDataSeriesID, DataTable dtParameters)
        {
            bool bResult = false;
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT parameter_id, parameter_type_id, parameter_name, parameter_unit, " +
                                    " reference, range, axis_id, chart_type_id, chart_max_value, chart_min_value, "
                                    + " chart_series_color, chart_axis_inverted, chart_axis_autoscale " +
                                    " FROM Parameters where data_series_id =" + nDataSeriesID;

                SqlDataAdapter dataAdapterParameter = new SqlDataAdapter(m_cmd);
                dtParameters.Clear();
                dataAdapterParameter.Fill(dtParameters);
                bResult = true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return bResult;
        }

        #endregion

        /// <summary>
        /// Overwrites the logger settings row stored for a location with the given logger,
        /// sampling, altitude, range, firmware and capacity values. An unknown locationId updates
        /// nothing and throws nothing.
        /// </summary>
        public void UpdateLocationLoggerSettings(int locationId, int loggerId, DateTime startTime, string sampleMode, 
                                                    string sampleRate, int altitudeValue, string altitudeUnit, 
                                                    double pressureRange, string pressureRangeUnit, double conductivityRange,
                                                    string conductivityUnit, string conductivityType, string firmwareVersion, DateTime dateTimeLastUpdate, int capacity)
        {
            try
            {

                m_cmd.Parameters.Clear();
                // Every column in the row is set at once. The row is selected by the concatenated
                // locationId, and all other values go through typed parameters.
                m_cmd.CommandText = "UPDATE LocationLoggerSettings SET " +
                            "logger_Id=@logger_id, " +
                            "start_time=@start_time, " +
                            "sample_mode=@sample_mode, " +
                            "sample_rate=@sample_rate, " +
                            "altitude=@altitude, " +
                            "altitude_unit=@altitude_unit, " +
                            "pressure_range_value=@pressure_range, " +
                            "pressure_range_unit=@pressure_range_unit, " +
                            "conductivity_range_value=@conductivity_range, " +
                            "conductivity_range_unit=@conductivity_range_unit, " +
                            "conductivity_type=@conductivity_type, " +
                            "firmware_version=@firmware_version, " +
                             "date_time_last_update=@date_time_last_update, " +
                             "capacity=@capacity " +
                            " WHERE location_id=" + locationId;

                m_cmd.Parameters.Add(new SqlParameter("@logger_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@start_time", SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlParameter("@sample_mode", SqlDbType.NVarChar, 4));
                m_cmd.Parameters.Add(new SqlParameter("@sample_rate", SqlDbType.NVarChar, 4));
                m_cmd.Parameters.Add(new SqlParameter("@altitude", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@altitude_unit", SqlDbType.NVarChar, 6));
                // Both range values arrive as double and are sent as decimals with precision 10
                // and scale 4, so they are rounded to four decimal places on the way in.
                m_cmd.Parameters.Add(new SqlParameter("@pressure_range", SqlDbType.Decimal));
                m_cmd.Parameters["@pressure_range"].Precision = 10;
                m_cmd.Parameters["@pressure_range"].Scale = 4;
                m_cmd.Parameters.Add(new SqlParameter("@pressure_range_unit", SqlDbType.NVarChar, 6));
                m_cmd.Parameters.Add(new SqlParameter("@conductivity_range", SqlDbType.Decimal));
                m_cmd.Parameters["@conductivity_range"].Precision = 10;
                m_cmd.Parameters["@conductivity_range"].Scale = 4;
                m_cmd.Parameters.Add(new SqlParameter("@conductivity_range_unit", SqlDbType.NVarChar, 6));
                // The conductivity type is declared as a single character.
                m_cmd.Parameters.Add(new SqlParameter("@conductivity_type", SqlDbType.NVarChar, 1));
                m_cmd.Parameters.Add(new SqlParameter("@firmware_version", SqlDbType.NVarChar, 6));
                m_cmd.Parameters.Add(new SqlParameter("@date_time_last_update", SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlParameter("@capacity", SqlDbType.Int));

                m_cmd.Prepare();

                m_cmd.Parameters["@logger_id"].Value = loggerId;

                // DateTime.MinValue means no start time, and it is stored as NULL instead of the
                // minimum date.
                if (startTime != DateTime.MinValue)
                { m_cmd.Parameters["@start_time"].Value = startTime; }
                else
                { m_cmd.Parameters["@start_time"].Value = DBNull.Value; }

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
                // Unlike the start time, the last-update time is sent as given, with no MinValue
                // check.
                m_cmd.Parameters["@date_time_last_update"].Value = dateTimeLastUpdate;
                m_cmd.Parameters["@capacity"].Value = capacity;

                m_cmd.ExecuteNonQuery();
                // Leaves the shared command without parameters for the next call; no value is
                // returned, and a failure is reported only through ShowErrors.
                m_cmd.Parameters.Clear();
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
        }
    }
}
