/*
 * Declares two business-layer exception types deriving from ApplicationException, each offering
 * the usual message and inner-exception constructors.
 */
using System;

namespace DiverOffice.BL
{
    public class DataBLException : System.ApplicationException
    {
        public DataBLException()
        {
        }

        public DataBLException(string strMessage) : base(strMessage)
        {

        }

        /// <summary>
        /// The location and message are joined with no separator, so any spacing must be part of
        /// the arguments.
        /// </summary>
        public DataBLException(string strSourceCodeLocation, string strMessage)
            : base(strSourceCodeLocation + strMessage)
        {

        }

        public DataBLException(string strMessage, Exception inner) : base(strMessage, inner)
        {

        }
    }

    public class CustomBLException : System.ApplicationException
    {
        public CustomBLException()
        {
        }

        public CustomBLException(string strMessage)
            : base(strMessage)
        {
        }

        /// <summary>
        /// Only the first argument becomes Message; the second is not stored.
        /// </summary>
        public CustomBLException(string mesageToUser, string strMessageToDeveloper)
            : base(mesageToUser)
        {
        }

        public CustomBLException(string strMessage, Exception inner)
            : base(strMessage, inner)
        {
        }
    }
}
