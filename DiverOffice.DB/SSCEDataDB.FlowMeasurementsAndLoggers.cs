/*
 * Data access for a SQL Server Compact database, covering precipitation lookup, evaporation and
 * flow records, loggers and the logger type catalog. Nearly every method rewrites the shared
 * command m_cmd: it clears the parameters, sets new SQL text, and then runs a reader, an adapter
 * Fill, a scalar or a non-query. InitLoggerData is the exception; it builds its own adapter on
 * m_conn. A SqlCeException is caught, handed to ShowErrors, and turned into a fallback result such
 * as -1, false, an empty string or a default name. Because each call overwrites the text and
 * parameters of the one shared command, two calls on the same instance must not interleave.
 */
using System;


using System.Data.SqlServerCe;
using System.Data.Common;
using System.Data;

namespace DiverOffice.DB
{
    #region SSCEDataDB

    public partial class SSCEDataDB : DiverOffice.DB.IDataDB
    {
        /// <summary>
        /// Looks up a precipitation row for this exact location and timestamp and returns its
        /// precipitation_id. It returns -1 when no row matches or when the query throws.
        /// </summary>
        public int ExistsPrecipitation(DateTime dateTime, int locationID)
        {
            SqlCeDataReader rd = null;

            int existPrecID = -1;

            try
            {
                // Removes parameters left on the shared command by an earlier call. A call that
                // threw never reached its own trailing Clear.
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "SELECT precipitation_id FROM Precipitation WHERE location_id = @location_id and date_time = @date_time";
                m_cmd.Parameters.Add(new SqlCeParameter("@location_id", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@date_time", System.Data.SqlDbType.DateTime));


                // Parameters are declared with their types before Prepare and only given values
                // afterwards. The other prepared queries in this class follow the same order.
                m_cmd.Prepare();

                m_cmd.Parameters["@location_id"].Value = locationID;
                m_cmd.Parameters["@date_time"].Value = dateTime;
                rd = m_cmd.ExecuteReader();
                // If several rows match, the loop keeps the id read last. For example, ids 5 then
                // 9 give 9. With no rows, the -1 set above is returned.
                while (rd.Read())
                {
                    existPrecID = rd.GetInt32(0);
                }

                m_cmd.Parameters.Clear();


            }
            catch (SqlCeException exc)
            {
                // The exception ends here, so the caller sees only the -1 default and cannot tell
                // a failure from a missing row.
                ShowErrors(exc);
            }
            finally
            {
                // The reader is still null if the failure came before ExecuteReader returned,
                // hence the null check before closing.
                if (rd != null)
                {
                    rd.Close();
                }
               
            }            

            return existPrecID;
        }

        //EVAPORATION
        public bool GetEvaporation(int locationID, System.Data.DataTable dataTable)
        {
            // Loads every evaporation row for the location into the caller's table, oldest first,
            // with the columns date_time, value, unit id and evaporation_id. The result is true
            // once Fill completes and false after a SqlCeException.
            bool bRes = false;
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT date_time, value, volumePerTime_unit_id, evaporation_id FROM Evaporation where location_id=" + locationID + " order by date_time";

                SqlCeDataAdapter adapter = new SqlCeDataAdapter(m_cmd);
                // Fill adds rows to whatever the table already holds, so clearing first keeps rows
                // from a previous location or call out of the result.
                dataTable.Clear();
                adapter.Fill(dataTable);
                bRes = true;
            }
            catch (SqlCeException exc)
            {
                ShowErrors(exc);
            }

            return bRes;
        }

        /// <summary>
        /// Inserts one evaporation value for a location. The result is true on every path, because
        /// a SqlCeException is handled by ShowErrors inside the method. A failed insert therefore
        /// cannot be seen from the return value.
        /// </summary>
        public bool AddEvaporation(int locationID, decimal value, DateTime dateTime, int unitID)
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "INSERT Evaporation(location_id, value, date_time, volumePerTime_unit_id) ";
                m_cmd.CommandText += " VALUES(@location_id, @value, @date_time, @volumePerTime_unit_id)";

                m_cmd.Parameters.Add(new SqlCeParameter("@location_id", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@value", System.Data.SqlDbType.Decimal));
                // A precision of 11 with a scale of 4 leaves seven digits before the decimal point
                // and four after it. The largest magnitude that fits is 9,999,999.9999.
                m_cmd.Parameters["@value"].Precision = 11;
                m_cmd.Parameters["@value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlCeParameter("@date_time", System.Data.SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlCeParameter("@volumePerTime_unit_id", System.Data.SqlDbType.Int));

                m_cmd.Prepare();

                m_cmd.Parameters["@location_id"].Value = locationID;
                m_cmd.Parameters["@value"].Value = value;
                m_cmd.Parameters["@date_time"].Value = dateTime;
                m_cmd.Parameters["@volumePerTime_unit_id"].Value = unitID;

                m_cmd.ExecuteNonQuery();

                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException exc)
            {
                ShowErrors(exc);
            }

            return true;
        }

        /// <summary>
        /// Overwrites the value, timestamp and unit of the row whose evaporation_id equals ID. The
        /// row's location_id is not touched. An ID that matches no row changes nothing, and the
        /// method still returns true.
        /// </summary>
        public bool UpdateEvaporation(int ID, decimal value, DateTime datetime, int unitID)
        {
            try
            {
                m_cmd.Parameters.Clear();
                // These parameter names differ from the ones AddEvaporation uses. They only have
                // to match the placeholders within this command's own text.
                m_cmd.CommandText = "update Evaporation set value=@value, date_time= @date_time, volumePerTime_unit_id=@unit_id where evaporation_id=@id";
                m_cmd.Parameters.Add(new SqlCeParameter("@value", System.Data.SqlDbType.Decimal));
                m_cmd.Parameters["@value"].Precision = 11;
                m_cmd.Parameters["@value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlCeParameter("@date_time", System.Data.SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlCeParameter("@unit_id", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@id", System.Data.SqlDbType.Int));

                m_cmd.Prepare();

                m_cmd.Parameters["@value"].Value = value;
                m_cmd.Parameters["@date_time"].Value = datetime;
                m_cmd.Parameters["@unit_id"].Value = unitID;
                m_cmd.Parameters["@id"].Value = ID;

                m_cmd.ExecuteNonQuery();

                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException exc)
            {
                ShowErrors(exc);
            }

            return true;
        }

        /// <summary>
        /// Deletes the rows whose evaporation_id equals the argument, which can be an id returned
        /// by ExistsEvaporation. The result is true whether or not anything was deleted or the
        /// command failed.
        /// </summary>
        public bool DeleteEvaporation(int EvaporationID)
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "DELETE FROM Evaporation WHERE evaporation_id=" + EvaporationID.ToString();

                m_cmd.ExecuteNonQuery();

                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException exc)
            {
                ShowErrors(exc);
            }

            return true;
        }


        /// <summary>
        /// Uses the same lookup pattern as ExistsPrecipitation, but on the Evaporation table. A
        /// non-negative result is an evaporation_id that UpdateEvaporation or DeleteEvaporation
        /// accept. A result of -1 means no row matched or the query failed.
        /// </summary>
        public int ExistsEvaporation(DateTime dateTime, int locationID)
        {
            SqlCeDataReader rd = null;            
            int existEvaporationID = -1;
            
            try
            {
                m_cmd.Parameters.Clear();

                // The timestamps are compared for exact equality, so a value that differs by even
                // one second does not match.
                m_cmd.CommandText = "SELECT evaporation_id FROM Evaporation WHERE location_id = @location_id and date_time = @date_time";
                m_cmd.Parameters.Add(new SqlCeParameter("@location_id", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@date_time", System.Data.SqlDbType.DateTime));


                m_cmd.Prepare();

                m_cmd.Parameters["@location_id"].Value = locationID;
                m_cmd.Parameters["@date_time"].Value = dateTime;

                rd = m_cmd.ExecuteReader();
                // When duplicates exist for the same location and time, the id read last wins, and
                // -1 survives only when no row is read.
                while (rd.Read())
                {
                    existEvaporationID = rd.GetInt32(0);
                }

                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException exc)
            {
                ShowErrors(exc);
            }
            finally
            {
                // The reader is closed in finally so it is released on both the success path and
                // the exception path.
                if (rd != null)
                {
                    rd.Close();
                }                
            }

            return existEvaporationID;
        }

//FLOW

        //IDataDB interface
        public bool GetFlowMeasurements(int locationID, System.Data.DataTable dataTable)
        {
            // Flow counterpart of GetEvaporation. It returns the same column order, with
            // flow_measurement_id last, sorted by date_time.
            bool bRes = false;
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT date_time, value, volumePerTime_unit_id, flow_measurement_id FROM FlowMeasurements where location_id=" + locationID +" order by date_time";

                SqlCeDataAdapter adapter = new SqlCeDataAdapter(m_cmd);
                // The table is cleared so that only this location's rows remain, because Fill
                // would otherwise append to rows already loaded.
                dataTable.Clear();
                adapter.Fill(dataTable);
                bRes = true;
            }
            catch (SqlCeException exc)
            {
                ShowErrors(exc);
            }
            
            return bRes;
        }

        /// <summary>
        /// Inserts one flow value for a location. Like AddEvaporation, it returns true even when
        /// the insert threw and ShowErrors handled the exception.
        /// </summary>
        public bool AddFlowMeasurements(int locationID, decimal value, DateTime dateTime, int unitID)
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText  = "INSERT FlowMeasurements(location_id, value, date_time, volumePerTime_unit_id) ";
                m_cmd.CommandText += " VALUES(@location_id, @value, @date_time, @volumePerTime_unit_id)";

                m_cmd.Parameters.Add(new SqlCeParameter("@location_id", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@value", System.Data.SqlDbType.Decimal));
                // The same decimal(11,4) declaration as the evaporation insert allows at most
                // 9,999,999.9999.
                m_cmd.Parameters["@value"].Precision = 11;
                m_cmd.Parameters["@value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlCeParameter("@date_time", System.Data.SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlCeParameter("@volumePerTime_unit_id", System.Data.SqlDbType.Int));

                m_cmd.Prepare();

                m_cmd.Parameters["@location_id"].Value = locationID;
                m_cmd.Parameters["@value"].Value = value;
                m_cmd.Parameters["@date_time"].Value = dateTime;
                m_cmd.Parameters["@volumePerTime_unit_id"].Value = unitID;
                
                m_cmd.ExecuteNonQuery();

                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException exc)
            {
                ShowErrors(exc);
            }

            return true;
        }

        /// <summary>
        /// Updates value, timestamp and unit for the row with this flow_measurement_id, leaving
        /// location_id as it was. The result is true on every path.
        /// </summary>
        public bool UpdateFlowMeasurements(int ID, decimal value, DateTime datetime, int unitID)
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "update FlowMeasurements set value=@value, date_time= @date_time, volumePerTime_unit_id=@unit_id where flow_measurement_id=@id";
                m_cmd.Parameters.Add(new SqlCeParameter("@value", System.Data.SqlDbType.Decimal));
                m_cmd.Parameters["@value"].Precision = 11;
                m_cmd.Parameters["@value"].Scale = 4;
                m_cmd.Parameters.Add(new SqlCeParameter("@date_time", System.Data.SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlCeParameter("@unit_id", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@id", System.Data.SqlDbType.Int));

                m_cmd.Prepare();

                m_cmd.Parameters["@value"].Value = value;
                m_cmd.Parameters["@date_time"].Value = datetime;
                m_cmd.Parameters["@unit_id"].Value = unitID;
                m_cmd.Parameters["@id"].Value = ID;

                m_cmd.ExecuteNonQuery();

                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException exc)
            {
                ShowErrors(exc);
            }

            return true;
        }

        /// <summary>
        /// Deletes by flow_measurement_id. The result is true whether a row matched, none matched,
        /// or the command threw.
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
            catch (SqlCeException exc)
            {
                ShowErrors(exc);
            }

            return true;
        }


        /// <summary>
        /// Returns the flow_measurement_id stored for this location at exactly this timestamp, or
        /// -1 when there is none or the query fails.
        /// </summary>
        public int ExistsFlowMeasurement(DateTime dateTime, int locationID)
        {
            SqlCeDataReader rd = null;

            int existFlowMesID = -1;

            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "SELECT flow_measurement_id FROM FlowMeasurements WHERE location_id = @location_id and date_time = @date_time";
                m_cmd.Parameters.Add(new SqlCeParameter("@location_id", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@date_time", System.Data.SqlDbType.DateTime));


                m_cmd.Prepare();

                m_cmd.Parameters["@location_id"].Value = locationID;
                m_cmd.Parameters["@date_time"].Value = dateTime;
                rd = m_cmd.ExecuteReader();
                // With more than one match, the last id read is returned. For example, rows 12 and
                // 15 read in that order yield 15.
                while (rd.Read())
                {                    
                    existFlowMesID = rd.GetInt32(0);
                }

                m_cmd.Parameters.Clear();


            }
            catch (SqlCeException exc)
            {
                ShowErrors(exc);
            }
            finally
            {
                if (rd != null)
                {
                    rd.Close();
                }

            }            

            return existFlowMesID;
        }
       

        #region LOGGER

        /// <summary>
        /// Goes through every logger and deletes each one that has no DataSeries rows referring to
        /// it by logger_id.
        /// </summary>
        private void DeleteEmptyLoggers()
        {
            SqlCeDataReader dr = null;
            SqlCeDataReader dr2 = null;
            int nLoggerID;
            try
            {
                m_cmd.Parameters.Clear();
                // The reader on this query stays open while the loop below changes m_cmd's text
                // for the count query and the delete.
                m_cmd.CommandText = "SELECT logger_id FROM Loggers";

                dr = m_cmd.ExecuteReader();

                int nNumRows = -1;

                nLoggerID = -1;

                while (dr.Read())
                {
                    nLoggerID = dr.GetInt32(0);
                    // The logger id is written into the SQL text, so the count applies to this
                    // logger alone.
                    m_cmd.CommandText = "SELECT COUNT(*) FROM DataSeries WHERE logger_id=" + nLoggerID.ToString();

                    dr2 = m_cmd.ExecuteReader();

                    // The count is reset to -1 so that a count query that returns no row keeps the
                    // logger. Only an actual count of 0 deletes it. For example, a logger with 3
                    // series is kept and one with 0 is removed.
                    nNumRows = -1;
                    while (dr2.Read())
                    {
                        nNumRows = dr2.GetInt32(0);
                    }
                    if (nNumRows == 0)
                    {
                        m_cmd.CommandText = "DELETE FROM Loggers WHERE logger_id= " + nLoggerID.ToString();
                        m_cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SqlCeException exc)
            {
                ShowErrors(exc);
            }
            finally
            {
                // Both readers are closed here. dr2 holds only the count reader opened most
                // recently in the loop.
                if (dr != null)
                {
                    dr.Close();
                }
                if (dr2 != null)
                {
                    dr2.Close();
                }
            }
        }

        /// <summary>
        /// Inserts a logger with the given type and serial number and hands back an id through
        /// loggerID. The result is true on every path.
        /// </summary>
        public bool AddLogger(out int loggerID, int loggerTypeID,
            string loggerSerialNumber)
        {
            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "INSERT Loggers(logger_type_id, serial_number) VALUES(@logger_type_id, @serial_number)";

                m_cmd.Parameters.Add(new SqlCeParameter("@logger_type_id", System.Data.SqlDbType.Int));
                // The serial number is declared as NVarChar with size 16, the same declaration
                // used by the serial lookups below.
                m_cmd.Parameters.Add(new SqlCeParameter("@serial_number", System.Data.SqlDbType.NVarChar, 16));

                m_cmd.Prepare();

                m_cmd.Parameters["@logger_type_id"].Value = loggerTypeID;
                m_cmd.Parameters["@serial_number"].Value = loggerSerialNumber;

                m_cmd.ExecuteNonQuery();

                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException exc)
            {
                ShowErrors(exc);
            }

            // This runs after the try block, so loggerID is assigned from GetNewIdentity even when
            // the insert threw. The call has to come after ExecuteNonQuery.
            loggerID = GetNewIdentity();
            return true;
        }

        /// <summary>
        /// Prepares an adapter over LoggerData with a generated insert command and reads the
        /// table's column structure into a local DataSet.
        /// </summary>
        public void InitLoggerData()
        {
            try
            {
                // Create the DataAdapter to manage sql.
                SqlCeDataAdapter adapter = new SqlCeDataAdapter("SELECT record_id, parameter_id, record_value, record_time FROM LoggerData where 1=2", m_conn);
                
                // The command builder derives the INSERT statement from the columns named in the
                // adapter's SELECT: record_id, parameter_id, record_value and record_time.
                SqlCeCommandBuilder cb = new SqlCeCommandBuilder(adapter);
                adapter.InsertCommand = cb.GetInsertCommand();

                // Pull the structure of the LoggerData table into 
                // a DataSet.
                DataSet ds = new DataSet();
                // FillSchema copies the column definitions into a table named LoggerData without
                // loading data rows. The condition 1=2 also guarantees the SELECT matches nothing.
                adapter.FillSchema(ds, SchemaType.Mapped, "LoggerData");
            }
            catch (SqlCeException exc)
            {
                ShowErrors(exc);
            }
        }

        /// <summary>
        /// Reports whether a logger with this serial number exists. On true, nLoggerID holds its
        /// logger_id. On false, nLoggerID is -1, which also covers a query that threw.
        /// </summary>
        public bool DoesLoggerExist(string strLoggerSerialNo, out int nLoggerID)
        {
            string strSQL;
            nLoggerID = -1;
            SqlCeDataReader dr = null;

            try
            {
                // The serial number goes in as a parameter instead of being written into the SQL
                // text.
                strSQL = "SELECT logger_id FROM loggers WHERE serial_number=@serial_number";

                m_cmd.Parameters.Clear();
                m_cmd.CommandText = strSQL;
                m_cmd.Parameters.Add(new SqlCeParameter("@serial_number", System.Data.SqlDbType.NVarChar, 16));

                m_cmd.Prepare();

                m_cmd.Parameters["@serial_number"].Value = strLoggerSerialNo;

                dr = m_cmd.ExecuteReader();

                nLoggerID = -1;
                // When several loggers share a serial, the last logger_id read is returned.
                while (dr.Read())
                {
                    nLoggerID = dr.GetInt32(0);
                }
            }
            catch (SqlCeException exc)
            {
                ShowErrors(exc);
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }
            // Existence is judged only by the -1 sentinel, so the boolean and the out value always
            // agree.
            if (nLoggerID == -1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Returns the logger_type_id of the given logger. It returns -1 when the logger does not
        /// exist, when its type column is NULL, or when the query fails.
        /// </summary>
        public int GetLoggerTypeID(int nLoggerID)
        {
            int nLoggerTypeID = -1;
            SqlCeDataReader dr = null;

            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT logger_type_id FROM Loggers WHERE logger_id=" + nLoggerID.ToString();

                dr = m_cmd.ExecuteReader();

                while (dr.Read())
                {
                    // A NULL type leaves -1 in place, because GetInt32 cannot read a NULL column.
                    if (!dr.IsDBNull(0))
                    {
                        nLoggerTypeID = dr.GetInt32(0);
                    }
                }
            }
            catch (SqlCeException exc)
            {
                ShowErrors(exc);
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }

            return nLoggerTypeID;
        }


        /// <summary>
        /// Uses "Unknown" as the fallback name when no type row or no name is found.
        /// </summary>
        public string GetLoggerNameByType(int nLoggerTypeId)
        {
            return GetLoggerNameByType(nLoggerTypeId, "Unknown");
        }

        /// <summary>
        /// Finds the part number of a logger type whose range table has a row with
        /// parameter_type_id 1 and the given range. It returns an empty string when nothing matches
        /// or on error.
        /// </summary>
        public string GetLoggerProductIdByTypeAndRange(int loggerTypeId, double pressureRange)
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT DiverTypePartNo.part_no FROM DiverTypePartNo, DiverParameterRange WHERE DiverParameterRange.divertypepartno_id = DiverTypePartNo.divertypepartno_id AND DiverTypePartNo.type_id=@logger_type_id AND DiverParameterRange.parameter_type_id=1 AND DiverParameterRange.range=@pressure_range";
                // These parameters are built from the values themselves, so the provider infers
                // their types (int and double), and no Prepare call is made.
                m_cmd.Parameters.Add(new SqlCeParameter("@logger_type_id", loggerTypeId));
                m_cmd.Parameters.Add(new SqlCeParameter("@pressure_range", pressureRange));
                // ExecuteScalar yields the first column of the first row, or null when there are
                // no rows. If several part numbers match, only one is returned.
                object productId = m_cmd.ExecuteScalar();
                // A NULL part_no comes back as DBNull, whose ToString is also an empty string, so
                // both no match and NULL give "".
                return productId == null ? string.Empty : productId.ToString();
            }
            catch (SqlCeException exc)
            {
                ShowErrors(exc);
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns logger_type_name for the type id, or defaultValue when no row exists, the name
        /// is NULL, or the query fails.
        /// </summary>
        public string GetLoggerNameByType(int nLoggerTypeId, string defaultValue)
        {
            string strLoggerType = defaultValue;
            SqlCeDataReader dr = null;

            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT logger_type_name FROM LoggerTypes WHERE logger_type_id=" + nLoggerTypeId.ToString();

                dr = m_cmd.ExecuteReader();

                while (dr.Read())
                {
                    if (!dr.IsDBNull(0))
                    {
                        // Reading the column by name gives the same column as index 0, the only
                        // one selected.
                        strLoggerType = dr["logger_type_name"].ToString();
                    }
                }
            }
            catch (SqlCeException exc)
            {
                ShowErrors(exc);
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }

            return strLoggerType;
        }

        /// <summary>
        /// Loads the type id, serial number and the type's number_of_parameters for one logger into
        /// dtLogger.
        /// </summary>
        public bool GetLogger(int nLoggerID, DataTable dtLogger)
        {
            bool bRes = false;
            try
            {
                m_cmd.Parameters.Clear();
                // The join through the WHERE clause drops a logger whose type is missing from
                // LoggerTypes, so the table can end up empty while the result is still true.
                m_cmd.CommandText = "SELECT l.logger_type_id, l.serial_number, lt.number_of_parameters " +
                    "FROM Loggers l, LoggerTypes lt " +
                    "WHERE l.logger_type_id = lt.logger_type_id AND logger_id=" + nLoggerID.ToString();

                SqlCeDataAdapter adapter = new SqlCeDataAdapter(m_cmd);
                dtLogger.Clear();
                adapter.Fill(dtLogger);
                bRes = true;
            }
            catch (SqlCeException exc)
            {
                ShowErrors(exc);
            }

            return bRes;
        }
        /// <summary>
        /// Deletes the logger row with this id. The result is false only when a SqlCeException was
        /// thrown, and true even when no row matched.
        /// </summary>
        public bool DeleteLogger(int loggerID)
        {
            bool bRes = false;
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "Delete from loggers where logger_id=" + loggerID;
                m_cmd.ExecuteNonQuery();
                bRes = true;
            }
            catch (SqlCeException exc)
            {
                ShowErrors(exc);
            }
            return bRes;
        }
        
        /// <summary>
        /// Looks up the logger_type_id of the logger with this serial number. It returns -1 when
        /// there is no logger, the type is NULL, or the query fails. This query is executed without
        /// Prepare.
        /// </summary>
        public int GetLoggerTypeIdWithSerialNumber(string serialNumber)
        {
            SqlCeDataReader dr = null;
            int loggerTypeId = -1;
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT logger_type_id FROM loggers " +
                    "WHERE serial_number=@serial_number";
                m_cmd.Parameters.Add(new SqlCeParameter("@serial_number", System.Data.SqlDbType.NVarChar, 16));
                // A null serial number is sent as an empty string, so it matches only loggers
                // whose stored serial is empty.
                m_cmd.Parameters["@serial_number"].Value = serialNumber ?? string.Empty;

                dr =  m_cmd.ExecuteReader();

                // If the serial appears more than once, the type of the row read last is returned.
                while(dr.Read())
                {
                    if(!dr.IsDBNull(0))
                    {
                        loggerTypeId = dr.GetInt32(0);
                    }
                }
            }
            catch (SqlCeException exc)
            {
                ShowErrors(exc);
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }
            return loggerTypeId;
        }
        #endregion LOGGER

        #region LoggerTypes
        /// <summary>
        /// Returns a new table with one row for each combination of logger type, part number and
        /// range row, ordered by type and then by range. Types with no part number or no range rows
        /// are left out by the joins.
        /// </summary>
        public System.Data.DataTable GetAllLoggerTypes()
        {
            System.Data.DataTable resultTable = new System.Data.DataTable();
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = @"SELECT l.logger_type_id,d1.part_no,l.logger_type_name,d2.range,d2.parameter_type_id,d2.parameter_unit,d1.divertypepartno_id" +
                    " FROM loggertypes l, diverTypePartNo d1, diverParameterRange d2" +
                    " where l.logger_type_id=d1.type_id and d1.divertypepartno_id=d2.divertypepartno_id" +
                    " order by logger_type_id, range";

                SqlCeDataAdapter adapter = new SqlCeDataAdapter(m_cmd);
                resultTable.Clear();
                // On error the new table is still returned, holding whatever Fill loaded before
                // the exception, possibly nothing.
                adapter.Fill(resultTable);
            }
            catch (SqlCeException exc)
            {
                ShowErrors(exc);
            }
            return resultTable;
        }

        /// <summary>
        /// Same columns as the overload above, restricted to the part numbers whose type_id equals
        /// typeId.
        /// </summary>
        public System.Data.DataTable GetAllLoggerTypes(int typeId)
        {
            System.Data.DataTable resultTable = new System.Data.DataTable();
            try
            {
                m_cmd.Parameters.Clear();
                // With a single type selected, sorting by range alone gives the same row order the
                // unfiltered overload gives within one type.
                m_cmd.CommandText = "SELECT l.logger_type_id,d1.part_no,l.logger_type_name,d2.range,d2.parameter_type_id,d2.parameter_unit,d1.divertypepartno_id " +
                    "FROM loggertypes l, diverTypePartNo d1, diverParameterRange d2 " +
                    "where l.logger_type_id=d1.type_id and d1.divertypepartno_id=d2.divertypepartno_id " +
                    "and d1.type_id=" + typeId.ToString()
                    +" order by range";
                 
                
                SqlCeDataAdapter adapter = new SqlCeDataAdapter(m_cmd);
                resultTable.Clear();
                adapter.Fill(resultTable);
            }
            catch (SqlCeException exc)
            {
                ShowErrors(exc);
            }
            return resultTable;
        }

        /// <summary>
        /// Returns the distinct reference and unit pairs recorded for one logger type and parameter
        /// type, each row also carrying the type id.
        /// </summary>
        public System.Data.DataTable GetReferenceWithTypdIdAndParameterType(int typeId, int parameterType)
        {
            System.Data.DataTable resultTable = new System.Data.DataTable();
            try
            {
                m_cmd.Parameters.Clear();
                // The DISTINCT keyword merges rows from different part numbers that share the same
                // reference and unit, so each pair appears once.
                m_cmd.CommandText = "select distinct d1.type_id, d2.reference, d2.parameter_unit " + 
                    "from DiverTypePartNo d1, DiverParameterRange d2 " +
                    "where d1.divertypepartno_id = d2.divertypepartno_id " +
                    "and d1.type_id = @type_id and d2.parameter_type_id = @parameter_type_id";

                m_cmd.Parameters.Add(new SqlCeParameter("@type_id", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@parameter_type_id", System.Data.SqlDbType.Int));

                m_cmd.Prepare();

                m_cmd.Parameters["@type_id"].Value = typeId;
                m_cmd.Parameters["@parameter_type_id"].Value = parameterType;


                SqlCeDataAdapter adapter = new SqlCeDataAdapter(m_cmd);
                resultTable.Clear();
                adapter.Fill(resultTable);
            }
            catch (SqlCeException exc)
            {
                ShowErrors(exc);
            }
            return resultTable;
        }

        /// <summary>
        /// Returns the ranges, units, part numbers, accuracy and maxdifference of one logger type
        /// for one parameter type, without duplicate rows.
        /// </summary>
        public System.Data.DataTable GetRangeWithTypeIdAndParameterType(int typeId, int parameterType)
        {
            System.Data.DataTable resultTable = new System.Data.DataTable();
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "select distinct d1.type_id,d2.parameter_unit,d2.range,d1.part_no,d1.divertypepartno_id ,d1.accuracy, d1.maxdifference " +
                    "from DiverTypePartNo d1, DiverParameterRange d2 " +
                    "where d1.divertypepartno_id=d2.divertypepartno_id and d1.type_id=@type_id and d2.parameter_type_id=@parameter_type_id";

                m_cmd.Parameters.Add(new SqlCeParameter("@type_id", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@parameter_type_id", System.Data.SqlDbType.Int));

                m_cmd.Prepare();

                // The values are assigned after Prepare and before the adapter is built, so Fill
                // runs the command with these two values.
                m_cmd.Parameters["@type_id"].Value = typeId;
                m_cmd.Parameters["@parameter_type_id"].Value = parameterType;

                



                SqlCeDataAdapter adapter = new SqlCeDataAdapter(m_cmd);
                resultTable.Clear();
                adapter.Fill(resultTable);
            }
            catch (SqlCeException exc)
            {
                ShowErrors(exc);
            }
            return resultTable;
        }


        /// <summary>
        /// Returns the pressure and conductivity range settings stored in locationloggersettings
        /// for the logger with this serial number. Each row also carries logger_id and
        /// logger_type_id from the joined loggers row.
        /// </summary>
        public DataTable GetRangeFromDiverSettingsWithSerialNumber(string serialNumber)
        {
            DataTable resultTable = new DataTable();
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "select l1.pressure_range_value,l1.pressure_range_unit," +
                    "l1.conductivity_range_value,l1.conductivity_range_unit," +
                    "l1.logger_id,l2.logger_type_id from locationloggersettings l1, loggers l2 " +
                    "where l1.logger_id=l2.logger_id  and l2.serial_number=@serial_number";
                m_cmd.Parameters.Add(new SqlCeParameter("@serial_number", System.Data.SqlDbType.NVarChar, 16));

            m_cmd.Prepare();

                // A null serial is sent as an empty string, which is the same mapping
                // GetLoggerTypeIdWithSerialNumber uses.
                m_cmd.Parameters["@serial_number"].Value = serialNumber ?? string.Empty;

                SqlCeDataAdapter adapter = new SqlCeDataAdapter(m_cmd);
                resultTable.Clear();
                // Each settings row belonging to the logger gives one output row, so the table can
                // have zero, one or several rows.
                adapter.Fill(resultTable);
            }
            catch (SqlCeException exc)
            {
                ShowErrors(exc);
            }
            return resultTable;
        }


        /// <summary>
        /// Returns true only when LoggerTypes has a row with this id and diver_supported equal to
        /// 1. An unknown id, any other flag value, or a failed query returns false.
        /// </summary>
        public bool IsLoggerTypeSupported(int loggerTypeId)
        {
            bool bRes = false;
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT logger_type_id FROM LoggerTypes " + 
                    " WHERE logger_type_id = " + loggerTypeId + " AND diver_supported = 1 ";

                // ExecuteScalar returns null when no row matches, which is what the comparison
                // turns into false.
                bRes = (m_cmd.ExecuteScalar() != null);
            }
            catch (SqlCeException exc)
            {
                ShowErrors(exc);
            }

            return bRes;
        }
        #endregion LoggerTypes

    }

    #endregion SSCEDataDB
}
