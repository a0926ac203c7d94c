/*
 * Acts as the entry point between the GUI and the database layer. One lazily created instance
 * opens the IDataDB through DataDBController, forwards its LostConnection event, and turns
 * database-layer exceptions into DataBLException or CustomBLException with user-facing messages.
 * Most data operations are thin pass-throughs to DataController or ManualMeasurementController.
 * ProgramVersion, the licence and TDDiver21Special are static, and DisposeInstanceIfExists resets
 * only the version, to Free. ProgramVersion should be set before the first GetInstance, because
 * the constructor reads it to decide whether to merge data series after a database upgrade.
 */
using System;
using System.Collections.Generic;
using DiverOffice.DB;
using System.Reflection;
using System.Data;
using System.Windows.Forms;
using System.Management;


namespace DiverOffice.BL
{
    public class ApplicationController
    {
        private IDataDB m_db;

        /// <summary>
        /// The ProgramVersion setter maps each value by its name onto ExpressDatabase.DO_VERSION; a
        /// name with no counterpart there sets the database side to Free.
        /// </summary>
        public enum DOVersion
        {
            Free = 0,
            Network,
            DHO,
            Internal,
            Plus,
            // Editions that callers name under ProgramVersion; no setting selects them.
            First,
            Basic,
            FormLogger,
            // The GUI's names: DiverOffice is the regular (free) program, UD an edition no setting
            // selects.
            DiverOffice = Free,
            UD
        }

        private static ApplicationController m_appController;
        #region Private variables declaration
        /// <summary>
        /// Static, so it applies to the whole process; it is Free (0) until the setter runs.
        /// </summary>
        private static DOVersion programVersion;
        private String m_versionNumber;
        private String m_majorVersionNumber;
        private String m_minorVersionNumber;
        private Boolean m_DVOWithQAQC;
        #endregion

        #region Event handler
        /// <summary>
        /// Provide the event handler for connection lost.
        /// </summary>
        public event EventHandler LostConnection;
        #endregion

        public delegate void DoMigratingDB();
        /// <summary>
        /// Static, so handlers stay attached across controller instances; it is raised through
        /// RunDBisMigrating when DataDB signals a migration.
        /// </summary>
        public static event DoMigratingDB MigratingDB;

        public Boolean DVOWithQAQC
        {
            get
            {
                return m_DVOWithQAQC;
            }
            set
            {
                m_DVOWithQAQC = value;
            }
        }

        /// <summary>
        /// Disposes the database through the instance and clears the cached instance, so the next
        /// GetInstance builds a new one and opens the database again. ProgramVersion also goes back
        /// to Free, so callers must set it again before that call.
        /// </summary>
        public static void DisposeInstanceIfExists()
        {
            if (m_appController != null)
            {

                m_appController.Dispose();
                m_appController = null;
                programVersion = DOVersion.Free;
            }
        }

        private void Dispose()
        {
            if (m_db != null)
            {
                m_db.Dispose();
            }
            m_appController = null;
        }

        private ApplicationController(String dbConnectionString)
        {
            System.Version applicationVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
            m_versionNumber = applicationVersion.Major + "." + applicationVersion.Minor + "." + applicationVersion.Build + "." + applicationVersion.Revision;
            m_majorVersionNumber = applicationVersion.Major.ToString();
            m_minorVersionNumber = applicationVersion.Minor.ToString();
            try
            {
                // Subscribed before the database is opened, so a migration signalled while
                // DataDBController opens it already reaches RunDBisMigrating.
                DataDB.IsMigratingDB += new DataDB.DoIsMigratingDB(RunDBisMigrating);
                String db = dbConnectionString;
                // An empty connection string opens the default database; any other string is
                // passed on.
                if (db == "")
                    m_db = DataDBController.GetInstance().IDataDB;
                else
                    m_db = DataDBController.GetInstance(dbConnectionString).IDataDB;

                // merge all DataSeries after upgirade DB;
                if (ProgramVersion == DOVersion.DHO && DataDBController.GetInstance().IDataDB.UpgradedDatabase)
                {
                    // Runs only for the DHO edition, and only when the database layer reports it
                    // upgraded the database. A failure here is rewrapped by the catch clauses
                    // below.
                    MergeDataSeriesForWholeDatabase();
                }
                // Hooked last, so the forwarding is attached only after the database opened
                // without error.
                m_db.LostConnection += new EventHandler(db_LostConnection);
            }
            catch (System.DllNotFoundException noSqlce)
            {
                throw new CustomBLException(AppStrings.AppMsgWithoutSQLCE, noSqlce.Message);
            }
            catch (DataDBAttachException ddbae)
            {
                // The flags are checked in order and each later true flag overwrites the message,
                // so CheckingFileDBError wins over AttachingError, which wins over both
                // missing-file flags.
                String errorMsg = ddbae.Message;
                if (ddbae.MissingDBFile)
                    errorMsg = AppStrings.appMsgDBMissingDBFile;
                if (ddbae.MissingDBLogFile)
                    errorMsg = AppStrings.appMsgDBMissingDBLogFile;
                if (ddbae.AttachingError)
                    errorMsg = AppStrings.appMsgAttachDBError + Environment.NewLine + ddbae.Message;
                if (ddbae.CheckingFileDBError)
                    errorMsg = AppStrings.appMsgAttachCheckDBFileError + Environment.NewLine + ddbae.Message;
                throw new DataBLException(errorMsg, ddbae);
            }
            catch (DataCEDBException ddbce)
            {
                // Later flags override earlier ones: MissSQLCE beats importing, which beats
                // connection, which beats a missing DLL. With no flag set, the generic commands
                // message is used. Only this branch drops the inner exception and passes the
                // message alone.
                String errMessage = AppStrings.appMsgSqlCeCommandsError;
                if (ddbce.MissDLL)
                {
                    errMessage = AppStrings.appMsgSqlCeCommandsErrorLostDLL;
                }
                if (ddbce.ExceptionOfConnectDB)
                {
                    errMessage = AppStrings.appMsgSqlCeCommandsErrorConnection;
                }
                if (ddbce.ExceptionOfImportingTable)
                {
                    errMessage = AppStrings.appMsgSqlCeCommandsErrorImporting;
                    if (!ddbce.TableName.Equals(String.Empty))
                    {
                        // The table name is appended only if it is non-empty, giving for example
                        // "... [Data]".
                        errMessage += " [" + ddbce.TableName + "]";
                    }
                }
                if (ddbce.MissSQLCE)
                {
                    errMessage = AppStrings.appMsgSqlCeCommandsErrorSQLCENotFound;
                }
                throw new DataBLException(errMessage);
            }
            catch (DataDBConnectionException ddbce)
            {
                throw new DataBLException(AppStrings.appMsgInitialDatabaseError, ddbce  );
            }
            catch (DataDBException de)
            {
                throw new DataBLException("ApplicationController.ApplicationController() ", de.Message);
            }
            catch (System.IO.IOException ioe)
            {
                // Any IO failure becomes an IOException with the fixed text about a file used by
                // another process, and the original is kept as the inner exception.
                throw new System.IO.IOException("The database file is used by another process", ioe);
            }
            catch (Exception e)
            {
                throw new CustomBLException(e.Message, e);
            }
        }

        /// <summary>
        /// Walks every project, whose column 0 must hold the Int32 project ID. For each project it
        /// loads that project's location list into the shared LocationController before reading
        /// names from it, so the two calls must stay in this order. It then merges and removes
        /// duplicated data for each location found.
        /// </summary>
        public void MergeDataSeriesForWholeDatabase()
        {
            try
            {
                DataTable dtProjects = ProjectController.Instance.GetProjectList();
                foreach (var row in dtProjects.Rows)
                {
                    int projectID = (Int32)((DataRow)row)[0];
                    LocationController.GetInstance().LoadLocationList(projectID);
                    foreach (String locationName in LocationController.GetInstance().GetLocationsName())
                    {
                        Location location = LocationController.GetInstance().GetExistingLocation(locationName);
                        // A name that no longer resolves to a location is skipped.
                        if (location != null)
                        {
                            DataController.GetInstance().MergeAndRemoveDuplicatedDataByLocation(location.ID, false);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new CustomBLException(e.Message, e);
            }
        }
        
        /// <summary>
        /// Passes DataDB's migration signal on to the static MigratingDB event, and does nothing
        /// when there are no subscribers.
        /// </summary>
        public void RunDBisMigrating()
        {
            if (MigratingDB != null)
            {
                MigratingDB();
            }
        }

        #region Events
        private void db_LostConnection(object sender, EventArgs e)
        {
            OnLostConnection(e);
        }

        /// <summary>
        /// Raised with this controller as the sender rather than the database object.
        /// </summary>
        protected void OnLostConnection(EventArgs e)
        {
            if (LostConnection != null)
            {
                LostConnection(this, e);
            }
        }
        #endregion


        public static ApplicationController GetInstance()
        {
            if (m_appController == null)
            {
                m_appController = new ApplicationController(String.Empty);
            }
            return m_appController;
        }


        /// <summary>
        /// The connection string is used only when no instance exists yet; otherwise it is ignored
        /// and the existing instance is returned.
        /// </summary>
        public static ApplicationController GetInstance(String dbConnectionString)
        {
            if (m_appController == null)
            {
                m_appController = new ApplicationController(dbConnectionString);
            }
            return m_appController;
        }

        /// <summary>
        /// Only DataDBException is translated: the method name becomes the message and the database
        /// text the second argument. Other exceptions pass through unchanged, and the methods below
        /// follow the same pattern.
        /// </summary>
        public void CompactDB()
        {
            try
            {
                m_db.CompactDB();
            }
            catch (DataDBException ddbException)
            {
                throw new DataBLException("ApplicationController.CompactDB()", ddbException.Message);
            }
        }

        public void UpdateLastProjectID(int nLastProjectID)
        {
            try
            {
                m_db.UpdateLastProjectID(nLastProjectID);
            }
            catch (DataDBException dbexception)
            {
                throw new DataBLException("ApplicationController.UpdateLastProjectID(int nLastProjectID)", dbexception.Message);
            }
        }

        public int GetLastProjectID()
        {
            try
            {
                return m_db.GetLastProjectID();            
            }
            catch (DataDBException dbexception)
            {
                throw new DataBLException("ApplicationController.GetLastProjectID()", dbexception.Message);
            }
        }

        /// <summary>
        /// After this m_db is null, so instance methods that use it fail until
        /// UpdateApplicationVersionInDatabase opens the database again.
        /// </summary>
        public void CloseDatabaseConnection()
        {
            try
            {
                m_db.CloseExpressConnection();   
                m_db.Dispose();         
                m_db = null;
            }
            catch (DataDBException dbexception)
            {
                throw new DataBLException("ApplicationController.CloseDatabaseConnection()", dbexception.Message);
            }
        }

        public String VersionNumber
        {
            get
            {
                return m_versionNumber;
            }            
        }

        public String MajorVersionNumber
        {
            get
            {
                return m_majorVersionNumber;
            }
        }

        public String MinorVersionNumber
        {
            get
            {
                return m_minorVersionNumber;
            }
        }

        /// <summary>
        /// The DHO edition never reports a nearly full database; every other edition asks the
        /// database layer.
        /// </summary>
        public Boolean isDBAlmostFull()
        {
            if (ProgramVersion == DOVersion.DHO)
            {
                return false;
            }
            else
            {
                return m_db.isDBAlmostFull();
            }
        }

        public static DOVersion ProgramVersion
        {
            get
            {
                return programVersion;
            }
            set
            {
                programVersion = value;
                // Maps by enum name: for example Plus becomes DO_VERSION.Plus if that name exists
                // there, and a name without a match sets Free.
                ExpressDatabase.DOVersion = Enum.TryParse(programVersion.ToString(), out ExpressDatabase.DO_VERSION dbVersion) ? dbVersion : ExpressDatabase.DO_VERSION.Free;
            }
        }

        /// <summary>
        /// Returns 1 for SSCEDataDB, 2 for DataDB and -1 for any other type. DataDB is tested last,
        /// so it wins if an object matches both checks.
        /// </summary>
        public int DatabaseBeingUsed()
        {
            int nDB = -1;
            if (DataDBController.GetInstance().IDataDB is SSCEDataDB)
            {
                nDB = 1;
            }
            if (DataDBController.GetInstance().IDataDB is DataDB)
            {
                nDB = 2;
            }
            return nDB;
        }

        /// <summary>
        /// This and the data methods below only forward to DataController or
        /// ManualMeasurementController and add no checks or exception translation.
        /// </summary>
        public bool ApplyEdit(string parameterType, int monitoringPointID, double correctionFactor, DateTime recordTime, string comments, bool isDeleted, bool isEdit)
        {
            return DataController.GetInstance().ApplyEdit(parameterType, monitoringPointID, correctionFactor, recordTime, comments, isDeleted, isEdit);
        }

        public bool ApplyApprove(int monitoringPointID, DateTime beginTime, DateTime endTime, string comment, bool isApproved)
        {
            return DataController.GetInstance().ApplyApprove(monitoringPointID, beginTime, endTime, comment, isApproved);
        }

        public bool AddCompensatedParameter(int monitoringPointId, String unitName, SortedList<DateTime, double[]> compendatedParameter, int barometricCompensationMethod)
        {
            return DataController.GetInstance().AddCompensatedParameter(monitoringPointId, unitName, compendatedParameter, barometricCompensationMethod);
        }

        public bool CopyData(string ParameterType, int MonitoringPointIDFrom, int MonitoringPointIDTo, DateTime StartTime, DateTime EndTime)
        {
            return DataController.GetInstance().CopyData(ParameterType, MonitoringPointIDFrom, MonitoringPointIDTo, StartTime, EndTime);
        }

        public bool ApplyEdit(string parameterType, int monitoringPointID, List<double> CorrectionFactor, List<DateTime> RecordTime, List<string> Comments, List<bool> isDeleted, bool isEdit)
        {
            return DataController.GetInstance().ApplyEdit(parameterType, monitoringPointID, CorrectionFactor, RecordTime, Comments, isDeleted, isEdit);
        }

        public bool EditManualmeasurements(int manualmeasurementId, double value, DateTime dateTime)
        {
            return DataController.GetInstance().EditManualmeasurements(manualmeasurementId, value, dateTime);
        }

        public bool DeleteManualmeasurements(int monitoringpoingId, int manualmeasurementId)
        {
            // The argument order flips here: the measurement ID goes first to
            // DeleteManualMeasurement.
            return ManualMeasurementController.GetInstance().DeleteManualMeasurement(manualmeasurementId, monitoringpoingId);
        }

        public Boolean DeleteSelectedPointsOnCompensatedParameter(int monitoringpointId, List<DateTime> points)
        {
            return DataController.GetInstance().DeleteSelectedPointsOnCompensatedParameter(monitoringpointId, points);
        }
    

        /// <summary>
        /// The licence read at start-up by the GUI; null when there is none.
        /// </summary>
        public static Draretor.DiverOffice.License.DraretorLicense License { get; set; }

        /// <summary>
        /// Static like License, so it keeps its value through DisposeInstanceIfExists.
        /// </summary>
        public static Draretor.DiverOffice.License.Core.LicenseStatus LicenseStatus { get; set; }

        /// <summary>
        /// The GUI's name of MigratingDB: raised while an older database is migrated.
        /// </summary>
        public static event DoMigratingDB MigratingDbCeToLite
        {
            // Adds and removes go straight to MigratingDB. A handler added under either name is
            // raised by RunDBisMigrating and can be removed under either name.
            add { MigratingDB += value; }
            remove { MigratingDB -= value; }
        }

        /// <summary>
        /// The folder of the program's own data (the licence file), beside the database folder.
        /// </summary>
        public static string GetApplicationDataPath()
        {
            return Utility.GetFolder("DatabaseFolder");
        }

        /// <summary>
        /// Opens the database the program works with. Opening creates a missing database at the
        /// version of this program and runs the patches of an older one (DataDB, SSCEDataDB); the
        /// connection closed by CloseDatabaseConnection is opened again.
        /// </summary>
        public void UpdateApplicationVersionInDatabase()
        {
            // Does nothing while a connection is open. Only after CloseDatabaseConnection has
            // cleared m_db does it drop DataDBController's instance and take a fresh one, so the
            // database is opened anew.
            if (m_db == null)
            {
                DataDBController.DisposeInstanceIfExists();
                m_db = DataDBController.GetInstance().IDataDB;
                // Reattaches the lost-connection forwarding to the new database object.
                m_db.LostConnection += new EventHandler(db_LostConnection);
            }
        }

        /// <summary>
        /// Turns the special handling of the DI8xx (type 21) Divers on or off.
        /// </summary>
        public void ActivateTDDiver21Special(bool enable)
        {
            // Stored in a static property, so the setting applies to the whole process and keeps
            // its value across controller instances.
            TDDiver21Special = enable;
        }

        public static bool TDDiver21Special { get; private set; }

        /// <summary>
        /// The newest version named in the update file (element "version"); 0.0.0 when the file
        /// can't be read, so no update is offered.
        /// </summary>
        public static async System.Threading.Tasks.Task<Version> GetLatestVersion(string xmlUrl)
        {
            string version = await ReadUpdateFileElement(xmlUrl, "version");
            // For example "5.3.1" parses to 5.3.1. An empty result from a failed read, a missing
            // element or malformed text fails to parse and gives 0.0.0.
            return Version.TryParse(version, out Version latest) ? latest : new Version(0, 0, 0);
        }

        /// <summary>
        /// The download address of the newest version in the update file (element "url").
        /// </summary>
        public static async System.Threading.Tasks.Task<Uri> GetDownloadUrl(string xmlUrl)
        {
            Uri url;
            // Only an absolute URI counts; a relative or empty value gives null.
            return Uri.TryCreate(await ReadUpdateFileElement(xmlUrl, "url"), UriKind.Absolute, out url) ? url : null;
        }

        /// <summary>
        /// Downloads and parses the whole file on each call, so GetLatestVersion and GetDownloadUrl
        /// fetch it separately. The first element with the tag is used, trimmed. Any network or XML
        /// failure is logged and yields an empty string, which both callers treat as no value.
        /// </summary>
        private static async System.Threading.Tasks.Task<string> ReadUpdateFileElement(string xmlUrl, string element)
        {
            try
            {
                using (System.Net.WebClient client = new System.Net.WebClient())
                {
                    System.Xml.XmlDocument document = new System.Xml.XmlDocument();
                    document.LoadXml(await client.DownloadStringTaskAsync(xmlUrl));
                    System.Xml.XmlNodeList nodes = document.GetElementsByTagName(element);
                    return nodes.Count > 0 ? nodes[0].InnerText.Trim() : string.Empty;
                }
            }
            catch (Exception e)
            {
                Utility.LogErrorMessage(e);
                return string.Empty;
            }
        }
    }
}
