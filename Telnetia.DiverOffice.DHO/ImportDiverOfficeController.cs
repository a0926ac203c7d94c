/*
 * Imports selected projects into the DHO target database on m_DHOConn, from one of two sources: a
 * DO2 source, which is a SQL Server database reached through m_conn, or a DO1 source, which is
 * queried through methods of a helper type loaded by reflection. For each id in ListOfProject, the
 * per-project import reads locations, loggers, data series, manual measurements, parameters and,
 * for DO2, location logger settings into DataTables, then adds or drops columns so the layout
 * matches the target. It then renumbers ids after the target's highest ids, or onto matching
 * target locations and loggers, and rewrites every reference to them, including parameter ids
 * stored inside logger_data bytes. The tables are bulk copied in one transaction per project,
 * progress goes out through Importing, and UserCancel is polled between steps. One shared instance
 * comes from GetInstance, and a DO2 import needs DoesExistDO2 first, because every DO2 read uses
 * the m_cmd it opens.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Runtime.InteropServices;
using System.Reflection;
using System.IO;
using Telnetia.DiverOffice.DHO;
namespace Telnetia.DiverOffice.DHO
{
    public class ImportDiverOfficeController : IDisposable
    {

        #region constant
        private const string DIVEROFFICEINSTANCENAME = "DIVEROFFICE";
        private const string DIVEROFFICEDATABASENAME = "DIVEROFFICE";
        #endregion

        #region Import events
        /// <summary>
        /// Raised by ImportDO1 and ImportDO2 only after a per-project import returns with
        /// m_userCancel set, just before the project loop breaks, so it fires at most once per
        /// import run.
        /// </summary>
        public event UserCancelImportingEventHandler UserCancelEvent;
        public delegate void UserCancelImportingEventHandler();
        /// <summary>
        /// Raised from the finally blocks of the public ImportDO1 and ImportDO2, so handlers see it
        /// after success, after a cancel and while an exception is still propagating.
        /// </summary>
        public event EndImportingEventHandler EndImportingEvent;
        public delegate void EndImportingEventHandler();
        /// <summary>
        /// Progress channel for the imports. Within one project a single ProcessEventArgs instance
        /// is mutated and raised again for each step, so a handler that keeps the object will see
        /// later values. Handlers run synchronously on the importing thread, which means a handler
        /// can set UserCancel and the next check in the import will see it.
        /// </summary>
        public event ImportEventHandler Importing;
        #endregion 

        #region private variable
        /// <summary>
        /// Shared instance, created lazily by GetInstance. Dispose sets this back to null, so the
        /// next GetInstance builds a new controller and reloads the DO1 helper through the
        /// constructor.
        /// </summary>
        private static ImportDiverOfficeController m_importDiverOfficeController = null;

        /// <summary>
        /// Connection to the DO2 source, opened by CreateExpressDataBaseConnection. m_cmd is reused
        /// by every DO2 read: each read clears its parameters and overwrites CommandText, so only
        /// one DO2 query can be in use at a time.
        /// </summary>
        private System.Data.SqlClient.SqlConnection m_conn;
        private System.Data.SqlClient.SqlCommand m_cmd;

        /// <summary>
        /// Connection to the target, opened again at the start of each per-project import and
        /// closed by CloseConnectionToDHO when the public import finishes. m_DHOCmd serves every
        /// target lookup.
        /// </summary>
        private System.Data.SqlClient.SqlConnection m_DHOConn;
        private System.Data.SqlClient.SqlCommand m_DHOCmd;
        /// <summary>
        /// Set when the bulk-copy phase of a project begins. It is assigned to m_DHOCmd.Transaction
        /// and handed to SqlBulkCopy in ImportDataTable, so the writes for one project commit or
        /// roll back together.
        /// </summary>
        private System.Data.SqlClient.SqlTransaction m_DHOTransaction;

        //to process the dll assembly
        Assembly assembly = null;
        /// <summary>
        /// Type found in the DO1 helper assembly by InitializeDO1. obj is the instance created from
        /// it, and the MethodInfo fields below are looked up on this type by name and always
        /// invoked on obj. Type.GetMethod returns null for a name it does not find, so a missing
        /// method only shows up when it is invoked.
        /// </summary>
        Type SSCEDatabase = null;
        MethodInfo m_methodInfoOfGetConnection = null;
        MethodInfo m_methodInfoOfGetTableWithSQL = null;
        MethodInfo m_methodInfoOfGetTable = null;
        MethodInfo m_methodInfoOfCloseConnection = null;
        MethodInfo m_methodInfoOfIs31DB = null;
        MethodInfo m_methodInfoOfUpgrade31To35 = null;
        object obj = null;

        string m_DOConnectionString = string.Empty;
        /// <summary>
        /// Default target connection string, which can be replaced through DHOConnectionString.
        /// CreateConnectionToDHO reads it each time it is called, so a change takes effect from the
        /// next project's connection.
        /// </summary>
        string m_DHOConnectionString = @"Server=workstation.example\diveroffice;Integrated security=SSPI;database=diveroffice";


        /// <summary>
        /// Cancellation flag, written only through the UserCancel property and polled between
        /// import steps. Nothing in this class resets it, so once it is set, later imports stop at
        /// their first check until a caller sets it back to false.
        /// </summary>
        private bool m_userCancel = false;
        /// <summary>
        /// Ids of the source projects to import, filled by callers through the ListOfProject
        /// getter. The list is walked in order, and a duplicated id is imported once per
        /// occurrence.
        /// </summary>
        private List<Int32> m_listOfProjectId=new List<int>();
        #endregion

        #region private method

        #region get win32 real path
        /// <summary>
        /// In case that pen has changed letter of device
        /// </summary>
        /// <param name="lpDeviceName"></param>
        /// <param name="lpTargetPath"></param>
        /// <param name="ucchMax"></param>
        /// <returns></returns>
        [DllImport("kernel32.dll")]
        static extern uint QueryDosDevice(string lpDeviceName, System.Text.StringBuilder lpTargetPath, int ucchMax);

        /// <summary>
        /// Get real path of incomingFilename
        /// </summary>
        /// <param name="fullAppPath"></param>
        /// <returns>real path</returns>
        public string DirectoryInspector(string fullAppPath)
        {
            // Maps a path on a substituted drive to the path on the drive it stands for. If the
            // device target does not contain \??\, which is the case for an ordinary volume, the
            // input is returned unchanged.
            string realPath = fullAppPath;

            // Get disk device name from driver letter
            string deviceName = Path.GetPathRoot(fullAppPath).Replace("\\", "");
            

            // Get device target path from device name
            System.Text.StringBuilder target = new System.Text.StringBuilder(250);
            // The return count of QueryDosDevice is not checked; only the buffer contents decide
            // the result. 250 is both the StringBuilder capacity and the ucchMax argument, so a
            // longer target does not fit.
            QueryDosDevice(deviceName, target, 250);

            if (target.ToString().Contains(@"\??\"))
            {
                // Worked example: for E:\logs\a.db with E: substituted to C:\data, deviceName is
                // "E:" and the target is "\??\C:\data". Remove(0, 4) strips the four-character
                // prefix to give C:\data, and the root "E:\" is cut from the input to leave
                // logs\a.db. Path.Combine then returns C:\data\logs\a.db.
                string partPath = target.ToString().Remove(0, 4);
                realPath = Path.Combine(partPath, fullAppPath.Replace(Path.GetPathRoot(fullAppPath), ""));
            }

            return realPath;
        }
        #endregion
        #endregion

        #region to run event
        /// <summary>
        /// Each Run* helper tests for subscribers first, so raising an event that has no handlers
        /// does nothing.
        /// </summary>
        private void RunUserCancelEvent()
        {
            if (UserCancelEvent != null)
            {
                UserCancelEvent();
            }
        }

        private void RunEndImportingEvent()
        {
            if (EndImportingEvent != null)
            {
                EndImportingEvent();
            }
        }

        /// <summary>
        /// The sender argument is ignored; handlers always receive this controller as sender.
        /// </summary>
        void RunImportingEvent(object sender, ProcessEventArgs e)
        {
            if (Importing != null) { Importing(this, e); }
        }
        #endregion 

        #region public methods

        #region common methods
        /// <summary>
        /// The constructor runs InitializeDO1, which throws DataCEDBException when the helper
        /// assembly, its type or its methods cannot be loaded. In that case GetInstance stores
        /// nothing and throws the same exception.
        /// </summary>
        private ImportDiverOfficeController()
        {
            InitializeDO1();
        }
        /// <summary>
        /// to dispose an instance if it exists
        /// </summary>
        public static void DisposeInstanceIfExists()
        {
            if (m_importDiverOfficeController != null)
            {
                m_importDiverOfficeController.Dispose();
                m_importDiverOfficeController = null;
            }
        }
        /// <summary>
        /// Dispose database anyway
        /// </summary>
        public void Dispose()
        {
            // Clears the DO1 method handles and obj, so DO1 calls on this instance fail
            // afterwards, while CloseConnectionToDO1 returns false. Every close and dispose below
            // swallows its own exception, so one failure does not stop the remaining cleanup.
            m_DOConnectionString = string.Empty;
            m_methodInfoOfGetConnection = null;
            m_methodInfoOfCloseConnection = null;
            m_methodInfoOfGetTableWithSQL = null;
            m_methodInfoOfGetTable = null;
            obj = null;
            // The source connection is closed, disposed and nulled only when its state is
            // something other than Closed.
            if (m_conn != null && m_conn.State != ConnectionState.Closed)
            {
                try
                {
                    m_conn.Close();
                }
                catch (Exception)
                {
                    ;
                }
                finally
                {
                    m_conn.Dispose();
                    m_conn = null;
                }
            }

            if (m_cmd != null)
            {
                try
                {
                    m_cmd.Dispose();
                }
                catch (Exception)
                {
                    ;
                }
                finally { m_cmd = null; }
            }
            if (m_DHOCmd != null)
            {
                try
                {
                    m_DHOCmd.Dispose();
                }
                catch (Exception)
                {
                    ;
                }
                finally { m_DHOCmd = null; }
            }
            // Closing the target connection rolls back any transaction still open on it, and the
            // transaction object is then disposed in the next block.
            if (m_DHOConn != null && m_DHOConn.State != ConnectionState.Closed)
            {
                try
                {
                    m_DHOConn.Close();
                }
                catch (Exception)
                {
                    ;
                }
                finally
                {
                    m_DHOConn.Dispose();
                    m_DHOConn = null;
                }
            }
            if (m_DHOTransaction != null)
            {
                try
                {
                    m_DHOTransaction.Dispose();
                }
                catch (Exception)
                {
                    ;
                }
                finally { m_DHOTransaction = null; }
            }

            // Resets the shared slot, so the next GetInstance constructs a new controller.
            m_importDiverOfficeController = null;
        }

        public static ImportDiverOfficeController GetInstance()
        {
            // Lazy creation. If construction throws, the field stays null and the next call tries
            // again.
            if (m_importDiverOfficeController == null)
            {
                m_importDiverOfficeController = new ImportDiverOfficeController();
            }

            return m_importDiverOfficeController;
        }
        /// <summary>
        /// Show SqlException if an exception catched
        /// </summary>
        /// <param name="e">SqlException</param>
        public void ShowErrors(System.Data.SqlClient.SqlException e)
        {
            // Never returns normally: it always ends by throwing DataDBException with the
            // SqlException as inner exception. The catch blocks that call it therefore turn every
            // SqlException into DataDBException, and the code after those calls runs only on
            // success.
            System.Data.SqlClient.SqlErrorCollection errorsCollection = e.Errors;
            StringBuilder errStrBuilder = new StringBuilder();
            //gets the inner exception, if present
            Exception ex = e.InnerException;

            //goes through each error sent by the server and the use the proper error number to identify the error
            foreach (System.Data.SqlClient.SqlError error in errorsCollection)
            {   
                // Error numbers are written in hexadecimal; for example, Number 547 becomes
                // "0x223". Each server error adds one block of five lines to the message.
                errStrBuilder.Append("\n Error Code: 0x" + error.Number.ToString("X"));
                errStrBuilder.Append("\n Message   : " + error.Message);
                errStrBuilder.Append("\n LineNumber: " + error.LineNumber);
                errStrBuilder.Append("\n Source    : " + error.Source);
                errStrBuilder.Append("\n Procedure : " + error.Procedure);
            }

            //throws the custom exception to the calling process with the complete communication details.
            throw new DataDBException(errStrBuilder.ToString(), e);
        }
        #endregion

        #region import methods 


        #region method for DO2 import
        /// <summary>
        /// to call imformation for each project in list of project id by calling private method "ImportDO2"
        /// </summary>
        public void ImportDO2()
        {
            // m_cmd must already be open on the DO2 source (see DoesExistDO2), because
            // IsDO3Database queries it before any project is read. The layout check runs once and
            // its result applies to every project in the list.
            try
            {
                m_isDO3 = IsDO3Database();

                // The cancel flag is checked only after a whole project returns. A cancelled
                // project has already rolled back or stopped before writing, and the loop then
                // raises UserCancelEvent once and stops.
                foreach (Int32 iD in m_listOfProjectId)
                {
                    ImportDO2(iD);
                    if (m_userCancel)
                    {
                        RunUserCancelEvent();
                        break;
                    }
                }

            }
            catch (Exception) { throw; }
            finally
            {
                // Runs on success, cancel and exception. It closes the target connection, signals
                // the end, and sends Percent 0 so progress listeners reset. The DO2 source
                // connection stays open.
                CloseConnectionToDHO();
                RunEndImportingEvent();
                ProcessEventArgs e = new ProcessEventArgs();
                e.Percent = 0;
                RunImportingEvent(this, e);
            }
        }

        /// <summary>
        /// firstly, to get all data from express database with method starting with "GetDO2..",
        /// then, if user doesn't cancel, to analyze and deal with wrong datatable with method
        /// starting with "ConvertDO2... ",
        /// last, if user doesn't cancel, to get BulkCopy to import data to current database
        /// </summary>
        /// <param name="projectId">the id of project to be inported</param>
        private void ImportDO2(Int32 projectId)
        {

            // CreateConnectionToDHO returns true or throws, so in practice this test never skips
            // the body. A connection failure reaches the caller as DataDBConnectionException.
            if (CreateConnectionToDHO())
            {
                // Step values used below: 1 while reading, 2 while converting, 3 while writing, 4
                // after commit, and 5 on failure. Percent is a counter that runs from 1 to 22
                // across these steps and is set to 0 when a project finishes or fails.
                ProcessEventArgs e = new ProcessEventArgs();

                if (m_userCancel) return;

                //get all data from express database
                DataTable locationTable = new DataTable();
                DataTable loggerTable = new DataTable();
                DataTable dataSeriesTable = new DataTable();
                DataTable manualMeasurementTable = new DataTable();
                DataTable parametersTable = new DataTable();
                DataTable locationLoggerSettingsTable = new DataTable();

                e.Percent = 1;
                e.Step = 1;
                e.ProjectId = projectId;
                RunImportingEvent(this, e);

                // Each read filters by projectId through subqueries on locations, so the tables
                // hold only rows that belong to this source project. A cancel during reading
                // leaves nothing written.
                GetDO2Location(projectId, locationTable);
                if (m_userCancel) return;
                e.Percent = 2;
                RunImportingEvent(this, e);
                GetDO2Logger(projectId, loggerTable);
                if (m_userCancel) return;
                e.Percent = 3;
                RunImportingEvent(this, e);
                GetDO2DataSeries(projectId, dataSeriesTable);
                if (m_userCancel) return;
                e.Percent = 4;
                RunImportingEvent(this, e);
                GetDO2ManualMeasurement(projectId, manualMeasurementTable);
                if (m_userCancel) return;
                e.Percent = 5;
                RunImportingEvent(this, e);
                GetDO2Parameters(projectId, parametersTable);
                if (m_userCancel) return;
                e.Percent = 6;
                RunImportingEvent(this, e);
                GetDO2LocationLoggerSettings(projectId, locationLoggerSettingsTable);
                if (m_userCancel) return;

                //if the version of DO2 is version 2, the data should be convert to version 3 before importing 
                if (!m_isDO3)
                {
                    // Runs only when IsDO3Database found an x column. It removes x, y and z from
                    // locations and adds compensation_type, use_to_reference and the chart limits,
                    // so that the column order matches the target for the ordinal mapping in
                    // ImportDataTable. The location logger settings table is not converted, and
                    // Percent stays at 6 through this step.
                    ConvertDO2LocationsTableToDHO(locationTable);
                    if (m_userCancel) return;
                    e.Percent = 6;
                    e.Step = 2;
                    e.ProjectId = projectId;
                    RunImportingEvent(this, e);
                    ConvertDO2LoggersTableToDHO(loggerTable);
                    if (m_userCancel) return;
                    e.Percent = 6;
                    RunImportingEvent(this, e);
                    ConvertDO2DataSeriesTableToDHO(dataSeriesTable);
                    if (m_userCancel) return;
                    e.Percent = 6;
                    RunImportingEvent(this, e);
                    ConvertDO2ManualMeasurementsTableToDHO(manualMeasurementTable);
                    if (m_userCancel) return;
                    e.Percent = 6;
                    RunImportingEvent(this, e);
                    ConvertDO2ParametersTableToDHO(parametersTable);
                    if (m_userCancel) return;
                }

                
                // Exceptions thrown by the id checks below reach the outer catch, which reports
                // Step 5 and rethrows. Exceptions thrown while writing are handled by the inner
                // catches, which roll back, report Step 5 and let the loop go on to the next
                // project.
                try
                {
                    //Get the current Id of Project
                    e.Percent = 7;
                    RunImportingEvent(this, e);
                    // GetCurrentDHOProjectId returns the highest target project_id, or -1 when the
                    // target has no projects. Example: with target projects 1, 3 and 7, every
                    // imported location gets project_id 7. With no target projects, the source
                    // project_id stays in place.
                    int projectIdOfDHO = GetCurrentDHOProjectId();
                    if (projectIdOfDHO >= 0)
                    {
                        UpdateProjectIdInLocationTable(projectIdOfDHO, locationTable);
                    }

                    //check the locations, loggers, dataseries, parameters, manualmeasurements if user doesn't cancel
                    e.Percent = 8;
                    RunImportingEvent(this, e);
                    if (m_userCancel) return;
                    e.Percent = 9;
                    RunImportingEvent(this, e);
                    // The order of these checks matters. Location ids are remapped first because
                    // data series, measurements and settings refer to them. Loggers come next,
                    // then data series, whose new ids are written into parameters. Parameters come
                    // last because their new ids are written into the logger_data of the already
                    // remapped data series. The settings check compares location_id values that
                    // CheckDO2LocationId has already remapped.
                    CheckDO2LocationId(
                        locationTable, dataSeriesTable, manualMeasurementTable, locationLoggerSettingsTable);
                    if (m_userCancel) return;
                    e.Percent = 10;
                    RunImportingEvent(this, e);
                    if (m_userCancel) return;
                    e.Percent = 11;
                    RunImportingEvent(this, e);
                    CheckDO2LoggerId(loggerTable, dataSeriesTable, locationLoggerSettingsTable);
                    if (m_userCancel) return;
                    e.Percent = 12;
                    RunImportingEvent(this, e);
                    CheckDO2DataSeriesId(dataSeriesTable, parametersTable);
                    if (m_userCancel) return;
                    e.Percent = 13;
                    RunImportingEvent(this, e);
                    CheckDO2ParameterId(parametersTable, dataSeriesTable);
                    if (m_userCancel) return;
                    e.Percent = 14;
                    RunImportingEvent(this, e);
                    CheckDO2MeasurementId(manualMeasurementTable);
                    if (m_userCancel) return;
                    e.Percent = 15;
                    RunImportingEvent(this, e);
                    CheckDO2LocationLoggerSettingsId(locationLoggerSettingsTable);
                    if (m_userCancel) return;
                    e.Percent = 15;
                    RunImportingEvent(this, e);

                    //with transaction beginning to import data
                    try
                    {
                        // The transaction starts only after every lookup and remapping is done, so
                        // those reads run outside it. All six bulk copies below share it.
                        m_DHOTransaction = m_DHOConn.BeginTransaction();
                        m_DHOCmd.Transaction = m_DHOTransaction;

                        if (m_userCancel) return;
                        e.Percent = 16;
                        e.Step = 3;
                        e.ProjectId = projectId;
                        RunImportingEvent(this, e);
                        // Tables are written so that rows which are referenced come before rows
                        // that refer to them: locations and loggers before data series and
                        // settings, and data series before parameters. This follows the links that
                        // the checks above rewrote.
                        ImportDataTable(locationTable, "locations");
                        if (m_userCancel)
                        {
                            // A cancel during writing rolls back everything this project has
                            // copied so far. The public loop then raises UserCancelEvent.
                            m_DHOTransaction.Rollback();
                            return;
                        }

                        e.Percent = 17;
                        RunImportingEvent(this, e);
                        ImportDataTable(loggerTable, "loggers");
                        if (m_userCancel)
                        {
                            m_DHOTransaction.Rollback();
                            return;
                        }

                        e.Percent = 18;
                        RunImportingEvent(this, e);
                        ImportDataTable(dataSeriesTable, "dataseries");
                        if (m_userCancel)
                        {
                            m_DHOTransaction.Rollback();
                            return;
                        }

                        e.Percent = 19;
                        RunImportingEvent(this, e);
                        ImportDataTable(locationLoggerSettingsTable, "locationLoggerSettings");
                        if (m_userCancel)
                        {
                            m_DHOTransaction.Rollback();
                            return;
                        }
                        e.Percent = 20;
                        RunImportingEvent(this, e);
                        ImportDataTable(manualMeasurementTable, "manualmeasurements");
                        if (m_userCancel)
                        {
                            m_DHOTransaction.Rollback();
                            return;
                        }

                        e.Percent = 21;
                        RunImportingEvent(this, e);
                        ImportDataTable(parametersTable, "parameters");
                        if (m_userCancel)
                        {
                            m_DHOTransaction.Rollback();
                            return;
                        }
                        e.Percent = 22;
                        RunImportingEvent(this, e);
                        // After the commit, Step 4 with Success true and Percent 0 marks the
                        // project as done.
                        m_DHOTransaction.Commit();

                        e.Percent = 0;
                        e.Step = 4;
                        e.ProjectId = projectId;
                        e.Success = true;
                        RunImportingEvent(this, e);
                    }
                    catch (System.Data.SqlClient.SqlException)
                    {
                        // SqlException and every other exception are handled the same way here:
                        // rollback, then Step 5 with Percent 0. Nothing is rethrown, so the public
                        // loop continues with the next project.
                        m_DHOTransaction.Rollback();
                        e.Percent = 0;
                        e.Step = 5;
                        e.ProjectId = projectId;
                        RunImportingEvent(this, e);
                    }
                    catch (Exception)
                    {
                        m_DHOTransaction.Rollback();
                        e.Percent = 0;
                        e.Step = 5;
                        e.ProjectId = projectId;
                        RunImportingEvent(this, e);
                    }
                }
                catch (Exception ex)
                {
                    // Reached when a remapping or lookup throws before the transaction starts, or
                    // when a rollback in the inner catches fails. It reports Step 5 and rethrows,
                    // which ends the public loop, and that loop's finally still closes the target
                    // and raises EndImportingEvent.
                    e.Percent = 0;
                    e.Step = 5;
                    e.ProjectId = projectId;
                    RunImportingEvent(this, e);
                    throw ex;
                }
            }
        }
        #endregion

        #region method for DO1  Import
        /// <summary>
        /// to call imformation for each project in list of project id by calling private method "ImportDO1"
        /// </summary>
        public void ImportDO1()
        {
            try
            {
                // Same loop as ImportDO2, but without a version check, because the DO1 converters
                // test for each column on their own. The DO1 name set through DatabaseNameOfDO1 is
                // passed along with each id.
                foreach (Int32 iD in m_listOfProjectId)
                {
                    ImportDO1(iD,m_databaseNameOfDO1);
                    if (m_userCancel)
                    {
                        RunUserCancelEvent();
                        break;
                    }
                }

            }
            catch (Exception) { throw; }
            finally
            {
                CloseConnectionToDHO();
                RunEndImportingEvent();
                ProcessEventArgs e = new ProcessEventArgs();
                e.Percent = 0;
                RunImportingEvent(this, e);
            }
        }
        /// <summary>
        /// firstly, to get all data from express database with method starting with "GetDO1...",
        /// then, if user doesn't cancel, to analyze and deal with wrong datatable with method
        /// starting with "ConvertDO1... ",
        /// last, if user doesn't cancel, to get BulkCopy to import data to current database
        /// </summary>
        /// <param name="projectId">the id of project to be inported</param>
        private void ImportDO1(Int32 projectId,string databaseName)
        {
            // Unlike the DO2 path, all source tables are read through the helper before the target
            // connection is opened, and each read returns a new DataTable.
            bool bToContinue = false;
            ProcessEventArgs e = new ProcessEventArgs();
            // The first read happens before any progress is raised; the first Step 1 event follows
            // it.
            DataTable locationTable = GetDO1Location(projectId);

            if (m_userCancel) return;
            e.Percent = 1;
            e.Step = 1;
            e.ProjectId = projectId;
            RunImportingEvent(this, e);
            DataTable loggerTable = GetDO1Logger(projectId);
            if (m_userCancel) return;
            e.Percent = 2;
            RunImportingEvent(this, e);
            DataTable dataSeriesTable = GetDO1DataSeries(projectId);
            if (m_userCancel) return;
            e.Percent = 3;
            RunImportingEvent(this, e);
            DataTable manualMeasurementTable = GetDO1ManualMeasurement(projectId);
            if (m_userCancel) return;
            e.Percent = 4;
            RunImportingEvent(this, e);
            DataTable parametersTable = GetDO1Parameters(projectId);
            if (m_userCancel) return;
            // This table has no columns and no rows. The location and logger checks therefore loop
            // over zero settings rows, and the table is never bulk copied.
            DataTable locationLoggerSettingsTable = new DataTable();
            
            e.Percent = 5;
            RunImportingEvent(this, e);
            try
            {
                // Returns true or throws, like the DO2 path. A connection failure reaches the
                // outer catch and is rethrown.
                bToContinue = CreateConnectionToDHO();
                if (bToContinue)
                {
                    if (m_userCancel) return;
                    // These converters add a column only when TableContainsColumn does not find
                    // it, so a source that already has the newer layout passes through with only
                    // its id columns made writable.
                    ConvertDO1LocationsTableToDO2(locationTable);
                    if (m_userCancel) return;
                    e.Percent = 6;
                    e.Step = 2;
                    e.ProjectId = projectId;
                    RunImportingEvent(this, e);
                    ConvertDO1LoggersTableToDO2(loggerTable);
                    if (m_userCancel) return;
                    e.Percent = 7;
                    RunImportingEvent(this, e);
                    ConvertDO1DataSeriesTableToDO2(dataSeriesTable);
                    if (m_userCancel) return;
                    e.Percent = 8;
                    RunImportingEvent(this, e);
                    ConvertDO1ManualMeasurementsTableToDO2(manualMeasurementTable);
                    if (m_userCancel) return;
                    e.Percent = 9;
                    RunImportingEvent(this, e);
                    ConvertDO1ParametersTableToDO2(parametersTable);
                    if (m_userCancel) return;
                   
                    e.Percent = 10;
                    RunImportingEvent(this, e);
                    
                    // Same reassignment as in the DO2 path: every location moves to the target's
                    // highest project_id, if one exists.
                    int projectIdOfDHO = GetCurrentDHOProjectId();
                    if (projectIdOfDHO >= 0)
                    {
                        if (m_userCancel) return;
                        UpdateProjectIdInLocationTable(projectIdOfDHO, locationTable);
                    }
                   
                    if (m_userCancel) return;
                    e.Percent = 11;
                    RunImportingEvent(this, e);
                    // Same remapping order as in the DO2 path. Progress is raised only around the
                    // location and logger checks, and the settings check is not run because this
                    // path reads no settings.
                    CheckDO2LocationId(
                        locationTable, dataSeriesTable, manualMeasurementTable, locationLoggerSettingsTable);
                    if (m_userCancel) return;
                    e.Percent = 12;
                    RunImportingEvent(this, e);
                    CheckDO2LoggerId(loggerTable, dataSeriesTable,locationLoggerSettingsTable);
                    if (m_userCancel) return;
                    CheckDO2DataSeriesId(dataSeriesTable, parametersTable);
                    if (m_userCancel) return;
                    CheckDO2ParameterId(parametersTable, dataSeriesTable);
                    if (m_userCancel) return;
                    CheckDO2MeasurementId(manualMeasurementTable);
                    e.Percent = 13;
                    RunImportingEvent(this, e);

                    // One transaction covers all five DO1 tables. A cancel between writes rolls
                    // back what was copied.
                    try
                    {
                        if (m_userCancel) return;
                        m_DHOTransaction = m_DHOConn.BeginTransaction();
                        m_DHOCmd.Transaction = m_DHOTransaction;

                        if (m_userCancel)    return;
                        e.Step = 3;
                        e.ProjectId = projectId;
                        e.Percent = 15;
                        RunImportingEvent(this, e);
                        ImportDataTable(locationTable, "locations");
                        if (m_userCancel)
                        {
                            m_DHOTransaction.Rollback();
                            return;
                        }

                        e.Percent = 16;
                        RunImportingEvent(this, e);
                        ImportDataTable(loggerTable, "loggers");
                        if (m_userCancel)
                        {
                            m_DHOTransaction.Rollback();
                            return;
                        }
                        e.Percent = 17;
                        RunImportingEvent(this, e);
                        ImportDataTable(dataSeriesTable, "dataseries");
                        if (m_userCancel)
                        {
                            m_DHOTransaction.Rollback();
                            return;
                        }
                        e.Percent = 18;
                        RunImportingEvent(this, e);
                        ImportDataTable(manualMeasurementTable, "manualmeasurements");
                        if (m_userCancel)
                        {
                            m_DHOTransaction.Rollback();
                            return;
                        }
                        e.Percent = 19;
                        RunImportingEvent(this, e);
                        ImportDataTable(parametersTable, "parameters");
                        if (m_userCancel)
                        {
                            m_DHOTransaction.Rollback();
                            return;
                        }
                        // Success is reported with Step still 3 and Percent 20, whereas the DO2
                        // path reports Step 4 and Percent 0.
                        m_DHOTransaction.Commit();
                        e.Percent = 20;
                        e.ProjectId = projectId;
                        e.Success=true;
                        RunImportingEvent(this, e);
                    }
                    catch (System.Data.SqlClient.SqlException)
                    {
                        // The SqlException path rolls back before it reports, while the general
                        // path reports Step 5 first and then rolls back. Neither path rethrows, so
                        // the loop continues.
                        m_DHOTransaction.Rollback();
                        e.Percent = 0;
                        e.Step=5;
                        RunImportingEvent(this, e);
                    }
                    catch (Exception)
                    {
                        e.Percent = 0;
                        e.Step = 5;
                        RunImportingEvent(this, e);
                        m_DHOTransaction.Rollback();
                    }
                }
            }
            catch (Exception ex)
            {
                // Reports Percent 0 with whatever Step was last set, then rethrows, which ends the
                // public DO1 loop.
                e.Percent = 0;
                RunImportingEvent(this, e);
                throw ex;
            }

        }
        #endregion

        #region method for DO2
        /// <summary>
        /// check the existence of DO Express
        /// </summary>
        /// <returns></returns>
        public bool DoesExistDO2()
        {
            bool bDoesExist = false;
            try
            {
                // Builds a connection string for a named instance on the local machine with
                // Windows authentication. If the connection opens, m_conn and m_cmd stay open for
                // the DO2 reads.
                string machineName = System.Environment.MachineName;
                string connectionString = @"Server=" + machineName +
                    @"\DIVEROFFICE;Integrated security=SSPI;database=DIVEROFFICE";

                // CreateExpressDataBaseConnection returns true or throws, so this method returns
                // true or throws DataDBConnectionException. A missing instance shows up as an
                // exception, not as false.
                if (CreateExpressDataBaseConnection(connectionString))
                {
                    bDoesExist = true;
                }
            }
            catch (DataDBConnectionException dbe)
            {
                throw dbe;
            }
            return bDoesExist;
        }
        /// <summary>
        /// test the correctness of connectionString
        /// </summary>
        /// <param name="connString"></param>
        /// <returns></returns>
        private bool CreateExpressDataBaseConnection(string connString)
        {
            // Overwrites the shared m_conn and m_cmd. A SqlException from Open is wrapped in
            // DataDBConnectionException with the original kept as inner exception, so result is
            // never false on return.
            bool result = true;
            try
            {
                m_conn = new System.Data.SqlClient.SqlConnection(connString);
                m_conn.Open();
                m_cmd = m_conn.CreateCommand();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                result = false;
                DataDBConnectionException sqlce = new DataDBConnectionException(ex.Message, ex);
                throw sqlce;
            }
            finally
            {
                ;
            }
            return result;
        }
        /// <summary>
        /// get all projects in DO Express with structure of their names and their ids
        /// </summary>
        /// <returns>projects' structure</returns>
        public System.Data.DataTable GetDO2Projects()
        {
            // Returns project_name and project_id for every source project, sorted by name. It
            // needs the open m_conn from DoesExistDO2.
            System.Data.DataTable projectTable = new System.Data.DataTable();

            GetProjectList(projectTable);

            return projectTable;
        }
        /// <summary>
        /// get the project name by the id
        /// </summary>
        /// <param name="projectId">the id of project in DO Express</param>
        /// <returns>the name of project</returns>
        private string GetDO2ProjectName(Int32 projectId)
        {
            string projectTable = string.Empty;
            try
            {
                System.Data.DataTable dt = new DataTable();
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT project_name,project_id FROM Projects ORDER BY project_name";
                
                System.Data.SqlClient.SqlDataAdapter da
                    = new System.Data.SqlClient.SqlDataAdapter(m_cmd);

                dt.Clear();
                da.Fill(dt);
                // The name is taken only when the query returns exactly one row; otherwise the
                // empty string is returned.
                if (dt.Rows.Count == 1)
                {
                    projectTable = dt.Rows[0]["project_name"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }

            return projectTable;
        }
        /// <summary>
        /// get all project infomation with id and name from DO Express
        /// </summary>
        /// <param name="iDT">the datatable to be got to return the project's structure</param>
        private void GetProjectList(System.Data.DataTable iDT)
        {
            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT project_name,project_id FROM Projects ORDER BY project_name";
                
                System.Data.SqlClient.SqlDataAdapter da
                    = new System.Data.SqlClient.SqlDataAdapter(m_cmd);
                // Clear removes earlier rows but keeps the columns, so a table passed in again is
                // refilled instead of being appended to.
                iDT.Clear();
                da.Fill(iDT);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
        }
        #region get Data from database DO and DHO
        /// <summary>
        /// get the locations' data in DO Express through projectId
        /// </summary>
        /// <param name="projectId">the if of project in DO Express</param>
        /// <param name="locationTable">store location information returned</param>
        private void GetDO2Location(Int32 projectId, DataTable locationTable)
        {
            try
            {
                // Example: project 5 produces "select * from locations where project_id=5". Fill
                // creates the columns on first use, and later fills of the same table reuse them.
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "select * from locations where project_id="
                    + projectId.ToString();

                System.Data.SqlClient.SqlDataAdapter da
                    = new System.Data.SqlClient.SqlDataAdapter(m_cmd);

                locationTable.Clear();
                da.Fill(locationTable);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
        }
        /// <summary>
        /// get the logger' data in DO Express through projectId
        /// </summary>
        /// <param name="projectId">the if of project in DO Express</param>
        /// <param name="loggerTable">store logger information returned</param>
        private void GetDO2Logger(Int32 projectId, DataTable loggerTable)
        {
            try
            {
                m_cmd.Parameters.Clear();
                // Loggers are found through the project's data series, so a logger with no data
                // series in this project is not read. A logger used by several data series comes
                // back once because of the IN subquery.
                m_cmd.CommandText = "select * from loggers where logger_id in"
                     + "(select logger_id from dataSeries where location_id in"
                     + "(select location_id from locations where project_id ="
                     + projectId.ToString() + " ))";

                System.Data.SqlClient.SqlDataAdapter da
                    = new System.Data.SqlClient.SqlDataAdapter(m_cmd);

                loggerTable.Clear();
                da.Fill(loggerTable);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
        }
        /// <summary>
        /// get the dataseries' data in DO Express through projectId
        /// </summary>
        /// <param name="projectId">the if of project in DO Express</param>
        /// <param name="dataSeriesTable">store dataseries information returned</param>
        private void GetDO2DataSeries(Int32 projectId, DataTable dataSeriesTable)
        {
            try
            {
                m_cmd.Parameters.Clear();
                // Data series are selected through the project's locations, so series at locations
                // of other projects are excluded.
                m_cmd.CommandText = "select * from dataSeries where location_id in"
                        + "(select location_id from locations where project_id ="
                        + projectId.ToString() + " )";

                System.Data.SqlClient.SqlDataAdapter da
                    = new System.Data.SqlClient.SqlDataAdapter(m_cmd);

                dataSeriesTable.Clear();
                da.Fill(dataSeriesTable);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
        }
        /// <summary>
        /// get the parameters' data in DO Express through projectId
        /// </summary>
        /// <param name="projectId">the if of project in DO Express</param>
        /// <param name="parametersTable">store parameters information returned</param>
        private void GetDO2Parameters(Int32 projectId, DataTable parametersTable)
        {
            try
            {
                m_cmd.Parameters.Clear();
                // Parameters are reached through data series and then locations, so only
                // parameters of this project's data series are read.
                m_cmd.CommandText = "select * from parameters where data_series_id in "
                       + "(select data_series_id from dataSeries where location_id in"
                       + "(select location_id from locations where project_id ="
                       + projectId.ToString() + " ))";

                System.Data.SqlClient.SqlDataAdapter da
                    = new System.Data.SqlClient.SqlDataAdapter(m_cmd);

                parametersTable.Clear();
                da.Fill(parametersTable);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
        }
        /// <summary>
        /// get the manual measurement' data in DO Express through projectId
        /// </summary>
        /// <param name="projectId">the if of project in DO Express</param>
        /// <param name="manualMeasurementTable">store manual measurement information returned</param>
        private void GetDO2ManualMeasurement(Int32 projectId, DataTable manualMeasurementTable)
        {
            try
            {
                m_cmd.Parameters.Clear();
                // Manual measurements are selected through the project's location ids.
                m_cmd.CommandText = @"select * from manualmeasurements where location_id in"
                     + "(select location_id from locations where project_id ="
                     + projectId.ToString() + " )";

                System.Data.SqlClient.SqlDataAdapter da
                    = new System.Data.SqlClient.SqlDataAdapter(m_cmd);

                manualMeasurementTable.Clear();
                da.Fill(manualMeasurementTable);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
        }
        /// <summary>
        /// GetDO2LocationLogger
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="LocationLoggerTable"></param>
        private void GetDO2LocationLoggerSettings(Int32 projectId, DataTable LocationLoggerTable)
        {
            try
            {
                m_cmd.Parameters.Clear();
                // Settings rows are selected through the project's location ids. Only the DO2 path
                // reads this table.
                m_cmd.CommandText = "select * from locationloggersettings where location_id in "
                 + "(select location_id from locations where project_id ="
                     + projectId.ToString() + " )";

                System.Data.SqlClient.SqlDataAdapter da
                    = new System.Data.SqlClient.SqlDataAdapter(m_cmd);

                LocationLoggerTable.Clear();
                da.Fill(LocationLoggerTable);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
        }
        #endregion
        private void UpdateProjectIdInLocationTable(Int32 projectIdOfDHO, DataTable locationTable)
        {
            // Overwrites project_id in every location row; an empty table is left as it is.
            int iCount = locationTable.Rows.Count;
            for (int i = 0; i < iCount; i++)
            {
                locationTable.Rows[i]["project_id"] = projectIdOfDHO;
            }
        }

        private void KickAllConnection()
        {
            // Sets the named database to single-user mode with ROLLBACK IMMEDIATE, which ends
            // other sessions and rolls back their open transactions. The statement runs on the DO2
            // source command m_cmd.
            String sqlSetSingle = "ALTER DATABASE DiverOffice SET SINGLE_USER WITH ROLLBACK IMMEDIATE";

            try
            {
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = sqlSetSingle;
                m_cmd.ExecuteNonQuery();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
        }
        #region method for dealing wrong data 
        #region DO2
        private void ConvertDO2LocationsTableToDHO(DataTable locationsTable)
        {
            // DataColumnCollection.Remove throws ArgumentException when a column is missing. This
            // converter runs only after IsDO3Database found x, and it expects y and z to be there
            // as well.
            locationsTable.Columns.Remove("x");
            locationsTable.Columns.Remove("y");
            locationsTable.Columns.Remove("z");
            // The id columns are made writable because the checks later assign new ids to them.
            locationsTable.Columns["project_id"].ReadOnly = false;
            locationsTable.Columns["location_id"].ReadOnly = false;
        }
        private void ConvertDO2LoggersTableToDHO(DataTable loggersTable)
        {
            loggersTable.Columns["logger_id"].ReadOnly = false;
        }
        private void ConvertDO2DataSeriesTableToDHO(DataTable dataSeriesTable)
        {
            // The column is added with DBNull in every row and then filled with 1. AllowDBNull is
            // set to false only after filling, because setting it while nulls remain throws.
            dataSeriesTable.Columns.Add("compensation_type", System.Type.GetType("System.Int32"));
            dataSeriesTable.Columns["compensation_type"].ReadOnly = false;
            int iCount = dataSeriesTable.Rows.Count;
            for (int i = 0; i < iCount; i++)
            {
                dataSeriesTable.Rows[i]["compensation_type"] = 1;
            }
            dataSeriesTable.Columns["compensation_type"].AllowDBNull = false;

            dataSeriesTable.Columns["location_id"].ReadOnly = false;
            dataSeriesTable.Columns["data_series_id"].ReadOnly = false;
            dataSeriesTable.Columns["logger_id"].ReadOnly = false;
            dataSeriesTable.Columns["logger_data"].ReadOnly = false;
        }
        private void ConvertDO2ParametersTableToDHO(DataTable parametersTable)
        {
            // The chart limit columns are added as nullable doubles and left as DBNull in every
            // row.
            parametersTable.Columns.Add("chart_max_value", System.Type.GetType("System.Double"));
            parametersTable.Columns.Add("chart_min_value", System.Type.GetType("System.Double"));
            parametersTable.Columns["data_series_id"].ReadOnly = false;
            parametersTable.Columns["parameter_id"].ReadOnly = false;
        }
        private void ConvertDO2ManualMeasurementsTableToDHO(DataTable manualMeasurementsTable)
        {
            // Same fill-then-restrict order as compensation_type: every row gets false before
            // nulls are disallowed.
            manualMeasurementsTable.Columns.Add("use_to_reference", System.Type.GetType("System.Boolean"));
            manualMeasurementsTable.Columns["use_to_reference"].ReadOnly = false;
            int iCount = manualMeasurementsTable.Rows.Count;
            for (int i = 0; i < iCount; i++)
            {
                manualMeasurementsTable.Rows[i]["use_to_reference"] = false;
            }
            manualMeasurementsTable.Columns["use_to_reference"].AllowDBNull = false;

            manualMeasurementsTable.Columns["location_id"].ReadOnly = false;
            manualMeasurementsTable.Columns["measurement_id"].ReadOnly = false;
        }
        private bool CloseConnectionToDO2()
        {
            // Disposes the command and closes the connection only while the connection is
            // Connecting or Open. The fields keep their objects afterwards.
            bool result = true;
            try
            {
                if (m_conn != null)
                {
                    if (m_conn.State == ConnectionState.Connecting || m_conn.State == ConnectionState.Open)
                    {
                        m_cmd.Dispose();
                        m_conn.Close();
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                result = false;
                DataDBConnectionException sqlce = new DataDBConnectionException(ex.Message, ex);
                throw sqlce;
            }
            finally
            {
                ;
            }
            return result;
        }
        #endregion
        #region DO1
        public System.Data.DataTable GetDO1Projects(string databaseName)
        {
            // Runs the query through the helper's SendQuery, invoked by reflection on obj, and
            // loads the returned IDataReader into a new table.
            DataTable projectsTable = new System.Data.DataTable();
            String strSQL = "SELECT project_id, project_name FROM Projects";

            IDataReader idr = (IDataReader)m_methodInfoOfGetTableWithSQL.Invoke(obj,
            new object[] { strSQL });
            projectsTable.Load(idr);

            return projectsTable;
        }
        public bool InitializeDO1()
        {
            // Three stages: load the helper assembly, create the helper type, and look up its
            // methods. Each failure is thrown as DataCEDBException with one flag set (MissDLL,
            // MissSQLCE, ExceptionOfConnectDB or ExceptionOfImportingTable), so the method returns
            // true or throws.
            bool result = true;
            DataCEDBException sqlce = new DataCEDBException();
            try
            {
                // Assembly.Load with a simple name resolves through the application's normal
                // probing, and a missing file raises FileNotFoundException.
                assembly = Assembly.Load("Telnetia.DiverOffice.SqlCeCommands");
            }
            catch (FileNotFoundException ex)
            {
                result = false;
                sqlce = new DataCEDBException(
                    "Telnetia.DiverOffice.SqlCeCommands.dll could not be found.",
                    ex.InnerException);
                sqlce.MissDLL = true;
                throw sqlce;

            }
            obj = new Object();
            try
            {
                // If GetType finds nothing, CreateInstance receives null and throws
                // ArgumentNullException with no inner exception, which leads to the
                // ExceptionOfConnectDB branch with a null inner exception.
                SSCEDatabase = assembly.GetType("Telnetia.DiverOffice.SqlCeCommands.SqlCeCommands");
                obj = Activator.CreateInstance(SSCEDatabase);
            }
            catch (Exception ex)
            {
                // Activator.CreateInstance wraps exceptions thrown by the constructor in
                // TargetInvocationException. A FileNotFoundException inside it means the helper's
                // constructor could not load one of its own dependencies, which is reported as
                // MissSQLCE.
                if (ex.InnerException is FileNotFoundException)
                {
                    sqlce = new DataCEDBException(string.Empty, ex.InnerException);
                    sqlce.MissSQLCE = true;
                    throw sqlce;
                }
                else
                {
                    result = false;
                    sqlce = new DataCEDBException(string.Empty, ex.InnerException);
                    sqlce.ExceptionOfConnectDB = true;
                    throw sqlce;
                }
            }
            try
            {
                // GetMethod returns null when a name is missing, so this block throws only in
                // cases such as AmbiguousMatchException for overloaded names, which end up in
                // ExceptionOfImportingTable.
                m_methodInfoOfGetTable = SSCEDatabase.GetMethod("GetAllDataFromTable");
                m_methodInfoOfGetTableWithSQL = SSCEDatabase.GetMethod("SendQuery");
                m_methodInfoOfGetConnection = SSCEDatabase.GetMethod("CreateConnection");
                m_methodInfoOfCloseConnection = SSCEDatabase.GetMethod("CloseConnection");
                m_methodInfoOfIs31DB = SSCEDatabase.GetMethod("Is31Database");
                m_methodInfoOfUpgrade31To35 = SSCEDatabase.GetMethod("UpgradeDB31To35");
            }
            catch (Exception ex)
            {
                result = false;
                sqlce = new DataCEDBException(string.Empty, ex.InnerException);
                sqlce.ExceptionOfImportingTable = true;
                throw sqlce;
            }

            return result;
        }
        /// <summary>
        /// test whether the DO1 database could be connected
        /// </summary>
        /// <param name="databaseName"></param>
        /// <returns></returns>
        public bool CouldConnectDO1DataBase(string databaseName)
        {
            // Invokes the helper's CreateConnection with the database name and returns its bool
            // result.
            bool result = true;
            DataCEDBException sqlce = new DataCEDBException();
            try
            {
                object[] myArray = new object[1];
                myArray[0] = @databaseName;
                result = (bool)m_methodInfoOfGetConnection.Invoke(obj, myArray);

            }
            catch (Exception ex)
            {
                // MethodInfo.Invoke wraps the helper's exceptions in TargetInvocationException.
                // The inner exception decides the flag: FileNotFoundException sets MissSQLCE, and
                // anything else sets ExceptionOfConnectDB.
                if (ex.InnerException is FileNotFoundException)
                {
                    sqlce = new DataCEDBException(string.Empty, ex.InnerException);
                    sqlce.MissSQLCE = true;
                    throw sqlce;
                }
                else
                {
                    result = false;
                    sqlce = new DataCEDBException(string.Empty, ex.InnerException);
                    sqlce.ExceptionOfConnectDB = true;
                    throw sqlce;
                }
            }
            finally
            {
                ;
            }

            return result;
        }
        public bool UpgradeDatabaseFile(string databaseName)
        {
            // Invokes the helper's UpgradeDB31To35 with the file name and returns its result.
            // Failures are mapped to the same flags as in CouldConnectDO1DataBase.
            bool result = true;
            DataCEDBException sqlce = new DataCEDBException();
            try
            {
                object[] myArray = new object[1];
                myArray[0] = databaseName;
                result = (Boolean)m_methodInfoOfUpgrade31To35.Invoke(obj, myArray);

            }
            catch (Exception ex)
            {
                if (ex.InnerException is FileNotFoundException)
                {
                    sqlce = new DataCEDBException(string.Empty, ex.InnerException);
                    sqlce.MissSQLCE = true;
                    throw sqlce;
                }
                else
                {
                    result = false;
                    sqlce = new DataCEDBException(string.Empty, ex.InnerException);
                    sqlce.ExceptionOfConnectDB = true;
                    throw sqlce;
                }
            }

            return result;
        }
        public bool Is31DB(string databaseName)
        {
            // Invokes the helper's Is31Database with the file name. A failure is thrown with a
            // flag rather than returned as false.
            bool result = false;
            DataCEDBException sqlce = new DataCEDBException();
            try
            {
                object[] myArray = new object[1];
                myArray[0] = databaseName;
                result = (Boolean)m_methodInfoOfIs31DB.Invoke(obj, myArray);
            }
            catch (Exception ex)
            {
                if (ex.InnerException is FileNotFoundException)
                {
                    sqlce = new DataCEDBException(string.Empty, ex.InnerException);
                    sqlce.MissSQLCE = true;
                    throw sqlce;
                }
                else
                {
                    result = false;

                    sqlce = new DataCEDBException(string.Empty, ex.InnerException);
                    sqlce.ExceptionOfConnectDB = true;
                    throw sqlce;
                }
            }
            return result;
        }
        public bool CloseConnectionToDO1()
        {
            // Returns false without calling the helper when the close handle is null, for example
            // after Dispose; otherwise it returns the helper's result.
            bool result = false;

            try
            {
                if (m_methodInfoOfCloseConnection != null)
                {
                    object[] myArray = new object[0];
                    result = (Boolean)m_methodInfoOfCloseConnection.Invoke(obj, myArray);
                }
            }
            catch (Exception)
            {
                throw;
            }

            return result;
        }

        /// <summary>
        /// get the project name by the id
        /// </summary>
        /// <param name="projectId">the id of project in DO Express</param>
        /// <returns>the name of project</returns>
        private String GetDO1ProjectName(Int32 projectId)
        {
            DataTable projectTable = new DataTable();
            String strProjectName = string.Empty;
            try
            {
                String strSQL =
                "select project_name,project_id from projects where project_id="
              + projectId.ToString();
                // The project id is appended to the SQL text as an integer. The name is returned
                // only when exactly one row comes back.
                IDataReader idr = (IDataReader)m_methodInfoOfGetTableWithSQL.Invoke(obj,
                 new object[] { strSQL });
                projectTable.Load(idr);

                if (projectTable.Rows.Count == 1)
                {
                    strProjectName = projectTable.Rows[0]["project_name"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }

            return strProjectName;
        }

        #region get Data from CE database DO1 and DHO
        /// <summary>
        /// get the locations' data in DO Express through projectId
        /// </summary>
        /// <param name="projectId">the if of project in DO Express</param>
        private DataTable GetDO1Location(Int32 projectId)
        {
            // Errors from the invoked query arrive wrapped in TargetInvocationException, which the
            // SqlException handler here does not catch, so they propagate to the caller unchanged.
            // The same holds for the other DO1 reads.
            DataTable locationTable = new DataTable();

            try
            {
                String strSQL =
                "select * from locations where project_id="
              + projectId.ToString();
                IDataReader idr = (IDataReader)m_methodInfoOfGetTableWithSQL.Invoke(obj,
                 new object[] { strSQL });
                locationTable.Load(idr);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }

            return locationTable;
        }
        /// <summary>
        /// get the logger' data in DO Express through projectId
        /// </summary>
        /// <param name="projectId">the if of project in DO Express</param>
        private DataTable GetDO1Logger(Int32 projectId)
        {
            DataTable loggerTable = new DataTable();

            // Same logger selection as GetDO2Logger, through data series and then locations, but
            // sent to the DO1 helper.
            String strSQL =
            "select * from loggers where logger_id in"
          + "(select logger_id from dataSeries where location_id in"
          + "(select location_id from locations where project_id ="
          + projectId.ToString() + " ))";
            try
            {
                IDataReader idr = (IDataReader)m_methodInfoOfGetTableWithSQL.Invoke(obj,
                 new object[] { strSQL });
                loggerTable.Load(idr);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }

            return loggerTable;
        }
        /// <summary>
        /// get the dataseries' data in DO Express through projectId
        /// </summary>
        /// <param name="projectId">the if of project in DO Express</param>
        private DataTable GetDO1DataSeries(Int32 projectId)
        {
            DataTable dataSeriesTable = new DataTable();

            // Same selection as GetDO2DataSeries: data series whose location belongs to the
            // project.
            String strSQL =
            "select * from dataseries where location_id in ( select location_id from locations where project_id="
          + projectId.ToString() + ")";
            try
            {
                IDataReader idr = (IDataReader)m_methodInfoOfGetTableWithSQL.Invoke(obj,
                 new object[] { strSQL });
                dataSeriesTable.Load(idr);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }

            return dataSeriesTable;
        }
        /// <summary>
        /// get the parameters' data in DO Express through projectId
        /// </summary>
        /// <param name="projectId">the if of project in DO Express</param>
        private DataTable GetDO1Parameters(Int32 projectId)
        {
            DataTable parametersTable = new DataTable();

            // Parameters are reached through data series and then locations of the project.
            String strSQL = "select * from parameters where data_series_id in "
           + "( select data_series_id from dataseries where location_id in "
           + "( select location_id from locations where project_id="
           + projectId.ToString() + "))";
            try
            {
                IDataReader idr = (IDataReader)m_methodInfoOfGetTableWithSQL.Invoke(obj,
                 new object[] { strSQL });
                parametersTable.Load(idr);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }

            return parametersTable;
        }
        /// <summary>
        /// get the manual measurement' data in DO Express through projectId
        /// </summary>
        /// <param name="projectId">the if of project in DO Express</param>
        private DataTable GetDO1ManualMeasurement(Int32 projectId)
        {
            DataTable manualMeasurementTable = new DataTable();
            // Manual measurements are selected by the project's location ids.
            String strSQL = "select * from manualmeasurements where location_id "
             + " in ( select location_id from locations where project_id="
             + projectId.ToString() + ")";
            try
            {
                IDataReader idr = (IDataReader)m_methodInfoOfGetTableWithSQL.Invoke(obj,
                  new object[] { strSQL });
                manualMeasurementTable.Load(idr);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }

            return manualMeasurementTable;
        }

        #endregion

        #region method for dealing wrong data 
        private void ConvertDO1LocationsTableToDO2(DataTable locationsTable)
        {
            // Every column test uses TableContainsColumn, which ignores case and surrounding
            // spaces, so x, y and z are removed only if present and the cable-length columns are
            // added only if missing.
            bool bFound = false;
            if (TableContainsColumn(locationsTable, "x"))
            {
                locationsTable.Columns.Remove("x");
            }
            if (TableContainsColumn(locationsTable, "y"))
            {
                locationsTable.Columns.Remove("y");
            }
            if (TableContainsColumn(locationsTable, "z"))
            {
                locationsTable.Columns.Remove("z");
            }
            bFound = TableContainsColumn(locationsTable, "calculated_cable_length");
            if (!bFound)
            {
                // calculated_cable_length is added as a nullable decimal and left as DBNull in
                // every row.
                locationsTable.Columns.Add("calculated_cable_length", System.Type.GetType("System.Decimal"));
                locationsTable.Columns["calculated_cable_length"].AllowDBNull = true;
                locationsTable.Columns["calculated_cable_length"].ReadOnly = false;
            }
            bFound = TableContainsColumn(locationsTable, "use_calculated_cable_length");
            if (!bFound)
            {
                // use_calculated_cable_length is filled with false in every row before nulls are
                // disallowed, since setting AllowDBNull to false while nulls remain throws.
                locationsTable.Columns.Add("use_calculated_cable_length", System.Type.GetType("System.Boolean"));
                locationsTable.Columns["use_calculated_cable_length"].ReadOnly = false;
                int iCount = locationsTable.Rows.Count;
                for (int i = 0; i < iCount; i++)
                {
                    locationsTable.Rows[i]["use_calculated_cable_length"] = false;
                }
                locationsTable.Columns["use_calculated_cable_length"].AllowDBNull = false;
            }
            locationsTable.Columns["project_id"].ReadOnly = false;
            locationsTable.Columns["location_id"].ReadOnly = false;
        }
        private void ConvertDO1LoggersTableToDO2(DataTable loggersTable)
        {
            loggersTable.Columns["logger_id"].ReadOnly = false;
        }
        private void ConvertDO1DataSeriesTableToDO2(DataTable dataSeriesTable)
        {
            // Added only when missing, and then filled with 1 in every row; a source that already
            // has the column keeps its own values.
            if (!TableContainsColumn(dataSeriesTable, "compensation_type"))
            {
                dataSeriesTable.Columns.Add("compensation_type", System.Type.GetType("System.Int32"));
                dataSeriesTable.Columns["compensation_type"].ReadOnly = false;
                int iCount = dataSeriesTable.Rows.Count;
                for (int i = 0; i < iCount; i++)
                {
                    dataSeriesTable.Rows[i]["compensation_type"] = 1;
                }
                dataSeriesTable.Columns["compensation_type"].AllowDBNull = false;
            }
            dataSeriesTable.Columns["location_id"].ReadOnly = false;
            dataSeriesTable.Columns["data_series_id"].ReadOnly = false;
            dataSeriesTable.Columns["logger_id"].ReadOnly = false;
            dataSeriesTable.Columns["logger_data"].ReadOnly = false;
        }
        private void ConvertDO1ParametersTableToDO2(DataTable parametersTable)
        {
            // Each chart limit column is added separately when missing and left as DBNull.
            if (!TableContainsColumn(parametersTable, "chart_max_value"))
            {
                parametersTable.Columns.Add("chart_max_value", System.Type.GetType("System.Double"));
            }
            if (!TableContainsColumn(parametersTable, "chart_min_value"))
            {
                parametersTable.Columns.Add("chart_min_value", System.Type.GetType("System.Double"));
            }
            parametersTable.Columns["data_series_id"].ReadOnly = false;
            parametersTable.Columns["parameter_id"].ReadOnly = false;
        }
        private void ConvertDO1ManualMeasurementsTableToDO2(DataTable manualMeasurementsTable)
        {
            // use_to_reference is added when missing and filled with false before AllowDBNull is
            // set to false.
            if (!TableContainsColumn(manualMeasurementsTable, "use_to_reference"))
            {
                manualMeasurementsTable.Columns.Add("use_to_reference", System.Type.GetType("System.Boolean"));
                manualMeasurementsTable.Columns["use_to_reference"].ReadOnly = false;
                int iCount = manualMeasurementsTable.Rows.Count;
                for (int i = 0; i < iCount; i++)
                {
                    manualMeasurementsTable.Rows[i]["use_to_reference"] = false;
                }
                manualMeasurementsTable.Columns["use_to_reference"].AllowDBNull = false;
            }
            manualMeasurementsTable.Columns["location_id"].ReadOnly = false;
            manualMeasurementsTable.Columns["measurement_id"].ReadOnly = false;
        }
        #endregion
        #endregion
        #endregion
        #endregion

        private bool CreateConnectionToDHO()
        {
            // Returns true or throws. A SqlException from Open is wrapped in
            // DataDBConnectionException.
            bool result = true;
            try
            {
                // Replaces m_DHOConn and m_DHOCmd, so each per-project import works on a
                // connection built from the current m_DHOConnectionString.
                m_DHOConn = new System.Data.SqlClient.SqlConnection(m_DHOConnectionString);
                m_DHOConn.Open();
                m_DHOCmd = m_DHOConn.CreateCommand();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                result = false;
                DataDBConnectionException sqlce = new DataDBConnectionException(ex.Message, ex);
                throw sqlce;
            }
            finally
            {
                ;
            }
            return result;
        }
        private bool CloseConnectionToDHO()
        {
            // Acts only when the connection is Connecting or Open. Every exception in the inner
            // block is swallowed, so the method returns true on every path shown here.
            bool result = true;
            try
            {
                if (m_DHOConn != null)
                {
                    if (m_DHOConn.State == ConnectionState.Connecting || m_DHOConn.State == ConnectionState.Open)
                    {
                        // The command is disposed before the connection is closed, and the fields
                        // are nulled in the same order. An exception part way through leaves the
                        // remaining fields set.
                        try
                        {
                            m_DHOCmd.Dispose();
                            m_DHOCmd = null;
                            m_DHOConn.Close();
                            m_DHOConn.Dispose();
                            m_DHOConn = null; 
                        }
                        catch (Exception)
                        {
                            ;
                        }
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                result = false;
                DataDBConnectionException sqlce = new DataDBConnectionException(ex.Message, ex);
                throw sqlce;
            }
            finally
            {
                ;
            }
            return result;
        }
        #region method for Bulk Copy and dealing the confliction id

        #region get infomation from current DHO database
        /// <summary>
        /// to get current project id in DHO
        /// </summary>
        /// <returns>current project id in DHO</returns>
        private int GetCurrentDHOProjectId()
        {
            
            // The ids are read in ascending order and the last non-null one is kept, which gives
            // the highest id. Example: ids 2, 5 and 9 give 9. With no rows the result is -1.
            int currentProjectId = -1;
            System.Data.SqlClient.SqlDataReader dr = null;
            try
            {
                m_DHOCmd.Parameters.Clear();
                m_DHOCmd.CommandText = "SELECT project_id from projects order by project_id";
                dr = m_DHOCmd.ExecuteReader();

                while (dr.Read())
                {
                    if (!dr.IsDBNull(0)) currentProjectId = dr.GetInt32(0);               
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
            finally
            {
                // The reader is closed in finally because a connection cannot run another command
                // on m_DHOCmd while a reader is open on it.
                if (dr != null) dr.Close();
            }
            

            return currentProjectId;
        }

        /// <summary>
        /// to get a table stored the infomation of location of current project.
        /// this table use to pick up which location id was aready existed
        /// </summary>
        /// <param name="projectIdOfDHO">current project id</param>
        /// <param name="locationTableOfDHO">location table of current project</param>
        private void GetCurrentDHOLocationTable(int projectIdOfDHO, System.Data.DataTable locationTableOfDHO)
        {
            // Fetches only the locations of the given target project, with their names.
            // CheckDO2LocationId matches source locations against these rows by name.
            try
            {
                m_DHOCmd.Parameters.Clear();
                m_DHOCmd.CommandText = "select location_id, location,project_id from locations"
                    + " where project_id=" + projectIdOfDHO.ToString()
                    +" order by location_id";

                System.Data.SqlClient.SqlDataAdapter da
                    = new System.Data.SqlClient.SqlDataAdapter(m_DHOCmd);

                locationTableOfDHO.Clear();
                da.Fill(locationTableOfDHO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
        }
        /// <summary>
        /// to get the highest location id across all projects in DHO, or 0 if there is none
        /// </summary>
        private int GetMaxDHOLocationId()
        {
            // Looks across all projects. MAX over an empty table yields DBNull, which leaves 0, so
            // new location ids then start at 1.
            int maxId = 0;
            try
            {
                m_DHOCmd.Parameters.Clear();
                m_DHOCmd.CommandText = "select max(location_id) from locations";
                object o = m_DHOCmd.ExecuteScalar();
                if (o != null && o != System.DBNull.Value) maxId = System.Convert.ToInt32(o);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
            return maxId;
        }
        /// <summary>
        /// to get a table stored the infomation of logger
        /// this table use to pick up which logger id was aready existed
        /// </summary>
        /// <param name="projectIdOfDHO">current project id</param>
        /// <param name="loggerTableOfDHO">logger table</param>
        private void GetCurrentDHOLoggerTable(int projectIdOfDHO, System.Data.DataTable loggerTableOfDHO)
        {
            // Reads every target logger, whatever the project. The ascending order puts the
            // highest logger_id in the last row, which CheckDO2LoggerId uses as its starting
            // point.
            try
            {
                m_DHOCmd.Parameters.Clear();
                m_DHOCmd.CommandText = "select logger_id, serial_number from loggers "
                    +" order by logger_id";

                System.Data.SqlClient.SqlDataAdapter da
                    = new System.Data.SqlClient.SqlDataAdapter(m_DHOCmd);

                loggerTableOfDHO.Clear();
                da.Fill(loggerTableOfDHO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
        }
        /// <summary>
        /// to get a table stored the infomation of data series' id
        /// this table use to pick up which data series id was aready existed
        /// </summary>
        /// <param name="projectIdOfDHO">current project id</param>
        /// <param name="dataSeriesTableOfDHO">data series table</param>
        private void GetCurrentDHODataSeriesTable(int projectIdOfDHO, System.Data.DataTable dataSeriesTableOfDHO)
        {
            // Ascending order puts the highest data_series_id in the last row, which
            // CheckDO2DataSeriesId reads as the largest id.
            try
            {
                m_DHOCmd.Parameters.Clear();
                m_DHOCmd.CommandText = "select data_series_id from dataseries"
                    + " order by data_series_id";

                System.Data.SqlClient.SqlDataAdapter da
                    = new System.Data.SqlClient.SqlDataAdapter(m_DHOCmd);

                dataSeriesTableOfDHO.Clear();
                da.Fill(dataSeriesTableOfDHO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
        }
        /// <summary>
        /// to get a table stored the infomation of parameters' id
        /// this table use to pick up which parameter id was aready existed
        /// </summary>
        /// <param name="projectIdOfDHO">current project id</param>
        /// <param name="parametersTableOfDHO">parameter table</param>
        private void GetCurrentDHOParametersTable(int projectIdOfDHO, System.Data.DataTable parametersTableOfDHO)
        {
            // Ascending order puts the highest parameter_id in the last row, which
            // CheckDO2ParameterId uses as its base.
            try
            {
                m_DHOCmd.Parameters.Clear();
                m_DHOCmd.CommandText = "select parameter_id from parameters"
                    + " order by parameter_id";

                System.Data.SqlClient.SqlDataAdapter da
                    = new System.Data.SqlClient.SqlDataAdapter(m_DHOCmd);

                parametersTableOfDHO.Clear();
                da.Fill(parametersTableOfDHO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
        }
        /// <summary>
        /// to get a table stored the infomation of measurement's id
        /// this table use to pick up which measurement id was aready existed
        /// </summary>
        /// <param name="projectIdOfDHO">current project id</param>
        /// <param name="manualMeasurementsTableOfDHO">measurement table</param>
        private void GetCurrentDHOMeasurementsTable(int projectIdOfDHO, System.Data.DataTable manualMeasurementsTableOfDHO)
        {
            // Ascending order puts the highest measurement_id in the last row, which
            // CheckDO2MeasurementId continues from.
            try
            {
                m_DHOCmd.Parameters.Clear();
                m_DHOCmd.CommandText = "select measurement_id from manualmeasurements" 
                    + " order by measurement_id";

                System.Data.SqlClient.SqlDataAdapter da
                    = new System.Data.SqlClient.SqlDataAdapter(m_DHOCmd);

                manualMeasurementsTableOfDHO.Clear();
                da.Fill(manualMeasurementsTableOfDHO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
        }

        private void GetCurrentDHOLocationLoggerSettingsTable(int projectIdOfDHO,
            DataTable locationLoggerSettingsTableOfDHO)
        {
            // Reads every target settings row with its location_id. The last row carries the
            // highest settings id, and the location ids are used to drop source settings for
            // locations that already have settings.
            try
            {
                m_DHOCmd.Parameters.Clear();
                m_DHOCmd.CommandText = "select location_logger_settings_id,location_id from locationloggersettings"
                    + " order by location_logger_settings_id";


                System.Data.SqlClient.SqlDataAdapter da
                    = new System.Data.SqlClient.SqlDataAdapter(m_DHOCmd);

                locationLoggerSettingsTableOfDHO.Clear();
                da.Fill(locationLoggerSettingsTableOfDHO);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }
        }
        #endregion

        #region update and check id

        /// <summary>
        /// check the confliction id of current DO database with current D.H.O database
        /// change the location id in DO database if it conflicts with id in D.H.O database
        /// update corresponded location id in others tables 
        /// </summary>
        /// <param name="locationTable">location table of DO server</param>
        /// <param name="dataseriesTable">data series table of DO server</param>
        /// <param name="manualMeasurementTable">measurement table of DO server</param>
        private void CheckDO2LocationId(DataTable locationTable, DataTable dataseriesTable
            , DataTable manualMeasurementTable, DataTable locationLoggerSettingsTable)
        {
            // The map has one row per source location: column 0 holds the old id, column 1 the new
            // id, and column 2 holds 1 for a row to insert or 0 for a location that already
            // exists. Every later update and the removal step read this map.
            int row = locationTable.Rows.Count;
            int[,] locationIdsOldNew = new int[row, 3];
            
            // This is the same target project that UpdateProjectIdInLocationTable assigned. When
            // the target has no projects it is -1, the lookup finds no locations, and the first
            // branch runs.
            int projectId = GetCurrentDHOProjectId();
            DataTable currentLocationTable = new DataTable();
            GetCurrentDHOLocationTable(projectId, currentLocationTable);
            int countOfDHOLocation = currentLocationTable.Rows.Count;
            int maxLocationIdOfDHO = GetMaxDHOLocationId();


            // If the central database has no locations for the project, the ids are numbered on
            // from the highest location id in the whole database, in source order.
            if (countOfDHOLocation == 0)
            {
                // Example: with a global maximum location id of 40 and source locations 3 and 8,
                // they become 41 and 42, both flagged for insertion.
                for (int i = 0; i < row; i++)
                {
                    //column 0: old location id, column 1: new location id,
                    //column 2: 1 for a new location, 0 for a location already in current database
                    locationIdsOldNew[i, 0] = System.Convert.ToInt32(locationTable.Rows[i]["location_id"].ToString());
                    locationIdsOldNew[i, 1] = maxLocationIdOfDHO + i + 1;
                    locationIdsOldNew[i, 2] = 1;
                }
            }
            else
            {
                //since all location in current database, the max id should be final
                int newLocationId = maxLocationIdOfDHO + 1;

                // Example: the target project has "Well A" with id 12, and the global maximum is
                // 40. Source rows (5, "Well A") and (6, "Well B") map 5 to 12 with flag 0 and 6 to
                // 41 with flag 1. Two source rows with the same name both map to the same existing
                // id.
                for (int i = 0; i < row; i++)
                {
                    // The name is trimmed here, and LocationAlreadyExistedInDHO trims the target
                    // names too, so only surrounding spaces are ignored; the comparison is
                    // case-sensitive.
                    string  locationName = locationTable.Rows[i]["location"].ToString().Trim();
                    //check whether location have existed in current database
                    int locationIdOfDHO = LocationAlreadyExistedInDHO(locationName,
                        currentLocationTable);

                    //if there is a same name of location, id in current database will selected
                    //but, if there is no same name, a new id after the max id will selected
                    if (locationIdOfDHO == -1)
                    {
                        locationIdsOldNew[i, 0] = System.Convert.ToInt32(
                            locationTable.Rows[i]["location_id"].ToString());
                        locationIdsOldNew[i, 1] = newLocationId++;
                        locationIdsOldNew[i, 2] = 1;
                    }
                    else
                    {
                        locationIdsOldNew[i, 0] = System.Convert.ToInt32(
                            locationTable.Rows[i]["location_id"].ToString());
                        locationIdsOldNew[i, 1] = locationIdOfDHO;
                        locationIdsOldNew[i, 2] = 0;
                    }
                }
            }

            //update location id for location table
            UpdateLocationIdForLocationTable(locationIdsOldNew, locationTable);
            //update location id for dataseries table
            UpdateIdForTable(locationIdsOldNew, dataseriesTable, "location_id");
            //update location id for manual measurement table
            UpdateIdForTable(locationIdsOldNew, manualMeasurementTable, "location_id");
            //update location id for location logger settings 
            UpdateIdForTable(locationIdsOldNew, locationLoggerSettingsTable, "location_id");

            // After the ids are rewritten, rows that now carry an id flagged 0 are dropped, so
            // matched locations are not inserted again, while their data series, measurements and
            // settings point at the existing location.
            RemoveRepeatedData(locationIdsOldNew, locationTable,"location_id");
        }

        private int LocationAlreadyExistedInDHO(string locationName, DataTable locationTableOfDHO)
        {
            // Returns the id of the first target row whose trimmed name matches exactly, or -1
            // when none matches.
            int result = -1;
            int row = locationTableOfDHO.Rows.Count;
            for (int i = 0; i < row; i++)
            {
                if (locationTableOfDHO.Rows[i]["location"].ToString().Trim().Equals(locationName))
                {
                    result = System.Convert.ToInt32(locationTableOfDHO.Rows[i]["location_id"].ToString());
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// update the location id for location table
        /// </summary>
        /// <param name="locationIdOldNew">old - new location id</param>
        /// <param name="locationTable">location table</param>
        private void UpdateLocationIdForLocationTable(int[,] locationIdOldNew, DataTable locationTable)
        {
            // Both passes look up values in the map, which is keyed by old ids, so rewriting
            // location_id in the first pass does not affect how baro_location_id is resolved in
            // the second.
            int count = locationTable.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                int oldLocationId = System.Convert.ToInt32(locationTable.Rows[i]["location_id"].ToString());
                int newLocationId = GetNewIdWithOldId(locationIdOldNew, oldLocationId);

                locationTable.Rows[i]["location_id"] = newLocationId;
            }

            // A baro reference to an id that is not in the map keeps its value. Empty and null
            // values are skipped, and any exception on a row, such as a table without
            // baro_location_id, is swallowed, so this column is optional.
            for (int i = 0; i < count; i++)
            {
                try
                {
                    if (locationTable.Rows[i]["baro_location_id"] != System.DBNull.Value)
                    {
                        if (!locationTable.Rows[i]["baro_location_id"].ToString().Trim().Equals(string.Empty))
                        {
                            int oldBaroLocationId = System.Convert.ToInt32(locationTable.Rows[i]["baro_location_id"].ToString());
                            int newBaroLocationId = GetNewIdWithOldId(locationIdOldNew, oldBaroLocationId);
                            locationTable.Rows[i]["baro_location_id"] = newBaroLocationId;
                        }
                    }
                }
                catch { ; }
            }
        }
        /// <summary>
        /// to update id by old/new id
        /// </summary>
        /// <param name="IdOldNew">table of old/new id</param>
        /// <param name="dTable">table that will be applied to</param>
        /// <param name="columnNameOfId">column name of id in a table</param>
        private void UpdateIdForTable(int[,] IdOldNew, DataTable dTable, string columnNameOfId)
        {
            // Rewrites one column in every row through the map; values not in the map are left as
            // they are. A DBNull value becomes an empty string and makes Convert.ToInt32 throw.
            int count = dTable.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                int oldId = System.Convert.ToInt32(dTable.Rows[i][columnNameOfId].ToString());
                int newId = GetNewIdWithOldId(IdOldNew, oldId);

                dTable.Rows[i][columnNameOfId] = newId;
            }
        }
        private void RemoveRepeatedData(int[,] IdOldNew, DataTable dTable, string columnNameOfId)
        {
            // Decrementing i and count after RemoveAt keeps the index on the row that moved up
            // into the freed slot. The ids compared here are already the new ids, which is why
            // IsRepeatedData looks at column 1.
            int count = dTable.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                int id = System.Convert.ToInt32(dTable.Rows[i][columnNameOfId].ToString().Trim());
                bool flag = IsRepeatedData(IdOldNew, id);
                if (flag)
                {
                    dTable.Rows.RemoveAt(i);
                    i--;
                    count--;
                }
            }
        }
        private bool IsRepeatedData(int[,] IdOldNew, int iD)
        {
            // Stops at the first map row whose new id equals iD, and reports a repeat only when
            // that row is flagged 0. New ids start above every existing target id, so an inserted
            // row never shares its new id with a matched one.
            bool flagOfRepeated = false;
            int countOfRow = IdOldNew.GetLength(0);

            for (int j = 0; j < countOfRow; j++)
            {
                if (IdOldNew[j, 1] == iD)
                {
                    if (IdOldNew[j, 2] == 0)
                    {
                        flagOfRepeated = true;
                    }
                    break;
                }

            }

            return flagOfRepeated;
        }
        /// <summary>
        /// check the confliction id of current DO database with current D.H.O database
        /// change the logger id in DO database if it conflicts with id in D.H.O database
        /// update corresponded logger id in others two tables 
        /// </summary>
        /// <param name="loggerTable">logger table of DO server</param>
        /// <param name="dataseriesTable">data series table of DO server</param>
        /// <param name="locationLoggerSettingsTable">location logger settings table of DO server</param>
        private void CheckDO2LoggerId(DataTable loggerTable, DataTable dataseriesTable
            , DataTable locationLoggerSettingsTable)
        {

            // Same map layout as for locations. Matching uses serial_number across all target
            // loggers, not only those of the current project.
            int row = loggerTable.Rows.Count;
            int[,] loggerIdsOldNew = new int[row, 3];

            int projectId = GetCurrentDHOProjectId();
            DataTable currentLoggerTable = new DataTable();
            GetCurrentDHOLoggerTable(projectId, currentLoggerTable);
            int countOfDHOLogger = currentLoggerTable.Rows.Count;


            // If the target has no loggers, the source loggers are numbered 1, 2, 3 and so on in
            // source order.
            if (countOfDHOLogger == 0)
            {
                for (int i = 0; i < row; i++)
                {
                    //column 0: old logger id, column 1: new logger id,
                    //column 2: 1 for a new logger, 0 for a logger already in current database
                    loggerIdsOldNew[i, 0] = System.Convert.ToInt32(loggerTable.Rows[i]["logger_id"].ToString());
                    loggerIdsOldNew[i, 1] = i + 1;
                    loggerIdsOldNew[i, 2] = 1;
                }
            }
            else
            {
                //since all loggers in current database, the max id should be final
                int newLoggerId = System.Convert.ToInt32(
                   currentLoggerTable.Rows[countOfDHOLogger - 1]["logger_id"].ToString()) + 1;

                // Example: the target's last logger id is 20 and serial "X1" has id 7. Source rows
                // (3, "X1") and (4, "X2") map 3 to 7 with flag 0 and 4 to 21 with flag 1. The
                // local named locationIdOfDHO holds a logger id.
                for (int i = 0; i < row; i++)
                {
                    string  serial_number = loggerTable.Rows[i]["serial_number"].ToString().Trim();
                    //check whether logger have existed in current database
                    int locationIdOfDHO = LoggerAlreadyExistedInDHO(serial_number,
                        currentLoggerTable);

                    //if there is a same serial number of logger, id in current database will selected
                    //but, if there is no same serial number, a new id after the max id will selected
                    if (locationIdOfDHO == -1)
                    {
                        loggerIdsOldNew[i, 0] = System.Convert.ToInt32(
                            loggerTable.Rows[i]["logger_id"].ToString());
                        loggerIdsOldNew[i, 1] = newLoggerId++;
                        loggerIdsOldNew[i, 2] = 1;
                    }
                    else
                    {
                        loggerIdsOldNew[i, 0] = System.Convert.ToInt32(
                            loggerTable.Rows[i]["logger_id"].ToString());
                        loggerIdsOldNew[i, 1] = locationIdOfDHO;
                        loggerIdsOldNew[i, 2] = 0;
                    }
                }
            }

            //update logger id for logger table
            UpdateLoggerIdForLoggerTable(loggerIdsOldNew, loggerTable);
            //update logger id for dataseries table
            UpdateLoggerIdForDataSeriesTable(loggerIdsOldNew, dataseriesTable);

            // The logger id is rewritten in the settings rows as well. The DO1 path passes a table
            // with no rows here.
            UpdateLoggerIdForLocationLoggerSettingsTable(loggerIdsOldNew, locationLoggerSettingsTable);
            // Drops loggers that matched an existing serial number, so only new loggers are bulk
            // copied, while data series and settings point at the existing ones.
            RemoveRepeatedData(loggerIdsOldNew, loggerTable, "logger_id");
        }

        private int LoggerAlreadyExistedInDHO(string serial_number, DataTable loggerTableOfDHO)
        {
            // Returns the id of the first target logger whose trimmed serial number equals the
            // given one exactly, or -1 when none does.
            int result = -1;
            int row = loggerTableOfDHO.Rows.Count;
            for (int i = 0; i < row; i++)
            {
                if (loggerTableOfDHO.Rows[i]["serial_number"].ToString().Trim().Equals(serial_number))
                {
                    result = System.Convert.ToInt32(loggerTableOfDHO.Rows[i]["logger_id"].ToString());
                    break;
                }
            }
            return result;
        }

        private int GetNewIdWithOldId(int[,] IdOldNew, int oldId)
        {
            // Linear search over column 0, where the first match wins, and an id that is not in
            // the map comes back unchanged. Example: with map {3→7, 4→21}, 4 gives 21 and 9 gives
            // 9.
            int countOfRow = IdOldNew.GetLength(0);
            int newId = oldId;
            for (int j = 0; j < countOfRow; j++)
            {
                if (IdOldNew[j, 0] == oldId)
                {
                    newId = IdOldNew[j, 1];
                    break;
                }
            }

            return newId;
        }
        /// <summary>
        /// Rewrites logger_id in every logger row through the map.
        /// </summary>
        private void UpdateLoggerIdForLoggerTable(int[,] loggerIdOldNew, DataTable loggerTable)
        {
            int count = loggerTable.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                int oldLoggerId = System.Convert.ToInt32(loggerTable.Rows[i]["logger_id"].ToString());
                int newLoggerId = GetNewIdWithOldId(loggerIdOldNew, oldLoggerId);

                loggerTable.Rows[i]["logger_id"] = newLoggerId;
            }
        }
        /// <summary>
        /// Points each data series at its logger's new id.
        /// </summary>
        private void UpdateLoggerIdForDataSeriesTable(int[,] loggerIdOldNew, DataTable dataSeriesTable)
        {
            int count = dataSeriesTable.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                int oldLoggerId = System.Convert.ToInt32(dataSeriesTable.Rows[i]["logger_id"].ToString());
                int newLoggerId = GetNewIdWithOldId(loggerIdOldNew, oldLoggerId);

                dataSeriesTable.Rows[i]["logger_id"] = newLoggerId;
            }
        }
        /// <summary>
        /// Points each settings row at its logger's new id.
        /// </summary>
        private void UpdateLoggerIdForLocationLoggerSettingsTable(int[,] loggerIdOldNew, DataTable locationLoggerSettingsTable)
        {
            int count = locationLoggerSettingsTable.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                int oldLoggerId = System.Convert.ToInt32(locationLoggerSettingsTable.Rows[i]["logger_id"].ToString());
                int newLoggerId = GetNewIdWithOldId(loggerIdOldNew, oldLoggerId);

                locationLoggerSettingsTable.Rows[i]["logger_id"] = newLoggerId;
            }
        }
        /// <summary>
        /// check the confliction id of current DO database with current D.H.O database
        /// change the data series id in DO database if it conflicts with id in D.H.O database
        /// update corresponded data series id in parameters table 
        /// </summary>
        /// <param name="dataSeriesTable">data series table of DO server</param>
        /// <param name="parametersTable">parameters table of DO server</param>
        private void CheckDO2DataSeriesId(DataTable dataSeriesTable, DataTable parametersTable)
        {

            // No matching is done for data series: every source series gets a new id and is
            // flagged for insertion, so no removal step follows.
            int row = dataSeriesTable.Rows.Count;
            int[,] dataSeriesIdsOldNew = new int[row, 3];

            int projectId = GetCurrentDHOProjectId();
            DataTable currentDataSeriesTable = new DataTable();
            GetCurrentDHODataSeriesTable(projectId, currentDataSeriesTable);
            int countOfDHODataSeries = currentDataSeriesTable.Rows.Count;

            int newDataSeriesId = 0;
            // If the target has no data series, the new ids are 1 to n in source order.
            if (countOfDHODataSeries == 0)
            {
                for (int i = 0; i < row; i++)
                {
                    //column 0: old data series id, column 1: new data series id, column 2: 1 for a new data series
                    dataSeriesIdsOldNew[i, 0] = System.Convert.ToInt32(dataSeriesTable.Rows[i]["data_series_id"].ToString());
                    dataSeriesIdsOldNew[i, 1] = i + 1;
                    dataSeriesIdsOldNew[i, 2] = 1;
                }
            }
            else
            {
                //since all data series in current database, the max id should be final
                newDataSeriesId = System.Convert.ToInt32(
                   currentDataSeriesTable.Rows[countOfDHODataSeries - 1]["data_series_id"].ToString()) + 1;

                // Example: the target's last data_series_id is 100, so three source series become
                // 101, 102 and 103.
                for (int i = 0; i < row; i++)
                {
                    int dataSeries = System.Convert.ToInt32(dataSeriesTable.Rows[i]["data_series_id"].ToString().Trim());

                    dataSeriesIdsOldNew[i, 0] = System.Convert.ToInt32(dataSeriesTable.Rows[i]["data_series_id"].ToString());
                    dataSeriesIdsOldNew[i, 1] = newDataSeriesId++;
                    dataSeriesIdsOldNew[i, 2] = 1;


                }
            }

            //update data series id for data series table
            UpdateDataSeriesIdForDataSeriesTable(dataSeriesIdsOldNew, dataSeriesTable);
            //update data series id for parameters table
            UpdateDataSeriesIdForParametersTable(dataSeriesIdsOldNew, parametersTable);
        }

        private int DataSeriesAlreadyExistedInDHO(int data_series_id, DataTable dataSeriesTableOfDHO)
        {
            // Returns the id itself when the target table contains it, otherwise -1.
            int result = -1;
            int count = dataSeriesTableOfDHO.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                int thisDataSeriesId = System.Convert.ToInt32(dataSeriesTableOfDHO.Rows[i]["data_series_id"].ToString());
                if (data_series_id == thisDataSeriesId)
                {
                    result = thisDataSeriesId;
                    break;
                }
            }

            return result;
        }

        private void UpdateDataSeriesIdForParametersTable(int[,] dataSeriesIdOldNew, DataTable parametersTable)
        {
            // Points each parameter at its data series' new id, so the links survive the
            // renumbering.
            int row = parametersTable.Rows.Count;
            row = parametersTable.Rows.Count;
            for (int i = 0; i < row; i++)
            {
                int oldDataSeriesId = System.Convert.ToInt32(parametersTable.Rows[i]["data_series_id"].ToString());
                int newDataSeriesId = GetNewIdWithOldId(dataSeriesIdOldNew, oldDataSeriesId);

                parametersTable.Rows[i]["data_series_id"] = newDataSeriesId;
            }

        }
        /// <summary>
        /// Rewrites data_series_id in every series row through the map.
        /// </summary>
        private void UpdateDataSeriesIdForDataSeriesTable(int[,] dataSeriesIdOldNew, DataTable dataSeriesTable)
        {
            int count = dataSeriesTable.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                int oldDataSeriesId = System.Convert.ToInt32(dataSeriesTable.Rows[i]["data_series_id"].ToString());
                int newDataSeriesId = GetNewIdWithOldId(dataSeriesIdOldNew, oldDataSeriesId);

                dataSeriesTable.Rows[i]["data_series_id"] = newDataSeriesId;
            }
        }

        /// <summary>
        /// check the confliction id of current DO database with current D.H.O database
        /// change the parameter id in DO database if it conflicts with id in D.H.O database
        /// update corresponded parameter id in the logger data of data series table 
        /// </summary>
        /// <param name="parametersTable">parameters table of DO server</param>
        /// <param name="dataSeriesTable">data series table of DO server</param>
        private void CheckDO2ParameterId(DataTable parametersTable, DataTable dataSeriesTable)
        {

            // Every source parameter gets a new id, numbered from 1 if the target has none,
            // otherwise from the target's last id plus one. The same map is then applied to the
            // parameter ids stored inside logger_data.
            int row = parametersTable.Rows.Count;
            int[,] parameterIdsOldNew = new int[row, 3];

            int projectId = GetCurrentDHOProjectId();
            DataTable currentParametersTable = new DataTable();
            GetCurrentDHOParametersTable(projectId, currentParametersTable);
            int countOfDHOParameter = currentParametersTable.Rows.Count;

            int newParameterId = 0;
            if (countOfDHOParameter == 0)
            {
                for (int i = 0; i < row; i++)
                {
                    //column 0: old parameter id, column 1: new parameter id, column 2: 1 for a new parameter
                    parameterIdsOldNew[i, 0] = System.Convert.ToInt32(parametersTable.Rows[i]["parameter_id"].ToString());
                    parameterIdsOldNew[i, 1] = i + 1;
                    parameterIdsOldNew[i, 2] = 1;
                }
            }
            else
            {
                //since all parameter in current database, the max id should be final
                newParameterId = System.Convert.ToInt32(
                   currentParametersTable.Rows[countOfDHOParameter - 1]["parameter_id"].ToString()) + 1;

                for (int i = 0; i < row; i++)
                {
                    int parameter = System.Convert.ToInt32(parametersTable.Rows[i]["parameter_id"].ToString().Trim());

                    parameterIdsOldNew[i, 0] = System.Convert.ToInt32(parametersTable.Rows[i]["parameter_id"].ToString());
                    parameterIdsOldNew[i, 1] = newParameterId++;
                    parameterIdsOldNew[i, 2] = 1;
                }
            }

            //update parameter id for parameters table and logger data
            UpdateParameterIdForParametersTable(parameterIdsOldNew, parametersTable, dataSeriesTable);
        }

        /// <summary>
        /// Returns the id itself when the target table has it, otherwise -1.
        /// </summary>
        private int ParameterAlreadyExistedInDHO(int parameter_id, DataTable parametersTableOfDHO)
        {
            int result = -1;
            int count = parametersTableOfDHO.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                int thisParameterId = System.Convert.ToInt32(parametersTableOfDHO.Rows[i]["parameter_id"].ToString());
                if (parameter_id == thisParameterId)
                {
                    result = thisParameterId;
                    break;
                }
            }

            return result;
        }

        private void UpdateParameterIdForParametersTable(int[,] parameterIdOldNew, DataTable parametersTable, DataTable dataSeriesTable)
        {
            // First pass: rewrite parameter_id in every parameter row through the map.
            int row = parametersTable.Rows.Count;
            //update parameter id for parameters table
            for (int i = 0; i < row; i++)
            {
                int oldParameterId = System.Convert.ToInt32(parametersTable.Rows[i]["parameter_id"].ToString());
                int newParameterId = GetNewIdWithOldId(parameterIdOldNew, oldParameterId);

                parametersTable.Rows[i]["parameter_id"] = newParameterId;
            }

            int dataSeriesRow = dataSeriesTable.Rows.Count;
            for (int i = 0; i < dataSeriesRow; i++)
            {
                // A DBNull logger_data cannot be cast to a byte array, so it throws here, outside
                // the try block below.
                Byte[] bytes = (Byte[])dataSeriesTable.Rows[i]["logger_data"];
                int dataLength;
                // bytesCount is reduced to data_length only when data_length is positive and
                // smaller. Example: with a 100-byte buffer and data_length 60, only the first 60
                // bytes are scanned. A failed TryParse leaves 0, so the whole buffer is used.
                int.TryParse(dataSeriesTable.Rows[i]["data_length"].ToString(), out dataLength);
                int bytesCount = bytes.Length;
                if (dataLength > 0 && dataLength < bytesCount)
                {
                    bytesCount = dataLength;
                }

                //check to see if this is an old DO35 log, which has a 12 bytes header
                Boolean blnOldDO35 = true;
                // Checks whether the first four bytes are all 255. A buffer shorter than four
                // bytes throws here, outside the try block.
                for (var j = 0; j < 4; j++)
                {
                    if (bytes[j] != 255)
                    {
                        blnOldDO35 = false;
                        break;
                    }
                }

                try
                {
                    if (!blnOldDO35)
                    {
                        // The buffer is walked in strides of 20 bytes starting at 0. The first
                        // four bytes of each stride are read as an int in the machine's native
                        // byte order, passed through the map, and written back. Example:
                        // bytesCount 60 visits offsets 0, 20 and 40.
                        for (int j = 0; j < bytesCount; j += 20)
                        {
                            unsafe
                            {
                                int oldDataParameterId = 0;
                                byte* pIntByte1 = (byte*)(&oldDataParameterId);
                                for (int bI = 0; bI < 4; bI++)
                                {
                                    pIntByte1[bI] = bytes[j + bI];
                                }
                                int newDataParameterId = GetNewIdWithOldId(parameterIdOldNew, oldDataParameterId);

                                byte* pIntByte2 = (byte*)(&newDataParameterId);
                                for (int bI = 0; bI < 4; bI++)
                                {
                                    bytes[j + bI] = pIntByte2[bI];
                                }
                            }
                        }
                    }
                    else  //for first bytes are 255 then we have a 12 byte header.
                    {
                        unsafe
                        {
                            // A length is read from bytes 4 to 7 in native byte order, and strides
                            // of 36 bytes starting at offset 12 are rewritten up to that length
                            // plus 12. Example: a length of 72 visits offsets 12 and 48. This loop
                            // is not limited by bytesCount.
                            int oldHeaderDataLength = 0;
                            byte* oldBytes = (byte*)(&oldHeaderDataLength);
                            for (int bI = 0; bI < 4; bI++)
                            {
                                oldBytes[bI] = bytes[bI + 4];
                            }

                            for (int j = 12; j < oldHeaderDataLength + 12; j += 36)
                            {
                                int oldDataParameterId = 0;
                                byte* pIntByte1 = (byte*)(&oldDataParameterId);
                                for (int bI = 0; bI < 4; bI++)
                                {
                                    pIntByte1[bI] = bytes[j + bI];
                                }
                                int newDataParameterId = GetNewIdWithOldId(parameterIdOldNew, oldDataParameterId);

                                byte* pIntByte2 = (byte*)(&newDataParameterId);
                                for (int bI = 0; bI < 4; bI++)
                                {
                                    bytes[j + bI] = pIntByte2[bI];
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    try
                    {
                        // Fallback when the mapped rewrite throws, for example by indexing past
                        // the end of the buffer. It collects the parameter ids of this data series
                        // from the already rewritten parameters table, in table order, up to four
                        // of them.
                        int dsID = (int)dataSeriesTable.Rows[i]["data_series_id"];
                        int[] parametersIDs = new int[4];
                        int paramidindex = 0;
                        for (var j = 0; j < row; j++)
                        {
                            int parID = (int)parametersTable.Rows[j]["data_series_id"];
                            if (dsID == parID)
                            {
                                parametersIDs[paramidindex++] = (int)parametersTable.Rows[j]["parameter_id"];
                            }
                        }

                        unsafe
                        {
                            // iLastParameterID starts as the id in the first stride, so the first
                            // run of equal ids takes parametersIDs[0]. Each change of value moves
                            // to the next slot, which means the runs in the buffer are assigned
                            // the series' parameters in order. Strides rewritten before the
                            // exception are read again with their new values.
                            int iLastParameterID = 0;
                            byte* charParameterID = (byte*)(&iLastParameterID);
                            int parameteramidarrayid = 0;
                            if (!blnOldDO35)
                            {
                                for (int bI = 0; bI < 4; bI++)
                                {
                                    charParameterID[bI] = bytes[bI];
                                }

                                for (int j = 0; j < bytesCount; j += 20)
                                {
                                    int currParameterID = 0;
                                    byte* pIntByte1 = (byte*)(&currParameterID);
                                    for (int bI = 0; bI < 4; bI++)
                                    {
                                        pIntByte1[bI] = bytes[j + bI];
                                    }

                                    if (iLastParameterID != currParameterID)
                                    {
                                        iLastParameterID = currParameterID;
                                        parameteramidarrayid++;
                                    }
                                    // A fifth run of ids, or a fifth parameter for the series,
                                    // indexes past the four-slot array. That exception is rethrown
                                    // to the caller.
                                    int newParameterID = parametersIDs[parameteramidarrayid];
                                    pIntByte1 = (byte*)(&newParameterID);
                                    for (int bI = 0; bI < 4; bI++)
                                    {
                                        bytes[j + bI] = pIntByte1[bI];
                                    }
                                }
                            }
                            else
                            {
                                //read to the new Parameter ID
                                for (int bI = 0; bI < 4; bI++)
                                {
                                    // Header layout: the first run's id is read from offset 12,
                                    // where the first 36-byte stride begins.
                                    charParameterID[bI] = bytes[bI + 12];
                                }
                                int oldHeaderDataLength = 0;
                                byte* oldBytes = (byte*)(&oldHeaderDataLength);
                                for (int bI = 0; bI < 4; bI++)
                                {
                                    oldBytes[bI] = bytes[bI + 4];
                                }

                                for (int j = 12; j < oldHeaderDataLength + 12; j += 36)
                                {
                                    int currParameterID = 0;
                                    byte* pIntByte1 = (byte*)(&currParameterID);
                                    for (int bI = 0; bI < 4; bI++)
                                    {
                                        pIntByte1[bI] = bytes[j + bI];
                                    }

                                    if (iLastParameterID != currParameterID)
                                    {
                                        iLastParameterID = currParameterID;
                                        parameteramidarrayid++;
                                    }
                                    int newParameterID = parametersIDs[parameteramidarrayid];
                                    pIntByte1 = (byte*)(&newParameterID);
                                    for (int bI = 0; bI < 4; bI++)
                                    {
                                        bytes[j + bI] = pIntByte1[bI];
                                    }
                                }
                            }
                        }

                    }
                    catch (Exception)
                    {

                        // A failure in the fallback is rethrown to the id checks, where the
                        // per-project import reports Step 5 and rethrows.
                        throw;
                    }
                }

                // Stores the rewritten byte buffer back in the row's logger_data.
                dataSeriesTable.Rows[i]["logger_data"] = bytes;
            }
        }
        /// <summary>
        /// check the confliction id of current DO database with current D.H.O database
        /// change the measurement id in DO database if it conflicts with id in D.H.O database
        /// </summary>
        /// <param name="manualMeasurementsTable"></param>
        private void CheckDO2MeasurementId(DataTable manualMeasurementsTable)
        {

            // Measurements are always renumbered, with no matching: from 1 if the target has none,
            // otherwise from the target's last measurement id plus one. No other table refers to
            // measurement_id, so only this table is updated.
            int row = manualMeasurementsTable.Rows.Count;
            int[,] manuaMeasurementOldNews = new int[row, 3];

            int projectId = GetCurrentDHOProjectId();
            DataTable currentManualMeasurmentTable = new DataTable();
            GetCurrentDHOMeasurementsTable(projectId, currentManualMeasurmentTable);
            int countOfDHOMeasurement = currentManualMeasurmentTable.Rows.Count;

            int newMeasurementId = 0;
            if (countOfDHOMeasurement == 0)
            {
                for (int i = 0; i < row; i++)
                {
                    //column 0: old measurement id, column 1: new measurement id, column 2: 1 for a new measurement
                    manuaMeasurementOldNews[i, 0] = System.Convert.ToInt32(
                        manualMeasurementsTable.Rows[i]["measurement_id"].ToString());
                    manuaMeasurementOldNews[i, 1] = i + 1;
                    manuaMeasurementOldNews[i, 2] = 1;
                }
            }
            else
            {
                // Example: the target's last measurement_id is 55, so two source measurements
                // become 56 and 57.
                int newMeasurementIdMax = System.Convert.ToInt32(
                    currentManualMeasurmentTable.Rows[countOfDHOMeasurement - 1]["measurement_id"].ToString());
                newMeasurementId = newMeasurementIdMax + 1;

                for (int i = 0; i < row; i++)
                {
                    int measurementIdOld = System.Convert.ToInt32(manualMeasurementsTable.Rows[i]["measurement_id"].ToString().Trim());

                    manuaMeasurementOldNews[i, 0] = System.Convert.ToInt32(manualMeasurementsTable.Rows[i]["measurement_id"].ToString());
                    manuaMeasurementOldNews[i, 1] = newMeasurementId++;
                    manuaMeasurementOldNews[i, 2] = 1;
                }
            }

            //update measurement id for manual measurement table
            UpdateIdForTable(manuaMeasurementOldNews, manualMeasurementsTable, "measurement_id");
        }

        /// <summary>
        /// Returns the id when the target table contains it, otherwise -1.
        /// </summary>
        private int MeasurementAlreadyExistedInDHO(int measurement_id, DataTable manualMeasurementsTableOfDHO)
        {
            int result = -1;
            int count = manualMeasurementsTableOfDHO.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                int thisMeasurementId = System.Convert.ToInt32(manualMeasurementsTableOfDHO.Rows[i]["measurement_id"].ToString());
                if (measurement_id == thisMeasurementId)
                {
                    result = thisMeasurementId;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Rewrites measurement_id in every row through the map.
        /// </summary>
        private void UpdateMeasurementIdForMeasurementsTable(int[,] measurementIdOldNew, DataTable manualMeasurementsTable)
        {
            int count = manualMeasurementsTable.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                int oldMeasuementId = System.Convert.ToInt32(manualMeasurementsTable.Rows[i]["measurement_id"].ToString());
                int newMeasuementId = GetNewIdWithOldId(measurementIdOldNew, oldMeasuementId);

                manualMeasurementsTable.Rows[i]["measurement_id"] = newMeasuementId;
            }
        }

        private void CheckDO2LocationLoggerSettingsId(DataTable locationLoggerSettingsTable)
        {

            // Settings rows are always given new ids, from 1 if the target has none, otherwise
            // after the target's last settings id. Duplicates are then removed by location rather
            // than by id.
            int row = locationLoggerSettingsTable.Rows.Count;
            int[,] locationLoggerSettingsIdsOldNew = new int[row, 3];

            int projectId = GetCurrentDHOProjectId();
            DataTable currentlocationLoggerSettingsTable = new DataTable();
            GetCurrentDHOLocationLoggerSettingsTable(projectId, currentlocationLoggerSettingsTable);
            int countOfDHOLocationLoggerSettings = currentlocationLoggerSettingsTable.Rows.Count;

            if (countOfDHOLocationLoggerSettings == 0)
            {
                for (int i = 0; i < row; i++)
                {
                    locationLoggerSettingsIdsOldNew[i, 0] = System.Convert.ToInt32(locationLoggerSettingsTable.Rows[i]["location_logger_settings_id"].ToString());
                    locationLoggerSettingsIdsOldNew[i, 1] = i + 1;
                    locationLoggerSettingsIdsOldNew[i, 2] = 1;
                }
            }
            else
            {
                int newLocationLoggerSettingsId = System.Convert.ToInt32(
                   currentlocationLoggerSettingsTable.Rows[countOfDHOLocationLoggerSettings - 1]["location_logger_settings_id"].ToString()) + 1;

                for (int i = 0; i < row; i++)
                {
                    int depList = System.Convert.ToInt32(locationLoggerSettingsTable.Rows[i]["location_logger_settings_id"].ToString().Trim());
                   
                        locationLoggerSettingsIdsOldNew[i, 0] = System.Convert.ToInt32(locationLoggerSettingsTable.Rows[i]["location_logger_settings_id"].ToString());
                        locationLoggerSettingsIdsOldNew[i, 1] = newLocationLoggerSettingsId++;
                        locationLoggerSettingsIdsOldNew[i, 2] = 1;
                   
                }
            }

            //update location logger settings id for location logger settings table
            UpdateIdForTable(locationLoggerSettingsIdsOldNew, locationLoggerSettingsTable, "location_logger_settings_id");
           // Runs after the settings ids are rewritten. It relies on location_id already having
           // been remapped by CheckDO2LocationId, so the source values can be compared with the
           // target's.
           RevomeRepeatedLocationInLocationLoggerSettings(currentlocationLoggerSettingsTable,locationLoggerSettingsTable);
        }

        private int LocationLoggerSettingsAlreadyExistedInDHO(int locatinLoggerSettings_id,
            DataTable locatinLoggerSettingsTableOfDHO)
        {
            // Returns the id when the target table has it, otherwise -1.
            int result = -1;
            int count = locatinLoggerSettingsTableOfDHO.Rows.Count;

            for (int i = 0; i < count; i++)
            {
                int thislocatinLoggerSettingsId = System.Convert.ToInt32(locatinLoggerSettingsTableOfDHO.
                    Rows[i]["location_logger_settings_id"].ToString());
                if (locatinLoggerSettings_id == thislocatinLoggerSettingsId)
                {
                    result = thislocatinLoggerSettingsId;
                    break;
                }
            }

            return result;
        }

        private void UpdateLocatinLoggerSettingsIdForLocatinLoggerSettingsTable(int[,] locatinLoggerSettingsIdOldNew, DataTable locatinLoggerSettingsTable)
        {
            // Rewrites location_logger_settings_id in every row through the map.
            int count = locatinLoggerSettingsTable.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                int oldLocatinLoggerSettingsId = System.Convert.ToInt32(locatinLoggerSettingsTable.Rows[i]["location_logger_settings_id"].ToString());
                int newLocatinLoggerSettingsId = GetNewIdWithOldId(locatinLoggerSettingsIdOldNew, oldLocatinLoggerSettingsId);

                locatinLoggerSettingsTable.Rows[i]["location_logger_settings_id"] = newLocatinLoggerSettingsId;
            }
        }

        private void RevomeRepeatedLocationInLocationLoggerSettings(DataTable currentLocationLoggerSettingsTable,
            DataTable locationLoggerSettingsTable)
        {
            //Revome repeated location in location logger settings for DHO server
            int row = currentLocationLoggerSettingsTable.Rows.Count;
            // First pass: drop every source settings row whose location_id already has a settings
            // row anywhere in the target. Decrementing j and rowCount keeps the index on the row
            // that shifted up after RemoveAt.
            for (int i = 0; i < row; i++)
            {
                int locationId=
                    System.Convert.ToInt32(currentLocationLoggerSettingsTable.Rows[i]["location_id"].ToString().Trim());

                int rowCount = locationLoggerSettingsTable.Rows.Count;

                for (int j = 0; j < rowCount; j++)
                {
                    int locationIdExcel =
                        System.Convert.ToInt32(locationLoggerSettingsTable.Rows[j]["location_id"].ToString().Trim());

                    if (locationId == locationIdExcel)
                    {
                        locationLoggerSettingsTable.Rows.RemoveAt(j);
                        j--;
                        rowCount--;
                    }
                }
            }
        

            //Revome inner repeated location in location logger settings of the imported database
            int excelCount=locationLoggerSettingsTable.Rows.Count;
            // Second pass: for each remaining row, drop later rows with the same location_id, so
            // the first row per location wins. excelCount shrinks with each removal so the outer
            // loop stays inside the table. Example: the target has settings for location 12, and
            // source location_ids [12, 41, 41] become [41, 41] after the first pass and [41] after
            // this one.
            for (int i = 0; i < excelCount; i++)
            {
                int rowCount2 = locationLoggerSettingsTable.Rows.Count;
                int excelLocationId = System.Convert.ToInt32(locationLoggerSettingsTable.
                     Rows[i]["location_id"].ToString().Trim());
                for (int j = i+1; j < rowCount2; j++)
                {
                    int locationIdExcel =
                        System.Convert.ToInt32(locationLoggerSettingsTable.Rows[j]["location_id"].ToString().Trim());

                    if (excelLocationId == locationIdExcel)
                    {
                        locationLoggerSettingsTable.Rows.RemoveAt(j);
                        j--;
                        rowCount2--;
                        excelCount--;
                    }
                }
            }
        }
        #endregion

        #endregion

        #region bulk copy Data to DHO database
        /// <summary>
        /// to bulk copy the dataTable to DHO database
        /// </summary>
        /// <param name="dataTable">dataTable to be copied</param>
        /// <param name="tableName">tableName to be copied to</param>
        private void ImportDataTable(System.Data.DataTable dataTable, string tableName)
        {
            // KeepIdentity makes the server keep the ids computed above instead of generating new
            // identity values, which is what keeps the rewritten references valid.
            System.Data.SqlClient.SqlBulkCopyOptions bulkCopyOptions =
            System.Data.SqlClient.SqlBulkCopyOptions.KeepIdentity;
            // Without ColumnMappings, SqlBulkCopy maps columns by ordinal position, so the
            // DataTable's column order must match the destination table. This is why the
            // converters drop and add columns. The copy joins m_DHOTransaction, which must already
            // have been started.
            using (System.Data.SqlClient.SqlBulkCopy sqlBulkCopy = new System.Data.SqlClient.SqlBulkCopy(m_DHOConn, bulkCopyOptions, m_DHOTransaction))
            {
                // Rows are sent in batches of 500. NotifyAfter has no SqlRowsCopied handler
                // attached here.
                sqlBulkCopy.BatchSize = 500;
                sqlBulkCopy.NotifyAfter = 1000;
                // BulkCopyTimeout is in seconds, so int.MaxValue places no practical limit on
                // large logger_data copies.
                sqlBulkCopy.BulkCopyTimeout = int.MaxValue;
                sqlBulkCopy.DestinationTableName = tableName;
                sqlBulkCopy.WriteToServer(dataTable);
            }
        }

        private void CopyDataTable(System.Data.DataTable dataTable, string tableName)
        {
        }
        #endregion 
        #endregion

        #endregion

        #region properties

        /// <summary>
        /// Setting this to true stops the running import at its next check. Nothing in the class
        /// sets it back to false.
        /// </summary>
        public bool UserCancel
        {
            get { return m_userCancel; }
            set { m_userCancel = value; }
        }

        /// <summary>
        /// DO1 database name that the public ImportDO1 passes with every project id.
        /// </summary>
        private string m_databaseNameOfDO1 = string.Empty;
        public string DatabaseNameOfDO1
        {
            get { return m_databaseNameOfDO1; }
            set { m_databaseNameOfDO1 = value; }
        }

        /// <summary>
        /// Returns the internal list itself, so callers add or remove project ids directly. There
        /// is no setter.
        /// </summary>
        public List<Int32> ListOfProject
        {
            get { return m_listOfProjectId; }
        }
        /// <summary>
        /// Read by CreateConnectionToDHO at the start of each project, so it must be set before an
        /// import begins.
        /// </summary>
        public string DHOConnectionString
        {
            get { return m_DHOConnectionString; }
            set { m_DHOConnectionString = value; }
        }
        #endregion  


        #region to see the version
        /// <summary>
        /// Starts as true and is set by the public ImportDO2 from IsDO3Database before any project
        /// is read.
        /// </summary>
        bool m_isDO3 = true;
        /// <summary>
        /// to see the version of source file is greater than version 2
        /// </summary>
        /// <returns>whether version of source file is DO3, true means it is</returns>
        private bool IsDO3Database()
        {
            bool result = true;
            try
            {
                DataTable dataTable = new DataTable();
                m_cmd.Parameters.Clear();
                // The condition 1=-1 returns no rows, but Fill still creates the table's columns,
                // which gives the current schema of the locations table.
                m_cmd.CommandText = "select * from locations where 1=-1";

                System.Data.SqlClient.SqlDataAdapter da
                    = new System.Data.SqlClient.SqlDataAdapter(m_cmd);

                dataTable.Clear();
                da.Fill(dataTable);
                int columns = dataTable.Columns.Count;
                for (int i = 0; i < columns; i++)
                {
                    // An exact, case-sensitive match on a column named x marks the older layout
                    // and makes the result false; any other set of columns leaves true.
                    if (dataTable.Columns[i].ColumnName.Equals("x"))
                    {
                        result = false;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                ShowErrors(ex);
            }

            return result;
        }
        #endregion


        bool TableContainsColumn(System.Data.DataTable dt, string columnName)
        {
            // The requested name is lowercased once. A null table or one without columns returns
            // false.
            bool result = false;
            columnName = columnName.ToLower();

            if (dt != null && dt.Columns.Count>0)
            {
                foreach (System.Data.DataColumn col in dt.Columns)
                {
                    // Each column name is trimmed and lowercased before comparing, so "X " matches
                    // "x". The loop stops at the first match.
                    if (columnName.Equals(col.ColumnName.Trim().ToLower()))
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }
    }
}
