using System;

namespace Telnetia.DiverOffice.LDM
{
    /// <summary>
    /// This exception should be thrown when a mandatory field was left empty by the user
    /// </summary>
    public class EmptyMandatoryFieldException : System.ApplicationException
    {
        /// <summary>
        /// Just a constructor
        /// </summary>
        public EmptyMandatoryFieldException()
        { }

        /// <summary>
        /// Just a constructor
        /// </summary>
        /// <param name="strMessage">The message with which we want to create the exception</param>
        public EmptyMandatoryFieldException(string strMessage)
            : base(strMessage)
        { }

        /// <summary>
        /// Just a constructor
        /// </summary>
        /// <param name="strMessage">The message with which we want to create the exception</param>
        /// <param name="inner">An inner exception that caused the exception</param>
        public EmptyMandatoryFieldException(string strMessage, Exception inner)
            : base(strMessage, inner)
        { }
    }
}
