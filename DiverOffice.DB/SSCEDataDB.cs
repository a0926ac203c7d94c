/*
 * Opens or creates the application's password-protected SQL Server Compact database and exposes
 * transaction control plus create, read, update and delete calls for production and precipitation
 * rows. GetInstance builds one shared instance. Its constructor resolves the folder, then either
 * copies an earlier database from a registry-named folder or builds a fresh one from embedded DDL
 * and DML scripts. It then upgrades an old file format if the header asks for it, opens the
 * connection and applies version patch scripts until none matches. Every data method reuses the
 * single connection and command held in m_conn and m_cmd. Any SqlCeException is turned into a
 * DataDBException by ShowErrors, which always throws.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Security.AccessControl;
using System.Text;

namespace DiverOffice.DB {
    public partial class SSCEDataDB : IDataDB {
        #region Fields

        /// <summary>
        /// Starts with a backslash so it can be appended directly to a folder path with no trailing
        /// separator, as in GetDBPath() + srcDBFileName.
        /// </summary>
        private const string srcDBFileName = "\\TELNETIA.sdf";
        /// <summary>
        /// Used in every connection and engine string built here, including the one that creates
        /// new files, so changing it would stop existing database files from opening.
        /// </summary>
        private const string DBPassword = "DB_PASSWORD_PLACEHOLDER";
        /// <summary>
        /// Passed as the Max Database Size connection setting, which SQL Server Compact reads in
        /// megabytes, when creating, upgrading or connecting.
        /// </summary>
        private const int MAXDBSIZE35 = 4064;
        private string fullDBFileName;
        /// <summary>
        /// Singleton instance created lazily by GetInstance.
        /// </summary>
        private static SSCEDataDB dataDB;
        /// <summary>
        /// The one connection shared by all data methods; CreateConnection replaces it, so
        /// references taken earlier may point at a closed connection.
        /// </summary>
        private SqlCeConnection m_conn;
        /// <summary>
        /// Shared command whose CommandText and Parameters each data method overwrites, so one call
        /// must finish before the next starts.
        /// </summary>
        private SqlCeCommand m_cmd;
        /// <summary>
        /// Set by BeginTransaction and used by Commit and RollBack, which therefore need
        /// BeginTransaction to have run first.
        /// </summary>
        private SqlCeTransaction transaction;
        /// <summary>
        /// Set to true in the constructor when at least one patch script ran during this start-up.
        /// </summary>
        private bool m_upgradedDatabase;

        #endregion Fields

        #region Events

        public event EventHandler LostConnection;

        #endregion Events

        #region Properties

        /// <summary>
        /// Reports whether the constructor applied patch scripts; callers may also reset it.
        /// </summary>
        public bool UpgradedDatabase { 
            get { return m_upgradedDatabase; } 
            set { m_upgradedDatabase = value; } 
        }

        /// <summary>
        /// Exposes the current shared connection; after CompactDB or ConnectToSqlCeDatabase it is a
        /// new object.
        /// </summary>
        public SqlCeConnection SqlCeConnection { get { return m_conn; } }

        /// <summary>
        /// Returns the entry assembly's folder under the all-users application data folder,
        /// creating it on first use. Access rules are added only when the folder is created; an
        /// existing folder is returned unchanged.
        /// </summary>
        public static string CommonProductDataPath {
            get {
                // Get the name of the assembly
                string entryAssemblyName = System.Reflection.Assembly.GetEntryAssembly().GetName().Name;

                // Get the folder to use to store folder shared by all users
                string commonApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

                // Combine the path with the folder assembly name
                string localAppSharedFolder = commonApplicationData + @"\" + entryAssemblyName;

                // If the folder doesn't exist, create it
                if (!Directory.Exists(localAppSharedFolder))
                {
                    DirectoryInfo di = Directory.CreateDirectory(localAppSharedFolder);

                    // Directory needs to be "Users"d to enable Guest access to the
                    // create shared DB if not already available
                    System.Security.Principal.SecurityIdentifier sec = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.BuiltinUsersSid, null);
                    System.Security.AccessControl.DirectorySecurity security = di.GetAccessControl();
                    // InheritOnly with object and container inheritance grants built-in Users
                    // Modify on files and subfolders created inside, not on the folder itself.
                    System.Security.AccessControl.FileSystemAccessRule rule = new System.Security.AccessControl.FileSystemAccessRule(
                                                                                            sec,
                                                                                            System.Security.AccessControl.FileSystemRights.Modify,
                                                                                            System.Security.AccessControl.InheritanceFlags.ObjectInherit | System.Security.AccessControl.InheritanceFlags.ContainerInherit,
                                                                                            System.Security.AccessControl.PropagationFlags.InheritOnly, 
                                                                                            System.Security.AccessControl.AccessControlType.Allow);
                    bool modified;
                    // Add merges the rule into the descriptor read from disk; nothing changes on
                    // disk until SetAccessControl below.
                    security.ModifyAccessRule(System.Security.AccessControl.AccessControlModification.Add, rule, out modified);
                    di.SetAccessControl(security);
                }

                return localAppSharedFolder;
            }
        }

        #endregion Properties

        #region Public/Static Methods

        /// <summary>
        /// Replaces the shared connection and command with ones for the given file, but
        /// fullDBFileName keeps the constructor's path, so CompactDB still works on that file.
        /// </summary>
        public void ConnectToSqlCeDatabase(String databaseFilepath) {
            CreateConnection(databaseFilepath);
        }

        /// <summary>
        /// Maps the SQLCE_DatabaseFolder app setting to a folder, matching the placeholders exactly
        /// after trimming. For example "%LOCALAPPDATA%" becomes the local application data folder
        /// plus "\" plus the entry assembly name. Any other non-empty value is returned as a
        /// literal path.
        /// </summary>
        public string GetDBPath() {
            string DBPath = (System.Configuration.ConfigurationManager.AppSettings["SQLCE_DatabaseFolder"] ?? string.Empty).Trim();
            string entryAssemblyName = System.Reflection.Assembly.GetEntryAssembly().GetName().Name;

            switch (DBPath) {
                case "%APPDATA%":
                    DBPath = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\" + entryAssemblyName;
                    break;
                case "%LOCALAPPDATA%":
                    DBPath = Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + @"\" + entryAssemblyName;
                    break;
                case "%PROGRAMDATA%":
                    DBPath = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\" + entryAssemblyName;
                    break;
                // A missing or blank setting gives the same all-users folder as "%PROGRAMDATA%".
                case "":
                    DBPath = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\" + entryAssemblyName;
                    break;
            }

            return DBPath;
        }

        #endregion Public/Static Methods

        #region Public/Instance Methods

        /// <summary>
        /// Steps run in a fixed order: path, folder, existing or new database, format upgrade,
        /// connection, then patches. Is31Database needs the file to exist, and IsPatchNeeded needs
        /// the connection to be open.
        /// </summary>
        protected SSCEDataDB() {
            try {
                string DBPath = GetDBPath();

                fullDBFileName = DBPath + srcDBFileName;

                if (!System.IO.Directory.Exists(DBPath)) {
                    System.IO.Directory.CreateDirectory(DBPath);
                }

                // DoesDatabaseExist may copy an earlier database into place as a side effect; only
                // when that also fails is a new empty database built.
                if (!DoesDatabaseExist() && System.IO.Directory.Exists(DBPath))
                {
                    CreateInternalDB();
                }

                // The format upgrade works on the closed file, so it must come before
                // CreateConnection opens it.
                if (Is31Database(fullDBFileName))
                {
                    UpgradeDB31To35();
                }

                CreateConnection(fullDBFileName);

                string patchSQL;
                // Each patch must raise the stored database_version, otherwise IsPatchNeeded picks
                // the same script again. For example a "4.3" database runs SQL_PATCH5_0, then the
                // loop rereads the version and continues until it reaches one with no mapping.
                while (IsPatchNeeded(out patchSQL)) {
                    ExecuteSQLInStrings(patchSQL);
                    m_upgradedDatabase = true;
                }
            }
            catch (SqlCeException e) {
                ShowErrors(e);
            }
            catch (Exception exception) {
                // This also catches DataDBExceptions thrown by ShowErrors inside the helper
                // methods and wraps them again with the same message.
                DataDBException runtimeException = new DataDBException(exception.Message, exception);
                throw runtimeException;
            }
        }
        #endregion Public/Instance Methods


        #region Public/Static Methods

        /// <summary>
        /// Lazily builds the shared instance on first call; constructor failures propagate as
        /// DataDBException and leave dataDB null, so the next call retries.
        /// </summary>
        public static SSCEDataDB GetInstance() {
            if (dataDB == null) {
                dataDB = new SSCEDataDB();
            }
            return dataDB;
        }

        #endregion Public/Static Methods

        #region Public/Instance Methods

        private SqlCeConnection Conn { get { return m_conn; } }

        /// <summary>
        /// Attaching the transaction to the shared command makes every later statement issued
        /// through m_cmd part of it until Commit or RollBack.
        /// </summary>
        public void BeginTransaction() {
            try {
                transaction = m_conn.BeginTransaction();
                m_cmd.Transaction = transaction;
            }
            catch (SqlCeException ex) {
                ShowErrors(ex);
            }
            catch (Exception exception) {
                DataDBException runtimeException = new DataDBException(exception.ToString());
                throw runtimeException;
            }
        }

        /// <summary>
        /// Commits the transaction started by BeginTransaction; ShowErrors turns engine errors into
        /// DataDBException and other failures are wrapped with their full text.
        /// </summary>
        public void Commit() {
            try {
                transaction.Commit();
            }
            catch (SqlCeException ex) {
                ShowErrors(ex);
            }
            catch (Exception exception) {
                DataDBException runtimeException = new DataDBException(exception.ToString());
                throw runtimeException;
            }
        }

        /// <summary>
        /// Undoes the statements run through m_cmd since BeginTransaction, with the same error
        /// handling as Commit.
        /// </summary>
        public void RollBack() {
            try {
                transaction.Rollback();
            }
            catch (SqlCeException ex) {
                ShowErrors(ex);
            }
            catch (Exception exception) {
                DataDBException runtimeException = new DataDBException(exception.ToString());
                throw runtimeException;
            }
        }

        /// <summary>
        /// Builds one message from every error in the collection, starting with a fixed title line,
        /// and always throws it as a DataDBException with the original as inner exception. Callers
        /// calling this from a catch block therefore never continue past it.
        /// </summary>
        public static void ShowErrors(SqlCeException e)
        {
            SqlCeErrorCollection errorCollection = e.Errors;
            StringBuilder bld = new StringBuilder();

            bld.Append("Diver-Office 2014.1");

            // Enumerate the errors to a message box.
            foreach (SqlCeError err in errorCollection)
            {
                // HResult is printed in hexadecimal.
                bld.Append("\n Error Code: " + err.HResult.ToString("X"));
                bld.Append("\n Message   : " + err.Message);
                bld.Append("\n Minor Err.: " + err.NativeError);
                bld.Append("\n Source    : " + err.Source);
                foreach (int numPar in err.NumericErrorParameters)
                {
                    // Zero parameters are skipped, so only meaningful numeric details appear.
                    if (0 != numPar) bld.Append("\n Num. Par. : " + numPar);
                }
                foreach (string errPar in err.ErrorParameters)
                {
                    // Empty string parameters are skipped in the same way.
                    if (string.Empty != errPar) bld.Append("\n Err. Par. : " + errPar);
                }
            }

            throw new DataDBException(bld.ToString(), e);
        }

        #endregion Public/Instance Methods

        #region Private/Instance Methods

        /// <summary>
        /// Returns true if the database file is present, or if a file with the same name could be
        /// copied from the folder given by GetEnvironmentVarEx. Any failure in the copy path is
        /// swallowed and gives false, which makes the constructor build a new database.
        /// </summary>
        private bool DoesDatabaseExist() {
            if (System.IO.File.Exists(fullDBFileName)) return true;

            try {
                string strRootFolder = GetEnvironmentVarEx();
                if (!strRootFolder.Equals(string.Empty)) {
                    DirectoryInfo dir = new DirectoryInfo(strRootFolder);

                    if (dir.Exists) {
                        // Strips one trailing backslash, because srcDBFileName already starts with
                        // one. For example, "C:\Data\" becomes "C:\Data", which gives
                        // "C:\Data\TELNETIA.sdf".
                        if (dir.FullName.Substring(dir.FullName.Length - 1).Equals("\\")) {
                            strRootFolder = dir.FullName.Substring(0, dir.FullName.Length - 1);
                        }

                        string strRepeaterSetupPath = strRootFolder + srcDBFileName;

                        if (System.IO.File.Exists(strRepeaterSetupPath)) {
                            // Copy does not overwrite; the target was just checked to be absent.
                            System.IO.File.Copy(strRepeaterSetupPath, fullDBFileName);

                            if (System.IO.File.Exists(fullDBFileName)) return true;
                        }
                    }
                }
            }
            catch {
            }

            return false;
        }

        /// <summary>
        /// Walks a fixed chain of subkeys under HKEY_LOCAL_MACHINE\SOFTWARE and reads
        /// PreviousDBFolder. OpenSubKey returns null for a missing key, so the next call throws;
        /// that and any other failure are swallowed and the empty string is returned.
        /// </summary>
        private string GetEnvironmentVarEx() {
            string strRootFolder = string.Empty;

            try {
                Microsoft.Win32.RegistryKey localMachine = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey software = localMachine.OpenSubKey("SOFTWARE", false);
                Microsoft.Win32.RegistryKey altalixWater = software.OpenSubKey("Fennovik Water Services", false);
                Microsoft.Win32.RegistryKey diverOfficeKey = altalixWater.OpenSubKey("Diver-Office", false);
                Microsoft.Win32.RegistryKey DO3_5Key = diverOfficeKey.OpenSubKey("2011.1", false);
                strRootFolder = DO3_5Key.GetValue("PreviousDBFolder").ToString();
            }
            catch { }

            return strRootFolder;
        }

        /// <summary>
        /// Reads database_version from the Application row with application_id 1 and chooses the
        /// embedded script that moves it one step on. For example "3.2" gives SQL_PATCH3_3_5 and
        /// true. No row, or a version not listed here such as "5.3", leaves the output empty and
        /// returns false.
        /// </summary>
        private bool IsPatchNeeded(out string strSQLPatchFileName) {
            bool patchNeeded = false;

            SqlCeDataReader reader = null;
            string databaseVersion = "";
            strSQLPatchFileName = "";

            try {
                //The following code is to upgrade the database
                m_cmd.Parameters.Clear();

                //Check if the patch is needed
                m_cmd.CommandText = "SELECT database_version " +
                                    " FROM Application WHERE application_id=1";

                reader = m_cmd.ExecuteReader();

                // If several rows matched, the last value read wins; surrounding spaces are
                // trimmed before comparing.
                while (reader.Read()) { databaseVersion = reader.GetString(0).Trim(); }

                reader.Close();

                if (databaseVersion == "1.0") {
                    strSQLPatchFileName = Properties.Resources.SQL_Patch2_0_5;
                    return true;
                }
                if (databaseVersion == "2.0") {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH_2_1_5;
                    return true;
                }
                if (databaseVersion == "2.1")// patch DB from version 2.1 to 3.0
                {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH3_0_5;
                    return true;
                }
                if (databaseVersion == "3.0") // patch DB from version 3.0 to 3.1
                {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH3_1_5;

                    return true;
                }
                if (databaseVersion == "3.1")//patch DB from version 3.1 to 3.2
                {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH3_2_5;
                    return true;
                }
                if (databaseVersion == "3.2") {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH3_3_5;
                    return true;
                }
                if (databaseVersion == "3.3") {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH3_4_5;
                    return true;
                }
                if (databaseVersion == "3.4") {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH4_0_5;
                    return true;
                }
                if (databaseVersion == "4.0") {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH4_1;
                    return true;
                }
                if (databaseVersion == "4.1") {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH4_2;
                    return true;
                }
                if (databaseVersion == "4.2") {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH4_3;
                    return true;
                }
                if (databaseVersion == "4.3") {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH5_0;
                    return true;
                }
                if (databaseVersion == "5.0") {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH5_1;
                    return true;
                }
                if (databaseVersion == "5.1") {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH5_2;
                    return true;
                }
                if (databaseVersion == "5.2") {
                    strSQLPatchFileName = Properties.Resources.SQL_PATCH5_3;
                    return true;
                }
            }
            catch (SqlCeException ex) {
                ShowErrors(ex);
            }

            return patchNeeded;
        }

        /// <summary>
        /// Creates the database file with the engine, then opens a temporary connection to run the
        /// schema script and then the data script. The finally block disposes the command and
        /// closes the connection, so the constructor must open its own connection afterwards.
        /// </summary>
        private void CreateInternalDB() {
            try {
                try {
                    SqlCeEngine engine = new SqlCeEngine("Data Source=" + fullDBFileName + "; Password=" + DBPassword + ";Max Database Size=" + MAXDBSIZE35);
                    engine.CreateDatabase();
                    engine.Dispose();
                    // Grants the Network account full control on the new file; failures there are
                    // ignored and creation continues.
                    addBackupFilePermissions(fullDBFileName);
                    m_conn = new SqlCeConnection("Data Source=" + fullDBFileName + "; Password=" + DBPassword);
                    m_conn.Open();
                    m_cmd = m_conn.CreateCommand();

                    // Schema must be run before the data script, whose statements depend on the
                    // tables existing.
                    ExecuteSQLInStrings(Properties.Resources.SQL_DDL);
                    ExecuteSQLInStrings(Properties.Resources.SQL_DML);
                }
                catch (SqlCeException ex) {
                    ShowErrors(ex);
                }
            }
            finally {
                // Runs even when ShowErrors has thrown, so the file is not left open while the
                // exception propagates.
                if (m_cmd != null) {
                    m_cmd.Dispose();
                }

                if (m_conn != null) {
                    m_conn.Close();
                }
            }
        }

        /// <summary>
        /// Adds an allow rule giving full control to the well-known Network SID, translated to its
        /// account name. Any failure, such as a missing file or denied access, is silently ignored.
        /// </summary>
        private static void addBackupFilePermissions(string backupFile) {
            try {
                FileSecurity fSecurity = File.GetAccessControl(backupFile);
                System.Security.Principal.SecurityIdentifier sec = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.NetworkSid, null);
                fSecurity.AddAccessRule(new FileSystemAccessRule(sec.Translate(typeof(System.Security.Principal.NTAccount)), FileSystemRights.FullControl, AccessControlType.Allow));
                File.SetAccessControl(backupFile, fSecurity);
            }
            catch { }
        }

        /// <summary>
        /// Converts the file in place to the engine's current format using the same password and
        /// size limit; engine errors are rethrown through ShowErrors.
        /// </summary>
        private void UpgradeDB31To35() {
            try {
                SqlCeEngine engine = new SqlCeEngine("Data Source=" + fullDBFileName + "; Password="
                    + DBPassword + ";Max Database Size=" + MAXDBSIZE35);
                engine.Upgrade();
                engine.Dispose();
            }
            catch (SqlCeException ex) {
                ShowErrors(ex);
            }
        }

        /// <summary>
        /// Opens a fresh shared connection and command on the given file. Persist Security Info =
        /// False stops the password from being readable in ConnectionString once the connection is
        /// open.
        /// </summary>
        private void CreateConnection(string databaseFilePath) {
            Boolean connectionCreated = false;
            try {
                m_conn = new SqlCeConnection();
                m_conn.ConnectionString = "Persist Security Info = False; Data Source = "
                    + databaseFilePath + ";Password = " + DBPassword + "; File Mode = 'Read Write'; Max Database Size ="
                    + MAXDBSIZE35;

                m_conn.Open();
                m_cmd = m_conn.CreateCommand();
                connectionCreated = true;
            }
            catch (SqlCeException ex) {
                ShowErrors(ex);
            }
            finally {
                // Only a failed open closes the connection here; on success it stays open for
                // later calls.
                if (connectionCreated == false)
                    if (m_conn != null) {
                        m_conn.Close();
                    }
            }
        }
        /// <summary>
        /// Reads a 32-bit little-endian value at byte offset 16 of the file header and returns true
        /// only for the single value marked in the first case. The other listed values, and any
        /// unlisted one, give false.
        /// </summary>
        public static bool Is31Database(string fullDBFileName) {
            bool is31 = false;
            string dataBasePath = fullDBFileName;
            int intDataBaseVersion;

            FileStream fileStr;
            BinaryReader reader;

            // FileMode.Open throws if the file is absent, so callers must make sure the file
            // exists first.
            fileStr = new FileStream(dataBasePath, FileMode.Open);
            reader = new BinaryReader(fileStr);
            fileStr.Seek(16, SeekOrigin.Begin);
            intDataBaseVersion = reader.ReadInt32();

            switch (intDataBaseVersion) {
                // 3.0 & 3.1
                case 3004180:
                    is31 = true;
                    break;

                // 3.2
                case 3505053:
                    is31 = false;
                    break;

                // 35
                case 1935762017:
                    is31 = false;
                    break;

            }

            reader.Close();
            fileStr.Close();

            return is31;
        }

        /// <summary>
        /// Runs a script line by line, where each line must end with CRLF. Kept lines are joined
        /// with no separator and the buffer is executed whenever a line that is exactly GO (any
        /// case) appears. For example "CREATE TABLE T (\r\nx int)\r\nGO\r\n" runs "CREATE TABLE T
        /// (x int)". Text after the last GO is never executed, and a last line without CRLF makes
        /// Substring throw, which surfaces as DataDBException.
        /// </summary>
        private void ExecuteSQLInStrings(string sqlStrings) {
            m_cmd.CommandText = "";

            try {
                const string DELIMITER = "\r\n";

                //Execute sql in strings
                while (sqlStrings.Length > 0) {
                    string strComp;
                    string strTemp;
                    var intPos = sqlStrings.IndexOf(DELIMITER);
                    strTemp = sqlStrings.Substring(0, intPos);
                    // Padding to 15 characters lets the prefix checks below take substrings safely
                    // even from short lines.
                    strComp = strTemp.PadRight(15, ' ');

                    if (strTemp.Length > 0 && strComp.Substring(0, 2) != "/*" && strComp.Substring(0, 3).ToUpper() != "USE" &&
                        strComp.Substring(0, 2).ToUpper() != "GO" && strComp.Substring(0, 3).ToUpper() != "SET" &&
                        strComp.Substring(0, 0xf).ToUpper() != "CREATE DATABASE") {
                        m_cmd.CommandText = m_cmd.CommandText + strTemp;
                    }
                    // Execution happens only when the buffer holds text, so consecutive GO lines
                    // do nothing extra.
                    if ((strTemp.ToUpper() == "GO") && (m_cmd.CommandText.Length > 0)) {
                        m_cmd.ExecuteNonQuery();
                        m_cmd.CommandText = "";
                    }
                    // Skips past the delimiter; the loop ends when the remaining script is empty.
                    sqlStrings = sqlStrings.Substring(intPos + DELIMITER.Length);
                }
            }
            catch (SqlCeException exc) {
                ShowErrors(exc);
            }
            catch (Exception exception) {
                DataDBException runtimeException = new DataDBException(exception.ToString());
                throw runtimeException;
            }
        }

        #endregion Private/Instance Methods

        #region IDataDB Members

        /// <summary>
        /// Deletes empty loggers while the connection is still open, then closes the connection so
        /// the engine can work on the file. It compacts into a .tmp copy, replaces the original
        /// with it and reconnects. Engine errors go through ShowErrors; file errors from Delete or
        /// Move propagate unwrapped.
        /// </summary>
        public void CompactDB() {
            try {
                // Delete the empty loggers before compacting.
                DeleteEmptyLoggers();

                if (m_cmd != null) {
                    m_cmd.Dispose();
                }

                if (m_conn != null) {
                    m_conn.Close();
                }

                //Check if the DB file exists
                if (System.IO.File.Exists(fullDBFileName)) {
                    // A leftover temp file from an earlier run is deleted first because Compact
                    // needs the target not to exist.
                    string tempFilePath = fullDBFileName + ".tmp";
                    //Delete DB temp file if it existes
                    if (System.IO.File.Exists(tempFilePath))
                        System.IO.File.Delete(tempFilePath);
                    //Compact the DB file
                    SqlCeEngine engine = new SqlCeEngine("Data Source=" + fullDBFileName + "; Password=" + DBPassword);
                    engine.Compact("Data Source=" + tempFilePath + "; Password=" + DBPassword);
                    engine.Dispose();
                    //Delete DB original file
                    System.IO.File.Delete(fullDBFileName);
                    //Bring temp file in stead
                    System.IO.File.Move(tempFilePath, fullDBFileName);
                }
                //Re-Connect to the compacted DB
                CreateConnection(fullDBFileName);
            }
            catch (SqlCeException e) {
                ShowErrors(e);
            }
        }

        /// <summary>
        /// Returns the last identity value generated on this connection, or -1 if the query yields
        /// no row.
        /// </summary>
        private int GetNewIdentity() {
            int newID;

            SqlCeDataReader reader = null;

            newID = -1;
            m_cmd.Parameters.Clear();
            m_cmd.CommandText = "SELECT @@IDENTITY";

            reader = m_cmd.ExecuteReader();

            try {
                while (reader.Read()) {
                    // @@IDENTITY is returned as a numeric value, so it is read as decimal and
                    // narrowed to int.
                    newID = ((int)reader.GetDecimal(0));
                }
            }
            catch (SqlCeException e) {
                ShowErrors(e);
            }
            finally {
                if (reader != null) {
                    reader.Close();
                }
            }

            return newID;
        }

        /// <summary>
        /// Clears the caller's table and fills it with the location's rows ordered by time. True
        /// means the query ran, even when no rows came back.
        /// </summary>
        public bool GetProductionData(int locationID, System.Data.DataTable dataTable) {
            bool productionDataFound = false;
            try {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT date_time, value, volumePerTime_unit_id, production_data_id FROM ProductionData " +
                                    "where location_id=@location_id order by date_time";
                m_cmd.Parameters.Add(new SqlCeParameter("@location_id", System.Data.SqlDbType.Int));
                m_cmd.Parameters["@location_id"].Value = locationID;
                SqlCeDataAdapter adapter = new SqlCeDataAdapter(m_cmd);
                dataTable.Clear();
                adapter.Fill(dataTable);
                productionDataFound = true;
            }
            catch (SqlCeException e) {
                ShowErrors(e);
            }

            return productionDataFound;
        }

        /// <summary>
        /// Inserts one production row. Since ShowErrors always throws, reaching the return means
        /// the insert succeeded.
        /// </summary>
        public bool AddProductionData(int locationID, decimal value, DateTime dateTime, int unitID) {
            try {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "INSERT ProductionData(location_id, value, date_time, volumePerTime_unit_id) ";
                m_cmd.CommandText += " VALUES(@location_id, @value, @date_time, @volumePerTime_unit_id)";

                m_cmd.Parameters.Add(new SqlCeParameter("@location_id", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@value", System.Data.SqlDbType.Decimal));
                // Precision 11 with scale 4 allows up to 7 digits before the point, for example
                // 1234567.1234.
                m_cmd.Parameters["@value"].Precision = ((byte)(11));
                m_cmd.Parameters["@value"].Scale = ((byte)(4));
                m_cmd.Parameters.Add(new SqlCeParameter("@date_time", System.Data.SqlDbType.DateTime));
                m_cmd.Parameters.Add(new SqlCeParameter("@volumePerTime_unit_id", System.Data.SqlDbType.Int));

                // The command is prepared after all parameter types are set and before values are
                // assigned.
                m_cmd.Prepare();

                m_cmd.Parameters["@location_id"].Value = locationID;
                m_cmd.Parameters["@value"].Value = value;
                m_cmd.Parameters["@date_time"].Value = dateTime;
                m_cmd.Parameters["@volumePerTime_unit_id"].Value = unitID;

                m_cmd.ExecuteNonQuery();
                // Clearing afterwards keeps these parameters from lingering on the shared command.
                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException e) {
                ShowErrors(e);
            }
            return true;
        }

        public bool UpdateProductionData(int ID, decimal value, DateTime datetime, int unitID) {
            try {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "update ProductionData set value=@value, date_time= @date_time, volumePerTime_unit_id=@unit_id where production_data_id=@id";
                m_cmd.Parameters.Add(new SqlCeParameter("@value", System.Data.SqlDbType.Decimal));
                m_cmd.Parameters["@value"].Precision = ((byte)(11));
                m_cmd.Parameters["@value"].Scale = ((byte)(4));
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
            catch (SqlCeException e) {
                ShowErrors(e);
            }
            return true;
        }

        /// <summary>
        /// Deletes by id without preparing the command; a missing id deletes nothing and still
        /// returns true.
        /// </summary>
        public bool DeleteProductionData(int ProdDataID) {
            try {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "DELETE FROM ProductionData WHERE production_data_id=@id";
                m_cmd.Parameters.Add(new SqlCeParameter("@id", System.Data.SqlDbType.Int));
                m_cmd.Parameters["@id"].Value = ProdDataID;
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException e) {
                ShowErrors(e);
            }
            return true;
        }

        /// <summary>
        /// Returns the id of a row with exactly this location and timestamp, or -1 when there is
        /// none.
        /// </summary>
        public int ExistsProductionData(DateTime dateTime, int locationID) {
            SqlCeDataReader reader = null;
            int production_data_id = -1;
            try {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT production_data_id FROM ProductionData " +
                                "WHERE location_id = @location_id and date_time = @date_time";
                m_cmd.Parameters.Add(new SqlCeParameter("@location_id", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@date_time", System.Data.SqlDbType.DateTime));
                m_cmd.Prepare();

                m_cmd.Parameters["@location_id"].Value = locationID;
                m_cmd.Parameters["@date_time"].Value = dateTime;

                reader = m_cmd.ExecuteReader();

                // If duplicates exist, the id of the last row read is returned.
                while (reader.Read()) {
                    production_data_id = reader.GetInt32(0);
                }

                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException ex) {
                ShowErrors(ex);
            }
            finally {
                if (reader != null) {
                    reader.Close();
                }
            }
            return production_data_id;
        }

        /// <summary>
        /// Same pattern as GetProductionData on the Precipitation table; true means the query ran,
        /// not that rows were found.
        /// </summary>
        public bool GetPrecipitation(int locationID, System.Data.DataTable dataTable) {
            bool precipitationDataFound = false;
            try {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT date_time, value, volumePerTime_unit_id, precipitation_id FROM Precipitation where location_id=@location_id order by date_time";
                m_cmd.Parameters.Add(new SqlCeParameter("@location_id", System.Data.SqlDbType.Int));
                m_cmd.Parameters["@location_id"].Value = locationID;
                SqlCeDataAdapter adapter = new SqlCeDataAdapter(m_cmd);
                dataTable.Clear();
                adapter.Fill(dataTable);
                precipitationDataFound = true;
            }
            catch (SqlCeException e) {
                ShowErrors(e);
            }

            return precipitationDataFound;

        }

        /// <summary>
        /// Inserts a precipitation row with the same decimal(11,4) value parameter and prepare
        /// order as AddProductionData.
        /// </summary>
        public bool AddPrecipitation(int locationID, decimal value, DateTime dateTime, int unitID) {
            try {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "INSERT Precipitation(location_id, value, date_time, volumePerTime_unit_id) ";
                m_cmd.CommandText += " VALUES(@location_id, @value, @date_time, @volumePerTime_unit_id)";

                m_cmd.Parameters.Add(new SqlCeParameter("@location_id", System.Data.SqlDbType.Int));
                m_cmd.Parameters.Add(new SqlCeParameter("@value", System.Data.SqlDbType.Decimal));
                m_cmd.Parameters["@value"].Precision = ((byte)(11));
                m_cmd.Parameters["@value"].Scale = ((byte)(4));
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
            catch (SqlCeException e) {
                ShowErrors(e);
            }
            return true;
        }

        /// <summary>
        /// Updates the precipitation row with the given id; zero matching rows is not reported.
        /// </summary>
        public bool UpdatePrecipitation(int ID, decimal value, DateTime datetime, int unitID) {
            try {
                m_cmd.Parameters.Clear();

                m_cmd.CommandText = "update Precipitation set value=@value, date_time= @date_time, volumePerTime_unit_id=@unit_id where precipitation_id=@id";
                m_cmd.Parameters.Add(new SqlCeParameter("@value", System.Data.SqlDbType.Decimal));
                m_cmd.Parameters["@value"].Precision = ((byte)(11));
                m_cmd.Parameters["@value"].Scale = ((byte)(4));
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
            catch (SqlCeException e) {
                ShowErrors(e);
            }
            return true;
        }

        /// <summary>
        /// Deletes one precipitation row by id; returns true once the statement has run without
        /// error.
        /// </summary>
        public bool DeletePrecipitation(int PrecipitationID) {
            try {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "DELETE FROM Precipitation WHERE precipitation_id=@id";
                m_cmd.Parameters.Add(new SqlCeParameter("@id", System.Data.SqlDbType.Int));
                m_cmd.Parameters["@id"].Value = PrecipitationID;
                m_cmd.ExecuteNonQuery();
                m_cmd.Parameters.Clear();
            }
            catch (SqlCeException e) {
                ShowErrors(e);
            }
            return true;
        }

        #endregion IDataDB Members
    }
}
