/*
 * Signals a database connection failure and, when built with a message, appends that message to a
 * log file as a side effect of construction. The log path is the CommonApplicationData folder,
 * then a folder named after the entry assembly, then LogFile.txt, so each program using this class
 * writes to its own file.
 */
using System;
using System.IO;
using System.Reflection;

namespace Telnetia.DiverOffice.DHO
{
    public class DataDBConnectionException : ApplicationException
    {
        /// <summary>
        /// Writes nothing to the log, unlike the other two constructors.
        /// </summary>
        public DataDBConnectionException() {
        }

        public DataDBConnectionException(string strMessage)
            : base(strMessage)
        {
            string strProgramName = System.Reflection.Assembly.GetEntryAssembly().GetName().Name;
            // For an entry assembly named App, this gives App\LogFile.txt under
            // CommonApplicationData.
            string strFilePath = Environment.GetFolderPath(
                             Environment.SpecialFolder.CommonApplicationData) + "\\" +
                             strProgramName + "\\LogFile.txt";
            // Appends rather than overwrites; if the folder under CommonApplicationData is missing
            // or the file cannot be written, the log entry is skipped.
            try
            {
                StreamWriter sw = new StreamWriter(strFilePath, true);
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

        public DataDBConnectionException(string strMessage, Exception inner)
            : base(strMessage, inner)
        {

            // Builds the same path and logs the same way as the message constructor; only the
            // message is written, not the inner exception.
            string strProgramName = System.Reflection.Assembly.GetEntryAssembly().GetName().Name;
            string strFilePath = Environment.GetFolderPath(
                             Environment.SpecialFolder.CommonApplicationData) + "\\" +
                             strProgramName + "\\LogFile.txt";
            try
            {
                StreamWriter sw = new StreamWriter(strFilePath, true);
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
