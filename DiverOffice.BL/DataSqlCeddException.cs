using System;

namespace DiverOffice.BL
{
    /// <summary>
    /// Represents errors that occur during application execution.
    /// </summary>
    public class DataSqlCeDdException : System.ApplicationException
    {
        /// <summary>
        /// Each flag marks one kind of failure, and all of them start false. The catching code
        /// decides what to show by reading whichever flags the thrower set.
        /// </summary>
        private bool m_missDLL = false;

        private bool m_exceptionOfImportingTable = false;
        /// <summary>
        /// This is only meaningful when ExceptionOfImportingTable is true. It stays empty
        /// otherwise.
        /// </summary>
        private string m_tableName = string.Empty;

        /// <summary>
        /// This is set when the database could not be opened, as opposed to a failure while
        /// importing a table.
        /// </summary>
        private bool m_exceptionOfConnectDB = false;

        /// <summary>
        /// This is the catch-all flag for failures that fit none of the other flags.
        /// </summary>
        private bool m_otherException = false;
        private bool m_missSQLCE = false;
        /// <summary>
        /// Initializes a new instance of the <see cref="DataSqlCeDdException"/> class.
        /// </summary>
        public DataSqlCeDdException()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSqlCeDdException"/> class with a specified error message.
        /// </summary>
        /// <param name="strMessage">The message that describes the error.</param>
        public DataSqlCeDdException(string strMessage) : base(strMessage)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSqlCeDdException"/> class with a specified error message 
        /// and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="strMessage">The error message that explains the reason for the exception.</param>
        /// <param name="inner">The exception that is the cause of the current exception.
        /// If the <i>inner</i> parameter is not a null reference, the current exception is raised 
        /// in a catch block that handles the inner exception.</param>
        public DataSqlCeDdException(string strMessage, Exception inner) : base(strMessage, inner)
        {
        }

        /// <summary>
        /// Gets or sets missDLL
        /// </summary>
        public bool MissDLL
        {
            get
            {
                return m_missDLL;
            }
            set
            {
                m_missDLL = value;
            }
        }

        /// <summary>
        /// Gets or sets ExceptionOfImportingTable
        /// </summary>
        public bool ExceptionOfImportingTable
        {
            get
            {
                return m_exceptionOfImportingTable;
            }
            set
            {
                m_exceptionOfImportingTable = value;
            }
        }

        /// <summary>
        /// Gets or sets TableName
        /// </summary>
        public string TableName
        {
            get
            {
                return m_tableName;
            }
            set
            {
                m_tableName = value;
            }
        }

        /// <summary>
        /// Gets or sets ExceptionOfConnectDB
        /// </summary>
        public bool ExceptionOfConnectDB
        {
            get
            {
                return m_exceptionOfConnectDB;
            }
            set
            {
                m_exceptionOfConnectDB = value;
            }
        }

        /// <summary>
        /// Gets or sets MissSQLCE
        /// </summary>
        public bool MissSQLCE
        {
            get
            {
                return m_missSQLCE;
            }
            set
            {
                m_missSQLCE = value;
            }
        }

        /// <summary>
        /// Gets or sets OtherException
        /// </summary>
        public bool OtherException
        {
            get
            {
                return m_otherException;
            }
            set
            {
                m_otherException = value;
            }
        }
    }
}
