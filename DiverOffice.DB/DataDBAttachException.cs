using System;

namespace DiverOffice.DB
{
    /// <summary>
    /// An exception class for handling DB files attaching error.
    /// </summary>
    public class DataDBAttachException : ApplicationException
    {
        #region fields
        /// <summary>
        /// Each cause flag starts false and is independent of the others, so any combination can be
        /// reported, including none.
        /// </summary>
        bool m_missingDBFile = false;
        bool m_missingDBLogFile = false;
        bool m_attachingError = false;
        bool m_checkingDBFileError = false;
        #endregion

        #region constructors
        /// <summary>
        /// Constructors never set a flag, so a cause is reported only by setting its property after
        /// construction. This is not a DataDBException either, so it must be caught separately.
        /// </summary>
        public DataDBAttachException() { ; }
        public DataDBAttachException(string strMessage) : base(strMessage) { ; }
        public DataDBAttachException(string strMessage, Exception inner) : base(strMessage, inner) { ; }
        #endregion

        #region accessors
        /// <summary>
        /// Returns true when the DBAttch exception is caused by missing DataBase file
        /// </summary>
        public bool MissingDBFile
        {
            get { return m_missingDBFile; }
            set { m_missingDBFile = value; }
        }
        /// <summary>
        /// Returns true when the DBAttch exception is caused by missing DataBaseLog file
        /// </summary>
        public bool MissingDBLogFile
        {
            get { return m_missingDBLogFile; }
            set { m_missingDBLogFile = value; }
        }
        /// <summary>
        /// Returns true when the DBAttch exception is caused by not DB attachble error
        /// </summary>
        public bool AttachingError
        {
            get { return m_attachingError; }
            set { m_attachingError = value; }
        }
        /// <summary>
        /// Returns true when the DBAttch exception is caused by checking DataBase file error
        /// </summary>
        public bool CheckingFileDBError
        {
            get { return m_checkingDBFileError; }
            set { m_checkingDBFileError = value; }
        }
        #endregion
    }
}
