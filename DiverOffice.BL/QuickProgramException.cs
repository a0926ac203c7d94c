/*
 * Exception type for quick-program code; each constructor only hands message text, and where given
 * an inner exception, to ApplicationException.
 */
using System;

namespace DiverOffice.BL
{
    public class QuickProgramException : System.ApplicationException
    {
        public QuickProgramException()
            : base()
        {
        }
        public QuickProgramException(string strMessage)
            : base(strMessage)
        {
        }

        /// <summary>
        /// The location text is joined straight onto the message with no separator between them.
        /// </summary>
        public QuickProgramException(string strSourceCodeLocation, string strMessage)
            : base(strSourceCodeLocation + strMessage)
        {
        }

        public QuickProgramException(string strMessage, Exception inner)
            : base(strMessage, inner)
        {
        }
    }
}
