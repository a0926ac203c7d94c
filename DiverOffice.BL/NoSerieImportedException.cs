/*
 * Exception type derived from ApplicationException that adds no members, so callers can catch this
 * case by its type; the constructors pass the message and inner exception on to the base.
 */
using System;

namespace DiverOffice.BL
{
    public class NoSerieImportedException : ApplicationException
    {
        public NoSerieImportedException()
            : base()
        {
        }

        public NoSerieImportedException(string strMessage)
            : base(strMessage)
        {
        }

        public NoSerieImportedException(string strMessage, Exception inner)
            : base(strMessage, inner)
        {
        }
    }
}
