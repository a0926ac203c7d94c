/*
 * Reads and writes evaporation, flow-measurement, logger, logger-type and location rows in a SQL
 * Server database through one shared command object, m_cmd, which most methods reuse. Each method
 * first clears the command's parameters and sets its text. For parameterised statements it then
 * declares the parameters, calls Prepare and only afterwards assigns values, before running a
 * reader, an adapter fill, a scalar query or a non-query. An SqlException is passed to ShowErrors
 * and becomes a default result such as -1, false, an empty table or a default string. The
 * database-full check in the insert methods throws an exception that is not caught here, and
 * inserts that hand back a new key read it with GetNewIdentity after the insert.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace DiverOffice.DB
{
    public partial class DataDB : IDataDB, IDisposable
    {
        #region Evaporations
        /// <summary>
        /// Returns the evaporation_id of the row at exactly this location and timestamp, or -1 when
        /// no row matches or the query fails; if several rows match, the loop keeps the id of the
        /// last one read.
        /// </summary>
        public int ExistsEvaporation(DateTime dateTime, int locationID)
        {
            SqlDataReader dataReader = null;
            int ID = -1;
            try
            {
                // The command object is shared by the whole class, so parameters left by an
                // earlier call are removed before this statement declares its own; otherwise they
                // would still be attached to this query.
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT evaporation_id FROM Evaporation WHERE location_id = @location_id and date_time = @date_time";
                m_cmd.Parameters.Add(new SqlParameter("@location_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@date_time", SqlDbType.DateTime));

                // Prepare needs each parameter's SQL type declared beforehand, which is why the
                // values are assigned only after it.
                m_cmd.Prepare();
                m_cmd.Parameters["@location_id"].Value = locationID;
                m_cmd.Parameters["@date_time"].Value = dateTime;

                dataReader = m_cmd.ExecuteReader();
                while (dataReader.Read())
                {
                    ID = dataReader.GetInt32(0);
                }

                m_cmd.Parameters.Clear();
            }
            catch (SqlException se)
            {
                ShowErrors(se);
            }
            finally
            {
                // The reader is closed even after an error, because the connection cannot run the
                // next command of the shared m_cmd while a reader is still open on it.
                if (dataReader != null)
                    dataReader.Close();
            }

            return ID;
        }
        #endregion //Evaporations

        #region FlowMeasurements
        /// <summary>
        /// Fills the caller's table with every flow measurement of one location, oldest first, with
        /// the row id as the last column; returns false only when the query raised an SqlException.
        /// </summary>
        public bool GetFlowMeasurements(int locationID, DataTable dataTable)
        {
            bool ret = false;

            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT date_time, value, volumePerTime_unit_id, flow_measurement_id FROM FlowMeasurements where location_id=" + locationID + " order by date_time";
                SqlDataAdapter dataAdapter = new SqlDataAdapter(m_cmd);
                // Clearing first makes Fill replace the table's earlier contents instead of
                // appending to them.
                dataTable.Clear();
                dataAdapter.Fill(dataTable);
                // ret turns true only after Fill returned, so false means the query failed and the
                // table may be left empty.
                ret = true;
            }
            catch (SqlException se)
            {
                ShowErrors(se);
            }
            return ret;
        }
        /// <summary>
        /// Inserts one flow measurement without reading back its new id; the id can later be found
        /// with ExistsFlowMeasurement by location and exact time.
        /// </summary>
        public bool AddFlowMeasurements(int locationID, decimal value, DateTime dateTime, int unitID)
        {
            try
            {
                // isDBAlmostFull reports a fill level through DBSize; a value above 95, e.g. 95.5,
                // stops the insert before any SQL is sent, while exactly 95 still proceeds.
                // DataBaseFullDBException is not an SqlException, so the catch below lets it
                // through to the caller.
                double DBSize = 0.0;
                this.isDBAlmostFull(out DBSize);
                if (DBSize > 95) throw new DataBaseFullDBException();

                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "INSERT FlowMeasurements(location_id, value, date_time, volumePerTime_unit_id) ";
                m_cmd.CommandText += " VALUES(@location_id, @value, @date_time, @volumePerTime_unit_id)";
                m_cmd.Parameters.Add(new SqlParameter("@location_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@value", SqlDbType.Decimal));
                // Precision 11 with scale 4 leaves seven digits before the decimal point, so the
                // largest value this parameter holds is 9999999.9999; Prepare requires precision
                // and scale on decimal parameters.
                m_cmd.Parameters["@value"].Precision = 11;
                m_cmd.Parameters["@value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlParameter("@date_time", SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlParameter("@volumePerTime_unit_id", SqlDbType.Int));
                m_cmd.Prepare();
                m_cmd.Parameters["@location_id"].Value = locationID;
                m_cmd.Parameters["@value"].Value = value;
                m_cmd.Parameters["@date_time"].Value = dateTime;
                m_cmd.Parameters["@volumePerTime_unit_id"].Value = unitID;
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlException se)
            {
                ShowErrors(se);
            }

            return true;
        }
        /// <summary>
        /// Rewrites value, time and unit of the row with this flow_measurement_id and leaves its
        /// location as it is; an id that matches no row updates nothing and raises no error.
        /// </summary>
        public bool UpdateFlowMeasurements(int ID, decimal value, DateTime datetime, int unitID)
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "update FlowMeasurements set value=@value, date_time= @date_time, volumePerTime_unit_id=@unit_id where flow_measurement_id=@id";
                m_cmd.Parameters.Add(new SqlParameter("@value", SqlDbType.Decimal));
                m_cmd.Parameters["@value"].Precision = 11;
                m_cmd.Parameters["@value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlParameter("@date_time", SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlParameter("@unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@id", SqlDbType.Int));
                m_cmd.Prepare();
                m_cmd.Parameters["@value"].Value = value;
                m_cmd.Parameters["@date_time"].Value = datetime;
                m_cmd.Parameters["@unit_id"].Value = unitID;
                m_cmd.Parameters["@id"].Value = ID;
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlException se)
            {
                ShowErrors(se);
            }
            return true;
        }
        /// <summary>
        /// Deletes one flow measurement by its id; an id with no matching row deletes nothing and
        /// raises no error.
        /// </summary>
        public bool DeleteFlowMeasurements(int flowMeasurementID)
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "DELETE FROM FlowMeasurements WHERE flow_measurement_id=" + flowMeasurementID.ToString();
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlException se)
            {
                ShowErrors(se);
            }
            return true;
        }
        /// <summary>
        /// Same lookup as ExistsEvaporation, run against FlowMeasurements: the id of the row at
        /// exactly this location and timestamp, or -1 when none matches or the query fails. The id
        /// returned is the key that UpdateFlowMeasurements and DeleteFlowMeasurements take.
        /// </summary>
        public int ExistsFlowMeasurement(DateTime dateTime, int locationID)
        {
            SqlDataReader dataReader = null;
            int ID = -1;
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT flow_measurement_id FROM FlowMeasurements WHERE location_id = @location_id and date_time = @date_time";
                m_cmd.Parameters.Add(new SqlParameter("@location_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@date_time", SqlDbType.DateTime));

                m_cmd.Prepare();
                m_cmd.Parameters["@location_id"].Value = locationID;
                m_cmd.Parameters["@date_time"].Value = dateTime;

                dataReader = m_cmd.ExecuteReader();
                while (dataReader.Read())
                {
                    ID = dataReader.GetInt32(0);
                }

                m_cmd.Parameters.Clear();
            }
            catch (SqlException se)
            {
                ShowErrors(se);
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
            }

            return ID;
        }
        #endregion //FlowMeasurements

        #region Loggers

        /// <summary>
        /// Inserts a logger with its type and serial number and returns the new id through
        /// loggerID. On an SqlException loggerID is -1 and the result is false. When the
        /// database-full check throws, the exception leaves this method and loggerID is not
        /// assigned.
        /// </summary>
        public bool AddLogger(out int loggerID, int loggerTypeID, String loggerSerialNumber)
        {
            try
            {
                double DBSize = 0.0;
                this.isDBAlmostFull(out DBSize);
                if (DBSize > 95) throw new DataBaseFullDBException();

                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "INSERT Loggers(logger_type_id, serial_number) VALUES(@logger_type_id, @serial_number)";
                m_cmd.Parameters.Add(new SqlParameter("@logger_type_id", SqlDbType.Int));
                // Size 16 is declared because Prepare requires a size on variable-length
                // parameters; the lookup in DoesLoggerExist declares the same size.
                m_cmd.Parameters.Add(new SqlParameter("@serial_number", SqlDbType.NVarChar, 16));
                m_cmd.Prepare();
                m_cmd.Parameters["@logger_type_id"].Value = loggerTypeID;
                m_cmd.Parameters["@serial_number"].Value = loggerSerialNumber;
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlException se)
            {
                ShowErrors(se);
                // An out parameter must be assigned on every path that returns normally, so the
                // failure path sets -1 before returning false.
                loggerID = -1;
                return false;
            }

            // The identity is read only after the insert succeeded.
            loggerID = GetNewIdentity();
            return true;
        }

        /// <summary>
        /// Walks all loggers and removes each one that no DataSeries row refers to. The count
        /// starts at -1, so a logger is deleted only when the COUNT query actually returned 0, not
        /// when no row was read.
        /// </summary>
        private void DeleteEmptyLoggers()
        {
            SqlDataReader loggers = null;
            SqlDataReader series = null;

            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT logger_id FROM Loggers";
                loggers = m_cmd.ExecuteReader();
                int loggerID = -1;

                while (loggers.Read())
                {
                    loggerID = loggers.GetInt32(0);
                    m_cmd.CommandText = "SELECT COUNT(*) FROM DataSeries WHERE logger_id=" + loggerID;
                    series = m_cmd.ExecuteReader();
                    int count = -1;
                    while (series.Read())
                    {
                        count = series.GetInt32(0);
                    }

                    if (count == 0)
                    {
                        m_cmd.CommandText = "DELETE FROM Loggers WHERE logger_id= " + loggerID;
                        m_cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SqlException se)
            {
                ShowErrors(se);
            }
            finally
            {
                // Both readers are closed in finally so that an error midway leaves neither open
                // on the shared connection; series only holds the last inner reader that was
                // opened.
                if (loggers != null)
                    loggers.Close();
                if (series != null)
                    series.Close();
            }

        }


        /// <summary>
        /// Builds an adapter for LoggerData on the connection and loads the table's schema into a
        /// local DataSet; the condition 1=2 is never true, so the select returns the columns but no
        /// rows.
        /// </summary>
        public void InitLoggerData()
        {
            try
            {
                String strSelect = "SELECT record_id, parameter_id, record_value, record_time FROM LoggerData where 1=2";
                SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(strSelect, m_conn);
                // SqlCommandBuilder derives an INSERT statement from the select's columns, here
                // record_id, parameter_id, record_value and record_time, together with the table's
                // key information.
                SqlCommandBuilder sqlCommandBuilder = new SqlCommandBuilder(sqlDataAdapter);
                sqlDataAdapter.InsertCommand = sqlCommandBuilder.GetInsertCommand();
                DataSet dataSet = new DataSet();
                // SchemaType.Mapped applies the adapter's table mappings when it creates the
                // columns of the LoggerData table.
                sqlDataAdapter.FillSchema(dataSet, SchemaType.Mapped, "LoggerData");
            }
            catch (SqlException se)
            {
                ShowErrors(se);
            }
        }

        /// <summary>
        /// Searches the database for the specified serial number and returns the id.
        /// </summary>
        /// <param name="strLoggerSerialNo"></param>
        /// <param name="nLoggerID"></param>
        /// <returns>The id assigned to the logger. -1 if not found.</returns>
        public bool DoesLoggerExist(string strLoggerSerialNo, out int nLoggerID)
        {
            // Looks up logger_id by serial number. nLoggerID receives the id or -1, and the result
            // is true exactly when an id was found. A failed query also gives -1 and false, so it
            // reads the same as "not found". If several loggers share a serial, the last id read
            // is kept.
            string sql;
            int nResult = -1;
            SqlDataReader dataReader = null;

            try
            {
                sql = "SELECT logger_id FROM loggers WHERE serial_number=@serial_number";

                m_cmd.Parameters.Clear();
                m_cmd.CommandText = sql;
                // The size of 16 matches the serial parameter in AddLogger and satisfies Prepare's
                // need for a size on NVarChar.
                m_cmd.Parameters.Add(new SqlParameter("@serial_number", SqlDbType.NVarChar, 16));
                m_cmd.Prepare();
                m_cmd.Parameters["@serial_number"].Value = strLoggerSerialNo;

                dataReader = m_cmd.ExecuteReader();

                while (dataReader.Read())
                {
                    nResult = dataReader.GetInt32(0);
                }


            }
            catch (SqlException se)
            {
                ShowErrors(se);
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
            }

            // The out value is assigned after the finally block, so it is set on both the success
            // path and the error path.
            nLoggerID = nResult;
            if (nLoggerID == -1)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Returns the type id of the logger with this id, or -1 when no such logger exists, its
        /// type column is NULL or the query fails.
        /// </summary>
        public int GetLoggerTypeID(int nLoggerID)
        {
            int nResult = -1;
            SqlDataReader dataReader = null;

            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT logger_type_id FROM Loggers WHERE logger_id=" + nLoggerID;
                dataReader = m_cmd.ExecuteReader();

                while (dataReader.Read())
                {
                    // The IsDBNull check keeps -1 for a NULL type, since GetInt32 throws on a NULL
                    // column.
                    if (!dataReader.IsDBNull(0))
                        nResult = dataReader.GetInt32(0);
                }
            }
            catch (SqlException se)
            {
                ShowErrors(se);
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
            }

            return nResult;
        }

        /// <summary>
        /// This overload falls back to "Unknown" when the type id has no name.
        /// </summary>
        public String GetLoggerNameByType(int nLoggerTypeId)
        {
            return GetLoggerNameByType(nLoggerTypeId, "Unknown");
        }

        /// <summary>
        /// Returns the part number of the given logger type that has a DiverParameterRange row with
        /// parameter_type_id 1 and exactly this range. Returns an empty string when nothing matches
        /// or the query fails.
        /// </summary>
        public string GetLoggerProductIdByTypeAndRange(int loggerTypeId, double pressureRange)
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT DiverTypePartNo.part_no FROM DiverTypePartNo, DiverParameterRange WHERE DiverParameterRange.divertypepartno_id = DiverTypePartNo.divertypepartno_id AND DiverTypePartNo.type_id=@logger_type_id AND DiverParameterRange.parameter_type_id=1 AND DiverParameterRange.range=@pressure_range";
                // AddWithValue infers the SQL types from the CLR values, int and double here, so
                // no declared types and no Prepare are needed. The range is compared for exact
                // equality, so 10.0 does not match a stored 10.00001.
                m_cmd.Parameters.AddWithValue("@logger_type_id", loggerTypeId);
                m_cmd.Parameters.AddWithValue("@pressure_range", pressureRange);
                object productId = m_cmd.ExecuteScalar();
                // ExecuteScalar returns null when no row matches and DBNull when part_no is NULL;
                // DBNull.ToString() gives an empty string, so both cases return string.Empty. When
                // several rows match, only the first column of the first row is used.
                return productId == null ? string.Empty : productId.ToString();
            }
            catch (SqlException se)
            {
                ShowErrors(se);
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the type's name from LoggerTypes, or defaultValue when the id has no row, the
        /// name is NULL or the query fails.
        /// </summary>
        public String GetLoggerNameByType(int nLoggerTypeId, string defaultValue)
        {
            string strResult = defaultValue;
            SqlDataReader dataReader = null;

            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT logger_type_name FROM LoggerTypes WHERE logger_type_id=" + nLoggerTypeId;
                dataReader = m_cmd.ExecuteReader();

                while (dataReader.Read())
                {
                    // The IsDBNull check keeps defaultValue for a NULL name instead of turning it
                    // into an empty string.
                    if (!dataReader.IsDBNull(0))
                        strResult = dataReader["logger_type_name"].ToString();
                }
            }
            catch (SqlException se)
            {
                ShowErrors(se);
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
            }

            return strResult;
        }


        /// <summary>
        /// Fills dtLogger with the type id, serial number and parameter count of one logger. The
        /// inner join drops a logger whose type has no LoggerTypes row, and an unknown id gives an
        /// empty table. Both cases still return true, so only an SqlException yields false.
        /// </summary>
        public bool GetLogger(int nLoggerID, DataTable dtLogger)
        {
            bool fResult = false;

            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT l.logger_type_id, l.serial_number, lt.number_of_parameters FROM Loggers l, LoggerTypes lt WHERE l.logger_type_id = lt.logger_type_id AND logger_id=" + nLoggerID;
                SqlDataAdapter dataAdapter = new SqlDataAdapter(m_cmd);
                // Clear stops earlier rows in dtLogger from mixing with this logger's row.
                dtLogger.Clear();
                dataAdapter.Fill(dtLogger);
                fResult = true;
            }
            catch (SqlException se)
            {
                ShowErrors(se);
            }

            return fResult;
        }


        /// <summary>
        /// Deletes the selected logger. 
        /// </summary>
        /// <param name="loggerID">ID of the logger to delete</param>
        /// <returns>True if the logger was deleted, false otherwise</returns>
        public bool DeleteLogger(int loggerID)
        {

            // true means the DELETE statement ran, not that a row was removed; an id with no
            // matching row still returns true.
            bool fResult = false;
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "Delete from loggers where logger_id=" + loggerID;
                m_cmd.ExecuteNonQuery();
                fResult = true;

            }
            catch (SqlException se)
            {
                ShowErrors(se);
            }

            return fResult;

        }


        /// <summary>
        /// Returns the type id of the logger with this serial, or -1. A null serial is sent as an
        /// empty string, because a parameter whose Value is null counts as not supplied. No Prepare
        /// is called, so the NVarChar parameter needs no declared size.
        /// </summary>
        public int GetLoggerTypeIdWithSerialNumber(string serialNumber)
        {
            SqlDataReader dataReader = null;
            int loggerTypeId = -1;

            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT logger_type_id FROM loggers WHERE serial_number=@serial_number";
                m_cmd.Parameters.Add(new SqlParameter("@serial_number", SqlDbType.NVarChar));
                m_cmd.Parameters["@serial_number"].Value = serialNumber ?? string.Empty;
                dataReader = m_cmd.ExecuteReader();

                while (dataReader.Read())
                {
                    if (!dataReader.IsDBNull(0))
                        loggerTypeId = dataReader.GetInt32(0);
                }
            }
            catch (SqlException se)
            {
                ShowErrors(se);
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
            }

            return loggerTypeId;
        }
        /// <summary>
        /// Lists every logger type joined with its part numbers and their parameter ranges, one row
        /// per range, ordered by type and then by range. Types with no part number or no range are
        /// left out by the inner joins. On error the returned table is new and empty.
        /// </summary>
        public DataTable GetAllLoggerTypes()
        {
            DataTable type = new DataTable();
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT l.logger_type_id,d1.part_no,l.logger_type_name,d2.range,d2.parameter_type_id,d2.parameter_unit," +
                    "d1.divertypepartno_id FROM loggertypes" +
                    " l, diverTypePartNo d1, diverParameterRange d2 where l.logger_type_id=d1.type_id and d1.divertypepartno_id=d2.divertypepartno_id" +
                    " order by logger_type_id, range";
                SqlDataAdapter dataAdapter = new SqlDataAdapter(m_cmd);
                type.Clear();
                dataAdapter.Fill(type);
            }
            catch (SqlException se)
            {
                ShowErrors(se);
            }
            return type;
        }
        /// <summary>
        /// Gives the same columns as the overload above, for one type only, ordered by range.
        /// </summary>
        public DataTable GetAllLoggerTypes(int typeId)
        {
            DataTable type = new DataTable();
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT l.logger_type_id,d1.part_no,l.logger_type_name,d2.range,d2.parameter_type_id," +
                    "d2.parameter_unit,d1.divertypepartno_id" +
                    " FROM loggertypes l, diverTypePartNo d1, diverParameterRange d2 where" +
                    " l.logger_type_id=d1.type_id and d1.divertypepartno_id=d2.divertypepartno_id" +
                     " and d1.type_id=" + typeId +
                    " order by range";
                SqlDataAdapter dataAdapter = new SqlDataAdapter(m_cmd);
                type.Clear();
                dataAdapter.Fill(type);
            }
            catch (SqlException se)
            {
                ShowErrors(se);
            }
            return type;
        }

        /// <summary>
        /// Returns the distinct combinations of reference and unit for one type and parameter type;
        /// DISTINCT merges part numbers that share the same reference and unit into one row.
        /// </summary>
        public DataTable GetReferenceWithTypdIdAndParameterType(int typeId, int parameterType)
        {
            DataTable type = new DataTable();

            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "select distinct d1.type_id, d2.reference, d2.parameter_unit" +
                    " from DiverTypePartNo d1, DiverParameterRange d2 where" +
                    " d1.divertypepartno_id = d2.divertypepartno_id and d1.type_id = @type_id and d2.parameter_type_id = @parameter_type_id";

                m_cmd.Parameters.Add(new SqlParameter("@type_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@parameter_type_id", SqlDbType.Int));

                m_cmd.Prepare();
                m_cmd.Parameters["@type_id"].Value = typeId;
                m_cmd.Parameters["@parameter_type_id"].Value = parameterType;

                // The adapter runs the prepared m_cmd with the values already assigned above, so
                // the values must be set before Fill.
                SqlDataAdapter dataAdapter = new SqlDataAdapter(m_cmd);
                type.Clear();
                dataAdapter.Fill(type);
            }
            catch (SqlException se)
            {
                ShowErrors(se);
            }

            return type;
        }

        /// <summary>
        /// For one type and parameter type, returns each part number with its range, unit, accuracy
        /// and maxdifference; DISTINCT removes rows that repeat the same part number and range.
        /// </summary>
        public DataTable GetRangeWithTypeIdAndParameterType(int typeId, int parameterType)
        {
            DataTable type = new DataTable();

            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "select distinct d1.type_id,d2.parameter_unit,d2.range,d1.part_no,d1.divertypepartno_id " +
               " ,d1.accuracy, d1.maxdifference " +
               "from DiverTypePartNo d1, DiverParameterRange d2 where d1.divertypepartno_id=d2.divertypepartno_id" +
                    " and d1.type_id=@type_id and d2.parameter_type_id=@parameter_type_id";
                m_cmd.Parameters.Add(new SqlParameter("@type_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@parameter_type_id", SqlDbType.Int));

                m_cmd.Prepare();
                m_cmd.Parameters["@type_id"].Value = typeId;
                m_cmd.Parameters["@parameter_type_id"].Value = parameterType;

                SqlDataAdapter dataAdapter = new SqlDataAdapter(m_cmd);
                type.Clear();
                dataAdapter.Fill(type);
            }
            catch (SqlException se)
            {
                ShowErrors(se);
            }
            return type;

        }

        /// <summary>
        /// Returns the pressure and conductivity range settings stored in locationloggersettings
        /// for the logger with this serial, together with its logger id and type id. A logger with
        /// several settings rows yields one row for each. A null serial is matched as an empty
        /// string.
        /// </summary>
        public DataTable GetRangeFromDiverSettingsWithSerialNumber(string serialNumber)
        {
            DataTable type = new DataTable();

            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "select l1.pressure_range_value,l1.pressure_range_unit,l1.conductivity_range_value,l1.conductivity_range_unit,l1.logger_id,l2.logger_type_id" +
                    " from locationloggersettings l1, loggers l2" +
                    " where l1.logger_id=l2.logger_id" +
                    "  and l2.serial_number=@serial_number";
                // Size 4000 satisfies Prepare's need for a declared size on variable-length
                // parameters.
                m_cmd.Parameters.Add(new SqlParameter("@serial_number", SqlDbType.NVarChar, 4000));
                m_cmd.Prepare();
                m_cmd.Parameters["@serial_number"].Value = serialNumber ?? string.Empty;
                //create data adapter and with sql and connection
                SqlDataAdapter dataAdapter = new SqlDataAdapter(m_cmd);
                type.Clear();
                dataAdapter.Fill(type);
            }
            catch (SqlException se)
            {
                ShowErrors(se);
            }
            return type;
        }

        /// <summary>
        /// true when LoggerTypes holds this id with diver_supported = 1. ExecuteScalar returns null
        /// when no row matches, so an unknown type, an unsupported type and a failed query all give
        /// false.
        /// </summary>
        public Boolean IsLoggerTypeSupported(int loggerTypeId)
        {
            Boolean supported = false;

            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT logger_type_id FROM LoggerTypes " +
                    " WHERE logger_type_id = " + loggerTypeId + " AND diver_supported = 1 ";
               
                supported = m_cmd.ExecuteScalar() != null;


            }
            catch (SqlException se)
            {
                ShowErrors(se);
            }

            return supported;

        }

        /// <summary>
        /// Inserts a location and returns its new id through locationID. Each nullable argument is
        /// stored as SQL NULL when it has no value, while isBaro, controlLimitReference and
        /// isReference are written on every insert. On an SqlException, locationID is -1 and the
        /// result is false.
        /// </summary>
        public bool AddLocation(out int locationID,
            int project_id, string locationName, bool isBaro,
            int? baroLocationID, int? lengthUnitID,
            decimal? topOfCasing, decimal? cableLength,
            decimal? upperControlLimit, decimal? lowerControlLimit,
            int controlLimitReference, decimal? stepDetectionThreshold,
            int? thresholdID, decimal? diverManualmeasurementDifference,
            decimal? barometricStepDectionThreshold,
            int? barometricThresholdUnitID,
            int? pressureUnitID, bool isReference,int? referenceMonitoringPointId)
        {
            try
            {
                double DBSize = 0.0;
                this.isDBAlmostFull(out DBSize);
                if (DBSize > 95) throw new DataBaseFullDBException();

                m_cmd.Parameters.Clear();
                
                m_cmd.CommandText = "INSERT Locations(project_id, location, is_baro," +
                        " baro_location_id, length_unit_id, top_of_casing, cable_length," +
                        "water_level_upper_control_limit,water_level_lower_control_limit,water_level_reference_control_limit," +
                        "water_level_step_detection_threshold, threshold_unit_id," +
                        "Diver_manualmeasurement_difference, " +
                        "barometric_step_detection_threshold, barometric_threshold_unit_id," +
                        "pressure_unit_id,  is_reference,reference_location_id" +
                        " ) VALUES(@project_id, @location, @is_baro," +
                        " @baro_location_id, @length_unit_id, @top_of_casing," +
                        " @cable_length," +
                        "@water_level_upper_control_limit," +
                        "@water_level_lower_control_limit," +
                        "@water_level_reference_control_limit," +
                        "@water_level_step_detection_threshold," +
                        "@threshold_unit_id,"+
                        "@Diver_manualmeasurement_difference, " +                        
                        " @barometric_step_detection_threshold, @barometric_threshold_unit_id," +
                        "@pressure_unit_id, @is_reference,@reference_location_id" +
                        " )";
                m_cmd.Parameters.Add(new SqlParameter("@project_id", SqlDbType.Int));
                // The location name parameter is declared with size 20 because Prepare requires a
                // size for NVarChar.
                m_cmd.Parameters.Add(new SqlParameter("@location", SqlDbType.NVarChar, 20));
                m_cmd.Parameters.Add(new SqlParameter("@is_baro", SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlParameter("@baro_location_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@length_unit_id", SqlDbType.Int));                
                m_cmd.Parameters.Add(new SqlParameter("@top_of_casing", SqlDbType.Decimal));
                // Precision 10 with scale 4 leaves six digits before the decimal point, so the
                // largest value these location parameters hold is 999999.9999.
                m_cmd.Parameters["@top_of_casing"].Precision = 10;
                m_cmd.Parameters["@top_of_casing"].Scale = 4;
                m_cmd.Parameters.Add(new SqlParameter("@cable_length", SqlDbType.Decimal));
                m_cmd.Parameters["@cable_length"].Precision = 10;
                m_cmd.Parameters["@cable_length"].Scale = 4;

                m_cmd.Parameters.Add(new SqlParameter("@water_level_upper_control_limit", SqlDbType.Decimal));
                m_cmd.Parameters["@water_level_upper_control_limit"].Precision = 10;
                m_cmd.Parameters["@water_level_upper_control_limit"].Scale = 4;
                m_cmd.Parameters.Add(new SqlParameter("@water_level_lower_control_limit", SqlDbType.Decimal));
                m_cmd.Parameters["@water_level_lower_control_limit"].Precision = 10;
                m_cmd.Parameters["@water_level_lower_control_limit"].Scale = 4;
                // Declared as Int, unlike the other limits, matching the int argument
                // controlLimitReference.
                m_cmd.Parameters.Add(new SqlParameter("@water_level_reference_control_limit", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@water_level_step_detection_threshold", SqlDbType.Decimal));
                m_cmd.Parameters["@water_level_step_detection_threshold"].Precision = 10;
                m_cmd.Parameters["@water_level_step_detection_threshold"].Scale = 4;
                m_cmd.Parameters.Add(new SqlParameter("@threshold_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@Diver_manualmeasurement_difference", SqlDbType.Decimal));
                m_cmd.Parameters["@Diver_manualmeasurement_difference"].Precision = 10;
                m_cmd.Parameters["@Diver_manualmeasurement_difference"].Scale = 4;
                m_cmd.Parameters.Add(new SqlParameter("@barometric_step_detection_threshold", SqlDbType.Decimal));
                m_cmd.Parameters["@barometric_step_detection_threshold"].Precision = 10;
                m_cmd.Parameters["@barometric_step_detection_threshold"].Scale = 4;
                m_cmd.Parameters.Add(new SqlParameter("@barometric_threshold_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@pressure_unit_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlParameter("@is_reference", SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlParameter("@reference_location_id", SqlDbType.Int));


                m_cmd.Prepare();
                m_cmd.Parameters["@project_id"].Value = project_id;
                m_cmd.Parameters["@location"].Value = locationName;
                m_cmd.Parameters["@is_baro"].Value = isBaro;

                // A parameter with a null Value would count as not supplied, so each missing value
                // is sent as DBNull.Value to store NULL.
                if (baroLocationID.HasValue)
                {
                    m_cmd.Parameters["@baro_location_id"].Value = baroLocationID.Value;
                }
                else
                {
                    m_cmd.Parameters["@baro_location_id"].Value = DBNull.Value;
                }

                if (lengthUnitID.HasValue)
                {
                    m_cmd.Parameters["@length_unit_id"].Value = lengthUnitID.Value;
                }
                else
                {
                    m_cmd.Parameters["@length_unit_id"].Value = DBNull.Value;
                }

                if (topOfCasing.HasValue)
                {
                    // A nullable that has a value boxes to its plain decimal, so assigning
                    // topOfCasing itself sends the same number as topOfCasing.Value would.
                    m_cmd.Parameters["@top_of_casing"].Value = topOfCasing;
                }
                else
                {
                    m_cmd.Parameters["@top_of_casing"].Value = DBNull.Value;
                }
                if (cableLength.HasValue)
                {
                    m_cmd.Parameters["@cable_length"].Value = cableLength;
                }
                else
                {
                    m_cmd.Parameters["@cable_length"].Value = DBNull.Value;
                }

                if (upperControlLimit.HasValue)
                {
                    m_cmd.Parameters["@water_level_upper_control_limit"].Value = upperControlLimit;
                }
                else
                {
                    m_cmd.Parameters["@water_level_upper_control_limit"].Value = DBNull.Value;
                }

                if (lowerControlLimit.HasValue)
                {
                    m_cmd.Parameters["@water_level_lower_control_limit"].Value = lowerControlLimit;
                }
                else
                {
                    m_cmd.Parameters["@water_level_lower_control_limit"].Value = DBNull.Value;
                }

                // controlLimitReference is not nullable, so it is written directly without a
                // DBNull branch.
                m_cmd.Parameters["@water_level_reference_control_limit"].Value = controlLimitReference;

                if (stepDetectionThreshold.HasValue)
                {
                    m_cmd.Parameters["@water_level_step_detection_threshold"].Value = stepDetectionThreshold;
                }
                else
                {
                    m_cmd.Parameters["@water_level_step_detection_threshold"].Value = DBNull.Value;
                }

                if (thresholdID.HasValue)
                {
                    m_cmd.Parameters["@threshold_unit_id"].Value = thresholdID.Value;
                }
                else
                {
                    m_cmd.Parameters["@threshold_unit_id"].Value = DBNull.Value;
                }
                if (diverManualmeasurementDifference.HasValue)
                {
                    m_cmd.Parameters["@Diver_manualmeasurement_difference"].Value = diverManualmeasurementDifference.Value;
                }
                else
                {
                    m_cmd.Parameters["@Diver_manualmeasurement_difference"].Value = DBNull.Value;
                }
               
                if (barometricStepDectionThreshold.HasValue)
                {
                    m_cmd.Parameters["@barometric_step_detection_threshold"].Value = barometricStepDectionThreshold;
                }
                else
                {
                    m_cmd.Parameters["@barometric_step_detection_threshold"].Value = DBNull.Value;
                }
                if (barometricThresholdUnitID.HasValue)
                {
                    m_cmd.Parameters["@barometric_threshold_unit_id"].Value = barometricThresholdUnitID;
                }
                else
                {
                    m_cmd.Parameters["@barometric_threshold_unit_id"].Value = DBNull.Value;
                }

                if (pressureUnitID.HasValue)
                {
                    m_cmd.Parameters["@pressure_unit_id"].Value = pressureUnitID.Value;
                }
                else
                {
                    m_cmd.Parameters["@pressure_unit_id"].Value = DBNull.Value;
                }

                m_cmd.Parameters["@is_reference"].Value = isReference;

                if (referenceMonitoringPointId.HasValue)
                {
                    m_cmd.Parameters["@reference_location_id"].Value = referenceMonitoringPointId.Value;
                }
                else
                {
                    m_cmd.Parameters["@reference_location_id"].Value = DBNull.Value;
                }



                m_cmd.ExecuteNonQuery();
                // Clearing after the insert leaves the shared command without this statement's
                // parameters for the next caller.
                m_cmd.Parameters.Clear();
            }
            catch (SqlException se)
            {
                ShowErrors(se);
                locationID = -1;
                return false;
            }
            // Read only after the insert succeeded; a failed insert that ShowErrors does not rethrow
            // (a lost connection) returns false with -1.
            locationID = GetNewIdentity();
            return true;
        }
        #endregion //Loggers
    }
}
