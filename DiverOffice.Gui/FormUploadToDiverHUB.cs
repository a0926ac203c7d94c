/*
 * Walks the user through a two-step wizard that uploads the DAT file contents of chosen data
 * series into a project folder on a DiverHUB FTP server. In step 1 the typed credentials are
 * posted to a web service, which returns the user's projects and each project's FTP account. In
 * step 2 the chosen project's folder is checked, a DAT subfolder is created if it is missing, each
 * DAT row is queued under a name no server file or earlier queued file uses, and the queue is
 * handed to a BackgroundWorker. m_Step decides which panel and buttons UpdateForm shows, and the
 * Next and Upload buttons move forward only through ValidateStep. The worker uploads files one at
 * a time and reports kilobytes sent; when it finishes, a transfer report is shown in a log dialog
 * and the form closes.
 */
using DiverOffice.BL;
using static DiverOffice.BL.DiverHubModels;
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Windows.Forms;

namespace DiverOffice.Gui
{
    /// <summary>
    /// UI for uploading to DiverNETZ Ftp server.
    /// </summary>
    public class FormUploadToDiverHUB : Form
    {
        private readonly ProjectController           m_projectController = ProjectController.Instance;
        /// <summary>
        /// Assigned once in the constructor; used to read the DAT rows of each data series when the
        /// upload queue is built.
        /// </summary>
        private readonly DataController              m_dataController    = null;
        private readonly static NLog.Logger               nLogger             = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// File names found in the project's DAT folder on the server, refreshed by
        /// UploadDatFileToFtp so that new uploads never reuse an existing name.
        /// </summary>
        private          IEnumerable<string>         ftpContentList      = new List<string>();
        /// <summary>
        /// Shared between UploadDatFileToFtp, which treats a null value after the directory listing
        /// as a connection failure, and the worker, which stores each upload's response here.
        /// </summary>
        private          FtpWebResponse              ftpResponse         = null;
        /// <summary>
        /// Current wizard step, 1 (credentials) or 2 (project choice and upload); UpdateForm
        /// formats it into the title and switches panels by it.
        /// </summary>
        private          int                         m_Step              = 1;
        /// <summary>
        /// Holds the localised title text, which is used as a format string with the step number as
        /// {0}.
        /// </summary>
        private readonly string                      m_FormTitle         = null;
        /// <summary>
        /// Total byte count of all queued DAT contents; divided by 1024 it becomes the progress bar
        /// maximum and the total shown in the status text.
        /// </summary>
        private          long                        uploadSumSize       = 0;
        /// <summary>
        /// Filled by LoginToDiverHub from the web service reply; supplies the combo box items and,
        /// for the chosen project, the FTP username and encrypted password.
        /// </summary>
        private          List<ProjectForDiverOfficeModel>    m_projectsFromDiverHUB = new List<ProjectForDiverOfficeModel>();

        /// <summary>
        /// Name of the subfolder inside each project folder that receives the uploaded files; it is
        /// created when it is missing.
        /// </summary>
        private const string DATFolderName = "DAT";
        
        /// <summary>
        /// Upload queue whose items hold the series title, the file name on the server and the raw
        /// DAT bytes.
        /// </summary>
        private List<Tuple<string, string, Byte[]>> DATFiles;

        /// <summary>
        /// Subset of DATFiles whose upload ended with an FTP ClosingData status. The same tuple
        /// instances are added, so GenerateUploadReport can use Contains to find the ones that
        /// failed.
        /// </summary>
        private List<Tuple<string, string, Byte[]>> uploadedDATFiles;

        private IContainer components = null;
        private BackgroundWorker backgroundWorker1;
        private Panel panelStep2;
        private Label labelSelectDiverHubProject;
        private ComboBox comboBoxProjects;
        private Label labelProjectName;
        private Button buttonNext;
        private Button buttonUpload;
        private Button buttonCancel;
        private Button buttonBack;
        private Panel panelStep1;
        private Label labelIntroTextStep3;
        private TextBox textBoxPassword;
        private Label labelPassword;
        private Button buttonViewPassword;
        private Label labelUsername;
        private CheckBox checkBoxRememberUsernamePassword;
        private TextBox textBoxUsername;
        private Panel panelBottom;
        private StatusStrip statusStrip;
        private ToolStripProgressBar toolStripProgressBar;
        private ToolStripStatusLabel toolStripStatusLabel;
        private Panel panelButtons;
        
        /// <summary>
        /// Constructor
        /// </summary>
        public FormUploadToDiverHUB(List<Tuple<int, string>> dataSeriesSuitableForUpload, List<Tuple<int, string>> dataSeriesNotSuitableForUpload)
        {
            nLogger.Info("Upload data to Diver-HUB Project");
            // Initialise standard components and get a "DataController" instance for database communication
            InitializeComponent();

            // Must run after InitializeComponent and before any step validation, because the
            // upload queue reads DAT rows through this controller.
            m_dataController = DataController.GetInstance();

            // Store the list of data series IDs for upload
            DataSeriesSuitableForUpload = dataSeriesSuitableForUpload;
            // Only the suitable list is read in this form, where its items are turned into upload
            // files. The other list is only stored.
            DataSeriesNotSuitableForUpload = dataSeriesNotSuitableForUpload;

            //Stores the original title text to a member (this text is included in a langauage resource and must reset the text by using Format-funktion each step)
            m_FormTitle = this.Text;

            // Initialise control-states in the form
            UpdateForm();

            // Hides the typed characters by default; the view-password button clears this only
            // while it is held down.
            textBoxPassword.UseSystemPasswordChar = true;
            // These stored credentials are replaced in FormUploadToDiverHUB_Load, which runs after
            // the constructor and before the form is first shown.
            textBoxUsername.Text = m_projectController.GetDiverHubUsername();
            textBoxPassword.Text = m_projectController.GetDiverHubPassword();

            // The status area stays hidden until UploadDatFileToFtp starts an upload.
            panelBottom.Visible = false;
        }

        /// <summary>
        /// Gets or sets DataSeriesNotSuitableForUpload.
        /// </summary>
        public List<Tuple<int, string>> DataSeriesNotSuitableForUpload { get; set; }

        /// <summary>
        /// Gets or sets DataSeriesSuitableForUpload.
        /// </summary>
        public List<Tuple<int, string>> DataSeriesSuitableForUpload { get; set; }

        /// <summary>
        /// Gets or sets FileName.
        /// </summary>
        public string FileName { get; set; }
        
        /// <summary>
        /// Gets or sets FtpProjectFolderUrl.
        /// </summary>
        public string FtpProjectFolderUrl { get; set; }

        /// <summary>
        /// Gets or sets FtpUrl.
        /// </summary>
        public string FtpUrl { get; set; }

        /// <summary>
        /// Gets or sets NewFileName.
        /// </summary>
        public string NewFileName { get; set; }

        /// <summary>
        /// Gets or sets Password.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets ProjectName.
        /// </summary>
        public string ProjectName { get; set; }

        /// <summary>
        /// Gets or sets Username.
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Builds the text shown after the worker ends. A summary lists the transferred and failed
        /// counts, where failed is DATFiles.Count minus uploadedDATFiles.Count. The details section
        /// then lists each transferred file, followed by each queued file missing from
        /// uploadedDATFiles, as its name without extension and its start -- end time range.
        /// Example: with 5 queued files and 3 uploaded, both summaries show 3 transferred and 2
        /// failed. If the worker was cancelled, the files it never reached appear among the failed.
        /// </summary>
        public StringBuilder GenerateUploadReport()
        {
            var log = new StringBuilder();

            LogBuilder.AddSummarySectionTitleToLog(ref log);
            LogBuilder.AddTimeStampToLog(ref log);
            LogBuilder.AddSummaryLineToLog(AppStrings.appBuildLogTransferred, uploadedDATFiles.Count, AppStrings.appBuildLogTimeSeries, ref log);
            LogBuilder.AddSummaryLineToLog(AppStrings.appBuildLogFailedToTransfer, (DATFiles.Count - uploadedDATFiles.Count), AppStrings.appBuildLogTimeSeries, ref log);

            LogBuilder.AddDetailsSectionTitleToLog(ref log);
            LogBuilder.AddSummaryLineToLog(AppStrings.appBuildLogTransferred, uploadedDATFiles.Count, AppStrings.appBuildLogTimeSeries, ref log);
            string date_start;
            string date_end;
            foreach (var df in uploadedDATFiles)
            {
                    // On a read error the dates stay partly or fully empty, and the file is still
                    // listed.
                    ReadDataSeriesTimes(df.Item3, out date_start, out date_end);
                    LogBuilder.AddItemToLog(System.IO.Path.GetFileNameWithoutExtension(df.Item2), date_start + " -- " + date_end, ref log);
            }

            log.AppendLine();
            LogBuilder.AddSummaryLineToLog(AppStrings.appBuildLogFailedToTransfer, (DATFiles.Count - uploadedDATFiles.Count), AppStrings.appBuildLogTimeSeries, ref log);

            foreach (var df in DATFiles)
            {
                if (!uploadedDATFiles.Contains(df))
                {
                    ReadDataSeriesTimes(df.Item3, out date_start, out date_end);
                    LogBuilder.AddItemToLog(System.IO.Path.GetFileNameWithoutExtension(df.Item2), date_start + " -- " + date_end, ref log);
                }
            }
                            
            return log;
        }
        
        /// <summary>
        /// Runs on the worker thread. The cancel flag is checked only between files, so a file that
        /// is already being sent is finished first. Progress is cumulative bytes divided by 1024
        /// and is reported before each file is sent. Example: files of 3000 and 2048 bytes report 2
        /// and then 4 (5048 / 1024 with integer division). A file counts as uploaded only when the
        /// server answers with ClosingData.
        /// </summary>
        private void BackgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            uploadedDATFiles = new List<Tuple<string, string, byte[]>>();
            int progress = 0;
            
            foreach (var DATFile in DATFiles)
            {
                if (backgroundWorker1.CancellationPending == true)
                {
                    e.Cancel = true;
                    return;
                }

                progress = progress + DATFile.Item3.Length;
                this.backgroundWorker1.ReportProgress((progress / 1024));//Kb
                
                // FtpProjectFolderUrl already ends with "/DAT/" here, so the queued name is
                // appended directly.
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(FtpProjectFolderUrl + DATFile.Item2);
                request.Credentials = new NetworkCredential(this.Username, this.Password);
                request.Method = WebRequestMethods.Ftp.UploadFile;
                
                using (Stream emptyFileStream = request.GetRequestStream())
                {
                    emptyFileStream.Write(DATFile.Item3, 0, DATFile.Item3.Length);
                }
                ftpResponse = (FtpWebResponse)request.GetResponse();
                if (ftpResponse.StatusCode == FtpStatusCode.ClosingData)
                    uploadedDATFiles.Add(DATFile);
                ftpResponse.Close();
            }
        }

        /// <summary>
        /// Runs on the UI thread. Despite its name, ProgressPercentage holds the kilobytes sent so
        /// far, which match the unit of the bar's Maximum set in UploadDatFileToFtp.
        /// </summary>
        private void BackgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.toolStripStatusLabel.Text = string.Format(
                AppStrings.appDiverHubUploadProgressStatus,
                e.ProgressPercentage.ToString(),
                (uploadSumSize / 1024).ToString());
            this.toolStripProgressBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Runs on the UI thread after the loop ends normally, after a cancellation or after an
        /// exception. The report dialog is modal and owned by this form, so the form closes only
        /// after the user dismisses the log.
        /// </summary>
        private void BackgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.toolStripStatusLabel.Text = AppStrings.appDiverHubUploadCompleted;

            var log = GenerateUploadReport();
            var dlg = new FormShowLog(AppStrings.appDiverHubUploadLogTitle, log);
            dlg.Owner = this;
            dlg.ShowDialog();
          
            this.statusStrip.Visible = false;
            this.Close();
        }

        /// <summary>
        /// Only enabled in step 2, so the step goes back to 1 and the credentials panel is shown
        /// again.
        /// </summary>
        private void ButtonBack_Click(object sender, EventArgs e)
        {
            m_Step--;
            UpdateForm();
        }

        /// <summary>
        /// Only asks the running worker to stop; DoWork sees the request before its next file, and
        /// RunWorkerCompleted then shows the report and closes the form.
        /// </summary>
        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            if (backgroundWorker1.CancellationPending != true)
            {
                this.backgroundWorker1.CancelAsync();
            }
        }

        /// <summary>
        /// The step advances only when validation succeeds; UpdateForm runs either way, so that the
        /// buttons disabled by ValidateStep get their state for the current step back.
        /// </summary>
        private void ButtonNext_Click(object sender, EventArgs e)
        {
            if (ValidateStep())
            {
                m_Step++;
            }

            UpdateForm();
        }

        /// <summary>
        /// In step 2, validation starts the upload itself. The remember-credentials choice is saved
        /// whatever the result.
        /// </summary>
        private void ButtonUpload_Click(object sender, EventArgs e)
        {
            ValidateStep();
            
            // Save setting
            DiverOffice.Gui.Properties.Settings.Default.rememberDiverHubUsernamePassword = checkBoxRememberUsernamePassword.Checked;
            DiverOffice.Gui.Properties.Settings.Default.Save();
        }

        private void FormUploadToDiverHUB_Load(object sender, EventArgs e)
        {
            var pc = ProjectController.Instance;
            
            textBoxUsername.Text = pc.CurrentProject.DiverHubFtpUsername;
            // The stored password is kept encrypted in the current project and is decrypted before
            // it is shown in the text box.
            textBoxPassword.Text = pc.Decrypt(pc.CurrentProject.DiverHubFtpPassword);

            buttonUpload.Select();
            buttonUpload.Focus();
        }
        
        /// <summary>
        /// Example: "well.dat" with num 2 gives "well_2.dat". The suffix is always built from the
        /// original name, so repeated tries give _1, _2, _3 and not _1_2.
        /// </summary>
        private string GenerateNewDATFilename(string fileName, int num)
        {
            return System.IO.Path.GetFileNameWithoutExtension(fileName) + "_" + num.ToString() + ".dat";
        }

        /// <summary>
        /// Posts the credentials as JSON to DiverOffice/GetProjectNames at the DiverHubUri app
        /// setting and blocks on .Result until the reply arrives. On success the reply is
        /// deserialised into m_projectsFromDiverHUB and true is returned. A 404 reply shows the
        /// unable-to-connect message, any other failure status shows the login-failed message, and
        /// an exception shows the network-down message; each of these returns false.
        /// </summary>
        private bool LoginToDiverHub(string _username, string _password) 
        {
            using (HttpClient client = new HttpClient())
            {
                bool retval = false;
                
                var loginData = new Credentials<string, string>(_username, _password);
                client.BaseAddress = new Uri(ConfigurationManager.AppSettings["DiverHubUri"]);

                try
                {
                    HttpResponseMessage resp = client.PostAsJsonAsync("DiverOffice/GetProjectNames", loginData).Result;
                    
                    if (resp.IsSuccessStatusCode == true)
                    {
                        var respData = resp.Content.ReadAsStringAsync().Result;
                        m_projectsFromDiverHUB = Newtonsoft.Json.JsonConvert.DeserializeObject<List<ProjectForDiverOfficeModel>>(respData);
                        retval = true;
                    }
                    else if (resp.StatusCode == System.Net.HttpStatusCode.NotFound)
                    {
                        MessageBox.Show(
                            AppStrings.appDiverHubUploadUnableToConnect,
                            ResourceManagerWrapper.MessageBoxTitle,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning,
                            MessageBoxDefaultButton.Button1);
                        
                        UpdateForm();
                        retval = false;
                    }
                    else
                    {
                        MessageBox.Show(
                            AppStrings.appDiverHubUploadLoginFailed,
                            ResourceManagerWrapper.MessageBoxTitle,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information,
                            MessageBoxDefaultButton.Button1);

                        UpdateForm();
                        retval = false;
                    }
                }
                catch (Exception ex)
                {
                    nLogger.Warn(ex, "Exception while logging in to Diver-HUB");

                    MessageBox.Show(
                        AppStrings.appNetworkConnectDown,
                        ResourceManagerWrapper.MessageBoxTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button1);

                    UpdateForm();
                    retval = false;
                }

                return retval;
            }
        }

        /// <summary>
        /// Step 1 validation. Trimmed credentials are stored in Username and Password, and an empty
        /// field stops the login with a message. After a login that returns no projects the user is
        /// warned and the step stays at 1. Otherwise the combo box is filled, and the project whose
        /// name matches the one stored by the project controller is selected, or the first project
        /// when there is no match. Exceptions are turned into messages, and the method returns
        /// false.
        /// </summary>
        private bool LoginToWebService()
        {
            bool retval = false;

            this.Username = textBoxUsername.Text.Trim();
            this.Password = textBoxPassword.Text.Trim();

            // Username or password missing?
            if (string.IsNullOrEmpty(this.Username) || string.IsNullOrEmpty(this.Password))
            {
                MessageBox.Show(
                    AppStrings.appDiverHubUploadFillOutAllFields,
                    ResourceManagerWrapper.MessageBoxTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information,
                    MessageBoxDefaultButton.Button1);
                return retval;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                if (LoginToDiverHub(this.Username, this.Password) == true)
                {
                    // Populate project list
                    comboBoxProjects.Items.Clear();

                    // An empty list would leave nothing to select and make SelectedIndex = 0
                    // throw, so the step ends here.
                    if (m_projectsFromDiverHUB.Count() == 0)
                        {
                            MessageBox.Show(
                                AppStrings.appDiverHubNoProjectsFoundLoginAsDifferentUser,
                                ResourceManagerWrapper.MessageBoxTitle,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning,
                                MessageBoxDefaultButton.Button1);
                            return retval;
                        }
                        bool defaultSelectionExists = false;

                        foreach (var p in m_projectsFromDiverHUB)
                        {
                            comboBoxProjects.Items.Add(p.project_name);
                            if (m_projectController.GetDiverHubProjectName() == p.project_name)
                                defaultSelectionExists = true;
                        }

                        if (defaultSelectionExists)
                            comboBoxProjects.SelectedIndex = comboBoxProjects.FindString(m_projectController.GetDiverHubProjectName());
                        else
                            comboBoxProjects.SelectedIndex = 0;
                        
                        retval = true;
                }
            }
            catch (WebException ex)
            {
                nLogger.Warn(ex, "WebException while logging in to Diver-HUB webservice");

                // The response is cast to an FTP response so that a NotLoggedIn status can be
                // shown as a login failure; any other status, or no response at all, is shown as
                // unable to connect.
                FtpWebResponse response = (FtpWebResponse)ex.Response;
                if (response != null && response.StatusCode == System.Net.FtpStatusCode.NotLoggedIn)
                {
                    MessageBox.Show(
                        AppStrings.appDiverHubUploadLoginFailed,
                        ResourceManagerWrapper.MessageBoxTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information,
                        MessageBoxDefaultButton.Button1);
                }
                else
                {
                    MessageBox.Show(
                        AppStrings.appDiverHubUploadUnableToConnect, 
                        ResourceManagerWrapper.MessageBoxTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information,
                        MessageBoxDefaultButton.Button1);
                }
            }
            catch (DataBLException dblEx)
            {
                ResourceManagerWrapper.ShowCommonError(dblEx.ToString(), dblEx);
            }
            catch (BL.CustomBLException customEx)
            {
                ResourceManagerWrapper.ShowBLCustomError(customEx.Message, customEx);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }
        
            return retval;
        }

        /// <summary>
        /// Reads the first and last timestamps out of raw DAT bytes. The single character at byte
        /// 35 is parsed as a decimal digit and moves both 17-character fields by 84 bytes per unit.
        /// Example: '3' gives start bytes 328 to 344 (76 + 252) and end bytes 347 to 363 (95 +
        /// 252). A non-digit or a short array throws, and parsing then stops silently; each value
        /// keeps what it held at that point, from an empty string up to a partly built string.
        /// </summary>
        private void ReadDataSeriesTimes(byte[] dat, out string startTime, out string endTime)
        {
            startTime = "";
            endTime = "";
            string charHex = "";
            try
            {
                charHex = charHex + ((char)dat[35]).ToString();
                int sensorID = Convert.ToInt32(charHex, 10);//base 10
                for (int i = 0; i < 17; i++)
                {
                    startTime = startTime + ((char)dat[76 + (sensorID * 84) + i]).ToString();
                }
                DateTime timeValue = BL.Utility.GetDateTimeFromStringReverse(startTime);
                // "hh" with "tt" gives a 12-hour clock with an AM/PM designator.
                startTime = string.Format("{0:yyyy-MM-dd hh:mm:ss tt}", timeValue);
                
                for (int i = 0; i < 17; i++)
                {
                    endTime = endTime + ((char)dat[95 + (sensorID * 84) + i]).ToString();
                }
                timeValue = BL.Utility.GetDateTimeFromStringReverse(endTime);
                endTime = string.Format("{0:yyyy-MM-dd hh:mm:ss tt}", timeValue);
            }
            catch (Exception)
            {

            }
        }
        
        /// <summary>
        /// Only steps 1 and 2 change the panels and buttons; the title is refreshed for any step
        /// value.
        /// </summary>
        private void UpdateForm()
        {
            this.Text = string.Format(m_FormTitle, m_Step);
            
            switch (m_Step)
            {
                case 1:
                    this.panelStep1.Visible = true;
                    this.panelStep2.Visible = false;
                    this.buttonBack.Enabled = false;
                    this.buttonNext.Enabled = true;
                    this.buttonUpload.Enabled = false;
                    break;

                case 2:
                    this.buttonBack.Enabled = true;
                    this.buttonNext.Enabled = false;
                    this.buttonUpload.Enabled = true;
                    this.panelStep1.Visible = false;
                    this.panelStep2.Visible = true;
                    break;
            }
        }
        
        

        /// <summary>
        /// Step 2 validation. The FTP account of the chosen project replaces the step-1 Username
        /// and Password. The method checks that the project folder exists on the server and ensures
        /// a DAT subfolder, lists its files, and queues the DAT rows of each suitable data series
        /// under names that are free. It then sets the bar maximum and starts the worker. It
        /// returns while the upload is still running; a missing project folder or an empty
        /// selection returns false.
        /// </summary>
        private bool UploadDatFileToFtp()
        {
            panelBottom.Visible = true;

            Progress<TaskProgressReport> progress = new Progress<TaskProgressReport>(ReportProgress);

            ProjectName = comboBoxProjects.SelectedItem == null ? string.Empty : comboBoxProjects.GetItemText(comboBoxProjects.SelectedItem);
            if (string.IsNullOrEmpty(ProjectName))
            {
                MessageBox.Show(
                        AppStrings.appDiverHubUploadFillOutAllFields,
                        ResourceManagerWrapper.MessageBoxTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information,
                        MessageBoxDefaultButton.Button1);
                UpdateForm();
                return false;
            }

            // A project name in the combo box always comes from this list, so the lookup finds the
            // matching entry.
            var project = m_projectsFromDiverHUB.Find(x => x.project_name == ProjectName);
            ProjectController projectController = ProjectController.Instance;
            Username = project.Data.ftp_username;
            Password = projectController.Decrypt(project.Data.ftp_password);

            try
            {
                buttonUpload.Enabled = false;
                //Url to FTP server. Change url to adapt to your ftp-server.
                FtpUrl = ConfigurationManager.AppSettings["DiverHubFtpUri"] ?? @"ftp://ftp.example:2121/";
                // Still without a trailing slash; the slash is added when "/DAT/" is appended.
                FtpProjectFolderUrl = this.FtpUrl + this.ProjectName;
                ftpResponse = null;

                // Show progress bar
                Cursor.Current = Cursors.WaitCursor;
                this.statusStrip.Visible = true;
                this.toolStripStatusLabel.Text = AppStrings.appDiverHubUploadConnecting;

                Boolean isDirectoryExist = false;

                // The first check looks for the project folder under the server root; the second
                // looks for the DAT folder inside it.
                Utility.FtpDirectoryExists(FtpUrl, project.project_name, Username, Password, out isDirectoryExist);
                if (isDirectoryExist == false)
                {
                    buttonUpload.Enabled = true;
                    this.toolStripStatusLabel.Text = "";
                    MessageBox.Show(
                    AppStrings.appDiverHubUploadInvalidProjectName,
                    ResourceManagerWrapper.MessageBoxTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information,
                    MessageBoxDefaultButton.Button1);

                    return false;
                }
                else
                {
                    //Check if a "DAT"-folder exist
                    Boolean isDATFolderExist = false;
                    Utility.FtpDirectoryExists(FtpProjectFolderUrl, DATFolderName, this.Username, this.Password, out isDATFolderExist);
                    if (isDATFolderExist == false)
                    {
                        //Create a "DAT"-folder
                        Utility.FtpCreateDirectory(FtpProjectFolderUrl, DATFolderName, this.Username, this.Password);
                    }

                    FtpProjectFolderUrl = FtpProjectFolderUrl + "/" + DATFolderName + "/";

                    //Retrieve list of files in ftp folder
                    ftpContentList = Utility.GetFilesInFtpDirectory(FtpProjectFolderUrl, this.Username, this.Password, ref ftpResponse);
                
                    // A null response after the listing is treated as a failed connection and goes
                    // to the WebException handler below, which shows the unable-to-connect message
                    // because that exception carries no response.
                    if (ftpResponse != null)
                    {
                        DATFiles = new List<Tuple<string, string, byte[]>>();
                        DataTable dt = new DataTable();
                    
                        Tuple<string, string, byte[]> tuple = null;

                        foreach(var dataSeris in this.DataSeriesSuitableForUpload)//Item1 = DataID; Item2 = Title
                        {
                            var seriesDatFiles = this.m_dataController.GetDatFiles(dataSeris.Item1);
                            foreach(DataRow row in seriesDatFiles.Rows)
                            {
                                FileName = (string)row["dat_filename"];
                                NewFileName = FileName;

                                //Check if file already exist in ftp folder
                                // and check timeseries dat-file have same name
                                int i = 1;
                                // Comparison ignores case both against the server listing and
                                // against names already queued in this run. Example: if "well.dat"
                                // is on the server and "well_1.dat" is already queued, this file
                                // is queued as "well_2.dat".
                                while (ftpContentList.Contains(NewFileName, StringComparer.OrdinalIgnoreCase) || DATFiles.Any(x => String.Equals(x.Item2, NewFileName, StringComparison.OrdinalIgnoreCase)))
                                {
                                    //Construct new filename
                                    NewFileName = GenerateNewDATFilename(FileName, i);
                                    i++;
                                }

                                tuple = Tuple.Create(dataSeris.Item2, NewFileName, (byte[])row["dat"]);
                                
                                DATFiles.Add(tuple);
                                uploadSumSize += tuple.Item3.Length;
                            }
                        }

                        Cursor.Current = Cursors.Default;
                        // Kilobytes with integer division, matching the values DoWork reports; the
                        // cast assumes the total fits in an int.
                        this.toolStripProgressBar.Maximum = (int)(uploadSumSize / 1024);
                        
                        // The worker runs asynchronously; its completion handler shows the report
                        // and closes the form.
                        this.backgroundWorker1.RunWorkerAsync();
                    }
                    else
                        throw new WebException();
                }
            }
            catch (WebException ex)
            {
                FtpWebResponse response = (FtpWebResponse)ex.Response;
                if (response != null && response.StatusCode == System.Net.FtpStatusCode.NotLoggedIn)
                {
                    buttonUpload.Enabled = true;
                    this.toolStripStatusLabel.Text = "";
                    MessageBox.Show(
                        AppStrings.appDiverHubUploadLoginFailed,
                        ResourceManagerWrapper.MessageBoxTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information,
                        MessageBoxDefaultButton.Button1);
                }
                else
                {
                    buttonUpload.Enabled = true;
                    this.toolStripStatusLabel.Text = "";
                    MessageBox.Show(
                        AppStrings.appDiverHubUploadUnableToConnect,
                        ResourceManagerWrapper.MessageBoxTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information,
                        MessageBoxDefaultButton.Button1);
                }
            }
            catch (DataBLException dblEx)
            {
                ResourceManagerWrapper.ShowCommonError(dblEx.ToString(), dblEx);
            }
            catch (BL.CustomBLException customEx)
            {
                ResourceManagerWrapper.ShowBLCustomError(customEx.Message, customEx);
            }
            catch (Exception ex)
            {
                ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
            }

            return true;
        }

        /// <summary>
        /// Clamps the reported percentage to 1..100 and then sets the bar to that value and one
        /// less, so the bar ends at 0..99; example: 100 shows as 99.
        /// </summary>
        private void ReportProgress(TaskProgressReport taskProgressReport)
        {
            int progress = Utility.Clamp(taskProgressReport.Percentage, 1, 100);

            // This is needed to force update of UI
            toolStripProgressBar.Value = progress;
            toolStripProgressBar.Value = progress - 1;
        }

        private void ButtonViewPassword_MouseDown(object sender, MouseEventArgs e)
        {
            // Show password when left mouse button is pressed down
            textBoxPassword.UseSystemPasswordChar = false;
            // '\0' means no mask character, so while the button is held the password shows as
            // plain text.
            textBoxPassword.PasswordChar = '\0';
        }

        private void ButtonViewPassword_MouseUp(object sender, MouseEventArgs e)
        {
            // Hide password when left mouse button is released
            textBoxPassword.UseSystemPasswordChar = true;
        }
        
        /// <summary>
        /// Disables all four buttons while a step is checked so that nothing can be clicked twice
        /// during the blocking network calls, then enables only Cancel again. The other buttons get
        /// their state back from UpdateForm, called by the caller or inside the step's own code.
        /// </summary>
        private bool ValidateStep()
        {
            bool validated = false;

            buttonBack.Enabled = false;
            buttonNext.Enabled = false;
            buttonUpload.Enabled = false;
            buttonCancel.Enabled = false;

            switch (m_Step)
            {
                case 1:
                    // Validate Credentials and progect name exists.
                    validated = LoginToWebService();
                    break;

                case 2:
                    validated = UploadDatFileToFtp();
                    break;
            }

            buttonCancel.Enabled = true;
            
            return validated;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class and stays null, so this branch does not
            // run; the controls are disposed by the base Form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, takes their text, layout and images from the form's resources, and
        /// wires the handlers. The worker is set to report progress and to accept cancellation,
        /// which DoWork and ButtonCancel_Click both depend on.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormUploadToDiverHUB));
            this.backgroundWorker1 = new BackgroundWorker();
            this.panelStep2 = new Panel();
            this.labelSelectDiverHubProject = new Label();
            this.comboBoxProjects = new ComboBox();
            this.labelProjectName = new Label();
            this.buttonNext = new Button();
            this.buttonUpload = new Button();
            this.buttonCancel = new Button();
            this.buttonBack = new Button();
            this.panelStep1 = new Panel();
            this.labelIntroTextStep3 = new Label();
            this.textBoxPassword = new TextBox();
            this.labelPassword = new Label();
            this.buttonViewPassword = new Button();
            this.labelUsername = new Label();
            this.checkBoxRememberUsernamePassword = new CheckBox();
            this.textBoxUsername = new TextBox();
            this.panelBottom = new Panel();
            this.statusStrip = new StatusStrip();
            this.toolStripProgressBar = new ToolStripProgressBar();
            this.toolStripStatusLabel = new ToolStripStatusLabel();
            this.panelButtons = new Panel();
            this.panelStep2.SuspendLayout();
            this.panelStep1.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.BackgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(this.BackgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.BackgroundWorker1_RunWorkerCompleted);
            // 
            // panelStep2
            // 
            this.panelStep2.Controls.Add(this.labelSelectDiverHubProject);
            this.panelStep2.Controls.Add(this.comboBoxProjects);
            this.panelStep2.Controls.Add(this.labelProjectName);
            resources.ApplyResources(this.panelStep2, "panelStep2");
            this.panelStep2.Name = "panelStep2";
            // 
            // labelSelectDiverHubProject
            // 
            resources.ApplyResources(this.labelSelectDiverHubProject, "labelSelectDiverHubProject");
            this.labelSelectDiverHubProject.Name = "labelSelectDiverHubProject";
            // 
            // comboBoxProjects
            // 
            this.comboBoxProjects.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxProjects, "comboBoxProjects");
            this.comboBoxProjects.Name = "comboBoxProjects";
            // 
            // labelProjectName
            // 
            resources.ApplyResources(this.labelProjectName, "labelProjectName");
            this.labelProjectName.Name = "labelProjectName";
            // 
            // buttonNext
            // 
            resources.ApplyResources(this.buttonNext, "buttonNext");
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new EventHandler(this.ButtonNext_Click);
            // 
            // buttonUpload
            // 
            resources.ApplyResources(this.buttonUpload, "buttonUpload");
            this.buttonUpload.Name = "buttonUpload";
            this.buttonUpload.UseVisualStyleBackColor = true;
            this.buttonUpload.Click += new EventHandler(this.ButtonUpload_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.ButtonCancel_Click);
            // 
            // buttonBack
            // 
            resources.ApplyResources(this.buttonBack, "buttonBack");
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new EventHandler(this.ButtonBack_Click);
            // 
            // panelStep1
            // 
            this.panelStep1.Controls.Add(this.labelIntroTextStep3);
            this.panelStep1.Controls.Add(this.textBoxPassword);
            this.panelStep1.Controls.Add(this.labelPassword);
            this.panelStep1.Controls.Add(this.buttonViewPassword);
            this.panelStep1.Controls.Add(this.labelUsername);
            this.panelStep1.Controls.Add(this.checkBoxRememberUsernamePassword);
            this.panelStep1.Controls.Add(this.textBoxUsername);
            resources.ApplyResources(this.panelStep1, "panelStep1");
            this.panelStep1.Name = "panelStep1";
            // 
            // labelIntroTextStep3
            // 
            resources.ApplyResources(this.labelIntroTextStep3, "labelIntroTextStep3");
            this.labelIntroTextStep3.Name = "labelIntroTextStep3";
            // 
            // textBoxPassword
            // 
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.Name = "textBoxPassword";
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.Name = "labelPassword";
            // 
            // buttonViewPassword
            // 
            this.buttonViewPassword.Image = DiverOffice.Gui.Properties.Resources.ShowPassword16;
            resources.ApplyResources(this.buttonViewPassword, "buttonViewPassword");
            this.buttonViewPassword.Name = "buttonViewPassword";
            this.buttonViewPassword.TabStop = false;
            this.buttonViewPassword.UseVisualStyleBackColor = true;
            this.buttonViewPassword.MouseDown += new MouseEventHandler(this.ButtonViewPassword_MouseDown);
            this.buttonViewPassword.MouseUp += new MouseEventHandler(this.ButtonViewPassword_MouseUp);
            // 
            // labelUsername
            // 
            resources.ApplyResources(this.labelUsername, "labelUsername");
            this.labelUsername.Name = "labelUsername";
            // 
            // checkBoxRememberUsernamePassword
            // 
            resources.ApplyResources(this.checkBoxRememberUsernamePassword, "checkBoxRememberUsernamePassword");
            this.checkBoxRememberUsernamePassword.Name = "checkBoxRememberUsernamePassword";
            this.checkBoxRememberUsernamePassword.UseVisualStyleBackColor = true;
            // 
            // textBoxUsername
            // 
            resources.ApplyResources(this.textBoxUsername, "textBoxUsername");
            this.textBoxUsername.Name = "textBoxUsername";
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = SystemColors.ControlLight;
            this.panelBottom.Controls.Add(this.statusStrip);
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Name = "panelBottom";
            // 
            // statusStrip
            // 
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.BackColor = SystemColors.Control;
            this.statusStrip.Items.AddRange(new ToolStripItem[] {
            this.toolStripProgressBar,
            this.toolStripStatusLabel});
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.SizingGrip = false;
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            resources.ApplyResources(this.toolStripProgressBar, "toolStripProgressBar");
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            resources.ApplyResources(this.toolStripStatusLabel, "toolStripStatusLabel");
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonUpload);
            this.panelButtons.Controls.Add(this.buttonNext);
            this.panelButtons.Controls.Add(this.buttonBack);
            this.panelButtons.Controls.Add(this.buttonCancel);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // FormUploadToDiverHUB
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelStep1);
            this.Controls.Add(this.panelStep2);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.Name = "FormUploadToDiverHUB";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.FormUploadToDiverHUB_Load);
            this.panelStep2.ResumeLayout(false);
            this.panelStep2.PerformLayout();
            this.panelStep1.ResumeLayout(false);
            this.panelStep1.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
