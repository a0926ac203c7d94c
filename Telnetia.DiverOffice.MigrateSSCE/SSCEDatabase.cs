/*
 * Wraps one password-protected SQL Server Compact database file behind a single connection and a
 * single reusable command. CreateConnection opens the connection and creates the command. GetTable
 * and GetTableWithSQL then rewrite and execute that command, so CreateConnection must run first,
 * and CloseConnection releases both. Is31Database and UpgradeDB31To35 work on a file path without
 * that connection, to check a header value and to upgrade the file in place. SQL CE errors are
 * rethrown to the caller rather than reported through return values.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.Common;
using System.IO;

namespace Telnetia.DiverOffice.MigrateSSCE
{
    public class SSCEDatabase
    {
        #region constants

        // Replace with your own password.
        private const string DB_PASSWORD = "DB_PASSWORD_PLACEHOLDER";

        /// <summary>
        /// Sizes are in megabytes, as the Max Database Size connection setting expects, and only
        /// DBMAXSIZE35 goes into the connection string.
        /// </summary>
        private const double DBMAXSIZE = 2032; //Max Database Size
        private const double DBMAXSIZE35 = 4064; //Max Database Size

        #endregion

        #region fields

        private string m_fullDBFileName;
        /// <summary>
        /// The connection and command are shared by every query method; both are null until
        /// CreateConnection succeeds and are null again after CloseConnection.
        /// </summary>
        private SqlCeConnection ssceConn;
        private SqlCeCommand ssceCmd;

        #endregion

        #region private methods

        /// <summary>
        /// Create a connection to SQL CE.
        /// </summary>
        /// <param name="fullDBFileName">The database file name with absolute path.</param>
        private bool CreateConnectionForSSCE(string fullDBFileName)
        {
            bool bOpen = false;

            try
            {
                m_fullDBFileName = fullDBFileName;
                ssceConn = new SqlCeConnection();
                // The string is built by concatenation, so the path is inserted verbatim; with
                // DBMAXSIZE35 the tail reads "Max Database Size = 4064".
                ssceConn.ConnectionString = "Persist Security Info = False; " +
                    "Data Source = " + m_fullDBFileName + ";Password = " + DB_PASSWORD +
                    "; File Mode = 'Read Write'; Max Database Size = " + DBMAXSIZE35;
                ssceConn.Open();
                ssceCmd = ssceConn.CreateCommand();
                bOpen = true;
            }
            catch (SqlCeException ssceEx)
            {
                throw ssceEx;
            }
            finally
            {
                // This runs when Open or CreateCommand throws, closing the half-opened connection
                // before the exception leaves the method.
                if (bOpen == false && ssceConn != null)
                    ssceConn.Close();
            }
            // This is reached only on success, so the method either returns true or throws.
            return bOpen;
        }

        private IDataReader GetTableFromSSCE(string tableName)
        {
            SqlCeDataReader ssceReader = null;
            try
            {
                // The shared command may still hold parameters from an earlier statement, so they
                // are removed before reuse.
                ssceCmd.Parameters.Clear();
                // Doubling closing brackets keeps the name inside one bracketed identifier; for
                // example, a]b becomes [a]]b]. A null name becomes empty brackets.
                ssceCmd.CommandText = "SELECT * FROM [" + (tableName ?? string.Empty).Replace("]", "]]") + "]";
                // The open reader is handed to the caller, who must close it, and the connection
                // stays open.
                ssceReader = ssceCmd.ExecuteReader();
            }
            catch (SqlCeException ssceEx)
            {
                throw ssceEx;
            }
            return ssceReader;
        }
        #endregion

        #region public methods

        public bool CreateConnection(string fullFileName)
        {
            return CreateConnectionForSSCE(fullFileName);
        }

        public bool CloseConnection()
        {
            bool bSucceed = true;
            try
            {
                if (ssceConn != null)
                {
                    // The command and connection are disposed only when the connection is open or
                    // connecting; otherwise the fields are just cleared.
                    if (ssceConn.State == ConnectionState.Connecting ||
                        ssceConn.State == ConnectionState.Open)
                    {
                        ssceCmd.Dispose();
                        ssceConn.Close();
                        ssceConn.Dispose();
                    }
                }
            }
            catch (SqlCeException ssceEx)
            {
                bSucceed = false;
                throw ssceEx;
            }
            finally
            {
                // Both fields are cleared even after a failure, so the next query call needs a
                // fresh CreateConnection.
                ssceConn = null;
                ssceCmd = null;
            }

            // The path that sets false also rethrows, so the method either returns true or throws.
            return bSucceed;
        }

        /// <summary>
        /// Get a table from the database
        /// </summary>
        /// <param name="tableName">The table name to retrieve.</param>
        public IDataReader GetTable(string tableName)
        {
                return GetTableFromSSCE(tableName);
        }

        /// <summary>
        /// Get records from the database with a SQL statement
        /// </summary>
        /// <param name="sqlStatement">The SQL statement to execute.</param>
        public IDataReader GetTableWithSQL(string sqlStatement)
        {
            SqlCeDataReader ssceReader = null;
            try
            {
                ssceCmd.Parameters.Clear();
                // The statement runs exactly as given, with no parameters, on the shared command;
                // the caller must close the returned reader.
                ssceCmd.CommandText = sqlStatement;
                ssceReader = ssceCmd.ExecuteReader();
            }
            catch (SqlCeException ssceEx)
            {
                throw ssceEx;
            }
            return ssceReader;
        }
        
        /// <summary>
        /// Check if it is a 3.1 database.
        /// </summary>
        /// <param name="fullDBFileName">The database file name with absolute path.</param>
        /// <returns>Whether the database is a 3.1 database.</returns>
        public bool Is31Database(string fullDBFileName)
        {
            bool succeed = false;
            // Opens the existing file directly, independent of ssceConn; a missing file throws
            // here.
            FileStream dbFile = new FileStream(fullDBFileName, FileMode.Open);
            BinaryReader sqlFileReader = new BinaryReader(dbFile);
            // Reads the four bytes at offset 16 as a little-endian integer and compares it against
            // fixed values.
            dbFile.Seek(16, System.IO.SeekOrigin.Begin);
            int unit = sqlFileReader.ReadInt32();
            switch (unit)
            {
                // Only this value yields true; the other listed values and any unlisted value
                // leave succeed false.
                case 3004180:  //2008R2 database
                    succeed = true;
                    break;
                case 3505053:  //SQL 3.5 database 3505053 or 3505051 --- OK
                case 1935762017: //Unknown db - on ver:sqlce3.s5.1 & 3.5.2--- OK
                    break;
            }
            sqlFileReader.Close();
            dbFile.Close();

            return succeed;
        }

        /// <summary>
        /// Upgrade 3.1 Db to 3.5
        /// </summary>
        /// <param name="fullDBFileName">the database name with absolute path.</param>
        /// <returns>Whether the upgrade succeed.</returns>
        public bool UpgradeDB31To35(string fullDBFileName)
        {

            bool succeed = false;
            try
            {
                // Upgrades the file in place using the same password as the connection; the method
                // returns true or rethrows the engine's error.
                SqlCeEngine engine = new SqlCeEngine("Data Source=" + fullDBFileName + "; Password=" + DB_PASSWORD);
                engine.Upgrade();
                engine.Dispose();
                succeed = true;
            }
            catch (SqlCeException ssceEx)
            {
                throw ssceEx;
            }
            return succeed;
        }

        #endregion
    }
}
