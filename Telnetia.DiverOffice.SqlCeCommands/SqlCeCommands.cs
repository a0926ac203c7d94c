using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.IO;

namespace Telnetia.DiverOffice.SqlCeCommands
{
    /// <summary>
    /// Methods for using DiverOffice SQLCE Dabases
    /// </summary>
    public class SqlCeCommands
    {
        #region constants

        /// <summary>
        /// Database-Size "Version 3.0" (used also by 6.0)
        /// </summary>
        private const double DBMAXSIZE = 2032;

        /// <summary>
        /// Database-Size "Version 3.5"
        /// </summary>
        private const double DBMAXSIZE35 = 4064;

        #endregion

        #region private variables

        /// <summary>
        /// full DB-filename
        /// </summary>
        private string m_fullDBFileName;

        /// <summary>
        /// SQLCE DB-Password
        /// </summary>
        private const string DB_PASSWORD = "<db-password>";

        private SqlCeConnection sqlCeConnection;

        private SqlCeCommand sqlCeCommand;

        #endregion

        #region private Functions

        /// <summary>
        /// Create Connection to DiverOffice SQLCE-Database
        /// </summary>
        /// <param name="fullDBFileName">Fullname to a valid DiverOffice SQLCE Database</param>
        /// <returns>"true" if successfully connected</returns>
        private bool CreateSqlCeConnection(string fullDBFileName)
        {
            bool isCreated = false;

            try
            {
                m_fullDBFileName = fullDBFileName;
                sqlCeConnection = new SqlCeConnection();
                // Max Database Size uses the 4064 limit, so files opened here may grow past the
                // 2032 limit of the older format.
                sqlCeConnection.ConnectionString = "Persist Security Info = False; Data Source = " + m_fullDBFileName + ";Password = " + DB_PASSWORD + "; File Mode = 'Read Write'; Max Database Size = " + DBMAXSIZE35;
                sqlCeConnection.Open();
                sqlCeCommand = sqlCeConnection.CreateCommand();
                isCreated = true;
            }
            catch (SqlCeException)
            {
                throw;
            }
            finally
            {
                // On a failed Open the half-created connection is closed here before the exception
                // propagates, so the method returns true or throws and never returns false.
                if (!isCreated)
                {
                    if (sqlCeConnection != null)
                    {
                        sqlCeConnection.Close();
                    }
                }
            }
            return isCreated;
        }

        /// <summary>
        /// Get all Data from selected Table and save to a DataReader
        /// </summary>
        /// <param name="tableName">Database-Tablename</param>
        /// <returns>Datareader with values from the selected Table</returns>
        private IDataReader GetAllDataFromTableSqlCe(string tableName)
        {
            SqlCeDataReader sqlCeDataReader = null;
            try
            {
                // The command object is shared by every query, so parameters left from an earlier
                // call are cleared before the text is replaced.
                sqlCeCommand.Parameters.Clear();
                // The name is wrapped in brackets and each "]" is doubled so it cannot end the
                // identifier early; a null name becomes an empty bracketed name, which the engine
                // rejects.
                sqlCeCommand.CommandText = "SELECT * FROM [" + (tableName ?? string.Empty).Replace("]", "]]") + "]";
                // The returned reader keeps the connection busy; the caller must close it before
                // the next call on this instance or before closing the connection.
                sqlCeDataReader = sqlCeCommand.ExecuteReader();
            }
            catch (SqlCeException)
            {
                throw;
            }
            return sqlCeDataReader;
        }

        #endregion

        #region Interface Functions

        /// <summary>
        /// Create Connection to DiverOffice SQLCE-Database
        /// </summary>
        /// <param name="fullFileName">Fullname to a valid DiverOffice SQLCE Database (Version must be 3.5)</param>
        /// <returns>Boolean</returns>
        public bool CreateConnection(string fullFileName)
        {
            return CreateSqlCeConnection(fullFileName);
        }

        /// <summary>
        /// Close existing SQLCE-Database-Connection and return corresponding Connection-States
        /// </summary>
        /// <returns>True / false</returns>
        public bool CloseConnection()
        {
            bool isCompactClosed = true;
            try
            {
                if (sqlCeConnection != null)
                {
                    // Command and connection are disposed only while open or connecting; the
                    // fields are reset in every case so a later CreateConnection starts fresh.
                    if ((sqlCeConnection.State == ConnectionState.Connecting) || (sqlCeConnection.State == ConnectionState.Open))
                    {
                        sqlCeCommand.Dispose();
                        sqlCeConnection.Close();
                        sqlCeConnection.Dispose();
                    }
                }
            }
            catch (SqlCeException sqlCeEx)
            {
                isCompactClosed = false;
                // Rethrowing the caught variable resets the stack trace, and isCompactClosed is
                // never returned as false because the exception always propagates.
                throw sqlCeEx;
            }
            finally
            {
                sqlCeConnection = null;
                sqlCeCommand = null;
            }
            return isCompactClosed;
        }

        /// <summary>
        /// Get all Data from selected Table and save to a DataReader
        /// </summary>
        /// <param name="tableName">Database-Tablename</param>
        /// <returns>Datareader with values from the selected Table</returns>
        public IDataReader GetAllDataFromTable(string tableName)
        {
            return GetAllDataFromTableSqlCe(tableName);
        }

        /// <summary>
        /// Send SQL-Statement to Database-Engine
        /// </summary>
        /// <param name="sqlStatement">SQL-Query</param>
        /// <returns>Datareader with return-Values</returns>
        public IDataReader SendQuery(string sqlStatement)
        {
            SqlCeDataReader sqlCeDataReader = null;
            try
            {
                sqlCeCommand.Parameters.Clear();
                // The statement text is executed exactly as given; callers must build it so that
                // no user input can change its meaning.
                sqlCeCommand.CommandText = sqlStatement;
                sqlCeDataReader = sqlCeCommand.ExecuteReader();
            }
            catch (SqlCeException)
            {
                throw;
            }
            return sqlCeDataReader;
        }

        /// <summary>
        /// Check if given Database is an old 3.1-Database
        /// </summary>
        /// <param name="fullDBFileName">DBFilename</param>
        /// <returns>"true" if the Database has the 3.1-Version</returns>
        public bool Is31Database(string fullDBFileName)
        {
            bool isOld = false;
            string fileName = fullDBFileName;
            string sCompareString = string.Empty;
            int iCompareValue;
            // FileMode.Open throws if the file does not exist; the streams are closed only on the
            // normal path, so an exception from the read leaves the file handle open.
            FileStream fs = new FileStream(fileName, FileMode.Open);
            BinaryReader br = new BinaryReader(fs);
            // The 32-bit value at byte offset 16 of the file is read as a version marker; only
            // 3004180 marks the file as old, and any other value, listed or not, returns false.
            fs.Seek(16, SeekOrigin.Begin);
            iCompareValue = br.ReadInt32();
            switch (iCompareValue)
            {
                case 3004180:
                    isOld = true;
                    break;
                case 3505053:
                    break;
                case 1935762017:
                    break;
            }
            br.Close();
            fs.Close();
            return isOld;
        }

        /// <summary>
        /// Upgrade a SQLCE-Database from 3.1 to 3.5
        /// </summary>
        /// <param name="fullDBFileName">DBFilename</param>
        /// <returns>Returns "true" if the 31-DB-Version can be upgraded</returns>
        public bool UpgradeDB31To35(string fullDBFileName)
        {
            bool isUpgraded = false;
            try
            {
                // The engine upgrades the file in place with the same password used for
                // connections; the file must not be open on this instance's connection while it
                // runs.
                SqlCeEngine sqlCeEngine = new SqlCeEngine("Data Source=" + fullDBFileName + "; Password=" + DB_PASSWORD);
                sqlCeEngine.Upgrade();
                // Dispose is skipped when Upgrade throws, since the exception leaves the block
                // first.
                sqlCeEngine.Dispose();
                isUpgraded = true;
            }
            catch (SqlCeException)
            {
                throw;
            }
            return isUpgraded;
        }

        #endregion

    }
}
