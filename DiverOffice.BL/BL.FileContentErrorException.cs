using System;


namespace DiverOffice.BL
{
    /// <summary>
    /// Exception that could be thrown &amp; catched when dealing with import file's content.
    /// </summary>    
    public class FileContentErrorException : ApplicationException
    {
        /// <summary>
        /// Starts empty. The import reports treat empty as "no part given" and then list just the
        /// file name.
        /// </summary>
        string m_partOfError = string.Empty;

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public FileContentErrorException()
            : base()
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="strMessage">Message details.</param>
        public FileContentErrorException(string strMessage)
            : base(strMessage)
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="strMessage">Message details.</param>
        /// <param name="inner">Inner excetpion</param>
        public FileContentErrorException(string strMessage, Exception inner)
            : base(strMessage, inner)
        {

        }

        #endregion Constructors

        /// <summary>
        /// Specifies which part of the content that caused this error.
        /// </summary>
        public string PartOfError
        {
            get
            {
                return m_partOfError;
            }
            set
            {
                m_partOfError = value;
            }
        }


    }
}
