using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using DiverOffice.DB.Properties;
using System.Reflection;


namespace DiverOffice.DB
{
	/// <summary>
	/// Instances of this class represent a conection to
	/// a SQLExpress DiverOffice data base
	/// </summary>
	public partial class DataDB : IDataDB, IDisposable
	{
		private const string SCR_DB_FILENAME = "\\TELNETIA.sdf";
		private string m_fullDBFileName;
		private string m_fullAppPath;
		private SqlConnection m_conn;
		private SqlCommand m_cmd;
		private SqlTransaction m_transaction;
		private bool m_connectionSetUp;
		private bool m_upgradedDatabase = false;
		public delegate void DoIsMigratingDB();
		public static event DoIsMigratingDB IsMigratingDB;
		public event EventHandler LostConnection;


		/// <summary>
		/// Disposes DataDB Instance
		/// </summary>
		public static void DisposeInstanceIfExists()
		{
			if (dataDB != null)
			{
				dataDB.Dispose();
				dataDB = null;
			}
		}

		/// <summary>
		/// Releases the connection, command and transaction, clears the static migration event and
		/// the singleton, and disposes the ExpressDatabase instance. Exceptions while closing are
		/// swallowed, and the finally block still clears the references.
		/// </summary>
		public void Dispose()
		{
            try
            {
                if (m_conn != null)
                {
                    if (m_conn.State != System.Data.ConnectionState.Closed)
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
                if (m_transaction != null)
                {
                    m_transaction.Dispose();
                    m_transaction = null;
                }
                ExpressDatabase.DisposeInstanceIfExists();

                // The static event is cleared so that handlers do not outlive this instance.
                IsMigratingDB = null;
                dataDB = null;
            }
            catch (Exception)
            {
            }
            finally
            {
				dataDB = null;
				m_conn = null;
				m_cmd = null;
            }
		}


		private string m_DHOConnectionString = "";
        protected DataDB(string dbConnectionStr)
        {
            m_DHOConnectionString = dbConnectionStr;

            ExpressDatabase db = ExpressDatabase.GetInstance(dbConnectionStr);
            m_conn = db.ExpressDatabaseConnection;
            m_cmd = db.ExpressDatabaseCommand;
            m_connectionSetUp = true;

            int DHOExists = db.ExistsDHOExpressDatabase();

            // A missing DHO database is built from its own DDL plus the shared seed DML. Patches
            // are then applied as for the other constructor.
            if (DHOExists == 0)
            {
                ExecuteSQLInStrings(DiverOffice.DB.Properties.Resources.SQL_DDL_DHO);
                ExecuteSQLInStrings(DiverOffice.DB.Properties.Resources.SQL_DML);
            }

            string patchSQL;
            while (db.IsPatchNeeded(out patchSQL))
            {
                ExecuteSQLInStrings(patchSQL);
                m_upgradedDatabase = true;
            }
        }

        protected DataDB()
		{
			bool setUpCorrectly = false;
			bool dbCreated = false;
			Initialize();
			ExpressDatabase db = ExpressDatabase.GetInstance();
			try
			{
				// check if database already exists
				int DOExists = db.ExistsDOExpressDatabase();
                // Zero means no DiverOffice database is registered on the server. A detached copy
                // is looked for before anything is created.
                if (DOExists == 0)
                {
                    // Not exists, check if there is a detached database
                    int DBDetachedErrorCode;
                    bool existsDetachedDatabase = db.DoesExistDetachedDatabase(out DBDetachedErrorCode);
                    if (existsDetachedDatabase)
                    {
                        // Code 1 means the files are present but the database is not attached.
                        // After a successful attach, existence is checked again, so the creation
                        // step below is skipped.
                        if (DBDetachedErrorCode == 1)
                        {
                            // There was a detached DB meaning that the DB was never fully attached because
                            // of a disk problem or removal of the log filer for example
                            bool result = db.AttachExistedDatabase();
                            if (result == true)
                            {
                                DOExists = db.ExistsDOExpressDatabase();
                            }
                        }
                        // Codes 2 and 3 abort construction without creating anything, so the
                        // user's existing files are never replaced by an empty database.
                        if (DBDetachedErrorCode == 2)
                        {
                            DataDBAttachException attachException = new DataDBAttachException();
                            attachException.MissingDBLogFile = true;
                            throw attachException;
                        }
                        if (DBDetachedErrorCode == 3)
                        {
                            DataDBAttachException attachException = new DataDBAttachException();
                            attachException.MissingDBFile = true;
                            throw attachException;
                        }
                    }
                    else
                    {
                        // error while verifying if there is a detached, we don't know if truly there was one or not
                        DataDBAttachException attachException = new DataDBAttachException();
                        attachException.AttachingError = true;
                        throw attachException;
                    }
                }
                // This is reached with 0 only if no detached database was found or its attach
                // failed.
                if (DOExists == 0)
                {
                    //final check that DO does not exist at all
                    db.CreateExpressDiverOfficeDB();
                    dbCreated = true;
                    // The connection is opened only after creation, because the database has to
                    // exist before it can be connected to.
                    db.CreateExpressDataBaseConnection();
                    m_conn = db.ExpressDatabaseConnection;
                    m_cmd = db.ExpressDatabaseCommand;
                    m_connectionSetUp = true;
                    // The schema is created first. Then either seed data is loaded or the old
                    // compact database is imported, never both.
                    ExecuteSQLInStrings(DiverOffice.DB.Properties.Resources.SQL_DDL);
                    if (!DoesCEDatabaseExist())
                    {
                        // There is no SQL CE
                        ExecuteSQLInStrings(DiverOffice.DB.Properties.Resources.SQL_DML);
                    }
                    else
                    {
                        // There is SQL CE DB from which try to import
                        if (!SSCEDataBaseMigrate())
                        {
                            DataCEDBException exception = new DataCEDBException();
                            exception.OtherException = true;
                            throw exception;
                        }
                    }
                }
                else
                {
                    //data base already set
                    db.CreateExpressDataBaseConnection();
                    m_conn = db.ExpressDatabaseConnection;
                    m_cmd = db.ExpressDatabaseCommand;
                    m_connectionSetUp = true;
                }

                string patchSQL;
                // Patches are applied one at a time until IsPatchNeeded reports none left. Any
                // patch marks the instance as upgraded.
                while (db.IsPatchNeeded(out patchSQL))
                {
                    ExecuteSQLInStrings(patchSQL);
                    m_upgradedDatabase = true;
                }
                // This is set only after every step succeeded. The finally block relies on it to
                // remove a half-built database.
                setUpCorrectly = true;
            }
			catch (DataDBConnectionException ex)
			{
				throw ex;
			}
			catch (DataDBAttachException ex)
			{
				throw ex;
			}
			catch (SqlException ex)
			{
				// While m_connectionSetUp is still false, ShowErrors always throws, so
				// construction fails with a DataDBException.
				ShowErrors(ex);
			}
			catch (DataCEDBException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				try
				{
					if (!setUpCorrectly)
					{
						// Only a database created during this call is deleted on failure. An
						// attached or existing one is left alone.
						if (dbCreated)
						{
							db.DeleteExpressDB();
						}
					}
				}
				catch (Exception ex)
				{
					throw ex;
				}
			}
		}

		 
        /// <summary>
        /// The first call decides which constructor builds the shared instance. Later calls return
        /// that instance and ignore the connection string.
        /// </summary>
        public static DataDB GetInstance(string dbConnectionString)
        {
            if (dataDB == null)
                dataDB = new DataDB(dbConnectionString);
            return dataDB;
        }

		/// <summary>
		/// Get instance
		/// </summary>
		/// <returns></returns>
		public static DataDB GetInstance()
		{
			if (dataDB == null)
				dataDB = new DataDB();
			return dataDB;
		}

        public void RunIsMigratingDB()
        {
            if (IsMigratingDB != null)
            {
                IsMigratingDB();
            }
        }

		/// <summary>
		/// Migrate SQL CE DiverOffice database to SQLSrv Express
		/// </summary>
		/// <returns></returns>
		private bool SSCEDataBaseMigrate()
		{
			bool success = true;
			// Tables are imported one at a time in this order. A failure stops the import and
			// reports the table it was on.
			string[] tableNames = { "verticalreferencedatum", "altitudeunits", "lengthunits", "temperatureunits",
				"pressureunits", "conductivityunits", "language", "flowmanunits", "projects", "application",
				"locations", "manualmeasurements", "loggertypes", "loggers", "compensationstatuses", "dataseries",
				"parametertypes", "parameters", "parametersplotsettings", "samplingmethods" };
			Assembly sqlCeCommands = null;
			DataCEDBException exception = new DataCEDBException(); ;
			try
			{
				sqlCeCommands = Assembly.Load("Telnetia.DiverOffice.SqlCeCommands");
			}
			catch (System.IO.FileNotFoundException e)
			{
				success = false;
				exception = new DataCEDBException(String.Empty, e.InnerException);
				exception.MissDLL = true;
				throw exception;
			}
            // Subscribers are told that migration has started only once the helper assembly is
            // known to load.
            RunIsMigratingDB();


            Type objType = null;
			object progClass = new object();
			try
			{
				objType = sqlCeCommands.GetType("Telnetia.DiverOffice.SqlCeCommands.SSCEDatabase");//class
				progClass = Activator.CreateInstance(objType);//object
				MethodInfo createConnection = objType.GetMethod("CreateConnection");
				object[] paramsConn = { m_fullDBFileName };
				success = (bool)createConnection.Invoke(progClass, paramsConn);
			}
			catch (Exception e)
			{
				// Invoke wraps exceptions in a TargetInvocationException, so the real cause is in
				// InnerException. FileNotFoundException there means the compact engine itself is
				// missing.
				if (e.InnerException is System.IO.FileNotFoundException)
				{
					exception = new DataCEDBException(String.Empty, e.InnerException);
					exception.MissSQLCE = true;
					throw exception;
				}
				else
				{
					success = false;
					exception = new DataCEDBException(String.Empty, e.InnerException);
					exception.ExceptionOfConnectDB = true;
					throw exception;
				}
			}

			string tableName = String.Empty;
			try
			{
				object[] paramsTable = new object[1];
				MethodInfo getTable = objType.GetMethod("GetTable");
				int length = tableNames.Length;
				ExpressDatabase db = ExpressDatabase.GetInstance();
				for (int i = 0; i < length; i++)
				{
					tableName = tableNames[i];
					paramsTable[0] = tableNames[i];
					// The reader from the helper is handed straight to ImportDataTable for the
					// table of the same name.
					IDataReader dr = (IDataReader)getTable.Invoke(progClass, paramsTable);
					db.ImportDataTable(dr, tableNames[i]);
				}
			}
			catch (Exception e)
			{
				success = false;
				exception = new DataCEDBException(String.Empty, e.InnerException);
				exception.ExceptionOfImportingTable = true;
				exception.TableName = tableName;
				throw exception;
			}
			return success;
		}

		/// <summary>
		/// Gets the sql connection.
		/// </summary>
		/// <value>The conn.</value>
		private SqlConnection Conn
		{
			get
			{
				return m_conn;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [upgraded database].
		/// </summary>
		/// <value><c>true</c> if [upgraded database]; otherwise, <c>false</c>.</value>
		public bool UpgradedDatabase
		{
            get { return m_upgradedDatabase; }
			set { m_upgradedDatabase = value; }
		}
		/// <summary>
		/// Gets the DB path.
		/// </summary>
		/// <returns></returns>
		public string GetDBPath()
		{
            return "";
		}

		/// <summary>
		/// Begins the transaction.
		/// </summary>
		public void BeginTransaction()
		{
			try
			{
				// The transaction is attached to the shared command, so every later statement made
				// through this instance joins it until it is committed or rolled back.
				m_transaction = m_conn.BeginTransaction();
				m_cmd.Transaction = m_transaction;
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
			catch (Exception ex)
			{
				DataDBException dbException = new DataDBException(ex.ToString());
				throw dbException;
			}
		}

		/// <summary>
		/// Commit the transaction.
		/// </summary>
		public void Commit()
		{
			try
			{
				// m_transaction and the command's Transaction are left set after commit.
				// BeginTransaction replaces them.
				m_transaction.Commit();
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
			catch (Exception ex)
			{
				DataDBException dbException = new DataDBException(ex.ToString());
				throw dbException;
			}
		}

		/// <summary>
		/// Rollback the transaction.
		/// </summary>
		public void RollBack()
		{
			try
			{
				m_transaction.Rollback();
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
			catch (Exception ex)
			{
				DataDBException dbException = new DataDBException(ex.ToString());
				throw dbException;
			}
		}

		private int GetNewIdentity()
		{
			int newId;
			SqlDataReader sqlReader = null;

			newId = -1;

			//Get new id..
			m_cmd.Parameters.Clear();
			// @@IDENTITY is the last identity created on this connection in any scope, returned as
			// a decimal. It stays -1 if nothing is read.
			m_cmd.CommandText = "SELECT @@IDENTITY";
            sqlReader = m_cmd.ExecuteReader();
            try
            {
                while (sqlReader.Read())
                {
                    newId = (int)sqlReader.GetDecimal(0);
                }
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            finally
            {
                if (sqlReader != null)
                {
                    sqlReader.Close();
                }
            }

			return newId;
		}

		/// <summary>
		/// An existing file is migrated only if it is recognised as a 3.1 compact database.
		/// </summary>
		private bool DoesCEDatabaseExist()
		{
            if (System.IO.File.Exists(m_fullDBFileName) == false)
                return false;

            return SSCEDataDB.Is31Database(m_fullDBFileName);
		}

        /// <summary>
		/// Verifies if DB is almost full
		/// if so returns true
		/// </summary>
		/// <returns></returns>
		public bool isDBAlmostFull()
		{
			// DHO databases are never reported as full.
			if (ExpressDatabase.DOVersion == ExpressDatabase.DO_VERSION.DHO)
				return false;

			double Per = 0;
			string sql;
			SqlDataReader sqldr = null;

			m_cmd.Parameters.Clear();

			sql = "EXEC sp_spaceused";
			m_cmd.CommandText = sql;
			// get the current DB size so far
			sqldr = m_cmd.ExecuteReader();
			sqldr.Read();
			// sp_spaceused returns database_size as text, for example "12.50 MB". Everything from
			// the first space on is cut off.
			string strSize = (string)sqldr["database_size"];
			strSize = strSize.Remove(strSize.IndexOf(' '));

			int indexOfDot = -1;
			indexOfDot = strSize.IndexOf('.');
			// Only the integer part is kept, whichever decimal separator the server used. For
			// example "12.50" becomes "12" and "12,50" becomes "12". If the text has neither '.'
			// nor ',', IndexOf returns -1 and Remove throws.
			if (indexOfDot != -1)
			{
				strSize = strSize.Remove(indexOfDot);
			}
			else
			{
				strSize = strSize.Remove(strSize.IndexOf(','));
			}


			double Mb = double.Parse(strSize);
			sqldr.Close();
			m_cmd.Parameters.Clear();



			// The integer size is compared against GetDBMaxSize, taken to be in the same unit. For
			// example, 12 MB against a 4096 maximum gives 12*100/4096 = 0.29 percent.
			Per = Mb * 100 / ExpressDatabase.GetDBMaxSize();
			Per = Math.Round(Per, 2);

			// At 90 percent or more the database counts as almost full. The Add methods only
			// refuse inserts above 95 percent.
			if (Per < 90)
			{
				return false;
			}
			else
			{
				return true;
			}

		}

		/// <summary>
		/// Verifies if DB is almost full
		/// if so returns true
		/// </summary>
		/// <param name="percentage"></param>
		/// <returns></returns>
		public bool isDBAlmostFull(out double percentage)
		{
			// For DHO the percentage is reported as 0, so the Add methods' 95 percent check never
			// triggers.
			if (ExpressDatabase.DOVersion == ExpressDatabase.DO_VERSION.DHO)
			{
				percentage = 0;
				return false;
			}

			string sql;
			SqlDataReader sqldr = null;

			m_cmd.Parameters.Clear();

			sql = "EXEC sp_spaceused";
			m_cmd.CommandText = sql;
			// get the current DB size so far
			sqldr = m_cmd.ExecuteReader();
			sqldr.Read();
			// Same parsing as the overload without a percentage. See that method for the format
			// and example numbers.
			string strSize = (string)sqldr["database_size"];
			strSize = strSize.Remove(strSize.IndexOf(' '));

			int indexOfDot = -1;
			indexOfDot = strSize.IndexOf('.');
			if (indexOfDot != -1)
			{
				strSize = strSize.Remove(indexOfDot);
			}
			else
			{
				strSize = strSize.Remove(strSize.IndexOf(','));
			}


			double Mb = double.Parse(strSize);
			sqldr.Close();
			m_cmd.Parameters.Clear();



			percentage = Mb * 100 / ExpressDatabase.GetDBMaxSize();
			percentage = Math.Round(percentage, 2);

			if (percentage < 90)
			{
				return false;
			}
			else
			{
				return true;
			}

		}

		private void Initialize()
		{
            string fullFileName = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase;
            m_fullAppPath = System.IO.Path.GetDirectoryName(fullFileName);
            // Get rid of prefix
            const string PREFIX = "file:\\";
            if (m_fullAppPath.Length >= PREFIX.Length)
            {
                if (m_fullAppPath.Substring(0, PREFIX.Length) == PREFIX)
                {
                    m_fullAppPath = m_fullAppPath.Substring(PREFIX.Length);
                }
            }

            // Get db file with extension
            m_fullDBFileName = ExpressDatabase.GetInstance().GetAppDBPath() + SCR_DB_FILENAME;
		}

		/// <summary>
		/// Function to display the error from SqlException
		/// </summary>
		/// <param name="ex"></param>
		public void ShowErrors(SqlException ex)
		{
			// if it was already set up correctly, means that something went wrong 
			// with the database connection (we disconnected the data base)
            if (m_connectionSetUp && !ExpressDatabase.GetInstance().DoesConnectionStillExits())
			{
                // Need to fire the lost connection event
                OnLostConnection(new EventArgs());
                // Don't show any error since we are handling it
                return;
			}

			StringBuilder errors = new StringBuilder();
			Exception innerEx = ex.InnerException;

			foreach (SqlError error in ex.Errors)
			{
				// Error numbers are shown in hexadecimal.
				errors.Append("\n Error Code: 0x" + error.Number.ToString("X"));
				errors.Append("\n Message   : " + error.Message);
				errors.Append("\n LineNumber: " + error.LineNumber);
				errors.Append("\n Source    : " + error.Source);
				errors.Append("\n Procedure : " + error.Procedure);
			}
			
			// Every other case ends in a throw, so callers' code after ShowErrors runs only on a
			// lost connection.
			throw new DataDBException(errors.ToString(), ex);
		}

		protected void OnLostConnection(EventArgs e)
		{
			if (LostConnection != null)
			{
				LostConnection(this, e);
			}
		}

		/// <summary>
		/// Close the Express connection
		/// </summary>
		public void CloseExpressConnection()
		{
			//Only close if the connection was previously set-up
			try
			{
				// Before the connection has been set up, nothing is closed.
				if (m_connectionSetUp == true)
					ExpressDatabase.GetInstance().CloseConnection();
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
		}


		/// <summary>
		/// Close the Ce connection
		/// </summary>
		public void CloseCeConnection()
		{
        }

		/// <summary>
		/// Connect to SqlCe database
		/// </summary>
		/// <param name="databaseFilepath"></param>
		public void ConnectToSqlCeDatabase(String databaseFilepath)
		{
		}

		/// <summary>
		/// Executes command in a string.
		/// </summary>
		private void ExecuteSQLInStrings(string sqlStrings)
		{
			m_cmd.CommandText = "";
			string line;
			string paddedLine;
			int lineEnd;


			string lineBreak = "\r\n";
			int lineBreakLength = lineBreak.Length;

			try
			{
				while (sqlStrings.Length > 0)
				{
					lineEnd = sqlStrings.IndexOf(lineBreak);
					// Every line, the last one included, must end in "\r\n". If it is missing,
					// IndexOf returns -1, Substring throws, and the catch below rethrows it as a
					// DataDBException.
					line = sqlStrings.Substring(0, lineEnd);
					// Padding to 15 characters lets the prefix tests below take up to 15
					// characters without throwing on short lines such as "GO".
					paddedLine = line.PadRight(15, ' ');

					if (line.Length != 0)
					{
						if ((paddedLine.Substring(0, 2) != "/*") && (paddedLine.Substring(0, 3).ToUpper() != "USE") &&
							(paddedLine.Substring(0, 2).ToUpper() != "GO") && (paddedLine.Substring(0, 3).ToUpper() != "SET") &&
							(paddedLine.Substring(0, 15).ToUpper() != "CREATE DATABASE"))
						{
							// Lines are appended with no separator between them. A statement
							// spread over several lines needs leading or trailing whitespace on
							// each part so tokens do not run together.
							m_cmd.CommandText += line;
						}
					}


					// A batch only runs when a line equal to "GO" is reached. Text after the last
					// GO is collected but never executed, so every script must end each batch with
					// GO.
					if (line.ToUpper() == "GO")
					{
						if (m_cmd.CommandText.Length != 0)
						{
							m_cmd.ExecuteNonQuery();
							m_cmd.CommandText = "";
						}
					}
					// Skip past the consumed line and its "\r\n". When the script is used up the
					// loop ends.
					sqlStrings = sqlStrings.Substring(lineEnd + lineBreakLength);
				}
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
			catch (Exception ex)
			{
				DataDBException dbException = new DataDBException(ex.ToString());
				throw dbException;
			}
		}

		/// <summary>
		/// Compact the data base
		/// </summary>
		public void CompactDB()
		{
			
		}

		/// <summary>
		/// COMMON	|  Gets the Production data corresponding to the location ID given
		/// </summary>
		/// <param name="locationID"></param>
		/// <param name="dataTable"></param>
		/// <returns></returns>
		public bool GetProductionData(int locationID, DataTable dataTable)
		{
			bool returnValue = false;

			try
			{
				m_cmd.Parameters.Clear();

				m_cmd.CommandText = @"SELECT date_time, value, volumePerTime_unit_id, production_data_id FROM ProductionData where location_id="
					+ locationID + " order by date_time";
				SqlDataAdapter adapter = new SqlDataAdapter(m_cmd);

				// The table is emptied first, so on success it holds only this location's rows,
				// ordered by time.
				dataTable.Clear();
				adapter.Fill(dataTable);
				returnValue = true;
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
			return returnValue;
		}

		/// <summary>
		/// COMMON	|  Enables you to add a single production data value for the specific location.
		/// <para>
		///	If a value exists for the specific location code and date/time, an error is returned.
		/// </para>
		/// </summary>
		/// <param name="locationID">the PK from the location table.</param>	
		/// <param name="value">The value to be added.</param>
		/// <param name="dateTime">The datetime at which the sample was taken.</param>
		/// <param name="unitID"></param>
		/// <returns></returns>
		public bool AddProductionData(int locationID, decimal value, DateTime dateTime, int unitID)
		{
			try
			{
				// first check if the data is full
				double per;
				isDBAlmostFull(out per);
				// DataBaseFullDBException is not a SqlException, so it passes the catch below and
				// reaches the caller. No row is written.
				if (per > 95) throw new DataBaseFullDBException();

				m_cmd.Parameters.Clear();
				m_cmd.CommandText = @"INSERT ProductionData(location_id, value, date_time, volumePerTime_unit_id) ";
				m_cmd.CommandText += @" VALUES(@location_id, @value, @date_time, @volumePerTime_unit_id)";

				//Need to set-up the parameters, otherwise we get a System.InvalidCastException
				m_cmd.Parameters.Add(new SqlParameter("@location_id", SqlDbType.Int));
				m_cmd.Parameters.Add(new SqlParameter("@value", SqlDbType.Decimal));
				// Prepare needs Precision and Scale on decimal parameters. 11,4 allows up to 7
				// digits before the point and 4 after.
				m_cmd.Parameters["@value"].Precision = 11;
				m_cmd.Parameters["@value"].Scale = 4;
				m_cmd.Parameters.Add(new SqlParameter("@date_time", SqlDbType.DateTime));
				m_cmd.Parameters.Add(new SqlParameter("@volumePerTime_unit_id", SqlDbType.Int));
				// All parameters must be declared with their types before Prepare, and values are
				// assigned only afterwards.
				m_cmd.Prepare();

				m_cmd.Parameters["@location_id"].Value = locationID;
				m_cmd.Parameters["@value"].Value = value;
				m_cmd.Parameters["@date_time"].Value = dateTime;
				m_cmd.Parameters["@volumePerTime_unit_id"].Value = unitID;
				m_cmd.ExecuteNonQuery();

				m_cmd.Parameters.Clear();
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
			// True is returned even if ShowErrors returned early after a lost connection. In that
			// case the insert did not happen.
			return true;
		}

		/// <summary>
		/// COMMON	|  Enables you to update a production data value for the specific location.
		/// <para>
		///	If a value exists for the specific location code and date/time, ti is updated.
		///	Otherwise nothing happens.
		/// </para>
		/// </summary>
		/// <param name="ID">>the PK from the production_data.</param>	
		/// <param name="value">The value to be updated.</param>
		/// <param name="datetime">The datetime to be updated.</param>
		/// <param name="unitID">The unit id</param>
		/// <returns></returns>
		public bool UpdateProductionData(int ID, decimal value, DateTime datetime, int unitID)
		{
			try
			{
				m_cmd.Parameters.Clear();

				// Updating by primary key changes at most one row. An unknown ID changes nothing
				// and still returns true.
				m_cmd.CommandText = @"update ProductionData set value=@value, date_time= @date_time, volumePerTime_unit_id=@unit_id where production_data_id=@id";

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
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}

			return true;
		}


		/// <summary>
		/// COMMON	|  Enables you to delete a production data value.
		/// </summary>
		/// <param name="ProdDataID">the PK from the production_data.</param>
		/// <returns></returns>
		public bool DeleteProductionData(int ProdDataID)
		{
			try
			{
				m_cmd.Parameters.Clear();
				// A missing ID deletes nothing and still returns true.
				m_cmd.CommandText = "DELETE FROM ProductionData WHERE production_data_id=" + ProdDataID.ToString();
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
		/// COMMON	|  Enables you to check if exists a production data for that locarion code and that date
		///		
		/// <para>
		///	If a value exists for the specific location code and date/time, return the PK.
		///	Otherwise return -1.
		/// </para>
		/// </summary>
		/// <param name="dateTime">The datetime of the production data.</param>
		/// <param name="locationID">the PK from the location table.</param>
		/// <returns></returns>
		public int ExistsProductionData(DateTime dateTime, int locationID)
		{
			SqlDataReader sqlReader = null;
			int sampleID = -1;

			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = @"SELECT production_data_id FROM ProductionData WHERE location_id = @location_id and date_time = @date_time";

				m_cmd.Parameters.Add(new SqlParameter("@location_id", SqlDbType.Int));
				m_cmd.Parameters.Add(new SqlParameter("@date_time", SqlDbType.DateTime));
				m_cmd.Prepare();

				m_cmd.Parameters["@location_id"].Value = locationID;
				m_cmd.Parameters["@date_time"].Value = dateTime;

				sqlReader = m_cmd.ExecuteReader();

				while (sqlReader.Read())
				{
					// If several rows share the location and time, the last one read wins. With
					// none, -1 is returned.
					sampleID = sqlReader.GetInt32(0);
				}

				m_cmd.Parameters.Clear();
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
			finally
			{
				if (sqlReader != null)
					sqlReader.Close();
			}
			return sampleID;
		}


		/// <summary>
		/// COMMON	|  Enables you to get the precipitation data corresponding to the location ID given
		/// </summary>
		/// <param name="locationID"></param>
		/// <param name="dataTable"></param>
		/// <returns></returns>
		public bool GetPrecipitation(int locationID, DataTable dataTable)
		{
			bool returnValue = false;

			try
			{
				m_cmd.Parameters.Clear();

				m_cmd.CommandText = @"SELECT date_time, value, volumePerTime_unit_id, precipitation_id FROM Precipitation where location_id="
					+ locationID + " order by date_time";

				SqlDataAdapter adapter = new SqlDataAdapter(m_cmd);

				// The table is emptied first, so on success it holds only this location's rows,
				// ordered by time.
				dataTable.Clear();
				adapter.Fill(dataTable);
				returnValue = true;
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
			return returnValue;
		}

		/// <summary>
		/// COMMON	|  Enables you to add a single precipitation data value for the specific location.
		/// <para>
		///	If a value exists for the specific location code and date/time, an error is returned.
		/// </para>
		/// </summary>
		/// <param name="locationID">the PK from the location table.</param>	
		/// <param name="value">The value to be added.</param>
		/// <param name="dateTime">The datetime at which the sample was taken.</param>
		/// <param name="unitID"></param>
		/// <returns></returns>
		public bool AddPrecipitation(int locationID, decimal value, DateTime dateTime, int unitID)
		{
			try
			{
				// first check if the data is full
				double per;
				isDBAlmostFull(out per);
				// DataBaseFullDBException is not a SqlException, so it passes the catch below and
				// reaches the caller. No row is written.
				if (per > 95) throw new DataBaseFullDBException();

				m_cmd.Parameters.Clear();
				m_cmd.CommandText = @"INSERT Precipitation(location_id, value, date_time, volumePerTime_unit_id) ";
				m_cmd.CommandText += @" VALUES(@location_id, @value, @date_time, @volumePerTime_unit_id)";

				//Need to set-up the parameters, otherwise we get a System.InvalidCastException
				m_cmd.Parameters.Add(new SqlParameter("@location_id", SqlDbType.Int));
				m_cmd.Parameters.Add(new SqlParameter("@value", SqlDbType.Decimal));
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
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
			return true;
		}


		/// <summary>
		/// COMMON	|  Enables you to update a precipitation data value for the specific location.
		/// <para>
		///	If a value exists for the specific location code and date/time, ti is updated.
		///	Otherwise nothing happens.
		/// </para>
		/// </summary>
		/// <param name="ID">>the PK from the precipitation.</param>	
		/// <param name="value">The value to be updated.</param>
		/// <param name="datetime">The datetime to be updated.</param>
		/// <param name="unitID">The unit id</param>
		/// <returns></returns>
		public bool UpdatePrecipitation(int ID, decimal value, DateTime datetime, int unitID)
		{
			try
			{
				m_cmd.Parameters.Clear();

				// Updating by primary key changes at most one row. An unknown ID changes nothing
				// and still returns true.
				m_cmd.CommandText = @"update Precipitation set value=@value, date_time= @date_time, volumePerTime_unit_id=@unit_id where precipitation_id=@id";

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
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}

			return true;
		}


		/// <summary>
		/// COMMON	|  Enables you to delete a precipitation data value.
		/// </summary>
		/// <param name="PrecipitationID">the PK from the precipitation table.</param>
		/// <returns></returns>
		public bool DeletePrecipitation(int PrecipitationID)
		{
			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "DELETE FROM Precipitation WHERE precipitation_id=" + PrecipitationID.ToString();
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
		/// COMMON	|  Enables you to check if exists a precipitation for that locarion code and that date
		///		
		/// <para>
		///	If a value exists for the specific location code and date/time, return the PK.
		///	Otherwise return -1.
		/// </para>
		/// </summary>
		/// <param name="dateTime">The datetime of the precipitation.</param>
		/// <param name="locationID">the PK from the location table.</param>
		/// <returns></returns>
		public int ExistsPrecipitation(DateTime dateTime, int locationID)
		{
			SqlDataReader sqlReader = null;
			int sampleID = -1;

			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = @"SELECT precipitation_id FROM Precipitation WHERE location_id = @location_id and date_time = @date_time";

				m_cmd.Parameters.Add(new SqlParameter("@location_id", SqlDbType.Int));
				m_cmd.Parameters.Add(new SqlParameter("@date_time", SqlDbType.DateTime));
				m_cmd.Prepare();

				m_cmd.Parameters["@location_id"].Value = locationID;
				m_cmd.Parameters["@date_time"].Value = dateTime;

				sqlReader = m_cmd.ExecuteReader();

				while (sqlReader.Read())
				{
					// If several rows share the location and time, the last one read wins. With
					// none, -1 is returned.
					sampleID = sqlReader.GetInt32(0);
				}

				m_cmd.Parameters.Clear();
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
			finally
			{
				if (sqlReader != null)
					sqlReader.Close();
			}
			return sampleID;
		}

		/// <summary>
		/// COMMON	|  Enables you to get the evaporation data corresponding to the location ID given
		/// </summary>
		/// <param name="locationID"></param>
		/// <param name="dataTable"></param>
		/// <returns></returns>
		public bool GetEvaporation(int locationID, DataTable dataTable)
		{
			bool returnValue = false;

			try
			{
				m_cmd.Parameters.Clear();

				m_cmd.CommandText = @"SELECT date_time, value, volumePerTime_unit_id, evaporation_id FROM Evaporation where location_id="
					+ locationID + " order by date_time";

				SqlDataAdapter adapter = new SqlDataAdapter(m_cmd);

				// The table is emptied first, so on success it holds only this location's rows,
				// ordered by time.
				dataTable.Clear();
				adapter.Fill(dataTable);
				returnValue = true;
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
			return returnValue;
		}

		/// <summary>
		/// COMMON	|  Enables you to add a single evaporation data value for the specific location.
		/// <para>
		///	If a value exists for the specific location code and date/time, an error is returned.
		/// </para>
		/// </summary>
		/// <param name="locationID">the PK from the location table.</param>	
		/// <param name="value">The value to be added.</param>
		/// <param name="dateTime">The datetime at which the sample was taken.</param>
		/// <param name="unitID"></param>
		/// <returns></returns>
		public bool AddEvaporation(int locationID, decimal value, DateTime dateTime, int unitID)
		{
			try
			{
				// first check if the data is full
				double per;
				isDBAlmostFull(out per);
				// DataBaseFullDBException is not a SqlException, so it passes the catch below and
				// reaches the caller. No row is written.
				if (per > 95) throw new DataBaseFullDBException();

				m_cmd.Parameters.Clear();
				m_cmd.CommandText = @"INSERT Evaporation(location_id, value, date_time, volumePerTime_unit_id) ";
				m_cmd.CommandText += @" VALUES(@location_id, @value, @date_time, @volumePerTime_unit_id)";

				//Need to set-up the parameters, otherwise we get a System.InvalidCastException
				m_cmd.Parameters.Add(new SqlParameter("@location_id", SqlDbType.Int));
				m_cmd.Parameters.Add(new SqlParameter("@value", SqlDbType.Decimal));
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
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
			return true;
		}


		/// <summary>
		/// COMMON	|  Enables you to update a evaporation data value for the specific location.
		/// <para>
		///	If a value exists for the specific location code and date/time, ti is updated.
		///	Otherwise nothing happens.
		/// </para>
		/// </summary>
		/// <param name="ID">>the PK from the evaporation.</param>	
		/// <param name="value">The value to be updated.</param>
		/// <param name="datetime">The datetime to be updated.</param>
		/// <param name="unitID">The unit id</param>
		/// <returns></returns>
		public bool UpdateEvaporation(int ID, decimal value, DateTime datetime, int unitID)
		{
			try
			{
				m_cmd.Parameters.Clear();

				// Updating by primary key changes at most one row. An unknown ID changes nothing
				// and still returns true.
				m_cmd.CommandText = @"update Evaporation set value=@value, date_time= @date_time, volumePerTime_unit_id=@unit_id where evaporation_id=@id";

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
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}

			return true;
		}


		/// <summary>
		/// COMMON	|  Enables you to delete a evaporation data value.
		/// </summary>
		/// <param name="EvaporationID">the PK from the evaporation table.</param>
		/// <returns></returns>
		public bool DeleteEvaporation(int EvaporationID)
		{
			try
			{
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "DELETE FROM Evaporation WHERE evaporation_id=" + EvaporationID.ToString();
				m_cmd.ExecuteNonQuery();

				m_cmd.Parameters.Clear();
			}
			catch (SqlException ex)
			{
				ShowErrors(ex);
			}
			return true;
		}
    }
}
