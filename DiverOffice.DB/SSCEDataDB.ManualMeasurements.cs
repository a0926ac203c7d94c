/*
 * Reads and writes the unit lists, sampling methods, manual measurements and chart settings tables
 * of a SQL Server Compact database through one shared command object, m_cmd. Each method first
 * clears m_cmd's parameters, then sets its command text and either fills a caller-supplied or new
 * DataTable through a data adapter, reads rows with a data reader, or runs a non-query. Writes
 * that take values add typed parameters, call Prepare, and only then assign the values.
 * SqlCeException is caught in each method and passed to ShowErrors, so callers see failure only
 * through the return value or an empty or unchanged result. Adding a manual measurement also makes
 * it the location's reference measurement, through SetDefaultManualMeasurement.
 */
using System;
using System.Data;
using System.Globalization;
using System.Data.SqlServerCe;

namespace DiverOffice.DB
{
    //Summary description for SSCEDataDB
    public partial class SSCEDataDB : IDataDB
    {
        #region Gravity Units
        /// <summary>
        /// Fills the caller's table with every row of gravityunits; the query has no ORDER BY, so
        /// row order is whatever the engine returns, and display_order is left for the caller to
        /// sort on. Returns true only when the fill completes, false when a SqlCeException was
        /// caught.
        /// </summary>
        public bool GetAllGravityUnits(DataTable dtGravityUnits)
        {
            bool bret = false;
            try
            {
                //Clear the command parameter collection
                this.m_cmd.Parameters.Clear();
                string strSQL =
                    "SELECT unit_id, resource_name, export_name, display_order " +
                    "FROM gravityunits";
                this.m_cmd.CommandText = strSQL;
                SqlCeDataAdapter dataAdapter = new SqlCeDataAdapter(this.m_cmd);


                // The table is emptied first so the fill replaces its rows instead of appending to
                // rows from an earlier call.
                dtGravityUnits.Clear();
                dataAdapter.Fill(dtGravityUnits);
                bret = true;
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return bret;
        }
        #endregion
        #region Density Units
        /// <summary>
        /// Same pattern as GetAllGravityUnits but against densityunits: the caller's table is
        /// cleared and refilled, and the result is true only if no SqlCeException occurred.
        /// </summary>
        public bool GetAllDensityUnits(DataTable dtDensityUnits)
        {
            bool bret = false;
            try
            {
                //Clear the command parameter collection
                this.m_cmd.Parameters.Clear();
                string strSQL =
                    "SELECT unit_id, resource_name, export_name, display_order " + 
                    "FROM densityunits";
                this.m_cmd.CommandText = strSQL;
                SqlCeDataAdapter dataAdapter = new SqlCeDataAdapter(this.m_cmd);


                dtDensityUnits.Clear();
                dataAdapter.Fill(dtDensityUnits);
                bret = true;
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return bret;
        }
        #endregion
        #region Sampling Methods
        /// <summary>
        /// Loads all sampling methods sorted by display_name into the caller's table, replacing its
        /// earlier contents; returns false when the query fails.
        /// </summary>
        public bool LoadMethodList(DataTable dtMethodList)
        {
            bool bret = false;
            try
            {
                this.m_cmd.Parameters.Clear();
                this.m_cmd.CommandText = "SELECT short_name, display_name, base_sample_rate, clusters, description FROM SamplingMethods ORDER BY display_name";
                SqlCeDataAdapter dataAdapter = new SqlCeDataAdapter(this.m_cmd);
                dtMethodList.Clear();
                dataAdapter.Fill(dtMethodList);
                bret = true;
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return bret;
        }
        /// <summary>
        /// Inserts one SamplingMethods row keyed by short_name. The method returns true on every
        /// path, including when the insert fails and the error has gone to ShowErrors, so callers
        /// cannot use the result to detect a failed or duplicate insert.
        /// </summary>
        public bool SaveNewSamplingMethod(string strShortName, string strDisplayName, string strBaseSampleRate, byte[] byteClusters, string strDescription)
        {
            //Data Types: 
            //varbinary: http://msdn.microsoft.com/en-us/library/8k488b2y.aspx
            //image: http://msdn2.microsoft.com/en-us/library/ms187993.aspx
            //char/varchar: http://msdn.microsoft.com/en-us/library/6f5cso28.aspx
            //tinyint: http://msdn.microsoft.com/en-us/library/hy2saef8.aspx
            //nchar/nvarchar: http://msdn.microsoft.com/en-us/library/3cbwz7dd.aspx

            try
            {
                this.m_cmd.Parameters.Clear();
                this.m_cmd.CommandText = "INSERT SamplingMethods(short_name, display_name, base_sample_rate, clusters, description) VALUES(@short_name, @display_name, @base_sample_rate, @clusters, @description)";
                // Sizes match the column types: short_name is a fixed NChar of 4, base_sample_rate
                // a fixed NChar of 3, clusters Binary of 32 bytes, and the names NVarChar of 32
                // and 128.
                this.m_cmd.Parameters.Add(new SqlCeParameter("@short_name", SqlDbType.NChar, 4));
                this.m_cmd.Parameters.Add(new SqlCeParameter("@display_name", SqlDbType.NVarChar, 32));
                this.m_cmd.Parameters.Add(new SqlCeParameter("@base_sample_rate", SqlDbType.NChar, 3));
                this.m_cmd.Parameters.Add(new SqlCeParameter("@clusters", SqlDbType.Binary, 32));
                this.m_cmd.Parameters.Add(new SqlCeParameter("@description", SqlDbType.NVarChar, 128));

                // Prepare runs after all parameters exist with their types and sizes, and values
                // are set afterwards; this is the order used by every write in this class.
                this.m_cmd.Prepare();
                this.m_cmd.Parameters["@short_name"].Value = strShortName;
                this.m_cmd.Parameters["@display_name"].Value = strDisplayName;
                this.m_cmd.Parameters["@base_sample_rate"].Value = strBaseSampleRate;
                this.m_cmd.Parameters["@clusters"].Value = byteClusters;
                this.m_cmd.Parameters["@description"].Value = strDescription;
                this.m_cmd.ExecuteNonQuery();
                // Parameters are cleared after the insert so the shared command does not carry
                // them into the next call.
                this.m_cmd.Parameters.Clear();
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return true;
        }
        /// <summary>
        /// Updates the row whose short_name matches, rewriting its display name, base rate,
        /// clusters and description; short_name itself cannot be changed here. No matching row
        /// means nothing changes, and the result is true in every case.
        /// </summary>
        public bool SaveExistingSamplingMethod(string strShortName, string strDisplayName, string strBaseSampleRate, byte[] byteClusters, string strDescription)
        {
            try
            {
                this.m_cmd.Parameters.Clear();
                this.m_cmd.CommandText = "UPDATE SamplingMethods SET display_name=@display_name, base_sample_rate=@base_sample_rate, clusters=@clusters, description=@description WHERE short_name=@short_name";
                this.m_cmd.Parameters.Add(new SqlCeParameter("@display_name", SqlDbType.NVarChar, 32));
                this.m_cmd.Parameters.Add(new SqlCeParameter("@base_sample_rate", SqlDbType.NChar, 3));
                this.m_cmd.Parameters.Add(new SqlCeParameter("@clusters", SqlDbType.Binary, 32));
                this.m_cmd.Parameters.Add(new SqlCeParameter("@description", SqlDbType.NVarChar, 128));
                this.m_cmd.Parameters.Add(new SqlCeParameter("@short_name", SqlDbType.NChar, 4));


                this.m_cmd.Prepare();
                this.m_cmd.Parameters["@display_name"].Value = strDisplayName;
                this.m_cmd.Parameters["@base_sample_rate"].Value = strBaseSampleRate;
                this.m_cmd.Parameters["@clusters"].Value = byteClusters;
                this.m_cmd.Parameters["@description"].Value = strDescription;
                this.m_cmd.Parameters["@short_name"].Value = strShortName;
                this.m_cmd.ExecuteNonQuery();
                this.m_cmd.Parameters.Clear();
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return true;
        }
        /// <summary>
        /// Deletes the sampling method with the given short_name; returns true whether or not a row
        /// was removed or the delete failed.
        /// </summary>
        public bool DeleteSamplingMethod(string strShortName)
        {
            try
            {
                this.m_cmd.Parameters.Clear();
                this.m_cmd.CommandText = "DELETE FROM SamplingMethods WHERE short_name=@short_name";
                this.m_cmd.Parameters.Add(new SqlCeParameter("@short_name", SqlDbType.NChar, 4));

                this.m_cmd.Prepare();
                this.m_cmd.Parameters["@short_name"].Value = strShortName;
                this.m_cmd.ExecuteNonQuery();
                this.m_cmd.Parameters.Clear();
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return true;
        }
        #endregion
        #region Manual Measurement

        /// <summary>
        /// Inserts a manual measurement for a location and then makes the new row that location's
        /// reference measurement, so the most recently added measurement becomes the reference
        /// regardless of its date_time. Returns true on every path.
        /// </summary>
        public bool AddManualMeasurement(int locationID, decimal measurementValue, DateTime measurementDateTime, int lengthUnitID)
        {
            try
            {
                //Clear the command parameter collection
                this.m_cmd.Parameters.Clear();
                this.m_cmd.CommandText = "INSERT ManualMeasurements(location_id, measurement_value, date_time,length_unit_id) ";
                this.m_cmd.CommandText += " VALUES(@location_id, @measurement_value, @date_time,@length_unit_id)";
                //Add the parameters (but don't assign values yet
                this.m_cmd.Parameters.Add(new SqlCeParameter("@location_id", System.Data.SqlDbType.Int));
                this.m_cmd.Parameters.Add(new SqlCeParameter("@measurement_value", System.Data.SqlDbType.Decimal));
                // Precision 11 with scale 4 leaves 7 digits before the decimal point, so the
                // largest value that fits is 9999999.9999; a value such as 12.34567 has more than
                // 4 decimals and is sent with scale 4.
                this.m_cmd.Parameters["@measurement_value"].Precision = 11;
                this.m_cmd.Parameters["@measurement_value"].Scale = 4;
                this.m_cmd.Parameters.Add(new SqlCeParameter("@date_time", SqlDbType.DateTime));
                this.m_cmd.Parameters.Add(new SqlCeParameter("@length_unit_id", SqlDbType.Int));
                this.m_cmd.Prepare();
                //Now assign the values
                this.m_cmd.Parameters["@location_id"].Value = locationID;
                this.m_cmd.Parameters["@measurement_value"].Value = measurementValue;
                this.m_cmd.Parameters["@date_time"].Value = measurementDateTime;
                this.m_cmd.Parameters["@length_unit_id"].Value = lengthUnitID;
                this.m_cmd.ExecuteNonQuery();
                // The parameters must be cleared before the follow-up calls, since GetNewIdentity
                // and SetDefaultManualMeasurement reuse the same m_cmd.
                this.m_cmd.Parameters.Clear();
                // The value from GetNewIdentity is taken as the inserted row's measurement_id and
                // passed on; it is read right after the insert, before any other statement runs on
                // this command.
                int iNewID = this.GetNewIdentity();
                this.SetDefaultManualMeasurement(iNewID, locationID);
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return true;
        }

        /// <summary>
        /// Fills the caller's table with all measurements of one location in ascending date_time
        /// order, replacing earlier rows; an unknown location gives an empty table and still
        /// returns true.
        /// </summary>
        public bool GetManualMeasurement(int locationID, DataTable dataTableManualMeasurements)
        {
            bool bret = false;
            try
            {
                //Clear the command parameter collection
                this.m_cmd.Parameters.Clear();
                // locationID is an int, so it is written into the SQL text as plain digits instead
                // of being sent as a parameter.
                string strSQL = "SELECT date_time, measurement_value,length_unit_id,measurement_id, use_to_reference,approved,location_id FROM manualmeasurements where location_id="
                    + locationID + " order by date_time";
                this.m_cmd.CommandText = strSQL;
                SqlCeDataAdapter dataAdapter = new SqlCeDataAdapter(this.m_cmd);
                dataTableManualMeasurements.Clear();
                dataAdapter.Fill(dataTableManualMeasurements);
                bret = true;
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return bret;
        }

        /// <summary>
        /// Looks up the measurements of one location at one exact time and fills the caller's table
        /// with them; the result is true even when no row matches.
        /// </summary>
        public bool GetManualMeasurement(int locationID, DateTime datetime, DataTable dataTableManualMeasurements)
        {
            bool bret = false;
            try
            {
                //Clear the command parameter collection
                this.m_cmd.Parameters.Clear();
                // The time is written as a literal in yyyy-MM-dd HH:mm with the invariant culture,
                // so seconds and fractions of the argument are dropped and only rows stored at
                // that minute with zero seconds match.
                this.m_cmd.CommandText = "SELECT date_time, measurement_value,length_unit_id,measurement_id, use_to_reference,approved,location_id FROM ManualMeasurements WHERE location_id="
                    + locationID + " AND date_time = '" + datetime.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) + "' order by date_time";
                SqlCeDataAdapter dataAdapter = new SqlCeDataAdapter(this.m_cmd);
                dataTableManualMeasurements.Clear();
                dataAdapter.Fill(dataTableManualMeasurements);
                bret = true;
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return bret;
        }

        /// <summary>
        /// Gets the last manually taken measurement ordered by datetime for a given locationId.
        /// </summary>
        /// <param name="locationId">The locationId for which the manual measurement is searched.</param>
        /// <returns></returns>
        public DataTable GetLastManualMeasurement(int locationId)
        {
            // A new table is returned on every path, so a failed query or a location with no
            // measurements both yield an empty table, never null.
            DataTable ret = new DataTable();
            try
            {
                this.m_cmd.Parameters.Clear();

                // The inner join with Locations adds the location's name; top(1) with date_time
                // DESC keeps only the newest measurement, and a measurement whose location has no
                // Locations row is not returned.
                string Sql = " SELECT top(1) ManualMeasurements.date_time, ManualMeasurements.measurement_value, "+
                " ManualMeasurements.length_unit_id, ManualMeasurements.measurement_id, "+
                " Manualmeasurements.use_to_reference, Manualmeasurements.location_id, Locations.location, "+
                "  ManualMeasurements.approved "+
                " FROM manualmeasurements, Locations " +
                " WHERE manualmeasurements.location_id = " + locationId + 
                " AND Locations.Location_id = manualmeasurements.location_id "+
                " ORDER BY ManualMeasurements.date_time DESC";

                this.m_cmd.CommandText = Sql;
                
                SqlCeDataAdapter da = new SqlCeDataAdapter(this.m_cmd);
                da.Fill(ret);
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return ret;
        }

        /// <summary>
        /// Returns the location's measurements flagged use_to_reference = 1, joined with Locations
        /// for the name; after SetDefaultManualMeasurement this is at most one row, and a location
        /// with no flagged row gives an empty table.
        /// </summary>
        public DataTable GetDefaultManualMeasurement(int locationId)
        {
            DataTable ret = new DataTable();
            try
            {
                this.m_cmd.Parameters.Clear();

                string Sql = " SELECT ManualMeasurements.date_time, ManualMeasurements.measurement_value, " +
                " ManualMeasurements.length_unit_id, ManualMeasurements.measurement_id, " +
                " Manualmeasurements.use_to_reference, Manualmeasurements.location_id, Locations.location, " +
                "  ManualMeasurements.approved " +
                " FROM manualmeasurements, Locations " +
                " WHERE manualmeasurements.location_id = " + locationId +
                " AND Locations.Location_id = manualmeasurements.location_id " +
                " AND use_to_reference = 1";

                this.m_cmd.CommandText = Sql;

                SqlCeDataAdapter da = new SqlCeDataAdapter(this.m_cmd);
                da.Fill(ret);
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return ret;
        }

        /// <summary>
        /// Overwrites value, time and unit of the measurement with the given id; location,
        /// reference flag and approval stay unchanged. Returns true on every path.
        /// </summary>
        public bool UpdateManualMeasurement(int measurementID, decimal measurementValue, DateTime measurementDatetime, int lengthUnitID)
        {
            try
            {
                //Clear the command parameter collection
                this.m_cmd.Parameters.Clear();

                this.m_cmd.CommandText = "update ManualMeasurements set measurement_value=@measurement_value, date_time= @date_time,length_unit_id=@length_unit_id  where measurement_id=@measurement_id";
                //Add the parameters (but don't assign values yet
                this.m_cmd.Parameters.Add(new SqlCeParameter("@measurement_value", System.Data.SqlDbType.Decimal));
                // Same precision and scale as in AddManualMeasurement, so values are limited to 7
                // integer digits and 4 decimals.
                this.m_cmd.Parameters["@measurement_value"].Precision = 11;
                this.m_cmd.Parameters["@measurement_value"].Scale = 4;
                this.m_cmd.Parameters.Add(new SqlCeParameter("@date_time", SqlDbType.DateTime));
                this.m_cmd.Parameters.Add(new SqlCeParameter("@length_unit_id", SqlDbType.Int));
                this.m_cmd.Parameters.Add(new SqlCeParameter("@measurement_id", SqlDbType.Int));
                this.m_cmd.Prepare();
                //Now assign the values
                this.m_cmd.Parameters["@measurement_value"].Value = measurementValue;
                this.m_cmd.Parameters["@date_time"].Value = measurementDatetime;
                this.m_cmd.Parameters["@length_unit_id"].Value = lengthUnitID;
                this.m_cmd.Parameters["@measurement_id"].Value = measurementID;
                this.m_cmd.ExecuteNonQuery();
                this.m_cmd.Parameters.Clear();
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return true;
        }

        /// <summary>
        /// Unlike UpdateManualMeasurement, this adds the given value to the stored one instead of
        /// replacing it, while time and unit are overwritten.
        /// </summary>
        public bool UpdateManualMeasurementForDVO(int measurementID, decimal measurementValue, DateTime measurementDatetime, int lengthUnitID)
        {
            try
            {
                //Clear the command parameter collection
                this.m_cmd.Parameters.Clear();

                // Example: a stored measurement_value of 12.5000 updated with 0.2500 becomes
                // 12.7500; calling it twice with the same value adds it twice.
                this.m_cmd.CommandText = "update ManualMeasurements set measurement_value=measurement_value+ @measurement_value, date_time= @date_time,length_unit_id=@length_unit_id" +
                         "  where measurement_id=@measurement_id";
               
                //Add the parameters (but don't assign values yet
                this.m_cmd.Parameters.Add(new SqlCeParameter("@measurement_value", System.Data.SqlDbType.Decimal));
                this.m_cmd.Parameters["@measurement_value"].Precision = 11;
                this.m_cmd.Parameters["@measurement_value"].Scale = 4;
                this.m_cmd.Parameters.Add(new SqlCeParameter("@date_time", SqlDbType.DateTime));
                this.m_cmd.Parameters.Add(new SqlCeParameter("@length_unit_id", SqlDbType.Int));
                this.m_cmd.Parameters.Add(new SqlCeParameter("@measurement_id", SqlDbType.Int));
                this.m_cmd.Prepare();
                //Now assign the values
                this.m_cmd.Parameters["@measurement_value"].Value = measurementValue;
                this.m_cmd.Parameters["@date_time"].Value = measurementDatetime;
                this.m_cmd.Parameters["@length_unit_id"].Value = lengthUnitID;
                this.m_cmd.Parameters["@measurement_id"].Value = measurementID;
                this.m_cmd.ExecuteNonQuery();
                this.m_cmd.Parameters.Clear();
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return true;
        }

        /// <summary>
        /// Overload that keeps the stored measurement_value as it is and sets date_time,
        /// length_unit_id and approved for the given measurement id. Returns true on every path.
        /// </summary>
        public bool UpdateManualMeasurementForDVO(int measurementID, decimal measurementValue, DateTime measurementDatetime, int lengthUnitID,bool approved)
        {
            try
            {
                //Clear the command parameter collection
                this.m_cmd.Parameters.Clear();

                this.m_cmd.CommandText = @"update ManualMeasurements set
                measurement_value=measurement_value,
                date_time= @date_time,length_unit_id=@length_unit_id, approved=@approved
                where measurement_id=@measurement_id";

                //Add the parameters (but don't assign values yet
                this.m_cmd.Parameters.Add(new SqlCeParameter("@measurement_value", System.Data.SqlDbType.Decimal));
                this.m_cmd.Parameters["@measurement_value"].Precision = 11;
                this.m_cmd.Parameters["@measurement_value"].Scale = 4;
                this.m_cmd.Parameters.Add(new SqlCeParameter("@date_time", SqlDbType.DateTime));
                this.m_cmd.Parameters.Add(new SqlCeParameter("@length_unit_id", SqlDbType.Int));
                this.m_cmd.Parameters.Add(new SqlCeParameter("@measurement_id", SqlDbType.Int));
                this.m_cmd.Parameters.Add(new SqlCeParameter("@approved", SqlDbType.Bit));
                this.m_cmd.Prepare();
                //Now assign the values
                this.m_cmd.Parameters["@measurement_value"].Value = measurementValue;
                this.m_cmd.Parameters["@date_time"].Value = measurementDatetime;
                this.m_cmd.Parameters["@length_unit_id"].Value = lengthUnitID;
                this.m_cmd.Parameters["@measurement_id"].Value = measurementID;
                this.m_cmd.Parameters["@approved"].Value = approved;
                this.m_cmd.ExecuteNonQuery();
                this.m_cmd.Parameters.Clear();
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return true;
        }

        /// <summary>
        /// Deletes one measurement by id; if it was the reference row, the location has no
        /// reference measurement until SetDefaultManualMeasurement runs again. Returns true on
        /// every path.
        /// </summary>
        public bool DeleteManualMeasurement(int measurementID)
        {
            try
            {
                //Clear the command parameter collection
                this.m_cmd.Parameters.Clear();
                this.m_cmd.CommandText = "DELETE FROM manualmeasurements WHERE measurement_id=@measurement_id";
                this.m_cmd.Parameters.Add(new SqlCeParameter("@measurement_id", System.Data.SqlDbType.Int));
                this.m_cmd.Prepare();
                this.m_cmd.Parameters["@measurement_id"].Value = measurementID;
                this.m_cmd.ExecuteNonQuery();
                this.m_cmd.Parameters.Clear();
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return true;
        }

        /// <summary>
        /// Makes one measurement the reference for a location in two statements: first every row of
        /// the location gets use_to_reference = 0, then the chosen row gets 1.
        /// </summary>
        public void SetDefaultManualMeasurement(int measurementID,int locationId)
        {
            try
            {
                this.m_cmd.Parameters.Clear();
                // Clearing must come first; running the steps the other way round would reset the
                // flag just set. If the second statement fails, the location is left with no
                // reference row.
                this.m_cmd.CommandText = "UPDATE manualMeasurements set use_to_reference = 0 where location_id = " + locationId;
                this.m_cmd.Prepare();
                this.m_cmd.ExecuteNonQuery();
                this.m_cmd.Parameters.Clear();

                // The row is chosen by id alone, so the flag is set even if the measurement
                // belongs to a different location than locationId, which would then have two
                // flagged rows.
                this.m_cmd.CommandText = "UPDATE manualmeasurements set use_to_reference = 1 WHERE measurement_id=@measurement_id";
                this.m_cmd.Parameters.Add(new SqlCeParameter("@measurement_id", System.Data.SqlDbType.Int));
                this.m_cmd.Parameters["@measurement_id"].Value = measurementID;
                this.m_cmd.Prepare();
                this.m_cmd.ExecuteNonQuery();
                this.m_cmd.Parameters.Clear();
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
        }
        /// <summary>
        /// Checks if an entry for the given datetime and location exists and returns a manual measurement id or -1 
        /// if it does not exists yet
        /// </summary>
        /// <param name="dateTime">Datetime of the measurement</param>
        /// <param name="locationID">Location</param>
        /// <returns>Id of measurement if exists otherwise -1</returns>
        public int ExistsManualMeasurement(DateTime dateTime, int locationID)
        {
            // The reader is declared outside the try so the finally block can close it on both the
            // success and the error path.
            SqlCeDataReader dr = null;
            int ret = -1;
            try
            {
                //Clear the command parameter collection
                this.m_cmd.Parameters.Clear();
                this.m_cmd.CommandText = "SELECT measurement_id FROM ManualMeasurements WHERE location_id = @location_id and date_time = @date_time";
                //Add the parameters (but don't assign values yet
                this.m_cmd.Parameters.Add(new SqlCeParameter("@location_id", System.Data.SqlDbType.Int));
                this.m_cmd.Parameters.Add(new SqlCeParameter("@date_time", System.Data.SqlDbType.DateTime));
                this.m_cmd.Prepare();
                //Now assign the values
                this.m_cmd.Parameters["@location_id"].Value = locationID;
                this.m_cmd.Parameters["@date_time"].Value = dateTime;
                dr = (SqlCeDataReader)this.m_cmd.ExecuteReader();
                // Each matching row overwrites ret, so when several rows share the location and
                // time, the id of the last one read is returned; with no match ret stays -1.
                while (dr.Read())
                {
                    ret = dr.GetInt32(0);
                }
                this.m_cmd.Parameters.Clear();
                
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            finally
            {
                // Closing the reader here is needed because the shared command cannot run another
                // statement while this reader is still open.
                if (dr != null)
                    dr.Close();
            }
            return ret;
        }

        /// <summary>
        /// Sets the approved flag for every measurement of a location whose date_time lies in the
        /// given range. Returns true on every path, also when nothing matched or the update failed.
        /// </summary>
        public bool ApproveManualmeasurementsForDVO(int monitoringpointId, DateTime datetimeFrom, DateTime datetimeTo, bool approved)
        {
            try
            {
                //Clear the command parameter collection
                this.m_cmd.Parameters.Clear();

                // Both bounds are inclusive, so a measurement taken exactly at datetimeFrom or
                // datetimeTo is updated too.
                this.m_cmd.CommandText = "update ManualMeasurements set " +
                " approved=@approved  " + 
                " where location_id=@location_id and " +
                " date_time>=@date_timeFrom and " +
                " date_time<=@date_timeTo ";

                //Add the parameters (but don't assign values yet
                this.m_cmd.Parameters.Add(new SqlCeParameter("@date_timeFrom", System.Data.SqlDbType.DateTime));
                this.m_cmd.Parameters.Add(new SqlCeParameter("@date_timeTo", System.Data.SqlDbType.DateTime));
                this.m_cmd.Parameters.Add(new SqlCeParameter("@location_id", System.Data.SqlDbType.Int));
                this.m_cmd.Parameters.Add(new SqlCeParameter("@approved", System.Data.SqlDbType.Bit));
                this.m_cmd.Prepare();
                //Now assign the values
                this.m_cmd.Parameters["@date_timeFrom"].Value = datetimeFrom;
                this.m_cmd.Parameters["@date_timeTo"].Value = datetimeTo;
                this.m_cmd.Parameters["@location_id"].Value = monitoringpointId;
                this.m_cmd.Parameters["@approved"].Value = approved;
                this.m_cmd.ExecuteNonQuery();
                this.m_cmd.Parameters.Clear();
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Reads chart display options from the first row of the application table into the out
        /// parameters. Returns true only when a row was read; false means the defaults set below
        /// are what the caller gets.
        /// </summary>
        public bool GetShowThreeDimensionAndShowLegend(out bool show3D, out bool showLegend,out int chartTitleID1 
            , out int chartTitleID2 , out int chartTitleID3)
        {
            // Defaults used when the table is empty or the query fails: 3D and legend on, title
            // ids 0, 1 and 2.
            show3D = true;
            showLegend = true;
            chartTitleID1 = 0;
            chartTitleID2 = 1;
            chartTitleID3 = 2;

            string strSQL;
            SqlCeDataReader dr = null;
            try
            {

                strSQL = "select show_three_dimension, show_legend, chart_title_id1, chart_title_id2, chart_title_id3 from application";
                this.m_cmd.Parameters.Clear();
                this.m_cmd.CommandText = strSQL;
                this.m_cmd.Prepare();
                dr = (SqlCeDataReader)this.m_cmd.ExecuteReader();
                while (dr.Read())
                {
                    show3D = dr.GetBoolean(0);
                    showLegend = dr.GetBoolean(1);
                    chartTitleID1 = dr.GetInt32(2);
                    chartTitleID2 = dr.GetInt32(3);
                    chartTitleID3 = dr.GetInt32(4);
                    // Returning inside the loop stops after the first row; the finally block still
                    // runs and closes the reader before the method exits.
                    return true;
                }
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            return false;
        }

        /// <summary>
        /// Reads the plot settings for one parameter type from the first matching
        /// ParametersPlotSettings row into the out parameters; returns false and keeps the defaults
        /// when no row matches or a SqlCeException occurs.
        /// </summary>
        public bool GetChartDefatultSettingsByParameterType(int parameterType,out int axisID, out int chartTypeID, out int chartMinMaxUnit, out double max, out double min, out int color, out bool autoscale, out bool inverted)
        {
            axisID=0;
            chartTypeID=0;
            // chartMinMaxUnit starts at -1 while the other numeric defaults are 0, so a caller can
            // tell the default value from one read out of a row.
            chartMinMaxUnit=-1;
            max = 0;
            min = 0;
            color = 0;
            autoscale=true;
            inverted = false;
            string strSQL;
            SqlCeDataReader dr = null;
            try
            {

                strSQL = " SELECT  plot_settings_id  ,application_id  ,parameter_type_id  ,axis_id  ,chart_type_id  ,chart_min_max_unit " +
                         " ,chart_max  ,chart_min  ,chart_series_color  ,chart_axis_autoscale  ,chart_axis_inverted " +
                         " FROM ParametersPlotSettings " +
                         " WHERE parameter_type_id=@parameter_type_id";
                this.m_cmd.Parameters.Clear();
                this.m_cmd.CommandText = strSQL;
                this.m_cmd.Parameters.Add(new SqlCeParameter("@parameter_type_id", System.Data.SqlDbType.Int));
                this.m_cmd.Prepare();
                this.m_cmd.Parameters["@parameter_type_id"].Value = parameterType;
                dr = (SqlCeDataReader)this.m_cmd.ExecuteReader();
                while (dr.Read())
                {
                    // The direct casts need non-null values stored as int and bit; a DBNull or
                    // another column type raises InvalidCastException, which the SqlCeException
                    // handler below does not catch.
                    axisID = (int)dr["axis_id"];
                    chartTypeID = (int)dr["chart_type_id"];
                    chartMinMaxUnit = (int)dr["chart_min_max_unit"];
                    max = Convert.ToDouble( dr["chart_max"]);
                    min = Convert.ToDouble( dr["chart_min"]);
                    color = (int)dr["chart_series_color"];
                    autoscale = (bool)dr["chart_axis_autoscale"];
                    inverted = (bool)dr["chart_axis_inverted"];

                    return true;
                }
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
            return false;
        }
        /// <summary>
        /// Fills the caller's table with every column and row of parametersplotsettings, replacing
        /// earlier rows; returns true on success and false when a SqlCeException was caught.
        /// </summary>
        public bool GetDefaultPlotSettings(DataTable dtParameterPlotSettings)
        {
            string strSQL;
            try
            {
                SqlCeDataAdapter dataAdapter = new SqlCeDataAdapter(this.m_cmd);
                strSQL = "SELECT  * FROM parametersplotsettings";
                this.m_cmd.Parameters.Clear();
                this.m_cmd.CommandText = strSQL;
                this.m_cmd.Prepare();
                // The adapter is built after CommandText is set and used for the fill that
                // follows.
                dataAdapter = new SqlCeDataAdapter(this.m_cmd);
                dtParameterPlotSettings.Clear();
                dataAdapter.Fill(dtParameterPlotSettings);
                return true;
            }
            catch (SqlCeException err)
            {
                ShowErrors(err);
            }
            return false;
        }

    }
}
