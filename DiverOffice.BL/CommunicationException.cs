using System;


namespace DiverOffice.BL
{
    /// <summary>
    /// defines a exception.It is thrown when an error occured while communication with a diver. 
    /// The Error message is stored in the MessageLabel in Datasource form. 
    /// All needed error bools are first set to false;
    /// </summary>
    public class CommunicationException : System.ApplicationException
    {
        private bool timeout;
        /// <summary>
        /// if a timeoutoccured while communication with the diver is true
        /// </summary>
        public bool Timeout
        {
            get { return timeout; }
            set { timeout = value; }
        }

        private bool invalidPort;
        /// <summary>
        /// if a invalid port occured while communication with the diver is true.
        /// </summary>
        public bool InvalidPort
        {
            get { return invalidPort; }
            set { invalidPort = value; }
        }

        private bool lostConnection;
        /// <summary>
        /// If the connection is lost while  communication with the diver is true.
        /// </summary>
        public bool LostConnection
        {
            get { return lostConnection; }
            set { lostConnection = value; }
        }


        /// <summary>
        /// Default constructor of a CommunicationException.
        /// Normally this will be used if are not able to recover the defaults error reasons.
        /// </summary>
        public CommunicationException()
        {
            Init();
        }

        /// <summary>
        /// Constructor of the exception class
        /// </summary>
        /// <param name="strMessage">Error message</param>
        public CommunicationException(string strMessage)
            : base(strMessage)
        {
            Init();
        }

        /// <summary>
        /// Constructor of the exception class
        /// </summary>
        /// <param name="strMessage">Error message</param>
        /// <param name="inner">System exception</param>
        public CommunicationException(string strMessage, Exception inner)
            : base(strMessage, inner)
        {
            Init();
        }

        /// <summary>
        /// Every constructor calls this, so a new exception never carries a stale flag.
        /// </summary>
        private void Init()
        {
            timeout = false;
            invalidPort = false;
            lostConnection = false;
        }
    }
}
