using System;

namespace DiverOffice.DB
{
    /// <summary>
    /// Exception for the Data Base full detection.
    /// </summary>
    public class DataBaseFullDBException : ApplicationException
    {
        /// <summary>
        /// This is not a DataDBException, so a handler catching only DataDBException misses it.
        /// </summary>
        public DataBaseFullDBException() { ; }
        public DataBaseFullDBException(string strMessage) : base(strMessage) { ; }
        public DataBaseFullDBException(string strMessage, Exception inner) : base(strMessage, inner) { ; }
    }
}
