/*
 * Exception for database connection failures that also appends "Error on
 * DataDBConnectionException: " plus the message to LogFile.txt, in a folder named after the entry
 * assembly under the machine-wide application data folder. Both constructors that take a message
 * do this logging; the parameterless one writes nothing.
 */
using System;
using System.IO;
using System.Reflection;

namespace DiverOffice.DB
{
    public class DataDBConnectionException : System.ApplicationException
    {
        /// <summary>
        /// Writes no log line, since there is no message to record.
        /// </summary>
        public DataDBConnectionException()
        {
        }
        public DataDBConnectionException(string strMessage)
            : base(strMessage)
        {            
            string strAppName = Assembly.GetEntryAssembly().GetName().Name;
            string logFileName = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + strAppName + "\\LogFile.txt";
            // Opens in append mode, so messages build up across runs. If the folder is missing or
            // unwritable, the log entry is skipped and the exception is still built.
            try
            {
                StreamWriter sw = new StreamWriter(logFileName, true);            
                sw.WriteLine("Error on DataDBConnectionException: " + strMessage);
                sw.Close();
                sw.Dispose();
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
        /// <summary>
        /// Logs the same way as the single-message constructor; only the message is written, while
        /// the inner exception is kept as InnerException for callers.
        /// </summary>
        public DataDBConnectionException(string strMessage, System.Exception inner)
            : base(strMessage, inner)
        {
            string strAppName = Assembly.GetEntryAssembly().GetName().Name;
            string logFileName = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + strAppName + "\\LogFile.txt";
            try
            {
                StreamWriter sw = new StreamWriter(logFileName, true);
                sw.WriteLine("Error on DataDBConnectionException: " + strMessage);
                sw.Close();
                sw.Dispose();
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }        
    }
}
