/*
 * Turns FTP upload log lines into FTPEventArgs raised through LineInterpreted, trying the
 * registered predicates in order until one matches. The start, error and bad-address lines must
 * equal their text apart from case, while the prefix and suffix checks are case-sensitive.
 */
using System;
using System.IO;
using DiverOffice.Gui.Diagnostics.DiverGateS.EventArguments;

namespace DiverOffice.Gui.Diagnostics.DiverGateS.LineInterpreterCategories
{
    public class FTPLineInterpreterCategory : LineInterpreterCategoryBase
    {
        #region * Constructors *

        public FTPLineInterpreterCategory()
        {
            AddLineInterpreter(line => line.Equals("Function gsmFTPput", StringComparison.OrdinalIgnoreCase),
                line => { OnLineInterpreted(new FTPEventArgs(line, FTPEventArgs.EventType.StartFtpUpload)); });
            AddLineInterpreter(line => line.Equals("Error getting host by name", StringComparison.OrdinalIgnoreCase),
                line => { OnLineInterpreted(new FTPEventArgs(line, FTPEventArgs.EventType.InvalidAddress)); });
            AddLineInterpreter(line => line.StartsWith("FTP server address"), line =>
            {
                // The extra 1 skips the separator after the prefix, so "FTP server address: X"
                // gives "X".
                string ipAddress = line.Remove(0, "FTP server address".Length + 1).Trim();
                OnLineInterpreted(new FTPEventArgs(line, FTPEventArgs.EventType.ServerAddressDetermined, ipAddress));
            });
            AddLineInterpreter(line => line.StartsWith("filename"), line =>
            {
                // Only the last path segment is kept, so "filename: dir/log.txt" gives "log.txt".
                string fileName = Path.GetFileName(line.Remove(0, "filename".Length + 1).Trim());
                OnLineInterpreted(new FTPEventArgs(line, FTPEventArgs.EventType.UploadFile, fileName));
            });
            AddLineInterpreter(line => line.StartsWith("File") && line.EndsWith("has been sent"), line =>
            {
                // Cuts 4 characters from the front and 13 from the end. "File log.txt has been
                // sent" (26 characters) gives Substring(4, 9), which trims to "log.txt".
                string fileName = line.Substring("File".Length, line.Length - ("File".Length + "has been sent".Length)).Trim();
                OnLineInterpreted(new FTPEventArgs(line, FTPEventArgs.EventType.UploadFileComplete, fileName));
            });
            AddLineInterpreter(line => line.Equals("Error ftpput", StringComparison.OrdinalIgnoreCase),
                line => { OnLineInterpreted(new FTPEventArgs(line, FTPEventArgs.EventType.ErrorUploadingFile)); });
        }

        #endregion
    }
}
