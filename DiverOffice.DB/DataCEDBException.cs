using System;
using System.Collections.Generic;

namespace DiverOffice.DB
{
    /// <summary>
    /// Carries flags that tell the caller which stage of the compact-database work failed. Callers
    /// pick their recovery step from these flags rather than from the message text.
    /// </summary>
    public class DataCEDBException : System.ApplicationException
    {
        /// <summary>
        /// Every flag starts false; the code that throws sets only the ones that apply.
        /// </summary>
        private bool m_missDLL = false;
        private bool m_exceptionOfImportingTable = false;
        private bool m_exceptionOfConnectDB = false;
        private bool m_otherException = false;
        private bool m_missSQLCE = false;
        /// <summary>
        /// Starts as an empty string, so it is never null when no table name was set.
        /// </summary>
        private string m_tableName = string.Empty;

        public DataCEDBException()
        { }
        public DataCEDBException(string strMessage)
            : base(strMessage)
        {}
        public DataCEDBException(string strMessage, System.Exception inner)
            : base(strMessage, inner)
        {}

        /// <summary>
        /// Determines whether the SQLCE Instance is missing a dll or not
        /// Needed to avaoid the request to download the instance if this fails
        /// because a missing a DLL is not recoverable
        /// </summary>
        public bool MissDLL
        {
            get { return m_missDLL; }
            set { m_missDLL = value; }
        }

        /// <summary>
        /// Did a exception take place during importing tables?
        /// </summary>
        public bool ExceptionOfImportingTable
        {
            get { return m_exceptionOfImportingTable; }
            set { m_exceptionOfImportingTable = value; }
        }

        /// <summary>
        /// List of names of the tables that could no be impored
        /// </summary>
        public string TableName
        {
            get { return m_tableName; }
            set { m_tableName = value; }
        }

        /// <summary>
        /// Is ExpressDB,ok exception of connecting with the database?
        /// </summary>
        public bool ExceptionOfConnectDB
        {
            get { return m_exceptionOfConnectDB; }
            set { m_exceptionOfConnectDB = value; }
        }

        /// <summary>
        /// SQL ce exception
        /// </summary>
        public bool MissSQLCE
        {
            get { return m_missSQLCE; }
            set { m_missSQLCE = value; }
        }

        /// <summary>
        /// One incident, other exception
        /// </summary>
        public bool OtherException
        {
            get { return m_otherException; }
            set { m_otherException = value; }
        }
    }
}
