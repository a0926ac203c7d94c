using System;
using System.IO;
using System.Reflection;

namespace DiverOffice.BL
{
    /// <summary>
    /// Represents errors that occur during application execution.
    /// </summary>
    public class DataDBConnectionException : System.ApplicationException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataDBConnectionException"/> class.
        /// </summary>
        public DataDBConnectionException() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataDBConnectionException"/> class with a specified error message.
        /// </summary>
        /// <param name="strMessage">The message that describes the error.</param>
        public DataDBConnectionException(string strMessage)
            : base(strMessage)
        {
            // The log goes to a folder named after the entry assembly under the common application
            // data folder; the file is opened for append, so every message adds a line.
            string SRAppCurrentFullName = Assembly.GetEntryAssembly().GetName().Name;
            // If the folder does not exist or the file cannot be opened, the line is not written
            // and the exception is still created.
            try
            {
                StreamWriter objSW = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                                                      + @"\" + SRAppCurrentFullName + @"\LogFile.txt", true);
                objSW.WriteLine("Error on DataDBConnectionException: " + strMessage);
                objSW.Close();
                objSW.Dispose();
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataDBConnectionException"/> class with a specified error message
        /// and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="strMessage">The error message that explains the reason for the exception.</param>
        /// <param name="inner">The exception that is the cause of the current exception.
        /// If the <i>inner</i> parameter is not a null reference, the current exception is raised
        /// in a catch block that handles the inner exception.</param>
        public DataDBConnectionException(string strMessage, Exception inner)
            : base(strMessage, inner)
        {
            // This writes the same log line as the single-argument constructor; the inner
            // exception is kept on the exception but is not written to the file.
            string SRAppCurrentFullName = Assembly.GetEntryAssembly().GetName().Name;
            try
            {
                StreamWriter objSW = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)
                                                      + @"\" + SRAppCurrentFullName + @"\LogFile.txt", true);
                objSW.WriteLine("Error on DataDBConnectionException: " + strMessage);
                objSW.Close();
                objSW.Dispose();
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }
    }
}
