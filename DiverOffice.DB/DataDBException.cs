using System;

namespace DiverOffice.DB
{
    /// <summary>
    /// Exception for the Data Base access.
    /// </summary>
    public class DataDBException : ApplicationException
    {
        /// <summary>
        /// A handler for this type does not catch the full or attach exceptions.
        /// </summary>
        public DataDBException() { ; }
        public DataDBException(string strMessage) : base(strMessage) { ; }
        public DataDBException(string strMessage, Exception inner) : base(strMessage, inner) { ; } 
    }

}
