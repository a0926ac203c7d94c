/*
 * Reads a level-manager database folder through the Jet OLE DB provider and returns query results
 * as DataTables. One shared instance holds the folder path in a static field. Every public query
 * opens a fresh connection with CreateConnection, runs through PerformQuery on the shared command,
 * and closes the connection in a finally block, so no connection stays open between calls. Table
 * existence is checked with File.Exists on .DB files in that folder, not through the connection.
 */
using System.Data;
using System.Data.OleDb;
using System.IO;

namespace Telnetia.DiverOffice.LDM
{
    public class LdmDataDb
    {
        /// <summary>
        /// The single instance handed out by GetInstance; it is created on the first call only.
        /// </summary>
        private static LdmDataDb m_ldmDb = null;
        private OleDbConnection m_oleConn;
        private OleDbCommand m_command;
        /// <summary>
        /// Static, so the path last given to GetInstance applies to the one instance; each
        /// GetInstance call replaces it.
        /// </summary>
        private static string m_LdmDbPath;

        protected LdmDataDb(string strDbPath)
        {
            m_LdmDbPath = strDbPath;
        }

        /// <summary>
        /// Overwrites the stored path before the null check, so calling with a new folder redirects
        /// the existing instance's later queries instead of creating a second instance;
        /// GetInstance("A") then GetInstance("B") returns the same object, now reading from B.
        /// </summary>
        public static LdmDataDb GetInstance(string strDbPath)
        {
            m_LdmDbPath = strDbPath;
            if (m_ldmDb == null)
            {
                m_ldmDb = new LdmDataDb(strDbPath);
            }
            return m_ldmDb;
        }

        /// <summary>
        /// Opens a new connection with the folder as Data Source and builds the shared command from
        /// it; if Open or CreateCommand throws, the finally block closes the partly made connection
        /// before the exception propagates. Each call replaces m_oleConn and m_command, so the
        /// caller must close the connection afterwards.
        /// </summary>
        private void CreateConnection(string path) 
        {
            bool success = false;
            try
            {
                string oleDbConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=" + path + ";" + "Extended Properties=Paradox 5.x;";
                m_oleConn = new OleDbConnection(oleDbConnectionString);
                m_oleConn.Open();
                m_command = m_oleConn.CreateCommand();
                success = true;
            }
            finally
            {
                if (!success && m_oleConn != null)
                {
                    m_oleConn.Close();
                }
            }
        }

        /// <summary>
        /// Does the manual measurement table (MasterData) exist?
        /// </summary>
        /// <returns></returns>
        public bool HasManualMeasurementTable()
        {
            // The table is the file MasterData.DB inside the folder, so this check needs no open
            // connection.
            return File.Exists(m_LdmDbPath + @"\MasterData.DB");
        }

        /// <summary>
        /// True only when dbupgrade.DB exists, its first row's version starts with the character 5
        /// and its databaseupgraded flag is true; a version of "5.1" passes and "4.9" fails. A
        /// missing table or an empty result gives false, and the connection is closed in every
        /// case.
        /// </summary>
        public bool IsValidDataBaseVersion()
        {
            bool isValid = false;
            try
            {
                CreateConnection(m_LdmDbPath);
                if (File.Exists(m_LdmDbPath + @"\dbupgrade.DB"))
                {
                    m_command.CommandText = "Select version, databaseupgraded from dbupgrade";
                    OleDbDataReader reader = m_command.ExecuteReader();
                    // Read() is evaluated first, so an empty table short-circuits before any
                    // column is accessed.
                    if (reader.Read() && reader["version"].ToString().Substring(0,1) == "5" && ((bool)reader["databaseupgraded"]) == true)
                    {
                        isValid = true;
                    }
                    reader.Close();
                }
            }
            finally
            {
                m_oleConn.Close();
            }
            return isValid;
        }

        /// <summary>
        /// Read all information about Data Serie (except measurements) saved on Level Manager Data Base
        /// </summary>
        /// <returns></returns>
        public DataTable GetLdmDataSeriesInformation()
        {
            // Inner-joins loggers, series and locations on serial number and location code, so a
            // series whose logger or location row is absent yields no row; the result is ordered
            // by location, then serial number.
            string strQuery = "SELECT logger.serieNr, logger.TypeNr, logger.Barometer, Logger.NivoEenheid, Logger.BereikNivo,  Logger.BereikKanaal3, logger.ConductTypeNr, locatie.Hoogte, locatie.BaroLocatieCode, Locatie.Coordinaat1, Locatie.Coordinaat2, meetreeks.LocatieCode, meetreeks.ImportDTNum, meetreeks.masternivo, meetreeks.StartDTNum, meetreeks.EindDTNum, meetreeks.InstrumentNr, meetreeks.IDkanaal1, meetreeks.IDkanaal2, meetreeks.IDkanaal3, meetreeks.VariatiePerc, meetreeks.PeriodeEenheid, meetreeks.PeriodeDuur, meetreeks.BemonsterMethode, meetreeks.CompStatusNr FROM Logger, Meetreeks, Locatie WHERE logger.serieNr = meetreeks.SerieNr AND locatie.locatieCode = meetreeks.LocatieCode ORDER BY meetreeks.locatieCode,logger.serieNr " ;
            return PerformQuery(strQuery);
        }

        /// <summary>
        /// Read measurements (acquired in the field) of a specific Data Serie
        /// </summary>
        /// <param name="downloadDateTime">
        /// Unique Donwload Date/Time. Using as a KEY to identify a group of measurements.
        /// </param>
        /// <returns></returns>
        public DataTable GetLdmSelectedDataSerieMeasurements(double downloadDateTime)
        {
            // Every measurement row from one download carries the same numeric ImportDTNumeriek
            // value, which this parameter matches exactly.
            OleDbParameter parameter = new OleDbParameter("@Valor1", downloadDateTime);
            string strQuery = "SELECT DTNumeriek, druk, drukMetBaro, Temperatuur, kanaal3 FROM Metingen WHERE ImportDTNumeriek = @Valor1";
            return PerformQuery(strQuery, parameter);
        }

        /// <summary>
        /// Read manual measurements stored in the MasterData table
        /// </summary>
        /// <returns></returns>
        public DataTable GetLdmManualMeasurements()
        {
            // Joins each manual reading to its logger to get the location code and drops readings
            // whose level is null or exactly zero.
            string strQuery = "select Logger.LocatieCode, MasterData.MasterLevel, MasterData.MasterDate, MasterData.MasterTime from Logger, MasterData where Logger.SerieNr = MasterData.Logger and MasterLevel is not null and MasterLevel <> 0 " ;
            return PerformQuery(strQuery);
        }

        /// <summary>
        /// Read Sampling Rate specification defined by the User on LDM
        /// </summary>
        /// <returns></returns>
        public DataTable GetLdmUserDefinedSampleMethods()
        {
            string strQuery = "SELECT Naam, Waarde, Description, BaseSampleRate, Unit, Cluster FROM Methods WHERE UserDefined = true";
            return PerformQuery(strQuery);
        }

        /// <summary>
        /// Every query goes through here: it opens a connection, attaches the optional parameter to
        /// the shared command, fills a DataSet and returns its first table, and it closes the
        /// connection in finally even when Fill throws.
        /// </summary>
        private DataTable PerformQuery(string strQuery, OleDbParameter parameter) {
            try
            {
                CreateConnection(LdmDataDb.m_LdmDbPath);
                DataSet dataSet = new DataSet();
                OleDbDataAdapter adapter = new OleDbDataAdapter();
                m_command.CommandText = strQuery;

                if (parameter != null) m_command.Parameters.Add(parameter);

                adapter.SelectCommand = m_command;
                adapter.Fill(dataSet);
                // Removes the parameter so that the shared command does not carry it into the next
                // query.
                m_command.Parameters.Clear();

                // A single SELECT fills exactly one table, so index 0 holds the result.
                return dataSet.Tables[0];
            }
            finally
            {
                m_oleConn.Close();
            }
        }

        private DataTable PerformQuery(string strQuery)
        {
            return PerformQuery(strQuery, null);
        }

    } // Class

} // Namespace
