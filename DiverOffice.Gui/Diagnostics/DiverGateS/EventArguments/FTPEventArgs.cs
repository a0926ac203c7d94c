/*
 * Carries one FTP upload event decoded from a log line, with the raw line in the base class, the
 * event kind and an optional message.
 */
using System;

namespace DiverOffice.Gui.Diagnostics.DiverGateS.EventArguments
{
    public class FTPEventArgs : LineInterpretEventArgs
    {
        #region * Properties *

        public EventType Type
        {
            get;
            private set;
        }

        public string Message
        {
            get;
            private set;
        }

        #endregion

        #region * Constructors *

        /// <summary>
        /// Message stays null unless passed; the FTP category fills it with the server address, or
        /// with a file name for UploadFile and UploadFileComplete.
        /// </summary>
        public FTPEventArgs(string line, EventType type, string message = null)
            : base(line)
        {
            Type = type;
            Message = message;
        }

        #endregion

        #region * Enums *

        public enum EventType
        {
            StartFtpUpload,
            InvalidAddress,
            ServerAddressDetermined,
            UploadFile,
            UploadFileComplete,
            ErrorUploadingFile,
        }

        #endregion
    }
}
