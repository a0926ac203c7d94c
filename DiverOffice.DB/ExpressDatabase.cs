using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;

namespace DiverOffice.DB
{
    /// <summary>
    /// We can not connect to instance (instance ms how)? if sql server does not existsm 
    /// you can install a trial version and then you can connect to the instance(same instance)
    /// and to the new db (same db) in the moment you install the sql server follow these steps:
    ///
    ///    In the Server Reinstall wizard, make note of the original settings and click Next on the 
    ///      Welcome page. 
    ///    On the Installed components page, inspect the tree list of installed components on the 
    ///      server. Ensure the check boxes beside the instance name and all the tools you need are 
    ///      selected. Click Next to continue. 
    ///    On the Instance Name page, type the original instance of the installation. This ensures the 
    ///      new server shares the same instance as the installation it replaces. Click Next to continue. 
    ///    Finish the wizard. 
    /// </summary>
    public class ExpressDatabase: IDisposable 
    {

        /// <summary>
        /// Named instance and database expected on the local machine. The connection strings and
        /// DDL below are built from these names.
        /// </summary>
        private const string INSTANCENAME = "DIVEROFFICE";
        private const string DATABASENAME = "DIVEROFFICE";
        private const string LOGDATABASENAME = "DIVEROFFICELOG";
        /// <summary>
        /// Maximum data file size in MB, used in CREATE DATABASE. Free editions get 2032 MB; every
        /// other edition gets 4096 MB.
        /// </summary>
        private const double DBMAXSIZE_NETWORK = 4096.0; // 4gb
        private const double DBMAXSIZE_FREE = 2032.0;

        /// <summary>
        /// Diveroffice connection string
        /// </summary>
        private string m_connString = string.Empty;

        /// <summary>
        /// Master connection string
        /// </summary>
        private string m_connStringMaster = string.Empty;

        private string m_fullExpressDBFileName = string.Empty;
        private string m_fullExpressDBLogFileName = string.Empty;
        private string m_connStringMasterShortTimeOut = string.Empty;

        /// <summary>
        /// Static, so it applies to every instance. It must be set before GetInstance() runs,
        /// because the connection strings are built in the constructor from its value.
        /// </summary>
        private static DO_VERSION DOversion = DO_VERSION.Free;
 
        [DllImport("kernel32.dll")]
        private static extern uint QueryDosDevice(string lpDeviceName, StringBuilder lpTargetPath, int ucchMax);


        public enum DO_VERSION
        {
            Free = 0,
            Network = 1,
            DHO = 2,
            Plus = 3
        }

        private static ExpressDatabase m_expressDatabase = null;

        private SqlConnection conn;
        private SqlCommand cmd;

        /// <summary>
        /// CONSTRUCTOR
        /// </summary>
        protected ExpressDatabase()
        {
            //Create the string and insert it into the member variable
            // Where the machine-wide folder can't be made or secured (Mono on Linux), the strings
            // stay empty and DoesDiverOfficeInstanceOk answers "no server".
            try { AssemblyPreDefinedConnectionString(); }
            catch (Exception ex) when (ex is PlatformNotSupportedException || ex is UnauthorizedAccessException || ex is IOException) { }
        }

        /// <summary>
        /// CONSTRUCTOR
        /// </summary>
        /// <param name="connStr">Express database connection string</param>
        protected ExpressDatabase(string connStr)
        {
            // With an explicit connection string, this opens a connection right away. The master
            // strings stay empty, so master-based methods will fail for this instance.
            m_connString = connStr;
            CreateExpressDataBaseConnection();
        }

        public static void DisposeInstanceIfExists()
        {
            if (m_expressDatabase != null)
            {
                m_expressDatabase.Dispose();
                m_expressDatabase = null;
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Dispose never throws. It also clears the static instance so GetInstance builds a new
            // one.
            try
            {
                CloseConnection();
            }
            catch (Exception)
            {
            }
            finally
            {
                conn = null;
                m_expressDatabase = null;
            }
        }

        /// <summary>
        /// Gets the base instance which in this case will be ExpressDatabase. Creates a base instance with 
        /// m_connString 
        /// </summary>
        public static ExpressDatabase GetInstance()
        {
            if (m_expressDatabase == null)
                m_expressDatabase = new ExpressDatabase();
            return m_expressDatabase;
        }

        /// <summary>
        /// Gets the base instance which in this case will be ExpressDatabase.
        /// </summary>
        /// <param name="connStr">Connection string</param>
        public static ExpressDatabase GetInstance(string connStr)
        {
            // If an instance already exists, connStr is ignored.
            if (m_expressDatabase == null)
                m_expressDatabase = new ExpressDatabase(connStr);
            return m_expressDatabase;
        }

        /// <summary>
        /// Created in case that the APP want to ignore the serveradministrator.default.config
        /// file
        /// </summary>
        public void AssemblyPreDefinedConnectionString()
        {
            string machineName = System.Environment.MachineName;
            string appDBPath = GetAppDBPath();
                                                       
            if (!Directory.Exists(appDBPath))
                CreateApplicationFolder(appDBPath);
            
            m_fullExpressDBFileName = appDBPath + "\\" + DATABASENAME + ".mdf";
            m_fullExpressDBLogFileName = appDBPath + "\\" + LOGDATABASENAME + ".ldf";
             
            m_connString = GetServerData("ConnectionStringDatabase");
            if (m_connString == string.Empty  || DOVersion == DO_VERSION.Free)
                m_connString = "Server=" + machineName + "\\" + INSTANCENAME
                    + ";Integrated security=SSPI;database=" + DATABASENAME;

            m_connStringMaster = GetServerData("ConnectionStringMaster");
            if (m_connStringMaster == string.Empty || DOVersion == DO_VERSION.Free)
                m_connStringMaster = "Server=" + machineName + "\\" + INSTANCENAME +
                    ";Integrated security=SSPI;database=master";

            // The two-second timeout is for the availability probe, so a missing server doesn't
            // block startup for the full default timeout.
            m_connStringMasterShortTimeOut = m_connStringMaster + "; Connection Timeout=2";
        }

        private string GetAppPath()
        {
            string applicationPath;
            // CodeBase is a URI, so the "file:\" prefix is stripped after GetDirectoryName. Then
            // any drive substitution is resolved.
            applicationPath = Assembly.GetExecutingAssembly().GetName().CodeBase;
            string path = Path.GetDirectoryName(applicationPath);
            // get rid of file:\
            if (path.Length > 5 && path.Substring(0, 6) == "file:\\")
                path = path.Substring(6);
            path = DirectoryInspector(path);
            
            return path;
        }
        /// <summary>
        /// Gets the application data folder ( .. Documents and Settings/All Users/Aplication Data/Diveroffice)
        /// </summary>
        /// <returns></returns>
        public string GetAppDBPath()
        {
           // Uses the entry assembly's name, so the folder follows whichever executable hosts this
           // library.
           string appName =  Assembly.GetEntryAssembly().GetName().Name;
           string path = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + appName;
            
            if (!Directory.Exists(path))
                CreateApplicationFolder(path);
            
            return path;
        }

        /// <summary>
        /// Creates a new folder programatically
        /// </summary>
        /// <param name="ApplicationFolderPath">Path where to be created</param>
        private void CreateApplicationFolder(string ApplicationFolderPath)
        {
            // Grants built-in Users Modify rights on the folder's contents, so non-admin users can
            // write the database and log files.
            SecurityIdentifier identity =new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null) ;
            DirectoryInfo dInfo = Directory.CreateDirectory(ApplicationFolderPath);
            DirectorySecurity dSecurity = dInfo.GetAccessControl();
            FileSystemAccessRule fileAcRule = new FileSystemAccessRule(identity, FileSystemRights.Modify,
                                                        InheritanceFlags.ContainerInherit |
                                                        InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly,
                                                        AccessControlType.Allow);
            bool bAccesRuleAded;
            dSecurity.ModifyAccessRule(AccessControlModification.Add, fileAcRule, out bAccesRuleAded);
            dInfo.SetAccessControl(dSecurity);
        }

        /// <summary>
        /// When the virtualization is created a link to another partition is created in order
        /// to map the same directory in a different tree structure. So there is a need to check
        /// for these links in the path
        /// </summary>
        /// <param name="fullAppPath">Application path</param>
        /// <returns></returns>
        private string DirectoryInspector(string fullAppPath)
        {
            string resultPath = fullAppPath;

            // The root without its backslash, e.g. "C:\" becomes "C:", is the device name that
            // QueryDosDevice expects.
            string device = Path.GetPathRoot(fullAppPath).Replace("\\", "");
            StringBuilder stPath = new StringBuilder(250);
            QueryDosDevice(device, stPath, 250);

            // A "\??\" target means the drive is a substituted path. The real path is rebuilt by
            // dropping that 4-character prefix and appending the rest of the original path.
            if (stPath.ToString().IndexOf(@"\??\") > -1)
            {
                string mappedPath = stPath.ToString().Remove(0, 4);
                resultPath = Path.Combine(mappedPath, fullAppPath.Replace(Path.GetPathRoot(fullAppPath), ""));
            }

            return resultPath;
        }

        #region Property Code
        /// <summary>
        /// Gets or Sets value for the member variable.
        /// </summary>
        public static DO_VERSION DOVersion
        {
            get
            {
                return DOversion;
            }
            set
            {
                DOversion = value;
            }
        }

        /// <summary>
        /// Gets value for the member variable.
        /// </summary>
        public SqlConnection ExpressDatabaseConnection
        {
            get
            {
                return conn;
            }
        }

        /// <summary>
        /// Gets value for the member variable.
        /// </summary>
        public SqlCommand ExpressDatabaseCommand
        {
            get
            {
                return cmd;
            }
        }

        #endregion 

        /// <summary>
        /// Returns MB. Free gives 2032, every other edition gives 4096.
        /// </summary>
        public static double GetDBMaxSize()
        {
            double maxSize = DBMAXSIZE_FREE;
            if (DOversion != DO_VERSION.Free)
                maxSize = DBMAXSIZE_NETWORK;
            return maxSize;
        }
        #region SQL Express DB related code

        #region Create DIVEROFFICE sql server express database

        /// <summary>
        /// Creates a Sql server database instance
        /// </summary>
        public bool CreateExpressDiverOfficeDB()
        {
            bool OK = true;
            SqlConnection conn = new SqlConnection(m_connStringMaster);
            double maxSize = GetDBMaxSize();
            // Single quotes in file paths are doubled so the T-SQL string literal stays valid. The
            // log file is fixed at 5 MB initial size and 50 MB maximum.
            string strSQLQuery = "CREATE DATABASE " + DATABASENAME +
                                " ON PRIMARY (NAME = " + DATABASENAME + ", FILENAME = '" + m_fullExpressDBFileName.Replace("'", "''") +
                                "', SIZE = 10MB, MAXSIZE = " + maxSize + "MB, FILEGROWTH = 10%) LOG ON (NAME =" + LOGDATABASENAME +
                                ", FILENAME = '" + m_fullExpressDBLogFileName.Replace("'", "''") + "', SIZE = 5MB, MAXSIZE = 50MB, FILEGROWTH = 10%)";
                                                           
            try
            {                
                SqlCommand cmd = new SqlCommand(strSQLQuery, conn);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                OK = false;
                // Wrapping the error in DataDBConnectionException also writes the message to the
                // log file. So OK only ever comes back true; failure is reported by throwing.
                DataDBConnectionException dex = new DataDBConnectionException(ex.Message, ex);
                throw dex;
            }
            finally
            {
                if (conn.State == System.Data.ConnectionState.Open)
                    conn.Close();
            }
            return OK;
        }
        #endregion

        /// <summary>
        /// Removes the diveroffice express database instance
        /// </summary>
        /// <returns></returns>
        public bool DeleteExpressDB()
        {
            bool OK = true;
            SqlConnection conn = new SqlConnection(m_connStringMaster);

            // The instance connection to this database is closed first, so it does not hold the
            // database open while it is being dropped.
            if (this.conn != null && this.conn.State == ConnectionState.Open)
                this.conn.Close();

            // SINGLE_USER with ROLLBACK IMMEDIATE forces out other sessions, because DROP DATABASE
            // fails while connections are open.
            string strSQLSetSingleUserQuery = "ALTER DATABASE " + DATABASENAME + " SET SINGLE_USER WITH ROLLBACK IMMEDIATE";
            string strSQLDropDBQuery = "DROP DATABASE " + DATABASENAME;
            
            try
            {                
                SqlCommand cmd = new SqlCommand(strSQLSetSingleUserQuery, conn);
                conn.Open();
                cmd.ExecuteNonQuery();

                cmd.CommandText = strSQLDropDBQuery;
                cmd.ExecuteNonQuery();                
            }
            catch (SqlException ex)
            {
                OK = false;                
                throw ex;
            }
            finally
            {
                if(conn != null && conn.State == ConnectionState.Open)
                    conn.Close();
            }
            return OK;
        }

        /// <summary>
        ///  Determines whether there is a special instance existing or not.
        ///  This database is selected because is common to any version of SQL
        ///  ASUMES INTEGRATED SECURITY
        /// </summary>
        /// <returns>Whether the database exists or not</returns>
        public int ExistsDOExpressDatabase()
        {
            try
            {
                // DHO and network installs skip the lookup and report 1 (exists) without
                // contacting the server.
                string isNetwork = GetServerData("NetworkUser");
                if (DOVersion == DO_VERSION.DHO ||  isNetwork == "True")
                    return 1;

                String sqlCommand;

                // If a SqlException is thrown, this connection is not closed.
                SqlConnection sqlConnection = new SqlConnection(m_connStringMaster);
                sqlConnection.Open();

                sqlCommand = "select count(*) from sys.databases where [name]='DIVEROFFICE'";
                SqlCommand dbCommand = new SqlCommand(sqlCommand, sqlConnection);
                DataTable dbDataTable = new DataTable();
                // Returns the count of databases named DIVEROFFICE: 0 or 1, or -1 if the query
                // returned no rows.
                int existDatabase = -1;
                SqlDataAdapter dbDataAdapter = new SqlDataAdapter(dbCommand);
                dbDataTable.Clear();
                dbDataAdapter.Fill(dbDataTable);
                int dbCount = dbDataTable.Rows.Count;
                if (dbCount > 0)
                    existDatabase = int.Parse(dbDataTable.Rows[0][0].ToString());

                sqlConnection.Close();

                return existDatabase;
            }
            catch (SqlException ex)
            {
                DataDBConnectionException dex = new DataDBConnectionException(ex.Message, ex);
                throw dex;
            }

        }

        /// <summary>
        ///  Determines whether there is a special instance existing or not.
        ///  This database is selected because is common to any version of SQL
        /// </summary>
        /// <returns>Whether the database exists or not</returns>
        public int ExistsDHOExpressDatabase()
        {
            try
            {
                String sqlCommand;

                SqlConnection sqlConnection = new SqlConnection(m_connString);
                sqlConnection.Open();

                sqlCommand = "SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[Application]') AND type in (N'U')";
                SqlCommand versionCommand = new SqlCommand(sqlCommand, sqlConnection);

                DataTable appDataTable = new DataTable();
                int count = 0;
                SqlDataAdapter da = new SqlDataAdapter(versionCommand);
                appDataTable.Clear();
                da.Fill(appDataTable);
                count = appDataTable.Rows.Count;
                
                sqlConnection.Close();
                return count;
            }
            catch (SqlException ex)
            {
                DataDBConnectionException dex = new DataDBConnectionException(ex.Message, ex);
                throw dex;
            }

        }
        #endregion

        public bool CreateExpressDataBaseConnection()
        {
            //returns the result of the creation
            bool result = true;
            try
            {
                conn = new SqlConnection(m_connString);

                //Inserted for the problem with attaching de database (Can not open user default database. Login failed.)
                SqlConnection.ClearPool(conn);

                conn.Open();
                cmd = conn.CreateCommand(); 
            }
            catch (SqlException e)
            {
                result = false;
                DataDBConnectionException dex = new DataDBConnectionException(e.Message, e);
                throw dex;
            }
            return result;
        }

       
        /// <summary>
        /// Imports a datatable into a selected table.
        /// Note that this method does not obey trigger logic.
        /// 
        /// This method is used for the postdownload from the web service
        /// to the local db
        /// </summary>
        /// <param name="dataTable">Datatable to be imported</param>
        /// <param name="tableName">Table where the datatable will be imported</param>
        public void ImportDataTable(IDataReader dataTable, string tableName)
        {
            SqlBulkCopyOptions bulkCopyOptions = SqlBulkCopyOptions.KeepIdentity;

            using (SqlBulkCopy bulkData =
                new SqlBulkCopy(conn, bulkCopyOptions, null))
            {
                bulkData.BatchSize = 500;
                bulkData.NotifyAfter = 1000;
                bulkData.BulkCopyTimeout = 2147483647;
                bulkData.DestinationTableName = tableName;

                bulkData.WriteToServer(dataTable);
            }
        }        
        
        /// <summary>
        /// Determines if there is or not a SQL patch ready to be installed
        /// </summary>
        /// <param name="strSQLPatchFileName"></param>
        /// <returns></returns>
        public bool IsPatchNeeded(out string strSQLPatchFileName)
        {
            bool patchReady = false;
            SqlDataReader reader = null;

            string strDatabaseVersion = "";
            strSQLPatchFileName = "";

            try
            {
                cmd.Parameters.Clear();
                cmd.CommandText = "SELECT database_version  FROM Application WHERE application_id=1";
                reader = cmd.ExecuteReader();

                // If several rows come back, the last one read wins. No row leaves the version
                // empty, and no patch is reported.
                while (reader.Read())
                    strDatabaseVersion = reader.GetString(0).Trim();
                reader.Close();

                // 5.3 and any unknown version get no script, so they count as up to date.
                if (strDatabaseVersion == "1.0")
                {
                    strSQLPatchFileName = Properties.Resources.SQL_Patch2_0;
                    return true;
                }
                else if (strDatabaseVersion == "2.0")
                {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH_2_1;
                    return true;
                }
                else if (strDatabaseVersion == "2.1")
                {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH3_0;
                    return true;
                }
                else if (strDatabaseVersion == "3.0")
                {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH3_1;
                    return true;
                }
                else if (strDatabaseVersion == "3.1")
                {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH3_2;
                    return true;
                }
                else if (strDatabaseVersion == "3.2")
                {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH3_3;
                    return true;
                }
                else if (strDatabaseVersion == "3.3")
                {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH3_4;
                    return true;
                }
                else if (strDatabaseVersion == "3.4")
                {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH4_0;
                    return true;
                }
                else if (strDatabaseVersion == "4.0")
                {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH4_1;
                    return true;
                }
                else if (strDatabaseVersion == "4.1")
                {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH4_2;
                    return true;
                }
                else if(strDatabaseVersion=="4.2")
                {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH4_3;
                    return true;
                }
                else if (strDatabaseVersion == "4.3")
                {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH5_0;
                    return true;
                }
                else if (strDatabaseVersion == "5.0")
                {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH5_1;
                    return true;
                }
                else if (strDatabaseVersion == "5.1")
                {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH5_2;
                    return true;
                }
                else if (strDatabaseVersion == "5.2")
                {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH5_3;
                    return true;
                }
            }
            catch (SqlException ex)
            {
                throw ex;
            }
            return patchReady;
        }

        /// <summary>
        /// Closes the connection with expressdatabase
        /// </summary>
        public void CloseConnection()
        {
            // The command is disposed without a null check, so this relies on cmd having been set
            // whenever conn is set.
            if (conn != null)
            {
                if (conn.State == System.Data.ConnectionState.Open)
                {
                    conn.Close();
                    conn.Dispose();
                }
                cmd.Dispose();

                conn = null;
                cmd = null;
            }
        }

        /// <summary>
        /// Determines whether the sql server connection still exists
        /// </summary>
        /// <returns></returns>
        public bool DoesConnectionStillExits()
        {
            bool exists = true;
            if (conn != null)
            {
                if (conn.State == System.Data.ConnectionState.Broken ||
                    conn.State == System.Data.ConnectionState.Closed)
                    exists = false;
            }
            else
                exists = false;
            return exists;
        }
        
        /// <summary>
        /// Finds a value for an attribute in a configuration file
        /// </summary>
        /// <param name="attribute">Attribute to be searched</param>
        /// <returns>Value of the attribute</returns>
        private string GetServerData(string attribute)
        {
             try
             {
                 XmlDocument xmlDoc = new XmlDocument();
                 xmlDoc.XmlResolver = null;

                 string xmlConfigFile = GetAppPath() + "\\" + "DiverOffice.config";

                // The config file is read only for Network editions. For every other edition every
                // attribute comes back empty.
                if (!File.Exists(xmlConfigFile) || DOVersion != DO_VERSION.Network)
                     return string.Empty;

                 xmlDoc.Load(xmlConfigFile);
                 XmlElement xnl = (XmlElement)xmlDoc.DocumentElement.SelectSingleNode("DiverOfficeServerConfig");
                
                 return xnl.GetAttribute(attribute);
             }
             catch
             {
                 return "";
             }
         }

        /// <summary>
        /// This method tries to attach the file to the actual sql server
        /// </summary>
        /// <returns></returns>
        public bool AttachExistedDatabase()
        {
            bool OK = true;
            SqlConnection conn = new SqlConnection(m_connStringMaster);
            // Attaches only the .mdf file. The server is expected to find or rebuild the log from
            // the file's own metadata.
            string strSQLQuery = "CREATE DATABASE " + DATABASENAME + Environment.NewLine +
                " ON " +
                " PRIMARY (FILENAME = '" + m_fullExpressDBFileName.Replace("'", "''") + "')" + Environment.NewLine +
                " FOR ATTACH";
            try
            {
                SqlCommand cmd = new SqlCommand(strSQLQuery, conn);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                OK = false;
                DataDBAttachException adbex = new DataDBAttachException(ex.Message, ex);
                adbex.AttachingError = true;
                throw adbex;
            }
            finally
            {
                if (conn.State == System.Data.ConnectionState.Open)
                    conn.Close();
            }
            return OK;
        }

        /// <summary>
        /// @result = 0, no exists
        /// @result = 1, both exists
        /// @result = 2, DB doesn't exists
        /// @result = 3, BD log doesn't exits
        /// </summary>
        /// <param name="result">Result of the searching</param>
        /// <returns>Whether the operation has been succesful or not</returns>
        public bool DoesExistDetachedDatabase(out int result)
        {
            bool OK = true;
            SqlConnection conn = new SqlConnection(m_connStringMaster);
            SqlDataReader reader = null;
            result = 0;
            // xp_fileexist checks the paths as seen by the SQL Server service account, not the
            // user running the application.
            string strSQLQuery ="declare @i int" + Environment.NewLine +
                                "declare @j int" + Environment.NewLine +
                                "declare\t@DBFile varchar(1000)" + Environment.NewLine +
                                "select @DBFile ='" + m_fullExpressDBFileName.Replace("'", "''") + "'" + Environment.NewLine +
                                "declare\t@DBLogFile varchar(1000)" + Environment.NewLine + 
                                "select @DBLogFile ='" + m_fullExpressDBLogFileName.Replace("'", "''") + "'" + Environment.NewLine +
                                "exec master..xp_fileexist @DBFile, @i out" + Environment.NewLine +
                                "exec master..xp_fileexist @DBLogFile, @j out" + Environment.NewLine + 
                                "declare @result int" + Environment.NewLine +
                                "if @i = 1" + Environment.NewLine +
                                "if @j = 1" + Environment.NewLine +
                                "select @result=1" + Environment.NewLine +
                                "else" + Environment.NewLine +
                                "select @result=2" + Environment.NewLine +
                                "else" + Environment.NewLine +
                                "if @j=1" + Environment.NewLine +
                                "select @result=3" + Environment.NewLine +
                                "else" + Environment.NewLine +
                                "select @result=0" + Environment.NewLine +
                                "select @result";
            try
            {
                SqlCommand cmd = new SqlCommand(strSQLQuery, conn);
                conn.Open();
                // The reader and connection are not closed on this path.
                reader = cmd.ExecuteReader();

                while (reader.Read())
                    result = reader.GetInt32(0);
            }
            catch (SqlException ex)
            {
                OK = false;
                DataDBAttachException adbex = new DataDBAttachException(ex.Message, ex);
                adbex.CheckingFileDBError = true;
                throw adbex;
            }
            return OK;
        }

        /// <summary>
        /// Needed to know if the instance of diveroffice can be really obtained
        /// </summary>
        /// <returns></returns>
        public bool DoesDiverOfficeInstanceOk()
        {
            bool OK = false;
            try
            {
                SqlConnection sqlConnection = new SqlConnection(m_connStringMasterShortTimeOut);
                sqlConnection.Open();
                sqlConnection.Close();
                OK = true;
            }
            catch {}
            return OK;
        }
    }    
}
