using System;

namespace Telnetia.DiverOffice.LDM
{
    /// <summary>
    /// This exception class should be thrown when an attempt is being made to perform a LDM action
    /// with a database that is not configured to be an LDM database
    /// </summary>
    public class InvalidLdmDbException : System.ApplicationException
    {
        /// <summary>
        /// Just a constructor
        /// </summary>
        public InvalidLdmDbException()
        { }

        /// <summary>
        /// Just a constructor
        /// </summary>
        /// <param name="strMessage">The message with which we want to create the exception</param>
        public InvalidLdmDbException(string strMessage)
			:base (strMessage)
        { }

        /// <summary>
        /// Just a constructor
        /// </summary>
        /// <param name="strMessage">The message with which we want to create the exception</param>
        /// <param name="inner">An inner exception that caused the exception</param>
        public InvalidLdmDbException(string strMessage, Exception inner)
            : base(strMessage, inner)
        { }
    }
}
