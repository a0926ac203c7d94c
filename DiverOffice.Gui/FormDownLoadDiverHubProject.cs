/*
 * A three-step wizard that signs in to the Diver-HUB web service, lets the user pick one of the
 * returned projects, downloads that project's data, previews its monitoring points in a grid and
 * imports the checked ones into the local database as locations and logger settings. m_Step drives
 * UpdateForm, which shows one step panel and sets the buttons. Next runs ValidateStep, which does
 * the step's work (login in step 1, project download in step 2) and advances only on success.
 * Finish loads or creates the local project, runs the import on a pool task with progress and
 * cancellation, saves credentials, shows a report built from four name lists, then closes.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DiverOffice.BL;
using static DiverOffice.BL.DiverHubModels;

namespace DiverOffice.Gui
{
    public partial class FormDownLoadDiverHubProject : Form
    {
        #region enum

        /// <summary>
        /// How the chosen Diver-HUB project relates to the local database: a project with the same
        /// name exists but is not loaded, exists and is the loaded project, or does not exist. Set
        /// by ComboBoxProjects_SelectedIndexChanged and read when building the preview, downloading
        /// and choosing the final DialogResult.
        /// </summary>
        private enum DiverHubProjectInDiverOffice
        {
            ExistNotCurrent,
            ExistsCurrent,
            DoesNotExist
        }

        #endregion
        
        #region Fields

        /// <summary>
        /// Backs the preview grid; its column names must match the DataPropertyName values of the
        /// designer columns so binding finds them.
        /// </summary>
        private readonly DataTable m_dataTableMonitoringPoint = new DataTable();
        /// <summary>
        /// Designer title kept as a format string that UpdateForm fills with the step number.
        /// </summary>
        private readonly string m_FormTitle;
        private readonly ProjectController m_projectController = ProjectController.Instance;
        private static readonly NLog.Logger nLogger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Stays DoesNotExist until a project is selected in the combo box.
        /// </summary>
        private DiverHubProjectInDiverOffice m_diverHubProjectInDiverOffice = DiverHubProjectInDiverOffice.DoesNotExist;
        
        /// <summary>
        /// Current wizard step, 1 to 3; UpdateForm has a case only for these values.
        /// </summary>
        private int m_Step = 1;
        
        /// <summary>
        /// Created anew for each Finish and cancelled by FormClosing when the user closes the form
        /// during an import.
        /// </summary>
        private CancellationTokenSource m_cancellationTokenSource;
        /// <summary>
        /// Names of monitoring points added as new locations during the last import.
        /// </summary>
        private List<string> m_importedMonitoringPoints;
        /// <summary>
        /// Names of rows whose select box was unchecked.
        /// </summary>
        private List<string> m_notImportedMonitoringPoints;
        /// <summary>
        /// Starts with every row name and shrinks as rows are processed, so after a cancellation it
        /// holds exactly the rows never reached.
        /// </summary>
        private List<string> m_notProcessedMonitoringPoints;
        /// <summary>
        /// Project list returned by the login call; its names fill the combo box and give the
        /// project ID for the download.
        /// </summary>
        private List<ProjectForDiverOfficeModel> m_projectsFromDiverHUB;
        /// <summary>
        /// Names of monitoring points whose location already existed and was modified.
        /// </summary>
        private List<string> m_updatedMonitoringPoints;
        #endregion

        #region Constructors

        public FormDownLoadDiverHubProject()
        {
            nLogger.Info("Download Diver-HUB Project");
            InitializeComponent();

            // Must run before UpdateForm, which overwrites Text with the formatted title; reading
            // Text afterwards would lose the placeholder.
            m_FormTitle = Text;
            panelBottom.Visible = false;
            UpdateForm();
            // Table columns are created before the grid is bound to the table in the next call.
            InitDataTableMonitoringPointData();
            InitDataGridViewMonitoringPointData();

            // The password starts masked; the view button unmasks it only while pressed.
            textBoxPassword.UseSystemPasswordChar = true;
            textBoxUsername.Text = m_projectController.GetDiverHubUsername();
            textBoxPassword.Text = m_projectController.GetDiverHubPassword();
            checkBoxRememberUsernamePassword.Checked =
                Properties.Settings.Default.rememberDiverHubUsernamePassword;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Name of the project loaded when the wizard opened; set by the caller and reloaded by
        /// Cancel if the wizard switched projects.
        /// </summary>
        public string CurrentProject { get; set; }
        /// <summary>
        /// True while ImportData runs; blocks closing and suppresses the project reload on Cancel.
        /// </summary>
        private bool Importing { get; set; }
        private string Password { get; set; }
        /// <summary>
        /// Combo box text taken in step 2; null until that step has run once.
        /// </summary>
        private string ProjectName { get; set; }
        /// <summary>
        /// Project data downloaded in step 2; null until a download succeeds.
        /// </summary>
        private ProjectForDiverOfficeModel SelectedDiverHubProject { get; set; }
        private string Username { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Turns the first time-series entry's sample rate in seconds into a letter-plus-number
        /// interval, choosing the largest unit that divides it exactly. Returns an empty string
        /// when the hardware has no time-series entries.
        /// </summary>
        private static string ConvertSampleIntervalFromSecondsToDiverFormat(HardwareForDiverOfficeModel loggerHardware)
        {
            if (loggerHardware.DataloggerInfoTs.Count == 0)
            {
                return string.Empty;
            }

            int sampleIntervalSeconds = loggerHardware.DataloggerInfoTs[0].sample_rate;

            string sampleIntervalFormattedForDiver;

            // Hours win when the seconds divide by 3600: 7200 becomes H02. A rate of 0 also lands
            // here as H00.
            if (sampleIntervalSeconds % 3600 == 0) // H
            {
                sampleIntervalSeconds = sampleIntervalSeconds / 3600;
                sampleIntervalFormattedForDiver = string.Format("H{0:D2}", sampleIntervalSeconds);
            }
            else if (sampleIntervalSeconds % 60 == 0) // M
            {
                sampleIntervalSeconds = sampleIntervalSeconds / 60;
                sampleIntervalFormattedForDiver = string.Format("M{0:D2}", sampleIntervalSeconds);
            }
            else // S
            {
                sampleIntervalFormattedForDiver = string.Format("S{0:D2}", sampleIntervalSeconds);
            }

            return sampleIntervalFormattedForDiver;
        }

        /// <summary>
        /// Going back needs no validation; already downloaded data stays in
        /// SelectedDiverHubProject, so returning to step 3 with the same selection does not
        /// download again.
        /// </summary>
        private void ButtonBack_Click(object sender, EventArgs e)
        {
            m_Step--;
            UpdateForm();
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            // GetProjectData may have loaded the chosen project; this puts the caller's project
            // back unless nothing was chosen, it is the same project, or an import is running
            // (then FormClosing cancels it instead).
            if (CurrentProject != ProjectName && ProjectName != null && !Importing)
            {
                m_projectController.LoadProject(CurrentProject);
            }
            Close();
        }

        /// <summary>
        /// Handler for Finish; the remember-credentials flag is written to user settings only after
        /// the import, report and close request have finished.
        /// </summary>
        private async void ButtonFinish_Click(object sender, EventArgs e)
        {
            await ImportDiverHubProjectData();
            Properties.Settings.Default.rememberDiverHubUsernamePassword = checkBoxRememberUsernamePassword.Checked;
            Properties.Settings.Default.Save();
        }

        private void ButtonNext_Click(object sender, EventArgs e)
        {
            // ValidateStep does the work of the current step; the step advances only when that
            // work succeeds.
            if (ValidateStep())
            {
                m_Step++;
            }

            // Always called, because ValidateStep leaves only Cancel enabled and this restores the
            // buttons of the resulting step.
            UpdateForm();
        }

        private void ButtonViewPassword_MouseDown(object sender, MouseEventArgs e)
        {
            // Turning the system character off alone would still leave a PasswordChar in effect,
            // so it is set to the null character to show plain text while the mouse is held.
            textBoxPassword.UseSystemPasswordChar = false;
            textBoxPassword.PasswordChar = char.MinValue;
        }

        private void ButtonViewPassword_MouseUp(object sender, MouseEventArgs e)
        {
            textBoxPassword.UseSystemPasswordChar = true;
        }

        private void CheckBoxDisplayWarnings_CheckedChanged(object sender, EventArgs e)
        {
            // Filters the table's default view, which the grid shows; rows with a message are
            // those PopulateDataTableMonitoringPointData flagged as already existing locally. An
            // empty filter shows every row.
            m_dataTableMonitoringPoint.DefaultView.RowFilter = checkBoxDisplayWarnings.Checked ? "message <> ''" : string.Empty;
        }

        /// <summary>
        /// Classifies the selected project against the local database and shows a warning or info
        /// strip. Also raised when LoginToWebService sets SelectedIndex; with no selection the
        /// previous state is kept.
        /// </summary>
        private void ComboBoxProjects_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxProjects.SelectedItem != null)
            {
                // No local project with this name: import will create one, so every monitoring
                // point is treated as new.
                if (!m_projectController.ProjectNameUsed(comboBoxProjects.SelectedItem.ToString()))
                {
                    labelProjectDoesNotExist.Text = AppStrings.msgDiverHubProjectDoesNotExistInDiverOffice;
                    pictureBoxProjectWarning.Image = Properties.Resources.Warning16;
                    panelProjectWarningMessage.Visible = true;
                    m_diverHubProjectInDiverOffice = DiverHubProjectInDiverOffice.DoesNotExist;
                }
                else
                {
                    // A local project with this name exists but another is loaded; GetProjectData
                    // loads it after downloading.
                    if (m_projectController.CurrentProject.ProjectName != comboBoxProjects.SelectedItem.ToString())
                    {
                        labelProjectDoesNotExist.Text = string.Format(AppStrings.msgDiverHubProjectIsNotCurrentProjectInDiverOffice,
                            comboBoxProjects.SelectedItem.ToString());
                        pictureBoxProjectWarning.Image = Properties.Resources.Info16;
                        panelProjectWarningMessage.Visible = true;
                        m_diverHubProjectInDiverOffice = DiverHubProjectInDiverOffice.ExistNotCurrent;
                    }
                    else
                    {
                        // The selected project is already loaded, so nothing needs a message.
                        m_diverHubProjectInDiverOffice = DiverHubProjectInDiverOffice.ExistsCurrent;
                        panelProjectWarningMessage.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Hides the progress strip and shows the import log in a modal dialog owned by this form,
        /// so the caller's close waits until the user dismisses it.
        /// </summary>
        private void CreateAndShowUploadReport()
        {
            panelBottom.Visible = false;

            var log = GenerateUploadReport();

            var showLogForm = new FormShowLog(AppStrings.appDiverHubImportLogTitle, log)
            {
                Owner = this
            };

            showLogForm.ShowDialog();
        }

        /// <summary>
        /// Runs inside the import task. Finds the location by name in the current project, then
        /// either modifies it or adds a new one, recording the name in the updated or imported
        /// list.
        /// </summary>
        private void CreateOrUpdateLocation(LocationController locationController, MonitoringPointForDiverOfficeModel diverHubMonitoringPoint)
        {
            Location location = locationController.GetExistingLocationByNameAndProjectId(diverHubMonitoringPoint.mon_point_name, m_projectController.GetCurrentProjectID());

            bool isBaro = false;

            // Top of casing and cable length come from the first entry of each list, in cm; a null
            // or empty list yields null, which is also written over an existing location's value.
            ValueUnit topOfCasing = diverHubMonitoringPoint.top_of_casings != null ? diverHubMonitoringPoint.top_of_casings.Count > 0 ? new ValueUnit(Convert.ToDouble(diverHubMonitoringPoint.top_of_casings[0].toc_elevation), "cm") : null : null;
            ValueUnit cableLength = diverHubMonitoringPoint.cable_data != null ? diverHubMonitoringPoint.cable_data.Count > 0 ? new ValueUnit(Convert.ToDouble(diverHubMonitoringPoint.cable_data[0].cable_length_effective), "cm") : null : null;

            if (location != null)
            {
                // update existing location
                location.IsBaro = isBaro;

                location.TopOfCasing = topOfCasing;
                location.CableLength = cableLength;
                // Makes the stored name's letter case follow the Diver-HUB name before the
                // location is saved.
                locationController.UpdateLocationNameFontCase(diverHubMonitoringPoint.mon_point_name);
                locationController.ModifyLocation(location);
                m_updatedMonitoringPoints.Add(diverHubMonitoringPoint.mon_point_name);
            }
            else
            {
                // ID -1 is passed for the new row; the remaining arguments are fixed defaults for
                // a non-baro location.
                locationController.AddNewLocation(new Location(-1, m_projectController.GetCurrentProjectID(), diverHubMonitoringPoint.mon_point_name, null, isBaro, topOfCasing, cableLength, null, false, new LocationLoggerSettings(), null, null, null, "None", "", "T   ", "", ""));
                m_importedMonitoringPoints.Add(diverHubMonitoringPoint.mon_point_name);
            }
        }

        /// <summary>
        /// Must run after CreateOrUpdateLocation, because the settings are tied to the location
        /// found by name. For each hardware item of the monitoring point, registers the logger if
        /// its serial is unknown, then writes location logger settings from the first info and
        /// first time-series entries.
        /// </summary>
        private void CreateOrUpdateLoggersAndLocationLoggerSettings(LocationController locationController, MonitoringPointForDiverOfficeModel diverHubMonitoringPoint)
        {
            LoggerCollection loggerCollection = new LoggerCollection();
            LocationLoggerSettings locationLoggerSettings = new LocationLoggerSettings();
            // Matches hardware to the monitoring point by ID; FindAll returns an empty list, not
            // null, when nothing matches.
            List<HardwareForDiverOfficeModel> hardwareListForMonitoringPoint = SelectedDiverHubProject.Data.Hardwares.FindAll(x => x.monitoring_point_id == diverHubMonitoringPoint.monitoring_point_id);

            int loggerDbId = 0;

            if (hardwareListForMonitoringPoint != null)
            {
                foreach (HardwareForDiverOfficeModel loggerHardware in hardwareListForMonitoringPoint)
                {
                    // Fills loggerDbId with the stored ID of this serial; -1 means it is not
                    // stored yet.
                    loggerCollection.DoesLoggerExist(loggerHardware.serial_number, out loggerDbId);
                  
                    // Hardware without any datalogger info entry is skipped entirely, since the
                    // diver type comes from that entry.
                    if (loggerHardware.DataloggerInfos.Count > 0)
                    {
                        LoggerUnchangeableInformation loggerInfo = new LoggerUnchangeableInformation(loggerHardware.DataloggerInfos[0].diver_type, loggerHardware.serial_number, 0);

                        // Keeps the existing ID unless AddLogger below replaces it with the new
                        // logger's ID.
                        int loggerDbIdTemp = loggerDbId;

                        // if logger does not exist, then add logger
                        if (loggerDbId == -1)
                        {
                            loggerCollection.AddLogger(loggerInfo, out loggerDbIdTemp);
                        }

                        string sampleIntervalFormattedForDiver = ConvertSampleIntervalFromSecondsToDiverFormat(loggerHardware);

                        int diverCapacity = Logger.GetDiverCapacity(loggerInfo.TypeID);                       
                
                        // Without a time-series entry there is no start date or sample rate, so
                        // only the logger row is created.
                        if (loggerHardware.DataloggerInfoTs.Count == 0)
                        {
                            // no logger settings to save
                        }
                        else
                        {
                            // Start date doubles as the settings' effective date, passed as the
                            // final argument. Pressure range is given in CMH2O; a missing EC range
                            // becomes 0 and a missing EC type an empty string; the mS/cm unit is
                            // set only when the type ID equals 17.
                            locationController.UpdateLocationLoggerSettings(
                                               new LocationLoggerSettings(loggerHardware.serial_number,
                                                   loggerInfo.TypeID,
                                                   locationController.GetExistingLocation(diverHubMonitoringPoint.mon_point_name).ID,
                                                   (loggerDbId == -1) ? loggerDbIdTemp : loggerDbId,
                                                   loggerHardware.DataloggerInfoTs[0].date_from,
                                                   sampleIntervalFormattedForDiver,
                                                   loggerHardware.DataloggerInfoTs[0].sample_mode,
                                                   0,
                                                   "m",
                                                   (double)loggerHardware.DataloggerInfos[0].pressure_range,
                                                   "CMH2O",
                                                   loggerHardware.DataloggerInfoTs[0].ec_range.HasValue ? loggerHardware.DataloggerInfoTs[0].ec_range.Value : 0,
                                                   loggerInfo.TypeID == 17 ? "mS/cm" : string.Empty,
                                                   loggerHardware.DataloggerInfoTs[0].ec_type.HasValue ? loggerHardware.DataloggerInfoTs[0].ec_type.ToString() : string.Empty,
                                                   string.Empty,
                                                   loggerHardware.DataloggerInfoTs[0].date_from,
                                                   new DateTime(1900, 1, 1),
                                                   diverCapacity, LoggerStatus.Ready, -1, -1, string.Empty, new byte[0]), 
                                                   loggerHardware.DataloggerInfoTs[0].date_from);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws a 1-based row number in each row header, right-aligned and vertically centred, 5
        /// pixels in from the header's right edge; row 0 shows 1. Numbers follow the rows as
        /// displayed, so they restart from 1 under the warnings filter.
        /// </summary>
        private void DataGridConvertedPreView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            DataGridView grid = sender as DataGridView;

            string rowNumber = (e.RowIndex + 1).ToString();

            StringFormat stringFormat = new StringFormat()
            {
                Alignment = StringAlignment.Far,
                LineAlignment = StringAlignment.Center
            };

            Rectangle headerBounds = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, grid.RowHeadersWidth - 5, e.RowBounds.Height);

            e.Graphics.DrawString(rowNumber, Font, SystemBrushes.ControlText, headerBounds, stringFormat);
        }

        /// <summary>
        /// While importing, the close is refused and cancellation is requested; the import stops at
        /// its next row check, and ImportDiverHubProjectData then closes the form itself.
        /// </summary>
        private void FormDownLoadDiverHubProject_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Importing)
            {
                e.Cancel = true;
                m_cancellationTokenSource.Cancel();
            }
        }

        /// <summary>
        /// Builds the import log: a summary of imported, updated and not imported counts, then a
        /// details section listing the names in each group.
        /// </summary>
        private StringBuilder GenerateUploadReport()
        {
            StringBuilder log = new StringBuilder();
            LogBuilder.AddSummarySectionTitleToLog(ref log);
            LogBuilder.AddTimeStampToLog(ref log);

            LogBuilder.AddSummaryLineToLog(AppStrings.appImportManualMeasurementLogImported, m_importedMonitoringPoints.Count, AppStrings.appBuildLogMonitoringPoints, ref log);
            LogBuilder.AddSummaryLineToLog(AppStrings.appBuildLogUpdated, m_updatedMonitoringPoints.Count, AppStrings.appBuildLogMonitoringPoints, ref log);
            // Not imported counts unchecked rows plus rows never reached. With 5 rows, cancelled
            // after 3 were processed of which 1 was unchecked, this shows 1 + 2 = 3.
            LogBuilder.AddSummaryLineToLog(AppStrings.appImportManualMeasurementLogNotImported, m_notImportedMonitoringPoints.Count + m_notProcessedMonitoringPoints.Count, AppStrings.appBuildLogMonitoringPoints, ref log);

            LogBuilder.AddDetailsSectionTitleToLog(ref log);

            LogBuilder.AddSummaryLineToLog(AppStrings.appImportManualMeasurementLogImported, m_importedMonitoringPoints.Count, AppStrings.appBuildLogMonitoringPoints, ref log);
            m_importedMonitoringPoints.ForEach(x => LogBuilder.AddItemToLog(x, ref log));
            log.AppendLine();

            LogBuilder.AddSummaryLineToLog(AppStrings.appBuildLogUpdated, m_updatedMonitoringPoints.Count, AppStrings.appBuildLogMonitoringPoints, ref log);
            m_updatedMonitoringPoints.ForEach(x => LogBuilder.AddItemToLog(x, ref log));
            log.AppendLine();

            LogBuilder.AddSummaryLineToLog(AppStrings.appImportManualMeasurementLogNotImported, m_notImportedMonitoringPoints.Count + m_notProcessedMonitoringPoints.Count, AppStrings.appBuildLogMonitoringPoints, ref log);
            m_notImportedMonitoringPoints.ForEach(x => LogBuilder.AddItemToLog(x, ref log));
            // Rows never reached are listed with the operation-cancelled note so they can be told
            // apart from rows the user unchecked.
            m_notProcessedMonitoringPoints.ForEach(x => LogBuilder.AddItemToLog(x, AppStrings.appMsgOperationCancelled, ref log));

            return log;
        }

        /// <summary>
        /// Posts username, password and project ID as JSON to DiverOffice/GetProjectData under the
        /// configured DiverHubUri base address and waits synchronously for the reply. On success
        /// the downloaded project goes to SelectedDiverHubProject; every failure shows a message
        /// and returns false.
        /// </summary>
        private bool GetDiverHubProjectData(string _username, string _password, int _projectId)
        {
            using (HttpClient httpClient = new HttpClient())
            {
                bool success = false;

                ProjectDataRequest<string, string, string> userNameAndPasswordAndProjectId = new ProjectDataRequest<string, string, string>(_username, _password, _projectId.ToString());

                httpClient.BaseAddress = new Uri(System.Configuration.ConfigurationManager.AppSettings["DiverHubUri"]);

                Cursor.Current = Cursors.WaitCursor;
                panelBottom.Visible = true;
                toolStripProgressBar.Visible = false;
                toolStripStatusLabelProgress.Text = AppStrings.appStatusBarDownloading;

                try
                {
                    HttpResponseMessage httpResponse = httpClient.PostAsJsonAsync("DiverOffice/GetProjectData", userNameAndPasswordAndProjectId).Result;

                    // 204 counts as a success status, so it must be tested before
                    // IsSuccessStatusCode or an empty body would be deserialized.
                    if (httpResponse.StatusCode == HttpStatusCode.NoContent)
                    {
                        MessageBox.Show(AppStrings.appMsgDiverHubProjectDataCannotBeRetrieved, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        UpdateForm();
                        success = false;
                    }
                    else if (httpResponse.StatusCode == HttpStatusCode.NotFound)
                    {
                        System.Windows.Forms.MessageBox.Show(AppStrings.appDiverHubUploadUnableToConnect, ResourceManagerWrapper.MessageBoxTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                        UpdateForm();
                        success = false;
                    }
                    else if (httpResponse.IsSuccessStatusCode)
                    {
                        // Only this branch sets SelectedDiverHubProject; on any failure the
                        // previously downloaded project stays in place.
                        string jsonString = httpResponse.Content.ReadAsStringAsync().Result;
                        SelectedDiverHubProject = JsonConvert.DeserializeObject<ProjectForDiverOfficeModel>(jsonString);
                        success = true;
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(AppStrings.appDiverHubUploadLoginFailed, ResourceManagerWrapper.MessageBoxTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                        UpdateForm();
                        success = false;
                    }
                }
                catch (Exception ex)
                {
                    nLogger.Warn(ex, "Exception while logging in to Diver-HUB");
                    System.Windows.Forms.MessageBox.Show(AppStrings.appNetworkConnectDown, ResourceManagerWrapper.MessageBoxTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    UpdateForm();
                    success = false;
                }
                finally
                {
                    // Hides the status strip and restores the progress bar, which the import later
                    // shows with this same panel.
                    panelBottom.Visible = false;
                    toolStripProgressBar.Visible = true;
                }

                return success;
                
            }

        }

        /// <summary>
        /// Looks the downloaded project name up in the local project list. Single quotes are
        /// doubled so the name stays one string literal in the filter expression: Lake's End
        /// becomes 'Lake''s End'. Returns the first match or null.
        /// </summary>
        private DataRow GetDiverHubProjectFromDiverOffice()
        {
            DataRow[] projectDataRow = m_projectController.GetProjectList().Select("project_name = '" + SelectedDiverHubProject?.Data.diver_hub_project_name?.Replace("'", "''") + "'");
            return projectDataRow.Count() == 0 ? null : projectDataRow[0];
        }

        /// <summary>
        /// Step 2 work: reads the selected name, downloads the project when it differs from the one
        /// already held, checks it against a same-named local project and fills the preview table.
        /// Returns false to keep the wizard on step 2.
        /// </summary>
        private bool GetProjectData()
        {
            m_projectController.GetProjectList();

            ProjectName = comboBoxProjects.SelectedItem == null ? string.Empty : comboBoxProjects.GetItemText(comboBoxProjects.SelectedItem);

            if (string.IsNullOrEmpty(ProjectName))
            {
                System.Windows.Forms.MessageBox.Show(AppStrings.appDiverHubUploadFillOutAllFields, ResourceManagerWrapper.MessageBoxTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                return false;
            }

            // Takes the ID of the first listed project with this name from the login result.
            int projectId = m_projectsFromDiverHUB.Find(x => x.project_name == ProjectName).project_id;

            // if selected project in combo box does not match the data in the form, then download the new selected project
            if (SelectedDiverHubProject?.project_id != projectId)
            {
                if (!GetDiverHubProjectData(textBoxUsername.Text, textBoxPassword.Text, projectId))
                {
                    return false;
                }

                if (m_diverHubProjectInDiverOffice == DiverHubProjectInDiverOffice.ExistNotCurrent)
                {
                    // Loads the same-named local project so the location existence checks in the
                    // preview run against it.
                    m_projectController.LoadProject(ProjectName);
                }

                // if project with the same name exists in DO, does project UID match?
                DataRow dataRow = GetDiverHubProjectFromDiverOffice();

                if (dataRow != null)
                {

                    // Compares the downloaded project's UID with the one stored in the loaded
                    // local project.
                    if (SelectedDiverHubProject.Data.diver_hub_uid != m_projectController.GetDiverHubUid())
                    {
                        // An empty stored UID means the local project was never linked, so no
                        // question is asked; otherwise answering No keeps the user on step 2.
                        if ((m_projectController.GetDiverHubUid() != string.Empty) && (MessageBox.Show(AppStrings.msgDiverHubProjectIdDoesNotMatchDiverOfficeProjectId, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.No))
                        {
                            return false;
                        }
                    }
                }
            }

            PopulateDataTableMonitoringPointData();

            // An empty project still returns true, so the wizard moves to step 3 with an empty
            // grid after the message.
            if (SelectedDiverHubProject.Data.MonitoringPoints.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show(AppStrings.msgProjectFromDiverHubDoesNotContainAnyMonitoringPoint, ResourceManagerWrapper.MessageBoxTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                UpdateForm();
            }

            return true;
        }

        /// <summary>
        /// Runs the import: first stores the Diver-HUB name, UID and FTP credentials in the loaded
        /// project, then processes every table row on a pool task. Rows are read from the table,
        /// not the filtered view, so checked rows hidden by the warnings filter are imported too.
        /// </summary>
        private async Task ImportData(IProgress<TaskProgressReport> progress, System.Threading.CancellationToken cancellationToken)
        {
            Importing = true;
            var projectController = ProjectController.Instance;
            projectController.SaveDiverHubProjectName(SelectedDiverHubProject.Data.diver_hub_project_name);
            projectController.SaveDiverHubProjectUid(SelectedDiverHubProject.Data.diver_hub_uid);
            projectController.SaveDiverHubFtpCredentials(SelectedDiverHubProject.Data.ftp_username, SelectedDiverHubProject.Data.ftp_password);

            LocationController locationController = LocationController.GetInstance();

            m_importedMonitoringPoints = new List<string>();
            m_updatedMonitoringPoints = new List<string>();
            m_notImportedMonitoringPoints = new List<string>();
            // Seeded in table order, which the backward loop relies on.
            m_notProcessedMonitoringPoints = m_dataTableMonitoringPoint.Rows.OfType<DataRow>().Select(dr => dr.Field<string>("monitoringPointName")).ToList();

            var taskProgressReport = new TaskProgressReport();

            var countMonitoringPointsToImport = m_dataTableMonitoringPoint.Rows.Count;

            await Task.Run(() =>
            {
                // Walks from the last row down so that RemoveAt(index) always removes the last
                // remaining name: with rows A, B, C, index 2 removes C, then 1 removes B. With no
                // rows the loop never runs, so the percentage division is never reached.
                for (int index = countMonitoringPointsToImport - 1; index >= 0; index--)
                {
                    // Checked at the start of every row, so a cancellation lets the current row
                    // finish and stops before the next one.
                    cancellationToken.ThrowIfCancellationRequested();
                    MonitoringPointForDiverOfficeModel diverHubMonitoringPoint = (MonitoringPointForDiverOfficeModel)m_dataTableMonitoringPoint.Rows[index]["monitoringPointData"];

                    // Share of rows reached so far, counting the current one: with 4 rows, indices
                    // 3, 2, 1, 0 give 25, 50, 75 and 100.
                    taskProgressReport.Percentage = ((countMonitoringPointsToImport - index) * 100) / countMonitoringPointsToImport;
                    taskProgressReport.Message = AppStrings.appMsgInputLocationName + " " + diverHubMonitoringPoint.mon_point_name;
                    // Progress was created on the UI thread, so the report handler runs there and
                    // may touch the progress bar.
                    progress.Report(taskProgressReport);

                    // check box is checked, import monitoring point
                    if ((bool)m_dataTableMonitoringPoint.Rows[index]["select"])
                    {
                        CreateOrUpdateLocation(locationController, diverHubMonitoringPoint);
                        CreateOrUpdateLoggersAndLocationLoggerSettings(locationController, diverHubMonitoringPoint);
                    }
                    else // do not import, write to log for "not imported"
                    {
                        m_notImportedMonitoringPoints.Add(diverHubMonitoringPoint.mon_point_name);
                    }

                    m_notProcessedMonitoringPoints.RemoveAt(index);
                }
            }, cancellationToken);

            // Reached only when the loop completes; on cancellation the caller resets the flag in
            // its catch.
            Importing = false;
        }

        /// <summary>
        /// Finish work: loads or creates the local project, runs ImportData, then saves
        /// credentials, shows the report and closes with Yes when the project was already the
        /// loaded one and OK otherwise. Without downloaded data it warns and sets No.
        /// </summary>
        private async Task ImportDiverHubProjectData()
        {
            // At step 3 this does no work; it only disables Back, Next and Finish and re-enables
            // Cancel, so Cancel remains the one way to stop the import.
            ValidateStep();

            // Stops the select boxes from changing while the import reads them.
            dataGridConvertedPreView.Enabled = false;
            panelBottom.Visible = true;

            // Created here on the UI thread so reports come back on it.
            var progress = new Progress<TaskProgressReport>(ReportImportProgress);

            // A fresh source per import; FormClosing cancels this instance.
            m_cancellationTokenSource = new CancellationTokenSource();

            if (SelectedDiverHubProject != null)
            {
                // Must precede ImportData, which writes the Diver-HUB name and UID into the
                // project loaded here and adds locations to it.
                LoadSelectedDiverHubProjectFromDiverOfficeDatabase();

                try
                {
                    await ImportData(progress, m_cancellationTokenSource.Token);
                }
                catch (OperationCanceledException)
                {
                    Importing = false;
                    nLogger.Info("Diver-HUB import cancelled by user.");
                }

                SaveDiverHubCredentials();

                CreateAndShowUploadReport();

                if (m_diverHubProjectInDiverOffice == DiverHubProjectInDiverOffice.ExistsCurrent)
                {
                    // Yes tells the caller the import went into the project that was already
                    // loaded; OK is used when the loaded project changed or was created.
                    DialogResult = DialogResult.Yes;
                }
                else
                {
                    DialogResult = DialogResult.OK;
                }

                Close();
            }
            else
            {
                MessageBox.Show(AppStrings.appImportManualMeasurementLogNothing, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                DialogResult = DialogResult.No;
            }
        }

        /// <summary>
        /// Binds the grid to the table and makes every column read-only except select. Row headers
        /// stay visible because RowPostPaint draws row numbers in them.
        /// </summary>
        private void InitDataGridViewMonitoringPointData()
        {
            dataGridConvertedPreView.DataSource = m_dataTableMonitoringPoint;
            dataGridConvertedPreView.AlternatingRowsDefaultCellStyle.BackColor = Color.LightBlue;
            dataGridConvertedPreView.AllowUserToAddRows = false;
            dataGridConvertedPreView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dataGridConvertedPreView.RowHeadersVisible = true;
            dataGridConvertedPreView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridConvertedPreView.ShowEditingIcon = false;
            foreach (DataGridViewColumn column in dataGridConvertedPreView.Columns)
            {
                column.ReadOnly = column.Name != "select";
            }
        }

        /// <summary>
        /// Column order and names match the designer columns; monitoringPointData holds the model
        /// object that ImportData casts back and uses.
        /// </summary>
        private void InitDataTableMonitoringPointData()
        {
            m_dataTableMonitoringPoint.Columns.Add("select", typeof(bool));
            m_dataTableMonitoringPoint.Columns.Add("status", typeof(Image));
            m_dataTableMonitoringPoint.Columns.Add("monitoringPointName", typeof(string));
            m_dataTableMonitoringPoint.Columns.Add("message", typeof(string));
            m_dataTableMonitoringPoint.Columns.Add("monitoringPointData", typeof(MonitoringPointForDiverOfficeModel));
        }

        /// <summary>
        /// Makes the downloaded project the loaded one: creates its folder and project when no
        /// local project has the name, otherwise loads the matching local project by ID unless it
        /// is already loaded.
        /// </summary>
        private void LoadSelectedDiverHubProjectFromDiverOfficeDatabase()
        {
            DataRow dataRow = GetDiverHubProjectFromDiverOffice();

            if (dataRow == null)
            {
                // create project
                m_projectController.CreateFolderByProjectName(SelectedDiverHubProject.Data.diver_hub_project_name);
                m_projectController.CreateProject(SelectedDiverHubProject.Data.diver_hub_project_name);
                // Loads the project whose ID the controller reports as current after the creation.
                m_projectController.LoadProject(m_projectController.GetCurrentProjectID());
            }
            else
            {
                if (m_projectController.CurrentProject.ProjectName != dataRow["project_name"].ToString())
                {
                    m_projectController.LoadProject(Convert.ToInt32(dataRow["project_id"].ToString()));
                }
            }
        }

        /// <summary>
        /// Posts the credentials as JSON to DiverOffice/GetProjectNames and waits synchronously; on
        /// success the returned list becomes m_projectsFromDiverHUB. 404 is reported as unable to
        /// connect, any other failure as a failed login, exceptions as the network being down.
        /// </summary>
        private bool LoginToDiverHub(string _username, string _password)
        {
            using (HttpClient httpClient = new HttpClient())
            {
                bool success = false;

                Credentials<string, string> userNameAndPassword = new Credentials<string, string>(_username, _password);

                httpClient.BaseAddress = new Uri(System.Configuration.ConfigurationManager.AppSettings["DiverHubUri"]);

                try
                {
                    HttpResponseMessage httpResponse = httpClient.PostAsJsonAsync("DiverOffice/GetProjectNames", userNameAndPassword).Result;

                    if (httpResponse.IsSuccessStatusCode)
                    {
                        string projectListString = httpResponse.Content.ReadAsStringAsync().Result;

                        m_projectsFromDiverHUB = JsonConvert.DeserializeObject<List<ProjectForDiverOfficeModel>>(projectListString);

                        success = true;
                    }
                    else if (httpResponse.StatusCode == HttpStatusCode.NotFound)
                    {
                        System.Windows.Forms.MessageBox.Show(AppStrings.appDiverHubUploadUnableToConnect, ResourceManagerWrapper.MessageBoxTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                        UpdateForm();
                        success = false;
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(AppStrings.appDiverHubUploadLoginFailed, ResourceManagerWrapper.MessageBoxTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                        UpdateForm();
                        success = false;
                    }
                }
                catch (Exception ex)
                {
                    nLogger.Warn(ex, "Exception while logging in to Diver-HUB");
                    System.Windows.Forms.MessageBox.Show(AppStrings.appNetworkConnectDown, ResourceManagerWrapper.MessageBoxTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    UpdateForm();
                    success = false;
                }

                return success;
            }
        }

        /// <summary>
        /// Step 1 work: validates the typed credentials, logs in and fills the project combo box.
        /// Returns true only when at least one project was listed and one was selected.
        /// </summary>
        private bool LoginToWebService()
        {
            bool success = false;

            // Trimmed values are kept in Username and Password, which SaveDiverHubCredentials
            // stores later.
            Username = textBoxUsername.Text.Trim();
            Password = textBoxPassword.Text.Trim();

            // Whitespace-only input counts as empty after trimming.
            if (string.IsNullOrEmpty(Username) || string.IsNullOrEmpty(Password))
            {
                System.Windows.Forms.MessageBox.Show(AppStrings.appDiverHubUploadFillOutAllFields, ResourceManagerWrapper.MessageBoxTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            }
            else
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    panelBottom.Visible = true;
                    toolStripProgressBar.Visible = false;
                    toolStripStatusLabelProgress.Text = AppStrings.appDiverHubUploadConnecting;

                    if (LoginToDiverHub(Username, Password))
                    {
                        // Cleared first so a repeated login, after going back, does not append
                        // duplicates.
                        comboBoxProjects.Items.Clear();

                        if (m_projectsFromDiverHUB.Count == 0)
                        {
                            System.Windows.Forms.MessageBox.Show(AppStrings.appDiverHubNoProjectsFoundLoginAsDifferentUser, ResourceManagerWrapper.MessageBoxTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                            panelBottom.Visible = false;
                            // The finally block still runs on this return and restores the status
                            // strip.
                            return false;
                        }

                        bool projectNameFoundInDiverHubProjects = false;

                        foreach (ProjectForDiverOfficeModel project in m_projectsFromDiverHUB)
                        {
                            comboBoxProjects.Items.Add(project.project_name);
                            // Notes whether the project name stored in the loaded local project is
                            // among the listed projects.
                            if (m_projectController.GetDiverHubProjectName() == project.project_name)
                            {
                                projectNameFoundInDiverHubProjects = true;
                            }
                        }

                        // Setting SelectedIndex raises SelectedIndexChanged, which classifies the
                        // preselected project before step 2 is shown.
                        if (projectNameFoundInDiverHubProjects)
                        {
                            comboBoxProjects.SelectedIndex = comboBoxProjects.FindString(m_projectController.GetDiverHubProjectName());
                        }
                        else
                        {
                            // Without a stored match the first listed project is preselected; the
                            // list is known to be non-empty here.
                            comboBoxProjects.SelectedIndex = 0;
                        }

                        success = true;
                    }
                }
                catch (WebException ex)
                {
                    nLogger.Warn(ex, "WebException while logging in to Diver-HUB webservice");
                    FtpWebResponse response = (FtpWebResponse)ex.Response;

                    // A NotLoggedIn response is reported as a failed login; a missing response or
                    // any other status as unable to connect.
                    if ((response != null) && (response.StatusCode == FtpStatusCode.NotLoggedIn))
                    {
                        System.Windows.Forms.MessageBox.Show(AppStrings.appDiverHubUploadLoginFailed, ResourceManagerWrapper.MessageBoxTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(AppStrings.appDiverHubUploadUnableToConnect, ResourceManagerWrapper.MessageBoxTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    }
                }
                catch (DataBLException ex)
                {
                    ResourceManagerWrapper.ShowCommonError(ex.ToString(), ex);
                }
                catch (CustomBLException ex)
                {
                    ResourceManagerWrapper.ShowBLCustomError(ex.Message, ex);
                }
                catch (Exception ex)
                {
                    ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
                }
                finally
                {
                    panelBottom.Visible = false;
                    toolStripProgressBar.Visible = true;
                }
            }

            return success;
        }

        /// <summary>
        /// Rebuilds the preview: one row per monitoring point, every row checked by default.
        /// Existing locations get a warning icon and message, which is what the warnings filter
        /// keys on; new ones get an OK icon and an empty message.
        /// </summary>
        private void PopulateDataTableMonitoringPointData()
        {
            m_dataTableMonitoringPoint.Clear();

            foreach (MonitoringPointForDiverOfficeModel diverHubMonitoringPoint in SelectedDiverHubProject.Data.MonitoringPoints)
            {
                bool monitoringPointExists = false;

                // When the project does not exist locally every point is new, so the lookup is
                // skipped.
                if (m_diverHubProjectInDiverOffice != DiverHubProjectInDiverOffice.DoesNotExist)
                {
                    monitoringPointExists = LocationController.GetInstance().DoesLocationNameExist(diverHubMonitoringPoint.mon_point_name);
                }

                DataRow dataRow = m_dataTableMonitoringPoint.NewRow();
                dataRow["monitoringPointName"] = diverHubMonitoringPoint.mon_point_name;
                dataRow["select"] = true;
                dataRow["status"] = monitoringPointExists ? Properties.Resources.Warning16 : Properties.Resources.OK16;
                dataRow["message"] = monitoringPointExists ? AppStrings.appMsgErrLocationAlreadyExist : string.Empty;
                dataRow["monitoringPointData"] = diverHubMonitoringPoint;

                m_dataTableMonitoringPoint.Rows.Add(dataRow);
            }
        }

        /// <summary>
        /// Clamps to 1..100 and ends with the bar one below that value: 50 is set as 50 then 49,
        /// and 1 as 1 then 0. The lower bound keeps value - 1 from going below zero.
        /// </summary>
        private void ReportImportProgress(TaskProgressReport taskProgressReport)
        {
            int value = Utility.Clamp(taskProgressReport.Percentage, 1, 100);

            toolStripProgressBar.Value = value;
            toolStripProgressBar.Value = value - 1;
        }

        /// <summary>
        /// With remember unchecked, empty strings are stored, which clears any previously saved
        /// credentials.
        /// </summary>
        private void SaveDiverHubCredentials()
        {
            if (checkBoxRememberUsernamePassword.Checked)
            {
                m_projectController.SaveDiverHubUsernamePassword(Username, Password);
            }
            else
            {
                m_projectController.SaveDiverHubUsernamePassword(string.Empty, string.Empty);
            }
        }

        private void UpdateForm()
        {
            // A {0} placeholder in the designer title receives the step number.
            Text = string.Format(m_FormTitle, m_Step);

            // Buttons
            switch (m_Step)
            {
                case 1:
                    {
                        panelStep1.Visible = true;
                        panelStep2.Visible = false;
                        panelStep3.Visible = false;
                        buttonBack.Enabled = false;
                        buttonNext.Enabled = true;
                        buttonFinish.Enabled = false;
                        break;
                    }
                case 2:
                    {
                        buttonBack.Enabled = true;
                        buttonNext.Enabled = true;
                        buttonFinish.Enabled = false;
                        panelStep1.Visible = false;
                        panelStep2.Visible = true;
                        panelStep3.Visible = false;
                        break;
                    }
                case 3:
                    {
                        buttonBack.Enabled = true;
                        buttonNext.Enabled = false;
                        buttonFinish.Enabled = true;
                        panelStep1.Visible = false;
                        panelStep2.Visible = false;
                        panelStep3.Visible = true;
                        break;
                    }
            }
        }

        /// <summary>
        /// Runs the current step's work with all buttons disabled so nothing can be clicked during
        /// the synchronous web calls; only Cancel is re-enabled, and the caller's UpdateForm
        /// restores the rest. Step 3 returns false, so Next never moves past it.
        /// </summary>
        private bool ValidateStep()
        {
            bool success = false;

            buttonBack.Enabled = false;
            buttonNext.Enabled = false;
            buttonFinish.Enabled = false;
            buttonCancel.Enabled = false;

            switch (m_Step)
            {
                case 1:
                    success = LoginToWebService();
                    break;

                case 2:
                    success = GetProjectData();
                    break;

                case 3:
                    break;
            }

            buttonCancel.Enabled = true;

            return success;
        }

        #endregion

        /// <summary>
        /// Progress payload sent from the import task; ReportImportProgress reads only Percentage.
        /// </summary>
        private class TaskProgressReport
        {
            #region Properties

            public string Message { get; set; }
            public int Percentage { get; set; }

            #endregion
        }
    }
}
