/*
 * Shows a dialog offering to install, be reminded about, or ignore a newer program version. The
 * constructor fills the label's format text with the latest and current versions and derives a
 * temp-folder file path from the last segment of the download URL. Choosing install and OK starts
 * an asynchronous download to that path. Its progress events drive the calling main window's
 * status-bar progress bar and label, and its completion event offers to run the downloaded file
 * and exit. Remind and ignore store a comma-separated version, flag and date setting, while the
 * what's-new link opens a website with product query parameters.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using DiverOffice.BL;
using static DiverOffice.BL.Utility;
using DiverOffice.Gui.Properties;

namespace DiverOffice.Gui
{
    public partial class FormVersionUpdate : Form
    {
        #region Fields

        private Uri downloadUrl;
        private string tempPath;
        private string fileName;
        private string tmpFile;
        private FormMainWindow mainForm;
        private StringBuilder sb = new StringBuilder(string.Empty);
        private string downloadInfo = string.Empty;

        #endregion

        #region Constructor

        public FormVersionUpdate(Form callingForm, Version latestVersion, Version currentVersion, Uri DownloadUrl)
        {
            // The progress and completion handlers use mainForm's status-bar controls, so the
            // download path expects the caller to be a FormMainWindow.
            mainForm = callingForm as FormMainWindow;
            this.latestVersion = latestVersion;
            InitializeComponent();
            // The label's resource text supplies the placeholders: {0} receives the latest version
            // and {1} the current one.
            labelVersionUpdateText.Text = string.Format(labelVersionUpdateText.Text, latestVersion.ToString(), currentVersion.ToString());
            downloadUrl = DownloadUrl;
            tempPath = Path.GetTempPath();
            // The last URL segment becomes the local file name; for a path like /files/setup.exe
            // the segments are "/", "files/" and "setup.exe", giving "setup.exe".
            fileName = downloadUrl.Segments[downloadUrl.Segments.Length - 1];
            tmpFile = Path.Combine(tempPath, fileName);
        }

        #endregion

        #region Public Properties

        public Version latestVersion { get; set; }

        #endregion

        private void buttonOK_Click(object sender, EventArgs e)
        {
           
            // The OK button's DialogResult is OK, so the dialog closes after this handler
            // whichever branch runs; if no option is checked, nothing is saved or downloaded.
            if (radioButtonInstall.Checked)
            {
                try
                {
                    // Delete the temp file in the temp folder, if it exists.
                    if (File.Exists(tmpFile))
                    {
                        // Removing any earlier copy means the download writes a fresh file under
                        // the same name.
                        File.Delete(tmpFile);
                    }

                    // Do the actual file download.
                    using (WebClient wc = new WebClient())
                    {
                        // Download the Web resource and save it into the temp folder.
                        wc.DownloadFileAsync(downloadUrl, tmpFile);

                        // Set up an event handler that monitors the download as it happens.
                        wc.DownloadProgressChanged += new DownloadProgressChangedEventHandler(Wc_DownloadProgressChanged);

                        // Set up an event handler that monitors the completion of the download.
                        wc.DownloadFileCompleted += new AsyncCompletedEventHandler(Wc_DownloadFileCompleted);
                    }
                }
                catch (Exception)
                {
                }
                return;
            }
            if (radioButtonRemind.Checked)
            {
                // The setting is stored as "version,flag,date", with the date formatted as
                // day/month/year under the invariant culture so the separators do not depend on
                // the user's locale.
                Settings.Default.versionNotification = latestVersion.ToString() + "," + VersionUpdate.NotificationOn.ToString() + "," + DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                Settings.Default.Save();
                return;
            }
            if (radioButtonIgnore.Checked)
            {
                // Uses the same format as the remind branch and differs only in the
                // NotificationOff flag.
                Settings.Default.versionNotification = latestVersion.ToString() + "," + VersionUpdate.NotificationOff.ToString() + "," + DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                Settings.Default.Save();
                return;
            }
        }

        private void Wc_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // The bar becomes visible on the first progress event, and ProgressPercentage then
            // runs from 0 to 100.
            if (!mainForm.toolStripProgressBar.Visible)
            {
                mainForm.toolStripProgressBar.Visible = true;
            }
            mainForm.toolStripProgressBar.Value = e.ProgressPercentage;
            if (!mainForm.toolStripStatusLabelDownloadInfo.Visible)
            {
                mainForm.toolStripStatusLabelDownloadInfo.Visible = true;
            }
            // Byte counts become megabytes rounded to one decimal: 5,242,880 bytes / 1024 / 1024
            // gives 5.0. The arguments are the percentage, the received size and the total size.
            downloadInfo = string.Format(AppStrings.appMsgDownloadProgress, e.ProgressPercentage.ToString(), Math.Round((double)(e.BytesReceived / 1024f / 1024f), 1).ToString(), Math.Round((double)(e.TotalBytesToReceive / 1024f / 1024f), 1).ToString());
            mainForm.toolStripStatusLabelDownloadInfo.Text = downloadInfo;
        }

        private void Wc_DownloadFileCompleted(Object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // Only a successful download clears the status text and hides the bar before the
                // prompt.
                mainForm.toolStripStatusLabelDownloadInfo.Text = "";
                mainForm.toolStripProgressBar.Visible = false;
                if (MessageBox.Show(AppStrings.appMsgLatestVersionDownloadedInstallNow, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    // Start new process and close this application
                    System.Diagnostics.Process.Start(tmpFile);
                    // Application.Exit closes every open form after the downloaded file has been
                    // started.
                    Application.Exit();
                }
            }
            else
            {
                // On a failed or cancelled download, the progress bar and status label keep their
                // last values.
                MessageBox.Show(AppStrings.appMsgErrorDownloadingFile, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        private void linkLabelWhatsNew_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Change the mouse cursor to hourglass
            this.Cursor = Cursors.WaitCursor;
            try
            {
                string siteLink = Settings.Default.link_to_update_available_website;
                // Spaces become '+', the form-encoded space in a query string, so "My App" yields
                // "productname=My+App"; the serial number is always sent as "0".
                string productName = "productname=" + Application.ProductName.Replace(' ', '+');
                string productVersion = "version=" + Application.ProductVersion.Replace(' ', '+');
                string serialNumber = "serialnumber=" + "0";

                string parameters = "?" + productName + "&" + productVersion + "&" + serialNumber;
                System.Diagnostics.Process.Start(siteLink + parameters);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            finally
            {
                // The finally block restores the default cursor whether or not opening the site
                // failed.
                this.Cursor = Cursors.Default;
            }
        }
    }
}
