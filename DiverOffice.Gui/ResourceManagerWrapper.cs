/*
 * Logs an exception through NLog and then shows the user a modal message, either a MessageBox
 * titled with the shared title or the FormApplicationError dialog. All members are static, and the
 * private constructor blocks instances. Every communication error goes through one private
 * overload, which sets a shared static flag while its MessageBox is open. Each public
 * communication method returns early while that flag is set, so an error raised during that modal
 * loop is neither logged nor shown. The other methods differ in log level, icon and how the text
 * is built from BL.AppStrings resources.
 */
using System;
using System.Windows.Forms;
using NLog;

namespace DiverOffice.Gui {
    public class ResourceManagerWrapper {

        #region Constructors

        /// <summary>
        /// No instances can be made from outside the class, so callers reach it only through its
        /// static members.
        /// </summary>
        private ResourceManagerWrapper() { }

        #endregion Constructors

        #region Methods
        private static readonly Logger nLogger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Returns the same resource string as MessageBoxTitle.
        /// </summary>
        public static string ApplicationTitle {
            get { return BL.AppStrings.appMsgboxTitleBasic; }
        }

        public static string MessageBoxTitle {
            get { return BL.AppStrings.appMsgboxTitleBasic; }
        }

        /// <summary>
        /// Logs at Error level, then shows the error form built from the exception. The using block
        /// disposes the form after ShowDialog returns, because a form shown modally is not disposed
        /// when it closes.
        /// </summary>
        public static void ShowApplicationError(Exception ex) {
            nLogger.Error(ex);

            using (FormApplicationError frmError = new FormApplicationError(ex)) {
                frmError.ShowDialog();
            }
        }

        /// <summary>
        /// Only errorMsg reaches the user; the exception is only written to the log.
        /// </summary>
        public static void ShowBLCustomError(string errorMsg, Exception ex) {
            nLogger.Error(ex);

            MessageBox.Show(errorMsg, MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
        }

        public static void ShowCalibrationDataInDiverIsCorruptError(Exception ex) {
            nLogger.Warn(ex);
            MessageBox.Show(BL.AppStrings.appMsgCalibrationDataInDiverIsCorrupt, MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Passes a null exception, so the two-argument overload builds the dialog from the text
        /// alone.
        /// </summary>
        public static void ShowCommonError(string errorMsg) {
            ShowCommonError(errorMsg, null);
        }

        /// <summary>
        /// Unlike the other methods here, neither branch logs anything. A non-null exception takes
        /// precedence, and errorMsg is then not passed to the form.
        /// </summary>
        public static void ShowCommonError(string errorMsg, Exception ex) {
            if (ex == null) {
                using (FormApplicationError frmError = new FormApplicationError(errorMsg)) {
                    frmError.ShowDialog();
                }
            }
            else {
                using (FormApplicationError frmError = new FormApplicationError(ex)) {
                    frmError.ShowDialog();
                }
            }
        }

        /// <summary>
        /// True only while the private ShowCommunicationError has its MessageBox open. Code that
        /// runs inside that modal message loop, such as a timer, can report another communication
        /// error, and this flag suppresses that second report.
        /// </summary>
        private static bool m_ErrorShowing = false;
        /// <summary>
        /// The compiler picks this overload only for arguments whose static type is not
        /// CommunicationException. Its behaviour matches the overload below.
        /// </summary>
        public static void ShowCommunicationError(Exception ex) {
            if (m_ErrorShowing) {
                return;
            }

            nLogger.Error(ex);
            ShowCommunicationError(BL.AppStrings.appMsgCommunicationError);
        }

        public static void ShowCommunicationError(BL.CommunicationException ex) {
            if (m_ErrorShowing) {
                return;
            }

            nLogger.Error(ex);
            ShowCommunicationError(BL.AppStrings.appMsgCommunicationError);
        }

        /// <summary>
        /// Logs the leakage value separately and appends it in brackets on a new line. For a value
        /// of "0.5", the message ends with "\n[0.5]".
        /// </summary>
        public static void ShowCommunicationErrorCableDefect(BL.CommunicationExceptionCableDefect ex, string leakageCurrentSmartInterfaceCable) {
            if (m_ErrorShowing) {
                return;
            }

            nLogger.Error(ex);
            nLogger.Error("Leakage Current SmartInterfaceCable: " + leakageCurrentSmartInterfaceCable);
            ShowCommunicationError(BL.AppStrings.appMsgCommunicationErrorCableDefect + "\n[" + leakageCurrentSmartInterfaceCable + "]");
        }

        public static void ShowCommunicationErrorDiverNotConnected(BL.CommunicationExceptionDiverNotConnected ex, string leakageCurrentSmartInterfaceCable) {
            if (m_ErrorShowing) {
                return;
            }

            nLogger.Error(ex);
            nLogger.Error("Leakage Current SmartInterfaceCable: " + leakageCurrentSmartInterfaceCable);
            ShowCommunicationError(BL.AppStrings.appMsgCommunicationErrorDiverNotConnected + "\n[" + leakageCurrentSmartInterfaceCable + "]");
        }

        /// <summary>
        /// An invalid port is reported with the message for a disconnected communication device.
        /// </summary>
        public static void ShowCommunicationErrorInvalidPort(BL.CommunicationExceptionInvalidPort ex) {
            if (m_ErrorShowing) {
                return;
            }

            nLogger.Error(ex);
            ShowCommunicationError(BL.AppStrings.appMsgCommunicationErrorCommunicationDeviceDisconnected);
        }

        public static void ShowCommunicationErrorLostConnection(BL.CommunicationExceptionLostConnection ex) {
            if (m_ErrorShowing) {
                return;
            }

            nLogger.Error(ex);
            ShowCommunicationError(BL.AppStrings.appMsgCommunicationError);
        }

        public static void ShowCommunicationErrorTimeOut(BL.CommunicationExceptionTimeOut ex) {
            if (m_ErrorShowing) {
                return;
            }

            nLogger.Error(ex);
            ShowCommunicationError(BL.AppStrings.appMsgCommunicationError);
        }

        /// <summary>
        /// Uses the general communication message with a fixed "[Error code: 2]" suffix on a second
        /// line.
        /// </summary>
        public static void ShowCommunicationErrorUnlockDataRead(Exception ex) {
            if (m_ErrorShowing) {
                return;
            }

            nLogger.Error(ex);
            ShowCommunicationError(BL.AppStrings.appMsgCommunicationError + "\n[Error code: 2]");
        }

        /// <summary>
        /// Shows errorToUser with the Asterisk icon. errorMsg is not shown.
        /// </summary>
        public static void ShowCustomError(string errorToUser, string errorMsg, Exception ex) {
            nLogger.Error(ex);

            MessageBox.Show(errorToUser, MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        public static void ShowDataFileError(string errorMsg, Exception ex) {
            nLogger.Warn(ex);
            string tmpMsg = BL.AppStrings.appMsgReadDataError;
            // A blank or whitespace errorMsg is replaced by the exception message if that message
            // is not blank. For example, "  " with ex.Message "Bad header" gives the read-data
            // text followed by " (Bad header) ".
            if (errorMsg.Trim().Equals(string.Empty) && !ex.Message.Trim().Equals(string.Empty)) {
                errorMsg = ex.Message;
            }

            MessageBox.Show(tmpMsg + " (" + errorMsg + ") ", MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        }

        public static void ShowDBError(string errorMsg, Exception ex) {
            string tmpMsg;
            // The database-full resource text is shown as it is. Any other message is replaced by
            // the generic DB text plus the HResult.
            if (ex.Message == BL.AppStrings.appMsgDatabaseFullMessage) {
                tmpMsg = ex.Message;
            }
            else {
                // Shows HResult in decimal and in hex. For example, -2147467259 becomes
                // "-2147467259: 0x80004005", because "X" formats a negative int as its
                // two's-complement bits.
                tmpMsg = string.Format("{0} ({1}: 0x{2})", BL.AppStrings.appMsgDBError, ex.HResult, ex.HResult.ToString("X"));
            }


            nLogger.Error(ex);
            MessageBox.Show(tmpMsg, MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
        }

        public static void ShowDiverNotSupportedError(Exception ex) {
            nLogger.Warn(ex);
            MessageBox.Show(BL.AppStrings.appMsgDiverNotSupported, MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        }

        public static void ShowDiverNotSupportedInThisVersionError(Exception ex) {
            nLogger.Warn(ex);
            // The resource string is a format pattern, and its {0} placeholder receives the
            // exception message.
            MessageBox.Show(string.Format(BL.AppStrings.appMsgDiverNotSupportedInThisVersion, ex.Message), MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        }

        public static void ShowDiverNotUnlockedError(Exception ex) {
            nLogger.Warn(ex);
            MessageBox.Show(BL.AppStrings.appMsgDiverNotUnlocked, MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        }

        public static void ShowDiverHeaderCorrupted(Exception ex) {
            nLogger.Warn(ex);
            MessageBox.Show(BL.AppStrings.appMsgDiverHeaderDataIsCorrupted, MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
        }

        public static void ShowFieldDeviceError(string errorMsg, Exception ex) {
            nLogger.Warn(ex);

            // Puts errorMsg in parentheses on a new line after the field-device text.
            MessageBox.Show(BL.AppStrings.appMsgFieldDeviceError + "\n (" + errorMsg + ") ", MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Shows the text with a Warning icon and writes nothing to the log.
        /// </summary>
        public static void ShowWarningMessage(string errorMsg, Exception ex) {
            MessageBox.Show(errorMsg, MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// The flag is cleared only after MessageBox.Show returns, that is, once the user closes
        /// the box.
        /// </summary>
        private static void ShowCommunicationError(string errorMessage) {

            m_ErrorShowing = true;

            MessageBox.Show(
                errorMessage,
                MessageBoxTitle,
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning,
                MessageBoxDefaultButton.Button1);

            m_ErrorShowing = false;
        }

        #endregion Methods

    }

}
