/*
 * Reads and writes per-project quick-program settings, DXT networks, DXT MAC filters and the
 * application-wide values kept in the Application row with application_id 1, and loads project,
 * location and logger rows into DataTables. Every method reuses the shared m_cmd command on
 * m_conn: it clears the parameter list, sets new command text, adds parameters and executes, so
 * calls must not overlap on one instance. A SqlCeException is passed to ShowErrors and the method
 * then returns a fallback such as false, -1, a default, an empty string or an empty table.
 * SaveQuickProgramSettings and UpdateQuickProgramSettings return true either way, and other
 * exception types propagate except in DeleteQuickProgramSettings. CloseCeConnection and Dispose
 * release the connection and command and null the shared fields, so the data methods cannot be
 * used on the instance afterwards.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlServerCe;


namespace DiverOffice.DB
{
    public partial class SSCEDataDB : IDataDB
    {
        #region Quick program settings
        /// <summary>
        /// Inserts one QuickProgramSettings row for the project, with project_id supplied by the
        /// caller rather than generated. The result is true even when the insert raised a
        /// SqlCeException and ShowErrors was called.
        /// </summary>
        public bool SaveQuickProgramSettings(int projectId, int samplemethodrate, int samplemethodrateunit, string samplemethodvalue, bool syncdivertime, int inputmpnametype, double barometricpressure, int barometricpressureunit, string latestcsv)
        {
            try
            {
                // Removes parameters an earlier call left on the shared command; otherwise stale
                // parameters would stay attached to this statement.
                m_cmd.Parameters.Clear();

                // The statement is built in two parts. The \r\n sequences only break the SQL text
                // across lines and do not change the statement.
                m_cmd.CommandText = "INSERT QuickProgramSettings( project_id,  samplemethodrate,  samplemethodrateunit, \r\n            samplemethodvalue,  syncdivertime,\r\n             inputmpnametype, barometricpressure,\r\n             barometricpressureunit, latestcsv ) ";
                m_cmd.CommandText = m_cmd.CommandText + " VALUES(@project_id,  @samplemethodrate,  @samplemethodrateunit, \r\n            @samplemethodvalue,  @syncdivertime,\r\n             @inputmpnametype, @barometricpressure,\r\n             @barometricpressureunit,@latestcsv)";
                m_cmd.Parameters.Add(new SqlCeParameter("@project_id", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@samplemethodrate", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@samplemethodrateunit", SqlDbType.Int));
                // samplemethodvalue is declared as NVarChar of 20 characters, and latestcsv below
                // as 250.
                m_cmd.Parameters.Add(new SqlCeParameter("@samplemethodvalue", SqlDbType.NVarChar, 20));
                m_cmd.Parameters.Add(new SqlCeParameter("@syncdivertime", SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlCeParameter("@inputmpnametype", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@barometricpressure", SqlDbType.Decimal));
                // Precision 18 with scale 5 leaves 13 digits before the decimal point and 5 after,
                // so a pressure such as 1013.25 fits this parameter.
                m_cmd.Parameters["@barometricpressure"].Precision = 18;
                m_cmd.Parameters["@barometricpressure"].Scale = 5;
                m_cmd.Parameters.Add(new SqlCeParameter("@barometricpressureunit", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@latestcsv", SqlDbType.NVarChar, 250));
                // Prepare runs once all types and sizes are declared and before any Value is
                // assigned. Values are then set by parameter name.
                m_cmd.Prepare();

                m_cmd.Parameters["@project_id"].Value = projectId;
                m_cmd.Parameters["@samplemethodrate"].Value = samplemethodrate;
                m_cmd.Parameters["@samplemethodrateunit"].Value = samplemethodrateunit;
                m_cmd.Parameters["@samplemethodvalue"].Value = samplemethodvalue;
                m_cmd.Parameters["@syncdivertime"].Value = syncdivertime;
                m_cmd.Parameters["@inputmpnametype"].Value = inputmpnametype;
                m_cmd.Parameters["@barometricpressure"].Value = barometricpressure;
                m_cmd.Parameters["@barometricpressureunit"].Value = barometricpressureunit;
                m_cmd.Parameters["@latestcsv"].Value = latestcsv;

                m_cmd.ExecuteNonQuery();

                // Clearing again leaves the shared command without parameters for whichever method
                // runs next.
                m_cmd.Parameters.Clear();




            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }

            // Reached both after success and after ShowErrors has handled a SqlCeException.
            return true;
        }

        
        /// <summary>
        /// Overwrites every settings column of the rows whose project_id matches. If the project
        /// has no row nothing changes and true is still returned, so the row must first be created
        /// with SaveQuickProgramSettings.
        /// </summary>
        public bool UpdateQuickProgramSettings(int projectId, int samplemethodrate, int samplemethodrateunit, string samplemethodvalue, bool syncdivertime, int inputmpnametype, double barometricpressure, int barometricpressureunit, string latestcsv)
        {
            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "update QuickProgramSettings set  samplemethodrate=@samplemethodrate, \r\n            samplemethodrateunit=@samplemethodrateunit, \r\n            samplemethodvalue=@samplemethodvalue,  syncdivertime=@syncdivertime,\r\n             inputmpnametype=@inputmpnametype, barometricpressure=@barometricpressure,\r\n             barometricpressureunit=@barometricpressureunit, latestcsv=@latestcsv   where  project_id=@project_id";
               
                m_cmd.Parameters.Add(new SqlCeParameter("@samplemethodrate", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@samplemethodrateunit", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@samplemethodvalue", SqlDbType.NVarChar, 20));
                m_cmd.Parameters.Add(new SqlCeParameter("@syncdivertime", SqlDbType.Bit));
                m_cmd.Parameters.Add(new SqlCeParameter("@inputmpnametype", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@barometricpressure", SqlDbType.Decimal));
                m_cmd.Parameters["@barometricpressure"].Precision = 18;
                m_cmd.Parameters["@barometricpressure"].Scale = 5;
                m_cmd.Parameters.Add(new SqlCeParameter("@barometricpressureunit", SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@latestcsv", SqlDbType.NVarChar, 250));
                // @project_id is added last because it appears only in the WHERE clause.
                // Parameters are bound by name, so the order of the Add calls does not pair them
                // with values.
                m_cmd.Parameters.Add(new SqlCeParameter("@project_id", SqlDbType.Int));
                m_cmd.Prepare();


                m_cmd.Parameters["@samplemethodrate"].Value = samplemethodrate;
                m_cmd.Parameters["@samplemethodrateunit"].Value = samplemethodrateunit;
                m_cmd.Parameters["@samplemethodvalue"].Value = samplemethodvalue;
                m_cmd.Parameters["@syncdivertime"].Value = syncdivertime;
                m_cmd.Parameters["@inputmpnametype"].Value = inputmpnametype;
                m_cmd.Parameters["@barometricpressure"].Value = barometricpressure;
                m_cmd.Parameters["@barometricpressureunit"].Value = barometricpressureunit;
                m_cmd.Parameters["@latestcsv"].Value = latestcsv;
                m_cmd.Parameters["@project_id"].Value = projectId;


                m_cmd.ExecuteNonQuery();

                m_cmd.Parameters.Clear();




            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }

            return true;
        }



        #endregion






        #region Network Methods

        /// <summary>
        /// Deletes one project's quick-program settings after calling UpdateLastProjectID(-1). True
        /// means the delete ran without any exception; every exception type is caught here, not
        /// only SqlCeException.
        /// </summary>
        public bool DeleteQuickProgramSettings(int nProjectID)
        {


            SqlCeDataReader dataReader = null;
            bool _retVal = false;
            try
            {
                m_cmd.Parameters.Clear();

                // Runs before the delete, so its effect remains even if the delete then fails.
                UpdateLastProjectID(-1);


                m_cmd.CommandText = "DELETE FROM QuickProgramSettings WHERE project_id = @ProjectId";
                m_cmd.Parameters.Add(new SqlCeParameter("@ProjectId", nProjectID));
                m_cmd.ExecuteNonQuery();
                _retVal = true;
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
            catch (Exception ex)
            {
                // Non-SQL failures are swallowed here, and the method returns false.
                string msg = ex.Message;
            }
            finally
            {
                if (dataReader != null)
                    dataReader.Close();
            }
            return _retVal;
        }



        /// <summary>
        /// Fills the caller's table with every DXT network, sorted by name, with the columns
        /// network_id, network_string_id and network_name.
        /// </summary>
        public void GetDxtNetworkList(DataTable dxtNetworkList)
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT network_id, network_string_id, network_name FROM DxtNetworks ORDER BY network_name";

                SqlCeDataAdapter da = new SqlCeDataAdapter(m_cmd);
                // Fill appends rows, so the table is emptied first; otherwise a repeated call
                // would list each network twice.
                dxtNetworkList.Clear();
                da.Fill(dxtNetworkList);
			}
			catch (SqlCeException e)
			{
				ShowErrors(e);
			}
        }

        /// <summary>
        /// Returns the default network id from the Application row, or -1 when that row is missing,
        /// the column is NULL or a SqlCeException occurs. The loop keeps the last non-NULL value it
        /// reads.
        /// </summary>
        public int GetDefaultDxtNetwork()
        {
            SqlCeDataReader dataReader = null;
            int retVal = -1;


            try
            {
                m_cmd.Parameters.Clear();

                // Every application-wide value in this file is read from and written to this
                // single row with application_id 1.
                m_cmd.CommandText = "SELECT dxt_network_id FROM Application WHERE application_id=1";

                dataReader = m_cmd.ExecuteReader();
                while (dataReader.Read())
                {
                    if (!dataReader.IsDBNull(0))
                        retVal = dataReader.GetInt32(0);
                }

                dataReader.Close();
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }

            return retVal;
        }

        /// <summary>
        /// Resolves the default network's name through a subquery on the Application row. Returns
        /// an empty string when no default is set, when the id matches no DxtNetworks row, or on
        /// error.
        /// </summary>
        public string GetDefaultDxtNetworkName()
        {
            SqlCeDataReader dataReader = null;
            string retVal = "";


            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "SELECT network_name FROM DxtNetworks WHERE network_id IN (SELECT dxt_network_id FROM Application WHERE application_id=1)";

                dataReader = m_cmd.ExecuteReader();
                while (dataReader.Read())
                {
                    if (!dataReader.IsDBNull(0))
                        retVal = dataReader.GetString(0);
                }

                dataReader.Close();
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }

            return retVal;
        }

        /// <summary>
        /// Stores the id as the default network without checking it against DxtNetworks. True means
        /// the UPDATE ran, even if no Application row with id 1 existed and nothing changed.
        /// </summary>
        public bool SetNetworkAsDefault(int SelectedNetworkId)
        {
            bool retVal = false;

            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "UPDATE Application SET dxt_network_id = @NetworkId WHERE application_id=1";
                m_cmd.Parameters.Add(new SqlCeParameter("@NetworkId", SelectedNetworkId));
                m_cmd.ExecuteNonQuery();
                retVal = true;
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }

            return retVal;
        }

        /// <summary>
        /// Returns the network's name, or an empty string when no row has that id, the name is
        /// NULL, or a SqlCeException occurs.
        /// </summary>
        public string GetNetworkNameById(int NetworkId)
        {
            SqlCeDataReader dataReader = null;
            string retVal = "";

            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT network_name FROM DxtNetworks WHERE network_id = @NetworkId";

                // The parameter's type is taken from the int value passed to the constructor.
                m_cmd.Parameters.Add(new SqlCeParameter("@NetworkId", NetworkId));
                dataReader = m_cmd.ExecuteReader();
                while (dataReader.Read())
                {
                    if (!dataReader.IsDBNull(0))
                        retVal = dataReader.GetString(0);
                }

                dataReader.Close();
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }

            return retVal;
        }

        /// <summary>
        /// Deletes the network row and returns true whenever the statement runs, including when no
        /// row matched. This method does not change Application.dxt_network_id.
        /// </summary>
        public bool DeleteNetwork(int SelectedNetworkId)
        {
            bool retVal = false;

            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "DELETE FROM DxtNetworks WHERE network_id = @NetworkId";

                m_cmd.Parameters.Add(new SqlCeParameter("@NetworkId", SelectedNetworkId));

                m_cmd.ExecuteNonQuery();

                retVal = true;
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }

            return retVal;
        }

        public bool AddNetwork(string NetworkName, int NetworkId, string NetworkStringId)
        {
            bool retVal = false;

            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "INSERT INTO DxtNetworks VALUES (@NetworkId, @NetworkStringId, @NetworkName)";

                m_cmd.Parameters.Add(new SqlCeParameter("@NetworkId", NetworkId));
                m_cmd.Parameters.Add(new SqlCeParameter("@NetworkStringId", NetworkStringId));
                m_cmd.Parameters.Add(new SqlCeParameter("@NetworkName", NetworkName));
                m_cmd.ExecuteNonQuery();

                retVal = true;
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }

            return retVal;
        }
        /// <summary>
        /// Returns the stored wake-up session value, or 30 when the row is missing, the column is
        /// NULL or an error occurs. Because -1 doubles as the not-found marker, a stored -1 also
        /// comes back as 30; a stored 45 is returned as 45.
        /// </summary>
        public int GetDgsWakeUpSession()
        {
            SqlCeDataReader dataReader = null;
            int retVal = -1; // => default value
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT dgs_WakeUpSession FROM Application WHERE application_id=1";

                dataReader = m_cmd.ExecuteReader();
                while (dataReader.Read())
                {
                    if (!dataReader.IsDBNull(0))
                        retVal = dataReader.GetInt32(0);
                }

                dataReader.Close();
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }

            // default value
            if (retVal == -1)
                retVal = 30;

            return retVal;
        }

        /// <summary>
        /// Stores the value without any range check. Storing -1 makes GetDgsWakeUpSession return
        /// 30.
        /// </summary>
        public void SetDgsWakeUpSession(int dgsWakeUpSession)
        {
            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "UPDATE Application SET dgs_WakeUpSession = @WakeUpSession WHERE application_id=1";
                m_cmd.Parameters.Add(new SqlCeParameter("@WakeUpSession", dgsWakeUpSession));
                m_cmd.ExecuteNonQuery();
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
        }

        /// <summary>
        /// Same lookup as GetDgsWakeUpSession, but the fallback is 60. A NULL column, a missing
        /// row, an error or a stored -1 all give 60.
        /// </summary>
        public int GetDgsCommunicationSession()
        {
            SqlCeDataReader dataReader = null;
            int retVal = -1; // => default value
            try
            {
                m_cmd.Parameters.Clear();
               
                m_cmd.CommandText = "SELECT dgs_CommunicationSession FROM Application WHERE application_id=1";

                dataReader = m_cmd.ExecuteReader();
                while (dataReader.Read())
                {
                    if (!dataReader.IsDBNull(0))
                        retVal = dataReader.GetInt32(0);
                }

                dataReader.Close();
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }

            // default value
            if (retVal == -1)
                retVal = 60;

            return retVal;
        }

        /// <summary>
        /// Stores the value without any range check. Storing -1 makes GetDgsCommunicationSession
        /// return 60.
        /// </summary>
        public void SetDgsCommunicationSession(int dgsCommunicationSession)
        {
            try
            {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "UPDATE Application SET dgs_CommunicationSession = @CommunicationSession WHERE application_id=1";
                m_cmd.Parameters.Add(new SqlCeParameter("@CommunicationSession", dgsCommunicationSession));
                m_cmd.ExecuteNonQuery();
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
        }

        /// <summary>
        /// ExecuteScalar yields null when the Application row is missing, and Convert.ToInt32 turns
        /// that null into 0. 0 is also returned after a SqlCeException.
        /// </summary>
        public int GetMaxBaudRateForDataDownload()
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT max_baud_rate_data_download FROM Application WHERE application_id=1";
                return Convert.ToInt32(m_cmd.ExecuteScalar());
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
            return 0;
        }

        /// <summary>
        /// Stores the rate as given; nothing here limits it to a particular set of baud rates.
        /// </summary>
        public void SetMaxBaudRateForDataDownload(int baudRate)
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "UPDATE Application SET max_baud_rate_data_download = @BaudRate WHERE application_id=1";
                m_cmd.Parameters.Add(new SqlCeParameter("@BaudRate", baudRate));
                m_cmd.ExecuteNonQuery();
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
        }

        /// <summary>
        /// Convert.ToString turns both a missing row (null) and a NULL column (DBNull) into an
        /// empty string. An empty result therefore looks the same for no stored name, no row and an
        /// error.
        /// </summary>
        public string GetDiverHubUsername()
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT diver_hub_username FROM Application WHERE application_id=1";
                return Convert.ToString(m_cmd.ExecuteScalar());
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
            return string.Empty;
        }

        /// <summary>
        /// Uses the same lookup and empty-string fallbacks as GetDiverHubUsername, on the password
        /// column.
        /// </summary>
        public string GetDiverHubPassword()
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT diver_hub_password FROM Application WHERE application_id=1";
                return Convert.ToString(m_cmd.ExecuteScalar());
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
            return string.Empty;
        }

        /// <summary>
        /// One UPDATE writes both columns, so the user name and password change together or not at
        /// all.
        /// </summary>
        public void SetDiverHubUsernamePassword(string username, string password)
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "UPDATE Application SET diver_hub_username = @Username, diver_hub_password = @Password WHERE application_id=1";
                m_cmd.Parameters.Add(new SqlCeParameter("@Username", username));
                m_cmd.Parameters.Add(new SqlCeParameter("@Password", password));
                m_cmd.ExecuteNonQuery();
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
        }

        /// <summary>
        /// Fills the caller's table with the stored MAC addresses in ascending text order, emptying
        /// it first because Fill appends rows.
        /// </summary>
        public void GetDxtFilterList(DataTable dxtFilterList)
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT mac_address FROM DxtFilters ORDER BY mac_address";
                dxtFilterList.Clear();
                new SqlCeDataAdapter(m_cmd).Fill(dxtFilterList);
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
        }

        /// <summary>
        /// Adds one MAC address. False means a SqlCeException was raised and shown; true means the
        /// insert ran.
        /// </summary>
        public bool AddDxtFilter(string macAddress)
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "INSERT INTO DxtFilters (mac_address) VALUES (@MacAddress)";
                m_cmd.Parameters.Add(new SqlCeParameter("@MacAddress", macAddress));
                m_cmd.ExecuteNonQuery();
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Replaces currentMacAddress with newMacAddress in every row holding it. True only when at
        /// least one row changed; zero matching rows or a SqlCeException gives false.
        /// </summary>
        public bool UpdateDxtFilter(string currentMacAddress, string newMacAddress)
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "UPDATE DxtFilters SET mac_address = @NewMacAddress WHERE mac_address = @MacAddress";
                m_cmd.Parameters.Add(new SqlCeParameter("@NewMacAddress", newMacAddress));
                m_cmd.Parameters.Add(new SqlCeParameter("@MacAddress", currentMacAddress));
                return m_cmd.ExecuteNonQuery() > 0;
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
            return false;
        }

        #endregion

        #region Data Get Project Methods


        /// <summary>
        /// Returns a new table with the project's row and all Projects columns. On error the table
        /// comes back empty, never null.
        /// </summary>
        public DataTable GetProjectData(int projectId)
        {
            DataTable projectData = new DataTable();
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = @"SELECT * FROM Projects WHERE project_id = @ProjectId";

                m_cmd.Parameters.Add(new SqlCeParameter("@ProjectId", projectId));

                SqlCeDataAdapter da = new SqlCeDataAdapter(m_cmd);
                // The table was created just above, so this Clear has nothing to remove.
                projectData.Clear();
                da.Fill(projectData);
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
            
            return projectData;
        }

        /// <summary>
        /// Returns all Locations rows of the project in a new table, or an empty table on error.
        /// </summary>
        public DataTable GetLocationData(int projectId)
        {
            DataTable projectData = new DataTable();
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = @"SELECT * FROM Locations WHERE project_id = @ProjectId";

                m_cmd.Parameters.Add(new SqlCeParameter("@ProjectId", projectId));
                SqlCeDataAdapter da = new SqlCeDataAdapter(m_cmd);
                projectData.Clear();
                da.Fill(projectData);
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
            

            return projectData;
        }

        /// <summary>
        /// Finds loggers in three steps: the project's locations, then the dataSeries rows at those
        /// locations, then the loggers those series reference. Because IN only tests membership, a
        /// logger used by several series or locations appears once.
        /// </summary>
        public DataTable GetLoggerData(int projectId)
        {
            DataTable projectData = new DataTable();
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = @"SELECT * FROM loggers WHERE logger_id in(SELECT logger_id FROM dataSeries WHERE location_id in(SELECT location_id FROM locations WHERE project_id = @ProjectId))";

                m_cmd.Parameters.Add(new SqlCeParameter("@ProjectId", projectId));

                SqlCeDataAdapter da = new SqlCeDataAdapter(m_cmd);
                projectData.Clear();
                da.Fill(projectData);
            }
            catch (SqlCeException e)
            {
                ShowErrors(e);
            }
           

            return projectData;
        }
        #endregion

        #region Dispose Methods

        /// <summary>
        /// Does nothing in this class.
        /// </summary>
        public void CloseExpressConnection()
        {
        }

        /// <summary>
        /// Closes and disposes the connection only when it is open, and disposes the command
        /// whenever the connection is not null, then nulls both fields. A second call does nothing
        /// because m_conn is already null.
        /// </summary>
        public void CloseCeConnection()
        {
            if (m_conn != null)
            {
                if (m_conn.State == ConnectionState.Open)
                {
                    m_conn.Close();
                    m_conn.Dispose();
                }
                m_cmd.Dispose();
                m_conn = null;
                m_cmd = null;
            }
        }

        /// <summary>
        /// Releases the connection, command and transaction, ignoring any error raised while doing
        /// so. The finally block clears the fields again so they end up null even if an exception
        /// interrupts the sequence. The database DataDBController hands out is shared by every
        /// controller, so only DataDBController's own Dispose closes it.
        /// </summary>
        public void Dispose()
        {
            // A shared instance returns here, leaving its connection, command and transaction
            // untouched.
            if (DataDBController.IsShared(this))
                return;
            try
            {
                if (m_conn != null)
                {
                    // Any state other than Closed, such as Open or Broken, is closed first. Unlike
                    // CloseCeConnection, the connection is disposed whatever its state.
                    if (m_conn.State != ConnectionState.Closed)
                    {
                        m_conn.Close();
                    }

                    m_conn.Dispose();
                    m_conn = null;
                }

                if (m_cmd != null)
                {
                    m_cmd.Dispose();
                    m_cmd = null;
                }

                // The transaction is released after the connection and command have been disposed.
                if (transaction != null)
                {
                    transaction.Dispose();
                    transaction = null;
                }

                dataDB = null;
            }
            catch (System.Exception)
            {
            }
            finally
            {
                dataDB = null;
                m_conn = null;
                m_cmd = null;
            }
        }

        #endregion
        /// <summary>
        /// Always reports that the database is not nearly full.
        /// </summary>
        public bool isDBAlmostFull()
        {
            return false;
        }


    }
}
