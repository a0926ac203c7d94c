/*
 * Reads and writes the rows behind unit lookups, sampling methods, manual measurements, chart plot
 * settings, vertical reference datums and barometric compensation options, all through the one
 * shared command m_cmd. Each method first clears m_cmd's parameters and then sets its own
 * CommandText. Typed parameters are added, Prepare is called, and only then are the values
 * assigned. Lists are loaded with a SqlDataAdapter into a DataTable, and single values are read
 * with a SqlDataReader. A SqlException is passed to ShowErrors and turned into the method's return
 * value instead of being thrown. Adding a manual measurement also calls GetNewIdentity and
 * SetDefaultManualMeasurement, which makes the new row the location's reference measurement.
 * Because every method reuses m_cmd, these calls have to run one after another and must not
 * overlap.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Data;

namespace DiverOffice.DB
{
    public partial class DataDB: IDataDB, IDisposable
    {

        #region read values from database
        /// <summary>
        /// get all BarometricPressure from Database
        /// </summary>
        /// <param name="dtPressureUnits"></param>
        /// <returns></returns>
        public bool GetAllBarometricPressureUnits(DataTable dtPressureUnits)
        {
            // Stays false unless the fill completes, so a false result means a SqlException was
            // reported through ShowErrors.
            bool bReturnValue = false;
            try
            {
                // m_cmd is shared by every method here, so any parameters left over from an
                // earlier call must be removed before this unparameterised query runs.
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT unit_id, resource_name, export_name, display_order FROM BarometricUnits";

                SqlDataAdapter da = new SqlDataAdapter(m_cmd);
                // The caller owns the table and passes it in. Clearing it first means the result
                // replaces earlier contents instead of being appended to them. If Fill then fails,
                // the table may be left empty or only partly filled.
                dtPressureUnits.Clear();
                // Fill creates the columns unit_id, resource_name, export_name and display_order
                // when the table has none, and adds one row per unit. The rows come back in no set
                // order, because the query has no ORDER BY clause.
                da.Fill(dtPressureUnits);
                bReturnValue = true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return bReturnValue;
        }
        /// <summary>
        /// Get all Temperature Units To a DataTable.
        /// </summary>
        /// <returns></returns>
        public bool GetAllTemperatureUnits(DataTable dtTemperatureUnits)
        {
            // Same clear-then-fill pattern as the barometric units lookup, run against the
            // TemperatureUnits table.
            bool bReturnValue = false;
            try
            {
                m_cmd.Parameters.Clear();
                    m_cmd.CommandText = "SELECT unit_id, resource_name, export_name, display_order FROM TemperatureUnits";

                    SqlDataAdapter da = new SqlDataAdapter(m_cmd);
                    dtTemperatureUnits.Clear();
                    da.Fill(dtTemperatureUnits);
                    bReturnValue = true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return bReturnValue;
        }
        /// <summary>
        /// Get all conductivity Units To a DataTable.
        /// </summary>
        /// <param name="dtConductivityUnits"></param>
        /// <returns></returns>
        public bool GetAllConductivityUnits(DataTable dtConductivityUnits)
        {
            // Same pattern again, for ConductivityUnits; the column set is identical, so one table
            // layout can serve all of these unit lookups.
            bool bReturnValue = false;
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT unit_id, resource_name, export_name, display_order FROM ConductivityUnits";

                SqlDataAdapter da = new SqlDataAdapter(m_cmd);
                dtConductivityUnits.Clear();
                da.Fill(dtConductivityUnits);
                bReturnValue = true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return bReturnValue;
        }
        /// <summary>
        /// Get all Flowman Units.
        /// </summary>
        /// <param name="dtFlowmanUnits"></param>
        /// <returns></returns>
        public bool GetAllFlowmanUnits(DataTable dtFlowmanUnits)
        {
            // Reads FlowmanUnits with the same four columns; true only when the fill finished
            // without a SqlException.
            bool bReturnValue = false;
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT unit_id, resource_name, export_name, display_order FROM FlowmanUnits";

                SqlDataAdapter da = new SqlDataAdapter(m_cmd);
                dtFlowmanUnits.Clear();
                da.Fill(dtFlowmanUnits);
                bReturnValue = true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return bReturnValue;
        }
        /// <summary>
        /// Get all latitude Units.
        /// </summary>
        /// <param name="dtLatitudeUnits"></param>
        /// <returns></returns>
        public bool GetAllLatitudeUnits(DataTable dtLatitudeUnits)
        {
            // Reads latitudeunits; the result is handed back only through the caller's DataTable,
            // and the bool tells whether it is valid.
            bool bReturnValue = false;
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT unit_id, resource_name, export_name, display_order FROM latitudeunits";

                SqlDataAdapter da = new SqlDataAdapter(m_cmd);
                dtLatitudeUnits.Clear();
                da.Fill(dtLatitudeUnits);
                bReturnValue = true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return bReturnValue;

        }
        /// <summary>
        /// Get all gravity Units.
        /// </summary>
        /// <param name="dtGravityUnits"></param>
        /// <returns></returns>
        public bool GetAllGravityUnits(DataTable dtGravityUnits)
        {
            // Reads gravityunits into the caller's table with the same four columns.
            bool bReturnValue = false;
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT unit_id, resource_name, export_name, display_order FROM gravityunits";

                SqlDataAdapter da = new SqlDataAdapter(m_cmd);
                dtGravityUnits.Clear();
                da.Fill(dtGravityUnits);
                bReturnValue = true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return bReturnValue;
        }
        /// <summary>
        /// Get all densityUnit Units.
        /// </summary>
        /// <param name="dtDensityUnits"></param>
        /// <returns></returns>
        public bool GetAllDensityUnits(DataTable dtDensityUnits)
        {
            // Reads densityunits; on a SqlException the error is shown and false is returned.
            bool bReturnValue = false;
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT unit_id, resource_name, export_name, display_order FROM densityunits";

                SqlDataAdapter da = new SqlDataAdapter(m_cmd);
                dtDensityUnits.Clear();
                da.Fill(dtDensityUnits);
                bReturnValue = true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return bReturnValue;
        }
        #endregion

        #region Manage Sampling Methods

        /// <summary>
        /// Loads all the method names and dates into the datatable. The calling
        /// function is responsible for passing in the datatable that will need
        /// to be filled with data.
        /// </summary>
        /// <param name="dtMethodList"></param>
        /// <returns></returns>
        public bool LoadMethodList(DataTable dtMethodList)
        {
            // False until the fill succeeds; the caller checks it to know whether dtMethodList
            // holds fresh data.
            bool bReturnValue = false;
            try
            {
                m_cmd.Parameters.Clear();
                // Sorted by display_name, so the rows come back in the order a list of method
                // names would show them.
                m_cmd.CommandText = "SELECT short_name, display_name, base_sample_rate, clusters, description FROM SamplingMethods ORDER BY display_name";

                SqlDataAdapter da = new SqlDataAdapter(m_cmd);
                dtMethodList.Clear();
                da.Fill(dtMethodList);
                bReturnValue = true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return bReturnValue;
        }

        /// <summary>
        /// Store a new method in the method table.
        /// </summary>
        /// <param name="strShortName"></param>
        /// <param name="strDisplayName"></param>
        /// <param name="strBaseSampleRate"></param>
        /// <param name="byteClusters"></param>
        /// <param name="strDescription"></param>
        /// <returns></returns>
        public bool SaveNewSamplingMethod(string strShortName,
                                           string strDisplayName,
                                           string strBaseSampleRate,
                                           byte[] byteClusters,
                                           string strDescription)
        {
            try
            {
                // isDBAlmostFull writes its capacity figure to this out variable; the initial 0 is
                // replaced by that call.
                double DBCapacity = 0;
                isDBAlmostFull(out DBCapacity);
                // A figure above 95 stops the insert. DataBaseFullDBException is not a
                // SqlException, because that class is sealed, so it is not caught below and
                // reaches the caller.
                if (DBCapacity > 95)
                {
                    throw new DataBaseFullDBException();
                }
                m_cmd.Parameters.Clear();
                // Every column is passed as a parameter. The short_name value ties this row to
                // later updates and deletes.
                m_cmd.CommandText = "INSERT SamplingMethods(short_name, display_name, base_sample_rate, clusters, description) VALUES(@short_name, @display_name, @base_sample_rate, @clusters, @description)";
                // SqlCommand.Prepare needs an explicit size for each variable-length parameter, so
                // the sizes are given here: 4 and 3 characters for the fixed NChar fields, 32 and
                // 128 for the names, and 32 bytes for the clusters blob.
                m_cmd.Parameters.Add(new SqlParameter("@short_name", SqlDbType.NChar, 4));
                m_cmd.Parameters.Add(new SqlParameter("@display_name", SqlDbType.NVarChar, 32));
                m_cmd.Parameters.Add(new SqlParameter("@base_sample_rate", SqlDbType.NChar, 3));
                m_cmd.Parameters.Add(new SqlParameter("@clusters", SqlDbType.Binary, 32));
                m_cmd.Parameters.Add(new SqlParameter("@description", SqlDbType.NVarChar, 128));
                // Prepare runs after the parameters are declared and before their values are set;
                // the values are bound when ExecuteNonQuery runs.
                m_cmd.Prepare();
                m_cmd.Parameters["@short_name"].Value = strShortName;
                m_cmd.Parameters["@display_name"].Value = strDisplayName;
                m_cmd.Parameters["@base_sample_rate"].Value = strBaseSampleRate;
                m_cmd.Parameters["@clusters"].Value = byteClusters;
                m_cmd.Parameters["@description"].Value = strDescription;
                m_cmd.ExecuteNonQuery();
                // Clearing again after running leaves m_cmd with no parameters for whichever
                // method uses it next.
                m_cmd.Parameters.Clear();
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            // Every path that returns gives true; a SqlException is only reported through
            // ShowErrors. Only the capacity exception leaves this method unhandled.
            return true;
        }

        /// <summary>
        /// Store a updated method in the method table. Updates the
        /// Method item with the given shortname.
        /// </summary>
        /// <param name="strShortName"></param>
        /// <param name="strDisplayName"></param>
        /// <param name="strBaseSampleRate"></param>
        /// <param name="byteClusters"></param>
        /// <param name="strDescription"></param>
        /// <returns></returns>
        public bool SaveExistingSamplingMethod(string strShortName,
                                            string strDisplayName,
                                            string strBaseSampleRate,
                                            byte[] byteClusters,
                                            string strDescription)
        {
            try
            {
                m_cmd.Parameters.Clear();
                // The row is found by short_name, which cannot be changed here. If no row has that
                // short name, the UPDATE changes nothing and raises no error.
                m_cmd.CommandText = "UPDATE SamplingMethods SET display_name=@display_name, base_sample_rate=@base_sample_rate, clusters=@clusters, description=@description WHERE short_name=@short_name";
                m_cmd.Parameters.Add(new SqlParameter("@display_name", SqlDbType.NVarChar, 32));
                m_cmd.Parameters.Add(new SqlParameter("@base_sample_rate", SqlDbType.NChar, 3));
                m_cmd.Parameters.Add(new SqlParameter("@clusters", SqlDbType.Binary, 32));
                m_cmd.Parameters.Add(new SqlParameter("@description", SqlDbType.NVarChar, 128));
                // @short_name is added last to match its place in the WHERE clause; SqlClient
                // binds by name, so the order here is for reading only.
                m_cmd.Parameters.Add(new SqlParameter("@short_name", SqlDbType.NChar, 4));
                m_cmd.Prepare();
                m_cmd.Parameters["@display_name"].Value = strDisplayName;
                m_cmd.Parameters["@base_sample_rate"].Value = strBaseSampleRate;
                m_cmd.Parameters["@clusters"].Value = byteClusters;
                m_cmd.Parameters["@description"].Value = strDescription;
                m_cmd.Parameters["@short_name"].Value = strShortName;
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            // True whether or not a row was changed or an error was shown.
            return true;
        }

        /// <summary>
        /// Delete a sampling method item with the given shortname.
        /// </summary>
        /// <param name="strShortName"></param>
        /// <returns></returns>
        public bool DeleteSamplingMethod(string strShortName)
        {
            try
            {
                m_cmd.Parameters.Clear();
                // Removes every row with this short name. A name that does not exist simply
                // deletes nothing.
                m_cmd.CommandText = "DELETE FROM SamplingMethods WHERE short_name=@short_name";
                m_cmd.Parameters.Add(new SqlParameter("@short_name", SqlDbType.NChar, 4));
                m_cmd.Prepare();
                m_cmd.Parameters["@short_name"].Value = strShortName;
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            // True on every path that returns, as with the save methods.
            return true;
        }
        #endregion

        #region Mannual measurements

        /// <summary>
        /// add new new Manual measurement
        /// </summary>
        /// <param name="locationID"></param>
        /// <param name="measurementValue"></param>
        /// <param name="measurementDateTime"></param>
        /// <param name="lengthUnitID"></param>
        /// <returns></returns>
        public bool AddManualMeasurement(int locationID, decimal measurementValue,
            DateTime measurementDateTime, int lengthUnitID)
        {
            try
            {
                // Same capacity check as for new sampling methods: above 95,
                // DataBaseFullDBException goes to the caller before anything is written.
                double DBCapacity = 0;
                isDBAlmostFull(out DBCapacity);
                if (DBCapacity > 95)
                {
                    throw new DataBaseFullDBException();
                }

                m_cmd.Parameters.Clear();
                // The statement is built in two parts; the leading space on the second part keeps
                // the column list and VALUES apart.
                m_cmd.CommandText = "INSERT ManualMeasurements(location_id, measurement_value, date_time,length_unit_id) ";
                m_cmd.CommandText += " VALUES(@location_id, @measurement_value, @date_time,@length_unit_id)";
                
                m_cmd.Parameters.Add(new SqlParameter("@location_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@measurement_value", SqlDbType.Decimal));
                // Precision 11 and scale 4 match decimal(11,4): up to 7 digits before the point
                // and 4 after. For example, 12.34567 is sent as 12.3457, and the largest value
                // that fits is 9999999.9999.
                m_cmd.Parameters["@measurement_value"].Precision = 11;
                m_cmd.Parameters["@measurement_value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlParameter("@date_time", SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlParameter("@length_unit_id", SqlDbType.Int));
                m_cmd.Prepare();
                m_cmd.Parameters["@location_id"].Value = locationID;
                m_cmd.Parameters["@measurement_value"].Value = measurementValue;
                m_cmd.Parameters["@date_time"].Value = measurementDateTime;
                m_cmd.Parameters["@length_unit_id"].Value = lengthUnitID;
                m_cmd.ExecuteNonQuery();
                // Parameters are cleared before GetNewIdentity, which reuses m_cmd and would
                // otherwise see the INSERT's parameters.
                m_cmd.Parameters.Clear();
                //set as default
                int newMeasurementID = GetNewIdentity();
                // Marks the row just added as the reference for its location. This clears the flag
                // on every other measurement there, so adding a measurement always moves the
                // reference to the newest insert.
                SetDefaultManualMeasurement(newMeasurementID, locationID);

            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            // True on every path that returns; a SqlException in the insert or in setting the
            // reference is only shown.
            return true;
        }

        /// <summary>
        /// Get manual measurement for monitoring point
        /// </summary>
        /// <param name="locationID"></param>
        /// <param name="dataTableManualMeasurements"></param>
        /// <returns></returns>
        public bool GetManualMeasurement(int locationID,DataTable dataTableManualMeasurements)
        {
            bool bReturnValue = false;
            try
            {
                m_cmd.Parameters.Clear();
                // The integer locationID is written straight into the SQL text instead of being
                // passed as a parameter. Rows are ordered oldest first by date_time.
                m_cmd.CommandText = "SELECT date_time, measurement_value,length_unit_id,measurement_id, use_to_reference, approved, location_id FROM manualmeasurements where location_id=" + locationID + " order by date_time";

                SqlDataAdapter da = new SqlDataAdapter(m_cmd);
                dataTableManualMeasurements.Clear();
                da.Fill(dataTableManualMeasurements);
                bReturnValue = true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return bReturnValue;
        }


        /// <summary>
        /// Get manual measurement for monitoring point
        /// </summary>
        /// <param name="locationID"></param>
        /// <param name="datetime"></param>
        /// <param name="dataTableManualMeasurements"></param>
        /// <returns></returns>
        public bool GetManualMeasurement(int locationID, DateTime datetime, DataTable dataTableManualMeasurements)
        {
            bool bReturnValue = false;
            try
            {
                m_cmd.Parameters.Clear();
                // The timestamp is cut to whole minutes, so only rows whose stored date_time
                // has zero seconds can match.
                m_cmd.CommandText = "SELECT date_time, measurement_value,length_unit_id,measurement_id, use_to_reference,approved,location_id FROM ManualMeasurements WHERE location_id=" + locationID +
                    " AND date_time = @date_time order by date_time";
                m_cmd.Parameters.Add(new SqlParameter("@date_time", SqlDbType.DateTime));
                // Ticks % TicksPerMinute is the part of the time below one minute, and subtracting
                // it rounds down to the start of that minute. For example, 10:15:42.500 becomes
                // 10:15:00.000, and 10:15:00 stays as it is.
                m_cmd.Parameters["@date_time"].Value = datetime.AddTicks(-(datetime.Ticks % TimeSpan.TicksPerMinute));

                SqlDataAdapter da = new SqlDataAdapter(m_cmd);
                dataTableManualMeasurements.Clear();
                da.Fill(dataTableManualMeasurements);
                bReturnValue = true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return bReturnValue;
        }
        /// <summary>
        /// Get last manual measurement for monitoring point
        /// </summary>
        /// <param name="locationId"></param>
        /// <returns></returns>
        public DataTable GetLastManualMeasurement(int locationId)
        {
            DataTable dataTable = new DataTable();
            try
            {
                m_cmd.Parameters.Clear();
                // top(1) with date_time DESC returns only the latest measurement. If two rows
                // share that latest time, either one may come back.
                string sqlString = " SELECT top(1) ManualMeasurements.date_time, ManualMeasurements.measurement_value, "
                   + " ManualMeasurements.length_unit_id, ManualMeasurements.measurement_id, "
                   + " Manualmeasurements.use_to_reference, Manualmeasurements.location_id, Locations.location, "
                   + " ManualMeasurements.approved "
                   + " FROM manualmeasurements, Locations "
                   + " WHERE manualmeasurements.location_id = " + locationId
                   + " AND Locations.Location_id = manualmeasurements.location_id "
                   + " ORDER BY ManualMeasurements.date_time DESC";

                m_cmd.CommandText = sqlString;
                SqlDataAdapter da = new SqlDataAdapter(m_cmd);
                // A new table is made for each call, so no Clear is needed. No rows, or a
                // SqlException, gives back an empty table instead of null.
                da.Fill(dataTable);
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return dataTable;
        }


        /// <summary>
        /// Get default manual measurement for monitoring point
        /// </summary>
        /// <param name="locationId"></param>
        /// <returns></returns>
        public DataTable GetDefaultManualMeasurement(int locationId)
        {
            DataTable dataTable = new DataTable();
            try
            {
                m_cmd.Parameters.Clear();
                // Selects the rows flagged use_to_reference = 1 for the location.
                // SetDefaultManualMeasurement keeps one such row when both of its updates succeed.
                // The table may be empty if no row is flagged, for example after the reference row
                // was deleted.
                string sqlString = " SELECT ManualMeasurements.date_time, ManualMeasurements.measurement_value, "
                   + " ManualMeasurements.length_unit_id, ManualMeasurements.measurement_id, "
                   + " Manualmeasurements.use_to_reference, Manualmeasurements.location_id, Locations.location,  "
                   + " ManualMeasurements.approved "
                   + " FROM manualmeasurements, Locations "
                   + " WHERE manualmeasurements.location_id = " + locationId
                   + " AND Locations.Location_id = manualmeasurements.location_id "
                   + " AND use_to_reference = 1";

                m_cmd.CommandText = sqlString;
                SqlDataAdapter da = new SqlDataAdapter(m_cmd);
                da.Fill(dataTable);
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return dataTable;
        }

        /// <summary>
        /// Update manual measurement for monitoring point
        /// </summary>
        /// <param name="measurementID"></param>
        /// <param name="measurementValue"></param>
        /// <param name="measurementDatetime"></param>
        /// <param name="lengthUnitID"></param>
        /// <returns></returns>
        public bool UpdateManualMeasurement(int measurementID, decimal measurementValue,
            DateTime measurementDatetime, int lengthUnitID)
        {
            try
            {
                m_cmd.Parameters.Clear();
                // Overwrites value, time and unit of the row with this measurement_id. location_id
                // and use_to_reference are left untouched, so an edited row keeps its reference
                // flag.
                m_cmd.CommandText = "update ManualMeasurements set "
                    + " measurement_value=@measurement_value, date_time= @date_time,"
                    + "length_unit_id=@length_unit_id "
                    + " where measurement_id=@measurement_id";

                m_cmd.Parameters.Add(new SqlParameter("@measurement_value", SqlDbType.Decimal));
                m_cmd.Parameters["@measurement_value"].Precision = 11;
                m_cmd.Parameters["@measurement_value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlParameter("@date_time", SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlParameter("@length_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@measurement_id", SqlDbType.Int));
                m_cmd.Prepare();
                m_cmd.Parameters["@measurement_value"].Value = measurementValue;
                m_cmd.Parameters["@date_time"].Value = measurementDatetime;
                m_cmd.Parameters["@length_unit_id"].Value = lengthUnitID;
                m_cmd.Parameters["@measurement_id"].Value = measurementID;
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            // True whether or not a row matched the id.
            return true;
        }



        /// <summary>
        /// Update manual measurement for monitoring point for DVO
        /// </summary>
        /// <param name="measurementID"></param>
        /// <param name="measurementValue"></param>
        /// <param name="measurementDatetime"></param>
        /// <param name="lengthUnitID"></param>
        /// <returns></returns>
        public bool UpdateManualMeasurementForDVO(int measurementID, decimal measurementValue,
            DateTime measurementDatetime, int lengthUnitID)
        {
            try
            {
                m_cmd.Parameters.Clear();
                // measurement_value is increased by the given amount instead of being replaced.
                // For example, a stored 12.5000 with 0.2500 passed in becomes 12.7500; a negative
                // amount lowers it.
                m_cmd.CommandText = "update ManualMeasurements set "
                    + " measurement_value=measurement_value+@measurement_value, date_time= @date_time,"
                    + "length_unit_id=@length_unit_id "
                    + " where measurement_id=@measurement_id";

                m_cmd.Parameters.Add(new SqlParameter("@measurement_value", SqlDbType.Decimal));
                m_cmd.Parameters["@measurement_value"].Precision = 11;
                m_cmd.Parameters["@measurement_value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlParameter("@date_time", SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlParameter("@length_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@measurement_id", SqlDbType.Int));
                m_cmd.Prepare();
                m_cmd.Parameters["@measurement_value"].Value = measurementValue;
                m_cmd.Parameters["@date_time"].Value = measurementDatetime;
                m_cmd.Parameters["@length_unit_id"].Value = lengthUnitID;
                m_cmd.Parameters["@measurement_id"].Value = measurementID;
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return true;
        }

        /// <summary>
        /// This overload also writes the approved flag for the row with the given measurement_id,
        /// together with date_time and length_unit_id.
        /// </summary>
        public bool UpdateManualMeasurementForDVO(int measurementID, decimal measurementValue,
            DateTime measurementDatetime, int lengthUnitID, bool approved)
        {
            try
            {
                m_cmd.Parameters.Clear();
                // The CRLF and space pieces only lay out the SQL text; the server reads them as
                // whitespace.
                m_cmd.CommandText = "update ManualMeasurements set"
                    + "\r\n                measurement_value=measurement_value,"
                    + "\r\n                date_time= @date_time,"
                    + "length_unit_id=@length_unit_id, approved=@approved"
                    + "\r\n                where measurement_id=@measurement_id";

                m_cmd.Parameters.Add(new SqlParameter("@measurement_value", SqlDbType.Decimal));
                m_cmd.Parameters["@measurement_value"].Precision = 11;
                m_cmd.Parameters["@measurement_value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlParameter("@date_time", SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlParameter("@length_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@measurement_id", SqlDbType.Int));
                // Bit maps the C# bool to 1 or 0 in the approved column.
                m_cmd.Parameters.Add(new SqlParameter("@approved", SqlDbType.Bit));
                m_cmd.Prepare();
                m_cmd.Parameters["@measurement_value"].Value = measurementValue;
                m_cmd.Parameters["@date_time"].Value = measurementDatetime;
                m_cmd.Parameters["@length_unit_id"].Value = lengthUnitID;
                m_cmd.Parameters["@measurement_id"].Value = measurementID;
                m_cmd.Parameters["@approved"].Value = approved;
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            // True on every path that returns.
            return true;
        }

        

        /// <summary>
        /// delete manual measurement for monitoring point
        /// </summary>
        /// <param name="measurementID"></param>
        /// <returns></returns>
        public bool DeleteManualMeasurement(int measurementID)
        {
            try
            {
                m_cmd.Parameters.Clear();
                // Deleting the row flagged as reference does not flag another one, so
                // GetDefaultManualMeasurement returns no rows for that location until a new
                // reference is set.
                m_cmd.CommandText = "DELETE FROM manualmeasurements WHERE measurement_id=@measurement_id";
                m_cmd.Parameters.Add(new SqlParameter("@measurement_id", SqlDbType.Int));
                m_cmd.Prepare();
                m_cmd.Parameters["@measurement_id"].Value = measurementID;
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return true;
        }

        /// <summary>
        /// set default manual measurement for monitoring point
        /// </summary>
        /// <param name="measurementID"></param>
        /// <param name="locationId"></param>
        public void SetDefaultManualMeasurement(int measurementID, int locationId)
        {
            try
            {
                //first clear all default measurement points;
                m_cmd.Parameters.Clear();
                // Step one puts use_to_reference back to 0 on every measurement at the location.
                // Doing this first is what keeps a single flagged row after step two.
                m_cmd.CommandText = "UPDATE manualMeasurements set use_to_reference = 0 where location_id = " + locationId;
                // The two statements run as separate commands with no transaction. If the second
                // one fails, the location is left with no reference measurement.
                m_cmd.Prepare();
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
                //then set default
                m_cmd.CommandText = "UPDATE manualmeasurements set use_to_reference = 1 WHERE measurement_id=@measurement_id";
                m_cmd.Parameters.Add(new SqlParameter("@measurement_id", SqlDbType.Int));
                m_cmd.Parameters["@measurement_id"].Value = measurementID;
                // The value is set before Prepare here; it is still bound when the command runs.
                m_cmd.Prepare();
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
        }

        /// <summary>
        /// Checks whether the manual measurement already exists for the monitoring point.
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="locationID"></param>
        /// <returns></returns>
        public int ExistsManualMeasurement(DateTime dateTime, int locationID)
        {
            // The reader is declared outside the try so the finally block can close it on every
            // path.
            SqlDataReader r = null;
            // -1 is what the caller gets back when no row matches or a SqlException occurs.
            int measurementID = -1;
            try
            {
                m_cmd.Parameters.Clear();
                // Unlike the GetManualMeasurement overload with a time, the date is compared
                // exactly as given, with no rounding to the minute, so 10:15:42 does not match a
                // row stored at 10:15:00.
                m_cmd.CommandText = "SELECT measurement_id FROM ManualMeasurements WHERE location_id = @location_id and date_time = @date_time";
                m_cmd.Parameters.Add(new SqlParameter("@location_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@date_time", SqlDbType.DateTime));
                m_cmd.Prepare();
                m_cmd.Parameters["@location_id"].Value = locationID;
                m_cmd.Parameters["@date_time"].Value = dateTime;
                r = m_cmd.ExecuteReader();
                // If several rows share the location and time, the loop keeps going and the id of
                // the last row read is returned.
                while (r.Read())
                {
                    measurementID = r.GetInt32(0);
                }
                m_cmd.Parameters.Clear();
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            finally
            {
                if (null != r)
                {
                    // Closing the reader frees the shared command's connection, so the next query
                    // on m_cmd can run.
                    r.Close();
                }
            }
            return measurementID;
        }


        /// <summary>
        /// Approve manual measurements for monitoring point for DVO
        /// </summary>
        /// <param name="monitoringpointId"></param>
        /// <param name="datetimeFrom"></param>
        /// <param name="datetimeTo"></param>
        /// <param name="approved"></param>
        /// <returns></returns>
        public bool ApproveManualmeasurementsForDVO(int monitoringpointId,DateTime datetimeFrom, DateTime datetimeTo,
            bool approved)
        {
            try
            {
                m_cmd.Parameters.Clear();
                // Both bounds are inclusive. A range from 08:00 to 17:00 sets the flag on rows at
                // exactly 08:00 and at exactly 17:00 too.
                m_cmd.CommandText = "update ManualMeasurements set "
                    + " approved=@approved  "
                    + " where location_id=@location_id and "
                    +" date_time>=@date_timeFrom and "
                    +" date_time<=@date_timeTo ";

                m_cmd.Parameters.Add(new SqlParameter("@date_timeFrom", SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlParameter("@date_timeTo", SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlParameter("@location_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@approved", SqlDbType.Bit));
                m_cmd.Prepare();
                m_cmd.Parameters["@date_timeFrom"].Value = datetimeFrom;
                m_cmd.Parameters["@date_timeTo"].Value = datetimeTo;
                m_cmd.Parameters["@location_id"].Value = monitoringpointId;
                m_cmd.Parameters["@approved"].Value = approved;
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            // True whether any rows fell in the range or not.
            return true;
        }

        #endregion Mannual measurements

        #region Settings (application table)
        /// <summary>
        /// Get value ShowThreeDimension and ShowLegend from data base
        /// </summary>
        /// <param name="show3D"></param>
        /// <param name="showLegend"></param>
        /// <param name="chartTitleID1"></param>
        /// <param name="chartTitleID2"></param>
        /// <param name="chartTitleID3"></param>
        /// <returns></returns>
        public bool GetShowThreeDimensionAndShowLegend(out bool show3D, out bool showLegend,
            out int chartTitleID1, out int chartTitleID2, out int chartTitleID3)
        {
            // These defaults are what the caller gets when the application table has no row or the
            // query fails: 3D and legend on, and chart titles 0, 1 and 2.
            show3D = true;
            showLegend = true;
            chartTitleID1 = 0;
            chartTitleID2 = 1;
            chartTitleID3 = 2;

            SqlDataReader r = null;
            try
            {
                     
                    // Reads the application table without a WHERE clause; only the first row
                    // returned is used.
                    string sqlString = "select show_three_dimension, show_legend, chart_title_id1, chart_title_id2, chart_title_id3 from application";

                    m_cmd.Parameters.Clear();
                    m_cmd.CommandText = sqlString;
                    m_cmd.Prepare();
                    r = m_cmd.ExecuteReader();
                    while (r.Read())
                    {
                        // GetBoolean and GetInt32 read by column index, so these indexes must keep
                        // matching the order of the SELECT list.
                        show3D = r.GetBoolean(0);
                        showLegend = r.GetBoolean(1);
                        chartTitleID1 = r.GetInt32(2);
                        chartTitleID2 = r.GetInt32(3);
                        chartTitleID3 = r.GetInt32(4);
                        // Returning from inside the loop stops after the first row; the finally
                        // block still closes the reader.
                        return true;
                    }
                
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            finally
            {
                if (r != null)
                {
                    r.Close();
                }
            }
            // Reached only when no row was read or a SqlException was shown; the out values keep
            // their defaults.
            return false;
        }

        /// <summary>
        /// get default chart settings by parameter type
        /// </summary>
        /// <param name="parameterType"></param>
        /// <param name="axisID"></param>
        /// <param name="chartTypeID"></param>
        /// <param name="chartMinMaxUnit"></param>
        /// <param name="max"></param>
        /// <param name="min"></param>
        /// <param name="color"></param>
        /// <param name="autoscale"></param>
        /// <param name="inverted"></param>
        /// <returns></returns>
        public bool GetChartDefatultSettingsByParameterType(int parameterType, 
            out int axisID, out int chartTypeID, out int chartMinMaxUnit, 
            out double max, out double min, out int color, out bool autoscale, out bool inverted)
        {
            // Defaults for the case where no row exists for this parameter type: axis 0, chart
            // type 0, unit -1, range 0 to 0, colour 0, autoscale on, not inverted.
            axisID = 0; 
            chartTypeID = 0; 
            chartMinMaxUnit = -1; 
            max = 0; min = 0; color = 0; autoscale = true; inverted = false;
            SqlDataReader r = null;
            try
            {
                //Now read data
                string sqlString = " SELECT  plot_settings_id  ,application_id  ,"
                + "parameter_type_id  ,axis_id  ,chart_type_id  ,chart_min_max_unit  ,chart_max  ,chart_min  "
                + ",chart_series_color  ,chart_axis_autoscale  ,chart_axis_inverted "
                + " FROM ParametersPlotSettings  WHERE parameter_type_id=@parameter_type_id";

                m_cmd.Parameters.Clear();
                m_cmd.CommandText = sqlString;
                m_cmd.Parameters.Add(new SqlParameter("@parameter_type_id", SqlDbType.Int));
                m_cmd.Prepare();
                m_cmd.Parameters["@parameter_type_id"].Value = parameterType;
                r = m_cmd.ExecuteReader();
                while (r.Read())
                {
                    // Columns are read by name and cast directly. A NULL in any cast column throws
                    // InvalidCastException, which the SqlException handler does not catch.
                    axisID = (int)r["axis_id"];
                    chartTypeID = (int)r["chart_type_id"];
                    chartMinMaxUnit = (int)r["chart_min_max_unit"];
                    max = Convert.ToDouble(r["chart_max"]);
                    min =  Convert.ToDouble(r["chart_min"]);
                    color = (int)r["chart_series_color"];
                    autoscale = (bool)r["chart_axis_autoscale"];
                    inverted = (bool)r["chart_axis_inverted"];
                    // Only the first matching row is used; true means the out values came from the
                    // table.
                    return true;
                }

            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            finally
            {
                if (r != null)
                {
                    r.Close();
                }
            }
            return false;
        }

        /// <summary>
        /// get whole default plot settings
        /// </summary>
        /// <param name="dtParameterPlotSettings"></param>
        /// <returns></returns>
        public bool GetDefaultPlotSettings(DataTable dtParameterPlotSettings)
        {
            try
            {
                // Every column is copied from parametersplotsettings, so the table's layout
                // follows the database schema exactly.
                SqlDataAdapter da;

                string sqlString = "SELECT  * FROM parametersplotsettings";
                
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = sqlString;
                m_cmd.Prepare();
                da = new SqlDataAdapter(m_cmd);
                // The caller's table is cleared first, so it holds only the current settings
                // afterwards.
                dtParameterPlotSettings.Clear();
                da.Fill(dtParameterPlotSettings);
                // True after a successful fill, even when there are no rows.
                return true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return false;
        }


        /// <summary>
        /// Get min max unit from parameter setting table
        /// </summary>
        /// <param name="parameterTypeId"></param>
        /// <param name="unitId"></param>
        /// <returns></returns>
        public bool GetUnitIdFromDefaultPlotSettingsByParameterType(int parameterTypeId, out int unitId)
        {
            // -1 is returned in unitId when no row exists for this parameter type.
            unitId = -1;
            try
            {
                SqlDataReader r = null;
                // The parameter type id is written straight into the SQL text.
                string sqlString = "SELECT  chart_min_max_unit From parametersplotsettings where parameter_type_id=" + parameterTypeId;

                m_cmd.Parameters.Clear();
                m_cmd.CommandText = sqlString;
                m_cmd.Prepare();
                r = m_cmd.ExecuteReader();
                // If more than one row matches, the last one read sets unitId.
                while (r.Read())
                {
                    unitId = (int)r["chart_min_max_unit"];
                }
                r.Close();
                // True even when no row matched; check whether unitId is still -1 to find that
                // case.
                return true;

            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return false;
        }

        /// <summary>
        ///Update default plot settings min max values
        /// </summary>
        /// <param name="max"></param>
        /// <param name="min"></param>
        /// <param name="parameterType"></param>
        /// <returns></returns>
        public bool UpdatedefaultMinMax4PlotSettingsByParameterType(double  max,double min, int parameterType)
        {
            try
            {
                // Sets only the min and max for rows of this parameter type. The type id is part
                // of the SQL text, while the two limits are passed as parameters.
                string sqlString = "UPDATE ParametersPlotSettings SET chart_min=@min, chart_max=@max WHERE parameter_type_id = " + parameterType;

                m_cmd.Parameters.Clear();
                m_cmd.CommandText = sqlString;
                // SqlDbType.Float is the 8-byte SQL float, which matches a C# double.
                m_cmd.Parameters.Add(new SqlParameter("@max", SqlDbType.Float));
                m_cmd.Parameters.Add(new SqlParameter("@min", SqlDbType.Float));
                m_cmd.Prepare();
                // The values are cast to single precision before binding, so for example 0.1 is
                // stored as about 0.10000000149.
                m_cmd.Parameters["@max"].Value = (float)max;
                m_cmd.Parameters["@min"].Value = (float)min;
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
                // True after the update runs, even when no row matched the parameter type.
                return true;

            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return false;
        }

        #endregion Settings (application table)

        #region Vertical Refearence Datum

        /// <summary>
        /// Loads all the vertical reference datum names into a new datatable
        /// and returns it.
        /// </summary>
        public DataTable LoadAllVerticalReferenceDatum()
        {
            // A new table is returned on every call, so the caller does not pass one in.
            DataTable lstRefernceDatum = new DataTable();
            // oBCmd is the same object as m_cmd, not a copy, so it shares the parameters and
            // command text that the other methods use.
            SqlCommand oBCmd = m_cmd;

            try
            {
                oBCmd.Parameters.Clear();
                // Ordered by display_order, so the rows come out in the order set in the table.
                oBCmd.CommandText = "SELECT vertical_reference_datum_id, resource_name, display_order FROM VerticalReferenceDatum ORDER BY display_order";

                SqlDataAdapter da = new SqlDataAdapter(oBCmd);
                lstRefernceDatum.Clear();
                da.Fill(lstRefernceDatum);
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            // On a SqlException the table comes back empty, not null.
            return lstRefernceDatum;
        }

        #endregion Vertical Reference Datum


        /// <summary>
        ///  get barometric compensation options by monitoring point
        /// </summary>
        /// <param name="locationID"></param>
        /// <param name="dataTable"></param>
        /// <returns></returns>
        public bool GetBaroCompensationOptions(int locationID,
            DataTable dataTable)
        {
            bool bReturnValue = false;
            try
            {
                m_cmd.Parameters.Clear();
                // The CRLF and tab pieces only format the column list. The location id is written
                // straight into the text and may match zero or more option rows.
                m_cmd.CommandText = "SELECT baroCompensationOption_id ,\r\n" +
                      "\tlocation_id ,\r\n\tgravitytype ,\r\n\tgravity_unit_id ,\r\n" +
                      "\tgravity_value ,\r\n\tlatitude_value ,\r\n" +
                      "\tlatitude_unit_id ,\r\n\taltitude_value ,\r\n\taltitude_unit_id ,\r\n"+
                      "\tdensitytype ,\r\n\ttds_unit_id ,\r\n\ttds_value "+
                      " FROM barocompensationoption where location_id=" + locationID;

                SqlDataAdapter da = new SqlDataAdapter(m_cmd);
                // The caller's table is cleared first, so after the call it holds only the options
                // for this location.
                dataTable.Clear();
                da.Fill(dataTable);
                bReturnValue = true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return bReturnValue;
        }
    }
}
