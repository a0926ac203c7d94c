/*
 * Reads and writes DataSeries rows and, for chart settings, rows of the Application, Parameters
 * and ParametersPlotSettings tables, all through the one command object m_cmd that every database
 * method here reuses. Each of those methods clears m_cmd's parameters, sets its SQL text, and runs
 * it as an update, insert, delete or query. Query results go into a DataTable the caller supplies
 * or into an out argument, and the bool returns, where present, report whether the statement ran.
 * Most statements declare typed parameters, call Prepare, and only then assign values. A
 * SqlCeException is passed to ShowErrors, while any other exception reaches the caller.
 */
#region Using Statements

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;

#endregion

namespace DiverOffice.DB
{
    public partial class SSCEDataDB : IDataDB
    {
        /// <summary>
        /// Overwrites start_time and end_time of the series whose id is nDataSeriesID. The id is an
        /// int, so it is written into the text as digits, while the two times go through typed
        /// DateTime parameters. An id with no row changes nothing.
        /// </summary>
        public void UpdateDataSeriesStartAndEndTime(int nDataSeriesID, DateTime startDateTime, DateTime endDateTime)
        {
            try
            {
                // m_cmd is shared by every method in this class shown here, so parameters left by
                // an earlier call are removed before this statement's own are added.
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "UPDATE DataSeries SET " +
                    "start_time=@start_time, end_time=@end_time " +
                    "WHERE data_series_id=" + nDataSeriesID;

                m_cmd.Parameters.Add(new SqlCeParameter("@start_time", SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlCeParameter("@end_time", SqlDbType.DateTime));

                // Prepare runs after the parameters are declared with their types and before their
                // values are set. The values assigned next are the ones bound when ExecuteNonQuery
                // runs.
                m_cmd.Prepare();

                m_cmd.Parameters["@start_time"].Value = startDateTime;
                m_cmd.Parameters["@end_time"].Value = endDateTime;
                
                m_cmd.ExecuteNonQuery();

                // Clearing again leaves m_cmd with no parameters for whichever method uses it
                // next.
                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException ex)
            {
                // Only SqlCeException is handled here; any other exception goes to the caller
                // unchanged.
                ShowErrors(ex);
            }
        }

        /// <summary>
        /// Replaces the stored logger_data bytes and data_length of one series. nBlobLength is both
        /// the declared size of the Image parameter and the stored length, and GetBlobInSeries
        /// reads back exactly data_length bytes. For example, a 4096-byte array passed with 4096
        /// stores 4096 bytes and data_length 4096.
        /// </summary>
        public void UpdateDataSeriesBlob(int nDataSeriesID, byte[] byteBlob, int nBlobLength)
        {
            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "UPDATE DataSeries SET " +
                    "logger_data=@logger_data, data_length=@data_length " +
                    "WHERE data_series_id=" + nDataSeriesID;

                // The third constructor argument is the parameter size, here the blob length in
                // bytes.
                m_cmd.Parameters.Add(new SqlCeParameter("@logger_data", SqlDbType.Image, nBlobLength));
                m_cmd.Parameters.Add(new SqlCeParameter("@data_length", SqlDbType.Int));
                m_cmd.Prepare();

                m_cmd.Parameters["@logger_data"].Value = byteBlob;
                m_cmd.Parameters["@data_length"].Value = nBlobLength;

                m_cmd.ExecuteNonQuery();

                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException ex)
            {
                ShowErrors(ex);
            }

        }

        /// <summary>
        /// Does the same write as the three-argument overload and, in the same statement, also sets
        /// compensation_status_id and compensation_type. The blob and those two columns therefore
        /// change together or not at all.
        /// </summary>
        public void UpdateDataSeriesBlob(int nDataSeriesID, byte[] byteBlob, int nBlobLength, int compensationStatusID, int compensationType)
        {
            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "UPDATE DataSeries SET " +
                    "logger_data=@logger_data, data_length=@data_length , compensation_status_id=@compensation_status_id, compensation_type=@compensation_type " +
                    "WHERE data_series_id=" + nDataSeriesID;

                m_cmd.Parameters.Add(new SqlCeParameter("@logger_data", SqlDbType.Image, nBlobLength));
                m_cmd.Parameters.Add(new SqlCeParameter("@data_length", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@compensation_status_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@compensation_type", SqlDbType.Int));
                m_cmd.Prepare();

                m_cmd.Parameters["@logger_data"].Value = byteBlob;
                m_cmd.Parameters["@data_length"].Value = nBlobLength;
                m_cmd.Parameters["@compensation_status_id"].Value = compensationStatusID;
                m_cmd.Parameters["@compensation_type"].Value = compensationType;

                m_cmd.ExecuteNonQuery();

                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException ex)
            {
                ShowErrors(ex);
            }

        }

        /// <summary>
        /// Writes the chart options: 3D view, legend and three chart title ids. With setAsDefault,
        /// the values first go to the Application table with no WHERE clause, so every Application
        /// row gets them. DataSeries is then updated for nDataSeriesID's row only or, with
        /// applyToAll, for every DataSeries row.
        /// </summary>
        public void UpdateDataSeriesPlotSettings(int nDataSeriesID, bool bShowIn3D, bool bShowLegend, int chartTitleID1, int chartTitleID2, int chartTitleID3, bool setAsDefault, bool applyToAll)
        {
            try
            {
                if (setAsDefault)
                {
                    // The Application update and the DataSeries update use the same parameter
                    // names, so the collection is cleared between them and the parameters are
                    // added again.
                    m_cmd.Parameters.Clear();

                    m_cmd.CommandText = "Update Application SET " +
                        "show_three_dimension=@show_three_dimension, " +
                        "show_legend=@show_legend, " +
                        "chart_title_id1=@chart_title_id1, " +
                        "chart_title_id2=@chart_title_id2, " +
                        "chart_title_id3=@chart_title_id3";

                    m_cmd.Parameters.Add(new SqlCeParameter("@show_three_dimension", SqlDbType.Bit));
                    m_cmd.Parameters.Add(new SqlCeParameter("@show_legend", SqlDbType.Bit));
                    m_cmd.Parameters.Add(new SqlCeParameter("@chart_title_id1", SqlDbType.Int));
                    m_cmd.Parameters.Add(new SqlCeParameter("@chart_title_id2", SqlDbType.Int));
                    m_cmd.Parameters.Add(new SqlCeParameter("@chart_title_id3", SqlDbType.Int));

                    m_cmd.Prepare();

                    m_cmd.Parameters["@show_three_dimension"].Value = bShowIn3D;
                    m_cmd.Parameters["@show_legend"].Value = bShowLegend;
                    m_cmd.Parameters["@chart_title_id1"].Value = chartTitleID1;
                    m_cmd.Parameters["@chart_title_id2"].Value = chartTitleID2;
                    m_cmd.Parameters["@chart_title_id3"].Value = chartTitleID3;

                    m_cmd.ExecuteNonQuery();
                }

                m_cmd.Parameters.Clear();

                // The text ends with a space so the appended clause reads "chart_title_id3 WHERE
                // data_series_id=7" for id 7 instead of running into the last placeholder.
                m_cmd.CommandText = "UPDATE DataSeries SET " +
                    "show_three_dimension=@show_three_dimension, " +
                    "show_legend=@show_legend, " +
                    "chart_title_id1=@chart_title_id1, " +
                    "chart_title_id2=@chart_title_id2, " +
                    "chart_title_id3=@chart_title_id3 ";


                // With applyToAll true no WHERE is added, and nDataSeriesID has no effect.
                if (!applyToAll)
                {
                    m_cmd.CommandText += "WHERE data_series_id=" + nDataSeriesID;
                }

                m_cmd.Parameters.Add(new SqlCeParameter("@show_three_dimension", SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlCeParameter("@show_legend", SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlCeParameter("@chart_title_id1", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@chart_title_id2", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@chart_title_id3", SqlDbType.Int));

                m_cmd.Prepare();

                m_cmd.Parameters["@show_three_dimension"].Value = bShowIn3D;
                m_cmd.Parameters["@show_legend"].Value = bShowLegend;
                m_cmd.Parameters["@chart_title_id1"].Value = chartTitleID1;
                m_cmd.Parameters["@chart_title_id2"].Value = chartTitleID2;
                m_cmd.Parameters["@chart_title_id3"].Value = chartTitleID3;

                m_cmd.ExecuteNonQuery();

                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException ex)
            {
                ShowErrors(ex);
            }
        }

        /// <summary>
        /// Inserts one DataSeries row from the given values and hands back its new id through
        /// dataSeriesID, which GetNewIdentity reads after the insert. The column list and the
        /// VALUES list name the same 22 columns in the same order, so a new column must go into
        /// both at the same position. logger_data and data_length are not part of the insert;
        /// UpdateDataSeriesBlob writes them.
        /// </summary>
        public bool AddDataSeriesSettings(out int dataSeriesID, int loggerID, int locationID, int compensationStatusID,
            int compensation_type,
            DateTime downloadTime, DateTime startTime, DateTime endTime, string sampleMode, string sampleRate, 
            int sampleRateValue, string sampleRateUnit, string serialInformation, string instrumentNumber, 
            double masterLevel, string masterUnit, int altitudeValue, string altitudeUnit, bool show3D, 
            bool showLegend, int chartTitleID1, int chartTitleID2, int chartTitleID3)
        {
            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText =
                    "INSERT DataSeries(logger_id, location_id, compensation_status_id, download_time, start_time, end_time, sample_mode, sample_rate, sample_rate_value, sample_rate_unit, serial_information, instrument_number, master_level, master_unit, altitude, altitude_unit, show_three_dimension, show_legend, compensation_type, chart_title_id1, chart_title_id2, chart_title_id3) " +
                    "VALUES(@logger_id, @location_id, @compensation_status_id, @download_time,  @start_time, @end_time, @sample_mode, @sample_rate, @sample_rate_value, @sample_rate_unit,  @serial_information, @instrument_number, @master_level, @master_unit, @altitude, @altitude_unit,  @show_three_dimension, @show_legend, @compensation_type, @chart_title_id1, @chart_title_id2, @chart_title_id3)";

                m_cmd.Parameters.Add(new SqlCeParameter("@logger_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@location_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@compensation_status_id", SqlDbType.Int));

                m_cmd.Parameters.Add(new SqlCeParameter("@download_time", SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlCeParameter("@start_time", SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlCeParameter("@end_time", SqlDbType.DateTime));
                // The NVarChar sizes are character counts: 4 for sample_mode, 13 for sample_rate,
                // 1 for sample_rate_unit, 16 for serial_information and 20 for instrument_number,
                // with 6 for each unit column further down.
                m_cmd.Parameters.Add(new SqlCeParameter("@sample_mode", SqlDbType.NVarChar, 4));
                m_cmd.Parameters.Add(new SqlCeParameter("@sample_rate", SqlDbType.NVarChar, 13));
                m_cmd.Parameters.Add(new SqlCeParameter("@sample_rate_value", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@sample_rate_unit", SqlDbType.NVarChar, 1));
                m_cmd.Parameters.Add(new SqlCeParameter("@serial_information", SqlDbType.NVarChar, 16));
                m_cmd.Parameters.Add(new SqlCeParameter("@instrument_number", SqlDbType.NVarChar, 20));
                m_cmd.Parameters.Add(new SqlCeParameter("@master_level", SqlDbType.Decimal));

                // Precision 10 with scale 4 allows six digits before the point and four after, as
                // in 123456.7890. masterLevel is a double bound to this decimal parameter.
                m_cmd.Parameters["@master_level"].Precision = 10;
                m_cmd.Parameters["@master_level"].Scale = 4;

                m_cmd.Parameters.Add(new SqlCeParameter("@master_unit", SqlDbType.NVarChar, 6));
                m_cmd.Parameters.Add(new SqlCeParameter("@altitude", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@altitude_unit", SqlDbType.NVarChar, 6));
                m_cmd.Parameters.Add(new SqlCeParameter("@show_three_dimension", SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlCeParameter("@show_legend", SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlCeParameter("@compensation_type", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@chart_title_id1", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@chart_title_id2", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@chart_title_id3", SqlDbType.Int));

                m_cmd.Prepare();

                m_cmd.Parameters["@logger_id"].Value = loggerID;
                m_cmd.Parameters["@location_id"].Value = locationID;
                m_cmd.Parameters["@compensation_status_id"].Value = compensationStatusID;

                m_cmd.Parameters["@download_time"].Value = downloadTime;
                m_cmd.Parameters["@start_time"].Value = startTime;
                m_cmd.Parameters["@end_time"].Value = endTime;
                m_cmd.Parameters["@sample_mode"].Value = sampleMode;
                m_cmd.Parameters["@sample_rate"].Value = sampleRate;
                m_cmd.Parameters["@sample_rate_value"].Value = sampleRateValue;
                m_cmd.Parameters["@sample_rate_unit"].Value = sampleRateUnit;
                m_cmd.Parameters["@serial_information"].Value = serialInformation;
                m_cmd.Parameters["@instrument_number"].Value = instrumentNumber;
                m_cmd.Parameters["@master_level"].Value = masterLevel;
                m_cmd.Parameters["@master_unit"].Value = masterUnit;
                m_cmd.Parameters["@altitude"].Value = altitudeValue;
                m_cmd.Parameters["@altitude_unit"].Value = altitudeUnit;
                m_cmd.Parameters["@show_three_dimension"].Value = show3D;
                m_cmd.Parameters["@show_legend"].Value = showLegend;
                m_cmd.Parameters["@compensation_type"].Value = compensation_type;
                m_cmd.Parameters["@chart_title_id1"].Value = chartTitleID1;
                m_cmd.Parameters["@chart_title_id2"].Value = chartTitleID2;
                m_cmd.Parameters["@chart_title_id3"].Value = chartTitleID3;
                
                m_cmd.ExecuteNonQuery();

                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException ex)
            {
                ShowErrors(ex);
            }

            // The new id is read here, after the catch; ShowErrors always throws, so it is fetched
            // only when the insert above succeeded.
            dataSeriesID = GetNewIdentity();

            // A failed insert ends in the DataDBException from ShowErrors, so every path that
            // returns gives true.
            return true;
        }

        /// <summary>
        /// Moves a series to another location by rewriting its location_id. Both ids are ints
        /// placed into the text, so no parameters are added.
        /// </summary>
        public bool UpdateDataSeriesLocation(int newLocationId, int dataSeriesId)
        {
            bool res = false;
            try
            {
                // No parameters are used here, but any left by an earlier call are still removed.
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "UPDATE DataSeries Set Location_id = " + newLocationId + " WHERE data_series_id = " + dataSeriesId;
                m_cmd.ExecuteNonQuery();
                res = true;
            }
            catch (SqlCeException ex)
            {
                ShowErrors(ex);
                // This is reached only if ShowErrors returns, and the method then reports false.
                res = false;
            }
            return res;
        }

        /// <summary>
        /// Removes a series together with the Parameters rows that point at it, returning true once
        /// both deletes have run. An id with no rows affects nothing and still returns true.
        /// </summary>
        public bool DeleteDataSeries(int dataSeriesID)
        {
            bool res = false;
            try
            {
                m_cmd.Parameters.Clear();
                //First delete all parameter items that refer to this series.
                m_cmd.CommandText = "DELETE FROM Parameters WHERE data_series_id = " + dataSeriesID;
                m_cmd.ExecuteNonQuery();
                //Now delete the series
                m_cmd.CommandText = "DELETE FROM DataSeries WHERE data_series_id =" + dataSeriesID;
                m_cmd.ExecuteNonQuery();
                // res becomes true only when neither delete raised an exception. If the second
                // delete raises, the first has already removed the Parameters rows.
                res = true;
            }
            catch (SqlCeException ex)
            {
                ShowErrors(ex);
            }
            return res;
        }
        
        /// <summary>
        /// Lists the series at one location with the location name and the logger's serial number.
        /// The comma joins are inner joins, so a series whose logger_id or location_id has no
        /// matching Loggers or Locations row is left out. Because the location is fixed, the
        /// ordering amounts to start time, then end time.
        /// </summary>
        public bool GetDataSeriesListOnLocation(int locationID, DataTable dataTableDataSeries)
        {
            bool res = false;
            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "SELECT d.data_series_id, Locations.location, Loggers.serial_number, d.start_time, d.end_time, d.compensation_status_id " +
                    " FROM DataSeries d, Loggers, Locations " +
                    "WHERE Loggers.logger_id=d.logger_id AND Locations.location_id = d.location_id " +
                    " And Locations.location_id=" + locationID +
                    " ORDER BY Locations.location, d.start_time, d.end_time";

                SqlCeDataAdapter dataAdapter = new SqlCeDataAdapter(m_cmd);
                // The caller's table is emptied first so it holds only this query's rows; Fill
                // adds any columns the table lacks.
                dataTableDataSeries.Clear();
                dataAdapter.Fill(dataTableDataSeries);

                res = true;
            }
            catch (SqlCeException ex)
            {
                ShowErrors(ex);
            }

            return res;
        }

        /// <summary>
        /// Puts the latest end_time among a location's series into maxEndTime. MAX without GROUP BY
        /// yields exactly one row, and its value is DBNull when the location has no series, so a
        /// caller must check for that before reading it as a DateTime.
        /// </summary>
        public bool GetMaxEndTimeDataSeriesOnLocation(int locationID, DataTable maxEndTime)
        {
            bool res = false;
            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "SELECT MAX( d.end_time ) " +
                    " FROM DataSeries d " +
                    " WHERE location_id=" + locationID 
                   ;

                SqlCeDataAdapter dataAdapter = new SqlCeDataAdapter(m_cmd);
                maxEndTime.Clear();
                dataAdapter.Fill(maxEndTime);

                res = true;
            }
            catch (SqlCeException ex)
            {
                ShowErrors(ex);
            }

            return res;
        }
        
        /// <summary>
        /// Loads the stored settings of one series into dtDataSeries, giving one row when the id
        /// exists and none otherwise. The column order differs from the insert in
        /// AddDataSeriesSettings: compensation_type comes sixth, after start_time. A caller reading
        /// by position has to follow this list.
        /// </summary>
        public bool GetDataSeriesSettings(int nDataSeriesID, DataTable dtDataSeries)
        {
            bool res = false;
            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "SELECT logger_id, location_id, compensation_status_id, download_time, start_time, compensation_type, end_time, sample_mode, sample_rate, show_three_dimension, show_legend, chart_title_id1, chart_title_id2, chart_title_id3 , serial_information, instrument_number , master_level, master_unit, altitude, altitude_unit  FROM DataSeries " +
                    "WHERE data_series_id=" + nDataSeriesID;

                SqlCeDataAdapter dataAdapter = new SqlCeDataAdapter(m_cmd);
                dtDataSeries.Clear();
                dataAdapter.Fill(dtDataSeries);

                res = true;
            }
            catch (SqlCeException ex)
            {
                ShowErrors(ex);
            }
            return res;
        }

        /// <summary>
        /// Lists the location name of each series downloaded since the start of today.
        /// datediff(day, 0, getdate()) counts whole days from base date 0 to now, and dateadd adds
        /// them back to 0, which gives today's midnight; a time of 14:30 becomes 00:00 of the same
        /// day. The comparison is strict, and there is no DISTINCT, so a location with three such
        /// series appears three times.
        /// </summary>
        public bool GetLocationsWithRecentDataSeries(DataTable dtDataSeries)
        {
            bool res = false;
            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "SELECT location FROM DataSeries d, Locations l " +
                    "WHERE d.location_id = l.location_id and d.download_time > dateadd(day, datediff(day, 0, getdate()), 0)";

                SqlCeDataAdapter dataAdapter = new SqlCeDataAdapter(m_cmd);
                dtDataSeries.Clear();
                dataAdapter.Fill(dtDataSeries);

                res = true;
            }
            catch (SqlCeException ex)
            {
                ShowErrors(ex);
            }
            return res;
        }
        
        /// <summary>
        /// Copies the logger_data bytes of one series into loggerData, using the data_length column
        /// to size the array. The out argument is set in every case: it stays empty when no row
        /// matches, when data_length is 0 or negative, or when the query fails. A true result means
        /// the query ran, not that bytes were found.
        /// </summary>
        public bool GetBlobInSeries(int nDataSeriesID, out byte[] loggerData)
        {
            bool res = false;

            loggerData = new Byte[0];

            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "SELECT logger_data, data_length FROM DataSeries WHERE data_series_id=" + nDataSeriesID;

                SqlCeDataAdapter dataAdapter = new SqlCeDataAdapter(m_cmd);

                SqlCeDataReader myReader = null;

                myReader = m_cmd.ExecuteReader();

                // If more than one row came back, the last one with a positive length would decide
                // the result.
                while (myReader.Read())
                {
                    // Column 1 is data_length and column 0 is logger_data, following the order of
                    // the SELECT.
                    int nDataLength = myReader.GetInt32(1);

                    if (nDataLength > 0)
                    {
                        loggerData = new Byte[nDataLength];

                        // GetBytes copies nDataLength bytes from offset 0 of the blob into the
                        // start of the array, so a data_length of 4096 yields a 4096-byte array.
                        myReader.GetBytes(0, 0, loggerData, 0, nDataLength);
                    }
                }
                
                myReader.Close();
                
                res = true;
            }
            catch (SqlCeException ex)
            {
                ShowErrors(ex);
            }

            return res;
        }

        /// <summary>
        /// Fills the table with dat_filename and dat of the series when a DAT file is stored with it.
        /// </summary>
        public bool GetDatFiles(int dataSeriesID, DataTable datFiles)
        {
            try
            {
                m_cmd.Parameters.Clear();
                // The dat IS NOT NULL test leaves the table empty for a series with no stored
                // file, as well as for an unknown id.
                m_cmd.CommandText = "SELECT dat_filename, dat FROM DataSeries WHERE data_series_id=@data_series_id AND dat IS NOT NULL";
                // The value is given to the constructor, so the parameter's type comes from that
                // int and no separate value assignment follows.
                m_cmd.Parameters.Add(new SqlCeParameter("@data_series_id", dataSeriesID));
                SqlCeDataAdapter dataAdapter = new SqlCeDataAdapter(m_cmd);
                datFiles.Clear();
                dataAdapter.Fill(datFiles);
                m_cmd.Parameters.Clear();
                return true;
            }
            catch (SqlCeException ex)
            {
                ShowErrors(ex);
            }
            // This is reached only when ShowErrors returns after a failure.
            return false;
        }

        /// <summary>
        /// Stores the name and bytes of the DAT file the series was read from.
        /// </summary>
        public bool UpdateDataSeriesDatFile(int dataSeriesID, string datFileName, byte[] dat)
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "UPDATE DataSeries SET dat_filename=@dat_filename, dat=@dat WHERE data_series_id=@data_series_id";
                // Both parameters take their types and sizes from the values passed in: a string
                // for the name and a byte array for the file contents.
                m_cmd.Parameters.Add(new SqlCeParameter("@dat_filename", datFileName));
                m_cmd.Parameters.Add(new SqlCeParameter("@dat", dat));
                m_cmd.Parameters.Add(new SqlCeParameter("@data_series_id", dataSeriesID));
                // An id with no row changes nothing, and the method still returns true.
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
                return true;
            }
            catch (SqlCeException ex)
            {
                ShowErrors(ex);
            }
            return false;
        }

        /// <summary>
        /// Finds the series of a project whose whole span lies inside the range: start_time on or
        /// after startDateTime and end_time on or before endDateTime. The compensationStatus id
        /// list and baroLocation together select one of four WHERE clauses. The result is sorted by
        /// location, start time and end time.
        /// </summary>
        public bool SearchDataSeries(int projectID, string compensationStatus, bool baroLocation, DateTime startDateTime, DateTime endDateTime, DataTable dataTableResult)
        {
            bool res = false;

            try
            {
                m_cmd.Parameters.Clear();

                // compensationStatus must not be null, since Equals is called on it. With a list
                // and baroLocation, locations with is_baro 0 are filtered by status, while is_baro
                // 1 locations are kept whatever their status. With a list alone, only is_baro 0
                // locations with a listed status are returned.
                if (!compensationStatus.Equals(String.Empty))
                {
                    // The ids are rebuilt by SanitizeIdList, so only parsed integers reach the IN
                    // list written into the text.
                    string compensationStatusList = SanitizeIdList(compensationStatus);

                    if (baroLocation)
                    {
                        m_cmd.CommandText = "SELECT data_series_id, locations.location_id,project_id,location,download_time,start_time,end_time from locations,dataseries " +
                            "WHERE ((locations.is_baro= 0 AND compensation_status_id in (" + compensationStatusList + ")) OR locations.is_baro= 1 ) AND locations.location_id=dataseries.location_id AND project_id=@project_id AND start_time>= @start_time AND end_time<= @end_time ";
                    }
                    else
                    {
                        m_cmd.CommandText = "SELECT data_series_id, locations.location_id,project_id,location,download_time,start_time,end_time from locations,dataseries " +
                            "WHERE locations.is_baro= 0 AND locations.location_id=dataseries.location_id AND project_id=@project_id AND start_time>= @start_time AND end_time<= @end_time AND compensation_status_id in (" + compensationStatusList + ")";
                    }

                }
                else
                {
                    // With no status list, baroLocation limits the result to is_baro 1 locations;
                    // otherwise every location of the project is searched.
                    if (baroLocation)
                    {
                        m_cmd.CommandText = "SELECT data_series_id, locations.location_id,project_id,location,download_time,start_time,end_time from locations,dataseries " +
                            "WHERE locations.is_baro= 1 AND locations.location_id=dataseries.location_id AND project_id=@project_id AND start_time>= @start_time AND end_time<= @end_time";
                    }
                    else
                    {
                        m_cmd.CommandText = "SELECT data_series_id, locations.location_id,project_id,location,download_time,start_time,end_time from locations,dataseries " +
                            "WHERE locations.location_id=dataseries.location_id AND project_id=@project_id AND start_time>= @start_time AND end_time<= @end_time";
                    }
                }


                // Every branch ends without a trailing space, so the leading space here keeps
                // ORDER BY separate.
                m_cmd.CommandText += " ORDER BY locations.location, start_time, end_time ";


                m_cmd.Parameters.Add(new SqlCeParameter("@project_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@start_time", SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlCeParameter("@end_time", SqlDbType.DateTime));

                m_cmd.Prepare();

                m_cmd.Parameters["@project_id"].Value = projectID;
                m_cmd.Parameters["@start_time"].Value = startDateTime;
                m_cmd.Parameters["@end_time"].Value = endDateTime;


                SqlCeDataAdapter dataAdapter = new SqlCeDataAdapter(m_cmd);

                dataTableResult.Clear();

                dataAdapter.Fill(dataTableResult);

                res = true;
            }
            catch (SqlCeException ex)
            {
                ShowErrors(ex);
            }

            return res;
        }

        /// <summary>
        /// Turns a comma-separated id string into integers joined again by commas, dropping any
        /// part that does not parse. For " 3, x,05" the parts "3" and "05" parse and the result is
        /// "3,5". An empty input, or one where nothing parses, gives an empty string.
        /// </summary>
        private static string SanitizeIdList(string ids)
        {
            List<string> parts = new List<string>();

            foreach (string part in ids.Split(','))
            {
                int id;
                if (int.TryParse(part.Trim(), out id))
                {
                    parts.Add(id.ToString());
                }
            }

            return String.Join(",", parts.ToArray());
        }

        /// <summary>
        /// Sets the axis, inversion, autoscale and color of a parameter's chart series. It first
        /// looks up the parameter's parameter_type_id. With setAsDefault, the values become that
        /// type's defaults in ParametersPlotSettings. Parameters is then updated either for every
        /// parameter of that type or only for nParameterID.
        /// </summary>
        public void UpdateParameterAxis(int nParameterID, int nAxisID, bool inverted, bool autoscale, int color, bool applySettingsToAllSeries, bool setAsDefault)
        {
            // The value stays -1 when no parameter row matches or its type is NULL, and the
            // type-based WHERE clauses below then use -1.
            int nParameterTypeID = -1;

            SqlCeDataReader myReader = null;

            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "select parameter_type_id from parameters where parameter_id=" + nParameterID;

                myReader = m_cmd.ExecuteReader();

                while (myReader.Read())
                {
                    if(!myReader.IsDBNull(0))
                    {
                        nParameterTypeID = myReader.GetInt32(0);
                    }
                }

                // The reader is closed before m_cmd is given its next command text.
                myReader.Close();

                if (setAsDefault)
                {
                    m_cmd.Parameters.Clear();

                    m_cmd.CommandText = "UPDATE ParametersPlotSettings SET " +
                        "axis_id=@axis_id, " +
                        "chart_axis_inverted=@inverted,  " +
                        "chart_axis_autoscale=@autoscale, " +
                        "chart_series_color=@color " +
                        "WHERE parameter_type_id=" + nParameterTypeID;

                    m_cmd.Parameters.Add(new SqlCeParameter("@axis_id", SqlDbType.Int));
                    m_cmd.Parameters.Add(new SqlCeParameter("@inverted", SqlDbType.Bit));
                    m_cmd.Parameters.Add(new SqlCeParameter("@autoscale", SqlDbType.Bit));
                    m_cmd.Parameters.Add(new SqlCeParameter("@color", SqlDbType.Int));

                    m_cmd.Prepare();
                    m_cmd.Parameters["@axis_id"].Value = nAxisID;
                    m_cmd.Parameters["@inverted"].Value = inverted;
                    m_cmd.Parameters["@autoscale"].Value = autoscale;
                    m_cmd.Parameters["@color"].Value = color;

                    m_cmd.ExecuteNonQuery();

                    m_cmd.Parameters.Clear();
                }

                // This clear runs whether or not setAsDefault was set, so this statement always
                // starts with an empty collection.
                m_cmd.Parameters.Clear();

                String cmdText = "UPDATE Parameters SET " +
                          "axis_id=@axis_id, " +
                          "chart_axis_inverted=@inverted,  " +
                          "chart_axis_autoscale=@autoscale, " +
                          "chart_series_color=@color";

                // With applySettingsToAllSeries, every Parameters row of that type changes, across
                // all series, not only the row holding nParameterID.
                if (applySettingsToAllSeries)
                {
                    cmdText += " WHERE parameter_type_id=" + nParameterTypeID;
                }
                else
                {
                    cmdText += " WHERE parameter_id=" + nParameterID;
                }

                m_cmd.CommandText = cmdText;

                m_cmd.Parameters.Add(new SqlCeParameter("@axis_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@inverted", SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlCeParameter("@autoscale", SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlCeParameter("@color", SqlDbType.Int));

                m_cmd.Prepare();
                m_cmd.Parameters["@axis_id"].Value = nAxisID;
                m_cmd.Parameters["@inverted"].Value = inverted;
                m_cmd.Parameters["@autoscale"].Value = autoscale;
                m_cmd.Parameters["@color"].Value = color;

                m_cmd.ExecuteNonQuery();

                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException ex)
            {
                ShowErrors(ex);
            }
        }
    }
}
