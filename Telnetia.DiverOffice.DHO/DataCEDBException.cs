/*
 * Describes a data-layer failure with independent boolean flags for its category, such as a
 * missing library, a failed table import or a failed connection, plus the affected table's name.
 * The constructors only pass the message and inner exception to the base, and the thrower sets the
 * flags through the properties afterwards. Nothing here keeps the flags mutually exclusive.
 */
using System;

namespace Telnetia.DiverOffice.DHO
{

    public class DataCEDBException : ApplicationException
    {

        #region custom exception members
        private bool m_missDLL = false;
        private bool m_exceptionOfImportingTable = false;
        /// <summary>
        /// Stays empty unless set, so callers can test for an empty name when no table is involved.
        /// </summary>
        private string m_tableName = String.Empty;
        private bool m_exceptionOfConnectDB = false;
        private bool m_otherException = false;
        private bool m_missSQLCE = false;
        #endregion

        #region constructors

        public DataCEDBException() {
        }

        public DataCEDBException(string strMessage)
            : base(strMessage) { }

        public DataCEDBException(string strMessage, Exception inner)
            : base(strMessage, inner) { }

        #endregion

        #region exception properties
        public bool MissDLL
        {
            get { return m_missDLL; }
            set { m_missDLL = value; }
        }

        public bool ExceptionOfImportingTable
        {
            get { return m_exceptionOfImportingTable; }
            set { m_exceptionOfImportingTable = value; }
        }

        public string TableName
        {
            get { return m_tableName; }
            set { m_tableName = value; }
        }

        public bool ExceptionOfConnectDB
        {
            get { return m_exceptionOfConnectDB; }
            set { m_exceptionOfConnectDB = value; }
        }

        public bool MissSQLCE
        {
            get { return m_missSQLCE; }
            set { m_missSQLCE = value; }
        }
        public bool OtherException
        {
            get { return m_otherException; }
            set { m_otherException = value; }
        }
        #endregion
    }
}
