/*
 * Declares DataDBException, an ApplicationException subclass whose constructors just forward an
 * optional message and inner exception to the base.
 */
using System;

namespace Telnetia.DiverOffice.DHO
{
    public class DataDBException : System.ApplicationException
    {

        public DataDBException()
            : base()
        { }

        public DataDBException(string strMessage)
            :  base (strMessage)
        { }

        public DataDBException(string strMessage, Exception inner)
            : base(strMessage, inner)
        { }

    }
}
